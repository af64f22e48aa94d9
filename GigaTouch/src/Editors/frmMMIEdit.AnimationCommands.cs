/*
 * Runs the MMI editor's commands for animation boxes and for the screen preview: changing an
 * animation's file, playing, pausing and stopping it, saving the preview as a JPEG, refreshing the
 * preview and reloading the default dock layout. Each command pairs thin toolbar and context-menu
 * handlers with a worker that returns a RetCodes value. When that value is not Ok,
 * OperationCancelled or FailButMessageAlreadyShown, the handler shows a popup built from the
 * shared errorMessages list and then sets that list to null. Some workers fill errorMessages
 * before they return, so a handler reads the list only after its worker has finished. Context-menu
 * paths act on lastContextedObject and toolbar paths on lastSelectedObject.
 */
#region Using directives

using System;
using System.Drawing;

using System.Windows.Forms;
using System.Collections.Generic;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.Misc;

using AUpdaterCommon;

using GigaTouch.Localization;
using GigaTouch.GigaTouchEventArgs;

#endregion

namespace GigaTouch.Editors
{
	public partial class frmMMIEdit : GigaTouch.Editors.frmGenericEdit
	{
		#region "MMI conextual menus"
		#region Change animation
		/// <summary>
		/// Changes the animation of the object that was right-clicked. Ok, a user cancel and a
		/// failure whose message was already shown all end silently; any other code raises a titled
		/// popup. Exceptions thrown here are only logged through WriteException and never reach the
		/// user.
		/// </summary>
		public void cmdChangeAnimation_ContextMenu(object sender, EventArgs e)
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				retVal = this.ChangeAnimationFromContextMenu();
				switch (retVal)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						// The popup's return code is overwritten on the next line, so the outcome
						// the handler records is always FailButMessageAlreadyShown.
						retVal = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_AnimationBoxChange"), errorMessages, true);
						retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						// Resetting the shared list keeps these messages from showing up again in
						// the popup of a later command.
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
		/// Targets lastContextedObject. An exception becomes whatever code WriteException returns,
		/// so the caller always gets a RetCodes value and never an exception.
		/// </summary>
		public GigaTouchGlobal.RetCodes ChangeAnimationFromContextMenu()
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

			try
			{
				retVal = this.ChangeAnimation(this.lastContextedObject);
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			return retVal;
		}

		/// <summary>
		/// Same as the context-menu variant, but acts on the object selected for the object
		/// toolbar.
		/// </summary>
		public GigaTouchGlobal.RetCodes ChangeAnimationFromObjectToolbar()
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

			try
			{
				retVal = this.ChangeAnimation(this.lastSelectedObject);
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			return retVal;
		}

		/// <summary>
		/// An empty source name selects the branch that passes no preset source file to the
		/// replacing overload.
		/// </summary>
		private GigaTouchGlobal.RetCodes ChangeAnimation(StateMachineObjectDefinition targetAnimationBox)
		{
			return this.ChangeAnimation(targetAnimationBox, "");
		}

