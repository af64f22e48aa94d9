/*
 * Shows a list of languages in a scrolling panel, one LanguageRow per language, under a header of
 * up to three column titles and an instruction label. Init clears the popup, lays out the titles,
 * then builds rows from a list given through GigaLanguages, or else from the local database or the
 * current package depending on a flag, and records which language was active. Rows raise check
 * changes to one shared handler, which moves the Active mark so that only the chosen row keeps it.
 * Clear and Close empty the popup, and RestoreActiveLanguage writes the recorded active flag back
 * to the source list, so both depend on an earlier Init.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Localization;

namespace GigaTouch.PopupScreen
{
	#region class LanguagePopup
	/// <summary>
	/// The header columns are Active at x 0 (120 wide), name from x 120, and visible, which sits at
	/// the right edge or at x 0 when Active is hidden.
	/// </summary>
	public class LanguagePopup : System.Windows.Forms.UserControl
    {
        //******************************************************************
        // Privates
        //******************************************************************
        #region Privates

        private bool isDatabaseGT;
        /// <summary>
        /// Null until Init builds rows and again after Clear.
        /// </summary>
        private List<LanguageRow> languageRows;
        /// <summary>
        /// Index of the last row whose language was Active when Init built the rows, so if several
        /// are active the last one wins. It stays -1 when none is, and RestoreActiveLanguage then
        /// marks every language inactive.
        /// </summary>
        private int initialActiveLanguageIndex = -1;

        /// <summary>
        /// Clear leaves this in place, so the five-argument Init keeps using a list supplied by an
        /// earlier call.
        /// </summary>
        public List<GigaTouchLanguageReference> GigaLanguages;

        #endregion

        //******************************************************************
        // Controls
        //******************************************************************
        #region Controls

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Docked at the top and 46 high, so the header panel starts at y 46.
        /// </summary>
        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private Infragistics.Win.Misc.UltraLabel lblActiveTitle;
        private Infragistics.Win.Misc.UltraLabel lblVisibleTitle;
        private Infragistics.Win.Misc.UltraLabel lblLanguageTitle;
        /// <summary>
        /// Fills everything below the header and holds the row controls that Init adds.
        /// </summary>
        private Infragistics.Win.Misc.UltraPanel grpLanguageSpace;
        /// <summary>
        /// Holds the three column title labels, 26 high, between the instructions and the rows.
        /// </summary>
        private Infragistics.Win.Misc.UltraPanel grpHeader;

        #endregion

        //******************************************************************
        // Constructor
        //******************************************************************
        #region constructor

        public LanguagePopup()
		{
			// Creates the labels and panels that Init and Clear write to, so it has to run before
			// either of them.
			InitializeComponent();
		}

		#endregion

        //******************************************************************
        // Public methods
        //******************************************************************
        #region Public methods

        public GigaTouchGlobal.RetCodes Init(string pInstructions, bool pIsDatabaseGT, string pActiveTitle, string pVisibleTitle, string pLanguageTitle, List<GigaTouchLanguageReference> pLanguages)
        {
            // Must be set before delegating, because the other overload picks the row source from
            // this field.
            GigaLanguages = pLanguages;
            // Returns whatever the five-argument overload returns.
            return Init(pInstructions, pIsDatabaseGT, pActiveTitle, pVisibleTitle, pLanguageTitle);
        }

        /// <summary>
        /// The result is the code from the last row Init attempted. It is OK only when every row
        /// succeeded, and it is the logged exception's code if something throws.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(string pInstructions, bool pIsDatabaseGT, string pActiveTitle, string pVisibleTitle, string pLanguageTitle)
        {
            // Only a row's Init sets this, so a null or empty language list leaves it at Fail even
            // though the popup is cleared and titled.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            // One variable is reused for each new row. Every row is a new control, so nothing is
            // shared between them.
            LanguageRow _languageRow = null;
            // Rows start 2 below the header and each following row sits its height plus 2 lower.
            int _top = 2; // tiny space out of grpHeader
            // Reset on every call so that an index from an earlier list never carries over to this
            // one.
            this.initialActiveLanguageIndex = -1;

            try
            {
                // Removes rows from an earlier Init first, so repeated calls do not stack rows.
                this.Clear();
                // Kept so RestoreActiveLanguage later writes back to the same source that this
                // call read.
                this.isDatabaseGT = pIsDatabaseGT;

                this.lblInstructions.Text = pInstructions;

                // Only the empty string hides a column. A null title counts as present here, which
                // shows the label with null text.
                if (pActiveTitle != "")
                {
                    this.lblActiveTitle.Text = pActiveTitle;
                    this.lblActiveTitle.Visible = true;
                    // Pins the visible column to the right edge, one 120-wide column plus 8 in
                    // from it; at the designed width of 496 it lands at 368.
                    this.lblVisibleTitle.Left = this.Width - 120 - 8;
                }
                else
                {
                    this.lblActiveTitle.Visible = false;
                    // With the Active column hidden, the visible column moves into the slot at the
                    // far left.
                    this.lblVisibleTitle.Left = 0;
                }

                if (pVisibleTitle != "")
                {
                    this.lblVisibleTitle.Text = pVisibleTitle;
                    this.lblVisibleTitle.Visible = true;
                }
                else
                {
                    this.lblVisibleTitle.Visible = false;
                }

                // With one column hidden the name header spans the rest after 120 (496 gives 368);
                // with both shown it leaves another 100 for the second column (496 gives 268).
                if (pActiveTitle == "" || pVisibleTitle == "")
                {
                    this.lblLanguageTitle.Width = this.Width - 120 - 8;
                    this.lblLanguageTitle.Left = 120;
                }
                else
                {
                    this.lblLanguageTitle.Width = this.Width - 220 - 8;
                    this.lblLanguageTitle.Left = 120;
                }

                // Set in every case, even when it is empty; only the Active and visible titles are
                // ever hidden.
                this.lblLanguageTitle.Text = pLanguageTitle;

                //..............................................................
                // Fill popup with language information
                //..............................................................

                if (this.GigaLanguages != null)
                {
                    // Scrolling is turned on so rows past the panel's height (128 at the designed
                    // size) can still be reached.
                    this.grpLanguageSpace.AutoScroll = true;
                    // The capacity is the source count, but the list holds only the rows that
                    // succeeded before any failure.
                    this.languageRows = new List<LanguageRow>(this.GigaLanguages.Count);

                    for (int i = 0; i < this.GigaLanguages.Count; i++)
                    {
                        _languageRow = new LanguageRow();
                        // 5 narrower than the popup so a row does not reach its right border.
                        _languageRow.Width = this.Width - 5;
                        _languageRow.Top = _top;
                        _languageRow.Left = 0;
                        // Every row reports to the same handler, which needs the full languageRows
                        // list to clear the other rows.
                        _languageRow.LanguageCheckedChanged += this.LanguageCheckedChanged;

                        // A supplied list is always treated as non-database, and its language
                        // object is handed straight to the row.
                        retCode = _languageRow.Init(i, false, (pActiveTitle != ""), (pVisibleTitle != ""), this.GigaLanguages[i]);
                        // On a failed row the loop stops; rows added before it stay on screen and
                        // the failure code is returned.
                        if (retCode != GigaTouchGlobal.RetCodes.OK) break;

                        // The active state comes from the source list, not from the row, so the
                        // recorded index reflects the data as it was at Init.
                        if (this.GigaLanguages[i].Active)
                        {
                            this.initialActiveLanguageIndex = i;
                        }

                        // A row goes into the list and onto the panel only after its Init returns
                        // OK, so a failed row is never shown.
                        this.languageRows.Add(_languageRow);
                        this.grpLanguageSpace.ClientArea.Controls.Add(_languageRow);
                        // Example: with rows 30 high, the tops would be 2, 34 and 66.
                        _top = _top + _languageRow.Height + 2;
                    }
                }
                else 
                {
                    this.grpLanguageSpace.AutoScroll = true;

                    if (pIsDatabaseGT)
                    {
                        // For admin management .. all languages
                        if (GigaTouchGlobal.LocalDatabase.Languages != null)
                        {
                            // Only the outer Languages object is null-checked; the inner list is
                            // used directly for the count and the loop.
                            this.languageRows = new List<LanguageRow>(GigaTouchGlobal.LocalDatabase.Languages.Languages.Count);

                            for (int i = 0; i < GigaTouchGlobal.LocalDatabase.Languages.Languages.Count; i++)
                            {
                                _languageRow = new LanguageRow();
                                _languageRow.Width = this.Width - 5;
                                _languageRow.Top = _top;
                                _languageRow.Left = 0;
                                _languageRow.LanguageCheckedChanged += this.LanguageCheckedChanged;

                                // No language object is passed, so the row looks the language up
                                // by index from the source selected by pIsDatabaseGT.
                                retCode = _languageRow.Init(i, pIsDatabaseGT, (pActiveTitle != ""), (pVisibleTitle != ""), null);
                                if (retCode != GigaTouchGlobal.RetCodes.OK) break;

                                // Reads the same index the row was given, so the row and the
                                // recorded active index always refer to the same entry.
                                if (GigaTouchGlobal.LocalDatabase.Languages.Languages[i].Active)
                                {
                                    this.initialActiveLanguageIndex = i;
                                }

                                this.languageRows.Add(_languageRow);
                                this.grpLanguageSpace.ClientArea.Controls.Add(_languageRow);
                                _top = _top + _languageRow.Height + 2;

                            }
                        }
                    }
                    else
                    {
                        // For common use .. only current package..
                        if (GigaTouchGlobal.CurrentPackage.Languages != null)
                        {
                            // Same layout as the database branch, but the rows come from the
                            // current package's language list.
                            this.languageRows = new List<LanguageRow>(GigaTouchGlobal.CurrentPackage.Languages.Languages.Count);

                            for (int i = 0; i < GigaTouchGlobal.CurrentPackage.Languages.Languages.Count; i++)
                            {
                                _languageRow = new LanguageRow();
                                _languageRow.Width = this.Width - 5;
                                _languageRow.Top = _top;
                                _languageRow.Left = 0;
                                _languageRow.LanguageCheckedChanged += this.LanguageCheckedChanged;

                                retCode = _languageRow.Init(i, pIsDatabaseGT, (pActiveTitle != ""), (pVisibleTitle != ""), null);
                                if (retCode != GigaTouchGlobal.RetCodes.OK) break;

                                // If several package languages are Active, the later index
                                // overwrites the earlier one.
                                if (GigaTouchGlobal.CurrentPackage.Languages.Languages[i].Active)
                                {
                                    this.initialActiveLanguageIndex = i;
                                }

                                this.languageRows.Add(_languageRow);
                                this.grpLanguageSpace.ClientArea.Controls.Add(_languageRow);
                                _top = _top + _languageRow.Height + 2;

                            }
                        }
                    }
                }

				this.InitTextes();
            }
			catch (Exception ex)
            {
                // The logged exception decides the return code. Rows built before the throw remain
                // on the panel.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        private void InitTextes()
        {

        }

        /// <summary>
        /// Only the Active column is handled here, so visible toggles change nothing at this level.
        /// The row whose LanguageId matches becomes active and every other row is cleared, which
        /// keeps at most one active language; an id matching no row leaves none active.
        /// </summary>
        private void LanguageCheckedChanged(object sender, LanguageCheckedChangedEventArgs e)
        {
            try
            {
                // Events for any other type are ignored, so toggling a row's visible flag never
                // touches other rows.
                if (e.Type == LanguageCheckedChangedEventArgs.CheckedValueType.Option)
                {
                    // An id of -1 goes through the same comparison as any other id, so a row
                    // becomes active only if its own LanguageId is -1.
                    if (e.LanguageId == -1)
                    {
                        for (int i = 0; i < this.languageRows.Count; i++)
                        {
                            if (e.LanguageId == this.languageRows[i].LanguageId)
                            {
                                this.languageRows[i].LanguageIsActive = true;
                            }
                            else
                            {
                                this.languageRows[i].LanguageIsActive = false;
                            }
                        }
                    }
                    else
                    {
                        // Example: for rows with ids 3, 5 and 7 and an event for 5, only the
                        // middle row stays active and the other two are cleared.
                        for (int i = 0; i < this.languageRows.Count; i++)
                        {
                            if (e.LanguageId == this.languageRows[i].LanguageId)
                            {
                                this.languageRows[i].LanguageIsActive = true;
                            }
                            else
                            {
                                this.languageRows[i].LanguageIsActive = false;
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Failures here, including a null languageRows when no Init has run since Clear,
                // are only logged; the sender gets no result.
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Returns titles and the name header to the state before any Init. It does not reset
        /// GigaLanguages or the recorded active index.
        /// </summary>
        public void Clear()
        {
            // Detaches the rows from the panel; the event handler needs Init to run again before
            // rows exist.
            this.languageRows = null;

            this.lblInstructions.Text = "";
            this.lblActiveTitle.Text = "";
            this.lblActiveTitle.Visible = false;
            this.lblVisibleTitle.Text = "";
            this.lblVisibleTitle.Visible = false;
            this.lblLanguageTitle.Text = "";
            // The name header then spans from 120 to the right edge, 376 wide at the designed 496.
            // Init recomputes this width anyway.
            this.lblLanguageTitle.Width = this.Width - 120;
            this.lblLanguageTitle.Left = 120;

            // Empties the panel so the next Init lays rows out from the top of an empty area.
            this.grpLanguageSpace.ClientArea.Controls.Clear();
        }

        /// <summary>
        /// The control is only cleared, not disposed, so a later Init can fill it again.
        /// </summary>
        public void Close()
        {
            this.Clear();
        }

        /// <summary>
        /// Writes the active flag captured by Init back to the database or package list by
        /// position, so it relies on that list keeping its order and count since Init. It does
        /// nothing when a list was supplied through GigaLanguages.
        /// </summary>
        public void RestoreActiveLanguage() 
        {
            // If a list was supplied through GigaLanguages, the caller is left to restore its
            // Active flags.
            if (this.GigaLanguages == null)
            {
                // Uses the source chosen by the last Init call, not a fresh one.
                if (this.isDatabaseGT)
                {
                    // Example: with four languages and a recorded index of 2, the flags become
                    // false, false, true, false. Index -1 makes all four false.
                    for (int i = 0; i < GigaTouchGlobal.LocalDatabase.Languages.Languages.Count; i++)
                    {
                        if (i == this.initialActiveLanguageIndex)
                        {
                            GigaTouchGlobal.LocalDatabase.Languages.Languages[i].Active = true;
                        }
                        else
                        {
                            GigaTouchGlobal.LocalDatabase.Languages.Languages[i].Active = false;
                        }
                    }
                }
                else
                {
                    // Loops over the package list's current count. An index beyond that count is
                    // never matched, so every flag ends false.
                    for (int i = 0; i < GigaTouchGlobal.CurrentPackage.Languages.Languages.Count; i++)
                    {
                        if (i == this.initialActiveLanguageIndex)
                        {
                            GigaTouchGlobal.CurrentPackage.Languages.Languages[i].Active = true;
                        }
                        else
                        {
                            GigaTouchGlobal.CurrentPackage.Languages.Languages[i].Active = false;
                        }
                    }
                }
            }

        }
        #endregion

        //******************************************************************
        // Component Designer generated code
        //******************************************************************
        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // The designer container is released only on explicit disposal; the base call then
            // disposes the child controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the 496 by 200 layout. Because lblInstructions was added last, it docks first at
        /// the top at y 0, grpHeader docks under it at y 46, and grpLanguageSpace fills the rest
        /// from y 72. Changing the order of the Controls.Add calls changes this stacking.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.lblActiveTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblVisibleTitle = new Infragistics.Win.Misc.UltraLabel();
            this.lblLanguageTitle = new Infragistics.Win.Misc.UltraLabel();
            this.grpLanguageSpace = new Infragistics.Win.Misc.UltraPanel();
            this.grpHeader = new Infragistics.Win.Misc.UltraPanel();
            this.grpLanguageSpace.SuspendLayout();
            this.grpHeader.ClientArea.SuspendLayout();
            this.grpHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.TextVAlignAsString = "Top";
            this.lblInstructions.Appearance = appearance1;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(496, 46);
            this.lblInstructions.TabIndex = 1;
            this.lblInstructions.Text = "INSTRUCTIONS";
            this.lblInstructions.UseAppStyling = false;
            this.lblInstructions.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblActiveTitle
            // 
            appearance2.BorderColor = System.Drawing.Color.SteelBlue;
            appearance2.BorderColor2 = System.Drawing.Color.LightSteelBlue;
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance2.TextHAlignAsString = "Center";
            appearance2.TextVAlignAsString = "Bottom";
            this.lblActiveTitle.Appearance = appearance2;
            this.lblActiveTitle.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.TwoColor;
            this.lblActiveTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblActiveTitle.Location = new System.Drawing.Point(0, 0);
            this.lblActiveTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblActiveTitle.Name = "lblActiveTitle";
            this.lblActiveTitle.Size = new System.Drawing.Size(120, 20);
            this.lblActiveTitle.TabIndex = 2;
            this.lblActiveTitle.Text = "OPTION";
            this.lblActiveTitle.UseAppStyling = false;
            this.lblActiveTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblVisibleTitle
            // 
            appearance3.BorderColor = System.Drawing.Color.SteelBlue;
            appearance3.BorderColor2 = System.Drawing.Color.LightSteelBlue;
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.TextHAlignAsString = "Center";
            appearance3.TextVAlignAsString = "Bottom";
            this.lblVisibleTitle.Appearance = appearance3;
            this.lblVisibleTitle.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.TwoColor;
            this.lblVisibleTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVisibleTitle.Location = new System.Drawing.Point(316, 0);
            this.lblVisibleTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblVisibleTitle.Name = "lblVisibleTitle";
            this.lblVisibleTitle.Size = new System.Drawing.Size(120, 20);
            this.lblVisibleTitle.TabIndex = 2;
            this.lblVisibleTitle.Text = "CHECK";
            this.lblVisibleTitle.UseAppStyling = false;
            this.lblVisibleTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // lblLanguageTitle
            // 
            appearance4.BorderColor = System.Drawing.Color.SteelBlue;
            appearance4.BorderColor2 = System.Drawing.Color.LightSteelBlue;
            appearance4.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance4.TextHAlignAsString = "Center";
            appearance4.TextVAlignAsString = "Bottom";
            this.lblLanguageTitle.Appearance = appearance4;
            this.lblLanguageTitle.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.TwoColor;
            this.lblLanguageTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLanguageTitle.Location = new System.Drawing.Point(120, 0);
            this.lblLanguageTitle.Margin = new System.Windows.Forms.Padding(0);
            this.lblLanguageTitle.Name = "lblLanguageTitle";
            this.lblLanguageTitle.Size = new System.Drawing.Size(196, 20);
            this.lblLanguageTitle.TabIndex = 2;
            this.lblLanguageTitle.Text = "NAME";
            this.lblLanguageTitle.UseAppStyling = false;
            this.lblLanguageTitle.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grpLanguageSpace
            // 
            this.grpLanguageSpace.AutoScroll = true;
            this.grpLanguageSpace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grpLanguageSpace.Location = new System.Drawing.Point(0, 72);
            this.grpLanguageSpace.Name = "grpLanguageSpace";
            this.grpLanguageSpace.Size = new System.Drawing.Size(496, 128);
            this.grpLanguageSpace.TabIndex = 3;
            // 
            // grpHeader
            // 
            appearance5.BorderColor = System.Drawing.Color.Lavender;
            appearance5.BorderColor2 = System.Drawing.Color.LightSteelBlue;
            this.grpHeader.Appearance = appearance5;
            this.grpHeader.AutoScroll = true;
            this.grpHeader.BorderStyle = Infragistics.Win.UIElementBorderStyle.TwoColor;
            // 
            // grpHeader.ClientArea
            // 
            this.grpHeader.ClientArea.Controls.Add(this.lblVisibleTitle);
            this.grpHeader.ClientArea.Controls.Add(this.lblLanguageTitle);
            this.grpHeader.ClientArea.Controls.Add(this.lblActiveTitle);
            this.grpHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.grpHeader.Location = new System.Drawing.Point(0, 46);
            this.grpHeader.Name = "grpHeader";
            this.grpHeader.Size = new System.Drawing.Size(496, 26);
            this.grpHeader.TabIndex = 4;
            // 
            // LanguagePopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grpLanguageSpace);
            this.Controls.Add(this.grpHeader);
            this.Controls.Add(this.lblInstructions);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "LanguagePopup";
            this.Size = new System.Drawing.Size(496, 200);
            this.grpLanguageSpace.ResumeLayout(false);
            this.grpHeader.ClientArea.ResumeLayout(false);
            this.grpHeader.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
	#endregion
}
