/*
 * Configures how the three-level review grid looks and behaves. Band 0 holds the MMI rows, band 1
 * the MM Group rows and band 2 the MM File rows. One method works through a fixed sequence on the
 * form's shared grdReview field, using column keys from the columnName_ members of the partial
 * class: localized header captions, column visibility and spans, which cells accept input, what a
 * click does, check-box and percentage styles, colours, alignment and row heights. It then hands
 * off to the per-row formatting and visibility passes and expands every row. The grid must already
 * be bound with three bands before this runs.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System;
using System.Text;

namespace GigaTouch.ReviewPanel
{
    public partial class frmReview : System.Windows.Forms.Form
    {
        #region Functions

        /// <summary>
        /// When no exception occurs, the result comes from FormatAllRows, or from
        /// FormatAllRowsVisibility if the first returned Ok. Each band block below addresses its
        /// columns by key in a fixed band index. A column added to the bound data therefore gets a
        /// caption, activation, click action and style only if it is added to every block that
        /// should cover it.
        /// </summary>
        private GigaTouchGlobal.RetCodes FormatGrid()
        {
            // Starts as Ok. The calls below reassign it, and the catch block replaces it with
            // whatever WriteException returns, so the initial value is only a default.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            // A single try covers every step, so the first exception stops all remaining
            // formatting, including the row passes and the expansion at the end. Asking for
            // Bands[2] on a grid bound with fewer than three bands is one such exception.
            try
            {
                // Runs first so that every explicit column setting after it is applied on top of
                // whatever it sets. Moving it lower would let it overwrite the per-column choices.
                // The grid field is passed by reference, so the call is able to reassign grdReview
                // itself.
                GigaTouchGlobal.StandardizeGrid(ref grdReview, true, false);

                //////////////////////////////////////////////////////
                // Headers Caption
                //////////////////////////////////////////////////////

                // MMI
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Image].Header.Caption = Localization.LocalizationManager.GetString(columnName_Image);
                // Each caption is looked up using the column key itself as the resource key.
                // Renaming a key therefore also changes which localized string the header shows.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Selected].Header.Caption = Localization.LocalizationManager.GetString(columnName_Selected);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Name].Header.Caption = Localization.LocalizationManager.GetString(columnName_Name);
                // The five version columns all take the shared columnName_Version text, so their
                // headers read alike and only their position tells them apart on screen.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_MMIVersion].Header.Caption = Localization.LocalizationManager.GetString(columnName_Version);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PlaylistVersion].Header.Caption = Localization.LocalizationManager.GetString(columnName_Version);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ProductVersion].Header.Caption = Localization.LocalizationManager.GetString(columnName_Version);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_CategoryVersion].Header.Caption = Localization.LocalizationManager.GetString(columnName_Version);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PromotionVersion].Header.Caption = Localization.LocalizationManager.GetString(columnName_Version);
                // The five machine-type columns share the columnName_MachineType caption in the
                // same way as the version columns above.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_MMIMachineType].Header.Caption = Localization.LocalizationManager.GetString(columnName_MachineType);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PlaylistMachineType].Header.Caption = Localization.LocalizationManager.GetString(columnName_MachineType);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ProductMachineType].Header.Caption = Localization.LocalizationManager.GetString(columnName_MachineType);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_CategoryMachineType].Header.Caption = Localization.LocalizationManager.GetString(columnName_MachineType);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PromotionMachineType].Header.Caption = Localization.LocalizationManager.GetString(columnName_MachineType);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Saved].Header.Caption = Localization.LocalizationManager.GetString(columnName_Saved);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Sent].Header.Caption = Localization.LocalizationManager.GetString(columnName_Sent);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_MMIId].Header.Caption = Localization.LocalizationManager.GetString(columnName_MMIId);
                // The item-count columns each look up their own key: total, started, ended, ok,
                // warning and error counters get separate header texts.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Total].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemsCount_Total);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Started].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemsCount_Started);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Ended].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemsCount_Ended);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Ok].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemsCount_Ok);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Warning].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemsCount_Warning);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Error].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemsCount_Error);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Selected].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemsCount_Selected);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Transfering].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemsCount_Selected);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_TransferPercentage].Header.Caption = Localization.LocalizationManager.GetString(columnName_TransferPercentage);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_TransferResult].Header.Caption = Localization.LocalizationManager.GetString(columnName_TransferResult);
                grdReview.DisplayLayout.Bands[0].Columns[columnName_TransferResultString].Header.Caption = Localization.LocalizationManager.GetString(columnName_TransferResultString);
                // An empty caption leaves this header blank instead of showing a looked-up string.
                // The same is done for Transfering in the other two bands.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Transfering].Header.Caption = "";

                // MM Group
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Image].Header.Caption = Localization.LocalizationManager.GetString(columnName_Image);
                // The group band repeats most band-0 keys but drops the version and machine-type
                // columns and adds Type and GroupId. OldSelected is captioned with the same text
                // as Selected.
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Selected].Header.Caption = Localization.LocalizationManager.GetString(columnName_Selected);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_OldSelected].Header.Caption = Localization.LocalizationManager.GetString(columnName_Selected);
                // Hidden and RequiresReboot get blank headers, so nothing is shown above these
                // check-box columns.
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Hidden].Header.Caption = "";
                grdReview.DisplayLayout.Bands[1].Columns[columnName_RequiresReboot].Header.Caption = "";
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Name].Header.Caption = Localization.LocalizationManager.GetString(columnName_Name);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Saved].Header.Caption = Localization.LocalizationManager.GetString(columnName_Saved);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Sent].Header.Caption = Localization.LocalizationManager.GetString(columnName_Sent);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_MMIId].Header.Caption = Localization.LocalizationManager.GetString(columnName_MMIId);
                // GroupId is captioned only in band 1, while Type is captioned here and in band 2.
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Type].Header.Caption = Localization.LocalizationManager.GetString(columnName_Type);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_GroupId].Header.Caption = Localization.LocalizationManager.GetString(columnName_GroupId);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Total].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemsCount_Total);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Started].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemsCount_Started);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Ended].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemsCount_Ended);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Ok].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemsCount_Ok);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Warning].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemsCount_Warning);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Error].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemsCount_Error);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Selected].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemsCount_Selected);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Transfering].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemsCount_Selected);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_TransferPercentage].Header.Caption = Localization.LocalizationManager.GetString(columnName_TransferPercentage);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_TransferResult].Header.Caption = Localization.LocalizationManager.GetString(columnName_TransferResult);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_TransferResultString].Header.Caption = Localization.LocalizationManager.GetString(columnName_TransferResultString);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Transfering].Header.Caption = "";

                // MM File
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Selected].Header.Caption = Localization.LocalizationManager.GetString(columnName_Selected);
                // The file band sets no image or count captions, so only the keys listed in this
                // block must exist in band 2. OldSelected and RealName reuse the Selected and Name
                // captions, and CanBeSelected appears only in this band.
                grdReview.DisplayLayout.Bands[2].Columns[columnName_OldSelected].Header.Caption = Localization.LocalizationManager.GetString(columnName_Selected);
                grdReview.DisplayLayout.Bands[2].Columns[columnName_CanBeSelected].Header.Caption = Localization.LocalizationManager.GetString(columnName_CanBeSelected);
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Hidden].Header.Caption = "";
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Name].Header.Caption = Localization.LocalizationManager.GetString(columnName_Name);
                grdReview.DisplayLayout.Bands[2].Columns[columnName_RealName].Header.Caption = Localization.LocalizationManager.GetString(columnName_Name);
                // The planogram version and machine-type columns reuse the same shared captions as
                // the band-0 version and machine-type columns.
                grdReview.DisplayLayout.Bands[2].Columns[columnName_PlanogramVersion].Header.Caption = Localization.LocalizationManager.GetString(columnName_Version);
                grdReview.DisplayLayout.Bands[2].Columns[columnName_PlanogramMachineType].Header.Caption = Localization.LocalizationManager.GetString(columnName_MachineType);
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Saved].Header.Caption = Localization.LocalizationManager.GetString(columnName_Saved);
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Sent].Header.Caption = Localization.LocalizationManager.GetString(columnName_Sent);
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Type].Header.Caption = Localization.LocalizationManager.GetString(columnName_Type);
                // ItemId is captioned only in band 2, just as GroupId is only in band 1 and the
                // five version columns only in band 0.
                grdReview.DisplayLayout.Bands[2].Columns[columnName_ItemId].Header.Caption = Localization.LocalizationManager.GetString(columnName_ItemId);
                grdReview.DisplayLayout.Bands[2].Columns[columnName_TransferPercentage].Header.Caption = Localization.LocalizationManager.GetString(columnName_TransferPercentage);
                grdReview.DisplayLayout.Bands[2].Columns[columnName_TransferResult].Header.Caption = Localization.LocalizationManager.GetString(columnName_TransferResult);
                grdReview.DisplayLayout.Bands[2].Columns[columnName_TransferResultString].Header.Caption = Localization.LocalizationManager.GetString(columnName_TransferResultString);
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Transfering].Header.Caption = "";

                ///////////////////////
                // Other Format
                ///////////////////////

                // Headers Visibility
                retCode = FormatColumnVisibility();

                // Headers Span
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Name].ColSpan = 1;
                // Span values are set for the band-1 name column (one) and for the band-2 selected
                // and name columns (two each). Band 0 gets no span setting here.
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Selected].ColSpan = 2;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Name].ColSpan = 2;

                ///////////////////////
                // Cell Formatting
                ///////////////////////

                // 
                // MMI
                //
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Image].CellActivation = Activation.Disabled;
                // Selected is the only AllowEdit column in each of the three bands, so it is the
                // single place where a user can change a value. Columns set to Disabled cannot be
                // activated at all.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Selected].CellActivation = Activation.AllowEdit;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Name].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_MMIVersion].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PlaylistVersion].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ProductVersion].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_CategoryVersion].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PromotionVersion].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_MMIMachineType].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PlaylistMachineType].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ProductMachineType].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_CategoryMachineType].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PromotionMachineType].CellActivation = Activation.Disabled;
                // Saved and Sent use NoEdit rather than Disabled. Their check boxes can be
                // activated and read but not changed, and this holds in all three bands.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Saved].CellActivation = Activation.NoEdit;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Sent].CellActivation = Activation.NoEdit;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_MMIId].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Total].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Started].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Ended].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Ok].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Warning].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Error].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Selected].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Transfering].CellActivation = Activation.Disabled;
                // The transfer percentage and result columns are disabled in every band, so their
                // values change only through code and never through the grid editor.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_TransferPercentage].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_TransferResult].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_TransferResultString].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Transfering].CellActivation = Activation.Disabled;

                // 
                // Group
                //
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Image].CellActivation = Activation.Disabled;
                // The group band follows the band-0 pattern: Selected is editable, Saved and Sent
                // are read-only, and everything else is disabled, including OldSelected, Hidden
                // and RequiresReboot.
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Selected].CellActivation = Activation.AllowEdit;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_OldSelected].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Hidden].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_RequiresReboot].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Name].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Saved].CellActivation = Activation.NoEdit;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Sent].CellActivation = Activation.NoEdit;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_MMIId].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Type].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_GroupId].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Total].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Started].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Ended].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Ok].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Warning].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Error].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Selected].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Transfering].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_TransferPercentage].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_TransferResult].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_TransferResultString].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Transfering].CellActivation = Activation.Disabled;

                // 
                // File
                //
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Selected].CellActivation = Activation.AllowEdit;
                // In the file band, OldSelected and CanBeSelected are disabled like the other
                // state columns, so Selected remains the only editable cell in band 2.
                grdReview.DisplayLayout.Bands[2].Columns[columnName_OldSelected].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_CanBeSelected].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Hidden].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Name].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_PlanogramVersion].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_PlanogramMachineType].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Saved].CellActivation = Activation.NoEdit;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Sent].CellActivation = Activation.NoEdit;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Type].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_ItemId].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_TransferPercentage].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_TransferResult].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_TransferResultString].CellActivation = Activation.Disabled;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Transfering].CellActivation = Activation.Disabled;

                ///////////////////////
                // Style Formatting
                ///////////////////////

                //
                // Columns Style
                // 
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Image].CellClickAction = CellClickAction.RowSelect;
                // Edit on Selected makes a click enter the check-box editor. RowSelect on every
                // other column makes a click select the whole row instead, matching the activation
                // settings above.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Selected].CellClickAction = CellClickAction.Edit;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Name].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_MMIVersion].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PlaylistVersion].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ProductVersion].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_CategoryVersion].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PromotionVersion].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_MMIMachineType].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PlaylistMachineType].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ProductMachineType].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_CategoryMachineType].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PromotionMachineType].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Saved].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Sent].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_MMIId].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Total].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Started].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Ended].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Ok].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Warning].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Error].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Selected].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Transfering].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_TransferPercentage].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_TransferResult].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_TransferResultString].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Transfering].CellClickAction = CellClickAction.RowSelect;

                // The group band gets the same split: Edit only on Selected and RowSelect
                // everywhere else. Clicking OldSelected, Hidden or RequiresReboot therefore
                // selects the row rather than toggling anything.
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Image].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Selected].CellClickAction = CellClickAction.Edit;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_OldSelected].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Hidden].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_RequiresReboot].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Name].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Saved].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Sent].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_MMIId].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Type].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_GroupId].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Total].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Started].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Ended].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Ok].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Warning].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Error].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Selected].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Transfering].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_TransferPercentage].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_TransferResult].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_TransferResultString].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Transfering].CellClickAction = CellClickAction.RowSelect;

                // In the file band, Selected again is the only column with Edit. A click on any
                // other cell, including OldSelected and CanBeSelected, selects the row.
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Selected].CellClickAction = CellClickAction.Edit;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_OldSelected].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_CanBeSelected].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Hidden].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Name].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_PlanogramVersion].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_PlanogramMachineType].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Saved].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Sent].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Type].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_ItemId].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_TransferPercentage].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_TransferResult].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_TransferResultString].CellClickAction = CellClickAction.RowSelect;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Transfering].CellClickAction = CellClickAction.RowSelect;

                //
                // Column Style
                // 
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Sent].Style = ColumnStyle.TriStateCheckBox;
                // Bands 0 and 1 use tri-state check boxes for Saved, Sent and Selected, and band 1
                // also for OldSelected. A cell in these columns can show an indeterminate third
                // state besides checked and unchecked.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Saved].Style = ColumnStyle.TriStateCheckBox;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Selected].Style = ColumnStyle.TriStateCheckBox;
                // The editor argument follows the style. True is passed for the tri-state Selected
                // columns in bands 0 and 1, and false for the two-state Selected column in band 2.
                // Keep the two paired when changing either.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Selected].EditorComponent = PrepareCheckEditor(true);
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Sent].Style = ColumnStyle.TriStateCheckBox;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Saved].Style = ColumnStyle.TriStateCheckBox;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_OldSelected].Style = ColumnStyle.TriStateCheckBox;
                // Hidden and RequiresReboot in band 1 are plain two-state check boxes, unlike the
                // tri-state columns set around them.
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Hidden].Style = ColumnStyle.CheckBox;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_RequiresReboot].Style = ColumnStyle.CheckBox;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Selected].Style = ColumnStyle.TriStateCheckBox;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Selected].EditorComponent = PrepareCheckEditor(true);
                // The file band uses only two-state check boxes, so none of its Sent, Saved,
                // OldSelected or Selected cells can show the indeterminate state that bands 0 and
                // 1 allow.
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Sent].Style = ColumnStyle.CheckBox;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Saved].Style = ColumnStyle.CheckBox;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_OldSelected].Style = ColumnStyle.CheckBox;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Selected].Style = ColumnStyle.CheckBox;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Selected].EditorComponent = PrepareCheckEditor(false);

                // The percent specifier in the format multiplies by 100 and keeps one decimal. A
                // stored 0.456 shows as 45.6%, 0.4567 rounds to 45.7%, 1 shows as 100.0%, and 45.6
                // would show as 4560.0%. The non-negative spin style does not make the column
                // editable, because it is disabled above.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_TransferPercentage].Style = ColumnStyle.DoubleNonNegativeWithSpin;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_TransferPercentage].Format = "0.0%";
                grdReview.DisplayLayout.Bands[1].Columns[columnName_TransferPercentage].Style = ColumnStyle.DoubleNonNegativeWithSpin;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_TransferPercentage].Format = "0.0%";
                grdReview.DisplayLayout.Bands[2].Columns[columnName_TransferPercentage].Style = ColumnStyle.DoubleNonNegativeWithSpin;
                // All three bands get the same style and format, so a transfer percentage reads
                // the same way at every level of the hierarchy.
                grdReview.DisplayLayout.Bands[2].Columns[columnName_TransferPercentage].Format = "0.0%";

                //
                // Columns Style
                // 
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Ok].CellAppearance.ForeColor = GigaTouchGlobal.colorFore_Confirmed_Available;
                // The ok, warning and error counters take the global colour values, so the three
                // counts are told apart by text colour. Band 2 receives no count colouring in this
                // method.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Warning].CellAppearance.ForeColor = GigaTouchGlobal.colorFore_Warning_Available;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ItemsCount_Error].CellAppearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;

                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Ok].CellAppearance.ForeColor = GigaTouchGlobal.colorFore_Confirmed_Available;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Warning].CellAppearance.ForeColor = GigaTouchGlobal.colorFore_Warning_Available;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_ItemsCount_Error].CellAppearance.ForeColor = GigaTouchGlobal.colorFore_Error_Available;

                // 
                // Alignement
                //
                grdReview.DisplayLayout.Bands[0].Columns[columnName_Name].CellAppearance.TextHAlign = HAlign.Left;
                // Name, version and machine-type text is left-aligned. Columns not listed in this
                // block keep whatever horizontal alignment they already had.
                grdReview.DisplayLayout.Bands[0].Columns[columnName_MMIVersion].CellAppearance.TextHAlign = HAlign.Left;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PlaylistVersion].CellAppearance.TextHAlign = HAlign.Left;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ProductVersion].CellAppearance.TextHAlign = HAlign.Left;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_CategoryVersion].CellAppearance.TextHAlign = HAlign.Left;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PromotionVersion].CellAppearance.TextHAlign = HAlign.Left;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_MMIMachineType].CellAppearance.TextHAlign = HAlign.Left;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PlaylistMachineType].CellAppearance.TextHAlign = HAlign.Left;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_ProductMachineType].CellAppearance.TextHAlign = HAlign.Left;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_CategoryMachineType].CellAppearance.TextHAlign = HAlign.Left;
                grdReview.DisplayLayout.Bands[0].Columns[columnName_PromotionMachineType].CellAppearance.TextHAlign = HAlign.Left;
                grdReview.DisplayLayout.Bands[1].Columns[columnName_Name].CellAppearance.TextHAlign = HAlign.Left;
                // Bands 1 and 2 left-align only the text columns they contain: the name column,
                // plus the planogram version and machine type in band 2.
                grdReview.DisplayLayout.Bands[2].Columns[columnName_Name].CellAppearance.TextHAlign = HAlign.Left;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_PlanogramVersion].CellAppearance.TextHAlign = HAlign.Left;
                grdReview.DisplayLayout.Bands[2].Columns[columnName_PlanogramMachineType].CellAppearance.TextHAlign = HAlign.Left;

                //
                // Formatting
                // 
                grdReview.DisplayLayout.Bands[0].Override.DefaultRowHeight = 35;
                // Parent rows in bands 0 and 1 start at a height of 35 and file rows at 22, so the
                // rows above stand taller than the files listed under them. The AutoFree sizing
                // set next lets heights move away from these starting values.
                grdReview.DisplayLayout.Bands[1].Override.DefaultRowHeight = 35;
                grdReview.DisplayLayout.Bands[2].Override.DefaultRowHeight = 22;
                // These settings go on the layout-wide Override rather than on a band, so they
                // reach all three bands wherever a band override does not set the same property.
                grdReview.DisplayLayout.Override.RowSizing = RowSizing.AutoFree;
                grdReview.DisplayLayout.Override.CellAppearance.TextVAlign = VAlign.Middle;
                // Setting bold to Default clears any explicit bold choice on the shared cell
                // appearance, so each cell falls back to the bold setting it would otherwise
                // inherit.
                grdReview.DisplayLayout.Override.CellAppearance.FontData.Bold = DefaultableBoolean.Default;
                // Images in cells, such as those in the band-0 and band-1 image columns, are
                // centred both horizontally and vertically.
                grdReview.DisplayLayout.Override.CellAppearance.ImageHAlign = HAlign.Center;
                grdReview.DisplayLayout.Override.CellAppearance.ImageVAlign = VAlign.Middle;

                // All rows
                retCode = FormatAllRows();
                // Row formatting runs only after every column setting is in place. The visibility
                // pass is skipped unless FormatAllRows returned Ok, and in that case the failing
                // code becomes the result. The expansion below runs whatever either call returned.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    retCode = FormatAllRowsVisibility();

                // Expand all rows
                grdReview.Rows.ExpandAll(true);
            }
            catch (Exception e)
            {
                // WriteException receives the caught exception, and its return value becomes the
                // method's result, so callers get a code instead of the exception. Settings
                // applied before the failure stay on the grid.
                retCode = GigaTouchGlobal.WriteException(e);
            }

            // Callers compare this against Ok. Any other value came from one of the row passes or
            // from the exception handler.
            return retCode;
        }

        #endregion
    }
}
