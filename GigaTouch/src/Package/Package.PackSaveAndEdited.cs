/*
 * Manages an open package's working copy on disk and its save cycle. Unpack extracts the
 * repository archive into the unpacked folder, and the SetEdited overloads mark module entries and
 * MMI XML files as changed. Save writes the open MMI and database parts, then Pack rebuilds
 * repository modules and deletes superseded .bin files. Close can save first, then closes both
 * parts and removes the unpacked folder. The mmi, database and packageReview fields are shared
 * state that most steps check for null. Failures travel as RetCodes, later steps mostly run only
 * while the code is still Ok, and WriteException logs exceptions and converts them into the
 * returned code.
 */
namespace GigaTouch.Package
{
    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml;

    public partial class Package
    {
        /// <summary>
        /// Loads the defined fonts (in ReviewPackage object, Fonts group).
        /// </summary>
        /// <returns>Return code.</returns>
        public GigaTouchGlobal.RetCodes LoadFontDefinitions()
        {
            // Stays Ok when there is no review package or no Fonts group; in that case
            // definedFontNames is left exactly as it was before the call.
            GigaTouchGlobal.RetCodes tmpReturnCode = GigaTouchGlobal.RetCodes.Ok;
            // -1 means no Fonts group was found, and that skips the whole loading step below.
            int tmpIndex = -1;
            System.Drawing.Text.PrivateFontCollection tmpPrivFonts = null;

            try
            {
                if (this.ReviewPackage != null)
                {
                    tmpIndex = this.ReviewPackage.GetGroupIndex(ReviewPanel.ReviewManager.ReviewGroupType.Fonts);
                }

                if (tmpIndex != -1)
                {
                    // The collection loads the font files privately for this process; here it is
                    // only used to read their family names back.
                    tmpPrivFonts = new System.Drawing.Text.PrivateFontCollection();

                    for (int i = 0; i < this.ReviewPackage.Groups[tmpIndex].Files.Count; i++)
                    {
                        // Only files whose original name ends in ".ttf" are loaded, and the match
                        // is case-sensitive, so a file named "X.TTF" is skipped; the file is read
                        // from its FullName_Win_Original path.
                        if (this.ReviewPackage.Groups[tmpIndex].Files[i].Name_Original.EndsWith(".ttf"))
                        {
                            tmpPrivFonts.AddFontFile(this.ReviewPackage.Groups[tmpIndex].Files[i].FullName_Win_Original);
                        }
                    }

                    // The list is replaced rather than appended to, so names from an earlier call
                    // do not linger. A failure while adding a file happens before this line, so
                    // the previous names then remain.
                    this.definedFontNames = new List<string>();

                    // Families holds one entry per font family, so two files of the same family,
                    // such as a regular and a bold face, give a single name.
                    for (int i = 0; i < tmpPrivFonts.Families.Length; i++)
                    {
                        this.definedFontNames.Add(tmpPrivFonts.Families[i].Name);
                    }
                }
            }
            catch (Exception tmpException)
            {
                // Any failure, such as an unreadable font file, is logged and turned into the
                // returned code instead of being thrown.
                tmpReturnCode = GigaTouchGlobal.WriteException(tmpException);
            }

            return tmpReturnCode;
        }

        /// <summary>
        /// Closes opened MMI and Database modules. No packing nor saving is performed if any file was edited without saving.
        /// </summary>
        /// <returns>Return code.</returns>
        public GigaTouchGlobal.RetCodes Close()
        {
            // Passes false, so edited modules are not saved. Review groups are still marked saved,
            // both parts are still closed and the unpacked folder is still deleted if closing
            // succeeds.
            return this.Close(false);
        }

        /// <summary>
        /// Closes opened MMI and Database modules, after saving results (if any).
        /// </summary>
        /// <param name="pSaveIfNecessary">A boolean value indicating wether files will e saved.</param>
        /// <returns>Return code.</returns>
        public GigaTouchGlobal.RetCodes Close(bool pSaveIfNecessary)
        {
            GigaTouchGlobal.RetCodes tmpReturnCode = GigaTouchGlobal.RetCodes.Ok;

            // The status stays Closing if any later step fails, because it only moves to Closed at
            // the end when every step returned Ok.
            this.status = GigaTouchGlobal.PackageStatus.Closing;
            // Messages from an earlier operation are dropped on every close.
            this.errorMessages = null;

            // Saving needs all three conditions: the package marked edited, the caller asking for
            // it, and the MMI part being open. The save uses Overwrite mode.
            if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok && this.statusEdited == true && pSaveIfNecessary == true && this.mmi != null)
            {
                tmpReturnCode = this.mmi.Save(GigaTouchGlobal.SaveMode.Overwrite, false);
            }
            // The database save only runs if the MMI save, when it was attempted, returned Ok.
            if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok && this.statusEdited == true && pSaveIfNecessary == true && this.database != null)
            {
                tmpReturnCode = this.database.Save(GigaTouchGlobal.SaveMode.Overwrite, false);
            }
            // Review bookkeeping runs whatever the save results were, so groups can be marked
            // saved even when a save above failed.
            if (this.packageReview != null && this.packageReview.VisibleGroups != null)
            {
                for (int i = 0; i < this.packageReview.VisibleGroups.Count; i++)
                {
                    // Groups whose Saved is False are skipped and keep their state. Any other
                    // Tribool value is treated as saved and normalised below.
                    if (this.packageReview.VisibleGroups[i].Saved != GigaTouchGlobal.Tribool.False)
                    {
                        if (this.packageReview.VisibleGroups[i].Files != null)
                        {
                            for (int j = 0; j < this.packageReview.VisibleGroups[i].Files.Count; j++)
                            {
                                // Every file of such a group is flagged as saved, so the group and
                                // its files agree.
                                if (this.packageReview.VisibleGroups[i].Files[j].Saved == false)
                                {
                                    this.packageReview.VisibleGroups[i].Files[j].Saved = true;
                                }
                            }
                        }

                        // Resets the group for its next use: saved, nothing selected, and a
                        // selection count of zero.
                        this.packageReview.VisibleGroups[i].Saved = GigaTouchGlobal.Tribool.True;
                        this.packageReview.VisibleGroups[i].Selected = GigaTouchGlobal.Tribool.False;
                        this.packageReview.VisibleGroups[i].NumberOfSelectedItems = 0;
                    }
                }
            }

