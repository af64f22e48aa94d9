/*
 * Loads one promotion, chosen by its code, from the current package's database into this editing
 * control. It shows the creation and edit times, code, name, dates, prices, price lines, picture
 * thumbnail, three time band lists and three product or category element selectors. Init must be
 * called after construction and before Code is read. Each related record is found by adding
 * promotion.Id to a per-kind first-id base. A RetCodes value carries the first failure and gates
 * every later step. At the end the controls are enabled according to the template and read-only
 * status.
 */
#region Using

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinTree;

using GigaTouch.Editors;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.XmlConversion;
using GigaTouch.XmlConversion.Promotions;
using static GigaTouch.GigaTouchGlobal;

#endregion

namespace GigaTouch.PopupScreen
{
	/// <summary>
	/// Summary description for EditPromotionPopup.
	/// </summary>
	public partial class EditPromotionPopup : UserControl
	{
		#region CONSTS

		/// <summary>
		/// Column keys used for both the product table and the category table; Id and Name are set
		/// on both placeholder rows in Init, and Picture only on the category row.
		/// </summary>
		private const string columnName_Id = "Id";		
		private const string columnName_Picture = "Picture";
		private const string columnName_Name = "Name";
		private const string columnName_Text = "Text";
		private const string columnName_Value = "Value";
		
		#endregion

		#region PRIVATE MEMBERS

		#region Control flags

		/// <summary>
		/// Set to true at the start of Init and set back to false only after its try/catch, so it
		/// is cleared even when loading throws.
		/// </summary>
		private bool initializing = false;		// Flags si un form est en cours d'initialisation.
		private PromotionMessageInfo currentMessageInfo = PromotionMessageInfo.None;
		private ProductPriceInfo currentPriceInfo = ProductPriceInfo.None;

		#endregion

		/// <summary>
		/// True when the loaded promotion has Id 0. Such a template is always editable, but its
		/// code box is read-only.
		/// </summary>
		private bool isTemplate;
		/// <summary>
		/// Products table, then categories table, both built in Init; each gets a placeholder row
		/// with Id -1 inserted at index 0.
		/// </summary>
		private DataTable dtP;
		private DataTable dtC;

		/// <summary>
		/// Localized strings cached by InitTextes; each field holds the resource whose key is read
		/// into it there.
		/// </summary>
		private string language_isDefault = "";
		private string language_isSpecific = "";
		private string language_cmdSetDefault = "";
		private string language_cmdSetSpecific = "";
		private string picFullName = "";
		private int selectedLanguage = -1;
		/// <summary>
		/// The code passed to Init, kept before any lookup is made with it.
		/// </summary>
		private string originalCode = "";
		/// <summary>
		/// Localized texts for a valid and an invalid promotion code, loaded once by InitTextes.
		/// </summary>
		private string validCodeMessage = "";
		private string invalidCodeMessage = "";

		#region Controls

