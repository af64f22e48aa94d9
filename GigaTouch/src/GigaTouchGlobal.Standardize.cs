/*
 * Gives Infragistics WinForms controls and a WPF label built in code one shared look, using colour
 * fields shared across the GigaTouchGlobal partial class. Each method takes its control by ref,
 * turns OS themes off where the control has them, sets colours and alignment, and returns a
 * RetCodes. Any exception is caught and handed to WriteException, and its result is returned;
 * settings made before the throw stay on the control. StandardizeTitleLabel builds on
 * StandardizeLabel, the one-argument StandardizeCombo forwards to the full overload, and
 * StandardizeGrid expects a grid that is already bound.
 */
using System;
using System.Drawing;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

namespace GigaTouch
{
    /// <summary>
    /// Gives controls built in code the look the designers give theirs: no OS themes, midnight
    /// blue text, light steel blue borders, window backgrounds.
    /// </summary>
    public static partial class GigaTouchGlobal
    {
        /// <summary>
        /// Base label look: the transparent background lets the parent show through, and the text
        /// is centred vertically whatever the label's height.
        /// </summary>
        public static RetCodes StandardizeLabel(ref UltraLabel pLabel)
        {
            // ret stays Ok unless the catch runs; every method here follows this pattern.
            RetCodes ret = RetCodes.Ok;
            try
            {
                pLabel.UseOsThemes = DefaultableBoolean.False;
                pLabel.Appearance.ForeColor = colorFore_Standard_Available;
                pLabel.Appearance.BackColor = Color.Transparent;
                pLabel.Appearance.TextVAlign = VAlign.Middle;
            }
            catch (Exception ex)
            {
                // The code WriteException returns replaces Ok, so callers can tell the look was
                // only partly applied.
                ret = WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// A title is a label in bold on the standard highlighted background.
        /// </summary>
        public static RetCodes StandardizeTitleLabel(ref UltraLabel pLabel)
        {
            // Starts from StandardizeLabel so themes and vertical alignment are already set. Its
            // result is kept in ret: if it failed, the title settings below still run and the
            // earlier code is returned unless a new exception replaces it.
            RetCodes ret = StandardizeLabel(ref pLabel);
            try
            {
                // Overwrites the standard text colour StandardizeLabel just set; the transparent
                // background is replaced below too.
                pLabel.Appearance.ForeColor = colorFore_Header;
                pLabel.Appearance.BackColor = colorBack1_Standard_Highlighted;
                pLabel.Appearance.BackColor2 = colorBack2_Standard_Highlighted;
                // BackColor is blended into BackColor2 along the vertical axis; without this only
                // BackColor would be drawn.
                pLabel.Appearance.BackGradientStyle = GradientStyle.Vertical;
                pLabel.Appearance.FontData.Bold = DefaultableBoolean.True;
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Themes and text colour are set for every type; only image and text placement depend on
        /// pType. A pType value with no case leaves the alignment as the designer set it.
        /// </summary>
        public static RetCodes StandardizeButton(ref UltraButton pButton, StandardButtonType pType)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                pButton.UseOsThemes = DefaultableBoolean.False;
                pButton.Appearance.ForeColor = colorFore_Standard_Available;
                switch (pType)
                {
                    case StandardButtonType.ImageOnly:
                        // Clearing the text leaves only the image, centred both ways.
                        pButton.Text = "";
                        pButton.Appearance.ImageHAlign = HAlign.Center;
                        pButton.Appearance.ImageVAlign = VAlign.Middle;
                        break;
                    case StandardButtonType.TextOnly:
                        // Removing the image lets the text alone be centred horizontally; its
                        // vertical alignment is not touched.
                        pButton.Appearance.Image = null;
                        pButton.Appearance.TextHAlign = HAlign.Center;
                        break;
                    case StandardButtonType.ImageAndText:
                        // Image at the top and text at the bottom stack them in one column; the
                        // horizontal alignment of the text is not touched.
                        pButton.Appearance.ImageHAlign = HAlign.Center;
                        pButton.Appearance.ImageVAlign = VAlign.Top;
                        pButton.Appearance.TextVAlign = VAlign.Bottom;
                        break;
                    case StandardButtonType.InLine_ImageOnLeft:
                        // The inline types only place the image at one side, centred vertically;
                        // text alignment is left as it was.
                        pButton.Appearance.ImageHAlign = HAlign.Left;
                        pButton.Appearance.ImageVAlign = VAlign.Middle;
                        break;
                    case StandardButtonType.InLine_ImageOnRight:
                        pButton.Appearance.ImageHAlign = HAlign.Right;
                        pButton.Appearance.ImageVAlign = VAlign.Middle;
                        break;
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// pButtonStyle: the check box is drawn as a toggle button and keeps the background its
        /// designer gave it. pSuperUserInfo: an option only the super user sees, written in the
        /// warning colour so it stands out.
        /// </summary>
        public static RetCodes StandardizeCheckBox(ref UltraCheckEditor pCheck, ContentAlignment pCheckAlign, bool pButtonStyle = false, bool pSuperUserInfo = false)
        {
            // pCheckAlign places the box relative to its text. Example: pButtonStyle true and
            // pSuperUserInfo false gives themes off, the standard text colour and the designer's
            // background.
            RetCodes ret = RetCodes.Ok;
            try
            {
                pCheck.UseOsThemes = DefaultableBoolean.False;
                pCheck.CheckAlign = pCheckAlign;
                pCheck.Appearance.ForeColor = pSuperUserInfo ? colorFore_Warning_Available : colorFore_Standard_Available;
                // Only the plain check box is made transparent; in button style the background is
                // the button face, so it is left alone.
                if (!pButtonStyle)
                {
                    pCheck.Appearance.BackColor = Color.Transparent;
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Same look as a plain label, but no vertical alignment is set.
        /// </summary>
        public static RetCodes StandardizeOptionBox(ref UltraOptionSet pOption)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                pOption.UseOsThemes = DefaultableBoolean.False;
                pOption.Appearance.ForeColor = colorFore_Standard_Available;
                pOption.Appearance.BackColor = Color.Transparent;
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Text editors use the edit colour for their text instead of the label colour, on the
        /// standard background and border.
        /// </summary>
        public static RetCodes StandardizeTextBox(ref UltraTextEditor pText)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                pText.UseOsThemes = DefaultableBoolean.False;
                pText.Appearance.ForeColor = colorFore_Edit_Valid;
                pText.Appearance.BackColor = colorBack1_Standard_Available;
                pText.Appearance.BorderColor = colorBorder1_Standard_Available;
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Only OS themes are turned off here; colours and borders are left as they are.
        /// </summary>
        public static RetCodes StandardizeDateTimeEditor(ref UltraDateTimeEditor pEditor)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                pEditor.UseOsThemes = DefaultableBoolean.False;
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// The border shadow and background are made transparent, so around the picture only the
        /// standard border colour shows.
        /// </summary>
        public static RetCodes StandardizePictureBox(ref UltraPictureBox pPicture)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                pPicture.UseOsThemes = DefaultableBoolean.False;
                pPicture.BorderShadowColor = Color.Transparent;
                pPicture.Appearance.BackColor = Color.Transparent;
                pPicture.Appearance.BorderColor = colorBorder1_Standard_Available;
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Panel and group box share the same vertical gradient background and border.
        /// </summary>
        public static RetCodes StandardizePanel(ref UltraPanel pPanel)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                pPanel.UseOsThemes = DefaultableBoolean.False;
                pPanel.Appearance.BackColor = colorBack1_Standard_Available;
                pPanel.Appearance.BackColor2 = colorBack2_Standard_Available;
                pPanel.Appearance.BackGradientStyle = GradientStyle.Vertical;
                pPanel.Appearance.BorderColor = colorBorder1_Standard_Available;
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        public static RetCodes StandardizeGroupBox(ref UltraGroupBox pGroup)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                pGroup.UseOsThemes = DefaultableBoolean.False;
                pGroup.Appearance.BackColor = colorBack1_Standard_Available;
                pGroup.Appearance.BackColor2 = colorBack2_Standard_Available;
                pGroup.Appearance.BackGradientStyle = GradientStyle.Vertical;
                pGroup.Appearance.BorderColor = colorBorder1_Standard_Available;
                // The group box also gets the header text colour, which titles and grid headers
                // use as well.
                pGroup.Appearance.ForeColor = colorFore_Header;
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// The splitter bar takes the border colour, set on BackColor directly rather than through
        /// an Appearance, so it matches the borders of the controls it separates.
        /// </summary>
        public static RetCodes StandardizeSplitter(ref UltraSplitter pSplitter)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                pSplitter.UseOsThemes = DefaultableBoolean.False;
                pSplitter.BackColor = colorBorder1_Standard_Available;
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Grid look: window rows on light headers, the selected row in the standard selection
        /// colours. pRowSelection selects one whole row on click (the cells keep the click action
        /// and activation the grid's designer and code give them); pAutoFitColumns fits the columns
        /// to the grid width. Call it after DataBind: it works on the bound layout. pDefaultRowHeight,
        /// when given, is the height of every row (grids showing pictures).
        /// </summary>
        public static RetCodes StandardizeGrid(ref UltraGrid pGrid, bool pRowSelection = true, bool pAutoFitColumns = false, int pDefaultRowHeight = -1)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                // Settings written through o apply to the whole layout; a band's own Override can
                // still take precedence.
                UltraGridOverride o = pGrid.DisplayLayout.Override;
                pGrid.UseOsThemes = DefaultableBoolean.False;
                o.HeaderAppearance.ForeColor = colorFore_Header;
                // Headers use the same highlighted gradient as title labels.
                o.HeaderAppearance.BackColor = colorBack1_Standard_Highlighted;
                o.HeaderAppearance.BackColor2 = colorBack2_Standard_Highlighted;
                o.HeaderAppearance.BackGradientStyle = GradientStyle.Vertical;
                o.RowAppearance.ForeColor = colorFore_Standard_Available;
                o.RowAppearance.BackColor = colorBack1_Standard_Available;
                o.RowAppearance.BorderColor = colorBorder1_Standard_Available;
                // The active row gets its own text and gradient colours so it stands out against
                // the plain row background.
                o.ActiveRowAppearance.ForeColor = colorFore_Standard_Selected;
                o.ActiveRowAppearance.BackColor = colorBack1_Standard_Selected;
                o.ActiveRowAppearance.BackColor2 = colorBack2_Standard_Selected;
                o.ActiveRowAppearance.BackGradientStyle = GradientStyle.Vertical;
                // Row selectors off: no selector column is drawn at the left of the rows.
                o.RowSelectors = DefaultableBoolean.False;
                // When pRowSelection is false, SelectTypeRow is left as it was, not reset.
                if (pRowSelection)
                {
                    o.SelectTypeRow = SelectType.Single;
                }
                // When false, the layout's auto-fit setting is left unchanged.
                if (pAutoFitColumns)
                {
                    pGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                }
                // The default -1, and any value of 0 or less, leaves row height alone; 64 makes
                // every row 64 high.
                if (pDefaultRowHeight > 0)
                {
                    o.DefaultRowHeight = pDefaultRowHeight;
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Keeps row selection on and auto-fit off, the same defaults StandardizeGrid uses.
        /// </summary>
        public static RetCodes StandardizeCombo(ref UltraCombo pCombo)
        {
            return StandardizeCombo(ref pCombo, true, false);
        }

        /// <summary>
        /// Like StandardizeGrid, for the drop down of the combo.
        /// </summary>
        public static RetCodes StandardizeCombo(ref UltraCombo pCombo, bool pRowSelection, bool pAutoFitColumns)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                // o is the override of the drop down's layout; the combo's own Appearance below
                // covers the edit portion.
                UltraGridOverride o = pCombo.DisplayLayout.Override;
                pCombo.UseOsThemes = DefaultableBoolean.False;
                // The edit portion uses the edit text colour like a text editor; the drop down
                // rows use the grid colours.
                pCombo.Appearance.ForeColor = colorFore_Edit_Valid;
                pCombo.Appearance.BackColor = colorBack1_Standard_Available;
                // Only the header text colour is set here, without the highlighted gradient the
                // grid headers get.
                o.HeaderAppearance.ForeColor = colorFore_Header;
                o.RowAppearance.ForeColor = colorFore_Standard_Available;
                o.ActiveRowAppearance.ForeColor = colorFore_Standard_Selected;
                o.ActiveRowAppearance.BackColor = colorBack1_Standard_Selected;
                o.RowSelectors = DefaultableBoolean.False;
                // Row selection is made through the cell click action, so clicking any cell of the
                // drop down selects its row.
                if (pRowSelection)
                {
                    o.CellClickAction = CellClickAction.RowSelect;
                }
                if (pAutoFitColumns)
                {
                    pCombo.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// WPF labels of the editors: same text colour as the WinForms ones.
        /// </summary>
        public static RetCodes StandardizeWPFLabel(ref System.Windows.Controls.Label pLabel)
        {
            // Brings a WPF label in line with the WinForms label text colour.
            RetCodes ret = RetCodes.Ok;
            try
            {
                // The shared colour field is turned into a WPF media colour by
                // GTGlobal.ConversionManager.ToMediaColor, and each call wraps it in a new brush.
                pLabel.Foreground = new System.Windows.Media.SolidColorBrush(GTGlobal.ConversionManager.ToMediaColor(colorFore_Standard_Available));
                // Uses the shared transparent brush from Brushes, so no brush is created for the
                // background.
                pLabel.Background = System.Windows.Media.Brushes.Transparent;
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }
    }
}
