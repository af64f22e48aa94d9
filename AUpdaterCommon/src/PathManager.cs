/*
 * Builds the folder and file paths that the updater uses. Windows-style paths are joined with
 * backslashes under "application", and the Linux counterparts are joined with forward slashes
 * under "app". Per-user, machine-wide and local roots come from the special application-data
 * folders plus a name derived from AUpdaterGlobal.AUpdaterAppName. Two paths, ResourceFiles and
 * Repository, are cached in private static fields on first use, and every other path is rebuilt on
 * each access. Helpers convert Linux relative paths to Windows ones, strip a repository prefix and
 * format module names.
 */
using System;
using System.Linq;

namespace AUpdaterCommon
{
    public class PathManager
    {
        public const string DefaultPath_Modules = "Modules"; //Relative only
        public const string DefaultPath_Main = "application"; //Absolute
        public const string DefaultPath_Program = "program"; //Absolute (SafeNav package)
        public const string DefaultPath_Application = "application"; //Absolute
        public const string DefaultPath_Pictures = "Pictures";
        public const string DefaultPath_Animations = "Animations";
        public const string DefaultPath_SelectionPictures = "SelectionPictures";
        public const string DefaultPath_Settings = "Settings";
        public const string DefaultPath_SettingsLinux = "/app/app/Settings";
        public const string DefaultPath_Fonts = "Trolltech\\Qt-target-version\\lib\\fonts"; //SafeNav
        public const string DefaultPath_SimpleFonts = "fonts"; //SafeNavLite
        public const string DefaultPath_TsRoot = "TsRoot";
        public const string DefaultPath_Mnt = "Mnt";
        public const string DefaultPath_Include = "Include";
        public const string DefaultPath_SDRoot = "mnt/mmcblk0p1";
        public const string DefaultPath_SD1 = "SD1";
        public const string DefaultPath_SD2 = "SD2";
        public const string DefaultPath_MMIStructureLinux = @"/app/app/Settings";
        public const string DefaultPath_Playlists = "Playlists";

        public const string DefaultPath_Main_Linux = "app";
        public const string DefaultPath_Application_Linux = "app";
        public const string DefaultPath_Pictures_Linux = "Pictures_Linux";
        public const string DefaultPath_Animations_Linux = "Animations";

        public const string DefaultName_Module = "Module";

        public const string DefaultPath_PlaylistStandby = "Playlist1";
        public const string DefaultPath_PlaylistDisabled = "Playlist2";
        public const string DefaultPath_PlaylistRotation = "Playlist3";
        public const string DefaultPath_PlaylistDirect = "List4";

        public const string DefaultFile_SafeBox = "SafeBox";
        public const string DefaultFile_BinStructure = "BinStructure.xml";
        public const string DefaultFile_BinStructureEncrypted = "BinStruct.xml";
        public const string DefaultFile_MMIStructure = "MMIStructure.xml";

        private const string DefaultXml_MMIs = "MMIs.xml";
        private const string DefaultXml_RepositoryMap = "RepositoryMap.xml";

        public const string DefaultFolder_AutoImportedMMIs = "Auto-Imported MMIs from previous versions"; //USED

        private const string DefaultXml_PlaylistDisplayLayoutFile = "PlaylistDisplayLayoutFile.xml";

        private const string DefaultPath_ResourceFiles = "AUpdaterResources"; //USED
        private const string DefaultPath_Repository = "AUpdaterRepository"; //USED

        /// <summary>
        /// An empty string means "not computed yet". Once ResourceFiles or Repository has filled
        /// its field, the field is never reset, so later changes to the underlying roots are not
        /// picked up.
        /// </summary>
        private static string resourceFiles = "";
        private static string repository = "";

        //Relative only
        public static string Modules { get { return DefaultPath_Modules; } }

        //Absolute section
        public static string Main { get { return DefaultPath_Main; } }

        public static string Main_Linux { get { return DefaultPath_Main_Linux; } }

