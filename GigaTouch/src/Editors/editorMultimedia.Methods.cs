/*
 * Configures and maintains the media grid and preview panel of the multimedia editor for either
 * pictures or animations, chosen by actualMediaType. InitializeGridLayout sets captions, widths,
 * visibility and lock editors for the top band and, when language pictures are supported, a child
 * band of per-language rows; FormatGrid then styles every row and its direct child rows.
 * InitMemoryMaps builds the flash memory chart from the review package's visible groups, or hides
 * the memory panel when there is nothing to show. SetScreen, UpdateMediaFilter and Filter share
 * visibleMessageIds and filtered to show only the media used by a screen. The resize and splitter
 * handlers redraw the preview unless initializing is set.
 */
using GigaTouch.Editors.ScreenPreviewer;
using GigaTouch.GTGlobal;
using GigaTouch.Properties;
using GigaTouch.ReviewPanel;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GigaTouch.Localization;
namespace GigaTouch.Editors {
    public partial class editorMultimedia {


        /// <summary>
        /// Must run after the grid is bound, because every column is looked up by name and Bands[1]
        /// is touched only when the media is Picture and the MMI structure version manages language
        /// pictures; the same check guards each Bands[1] block, since otherwise that band is not
        /// assumed to exist. Any exception is logged and turned into the returned code instead of
        /// being thrown.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitializeGridLayout() {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try {
                // In GT Redux
                // Group is hidden
                // Path not used
                grdMedia.DisplayLayout.Bands[0].Columns[columnName_Group].Header.Caption = LocalizationManager.GetString("ColumnTitle_Group");
                grdMedia.DisplayLayout.Bands[0].Columns[columnName_Name].Header.Caption = LocalizationManager.GetString("ColumnTitle_Name");
                grdMedia.DisplayLayout.Bands[0].Columns[columnName_ReadOnly].Header.Caption = LocalizationManager.GetString("ColumnTitle_ReadOnly");
                // Only the Id and Image captions, plus the design size captions and language band
                // for pictures, depend on the media type; the Group, Name and ReadOnly captions
                // above are shared.
                switch (this.actualMediaType) {
                    case GigaTouchGlobal.MediaType.Picture:
                        grdMedia.DisplayLayout.Bands[0].Columns[columnName_Id].Header.Caption = LocalizationManager.GetString("ColumnTitle_PictureId");
                        grdMedia.DisplayLayout.Bands[0].Columns[columnName_Image].Header.Caption = LocalizationManager.GetString("ColumnTitle_PicturePreview");
                        grdMedia.DisplayLayout.Bands[0].Columns[columnName_DesignWidth].Header.Caption = LocalizationManager.GetString("ColumnTitle_DesignWidth");
                        grdMedia.DisplayLayout.Bands[0].Columns[columnName_DesignHeight].Header.Caption = LocalizationManager.GetString("ColumnTitle_DesignHeight");
                        if (GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion)) {
                            grdMedia.DisplayLayout.Bands[1].Columns[columnName_Name].Header.Caption = LocalizationManager.GetString("ColumnTitle_Name");
                            grdMedia.DisplayLayout.Bands[1].Columns[columnName_LanguageId].Header.Caption = LocalizationManager.GetString("ColumnTitle_LanguageId");
                            grdMedia.DisplayLayout.Bands[1].Columns[columnName_LanguageName].Header.Caption = LocalizationManager.GetString("ColumnTitle_LanguageName");
                            grdMedia.DisplayLayout.Bands[1].Columns[columnName_Image].Header.Caption = LocalizationManager.GetString("ColumnTitle_PicturePreview");
                            grdMedia.DisplayLayout.Bands[1].Columns[columnName_ReadOnly].Header.Caption = LocalizationManager.GetString("ColumnTitle_ReadOnly");
                            grdMedia.DisplayLayout.Bands[1].Columns[columnName_DesignWidth].Header.Caption = LocalizationManager.GetString("ColumnTitle_DesignWidth");
                            grdMedia.DisplayLayout.Bands[1].Columns[columnName_DesignHeight].Header.Caption = LocalizationManager.GetString("ColumnTitle_DesignHeight");
                        }
                        break;
                    case GigaTouchGlobal.MediaType.Animation:
                        grdMedia.DisplayLayout.Bands[0].Columns[columnName_Id].Header.Caption = LocalizationManager.GetString("ColumnTitle_AnimationId");
                        grdMedia.DisplayLayout.Bands[0].Columns[columnName_Image].Header.Caption = LocalizationManager.GetString("ColumnTitle_AnimationPreview");
                        break;
                }
                // The two layouts use different column sets: the Redux widths are 20+40+15+10+10+5
                // = 100 and include the design size columns but not Group, while the other layout
                // gives 10+20+52+10+5 = 97 to Id, Group, Name, Image and ReadOnly.
                if (Program.GTRedux) {
                    grdMedia.DisplayLayout.Bands[0].Columns[columnName_Id].Width = 20;
                    grdMedia.DisplayLayout.Bands[0].Columns[columnName_Name].Width = 40;
                    grdMedia.DisplayLayout.Bands[0].Columns[columnName_Image].Width = 15;
                    grdMedia.DisplayLayout.Bands[0].Columns[columnName_DesignWidth].Width = 10;
                    grdMedia.DisplayLayout.Bands[0].Columns[columnName_DesignHeight].Width = 10;
                    grdMedia.DisplayLayout.Bands[0].Columns[columnName_ReadOnly].Width = 5;
                    if ((actualMediaType == GigaTouchGlobal.MediaType.Picture) && GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion)) {
                        grdMedia.DisplayLayout.Bands[1].Columns[columnName_LanguageId].Width = 20;
                        grdMedia.DisplayLayout.Bands[1].Columns[columnName_LanguageName].Width = 40;
                        grdMedia.DisplayLayout.Bands[1].Columns[columnName_Image].Width = 15;
                        grdMedia.DisplayLayout.Bands[1].Columns[columnName_DesignWidth].Width = 10;
                        grdMedia.DisplayLayout.Bands[1].Columns[columnName_DesignHeight].Width = 10;
                        grdMedia.DisplayLayout.Bands[1].Columns[columnName_ReadOnly].Width = 5;
                    }
                }
                else {
                    grdMedia.DisplayLayout.Bands[0].Columns[columnName_Id].Width = 10;
                    grdMedia.DisplayLayout.Bands[0].Columns[columnName_Group].Width = 20;
                    grdMedia.DisplayLayout.Bands[0].Columns[columnName_Name].Width = 52;
                    grdMedia.DisplayLayout.Bands[0].Columns[columnName_Image].Width = 10;
                    grdMedia.DisplayLayout.Bands[0].Columns[columnName_ReadOnly].Width = 5;
                    if ((actualMediaType == GigaTouchGlobal.MediaType.Picture) && GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion)) {
                        grdMedia.DisplayLayout.Bands[1].Columns[columnName_Name].Width = 52;
                        grdMedia.DisplayLayout.Bands[1].Columns[columnName_LanguageId].Width = 10;
                        grdMedia.DisplayLayout.Bands[1].Columns[columnName_LanguageName].Width = 25;
                        grdMedia.DisplayLayout.Bands[1].Columns[columnName_Image].Width = 10;
                        grdMedia.DisplayLayout.Bands[1].Columns[columnName_ReadOnly].Width = 5;
                    }
                }
                // Group is visible only outside Redux, matching the width set above; Path,
                // SourceType, TemporaryFile and Visible are always hidden, though Visible is still
                // read by Filter to decide row visibility.
                grdMedia.DisplayLayout.Bands[0].Columns[columnName_Group].Hidden = Program.GTRedux;
                grdMedia.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                grdMedia.DisplayLayout.Bands[0].Columns[columnName_Path].Hidden = true;
                grdMedia.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
                // Both design size columns follow the package's AllowDesignSizes flag, so they
                // appear as a pair or not at all.
                grdMedia.DisplayLayout.Bands[0].Columns[columnName_DesignWidth].Hidden = !GigaTouchGlobal.CurrentPackage.MMI.AllowDesignSizes;
                grdMedia.DisplayLayout.Bands[0].Columns[columnName_DesignHeight].Hidden = !GigaTouchGlobal.CurrentPackage.MMI.AllowDesignSizes;
                grdMedia.DisplayLayout.Bands[0].Columns[columnName_Image].Hidden = false;
                grdMedia.DisplayLayout.Bands[0].Columns[columnName_SourceType].Hidden = true;
                // The lock column is shown only when the current media type uses locks; inside the
                // language band block further down the type is always Picture, so that ternary
                // always resolves to PicturesUseLocks.
                grdMedia.DisplayLayout.Bands[0].Columns[columnName_ReadOnly].Hidden = !(this.actualMediaType == GigaTouchGlobal.MediaType.Picture ? this.PicturesUseLocks() : this.AnimationsUseLocks());
                grdMedia.DisplayLayout.Bands[0].Columns[columnName_TemporaryFile].Hidden = true;
                grdMedia.DisplayLayout.Bands[0].Columns[columnName_Visible].Hidden = true;
                if ((actualMediaType == GigaTouchGlobal.MediaType.Picture) && GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion)) {
                    grdMedia.DisplayLayout.Bands[1].Columns[columnName_Name].Hidden = false;
                    grdMedia.DisplayLayout.Bands[1].Columns[columnName_Path].Hidden = true;
                    grdMedia.DisplayLayout.Bands[1].Columns[columnName_Id].Hidden = true;
                    grdMedia.DisplayLayout.Bands[1].Columns[columnName_DesignWidth].Hidden = !GigaTouchGlobal.CurrentPackage.MMI.AllowDesignSizes;
                    grdMedia.DisplayLayout.Bands[1].Columns[columnName_DesignHeight].Hidden = !GigaTouchGlobal.CurrentPackage.MMI.AllowDesignSizes;
                    grdMedia.DisplayLayout.Bands[1].Columns[columnName_LanguageId].Hidden = false;
                    grdMedia.DisplayLayout.Bands[1].Columns[columnName_LanguageName].Hidden = false;
                    grdMedia.DisplayLayout.Bands[1].Columns[columnName_Image].Hidden = false;
                    grdMedia.DisplayLayout.Bands[1].Columns[columnName_SourceType].Hidden = true;
                    grdMedia.DisplayLayout.Bands[1].Columns[columnName_ReadOnly].Hidden = !(this.actualMediaType == GigaTouchGlobal.MediaType.Picture ? this.PicturesUseLocks() : this.AnimationsUseLocks());
                    grdMedia.DisplayLayout.Bands[1].Columns[columnName_TemporaryFile].Hidden = true;
                    grdMedia.DisplayLayout.Bands[1].Columns[columnName_Visible].Hidden = true;
                }
                GigaTouchGlobal.StandardizeGrid(ref this.grdMedia, true, true, 50);
                // Uses the grid's group-by mask syntax, where the [count,...] token picks the
                // zero, one or many text by the group's row count, giving for example "Logos: 3"
                // followed by the localized plural word.
                this.grdMedia.DisplayLayout.Override.GroupByRowDescriptionMask = "[value]: [count] [count," + LocalizationManager.GetString("ItemWhen0") + "," + LocalizationManager.GetString("ItemWhen1") + "," + LocalizationManager.GetString("ItemWhenMore") + "]";
                // Each band gets its own editor from a separate call, so the two ReadOnly columns
                // do not share one editor instance.
                grdMedia.DisplayLayout.Bands[0].Columns[columnName_ReadOnly].EditorComponent = PrepareLockedCheckEditor();
                if ((actualMediaType == GigaTouchGlobal.MediaType.Picture) && GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion)) {
                    grdMedia.DisplayLayout.Bands[1].Columns[columnName_ReadOnly].EditorComponent = PrepareLockedCheckEditor();
                }
                // Limiting both scroll region counts to one and clearing the column regions keeps
                // the grid from being split into several scrollable panes.
                this.grdMedia.DisplayLayout.MaxColScrollRegions = 1;
                this.grdMedia.DisplayLayout.MaxRowScrollRegions = 1;
                grdMedia.DisplayLayout.ColScrollRegions.Clear();
                grpRightPreviewer.BackColor = Color.Transparent;
                if ((actualMediaType == GigaTouchGlobal.MediaType.Picture) && GTGlobal.VersionManager.MMIVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion)) {
                    // Expanding recursively opens every picture row so its language child rows are
                    // visible right after layout.
                    grdMedia.Rows.ExpandAll(true);
                }
            }
            catch (Exception ex) {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Builds a flat check box whose unchecked state shows the Editable image and whose checked
        /// state shows a read-only image; if an exception occurs it is logged and whatever was
        /// built so far is returned, which is null when construction itself failed.
        /// </summary>
        private System.ComponentModel.Component PrepareLockedCheckEditor() {
            UltraCheckEditor editor = null;
            try {
                editor = new UltraCheckEditor();
                editor.CheckAlign = ContentAlignment.MiddleLeft;
                editor.ThreeState = false;
                editor.Style = EditCheckStyle.CheckBox;
                editor.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
                editor.Appearance.BackColor2 = Color.Transparent;
                editor.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                editor.Appearance.BackGradientStyle = GradientStyle.Vertical;
                editor.Appearance.Image = Resources.Editable;
                editor.Appearance.ImageHAlign = HAlign.Center;
                editor.Appearance.ImageVAlign = VAlign.Middle;
                editor.CheckedAppearance.BackColor2 = Color.Transparent;
                editor.CheckedAppearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                editor.CheckedAppearance.BackGradientStyle = GradientStyle.Vertical;
                // With super permissions not ignored by the user config, the SuperDalteno flag set
                // and the package's IsDalteno flag true, a checked lock shows ReadOnly_Not instead
                // of ReadOnly; any other combination shows ReadOnly.
                if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno) {
                    editor.CheckedAppearance.Image = Resources.ReadOnly_Not;
                }
                else {
                    editor.CheckedAppearance.Image = Resources.ReadOnly;
                }
                editor.CheckedAppearance.ImageHAlign = HAlign.Center;
                editor.CheckedAppearance.ImageVAlign = VAlign.Middle;
                editor.Appearance.ForeColor = GigaTouchGlobal.TextColor;
                editor.Width = 30;
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
            return editor;
        }

        /// <summary>
        /// Applies FormatRow to each top-level row; FormatRow in turn handles one level of child
        /// rows, so rows nested deeper than that are not styled here.
        /// </summary>
        public GigaTouchGlobal.RetCodes FormatGrid() {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try {
                for (int rowCounter = 0; rowCounter < grdMedia.Rows.Count; rowCounter++) {
                    FormatRow(grdMedia.Rows[rowCounter]);
                }
                grpRightPreviewer.BackColor = Color.Transparent;
            }
            catch (Exception ex) {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// A null row is ignored. CellClickAction is a column property, so writing it through every
        /// cell sets the same value on each column again for each row; Activation, in contrast, is
        /// set per cell.
        /// </summary>
        private void FormatRow(UltraGridRow row) {
            if (row != null) {
                if (row.IsFilterRow) {
                    // Filter rows are given a fixed 24-pixel height while data rows keep their own
                    // height.
                    row.Height = 24;
                }
                for (int cellCounter = 0; cellCounter < row.Cells.Count; cellCounter++) {
                    row.Cells[cellCounter].Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                    row.Cells[cellCounter].Column.CellClickAction = CellClickAction.EditAndSelectText;
                    row.Cells[cellCounter].Activation = Activation.AllowEdit;
                }
                // Same styling as above for each row in each child band, such as the language rows
                // under a picture.
                if (row.ChildBands != null) {
                    foreach (UltraGridChildBand childBand in row.ChildBands) {
                        foreach (UltraGridRow subRow in childBand.Rows) {
                            if (subRow.IsFilterRow) {
                                subRow.Height = 24;
                            }
                            for (int cellCounter = 0; cellCounter < subRow.Cells.Count; cellCounter++) {
                                subRow.Cells[cellCounter].Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                                subRow.Cells[cellCounter].Column.CellClickAction = CellClickAction.EditAndSelectText;
                                subRow.Cells[cellCounter].Activation = Activation.AllowEdit;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flash memory is charted only when the package has a positive FlashSize; groups of the
        /// editor's own media type each get a named, colored item, and every other visible group is
        /// summed into one "other modules" item. For example, in the picture editor with visible
        /// groups Pictures 1000 bytes, Texts 500 and Fonts 200, the chart holds Pictures 1000 and
        /// Other 700.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitMemoryMaps() {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            long otherMedia = 0;
            MemoryArea memoryArea = null;
            MemoryItem memoryItem = null;
            try {
                // When FlashSize is zero or negative no area is built, memoryItem stays null, and
                // the else branch below hides the memory controls.
                if (GigaTouchGlobal.CurrentPackage.FlashSize > 0) {
                    memoryArea = new MemoryArea(LocalizationManager.GetString("FlashMemory"), GigaTouchGlobal.CurrentPackage.FlashPath, GigaTouchGlobal.CurrentPackage.FlashSize);
                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage != null && GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups != null) {
                        for (int groupCounter = 0; groupCounter < GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups.Count; groupCounter++) {
                            if (((GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[groupCounter].Type == ReviewManager.ReviewGroupType.Pictures) && (actualMediaType == GigaTouchGlobal.MediaType.Picture)) ||
                                ((GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[groupCounter].Type == ReviewManager.ReviewGroupType.Animations) && (actualMediaType == GigaTouchGlobal.MediaType.Animation))) {
                                // Each item gets the area's TotalValue as its reference total,
                                // along with the group's own color and only the bytes it takes in
                                // flash memory.
                                memoryItem = new MemoryItem(GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[groupCounter].Name,
                                    GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[groupCounter].GetBytesOnDiskForLocation(GigaTouchGlobal.MMIDataLocation.FlashMemory),
                                    memoryArea.TotalValue, GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[groupCounter].Color);
                                memoryArea.AddOrEditItem(memoryItem);
                            }
                            else {
                                otherMedia += GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[groupCounter].GetBytesOnDiskForLocation(GigaTouchGlobal.MMIDataLocation.FlashMemory);
                            }
                        }
                    }
                    // Snow is the fixed color for the combined item, which is added only when at
                    // least one other group has a positive flash size.
                    if (otherMedia > 0) {
                        memoryItem = new MemoryItem(LocalizationManager.GetString("OtherMMIModules"),
                            otherMedia, memoryArea.TotalValue, Color.Snow);
                        memoryArea.AddOrEditItem(memoryItem);
                    }
                }
                // memoryItem doubles as a flag: it is non-null only if at least one item was
                // added, so an area with nothing in it hides the map, its splitter and its group
                // box instead of initializing an empty chart.
                if (memoryItem != null)
                    retCode = this.memoryMapFlash.Init(memoryArea);
                else {
                    memoryArea = null;
                    this.memoryMapFlash.Visible = false;
                    splitMemory.Visible = false;
                    grpMemory.Visible = false;
                }
            }
            catch (Exception ex) {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }



        /// <summary>
        /// Above 600 pixels of editor width the preview panel is fixed at 440; at or below it takes
        /// half the width, so 800 gives 440 and 500 gives 250. The preview is redrawn only once
        /// initializing is cleared, to avoid drawing before setup is complete.
        /// </summary>
        private void MultimediaEditor_Resize(object sender, EventArgs e) {
            try {
                if (this.Width > 600) {
                    previewRightPanel.Width = 440;
                }
                else {
                    previewRightPanel.Width = this.Width / 2;
                }
                if (!initializing) {
                    switch (actualMediaType) {
                        case GigaTouchGlobal.MediaType.Picture:
                            DrawPicture();
                            break;
                        case GigaTouchGlobal.MediaType.Animation:
                            DrawAnimation();
                            break;
                    }
                }
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        public override void AdaptToNewSize() {

        }

        
        /// <summary>
        /// Asks the MMI for the picture or animation ids used by the given screen, storing them in
        /// visibleMessageIds, then reapplies Filter with the current filtered state so an active
        /// filter switches to the new screen's ids.
        /// </summary>
        private GigaTouchGlobal.RetCodes UpdateMediaFilter(int targetScreenId, ScreenVariables pScreenVariables) {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try {
                if (actualMediaType == GigaTouchGlobal.MediaType.Picture) {
                    retCode = GigaTouchGlobal.CurrentPackage.MMI.GetScreenPictureIds(targetScreenId, pScreenVariables, out visibleMessageIds);
                }
                else {
                    retCode = GigaTouchGlobal.CurrentPackage.MMI.GetScreenAnimationIds(targetScreenId, pScreenVariables, out visibleMessageIds);
                }
                // If the id lookup fails, Filter is not run and its error code is returned as is.
                if (retCode == GigaTouchGlobal.RetCodes.Ok) {
                    retCode = Filter(this.filtered);
                }
            }
            catch (Exception ex) {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// With stateToSet true, rows are matched against visibleMessageIds; with false, the list
        /// is treated as null. A row whose Visible cell is false stays hidden in every case. For
        /// example, with ids [3, 7] and the filter on, a visible row with Id 7 is shown, Id 5 is
        /// hidden, and a row whose Visible flag is false is hidden even with Id 3.
        /// </summary>
        public GigaTouchGlobal.RetCodes Filter(bool stateToSet) {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<int> receivedIdList = null;
            try {
                if (stateToSet) {
                    receivedIdList = visibleMessageIds;
                }
                else {
                    receivedIdList = null;
                }
                // In grouped mode the top-level rows are group rows, so only their child rows
                // carry Id and Visible cells to test.
                if (this.grouped) {
                    if (receivedIdList != null) {
                        foreach (UltraGridRow groupRow in grdMedia.Rows) {
                            if (groupRow.ChildBands != null) {
                                foreach (UltraGridChildBand csChain in groupRow.ChildBands) {
                                    foreach (UltraGridRow textRow in csChain.Rows) {
                                        if ((bool)textRow.Cells[columnName_Visible].Value) {
                                            if (receivedIdList.Contains((int)textRow.Cells[columnName_Id].Value)) {
                                                textRow.Hidden = false;
                                            }
                                            else {
                                                textRow.Hidden = true;
                                            }
                                        }
                                        else {
                                            textRow.Hidden = true;
                                        }
                                    }
                                }
                            }

                        }
                    }
                    else {
                        foreach (UltraGridRow groupRow in this.grdMedia.Rows) {
                            if (groupRow.ChildBands != null) {
                                foreach (UltraGridChildBand csChain in groupRow.ChildBands) {
                                    foreach (UltraGridRow textRow in csChain.Rows) {
                                        if ((bool)textRow.Cells[columnName_Visible].Value) {
                                            textRow.Hidden = stateToSet;
                                        }
                                        else {
                                            textRow.Hidden = true;
                                        }
                                    }
                                    csChain.Band.Hidden = stateToSet;
                                }
                            }
                            groupRow.Hidden = stateToSet;
                        }
                        // Group is called with false and then true after every row, band and group
                        // row has its hidden state set.
                        Group(false);
                        Group(true);
                    }
                }
                else
                {
                    // In flat mode each top-level row carries its own Id and Visible cells; the
                    // same rules apply as in the grouped branch.
                    foreach (UltraGridRow textRow in grdMedia.Rows)
                    {
                        if ((bool)textRow.Cells[columnName_Visible].Value)
                        {
                            if (receivedIdList != null)
                            {
                                if (receivedIdList.Contains((int)textRow.Cells[columnName_Id].Value))
                                {
                                    textRow.Hidden = false;
                                }
                                else
                                {
                                    textRow.Hidden = true;
                                }
                            }
                            else
                            {
                                textRow.Hidden = stateToSet;
                            }
                        }
                        else
                        {
                            textRow.Hidden = true;
                        }
                    }
                }
                // filtered is updated only when no exception occurred; the Refresh below sits
                // outside the try so the grid repaints even after a failure.
                filtered = stateToSet;
            }
            catch (Exception ex) {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            this.grdMedia.Refresh();
            return retCode;
        }

        /// <summary>
        /// Updates only when the new id equals the current screen or the caller asks for screen
        /// selection; the single | evaluates both operands. For example, with current screen 4, a
        /// call for screen 9 without selection leaves currentScreenId at 4 and changes nothing,
        /// while a call for 4 reapplies the filter with the new screen variables.
        /// </summary>
        public override GigaTouchGlobal.RetCodes SetScreen(int newScreenId, ScreenVariables pScreenVariables, bool pCauseScreenSelection)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            if (currentScreenId == newScreenId | pCauseScreenSelection)
            {
                currentScreenId = newScreenId;
                retCode = this.UpdateMediaFilter(newScreenId, pScreenVariables);
            }
            return retCode;
        }



        /// <summary>
        /// Collapsing the preview stops a running animation and disables its controls; expanding it
        /// replays the row activation handler with this as sender so the active row is previewed
        /// again.
        /// </summary>
        private void rightSplitter_CollapsedChanged(object sender, EventArgs e) {
            try {
                if (rightSplitter.Collapsed) {
                    if (this.actualAnimation != null) {
                        animationElement.Stop();
                        this.AnimationControlsEnabled = false;
                    }
                }
                else {
                    this.grdMedia_AfterRowActivate(this, new EventArgs());
                }
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// After a drag the previewer is resized and, once initialization is over, only pictures
        /// are redrawn; the animation case does nothing here.
        /// </summary>
        private void rightSplitter_SplitterDragCompleted(object sender, SplitterDragCompletedEventArgs e) {
            try {
                ResizePreviewer();
                if (!initializing) {
                    switch (actualMediaType) {
                        case GigaTouchGlobal.MediaType.Picture:
                            DrawPicture();
                            break;
                        case GigaTouchGlobal.MediaType.Animation:
                            break;
                    }
                }
            }
            catch (Exception ex) {
                GigaTouchGlobal.WriteException(ex);
            }
        }
    }
}
