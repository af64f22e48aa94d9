using AUpdaterCommon.Models.Itf;

namespace AUpdaterCommon.Models
{
    /// <summary>
    /// Body of POST {service}/api/upgrade/checkappversion.
    /// </summary>
    public class CheckAppVersionRequest
    {
        public string ProjectName { get; set; }
        public string CurrentAppVersion { get; set; }
        public string SecurityCode { get; set; }
        public string License { get; set; }
        public string UpdaterVersion { get; set; }
        public string ComputerSignature { get; set; }
    }

    /// <summary>
    /// Answer of api/upgrade/checkappversion: when NewVersion is AVAILABLE the package's FTP path,
    /// size in bytes and version.
    /// </summary>
    public class CheckAppVersionResponse
    {
        public Status Status { get; set; }
        public NewVersion NewVersion { get; set; }
        public string UpgradeAppPathFTP { get; set; }
        public long SetupPackageSize { get; set; }
        public string UpgradeAppVersion { get; set; }
    }
}