		private UltraLabel lblInstructions;
		private UltraPanel grpBack;
		private UltraPanel grpName;
		private UltraButton cmdName;
		private UltraLabel lblName;
		private UltraPanel grpId;
		private UltraTextEditor txtId;
		private UltraLabel lblId;
		private UltraPanel grpMessageEdit;
		private UltraButton cmdCancel;
		private UltraButton cmdConfirm;
		private UltraGrid grdMessages;
		private UltraLabel lblMessageEditTitle;
		private UltraPanel grpCode;
		private UltraTextEditor txtCode;
		private UltraLabel lblCode;
		private UltraPanel grpEnabled;
		private UltraCheckEditor chkEnabled;
		private UltraPanel grpPriceVisible;
		private UltraCheckEditor chkPriceVisible;
		private UltraPanel grpElement1;
		private UltraCombo cmbElement1;
		private UltraOptionSet optElement1;
		private UltraLabel lblElement1;
		private UltraPanel grpElement3;
		private UltraCombo cmbElement3;
		private UltraOptionSet optElement3;
		private UltraLabel lblElement3;
		private UltraPanel grpElement2;
		private UltraCombo cmbElement2;
		private UltraOptionSet optElement2;
		private UltraLabel lblElement2;
		private UltraPanel grpTimeBandC;
		private UltraLabel lblTimeBandC;
		private UltraPanel grpTimeBandB;
		private UltraLabel lblTimeBandB;
		private UltraPanel grpTimeBandA;
		private UltraLabel lblTimeBandA;
		private UltraToolTipManager ultraToolTipManager1;
		private UltraPictureBox picCode;
		private UltraCombo cmbTimebandC;
		private UltraCombo cmbTimebandB;
		private UltraCombo cmbTimebandA;
		private UltraPanel grpPriceEdit;
		private UltraGrid grdPrice;
		private UltraLabel lblPriceEditTitle;
		private UltraButton cmdConfirmPrice;
		private UltraButton cmdCancelPrice;
		private UltraPanel grpPriceLines;
		private UltraButton cmdPriceLines;
		private UltraLabel lblPriceLines;
		private UltraPanel grpPrices;
		private UltraButton cmdPrices;
		private UltraLabel lblPrices;
		private UltraPanel grpEndDate;
		private UltraDateTimeEditor dteEndDate;
		private UltraLabel lblEndDate;
		private UltraPanel grpStartDate;
		private UltraDateTimeEditor dteStartDate;
		private UltraLabel lblStartDate;
		private UltraPanel grpManagementDateTimes;
		private UltraLabel lblLastEditTitle;
		private UltraLabel lblLastEditValue;
		private UltraLabel lblCreationValue;
		private UltraLabel lblCreationTitle;
		private UltraPanel grpPicture;
		private UltraButton cmdPicture;
		private UltraLabel lblPicture;
		private UltraPanel grpPictureEdit;
		private UltraPanel grpPictureSizes;
		private UltraPanel grpPicturePreview;
		private UltraPictureBox picPicturePreview;
		private UltraButton cmdPicturePreview;
		private UltraLabel lblPictureEditInstructions;
		private UltraLabel lblPictureEditTitle;
		private UltraButton cmdConfirmPictureEdit;
		private UltraButton cmdCancelPictureEdit;
		private UltraPictureBox picNameFlag;
		private UltraPanel grpPictureSize;
		private UltraLabel lblPictureSizeValue;
		private UltraLabel lblPictureSizeTitle;
		private UltraPictureBox picPictureSize;
		private UltraPanel grpPictureBoxSize;
		private UltraLabel lblPictureBoxSizeValue;
		private UltraLabel lblPictureBoxSizeTitle;
		private UltraPictureBox picPictureBoxSize;
		private UltraPanel grpPictureLanguage;
		private UltraLabel lblLanguage;
		private UltraButton cmdLanguageAction;
		private UltraCombo cmbPictureLanguage;
		private UltraPictureBox picPicFlag;

		#endregion

		#endregion

		#region PUBLIC MEMBERS

		#region Primary parameters

		/// <summary>
		/// Reads straight from the promotion field, so it throws NullReferenceException until Init
		/// has assigned a promotion.
		/// </summary>
		public string Code
		{
			get { return promotion.Code; }
		}

		#endregion

		#region Data instance members

		/// <summary>
		/// Assigned through the out parameter of GetPromotion in Init; it stays null until then.
		/// </summary>
		internal XmlPromotions_Promotion promotion;
		
		/// <summary>
		/// Built in Init from the picture definition at promotion.Id + PicturesFirstId.
		/// </summary>
		internal XmlCommon_Picture originalPicture;
		internal XmlCommon_Picture currentPicture;
		internal XmlCommon_Picture editedPicture;
		internal XmlCommon_Message name;
		/// <summary>
		/// Each price N is fetched at promotion.Id + PricesNFirstId; for example, Id 5 with a base
		/// of 1000 reads price record 1005.
		/// </summary>
		internal XmlCommon_Price price1;
		internal XmlCommon_Price price2;
		internal XmlCommon_Price price3;
		internal XmlCommon_Price price4;
		internal XmlCommon_Price price5;
		internal XmlCommon_Price price6;
		internal XmlCommon_Price price7;
		internal XmlCommon_Price price8;
		internal XmlCommon_Price price9;
		internal XmlCommon_Price price10;
		internal XmlCommon_Price price11;
		internal XmlCommon_Price price12;
		/// <summary>
		/// Each of the first five price lines is fetched at promotion.Id + PriceLinesNFirstId.
		/// </summary>
		internal XmlCommon_PriceLine priceLine1;
		internal XmlCommon_PriceLine priceLine2;
		internal XmlCommon_PriceLine priceLine3;
		internal XmlCommon_PriceLine priceLine4;
		internal XmlCommon_PriceLine priceLine5;
	
