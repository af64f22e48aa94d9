/*
 * Drives the updater's exchange with its remote repository: it resolves the web service address
 * from a downloaded redirection file, asks the service whether a newer package exists, downloads
 * that package through CommunicationManager and reports each stage back to the service. Results
 * travel mostly through static AUpdaterGlobal fields rather than return values, so CheckAppVersion
 * or CheckDbVersion must run before DownloadUpgradePackage, which reads the remote and local
 * package paths they set. Init must come first, because it starts CommunicationManager and sets
 * the retry count that bounds every WaitForTransfer poll. Most operations return an
 * AUpdaterGlobal.RetCodes value and turn exceptions into one through AUpdaterGlobal.WriteException
 * instead of throwing. Transfer progress from CommunicationManager is re-raised through this
 * class's DownloadProgress event.
 */
using RestSharp;
using System;
using System.Net;
using System.Net.Sockets;
using AUpdaterCommon.Models;
using AUpdaterCommon.Models.Itf;

namespace AUpdaterCommon
{
    /// <summary>
    /// Instance state is only the retry limit and the download event; everything else these methods
    /// read or write lives in AUpdaterGlobal and in static members of CommunicationManager, so
    /// separate instances share the same transfer queue, service address and package paths.
    /// </summary>
    public class Communication
    {
        /// <summary>
        /// Raised with progress forwarded from CommunicationManager while DownloadUpgradePackage
        /// runs; subscribers then see the sender CommunicationManager passed, whereas
        /// OnDownloadProgress passes null.
        /// </summary>
        public event EventHandler<TransferProgressEventArgs> DownloadProgress;

        /// <summary>
        /// Upper bound on recursive polls in WaitForTransfer; it stays 0 until Init sets it, and
        /// with 0 every wait gives up after a single 500 ms check.
        /// </summary>
        private int allowedRetries;


        /// <summary>
        /// Raises DownloadProgress with a null sender. Copying the delegate to a local first means
        /// a subscriber removed on another thread between the null test and the call cannot cause a
        /// NullReferenceException. Exceptions thrown by handlers are logged and swallowed, so a
        /// throwing subscriber does not abort the code that reported progress.
        /// </summary>
        public virtual void OnDownloadProgress(TransferProgressEventArgs e)
        {
            try
            {
                EventHandler<TransferProgressEventArgs> handler = DownloadProgress;
                if (handler != null)
                {
                    handler(null, e);  //sender->null
                }
            }
            catch (Exception e0)
            {
                AUpdaterGlobal.WriteException(e0);
            }
        }

        /// <summary>
        /// Static, so it is shared by every instance; progress raised here reaches subscribers
        /// attached through any Communication object.
        /// </summary>
        public static event EventHandler<TransferProgressEventArgs> UploadProgress;

        
        /// <summary>
        /// Same pattern as OnDownloadProgress for the static upload event: null sender, handler
        /// exceptions logged rather than propagated.
        /// </summary>
        public static void OnUploadProgress(TransferProgressEventArgs e)
        {
            try
            {
                EventHandler<TransferProgressEventArgs> handler = UploadProgress;
                if (handler != null)
                {
                    handler(null, e);  //sender->null
                }
            }
            catch (Exception e0)
            {
                AUpdaterGlobal.WriteException(e0);
            }
        }

        /// <summary>
        /// Stores the retry limit before anything else, so it is in place even when
        /// CommunicationManager.Init fails. Start runs only when Init reports Ok; otherwise Init's
        /// code is returned and the manager is left unstarted.
        /// </summary>
        public AUpdaterGlobal.RetCodes Init(int pAllowedRetries)
        {
            //*** initialize CommuncationManager
            AUpdaterGlobal.RetCodes _RetCode = AUpdaterGlobal.RetCodes.Ok;
            try
            {
                allowedRetries = pAllowedRetries;
                _RetCode = CommunicationManager.Init();
                if (_RetCode == AUpdaterGlobal.RetCodes.Ok)
                {
                    CommunicationManager.Start();
                }
            }
            catch (Exception e)
            {
                _RetCode = AUpdaterGlobal.WriteException(e);
            }
            return _RetCode;
        }

        /// <summary>
        /// Returns the last IPv4 address the local host name resolves to, because each match
        /// overwrites the previous one; IPv6 entries are skipped, and "?" comes back when no IPv4
        /// address is found. DNS exceptions are not caught here and reach the caller.
        /// </summary>
        public string GetMyIpAddress()
        {
            string _MyIP = "?";
            foreach (IPAddress a_IPAddr in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                if (a_IPAddr.AddressFamily == AddressFamily.InterNetwork)
                {
                    _MyIP = a_IPAddr.ToString();
                }
            }
            return _MyIP;
        }

        /// <summary>
        /// Cuts the path and everything after it from an absolute URL, leaving scheme, host and
        /// port for use as the RestSharp base address. For a URL whose absolute path is
        /// /svc/update.asmx, the string is cut where that text starts, so the resource later added
        /// (such as api/upgrade/checkappversion) replaces the service page. A relative or malformed
        /// URL makes the Uri constructor throw, and that exception is not caught here.
        /// </summary>
        public static string GetRestPath(string url)
        {
            Uri uri = new Uri(url);
            // IndexOf locates the path text in the original string, so the host and port are kept
            // exactly as written rather than as Uri normalises them.
            url = url.Substring(0, url.IndexOf(uri.AbsolutePath));
            return url;
        }

