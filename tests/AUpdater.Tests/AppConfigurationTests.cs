/*
 * Checks that a configuration saved by Updater.SaveConfig is written as the only file in a fresh
 * temporary folder, without its plain text, loads back into the AUpdaterGlobal fields with the
 * same key, and does not load with another key.
 */
using System;
using System.IO;
using AUpdaterCommon;
using Xunit;

namespace AUpdater.Tests
{
    public class AppConfigurationTests : IDisposable
    {
        /// <summary>
        /// A new folder name for each test instance, so runs never share files; the test creates
        /// the folder itself.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "aupd_cfg_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Config_RoundTripsEncryptedWithTheKey_AndNotWithAnother()
        {
            Directory.CreateDirectory(folder);
            string file = Updater.SaveConfig(Updater.Config("2026-01-01", "0.2.7", "TestDbUpdater", AUpdaterGlobal.AUpdaterFunctionality.DbUpload, "/data/backup.sql"), folder);
            // The fake app name is part of the configuration, so its absence from the file shows
            // the contents are not stored as plain text.
            Assert.DoesNotContain("TestDbUpdater", File.ReadAllText(file));
            Assert.Single(Directory.GetFiles(folder));

            Assert.Equal(AUpdaterGlobal.RetCodes.Ok, AUpdaterGlobal.LoadAppConfig(file, Updater.Key));
            Assert.Equal(AUpdaterGlobal.AUpdaterFunctionality.DbUpload, AUpdaterGlobal.AppConfig.Functionality);
            Assert.Equal(new FlexibleVersion(0, 2, "7"), AUpdaterGlobal.CallingAppVersion);
            Assert.Equal("TestDbUpdater", AUpdaterGlobal.AUpdaterFakeAppName);
            // Updater.Config always puts this activation code into the AppInfo it builds.
            Assert.Equal("ACT-0001", AUpdaterGlobal.CallingAppActivationCode);
            // The upload path is passed as the first text of the third FormMessages and comes back
            // as AskInstallForm.Instructions.
            Assert.Equal("/data/backup.sql", AUpdaterGlobal.AppConfig.AskInstallForm.Instructions);

            Assert.NotEqual(AUpdaterGlobal.RetCodes.Ok, AUpdaterGlobal.LoadAppConfig(file, "wrongkey"));
        }
    }
}
