using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GigaTouch;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using GigaTouch.Localization;

namespace GigaTouch.PopupScreen
{
    /// <summary>
    /// User control with the list of the elements involved in a database
    /// synchronization.
    /// In general it is used after the user has chosen the file from the 
    /// ippinizzatore to import; it shows the changes that will be applied
    /// to the configuration; the user can go back and change the choice
    /// about the file or confirm the changes.
    /// </summary>
    public partial class SynchronizationElementsPopup : UserControl
    {
        #region Const

        // Columns
        private const string columnName_ElementType = "Type";
        /// <summary>
        /// These constants are also the column keys of the grid, and the header loop below looks
        /// each key up as a localization string, so changing a value changes the caption text
        /// shown.
        /// </summary>
        private const string columnName_ElementTypeString = "TypeString";
        private const string columnName_ElementCode = "ElementCode";
        private const string columnName_Name = "ElementName";
        private const string columnName_Action = "ActionTaken";

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public SynchronizationElementsPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialize the form with the elements list
        /// </summary>
        /// <param name="pProdFlag">Products flag import mode</param>
        /// <param name="pCatFlag">Categories flag import mode</param>
        /// <param name="pElements">Synchronization elements</param>
        /// <returns>Return code</returns>
        public GigaTouchGlobal.RetCodes Init(int pProdFlag, int pCatFlag, List<DatabaseSyncronizationElement> pElements)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                //init form
                Clear();

                //init texts
                this.InitTextes();

                //init color coding
                this.InitColors();

                //put the given elements on the list
                this.ElementsToGrid(pElements);

                //init flags
                switch (pProdFlag)
                {
                    // Only 0, 1 and 2 are handled. Any other value leaves the label with its
                    // previous text, which is the designer text or the text from an earlier Init,
                    // because Clear does not reset it.
                    case 0:
                        lblProdFlagValue.Text = LocalizationManager.GetString("ProdOnlyInPack_AddToGT");
                        break;

                    case 1:
                        lblProdFlagValue.Text = LocalizationManager.GetString("ProdOnlyInPack_LeaveInPack");
                        break;

                    case 2:
                        lblProdFlagValue.Text = LocalizationManager.GetString("ProdOnlyInPack_RemoveFromPack");
                        break;
                }

