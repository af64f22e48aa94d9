using System;
using System.IO;
using System.IO.Compression;

namespace GigaTouch.GTGlobal
{
    /// <summary>
    /// Zip archives of whole folders, as the backups of the repository and of the database are
    /// made: the archive holds the folder's content, and it is unpacked into a new folder in
    /// TemporaryFilesManager.TempPath, which the caller then moves where it belongs.
    /// </summary>
    public static class Compression
    {
        /// <summary>
        /// Writes the content of pSourcePath (with its subfolders) to the archive pZipFullFileName,
        /// which is replaced when it already exists. The name is taken as given, without adding an
        /// extension.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ZipFolder(string pSourcePath, string pZipFullFileName)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (!SystemUtil.FolderExists(pSourcePath))
                {
                    ret = GigaTouchGlobal.RetCodes.FolderDoesNotExist;
                }
                else
                {
                    if (SystemUtil.FileExists(pZipFullFileName))
                        ret = SystemUtil.DeleteFile(pZipFullFileName);
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                        ZipFile.CreateFromDirectory(pSourcePath, pZipFullFileName, CompressionLevel.Optimal, false);
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Unpacks the archive pZipFullFileName into a new folder in the temporary path and gives
        /// back that folder's full name in pUnzippedPath ("" when nothing was unpacked).
        /// </summary>
        public static GigaTouchGlobal.RetCodes UnzipFolder(string pZipFullFileName, out string pUnzippedPath)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            string tmpPath = "";

            pUnzippedPath = "";
            try
            {
                if (!SystemUtil.FileExists(pZipFullFileName))
                {
                    ret = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                }
                else
                {
                    tmpPath = TemporaryFilesManager.TempFileNameWithPath;
                    ZipFile.ExtractToDirectory(pZipFullFileName, tmpPath);
                    pUnzippedPath = tmpPath;
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }
    }
}
