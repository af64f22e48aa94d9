/*
 * Implements the editor form's send and save commands and its reactions to child-editor events.
 * Send commands come in several forms for each content kind. Toolbar and context-menu handlers
 * return nothing and show a popup themselves on failure, while the _EditorToolbar, _Object and
 * _Element forms return a RetCodes value. Every form ends in a shared base send routine or in
 * ExportPackageToNetwork. Save methods run one after another, and each step runs only while the
 * running code is still Ok. The form-wide errorMessages field supplies the popup text and is
 * cleared once shown. SaveModificationOf chooses which save runs from the selected tab key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using AUpdaterCommon;
using GigaTouch.Localization;
using GigaTouch.ReviewPanel;
namespace GigaTouch.Editors
{
	public partial class frmMMIEdit : frmGenericEdit
	{
		/// <summary>
		/// Ignores pObject and sends the brand data through baseSendBrand. If that call throws, the
		/// exception is logged and the method returns Ok, because the assignment never took place.
		/// </summary>
		public GigaTouchGlobal.RetCodes SendBrand_Object(StateMachineObjectDefinition pObject)
		{
			GigaTouchGlobal.RetCodes functionReturnValue;
			functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				functionReturnValue = baseSendBrand();
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}
		/// <summary>
		/// Same as SendBrand_Object but called with a context element, which is also ignored; the
		/// result comes from baseSendBrand alone.
		/// </summary>
		public GigaTouchGlobal.RetCodes SendBrand_Element(ContextedItem pElement)
		{
			GigaTouchGlobal.RetCodes functionReturnValue;
			functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				functionReturnValue = baseSendBrand();
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}
		/// <summary>
		/// The three category senders below differ only in their parameter, which none of them
		/// reads; each returns whatever baseSendCategory returns, or Ok when it throws.
		/// </summary>
		public GigaTouchGlobal.RetCodes SendCategory_EditorToolbar()
		{
			GigaTouchGlobal.RetCodes functionReturnValue;
			functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				functionReturnValue = baseSendCategory();
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}
		public GigaTouchGlobal.RetCodes SendCategory_Object(StateMachineObjectDefinition pObject)
		{
			GigaTouchGlobal.RetCodes functionReturnValue;
			functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				functionReturnValue = baseSendCategory();
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}
		public GigaTouchGlobal.RetCodes SendCategory_Element(ContextedItem pElement)
		{
			GigaTouchGlobal.RetCodes functionReturnValue;
			functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				functionReturnValue = baseSendCategory();
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}

    /// <summary>
    /// Handler for the context menu. It discards the return code of baseSendBatteryPromo, so any
    /// failure message has to come from that routine itself.
    /// </summary>
    public void SendBatteryPromo_Context(object sender, EventArgs e)
		{
			try
			{
				baseSendBatteryPromo();
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Toolbar counterpart of SendBatteryPromo_Context, with the same behaviour and the same
		/// discarded result.
		/// </summary>
		public void SendBatteryPromo_Toolbar(object sender, EventArgs e)
		{
			try
			{
				baseSendBatteryPromo();
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// The battery promo variants that return a RetCodes value pass baseSendBatteryPromo's code
		/// back to their caller. The caller is then responsible for reporting it.
		/// </summary>
		public GigaTouchGlobal.RetCodes SendBatteryPromo_EditorToolbar()
		{
			GigaTouchGlobal.RetCodes functionReturnValue;
			functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				functionReturnValue = baseSendBatteryPromo();
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}
		public GigaTouchGlobal.RetCodes SendBatteryPromo_Object(StateMachineObjectDefinition pObject)
		{
			GigaTouchGlobal.RetCodes functionReturnValue;
			functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				functionReturnValue = baseSendBatteryPromo();
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}
		public GigaTouchGlobal.RetCodes SendBatteryPromo_Element(ContextedItem pElement)
		{
			GigaTouchGlobal.RetCodes functionReturnValue;
			functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				functionReturnValue = baseSendBatteryPromo();
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Sends every picture by exporting the package to the network. The command key it passes
		/// is also used as the localization key for the popup title.
		/// </summary>
		public void SendAllPictures_Toolbar(object sender, EventArgs e)
		{
			GigaTouchGlobal.RetCodes retCd = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				// retCd has just been set to Ok, so this branch always runs the export.
				if ( retCd == GigaTouchGlobal.RetCodes.Ok )
				{
					retCd = ExportPackageToNetwork("cmdName_SendAllPictures");
				}

				// Ok, OperationCancelled and FailButMessageAlreadyShown all end quietly. Any other
				// code shows a popup built from the form-wide errorMessages text.
				switch ( retCd )
				{
					case GigaTouchGlobal.RetCodes.Ok:
						break;
					case GigaTouchGlobal.RetCodes.OperationCancelled:
						break;
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retCd = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SendAllPictures"), errorMessages, true);
						// The popup's own return value is overwritten here. The command always
						// ends as FailButMessageAlreadyShown, and errorMessages is reset to null
						// after being displayed.
						retCd = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Context-menu twin of SendAllPictures_Toolbar, with the same export call and the same
		/// popup handling.
		/// </summary>
		public void SendAllPictures_Context(object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes retCd = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if ( retCd == GigaTouchGlobal.RetCodes.Ok )
				{
					retCd = ExportPackageToNetwork("cmdName_SendAllPictures");
				}

				switch ( retCd )
				{
					case GigaTouchGlobal.RetCodes.Ok:
						break;
					case GigaTouchGlobal.RetCodes.OperationCancelled:
						break;
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retCd = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SendAllPictures"), errorMessages, true);
						retCd = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Sends one animation chosen through the context menu. A contexted object takes priority;
		/// a contexted element is used only when no object is set. If neither is set, retCd stays
		/// Ok and nothing is sent.
		/// </summary>
		public void SendAnimation_Context(object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes retCd = GigaTouchGlobal.RetCodes.Ok;
			int indGroup = -1;
			int indItem = -1;
			;
			try
			{
				if ( lastContextedObject != null )
				{
					retCd = SendAnimation_Object(lastContextedObject);
				}
				else
				{
					if ( this.lastContextedElement != null )
					{
						// The element's Id is looked up in the Animations review group to get a
						// group and item index pair. A non-Ok lookup skips the send and falls
						// through to the popup.
						retCd = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFileIndex(ReviewManager.ReviewGroupType.Animations, this.lastContextedElement.Id, out indGroup, out indItem);
						;
						if ( retCd == GigaTouchGlobal.RetCodes.Ok )
						{
							retCd = baseSendAnimation(indGroup, indItem);
						}
					}
				}
				// Failures from either path share the popup keyed "cmdName_AnimationBoxSend".
				// Cancelled or already-reported outcomes stay silent.
				switch ( retCd )
				{
					case GigaTouchGlobal.RetCodes.Ok:
						break;
					case GigaTouchGlobal.RetCodes.OperationCancelled:
						break;
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retCd = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_AnimationBoxSend"), errorMessages, true);
						retCd = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Toolbar twin of SendAnimation_Context, with the same object-before-element priority and
		/// the same popup handling.
		/// </summary>
		public void SendAnimation_Toolbar(object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes retCd = GigaTouchGlobal.RetCodes.Ok;
			int indGroup = -1;
			int indItem = -1;
			;
			try
			{
				if ( lastContextedObject != null )
				{
					retCd = SendAnimation_Object(lastContextedObject);
				}
				else
				{
					if ( this.lastContextedElement != null )
					{
						retCd = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFileIndex(ReviewManager.ReviewGroupType.Animations, this.lastContextedElement.Id, out indGroup, out indItem);
						;
						if ( retCd == GigaTouchGlobal.RetCodes.Ok )
						{
							retCd = baseSendAnimation(indGroup, indItem);
						}
					}
				}
				switch ( retCd )
				{
					case GigaTouchGlobal.RetCodes.Ok:
						break;
					case GigaTouchGlobal.RetCodes.OperationCancelled:
						break;
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retCd = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_AnimationBoxSend"), errorMessages, true);
						retCd = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Sends the animation that the animation editor reports as affected. Only the animation
		/// name from GetAffectedItem is used for the index lookup.
		/// </summary>
		public GigaTouchGlobal.RetCodes SendAnimation_EditorToolbar()
		{
			GigaTouchGlobal.RetCodes functionReturnValue;
			functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			string affectedVariationName = "";
			string affectedAnimationName = "";
			GigaTouchGlobal.MediaLocation affectedMediaLocation;
			affectedMediaLocation = GigaTouchGlobal.MediaLocation.Repository;
			int indGroup = -1;
			int indItem = -1;
			try
			{
				// The variation name and media location are returned as well, but only
				// affectedAnimationName feeds the lookup on the next line.
				this.aniEditor.GetAffectedItem(out affectedVariationName, out affectedAnimationName, out affectedMediaLocation);
				functionReturnValue = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFileIndex(ReviewManager.ReviewGroupType.Animations, affectedAnimationName, out indGroup, out indItem);
				if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
				{
					functionReturnValue = baseSendAnimation(indGroup, indItem);
				}
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}

		/// <summary>
		/// Resolves a state-machine object to its animation file and sends it. A null pObject
		/// returns Ok without sending anything.
		/// </summary>
		public GigaTouchGlobal.RetCodes SendAnimation_Object(StateMachineObjectDefinition pObject)
		{
			GigaTouchGlobal.RetCodes functionReturnValue;
			functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			string srcFileName = "";
			;
			int indGroup = -1;
			int indItem = -1;
			;
			try
			{
				if ( pObject != null )
				{
					GigaTouchGlobal.CurrentPackage.MMI.GetAnimationLocation(pObject);
					string animationFullName;
					animationFullName = GigaTouchGlobal.CurrentPackage.MMI.GetAnimationFullName(pObject);
					string animationPath;
					animationPath = SystemUtil.GetFolderPath(animationFullName);
					// Only the file name with its extension is used as the lookup key. The review
					// package indexes animations by file name, not by full path.
					srcFileName = SystemUtil.GetFileName_Ext(animationFullName);
					// The send happens only when the file is found in the Animations group.
					// Otherwise the lookup's code is returned to the caller unchanged.
					functionReturnValue = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFileIndex(ReviewManager.ReviewGroupType.Animations, srcFileName, out indGroup, out indItem);
					if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
					{
						functionReturnValue = baseSendAnimation(indGroup, indItem);
					}
				}
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}
		/// <summary>
		/// Exports the whole package under the "cmdName_SendAllAnimations" key. It mirrors
		/// SendAllPictures_Toolbar except for the command key.
		/// </summary>
		public void SendAllAnimations_Toolbar(object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes retCd = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if ( retCd == GigaTouchGlobal.RetCodes.Ok )
				{
					retCd = ExportPackageToNetwork("cmdName_SendAllAnimations");
				}

				switch ( retCd )
				{
					case GigaTouchGlobal.RetCodes.Ok:
						break;
					case GigaTouchGlobal.RetCodes.OperationCancelled:
						break;
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retCd = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SendAllAnimations"), errorMessages, true);
						retCd = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Context-menu twin of SendAllAnimations_Toolbar.
		/// </summary>
		public void SendAllAnimations_Context(object sender, System.EventArgs e)
		{
			GigaTouchGlobal.RetCodes retCd = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if ( retCd == GigaTouchGlobal.RetCodes.Ok )
				{
					retCd = ExportPackageToNetwork("cmdName_SendAllAnimations");
				}

				switch ( retCd )
				{
					case GigaTouchGlobal.RetCodes.Ok:
						break;
					case GigaTouchGlobal.RetCodes.OperationCancelled:
						break;
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retCd = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SendAllAnimations"), errorMessages, true);
						retCd = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Sends the RSS feed settings from the toolbar. A failure code other than the three quiet
		/// ones raises the "cmdName_SendRssFeedSettings" popup.
		/// </summary>
		public void SendRssSettings_Toolbar(object sender, EventArgs e)
		{
			GigaTouchGlobal.RetCodes retCd = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if ( retCd == GigaTouchGlobal.RetCodes.Ok )
				{
					retCd = SendRssSettings();
				}

				switch ( retCd )
				{
					case GigaTouchGlobal.RetCodes.Ok:
						break;
					case GigaTouchGlobal.RetCodes.OperationCancelled:
						break;
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retCd = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SendRssFeedSettings"), errorMessages, true);
						retCd = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Context-menu twin of SendRssSettings_Toolbar.
		/// </summary>
		public void SendRssSettings_Context(object sender, EventArgs e)
		{
			GigaTouchGlobal.RetCodes retCd = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if ( retCd == GigaTouchGlobal.RetCodes.Ok )
				{
					retCd = SendRssSettings();
				}
				switch ( retCd )
				{
					case GigaTouchGlobal.RetCodes.Ok:
						break;
					case GigaTouchGlobal.RetCodes.OperationCancelled:
						break;
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retCd = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SendRssFeedSettings"), errorMessages, true);
						retCd = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Returns SendRssSettings' code directly and shows no popup. When the call throws, it
		/// returns Ok.
		/// </summary>
		public GigaTouchGlobal.RetCodes SendRssSettings_EditorToolbar()
		{
			GigaTouchGlobal.RetCodes functionReturnValue;
			functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				functionReturnValue = SendRssSettings();
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}


		/// <summary>
		/// Runs when the settings editor changes the RSS offline messages. It copies the package's
		/// current list into the RSS manager and refeeds, then has the message editor reload its
		/// RSS messages. Each step is skipped when its target is null.
		/// </summary>
		private void setEditor_RssOfflineMessagesChanged(object sender, EventArgs e)
		{
			if ( GigaTouchGlobal.rssManager != null )
			{
				GigaTouchGlobal.rssManager.OfflineMessages = GigaTouchGlobal.CurrentPackage.MMI.RssOfflineMessages;
				GigaTouchGlobal.rssManager.ReFeed();
			}
			if ( this.msgEditor != null )
			{
				this.msgEditor.ReloadRssMessages();
			}
		}


		/// <summary>
		/// A row selected in the selection editor switches the toolbar only while the Selections
		/// tab is the active one.
		/// </summary>
		private void selEditor_RowSelected(object sender, GigaTouch.GigaTouchEventArgs.EditorRowSelectedEventArgs e)
		{
			try
			{

				if ( this.selectedTabKey == "tabName_Selections" )
				{
					ChooseToolbar(GigaTouchGlobal.EditorType.Selections, null);
				}

			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}


		/// <summary>
		/// Passes preview value edits from the selection editor on to the screen list, when one
		/// exists.
		/// </summary>
		private void selEditor_PreviewObjectValueChanged(object sender, GigaTouch.GigaTouchEventArgs.PreviewObjectValueChangedEventArgs e)
		{
			try
			{

				if ( this.scrList != null )
				{
					this.scrList.PreviewObjectValueEdited(e);
				}

			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}


		/// <summary>
		/// Any row selection in the animation editor switches the form to the animations toolbar.
		/// </summary>
		private void aniEditor_RowSelected(object sender, GigaTouch.GigaTouchEventArgs.EditorRowSelectedEventArgs e)
		{
			try
			{

				ChooseToolbar(GigaTouchGlobal.EditorType.Animations, null);

			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}


		/// <summary>
		/// Any row selection in the picture editor switches the form to the images toolbar.
		/// </summary>
		private void picEditor_RowSelected(object sender, GigaTouch.GigaTouchEventArgs.EditorRowSelectedEventArgs e)
		{
			try
			{

				ChooseToolbar(GigaTouchGlobal.EditorType.Images, null);

			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}


		/// <summary>
		/// Updates RSS labels on the screen editor when the RSS manager signals a refresh.
		/// </summary>
		private void rssManager_RssItemRefresh(object sender, EventArgs e)
		{
			List<StateMachineObjectDefinition> rssLabels = null;
			string rssMsg = "";
			try
			{
				// The event can arrive on another thread. In that case the handler calls itself
				// again on the UI thread through a blocking Invoke and returns, so the editor code
				// below only runs on the UI thread.
				if ( this.InvokeRequired )
				{
					EventHandler h = new EventHandler(rssManager_RssItemRefresh);
					this.Invoke(h, sender, e);
					return;
				}
				if ( this.scrEditor != null )
				{
					if ( GigaTouchGlobal.RssLabels != null )
					{
						// A new List is built from the global RssLabels so the screen editor
						// receives its own list instance, not the shared global one.
						rssLabels = new List<StateMachineObjectDefinition>(GigaTouchGlobal.RssLabels);
						rssMsg = GigaTouchGlobal.CurrentRssNewsString;
						scrEditor.UpdateRssMessage(rssLabels, rssMsg);
					}
				}

			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Same thread-marshalling pattern as rssManager_RssItemRefresh, but for date-time objects
		/// and the current date-time value.
		/// </summary>
		private void dtmManager_DateTimeRefresh(object sender, EventArgs e)
		{
			List<StateMachineObjectDefinition> dts = null;
			try
			{
				if ( this.InvokeRequired )
				{
					EventHandler h = new EventHandler(dtmManager_DateTimeRefresh);
					this.Invoke(h, sender, e);
					return;
				}
				if ( this.scrEditor != null )
				{
					if ( GigaTouchGlobal.DateTimes != null )
					{
						dts = new List<StateMachineObjectDefinition>(GigaTouchGlobal.DateTimes);
						scrEditor.UpdateDateTimes(dts, GigaTouchGlobal.CurrentDateTime);
					}
				}

			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Saves message edits and then refreshes everything that shows message text. It refreshes
		/// selection names, battery promo texts and screen previews, stopping at the first step
		/// that is not Ok.
		/// </summary>
		private GigaTouchGlobal.RetCodes SaveMessages()
		{
			GigaTouchGlobal.RetCodes functionReturnValue;
			functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			bool closeWaitingForm;
			closeWaitingForm = false;
			try
			{
				// BeginWaiting reports through closeWaitingForm whether this method must leave the
				// waiting display open. EndWaiting is called below only when the flag is false.
				// The catch block always ends it.
				GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSave"), LocalizationManager.GetString("CheckingMessages") + "..", false, out closeWaitingForm);
				XmlConversion.XmlCommon_Messages messages = null;
				int noMessages = 0;
				// With no message editor, messages stays null and noMessages stays 0, so the
				// package's own messages are fetched in the Ok branch.
				if ( this.msgEditor != null )
				{
					functionReturnValue = this.msgEditor.GetContent(out messages, out noMessages);
				}
				switch ( functionReturnValue )
				{
					case GigaTouchGlobal.RetCodes.Ok:
						// The editor may return Ok with no content; in that case the messages come
						// from the package instead.
						if ( messages == null )
						{
							functionReturnValue = GigaTouchGlobal.CurrentPackage.GetMessages(out messages);
						}
						if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
						{
							functionReturnValue = GigaTouchGlobal.CurrentPackage.MMI.SaveMessages(messages, noMessages, true);
						}
						if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
						{
							functionReturnValue = GigaTouchGlobal.CurrentPackage.MMI.SaveMessagesOnFile(true);
						}
						if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
						{
							functionReturnValue = GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.Message);
						}
						break;
					// SaveUnnecessary means the editor had nothing to save. It becomes Ok so that
					// the refresh steps further down still run. Any other failure code skips them.
					case GigaTouchGlobal.RetCodes.SaveUnnecessary:
						functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
						break;
				}

				// The RSS manager's offline messages are refreshed whatever the outcome of the
				// save.
				if ( GigaTouchGlobal.rssManager != null )
				{
					GigaTouchGlobal.rssManager.OfflineMessages = GigaTouchGlobal.CurrentPackage.MMI.RssOfflineMessages;
				}
				if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
				{
					// Selection names depend on message text, so they are rebuilt only after the
					// messages have been saved.
					functionReturnValue = GigaTouchGlobal.CurrentPackage.MMI.UpdateSelectionNames();
				}
				if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
				{
					if ( this.selEditor != null )
					{
						this.selEditor.RealoadSelectionNames(GigaTouchGlobal.CurrentPackage.MMI.DrinkNameTextIds, GigaTouchGlobal.CurrentPackage.MMI.DrinkNameTextes);
					}
				}
				if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
				{
					if ( this.bprEditor != null )
					{
						this.bprEditor.ReloadTexts();
					}
				}
				if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
				{
					// scrList is not null-checked here the way selEditor and bprEditor are.
					functionReturnValue = scrList.ReloadPreviews();
				}
				// The waiting display is closed before returning only on the non-exception path,
				// and only when BeginWaiting did not set the flag.
				if ( !closeWaitingForm )
				{
					GigaTouchGlobal.EndWaiting();
				}
			}
			catch ( System.Exception ex )
			{
				// On an exception the waiting display is always ended. The code returned is the
				// one from WriteException, not the step that failed.
				GigaTouchGlobal.EndWaiting();
				functionReturnValue = GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}
		/// <summary>
		/// Saves the selection editor's edits in two independent parts, gated by the MsgEdited and
		/// SettingsEdited flags. Messages come first, so a message failure also blocks the settings
		/// steps.
		/// </summary>
		private GigaTouchGlobal.RetCodes SaveSelections()
		{
			GigaTouchGlobal.RetCodes functionReturnValue;
			functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			bool closeWaitingForm;
			closeWaitingForm = false;
			XmlConversion.XmlCommon_Messages messages = null;
			List<GigaTouchGlobal.MessagesFiles> mfs = null;
			try
			{
				GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSave"), LocalizationManager.GetString("CheckingSelections") + "..", false, out closeWaitingForm);
				// Drink-name messages are re-read from the package only when it marks Message
				// content as edited. The save to file runs whenever the first step is still Ok.
				if ( this.selEditor.MsgEdited )
				{
					if ( GigaTouchGlobal.CurrentPackage.CheckIfEdited(GigaTouchGlobal.PackageContentType.Message) )
					{
						// Only messages whose text IDs can be drink names are fetched. mfs
						// receives the message files involved, for use in the file save below.
						functionReturnValue = GigaTouchGlobal.CurrentPackage.GetMessages(GigaTouchGlobal.CurrentPackage.MMI.AllPossibleDrinkNameTextIds, out mfs, out messages);
						if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
						{
							functionReturnValue = GigaTouchGlobal.CurrentPackage.MMI.SaveMessages(messages, true);
						}
					}
					if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
					{
						functionReturnValue = GigaTouchGlobal.CurrentPackage.MMI.SaveMessagesOnFile(mfs, true);
					}
				}
				// The settings chain converts the editor's data table into key and selection info,
				// copies that into the MMI, and writes selections and then globals to file. Each
				// step runs only if the previous one returned Ok.
				if ( this.selEditor.SettingsEdited )
				{
					if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
					{
						functionReturnValue = this.selEditor.DataTableToKeyAndSelections();
					}
					if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
					{
						functionReturnValue = GigaTouchGlobal.CurrentPackage.MMI.KeySelectionInfoToMMI();
					}
					if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
					{
						functionReturnValue = GigaTouchGlobal.CurrentPackage.MMI.SaveSelectionsAndKeySelectionsOnFile(true);
					}
					if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
					{
						functionReturnValue = GigaTouchGlobal.CurrentPackage.MMI.SaveGlobalsOnFile(false);
					}
					// SaveUnnecessary from any step counts as success but leaves the package
					// unmarked. Only a clean Ok marks GlobalVariable content as edited.
					if ( functionReturnValue == GigaTouchGlobal.RetCodes.SaveUnnecessary )
					{
						functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
					}
					else
					{
						if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
						{
							GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.GlobalVariable);
						}
					}
				}
				if ( !closeWaitingForm )
				{
					GigaTouchGlobal.EndWaiting();
				}
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.EndWaiting();
				functionReturnValue = GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}
		/// <summary>
		/// Battery promos are saved only when the editor reports edits. The editor writes to its
		/// database first, then the globals XML is overwritten if the package flags battery-promo
		/// globals as edited, and then globals are written to file.
		/// </summary>
		private GigaTouchGlobal.RetCodes SaveBatteryPromos()
		{
			GigaTouchGlobal.RetCodes functionReturnValue;
			functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			bool closeWaitingForm;
			closeWaitingForm = false;
			try
			{
				GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSave"), LocalizationManager.GetString("CheckingBatteryPromos") + "..", false, out closeWaitingForm);
				// bprEditor is dereferenced without a null check, so this save assumes the battery
				// promo editor exists.
				if ( this.bprEditor.Edited )
				{
					functionReturnValue = this.bprEditor.SaveBatteryPromosToDatabase();
					if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
					{
						if ( GigaTouchGlobal.CurrentPackage.CheckIfEdited(GigaTouchGlobal.PackageContentType.GlobalVariable_BrandCategoriesBatteryPromo) )
						{
							functionReturnValue = GigaTouchGlobal.CurrentPackage.MMI.SaveGlobalsXml(GigaTouchGlobal.SaveMode.Overwrite, true);
						}
					}
					if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
					{
						functionReturnValue = GigaTouchGlobal.CurrentPackage.MMI.SaveGlobalsOnFile(true);
					}
				}
				if ( !closeWaitingForm )
				{
					GigaTouchGlobal.EndWaiting();
				}
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.EndWaiting();
				functionReturnValue = GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}
		/// <summary>
		/// Opens and closes the "CheckingPictures" waiting display and returns Ok. No picture data
		/// is written here.
		/// </summary>
		private GigaTouchGlobal.RetCodes SavePictures()
		{
			bool closeWaitingForm = false;
			GigaTouchGlobal.RetCodes functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSave"), LocalizationManager.GetString("CheckingPictures") + "..", false, out closeWaitingForm);
				if ( !closeWaitingForm )
				{
					GigaTouchGlobal.EndWaiting();
				}
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.EndWaiting();
				functionReturnValue = GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}
		/// <summary>
		/// Same as SavePictures but with the "CheckingAnimations" message. No animation data is
		/// written here.
		/// </summary>
		private GigaTouchGlobal.RetCodes SaveAnimations()
		{
			bool closeWaitingForm = false;
			GigaTouchGlobal.RetCodes functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSave"), LocalizationManager.GetString("CheckingAnimations") + "..", false, out closeWaitingForm);
				if ( !closeWaitingForm )
				{
					GigaTouchGlobal.EndWaiting();
				}
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.EndWaiting();
				functionReturnValue = GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}
		/// <summary>
		/// Applies the settings editor and then performs the follow-ups that ApplySettings signals.
		/// Nothing happens when there is no settings editor.
		/// </summary>
		private GigaTouchGlobal.RetCodes SaveSettings()
		{
			bool closeWaitingForm = false;
			bool noOfMmiSizes = false;
			bool noOfScreenSizes = false;
			GigaTouchGlobal.RetCodes functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if ( this.setEditor != null )
				{
					GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSave"), LocalizationManager.GetString("CheckingSettings") + "..", false, out closeWaitingForm);
					// ApplySettings reports two flags. noOfScreenSizes triggers a write of the
					// globals file, and noOfMmiSizes triggers a refresh of the screen preview.
					functionReturnValue = this.setEditor.ApplySettings(out noOfMmiSizes, out noOfScreenSizes);
					// The waiting display covers only ApplySettings. It is closed before the file
					// write and the preview refresh.
					if ( !closeWaitingForm )
					{
						GigaTouchGlobal.EndWaiting();
					}
					if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
					{
						if ( noOfScreenSizes )
						{
							functionReturnValue = GigaTouchGlobal.CurrentPackage.MMI.SaveGlobalsOnFile(true);
						}
					}
					if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
					{
						// The preview refresh also needs a screen editor, so it is skipped when
						// none is open even if MMI sizes were reported.
						if ( noOfMmiSizes && this.scrEditor != null )
						{
							functionReturnValue = this.scrEditor.RefreshPreview();
						}
					}
				}
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.EndWaiting();
				functionReturnValue = GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
		}
		/// <summary>
		/// Saves what screen editing can change: the Ts and Vm message files when messages are
		/// flagged edited, and selection definitions when those are flagged. All of it is skipped
		/// when there is no package or no screen editor.
		/// </summary>
		private GigaTouchGlobal.RetCodes SaveScreens()
		{
			bool isWaitingShown = false;
			GigaTouchGlobal.RetCodes functionReturnValue = GigaTouchGlobal.RetCodes.Ok;
			XmlConversion.XmlCommon_Messages messages = null;
			try
			{
				if ( GigaTouchGlobal.CurrentPackage != null )
				{
					GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSave"), LocalizationManager.GetString("CheckingScreens") + "..", false, out isWaitingShown);
					if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok && this.scrEditor != null )
					{
						if ( GigaTouchGlobal.CurrentPackage.CheckIfEdited(GigaTouchGlobal.PackageContentType.Message) )
						{
							// Only the Ts and Vm message files are fetched. A null result leaves
							// the code Ok and skips both saves.
							functionReturnValue = GigaTouchGlobal.CurrentPackage.GetMessages(new List<GigaTouchGlobal.MessagesFiles> {GigaTouchGlobal.MessagesFiles.Ts, GigaTouchGlobal.MessagesFiles.Vm}, out messages);
							if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok && messages != null )
							{
								functionReturnValue = GigaTouchGlobal.CurrentPackage.MMI.SaveMessages(messages, true);
							}
							if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok && messages != null )
							{
								functionReturnValue = GigaTouchGlobal.CurrentPackage.MMI.SaveMessagesOnFile(new List<GigaTouchGlobal.MessagesFiles> {GigaTouchGlobal.MessagesFiles.Ts, GigaTouchGlobal.MessagesFiles.Vm}, true);
							}
						}
						// Selection definitions are pushed into the MMI first and then written to
						// file, the same order that SaveSelections uses.
						if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok && GigaTouchGlobal.CurrentPackage.CheckIfEdited(GigaTouchGlobal.PackageContentType.SelectionDefinition) )
						{
							functionReturnValue = GigaTouchGlobal.CurrentPackage.MMI.KeySelectionInfoToMMI();
							if ( functionReturnValue == GigaTouchGlobal.RetCodes.Ok )
							{
								functionReturnValue = GigaTouchGlobal.CurrentPackage.MMI.SaveSelectionsAndKeySelectionsOnFile(true);
							}
						}
					}
					if ( !isWaitingShown )
					{
						GigaTouchGlobal.EndWaiting();
					}
				}
			}
			catch ( System.Exception ex )
			{
				GigaTouchGlobal.EndWaiting();
				functionReturnValue = GigaTouchGlobal.WriteException(ex);
			}
			return functionReturnValue;
    }

    /// <summary>
    /// Runs the save that matches the selected tab. An unknown tab key, or no current package,
    /// returns Ok without saving. categoryName is not read.
    /// </summary>
    private GigaTouchGlobal.RetCodes SaveModificationOf(string categoryName)
    {
        GigaTouchGlobal.RetCodes retCd = GigaTouchGlobal.RetCodes.Ok;
        try
        {
            if (GigaTouchGlobal.CurrentPackage != null)
            {
                // Tab keys are the localization keys of the tabs, so they must match those strings
                // exactly.
                switch (this.selectedTabKey)
                {
                    case "tabName_Messages":
                        retCd = this.SaveMessages();
                        break;
                    case "tabName_Selections":
                        // The selection editor is prepared for hiding before its flags and data
                        // are read by SaveSelections.
                        this.selEditor.PrepareToHide();
                        retCd = this.SaveSelections();
                        break;
                    case "tabName_Images":
                        retCd = this.SavePictures();
                        break;
                    case "tabName_Animations":
                        retCd = this.SaveAnimations();
                        break;
                    case "tabName_Screens":
                        retCd = this.SaveScreens();
                        break;
                    case "tabName_Settings":
                        retCd = this.SaveSettings();
                        break;
                }
            }
        }
        catch (System.Exception ex)
        {
            retCd = GigaTouchGlobal.WriteException(ex);
        }
        return retCd;
    }

   
    /// <summary>
    /// Resizing is skipped while the form is still initializing; after that, every collapse or
    /// expand of the splitter re-lays out the form.
    /// </summary>
    private void Splitter_CollapsedChanged(object sender, EventArgs e)
    {
        try
        {
            if (!this.initializing)
            {
                this.AdaptToNewSize();
            }
        }
        catch (Exception ex)
        {
            GigaTouchGlobal.WriteException(ex);
        }
    }

}
}
