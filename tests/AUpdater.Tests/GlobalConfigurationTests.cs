using System;
using System.Diagnostics;
using System.IO;
using AUpdaterCommon;
using Xunit;

namespace AUpdater.Tests
{
    /// <summary>
    /// The updater's global configuration (the FTP account and the update server's address), in the
    /// user's folder. GlobalConfiguration is internal: it is reached by reflection.
    /// </summary>
    public class GlobalConfigurationTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "aupd_glb_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Open_WritesTheMissingFile_AndItsFolder_NotWritableByOtherUsers()
        {
            string file = Path.Combine(folder, "GlobalConfiguration.xml");
            Type type = typeof(frmProgress).Assembly.GetType("AUpdater.GlobalConfiguration");
            object config = Activator.CreateInstance(type, true);
            type.GetProperty("FullFileName").SetValue(config, file);

            Assert.Equal(AUpdaterGlobal.RetCodes.Ok, type.GetMethod("Open").Invoke(config, new object[] { true }));

            // the last digit is the permission of other users: no write (2), on the file nor on its folder
            Assert.True((Mode(file) & 2) == 0, Convert.ToString(Mode(file), 8));
            Assert.True((Mode(folder) & 2) == 0, Convert.ToString(Mode(folder), 8));
        }

        private static int Mode(string pPath)
        {
            ProcessStartInfo info = new ProcessStartInfo("stat", "-c %a \"" + pPath + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process stat = Process.Start(info))
            {
                string mode = stat.StandardOutput.ReadToEnd().Trim();
                stat.WaitForExit();
                return Convert.ToInt32(mode, 8);
            }
        }
    }
}
