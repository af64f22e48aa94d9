using System;
using System.IO;
using AUpdaterCommon;
using Xunit;

namespace AUpdater.Tests
{
    public class FlexibleVersionTests
    {
        [Fact]
        public void Ordering_ComparesBuildsAsNumbersWhenTheyAreNumbers()
        {
            Assert.True(new FlexibleVersion("2.1.10") > new FlexibleVersion("2.1.9"));
            Assert.True(new FlexibleVersion(2, 0, "99") < new FlexibleVersion(2, 1));
            Assert.True(new FlexibleVersion("10.0.0") > new FlexibleVersion("9.9.9"));
            Assert.True(new FlexibleVersion("1.39.T9") > new FlexibleVersion("1.39.T10"));
            Assert.False(new FlexibleVersion("1.2.3") > new FlexibleVersion("1.2.3"));
        }

        [Fact]
        public void Equality_IsByValueAndTheTextFormReadsBack()
        {
            FlexibleVersion version = new FlexibleVersion(new Version(3, 4, 5, 6));
            Assert.Equal("3.4.5", version.ToString());
            Assert.True(version == new FlexibleVersion(version.ToString()));
            Assert.True(new FlexibleVersion("") == AUpdaterGlobal.DefaultValue_Version);
            Assert.True(new FlexibleVersion("1.2") == new FlexibleVersion(1, 2, "0"));
            Assert.True(version != null);
            Assert.Equal("1.39.T9", new FlexibleVersion("1.39.T9").ToString());
        }
    }

    public class AppConfigurationTests : IDisposable
    {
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
            Assert.DoesNotContain("TestDbUpdater", File.ReadAllText(file));
            Assert.Single(Directory.GetFiles(folder));

            Assert.Equal(AUpdaterGlobal.RetCodes.Ok, AUpdaterGlobal.LoadAppConfig(file, Updater.Key));
            Assert.Equal(AUpdaterGlobal.AUpdaterFunctionality.DbUpload, AUpdaterGlobal.AppConfig.Functionality);
            Assert.Equal(new FlexibleVersion(0, 2, "7"), AUpdaterGlobal.CallingAppVersion);
            Assert.Equal("TestDbUpdater", AUpdaterGlobal.AUpdaterFakeAppName);
            Assert.Equal("ACT-0001", AUpdaterGlobal.CallingAppActivationCode);
            Assert.Equal("/data/backup.sql", AUpdaterGlobal.AppConfig.AskInstallForm.Instructions);

            Assert.NotEqual(AUpdaterGlobal.RetCodes.Ok, AUpdaterGlobal.LoadAppConfig(file, "wrongkey"));
        }
    }
}
