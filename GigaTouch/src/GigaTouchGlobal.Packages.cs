/*
 * Resolves the package a run works on, either from a dialog or from a given path. It then turns a
 * .bin package into an unpacked temporary folder, so the checks always read a folder. Other
 * helpers read versions and the machine type straight from a package's xml files, through
 * root-element attributes or by deserializing Global.xml, and fill in defaults when a file or
 * value is absent. The rest map database element states, repository rows and screen objects to
 * pictures and colours, list export formats by module subsets, and build exit-code help lines.
 * Call GetTargetPackageToWorkWith to validate first, then PrepareTargetPackageToWorkWith.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.Package;
using GigaTouch.XmlConversion;

namespace GigaTouch
{
    /// <summary>
    /// Package helpers: picking and preparing a package for the checks, reading versions from
    /// the package's xml files without opening the whole package, and the display of database
    /// element states.
    /// </summary>
    public static partial class GigaTouchGlobal
    {
        #region "Package to work with"
        /// <summary>
        /// Asks the user for the package to work with: a .bin file, or a folder when the format
        /// asked is ImportExportFormat.folder. The format found is given back in pFormat.
        /// </summary>
        public static RetCodes GetTargetPackageToWorkWith(out string pFullPackageName, ref ImportExportManager.ImportExportFormat pFormat)
        {
            RetCodes ret = RetCodes.Ok;
            // An out parameter must be assigned on every path. It therefore stays empty when the
            // user cancels or an exception occurs before the path is resolved.
            pFullPackageName = "";
            try
            {
                // Only the folder format opens the folder browser. Any other value, unknown
                // included, opens the file dialog limited to .bin files.
                if (pFormat == ImportExportManager.ImportExportFormat.folder)
                {
                    using (System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog())
                    {
                        // Cancelling either dialog gives OperationCancelled and skips the checks
                        // below entirely.
                        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) pFullPackageName = dlg.SelectedPath;
                        else ret = RetCodes.OperationCancelled;
                    }
                }
                else
                {
                    using (System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog())
                    {
                        dlg.Filter = "MMI (*.bin)|*.bin";
                        if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) pFullPackageName = dlg.FileName;
                        else ret = RetCodes.OperationCancelled;
                    }
                }
                if (ret == RetCodes.Ok)
                {
                    // The chosen path goes through the string overload, which checks existence and
                    // format again and replaces pFullPackageName with the full path. Passing the
                    // same variable in and out is sound because pSource is a by-value copy taken
                    // before that overload clears its out parameter. If pFormat was unknown, a
                    // picked .bin sets it to bin.
                    ret = GetTargetPackageToWorkWith(pFullPackageName, out pFullPackageName, ref pFormat);
                }
            }
            catch (Exception ex)
            {
                // Any exception, for example from showing a dialog, is turned into the return code
                // by WriteException.
                ret = WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Checks the package named on the command line: a folder gives format folder, a file
        /// gives the format of its extension. An unknown format asked (pFormat unknown) takes
        /// what was found; a known one must match.
        /// </summary>
        public static RetCodes GetTargetPackageToWorkWith(string pSource, out string pFullPackageName, ref ImportExportManager.ImportExportFormat pFormat)
        {
            RetCodes ret = RetCodes.Ok;
            ImportExportManager.ImportExportFormat found = ImportExportManager.ImportExportFormat.unknown;
            pFullPackageName = "";
            try
            {
                // The steps run in order: null becomes empty, outer whitespace is trimmed, then
                // surrounding double quotes are removed, and the result is made absolute against
                // the current directory. For example, a quoted "C:\Pkg\menu.bin" padded with
                // spaces becomes C:\Pkg\menu.bin. An empty or whitespace-only source makes
                // Path.GetFullPath throw, so the catch below returns WriteException's code.
                string source = Path.GetFullPath((pSource ?? "").Trim().Trim('"'));
                if (Directory.Exists(source))
                {
                    found = ImportExportManager.ImportExportFormat.folder;
                    // Trailing separators are dropped from folders, so C:\Pkg\ and C:\Pkg give the
                    // same name.
                    pFullPackageName = source.TrimEnd('\\', '/');
                }
                else if (File.Exists(source))
                {
                    // The extension without its dot, such as bin for menu.bin, is looked up as a
                    // format name.
                    found = ImportExportManager.GetFileFormatFromFormatName(SystemUtil.GetFileExtension(source).TrimStart('.'));
                    pFullPackageName = source;
                }
                else
                {
                    // If neither a folder nor a file exists, pFullPackageName stays empty and
                    // pFormat is left untouched.
                    ret = RetCodes.PathDoesNotExist;
                }
                if (ret == RetCodes.Ok)
                {
                    // Only folder and bin packages are accepted, even when the extension names
                    // another known format. pFullPackageName already holds the resolved path here,
                    // so callers must look at the return code and not at the name.
                    if (found != ImportExportManager.ImportExportFormat.folder && found != ImportExportManager.ImportExportFormat.bin)
                    {
                        ret = RetCodes.UnknownFileFormat;
                    }
                    else if (pFormat != ImportExportManager.ImportExportFormat.unknown && pFormat != found)
                    {
                        ret = RetCodes.UnknownFileFormat;
                    }
                    else
                    {
                        // pFormat is overwritten only on success.
                        pFormat = found;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Turns the package into a folder the checks can read: a folder is used as it is, a .bin
        /// is unpacked (all modules, media too) into a new temporary folder. The prepared path ends with a
        /// separator: the syntax checks take it as the folder, the logic check takes the folder
        /// holding it (Path.GetDirectoryName).
        /// </summary>
        public static RetCodes PrepareTargetPackageToWorkWith(string pFullPackageName, out string pPreparedPath, out ImportExportManager.ImportExportFormat pFormat)
        {
            RetCodes ret = RetCodes.Ok;
            string errorString = "";
            // Defaults for failure: the input path unchanged and without a separator added, and
            // format unknown.
            pPreparedPath = pFullPackageName;
            pFormat = ImportExportManager.ImportExportFormat.unknown;
            try
            {
                // An existing folder is used in place; nothing is copied.
                if (Directory.Exists(pFullPackageName))
                {
                    pFormat = ImportExportManager.ImportExportFormat.folder;
                }
                else if (File.Exists(pFullPackageName))
                {
                    // The temporary path is the temp folder, then GTAppName, an underscore and a
                    // 32-digit hyphen-free Guid, then the file name without extension. For
                    // example, menu.bin unpacks into a menu folder under that Guid folder. The
                    // fresh Guid keeps two preparations from ever sharing a folder.
                    string target = Path.Combine(Path.GetTempPath(), GTAppName + "_" + Guid.NewGuid().ToString("N"), SystemUtil.GetFileName_noExt(pFullPackageName));
                    ret = SystemUtil.CreateFolder(target, true);
                    if (ret == RetCodes.Ok)
                    {
                        // Everything is unpacked: all modules, sub-packages and both settings and
                        // media, so every check finds what it reads.
                        ret = PackUnpack.BinToFolder(pFullPackageName, target, ManagedModuleTypes.AllModules, new SubPackages(true), ManagedDataTypes.SettingsAndMedia, out errorString);
                    }
                    if (ret == RetCodes.Ok)
                    {
                        // The prepared path switches to the temporary folder only after a
                        // successful unpack. Nothing in this method removes that folder
                        // afterwards.
                        pPreparedPath = target;
                        pFormat = ImportExportManager.ImportExportFormat.folder;
                    }
                    else if (errorString != "")
                    {
                        // The unpack's error text is logged only when there is one. The failing
                        // code is returned either way.
                        WriteLog(errorString);
                    }
                }
                else
                {
                    ret = RetCodes.PathDoesNotExist;
                }
                if (ret == RetCodes.Ok)
                {
                    // The trim comes first so exactly one separator ends the path; both C:\Pkg and
                    // C:\Pkg\ become C:\Pkg\. With that separator, Path.GetDirectoryName gives
                    // back the folder itself, C:\Pkg, rather than its parent.
                    pPreparedPath = pPreparedPath.TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }
        #endregion

        #region "Versions read straight from the xml files"
        /// <summary>
        /// Reads Global.xml in pSettingsPath without opening the package (no checks), for the
        /// values the transfers and the packing need.
        /// </summary>
        public static RetCodes ForceGlobalsInfoRead(string pSettingsPath, out FlexibleVersion pMMIVersion, out string pMachineType, out FlexibleVersion pMachineVersion,
            out FlexibleVersion pApplicationVersion, out PlaylistManagementMode pPlaylistManagementMode, out string pMachineVersionLabel, out bool pHasMachineVersionLabel)
        {
            XmlGlobal_Body body = null;
            // Global.xml is deserialized whole. On any failure body stays null and the failing
            // code is kept for the return.
            RetCodes ret = ReadXmlBody<XmlGlobal_Body>(pSettingsPath, PathManager.DefaultXml_Global, out body);
            // Called even after a failed read, so every out value gets its default when body is
            // null.
            GlobalsInfoRead(body, out pMMIVersion, out pMachineType, out pMachineVersion, out pApplicationVersion, out pPlaylistManagementMode, out pMachineVersionLabel, out pHasMachineVersionLabel);
            return ret;
        }

        /// <summary>
        /// The same values as ForceGlobalsInfoRead, from a Global.xml already loaded.
        /// </summary>
        public static RetCodes GlobalsInfoRead(XmlGlobal pGlobal, out FlexibleVersion pMMIVersion, out string pMachineType, out FlexibleVersion pMachineVersion,
            out FlexibleVersion pApplicationVersion, out PlaylistManagementMode pPlaylistManagementMode, out string pMachineVersionLabel, out bool pHasMachineVersionLabel)
        {
            // A null XmlGlobal or a null Body both lead to the defaults.
            GlobalsInfoRead(pGlobal == null ? null : pGlobal.Body, out pMMIVersion, out pMachineType, out pMachineVersion, out pApplicationVersion, out pPlaylistManagementMode, out pMachineVersionLabel, out pHasMachineVersionLabel);
            // MMINotFound signals that the outputs are only the defaults.
            return (pGlobal == null || pGlobal.Body == null) ? RetCodes.MMINotFound : RetCodes.Ok;
        }

        private static void GlobalsInfoRead(XmlGlobal_Body pBody, out FlexibleVersion pMMIVersion, out string pMachineType, out FlexibleVersion pMachineVersion,
            out FlexibleVersion pApplicationVersion, out PlaylistManagementMode pPlaylistManagementMode, out string pMachineVersionLabel, out bool pHasMachineVersionLabel)
        {
            // Missing values: no versions, machine type "FF", classic playlists.
            pMMIVersion = null;
            pMachineType = "FF";
            pMachineVersion = null;
            pApplicationVersion = null;
            pPlaylistManagementMode = PlaylistManagementMode.Classic;
            pMachineVersionLabel = "";
            pHasMachineVersionLabel = false;
            if (pBody != null)
            {
                pMMIVersion = pBody.GetGlobals_Version("MMIStructureVersion");
                // The machine type is read only when the key is present; otherwise it stays at the
                // default.
                if (pBody.HasGlobals("MachineType")) pMachineType = pBody.GetGlobals_String("MachineType");
                pMachineVersion = pBody.GetGlobals_Version("MachineVersion");
                pApplicationVersion = pBody.GetGlobals_Version("Version");
                // PlaylistManagementMode is converted only when present; otherwise Classic
                // remains.
                if (pBody.HasGlobals("PlaylistManagementMode")) pPlaylistManagementMode = ConversionManager.PlaylistManagementModeFromString(pBody.GetGlobals_String("PlaylistManagementMode"));
                // MachineVersion is read twice, once as a version above and once here as raw text.
                // The flag records whether the key exists, and callers need it to tell an absent
                // label from an empty one.
                pHasMachineVersionLabel = pBody.HasGlobals("MachineVersion");
                pMachineVersionLabel = pBody.GetGlobals_String("MachineVersion");
            }
        }

        public static RetCodes ForceGlobalsVersionRead(string pSettingsPath, out FlexibleVersion pMMIVersion)
        {
            XmlGlobal_Body body = null;
            RetCodes ret = ReadXmlBody<XmlGlobal_Body>(pSettingsPath, PathManager.DefaultXml_Global, out body);
            // A lighter form of ForceGlobalsInfoRead for MMIStructureVersion alone. The version is
            // null whenever the body could not be read.
            pMMIVersion = (body != null) ? body.GetGlobals_Version("MMIStructureVersion") : null;
            return ret;
        }

        /// <summary>
        /// StructureVersion and MachineType (the block code) of Products.xml in pProductsPath.
        /// </summary>
        public static RetCodes ForceProductsInfoRead(string pProductsPath, out FlexibleVersion pVersion, out string pMachineType)
        {
            // A null folder becomes empty, so Path.Combine leaves just the file name.
            return ReadRootVersion(Path.Combine(pProductsPath ?? "", PathManager.DefaultXml_Products), out pVersion, out pMachineType);
        }

        public static RetCodes ForceProductsVersionRead(string pProductsPath, out FlexibleVersion pVersion)
        {
            string machineType;
            return ReadRootVersion(Path.Combine(pProductsPath ?? "", PathManager.DefaultXml_Products), out pVersion, out machineType);
        }

        public static RetCodes ForceCategoriesVersionRead(string pCategoriesPath, out FlexibleVersion pVersion)
        {
            string machineType;
            // Categories.xml and Promotions.xml are named by literals here, while products,
            // globals and languages use PathManager names.
            return ReadRootVersion(Path.Combine(pCategoriesPath ?? "", "Categories.xml"), out pVersion, out machineType);
        }

        public static RetCodes ForcePromotionsVersionRead(string pPromotionsPath, out FlexibleVersion pVersion)
        {
            string machineType;
            return ReadRootVersion(Path.Combine(pPromotionsPath ?? "", "Promotions.xml"), out pVersion, out machineType);
        }

        /// <summary>
        /// The planogram is a file (Planogram??.xml), not a folder.
        /// </summary>
        public static RetCodes ForcePlanogramsVersionRead(string pPlanogramFullName, out FlexibleVersion pVersion)
        {
            string machineType;
            // The name is passed through unchanged because the planogram is already a full file
            // name.
            return ReadRootVersion(pPlanogramFullName, out pVersion, out machineType);
        }

        public static RetCodes ForceLanguagesVersionRead(string pSettingsPath, out FlexibleVersion pVersion)
        {
            string machineType;
            return ReadRootVersion(Path.Combine(pSettingsPath ?? "", PathManager.DefaultXml_Languages), out pVersion, out machineType);
        }

        /// <summary>
        /// StructureVersion of the local products database, which is kept encrypted: it is
        /// decrypted to its temporary file, read and the temporary file removed.
        /// </summary>
        public static RetCodes ForceDatabaseGTVersionRead(out FlexibleVersion pVersion)
        {
            RetCodes ret = RetCodes.Ok;
            string machineType;
            pVersion = null;
            try
            {
                // The encrypted file is decrypted to a fixed temporary name that the read below
                // and the cleanup both use.
                ret = CryptographyManager.DecryptFile(PathManager.DatabaseGTEncryptedFullName, PathManager.TemporaryDatabaseGTFullName, CryptographyManager.BinStructureEncryptionKey);
                if (ret == RetCodes.Ok)
                {
                    ret = ReadRootVersion(PathManager.TemporaryDatabaseGTFullName, out pVersion, out machineType);
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            finally
            {
                // Runs on every path, including a failed decryption and an exception, so the
                // decrypted copy never outlives the call.
                SystemUtil.DeleteFile(PathManager.TemporaryDatabaseGTFullName);
            }
            return ret;
        }

        /// <summary>
        /// StructureVersion and MachineType attributes of the root element of an xml file.
        /// </summary>
        private static RetCodes ReadRootVersion(string pFullName, out FlexibleVersion pVersion, out string pMachineType)
        {
            RetCodes ret = RetCodes.Ok;
            pVersion = null;
            // Defaults for a missing attribute or a failed read: no version, machine type "FF".
            pMachineType = "FF";
            try
            {
                // The folder is checked before the file so the two return codes tell which one is
                // missing.
                if (!Directory.Exists(SystemUtil.GetFolderPath(pFullName)))
                {
                    ret = RetCodes.FolderDoesNotExist;
                }
                else if (!File.Exists(pFullName))
                {
                    ret = RetCodes.FileDoesNotExist;
                }
                else
                {
                    XmlDocument doc = new XmlDocument();
                    // XmlDocument loads and parses the whole file. Malformed xml throws and ends
                    // in the catch with the defaults kept.
                    doc.Load(pFullName);
                    XmlElement root = doc.DocumentElement;
                    if (root != null && root.HasAttribute("StructureVersion"))
                    {
                        pVersion = new FlexibleVersion(root.GetAttribute("StructureVersion"));
                    }
                    // Read independently of the version. A root with MachineType but no
                    // StructureVersion still returns its machine type alongside
                    // NoVersionAvailable.
                    if (root != null && root.HasAttribute("MachineType"))
                    {
                        pMachineType = root.GetAttribute("MachineType");
                    }
                    if (pVersion == null)
                    {
                        // A file that exists and parses but lacks StructureVersion is reported as
                        // having no version, not as Ok.
                        ret = RetCodes.NoVersionAvailable;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// The class constraint lets pBody start as null and stay null on every failure.
        /// </summary>
        private static RetCodes ReadXmlBody<T>(string pFolder, string pFileName, out T pBody) where T : class
        {
            RetCodes ret = RetCodes.Ok;
            pBody = null;
            try
            {
                string fullName = Path.Combine(pFolder ?? "", pFileName);
                // Directory.Exists returns false for a null or empty folder, which gives
                // FolderDoesNotExist.
                if (!Directory.Exists(pFolder))
                {
                    ret = RetCodes.FolderDoesNotExist;
                }
                else if (!File.Exists(fullName))
                {
                    ret = RetCodes.FileDoesNotExist;
                }
                else
                {
                    XmlSerializer ser = new XmlSerializer(typeof(T));
                    // The file is opened read-only and shared for reading. A writer holding the
                    // file open makes this throw, which ends in the catch.
                    using (FileStream file = new FileStream(fullName, FileMode.Open, FileAccess.Read))
                    {
                        // If deserialization throws, the assignment never happens and pBody stays
                        // null.
                        pBody = (T)ser.Deserialize(file);
                    }
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }
        #endregion

        #region "Database element states"
        /// <summary>
        /// The family of a detailed state: Error_Product_BadCode gives Error, and so on.
        /// </summary>
        public static DatabaseElementStatus GetGenericDatabaseElementStatus(DatabaseElementStatus pStatus)
        {
            // The family is found from the enum member's name, so a detailed state belongs to a
            // family only through its prefix; renaming it away from Error, Warning or Inactive
            // moves it. The generic values map to themselves. A value with no member name prints
            // as digits, matches no prefix and comes back unchanged, as does Available.
            string name = pStatus.ToString();
            if (name.StartsWith("Error")) return DatabaseElementStatus.Error;
            if (name.StartsWith("Warning")) return DatabaseElementStatus.Warning;
            if (name.StartsWith("Inactive")) return DatabaseElementStatus.Inactive;
            return pStatus;
        }

        public static Image GetDatabaseElementStatusPicture(DatabaseElementStatus pStatus)
        {
            // Inactive, and any other family not listed, shows the unknown picture.
            switch (GetGenericDatabaseElementStatus(pStatus))
            {
                case DatabaseElementStatus.Available: return Properties.Resources.ConnectionStatus_Ok;
                case DatabaseElementStatus.Warning: return Properties.Resources.ConnectionStatus_Warning;
                case DatabaseElementStatus.Error: return Properties.Resources.ConnectionStatus_Error;
                default: return Properties.Resources.ConnectionStatus_Unknown;
            }
        }

        public static Color GetDatabaseElementStatusBorderColor1(DatabaseElementStatus pStatus)
        {
            // Inactive and other unlisted families get the standard border.
            switch (GetGenericDatabaseElementStatus(pStatus))
            {
                case DatabaseElementStatus.Warning: return colorBorder1_Warning_Available;
                case DatabaseElementStatus.Error: return colorBack1_Error_Available;
                case DatabaseElementStatus.Available: return colorBorder1_Confirmed_Available;
                default: return colorBorder1_Standard_Available;
            }
        }

        public static Color GetDatabaseElementStatusBorderColor2(DatabaseElementStatus pStatus)
        {
            switch (GetGenericDatabaseElementStatus(pStatus))
            {
                case DatabaseElementStatus.Warning: return colorBorder2_Warning_Available;
                case DatabaseElementStatus.Error: return colorFore_Error_Available;
                case DatabaseElementStatus.Available: return colorBorder2_Confirmed_Available;
                default: return colorBorder2_Standard_Available;
            }
        }

        /// <summary>
        /// A bar filled in proportion of pCount on pMax (green, then orange over 80%, red when
        /// full).
        /// </summary>
        public static Image GetDatabaseFillPicture(int pCount, int pMax)
        {
            Bitmap bmp = new Bitmap(100, 16);
            // The ratio is clamped to 0..1, and a pMax of zero or below gives 0. For example, 45
            // of 50 gives 0.9, which is orange and 90 pixels wide. 40 of 50 gives exactly 0.8,
            // which stays green because the test is strict. 60 of 50 clamps to 1.0 and gives a
            // full red bar.
            double ratio = (pMax > 0) ? Math.Min(1.0, Math.Max(0.0, (double)pCount / pMax)) : 0.0;
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // The background is painted first, so the unfilled part of the bar shows the
                // standard back colour. A ratio of 0 fills zero pixels.
                g.Clear(colorBack1_Standard_Available);
                Color fill = (ratio >= 1.0) ? Color.Red : (ratio > 0.8 ? Color.Orange : Color.LimeGreen);
                using (SolidBrush b = new SolidBrush(fill))
                {
                    g.FillRectangle(b, 0, 0, (int)(bmp.Width * ratio), bmp.Height);
                }
                using (Pen p = new Pen(colorBorder2_Standard_Available))
                {
                    // The border is drawn at one less than the width and height because a
                    // one-pixel pen draws a rectangle one pixel larger than its size. That way
                    // 99x15 fits inside the 100x16 bitmap. Each call returns a new bitmap that the
                    // caller owns.
                    g.DrawRectangle(p, 0, 0, bmp.Width - 1, bmp.Height - 1);
                }
            }
            return bmp;
        }
        #endregion

        #region "Repository rows"
        public static Color GetRepositoryRowColor_Back1(FormOperation pStatus, bool pHighlighted, bool pActive)
        {
            // Priority is active, then being edited (any status other than None), then
            // highlighted, then the plain colour. An active row that is also being edited shows
            // the selected colour.
            if (pActive) return colorBack1_Standard_Selected;
            if (pStatus != FormOperation.None) return colorBack1_Edit_Available;
            if (pHighlighted) return colorBack1_Standard_Highlighted;
            return colorBack1_Standard_Available;
        }

        public static Color GetRepositoryRowColor_Back2(FormOperation pStatus, bool pHighlighted, bool pActive)
        {
            if (pActive) return colorBack2_Standard_Selected;
            if (pStatus != FormOperation.None) return colorBack2_Warning_Available;
            if (pHighlighted) return colorBack2_Standard_Highlighted;
            return colorBack2_Standard_Available;
        }

        public static Color GetRepositoryRowColor_Fore(FormOperation pStatus, bool pHighlighted, bool pActive)
        {
            // The fore colour ignores pStatus, so a row being edited keeps its standard text
            // colour unless it is active or highlighted.
            if (pActive) return colorFore_Standard_Selected;
            if (pHighlighted) return colorFore_Standard_Highlighted;
            return colorFore_Standard_Available;
        }
        #endregion


        #region "Export formats"
        /// <summary>
        /// How the machine takes packages. No value is named by the program yet: every machine
        /// is managed the same way.
        /// </summary>
        public enum MachinePackageManagementType
        {
        }

        public static MachinePackageManagementType GetMachinePackageManagementMode(string pMachineType, FlexibleVersion pMachineVersion, MMIModel pMMIModel)
        {
            // Every machine type, version and model gives the enum's zero value.
            return default(MachinePackageManagementType);
        }

        /// <summary>
        /// The formats a package can be exported to: every format whose modules the package
        /// has (an MMIPllDb package can give MMI, MMIPll, Pll, DB and itself).
        /// </summary>
        public static void ExportAvailableFormatsFromInputFormat(PackageFormat pFormat, MachinePackageManagementType pManagement, out List<PackageFormatInfo> pFormats)
        {
            PackageFormatInfo input = new PackageFormatInfo(pFormat);
            pFormats = new List<PackageFormatInfo>();
            // Enum.GetValues lists values in ascending numeric order, which becomes the order of
            // the returned list. pManagement is not read.
            foreach (PackageFormat f in Enum.GetValues(typeof(PackageFormat)))
            {
                if (f == PackageFormat.None) continue;
                PackageFormatInfo candidate = new PackageFormatInfo(f);
                // A candidate is kept when each module it needs is also in the input and it needs
                // at least one module. For example, a Db-only input yields only the formats whose
                // single module is Db.
                if ((!candidate.MMIModule || input.MMIModule) && (!candidate.PllModule || input.PllModule) && (!candidate.StpModule || input.StpModule) &&
                    (!candidate.DbModule || input.DbModule) && (!candidate.PlanModule || input.PlanModule) && (!candidate.FwModule || input.FwModule) &&
                    (candidate.MMIModule || candidate.PllModule || candidate.StpModule || candidate.DbModule || candidate.PlanModule || candidate.FwModule))
                {
                    pFormats.Add(candidate);
                }
            }
        }

        public static bool MoreThanOneExportFormatAvailable(PackageFormat pFormat, MachinePackageManagementType pManagement)
        {
            List<PackageFormatInfo> formats;
            ExportAvailableFormatsFromInputFormat(pFormat, pManagement, out formats);
            // The input format lists itself when it has a module, so this is true only when there
            // is at least a second choice.
            return formats.Count > 1;
        }
        #endregion

        #region "Command-line help: exit codes"
        public static string ApplicationResult_Ok { get { return ApplicationResultLine(ApplicationResult.Ok); } }
        public static string ApplicationResult_Exception { get { return ApplicationResultLine(ApplicationResult.Exception); } }
        public static string ApplicationResult_InitializationProblems { get { return ApplicationResultLine(ApplicationResult.InitializationProblems); } }
        public static string ApplicationResult_BadParams { get { return ApplicationResultLine(ApplicationResult.BadParams); } }
        public static string ApplicationResult_FailSyntax { get { return ApplicationResultLine(ApplicationResult.FailSyntax); } }
        public static string ApplicationResult_FailLogic { get { return ApplicationResultLine(ApplicationResult.FailLogic); } }
        public static string ApplicationResult_FailDestinationExists { get { return ApplicationResultLine(ApplicationResult.FailDestinationExists); } }
        public static string ApplicationResult_FailExportingMessages { get { return ApplicationResultLine(ApplicationResult.FailExportingMessages); } }
        public static string ApplicationResult_FailInvalidProject { get { return ApplicationResultLine(ApplicationResult.FailInvalidProject); } }
        public static string ApplicationResult_FailInvalidMenu { get { return ApplicationResultLine(ApplicationResult.FailInvalidMenu); } }
        public static string ApplicationResult_FailInvalidMMI { get { return ApplicationResultLine(ApplicationResult.FailInvalidMMI); } }
        public static string ApplicationResult_FailInvalidLanguage { get { return ApplicationResultLine(ApplicationResult.FailInvalidLanguage); } }
        public static string ApplicationResult_FailMenuParsing { get { return ApplicationResultLine(ApplicationResult.FailMenuParsing); } }
        public static string ApplicationResult_FailFlowchartCreation { get { return ApplicationResultLine(ApplicationResult.FailFlowchartCreation); } }
        public static string Applicationresult_GlobalsNotFound { get { return ApplicationResultLine(ApplicationResult.GlobalsNotFound); } }
        public static string Applicationresult_PictureNotFound { get { return ApplicationResultLine(ApplicationResult.PictureNotFound); } }
        public static string Applicationresult_PicturePathNotFound { get { return ApplicationResultLine(ApplicationResult.PicturePathNotFound); } }

        /// <summary>
        /// "3 = Bad parameters": the exit code and its text, for the help.
        /// </summary>
        private static string ApplicationResultLine(ApplicationResult pResult)
        {
            // The cast gives the enum's numeric value, and its text follows after " = ".
            return ((int)pResult).ToString() + " = " + ApplicationResultToString(pResult);
        }
        #endregion


        #region "Screen objects"
        /// <summary>
        /// Part of a menu node loaded last (ProjectMenuItem). No value is named by the program yet.
        /// </summary>
        public enum MenuNodePart
        {
        }

        /// <summary>
        /// Icon of the kind of object selected in the screen editor (a blank placeholder for the
        /// kinds with no icon).
        /// </summary>
        public static Image GetSelectedObjectImage(PreviewableScreenObject pType)
        {
            switch (pType)
            {
                case PreviewableScreenObject.ScreenBackground: return Icon_objBackground;
                case PreviewableScreenObject.AnimationBox: return Icon_objAnimationBox;
                case PreviewableScreenObject.Button: return Icon_objButton;
                case PreviewableScreenObject.DateTime: return Icon_objDateTime;
                case PreviewableScreenObject.InputBox: return Icon_objInputBox;
                case PreviewableScreenObject.Label:
                // LabelChar falls through to the Label case and shows the same icon.
                case PreviewableScreenObject.LabelChar: return Icon_objLabel;
                case PreviewableScreenObject.PictureBox: return Icon_objPictureBox;
                case PreviewableScreenObject.ProgressBar: return Icon_objProgressbar;
                case PreviewableScreenObject.SelectionButton: return Icon_objSelection;
                case PreviewableScreenObject.Slider: return Icon_objSlider;
                // Any other type gets a placeholder keyed "obj" plus the enum name. These keys
                // share the cache with the Icon_ properties, so a name that forms an existing key
                // gets that same bitmap, and a value with no member name gives a key with digits.
                default: return PlaceholderIcon("obj" + pType.ToString());
            }
        }

        /// <summary>
        /// The object under the mouse shows the same icon as a selected one.
        /// </summary>
        public static Image GetHoverObjectImage(PreviewableScreenObject pType)
        {
            // Returns the very same instance as the selected icon, cached or resource-backed
            // alike.
            return GetSelectedObjectImage(pType);
        }

        /// <summary>
        /// Screen size written in the MMI description as WIDTHxHEIGHT ("... 800x480 ..."); 0
        /// when the description has none.
        /// </summary>
        public static int GetScreenWidth(string pDescription)
        {
            // The first WIDTHxHEIGHT pair anywhere in the text is used. An x or X may be
            // surrounded by spaces, so "Panel 1024 X 600" gives 1024. A digit run too long for an
            // int makes Int32.Parse throw OverflowException to the caller.
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(pDescription ?? "", @"(\d+)\s*[xX]\s*(\d+)");
            return m.Success ? Int32.Parse(m.Groups[1].Value) : 0;
        }

        public static int GetScreenHeight(string pDescription)
        {
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(pDescription ?? "", @"(\d+)\s*[xX]\s*(\d+)");
            // Uses the same pattern and first match as the width, so width and height always come
            // from one pair; for example, 800x480 gives 480 here.
            return m.Success ? Int32.Parse(m.Groups[2].Value) : 0;
        }
        #endregion

        #region "Modules"
        /// <summary>
        /// Modules holding media (pictures, animations, selection pictures, fonts, playlists, and
        /// the database's product, category and promotion pictures, which the database's save
        /// keeps in the repository's tree).
        /// </summary>
        public static bool IsMediaModule(VallaNex.ModuleType pType, VallaNexEnums.MMIModuleSubtype pSubType)
        {
            // Only the subtype decides the result; pType is not read. The listed archive and
            // picture subtypes return true, and every other subtype returns false.
            switch (pSubType)
            {
                case VallaNexEnums.MMIModuleSubtype.AnimationsArchive:
                case VallaNexEnums.MMIModuleSubtype.PicturesArchive:
                case VallaNexEnums.MMIModuleSubtype.SelectionsArchive:
                case VallaNexEnums.MMIModuleSubtype.FontsArchive:
                case VallaNexEnums.MMIModuleSubtype.StartupPictures:
                case VallaNexEnums.MMIModuleSubtype.PlaylistArchive:
                case VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive:
                case VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive:
                case VallaNexEnums.MMIModuleSubtype.CategoriesArchive:
                case VallaNexEnums.MMIModuleSubtype.PromotionsArchive:
                    return true;
                default:
                    return false;
            }
        }
        #endregion
    }
}