        /// <summary>
        /// Asks the REST endpoint whether a newer build of the calling application exists. An
        /// available version with a non-empty path fills the remote and local package paths, size
        /// and NewVersionFound globals and returns Ok. No available version gives
        /// NoNewVersionAvailable; a non-200 status, an empty body or a non-OK service status gives
        /// GenericError. An available version with an empty path still returns Ok but leaves those
        /// globals as they were.
        /// </summary>
        public AUpdaterGlobal.RetCodes CheckAppVersion()
        {
            AUpdaterGlobal.RetCodes _RetCode = AUpdaterGlobal.RetCodes.Ok;
            var _UpgradeAppPathFTP = "";
            int size = 0;
            //*** check version
            try
            {
                // GetRepositoryUrl fills RemoteWebServiceUrl, whose base address the request below
                // uses, so any failure to resolve it ends the check with that code before a
                // request is built.
                _RetCode = GetRepositoryUrl();
                if (_RetCode != AUpdaterGlobal.RetCodes.Ok)
                {
                    return _RetCode;
                }
                
                string _Status = "";
                // The first true flag in this order decides the SecurityCode string sent to the
                // service; with no flag set the request is sent as Everyone.
                if (AUpdaterGlobal.CallingAppSuperUser) _Status = "SuperUser";
                else if (AUpdaterGlobal.CallingAppSuperDalteno) _Status = "DaltenoSuperUser";
                else if (AUpdaterGlobal.CallingAppBetaTester) _Status = "BetaTester";
                else _Status = "Everyone";
                
                // The client is built per call from the freshly resolved address, so a changed
                // redirection file takes effect on the next check.
                var client = new RestClient(GetRestPath(AUpdaterGlobal.RemoteWebServiceUrl));
                var request = new RestRequest("api/upgrade/checkappversion", Method.POST);
                request.AddJsonBody(
                    new CheckAppVersionRequest
                    {
                        ProjectName = AUpdaterGlobal.CallingAppName,
                        CurrentAppVersion = AUpdaterGlobal.CallingAppVersion.ToString(),
                        SecurityCode = _Status, License = AUpdaterGlobal.CallingAppActivationCode,
                        UpdaterVersion = AUpdaterGlobal.AUpdaterAppVersion.ToString(),
                        ComputerSignature = AUpdaterGlobal.AUpdaterComputerSignature
                    });
                // RestSharp's Execute reports transport and HTTP failures through the response
                // instead of throwing, so those cases reach the GenericError branches below rather
                // than the catch.
                var response = client.Execute<CheckAppVersionResponse>(request);
                if (response.StatusCode == HttpStatusCode.OK) 
                {
                    if(response.Data != null)
                    {
                        if (response.Data.Status == AUpdaterCommon.Models.Itf.Status.OK)
                        {
                            if(response.Data.NewVersion == AUpdaterCommon.Models.Itf.NewVersion.AVAILABLE)
                            {
                                _UpgradeAppPathFTP = response.Data.UpgradeAppPathFTP;
                                // The reported setup size is cast to int and stored below as
                                // LocalUpgradePackageSize only when a usable path is present.
                                size = (int)response.Data.SetupPackageSize;
                                // A null or empty path leaves every package global untouched while
                                // the result stays Ok.
                                if (_UpgradeAppPathFTP != null && _UpgradeAppPathFTP != "")
                                {
                                    //è stato un problema visualizzare i nomi con spazio nei caption, qui sostituisco gli spazi con %20
                                    AUpdaterGlobal.RemoteUpgradePackageFile = _UpgradeAppPathFTP.Replace(" ", "%20");
                                    AUpdaterGlobal.RemoteUpgradePackageFile = AUpdaterGlobal.RemoteUpgradePackageFile.Replace("http://", "ftp://");
                                    // Any trailing backslashes are trimmed from TempPath before
                                    // exactly one is added, so C:\Temp\ and C:\Temp both give
                                    // C:\Temp\ followed by what SystemUtil.GetFileName_Ext returns
                                    // for the original, unescaped path.
                                    AUpdaterGlobal.LocalUpgradePackageFile = TemporaryFilesManager.TempPath.TrimEnd(new char[] { '\\' }) + @"\" + SystemUtil.GetFileName_Ext(_UpgradeAppPathFTP);
                                    AUpdaterGlobal.LocalUpgradePackageSize = size;
                                    // NewVersionFound holds the parsed version string the service
                                    // returned, used later in log messages and reports.
                                    AUpdaterGlobal.NewVersionFound = new FlexibleVersion(response.Data.UpgradeAppVersion);
                                }
                            }
                            else
                            {
                                _RetCode = AUpdaterGlobal.RetCodes.NoNewVersionAvailable;

                            }
                        }
                        else
                        {
                            _RetCode = AUpdaterGlobal.RetCodes.GenericError;
                        }
                    }
                    else
                    {
                        _RetCode = AUpdaterGlobal.RetCodes.GenericError;
                    }
                }
                else
                {
                    
                    _RetCode = AUpdaterGlobal.RetCodes.GenericError;
                }
                // Only the no-new-version case is logged here; errors are left to the caller
                // through the return code.
                if (_RetCode == AUpdaterGlobal.RetCodes.NoNewVersionAvailable)
                {
                    AUpdaterGlobal.WriteLog("Last version available on Repository for " + AUpdaterGlobal.CallingAppName + " is not better than installed version " + AUpdaterGlobal.CallingAppVersion.ToString());
                }
            }
            catch (Exception e)
            {
                _RetCode = AUpdaterGlobal.WriteException(e);
            }
            return _RetCode;
        }

