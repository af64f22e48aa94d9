using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Xunit;

namespace AUpdater.Tests
{
    /// <summary>
    /// Starts the update server stand-in (stubs/UpdateServer/start.sh: HTTP service and vsftpd)
    /// on free ports of 127.0.0.1 for the tests of a collection, and stops it afterwards.
    /// </summary>
    public sealed class UpdateServerFixture : IDisposable
    {
        public const string FtpUser = "aupdftp";
        public const string FtpPassword = "aupdftp-local";

        public string RunDir { get; }
        public int HttpPort { get; }
        public int FtpPort { get; }

        public string FtpRoot => Path.Combine(RunDir, "ftp");
        public string SiteDir => Path.Combine(RunDir, "site");
        public string RedirectionaryUrl => "http://127.0.0.1:" + HttpPort + "/UPDATE/WebServiceUrl.txt";
        public string FtpUrl(string pRelative) => "ftp://127.0.0.1:" + FtpPort + "/" + pRelative;

        public UpdateServerFixture()
        {
            RunDir = Path.Combine(Path.GetTempPath(), "aupd_" + Guid.NewGuid().ToString("N"));
            // Each port is one the system handed out a moment earlier and has since released.
            HttpPort = FreePort();
            FtpPort = FreePort();
            // start.sh gets up to 90 seconds, after which Run kills it and returns whatever it had
            // written.
            string output = Run("bash", Quote(Path.Combine(StubsDir(), "start.sh")) + " " + Quote(RunDir) + " " + HttpPort + " " + FtpPort + " " + Quote(AppDomain.CurrentDomain.BaseDirectory), 90);
            if (!output.Contains("ready"))
            {
                // the constructor throws, so Dispose won't run: stop what start.sh started now
                Dispose();
            }
            Assert.True(output.Contains("ready"), "update server stand-in did not start: " + output);
        }

        public void Dispose()
        {
            Run("bash", Quote(Path.Combine(StubsDir(), "stop.sh")) + " " + Quote(RunDir), 30);
            Directory.Delete(RunDir, true);
        }

        /// <summary>
        /// Runs a program without a shell and returns its standard output followed by its standard
        /// error.
        /// </summary>
        public static string Run(string pFile, string pArgs, int pTimeoutSeconds)
        {
            ProcessStartInfo info = new ProcessStartInfo(pFile, pArgs) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            using (Process process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEndAsync().Result + process.StandardError.ReadToEnd();
                // The process is killed if it has not exited within the timeout, and the output
                // already read is still returned.
                if (!process.WaitForExit(pTimeoutSeconds * 1000))
                {
                    process.Kill();
                }
                return output;
            }
        }

        private static string Quote(string pText) => "\"" + pText + "\"";

        private static int FreePort()
        {
            // Port 0 makes the system choose an unused port, which is read back before the
            // listener lets it go.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// CallerFilePath fills in this source file's path at compile time, so the stubs folder is
        /// found two levels above the test project folder; the sources must therefore exist where
        /// they were built.
        /// </summary>
        private static string StubsDir([CallerFilePath] string pThisFile = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(pThisFile), "..", "..", "stubs", "UpdateServer"));
        }
    }

    /// <summary>
    /// Ties the fixture to the collection name that JobTests uses.
    /// </summary>
    [CollectionDefinition("UpdateServer")]
    public class UpdateServerCollection : ICollectionFixture<UpdateServerFixture>
    {
    }
}
