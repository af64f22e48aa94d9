using System.Collections.Generic;
using System.Diagnostics;
using GigaTouch.AUpdater;
using GigaTouch.GTGlobal;

namespace GigaTouch.Review.Tests
{
    /// <summary>
    /// GigaTouch's manual check for a newer version (the call BrowserOfPackages.UpdateGT makes),
    /// run as a program of its own after the program's start: AUpdaterWrapper starts AUpdater.exe
    /// from the folder of the running program (Application.ExecutablePath), and the test host runs
    /// from the SDK's folder. The program goes on running while the updater ends (its last pipe
    /// message, Exit, stops the pipe server), then closes. The exit code is the check's RetCodes.
    /// </summary>
    public static class UpdaterCheck
    {
        public static int Main(string[] pArgs)
        {
            ProgramFixture program = new ProgramFixture();
            GigaTouchGlobal.RetCodes ret = AUpdaterWrapper.LookForAppDownloads(GigaTouchGlobal.GTAppName, VersionManager.GTVersion, false, false, false, "", true);
            foreach (int id in (List<int>)typeof(GigaTouchGlobal).Assembly.GetType("GigaTouch.Program").GetProperty("StartedProcesses").GetValue(null))
            {
                try
                {
                    Process.GetProcessById(id).WaitForExit(30000);
                }
                catch (System.ArgumentException)
                {
                    // already ended
                }
            }
            program.Close();
            return (int)ret;
        }
    }
}
