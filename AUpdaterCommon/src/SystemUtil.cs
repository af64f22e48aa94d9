/*
 * Static helpers for the updater's files and folders. Each returns an AUpdaterGlobal.RetCodes
 * value or a plain result instead of throwing, and logs any caught exception through
 * AUpdaterGlobal. The file-name helpers return "" for null, empty or failing input. CreateFolder
 * can pass a new folder on to SetEveryonePermission, and MoveFile uses DeleteFile to clear the
 * destination before File.Move. Paths are joined with a literal backslash.
 */
using System;
using System.IO;
using System.Net;

namespace AUpdaterCommon
{
    /// <summary>
    /// File and folder helpers of the updater. Paths are built with backslashes; off Windows they
    /// are mapped by the runtime (MONO_IOMAP=all).
    /// </summary>
    public static class SystemUtil
    {
        //****************************************************
        // AddStringToFullFileName: c:\dir\name.ext + "_dec" -> c:\dir\name_dec.ext
        //****************************************************
        public static string AddStringToFullFileName(string pFullFileName, string pToAdd)
        {
            // Path.GetDirectoryName gives "" for a bare name such as "name.ext", so the result is
            // just "name_dec.ext".
            string path = GetFilePath(pFullFileName);
            string name = GetFileName_noExt(pFullFileName) + pToAdd + Path.GetExtension(pFullFileName);
            // TrimEnd keeps a root folder from doubling its separator: for "c:\name.ext" the
            // folder is "c:\", which becomes "c:" + "\" + "name_dec.ext".
            return (path == "") ? name : path.TrimEnd('\\') + @"\" + name;
        }

        public static AUpdaterGlobal.RetCodes CreateFolder(string pDestinationFolder, bool pRemoveDestinationFolderIfExists)
        {
            // Same as the three-argument overload with no permission change.
            return CreateFolder(pDestinationFolder, pRemoveDestinationFolderIfExists, false);
        }

