/*
 * Edits one battery promotion button: whether it is enabled, which text offset and picture offset
 * it uses, the per-language text of the selected message, and the image files behind the selected
 * enabled and disabled pictures. Init stores the bases, counts and starting values, fills the two
 * offset combos from the current package and builds working lists of messages and picture
 * definitions; while it runs, the initializing flag makes the handlers return early. Clicking the
 * text or a picture button opens an overlay editor over the main panel (grdMessages, or the
 * picture preview with its file chooser). On confirm, the overlay writes its result into the
 * working lists and into per-offset edited flags. Save compares current values with initial ones,
 * writes changed messages, picture files and offsets back to the package and marks the affected
 * review groups. The caller then reads the outcome through the public Edited and Result
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;

using GigaTouch.XmlConversion;
using GigaTouch.Localization;
using GigaTouch.Properties;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.GTGlobal;

namespace GigaTouch.PopupScreen
{
    public partial class EditBatteryPromotionPopup : UserControl
    {
        #region constants

        /// <summary>
        /// Column keys for the tables built below. They double as localization keys: every grid and
        /// combo header caption is looked up by its column key, and lblText and lblPicture are also
        /// translated with columnName_Text and columnName_Picture.
        /// </summary>
        private const string columnName_Id = "Id";
        private const string columnName_Picture = "Picture";
        private const string columnName_Name = "Name";
        private const string columnName_Text = "Text";
        private const string columnName_Value = "Value";

        #endregion constants

        #region enums

        /// <summary>
        /// Tells which of the two picture slots the picture editor is working on.
        /// cmdConfirmPictureEdit_Click uses it to choose which edited-flag list and which button
        /// thumbnail to update.
        /// </summary>
        private enum BatteryPromotionPictureInfo
        {
            /// <summary>
            /// Value held before any picture button has been clicked; confirming a picture edit in
            /// this state sets no edited flag and changes no button image.
            /// </summary>
            None = 0,
            /// <summary>
            /// Set by cmdPicture_Click; the slot backed by the pictures list.
            /// </summary>
            Main_nu = 1,
            /// <summary>
            /// Set by cmdDisabledPicture_Click; the slot backed by the disabledPictures list.
            /// </summary>
            Main_dis = 2
        }

        #endregion enums

        #region private globals

        /// <summary>
        /// Raised while Init, Close and ChangePicture run. Every handler checks it and returns
        /// early, so value changes raised while the combos are filled do not overwrite the current
        /// offsets, and a second click cannot start another file chooser.
        /// </summary>
        private bool initializing = false;

        /// <summary>
        /// Package ids of offset 0 in the enabled and disabled picture ranges. Offset i maps to
        /// base + i in both ranges, so the two ranges share one offset and each holds pictureNum
        /// entries.
        /// </summary>
        private int pictureBase = -1;
        private int disabledPictureBase = -1;
        /// <summary>
        /// Number of selectable picture offsets; each picture list and per-offset flag list is
        /// built with this many entries.
        /// </summary>
        private int pictureNum = -1;
        /// <summary>
        /// Id of the message at text offset 0; textNum consecutive message ids follow from it.
        /// </summary>
        private int textBase = -1;
        private int textNum = -1;

        /// <summary>
        /// Starting offsets passed to Init; Save compares them with the current ones to decide
        /// textOffsetEdited and pictureOffsetEdited.
        /// </summary>
        private int initialPictureOffset = -1;
        private int initialTextOffset = -1;
        /// <summary>
        /// Offsets currently selected in the combos. They index textes.Messages, pictures.Pictures,
        /// disabledPictures.Pictures and the edited-flag lists, so they must stay within
        /// 0..textNum-1 and 0..pictureNum-1.
        /// </summary>
        private int currentPictureOffset = -1;
        private int currentTextOffset = -1;
        private BatteryPromotionPictureInfo currentPictureInfo = BatteryPromotionPictureInfo.None;
        /// <summary>
        /// Position of this promotion among the package's battery promo buttons. Init checks it
        /// against BatteryPromoButtonNum, and Save passes it to UpdateBatteryPromoOffsets.
        /// </summary>
        private int batteryPromoIndex = -1;
        /// <summary>
        /// Only shown in lblButtonIdValue.
        /// </summary>
        private int buttonId = -1;
        /// <summary>
        /// currentEnabled is read back from chkEnabled only inside Save, so EnabledResult reports
        /// the initial value until Save has run.
        /// </summary>
        private bool initialEnabled = false;
        private bool currentEnabled = false;
        /// <summary>
        /// Full path of the image file picked in ChangePicture and not yet committed.
        /// cmdConfirmPictureEdit_Click copies it into the package and then clears it.
        /// </summary>
        private string editedPictureFullFileName = "";//nome completo
        /// <summary>
        /// Baseline the pending path is compared with. Confirm only commits when the two differ,
        /// and cancel resets the pending path to this value.
        /// </summary>
        private string toEditPictureFullFileName = "";//nome completo
        /// <summary>
        /// Set only in Save, after comparing current values with initial ones; the caller reads it
        /// through the public properties.
        /// </summary>
        private bool enabledEdited = false;
        private bool textOffsetEdited = false;
        /// <summary>
        /// Set by cmdConfirm_Click. textValuesEdited holds one flag per text offset, read by
        /// offset.
        /// </summary>
        private bool atLeastATextEdited = false;
        private List<bool> textValuesEdited = null;
        /// <summary>
        /// Per-offset flags set by cmdConfirmPictureEdit_Click. Save walks both lists together and
        /// saves only the pictures whose flag is true.
        /// </summary>
        private bool pictureOffsetEdited = false;
        private bool atLeastAPictureEdited = false;
        private List<bool> pictureFileEdited = null;
        private bool atLeastADisabledPictureEdited = false;
        private List<bool> disabledPictureFileEdited = null;

        /// <summary>
        /// Package id of the selected picture, found as base plus offset: for example base 500 and
        /// offset 2 give 502. The disabled id uses the same offset on its own base.
        /// </summary>
        private int PictureId { get { return (this.pictureBase + this.currentPictureOffset); } }
        private int DisabledPictureId { get { return (this.disabledPictureBase + this.currentPictureOffset); } }
        /// <summary>
        /// Same base-plus-offset rule for the selected message id.
        /// </summary>
        private int TextId { get { return (this.textBase + this.currentTextOffset); } }
        /// <summary>
        /// Working list of the textNum messages, created once by CreateAndFormatTextOffsetList.
        /// Message edits are written here, and Save hands the whole set to SaveMessages.
        /// </summary>
        private XmlCommon_Messages textes = null;
        /// <summary>
        /// One XmlCommon_Picture per offset for each range, built in Init. Picture edits change
        /// these objects, and Save writes back the ones flagged as edited.
        /// </summary>
        private XmlCommon_Pictures pictures = null;
        private XmlCommon_Pictures disabledPictures = null;
        /// <summary>
        /// Package file names of each offset's pictures, read when the picture list is first built;
        /// Save passes the edited ones to SetEdited.
        /// </summary>
        private List<String> picturesFullNames = null;
        private List<String> disabledPicturesFullNames = null;
        /// <summary>
        /// Picture being shown or edited, shared by several methods. The picture buttons set it
        /// before opening the editor; ChangePicture reads its extension, size, location and design
        /// size; cmdConfirmPictureEdit_Click updates it. UpdatePicturePreviews and
        /// UpdateDisabledPicturePreviews also assign it, so after SelectPictureOffset it points at
        /// the disabled picture.
        /// </summary>
        private XmlCommon_Picture picture = null;

        /// <summary>
        /// Results for the caller. The Edited flags here are final only after Save, and the list
        /// properties return the field lists themselves.
        /// </summary>
        public bool EnabledEdited { get { return this.enabledEdited; } }
        public bool TextOffsetEdited { get { return this.textOffsetEdited; } }
        public List<bool> TextValuesEdited { get { return this.textValuesEdited; } }
        public bool PictureOffsetEdited { get { return this.pictureOffsetEdited; } }
        public List<bool> PictureFileEdited { get { return this.pictureFileEdited; } }
        public List<bool> DisabledPictureFileEdited { get { return this.disabledPictureFileEdited; } }
        public int PictureOffsetResult { get { return currentPictureOffset; } }
        public int TextOffsetResult { get { return currentTextOffset; } }
        public bool EnabledResult { get { return currentEnabled; } }
        /// <summary>
        /// True once any offset's picture, disabled picture or text has been confirmed in an
        /// overlay editor. Unlike EnabledEdited and the offset flags, these are set while editing,
        /// not by Save.
        /// </summary>
        public bool AtLEastAPictureFileEdited { get { return this.atLeastAPictureEdited; } }
        public bool AtLEastADisabledPictureFileEdited { get { return this.atLeastADisabledPictureEdited; } }
        public bool AtLEastATextValuesEdited { get { return this.atLeastATextEdited; } }

        //  dimensioni picture box
        private int pBoxWidth;
        /// <summary>
        /// Expected pixel size of the slot being edited, copied from the constants below when a
        /// picture button opens the editor. CreateAndFormatPicturePreview then multiplies it by the
        /// preview ratio, and ChangePicture compares the chosen file against the result.
        /// </summary>
        private int pBoxHeight;
        /// <summary>
        /// Expected size of the enabled picture, 326 x 301 pixels. Images of other sizes are still
        /// accepted, but they are marked with invalid-colored labels and a BadPictureSize tooltip.
        /// </summary>
        private const short BoxSize_Width_nu = 326;
        private const short BoxSize_Height_nu = 301;
        /// <summary>
        /// Expected size of the disabled picture: same width as the enabled one, lower height
        /// (191).
        /// </summary>
        private const short BoxSize_Width_dis = 326;
        private const short BoxSize_Height_dis = 191;
        #endregion private globals

        #region init and close

        /// <summary>
        /// The controls hold placeholder captions and images until Init fills them with the
        /// promotion's data.
        /// </summary>
        public EditBatteryPromotionPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads one promotion into the editor. With a current package present, Ok needs an MMI
        /// that has battery promos and a button at pBatteryPromoIndex, and every loading step must
        /// return Ok. On success it enables the editing groups, including grpEnabled, which starts
        /// disabled. Exceptions are logged and turned into the returned code by WriteException.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(
            int pBatteryPromoIndex,
            int pButtonId,
            int pPictureBase, int pDisabledPictureBase, int pInitialPictureOffset, int pPictureNum,
            int pTextBase, int pInitialTextOffset, int pTextNum,
            bool pInitialEnabled)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Raised for the whole load, so ValueChanged events fired while the combos are
                // filled and selected are ignored.
                this.initializing = true;

                //inizializzo variabili
                this.batteryPromoIndex = pBatteryPromoIndex;
                this.buttonId = pButtonId;
                this.pictureBase = pPictureBase;
                this.disabledPictureBase = pDisabledPictureBase;
                this.initialPictureOffset = pInitialPictureOffset;
                // Current values start equal to the initial ones; Save reports a change only if
                // they end up different.
                this.currentPictureOffset = pInitialPictureOffset;
                this.pictureNum = pPictureNum;
                this.textBase = pTextBase;
                this.initialTextOffset = pInitialTextOffset;
                this.currentTextOffset = pInitialTextOffset;
                this.textNum = pTextNum;
                this.initialEnabled = pInitialEnabled;
                this.currentEnabled = pInitialEnabled;

                // Must run before InitTextes: Clear blanks lblInstructions, which InitTextes then
                // fills with the localized text. Clear also hides both overlay editors.
                this.Clear();

                this.InitTextes();
                this.InitColors();

                if (GigaTouchGlobal.CurrentPackage != null)
                {
                    if (GigaTouchGlobal.CurrentPackage.MMI != null)
                    {
                        if (GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromos)
                        {
                            // The index must be below the number of promo buttons: for example, 4
                            // buttons accept indexes 0 to 3.
                            if (GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonNum > pBatteryPromoIndex)
                            {
                                this.lblButtonIdValue.Text = pButtonId.ToString();

                                // Only sets the check box; currentEnabled follows it at Save time.
                                this.chkEnabled.Checked = pInitialEnabled;


                                // Each step runs only if all earlier ones returned Ok, and the
                                // order matters. The text combo must be filled before
                                // SelectTextOffset searches its rows. The text list also creates
                                // textes, which the text preview reads. The picture lists must
                                // exist before SelectPictureOffset reads them.
                                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    //compilo combo indici messaggi
                                    retCode = this.CreateAndFormatTextOffsetList(this.cmbTextOffset);
                                }

                                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    //seleziono
                                    retCode = this.SelectTextOffset();
                                }

                                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    //compilo combo indici foto
                                    retCode = this.CreateAndFormatPictureOffsetList(this.cmbPictureOffset);
                                }

                                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    //istanzio array popup picture
                                    pictures = new XmlCommon_Pictures();
                                    pictures.Pictures = new List<XmlCommon_Picture>();
                                    // One entry per offset, built from the package definition at
                                    // pictureBase + i, so list index i is offset i.
                                    for (int i = 0; i < this.pictureNum; i++)
                                    {
                                        pictures.Pictures.Add(new XmlCommon_Picture(GigaTouchGlobal.CurrentPackage.MMI.GetPictureDefinition(this.pictureBase + i)));
                                    }
                                    disabledPictures = new XmlCommon_Pictures();
                                    disabledPictures.Pictures = new List<XmlCommon_Picture>();
                                    for (int i = 0; i < this.pictureNum; i++)
                                    {
                                        // Same for the disabled range, using disabledPictureBase +
                                        // i and the same offset count.
                                        disabledPictures.Pictures.Add(new XmlCommon_Picture(GigaTouchGlobal.CurrentPackage.MMI.GetPictureDefinition(this.disabledPictureBase + i)));
                                    }
                                }

                                // Selects the initial picture offset and shows both button
                                // thumbnails.
                                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    //seleziono
                                    retCode = SelectPictureOffset();
                                }
                            }
                            else
                            {
                                retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                            }
                        }
                        else
                        {
                            // NoRowSelected covers all three missing-data cases: no MMI, no
                            // battery promos, or an index beyond the last button.
                            retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                        }
                    }
                    else
                    {
                        retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                    }
                }

                // The editing groups are enabled only when the whole load succeeded.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.grpBack.Enabled = true;
                    this.grpText.Enabled = true;
                    this.grpEnabled.Enabled = true;
                    this.grpPicture.Enabled = true;
                }
            }
            catch (Exception Ex)
            {
                // WriteException logs the error, and its return value becomes the result.
                retCode = GigaTouchGlobal.WriteException(Ex);
            }

            // Cleared on every path, also after an exception, so the handlers respond again once
            // Init returns.
            initializing = false;

            return retCode;
        }
        /// <summary>
        /// Replaces the placeholder captions with localized strings looked up by key.
        /// </summary>
        private void InitTextes()
        {
            this.lblInstructions.Text = LocalizationManager.GetString("PromotionEditorInstructions");
            this.lblButtonIdTitle.Text = LocalizationManager.GetString("ButtonId");
            this.chkEnabled.Text = LocalizationManager.GetString("Enabled");
            this.lblTextOffset.Text = LocalizationManager.GetString("TextId");
            this.lblText.Text = LocalizationManager.GetString(columnName_Text);
            this.lblPictureOffset.Text = LocalizationManager.GetString("PictureOffset");
            this.lblPicture.Text = LocalizationManager.GetString(columnName_Picture);
            this.lblDisabledPicture.Text = LocalizationManager.GetString("PictureDisabled");
            this.lblPictureEditInstructions.Text = LocalizationManager.GetString("PictureEditInstructions");
            this.lblPictureSizeTitle.Text = LocalizationManager.GetString("PictureSize");
            this.lblPictureBoxSizeTitle.Text = LocalizationManager.GetString("PictureBoxSize");
            this.cmdConfirm.Text = LocalizationManager.GetString("cmdName_Ok");
            this.cmdCancel.Text = LocalizationManager.GetString("cmdName_Cancel");
            this.cmdConfirmPictureEdit.Text = LocalizationManager.GetString("cmdName_Ok");
            this.cmdCancelPictureEdit.Text = LocalizationManager.GetString("cmdName_Cancel");
        }

        /// <summary>
        /// Applies the application's standard colors and control styles to the panels, labels,
        /// buttons and preview box. Any error is only logged, and the popup keeps its default look.
        /// </summary>
        private void InitColors()
        {
            try
            {
                //dimensiono i popup avanzati centrati
                this.grpBack.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;

                this.grpMessageEdit.Appearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                this.grpMessageEdit.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                this.grpMessageEdit.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
                this.grpMessageEdit.BorderStyle = Infragistics.Win.UIElementBorderStyle.Raised;

                this.grpPictureEdit.Appearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                this.grpPictureEdit.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                this.grpPictureEdit.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
                this.grpPictureEdit.BorderStyle = Infragistics.Win.UIElementBorderStyle.Raised;
                this.grpPicturePreview.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                this.grpPicturePreview.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                this.grpPicturePreview.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
                this.grpPicturePreview.BorderStyle = Infragistics.Win.UIElementBorderStyle.Raised;

                // The Standardize helpers take the control by ref, so the fields are passed
                // directly.
                GigaTouchGlobal.StandardizeTitleLabel(ref lblInstructions);
                GigaTouchGlobal.StandardizeTitleLabel(ref this.lblMessageEditTitle);
                GigaTouchGlobal.StandardizeTitleLabel(ref this.lblPictureEditTitle);
                GigaTouchGlobal.StandardizeLabel(ref this.lblPictureEditInstructions);
                // Centering is set after StandardizeLabel, so it is the alignment left in effect.
                this.lblPictureEditInstructions.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;

                GigaTouchGlobal.StandardizeLabel(ref lblButtonIdTitle);
                GigaTouchGlobal.StandardizeLabel(ref this.lblButtonIdValue);
                this.lblButtonIdValue.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;

                GigaTouchGlobal.StandardizeCheckBox(ref this.chkEnabled, System.Drawing.ContentAlignment.MiddleRight);

                GigaTouchGlobal.StandardizeLabel(ref this.lblTextOffset);
                GigaTouchGlobal.StandardizeLabel(ref this.lblText);
                GigaTouchGlobal.StandardizeButton(ref this.cmdText, GigaTouchGlobal.StandardButtonType.TextOnly);
                GigaTouchGlobal.StandardizePictureBox(ref this.picTextFlag);

                GigaTouchGlobal.StandardizeLabel(ref this.lblPictureOffset);
                GigaTouchGlobal.StandardizeLabel(ref this.lblPicture);
                GigaTouchGlobal.StandardizeButton(ref this.cmdPicture, GigaTouchGlobal.StandardButtonType.ImageOnly);
                // ImageSize is assigned after StandardizeButton, so these thumbnail sizes (130 x
                // 120 here, 154 x 90 for the disabled button) are the ones in effect.
                cmdPicture.ImageSize = new Size(130, 120);
                GigaTouchGlobal.StandardizeLabel(ref this.lblDisabledPicture);
                GigaTouchGlobal.StandardizeButton(ref this.cmdDisabledPicture, GigaTouchGlobal.StandardButtonType.ImageOnly);
                cmdDisabledPicture.ImageSize = new Size(154, 90);

                GigaTouchGlobal.StandardizePictureBox(ref this.picPicturePreview);
                // Repeats these settings after StandardizePictureBox. The preview then always
                // stretches the image to the box size chosen in CreateAndFormatPicturePreview,
                // without keeping the aspect ratio.
                this.picPicturePreview.MaintainAspectRatio = false;
                this.picPicturePreview.ScaleImage = Infragistics.Win.ScaleImage.Always;

                GigaTouchGlobal.StandardizeButton(ref this.cmdCancel, GigaTouchGlobal.StandardButtonType.InLine_ImageOnLeft);
                GigaTouchGlobal.StandardizeButton(ref this.cmdConfirm, GigaTouchGlobal.StandardButtonType.InLine_ImageOnRight);
                GigaTouchGlobal.StandardizeButton(ref this.cmdCancelPictureEdit, GigaTouchGlobal.StandardButtonType.InLine_ImageOnLeft);
                GigaTouchGlobal.StandardizeButton(ref this.cmdConfirmPictureEdit, GigaTouchGlobal.StandardButtonType.InLine_ImageOnRight);
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        /// <summary>
        /// compila la combo degli indici dei messaggi
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateAndFormatTextOffsetList(Infragistics.Win.UltraWinGrid.UltraCombo pCombo)
        {
            // Builds a TextOffset / TextId / Text table with one row per offset 0..textNum-1 and
            // binds it to pCombo. The first call also creates textes and fills it with every
            // message. Later calls, made after a message edit, leave textes alone, so edits are
            // kept. The returned code is StandardizeCombo's; an exception is logged and leaves
            // retCode as it was.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            DataRow row = null;
            List<DataColumn> columns = null;
            DataTable tableToPopulate = new DataTable();
            int idMessage = -1;
            XmlCommon_Message message = null;
            // True only when textes did not exist yet, that is on the first call.
            bool initializingTextArray = false;

            try
            {
                if (this.textes == null)
                {
                    initializingTextArray = true;
                    this.textes = new XmlCommon_Messages();
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    columns = new List<DataColumn>();
                    columns.Add(new DataColumn("TextOffset", typeof(Int32)));
                    columns.Add(new DataColumn("TextId", typeof(Int32)));
                    columns.Add(new DataColumn(columnName_Text, typeof(String)));
                    tableToPopulate.Columns.AddRange(columns.ToArray());
                    columns = null;
                }

                //compilo
                for (int i = 0; i < this.textNum; i++)
                {
                    // Message id is base plus offset: for example base 200 and offset 3 give 203.
                    idMessage = this.textBase + i;
                    row = tableToPopulate.NewRow();
                    row["TextOffset"] = i;
                    row["TextId"] = idMessage;
                    message = GigaTouchGlobal.CurrentPackage.MMI.GetMessage(idMessage);
                    // Row text comes from the package's message, not from the working list. A
                    // confirmed but unsaved edit therefore shows on cmdText, but not in the combo
                    // rows.
                    row[columnName_Text] = GigaTouchGlobal.CurrentPackage.GetText(message);
                    tableToPopulate.Rows.Add(row);

                    if (initializingTextArray)
                    {
                        // Messages are added in offset order, so textes.Messages[i] is text offset
                        // i, which is how currentTextOffset addresses it.
                        this.textes.Messages.Add(new XmlCommon_Message(message));
                    }

                    if (this.textValuesEdited == null)
                    {
                        this.textValuesEdited = new List<bool>();
                    }
                    // One false flag is appended per row on every call; the flags are read by
                    // offset.
                    this.textValuesEdited.Add(false);
                } //for (int i = 0; i < this.textNum; i++)

                //assegno
                pCombo.DataSource = null;
                // DataSource is cleared first, so the combo drops its previous binding before the
                // new table is bound.
                pCombo.DataSource = tableToPopulate;
                pCombo.DataBind();
                // StandardizeCombo's result becomes the return value; Init skips its remaining
                // steps if it is not Ok.
                retCode = GigaTouchGlobal.StandardizeCombo(ref pCombo);//ok

                //stilizzo colonne READ-ONLY e VISIBLE
                pCombo.DisplayLayout.Bands[0].Columns["TextOffset"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
                // ActivateOnly lets a cell be selected but not edited, so the list is pick-only.
                pCombo.DisplayLayout.Bands[0].Columns["TextId"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
                pCombo.DisplayLayout.Bands[0].Columns[columnName_Text].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

                //translate words
                for (int indexBands = 0; indexBands < pCombo.DisplayLayout.Bands.Count; indexBands++)
                {
                    for (int indexCol = 0; indexCol < pCombo.DisplayLayout.Bands[indexBands].Columns.Count; indexCol++)
                    {
                        // Header captions come from LocalizationManager using the column key, so
                        // each header shows the string stored under its column name.
                        pCombo.DisplayLayout.Bands[indexBands].Columns[indexCol].Header.Caption = GigaTouch.Localization.LocalizationManager.GetString(pCombo.DisplayLayout.Bands[indexBands].Columns[indexCol].Key);
                    }
                }

                pCombo.DisplayLayout.Bands[0].Columns["TextOffset"].Hidden = false;
                // TextId stays in the table but is hidden and zero-width; the list shows only the
                // offset and the text.
                pCombo.DisplayLayout.Bands[0].Columns["TextId"].Hidden = true;
                pCombo.DisplayLayout.Bands[0].Columns[columnName_Text].Hidden = false;

                pCombo.DisplayLayout.Bands[0].Columns["TextOffset"].Width = 80;
                pCombo.DisplayLayout.Bands[0].Columns["TextId"].Width = 0;
                pCombo.DisplayLayout.Bands[0].Columns[columnName_Text].Width = 220;
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }

            return retCode;
        }

        /// <summary>
        /// compila la combo degli indici delle immagini
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateAndFormatPictureOffsetList(Infragistics.Win.UltraWinGrid.UltraCombo pCombo)
        {
            // Builds one row per picture offset, with the enabled and disabled ids and thumbnails,
            // and binds it to pCombo. The first call also creates the full-name lists and the
            // per-offset edited flags. Later calls, made after a picture edit, rebuild the rows
            // but keep those flags and names.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            DataRow row = null;
            List<DataColumn> columns = null;
            DataTable tableToPopulate = new DataTable();
            int idPicture = -1;
            int idPictureDisabled = -1;
            // True only on the first call, when the name and flag lists are created.
            bool initializingTextArray = false;

            try
            {
                if (this.picturesFullNames == null)
                {
                    initializingTextArray = true;
                    this.picturesFullNames = new List<string>();
                    this.disabledPicturesFullNames = new List<string>();
                    this.pictureFileEdited = new List<bool>();
                    this.disabledPictureFileEdited = new List<bool>();
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    columns = new List<DataColumn>();
                    columns.Add(new DataColumn("PictureOffset", typeof(Int32)));
                    columns.Add(new DataColumn("PictureId", typeof(Int32)));
                    columns.Add(new DataColumn(columnName_Picture, typeof(Image)));
                    columns.Add(new DataColumn("PictureIdDisabled", typeof(Int32)));
                    columns.Add(new DataColumn("PictureDisabled", typeof(Image)));
                    tableToPopulate.Columns.AddRange(columns.ToArray());
                    columns = null;
                }

                //compilo
                for (int i = 0; i < this.pictureNum; i++)
                {
                    // Both ids share offset i: for example offset 1 gives pictureBase + 1 and
                    // disabledPictureBase + 1.
                    idPicture = this.pictureBase + i;
                    idPictureDisabled = this.disabledPictureBase + i;
                    row = tableToPopulate.NewRow();
                    row["PictureOffset"] = i;
                    row["PictureId"] = idPicture;
                    // Thumbnails are fetched from the package by id each time the table is
                    // rebuilt.
                    row[columnName_Picture] = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(idPicture);
                    row["PictureIdDisabled"] = idPictureDisabled;
                    row["PictureDisabled"] = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(idPictureDisabled);
                    tableToPopulate.Rows.Add(row);

                    if (initializingTextArray)
                    {
                        // Flags and names are appended in offset order, so index i in each list
                        // belongs to offset i.
                        this.pictureFileEdited.Add(false);
                        this.disabledPictureFileEdited.Add(false);
                        this.picturesFullNames.Add(GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(idPicture));
                        this.disabledPicturesFullNames.Add(GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(idPictureDisabled));
                    }
                } //for (int i = ...

                //assegno
                pCombo.DataSource = null;
                pCombo.DataSource = tableToPopulate;
                pCombo.DataBind();
                // StandardizeCombo's result becomes the return value; an exception is logged
                // without changing it.
                retCode = GigaTouchGlobal.StandardizeCombo(ref pCombo);//ok

                //stilizzo colonne READ-ONLY e VISIBLE
                pCombo.DisplayLayout.Bands[0].Columns["PictureOffset"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
                pCombo.DisplayLayout.Bands[0].Columns["PictureId"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
                pCombo.DisplayLayout.Bands[0].Columns[columnName_Picture].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
                pCombo.DisplayLayout.Bands[0].Columns["PictureIdDisabled"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
                pCombo.DisplayLayout.Bands[0].Columns["PictureDisabled"].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;

                //translate words
                for (int indexBands = 0; indexBands < pCombo.DisplayLayout.Bands.Count; indexBands++)
                {
                    for (int indexCol = 0; indexCol < pCombo.DisplayLayout.Bands[indexBands].Columns.Count; indexCol++)
                    {
                        pCombo.DisplayLayout.Bands[indexBands].Columns[indexCol].Header.Caption = GigaTouch.Localization.LocalizationManager.GetString(pCombo.DisplayLayout.Bands[indexBands].Columns[indexCol].Key);
                    }
                }

                pCombo.DisplayLayout.Bands[0].Columns["PictureOffset"].Hidden = false;
                // The id columns stay hidden at zero width; the list shows the offset and the two
                // thumbnails side by side.
                pCombo.DisplayLayout.Bands[0].Columns["PictureId"].Hidden = true;
                pCombo.DisplayLayout.Bands[0].Columns[columnName_Picture].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns["PictureIdDisabled"].Hidden = true;
                pCombo.DisplayLayout.Bands[0].Columns["PictureDisabled"].Hidden = false;

                pCombo.DisplayLayout.Bands[0].Columns["PictureOffset"].Width = 80;
                pCombo.DisplayLayout.Bands[0].Columns["PictureId"].Width = 0;
                pCombo.DisplayLayout.Bands[0].Columns[columnName_Picture].Width = 110;
                pCombo.DisplayLayout.Bands[0].Columns["PictureIdDisabled"].Width = 0;
                pCombo.DisplayLayout.Bands[0].Columns["PictureDisabled"].Width =110;
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }

            return retCode;
        }

        /// <summary>
        /// Fills grdMessages with one row per package language: id, flag, name and the current
        /// message's text in that language. Text starts empty and is filled only where the working
        /// message has an entry with the same LanguageId. With languages 1, 2 and 3 and texts
        /// stored for 1 and 3, the row for 2 stays empty.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateAndFormatMessagesGrid()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            DataRow row = null;
            List<DataColumn> columns = null;
            DataTable tableToPopulate = new DataTable();

            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    columns = new List<DataColumn>();
                    columns.Add(new DataColumn(columnName_Id, typeof(Int32)));
                    columns.Add(new DataColumn(columnName_Picture, typeof(Image)));
                    columns.Add(new DataColumn(columnName_Name, typeof(String)));
                    columns.Add(new DataColumn(columnName_Text, typeof(String)));
                    tableToPopulate.Columns.AddRange(columns.ToArray());
                    columns = null;
                }

                // Looks up the working message by currentTextOffset; if that entry is null, the
                // grid is bound with no rows.
                if (this.textes.Messages[this.currentTextOffset] != null)
                {
                    for (int i = 0; i < GigaTouchGlobal.CurrentPackage.Languages.Languages.Count; i++)
                    {
                        row = tableToPopulate.NewRow();
                        row[columnName_Id] = GigaTouchGlobal.CurrentPackage.Languages.Languages[i].Id;
                        row[columnName_Picture] = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(GigaTouchGlobal.CurrentPackage.Languages.Languages[i].Id);
                        row[columnName_Name] = GigaTouchGlobal.CurrentPackage.GetLanguageName(GigaTouchGlobal.CurrentPackage.Languages.Languages[i].Id);
                        row[columnName_Text] = "";
                        tableToPopulate.Rows.Add(row);
                    }

                    foreach (DataRow selectedRow in tableToPopulate.Rows)
                    {
                        // For each language row, scans the message's texts and stops at the first
                        // one whose LanguageId matches.
                        foreach (XmlCommon_MessageText messageText in this.textes.Messages[this.currentTextOffset].MessageTextList)
                        {
                            if (((int)selectedRow[columnName_Id]) == messageText.LanguageId)
                            {
                                // The text is read through the package's GetText for that language
                                // id, not taken directly from messageText.
                                selectedRow[columnName_Text] = GigaTouchGlobal.CurrentPackage.GetText(this.textes.Messages[this.currentTextOffset], messageText.LanguageId);
                                break;
                            } //if (((int)selectedRow[columnName_Id]) == messageText.LanguageId) 
                        }//foreach (XmlCommon_MessageText messageText in ...MessageTextList)
                    }
                }

                this.grdMessages.DataSource = null;
                this.grdMessages.DataSource = tableToPopulate;
                this.grdMessages.DataBind();
                // StandardizeGrid's result becomes the return value; cmdText_Click opens the
                // editor only when it is Ok.
                retCode = GigaTouchGlobal.StandardizeGrid(ref grdMessages, true);//ok

                //stilizzo colonne READ-ONLY e VISIBLE
                this.grdMessages.DisplayLayout.Bands[0].Columns[columnName_Id].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
                this.grdMessages.DisplayLayout.Bands[0].Columns[columnName_Picture].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
                this.grdMessages.DisplayLayout.Bands[0].Columns[columnName_Name].CellActivation = Infragistics.Win.UltraWinGrid.Activation.ActivateOnly;
                // The only editable column; cmdConfirm_Click reads it back row by row.
                this.grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].CellActivation = Infragistics.Win.UltraWinGrid.Activation.AllowEdit;
                // The two-color background sets the editable cells apart from the read-only ones.
                this.grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].CellAppearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                this.grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].CellAppearance.BackColor2 = GigaTouchGlobal.colorBack1_Standard_Available;

                //translate words
                for (int indexBands = 0; indexBands < this.grdMessages.DisplayLayout.Bands.Count; indexBands++)
                {
                    for (int indexCol = 0; indexCol < this.grdMessages.DisplayLayout.Bands[indexBands].Columns.Count; indexCol++)
                    {
                        this.grdMessages.DisplayLayout.Bands[indexBands].Columns[indexCol].Header.Caption = GigaTouch.Localization.LocalizationManager.GetString(this.grdMessages.DisplayLayout.Bands[indexBands].Columns[indexCol].Key);
                    }
                }

                this.grdMessages.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
                this.grdMessages.DisplayLayout.Bands[0].Columns[columnName_Picture].Hidden = false;
                this.grdMessages.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
                this.grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].Hidden = false;

                this.grdMessages.DisplayLayout.Bands[0].Columns[columnName_Id].Width = 80;
                this.grdMessages.DisplayLayout.Bands[0].Columns[columnName_Picture].Width = 80;
                this.grdMessages.DisplayLayout.Bands[0].Columns[columnName_Name].Width = 120;
                this.grdMessages.DisplayLayout.Bands[0].Columns[columnName_Text].Width = 300;
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }

            return retCode;
        }

        /// <summary>
        /// Makes active the combo row whose TextOffset equals currentTextOffset and refreshes the
        /// text preview. If the combo is not bound or no row matches, no row is active afterwards,
        /// the preview is left as it was, and Ok is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes SelectTextOffset()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.cmbTextOffset.DataSource != null)
                {
                    //reset to nothing selected
                    this.cmbTextOffset.ActiveRow = null;

                    for (int i = 0; i < this.cmbTextOffset.Rows.Count; i++)
                    {
                        // The cell holds an Int32, as created in CreateAndFormatTextOffsetList, so
                        // the unboxing cast matches.
                        if ((int)this.cmbTextOffset.Rows[i].Cells["TextOffset"].Value == currentTextOffset)
                        {
                            this.cmbTextOffset.ActiveRow = this.cmbTextOffset.Rows[i];
                            retCode = UpdateTextPreviews();
                            break;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }

        /// <summary>
        /// Same search on the picture combo. A match refreshes the enabled thumbnail and then, only
        /// if that succeeded, the disabled one. Both updates assign the shared picture field, so it
        /// ends up pointing at the disabled picture.
        /// </summary>
        public GigaTouchGlobal.RetCodes SelectPictureOffset()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.cmbPictureOffset.DataSource != null)
                {
                    //reset to nothing selected
                    this.cmbPictureOffset.ActiveRow = null;

                    for (int i = 0; i < this.cmbPictureOffset.Rows.Count; i++)
                    {
                        if ((int)this.cmbPictureOffset.Rows[i].Cells["PictureOffset"].Value == currentPictureOffset)
                        {
                            this.cmbPictureOffset.ActiveRow = this.cmbPictureOffset.Rows[i];
                            retCode = UpdatePicturePreviews();
                            if (retCode != GigaTouchGlobal.RetCodes.Ok)
                            {
                                break;
                            }
                            retCode = UpdateDisabledPicturePreviews();
                            break;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }

        /// <summary>
        /// Resets display state only. The working lists, offsets and edited flags are kept, so
        /// Clear does not undo edits.
        /// </summary>
        public void Clear()
        {
            this.lblInstructions.Text = "";
            this.lblMessageEditTitle.Text = "";
            this.lblButtonIdValue.Text = "";
            this.cmdText.Text = "";
            this.picTextFlag.Image = Resources.NoPicture;
            this.cmdPicture.Appearance.Image = Resources.NoPicture;
            this.cmdDisabledPicture.Appearance.Image = Resources.NoPicture;

            // Hiding both overlays returns the user to the main panel.
            this.grpMessageEdit.Visible = false;
            this.grpPictureEdit.Visible = false;
        }

        /// <summary>
        /// Runs Clear with initializing raised, so any handler fired while controls are reset
        /// returns early.
        /// </summary>
        public void Close()
        {
            this.initializing = true;
            this.Clear();
            this.initializing = false;
        }

        /// <summary>
        /// Commits the popup's changes to the package in a fixed order. It confirms any overlay
        /// editor still open, releases the preview images and computes the edited flags from
        /// initial versus current values. It then saves messages, picture files and promo offsets,
        /// marking each affected review group as not saved and not sent. If nothing changed,
        /// nothing is written.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // An open message editor is confirmed, not discarded, so text typed in the grid is
                // kept.
                if (this.grpMessageEdit.Visible)
                {
                    //in caso torniamo a "modifica"
                    this.cmdConfirm_Click(this, new EventArgs());
                }

                // Same for an open picture editor: a chosen file is committed before saving.
                if (this.grpPictureEdit.Visible)
                {
                    //in caso torniamo a "modifica"
                    this.cmdConfirmPictureEdit_Click(this, new EventArgs());
                }

                //libero il file riferito alla preview
                this.picPicturePreview.Image = GigaTouch.Properties.Resources.NoPicture;
                // Button thumbnails are reset to NoPicture the same way as the preview.
                this.cmdPicture.Appearance.Image = Resources.NoPicture;
                this.cmdDisabledPicture.Appearance.Image = Resources.NoPicture;

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The only place where the check box state is read into currentEnabled.
                    currentEnabled = this.chkEnabled.Checked;
                    if (initialEnabled != currentEnabled)
                    {
                        enabledEdited = true;
                    }
                    // Moving back to the starting value counts as no change: going from offset 2
                    // to 4 and back to 2 leaves textOffsetEdited false.
                    if (initialTextOffset != currentTextOffset)
                    {
                        textOffsetEdited = true;
                    }
                    if (initialPictureOffset != currentPictureOffset)
                    {
                        pictureOffsetEdited = true;
                    }
                }

                //ora possiamo decisamente salvare se serve
                if (this.enabledEdited || this.textOffsetEdited || this.pictureOffsetEdited)
                {
                    //imposto edited a globals
                    GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.GlobalVariable_BrandCategoriesBatteryPromo);
                }
                // Runs only when at least one message edit was confirmed, and then saves all
                // textNum working messages in one call, not only the edited ones.
                if (this.textes != null && this.atLeastATextEdited)
                {
                    //imposto edited a globals
                    GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.Message);

                    //salvo i messaggi XML
                    GigaTouchGlobal.CurrentPackage.MMI.SaveMessages(this.textes, true);
                    //segno da approvare/trasferire lui
                    GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSaved(false, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.Messages);
                    GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSent(false, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.Messages);
                    //ci devono essere anche brand category edited per poterli fare passare come edited
                    GigaTouchGlobal.CurrentPackage.ReviewPackage.EditedSubPackages.MMI = true;
                }
                // Walks both flag lists by offset. An offset can have its enabled picture, its
                // disabled picture or both saved.
                if (this.atLeastAPictureEdited || this.atLeastADisabledPictureEdited)
                {
                    for (int i = 0; i < this.pictureFileEdited.Count; i++)
                    {
                        if (this.pictureFileEdited[i])
                        {
                            //salvo tutte le immagini editate sul loro file
                            GigaTouchGlobal.CurrentPackage.MMI.SavePicture(this.pictures.Pictures[i]);
                            //provvedo anche al salvataggio contenuti
                            GigaTouchGlobal.CurrentPackage.SetEdited(this.picturesFullNames[i]);
                        }

                        if (this.disabledPictureFileEdited[i])
                        {
                            //salvo tutte le immagini editate sul loro file
                            GigaTouchGlobal.CurrentPackage.MMI.SavePicture(this.disabledPictures.Pictures[i]);
                            //provvedo anche al salvataggio contenuti
                            GigaTouchGlobal.CurrentPackage.SetEdited(this.disabledPicturesFullNames[i]);
                        }
                    }
                }                

                // Offsets and enabled state are pushed into the package only if one of them
                // changed; the text and picture saves above do not depend on this.
                if (this.enabledEdited || this.textOffsetEdited || this.pictureOffsetEdited)
                {
                    //inserisco/propago le info nel package
                    GigaTouchGlobal.CurrentPackage.MMI.UpdateBatteryPromoOffsets(this.batteryPromoIndex, this.currentPictureOffset, this.currentTextOffset, this.currentEnabled, false);
                    //salvo globlas
                    GigaTouchGlobal.CurrentPackage.MMI.SaveGlobalsOnFile(false);
                    //segno globals da approvare/trasferire
                    GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSaved(false, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo);
                    GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSent(false, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo);

                    // The package-wide Edited flag is set only on this path.
                    GigaTouchGlobal.CurrentPackage.Edited = true;
                }
                
            }
            catch (Exception Ex)
            {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }

            return retCode;
        }

        #endregion init and close

        #region eventi

        #region message

        /// <summary>
        /// Opens the message editor for the current text offset. It builds the grid, then disables
        /// the main panel and shows grpMessageEdit on top of it. Through EnablePopupCommand it also
        /// asks the host to disable its Positive and Negative commands while the overlay is open.
        /// </summary>
        private void cmdText_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.initializing)
                {
                    if (this.CreateAndFormatMessagesGrid() == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The overlay title reuses the localized Text caption.
                        this.lblMessageEditTitle.Text = this.lblText.Text;

                        this.grpBack.Enabled = false;
                        this.grpMessageEdit.Visible = true;
                        this.grpPictureEdit.Visible = false;

                        //disabilito bottoni sotto
                        if (this.EnablePopupCommand != null)
                        {
                            this.EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                            this.EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        /// <summary>
        /// Closes the message overlay without touching textes. Anything typed is dropped, because
        /// the grid is rebuilt from the working list the next time it opens.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.initializing)
                {
                    this.grpBack.Enabled = true;
                    this.grpMessageEdit.Visible = false;
                    this.grpPictureEdit.Visible = false;
                }
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        /// <summary>
        /// Copies every grid row into a new text list and replaces the current message's whole
        /// MessageTextList with it. Each listed language then has an entry, empty cells included.
        /// Save calls this directly when the overlay is still open.
        /// </summary>
        private void cmdConfirm_Click(object sender, EventArgs e)
        {
            XmlCommon_Message retMessages = null;
            XmlCommon_MessageText retMessageText = null;

            try
            {
                if (!this.initializing)
                {
                    retMessages = new XmlCommon_Message();
                    retMessages.MessageTextList = new List<XmlCommon_MessageText>();

                    if (this.grdMessages.DataSource != null)
                    {
                        //riporto le modifiche nei messaggi
                        for (int i = 0; i < this.grdMessages.Rows.Count; i++)
                        {
                            retMessageText = new XmlCommon_MessageText();

                            // The language id is read back from the read-only Id column, so each
                            // row maps to the language it was built for.
                            retMessageText.LanguageId = (int)this.grdMessages.Rows[i].Cells[columnName_Id].Value;

                            // Cells cleared by the user, or never filled, hold DBNull; they are
                            // stored as an empty string rather than skipped.
                            if (this.grdMessages.Rows[i].Cells[columnName_Text].Value != DBNull.Value)
                            {
                                retMessageText.Text = (string)this.grdMessages.Rows[i].Cells[columnName_Text].Value;
                            }
                            else
                            {
                                retMessageText.Text = "";
                            }

                            retMessages.MessageTextList.Add(retMessageText);
                        }
                    }

                    // Replaces the list as a whole, so languages that had no entry before now have
                    // one.
                    this.textes.Messages[this.currentTextOffset].MessageTextList = retMessages.MessageTextList;

                    // Order matters: refresh cmdText from the working list, rebuild the combo,
                    // then reselect the same offset in the rebuilt combo.
                    this.UpdateTextPreviews();
                    this.CreateAndFormatTextOffsetList(this.cmbTextOffset);
                    this.SelectTextOffset();

                    this.grpBack.Enabled = true;
                    this.grpMessageEdit.Visible = false;
                    this.grpPictureEdit.Visible = false;

                    // Marks the offset as edited and raises the summary flag that Save checks
                    // before saving messages.
                    this.textValuesEdited[this.currentTextOffset] = true;
                    this.atLeastATextEdited = true;
                }
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        #endregion message

        #region picture

        /// <summary>
        /// Lets the host enable or disable its own Positive and Negative commands; it is raised
        /// with false when an overlay editor opens.
        /// </summary>
        internal event EventHandler<EnablePopupCommandEventArgs> EnablePopupCommand;
        internal virtual void OnEnablePopupCommand(EnablePopupCommandEventArgs e)
        {
            try
            {
                // Copying the delegate to a local first means the null check and the call use the
                // same instance, even if a handler is removed in between.
                EventHandler<EnablePopupCommandEventArgs> handler = this.EnablePopupCommand;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        /// <summary>
        /// Lets the user pick a new image file for the picture being edited and shows it in the
        /// preview, without changing any picture data. Only the current picture's format is
        /// offered. If the new file is larger, the storage must keep at least 100 bytes free unless
        /// the user config allows oversize edits. On machine types with the design-size filter, the
        /// size must be within 20% of the design size. On success the path is kept for
        /// cmdConfirmPictureEdit_Click to commit.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangePicture()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            List<String> explanation = null;
            DialogResult res = DialogResult.None;
            string fullFileName = "";//nome completo
            GigaTouchGlobal.MediaType mT = GigaTouchGlobal.MediaType.None;
            GigaTouchGlobal.MMIDataLocation dataLocation = GigaTouchGlobal.MMIDataLocation.Unknown;
            string fileName = "";
            string extension = "";
            string path = "";//path completo della cartella
            long sizeNew = 0;
            long sizeOld = 0;
            decimal sizeNewKb = 0;
            string retSizeKbUoM = "B";
            bool fileFound = false;
            int width = 0;
            int height = 0;
            ImportExportManager.ImportExportFormat impExp = ImportExportManager.ImportExportFormat.unknown;
            List<ImportExportManager.ImportExportFormat> formatsAccepted = null;

            // Guards against re-entry: all three preview click handlers call here, and
            // initializing stays raised while the file chooser is open.
            if (!this.initializing)
            {
                this.initializing = true;

                try
                {
                    // The chooser opens on the folder and file name of the last imported picture.
                    fullFileName = Program.UserConfig.LastPictureImportPath;
                    //ora ho il nome senza estensione
                    fileName = SystemUtil.GetFileName_noExt(fullFileName);
                    //ora ho solo la cartella
                    path = SystemUtil.GetFolderPath(fullFileName);

                    //get the type from format
                    mT = GigaTouchGlobal.MediaType.Picture;
                    // The accepted formats hold only the format of the picture being replaced.
                    impExp = ImportExportManager.GetFileFormatFromFormatName(picture.Extension);
                    formatsAccepted = new List<ImportExportManager.ImportExportFormat>() { impExp };

                    //faccio scegliere il path in explorer
                    retCode = PopupManager.ShowExplorerPopup(this.ParentForm, LocalizationManager.GetString("ChoosePicture"), path, fileName,
                                                               formatsAccepted, false, out res, out fullFileName, ref mT);

                    // A cancelled chooser ends with OperationCancelled, which the final check
                    // treats as a silent exit.
                    if (res == DialogResult.Cancel)
                    {
                        retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        //ora ho il nome senza estensione
                        fileName = SystemUtil.GetFileName_noExt(fullFileName);
                        //ora ho solo la cartella
                        path = SystemUtil.GetFolderPath(fullFileName);
                        //ora ho l'estensione
                        extension = "." + SystemUtil.GetFileExtension(fullFileName).TrimStart('.');
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Reads the new file's size in bytes (sizeNew) together with a formatted
                        // size; a missing file ends with PictureNotFound.
                        SystemUtil.LoadFileSize(fullFileName, out fileFound, out sizeNew, out sizeNewKb, out retSizeKbUoM);
                        if (!fileFound)
                        {
                            retCode = GigaTouchGlobal.RetCodes.PictureNotFound;
                        }
                    }

                    //leggo le dimensioni
                    SystemUtil.GetPictureSizes(fullFileName, out width, out height);

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        //vado a verificare se il file disponibile richiede ancora lo spazio correr
                        sizeOld = this.picture.BytesOnDisk;
                        dataLocation = this.picture.DataLocation;

                        // The space check applies only when the storage size for the picture's
                        // location is known (above zero) and the new file is larger than the old
                        // one.
                        if (((dataLocation == GigaTouchGlobal.MMIDataLocation.SDCard) && (GigaTouchGlobal.CurrentPackage.SDCardSize > 0)) ||
                            ((dataLocation == GigaTouchGlobal.MMIDataLocation.FlashMemory) && (GigaTouchGlobal.CurrentPackage.FlashSize > 0)))
                        {
                            if (sizeNew > sizeOld)
                            {
                                // Free space after the swap must stay at 100 bytes or more. With
                                // 1000 bytes free, an old file of 500 and a new one of 1450: 1000
                                // + 500 - 1450 = 50, which is below 100, so the check fails.
                                if (((dataLocation == GigaTouchGlobal.MMIDataLocation.SDCard) && ((GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeSD(GigaTouchGlobal.CurrentPackage.SDCardSize) + sizeOld - sizeNew) < 100)) ||
                                    ((dataLocation == GigaTouchGlobal.MMIDataLocation.FlashMemory) && ((GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouchGlobal.CurrentPackage.FlashSize) + sizeOld - sizeNew) < 100)))
                                {
                                    retCode = GigaTouchGlobal.RetCodes.FileTooLarge;
                                    explanation = new List<string>();
                                    explanation.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                                    explanation.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                                    if (dataLocation == GigaTouchGlobal.MMIDataLocation.SDCard)
                                    {
                                        // The message compares the new size with free space plus
                                        // the old file's size, which is the room the new file
                                        // could take.
                                        explanation.Add(LocalizationManager.GetString("NewContentSize") + " " + sizeNew + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeSD(GigaTouchGlobal.CurrentPackage.SDCardSize) + sizeOld).ToString() + " Bytes");
                                    }
                                    if (dataLocation == GigaTouchGlobal.MMIDataLocation.FlashMemory)
                                    {
                                        explanation.Add(LocalizationManager.GetString("NewContentSize") + " " + sizeNew + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouchGlobal.CurrentPackage.FlashSize) + sizeOld).ToString() + " Bytes");
                                    }

                                    PopupManager.ShowMessagePopup(this.ParentForm, "", explanation, true);
                                    // With AllowOversizeEdit set in the user config, the warning
                                    // is shown but the change goes ahead.
                                    if (Program.UserConfig.AllowOversizeEdit)
                                    {
                                        retCode = GigaTouchGlobal.RetCodes.Ok;
                                    }
                                    else
                                    {
                                        // This code makes the final check skip its generic
                                        // message, since the detailed one was just shown.
                                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                                    }
                                } //if (((dataLocation == GigaTouchGlobal.MMIDataLocation.SDCard) && ((GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeSD(GigaTouchGlobal.CurrentPackage.SDCardSize) + sizeOld - sizeNew) < 100)) ||
                            } //if (sizeNew > sizeOld)
                        } //if (((dataLocation == GigaTouchGlobal.MMIDataLocation.SDCard) && (GigaTouchGlobal.CurrentPackage.SDCardSize > 0)) ||
                    } //if (retCode == GigaTouchGlobal.RetCodes.Ok)

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // On machine types that use the design-size filter, the new width and
                        // height are checked against the picture's design size with a 0.2
                        // tolerance, shown to the user as ±20%.
                        if (GTGlobal.VersionManager.MachineTypeUsesDesignSizesFilter(GigaTouchGlobal.CurrentPackage.MMI.MachineType))
                        {
                            //valido solo se il filtro è avviato
                            retCode = GigaTouchGlobal.CheckSizes(picture.DesignWidth, picture.DesignHeight, 0.2f, width, height);
                            if (retCode != GigaTouchGlobal.RetCodes.Ok)
                            {
                                explanation = new List<string>();
                                explanation.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                                explanation.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                                explanation.Add(LocalizationManager.GetString("NewContentDimension") + " " + width + "x" + height + " Pixels / " +
                                              LocalizationManager.GetString("AvailableDimension") + " " + picture.DesignWidth + "x" + picture.DesignHeight +
                                              " Pixels " + LocalizationManager.GetString("Tolerance") + " ±" + (0.2f * 100).ToString() + "%");

                                PopupManager.ShowMessagePopup(this.ParentForm, "", explanation, true);
                                retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            } //if (retCode != GigaTouchGlobal.RetCodes.Ok)
                        } //if (GTGlobal.VersionManager.MachineTypeUsesDesignSizesFilter(...
                    } //if (retCode == GigaTouchGlobal.RetCodes.Ok)

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Stores the chosen path; nothing in the package changes until confirm.
                        editedPictureFullFileName = fullFileName;
                        // The file is read through a stream and copied into a new Bitmap before
                        // the stream is closed. A GDI+ image made from a stream needs that stream
                        // for its whole lifetime, so the copy lets the file be closed while the
                        // preview keeps showing it.
                        FileStream fileStream = new FileStream(editedPictureFullFileName, FileMode.Open, FileAccess.Read);
                        using (Image loaded = Image.FromStream(fileStream))
                        {
                            this.picPicturePreview.Image = new Bitmap(loaded);
                        }
                        fileStream.Close();

                        SystemUtil.GetPictureSizes(editedPictureFullFileName, out width, out height);
                        // A size different from the expected slot size is allowed but marked, with
                        // invalid-colored labels and a BadPictureSize tooltip; a matching size
                        // clears both.
                        if ((width != this.pBoxWidth) || (height != this.pBoxHeight))
                        {
                            this.lblPictureSizeTitle.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
                            this.lblPictureSizeValue.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
                            ultraToolTipManager1.SetUltraToolTip(this.picPictureSize, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Error, "", Infragistics.Win.DefaultableBoolean.True));
                            ultraToolTipManager1.SetUltraToolTip(this.lblPictureSizeTitle, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Error, "", Infragistics.Win.DefaultableBoolean.True));
                            ultraToolTipManager1.SetUltraToolTip(this.lblPictureSizeValue, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Error, "", Infragistics.Win.DefaultableBoolean.True));
                        }
                        else
                        {
                            this.lblPictureSizeTitle.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            this.lblPictureSizeValue.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            ultraToolTipManager1.SetUltraToolTip(this.picPictureSize, null);
                            ultraToolTipManager1.SetUltraToolTip(this.lblPictureSizeTitle, null);
                            ultraToolTipManager1.SetUltraToolTip(this.lblPictureSizeValue, null);
                        }
                        // The label shows the new width x height followed by the localized pixel
                        // unit.
                        this.lblPictureSizeValue.Text = width.ToString() + " x " + height.ToString() + " " + LocalizationManager.GetString("Pixel");
                    }
                }
                catch (Exception Ex)
                {
                    retCode = GigaTouchGlobal.WriteException(Ex);
                }

                // Any other failure, including exceptions turned into codes by WriteException,
                // gets one generic popup. Cancellations and failures already reported get none.
                if ((retCode != GigaTouchGlobal.RetCodes.Ok) &&
                    (retCode != GigaTouchGlobal.RetCodes.OperationCancelled) &&
                    (retCode != GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown))
                {
                    //messaggio di errore
                    explanation = new List<string>();
                    explanation.Add(LocalizationManager.GetString("DatabaseSaveProblems") + "." + Environment.NewLine);
                    explanation.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    explanation.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    if (retCode == GigaTouchGlobal.RetCodes.FileTooLarge)
                    {
                        if (dataLocation == GigaTouchGlobal.MMIDataLocation.SDCard)
                        {
                            explanation.Add(LocalizationManager.GetString("NewContentSize") + " " + sizeNew + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeSD(GigaTouchGlobal.CurrentPackage.SDCardSize) + sizeOld).ToString() + " Bytes");
                        }
                        if (dataLocation == GigaTouchGlobal.MMIDataLocation.FlashMemory)
                        {
                            explanation.Add(LocalizationManager.GetString("NewContentSize") + " " + sizeNew + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouchGlobal.CurrentPackage.FlashSize) + sizeOld).ToString() + " Bytes");
                        }
                    }

                    // The popup's return value replaces retCode for these failures.
                    retCode = PopupManager.ShowMessagePopup(this.ParentForm, LocalizationManager.GetString("cmdName_ImageChange"), explanation, true);
                } //if (retCode != GigaTouchGlobal.RetCodes.Ok)
            }

            // Cleared after the guarded block in every case.
            initializing = false;

            return retCode;
        }

        /// <summary>
        /// The preview box, its panel and the full-size button behind it all start the same file
        /// chooser, so a click anywhere in the preview area works.
        /// </summary>
        private void picPicturePreview_Click(object sender, EventArgs e)
        {
            ChangePicture();
        }

        private void grpPicturePreview_Click(object sender, EventArgs e)
        {
            ChangePicture();
        }

        private void cmdPicturePreview_Click(object sender, EventArgs e)
        {
            ChangePicture();
        }

        /// <summary>
        /// Commits the file picked in ChangePicture to the picture being edited. It marks the slot
        /// edited, copies the chosen file to the picture's unpacked location under the picture's
        /// own name, reloads the picture's thumbnail and sizes, and rebuilds the picture list. With
        /// no new file picked, it behaves like cancel.
        /// </summary>
        private void cmdConfirmPictureEdit_Click(object sender, EventArgs e)
        {
            string fileNameOfPicture = "";//nome con estensione
            XmlCommon_Picture selectedPicture = null;

            try
            {
                if (!this.initializing)
                {
                    // Equal names mean no new file was picked since the editor opened or since the
                    // last cancel, so there is nothing to commit.
                    if (this.editedPictureFullFileName != this.toEditPictureFullFileName)
                    {
                        // The same object as the shared picture field, set by the button that
                        // opened the editor.
                        selectedPicture = this.picture;

                        switch (this.currentPictureInfo)
                        {
                            case BatteryPromotionPictureInfo.Main_nu:
                                this.pictureFileEdited[this.currentPictureOffset] = true;
                                // Images are reset to NoPicture before the copy, so no control
                                // still shows the old image while its file is replaced.
                                this.cmdPicture.Appearance.Image = Resources.NoPicture;
                                this.atLeastAPictureEdited = true;
                                break;
                            case BatteryPromotionPictureInfo.Main_dis:
                                this.disabledPictureFileEdited[this.currentPictureOffset] = true;
                                this.cmdDisabledPicture.Appearance.Image = Resources.NoPicture;
                                this.atLeastADisabledPictureEdited = true;
                                break;
                        }
                        this.picPicturePreview.Image = Resources.NoPicture;

                        //faccio una copia della foto unpacked
                        //la rinomino sia per nome sia per estensione
                        //come quella che ho in preview
                        fileNameOfPicture = SystemUtil.GetFileName_Ext(selectedPicture.Name_noExt) + SystemUtil.GetFileExtension(this.editedPictureFullFileName);
                        // The target name built just above keeps the picture's base name and takes
                        // the chosen file's extension.
                        SystemUtil.CopyFile(selectedPicture.Path_Unpacked, SystemUtil.GetFilePath(this.editedPictureFullFileName), fileNameOfPicture, SystemUtil.GetFileName_Ext(this.editedPictureFullFileName), true);

                        //segnalo operazione
                        selectedPicture.Name_ext = fileNameOfPicture;
                        // The picture now refers to its unpacked file under the new name;
                        // LoadThumb and LoadSizes refresh the thumbnail and dimensions from that
                        // file.
                        selectedPicture.FileLocation = GigaTouchGlobal.MediaLocation.Unpacked;
                        selectedPicture.LoadThumb();
                        selectedPicture.LoadSizes();
                        // Cleared after the commit, so the pending-file state no longer holds this
                        // path.
                        this.editedPictureFullFileName = "";

                        switch (this.currentPictureInfo)
                        {
                            case BatteryPromotionPictureInfo.Main_nu:
                                // The new thumbnail goes on whichever button opened the editor.
                                this.cmdPicture.Appearance.Image = picture.Thumb;
                                break;
                            case BatteryPromotionPictureInfo.Main_dis:
                                this.cmdDisabledPicture.Appearance.Image = picture.Thumb;
                                break;
                        }
                        this.picPicturePreview.Image = Resources.NoPicture;

                        // Rebuilds the list (the edited flags and names are kept, as noted in
                        // CreateAndFormatPictureOffsetList), then reselects the offset, which
                        // reloads both button thumbnails.
                        this.CreateAndFormatPictureOffsetList(this.cmbPictureOffset);
                        this.SelectPictureOffset();
                        
                        this.grpBack.Enabled = true;
                        this.grpMessageEdit.Visible = false;
                        this.grpPictureEdit.Visible = false;
                    }
                    else
                    {
                        // Nothing to commit, so the overlay is closed the same way as cancel.
                        this.cmdCancelPictureEdit_Click(sender, e);
                    }
                }
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        /// <summary>
        /// Drops the picked file by resetting the pending path to the baseline, then closes the
        /// overlay. The picture objects are untouched, because ChangePicture does not modify them.
        /// </summary>
        private void cmdCancelPictureEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.initializing)
                {
                    this.editedPictureFullFileName = this.toEditPictureFullFileName;
                    this.grpBack.Enabled = true;
                    this.grpMessageEdit.Visible = false;
                    this.grpPictureEdit.Visible = false;
                }
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        /// <summary>
        /// Opens the picture editor for the enabled picture at the current offset. It sets the
        /// expected slot size to 326 x 301, records which slot is edited and points the shared
        /// picture field at it. The overlay opens only if the preview was built without error.
        /// </summary>
        private void cmdPicture_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.initializing)
                {
                    // Reset from the constants on each open, because CreateAndFormatPicturePreview
                    // rescales pBoxWidth and pBoxHeight in place.
                    pBoxWidth = BoxSize_Width_nu;
                    pBoxHeight = BoxSize_Height_nu;
                    this.currentPictureInfo = BatteryPromotionPictureInfo.Main_nu;
                    this.picture = this.pictures.Pictures[this.currentPictureOffset];

                    if (this.CreateAndFormatPicturePreview(picture) == GigaTouchGlobal.RetCodes.Ok)
                    {
                        this.lblPictureEditTitle.Text = this.lblPicture.Text;

                        this.grpBack.Enabled = false;
                        this.grpMessageEdit.Visible = false;
                        this.grpPictureEdit.Visible = true;

                        //disabilito bottoni sotto
                        if (this.EnablePopupCommand != null)
                        {
                            this.EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                            this.EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        /// <summary>
        /// Same as cmdPicture_Click but for the disabled picture: the expected size is 326 x 191
        /// and the picture comes from disabledPictures.
        /// </summary>
        private void cmdDisabledPicture_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.initializing)
                {
                    pBoxWidth = BoxSize_Width_dis;
                    pBoxHeight = BoxSize_Height_dis;
                    this.currentPictureInfo = BatteryPromotionPictureInfo.Main_dis;
                    this.picture = this.disabledPictures.Pictures[this.currentPictureOffset];

                    if (this.CreateAndFormatPicturePreview(picture) == GigaTouchGlobal.RetCodes.Ok)
                    {
                        this.lblPictureEditTitle.Text = this.lblDisabledPicture.Text;

                        this.grpBack.Enabled = false;
                        this.grpMessageEdit.Visible = false;
                        this.grpPictureEdit.Visible = true;

                        //disabilito bottoni sotto
                        if (this.EnablePopupCommand != null)
                        {
                            this.EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                            this.EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                GigaTouchGlobal.WriteException(Ex);
            }
        }

        /// <summary>
        /// Sets up the preview for pPicture: size labels, size-mismatch marking, the scaled and
        /// centered preview box, and the image itself. A null picture empties the labels and hides
        /// the box. Returns Ok unless an exception occurs.
        /// </summary>
        private GigaTouchGlobal.RetCodes CreateAndFormatPicturePreview(XmlCommon_Picture pPicture)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            decimal ratio_x = new decimal();
            decimal ratio_y = new decimal();
            decimal ratio = new decimal();

            try
            {
                if (pPicture != null)
                {
                    // The stored picture size is compared with the expected slot size; a
                    // difference is marked but not blocked.
                    if ((pPicture.Width != this.pBoxWidth) || (pPicture.Height != this.pBoxHeight))
                    {
                        this.lblPictureSizeTitle.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
                        this.lblPictureSizeValue.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
                        ultraToolTipManager1.SetUltraToolTip(this.picPictureSize, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Error, "", Infragistics.Win.DefaultableBoolean.True));
                        ultraToolTipManager1.SetUltraToolTip(this.lblPictureSizeTitle, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Error, "", Infragistics.Win.DefaultableBoolean.True));
                        ultraToolTipManager1.SetUltraToolTip(this.lblPictureSizeValue, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Error, "", Infragistics.Win.DefaultableBoolean.True));
                    }
                    else
                    {
                        this.lblPictureSizeTitle.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                        this.lblPictureSizeValue.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                        ultraToolTipManager1.SetUltraToolTip(this.picPictureSize, null);
                        ultraToolTipManager1.SetUltraToolTip(this.lblPictureSizeTitle, null);
                        ultraToolTipManager1.SetUltraToolTip(this.lblPictureSizeValue, null);
                    }
                    this.lblPictureSizeValue.Text = pPicture.Width.ToString() + " x " + pPicture.Height.ToString() + " " + LocalizationManager.GetString("Pixel");
                    // Shows the expected slot size before it is rescaled below.
                    this.lblPictureBoxSizeValue.Text = pBoxWidth.ToString() + " x " + pBoxHeight.ToString() + " " + LocalizationManager.GetString("Pixel");

                    //calcolo con le proporzioni in quale modo voglio visualizzare la foto
                    //se sta già dentro all'esatta size visualizzo la picture container
                    //altrementi faccio uno stretch di quanto non è in più esatta
                    if ((pBoxWidth < this.grpPicturePreview.Width) && (pBoxHeight < this.grpPicturePreview.Height))
                    {
                        //sta già dentro all'esatta size visualizzo la picture container
                        ratio = 1;
                    }
                    else
                    {
                        // Used only when the slot does not fit inside the preview panel; the
                        // smaller of the two ratios is kept.
                        ratio_x = this.grpPicturePreview.Width / pPicture.Width;
                        ratio_y = this.grpPicturePreview.Height / pPicture.Height;
                        if (ratio_x < ratio_y)
                        {
                            ratio = ratio_x;
                        }
                        else
                        {
                            ratio = ratio_y;
                        }
                    }
                    // With a 459 x 437 preview panel, both slots (326 x 301 and 326 x 191) fit, so
                    // ratio is 1 and the box keeps the exact slot size.
                    pBoxWidth = (int)(pBoxWidth * ratio);
                    pBoxHeight = (int)(pBoxHeight * ratio);

                    this.picPicturePreview.Width = this.pBoxWidth;
                    this.picPicturePreview.Height = this.pBoxHeight;
                    // Centers the box using integer halves. For 326 x 301 in 459 x 437: Left = 229
                    // - 163 = 66 and Top = 218 - 150 = 68.
                    this.picPicturePreview.Left = (this.grpPicturePreview.Width / 2) - (this.pBoxWidth / 2);
                    this.picPicturePreview.Top = (this.grpPicturePreview.Height / 2) - (this.pBoxHeight / 2);

                    // The file is read through a stream into a new Bitmap, as in ChangePicture, so
                    // the preview does not hold the file open. A picture whose file is missing
                    // shows NoPicture instead.
                    if (pPicture.FileFoundOnDisk)
                    {
                        FileStream fileStream = new FileStream(pPicture.FullFileName, FileMode.Open, FileAccess.Read);
                        using (Image loaded = Image.FromStream(fileStream))
                        {
                            this.picPicturePreview.Image = new Bitmap(loaded);
                        }
                        fileStream.Close();
                    }
                    else
                    {
                        this.picPicturePreview.Image = Resources.NoPicture;
                    }
                    this.picPicturePreview.Visible = true;
                }
                else
                {
                    // With no picture, the size labels are emptied and the preview box is hidden.
                    this.lblPictureSizeValue.Text = "";
                    this.lblPictureBoxSizeValue.Text = "";
                    this.picPicturePreview.Image = Resources.NoPicture;
                    this.picPicturePreview.Visible = false;
                }
            }
            catch (Exception Ex)
            {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }

            return retCode;
        }

        /// <summary>
        /// controlla se ci sono modifiche alle immagini e nel caso aggiorna le preview
        /// </summary>
        private GigaTouchGlobal.RetCodes UpdatePicturePreviews()
        {
            // Points the shared picture field at the enabled picture of the current offset and
            // puts its thumbnail on cmdPicture. An offset outside the list throws; the exception
            // is logged and returned as a code.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                this.picture = pictures.Pictures[this.currentPictureOffset];
                this.cmdPicture.Appearance.Image = this.picture.Thumb;
            }
            catch (Exception Ex)
            {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }

        /// <summary>
        /// controlla se ci sono modifiche alle immagini e nel caso aggiorna le preview
        /// </summary>
        private GigaTouchGlobal.RetCodes UpdateDisabledPicturePreviews()
        {
            // Same for the disabled picture on cmdDisabledPicture. Both callers run it after
            // UpdatePicturePreviews, so it leaves the shared field on the disabled picture.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                this.picture = disabledPictures.Pictures[this.currentPictureOffset];
                this.cmdDisabledPicture.Appearance.Image = this.picture.Thumb;
            }
            catch (Exception Ex)
            {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }

        private GigaTouchGlobal.RetCodes UpdateTextPreviews()
        {
            // Shows on cmdText the working-list text of the current message, and in picTextFlag
            // the flag of the language GetText used. With no working list yet, both are cleared.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            int languageId = -1;

            try
            {
                if (this.textes != null)
                {
                    // GetText picks the language itself and reports it through languageId, which
                    // then selects the flag.
                    this.cmdText.Text = GigaTouchGlobal.CurrentPackage.GetText(textes.Messages[this.currentTextOffset], out languageId);
                    this.picTextFlag.Image = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(languageId);
                }
                else
                {
                    this.cmdText.Text = "";
                    this.picTextFlag.Image = Resources.NoPicture;
                }
            }
            catch (Exception Ex)
            {
                retCode = GigaTouchGlobal.WriteException(Ex);
            }
            return retCode;
        }

        #endregion picture

        #region selezione offset

        /// <summary>
        /// Follows the user's choice in the text combo; ignored while initializing is raised.
        /// </summary>
        private void cmbTextOffset_ValueChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {
                // With no active row, for example right after SelectTextOffset clears the
                // selection, the previous offset is kept and only the preview is refreshed.
                if (this.cmbTextOffset.ActiveRow != null)
                {
                    this.currentTextOffset = (int)this.cmbTextOffset.ActiveRow.Cells["TextOffset"].Value;
                }

                this.UpdateTextPreviews();
            }
        }

        /// <summary>
        /// Same for the picture combo. Both thumbnails are refreshed because the two picture ranges
        /// share one offset.
        /// </summary>
        private void cmbPictureOffset_ValueChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {
                if (this.cmbPictureOffset.ActiveRow != null)
                {
                    this.currentPictureOffset = (int)this.cmbPictureOffset.ActiveRow.Cells["PictureOffset"].Value;
                }

                this.UpdatePicturePreviews();
                this.UpdateDisabledPicturePreviews();
            }
        }
        #endregion selezione offset

        #endregion eventi
    }
}