        /// <summary>
        /// //UPDATE  old version based on WS
        /// </summary>
        /// <returns></returns>
        public AUpdaterGlobal.RetCodes CheckDbVersion() 
        {
            // Queries the GetDatabaseUpgrade_A web method through WsProxy and reads the returned
            // object by reflection at fixed positions: property 0 is the return code, 3 the
            // version string, 4 the package path and 6 the release date, so the result type's
            // property order must match these indexes.
            AUpdaterGlobal.RetCodes _RetCode = AUpdaterGlobal.RetCodes.Ok;
            var _UpgradeAppPathFTP = "";
            object _WS_Result = null;
            object _ReturnCode = null;
            System.Reflection.PropertyInfo[] _WS_Properties = null;

            //*** check version
            try
            {
                // The Presentation report is sent only after the address is resolved, since it
                // goes to RemoteWebServiceUrl; its own return code is ignored.
                _RetCode = GetRepositoryUrl();
                
                if (_RetCode == AUpdaterGlobal.RetCodes.Ok)
                {
                    ReportToWebService();
                }
                if (_RetCode == AUpdaterGlobal.RetCodes.Ok)
                {
                    // The argument array is passed positionally, so its order must match the web
                    // method's parameters.
                    _WS_Result = WsProxy.CallWebService(AUpdaterGlobal.RemoteWebServiceUrl
                                                        , ""
                                                        , ""
                                                        , AUpdaterGlobal.RemoteWebServiceName
                                                        , "GetDatabaseUpgrade_A"
                                                        , new object[] { AUpdaterGlobal.RemoteWebServiceBase
                                                        , AUpdaterGlobal.CallingAppName
                                                        , AUpdaterGlobal.CallingAppVersion.ToString()
                                                        , AUpdaterGlobal.CallingAppSuperDalteno
                                                        , AUpdaterGlobal.CallingAppBetaTester
                                                        , AUpdaterGlobal.CallingAppSuperUser
                                                        , AUpdaterGlobal.AUpdaterAppName
                                                        , AUpdaterGlobal.AUpdaterAppVersion.ToString() });
                    // GetProperties never returns null, so the null test always passes and index 0
                    // is read directly.
                    _WS_Properties = _WS_Result.GetType().GetProperties();
                    if (_WS_Properties != null)
                    {
                        _ReturnCode = _WS_Properties[0].GetValue(_WS_Result, null);
                    }
                    AUpdaterGlobal.WriteLog("Check result " + _ReturnCode.ToString());
                    // The boxed return code is unboxed as int, which throws into the catch when
                    // the property is not an int.
                    if ((int)_ReturnCode == (int)AUpdaterGlobal.RetCodes.Ok)
                    {
                        _UpgradeAppPathFTP = (string)_WS_Properties[4].GetValue(_WS_Result, null);
                        if (_UpgradeAppPathFTP != "")
                        {
                            AUpdaterGlobal.WriteLog("Found " + _UpgradeAppPathFTP);
                            //è stato un problema visualizzare i nomi con spazio nei caption, qui sostituisco gli spazi con %20
                            AUpdaterGlobal.RemoteUpgradePackageFile = _UpgradeAppPathFTP.Replace(" ", "%20");
                            AUpdaterGlobal.RemoteUpgradePackageFile = AUpdaterGlobal.RemoteUpgradePackageFile.Replace("http://", "ftp://");
                            AUpdaterGlobal.LocalUpgradePackageFile = TemporaryFilesManager.TempPath.TrimEnd(new char[] { '\\' }) + @"\" + SystemUtil.GetFileName_Ext(_UpgradeAppPathFTP);
                            AUpdaterGlobal.WriteLog((string)_WS_Properties[3].GetValue(_WS_Result, null));
                            AUpdaterGlobal.NewVersionFound = new FlexibleVersion((string)_WS_Properties[3].GetValue(_WS_Result, null));

                            AUpdaterGlobal.WriteLog((string)_WS_Properties[6].GetValue(_WS_Result, null));
                            // Property 6 holds a decimal string of DateTime binary form;
                            // long.Parse and DateTime.FromBinary rebuild it and ToLocalTime
                            // converts it for display. A non-numeric string throws and the catch
                            // returns WriteException's code.
                            AUpdaterGlobal.NewVersionReleaseDate = DateTime.FromBinary(long.Parse((string)_WS_Properties[6].GetValue(_WS_Result, null))).ToLocalTime();
                            // _RetCode is still Ok inside this branch, so the Search report always
                            // follows with the new version, remote path and the current
                            // LocalUpgradePackageSize.
                            if (_RetCode == AUpdaterGlobal.RetCodes.Ok)
                            {
                                ReportToWebService(AUpdaterGlobal.NewVersionFound.ToString(),
                                                    AUpdaterGlobal.RemoteUpgradePackageFile,
                                                    AUpdaterGlobal.LocalUpgradePackageSize.ToString());
                            }
                        }
                        else
                        {
                            _RetCode = AUpdaterGlobal.RetCodes.NoNewVersionAvailable;
                        }
                    }
                    else if ((int)_ReturnCode == 51)
                    {
                        // A service return code of 51 is treated like an empty path; any other
                        // code that differs from Ok leaves _RetCode at Ok without setting package
                        // globals.
                        _RetCode = AUpdaterGlobal.RetCodes.NoNewVersionAvailable;
                    }
                }
                if (_RetCode == AUpdaterGlobal.RetCodes.NoNewVersionAvailable)
                {
                    // This message reads properties 3 and 6 of the same result again, so it relies
                    // on _WS_Result having been filled by the call above.
                    AUpdaterGlobal.WriteLog("Last version available on Repository for " + AUpdaterGlobal.CallingAppName + " is " + (string)_WS_Properties[3].GetValue(_WS_Result, null) + " edited on " + (string)_WS_Properties[6].GetValue(_WS_Result, null) + " which is not better than installed version " + AUpdaterGlobal.CallingAppVersion.ToString());
                }
            }
            catch (Exception e)
            {
                _RetCode = AUpdaterGlobal.WriteException(e);
            }
            return _RetCode;
        }

