/*
 * Shows the program-wide change log as a three-level grid of releases, their entries and each
 * entry's details, keeping only the items the current user's Program flags allow. Init clears the
 * control, sets the localized title through InitMessages, then calls LoadGrid. LoadGrid copies
 * Program.ChangeLog into three DataTables joined by two DataRelations, binds them to the grid and
 * hands off to FormatGrid for captions, widths, alignment and column visibility. Every step
 * returns a RetCodes value, and Init stops at the first one that is not Ok. Exceptions are turned
 * into a return code by WriteException instead of propagating.
 */
using System;
using System.Data;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.Localization;
using GigaTouch.Properties;

namespace GigaTouch.PopupScreen
{
    /// <summary>
    /// User control with a title label docked at the top and a hierarchical grid filling the rest;
    /// the constructor only builds these controls, so nothing is shown until Init runs.
    /// </summary>
    public class ChangeLogPopup : System.Windows.Forms.UserControl
    {

        #region | Const

        /// <summary>
        /// Table and column names shared by LoadGrid, which creates the columns, and FormatGrid,
        /// which looks them up by the same strings. Image, Message, Security and SecurityImage
        /// appear in more than one table, so renaming one of them affects every table that uses it.
        /// </summary>
        public const string tableName_Details = "Details";
        public const string tableName_Entries = "Entries";
        public const string tableName_Releases = "Releases";
        public const string columnName_Image = "Image";
        public const string columnName_EntryType = "EntryType";
        public const string columnName_EntryTypeImage = "EntryTypeImage";
        /// <summary>
        /// The Id columns hold the composite integer keys built in LoadGrid, and the two
        /// DataRelations join on them; FormatGrid hides them in every band.
        /// </summary>
        public const string columnName_DetailId = "DetailId";
        public const string columnName_EntryId = "EntryId";
        public const string columnName_ReleaseId = "ReleaseId";
        public const string columnName_Message = "Message";
        public const string columnName_NWCode = "NWCode";
        public const string columnName_AddingCode = "AddingCode";
        public const string columnName_Version = "Version";
        public const string columnName_Date = "Date";
        /// <summary>
        /// Security holds the raw ChangeLogSecurityLevel value and is always hidden, while
        /// SecurityImage holds the icon chosen from it and is the column users may see.
        /// </summary>
        public const string columnName_Security = "Security";
        public const string columnName_SecurityImage = "SecurityImage";

        #endregion

        #region | Designer

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Its design-time text is replaced by InitMessages and blanked by Clear.
        /// </summary>
        private UltraLabel lblTitle;
        /// <summary>
        /// Bound by LoadGrid to a DataSet whose release, entry and detail tables appear as bands 0,
        /// 1 and 2, which FormatGrid addresses by index.
        /// </summary>
        private UltraGrid grdContent;

