/*
 * Imports a package from a device reached over the network into the local repository. It picks an
 * unused temporary name with matching local paths, asks for network settings, then downloads and
 * parses MMIStructure.xml, DatabaseStructure.xml and Global.xml from the device's settings folder.
 * Module entries in the two structure files decide which device folders get listed, and all
 * listings, names and flags go to Package.LoadPackageReview. The resulting package becomes
 * GigaTouchGlobal.CurrentPackage, is shown in the import review popup and, after disconnecting, is
 * imported through ImportPackageFromUnpackedTemp, with failures reported as a return code and
 * lines in errorMessages.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using VallaNex;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace GigaTouch.Package
{
    internal partial class BrowserOfPackages : UserControl
    {
        /// <summary>
        /// Runs the whole network import and returns the first failing return code, or Ok. pRow
        /// chooses where the import is placed: a Folder, Structure, Root or Package row from the
        /// grid, or the repository root when pRow is null or has no cells. Every step after the
        /// path choice is guarded by retCode, so a failure skips the remaining steps and falls
        /// through to the shared reporting switch at the end. OperationCancelled and FailButTraced
        /// are passed back without adding messages.
        /// </summary>
        private GigaTouchGlobal.RetCodes ImportPackageFromNetwork(UltraGridRow pRow)
        {
            // retCode carries the outcome from step to step; most blocks below run only while it
            // is still Ok.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            UltraGridRow firstToReactiveate = null;
            string path = "";
            // temp_destination is the generated folder name appended to both path and
            // remote_folder, so the two trees share one unique leaf name.
            string temp_destination = "";
            // remote_folder is the local staging folder under the temporary-files path that
            // received files are written into; path is the matching folder in the repository where
            // the package will end up.
            string remote_folder = "";
            string remote_folder_lin = "";
            string remote_folder_lin_file = "";
            string linux_destination = "";
            ReviewPanel.ReviewFile Global_settings = null;
            ReviewPanel.ReviewFile DatabaseStructure_settings = null;
            bool isRSS = false;
            bool isFileBrowser = false;
            bool hasProducts = false;
            bool hasCategories = false;
            bool hasPromotions = false;
            bool hasPlanograms = false;
            bool hasPlaylist = false;
            bool hasBrandLogo = false;
            XmlConversion.XmlGlobal XmlGlobalIn = null;
            XmlConversion.MMIStructure MMIStructureIn = null;
            XmlConversion.DatabaseStructure DatabaseStructureIn = null;
            // Counts PlaylistArchive modules in the order they appear in MMIStructure.xml; the
            // count picks which list the module's folder listing fills.
            int iPlaylist = 0;
            List<string> ProductInfoIn = null;
            List<string> ProductSelectionIn = null;
            List<string> ProductSettingsIn = null;
            List<string> CategoryInfoIn = null;
            List<string> CategorySettingsIn = null;
            List<string> PromotionInfoIn = null;
            List<string> PromotionSettingsIn = null;
            List<string> PlanogramInfoIn = null;
            List<string> PlaylistBackgroundsIn = null;
            // Each archive that is listed from the device has a name list, and several also have
            // an index list built alongside it, where index j simply holds j for the entry at
            // position j.
            XmlConversion.XmlCommon_Pictures XmlCommon_PicturesIn = null; List<string> PicturesPathIn = null;
            XmlConversion.XmlCommon_Animations XmlCommon_AnimationsIn = null; List<string> AnimationsPathIn = null;
            List<string> SelectionsPathIn = null; List<int> iEnumeratorSelectionsPathIn = null;
            List<string> FontsIn = null;
            List<string> PlaylistIn = null; List<int> iEnumeratorPlaylistIn = null;
            List<string> HotspotsIn = null; List<int> iEnumeratorHotspotsIn = null;
            List<string> MediaIn = null; List<int> iEnumeratorMediaIn = null;
            List<string> PlaylistSettingsIn = null;
            List<string> QtLibrariesIn = null; List<int> iEnumeratorQtLibrariesIn = null;
            List<string> SMTPSettingsIn = null;
            List<string> AnimationFunctionIn = null;
            List<string> XMLStructureIn = null;
            List<string> DatabaseXMLStructureIn = null;
            List<string> MessagesIn = null; List<int> iEnumeratorMessagesIn = null;
            // Scratch list for the subfolders listed while reading UserInterfaceStructure modules;
            // its content is appended to XMLStructureIn.
            List<string> folderContentIn = null;
            string flashPathIn = "";
            XmlConversion.XmlCommon_Pictures Products_softkey_picturesIn = null;
            XmlConversion.XmlCommon_Pictures ProductsSelection_picturesIn = null;
            XmlConversion.XmlCommon_Pictures Categories_softkey_picturesIn = null;
            XmlConversion.XmlCommon_Pictures Promotions_softkey_picturesIn = null;
            ReviewPanel.ReviewPackage packageIn = null;

            // Filled with the types of the review package's visible groups and handed to the
            // review popup as the groups being imported.
            List<ReviewPanel.ReviewManager.ReviewGroupType> importedGroups = null;
            string stateMachineNameIn = "";
            string sdCardPathIn = "";
            string hddPathIn = "";
            string usbPathIn = "";
            string playlistFolderIn = "";
            string mediaFolderIn = "";
            string hotspotsFolderIn = "";
            string messagesFolderIn = "";
            bool exists = false;
            // Messages returned by XmlGlobal.Open when reading Global.xml; they are appended to
            // errorMessages only when the method ends with a reportable error.
            List<string> messages = null;

            try
            {
                // errorMessages is shared class state, so it is reset here to drop messages left
                // over from an earlier operation.
                errorMessages = new List<string>();
                // A new temporary name is read on each pass and the paths are rebuilt until path
                // names a folder that does not exist yet, so the import never lands in an existing
                // repository folder.
                do // while directory exists
                {
                    if (pRow != null && pRow.Cells.Count > 0)
                    {
                        // The row's Type cell decides how the target path is formed. For a Folder
                        // row with AbsolutePath "D:\Repo\", RealName "Shop" and temp name "T5",
                        // path becomes "D:\Repo\Shop\T5". A Type outside the three handled groups
                        // leaves path unchanged.
                        temp_destination = GigaTouch.GTGlobal.TemporaryFilesManager.TempFileName;
                        switch ((GigaTouchGlobal.ArchiveObject)pRow.Cells[columnName_Type].Value)
                        {
                            case GigaTouchGlobal.ArchiveObject.Folder:
                                path = ((string)pRow.Cells[columnName_AbsolutePath].Value).TrimEnd('\\') + "\\" + ((string)pRow.Cells[columnName_RealName].Value).TrimEnd('\\') + "\\" + temp_destination;
                                // The staging folder mirrors the row's place in the tree: the
                                // trimmed temp path, then the RelativePath cell with no separator
                                // added, then RealName and the temp name.
                                remote_folder = GigaTouch.GTGlobal.TemporaryFilesManager.TempPath.TrimEnd('\\') + ((string)pRow.Cells[columnName_RelativePath].Value).TrimEnd('\\') + "\\" + ((string)pRow.Cells[columnName_RealName].Value).TrimEnd('\\') + "\\" + temp_destination;
                                break;
                            case GigaTouchGlobal.ArchiveObject.Structure:
                            case GigaTouchGlobal.ArchiveObject.Root:
                                path = ((string)pRow.Cells[columnName_AbsolutePath].Value).TrimEnd('\\') + "\\" + ((string)pRow.Cells[columnName_RealName].Value).TrimEnd('\\') + "\\" + temp_destination;
                                // Structure and Root rows stage directly under the temp path,
                                // while the repository path still goes inside the row's own
                                // folder.
                                remote_folder = GigaTouch.GTGlobal.TemporaryFilesManager.TempPath.TrimEnd('\\') + "\\" + temp_destination;
                                break;
                            case GigaTouchGlobal.ArchiveObject.Package:
                                // For a Package row the new package becomes a sibling inside the
                                // same AbsolutePath folder instead of a child of the package.
                                path = ((string)pRow.Cells[columnName_AbsolutePath].Value).TrimEnd('\\') + "\\" + temp_destination;
                                // An empty RelativePath adds nothing, so staging is TempPath
                                // followed directly by the temp name; otherwise RelativePath gets
                                // exactly one trailing backslash before the temp name. TempPath is
                                // not trimmed here.
                                remote_folder = GigaTouch.GTGlobal.TemporaryFilesManager.TempPath + ((string)pRow.Cells[columnName_RelativePath].Value == "" ? "" : ((string)pRow.Cells[columnName_RelativePath].Value).TrimEnd('\\') + "\\") + temp_destination;
                                break;
                        }
                    }
                    else
                    {
                        // Without a usable row the package is created at the top of the repository
                        // and staged directly under the temp path.
                        temp_destination = GTGlobal.TemporaryFilesManager.TempFileName;
                        remote_folder = GTGlobal.TemporaryFilesManager.TempPath.TrimEnd('\\') + "\\" + temp_destination;
                        path = GTGlobal.PathManager.RepositoryPath + "\\" + temp_destination;
                    }
                }
                while (Directory.Exists(path));

                // Prepares the review popup before anything is received; the popup is shown after
                // the package has been built.
                if (retCode == GigaTouchGlobal.RetCodes.Ok) retCode = GigaTouchGlobal.reviewPanelManager.PrepareReviewPopup(ownerForMessages);

                // Cleared first so that after any failure CurrentPackage is null rather than
                // pointing at a package from an earlier import.
                GigaTouchGlobal.CurrentPackage = null;
                // Lets the user choose or confirm the connection. Any result other than Ok skips
                // the whole network section, but the disconnect and reporting steps further down
                // still run.
                retCode = GigaTouchGlobal.ShowNetworkSettings();
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The wait indicator started here is closed at the end of this block and again
                    // before the method returns, so an early failure does not leave it open.
                    GigaTouchGlobal.BeginWaiting(Localization.LocalizationManager.GetString("cmdName_Open"), Localization.LocalizationManager.GetString("OpeningMMI") + "..", true);
                    // Creates the staging folder; the received settings files are written below
                    // it.
                    retCode = SystemUtil.CreateFolder(remote_folder.TrimEnd('\\'), true);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Both values point at the Settings subfolder of the staging folder; the
                        // device-side location of that folder is derived from it through
                        // PathManager.
                        remote_folder_lin = remote_folder.TrimEnd('\\') + "\\" + GTGlobal.PathManager.Settings;
                        remote_folder_lin_file = remote_folder.TrimEnd('\\') + "\\" + GTGlobal.PathManager.Settings;
                        linux_destination = GTGlobal.PathManager.GetLinuxDestination(remote_folder_lin);

                        // Describes MMIStructure.xml in the settings folder as a review file of
                        // the MMIInfo group. A super user sees the real file name; others see the
                        // localized word for setting followed by "_0".
                        Global_settings = new ReviewPanel.ReviewFile(
                            0, false,
                            remote_folder_lin,
                            remote_folder_lin_file,
                            linux_destination,
                            "MMIStructure.xml",
                            Program.SuperUser ? "MMIStructure.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + 0,
                            ReviewPanel.ReviewManager.ReviewGroupType.MMIInfo, "", "", "", "");

                        // The receive call itself does not decide success; the check on the next
                        // line tests whether the file now exists locally, and its absence is
                        // reported as a connection problem.
                        GigaTouchGlobal.ReceiveItemSilently(Global_settings, Program.NetworkConfig.ActualConnection);

                        if (!SystemUtil.FileExists(Global_settings.FullName_Win_Current))
                            retCode = GigaTouchGlobal.RetCodes.ConnectionProblem;

                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            MMIStructureIn = new XmlConversion.MMIStructure();
                            // The file is opened from its edited Windows path and then loaded;
                            // Load runs only if Open succeeded.
                            retCode = MMIStructureIn.Open(Global_settings.Path_Win_Edited);
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                retCode = MMIStructureIn.Load();

                            // Each module's SubType chooses what is gathered. Archives are listed
                            // from the device under their Destination_Linux folder, while
                            // settings-style modules contribute the names in their Content
                            // entries.
                            if (MMIStructureIn.Body != null && MMIStructureIn.Body.Modules != null && MMIStructureIn.Body.Modules.Modules != null)
                                for (int i = 0; i < MMIStructureIn.Body.Modules.Modules.Count; i++)
                                {
                                    switch (MMIStructureIn.Body.Modules.Modules[i].SubType)
                                    {
                                        case VallaNexEnums.MMIModuleSubtype.PicturesArchive:
                                            // Lists the device folder of the pictures archive;
                                            // each returned entry becomes one picture record.
                                            retCode = GigaTouchGlobal.GetTouchFolderContent(MMIStructureIn.Body.Modules.Modules[i].Destination_Linux, out PicturesPathIn);

                                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                            {
                                                XmlCommon_PicturesIn = new GigaTouch.XmlConversion.XmlCommon_Pictures();
                                                if (PicturesPathIn != null)
                                                    for (int j = 0; j < PicturesPathIn.Count; j++)
                                                        XmlCommon_PicturesIn.Pictures.Add(new XmlConversion.XmlCommon_Picture(GigaTouchGlobal.MediaType.Picture, j, PicturesPathIn[j], "All", -1, -1, false, MMIStructureIn.Body.Modules.Modules[i].Destination_Linux, path.TrimEnd('\\') + "\\" + MMIStructureIn.Body.Modules.Modules[i].Destination_Win, remote_folder.TrimEnd('\\') + "\\" + MMIStructureIn.Body.Modules.Modules[i].Destination_Win, GigaTouchGlobal.MediaLocation.Unpacked, null));
                                            }

                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.AnimationsArchive:
                                            // Same pattern as the pictures archive, building
                                            // animation records instead.
                                            retCode = GigaTouchGlobal.GetTouchFolderContent(MMIStructureIn.Body.Modules.Modules[i].Destination_Linux, out AnimationsPathIn);
                                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                            {
                                                XmlCommon_AnimationsIn = new XmlConversion.XmlCommon_Animations();
                                                if (AnimationsPathIn != null)
                                                    for (int j = 0; j < AnimationsPathIn.Count; j++)
                                                        XmlCommon_AnimationsIn.Animations.Add(new XmlConversion.XmlCommon_Animation(GigaTouchGlobal.MediaType.Animation, j, AnimationsPathIn[j], "All", false, false, MMIStructureIn.Body.Modules.Modules[i].Destination_Linux, path.TrimEnd('\\') + "\\" + MMIStructureIn.Body.Modules.Modules[i].Destination_Win, remote_folder.TrimEnd('\\') + "\\" + MMIStructureIn.Body.Modules.Modules[i].Destination_Win, GigaTouchGlobal.MediaLocation.Unpacked));
                                            }

                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.SelectionsArchive:
                                            retCode = GigaTouchGlobal.GetTouchFolderContent(MMIStructureIn.Body.Modules.Modules[i].Destination_Linux, out SelectionsPathIn);
                                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                            {
                                                iEnumeratorSelectionsPathIn = new List<int>();
                                                if (SelectionsPathIn != null)
                                                    for (int j = 0; j < SelectionsPathIn.Count; j++)
                                                    {
                                                        iEnumeratorSelectionsPathIn.Add(j);
                                                        // Turns full device paths into names relative to the
                                                        // archive folder. With Destination_Linux "/app/sel/"
                                                        // the entry "/app/sel/a.png" becomes "a.png";
                                                        // entries outside that prefix stay unchanged.
                                                        if (SelectionsPathIn[j].StartsWith(MMIStructureIn.Body.Modules.Modules[i].Destination_Linux))
                                                            SelectionsPathIn[j] = SelectionsPathIn[j].Substring(MMIStructureIn.Body.Modules.Modules[i].Destination_Linux.Length);
                                                    }
                                            }

                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.FontsArchive:
                                        case VallaNexEnums.MMIModuleSubtype.FontsModule:
                                            // Only File entries are kept as font names. Each fonts
                                            // module creates a new list, so when several fonts
                                            // modules exist the last one wins.
                                            if (MMIStructureIn.Body.Modules.Modules[i].Content != null)
                                            {
                                                FontsIn = new List<string>();
                                                for (int j = 0; j < MMIStructureIn.Body.Modules.Modules[i].Content.Count; j++)
                                                    if (MMIStructureIn.Body.Modules.Modules[i].Content[j].Type == GigaTouchGlobal.Structure_ContentType.File)
                                                        FontsIn.Add(MMIStructureIn.Body.Modules.Modules[i].Content[j].Name);
                                            }
                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.MMIStructure:
                                            // MMIStructure, Program and UserInterfaceStructure
                                            // modules all add to one shared XMLStructureIn,
                                            // created the first time any of them is seen.
                                            if (XMLStructureIn == null)
                                                XMLStructureIn = new List<string>();
                                            if (MMIStructureIn.Body.Modules.Modules[i].Content != null)
                                                for (int j = 0; j < MMIStructureIn.Body.Modules.Modules[i].Content.Count; j++)
                                                    XMLStructureIn.Add(MMIStructureIn.Body.Modules.Modules[i].Content[j].Name);
                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.Program:
                                            if (XMLStructureIn == null)
                                                XMLStructureIn = new List<string>();
                                            if (MMIStructureIn.Body.Modules.Modules[i].Content != null)
                                                for (int j = 0; j < MMIStructureIn.Body.Modules.Modules[i].Content.Count; j++)
                                                    XMLStructureIn.Add(MMIStructureIn.Body.Modules.Modules[i].Content[j].Name);
                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure:
                                            if (XMLStructureIn == null)
                                                XMLStructureIn = new List<string>();
                                            if (MMIStructureIn.Body.Modules.Modules[i].Content != null)
                                                for (int j = 0; j < MMIStructureIn.Body.Modules.Modules[i].Content.Count; j++)
                                                {
                                                    if (MMIStructureIn.Body.Modules.Modules[i].Content[j].Type == GigaTouchGlobal.Structure_ContentType.File)
                                                    {
                                                        // The else pairs with the inner if. A name
                                                        // containing "StateMachineTemplate.xml" goes into
                                                        // the structure list. Any other name containing the
                                                        // base name of "StateMachine.xml" becomes
                                                        // stateMachineNameIn, and the last such file wins.
                                                        // Files without that base name are not added here at
                                                        // all.
                                                        if (MMIStructureIn.Body.Modules.Modules[i].Content[j].Name.Contains(SystemUtil.GetFileName_noExt("StateMachine.xml")))
                                                            if (!MMIStructureIn.Body.Modules.Modules[i].Content[j].Name.Contains("StateMachineTemplate.xml"))
                                                                stateMachineNameIn = MMIStructureIn.Body.Modules.Modules[i].Content[j].Name;
                                                            else
                                                                XMLStructureIn.Add(MMIStructureIn.Body.Modules.Modules[i].Content[j].Name);
                                                    }
                                                    else
                                                    {
                                                        // A folder entry in the UI structure is listed on
                                                        // the device at Destination_Linux plus "/" plus its
                                                        // name, and all returned entries are appended to the
                                                        // structure list.
                                                        retCode = GigaTouchGlobal.GetTouchFolderContent(MMIStructureIn.Body.Modules.Modules[i].Destination_Linux + "/" + MMIStructureIn.Body.Modules.Modules[i].Content[j].Name, out folderContentIn);
                                                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                        {
                                                            if (XMLStructureIn == null)
                                                                XMLStructureIn = new List<string>();
                                                            XMLStructureIn.AddRange(folderContentIn);
                                                        }
                                                    }
                                                }
                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.PlaylistArchive:
                                            iPlaylist++;
                                            // Playlist archives are told apart only by order: the
                                            // first fills the playlist list, the second media, the
                                            // third hotspots and the fourth messages. A fifth or
                                            // later one is counted but not read.
                                            switch (iPlaylist)
                                            {
                                                case 1:
                                                    retCode = GigaTouchGlobal.GetTouchFolderContent(MMIStructureIn.Body.Modules.Modules[i].Destination_Linux, out PlaylistIn);
                                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                    {
                                                        // The device folder is kept with the listing so the
                                                        // review package knows where each of the four lists
                                                        // came from.
                                                        playlistFolderIn = MMIStructureIn.Body.Modules.Modules[i].Destination_Linux;
                                                        iEnumeratorPlaylistIn = new List<int>();
                                                        if (PlaylistIn != null)
                                                        {
                                                            for (int j = 0; j < PlaylistIn.Count; j++)
                                                                iEnumeratorPlaylistIn.Add(j);
                                                            // hasPlaylist turns on as soon as any of the four
                                                            // playlist-type listings returns a list, even an
                                                            // empty one.
                                                            hasPlaylist = true;
                                                        }
                                                    }
                                                    break;
                                                case 2:
                                                    retCode = GigaTouchGlobal.GetTouchFolderContent(MMIStructureIn.Body.Modules.Modules[i].Destination_Linux, out MediaIn);
                                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                    {
                                                        mediaFolderIn = MMIStructureIn.Body.Modules.Modules[i].Destination_Linux;
                                                        iEnumeratorMediaIn = new List<int>();
                                                        if (MediaIn != null)
                                                        {
                                                            for (int j = 0; j < MediaIn.Count; j++)
                                                                iEnumeratorMediaIn.Add(j);
                                                            hasPlaylist = true;
                                                        }
                                                    }
                                                    break;
                                                case 3:
                                                    retCode = GigaTouchGlobal.GetTouchFolderContent(MMIStructureIn.Body.Modules.Modules[i].Destination_Linux, out HotspotsIn);
                                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                    {
                                                        hotspotsFolderIn = MMIStructureIn.Body.Modules.Modules[i].Destination_Linux;
                                                        iEnumeratorHotspotsIn = new List<int>();
                                                        if (HotspotsIn != null)
                                                        {
                                                            for (int j = 0; j < HotspotsIn.Count; j++)
                                                                iEnumeratorHotspotsIn.Add(j);
                                                            hasPlaylist = true;
                                                        }
                                                    }
                                                    break;
                                                case 4:
                                                    retCode = GigaTouchGlobal.GetTouchFolderContent(MMIStructureIn.Body.Modules.Modules[i].Destination_Linux, out MessagesIn);
                                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                    {
                                                        messagesFolderIn = MMIStructureIn.Body.Modules.Modules[i].Destination_Linux;
                                                        iEnumeratorMessagesIn = new List<int>();
                                                        if (MessagesIn != null)
                                                        {
                                                            for (int j = 0; j < MessagesIn.Count; j++)
                                                                iEnumeratorMessagesIn.Add(j);
                                                            hasPlaylist = true;
                                                        }
                                                    }
                                                    break;
                                            }
                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.PlaylistSettings:
                                            if (PlaylistSettingsIn == null)
                                                PlaylistSettingsIn = new List<string>();
                                            if (MMIStructureIn.Body.Modules.Modules[i].Content != null)
                                                for (int j = 0; j < MMIStructureIn.Body.Modules.Modules[i].Content.Count; j++)
                                                    PlaylistSettingsIn.Add(MMIStructureIn.Body.Modules.Modules[i].Content[j].Name);
                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.QtOSLibraries:
                                            // Qt libraries are listed like selections, and their
                                            // names are made relative to the module folder in the
                                            // same way.
                                            retCode = GigaTouchGlobal.GetTouchFolderContent(MMIStructureIn.Body.Modules.Modules[i].Destination_Linux, out QtLibrariesIn);
                                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                            {
                                                iEnumeratorQtLibrariesIn = new List<int>();
                                                if (QtLibrariesIn != null)
                                                {
                                                    for (int j = 0; j < QtLibrariesIn.Count; j++)
                                                    {
                                                        iEnumeratorQtLibrariesIn.Add(j);
                                                        if (QtLibrariesIn[j].StartsWith(MMIStructureIn.Body.Modules.Modules[i].Destination_Linux))
                                                            QtLibrariesIn[j] = QtLibrariesIn[j].Substring(MMIStructureIn.Body.Modules.Modules[i].Destination_Linux.Length);
                                                    }
                                                }
                                            }

                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.SMTPSettings:
                                            // SMTP settings contribute only the names from the
                                            // module's Content, with no device listing.
                                            if (SMTPSettingsIn == null)
                                                SMTPSettingsIn = new List<string>();
                                            if (MMIStructureIn.Body.Modules.Modules[i].Content != null)
                                                for (int j = 0; j < MMIStructureIn.Body.Modules.Modules[i].Content.Count; j++)

                                                    SMTPSettingsIn.Add(MMIStructureIn.Body.Modules.Modules[i].Content[j].Name);
                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.StartupPictures:
                                        case VallaNexEnums.MMIModuleSubtype.LayoutUIInfo:
                                        case VallaNexEnums.MMIModuleSubtype.MessagesArchive:
                                        case VallaNexEnums.MMIModuleSubtype.ProgramModule:
                                        case VallaNexEnums.MMIModuleSubtype.ApplicationModule:
                                        case VallaNexEnums.MMIModuleSubtype.CPUModule:
                                        case VallaNexEnums.MMIModuleSubtype.MachineBoardModule:
                                        case VallaNexEnums.MMIModuleSubtype.Free:
                                        case VallaNexEnums.MMIModuleSubtype.Free1:
                                            // These subtypes are recognised but contribute nothing
                                            // to the import.
                                            break;
                                    }
                                    // Stops scanning modules at the first failure so later modules
                                    // cannot replace the error code.
                                    if (retCode != GigaTouchGlobal.RetCodes.Ok) break;
                                }
                        }
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Describes DatabaseStructure.xml in the same settings folder, shown to
                        // non-super users as the localized setting word followed by "_1".
                        DatabaseStructure_settings = new ReviewPanel.ReviewFile(
                            0, false,
                            remote_folder_lin,
                            remote_folder_lin_file,
                            linux_destination,
                            "DatabaseStructure.xml",
                            Program.SuperUser ? "DatabaseStructure.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + 1,
                            ReviewPanel.ReviewManager.ReviewGroupType.DatabaseInfo, "", "", "", "");

                        GigaTouchGlobal.ReceiveItemSilently(DatabaseStructure_settings, Program.NetworkConfig.ActualConnection);

                        // A missing database file is reported as FileDoesNotExist rather than
                        // ConnectionProblem so that the check after this block can treat a device
                        // without a database as normal.
                        if (!SystemUtil.FileExists(DatabaseStructure_settings.FullName_Win_Current))
                            retCode = GigaTouchGlobal.RetCodes.FileDoesNotExist;

                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            DatabaseStructureIn = new XmlConversion.DatabaseStructure();
                            retCode = DatabaseStructureIn.Open(DatabaseStructure_settings.Path_Win_Edited);
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                retCode = DatabaseStructureIn.Load();

                            // Database modules feed the product, category, promotion and planogram
                            // inputs; each archive or settings module with non-null Content also
                            // turns on its has flag, even when that Content is empty.
                            if (DatabaseStructureIn.Body != null && DatabaseStructureIn.Body.Modules != null && DatabaseStructureIn.Body.Modules.Modules != null)
                                for (int i = 0; i < DatabaseStructureIn.Body.Modules.Modules.Count; i++)
                                {
                                    switch (DatabaseStructureIn.Body.Modules.Modules[i].SubType)
                                    {
                                        case VallaNexEnums.MMIModuleSubtype.DatabaseStructure:
                                            if (DatabaseXMLStructureIn == null)
                                                DatabaseXMLStructureIn = new List<string>();
                                            if (DatabaseStructureIn.Body.Modules.Modules[i].Content != null)
                                                for (int j = 0; j < DatabaseStructureIn.Body.Modules.Modules[i].Content.Count; j++)
                                                    DatabaseXMLStructureIn.Add(DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Name);
                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive:
                                            if (DatabaseStructureIn.Body.Modules.Modules[i].Content != null)
                                            {
                                                hasProducts = true;
                                                for (int j = 0; j < DatabaseStructureIn.Body.Modules.Modules[i].Content.Count; j++)
                                                {
                                                    if (DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Type == GigaTouchGlobal.Structure_ContentType.Folder)
                                                    {
                                                        // Listing runs only while retCode is still Ok,
                                                        // otherwise the earlier error is kept. The folder
                                                        // name is appended unless Destination_Linux already
                                                        // ends with it: "/app/Products/" with entry
                                                        // "Products" is used as is, while "/app/" with
                                                        // "Products" becomes "/app/Products".
                                                        retCode = retCode == GigaTouchGlobal.RetCodes.Ok ? GigaTouchGlobal.GetTouchFolderContent(
                                                            DatabaseStructureIn.Body.Modules.Modules[i].Destination_Linux + (DatabaseStructureIn.Body.Modules.Modules[i].Destination_Linux.TrimEnd('/').EndsWith(DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Name) ? "" : DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Name),
                                                            out ProductInfoIn) : retCode;
                                                        // Created on the first folder entry. Pictures from
                                                        // several folders are appended to the same
                                                        // collection, with k restarting at 0 for each
                                                        // folder.
                                                        if (Products_softkey_picturesIn == null)
                                                            Products_softkey_picturesIn = new XmlConversion.XmlCommon_Pictures();
                                                        if (ProductInfoIn != null)
                                                            for (int k = 0; k < ProductInfoIn.Count; k++)
                                                                Products_softkey_picturesIn.Pictures.Add(new XmlConversion.XmlCommon_Picture(GigaTouchGlobal.MediaType.Picture, k, ProductInfoIn[k], "All", -1, -1, false, DatabaseStructureIn.Body.Modules.Modules[i].Destination_Linux, path.TrimEnd('\\') + "\\" + DatabaseStructureIn.Body.Modules.Modules[i].Destination_Win, remote_folder.TrimEnd('\\') + "\\" + DatabaseStructureIn.Body.Modules.Modules[i].Destination_Win, GigaTouchGlobal.MediaLocation.Unpacked, null));
                                                    }
                                                }
                                            }
                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive:
                                            if (DatabaseStructureIn.Body.Modules.Modules[i].Content != null)
                                            {
                                                hasProducts = true;
                                                for (int j = 0; j < DatabaseStructureIn.Body.Modules.Modules[i].Content.Count; j++)
                                                {
                                                    if (DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Type == GigaTouchGlobal.Structure_ContentType.Folder)
                                                    {
                                                        // Unlike products info, selection listing runs even
                                                        // after an earlier failure in this module; the
                                                        // pictures are added only when this call succeeds.
                                                        retCode = GigaTouchGlobal.GetTouchFolderContent(
                                                            DatabaseStructureIn.Body.Modules.Modules[i].Destination_Linux + (DatabaseStructureIn.Body.Modules.Modules[i].Destination_Linux.TrimEnd('/').EndsWith(DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Name) ? "" : DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Name),
                                                            out ProductSelectionIn);
                                                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                        {
                                                            if (ProductsSelection_picturesIn == null)
                                                                ProductsSelection_picturesIn = new XmlConversion.XmlCommon_Pictures();
                                                            if (ProductSelectionIn != null)
                                                                for (int k = 0; k < ProductSelectionIn.Count; k++)
                                                                    ProductsSelection_picturesIn.Pictures.Add(new XmlConversion.XmlCommon_Picture(GigaTouchGlobal.MediaType.Picture, k, ProductSelectionIn[k], "All", -1, -1, false, DatabaseStructureIn.Body.Modules.Modules[i].Destination_Linux, path.TrimEnd('\\') + "\\" + DatabaseStructureIn.Body.Modules.Modules[i].Destination_Win, remote_folder.TrimEnd('\\') + "\\" + DatabaseStructureIn.Body.Modules.Modules[i].Destination_Win, GigaTouchGlobal.MediaLocation.Unpacked, null));
                                                        }
                                                    }
                                                }
                                            }
                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.ProductsSettings:
                                            if (ProductSettingsIn == null)
                                                ProductSettingsIn = new List<string>();
                                            if (DatabaseStructureIn.Body.Modules.Modules[i].Content != null)
                                            {
                                                hasProducts = true;
                                                for (int j = 0; j < DatabaseStructureIn.Body.Modules.Modules[i].Content.Count; j++)
                                                    ProductSettingsIn.Add(DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Name);
                                            }
                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.CategoriesArchive:
                                            if (DatabaseStructureIn.Body.Modules.Modules[i].Content != null)
                                            {
                                                hasCategories = true;
                                                for (int j = 0; j < DatabaseStructureIn.Body.Modules.Modules[i].Content.Count; j++)
                                                {
                                                    if (DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Type == GigaTouchGlobal.Structure_ContentType.Folder)
                                                    {
                                                        // Categories follow the same listing rule as product
                                                        // selections and fill their own picture collection.
                                                        retCode = GigaTouchGlobal.GetTouchFolderContent(
                                                            DatabaseStructureIn.Body.Modules.Modules[i].Destination_Linux + (DatabaseStructureIn.Body.Modules.Modules[i].Destination_Linux.TrimEnd('/').EndsWith(DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Name) ? "" : DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Name),
                                                            out CategoryInfoIn);
                                                        if ((retCode == GigaTouchGlobal.RetCodes.Ok))
                                                        {
                                                            if (Categories_softkey_picturesIn == null)
                                                                Categories_softkey_picturesIn = new XmlConversion.XmlCommon_Pictures();
                                                            if (CategoryInfoIn != null)
                                                                for (int k = 0; k < CategoryInfoIn.Count; k++)
                                                                    Categories_softkey_picturesIn.Pictures.Add(new XmlConversion.XmlCommon_Picture(GigaTouchGlobal.MediaType.Picture, k, CategoryInfoIn[k], "All", -1, -1, false, DatabaseStructureIn.Body.Modules.Modules[i].Destination_Linux, path.TrimEnd('\\') + "\\" + DatabaseStructureIn.Body.Modules.Modules[i].Destination_Win, remote_folder.TrimEnd('\\') + "\\" + DatabaseStructureIn.Body.Modules.Modules[i].Destination_Win, GigaTouchGlobal.MediaLocation.Unpacked, null));
                                                        }
                                                    }
                                                }
                                            }
                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.CategoriesSettings:
                                            if (CategorySettingsIn == null)
                                                CategorySettingsIn = new List<string>();
                                            if (DatabaseStructureIn.Body.Modules.Modules[i].Content != null)
                                            {
                                                hasCategories = true;
                                                for (int j = 0; j < DatabaseStructureIn.Body.Modules.Modules[i].Content.Count; j++)
                                                    CategorySettingsIn.Add(DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Name);
                                            }
                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.PromotionsArchive:
                                            if (DatabaseStructureIn.Body.Modules.Modules[i].Content != null)
                                            {
                                                hasPromotions = true;
                                                for (int j = 0; j < DatabaseStructureIn.Body.Modules.Modules[i].Content.Count; j++)
                                                {
                                                    if (DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Type == GigaTouchGlobal.Structure_ContentType.Folder)
                                                    {
                                                        // Promotions follow the same listing rule and fill
                                                        // their own picture collection.
                                                        retCode = GigaTouchGlobal.GetTouchFolderContent(
                                                            DatabaseStructureIn.Body.Modules.Modules[i].Destination_Linux + (DatabaseStructureIn.Body.Modules.Modules[i].Destination_Linux.TrimEnd('/').EndsWith(DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Name) ? "" : DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Name),
                                                            out PromotionInfoIn);
                                                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                        {
                                                            if (Promotions_softkey_picturesIn == null)
                                                                Promotions_softkey_picturesIn = new XmlConversion.XmlCommon_Pictures();
                                                            if (PromotionInfoIn != null)
                                                                for (int k = 0; k < PromotionInfoIn.Count; k++)
                                                                    Promotions_softkey_picturesIn.Pictures.Add(new XmlConversion.XmlCommon_Picture(GigaTouchGlobal.MediaType.Picture, k, PromotionInfoIn[k], "All", -1, -1, false, DatabaseStructureIn.Body.Modules.Modules[i].Destination_Linux, path.TrimEnd('\\') + "\\" + DatabaseStructureIn.Body.Modules.Modules[i].Destination_Win, remote_folder.TrimEnd('\\') + "\\" + DatabaseStructureIn.Body.Modules.Modules[i].Destination_Win, GigaTouchGlobal.MediaLocation.Unpacked, null));
                                                        }
                                                    }
                                                }
                                            }
                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.PromotionsSettings:
                                            if (PromotionSettingsIn == null)
                                                PromotionSettingsIn = new List<string>();
                                            if (DatabaseStructureIn.Body.Modules.Modules[i].Content != null)
                                            {
                                                hasPromotions = true;
                                                for (int j = 0; j < DatabaseStructureIn.Body.Modules.Modules[i].Content.Count; j++)
                                                    PromotionSettingsIn.Add(DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Name);
                                            }
                                            break;
                                        case VallaNexEnums.MMIModuleSubtype.PlanogramsArchive:
                                            if (DatabaseStructureIn.Body.Modules.Modules[i].Content != null)
                                            {
                                                hasPlanograms = true;
                                                for (int j = 0; j < DatabaseStructureIn.Body.Modules.Modules[i].Content.Count; j++)
                                                {
                                                    if (DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Type == GigaTouchGlobal.Structure_ContentType.Folder)
                                                    {
                                                        // Planogram entries are kept as names relative to
                                                        // Destination_Linux. Each folder's listing replaces
                                                        // the previous list, so only the last folder's
                                                        // entries are kept.
                                                        retCode = GigaTouchGlobal.GetTouchFolderContent(
                                                            DatabaseStructureIn.Body.Modules.Modules[i].Destination_Linux + (DatabaseStructureIn.Body.Modules.Modules[i].Destination_Linux.TrimEnd('/').EndsWith(DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Name) ? "" : DatabaseStructureIn.Body.Modules.Modules[i].Content[j].Name),
                                                            out PlanogramInfoIn);
                                                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                            if (PlanogramInfoIn != null)
                                                                for (int k = 0; k < PlanogramInfoIn.Count; k++)
                                                                {
                                                                    if (PlanogramInfoIn[k].StartsWith(DatabaseStructureIn.Body.Modules.Modules[i].Destination_Linux))
                                                                        PlanogramInfoIn[k] = PlanogramInfoIn[k].Substring(DatabaseStructureIn.Body.Modules.Modules[i].Destination_Linux.Length);
                                                                }
                                                    }
                                                }
                                            }
                                            break;
                                    }
                                    // Stops the database module scan at the first failure, as in
                                    // the MMI structure scan.
                                    if (retCode != GigaTouchGlobal.RetCodes.Ok) break;
                                }
                        }

                        // A FileDoesNotExist code at this point is cleared, so a missing
                        // DatabaseStructure.xml still lets the import go on with no database data.
                        if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist)
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Global.xml comes from the same device settings folder. It reuses
                        // Global_settings, replacing the MMIStructure.xml description, and unlike
                        // the database file a missing copy stops the import as a connection
                        // problem.
                        remote_folder_lin = remote_folder.TrimEnd('\\') + "\\" + GTGlobal.PathManager.Settings;
                        remote_folder_lin_file = remote_folder.TrimEnd('\\') + "\\" + GTGlobal.PathManager.Settings;
                        linux_destination = GTGlobal.PathManager.GetLinuxDestination(remote_folder_lin);

                        Global_settings = new ReviewPanel.ReviewFile(
                            0, false,
                            remote_folder_lin,
                            remote_folder_lin_file,
                            linux_destination,
                            "Global.xml",
                            Program.SuperUser ? "Global.xml" : Localization.LocalizationManager.GetString("Setting") + "_" + 0,
                            ReviewPanel.ReviewManager.ReviewGroupType.MMIInfo, "", "", "", "");

                        GigaTouchGlobal.ReceiveItemSilently(Global_settings, Program.NetworkConfig.ActualConnection);

                        if (!SystemUtil.FileExists(Global_settings.FullName_Win_Current))
                            retCode = GigaTouchGlobal.RetCodes.ConnectionProblem;

                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            XmlGlobalIn = new XmlConversion.XmlGlobal();
                            // Open reports details through messages, which are added to the error
                            // report if the method ends with a reportable code. Load and SetReady
                            // run only after the previous step succeeded.
                            retCode = XmlGlobalIn.Open(Global_settings.Path_Win_Edited, Global_settings.Name_Original, out messages);
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                retCode = XmlGlobalIn.Load(Global_settings.Path_Win_Edited);
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                retCode = XmlGlobalIn.SetReady();

                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                XmlGlobalIn.GetGlobals_Version("MMIStructureVersion");

                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                isRSS = XmlGlobalIn.GetGlobals_String("RssFeedEnabled") != "";

                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                XmlGlobalIn.GetGlobals_String("MachineType");
                                // isFileBrowser becomes true whenever Global.xml reaches this
                                // point with Ok.
                                isFileBrowser = true;
                            }

                            // Show brands configuration
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // hasBrandLogo is set if any one of BrandMainOffset,
                                // CategoryButtonIds or PromoButtonIds is non-empty.
                                if (XmlGlobalIn.GetGlobals_String("BrandMainOffset") != "")
                                    hasBrandLogo = true;

                                if (XmlGlobalIn.GetGlobals_String("CategoryButtonIds") != "")
                                    hasBrandLogo = true;

                                if (XmlGlobalIn.GetGlobals_String("PromoButtonIds") != "")
                                    hasBrandLogo = true;
                            }

                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // The storage paths from Global.xml are passed unchanged to the
                                // review package.
                                flashPathIn = XmlGlobalIn.GetGlobals_String("FlashPath");
                                sdCardPathIn = XmlGlobalIn.GetGlobals_String("SDCardPath");
                                hddPathIn = XmlGlobalIn.GetGlobals_String("HddPath");
                                usbPathIn = XmlGlobalIn.GetGlobals_String("UsbPath");
                            }
                        }

                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // Existing Products, Categories and Promotions folders in the device
                            // application folder also turn on the matching flags, even without
                            // database modules. A failed check is reset to Ok so it never stops
                            // the import.
                            retCode = GigaTouchGlobal.IfFolderExists(GTGlobal.PathManager.App_Linux + "/Products", out exists);
                            if ((retCode == GigaTouchGlobal.RetCodes.Ok) & exists)
                                hasProducts = true;
                            else
                                retCode = GigaTouchGlobal.RetCodes.Ok;

                            retCode = GigaTouchGlobal.IfFolderExists(GTGlobal.PathManager.App_Linux + "/Categories", out exists);
                            if ((retCode == GigaTouchGlobal.RetCodes.Ok) & exists)
                                hasCategories = true;
                            else
                                retCode = GigaTouchGlobal.RetCodes.Ok;

                            retCode = GigaTouchGlobal.IfFolderExists(GTGlobal.PathManager.App_Linux + "/Promotions", out exists);
                            if ((retCode == GigaTouchGlobal.RetCodes.Ok) & exists)
                                hasPromotions = true;
                            else
                                retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        retCode = Package.LoadPackageReview(remote_folder, remote_folder, temp_destination, true, true, true, true, stateMachineNameIn, FontsIn, XmlCommon_PicturesIn, XmlCommon_AnimationsIn, isFileBrowser, SelectionsPathIn, iEnumeratorSelectionsPathIn, isRSS, GTGlobal.ConversionManager.PlaylistManagementModeFromString(XmlGlobalIn.GetGlobals_String("PlaylistManagementMode")), hasBrandLogo, hasPlaylist, playlistFolderIn, PlaylistIn, iEnumeratorPlaylistIn, mediaFolderIn, MediaIn, iEnumeratorMediaIn, hotspotsFolderIn, HotspotsIn, iEnumeratorHotspotsIn, messagesFolderIn, MessagesIn, iEnumeratorMessagesIn, XMLStructureIn, SMTPSettingsIn, QtLibrariesIn, iEnumeratorQtLibrariesIn, AnimationFunctionIn, PlaylistBackgroundsIn, PlaylistSettingsIn, DatabaseXMLStructureIn, hasProducts, Products_softkey_picturesIn, ProductsSelection_picturesIn, ProductSettingsIn, hasCategories, Categories_softkey_picturesIn, CategorySettingsIn, hasPromotions, Promotions_softkey_picturesIn, PromotionSettingsIn, hasPlanograms, PlanogramInfoIn, flashPathIn, sdCardPathIn, hddPathIn, usbPathIn, out packageIn);

                    if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (packageIn != null))
                    {
                        // CurrentPackage is set only when LoadPackageReview succeeded and returned
                        // a package; it is named after the temporary folder and holds the review
                        // package.
                        GigaTouchGlobal.CurrentPackage = new Package(path.TrimEnd('\\') + "\\" + temp_destination, path, remote_folder);
                        GigaTouchGlobal.CurrentPackage.Name = temp_destination;
                        GigaTouchGlobal.CurrentPackage.ReviewPackage = packageIn;
                    }

                    // Ends the wait shown while receiving, before the review popup appears.
                    GigaTouchGlobal.EndWaiting();
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    importedGroups = new List<ReviewPanel.ReviewManager.ReviewGroupType>();
                    // The groups offered in the popup are exactly the visible groups of the new
                    // review package, in their order.
                    for (int i = 0; i < GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups.Count; i++)
                        importedGroups.Add(GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[i].Type);

                    // The popup result becomes retCode, so the final import below runs only when
                    // it returns Ok.
                    retCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(ownerForMessages, ReviewPanel.ReviewManager.ReviewOperation.Import, importedGroups, null);
                }

                // Disconnects after both success and failure paths; only an exception jumps past
                // it to the catch.
                GigaTouchGlobal.Disconnect();

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Removes the trailing backslash and temp name before the call re-adds them.
                    // For "C:\Temp\pkg1\T5" with temp name "T5", 15 - 1 - 2 = 12 characters are
                    // kept, giving "C:\Temp\pkg1".
                    remote_folder = remote_folder.Substring(0, remote_folder.Length - 1 - temp_destination.Length);
                    path = path.Substring(0, path.Length - 1 - temp_destination.Length);
                    // Copies the unpacked staging folder into the repository in folder format;
                    // temp_destination is passed by ref so the call can change the final name.
                    retCode = ImportPackageFromUnpackedTemp(remote_folder.TrimEnd('\\') + "\\" + temp_destination, GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat.folder, path.TrimEnd('\\') + "\\" + temp_destination, true, false, ref temp_destination);
                }

                if (firstToReactiveate != null)
                {
                    SetRowStatus(firstToReactiveate, GigaTouchGlobal.FormOperation.None);
                    UnSelect();
                    if (firstToReactiveate != null)
                        firstToReactiveate.Activate();
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and turned into a return code, so they reach the reporting
                // switch like any other failure.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            switch (retCode)
            {
                // Ok, FailButTraced and OperationCancelled add nothing; FailButTraced and
                // OperationCancelled are still returned to the caller.
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.FailButTraced:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                default:
                    if (errorMessages == null)
                        errorMessages = new List<string>();
                    // Other codes add a problem line and a solution line, and then any messages
                    // from opening Global.xml.
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
                    if (messages != null)
                        errorMessages.AddRange(messages);
                    break;
            }
            // An empty list is turned back into null, so callers see null when there is nothing to
            // report.
            if (errorMessages != null && errorMessages.Count == 0)
                errorMessages = null;
            // Closes the wait indicator on every path, including failures that skipped the
            // EndWaiting inside the network block.
            GigaTouchGlobal.EndWaiting();

            return retCode;
        }
    }
}
