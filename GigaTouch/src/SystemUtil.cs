/*
 * Wraps System.IO calls for file and folder work behind GigaTouchGlobal.RetCodes status values,
 * and splits and rebuilds the backslash-joined path strings the program passes around. Create,
 * delete, copy, move and rename operations poll the file system after a change, with short sleeps
 * that keep the Windows Forms message loop running, so a caller on the UI thread sees the change
 * finished before it goes on. The larger operations are built from the smaller ones: folder copies
 * and merges call file copies and moves, which call CreateFolder for missing targets and
 * DeleteFile for replaced ones, and new folders can get a Full Control rule for Everyone.
 * Exceptions caught in the try blocks become a RetCodes value, usually after being logged through
 * GigaTouchGlobal.WriteException. Apart from reading Program.Log, TemporaryFilesManager and
 * PathManager, the class keeps no shared state.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Shared;

using GigaTouch.GTGlobal;

namespace GigaTouch
{
    /// <summary>
    /// Every member is static and no fields change, so the helpers can be called in any order and
    /// from any caller; paths are joined with a backslash throughout, and some methods add handling
    /// for platforms other than Win32NT, where the library splits paths only at '/'.
    /// </summary>
    class SystemUtil
    {
        // Separator the program's paths are built with
        public const char CharBackSlash = '\\';

        //****************************************************
        // funzione: CheckUniqueFileNameFS
        //
        // scopo: verifica se il path indicato (file o directory) esiste gia'
        //****************************************************
        public static bool CheckUniqueFileNameFS(string pFullFileName)
        {
            // True means a file or folder already occupies the path, so a caller looking for a
            // free name has to pick another one; false covers a free path and also a path that
            // cannot be checked, because File.Exists and Directory.Exists return false instead of
            // throwing.
            return PathExists(pFullFileName);
        }

        //****************************************************
        // funzione: DeleteFile
        //
        // scopo: ELIMINA IL FILE SPECIFICATO
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes DeleteFile(string pFullFileName)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            System.IO.FileInfo LoFile = null;

            try
            {
                // A path that is already absent is not an error: the method returns Ok without
                // touching anything.
                if (PathExists(pFullFileName))
                {
                    LoFile = new FileInfo(pFullFileName);
                    // File.Delete refuses read-only files, so the read-only flag is cleared first;
                    // if clearing fails, that code is returned and the delete is skipped.
                    RetVal = RemoveReadOnlyAttribute(pFullFileName);
                    if (RetVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        System.IO.File.Delete(pFullFileName);
                        // Polling until the entry is gone, for up to about six seconds, lets a
                        // caller reuse the same name right after this returns; a timeout turns
                        // into UnableToRemoveFileOrFolder.
                        RetVal = WaitForDeletation(pFullFileName);
                    }
                }
            }
            catch (System.Exception LoException)
            {
                RetVal = GigaTouchGlobal.RetCodes.UnableToRemoveFileOrFolder;
                // Logging depends on Program.Log being set; without it the failure code is still
                // returned, just without a log entry.
                if (Program.Log != null) { GigaTouchGlobal.WriteException(LoException); };
            }

            return RetVal;
        }

        //****************************************************
        // funzione: DeleteFolder
        //
        // scopo: ELIMINA IL FOLDER SPECIFICATO
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes DeleteFolder(string pFullFolderName, bool pRecursive)
        {
            //si imposta pWaitForDelete = true anche se porta un rallentamento perchè 
            //in caso di None è possibile creare il nuovo path mentre esiste il precedente.
            return DeleteFolder(pFullFolderName, pRecursive, true, false);
        }

        //****************************************************
        // funzione: DeleteFolder
        //
        // scopo: ELIMINA IL FOLDER SPECIFICATO
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes DeleteFolder(string pFullFolderName, bool pRecursive, bool pWaitForDelete, bool pSilentExceptions)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            // Starting the counter at 2 gives up to three attempts (2, 1, 0); a success sets it to
            // -1 to leave the loop at once. Example: a folder locked on the first pass but free on
            // the second returns Ok after two passes.
            int localCounter = 2;

            while (localCounter >= 0)
            {
                try
                {
                    // Each attempt starts from Ok, so a failure from an earlier pass is not
                    // carried into a pass that succeeds.
                    RetVal = GigaTouchGlobal.RetCodes.Ok;
                    // A folder that is not there counts as deleted and ends the loop with Ok.
                    if (PathExists(pFullFolderName))
                    {
                        // A recursive Directory.Delete fails on read-only files, so their flag is
                        // cleared first, over the same depth as the delete; a non-Ok result skips
                        // the delete and counts as a failed attempt.
                        RetVal = RemoveReadOnlyAttributeFromFolderContent(pFullFolderName, pRecursive);
                        if (RetVal == GigaTouchGlobal.RetCodes.Ok)
                        {
                            System.IO.Directory.Delete(pFullFolderName, pRecursive);
                            if (pWaitForDelete)
                            {
                                // The wait's own result is not read; the existence check that
                                // follows decides the outcome, whether or not the wait ran.
                                WaitForDeletation(pFullFolderName);
                            }
                        }
                    }

                    // Whatever the earlier steps returned, a path that still exists makes this
                    // attempt fail and leads to another pass while attempts remain.
                    if (PathExists(pFullFolderName))
                    {
                        RetVal = GigaTouchGlobal.RetCodes.UnableToRemoveFileOrFolder;
                    }
                }
                catch (System.Exception LoException)
                {
                    RetVal = GigaTouchGlobal.RetCodes.UnableToRemoveFileOrFolder;
                    // pSilentExceptions only suppresses logging; the failure code and the retry
                    // stay the same.
                    if (Program.Log != null && !pSilentExceptions) { GigaTouchGlobal.WriteException(LoException); };
                }
                localCounter--;
                if (RetVal == GigaTouchGlobal.RetCodes.Ok)
                {
                    localCounter = -1;
                }
            }

            return RetVal;
        }

        //****************************************************
        // funzione: WaitForDeletion
        //
        // scopo: ATTENDE CHE L'OGGETTO SIA FISICAMENTE CANCELLATO
        //
        //****************************************************
        private static GigaTouchGlobal.RetCodes WaitForDeletation(string pFullFileName)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            // 60 polls of 100 ms bound the wait at about six seconds, plus any time spent in
            // DoEvents.
            int LiCounter = 60;

            try
            {
                while (LiCounter > 0 && PathExists(pFullFileName))
                {
                    // DoEvents keeps the window responsive during the wait, and it can also run
                    // other queued UI handlers before this method returns.
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                    LiCounter -= 1;
                }
                // A counter at 0 means all 60 polls ran, which is reported as a failure to remove.
                if (LiCounter <= 0)
                {
                    RetVal = GigaTouchGlobal.RetCodes.UnableToRemoveFileOrFolder;
                }

            }
            catch (System.Exception LoException)
            {
                RetVal = GigaTouchGlobal.RetCodes.UnableToRemoveFileOrFolder;
                if (Program.Log != null) { GigaTouchGlobal.WriteException(LoException); };
            }

            return RetVal;
        }


        //****************************************************
        // funzione: CreateFolder
        //
        // scopo: CREA IL FOLDER SPECIFICATO
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes CreateFolder(string pDestinationFolder, bool pRemoveDestinationFolderIfExists)
        {
            // Same as the three-argument form, without adding the Everyone rule.
            return CreateFolder(pDestinationFolder, pRemoveDestinationFolderIfExists, false);
        }

        //****************************************************
        // funzione: CreateFolder
        //
        // scopo: CREA IL FOLDER SPECIFICATO. Opzionalmente forza i permessi su Everyone
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes CreateFolder(string pDestinationFolder, bool pRemoveDestinationFolderIfExists, bool pGrantPermissionToEveryone)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            bool blnFolderCreated = false;

            // A blank name, empty or made only of spaces, fails at once without touching the disk.
            if (pDestinationFolder.TrimEnd(' ') == "")
            {
                RetVal = GigaTouchGlobal.RetCodes.UnableToCreateFileOrFolder;
            }
            // An existing folder is either removed recursively so a fresh empty one gets made, or
            // marked FolderExists, which further down turns into Ok without creating anything or
            // adding any rule.
            if (RetVal == GigaTouchGlobal.RetCodes.Ok && PathExists(pDestinationFolder))
            {
                if (pRemoveDestinationFolderIfExists)
                {
                    RetVal = DeleteFolder(pDestinationFolder, true);
                }
                else
                {
                    RetVal = GigaTouchGlobal.RetCodes.FolderExists;
                }
            }
            if (RetVal == GigaTouchGlobal.RetCodes.Ok)
            {
                try
                {
                    // Missing parents are created first through this same method, one level per
                    // call, so each new ancestor also gets the Everyone rule when that is asked
                    // for. Example: creating C:\a\b\c with only C:\a present makes C:\a\b, then
                    // C:\a\b\c.
                    if (!FolderExists(GetFolderPath(pDestinationFolder)))
                    {
                        RetVal = CreateFolder(GetFolderPath(pDestinationFolder), false, pGrantPermissionToEveryone);
                    }
                    if (RetVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        System.IO.Directory.CreateDirectory(pDestinationFolder);
                        blnFolderCreated = true;
                        // Waits until the new folder can be seen, for up to about 150 seconds; the
                        // result of the wait is not read.
                        WaitForCreation(pDestinationFolder);
                    }
                }
                catch (System.Exception LoException)
                {
                    RetVal = GigaTouchGlobal.RetCodes.UnableToCreateFileOrFolder;
                    // When logging is available, the returned code is whatever WriteException
                    // gives back, not UnableToCreateFileOrFolder.
                    if (Program.Log != null) { RetVal = GigaTouchGlobal.WriteException(LoException); };
                }
            }
            else if (RetVal == GigaTouchGlobal.RetCodes.FolderExists)
            {
                RetVal = GigaTouchGlobal.RetCodes.Ok;
            }

            // Only a folder this call made gets the rule, and only on itself: pRecursive false
            // leaves its content alone.
            if (RetVal == GigaTouchGlobal.RetCodes.Ok && pGrantPermissionToEveryone && blnFolderCreated)
            {
                RetVal = SetEveryonePermission(pDestinationFolder, false);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: WaitForCreation
        //
        // scopo: ATTENDE CHE L'OGGETTO SIA FISICAMENTE CREATO
        //
        //****************************************************
        private static GigaTouchGlobal.RetCodes WaitForCreation(string pFullFileName)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            // 1500 polls of 100 ms allow about 150 seconds, much longer than the six-second wait
            // used for deletion.
            int LiCounter = 1500;

            try
            {
                while (LiCounter > 0 && !PathExists(pFullFileName))
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                    LiCounter -= 1;
                }
                if (LiCounter <= 0)
                {
                    RetVal = GigaTouchGlobal.RetCodes.UnableToRemoveFileOrFolder;
                }
            }
            catch (System.Exception LoException)
            {
                RetVal = GigaTouchGlobal.RetCodes.UnableToRemoveFileOrFolder;
                if (Program.Log != null) { RetVal = GigaTouchGlobal.WriteException(LoException); };
            }

            return RetVal;
        }

        //****************************************************
        // funzione: PathExists
        //
        // scopo: TESTA L'ESISTENZA DI UN PATH (NOME DIRECTORY O FILE)
        //
        //****************************************************
        public static bool PathExists(string pPath)
        {
            // True for either a file or a directory with this name; code that has to tell the two
            // apart uses FileExists or FolderExists.
            return (System.IO.File.Exists(pPath) || System.IO.Directory.Exists(pPath));
        }

        //****************************************************
        // funzione: FileExists
        //
        // scopo: TESTA L'ESISTENZA DI UN FILE
        //
        //****************************************************
        public static bool FileExists(string pFullFileName)
        {
            return System.IO.File.Exists(pFullFileName);
        }

        //****************************************************
        // funzione: FolderExists
        //
        // scopo: TESTA L'ESISTENZA DI UN FOLDER
        //
        //****************************************************
        public static bool FolderExists(string pFullDirectoryName)
        {
            return System.IO.Directory.Exists(pFullDirectoryName);
        }


        //****************************************************
        // funzione: RemoveReadOnlyAttribute
        //
        // scopo: RIMUOVE L'ATTRIBUTO DI READ ONLY DAL NOME FILE SPECIFICATO
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes RemoveReadOnlyAttribute(string pFullFileName)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            string[] LsAttributes = null;
            System.IO.FileAttributes LiAttribute = System.IO.FileAttributes.Normal;
            System.IO.FileAttributes LiTmpFileAttribute;

            if (System.IO.File.Exists(pFullFileName))
            {
                // The flag set is read as its enum text, such as "ReadOnly, Archive", and split at
                // commas, so each piece after the first keeps the space that follows a comma;
                // ConversionManager turns each piece back into one FileAttributes value.
                LsAttributes = System.IO.File.GetAttributes(pFullFileName).ToString().Split(',');

                if (LsAttributes != null)
                {
                    foreach (string LsAttribute in LsAttributes)
                    {
                        LiTmpFileAttribute = GTGlobal.ConversionManager.FileAttributeNameToFileAttribute(LsAttribute);

                        //se non sto resettando l'attributo readonly lo aggiungo alla lista degli attributi del file 
                        //mi serve per ricostruire la chiamata SetAttribute
                        if (LiTmpFileAttribute != System.IO.FileAttributes.ReadOnly)
                        {
                            // Normal is the starting value and is only valid on its own, so the
                            // first kept attribute replaces it and later ones are OR-ed in.
                            // Example: ReadOnly, Archive gives Archive; ReadOnly alone leaves
                            // Normal.
                            if (LiAttribute != System.IO.FileAttributes.Normal)
                            {
                                LiAttribute |= LiTmpFileAttribute;
                            }
                            else
                            {
                                LiAttribute = LiTmpFileAttribute;
                            }
                        }
                    }
                }

                // The whole rebuilt set is written back, so every attribute other than ReadOnly is
                // kept.
                System.IO.File.SetAttributes(pFullFileName, LiAttribute);
                RetVal = GigaTouchGlobal.RetCodes.Ok;
            }
            else
            {
                // Directories and names that do not exist both give FileDoesNotExist, because
                // File.Exists is false for either.
                RetVal = GigaTouchGlobal.RetCodes.FileDoesNotExist;
            }

            return RetVal;
        }

        //****************************************************
        // funzione: RemoveReadOnlyAttributeFromFolderContent
        //
        // scopo: RIMUOVE L'ATTRIBUTO DI READ ONLY DAL FOLDER E SOTTOCARTELLE E RELATIVO CONTENUTO
        //
        //****************************************************
        private static GigaTouchGlobal.RetCodes RemoveReadOnlyAttributeFromFolderContent(string pFolderName, bool pRecursive)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            string[] lsFolders = null;
            string[] lsFiles = null;

            try
            {
                // The files of this folder come first, then the subfolders when pRecursive is set;
                // the first non-Ok result stops the walk and is returned.
                lsFiles = System.IO.Directory.GetFiles(pFolderName);
                if (lsFiles != null)
                {
                    foreach (string lsFile in lsFiles)
                    {
                        RetVal = RemoveReadOnlyAttribute(lsFile);
                        if (RetVal != GigaTouchGlobal.RetCodes.Ok)
                        {
                            break;
                        }
                    }
                }

                if (pRecursive)
                {
                    // Only file attributes change along the way; the folders themselves are walked
                    // but keep their own attributes.
                    lsFolders = System.IO.Directory.GetDirectories(pFolderName);
                    if (lsFolders != null)
                    {
                        foreach (string lsFolder in lsFolders)
                        {
                            RetVal = RemoveReadOnlyAttributeFromFolderContent(lsFolder, pRecursive);
                            if (RetVal != GigaTouchGlobal.RetCodes.Ok)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (System.Exception LoException)
            {
                // Any exception, such as a folder that vanished or cannot be listed, gives
                // UnableToRemoveFileOrFolder, which DeleteFolder counts as a failed attempt.
                RetVal = GigaTouchGlobal.RetCodes.UnableToRemoveFileOrFolder;
                if (Program.Log != null) { GigaTouchGlobal.WriteException(LoException); };
            }

            return RetVal;
        }

        //****************************************************
        // funzione: SetEveryonePermission
        //
        // scopo: acquisice i permessi per tutti gli utenti
        //        Security.Principal è oggetto NTFS
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes SetEveryonePermission(string pFullFileName)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            System.Security.AccessControl.FileSecurity LoFileSecurity = null ;
            System.Security.Principal.SecurityIdentifier loSid = null ;
            System.Security.AccessControl.FileSystemAccessRule LoFileAccessRule = null;

            try
            {
                if (FileExists(pFullFileName))
                {
                    // The current ACL is read, extended and written back, so existing rules stay
                    // and Everyone is added next to them.
                    LoFileSecurity = File.GetAccessControl(pFullFileName);

                    // Un oggetto SecurityIdentifier che rappresenta il gruppo Everyone.
                    loSid = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);

                    // The rule allows Full Control for the well-known World SID, built from
                    // WellKnownSidType rather than from a group name, so it does not depend on how
                    // the system names that group.
                    LoFileAccessRule = new System.Security.AccessControl.FileSystemAccessRule(
                                                            loSid, 
                                                            System.Security.AccessControl.FileSystemRights.FullControl, 
                                                            System.Security.AccessControl.AccessControlType.Allow);

                    LoFileSecurity.AddAccessRule(LoFileAccessRule);
                    File.SetAccessControl(pFullFileName, LoFileSecurity);
                }
                else
                {
                    RetVal = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                }
            }
            // Files outside Windows (Mono) have no ACL to add Everyone to: they keep their own
            // permissions and the call succeeds.
            catch (System.PlatformNotSupportedException) { }
            catch (System.Exception LoException)
            {
                // Any other failure returns the code that WriteException gives back.
                RetVal = GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }


        //****************************************************
        // funzione: SetEveryonePermission
        //
        // scopo: acquisice i permessi per tutti gli utenti
        //        Security.Principal è oggetto NTFS
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes SetEveryonePermission(string pFullFolderName, bool pRecursive)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            System.Security.AccessControl.DirectorySecurity LoDirSecurity = null ;
            System.Security.Principal.SecurityIdentifier loSid = null ;
            System.Security.AccessControl.FileSystemAccessRule LoFileAccessRule = null ;
            System.IO.DirectoryInfo diReference = null ;
            System.IO.FileInfo[] FilesArray = null ;
            System.IO.DirectoryInfo[] FoldersArray = null ;

            try
            {
                // A missing folder gives FileDoesNotExist, the same code the file version returns
                // for a missing file.
                diReference = new DirectoryInfo(pFullFolderName);
                if (diReference.Exists)
                {
                    LoDirSecurity = Directory.GetAccessControl(pFullFolderName);

                    // Un oggetto SecurityIdentifier che rappresenta il gruppo Everyone.
                    loSid = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.WorldSid, null);

                    // ContainerInherit and ObjectInherit with PropagationFlags.None make the rule
                    // apply to this folder and be inherited by files and subfolders created under
                    // it later.
                    LoFileAccessRule = new System.Security.AccessControl.FileSystemAccessRule(loSid, 
                                                            System.Security.AccessControl.FileSystemRights.FullControl,
                                                            System.Security.AccessControl.InheritanceFlags.ContainerInherit | System.Security.AccessControl.InheritanceFlags.ObjectInherit,
                                                            System.Security.AccessControl.PropagationFlags.None, 
                                                            System.Security.AccessControl.AccessControlType.Allow);

                    LoDirSecurity.AddAccessRule(LoFileAccessRule);
                    Directory.SetAccessControl(pFullFolderName, LoDirSecurity);
                    // With pRecursive the rule is also written explicitly on each existing file,
                    // then on each subfolder through this method; the first non-Ok result stops
                    // the walk and is returned.
                    if (pRecursive)
                    {
                        if (RetVal == GigaTouchGlobal.RetCodes.Ok)
                        {
                            FilesArray = diReference.GetFiles() ;
                            if (FilesArray != null)
                            {
                                foreach (System.IO.FileInfo LoFileInfo in FilesArray)
                                {
                                    RetVal = SetEveryonePermission(LoFileInfo.FullName);
                                    if (RetVal != GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        if (RetVal == GigaTouchGlobal.RetCodes.Ok)
                        {
                            FoldersArray = diReference.GetDirectories() ;
                            if (FoldersArray != null)
                            {
                                foreach (System.IO.DirectoryInfo LoDirectories in FoldersArray)
                                {
                                    RetVal = SetEveryonePermission(LoDirectories.FullName, pRecursive) ;
                                    if (RetVal != GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    RetVal = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                }
            }
            catch (System.PlatformNotSupportedException) { }
            catch (System.Exception LoException)
            {
                RetVal = GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        
        //****************************************************
        // funzione: CopyFile
        //
        // scopo: COPIA IL FILE MANTENENDOLO NELLO STESSO PATH
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes CopyFile(string pFullName)
        {
            // Duplicates a file beside itself, and the copy takes the first free name from
            // GetUniqueFileName. Example: with C:\d\a.txt present and no a0.txt, the copy is
            // C:\d\a0.txt.
            string LsPath = GetFilePath(pFullName) ;
            string LsName = GetFileName_Ext(pFullName) ;
            return CopyFile(LsPath, LsPath, GetUniqueFileName(LsPath, LsName), LsName, false);
        }

        //****************************************************
        // funzione: CopyFile
        //
        // scopo: COPIA IL FILE FileFullName
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes CopyFile(string pDestinationFull, string pSourceFull)
        {
            // Both arguments are full file names, split into folder and name; an existing
            // destination is not replaced and gives FileExists.
            return CopyFile(GetFilePath(pDestinationFull), GetFilePath(pSourceFull), GetFileName_Ext(pDestinationFull), GetFileName_Ext(pSourceFull), false);
        }

        //****************************************************
        // funzione: CopyFile
        //
        // scopo: COPIA IL FILE FileFullName
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes CopyFile(string pDestinationFull, string pSourceFull, bool pOverWrite)
        {
            // Like the two-name form, but pOverWrite lets an existing destination file be
            // replaced.
            return CopyFile(GetFilePath(pDestinationFull), GetFilePath(pSourceFull), GetFileName_Ext(pDestinationFull), GetFileName_Ext(pSourceFull), pOverWrite);
        }

        //****************************************************
        // funzione: CopyFile
        //
        // scopo: COPIA IL FILE FileFullName
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes CopyFile(string pDestinationPath, string pSourcePath, string pSourceName)
        {
            // The copy keeps the source name unless that name is taken in the destination folder,
            // in which case a numbered variant is used.
            return CopyFile(pDestinationPath, pSourcePath, GetUniqueFileName(pDestinationPath, pSourceName), pSourceName, false);
        }

        //****************************************************
        // funzione: CopyFile
        //
        // scopo: COPIA IL FILE FileFullName
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes CopyFile(string pDestinationPath, string pSourcePath, string pDestinationName, string pSourceName)
        {
            return CopyFile(pDestinationPath, pSourcePath, pDestinationName, pSourceName, false);
        }

        //****************************************************
        // funzione: CopyFile
        //
        // scopo: COPIA IL FILE FileFullName
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes CopyFile(string pDestinationPath, string pSourcePath, string pDestinationName, string pSourceName, bool pOverwrite)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            string FullSourceName;
            string FullDestinationName;
            System.IO.FileInfo FileInformation;

            // An empty path leaves the bare name, which then resolves against the current
            // directory.
            FullDestinationName = (pDestinationPath != "" ? pDestinationPath + @"\": "") + pDestinationName;
            FullSourceName = (pSourcePath != "" ? pSourcePath + @"\" : "") + pSourceName;

            // Checks run in order: a missing source gives FileDoesNotExist; an existing
            // destination without pOverwrite gives FileExists; otherwise the copy goes ahead.
            if (System.IO.File.Exists(FullSourceName))
            {
                FileInformation = new System.IO.FileInfo(FullSourceName);

                if (!FileExists(FullDestinationName) || pOverwrite)
                {
                    try
                    {
                        if (!FolderExists(pDestinationPath))
                        {
                            // A missing destination folder is created with the Everyone rule
                            // before copying.
                            RetVal = CreateFolder(pDestinationPath, false, true);
                        }
                        // An existing destination reaches this point only when pOverwrite is true;
                        // deleting it first clears a read-only flag that would make File.Copy fail
                        // on it.
                        if (RetVal == GigaTouchGlobal.RetCodes.Ok && FileExists(pDestinationPath+@"\"+pDestinationName))
                        {
                            RetVal = DeleteFile(pDestinationPath+@"\"+pDestinationName);
                        }
                        
                        System.IO.File.Copy(FullSourceName, FullDestinationName, pOverwrite);
                        // Polls until the copy shows up; after that the size of the copy is
                        // compared with the size of the source.
                        WaitForCreation(FullDestinationName);

                        if (System.IO.File.Exists(FullDestinationName))
                        {
                            System.IO.FileInfo CopiedFileInformation = new System.IO.FileInfo(FullDestinationName);
                            if (CopiedFileInformation.Length == FileInformation.Length)
                            {
                                RetVal = GigaTouchGlobal.RetCodes.Ok;
                            }
                        }
                        else
                        {
                            // A copy that never showed up gives CopyFailed.
                            RetVal = GigaTouchGlobal.RetCodes.CopyFailed;
                        }
                    }
                    catch (System.Exception LoException)
                    {
                        // Exceptions from File.Copy or from the folder steps return the code that
                        // WriteException gives back.
                        RetVal = GigaTouchGlobal.WriteException(LoException);
                    }
                }
                else
                {
                    RetVal = GigaTouchGlobal.RetCodes.FileExists;
                }
            }
            else
            {
                RetVal = GigaTouchGlobal.RetCodes.FileDoesNotExist;
            }

            return RetVal;
        }


        //****************************************************
        // funzione: CopyFolder
        //
        // scopo: COPIA IL FOLDER SPECIFICATO
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes CopyFolder(string pDestinationPath, string pSourcePath, string pDestinationName, string pSourceName)
        {
            // Copies without deleting an existing destination folder first.
            return CopyFolder(pDestinationPath, pSourcePath, pDestinationName, pSourceName, false);
        }

        //****************************************************
        // funzione: CopyFolder
        //
        // scopo: COPIA IL FOLDER SPECIFICATO
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes CopyFolder(string pDestinationPath, string pSourcePath, string pDestinationName, string pSourceName, bool pOverwrite)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            string FullSourceName;
            string FullDestinationName;
            System.IO.DirectoryInfo FileDirectoryInfo=null ;

            // Trailing backslashes on the paths are trimmed before joining, so C:\Dest\ and
            // C:\Dest both give C:\Dest\Name.
            FullDestinationName = (pDestinationPath != "" ? pDestinationPath.TrimEnd('\\') + @"\" : "") + pDestinationName;
            FullSourceName = (pSourcePath != "" ? pSourcePath.TrimEnd('\\') + @"\" : "") + pSourceName;

            if (System.IO.Directory.Exists(FullSourceName))
            {
                // pOverwrite deletes and recreates an existing destination folder; without it the
                // existing folder is reused, and any of its files that share a name with a source
                // file make CopyFile return FileExists, which ends the copy.
                RetVal = CreateFolder(FullDestinationName, pOverwrite, true);

                if (RetVal == GigaTouchGlobal.RetCodes.Ok)
                {
                    FileDirectoryInfo = new System.IO.DirectoryInfo(FullSourceName);

                    //copia dei singoli file
                    foreach (System.IO.FileInfo LoFileInfo in FileDirectoryInfo.GetFiles())
                    {
                        // Files go in under their own names and without overwrite; the first
                        // failure stops the loop and the subfolders are skipped.
                        RetVal = CopyFile(FullDestinationName, FullSourceName, LoFileInfo.Name, LoFileInfo.Name);
                        if (RetVal != GigaTouchGlobal.RetCodes.Ok)
                        {
                            break;
                        }
                    }

                    //copia delle singole sottocartelle
                    if (RetVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        foreach (System.IO.DirectoryInfo LoFolderInfo in FileDirectoryInfo.GetDirectories())
                        {
                            // Each subfolder is copied through the four-argument form, so
                            // pOverwrite applies only to the top folder.
                            RetVal = CopyFolder(FullDestinationName, FullSourceName, LoFolderInfo.Name, LoFolderInfo.Name);
                            if (RetVal != GigaTouchGlobal.RetCodes.Ok)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                RetVal = GigaTouchGlobal.RetCodes.FolderDoesNotExist;
            }

            return RetVal;
        }


        //****************************************************
        // funzione: CopyFolder
        //
        // scopo: COPIA IL FOLDER SPECIFICATO
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes CopyFolder(string pDestinationPath, string pSourcePath)
        {
            return CopyFolder(pDestinationPath, pSourcePath, false);
        }

        //****************************************************
        // funzione: CopyFolder
        //
        // scopo: COPIA IL FOLDER SPECIFICATO
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes CopyFolder(string pDestinationPath, string pSourcePath, bool pOverwrite)
        {
            string LsDestinationPath="" ;
            string LsDestinationName="";
            string LsSourcePath="";
            string LsSourceName="";
            GigaTouchGlobal.RetCodes RetVal=GigaTouchGlobal.RetCodes.Ok ;

            // Both arguments are full folder paths, and each is split into its parent and last
            // name. Example: D:\Bak\Proj from C:\Work\Proj copies into D:\Bak under the name Proj.
            // An empty argument returns Ok with nothing copied.
            if (pDestinationPath != "" && pSourcePath != "")
            {
                LsDestinationPath = GetFolderPath(pDestinationPath);
                LsDestinationName = GetFolderName(pDestinationPath);
                LsSourcePath = GetFolderPath(pSourcePath);
                LsSourceName = GetFolderName(pSourcePath);

                RetVal = CopyFolder(LsDestinationPath, LsSourcePath, LsDestinationName, LsSourceName, pOverwrite);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: MoveFile
        //
        // scopo: MUOVE IL FILE SPECIFICATO, RINOMINANDOLO
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes MoveFile(string pDestinationPath, string pSourcePath, string pFileName)
        {
            // Keeps the name and replaces a file of that name already at the destination.
            return MoveFile(pDestinationPath, pSourcePath, pFileName, pFileName, true);
        }

        //****************************************************
        // funzione: MoveFile
        //
        // scopo: MUOVE IL FILE SPECIFICATO, RINOMINANDOLO
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes MoveFile(string pDestinationPath, string pSourcePath, string pDestinationName, string pSourceName)
        {
            // Overwrite is on by default in this form.
            return MoveFile(pDestinationPath, pSourcePath, pDestinationName, pSourceName, true);
        }


        //****************************************************
        // funzione: MoveFile
        //
        // scopo: MUOVE IL FILE SPECIFICATO, RINOMINANDOLO
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes MoveFile(string pDestinationPath, string pSourcePath, string pDestinationName, string pSourceName, bool pOverwrite)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;


            if (System.IO.File.Exists(pSourcePath + @"\" + pSourceName))
            {
                // File.Move does not replace an existing file, so with pOverwrite an existing
                // destination is deleted and waited for first; if that delete fails, File.Move
                // throws and the catch turns the exception into a code.
                if (pOverwrite)
                {
                    if (FileExists(pDestinationPath+@"\"+pDestinationName))
                    {
                        DeleteFile(pDestinationPath+@"\"+pDestinationName);
                        WaitForDeletation(pDestinationPath+@"\"+pDestinationName);
                    }
                }

                try
                {
                    // A missing destination folder is created with the Everyone rule before the
                    // move.
                    if (!FolderExists(pDestinationPath))
                    {
                        RetVal = CreateFolder(pDestinationPath, false,true);
                    }
                    if (RetVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        System.IO.File.Move(pSourcePath + @"\" + pSourceName, pDestinationPath + @"\" + pDestinationName);
                    }
                }
                catch (System.Exception LoException)
                {
                    RetVal = GigaTouchGlobal.WriteException(LoException);
                }
            }
            else
            {
                RetVal = GigaTouchGlobal.RetCodes.FileDoesNotExist;
            }

            return RetVal;
        }


        //****************************************************
        // funzione: CopyFiles
        //
        // scopo: COPIA I FILES SPECIFICATI IN LIST OF STRING
        //
        //        La copia inizia dalla file List dalla prima directory del relativo 
        //        indice nella Destination List e poi, se set, (recursive) prosegue 
        //        nei sottoalberi di ogni folder nell'ordine con cui essi vengono restiutiti 
        //        dall'oggetto DirectoryInfo.SubDirectories
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes CopyFiles(System.Collections.Generic.List< System.Collections.Generic.List<string> > pSourceFiles, System.Collections.Generic.List<string> pDestinationPaths, bool pDeleteDestinationFolderIfExists)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;

            if (pSourceFiles != null && pDestinationPaths != null)
            {
                // The lists are paired by index and only the shorter length is walked:
                // pSourceFiles[i] holds the full source names for pDestinationPaths[i].
                for (int i = 0; i < pDestinationPaths.Count && i < pSourceFiles.Count; i++)
                {
                    // pDeleteDestinationFolderIfExists empties a destination by deleting and
                    // recreating it; otherwise an existing folder is reused as it is.
                    RetVal = CreateFolder(pDestinationPaths[i], pDeleteDestinationFolderIfExists);

                    if (RetVal == GigaTouchGlobal.RetCodes.Ok || RetVal == GigaTouchGlobal.RetCodes.FolderExists)
                    {
                        // A null file list leaves its destination folder created but empty.
                        if (pSourceFiles[i] != null)
                        {
                            for (int j = 0; j < pSourceFiles[i].Count; j++)
                            {
                                // Each file keeps its name and replaces an existing file with that
                                // name; the first failure stops both loops and is returned.
                                RetVal = CopyFile(pDestinationPaths[i], GetFilePath(pSourceFiles[i][j]), 
																									GetFileName_Ext(pSourceFiles[i][j]), 
																									GetFileName_Ext(pSourceFiles[i][j]), 
																									true );
                                if (RetVal != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    if (RetVal != GigaTouchGlobal.RetCodes.Ok)
                    {
                        break;
                    }
                }
            }

            return RetVal;
        }

        //****************************************************
        // funzione: MoveFolder
        //
        // scopo: COPIA DI UN PATH (il folder sorgente) IN UN ALTRO IL QUALE ASSUME IL NOME DELLO ORIGINALE E POSSIAMO FARE RENAME CON I METODI ADHOC.
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes MoveFolder(string pDestinationPath, string pSourcePath)
        {
            // Leaves any existing destination in place, so the move then fails.
            return MoveFolder(pDestinationPath, pSourcePath, false);
        }

        //****************************************************
        // funzione: MoveFolder
        //
        // scopo: COPIA DI UN PATH (il folder sorgente) IN UN ALTRO IL QUALE ASSUME IL NOME DELLO ORIGINALE E POSSIAMO FARE RENAME CON I METODI ADHOC.
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes MoveFolder(string pDestinationPath, string pSourcePath, bool pOverwrite)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;

            if (System.IO.Directory.Exists(pSourcePath))
            {
                // Directory.Move needs a destination that does not exist yet, so with pOverwrite
                // an existing one is deleted recursively first.
                if (pOverwrite)
                {
                    if (FolderExists(pDestinationPath))
                    {
                        DeleteFolder(pDestinationPath, true);
                        WaitForDeletation(pDestinationPath);
                    }
                }

                try
                {
                    // Only the parent is created, because Directory.Move must create the
                    // destination itself. Example: moving into D:\New\Proj creates D:\New if it is
                    // missing.
                    if (!FolderExists(GetFolderPath(pDestinationPath)))
                    {
                        RetVal = CreateFolder(GetFolderPath(pDestinationPath), false,true);
                    }
                    if (RetVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The source folder and all its content end up at pDestinationPath, under
                        // the last name given there.
                        System.IO.Directory.Move(pSourcePath, pDestinationPath);
                    }
                }
                catch (System.Exception LoException)
                {
                    RetVal = GigaTouchGlobal.WriteException(LoException);
                }
            }
            else
            {
                RetVal = GigaTouchGlobal.RetCodes.FolderDoesNotExist;
            }

            return RetVal;
        }

        //****************************************************
        // funzione: MergeFolderContent
        //
        // scopo: copia il contenuto del folder source nella destination
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes MergeFolderContent(string pDestinationPath, string pSourcePath, bool pOverwrite)
        {
            // Moves rather than copies.
            return MergeFolderContent(pDestinationPath, pSourcePath, pOverwrite, false);
        }

        //****************************************************
        // funzione: MergeFolderContent
        //
        // scopo: copia il contenuto del folder source nella destination
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes MergeFolderContent(string pDestinationPath, string pSourcePath, bool pOverwrite, bool pCopyInsteadOfMove)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            System.IO.DirectoryInfo[] FoldersArray = null;
            System.IO.FileInfo[] FilesArray = null;
            System.IO.DirectoryInfo diReference = null;

            try
            {
                // A missing source means there is nothing to merge and returns Ok.
                if (System.IO.Directory.Exists(pSourcePath))
                {
	                // With no destination, the whole source folder is copied or moved there in one
	                // call, without overwrite since nothing can clash.
	                if (!System.IO.Directory.Exists(pDestinationPath))
	                {
		                if (RetVal == GigaTouchGlobal.RetCodes.Ok)
		                {
                            if (pCopyInsteadOfMove)
                            {
                                RetVal = CopyFolder(pDestinationPath, pSourcePath, false);
                            }
                            else
                            {
                                RetVal = MoveFolder(pDestinationPath, pSourcePath, false);
                            }
		                }
	                }
	                else //caso Destination already exist
	                {
		                // With an existing destination, files go one at a time with pOverwrite,
		                // then each subfolder is merged into the destination subfolder of the same
		                // name through this method, so the two trees are combined level by level.
		                diReference = new DirectoryInfo(pSourcePath) ;
		                if (RetVal == GigaTouchGlobal.RetCodes.Ok)
		                {
			                FilesArray = diReference.GetFiles() ;
			                if (FilesArray != null)
			                {
				                for (int i = 0; i < FilesArray.Length; i++)
				                {
                                    if (pCopyInsteadOfMove)
					                {
                                        RetVal = CopyFile(pDestinationPath, System.IO.Path.GetDirectoryName(FilesArray[i].FullName), FilesArray[i].Name, FilesArray[i].Name, pOverwrite);
					                }
					                else
					                {
                                        // When moving, the source folder itself stays behind,
                                        // emptied of the files that moved; source subfolders with
                                        // no match in the destination are moved whole by the
                                        // recursive call.
                                        RetVal = MoveFile(pDestinationPath, System.IO.Path.GetDirectoryName(FilesArray[i].FullName), FilesArray[i].Name, FilesArray[i].Name, pOverwrite);
					                }
					                if (RetVal != GigaTouchGlobal.RetCodes.Ok)
					                {
						                break;
					                }
				                }
			                }
		                }

		                if (RetVal == GigaTouchGlobal.RetCodes.Ok)
		                {
			                FoldersArray = diReference.GetDirectories();
			                if (FoldersArray != null)
			                {
				                for (int i = 0; i < FoldersArray.Length; i++)
				                {
                                    // Example: merging C:\Src into C:\Dst sends C:\Src\Img to
                                    // C:\Dst\Img, which either receives the whole Img folder or
                                    // has its files merged in turn.
                                    RetVal = MergeFolderContent(pDestinationPath + @"\" + FoldersArray[i].Name, FoldersArray[i].FullName, pOverwrite, pCopyInsteadOfMove);
					                if (RetVal != GigaTouchGlobal.RetCodes.Ok)
					                {
						                break ;
					                }
				                }
			                }
		                }
	                }
                }
                else
                {
                    RetVal = GigaTouchGlobal.RetCodes.Ok;
                }
            }
            catch (System.Exception LoException)
            {
                RetVal = GigaTouchGlobal.WriteException(LoException);
            }


            return RetVal;
        }



        //****************************************************
        // funzione: MoveFolderContent
        //
        // scopo: COPIA DI UN PATH IN UN ALTRO IL QUALE ASSUME IL NOME DELLO ORIGINALE E POSSIAMO FARE RENAME CON I METODI ADHOC.
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes MoveFolderContent(string pDestinationPath, string pSourcePath)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            System.IO.DirectoryInfo[] FoldersArray = null;
            System.IO.FileInfo[] FilesArray = null;
            System.IO.DirectoryInfo diReference = null;

            if (System.IO.Directory.Exists(pSourcePath))
            {
                try
                {
                    // The destination is created with the Everyone rule if missing; an existing
                    // one is used as it is.
                    if (!FolderExists(pDestinationPath))
                    {
                        RetVal = CreateFolder(pDestinationPath, false, true);
                    }
                    if (RetVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The source folder itself is left in place, and it ends up empty when
                        // every move succeeds.
                        diReference = new DirectoryInfo(pSourcePath);
                        if (RetVal == GigaTouchGlobal.RetCodes.Ok)
                        {
                            FilesArray = diReference.GetFiles();
                            if (FilesArray != null)
                            {
                                for (int i = 0; i < FilesArray.Length; i++)
                                {
                                    // Each file keeps its name and replaces a destination file
                                    // with that name, because the three-argument MoveFile
                                    // overwrites.
                                    RetVal = MoveFile(pDestinationPath, System.IO.Path.GetDirectoryName(FilesArray[i].FullName), FilesArray[i].Name);
                                    if (RetVal != GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                        if (RetVal == GigaTouchGlobal.RetCodes.Ok)
                        {
                            FoldersArray = diReference.GetDirectories();
                            if (FoldersArray != null)
                            {
                                for (int i = 0; i < FoldersArray.Length; i++)
                                {
                                    // Subfolders move whole and without overwrite, so a subfolder
                                    // already present in the destination makes the move fail with
                                    // the code from WriteException, and the loop stops there.
                                    RetVal = MoveFolder(pDestinationPath + @"\" + FoldersArray[i].Name, FoldersArray[i].FullName);
                                    if (RetVal != GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        break;
                                    }
                                }
                            }
                        }

                    }
                }
                catch (System.Exception LoException)
                {
                    RetVal = GigaTouchGlobal.WriteException(LoException);
                }
            }
            else
            {
                    RetVal = GigaTouchGlobal.RetCodes.FolderDoesNotExist;
            }

            return RetVal;
        }


        //****************************************************
        // funzione: RenameFile
        //
        // scopo: RINOMINA IL FILE SPECIFICATO
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes RenameFile(string pPath, string pDestinationName, string pSourceName, bool pOverwrite)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;


            if (System.IO.File.Exists(pPath + @"\" + pSourceName))
            {
                try
                {
                    // With pOverwrite false, an existing target is left in place and File.Move
                    // throws. The catch returns the logged code. With pOverwrite true, a target
                    // that can't be deleted returns DeleteFile's code and nothing is moved.
                    if (System.IO.File.Exists(pPath + @"\" + pDestinationName))
                    {
                        if (pOverwrite)
                        {
                            RetVal = DeleteFile(pPath + @"\" + pDestinationName);
                            // Waiting for the old target to vanish lets File.Move below find the
                            // name free.
                            WaitForDeletation(pPath + @"\" + pDestinationName);
                        }
                    }

                    if (RetVal == GigaTouchGlobal.RetCodes.Ok)
                    {
                        System.IO.File.Move(pPath + @"\" + pSourceName, pPath + @"\" + pDestinationName);
                    }
                }
                catch (System.Exception LoException)
                {
                    RetVal = GigaTouchGlobal.WriteException(LoException);
                }
            }
            else
            {
                RetVal = GigaTouchGlobal.RetCodes.FileDoesNotExist;
            }

            return RetVal;
        }


        //****************************************************
        // funzione: RenameFolder
        //
        // scopo: RINOMINA LA FOLDER SPECIFICATO
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes RenameFolder(string pPath, string pDestinationName, string pSourceName, bool pOverwrite)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            string TemporaryFolder="";

            if (FolderExists(pPath + @"\" + pSourceName))
            {
                try
                {
                    // Names that differ only in case refer to the same folder on a
                    // case-insensitive file system, so they take two steps through a temporary
                    // name; every other rename builds the new folder and moves the content into
                    // it.
                    if (pDestinationName.ToUpper() != pSourceName.ToUpper())
                    {
                        // pOverwrite decides whether an existing folder with the new name is
                        // deleted and recreated or reused as the target.
                        RetVal = CreateFolder(pPath + @"\" + pDestinationName, pOverwrite, true);
                        if (RetVal == GigaTouchGlobal.RetCodes.Ok)
                        {
                            System.IO.DirectoryInfo diSource = new DirectoryInfo( pPath + @"\" + pSourceName) ;
                            System.IO.DirectoryInfo[] SubFolderInfo = diSource.GetDirectories();
                            System.IO.FileInfo[] SubFilesInfo = diSource.GetFiles();

                            foreach(System.IO.DirectoryInfo LoDir in SubFolderInfo)
                            {
                                // Subfolders move first, then files; MoveTo throws when an item
                                // with the same name already sits in a reused target, and the
                                // catch returns the code from WriteException.
                                LoDir.MoveTo(pPath + @"\" + pDestinationName + @"\" + LoDir.Name);
                            }
                            foreach(System.IO.FileInfo LoFile in SubFilesInfo)
                            {
                                LoFile.MoveTo(pPath + @"\" + pDestinationName + @"\" + LoFile.Name);
                            }
                            // The source, now emptied, is deleted without recursion, so anything
                            // still left in it makes the delete fail.
                            RetVal = DeleteFolder(pPath + @"\" + pSourceName, false);
                        }
                    }
                    else
                    {
                        do
                        {
                            // Temporary names are drawn until one is not taken by a folder in
                            // pPath.
                            TemporaryFolder = TemporaryFilesManager.TempFileName;
                        }
                        while (FolderExists(pPath.TrimEnd('\\') + @"\" + TemporaryFolder));

                        // Example: Photos to PHOTOS goes from Photos to the temporary name, then
                        // to PHOTOS, and each step takes the branch for differing names.
                        RetVal = RenameFolder(pPath, TemporaryFolder, pSourceName,pOverwrite);
                        if (RetVal == GigaTouchGlobal.RetCodes.Ok)
                        {
                            RetVal = RenameFolder(pPath, pDestinationName, TemporaryFolder, pOverwrite);
                        }
                    }

                }
                catch (System.Exception LoException)
                {
                    RetVal = GigaTouchGlobal.WriteException(LoException);
                }
            }
            else
            {
                RetVal = GigaTouchGlobal.RetCodes.FolderDoesNotExist;
            }

            return RetVal;
        }

        //****************************************************
        // funzione: GetFolderContent
        //
        // scopo: ritorna le liste di files e directory nella Directory indicata
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes GetFolderContent(string pPath, out System.IO.FileInfo[] pSubFiles, out System.IO.DirectoryInfo[] pSubFolders)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            System.IO.DirectoryInfo LoDirectoryInfo = null;

            // The outputs are set to null first, so they stay null on every path that fails.
            pSubFiles = null;
            pSubFolders = null;

            try
            {
                LoDirectoryInfo = new DirectoryInfo(pPath);
                // Both lists hold direct children only; a missing folder gives FolderDoesNotExist.
                if (LoDirectoryInfo.Exists)
                {
                    pSubFiles = LoDirectoryInfo.GetFiles();
                    pSubFolders = LoDirectoryInfo.GetDirectories();
                }
                else
                {
                    RetVal = GigaTouchGlobal.RetCodes.FolderDoesNotExist;
                }
            }
            catch (System.Exception LoException)
            {
                RetVal = GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: GetFolderContent
        //
        // scopo: ritorna la lista di files come fullnames nella Directory indicata
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes GetFolderContent(string pPath, out System.Collections.Generic.List<string> pSubFiles)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            System.IO.FileInfo[] LoSubFiles = null ;
            System.IO.DirectoryInfo[] LoSubFolders = null ;

            pSubFiles = null;

            try
            {
                // Reuses the array form, keeps full file names and drops the subfolders; pSubFiles
                // stays null on failure and is an empty list for an empty folder.
                RetVal = GetFolderContent(pPath, out LoSubFiles, out LoSubFolders);

                if (RetVal == GigaTouchGlobal.RetCodes.Ok && LoSubFiles != null)
                {
                    pSubFiles = new System.Collections.Generic.List<string>();
                    for (int i = 0; i < LoSubFiles.Length; i++)
                    {
                        pSubFiles.Add(LoSubFiles[i].FullName);
                    }
                }
            }
            catch (System.Exception LoException)
            {
                RetVal = GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: GetFolderContent
        //
        // scopo: ritorna la lista di files in un tipo particolare che contiene anche un bool.
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes GetFolderContent(string pPath, out StringBoolList pSubFiles)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            System.IO.FileInfo[] LoSubFiles = null;
            System.IO.DirectoryInfo[] LoSubFolders = null;

            pSubFiles = null;

            try
            {
                RetVal = GetFolderContent(pPath, out LoSubFiles, out LoSubFolders);

                if (RetVal == GigaTouchGlobal.RetCodes.Ok && LoSubFiles != null)
                {
                    pSubFiles = new StringBoolList();
                    for (int i = 0; i < LoSubFiles.Length; i++)
                    {
                        // Each full file name is paired with false.
                        pSubFiles.Add(new StringBool(LoSubFiles[i].FullName, false));
                    }
                }
            }
            catch (System.Exception LoException)
            {
                RetVal = GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: LoadFileSize
        //
        // scopo: INSERISCE NEI CAMPI PASSATI RISPETTIVAMENTE LA DIMENSIONE
        //        CON VALORI CORREZIONALI DI UN FILE
        //  
        //****************************************************
        public static GigaTouchGlobal.RetCodes LoadFileSize(string pFullFileName, out bool pFound, out long pBytesOnDisk, out decimal pSizeOnDisk, out string pSizeOnDiskUm)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            System.IO.FileInfo LoFileInfo = null;
            decimal LoDecimalSize = 0;

            // These defaults mean not found, zero bytes and the unit "B"; a missing file returns
            // them with Ok.
            pFound = false;
            pBytesOnDisk = 0;
            pSizeOnDisk = 0;
            pSizeOnDiskUm = "B";

            try
            {
                LoFileInfo = new FileInfo(pFullFileName) ;
                if (LoFileInfo.Exists)
                {
                    pFound = true;

                    pBytesOnDisk = LoFileInfo.Length;
                    LoDecimalSize = LoFileInfo.Length;
                    // Units step by 1024 and the division is done in decimal, so fractions are
                    // kept. Example: 1023 bytes gives 1023 B, 1536 gives 1.5 KB, 3145728 gives 3
                    // MB.
                    if (LoDecimalSize < 1024)
                    {
                        pSizeOnDisk = LoDecimalSize;
                        pSizeOnDiskUm = "B";
                    }
                    else if (LoDecimalSize < 1024 * 1024)
                    {
                        pSizeOnDisk = LoDecimalSize / 1024;
                        pSizeOnDiskUm = "KB";
                    }
                    else if (LoDecimalSize < 1024 * 1024 * 1024)
                    {
                        pSizeOnDisk = LoDecimalSize / 1024 / 1024;
                        pSizeOnDiskUm = "MB";
                    }
                     else
                    {
                        // Anything from 1024 MB upward is shown in GB, the largest unit used.
                        pSizeOnDisk = LoDecimalSize / 1024 / 1024 / 1024;
                        pSizeOnDiskUm = "GB";
                    }
                }
            }
            catch (System.Exception LoException)
            {
                RetVal = GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: GetParentFolderPath
        //
        // scopo: ritorna il path di un folder nonno
        //
        //****************************************************
        public static string GetParentFolderPath(string pDirectoryFullName, int pParentLevels)
        {
            string RetVal = "";

            try
            {
                // pParentLevels counts extra steps beyond the first: 0 gives the parent and 2 goes
                // three levels up. Example: C:\a\b\c\d with 2 goes to C:\a\b\c, then C:\a\b, then
                // C:\a.
                RetVal = GetFolderPath(pDirectoryFullName);

                if (pParentLevels > 0)
                {
                    pParentLevels -= 1;
                    RetVal = GetParentFolderPath(RetVal, pParentLevels);
                }
            }
            catch (System.Exception LoException)
            {
                GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: GetFolderPath
        //
        // scopo: ritorna il path di un folder o file 
        //
        //****************************************************
        public static string GetFolderPath(string pDirectoryFullName)
        {
            string RetVal = "";

            try
            {
                if (pDirectoryFullName != null && pDirectoryFullName.TrimEnd(' ') != "")
                {
                    // Off Windows, Path.GetDirectoryName splits at '/' only, while the program joins
                    // paths with '\': the last of either ends the parent ("/home/u\Repo\F" gives
                    // "/home/u\Repo"). A root keeps the answer of Path.GetDirectoryName.
                    if (Environment.OSVersion.Platform != PlatformID.Win32NT && pDirectoryFullName.LastIndexOfAny(new char[] { '\\', '/' }) > 0)
                    {
                        RetVal = pDirectoryFullName.Substring(0, pDirectoryFullName.LastIndexOfAny(new char[] { '\\', '/' }));
                    }
                    else
                    {
                        // On Windows, Path.GetDirectoryName returns null for a root such as C:\,
                        // which callers like GetFolderName check for.
                        RetVal = System.IO.Path.GetDirectoryName(pDirectoryFullName);
                    }
                }
            }
            catch (System.Exception LoException)
            {
                GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: GetFolderName
        //
        // scopo: ritorna la parte finale del nome della directory completo
        //
        //****************************************************
        public static string GetFolderName(string pDirectoryFullName)
        {
            string RetVal = "";
            string LsFolder = "" ;
            int LiEndIdx = -1;

            try
            {
                if (pDirectoryFullName != null && pDirectoryFullName != "")
                {
                    // The parent path can be null for a root, hence the check before trimming it.
                    if (GetFolderPath(pDirectoryFullName) != null)
                    {
                        LsFolder = GetFolderPath(pDirectoryFullName).TrimEnd('\\');
                    }
                    if (LsFolder != "")
                    {
                        // The name is whatever follows the parent plus one separator. Example:
                        // C:\Data has the parent C:\, trimmed to C:, so the name starts at index 3
                        // and is Data; C:\Repo\Data gives Data the same way.
                        RetVal = pDirectoryFullName.Substring(LsFolder.Length + (LsFolder == "" ? 0 : 1));
                    }
                    else
                    {
                        LiEndIdx = pDirectoryFullName.LastIndexOf('\\');
                        // With no usable parent, a string without backslashes is returned as it
                        // is.
                        if (LiEndIdx == -1)
                        {
                            RetVal = pDirectoryFullName;
                        }
                        else
                        {
                            RetVal = pDirectoryFullName.Substring(LiEndIdx);
                        }
                    }
                }
            }
            catch (System.Exception LoException)
            {
                GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: GetFolderNameWithParents
        //
        // scopo: ritorna la parte finale del nome della directory completo
        //
        //****************************************************
        public static string GetFolderNameWithParents(string pDirectoryFullName, int pLevels)
        {
            string RetVal = "";
            string LsDirectoryRooted = pDirectoryFullName;

            try
            {
                if (pDirectoryFullName != null)
                {
                    // Each pass moves the cut one level up and keeps the tail of the original path
                    // after it. Example: C:\a\b\c with 2 gives c on the first pass and b\c on the
                    // second; pLevels of 0 or less gives an empty string.
                    for (int LiIdx = 0; LiIdx < pLevels; LiIdx++)
                    {
                        if (pDirectoryFullName != "")
                        {
                            LsDirectoryRooted = GetFolderPath(LsDirectoryRooted).TrimEnd('\\');
                            RetVal = pDirectoryFullName.Substring(LsDirectoryRooted.Length + (LsDirectoryRooted == "" ? 0 : 1));
                        }
                    }
                }
            }
            catch (System.Exception LoException)
            {
                GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }



        //****************************************************
        // funzione: GetRootPath
        //
        // scopo: ritorna il path che, relativamente a quello indicato, punta alla radice dell'applicazione
        //
        //****************************************************
        public static string GetRootPath(string pDirectoryFullName)
        {
            string RetVal = "";
            int LiIdx = -1;

            try
            {
                if (pDirectoryFullName != null)
                {
                    // Paths of the form X:\_DA\ are cut after the first folder below _DA. Example:
                    // D:\_DA\Proj\Sub finds the backslash at index 11 and gives D:\_DA\Proj; with
                    // no backslash after that folder the result is empty.
                    if (pDirectoryFullName.ToUpper().Substring(1, 6) == @":\_DA\")
                    {
                        LiIdx = pDirectoryFullName.IndexOf('\\', 7);
                        if (LiIdx > 0)
                        {
                            RetVal = pDirectoryFullName.Remove(LiIdx);
                        }
                    }
                    else
                    {
                        // Any other path goes three levels up through GetParentFolderPath.
                        // Example: C:\App\Bin\Data\File gives C:\App.
                        RetVal = GetParentFolderPath(pDirectoryFullName, 2);
                    }
                }
            }
            catch (System.Exception LoException)
            {
                GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }


        //****************************************************
        // funzione: GetAbsolutePath
        //  
        // scopo: restituisce il path assoluto a cavallo del path relativo al sistema
        //  
        //****************************************************
        public static string GetAbsolutePath(string pFullPath, string pRelativePart)
        {
            string RetVal = "";

            try
            {
                RetVal = pFullPath.TrimEnd(new char[] { '\\' });
                pRelativePart = pRelativePart.TrimEnd(new char[] { '\\' }).TrimStart(new char[] { '\\' });
                // Removes pRelativePart from the end of the full path, with backslashes trimmed
                // from both, matching case exactly. Example: C:\Root\Sub\Leaf with \Sub\Leaf\
                // gives C:\Root. The suffix test uses the untrimmed pFullPath, so when it ends in
                // a backslash, or the part does not match, the trimmed full path comes back.
                if (pRelativePart != "" && pFullPath.EndsWith(pRelativePart))
                {
                    RetVal = RetVal.Substring(0, RetVal.Length - pRelativePart.Length);
                    RetVal = RetVal.TrimEnd(new char[] { '\\' });
                }

                
            }
            catch (System.Exception LoException)
            {
                GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: GetRelativePath
        //
        // scopo: ritorna il path che partendo dal parametro indicato punta al folder di riferimento del server
        //
        //****************************************************
        public static string GetRelativePath(string pDirectoryFullName)
        {
            string Result = "";
            string LsDirectoryRooted = "";
            string LsDirectoryRooted2 = pDirectoryFullName;
            // The last folder names of the temporary path and the repository path act as markers;
            // the result is the part of the path below whichever marker is met first going upward.
            string LsTempPath = GetFolderName(TemporaryFilesManager.TempPath.TrimEnd('\\'));
            string LsRepository = GetFolderName(PathManager.RepositoryPath);
            try
            {
                if (pDirectoryFullName != null)
                {
                    // A path that ends in a marker name has nothing below the marker and returns
                    // an empty string.
                    if (!pDirectoryFullName.EndsWith(LsTempPath) && !pDirectoryFullName.EndsWith(LsRepository))
                    {
                        do
                        {
                            if (pDirectoryFullName != "")
                            {
                                // Each pass climbs one level and takes the tail after the new cut.
                                // Example, with the repository marker Repo and the input
                                // C:\X\Repo\A\B: the tails are B, then A\B, then Repo\A\B, which
                                // starts with the marker, so the loop stops and A\B is returned.
                                LsDirectoryRooted2 = GetFolderPath(LsDirectoryRooted2).TrimEnd('\\');
                                LsDirectoryRooted = pDirectoryFullName.Substring(LsDirectoryRooted2.Length + (LsDirectoryRooted2 == "" ? 0 : 1));

                                if (pDirectoryFullName == "" || LsDirectoryRooted.StartsWith(LsTempPath) || LsDirectoryRooted.StartsWith(LsRepository))
                                {
                                    break;  //exit do
                                }
                                else
                                {
                                    Result = LsDirectoryRooted;
                                }
                            }
                        }
                        while (!Result.StartsWith(LsTempPath) && !Result.StartsWith(LsRepository));
                    }
                }
            }
            catch (System.Exception LoException)
            {
                GigaTouchGlobal.WriteException(LoException);
            }

            return Result;
        }

        //****************************************************
        // funzione: GetRelativePath
        //
        // scopo: ritorna il path che partendo dalla base indicata
        //
        //****************************************************
        public static string GetRelativePath(string pDirectoryFullName, string pBasePart)
        {
            string RetVal = "";

            try
            {
                // The base must be a case-insensitive prefix that is strictly shorter than the
                // path. The result starts one separator after the base, with or without a trailing
                // backslash on it. Example: C:\Base\a\b with C:\Base or C:\Base\ gives a\b.
                // Off Windows, Mono's GetDirectoryName gives '/' where other paths are joined
                // with '\': both are compared in the '\' form.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT && pDirectoryFullName != null && pBasePart != null)
                {
                    pDirectoryFullName = pDirectoryFullName.Replace('/', '\\');
                    pBasePart = pBasePart.Replace('/', '\\');
                }
                if (pDirectoryFullName != null && pBasePart != null && pDirectoryFullName != "" && pBasePart != "" && pDirectoryFullName.Length > pBasePart.Length && pDirectoryFullName.ToUpper().StartsWith(pBasePart.ToUpper()))
                {
                    RetVal = pDirectoryFullName.Substring(pBasePart.TrimEnd('\\').Length + 1);
                }
            }
            catch (System.Exception LoException)
            {
                GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: GetFilePath
        //
        // scopo: ritorna la directory che contiene un determinato file
        //
        //****************************************************
        public static string GetFilePath(string pFileFullName)
        {
            string RetVal = "";

            try
            {
                if (pFileFullName != null && pFileFullName != "")
                {
                    RetVal = System.IO.Path.GetDirectoryName(pFileFullName);
                }
                // On Windows, Path.GetDirectoryName returns backslashes even for '/' input, so a
                // path written only with '/' gets its own separator back. Example: a/b/c.txt gives
                // a/b.
                if (pFileFullName.Contains(@"/") && !pFileFullName.Contains(@"\"))
                {
                    RetVal = RetVal.Replace(@"\", @"/");
                }
            }
            catch (System.Exception LoException)
            {
                GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: GetFileName_Ext
        //
        // scopo: RITORNA IL NOME DEL FILE TOGLIENDO LA PARTE *******\nome.dat -> nome.dat
        //
        //****************************************************
        public static string GetFileName_Ext(string pFileFullName)
        {
            string RetVal = "";

            try
            {
                if (pFileFullName != null && pFileFullName != "")
                {
                    RetVal = System.IO.Path.GetFileName(pFileFullName);
                }
            }
            catch (System.Exception LoException)
            {
                GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: GetFileName_noExt
        //
        // scopo: RITORNA IL NOME SENZA ESTENSIONE
        //
        //****************************************************
        public static string GetFileName_noExt(string pFileFullName)
        {
            string RetVal = "";

            try
            {
                if (pFileFullName != null && pFileFullName != "")
                {
                    // Only the last extension is removed. Example: C:\p\photo.big.jpg gives
                    // photo.big; null or empty gives an empty string.
                    RetVal = System.IO.Path.GetFileNameWithoutExtension(pFileFullName);
                }
            }
            catch (System.Exception LoException)
            {
                GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: GetFileExtension
        //
        // scopo: RITORNA L'ESTENSIONE SENZA NOME
        //
        //****************************************************
        public static string GetFileExtension(string pFileFullName)
        {
            string RetVal = "";

            try
            {
                if (pFileFullName != null && pFileFullName != "")
                {
                    // The extension keeps its dot: photo.jpg gives .jpg, and a name without an
                    // extension gives an empty string.
                    RetVal = System.IO.Path.GetExtension(pFileFullName);
                }
            }
            catch (System.Exception LoException)
            {
                GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: GetUniqueFileName
        //
        // scopo: RITORNA UN NOME FILE (SENZA PATH) NON ANCORA PRESENTE NEL PATH INDICATO
        //
        //****************************************************
        public static string GetUniqueFileName(string pPath, string pName)
        {
            string LsFileName = GetFileName_noExt(pName);
            string LsFileExtension = GetFileExtension(pName);
            int LiIdx = 0;
            string LsSuffix="";

            // Suffixes are tried as none, then 0, 1, 2 and so on, placed before the extension.
            // Example: with a.txt and a0.txt present, the result is a1.txt. Only files count, so a
            // folder with the candidate name does not block it, and the result carries no path.
            while (FileExists(pPath.TrimEnd('\\')+@"\"+LsFileName + LsSuffix + LsFileExtension) )
            {
                LsSuffix = LiIdx.ToString();
                LiIdx++;
            }
            return LsFileName + LsSuffix + LsFileExtension;
        }

        //****************************************************
        // funzione: GetFileName_Num
        //
        // scopo: Restituisce il nome numerico del file
        //
        //****************************************************
        public static string GetFileName_Num(string pFileFullName)
        {
            string RetVal = "";
            char[] LcFileName = null;

            try
            {
                if (pFileFullName != null && pFileFullName != "")
                {
                    // Keeps every numeric character of the name without extension, wherever it
                    // stands; char.IsNumber also accepts numerals outside 0-9. Example:
                    // IMG_0042.jpg gives 0042, v2_b10.png gives 210, and a name without digits
                    // gives an empty string.
                    RetVal = System.IO.Path.GetFileNameWithoutExtension(pFileFullName);
                }
                if (RetVal != "")
                {
                    LcFileName = RetVal.ToCharArray();
                    RetVal = "";
                    for (int LiIdx = 0; LiIdx < LcFileName.Length; LiIdx++)
                    {
                        if (char.IsNumber(LcFileName[LiIdx]))
                        {
                            RetVal += LcFileName[LiIdx].ToString();
                        }
                    }
                }
            }
            catch (System.Exception LoException)
            {
                GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: ReplaceRootPath
        //
        // scopo: RESTITUISCE UNA PATH COMPLETA CON IL NUOVO ROOT PATH PASSATO
        //
        //  ATTENZIONE!! NON FUNZIONA CON PATH DI RETE !!
        //****************************************************
        public static string ReplaceRootPath(string pValue, string pRootPath)
        {
            string Result = ""; //result value

            //Variables
            string[] Parts = null;
            string[] NewParts = null;

            if (pValue != null && pRootPath != null)
            {
                Parts = pValue.Split('\\');
                NewParts = pRootPath.Split('\\');

                // Segments are matched by position: each segment of the root replaces the one at
                // the same index of pValue, and the rest of pValue is kept. Example:
                // C:\Old\Data\f.txt with D:\New gives D:\New\Data\f.txt. Root segments past the
                // length of pValue are dropped.
                for (int i = 0; i < Parts.Length; i++)
                {
                    if (NewParts.Length > i)
                    {
                        Result = Result + NewParts[i] + @"\";
                    }
                    else
                    {
                        Result = Result + Parts[i] + @"\";
                    }
                }
                // When pValue does not end in a backslash, the one added after the last segment is
                // removed.
                if (!pValue.EndsWith(@"\"))
                {
                    Result = Result.TrimEnd('\\');
                }
            }

            return Result;
        }

        //****************************************************
        // funzione: GetFileSize
        //
        // scopo: return file size
        //
        //****************************************************
        public static long GetFileSize(string pFullFileName)
        {
            System.IO.FileInfo LoFileInfo;
            long LiReturnValue = 0;

            try
            {
                LoFileInfo = new System.IO.FileInfo(pFullFileName);
                // Missing files and errors both give 0, the same value as an empty file.
                if (LoFileInfo.Exists)
                {
                    LiReturnValue = LoFileInfo.Length;
                }
            }
            catch (System.Exception LoException)
            {
                GigaTouchGlobal.WriteException(LoException);
            }

            return LiReturnValue;
        }


        //****************************************************
        // funzione: GetPictureSizes
        //
        // scopo: return picture width and height
        //
        //****************************************************
        public static void GetPictureSizes(string pFullFileName, out int pPicToEliminate_Width, out int pPicToEliminate_Height)
        {
            System.IO.FileInfo LoFileInfo;
            Image LoImage = null;
            pPicToEliminate_Width = 0;
            pPicToEliminate_Height = 0;

             try
            {
                LoFileInfo = new System.IO.FileInfo(pFullFileName);
                // Only existing files whose extension IsSupportedPictureFormat accepts are opened;
                // otherwise both outputs stay 0.
                if (LoFileInfo.Exists && GigaTouchGlobal.IsSupportedPictureFormat(LoFileInfo.Extension))
                {
                        // Backslashes become the platform's separator, so a path stored in the
                        // backslash form also opens outside Windows.
                        LoImage = Image.FromFile(pFullFileName.Replace('\\', Path.DirectorySeparatorChar));
                        if (LoImage != null)
                        {
                            pPicToEliminate_Width = LoImage.Width;
                            pPicToEliminate_Height = LoImage.Height;

                            // Image.FromFile keeps the file locked until the image is disposed, so
                            // the image is released right after the sizes are read.
                            LoImage.Dispose();
                            LoImage = null;
                        }
               }
            }
            catch (System.Exception LoException)
            {
                GigaTouchGlobal.WriteException(LoException);
            }
        }

        //****************************************************
        // funzione: RenameFolderContent
        //
        // scopo: rinomina tutti i files contenuti nel folder indicato
        //
        //****************************************************
        public static GigaTouchGlobal.RetCodes RenameFolderContent(string pPath)
        {
            GigaTouchGlobal.RetCodes RetVal = GigaTouchGlobal.RetCodes.Ok;
            System.IO.FileInfo[] LoFilesInfo = null;
            System.IO.DirectoryInfo LoDirInfo = null;
            string LsFile = "";

            try
            {
                // An empty path gives FolderDoesNotExist, the same as a missing folder.
                if (pPath != "")
                {
                    if (FolderExists(pPath))
                    {
                        LoDirInfo = new DirectoryInfo(pPath);
                        if (LoDirInfo.Exists)
                        {
                            LoFilesInfo = LoDirInfo.GetFiles();

                            if (LoFilesInfo != null)
                            {
                                for (int i = 0; i < LoFilesInfo.Length; i++)
                                {
                                    do
                                    {
                                        // Each file gets a fresh temporary name with its original
                                        // extension, drawn again until no file in the folder has
                                        // that name. Example: photo.JPG becomes the temporary name
                                        // followed by .JPG.
                                        LsFile = TemporaryFilesManager.TempFileName + "." + LoFilesInfo[i].Extension.TrimStart('.');
                                    }
                                    while (FileExists(pPath.TrimEnd('\\') + @"\" + LsFile));

                                    // Renames without overwrite; the first failure stops the loop,
                                    // and files handled before it keep their new names.
                                    RetVal = RenameFile(pPath, LsFile, LoFilesInfo[i].Name, false);
                                    if (RetVal != GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            RetVal = GigaTouchGlobal.RetCodes.FolderDoesNotExist;
                        }
                    }
                    else
                    {
                        RetVal = GigaTouchGlobal.RetCodes.FolderDoesNotExist;
                    }
                }
                else
                {
                    RetVal = GigaTouchGlobal.RetCodes.FolderDoesNotExist;
                }
            }
            catch (System.Exception LoException)
            {
                RetVal = GigaTouchGlobal.WriteException(LoException);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: RemoveDiskPath
        //
        // scopo: restituisce la stringa senza il disco
        //        il disco deve essere all'inizio della stringa
        //****************************************************
        public static string RemoveDiskPath(string pFileName)
        {
            string RetVal = "";

            if (pFileName != "")
            {
                RetVal = pFileName;
                // Each statement compares the first three characters, lowercased, with one drive
                // prefix from a:\ to y:\ and removes them when they match; otherwise those three
                // characters are put back lowercased. Example: C:\Data\x.txt gives Data\x.txt
                // after the c:\ step, then data\x.txt once the later steps lowercase its first
                // three characters.
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"a:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"b:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"c:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"d:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"e:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"f:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"g:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"h:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"i:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"j:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"k:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"l:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"m:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"n:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"o:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"p:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"q:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"r:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"s:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"t:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"u:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"v:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"w:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"x:\", "") + RetVal.Substring(3);
                RetVal = RetVal.Substring(0, 3).ToLower().Replace(@"y:\", "") + RetVal.Substring(3);
            }

            return RetVal;
        }

        //****************************************************
        // funzione: AddToFileName
        //
        // scopo: restituisce la stringa del filename con attaccato il suffix
        //        il fileName è solitamente *impostato su una path completa di nome file e ext*
        //****************************************************
        public static string AddToFileName(string pFileName, string pToAdd)
        {
            // The folder part of pFileName is dropped. Example: C:\p\photo.jpg with _s gives
            // photo_s.jpg.
            return GetFileName_noExt(pFileName) + pToAdd + GetFileExtension(pFileName);
        }
    }
}