        public ChangeLogPopup()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Sets only fonts, colors, docking and grid appearance defaults, with no data logic. The
        /// grid is added to Controls before the label, so under WinForms docking order the
        /// top-docked label takes its 23-pixel strip first and the fill-docked grid takes the
        /// remaining 496x177 area.
        /// </summary>
        private void InitializeComponent()
        {
            Appearance appearance1 = new Appearance();
            Appearance appearance2 = new Appearance();
            this.lblTitle = new Infragistics.Win.Misc.UltraLabel();
            this.grdContent = new Infragistics.Win.UltraWinGrid.UltraGrid();
            Appearance appearance3 = new Appearance();
            Appearance appearance4 = new Appearance();
            Appearance appearance5 = new Appearance();
            Appearance appearance6 = new Appearance();
            Appearance appearance7 = new Appearance();
            Appearance appearance8 = new Appearance();
            Appearance appearance9 = new Appearance();
            Appearance appearance10 = new Appearance();
            Appearance appearance11 = new Appearance();
            Appearance appearance12 = new Appearance();
            Appearance appearance13 = new Appearance();
            
            ((System.ComponentModel.ISupportInitialize)(this.grdContent)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.TextVAlignAsString = "Middle";
            this.lblTitle.Appearance = appearance1;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(496, 23);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "TITLE";
            // 
            // grdContent
            // 
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.grdContent.DisplayLayout.Appearance = appearance2;
            this.grdContent.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.grdContent.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance3.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance3.BorderColor = System.Drawing.SystemColors.Window;
            this.grdContent.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdContent.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.grdContent.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance5.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance5.BackColor2 = System.Drawing.SystemColors.Control;
            appearance5.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.grdContent.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.grdContent.DisplayLayout.MaxColScrollRegions = 1;
            this.grdContent.DisplayLayout.MaxRowScrollRegions = 1;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            appearance6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.grdContent.DisplayLayout.Override.ActiveCellAppearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Highlight;
            appearance7.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.grdContent.DisplayLayout.Override.ActiveRowAppearance = appearance7;
            this.grdContent.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.grdContent.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance8.BackColor = System.Drawing.SystemColors.Window;
            this.grdContent.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = System.Drawing.Color.Silver;
            appearance9.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.grdContent.DisplayLayout.Override.CellAppearance = appearance9;
            this.grdContent.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.grdContent.DisplayLayout.Override.CellPadding = 0;
            appearance10.BackColor = System.Drawing.SystemColors.Control;
            appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.BorderColor = System.Drawing.SystemColors.Window;
            this.grdContent.DisplayLayout.Override.GroupByRowAppearance = appearance10;
            appearance11.TextHAlignAsString = "Left";
            this.grdContent.DisplayLayout.Override.HeaderAppearance = appearance11;
            this.grdContent.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.grdContent.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.grdContent.DisplayLayout.Override.RowAppearance = appearance12;
            this.grdContent.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.grdContent.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.grdContent.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.grdContent.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.grdContent.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.grdContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdContent.Location = new System.Drawing.Point(0, 23);
            this.grdContent.Name = "grdContent";
            this.grdContent.Size = new System.Drawing.Size(496, 177);
            this.grdContent.TabIndex = 1;
            this.grdContent.Text = "ultraGrid1";
            // 
            // ChangeLogPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grdContent);
            this.Controls.Add(this.lblTitle);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ChangeLogPopup";
            this.Size = new System.Drawing.Size(496, 200);
            ((System.ComponentModel.ISupportInitialize)(this.grdContent)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Runs setup in a fixed order. Clear comes first so that no earlier binding or title
        /// survives a repeated call, then the title is set, then the grid is loaded. The result is
        /// Ok only if every step succeeded; otherwise it is the code from the first failing step or
        /// from WriteException.
        /// </summary>
        internal RetCodes Init()
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                //
                // First of all, clear everything
                //
                Clear();

                //
                // Set messages
                //
                retCode = this.InitMessages();
                // A failing step skips every later step. For example, a non-Ok result from
                // InitMessages leaves the grid unbound, because Clear has already set its
                // DataSource to null.
                if (retCode != RetCodes.Ok)
                    goto finally_Exit;

                //
                // Load the grid
                //
                retCode = this.LoadGrid();
                if (retCode != RetCodes.Ok)
                    goto finally_Exit;


            }
            catch (Exception exc)
            {
                // InitMessages and LoadGrid catch their own exceptions and return a code, so
                // exceptions reaching this handler come chiefly from Clear.
                retCode = WriteException(exc);
            }

            // Target of both early exits; it sits after the try/catch, so a jump leaves the try
            // block normally and the current code is returned unchanged.
            finally_Exit:

            return retCode;
        }

        /// <summary>
        /// The title comes from the ChangeLogPopupTitle localization key; any exception from the
        /// lookup becomes the return code and the label keeps its previous text.
        /// </summary>
        internal RetCodes InitMessages()
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                this.lblTitle.Text = LocalizationManager.GetString("ChangeLogPopupTitle");
            }
            catch (Exception exc)
            {
                retCode = WriteException(exc);
            }

            return retCode;
        }

