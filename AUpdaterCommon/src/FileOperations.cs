using RestSharp;
using System;
using System.IO;
using System.Linq;
using SeasideResearch.LibCurlNet;


namespace AUpdaterCommon
{
    /// <summary>
    /// A file to be uploaded to a target path.
    /// </summary>
    class UploadFileOperation : CommunicationOperation
    {
        public UploadFileOperation(String localPath, String remotePath)
            : base(localPath, remotePath)
        {
            
        }

        /// <summary>
        /// Executes the file transfer using libcurl.
        /// </summary>
        /// <param name="conn">The initialized Easy object.</param>
        /// <returns>True if the transfer was successful; false otherwise.</returns>
        public override bool Execute(Easy conn)
        {
            FileStream locFile = null;
            FileStream remFile = null;
            bool transferOk = false;


            try
            {
                this.operationStatus = AUpdaterGlobal.TransferStatus.Start;

                locFile = File.OpenRead(this.localPath);
                // This stream on the target path stays open for the whole transfer and is closed
                // only in the finally block.
                remFile = new FileStream(this.remotePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite);

                string fileUrl = "file:///" + this.remotePath.Replace("\\", "/");

                conn.SetOpt(CURLoption.CURLOPT_URL, fileUrl);
                conn.SetOpt(CURLoption.CURLOPT_UPLOAD, true);
                // This gives libcurl the total size up front, so a 2048-byte local file announces
                // exactly 2048 bytes to send.
                conn.SetOpt(CURLoption.CURLOPT_INFILESIZE_LARGE, locFile.Length);

                Easy.ReadFunction rf = ReadBinary;
                conn.SetOpt(CURLoption.CURLOPT_READFUNCTION, rf);
                // libcurl hands this stream back to ReadBinary as userData, so it must stay a
                // FileStream that is open until Perform returns.
                conn.SetOpt(CURLoption.CURLOPT_READDATA, locFile);

                this.operationStatus = AUpdaterGlobal.TransferStatus.Transferring;

                // Perform the task
                if (conn.Perform() == CURLcode.CURLE_OK)
                {
                    transferOk = true;
                    this.operationStatus = AUpdaterGlobal.TransferStatus.Ok;
                }
                else
                {
                    this.operationStatus = AUpdaterGlobal.TransferStatus.Error;
                }
            }
            catch (Exception ex)
            {
                AUpdaterGlobal.WriteException(ex);
                // The exception is logged and then rethrown. In that case the caller gets no
                // return value, and operationStatus keeps whatever was last set, either Start or
                // Transferring.
                throw;
            }
            finally
            {
                // Both streams are closed on every path, including failed transfers and rethrown
                // exceptions.
                if (locFile != null)
                    locFile.Close();

                if (remFile != null)
                    remFile.Close();
            }

            return transferOk;
        }


        /*
         * [WriteFunction method]
         * Reports the size * nmemb bytes received together with the
         * extraData object and returns that number of bytes as handled.
         */
        public static int OnWriteData(byte[] buf, int size, int nmemb, object extraData)
        {
            // The byte count is the element size times the element count, for example 1 * 512 =
            // 512.
            int num_bytes = size * nmemb;

            Console.WriteLine("Obtained {0} bytes from {1}", num_bytes, extraData);

            return num_bytes;
        }

        /*
         * [ReadFunction callback]
         * Reads pSize * nmemb chars from the file specified in the pFstream
         * parameter (which is represented as a void * but must be a 
         * properly initialized FileStream) into the existing buffer pBuff
         * of size pSize * nmemb (assume this is the case) and returns the
         * number of bytes copied.
         *
         * We then pass this method to libcurl as the 'ReadFunction' option,
         * and libcurl will call our callback when it requires us to fill
         * a provided buffer/file with data to read from.
         */
        int ReadBinary(byte[] pBuf, int pSize, int nmemb, object userData)
        {

            int written = 1;

            try
            {
                if (pBuf != null)
                {
                    // This fills as much of the buffer as the file still holds. Once the file is
                    // exhausted Read returns 0, and libcurl treats that as the end of the upload.
                    written = ((System.IO.FileStream)userData).Read(pBuf, 0, pBuf.Length);
                }
            }
            catch (Exception ex)
            {
                // A negative count is returned to libcurl in place of a byte count whenever
                // reading from the stream throws.
                written = -1;
                AUpdaterGlobal.WriteException(ex);
                Console.WriteLine("Exception in WriteBinary");
            }

            // The number of bytes actually copied into the buffer is
            // returned; zero tells libcurl that the end of the file
            // has been reached.
            return written;
        }