        /// <summary>
        /// Program and App both join "application" with "application", giving
        /// "application\application".
        /// </summary>
        public static string Program { get { return Main + @"\" + DefaultPath_Application; } }

        public static string App { get { return Main + @"\" + DefaultPath_Application; } }

        public static string App_Linux { get { return Main_Linux + @"/" + DefaultPath_Application_Linux; } }

        public static string Pictures { get { return App + @"\" + DefaultPath_Pictures; } }
        public static string Pictures_Linux { get { return App_Linux + @"/" + DefaultPath_Pictures_Linux; } }

        public static string SelectionPictures { get { return App + @"\" + DefaultPath_SelectionPictures; } }

        public static string Animations { get { return App + @"\" + DefaultPath_Animations; } }
        public static string Animations_Linux { get { return App_Linux + @"/" + DefaultPath_Animations_Linux; } }

        public static string Settings { get { return App + @"\" + DefaultPath_Settings; } }

        /// <summary>
        /// Fonts and SimpleFonts hang off Main rather than App, so Fonts is
        /// "application\Trolltech\Qt-target-version\lib\fonts".
        /// </summary>
        public static string Fonts { get { return Main + @"\" + DefaultPath_Fonts; } }

        public static string SimpleFonts { get { return Main + @"\" + DefaultPath_SimpleFonts; } }

        public static string TsRoot { get { return App + @"\" + DefaultPath_TsRoot; } }
        public static string Include { get { return Settings + @"\" + DefaultPath_Include; } }
        /// <summary>
        /// The SD suffix is appended with no separator, so this yields
        /// "application\application\PicturesSD1" rather than a subfolder of Pictures.
        /// </summary>
        public static string PicturesSD1 { get { return App + @"\" + DefaultPath_Pictures + DefaultPath_SD1; } }
        public static string SelectionPicturesSD1 { get { return App + @"\" + DefaultPath_SelectionPictures + DefaultPath_SD1; } }
        public static string AnimationsSD1 { get { return App + @"\" + DefaultPath_Animations + DefaultPath_SD1; } }
        public static string PicturesSD2 { get { return App + @"\" + DefaultPath_Pictures + DefaultPath_SD2; } }
        public static string SelectionPicturesSD2 { get { return App + @"\" + DefaultPath_SelectionPictures + DefaultPath_SD2; } }
        public static string AnimationsSD2 { get { return App + @"\" + DefaultPath_Animations + DefaultPath_SD2; } }

        public static string Playlist { get { return App + @"\" + DefaultPath_Playlists; } }
        public static string PlaylistStandby { get { return App + @"\" + DefaultPath_PlaylistStandby; } }
        public static string PlaylistDisabled { get { return App + @"\" + DefaultPath_PlaylistDisabled; } }
        public static string PlaylistRotation { get { return App + @"\" + DefaultPath_PlaylistRotation; } }
        public static string PlaylistDirect { get { return App + @"\" + DefaultPath_PlaylistDirect; } }

        public static string TsRootMnt
        {
            get
            {
                return TsRoot + @"\" + DefaultPath_Mnt;
            }
        }

        /// <summary>
        /// The MMI list lives in the per-user roaming folder. The repository map lives under the
        /// cached, machine-wide Repository folder.
        /// </summary>
        public static string MMIsFullName { get { return UserPath + @"\" + DefaultXml_MMIs; } }

        public static string RepositoryMapFullName { get { return Repository + @"\" + DefaultXml_RepositoryMap; } }

        public static string AutoImportedMMIsFolder { get { return DefaultFolder_AutoImportedMMIs; } }


        public static string ResourceFiles
        {
            get
            {
                if (resourceFiles == "")
                {
                    // TemporaryFilesManager.TempFileNameWithPath is read only on this first
                    // access, and the result is reused afterwards.
                    resourceFiles = TemporaryFilesManager.TempFileNameWithPath + @"\" + DefaultPath_ResourceFiles;
                }

                return resourceFiles;
            }
        }

        public static string Repository
        {
            get
            {
                if (repository == "")
                {
                    // Repository is built from CommonPath, so every user on the machine resolves
                    // the same repository folder.
                    repository = CommonPath + @"\" + DefaultPath_Repository;
                }
                return repository;
            }
        }

        public static string UserPath
        {
            get
            {
                // UserPath, CommonPath and LocalPath each use a different special folder with the
                // same trailing name, the result of SystemUtil.GetFileName_noExt on
                // AUpdaterAppName.
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + @"\" + SystemUtil.GetFileName_noExt(AUpdaterGlobal.AUpdaterAppName);
            }
        }

        public static string CommonPath
        {
            get
            {
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\" + SystemUtil.GetFileName_noExt(AUpdaterGlobal.AUpdaterAppName);
            }
        }

        public static string LocalPath
        {
            get
            {
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + @"\" + SystemUtil.GetFileName_noExt(AUpdaterGlobal.AUpdaterAppName);
            }
        }

        public static string ExecutionPath 
        {
            get
            {
                return AUpdaterGlobal.AUpdaterAppPath;
            }
        }
        public static string PlaylistDisplayLayoutFile
        {
            get
            {
                // Trailing backslashes are trimmed first, so the join never produces a doubled
                // separator.
                return LocalPath.TrimEnd(new char[] { '\\' }) + @"\" + DefaultXml_PlaylistDisplayLayoutFile;
            }
        }

        public static string MMIStructureLinux { get { return DefaultPath_MMIStructureLinux; } }

        /// <summary>
        /// The path is split on '/', each segment is mapped by LinuxToWindowsFolder, and the
        /// results are joined with '\'. For example, "mnt/mmcblk0p1/Pictures" becomes
        /// "application\application\Pictures". Null or empty input returns "".
        /// </summary>
        public static string LinuxToWindowsPath(string pLinuxPath)
        {
            //Ex.: app/app/Settings ==> application/application/Settings
            string tmpWindowsPath = "";
            string[] tmpArrayFolders = null;
            if ((pLinuxPath != null) && (pLinuxPath != ""))
            {
                tmpArrayFolders = pLinuxPath.Split(new char[] { '/' });
                if (tmpArrayFolders != null)
                {
                    for (int i = 0; i < tmpArrayFolders.Length; i++)
                    {
                        // No separator is added while the result is still empty. A leading empty
                        // segment, as in "/app/app/Settings", therefore adds nothing, and the
                        // leading slash is dropped to give "application\application\Settings".
                        if (tmpWindowsPath != "")
                        {
                            tmpWindowsPath += @"\";
                        }
                        tmpWindowsPath += LinuxToWindowsFolder(tmpArrayFolders[i]);
                    }
                }
            }

            // A trailing '/' leaves an empty last segment, which produces a trailing backslash,
            // and that backslash is removed here. For example, "app/" gives "application".
            if (tmpWindowsPath.EndsWith(@"\"))
            {
                tmpWindowsPath = tmpWindowsPath.TrimEnd(new char[] { '\\' });
            }

            return tmpWindowsPath;
        }

        public static string LinuxToWindowsFolder(string pLinuxFolder)
        {
            string tmpWindowsFolder = "";
            if ((pLinuxFolder != null) && (pLinuxFolder != ""))
            {
                // Only backslashes are trimmed from the segment's ends. Forward slashes never
                // reach this method from LinuxToWindowsPath, because the split has already removed
                // them.
                pLinuxFolder = pLinuxFolder.TrimStart(new char[] { '\\' });
                pLinuxFolder = pLinuxFolder.TrimEnd(new char[] { '\\' });
                // Matching is exact and case-sensitive. "app", "mnt" and "mmcblk0p1" all map to
                // "application", and every other segment, including "App", passes through
                // unchanged.
                switch (pLinuxFolder)
                {
                    case DefaultPath_Main_Linux:
                        tmpWindowsFolder = DefaultPath_Main;
                        break;
                    case "mnt":
                        tmpWindowsFolder = DefaultPath_Main;
                        break;
                    case "mmcblk0p1":
                        tmpWindowsFolder = DefaultPath_Main;
                        break;
                    default:
                        tmpWindowsFolder = pLinuxFolder;
                        break;
                }
            }

            return tmpWindowsFolder;
        }

        public static string RemoveRepositoryPath(string pTestedPath, string pRepositoryPath)
        {
            string tmpWithoutRepositoryPath = "";
            if (IsRepositoryPath(pTestedPath, pRepositoryPath))
            {
                // One extra character is skipped to drop the separator after the prefix. For
                // example, "C:\R\x\a.xml" with repository "C:\R" returns "x\a.xml". A path without
                // that prefix returns "".
                tmpWithoutRepositoryPath = pTestedPath.Substring(pRepositoryPath.Length + 1);
            }

            return tmpWithoutRepositoryPath;
        }

        public static bool IsRepositoryPath(string pTestedPath, string pRepositoryPath)
        {
            // This is a plain string-prefix test on the raw text, with no normalisation of case or
            // separators.
            return pTestedPath.StartsWith(pRepositoryPath);
        }

        public static string GetModuleName(int pModuleIndex)
        {
            // The index is zero-padded to at least two digits, so 3 gives "Module_03", 12 gives
            // "Module_12" and 123 gives "Module_123".
            return DefaultName_Module + "_" + (pModuleIndex).ToString("00");
        }
    }
}
