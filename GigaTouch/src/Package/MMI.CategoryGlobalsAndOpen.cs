/*
 * Tracks where an MMI package lives, reads its button settings from the globals, and loads and
 * checks its XML parts, which are kept in wrapper fields of this partial class. SetPaths turns a
 * chosen folder into a repository path and an unpacked path. IsValidVersion, IsValidStructure,
 * Open and IsValidSyntax each set the shared status field to an in-progress value on entry and to
 * the matching done value when their own success test passes. Open fills the XML wrapper fields.
 * IsValidSyntax checks only wrappers whose Status is Opened, so it depends on those wrappers
 * having been loaded first. The category and promo button properties read the globals on demand
 * and cache the list-valued ones in backing fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;
using System.Xml;
using System.Text;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        #region Attributi privati

        /// <summary>
        /// Progress marker shared by the check and open methods below. Because the done value is
        /// set only on success, a failed step leaves the in-progress value behind, for example
        /// CheckingStructure after an exception in IsValidStructure.
        /// </summary>
        private GigaTouchGlobal.XmlStatus						status = GigaTouchGlobal.XmlStatus.Closed;

        /// <summary>
        /// Folder of the MMI as chosen or resolved by SetPaths. It equals unpackedPath whenever the
        /// MMI is used in place rather than taken from the repository.
        /// </summary>
        private string										repositoryPath = "";
        /// <summary>
        /// Folder holding the unpacked files of the same MMI. SetPaths puts it under the temporary
        /// root for repository paths and makes it equal to repositoryPath otherwise.
        /// </summary>
        private string										unpackedPath = "";

        private int											currentLanguageId = -1; // -1 significa non inizializzato

        private int										    panelHeight = -1; // -1 significa non inizializzato
        private int											panelWidth = -1; // -1 significa non inizializzato

        private int											screenHeight = -1; // -1 significa non inizializzato
        private int											screenWidth = -1; // -1 significa non inizializzato

        #endregion Attributi Privati

        #region Proprietà

        /// <summary>
        /// Read once from the globals list CategoryButtonIds and cached. Assigning null makes the
        /// next get read the globals again. Any other assignment replaces the cached list without
        /// writing it back through SetGlobals.
        /// </summary>
        public List<int> CategoryButtonIds
        {
            get
            {
                if (categoryButtonIds == null)
                {
                    categoryButtonIds = GetGlobals_ListInt("CategoryButtonIds");
                }
                return categoryButtonIds;
            }
            set
            {
                categoryButtonIds = value;
            }
        }

        /// <summary>
        /// Enabled flags for the category buttons, cached the same way as CategoryButtonIds from
        /// the globals entry CategoryButtonEnabled.
        /// </summary>
        public List<bool> CategoryButtonEnabled
        {
            get
            {
                if (categoryButtonEnabled == null)
                {
                    categoryButtonEnabled = GetGlobals_ListBool("CategoryButtonEnabled");
                }
                return categoryButtonEnabled;
            }
            set
            {
                categoryButtonEnabled = value;
            }
        }

        /// <summary>
        /// Per-button picture offsets, read lazily from CategoryButtonPictureOffset and kept until
        /// the setter assigns null.
        /// </summary>
        public List<int> CategoryButtonPictureOffset
        {
            get
            {
                if (categoryButtonPictureOffset == null)
                {
                    categoryButtonPictureOffset = GetGlobals_ListInt("CategoryButtonPictureOffset");
                }
                return categoryButtonPictureOffset;
            }
            set
            {
                categoryButtonPictureOffset = value;
            }
        }

        /// <summary>
        /// Not cached: every get calls GetGlobals_Int again, so a change in the globals shows up on
        /// the next read.
        /// </summary>
        public int CategoryButtonPictureSetMin
        {
            get
            {
                return GetGlobals_Int("CategoryButtonPictureSetMin");
            }
        }

        /// <summary>
        /// Uncached integer read on each access from the globals entry of the same name.
        /// </summary>
        public int CategoryButtonPictureSetMinDisabili
        {
            get
            {
                return GetGlobals_Int("CategoryButtonPictureSetMinDisabili");
            }
        }

        /// <summary>
        /// Uncached like the other integer settings; only the list-valued settings keep a copy in a
        /// field.
        /// </summary>
        public int CategoryButtonPictureSetLength
        {
            get
            {
                return GetGlobals_Int("CategoryButtonPictureSetLength");
            }
        }

        /// <summary>
        /// Brand offsets per category button, read from the globals on first use and cached like
        /// the picture offsets.
        /// </summary>
        public List<int> CategoryButtonBrandOffset
        {
            get
            {
                if (categoryButtonBrandOffset == null)
                {
                    categoryButtonBrandOffset = GetGlobals_ListInt("CategoryButtonBrandOffset");
                }
                return categoryButtonBrandOffset;
            }
            set
            {
                categoryButtonBrandOffset = value;
            }
        }

        /// <summary>
        /// Read from the globals on every access.
        /// </summary>
        public int CategoryButtonBrandSetMin
        {
            get
            {
                return GetGlobals_Int("CategoryButtonBrandSetMin");
            }
        }

        public int CategoryButtonBrandSetLength
        {
            get
            {
                return GetGlobals_Int("CategoryButtonBrandSetLength");
            }
        }

        /// <summary>
        /// Label offsets per category button, loaded lazily and cached until the setter assigns
        /// null.
        /// </summary>
        public List<int> CategoryButtonLabelOffset
        {
            get
            {
                if (categoryButtonLabelOffset == null)
                {
                    categoryButtonLabelOffset = GetGlobals_ListInt("CategoryButtonLabelOffset");
                }
                return categoryButtonLabelOffset;
            }
            set
            {
                categoryButtonLabelOffset = value;
            }
        }

        /// <summary>
        /// Uncached integer from the globals entry CategoryButtonLabelSetMin.
        /// </summary>
        public int CategoryButtonLabelSetMin
        {
            get
            {
                return GetGlobals_Int("CategoryButtonLabelSetMin");
            }
        }

        public int CategoryButtonLabelSetLength
        {
            get
            {
                return GetGlobals_Int("CategoryButtonLabelSetLength");
            }
        }

        /// <summary>
        /// The promo properties map to globals keys with the Promo prefix, for example
        /// PromoButtonNum here, not keys starting with BatteryPromo.
        /// </summary>
        public int BatteryPromoButtonNum
        {
            get
            {
                return GetGlobals_Int("PromoButtonNum");
            }
        }

        /// <summary>
        /// Promo button ids from PromoButtonIds, cached in the backing field until the setter
        /// assigns null.
        /// </summary>
        public List<int> BatteryPromoButtonIds
        {
            get
            {
                if (batteryPromoButtonIds == null)
                {
                    batteryPromoButtonIds = GetGlobals_ListInt("PromoButtonIds");
                }
                return batteryPromoButtonIds;
            }
            set
            {
                batteryPromoButtonIds = value;
            }
        }

        /// <summary>
        /// Promo enabled flags from PromoButtonEnabled. BatteryPromoButtonEnabledNum counts this
        /// list.
        /// </summary>
        public List<bool> BatteryPromoButtonEnabled
        {
            get
            {
                if (batteryPromoButtonEnabled == null)
                {
                    batteryPromoButtonEnabled = GetGlobals_ListBool("PromoButtonEnabled");
                }
                return batteryPromoButtonEnabled;
            }
            set
            {
                batteryPromoButtonEnabled = value;
            }
        }

        /// <summary>
        /// Counts the true entries of the promo enabled flags. For example, [true, false, true]
        /// gives 2, and a null list gives 0.
        /// </summary>
        public byte BatteryPromoButtonEnabledNum
        {
            get
            {
                // The counter is a byte, so the result stays within 0 to 255. Past 255 it wraps
                // back to 0 in the default unchecked context.
                byte numEnabled = 0;
                // Reading the property rather than the field triggers the lazy load, so the loop
                // can then use the filled field directly.
                if (BatteryPromoButtonEnabled != null)
                {
                    for (int i = 0; i < batteryPromoButtonEnabled.Count; i++)
                    {
                        if (batteryPromoButtonEnabled[i])
                        {
                            numEnabled++;
                        }
                    }
                }
                return numEnabled;
            }
        }

        /// <summary>
        /// Picture offsets per promo button, lazily read from PromoButtonPictureOffset.
        /// </summary>
        public List<int> BatteryPromoButtonPictureOffset
        {
            get
            {
                if (batteryPromoButtonPictureOffset == null)
                {
                    batteryPromoButtonPictureOffset = GetGlobals_ListInt("PromoButtonPictureOffset");
                }
                return batteryPromoButtonPictureOffset;
            }
            set
            {
                batteryPromoButtonPictureOffset = value;
            }
        }

        /// <summary>
        /// Read from the globals on every access, like the category counterparts.
        /// </summary>
        public int BatteryPromoButtonPictureSetMin
        {
            get
            {
                return GetGlobals_Int("PromoButtonPictureSetMin");
            }
        }

        /// <summary>
        /// Uncached integer from the globals entry PromoButtonPictureSetMinDisabili.
        /// </summary>
        public int BatteryPromoButtonPictureSetMinDisabili
        {
            get
            {
                return GetGlobals_Int("PromoButtonPictureSetMinDisabili");
            }
        }

        /// <summary>
        /// Uncached integer from the globals entry PromoButtonPictureSetLength.
        /// </summary>
        public int BatteryPromoButtonPictureSetLength
        {
            get
            {
                return GetGlobals_Int("PromoButtonPictureSetLength");
            }
        }

        /// <summary>
        /// Label offsets per promo button, cached after the first read of PromoButtonLabelOffset.
        /// </summary>
        public List<int> BatteryPromoButtonLabelOffset
        {
            get
            {
                if (batteryPromoButtonLabelOffset == null)
                {
                    batteryPromoButtonLabelOffset = GetGlobals_ListInt("PromoButtonLabelOffset");
                }
                return batteryPromoButtonLabelOffset;
            }
            set
            {
                batteryPromoButtonLabelOffset = value;
            }
        }

        /// <summary>
        /// Uncached integer from PromoButtonLabelSetMin.
        /// </summary>
        public int BatteryPromoButtonLabelSetMin
        {
            get
            {
                return GetGlobals_Int("PromoButtonLabelSetMin");
            }
        }

        public int BatteryPromoButtonLabelSetLength
        {
            get
            {
                return GetGlobals_Int("PromoButtonLabelSetLength");
            }
        }

        /// <summary>
        /// Read from and written to the globals on every access. Unlike the list properties there
        /// is no cached copy, and the setter writes through SetGlobals.
        /// </summary>
        public int MenuNodeDescriptionOffset
        {
            get
            {
                return GetGlobals_Int("MenuNodeDescriptionOffset");
            }
            set
            {
                SetGlobals("MenuNodeDescriptionOffset", value);
            }
        }

        /// <summary>
        /// Returns the mmiFonts field as it is; this getter never loads fonts.
        /// </summary>
        public PrivateFontCollection MMIFonts
        {
            get
            {
                return mmiFonts;
            }
        }

        // Typed object, like its field: a WPF type in its signature would stop Load, which
        // reads it, from compiling where WPF is missing (Mono).
        public object EmptyPreview
        {
            get
            {
                // Loaded once from NotAvailable.png in the resource files folder via the shared
                // image manager, then reused on later calls.
                if (emptyPreview == null)
                {
                    emptyPreview = GTGlobal.ImageManager.GetBitmapSourceFromFullName(GTGlobal.PathManager.ResourceFilesPath + "\\NotAvailable.png");
                }
                return emptyPreview;
            }
        }

        #endregion Proprietà


        /// <summary>
        /// Only records the two paths; no XML is read until Open.
        /// </summary>
        public MMI(string pRepositoryPath, string pUnpackedPath)
        {
            Init_MMI(pRepositoryPath, pUnpackedPath);
        }

        /// <summary>
        /// Assigns both paths without checking them. SetPaths is the member that tests whether the
        /// folders exist.
        /// </summary>
        private void Init_MMI(string pRepositoryPath, string pUnpackedPath)
        {
            repositoryPath = pRepositoryPath;
            unpackedPath = pUnpackedPath;
        }

        /// <summary>
        /// Builds a copy by passing each non-null wrapper of pCopy to that wrapper type's copy
        /// constructor; null parts stay null. Paths, status and fonts are not taken from pCopy and
        /// keep their field initial values.
        /// </summary>
        public MMI(MMI pCopy)
        {
            if (pCopy.GlobalXml != null)
            {
                globalXml = new XmlConversion.XmlGlobal(pCopy.GlobalXml);
            }
            else
            {
                globalXml = null;
            }

            if (pCopy.PlaylistsXml != null)
            {
                playlistsXml = new XmlConversion.XmlPlaylists(pCopy.PlaylistsXml);
            }
            else
            {
                playlistsXml = null;
            }

            if (pCopy.MessagesTSXml != null)
            {
                messagesTSXml = new XmlConversion.XmlMessagesTS(pCopy.MessagesTSXml);
            }
            else
            {
                messagesTSXml = null;
            }

            if (pCopy.MessagesVMXml != null)
            {
                messagesVMXml = new XmlConversion.XmlMessagesVM(pCopy.MessagesVMXml);
            }
            else
            {
                messagesVMXml = null;
            }

            if (pCopy.SelectionsXml != null)
            {
                selectionsXml = new XmlConversion.XmlSelections(pCopy.SelectionsXml);
            }
            else
            {
                selectionsXml = null;
            }

            if (pCopy.KeySelectionListXml != null)
            {
                keySelectionListXml = new XmlConversion.XmlKeySelectionList(pCopy.KeySelectionListXml);
            }
            else
            {
                keySelectionListXml = null;
            }

            if (pCopy.StateMachines != null)
            {
                // The List copy constructor copies references only, so these state machine objects
                // are shared with pCopy's list.
                stateMachinesXml = new List<XmlConversion.XmlStateMachine>(pCopy.StateMachines);
            }
            else
            {
                stateMachinesXml = null;
            }

            if (pCopy.StateMachineXml != null)
            {
                // The current state machine is rebuilt as a new object, so after copying it is not
                // one of the entries in stateMachinesXml.
                currentStateMachineXml = new XmlConversion.XmlStateMachine(pCopy.StateMachineXml);
            }
            else
            {
                currentStateMachineXml = null;
            }
        }

        #region ToString
        //*********************************************
        // ToString
        //*********************************************
        public override string ToString()
        {
            // Builds a multi-line report. Each of the four folder names is followed by a "---"
            // line. Under the settings folder, each XML part is listed as Found or NotFound
            // according only to whether its field is null.
            string tmpString = "";

            #region Print Info
            {
                tmpString += "MMI: ";
                tmpString += Environment.NewLine + GTGlobal.StringManager.AddTab(1) + "Folder " + GTGlobal.PathManager.Pictures + ":";
                tmpString += Environment.NewLine + GTGlobal.StringManager.AddTab(2) + "---";
                tmpString += Environment.NewLine + GTGlobal.StringManager.AddTab(1) + "Folder " + GTGlobal.PathManager.Animations + ":";
                tmpString += Environment.NewLine + GTGlobal.StringManager.AddTab(2) + "---";
                tmpString += Environment.NewLine + GTGlobal.StringManager.AddTab(1) + "Folder " + GTGlobal.PathManager.SelectionPictures + ":";
                tmpString += Environment.NewLine + GTGlobal.StringManager.AddTab(2) + "---";
                tmpString += Environment.NewLine + GTGlobal.StringManager.AddTab(1) + "Folder " + GTGlobal.PathManager.Settings + ":";
                // For state machines the report gives the number of list entries. Open adds one
                // entry per matching file, even for files that reported messages.
                tmpString += Environment.NewLine + GTGlobal.StringManager.AddTab(2) + "File StateMachine.xml:\t";
                if (stateMachinesXml != null)
                {
                    tmpString += "Found (" + stateMachinesXml.Count.ToString() + " files)";
                }
                else
                {
                    tmpString += "NotFound";
                }
                // The number of tabs after each file name varies with the name's length so that
                // the Found/NotFound column lines up.
                tmpString += Environment.NewLine + GTGlobal.StringManager.AddTab(2) + "File Global.xml:\t\t";
                if (globalXml != null)
                {
                    tmpString += "Found";
                }
                else
                {
                    tmpString += "NotFound";
                }
                tmpString += Environment.NewLine + GTGlobal.StringManager.AddTab(2) + "File MessagesTS.xml:\t";
                if (messagesTSXml != null)
                {
                    tmpString += "Found";
                }
                else
                {
                    tmpString += "NotFound";
                }
                tmpString += Environment.NewLine + GTGlobal.StringManager.AddTab(2) + "File MessagesVM.xml:\t";
                if (messagesVMXml != null)
                {
                    tmpString += "Found";
                }
                else
                {
                    tmpString += "NotFound";
                }
                tmpString += Environment.NewLine + GTGlobal.StringManager.AddTab(2) + "File Selections.xml:\t\t";
                if (selectionsXml != null)
                {
                    tmpString += "Found";
                }
                else
                {
                    tmpString += "NotFound";
                }
                tmpString += Environment.NewLine + GTGlobal.StringManager.AddTab(2) + "File KeySelectionList.xml:\t";
                if (keySelectionListXml != null)
                {
                    tmpString += "Found";
                }
                else
                {
                    tmpString += "NotFound";
                }
            }
            #endregion Print Info

            // playlistsXml is not included in the report.
            return tmpString;
        }
        #endregion ToString

        #region Public Methods

        /// <summary>
        /// Turns pFullPath into repositoryPath and unpackedPath. Returns Ok only when the resulting
        /// folder or folders exist, otherwise MMIDoesNotExist. The paths are assigned even when the
        /// result is not Ok. An exception is logged through WriteException, whose code is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetPaths(string pFullPath)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string tmpFullPath = "";

            try
            {
                // Verifico se il percorso è nel temporaneo pulito
                if (pFullPath.Contains(GTGlobal.TemporaryFilesManager.TempPath))
                {
                    // Inside the temporary area the folder is used as it is, so both paths point
                    // to it.
                    repositoryPath = pFullPath;
                    unpackedPath = repositoryPath;

                    // Starts at MMIDoesNotExist and becomes Ok only when the folder check passes.
                    retCode = GigaTouchGlobal.RetCodes.MMIDoesNotExist;
                    if (SystemUtil.FolderExists(repositoryPath))
                    {
                        retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
                else // Verifico se il percorso è nel repository degli MMI
                    if (pFullPath.Contains(GTGlobal.PathManager.RepositoryPath))
                    {
                        // Ricavo la parte relativa del percorso
                        if (pFullPath.StartsWith(GTGlobal.PathManager.RepositoryPath))
                        {
                            // A path starting with the repository root takes its relative part
                            // against that root. A path that only contains the root further in
                            // takes it against the temporary root instead.
                            tmpFullPath = SystemUtil.GetRelativePath(pFullPath, GTGlobal.PathManager.RepositoryPath);
                        }
                        else
                        {
                            tmpFullPath = SystemUtil.GetRelativePath(pFullPath, GigaTouch.GTGlobal.TemporaryFilesManager.TempPath);
                        }

                        // Both paths are rebuilt from the same relative part. For example,
                        // relative part A\B gives RepositoryPath\A\B and TempPath\A\B, with any
                        // trailing backslash of the roots removed; an empty relative part gives
                        // the bare roots.
                        repositoryPath = GTGlobal.PathManager.RepositoryPath.TrimEnd(new char[] { '\\' }) + (tmpFullPath != "" ? "\\" + tmpFullPath : "");
                        unpackedPath = GigaTouch.GTGlobal.TemporaryFilesManager.TempPath.TrimEnd(new char[] { '\\' }) + (tmpFullPath != "" ? "\\" + tmpFullPath : "");

                        retCode = GigaTouchGlobal.RetCodes.MMIDoesNotExist;
                        // Both folders must exist, so a repository MMI that has no matching folder
                        // under the temporary root gives MMIDoesNotExist.
                        if (SystemUtil.FolderExists(repositoryPath)
                            && SystemUtil.FolderExists(unpackedPath))
                        {
                            retCode = GigaTouchGlobal.RetCodes.Ok;

                        }
                    }
                    else // Il percorso è da qualche altra parte, non si sa dove...
                    {
                        // Any other location is used in place as both paths. Existence is tested
                        // with Directory.Exists instead of SystemUtil.FolderExists.
                        repositoryPath = pFullPath;
                        unpackedPath = repositoryPath;

                        retCode = GigaTouchGlobal.RetCodes.MMIDoesNotExist;
                        if (System.IO.Directory.Exists(repositoryPath))
                        {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }

            }
            catch (System.Exception e)
            {
                // Any exception, such as calling Contains on a null pFullPath, ends here, and the
                // code returned by WriteException becomes the result.
                retCode = GigaTouchGlobal.WriteException(e);
            }

            return retCode;
        }


        /// <summary>
        /// Reads the MMI version from the globals under XmlPath and asks the version manager
        /// whether it is supported. On any non-Ok result it returns two messages: the version found
        /// and the list of supported versions.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidVersion(out List<string> tmpErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            GigaTouch.GTGlobal.FlexibleVersion mmiVersion = null;
            // Created before the try, so the out list is non-null even when an exception is
            // caught.
            tmpErrorMessages = new List<string>();

            status = GigaTouchGlobal.XmlStatus.CheckingVersion;
            try
            {
                // Takes XmlPath and returns the version through mmiVersion. The support check runs
                // only if this read returned Ok.
                retCode = GigaTouchGlobal.ForceGlobalsVersionRead(XmlPath, out mmiVersion);

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = GigaTouch.GTGlobal.VersionManager.IsSupportedMMIVersion(mmiVersion);
                }
                if (retCode != GigaTouchGlobal.RetCodes.Ok)
                {
                    // Written both after a failed read and after an unsupported version. If the
                    // read failed, mmiVersion may still be null, and concatenation then prints it
                    // as empty text.
                    tmpErrorMessages.Add("Selected MMI's version: " + mmiVersion);
                    tmpErrorMessages.Add(GigaTouch.Localization.LocalizationManager.GetString("GigaTouchMMISupportedVersions") + ": " + GigaTouch.GTGlobal.VersionManager.DefaultValue_MMISupportedVersionsString);
                }
            }
            catch (System.Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            // Status advances only on Ok; an exception or an unsupported version leaves it at
            // CheckingVersion.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedVersion;
            }

            return retCode;
        }


        /// <summary>
        /// Checks the folder layout below UnpackedPath and RepositoryPath. Only a missing Main, App
        /// or Settings folder makes the result MMINotFound. A missing XML file or font folder adds
        /// a message but leaves the result Ok. Missing Pictures or playlist folders are reported
        /// through pHasMMI and pHasPlaylists.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidStructure(out bool pHasMMI, out bool pHasPlaylists, out List<string> tmpErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string tmpPath = "";
            string tmpFilePath = "";

            // Both flags start true, and the checks below only ever set them to false.
            pHasMMI = true;
            pHasPlaylists = true;

            tmpErrorMessages = new List<string>();

            status = GigaTouchGlobal.XmlStatus.CheckingStructure;
            try
            {
                // Main, App and Settings are tested in nesting order, and the first missing one
                // stops the deeper tests. For example, with App missing, neither Settings, the XML
                // files nor Pictures are checked, while the font and playlist checks still run.
                tmpPath = UnpackedPath.TrimEnd('\\') + "\\" + GTGlobal.PathManager.Main;
                if (!Directory.Exists(tmpPath))
                {
                    retCode = GigaTouchGlobal.RetCodes.MMINotFound;
                }
                else
                {
                    tmpPath = UnpackedPath + "\\" + GTGlobal.PathManager.App;
                    if (!Directory.Exists(tmpPath))
                    {
                        retCode = GigaTouchGlobal.RetCodes.MMINotFound;
                    }
                    else
                    {
                        tmpPath = UnpackedPath + "\\" + GTGlobal.PathManager.Settings;
                        if (!Directory.Exists(tmpPath))
                        {
                            retCode = GigaTouchGlobal.RetCodes.MMINotFound;
                        }
                        else
                        {
                            
                            // Verifico se esistono i file Global.xml, MessagesTS.xml, MessagesVM.xml, StateMachineXX.xml
                            {
                                // Each missing required XML file adds one message made of its full
                                // path and the localized UnreachableFile text.
                                tmpFilePath = XmlPath + "\\Global.xml";
                                if (!File.Exists(tmpFilePath))
                                {
                                    tmpErrorMessages.Add(tmpFilePath + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                                }

                                tmpFilePath = XmlPath + "\\MessagesTS.xml";
                                if (!File.Exists(tmpFilePath))
                                {
                                    tmpErrorMessages.Add(tmpFilePath + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                                }

                                tmpFilePath = XmlPath + "\\MessagesVM.xml";
                                if (!File.Exists(tmpFilePath))
                                {
                                    tmpErrorMessages.Add(tmpFilePath + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                                }

                                //--- Per ogni file di definizione dello stato di menu
                                DirectoryInfo tmpDir = new DirectoryInfo(XmlPath);

                                // Looks for state machine files with the same pattern Open uses
                                // later, in the top folder only.
                                FileInfo[] tmpStateFiles = tmpDir.GetFiles("StateMachine??.xml", SearchOption.TopDirectoryOnly);
                                if (tmpStateFiles == null)
                                {
                                    tmpErrorMessages.Add(tmpFilePath + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                                }
                            }
                        }

                        // Verifico se esistono le cartelle Pictures nel primo livello dei dati 
                        // e Playlist in second livello se non trovo nel MMI trovo la cartella delle playlist nel repository 
                        tmpPath = RepositoryPath + "\\" + GTGlobal.PathManager.Pictures;
                        // Pictures is looked up under RepositoryPath, not UnpackedPath. This check
                        // runs whenever App exists, even if Settings was missing.
                        if (!Directory.Exists(tmpPath))
                        {
                            pHasMMI = false;
                        }
                    }
                    // Verifico se esiste il path dei font
                    tmpPath = UnpackedPath + "\\" + GTGlobal.PathManager.SimpleFonts;
                    // The font folder does not affect the result; its absence only adds an
                    // UnreachablePath message.
                    if (!Directory.Exists(tmpPath))
                    {
                        tmpErrorMessages.Add(tmpPath + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachablePath"));
                    }

                    // Playlists count as present if the standby playlist folder exists in either
                    // the unpacked MMI or the repository. pHasPlaylists is cleared only when both
                    // are missing.
                    Boolean tmpPlaylistInMmi = SystemUtil.FolderExists(UnpackedPath + "\\" + GTGlobal.PathManager.PlaylistStandby);
                    Boolean tmpPlaylistInRepository = SystemUtil.FolderExists(RepositoryPath + "\\" + GTGlobal.PathManager.PlaylistStandby);
                    if (!tmpPlaylistInMmi && !tmpPlaylistInRepository)
                    {
                        pHasPlaylists = false;
                    }
                }


            }
            catch (System.Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
            // Status becomes CheckedStructure even when messages were added, because messages do
            // not change retCode.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedStructure;
            }

            return retCode;
        }


        /// <summary>
        /// Loads the MMI's XML parts from XmlPath into the wrapper fields, reusing existing
        /// wrappers and creating missing ones. Global, MessagesTS and MessagesVM are always opened.
        /// Playlists is opened only with pOpenPlaylists. KeySelectionList, Selections and the state
        /// machines are opened when either flag is set.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(Boolean pOpenMMI, Boolean pOpenPlaylists, out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> tmpErrorMessages = null;
            string tmpXmlPath = "";
            System.IO.DirectoryInfo tmpDir = null;
            System.IO.FileInfo[] tmpStateFiles = null;
            GigaTouch.XmlConversion.XmlStateMachine tmpStateMachinesXml = null;

            // Stays null unless some part reports messages, so callers must test for null before
            // reading it.
            pErrorMessages = null;

            status = GigaTouchGlobal.XmlStatus.Opening;

            try
            {
                // Inizializza la struttura degli XML contenuti nell'MMI
                structure = new XmlConversion.MMIStructure();
                // The structure description is opened first, and no XML part is loaded unless it
                // returns Ok.
                retCode = structure.Open(XmlPath);

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Manda in esecuzione MMIGlobal.xml
                    if (globalXml == null)
                    {
                        // An existing wrapper is reused, so opening again loads into the same
                        // object.
                        globalXml = new GigaTouch.XmlConversion.XmlGlobal();
                    }
                    // Each later Open call replaces retCode, so the final value comes from the
                    // last part opened unless messages or an exception override it.
                    retCode = globalXml.Open(XmlPath, "Global.xml", out tmpErrorMessages);
                    //--- Se ci sono messaggi di errore, metto gli avvertimenti nei messaggi a parte
                    if (tmpErrorMessages.Count > 0)
                    {
                        if (pErrorMessages == null)
                        {
                            pErrorMessages = new List<string>();
                        }
                        // When earlier batches exist, a separate Environment.NewLine entry is
                        // added before the new batch. For example, two Global messages and then
                        // one MessagesTS message give four entries: two, the separator, one.
                        if (pErrorMessages.Count > 0)
                        {
                            pErrorMessages.Add(Environment.NewLine);
                        }
                        if (tmpErrorMessages != null)
                        {
                            pErrorMessages.AddRange(tmpErrorMessages);
                        }
                        tmpErrorMessages = new List<string>();
                    }

                    // Manda in esecuzione MMIPlaylist.xml
                    if (pOpenPlaylists)
                    {
                        // The playlists file is optional: if it is absent, no wrapper is created
                        // and no message is added.
                        if (SystemUtil.FileExists(XmlPath.TrimEnd('\\') + "\\" + "Playlists.xml"))
                        {
                            if (playlistsXml == null)
                            {
                                playlistsXml = new GigaTouch.XmlConversion.XmlPlaylists();
                            }
                            retCode = playlistsXml.Open(XmlPath, "Playlists.xml", out tmpErrorMessages);
                            //--- Se ci sono messaggi di errore, metto gli avvertimenti nei messaggi a parte
                            if (tmpErrorMessages.Count > 0)
                            {
                                if (pErrorMessages == null)
                                {
                                    pErrorMessages = new List<string>();
                                }
                                if (pErrorMessages.Count > 0)
                                {
                                    pErrorMessages.Add(Environment.NewLine);
                                }
                                if (tmpErrorMessages != null)
                                {
                                    pErrorMessages.AddRange(tmpErrorMessages);
                                }
                                tmpErrorMessages = new List<string>();
                            }
                        }
                    }

                    // Manda in esecuzione MessagesTS.xml
                    if (messagesTSXml == null)
                    {
                        messagesTSXml = new GigaTouch.XmlConversion.XmlMessagesTS();
                    }
                    // MessagesTS.xml is opened whatever the flags, like Global.xml.
                    retCode = messagesTSXml.Open(XmlPath, "MessagesTS.xml", out tmpErrorMessages);
                    //--- Se ci sono messaggi di errore, metto gli avvertimenti nei messaggi a parte
                    if (tmpErrorMessages.Count > 0)
                    {
                        if (pErrorMessages == null)
                        {
                            pErrorMessages = new List<string>();
                        }
                        if (pErrorMessages.Count > 0)
                        {
                            pErrorMessages.Add(Environment.NewLine);
                        }
                        if (tmpErrorMessages != null)
                        {
                            pErrorMessages.AddRange(tmpErrorMessages);
                        }
                        tmpErrorMessages = new List<string>();
                    }

                    // Manda in esecuzione MessagesVM.xml
                    if (messagesVMXml == null)
                    {
                        messagesVMXml = new GigaTouch.XmlConversion.XmlMessagesVM();
                    }
                    // MessagesVM.xml is also opened whatever the flags.
                    retCode = messagesVMXml.Open(XmlPath, "MessagesVM.xml", out tmpErrorMessages);
                    //--- Se ci sono messaggi di errore, metto gli avvertimenti nei messaggi a parte
                    if (tmpErrorMessages.Count > 0)
                    {
                        if (pErrorMessages == null)
                        {
                            pErrorMessages = new List<string>();
                        }
                        if (pErrorMessages.Count > 0)
                        {
                            pErrorMessages.Add(Environment.NewLine);
                        }
                        if (tmpErrorMessages != null)
                        {
                            pErrorMessages.AddRange(tmpErrorMessages);
                        }
                        tmpErrorMessages = new List<string>();
                    }

                    // KeySelectionList and Selections are loaded only when opening the MMI or its
                    // playlists, and each one only if its file exists.
                    if (pOpenMMI || pOpenPlaylists)
                    {
                        // Manda in esecuzione KeySelectionList.xml
                        if (SystemUtil.FileExists(XmlPath + "\\" + "KeySelectionList.xml"))
                        {
                            if (keySelectionListXml == null)
                            {
                                keySelectionListXml = new GigaTouch.XmlConversion.XmlKeySelectionList();
                            }
                            retCode = keySelectionListXml.Open(XmlPath, "KeySelectionList.xml", out tmpErrorMessages);
                            //--- Se ci sono messaggi di errore, metto gli avvertimenti nei messaggi a parte
                            if (tmpErrorMessages.Count > 0)
                            {
                                if (pErrorMessages == null)
                                {
                                    pErrorMessages = new List<string>();
                                }
                                if (pErrorMessages.Count > 0)
                                {
                                    pErrorMessages.Add(Environment.NewLine);
                                }
                                if (tmpErrorMessages != null)
                                {
                                    pErrorMessages.AddRange(tmpErrorMessages);
                                }
                                tmpErrorMessages = new List<string>();
                            }
                        }


                        // Manda in esecuzione Selections.xml
                        if (SystemUtil.FileExists(XmlPath + "\\" + "Selections.xml"))
                        {
                            if (selectionsXml == null)
                            {
                                selectionsXml = new GigaTouch.XmlConversion.XmlSelections();

                            }
                            retCode = selectionsXml.Open(XmlPath, "Selections.xml", out tmpErrorMessages);
                            //--- Se ci sono messaggi di errore, metto gli avvertimenti nei messaggi a parte
                            if (tmpErrorMessages.Count > 0)
                            {
                                if (pErrorMessages == null)
                                {
                                    pErrorMessages = new List<string>();
                                }
                                if (pErrorMessages.Count > 0)
                                {
                                    pErrorMessages.Add(Environment.NewLine);
                                }
                                if (tmpErrorMessages != null)
                                {
                                    pErrorMessages.AddRange(tmpErrorMessages);
                                }
                                tmpErrorMessages = new List<string>();
                            }
                        }
                    }

                    // Manda in esecuzione Xml delle Playlist
                    if (pOpenPlaylists)
                    {
                        if (SystemUtil.FileExists(XmlPath + "\\" + "Playlists.xml"))
                        {
                            if (playlistsXml == null)
                            {
                                playlistsXml = new GigaTouch.XmlConversion.XmlPlaylists();
                            }
                            retCode = playlistsXml.Open(XmlPath, "Playlists.xml", out tmpErrorMessages);
                            //--- Se ci sono messaggi di errore, metto gli avvertimenti nei messaggi a parte
                            if (tmpErrorMessages.Count > 0)
                            {
                                if (pErrorMessages == null)
                                {
                                    pErrorMessages = new List<string>();
                                }
                                if (pErrorMessages.Count > 0)
                                {
                                    pErrorMessages.Add(Environment.NewLine);
                                }
                                if (tmpErrorMessages != null)
                                {
                                    pErrorMessages.AddRange(tmpErrorMessages);
                                }
                                tmpErrorMessages = new List<string>();
                            }
                        }
                    }

                    // Manda in esecuzione StateMachine.xml
                    if (pOpenMMI || pOpenPlaylists)
                    {
                        // A default state machine is created if none exists. It is replaced below
                        // by the first loaded file whenever at least one file matches.
                        if (currentStateMachineXml == null)
                        {
                            currentStateMachineXml = new GigaTouch.XmlConversion.XmlStateMachine();
                        }

                        tmpXmlPath = XmlPath;
                        tmpDir = new System.IO.DirectoryInfo(tmpXmlPath);
                        // Every file matching StateMachine??.xml in the top folder is loaded into
                        // its own wrapper, in the order GetFiles returns them.
                        tmpStateFiles = tmpDir.GetFiles("StateMachine??.xml", System.IO.SearchOption.TopDirectoryOnly);
                        if (tmpStateFiles != null)
                        {
                            stateMachinesXml = new List<XmlConversion.XmlStateMachine>();
                            foreach (System.IO.FileInfo tmpStateFile in tmpStateFiles)
                            {
                                tmpStateMachinesXml = new GigaTouch.XmlConversion.XmlStateMachine();
                                // Each wrapper is opened with the shared folder and just the file
                                // name.
                                retCode = tmpStateMachinesXml.Open(tmpXmlPath, tmpStateFile.Name, out tmpErrorMessages);
                                //--- Se ci sono messaggi di errore, metto gli avvertimenti nei messaggi a parte
                                if (tmpErrorMessages.Count > 0)
                                {
                                    if (pErrorMessages == null)
                                    {
                                        pErrorMessages = new List<string>();
                                    }
                                    if (pErrorMessages.Count > 0)
                                    {
                                        pErrorMessages.Add(Environment.NewLine);
                                    }
                                    if (tmpErrorMessages != null)
                                    {
                                        pErrorMessages.AddRange(tmpErrorMessages);
                                    }
                                    tmpErrorMessages = new List<string>();
                                    // When a file reports messages, its loaded wrapper is dropped
                                    // and replaced by a newly constructed one with only FileName
                                    // set here. This keeps one list entry per matching file.
                                    tmpStateMachinesXml = new GigaTouch.XmlConversion.XmlStateMachine();
                                    tmpStateMachinesXml.FileName = tmpStateFile.Name;

                                    tmpErrorMessages = new List<string>();
                                }
                                stateMachinesXml.Add(tmpStateMachinesXml);
                            }
                            // The first entry becomes the current state machine. With no matching
                            // files the list is empty and the result is NoScreens.
                            if (stateMachinesXml != null && stateMachinesXml.Count > 0)
                            {
                                currentStateMachineXml = stateMachinesXml[0];
                            }
                            else
                            {
                                retCode = GigaTouchGlobal.RetCodes.NoScreens;
                            }
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
            // Any collected message overrides the return code, even Ok, so the caller gets
            // MMIOpenFailed together with the messages.
            if (pErrorMessages != null && pErrorMessages.Count > 0)
            {
                retCode = GigaTouchGlobal.RetCodes.MMIOpenFailed;
            }
            // Only an Ok result marks the MMI as opened, both in status and in the statusOpened
            // flag.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }

            return retCode;
        }
        
        /// <summary>
        /// Runs the syntax check of each loaded XML part through one shared SyntaxChecker and
        /// gathers the messages in pErrorMessages, which is never null. A part is checked only if
        /// its wrapper exists and its Status is Opened. Any message makes the result
        /// SyntaxCheckFailed. With no messages, status becomes CheckedSyntax even when retCode is
        /// not Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidSyntax(out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            GigaTouchGlobal.RetCodes tmpRetCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> tmpErrorMessages = new List<string>();

            pErrorMessages = new List<string>();

            status = GigaTouchGlobal.XmlStatus.CheckingSyntax;
            try
            {
                // A new checker is built on each call, logging to Program.Log with Italian
                // messages, and is pointed at the same XmlPath the parts were loaded from.
                syntaxChecker = new SyntaxChecker(Program.Log, SyntaxChecker.SyntaxMsgLanguage.Italiano);
                syntaxChecker.XmlPath = XmlPath;

                // Verifico la sintassi di MMIGlobal.xml
                if (globalXml != null)
                {
                    // A wrapper whose Status is anything but Opened is skipped silently, adding
                    // neither a message nor a code.
                    if (globalXml.Status == GigaTouchGlobal.XmlStatus.Opened)
                    {
                        // Each check replaces retCode. Unlike Open, messages from different parts
                        // are appended here without separator entries.
                        retCode = globalXml.IsValidSyntax(XmlPath, syntaxChecker, out tmpErrorMessages);
                    }
                }
                //--- Se ci sono messaggi di errore, li metto nei messaggi da restituire
                if (tmpErrorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(tmpErrorMessages);
                    tmpErrorMessages = new List<string>();
                }

                // Verifico la sintassi di playlistsXml.xml
                if (playlistsXml != null)
                {
                    if (playlistsXml.Status == GigaTouchGlobal.XmlStatus.Opened)
                    {
                        retCode = playlistsXml.IsValidSyntax(XmlPath, syntaxChecker, out tmpErrorMessages);
                    }
                }
                //--- Se ci sono messaggi di errore, li metto nei messaggi da restituire
                if (tmpErrorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(tmpErrorMessages);
                    tmpErrorMessages = new List<string>();
                }

                // Verifico la sintassi di MessagesTSXml.xml
                if (messagesTSXml != null)
                {
                    if (messagesTSXml.Status == GigaTouchGlobal.XmlStatus.Opened)
                    {
                        retCode = messagesTSXml.IsValidSyntax(XmlPath, syntaxChecker, out tmpErrorMessages);
                    }
                }
                //--- Se ci sono messaggi di errore, li metto nei messaggi da restituire
                if (tmpErrorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(tmpErrorMessages);
                    tmpErrorMessages = new List<string>();
                }

                // Verifico la sintassi di MessagesVMXml.xml
                if (messagesVMXml != null)
                {
                    if (messagesVMXml.Status == GigaTouchGlobal.XmlStatus.Opened)
                    {
                        retCode = messagesVMXml.IsValidSyntax(XmlPath, syntaxChecker, out tmpErrorMessages);
                    }
                }
                //--- Se ci sono messaggi di errore, li metto nei messaggi da restituire
                if (tmpErrorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(tmpErrorMessages);
                    tmpErrorMessages = new List<string>();
                }
                
                // Verifico la sintassi di KeySelectionList.xml
                if (keySelectionListXml != null)
                {
                    if (keySelectionListXml.Status == GigaTouchGlobal.XmlStatus.Opened)
                    {
                        retCode = keySelectionListXml.IsValidSyntax(XmlPath, syntaxChecker, out tmpErrorMessages);
                    }
                }
                //--- Se ci sono messaggi di errore, li metto nei messaggi da restituire
                if (tmpErrorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(tmpErrorMessages);
                    tmpErrorMessages = new List<string>();
                }

                // Verifico la sintassi di Selections.xml
                if (selectionsXml != null)
                {
                    if (selectionsXml.Status == GigaTouchGlobal.XmlStatus.Opened)
                    {
                        retCode = selectionsXml.IsValidSyntax(XmlPath, syntaxChecker, out tmpErrorMessages);
                    }
                }
                //--- Se ci sono messaggi di errore, li metto nei messaggi da restituire
                if (tmpErrorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(tmpErrorMessages);
                    tmpErrorMessages = new List<string>();
                }

                //--- Per ogni StateMachine.xml
                if (stateMachinesXml != null)
                {
                    // tmpRetCode starts from retCode. A state machine skipped because it is not
                    // Opened leaves tmpRetCode at its previous value: that of the prior file, or
                    // retCode for the first.
                    tmpRetCode = retCode;
                    foreach (XmlConversion.XmlStateMachine tmpStateMachinesXml2 in stateMachinesXml)
                    {
                        // Verifico la sintassi di StateMachine.xml
                        if (tmpStateMachinesXml2.Status == GigaTouchGlobal.XmlStatus.Opened)
                        {
                            tmpRetCode = tmpStateMachinesXml2.IsValidSyntax(XmlPath, syntaxChecker, out tmpErrorMessages);
                        }

                        //--- Mi tengo da una parte la prima diagnosi di errore
                        //--- In caso di errore, non contierà un valore Ok
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // Only the first non-Ok code is kept, and only while retCode is still
                            // Ok. For example, codes Ok, X, Y from three state machines leave
                            // retCode at X.
                            retCode = tmpRetCode;
                        }

                        //--- Se ci sono messaggi di errore, li metto nei messaggi da restituire
                        if (tmpErrorMessages.Count > 0)
                        {
                            pErrorMessages.AddRange(tmpErrorMessages);
                            tmpErrorMessages = new List<string>();
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // An exception keeps the messages gathered so far; if there are any, the check
                // below still replaces this code with SyntaxCheckFailed.
                retCode = GigaTouchGlobal.WriteException(e);
            }

            // Messages decide the outcome. For example, one message from Selections gives
            // SyntaxCheckFailed even if every IsValidSyntax call returned Ok.
            if (pErrorMessages.Count > 0)
            {
                retCode = GigaTouchGlobal.RetCodes.SyntaxCheckFailed;
            }
            else
            {
                status = GigaTouchGlobal.XmlStatus.CheckedSyntax;
            }

            return retCode;
        }

        #endregion Public Methods
    }
}