        /// <summary>
        /// Rebuilds the whole grid from Program.ChangeLog. When the change log is null, nothing is
        /// bound and Ok is returned, so the grid stays as Clear left it. Every level is filtered by
        /// the same rule: an item shows when its level is Everyone, when its level is SuperDalteno
        /// or BetaTester and the matching Program flag is set, or whenever Program.SuperUser is
        /// set. A hidden release also hides all its entries and details, and a hidden entry hides
        /// its details, because each inner loop runs only inside the visible branch.
        /// </summary>
        internal RetCodes LoadGrid()
        {
            RetCodes retCode = RetCodes.Ok;
            DataTable dtDetails = null;
            DataTable dtEntries = null;
            DataTable dtReleases = null;
            DataSet dsChangeLog = null;
            // One row variable serves all three tables; each NewRow replaces it before the row is
            // filled and added.
            DataRow row = null;

            try
            {
                if (Program.ChangeLog != null)
                {
                    //
                    // Create the details data table
                    //
                    dtDetails = new DataTable(tableName_Details);
                    // Each table has an Image column holding a fixed icon for its level, plus the
                    // security enum and its icon. The last column of Details and of Entries is the
                    // key of the parent row.
                    dtDetails.Columns.Add(new DataColumn(columnName_Image, typeof(Image)));
                    dtDetails.Columns.Add(new DataColumn(columnName_DetailId, typeof(int)));
                    dtDetails.Columns.Add(new DataColumn(columnName_Message, typeof(string)));
                    dtDetails.Columns.Add(new DataColumn(columnName_Security, typeof(ChangeLogSecurityLevel)));
                    dtDetails.Columns.Add(new DataColumn(columnName_SecurityImage, typeof(Image)));
                    dtDetails.Columns.Add(new DataColumn(columnName_EntryId, typeof(int)));

                    //
                    // Create the entries data table
                    //
                    dtEntries = new DataTable(tableName_Entries);
                    dtEntries.Columns.Add(new DataColumn(columnName_Image, typeof(Image)));
                    dtEntries.Columns.Add(new DataColumn(columnName_EntryId, typeof(int)));
                    dtEntries.Columns.Add(new DataColumn(columnName_EntryType, typeof(ChangeLogEntryType)));
                    dtEntries.Columns.Add(new DataColumn(columnName_EntryTypeImage, typeof(Image)));
                    dtEntries.Columns.Add(new DataColumn(columnName_NWCode, typeof(string)));
                    dtEntries.Columns.Add(new DataColumn(columnName_AddingCode, typeof(string)));
                    dtEntries.Columns.Add(new DataColumn(columnName_Message, typeof(string)));
                    dtEntries.Columns.Add(new DataColumn(columnName_Security, typeof(ChangeLogSecurityLevel)));
                    dtEntries.Columns.Add(new DataColumn(columnName_SecurityImage, typeof(Image)));
                    dtEntries.Columns.Add(new DataColumn(columnName_ReleaseId, typeof(int)));

                    //
                    // Create the releases data table
                    //
                    dtReleases = new DataTable(tableName_Releases);
                    dtReleases.Columns.Add(new DataColumn(columnName_Image, typeof(Image)));
                    dtReleases.Columns.Add(new DataColumn(columnName_ReleaseId, typeof(int)));
                    dtReleases.Columns.Add(new DataColumn(columnName_Version, typeof(string)));
                    dtReleases.Columns.Add(new DataColumn(columnName_Date, typeof(string)));
                    dtReleases.Columns.Add(new DataColumn(columnName_Security, typeof(ChangeLogSecurityLevel)));
                    dtReleases.Columns.Add(new DataColumn(columnName_SecurityImage, typeof(Image)));

                    //
                    // Loop into the change log
                    //
                    for (int i = 0; i < Program.ChangeLog.Count; i ++)
                    {
                        //
                        // Check if the element is visible for the current user
                        //
                        if (Program.ChangeLog[i].Security == ChangeLogSecurityLevel.Everyone ||
                            (Program.ChangeLog[i].Security == ChangeLogSecurityLevel.SuperDalteno && Program.SuperDalteno) ||
                            (Program.ChangeLog[i].Security == ChangeLogSecurityLevel.BetaTester && Program.BetaTester) ||
                            Program.SuperUser)
                        {
                            //
                            // Add a new row to the release data table
                            //
                            row = dtReleases.NewRow();
                            // Reached only for releases that passed the test above. A
                            // SuperUser-level release, or any level other than Everyone,
                            // SuperDalteno and BetaTester, passes only when Program.SuperUser is
                            // set.
                            row[columnName_Image] = Resources.ChangeLog_Release;
                            // The release key is the release Id times 10000, which leaves room
                            // below it for the entry and detail parts; release Id 3 gives 30000. A
                            // release Id above 214748 takes this product outside the int range.
                            row[columnName_ReleaseId] = Program.ChangeLog[i].Id * 10000;
                            row[columnName_Version] = Program.ChangeLog[i].Version;
                            row[columnName_Date] = Program.ChangeLog[i].Date;
                            row[columnName_Security] = Program.ChangeLog[i].Security;
                            // There is no default branch, so a level outside these four leaves
                            // SecurityImage as DBNull and the cell shows no icon.
                            switch (Program.ChangeLog[i].Security)
                            {
                                case ChangeLogSecurityLevel.Everyone:
                                    row[columnName_SecurityImage] = Resources.Security_Everyone;
                                    break;
    
                                case ChangeLogSecurityLevel.SuperDalteno:
                                    row[columnName_SecurityImage] = Resources.Security_Dalteno;
                                    break;

                                case ChangeLogSecurityLevel.BetaTester:
                                    row[columnName_SecurityImage] = Resources.Security_BetaTester;
                                    break;

                                case ChangeLogSecurityLevel.SuperUser:
                                    row[columnName_SecurityImage] = Resources.Security_SuperUser;
                                    break;

                            }
                            // The release row is added before any of its entries, so every entry
                            // row has its parent when the EntryRelease relation is created.
                            dtReleases.Rows.Add(row);

                            //
                            // Check if there are entries
                            //
                            if (Program.ChangeLog[i].Entries != null)
                            {
                                //
                                // Loop into the entries
                                //
                                for (int j = 0; j < Program.ChangeLog[i].Entries.Count; j ++)
                                {
                                    //
                                    // Check if the element is visible for the current user
                                    //
                                    if (Program.ChangeLog[i].Entries[j].Security == ChangeLogSecurityLevel.Everyone ||
                                        (Program.ChangeLog[i].Entries[j].Security == ChangeLogSecurityLevel.SuperDalteno && Program.SuperDalteno) ||
                                        (Program.ChangeLog[i].Entries[j].Security == ChangeLogSecurityLevel.BetaTester && Program.BetaTester) ||
                                        Program.SuperUser)
                                    {
                                        //
                                        // Add a new row to the entry data table
                                        //
                                        row = dtEntries.NewRow();
                                        row[columnName_Image] = Resources.ChangeLog_Entry;
                                        // The entry key adds the entry Id times 100 to the release
                                        // key; release 3 with entry 7 gives 700 + 30000 = 30700.
                                        // Keys stay distinct only while each entry Id lies between
                                        // 0 and 99, because larger Ids reach into the next
                                        // release's range.
                                        row[columnName_EntryId] = (Program.ChangeLog[i].Entries[j].Id * 100) + (Program.ChangeLog[i].Id * 10000);
                                        row[columnName_EntryType] = Program.ChangeLog[i].Entries[j].Type;
                                        // Only BugFix gets the bug-fix icon; every other entry
                                        // type shows the improvement icon.
                                        row[columnName_EntryTypeImage] = Program.ChangeLog[i].Entries[j].Type == ChangeLogEntryType.BugFix ? Resources.EntryType_BugFix : Resources.EntryType_Improvement;
                                        row[columnName_Message] = Program.ChangeLog[i].Entries[j].Message;
                                        row[columnName_NWCode] = Program.ChangeLog[i].Entries[j].NWCode;
                                        row[columnName_AddingCode] = Program.ChangeLog[i].Entries[j].AddingCode;
                                        row[columnName_Security] = Program.ChangeLog[i].Entries[j].Security;
                                        // Uses the same formula as the release row, so it equals
                                        // the parent's ReleaseId and the EntryRelease relation can
                                        // match this entry to its release.
                                        row[columnName_ReleaseId] = Program.ChangeLog[i].Id * 10000;
                                        // Icon choice is the same as for releases, including the
                                        // DBNull result for an unlisted level.
                                        switch (Program.ChangeLog[i].Entries[j].Security)
                                        {
                                            case ChangeLogSecurityLevel.Everyone:
                                                row[columnName_SecurityImage] = Resources.Security_Everyone;
                                                break;

                                            case ChangeLogSecurityLevel.SuperDalteno:
                                                row[columnName_SecurityImage] = Resources.Security_Dalteno;
                                                break;

                                            case ChangeLogSecurityLevel.BetaTester:
                                                row[columnName_SecurityImage] = Resources.Security_BetaTester;
                                                break;

                                            case ChangeLogSecurityLevel.SuperUser:
                                                row[columnName_SecurityImage] = Resources.Security_SuperUser;
                                                break;

                                        }
                                        // Added before its details, so each detail row has a
                                        // parent for the DetailEntry relation.
                                        dtEntries.Rows.Add(row);

                                        //
                                        // Check if there are details
                                        //
                                        if (Program.ChangeLog[i].Entries[j].Details != null)
                                        {
                                            //
                                            // Loop into the details
                                            //
                                            for (int k = 0; k < Program.ChangeLog[i].Entries[j].Details.Count; k ++)
                                            {
                                                //
                                                // Check if the element is visible for the current user
                                                //
                                                if (Program.ChangeLog[i].Entries[j].Details[k].Security == ChangeLogSecurityLevel.Everyone ||
                                                    (Program.ChangeLog[i].Entries[j].Details[k].Security == ChangeLogSecurityLevel.SuperDalteno && Program.SuperDalteno) ||
                                                    (Program.ChangeLog[i].Entries[j].Details[k].Security == ChangeLogSecurityLevel.BetaTester && Program.BetaTester) ||
                                                    Program.SuperUser)
                                                {
                                                    //
                                                    // Add a new row to the details data table
                                                    //
                                                    row = dtDetails.NewRow();
                                                    row[columnName_Image] = Resources.ChangeLog_Detail;
                                                    // The detail key adds the detail Id to the entry
                                                    // key; release 3, entry 7, detail 2 gives 2 + 700 +
                                                    // 30000 = 30702.
                                                    row[columnName_DetailId] = Program.ChangeLog[i].Entries[j].Details[k].Id + (Program.ChangeLog[i].Entries[j].Id * 100) + (Program.ChangeLog[i].Id * 10000);
                                                    row[columnName_Message] = Program.ChangeLog[i].Entries[j].Details[k].Message;
                                                    row[columnName_Security] = Program.ChangeLog[i].Entries[j].Details[k].Security;
                                                    // Repeats the entry key formula so it equals the
                                                    // EntryId stored on the parent entry row, 30700 in
                                                    // the example above.
                                                    row[columnName_EntryId] = (Program.ChangeLog[i].Entries[j].Id * 100) + (Program.ChangeLog[i].Id * 10000);
                                                    switch (Program.ChangeLog[i].Entries[j].Details[k].Security)
                                                    {
                                                        case ChangeLogSecurityLevel.Everyone:
                                                            row[columnName_SecurityImage] = Resources.Security_Everyone;
                                                            break;

                                                        case ChangeLogSecurityLevel.SuperDalteno:
                                                            row[columnName_SecurityImage] = Resources.Security_Dalteno;
                                                            break;

                                                        case ChangeLogSecurityLevel.BetaTester:
                                                            row[columnName_SecurityImage] = Resources.Security_BetaTester;
                                                            break;

                                                        case ChangeLogSecurityLevel.SuperUser:
                                                            row[columnName_SecurityImage] = Resources.Security_SuperUser;
                                                            break;

                                                    }
                                                    dtDetails.Rows.Add(row);
                                                }
                                            }
                                        }
                                    }
                                }
                            } 
                        }
                    }

                    //
                    // Create the dataset
                    //
                    dsChangeLog = new DataSet("ChangeLog");
                    // Releases goes in first and is the parent in the relations below, giving the
                    // root band; Entries and Details follow as bands 1 and 2, the order
                    // FormatGrid's Bands indexes expect.
                    dsChangeLog.Tables.Add(dtReleases);
                    dsChangeLog.Tables.Add(dtEntries);
                    dsChangeLog.Tables.Add(dtDetails);
                    // Relation names read child-to-parent: DetailEntry links Entries.EntryId to
                    // Details.EntryId, and EntryRelease links Releases.ReleaseId to
                    // Entries.ReleaseId. By default ADO.NET also adds a unique constraint on each
                    // parent column and a foreign key on each child column. Two parent rows with
                    // the same composite key, or a child row without a parent, therefore make Add
                    // throw, and the catch returns the WriteException code.
                    dsChangeLog.Relations.Add(new DataRelation("DetailEntry", dtEntries.Columns[columnName_EntryId], dtDetails.Columns[columnName_EntryId]));
                    dsChangeLog.Relations.Add(new DataRelation("EntryRelease", dtReleases.Columns[columnName_ReleaseId], dtEntries.Columns[columnName_ReleaseId]));

                    //
                    // Bind the data
                    //
                    this.grdContent.DataSource = dsChangeLog;
                    // Binding must come before FormatGrid, because the bands and columns it
                    // addresses exist only once the grid has this data source.
                    this.grdContent.DataBind();

                    //
                    // Format the grid
                    //
                    retCode = FormatGrid();

                }
            }
            catch (Exception exc)
            {
                // Any failure while building the tables or relations, or while binding, ends here;
                // FormatGrid is then skipped if the throw came before it.
                retCode = WriteException(exc);
            }

            return retCode;
        }