		internal int pBoxWidth;
		internal int pBoxHeight;

		internal int picWidth;
		internal int picHeight;
		internal long picSize;

		internal MMIDataLocation picLocation;	// Emplacement de l'image : locale ou dbase.
		
		#endregion

		#region Edition indicators

		/// <summary>
		/// All start false and Init leaves them unchanged.
		/// </summary>
		public bool SettingsEdited = false;
		public bool PicturesEdited = false;
		public bool MessagesEdited = false;
		public bool PricesEdited = false;
		public bool PriceLinesEdited = false;
		public bool TimeBandsEdited = false;
		
		#endregion
				
		#endregion

		#region INSTANCE

		#region Constructors

		/// <summary>
		/// Only builds the designer controls. Nothing is loaded until Init runs.
		/// </summary>
		public EditPromotionPopup()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#endregion

		#region Init methodd

		/// <summary>
		/// Returns Ok on success. It returns NoRowSelected when the package, its database or the
		/// promotions collection is null. Otherwise it returns the code of the first failing step,
		/// or the value from WriteException if anything throws. Control state is reset and
		/// localized before any data is read.
		/// </summary>
		internal RetCodes Init(string pPromotionCode)
		{
			RetCodes retCode = RetCodes.Ok;
			int selectedLanguageId = -1;
			DataRow templateNoProduct = null;
			DataRow templateNoCategory = null;
			// Stays -1 unless the language-picture lookup runs and finds a definition; -1 selects
			// the generic thumbnail.
			int selectedDefinitionIndex = -1;

			try
			{
				#region Init the promotion object

				// ***************** Initialisation
					originalCode = pPromotionCode;
					// Raised before Clear and the text and color setup change any control, and
					// lowered only at the end of Init.
					initializing = true;		
					Clear();
					InitTextes();
					InitColors();
				// *****************


				#region Init controls according to the promotion data

				if (CurrentPackage != null)
				{
					if (CurrentPackage.Database != null)
					{
						if (CurrentPackage.Database.Promotions != null)
						{
							// The out parameter fills the promotion field; every later block in
							// this branch reads it.
							retCode = CurrentPackage.Database.GetPromotion(pPromotionCode, out promotion);

							if ((retCode == RetCodes.Ok) && (promotion != null))
							{
								#region 1. Panel Management

								// Long date and long time are joined with one space for each
								// timestamp.
								this.lblCreationValue.Text = promotion.CreationDateTime.ToLongDateString() + " " + promotion.CreationDateTime.ToLongTimeString();
								this.lblLastEditValue.Text = promotion.LastEditDateTime.ToLongDateString() + " " + promotion.LastEditDateTime.ToLongTimeString();

								#endregion 1. Panel Management

								#region 2. Panel Properties

								this.txtId.Text = promotion.Id.ToString();
								this.txtCode.Text = promotion.Code;

								// Names.
								this.cmdName.Text = CurrentPackage.GetText(promotion.Id + CurrentPackage.Database.Promotions.NamesFirstId, out selectedLanguageId);
								this.picNameFlag.Image = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(selectedLanguageId);
								// name = the MMI specific Promotion message
								name = CurrentPackage.Database.GetMessage(promotion.Id + CurrentPackage.Database.Promotions.NamesFirstId);
    
								// Enabled
								this.chkEnabled.Checked = promotion.Enabled;

								// Visible
								this.chkPriceVisible.Checked = promotion.PriceVisible;

								// A stored date earlier than the editor's MinDate is replaced with
								// MinDate, so the editor is never given a value below its range.
								// The end date below works the same way.
								if (promotion.StartDate < dteStartDate.MinDate)
								{
									dteStartDate.Value = dteStartDate.MinDate;
								}
								else
								{
									dteStartDate.Value = promotion.StartDate;
								}

								if (promotion.EndDate < dteEndDate.MinDate)
								{
									dteEndDate.Value = dteEndDate.MinDate;
								}
								else
								{
									dteEndDate.Value = promotion.EndDate;
								}
				
								// Get the 12 Promotion Prices
								price1 = CurrentPackage.Database.GetPrice(promotion.Id + CurrentPackage.Database.Promotions.Prices1FirstId);
								price2 = CurrentPackage.Database.GetPrice(promotion.Id + CurrentPackage.Database.Promotions.Prices2FirstId);
								price3 = CurrentPackage.Database.GetPrice(promotion.Id + CurrentPackage.Database.Promotions.Prices3FirstId);
								price4 = CurrentPackage.Database.GetPrice(promotion.Id + CurrentPackage.Database.Promotions.Prices4FirstId);
								price5 = CurrentPackage.Database.GetPrice(promotion.Id + CurrentPackage.Database.Promotions.Prices5FirstId);
								price6 = CurrentPackage.Database.GetPrice(promotion.Id + CurrentPackage.Database.Promotions.Prices6FirstId);
								price7 = CurrentPackage.Database.GetPrice(promotion.Id + CurrentPackage.Database.Promotions.Prices7FirstId);
								price8 = CurrentPackage.Database.GetPrice(promotion.Id + CurrentPackage.Database.Promotions.Prices8FirstId);
								price9 = CurrentPackage.Database.GetPrice(promotion.Id + CurrentPackage.Database.Promotions.Prices9FirstId);
								price10 = CurrentPackage.Database.GetPrice(promotion.Id + CurrentPackage.Database.Promotions.Prices10FirstId);
								price11 = CurrentPackage.Database.GetPrice(promotion.Id + CurrentPackage.Database.Promotions.Prices11FirstId);
								price12 = CurrentPackage.Database.GetPrice(promotion.Id + CurrentPackage.Database.Promotions.Prices12FirstId);

								// Only the first three prices go on the button, followed by an
								// ellipsis. price1 to price3 are dereferenced here, so a missing
								// one throws and Init returns through the catch.
								this.cmdPrices.Text = price1.PriceValueString + " / " + price2.PriceValueString + " / " + price3.PriceValueString + " ...";

								// Get the first 5 Promotion Price Lines
								priceLine1 = CurrentPackage.Database.GetPriceLine(promotion.Id + CurrentPackage.Database.Promotions.PriceLines1FirstId);
								priceLine2 = CurrentPackage.Database.GetPriceLine(promotion.Id + CurrentPackage.Database.Promotions.PriceLines2FirstId);
								priceLine3 = CurrentPackage.Database.GetPriceLine(promotion.Id + CurrentPackage.Database.Promotions.PriceLines3FirstId);
								priceLine4 = CurrentPackage.Database.GetPriceLine(promotion.Id + CurrentPackage.Database.Promotions.PriceLines4FirstId);
								priceLine5 = CurrentPackage.Database.GetPriceLine(promotion.Id + CurrentPackage.Database.Promotions.PriceLines5FirstId);

								#region Display or hide 5 first lines on the button

								// 1. PriceLines buttons : show only the first 5 lines in DBase

								if (priceLine2 == null)
								{
									this.cmdPriceLines.Text = priceLine1.PriceValueString;
								}
								else
								{
									this.cmdPriceLines.Text = priceLine1.PriceValueString + " / " + priceLine2.PriceValueString + " / " + priceLine3.PriceValueString + " / " + priceLine4.PriceValueString + " / " + priceLine5.PriceValueString;
								}

								#endregion Display or hide 5 first lines on the button
							
								#region Picture
								// Picture
								originalPicture = new XmlCommon_Picture(CurrentPackage.Database.GetPictureDefinition(promotion.Id + CurrentPackage.Database.Promotions.PicturesFirstId));

								// Per-language pictures are looked up only when the database's
								// promotion structure version supports them and the picture has a
								// language list. GetDefinitionIndex then reports, for the current
								// language, the definition index and the language id found.
								if (GigaTouch.GTGlobal.VersionManager.PromotionVersionManagesLanguagePictures(CurrentPackage.Database.PromotionStructureVersion) && (originalPicture.LanguagePictures != null))
								{
									selectedDefinitionIndex = originalPicture.GetDefinitionIndex(CurrentPackage.CurrentLanguageId, out selectedLanguageId);
								}

								// Both values must be set to use the language-specific thumb;
								// otherwise the picture's own Thumb is used.
								if ((selectedDefinitionIndex != -1) && (selectedLanguageId != -1))
								{
 										cmdPicture.Appearance.Image = originalPicture.LanguagePictures[selectedDefinitionIndex].Thumb;
								}
								else
								{
										cmdPicture.Appearance.Image = originalPicture.Thumb;
								}

								// When the picture lookup above is skipped, selectedLanguageId
								// still holds the value from the name lookup, so this flag then
								// shows the name's language.
								this.picPicFlag.Image = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(selectedLanguageId);
								#endregion

								#region Timebands

								
								// 8. Lists of timebands

								// cmbTimebandA = promotion time band A list 
								if (retCode == RetCodes.Ok)
								{
									retCode = this.CreateAndFormatTimebandsList(cmbTimebandA);
								}

								if (retCode == RetCodes.Ok)
								{
									retCode = this.SelectTimeband(cmbTimebandA, promotion.TimeBandA);
								}

								// cmbTimebandB = promotion time band B list 
								if (retCode == RetCodes.Ok)
								{
									retCode = this.CreateAndFormatTimebandsList(cmbTimebandB);
								}

								if (retCode == RetCodes.Ok)
								{
									retCode = this.SelectTimeband(cmbTimebandB, promotion.TimeBandB);
								}

								// cmbTimebandC = promotion time band C list 
								if (retCode == RetCodes.Ok)
								{
									retCode = this.CreateAndFormatTimebandsList(cmbTimebandC);
								}

								if (retCode == RetCodes.Ok)
								{
									retCode = this.SelectTimeband(cmbTimebandC, promotion.TimeBandC);
								}

								#endregion Timebands

								#endregion 2. Panel Properties

								#region 3. Panel Elements
								
								// 10. Products and Categories.
								if (retCode == RetCodes.Ok)
								{
									// Both tables are built with the same three flag arguments,
									// and each result is stored through an out parameter.
									retCode = editorProducts.ProductsToDataTable(CurrentPackage.Database.Products, false, true, false, out dtP);
								}
								
								if (retCode == RetCodes.Ok)
								{
									retCode = editorCategories.CategoriesToDataTable(CurrentPackage.Database.Categories, false, true, false, out dtC);
								}                              

								// Insert a fake product line for 'no product'
								if (retCode == RetCodes.Ok)
								{
									#region No Product
									// Create a Template NoProduct Row
									templateNoProduct = dtP.NewRow();

									// Fill the new Row with relevant fake data
									templateNoProduct[columnName_Id] = -1;
									templateNoProduct["Code"] = "000000";
									templateNoProduct["Obsolete"] = true;							
									// Only the label carries the localized "no product" text; the
									// name and description are empty.
									templateNoProduct["LabelETL"] = LocalizationManager.GetString("NoProduct");
									templateNoProduct[columnName_Name] = "";
									templateNoProduct["Description"] = "";
									templateNoProduct["SelectionPicture"] = Properties.Resources.NoPicture;
									templateNoProduct["InfoPicture"] = Properties.Resources.NoPicture;
							
									// Insert the row in the dataTable
									dtP.Rows.InsertAt(templateNoProduct, 0);

									#endregion No Product
							

									#region No Category
									// Create a Template NoCategory Row
									templateNoCategory = dtC.NewRow();

									// Fill the new Row with relevant fake data
									templateNoCategory[columnName_Id] = -1;
									templateNoCategory["CodeGT"] = "000000";
									templateNoCategory["Visible"] = true;
									templateNoCategory[columnName_Name] = LocalizationManager.GetString("NoCategory");							
									templateNoCategory[columnName_Picture] = Properties.Resources.NoPicture;
							    
									// Insert the row in the dataTable
									dtC.Rows.InsertAt(templateNoCategory, 0);

									#endregion No Category
								}

								// Option index 0 is Product and 1 is Category, matching the item
								// labels set in InitTextes. The index is reset to -1 before being
								// set.
								if (retCode == RetCodes.Ok)
								{
									optElement1.CheckedIndex = -1;

									// Guards the Elements[0] access. Without a first element the
									// slot defaults to Product and SelectElement is not called.
									if (promotion.ElementsLength > 0)
									{
										if (promotion.Elements[0].ElementType == GigaTouchGlobal.PromotionElementType.P)
										{
											optElement1.CheckedIndex = 0;
										}
										else
										{
											optElement1.CheckedIndex = 1;
										}
									
										if (retCode == RetCodes.Ok)
										{
											retCode = this.SelectElement(cmbElement1, promotion.Elements[0]);
										}
									}
									else
									{
										optElement1.CheckedIndex = 0;
									}
								}

								// Same pattern for the second slot, guarded by ElementsLength > 1.
								if (retCode == RetCodes.Ok)
								{
									optElement2.CheckedIndex = -1;

									if (promotion.ElementsLength > 1)
									{
										if (promotion.Elements[1].ElementType == GigaTouchGlobal.PromotionElementType.P)
										{
											optElement2.CheckedIndex = 0;
										}
										else
										{
											optElement2.CheckedIndex = 1;
										}

										if (retCode == RetCodes.Ok)
										{
											retCode = this.SelectElement(cmbElement2, promotion.Elements[1]);
										}
									}
									else
									{
										optElement2.CheckedIndex = 0;
									}
								}
								// Same pattern for the third slot, guarded by ElementsLength > 2.
								if (retCode == RetCodes.Ok)
								{
									optElement3.CheckedIndex = -1;

									if (promotion.ElementsLength > 2)
									{
										if (promotion.Elements[2].ElementType == GigaTouchGlobal.PromotionElementType.P)
										{
											optElement3.CheckedIndex = 0;
										}
										else
										{
											optElement3.CheckedIndex = 1;
										}

										if (retCode == RetCodes.Ok)
										{
											retCode = this.SelectElement(cmbElement3, promotion.Elements[2]);
										}
									}
									else
									{
										optElement3.CheckedIndex = 0;
									}
								}

								#endregion 3. Panel Elements

							}
						}
						else
						{
							retCode = RetCodes.NoRowSelected;
						}
					}
					else
					{
						retCode = RetCodes.NoRowSelected;
					}
				}
				else
				{
					retCode = RetCodes.NoRowSelected;
				}

				#endregion Init controls according to the promotion data
			 
	
				// Then init the controls depending on the ReadOnly value
				if (retCode == RetCodes.Ok)
				{
					// Id 0 marks the template. Its ReadOnly flag is forced to false on the loaded
					// object itself, so the template is always editable.
					isTemplate = (promotion.Id == 0);

					if (isTemplate)
					{
						promotion.ReadOnly = false;
					}


					// When read-only, the whole grpBack panel is disabled and its child controls
					// keep their designer state.
					if (promotion.ReadOnly)			// Read only
					{
						this.grpBack.Enabled = false;
					}
					else
					{
						// Panel Management
						this.grpBack.Enabled = true;
	
						// Panel Properties
						this.grpId.Visible = false;
						this.txtId.ReadOnly = true;
						this.txtCode.ReadOnly = isTemplate;
						this.cmdName.Enabled = true;
						this.grpEnabled.Enabled = true;
						this.grpPriceVisible.Enabled = true;
						this.grpStartDate.Enabled = true;
						this.grpEndDate.Enabled = true;
						this.grpPrices.Visible = true;
						this.grpPriceLines.Visible = true;
						this.grpPrices.Enabled = true;
						this.grpPriceLines.Enabled = true;
						this.grpPicture.Enabled = true;
						// The picture flag is shown only when the promotion structure version
						// supports per-language pictures.
						this.picPicFlag.Visible = GigaTouch.GTGlobal.VersionManager.PromotionVersionManagesLanguagePictures(CurrentPackage.Database.PromotionStructureVersion);
						this.optElement1.Enabled = true;
						this.cmbElement1.Enabled = true;
						this.optElement2.Enabled = true;
						this.cmbElement2.Enabled = true;
						this.optElement3.Enabled = true;
						this.cmbElement3.Enabled = true;	
						this.cmbTimebandA.Enabled = true;
						this.cmbTimebandB.Enabled = true;
						this.cmbTimebandC.Enabled = true;
					}
				}

				// Runs whether or not loading succeeded, as long as nothing has thrown before it.
				this.CheckConfirmability();
			 
				#endregion Init the promotion object
			}
			catch (System.Exception excep)
			{
				// Any exception is turned into a RetCodes value by WriteException and returned
				// instead of being rethrown.
				retCode = GigaTouchGlobal.WriteException(excep);
			}

			// Set AFTER the actual form initialization
			initializing = false;

			return retCode;
		}