                // Same mapping as the products flag, with the same behavior for values outside 0
                // to 2.
                switch (pCatFlag)
                {
                    case 0:
                        lblCatFlagValue.Text = LocalizationManager.GetString("CatOnlyInPack_AddToGT");
                        break;

                    case 1:
                        lblCatFlagValue.Text = LocalizationManager.GetString("CatOnlyInPack_LeaveInPack");
                        break;

                    case 2:
                        lblCatFlagValue.Text = LocalizationManager.GetString("CatOnlyInPack_RemoveFromPack");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception skips the remaining steps, and the code returned by WriteException
                // becomes the result.
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Init the static texts on the form with the application language
        /// </summary>
        private void InitTextes()
        {
            lblInstructions.Text = LocalizationManager.GetString("DatabaseSyncronizationInstructions");
            // The ": " suffix separates each title from its value label, which is docked right
            // next to it.
            lblProdFlagTitle.Text = LocalizationManager.GetString("ProductsFlag") + ": ";
            lblCatFlagTitle.Text = LocalizationManager.GetString("CategoriesFlag") + ": ";
        }

        /// <summary>
        /// Init colors and appearance of controls
        /// </summary>
        private void InitColors()
        {
            GigaTouchGlobal.StandardizeTitleLabel(ref this.lblInstructions);

            GigaTouchGlobal.StandardizeLabel(ref this.lblProdFlagTitle);
            GigaTouchGlobal.StandardizeLabel(ref this.lblProdFlagValue);
            // This is set after StandardizeLabel so the value labels stay left-aligned regardless
            // of the alignment that call applies.
            this.lblProdFlagValue.Appearance.TextHAlign = HAlign.Left;

            GigaTouchGlobal.StandardizeLabel(ref this.lblCatFlagTitle);
            GigaTouchGlobal.StandardizeLabel(ref this.lblCatFlagValue);
            this.lblCatFlagValue.Appearance.TextHAlign = HAlign.Left;
        }

        /// <summary>
        /// Puts elements to the grid
        /// </summary>
        /// <param name="pElements">Synchronization elements</param>
        /// <returns>Return code</returns>
        public GigaTouchGlobal.RetCodes ElementsToGrid(List<DatabaseSyncronizationElement> pElements)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            DataRow row = null;
            List<DataColumn> columns = null;
            DataTable elementsTable = new DataTable();

            try
            {
                //init the structure of the data set
                columns = new List<DataColumn>();
                columns.Add(new DataColumn(columnName_ElementType, typeof(GigaTouchGlobal.PackageContentType)));
                columns.Add(new DataColumn(columnName_ElementTypeString, typeof(String)));
                columns.Add(new DataColumn(columnName_ElementCode, typeof(String)));
                columns.Add(new DataColumn(columnName_Name, typeof(String)));
                columns.Add(new DataColumn(columnName_Action, typeof(String)));

                elementsTable.Columns.AddRange(columns.ToArray());
                columns = null;

                // A null list gives an empty table that still has all five columns, so the column
                // setup below still finds every key.
                if(pElements != null)
                {
                    for (int i = 0; i < pElements.Count; i++)
                    {
                        //load the new row
                        row = elementsTable.NewRow();
                        row[columnName_ElementType] = pElements[i].Type;
                        row[columnName_ElementTypeString] = pElements[i].TypeString;
                        row[columnName_ElementCode] = pElements[i].ElementCode;
                        row[columnName_Name] = pElements[i].Name;
                        // The enum member name of Action is the localization key, so renaming a
                        // member changes the text shown. The grid is sorted on this localized
                        // text, so row order follows the wording of the current language rather
                        // than the enum order.
                        row[columnName_Action] = LocalizationManager.GetString(pElements[i].Action.ToString());
                        elementsTable.Rows.Add(row);
                    }
                }

                //set to the grid
                grdElements.DataSource = null;
                grdElements.DataSource = elementsTable;
                // Bands[0] columns come from the bound table's schema, so the per-column settings
                // below must follow DataBind.
                grdElements.DataBind();

                //init the style of the grid
                retVal = GigaTouchGlobal.StandardizeGrid(ref grdElements, true, true);

                //set columns as not editable
                grdElements.DisplayLayout.Bands[0].Columns[columnName_ElementType].CellActivation = Activation.NoEdit;
                grdElements.DisplayLayout.Bands[0].Columns[columnName_ElementTypeString].CellActivation = Activation.NoEdit;
                grdElements.DisplayLayout.Bands[0].Columns[columnName_ElementCode].CellActivation = Activation.NoEdit;
                grdElements.DisplayLayout.Bands[0].Columns[columnName_Name].CellActivation = Activation.NoEdit;
                grdElements.DisplayLayout.Bands[0].Columns[columnName_Action].CellActivation = Activation.NoEdit;

                //change columns captions
                for (int i = 0; i < grdElements.DisplayLayout.Bands.Count; i++)
                {
                    for (int j = 0; j < grdElements.DisplayLayout.Bands[i].Columns.Count; j++)
                    {
                        // Every column header, including the hidden Type column, is captioned by
                        // looking up its key in LocalizationManager.
                        grdElements.DisplayLayout.Bands[i].Columns[j].Header.Caption = LocalizationManager.GetString(grdElements.DisplayLayout.Bands[i].Columns[j].Key);
                    }
                }

                //set visibility of the columns
                grdElements.DisplayLayout.Bands[0].Columns[columnName_ElementType].Hidden = true;
                // The enum Type column stays in the table but is hidden and has zero width.
                // TypeString carries the readable type for the user.
                grdElements.DisplayLayout.Bands[0].Columns[columnName_ElementTypeString].Hidden = false;
                grdElements.DisplayLayout.Bands[0].Columns[columnName_ElementCode].Hidden = false;
                grdElements.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                grdElements.DisplayLayout.Bands[0].Columns[columnName_Action].Hidden = false;

                //column size
                grdElements.DisplayLayout.Bands[0].Columns[columnName_ElementType].Width = 0;
                grdElements.DisplayLayout.Bands[0].Columns[columnName_ElementTypeString].Width = 40;
                grdElements.DisplayLayout.Bands[0].Columns[columnName_ElementCode].Width = 30;
                grdElements.DisplayLayout.Bands[0].Columns[columnName_Name].Width = 50;
                grdElements.DisplayLayout.Bands[0].Columns[columnName_Action].Width = 80;

                //sort by action
                grdElements.DisplayLayout.Bands[0].SortedColumns.Add(columnName_Action, true);
            }
            catch (Exception ex)
            {
                // The exception is logged here, and retVal keeps the value it had when the error
                // occurred.
                GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        /// <summary>
        /// Save cancellations
        /// </summary>
        /// <returns>Return code</returns>
        public GigaTouchGlobal.RetCodes Save()
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

            return retVal;
        }

        /// <summary>
        /// Resets all controls 
        /// </summary>
        internal void Clear()
        {
            this.SuspendLayout();

            // Only the instructions text is reset here. The flag labels and the grid keep their
            // content until the next Init overwrites them.
            lblInstructions.Text = "";

            this.ResumeLayout();
        }

        /// <summary>
        /// Function called on popup close
        /// </summary>
        internal void Close()
        {
            this.Clear();
        }

        #endregion
    }
}
