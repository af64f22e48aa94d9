/*
 * Posts a file as a multipart HTTP form using its own libcurl handle, separate from the queued
 * transfers. It tracks a static status shared by all instances and echoes debug and progress
 * output to the console. Progress is also raised through the static UploadProgress event.
 */
using AUpdaterCommon;
using System;
using SeasideResearch.LibCurlNet;

namespace AUpdaterCommon
{
    public class FileUpload
    {
        protected static AUpdaterGlobal.TransferStatus operationStatus;
        public static AUpdaterGlobal.TransferStatus OperationStatus
        {
            get { return operationStatus; }
            set { operationStatus = value; }
        }

        /// <summary>
        /// Initializes and cleans up libcurl globally on each call. The URL comes from localPath,
        /// and the file attached as form field "f1" comes from remotePath.
        /// </summary>
        public void Upload(string localPath, string remotePath)
        {
            try
            {
                Curl.GlobalInit((int)CURLinitFlag.CURL_GLOBAL_ALL);

                MultiPartForm form = new MultiPartForm();

                // Status moves from Start to Transferring, then to Ok or Error from Perform's result.
                operationStatus = AUpdaterGlobal.TransferStatus.Start;

                form.AddSection(
                    CURLformoption.CURLFORM_COPYNAME, "f1",
                    CURLformoption.CURLFORM_FILE, remotePath,
                    CURLformoption.CURLFORM_CONTENTTYPE, "application/binary",
                    CURLformoption.CURLFORM_END);


                Easy easy = new Easy();

                Easy.DebugFunction df = new Easy.DebugFunction(OnDebug);
                easy.SetOpt(CURLoption.CURLOPT_DEBUGFUNCTION, df);
                easy.SetOpt(CURLoption.CURLOPT_VERBOSE, true);

                Easy.ProgressFunction pf = new Easy.ProgressFunction(OnProgress);
                easy.SetOpt(CURLoption.CURLOPT_PROGRESSFUNCTION, pf);
                easy.SetOpt(CURLoption.CURLOPT_NOPROGRESS, false);
                easy.SetOpt(CURLoption.CURLOPT_URL, localPath);
                easy.SetOpt(CURLoption.CURLOPT_HTTPPOST, form);

                operationStatus = AUpdaterGlobal.TransferStatus.Transferring;
                CURLcode rc = easy.Perform();
                // Only CURLE_OK counts as success; any other libcurl code sets Error.
                operationStatus = rc == CURLcode.CURLE_OK
                    ? AUpdaterGlobal.TransferStatus.Ok
                    : AUpdaterGlobal.TransferStatus.Error;

                easy.Cleanup();
                form.Free();

                Curl.GlobalCleanup();
            }
            catch (Exception ex)
            {
                // Exceptions only reach the console; OperationStatus is set to Error.
                operationStatus = AUpdaterGlobal.TransferStatus.Error;
                System.Console.WriteLine(ex);
                return;
            }
        }

        /// <summary>
        /// Returns size times nmemb, the byte count that tells libcurl all received data was
        /// handled.
        /// </summary>
        public static int OnHeaderData(byte[] buf, int size, int nmemb, object extraData)
        {
            System.Console.Write(System.Text.Encoding.UTF8.GetString(buf));
            return size * nmemb;
        }

        public static void OnDebug(CURLINFOTYPE infoType, string msg, object extraData)
        {
            // With verbose output on, debug messages are written to the console.
            System.Console.WriteLine(msg);
        }

        /// <summary>
        /// Reports download and upload counts summed into one total and one amount done. It always
        /// returns 0, so this callback never aborts the transfer.
        /// </summary>
        public static int OnProgress(object extraData, double dlTotal, double dlNow, double ulTotal, double ulNow)
        {
            System.Console.WriteLine("Progress: {0} {1} {2} {3}", dlTotal, dlNow, ulTotal, ulNow);
            EventHandler<TransferProgressEventArgs> handler = UploadProgress;
            if (handler != null)
                handler(null, new TransferProgressEventArgs(dlTotal + ulTotal, dlNow + ulNow));
            return 0;
        }

        public static event EventHandler<TransferProgressEventArgs> UploadProgress;

        /// <summary>
        /// Raises UploadProgress on demand; exceptions from handlers go to the log.
        /// </summary>
        public static void OnUploadProgress(TransferProgressEventArgs e)
        {
            try
            {
                // Copy to a temporary variable to be thread-safe.
                EventHandler<TransferProgressEventArgs> handler = UploadProgress;
                if (handler != null)
                    handler(null, e);
            } catch (Exception ex)
            {
                AUpdaterGlobal.WriteException(ex);
            }
        }
    }
}
