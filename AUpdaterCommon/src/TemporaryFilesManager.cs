using System;
using System.IO;

namespace AUpdaterCommon
{
    /// <summary>
    /// Temporary files of the updater: BaseTempPath is shared by all runs and emptied at start;
    /// TempPath is this run's own folder inside it, removed by CleanTempPath.
    /// </summary>
    public static class TemporaryFilesManager
    {
        private const string DefaultPath_Temp = "AUpdaterTemp";
        private const string DefaultFile_Lock = "AUpdater.lock";

        private static string tempPath = "";
        private static FileStream lockFile = null;

        public static string BaseTempPath
        {
            get { return Path.GetTempPath().TrimEnd(new char[] { '\\', '/' }) + @"\" + DefaultPath_Temp; }
        }

        public static string TempPath
        {
            get
            {
                if (tempPath == "")
                {
                    tempPath = BaseTempPath + @"\" + Guid.NewGuid().ToString("N");
                }
                return tempPath;
            }
        }

        /// <summary>
        /// A new, unused file name inside TempPath.
        /// </summary>
        public static string TempFileNameWithPath
        {
            get { return TempPath + @"\" + Guid.NewGuid().ToString("N") + ".tmp"; }
        }

        /// <summary>
        /// Holds a lock file open in BaseTempPath while the updater runs.
        /// </summary>
        public static AUpdaterGlobal.RetCodes LockTempFolder()
        {
            AUpdaterGlobal.RetCodes ret = AUpdaterGlobal.RetCodes.Ok;
            try
            {
                if (lockFile == null)
                {
                    lockFile = new FileStream(BaseTempPath + @"\" + DefaultFile_Lock, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                }
            }
            catch (Exception ex)
            {
                ret = AUpdaterGlobal.WriteException(ex);
            }
            return ret;
        }

        public static AUpdaterGlobal.RetCodes UnlockTempFolder()
        {
            AUpdaterGlobal.RetCodes ret = AUpdaterGlobal.RetCodes.Ok;
            try
            {
                if (lockFile != null)
                {
                    lockFile.Close();
                    lockFile = null;
                }
            }
            catch (Exception ex)
            {
                ret = AUpdaterGlobal.WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Removes this run's temporary folder and everything in it.
        /// </summary>
        public static AUpdaterGlobal.RetCodes CleanTempPath()
        {
            AUpdaterGlobal.RetCodes ret = AUpdaterGlobal.RetCodes.Ok;
            try
            {
                if (Directory.Exists(TempPath))
                {
                    Directory.Delete(TempPath, true);
                }
            }
            catch (Exception ex)
            {
                ret = AUpdaterGlobal.WriteException(ex);
            }
            return ret;
        }
    }
}
