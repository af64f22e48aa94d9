/*
 * Turns the current package's key selections and selection keyboard layouts into a two-table
 * DataSet for the selections grid, and fills a flash memory usage map for the editor. Init runs
 * first. It marks the control as initializing and reads the base path and keyboard button offset
 * from GigaTouchGlobal.CurrentPackage. It then calls ReloadTable and, only if that returns Ok,
 * builds the memory map through InitMemoryMaps. KeyAndSelectionsToDataTable makes one Keys row per
 * selection, then walks every keyboard layout's buttons to place keys on layouts, copying a key
 * row for each further button that uses it, and links both tables on LayoutId. Errors are caught
 * per stage, logged through GigaTouchGlobal.WriteException and returned as a RetCodes value rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.Package;
using GigaTouch.ReviewPanel;
using GigaTouch.Properties;
using GigaTouch.XmlConversion;

namespace GigaTouch.Editors
{
    public partial class editorSelections : editorGeneric
    {
        private GigaTouchGlobal.EditorOperation editorOperation = GigaTouchGlobal.EditorOperation.None;
        private UltraGridRow lastSelectedRow;
        private UltraGridRow operationRow;
        /// <summary>
        /// True only while Init runs. It is cleared after Init's try/catch, so an exception caught
        /// inside Init cannot leave it set.
        /// </summary>
        private bool initializing = false;

        /// <summary>
        /// Column names used both for building the DataSet tables and for reading grid cells.
        /// LayoutId and Description exist in both the Keyboards and Keys tables, and LayoutId is
        /// the column the two tables are related on.
        /// </summary>
        private const string columnName_LayoutId = "LayoutId";
        private const string columnName_Description = "Description";
        private const string columnName_InScreens = "InScreens";
        private const string columnName_DisabledMaskFullName = "MaskDisabledFullName";
        private const string columnName_DisabledMaskId = "MaskDisabledId";
        private const string columnName_DispensingMaskFullName = "MaskDispensingFullName";
        private const string columnName_DispensingMaskId = "MaskDispensingId";
        private const string columnName_KeyId = "KeyId";
        private const string columnName_BaseKeyId = "BaseKeyId";
        private const string columnName_SelectionId = "SelectionId";
        private const string columnName_BaseSelectionId = "BaseSelectionId";
        private const string columnName_NameId = "NameId";
        private const string columnName_Name = "Name";
        private const string columnName_TriadId = "TriadId";
        private const string columnName_BaseTriadId = "BaseTriadId";
        private const string columnName_PicPreview = "PicPreview";
        private const string columnName_PicEnabledName = "PicEnabledName";
        private const string columnName_PicEnabledPath = "PicEnabledPath";
        private const string columnName_PicEnabledSource = "PicEnabledSource";
        private const string columnName_PicDisabledName = "PicDisabledName";
        private const string columnName_PicDisabledPath = "PicDisabledPath";
        private const string columnName_PicDisabledSource = "PicDisabledSource";
        private const string columnName_PicDispensingName = "PicDispensingName";
        private const string columnName_PicDispensingPath = "PicDispensingPath";
        private const string columnName_PicDispensingSource = "PicDispensingSource";
        private const string columnName_PicBrandPreview = "PicBrandPreview";
        private const string columnName_PicBrandId = "PicBrandId";
        private const string columnName_KeyEdited = "KeyEdited";
        private const string columnName_SelectionEdited = "SelectionEdited";
        private const string columnName_TriadEdited = "TriadEdited";
        private const string columnName_KeySelectionInfo = "KeySelectionInfo";
        private const string columnName_ReadOnly_KeySel = "ReaOnly_KeySel";
        private const string columnName_ReadOnly_SelTriad = "ReadOnly_SelTriad";
        private const string columnName_ReadOnly_SelName = "ReadOnly_SelName";
        private const string columnName_ReadOnly_Brand = "ReadOnly_Brand";

        private bool nameEditCausedByIdChange = false;

        /// <summary>
        /// Selects which of the three triad pictures' thumbnails KeyAndSelectionsToDataTable copies
        /// into PicPreview. It starts at Enabled.
        /// </summary>
        private GigaTouchGlobal.SelectionState shownSelectionState = GigaTouchGlobal.SelectionState.Enabled;
        private StateMachineObjectDefinition oldSelectedObject = null;

        private GigaTouch.GTGlobal.SortComparer idsComparer = null;

        private System.ComponentModel.IContainer components;
        private UltraGrid grdSelections;
        private UltraPanel grpDetails;
        private UltraSplitter splitDetails;
        private SelectionPictureEditor enabledPictureEditor;
        private SelectionPictureEditor disabledPictureEditor;
        private SelectionPictureEditor dispensingPictureEditor;
        private UltraFlowLayoutManager ultraFlowLayoutManager1;
        private UltraPanel pnlPreviews;
        private UltraGroupBox grpMemory;
        private MemoryMap memoryMapFlash;
        private UltraSplitter splitMemory;

        bool msgEdited = false;
        public bool MsgEdited
        {
            get { return msgEdited; }
            set { msgEdited = value; }
        }

        bool settingsEdited = false;
        public bool SettingsEdited 
        {
            get { return settingsEdited; }
            set { settingsEdited = value; }
        }

        /// <summary>
        /// Yields null unless the grid has an active row in band index 1 whose KeySelectionInfo
        /// cell is not DBNull. Rows in band 0 always give null. The column is typed
        /// KeySelectionInfoStep when the Keys table is built, so the cast matches what is stored
        /// there.
        /// </summary>
        public KeySelectionInfoStep SelectedKeySelectionInfo
        {
            get
            {
                KeySelectionInfoStep retVal = null;
                if (grdSelections.ActiveRow != null && grdSelections.ActiveRow.Band.Index == 1 && grdSelections.ActiveRow.Cells[columnName_KeySelectionInfo].Value != DBNull.Value)
                    retVal = (KeySelectionInfoStep)grdSelections.ActiveRow.Cells[columnName_KeySelectionInfo].Value;
                return retVal;
            }
        }

        /// <summary>
        /// Yields -1 when there is no active row, when it belongs to band 0, or when its TriadId
        /// cell is DBNull. TriadId is stored without the one-based shift used for KeyId and
        /// SelectionId, so the value comes back as the package holds it.
        /// </summary>
        public int SelectedTriadId
        {
            get
            {
                int triadId = -1;
                if (grdSelections.ActiveRow != null && grdSelections.ActiveRow.Band.Index == 1)
                {
                    if (grdSelections.ActiveRow.Cells[columnName_TriadId].Value != DBNull.Value)
                        triadId = (int)grdSelections.ActiveRow.Cells[columnName_TriadId].Value;
                }
                return triadId;
            }
        }

        /// <summary>
        /// Only builds the designer controls; the package data is loaded later by Init.
        /// </summary>
        public editorSelections()
        {
            InitializeComponent();
        }

        /// <summary>
        /// basePath stays empty and selectionButtonOffset stays -1 until Init runs with a package
        /// loaded. A later Init without a package empties basePath again but leaves the offset at
        /// its previous value.
        /// </summary>
        private string basePath = "";
        private int selectionButtonOffset = -1;
        public GigaTouchGlobal.RetCodes Init()
        {

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                initializing = true;
                // A new comparer is created on every Init call, with EmptyFirst turned off.
                idsComparer = new GigaTouch.GTGlobal.SortComparer();
                idsComparer.EmptyFirst = false;

                // Captions are set before any package check, so they are localized even when no
                // package is loaded.
                InitTextes();
                if (GigaTouchGlobal.CurrentPackage != null)
                {
                    basePath = GigaTouchGlobal.CurrentPackage.FullUnpackedPath;
                    selectionButtonOffset = GigaTouchGlobal.CurrentPackage.MMI.DrinkButtonIdKeyboardOffset;
                    // The reload's code decides whether the memory map is built below. A failed
                    // reload skips InitMemoryMaps and leaves the map as it was.
                    retVal = ReloadTable();
                }
                else
                    basePath = "";
                // With no package, retVal is still Ok at this point, so InitMemoryMaps runs
                // anyway. It finds no flash data and hides the memory panel.
                if (retVal == GigaTouchGlobal.RetCodes.Ok)
                    retVal = InitMemoryMaps();
            }
            catch (Exception err)
            {
                // Any exception leaves retVal as the code WriteException returns, and initializing
                // is still reset right after.
                retVal = GigaTouchGlobal.WriteException(err);
            }
            initializing = false;
            return retVal;
        }

        /// <summary>
        /// Only sets the memory group's caption from the localized strings. A failure is logged and
        /// returned as a code.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitTextes()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                grpMemory.Text = LocalizationManager.GetString("SelectionsMemoryUsage");
            }
            catch (Exception err)
            {
                retVal = GigaTouchGlobal.WriteException(err);
            }
            return retVal;
        }

        /// <summary>
        /// Builds one flash MemoryArea sized by the package's FlashSize. Each review group of type
        /// SelectionPictures or SelectionSettings becomes its own coloured item holding its flash
        /// byte count. The flash bytes of all other groups are summed into one "other modules"
        /// item. Example: groups A (pictures, 300 bytes), B (settings, 200), C (other, 50) and D
        /// (other, 70) give items A = 300, B = 200 and other = 120.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitMemoryMaps()
        {

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            // Running total of flash bytes from review groups that are neither selection pictures
            // nor selection settings.
            long otherModules = 0;
            MemoryArea flashArea = null;
            // flashItem doubles as the marker for whether anything was added. It stays null unless
            // at least one item was created.
            MemoryItem flashItem = null;

            try
            {
                // flash memory map
                if (GigaTouchGlobal.CurrentPackage != null && GigaTouchGlobal.CurrentPackage.FlashSize > 0)
                {
                    flashArea = new MemoryArea(LocalizationManager.GetString("FlashMemory"), GigaTouchGlobal.CurrentPackage.FlashPath, GigaTouchGlobal.CurrentPackage.FlashSize);

                    // review package items
                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage != null && GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups != null)
                        for (int i = 0; i < GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups.Count; i++)
                            if (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].Type == GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures ||
                                GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].Type == GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionSettings)
                            {
                                // Each item gets its group's flash byte count together with the
                                // area's TotalValue and the group's own colour.
                                flashItem = new MemoryItem(GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].Name,
                                GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].GetBytesOnDiskForLocation(GigaTouchGlobal.MMIDataLocation.FlashMemory),
                                flashArea.TotalValue, GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].Color);
                                flashArea.AddOrEditItem(flashItem);
                            }
                            else
                                otherModules += GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].GetBytesOnDiskForLocation(GigaTouchGlobal.MMIDataLocation.FlashMemory);

                    // The summary item is added only when the other groups actually use flash; a
                    // sum of 0 adds nothing.
                    if (otherModules > 0)
                    {
                        flashItem = new MemoryItem(LocalizationManager.GetString("OtherMMIModules"), otherModules, flashArea.TotalValue, Color.Snow);
                        flashArea.AddOrEditItem(flashItem);
                    }
                }

                // The map is shown only when at least one item exists. Otherwise the map, its
                // splitter and its group box are all hidden. Examples are no package, FlashSize 0,
                // or groups that include neither selection type and report 0 other bytes.
                if (flashItem != null)
                    retVal = memoryMapFlash.Init(flashArea);
                else
                {
                    flashArea = null;
                    memoryMapFlash.Visible = false;
                    splitMemory.Visible = false;
                    grpMemory.Visible = false;
                }
            }
            catch (Exception err)
            {
                retVal = GigaTouchGlobal.WriteException(err);
            }

            return retVal;
        }

        /// <summary>
        /// Builds the DataSet in three separately guarded stages: Keys rows from MMI.KeySelections,
        /// then Keyboards rows from MMI.SelectionKeyboardTypes while placing keys on layouts, then
        /// the DataSet and its relation. An exception in one stage is logged and sets the return
        /// code, but later stages still run on whatever was built. ds stays null when no package is
        /// loaded or no Keyboards table was made.
        /// </summary>
        public GigaTouchGlobal.RetCodes KeyAndSelectionsToDataTable(out DataSet ds)
        {

            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            DataTable keyboardsTable = null;
            DataTable keysTable = null;
            DataRow dr = null;
            DataRow drToAdd = null;
            DataColumn[] columns = null;

            ds = null;
            if (GigaTouchGlobal.CurrentPackage != null)
            {
                // The Keys table exists whenever a package is loaded, even when KeySelections is
                // null. In that case it has no columns and no rows.
                keysTable = new DataTable("Keys");
                if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections != null)
                {
                    try
                    {
                        // The array holds exactly 34 columns, one per assignment below. A new
                        // column needs this count raised, one more assignment, and a matching copy
                        // line in the row-cloning block further down.
                        int i = 34;
                        columns = new DataColumn[i];
                        i = 0;
                        columns[i] = new DataColumn(columnName_LayoutId, typeof(int));
                        i++;
                        columns[i] = new DataColumn(columnName_KeyId, typeof(int));
                        i++;
                        columns[i] = new DataColumn(columnName_BaseKeyId, typeof(int));
                        i++;
                        columns[i] = new DataColumn(columnName_SelectionId, typeof(int));
                        i++;
                        columns[i] = new DataColumn(columnName_BaseSelectionId, typeof(int));
                        i++;
                        columns[i] = new DataColumn(columnName_NameId, typeof(int));
                        i++;
                        columns[i] = new DataColumn(columnName_Name, typeof(string));
                        i++;
                        columns[i] = new DataColumn(columnName_Description, typeof(string));
                        i++;
                        columns[i] = new DataColumn(columnName_TriadId, typeof(int));
                        i++;
                        columns[i] = new DataColumn(columnName_BaseTriadId, typeof(int));
                        i++;
                        columns[i] = new DataColumn(columnName_PicPreview, typeof(Image));
                        i++;
                        columns[i] = new DataColumn(columnName_PicEnabledName, typeof(string));
                        i++;
                        columns[i] = new DataColumn(columnName_PicEnabledPath, typeof(string));
                        i++;
                        columns[i] = new DataColumn(columnName_PicEnabledSource, typeof(GigaTouchGlobal.MediaLocation));
                        i++;
                        columns[i] = new DataColumn(columnName_PicDispensingName, typeof(string));
                        i++;
                        columns[i] = new DataColumn(columnName_PicDispensingPath, typeof(string));
                        i++;
                        columns[i] = new DataColumn(columnName_PicDispensingSource, typeof(GigaTouchGlobal.MediaLocation));
                        i++;
                        columns[i] = new DataColumn(columnName_PicDisabledName, typeof(string));
                        i++;
                        columns[i] = new DataColumn(columnName_PicDisabledPath, typeof(string));
                        i++;
                        columns[i] = new DataColumn(columnName_PicDisabledSource, typeof(GigaTouchGlobal.MediaLocation));
                        i++;
                        columns[i] = new DataColumn(columnName_DisabledMaskFullName, typeof(string));
                        i++;
                        columns[i] = new DataColumn(columnName_DisabledMaskId, typeof(int));
                        i++;
                        columns[i] = new DataColumn(columnName_DispensingMaskFullName, typeof(string));
                        i++;
                        columns[i] = new DataColumn(columnName_DispensingMaskId, typeof(int));
                        i++;
                        columns[i] = new DataColumn(columnName_KeyEdited, typeof(bool));
                        i++;
                        columns[i] = new DataColumn(columnName_SelectionEdited, typeof(bool));
                        i++;
                        columns[i] = new DataColumn(columnName_TriadEdited, typeof(bool));
                        i++;
                        columns[i] = new DataColumn(columnName_KeySelectionInfo, typeof(KeySelectionInfoStep));
                        i++;
                        columns[i] = new DataColumn(columnName_ReadOnly_KeySel, typeof(bool));
                        i++;
                        columns[i] = new DataColumn(columnName_ReadOnly_SelTriad, typeof(bool));
                        i++;
                        columns[i] = new DataColumn(columnName_ReadOnly_SelName, typeof(bool));
                        i++;
                        columns[i] = new DataColumn(columnName_ReadOnly_Brand, typeof(bool));
                        i++;
                        columns[i] = new DataColumn(columnName_PicBrandPreview, typeof(Image));
                        i++;
                        columns[i] = new DataColumn(columnName_PicBrandId, typeof(int));
                        keysTable.Columns.AddRange(columns);
                        columns = null;
                        // One row per entry in Selections. Each starts with LayoutId -1, meaning
                        // it is not yet placed on any keyboard, and with all three Edited flags
                        // false.
                        for (int k = 0; k < GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Count; k++)
                        {
                            dr = keysTable.NewRow();
                            dr[columnName_LayoutId] = -1;
                            // The KeySelectionInfo cell holds the selection object itself, which
                            // SelectedKeySelectionInfo later hands back from the grid.
                            dr[columnName_KeySelectionInfo] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k];
                            dr[columnName_KeyEdited] = false;
                            dr[columnName_SelectionEdited] = false;
                            dr[columnName_TriadEdited] = false;
                            dr[columnName_ReadOnly_KeySel] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].ReadOnly_KeySel;
                            dr[columnName_ReadOnly_SelTriad] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].ReadOnly_SelTriad;
                            // ReadOnly_SelName comes from the MMI's read-only check on the
                            // selection's NameId rather than from the selection's own flags.
                            dr[columnName_ReadOnly_SelName] = GigaTouchGlobal.CurrentPackage.MMI.IsMessageReadOnly(GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].NameId);

                            // KeyId and SelectionId are shown one-based: a stored 0 becomes 1, and
                            // -1 becomes an empty DBNull cell. The keyboard pass below subtracts 1
                            // again to compare with button ids.
                            if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].KeyId != -1)
                                dr[columnName_KeyId] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].KeyId + 1;
                            else
                                dr[columnName_KeyId] = DBNull.Value;
                            // Base ids keep their stored value, with no shift. Only -1 is turned
                            // into DBNull.
                            if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].BaseKeyId != -1)
                                dr[columnName_BaseKeyId] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].BaseKeyId;
                            else
                                dr[columnName_BaseKeyId] = DBNull.Value;
                            if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].SelectionId != -1)
                                dr[columnName_SelectionId] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].SelectionId + 1;
                            else
                                dr[columnName_SelectionId] = DBNull.Value;
                            if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].BaseSelectionId != -1)
                                dr[columnName_BaseSelectionId] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].BaseSelectionId;
                            else
                                dr[columnName_BaseSelectionId] = DBNull.Value;
                            // Name, description and triad ids are copied unchanged. TriadId and
                            // BaseTriadId keep -1 as -1 rather than becoming DBNull.
                            dr[columnName_NameId] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].NameId;
                            dr[columnName_Name] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].Name;
                            dr[columnName_Description] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].Description;
                            dr[columnName_BaseTriadId] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].BaseTriadId;
                            dr[columnName_TriadId] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadId;
                            // Without TriadPictures, every picture name, path, source and preview
                            // cell of the row stays DBNull.
                            if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures != null)
                            {
                                // Only the thumbnail matching shownSelectionState goes to
                                // PicPreview. A picture whose Thumb is null sets the cell to
                                // DBNull explicitly, and an absent picture leaves the DBNull the
                                // new row already has.
                                switch (shownSelectionState)
                                {
                                    case GigaTouchGlobal.SelectionState.Enabled:
                                        if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.EnabledPicture != null)
                                        {
                                            if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.EnabledPicture.Thumb != null)
                                                dr[columnName_PicPreview] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.EnabledPicture.Thumb;
                                            else
                                                dr[columnName_PicPreview] = DBNull.Value;
                                        }
                                        break;
                                    case GigaTouchGlobal.SelectionState.Disabled:
                                        if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.DisabledPicture != null)
                                        {
                                            if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.DisabledPicture.Thumb != null)
                                                dr[columnName_PicPreview] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.DisabledPicture.Thumb;
                                            else
                                                dr[columnName_PicPreview] = DBNull.Value;
                                        }
                                        break;
                                    case GigaTouchGlobal.SelectionState.Dispensing:
                                        if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.DispensingPicture != null)
                                        {
                                            if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.DispensingPicture.Thumb != null)
                                                dr[columnName_PicPreview] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.DispensingPicture.Thumb;
                                            else
                                                dr[columnName_PicPreview] = DBNull.Value;
                                        }
                                        break;
                                }

                                // Names and paths are kept for all three pictures whatever state
                                // is shown. Each present picture is marked as coming from the
                                // repository.
                                if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.EnabledPicture != null)
                                {
                                    dr[columnName_PicEnabledName] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.EnabledPicture.ItemName_ext;
                                    dr[columnName_PicEnabledPath] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.EnabledPicture.Path;
                                    dr[columnName_PicEnabledSource] = GigaTouchGlobal.MediaLocation.Repository;
                                }

                                if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.DispensingPicture != null)
                                {
                                    dr[columnName_PicDispensingName] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.DispensingPicture.ItemName_ext;
                                    dr[columnName_PicDispensingPath] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.DispensingPicture.Path;
                                    dr[columnName_PicDispensingSource] = GigaTouchGlobal.MediaLocation.Repository;
                                }

                                if (GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.DisabledPicture != null)
                                {
                                    dr[columnName_PicDisabledName] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.DisabledPicture.ItemName_ext;
                                    dr[columnName_PicDisabledPath] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].TriadPictures.DisabledPicture.Path;
                                    dr[columnName_PicDisabledSource] = GigaTouchGlobal.MediaLocation.Repository;
                                }
                            }

                            // ReadOnly_Brand starts false; the keyboard pass may set it. The brand
                            // preview is the MMI thumbnail for the selection's BrandPictureId.
                            dr[columnName_ReadOnly_Brand] = false;
                            dr[columnName_PicBrandPreview] = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].BrandPictureId);
                            dr[columnName_PicBrandId] = GigaTouchGlobal.CurrentPackage.MMI.KeySelections.Selections[k].BrandPictureId;

                            keysTable.Rows.Add(dr);
                        }
                    }
                    catch (Exception err)
                    {
                        retVal = GigaTouchGlobal.WriteException(err);
                    }
                }

                // This stage runs even if the Keys stage threw, working on the rows added before
                // the exception.
                try
                {
                    // Without keyboard types no Keyboards table exists, so no DataSet is built in
                    // the last stage.
                    if (GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes != null && GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.SelectionKeyboardTypes != null)
                    {
                        keyboardsTable = new DataTable("Keyboards");
                        int i = 3;
                        columns = new DataColumn[i];
                        i = 0;
                        columns[i] = new DataColumn(columnName_LayoutId, typeof(int));
                        i++;
                        columns[i] = new DataColumn(columnName_Description, typeof(string));
                        i++;
                        columns[i] = new DataColumn(columnName_InScreens, typeof(string));
                        keyboardsTable.Columns.AddRange(columns);
                        columns = null;
                        foreach (XmlStateMachine_SelectionKeyboardType kt in GigaTouchGlobal.CurrentPackage.MMI.SelectionKeyboardTypes.SelectionKeyboardTypes)
                        {
                            dr = keyboardsTable.NewRow();
                            dr[columnName_LayoutId] = kt.Layout;
                            dr[columnName_Description] = kt.Description;
                            // InScreens holds the string the MMI returns for this layout's screen
                            // references.
                            dr[columnName_InScreens] = GigaTouchGlobal.CurrentPackage.MMI.GetSelectionKayboardReferencesScreenIdString(kt.Layout);
                            if (keysTable != null)
                            {
                                // Each button is matched to the first Keys row whose one-based
                                // KeyId minus 1 equals the button id. For example, button 4
                                // matches the row showing KeyId 5. The break after a match means
                                // at most one row is touched per button, and a key whose KeyId is
                                // empty is never matched.
                                foreach (XmlStateMachine_Button b in kt.Buttons)
                                {
                                    for (int j = 0; j < keysTable.Rows.Count; j++)
                                    {
                                        if (keysTable.Rows[j][columnName_KeyId] != DBNull.Value && ((int)(keysTable.Rows[j][columnName_KeyId])- 1)== b.Id)
                                        {
                                            // A row already placed on a layout is not moved.
                                            // Instead a copy is appended with this layout and this
                                            // button's masks, and every other cell is taken from
                                            // the matched row. Example: key 5 used by layouts 1
                                            // and 2 ends as the original row under layout 1 and a
                                            // copy under layout 2. Later scans still reach the
                                            // original first, so each further match adds another
                                            // copy.
                                            if ((int)keysTable.Rows[j][columnName_LayoutId] != -1)
                                            {
                                                // The copy inherits ReadOnly_Brand and the brand
                                                // preview as set at the key's first placement,
                                                // because the brand check only runs on the other
                                                // branch.
                                                drToAdd = keysTable.NewRow();
                                                drToAdd[columnName_BaseKeyId] = keysTable.Rows[j][columnName_BaseKeyId];
                                                drToAdd[columnName_BaseSelectionId] = keysTable.Rows[j][columnName_BaseSelectionId];
                                                drToAdd[columnName_BaseTriadId] = keysTable.Rows[j][columnName_BaseTriadId];
                                                drToAdd[columnName_Description] = keysTable.Rows[j][columnName_Description];
                                                drToAdd[columnName_DisabledMaskFullName] = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(b.DisabledMaskPictureId);
                                                drToAdd[columnName_DisabledMaskId] = b.DisabledMaskPictureId;
                                                drToAdd[columnName_DispensingMaskFullName] = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(b.DispensingMaskPictureId);
                                                drToAdd[columnName_DispensingMaskId] = b.DispensingMaskPictureId;
                                                drToAdd[columnName_KeyEdited] = keysTable.Rows[j][columnName_KeyEdited];
                                                drToAdd[columnName_KeyId] = keysTable.Rows[j][columnName_KeyId];
                                                drToAdd[columnName_KeySelectionInfo] = keysTable.Rows[j][columnName_KeySelectionInfo];
                                                drToAdd[columnName_LayoutId] = kt.Layout;
                                                drToAdd[columnName_NameId] = keysTable.Rows[j][columnName_NameId];
                                                drToAdd[columnName_Name] = keysTable.Rows[j][columnName_Name];
                                                drToAdd[columnName_PicDisabledName] = keysTable.Rows[j][columnName_PicDisabledName];
                                                drToAdd[columnName_PicDisabledPath] = keysTable.Rows[j][columnName_PicDisabledPath];
                                                drToAdd[columnName_PicDisabledSource] = keysTable.Rows[j][columnName_PicDisabledSource];
                                                drToAdd[columnName_PicDispensingName] = keysTable.Rows[j][columnName_PicDispensingName];
                                                drToAdd[columnName_PicDispensingPath] = keysTable.Rows[j][columnName_PicDispensingPath];
                                                drToAdd[columnName_PicDispensingSource] = keysTable.Rows[j][columnName_PicDispensingSource];
                                                drToAdd[columnName_PicEnabledName] = keysTable.Rows[j][columnName_PicEnabledName];
                                                drToAdd[columnName_PicEnabledPath] = keysTable.Rows[j][columnName_PicEnabledPath];
                                                drToAdd[columnName_PicEnabledSource] = keysTable.Rows[j][columnName_PicEnabledSource];
                                                drToAdd[columnName_PicPreview] = keysTable.Rows[j][columnName_PicPreview];
                                                drToAdd[columnName_SelectionEdited] = keysTable.Rows[j][columnName_SelectionEdited];
                                                drToAdd[columnName_SelectionId] = keysTable.Rows[j][columnName_SelectionId];
                                                drToAdd[columnName_TriadEdited] = keysTable.Rows[j][columnName_TriadEdited];
                                                drToAdd[columnName_ReadOnly_KeySel] = keysTable.Rows[j][columnName_ReadOnly_KeySel];
                                                drToAdd[columnName_ReadOnly_SelTriad] = keysTable.Rows[j][columnName_ReadOnly_SelTriad];
                                                drToAdd[columnName_ReadOnly_SelName] = keysTable.Rows[j][columnName_ReadOnly_SelName];
                                                drToAdd[columnName_ReadOnly_Brand] = keysTable.Rows[j][columnName_ReadOnly_Brand];
                                                drToAdd[columnName_TriadId] = keysTable.Rows[j][columnName_TriadId];
                                                drToAdd[columnName_PicBrandPreview] = keysTable.Rows[j][columnName_PicBrandPreview];
                                                drToAdd[columnName_PicBrandId] = keysTable.Rows[j][columnName_PicBrandId];
                                                // Appending grows Rows.Count during the scan, but
                                                // the break right after ends this scan before the
                                                // new row is reached.
                                                keysTable.Rows.Add(drToAdd);
                                            }
                                            else
                                            {
                                                // First placement: the row itself takes this layout
                                                // and the button's disabled and dispensing mask ids,
                                                // with their full picture names.
                                                keysTable.Rows[j][columnName_LayoutId] = kt.Layout;
                                                keysTable.Rows[j][columnName_DisabledMaskFullName] = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(b.DisabledMaskPictureId);
                                                keysTable.Rows[j][columnName_DisabledMaskId] = b.DisabledMaskPictureId;
                                                keysTable.Rows[j][columnName_DispensingMaskFullName] = GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(b.DispensingMaskPictureId);
                                                keysTable.Rows[j][columnName_DispensingMaskId] = b.DispensingMaskPictureId;
                                                // BaseKeyId is stored without the one-based shift,
                                                // so it is compared to KeysUsedByBrand as it stands.
                                                // On a Dalteno MMI, a key missing from that list
                                                // gets its brand marked read-only.
                                                if (GigaTouchGlobal.CurrentPackage.MMI.IsDalteno && !GigaTouchGlobal.IsIntoList((keysTable.Rows[j][columnName_BaseKeyId] != DBNull.Value ? (int)keysTable.Rows[j][columnName_BaseKeyId] : -1)/*not subtract 1*/, GigaTouchGlobal.CurrentPackage.MMI.KeysUsedByBrand))
                                                {
                                                    keysTable.Rows[j][columnName_ReadOnly_Brand] = true;
                                                    // When super permissions are not ignored in the user
                                                    // config and the program-level super flag is on, the
                                                    // read-only brand preview uses the ReadOnly_Not
                                                    // resource. Otherwise it uses the ReadOnly resource.
                                                    if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno)
                                                        keysTable.Rows[j][columnName_PicBrandPreview] = GigaTouch.Properties.Resources.ReadOnly_Not;
                                                    else
                                                        keysTable.Rows[j][columnName_PicBrandPreview] = GigaTouch.Properties.Resources.ReadOnly;
                                                    keysTable.Rows[j][columnName_PicBrandId] = (int)keysTable.Rows[j][columnName_PicBrandId];
                                                }
                                            }
                                            break;
                                        }
                                    }

                                }
                            }
                            // A keyboard row is added only after all its buttons have been
                            // processed against the Keys table.
                            keyboardsTable.Rows.Add(dr);
                        }
                        // A final Keyboards row with LayoutId -1 gives a parent to every key that
                        // no button matched, since those keys still carry LayoutId -1. Without it,
                        // adding the relation with its default constraints would fail on those
                        // child rows. This row has no InScreens value.
                        dr = keyboardsTable.NewRow();
                        dr[columnName_LayoutId] = -1;
                        dr[columnName_Description] = LocalizationManager.GetString("NoKeyboard");
                        keyboardsTable.Rows.Add(dr);
                    }
                }
                catch (Exception err)
                {
                    retVal = GigaTouchGlobal.WriteException(err);
                }
                // ds is assigned before the relation is added. If adding the relation throws, the
                // caller still gets a DataSet holding both tables but no relation, along with the
                // error code.
                try
                {
                    // Both tables are needed. With no keyboard types, ds stays null even though
                    // the Keys table was built.
                    if (keyboardsTable != null && keysTable != null)
                    {
                        ds = new DataSet("KeysInKeyboars");
                        ds.Tables.Add(keyboardsTable);
                        ds.Tables.Add(keysTable);
                        // Keyboards is the parent and Keys the child on LayoutId, with default
                        // constraints. Keyboards LayoutId values must be unique, including the -1
                        // row, and every Keys LayoutId must match one of them.
                        ds.Relations.Add(new DataRelation("KeysInKeyboardsOnLayoutId", keyboardsTable.Columns[columnName_LayoutId], keysTable.Columns[columnName_LayoutId]));
                    }
                }
                catch (Exception err)
                {
                    retVal = GigaTouchGlobal.WriteException(err);
                }
            }
            // retVal is Ok only if no stage threw. Otherwise it holds the code from the last stage
            // that failed.
            return retVal;
        }
    }
}