        /// <summary>
        /// Queries the same GetDatabaseUpgrade_A method as CheckDbVersion, but when a path comes
        /// back it hands that path and LocalUpgradePackageFile to WebRequestGetExample.Main and
        /// returns its code instead of setting package globals.
        /// </summary>
        public AUpdaterGlobal.RetCodes UploadDbVersion()
        {
            AUpdaterGlobal.RetCodes _RetCode = AUpdaterGlobal.RetCodes.Ok;
            var _UpgradeFileToUpload = "";
            object _WS_Result = null;
            object _ReturnCode = null;
            System.Reflection.PropertyInfo[] _WS_Properties = null;

            //*** check version
            try
            {
                _RetCode = GetRepositoryUrl();

                if (_RetCode == AUpdaterGlobal.RetCodes.Ok)
                {
                    ReportToWebService();
                }
                if (_RetCode == AUpdaterGlobal.RetCodes.Ok)
                {
                    _WS_Result = WsProxy.CallWebService(AUpdaterGlobal.RemoteWebServiceUrl
                                                        , ""
                                                        , ""
                                                        , AUpdaterGlobal.RemoteWebServiceName
                                                        , "GetDatabaseUpgrade_A"
                                                        , new object[] { AUpdaterGlobal.RemoteWebServiceBase
                                                        , AUpdaterGlobal.CallingAppName
                                                        , AUpdaterGlobal.CallingAppVersion.ToString()
                                                        , AUpdaterGlobal.CallingAppSuperDalteno
                                                        , AUpdaterGlobal.CallingAppBetaTester
                                                        , AUpdaterGlobal.CallingAppSuperUser
                                                        , AUpdaterGlobal.AUpdaterAppName
                                                        , AUpdaterGlobal.AUpdaterAppVersion.ToString() });
                    _WS_Properties = _WS_Result.GetType().GetProperties();
                    if (_WS_Properties != null)
                    {
                        _ReturnCode = _WS_Properties[0].GetValue(_WS_Result, null);
                    }

                    AUpdaterGlobal.WriteLog("Check result " + _ReturnCode.ToString());

                    if ((int)_ReturnCode == (int)AUpdaterGlobal.RetCodes.Ok)
                    {
                        _UpgradeFileToUpload= (string)_WS_Properties[4].GetValue(_WS_Result, null);
                        if (_UpgradeFileToUpload != "")
                        {
                            WebRequestGetExample _connection = new WebRequestGetExample();
                            // LocalUpgradePackageFile is never assigned in this method, so it must
                            // already hold a target set by an earlier check.
                            _RetCode = _connection.Main(_UpgradeFileToUpload, AUpdaterGlobal.LocalUpgradePackageFile);
                        }
                        else
                        {
                            _RetCode = AUpdaterGlobal.RetCodes.NoNewVersionAvailable;
                        }
                    }
                    else if ((int)_ReturnCode == 51)
                    {
                        _RetCode = AUpdaterGlobal.RetCodes.NoNewVersionAvailable;
                    }
                }
                if (_RetCode == AUpdaterGlobal.RetCodes.NoNewVersionAvailable)
                {
                    AUpdaterGlobal.WriteLog("Last version available on Repository for " + AUpdaterGlobal.CallingAppName + " is " + (string)_WS_Properties[3].GetValue(_WS_Result, null) + " edited on " + (string)_WS_Properties[6].GetValue(_WS_Result, null) + " which is not better than installed version " + AUpdaterGlobal.CallingAppVersion.ToString());
                }
            }
            catch (Exception e)
            {
                _RetCode = AUpdaterGlobal.WriteException(e);
            }
            return _RetCode;
        }