        //****************************************************
        // CreateFolder: an existing folder is removed first when asked (CannotDeleteFolder if that
        // fails), else reported as FolderExists. Missing parents are created too.
        //****************************************************
        public static AUpdaterGlobal.RetCodes CreateFolder(string pDestinationFolder, bool pRemoveDestinationFolderIfExists, bool pGrantPermissionToEveryone)
        {
            AUpdaterGlobal.RetCodes RetVal = AUpdaterGlobal.RetCodes.Ok;

            try
            {
                if (PathExists(pDestinationFolder))
                {
                    if (pRemoveDestinationFolderIfExists)
                    {
                        try
                        {
                            Directory.Delete(pDestinationFolder, true);
                        }
                        catch (Exception LoException)
                        {
                            AUpdaterGlobal.WriteException(LoException);
                            RetVal = AUpdaterGlobal.RetCodes.CannotDeleteFolder;
                        }
                    }
                    else
                    {
                        RetVal = AUpdaterGlobal.RetCodes.FolderExists;
                    }
                }
                // RetVal is still Ok only when the folder was absent or was deleted. FolderExists
                // and CannotDeleteFolder both skip creation and are returned as they are.
                if (RetVal == AUpdaterGlobal.RetCodes.Ok)
                {
                    Directory.CreateDirectory(pDestinationFolder);
                    if (pGrantPermissionToEveryone)
                    {
                        // A permission failure becomes the result, but the folder created just
                        // above is left in place.
                        RetVal = SetEveryonePermission(pDestinationFolder);
                    }
                }
            }
            catch (Exception LoException)
            {
                // Errors from CreateDirectory or PathExists land here, and the code that
                // WriteException returns becomes the result.
                RetVal = AUpdaterGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // DeleteFile: a missing file is not an error
        //****************************************************
        public static AUpdaterGlobal.RetCodes DeleteFile(string pFullFileName)
        {
            AUpdaterGlobal.RetCodes RetVal = AUpdaterGlobal.RetCodes.Ok;

            try
            {
                if (FileExists(pFullFileName))
                {
                    // Clears read-only and similar attributes first, because File.Delete fails on
                    // a read-only file on Windows.
                    File.SetAttributes(pFullFileName, FileAttributes.Normal);
                    File.Delete(pFullFileName);
                }
            }
            catch (Exception LoException)
            {
                AUpdaterGlobal.WriteException(LoException);
                RetVal = AUpdaterGlobal.RetCodes.CannotDeleteFile;
            }

            return RetVal;
        }

        public static bool PathExists(string pPath)
        {
            // A file with the folder's name also counts as existing. In CreateFolder,
            // Directory.Delete then fails on it and the result is CannotDeleteFolder.
            return (File.Exists(pPath) || Directory.Exists(pPath));
        }

        public static bool FileExists(string pFullFileName)
        {
            return File.Exists(pFullFileName);
        }

        //****************************************************
        // FtpFileSize: size in bytes of a file on an FTP server, 0 when it can't be read
        //****************************************************
        public static int FtpFileSize(string pUrl, string pUser, string pPassword)
        {
            int RetVal = 0;

            try
            {
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(pUrl);
                request.Method = WebRequestMethods.Ftp.GetFileSize;
                request.Credentials = new NetworkCredential(pUser, pPassword);
                using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
                {
                    // The size comes from the server's reply through ContentLength. Any failure
                    // (bad URL, login or missing file) is logged and leaves 0, so 0 does not tell
                    // an empty file from an error.
                    RetVal = (int)response.ContentLength;
                }
            }
            catch (Exception LoException)
            {
                AUpdaterGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        public static string GetFileName_Ext(string pFileFullName)
        {
            string RetVal = "";

            try
            {
                // Null or "" returns "" without calling Path, which would throw on null.
                if (pFileFullName != null && pFileFullName != "")
                {
                    RetVal = Path.GetFileName(pFileFullName);
                }
            }
            catch (Exception LoException)
            {
                AUpdaterGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        public static string GetFileName_noExt(string pFileFullName)
        {
            string RetVal = "";

            try
            {
                if (pFileFullName != null && pFileFullName != "")
                {
                    RetVal = Path.GetFileNameWithoutExtension(pFileFullName);
                }
            }
            catch (Exception LoException)
            {
                AUpdaterGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        public static string GetFilePath(string pFileFullName)
        {
            return GetFolderPath(pFileFullName);
        }

        public static string GetFolderPath(string pDirectoryFullName)
        {
            string RetVal = "";

            try
            {
                // A name made only of spaces also returns "". A name with no folder part yields ""
                // from GetDirectoryName.
                if (pDirectoryFullName != null && pDirectoryFullName.TrimEnd(' ') != "")
                {
                    RetVal = Path.GetDirectoryName(pDirectoryFullName);
                }
            }
            catch (Exception LoException)
            {
                AUpdaterGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // MoveFile: moves and renames a file, replacing the destination when pOverwrite
        //****************************************************
        public static AUpdaterGlobal.RetCodes MoveFile(string pDestinationPath, string pSourcePath, string pDestinationName, string pSourceName, bool pOverwrite)
        {
            AUpdaterGlobal.RetCodes RetVal = AUpdaterGlobal.RetCodes.Ok;

            try
            {
                // The source is checked first, so a missing source returns FileDoesNotExist and
                // leaves the destination untouched.
                if (FileExists(pSourcePath + @"\" + pSourceName))
                {
                    if (pOverwrite)
                    {
                        // A missing destination still gives Ok from DeleteFile. If the delete
                        // fails, the result is CannotDeleteFile and the move is skipped. Without
                        // pOverwrite, File.Move onto an existing file throws, and the caught
                        // exception decides the result.
                        RetVal = DeleteFile(pDestinationPath + @"\" + pDestinationName);
                    }
                    if (RetVal == AUpdaterGlobal.RetCodes.Ok)
                    {
                        File.Move(pSourcePath + @"\" + pSourceName, pDestinationPath + @"\" + pDestinationName);
                    }
                }
                else
                {
                    RetVal = AUpdaterGlobal.RetCodes.FileDoesNotExist;
                }
            }
            catch (Exception LoException)
            {
                RetVal = AUpdaterGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // SetEveryonePermission: full control for Everyone on Windows (NTFS ACL); elsewhere the
        // file or folder is made readable and writable by all users.
        //****************************************************
        public static AUpdaterGlobal.RetCodes SetEveryonePermission(string pFullFileName)
        {
            AUpdaterGlobal.RetCodes RetVal = AUpdaterGlobal.RetCodes.Ok;

            try
            {
                // Existence is checked before choosing a platform branch, so both branches report
                // a missing path the same way.
                if (!PathExists(pFullFileName))
                {
                    RetVal = AUpdaterGlobal.RetCodes.FileDoesNotExist;
                }
                else if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    // Folders need the execute bit to be entered, so they get the wider mode. Any
                    // chmod return other than 0 maps to GenericError, and errno is not read.
                    RetVal = chmod(Path.GetFullPath(pFullFileName), Directory.Exists(pFullFileName) ? 0x1FF : 0x1B6) == 0 ? AUpdaterGlobal.RetCodes.Ok : AUpdaterGlobal.RetCodes.GenericError;
                }
                else if (Directory.Exists(pFullFileName))
                {
                    System.Security.AccessControl.DirectorySecurity LoSecurity = Directory.GetAccessControl(pFullFileName);
                    // The rule is added to the ACL the folder already has. WorldSid is the
                    // Everyone group. This constructor sets no inheritance flags, so files and
                    // subfolders created later do not receive the rule.
                    LoSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(
                                                    new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null),
                                                    System.Security.AccessControl.FileSystemRights.FullControl,
                                                    System.Security.AccessControl.AccessControlType.Allow));
                    Directory.SetAccessControl(pFullFileName, LoSecurity);
                }
                else
                {
                    // Same as the folder branch, but applied through the file's own security
                    // object.
                    System.Security.AccessControl.FileSecurity LoSecurity = File.GetAccessControl(pFullFileName);
                    LoSecurity.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(
                                                    new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null),
                                                    System.Security.AccessControl.FileSystemRights.FullControl,
                                                    System.Security.AccessControl.AccessControlType.Allow));
                    File.SetAccessControl(pFullFileName, LoSecurity);
                }
            }
            catch (Exception LoException)
            {
                RetVal = AUpdaterGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        // rw for all (0666) on files, rwx for all (0777) on folders
        [System.Runtime.InteropServices.DllImport("libc", SetLastError = true)]
        private static extern int chmod(string pPath, int pMode);
    }
}
