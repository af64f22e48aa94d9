/*
 * Lets the user choose which language a button is assigned to and reports the choice through
 * ResultLanguageId. Init shows the button id and its current language, sets the localized
 * captions, and then LanguageToForm loads the combo: InitCombo builds a DataTable of the settable
 * languages, which is bound and then styled by FormatCombo and FormatRow. After that the starting
 * language is preselected. Later picks arrive through cmbNewValue_ValueChanged and go into
 * SelectLanguage, which updates the two flag pictures and currentLanguageId. The shared
 * initializing flag stops the combo's own events from re-entering SelectLanguage while rows are
 * being bound or activated. Each step returns a RetCodes value, and exceptions are turned into one
 * by WriteException instead of being thrown.
 */
using System;
using System.IO;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

using GigaTouch.Localization;
using GigaTouch.GTGlobal;
using GigaTouch.XmlConversion;
using GigaTouch;


namespace GigaTouch.PopupScreen
{
    public partial class ChangeButtonLanguagePopup : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The same names serve as DataTable column names in InitCombo, as grid column keys in
        /// FormatCombo and SelectLanguage, and as localization keys for the headers, so renaming
        /// one changes all three uses.
        /// </summary>
        private const String TableName_Languages = "Languages";
        private const String columnName_LanguageId = "LanguageId";
        private const String columnName_LanguageName = "LanguageName";
        private const String columnName_PicPressed = "PicPressed";
        private const String columnName_PicPressedName = "PicPressedName";
        private const String columnName_PicReleased = "PicReleased";
        private const String columnName_PicReleasedName = "PicReleasedName";

        /// <summary>
        /// Holds the id passed to Init until the user picks another row, so a caller that reads it
        /// without any change gets the starting language back; it is -1 before Init runs.
        /// </summary>
        public int ResultLanguageId { get { return currentLanguageId; } }

        /// <summary>
        /// The value -1 means no language; LanguageToForm leaves the combo empty in that case.
        /// </summary>
        private int currentLanguageId = -1;
        /// <summary>
        /// Re-entrancy guard: while it is true, both cmbNewValue_ValueChanged and
        /// SelectLanguage(row) do nothing, so binding or activating rows in code cannot loop back
        /// into selection.
        /// </summary>
        private bool initializing = false;

        #region Public methods

        /// <summary>
        /// Builds only the designer controls; the combo stays empty and the labels keep their
        /// placeholder text until Init is called.
        /// </summary>
        public ChangeButtonLanguagePopup()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Example: Init(3, 12) sets the id label to "12", the original label to "3 - " plus that
        /// language's text, fills the combo, and activates the row whose LanguageId is 3, so
        /// ResultLanguageId returns 3 unless the user changes it.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(int pInitialLanguageId, int pButtonId)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            XmlCommon_Language lang = null;
            try
            {
                // Raised before the combo is filled so that ValueChanged events fired by DataBind
                // are ignored.
                this.initializing = true;
                this.Clear();
                this.currentLanguageId = pInitialLanguageId;
                this.lblButtonIdValue.Text = pButtonId.ToString();

                // When the package has no language with this id, lblOriginalValue keeps its
                // previous text, and the rest of Init still runs.
                lang = GigaTouchGlobal.CurrentPackage.GetLanguage(pInitialLanguageId);
                if(lang != null)
                {
                    this.lblOriginalValue.Text = lang.Id.ToString() + " - " + GigaTouchGlobal.CurrentPackage.GetText(lang.TextId);
                }

                // The combo is loaded only after the captions were set without error; a failure
                // here leaves the combo unbound.
                rc = this.InitMessages();
                if (rc == GigaTouchGlobal.RetCodes.Ok)
                {
                    rc = LanguageToForm();
                }

            }
            catch (Exception exc)
            {
                // The catch does not rethrow, so the flag reset below still runs after a failure.
                rc = GigaTouchGlobal.WriteException(exc);
            }
            // Cleared outside the try so it is reset on both the success and the exception path.
            this.initializing = false;

