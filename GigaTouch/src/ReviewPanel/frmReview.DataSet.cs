/*
 * Builds a three-level ADO.NET DataSet named Review from the shared GigaTouchGlobal.CurrentPackage
 * model, and copies the Sent flags from the review grid back into that model.
 * ReviewPackageToDataSet makes one package row, one row per shown review group and one row per
 * file of each shown group. It then rolls file flags up into group check states, and group states
 * up into the package row. Relations join every group row to the single package row through MMIId,
 * and every item row to its group through Type. The build also changes shared state:
 * database-related groups lose their selection when the database is in error, and cmdPositive is
 * enabled or disabled. DataSetToPackageReview walks grdReview band by band, matching rows to the
 * model's visible groups and files by position.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using Infragistics.Documents.Excel;
using Infragistics.Win.UltraWinExplorerBar;
using static GigaTouch.ReviewPanel.ReviewManager;
using GigaTouch.GTGlobal;

namespace GigaTouch.ReviewPanel
{
	public partial class frmReview : Form
    {
        #region MethodS

        #region TEST methods
        /// <summary>
        /// Fills ds with PACKAGE, Group and Item tables. It returns Ok, NoExportFormat_BadDB when
        /// the database is in error and no file row was produced, or the WriteException code when
        /// anything throws. When pFilesToSelect is null, each item's selection comes from the
        /// model. Otherwise an item is selected only if IsIntoList finds its file in that list, so
        /// a caller can preselect a given set of files.
        /// </summary>
        private GigaTouchGlobal.RetCodes ReviewPackageToDataSet(List<ReviewFile> pFilesToSelect, out DataSet ds)
        {
            // Stays Ok unless the bad-database check at the end or the catch block replaces it.
            GigaTouchGlobal.RetCodes rRetVal = GigaTouchGlobal.RetCodes.Ok;
            DataRow rowAdd_Package;
            DataRow rowAdd_Group;
            DataRow rowAdd_Item;
            DataColumn[] dataColumnAdd_Package;
            DataColumn[] dataColumnAdd_Group;
            DataColumn[] dataColumnAdd_Item;
            DataTable dataTableAdd_Package;
            DataTable dataTableAdd_Group;
            DataTable dataTableAdd_Item;

            // Number of shown groups with at least one selected item; compared with the full group
            // count to set the package Selected state.
            int mmiItemsSelected;
            // Counts item rows added across all shown groups; zero here, together with a database
            // error, gives the bad-database return code.
            int mmiItemsCount = 0;

            // Per-group tallies of selected, saved and sent files, reset for each group that has a
            // file list. The _Ok and _Partial counters count groups whose files are all or only
            // some saved or sent, and feed the package row.
            int groupSelected;
            int groupSaved;
            int groupSaved_Ok;
            int groupSaved_Partial;
            int groupSent;
            int groupSent_Ok;
            int groupSent_Partial;


            // Files in the current group, and how many of them are hidden.
            int groupItemsCount;
            int groupItemsHiddenCount;

            // When true, every file of a database group is shown as selected.
            bool atLeastOneDatabaseFileIsSelected;
            bool showGroup;
            // True only when a database exists and reports DatabaseElementStatus.Error; it hides
            // database-related groups and can select the error return code.
            bool databaseError;

            // Assigned before the try so the out parameter is set even when building the tables
            // throws.
            ds = null;
            try
            {
                // Top band, holding a single package row. Package and group rows type Selected,
                // Saved and Sent as CheckState so they can show a partial state, while item rows
                // use plain bool.
                dataTableAdd_Package = new DataTable("PACKAGE");
                // Each array length must equal the number of columns assigned after it: 28 here,
                // 23 for groups, 16 for items. One assignment too many throws
                // IndexOutOfRangeException, which the outer catch turns into an error code. n is
                // then reused as the write index.
                int n = 28;
                dataColumnAdd_Package = new DataColumn[n];
                n = 0;
                dataColumnAdd_Package[n] = new DataColumn(columnName_Image, typeof(Image));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_Selected, typeof(CheckState));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_Name, typeof(string));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_MMIVersion, typeof(string));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_PlaylistVersion, typeof(string));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_ProductVersion, typeof(string));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_CategoryVersion, typeof(string));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_PromotionVersion, typeof(string));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_MMIMachineType, typeof(string));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_PlaylistMachineType, typeof(string));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_ProductMachineType, typeof(string));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_CategoryMachineType, typeof(string));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_PromotionMachineType, typeof(string));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_Saved, typeof(CheckState));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_Sent, typeof(CheckState));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_MMIId, typeof(int));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_TransferPercentage, typeof(decimal));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_TransferResult, typeof(GigaTouchGlobal.RetCodes));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_TransferResultString, typeof(string));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_Transfering, typeof(bool));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_ItemsCount_Total, typeof(int));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_ItemsCount_Selected, typeof(int));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_ItemsCount_Transfering, typeof(int));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_ItemsCount_Started, typeof(int));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_ItemsCount_Ended, typeof(int));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_ItemsCount_Ok, typeof(int));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_ItemsCount_Warning, typeof(int));
                n++;
                dataColumnAdd_Package[n] = new DataColumn(columnName_ItemsCount_Error, typeof(int));
                // Column names shared by the tables, such as MMIId and Type, are what the
                // relations at the end join on.
                dataTableAdd_Package.Columns.AddRange(dataColumnAdd_Package);
                dataColumnAdd_Package = null;


                // Middle band, with one row per shown review group. OldSelected is written with
                // the same CheckState as Selected when the row is built.
                dataTableAdd_Group = new DataTable("Group");
                n = 23;
                dataColumnAdd_Group = new DataColumn[n];
                n = 0;
                dataColumnAdd_Group[n] = new DataColumn(columnName_Image, typeof(Image));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_Selected, typeof(CheckState));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_OldSelected, typeof(CheckState));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_Hidden, typeof(bool));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_Name, typeof(string));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_RequiresReboot, typeof(bool));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_Saved, typeof(CheckState));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_Sent, typeof(CheckState));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_MMIId, typeof(int));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_Type, typeof(ReviewGroupType));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_GroupId, typeof(int));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_TransferPercentage, typeof(decimal));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_TransferResult, typeof(GigaTouchGlobal.RetCodes));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_TransferResultString, typeof(string));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_Transfering, typeof(bool));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_ItemsCount_Total, typeof(int));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_ItemsCount_Selected, typeof(int));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_ItemsCount_Transfering, typeof(int));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_ItemsCount_Started, typeof(int));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_ItemsCount_Ended, typeof(int));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_ItemsCount_Ok, typeof(int));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_ItemsCount_Warning, typeof(int));
                n++;
                dataColumnAdd_Group[n] = new DataColumn(columnName_ItemsCount_Error, typeof(int));
                dataTableAdd_Group.Columns.AddRange(dataColumnAdd_Group);
                dataColumnAdd_Group = null;

                // Bottom band, with one row per file. Type holds the file's parent group type and
                // links the row to its group; Name is the shown name and RealName the original
                // one.
                dataTableAdd_Item = new DataTable("Item");
                n = 16;
                dataColumnAdd_Item = new DataColumn[n];
                n = 0;
                dataColumnAdd_Item[n] = new DataColumn(columnName_Selected, typeof(bool));
                n++;
                dataColumnAdd_Item[n] = new DataColumn(columnName_OldSelected, typeof(bool));
                n++;
                dataColumnAdd_Item[n] = new DataColumn(columnName_Name, typeof(string));
                n++;
                dataColumnAdd_Item[n] = new DataColumn(columnName_RealName, typeof(string));
                n++;
                dataColumnAdd_Item[n] = new DataColumn(columnName_PlanogramVersion, typeof(string));
                n++;
                dataColumnAdd_Item[n] = new DataColumn(columnName_PlanogramMachineType, typeof(string));
                n++;
                dataColumnAdd_Item[n] = new DataColumn(columnName_Saved, typeof(bool));
                n++;
                dataColumnAdd_Item[n] = new DataColumn(columnName_Sent, typeof(bool));
                n++;
                dataColumnAdd_Item[n] = new DataColumn(columnName_CanBeSelected, typeof(bool));
                n++;
                dataColumnAdd_Item[n] = new DataColumn(columnName_Hidden, typeof(bool));
                n++;
                dataColumnAdd_Item[n] = new DataColumn(columnName_Type, typeof(ReviewGroupType));
                n++;
                dataColumnAdd_Item[n] = new DataColumn(columnName_ItemId, typeof(int));
                n++;
                dataColumnAdd_Item[n] = new DataColumn(columnName_TransferPercentage, typeof(decimal));
                n++;
                dataColumnAdd_Item[n] = new DataColumn(columnName_TransferResult, typeof(GigaTouchGlobal.RetCodes));
                n++;
                dataColumnAdd_Item[n] = new DataColumn(columnName_TransferResultString, typeof(string));
                n++;
                dataColumnAdd_Item[n] = new DataColumn(columnName_Transfering, typeof(bool));
                dataTableAdd_Item.Columns.AddRange(dataColumnAdd_Item);
                dataColumnAdd_Item = null;

                // The package row starts with neutral values. Selected, Saved and Sent are
                // replaced from the group tallies when the package has a group list, or set to
                // fixed defaults when it has none.
                rowAdd_Package = dataTableAdd_Package.NewRow();
                rowAdd_Package[columnName_Image] = Properties.Resources.ReviewType_MMI;
                rowAdd_Package[columnName_Selected] = CheckState.Unchecked; //calculate below
                rowAdd_Package[columnName_Name] = GigaTouchGlobal.CurrentPackage.Name;
                // When the package has no MMI part, the version columns fall back to
                // DefaultValue_Version and the machine-type columns to "FF". The database columns
                // below follow the same rule.
                if (GigaTouchGlobal.CurrentPackage.MMI != null)
                {
                    rowAdd_Package[columnName_MMIVersion] = GigaTouchGlobal.CurrentPackage.MMI.StructureVersion;
                    rowAdd_Package[columnName_PlaylistVersion] = GigaTouchGlobal.CurrentPackage.MMI.PlaylistStructureVersion;
                    rowAdd_Package[columnName_MMIMachineType] = GigaTouchGlobal.CurrentPackage.MMI.MachineType;
                    rowAdd_Package[columnName_PlaylistMachineType] = GigaTouchGlobal.CurrentPackage.MMI.PlaylistMachineType;
                }
                else
                {
                    rowAdd_Package[columnName_MMIVersion] = GigaTouchGlobal.DefaultValue_Version;
                    rowAdd_Package[columnName_PlaylistVersion] = GigaTouchGlobal.DefaultValue_Version;
                    rowAdd_Package[columnName_MMIMachineType] = "FF";
                    rowAdd_Package[columnName_PlaylistMachineType] = "FF";
                }
                if (GigaTouchGlobal.CurrentPackage.Database != null)
                {
                    rowAdd_Package[columnName_ProductVersion] = GigaTouchGlobal.CurrentPackage.Database.ProductStructureVersion;
                    rowAdd_Package[columnName_CategoryVersion] = GigaTouchGlobal.CurrentPackage.Database.CategoryStructureVersion;
                    rowAdd_Package[columnName_PromotionVersion] = GigaTouchGlobal.CurrentPackage.Database.PromotionStructureVersion;
                    rowAdd_Package[columnName_ProductMachineType] = GigaTouchGlobal.CurrentPackage.Database.ProductMachineType;
                    rowAdd_Package[columnName_CategoryMachineType] = GigaTouchGlobal.CurrentPackage.Database.CategoryMachineType;
                    rowAdd_Package[columnName_PromotionMachineType] = GigaTouchGlobal.CurrentPackage.Database.PromotionMachineType;

                    // Only the Error status counts; any other status leaves database groups
                    // visible.
                    databaseError = GigaTouchGlobal.CurrentPackage.Database.GetDatabaseStatus() == GigaTouchGlobal.DatabaseElementStatus.Error;
                }
                else
                {
                    rowAdd_Package[columnName_ProductVersion] = GigaTouchGlobal.DefaultValue_Version;
                    rowAdd_Package[columnName_CategoryVersion] = GigaTouchGlobal.DefaultValue_Version;
                    rowAdd_Package[columnName_PromotionVersion] = GigaTouchGlobal.DefaultValue_Version;
                    rowAdd_Package[columnName_ProductMachineType] = "FF";
                    rowAdd_Package[columnName_CategoryMachineType] = "FF";
                    rowAdd_Package[columnName_PromotionMachineType] = "FF";
                    // Without a database there is nothing to be in error, so no group is hidden
                    // for that reason.
                    databaseError = false;
                }
                rowAdd_Package[columnName_Saved] = CheckState.Checked; //calculate below
                rowAdd_Package[columnName_Sent] = CheckState.Checked; //calculate below
                // MMIId is 0 here and on every group row, which is how the MMIGroup relation makes
                // all groups children of this one row.
                rowAdd_Package[columnName_MMIId] = 0;

                // Counters and transfer fields start at zero, Unknown and false; this method does
                // not fill them with real progress.
                rowAdd_Package[columnName_ItemsCount_Total] = 0;
                rowAdd_Package[columnName_ItemsCount_Started] = 0;
                rowAdd_Package[columnName_ItemsCount_Ended] = 0;
                rowAdd_Package[columnName_ItemsCount_Ok] = 0;
                rowAdd_Package[columnName_ItemsCount_Warning] = 0;
                rowAdd_Package[columnName_ItemsCount_Error] = 0;
                rowAdd_Package[columnName_ItemsCount_Selected] = 0;
                rowAdd_Package[columnName_ItemsCount_Transfering] = 0;
                rowAdd_Package[columnName_TransferPercentage] = 0.0M;
                rowAdd_Package[columnName_TransferResult] = GigaTouchGlobal.RetCodes.Unknown;
                rowAdd_Package[columnName_TransferResultString] = GigaTouchGlobal.RetCodesToString(GigaTouchGlobal.RetCodes.Unknown);
                rowAdd_Package[columnName_Transfering] = false;

                if (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups != null)
                {
                    #region Add groups and items

                    //at least a database file is selected
                    atLeastOneDatabaseFileIsSelected = GigaTouchGlobal.CurrentPackage.ReviewPackage.AtLeastADatabaseFileIsSelected();

                    // Package-level tallies are reset once, before the group loop, and accumulate
                    // over all groups.
                    mmiItemsSelected = 0;
                    groupSaved_Ok = 0;
                    groupSent_Ok = 0;
                    groupSaved_Partial = 0;
                    groupSent_Partial = 0;

                    //for all groups
                    for (int g = 0; g < GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups.Count; g++)
                    {
                        // A group starts from its own Visible flag; a group that is not shown gets
                        // no row, and neither do its files.
                        showGroup = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Visible;
                        // With the database in error, each group tied to products, categories,
                        // promotions, database info or planograms is hidden. Its Selected is set
                        // to False on the shared model itself, so the change lasts beyond this
                        // DataSet.
                        if (databaseError)
                        {
                            switch (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Type)
                            {
                                case ReviewGroupType.ProductInfoPictures:
                                case ReviewGroupType.ProductSelectionPictures:
                                case ReviewGroupType.ProductSettings:
                                case ReviewGroupType.CategoryPictures:
                                case ReviewGroupType.CategorySettings:
                                case ReviewGroupType.PromotionPictures:
                                case ReviewGroupType.PromotionSettings:
                                case ReviewGroupType.DatabaseInfo:
                                case ReviewGroupType.Planograms:
                                    showGroup = false;
                                    GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Selected = GigaTouchGlobal.Tribool.False;
                                    break;
                                default:
                                    break;
                            }
                        }
                        if (showGroup)
                        {
                            //prepare datatable group
                            rowAdd_Group = dataTableAdd_Group.NewRow();
                            rowAdd_Group[columnName_Image] = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Image;
                            // Placeholders. Selected, OldSelected, Saved and Sent are overwritten
                            // below, either from the file tallies or, for a group without a file
                            // list, from fixed defaults.
                            rowAdd_Group[columnName_Selected] = false; //calculate below
                            rowAdd_Group[columnName_OldSelected] = false; //calculate below
                            rowAdd_Group[columnName_Hidden] = false; //calculate below
                            rowAdd_Group[columnName_RequiresReboot] = false; //calculate below
                            rowAdd_Group[columnName_Name] = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Name;
                            rowAdd_Group[columnName_Saved] = CheckState.Checked; //calculate below
                            rowAdd_Group[columnName_Sent] = CheckState.Checked; //calculate below
                            rowAdd_Group[columnName_MMIId] = 0;
                            rowAdd_Group[columnName_Type] = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Type;
                            // GroupId keeps the model's group Id, while the relation to items uses
                            // Type instead.
                            rowAdd_Group[columnName_GroupId] = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Id;

                            rowAdd_Group[columnName_ItemsCount_Total] = 0;
                            rowAdd_Group[columnName_ItemsCount_Started] = 0;
                            rowAdd_Group[columnName_ItemsCount_Ended] = 0;
                            rowAdd_Group[columnName_ItemsCount_Ok] = 0;
                            rowAdd_Group[columnName_ItemsCount_Warning] = 0;
                            rowAdd_Group[columnName_ItemsCount_Error] = 0;
                            rowAdd_Group[columnName_ItemsCount_Selected] = 0;
                            rowAdd_Group[columnName_ItemsCount_Transfering] = 0;
                            rowAdd_Group[columnName_TransferPercentage] = 0.0M;
                            rowAdd_Group[columnName_TransferResult] = GigaTouchGlobal.RetCodes.Unknown;
                            rowAdd_Group[columnName_TransferResultString] = GigaTouchGlobal.RetCodesToString(GigaTouchGlobal.RetCodes.Unknown);
                            rowAdd_Group[columnName_Transfering] = false;

                            //for all items inside group
                            if (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files != null)
                            {
                                // Tallies are reset inside the null check, so they are only read
                                // for groups that have a file list.
                                groupSelected = 0;
                                groupSaved = 0;
                                groupSent = 0;
                                groupItemsCount = 0;
                                groupItemsHiddenCount = 0;
                                for (int f = 0; f < GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files.Count; f++)
                                {
                                    //prepare datatable item
                                    rowAdd_Item = dataTableAdd_Item.NewRow();
                                    // Example: with pFilesToSelect holding one file of a
                                    // three-file group, that file's row gets Selected and
                                    // OldSelected true and the other two false, whatever their
                                    // model Selected flags say.
                                    if (pFilesToSelect == null)
                                    {
                                        rowAdd_Item[columnName_Selected] = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f].Selected;
                                        rowAdd_Item[columnName_OldSelected] = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f].Selected;
                                    }
                                    else
                                    {
                                        rowAdd_Item[columnName_Selected] = GigaTouchGlobal.IsIntoList(GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f], pFilesToSelect);
                                        // Copied from the cell just written, so both columns start
                                        // equal.
                                        rowAdd_Item[columnName_OldSelected] = (bool)rowAdd_Item[columnName_Selected];
                                    }
                                    // CanBeSelected and Hidden are copied as given. Hidden files
                                    // are counted separately but still count in the group's total.
                                    rowAdd_Item[columnName_CanBeSelected] = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f].CanBeSelected;
                                    rowAdd_Item[columnName_Hidden] = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f].HiddenFile;
                                    rowAdd_Item[columnName_Name] = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f].Name_Shown;
                                    rowAdd_Item[columnName_RealName] = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f].Name_Original;
                                    // Planogram version and machine type are looked up in the
                                    // database by the code part of the file name. Files that are
                                    // not planograms, and any file when the package has no
                                    // database, get the defaults.
                                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f].IsPlanogram && GigaTouchGlobal.CurrentPackage.Database != null)
                                    {
                                        rowAdd_Item[columnName_PlanogramVersion] = GigaTouchGlobal.CurrentPackage.Database.PlanogramStructureVersionFromCode(
                                            GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f].Name_CodePart);
                                        rowAdd_Item[columnName_PlanogramMachineType] = GigaTouchGlobal.CurrentPackage.Database.PlanogramMachineTypeFromCode(
                                            GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f].Name_CodePart);
                                    }
                                    else
                                    {
                                        rowAdd_Item[columnName_PlanogramVersion] = GigaTouchGlobal.DefaultValue_Version;
                                        rowAdd_Item[columnName_PlanogramMachineType] = "FF";
                                    }
                                    rowAdd_Item[columnName_Saved] = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f].Saved;
                                    rowAdd_Item[columnName_Sent] = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f].Sent;
                                    // ParentGroupType is matched by the GroupItem relation against
                                    // the group row's Type, so this value decides which group row
                                    // the item appears under.
                                    rowAdd_Item[columnName_Type] = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f].ParentGroupType;
                                    rowAdd_Item[columnName_ItemId] = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f].Id;
                                    // Transfer columns start empty, as on the group and package
                                    // rows.
                                    rowAdd_Item[columnName_TransferPercentage] = 0.0M;
                                    rowAdd_Item[columnName_TransferResult] = GigaTouchGlobal.RetCodes.Unknown;
                                    rowAdd_Item[columnName_TransferResultString] = GigaTouchGlobal.RetCodesToString(GigaTouchGlobal.RetCodes.Unknown);
                                    rowAdd_Item[columnName_Transfering] = false;

                                    //if database selected mark selected
                                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage.IsDatabaseGroup((ReviewGroupType)rowAdd_Group[columnName_Type]) &
                                        atLeastOneDatabaseFileIsSelected)
                                    {
                                        // Forced after OldSelected was set, so for database groups
                                        // OldSelected keeps the model value while Selected is true
                                        // whenever any database file is selected in the package.
                                        rowAdd_Item[columnName_Selected] = true;
                                    }

                                    // The tallies below read the row's final Selected value,
                                    // including the forced database selection.
                                    dataTableAdd_Item.Rows.Add(rowAdd_Item);

                                    #region Calculate group values

                                    // Selection is counted from the row, while Saved, Sent and
                                    // Hidden are counted from the model file.
                                    if ((bool)rowAdd_Item[columnName_Selected])
                                    {
                                        groupSelected++;
                                    }
                                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f].Saved)
                                    {
                                        groupSaved++;
                                    }
                                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f].Sent)
                                    {
                                        groupSent++;
                                    }
                                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files[f].HiddenFile)
                                    {
                                        groupItemsHiddenCount++;
                                    }
                                    groupItemsCount++;
                                    // Counts only files of shown groups, since this loop runs only
                                    // inside showGroup.
                                    mmiItemsCount++;
                                    #endregion Calculate group values
                                }
                                #region Calculate group values

                                // Total includes hidden files.
                                rowAdd_Group[columnName_ItemsCount_Total] = groupItemsCount;
                                rowAdd_Group[columnName_ItemsCount_Selected] = groupSelected;

                                // Selected, Saved and Sent share one roll-up rule: none gives
                                // Unchecked, all gives Checked, and anything between gives
                                // Indeterminate. Example: 2 of 5 files selected gives
                                // Indeterminate; 5 of 5 gives Checked.
                                if (groupSelected > 0)
                                {
                                    // Files.Count equals groupItemsCount here, since every file of
                                    // the group got a row.
                                    if (groupSelected == GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files.Count)
                                    {
                                        rowAdd_Group[columnName_Selected] = CheckState.Checked;
                                        rowAdd_Group[columnName_OldSelected] = CheckState.Checked;
                                    }
                                    else
                                    {
                                        rowAdd_Group[columnName_Selected] = CheckState.Indeterminate;
                                        rowAdd_Group[columnName_OldSelected] = CheckState.Indeterminate;
                                    }
                                    // This counts groups with at least one selected file, not
                                    // files: the machine row's ItemsCount_Selected and its
                                    // ItemsCount_Total (below) are numbers of groups.
                                    mmiItemsSelected++;
                                }
                                else
                                {
                                    rowAdd_Group[columnName_Selected] = CheckState.Unchecked;
                                    rowAdd_Group[columnName_OldSelected] = CheckState.Unchecked;
                                }
                                if (groupSaved > 0)
                                {
                                    // A fully saved group counts toward groupSaved_Ok and a partly
                                    // saved one toward groupSaved_Partial; a group with no saved
                                    // file adds to neither. Sent is tallied the same way below.
                                    if (groupSaved == GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files.Count)
                                    {
                                        rowAdd_Group[columnName_Saved] = CheckState.Checked;
                                        groupSaved_Ok++;
                                    }
                                    else
                                    {
                                        rowAdd_Group[columnName_Saved] = CheckState.Indeterminate;
                                        groupSaved_Partial++;
                                    }
                                }
                                else
                                {
                                    rowAdd_Group[columnName_Saved] = CheckState.Unchecked;
                                }
                                if (groupSent > 0)
                                {
                                    if (groupSent == GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files.Count)
                                    {
                                        rowAdd_Group[columnName_Sent] = CheckState.Checked;
                                        groupSent_Ok++;
                                    }
                                    else
                                    {
                                        rowAdd_Group[columnName_Sent] = CheckState.Indeterminate;
                                        groupSent_Partial++;
                                    }
                                }
                                else
                                {
                                    rowAdd_Group[columnName_Sent] = CheckState.Unchecked;
                                }
                                if (groupItemsHiddenCount == GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].Files.Count)
                                {
                                    rowAdd_Group[columnName_Hidden] = false;
                                }
                                // RequiresReboot is only copied for groups with a file list; other
                                // groups keep false.
                                rowAdd_Group[columnName_RequiresReboot] = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[g].RequiresReboot;
                                #endregion Calculate group values
                            }
                            else
                            {
                                // A group without a file list shows as unselected but with Saved
                                // and Sent Checked. It adds to none of the package tallies, so it
                                // keeps the package from being fully Saved or Sent.
                                rowAdd_Group[columnName_Selected] = CheckState.Unchecked;
                                rowAdd_Group[columnName_OldSelected] = CheckState.Unchecked;
                                rowAdd_Group[columnName_Saved] = CheckState.Checked;
                                rowAdd_Group[columnName_Sent] = CheckState.Checked;
                            }

                            // Only shown groups reach this point, so hidden groups have no row.
                            dataTableAdd_Group.Rows.Add(rowAdd_Group);
                        }
                    }

                    #region Calculate mmi values

                    // The package total is the size of the whole group list, hidden groups
                    // included, while mmiItemsSelected counts only shown groups. Example: 5 groups
                    // with 1 hidden and all 4 shown groups selected gives 4 of 5, so the package
                    // is Indeterminate, not Checked.
                    rowAdd_Package[columnName_ItemsCount_Total] = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups.Count;
                    rowAdd_Package[columnName_ItemsCount_Selected] = mmiItemsSelected;

                    if (mmiItemsSelected > 0)
                    {

                        // Changes the form: cmdPositive is enabled only when at least one group
                        // has a selected file.
                        cmdPositive.Enabled = true;

                        if (mmiItemsSelected == GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups.Count)
                        {
                            rowAdd_Package[columnName_Selected] = CheckState.Checked;
                        }
                        else
                        {
                            rowAdd_Package[columnName_Selected] = CheckState.Indeterminate;
                        }
                    }
                    else
                    {

                        cmdPositive.Enabled = false;
                        rowAdd_Package[columnName_Selected] = CheckState.Unchecked;
                    }
                    // Package Saved is Checked only when every group in the list was counted as
                    // fully saved, which excludes hidden groups and groups without files.
                    // Otherwise, any fully or partly saved group gives Indeterminate, and none
                    // gives Unchecked.
                    if ((groupSaved_Ok + groupSaved_Partial) > 0)
                    {
                        if (groupSaved_Ok == GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups.Count)
                        {
                            rowAdd_Package[columnName_Saved] = CheckState.Checked;
                        }
                        else
                        {
                            rowAdd_Package[columnName_Saved] = CheckState.Indeterminate;
                        }
                    }
                    else
                    {
                        rowAdd_Package[columnName_Saved] = CheckState.Unchecked;
                    }
                    // Sent follows the same roll-up as Saved.
                    if ((groupSent_Ok + groupSent_Partial) > 0)
                    {
                        if (groupSent_Ok == GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups.Count)
                        {
                            rowAdd_Package[columnName_Sent] = CheckState.Checked;
                        }
                        else
                        {
                            rowAdd_Package[columnName_Sent] = CheckState.Indeterminate;
                        }
                    }
                    else
                    {
                        rowAdd_Package[columnName_Sent] = CheckState.Unchecked;
                    }
                    #endregion Calculate mmi values
                    #endregion Add groups and items
                }
                else
                {
                    // With no group list the package is unselected, cmdPositive is disabled, and
                    // Saved and Sent show Checked.
                    cmdPositive.Enabled = false;

                    rowAdd_Package[columnName_Selected] = CheckState.Unchecked;
                    rowAdd_Package[columnName_Saved] = CheckState.Checked;
                    rowAdd_Package[columnName_Sent] = CheckState.Checked;
                }
                // Added last, once Selected, Saved and Sent hold their final values.
                dataTableAdd_Package.Rows.Add(rowAdd_Package);

                #region Add datatables to dataset and set relations between tables

                // Tables are added before the relations, since a DataRelation can only be added
                // when both of its tables belong to the same DataSet.
                ds = new DataSet("Review");
                ds.Tables.Add(dataTableAdd_Package);
                ds.Tables.Add(dataTableAdd_Group);
                ds.Tables.Add(dataTableAdd_Item);

                // This relation constructor also creates constraints, so the parent columns must
                // hold unique values. That means one package row with MMIId 0 and no two group
                // rows with the same Type. A duplicate Type makes this throw, leaving ds set but
                // missing relations, and the catch returns an error code.
                ds.Relations.Add(new DataRelation("MMIGroup", dataTableAdd_Package.Columns[columnName_MMIId], dataTableAdd_Group.Columns[columnName_MMIId]));
                // Each item row appears under the group row whose Type equals its ParentGroupType.
                ds.Relations.Add(new DataRelation("GroupItem", dataTableAdd_Group.Columns[columnName_Type], dataTableAdd_Item.Columns[columnName_Type]));
                #endregion Add datatables to dataset and set relations between tables

                #region Check for error messages
                // The result becomes NoExportFormat_BadDB only when no file row was produced and
                // the database is in error. If file rows exist, a database error still returns Ok.
                if (mmiItemsCount == 0)
                {
                    if (databaseError)
                    {
                        rRetVal = GigaTouchGlobal.RetCodes.NoExportFormat_BadDB;
                    }
                }
                #endregion Check for error messages
            }
            catch (Exception ex)
            {
                // Any exception is logged through WriteException and its code returned. ds may
                // then be null or only partly built, so the return code, not ds, tells whether the
                // build finished.
                rRetVal = GigaTouchGlobal.WriteException(ex);
            }

            // Clearing the parameter only drops the local reference; the caller's list is not
            // changed.
            pFilesToSelect = null;
            dataTableAdd_Package = null;
            dataTableAdd_Group = null;
            dataTableAdd_Item = null;
            dataColumnAdd_Package = null;
            dataColumnAdd_Group = null;
            dataColumnAdd_Item = null;
            rowAdd_Package = null;
            rowAdd_Group = null;
            rowAdd_Item = null;
            return rRetVal;
        }

        /// <summary>
        /// Copies Sent flags from grdReview back into CurrentPackage.ReviewPackage, and returns Ok
        /// or the WriteException code. Only Sent is written back; selection and saved state are
        /// not. Group rows are matched to VisibleGroups, and item rows to Files, by position rather
        /// than by GroupId or ItemId, so the grid rows must follow the model's order.
        /// </summary>
        private GigaTouchGlobal.RetCodes DataSetToPackageReview()
        {
            GigaTouchGlobal.RetCodes rRetVal = GigaTouchGlobal.RetCodes.Ok;
            // Indexes for top rows, child bands under them and group rows in a band; i and j below
            // walk item bands and item rows.
            int indexLocal;
            int subIndexLocal;
            int subSubIndexLocal;
            try
            {
                #region Check rows for changes and update package

                // Nothing is written when the package has no review model.
                if (GigaTouchGlobal.CurrentPackage.ReviewPackage != null)
                {
                    // Walks three levels: top rows, their group rows, and each group row's item
                    // rows.
                    for (indexLocal = 0; indexLocal < grdReview.Rows.Count; indexLocal++)
                    {
                        // Stops the walk once the result is no longer Ok.
                        if (rRetVal != GigaTouchGlobal.RetCodes.Ok) { break; }
                        if (grdReview.Rows[indexLocal].ChildBands != null)
                        {
                            for (subIndexLocal = 0; subIndexLocal < grdReview.Rows[indexLocal].ChildBands.Count; subIndexLocal++)
                            {
                                // subSubIndexLocal also indexes VisibleGroups, so group row k in a
                                // band updates VisibleGroups[k].
                                for (subSubIndexLocal = 0; subSubIndexLocal < grdReview.Rows[indexLocal].ChildBands[subIndexLocal].Rows.Count; subSubIndexLocal++)
                                {
                                    // Group cells hold a CheckState, which ConversionManager turns
                                    // into the Tribool the model stores.
                                    GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[subSubIndexLocal].Sent = ConversionManager.CheckStateToTribool((CheckState)(grdReview.Rows[indexLocal].ChildBands[subIndexLocal].Rows[subSubIndexLocal].Cells[columnName_Sent].Value));

                                    if (rRetVal != GigaTouchGlobal.RetCodes.Ok) { break; }
                                    // Item rows sit in the child bands of each group row.
                                    if (grdReview.Rows[indexLocal].ChildBands[subIndexLocal].Rows[subSubIndexLocal].ChildBands != null)
                                    {
                                        for (int i = 0; i < grdReview.Rows[indexLocal].ChildBands[subIndexLocal].Rows[subSubIndexLocal].ChildBands.Count; i++)
                                        {
                                            for (int j = 0; j < grdReview.Rows[indexLocal].ChildBands[subIndexLocal].Rows[subSubIndexLocal].ChildBands[i].Rows.Count; j++)
                                            {
                                                // Item cells hold a plain bool. Item row j updates
                                                // Files[j] of the matching visible group, whichever
                                                // child band i it came from.
                                                GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[subSubIndexLocal].Files[j].Sent = (bool)grdReview.Rows[indexLocal].ChildBands[subIndexLocal].Rows[subSubIndexLocal].ChildBands[i].Rows[j].Cells[columnName_Sent].Value;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion Check rows for changes and update package
            }
            catch (Exception ex)
            {
                // A cell value that is not of the cast type, or an index past the model's lists,
                // lands here and is returned as an error code.
                rRetVal = GigaTouchGlobal.WriteException(ex);
            }
            return rRetVal;
        }
        #endregion
        #endregion
    }
}
