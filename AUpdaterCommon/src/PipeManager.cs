using System;
using System.IO;
using System.IO.Pipes;

namespace AUpdaterCommon
{
    /// <summary>
    /// Client side of the calling application's pipe: the calling application runs the pipe
    /// server under its fake updater name and reads one line per connection.
    /// </summary>
    public static class PipeManager
    {
        /// <summary>
        /// Probes the name by creating a server limited to one instance: if the calling application
        /// already owns the name the constructor throws IOException and this returns true. Off
        /// Windows a pipe is a socket file that a new server would replace instead of failing, so
        /// there the file of the owner's server is looked for.
        /// </summary>
        public static Boolean IsPipeAllocated(String pPipeName)
        {
            Boolean IsAllocated = false;
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    return File.Exists(Path.GetTempPath() + "CoreFxPipe_" + pPipeName);
                }
                NamedPipeServerStream namedPipeServer = new NamedPipeServerStream(pPipeName, PipeDirection.InOut, 1);
                IsAllocated = false;
                namedPipeServer.Close();
                namedPipeServer.Dispose();
            }
            catch (IOException ex)
            {
                IsAllocated = true;
                AUpdaterGlobal.WriteLog("IsPipeAllocated(): all pipe instances of '" + pPipeName + "' are busy. " + ex.Message);
            }
            return IsAllocated;
        }

        /// <summary>
        /// Sends one message per connection, waiting up to 10 s for the server; a missing server
        /// throws TimeoutException to the caller. The server closes its single instance after each
        /// message and opens a new one, so the sender pauses to let a following message reach the
        /// new instance rather than the closing one.
        /// </summary>
        public static void SendMessageToPipeServer(String pPipeName, String pMessageToSend)
        {
            using (NamedPipeClientStream pipeClient = new NamedPipeClientStream(".", pPipeName, PipeDirection.Out))
            {
                pipeClient.Connect(10000);
                if (pipeClient.IsConnected)
                {
                    using (StreamWriter sw = new StreamWriter(pipeClient))
                    {
                        sw.Write(pMessageToSend);
                        sw.Flush();
                    }
                    System.Threading.Thread.Sleep(500);
                    return;
                }
                AUpdaterGlobal.WriteLog("SendMessageToPipeServer(): unable to connect to PipeServer...");
            }
        }
    }
}
