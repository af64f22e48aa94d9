/*
 * Lets the database editor form show or hide groups of grid columns in its category editor
 * (picture and date/time columns) and promotion editor (flag, picture, date/time, price and
 * time-band columns). Each column group has a private helper that takes a bool (true shows, false
 * hides) and forwards it to the matching ShowColumns_ method on catEditor or promEditor, doing
 * nothing when that editor is null. Toolbar and context-menu commands call these helpers, as do
 * the RequestShowColumns/RequestHideColumns events raised by the editors. Each layer catches
 * exceptions through GigaTouchGlobal.WriteException and then sends the return code through one
 * switch: Ok, OperationCancelled and FailButMessageAlreadyShown pass quietly, and any other code
 * opens a popup titled with a localized command name. The popup shows the form-level
 * errorMessages, which is set to null right after each popup.
 */
using System;

using GigaTouch.GTGlobal;
using GigaTouch.Localization;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Shared;

using System.Windows.Forms;
using System.Data;
using System.Text;


namespace GigaTouch.Editors
{
	public partial class frmDatabaseEdit : frmGenericEdit
	{
		#region Category Menu Events

		//-------------------------------------------------------------------------

		private GigaTouchGlobal.RetCodes ShowColumnsCategories_Pictures(bool stateToSet)
		{
			// Starting at Ok means a null catEditor makes this a silent no-op that reports
			// success, so callers see no popup when the category editor is not open.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				if(catEditor != null)
				{
					// stateToSet goes straight through, so true shows the picture columns and
					// false hides them. The editor's return code alone decides whether the switch
					// below shows a popup.
					retVal = catEditor.ShowColumns_Pictures(stateToSet);
				}

			}
			catch(Exception err)
			{
				// WriteException logs the exception and turns it into a return code. That code
				// goes through the same switch as an error returned by the editor, so both kinds
				// of failure reach the user the same way.
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				// These two codes mean the user cancelled or has already been told about the
				// failure, so showing another popup would repeat the message.
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// Any other code opens a popup titled with the localized command name that
					// lists the accumulated errorMessages. The popup's own return value replaces
					// retVal, so callers get that value and not the editor's failure code.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_CategoryShowColumns_Pictures"),
						errorMessages, true);
					// errorMessages is state shared across the whole form. Setting it to null
					// after it is displayed keeps a later, unrelated failure from showing these
					// messages a second time.
					errorMessages = null;
					break;
				}
			}
			// Callers compare this result against the same three quiet codes, so what
			// ShowMessagePopup returned above decides whether a caller shows a popup of its own.
			return retVal;
		}

		//-------------------------------------------------------------------------

		private void catEditor_RequestHideColumns_DateTimes(object sender, EventArgs e)
		{
			// Raised by the category editor itself. The result is discarded because the helper has
			// already shown any popup and has nowhere further to report it.
			ShowColumnsCategories_DateTimes( false);
		}

		//-------------------------------------------------------------------------

		private void catEditor_RequestShowColumns_DateTimes(object sender, EventArgs e)
		{
			// Same as the hide request above, but with true, so the date/time columns become
			// visible.
			ShowColumnsCategories_DateTimes( true);
		}

		//-------------------------------------------------------------------------

		#region cmdHideColumnsCategories_DateTimes_Toolbar

		public void cmdHideColumnsCategories_DateTimes_Toolbar(object sender, EventArgs e)
		{
			// Toolbar command that hides the category date/time columns. It wraps the helper in
			// its own try/switch, which gives a second chance to show a popup around the helper's
			// own handling.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
                // The helper catches editor exceptions and shows its own popup, so in the usual
                // case only its returned code reaches the switch below.
                retVal = ShowColumnsCategories_DateTimes(false);

			}
			catch(Exception err)
			{
				// Only an exception thrown outside the helper's own try block ends up here, for
				// example one raised while the helper's popup is being shown.
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				// When the helper has already shown a popup, retVal holds whatever that popup call
				// returned. For example, if the editor fails and the helper's popup returns Ok,
				// this switch does nothing more. A second popup opens only when that returned
				// value is a code outside these three.
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// The title key is the same one the helper uses, so a second popup carries the
					// same command name. Hiding also uses the show-columns key.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_CategoryShowColumns_DateTimes"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------
		#region cmdHideColumnsCategories_DateTimes_ContextMenu

		public void cmdHideColumnsCategories_DateTimes_ContextMenu(object sender, EventArgs e)
		{
			// Context-menu entry point for hiding category date/time columns. Its flow matches the
			// toolbar handler above step for step, with false passed to the helper.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				// false reaches catEditor.ShowColumns_DateTimes through the helper, which hides
				// the columns when the editor exists.
				retVal = ShowColumnsCategories_DateTimes(false);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// Shows errorMessages as they stand now. If the helper already showed and
					// cleared them, the popup receives null.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_CategoryShowColumns_DateTimes"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		#region cmdShowColumnsCategories_DateTimes_Toolbar

		public void cmdShowColumnsCategories_DateTimes_Toolbar(object sender, EventArgs e)
		{
			// Toolbar command that shows the category date/time columns. It follows the same
			// layered error handling as the hide handlers.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				// true here is the only difference from the toolbar hide handler.
				retVal = ShowColumnsCategories_DateTimes(true);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// Reached only when the helper returned a code that is not one of the three
					// quiet ones.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_CategoryShowColumns_DateTimes"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		#region cmdShowColumnsCategories_DateTimes_ContextMenu

		public void cmdShowColumnsCategories_DateTimes_ContextMenu(object sender, EventArgs e)
		{
			// Context-menu twin of the toolbar show handler. It passes true and uses the same
			// popup title key.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				retVal = ShowColumnsCategories_DateTimes(true);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// The popup title uses the category date/time command name, the same key as
					// the helper and the three handlers above.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_CategoryShowColumns_DateTimes"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		private GigaTouchGlobal.RetCodes ShowColumnsCategories_DateTimes(bool stateToSet)
		{
			// Shared worker for all four category date/time commands and both editor request
			// events. Any change to its error handling affects all six entry points.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				// If the category editor does not exist, retVal stays Ok, so the command silently
				// does nothing and no popup appears.
				if(catEditor != null)
				{
					// The editor's return code is kept for the switch below. If the editor has
					// already shown its own message, it can return FailButMessageAlreadyShown to
					// suppress another popup.
					retVal = catEditor.ShowColumns_DateTimes(stateToSet);
				}

			}
			catch(Exception err)
			{
				// An exception from the editor becomes a logged return code, so an exception gets
				// the same popup treatment as an error code.
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// The popup uses errorMessages as collected so far. Its return value becomes
					// this helper's result.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_CategoryShowColumns_DateTimes"),
						errorMessages, true);
					// Cleared so the handler that called this helper, or any later failure, does
					// not show these messages again.
					errorMessages = null;
					break;
				}
			}
			// Returns the editor's code, the WriteException code, or the popup's result, depending
			// on which path was taken.
			return retVal;
		}

		#endregion

		#region Promotion Menu Events

		//-------------------------------------------------------------------------
		#region cmdHideColumnsPromotions_Flags_Toolbar

		public void cmdHideColumnsPromotions_Flags_Toolbar(object sender, EventArgs e)
		{
			// Toolbar command that hides the promotion flag columns. It has the same try/switch
			// wrapper as the category handlers, but goes through promEditor.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				// The helper forwards false to promEditor.ShowColumns_Flags, or does nothing if
				// promEditor is null.
				retVal = ShowColumnsPromotions_Flags(false);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				// If the helper already reported the failure, the returned code normally falls in
				// this group and the handler ends quietly.
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// The promotion flags command name titles the popup for both hiding and
					// showing these columns.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_Flags"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		#region cmdHideColumnsPromotions_Flags_ContextMenu

		public void cmdHideColumnsPromotions_Flags_ContextMenu(object sender, EventArgs e)
		{
			// Context-menu version of the flag hide command. Its flow is identical to the toolbar
			// version.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				// The result of false is the same whichever menu called it.
				retVal = ShowColumnsPromotions_Flags(false);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// A second popup appears only if the helper's result is not one of the three
					// quiet codes.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_Flags"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------
		#region cmdShowColumnsPromotions_Flags_Toolbar

		public void cmdShowColumnsPromotions_Flags_Toolbar(object sender, EventArgs e)
		{
			// Toolbar command that shows the promotion flag columns by passing true through the
			// helper.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				// Showing and hiding go through one helper, so both paths hit the same null check
				// and error handling.
				retVal = ShowColumnsPromotions_Flags(true);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_Flags"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		#region cmdShowColumnsPromotions_Flags_ContextMenu

		public void cmdShowColumnsPromotions_Flags_ContextMenu(object sender, EventArgs e)
		{
			// Context-menu command that shows the promotion flag columns. It uses the same helper
			// and popup title as the toolbar version.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				// This try block has no blank line after the call, unlike the others, but the
				// behaviour is the same.
				retVal = ShowColumnsPromotions_Flags(true);
			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_Flags"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		private void promEditor_RequestHideColumns_Flags(object sender, EventArgs e)
		{
			// Raised by the promotion editor. The result is discarded because the helper reports
			// any failure to the user itself.
			ShowColumnsPromotions_Flags(false);
		}

		//-------------------------------------------------------------------------

		private void promEditor_RequestShowColumns_Flags(object sender, EventArgs e)
		{
			// Editor-raised request to show flag columns. It goes through the same helper as the
			// menu commands, so a null promEditor is again a no-op.
			ShowColumnsPromotions_Flags( true);
		}

		//-------------------------------------------------------------------------

		private GigaTouchGlobal.RetCodes ShowColumnsPromotions_Flags(bool stateToSet)
		{
			// Starting at Ok makes a missing promotion editor count as success with no popup.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				// The null check is the only guard, so every command for this column group does
				// nothing before the promotion editor exists.
				if(promEditor != null)
				{
					// true shows the flag columns and false hides them. The editor's code decides
					// whether a popup follows.
					retVal = promEditor.ShowColumns_Flags(stateToSet);
				}

			}
			catch(Exception err)
			{
				// The logged exception becomes a code that goes through the same switch as an
				// editor error.
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// The popup's return value becomes the result that the calling handler checks.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_Flags"),
						errorMessages, true);
					// Cleared after display so the messages are shown at most once.
					errorMessages = null;
					break;
				}
			}
			// The calling handlers and request events rely on this result, although the request
			// events ignore it.
			return retVal;
		}

		//-------------------------------------------------------------------------
		#region cmdHideColumnsPromotions_Pictures_Toolbar

		public void cmdHideColumnsPromotions_Pictures_Toolbar(object sender, EventArgs e)
		{
			// Toolbar command that hides the promotion picture columns. It follows the same
			// pattern as the flag commands.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				// Goes through ShowColumnsPromotions_Pictures, which owns the null check and the
				// first popup.
				retVal = ShowColumnsPromotions_Pictures(false);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// Uses the pictures command name. Hiding and showing share this title.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_Pictures"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		#region cmdHideColumnsPromotions_Pictures_ContextMenu

		public void cmdHideColumnsPromotions_Pictures_ContextMenu(object sender, EventArgs e)
		{
			// Context-menu version of hiding promotion pictures, with the same flow as the toolbar
			// handler.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				retVal = ShowColumnsPromotions_Pictures(false);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// Reached only when the helper's result is outside the three quiet codes.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_Pictures"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------
		#region cmdShowColumnsPromotions_Pictures_Toolbar

		public void cmdShowColumnsPromotions_Pictures_Toolbar(object sender, EventArgs e)
		{
			// Toolbar command that shows the promotion picture columns by passing true.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				retVal = ShowColumnsPromotions_Pictures(true);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_Pictures"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		#region cmdShowColumnsPromotions_Pictures_ContextMenu

		public void cmdShowColumnsPromotions_Pictures_ContextMenu(object sender, EventArgs e)
		{
			// Context-menu command that shows the promotion picture columns. It is identical in
			// flow to the toolbar show handler.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				retVal = ShowColumnsPromotions_Pictures(true);
			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_Pictures"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		private void promEditor_RequestHideColumns_Pictures(object sender, EventArgs e)
		{
			// Promotion editor request to hide picture columns. It forwards false and ignores the
			// result.
			ShowColumnsPromotions_Pictures(false);
		}

		//-------------------------------------------------------------------------

		private void promEditor_RequestShowColumns_Pictures(object sender, EventArgs e)
		{
			// Promotion editor request to show picture columns. It forwards true and ignores the
			// result.
			ShowColumnsPromotions_Pictures( true);
		}

		//-------------------------------------------------------------------------

		private GigaTouchGlobal.RetCodes ShowColumnsPromotions_Pictures(bool stateToSet)
		{
			// Worker for every promotion picture command. A null promEditor leaves retVal at Ok.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				if(promEditor != null)
				{
					// Forwards stateToSet to the promotion editor. The code it returns decides
					// whether a popup follows.
					retVal = promEditor.ShowColumns_Pictures(stateToSet);
				}

			}
			catch(Exception err)
			{
				// Converts an editor exception into a logged return code for the switch.
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// Any code other than the three quiet ones opens the pictures popup, and its
					// result replaces retVal.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_Pictures"),
						errorMessages, true);
					// Cleared so the messages are not shown again by the calling handler's own
					// popup.
					errorMessages = null;
					break;
				}
			}
			return retVal;
		}

		//-------------------------------------------------------------------------

		#region cmdHideColumnsPromotions_DateTimes_Toolbar

		public void cmdHideColumnsPromotions_DateTimes_Toolbar(object sender, EventArgs e)
		{
			// Toolbar command that hides the promotion date/time columns. It is separate from the
			// category date/time commands, which go to catEditor.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				// Uses the promotion helper, so only promEditor is affected, never the category
				// editor.
				retVal = ShowColumnsPromotions_DateTimes(false);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// The promotion date/time command name differs from the category one, so the
					// popup shows which editor failed.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_DateTimes"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		#region cmdHideColumnsPromotions_DateTimes_ContextMenu

		public void cmdHideColumnsPromotions_DateTimes_ContextMenu(object sender, EventArgs e)
		{
			// Context-menu version of hiding promotion date/time columns.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				retVal = ShowColumnsPromotions_DateTimes(false);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// Shown only for a helper result outside Ok, OperationCancelled and
					// FailButMessageAlreadyShown.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_DateTimes"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		#region cmdShowColumnsPromotions_DateTimes_Toolbar

		public void cmdShowColumnsPromotions_DateTimes_Toolbar(object sender, EventArgs e)
		{
			// Toolbar command that shows the promotion date/time columns by passing true.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				retVal = ShowColumnsPromotions_DateTimes(true);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_DateTimes"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		 #region cmdShowColumnsPromotions_DateTimes_ContextMenu

		public void cmdShowColumnsPromotions_DateTimes_ContextMenu(object sender, EventArgs e)
		{
			// Context-menu command that shows the promotion date/time columns, with the same flow
			// as the toolbar one.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				retVal = ShowColumnsPromotions_DateTimes(true);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_DateTimes"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		private void promEditor_RequestHideColumns_DateTimes(object sender, EventArgs e)
		{
			// Promotion editor request to hide date/time columns. The helper's popup is the only
			// report of a failure.
			ShowColumnsPromotions_DateTimes(false);
		}

		//-------------------------------------------------------------------------

		private void promEditor_RequestShowColumns_DateTimes(object sender, EventArgs e)
		{
			// Promotion editor request to show date/time columns.
			ShowColumnsPromotions_DateTimes( true);
		}

		//-------------------------------------------------------------------------

		private GigaTouchGlobal.RetCodes ShowColumnsPromotions_DateTimes(bool stateToSet)
		{
			// Worker for all promotion date/time commands. A null promEditor returns Ok with no
			// popup.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				if(promEditor != null)
				{
					// Forwards stateToSet to promEditor.ShowColumns_DateTimes.
					retVal = promEditor.ShowColumns_DateTimes(stateToSet);
				}

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// Popup for any code other than the quiet ones. Its result becomes this
					// method's return value.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_DateTimes"),
						errorMessages, true);
					errorMessages = null;
					break;
				}
			}
			// Returns the editor code, the exception code, or the popup result.
			return retVal;
		}

		//-------------------------------------------------------------------------

		#region cmdHideColumnsPromotions_Prices_Toolbar

		public void cmdHideColumnsPromotions_Prices_Toolbar(object sender, EventArgs e)
		{
			// Toolbar command that hides the promotion price columns. It uses the same layered
			// error handling as the other groups.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				// false hides the price columns through the helper, which also guards against a
				// null promEditor.
				retVal = ShowColumnsPromotions_Prices(false);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// The prices command name titles the popup for hiding and showing alike.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_Prices"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		#region cmdHideColumnsPromotions_Prices_ContextMenu

		public void cmdHideColumnsPromotions_Prices_ContextMenu(object sender, EventArgs e)
		{
			// Context-menu version of hiding promotion prices.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				retVal = ShowColumnsPromotions_Prices(false);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_Prices"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		#region cmdShowColumnsPromotions_Prices_Toolbar

		public void cmdShowColumnsPromotions_Prices_Toolbar(object sender, EventArgs e)
		{
			// Toolbar command that shows the promotion price columns.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				retVal = ShowColumnsPromotions_Prices(true);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_Prices"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		#region cmdShowColumnsPromotions_Prices_ContextMenu

		public void cmdShowColumnsPromotions_Prices_ContextMenu(object sender, EventArgs e)
		{
			// Context-menu command that shows the promotion price columns.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				retVal = ShowColumnsPromotions_Prices(true);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_Prices"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		private void promEditor_RequestHideColumns_Prices(object sender, EventArgs e)
		{
			// Promotion editor request to hide price columns. The result is discarded after the
			// helper's own reporting.
			ShowColumnsPromotions_Prices(false);
		}

		//-------------------------------------------------------------------------

		private void promEditor_RequestShowColumns_Prices(object sender, EventArgs e)
		{
			// Promotion editor request to show price columns.
			ShowColumnsPromotions_Prices(true);
		}

		//-------------------------------------------------------------------------

		private GigaTouchGlobal.RetCodes ShowColumnsPromotions_Prices(bool stateToSet)
		{
			// Worker for all promotion price commands. It starts at Ok, so a missing editor is
			// silent.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				if(promEditor != null)
				{
					// true shows and false hides the price columns in the promotion editor.
					retVal = promEditor.ShowColumns_Prices(stateToSet);
				}

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// Shows errorMessages under the prices title. The popup's return value
					// replaces retVal.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_Prices"),
						errorMessages, true);
					errorMessages = null;
					break;
				}
			}
			// Returns the editor code, the exception code, or the popup result, for the calling
			// handler to check.
			return retVal;
		}

		//-------------------------------------------------------------------------

		#region cmdHideColumnsPromotions_TimeBands_Toolbar

		public void cmdHideColumnsPromotions_TimeBands_Toolbar(object sender, EventArgs e)
		{
			// Toolbar command that hides the promotion time-band columns. It relies on
			// ShowColumnsPromotions_TimeBands for the actual change.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				// The time-band helper's returned code is what this switch checks.
				retVal = ShowColumnsPromotions_TimeBands(false);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					// The time-bands command name titles the popup for both directions.
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_TimeBands"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//--------------------------------------------------------------------------

		#region cmdHideColumnsPromotions_TimeBands_ContextMenu

		public void cmdHideColumnsPromotions_TimeBands_ContextMenu(object sender, EventArgs e)
		{
			// Context-menu version of hiding promotion time-band columns.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				retVal = ShowColumnsPromotions_TimeBands(false);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_TimeBands"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		#region cmdShowColumnsPromotions_TimeBands_Toolbar

		public void cmdShowColumnsPromotions_TimeBands_Toolbar(object sender, EventArgs e)
		{
			// Toolbar command that shows the promotion time-band columns by passing true.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				retVal = ShowColumnsPromotions_TimeBands(true);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_TimeBands"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		#region cmdShowColumnsPromotions_TimeBands_ContextMenu

		public void cmdShowColumnsPromotions_TimeBands_ContextMenu(object sender, EventArgs e)
		{
			// Context-menu command that shows the promotion time-band columns.
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
			
			try
			{
				retVal = ShowColumnsPromotions_TimeBands(true);

			}
			catch(Exception err)
			{
				retVal = GigaTouchGlobal.WriteException(err);
			}

			switch(retVal)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				{
					break;
				}
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
				{
					break;
				}
				default:
				{
					retVal = PopupManager.ShowMessagePopup(this,
						LocalizationManager.GetString("cmdName_PromotionShowColumns_TimeBands"),
						errorMessages, true);
					retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
				}
			}
		}

		#endregion

		//-------------------------------------------------------------------------

		private void promEditor_RequestHideColumns_TimeBands(object sender, EventArgs e)
		{
			// Promotion editor request to hide time-band columns. It forwards false and ignores
			// the result.
			ShowColumnsPromotions_TimeBands(false);
		}

		//-------------------------------------------------------------------------

		private void promEditor_RequestShowColumns_TimeBands(object sender, EventArgs e)
		{
			// Promotion editor request to show time-band columns. It forwards true and ignores the
			// result.
			ShowColumnsPromotions_TimeBands( true);
		}

		#endregion
	}
}
