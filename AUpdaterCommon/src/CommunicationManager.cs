/*
 * Runs queued transfer operations one at a time on a single worker thread, all sharing one libcurl
 * easy handle. Init must run first: it creates the queue and the handle and sets the SSL, verbose
 * and progress options. The Prepare methods then change options on that same handle. EnqueOp adds
 * an operation and wakes the worker, and Start launches Entry, which takes the head operation,
 * runs it outside the lock and removes it. The libcurl progress callback raises download or upload
 * events and returns non-zero to abort when CancelCurrent is set.
 */
using AUpdaterCommon;
using SeasideResearch.LibCurlNet;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace AUpdaterCommon
{
    internal static class CommunicationManager
    {
        #region Private events
        #endregion
        #region Properties
        /// <summary>
        /// The operation Entry is running, or the last one it took; it is not cleared after
        /// removal.
        /// </summary>
        public static CommunicationOperation CurrentOperation
        {
            get
            {
                return currentOperation;
            }
        }
        #endregion
        #region Public methods
        public static AUpdaterGlobal.RetCodes Init()
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;

            try
            {
                operations = new List<CommunicationOperation>();
                // Global initialization for all libcurl features, then the single handle every
                // queued operation uses.
                Curl.GlobalInit((int)CURLinitFlag.CURL_GLOBAL_ALL);
                easyCurl = new Easy();

                cancelCurrentOpValue = false;
                runningValue = false;

                // Tries TLS on FTP, verifies the server certificate and requires the host name to
                // match it (level 2).
                easyCurl.SetOpt(CURLoption.CURLOPT_FTP_SSL, CURLftpSSL.CURLFTPSSL_TRY);
                easyCurl.SetOpt(CURLoption.CURLOPT_SSL_VERIFYPEER, true);
                easyCurl.SetOpt(CURLoption.CURLOPT_SSL_VERIFYHOST, 2);
                easyCurl.SetOpt(CURLoption.CURLOPT_VERBOSE, true);
                // Progress reporting must be on for libcurl to call Progress, which is also where
                // cancellation takes effect.
                easyCurl.SetOpt(CURLoption.CURLOPT_NOPROGRESS, 0);

                Easy.ProgressFunction pfunc = new Easy.ProgressFunction(Progress);
                easyCurl.SetOpt(CURLoption.CURLOPT_PROGRESSFUNCTION, pfunc);

                Easy.DebugFunction dfunc = new Easy.DebugFunction(Debug);
                easyCurl.SetOpt(CURLoption.CURLOPT_DEBUGFUNCTION, dfunc);

                easyCurl.SetOpt(CURLoption.CURLOPT_VERBOSE, true);
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
            }

            return rc;
        }

        /// <summary>
        /// Switches the shared handle to name-only FTP listings; it stays that way for later
        /// operations until another Prepare call changes it.
        /// </summary>
        public static AUpdaterGlobal.RetCodes PrepareForDirectDownload()
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;
            AUpdaterGlobal.WriteLog("Prepare direct download");

            try
            {
                easyCurl.SetOpt(CURLoption.CURLOPT_FTPLISTONLY, true);
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
                AUpdaterGlobal.WriteLog("Prepare direct download exception");
            }

            return rc;
        }

        /// <summary>
        /// On the shared handle, sets the login from AUpdaterGlobal.FtpUser and FtpPassword, turns
        /// listing-only off and sets the SSL option. pUser is only logged.
        /// </summary>
        public static AUpdaterGlobal.RetCodes PrepareForFtpDownload(string pUser, string pPassword, bool pTrySSL)
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;
            AUpdaterGlobal.WriteLog("Prepare FTP download using UserId=" + pUser);

            try
            {
                easyCurl.SetOpt(CURLoption.CURLOPT_USERPWD, AUpdaterGlobal.FtpUser + ":" + AUpdaterGlobal.FtpPassword);
                easyCurl.SetOpt(CURLoption.CURLOPT_FTPLISTONLY, false);
                easyCurl.SetOpt(CURLoption.CURLOPT_FTP_SSL, pTrySSL);
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
                AUpdaterGlobal.WriteLog("Prepare FTP download exception");
            }

            return rc;
        }

        /// <summary>
        /// Applies the same settings as PrepareForFtpDownload; only the log text differs.
        /// </summary>
        public static AUpdaterGlobal.RetCodes PrepareForFtpUpload(string pUser, string pPassword, bool pTrySSL)
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;
            AUpdaterGlobal.WriteLog("Prepare FTP upload using UserId=" + pUser);

            try
            {
                easyCurl.SetOpt(CURLoption.CURLOPT_USERPWD, AUpdaterGlobal.FtpUser + ":" + AUpdaterGlobal.FtpPassword);
                easyCurl.SetOpt(CURLoption.CURLOPT_FTPLISTONLY, false);
                easyCurl.SetOpt(CURLoption.CURLOPT_FTP_SSL, pTrySSL);
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
                AUpdaterGlobal.WriteLog("Prepare FTP upload exception");
            }

            return rc;
        }

        /// <summary>
        /// Worker loop: waits on the list's SyncRoot while the queue is empty and checks the count
        /// again after waking. The recheck is needed because a pulse with nothing added (EnqueOp
        /// with null) or an interrupt can wake it. Execute runs outside the lock, so EnqueOp is not
        /// blocked during a transfer.
        /// </summary>
        public static void Entry()
        {
            while (Running)
            {
                try
                {
                    object syncRoot = ((ICollection)operations).SyncRoot;
                    lock (syncRoot)
                    {
                        if (operations.Count == 0)
                            Monitor.Wait(syncRoot);
                        if (operations.Count == 0)
                            continue;
                        currentOperation = operations[0];
                    }
                    bool executed = currentOperation.Execute(easyCurl);
                    // A cancel request applies only to the operation that was running; clearing it
                    // here keeps it from aborting the next one.
                    if (CancelCurrent)
                        CancelCurrent = false;
                    // The head item is removed whether Execute returned true or false, so a failed
                    // operation is not retried.
                    if (executed)
                        lock (syncRoot)
                            operations.RemoveAt(0);
                    else
                        lock (syncRoot)
                            operations.RemoveAt(0);
                }
                catch (ThreadAbortException ex)
                {
                    Running = false;
                    CancelCurrent = true;
                    AUpdaterGlobal.WriteLog("FtpsManager thread aborted");
                    AUpdaterGlobal.WriteException(ex);
                }
                catch (ThreadInterruptedException)
                {
                }
            }
        }

        /// <summary>
        /// Starts one worker; a second call while Running is true does nothing. The thread is a
        /// foreground thread, so it keeps the process alive until Entry returns.
        /// </summary>
        public static void Start()
        {
            if (!Running)
            {
                Running = true;
                Thread thread = new Thread(new ThreadStart(Entry));
                thread.Start();
            }
        }

        public static void Cancel()
        {
            CancelCurrent = true;
        }

        /// <summary>
        /// Entry checks the flag only at the top of its loop, so a worker blocked in Monitor.Wait
        /// keeps waiting until a pulse, for example EnqueOp(null).
        /// </summary>
        public static void Stop()
        {
            Running = false;
        }

        static bool Running
        {
            get { lock (runningSyncRoot) { return runningValue; } }
            set { lock (runningSyncRoot) { runningValue = value; } }
        }

        public static bool CancelCurrent
        {
            get { lock (cancelSyncRoot) { return cancelCurrentOpValue; } }
            set { lock (cancelSyncRoot) { cancelCurrentOpValue = value; } }
        }

        /// <summary>
        /// Init must have run, because the lock is taken on the list's SyncRoot before any null
        /// check. A null operation adds nothing but still wakes the worker.
        /// </summary>
        public static void EnqueOp(CommunicationOperation pOperation)
        {
            object syncRoot = ((ICollection)operations).SyncRoot;
            lock (syncRoot)
            {
                if (operations == null)
                    operations = new List<CommunicationOperation>();
                if (pOperation != null)
                    operations.Add(pOperation);
                Monitor.Pulse(syncRoot);
            }
        }


        public static void Debug(CURLINFOTYPE infoType, string msg, object userData)
        {
        }

        /// <summary>
        /// libcurl progress callback. Events fire only when the total equals
        /// RemoteUpgradePackageSize, so transfers of other sizes report no progress; download
        /// totals are checked first. Returning 1 makes libcurl abort the transfer, and the current
        /// operation is marked Interrupted.
        /// </summary>
        public static int Progress(object extraData, double dlTotal, double dlNow, double ulTotal, double ulNow)
        {
            if ((dlTotal > 0) && (dlTotal == AUpdaterGlobal.RemoteUpgradePackageSize))
            {
                EventHandler<TransferProgressEventArgs> handler = DownloadProgress;
                if (handler != null)
                    handler(null, new TransferProgressEventArgs(dlTotal, dlNow));
            }
            else
                if ((ulTotal > 0) && (ulTotal == AUpdaterGlobal.RemoteUpgradePackageSize))
            {
                EventHandler<TransferProgressEventArgs> handler = UploadProgress;
                if (handler != null)
                    handler(null, new TransferProgressEventArgs(ulTotal, ulNow));
            }

            int urc = (CancelCurrent) ? 1 : 0;
            if ((CurrentOperation != null) &&
                 CancelCurrent)
                CurrentOperation.OperationStatus = AUpdaterGlobal.TransferStatus.Interrupted;

            return urc;
        }

        /// <summary>
        /// Releases the shared handle; Init creates a new one.
        /// </summary>
        public static void Close()
        {
            easyCurl.Cleanup();
        }
        #endregion

        #region Private fields
        private static readonly object cancelSyncRoot = new object();
        private static readonly object stopSyncRoot = new object();
        private static readonly object runningSyncRoot = new object();
        private static List<CommunicationOperation> operations;
        private static CommunicationOperation currentOperation = null;
        private static Easy easyCurl;
        private static bool cancelCurrentOpValue;
        private static bool runningValue;
        #endregion

        #region Events
        public static event EventHandler<TransferProgressEventArgs> DownloadProgress;
        /// <summary>
        /// Raises DownloadProgress on demand; exceptions from handlers are logged rather than
        /// passed on.
        /// </summary>
        public static void OnDownloadProgress(TransferProgressEventArgs e)
        {
            try
            {
                // Copy to a temporary variable to be thread-safe.
                EventHandler<TransferProgressEventArgs> handler = DownloadProgress;
                if (handler != null)
                    handler(null, e);
            }
            catch (Exception ex)
            {
                AUpdaterGlobal.WriteException(ex);
            }
        }

        public static event EventHandler<TransferProgressEventArgs> UploadProgress;
        public static void OnUploadProgress(TransferProgressEventArgs e)
        {
            try
            {
                // Copy to a temporary variable to be thread-safe.
                EventHandler<TransferProgressEventArgs> handler = UploadProgress;
                if (handler != null)
                    handler(null, e);
            }
            catch (Exception ex)
            {
                AUpdaterGlobal.WriteException(ex);
            }
        }
        #endregion
    }
}
