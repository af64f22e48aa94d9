/*
 * Builds the four lists of context-menu entries that the package browser offers: one for blank
 * space in the package grid, one for the structure, one for folders and one for packages.
 * InitContextMenu first resets a shared CustomContextMenu. It then creates every entry with
 * InitAsCommand, InitAsInformation or InitAsSeparator, always passing that same menu, and stores
 * the entries in the blankSpaceContextCommands, structureContextCommands, folderContextCommands
 * and packageContextCommands fields. Entries that belong together are gathered under a header
 * command, whose MenuItems receive them as one array once the group is complete. Failures come
 * back as the returned code rather than as an exception.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using GigaTouch.Localization;
using Infragistics.Win.UltraWinListView;

namespace GigaTouch.Package {
    #region BrowserOfPackages
    /// <summary>
    /// Class to manage the browser of packages
    /// </summary>
    /// <remarks>
    /// Inherits from:
    /// User control
    /// </remarks>
    internal partial class BrowserOfPackages : UserControl {

        #region Public method(s)
        /// <summary>
        /// Init the context menu
        /// </summary>
        public GigaTouchGlobal.RetCodes InitContextMenu() {
            // Returns Ok unless Init reports otherwise or an exception is caught. Nothing is
            // thrown out of this method, so callers must check the code.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // specificItems collects the children of whichever group is being built. Each group
            // header step replaces it with a new list, and it is reset to null at the start of
            // each of the four command lists. A child added before any header step has created a
            // list throws a NullReferenceException, which ends the build in the catch.
            List<CustomContextItem> specificItems = null;
            // The header variables are shared across the lists. ioItem and editItem are each
            // assigned three times and dbItem twice, while mmiItem, playlistItem, setupItem and
            // planogramItem are assigned once, in the package list. Each assignment creates a new
            // object, so a header already added to an earlier list keeps its own children.
            // Dropping a new CustomContextItem step would reinitialise the same object and add it
            // to a second list, with the new children appended to the old ones.
            CustomContextItem ioItem = null;
            CustomContextItem editItem = null;
            CustomContextItem adminItem = null;
            CustomContextItem dbItem = null;
            CustomContextItem mmiItem = null;
            CustomContextItem playlistItem = null;
            CustomContextItem setupItem = null;
            CustomContextItem planogramItem = null;
            // Everything from clearing the grid's menu to the last AddRange runs inside this one
            // try. A throw from any step, Init included, stops the rebuild at that point.
            try {
                // Clean context menu
                grdPackages.ContextMenu = null;
                // This method clears the grid's own ContextMenu and never sets it again. An
                // existing menu is emptied rather than replaced, so repeated calls reuse one
                // instance and don't pile items from earlier calls on top of the new lists.
                if (contextMenu == null) {
                    // On a first call no menu exists yet, so it is created here and kept in the
                    // contextMenu field. Every entry built below receives that field as its first
                    // argument.
                    contextMenu = new CustomContextMenu();
                } else {
                    contextMenu.ClearItems();
                }
                // When Init does not return Ok, the whole outer block is skipped. None of the four
                // command lists is reassigned, so each keeps what an earlier call built, or stays
                // null on a first call. The grid has still lost its ContextMenu and the menu has
                // already been cleared at that point.
                retCode = contextMenu.Init();
                // Init runs on both a newly created menu and a cleared one, so a reused menu is
                // initialised again before any entries are made for it.
                if (retCode == GigaTouchGlobal.RetCodes.Ok) {

                    // Context menu for grid of packages (blank space)
                    blankSpaceContextCommands = new List<CustomContextItem>();
                    // Blank-space commands form a flat list with no groups, information rows or
                    // separators, in this order: Import, Unfold all, Fold all, Sync.
                    specificItems = null;
                    // item holds every single entry in all four lists in turn. Each new
                    // CustomContextItem step overwrites it, so the Add that follows each step must
                    // run before the next step, or the earlier entry is never stored.
                    CustomContextItem item = null;
                    // Every step is guarded by retCode, but inside this block retCode is only ever
                    // set by Init. A step that fails shows up as an exception and goes to the
                    // catch, not as a skipped guard. New steps that should stop the build must
                    // either throw or assign retCode.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_Import", new EventHandler(cmdImportPackageFromContext_Click), Shortcut.CtrlI, GigaTouchGlobal.Icon_cmdImport);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        blankSpaceContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // Unfold all comes before Fold all here, while the structure edit group
                        // puts Fold all first. Both places use the same handlers and the Ctrl+U
                        // and Ctrl+Y shortcuts.
                        item.InitAsCommand(contextMenu, "cmdName_UnfoldAll", new EventHandler(cmdUnfoldAllFromContext_Click), Shortcut.CtrlU, GigaTouchGlobal.Icon_cmdUnfoldAll);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        blankSpaceContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_FoldAll", new EventHandler(cmdFoldAllFromContext_Click), Shortcut.CtrlY, GigaTouchGlobal.Icon_cmdFoldAll);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        blankSpaceContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // Sync is the last blank-space entry. When the build succeeds,
                        // blankSpaceContextCommands holds exactly four items: Import, Unfold all,
                        // Fold all and Sync.
                        item.InitAsCommand(contextMenu, "cmdName_Sync", new EventHandler(cmdSyncFromContext_Click), Shortcut.CtrlS, GigaTouchGlobal.Icon_cmdSync);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // Blank-space entries go straight into blankSpaceContextCommands. None of
                        // them sits under a header, so this list never touches specificItems.
                        blankSpaceContextCommands.Add(item);
                    }

                    // Context menu for structure
                    structureContextCommands = new List<CustomContextItem>();
                    // Structure menu: three information rows (description, structure version, last
                    // edited), a separator, then I/O, edit, administration and database groups,
                    // each separated from the next.
                    specificItems = null;
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // The description row takes its key from the columnName_Description field,
                        // while the other two rows use literal keys. A change to that field also
                        // changes the description rows of the folder and package lists.
                        item.InitAsInformation(contextMenu, columnName_Description);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // Each list field is replaced by a new List rather than cleared. Any
                        // reference to the old list taken before this call therefore still holds
                        // the old entries, and the new list holds only what this call adds.
                        structureContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // This call passes only the menu and a key. The package database group
                        // further down uses a longer form that also passes a prefix text and an
                        // empty string.
                        item.InitAsInformation(contextMenu, "StructureVersion");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        structureContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // LastEdited is a top-level row here. The package database group uses the
                        // same key for a row nested under its header.
                        item.InitAsInformation(contextMenu, "LastEdited");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        structureContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // A separator is an ordinary CustomContextItem built with InitAsSeparator
                        // and added like any other entry, so its position is set only by the order
                        // of the Add calls.
                        item.InitAsSeparator(contextMenu);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        structureContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // In-out group
                        ioItem = new CustomContextItem();
                        // A group header is a command with a null handler and Shortcut.None. Its
                        // children are collected in specificItems and attached with one AddRange
                        // once the group is complete. That AddRange must come after the last child
                        // is added, or later children are left out.
                        ioItem.InitAsCommand(contextMenu, "grpName_PackageIO", null, Shortcut.None, GigaTouchGlobal.Icon_cmdIO);
                        // Each group gets a fresh list. MenuItems receives a ToArray copy anyway,
                        // so reassigning specificItems for the next group cannot alter a group
                        // that is already attached.
                        specificItems = new List<CustomContextItem>();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // The structure I/O group holds a single command, Import. Even a one-child
                        // group still goes through the header, new list and AddRange steps.
                        item.InitAsCommand(contextMenu, "cmdName_Import", new EventHandler(cmdImportPackageFromContext_Click), Shortcut.CtrlI, GigaTouchGlobal.Icon_cmdImport);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // Children appear in the order they were added to specificItems. The
                        // header goes into structureContextCommands only after its children are
                        // attached.
                        ioItem.MenuItems.AddRange(specificItems.ToArray());
                        structureContextCommands.Add(ioItem);
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // Every separator between groups is a new object. The same separator
                        // instance is never added twice, to this list or to any other.
                        item.InitAsSeparator(contextMenu);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        structureContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // Edit group
                        editItem = new CustomContextItem();
                        // The structure edit group offers Paste, Edit description, Fold all,
                        // Unfold all and Add folder only. Cut, copy, duplicate, rename and remove
                        // appear in the folder and package lists but never for the structure
                        // itself.
                        editItem.InitAsCommand(contextMenu, "grpName_Structure", null, Shortcut.None, GigaTouchGlobal.Icon_cmdEdit);
                        specificItems = new List<CustomContextItem>();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_Paste", new EventHandler(cmdPasteFromContext_Click), Shortcut.CtrlV, GigaTouchGlobal.Icon_cmdPaste);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_EditDescription", new EventHandler(cmdEditDescriptionFromContext_Click), Shortcut.CtrlD, GigaTouchGlobal.Icon_cmdEditDescription);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // Paste, Edit description and Add folder are the only commands found in
                        // all three edit groups. Fold all and Unfold all appear in the structure
                        // edit group alone.
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_FoldAll", new EventHandler(cmdFoldAllFromContext_Click), Shortcut.CtrlY, GigaTouchGlobal.Icon_cmdFoldAll);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_UnfoldAll", new EventHandler(cmdUnfoldAllFromContext_Click), Shortcut.CtrlU, GigaTouchGlobal.Icon_cmdUnfoldAll);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // Add folder with Ctrl+A is the last child of the structure edit group.
                        // The folder and package edit groups end with it as well.
                        item.InitAsCommand(contextMenu, "cmdName_AddFolder", new EventHandler(cmdAddFolderFromContext_Click), Shortcut.CtrlA, GigaTouchGlobal.Icon_cmdAddFolder);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // With the five children above, editItem receives an array of five entries
                        // here. A group whose specificItems stayed empty would still be added to
                        // the list, as a header with no children.
                        editItem.MenuItems.AddRange(specificItems.ToArray());
                        structureContextCommands.Add(editItem);
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsSeparator(contextMenu);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        structureContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // Administration group
                        adminItem = new CustomContextItem();
                        // Backup and restore of the collection and of the database carry no
                        // shortcut. Sync keeps Ctrl+S, the same as in the blank-space list.
                        adminItem.InitAsCommand(contextMenu, "grpName_StructureAdministration", null, Shortcut.None, GigaTouchGlobal.Icon_cmdAdministration);
                        specificItems = new List<CustomContextItem>();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_Sync", new EventHandler(cmdSyncFromContext_Click), Shortcut.CtrlS, GigaTouchGlobal.Icon_cmdSync);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_BackupCollection", new EventHandler(cmdBackupCollectionFromContext_Click), Shortcut.None, GigaTouchGlobal.Icon_cmdBackupCollection);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_RestoreCollection", new EventHandler(cmdRestoreCollectionFromContext_Click), Shortcut.None, GigaTouchGlobal.Icon_cmdRestoreCollection);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_BackupDatabase", new EventHandler(cmdBackupDatabaseFromContext_Click), Shortcut.None, GigaTouchGlobal.Icon_cmdBackupDatabase);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_RestoreDatabase", new EventHandler(cmdRestoreDatabaseFromContext_Click), Shortcut.None, GigaTouchGlobal.Icon_cmdRestoreDatabase);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // The administration header receives five children in this order: Sync,
                        // Backup collection, Restore collection, Backup database, Restore
                        // database.
                        adminItem.MenuItems.AddRange(specificItems.ToArray());
                        structureContextCommands.Add(adminItem);
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsSeparator(contextMenu);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        structureContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // Database group
                        dbItem = new CustomContextItem();
                        // The structure's database header uses the literal key "DatabaseGT" and
                        // cmdOpenDatabaseGTFromContext_Click. The package database group further
                        // down uses columnName_DatabaseSubNode and
                        // cmdOpenDatabaseFromContext_Click. The two are separate handlers and must
                        // not be swapped.
                        dbItem.InitAsCommand(contextMenu, "DatabaseGT", null, Shortcut.None, GigaTouchGlobal.Icon_nodeDatabase);
                        specificItems = new List<CustomContextItem>();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // This single child reuses the cmdName_OpenDatabase key of the package
                        // database group, but with Icon_cmdOpenDatabaseGT instead of
                        // Icon_cmdOpenDatabase.
                        item.InitAsCommand(contextMenu, "cmdName_OpenDatabase", new EventHandler(cmdOpenDatabaseGTFromContext_Click), Shortcut.None, GigaTouchGlobal.Icon_cmdOpenDatabaseGT);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        dbItem.MenuItems.AddRange(specificItems.ToArray());
                        // After this Add the structure list is complete. Three information rows
                        // plus four groups, each preceded by a separator, give eleven top-level
                        // entries.
                        structureContextCommands.Add(dbItem);
                    }

                    // Context menu for folders
                    folderContextCommands = new List<CustomContextItem>();
                    // Folders show Name, Description and CreationDate. Their I/O group offers
                    // Import only; Export is added only to the package list.
                    specificItems = null;
                    // The folder list opens with a Name row, which the structure list does not
                    // have. The package list starts with the same Name key.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsInformation(contextMenu, "Name");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        folderContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsInformation(contextMenu, columnName_Description);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        folderContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // CreationDate is used only here. The package list shows Date and Source
                        // instead.
                        item.InitAsInformation(contextMenu, "CreationDate");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        folderContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsSeparator(contextMenu);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        folderContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // In-out group
                        ioItem = new CustomContextItem();
                        // The folder I/O header has its own key, grpName_FolderIO, while the
                        // structure and package I/O headers share grpName_PackageIO.
                        ioItem.InitAsCommand(contextMenu, "grpName_FolderIO", null, Shortcut.None, GigaTouchGlobal.Icon_cmdIO);
                        specificItems = new List<CustomContextItem>();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_Import", new EventHandler(cmdImportPackageFromContext_Click), Shortcut.CtrlI, GigaTouchGlobal.Icon_cmdImport);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // The folder I/O group gets one child, as many as the structure I/O group
                        // and one fewer than the package I/O group.
                        ioItem.MenuItems.AddRange(specificItems.ToArray());
                        folderContextCommands.Add(ioItem);
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsSeparator(contextMenu);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        folderContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // Edit group
                        editItem = new CustomContextItem();
                        // The folder edit group ends up with eight children in this order: Cut,
                        // Copy, Paste, Duplicate, Rename, Edit description, Remove and Add folder.
                        // The package edit group repeats all eight and inserts Check MMI, plus
                        // Unpack when enabled, before Add folder.
                        editItem.InitAsCommand(contextMenu, "grpName_Folder", null, Shortcut.None, GigaTouchGlobal.Icon_cmdEdit);
                        specificItems = new List<CustomContextItem>();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // Cut and Copy, with Ctrl+X and Ctrl+C, are the two commands the folder
                        // group adds ahead of Paste compared with the structure edit group.
                        item.InitAsCommand(contextMenu, "cmdName_Cut", new EventHandler(cmdCutFromContext_Click), Shortcut.CtrlX, GigaTouchGlobal.Icon_cmdCut);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_Copy", new EventHandler(cmdCopyFromContext_Click), Shortcut.CtrlC, GigaTouchGlobal.Icon_cmdCopy);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_Paste", new EventHandler(cmdPasteFromContext_Click), Shortcut.CtrlV, GigaTouchGlobal.Icon_cmdPaste);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // Duplicate uses Ctrl+2, Rename F2 and Remove Del. The package edit group
                        // repeats the same shortcuts, so both lists must be kept in step.
                        item.InitAsCommand(contextMenu, "cmdName_Duplicate", new EventHandler(cmdDuplicateFromContext_Click), Shortcut.Ctrl2, GigaTouchGlobal.Icon_cmdDuplicate);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_Rename", new EventHandler(cmdRenameFromContext_Click), Shortcut.F2, GigaTouchGlobal.Icon_cmdRename);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_EditDescription", new EventHandler(cmdEditDescriptionFromContext_Click), Shortcut.CtrlD, GigaTouchGlobal.Icon_cmdEditDescription);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // Remove is bound to Shortcut.Del. Apart from Rename's F2, it is the only
                        // shortcut in these lists without the Ctrl modifier.
                        item.InitAsCommand(contextMenu, "cmdName_Remove", new EventHandler(cmdRemoveFromContext_Click), Shortcut.Del, GigaTouchGlobal.Icon_cmdRemove);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_AddFolder", new EventHandler(cmdAddFolderFromContext_Click), Shortcut.CtrlA, GigaTouchGlobal.Icon_cmdAddFolder);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        editItem.MenuItems.AddRange(specificItems.ToArray());
                        // This Add completes the folder list. Three information rows, a separator,
                        // the I/O group, a separator and the edit group give seven top-level
                        // entries.
                        folderContextCommands.Add(editItem);
                    }

                    // Context menu for packages
                    packageContextCommands = new List<CustomContextItem>();
                    // Package menu: four information rows, then I/O and edit groups, then one
                    // group each for MMI, playlist, setup, database and planogram. The last five
                    // follow each other with no separators between them.
                    specificItems = null;
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsInformation(contextMenu, "Name");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        packageContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsInformation(contextMenu, columnName_Description);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        packageContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // Date and Source take the place of the folder's CreationDate row, after
                        // the Name and Description rows the two lists have in common.
                        item.InitAsInformation(contextMenu, "Date");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        packageContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsInformation(contextMenu, "Source");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        packageContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsSeparator(contextMenu);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        packageContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // In-out group
                        ioItem = new CustomContextItem();
                        // The package I/O group reuses the "grpName_PackageIO" key from the
                        // structure list but adds Export after Import.
                        ioItem.InitAsCommand(contextMenu, "grpName_PackageIO", null, Shortcut.None, GigaTouchGlobal.Icon_cmdIO);
                        specificItems = new List<CustomContextItem>();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_Import", new EventHandler(cmdImportPackageFromContext_Click), Shortcut.CtrlI, GigaTouchGlobal.Icon_cmdImport);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // Export with Ctrl+E is built only here, after Import, so the package I/O
                        // group has two children.
                        item.InitAsCommand(contextMenu, "cmdName_Export", new EventHandler(cmdExportPackageFromContext_Click), Shortcut.CtrlE, GigaTouchGlobal.Icon_cmdExport);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        ioItem.MenuItems.AddRange(specificItems.ToArray());
                        packageContextCommands.Add(ioItem);
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsSeparator(contextMenu);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        packageContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // Edit group
                        editItem = new CustomContextItem();
                        // The package edit header has its own key, grpName_Package. It uses the
                        // same Icon_cmdEdit icon as the structure and folder edit headers.
                        editItem.InitAsCommand(contextMenu, "grpName_Package", null, Shortcut.None, GigaTouchGlobal.Icon_cmdEdit);
                        specificItems = new List<CustomContextItem>();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_Cut", new EventHandler(cmdCutFromContext_Click), Shortcut.CtrlX, GigaTouchGlobal.Icon_cmdCut);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_Copy", new EventHandler(cmdCopyFromContext_Click), Shortcut.CtrlC, GigaTouchGlobal.Icon_cmdCopy);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_Paste", new EventHandler(cmdPasteFromContext_Click), Shortcut.CtrlV, GigaTouchGlobal.Icon_cmdPaste);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_Duplicate", new EventHandler(cmdDuplicateFromContext_Click), Shortcut.Ctrl2, GigaTouchGlobal.Icon_cmdDuplicate);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_Rename", new EventHandler(cmdRenameFromContext_Click), Shortcut.F2, GigaTouchGlobal.Icon_cmdRename);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_EditDescription", new EventHandler(cmdEditDescriptionFromContext_Click), Shortcut.CtrlD, GigaTouchGlobal.Icon_cmdEditDescription);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_Remove", new EventHandler(cmdRemoveFromContext_Click), Shortcut.Del, GigaTouchGlobal.Icon_cmdRemove);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // Check MMI (Ctrl+Q) appears only in the package edit group.
                        item.InitAsCommand(contextMenu, "cmdName_CheckMMI", new EventHandler(cmdCheckOnMMIFromContext_Click), Shortcut.CtrlQ, GigaTouchGlobal.Icon_cmdCheckMMI);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    // Unpack is added only when Program.SuperUser is true at the moment this runs.
                    // If the flag changes afterwards, call this method again for Unpack to appear
                    // or disappear. When present it sits between Check MMI and Add folder in the
                    // package edit group.
                    if (Program.SuperUser) {
                        // With Program.SuperUser true, the package edit group gets ten children.
                        // With it false, Unpack with Ctrl+P is skipped and the group gets nine.
                        if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                            item = new CustomContextItem();
                            item.InitAsCommand(contextMenu, "cmdName_Unpack", new EventHandler(cmdUnpackFromContext_Click), Shortcut.CtrlP, GigaTouchGlobal.Icon_cmdUnpack);
                        }
                        if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                            specificItems.Add(item);
                        }
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_AddFolder", new EventHandler(cmdAddFolderFromContext_Click), Shortcut.CtrlA, GigaTouchGlobal.Icon_cmdAddFolder);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        editItem.MenuItems.AddRange(specificItems.ToArray());
                        packageContextCommands.Add(editItem);
                    }

                    // This is the last separator added to packageContextCommands itself. The
                    // separators after it are added only inside the MMI, playlist and database
                    // groups.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsSeparator(contextMenu);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        packageContextCommands.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // MMI group
                        mmiItem = new CustomContextItem();
                        // The MMI group lists four information rows, a separator and then the open
                        // command. The playlist and database groups follow the same rows,
                        // separator, command pattern.
                        mmiItem.InitAsCommand(contextMenu, columnName_MMISubNode, null, Shortcut.None, GigaTouchGlobal.Icon_nodeMMI);
                        specificItems = new List<CustomContextItem>();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // The MMI rows use keys with an MMI_ prefix, separate from the Description
                        // key of the top-level rows.
                        item.InitAsInformation(contextMenu, "MMI_MachineType");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsInformation(contextMenu, "MMI_MMIModel");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsInformation(contextMenu, "MMI_MMIStructureVersion");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsInformation(contextMenu, "MMI_Description");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsSeparator(contextMenu);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // Open MMI has no shortcut. The same holds for every command inside the
                        // MMI, playlist, setup, database and planogram groups.
                        item.InitAsCommand(contextMenu, "cmdName_OpenMMI", new EventHandler(cmdOpenMMIFromContext_Click), Shortcut.None, GigaTouchGlobal.Icon_cmdOpenMMI);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // The MMI header receives six children: four information rows, one
                        // separator and one command.
                        mmiItem.MenuItems.AddRange(specificItems.ToArray());
                        packageContextCommands.Add(mmiItem);
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // Playlist group
                        playlistItem = new CustomContextItem();
                        // Like the MMI, setup, database and planogram headers, this header takes
                        // its key from a columnName_ field rather than a grpName_ literal.
                        playlistItem.InitAsCommand(contextMenu, columnName_PlaylistSubNode, null, Shortcut.None, GigaTouchGlobal.Icon_nodePlaylist);
                        specificItems = new List<CustomContextItem>();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // The playlist group has two information rows, machine type and machine
                        // version, half as many as the MMI group.
                        item.InitAsInformation(contextMenu, "Playlist_MachineType");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsInformation(contextMenu, "Playlist_MachineVersion");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsSeparator(contextMenu);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_OpenPlaylist", new EventHandler(cmdOpenPlaylistFromContext_Click), Shortcut.None, GigaTouchGlobal.Icon_cmdOpenPlaylist);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // The playlist header receives four children: two rows, a separator and
                        // Open playlist.
                        playlistItem.MenuItems.AddRange(specificItems.ToArray());
                        packageContextCommands.Add(playlistItem);
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // Setup group
                        setupItem = new CustomContextItem();
                        // The setup group has no information rows or separator, only its two
                        // commands.
                        setupItem.InitAsCommand(contextMenu, columnName_SetupSubNode, null, Shortcut.None, GigaTouchGlobal.Icon_nodeSetup);
                        specificItems = new List<CustomContextItem>();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_OpenSetup", new EventHandler(cmdOpenSetupFromContext_Click), Shortcut.None, GigaTouchGlobal.Icon_cmdOpenSetup);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_ReportSetup", new EventHandler(cmdReportSetupFromContext_Click), Shortcut.None, GigaTouchGlobal.Icon_cmdReportSetup);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // The setup header receives two children, one more than the planogram
                        // group.
                        setupItem.MenuItems.AddRange(specificItems.ToArray());
                        packageContextCommands.Add(setupItem);
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // Database group
                        dbItem = new CustomContextItem();
                        // The package database header uses Icon_nodeDatabase, the same icon as the
                        // structure's DatabaseGT header, but takes its key from
                        // columnName_DatabaseSubNode.
                        dbItem.InitAsCommand(contextMenu, columnName_DatabaseSubNode, null, Shortcut.None, GigaTouchGlobal.Icon_nodeDatabase);
                        specificItems = new List<CustomContextItem>();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // The database group shows sync state and last edit, then machine type and
                        // structure version for products, categories and promotions in that order,
                        // before its separator and commands.
                        item.InitAsInformation(contextMenu, "Synchronized");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // The same LastEdited key is a top-level row in the structure list. Here
                        // it is a child of the database header.
                        item.InitAsInformation(contextMenu, "LastEdited");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // The extra text is built from LocalizationManager each time the menu is
                        // built. If GetString("Products") returns "Products", the text passed is
                        // "Products - ". It stays fixed until this method runs again, so a
                        // language switch needs a rebuild to show the new wording.
                        item.InitAsInformation(contextMenu, "Products_MachineType", LocalizationManager.GetString("Products") + " - ", "");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // Each machine-type and structure-version pair repeats the GetString call
                        // for its area. That means two lookups per area and six in all for
                        // Products, Categories and Promotions.
                        item.InitAsInformation(contextMenu, "Products_StructureVersion", LocalizationManager.GetString("Products") + " - ", "");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsInformation(contextMenu, "Categories_MachineType", LocalizationManager.GetString("Categories") + " - ", "");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsInformation(contextMenu, "Categories_StructureVersion", LocalizationManager.GetString("Categories") + " - ", "");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsInformation(contextMenu, "Promotions_MachineType", LocalizationManager.GetString("Promotions") + " - ", "");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsInformation(contextMenu, "Promotions_StructureVersion", LocalizationManager.GetString("Promotions") + " - ", "");
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsSeparator(contextMenu);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // Open database and the two sync commands all sit below the separator,
                        // after the eight information rows.
                        item.InitAsCommand(contextMenu, "cmdName_OpenDatabase", new EventHandler(cmdOpenDatabaseFromContext_Click), Shortcut.None, GigaTouchGlobal.Icon_cmdOpenDatabase);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        // Syncing the database and syncing its settings are separate commands with
                        // separate handlers and icons.
                        item.InitAsCommand(contextMenu, "cmdName_SyncDatabase", new EventHandler(cmdSyncDatabaseFromContext_Click), Shortcut.None, GigaTouchGlobal.Icon_cmdSyncDatabase);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_SyncDbSettings", new EventHandler(cmdSyncDatabaseSettingsFromContext_Click), Shortcut.None, GigaTouchGlobal.Icon_cmdSyncDbSettings);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // The database header ends with twelve children: eight information rows,
                        // one separator and three commands.
                        dbItem.MenuItems.AddRange(specificItems.ToArray());
                        packageContextCommands.Add(dbItem);
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        // Planogram group
                        planogramItem = new CustomContextItem();
                        // The planogram group has a single command and no information rows, the
                        // same one-command layout as the structure database group.
                        planogramItem.InitAsCommand(contextMenu, columnName_PlanogramSubNode, null, Shortcut.None, GigaTouchGlobal.Icon_nodePlanogram);
                        specificItems = new List<CustomContextItem>();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        item = new CustomContextItem();
                        item.InitAsCommand(contextMenu, "cmdName_OpenPlanogram", new EventHandler(cmdOpenPlanogramFromContext_Click), Shortcut.None, GigaTouchGlobal.Icon_cmdOpenPlanogram);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        specificItems.Add(item);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                        planogramItem.MenuItems.AddRange(specificItems.ToArray());
                        // This is the final Add of the build. When it runs, the package list holds
                        // four rows, three separators and seven groups, fourteen top-level
                        // entries.
                        packageContextCommands.Add(planogramItem);
                    }

                }
            } catch (Exception exc) {
                // An exception leaves the rebuild half done. Lists already reassigned keep
                // whatever items had been added before the throw, and lists not yet reached keep
                // their values from the previous call. The code returned here comes from
                // WriteException, not from Init.
                retCode = GigaTouchGlobal.WriteException(exc);
            }
            // The value returned is the last one assigned: Ok from the initialiser, the code from
            // Init, or the code from WriteException when a step threw, including a throw from Init
            // itself.
            return retCode;
        }

        #endregion
    }

    #endregion
}
