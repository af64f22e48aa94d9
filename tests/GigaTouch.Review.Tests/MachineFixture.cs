using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using AUpdater.Tests;
using Xunit;

namespace GigaTouch.Review.Tests
{
    /// <summary>
    /// The SSH side of a machine (machine.sh: Debian's OpenSSH server on a free port of
    /// 127.0.0.1 with a test account chrooted into a folder that holds the machine's paths),
    /// started for the tests of a class and stopped afterwards.
    /// </summary>
    public sealed class MachineFixture : IDisposable
    {
        public const string User = "gtreview";
        public const string Password = "gtreview-local";

        // sshd refuses a chroot below a folder others may write to, such as /tmp
        public readonly string RunDir = "/run/gtreview_" + Guid.NewGuid().ToString("N");
        public readonly int Port = FreePort();

        public MachineFixture()
        {
            string output = UpdateServerFixture.Run("bash", Quote(Script()) + " start " + Quote(RunDir) + " " + Port + " " + User + " " + Password, 60);
            Assert.True(output.Contains("ready"), "machine did not start: " + output);
        }

        /// <summary>
        /// Where a path of the machine lies on this computer.
        /// </summary>
        public string Local(string pLinuxPath)
        {
            return Path.Combine(RunDir, "root", pLinuxPath.TrimStart('/'));
        }

        /// <summary>
        /// Writes a file on the machine, owned by the machine's account.
        /// </summary>
        public void PutFile(string pLinuxPath, string pText)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Local(pLinuxPath)));
            File.WriteAllText(Local(pLinuxPath), pText);
            UpdateServerFixture.Run("chown", "-R " + User + " " + Quote(Path.Combine(RunDir, "root", "app")), 10);
        }

        public void Dispose()
        {
            UpdateServerFixture.Run("bash", Quote(Script()) + " stop " + Quote(RunDir) + " " + User, 30);
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string Quote(string pText) => "\"" + pText + "\"";

        private static string Script([CallerFilePath] string pThisFile = "")
        {
            return Path.Combine(Path.GetDirectoryName(pThisFile), "machine.sh");
        }
    }
}
