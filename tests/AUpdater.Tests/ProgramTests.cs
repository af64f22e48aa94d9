using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using AUpdaterCommon;
using Xunit;

namespace AUpdater.Tests
{
    /// <summary>
    /// AUpdater.exe started as GigaTouch starts it, with its own global configuration pointing at
    /// the update server stand-in.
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
    }
}