        /// <summary>
        /// Downloads the package found by an earlier check to LocalUpgradePackageFile. The remote
        /// FTP size is read first, and a size of 0 means the package is treated as not found.
        /// </summary>
        public AUpdaterGlobal.RetCodes DownloadUpgradePackage()
        {
            AUpdaterGlobal.RetCodes _RetCode = AUpdaterGlobal.RetCodes.Ok;
            // Holds the transfer result while LogToWebService overwrites _RetCode, so a successful
            // log can be replaced by the real outcome.
            AUpdaterGlobal.RetCodes _RetCode_Tmp = AUpdaterGlobal.RetCodes.Ok;

            try
            {
                AUpdaterGlobal.WriteLog("Upgrade package found = " + AUpdaterGlobal.RemoteUpgradePackageFile);
                // The measured size is stored globally and also serves as the existence test
                // below.
                AUpdaterGlobal.RemoteUpgradePackageSize = SystemUtil.FtpFileSize(AUpdaterGlobal.RemoteUpgradePackageFile, AUpdaterGlobal.FtpUser, AUpdaterGlobal.FtpPassword);
                if (AUpdaterGlobal.RemoteUpgradePackageSize != 0)
                {
                    _RetCode = CommunicationManager.PrepareForFtpDownload(AUpdaterGlobal.FtpUser, AUpdaterGlobal.FtpPassword, true);
                    if (_RetCode == AUpdaterGlobal.RetCodes.Ok)
                    {
                        // Subscribed before the operation is queued so that progress from the
                        // start of the transfer is forwarded.
                        CommunicationManager.DownloadProgress += new EventHandler<TransferProgressEventArgs>(CommunicationManager_DownloadProgress);
                        CommunicationManager.EnqueOp(new DownloadFileOperation(AUpdaterGlobal.LocalUpgradePackageFile,
                                                                                AUpdaterGlobal.RemoteUpgradePackageFile));
                        // Blocks by polling until CommunicationManager finishes, is interrupted,
                        // fails, or allowedRetries polls pass.
                        _RetCode = WaitForTransfer();
                    }
                    switch (_RetCode)
                    {
                        // Success and cancellation skip the second attempt, so a download stopped
                        // through StopDownload is not restarted.
                        case AUpdaterGlobal.RetCodes.Ok:
                        case AUpdaterGlobal.RetCodes.OperationCancelled:
                            {
                                //niente da fare
                            }
                            break;
                        default:
                            {
                                // Second attempt, identical except for the false argument to
                                // PrepareForFtpDownload; it also runs when the first preparation
                                // itself failed.
                                _RetCode = CommunicationManager.PrepareForFtpDownload(AUpdaterGlobal.FtpUser, AUpdaterGlobal.FtpPassword, false);
                                if (_RetCode == AUpdaterGlobal.RetCodes.Ok)
                                {
                                    CommunicationManager.DownloadProgress += new EventHandler<TransferProgressEventArgs>(CommunicationManager_DownloadProgress);
                                    CommunicationManager.EnqueOp(new DownloadFileOperation(AUpdaterGlobal.LocalUpgradePackageFile,
                                                                                            AUpdaterGlobal.RemoteUpgradePackageFile));
                                    _RetCode = WaitForTransfer();
                                }
                            }
                            break;
                    }
                    // If logging fails, its error code replaces the download result; only a
                    // successful log restores the cancel or failure code, and in the success
                    // branch a log failure replaces Ok.
                    if (_RetCode == AUpdaterGlobal.RetCodes.Ok)
                    {
                        _RetCode = LogToWebService("Download completed of upgrade package for version " + AUpdaterGlobal.NewVersionFound.ToString() + " of " + AUpdaterGlobal.CallingAppName);
                    }
                    else if (_RetCode == AUpdaterGlobal.RetCodes.OperationCancelled)
                    {
                        _RetCode_Tmp = AUpdaterGlobal.RetCodes.OperationCancelled;
                        _RetCode = LogToWebService("Download cancelled");
                        if (_RetCode == AUpdaterGlobal.RetCodes.Ok)
                        {
                            _RetCode = _RetCode_Tmp;
                        }
                    }
                    else
                    {
                        _RetCode_Tmp = _RetCode;
                        _RetCode = LogToWebService("Download failed of upgrade package for version " + AUpdaterGlobal.NewVersionFound.ToString() + " of " + AUpdaterGlobal.CallingAppName);
                        if (_RetCode == AUpdaterGlobal.RetCodes.Ok)
                        {
                            _RetCode = _RetCode_Tmp;
                        }
                    }
                }
                else
                {
                    // Reached only when the FTP size query returned 0; no transfer is attempted.
                    _RetCode = AUpdaterGlobal.RetCodes.UpdateFileNotFound;
                    AUpdaterGlobal.WriteLog("Upgrade package not found");
                }
            }
            catch (Exception e)
            {
                _RetCode = AUpdaterGlobal.WriteException(e);
            }
            finally
            {
                // Runs in finally so the forwarding handler is detached whether the transfer
                // succeeded, failed or threw; a delegate built from the same method and instance
                // matches the one added.
                CommunicationManager.DownloadProgress -= new EventHandler<TransferProgressEventArgs>(CommunicationManager_DownloadProgress);
            }
            // Sits after the try block, so a Download report is sent for every outcome, including
            // exceptions and a missing package; RetCodesToPackageDownloadResult turns the final
            // code into the reported result.
            ReportToWebService(AUpdaterGlobal.RetCodesToPackageDownloadResult(_RetCode), AUpdaterGlobal.DownloadedPackageSize.ToString());
            return _RetCode;
        }

