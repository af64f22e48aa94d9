/*
 * Keeps a password-authenticated SSH session and SCP session open to a remote Linux host, and uses
 * them to check, create and delete remote folders and files, upload single files or whole folder
 * trees, download files and list remote folder contents. Most operations first look at
 * IsConnected. If no session is open they connect themselves and disconnect at the end; if one is
 * open they leave it open, so operations nested inside others, such as CreateFolder inside
 * SendFile, share the caller's session. Remote checks run as short shell commands, with a
 * 10-second timeout, whose output or exit status is parsed. Transfers go through SCP with a
 * 2-minute operation timeout and report progress through events that carry the current ReviewFile.
 * A shared stop flag, set by client errors or AbortTransfer, ends folder loops and the download
 * retry.
 */
using Renci.SshNet;
using Renci.SshNet.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace GigaTouch.SshComm
{
    /// <summary>
    /// The clients, stop flag, stopwatch and current item are instance fields shared by every call
    /// on the instance. A nested call therefore sees the session opened by its caller, and
    /// Disconnect from any call closes it for all of them.
    /// </summary>
    public class SshComm
    {
        /// <summary>
        /// Started in Connect only when a new session is opened, and stopped in Disconnect, which
        /// logs the elapsed time in the format h'h 'm'm 's's'; for example, 3 minutes 12 seconds is
        /// logged as "0h 3m 12s".
        /// </summary>
        private Stopwatch watch;
        /// <summary>
        /// Built once per new connection and passed to both clients, so the SSH and SCP sessions
        /// use the same host, port, user and password.
        /// </summary>
        private ConnectionInfo connInfo;
        /// <summary>
        /// Runs the shell commands (test, mkdir, rm, ls, echo) whose exit status and output the
        /// query methods parse.
        /// </summary>
        private SshClient sshClient;
        /// <summary>
        /// Carries file contents for SendFile and ReceiveFile; its Uploading and Downloading events
        /// drive the progress percentage.
        /// </summary>
        private ScpClient scpClient;

        /// <summary>
        /// Set to true by Client_ErrorOccurred and AbortTransfer, and reset to false at the start
        /// of SendFile, SendDirectory and each ReceiveFile attempt. It is checked before uploads,
        /// between items of a folder tree and in the download retry loop.
        /// </summary>
        private bool stopRequest;

        /// <summary>
        /// The item that progress and start/end events report on. SendItem and ReceiveItem assign
        /// it before transferring, and its BytesOnDisk is the denominator of the progress
        /// percentage.
        /// </summary>
        private GigaTouch.ReviewPanel.ReviewFile currentFile;

        /// <summary>
        /// Ten seconds, applied to every SshCommand before Execute.
        /// </summary>
        private TimeSpan commandTimeout = new TimeSpan(0, 0, 10);
        /// <summary>
        /// Two minutes, set as scpClient.OperationTimeout just before each upload or download.
        /// </summary>
        private TimeSpan transferTimeout = new TimeSpan(0, 2, 0);

        private TransferStatus status;

        /// <summary>
        /// True only when both clients exist and both report connected; a null or closed client on
        /// either side gives false, which makes callers open a new session.
        /// </summary>
        public bool IsConnected { get { bool blnRes = true; if (blnRes) { if (sshClient != null) { blnRes = sshClient.IsConnected; } else { blnRes = false; } } if (blnRes) { if (scpClient != null) { blnRes = scpClient.IsConnected; } else { blnRes = false; } } return blnRes; } }

        public TransferStatus Status { get { return status; } }

        public enum TransferStatus
        {
            Unknown = 0,
            Started = 1,
            Running = 2,
            Completed = 3
        }

        /// <summary>
        /// Wraps the value in single quotes so the remote shell takes it as one literal word, and
        /// turns each embedded quote into '\'' (close, escaped quote, reopen). For example, it's
        /// becomes 'it'\''s', and null becomes ''.
        /// </summary>
        private static string ShellQuote(string pValue)
        {
            return "'" + (pValue ?? "").Replace("'", "'\\''") + "'";
        }

        /// <summary>
        /// Connects with the program's currently active network connection settings.
        /// </summary>
        public GigaTouchGlobal.RetCodes Connect()
        {
            return Connect(Program.NetworkConfig.ActualConnection);
        }

        /// <summary>
        /// Opens the SSH session first and then the SCP session with the same ConnectionInfo, and
        /// returns NoConnection if either one did not end up connected. An exception from either
        /// Connect call is logged and turned into a return code by GigaTouchGlobal.WriteException.
        /// </summary>
        public GigaTouchGlobal.RetCodes Connect(GigaTouch.ConfigurationFile.NetworkConnection pConnection)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // When both clients are already connected, nothing is rebuilt, the stopwatch is
                // not restarted and Ok is returned.
                if (!IsConnected)
                {
                    watch = new Stopwatch();
                    watch.Start();
                    connInfo = new ConnectionInfo(pConnection.Ip, pConnection.Port, pConnection.UserId,
                    new AuthenticationMethod[]
                    {
                        new PasswordAuthenticationMethod(pConnection.UserId, pConnection.Password)
                    });
                    sshClient = new SshClient(connInfo);
                    // The same error handler is attached to both clients, so an error on either
                    // one sets stopRequest and raises SshTransferInterrupted.
                    sshClient.ErrorOccurred += Client_ErrorOccurred;
                    sshClient.Connect();

                    scpClient = new ScpClient(connInfo);
                    scpClient.ErrorOccurred += Client_ErrorOccurred;
                    // Progress handlers are attached before connecting, so they are in place for
                    // the first transfer.
                    scpClient.Downloading += ScpClient_Downloading;
                    scpClient.Uploading += ScpClient_Uploading;
                    scpClient.Connect();

                    // Connect can return without throwing and still leave a client unconnected, so
                    // the combined state is checked again here.
                    if (!IsConnected)
                    {
                        ret = GigaTouchGlobal.RetCodes.NoConnection;
                    }
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Converts the uploaded byte count into a whole percentage of currentFile.BytesOnDisk and
        /// raises SshTransferUpdated. Nothing happens when no item is current, as with SendFolder
        /// called directly.
        /// </summary>
        private void ScpClient_Uploading(object sender, ScpUploadEventArgs e)
        {
            if (currentFile != null)
            {
                // The double result is cut to a long before it becomes a decimal, so the
                // percentage is truncated. For example, 1023 bytes of 2048 gives 49.95, stored as
                // 49.
                currentFile.TransferPercentage = (decimal)(long)((double)e.Uploaded / (double)currentFile.BytesOnDisk * 100);
                SshTransferUpdated?.Invoke(sender, new GigaTouch.GigaTouchEventArgs.SshTransferEventArgs(currentFile));
            }
        }

        /// <summary>
        /// Same calculation for downloads; ReceiveFile fills BytesOnDisk with the remote size just
        /// before Download, so the percentage is based on the remote file.
        /// </summary>
        private void ScpClient_Downloading(object sender, ScpDownloadEventArgs e)
        {
            if (currentFile != null)
            {
                currentFile.TransferPercentage = (decimal)(long)((double)e.Downloaded / (double)currentFile.BytesOnDisk * 100);
                SshTransferUpdated?.Invoke(sender, new GigaTouch.GigaTouchEventArgs.SshTransferEventArgs(currentFile));
            }
        }

        /// <summary>
        /// Detaches the error handler from each client and closes it, then drops the SSH client so
        /// IsConnected reports false. It finishes by logging how long the session lasted.
        /// </summary>
        public GigaTouchGlobal.RetCodes Disconnect()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (sshClient != null)
                {
                    // The handler is detached first, so closing the client no longer fires
                    // Client_ErrorOccurred for it.
                    sshClient.ErrorOccurred -= Client_ErrorOccurred;
                    sshClient.Disconnect();
                }
                if (scpClient != null)
                {
                    scpClient.ErrorOccurred -= Client_ErrorOccurred;
                    scpClient.Disconnect();
                }
                
                sshClient = null;
                watch.Stop();
                GigaTouchGlobal.WriteLog("Transfer terminated in " + watch.Elapsed.ToString("h'h 'm'm 's's'"));
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Logs the exception, sets stopRequest so running loops and the download retry stop, and
        /// forwards the event with the original sender to SshTransferInterrupted subscribers.
        /// </summary>
        private void Client_ErrorOccurred(object sender, ExceptionEventArgs e)
        {
            GigaTouchGlobal.WriteException(e.Exception);
            stopRequest = true;
            SshTransferInterrupted?.Invoke(sender, e);
        }

        /// <summary>
        /// Reports through pExists whether the remote path is a directory. ConnectionProblem means
        /// the command itself returned a non-zero exit status; exceptions are logged and converted.
        /// </summary>
        public GigaTouchGlobal.RetCodes FolderExists(string pLinuxPath, out bool pExists)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            // True when a session was already open on entry. Only a session opened by this call is
            // closed at the end, so callers that hold a session keep it.
            bool blnKeepAlive = false;

            pExists = false;

            try
            {
                if (!IsConnected)
                {
                    ret = Connect();
                }
                else
                {
                    blnKeepAlive = true;
                }

                // The && / || chain prints TRUE or FALSE and makes the command finish with echo's
                // exit status, so the answer is read from the output rather than from the exit
                // status.
                using (SshCommand client = sshClient.CreateCommand("test -d " + ShellQuote(pLinuxPath) + " && echo TRUE || echo FALSE"))
                {
                    client.CommandTimeout = commandTimeout;
                    client.Execute();
                    if (client.ExitStatus != 0)
                    {
                        ret = GigaTouchGlobal.RetCodes.ConnectionProblem;
                    }
                    else
                    {
                        // echo ends its output with a newline, so the comparison includes "\n".
                        // ToUpper makes the match independent of letter case.
                        pExists = client.Result.ToUpper() == "TRUE\n" ? true : false;
                    }
                }

                if (!blnKeepAlive)
                {
                    Disconnect();
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Makes sure a remote folder exists, creating missing parent folders as well, and then
        /// confirms it with FolderExists. Returns ConnectionProblem if mkdir fails or the folder is
        /// still absent afterwards.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateFolder(string pLinuxPath)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            bool blnKeepAlive = false;
            bool blnExists = false;

            try
            {
                if ((sshClient != null) && (IsConnected))
                {
                    blnKeepAlive = true;
                }
                else
                {
                    ret = Connect();
                }

                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (sshClient != null) && (IsConnected))
                {
                    // Relative paths are made absolute. For example, "data/in" becomes "/data/in",
                    // while "/data/in" stays unchanged.
                    pLinuxPath = (pLinuxPath.StartsWith("/") ? "" : "/") + pLinuxPath;
                    if (pLinuxPath != "")
                    {
                        // With -p, mkdir creates every missing level and does not fail when the
                        // folder already exists, so calling this on an existing folder returns Ok.
                        using (SshCommand client = sshClient.CreateCommand("mkdir " + ShellQuote(pLinuxPath) + " -p"))
                        {
                            client.CommandTimeout = commandTimeout;
                            client.Execute();
                            if (client.ExitStatus != 0)
                            {
                                ret = GigaTouchGlobal.RetCodes.ConnectionProblem;
                            }
                        }
                    }

                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // FolderExists runs on the session that is now open, so it does not
                        // disconnect it.
                        ret = FolderExists(pLinuxPath, out blnExists);
                    }

                    if ((ret == GigaTouchGlobal.RetCodes.Ok) && (!blnExists))
                    {
                        ret = GigaTouchGlobal.RetCodes.ConnectionProblem;
                    }
                }

                if (!blnKeepAlive)
                {
                    Disconnect();
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Leaves the remote folder existing and empty. It removes the folder tree, creates it
        /// again and then checks that it exists; each step runs only when the previous one returned
        /// Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes ClearFolder(string pLinuxPath)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            bool blnKeepAlive = false;
            bool blnExists = false;

            try
            {
                if ((sshClient != null) && (IsConnected))
                {
                    blnKeepAlive = true;
                }
                else
                {
                    ret = Connect();
                }

                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (sshClient != null) && (IsConnected))
                {
                    pLinuxPath = (pLinuxPath.StartsWith("/") ? "" : "/") + pLinuxPath;
                    if (pLinuxPath != "")
                    {
                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // Delete comes before create; the reverse order would remove the
                            // folder this method must leave behind.
                            ret = DeleteFolder(pLinuxPath);
                        }
                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                        {
                            ret = CreateFolder(pLinuxPath);
                        }
                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                        {
                            ret = FolderExists(pLinuxPath, out blnExists);
                        }

                        if ((ret == GigaTouchGlobal.RetCodes.Ok) && (!blnExists))
                        {
                            ret = GigaTouchGlobal.RetCodes.ConnectionProblem;
                        }
                    }
                }

                if (!blnKeepAlive)
                {
                    Disconnect();
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Removes a remote folder with everything in it and confirms with FolderExists that it is
        /// gone. A folder that still exists afterwards gives ConnectionProblem.
        /// </summary>
        public GigaTouchGlobal.RetCodes DeleteFolder(string pLinuxPath)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            bool blnKeepAlive = false;
            bool blnExists = false;

            try
            {
                if ((sshClient != null) && (IsConnected))
                {
                    blnKeepAlive = true;
                }
                else
                {
                    ret = Connect();
                }

                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (sshClient != null) && (IsConnected))
                {
                    pLinuxPath = (pLinuxPath.StartsWith("/") ? "" : "/") + pLinuxPath;
                    if (pLinuxPath != "")
                    {
                        // -r removes the folder's content recursively, and -f stops rm from
                        // prompting and from failing when the path does not exist, so deleting an
                        // absent folder returns Ok.
                        using (SshCommand client = sshClient.CreateCommand("rm " + ShellQuote(pLinuxPath) + " -r -f"))
                        {
                            client.CommandTimeout = commandTimeout;
                            client.Execute();
                            if (client.ExitStatus != 0)
                            {
                                ret = GigaTouchGlobal.RetCodes.ConnectionProblem;
                            }
                        }
                    }

                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        ret = FolderExists(pLinuxPath, out blnExists);
                    }

                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The folder must be absent after rm; if it is still there, the delete is
                        // reported as failed.
                        if (blnExists)
                        {
                            ret = GigaTouchGlobal.RetCodes.ConnectionProblem;
                        }
                    }
                }

                if (!blnKeepAlive)
                {
                    Disconnect();
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Reports whether anything exists at the remote path. test -e also matches directories, so
        /// a folder at this path gives true.
        /// </summary>
        public GigaTouchGlobal.RetCodes FileExists(string pLinuxFull, out bool pExists)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            bool blnKeepAlive = false;

            pExists = false;

            try
            {
                if (!IsConnected)
                {
                    ret = Connect();
                }
                else
                {
                    blnKeepAlive = true;
                }

                // The same TRUE/FALSE echo chain as FolderExists, with the result read from the
                // output.
                using (SshCommand client = sshClient.CreateCommand("test -e " + ShellQuote(pLinuxFull) + " && echo TRUE || echo FALSE"))
                {
                    client.CommandTimeout = commandTimeout;
                    client.Execute();
                    if (client.ExitStatus != 0)
                    {
                        ret = GigaTouchGlobal.RetCodes.ConnectionProblem;
                    }
                    else
                    {
                        pExists = client.Result.ToUpper() == "TRUE\n" ? true : false;
                    }
                }

                if (!blnKeepAlive)
                {
                    Disconnect();
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Reads a remote file's size in bytes from the fifth whitespace-separated field of its ls
        /// -l line. pSize stays 0 when the command fails or the line has fewer fields.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetFileSize(string pLinuxFull, out long pSize)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            bool blnKeepAlive = false;

            string[] arrRow = null;
            int intWord = 0;
            pSize = 0;

            try
            {
                if (!IsConnected)
                {
                    ret = Connect();
                }
                else
                {
                    blnKeepAlive = true;
                }

                using (SshCommand client = sshClient.CreateCommand("ls -l " + ShellQuote(pLinuxFull)))
                {
                    client.CommandTimeout = commandTimeout;
                    client.Execute();
                    if (client.ExitStatus != 0)
                    {
                        ret = GigaTouchGlobal.RetCodes.ConnectionProblem;
                    }
                    else
                    {
                        // ls -l pads columns with several spaces, so splitting on single spaces
                        // produces empty strings. Those are skipped when counting fields, and
                        // leading spaces are trimmed first so the first field is not empty.
                        arrRow = client.Result.TrimStart(' ').Split(' ');
                        if (arrRow.Length >= 2)
                        {
                            for (int intId = 0; intId < arrRow.Length; intId++)
                            {
                                if (arrRow[intId] != "")
                                {
                                    intWord++;
                                }
                                // For "-rw-r--r--  1 root root 2048 ...", the non-empty fields
                                // counted are the permissions, 1, root, root and 2048, so the
                                // fifth one gives a size of 2048.
                                if (intWord == 5)
                                {
                                    // A fifth field that is not a number makes long.Parse throw,
                                    // and the catch below logs it and converts it into a return
                                    // code.
                                    pSize = long.Parse(arrRow[intId]);
                                    break;
                                }
                            }
                        }
                    }
                }

                if (!blnKeepAlive)
                {
                    Disconnect();
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Creates a marker file for a review item on the remote host. The folder is the item's
        /// current Linux path or, when that is empty, one derived from its edited Windows path by
        /// PathManager and made absolute.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateItem(GigaTouch.ReviewPanel.ReviewFile pFile)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            string strLinuxPath = "";

            try
            {
                if (pFile.Path_Linux_Current == "")
                {
                    strLinuxPath = GigaTouch.GTGlobal.PathManager.GetLinuxDestination(pFile.Path_Win_Edited);
                    strLinuxPath = (strLinuxPath.StartsWith("/") ? "" : "/") + strLinuxPath;
                }
                else
                {
                    strLinuxPath = pFile.Path_Linux_Current;
                }

                if (strLinuxPath != "")
                {
                    // A trailing slash on the folder is trimmed before joining, so "/a/b/" and
                    // "/a/b" both give "/a/b/" followed by the item's Linux name.
                    ret = CreateFile(strLinuxPath.TrimEnd('/') + "/" + pFile.Name_Linux_Current);
                }

            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Writes a one-line text file holding the assembly name, the program version and this
        /// machine's IP. The shell redirect replaces any existing content. FileExists then has to
        /// find the file, or ConnectionProblem is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateFile(string pLinuxFull)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            bool blnKeepAlive = false;
            bool blnExists = false;

            try
            {
                if (!IsConnected)
                {
                    ret = Connect();
                }
                else
                {
                    blnKeepAlive = true;
                }

                if (pLinuxFull != "")
                {
                    using (SshCommand client = sshClient.CreateCommand("echo \"" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + " " + GigaTouch.GTGlobal.VersionManager.GTVersionSuper + " @ " + GigaTouchGlobal.GetIP() + "\" >/" + ShellQuote(pLinuxFull)))
                    {
                        client.CommandTimeout = commandTimeout;
                        client.Execute();
                        if (client.ExitStatus != 0)
                        {
                            ret = GigaTouchGlobal.RetCodes.ConnectionProblem;
                        }
                    }
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    ret = FileExists(pLinuxFull, out blnExists);
                }

                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (!blnExists))
                {
                    ret = GigaTouchGlobal.RetCodes.ConnectionProblem;
                }

                if (!blnKeepAlive)
                {
                    Disconnect();
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Deletes the remote file at the item's current Linux full name.
        /// </summary>
        public GigaTouchGlobal.RetCodes DeleteItem(GigaTouch.ReviewPanel.ReviewFile pFile)
        {
            return DeleteFile(pFile.FullName_Linux_Current);
        }

        public GigaTouchGlobal.RetCodes DeleteFile(string pLinuxFull)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            bool blnKeepAlive = false;
            bool blnExists = false;

            try
            {
                if (!IsConnected)
                {
                    ret = Connect();
                }
                else
                {
                    blnKeepAlive = true;
                }

                // With -f, rm does not fail when the file is already missing, so deleting an
                // absent file does not give ConnectionProblem.
                using (SshCommand client = sshClient.CreateCommand("rm " + ShellQuote(pLinuxFull) + " -f"))
                {
                    client.CommandTimeout = commandTimeout;
                    client.Execute();
                    if (client.ExitStatus != 0)
                    {
                        ret = GigaTouchGlobal.RetCodes.ConnectionProblem;
                    }
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    ret = FolderExists(pLinuxFull, out blnExists);
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (blnExists)
                    {
                        ret = GigaTouchGlobal.RetCodes.ConnectionProblem;
                    }
                }

                if (!blnKeepAlive)
                {
                    Disconnect();
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Convenience overload that drops the remote file size.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendItem(GigaTouch.ReviewPanel.ReviewFile pItem)
        {
            long longLinuxFileSize = 0;
            return SendItem(pItem, out longLinuxFileSize);
        }

        /// <summary>
        /// Uploads a review item to its Linux send path, taking the first local copy that exists
        /// among the current, edited and original Windows paths, in that order. If none exists,
        /// nothing is sent and Ok is returned with a size of 0.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendItem(GigaTouch.ReviewPanel.ReviewFile pItem, out long pLinuxFileSize)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            FileInfo theFile = null;
            bool blnFound = false;
            string strPath = "";

            pLinuxFileSize = 0;

            if (!blnFound)
            {
                strPath = pItem.FullName_Win_Current;
                if (SystemUtil.FileExists(strPath))
                {
                    blnFound = true;
                }
            }

            if (!blnFound)
            {
                strPath = pItem.FullName_Win_Edited;
                if (SystemUtil.FileExists(strPath))
                {
                    blnFound = true;
                }
            }

            if (!blnFound)
            {
                strPath = pItem.FullName_Win_Original;
                if (SystemUtil.FileExists(strPath))
                {
                    blnFound = true;
                }
            }

            if (blnFound)
            {
                theFile = new FileInfo(strPath);

                // BytesOnDisk is the denominator of the upload percentage, so it is filled from
                // the local file only when it is still 0; a value already set is kept.
                if (pItem.BytesOnDisk == 0)
                {
                    pItem.BytesOnDisk = theFile.Length;
                }
                // Set before SendFile so its start, progress and end events describe this item.
                currentFile = pItem;

                ret = SendFile(theFile, pItem.FullName_Linux_Send, out pLinuxFileSize);
            }

            return ret;
        }

        /// <summary>
        /// Uploads one local file to a full remote name, creating the remote parent folder first,
        /// and then reads the remote size back. A remote size of 0 or less after upload gives
        /// ConnectionProblem. A missing local file returns Ok without uploading.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendFile(FileInfo pFile, string pLinuxFullName, out long pLinuxFileSize)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            bool blnExists = false;
            bool blnKeepAlive = false;

            string strLinuxPath = "";
            pLinuxFileSize = 0;

            try
            {
                // Cleared here so that an earlier error or abort does not block this upload; an
                // error raised during this call sets it again.
                stopRequest = false;

                if (!IsConnected)
                {
                    ret = Connect();
                }
                else
                {
                    blnKeepAlive = true;
                }
                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (!blnExists))
                {
                    blnExists = pFile.Exists;
                }

                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (blnExists))
                {
                    // CreateFolder runs on the session that is open at this point, so it does not
                    // close it. The remote folder is derived from the full name by
                    // SystemUtil.GetFilePath.
                    strLinuxPath = SystemUtil.GetFilePath(pLinuxFullName);
                    ret = CreateFolder(strLinuxPath);
                }

                // A client error during folder creation sets stopRequest, and the upload is then
                // skipped.
                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (blnExists) && (!stopRequest))
                {
                    using (FileStream fileStream = File.OpenRead(pFile.FullName))
                    {
                        scpClient.OperationTimeout = transferTimeout;

                        // The start event sets the item to 0 percent with an Unknown result. The
                        // end event, which sets 100 percent and Ok, is reached only if Upload
                        // returns without throwing.
                        sshCp_OnTransferStart();
                        scpClient.Upload(fileStream, pLinuxFullName);
                        sshCp_OnTransferEnd();
                    }

                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Checking the remote size confirms that the file actually arrived.
                        ret = GetFileSize(pLinuxFullName, out pLinuxFileSize);
                    }

                    if ((ret == GigaTouchGlobal.RetCodes.Ok) && (pLinuxFileSize <= 0))
                    {
                        ret = GigaTouchGlobal.RetCodes.ConnectionProblem;
                    }
                }

                if (!blnKeepAlive)
                {
                    Disconnect();
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Uploads the local folder tree at pWinSource under pLinuxDestination.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendFolder(string pWinSource, string pLinuxDestination, out long pLinuxFileSize)
        {
            return SendDirectory(new DirectoryInfo(pWinSource), pLinuxDestination, out pLinuxFileSize);
        }

        /// <summary>
        /// Recursively mirrors a local folder tree on the remote host. It creates the destination
        /// folder, sends every subfolder depth-first and then the folder's own files, and adds up
        /// the remote sizes reported by each SendFile. The first non-Ok result or a set stopRequest
        /// ends the loop.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendDirectory(DirectoryInfo thisDir, string pLinuxDestination, out long pLinuxFileSize)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            bool blnExists = false;
            bool blnKeepAlive = false;
            long longFileSize = 0;
            DirectoryInfo[] arrChild = null;
            FileInfo[] arrFile = null;
            pLinuxFileSize = 0;

            try
            {
                stopRequest = false;

                if (!IsConnected)
                {
                    ret = Connect();
                }
                else
                {
                    blnKeepAlive = true;
                }
                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (!blnExists))
                {
                    blnExists = thisDir.Exists;
                }

                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (blnExists))
                {
                    // The remote folder is created even when the local folder is empty, so empty
                    // local folders appear remotely as well.
                    ret = CreateFolder(pLinuxDestination);
                }

                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (blnExists))
                {
                    arrChild = thisDir.GetDirectories();
                    arrFile = thisDir.GetFiles();

                    if (arrFile != null)
                    {
                        foreach (DirectoryInfo childDir in arrChild)
                        {
                            if (stopRequest)
                            {
                                break;
                            }

                            // Child destinations are joined with a single slash. For example,
                            // "/dest/" and subfolder "b" give "/dest/b", and a file f2 in the
                            // folder itself goes to "/dest/f2".
                            ret = SendDirectory(childDir, pLinuxDestination.TrimEnd('/') + "/" + childDir.Name, out longFileSize);
                            if (ret != GigaTouchGlobal.RetCodes.Ok)
                            {
                                break;
                            }
                            // pLinuxFileSize totals the whole subtree. If "b" holds a 10-byte file
                            // and the folder holds a 5-byte f2, the result is 15.
                            pLinuxFileSize += longFileSize;
                        }
                    }

                    if (arrFile != null)
                    {
                        foreach (FileInfo childFile in arrFile)
                        {
                            if (stopRequest)
                            {
                                break;
                            }

                            ret = SendFile(childFile, pLinuxDestination.TrimEnd('/') + "/" + childFile.Name, out longFileSize);
                            if (ret != GigaTouchGlobal.RetCodes.Ok)
                            {
                                break;
                            }
                            pLinuxFileSize += longFileSize;
                        }
                    }
                }

                if (!blnKeepAlive)
                {
                    Disconnect();
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Convenience overload that drops the remote file size.
        /// </summary>
        public GigaTouchGlobal.RetCodes ReceiveItem(GigaTouch.ReviewPanel.ReviewFile pItem)
        {
            long longLinuxFileSize = 0;
            return ReceiveItem(pItem, out longLinuxFileSize);
        }

        /// <summary>
        /// Makes the item current for progress events, then downloads from its current Linux full
        /// name to its edited Windows full name.
        /// </summary>
        public GigaTouchGlobal.RetCodes ReceiveItem(GigaTouch.ReviewPanel.ReviewFile pItem, out long pLinuxFileSize)
        {
            currentFile = pItem;
            return ReceiveFile(pItem.FullName_Linux_Current, pItem.FullName_Win_Edited, out pLinuxFileSize);
        }

        /// <summary>
        /// Downloads one remote file to a local full name, with at most two attempts. The local
        /// folder is created when missing. If the exact remote name is absent, the name with its
        /// extension upper-cased and then lower-cased is tried. pLinuxFileSize receives the remote
        /// size read before the download.
        /// </summary>
        public GigaTouchGlobal.RetCodes ReceiveFile(string pSourceFullName, string pTargetFullName, out long pLinuxFileSize)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            bool blnKeepAlive = false;
            bool blnExists = false;
            // Counts the attempts left; one failure disconnects and tries again, and a second
            // failure ends the loop.
            int intAttempt = 2;
            pLinuxFileSize = 0;

            do
            {
                try
                {
                    stopRequest = false;

                    if (!IsConnected)
                    {
                        ret = Connect();
                    }
                    else
                    {
                        blnKeepAlive = true;
                    }

                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The local target folder is created, with the flag set to true, before
                        // anything is fetched, so Download has a folder to write into.
                        if (!SystemUtil.FolderExists(SystemUtil.GetFilePath(pTargetFullName)))
                        {
                            ret = SystemUtil.CreateFolder(SystemUtil.GetFilePath(pTargetFullName), true);
                        }
                    }

                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        ret = FileExists(pSourceFullName, out blnExists);

                        if ((ret == GigaTouchGlobal.RetCodes.Ok) && (!blnExists))
                        {
                            // Fallback for remote names whose extension differs only in letter
                            // case from the expected one.
                            pSourceFullName = SystemUtil.GetFileName_noExt(pSourceFullName) + SystemUtil.GetFileExtension(pSourceFullName).ToUpper();
                            ret = FileExists(pSourceFullName, out blnExists);
                        }

                        if ((ret == GigaTouchGlobal.RetCodes.Ok) && (!blnExists))
                        {
                            pSourceFullName = SystemUtil.GetFileName_noExt(pSourceFullName) + SystemUtil.GetFileExtension(pSourceFullName).ToLower();
                            ret = FileExists(pSourceFullName, out blnExists);
                        }

                        if (ret == GigaTouchGlobal.RetCodes.Ok)
                        {
                            if (blnExists)
                            {
                                if (!stopRequest)
                                {
                                    ret = GetFileSize(pSourceFullName, out pLinuxFileSize);

                                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        scpClient.OperationTimeout = transferTimeout;
                                        // Fills the current item's size with the remote size so
                                        // the Downloading handler can compute percentages. It
                                        // relies on currentFile having been set, as ReceiveItem
                                        // does.
                                        currentFile.BytesOnDisk = pLinuxFileSize;

                                        sshCp_OnTransferStart();
                                        scpClient.Download(pSourceFullName, new FileInfo(pTargetFullName));
                                        sshCp_OnTransferEnd();
                                    }
                                }
                            }
                            else
                            {
                                // An absent remote file counts as a failure, so it is also retried
                                // once after disconnecting.
                                ret = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                            }
                        }
                    }

                    if (!blnKeepAlive)
                    {
                        Disconnect();
                    }
                }
                catch (Exception e)
                {
                    ret = GigaTouchGlobal.WriteException(e);
                }

                // For example, if the first attempt fails, intAttempt is 2: the session is closed,
                // intAttempt drops to 1, and the loop runs again unless stopRequest is set. If the
                // second attempt fails too, intAttempt is 1 and break ends the loop with that
                // code.
                if (ret != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (intAttempt > 1)
                    {
                        Disconnect();
                    }
                    else
                    {
                        break;
                    }
                    intAttempt--;
                }
            } while ((!stopRequest) && (ret != GigaTouchGlobal.RetCodes.Ok));

            return ret;
        }

        /// <summary>
        /// Compares the sizes of the item's current Windows and current Linux files.
        /// </summary>
        public GigaTouchGlobal.RetCodes CheckFileSize(GigaTouch.ReviewPanel.ReviewFile pFile, out long pWinFileSize, ref long pLinuxFileSize)
        {
            return CheckFileSize(pFile.FullName_Win_Current, pFile.FullName_Linux_Current, out pWinFileSize, ref pLinuxFileSize);
        }

        /// <summary>
        /// Reads the remote size, trying the exact name and then the name with its extension
        /// upper-cased and lower-cased, and compares it with the local size. It returns
        /// FileSizeDiffers on a mismatch. The incoming pLinuxFileSize is overwritten, and when no
        /// remote size above 0 is found, Ok is returned and pWinFileSize stays 0.
        /// </summary>
        public GigaTouchGlobal.RetCodes CheckFileSize(string pWinFullName, string pLinuxFullName, out long pWinFileSize, ref long pLinuxFileSize)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            bool blnKeepAlive = false;
            pWinFileSize = 0;

            try
            {
                if (!IsConnected)
                {
                    ret = Connect();
                }
                else
                {
                    blnKeepAlive = true;
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    ret = GetFileSize(pLinuxFullName, out pLinuxFileSize);
                }

                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (pLinuxFileSize <= 0))
                {
                    pLinuxFullName = SystemUtil.GetFileName_noExt(pLinuxFullName) + SystemUtil.GetFileExtension(pLinuxFullName).ToUpper();
                    ret = GetFileSize(pLinuxFullName, out pLinuxFileSize);
                }

                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (pLinuxFileSize <= 0))
                {
                    pLinuxFullName = SystemUtil.GetFileName_noExt(pLinuxFullName) + SystemUtil.GetFileExtension(pLinuxFullName).ToLower();
                    ret = GetFileSize(pLinuxFullName, out pLinuxFileSize);
                }

                // The local size is read only after a positive remote size has been found.
                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (pLinuxFileSize > 0))
                {
                    pWinFileSize = SystemUtil.GetFileSize(pWinFullName);
                    if (pWinFileSize != pLinuxFileSize)
                    {
                        ret = GigaTouchGlobal.RetCodes.FileSizeDiffers;
                    }
                }

                if (!blnKeepAlive)
                {
                    Disconnect();
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Lists the names in a remote folder that have a file extension. A missing folder gives
        /// FolderDoesNotExist, and a failing ls gives an empty list with Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetTouchFolderContent(string pLinuxPath, out List<string> pContent)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            string[] listExts = null;
            bool blnKeepAlive = false;
            bool blnExists = false;

            pContent = null;

            try
            {
                if (!IsConnected)
                {
                    ret = Connect();
                }
                else
                {
                    blnKeepAlive = true;
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    ret = FolderExists(pLinuxPath, out blnExists);

                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (blnExists)
                        {
                            using (SshCommand client = sshClient.CreateCommand("ls " + ShellQuote(pLinuxPath)))
                            {
                                client.CommandTimeout = commandTimeout;
                                client.Execute();
                                if (client.ExitStatus != 0)
                                {
                                    pContent = new List<string>();
                                }
                                else
                                {
                                    // ls prints one name a line; splitting on '\n' also leaves an
                                    // empty last element after the final newline.
                                    listExts = client.Result.Split('\n');
                                }
                            }
                        }
                        else
                        {
                            ret = GigaTouchGlobal.RetCodes.FolderDoesNotExist;
                        }
                    }

                    if (listExts != null)
                    {
                        pContent = new List<string>();
                        // Only names with a non-empty extension are kept, which drops the empty
                        // last element and subfolders whose names have no extension.
                        for (int intId = 0; intId < listExts.Length; intId++)
                        {
                            if (SystemUtil.GetFileExtension(listExts[intId]) != "")
                            {
                                pContent.Add(listExts[intId]);
                            }
                        }
                    }
                }

                if (!blnKeepAlive)
                {
                    Disconnect();
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Builds ReviewFile entries for every file under a remote folder, descending into
        /// subfolders. Names with an extension count as files, and names without one are treated as
        /// subfolders and listed by a recursive call with the matching Windows base and edited
        /// paths.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetTouchFolderContent(string pWinBasePath, string pWinEditedPath, string pLinuxPath, bool pCanBeSelected, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType pGroupType, out List<GigaTouch.ReviewPanel.ReviewFile> pContent)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            string[] listFiles = null;
            List<GigaTouch.ReviewPanel.ReviewFile> subContent = null;
            bool blnKeepAlive = false;

            pContent = null;

            try
            {
                if (!IsConnected)
                {
                    ret = Connect();
                }
                else
                {
                    blnKeepAlive = true;
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The folder's names, one a line. A failing ls, a missing folder for
                    // example, is reported as ConnectionProblem.
                    using (SshCommand client = sshClient.CreateCommand("ls " + ShellQuote(pLinuxPath)))
                    {
                        client.CommandTimeout = commandTimeout;
                        client.Execute();
                        if (client.ExitStatus != 0)
                        {
                            ret = GigaTouchGlobal.RetCodes.ConnectionProblem;
                        }
                        else
                        {
                            listFiles = client.Result.Split('\n');
                        }
                    }

                    if (listFiles != null)
                    {
                        pContent = new List<GigaTouch.ReviewPanel.ReviewFile>();

                        for (int intId = 0; intId < listFiles.Length; intId++)
                        {
                            // Skipped are hidden names starting with a dot, empty lines, and a
                            // line equal to the folder path followed by a colon, the header form
                            // ls uses when it names the folder it lists.
                            if ((!listFiles[intId].StartsWith(".")) && (listFiles[intId] != "") && (listFiles[intId] != (pLinuxPath + ":")))
                            {
                                if (SystemUtil.GetFileExtension(listFiles[intId]) != "")
                                {
                                    // The id is the line's index within this folder's ls output.
                                    // The shown name is the real file name for super users or
                                    // selectable groups; otherwise it is the group type's name, an
                                    // underscore and that index, such as the type name followed by
                                    // "_3" for the fourth line.
                                    pContent.Add(new GigaTouch.ReviewPanel.ReviewFile(intId, pCanBeSelected, pWinBasePath, pWinEditedPath, pLinuxPath, listFiles[intId], ((Program.SuperUser || pCanBeSelected) ? listFiles[intId] : pGroupType.ToString() + "_" + intId),
                                                                                        pGroupType, "", "", "", ""));
                                }
                                else
                                {
                                    // Windows paths are joined with a backslash after trimming one
                                    // at the end, and the Linux path with a slash.
                                    ret = GetTouchFolderContent((pWinBasePath).TrimEnd('\\') + "\\" + listFiles[intId],
                                                                (pWinEditedPath).TrimEnd('\\') + "\\" + listFiles[intId],
                                                                pLinuxPath + "/" + listFiles[intId], pCanBeSelected, pGroupType,
                                                                out subContent);
                                    if ((ret == GigaTouchGlobal.RetCodes.Ok) && (subContent != null))
                                    {
                                        // Found files of the subfolder are appended after the
                                        // entries already collected from this folder.
                                        if (pContent == null)
                                        {
                                            pContent = new List<GigaTouch.ReviewPanel.ReviewFile>();
                                        }
                                        pContent.AddRange(subContent);
                                    }
                                }
                            }
                        }
                    }
                }

                if (!blnKeepAlive)
                {
                    Disconnect();
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Sets the stop flag so folder loops and the download retry stop at their next check,
        /// waits half a second, then closes both sessions and returns Disconnect's result.
        /// </summary>
        public GigaTouchGlobal.RetCodes AbortTransfer()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                stopRequest = true;
                Thread.Sleep(500);

                ret = Disconnect();
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }

        /// <summary>
        /// Resets the current item to 0 percent with an Unknown result and raises
        /// SshTransferStarted with a null sender. The event is raised directly rather than through
        /// OnSshTransferStarted, so an exception thrown by a handler reaches the transfer method's
        /// catch.
        /// </summary>
        private void sshCp_OnTransferStart()
        {
            if (currentFile != null)
            {
                currentFile.TransferPercentage = 0;
                currentFile.TransferResult = GigaTouchGlobal.RetCodes.Unknown;

                if (SshTransferStarted != null)
                {
                    SshTransferStarted(null, new GigaTouch.GigaTouchEventArgs.SshTransferEventArgs(currentFile));
                }
            }
        }

        /// <summary>
        /// Marks the current item as 100 percent with an Ok result and raises SshTransferTerminated
        /// directly, with a null sender.
        /// </summary>
        private void sshCp_OnTransferEnd()
        {
            if (currentFile != null)
            {
                currentFile.TransferPercentage = 100;
                currentFile.TransferResult = GigaTouchGlobal.RetCodes.Ok;

                if (SshTransferTerminated != null)
                {
                    SshTransferTerminated(null, new GigaTouch.GigaTouchEventArgs.SshTransferEventArgs(currentFile));
                }
            }
        }

        /// <summary>
        /// Raised when an upload or download of the current item begins. OnSshTransferStarted
        /// raises it with a null sender and logs any exception a handler throws instead of passing
        /// it on.
        /// </summary>
        internal event EventHandler<GigaTouch.GigaTouchEventArgs.SshTransferEventArgs> SshTransferStarted;
        internal virtual void OnSshTransferStarted(GigaTouch.GigaTouchEventArgs.SshTransferEventArgs e)
        {
            try
            {
                EventHandler<GigaTouch.GigaTouchEventArgs.SshTransferEventArgs> handler = SshTransferStarted;
                handler?.Invoke(null, e);
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }

        /// <summary>
        /// Raised for each SCP progress report of the current item. OnSshTransferUpdated raises it
        /// with a null sender and logs handler exceptions.
        /// </summary>
        internal event EventHandler<GigaTouch.GigaTouchEventArgs.SshTransferEventArgs> SshTransferUpdated;
        internal virtual void OnSshTransferUpdated(GigaTouch.GigaTouchEventArgs.SshTransferEventArgs e)
        {
            try
            {
                EventHandler<GigaTouch.GigaTouchEventArgs.SshTransferEventArgs> handler = SshTransferUpdated;
                handler?.Invoke(null, e);
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }

        /// <summary>
        /// Raised after a transfer of the current item returns without an exception.
        /// OnSshTransferTerminated raises it with a null sender and logs handler exceptions.
        /// </summary>
        internal event EventHandler<GigaTouch.GigaTouchEventArgs.SshTransferEventArgs> SshTransferTerminated;
        internal virtual void OnSshTransferTerminated(GigaTouch.GigaTouchEventArgs.SshTransferEventArgs e)
        {
            try
            {
                EventHandler<GigaTouch.GigaTouchEventArgs.SshTransferEventArgs> handler = SshTransferTerminated;
                handler?.Invoke(null, e);
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }

        /// <summary>
        /// Raised by Client_ErrorOccurred with the client's exception after stopRequest has been
        /// set. OnSshTransferInterrupted raises it with a null sender and logs handler exceptions.
        /// </summary>
        internal event EventHandler<ExceptionEventArgs> SshTransferInterrupted;
        internal virtual void OnSshTransferInterrupted(ExceptionEventArgs e)
        {
            try
            {
                EventHandler<ExceptionEventArgs> handler = SshTransferInterrupted;
                handler?.Invoke(null, e);
            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }
    }
}