		/// <summary>
		/// Looks up where the box's current animation lives and what its full name is, derives a
		/// folder relative to the work folder, and delegates the replacement to an overload that
		/// reports the new name. A box with no animation name returns CannotChangeAnimationNoId and
		/// nothing is replaced. The preview panes are notified only after a successful replacement.
		/// </summary>
		private GigaTouchGlobal.RetCodes ChangeAnimation(StateMachineObjectDefinition targetAnimationBox, string sourceAnimationFullName)
		{
			string oldAnimationName = "";
			string newAnimationName = "";

			string path_Full = "";
			string name_Ext ="";

			GigaTouchGlobal.MediaLocation oldAnimationLocation = GigaTouchGlobal.MediaLocation.Repository;

			string repositoryPath = "";

			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				oldAnimationLocation = GigaTouchGlobal.CurrentPackage.MMI.GetAnimationLocation(targetAnimationBox);
				oldAnimationName = GigaTouchGlobal.CurrentPackage.MMI.GetAnimationFullName(targetAnimationBox);

				// An empty full name means the box has no animation to replace, so the code goes
				// straight to the CannotChangeAnimationNoId branch.
				if (oldAnimationName != "")
				{
					path_Full = SystemUtil.GetFolderPath(oldAnimationName);
					name_Ext = SystemUtil.GetFileName_Ext(oldAnimationName);

					// A folder under the package repository is mapped into the work folder. For
					// example, with WorkPath W and a remainder Anims returned by
					// RemoveRepositoryPath, repositoryPath becomes W\Anims. A folder outside the
					// repository is used as it is.
					if (GigaTouch.GTGlobal.PathManager.IsRepositoryPath(path_Full, GigaTouchGlobal.CurrentPackage.FullRepositoryPath))
					{
						repositoryPath = this.WorkPath + @"\" + GTGlobal.PathManager.RemoveRepositoryPath(path_Full, GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
					}
					else
					{
						repositoryPath = path_Full;
					}

					// With no source given, the five-argument overload receives only the old
					// file's details. Otherwise the source's folder and file name are split out
					// and passed as well.
					if (sourceAnimationFullName == "")
					{
						retVal = ChangeAnimation(repositoryPath, path_Full, name_Ext, oldAnimationLocation, out newAnimationName);
					}
					else
					{
						string sourcePath = SystemUtil.GetFolderPath(sourceAnimationFullName);
						string sourceName = SystemUtil.GetFileName_Ext(sourceAnimationFullName);

						retVal = ChangeAnimation(repositoryPath, path_Full, name_Ext, oldAnimationLocation, sourcePath, sourceName, out newAnimationName);
					}

					// Both panes receive the same event, carrying the new and old names under the
					// property name "AnimationId", so each can update its view. A null pane is
					// skipped.
					if (retVal == GigaTouchGlobal.RetCodes.Ok)
					{
						if (scrEditor != null)
						{
							scrEditor.PreviewObjectValueEdited(new PreviewObjectValueChangedEventArgs(newAnimationName, oldAnimationName, "AnimationId", targetAnimationBox));
						}
            
						if (scrList != null)
						{
							scrList.PreviewObjectValueEdited(new PreviewObjectValueChangedEventArgs(newAnimationName, oldAnimationName, "AnimationId", targetAnimationBox));
						}
					}
				}
				else
				{
					retVal = GigaTouchGlobal.RetCodes.CannotChangeAnimationNoId;
				}
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			return retVal;
		}

		/// <summary>
		/// Double-click path. It runs the parameterless ChangeAnimation and reports a failure the
		/// same way as the context-menu handler.
		/// </summary>
		private void RequestChangeAnimation_DoubleClick(object sender, EventArgs e)
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				retVal = this.ChangeAnimation();
				switch (retVal)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retVal = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_AnimationBoxChange"), errorMessages, true);
						retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Replaces an animation with a file chosen elsewhere, using the event's use and eliminate
		/// paths. The handler shows no popup itself. On failure it only fills errorMessages,
		/// leaving the display to whoever reads the list next.
		/// </summary>
		private void RequestChangeAnimation(object sender, ChangeItemsEventArgs e)
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

			string newAnimationName = "";

			string name_Use = "";
			string tempPath_Use = "";
			string tempFullName_Use = "";

			string name_Eliminate = "";
			string path_Eliminate = ""; 
			string path_Relative_Eliminate = ""; //not relative but relative to work folder

			GigaTouchGlobal.MediaLocation location_Eliminate = GigaTouchGlobal.MediaLocation.Repository;

