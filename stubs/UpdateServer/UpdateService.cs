// Stand-in for the maker's update web service (not available): the ASMX methods the updater
// calls, answered from the repository folder; reports and logs are recorded in text files.
using System;
using System.IO;
using System.Web.Services;
using AUpdaterCommon;

namespace UpdateServer
{
    public class ReportResult
    {
        public int ReturnCode;
        public string OperationId;
    }

    public class LogResult
    {
        public int ReturnCode;
    }

    /// <summary>
    /// Field order is the order the updater reads them by index: 0 return code, 3 version,
    /// 4 FTP path, 6 release date (DateTime.ToBinary as text).
    /// </summary>
    public class DatabaseUpgradeResult
    {
        public int ReturnCode;
        public string Name;
        public string Size;
        public string Version;
        public string FtpPath;
        public string FileName;
        public string ReleaseDate;
    }

    [WebService(Namespace = "http://tempuri.org/", Name = "WS_Update")]
    public class UpdateService : WebService
    {
        private const int RetOk = 0;
        private const int RetNoNewVersionAvailable = 51;

        [WebMethod]
        public ReportResult WriteReport_B(string pBase, string pOperationId, string pAppName, string pAppVersion, string pActivationCode, string pComputerSignature, string pUpdaterVersion,
                                          string pAvailablePackageVersion, string pAvailablePackageFullname, string pAvailablePackageSize, string pPackageDownloadResult, string pPackageDownloadedSize, bool pInstallationLaunched)
        {
            ReportResult result = new ReportResult { ReturnCode = RetOk, OperationId = (pOperationId == "" ? Guid.NewGuid().ToString("N") : pOperationId) };
            Repository.Record("reports.txt", string.Join("\t", new string[] { result.OperationId, pAppName, pAppVersion, pActivationCode, pComputerSignature, pUpdaterVersion,
                                                                              pAvailablePackageVersion, pAvailablePackageFullname, pAvailablePackageSize, pPackageDownloadResult, pPackageDownloadedSize, pInstallationLaunched.ToString() }));
            return result;
        }

        [WebMethod]
        public LogResult WriteLog(string pBase, string pText)
        {
            Repository.Record("logs.txt", pText);
            return new LogResult { ReturnCode = RetOk };
        }

        /// <summary>
        /// The newest database named pName in the repository; Ok with its FTP path when it is newer than
        /// pVersion, else NoNewVersionAvailable.
        /// </summary>
        [WebMethod]
        public DatabaseUpgradeResult GetDatabaseUpgrade_A(string pBase, string pName, string pVersion, bool pSuperDalteno, bool pBetaTester, bool pSuperUser, string pUpdaterName, string pUpdaterVersion)
        {
            DatabaseUpgradeResult result = new DatabaseUpgradeResult { ReturnCode = RetNoNewVersionAvailable, Name = pName, Size = "0", Version = "", FtpPath = "", FileName = "", ReleaseDate = "" };
            RepositoryFile newest = Repository.FindNewest(Repository.DatabasesFolder, pName);
            if (newest != null)
            {
                result.Version = newest.Version.ToString();
                result.FileName = Path.GetFileName(newest.FullName);
                result.Size = new FileInfo(newest.FullName).Length.ToString();
                result.ReleaseDate = File.GetLastWriteTimeUtc(newest.FullName).ToBinary().ToString();
                if (newest.Version > new FlexibleVersion(pVersion))
                {
                    result.ReturnCode = RetOk;
                    result.FtpPath = Repository.FtpUrl(Repository.DatabasesFolder, newest);
                }
            }
            Repository.Record("requests.txt", "GetDatabaseUpgrade_A " + pName + " " + pVersion + " -> " + result.ReturnCode + " " + result.FtpPath);
            return result;
        }
    }
}