		/// <summary>
		/// Assigns the localized strings to labels, buttons, option items and tooltips, and caches
		/// the message and language strings in fields. Init calls it after Clear and before any
		/// data is read.
		/// </summary>
		private void InitTextes()
		{

			// 1. Panel Managment
			lblInstructions.Text = LocalizationManager.GetString("PromotionEditorInstructions");
			lblCreationTitle.Text = LocalizationManager.GetString("CreationDateTime");
			this.lblLastEditTitle.Text = LocalizationManager.GetString("LastEditDateTime");

			// 2. Panel Properties
			lblId.Text = LocalizationManager.GetString("Id");
			lblCode.Text = LocalizationManager.GetString("Code");
			lblName.Text = LocalizationManager.GetString("Name");
			chkEnabled.Text = LocalizationManager.GetString("Enabled");
			this.chkPriceVisible.Text = LocalizationManager.GetString("PriceVisible");
			lblPrices.Text = LocalizationManager.GetString("Prices");
			lblPriceLines.Text = LocalizationManager.GetString("PriceLines");
			lblPicture.Text = LocalizationManager.GetString("Picture");
			lblStartDate.Text = LocalizationManager.GetString("StartDate");
			lblEndDate.Text = LocalizationManager.GetString("EndDate");
			// The three element labels share one resource and are told apart by the suffixes #1 to
			// #3.
			this.lblElement1.Text = LocalizationManager.GetString("Elements") + " #1";
			this.lblElement2.Text = LocalizationManager.GetString("Elements") + " #2";
			this.lblElement3.Text = LocalizationManager.GetString("Elements") + " #3";
			this.lblTimeBandA.Text = LocalizationManager.GetString("TimeBandA");
			this.lblTimeBandB.Text = LocalizationManager.GetString("TimeBandB");
			this.lblTimeBandC.Text = LocalizationManager.GetString("TimeBandC");
			this.lblPictureEditInstructions.Text = LocalizationManager.GetString("PictureEditInstructions");
			this.lblPictureSizeTitle.Text = LocalizationManager.GetString("PictureSize");
			this.lblPictureBoxSizeTitle.Text = LocalizationManager.GetString("PictureBoxSize");

			// 3. Panel Elements
			optElement1.Items[0].DisplayText = LocalizationManager.GetString("Product");
			optElement1.Items[1].DisplayText = LocalizationManager.GetString("Category");

			optElement2.Items[0].DisplayText = LocalizationManager.GetString("Product");
			optElement2.Items[1].DisplayText = LocalizationManager.GetString("Category");

			optElement3.Items[0].DisplayText = LocalizationManager.GetString("Product");
			optElement3.Items[1].DisplayText = LocalizationManager.GetString("Category");

			// 4. Panel Properties
			cmdConfirm.Text = LocalizationManager.GetString("cmdName_Ok");
			cmdCancel.Text = LocalizationManager.GetString("cmdName_Cancel");
			
			this.cmdConfirmPrice.Text = LocalizationManager.GetString("cmdName_Ok");
			this.cmdCancelPrice.Text = LocalizationManager.GetString("cmdName_Cancel");
			
			this.cmdConfirmPictureEdit.Text = LocalizationManager.GetString("cmdName_Ok");
			this.cmdCancelPictureEdit.Text = LocalizationManager.GetString("cmdName_Cancel");


			// Replace acts on the whole joined string, so "{0}" becomes 6 here and 28 for the
			// name. For example, a resource "Max {0} chars" gives "Max 6 chars (" followed by the
			// alphanumeric note and ")".
			ultraToolTipManager1.SetUltraToolTip(this.txtCode, new UltraToolTipInfo((LocalizationManager.GetString("MaxChars") + " (" + LocalizationManager.GetString("AlphanumericOnly") + ")").Replace("{0}", (6).ToString()), ToolTipImage.Info, "", DefaultableBoolean.True));
			ultraToolTipManager1.SetUltraToolTip(this.cmdName, new UltraToolTipInfo(LocalizationManager.GetString("MaxChars").Replace("{0}", (28).ToString()), ToolTipImage.Info, "", DefaultableBoolean.True));

			// Both messages are only cached here; this method does not display them.
			validCodeMessage = LocalizationManager.GetString("ValidPromotionCode");
			invalidCodeMessage = LocalizationManager.GetString("InvalidPromotionCode");


			cmdLanguageAction.Text = LocalizationManager.GetString("Change");
			// Four language strings are read once into fields, each from the key named on its
			// line.
			language_isDefault = LocalizationManager.GetString("LanguageIsDefault");
			language_isSpecific = LocalizationManager.GetString("LanguageIsSpecific");
			language_cmdSetDefault = LocalizationManager.GetString("LanguageSetToSpecific");
			language_cmdSetSpecific = LocalizationManager.GetString("LanguageSetToDefault");
		}

		#endregion Init methodd

        #endregion INSTANCE
    }
}