        /*
         * [WriteFunction method]
         * Writes the contents of pBuf to the file which has been passed
         * to libcurl as the CURLOPT_WRITEDATA option (pFstream parameter)
         * using the SetOpt() method.
         *
         * We then pass this method to libcurl as the 'WriteFunction' option,
         * and libcurl will call our callback when it writes out another 
         * block of bytes to be written to file.
         */
        int WriteBinary(byte[] pBuf, int pSize, int nmemb, object userData)
        {
            int written = 1;

            try
            {
                if (pBuf != null)
                {
                    ((System.IO.FileStream)userData).Write(pBuf, 0, pBuf.Length);

                    // libcurl counts the bytes it delivered as pSize times nmemb, for example 1 *
                    // 16384 = 16384. Returning that value reports the whole chunk as handled.
                    written = pSize * nmemb;
                }
            }
            catch (Exception ex)
            {
                written = -1;
                AUpdaterGlobal.WriteException(ex);
                Console.WriteLine("Exception in WriteBinary");
            }

            // This return value data *must* return the number of elements
            // expected, or else the CURLE_WRITE_ERROR error will be returned.
            // In other words, this value should be the value of the third
            // parameter you passed to fwrite(), fread(), etc. 
            return written;
        }
    }

    /// <summary>
    /// This fetches remotePath into a newly created file at localPath and reports success only when
    /// libcurl returns CURLE_OK.
    /// </summary>
    class DownloadFileOperation : CommunicationOperation
    {
        public DownloadFileOperation(String localPath, String remotePath)
            : base(localPath, remotePath)
        {
            
        }

        /// <summary>
        /// Executes the file transfer using libcurl
        /// </summary>
        /// <param name="conn">The initialized Easy object.</param>
        /// <returns>True if the transfer was successful; false otherwise.</returns>
        public override bool Execute(Easy conn)
        {
            FileStream locFile = null;
            bool transferOk = false;

            try
            {
                this.operationStatus = AUpdaterGlobal.TransferStatus.Start;

                // File.Create truncates any existing file at localPath, so earlier contents are
                // lost even if the download then fails.
                locFile = File.Create(this.localPath);

                // The remote path is used as the URL with only backslashes turned into forward
                // slashes, so it must already include its scheme.
                string fileUrl = this.remotePath.Replace("\\", "/");
                
                conn.SetOpt(CURLoption.CURLOPT_URL, fileUrl);
                // Redirect responses are followed, so the saved file holds the body of the final
                // location.
                conn.SetOpt(CURLoption.CURLOPT_FOLLOWLOCATION, true);
                conn.SetOpt(CURLoption.CURLOPT_FAILONERROR, true);
                
                Easy.WriteFunction wf = WriteBinary;
                conn.SetOpt(CURLoption.CURLOPT_WRITEFUNCTION, wf);
                // libcurl passes this stream to WriteBinary as userData for every received chunk.
                conn.SetOpt(CURLoption.CURLOPT_WRITEDATA, locFile);

                this.operationStatus = AUpdaterGlobal.TransferStatus.Transferring;

                // Perform the task
                if (conn.Perform() == CURLcode.CURLE_OK)
                {
                    transferOk = true;
                    this.operationStatus = AUpdaterGlobal.TransferStatus.Ok;
                }
                else
                {
                    this.operationStatus = AUpdaterGlobal.TransferStatus.Error;
                }
            }
            catch (Exception ex)
            {
                // Unlike the upload, the exception is not rethrown. The method logs both paths and
                // returns false, and operationStatus is left at its last value.
                AUpdaterGlobal.WriteException(ex);
                AUpdaterGlobal.WriteLog("Exception in Download operation from url " + 
                    this.remotePath + " to local path " + this.localPath);
            }
            finally
            {
                if (locFile != null)
                    locFile.Close();
            }

            return transferOk;
        }

        /*
         * [WriteFunction method]
         * Writes the contents of pBuf to the file which has been passed
         * to libcurl as the CURLOPT_WRITEDATA option (pFstream parameter)
         * using the SetOpt() method.
         *
         * We then pass this method to libcurl as the 'WriteFunction' option,
         * and libcurl will call our callback when it writes out another 
         * block of bytes to be written to file.
         */
        int WriteBinary(byte[] pBuf, int pSize, int nmemb, object userData)
        {
            int written = 1;

            try
            {
                if (pBuf != null)
                {
                    ((System.IO.FileStream)userData).Write(pBuf, 0, pBuf.Length);

                    // The same size rule as the upload class applies here: libcurl expects pSize
                    // times nmemb to confirm that the chunk was written.
                    written = pSize * nmemb;
                }
            }
            catch (Exception ex)
            {
                written = -1;
                AUpdaterGlobal.WriteException(ex);
                Console.WriteLine("Exception in WriteBinary");
            }

            // This return value data *must* return the number of elements
            // expected, or else the CURLE_WRITE_ERROR error will be returned.
            // In other words, this value should be the value of the third
            // parameter you passed to fwrite(), fread(), etc. 
            return written;
        }
    }

}
