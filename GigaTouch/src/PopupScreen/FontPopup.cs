/*
 * A user control that edits one font description and previews it. Init builds a working
 * XmlGlobal_Font from the caller's font, fills the family and size combos from the package stored
 * in GigaTouchGlobal.CurrentPackage, copies the font's fields onto the editors, and renders a
 * localized sample phrase on a white and a black label. Each later editor change goes through
 * FormControlChanged, which reads the controls back into the working font with FormToFont and
 * redraws both samples with UpdateExample. Close does a final read-back and empties the labels,
 * after which callers read ResultFont.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using GigaTouch.Package;
using GigaTouch.XmlConversion;
using GigaTouch.GTGlobal;


namespace GigaTouch.PopupScreen
{
    public partial class FontPopup : UserControl
    {
        /// <summary>
        /// True only while Init runs, so the ValueChanged and CheckedChanged events raised as Init
        /// fills combos and sets check states do not call FormToFont on a half-filled form.
        /// </summary>
        private bool initializing;

        /// <summary>
        /// Working font edited by this control. ResultFont returns this same instance rather than a
        /// snapshot, so later edits show through it.
        /// </summary>
        private XmlGlobal_Font currentFont;
        public XmlGlobal_Font ResultFont { get { return currentFont; } }


        #region Costruttori
        public FontPopup()
        {
            InitializeComponent();
        }
        #endregion


        #region Init & Close


        /// <summary>
        /// Disposes whatever dialog colorDialog1 holds, since cmdColor_Click creates a fresh one
        /// each time. It then empties the labels, builds the working font from pInitialFont and
        /// publishes pCurrentMMI as the global package. After that it runs InitMessages, FontToForm
        /// and UpdateExample in that order, stopping at the first code other than Ok. pCurrentMMI
        /// is only read here, never reassigned.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(XmlGlobal_Font pInitialFont, ref Package.Package pCurrentMMI)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                initializing = true;

                if (colorDialog1 != null)
                {
                    colorDialog1.Dispose();
                }
                colorDialog1 = null;
                Clear();

                currentFont = new XmlGlobal_Font(pInitialFont);

                // Must precede FontToForm and UpdateExample, because FillFontCombo, FillSizeCombo
                // and UpdateExample read the package from GigaTouchGlobal.CurrentPackage rather
                // than from a parameter.
                GigaTouchGlobal.CurrentPackage = pCurrentMMI;

                ret = InitMessages();

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    ret = FontToForm();
                }

                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    ret = UpdateExample();
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            // Sits outside the try so the flag is cleared even when a step throws; otherwise every
            // later edit would be ignored.
            initializing = false;

            return ret;
        }
        /// <summary>
        /// Blanks only the label text; font, colour and editor values are left as they are.
        /// </summary>
        internal void Clear()
        {
            lblWhiteExample.Text = "";
            lblBlackExample.Text = "";
        }

        #region private


        /// <summary>
        /// Puts the same localized phrase on both labels; their font and fore colour come later
        /// from UpdateExample.
        /// </summary>
        private GigaTouchGlobal.RetCodes InitMessages()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                lblWhiteExample.Text = Localization.LocalizationManager.GetString("ExamplePhrase");
                lblBlackExample.Text = Localization.LocalizationManager.GetString("ExamplePhrase");
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        #endregion


        /// <summary>
        /// The return code of FormToFont is ignored, so if it throws partway, currentFont keeps the
        /// fields assigned before the exception.
        /// </summary>
        internal void Close()
        {
            FormToFont();
            Clear();
        }
        /// <summary>
        /// Copies family, style flags, size and colour from the controls into currentFont. The size
        /// is parsed from the combo text: "14" stores 14, while "14.5" or an empty text fails to
        /// parse, so the combo is reset to the stored size instead. The colour is read from the
        /// colour button's back colour, which is where FontToForm and cmdColor_Click keep the
        /// chosen colour.
        /// </summary>
        private GigaTouchGlobal.RetCodes FormToFont()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            int tempInt = -1;

            try
            {
                currentFont.Name = cmbFontFamily.Text;
                currentFont.Bold = chkBold.Checked;
                currentFont.Italic = chkItalic.Checked;
                currentFont.Underline = chkUnderline.Checked;
                currentFont.Strikeout = chkStrikeout.Checked;
                if (Int32.TryParse(cmbSize.Text, out tempInt))
                {
                    currentFont.Size = tempInt;
                }
                else
                {
                    cmbSize.Value = currentFont.Size;
                }

                currentFont.RgbColorString = GigaTouch.GTGlobal.ConversionManager.ColorToString(cmdColor.Appearance.BackColor);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }
        /// <summary>
        /// Builds a one-column table of the package's font names, skipping empty names and repeats.
        /// The inner loop scans the rows already added, and add becomes true when the name is
        /// already present. For example, ["Arial", "", "Arial", "Tahoma"] yields the rows Arial and
        /// Tahoma. If the package or its name list is null, the combo's data source is left
        /// unchanged and Ok is returned.
        /// </summary>
        private GigaTouchGlobal.RetCodes FillFontCombo()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            DataTable dtFonts = null;
            DataRow drFont = null;
            bool add = false;

            try
            {
                if (GigaTouchGlobal.CurrentPackage != null && GigaTouchGlobal.CurrentPackage.DefinedFontNames != null)
                {
                    dtFonts = new DataTable("Fonts");
                    dtFonts.Columns.Add(new DataColumn("Name", typeof(String)));

                    for (int n = 0; n < GigaTouchGlobal.CurrentPackage.DefinedFontNames.Count; n++)
                    {
                        if (GigaTouchGlobal.CurrentPackage.DefinedFontNames[n] != "")
                        {
                            drFont = dtFonts.NewRow();
                            drFont["Name"] = GigaTouchGlobal.CurrentPackage.DefinedFontNames[n];

                            add = false;
                            for (int j = 0; j < dtFonts.Rows.Count; j++)
                            {
                                if ((String)dtFonts.Rows[j]["Name"] == (String)drFont["Name"])
                                {
                                    add = true;
                                    break;
                                }
                            }
                            if (!add) 
                            {
                                dtFonts.Rows.Add(drFont);
                            }
                        }
                    }

                    cmbFontFamily.DataSource = dtFonts;
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }
        /// <summary>
        /// Binds a fixed list of sixteen Int32 sizes, from 8 to 72, but only when a package with a
        /// non-null Fonts collection is present. Since cmbSize is not limited to its list, the user
        /// can also type other text, which FormToFont then parses.
        /// </summary>
        private GigaTouchGlobal.RetCodes FillSizeCombo()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            DataTable dtFontSizes = null;
            DataRow drFontSize = null;

            try
            {
                if (GigaTouchGlobal.CurrentPackage != null && GigaTouchGlobal.CurrentPackage.MMI.Fonts != null)
                {
                    dtFontSizes = new DataTable("Sizes");
                    dtFontSizes.Columns.Add(new DataColumn("Value", typeof(Int32)));

                    drFontSize = dtFontSizes.NewRow();
                    drFontSize["Value"] = 8;
                    dtFontSizes.Rows.Add(drFontSize);

                    drFontSize = dtFontSizes.NewRow();
                    drFontSize["Value"] = 9;
                    dtFontSizes.Rows.Add(drFontSize);

                    drFontSize = dtFontSizes.NewRow();
                    drFontSize["Value"] = 10;
                    dtFontSizes.Rows.Add(drFontSize);

                    drFontSize = dtFontSizes.NewRow();
                    drFontSize["Value"] = 11;
                    dtFontSizes.Rows.Add(drFontSize);

                    drFontSize = dtFontSizes.NewRow();
                    drFontSize["Value"] = 12;
                    dtFontSizes.Rows.Add(drFontSize);

                    drFontSize = dtFontSizes.NewRow();
                    drFontSize["Value"] = 14;
                    dtFontSizes.Rows.Add(drFontSize);

                    drFontSize = dtFontSizes.NewRow();
                    drFontSize["Value"] = 16;
                    dtFontSizes.Rows.Add(drFontSize);

                    drFontSize = dtFontSizes.NewRow();
                    drFontSize["Value"] = 18;
                    dtFontSizes.Rows.Add(drFontSize);

                    drFontSize = dtFontSizes.NewRow();
                    drFontSize["Value"] = 20;
                    dtFontSizes.Rows.Add(drFontSize);

                    drFontSize = dtFontSizes.NewRow();
                    drFontSize["Value"] = 22;
                    dtFontSizes.Rows.Add(drFontSize);

                    drFontSize = dtFontSizes.NewRow();
                    drFontSize["Value"] = 24;
                    dtFontSizes.Rows.Add(drFontSize);

                    drFontSize = dtFontSizes.NewRow();
                    drFontSize["Value"] = 26;
                    dtFontSizes.Rows.Add(drFontSize);

                    drFontSize = dtFontSizes.NewRow();
                    drFontSize["Value"] = 28;
                    dtFontSizes.Rows.Add(drFontSize);

                    drFontSize = dtFontSizes.NewRow();
                    drFontSize["Value"] = 36;
                    dtFontSizes.Rows.Add(drFontSize);

                    drFontSize = dtFontSizes.NewRow();
                    drFontSize["Value"] = 48;
                    dtFontSizes.Rows.Add(drFontSize);

                    drFontSize = dtFontSizes.NewRow();
                    drFontSize["Value"] = 72;
                    dtFontSizes.Rows.Add(drFontSize);

                    cmbSize.DataSource = dtFontSizes;
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Fills the family combo, then selects a family. When Id is -1, it selects the first entry
        /// and writes that name back into currentFont. Otherwise it sets the combo text to the
        /// stored name. If the family fill fails, the size list and size value are skipped, but the
        /// style check boxes, the unit label and the colour are still applied.
        /// </summary>
        private GigaTouchGlobal.RetCodes FontToForm()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (currentFont != null)
                {
                    ret = FillFontCombo();
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (currentFont.Id == -1)
                        {
                            cmbFontFamily.SelectedIndex = 0;
                            currentFont.Name = cmbFontFamily.Text;
                        }
                        else
                        {
                            cmbFontFamily.Text = currentFont.Name;
                        }
                    }

                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        ret = FillSizeCombo();
                    }
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        cmbSize.Value = currentFont.Size;
                    }

                    chkBold.Checked = currentFont.Bold;
                    chkItalic.Checked = currentFont.Italic;
                    chkUnderline.Checked = currentFont.Underline;
                    chkStrikeout.Checked = currentFont.Strikeout;

                    // Replaces the designer's "pt" caption with the unit stored in the font.
                    lblSizeUm.Text = currentFont.SizeUm;

                    cmdColor.Appearance.BackColor = ConversionManager.StringToColor(currentFont.RgbColorString);
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Asks currentFont to build a System.Drawing font and colour against the package's
        /// MMIFonts, then applies both to the two labels, so the text can be judged on a light and
        /// a dark background. If that call returns anything other than Ok, the labels keep their
        /// previous font and colour.
        /// </summary>
        private GigaTouchGlobal.RetCodes UpdateExample()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            Font tabFont = null;
            Color tabColor = Color.Black;

            try
            {
                if (currentFont != null)
                {
                    ret = currentFont.GetSystemDrawingFont(1, GigaTouchGlobal.CurrentPackage.MMI.MMIFonts, out tabFont, out tabColor);
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        lblWhiteExample.Font = tabFont;
                        lblWhiteExample.Appearance.ForeColor = tabColor;

                        lblBlackExample.Font = tabFont;
                        lblBlackExample.Appearance.ForeColor = tabColor;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        #endregion



        #region Event handler


        /// <summary>
        /// Every editor event below simply funnels into FormControlChanged.
        /// </summary>
        private void cmbFontFamily_ValueChanged(object sender, EventArgs e)
        {
            FormControlChanged();
        }
        private void cmbSize_ValueChanged(object sender, EventArgs e)
        {
            FormControlChanged();
        }
        private void numSize_ValueChanged(object sender, EventArgs e)
        {
            FormControlChanged();
        }

        private void chkBold_CheckedChanged(object sender, EventArgs e)
        {
            FormControlChanged();
        }
        private void chkItalic_CheckedChanged(object sender, EventArgs e)
        {
            FormControlChanged();
        }
        private void chkUnderline_CheckedChanged(object sender, EventArgs e)
        {
            FormControlChanged();
        }
        private void chkStrikeout_CheckedChanged(object sender, EventArgs e)
        {
            FormControlChanged();
        }

        #region private


        /// <summary>
        /// Does nothing while Init is running. Otherwise it saves the controls into currentFont,
        /// and redraws the samples only if that read-back succeeded.
        /// </summary>
        private void FormControlChanged()
        {
            try
            {
                if (!initializing)
                {
                    if (FormToFont() == GigaTouchGlobal.RetCodes.Ok)
                    {
                        UpdateExample();
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        #endregion


        /// <summary>
        /// Opens a new dialog seeded from the colour stored in currentFont. On OK, the colour goes
        /// onto the button first and FormControlChanged then copies it into currentFont through
        /// FormToFont. On Cancel, nothing changes, and the dialog stays in colorDialog1 until the
        /// next Init or click replaces it.
        /// </summary>
        private void cmdColor_Click(object sender, EventArgs e)
        {
            try
            {
                colorDialog1 = new ColorDialog();
                colorDialog1.AllowFullOpen = true;
                colorDialog1.AnyColor = true;
                colorDialog1.Color = ConversionManager.StringToColor(currentFont.RgbColorString);
                colorDialog1.FullOpen = true;
                colorDialog1.ShowHelp = false;
                colorDialog1.SolidColorOnly = true;

                if (colorDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    cmdColor.Appearance.BackColor = colorDialog1.Color;

                    colorDialog1.Dispose();
                    colorDialog1 = null;

                    FormControlChanged();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }


        #endregion

    }
}
