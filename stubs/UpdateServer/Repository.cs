// Stand-in for the maker's update server (not available): answers from the folder it is given.
// The folder is the FTP root: packages/<Project>_<version>.<ext> are application packages,
// databases/<name>_<version>.<ext> are databases; the newest version of the name asked for is offered.
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using AUpdaterCommon;

namespace UpdateServer
{
    public class RepositoryFile
    {
        public string FullName;
        public FlexibleVersion Version;
    }

    public static class Repository
    {
        public const string PackagesFolder = "packages";
        public const string DatabasesFolder = "databases";

        /// <summary>
        /// The FTP root (web.config appSettings DataFolder).
        /// </summary>
        public static string DataFolder
        {
            get { return ConfigurationManager.AppSettings["DataFolder"]; }
        }

        /// <summary>
        /// Base URL of the same folder on the FTP server (appSettings FtpBase).
        /// </summary>
        public static string FtpBase
        {
            get { return ConfigurationManager.AppSettings["FtpBase"].TrimEnd('/'); }
        }

        /// <summary>
        /// The highest version among files named prefix + version + extension in the sub folder,
        /// or null when there is none.
        /// </summary>
        public static RepositoryFile FindNewest(string pSubFolder, string pPrefix)
        {
            string folder = Path.Combine(DataFolder, pSubFolder);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            return Directory.GetFiles(folder)
                            .Select(f => new { File = f, Name = Path.GetFileNameWithoutExtension(f) })
                            .Where(f => f.Name.StartsWith(pPrefix + "_", StringComparison.OrdinalIgnoreCase))
                            .Select(f => new RepositoryFile { FullName = f.File, Version = new FlexibleVersion(f.Name.Substring(f.Name.LastIndexOf('_') + 1)) })
                            .OrderByDescending(f => f.Version)
                            .FirstOrDefault();
        }

        public static string FtpUrl(string pSubFolder, RepositoryFile pFile)
        {
            return FtpBase + "/" + pSubFolder + "/" + Path.GetFileName(pFile.FullName);
        }

        /// <summary>
        /// Appends one line to a record file in the data folder's parent (not served over FTP).
        /// </summary>
        public static void Record(string pRecord, string pLine)
        {
            lock (typeof(Repository))
            {
                File.AppendAllText(Path.Combine(Path.GetDirectoryName(DataFolder.TrimEnd('/')), pRecord), DateTime.Now.ToString("s") + "\t" + pLine + Environment.NewLine);
            }
        }
    }
}
