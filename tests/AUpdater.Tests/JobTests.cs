/*
 * Runs the updater's check, download and upload jobs against the shared update server fixture,
 * first seeding files into its FTP root. Each test reconfigures the process-wide state through
 * Updater.Start, which hands back the same Communication every time, and then reads the results
 * from AUpdaterGlobal's static fields. Calls have to follow the program's order, because a
 * download uses the remote file that the preceding version check left in those fields. The
 * collection attribute shares one fixture among the classes of that collection.
 */
using System;
using System.IO;
using System.Linq;
using AUpdaterCommon;
using Xunit;

namespace AUpdater.Tests
{
    /// <summary>
    /// The three jobs against the update server stand-in, through Communication as AUpdater's
    /// Program calls it (the dialogs left out).
    /// </summary>
    [Collection("UpdateServer")]
    public class JobTests
    {
        /// <summary>
        /// One server for the whole collection, so files seeded by one test stay there for later
        /// ones.
        /// </summary>
        private readonly UpdateServerFixture server;

        public JobTests(UpdateServerFixture pServer)
        {
            server = pServer;
        }

        /// <summary>
        /// Writes reproducible random bytes from the seed and returns them for comparison. It also
        /// hands the file to the FTP account, which the upload test needs in order to overwrite it.
        /// </summary>
        private byte[] PutFile(string pRelative, int pSize, int pSeed)
        {
            byte[] data = new byte[pSize];
            new Random(pSeed).NextBytes(data);
            File.WriteAllBytes(Path.Combine(server.FtpRoot, pRelative), data);
            UpdateServerFixture.Run("chown", UpdateServerFixture.FtpUser + " \"" + Path.Combine(server.FtpRoot, pRelative) + "\"", 10);
            return data;
        }

        [Fact]
        public void AppDownload_FindsAndDownloadsTheNewestPackage()
        {
            // 1.1.9 and 1.1.10 sort the other way as plain strings ("1.1.10" before "1.1.9"), so
            // finding 1.1.10 shows that versions are compared by number.
            PutFile("packages/TestApp_1.1.9.bin", 1000, 1);
            byte[] newest = PutFile("packages/TestApp_1.1.10.bin", 300000, 2);
            Communication communication = Updater.Start(server, Updater.Config("TestApp", "1.1.0", "TestAppUpdater", AUpdaterGlobal.AUpdaterFunctionality.AppDownload));
            double lastProgress = 0;
            // Keeps only the latest reported amount; once the download finishes it should equal
            // the file size, 300000.
            EventHandler<TransferProgressEventArgs> progress = (s, e) => lastProgress = e.Actual;
            communication.DownloadProgress += progress;

            Assert.Equal(AUpdaterGlobal.RetCodes.Ok, communication.CheckAppVersion());
            Assert.Equal(new FlexibleVersion("1.1.10"), AUpdaterGlobal.NewVersionFound);
            Assert.Equal(server.FtpUrl("packages/TestApp_1.1.10.bin"), AUpdaterGlobal.RemoteUpgradePackageFile);
            Assert.Equal(AUpdaterGlobal.RetCodes.Ok, communication.DownloadUpgradePackage());
            // The Communication is shared by every test, so the handler is removed before another
            // test runs.
            communication.DownloadProgress -= progress;

            Assert.Equal(newest, File.ReadAllBytes(AUpdaterGlobal.LocalUpgradePackageFile));
            Assert.Equal(newest.Length, lastProgress);
            Assert.Contains("Download completed", File.ReadAllText(Path.Combine(server.RunDir, "logs.txt")));
        }

        [Fact]
        public void DbDownload_DownloadsTheNewerDatabase()
        {
            byte[] database = PutFile("databases/TestDb_0.3.0.backup", 5000, 3);
            // The installed version 0.2.0 is lower than the 0.3.0 backup on the server, so the
            // check should offer it.
            Communication communication = Updater.Start(server, Updater.Config("TestDb", "0.2.0", "TestDbUpdater", AUpdaterGlobal.AUpdaterFunctionality.DbDownload));

            Assert.Equal(AUpdaterGlobal.RetCodes.Ok, communication.CheckDbVersion());
            Assert.Equal(AUpdaterGlobal.RetCodes.Ok, communication.DownloadUpgradePackage());

            Assert.Equal(database, File.ReadAllBytes(AUpdaterGlobal.LocalUpgradePackageFile));
            Assert.Equal(new FlexibleVersion(0, 3, "0"), AUpdaterGlobal.NewVersionFound);
        }

