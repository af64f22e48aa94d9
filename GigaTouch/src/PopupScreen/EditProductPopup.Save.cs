/*
 * Writes the edits made in the product popup back to one of two stores: the local database when
 * isDatabaseGT is set, otherwise the current package, which also gets per-content edited flags,
 * review-package updates, prices and price lines. FormatCombo lays out an UltraCombo for picking
 * either a language or a product-like row. Save first confirms any open sub-editor, then copies
 * the text fields into product, reconciles category links, and writes product, messages and
 * pictures in a chain. Each write in that chain runs only while RetCode is still Ok. The
 * class-level edited flags, product and the original/current picture pairs are shared state that
 * the sub-editors set and Save reads and clears. ReloadThumbs reloads thumbnails and sizes of the
 * original pictures and stores them again.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;

using GigaTouch;
using GigaTouch.ReviewPanel;
using GigaTouch.XmlConversion;

namespace GigaTouch.PopupScreen
{
	public partial class EditProductPopup : UserControl
	{
		/// <summary>
		/// Makes the combo read-only with localized headers and picks which band 0 columns show.
		/// Combos whose Name contains "Language" show Id, Name and an optional Flag and display
		/// Name. Others show Id, Code, LabelETL and SelectionPicture, grey out obsolete rows and
		/// display Code. The return value is whatever StandardizeCombo gave, because the catch only
		/// logs.
		/// </summary>
		public GigaTouchGlobal.RetCodes FormatCombo(UltraCombo pCombo)
		{
			GigaTouchGlobal.RetCodes RetCode = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				// The result of StandardizeCombo is kept for the return, but the layout steps
				// below run whatever it is.
				RetCode = GigaTouchGlobal.StandardizeCombo(ref pCombo, false, true);

				// Every column of every band is set to NoEdit so the dropdown can only be used for
				// picking, not typing into cells.
				for(int i = 0; i < pCombo.DisplayLayout.Bands.Count; i++)
				{
					for(int ii = 0; ii < pCombo.DisplayLayout.Bands[i].Columns.Count; ii++)
					{
						pCombo.DisplayLayout.Bands[i].Columns[ii].CellActivation = Activation.NoEdit;
					}
				}

				for(int i = 0; i < pCombo.DisplayLayout.Bands.Count; i++)
				{
					for(int ii = 0; ii < pCombo.DisplayLayout.Bands[i].Columns.Count; ii++)
					{
						// Each caption is looked up by the column Key, so header text depends on
						// the localization table having an entry for that key.
						pCombo.DisplayLayout.Bands[i].Columns[ii].Header.Caption = GigaTouch.Localization.LocalizationManager.GetString(pCombo.DisplayLayout.Bands[i].Columns[ii].Key);
					}
				}

				// The test is a substring match on the control name, so any combo named with
				// "Language" anywhere gets this layout. Only band 0 is adjusted.
				if(pCombo.Name.Contains("Language"))
				{
					pCombo.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
					pCombo.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = false;
					// Flag is the only column checked with Contains first, so a language source
					// without it still formats fully.
					if(pCombo.DisplayLayout.Bands[0].Columns.Contains("Flag"))
					{
						pCombo.DisplayLayout.Bands[0].Columns["Flag"].Hidden = false;
					}
				}
				else
				{
					// Unlike Flag, these keys are used without a Contains check, so the
					// non-language data source is expected to supply Code, LabelETL, Description,
					// SelectionPicture, InfoPicture and Obsolete. Otherwise the catch ends
					// formatting before DisplayMember and Visible are set.
					pCombo.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = true;
					pCombo.DisplayLayout.Bands[0].Columns[columnName_Id].Hidden = false;
					pCombo.DisplayLayout.Bands[0].Columns["Code"].Hidden = false;
					pCombo.DisplayLayout.Bands[0].Columns["LabelETL"].Hidden = false;
					pCombo.DisplayLayout.Bands[0].Columns[columnName_Name].Hidden = true;
					pCombo.DisplayLayout.Bands[0].Columns["Description"].Hidden = true;
					pCombo.DisplayLayout.Bands[0].Columns["SelectionPicture"].Hidden = false;
					pCombo.DisplayLayout.Bands[0].Columns["InfoPicture"].Hidden = true;
					pCombo.DisplayLayout.Bands[0].Columns["Obsolete"].Hidden = true;
				}

				if(!pCombo.Name.Contains("Language"))
				{
					// The Obsolete cell is unboxed straight to bool, so a null or non-bool value
					// throws and stops formatting. Rows with true get the inactive palette, with
					// borders matching the background gradient.
					for(int i = 0; i < pCombo.Rows.Count; i++)
					{
						if((bool)pCombo.Rows[i].Cells["Obsolete"].Value == true)
						{
							pCombo.Rows[i].Appearance.BackColor = GigaTouchGlobal.colorBack1_Inactive_Available;
							pCombo.Rows[i].Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;
							pCombo.Rows[i].Appearance.ForeColor = GigaTouchGlobal.colorFore_Inactive_Available;
							pCombo.Rows[i].Appearance.BorderColor = GigaTouchGlobal.colorBack1_Inactive_Available;
							pCombo.Rows[i].Appearance.BorderColor2 = GigaTouchGlobal.colorBack2_Inactive_Available;
						}
					}
				}

				// DisplayMember sets the column whose value is shown in the closed combo: Name for
				// language lists, Code otherwise.
				if(pCombo.Name.Contains("Language"))
				{
					pCombo.DisplayMember = columnName_Name;
				}
				else
				{
					pCombo.DisplayMember = "Code";
				}

				// Visibility is set last, so a failure anywhere above leaves the combo's
				// visibility as it was.
				pCombo.Visible = true;
			}
			catch(Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}

			return RetCode;
		}

		/// <summary>
		/// Commits the popup's state to storage and returns the first non-Ok code from the write
		/// chain. Writes that already succeeded before a failure stay written. An exception is
		/// logged and WriteException's result is returned instead.
		/// </summary>
		public GigaTouchGlobal.RetCodes Save()
		{
			GigaTouchGlobal.RetCodes RetCode = GigaTouchGlobal.RetCodes.Ok;
			// tempIndex, linkFound and found are reset for each category during link
			// reconciliation. The two definition indexes hold per-language positions in the
			// picture loops.
			int tempIndex = -1;
			bool categorySettingsEdited = false;
			bool promotionSettingsEdited = false;
			bool planogramsEdited = false;
			bool linkFound = false;
			bool found = false;
			int originalLanguageDefinitionIndex = -1;
			int currentLanguageDefinitionIndex = -1;

			try
			{
				// Open sub-editors are confirmed by calling their handlers directly. This folds
				// pending message, price or picture input into the edited flags and objects before
				// the steps below read them.
				if(grpMessageEdit.Visible == true)
				{
					cmdConfirm_Click(this, new EventArgs());
				}
				if(grpPriceEdit.Visible == true)
				{
					cmdConfirmPrice_Click(this, new EventArgs());
				}
				if(grpPictureEdit.Visible == true)
				{
					cmdConfirmPictureEdit_Click(this, new EventArgs());
				}

				// All five preview slots are set back to the NoPicture resource before any picture
				// file is queued for deletion or saved.
				picPicturePreview.Image = GigaTouch.Properties.Resources.NoPicture;
				cmdSelectionPicture.Appearance.Image = GigaTouch.Properties.Resources.NoPicture;
				cmdInfoPicture.Appearance.Image = GigaTouch.Properties.Resources.NoPicture;
				picInfoFlag.Image = GigaTouch.Properties.Resources.NoPicture;
				picSelectionFlag.Image = GigaTouch.Properties.Resources.NoPicture;


				if(RetCode == GigaTouchGlobal.RetCodes.Ok)
				{
					// Only trailing spaces are trimmed, so "A1  " counts as unchanged from "A1"
					// but " A1" does not. Any changed field sets SettingsEdited, which later
					// triggers SaveProduct.
					if(product.Code != txtCode.Text.TrimEnd(' '))
					{
						product.Code = txtCode.Text.TrimEnd(' ');
						SettingsEdited = true;
					}
					if(product.BarCode != txtBarcode.Text.TrimEnd(' '))
					{
						product.BarCode = txtBarcode.Text.TrimEnd(' ');
						SettingsEdited = true;
					}
					if(product.Obsolete != chkObsolete.Checked)
					{
						product.Obsolete = chkObsolete.Checked;
						SettingsEdited = true;
					}
				}

				// Link reconciliation runs only when cmbLink has a data source and checked rows.
				// For each category with a non-null Links list, linkFound says it already links to
				// originalCode and found says its CodeGT is checked. Linked but unchecked: the
				// link is removed. Checked but unlinked: a link is appended. Both or neither:
				// untouched. Example: A links originalCode and B does not; the user checks only B,
				// so A loses that link and B gains one. Categories whose Links is null never gain
				// a link here.
				if(isDatabaseGT == true)
				{
					if(cmbLink.DataSource != null)
					{
						if(cmbLink.CheckedRows != null)
						{
							for(int i = 0; i < GigaTouchGlobal.LocalDatabase.Database.Categories.Categories.Count; i++)
							{
								linkFound = false;
								found = false;
								tempIndex = -1;
								if(GigaTouchGlobal.LocalDatabase.Database.Categories.Categories[i].Links != null)
								{
									for(int ii = 0; ii < GigaTouchGlobal.LocalDatabase.Database.Categories.Categories[i].Links.Count; ii++)
									{
										// The scan stops at the first link whose Code equals
										// originalCode, so only that one position is kept in
										// tempIndex and removed.
										if(GigaTouchGlobal.LocalDatabase.Database.Categories.Categories[i].Links[ii].Code == originalCode)
										{
											linkFound = true;
											tempIndex = ii;
											break;
										}
									}
									for(int ii = 0; ii < cmbLink.CheckedRows.Count; ii++)
									{
										// The CodeGT cell is cast to string and compared with
										// string equality against the category's CodeGT.
										if(GigaTouchGlobal.LocalDatabase.Database.Categories.Categories[i].CodeGT == (string)cmbLink.CheckedRows[ii].Cells["CodeGT"].Value)
										{
											found = true;
											break;
										}
									}

									if((linkFound == true) && (found == false))
									{
										GigaTouchGlobal.LocalDatabase.Database.Categories.Categories[i].Links.RemoveAt(tempIndex);
										// Local-database changes are recorded through
										// LocalDatabase.Edited and LinksEdited. LinksEdited alone
										// is enough to make SaveProduct run below.
										GigaTouchGlobal.LocalDatabase.Edited = true;
										LinksEdited = true;
									}
									if((linkFound == false) && (found == true))
									{
										// The new link's index is the list count before Add, the
										// next free position. It carries product.Code, which may
										// already hold the new code from txtCode rather than
										// originalCode.
										GigaTouchGlobal.LocalDatabase.Database.Categories.Categories[i].Links.Add(new XmlCommon_LinkToProduct(GigaTouchGlobal.LocalDatabase.Database.Categories.Categories[i].Links.Count, product.Code));
										GigaTouchGlobal.LocalDatabase.Edited = true;
										LinksEdited = true;
									}
								}
							}
						}
						// UpdateLinks gets the full category list after reconciliation. It runs
						// whenever cmbLink has a data source, even if CheckedRows was null and no
						// categories were touched.
						product.UpdateLinks(GigaTouchGlobal.LocalDatabase.Database.Categories.Categories);
					}
				}
				else
				{
					// Same reconciliation against the current package. Each change marks the
					// package's CategorySettings content and the categories XML as edited instead
					// of LocalDatabase.Edited.
					if(cmbLink.DataSource != null)
					{
						if(cmbLink.CheckedRows != null)
						{
							for(int i = 0; i < GigaTouchGlobal.CurrentPackage.Database.Categories.Categories.Count; i++)
							{
								linkFound = false;
								found = false;
								tempIndex = -1;
								if(GigaTouchGlobal.CurrentPackage.Database.Categories.Categories[i].Links != null)
								{
									for(int ii = 0; ii < GigaTouchGlobal.CurrentPackage.Database.Categories.Categories[i].Links.Count; ii++)
									{
										if(GigaTouchGlobal.CurrentPackage.Database.Categories.Categories[i].Links[ii].Code == originalCode)
										{
											linkFound = true;
											tempIndex = ii;
											break;
										}
									}
									for(int ii = 0; ii < cmbLink.CheckedRows.Count; ii++)
									{
										if(GigaTouchGlobal.CurrentPackage.Database.Categories.Categories[i].CodeGT == (string)cmbLink.CheckedRows[ii].Cells["CodeGT"].Value)
										{
											found = true;
											break;
										}
									}

									if((linkFound == true) && (found == false))
									{
										GigaTouchGlobal.CurrentPackage.Database.Categories.Categories[i].Links.RemoveAt(tempIndex);
										GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.CategorySettings);
										GigaTouchGlobal.CurrentPackage.Database.CategoriesXml.SetEdited(true);
										LinksEdited = true;
									}
									if((linkFound == false) && (found == true))
									{
										GigaTouchGlobal.CurrentPackage.Database.Categories.Categories[i].Links.Add(new XmlCommon_LinkToProduct(GigaTouchGlobal.CurrentPackage.Database.Categories.Categories[i].Links.Count, product.Code));
										GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.CategorySettings);
										GigaTouchGlobal.CurrentPackage.Database.CategoriesXml.SetEdited(true);
										LinksEdited = true;
									}
								}
							}
						}
						product.UpdateLinks(GigaTouchGlobal.CurrentPackage.Database.Categories.Categories);
					}
				}


				// Persistence phase: every write checks RetCode first, so the order of the blocks
				// below is the order in which a failure cuts the chain short.
				if(isDatabaseGT == true)
				{
					if(RetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						if(SettingsEdited || LinksEdited)
						{
							// SaveProduct runs when either field settings or links changed.
							// initialCode is passed alongside a product whose Code may have been
							// replaced above.
							RetCode = GigaTouchGlobal.LocalDatabase.Database.SaveProduct(product, initialCode);
						}
					}

					// name, description1 and description2 share the single MessagesEdited flag and
					// are always saved together, in that order.
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (MessagesEdited == true))
					{
						RetCode = GigaTouchGlobal.LocalDatabase.Database.SaveMessage(name);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (MessagesEdited == true))
					{
						RetCode = GigaTouchGlobal.LocalDatabase.Database.SaveMessage(description1);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (MessagesEdited == true))
					{
						RetCode = GigaTouchGlobal.LocalDatabase.Database.SaveMessage(description2);
					}

					// When the picture itself was replaced (Edited), the original file is queued
					// for deletion and the current file is taken off that queue, then Edited is
					// cleared. The language loop below then merges per-language definitions into
					// the original picture. SavePicture is called with currentInfoPicture even
					// when it is null.
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (InfoPictureEdited == true))
					{
						if(currentInfoPicture != null)
						{
							if(currentInfoPicture.Edited)
							{
								RetCode = GigaTouchGlobal.LocalDatabase.AddFileToDeleteOnSave(originalInfoPicture.FullFileName);
								RetCode = GigaTouchGlobal.LocalDatabase.RemoveFileToDeleteOnSave(currentInfoPicture.FullFileName);
								currentInfoPicture.Edited = false;
							}
							// Languages are walked from index 1, so the language at index 0 is not
							// merged here.
							for(int ii = 1; ii < GigaTouchGlobal.LocalDatabase.Languages.Languages.Count; ii++)
							{
								if(currentInfoPicture.LanguagePictures != null)
								{
									currentLanguageDefinitionIndex = currentInfoPicture.GetDefinitionIndex(GigaTouchGlobal.LocalDatabase.Languages.Languages[ii].Id);
								}
								if(originalInfoPicture.LanguagePictures != null)
								{
									originalLanguageDefinitionIndex = originalInfoPicture.GetDefinitionIndex(GigaTouchGlobal.LocalDatabase.Languages.Languages[ii].Id);
								}

								// A definition that exists only on the current picture is added to
								// the original by language id and file name, and its Edited flag
								// is cleared.
								if((currentLanguageDefinitionIndex != -1) && (originalLanguageDefinitionIndex == -1))
								{
									originalInfoPicture.AddLanguagePictureDefinition(currentInfoPicture.LanguagePictures[currentLanguageDefinitionIndex].LanguageId, currentInfoPicture.LanguagePictures[currentLanguageDefinitionIndex].FullFileName);
									currentInfoPicture.LanguagePictures[currentLanguageDefinitionIndex].Edited = false;
								}
								// A definition that exists only on the original picture is removed
								// from it.
								if((currentLanguageDefinitionIndex == -1) && (originalLanguageDefinitionIndex != -1))
								{
									originalInfoPicture.LanguagePictures.RemoveAt(originalLanguageDefinitionIndex);
								}

								if((currentLanguageDefinitionIndex != -1) && (originalLanguageDefinitionIndex != -1) && (currentInfoPicture.LanguagePictures[currentLanguageDefinitionIndex].Edited == true))
								{
									// When both exist and the current one is edited, the original
									// slot is replaced with a new XmlCommon_LanguagePicture built
									// from the current one. Clearing Edited keeps a later Save
									// from applying it again.
									originalInfoPicture.LanguagePictures[originalLanguageDefinitionIndex] = new XmlCommon_LanguagePicture(currentInfoPicture.LanguagePictures[currentLanguageDefinitionIndex]);
									currentInfoPicture.LanguagePictures[currentLanguageDefinitionIndex].Edited = false;
								}
							}
						}
						if(RetCode == GigaTouchGlobal.RetCodes.Ok)
						{
							RetCode = GigaTouchGlobal.LocalDatabase.Database.SavePicture(currentInfoPicture);
						}
					}
					// The selection picture goes through the same file-queue and per-language
					// merge as the info picture, then is saved with SavePicture.
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (SelectionPictureEdited == true))
					{
						if(currentSelectionPicture != null)
						{
							if(currentSelectionPicture.Edited)
							{
								RetCode = GigaTouchGlobal.LocalDatabase.AddFileToDeleteOnSave(originalSelectionPicture.FullFileName);
								RetCode = GigaTouchGlobal.LocalDatabase.RemoveFileToDeleteOnSave(currentSelectionPicture.FullFileName);
								currentSelectionPicture.Edited = false;
							}
							for(int ii = 1; ii < GigaTouchGlobal.LocalDatabase.Languages.Languages.Count; ii++)
							{
								// Both indexes are reset for each language, so a picture without
								// LanguagePictures counts as having no definition for that
								// language.
								currentLanguageDefinitionIndex = -1;
								originalLanguageDefinitionIndex = -1;
								if(currentSelectionPicture.LanguagePictures != null)
								{
									currentLanguageDefinitionIndex = currentSelectionPicture.GetDefinitionIndex(GigaTouchGlobal.LocalDatabase.Languages.Languages[ii].Id);
								}
								if(originalSelectionPicture.LanguagePictures != null)
								{
									originalLanguageDefinitionIndex = originalSelectionPicture.GetDefinitionIndex(GigaTouchGlobal.LocalDatabase.Languages.Languages[ii].Id);
								}

								if((currentLanguageDefinitionIndex != -1) && (originalLanguageDefinitionIndex == -1))
								{
									originalSelectionPicture.AddLanguagePictureDefinition(currentSelectionPicture.LanguagePictures[currentLanguageDefinitionIndex].LanguageId, currentSelectionPicture.LanguagePictures[currentLanguageDefinitionIndex].FullFileName);
									currentSelectionPicture.LanguagePictures[currentLanguageDefinitionIndex].Edited = false;
								}
								if((currentLanguageDefinitionIndex == -1) && (originalLanguageDefinitionIndex != -1))
								{
									originalSelectionPicture.LanguagePictures.RemoveAt(originalLanguageDefinitionIndex);
								}

								if((currentLanguageDefinitionIndex != -1) && (originalLanguageDefinitionIndex != -1) && (currentSelectionPicture.LanguagePictures[currentLanguageDefinitionIndex].Edited == true))
								{
									originalSelectionPicture.LanguagePictures[originalLanguageDefinitionIndex] = new XmlCommon_LanguagePicture(currentSelectionPicture.LanguagePictures[currentLanguageDefinitionIndex]);
									currentSelectionPicture.LanguagePictures[currentLanguageDefinitionIndex].Edited = false;
								}
							}
						}
						if(RetCode == GigaTouchGlobal.RetCodes.Ok)
						{
							RetCode = GigaTouchGlobal.LocalDatabase.Database.SavePicture(currentSelectionPicture);
						}
					}
				}
				else
				{
					if(RetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						if(SettingsEdited || LinksEdited)
						{
							// The package SaveProduct reports through out flags whether the save
							// also changed category settings, promotion settings or planograms.
							// Those flags mark the matching package content below.
							RetCode = GigaTouchGlobal.CurrentPackage.Database.SaveProduct(product, initialCode, out categorySettingsEdited, out promotionSettingsEdited, out planogramsEdited);
						}
					}

					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && LinksEdited)
					{
						// After link changes, the package categories are also written to their
						// file; the false argument is passed as is.
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SaveCategoriesOnFile(false);
					}

					if(RetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						if(isDatabaseGT == true)
						{
							if(categorySettingsEdited == true)
							{
								GigaTouchGlobal.LocalDatabase.Edited = true;
							}
						}
						else
						{
							if(categorySettingsEdited == true)
							{
								// Each out flag from SaveProduct marks its own package content
								// type, so only the affected parts are flagged as edited.
								GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.CategorySettings);
							}
							if(promotionSettingsEdited == true)
							{
								GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.PromotionSettings);
							}
							if(planogramsEdited == true)
							{
								GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.Planograms);
							}
						}

						// Any change to settings, messages, either picture, prices or price lines
						// marks ProductSettings. Picture edits additionally mark their own picture
						// content type.
						if((SettingsEdited == true) || (MessagesEdited == true) || (SelectionPictureEdited == true) || (InfoPictureEdited == true) || (PricesEdited == true) || (PriceLinesEdited == true))
						{
							GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.ProductSettings);
						}

						if(SelectionPictureEdited == true)
						{
							GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.ProductSelectionPicture);
						}
						if(InfoPictureEdited == true)
						{
							GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.ProductInfoPicture);
						}
					}

					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (MessagesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SaveMessage(name);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (MessagesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SaveMessage(description1);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (MessagesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SaveMessage(description2);
					}

					// The package info picture is merged as in the local branch, with the review
					// package kept in step. A replaced main file becomes UpdateFile from the
					// original Name_ext to the current one. An added language picture becomes
					// AddFile with the package's flash, SD card, HDD and USB paths. A removed one
					// becomes RemoveFile. Review calls are skipped once RetCode is not Ok, but the
					// picture definitions are still changed.
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (InfoPictureEdited == true))
					{
						if(currentInfoPicture != null)
						{
							if(currentInfoPicture.Edited)
							{
								RetCode = GigaTouchGlobal.CurrentPackage.AddFileToDeleteOnSave(originalInfoPicture.FullFileName);
								RetCode = GigaTouchGlobal.CurrentPackage.RemoveFileToDeleteOnSave(currentInfoPicture.FullFileName);

								if(RetCode == GigaTouchGlobal.RetCodes.Ok)
								{
									RetCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.UpdateFile(ReviewManager.ReviewGroupType.ProductInfoPictures, originalInfoPicture.Name_ext, currentInfoPicture.Name_ext);
								}

								currentInfoPicture.Edited = false;
							}
							for(int ii = 1; ii < GigaTouchGlobal.CurrentPackage.Languages.Languages.Count; ii++)
							{
								if(currentInfoPicture.LanguagePictures != null)
								{
									currentLanguageDefinitionIndex = currentInfoPicture.GetDefinitionIndex(GigaTouchGlobal.CurrentPackage.Languages.Languages[ii].Id);
								}
								if(originalInfoPicture.LanguagePictures != null)
								{
									originalLanguageDefinitionIndex = originalInfoPicture.GetDefinitionIndex(GigaTouchGlobal.CurrentPackage.Languages.Languages[ii].Id);
								}

								if((currentLanguageDefinitionIndex != -1) && (originalLanguageDefinitionIndex == -1))
								{
									originalInfoPicture.AddLanguagePictureDefinition(currentInfoPicture.LanguagePictures[currentLanguageDefinitionIndex].LanguageId, currentInfoPicture.LanguagePictures[currentLanguageDefinitionIndex].FullFileName);
									if(RetCode == GigaTouchGlobal.RetCodes.Ok)
									{
										RetCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.AddFile(ReviewManager.ReviewGroupType.ProductInfoPictures, currentInfoPicture.LanguagePictures[currentLanguageDefinitionIndex], GigaTouchGlobal.CurrentPackage.FlashPath, GigaTouchGlobal.CurrentPackage.SDCardPath, GigaTouchGlobal.CurrentPackage.HddPath, GigaTouchGlobal.CurrentPackage.UsbPath);
									}

									currentInfoPicture.LanguagePictures[currentLanguageDefinitionIndex].Edited = false;
								}
								if((currentLanguageDefinitionIndex == -1) && (originalLanguageDefinitionIndex != -1))
								{
									if(RetCode == GigaTouchGlobal.RetCodes.Ok)
									{
										// RemoveFile reads the definition at
										// originalLanguageDefinitionIndex, so it has to run before
										// RemoveAt shifts the list.
										RetCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.RemoveFile(ReviewManager.ReviewGroupType.ProductInfoPictures, originalInfoPicture.LanguagePictures[originalLanguageDefinitionIndex].FullFileName);
									}

									originalInfoPicture.LanguagePictures.RemoveAt(originalLanguageDefinitionIndex);
								}

								if((currentLanguageDefinitionIndex != -1) && (originalLanguageDefinitionIndex != -1) && (currentInfoPicture.LanguagePictures[currentLanguageDefinitionIndex].Edited == true))
								{
									if(RetCode == GigaTouchGlobal.RetCodes.Ok)
									{
										// When a language picture was edited on both sides, the
										// review entry is updated by the pictures' Name_ext values
										// before the original slot is replaced.
										RetCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.UpdateFile(ReviewManager.ReviewGroupType.ProductInfoPictures, originalInfoPicture.Name_ext, currentInfoPicture.Name_ext);
									}
									originalInfoPicture.LanguagePictures[originalLanguageDefinitionIndex] = new XmlCommon_LanguagePicture(currentInfoPicture.LanguagePictures[currentLanguageDefinitionIndex]);
									currentInfoPicture.LanguagePictures[currentLanguageDefinitionIndex].Edited = false;
								}
							}
						}
						if(RetCode == GigaTouchGlobal.RetCodes.Ok)
						{
							RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePicture(currentInfoPicture);
						}
					}
					// Same as the info picture but under the ProductSelectionPictures review
					// group. Both indexes are reset for each language.
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (SelectionPictureEdited == true))
					{
						if(currentSelectionPicture != null)
						{
							if(currentSelectionPicture.Edited)
							{
								RetCode = GigaTouchGlobal.CurrentPackage.AddFileToDeleteOnSave(originalSelectionPicture.FullFileName);
								RetCode = GigaTouchGlobal.CurrentPackage.RemoveFileToDeleteOnSave(currentSelectionPicture.FullFileName);

								if(RetCode == GigaTouchGlobal.RetCodes.Ok)
								{
									RetCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.UpdateFile(ReviewManager.ReviewGroupType.ProductSelectionPictures, originalSelectionPicture.Name_ext, currentSelectionPicture.Name_ext);
								}

								currentSelectionPicture.Edited = false;
							}
							for(int ii = 1; ii < GigaTouchGlobal.CurrentPackage.Languages.Languages.Count; ii++)
							{
								currentLanguageDefinitionIndex = -1;
								originalLanguageDefinitionIndex = -1;
								if(currentSelectionPicture.LanguagePictures != null)
								{
									currentLanguageDefinitionIndex = currentSelectionPicture.GetDefinitionIndex(GigaTouchGlobal.CurrentPackage.Languages.Languages[ii].Id);
								}
								if(originalSelectionPicture.LanguagePictures != null)
								{
									originalLanguageDefinitionIndex = originalSelectionPicture.GetDefinitionIndex(GigaTouchGlobal.CurrentPackage.Languages.Languages[ii].Id);
								}

								if((currentLanguageDefinitionIndex != -1) && (originalLanguageDefinitionIndex == -1))
								{
									originalSelectionPicture.AddLanguagePictureDefinition(currentSelectionPicture.LanguagePictures[currentLanguageDefinitionIndex].LanguageId, currentSelectionPicture.LanguagePictures[currentLanguageDefinitionIndex].FullFileName);
									if(RetCode == GigaTouchGlobal.RetCodes.Ok)
									{
										RetCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.AddFile(ReviewManager.ReviewGroupType.ProductSelectionPictures, currentSelectionPicture.LanguagePictures[currentLanguageDefinitionIndex], GigaTouchGlobal.CurrentPackage.FlashPath, GigaTouchGlobal.CurrentPackage.SDCardPath, GigaTouchGlobal.CurrentPackage.HddPath, GigaTouchGlobal.CurrentPackage.UsbPath);
									}

									currentSelectionPicture.LanguagePictures[currentLanguageDefinitionIndex].Edited = false;
								}
								if((currentLanguageDefinitionIndex == -1) && (originalLanguageDefinitionIndex != -1))
								{
									if(RetCode == GigaTouchGlobal.RetCodes.Ok)
									{
										RetCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.RemoveFile(ReviewManager.ReviewGroupType.ProductSelectionPictures, originalSelectionPicture.LanguagePictures[originalLanguageDefinitionIndex].FullFileName);
									}

									originalSelectionPicture.LanguagePictures.RemoveAt(originalLanguageDefinitionIndex);
								}

								if((currentLanguageDefinitionIndex != -1) && (originalLanguageDefinitionIndex != -1) && (currentSelectionPicture.LanguagePictures[currentLanguageDefinitionIndex].Edited == true))
								{
									if(RetCode == GigaTouchGlobal.RetCodes.Ok)
									{
										RetCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.UpdateFile(ReviewManager.ReviewGroupType.ProductSelectionPictures, originalSelectionPicture.Name_ext, currentSelectionPicture.Name_ext);
									}
									originalSelectionPicture.LanguagePictures[originalLanguageDefinitionIndex] = new XmlCommon_LanguagePicture(currentSelectionPicture.LanguagePictures[currentLanguageDefinitionIndex]);
									currentSelectionPicture.LanguagePictures[currentLanguageDefinitionIndex].Edited = false;
								}
							}
						}
						if(RetCode == GigaTouchGlobal.RetCodes.Ok)
						{
							RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePicture(currentSelectionPicture);
						}
					}

					// Once PricesEdited is set, all twelve price objects are saved in order from
					// price1 to price12, whichever of them changed. Prices are only written in the
					// package branch.
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PricesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price1);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PricesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price2);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PricesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price3);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PricesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price4);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PricesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price5);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PricesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price6);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PricesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price7);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PricesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price8);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PricesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price9);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PricesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price10);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PricesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price11);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PricesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePrice(price12);
					}

					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PriceLinesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePriceLine(priceLine1);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PriceLinesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePriceLine(priceLine2);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PriceLinesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePriceLine(priceLine3);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PriceLinesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePriceLine(priceLine4);
					}
					if((RetCode == GigaTouchGlobal.RetCodes.Ok) && (PriceLinesEdited == true))
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePriceLine(priceLine5);
					}
				}
			}
			catch(Exception ex)
			{
				// The code returned by WriteException becomes Save's result, replacing whatever
				// RetCode held when the exception was thrown.
				RetCode = GigaTouchGlobal.WriteException(ex);
			}

			return RetCode;
		}

		/// <summary>
		/// Reloads the thumbnail and size data of both original pictures and their language
		/// pictures, then saves both pictures to whichever store isDatabaseGT selects. The main
		/// picture loads its thumbnail before its sizes, while language pictures load sizes first.
		/// Only the loads are guarded by null checks; both SavePicture calls run even if a picture
		/// is null. The selection picture is saved only if saving the info picture returned Ok.
		/// </summary>
		public GigaTouchGlobal.RetCodes ReloadThumbs()
		{
			GigaTouchGlobal.RetCodes RetCode = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if(originalInfoPicture != null)
				{
					originalInfoPicture.LoadThumb();
					originalInfoPicture.LoadSizes();

					if(originalInfoPicture.LanguagePictures != null)
					{
						for(int i = 0; i < originalInfoPicture.LanguagePictures.Count; i++)
						{
							originalInfoPicture.LanguagePictures[i].LoadSizes();
							originalInfoPicture.LanguagePictures[i].LoadThumb();
						}
					}
				}
				if(originalSelectionPicture != null)
				{
					originalSelectionPicture.LoadThumb();
					originalSelectionPicture.LoadSizes();

					if(originalSelectionPicture.LanguagePictures != null)
					{
						for(int i = 0; i < originalSelectionPicture.LanguagePictures.Count; i++)
						{
							originalSelectionPicture.LanguagePictures[i].LoadSizes();
							originalSelectionPicture.LanguagePictures[i].LoadThumb();
						}
					}
				}

				// The same isDatabaseGT switch as in Save picks the local database or the current
				// package as the target.
				if(isDatabaseGT == true)
				{
					if(RetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						RetCode = GigaTouchGlobal.LocalDatabase.Database.SavePicture(originalInfoPicture);
					}

					if(RetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						RetCode = GigaTouchGlobal.LocalDatabase.Database.SavePicture(originalSelectionPicture);
					}
				}
				else
				{
					if(RetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePicture(originalInfoPicture);
					}

					if(RetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						RetCode = GigaTouchGlobal.CurrentPackage.Database.SavePicture(originalSelectionPicture);
					}
				}
			}
			catch(Exception ex)
			{
				// As in Save, an exception's logged result replaces RetCode and is returned.
				RetCode = GigaTouchGlobal.WriteException(ex);
			}

			return RetCode;
		}
	}
}
