/*
 * Loads one product, looked up by its code, into this editing control, and fills its controls from
 * one of two sources. Init chooses the local database when the Database GT flag is set, and the
 * current package otherwise. In both cases it fetches the product, then fetches its name, two
 * descriptions and two pictures at ids formed as product.Id plus a per-kind first id, and binds
 * the category combo and checks the product's links. Only the package branch also loads twelve
 * prices and five price lines. Init then enables or locks controls by the read-only and template
 * rules, and the initializing flag stays true from the start of Init until it returns, even after
 * an exception.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using VallaNex;
using System.IO;
using FileSystemInfo = System.IO.FileSystemInfo;

using Infragistics.Win;
using Image = System.Drawing.Image;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Misc;
using Infragistics.Win.Layout;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Documents.Excel;

using GigaTouch.XmlConversion;
using GigaTouch.GTGlobal;
using System.Xaml;

namespace GigaTouch.PopupScreen
{
    #region "EditProductPopup"

    /// <summary>
    /// Ecran "EditProduct" 
    /// </summary>
    public partial class EditProductPopup : System.Windows.Forms.UserControl
    {

        #region " Fields and constructor"

        const string columnName_Id = "Id";
        const string columnName_Picture = "Picture";
        const string columnName_Name = "Name";
        const string columnName_Value = "Value";
        const string columnName_Text = "Text";

        /// <summary>
        /// Current product
        /// </summary>
        public string Code
        {
            // Reads through the product field, which Init fills. Before a successful Init the
            // field is null, so reading Code then throws a NullReferenceException.
            get
            {
                return product.Code;
            }
        }
        /// <summary>
        /// Set by Init from the Code of the product it found, in both branches, so it holds the
        /// code as it was loaded, before any edit of txtCode.
        /// </summary>
        private string initialCode = "";

        /// <summary>
        /// True only while Init runs. Init resets it after its try/catch, so it also goes back to
        /// false when loading fails with an exception.
        /// </summary>
        bool initializing = false;
        int selectedLanguage = -1;
        string picFullName = "";

        /// <summary>
        /// Holds the code exactly as passed to Init. This is stored before any lookup, so it is set
        /// even when the product is not found.
        /// </summary>
        string originalCode = "";

        // Messages edition
        ProductMessageInfo currentMessageInfo;

        // Prices edition
        private ProductPriceInfo currentPriceInfo;

        // Picture edition
        ProductPicture currentPictureType;

        private string validCodeMessage = "";
        private string invalidCodeMessage = "";
        private string validDescription1Message = "";
        private string invalidDescription1Message = "";
        private string validLinkMessage = "";
        private string invalidLinkMessage = "";
        private string language_isDefault = "";
        private string language_isSpecific = "";
        private string language_cmdSetDefault = "";
        private string language_cmdSetSpecific = "";

        /// <summary>
        /// The product being edited, as returned by GetProduct. Its Id is the base that every
        /// message, price, price line and picture id is computed from.
        /// </summary>
        XmlCommon_Product product;
        /// <summary>
        /// Name and the two descriptions are fetched at product.Id + NamesFirstId,
        /// Descriptions1FirstId and Descriptions2FirstId in turn.
        /// </summary>
        XmlCommon_Message name;
        XmlCommon_Message description1;
        XmlCommon_Message description2;
        /// <summary>
        /// Twelve prices at product.Id + Prices1FirstId through Prices12FirstId. Init assigns them
        /// only in the package branch, never for a Database GT.
        /// </summary>
        XmlCommon_Price price1;
        XmlCommon_Price price2;
        XmlCommon_Price price3;
        XmlCommon_Price price4;
        XmlCommon_Price price5;
        XmlCommon_Price price6;
        XmlCommon_Price price7;
        XmlCommon_Price price8;
        XmlCommon_Price price9;
        XmlCommon_Price price10;
        XmlCommon_Price price11;
        XmlCommon_Price price12;
        /// <summary>
        /// Five price lines, also assigned only in the package branch. When priceLine2 is null,
        /// Init shows only the first one on cmdPriceLines.
        /// </summary>
        XmlCommon_PriceLine priceLine1;
        XmlCommon_PriceLine priceLine2;
        XmlCommon_PriceLine priceLine3;
        XmlCommon_PriceLine priceLine4;
        XmlCommon_PriceLine priceLine5;

        /// <summary>
        /// Indicates a Database GT is being managed.
        /// It will rather be a Product GT with prices, otherwise
        /// </summary>
        bool isDatabaseGT;
        int pBoxWidth;
        int pBoxHeight;

        // To check sizes of pictures
        int picWidth;
        int picHeight;
        long picSize;
        GigaTouchGlobal.MMIDataLocation picLocation;

        // Pictures
        XmlCommon_Picture originalInfoPicture;
        /// <summary>
        /// Built by Init from the picture definition at product.Id + SelectionPicturesFirstId, like
        /// originalInfoPicture at InfoPicturesFirstId; its thumbnail goes on cmdSelectionPicture.
        /// </summary>
        XmlCommon_Picture originalSelectionPicture;
        XmlCommon_Picture currentInfoPicture;
        XmlCommon_Picture currentSelectionPicture;
        XmlCommon_Picture editedPicture;

        /// <summary>
        /// Parameters that have been tuned
        /// </summary>
        public bool SettingsEdited;
        /// <summary>
        /// Parameters that have been tuned
        /// </summary>
        public bool InfoPictureEdited;
        /// <summary>
        /// Parameters that have been tuned
        /// </summary>
        public bool SelectionPictureEdited;
        /// <summary>
        /// Parameters that have been tuned
        /// </summary>
        public bool MessagesEdited;
        /// <summary>
        /// Parameters that have been tuned
        /// </summary>
        public bool PricesEdited;
        /// <summary>
        /// Parameters that have been tuned
        /// </summary>
        public bool PriceLinesEdited;

        /// <summary>
        /// True if the product internal id is 0
        /// </summary>
        bool isTemplate;


        /// <summary>
        /// True if Links are being edited
        /// </summary>
        public bool LinksEdited;

        /// <summary>
        /// Only builds the designer controls. Init has to be called afterwards to load a product,
        /// or Code has nothing to read.
        /// </summary>
        public EditProductPopup()
        {
            InitializeComponent();
        }
        #endregion
        #region " Init"

        /// <summary>
        /// Reading into main DB
        /// </summary>
        /// <param name="pProductCode"></param>
        /// <param name="pIsDatabaseGT"></param>
        /// <returns></returns>
        internal GigaTouchGlobal.RetCodes Init(string pProductCode, bool pIsDatabaseGT)
        {
            // Starts at Ok. Each later step checks it and runs only while it is still Ok, so the
            // first failing step decides the value returned.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            // Filled by CategoriesToDataTable and bound as the data source of cmbLink.
            DataTable dtb = null;
            // Shared out-value for every text and picture lookup. Each lookup overwrites it, and
            // each flag image shows whatever language index the most recent lookup left here.
            int messageLanguageIndex = -1;

            // Becomes -1 again before the selection picture lookup. A value of -1 means no
            // language-specific picture was chosen, so the generic thumbnail is used.
            int definitionIndex = -1;

            // Any exception from here on skips the remaining steps and becomes the return code
            // from WriteException.
            try
            {
                // The argument and the source flag are stored first. Clear, InitTextes and
                // InitColors then reset the controls before any product data is written into them.
                originalCode = pProductCode;
                initializing = true;
                isDatabaseGT = pIsDatabaseGT;
                this.Clear();
                this.InitTextes();
                this.InitColors();

                // Chooses the data source. Both branches fill the same controls, but the package
                // branch also loads prices and checks the structure version before it uses
                // language pictures.
                if (isDatabaseGT)
                {
                    // Each missing link in the chain LocalDatabase, Database, Products ends
                    // loading with NoRowSelected and leaves the controls as Clear left them.
                    if (GigaTouchGlobal.LocalDatabase != null)
                    {
                        if (GigaTouchGlobal.LocalDatabase.Database != null)
                        {
                            if (GigaTouchGlobal.LocalDatabase.Database.Products != null)
                            {
                                // Looks up the product by its code. If the call fails or returns
                                // no product, none of the fields below are filled.
                                retCode = GigaTouchGlobal.LocalDatabase.Database.GetProduct(pProductCode, out product);
                                if (retCode == GigaTouchGlobal.RetCodes.Ok && product != null)
                                {
                                    // Shows the long date followed by the long time, both
                                    // formatted by the current culture's long patterns.
                                    lblCreationValue.Text = product.CreationDateTime.ToLongDateString() + " " + product.CreationDateTime.ToLongTimeString();
                                    lblLastEditValue.Text = product.LastEditDateTime.ToLongDateString() + " " + product.LastEditDateTime.ToLongTimeString();

                                    txtId.Text = product.Id.ToString();
                                    txtCode.Text = product.Code;
                                    initialCode = product.Code;
                                    txtBarcode.Text = product.BarCode;

                                    // Name
                                    cmdName.Text = GigaTouchGlobal.LocalDatabase.GetText(
                                        product.Id + GigaTouchGlobal.LocalDatabase.Database.Products.NamesFirstId, 
                                        out messageLanguageIndex);
                                    // The name text comes from message id product.Id +
                                    // NamesFirstId. For example, Id 7 with NamesFirstId 1000 reads
                                    // message 1007. GetText reports the language it used, and that
                                    // language's flag is shown next to the text.
                                    picNameFlag.Image = GigaTouchGlobal.LocalDatabase.GetLanguageFlag(messageLanguageIndex);
                                    name = GigaTouchGlobal.LocalDatabase.GetMessage(
                                        product.Id + GigaTouchGlobal.LocalDatabase.Database.Products.NamesFirstId);

                                    // Description1
                                    cmdDescription1.Text = GigaTouchGlobal.LocalDatabase.GetText(
                                        product.Id + GigaTouchGlobal.LocalDatabase.Database.Products.Descriptions1FirstId,
                                        out messageLanguageIndex);
                                    // Same lookup as for the name, offset by Descriptions1FirstId,
                                    // with its own flag.
                                    picDescription1Flag.Image = GigaTouchGlobal.LocalDatabase.GetLanguageFlag(messageLanguageIndex);
                                    description1 = GigaTouchGlobal.LocalDatabase.GetMessage(
                                        product.Id + GigaTouchGlobal.LocalDatabase.Database.Products.Descriptions1FirstId);

                                    // Description2
                                    cmdDescription2.Text = GigaTouchGlobal.LocalDatabase.GetText(
                                        product.Id + GigaTouchGlobal.LocalDatabase.Database.Products.Descriptions2FirstId,
                                        out messageLanguageIndex);
                                    // Same lookup again, offset by Descriptions2FirstId.
                                    picDescription2Flag.Image = GigaTouchGlobal.LocalDatabase.GetLanguageFlag(messageLanguageIndex);
                                    description2 = GigaTouchGlobal.LocalDatabase.GetMessage(
                                        product.Id + GigaTouchGlobal.LocalDatabase.Database.Products.Descriptions2FirstId);

                                    // Status
                                    chkObsolete.Checked = product.Obsolete;
                                    // Only mirrors the stored flag. Later in Init, grpCreatedOnVM
                                    // is disabled whenever the product is editable.
                                    chkCreatedOnVM.Checked = product.CreatedOnVM;

                                   
                                        // Info pictures
                                        originalInfoPicture = new XmlCommon_Picture(
                                            GigaTouchGlobal.LocalDatabase.Database.GetPictureDefinition(product.Id +
                                            GigaTouchGlobal.LocalDatabase.Database.Products.InfoPicturesFirstId));

                                        // In the database branch, language pictures are used
                                        // whenever the definition has any. No structure version
                                        // check is made here.
                                        if (originalInfoPicture.LanguagePictures != null)
                                        {
                                            definitionIndex = originalInfoPicture.GetDefinitionIndex(
                                                GigaTouchGlobal.LocalDatabase.CurrentLanguageId, out messageLanguageIndex);
                                        }

                                        // When a language-specific picture was found, its
                                        // thumbnail is shown. Otherwise the picture's generic
                                        // thumbnail is shown.
                                        if (definitionIndex != -1)
                                        {
                                            cmdInfoPicture.Appearance.Image = originalInfoPicture.LanguagePictures[definitionIndex].Thumb;
                                        }
                                        else
                                        {
                                            cmdInfoPicture.Appearance.Image = originalInfoPicture.Thumb;
                                        }
                                        // The flag shows messageLanguageIndex. If no language
                                        // lookup ran for this picture, that is the value left by
                                        // the Description2 lookup.
                                        picInfoFlag.Image = GigaTouchGlobal.LocalDatabase.GetLanguageFlag(messageLanguageIndex);

                                    // Selection pictures
                                    originalSelectionPicture = new XmlCommon_Picture(
                                        GigaTouchGlobal.LocalDatabase.Database.GetPictureDefinition(product.Id +
                                        GigaTouchGlobal.LocalDatabase.Database.Products.SelectionPicturesFirstId));
                                    // Reset so that an index found for the info picture is not
                                    // applied to the selection picture.
                                    definitionIndex = -1;

                                    if (originalSelectionPicture.LanguagePictures != null)
                                    {
                                        definitionIndex = originalSelectionPicture.GetDefinitionIndex(
                                            GigaTouchGlobal.LocalDatabase.CurrentLanguageId, out messageLanguageIndex);
                                    }

                                    // In this branch only definitionIndex is tested. The package
                                    // branch also requires messageLanguageIndex to be different
                                    // from -1.
                                    if (definitionIndex != -1)
                                    {
                                        cmdSelectionPicture.Appearance.Image = originalSelectionPicture.LanguagePictures[definitionIndex].Thumb;
                                    }
                                    else
                                    {
                                        cmdSelectionPicture.Appearance.Image = originalSelectionPicture.Thumb;
                                    }
                                    picSelectionFlag.Image = GigaTouchGlobal.LocalDatabase.GetLanguageFlag(messageLanguageIndex);

                                    // Builds the category table for the link combo. Its first flag
                                    // is true here and false in the package branch. The call is
                                    // skipped if an earlier step failed.
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                        retCode = GigaTouch.Editors.editorCategories.CategoriesToDataTable(GigaTouchGlobal.LocalDatabase.Database.Categories, true, true, true, out dtb);

                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        // The table has to be bound before FormatCheckCombo
                                        // formats the combo and before CheckItems ticks the
                                        // entries listed in product.Links.
                                        cmbLink.DataSource = dtb;
                                        cmbLink.DataBind();

                                        retCode = FormatCheckCombo(cmbLink);
                                    }

                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                        retCode = this.CheckItems(cmbLink, product.Links);
                                }
                            }
                            else
                            {
                                // Missing product collection in the local database.
                                retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                            }
                        }
                        else
                        {
                            // Missing Database object in the local database.
                            retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                        }
                    }
                    else
                    {
                        // No local database at all.
                        retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                    }
                }
                else
                {
                    // Package branch. It follows the database branch step by step, but reads
                    // messages through CurrentPackage.Database.GetMessage and also loads prices
                    // and price lines.
                    if (GigaTouchGlobal.CurrentPackage != null)
                    {
                        if (GigaTouchGlobal.CurrentPackage.Database != null)
                        {
                            if (GigaTouchGlobal.CurrentPackage.Database.Products != null)
                            {
                                // Same lookup by code as the database branch, against the current
                                // package.
                                retCode = GigaTouchGlobal.CurrentPackage.Database.GetProduct(pProductCode, out product);
                                if (retCode == GigaTouchGlobal.RetCodes.Ok && product != null)
                                {

                                    lblCreationValue.Text = product.CreationDateTime.ToLongDateString() + " " + product.CreationDateTime.ToLongTimeString();
                                    lblLastEditValue.Text = product.LastEditDateTime.ToLongDateString() + " " + product.LastEditDateTime.ToLongTimeString();

                                    txtId.Text = product.Id.ToString();
                                    txtCode.Text = product.Code;
                                    initialCode = product.Code;
                                    txtBarcode.Text = product.BarCode;

                                    // Name
                                    cmdName.Text = GigaTouchGlobal.CurrentPackage.GetText(
                                        product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.NamesFirstId,
                                        out messageLanguageIndex);
                                    picNameFlag.Image = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(messageLanguageIndex);
                                    name = GigaTouchGlobal.CurrentPackage.Database.GetMessage(
                                        product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.NamesFirstId);

                                    // Description1
                                    cmdDescription1.Text = GigaTouchGlobal.CurrentPackage.GetText(
                                        product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Descriptions1FirstId,
                                        out messageLanguageIndex);
                                    picDescription1Flag.Image = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(messageLanguageIndex);
                                    description1 = GigaTouchGlobal.CurrentPackage.Database.GetMessage(
                                        product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Descriptions1FirstId);

                                    // Description2
                                    cmdDescription2.Text = GigaTouchGlobal.CurrentPackage.GetText(
                                        product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Descriptions2FirstId, 
                                        out messageLanguageIndex);
                                    picDescription2Flag.Image = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(messageLanguageIndex);
                                    description2 = GigaTouchGlobal.CurrentPackage.Database.GetMessage(product.Id +
                                        GigaTouchGlobal.CurrentPackage.Database.Products.Descriptions2FirstId);

                                    // Status
                                    chkObsolete.Checked = product.Obsolete;
                                    // After the status flags, the twelve prices are read at
                                    // product.Id + Prices1FirstId through Prices12FirstId.
                                    chkCreatedOnVM.Checked = product.CreatedOnVM;

                                    // Prices
                                    price1 = GigaTouchGlobal.CurrentPackage.Database.GetPrice(
                                        product.Id + GigaTouchGlobal.CurrentPackage.Database.Products.Prices1FirstId);
                                    price2 = GigaTouchGlobal.CurrentPackage.Database.GetPrice(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.Prices2FirstId);
                                    price3 = GigaTouchGlobal.CurrentPackage.Database.GetPrice(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.Prices3FirstId);
                                    price4 = GigaTouchGlobal.CurrentPackage.Database.GetPrice(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.Prices4FirstId);
                                    price5 = GigaTouchGlobal.CurrentPackage.Database.GetPrice(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.Prices5FirstId);
                                    price6 = GigaTouchGlobal.CurrentPackage.Database.GetPrice(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.Prices6FirstId);
                                    price7 = GigaTouchGlobal.CurrentPackage.Database.GetPrice(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.Prices7FirstId);
                                    price8 = GigaTouchGlobal.CurrentPackage.Database.GetPrice(product.Id +
                                        GigaTouchGlobal.CurrentPackage.Database.Products.Prices8FirstId);
                                    price9 = GigaTouchGlobal.CurrentPackage.Database.GetPrice(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.Prices9FirstId);
                                    price10 = GigaTouchGlobal.CurrentPackage.Database.GetPrice(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.Prices10FirstId);
                                    price11 = GigaTouchGlobal.CurrentPackage.Database.GetPrice(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.Prices11FirstId);
                                    price12 = GigaTouchGlobal.CurrentPackage.Database.GetPrice(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.Prices12FirstId);

                                    // The summary shows only the first three prices. For example,
                                    // price strings A, B and C give "A / B / C ...". All three
                                    // prices must be non-null here.
                                    cmdPrices.Text = price1.PriceValueString + " / " +
                                        price2.PriceValueString + " / " + price3.PriceValueString + " ...";

                                    // Price tables
                                    priceLine1 = GigaTouchGlobal.CurrentPackage.Database.GetPriceLine(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines1FirstId);
                                    priceLine2 = GigaTouchGlobal.CurrentPackage.Database.GetPriceLine(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines2FirstId);
                                    priceLine3 = GigaTouchGlobal.CurrentPackage.Database.GetPriceLine(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines3FirstId);
                                    priceLine4 = GigaTouchGlobal.CurrentPackage.Database.GetPriceLine(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines4FirstId);
                                    priceLine5 = GigaTouchGlobal.CurrentPackage.Database.GetPriceLine(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.PriceLines5FirstId);

                                    // A null second price line gives a summary with only the first
                                    // line. Otherwise all five lines are joined with " / ", so
                                    // lines three to five must also exist.
                                    if (priceLine2 == null)
                                    {
                                        cmdPriceLines.Text = priceLine1.PriceValueString;
                                    }
                                    else
                                    {
                                        cmdPriceLines.Text = priceLine1.PriceValueString + " / " + 
                                            priceLine2.PriceValueString + " / " + priceLine3.PriceValueString +
                                            " / " + priceLine4.PriceValueString + " / " +
                                            priceLine5.PriceValueString;
                                    }


                                    // Info pictures
                                    originalInfoPicture = new XmlCommon_Picture(GigaTouchGlobal.CurrentPackage.
                                        Database.GetPictureDefinition(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.InfoPicturesFirstId));

                                    // Language pictures are used only when the package's category
                                    // structure version supports them and the definition has
                                    // language entries. Otherwise definitionIndex stays -1 and the
                                    // generic thumbnail is used.
                                    if ((VersionManager.CategoryVersionManagesLanguagePictures(
                                        GigaTouchGlobal.CurrentPackage.Database.CategoryStructureVersion)) &&
                                        (originalInfoPicture.LanguagePictures != null))
                                    {
                                        definitionIndex = originalInfoPicture.GetDefinitionIndex(
                                            GigaTouchGlobal.CurrentPackage.CurrentLanguageId, out messageLanguageIndex);
                                    }

                                    // Both the definition index and the language index must have
                                    // been found before the language-specific thumbnail is shown.
                                    if ((definitionIndex != -1) && (messageLanguageIndex != -1))
                                    {
                                        cmdInfoPicture.Appearance.Image = originalInfoPicture.LanguagePictures[definitionIndex].Thumb;
                                    }
                                    else
                                    {
                                        cmdInfoPicture.Appearance.Image = originalInfoPicture.Thumb;
                                    }
                                    // Shows the flag for messageLanguageIndex, which is the value
                                    // left by the lookup above or, if that was skipped, by the
                                    // Description2 text.
                                    picInfoFlag.Image = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(messageLanguageIndex);

                                    // Selection pictures
                                    originalSelectionPicture = new XmlCommon_Picture(GigaTouchGlobal.CurrentPackage.
                                        Database.GetPictureDefinition(product.Id + 
                                        GigaTouchGlobal.CurrentPackage.Database.Products.SelectionPicturesFirstId));
                                    // Reset so the info picture's index does not carry over to the
                                    // selection picture.
                                    definitionIndex = -1;

                                    // Same version and presence check as for the info picture.
                                    if ((VersionManager.CategoryVersionManagesLanguagePictures(
                                        GigaTouchGlobal.CurrentPackage.Database.CategoryStructureVersion)) &&
                                        (originalSelectionPicture.LanguagePictures != null))
                                    {
                                        definitionIndex = originalSelectionPicture.GetDefinitionIndex(
                                            GigaTouchGlobal.CurrentPackage.CurrentLanguageId, out messageLanguageIndex);
                                    }

                                    // Same two-index test as for the info picture.
                                    if ((definitionIndex != -1) && (messageLanguageIndex != -1))
                                    {
                                        cmdSelectionPicture.Appearance.Image = originalSelectionPicture.LanguagePictures[definitionIndex].Thumb;
                                    }
                                    else
                                    {
                                        cmdSelectionPicture.Appearance.Image = originalSelectionPicture.Thumb;
                                    }
                                    // Selection picture flag, taken from whatever
                                    // messageLanguageIndex holds at this point.
                                    picSelectionFlag.Image = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(messageLanguageIndex);

                                    // Category table for the package. Its first flag is false
                                    // here, unlike the database branch.
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                        retCode = GigaTouch.Editors.editorCategories.CategoriesToDataTable(GigaTouchGlobal.CurrentPackage.Database.Categories, false, true, true, out dtb);

                                    // Binds, formats and then ticks the linked categories, in the
                                    // same order as the database branch.
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        cmbLink.DataSource = dtb;
                                        cmbLink.DataBind();

                                        retCode = FormatCheckCombo(cmbLink);
                                    }

                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                        retCode = this.CheckItems(cmbLink, product.Links);
                                }
                            }
                            else
                            {
                                // Missing product collection in the package.
                                retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                            }
                        }
                        else
                        {
                            // Missing Database object in the package.
                            retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                        }
                    }
                    else
                    {
                        // No current package.
                        retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                    }

                }

                // Access rules are applied only after a successful load. A failed load keeps the
                // state that Clear left.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // A product with internal id 0 is treated as a template, and a template is
                    // always made editable, whatever its stored ReadOnly value.
                    isTemplate = (product.Id == 0);
                    if (isTemplate)
                    {
                        product.ReadOnly = false;
                    }

                    // A read-only product disables the whole grpBack group, so none of its
                    // controls can be used.
                    if (product.ReadOnly)
                    {
                        grpBack.Enabled = false;
                    }
                    else
                    {
                        // Editable layout. The id is hidden and stays read-only, the code is
                        // locked only for a template, the obsolete status cannot be changed on a
                        // template, and CreatedOnVM is never editable.
                        grpBack.Enabled = true;
                        grpId.Visible = false;
                        txtId.ReadOnly = true;
                        txtCode.ReadOnly = isTemplate;
                        txtBarcode.ReadOnly = false;
                        cmdName.Enabled = true;
                        cmdGenerateName.Enabled = true;
                        cmdDescription1.Enabled = true;
                        cmdDescription2.Enabled = true;
                        grpObsolete.Enabled = (!isTemplate);
                        grpCreatedOnVM.Enabled = false;
                        // The price groups are shown only for a package product, matching the
                        // branch that loaded the prices.
                        grpPrices.Visible = (!isDatabaseGT);
                        grpPriceLines.Visible = (!isDatabaseGT);
                        grpPrices.Enabled = true;
                        grpPriceLines.Enabled = true;
                        grpSelectionPicture.Enabled = true;
                        grpInfoPicture.Enabled = true;

                        // Whether the picture flags are visible depends on the package's product
                        // structure version. In the database branch they keep whatever visibility
                        // they already had.
                        if (!isDatabaseGT)
                        {
                            picInfoFlag.Visible  = VersionManager.ProductVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.Database.ProductStructureVersion);
                            picSelectionFlag.Visible = VersionManager.ProductVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.Database.ProductStructureVersion);
                        }
                    }

                   
                }
                // Runs after either branch and even when loading failed, while initializing is
                // still true.
                this.CheckConfirmability();

                // Calls the combo handler directly, with this control as sender and empty
                // arguments, so the link display is refreshed once without a real text change.
                cmbLink_TextChanged(this, new EventArgs());
            }
            catch (Exception exc)
            {
                // Logs the exception and turns it into the return code. The steps left in the try
                // block are skipped.
                retCode = GigaTouchGlobal.WriteException(exc);
            }

            // Placed after try/catch so the flag is cleared on every path before the code is
            // returned.
            initializing = false;
            return (retCode);
        }


        #endregion
    }

    #endregion

}