        /// <summary>
        /// Applies display settings to the bands created by binding, addressing them by index 0 to
        /// 2 and by the column-name constants. A missing band or column throws, and the catch turns
        /// that into the return code.
        /// </summary>
        internal RetCodes FormatGrid()
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                //
                // Standardize the grid
                //
                StandardizeGrid(ref this.grdContent, true, true);
                // Set after StandardizeGrid, so these single scroll-region limits and the cleared
                // column regions are what remain, whatever that call applied.
                this.grdContent.DisplayLayout.MaxColScrollRegions = 1;
                this.grdContent.DisplayLayout.MaxRowScrollRegions = 1;
                this.grdContent.DisplayLayout.ColScrollRegions.Clear();

                //
                // Assign column titles
                //
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Image].Header.Caption = "";
                // Image columns get an empty caption and the other captions come from localization
                // keys; the columnTitle_Security key is reused for the icon column in all three
                // bands.
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Version].Header.Caption = LocalizationManager.GetString("columnTitle_Version");
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Date].Header.Caption = LocalizationManager.GetString("columnTitle_Date");
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_SecurityImage].Header.Caption = LocalizationManager.GetString("columnTitle_Security");
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_Image].Header.Caption = "";
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_EntryTypeImage].Header.Caption = LocalizationManager.GetString("columnTitle_EntryType");
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_Message].Header.Caption = LocalizationManager.GetString("columnTitle_Message");
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_NWCode].Header.Caption = LocalizationManager.GetString("columnTitle_NWCode");
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_AddingCode].Header.Caption = LocalizationManager.GetString("columnTitle_AddingCode");
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_SecurityImage].Header.Caption = LocalizationManager.GetString("columnTitle_Security");
                this.grdContent.DisplayLayout.Bands[2].Columns[columnName_Image].Header.Caption = "";
                this.grdContent.DisplayLayout.Bands[2].Columns[columnName_Message].Header.Caption = LocalizationManager.GetString("columnTitle_Message");
                this.grdContent.DisplayLayout.Bands[2].Columns[columnName_SecurityImage].Header.Caption = LocalizationManager.GetString("columnTitle_Security");

                //
                // Width for certain columns
                //
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Image].Width = 60;
                // Fixed pixel widths apply only to these icon columns and the entry message; other
                // columns keep the widths they had after StandardizeGrid and binding.
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_SecurityImage].Width = 50;
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_EntryTypeImage].Width = 50;
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_Message].Width = 375;

                //
                // Column span
                //
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Version].ColSpan = 2;
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Date].ColSpan = 2;
                this.grdContent.DisplayLayout.Bands[2].Columns[columnName_Message].ColSpan = 4;

                //
                // Horizontal alignment for certain columns
                //
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Image].CellAppearance.ImageHAlign = HAlign.Center;
                // Image and text alignment are both set for each icon column. Level icons are
                // centered, while security and entry-type icons sit at the right edge.
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Image].CellAppearance.TextHAlign = HAlign.Center;
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_SecurityImage].CellAppearance.ImageHAlign = HAlign.Right;
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_SecurityImage].CellAppearance.TextHAlign = HAlign.Right;
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_Image].CellAppearance.ImageHAlign = HAlign.Center;
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_Image].CellAppearance.TextHAlign = HAlign.Center;
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_EntryTypeImage].CellAppearance.ImageHAlign = HAlign.Right;
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_EntryTypeImage].CellAppearance.TextHAlign = HAlign.Right;
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_SecurityImage].CellAppearance.ImageHAlign = HAlign.Right;
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_SecurityImage].CellAppearance.TextHAlign = HAlign.Right;
                this.grdContent.DisplayLayout.Bands[2].Columns[columnName_Image].CellAppearance.ImageHAlign = HAlign.Center;
                this.grdContent.DisplayLayout.Bands[2].Columns[columnName_Image].CellAppearance.TextHAlign = HAlign.Center;
                this.grdContent.DisplayLayout.Bands[2].Columns[columnName_SecurityImage].CellAppearance.ImageHAlign = HAlign.Right;
                this.grdContent.DisplayLayout.Bands[2].Columns[columnName_SecurityImage].CellAppearance.TextHAlign = HAlign.Right;

                //
                // Hide columns
                //
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Image].Hidden = false;
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Version].Hidden = false;
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Date].Hidden = false;
                // The security icon shows to any user holding SuperUser, SuperDalteno or
                // BetaTester. Ordinary users never see it.
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_SecurityImage].Hidden = !Program.SuperUser && !Program.SuperDalteno && !Program.BetaTester;
                // Key columns and raw Security enums are hidden in every band; users see the icon
                // columns instead, and the keys serve only the relations.
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_ReleaseId].Hidden = true;
                this.grdContent.DisplayLayout.Bands[0].Columns[columnName_Security].Hidden = true;
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_Image].Hidden = false;
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_EntryTypeImage].Hidden = false;
                // The EntryType enum is hidden because EntryTypeImage shows it as an icon.
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_EntryType].Hidden = true;
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_Message].Hidden = false;
                // NWCode and AddingCode show only to SuperUser or BetaTester. SuperDalteno alone
                // does not reveal them.
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_NWCode].Hidden = !Program.SuperUser && !Program.BetaTester;
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_AddingCode].Hidden = !Program.SuperUser && !Program.BetaTester;
                // Uses the same condition as the release band's security icon, so this column
                // shows or hides together in all three bands.
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_SecurityImage].Hidden = !Program.SuperUser && !Program.SuperDalteno && !Program.BetaTester;
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_ReleaseId].Hidden = true;
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_EntryId].Hidden = true;
                this.grdContent.DisplayLayout.Bands[1].Columns[columnName_Security].Hidden = true;
                this.grdContent.DisplayLayout.Bands[2].Columns[columnName_Image].Hidden = false;
                this.grdContent.DisplayLayout.Bands[2].Columns[columnName_Message].Hidden = false;
                this.grdContent.DisplayLayout.Bands[2].Columns[columnName_SecurityImage].Hidden = !Program.SuperUser && !Program.SuperDalteno && !Program.BetaTester;
                this.grdContent.DisplayLayout.Bands[2].Columns[columnName_DetailId].Hidden = true;
                this.grdContent.DisplayLayout.Bands[2].Columns[columnName_EntryId].Hidden = true;
                this.grdContent.DisplayLayout.Bands[2].Columns[columnName_Security].Hidden = true;

                //
                // Expand all
                //
                this.grdContent.Rows.ExpandAll(false);

            }
            catch (Exception exc)
            {
                retCode = WriteException(exc);
            }

            return retCode;
        }

        /// <summary>
        /// Blanks the title and unbinds the grid; the controls stay alive, so a later Init can fill
        /// them again.
        /// </summary>
        internal void Clear()
        {
            this.lblTitle.Text = "";
            this.grdContent.DataSource = null;
        }

        /// <summary>
        /// Closing only clears the content; it neither disposes nor hides the control.
        /// </summary>
        internal void Close()
        {
            Clear();
        }

        #region | Overrides

        /// <summary>
        /// Disposes the component container when called with disposing set to true; the base call
        /// then releases the control and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

    }
}
