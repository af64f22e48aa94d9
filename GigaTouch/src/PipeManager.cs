/*
 * Passes short text messages from one GigaTouch process to another through a named pipe, so a
 * second launch can hand its request to the running instance. The first instance starts a thread
 * that serves one client at a time: it reads a line, queues it in MessagesToProcess and reacts to
 * upgrade-check and exit keywords. Another instance can test the name with IsPipeAllocated and
 * then send text with SendMessageToPipeServer. The queue is created on the server thread, so it
 * stays null until that thread runs, and GetMessageFromQueue needs it to exist.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace GigaTouch
{
    public static class PipeManager
    {
        /// <summary>
        /// Set by CreatePipeServer and read only by the server thread.
        /// </summary>
        private static String pipeName = "";

        /// <summary>
        /// Plain Queue with no locking, written by the server thread and read by
        /// GetMessageFromQueue on other threads.
        /// </summary>
        internal static Queue MessagesToProcess = null;
        // i pipe sono utilizzati per comunicare tra una istanza di GigaTouch e un'altra istanza di GigaTouch
        // servono in caso di un doppio click su GigaTouch che Windows notifica anche se è già un giochino avviato;
        // vogliamo evitare che venga avviata una seconda istanza di GigaTouch. Quando arriva la notifica magari
        // può arrivare anche un parametro su cosa si deve fare (es. aggiornamento software)
        // i pipe sono unidirezionali: una pipe che comunica messaggi da un processo all'altro

        public static void CreatePipeServer(String pPipeName)
        {
            // nuovo pipe server
            pipeName = pPipeName;
            // A new Thread is a foreground thread by default, so this one keeps the process alive
            // until its loop ends.
            Thread thread = new Thread(PipeServerThread);
            thread.Name = "GigaTouchPipeServer";
            thread.Start();
        }

        /// <summary>
        /// Tries to create a one-instance server on the name. If a server already holds it, the
        /// constructor throws IOException and the name counts as allocated. Otherwise the probe is
        /// released at once and the result is false. Exceptions other than IOException reach the
        /// caller.
        /// </summary>
        public static Boolean IsPipeAllocated(String pPipeName)
        {
            Boolean IsAllocated = false;
            try
            {
                NamedPipeServerStream namedPipeServer = new NamedPipeServerStream(pPipeName, PipeDirection.InOut,
                                                                                  1);
                IsAllocated = false;
                if (namedPipeServer.IsConnected)
                {
                    namedPipeServer.Disconnect();
                }
                namedPipeServer.Close();
                namedPipeServer.Dispose();
            }
            catch (IOException ex)
            {
                // eccezione di tipo IO -> Pipe giù allocata!
                IsAllocated = true; // pipe giù allocata!
                GigaTouchGlobal.WriteLog("IsPipeAllocated(): all pipe instances of '" + pPipeName + "' are busy. " + ex.Message);
            }

            return IsAllocated;
        }

        /// <summary>
        /// Each pass creates a fresh server instance, blocks until a client connects, reads one
        /// line and queues it. A null read becomes an empty string so the keyword checks can still
        /// run.
        /// </summary>
        private static void PipeServerThread()
        {
            Boolean ExitPipeThread = false;
            String MessageReceived = "";

            try
            {
                MessagesToProcess = new Queue();
                MessagesToProcess.Clear();

                while (ExitPipeThread == false)
                {
                    using (NamedPipeServerStream pipeServer = new NamedPipeServerStream(pipeName, PipeDirection.InOut,
                                                                                        1))
                    {
                        pipeServer.WaitForConnection();


                        try
                        {
                            using (StreamReader sr = new StreamReader(pipeServer))
                            {
                                // Read the request from PipeClient
                                MessageReceived = sr.ReadLine() ?? "";
                                MessagesToProcess.Enqueue(MessageReceived);
                            }
                        }
                        catch (IOException ex)
                        {
                            GigaTouchGlobal.WriteException(ex);
                        }
                        catch (Exception ex)
                        {
                            GigaTouchGlobal.WriteException(ex);
                        }

                        // Keywords are matched case-insensitively anywhere in the text and
                        // independently of each other. For example, check_no exit both clears the
                        // upgrade option and ends the loop.
                        if (MessageReceived.ToUpper().Contains("CHECK_YES"))
                        {
                            Program.UserConfig.CheckForUpgradesOnStartUp = true;
                        }

                        if (MessageReceived.ToUpper().Contains("CHECK_NO"))
                        {
                            Program.UserConfig.CheckForUpgradesOnStartUp = false;
                        }
                        // The loop ends only after this connection is closed, and from then on the
                        // server accepts no more clients.
                        if (MessageReceived.ToUpper().Contains("EXIT"))
                        {
                            ExitPipeThread = true;
                        }
                        try
                        {
                            if (pipeServer.IsConnected)
                            {
                                pipeServer.Disconnect();
                            }
                            pipeServer.Close();
                            pipeServer.Dispose();
                        }
                        catch (Exception ex)
                        {
                            GigaTouchGlobal.WriteException(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Waits up to ten seconds for the server, and a timeout throws from Connect to the caller.
        /// The message is written without a line ending. Closing the writer ends the stream, which
        /// lets the server's ReadLine return the text, though anything after a line break never
        /// reaches the queue.
        /// </summary>
        public static void SendMessageToPipeServer(String pPipeName, String pMessageToSend)
        {
            using (NamedPipeClientStream pipeClient = new NamedPipeClientStream(".",
                                                                                pPipeName,
                                                                                PipeDirection.Out))
            {
                pipeClient.Connect(10000);
                if (pipeClient.IsConnected)
                {
                    using (StreamWriter sw = new StreamWriter(pipeClient))
                    {
                        // Send a request to the PipeServer
                        sw.Write(pMessageToSend);
                        sw.Flush();
                        sw.Close();
                    }
                    pipeClient.Close();
 
                    return;
                }
                GigaTouchGlobal.WriteLog("SendMessageToPipeServer(): unable to connect to PipeServer...");
            }
        }

        /// <summary>
        /// Returns Ok with the oldest queued message, or GenericError with an empty string when
        /// nothing is waiting.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetMessageFromQueue(out string pMessage)
        {
            GigaTouchGlobal.RetCodes RetCode = GigaTouchGlobal.RetCodes.Ok;
            pMessage = "";

            if (MessagesToProcess.Count > 0)
            {
                pMessage = (String)MessagesToProcess.Dequeue();
            }
            else
            {
                RetCode = GigaTouchGlobal.RetCodes.GenericError;
            }
            return RetCode;
        }
    }
}