        [Fact]
        public void DbUpload_UploadsTheFileToTheTargetTheServiceNames()
        {
            PutFile("databases/TestDb_0.3.0.backup", 5000, 4);
            string backup = Path.Combine(server.RunDir, "local.backup");
            byte[] local = Enumerable.Range(0, 7000).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(backup, local);
            Communication communication = Updater.Start(server, Updater.Config("TestDb", "0.2.0", "TestDbUpdater", AUpdaterGlobal.AUpdaterFunctionality.DbUpload, backup));
            // Start clears LocalUpgradePackageFile, and the upload reads its source from there, so
            // it is set from the path the configuration carries.
            AUpdaterGlobal.LocalUpgradePackageFile = AUpdaterGlobal.AppConfig.AskInstallForm.Instructions;

            Assert.Equal(AUpdaterGlobal.RetCodes.Ok, communication.UploadDbVersion());
            // The local bytes replace the seeded 0.3.0 file, which shows that file was the target
            // the service named.
            Assert.Equal(local, File.ReadAllBytes(Path.Combine(server.FtpRoot, "databases", "TestDb_0.3.0.backup")));

            // a file that can't be read is not reported as uploaded
            AUpdaterGlobal.LocalUpgradePackageFile = backup + ".missing";
            Assert.NotEqual(AUpdaterGlobal.RetCodes.Ok, communication.UploadDbVersion());
        }

        [Fact]
        public void Redirectionary_FirstLineIsTheServiceUrl()
        {
            // The URL is padded with spaces and followed by a second line, so a pass shows the
            // first line is taken and trimmed.
            File.WriteAllText(Path.Combine(server.SiteDir, "UPDATE", "Spaces.txt"), "  http://127.0.0.1:" + server.HttpPort + "/UPDATE/WS_Update.asmx  \nsecond line\n");
            File.WriteAllText(Path.Combine(server.SiteDir, "UPDATE", "Html.txt"), "<html>\n<body>moved</body>\n");
            // No database file exists for this project name, so a check that gets past the
            // redirectionary ends in NoNewVersionAvailable rather than an error.
            AppConfigurationXml config = Updater.Config("2026-01-01", "9.9.9", "TestDbUpdater", AUpdaterGlobal.AUpdaterFunctionality.DbDownload);

            Communication communication = Updater.Start(server, config, server.RedirectionaryUrl.Replace("WebServiceUrl.txt", "Spaces.txt"));
            Assert.Equal(AUpdaterGlobal.RetCodes.NoNewVersionAvailable, communication.CheckDbVersion());
            Assert.Equal("http://127.0.0.1:" + server.HttpPort + "/UPDATE/WS_Update.asmx", AUpdaterGlobal.RemoteWebServiceUrl);

            // The returned Communication is the same object, so the earlier reference is used and
            // picks up the new redirectionary from the global fields.
            Updater.Start(server, config, server.RedirectionaryUrl.Replace("WebServiceUrl.txt", "Html.txt"));
            // An HTML page downloads fine but its first line is no URL, which gives a different
            // code than a failed download.
            Assert.Equal(AUpdaterGlobal.RetCodes.CannotReadRedirectionary, communication.CheckDbVersion());

            // the server has no such file (HTTP 404): its error page is not the redirectionary
            Updater.Start(server, config, server.RedirectionaryUrl.Replace("WebServiceUrl.txt", "Missing.txt"));
            Assert.Equal(AUpdaterGlobal.RetCodes.CannotDownloadRedirectionary, communication.CheckDbVersion());

            // nothing listens on the port: the redirectionary can't be had
            Updater.Start(server, config, "http://127.0.0.1:1/UPDATE/WebServiceUrl.txt");
            Assert.Equal(AUpdaterGlobal.RetCodes.CannotDownloadRedirectionary, communication.CheckDbVersion());
        }
    }
}
