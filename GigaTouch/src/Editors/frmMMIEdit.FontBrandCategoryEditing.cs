/*
 * Handles the editor's font, brand, category, battery-promo, picture-language and animation edits:
 * each entry point gathers the current ids and offsets from CurrentPackage.MMI or a sub-editor,
 * opens a PopupManager dialog and, when the dialog reports a change, updates or saves package
 * data, refreshes the open editors and marks the affected content types edited. The methods share
 * the errorMessages field: worker methods fill it with a problem line and a solution line when
 * they end with a non-Ok code, and the event handlers show it in a message popup and then clear
 * it. Overloads come in layers, where a parameterless or object-based method collects values and
 * passes them positionally to an int-based overload that runs the dialog. Each method catches
 * exceptions and turns them into a RetCodes value through WriteException.
 */
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.ReviewPanel;
using GigaTouch.XmlConversion;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.Editors
{
	public partial class frmMMIEdit : frmGenericEdit
	{
		#region Methods


		#region Artisan Font Editing Methods

		/// <summary>
		/// Edits a font in preview.
		/// </summary>
		/// <param name="pSelectedObject"></param>
		/// <returns></returns>
		private RetCodes EditFont(StateMachineObjectDefinition pSelectedObject)
		{
			// Changes the font of the selected preview object, or of every sibling label on its
			// keyboard when "apply to all" is ticked, then saves the state machine and globals
			// files. When the chosen font resolves to the same font id as before, the method
			// returns Ok without updating or saving anything.
			RetCodes ret = RetCodes.Ok;
			XmlGlobal_Font oldFont = null;
			XmlGlobal_Font newFont = null;
			bool useForAll = false;
			string extraMessage = "";
			int fontIdToEdit = -1;
			int keyOffset = 0;
			XmlStateMachine_SelectionKeyboardType selectionTemplate = null;
			XmlStateMachine_ParameterKeyboardType parameterTemplate = null;
			XmlStateMachine_ContainerType categoryContainerTemplate = null;
			XmlStateMachine_Label label = null;
			StateMachineObjectDefinition keyboardButtonAssociated = null;
			StateMachineObjectDefinition currentLabel = null;
			int mmiLabelFontId = -1;
			StateMachineObjectDefinition tempCopyPSelected = null;
			bool isMilk = false;
			bool isDrink = false;

			try
			{
				// Works on a new StateMachineObjectDefinition constructed from pSelectedObject
				// rather than on the passed reference.
				tempCopyPSelected = new StateMachineObjectDefinition(pSelectedObject);

				if (tempCopyPSelected != null)
				{
					// A label on a selection keyboard counts as a drink label when the MMI defines
					// a drink button keyboard offset (anything other than -1); this enables the
					// sibling loop over the selection keyboard further down.
					if (GigaTouchGlobal.CurrentPackage.MMI.DrinkButtonIdKeyboardOffset != -1 && tempCopyPSelected.KeyboardType == KeyboardType.Selection && tempCopyPSelected.Type == PreviewableScreenObject.Label)
					{
						isDrink = true;
						extraMessage = GigaTouch.Localization.LocalizationManager.GetString("EditFontForAllSibilings");
					}
					// A label whose container id is in CategoryButtonIds counts as a category
					// label; this test runs after the drink test, so its message wins if both
					// match, and both sibling loops can then run.
					if (GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonIds != null && tempCopyPSelected.ContainerType == PreviewableScreenObject.Button && GigaTouchGlobal.IsIntoList(tempCopyPSelected.ContainerId, GigaTouchGlobal.CurrentPackage.MMI.CategoryButtonIds))
					{
						isMilk = true;
						extraMessage = GigaTouch.Localization.LocalizationManager.GetString("EditFontForAllCategories");
					}

					//Editing font id
					useForAll = Program.UserConfig.ApplyToAllButtonsOfKeyboard;
					//Gets oldFont
					ret = CurrentPackage.MMI.GetFont(tempCopyPSelected, out oldFont);
					// GetFont can succeed without finding a font; that case is reported as an
					// object with no font id, so the popup is never opened with a null font.
					if (ret == RetCodes.Ok && oldFont == null)
					{
						ret = RetCodes.CannotEditObjectNoFontId;
					}

					if (ret == RetCodes.Ok)
					{
						// The popup can change useForAll, which is passed by ref, and returns the
						// chosen font in newFont; any non-Ok code here skips every later step and
						// fills errorMessages at the end.
						ret = PopupManager.ShowFontPopup(this.ParentForm, oldFont, extraMessage, ref GigaTouchGlobal.CurrentPackage, ref useForAll, out newFont);
					}

					// The checkbox state is written to the user configuration only when the user
					// changed it, so the next edit starts with the same choice.
					if (ret == RetCodes.Ok && Program.UserConfig.ApplyToAllButtonsOfKeyboard != useForAll)
					{
						Program.UserConfig.ApplyToAllButtonsOfKeyboard = useForAll;
						ret = (Program.UserConfig.Save(SaveMode.Overwrite));
					}

					if (ret == RetCodes.Ok)
					{
						//We change the font in the font table (New Font is added if not existent)
						ret = CurrentPackage.MMI.AddFont(newFont, out fontIdToEdit);


						// AddFont gives back the font-table id of the chosen font; when that
						// equals the old id there is nothing to change, and nothing is saved or
						// marked edited.
						if (ret == RetCodes.Ok && fontIdToEdit != oldFont.Id)
						{
							if (!useForAll)
							{
								// Single-object path: only the selected object's FontId attribute
								// is moved from the old id to the new one.
								ret = CurrentPackage.MMI.UpdateStateMachineObjectAttribute(fontIdToEdit, oldFont.Id, tempCopyPSelected, "FontId");
								if (ret == RetCodes.Ok)
								{
									EditorObjectValueChanged(this, new EditorObjectValueChangedEventArgs(fontIdToEdit, mmiLabelFontId, mmiLabelFontId, GenericStateMachineObjectAttributes.Font));
								}
							}
							else//Change font via coordinates - Choose referenceId
							{
								// Distance between the label id and its button id, reused for
								// every button of the template. Example: a label 1005 inside
								// button 1000 gives 5, so a template button 1200 maps to label
								// 1205.
								keyOffset = tempCopyPSelected.Id - tempCopyPSelected.ContainerId;

								if (isDrink)
								{
									// The template is looked up by the selected object's keyboard
									// layout; a missing template or button list skips the sibling
									// update without changing ret.
									selectionTemplate = GigaTouchGlobal.CurrentPackage.MMI.GetSelectionKeyboardType(tempCopyPSelected.KeyboardLayout);
									if (selectionTemplate != null && selectionTemplate.Buttons != null)
									{
										// lastSelectedObject is repointed to each rebuilt label
										// inside the loop; currentLabel keeps the original value
										// so it can be restored after the loop.
										currentLabel = lastSelectedObject;
										for (int i = 0; i < selectionTemplate.Buttons.Count; i++)
										{
											//Recreate object to Store
											keyboardButtonAssociated = new StateMachineObjectDefinition
												(
												tempCopyPSelected.ScreenId,
												new StateMachineItemDefinition
													(
														selectionTemplate.Buttons[i].Id + keyOffset,
														PreviewableScreenObject.Label,
														tempCopyPSelected.ItemSwitch,
														tempCopyPSelected.ItemCase
													),
												new StateMachineItemDefinition
													(
														selectionTemplate.Buttons[i].Id,
														PreviewableScreenObject.SelectionButton,
														tempCopyPSelected.ContainerSwitch,
														tempCopyPSelected.ContainerCase
													),
													new StateMachineKeyboardDefinition
													(
														selectionTemplate.Layout,
														KeyboardType.Selection
													)
												);
											// Buttons without a label are skipped and ret stays as
											// it was; for each label found, the update names that
											// label's own current font id as the old value.
											label = GigaTouchGlobal.CurrentPackage.MMI.GetLabel(keyboardButtonAssociated);
											if (label != null)
											{
												mmiLabelFontId = label.FontId;
												ret = CurrentPackage.MMI.UpdateStateMachineObjectAttribute(fontIdToEdit, mmiLabelFontId, keyboardButtonAssociated, "FontId");

											}
											// The first failed update stops the loop, but the
											// change notification and the restore of
											// lastSelectedObject below still run.
											if (ret != RetCodes.Ok)
											{
												break;
											}
											//Update CurrentLabel

											lastSelectedObject = keyboardButtonAssociated;
										}
										// One notification covers the whole loop; the old-font
										// value it carries is the font of the last label found, or
										// -1 if no label has been found so far.
										EditorObjectValueChanged(this, new EditorObjectValueChangedEventArgs(fontIdToEdit, mmiLabelFontId, mmiLabelFontId, GenericStateMachineObjectAttributes.Font));
										lastSelectedObject = currentLabel;
									}
								}

								if (isMilk)
								{
									// Category path: two loops with the same offset rule, first
									// over the parameter keyboard's buttons, then over the
									// container type's buttons, both rebuilt as Button containers
									// on a Parameter keyboard.
									parameterTemplate = GigaTouchGlobal.CurrentPackage.MMI.GetParameterKeyboardType(tempCopyPSelected.KeyboardLayout);
									if (parameterTemplate != null && parameterTemplate.Buttons != null)
									{
										currentLabel = lastSelectedObject;
										for (int i = 0; i < parameterTemplate.Buttons.Count; i++)
										{
											//Recreate object to Store
											keyboardButtonAssociated = new StateMachineObjectDefinition
												(
												tempCopyPSelected.ScreenId,
												new StateMachineItemDefinition
													(
														parameterTemplate.Buttons[i].Id + keyOffset,
														PreviewableScreenObject.Label,
														tempCopyPSelected.ItemSwitch,
														tempCopyPSelected.ItemCase
													),
												new StateMachineItemDefinition
													(
														parameterTemplate.Buttons[i].Id,
														PreviewableScreenObject.Button,
														tempCopyPSelected.ContainerSwitch,
														tempCopyPSelected.ContainerCase
													),
													new StateMachineKeyboardDefinition
													(
														parameterTemplate.Layout,
														KeyboardType.Parameter
													)
												);
											label = CurrentPackage.MMI.GetLabel(keyboardButtonAssociated);
											if (label != null)
											{
												mmiLabelFontId = label.FontId;
												ret = CurrentPackage.MMI.UpdateStateMachineObjectAttribute(fontIdToEdit, mmiLabelFontId, keyboardButtonAssociated, "FontId");
											}
											if (ret != RetCodes.Ok)
											{
												break;
											}
											//Update CurrentLabel

											lastSelectedObject = keyboardButtonAssociated;
										}
										//Notify changes are completed
										EditorObjectValueChanged(this, new EditorObjectValueChangedEventArgs(fontIdToEdit, mmiLabelFontId, mmiLabelFontId, GenericStateMachineObjectAttributes.Font));
										//Restore Position
										lastSelectedObject = currentLabel;
									}

									// Second category pass; the same layout value is used to look
									// up a container type template.
									categoryContainerTemplate = GigaTouchGlobal.CurrentPackage.MMI.GetContainerType(tempCopyPSelected.KeyboardLayout);
									if (categoryContainerTemplate != null && categoryContainerTemplate.Buttons != null)
									{
										currentLabel = lastSelectedObject;
										for (int i = 0; i < categoryContainerTemplate.Buttons.Count; i++)
										{
											//Recreate object to Store
											keyboardButtonAssociated = new StateMachineObjectDefinition
												(
												tempCopyPSelected.ScreenId,
												new StateMachineItemDefinition
													(
														categoryContainerTemplate.Buttons[i].Id + keyOffset,
														PreviewableScreenObject.Label,
														tempCopyPSelected.ItemSwitch,
														tempCopyPSelected.ItemCase
													),
												new StateMachineItemDefinition
													(
														categoryContainerTemplate.Buttons[i].Id,
														PreviewableScreenObject.Button,
														tempCopyPSelected.ContainerSwitch,
														tempCopyPSelected.ContainerCase
													),
													new StateMachineKeyboardDefinition
													(
														categoryContainerTemplate.Layout,
														KeyboardType.Parameter
													)
												);
											label = CurrentPackage.MMI.GetLabel(keyboardButtonAssociated);
											if (label != null)
											{
												mmiLabelFontId = label.FontId;
												ret = CurrentPackage.MMI.UpdateStateMachineObjectAttribute(fontIdToEdit, mmiLabelFontId, keyboardButtonAssociated, "FontId");

											}
											if (ret != RetCodes.Ok)
											{
												break;
											}
											//Update CurrentLabel

											lastSelectedObject = keyboardButtonAssociated;
										}
										//Notify changes are completed
										EditorObjectValueChanged(this, new EditorObjectValueChangedEventArgs(fontIdToEdit, mmiLabelFontId, mmiLabelFontId, GenericStateMachineObjectAttributes.Font));
										//Restore Position
										lastSelectedObject = currentLabel;
									}

								}
							}

							//Store
							if (ret == RetCodes.Ok)
							{
								// The state machine file is saved first, and the globals file only
								// if that save succeeded.
								ret = CurrentPackage.MMI.SaveStateMachineOnFile(true);
								if (ret == RetCodes.Ok)
								{
									ret = CurrentPackage.MMI.SaveGlobalsOnFile(true);
								}
							}
							if (ret == RetCodes.Ok)
							{
								//Check that review is aligned
								if (CurrentPackage.ReviewPackage != null)
								{
									// The font review group is flagged as not saved, then both the
									// global font table and the state machine fonts are marked
									// edited in the package.
									ret = CurrentPackage.ReviewPackage.SetSaved(false, ReviewManager.ReviewGroupType.Fonts);
								}
								GigaTouchGlobal.CurrentPackage.SetEdited(PackageContentType.GlobalVariable_Font);
								GigaTouchGlobal.CurrentPackage.SetEdited(PackageContentType.StateMachine_Font);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Converts the exception into the RetCodes value that this method returns.
				ret = WriteException(ex);
			}
			if (ret != RetCodes.Ok)
			{
				// Any non-Ok result replaces errorMessages with a problem line and a solution line
				// built from the code.
				errorMessages = new List<string>();
				errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
				errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + Environment.NewLine);
			}
			return ret;
		}
		#endregion


		#region Artisan Brand Editing Methods

		/// <summary>
		/// Edit button used to change brand.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RequestChangeBrand_DoubleClick(object sender, EventArgs e)
		{
			// ChangeBrand builds errorMessages itself only for codes other than these four, and
			// the popup is shown only for those codes.
			RetCodes ret = RetCodes.Ok;

			try
			{
				ret = ChangeBrand();
				switch (ret)
				{
					case RetCodes.Ok:
					case RetCodes.Fail:
					case RetCodes.OperationCancelled:
					case RetCodes.FailButMessageAlreadyShown:
						break;

					default:
						ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SelectionChangeBrand"), errorMessages, true);
						// errorMessages is cleared after display so a later edit does not show
						// stale lines.
						errorMessages = null;
						break;
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Change Brand popup.
		/// </summary>
		/// <returns></returns>
		private RetCodes ChangeBrand()
		{
			// Reads the brand slot targeted in the selection editor and opens the brand popup for
			// it. When GetAffectedBrand reports a right-hand button, the method returns Ok with no
			// popup.
			RetCodes ret = RetCodes.Ok;
			int baseId = -1;
			int pointer = -1;
			int selectionId = -1;
			int keyId = -1;
			int brandBaseId = -1;
			bool isRightButton = false;
			BrandType type = BrandType.Selection;

			try
			{
				if (selEditor != null)
				{
					// Without a selection editor ret stays Ok and pointer stays -1, and that -1 is
					// then passed to GetBrand.
					ret = selEditor.GetAffectedBrand(out baseId, out pointer, out selectionId, out isRightButton);
				}
				if (ret == RetCodes.Ok && !isRightButton)
				{
					// GetBrand resolves the pointer into keyId, brandBaseId and the brand type.
					ret = CurrentPackage.MMI.GetBrand(pointer, out keyId, out brandBaseId, out type);
				}
				if (ret == RetCodes.Ok && !isRightButton)
				{
					// Arguments are positional: keyId fills pOffset, brandBaseId fills pBaseId,
					// baseId fills pKeyId and pointer fills pSelectionId of the int overload.
					ret = ChangeBrand(keyId, brandBaseId, type, baseId, pointer);
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			// This overload does not build errorMessages itself for Ok, Fail, OperationCancelled
			// or FailButMessageAlreadyShown, the same codes the double-click handler ignores.
			switch (ret)
			{
				case RetCodes.Ok:
				case RetCodes.Fail:
				case RetCodes.OperationCancelled:
				case RetCodes.FailButMessageAlreadyShown:
					break;

				default:
					errorMessages = new List<string>();
					errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
					errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + Environment.NewLine);
					break;
			}
			return ret;
		}

		/// <summary>
		/// Change brand using a StateMachineObjectDefinition.
		/// </summary>
		/// <param name="pObject"></param>
		/// <returns></returns>
		private RetCodes ChangeBrand(StateMachineObjectDefinition pObject)
		{
			// Brand edit starting from a state machine object: GetBrand supplies base id, pointer
			// and type, and the key and selection ids come from the object's XPath.
			RetCodes ret = RetCodes.Ok;
			int baseId = -1;
			int pointer = -1;
			BrandType type = BrandType.None;
			int keyId = -1;
			int selectionId = -1;

			try
			{
				if (pObject != null)
				{
					ret = CurrentPackage.MMI.GetBrand(pObject, out baseId, out pointer, out type);
					if (ret == RetCodes.Ok)
					{
						// When no key id is found (-1), selectionId also stays -1 and both are
						// passed on as such.
						keyId = CurrentPackage.MMI.GetKeyIdFromXPath(pObject);
						if (keyId > -1)
						{
							selectionId = CurrentPackage.MMI.GetSelectionId(keyId);
						}
						// Here baseId fills pOffset and pointer fills pBaseId of the int overload.
						ret = ChangeBrand(baseId, pointer, type, keyId, selectionId);
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			if (ret != RetCodes.Ok)
			{
				errorMessages = new List<string>();
				errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
				errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + Environment.NewLine);
			}
			return ret;
		}

		/// <summary>
		/// Change brand Popup.
		/// </summary>
		/// <param name="pOffset"></param>
		/// <param name="pType"></param>
		/// <returns></returns>
		private RetCodes ChangeBrand(int pOffset, int pBaseId, BrandType pType, int pKeyId, int pSelectionId)
		{
			// Both pOffset and pBaseId must be set (not -1); otherwise the method returns Ok
			// without showing the popup.
			RetCodes ret = RetCodes.Ok;
			List<int> dependedIds = null;
			int newOffset = -1;

			try
			{
				if (pOffset != -1 && pBaseId != -1)
				{
					// The popup starts from the current offset; keeping the same value ends the
					// method with Ok and no update.
					ret = PopupManager.ShowBrandPopup(this.ParentForm, pOffset, pType, out newOffset);
					if (ret == RetCodes.Ok && newOffset != pOffset)
					{
						//Check affected indexes
						ret = CurrentPackage.MMI.UpdateBrandOffset(newOffset, pType, pKeyId, pSelectionId);
						// After the new offset is written, GetBrandBaseIds lists the base ids of
						// this brand type whose shown values depend on it.
						if (ret == RetCodes.Ok)
						{
							ret = CurrentPackage.MMI.GetBrandBaseIds(pType, out dependedIds);
						}

						if (ret == RetCodes.Ok && dependedIds != null)
						{
							for (int i = 0; i < dependedIds.Count; i++)
							{
								// One notification per dependent base id, with ids shifted by the
								// offset. Example: base ids 100 and 200 with the offset moving
								// from 3 to 5 raise 105 replacing 103 and 205 replacing 203; the
								// extra list carries type, key id and selection id.
								EditorObjectValueChanged(this, new EditorObjectValueChangedEventArgs(newOffset + dependedIds[i], pOffset + dependedIds[i], -1, GenericStateMachineObjectAttributes.Brand, new List<object>() { pType, pKeyId, pSelectionId }));
							}
						}
						if (ret == RetCodes.Ok)
						{
							// The globals are marked edited only after every step and notification
							// has gone through with Ok.
							ret = CurrentPackage.SetEdited(PackageContentType.GlobalVariable_BrandCategoriesBatteryPromo);
						}
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			if (ret != RetCodes.Ok)
			{
				errorMessages = new List<string>();
				errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
				errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + Environment.NewLine);
			}

			return ret;
		}
		#endregion


		#region Artisan Category Editing Methods

		/// <summary>
		/// Change Position in Array Popup for Category Button Extended.
		/// </summary>
		/// <param name="pObject"></param>
		/// <returns></returns>
		private RetCodes ChangeCategory(StateMachineObjectDefinition pObject)
		{
			// Collects the full state of a category button and hands it to the popup overload. The
			// cardinalities start from the MMI set lengths and are passed by ref, so
			// GetCategory_EntireCategoryButton may keep or replace them.
			RetCodes ret = RetCodes.Ok;
			int index = -1;
			int defaultPictureBase = -1;
			int pictureBase = -1;
			int disabledPictureBase = -1;
			int oldInitialPictureOffset = -1;
			int pictureCardinality = CurrentPackage.MMI.CategoryButtonPictureSetLength;
			int brandBase = -1;
			int initialBrandOffset = -1;
			int brandCardinality = CurrentPackage.MMI.CategoryButtonBrandSetLength;
			int textBase = -1;
			int initialTextOffset = -1;
			int textCardinality = CurrentPackage.MMI.CategoryButtonLabelSetLength;
			bool oldEnabled = false;

			try
			{
				if (pObject != null)
				{
					ret = CurrentPackage.MMI.GetCategory_EntireCategoryButton(pObject, ref index, ref defaultPictureBase, ref pictureBase, ref disabledPictureBase, ref oldInitialPictureOffset, ref pictureCardinality, ref brandBase, ref initialBrandOffset, ref brandCardinality, ref textBase, ref initialTextOffset, ref textCardinality, ref oldEnabled);
					// A disabled picture base of -1 falls back to the MMI minimum for disabled
					// pictures only after a successful lookup; the normal picture base fallback
					// below applies whatever ret is.
					if (ret == RetCodes.Ok && disabledPictureBase == -1)
					{
						disabledPictureBase = CurrentPackage.MMI.CategoryButtonPictureSetMinDisabili;
					}
					if (pictureBase == -1)
					{
						pictureBase = CurrentPackage.MMI.CategoryButtonPictureSetMin;
					}
					if (ret == RetCodes.Ok)
					{
						// defaultPictureBase fills the pButtonId parameter of the overload.
						ret = ChangeCategory(index, defaultPictureBase, pictureBase, disabledPictureBase, oldInitialPictureOffset, pictureCardinality, brandBase, initialBrandOffset, brandCardinality, textBase, initialTextOffset, textCardinality, oldEnabled);
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			if (ret != RetCodes.Ok)
			{
				errorMessages = new List<string>();
				errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
				errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + Environment.NewLine);
			}
			return ret;
		}

		/// <summary>
		/// Change Position in Array Popup for Category Button
		/// </summary>
		/// <returns></returns>
		private RetCodes ChangeCategory(int pIndex, int pButtonId, int pPictureBase, int pDisabledPictureBase, int pInitialPictureOffset, int pPictureNumber, int pBrandBase, int pInitialBrandOffset, int pBrandNumber, int pTextBase, int pInitialTextOffset, int pTextNumber, bool pInitialEnabled)
		{
			// Opens the category popup and, when it reports a change, reloads the open editors and
			// marks the changed content types edited.
			RetCodes ret = RetCodes.Ok;
			bool enabledChanged = false;
			bool messagesChanged = false;
			bool cantoChanged = false;
			bool pictureSetChanged = false;
			bool brandSetChanged = false;
			bool pictureFileChanged = false;
			bool labelSetChanged = false;
			bool animationGuideChanged = false;
			int newBarOffset = -1;
			int newPictureOffset = -1;
			int newTextOffset = -1;
			bool ledFeedbackChanged = false;
			int picturePathTest = -1;

			try
			{
				// Index, picture offset, text offset and brand offset must all be known; otherwise
				// the method returns Ok with no popup.
				if (pIndex != -1 && pInitialPictureOffset != -1 && pInitialTextOffset != -1 && pInitialBrandOffset != -1)
				{
					// Absolute picture ids are base plus offset, e.g. base 500 with offset 3 gives
					// id 503. The returned names are discarded; the calls only run
					// GetPictureFullName for the normal, disabled and brand pictures before the
					// popup, and any exception lands in the catch.
					picturePathTest = pPictureBase + pInitialPictureOffset;
					CurrentPackage.MMI.GetPictureFullName(picturePathTest);
					picturePathTest = pDisabledPictureBase + pInitialPictureOffset;
					CurrentPackage.MMI.GetPictureFullName(picturePathTest);
					picturePathTest = pBrandBase + pInitialBrandOffset;
					CurrentPackage.MMI.GetPictureFullName(picturePathTest);


					// The popup returns new offsets and one flag per kind of change; the offsets
					// and ledFeedbackChanged are not used further in this method.
					ret = PopupManager.ShowEditCantoCategoryPopup(this.ParentForm, pIndex, pButtonId, pPictureBase, pDisabledPictureBase, pInitialPictureOffset, pPictureNumber, pBrandBase, pInitialBrandOffset, pBrandNumber, pTextBase, pInitialTextOffset, pTextNumber, pInitialEnabled, out newTextOffset, out newPictureOffset, out ledFeedbackChanged, out newBarOffset, out cantoChanged, out enabledChanged, out messagesChanged, out brandSetChanged, out pictureSetChanged, out pictureFileChanged, out labelSetChanged, out animationGuideChanged);

					// ledFeedbackChanged alone does not start the refresh; any of the eight listed
					// flags does.
					if (ret == RetCodes.Ok && (cantoChanged || labelSetChanged || brandSetChanged || animationGuideChanged || enabledChanged || messagesChanged || pictureFileChanged || pictureSetChanged))
					{
						GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_ButtonChangeCategory"), LocalizationManager.GetString("UpdatingShownValues"), false);

						// Each reload runs only if its editor exists and the previous step
						// succeeded; a missing editor is skipped without affecting ret.
						if (scrEditor != null)
						{
							ret = scrEditor.ReloadCategoryPreview(false);
						}

						if (ret == RetCodes.Ok && scrList != null)
						{
							ret = scrList.ReloadPreviews();
						}

						if (ret == RetCodes.Ok && msgEditor != null)
						{
							ret = msgEditor.ReloadCategoryMessages();
						}
						if (ret == RetCodes.Ok && picEditor != null)
						{
							ret = picEditor.ReloadCategoryPictures();
						}
						// Content types are marked by kind: canto, brand set, label set or enabled
						// go to the brand/category/battery-promo globals, messages to Message, and
						// animation guide or picture changes to PictureFile.
						if (ret == RetCodes.Ok && (cantoChanged || brandSetChanged || labelSetChanged || enabledChanged))
						{
							ret = CurrentPackage.SetEdited(PackageContentType.GlobalVariable_BrandCategoriesBatteryPromo);
						}
						if (ret == RetCodes.Ok)
						{
							if (messagesChanged)
							{
								ret = CurrentPackage.SetEdited(PackageContentType.Message);
							}
						}
						if (ret == RetCodes.Ok && (animationGuideChanged || pictureFileChanged || pictureSetChanged))
						{
							ret = CurrentPackage.SetEdited(PackageContentType.PictureFile);
						}
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			// EndWaiting runs on every exit, also when BeginWaiting was never called because
			// nothing changed or the guard failed.
			GigaTouchGlobal.EndWaiting();//Wait
			if (ret != RetCodes.Ok)
			{
				errorMessages = new List<string>();
				errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
				errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + Environment.NewLine);
			}
			return ret;
		}
		#endregion


		#region Artisan BatteryPromo Editing Methods

		/// <summary>
		/// Edit Battery Promo button click.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BatteryPromoChangeBatteryPromo_Context(object sender, EventArgs e)
		{
			try
			{
				// The result of ChangeBatteryPromo is not inspected here, so no message popup
				// follows a failure.
				ChangeBatteryPromo();
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Edit Battery Promo button click.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void RequestChangeBatteryPromo(object sender, EventArgs e)
		{
			try
			{
				// Same call as the context-menu handler, reached from the editor button.
				ChangeBatteryPromo();
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private RetCodes ChangeBatteryPromo()
		{
			// Reads the battery promo button selected in bprEditor and forwards its data to the
			// popup overload.
			RetCodes ret = RetCodes.Ok;
			int baseId = -1;
			int pointer = -1;
			int keyId = -1;
			int brandBaseId = -1;
			int undefBaseId = -1;
			int simBaseId = -1;
			int lowerBaseId = -1;
			int ledFeedbackId = -1;
			int simCodeId = -1;
			bool ledFeedbackEnabled = false;

			try
			{
				if (bprEditor != null)
				{
					// Without bprEditor every value stays -1; the overload's guard then rejects
					// pIndex -1 and the method returns Ok.
					ret = bprEditor.GetSelectedButtonId(out pointer);
					if (ret == RetCodes.Ok)
					{
						ret = GigaTouchGlobal.CurrentPackage.MMI.GetBatteryPromoInfo(pointer, out baseId, out simBaseId, out brandBaseId, out undefBaseId, out simCodeId, out lowerBaseId, out keyId, out ledFeedbackId, out ledFeedbackEnabled);
					}
				}
				if (ret == RetCodes.Ok)
				{
					// Arguments are positional into the ten-parameter overload: baseId to pIndex,
					// pointer to pButtonId, simBaseId to pPictureBase, brandBaseId to
					// pDisabledPictureBase, undefBaseId to pInitialPictureOffset, simCodeId to
					// pPictureNumber, lowerBaseId to pTextBase, keyId to pInitialTextOffset,
					// ledFeedbackId to pTextNumber and ledFeedbackEnabled to pInitialEnabled.
					ret = ChangeBatteryPromo(baseId, pointer, simBaseId, brandBaseId, undefBaseId, simCodeId, lowerBaseId, keyId, ledFeedbackId, ledFeedbackEnabled);
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			if (ret != RetCodes.Ok)
			{
				errorMessages = new List<string>();
				errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
				errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + Environment.NewLine);
			}
			return ret;
		}

		/// <summary>
		/// Change Position in Array Popup for BatteryPromo Button
		/// </summary>
		/// <param name="pObject"></param>
		/// <returns></returns>
		private RetCodes ChangeBatteryPromo(StateMachineObjectDefinition pObject)
		{
			// Same flow as the category version without brand values: cardinalities start from the
			// battery promo set lengths and may be replaced by the lookup.
			RetCodes ret = RetCodes.Ok;
			int index = -1;
			int defaultPictureBase = -1;
			int pictureBase = -1;
			int disabledPictureBase = -1;
			int oldInitialPictureOffset = -1;
			int pictureCardinality = CurrentPackage.MMI.BatteryPromoButtonPictureSetLength;
			int textBase = -1;
			int initialTextOffset = -1;
			int textCardinality = CurrentPackage.MMI.BatteryPromoButtonLabelSetLength;
			bool oldEnabled = false;

			try
			{
				if (pObject != null)
				{
					ret = CurrentPackage.MMI.GetBatteryPromo_EntireBatteryPromoButton(pObject, ref index, ref defaultPictureBase, ref pictureBase, ref disabledPictureBase, ref oldInitialPictureOffset, ref pictureCardinality, ref textBase, ref initialTextOffset, ref textCardinality, ref oldEnabled);
					// Fallbacks as for categories: the disabled base only after a successful
					// lookup, the picture base in any case.
					if (ret == RetCodes.Ok && disabledPictureBase == -1)
					{
						disabledPictureBase = CurrentPackage.MMI.BatteryPromoButtonPictureSetMinDisabili;
					}
					if (pictureBase == -1)
					{
						pictureBase = CurrentPackage.MMI.BatteryPromoButtonPictureSetMin;
					}
					if (ret == RetCodes.Ok)
					{
						ret = ChangeBatteryPromo(index, defaultPictureBase, pictureBase, disabledPictureBase, oldInitialPictureOffset, pictureCardinality, textBase, initialTextOffset, textCardinality, oldEnabled);
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			if (ret != RetCodes.Ok)
			{
				errorMessages = new List<string>();
				errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
				errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + Environment.NewLine);
			}
			return ret;
		}

		/// <summary>
		/// Change Position in Array Popup for BatteryPromo Button
		/// </summary>
		/// <returns></returns>
		private RetCodes ChangeBatteryPromo(int pIndex, int pButtonId, int pPictureBase, int pDisabledPictureBase, int pInitialPictureOffset, int pPictureNumber, int pTextBase, int pInitialTextOffset, int pTextNumber, bool pInitialEnabled)
		{
			// Battery promo counterpart of the category popup, with an extra update of the row
			// shown in bprEditor.
			RetCodes ret = RetCodes.Ok;
			bool enabledChanged = false;
			bool messagesChanged = false;
			bool cantoChanged = false;
			bool pictureSetChanged = false;
			bool pictureFileChanged = false;
			bool labelSetChanged = false;
			int newPictureOffset = -1;
			int newTextOffset = -1;
			bool ledFeedbackChanged = false;
			int picturePathTest = -1;

			try
			{
				// Needs index, picture offset and text offset; no brand offset is involved here.
				if (pIndex != -1 && pInitialPictureOffset != -1 && pInitialTextOffset != -1)
				{
					// Name lookups for the normal and disabled picture ids, results discarded, as
					// in the category popup.
					picturePathTest = pPictureBase + pInitialPictureOffset;
					CurrentPackage.MMI.GetPictureFullName(picturePathTest);
					picturePathTest = pDisabledPictureBase + pInitialPictureOffset;
					CurrentPackage.MMI.GetPictureFullName(picturePathTest);


					ret = PopupManager.ShowEditBatteryPromoPopup(this.ParentForm, pIndex, pButtonId, pPictureBase, pDisabledPictureBase, pInitialPictureOffset, pPictureNumber, pTextBase, pInitialTextOffset, pTextNumber, pInitialEnabled, out newPictureOffset, out newTextOffset, out ledFeedbackChanged, out cantoChanged, out enabledChanged, out pictureSetChanged, out messagesChanged, out pictureFileChanged, out labelSetChanged);
					// ledFeedbackChanged alone does not trigger the refresh, though it is passed
					// to UpdateRow when another flag does.
					if (ret == RetCodes.Ok && (cantoChanged || labelSetChanged || enabledChanged || messagesChanged || pictureFileChanged || pictureSetChanged))
					{
						GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_BatteryPromoChangeBatteryPromo"), LocalizationManager.GetString("UpdatingShownValues"), false);

						if (scrEditor != null)
						{
							ret = scrEditor.ReloadBatteryPromoPreview(false);
						}

						if (ret == RetCodes.Ok && scrList != null)
						{
							ret = scrList.ReloadPreviews();
						}

						// The bprEditor row is updated with the new offsets and LED flag before
						// its texts and pictures are reloaded; each step needs the previous one to
						// succeed.
						if (bprEditor != null)
						{
							if (ret == RetCodes.Ok)
							{
								ret = bprEditor.UpdateRow(pButtonId, ledFeedbackChanged, newPictureOffset, newTextOffset);
							}
							if (ret == RetCodes.Ok)
							{
								ret = bprEditor.ReloadTexts();
							}
							if (ret == RetCodes.Ok)
							{
								ret = bprEditor.ReloadPictures();
							}
						}
						if (ret == RetCodes.Ok && msgEditor != null)
						{
							ret = msgEditor.ReloadBatteryPromoMessages();
						}
						if (ret == RetCodes.Ok && picEditor != null)
						{
							ret = picEditor.ReloadBatteryPromoPictures();
						}
						if (ret == RetCodes.Ok)
						{
							// Any reported change marks the brand/category/battery-promo
							// globals as edited.
							ret = CurrentPackage.SetEdited(PackageContentType.GlobalVariable_BrandCategoriesBatteryPromo);
						}
						if (ret == RetCodes.Ok && messagesChanged)
						{
							ret = CurrentPackage.SetEdited(PackageContentType.Message);
						}
						if (ret == RetCodes.Ok && (pictureFileChanged || pictureSetChanged))
						{
							ret = CurrentPackage.SetEdited(PackageContentType.PictureFile);
						}
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			// Called on every exit, as in ChangeCategory.
			GigaTouchGlobal.EndWaiting();//Wait
			if (ret != RetCodes.Ok)
			{
				errorMessages = new List<string>();
				errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(ret));
				errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(ret) + Environment.NewLine);
			}
			return ret;
		}
		#endregion
		#region Multimedia Editing Methods


		/// <summary>
		/// Used to select Picture language to Replace.
		/// </summary>
		private RetCodes SelectPictureLanguage(int pictureId, int pInitialPictureId, bool pListUnused, out int languageId)
		{
			// Picks a language for a picture: pListUnused true offers languages the picture has no
			// variant for, false offers those it has. A single remaining language is chosen
			// without a popup; none left returns Ok with languageId -1.
			RetCodes ret = RetCodes.Ok;
			int pictureDefinitionIndex = -1;
			bool found = false;
			DataTable languageTable = null;
			languageId = -1;

			try
			{
				// pictureId -1, or an id with no picture definition, returns Ok with languageId
				// -1.
				if (pictureId != -1)
				{
					pictureDefinitionIndex = CurrentPackage.GetPictureDefinitionIndex(pictureId);
				}
				if (pictureDefinitionIndex != -1)
				{
					// Rows are removed from a copy, so the package's own language table keeps all
					// its rows.
					languageTable = CurrentPackage.LanguageTable.Copy();
					if (languageTable != null)
					{
						// A picture without language variants leaves the table unfiltered, so
						// every language is offered.
						if (CurrentPackage.MMI.Pictures.Pictures[pictureDefinitionIndex].LanguagePictures != null && CurrentPackage.MMI.Pictures.Pictures[pictureDefinitionIndex].LanguagePictures.Count > 0)
						{

							for (int i = 0; i < languageTable.Rows.Count; i++)
							{
								found = false;
								for (int j = 0; j < CurrentPackage.MMI.Pictures.Pictures[pictureDefinitionIndex].LanguagePictures.Count; j++)
								{
									// A row with Id 0 is always removed: found takes the value of
									// pListUnused, which matches the removal test below.
									if (((int)languageTable.Rows[i]["Id"]) == 0)//Critical to avoid exception coming from DEU Test File
									{
										found = pListUnused;
										break;
									}
									if (((int)languageTable.Rows[i]["Id"]) == CurrentPackage.MMI.Pictures.Pictures[pictureDefinitionIndex].LanguagePictures[j].LanguageId)
									{
										found = true;
										break;
									}
								}
								// Removes used rows when listing unused ones and unused rows
								// otherwise; i is stepped back so the row moved into slot i is not
								// skipped. Example: languages 0, 1, 2, 3 with variants 1 and 2
								// leave 3 when pListUnused is true, and 1 and 2 when false.
								if (pListUnused == found)
								{
									languageTable.Rows.RemoveAt(i);
									i--;
								}
							}
						}

						if (ret == RetCodes.Ok)
						{
							if (languageTable.Rows.Count == 1)
							{
								languageId = ((int)languageTable.Rows[0]["Id"]);
							}
							else if (languageTable.Rows.Count > 1)
							{
								ret = PopupManager.ShowPictureLanguageSelection(this.ParentForm, languageTable, pInitialPictureId, out languageId);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ret = WriteException(ex);
			}
			return ret;
		}

		#endregion


		#region Artisan Animation Editing Methods

		/// <summary>
		/// Change animation mode using object action notification directly.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void cmdChangeAnimation_ObjectToolbar(object sender, EventArgs e)
		{
			// Fail is not in the ignored list here, so it also opens the message popup; after the
			// popup ret is set to FailButMessageAlreadyShown.
			RetCodes ret = RetCodes.Ok;

			try
			{
				ret = ChangeAnimationFromObjectToolbar();
				switch (ret)
				{
					case RetCodes.Ok:
					case RetCodes.OperationCancelled:
					case RetCodes.FailButMessageAlreadyShown:
						break;

					default:
						ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_AnimationBoxChange"), errorMessages, true);
						ret = RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Change animation mode using editor button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void cmdChangeAnimation_EditorToolbar(object sender, EventArgs e)
		{
			// The switch runs after the catch; if ChangeAnimation throws, ret keeps its initial Ok
			// and no popup opens.
			RetCodes ret = RetCodes.Ok;

			try
			{
				ret = ChangeAnimation();
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
			switch (ret)
			{
				case RetCodes.Ok:
				case RetCodes.OperationCancelled:
				case RetCodes.FailButMessageAlreadyShown:
					break;

				default:
					// Shows the current errorMessages list, then clears the field.
					ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_AnimationChange"), errorMessages, true);
					errorMessages = null;
					break;
			}
		}

		#endregion




		#endregion
	}
}
