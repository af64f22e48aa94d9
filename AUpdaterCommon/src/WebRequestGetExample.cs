/*
 * Uploads a local file to an FTP URL with FtpWebRequest, using the login from AUpdaterGlobal, and
 * returns Ok or the code from WriteException.
 */
using System;
using System.IO;
using System.Net;

namespace AUpdaterCommon
{
    public class WebRequestGetExample
    {
        public AUpdaterGlobal.RetCodes Main(string remoteUrl, string localPath)
        {
            AUpdaterGlobal.RetCodes rc = AUpdaterGlobal.RetCodes.Ok;
            try
            {
                AUpdaterGlobal.WriteLog("Upload File Requested, source " + localPath);
                AUpdaterGlobal.WriteLog("Upload File Requested, destination " + remoteUrl);

                // Get the object used to communicate with the server.
                FtpWebRequest request = ((FtpWebRequest)WebRequest.Create(remoteUrl));
                request.Method = WebRequestMethods.Ftp.UploadFile;

                request.Credentials = new NetworkCredential(AUpdaterGlobal.FtpUser, AUpdaterGlobal.FtpPassword);

                // Copy the contents of the file to the request stream.
                byte[] fileContents = File.ReadAllBytes(localPath);
                request.ContentLength = fileContents.Length;

                Stream requestStream = request.GetRequestStream();
                requestStream.Write(fileContents, 0, fileContents.Length);
                requestStream.Close();
                // GetResponse completes the upload and returns the server's final status, which is
                // logged.
                FtpWebResponse response = (FtpWebResponse)request.GetResponse();
                AUpdaterGlobal.WriteLog("Upload File Complete, status " + response.StatusDescription);

                response.Close();
            }
            catch (Exception ex)
            {
                rc = AUpdaterGlobal.WriteException(ex);
            }

            return rc;
        }
    }
}