            // Preselection must come after the flag is cleared, because SelectLanguage(row)
            // returns Ok without doing anything while initializing is true.
            if (rc == GigaTouchGlobal.RetCodes.Ok)
            {
                rc = this.SelectLanguage(pInitialLanguageId);
            }
            return rc;
        }

        /// <summary>
        /// Has no body; Init and Close both call it, so anything added here runs at both points.
        /// </summary>
        internal void Clear()
        {
        }
        #endregion

        #region InitMessages

        /// <summary>
        /// Replaces the designer's placeholder captions of the four title labels with strings
        /// looked up by key; the value labels are not touched.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitMessages()
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                this.lblTitle.Text = LocalizationManager.GetString("ChangeButtonLanguageTitle");
                this.lblButtonIdTitle.Text = LocalizationManager.GetString("ButtonId");
                this.lblOriginalTitle.Text = LocalizationManager.GetString("OriginalLanguage");
                this.lblNewTitle.Text = LocalizationManager.GetString("NewLanguage");
            }
            catch (Exception exc)
            {
                rc = GigaTouchGlobal.WriteException(exc);
            }
            return rc;
        }
        #endregion

        #region Close

        /// <summary>
        /// Only calls Clear; it neither hides nor disposes the control.
        /// </summary>
        internal void Close()
        {
            this.Clear();
        }
        #endregion

        #region To/From form

        #region LanguageToForm
        /// <summary>
        /// Load the Language data to the form
        /// </summary>
        private GigaTouchGlobal.RetCodes LanguageToForm()
        {
            // With currentLanguageId at -1 nothing is loaded and Ok is returned. Otherwise the
            // table from InitCombo is bound first and formatted second, because FormatCombo looks
            // columns up in Bands[0] by name, and that band only has the columns after DataBind.
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            DataTable dt = null;
            try
            {
                if (this.currentLanguageId != -1)
                {
                    rc = this.InitCombo(out dt);

                    if (rc == GigaTouchGlobal.RetCodes.Ok && dt != null)
                    {
                        // Assigning DataSource and calling DataBind may raise ValueChanged; Init's
                        // initializing flag makes the handler ignore it.
                        this.cmbNewValue.DataSource = dt;
                        this.cmbNewValue.DataBind();

                        rc = this.FormatCombo();
                    }

                    if (rc == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Makes the closed combo show the LanguageName of the active row; it is
                        // also set when dt was null, as long as rc is Ok.
                        this.cmbNewValue.DisplayMember = columnName_LanguageName;
                    }
                }

            }
            catch (Exception exc)
            {
                rc = GigaTouchGlobal.WriteException(exc);
            }
            return rc;
        }
        #endregion
        #endregion

        #region Language combo

        /// <summary>
        /// Returns, through dt, a table named Languages with one row per language that can be set.
        /// Each row holds the id, the display name, the pressed and released flag images, and the
        /// file paths of those two pictures. When the package has no language collection, dt comes
        /// back with no columns and no rows while rc stays Ok. On an exception dt may be partly
        /// filled, and rc carries the error.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitCombo(out System.Data.DataTable dt)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            XmlCommon_Languages languages = null;

            DataColumn[] columns = null;
            DataRow r = null;
            int i;

            String filePath = "";
            dt = null;
            try
            {
                dt = new System.Data.DataTable(TableName_Languages);

                languages = GigaTouchGlobal.CurrentPackage.Languages;
                if (languages != null)
                {
                    #region data columns
                    // The array is filled slot by slot through the running index i, in the same
                    // order as the column constants.
                    i = 7;

                    columns = new DataColumn[i];

                    i = 0;
                    columns[i] = new DataColumn(columnName_LanguageId, typeof(System.Int32));
                    i++;
                    columns[i] = new DataColumn(columnName_LanguageName, typeof(System.String));
                    i++;
                    columns[i] = new DataColumn(columnName_PicPressed, typeof(System.Drawing.Image));
                    i++;
                    columns[i] = new DataColumn(columnName_PicPressedName, typeof(System.String));
                    i++;
                    columns[i] = new DataColumn(columnName_PicReleased, typeof(System.Drawing.Image));
                    i++;
                    columns[i] = new DataColumn(columnName_PicReleasedName, typeof(System.String));

                    dt.Columns.AddRange(columns);
                    columns = null;
                    #endregion

                    #region data rows
                    // Rows follow the package's language order, and only languages whose CanBeSet
                    // is true are added, so the combo can contain fewer entries than the package
                    // has languages.
                    for (i = 0; i < languages.Languages.Count; i++)
                    {
                        if (languages.Languages[i].CanBeSet)
                        {
                            r = null;

                            r = dt.NewRow();

                            r[columnName_LanguageId] = languages.Languages[i].Id;
                            r[columnName_LanguageName] = GigaTouchGlobal.CurrentPackage.GetLanguageName(languages.Languages[i].Id);

                            #region Picture Pressed
                            // The path and the image are fetched separately: the image cell comes
                            // from GetLanguagePressedFlag, while the name cell holds the resolved
                            // path of PressedPictureId.
                            filePath = GigaTouchGlobal.CurrentPackage.GetPictureFullName(languages.Languages[i].PressedPictureId);

                            r[columnName_PicPressed] = GigaTouchGlobal.CurrentPackage.GetLanguagePressedFlag(languages.Languages[i].Id);
                            r[columnName_PicPressedName] = filePath;
                            #endregion

                            #region Picture Released
                            // Same pattern as above for the released state, using PictureId for
                            // the path and GetLanguageFlag for the image.
                            filePath = GigaTouchGlobal.CurrentPackage.GetPictureFullName(languages.Languages[i].PictureId);

                            r[columnName_PicReleased] = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(languages.Languages[i].Id);
                            r[columnName_PicReleasedName] = filePath;
                            #endregion

                            dt.Rows.Add(r);

                        }
                    }
                    #endregion
                }
            }
            catch (Exception exc)
            {
                rc = GigaTouchGlobal.WriteException(exc);
            }

            return rc;
        }

        /// <summary>
        /// Styles the bound combo and its dropdown grid; it needs DataBind to have run first, since
        /// it indexes Bands[0].Columns by the column constants, and a missing column throws and is
        /// returned as an error code. It also switches the combo to DropDownList, so only existing
        /// rows can be chosen and no free text can be typed.
        /// </summary>
        internal GigaTouchGlobal.RetCodes FormatCombo()
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                this.cmbNewValue.AllowDrop = false;

                this.cmbNewValue.DisplayLayout.Appearance.BackColor = System.Drawing.Color.Snow;

                this.cmbNewValue.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                this.cmbNewValue.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.WindowsVista;
                this.cmbNewValue.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.ColumnChooserEnabled = DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.InterBandSpacing = 0;
                this.cmbNewValue.DisplayLayout.MaxColScrollRegions = 1;
                this.cmbNewValue.DisplayLayout.MaxRowScrollRegions = 1;
                this.cmbNewValue.DisplayLayout.RowConnectorColor = System.Drawing.Color.LightSteelBlue;
                this.cmbNewValue.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.Solid;
                this.cmbNewValue.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
                this.cmbNewValue.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
                this.cmbNewValue.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
                this.cmbNewValue.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
                // Repeats the assignment made just above and has the same effect.
                this.cmbNewValue.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
                this.cmbNewValue.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.Override.AllowGroupBy = DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.Override.AllowGroupMoving = Infragistics.Win.UltraWinGrid.AllowGroupMoving.NotAllowed;
                this.cmbNewValue.DisplayLayout.Override.AllowGroupSwapping = Infragistics.Win.UltraWinGrid.AllowGroupSwapping.NotAllowed;
                this.cmbNewValue.DisplayLayout.Override.AllowMultiCellOperations = Infragistics.Win.UltraWinGrid.AllowMultiCellOperation.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                this.cmbNewValue.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
                this.cmbNewValue.DisplayLayout.Override.AutoResizeColumnWidthOptions = Infragistics.Win.UltraWinGrid.AutoResizeColumnWidthOptions.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleCardArea = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Rounded1;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleFilterCell = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleFilterOperator = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleFilterRow = Infragistics.Win.UIElementBorderStyle.WindowsVista;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleRowSelector = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleSpecialRowSeparator = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleSummaryFooter = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleSummaryFooterCaption = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleSummaryValue = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.BorderStyleTemplateAddRow = Infragistics.Win.UIElementBorderStyle.None;
                this.cmbNewValue.DisplayLayout.Override.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
                this.cmbNewValue.DisplayLayout.Override.CellAppearance.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
                this.cmbNewValue.DisplayLayout.Override.CellAppearance.TextTrimming = Infragistics.Win.TextTrimming.Word;
                this.cmbNewValue.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.Never;
                this.cmbNewValue.DisplayLayout.Override.MaxSelectedRows = 1;
                this.cmbNewValue.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
                this.cmbNewValue.DisplayLayout.Override.RowSizing = RowSizing.AutoFixed;
                this.cmbNewValue.DisplayLayout.Override.RowSizingArea = Infragistics.Win.UltraWinGrid.RowSizingArea.EntireRow;
                this.cmbNewValue.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
                this.cmbNewValue.DisplayLayout.Override.TipStyleHeader = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
                this.cmbNewValue.DisplayLayout.Override.TipStyleRowConnector = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
                this.cmbNewValue.DisplayLayout.Override.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;


                ((Infragistics.Win.UltraWinGrid.SpecialBoxBase)(this.cmbNewValue.DisplayLayout.GroupByBox)).Hidden = true;

                // Header
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.BackColor = System.Drawing.Color.Lavender;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.BackColor2 = System.Drawing.Color.LightSteelBlue;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.ForeColor = System.Drawing.Color.SlateGray;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                this.cmbNewValue.DisplayLayout.Override.HeaderAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop37;
                this.cmbNewValue.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsVista;
                this.cmbNewValue.DisplayLayout.Override.HotTrackHeaderAppearance.BackColor = System.Drawing.Color.LightSkyBlue;

                // DropDownList limits the value to one of the bound rows.
                this.cmbNewValue.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;

                // Columns
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_LanguageId].Header.Caption = LocalizationManager.GetString(columnName_LanguageId);
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_LanguageName].Header.Caption = LocalizationManager.GetString(columnName_LanguageName);
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_PicPressed].Header.Caption = LocalizationManager.GetString(columnName_PicPressed);
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_PicPressedName].Header.Caption = LocalizationManager.GetString(columnName_PicPressedName);
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_PicReleased].Header.Caption = LocalizationManager.GetString(columnName_PicReleased);
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_PicReleasedName].Header.Caption = LocalizationManager.GetString(columnName_PicReleasedName);

                // Height righe
                this.cmbNewValue.DisplayLayout.Override.DefaultRowHeight = 50;

                // Larghezza Colonne
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_LanguageId].Width = 100;
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_LanguageName].Width = 250;
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_PicPressed].Width = 100;
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_PicReleased].Width = 100;

                // The id, the name and both images stay visible; the two path columns remain in
                // the data but are hidden from the user.
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_LanguageId].Hidden = false;
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_LanguageName].Hidden = false;
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_PicPressed].Hidden = false;
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_PicPressedName].Hidden = true;
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_PicReleased].Hidden = false;
                this.cmbNewValue.DisplayLayout.Bands[0].Columns[columnName_PicReleasedName].Hidden = true;

                // Rows
                this.cmbNewValue.DisplayLayout.Override.SelectedCellAppearance.BackColor = System.Drawing.Color.LightSteelBlue;
                this.cmbNewValue.DisplayLayout.Override.SelectedCellAppearance.BackColor2 = System.Drawing.Color.SteelBlue;
                this.cmbNewValue.DisplayLayout.Override.ActiveCellAppearance.BackColor = System.Drawing.Color.LightSteelBlue;
                this.cmbNewValue.DisplayLayout.Override.ActiveCellAppearance.BackColor2 = System.Drawing.Color.SteelBlue;
                this.cmbNewValue.DisplayLayout.Override.ActiveCellAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                this.cmbNewValue.DisplayLayout.Override.SelectedCellAppearance.BorderColor = System.Drawing.Color.Snow;
                this.cmbNewValue.DisplayLayout.Override.ActiveCellAppearance.BorderColor = System.Drawing.Color.Snow;
                this.cmbNewValue.DisplayLayout.Override.HotTrackRowAppearance.BackColor = System.Drawing.Color.LightSkyBlue;
                // Rows are styled one at a time because FormatRow sets each cell's appearance and
                // activation individually.
                for (int i = 0; i < this.cmbNewValue.Rows.Count; i++)
                {
                    this.FormatRow(this.cmbNewValue.Rows[i]);
                }
                this.cmbNewValue.Rows.ExpandAll(true);
            }
            catch (Exception exc)
            {
                rc = GigaTouchGlobal.WriteException(exc);
            }
            return rc;
        }

        /// <summary>
        /// A null row is skipped. For every cell it sets a centred, bold, 12-point look with a
        /// glass gradient and disables activation, so cells cannot be edited. CellClickAction is a
        /// column setting, so it is reassigned once per row with the same value, and a click
        /// selects the whole row.
        /// </summary>
        private void FormatRow(Infragistics.Win.UltraWinGrid.UltraGridRow row)
        {
            this.cmbNewValue.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            if (row != null)
            {
                for (int i = 0; i < row.Cells.Count; i++)
                {
                    row.Cells[i].Appearance.BackColor2 = System.Drawing.Color.Lavender;
                    row.Cells[i].Appearance.BorderColor = System.Drawing.Color.LightSteelBlue;
                    row.Cells[i].Appearance.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
                    row.Cells[i].Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.GlassTop37;
                    row.Cells[i].Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
                    row.Cells[i].Appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                    row.Cells[i].Appearance.ForeColor = System.Drawing.Color.MidnightBlue;
                    row.Cells[i].Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                    row.Cells[i].Appearance.FontData.SizeInPoints = 12;
                    row.Cells[i].Appearance.BackColor = System.Drawing.Color.LightSteelBlue;
                    row.Cells[i].Column.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                    row.Cells[i].Activation = Infragistics.Win.UltraWinGrid.Activation.Disabled;
                }
            }
        }

        /// <summary>
        /// Scans the rows in order and passes the first one whose LanguageId equals pLanguageId to
        /// SelectLanguage(row). When no row matches, nothing changes and Ok is returned, so
        /// currentLanguageId keeps its previous value. The id cell is cast directly to Int32, which
        /// relies on InitCombo typing that column as Int32.
        /// </summary>
        private GigaTouchGlobal.RetCodes SelectLanguage(Int32 pLanguageId)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            if (this.cmbNewValue.Rows != null)
            {
                for (int i = 0; i < this.cmbNewValue.Rows.Count; i++)
                {
                    if ((Int32)this.cmbNewValue.Rows[i].Cells[columnName_LanguageId].Value == pLanguageId)
                    {
                        rc = SelectLanguage(this.cmbNewValue.Rows[i]);
                        break;
                    }
                }
            }

            return rc;
        }

        /// <summary>
        /// Activates the row, copies its two flag images into the picture boxes and stores its id
        /// as the current result. The flag is raised around Activate because activation can raise
        /// ValueChanged, and the handler must skip it instead of calling back in. When the flag is
        /// already set, the method does nothing and returns Ok. A null row leaves everything
        /// unchanged.
        /// </summary>
        private GigaTouchGlobal.RetCodes SelectLanguage(Infragistics.Win.UltraWinGrid.UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (!this.initializing)
                {
                    this.initializing = true;
                    if (pRow != null)
                    {
                        pRow.Activate();
                        this.picPressed.Image = (System.Drawing.Image)pRow.Cells[columnName_PicPressed].Value;
                        this.picReleased.Image = (System.Drawing.Image)pRow.Cells[columnName_PicReleased].Value;

                        this.currentLanguageId = (Int32)pRow.Cells[columnName_LanguageId].Value;
                    }
                    this.initializing = false;
                }
            }
            catch (Exception exc)
            {
                rc = GigaTouchGlobal.WriteException(exc);
                // Reset here as well so that a failed selection does not block all later ones.
                this.initializing = false;
            }

            return rc;
        }
        #endregion

        #region Events

        /// <summary>
        /// A user pick goes through this chain: the active row's id, then SelectLanguage(int),
        /// which finds the row again, then SelectLanguage(row). Events raised while initializing is
        /// true, or with no active row, are ignored. The return code is dropped and exceptions are
        /// only logged, so the event never throws to the combo.
        /// </summary>
        private void cmbNewValue_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this.initializing && this.cmbNewValue.ActiveRow != null)
                {
                    this.SelectLanguage( (Int32)this.cmbNewValue.ActiveRow.Cells[columnName_LanguageId].Value);
                }
            }
            catch(Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
        }
        #endregion


        #region Thumbs

        /// <summary>
        /// Loads the file through GetImage, scales it with ImageManager.GetThumbnailImage to the
        /// requested size, and disposes the full-size image so only the thumbnail is kept; it
        /// returns null only when GetImage returns null.
        /// </summary>
        internal System.Drawing.Image LoadThumb(String pFull, int pWidth, int pHeight)
        {
            System.Drawing.Image bitmap = GetImage(pFull);

            System.Drawing.Image thumb = null;
            if (bitmap != null)
            {
                thumb = ImageManager.GetThumbnailImage(bitmap, pWidth, pHeight, true);

                bitmap.Dispose();
                bitmap = null;
            }
            return thumb;
        }

        /// <summary>
        /// Falls back to the NoPicture resource when the file does not exist. Otherwise it decodes
        /// the file and copies it into a new Bitmap, because an Image created by Image.FromStream
        /// needs its stream to stay open; the copy lets the reader be closed below.
        /// </summary>
        internal System.Drawing.Image GetImage(String fullFileName)
        {
            System.Drawing.Image ret = null;

            // sets the default image
            ret = GigaTouch.Properties.Resources.NoPicture;
            // checks if the image exists
            if (File.Exists(fullFileName))
            {
                // opens an image file stream
                StreamReader sreader = new StreamReader(fullFileName);

                // loads the image from the stream into a copy that does not depend on it
                using (Image source = Image.FromStream(sreader.BaseStream))
                {
                    ret = new Bitmap(source);
                }

                // closes the stream
                sreader.Close();
            }

            return ret;
        }
        #endregion
    }
}