			try
			{
				// Both full names must be present. If either is null, nothing is changed and
				// retVal stays Ok, so no error is recorded.
				if ((e.FileToUse_Full != null) && (e.FileToEliminate_Full != null))
				{
					string fileToUse_Full = e.FileToUse_Full;
					string fileToEliminate_Full = e.FileToEliminate_Full;
					name_Use = e.FileToUse_Name;
					tempPath_Use = e.FileToUse_Path;

					name_Eliminate = e.FileToEliminate_Name;
					path_Eliminate = e.FileToEliminate_Path;
					location_Eliminate = e.FileToEliminate_Location;

					// Gives the folder of the file being replaced the same
					// repository-to-work-folder mapping used by the single-box ChangeAnimation.
					if (GigaTouch.GTGlobal.PathManager.IsRepositoryPath(path_Eliminate, GigaTouchGlobal.CurrentPackage.FullRepositoryPath))
					{
						path_Relative_Eliminate = this.WorkPath + @"\" + GTGlobal.PathManager.RemoveRepositoryPath(path_Eliminate, GigaTouchGlobal.CurrentPackage.FullRepositoryPath);
					}
					else
					{
						path_Relative_Eliminate = path_Eliminate;
					}

					// Works out a name for the incoming file that does not clash with existing
					// ones. A failure here skips the replacement entirely.
					retVal = GetUniqueAnimationName(name_Use, name_Eliminate, path_Relative_Eliminate, tempPath_Use, out newAnimationName);

					if (retVal == GigaTouchGlobal.RetCodes.Ok)
					{
						// The unique name becomes the source file name, and the incoming file's
						// folder is the source folder. The resulting full name is written into
						// tempFullName_Use.
						retVal = ChangeAnimation(path_Relative_Eliminate, path_Eliminate, name_Eliminate, location_Eliminate, tempPath_Use, newAnimationName, out tempFullName_Use);
					}
				}
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			// A user cancel is treated as success, so it produces no error messages.
			if (retVal == GigaTouchGlobal.RetCodes.OperationCancelled)
			{
				retVal = GigaTouchGlobal.RetCodes.Ok;
			}

			// Builds a two-line message: the problem text for the code, then its suggested
			// solution followed by a newline. The list replaces any earlier one rather than adding
			// to it.
			if (retVal != GigaTouchGlobal.RetCodes.Ok)
			{
				this.errorMessages = new List<string>();
				errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retVal));
				errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal) + Environment.NewLine);
			}
		}
		#endregion

		#region Animation commands: PLAY-PAUSE-STEP-STOP
		#region Play
		/// <summary>
		/// Plays the animation of the object selected for the object toolbar and reports failures
		/// under the localized "play" title.
		/// </summary>
		public void cmdPlayAnimation_Toolbar(object sender, EventArgs e)
		{
			try
			{
				GigaTouchGlobal.RetCodes retVal = this.PlayAnimationFromObjectToolbar();
				switch (retVal)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retVal = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_AnimationBoxPlay"), errorMessages, true);
						retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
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
		/// Same reporting as the toolbar handler, but acts on the right-clicked object.
		/// </summary>
		public void cmdPlayAnimation_ContextMenu(object sender, EventArgs e)
		{
			try
			{
				GigaTouchGlobal.RetCodes retVal = this.PlayAnimationFromContextMenu();
				switch (retVal)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retVal = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_AnimationBoxPlay"), errorMessages, true);
						retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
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
		/// Wraps PlayAnimation for lastContextedObject and turns exceptions into a return code.
		/// </summary>
		public GigaTouchGlobal.RetCodes PlayAnimationFromContextMenu()
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

			try
			{
				retVal = this.PlayAnimation(this.lastContextedObject);
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			return retVal;
		}

		/// <summary>
		/// Wraps PlayAnimation for lastSelectedObject and turns exceptions into a return code.
		/// </summary>
		public GigaTouchGlobal.RetCodes PlayAnimationFromObjectToolbar()
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

			try
			{
				retVal = this.PlayAnimation(this.lastSelectedObject);
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			return retVal;
		}

		/// <summary>
		/// Delegates to the screen editor. With no editor open it returns Ok, so the command
		/// quietly does nothing and no popup appears.
		/// </summary>
		private GigaTouchGlobal.RetCodes PlayAnimation(StateMachineObjectDefinition targetAnimationBox)
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (scrEditor != null)
				{
					retVal = scrEditor.PlayAnimation(targetAnimationBox);
				}
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			return retVal;
		}
		#endregion
		#region Pause
		/// <summary>
		/// Pauses the toolbar-selected object's animation and reports failures under the localized
		/// "pause" title.
		/// </summary>
		public void cmdPauseAnimation_Toolbar(object sender, EventArgs e)
		{
			try
			{
				GigaTouchGlobal.RetCodes retVal = this.PauseAnimationFromObjectToolbar();
				switch (retVal)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retVal = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_AnimationBoxPause"), errorMessages, true);
						retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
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
		/// Pauses the right-clicked object's animation, with the same reporting as the toolbar
		/// path.
		/// </summary>
		public void cmdPauseAnimation_ContextMenu(object sender, EventArgs e)
		{
			try
			{
				GigaTouchGlobal.RetCodes retVal = this.PauseAnimationFromContextMenu();
				switch (retVal)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retVal = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_AnimationBoxPause"), errorMessages, true);
						retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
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
		/// Context-menu wrapper around PauseAnimation. Exceptions are mapped to a code.
		/// </summary>
		public GigaTouchGlobal.RetCodes PauseAnimationFromContextMenu()
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

			try
			{
				retVal = this.PauseAnimation(this.lastContextedObject);
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			return retVal;
		}

		/// <summary>
		/// Toolbar wrapper around PauseAnimation. Exceptions are mapped to a code.
		/// </summary>
		public GigaTouchGlobal.RetCodes PauseAnimationFromObjectToolbar()
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

			try
			{
				retVal = this.PauseAnimation(this.lastSelectedObject);
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			return retVal;
		}

		/// <summary>
		/// Forwards to scrEditor.PauseAnimation. It returns Ok when no screen editor exists.
		/// </summary>
		private GigaTouchGlobal.RetCodes PauseAnimation(StateMachineObjectDefinition targetAnimationBox)
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (scrEditor != null)
				{
					retVal = scrEditor.PauseAnimation(targetAnimationBox);
				}
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			return retVal;
		}
		#endregion
    #region Stop
		/// <summary>
		/// Stops the toolbar-selected object's animation and reports failures under the localized
		/// "stop" title.
		/// </summary>
		public void cmdStopAnimation_Toolbar(object sender, EventArgs e)
		{
			try
			{
				GigaTouchGlobal.RetCodes retVal = this.StopAnimationFromObjectToolbar();
				switch (retVal)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retVal = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_AnimationBoxStop"), errorMessages, true);
						retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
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
		/// Stops the right-clicked object's animation, with the same reporting as the toolbar path.
		/// </summary>
		public void cmdStopAnimation_ContextMenu(object sender, EventArgs e)
		{
			try
			{
				GigaTouchGlobal.RetCodes retVal = this.StopAnimationFromContextMenu();
				switch (retVal)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retVal = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_AnimationBoxStop"), errorMessages, true);
						retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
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
		/// Context-menu wrapper around StopAnimation. Exceptions are mapped to a code.
		/// </summary>
		public GigaTouchGlobal.RetCodes StopAnimationFromContextMenu()
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

			try
			{
				retVal = this.StopAnimation(this.lastContextedObject);
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			return retVal;
		}

		/// <summary>
		/// Toolbar wrapper around StopAnimation. Exceptions are mapped to a code.
		/// </summary>
		public GigaTouchGlobal.RetCodes StopAnimationFromObjectToolbar()
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Fail;

			try
			{
				retVal = this.StopAnimation(this.lastSelectedObject);
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			return retVal;
		}

		/// <summary>
		/// Forwards to scrEditor.StopAnimation. It returns Ok when no screen editor exists.
		/// </summary>
		private GigaTouchGlobal.RetCodes StopAnimation(StateMachineObjectDefinition targetAnimationBox)
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (scrEditor != null)
				{
					retVal = scrEditor.StopAnimation(targetAnimationBox);
				}
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			return retVal;
		}
		#endregion
		#endregion

		#region Print screen
		/// <summary>
		/// Saving the preview has no target object, so the toolbar and context-menu handlers both
		/// call the same PrintScreen.
		/// </summary>
		public void cmdPrintScreen_Toolbar(object sender, EventArgs e)
		{
			try
			{
				GigaTouchGlobal.RetCodes retVal = this.PrintScreen();
				switch (retVal)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retVal = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ScreenPrint"), errorMessages, true);
						retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public void cmdPrintScreen_ContextMenu(object sender, EventArgs e)
		{
			try
			{
				GigaTouchGlobal.RetCodes retVal = this.PrintScreen();
				switch (retVal)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retVal = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ScreenPrint"), errorMessages, true);
						retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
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
		/// Gets a rendered image and a suggested file name from the screen editor, asks the user
		/// where to save it, and writes it as a JPEG at full quality. A missing editor, a null
		/// image and a cancelled dialog all return Ok without writing a file. Only exceptions
		/// produce an error code and error messages.
		/// </summary>
		private GigaTouchGlobal.RetCodes PrintScreen()
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

			Image printImage = null;
			string printName = "";
			SaveFileDialog printDialog = null;

			try
			{
				if (scrEditor != null)
				{
					// Both out values come from the editor. The name is only used to prefill the
					// dialog.
					scrEditor.ExportJpeg(out printImage, out printName);
					if (printImage != null)
					{
						// With AddExtension on and DefaultExt set to jpg, a name typed without an
						// extension gets .jpg appended. CheckPathExists and ValidateNames make the
						// dialog reject a folder that does not exist or an invalid name before it
						// returns OK.
						printDialog = new SaveFileDialog();
						printDialog.AddExtension = true;
						printDialog.DefaultExt = "jpg";
						printDialog.Filter = LocalizationManager.ExportAsImageFilter;
						printDialog.CheckPathExists = true;
						printDialog.ValidateNames = true;
						printDialog.FileName = printName;
            
						if (printDialog.ShowDialog() == DialogResult.OK)
						{
							string printFileName = printDialog.FileName;
							// A single encoder parameter sets JPEG quality to 100, the top of the
							// 0 to 100 scale. The value is written as a long literal to pick the
							// Int64 EncoderParameter constructor.
							System.Drawing.Imaging.EncoderParameters encoderParametersObject = new System.Drawing.Imaging.EncoderParameters(1);
							encoderParametersObject.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
							// Looks up the codec by its MIME type so that Save uses the JPEG
							// encoder together with the quality setting.
							System.Drawing.Imaging.ImageCodecInfo encoderInfo = GTGlobal.ImageManager.GetEncoderInfo("image/jpeg");
							printImage.Save(printFileName, encoderInfo, encoderParametersObject);
						}
					}
				}							
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			// Fills the shared list for the calling handler's popup: a problem line and a solution
			// line derived from the return code.
			if (retVal != GigaTouchGlobal.RetCodes.Ok)
			{
				this.errorMessages = new List<string>();
				errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retVal));
				errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal) + Environment.NewLine);
			}

			return retVal;
		}
		#endregion

		#region Refresh screen
		/// <summary>
		/// The toolbar and context-menu refresh commands share RefreshScreen and differ only in how
		/// they are triggered.
		/// </summary>
		public void cmdRefreshScreen_Toolbar(object sender, System.EventArgs e)
		{
			try
			{
				GigaTouchGlobal.RetCodes retVal = this.RefreshScreen();
				switch (retVal)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retVal = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ScreenRefresh"), errorMessages, true);
						retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public void cmdRefreshScreen_ContextMenu(object sender, EventArgs e)
		{
			try
			{
				GigaTouchGlobal.RetCodes retVal = this.RefreshScreen();
				switch (retVal)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retVal = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ScreenRefresh"), errorMessages, true);
						retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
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
		/// Asks the screen editor to redraw its preview. With no editor it returns Ok, and any
		/// failure code is turned into error messages for the handler's popup.
		/// </summary>
		private GigaTouchGlobal.RetCodes RefreshScreen()
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (scrEditor != null)
				{
					retVal = scrEditor.RefreshPreview();
				}
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			if (retVal != GigaTouchGlobal.RetCodes.Ok)
			{
				this.errorMessages = new List<string>();
				errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retVal));
				errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal) + Environment.NewLine);
			}

			return retVal;
		}
		#endregion

		#region Reload default dock config
		/// <summary>
		/// The toolbar and context-menu dock-reset commands share ReloadDefaultDockConfig.
		/// </summary>
		public void cmdReloadDefaultDockConfig_Toolbar(object sender, System.EventArgs e)
		{
			try
			{
				GigaTouchGlobal.RetCodes retVal = this.ReloadDefaultDockConfig();
				switch (retVal)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retVal = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ReloadDefaultDockConfig"), errorMessages, true);
						retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}	

		public void cmdReloadDefaultDockConfig_ContextMenu(object sender, EventArgs e)
		{
			try
			{
				GigaTouchGlobal.RetCodes retVal = this.ReloadDefaultDockConfig();
				switch (retVal)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
						retVal = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_ReloadDefaultDockConfig"), errorMessages, true);
						retVal = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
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
		/// Passes the reset to the screen editor and, on any code other than Ok, fills
		/// errorMessages in the same problem and solution form as the other workers. With no editor
		/// open it returns Ok.
		/// </summary>
		private GigaTouchGlobal.RetCodes ReloadDefaultDockConfig()
		{
			GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (scrEditor != null)
				{
					retVal = scrEditor.ReloadDefaultDockConfig();
				}
			}
			catch (Exception ex)
			{
				retVal = GigaTouchGlobal.WriteException(ex);
			}

			if (retVal != GigaTouchGlobal.RetCodes.Ok)
			{
				this.errorMessages = new List<string>();
				errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retVal));
				errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retVal) + Environment.NewLine);
			}

			return retVal;
		}
		#endregion
		#endregion
	}
}