            // Parts are closed only if the saves succeeded, and the database only if the MMI
            // closed cleanly. A failure leaves the remaining parts open and the status at Closing.
            if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok && this.mmi != null)
            {
                tmpReturnCode = this.mmi.Close();
            }

            if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok && this.database != null)
            {
                tmpReturnCode = this.database.Close();
            }

            // Delete temporary files
            if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
            {
                // The working folder is removed only after both parts closed cleanly, so a failed
                // close keeps the files on disk. The result of the delete does not change the
                // return code.
                SystemUtil.DeleteFolder(this.FullUnpackedPath, true, true, true);
            }

            // The review is dropped even on failure. After that, NeedsToBeSaved and NeedsToBeSent
            // return false, and SetEdited by file name marks nothing.
            if (this.packageReview != null)
            {
                this.packageReview = null;
            }

            if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
            {
                this.status = GigaTouchGlobal.PackageStatus.Closed;
            }

            return tmpReturnCode;
        }

        /// <summary>
        /// Cleans all the media that was possibly added to the package during this execution. Useful when the operator wants to stop his project modifications without saving.
        /// </summary>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes CleanChangedMedia()
        {
            GigaTouchGlobal.RetCodes tmpReturnCode = GigaTouchGlobal.RetCodes.Ok;

            // With no MMI part open there is nothing to clean and Ok is returned; the database
            // part is not touched here.
            if (this.mmi != null)
            {
                tmpReturnCode = this.mmi.CleanChangedMedia();
            }

            return tmpReturnCode;
        }

        /// <summary>
        /// Unpacks product .BIN or .MMi files and puts the unpacked contents in a temporary path.
        /// </summary>
        /// <param name="pSubPackages">A reference to a SubPackages having all values on True.</param>
        /// <param name="tmpErrorMessages">A reference to a List of string where possible error messages will be written.</param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes Unpack(SubPackages pSubPackages, out List<string> tmpErrorMessages)
        {
            // Unpacking only happens when the App folder under the unpacked path is missing. If
            // that folder exists, the earlier unpacked copy is reused and Ok is returned without
            // reading the repository.
            GigaTouchGlobal.RetCodes tmpReturnCode = GigaTouchGlobal.RetCodes.Ok;
            string tmpFullPathOfBinFile = "";

            // The list is created empty and nothing in this method adds to it, so failures reach
            // the caller only through the return code.
            tmpErrorMessages = new List<string>();

            try
            {
                // Trimming the trailing backslash and adding one back gives a single separator
                // either way: C:\Work\ and C:\Work both become C:\Work\ followed by the
                // PathManager.App folder name.
                if (!System.IO.Directory.Exists(this.FullUnpackedPath.TrimEnd('\\') + "\\" + GTGlobal.PathManager.App))
                {
                    // Sources are tried in a fixed order: name_SettingsMMI.bin, then name.bin,
                    // then a Modules folder. The first one present wins, and if none is present
                    // nothing is unpacked and Ok is returned.
                    if (System.IO.Directory.Exists(this.FullRepositoryPath) && System.IO.File.Exists(this.FullRepositoryPath + "\\" + this.name + "_SettingsMMI.bin"))
                    {
                        // The settings bin is unpacked with every module type and with both
                        // settings and media. Media folders are then copied from the repository
                        // folder named after the package.
                        tmpReturnCode = PackUnpack.BinToFolder(this.FullRepositoryPath + "\\" + this.name + "_SettingsMMI.bin", this.FullUnpackedPath, GigaTouchGlobal.ManagedModuleTypes.AllModules, pSubPackages, GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out tmpFullPathOfBinFile);

                        if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            if (System.IO.Directory.Exists(this.FullRepositoryPath))
                            {
                                BinStructure tmpBinStructure = null;

                                tmpBinStructure = new BinStructure();
                                // The bin structure is read from the freshly unpacked folder, so
                                // its module list reflects what BinToFolder just wrote.
                                tmpReturnCode = tmpBinStructure.Open(this.FullUnpackedPath);

                                if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // Only media modules are copied. Each one copies its
                                    // Destination_Win subfolder from the repository copy of the
                                    // package into the same subfolder of the unpacked path.
                                    foreach (BinStructure_Module tmpModule in tmpBinStructure.Body.Modules.Modules)
                                    {
                                        if (tmpModule.IsMediaModule)
                                        {
                                            if (System.IO.Directory.Exists(this.FullUnpackedPath + "\\" + tmpModule.Destination_Win))
                                            {
                                                tmpReturnCode = SystemUtil.CopyFolder(this.FullRepositoryPath + "\\" + this.name, this.FullUnpackedPath, tmpModule.Destination_Win, tmpModule.Destination_Win, true);
                                            }
                                            else
                                            {
                                                tmpReturnCode = SystemUtil.CopyFolder(this.FullRepositoryPath + "\\" + this.name, this.FullUnpackedPath, tmpModule.Destination_Win, tmpModule.Destination_Win, true);
                                            }

                                            // The first failed copy ends the loop, so later media
                                            // modules are not copied.
                                            if (tmpReturnCode != GigaTouchGlobal.RetCodes.Ok)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    // Close runs once Open succeeded, even after a failed copy.
                                    // Its code is kept only when nothing failed earlier, so the
                                    // first failure wins; for example, a copy error followed by an
                                    // Ok close still returns the copy error.
                                    GigaTouchGlobal.RetCodes tmpCloseReturnCode = tmpBinStructure.Close();
                                    if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        tmpReturnCode = tmpCloseReturnCode;
                                    }
                                }
                            }
                            else
                            {
                                // This path copies three fixed media folders (pictures, selection
                                // pictures, animations) in that order and stops at the first
                                // failure.
                                if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    tmpReturnCode = SystemUtil.CopyFolder(this.FullRepositoryPath + "\\" + this.name, this.FullUnpackedPath, GTGlobal.PathManager.Pictures, GTGlobal.PathManager.Pictures, true);
                                }

                                if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    tmpReturnCode = SystemUtil.CopyFolder(this.FullRepositoryPath + "\\" + this.name, this.FullUnpackedPath, GTGlobal.PathManager.SelectionPictures, GTGlobal.PathManager.SelectionPictures, true);
                                }

                                if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    tmpReturnCode = SystemUtil.CopyFolder(this.FullRepositoryPath + "\\" + this.name, this.FullUnpackedPath, GTGlobal.PathManager.Animations, GTGlobal.PathManager.Animations, true);
                                }
                            }
                        }
                    }
                    else if (System.IO.File.Exists(this.FullRepositoryPath + "\\" + this.name + ".bin"))
                    {
                        // A plain name.bin is unpacked in full with settings and media, and no
                        // separate media copy step follows.
                        tmpReturnCode = PackUnpack.BinToFolder(this.FullRepositoryPath + "\\" + this.name + ".bin", this.FullUnpackedPath, GigaTouchGlobal.ManagedModuleTypes.AllModules, pSubPackages, GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out tmpFullPathOfBinFile);
                    }
                    else if (SystemUtil.FolderExists(this.FullRepositoryPath + "\\" + GTGlobal.PathManager.Modules))
                    {
                        // A loose Modules folder is unpacked for MMI modules only and for settings
                        // only, so this path brings no media into the unpacked folder.
                        tmpReturnCode = PackUnpack.ModulesToFolder(this.FullRepositoryPath, this.FullUnpackedPath, GigaTouchGlobal.ManagedModuleTypes.MMIModulesOnly, pSubPackages, GigaTouchGlobal.ManagedDataTypes.SettingsOnly, out tmpFullPathOfBinFile);
                    }
                }
            }
            catch (Exception tmpException)
            {
                // Exceptions from file access or unpacking are logged and returned as a code.
                tmpReturnCode = GigaTouchGlobal.WriteException(tmpException);
            }

            return tmpReturnCode;
        }

        /// <summary>
        /// Packs the unpacked folder into modules in the repository and deletes the obsolete .bin files.
        /// </summary>
        /// <param name="pSubPackages">A reference to a Subpackage instance in order to configure the edited items and then pack only them.</param>
        /// <param name="pCheckModuleNecessity">A boolean referring to the check module necessity operation.</param>
        /// <param name="tmpErrorMessages">A list of string where possible error messages will be written.</param>
        /// <returns>Retcode</returns>
        public GigaTouchGlobal.RetCodes Pack(SubPackages pSubPackages, bool pCheckModuleNecessity, bool bGlobalsOnly, out List<string> tmpErrorMessages)
        {
            GigaTouchGlobal.RetCodes tmpReturnCode = GigaTouchGlobal.RetCodes.Ok;
            string tmpFullPathOfBinFile = "";
            tmpErrorMessages = new List<string>();

            string outputMessage = "";

            try
            {
                if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Modules are rebuilt from the unpacked folder into the repository, for
                    // settings only. Each structure is passed only when its part is open, and null
                    // otherwise. pCheckModuleNecessity and bGlobalsOnly are passed straight
                    // through.
                    tmpReturnCode = PackUnpack.FolderToModules(this.FullUnpackedPath, this.FullRepositoryPath, pCheckModuleNecessity, GigaTouchGlobal.ManagedModuleTypes.AllModules, pSubPackages, GigaTouchGlobal.ManagedDataTypes.SettingsOnly,
                                                               this.mmi != null ? this.mmi.Structure : null,
                                                               this.database != null ? this.database.Structure : null,
                                                               this.languages != null ? this.languages.Structure : null, bGlobalsOnly, out outputMessage);
                    // A non-empty message from packing is handed to the caller even when the
                    // return code is Ok.
                    if (outputMessage != "")
                    {
                        tmpErrorMessages.Add(outputMessage);
                    }

                    // The old .bin files are deleted only after packing succeeded, so a failed
                    // pack leaves the previous archives in place. Deletes run in this order:
                    // name_SettingsMMI.bin, name.bin, SafeBox.bin, and a failed delete stops the
                    // rest.
                    if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        tmpFullPathOfBinFile = this.FullRepositoryPath + "\\" + this.name + "_SettingsMMI.bin";
                        // A missing file is not an error; it is simply skipped.
                        if (SystemUtil.FileExists(tmpFullPathOfBinFile))
                        {
                            tmpReturnCode = SystemUtil.DeleteFile(tmpFullPathOfBinFile);
                        }
                    }
                    if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        tmpFullPathOfBinFile = this.FullRepositoryPath + "\\" + this.name + ".bin";
                        if (SystemUtil.FileExists(tmpFullPathOfBinFile) == true)
                        {
                            tmpReturnCode = SystemUtil.DeleteFile(tmpFullPathOfBinFile);
                        }
                    }
                    if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // SafeBox.bin has a fixed name that does not depend on the package name.
                        tmpFullPathOfBinFile = this.FullRepositoryPath + "\\SafeBox.bin";
                        if (SystemUtil.FileExists(tmpFullPathOfBinFile) == true)
                        {
                            tmpReturnCode = SystemUtil.DeleteFile(tmpFullPathOfBinFile);
                        }
                    }

                }
            }
            catch (Exception tmpException)
            {
                // Any exception during packing or deletion is logged and returned as a code.
                tmpReturnCode = GigaTouchGlobal.WriteException(tmpException);
            }

            return tmpReturnCode;
        }

        /// <summary>
        /// Marks a state machine object as edited in the MMI state machine.
        /// </summary>
        /// <param name="pObject"></param>
        /// <returns></returns>
        private GigaTouchGlobal.RetCodes SetEdited(StateMachineObjectDefinition pObject)
        {
            GigaTouchGlobal.RetCodes tmpReturnCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Does nothing and returns Ok when the MMI part is not open or the object is null.
                if (this.mmi != null && pObject != null)
                {
                    tmpReturnCode = this.mmi.StateMachineXml.SetEdited(pObject);
                }
            }
            catch (Exception tmpException)
            {
                tmpReturnCode = GigaTouchGlobal.WriteException(tmpException);
            }

            return tmpReturnCode;
        }

        /// <summary>
        /// Saves the changes and possibly creates a new .MMi file.
        /// </summary>
        /// <param name="saveMode">A flag to indicate whether to create a new package (displaying the progress bar) or not. </param>
        /// <param name="pForceIfNotEdited">If True, saving operation is performed regardless the main boolean "Edited" (false as a standard).</param>
        /// <param name="pErrorMessages">A list of string where possible error messages will be written.</param>
        /// <returns>Return code.</returns>
        public GigaTouchGlobal.RetCodes Save(GigaTouchGlobal.SaveMode saveMode, bool pForceIfNotEdited, bool pGlobalsOnly, out List<string> pErrorMessages) { return this.Save(saveMode, pForceIfNotEdited, pGlobalsOnly, null, out pErrorMessages); }

        /// <summary>
        /// Runs in order: planned deletions, choice of sub-packages, MMI save, database time-band
        /// check and save, Pack, then reset of edited flags. Each step runs only while the code is
        /// still Ok. A failing return code adds a problem and solution pair to pErrorMessages.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save(GigaTouchGlobal.SaveMode saveMode, bool pForceIfNotEdited, bool pGlobalsOnly, SubPackages pEditedSubPackages, out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes tmpReturnCode = GigaTouchGlobal.RetCodes.Ok;
            // Stays null until Pack fills it, so the error blocks after the MMI and database steps
            // have no detail messages to append.
            List<string> tmpErrorMessages = null;
            SubPackages tmpSubPackages = null;
            bool tmpAddedHolidays = false;

            pErrorMessages = new List<string>();

            try
            {
                // delete planned files
                if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok && this.filesToDeleteOnSave != null)
                {
                    // The iterator leaves i unchanged, so each pass works on the first remaining
                    // entry, which RemoveAt then drops; the loop ends when the list is empty or a
                    // delete fails. Example: with three paths and the second failing, the first is
                    // deleted and removed, the loop stops, and two paths stay queued.
                    for (int i = 0; i < this.filesToDeleteOnSave.Count; i--, i++)
                    {
                        tmpReturnCode = SystemUtil.DeleteFile(this.filesToDeleteOnSave[i]);
                        if (tmpReturnCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            // A failed delete leaves the path in the list and skips the save, Pack
                            // and reset steps. The first error block below still reports it.
                            break;
                        }
                        else
                        {
                            this.filesToDeleteOnSave.RemoveAt(i);
                        }
                    }
                }

                tmpSubPackages = pEditedSubPackages;
                // Sub-packages come from the caller first, then from the review's edited
                // sub-packages.
                if (tmpSubPackages == null && this.packageReview != null)
                {
                    tmpSubPackages = this.packageReview.EditedSubPackages;
                }
                // Without either, every open part is saved.
                if (tmpSubPackages == null)
                {
                    // MMI and Playlist follow whether the MMI part is open, and Database and
                    // Planogram follow whether the database part is open.
                    tmpSubPackages = new SubPackages(false);
                    tmpSubPackages.MMI = (this.mmi != null);
                    tmpSubPackages.Playlist = (this.mmi != null);
                    tmpSubPackages.Database = (this.database != null);
                    tmpSubPackages.Planogram = (this.database != null);
                }
                if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok && this.mmi != null)
                {
                    // The MMI part saves when either MMI or Playlist is selected, and pGlobalsOnly
                    // is passed through to it.
                    if (tmpSubPackages.MMI == true || tmpSubPackages.Playlist == true)
                    {
                        tmpReturnCode = this.mmi.Save(saveMode, pForceIfNotEdited, pGlobalsOnly);
                    }
                }
                if (tmpReturnCode != GigaTouchGlobal.RetCodes.Ok)
                {
                    // A separate blank-line entry divides this report from earlier ones in the
                    // list.
                    if (pErrorMessages.Count > 0)
                    {
                        pErrorMessages.Add(Environment.NewLine);
                    }

                    // Each report is a problem line and a solution line derived from the return
                    // code, followed by any detail messages from the last step.
                    pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(tmpReturnCode));
                    pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(tmpReturnCode) + Environment.NewLine);

                    if (tmpErrorMessages != null)
                    {
                        pErrorMessages.AddRange(tmpErrorMessages);
                    }
                }

                if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok && this.database != null)
                {
                    // Runs before the database save so that any time bands it adds are written by
                    // the same save. tmpAddedHolidays tells whether anything was added.
                    tmpReturnCode = this.database.AddMissingTimeBands(out tmpAddedHolidays);

                    if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Added time bands force a database save even when the caller did not
                        // select it: promotion settings are flagged, Database is switched on, and
                        // the time-band XML is marked edited. tmpSubPackages can be the caller's
                        // or the review's object, so that object also ends up with Database on.
                        if (tmpAddedHolidays == true)
                        {
                            this.SetEdited(GigaTouchGlobal.PackageContentType.PromotionSettings);
                            tmpSubPackages.Database = true;
                            this.database.TimeBandsXml.SetEdited(true);
                        }
                    }

                    // The database saves when Database or Planogram is selected, including when
                    // the time-band step just switched Database on.
                    if (tmpSubPackages.Database == true || tmpSubPackages.Planogram == true)
                    {
                        tmpReturnCode = this.database.Save(saveMode, pForceIfNotEdited);
                    }
                }
                if (tmpReturnCode != GigaTouchGlobal.RetCodes.Ok)
                {
                    // Same report format as after the MMI step.
                    if (pErrorMessages.Count > 0)
                    {
                        pErrorMessages.Add(Environment.NewLine);
                    }

                    pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(tmpReturnCode));
                    pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(tmpReturnCode) + Environment.NewLine);

                    if (tmpErrorMessages != null)
                    {
                        pErrorMessages.AddRange(tmpErrorMessages);
                    }
                }

                // Add missing modules
                if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Pack runs after both saves, so it packs the files they just wrote. Forcing
                    // the save turns the module-necessity check off: pForceIfNotEdited true means
                    // false is passed.
                    tmpReturnCode = this.Pack(tmpSubPackages, !pForceIfNotEdited, pGlobalsOnly, out tmpErrorMessages);
                }
                if (tmpReturnCode != GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pErrorMessages.Count > 0)
                    {
                        pErrorMessages.Add(Environment.NewLine);
                    }
                   
                    pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(tmpReturnCode));
                    pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(tmpReturnCode) + Environment.NewLine);

                    if (tmpErrorMessages != null)
                    {
                        pErrorMessages.AddRange(tmpErrorMessages);
                    }
                }

                // Reset edited flag on structure
                if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok && this.mmi != null)
                {
                    // Flags are cleared last, after Pack has used the structures. A failure
                    // anywhere before this leaves them set, so the modules still count as edited
                    // afterwards.
                    tmpReturnCode = this.mmi.ResetEditedFlagOnStructure();
                }
                if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok && this.database != null)
                {
                    tmpReturnCode = this.database.ResetEditedFlagOnStructure();
                }
            }
            catch (Exception tmpException)
            {
                // An exception ends the save with the logged code but adds nothing to
                // pErrorMessages.
                tmpReturnCode = GigaTouchGlobal.WriteException(tmpException);
            }

            return tmpReturnCode;
        }

        /// <summary>
        /// Checks if the package is edited.
        /// </summary>
        /// <returns>Return Boolean.</returns>
        public bool CheckIfEdited()
        {
            // Becomes true as soon as any module in either open structure is edited. A missing
            // part, structure or module list counts as not edited.
            bool tmpEdited = false;

            try
            {
                if (this.mmi != null && this.mmi.Structure != null && this.mmi.Structure.Body != null && this.mmi.Structure.Body.Modules != null && this.mmi.Structure.Body.Modules.Modules != null)
                {
                    for (int i = 0; i < this.mmi.Structure.Body.Modules.Modules.Count; i++)
                    {
                        if (this.mmi.Structure.Body.Modules.Modules[i].Edited == true)
                        {
                            tmpEdited = true;
                            break;
                        }
                    }
                }
                // The database loop runs even when the MMI already reported an edit; it can only
                // turn the result from false to true.
                if (this.database != null && this.database.Structure != null && this.database.Structure.Body != null && this.database.Structure.Body.Modules != null && this.database.Structure.Body.Modules.Modules != null)
                {
                    for (int i = 0; i < this.database.Structure.Body.Modules.Modules.Count; i++)
                    {
                        if (this.database.Structure.Body.Modules.Modules[i].Edited == true)
                        {
                            tmpEdited = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception tmpException)
            {
                // Failures are only logged; the result is whatever was found before the exception.
                GigaTouchGlobal.WriteException(tmpException);
            }

            return tmpEdited;
        }

        /// <summary>
        /// Checks if the package is edited.
        /// </summary>
        /// <param name="pContentType">Enumerator indicating the content type (xml or id).</param>
        /// <returns>Return Boolean.</returns>
        public bool CheckIfEdited(GigaTouchGlobal.PackageContentType pContentType) { return this.CheckIfEdited(pContentType, 1); }

        /// <summary>
        /// Checks if the package is edited.
        /// </summary>
        /// <param name="pContentType">Enumerator indicating the content type (xml or id).</param>
        /// <param name="pModuleCounter">An integer indicating the module counter.</param>
        /// <returns>Return Boolean.</returns>
        public bool CheckIfEdited(GigaTouchGlobal.PackageContentType pContentType, int pModuleCounter)
        {
            bool tmpEdited = false;
            // Unknown is kept for content types the switch does not list, and is then looked up
            // like any other subtype.
            VallaNexEnums.MMIModuleSubtype tmpType = VallaNexEnums.MMIModuleSubtype.Unknown;

            try
            {
                // Maps a content type to the module subtype that stores it. All global-variable
                // kinds and the state machine share the user-interface structure module, and
                // selection definitions and key selection lists share the layout module; for
                // example, GlobalVariable_Rss maps to UserInterfaceStructure.
                switch (pContentType)
                {
                    case GigaTouchGlobal.PackageContentType.PlaylistSetting:
                        tmpType = VallaNexEnums.MMIModuleSubtype.PlaylistSettings;
                        break;
                    case GigaTouchGlobal.PackageContentType.GlobalVariable:
                        tmpType = VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure;
                        break;
                    case GigaTouchGlobal.PackageContentType.GlobalVariable_Font:
                        tmpType = VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure;
                        break;
                    case GigaTouchGlobal.PackageContentType.GlobalVariable_Rss:
                        tmpType = VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure;
                        break;
                    case GigaTouchGlobal.PackageContentType.GlobalVariable_Selection:
                        tmpType = VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure;
                        break;
                    case GigaTouchGlobal.PackageContentType.GlobalVariable_Playlist:
                        tmpType = VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure;
                        break;
                    case GigaTouchGlobal.PackageContentType.GlobalVariable_BrandCategoriesBatteryPromo:
                        tmpType = VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure;
                        break;
                    case GigaTouchGlobal.PackageContentType.StateMachine:
                        tmpType = VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure;
                        break;
                    case GigaTouchGlobal.PackageContentType.Message:
                        tmpType = VallaNexEnums.MMIModuleSubtype.MessagesArchive;
                        break;
                    case GigaTouchGlobal.PackageContentType.SelectionDefinition:
                        tmpType = VallaNexEnums.MMIModuleSubtype.LayoutUIInfo;
                        break;
                    case GigaTouchGlobal.PackageContentType.KeySelectionList:
                        tmpType = VallaNexEnums.MMIModuleSubtype.LayoutUIInfo;
                        break;
                    case GigaTouchGlobal.PackageContentType.PictureFile:
                        tmpType = VallaNexEnums.MMIModuleSubtype.PicturesArchive;
                        break;
                    case GigaTouchGlobal.PackageContentType.AnimationFile:
                        tmpType = VallaNexEnums.MMIModuleSubtype.AnimationsArchive;
                        break;
                    case GigaTouchGlobal.PackageContentType.SelectionPictureFile:
                        tmpType = VallaNexEnums.MMIModuleSubtype.SelectionsArchive;
                        break;
                    case GigaTouchGlobal.PackageContentType.PlaylistFile:
                        tmpType = VallaNexEnums.MMIModuleSubtype.PlaylistArchive;
                        break;
                    case GigaTouchGlobal.PackageContentType.StartupPictureFile:
                        tmpType = VallaNexEnums.MMIModuleSubtype.StartupPictures;
                        break;
                    case GigaTouchGlobal.PackageContentType.ProductInfoPicture:
                        tmpType = VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive;
                        break;
                    case GigaTouchGlobal.PackageContentType.ProductSelectionPicture:
                        tmpType = VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive;
                        break;
                    case GigaTouchGlobal.PackageContentType.ProductSettings:
                        tmpType = VallaNexEnums.MMIModuleSubtype.ProductsSettings;
                        break;
                    case GigaTouchGlobal.PackageContentType.CategoryPicture:
                        tmpType = VallaNexEnums.MMIModuleSubtype.CategoriesArchive;
                        break;
                    case GigaTouchGlobal.PackageContentType.CategorySettings:
                        tmpType = VallaNexEnums.MMIModuleSubtype.CategoriesSettings;
                        break;
                    case GigaTouchGlobal.PackageContentType.PromotionPicture:
                        tmpType = VallaNexEnums.MMIModuleSubtype.PromotionsArchive;
                        break;
                    case GigaTouchGlobal.PackageContentType.PromotionSettings:
                        tmpType = VallaNexEnums.MMIModuleSubtype.PromotionsSettings;
                        break;
                    case GigaTouchGlobal.PackageContentType.Planograms:
                        tmpType = VallaNexEnums.MMIModuleSubtype.PlanogramsArchive;
                        break;
                }
                
                // The actual lookup is done by the private overload below, which searches both
                // structures.
                tmpEdited = this.CheckIfEdited(tmpType, pModuleCounter);
            }
            catch (Exception tmpException)
            {
                // An exception is logged and false is returned.
                GigaTouchGlobal.WriteException(tmpException);
            }

            return tmpEdited;
        }

        /// <summary>
        /// Checks if the package is edited.
        /// </summary>
        /// <param name="pModuleSubType">Enumerator indicating the Subtype of the MMI Module.</param>
        /// <param name="pModuleCounter">An integer indicating the module counter.</param>
        /// <returns>Return Boolean.</returns>
        private bool CheckIfEdited(VallaNexEnums.MMIModuleSubtype pModuleSubType, int pModuleCounter)
        {
            // false is returned when an exception is caught below.
            bool tmpEdited = false;
            XmlConversion.XmlCommon_Module tmpModule = null;

            try
            {
                if (this.mmi != null && this.mmi.Structure != null)
                {
                    // The MMI structure is looked up first and only stays the answer when the
                    // database has no such module.
                    tmpModule = this.mmi.Structure.GetModule(pModuleSubType);
                }
                // When both structures hold the module, the database lookup replaces the MMI result, so
                // the database module decides the answer.
                if (this.database != null && this.database.Structure != null)
                {
                    tmpModule = this.database.Structure.GetModule(pModuleSubType) ?? tmpModule;
                }
                tmpEdited = tmpModule.Edited;
            }
            catch (Exception tmpException)
            {
                GigaTouchGlobal.WriteException(tmpException);
            }

            return tmpEdited;
        }

        /// <summary>
        /// Checks if the package needs to be saved.
        /// </summary>
        /// <param name="pGroupType">Enumerator indicating the group type.</param>
        /// <returns>Return Boolean.</returns>
        public bool NeedsToBeSaved(ReviewPanel.ReviewManager.ReviewGroupType pGroupType)
        {
            // Looks at the first review group of the given type. Only an explicit False in its
            // Saved flag means a save is needed, so True and any other Tribool value give false;
            // no review or no matching group also gives false.
            bool tmpNeedsToBeSaved = false;

            try
            {
                if (this.packageReview != null)
                {
                    for (int i = 0; i < this.packageReview.Groups.Count; i++)
                    {
                        if (this.packageReview.Groups[i].Type == pGroupType)
                        {
                            // Example: a group whose Saved is False gives true; after Close
                            // normalises the groups, the same call gives false.
                            tmpNeedsToBeSaved = this.packageReview.Groups[i].Saved == GigaTouchGlobal.Tribool.False ? true : false;
                            break;
                        }
                    }
                }
            }
            catch (Exception tmpException)
            {
                GigaTouchGlobal.WriteException(tmpException);
            }

            return tmpNeedsToBeSaved;
        }

        /// <summary>
        /// Checks if the package needs to be sent.
        /// </summary>
        /// <param name="pGroupType">Enumerator indicating the group type.</param>
        /// <returns>Return Boolean.</returns>
        public bool NeedsToBeSent(ReviewPanel.ReviewManager.ReviewGroupType pGroupType)
        {
            // Same lookup as NeedsToBeSaved, but on the group's Sent flag: only an explicit False
            // means the group still has to be sent.
            bool tmpNeedsToBeSent = false;

            try
            {
                if (this.packageReview != null)
                {
                    for (int i = 0; i < this.packageReview.Groups.Count; i++)
                    {
                        if (this.packageReview.Groups[i].Type == pGroupType)
                        {
                            tmpNeedsToBeSent = this.packageReview.Groups[i].Sent == GigaTouchGlobal.Tribool.False ? true : false;
                            break;
                        }
                    }
                }
            }
            catch (Exception tmpException)
            {
                GigaTouchGlobal.WriteException(tmpException);
            }

            return tmpNeedsToBeSent;
        }

        /// <summary>
        /// Sets the given file as edited.
        /// </summary>
        /// <returns>Return code.</returns>
        public GigaTouchGlobal.RetCodes SetEdited(string pFileName) { return this.SetEdited(pFileName, true); }

        /// <summary>
        /// The review maps the file name to the module subtypes, module counters and MMI XML file
        /// that hold it, and updates its own group. Those results then flag the modules and the XML
        /// file. Without a review nothing is marked and Ok is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(string pFileName, bool pStateToSet)
        {
            GigaTouchGlobal.RetCodes tmpReturnCode = GigaTouchGlobal.RetCodes.Ok;
            List<VallaNexEnums.MMIModuleSubtype> tmpModuleSubTypes = new List<VallaNexEnums.MMIModuleSubtype>();
            List<int> tmpModuleCounters = new List<int>();
            GigaTouchGlobal.MMIXmlFile tmpXmlFile = GigaTouchGlobal.MMIXmlFile.None;
            
            try
            {
                if (this.packageReview != null)
                {
                    tmpReturnCode = this.packageReview.SetGroupEdited(pFileName, pStateToSet, out tmpModuleSubTypes, out tmpModuleCounters, out tmpXmlFile);
                    if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Modules are flagged before the XML file, and each step runs only if the
                        // previous one returned Ok.
                        tmpReturnCode = this.SetEdited(pStateToSet, tmpModuleSubTypes, tmpModuleCounters);
                    }
                    if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        tmpReturnCode = this.SetEdited(pStateToSet, tmpXmlFile);
                    }
                }
            }
            catch (Exception tmpException)
            {
                tmpReturnCode = GigaTouchGlobal.WriteException(tmpException);
            }

            return tmpReturnCode;
        }

        /// <summary>
        /// Sets the given content type as edited.
        /// </summary>
        /// <param name="pEditedFile">An enum value referring to the type of content to be saved (Playlists, Playlist settings, Promotions, Promotions settings etc.).</param>
        /// <returns>Return code.</returns>
        public GigaTouchGlobal.RetCodes SetEdited(GigaTouchGlobal.PackageContentType pEditedFile) { return this.SetEdited(pEditedFile, true); }

        public GigaTouchGlobal.RetCodes SetEdited(GigaTouchGlobal.PackageContentType pEditedFile, bool pStateToSet) { return this.SetEdited(pEditedFile, Editors.editorPlaylists.PlaylistType.None, pStateToSet); }

        public GigaTouchGlobal.RetCodes SetEdited(GigaTouchGlobal.PackageContentType pEditedFile, Editors.editorPlaylists.PlaylistType pPlaylistType) { return this.SetEdited(pEditedFile, pPlaylistType, true); }
        
        /// <summary>
        /// Unlike the file-name overload, the module and XML steps run even without a review; the
        /// lists then stay empty and the XML file stays None, so nothing changes.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetEdited(GigaTouchGlobal.PackageContentType pEditedFile, Editors.editorPlaylists.PlaylistType pPlaylistType, bool pStateToSet)
        {
            GigaTouchGlobal.RetCodes tmpReturnCode = GigaTouchGlobal.RetCodes.Ok;
            List<VallaNexEnums.MMIModuleSubtype> tmpModuleSubTypes = new List<VallaNexEnums.MMIModuleSubtype>();
            List<int> tmpModuleCounters = new List<int>();
            GigaTouchGlobal.MMIXmlFile tmpXmlFile = GigaTouchGlobal.MMIXmlFile.None;

            try
            {
                if (this.packageReview != null)
                {
                    // pPlaylistType is passed on to the review; the shorter overloads pass
                    // PlaylistType.None.
                    tmpReturnCode = this.packageReview.SetGroupEdited(pEditedFile, pPlaylistType, pStateToSet, out tmpModuleSubTypes, out tmpModuleCounters, out tmpXmlFile);
                }

                if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    tmpReturnCode = this.SetEdited(pStateToSet, tmpModuleSubTypes, tmpModuleCounters);
                }

                if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    tmpReturnCode = this.SetEdited(pStateToSet, tmpXmlFile);
                }
            }
                
            catch (Exception tmpException)
            {
                tmpReturnCode = GigaTouchGlobal.WriteException(tmpException);
            }

            return tmpReturnCode;
        }

        /// <summary>
        /// Sets a file as edited.
        /// </summary>
        /// <param name="pModuleSubTypes">List of MMI Module SubTypes to be set as edited.</param>
        /// <param name="pModuleCounters">List of indexes of files to be set as edited.</param>
        /// <returns>Return code.</returns>
        private GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet, List<VallaNexEnums.MMIModuleSubtype> pModuleSubTypes, List<int> pModuleCounters) 
        {
            GigaTouchGlobal.RetCodes tmpReturnCode = GigaTouchGlobal.RetCodes.Ok;
            int tmpModuleIndex = -1;
            
            try
            {
                // The lists are read in step: entry i of pModuleCounters is the counter for entry
                // i of pModuleSubTypes, so it must be at least as long. A shorter list throws, and
                // the catch turns that into an error code.
                if (this.mmi != null && this.mmi.Structure != null && pModuleSubTypes != null && pModuleCounters != null)
                {
                    for (int i = 0; i < pModuleSubTypes.Count; i++)
                    {
                        tmpModuleIndex = this.mmi.Structure.GetModuleIndex(pModuleSubTypes[i], pModuleCounters[i]);
                        // -1 means this structure has no module of that subtype and counter, so
                        // the pair is skipped here.
                        if (tmpModuleIndex != -1)
                        {
                            this.mmi.Structure.Body.Modules.Modules[tmpModuleIndex].Edited = pStateToSet;
                        }
                    }
                }

                // The same pairs are applied to the database structure, since a subtype may live
                // in either structure.
                if (this.database != null && this.database.Structure != null && pModuleSubTypes != null && pModuleCounters != null)
                {
                    for (int i = 0; i < pModuleSubTypes.Count; i++)
                    {
                        tmpModuleIndex = this.database.Structure.GetModuleIndex(pModuleSubTypes[i], pModuleCounters[i]);
                        if (tmpModuleIndex != -1)
                        {
                            this.database.Structure.Body.Modules.Modules[tmpModuleIndex].Edited = pStateToSet;
                        }
                    }
                }
            }
            catch (Exception tmpException)
            {
                tmpReturnCode = GigaTouchGlobal.WriteException(tmpException);
            }

            return tmpReturnCode;
        }

        /// <summary>
        /// Sets a file as edited.
        /// </summary>
        /// <param name="pEditedXml">An enum value referring to Xml file to be saved in MMI (Global.XML, SelectionDefinitions.SDF etc.).</param>
        /// <returns>Return code.</returns>
        private GigaTouchGlobal.RetCodes SetEdited(bool pStateToSet, GigaTouchGlobal.MMIXmlFile pEditedXml)
        {
            GigaTouchGlobal.RetCodes tmpReturnCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Maps the XML file to the MMI XML objects to flag; None and any value not listed
                // change nothing.
                switch (pEditedXml)
	            {
		            case GigaTouchGlobal.MMIXmlFile.Globals:
			            this.mmi.GlobalXml.SetEdited(pStateToSet);
                        break;
		            case GigaTouchGlobal.MMIXmlFile.KeyselectionLists:
			            this.mmi.KeySelectionListXml.SetEdited(pStateToSet);
                        break;
		            case GigaTouchGlobal.MMIXmlFile.Messages:
			            // Messages are kept in two XML objects, TS and VM, and both are flagged
			            // together.
			            this.mmi.MessagesTSXml.SetEdited(pStateToSet);
                        this.mmi.MessagesVMXml.SetEdited(pStateToSet);
                        break;
		            case GigaTouchGlobal.MMIXmlFile.Playlists:
                        // In Old playlist mode the playlists are flagged through the globals XML;
                        // in any other mode the separate playlists XML is flagged.
                        if (this.mmi.PlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Old)
                        {
                            this.mmi.GlobalXml.SetEdited(pStateToSet);
                        }
                        else
                        {
                            this.mmi.PlaylistsXml.SetEdited(pStateToSet);
                        }
                        break;
		            case GigaTouchGlobal.MMIXmlFile.Selections:
			            this.mmi.SelectionsXml.SetEdited(pStateToSet);
                        break;
		            case GigaTouchGlobal.MMIXmlFile.StateMachine:
			            this.mmi.StateMachineXml.SetEdited(pStateToSet);
                        break;
	            }
            }
            catch (Exception tmpException)
            {
                tmpReturnCode = GigaTouchGlobal.WriteException(tmpException);
            }

            return tmpReturnCode;
        }

        /// <summary>
        /// Performs a faster check on a single archive.
        /// </summary>
        /// <param name="pFullName">A string value referring to the full path of the archive to be checked.</param>
        /// <param name="pErrorInMsg">A boolean value referring to the type of found errors display method.</param>
        /// <param name="pNode">A reference to the resulting RepositoryNode.</param>
        /// <param name="pResults">A list of test results.</param>
        /// <returns>Return code.</returns>
        public static GigaTouchGlobal.RetCodes FastCheck(string pFullName, bool pErrorInMsg, out RepositoryNode pNode, out List<TestResult> pResults)
        {
            // Static, so it works on an archive path without an open package. The MMI check, the
            // database check, opening the package structure, and the setup and firmware checks run
            // in order, each only after the previous one returned Ok; pNode is filled only when
            // all succeed.
            GigaTouchGlobal.RetCodes tmpReturnCode = GigaTouchGlobal.RetCodes.Ok;
            List<TestResult> tmpTestResults = new List<TestResult>();
            FirmwareRepositorySubNode tmpFirmware = null;
            MMIRepositorySubNode tmpMMI = null;
            PlaylistRepositorySubNode tmpPlaylist = null;
            SetupRepositorySubNode tmpSetup = null;
            DatabaseRepositorySubNode tmpDatabase = null;
            PlanogramRepositorySubNode tmpPlanograms = null;
            PackageStructure tmpBinStructure = null;
            pNode = new RepositoryNode();
            pResults = new List<TestResult>();

            try
            {
                tmpReturnCode = MMI.FastCheck(pFullName, pErrorInMsg, out tmpMMI, out tmpPlaylist, out tmpTestResults);
                // Test results are collected even when a check fails, so the caller sees what the
                // failing step found.
                if (tmpTestResults != null)
                {
                    pResults.AddRange(tmpTestResults);
                }
                if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    tmpReturnCode = Database.FastCheck(pFullName, pErrorInMsg, out tmpDatabase, out tmpPlanograms, out tmpTestResults);
                    if (tmpTestResults != null)
                    {
                        pResults.AddRange(tmpTestResults);
                    }
                }
                if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Setup and firmware availability are read from the archive's package
                    // structure, not from the MMI or database checks.
                    tmpBinStructure = new PackageStructure();
                    tmpReturnCode = tmpBinStructure.Open(pFullName);
                    if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        tmpReturnCode = CheckIfSetupModuleIsAvailableOnBinStructure(tmpBinStructure, out tmpSetup);
                    }
                    if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        tmpReturnCode = CheckIfFirmwareModulesAreAvailableOnBinStructure(tmpBinStructure, out tmpFirmware);
                    }
                }

                if (tmpReturnCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The name is the file name without its extension; for example,
                    // C:\Repo\Sub\Shop.MMi gives Shop.
                    pNode.Name = SystemUtil.GetFileName_noExt(pFullName);                    
        
                    // The temporary-files root is tested before the repository root. Trimming the
                    // trailing backslash lets a root with or without one match the same way. If
                    // pFullName lies under neither root, RelativePath keeps its default.
                    if (pFullName.StartsWith(GTGlobal.TemporaryFilesManager.TempPath.TrimEnd('\\')))
                    {
                        pNode.RelativePath = SystemUtil.GetFolderPath(SystemUtil.GetRelativePath(pFullName, GTGlobal.TemporaryFilesManager.TempPath.TrimEnd('\\')));    
                    } 
                    else if (pFullName.StartsWith(GTGlobal.PathManager.RepositoryPath.TrimEnd('\\')))
                    {
                        pNode.RelativePath = SystemUtil.GetFolderPath(SystemUtil.GetRelativePath(pFullName, GTGlobal.PathManager.RepositoryPath.TrimEnd('\\')));
                    }
                    // Each sub-node is whatever its check returned through its out parameter.
                    pNode.Type = GigaTouchGlobal.ArchiveObject.Package;
                    pNode.NodeMMI = tmpMMI;
                    pNode.NodePlaylist = tmpPlaylist;
                    pNode.NodeSetup = tmpSetup;
                    pNode.NodeDatabase = tmpDatabase;
                    pNode.NodePlanogram = tmpPlanograms;
                    pNode.NodeFirmware = tmpFirmware;
                }
            }
            catch (Exception tmpException)
            {
                // An exception is logged and returned as a code; pNode then stays as created, with
                // no name or sub-nodes set by this method.
                tmpReturnCode = GigaTouchGlobal.WriteException(tmpException);
            }

            return tmpReturnCode;
        }
    }
}
