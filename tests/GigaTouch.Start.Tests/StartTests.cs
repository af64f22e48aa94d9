using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using GigaTouch.ConfigurationFile;
using GigaTouch.GTGlobal;
using Xunit;

namespace GigaTouch.Start.Tests
{
    /// <summary>
    /// The program's start: its own initialisation (Program.InitApplication, as Main runs it
    /// before the main form) in the user folder the run settings give (HOME, TMPDIR), and its
    /// command line run as a process. The folder is removed at the end.
    /// </summary>
    public sealed class StartTests : IDisposable
    {
        private const string TestsRoot = "/tmp/GigaTouch.Start.Tests";
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
        private static readonly Type program = typeof(GigaTouchGlobal).Assembly.GetType("GigaTouch.Program");

        public StartTests()
        {
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("HOME"));
            Directory.CreateDirectory(Environment.GetEnvironmentVariable("TMPDIR"));
        }

        public void Dispose()
        {
            // The test runner keeps its own files in TMPDIR too: only the program's folders go.
            foreach (string folder in new[] { Environment.GetEnvironmentVariable("HOME"), Path.Combine(Environment.GetEnvironmentVariable("TMPDIR"), GigaTouchGlobal.GTAppName) })
            {
                try { Directory.Delete(folder, true); } catch (IOException) { }
            }
        }

        private static GigaTouchGlobal.RetCodes Run(string pMethod)
        {
            return (GigaTouchGlobal.RetCodes)program.GetMethod(pMethod, All).Invoke(null, null);
        }

        /// <summary>
        /// A first start writes the configuration files under the user's folders, the repository
        /// folder and the extracted resources; a second start reads the files back, so the
        /// version no longer counts as changed.
        /// </summary>
        [Fact]
        public void InitApplication_CreatesConfigurationFiles_AndReadsThemBack()
        {
            // No splash screen: it is a window of its own the test doesn't drive.
            program.GetField("showSplash", All).SetValue(null, false);

            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, Run("InitApplication"));
            try
            {
                Assert.True((bool)program.GetField("VersionChanged", All).GetValue(null));
                foreach (string file in new[] { ConfigurationManager.UserConfigFullName, ConfigurationManager.GlobalConfigFullName, ConfigurationManager.NetworkConfigFullName, ConfigurationManager.ProjectsConfigFullName })
                {
                    Assert.StartsWith(TestsRoot + "/home/", file);
                    Assert.True(File.Exists(file), file);
                }
                Assert.True(Directory.Exists(PathManager.RepositoryPath), PathManager.RepositoryPath);
                Assert.True(File.Exists(PathManager.ResourceFilesPath.TrimEnd('\\') + @"\GTDbBaseBackup\GTBase_DbBackup.gtd"));
            }
            finally
            {
                Run("CloseApplication");
            }

            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, Run("InitApplication"));
            try
            {
                Assert.False((bool)program.GetField("VersionChanged", All).GetValue(null));
            }
            finally
            {
                Run("CloseApplication");
            }
        }

        /// <summary>
        /// A global configuration with LogDaysToLive 0 (no delete) keeps the day's log when the
        /// program closes (the close deleted every log file, the current one too).
        /// </summary>
        [Fact]
        public void CloseApplication_WithLogDaysToLiveZero_KeepsTheLog()
        {
            program.GetField("showSplash", All).SetValue(null, false);
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, Run("InitApplication"));
            Run("CloseApplication");
            System.Xml.Linq.XDocument global = System.Xml.Linq.XDocument.Load(ConfigurationManager.GlobalConfigFullName);
            global.Root.SetAttributeValue("LogDaysToLive", 0);
            global.Save(ConfigurationManager.GlobalConfigFullName);

            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, Run("InitApplication"));
            string log = ((CALoggerMt)program.GetField("Log", All).GetValue(null)).GetCurrentFileName();
            Run("CloseApplication");

            Assert.True(File.Exists(log), log);
        }

        /// <summary>
        /// No role is active (the activators hold no key), so any command line answers that it is
        /// not allowed, prints the result line and ends with the program's exit code.
        /// </summary>
        [Fact]
        public async System.Threading.Tasks.Task CommandLine_Help_AnswersNotAllowed()
        {
            // The built program itself, not the test runner's shadow copy of it.
            string exe = new Uri(typeof(GigaTouchGlobal).Assembly.CodeBase).LocalPath;
            bool mono = Type.GetType("Mono.Runtime") != null;
            ProcessStartInfo info = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : "") + "/?");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;

            using (Process process = Process.Start(info))
            {
                System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
                _ = process.StandardError.ReadToEndAsync();
                if (!process.WaitForExit(60000))
                {
                    process.Kill();
                    Assert.Fail("GigaTouch.exe /? did not end within 60 s");
                }
                process.WaitForExit();

                string text = await output;
                string[] lines = text.Trim().Split('\n');
                Assert.Contains("You are not allowed to use GigaTouch from the command line", text);
                Assert.Equal("--------------------------------------", lines[lines.Length - 2].TrimEnd('\r'));
                Assert.NotEqual("", lines[lines.Length - 1].Trim());
                Assert.Equal((int)GigaTouchGlobal.ApplicationResult.Ok, process.ExitCode);
            }
        }
    }
}
