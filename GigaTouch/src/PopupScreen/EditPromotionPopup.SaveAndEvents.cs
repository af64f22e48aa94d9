/*
 * Commits the promotion edit popup: Save copies the form controls into the promotion object, notes
 * which parts changed through the edited flags, and writes each changed part to the package
 * database in a fixed order. The click and value-changed handlers switch the popup between its
 * main panel (grpBack) and one of three overlay editors for messages, prices and pictures. While
 * an overlay is open, grpBack and both popup commands are disabled through the EnablePopupCommand
 * event. The confirm and cancel handlers close the overlays again, and confirm marks the matching
 * edited flag that Save reads. The element option buttons rebind each element combo to dtP or dtC,
 * and that choice decides which column Save reads the code from.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win;
using Infragistics.Documents.Excel;
using Infragistics.Win.UltraWinGrid.ExcelExport;

using GigaTouch.GigaTouchEventArgs;
using GigaTouch.XmlConversion;
using GigaTouch.XmlConversion.Promotions;
using GigaTouch.ReviewPanel;

namespace GigaTouch.PopupScreen
{
	public partial class EditPromotionPopup : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Every save step runs only while retCode is still Ok, so the first failing call stops all
		/// later writes and its code is returned. Values are copied from the controls only when
		/// they differ from the promotion, and each copy raises SettingsEdited or TimeBandsEdited.
		/// Any exception is passed to WriteException and its result is returned, but steps already
		/// written before the exception stay written.
		/// </summary>
		public GigaTouchGlobal.RetCodes Save()
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			List<XmlPromotions_PromotionElement> elements = null;
			int thisProductPriceDefinitionIndex = -1;
			int thatProductPriceDefinitionIndex = -1;

			try {

				// Calling the confirm handlers directly commits an overlay the user left open, so
				// typed but unconfirmed values are not lost. cmdConfirm_Click also sets
				// MessagesEdited, which is read further down in this method.
				if (grpMessageEdit.Visible) {
					cmdConfirm_Click(this, new EventArgs());
				}
				if (grpPriceEdit.Visible) {
					cmdConfirmPrice_Click(this, new EventArgs());
				}
				if (grpPictureEdit.Visible) {
					cmdConfirmPictureEdit_Click(this, new EventArgs());
				}

				// Azzerare i PictureBox
				this.picPicturePreview.Image = Properties.Resources.NoPicture;
				this.cmdPicture.Appearance.Image = Properties.Resources.NoPicture;

				// ---------- Promotions ----------

				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					// Both sides of the comparison are taken after trimming trailing spaces, so
					// "AB  " against a stored "AB" is not a change and does not raise
					// SettingsEdited.
					if (promotion.Code != txtCode.Text.TrimEnd(' ')) {
						promotion.Code = txtCode.Text.TrimEnd(' ');
						SettingsEdited = true;
					}
					if (promotion.Enabled != chkEnabled.Checked) {
						promotion.Enabled = chkEnabled.Checked;
						SettingsEdited = true;
					}
					if (promotion.PriceVisible != chkPriceVisible.Checked) {
						promotion.PriceVisible = chkPriceVisible.Checked;
						SettingsEdited = true;
					}
					if (promotion.StartDate != dteStartDate.Value) {
						promotion.StartDate = dteStartDate.Value;
						SettingsEdited = true;
					}
					if (promotion.EndDate != dteEndDate.Value) {
						promotion.EndDate = dteEndDate.Value;
						SettingsEdited = true;
					}
					// Each time band combo must have an active row; its Id cell is unboxed to int.
					// These changes raise TimeBandsEdited rather than SettingsEdited, and within
					// this method that flag alone does not lead to SavePromotion or SetEdited.
					if (promotion.TimeBandA != (int)(cmbTimebandA.ActiveRow.Cells[columnName_Id].Value)) {
						promotion.TimeBandA = (int)(cmbTimebandA.ActiveRow.Cells[columnName_Id].Value);
						this.TimeBandsEdited = true;
					}
					if (promotion.TimeBandB != (int)(cmbTimebandB.ActiveRow.Cells[columnName_Id].Value)) {
						promotion.TimeBandB = (int)(cmbTimebandB.ActiveRow.Cells[columnName_Id].Value);
						this.TimeBandsEdited = true;
					}
					if (promotion.TimeBandC != (int)(cmbTimebandC.ActiveRow.Cells[columnName_Id].Value)) {
						promotion.TimeBandC = (int)(cmbTimebandC.ActiveRow.Cells[columnName_Id].Value);
						this.TimeBandsEdited = true;
					}

					// OneWayPromotionElements
					if (this.cmbElement1.DataSource != null && this.cmbElement1.ActiveRow != null) {
						if (elements == null) {
							elements = new List<XmlPromotions_PromotionElement>();
						}
						if (optElement1.CheckedIndex == 0) {
							if ((int)(cmbElement1.ActiveRow.Cells[columnName_Id].Value) != -1) {
								elements.Add(new XmlPromotions_PromotionElement(elements.Count, (string)(cmbElement1.ActiveRow.Cells["Code"].Value), GigaTouchGlobal.PromotionElementType.P));
							}
						}
						else {
							if ((int)(cmbElement1.ActiveRow.Cells[columnName_Id].Value) != -1) {
								elements.Add(new XmlPromotions_PromotionElement(elements.Count, (string)(cmbElement1.ActiveRow.Cells["CodeGT"].Value), GigaTouchGlobal.PromotionElementType.C));
							}
						}
					}

					// Same rule as slot 1, applied to the second combo and option set.
					if (this.cmbElement2.DataSource != null && this.cmbElement2.ActiveRow != null) {
						if (elements == null) {
							elements = new List<XmlPromotions_PromotionElement>();
						}
						if (optElement2.CheckedIndex == 0) {
							if ((int)(cmbElement2.ActiveRow.Cells[columnName_Id].Value) != -1) {
								elements.Add(new XmlPromotions_PromotionElement(elements.Count, (string)(cmbElement2.ActiveRow.Cells["Code"].Value), GigaTouchGlobal.PromotionElementType.P));
							}
						}
						else {
							if ((int)(cmbElement2.ActiveRow.Cells[columnName_Id].Value) != -1) {
								elements.Add(new XmlPromotions_PromotionElement(elements.Count, (string)(cmbElement2.ActiveRow.Cells["CodeGT"].Value), GigaTouchGlobal.PromotionElementType.C));
							}
						}
					}

					// Same rule as slot 1, applied to the third combo and option set.
					if (this.cmbElement3.DataSource != null && this.cmbElement3.ActiveRow != null) {
						if (elements == null) {
							elements = new List<XmlPromotions_PromotionElement>();
						}
						if (optElement3.CheckedIndex == 0) {
							if ((int)(cmbElement3.ActiveRow.Cells[columnName_Id].Value) != -1) {
								elements.Add(new XmlPromotions_PromotionElement(elements.Count, (string)(cmbElement3.ActiveRow.Cells["Code"].Value), GigaTouchGlobal.PromotionElementType.P));
							}
						}
						else {
							if ((int)(cmbElement3.ActiveRow.Cells[columnName_Id].Value) != -1) {
								elements.Add(new XmlPromotions_PromotionElement(elements.Count, (string)(cmbElement3.ActiveRow.Cells["CodeGT"].Value), GigaTouchGlobal.PromotionElementType.C));
							}
						}
					}

					// The count is compared first, then code and type position by position, so the
					// same elements in a new order still count as a change. If either list is
					// null, no comparison runs and SettingsEdited keeps its current value.
					if (elements != null && promotion.Elements != null) {
						if (elements.Count != promotion.Elements.Count) {
							SettingsEdited = true;
						}
						else {
							for (int i = 0; ((i < elements.Count) && (i < promotion.Elements.Count)); i++) {
								if ((elements[i].Code != promotion.Elements[i].Code)
									|| (elements[i].ElementType != promotion.Elements[i].ElementType)) {
									SettingsEdited = true;
									break;
								}
							}
						}
					}
					// The element list is replaced whenever SettingsEdited is true, even if the
					// change was only to the code or the dates. When no slot produced an element,
					// the promotion ends up with an empty list.
					if (SettingsEdited) {
						promotion.Elements.Clear();
						if (elements != null) {
							promotion.Elements.AddRange(elements);
						}
					}
				}

				// Only the name message is edited in this popup, so it is the only one saved. It
				// is written before the promotion itself.
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (MessagesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SaveMessage(name);
					}
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (PicturesEdited) {
						// A reworked main picture queues the original file for deletion on package
						// save and takes the current file off that queue. The review package then
						// maps the old file name to the new one. The first return code is replaced
						// by the second call's result.
						if (currentPicture != null) {
							if (currentPicture.Edited) {
								retCode = GigaTouchGlobal.CurrentPackage.AddFileToDeleteOnSave(originalPicture.FullFileName);
								retCode = GigaTouchGlobal.CurrentPackage.RemoveFileToDeleteOnSave(currentPicture.FullFileName);
								if (retCode == GigaTouchGlobal.RetCodes.Ok)
									retCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.UpdateFile(ReviewManager.ReviewGroupType.PromotionPictures, originalPicture.Name_ext, currentPicture.Name_ext);
								currentPicture.Edited = false;
							}
							// The loop starts at index 1, so the language at index 0 is not
							// compared here. For each other language it finds the definition index
							// in the current and the original picture. It then handles three
							// cases: present only in the current picture, present only in the
							// original, or present in both with Edited set. For example, a
							// language missing from the original but defined in the current
							// picture is added to the original and to the review package.
							for (int i = 1; i < GigaTouchGlobal.CurrentPackage.Languages.Languages.Count; i++) {
								if (currentPicture.LanguagePictures != null) {
									thisProductPriceDefinitionIndex = currentPicture.GetDefinitionIndex(GigaTouchGlobal.CurrentPackage.Languages.Languages[i].Id);
								}
								if (originalPicture.LanguagePictures != null) {
									thatProductPriceDefinitionIndex = originalPicture.GetDefinitionIndex(GigaTouchGlobal.CurrentPackage.Languages.Languages[i].Id);
								}
								if ((thisProductPriceDefinitionIndex != -1) && (thatProductPriceDefinitionIndex == -1)) {
									originalPicture.AddLanguagePictureDefinition(currentPicture.LanguagePictures[thisProductPriceDefinitionIndex].LanguageId, currentPicture.LanguagePictures[thisProductPriceDefinitionIndex].FullFileName);
									if (retCode == GigaTouchGlobal.RetCodes.Ok)
										retCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.AddFile(ReviewManager.ReviewGroupType.PromotionPictures, currentPicture.LanguagePictures[thisProductPriceDefinitionIndex], GigaTouchGlobal.CurrentPackage.FlashPath, GigaTouchGlobal.CurrentPackage.SDCardPath, GigaTouchGlobal.CurrentPackage.HddPath, GigaTouchGlobal.CurrentPackage.UsbPath);
									currentPicture.LanguagePictures[thisProductPriceDefinitionIndex].Edited = false;
								}
								if ((thisProductPriceDefinitionIndex == -1) && (thatProductPriceDefinitionIndex != -1)) {
									if (retCode == GigaTouchGlobal.RetCodes.Ok)
										retCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.RemoveFile(ReviewManager.ReviewGroupType.PromotionPictures, originalPicture.LanguagePictures[thatProductPriceDefinitionIndex].FullFileName);
									originalPicture.LanguagePictures.RemoveAt(thatProductPriceDefinitionIndex);
								}
								// When the language is defined on both sides and was edited, the
								// original's entry is replaced by a new XmlCommon_LanguagePicture
								// built from the current one. The Edited mark is then cleared so
								// the change is not applied twice.
								if ((thisProductPriceDefinitionIndex != -1) && (thatProductPriceDefinitionIndex != -1) && (currentPicture.LanguagePictures[thisProductPriceDefinitionIndex].Edited)) {
									if (retCode == GigaTouchGlobal.RetCodes.Ok)
										retCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.UpdateFile(ReviewManager.ReviewGroupType.CategoryPictures, originalPicture.Name_ext, currentPicture.Name_ext);
									originalPicture.LanguagePictures[thatProductPriceDefinitionIndex] = new XmlCommon_LanguagePicture(currentPicture.LanguagePictures[thisProductPriceDefinitionIndex]);
									currentPicture.LanguagePictures[thisProductPriceDefinitionIndex].Edited = false;
								}
							}
						}

						// The picture record is saved once all per-language differences have been
						// applied.
						if (retCode == GigaTouchGlobal.RetCodes.Ok)
							retCode = GigaTouchGlobal.CurrentPackage.Database.SavePicture(currentPicture);
					}
				}

				// ---------- Promotion Prices ----------
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					// All twelve prices share the PricesEdited flag, so one changed price rewrites
					// the whole set. Each SavePrice call runs only while the previous ones
					// returned Ok.
					if (PricesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price1);
					}
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (PricesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price2);
					}
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (PricesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price3);
					}
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (PricesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price4);
					}
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (PricesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price5);
					}
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (PricesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price6);
					}
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (PricesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price7);
					}
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (PricesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price8);
					}
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (PricesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price9);
					}
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (PricesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price10);
					}
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (PricesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price11);
					}
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (PricesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price12);
					}
				}

				// ---------- Promotion Price Lines ----------
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					// All five price lines share the PriceLinesEdited flag and are saved the same
					// way, stopping at the first non-Ok code.
					if (PriceLinesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePriceLine(priceLine1);
					}
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (PriceLinesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePriceLine(priceLine2);
					}
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (PriceLinesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePriceLine(priceLine3);
					}
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (PriceLinesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePriceLine(priceLine4);
					}
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					if (PriceLinesEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePriceLine(priceLine5);
					}
				}


				//Now add the table to set edited, if applicable
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					// The promotion row is written after its messages, pictures, prices and price
					// lines have been saved.
					if (SettingsEdited) {
						retCode = GigaTouchGlobal.CurrentPackage.Database.SavePromotion(promotion);
					}
				}

				// The package content type is marked edited only after every save returned Ok. Any
				// one flag is enough; picture edits also mark the separate PromotionPicture
				// content.
				if (retCode == GigaTouchGlobal.RetCodes.Ok && (SettingsEdited || MessagesEdited || PicturesEdited || PricesEdited || PriceLinesEdited)) {
					GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.PromotionSettings);
				}
				if (retCode == GigaTouchGlobal.RetCodes.Ok && (PicturesEdited)) {
					GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.PromotionPicture);
				}

			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}
			return retCode;
		}

		/// <summary>
		/// Refreshes the thumbnail and size data of the original picture and of each of its
		/// language pictures, then saves the original picture through the database. For the main
		/// picture the thumbnail loads before the sizes; for language pictures the sizes load
		/// first. Exceptions are logged and their code is returned.
		/// </summary>
		public GigaTouchGlobal.RetCodes ReloadThumbs()
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (this.originalPicture != null) {
					this.originalPicture.LoadThumb();
					this.originalPicture.LoadSizes();
					if (this.originalPicture.LanguagePictures != null) {
						for (int j = 0; j < this.originalPicture.LanguagePictures.Count; j++) {
							this.originalPicture.LanguagePictures[j].LoadSizes();
							this.originalPicture.LanguagePictures[j].LoadThumb();
						}
					}
				}

				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					retCode = GigaTouchGlobal.CurrentPackage.Database.SavePicture(originalPicture);
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}
			return retCode;
		}

		/// <summary>
		/// Opens the message overlay for the promotion name. Setting currentMessageInfo tells
		/// cmdConfirm_Click where to store the grid contents. The grid is rebuilt only when the
		/// name has a text list, and a failed build leaves the overlay closed. Both popup commands
		/// are turned off so the popup cannot be confirmed or dismissed while the overlay is open.
		/// </summary>
		private void cmdName_Click(System.Object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (!initializing) {
					if (name != null) {
						currentMessageInfo = PromotionMessageInfo.Name;
						if (name.MessageTextList != null) {
							retCode = CreateAndFormatMessagesGrid(name);
						}
						if (retCode == GigaTouchGlobal.RetCodes.Ok) {
							lblMessageEditTitle.Text = lblName.Text;
							grpBack.Enabled = false;
							grpMessageEdit.Visible = true;
							grpPriceEdit.Visible = false;
							grpPictureEdit.Visible = false;
							if (EnablePopupCommand != null) {
								EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
								EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
							}
						}
					}
				}
			}
			catch (Exception exc) {
				GigaTouchGlobal.WriteException(exc);
			}
		}
		/// <summary>
		/// The option index selects the source table for the first combo: -1 unbinds it, 0 binds
		/// dtP and 1 binds dtC, each formatted for its element type. Save reads the same index to
		/// choose between the "Code" and "CodeGT" columns.
		/// </summary>
		private void optElement1_ValueChanged(object sender, EventArgs e)
		{
			try {
				switch (optElement1.CheckedIndex) {
					case -1:
						cmbElement1.DataSource = null;
						cmbElement1.DataBind();
						break;
					case 0:
						cmbElement1.DataSource = dtP;
						cmbElement1.DataBind();
						FormatCombo(cmbElement1, GigaTouchGlobal.PromotionElementType.P);
						break;
					case 1:
						cmbElement1.DataSource = dtC;
						cmbElement1.DataBind();
						FormatCombo(cmbElement1, GigaTouchGlobal.PromotionElementType.C);
						break;
				}
				SelectElement(this.cmbElement1, null);
			}
			catch (Exception exc) {
				GigaTouchGlobal.WriteException(exc);
			}
		}
		/// <summary>
		/// Same binding rule as optElement1_ValueChanged, for the second combo.
		/// </summary>
		private void optElement2_ValueChanged(object sender, EventArgs e)
		{
			try {
				switch (optElement2.CheckedIndex) {
					case -1:
						cmbElement2.DataSource = null;
						cmbElement2.DataBind();
						break;
					case 0:
						cmbElement2.DataSource = dtP;
						cmbElement2.DataBind();
						FormatCombo(cmbElement2, GigaTouchGlobal.PromotionElementType.P);
						break;
					case 1:
						cmbElement2.DataSource = dtC;
						cmbElement2.DataBind();
						FormatCombo(cmbElement2, GigaTouchGlobal.PromotionElementType.C);
						break;
				}
				SelectElement(this.cmbElement2, null);
			}
			catch (Exception exc) {
				GigaTouchGlobal.WriteException(exc);
			}
		}
		/// <summary>
		/// Same binding rule as optElement1_ValueChanged, for the third combo.
		/// </summary>
		private void optElement3_ValueChanged(object sender, EventArgs e)
		{
			try {
				switch (optElement3.CheckedIndex) {
					case -1:
						cmbElement3.DataSource = null;
						cmbElement3.DataBind();
						break;
					case 0:
						cmbElement3.DataSource = dtP;
						cmbElement3.DataBind();
						FormatCombo(cmbElement3, GigaTouchGlobal.PromotionElementType.P);
						break;
					case 1:
						cmbElement3.DataSource = dtC;
						cmbElement3.DataBind();
						FormatCombo(cmbElement3, GigaTouchGlobal.PromotionElementType.C);
						break;
				}
				SelectElement(this.cmbElement3, null);
			}
			catch (Exception exc) {
				GigaTouchGlobal.WriteException(exc);
			}
		}

		/// <summary>
		/// Closes every overlay without reading the message grid, so the name message keeps its
		/// previous value and MessagesEdited is not set. grpBack is re-enabled only if the
		/// promotion is not read-only. CheckConfirmability is called because opening the overlay
		/// turned both popup commands off.
		/// </summary>
		private void cmdCancel_Click(System.Object sender, System.EventArgs e)
		{
			try {
				if (!initializing) {
					currentMessageInfo = PromotionMessageInfo.None;
					this.grpBack.Enabled = !promotion.ReadOnly;
					grpMessageEdit.Visible = false;
					grpPriceEdit.Visible = false;
					grpPictureEdit.Visible = false;
					CheckConfirmability();
				}
			}
			catch (Exception exc) {
				GigaTouchGlobal.WriteException(exc);
			}
		}

		/// <summary>
		/// Builds a new message from the grid, one text per row, with the language id taken from
		/// the Id cell. The new message copies the old name's group and Id, so it replaces the name
		/// in place and is marked Edited. The button text and flag image come from GetText, whose
		/// defaultIndex output picks the flag. MessagesEdited is set even when no text actually
		/// changed.
		/// </summary>
		private void cmdConfirm_Click(System.Object sender, System.EventArgs e)
		{
			XmlCommon_Message message = null;
			XmlCommon_MessageText messageText = null;
			int defaultIndex = -1;

			try {
				if (!initializing) {
					message = new XmlCommon_Message();
					message.MessageTextList = new List<XmlCommon_MessageText>();
					if (grdMessages.DataSource != null) {
						for (int i = 0; i < grdMessages.Rows.Count; i++) {
							messageText = new XmlCommon_MessageText();
							messageText.LanguageId = (int)(grdMessages.Rows[i].Cells[columnName_Id].Value);
							// A DBNull cell becomes an empty string, so the length check below
							// always has a value to read.
							if (grdMessages.Rows[i].Cells[columnName_Text].Value != DBNull.Value) {
								messageText.Text = (string)(grdMessages.Rows[i].Cells[columnName_Text].Value);
							}
							else {
								messageText.Text = "";
							}
							// Texts are cut to 28 characters; a 30-character entry keeps only its
							// first 28.
							if (messageText.Text.Length > 28) {
								messageText.Text = messageText.Text.Substring(0, 28);
							}
							message.MessageTextList.Add(messageText);
						}
					}
					switch (currentMessageInfo) {
						case PromotionMessageInfo.Name:
							message.MessageGroup = name.MessageGroup;
							message.Id = name.Id;
							message.Edited = true;
							name = message;
							cmdName.Text = GigaTouchGlobal.CurrentPackage.GetText(name, out defaultIndex);
							picNameFlag.Image = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(defaultIndex);
							break;
					}
					currentMessageInfo = PromotionMessageInfo.None;
					this.grpBack.Enabled = !promotion.ReadOnly;
					grpMessageEdit.Visible = false;
					grpPriceEdit.Visible = false;
					grpPictureEdit.Visible = false;
					MessagesEdited = true;
					CheckConfirmability();
				}
			}
			catch (Exception exc) {
				GigaTouchGlobal.WriteException(exc);
			}

		}

		/// <summary>
		/// The popup host uses this event to enable or disable its positive and negative commands.
		/// The handlers in this class raise it directly after a null check.
		/// </summary>
		internal event System.EventHandler<EnablePopupCommandEventArgs> EnablePopupCommand;		
		/// <summary>
		/// The handler is copied to a local before the null check, so an unsubscribe between the
		/// check and the call cannot leave it null. Exceptions thrown by handlers are logged, not
		/// rethrown.
		/// </summary>
		internal virtual void OnEnablePopupCommand(EnablePopupCommandEventArgs e)
		{
			try {
				System.EventHandler<EnablePopupCommandEventArgs> handler = EnablePopupCommand;
				if (handler != null) {
					handler(this, e);
				}
			}
			catch (Exception exc) {
				GigaTouchGlobal.WriteException(exc);
			}
		}

		/// <summary>
		/// The text is first normalized through ToCode and written back, then a product with that
		/// code is looked up. The code is valid when it is non-empty and either no product matches
		/// or the match has the promotion's own Id. For example, a code that belongs to a product
		/// with a different Id is shown invalid and disables the positive command. An empty code is
		/// always invalid, even though the lookup still runs.
		/// </summary>
		private void txtCode_ValueChanged(System.Object sender, System.EventArgs e)
		{
			XmlCommon_Product product = null;

			this.txtCode.Text = GigaTouchGlobal.ToCode(this.txtCode.Text);
			product = GigaTouchGlobal.CurrentPackage.Database.GetProduct(this.txtCode.Text);
			if (this.txtCode.Text != "") {
				if ((product == null) || (product.Id == promotion.Id)) {
					this.txtCode.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Valid;
					this.txtCode.Appearance.BorderColor = GigaTouchGlobal.colorFore_Edit_Valid;
					this.picCode.Image = Properties.Resources.stateValid;
					this.ultraToolTipManager1.SetUltraToolTip(this.picCode, new UltraToolTipInfo(validCodeMessage, ToolTipImage.Info, "", DefaultableBoolean.True));
					if (EnablePopupCommand != null) {
						EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, true));
					}
				}
				else {
					this.txtCode.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
					this.txtCode.Appearance.BorderColor = GigaTouchGlobal.colorFore_Edit_Invalid;
					this.picCode.Image = Properties.Resources.stateInvalid;
					this.ultraToolTipManager1.SetUltraToolTip(this.picCode, new UltraToolTipInfo(invalidCodeMessage, ToolTipImage.Info, "", DefaultableBoolean.True));
					if (EnablePopupCommand != null) {
						EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
					}
				}
			}
			else {
				this.txtCode.Appearance.ForeColor = GigaTouchGlobal.colorFore_Edit_Invalid;
				this.txtCode.Appearance.BorderColor = GigaTouchGlobal.colorFore_Edit_Invalid;
				this.picCode.Image = Properties.Resources.stateInvalid;
				this.ultraToolTipManager1.SetUltraToolTip(this.picCode, new UltraToolTipInfo(invalidCodeMessage, ToolTipImage.Info, "", DefaultableBoolean.True));
				if (EnablePopupCommand != null) {
					EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
				}
			}
		}
		/// <summary>
		/// The overlay opens only when the first three prices exist. price4 to price12 are passed
		/// as they are, whether or not they are null. currentPriceInfo tells the shared price
		/// overlay that it is editing prices, not price lines.
		/// </summary>
		private void cmdPrices_Click(System.Object sender, System.EventArgs e)
		{
			try {
				if (!initializing) {
					if ((price1 != null) && (price2 != null) && (price3 != null)) {
						currentPriceInfo = ProductPriceInfo.Prices;
						if (CreateAndFormatPricesGrid(price1, price2, price3, price4, price5, price6, price7, price8, price9, price10, price11, price12) == GigaTouchGlobal.RetCodes.Ok) {
							lblPriceEditTitle.Text = lblPrices.Text;
							grpBack.Enabled = false;
							grpMessageEdit.Visible = false;
							grpPriceEdit.Visible = true;
							grpPictureEdit.Visible = false;
							if (EnablePopupCommand != null) {
								EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
								EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
							}

						}
					}
				}
			}
			catch (Exception exc) {
				GigaTouchGlobal.WriteException(exc);
			}
		}
		/// <summary>
		/// Uses the same price overlay as cmdPrices_Click but requires only priceLine1. The other
		/// four lines are passed as they stand.
		/// </summary>
		private void cmdPriceLines_Click(System.Object sender, System.EventArgs e)
		{
			try {
				if (!initializing) {
					if (priceLine1 != null) {
						currentPriceInfo = ProductPriceInfo.PriceLines;
						if (CreateAndFormatPriceLinesGrid(priceLine1, priceLine2, priceLine3, priceLine4, priceLine5) == GigaTouchGlobal.RetCodes.Ok) {
							lblPriceEditTitle.Text = lblPriceLines.Text;
							grpBack.Enabled = false;
							grpMessageEdit.Visible = false;
							grpPriceEdit.Visible = true;
							grpPictureEdit.Visible = false;
							if (EnablePopupCommand != null) {
								EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
								EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
							}

						}
					}
				}
			}
			catch (Exception exc) {
				GigaTouchGlobal.WriteException(exc);
			}
		}
		/// <summary>
		/// Closes all overlays like cmdCancel_Click does, but clears currentPriceInfo instead of
		/// currentMessageInfo. PricesEdited and PriceLinesEdited are not touched.
		/// </summary>
		private void cmdCancelPrice_Click(System.Object sender, System.EventArgs e)
		{
			try {
				if (!initializing) {
					currentPriceInfo = ProductPriceInfo.None;
					this.grpBack.Enabled = !promotion.ReadOnly;
					grpMessageEdit.Visible = false;
					grpPriceEdit.Visible = false;
					grpPictureEdit.Visible = false;
					CheckConfirmability();
				}
			}
			catch (Exception exc) {
				GigaTouchGlobal.WriteException(exc);
			}
		}

	}
}
