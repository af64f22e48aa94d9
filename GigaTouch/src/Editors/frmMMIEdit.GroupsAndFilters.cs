/*
 * Routes the form's group, ungroup, filter, unfilter, language-choice, export and import commands,
 * each raised from both the toolbar and a context menu, to the message, image or animation editor
 * the form holds. Each public handler calls a private worker, and the worker forwards the request
 * to msgEditor, picEditor or aniEditor when that editor is non-null; otherwise it returns Ok and
 * does nothing. Results travel as RetCodes. Ok, OperationCancelled and FailButMessageAlreadyShown
 * pass silently, while any other code opens a popup titled with a localized command name that
 * lists the shared errorMessages field, which is then set to null. Exceptions inside the workers
 * are logged by WriteException, and the code it returns goes through the same switch.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace GigaTouch.Editors
{
	public partial class frmMMIEdit : frmGenericEdit
	{
		#region methods
		
		#region MESSAGES
		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di filtro messaggi.
		/// </summary>
		private GigaTouchGlobal.RetCodes FilterMessages(bool stateToSet)
		{
			// Starting at Ok means a null msgEditor gives a silent Ok result with no popup.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				// With no message editor attached, the filter command does nothing.
				if (this.msgEditor != null)
				{
					// stateToSet is passed through unchanged, so true and false choose between the
					// two directions of the message editor's filter.
					ret = this.msgEditor.Filter(stateToSet);
				}
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			// These three codes are success, a user cancel, and a failure already reported by the
			// callee, so no popup is shown for them.
			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				// Any other code shows the collected errorMessages under the
				// "cmdName_MessageFilter" title. ret then becomes whatever the popup returns, and
				// the list is set to null so this failure's lines don't reach a later popup.
				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_MessageFilter"), this.errorMessages, true); this.errorMessages = null; break;
			}

			// After a failure the caller receives the popup's return code rather than the editor's
			// original error code.
			return ret;
		}
		#endregion

		#region IMAGES
		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di separazione immagini tramite toolbar.
		/// </summary>
		public void cmdUngroupImages_Toolbar(object sender, EventArgs e)
		{
			// The toolbar ungroup command calls GroupImages(false). GroupImages already reports
			// its own failures, and this switch only acts on the code that GroupImages hands back.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				// false asks picEditor to split the selected grouping; the grouping handlers below
				// pass true.
				ret = this.GroupImages(false);
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			// GroupImages returns the result of its own popup after a failure and sets
			// errorMessages to null, so this switch sees that result rather than the editor's
			// code.
			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				// ret is set to FailButMessageAlreadyShown after the popup, because the message
				// for this failure has now been shown.
				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ImageGroup"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
			}
		}

		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di separazione immagini tramite context menu.
		/// </summary>
		public void cmdUngroupImages_ContextMenu(object sender, EventArgs e)
		{
			// This is the context-menu twin of cmdUngroupImages_Toolbar, with the same call and
			// the same handling of codes.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				ret = this.GroupImages(false);
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ImageGroup"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
			}
		}
		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di raggruppamento immagini tramite toolbar.
		/// </summary>
		public void cmdGroupImages_Toolbar(object sender, EventArgs e)
		{
			// The toolbar group command goes through the same worker as ungroup, with true as the
			// requested state.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				ret = this.GroupImages(true);
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ImageGroup"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
			}
		}
		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di raggruppamento immagini tramite context menu.
		/// </summary>
		public void cmdGroupImages_ContextMenu(object sender, EventArgs e)
		{
			// This is the context-menu twin of cmdGroupImages_Toolbar.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				ret = this.GroupImages(true);
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ImageGroup"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
			}
		}
		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di raggruppamento o separazione immagini.
		/// </summary>
		private GigaTouchGlobal.RetCodes GroupImages(bool stateToSet)
		{
			// Both grouping and ungrouping for images converge here, so picEditor.Group is only
			// ever reached through this method.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				// With no image editor attached, the method returns Ok without doing anything.
				if (this.picEditor != null)
				{
					// picEditor.Group receives the requested state; a code other than Ok from it
					// falls into the popup branch below unless it is one of the three quiet codes.
					ret = this.picEditor.Group(stateToSet);
				}
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			// An exception from picEditor.Group is turned into a RetCode by WriteException and
			// then handled here like any returned failure.
			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				// The popup uses the "cmdName_ImageGroup" title for both group and ungroup.
				// Clearing errorMessages afterward keeps lines gathered for this failure out of
				// the next command's popup.
				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ImageGroup"), this.errorMessages, true); this.errorMessages = null; break;
			}

			// On failure this returns the popup's result, which the toolbar and context-menu
			// handlers then check again.
			return ret;
		}

		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di ripristino filtro immagini tramite toolbar.
		/// </summary>
		public void cmdUnfilterImages_Toolbar(object sender, EventArgs e)
		{
			// The toolbar unfilter command calls FilterImages(false). FilterImages reports its own
			// failures before this switch sees the returned code.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				// false is the reverse state of the image filter; the filter handlers pass true to
				// the same worker.
				ret = this.FilterImages(false);
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ImageFilter"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
			}
		}
		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di ripristino filtro immagini tramite context menu.
		/// </summary>
		public void cmdUnfilterImages_ContextMenu(object sender, EventArgs e)
		{
			// This is the context-menu twin of cmdUnfilterImages_Toolbar.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				ret = this.FilterImages(false);
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ImageFilter"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
			}
		}

		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di filtro immagini tramite toolbar.
		/// </summary>
		public void cmdFilterImages_Toolbar(object sender, EventArgs e)
		{
			// The toolbar filter command uses the same worker as unfilter, with true as the
			// requested state.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				ret = this.FilterImages(true);
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ImageFilter"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
			}
		}
		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di filtro immagini tramite context menu.
		/// </summary>
		public void cmdFilterImages_ContextMenu(object sender, EventArgs e)
		{
			// This is the context-menu twin of cmdFilterImages_Toolbar.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				ret = this.FilterImages(true);
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ImageFilter"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
			}
		}
		

		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di filtro immagini.
		/// </summary>
		private GigaTouchGlobal.RetCodes FilterImages(bool stateToSet)
		{
			// Filtering and unfiltering images both end here; the only difference between them is
			// the boolean passed to picEditor.Filter.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				// With no image editor attached, the method returns Ok and no popup is shown.
				if (this.picEditor != null)
				{
					// The image editor's Filter result decides whether a popup is needed below.
					ret = this.picEditor.Filter(stateToSet);
				}
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			// Failures from the editor and exceptions converted by WriteException both reach this
			// switch.
			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				// The popup title is "cmdName_ImageFilter" for both directions. errorMessages is
				// set to null after it is shown, and ret takes the popup's return value.
				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_ImageFilter"), this.errorMessages, true); this.errorMessages = null; break;
			}

			// The code returned after a failure is the popup's result, not the code
			// picEditor.Filter produced.
			return ret;
		}
		#endregion

		#region ANIMATIONS
		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di separazione animazioni tramite toolbar.
		/// </summary>
		public void cmdUngroupAnimations_Toolbar(object sender, EventArgs e)
		{
			// The toolbar ungroup command for animations calls GroupAnimations(false), which
			// already reports its own failures.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				// false asks aniEditor to ungroup; the group handlers pass true.
				ret = this.GroupAnimations(false);
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_AnimationGroup"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
			}
		}

		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di separazione animazioni tramite context menu.
		/// </summary>
		public void cmdUngroupAnimations_ContextMenu(object sender, EventArgs e)
		{
			// This is the context-menu twin of cmdUngroupAnimations_Toolbar.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				ret = this.GroupAnimations(false);
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_AnimationGroup"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
			}
		}
		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di raggruppamento animazioni tramite toolbar.
		/// </summary>
		public void cmdGroupAnimations_Toolbar(object sender, EventArgs e)
		{
			// The toolbar group command for animations passes true to the shared worker.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				ret = this.GroupAnimations(true);
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_AnimationGroup"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
			}
		}
		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di raggruppamento animazioni tramite context menu.
		/// </summary>
		public void cmdGroupAnimations_ContextMenu(object sender, EventArgs e)
		{
			// This is the context-menu twin of cmdGroupAnimations_Toolbar.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				ret = this.GroupAnimations(true);
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_AnimationGroup"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
			}
		}
		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di raggruppamento o separazione animazioni.
		/// </summary>
		private GigaTouchGlobal.RetCodes GroupAnimations(bool stateToSet)
		{
			// Grouping and ungrouping animations both go through this method to aniEditor.Group.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				// With no animation editor attached, the method returns Ok silently.
				if (this.aniEditor != null)
				{
					// aniEditor.Group gets the requested state, and its code drives the switch
					// below.
					ret = this.aniEditor.Group(stateToSet);
				}
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				// Any failure outside the three quiet codes shows errorMessages under
				// "cmdName_AnimationGroup". The list is then set to null, and ret takes the
				// popup's result.
				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_AnimationGroup"), this.errorMessages, true); this.errorMessages = null; break;
			}

			// The handlers receive the popup's result after a failure and check it against the
			// same three codes.
			return ret;
		}

		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di ripristino filtro animazioni tramite toolbar.
		/// </summary>
		public void cmdUnfilterAnimations_Toolbar(object sender, EventArgs e)
		{
			// The toolbar unfilter command for animations calls FilterAnimations(false).
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				ret = this.FilterAnimations(false);
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_AnimationFilter"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
			}
		}
		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di ripristino filtro animazioni tramite context menu.
		/// </summary>
		public void cmdUnfilterAnimations_ContextMenu(object sender, EventArgs e)
		{
			// This is the context-menu twin of cmdUnfilterAnimations_Toolbar.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				ret = this.FilterAnimations(false);
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_AnimationFilter"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
			}
		}

		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di filtro animazioni tramite toolbar.
		/// </summary>
		public void cmdFilterAnimations_Toolbar(object sender, EventArgs e)
		{
			// The toolbar filter command for animations passes true to FilterAnimations.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				ret = this.FilterAnimations(true);
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_AnimationFilter"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
			}
		}
		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di filtro animazioni tramite context menu.
		/// </summary>
		public void cmdFilterAnimations_ContextMenu(object sender, EventArgs e)
		{
			// This is the context-menu twin of cmdFilterAnimations_Toolbar.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				ret = this.FilterAnimations(true);
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_AnimationFilter"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
			}
		}
		

		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di filtro animazioni.
		/// </summary>
		private GigaTouchGlobal.RetCodes FilterAnimations(bool stateToSet)
		{
			// Filtering and unfiltering animations both reach aniEditor.Filter only through this
			// method.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				// With no animation editor attached, the method returns Ok and does nothing.
				if (this.aniEditor != null)
				{
					ret = this.aniEditor.Filter(stateToSet);
				}
			}
			catch(Exception ex){ ret = GigaTouchGlobal.WriteException(ex); }

			// Both a failing aniEditor.Filter code and an exception converted by WriteException
			// are handled here.
			switch(ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				// The popup title is "cmdName_AnimationFilter". errorMessages is set to null
				// afterward, and ret becomes the popup's result.
				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_AnimationFilter"), this.errorMessages, true); this.errorMessages = null; break;
			}

			return ret;
		}
		#endregion

		#region Language Selection
		/// <summary>
		/// Here the try block also covers the switch, unlike the grouping and filtering handlers.
		/// An exception from ChooseLanguages or from the popup is therefore only logged and shows
		/// no message.
		/// </summary>
		public void cmdChooseLanguages_Toolbar(object sender, EventArgs e)
		{
			try
			{
				// ChooseLanguages shows its own failure popup, so the code seen here is already
				// the result of that popup when something went wrong.
				GigaTouchGlobal.RetCodes ret = this.ChooseLanguages();
				switch(ret)
				{
					case GigaTouchGlobal.RetCodes.Ok: break;
					case GigaTouchGlobal.RetCodes.OperationCancelled: break;
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

					// This branch runs only for codes other than Ok, OperationCancelled and
					// FailButMessageAlreadyShown, using the "cmdName_MessageLanguages" title.
					default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_MessageLanguages"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
				}
			}
			catch (Exception ex){ GigaTouchGlobal.WriteException(ex); }
		}

		/// <summary>
		/// This is the context-menu twin of cmdChooseLanguages_Toolbar, with the same
		/// try-around-switch layout.
		/// </summary>
		public void cmdChooseLanguages_ContextMenu(object sender, EventArgs e)
		{
			try
			{
				GigaTouchGlobal.RetCodes ret = this.ChooseLanguages();
				switch (ret)
				{
					case GigaTouchGlobal.RetCodes.Ok: break;
					case GigaTouchGlobal.RetCodes.OperationCancelled: break;
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

					default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_MessageLanguages"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
				}
			}
			catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
		}

		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di scelta lingue messaggi.
		/// </summary>
		private GigaTouchGlobal.RetCodes ChooseLanguages()
		{
			// ret stays Ok when msgEditor is null or when the user closes the language popup
			// without OK, so neither case is treated as a failure.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			// popupResult starts as None and is filled by the language popup through its out
			// parameter.
			System.Windows.Forms.DialogResult popupResult = System.Windows.Forms.DialogResult.None;
			try
			{
				// The language choice applies only to messages, so it needs the message editor.
				if (this.msgEditor != null)
				{
					// The popup receives the localized instruction text followed by a period,
					// false, and the localized labels "Reference", "Active" and "Language".
					ret = GigaTouch.GTGlobal.PopupManager.ShowLanguageChoosePopup(this, GigaTouch.Localization.LocalizationManager.GetString("MessagesLanguageInstructions") + ".", false, GigaTouch.Localization.LocalizationManager.GetString("Reference"), GigaTouch.Localization.LocalizationManager.GetString("Active"), GigaTouch.Localization.LocalizationManager.GetString("Language"), out popupResult);
					// Both conditions are needed: the popup itself must succeed, and the user must
					// confirm with OK; any other dialog result skips SetLanguages.
					if (ret == GigaTouchGlobal.RetCodes.Ok && popupResult == System.Windows.Forms.DialogResult.OK)
					{
						// msgEditor.SetLanguages takes no arguments, so it applies whatever the
						// popup left as the current selection, and its code becomes the result.
						ret = this.msgEditor.SetLanguages();
					}
				}
			}
			catch (Exception ex) { ret = GigaTouchGlobal.WriteException(ex); }

			// Failures from the popup, from SetLanguages or from an exception all lead to the same
			// error popup.
			switch (ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				// The failure is reported under the "cmdName_MessageLanguages" title.
				// errorMessages is then set to null, and the popup's result replaces ret.
				default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_MessageLanguages"), this.errorMessages, true); this.errorMessages = null; break;
			}

			// The caller receives Ok on success or when the dialog was not confirmed, and
			// otherwise the popup's result.
			return ret;
		}
		#endregion

		#region Export
		/// <summary>
		/// The try block wraps the switch, so an exception in ExportMessages or in the popup is
		/// only logged.
		/// </summary>
		public void cmdExportMessages_Toolbar(object sender, EventArgs e)
		{
			try
			{
				// ExportMessages builds and shows its own error list, then returns the original
				// failure code.
				GigaTouchGlobal.RetCodes ret = this.ExportMessages();
				switch(ret)
				{
					case GigaTouchGlobal.RetCodes.Ok: break;
					case GigaTouchGlobal.RetCodes.OperationCancelled: break;
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

					default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_MessageExport"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
				}
			}
			catch (Exception ex){ GigaTouchGlobal.WriteException(ex); }
		}

		/// <summary>
		/// This is the context-menu twin of cmdExportMessages_Toolbar.
		/// </summary>
		public void cmdExportMessages_ContextMenu(object sender, EventArgs e)
		{
			try
			{
				GigaTouchGlobal.RetCodes ret = this.ExportMessages();
				switch (ret)
				{
					case GigaTouchGlobal.RetCodes.Ok: break;
					case GigaTouchGlobal.RetCodes.OperationCancelled: break;
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

					default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_MessageExport"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
				}
			}
			catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
		}

		/// <summary>
		/// Chiamata quando viene eseguita l'operazione di esportazione messaggi.
		/// </summary>
		private GigaTouchGlobal.RetCodes ExportMessages()
		{
			// ret is checked before each later step, so the first failure skips all the steps
			// after it.
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			System.Windows.Forms.DialogResult popupResult = System.Windows.Forms.DialogResult.None;
			string fileName = "";
			string fileDir = "";
			string fileFullPath = "";
			bool removeFileIfExist = false;
			// The format defaults to xls when no earlier export path is stored. It is passed by
			// ref to the explorer popup, which may replace it.
			GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat fileFormat = GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat.xls;
			// The supported-formats list starts empty and is filled by GetMessagesFormats before
			// the explorer popup uses it.
			List<GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat> compFormats = new List<GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat>();
			try
			{
				// Export works on messages only, so with no message editor the method returns Ok
				// and does nothing.
				if (this.msgEditor != null)
				{
					// The language popup is reused with different labels: an empty string where
					// ChooseLanguages passes "Reference", and "ToExport" for the second column.
					ret = GigaTouch.GTGlobal.PopupManager.ShowLanguageChoosePopup(this, GigaTouch.Localization.LocalizationManager.GetString("ExportLanguageInstructions") + ".", false, "", GigaTouch.Localization.LocalizationManager.GetString("ToExport"), GigaTouch.Localization.LocalizationManager.GetString("Language"), out popupResult);
					// If the popup itself fails, none of the steps below runs, and its code goes
					// straight to the error switch.
					if (ret == GigaTouchGlobal.RetCodes.Ok)
					{
						// Unlike ChooseLanguages, a non-OK answer here is turned into
						// OperationCancelled in the else branch.
						if (popupResult == System.Windows.Forms.DialogResult.OK)
						{
							// A stored earlier destination prefills the save dialog. For example,
							// a path whose folder is "D:\out" and whose file is "msgs" with an xls
							// extension gives fileDir "D:\out", fileName "msgs", and the format
							// matched from that extension.
							if (Program.UserConfig.LastMsgExportDestinationPath != "")
							{
								fileName = SystemUtil.GetFileName_noExt(Program.UserConfig.LastMsgExportDestinationPath);
								fileDir = System.IO.Path.GetDirectoryName(Program.UserConfig.LastMsgExportDestinationPath);
								fileFormat = GTGlobal.ImportExportManager.GetFileFormatFromFormatName(SystemUtil.GetFileExtension(Program.UserConfig.LastMsgExportDestinationPath));
							}

							//get supported formats for message export
							ret = GigaTouch.GTGlobal.ImportExportManager.GetMessagesFormats(out compFormats);
							// The explorer is only shown when the formats were obtained. It is
							// parented to ParentForm rather than this form, and it returns the
							// chosen path, whether an existing file should be removed, and
							// possibly a new format.
							if (ret == GigaTouchGlobal.RetCodes.Ok) ret = GigaTouch.GTGlobal.PopupManager.ShowExplorerPopup(this.ParentForm, GigaTouch.Localization.LocalizationManager.GetString("ExportExplorerInstructions") + ".", fileDir, fileName, GigaTouchGlobal.DialogType.saveFile, compFormats, false, out popupResult, out fileFullPath, out removeFileIfExist, ref fileFormat);

							// If the save dialog is closed without OK, nothing is exported and ret
							// stays Ok, not OperationCancelled.
							if (ret == GigaTouchGlobal.RetCodes.Ok && popupResult == System.Windows.Forms.DialogResult.OK)
							{
								// The user config is rewritten only when the chosen path differs
								// from the stored one.
								if (Program.UserConfig.LastMsgExportDestinationPath != fileFullPath)
								{
									Program.UserConfig.LastMsgExportDestinationPath = fileFullPath;
									Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
								}

								// The waiting indicator starts here, before any file work, and is
								// closed after the try/catch.
								GigaTouchGlobal.BeginWaiting(GigaTouch.Localization.LocalizationManager.GetString("cmdName_MessageExport"), GigaTouch.Localization.LocalizationManager.GetString("ExportingMessages") + "..", false);

								// A path where removing the extension leaves the name unchanged
								// counts as a folder. For example, "D:\out" becomes fileDir
								// "D:\out", fileName set to the current package name, and a full
								// path of "D:\out\" plus that name.
								if (SystemUtil.GetFileName_noExt(fileFullPath) == System.IO.Path.GetFileName(fileFullPath))	//no file name given, directory only
								{
									fileDir = fileFullPath;
									fileName = GigaTouchGlobal.CurrentPackage.Name;
									// The full path is joined with a literal backslash rather than
									// Path.Combine.
									fileFullPath = fileFullPath + "\\" + fileName;
								}
								else
								{
									// The chosen file's name without extension and its folder are
									// passed separately to Export, along with fileFormat.
									fileName = SystemUtil.GetFileName_noExt(fileFullPath);
									fileDir = System.IO.Path.GetDirectoryName(fileFullPath);
								}
								// An existing file is deleted only if the explorer asked for
								// removal and the file exists. The existence check uses
								// fileFullPath as built above.
								if (removeFileIfExist && File.Exists(fileFullPath))
								{
									// If the delete fails, its code is kept and the export is
									// skipped.
									ret = SystemUtil.DeleteFile(fileFullPath);
								}
								// msgEditor.Export receives the name, the folder and the format
								// separately, and its code becomes the result.
								if (ret == GigaTouchGlobal.RetCodes.Ok) ret = this.msgEditor.Export(fileName, fileDir, fileFormat);
							}
						}
						else
						{
							// A non-OK answer to the language popup counts as a user cancel, so no
							// error popup is shown.
							ret = GigaTouchGlobal.RetCodes.OperationCancelled;
						}
					}
				}
			}
			catch (Exception ex) { ret = GigaTouchGlobal.WriteException(ex); }
			// EndWaiting runs on every path after the try/catch, including when Export throws, so
			// the indicator started before the export is always closed.
			GigaTouchGlobal.EndWaiting();
			// Cancelled and already-reported outcomes end here quietly; any other code, including
			// one from WriteException, gets a problem and solution popup.
			switch (ret)
			{
				case GigaTouchGlobal.RetCodes.Ok: break;
				case GigaTouchGlobal.RetCodes.OperationCancelled: break;
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

				default:
					{
						// This method builds a fresh list instead of using what the editor
						// collected, which replaces any earlier contents of errorMessages.
						this.errorMessages = new List<string>();
						// The first line describes the problem for the failing code, using
						// RetCodesToString.
						this.errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
						// The second line gives the suggested solution from RetCodesToSolution,
						// followed by a line break.
						this.errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
						// The popup's return value is discarded, so ret keeps the original failure
						// code.
						GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_MessageExport"), this.errorMessages, true);

						// The list is set to null after display so that a later popup does not
						// repeat these lines.
						this.errorMessages = null;
						break;
					}
			}
			// The caller receives the real failure code, OperationCancelled, or Ok.
			return ret;
		}
		#endregion

		#region Import
		/// <summary>
		/// The try block wraps the switch, so an exception from ImportMessages or from the popup is
		/// only logged by WriteException.
		/// </summary>
		public void cmdImportMessages_Toolbar(object sender, EventArgs e)
		{
			try
			{
				// Any code from ImportMessages outside the three quiet ones opens a popup with
				// errorMessages under the "cmdName_MessageImport" title.
				GigaTouchGlobal.RetCodes ret = this.ImportMessages();
				switch(ret)
				{
					case GigaTouchGlobal.RetCodes.Ok: break;
					case GigaTouchGlobal.RetCodes.OperationCancelled: break;
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

					default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_MessageImport"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
				}
			}
			catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
		}

		/// <summary>
		/// This is the context-menu twin of cmdImportMessages_Toolbar, with the same
		/// try-around-switch handling.
		/// </summary>
		public void cmdImportMessages_ContextMenu(object sender, EventArgs e)
		{
			try
			{
				GigaTouchGlobal.RetCodes ret = this.ImportMessages();
				switch (ret)
				{
					case GigaTouchGlobal.RetCodes.Ok: break;
					case GigaTouchGlobal.RetCodes.OperationCancelled: break;
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown: break;

					default: ret = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this, GigaTouch.Localization.LocalizationManager.GetString("cmdName_MessageImport"), this.errorMessages, true); ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown; this.errorMessages = null; break;
				}
			}
			catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
		}
		#endregion
		#endregion
	}
}
