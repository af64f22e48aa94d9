/*
 * A WinForms control that loads one category, either from the local GT database or from the
 * current package, and shows its dates, codes, localized name, visibility, thumbnail and linked
 * products. Init chooses the source through isDatabaseGT and stores the loaded category.
 * CheckConfirmability and the Code property later read that stored state. CheckConfirmability
 * validates the code and the name, then raises EnablePopupCommand to enable or disable the host's
 * confirm command while cancel always stays enabled. The constructor only builds the designer
 * controls, so Init must run before the control holds any category data.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using GigaTouchGlobal = GigaTouch.GigaTouchGlobal;

using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Editors;
using GigaTouch.Localization;
using GigaTouch.XmlConversion;
using GigaTouch.GTGlobal;

namespace GigaTouch.PopupScreen
{
	public partial class EditCategoryPopup : UserControl
	{
		/// <summary>
		/// Returns the GT code of the category that Init loaded. Before a successful Init, category
		/// is null and this getter throws.
		/// </summary>
		public string Code
		{
			get
			{
				return this.category.CodeGT;
			}
		}

		/// <summary>
		/// Column-name keys. Id, Name and Picture are also passed to LocalizationManager as the
		/// keys for the matching labels.
		/// </summary>
		private const string columnName_Id = "Id";
		private const string columnName_Picture = "Picture";
		private const string columnName_Name = "Name";
		private const string columnName_Text = "Text";

		/// <summary>
		/// True only while Init runs. Init clears it after its try/catch, so it is reset even when
		/// loading throws.
		/// </summary>
		private bool initializing;

		private EditCategoryPopup.CategoryMessageInfo currentMessageInfo;

		/// <summary>
		/// Set by GetCategory in Init. Its Id is the base for the name and picture ids and decides
		/// template mode, and CheckConfirmability compares other categories' Ids against it.
		/// </summary>
		private XmlCommon_Category category;
		/// <summary>
		/// Built in Init from the picture definition at the category's picture id. It supplies the
		/// default thumbnail and any per-language thumbnails.
		/// </summary>
		private XmlCommon_Picture originalPicture;
		private XmlCommon_Picture currentPicture;
		private XmlCommon_Picture editedPicture;
		/// <summary>
		/// The name message found at the category's name id, read from whichever source
		/// isDatabaseGT selects.
		/// </summary>
		private XmlCommon_Message name;

		/// <summary>
		/// Selects the data source: true reads GigaTouchGlobal.LocalDatabase, false reads
		/// GigaTouchGlobal.CurrentPackage. Init sets it first, and CheckConfirmability reads it
		/// again for the duplicate-code lookup.
		/// </summary>
		private bool isDatabaseGT;

		//Data for pictures
		private int pBoxWidth;
		private int pBoxHeight;

		private int picWidth;
		private int picHeight;
		private long picSize;

		private GigaTouchGlobal.MMIDataLocation picLocation;

		//Various strings
		private string initialCode = "";
		private string language_isDefault = "";
		private string language_isSpecific = "";
		private string language_cmdSetDefault = "";
		private string language_cmdSetSpecific = "";
		private string picFullName = "";
		private int selectedLanguage = -1;
		/// <summary>
		/// The code passed to Init, stored before any lookup, so it is kept even when the category
		/// is not found.
		/// </summary>
		private string originalCode = "";

		//Confirm edit messages strings
		private string validCodeMessage = "";
		private string invalidCodeMessage = "";
		private string validNameMessage = "";
		private string invalidNameMessage = "";
		private string validLinkMessage = "";
		private string invalidLinkMessage = "";

		public bool SettingsEdited;
		public bool PicturesEdited;
		public bool MessagesEdited;

		/// <summary>
		/// True when the loaded category has Id 0. A template stays editable, but its code cannot
		/// be changed and its name is not validated.
		/// </summary>
		private bool isTemplate;

		/// <summary>
		/// Builds only the designer controls. Init must be called afterwards to load a category.
		/// </summary>
		public EditCategoryPopup()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Loads the category with code pCategoryCode and fills the controls, returning the first
		/// non-Ok code met or the code produced by WriteException. Each step after GetCategory runs
		/// only while retCode is still Ok, so one failure skips the remaining loading. Validation
		/// and the link refresh still run at the end.
		/// </summary>
		internal GigaTouchGlobal.RetCodes Init(string pCategoryCode, bool pIsDatabaseGT)
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			int languageId = -1;
			int pictureIndex = -1;
			DataTable productsTable = null;

			try
			{
				this.originalCode = pCategoryCode;
				// The flag is raised before any control is filled, so that handlers can tell
				// loading apart from user edits.
				this.initializing = true;
				this.isDatabaseGT = pIsDatabaseGT;

				this.Clear();
				// Localized texts are loaded before the data because CheckConfirmability later
				// needs the valid and invalid messages.
				this.InitTextes();
				this.InitColors();

				// The two branches mirror each other. They differ in the version check on language
				// pictures, the extra languageId test, the first flag passed to
				// ProductsToDataTable, and the object that provides GetMessage.
				if (this.isDatabaseGT)
				{
					// When the database or its category list is not loaded, no lookup is attempted
					// and NoRowSelected is returned.
					if (GigaTouchGlobal.LocalDatabase != null
						&& GigaTouchGlobal.LocalDatabase.Database != null
						&& GigaTouchGlobal.LocalDatabase.Database.Categories != null)
					{
						retCode = GigaTouchGlobal.LocalDatabase.Database.GetCategory(pCategoryCode, out this.category);

						if (retCode == GigaTouchGlobal.RetCodes.Ok && this.category != null)
						{
							// Dates are shown as the long date and long time in the current
							// culture, joined by a space.
							this.lblCreationValue.Text = this.category.CreationDateTime.ToLongDateString() + " " + this.category.CreationDateTime.ToLongTimeString();
							this.lblLastEditValue.Text = this.category.LastEditDateTime.ToLongDateString() + " " + this.category.LastEditDateTime.ToLongTimeString();

							this.txtId.Text = this.category.Id.ToString();
							this.txtCode.Text = this.category.CodeGT;
							this.initialCode = this.category.CodeGT;
							this.txtCodeVM.Text = this.category.CodeVM;
							this.txtCodeNW.Text = this.category.CodeNW;

							// The name message id is the category Id offset by NamesFirstId. For
							// example, Id 5 with NamesFirstId 1000 gives 1005.
							int nameId = this.category.Id + GigaTouchGlobal.LocalDatabase.Database.Categories.NamesFirstId;
							// GetText also returns, in languageId, the language the text was found
							// in, and that language's flag is shown next to the name.
							this.cmdName.Text = GigaTouchGlobal.LocalDatabase.GetText(nameId, out languageId);
							this.picNameFlag.Image = GigaTouchGlobal.LocalDatabase.GetLanguageFlag(languageId);
							this.name = GigaTouchGlobal.LocalDatabase.GetMessage(nameId);

							this.chkVisible.Checked = this.category.Visible;

							// The picture id uses the same offset scheme with PicturesFirstId. For
							// example, Id 5 with PicturesFirstId 2000 gives 2000 + 5 = 2005.
							int pictureId = this.category.Id + GigaTouchGlobal.LocalDatabase.Database.Categories.PicturesFirstId;
							this.originalPicture = new XmlCommon_Picture(GigaTouchGlobal.LocalDatabase.Database.GetPictureDefinition(pictureId));

							// pictureIndex stays -1 when the picture has no per-language entries,
							// and the default thumbnail is then used.
							if (this.originalPicture.LanguagePictures != null)
								pictureIndex = this.originalPicture.GetDefinitionIndex(GigaTouchGlobal.LocalDatabase.CurrentLanguageId, out languageId);

							// The button shows the thumbnail for the current language when one
							// exists, otherwise the picture's default thumbnail.
							if (pictureIndex != -1)
								this.cmdPicture.Appearance.Image = this.originalPicture.LanguagePictures[pictureIndex].Thumb;
							else
								this.cmdPicture.Appearance.Image = this.originalPicture.Thumb;

							this.picPicFlag.Image = GigaTouchGlobal.LocalDatabase.GetLanguageFlag(languageId);

							if (retCode == GigaTouchGlobal.RetCodes.Ok)
								retCode = editorProducts.ProductsToDataTable(GigaTouchGlobal.LocalDatabase.Database.Products, true, true, true, out productsTable);

							if (retCode == GigaTouchGlobal.RetCodes.Ok)
							{
								// The table is bound and formatted first, and then CheckItems
								// marks the products listed in category.Links.
								this.cmbLink.DataSource = productsTable;
								this.cmbLink.DataBind();
								retCode = this.FormatCheckCombo(this.cmbLink);
							}

							if (retCode == GigaTouchGlobal.RetCodes.Ok)
								retCode = this.CheckItems(this.cmbLink, this.category.Links);
						}
					}
					else
					{
						// NoRowSelected here means the local source was not available.
						retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
					}
				}
				else
				{
					// The package path fills the same controls from
					// GigaTouchGlobal.CurrentPackage.
					if (GigaTouchGlobal.CurrentPackage != null
						&& GigaTouchGlobal.CurrentPackage.Database != null
						&& GigaTouchGlobal.CurrentPackage.Database.Categories != null)
					{
						retCode = GigaTouchGlobal.CurrentPackage.Database.GetCategory(pCategoryCode, out this.category);

						if (retCode == GigaTouchGlobal.RetCodes.Ok && this.category != null)
						{
							this.lblCreationValue.Text = this.category.CreationDateTime.ToLongDateString() + " " + this.category.CreationDateTime.ToLongTimeString();
							this.lblLastEditValue.Text = this.category.LastEditDateTime.ToLongDateString() + " " + this.category.LastEditDateTime.ToLongTimeString();

							this.txtId.Text = this.category.Id.ToString();
							this.txtCode.Text = this.category.CodeGT;
							this.initialCode = this.category.CodeGT;
							this.txtCodeVM.Text = this.category.CodeVM;
							this.txtCodeNW.Text = this.category.CodeNW;

							int nameId = this.category.Id + GigaTouchGlobal.CurrentPackage.Database.Categories.NamesFirstId;
							this.cmdName.Text = GigaTouchGlobal.CurrentPackage.GetText(nameId, out languageId);
							this.picNameFlag.Image = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(languageId);
							this.name = GigaTouchGlobal.CurrentPackage.Database.GetMessage(nameId);

							this.chkVisible.Checked = this.category.Visible;

							int pictureId = this.category.Id + GigaTouchGlobal.CurrentPackage.Database.Categories.PicturesFirstId;
							this.originalPicture = new XmlCommon_Picture(GigaTouchGlobal.CurrentPackage.Database.GetPictureDefinition(pictureId));

							// Per-language pictures are only looked up when the package's
							// CategoryStructureVersion supports them. Older packages always show
							// the default thumbnail.
							if (VersionManager.CategoryVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.Database.CategoryStructureVersion)
								&& this.originalPicture.LanguagePictures != null)
							{
								pictureIndex = this.originalPicture.GetDefinitionIndex(GigaTouchGlobal.CurrentPackage.CurrentLanguageId, out languageId);
							}

							// This branch also requires a found languageId before it uses the
							// per-language thumbnail.
							if (pictureIndex != -1 && languageId != -1)
								this.cmdPicture.Appearance.Image = this.originalPicture.LanguagePictures[pictureIndex].Thumb;
							else
								this.cmdPicture.Appearance.Image = this.originalPicture.Thumb;

							this.picPicFlag.Image = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(languageId);

							if (retCode == GigaTouchGlobal.RetCodes.Ok)
								retCode = editorProducts.ProductsToDataTable(GigaTouchGlobal.CurrentPackage.Database.Products, false, true, true, out productsTable);

							if (retCode == GigaTouchGlobal.RetCodes.Ok)
							{
								this.cmbLink.DataSource = productsTable;
								this.cmbLink.DataBind();
								retCode = this.FormatCheckCombo(this.cmbLink);
							}

							if (retCode == GigaTouchGlobal.RetCodes.Ok)
								retCode = this.CheckItems(this.cmbLink, this.category.Links);
						}
					}
					else
					{
						retCode = GigaTouchGlobal.RetCodes.NoRowSelected;
					}
				}

				// Editing rights are applied only after a successful load, so on failure the
				// controls keep their designer state.
				if (retCode == GigaTouchGlobal.RetCodes.Ok)
				{
					// Id 0 marks the template. ReadOnly is forced off so the template can be
					// edited, while txtCode becomes read-only below.
					this.isTemplate = (this.category.Id == 0);
					if (this.isTemplate)
						this.category.ReadOnly = false;

					// A read-only category disables the whole back panel. Otherwise the Id and
					// external code groups are hidden, and the editable groups are enabled.
					if (this.category.ReadOnly)
					{
						this.grpBack.Enabled = false;
					}
					else
					{
						this.grpBack.Enabled = true;
						this.grpId.Visible = false;
						this.txtId.ReadOnly = true;
						this.txtCode.ReadOnly = this.isTemplate;
						this.grpCodeVM.Visible = false;
						this.grpCodeNW.Visible = false;
						this.cmdName.Enabled = true;
						this.grpVisible.Enabled = true;
						this.grpPicture.Enabled = true;
						this.grpLink.Enabled = true;

						// For packages, the picture flag is shown only when the product structure
						// version supports language pictures.
						if (!this.isDatabaseGT)
							this.picPicFlag.Visible = VersionManager.ProductVersionManagesLanguagePictures(GigaTouchGlobal.CurrentPackage.Database.ProductStructureVersion);
					}
				}

				// Runs even after a failed load, so the confirm command always reflects the
				// current field state.
				this.CheckConfirmability();
				// The TextChanged handler is invoked directly so the link state is refreshed once
				// after binding, without waiting for user input.
				this.cmbLink_TextChanged(this, new EventArgs());
			}
			catch (Exception ex)
			{
				// The exception is logged, and the code returned by WriteException becomes Init's
				// result.
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			this.initializing = false;
			return retCode;
		}

		/// <summary>
		/// Loads every label, button text, tooltip and validation message from LocalizationManager.
		/// </summary>
		private void InitTextes()
		{
			this.lblInstructions.Text = LocalizationManager.GetString("CategoryEditorInstructions");
			this.lblCreationTitle.Text = LocalizationManager.GetString("CreationDateTime");
			this.lblLastEditTitle.Text = LocalizationManager.GetString("LastEditDateTime");
			this.lblId.Text = LocalizationManager.GetString(columnName_Id);
			this.lblCode.Text = LocalizationManager.GetString("Code");
			this.lblCodeVM.Text = LocalizationManager.GetString("Code") + " VM";
			this.lblCodeNW.Text = LocalizationManager.GetString("Code") + " Alronor";
			this.lblName.Text = LocalizationManager.GetString(columnName_Name);
			this.chkVisible.Text = LocalizationManager.GetString("Visible");
			this.lblPicture.Text = LocalizationManager.GetString(columnName_Picture);
			this.lblLink.Text = LocalizationManager.GetString("Links");
			this.lblPictureEditInstructions.Text = LocalizationManager.GetString("PictureEditInstructions");
			this.lblPictureSizeTitle.Text = LocalizationManager.GetString("PictureSize");
			this.lblPictureBoxSizeTitle.Text = LocalizationManager.GetString("PictureBoxSize");

			this.cmdConfirm.Text = LocalizationManager.GetString("cmdName_Ok");
			this.cmdCancel.Text = LocalizationManager.GetString("cmdName_Cancel");
			this.cmdConfirmPictureEdit.Text = LocalizationManager.GetString("cmdName_Ok");
			this.cmdCancelPictureEdit.Text = LocalizationManager.GetString("cmdName_Cancel");

			// The code tooltip combines the max-chars and alphanumeric-only texts, and any "{0}"
			// in it is replaced with the limit.
			string codeToolTip = LocalizationManager.GetString("MaxChars") + " (" + LocalizationManager.GetString("AlphanumericOnly") + ")";
			// 6 matches txtCode.MaxLength set in InitColors, so the tooltip and the editor limit
			// must change together.
			short maxCodeChars = 6;
			this.ultraToolTipManager1.SetUltraToolTip(this.txtCode, new UltraToolTipInfo(codeToolTip.Replace("{0}", maxCodeChars.ToString()), ToolTipImage.Info, "", DefaultableBoolean.True));

			string nameToolTip = LocalizationManager.GetString("MaxChars");
			// The 28-character name limit appears only in this tooltip text and is not enforced in
			// this class.
			short maxNameChars = 28;
			this.ultraToolTipManager1.SetUltraToolTip(this.cmdName, new UltraToolTipInfo(nameToolTip.Replace("{0}", maxNameChars.ToString()), ToolTipImage.Info, "", DefaultableBoolean.True));

			this.validCodeMessage = LocalizationManager.GetString("ValidCategoryCode");
			this.invalidCodeMessage = LocalizationManager.GetString("InvalidCategoryCode");
			this.validLinkMessage = LocalizationManager.GetString("ValidCategoryLink");
			this.invalidLinkMessage = LocalizationManager.GetString("InvalidCategoryLink");
			this.validNameMessage = LocalizationManager.GetString("ValidField");
			this.invalidNameMessage = LocalizationManager.GetString("InvalidField_Empty");

			// Shown in the link combo when no product is selected.
			this.cmbLink.NullText = LocalizationManager.GetString("NoProduct");

			this.cmdLanguageAction.Text = LocalizationManager.GetString("Change");
			this.language_isDefault = LocalizationManager.GetString("LanguageIsDefault");
			this.language_isSpecific = LocalizationManager.GetString("LanguageIsSpecific");
			this.language_cmdSetDefault = LocalizationManager.GetString("LanguageSetToSpecific");
			this.language_cmdSetSpecific = LocalizationManager.GetString("LanguageSetToDefault");
		}

		/// <summary>
		/// Applies the shared GigaTouchGlobal styling and fixed sizes. Exceptions are only logged,
		/// so Init carries on with partly styled controls.
		/// </summary>
		private void InitColors()
		{
			try
			{
				// This is the hard limit on code length. It matches the 6 used in the code
				// tooltip.
				this.txtCode.MaxLength = 6;

				GigaTouchGlobal.StandardizeLabel(ref this.lblCreationTitle);
				GigaTouchGlobal.StandardizeLabel(ref this.lblCreationValue);
				this.lblCreationValue.Appearance.TextHAlign = HAlign.Left;
				GigaTouchGlobal.StandardizeLabel(ref this.lblLastEditTitle);
				GigaTouchGlobal.StandardizeLabel(ref this.lblLastEditValue);
				this.lblLastEditValue.Appearance.TextHAlign = HAlign.Left;

				this.grpBack.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;

				this.grpMessageEdit.Appearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
				this.grpMessageEdit.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
				this.grpMessageEdit.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
				this.grpMessageEdit.BorderStyle = UIElementBorderStyle.Rounded4;

				this.grpPictureEdit.Appearance.BackColor = GigaTouchGlobal.colorBack2_Standard_Available;
				this.grpPictureEdit.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
				this.grpPictureEdit.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
				this.grpPictureEdit.BorderStyle = UIElementBorderStyle.Rounded4;

				this.grpPicturePreview.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
				this.grpPicturePreview.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
				this.grpPicturePreview.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
				this.grpPicturePreview.BorderStyle = UIElementBorderStyle.Rounded4;

				GigaTouchGlobal.StandardizeTitleLabel(ref this.lblInstructions);
				GigaTouchGlobal.StandardizeTitleLabel(ref this.lblMessageEditTitle);
				GigaTouchGlobal.StandardizeTitleLabel(ref this.lblPictureEditTitle);
				GigaTouchGlobal.StandardizeLabel(ref this.lblPictureEditInstructions);
				this.lblPictureEditInstructions.Appearance.TextHAlign = HAlign.Center;

				GigaTouchGlobal.StandardizeLabel(ref this.lblId);
				GigaTouchGlobal.StandardizeTextBox(ref this.txtId);
				GigaTouchGlobal.StandardizeLabel(ref this.lblCode);
				GigaTouchGlobal.StandardizeTextBox(ref this.txtCode);
				GigaTouchGlobal.StandardizeLabel(ref this.lblCodeVM);
				GigaTouchGlobal.StandardizeTextBox(ref this.txtCodeVM);
				GigaTouchGlobal.StandardizeLabel(ref this.lblCodeNW);
				GigaTouchGlobal.StandardizeTextBox(ref this.txtCodeNW);

				GigaTouchGlobal.StandardizeLabel(ref this.lblName);
				GigaTouchGlobal.StandardizePictureBox(ref this.picName);
				GigaTouchGlobal.StandardizePictureBox(ref this.picNameFlag);
				GigaTouchGlobal.StandardizeButton(ref this.cmdName, GigaTouchGlobal.StandardButtonType.TextOnly);

				GigaTouchGlobal.StandardizeCheckBox(ref this.chkVisible, ContentAlignment.MiddleRight);

				GigaTouchGlobal.StandardizeLabel(ref this.lblPicture);
				GigaTouchGlobal.StandardizePictureBox(ref this.picPicFlag);
				GigaTouchGlobal.StandardizeLabel(ref this.lblPicture);
				GigaTouchGlobal.StandardizeButton(ref this.cmdPicture, GigaTouchGlobal.StandardButtonType.ImageOnly);
				// The picture button shows its image at a fixed 50 by 50 size.
				this.cmdPicture.ImageSize = new Size(50, 50);

				GigaTouchGlobal.StandardizePictureBox(ref this.picPicturePreview);
				// The preview stretches to its box without keeping the aspect ratio, and scales
				// only when the image does not fit.
				this.picPicturePreview.MaintainAspectRatio = false;
				this.picPicturePreview.ScaleImage = ScaleImage.OnlyWhenNeeded;

				GigaTouchGlobal.StandardizeLabel(ref this.lblLink);
				GigaTouchGlobal.StandardizePictureBox(ref this.picLink);

				GigaTouchGlobal.StandardizeButton(ref this.cmdCancel, GigaTouchGlobal.StandardButtonType.InLine_ImageOnLeft);
				GigaTouchGlobal.StandardizeButton(ref this.cmdConfirm, GigaTouchGlobal.StandardButtonType.InLine_ImageOnRight);
				GigaTouchGlobal.StandardizeButton(ref this.cmdCancelPictureEdit, GigaTouchGlobal.StandardButtonType.InLine_ImageOnLeft);
				GigaTouchGlobal.StandardizeButton(ref this.cmdConfirmPictureEdit, GigaTouchGlobal.StandardButtonType.InLine_ImageOnRight);
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Decides whether the edit can be confirmed and updates the validation icons and tooltips.
		/// The code is valid when it is non-empty and either unused or used by this same category.
		/// For example, while editing Id 3 with code ABC, the lookup returns Id 3 and the code is
		/// valid; typing the code of Id 7 makes it invalid. For non-template categories, the name
		/// must also be non-empty.
		/// </summary>
		private void CheckConfirmability()
		{
			XmlCommon_Category existingCategory = null;
			bool confirmable = true;

			// The duplicate check runs against the same source that Init loaded from.
			if (this.isDatabaseGT)
				existingCategory = GigaTouchGlobal.LocalDatabase.Database.GetCategory(this.txtCode.Text);
			else
				existingCategory = GigaTouchGlobal.CurrentPackage.Database.GetCategory(this.txtCode.Text);

			if (this.txtCode.Text != "" && (existingCategory == null || existingCategory.Id == this.category.Id))
			{
				this.txtCode.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Valid;
				this.txtCode.Appearance.BorderColor = GigaTouchGlobal.colorFore_Edit_Valid;
				this.picCode.Image = Properties.Resources.stateValid;
				this.ultraToolTipManager1.SetUltraToolTip(this.picCode, new UltraToolTipInfo(this.validCodeMessage, ToolTipImage.Info, "", DefaultableBoolean.True));
			}
			else
			{
				this.txtCode.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
				this.txtCode.Appearance.BorderColor = GigaTouchGlobal.colorFore_Edit_Invalid;
				this.picCode.Image = Properties.Resources.stateInvalid;
				this.ultraToolTipManager1.SetUltraToolTip(this.picCode, new UltraToolTipInfo(this.invalidCodeMessage, ToolTipImage.Info, "", DefaultableBoolean.True));
				confirmable = false;
			}

			// Templates skip the name check, so an empty template name does not block
			// confirmation.
			if (!this.isTemplate)
			{
				if (this.cmdName.Text == "")
				{
					this.picName.Image = Properties.Resources.stateInvalid;
					this.ultraToolTipManager1.SetUltraToolTip(this.picName, new UltraToolTipInfo(this.invalidNameMessage, ToolTipImage.Info, "", DefaultableBoolean.True));
					confirmable = false;
				}
				else
				{
					this.picName.Image = Properties.Resources.stateValid;
					this.ultraToolTipManager1.SetUltraToolTip(this.picName, new UltraToolTipInfo(this.validNameMessage, ToolTipImage.Info, "", DefaultableBoolean.True));
				}
			}

			// The event is invoked directly, so a handler must be attached before Init runs. The
			// positive command follows the validation result, and the negative command is always
			// enabled.
			this.EnablePopupCommand.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, confirmable));
			this.EnablePopupCommand.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, true));
		}

		/// <summary>
		/// Designer container for components such as the tooltip manager.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Designer-created controls, styled in InitColors and filled by InitTextes and Init.
		/// </summary>
		private Infragistics.Win.Misc.UltraLabel lblInstructions;

		/// <summary>
		/// The outer panel. Init disables it for read-only categories.
		/// </summary>
		private Infragistics.Win.Misc.UltraPanel grpBack;

		//Name
		private Infragistics.Win.Misc.UltraPanel grpName;
		/// <summary>
		/// Shows the name text loaded from the name message. CheckConfirmability treats its empty
		/// text as an invalid name.
		/// </summary>
		private Infragistics.Win.Misc.UltraButton cmdName;
		private Infragistics.Win.Misc.UltraLabel lblName;

		//Id
		private Infragistics.Win.Misc.UltraPanel grpId;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtId;
		private Infragistics.Win.Misc.UltraLabel lblId;

		//EDIT
		private Infragistics.Win.Misc.UltraPanel grpMessageEdit;
		private Infragistics.Win.Misc.UltraButton cmdCancel;
		private Infragistics.Win.Misc.UltraButton cmdConfirm;

		//Code
		private Infragistics.Win.Misc.UltraPanel grpCode;
		/// <summary>
		/// The editable GT code, limited to 6 characters. Its text drives the duplicate check in
		/// CheckConfirmability.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCode;
		private Infragistics.Win.Misc.UltraLabel lblCode;

		//Link
		private Infragistics.Win.Misc.UltraPanel grpLink;
		private Infragistics.Win.Misc.UltraLabel lblLink;

		//CodeNW
		private Infragistics.Win.Misc.UltraPanel grpCodeNW;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCodeNW;
		private Infragistics.Win.Misc.UltraLabel lblCodeNW;

		//CodeVM
		private Infragistics.Win.Misc.UltraPanel grpCodeVM;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtCodeVM;
		private Infragistics.Win.Misc.UltraLabel lblCodeVM;

		//Visible
		private Infragistics.Win.Misc.UltraPanel grpVisible;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkVisible;

		private Infragistics.Win.UltraWinGrid.UltraGrid grdMessages;
		private Infragistics.Win.Misc.UltraLabel lblMessageEditTitle;

		private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;

		/// <summary>
		/// Shows the valid or invalid state of the code, with the matching tooltip.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picCode;
		/// <summary>
		/// Lists the products from ProductsToDataTable, with the category's links checked by
		/// CheckItems.
		/// </summary>
		private Infragistics.Win.UltraWinGrid.UltraCombo cmbLink;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picLink;
		/// <summary>
		/// Shows the valid or invalid state of the name for non-template categories.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picName;

		private Infragistics.Win.Misc.UltraPanel grpManagementDateTimes;
		private Infragistics.Win.Misc.UltraLabel lblLastEditTitle;
		private Infragistics.Win.Misc.UltraLabel lblLastEditValue;
		private Infragistics.Win.Misc.UltraLabel lblCreationValue;
		private Infragistics.Win.Misc.UltraLabel lblCreationTitle;

		private Infragistics.Win.Misc.UltraPanel grpPictureEdit;
		private Infragistics.Win.Misc.UltraPanel grpPictureSizes;
		private Infragistics.Win.Misc.UltraPanel grpPictureSize;
		private Infragistics.Win.Misc.UltraLabel lblPictureSizeValue;
		private Infragistics.Win.Misc.UltraLabel lblPictureSizeTitle;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picPictureSize;
		private Infragistics.Win.Misc.UltraPanel grpPictureBoxSize;
		private Infragistics.Win.Misc.UltraLabel lblPictureBoxSizeValue;
		private Infragistics.Win.Misc.UltraLabel lblPictureBoxSizeTitle;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picPictureBoxSize;

		private Infragistics.Win.Misc.UltraPanel grpPicturePreview;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picPicturePreview;
		private Infragistics.Win.Misc.UltraButton cmdPicturePreview;
		private Infragistics.Win.Misc.UltraLabel lblPictureEditInstructions;
		private Infragistics.Win.Misc.UltraLabel lblPictureEditTitle;

		private Infragistics.Win.Misc.UltraButton cmdConfirmPictureEdit;
		private Infragistics.Win.Misc.UltraButton cmdCancelPictureEdit;

		private Infragistics.Win.Misc.UltraPanel grpPicture;
		/// <summary>
		/// Shows the current-language or default thumbnail chosen in Init.
		/// </summary>
		private Infragistics.Win.Misc.UltraButton cmdPicture;
		private Infragistics.Win.Misc.UltraLabel lblPicture;
		/// <summary>
		/// Flags of the languages in which the name and the picture were found.
		/// </summary>
		private UltraPictureBox picNameFlag;
		private UltraPictureBox picPicFlag;
		private UltraPanel grpPictureLanguage;
		private UltraCombo cmbPictureLanguage;
		private Infragistics.Win.Misc.UltraLabel lblLanguage;
		private Infragistics.Win.Misc.UltraButton cmdLanguageAction;
	}
}
