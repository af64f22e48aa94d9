/*
 * Lets a user edit one category button of the current package: whether it is enabled, which text
 * message it uses, which normal/disabled picture pair and which brand picture it shows, each
 * chosen as an offset added to a base id, plus the message texts and picture files behind those
 * offsets. Init must run before anything else: it stores the bases, counts and initial offsets,
 * fills the three offset combos and builds working copies of the messages and pictures that later
 * edits change in place. Combo changes move the current offsets. The text and picture buttons open
 * overlay panels whose confirm handlers write into the working copies and set per-offset edited
 * flags. Save compares current values with the initial ones, writes edited messages, picture files
 * and category offsets into the package and marks it as edited, while the initializing flag makes
 * the event handlers do nothing whenever the code itself is changing controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Microsoft.WindowsAPICodePack.Dialogs;
using Infragistics.Win.UltraWinGrid;

using GigaTouch.Localization;
using GigaTouch.XmlConversion;

using GigaTouch.Properties;

namespace GigaTouch.PopupScreen
{
    public partial class EditCantoCategoryPopup : UserControl
    {
        #region Private

            /// <summary>
            /// Column keys for the combo and grid DataTables. The same strings are passed to
            /// LocalizationManager.GetString for the column header captions and for several labels
            /// in InitTextes, so renaming a key changes both the data binding and the text looked
            /// up for its header and label.
            /// </summary>
            private const string columnName_Id = "Id";
            private const string columnName_Picture = "Picture";
            private const string columnName_Name = "Name";
            private const string columnName_Text = "Text";
            private const string columnName_Value = "Value";

            /// <summary>
            /// Used only as a localization key for the enabled check box caption; no table in this
            /// code has a column with this name.
            /// </summary>
            private const string columnName_Enabled = "Enabled";

            private const string columnName_PictureOffset = "PictureOffset";
            private const string columnName_PictureId = "PictureId";
            private const string columnName_PictureIdDisabled = "PictureIdDisabled";
            private const string columnName_PictureDisabled = "PictureDisabled";

            private const string columnName_Brand = "Brand";
            private const string columnName_BrandOffset = "BrandOffset";
            private const string columnName_BrandId = "BrandId";
           
            private const string columnName_TextOffset = "TextOffset";
            private const string columnName_TextId = "TextId";

            /// <summary>
            /// Expected pixel size of each picture slot: normal picture 326x301, disabled picture
            /// 326x191, brand picture 210x60. The slot click handlers copy one pair into pBoxWidth
            /// and pBoxHeight, which the editor compares with the real image size to colour the
            /// size labels; InitColors also derives the normal picture button's thumbnail size from
            /// the first pair.
            /// </summary>
            private const short BoxSize_Width_nu = 326;
            private const short BoxSize_Height_nu = 301;
            private const short BoxSize_Width_dis = 326;
            private const short BoxSize_Height_dis = 191;
            private const short BoxSize_Width_brand = 210;
            private const short BoxSize_Height_brand = 60;

            /// <summary>
            /// Re-entrancy guard. While it is true, the combo ValueChanged handlers and the click
            /// handlers return without acting, so the ActiveRow and DataSource changes made by
            /// Init, Close and ChangePicture do not feed back into the offsets or open overlays.
            /// ChangePicture sets it to false on exit whatever its value was on entry.
            /// </summary>
            private bool initializing;
            // Picture
            private enum CantoCategoryPictureInfo
            {
                /// <summary>
                /// Identifies which slot the shared picture editor panel is working on. None is the
                /// field's default before any slot button is clicked; in that state the confirm
                /// handler's switches match no case, so no edited flag or button image is set.
                /// </summary>
                None = 0,
                Main_nu = 1,
                Main_dis = 2,
                Brand = 3
            }

            /// <summary>
            /// Set by the three slot click handlers and read by cmdConfirmPictureEdit_Click to pick
            /// the edited list, the button to refresh and the combo to rebuild. The normal and
            /// disabled slots index by currentPictureOffset, the brand slot by currentBrandOffset.
            /// </summary>
            private CantoCategoryPictureInfo currentPictureInfo;
            /// <summary>
            /// Initial and current enabled state. currentEnabled is taken from the check box only
            /// inside Save, and enabledEdited and the three OffsetEdited flags are set only there,
            /// by comparing current with initial values. The flags are set to true and not cleared
            /// in this code, so a second Save on the same instance keeps them.
            /// </summary>
            private bool initialEnabled;
            private bool currentEnabled;
            private bool enabledEdited;
            private bool textOffsetEdited;
            private bool atLeastATextEdited;
            /// <summary>
            /// One flag per text offset, set by cmdConfirm_Click for the offset whose texts were
            /// confirmed. CreateAndFormatTextOffsetList appends textNum false entries on every
            /// call, not only the first, so after a rebuild the list is longer than textNum and
            /// only its first textNum entries are addressed by offset.
            /// </summary>
            private List<bool> textValuesEdited;
            private bool pictureOffsetEdited;
            private bool atLeastAPictureEdited;
            /// <summary>
            /// Per-offset edited flags for the normal and disabled pictures, created together with
            /// the full-name lists on the first picture combo build and grown there to pictureNum
            /// entries. Save walks both with one index up to pictureFileEdited.Count, so the two
            /// lists must stay the same length.
            /// </summary>
            private List<bool> pictureFileEdited;
            private bool atLeastADisabledPictureEdited;
            private List<bool> disabledPictureFileEdited;

            /// <summary>
            /// Brand counterparts: brandOffsetEdited is set in Save, and the per-offset
            /// brandFileEdited list is filled on the first brand combo build and set by the picture
            /// confirm handler when the Brand slot is edited.
            /// </summary>
            private bool brandOffsetEdited;
            private bool atLeastABrandEdited;
            private List<bool> brandFileEdited;

            #region Edit data

            /// <summary>
            /// Working copy of the messages, one per text offset from 0 to textNum - 1, filled on
            /// the first text combo build. The message grid reads, and the text confirm handler
            /// writes, the texts of entry currentTextOffset here, and Save passes the whole set to
            /// SaveMessages when any text was confirmed.
            /// </summary>
            XmlCommon_Messages textes;
            /// <summary>
            /// Working copies of the normal, disabled and brand pictures, built in Init from the
            /// package definitions at base + offset and indexed by offset. The picture confirm
            /// handler updates a copy's file name, location, thumbnail and sizes in place, and Save
            /// passes each flagged copy to SavePicture.
            /// </summary>
            XmlCommon_Pictures pictures;
            XmlCommon_Pictures disabledPictures;
            XmlCommon_Pictures brands;
            /// <summary>
            /// Full file names of the package pictures at each offset, parallel to the working
            /// copies; Save hands the name of each flagged picture to SetEdited. They are read from
            /// the package on the first combo build and not refreshed after a file is replaced.
            /// </summary>
            List<string> picturesFullNames;
            List<string> disabledPicturesFullNames;
            List<string> brandsFullNames;         
            /// <summary>
            /// The picture the editor works on. The slot click handlers point it at the working
            /// copy for the current offset before building the preview, ChangePicture reads its
            /// file name, extension, storage location and design size, and the preview-update
            /// methods reassign it, so after SelectPictureOffset finds a row it refers to the
            /// disabled copy, and after SelectBrandOffset to the brand copy.
            /// </summary>
            XmlCommon_Picture picture;

            /// <summary>
            /// Size the picture box in the editor should have: first set to the slot size by a
            /// click handler, then multiplied by the fit factor in CreateAndFormatPicturePreview.
            /// ChangePicture compares the chosen image with these scaled values, which equal the
            /// slot size whenever the factor is 1.
            /// </summary>
            private int pBoxWidth;
            private int pBoxHeight;
            #endregion

        #endregion

        #region Public

            /// <summary>
            /// Id bases and counts passed to Init; ids are base + offset with offsets from 0 to
            /// count - 1, and the disabled pictures share pictureNum and the picture offset with
            /// the normal ones. Until Init runs they hold -1, so the combo loops add no rows.
            /// </summary>
            private int pictureBase = -1;
            private int disabledPictureBase = -1;
            private int pictureNum = -1;
            private int brandBase = -1;
            private int brandNum = -1;

            private int textBase = -1;
            private int textNum = -1;

            /// <summary>
            /// Initial offsets are kept for Save to detect changes; current offsets start equal to
            /// them and are moved by the combo ValueChanged handlers. The Result properties below
            /// return the current values.
            /// </summary>
            private int initialPictureOffset = -1;
            private int initialBrandOffset = -1;
            private int initialTextOffset = -1;
            private int currentPictureOffset = -1;
            private int currentBrandOffset = -1;
            private int currentTextOffset = -1;

            /// <summary>
            /// Ids at the current offsets: for example pictureBase 100 with currentPictureOffset 2
            /// gives picture id 102, and disabledPictureBase 200 gives disabled id 202 for the same
            /// offset.
            /// </summary>
            private int PictureId { get { return pictureBase + currentPictureOffset; } }
            private int DisabledPictureId { get { return disabledPictureBase + currentPictureOffset; } }
            private int TextId { get { return textBase + currentTextOffset; } }
            private int BrandId { get { return brandBase + currentBrandOffset; } }

            /// <summary>
            /// Read-only results for the host after Save. The EnabledEdited and OffsetEdited flags
            /// are computed by Save, while the per-offset lists are returned as the live List
            /// instances, so a caller that changes them changes this control's state.
            /// </summary>
            public bool EnabledEdited { get { return enabledEdited; } }
            public bool TextOffsetEdited { get { return textOffsetEdited; } }
            public List<bool> TextValuesEdited { get { return textValuesEdited; } }
            public bool PictureOffsetEdited { get { return pictureOffsetEdited; } }
            public List<bool> PictureFileEdited { get { return pictureFileEdited; } }
            public List<bool> DisabledPictureFileEdited { get { return disabledPictureFileEdited; } }
            public bool BrandOffsetEdited { get { return brandOffsetEdited; } }
            public List<bool> BrandFileEdited { get { return brandFileEdited; } }

            // picture
            public int PictureOffsetResult { get { return currentPictureOffset; } }
            public int BrandOffsetResult { get { return currentBrandOffset; } }
            public int TextOffsetResult { get { return currentTextOffset; } }
            // enabled
            public bool EnabledResult { get { return currentEnabled; } }
            // picture
            public bool AtLEastAPictureFileEdited { get { return atLeastAPictureEdited; } }
            /// <summary>
            /// The AtLEast flags are set by the confirm handlers, not by Save, and they are what
            /// Save checks before writing messages and picture files.
            /// </summary>
            public bool AtLEastADisabledPictureFileEdited { get { return atLeastADisabledPictureEdited; } }
            // title
            public bool AtLEastATextValuesEdited { get { return atLeastATextEdited; } }
            // brand
            public bool AtLEastABrandFileEdited { get { return atLeastABrandEdited; } }


            #region Category info

            /// <summary>
            /// categoryIndex is checked in Init against the package's CategoryButtonNum and passed
            /// to UpdateCategoryOffsets in Save; buttonId is only displayed.
            /// </summary>
            private int categoryIndex = -1;
            private int buttonId = -1;

            #endregion

        #endregion

        #region Private pictires

            /// <summary>
            /// Path of the file picked in ChangePicture. The picture confirm handler applies an
            /// edit only when it differs from toEditPictureFullFileName and resets it to empty
            /// after applying; the picture cancel handler resets it too.
            /// </summary>
            private string editedPictureFullFileName = "";
            private string toEditPictureFullFileName = "";

        #endregion

        #region Constructors

            /// <summary>
            /// Builds the designer controls only; Init must be called before use, because the
            /// working copies, lists and combo data are created there and the handlers index into
            /// them.
            /// </summary>
            public EditCantoCategoryPopup()
            {
                InitializeComponent();
            }

        #endregion

        #region Init
            /// <summary>
            /// Stores the ids, counts and initial values and resets the visuals, then, when the
            /// package has an MMI with categories and pCategoryIndex is below CategoryButtonNum,
            /// fills the combos and working copies and selects the initial offsets. Each step runs
            /// only while retCode is still Ok. With CategoryButtonNum 4, index 3 is accepted and
            /// index 4 yields NoRowSelected. The code enables the groups only when everything
            /// returned Ok.
            /// </summary>
            public GigaTouchGlobal.RetCodes Init(int pCategoryIndex, int pButtonId, int pPictureBase, int pDisabledPictureBase, 
                                    int pInitialPictureOffset, int pPictureNum, 
                                    int pBrandBase, int pInitialBrandOffset, int pBrandNum,
                                    int pTextBase, int pInitialTextOffset, int pTextNum,
                                    bool pInitialEnabled)
            {
                GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
                // controlStatus flags

                try
                {
                    // init control
                    initializing = true;

                    // Stored before the combos are built, since the list builders and the
                    // working-copy loops read these fields rather than the parameters.
                    categoryIndex = pCategoryIndex;
                    buttonId = pButtonId;

                    pictureBase = pPictureBase;
                    disabledPictureBase = pDisabledPictureBase;
                    initialPictureOffset = pInitialPictureOffset;
                    // Current offsets start equal to the initial ones, so Save reports no offset
                    // change unless the user picks another row.
                    currentPictureOffset = pInitialPictureOffset;
                    pictureNum = pPictureNum;

                    brandBase = pBrandBase;
                    initialBrandOffset = pInitialBrandOffset;
                    currentBrandOffset = pInitialBrandOffset;
                    brandNum = pBrandNum;

                    textBase = pTextBase;
                    initialTextOffset = pInitialTextOffset;
                    currentTextOffset = pInitialTextOffset;
                    textNum = pTextNum;

                    initialEnabled = pInitialEnabled;
                    // Same for the enabled state; the check box set below is what Save reads back.
                    currentEnabled = pInitialEnabled;

                    // clear text
                    Clear();
                    // init texts (instructions ecc.)
                    InitTextes();
                    // Init colors (panels, labels ecc)
                    InitColors();

                    // retrieve list of tags
                    if (GigaTouchGlobal.CurrentPackage != null)
                    {
                        if (GigaTouchGlobal.CurrentPackage.MMI != null)
                        {
                            if (GigaTouchGlobal.CurrentPackage.MMI.HasCategories)
                            {
                                // Valid category indexes run from 0 to CategoryButtonNum - 1.
                                if (GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonNum > pCategoryIndex)
                                {
                                    lblButtonIdValue.Text = pButtonId.ToString();

                                    // init enabled panel
                                    chkEnabled.Checked = pInitialEnabled;

                                    // Populate text values from TextOffset 
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        // The text combo comes first: its first build fills
                                        // textes, which SelectTextOffset and the text preview
                                        // read.
                                        retCode = CreateAndFormatTextOffsetList(cmbTextOffset);
                                    }
                                    // Select title offset
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        // Finds the row for the initial text offset and fills the
                                        // text button and flag; any ValueChanged event raised
                                        // meanwhile is ignored because initializing is true.
                                        retCode = SelectTextOffset();
                                    }
                                    // Populate title values from TitleOffset 
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        // Builds the picture combo and, on its first call, the
                                        // full-name lists and edited flags for both the normal and
                                        // the disabled pictures.
                                        retCode = CreateAndFormatPictureOffsetList(cmbPictureOffset);
                                        
                                    }
                                    // Populate brand values from BrandOffset 
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        retCode = CreateAndFormatBrandOffsetList(cmbBrandOffset);
                                        
                                    }

                                    // create picture lists
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        // Working copies are built before SelectPictureOffset and
                                        // SelectBrandOffset, because the preview methods they call
                                        // index these lists by offset; a missing list makes the
                                        // preview throw and report through WriteException.
                                        pictures = new XmlCommon_Pictures();
                                        pictures.Pictures = new List<XmlCommon_Picture>();
                                        for (int i = 0; i < pictureNum; i++)
                                        {
                                            // Each copy wraps the package definition at
                                            // pictureBase + i, so the list index equals the
                                            // offset.
                                            pictures.Pictures.Add(new XmlCommon_Picture(GigaTouchGlobal.CurrentPackage.MMI.GetPictureDefinition(pictureBase + i)));
                                        }

                                        disabledPictures = new XmlCommon_Pictures();
                                        disabledPictures.Pictures = new List<XmlCommon_Picture>();
                                        for (int i = 0; i < pictureNum; i++)
                                        {
                                            // Disabled copies use the normal picture count, one
                                            // per normal picture, with ids counted up from
                                            // disabledPictureBase.
                                            disabledPictures.Pictures.Add(new XmlCommon_Picture(GigaTouchGlobal.CurrentPackage.MMI.GetPictureDefinition(disabledPictureBase + i)));
                                        }

                                        brands = new XmlCommon_Pictures();
                                        brands.Pictures = new List<XmlCommon_Picture>();
                                        for (int i = 0; i < brandNum; i++)
                                        {
                                            // Brand copies use their own base and count,
                                            // independent of the picture offset.
                                            brands.Pictures.Add(new XmlCommon_Picture(GigaTouchGlobal.CurrentPackage.MMI.GetPictureDefinition(brandBase + i)));
                                        }
                                    }

                                    // Select Offset
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        retCode = SelectPictureOffset();
                                    }

                                    // Select Offset
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        retCode = SelectBrandOffset();
                                    }
                                }
                                else
                                {
                                    // Reported when the category index is out of range; the same
                                    // code is used below for a missing MMI or a package without
                                    // categories.
                                    retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                                }

                            }
                            else
                            {
                                retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                            }
                        }
                        else
                        {
                            retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                        }
                    }
                    // Final
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        grpBack.Enabled = true;
                        grpText.Enabled = true;
                        grpEnabled.Enabled = true;
                        grpPicture.Enabled = true; 
                    }
                }
                catch (Exception ex)
                {
                    // An exception becomes the result through WriteException; the initializing
                    // flag is still cleared afterwards.
                    retCode = GigaTouchGlobal.WriteException(ex);
                }

                // end
                initializing = false;

                return retCode;
            }
        #endregion
                    
        #region Control default initialization

        /// <summary>
        /// Sets the localized captions. Several labels reuse the column-name constants as keys, so
        /// a label shows the same text as the matching combo header; the text offset label uses the
        /// TextId key.
        /// </summary>
        private void InitTextes()
        {
            // Title
            lblInstructions.Text = GigaTouch.Localization.LocalizationManager.GetString("PromotionEditorInstructions");
            lblButtonIdTitle.Text = LocalizationManager.GetString("ButtonId");
            chkEnabled.Text = LocalizationManager.GetString(columnName_Enabled);
          
            lblTextOffset.Text = LocalizationManager.GetString(columnName_TextId);
            lblText.Text = LocalizationManager.GetString(columnName_Text);
           
            lblPictureOffset.Text = LocalizationManager.GetString(columnName_PictureOffset);
            lblPicture.Text = LocalizationManager.GetString(columnName_Picture);

            lblDisabledPicture.Text = LocalizationManager.GetString(columnName_PictureDisabled);

            lblBrandOffset.Text = LocalizationManager.GetString(columnName_BrandOffset);
            lblBrand.Text = LocalizationManager.GetString(columnName_Brand);

            lblPictureEditInstructions.Text = LocalizationManager.GetString("PictureEditInstructions");
            lblPictureSizeTitle.Text = LocalizationManager.GetString("PictureSize");
            lblPictureBoxSizeTitle.Text = LocalizationManager.GetString("PictureBoxSize");

            // buttons
            cmdConfirm.Text = LocalizationManager.GetString("cmdName_Ok");
            cmdCancel.Text = LocalizationManager.GetString("cmdName_Cancel");
            cmdConfirmPictureEdit.Text = LocalizationManager.GetString("cmdName_Ok");
            cmdCancelPictureEdit.Text = LocalizationManager.GetString("cmdName_Cancel");            
        }

        /// <summary>
        /// Applies the shared theme colours and the standard label, check box, button and
        /// picture-box styles; an exception is logged and ends the method, with nothing returned to
        /// Init.
        /// </summary>
        private void InitColors()
        {
            try
            {
                // Standard
                grpBack.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;

                // Message
                grpMessageEdit.Appearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                grpMessageEdit.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                grpMessageEdit.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
                grpMessageEdit.BorderStyle = Infragistics.Win.UIElementBorderStyle.RoundedRaised;

                grpPictureEdit.Appearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                grpPictureEdit.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                grpPictureEdit.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
                grpPictureEdit.BorderStyle = Infragistics.Win.UIElementBorderStyle.RoundedRaised;

                grpPicturePreview.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                grpPicturePreview.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                grpPicturePreview.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
                grpPicturePreview.BorderStyle = Infragistics.Win.UIElementBorderStyle.RoundedRaised;
                               
                // ----   Controls
                // Labels
                GigaTouchGlobal.StandardizeTitleLabel(ref lblInstructions);
                GigaTouchGlobal.StandardizeTitleLabel(ref lblMessageEditTitle);
                GigaTouchGlobal.StandardizeTitleLabel(ref lblPictureEditTitle);
                GigaTouchGlobal.StandardizeLabel(ref lblPictureEditInstructions);
                lblPictureEditInstructions.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;

                GigaTouchGlobal.StandardizeLabel(ref lblButtonIdTitle);
                GigaTouchGlobal.StandardizeLabel(ref lblButtonIdValue);
                lblButtonIdValue.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;

                GigaTouchGlobal.StandardizeCheckBox(ref chkEnabled, ContentAlignment.MiddleRight);

                GigaTouchGlobal.StandardizeLabel(ref lblTextOffset);
                GigaTouchGlobal.StandardizeLabel(ref lblText);

                GigaTouchGlobal.StandardizeLabel(ref lblPictureOffset);
                GigaTouchGlobal.StandardizeLabel(ref lblPicture);

                GigaTouchGlobal.StandardizeLabel(ref lblDisabledPicture);

                GigaTouchGlobal.StandardizeLabel(ref lblBrandOffset);
                GigaTouchGlobal.StandardizeLabel(ref lblBrand);

                //Combo
                GigaTouchGlobal.StandardizeButton(ref cmdText, GigaTouchGlobal.StandardButtonType.TextOnly);
                GigaTouchGlobal.StandardizePictureBox(ref picTextFlag);

                GigaTouchGlobal.StandardizeButton(ref cmdPicture, GigaTouchGlobal.StandardButtonType.ImageOnly);
                // Thumbnail size derived from the normal slot: 326 / 2.5 = 130.4 and 301 / 2.5 =
                // 120.4, truncated by the int casts to 130x120.
                cmdPicture.ImageSize = new Size((int)(BoxSize_Width_nu / 2.5), (int)(BoxSize_Height_nu / 2.5)); 

                GigaTouchGlobal.StandardizeButton(ref cmdDisabledPicture, GigaTouchGlobal.StandardButtonType.ImageOnly);
                // The disabled and brand buttons use fixed thumbnail sizes rather than values
                // derived from their slot sizes.
                cmdDisabledPicture.ImageSize = new Size(154, 90); 

                GigaTouchGlobal.StandardizeButton(ref cmdBrand, GigaTouchGlobal.StandardButtonType.ImageOnly);
                cmdBrand.ImageSize = new Size(315, 90); 

                //Picture edit
                GigaTouchGlobal.StandardizePictureBox(ref picPicturePreview);
                // The preview stretches the image to the box's size; CreateAndFormatPicturePreview
                // sets that size from the slot size, so the preview shows the picture as it would
                // fill the slot.
                picPicturePreview.MaintainAspectRatio = false;
                picPicturePreview.ScaleImage = Infragistics.Win.ScaleImage.Always;

                GigaTouchGlobal.StandardizeButton(ref cmdCancel, GigaTouchGlobal.StandardButtonType.InLine_ImageOnLeft);
                GigaTouchGlobal.StandardizeButton(ref cmdConfirm, GigaTouchGlobal.StandardButtonType.InLine_ImageOnRight);
                GigaTouchGlobal.StandardizeButton(ref cmdCancelPictureEdit, GigaTouchGlobal.StandardButtonType.InLine_ImageOnLeft);
                GigaTouchGlobal.StandardizeButton(ref cmdConfirmPictureEdit, GigaTouchGlobal.StandardButtonType.InLine_ImageOnRight);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

        }

        #endregion

        #region Combos population
        /// <summary>
        /// Builds a table with one row per text offset holding the offset, the message id textBase
        /// + offset and that message's text from the package's GetText, binds it to pCombo, then
        /// locks, translates, hides and sizes the columns. With textBase 500 and textNum 3 the rows
        /// are (0, 500), (1, 501), (2, 502). The text column reads the package message for each id,
        /// not the working copy in textes.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateAndFormatTextOffsetList(UltraCombo pCombo)
        {
            // Init
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DataRow row = null;
            List<DataColumn> columns = null;
            DataTable table = new DataTable();

            int textId = -1;
            XmlCommon_Message textCur = null;

            bool firstLoad = false;

            // Check inputs
            try
            {
                // HARD - Titles default values
                if (textes == null)
                {
                    // First call only: textes is created here and filled in the loop below, so
                    // later rebuilds keep the edited working copy instead of replacing it with
                    // package data.
                    firstLoad = true;
                    textes = new XmlCommon_Messages();
                }

                // Import columns in datasource
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    columns = new List<DataColumn>();
                    columns.Add(new DataColumn(EditCantoCategoryPopup.columnName_TextOffset, typeof(int)));
                    columns.Add(new DataColumn(EditCantoCategoryPopup.columnName_TextId, typeof(int)));
                    columns.Add(new DataColumn(EditCantoCategoryPopup.columnName_Text, typeof(string)));
                    table.Columns.AddRange(columns.ToArray());
                    columns = null;
                }

                // READY! Import values row by rose
                for (int i = 0; i < this.textNum; i++)
                {
                    textId = this.textBase + i;
                    row = table.NewRow();
                    row[EditCantoCategoryPopup.columnName_TextOffset] = i;
                    row[EditCantoCategoryPopup.columnName_TextId] = textId;
                    
                    // The message comes from the package by id; on the first load it is also
                    // wrapped into the working copy below.
                    textCur = GigaTouchGlobal.CurrentPackage.MMI.GetMessage(textId);
                    row[EditCantoCategoryPopup.columnName_Text] = GigaTouchGlobal.CurrentPackage.GetText(textCur);

                    table.Rows.Add(row);

                    // EXTRA - HARD - SoftKeyTitles
                    if (firstLoad)
                    {
                       textes.Messages.Add(new XmlCommon_Message(textCur));
                    }

                    // EXTRA - HARD - SoftKeyEdited - Set off when creating table
                    if (textValuesEdited == null)
                    {
                        textValuesEdited = new List<bool>();
                    }
                    // Appended on every call, including rebuilds after a confirmed edit, while
                    // textes is filled on the first call only.
                    textValuesEdited.Add(false);
                }

                // Connect it to the combo
                pCombo.DataSource = null;
                // Clearing the data source first makes the combo drop the old table before binding
                // the new one, which matters on rebuilds after an edit.
                pCombo.DataSource = table;
                pCombo.DataBind();
                // The standardization result becomes the return code, but the column settings
                // below run whatever it returns.
                retCode = GigaTouchGlobal.StandardizeCombo(ref pCombo, false, false);

                // Lock columns
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_TextOffset].CellActivation = Activation.NoEdit;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_TextId].CellActivation = Activation.NoEdit;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Text].CellActivation = Activation.NoEdit;

                // move columns (and translate)
                for (int g = 0; g < pCombo.DisplayLayout.Bands.Count; g++)
                {
                    // Each header caption is the localized string for its column key.
                    for (int c = 0; c < pCombo.DisplayLayout.Bands[g].Columns.Count; c++)
                    {
                        pCombo.DisplayLayout.Bands[g].Columns[c].Header.Caption = LocalizationManager.GetString(pCombo.DisplayLayout.Bands[g].Columns[c].Key);
                    }
                }

                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_TextOffset].Hidden = false;
                // The id column stays in the table but is hidden with width 0, so the drop-down
                // shows the offset and the text.
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_TextId].Hidden = true;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Text].Hidden = false;

                // Set sizes
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_TextOffset].Width = 80;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_TextId].Width = 0;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Text].Width = 220;

            }
            catch (Exception ex)
            {
                // Exceptions are logged without changing retCode, so the return value reflects
                // only StandardizeCombo's result or the starting Ok.
                GigaTouchGlobal.WriteException(ex);
            }

            // end
            return retCode;
        }

        /// <summary>
        /// Same pattern as the text list, with one row per picture offset holding the normal id and
        /// thumbnail and the disabled id and thumbnail side by side. With pictureBase 100,
        /// disabledPictureBase 200 and offset 2, the row holds ids 102 and 202. Thumbnails come
        /// from the package's GetPictureThumb for each id.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateAndFormatPictureOffsetList(UltraCombo pCombo)
        {
            // Init
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DataRow row = null;
            List<DataColumn> columns = null;
            DataTable table = new DataTable();
            
            int pictureId = -1;
            int disabledPictureId = -1;

            bool firstLoad = false;

            // Check inputs
            try
            {
                // HARD - Titles default values
                if (picturesFullNames == null)
                {
                    // All four per-picture lists are created together, keyed on picturesFullNames
                    // being null, so they are filled once and keep their edited flags across
                    // rebuilds.
                    firstLoad = true;
                    picturesFullNames = new List<string>();
                    disabledPicturesFullNames = new List<string>();
                    pictureFileEdited = new List<bool>();
                    disabledPictureFileEdited = new  List<bool>();
                }

                // Import columns in datasource
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    columns = new List<DataColumn>();

                    columns.Add(new DataColumn(EditCantoCategoryPopup.columnName_PictureOffset, typeof(int)));
                    columns.Add(new DataColumn(EditCantoCategoryPopup.columnName_PictureId, typeof(int)));
                    columns.Add(new DataColumn(EditCantoCategoryPopup.columnName_Picture, typeof(Image)));

                    columns.Add(new DataColumn(EditCantoCategoryPopup.columnName_PictureIdDisabled, typeof(int)));
                    columns.Add(new DataColumn(EditCantoCategoryPopup.columnName_PictureDisabled, typeof(Image)));

                    table.Columns.AddRange(columns.ToArray());
                    columns = null;
                }

                // READY! Import values row by rose
                for (int i = 0; i < this.pictureNum; i++)
                {
                    pictureId = this.pictureBase + i;
                    disabledPictureId = this.disabledPictureBase + i;

                    row = table.NewRow();
                    row[EditCantoCategoryPopup.columnName_PictureOffset] = i;
                    row[EditCantoCategoryPopup.columnName_PictureId] = pictureId;
                    row[EditCantoCategoryPopup.columnName_Picture] = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(pictureId);

                    row[EditCantoCategoryPopup.columnName_PictureIdDisabled] = disabledPictureId;
                    row[EditCantoCategoryPopup.columnName_PictureDisabled] = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(disabledPictureId);

                    table.Rows.Add(row);

                    // EXTRA - HARD - SoftKeyTitles
                    if (firstLoad)
                    {
                        // First load only: flags start false and the package full names are
                        // recorded for Save.
                        pictureFileEdited.Add(false);
                        disabledPictureFileEdited.Add(false);
                        picturesFullNames.Add(GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(pictureId));
                        disabledPicturesFullNames.Add(GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(disabledPictureId));
                    }
                }

                // Connect it to the combo
                pCombo.DataSource = null;
                pCombo.DataSource = table;
                pCombo.DataBind();
                retCode = GigaTouchGlobal.StandardizeCombo(ref pCombo, false, false);

                // Lock columns
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_PictureOffset].CellActivation = Activation.NoEdit;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_PictureId].CellActivation = Activation.NoEdit;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Picture].CellActivation = Activation.NoEdit;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_PictureIdDisabled].CellActivation = Activation.NoEdit;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_PictureDisabled].CellActivation = Activation.NoEdit;

                // move columns (and translate)
                for (int g = 0; g < pCombo.DisplayLayout.Bands.Count; g++)
                {
                    for (int c = 0; c < pCombo.DisplayLayout.Bands[g].Columns.Count; c++)
                    {
                        pCombo.DisplayLayout.Bands[g].Columns[c].Header.Caption = LocalizationManager.GetString(pCombo.DisplayLayout.Bands[g].Columns[c].Key);
                    }
                }

                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_PictureOffset].Hidden = false;
                // Both id columns are hidden with width 0; the offset and the two thumbnail
                // columns are shown.
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_PictureId].Hidden = true;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Picture].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_PictureIdDisabled].Hidden = true;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_PictureDisabled].Hidden = false;

                // Set sizes
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_PictureOffset].Width = 80;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_PictureId].Width = 0;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Picture].Width = 110;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_PictureIdDisabled].Width = 0;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_PictureDisabled].Width = 110;

            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // end
            return retCode;
        }

        /// <summary>
        /// Brand version of the list builder: one row per brand offset with the id brandBase +
        /// offset and its thumbnail; the name list and edited flags are created on the first call,
        /// keyed on brandsFullNames being null.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateAndFormatBrandOffsetList(UltraCombo pCombo)
        {
            // Init
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DataRow row = null;
            List<DataColumn> columns = null;
            DataTable table = new DataTable();

            int brandId = -1;

            bool firstLoad = false;

            // Check inputs
            try
            {
                // HARD - Titles default values
                if (brandsFullNames == null)
                {
                    firstLoad = true;
                    brandsFullNames = new List<string>();
                    brandFileEdited = new List<bool>();
                }

                // Import columns in datasource
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    columns = new List<DataColumn>();

                    columns.Add(new DataColumn(EditCantoCategoryPopup.columnName_BrandOffset, typeof(int)));
                    columns.Add(new DataColumn(EditCantoCategoryPopup.columnName_BrandId, typeof(int)));
                    columns.Add(new DataColumn(EditCantoCategoryPopup.columnName_Brand, typeof(Image)));
                    
                    table.Columns.AddRange(columns.ToArray());
                    columns = null;
                }

                for (int i = 0; i < this.brandNum; i++)
                {
                    brandId = this.brandBase + i;

                    row = table.NewRow();
                    row[EditCantoCategoryPopup.columnName_BrandOffset] = i;
                    row[EditCantoCategoryPopup.columnName_BrandId] = brandId;
                    row[EditCantoCategoryPopup.columnName_Brand] = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb(brandId);
                    table.Rows.Add(row);

                    // EXTRA - HARD - SoftKeyTitles
                    if (firstLoad)
                    {
                        // Flags start false; the full name is recorded for SetEdited in Save.
                        brandFileEdited.Add(false);
                        brandsFullNames.Add(GigaTouchGlobal.CurrentPackage.MMI.GetPictureFullName(brandId));
                    }
                }

                // Connect it to the combo
                pCombo.DataSource = null;
                pCombo.DataSource = table;
                pCombo.DataBind();
                retCode = GigaTouchGlobal.StandardizeCombo(ref pCombo, false, false);

                // Lock columns
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_BrandOffset].CellActivation = Activation.NoEdit;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_BrandId].CellActivation = Activation.NoEdit;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Brand].CellActivation = Activation.NoEdit;

                // move columns (and translate)
                for (int g = 0; g < pCombo.DisplayLayout.Bands.Count; g++)
                {
                    for (int c = 0; c < pCombo.DisplayLayout.Bands[g].Columns.Count; c++)
                    {
                        pCombo.DisplayLayout.Bands[g].Columns[c].Header.Caption = LocalizationManager.GetString(pCombo.DisplayLayout.Bands[g].Columns[c].Key);
                    }
                }

                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_BrandOffset].Hidden = false;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_BrandId].Hidden = true;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Brand].Hidden = false;

                // Set sizes
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_BrandOffset].Width = 80;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_BrandId].Width = 0;
                pCombo.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Brand].Width = 110;

            }
            catch (Exception ex)
            {
                // As in the other builders, exceptions are logged without changing retCode.
                GigaTouchGlobal.WriteException(ex);
            }

            // end
            return retCode;
        }

        #endregion

        #region Grid population

        /// <summary>
        /// Fills the message editor grid: one row per package language with its id, flag image,
        /// name and an empty text, then copies in the text of each language found in the working
        /// message at currentTextOffset. If the languages are 1, 2 and 3 and the message has texts
        /// for 1 and 3, row 2 keeps an empty text. Only the Text column is editable. textes must be
        /// filled and currentTextOffset in range, otherwise the indexer throws; the exception is
        /// logged and retCode stays as it was.
        /// </summary>
        public GigaTouchGlobal.RetCodes CreateAndFormatMessagesGrid()
        {
            // Init
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DataRow row = null;
            List<DataColumn> columns = null;
            DataTable table = new DataTable();

            // Check inputs
            try
            {
                // Import columns in datasource
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    columns = new List<DataColumn>();
                    columns.Add(new DataColumn(EditCantoCategoryPopup.columnName_Id, typeof(int)));
                    columns.Add(new DataColumn(EditCantoCategoryPopup.columnName_Picture, typeof(Image)));
                    columns.Add(new DataColumn(EditCantoCategoryPopup.columnName_Name, typeof(string)));
                    columns.Add(new DataColumn(EditCantoCategoryPopup.columnName_Text, typeof(string)));

                    table.Columns.AddRange(columns.ToArray());
                    columns = null;
                }

                // A null entry leaves the table with its columns but no rows.
                if (textes.Messages[currentTextOffset] != null)
                {

                    // Import all languages
                    // - Only those markesd as used (in definition or as texts) will be shown a serched in info.xml file
                    // - Import and populate text languages                
                    for (int i = 0; i < GigaTouchGlobal.CurrentPackage.Languages.Languages.Count; i++)
                    {
                        row = table.NewRow();
                        row[EditCantoCategoryPopup.columnName_Id] = GigaTouchGlobal.CurrentPackage.Languages.Languages[i].Id;
                        row[EditCantoCategoryPopup.columnName_Picture] = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(GigaTouchGlobal.CurrentPackage.Languages.Languages[i].Id); ;
                        row[EditCantoCategoryPopup.columnName_Name] = GigaTouchGlobal.CurrentPackage.GetLanguageName(GigaTouchGlobal.CurrentPackage.Languages.Languages[i].Id);
                        row[EditCantoCategoryPopup.columnName_Text] = "";
                        table.Rows.Add(row);
                    }

                    // Scan database and write text values
                    foreach (DataRow dbRow in table.Rows)
                    {
                        // For each language row, the first text with a matching LanguageId
                        // supplies the value, read through GetText for that message and language
                        // rather than from text.Text.
                        foreach (XmlCommon_MessageText text in textes.Messages[currentTextOffset].MessageTextList)
                        {
                            if ((int)dbRow[EditCantoCategoryPopup.columnName_Id] == text.LanguageId)
                            {
                                dbRow[EditCantoCategoryPopup.columnName_Text] = GigaTouchGlobal.CurrentPackage.GetText(textes.Messages[currentTextOffset], text.LanguageId);
                                break;
                            }
                        }
                    }
                }

                // Connect it to the combo
                grdMessages.DataSource = null;
                grdMessages.DataSource = table;
                grdMessages.DataBind();
                retCode = GigaTouchGlobal.StandardizeGrid(ref grdMessages, true, false);

                // Lock columns
                grdMessages.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Id].CellActivation = Activation.NoEdit;
                grdMessages.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Picture].CellActivation = Activation.NoEdit;
                grdMessages.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Name].CellActivation = Activation.NoEdit;

                // Text is the only column the user can edit; its cells get the two background
                // colours that set them apart from the locked columns.
                grdMessages.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Text].CellActivation = Activation.AllowEdit;
                grdMessages.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Text].CellAppearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
                grdMessages.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Text].CellAppearance.BackColor2 = GigaTouchGlobal.colorBack1_Standard_Available;

                // move columns (and translate)
                for (int g = 0; g < grdMessages.DisplayLayout.Bands.Count; g++)
                {
                    for (int c = 0; c < grdMessages.DisplayLayout.Bands[g].Columns.Count; c++)
                    {
                        grdMessages.DisplayLayout.Bands[g].Columns[c].Header.Caption = LocalizationManager.GetString(grdMessages.DisplayLayout.Bands[g].Columns[c].Key);
                    }
                }

                grdMessages.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Id].Hidden = false;
                grdMessages.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Picture].Hidden = false;
                grdMessages.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Name].Hidden = false;
                grdMessages.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Text].Hidden = false;

                // Set sizes
                grdMessages.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Id].Width = 80;
                grdMessages.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Picture].Width = 80;
                grdMessages.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Name].Width = 120;
                grdMessages.DisplayLayout.Bands[0].Columns[EditCantoCategoryPopup.columnName_Text].Width = 300;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // end
            return retCode;
        }
        #endregion

        #region Select Value

        /// <summary>
        /// Clears the active row, then activates the row whose offset equals currentTextOffset and
        /// refreshes the text preview. If no row matches, for example while the offset is still -1,
        /// the combo is left with no active row and the preview is not refreshed. The ValueChanged
        /// handler reads the offset only when ActiveRow is not null, so clearing it does not change
        /// currentTextOffset.
        /// </summary>
        public GigaTouchGlobal.RetCodes SelectTextOffset()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // make sure there are something
                if (cmbTextOffset.DataSource != null)
                {
                    // clear combo
                    cmbTextOffset.ActiveRow = null;

                    for (int i = 0; i < cmbTextOffset.Rows.Count; i++)
                    {
                        // The cell holds the int that the list builder put into the offset column.
                        if ((int)cmbTextOffset.Rows[i].Cells[EditCantoCategoryPopup.columnName_TextOffset].Value == currentTextOffset)
                        {
                            cmbTextOffset.ActiveRow = cmbTextOffset.Rows[i];

                            // Update preview
                            retCode = UpdateTextPreviews();
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // end
            return retCode;
        }

        /// <summary>
        /// Same lookup for the picture offset; on a match it refreshes the normal preview and then,
        /// if that returned Ok, the disabled preview, so the picture field ends up on the disabled
        /// working copy.
        /// </summary>
        public GigaTouchGlobal.RetCodes SelectPictureOffset()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // make sure there are something
                if (cmbPictureOffset.DataSource != null)
                {
                    // clear combo
                    cmbPictureOffset.ActiveRow = null;

                    for (int i = 0; i < cmbPictureOffset.Rows.Count; i++)
                    {
                        if ((int)cmbPictureOffset.Rows[i].Cells[EditCantoCategoryPopup.columnName_PictureOffset].Value == currentPictureOffset)
                        {
                            cmbPictureOffset.ActiveRow = cmbPictureOffset.Rows[i];

                            // Update preview
                            retCode = UpdatePicturePreviews();

                            // Update preview
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                retCode = UpdateDisabledPicturePreviews();
                            }

                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // end
            return retCode;
        }

        /// <summary>
        /// Brand version of the lookup, matching currentBrandOffset and refreshing only the brand
        /// preview.
        /// </summary>
        public GigaTouchGlobal.RetCodes SelectBrandOffset()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // make sure there are something
                if (cmbBrandOffset.DataSource != null)
                {
                    // clear combo
                    cmbBrandOffset.ActiveRow = null;

                    for (int i = 0; i < cmbBrandOffset.Rows.Count; i++)
                    {
                        if ((int)cmbBrandOffset.Rows[i].Cells[EditCantoCategoryPopup.columnName_BrandOffset].Value == currentBrandOffset)
                        {
                            cmbBrandOffset.ActiveRow = cmbBrandOffset.Rows[i];

                            // Update preview
                            retCode = UpdateBrandPreviews();
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            // end
            return retCode;
        }

        #endregion

        #region OtherMethods

        /// <summary>
        /// Resets the visible texts and images to placeholders and hides both overlay panels; no
        /// offset, flag or working copy is changed.
        /// </summary>
        public void Clear()
        {
            // text
            lblInstructions.Text = "";
            lblMessageEditTitle.Text = "";

            lblButtonIdValue.Text = "";

            cmdText.Text = "";
            picTextFlag.Image = Resources.NoPicture;

            cmdPicture.Appearance.Image = Resources.NoPicture;
            cmdDisabledPicture.Appearance.Image = Resources.NoPicture;
            cmdBrand.Appearance.Image = Resources.NoPicture;
           
            // controls
            grpMessageEdit.Visible = false;
            grpPictureEdit.Visible = false;
        }

        /// <summary>
        /// Clears the visuals with initializing set, so control changes made by Clear do not reach
        /// the handlers.
        /// </summary>
        public void Close()
        {
            // init control
            initializing = true;

            // text
            Clear();

            initializing = false;
        }

        /// <summary>
        /// Applies the session to the package in a fixed order: force-confirms any open overlay so
        /// its pending edit lands in the working copies, resets the images, computes the edited
        /// flags from initial versus current values, saves confirmed messages, then flagged picture
        /// and brand files, and finally, if any category field changed, writes the offsets and
        /// enabled state through UpdateCategoryOffsets and SaveGlobalsOnFile. Moving the picture
        /// offset from 1 to 3 sets pictureOffsetEdited and passes 3 as the picture offset.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save()
        {
            // init
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // Force edit close
                if (grpMessageEdit.Visible)
                {
                    // Calling the confirm handler directly applies the grid as shown, and that
                    // handler marks the current text offset as edited whether or not a cell was
                    // changed.
                    cmdConfirm_Click(this, new EventArgs());
                }

                // Force edit close
                if (grpPictureEdit.Visible)
                {
                    // The picture confirm handler applies only when a different file was chosen;
                    // otherwise it behaves like cancel.
                    cmdConfirmPictureEdit_Click(this, new EventArgs());
                }

                // unload picture in cmb
                picPicturePreview.Image = Resources.NoPicture;
                cmdPicture.Appearance.Image = Resources.NoPicture;
                cmdDisabledPicture.Appearance.Image = Resources.NoPicture;
                cmdBrand.Appearance.Image = Resources.NoPicture;

                // Check edit on buttons
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The check box is read here and nowhere else in this code, so toggling it
                    // between Init and Save matters only through this line.
                    currentEnabled = chkEnabled.Checked;
                    if (initialEnabled != currentEnabled)
                    {
                        enabledEdited = true;
                    }
                    if (initialTextOffset != currentTextOffset)
                    {
                        textOffsetEdited = true;
                    }
                    if (initialPictureOffset != currentPictureOffset)
                    {
                        pictureOffsetEdited = true;
                    }
                    if (initialBrandOffset != currentBrandOffset)
                    {
                        brandOffsetEdited = true;
                    }
                }

                // Set package as edited
                if (enabledEdited || textOffsetEdited || pictureOffsetEdited || brandOffsetEdited)
                {
                    // Any change to the category fields marks this content type as edited before
                    // the files are written below.
                    GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.GlobalVariable_BrandCategoriesBatteryPromo);
                }

                // Check edit on soft-key titles
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (textes != null)
                    {
                        // Only if something is edited!
                        // User can close this popup without making changes
                        if (atLeastATextEdited)
                        {
                            // set package edited (message files)
                            GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.Message);
                            // The whole working set is written, not only the edited offsets; the
                            // review package is then marked unsaved and unsent for messages and
                            // the MMI sub-package as edited.
                            GigaTouchGlobal.CurrentPackage.MMI.SaveMessages(textes, true);
                            GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSaved(false, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.Messages);
                            GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSent(false, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.Messages);
                            GigaTouchGlobal.CurrentPackage.ReviewPackage.EditedSubPackages.MMI = true;
                        }
                    }
                }

                // Check edit on pictures
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Both flag lists were filled together on the first picture combo build, so
                    // one index walks them; each flagged working copy is saved and its package
                    // full name marked as edited.
                    if (atLeastAPictureEdited || atLeastADisabledPictureEdited)
                    {
                        // Only if something is edited!
                        // User can close this popup without making changes
                        for (int i = 0; i < pictureFileEdited.Count; i++)
                        {
                            // make sure it is an edit
                            if (pictureFileEdited[i])
                            {
                                // save picture 
                                GigaTouchGlobal.CurrentPackage.MMI.SavePicture(pictures.Pictures[i]);
                                // set package edited (picture file(s))
                                GigaTouchGlobal.CurrentPackage.SetEdited(picturesFullNames[i]);
                            }
                            // The disabled picture at the same offset is checked independently of
                            // the normal one.
                            if (disabledPictureFileEdited[i])
                            {
                                // save picture 
                                GigaTouchGlobal.CurrentPackage.MMI.SavePicture(disabledPictures.Pictures[i]);
                                // set package edited (picture file(s))
                                GigaTouchGlobal.CurrentPackage.SetEdited(disabledPicturesFullNames[i]);
                            }
                        }
                    }
                }

                // Check edit on pictures
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Only if something is edited!
                    // User can close this popup without making changes
                    if (atLeastABrandEdited)
                    {
                        // Same for brands, using the brand list's own length.
                        for (int i = 0; i < brandFileEdited.Count; i++)
                        {
                        
                            // make sure it is an edit
                            if (brandFileEdited[i])
                            {
                                // save picture 
                                GigaTouchGlobal.CurrentPackage.MMI.SavePicture(brands.Pictures[i]);
                                // set package edited (picture file(s))
                                GigaTouchGlobal.CurrentPackage.SetEdited(brandsFullNames[i]);
                            }
                        }
                    }
                }

                // Check edit on button definitions
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Only if something is edited!
                    // User can close this popup without making changes
                    if (enabledEdited || textOffsetEdited || pictureOffsetEdited || brandOffsetEdited)
                    {
                        // set package edited (FullSpecial and GlobalVariables)
                        GigaTouchGlobal.CurrentPackage.MMI.UpdateCategoryOffsets(categoryIndex, currentPictureOffset, currentBrandOffset, currentTextOffset, currentEnabled, false);
                        // Globals are written to file after the offsets are updated in memory; the
                        // review state for this content type is then reset to unsaved and unsent.
                        GigaTouchGlobal.CurrentPackage.MMI.SaveGlobalsOnFile(false);
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSaved(false, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo);
                        GigaTouchGlobal.CurrentPackage.ReviewPackage.SetSent(false, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo);
                        // enable save button
                        GigaTouchGlobal.CurrentPackage.Edited = true;
                    }
                }

            }
            catch (Exception ex)
            {
                // An exception stops the remaining steps; writes already done stay done and the
                // logged code is returned.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            // End
            return retCode;
        }

        #endregion

        #region Events

            #region Text event

        /// <summary>
        /// Builds the grid for the current text offset and, only if that returns Ok, shows the
        /// message overlay over the disabled main panel and, when the event has handlers, raises
        /// EnablePopupCommand twice to disable the host's positive and negative commands while the
        /// overlay is open.
        /// </summary>
        private void cmdText_Click(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    if (CreateAndFormatMessagesGrid() == GigaTouchGlobal.RetCodes.Ok)
                    {
                        lblMessageEditTitle.Text =lblText.Text;
                        grpBack.Enabled = false;
                        grpMessageEdit.Visible = true;
                        grpPictureEdit.Visible = false;

                        // Disable popup commands
                        if (EnablePopupCommand != null)
                        {
                            EnablePopupCommand(this, new GigaTouchEventArgs.EnablePopupCommandEventArgs(GigaTouchEventArgs.EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                            EnablePopupCommand(this, new GigaTouchEventArgs.EnablePopupCommandEventArgs(GigaTouchEventArgs.EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Hides the overlays and re-enables the main panel; the grid contents are dropped, since
        /// the working copy was not touched.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    grpBack.Enabled = true;
                    grpMessageEdit.Visible = false;
                    grpPictureEdit.Visible = false;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Rebuilds the message's text list from every grid row, turning a DBNull cell into an
        /// empty string, so a language cleared by the user is kept with an empty text rather than
        /// removed. The new list replaces the working copy's list at currentTextOffset, then the
        /// preview, text combo and selection are refreshed, the overlay closes and the offset is
        /// flagged as edited.
        /// </summary>
        private void cmdConfirm_Click(object sender, EventArgs e)
        {
            XmlCommon_Message text = null;
            XmlCommon_MessageText textText = null;

            try
            {
                if (!initializing)
                {
                    text = new XmlCommon_Message();
                    text.MessageTextList = new List<XmlCommon_MessageText>();
                    
                    if (grdMessages.DataSource != null)
                    {
                        // Scan grid
                        for (int i = 0; i < grdMessages.Rows.Count; i++)
                        {
                            textText = new XmlCommon_MessageText();
                            textText.LanguageId = (int)grdMessages.Rows[i].Cells[EditCantoCategoryPopup.columnName_Id].Value;
                            // An empty cell can hold DBNull, which the string cast would reject
                            // with an InvalidCastException.
                            if (grdMessages.Rows[i].Cells[EditCantoCategoryPopup.columnName_Text].Value != System.DBNull.Value)
                            {
                                textText.Text = (string)grdMessages.Rows[i].Cells[EditCantoCategoryPopup.columnName_Text].Value;
                            }
                            else
                            {
                                textText.Text = "";
                            }
                            text.MessageTextList.Add(textText);
                        }
                    }

                    // FINAL Update card
                    textes.Messages[currentTextOffset].MessageTextList = text.MessageTextList;

                    // Refreshed here and again by SelectTextOffset when it finds the row after the
                    // rebuild.
                    UpdateTextPreviews();

                    // hard
                    CreateAndFormatTextOffsetList(cmbTextOffset);
                    SelectTextOffset();

                    grpBack.Enabled = true;
                    grpMessageEdit.Visible = false;
                    grpPictureEdit.Visible = false;

                    // message edited
                    textValuesEdited[currentTextOffset] = true;
                    // Save writes messages only when this is set.
                    atLeastATextEdited = true;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

            #endregion

            #region Popup commands

        /// <summary>
        /// Raised to ask the host to enable or disable its positive and negative popup commands;
        /// the slot and text click handlers raise it directly to disable both.
        /// </summary>
        internal event EventHandler<GigaTouchEventArgs.EnablePopupCommandEventArgs> EnablePopupCommand;

        /// <summary>
        /// Copies the delegate to a local before the null check, so a handler removed between the
        /// check and the call cannot cause a null invocation.
        /// </summary>
        internal virtual void OnEnablePopupCommand(GigaTouchEventArgs.EnablePopupCommandEventArgs e)
        {
            try
            {
                EventHandler<GigaTouchEventArgs.EnablePopupCommandEventArgs> handler = EnablePopupCommand;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

            #endregion

            #region Picture event



        /// <summary>
        /// Lets the user pick a replacement file for the picture field and shows it in the editor
        /// preview. It opens the explorer popup at the current file's folder with the current
        /// file's format, then checks that the file exists, that it fits the free space of the
        /// picture's storage, and, for machine types using the design-size filter, that its size is
        /// within tolerance of the design size. The path is kept and the preview loaded only when
        /// all pass; codes other than Ok, cancel and already-shown end in a generic error popup.
        /// </summary>
        private GigaTouchGlobal.RetCodes ChangePicture()
        {
            // Init
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            List<string> errorText = null;

            DialogResult dRes = DialogResult.None;

            string path = "";
            string fileName = "";
            string fileExt = "";
            string fullFileName = "";
            GigaTouchGlobal.MediaType mediaType = GigaTouchGlobal.MediaType.None;


            GigaTouchGlobal.MMIDataLocation dataLocation = GigaTouchGlobal.MMIDataLocation.Unknown;

            // Byte counts of the current and chosen files, used for the free-space check and its
            // messages.
            long oldBytesOnDisk = 0;
            long newBytesOnDisk = 0;
            decimal newSizeOnDisk;
            newSizeOnDisk = 0;
            string newSizeOnDiskUnit = "B";

            bool fileNameExists = false;

            int imageWidth = 0;
            int imageHeight = 0;
            GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat format = GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat.unknown;

            List<GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat> formats = null;

            // Check input
            if (!initializing)
            {
                // Control event
                initializing = true;

                // Logic
                try
                {
                    // Load picture full name
                    fullFileName = picture.FullFileName;

                    // Load other file infos
                    fileName = SystemUtil.GetFileName_noExt(fullFileName);
                    // The dialog starts from the current picture's folder and file name.
                    path = SystemUtil.GetFolderPath(fullFileName);
                    mediaType = GigaTouchGlobal.MediaType.Picture;

                    // Build correct list
                    format = GigaTouch.GTGlobal.ImportExportManager.GetFileFormatFromFormatName(picture.Extension);
                    // A single format, taken from the current picture's extension, is the only one
                    // handed to the chooser.
                    formats = new List<GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat>() { format };

                    // Open file dialog
                    retCode = GigaTouch.GTGlobal.PopupManager.ShowExplorerPopup(this.ParentForm, LocalizationManager.GetString("ChoosePicture"),
                                                                                path, fileName,
                                                                                formats, true,
                                                                                out dRes, out fullFileName, ref mediaType);

                    // A cancelled dialog becomes OperationCancelled, which skips the checks and
                    // the preview load and is passed over silently by the final switch.
                    if (dRes == DialogResult.Cancel) retCode = GigaTouchGlobal.RetCodes.OperationCancelled;

                    // Load picture name and path
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        fileName = SystemUtil.GetFileName_noExt(fullFileName);
                        path = SystemUtil.GetFolderPath(fullFileName);
                        // The extension is normalised to one leading dot, so "png" and ".png" both
                        // give ".png".
                        fileExt = "." + SystemUtil.GetFileExtension(fullFileName).TrimStart('.');
                    }

                    // Check if file already exists
                    fileNameExists = false;
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // A missing file turns into PictureNotFound, which the final switch
                        // reports.
                        SystemUtil.LoadFileSize(fullFileName, out fileNameExists, out newBytesOnDisk, out newSizeOnDisk, out newSizeOnDiskUnit);
                        if (!fileNameExists) retCode = GigaTouchGlobal.RetCodes.PictureNotFound;
                    }

                    // Load new image sizes                    
                    SystemUtil.GetPictureSizes(fullFileName, out imageWidth, out imageHeight);

                    // Size
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The check applies only when the storage holding this picture has a
                        // configured size and the new file is larger than the old one. The test
                        // adds back the old size and subtracts the new, requiring at least 100
                        // bytes left: free 1000, old 500, new 1200 gives 300 and passes; new 1450
                        // gives 50 and fails.
                        oldBytesOnDisk = picture.BytesOnDisk;
                        dataLocation = picture.DataLocation;
                        // Memory size
                        if ((dataLocation == GigaTouchGlobal.MMIDataLocation.SDCard && GigaTouchGlobal.CurrentPackage.SDCardSize > 0) ||
                            (dataLocation == GigaTouchGlobal.MMIDataLocation.FlashMemory && GigaTouchGlobal.CurrentPackage.FlashSize > 0))
                        {

                            // Check size
                            if (newBytesOnDisk > oldBytesOnDisk)
                            {
                                // Check for too large files
                                if ((dataLocation == GigaTouchGlobal.MMIDataLocation.SDCard && (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeSD(GigaTouchGlobal.CurrentPackage.SDCardSize) + oldBytesOnDisk - newBytesOnDisk) < 100) ||
                                     (dataLocation == GigaTouchGlobal.MMIDataLocation.FlashMemory && (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouchGlobal.CurrentPackage.FlashSize) + oldBytesOnDisk - newBytesOnDisk) < 100))
                                {
                                    // Big error...
                                    retCode = GigaTouchGlobal.RetCodes.FileTooLarge;
                                    // The detail line compares the new size with the space it
                                    // would have, free plus old bytes.
                                    errorText = new List<string>();
                                    errorText.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                                    errorText.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                                    if (dataLocation == GigaTouchGlobal.MMIDataLocation.SDCard)
                                    {
                                        errorText.Add(LocalizationManager.GetString("NewContentSize") + " " + newBytesOnDisk + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeSD(GigaTouchGlobal.CurrentPackage.SDCardSize) + oldBytesOnDisk).ToString() + " Bytes");
                                    }
                                    if (dataLocation == GigaTouchGlobal.MMIDataLocation.FlashMemory)
                                    {
                                        errorText.Add(LocalizationManager.GetString("NewContentSize") + " " + newBytesOnDisk + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouchGlobal.CurrentPackage.FlashSize) + oldBytesOnDisk).ToString() + " Bytes");
                                    }
                                    GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, "", errorText, true);
                                    // The message is shown in both cases; the user setting decides
                                    // whether the oversize file is still accepted.
                                    if (Program.UserConfig.AllowOversizeEdit)
                                    {
                                        retCode = GigaTouchGlobal.RetCodes.Ok;
                                    }
                                    else
                                    {
                                        retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                                    }
                                }
                            }
                        }
                    }

                    // Check filter
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && GigaTouch.GTGlobal.VersionManager.MachineTypeUsesDesignSizesFilter(GigaTouchGlobal.CurrentPackage.MMI.MachineType))
                    {
                        // Check picture sizes
                        retCode = GigaTouchGlobal.CheckSizes(picture.DesignWidth, picture.DesignHeight, 0.2f, imageWidth, imageHeight);
                        // CheckSizes is given a 0.2 tolerance, which the message shows as ±20%; a
                        // failure is reported here and marked as already shown.
                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            errorText = new List<string>();
                            errorText.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                            errorText.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                            errorText.Add(LocalizationManager.GetString("NewContentDimension") + " " + imageWidth.ToString() + "x" + imageHeight + " Pixels / " + LocalizationManager.GetString("AvailableDimension") + " " + picture.DesignWidth.ToString() + "x" + picture.DesignHeight.ToString() + " Pixels " + 
                                            LocalizationManager.GetString("Tolerance") + " ±" + 20f.ToString() + "%");
                            GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, "", errorText, true);
                            retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        }
                    }

                    // Create thumb and load it in combo
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Kept for cmdConfirmPictureEdit_Click, which copies this file into the
                        // working copy's folder on confirm.
                        editedPictureFullFileName = fullFileName;
                        // The image is copied into a new Bitmap inside the using block, because an
                        // Image loaded from a stream needs that stream while it lives; the copy
                        // lets the stream be closed right after.
                        System.IO.FileStream stream = new System.IO.FileStream(  editedPictureFullFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        using (System.Drawing.Image loaded = System.Drawing.Image.FromStream(stream))
                        {
                            picPicturePreview.Image = new System.Drawing.Bitmap(loaded);
                        }
                        stream.Close();
                     
                        // Check pictures respect sizes
                        if (imageWidth != pBoxWidth || imageHeight != pBoxHeight)
                        {
                            // Compares the chosen image with the box size; a mismatch colours the
                            // labels with the invalid colour and puts a BadPictureSize tooltip on
                            // the icon and both labels, otherwise the normal colour returns and
                            // the tooltips are removed.
                            lblPictureSizeTitle.Appearance.ForeColor= GigaTouchGlobal.colorFore_Edit_Invalid;
                            lblPictureSizeValue.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
                            ultraToolTipManager1.SetUltraToolTip(picPictureSize, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Error, "", Infragistics.Win.DefaultableBoolean.True));
                            ultraToolTipManager1.SetUltraToolTip(lblPictureSizeTitle, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Error, "", Infragistics.Win.DefaultableBoolean.True));
                            ultraToolTipManager1.SetUltraToolTip(lblPictureSizeValue, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Error, "", Infragistics.Win.DefaultableBoolean.True));
                        }
                        else
                        {
                            lblPictureSizeTitle.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            lblPictureSizeValue.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            ultraToolTipManager1.SetUltraToolTip(picPictureSize, null);
                            ultraToolTipManager1.SetUltraToolTip(lblPictureSizeTitle, null);
                            ultraToolTipManager1.SetUltraToolTip(lblPictureSizeValue, null);
                        }
                            // Shown as width x height followed by the localized word for pixel,
                            // for example 326 x 301.
                            lblPictureSizeValue.Text = imageWidth.ToString() + " x " + imageHeight.ToString() + " " + LocalizationManager.GetString("Pixel");
                    }
                }
                catch (Exception ex)
                {
                    retCode = GigaTouchGlobal.WriteException(ex);
                }

                // Ok, cancel and codes whose message was already shown end silently; any other
                // code gets a popup with the problem, its solution and, for FileTooLarge, the size
                // details.
                switch (retCode)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        errorText = new List<string>();
                        errorText.Add(LocalizationManager.GetString("DatabaseSaveProblems") + "." + Environment.NewLine);
                        errorText.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                        errorText.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                        if (retCode == GigaTouchGlobal.RetCodes.FileTooLarge)
                        {
                            // print replace file dimension errors
                            if (dataLocation == GigaTouchGlobal.MMIDataLocation.SDCard)
                            {
                                errorText.Add(LocalizationManager.GetString("NewContentSize") + " " + newBytesOnDisk + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeSD(GigaTouchGlobal.CurrentPackage.SDCardSize) + oldBytesOnDisk).ToString() + " Bytes");
                            }
                            if (dataLocation == GigaTouchGlobal.MMIDataLocation.FlashMemory)
                            {
                                errorText.Add(LocalizationManager.GetString("NewContentSize") + " " + newBytesOnDisk + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouchGlobal.CurrentPackage.FlashSize) + oldBytesOnDisk).ToString() + " Bytes");
                            }
                        }
                        // The popup's own result replaces retCode as the return value.
                        retCode = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, LocalizationManager.GetString("cmdName_ImageChange"), errorText, true);
                        break;
                }
            }

            // End 
            initializing = false;
            return retCode;

        }

        /// <summary>
        /// Clicking the preview image, its panel or the button behind it opens the same chooser;
        /// the result code is not used.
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
        /// Applies a chosen file to the working copy of the slot being edited. It flags that slot's
        /// offset as edited, copies the chosen file into the copy's unpacked folder under a name
        /// built from the copy's base name and the chosen file's extension, points the copy at that
        /// file, reloads its thumbnail and sizes, shows the thumbnail on the slot button and
        /// rebuilds the matching offset combo. Without a new file it behaves as cancel.
        /// </summary>
        private void cmdConfirmPictureEdit_Click(object sender, EventArgs e)
        {
            string filePath = "";

            XmlCommon_Picture currentPicture = null;

            try
            {
                if (!initializing)
                {
                    // Only if something is edited
                    if (editedPictureFullFileName != toEditPictureFullFileName)
                    {
                        // pointer
                        currentPicture = this.picture;
                        // record modify
                        switch (currentPictureInfo)
                        {
                            // Normal and disabled slots index their flag lists by
                            // currentPictureOffset and the brand slot by currentBrandOffset, the
                            // same offsets used to pick the working copy when the slot was opened.
                            case CantoCategoryPictureInfo.Main_nu:
                                pictureFileEdited[currentPictureOffset] = true;
                                // The button's image is set to the placeholder before the file is
                                // replaced and restored from the new thumbnail further down.
                                cmdPicture.Appearance.Image = Resources.NoPicture;
                                atLeastAPictureEdited = true;
                                break;
                            case CantoCategoryPictureInfo.Main_dis:
                                disabledPictureFileEdited[currentPictureOffset] = true;
                                cmdDisabledPicture.Appearance.Image = Resources.NoPicture;
                                atLeastADisabledPictureEdited = true;
                                break;
                            case CantoCategoryPictureInfo.Brand:
                                brandFileEdited[currentBrandOffset] = true;
                                cmdBrand.Appearance.Image = Resources.NoPicture;
                                atLeastABrandEdited = true;
                                break;
                        }

                        // unload picture 
                        picPicturePreview.Image = Resources.NoPicture;

                        // copy picture in cell card folder (removing it first)
                        filePath = SystemUtil.GetFileName_Ext(currentPicture.Name_noExt) + SystemUtil.GetFileExtension(editedPictureFullFileName);
                        SystemUtil.CopyFile(currentPicture.Path_Unpacked,
                                        SystemUtil.GetFilePath(editedPictureFullFileName),
                                        filePath,
                                        SystemUtil.GetFileName_Ext(editedPictureFullFileName),
                                        true);

                        // update cardXo thumbs
                        currentPicture.Name_ext = filePath;
                        // The working copy now refers to the unpacked copy, so LoadThumb and
                        // LoadSizes read the new file.
                        currentPicture.FileLocation = GigaTouchGlobal.MediaLocation.Unpacked;
                        currentPicture.LoadThumb();
                        currentPicture.LoadSizes();

                        // reset variabile
                        editedPictureFullFileName = "";

                        switch (currentPictureInfo)
                        {
                            case CantoCategoryPictureInfo.Main_nu:
                                cmdPicture.Appearance.Image = currentPicture.Thumb;
                                break; 
                            case CantoCategoryPictureInfo.Main_dis:
                                cmdDisabledPicture.Appearance.Image = currentPicture.Thumb;
                                break;
                            case CantoCategoryPictureInfo.Brand:
                                cmdBrand.Appearance.Image = currentPicture.Thumb;
                                break;
                        }

                        picPicturePreview.Image = Resources.NoPicture;

                        // hard force combo update
                        if (currentPictureInfo == CantoCategoryPictureInfo.Brand)
                        {
                            // The rebuilt combo finds the name and flag lists already created and
                            // leaves them as they are; reselecting refreshes the previews from the
                            // working copies.
                            CreateAndFormatBrandOffsetList(cmbBrandOffset);
                            SelectBrandOffset();
                        }
                        else
                        {
                            CreateAndFormatPictureOffsetList(cmbPictureOffset);
                            SelectPictureOffset();
                        }

                        grpBack.Enabled = true;
                        grpMessageEdit.Visible = false;
                        grpPictureEdit.Visible = false;
                    }
                    else
                    {
                        cmdCancelPictureEdit_Click(sender, e);
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Drops the chosen path and closes the overlays; the working copy and flags are unchanged,
        /// and the preview image stays as loaded until the next slot click rebuilds it.
        /// </summary>
        private void cmdCancelPictureEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    editedPictureFullFileName = "";
                    grpBack.Enabled = true;
                    grpMessageEdit.Visible = false;
                    grpPictureEdit.Visible = false;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Opens the editor for the normal picture at the current offset: the box size starts at
        /// 326x301, the slot is recorded for the confirm handler, and the overlay opens only if the
        /// preview was built with Ok, after which the host's popup commands are disabled.
        /// </summary>
        private void cmdPicture_Click(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    // sizes
                    pBoxWidth =  BoxSize_Width_nu;
                    pBoxHeight = BoxSize_Height_nu;

                    currentPictureInfo = CantoCategoryPictureInfo.Main_nu;
                    picture = pictures.Pictures[currentPictureOffset];

                    if (CreateAndFormatPicturePreview(picture) == GigaTouchGlobal.RetCodes.Ok)
                    {
                        lblPictureEditTitle.Text = lblPicture.Text;
                        grpBack.Enabled = false;
                        grpMessageEdit.Visible = false;
                        grpPictureEdit.Visible = true;

                        // Disable popup commands
                        if (EnablePopupCommand != null)
                        {
                            EnablePopupCommand(this, new GigaTouchEventArgs.EnablePopupCommandEventArgs(GigaTouchEventArgs.EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                            EnablePopupCommand(this, new GigaTouchEventArgs.EnablePopupCommandEventArgs(GigaTouchEventArgs.EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Disabled-picture version: box 326x191 and working copy from disabledPictures at the same
        /// picture offset.
        /// </summary>
        private void cmdDisabledPicture_Click(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    // sizes
                    pBoxWidth = BoxSize_Width_dis;
                    pBoxHeight = BoxSize_Height_dis;

                    currentPictureInfo = CantoCategoryPictureInfo.Main_dis;
                    picture = disabledPictures.Pictures[currentPictureOffset];

                    if (CreateAndFormatPicturePreview(picture) == GigaTouchGlobal.RetCodes.Ok)
                    {
                        lblPictureEditTitle.Text = lblDisabledPicture.Text;
                        grpBack.Enabled = false;
                        grpMessageEdit.Visible = false;
                        grpPictureEdit.Visible = true;

                        // Disable popup commands
                        if (EnablePopupCommand != null)
                        {
                            EnablePopupCommand(this, new GigaTouchEventArgs.EnablePopupCommandEventArgs(GigaTouchEventArgs.EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                            EnablePopupCommand(this, new GigaTouchEventArgs.EnablePopupCommandEventArgs(GigaTouchEventArgs.EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Brand version: box 210x60 and working copy from brands at currentBrandOffset.
        /// </summary>
        private void cmdBrand_Click(object sender, EventArgs e)
        {
            try
            {
                if (!initializing)
                {
                    // sizes
                    pBoxWidth = BoxSize_Width_brand;
                    pBoxHeight = BoxSize_Height_brand;

                    currentPictureInfo = CantoCategoryPictureInfo.Brand;
                    picture = brands.Pictures[currentBrandOffset];

                    if (CreateAndFormatPicturePreview(picture) == GigaTouchGlobal.RetCodes.Ok)
                    {
                        lblPictureEditTitle.Text = lblBrand.Text;
                        grpBack.Enabled = false;
                        grpMessageEdit.Visible = false;
                        grpPictureEdit.Visible = true;

                        // Disable popup commands
                        if (EnablePopupCommand != null)
                        {
                            EnablePopupCommand(this, new GigaTouchEventArgs.EnablePopupCommandEventArgs(GigaTouchEventArgs.EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                            EnablePopupCommand(this, new GigaTouchEventArgs.EnablePopupCommandEventArgs(GigaTouchEventArgs.EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Prepares the editor for pPicture: colours the size labels by comparing the picture's
        /// recorded size with the box size, shows both sizes, scales the box to fit the preview
        /// panel, centres it and loads the picture's file or a placeholder. A null picture clears
        /// the sizes and hides the box.
        /// </summary>
        private GigaTouchGlobal.RetCodes CreateAndFormatPicturePreview(XmlCommon_Picture pPicture)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            decimal diffX;
            diffX = 0;
            decimal diffY;
            diffY = 0;
            decimal minDiff;
            minDiff = 0;

            try
            {
                if (pPicture != null)
                {
                    // Set picture sizes text
                    if (pPicture.Width != this.pBoxWidth || pPicture.Height != this.pBoxHeight)
                    {
                        lblPictureSizeTitle.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
                        lblPictureSizeValue.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
                        ultraToolTipManager1.SetUltraToolTip(picPictureSize, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Error, "", Infragistics.Win.DefaultableBoolean.True));
                        ultraToolTipManager1.SetUltraToolTip(lblPictureSizeTitle, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Error, "", Infragistics.Win.DefaultableBoolean.True));
                        ultraToolTipManager1.SetUltraToolTip(lblPictureSizeValue, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(LocalizationManager.GetString("BadPictureSize"), Infragistics.Win.ToolTipImage.Error, "", Infragistics.Win.DefaultableBoolean.True));
                    }
                    else
                    {
                        lblPictureSizeTitle.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                        lblPictureSizeValue.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                        ultraToolTipManager1.SetUltraToolTip(picPictureSize, null);
                        ultraToolTipManager1.SetUltraToolTip(lblPictureSizeTitle, null);
                        ultraToolTipManager1.SetUltraToolTip(lblPictureSizeValue, null);
                    }
                    lblPictureSizeValue.Text = pPicture.Width.ToString() + " x " + pPicture.Height.ToString() + " " + LocalizationManager.GetString("Pixel");
                    lblPictureBoxSizeValue.Text = this.pBoxWidth.ToString() + " x " + this.pBoxHeight.ToString() + " " + LocalizationManager.GetString("Pixel");

                    // Calculate correct measure (no deformation, max fitting)
                    // 1 - picture is smaller than package: NO ZOOM
                    if (pBoxWidth < grpPicturePreview.Width && pBoxHeight < grpPicturePreview.Height)
                    {
                        // A box smaller than the panel in both directions keeps factor 1. At the
                        // designer panel size of 459x437 all three slot sizes take this branch, so
                        // the box keeps its slot size.
                        minDiff = 1;
                    }
                    // 2 - picture is larger than package: ZOOM
                    else
                    {
                        // The smaller of the horizontal and vertical factors is chosen so the
                        // scaled box fits in both directions.
                        diffX = grpPicturePreview.Width / pPicture.Width;
                        diffY = grpPicturePreview.Height / pPicture.Height;
                        if (diffX < diffY)
                        {
                            minDiff = diffX;
                        }
                        else
                        {
                            minDiff = diffY;
                        }
                    }

                    // Box size times the factor, truncated to int by the casts.
                    this.pBoxWidth = (int)(this.pBoxWidth * minDiff);
                    this.pBoxHeight = (int)(this.pBoxHeight * minDiff);
                    picPicturePreview.Width = this.pBoxWidth;
                    picPicturePreview.Height = this.pBoxHeight;
                    // Centres the box in the panel using integer halves: with the designer's
                    // 459x437 panel and a 326x301 box, left is 229 - 163 = 66 and top is 218 - 150
                    // = 68.
                    picPicturePreview.Left = grpPicturePreview.Width / 2 - this.pBoxWidth / 2;
                    picPicturePreview.Top = grpPicturePreview.Height / 2 - this.pBoxHeight / 2;

                    if (pPicture.FileFoundOnDisk)
                    {
                        // Loaded through a stream and copied into a new Bitmap as in
                        // ChangePicture, so the stream can be closed.
                        System.IO.FileStream stream = new System.IO.FileStream(  pPicture.FullFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        using (System.Drawing.Image loaded = System.Drawing.Image.FromStream(stream))
                        {
                            picPicturePreview.Image = new System.Drawing.Bitmap(loaded);
                        }
                        stream.Close();
                    }
                    else
                    {
                        picPicturePreview.Image = Resources.NoPicture;
                    }

                    picPicturePreview.Visible = true;
                }
                else
                {
                    lblPictureSizeValue.Text = "";
                    lblPictureBoxSizeValue.Text = "";
                    picPicturePreview.Image = Resources.NoPicture;
                    picPicturePreview.Visible = false;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
                
            #endregion

            #region previews ad combo tags
        /// <summary>
        /// Points the picture field at the normal working copy for the current offset and shows its
        /// thumbnail on the picture button; an offset outside the list throws, and the logged code
        /// is returned.
        /// </summary>
        private GigaTouchGlobal.RetCodes UpdatePicturePreviews()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                picture = pictures.Pictures[currentPictureOffset];
                cmdPicture.Appearance.Image = picture.Thumb;
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
        /// <summary>
        /// Same for the disabled working copy at the picture offset, shown on the disabled picture
        /// button.
        /// </summary>
        private GigaTouchGlobal.RetCodes UpdateDisabledPicturePreviews()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                picture = disabledPictures.Pictures[currentPictureOffset];
                cmdDisabledPicture.Appearance.Image = picture.Thumb;
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
        /// <summary>
        /// Same for the brand working copy at currentBrandOffset, shown on the brand button.
        /// </summary>
        private GigaTouchGlobal.RetCodes UpdateBrandPreviews()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                picture = brands.Pictures[currentBrandOffset];
                cmdBrand.Appearance.Image = picture.Thumb;
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
        /// <summary>
        /// Shows the working message at currentTextOffset on the text button, using the GetText
        /// overload that also returns the id of the language it picked, and shows that language's
        /// flag. Without working messages it shows an empty text and the placeholder image.
        /// </summary>
        private GigaTouchGlobal.RetCodes UpdateTextPreviews()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            int tId = -1;
            try
            {
                if (textes != null)
                {
                    cmdText.Text = GigaTouchGlobal.CurrentPackage.GetText(textes.Messages[currentTextOffset], out tId);
                    this.picTextFlag.Image = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(tId);
                }
                else
                {
                    cmdText.Text = "";
                    this.picTextFlag.Image = Resources.NoPicture;
                }

            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Takes the new text offset from the active row when there is one, then refreshes the text
        /// preview; ignored while initializing.
        /// </summary>
        private void cmbTextOffset_ValueChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {
                if (cmbTextOffset.ActiveRow != null)
                {
                    currentTextOffset = (int)cmbTextOffset.ActiveRow.Cells[columnName_TextOffset].Value;
                }

                // Update preview
                UpdateTextPreviews();
            }
        }
        /// <summary>
        /// A picture offset change refreshes the normal and disabled previews and also the brand
        /// preview, which still uses the unchanged currentBrandOffset.
        /// </summary>
        private void cmbPictureOffset_ValueChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {
                if (cmbPictureOffset.ActiveRow != null)
                {
                    currentPictureOffset = (int)cmbPictureOffset.ActiveRow.Cells[columnName_PictureOffset].Value;
                }

                // Update preview
                UpdatePicturePreviews();
                UpdateDisabledPicturePreviews();
                UpdateBrandPreviews();
            }
        }
        /// <summary>
        /// Brand offset changes refresh only the brand preview.
        /// </summary>
        private void cmbBrandOffset_ValueChanged(object sender, EventArgs e)
        {
            if (!initializing)
            {
                if (cmbBrandOffset.ActiveRow != null)
                {
                    currentBrandOffset = (int)cmbBrandOffset.ActiveRow.Cells[columnName_BrandOffset].Value;
                }

                // Update preview
                UpdateBrandPreviews();
            }
        }

        #endregion

        #endregion
    }
}
