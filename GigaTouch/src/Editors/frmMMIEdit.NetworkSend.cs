/*
 * Routes the editor's send and export commands to the network. The string overload of
 * ExportPackageToNetwork maps a command name to one of three things: a send of one image slot of
 * the selected object, a send driven by an editor toolbar, or the review popup opened for one
 * group type. The parameterless overload pauses feeding and timing, offers to save unsaved edits,
 * and opens the review popup over the visible groups. The event handlers wrap these calls. On
 * failure they show the shared errorMessages list in a popup and then set it to null. The selected
 * object and the context-menu targets are read from form state that is set elsewhere.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using GigaTouch.ReviewPanel;
using static GigaTouch.ReviewPanel.ReviewManager;
using GigaTouch.Localization;
using GigaTouch.XmlConversion;
using GigaTouch.GTGlobal;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;

namespace GigaTouch.Editors
{
	public partial class frmMMIEdit : frmGenericEdit
	{
		#region Public functions
		/// <summary>
		/// Turns a command name into one send action and returns its result code. If a command name
		/// is not listed, it falls to the default branch and behaves like cmdName_SendAllEdited. If
		/// a branch throws, the exception is logged and the code that WriteException returns
		/// becomes the result.
		/// </summary>
		public GigaTouchGlobal.RetCodes ExportPackageToNetwork(string pSpecificExport)
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				// Clears messages left over from an earlier command, so a later popup only lists
				// failures from this command.
				errorMessages = null;
				switch (pSpecificExport)
				{
					// The slider and progress bar cases differ only in the property name passed
					// with the selected object. That name picks which image id of the object is
					// sent.
					case ("cmdName_SliderSendFront"):
						{
							iRetCode = this.SendPicture_Object(lastSelectedObject, "FrontImageId");
							break;
						}
					case ("cmdName_SliderSendCursor"):
						{
							iRetCode = this.SendPicture_Object(lastSelectedObject, "CursorImageId");
							break;
						}
					case ("cmdName_SliderSendBack"):
						{
							iRetCode = this.SendPicture_Object(lastSelectedObject, "BackImageId");
							break;
						}
					case ("cmdName_ProgressbarSendFront"):
						{
							iRetCode = this.SendPicture_Object(lastSelectedObject, "FrontPictureId");
							break;
						}
					case ("cmdName_ProgressbarSendBack"):
						{
							iRetCode = this.SendPicture_Object(lastSelectedObject, "BackPictureId");
							break;
						}
					// Group-wide sends don't send anything directly. They open the review popup in
					// Export mode, limited to one group type.
					case ("cmdName_SelectionSendAllPictures"):
						{
							iRetCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, GigaTouch.ReviewPanel.ReviewManager.ReviewOperation.Export, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures);
							break;
						}
					case ("cmdName_SelectionSendPicture"):
						{
							iRetCode = this.SendSelectionPicture_EditorToolbar();
							break;
						}
					case ("cmdName_SelectionSendDisabledPicture"):
						{
							iRetCode = this.SendDisabledSelectionPicture_Object(lastSelectedObject);
							break;
						}
					case ("cmdName_SelectionSendDispensingPicture"):
						{
							iRetCode = this.SendDispensingSelectionPicture_Object(lastSelectedObject);
							break;
						}
					case ("cmdName_SelectionSendEnabledPicture"):
						{
							iRetCode = this.SendEnabledSelectionPicture_Object(lastSelectedObject);
							break;
						}
					// These two empty case labels fall through to one body, so both command names
					// open the same SelectionSettings review.
					case ("cmdName_SelectionSendSelectionSettings"):
					case ("cmdName_SelectionButtonSendSelectionSettings"):
						{
							iRetCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, GigaTouch.ReviewPanel.ReviewManager.ReviewOperation.Export, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionSettings);
							break;
						}
					// The selection-editor command uses the toolbar path. The selection-button
					// command below sends for lastSelectedObject instead.
					case ("cmdName_SelectionSendTriad"):
						{
							iRetCode = this.SendTriad_EditorToolbar();
							break;
						}
					case ("cmdName_SelectionButtonSendTriad"):
						{
							iRetCode = this.SendTriad_Object(lastSelectedObject);
							break;
						}
					case ("cmdName_SelectionSendBrand"):
						{
							iRetCode = this.SendSelectionBrand_EditorToolbar();
							break;
						}
					case ("cmdName_BatteryPromoSendBatteryPromo"):
						{
							iRetCode = this.SendBatteryPromo_EditorToolbar();
							break;
						}
					// ImageSend and ImageSendThis share this body. Both send the object's
					// PictureId slot, the same slot that ButtonSendReleased uses.
					case ("cmdName_ImageSend"):
					case ("cmdName_ImageSendThis"):
						{
							this.SendPicture_Object(lastSelectedObject, "PictureId");
							break;
						}
					case ("cmdName_PictureBoxSend"):
						{
							this.SendPicture_EditorToolbar();
							break;
						}
					// The brand, category and battery-promo commands all open the same
					// BrandCategoriesBatteryPromo group. They do the same in the button cases
					// further down.
					case ("cmdName_PictureBoxSendBrand"):
						{
							iRetCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, GigaTouch.ReviewPanel.ReviewManager.ReviewOperation.Export, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo);
							break;
						}
					case ("cmdName_PictureBoxSendCategory"):
						{
							iRetCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, GigaTouch.ReviewPanel.ReviewManager.ReviewOperation.Export, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo);
							break;
						}
					case ("cmdName_PictureBoxSendBatteryPromo"):
						{
							iRetCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, GigaTouch.ReviewPanel.ReviewManager.ReviewOperation.Export, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo);
							break;
						}
					case ("cmdName_SendAllPictures"):
						{
							iRetCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, GigaTouch.ReviewPanel.ReviewManager.ReviewOperation.Export, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.Pictures);
							break;
						}
					case ("cmdName_AnimationSend"):
					case ("cmdName_AnimationSendThis"):
						{
							this.SendAnimation_Object(lastSelectedObject);
							break;
						}
					case ("cmdName_AnimationBoxSend"):
						{
							this.SendAnimation_EditorToolbar();
							break;
						}
					case ("cmdName_SendAllAnimations"):
						{
							iRetCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, GigaTouch.ReviewPanel.ReviewManager.ReviewOperation.Export, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.Animations);
							break;
						}
					case ("cmdName_SendAllMessages"):
						{
							iRetCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, GigaTouch.ReviewPanel.ReviewManager.ReviewOperation.Export, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.Messages);
							break;
						}
					case ("cmdName_ButtonSendPressed"):
						{
							this.SendPicture_Object(lastSelectedObject, "PressedPictureId");
							break;
						}
					case ("cmdName_ButtonSendReleased"):
						{
							this.SendPicture_Object(lastSelectedObject, "PictureId");
							break;
						}
					case ("cmdName_ButtonSendBrand"):
						{
							iRetCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, GigaTouch.ReviewPanel.ReviewManager.ReviewOperation.Export, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo);
							break;
						}
					case ("cmdName_ButtonSendCategory"):
						{
							iRetCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, GigaTouch.ReviewPanel.ReviewManager.ReviewOperation.Export, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo);
							break;
						}
					case ("cmdName_ButtonSendBatteryPromo"):
						{
							iRetCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, GigaTouch.ReviewPanel.ReviewManager.ReviewOperation.Export, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.BrandCategoriesBatteryPromo);
							break;
						}
					case ("cmdName_BackgroundSend"):
						{
							this.SendPicture_Object(lastSelectedObject, "BackgroundPictureId");
							break;
						}
					case ("cmdName_SendRssFeedSettings"):
						{
							iRetCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, GigaTouch.ReviewPanel.ReviewManager.ReviewOperation.Export, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.Rss);
							break;
						}
					case ("cmdName_SendAllEdited"):
						{
							// Passes null where the other cases pass a group type. The default
							// branch below does exactly the same.
							iRetCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, GigaTouch.ReviewPanel.ReviewManager.ReviewOperation.Export, null);
							break;
						}
					default:
						{
							iRetCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, GigaTouch.ReviewPanel.ReviewManager.ReviewOperation.Export, null);
							break;
						}
				}
			}
			catch (Exception ex)
			{
				iRetCode = GigaTouchGlobal.WriteException(ex);
			}

			return iRetCode;
		}
		#endregion
		#region Private functions
		// "User logic" centralizzata per export multiple; puo' essere lanciata indifferentemente da menu, toolbar o raw export
		private GigaTouchGlobal.RetCodes ExportPackageToNetwork()
		{
			// Starts at Fail, but every path through the try block overwrites this value before it
			// is read.
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Fail;
			List<ReviewGroupType> groups = null;
			System.Windows.Forms.DialogResult dlrResponse = System.Windows.Forms.DialogResult.None;

			try
			{
				// Feeding and timing are paused before any popup appears. EndWaiting at the end of
				// the method runs after the try/catch, so it is reached whether or not an
				// exception was caught.
				GigaTouchGlobal.SuspendeFeeding();
				GigaTouchGlobal.SuspendeTiming();

				// Deny and Allow are used here as internal markers. Deny means the package has
				// unsaved edits and the user must be asked. Allow means the export can go ahead
				// straight away.
				if (GigaTouchGlobal.CurrentPackage.CheckIfEdited() == true)
				{
					iRetCode = GigaTouchGlobal.RetCodes.Deny;
				}
				else
				{
					iRetCode = GigaTouchGlobal.RetCodes.Allow;
				}

				if (iRetCode == GigaTouchGlobal.RetCodes.Deny)
				{
					// The returned code only tells whether the popup itself worked. The user's
					// Yes, No or Cancel comes back through dlrResponse.
					iRetCode = PopupManager.ShowQuestionPopup
						(
						this, LocalizationManager.GetString("MMIEdited") + ". " + LocalizationManager.GetString("AskSaveBeforeExport") + "?",
						GigaTouchGlobal.PopupButtons.YesNoCancel,
						out dlrResponse
						);
					if (iRetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						switch (dlrResponse)
						{
							case System.Windows.Forms.DialogResult.Yes:
								{
									// Yes saves first. Both Ok and SaveUnnecessary count as
									// success and turn into Allow.
									iRetCode = base.SavePackage();
									if ((iRetCode == GigaTouchGlobal.RetCodes.Ok) || (iRetCode == GigaTouchGlobal.RetCodes.SaveUnnecessary))
									{
										// Proceed with export
										iRetCode = GigaTouchGlobal.RetCodes.Allow;
									}
									else
									{
										// Create failure message, but don't exit until the user has seen the popup
										if (iRetCode != GigaTouchGlobal.RetCodes.FailButTraced)
										{
											errorMessages = new List<string>();
											errorMessages.Add(LocalizationManager.GetString("MMISaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + Environment.NewLine);
											errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(iRetCode));
											errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(iRetCode) + Environment.NewLine);
										}
										iRetCode = GigaTouchGlobal.RetCodes.Deny;
									}
									break;
								}
							// No continues to the export without saving. The package keeps its
							// unsaved edits.
							case System.Windows.Forms.DialogResult.No:
								{
									if (iRetCode == GigaTouchGlobal.RetCodes.Ok)
									{
										// Proceed with export
										iRetCode = GigaTouchGlobal.RetCodes.Allow;
									}
									break;
								}
							// Cancel denies the export and adds no messages.
							case System.Windows.Forms.DialogResult.Cancel:
								{
									iRetCode = GigaTouchGlobal.RetCodes.Deny;
									break;
								}
						}
					}
					else
					{
						// Create failure message, but don't exit until the user has seen the popup
						if (iRetCode != GigaTouchGlobal.RetCodes.FailButTraced)
						{
							errorMessages = new List<string>();
							errorMessages.Add(LocalizationManager.GetString("MMISaveProblems") + ". " + LocalizationManager.GetString("ExitDenied") + "." + Environment.NewLine);
							errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(iRetCode));
							errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(iRetCode) + Environment.NewLine);
						}
						iRetCode = GigaTouchGlobal.RetCodes.Deny;
					}
				}

				// Only Ok or Allow reach the export. Allow comes from a package with no edits or
				// from a save that succeeded.
				if ((iRetCode == GigaTouchGlobal.RetCodes.Ok) || (iRetCode == GigaTouchGlobal.RetCodes.Allow))
				{
					groups = new List<ReviewGroupType>();
					// Collects the type of each visible review group, in order. Those types limit
					// the export popup, which is called through its four-argument overload with
					// null as the last argument.
					for (int i = 0; i < GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups.Count; i++)
					{
						groups.Add(GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[i].Type);
					}
					iRetCode = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, (GigaTouch.ReviewPanel.ReviewManager.ReviewOperation.Export), groups, null);
				}
			}
			catch (Exception ex)
			{
				iRetCode = GigaTouchGlobal.WriteException(ex);
			}

			// Ok, FailButTraced and OperationCancelled add nothing. Deny adds nothing here,
			// because its lines, if any, were built above. Any other code appends a Problem line
			// and a Solution line. For example, a Fail from the review popup with errorMessages
			// still null creates a new list holding just those two lines.
			switch (iRetCode)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				case GigaTouchGlobal.RetCodes.FailButTraced:
				case GigaTouchGlobal.RetCodes.OperationCancelled:
					break;
				default:
					if (iRetCode != GigaTouchGlobal.RetCodes.Deny)
					{
						if (errorMessages == null)
						{
							// Creates the list only when it is missing, so save-problem lines
							// already built above are kept ahead of the new ones.
							errorMessages = new List<string>();
						}
						errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(iRetCode));
						errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(iRetCode) + Environment.NewLine);
					}
					break;
			}

			GigaTouchGlobal.EndWaiting();

			return iRetCode;
		}
		#region Base call wrappers
		/// <summary>
		/// Saves the selections before sending the selection settings. If the save returns anything
		/// other than Ok, the send is skipped and the save's code is returned.
		/// </summary>
		public GigaTouchGlobal.RetCodes SendSelectionSettings()
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (iRetCode == GigaTouchGlobal.RetCodes.Ok)
				{
					iRetCode = this.SaveSelections();
				}
				if (iRetCode == GigaTouchGlobal.RetCodes.Ok)
				{
					iRetCode = base.baseSendSelectionSettings();
				}
			}
			catch (Exception ex)
			{
				iRetCode = GigaTouchGlobal.WriteException(ex);
			}

			return iRetCode;
		}
		/// <summary>
		/// Applies the pending RSS settings from setEditor, writes the globals to file if the
		/// editor asks for it, and then sends. With no setEditor, iRetCode stays Ok and the method
		/// goes straight to the send.
		/// </summary>
		public GigaTouchGlobal.RetCodes SendRssSettings()
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;
			bool bChanged = false;
			bool bSaveOnFile = false;

			try
			{
				if (setEditor != null)
				{
					// ApplySettings reports through bSaveOnFile whether the globals must also be
					// written to file before the send.
					iRetCode = setEditor.ApplySettings(out bChanged, out bSaveOnFile);
				}
				if (iRetCode == GigaTouchGlobal.RetCodes.Ok)
				{
					if (bSaveOnFile == true)
					{
						// Called with true. The send below runs only if this write returns Ok.
						iRetCode = GigaTouchGlobal.CurrentPackage.MMI.SaveGlobalsOnFile(true);
					}
				}
				if (iRetCode == GigaTouchGlobal.RetCodes.Ok)
				{
					iRetCode = base.baseSendRssSettings();
				}
			}
			catch (Exception ex)
			{
				iRetCode = GigaTouchGlobal.WriteException(ex);
			}

			return iRetCode;
		}
		#endregion
		#endregion
		// Invia il package o controlla prima il suo editor
		#region Event subscribers
		#region Menu event subscribers
		#region File menu
		#endregion
		#region Edit menu
		#endregion
		#region Send menu & context menu
		public void SendEdited_Toolbar(System.Object sender, System.EventArgs e)
		{
			// The toolbar and context-menu entries both run cmdName_SendAllEdited. Neither one
			// checks the returned code.
			ExportPackageToNetwork("cmdName_SendAllEdited");
		}
		public void SendEdited_Context(System.Object sender, System.EventArgs e)
		{
			ExportPackageToNetwork("cmdName_SendAllEdited");
		}

		/// <summary>
		/// Pulls the edited messages from msgEditor, stores them in the MMI, writes them to file,
		/// and then opens the Messages export review. The chain stops at the first code that isn't
		/// Ok. With no msgEditor, SaveMessages receives null and -1.
		/// </summary>
		public void SendAllMessages_Toolbar(System.Object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;
			XmlCommon_Messages updatedMessages = null;
			int iIndex = -1;

			try
			{
				if (msgEditor != null)
				{
					// GetContent hands back the edited messages and an index, and both are passed
					// on to SaveMessages unchanged.
					iRetCode = msgEditor.GetContent(out updatedMessages, out iIndex);
				}
				if (iRetCode == GigaTouchGlobal.RetCodes.Ok)
				{
					iRetCode = GigaTouchGlobal.CurrentPackage.MMI.SaveMessages(updatedMessages, iIndex, false);
				}
				if (iRetCode == GigaTouchGlobal.RetCodes.Ok)
				{
					iRetCode = GigaTouchGlobal.CurrentPackage.MMI.SaveMessagesOnFile(true);
				}
				if (iRetCode == GigaTouchGlobal.RetCodes.Ok)
				{
					iRetCode = ExportPackageToNetwork("cmdName_SendAllMessages");
				}

				// Ok, OperationCancelled and FailButMessageAlreadyShown show nothing. Any other
				// code shows errorMessages under the localized command title. The list is then set
				// to null so the same messages are not shown twice.
				switch (iRetCode)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						iRetCode = PopupManager.ShowMessagePopup(
							this,
							LocalizationManager.GetString("cmdName_SendAllMessages"),
							errorMessages,
							true
							);
						iRetCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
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
		/// Same save, write and export chain as SendAllMessages_Toolbar, started from the context
		/// menu.
		/// </summary>
		public void SendAllMessages_Context(System.Object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;
			XmlCommon_Messages updatedMessages = null;
			int iIndex = -1;

			try
			{
				if (msgEditor != null)
				{
					iRetCode = msgEditor.GetContent(out updatedMessages, out iIndex);
				}
				if (iRetCode == GigaTouchGlobal.RetCodes.Ok)
				{
					iRetCode = GigaTouchGlobal.CurrentPackage.MMI.SaveMessages(updatedMessages, iIndex, false);
				}
				if (iRetCode == GigaTouchGlobal.RetCodes.Ok)
				{
					iRetCode = GigaTouchGlobal.CurrentPackage.MMI.SaveMessagesOnFile(true);
				}
				if (iRetCode == GigaTouchGlobal.RetCodes.Ok)
				{
					iRetCode = ExportPackageToNetwork("cmdName_SendAllMessages");
				}

				switch (iRetCode)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						iRetCode = PopupManager.ShowMessagePopup(
							this,
							LocalizationManager.GetString("cmdName_SendAllMessages"),
							errorMessages,
							true
							);
						iRetCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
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
		/// A null argument is ignored. Triad mode looks the id up among selection pictures
		/// together with its state; every other mode looks it up among plain pictures without a
		/// state.
		/// </summary>
		void RequestSendSelectionPicture(object sender, GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs e)
		{
			int iGroupIndex = -1;
			int iFileIndex = -1;

			try
			{
				if (e != null)
				{
					switch (e.Mode)
					{
						case (GigaTouchGlobal.SelectionMode.Triad):
							{
								// A selection picture is identified by the triad id together with
								// its state. The send runs only when the lookup returns Ok and
								// both indexes differ from -1.
								if (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFileIndex(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures, e.TriadOrPictureId, e.State, out iGroupIndex, out iFileIndex) == GigaTouchGlobal.RetCodes.Ok)
								{
									if ((iGroupIndex != -1) && (iFileIndex != -1))
									{
										// The send's result is dropped here. A failure shows no
										// popup, and only an exception is logged.
										base.baseSendSelectionPicture(iGroupIndex, iFileIndex);
									}
								}
								break;
							}
						default:
							{	// IT'S ALWAYS Standard!
								// Looks in the Pictures group by id alone, with no state. The same
								// Ok and not -1 conditions guard the send.
								if (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFileIndex(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.Pictures, e.TriadOrPictureId, out iGroupIndex, out iFileIndex) == GigaTouchGlobal.RetCodes.Ok)
								{
									if ((iGroupIndex != -1) && (iFileIndex != -1))
									{
										base.baseSendPicture(iGroupIndex, iFileIndex);
									}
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
		}
		#endregion
		#endregion
		#region Contextual menu commands
		/// <summary>
		/// The event handler calls the parameterless overload of the same name, for
		/// lastSelectedObject. If the result code is not Ok, OperationCancelled or
		/// FailButMessageAlreadyShown, errorMessages is shown and then set to null.
		/// </summary>
		public void SendEnabledSelectionPicture_ObjectToolbar(System.Object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				iRetCode = SendEnabledSelectionPicture_ObjectToolbar();
			}
			catch (Exception ex)
			{
				iRetCode = GigaTouchGlobal.WriteException(ex);
			}
			switch (iRetCode)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
					break;
				default:
					iRetCode = PopupManager.ShowMessagePopup(
						this,
						LocalizationManager.GetString("cmdName_SelectionSendEnabledPicture"),
						errorMessages,
						true
						);
					iRetCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
			}
		}
		/// <summary>
		/// Same pattern as the enabled handler above, using the dispensing overload and its popup
		/// title.
		/// </summary>
		public void SendDispensingSelectionPicture_ObjectToolbar(System.Object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				iRetCode = SendDispensingSelectionPicture_ObjectToolbar();
			}
			catch (Exception ex)
			{
				iRetCode = GigaTouchGlobal.WriteException(ex);
			}
			switch (iRetCode)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
					break;
				default:
					iRetCode = PopupManager.ShowMessagePopup(
						this,
						LocalizationManager.GetString("cmdName_SelectionSendDispensingPicture"),
						errorMessages,
						true
						);
					iRetCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
			}
		}
		/// <summary>
		/// Same pattern as the enabled handler above, using the disabled overload and its popup
		/// title.
		/// </summary>
		public void SendDisabledSelectionPicture_ObjectToolbar(System.Object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				iRetCode = SendDisabledSelectionPicture_ObjectToolbar();
			}
			catch (Exception ex)
			{
				iRetCode = GigaTouchGlobal.WriteException(ex);
			}
			switch (iRetCode)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
					break;
				default:
					iRetCode = PopupManager.ShowMessagePopup(
						this,
						LocalizationManager.GetString("cmdName_SelectionSendDisabledPicture"),
						errorMessages,
						true
						);
					iRetCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
			}
		}

		/// <summary>
		/// Runs SendSelectionPicture_EditorToolbar, the same call made by the dispensing, disabled
		/// and plain editor-toolbar handlers below. Only the title key given to the popup differs.
		/// </summary>
		public void SendEnabledSelectionPicture_EditorToolbar(System.Object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				iRetCode = this.SendSelectionPicture_EditorToolbar();
			}
			catch (Exception ex)
			{
				iRetCode = GigaTouchGlobal.WriteException(ex);
			}
			switch (iRetCode)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
					break;
				default:
					iRetCode = PopupManager.ShowMessagePopup(
						this,
						LocalizationManager.GetString("cmdName_SelectionSendEnabledPicture"),
						errorMessages,
						true
						);
					iRetCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
			}
		}
		/// <summary>
		/// Same call and result handling as the enabled editor-toolbar handler. The popup is titled
		/// with the dispensing command name.
		/// </summary>
		public void SendDispensingSelectionPicture_EditorToolbar(System.Object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				iRetCode = this.SendSelectionPicture_EditorToolbar();
			}
			catch (Exception ex)
			{
				iRetCode = GigaTouchGlobal.WriteException(ex);
			}
			switch (iRetCode)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
					break;
				default:
					iRetCode = PopupManager.ShowMessagePopup(
						this,
						LocalizationManager.GetString("cmdName_SelectionSendDispensingPicture"),
						errorMessages,
						true
						);
					iRetCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
			}
		}
		/// <summary>
		/// Same call and result handling as the enabled editor-toolbar handler. The popup is titled
		/// with the disabled command name.
		/// </summary>
		public void SendDisabledSelectionPicture_EditorToolbar(System.Object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				iRetCode = this.SendSelectionPicture_EditorToolbar();
			}
			catch (Exception ex)
			{
				iRetCode = GigaTouchGlobal.WriteException(ex);
			}
			switch (iRetCode)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
					break;
				default:
					iRetCode = PopupManager.ShowMessagePopup(
						this,
						LocalizationManager.GetString("cmdName_SelectionSendDisabledPicture"),
						errorMessages,
						true
						);
					iRetCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
			}
		}
		/// <summary>
		/// Handler for the plain send-picture toolbar command. It shares the result handling of the
		/// handlers above.
		/// </summary>
		public void SendSelectionPicture_EditorToolbar(System.Object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				iRetCode = this.SendSelectionPicture_EditorToolbar();
			}
			catch (Exception ex)
			{
				iRetCode = GigaTouchGlobal.WriteException(ex);
			}
			switch (iRetCode)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
					break;
				default:
					iRetCode = PopupManager.ShowMessagePopup(
						this,
						LocalizationManager.GetString("cmdName_SelectionSendPicture"),
						errorMessages,
						true
						);
					iRetCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
			}
		}

		/// <summary>
		/// A context-menu object takes priority. If there is none, the context element's id is
		/// looked up among the selection pictures in the Enabled state. If both are null, iRetCode
		/// stays Ok and nothing happens.
		/// </summary>
		public void SendEnabledSelectionPicture_Context(System.Object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;
			int iGroupIndex = -1;
			int iFileIndex = -1;

			try
			{
				if (lastContextedObject != null)
				{
					iRetCode = this.SendEnabledSelectionPicture_Object(lastContextedObject);
				}
				else if (lastContextedElement != null)
				{
					iRetCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFileIndex(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures, lastContextedElement.Id, GigaTouchGlobal.SelectionState.Enabled, out iGroupIndex, out iFileIndex);
					// The send runs only when the lookup returns Ok. Any other lookup code goes
					// straight to the popup below.
					if (iRetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						iRetCode = base.baseSendSelectionPicture(iGroupIndex, iFileIndex);
					}
				}
				switch (iRetCode)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						iRetCode = PopupManager.ShowMessagePopup(
							this,
							LocalizationManager.GetString("cmdName_SelectionSendEnabledPicture"),
							errorMessages,
							true
							);
						iRetCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch (Exception ex)
			{
				iRetCode = GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Same priority as the enabled context handler: the context object first, then the
		/// element's id looked up in the Dispensing state.
		/// </summary>
		public void SendDispensingSelectionPicture_Context(System.Object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;
			int iGroupIndex = -1;
			int iFileIndex = -1;

			try
			{
				if (lastContextedObject != null)
				{
					iRetCode = this.SendDispensingSelectionPicture_Object(lastContextedObject);
				}
				else if (lastContextedElement != null)
				{
					iRetCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFileIndex(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures, lastContextedElement.Id, GigaTouchGlobal.SelectionState.Dispensing, out iGroupIndex, out iFileIndex);
					if (iRetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						iRetCode = base.baseSendSelectionPicture(iGroupIndex, iFileIndex);
					}
				}
				switch (iRetCode)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						iRetCode = PopupManager.ShowMessagePopup(
							this,
							LocalizationManager.GetString("cmdName_SelectionSendDispensingPicture"),
							errorMessages,
							true
							);
						iRetCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch (Exception ex)
			{
				iRetCode = GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Same priority as the enabled context handler: the context object first, then the
		/// element's id looked up in the Disabled state.
		/// </summary>
		public void SendDisabledSelectionPicture_Context(System.Object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;
			int iGroupIndex = -1;
			int iFileIndex = -1;

			try
			{
				if (lastContextedObject != null)
				{
					iRetCode = this.SendDisabledSelectionPicture_Object(lastContextedObject);
				}
				else if (lastContextedElement != null)
				{
					iRetCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFileIndex(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures, lastContextedElement.Id, GigaTouchGlobal.SelectionState.Disabled, out iGroupIndex, out iFileIndex);
					if (iRetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						iRetCode = base.baseSendSelectionPicture(iGroupIndex, iFileIndex);
					}
				}
				switch (iRetCode)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						iRetCode = PopupManager.ShowMessagePopup(
							this,
							LocalizationManager.GetString("cmdName_SelectionSendDisabledPicture"),
							errorMessages,
							true
							);
						iRetCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch (Exception ex)
			{
				iRetCode = GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Only a context-menu element can be the target here. If there is none, iRetCode stays Ok
		/// and no popup is shown.
		/// </summary>
		public void SendSelectionBrand_Context(System.Object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (lastContextedElement != null)
				{
					iRetCode = this.SendBrand_Element(lastContextedElement);
				}
				switch (iRetCode)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						iRetCode = PopupManager.ShowMessagePopup(
							this,
							LocalizationManager.GetString("cmdName_SelectionSendBrand"),
							errorMessages,
							true
							);
						iRetCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		#endregion
		#region Generic user functions
		/// <summary>
		/// Sends the enabled picture of lastSelectedObject. Any exception is logged, and the method
		/// returns iRetCode, which it never changes from Ok.
		/// </summary>
		public GigaTouchGlobal.RetCodes SendEnabledSelectionPicture_ObjectToolbar()
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				this.SendEnabledSelectionPicture_Object(lastSelectedObject);
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}

			return iRetCode;
		}
		/// <summary>
		/// Sends the dispensing picture of lastSelectedObject. Any exception is logged, and the
		/// method returns iRetCode, which it never changes from Ok.
		/// </summary>
		public GigaTouchGlobal.RetCodes SendDispensingSelectionPicture_ObjectToolbar()
		{
			GigaTouchGlobal.RetCodes iRetCode = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				this.SendDispensingSelectionPicture_Object(lastSelectedObject);
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}

			return iRetCode;
		}
		#endregion
		#endregion
	}
}
