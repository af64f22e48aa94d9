using System;
using System.IO;
using System.Reflection;
using GigaTouch.GTGlobal;
using Xunit;

// The tests share the program's static state (configuration, log, repository): they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GigaTouch.Package.Tests
{
    /// <summary>
    /// The program's own initialisation (Program.InitApplication, as for a command line: no
    /// splash), run once, and Program.CloseApplication at the end. The run settings give the
    /// tests a user folder (HOME) and a temporary folder (TMPDIR) of their own; the repository,
    /// which sits under the machine-wide folder, is moved into the test folder too.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        private static readonly Type program = typeof(GigaTouchGlobal).Assembly.GetType("GigaTouch.Program");

        public readonly string Root = Path.GetDirectoryName(Path.GetTempPath().TrimEnd('/'));
        public readonly string Work;
        public readonly GigaTouchGlobal.RetCodes InitResult;

        public ProgramFixture()
        {
            Work = Path.Combine(Root, "work");
            Directory.CreateDirectory(Work);
            typeof(PathManager).GetField("repository", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Path.Combine(Root, "GTRepository"));

            program.GetField("showSplash", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            program.GetField("CommandLineMode").SetValue(null, true);
            InitResult = (GigaTouchGlobal.RetCodes)program.GetMethod("InitApplication", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        public void Dispose()
        {
            program.GetMethod("CloseApplication", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            if (Root.EndsWith("GigaTouch.Package.Tests") && Directory.Exists(Root))
                Directory.Delete(Root, true);
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
