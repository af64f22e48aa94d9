using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using AUpdater.Tests;
using Xunit;

namespace GigaTouch.Review.Tests
{
    /// <summary>
    /// GigaTouch's check for a newer version: AUpdaterWrapper writes the updater's configuration,
    /// starts AUpdater.exe from the program's folder and reads its answers from the pipe, with
    /// AUpdater's own configuration pointing at the update server stand-in. It runs in UpdaterCheck,
    /// a process of its own with its own user and temporary folders. In the Program collection, so
    /// the update server stops before ProgramFixture removes the test folder it lies in.
    /// </summary>
    [Collection("Program")]
    public class UpdaterWrapperTests : IClassFixture<UpdateServerFixture>
    {
        private readonly UpdateServerFixture server;

        public UpdaterWrapperTests(UpdateServerFixture pServer)
        {
            server = pServer;
        }

        private static string Logs(string pConfigFolder)
        {
            string text = "";
            foreach (string file in Directory.GetFiles(pConfigFolder, "*.txt", SearchOption.AllDirectories))
                text += Environment.NewLine + file + Environment.NewLine + File.ReadAllText(file);
            return text;
        }

        /// <summary>
        /// Runs UpdaterCheck from pFolder with the user and temporary folders under pRoot; its exit
        /// code is the check's RetCodes.
        /// </summary>
        private static GigaTouchGlobal.RetCodes Check(string pFolder, string pRoot)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "--debug \"" + Path.Combine(pFolder, "GigaTouch.Review.Tests.exe") + "\"") { UseShellExecute = false, WorkingDirectory = pFolder };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["HOME"] = Path.Combine(pRoot, "home");
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(pRoot, "home", ".config");
            info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(pRoot, "home", ".local", "share");
            info.EnvironmentVariables["TMPDIR"] = Path.Combine(pRoot, "tmp");
            using (Process check = Process.Start(info))
            {
                bool ended = check.WaitForExit(120000);
                if (!ended)
                    check.Kill();
                Assert.True(ended, "the check did not end");
                return (GigaTouchGlobal.RetCodes)check.ExitCode;
            }
        }

        [Fact]
        public void LookForAppDownloads_WithoutNewerVersion_ReportsNoNewVersionAvailable()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // short: the pipe is a socket in the temporary folder, and a socket path has at most 108 characters
            string root = "/tmp/gtu_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string config = Path.Combine(root, "home", ".config");
            // AUpdater's global configuration, in the user folder it shares with GigaTouch
            Directory.CreateDirectory(Path.Combine(config, "AUpdater"));
            Directory.CreateDirectory(Path.Combine(root, "tmp"));
            File.WriteAllText(Path.Combine(config, "AUpdater", "GlobalConfiguration.xml"),
                "<GlobalConfiguration FileVersion=\"" + new AUpdaterCommon.FlexibleVersion(AssemblyName.GetAssemblyName(Path.Combine(folder, "AUpdater.exe")).Version) + "\" LogPath=\"Log\" LogNameStart=\"AUpdater\" LogNameEnd=\"\" LogDaysToLive=\"30\""
                + " RemoteRedirectionaryFile=\"" + server.RedirectionaryUrl + "\" FtpUser=\"" + UpdateServerFixture.FtpUser + "\" FtpPassword=\"" + UpdateServerFixture.FtpPassword + "\""
                + " FailedUpdatesCounter=\"0\" FailedUpdatesString=\"\" />");

            try
            {
                GigaTouchGlobal.RetCodes ret = Check(folder, root);
                // the server's folder holds no package of the program
                Assert.True(GigaTouchGlobal.RetCodes.NoNewVersionAvailable == ret, ret + ", logs:" + Logs(config));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void LookForAppDownloads_WithoutTheUpdater_ReportsFileDoesNotExist()
        {
            string root = "/tmp/gtu_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // the program's folder without AUpdater.exe
            string folder = Path.Combine(root, "bin");
            Directory.CreateDirectory(folder);
            Directory.CreateDirectory(Path.Combine(root, "tmp"));
            foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                if (Path.GetFileName(file) != "AUpdater.exe")
                    File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            try
            {
                Assert.Equal(GigaTouchGlobal.RetCodes.FileDoesNotExist, Check(folder, root));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
