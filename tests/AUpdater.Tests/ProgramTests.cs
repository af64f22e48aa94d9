using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AUpdaterCommon;
using Xunit;

namespace AUpdater.Tests
{
    /// <summary>
    /// AUpdater.exe started as GigaTouch starts it, with its own global configuration pointing at
    /// the update server stand-in; its download step, which needs the user's clicks, run in this process.
    /// </summary>
    [Collection("UpdateServer")]
    public class ProgramTests
    {
        private readonly UpdateServerFixture server;

        public ProgramTests(UpdateServerFixture pServer)
        {
            server = pServer;
        }

        private int RunUpdater(string pConfigFile)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AUpdater.exe");
            string home = Path.Combine(server.RunDir, "home");
            Directory.CreateDirectory(Path.Combine(home, "AUpdater"));
            File.WriteAllText(Path.Combine(home, "AUpdater", "GlobalConfiguration.xml"),
                "<GlobalConfiguration FileVersion=\"" + new FlexibleVersion(AssemblyName.GetAssemblyName(exe).Version) + "\" LogPath=\"Log\" LogNameStart=\"AUpdater\" LogNameEnd=\"\" LogDaysToLive=\"30\""
                + " RemoteRedirectionaryFile=\"" + server.RedirectionaryUrl + "\" FtpUser=\"" + UpdateServerFixture.FtpUser + "\" FtpPassword=\"" + UpdateServerFixture.FtpPassword + "\""
                + " FailedUpdatesCounter=\"0\" FailedUpdatesString=\"\" />");

            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" \"" + pConfigFile + "\" " + Updater.Key + " True TRUE") { UseShellExecute = false };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = home;
            using (Process process = Process.Start(info))
            {
                Assert.True(process.WaitForExit(120000), "AUpdater did not end");
                return process.ExitCode;
            }
        }

        [Fact]
        public void WithoutPipeHolder_EndsWithErrorMissingApp()
        {
            string config = Updater.SaveConfig(Updater.Config("TestApp", "1.0.0", "NobodyUpdater" + Guid.NewGuid().ToString("N"), AUpdaterGlobal.AUpdaterFunctionality.AppDownload), server.RunDir);

            Assert.Equal((int)AUpdaterGlobal.RetCodes.ErrorMissingApp, RunUpdater(config));
        }

        [Fact]
        public void AppDownload_NoNewerVersion_IsReportedOnThePipe()
        {
            string fakeName = "TestAppUpdater" + Guid.NewGuid().ToString("N");
            string config = Updater.SaveConfig(Updater.Config("NoPackageApp", "1.0.0", fakeName, AUpdaterGlobal.AUpdaterFunctionality.AppDownload), server.RunDir);
            PipeHolder holder = new PipeHolder(fakeName);

            int exitCode = RunUpdater(config);

            Assert.Equal((int)AUpdaterGlobal.RetCodes.NoNewVersionAvailable, exitCode);
            Assert.Equal(new[] { "Hello!", "NoNewVersionAvailable", "Exit" }, holder.Messages.GetConsumingEnumerable().ToArray());
        }

        [Fact]
        public void AppDownload_CancelInTheProgressWindow_EndsAbortedByUser()
        {
            // 8 MB at the stand-in's 1 MB/s: the download still runs when its progress window shows
            File.WriteAllBytes(Path.Combine(server.FtpRoot, "packages", "CancelApp_2.0.0.bin"), new byte[8 << 20]);
            string fakeName = "CancelAppUpdater" + Guid.NewGuid().ToString("N");
            Communication communication = Updater.Start(server, Updater.Config("CancelApp", "1.0.0", fakeName, AUpdaterGlobal.AUpdaterFunctionality.AppDownload));
            new PipeHolder(fakeName);
            Assert.Equal(AUpdaterGlobal.RetCodes.Ok, communication.CheckAppVersion());

            // Program's download step after its version check: the user answers Yes, then Cancel
            Type program = typeof(frmProgress).Assembly.GetType("AUpdater.Program");
            program.GetField("communication", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, communication);
            Thread user = new Thread(() => { Click(program, "fDialog", "cmdPositive"); Click(program, "fProgress", "cmdCancel"); }) { IsBackground = true };
            user.Start();
            AUpdaterGlobal.RetCodes rc = (AUpdaterGlobal.RetCodes)program.GetMethod("DownloadUpgradePackage", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);

            // a cancel is mostly seen as a failed transfer (the aborted operation ends Error) and
            // retried without TLS; StopDownload marks the retry Interrupted a second later, so the
            // answer is still the user's abort, but the retry downloads all 8 MB (8 s): the tests
            // after this one share the transfer worker, so wait until its queue is empty
            IList queue = (IList)typeof(Communication).Assembly.GetType("AUpdaterCommon.CommunicationManager").GetField("operations", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            for (int i = 0; i < 300 && queue.Count > 0; i++)
            {
                Thread.Sleep(100);
            }
            File.Delete(AUpdaterGlobal.LocalUpgradePackageFile);
            Assert.Equal(AUpdaterGlobal.RetCodes.ErrorOperationAbortedByUser, rc);
        }

        private static void Click(Type pProgram, string pForm, string pButton)
        {
            // clicked again until the form is gone: a click posted before its message loop runs may be lost
            bool clicked = false;
            for (int i = 0; i < 300; i++)
            {
                Form form = (Form)pProgram.GetField(pForm).GetValue(null);
                if (form != null && form.Visible && form.IsHandleCreated)
                {
                    try
                    {
                        form.BeginInvoke(new Action(() => ((Button)form.Controls.Find(pButton, true)[0]).PerformClick()));
                        clicked = true;
                    }
                    catch (Exception)
                    {
                        // closed meanwhile
                    }
                }
                else if (clicked)
                {
                    return;
                }
                Thread.Sleep(200);
            }
        }
    }
}
