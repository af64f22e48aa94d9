/*
 * Drives a six-step wizard panel that collects a project root folder, a touch or non-touch project
 * type, an MMI or strings folder, a menu type, a language and a destination folder, and exposes
 * each choice through a read-only property. Init must run first: it clears the controls, loads
 * localized captions, builds the DataTables behind both combos and disables the later step panels.
 * Each folder button opens a FolderBrowserDialog, saves the choice in Program.UserConfig, stores
 * it in a field and unlocks the next step. The language list is filled from the chosen MMI or
 * strings folder. The shared initializing flag keeps the handlers from reacting to changes the
 * code makes itself, and CheckForCompletation raises EnablePopupCommand to switch the Positive
 * command on or off.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;


using GigaTouch;
using GigaTouch.GigaTouchEventArgs;

using System.Data;
using Infragistics.Win.UltraWinGrid;

using GigaTouch.ConfigurationFile;

using GigaTouch.Localization;

namespace GigaTouch.PopupScreen
{
    public partial class StringPreparationPopup : UserControl
    {
        // Attributi di comodo
        private bool initializing;
        /// <summary>
        /// Backing table for the menu-type combo, with a display column TypeName and a MenuType
        /// column Type that cmbMenuTypeValue_ValueChanged reads back.
        /// </summary>
        private DataTable dtMenuTypes;
        /// <summary>
        /// Backing table for the language combo, created by InitLanguagesCombo and refilled by
        /// LanguagesLoaded, so Init must run before a folder is picked.
        /// </summary>
        private DataTable dtLanguages;
        /// <summary>
        /// Stays 0 until a language row is selected in cmbLanguageChoiceValue_ValueChanged.
        /// </summary>
        private int languageId;
        private string languageName = "";
        private Infragistics.Documents.Excel.WorkbookFormat excelFileFormat;
        private GigaTouchGlobal.MenuType menuType;
        private string rootPath = "";
        private string mmiPath = "";
        private string stringsPath = "";
        /// <summary>
        /// Set only when the destination dialog returns OK; stays empty after a cancel.
        /// </summary>
        private string destination = "";
        
        #region proprietà
        /// <summary>
        /// These properties only read the fields, which the event handlers set; the host reads them
        /// once the Positive command has been enabled.
        /// </summary>
        public string RootPath
        {
            get { return rootPath; }
        }
        public string MMIPath
        {
            // txtMMIPathValue shows whichever of the MMI or strings path was picked last;
            // switching project type clears that text box but leaves both fields unchanged.
            get { return mmiPath; }
        }
        public string StringsPath
        {
            get { return stringsPath; }
        }
        public int LanguageId
        {
            get { return languageId; }
        }
        public string LanguageName
        {
            get { return languageName; }
        }
        public string Destination
        {
            get { return destination; }
        }
        public Infragistics.Documents.Excel.WorkbookFormat ExcelFileFormat
        {
            get { return excelFileFormat; }
        }
        public GigaTouchGlobal.MenuType MenuType
        {
            get { return menuType; }
        }
        #endregion
        #region costruttore - init - clear - close
        public StringPreparationPopup()
        {
            //
            // Il supporto della finestra di progettazione è necessario per lavorare
            //
            InitializeComponent();
        }
        /// <summary>
        /// Runs the setup steps in order, and each later step runs only if the previous one
        /// returned Ok. The panels are disabled whatever the result, and the first error code is
        /// returned.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init()
        {
            GigaTouchGlobal.RetCodes r = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // Raised before Clear, because Clear changes checkboxes and combos whose Changed
                // handlers would otherwise run and re-check the boxes or read an empty ActiveRow.
                initializing = true;
                
                Clear();

                r = InitMessages();

                if (r == GigaTouchGlobal.RetCodes.Ok)
                {
                    r = InitMenuTypesCombo();
                }

                if (r == GigaTouchGlobal.RetCodes.Ok)
                {
                    r = InitLanguagesCombo();
                }

                // le porzioni vanno abilitate - o disabilitate - sequenzialmente
                grpProjectType.Enabled = false;
                grpMMIPath.Enabled = false;
                grpMenuType.Enabled = false;
                grpLanguageChoice.Enabled = false;

            }
            catch (Exception err)
            {
                // WriteException logs the error and supplies the return code, so an exception does
                // not escape to the caller.
                r = GigaTouchGlobal.WriteException(err);
            }

            // Reset after the try/catch, so an exception cannot leave every handler turned off for
            // good.
            initializing = false;

            return r;
        }

        /// <summary>
        /// Fills the instruction labels from LocalizationManager. The MMI label joins two strings
        /// with " - ", because that step takes either an MMI path or a strings path depending on
        /// the project type.
        /// </summary>
        internal GigaTouchGlobal.RetCodes InitMessages()
        {
            GigaTouchGlobal.RetCodes r = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                lblRootPathInstructions.Text = LocalizationManager.GetString("RootPath");

                lblProjectTypeInstructions.Text = LocalizationManager.GetString("ProjectType");

                lblMMIPathInstructions.Text = LocalizationManager.GetString("MMIPath") + " - " + LocalizationManager.GetString("StringPath");

                lblMenuTypeInstructions.Text = LocalizationManager.GetString("MenuType");

                lblLanguageChoiceInstructions.Text = LocalizationManager.GetString("LanguageToUse");

                lblDestinationInstructions.Text = LocalizationManager.GetString("DestinationFolder");

                // The example texts are fixed, and only the leading word "Examples" is localized;
                // each example line is separated by CRLF.
                lblRootPathExamples.Text = LocalizationManager.GetString("Examples") + ":\r\n" +
                    "[ClickClick] c:\\_DA\\solista\r\n" +
                    "[Mirante] c:\\_DA\\michos\r\n" +
                    "[CantoTS] c:\\_DA\\NewAstro\r\n" +
                    "[Karisma] c:\\_DA\\NewHoReCa";

                lblMMIPathExamples.Text = LocalizationManager.GetString("Examples") + ":\r\n" +
                    "[ClickClick.Ferrara] c:\\_DA\\solista\\CCLandscape - [ClickClick.Lioni] c:\\_DA\\solista\\CCPortrait\r\n" +
                    "[Mirante] c:\\_DA\\michos\\MMI_Michos\r\n" +
                    "[CantoTS] c:\\_DA\\NewAstro\\Usb 4 Ts\r\n" +
                    "[Karisma] c:\\_DA\\NewHoReCa\\Usb_4_Ts";

                chkProjectTypeTouch.Text = LocalizationManager.GetString("TouchMachine");
                chkProjectTypeDisplay.Text = LocalizationManager.GetString("NoTouchMachine");
            }
            catch (Exception err)
            {
                r = GigaTouchGlobal.WriteException(err);
            }
            return r;
        }

        /// <summary>
        /// Empties every input and label. Each combo's DataSource is set to null before its Text,
        /// so no stale rows remain bound. Clear does not reset the path fields or the selected ids
        /// behind the properties.
        /// </summary>
        internal void Clear()
        {
            lblRootPathInstructions.Text = "";
            lblProjectTypeInstructions.Text = "";
            lblMMIPathInstructions.Text = "";
            lblMenuTypeInstructions.Text = "";
            lblLanguageChoiceInstructions.Text = "";
            lblDestinationInstructions.Text = "";

            txtRootPathValue.Text = "";

            chkProjectTypeDisplay.Checked = false;
            chkProjectTypeTouch.Checked = false;
            
            txtMMIPathValue.Text = "";

            cmbMenuTypeValue.DataSource = null;
            cmbMenuTypeValue.Text = "";

            cmbLanguageChoiceValue.DataSource = null;
            cmbLanguageChoiceValue.Text = "";

            txtDestinationValue.Text = "";
        }
        /// <summary>
        /// Creates an empty two-column table and binds it before the layout is set, because
        /// Bands[0] has to exist before its headers can be hidden.
        /// </summary>
        internal GigaTouchGlobal.RetCodes InitMenuTypesCombo()
        {
            GigaTouchGlobal.RetCodes r = GigaTouchGlobal.RetCodes.Ok;
            DataColumn[] arrDc = null;
            try
            {
                dtMenuTypes = new DataTable("MenuTypes");
                arrDc = new DataColumn[2];
                arrDc[0] = new DataColumn("TypeName", typeof(string));
                arrDc[1] = new DataColumn("Type", typeof(GigaTouchGlobal.MenuType));
                dtMenuTypes.Columns.AddRange(arrDc);

                cmbMenuTypeValue.DataSource = dtMenuTypes;
                cmbMenuTypeValue.DataBind();

                // personalizzo il combo
                cmbMenuTypeValue.DisplayLayout.AllowCardPrinting = AllowCardPrinting.Never;
                // The layout turns off every grid editing, moving, grouping and filtering feature,
                // so the combo acts as a read-only pick list.
                cmbMenuTypeValue.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                cmbMenuTypeValue.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
                cmbMenuTypeValue.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
                cmbMenuTypeValue.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;
                cmbMenuTypeValue.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
                cmbMenuTypeValue.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
                cmbMenuTypeValue.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
                cmbMenuTypeValue.DisplayLayout.Override.AllowGroupMoving = AllowGroupMoving.NotAllowed;
                cmbMenuTypeValue.DisplayLayout.Override.AllowGroupSwapping = AllowGroupSwapping.NotAllowed;
                cmbMenuTypeValue.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
                cmbMenuTypeValue.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
                cmbMenuTypeValue.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Horizontal;
                cmbMenuTypeValue.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                cmbMenuTypeValue.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
                cmbMenuTypeValue.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
                cmbMenuTypeValue.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                cmbMenuTypeValue.DisplayLayout.Override.AllowRowSummaries = AllowRowSummaries.False;
                cmbMenuTypeValue.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
                cmbMenuTypeValue.DisplayLayout.Override.AutoResizeColumnWidthOptions = AutoResizeColumnWidthOptions.Default;
                cmbMenuTypeValue.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.Never;
                cmbMenuTypeValue.DisplayLayout.Bands[0].ColHeadersVisible = false;
                // Hiding both the band header and the column headers leaves only the row values in
                // the dropdown.
                cmbMenuTypeValue.DisplayLayout.Bands[0].HeaderVisible = false;

                // indico le colonne da utilizzare
                cmbMenuTypeValue.DisplayMember = "TypeName";
            }
            catch (Exception err)
            {
                r = GigaTouchGlobal.WriteException(err);
            }
            return r;

        }
        /// <summary>
        /// Works the same way as InitMenuTypesCombo, with LanguageId as an int column and
        /// LanguageName as the display column. The table starts with no rows.
        /// </summary>
        internal GigaTouchGlobal.RetCodes InitLanguagesCombo()
        {
            GigaTouchGlobal.RetCodes r = GigaTouchGlobal.RetCodes.Ok;
            DataColumn[] arrDc = null;
            try
            {
                dtLanguages = new DataTable("Languages");
                arrDc = new DataColumn[2];
                arrDc[0] = new DataColumn("LanguageId", typeof(int));
                arrDc[1] = new DataColumn("LanguageName", typeof(string));
                dtLanguages.Columns.AddRange(arrDc);

                cmbLanguageChoiceValue.DataSource = dtLanguages;
                cmbLanguageChoiceValue.DataBind();

                // personalizzo il combo
                cmbLanguageChoiceValue.DisplayLayout.AllowCardPrinting = AllowCardPrinting.Never;
                cmbLanguageChoiceValue.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowGroupMoving = AllowGroupMoving.NotAllowed;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowGroupSwapping = AllowGroupSwapping.NotAllowed;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowRowLayoutCellSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.Horizontal;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowRowLayoutLabelSizing = Infragistics.Win.UltraWinGrid.RowLayoutSizing.None;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowRowSummaries = AllowRowSummaries.False;
                cmbLanguageChoiceValue.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
                cmbLanguageChoiceValue.DisplayLayout.Override.AutoResizeColumnWidthOptions = AutoResizeColumnWidthOptions.Default;
                cmbLanguageChoiceValue.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.Never;
                cmbLanguageChoiceValue.DisplayLayout.Bands[0].ColHeadersVisible = false;
                cmbLanguageChoiceValue.DisplayLayout.Bands[0].HeaderVisible = false;

                // indico le colonne da utilizzare
                cmbLanguageChoiceValue.DisplayMember = "LanguageName";
            }
            catch (Exception err)
            {
                r = GigaTouchGlobal.WriteException(err);
            }
            return r;

        }
        
        /// <summary>
        /// Only clears the controls; the fields keep their values, and Init has to run again before
        /// the panel is reused.
        /// </summary>
        internal void Close()
        {
            Clear();
        }
        
        #endregion
        #region RootPath
        /// <summary>
        /// Does nothing while initializing. The dialog starts at the last saved root folder, or at
        /// C:\ when none is saved. On OK the choice is saved to the user config with Overwrite
        /// before the field and text box are updated.
        /// </summary>
        private void cmdRootPathOpen_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = null;
            string startPath = "";
            try
            {
                if (!initializing)
                {
                    startPath = Program.UserConfig.LastMenuPreparationProjectPath;
                    if (startPath == "")
                    {
                        startPath = "C:\\";
                    }

                    fbd = new FolderBrowserDialog();
                    fbd.SelectedPath = startPath;
                    fbd.ShowNewFolderButton = false;
                    if (fbd.ShowDialog() == DialogResult.OK)
                    {
                        // salvo nell'ultimo utilizzato
                        Program.UserConfig.LastMenuPreparationProjectPath = fbd.SelectedPath;
                        Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);

                        // aggiorno l'oggetto
                        rootPath = fbd.SelectedPath;
                        txtRootPathValue.Text = rootPath;
                        // Runs only after rootPath is set, because RootPathLoaded reads the field
                        // rather than the dialog.
                        RootPathLoaded();
                    }
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
            // Disposed after the try/catch, so the dialog is released even when an exception was
            // logged.
            if (fbd != null)
            {
                fbd.Dispose();
            }
        }
        /// <summary>
        /// Enables the project-type step only when GetDAProject returns Ok for the root. An empty
        /// rootPath changes nothing.
        /// </summary>
        private void RootPathLoaded()
        {
            ProjectConfigurationXml project = null;
            try
            {
                if (rootPath != "")
                {
                    if (GigaTouchGlobal.GetDAProject(rootPath, out project) == GigaTouchGlobal.RetCodes.Ok)
                    {
                        grpProjectType.Enabled = true;
                    }
                    else
                    {
                        grpProjectType.Enabled = false;
                    }

                    // provo ad indovinare il tipo di progetto
                    if (project != null)
                    {
                        // Because initializing is false here, any change to Checked reaches
                        // chkProjectTypeTouch_CheckedChanged, which resets the later steps and
                        // enables the MMI step.
                        chkProjectTypeTouch.Checked = ProjectsSupport.IsTouchProject(project.Name);
                    }
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }
        #endregion
        #region ProjetType
        /// <summary>
        /// Acts like a radio button: any change to this box, including an uncheck, ends with Touch
        /// checked and Display unchecked. The flag is raised first, so the two assignments below do
        /// not call this handler or its sibling again.
        /// </summary>
        private void chkProjectTypeTouch_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    initializing = true;

                    // resetto ogni aspetto del form
                    chkProjectTypeTouch.Checked = true;
                    chkProjectTypeDisplay.Checked = false;
                    // A project-type change makes the language list out of date, so it is unbound
                    // and its step disabled until a new folder is picked.
                    grpLanguageChoice.Enabled = false;
                    cmbLanguageChoiceValue.DataSource = null;
                    grpMMIPath.Enabled = true;
                    lblMMIPathInstructions.Text = "Percorso MMI";
                    txtMMIPathValue.Text = "";

                    initializing = false;
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }
        /// <summary>
        /// Mirror of the Touch handler: any change ends with Display checked. The path step is
        /// relabelled for a strings.h folder, and later clicks on the path button update
        /// stringsPath instead of mmiPath.
        /// </summary>
        private void chkProjectTypeDisplay_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    initializing = true;

                    // resetto ogni aspetto del form
                    chkProjectTypeTouch.Checked = false;
                    chkProjectTypeDisplay.Checked = true;
                    grpLanguageChoice.Enabled = false;
                    cmbLanguageChoiceValue.DataSource = null;
                    grpMMIPath.Enabled = true;
                    lblMMIPathInstructions.Text = "Percorso strings.h";
                    txtMMIPathValue.Text = "";

                    initializing = false;
                }
            }       
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }
        #endregion
        #region MMI / Strings paths
        /// <summary>
        /// The Touch checkbox picks the branch. When Touch is checked the MMI path and its config
        /// key are used; otherwise, including when neither box is checked, the strings path and its
        /// own config key are used. Both branches fall back to C:\ when nothing is saved.
        /// </summary>
        private void cmdMMIPathOpen_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = null;
            string startPath = "";
            try
            {
                if (!initializing)
                {
                    if (chkProjectTypeTouch.Checked)
                    {
                        startPath = Program.UserConfig.LastMenuPreparationMMIPath;
                        if (startPath == "")
                        {
                            startPath = "C:\\";
                        }
                        fbd = new FolderBrowserDialog();
                        fbd.SelectedPath = startPath;
                        fbd.ShowNewFolderButton = false;
                        if (fbd.ShowDialog() == DialogResult.OK)
                        {
                            // salvo nell'ultimo utilizzato
                            Program.UserConfig.LastMenuPreparationMMIPath = fbd.SelectedPath;
                            Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);

                            // aggiorno l'oggetto
                            mmiPath = fbd.SelectedPath;
                            txtMMIPathValue.Text = mmiPath;
                            // Passes the folder on to the language lookup; StringsPathLoaded does
                            // the same for the strings branch.
                            MMIPathLoaded();
                        }
                    }
                    else
                    {
                        startPath = Program.UserConfig.LastMenuPreparationStringsPath;
                        if (startPath == "")
                        {
                            startPath = "C:\\";
                        }
                        fbd = new FolderBrowserDialog();
                        fbd.SelectedPath = startPath;
                        fbd.ShowNewFolderButton = false;
                        if (fbd.ShowDialog() == DialogResult.OK)
                        {
                            // salvo nell'ultimo utilizzato
                            Program.UserConfig.LastMenuPreparationStringsPath = fbd.SelectedPath;
                            Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);

                            // aggiorno l'oggetto
                            stringsPath = fbd.SelectedPath;
                            txtMMIPathValue.Text = stringsPath;
                            StringsPathLoaded();
                        }
                    }
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }
        private void MMIPathLoaded()
        {
            LanguagesLoaded(mmiPath);
        }
        private void StringsPathLoaded()
        {
            LanguagesLoaded(stringsPath);
        }
        /// <summary>
        /// Lists the languages of the chosen folder and opens the language step when there are any.
        /// </summary>
        private void LanguagesLoaded(string pPath)
        {
            List<int> ids = null;
            List<string> names = null;
            try
            {
                ProjectsSupport.GetStringLanguages(pPath, out ids, out names);
                dtLanguages.Rows.Clear();
                for (int i = 0; i < ids.Count; i++)
                {
                    dtLanguages.Rows.Add(ids[i], names[i]);
                }
                cmbLanguageChoiceValue.DataSource = dtLanguages;
                cmbLanguageChoiceValue.DataBind();
                // With zero languages the step stays disabled; with one or more the user can
                // choose.
                grpLanguageChoice.Enabled = (dtLanguages.Rows.Count > 0);
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }
        #endregion
        #region MenuType
        /// <summary>
        /// Reads the enum from the hidden Type column of the active row. If no row is active, the
        /// dereference throws and the error is logged, and menuType keeps its previous value.
        /// </summary>
        private void cmbMenuTypeValue_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    menuType = (GigaTouchGlobal.MenuType)cmbMenuTypeValue.ActiveRow.Cells["Type"].Value;

                    CheckForCompletation();
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }
        #endregion
        #region Language
        /// <summary>
        /// Copies the id and display name of the active row into the fields behind LanguageId and
        /// LanguageName. The id cast works because that column is typed int.
        /// </summary>
        private void cmbLanguageChoiceValue_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    languageId = (int)cmbLanguageChoiceValue.ActiveRow.Cells["LanguageId"].Value;
                    languageName = cmbLanguageChoiceValue.ActiveRow.Cells["LanguageName"].Value.ToString();

                    CheckForCompletation();
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }
        #endregion
        #region Destination
        /// <summary>
        /// Same dialog pattern as the root folder, with its own config key. CheckForCompletation is
        /// called even when the dialog is cancelled, so the Positive command always matches the
        /// current text boxes.
        /// </summary>
        private void cmdDestinationPathOpen_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = null;
            string startPath = "";
            try
            {
                if (!initializing)
                {
                    startPath = Program.UserConfig.LastMenuPreparationDestination;
                    if (startPath == "")
                    {
                        startPath = "C:\\";
                    }
                    fbd = new FolderBrowserDialog();
                    fbd.SelectedPath = startPath;
                    fbd.ShowNewFolderButton = false;
                    if (fbd.ShowDialog() == DialogResult.OK)
                    {
                        // salvo nell'ultimo utilizzato
                        Program.UserConfig.LastMenuPreparationDestination = fbd.SelectedPath;
                        Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);

                        // aggiorno l'oggetto
                        destination = fbd.SelectedPath;
                        txtDestinationValue.Text = destination;
                    }
                    CheckForCompletation();
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
            if (fbd != null)
            {
                fbd.Dispose();
            }
        }
        #endregion
        /// <summary>
        /// Enables Positive only when the root text, one project-type box, the MMI/strings text and
        /// the destination text are all filled in. For example, a root path and Touch with an empty
        /// destination sends false. Menu type and language are not part of this check.
        /// </summary>
        private void CheckForCompletation()
        {
            try
            {
                if (txtRootPathValue.Text != "")
                {
                    if (chkProjectTypeTouch.Checked || chkProjectTypeDisplay.Checked)
                    {
                        if (txtMMIPathValue.Text != "" && txtDestinationValue.Text != "")
                        {
                            // invio l'abilitazione del tasto
                            EnablePopupCommand.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, true));
                            // The early return keeps the disabling call below from running after
                            // an enable.
                            return;
                        }
                    }
                }
                // invio la disabilitazione del tasto
                EnablePopupCommand.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }
        #region eventi
        /// <summary>
        /// Subscribers receive the Positive command type and a flag saying whether it should be
        /// enabled.
        /// </summary>
        internal event EventHandler<EnablePopupCommandEventArgs> EnablePopupCommand;
        internal virtual void OnEnablePopupCommand(EnablePopupCommandEventArgs e)
        {
            try
            {
                // The handler is copied to a local first, so an unsubscribe between the null check
                // and the call cannot leave a null delegate to invoke.
                EventHandler<EnablePopupCommandEventArgs> handler = EnablePopupCommand;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }
        }
        #endregion
    }
}