        /// <summary>
        /// Log to WS_Update
        /// </summary>
        /// <param name="pStringToLog">Record to log to webservice</param>
        /// <returns>Return code</returns>
        public AUpdaterGlobal.RetCodes LogToWebService(string pStringToLog)
        {
            // Sends pStringToLog to the service's WriteLog method. The service's return code is
            // read but never compared, so the result is Ok unless the call or the reflection
            // throws, in which case WriteException's code comes back.
            AUpdaterGlobal.RetCodes _RetCode = AUpdaterGlobal.RetCodes.Ok;
            object _WS_Result = null;
            object _ReturnCode = null;
            System.Reflection.PropertyInfo[] _WS_Properties = null;
            //*** log to web service
            try
            {
                _WS_Result = WsProxy.CallWebService(AUpdaterGlobal.RemoteWebServiceUrl
                                                    , ""
                                                    , ""
                                                    , AUpdaterGlobal.RemoteWebServiceName
                                                    , "WriteLog"
                                                    , new object[] { AUpdaterGlobal.RemoteWebServiceBase
                                                    , pStringToLog });
                _WS_Properties = _WS_Result.GetType().GetProperties();
                if (_WS_Properties != null)
                {
                    _ReturnCode = _WS_Properties[0].GetValue(_WS_Result, null);
                }
                // The unboxing cast throws when the property is null or not an int, which the
                // catch turns into an error code.
                int _WS_ReturnCode = (int)_ReturnCode;
            }
            catch (Exception e)
            {
                _RetCode = AUpdaterGlobal.WriteException(e);
            }
            return _RetCode;
        }


        /// <summary>
        /// Presentation report: announces this run with every package field empty; CheckDbVersion
        /// and UploadDbVersion send it right after resolving the address.
        /// </summary>
        public AUpdaterGlobal.RetCodes ReportToWebService()
        {
            return ReportToWebService("", "", "", "", "", false, AUpdaterGlobal.ReportedOperation.Presentation);
        }

        /// <summary>
        /// Search report: version, remote path and size of the package just found.
        /// </summary>
        public AUpdaterGlobal.RetCodes ReportToWebService(string pAvailablePackageVersion, string pAvailablePackageFullname, string pAvailablePackageSize)
        {
            return ReportToWebService(pAvailablePackageVersion, pAvailablePackageFullname, pAvailablePackageSize, "", "", false, AUpdaterGlobal.ReportedOperation.Search);
        }

        /// <summary>
        /// Download report: the download result and the downloaded size, sent at the end of
        /// DownloadUpgradePackage.
        /// </summary>
        public AUpdaterGlobal.RetCodes ReportToWebService(string pPackageDownloadResult, string pPackageDownloadedSize)
        {
            return ReportToWebService("", "", "", pPackageDownloadResult, pPackageDownloadedSize, false, AUpdaterGlobal.ReportedOperation.Download);
        }

        /// <summary>
        /// Installation report: whether the installer was launched.
        /// </summary>
        public AUpdaterGlobal.RetCodes ReportToWebService(bool pInstallationLaunched)
        {
            return ReportToWebService("", "", "", "", "", pInstallationLaunched, AUpdaterGlobal.ReportedOperation.Installation);
        }

