using System;
using System.IO;

namespace GigaTouch.GTGlobal
{
    /// <summary>
    /// The program's temporary folder and the fresh names made in it. Program cleans the folder,
    /// creates it and locks it at start, and unlocks and cleans it on close; while it is locked a
    /// second instance can't remove it.
    /// </summary>
    public static class TemporaryFilesManager
    {
        private const string LockFileName = "GigaTouch.lock";
        private const string GifExtension = ".gif";

        /// <summary>
        /// Open on the lock file between LockTempFolder and UnlockTempFolder.
        /// </summary>
        private static FileStream lockStream = null;

        /// <summary>
        /// The temporary folder, with a trailing backslash: the user's temporary path plus the
        /// application name.
        /// </summary>
        public static string TempPath
        {
            get { return Path.GetTempPath().TrimEnd('\\', '/') + "\\" + GigaTouchGlobal.GTAppName + "\\"; }
        }

        /// <summary>
        /// A new random name on every read (no path, no extension), e.g. "k2v0qz1d".
        /// </summary>
        public static string TempFileName
        {
            get { return Path.GetFileNameWithoutExtension(Path.GetRandomFileName()); }
        }

        /// <summary>
        /// A new random name in TempPath on every read, without trailing backslash.
        /// </summary>
        public static string TempFileNameWithPath
        {
            get { return TempPath + TempFileName; }
        }

        /// <summary>
        /// A new random .gif file name in PathManager.TemporaryGifFiles on every read.
        /// </summary>
        public static string TempGifNameWithPath
        {
            get { return PathManager.TemporaryGifFiles + "\\" + TempFileName + GifExtension; }
        }

        /// <summary>
        /// Removes the temporary folder with all it holds. Failures are not logged; what can't be
        /// removed (e.g. the lock of another instance) stays.
        /// </summary>
        public static GigaTouchGlobal.RetCodes CleanTempPath()
        {
            return SystemUtil.DeleteFolder(TempPath.TrimEnd('\\'), true, false, true);
        }

        /// <summary>
        /// Opens the lock file in TempPath and keeps it open, unshared, until UnlockTempFolder.
        /// </summary>
        public static GigaTouchGlobal.RetCodes LockTempFolder()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                lockStream = new FileStream(TempPath + LockFileName, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Closes and deletes the lock file. Without a lock nothing happens.
        /// </summary>
        public static GigaTouchGlobal.RetCodes UnlockTempFolder()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (lockStream != null)
                {
                    lockStream.Dispose();
                    lockStream = null;
                    File.Delete(TempPath + LockFileName);
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Puts TempPath in front of a path RemoveTempFolder made relative, e.g. "abc\Pictures\x.png"
        /// gives TempPath + "abc\Pictures\x.png".
        /// </summary>
        public static string AddTempFolder(string pPath)
        {
            return TempPath + pPath.TrimStart('\\');
        }

        /// <summary>
        /// Takes TempPath off the front of pPath (any case); a path outside TempPath is returned as
        /// it is.
        /// </summary>
        public static string RemoveTempFolder(string pPath)
        {
            string ret = pPath;

            if (pPath.StartsWith(TempPath, StringComparison.OrdinalIgnoreCase))
            {
                ret = pPath.Substring(TempPath.Length);
            }

            return ret;
        }
    }
}