        /// <summary>
        /// Every overload ends here with one WriteReport_B call; fields unrelated to pOperation
        /// arrive as empty strings or false, and pOperation only selects the log line written
        /// afterwards.
        /// </summary>
        public AUpdaterGlobal.RetCodes ReportToWebService(string pAvailablePackageVersion, string pAvailablePackageFullname, string pAvailablePackageSize, string pPackageDownloadResult, string pPackageDownloadedSize, bool pInstallationLaunched, AUpdaterGlobal.ReportedOperation pOperation)
        {
            AUpdaterGlobal.RetCodes _RetCode = AUpdaterGlobal.RetCodes.Ok;
            object _WS_Result = null;
            object _ReturnCode = null;
            System.Reflection.PropertyInfo[] _WS_Properties = null;
            //*** report to web service
            try
            {
                _WS_Result = WsProxy.CallWebService(AUpdaterGlobal.RemoteWebServiceUrl
                                                        , ""
                                                        , ""
                                                        , AUpdaterGlobal.RemoteWebServiceName
                                                        , "WriteReport_B"
                                                        , new object[] { AUpdaterGlobal.RemoteWebServiceBase
                                                                , AUpdaterGlobal.OperationId
                                                                , AUpdaterGlobal.CallingAppName
                                                                , AUpdaterGlobal.CallingAppVersionSuper
                                                                , AUpdaterGlobal.CallingAppActivationCode
                                                                , AUpdaterGlobal.AUpdaterComputerSignature
                                                                , AUpdaterGlobal.AUpdaterAppVersion.ToString()
                                                                , pAvailablePackageVersion
                                                                , pAvailablePackageFullname
                                                                , pAvailablePackageSize
                                                                , pPackageDownloadResult
                                                                , pPackageDownloadedSize
                                                                , pInstallationLaunched
                                                                });
                _WS_Properties = _WS_Result.GetType().GetProperties();
                if (_WS_Properties != null)
                {
                    _ReturnCode = _WS_Properties[0].GetValue(_WS_Result, null);
                }
                if ((int)_ReturnCode == (int)AUpdaterGlobal.RetCodes.Ok)
                {
                    // The first successful report stores the id returned in property 1 as
                    // OperationId, and later reports send that id; this method never replaces an
                    // id already present.
                    if (AUpdaterGlobal.OperationId == "")
                    {
                        AUpdaterGlobal.OperationId = (string)_WS_Properties[1].GetValue(_WS_Result, null);
                    }
                }
                // Each listed operation logs the current id and the service's numeric result; an
                // operation not listed logs nothing.
                switch (pOperation)
                {
                    case AUpdaterGlobal.ReportedOperation.Presentation:
                        {
                            AUpdaterGlobal.WriteLog("[Operation Id = " + AUpdaterGlobal.OperationId + "] Presentation report ( result = " + ((int)_ReturnCode).ToString() + ")");
                        }
                        break;
                    case AUpdaterGlobal.ReportedOperation.Search:
                        {
                            AUpdaterGlobal.WriteLog("[Operation Id = " + AUpdaterGlobal.OperationId + "] Search report: Available package version = " + pAvailablePackageVersion + " Available package url = " + pAvailablePackageFullname + " Available package size = " + pAvailablePackageSize + " ( result = " + ((int)_ReturnCode).ToString() + ")");
                        }
                        break;
                    case AUpdaterGlobal.ReportedOperation.Download:
                        {
                            AUpdaterGlobal.WriteLog("[Operation Id = " + AUpdaterGlobal.OperationId + "] Download report: Download result = " + pPackageDownloadResult + " Downloaded size = " + pPackageDownloadedSize + " ( result = " + ((int)_ReturnCode).ToString() + ")");
                        }
                        break;
                    case AUpdaterGlobal.ReportedOperation.Installation:
                        {
                            AUpdaterGlobal.WriteLog("[Operation Id = " + AUpdaterGlobal.OperationId + "] Installation report: Installation started = " + pInstallationLaunched.ToString() + " ( result = " + ((int)_ReturnCode).ToString() + ")");
                        }
                        break;
                    default:
                        {
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                _RetCode = AUpdaterGlobal.WriteException(e);
            }
            return _RetCode;
        }
        /// <summary>
        /// Posts a ClientLog as JSON to api/log/saveclientlog on the same base address
        /// CheckAppVersion uses; the response is not inspected, and no exception handling wraps the
        /// call.
        /// </summary>
        private void CallClientLog(ClientLog clientLog) 
        {
            var client = new RestClient(GetRestPath(AUpdaterGlobal.RemoteWebServiceUrl));
            var request = new RestRequest("api/log/saveclientlog", Method.POST);
            request.AddJsonBody(clientLog);
            var response = client.Execute(request);
        }
        /// <summary>
        /// Read the calling app download link from AUpdater Repository
        /// </summary>
        /// <returns>Return code</returns>
        private AUpdaterGlobal.RetCodes GetRepositoryUrl()
        {
            // RemoteWebServiceUrl, which every later REST and web service call targets, is set
            // only here, from the first line of the redirection file.
            AUpdaterGlobal.RetCodes _RetCode = AUpdaterGlobal.RetCodes.Ok;
            string _Url = "";

            try
            {
                //*** download redirectionary file (text file containing the web service url)
                _RetCode = CommunicationManager.PrepareForDirectDownload();
                if (_RetCode == AUpdaterGlobal.RetCodes.Ok)
                {
                    CommunicationManager.EnqueOp(new DownloadFileOperation(AUpdaterGlobal.LocalRedirectionaryFile,
                                                                            AUpdaterGlobal.RemoteRedirectionaryFile));
                    // A failed wait, or a missing local file after an Ok wait, both give
                    // CannotDownloadRedirectionary.
                    _RetCode = WaitForTransfer();
                    //*** read the web service url
                    if (_RetCode == AUpdaterGlobal.RetCodes.Ok && SystemUtil.FileExists(AUpdaterGlobal.LocalRedirectionaryFile))
                    {
                        System.IO.StreamReader myFile = new System.IO.StreamReader(AUpdaterGlobal.LocalRedirectionaryFile);
                        _Url = myFile.ReadLine();
                        myFile.Close();
                        // An empty file (ReadLine returns null), an empty first line, or a first
                        // line equal to <HTML> in any letter case counts as unreadable, and
                        // RemoteWebServiceUrl then keeps its previous value.
                        if (!string.IsNullOrEmpty(_Url) && _Url.ToUpper() != "<HTML>")
                        {
                            //** save the url
                            AUpdaterGlobal.RemoteWebServiceUrl = _Url.TrimStart(new char[] { ' ' }).TrimEnd(new char[] { ' ' });
                        }
                        else
                        {
                            _RetCode = AUpdaterGlobal.RetCodes.CannotReadRedirectionary;
                        }
                    }
                    else
                    {
                        _RetCode = AUpdaterGlobal.RetCodes.CannotDownloadRedirectionary;
                    }
                }
            }
            catch (Exception e)
            {
                _RetCode = AUpdaterGlobal.WriteException(e);
            }
            return _RetCode;
        }

        /// <summary>
        /// Cancels the current CommunicationManager operation and marks it Interrupted, so a
        /// running WaitForTransfer reports OperationCancelled, which DownloadUpgradePackage does
        /// not retry. The status is written again after a one-second pause, leaving it Interrupted
        /// even if it changed during that second. With no current operation the property access
        /// throws, and the catch turns that into the returned code.
        /// </summary>
        public AUpdaterGlobal.RetCodes StopDownload()
        {
            AUpdaterGlobal.RetCodes _RetCode = AUpdaterGlobal.RetCodes.Ok;
            try
            {
                CommunicationManager.Cancel();
                CommunicationManager.CurrentOperation.OperationStatus = AUpdaterGlobal.TransferStatus.Interrupted;
                System.Threading.Thread.Sleep(1000);
                CommunicationManager.CurrentOperation.OperationStatus = AUpdaterGlobal.TransferStatus.Interrupted;
            }
            catch (Exception e)
            {
                _RetCode = AUpdaterGlobal.WriteException(e);
            }
            return _RetCode;
        }

        /// <summary>
        /// Forwards CommunicationManager progress to this instance's DownloadProgress subscribers,
        /// keeping the original sender.
        /// </summary>
        private void CommunicationManager_DownloadProgress(object sender, TransferProgressEventArgs e)
        {
            //*** propagate event
            if (DownloadProgress != null)
            {
                DownloadProgress(sender, e);
            }
        }

        /// <summary>
        /// Same forwarding for the static UploadProgress event.
        /// </summary>
        private void CommunicationManager_UploadProgress(object sender, TransferProgressEventArgs e)
        {
            //*** propagate event
            if (UploadProgress != null)
            {
                UploadProgress(sender, e);
            }
        }

        private AUpdaterGlobal.RetCodes WaitForTransfer()
        {
            // Starts polling with zero retries used.
            return WaitForTransfer(0);
        }
        /// <summary>
        /// Sleeps 500 ms, then stops as soon as there is no current operation or its status is Ok,
        /// Interrupted or Error; otherwise it calls itself with pRetries + 1. Once pRetries reaches
        /// allowedRetries the result is OperationTimeout, so with allowedRetries = 20 a transfer
        /// that never finishes is abandoned after 21 sleeps, about 10.5 seconds, with recursion 21
        /// calls deep.
        /// </summary>
        private AUpdaterGlobal.RetCodes WaitForTransfer(int pRetries)
        {
            AUpdaterGlobal.RetCodes _RetCode = AUpdaterGlobal.RetCodes.Ok;
            System.Threading.Thread.Sleep(500);
            //*** check transfer status
            if (CommunicationManager.CurrentOperation == null
                || CommunicationManager.CurrentOperation.OperationStatus == AUpdaterGlobal.TransferStatus.Ok
                || CommunicationManager.CurrentOperation.OperationStatus == AUpdaterGlobal.TransferStatus.Interrupted
                || CommunicationManager.CurrentOperation.OperationStatus == AUpdaterGlobal.TransferStatus.Error
                || pRetries >= allowedRetries)
            {
                // A null current operation counts as a completed transfer and yields Ok.
                if (CommunicationManager.CurrentOperation == null || CommunicationManager.CurrentOperation.OperationStatus == AUpdaterGlobal.TransferStatus.Ok)
                {
                    _RetCode = AUpdaterGlobal.RetCodes.Ok;
                }
                else if (CommunicationManager.CurrentOperation.OperationStatus == AUpdaterGlobal.TransferStatus.Interrupted)
                {
                    _RetCode = AUpdaterGlobal.RetCodes.OperationCancelled;
                }
                else if (CommunicationManager.CurrentOperation.OperationStatus == AUpdaterGlobal.TransferStatus.Error)
                {
                    _RetCode = AUpdaterGlobal.RetCodes.DownloadFailed;
                }
                else if (pRetries >= allowedRetries)
                {
                    // Tested last, so a finished status seen on the final poll still wins over the
                    // timeout.
                    _RetCode = AUpdaterGlobal.RetCodes.OperationTimeout;
                }
            }
            else
            {
                _RetCode = WaitForTransfer(pRetries + 1);
            }
            return _RetCode;
        }


        public void TestCall()
        {

        }
    }
}
