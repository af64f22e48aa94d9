/*
 * Lets the user replace or adjust the content of a playlist step in the grid, where a step is
 * either a top-band row or a language child row beneath it. ChangeContent guides the user through
 * choosing a source, which is either an external file or media already in a playlist. It checks
 * storage size and picture dimensions, copies or links the file into the unpacked playlist folder,
 * gives the step an id, and writes the result back into the row. The other methods mark a row
 * edited after duration, duration-type, sound or connection changes. Every method uses the shared
 * initializing flag as a guard against re-entry, and ChangeConnection can hand off to
 * ChangeContent when the row has no content.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using Infragistics.Win;
using System.IO.Compression;
using Microsoft.WindowsAPICodePack;
using GigaTouch.Editors.ScreenPreviewer;
using Microsoft.WindowsAPICodePack.Shell;
using GigaTouch.XmlConversion;
using static GigaTouch.GTGlobal.ImportExportManager;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Shared;

namespace GigaTouch.Editors
{
	using static GigaTouchGlobal;

	public partial class editorPlaylists : editorGeneric
	{
		/// <summary>
		/// Returns Ok without doing anything when initializing is already set. Cancellation and
		/// errors whose popup has already been shown come back as OperationCancelled or
		/// FailButMessageAlreadyShown; any other failure is reported in a popup at the end.
		/// </summary>
		private RetCodes ChangeContent(UltraGridRow pRow)
		{
			RetCodes lRetCode = RetCodes.Ok;
			List<string> lErrorList;
			DialogResult lResult;
			bool lExternFile;
			PlaylistType lShownPlaylistType;
			UltraGridRow lNewRow;
			string lFullNameSource;
			// Declared outside the try because the old unpacked file is deleted only after the
			// grid has been rebuilt and the step reselected.
			string lFullNameSourceToDelete = "";
			string lSourcePath;
			string lSourceName;
			string lDestinationName;
			string lDestinationName_Full;
			string lExtension;
			string lOriginalPathWithoutExt;
			XmlPlaylists_Media lSourceMedia;
			MediaType lMediaType;
			MediaType lLanguageMediaType;
			// Set before the try because the final error message still reads lSourceSize and
			// lSourceLength after an exception.
			long lSourceSize = 0;
			int lNewStepId;
			int lSizeX;
			int lSizeY;
			int lPictureDimensionX;
			int lPictureDimensionY;
			long lSourceLength = 0;
			decimal lDuration;
			string lDurationUnit;
			bool lCache;
			bool lReadOnly;
			MediaLocation lLocation;
			bool lAllowPicture;
			bool lAllowAnimation;
			bool lIsDispensing;
			bool lParentDispensingRotation;
			List<GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat> lAllowedFormatsList;
			List<int> lStepsWithMedia;
			string lAppend = "";

			// initializing is the shared guard; while it is set, grid events raised by these edits
			// do not start another change.
			if (!initializing)
			{
				initializing = true;
				try
				{
					// A language child row carries no step id of its own, so the log takes it from
					// the parent row.
					if (pRow.Band.Index == 0)
					{
						WriteLog("[Change content] step " + ((int) pRow.Cells[columnName_StepId].Value).ToString());
					}
					else
					{
						WriteLog("[Change content] step " + ((int)pRow.ParentRow.Cells[columnName_StepId].Value).ToString());
					}
					if (pRow != null)
					{
						// The preview is closed before the content is touched; if that fails,
						// every later step is skipped and the failure is reported at the end.
						lRetCode = ClosePreview();
						lResult = DialogResult.None;
						if (lRetCode == RetCodes.Ok)
						{
							lExternFile = false;
							lShownPlaylistType = PlaylistType.None;
							lFullNameSourceToDelete = "";
							lMediaType = MediaType.None;
							lLanguageMediaType = MediaType.None;
							lSourceSize = 0;
							lNewStepId = -1;
							lFullNameSource = "";
							lPictureDimensionX = -1;
							lPictureDimensionY = -1;
							lSizeX = -1;
							lSizeY = -1;
							lOriginalPathWithoutExt = "";
							lSourceName = "";
							lSourcePath = "";
							lSourceLength = 0;
							lDurationUnit = "";
							lDuration = 0;
							lDestinationName_Full = "";
							lDestinationName = "";
							lExtension = "";
							lSourceMedia = null;
							lCache = true;
							lReadOnly = false;
							lLocation = MediaLocation.Repository;
							lAllowPicture = true;
							lAllowAnimation = true;
							lIsDispensing = false;

							// Starts from the type of the selected content. When that is None and
							// the source is an external file, the type is later taken from the
							// file extension.
							lMediaType = selectedContentType;
							// Reads the row's current content type and size. lSourceSize is the
							// byte count being replaced and is credited back in the free-space
							// check below.
							if (pRow.Band.Index == 0)
							{
								lLanguageMediaType = (MediaType)pRow.Cells[columnName_ContentType].Value;
								lSourceSize = (long)pRow.Cells[columnName_ContentBytes].Value;
							}
							else
							{
								lLanguageMediaType = (MediaType)pRow.Cells[columnName_LanguageContentType].Value;
								lSourceSize = (long)pRow.Cells[columnName_LanguageContentBytes].Value;
							}
							if (lRetCode == RetCodes.Ok)
							{
								//suggest
								lRetCode = GigaTouch.GTGlobal.PopupManager.ShowPlaylistFileSourceChoice(this.ParentForm, LocalizationManager.GetString("cmdName_PlaylistStep_Change"), LocalizationManager.GetString("ChooseSource"), GigaTouchGlobal.CurrentPackage.MMI.HasPlaylist_Standby, GigaTouchGlobal.CurrentPackage.MMI.HasPlaylist_Disabled, GigaTouchGlobal.CurrentPackage.MMI.HasPlaylist_Dispensing, GigaTouchGlobal.CurrentPackage.MMI.HasPlaylist_Dispensing, out lShownPlaylistType, out lExternFile);
							}
							// Pictures need a picture box id. They are also limited to Standby and
							// Disabled playlists unless the MMI structure version supports
							// dispensing images. Animations need only an animation box id.
							if (lRetCode == RetCodes.Ok)
							{
								lAllowPicture = ((shownPlaylistType == PlaylistType.Standby || shownPlaylistType == PlaylistType.Disabled || VersionManager.MMIVersionSupportsDispensingImages(GigaTouchGlobal.CurrentPackage.MMI.StructureVersion)) && PlaylistPictureBoxId != -1);
								lAllowAnimation = PlaylistAnimationBoxId != -1;
								// A step and its language variants must share one kind. A top row
								// is limited by its first language child, and a child row by its
								// parent's content type.
								if (pRow.Band.Index == 0)
								{
									if (pRow.ChildBands.Count > 0 && pRow.ChildBands[0].Rows.Count > 0)
									{
										switch ((MediaType)pRow.ChildBands[0].Rows[0].Cells[columnName_LanguageContentType].Value)
										{
											case MediaType.Picture:
												lAllowAnimation = false;
												break;
											case MediaType.Animation:
												lAllowPicture = false;
												break;
										}
									}
								}
								else
								{
									switch ((MediaType)pRow.ParentRow.Cells[columnName_ContentType].Value)
									{
										case MediaType.Picture:
											lAllowAnimation = false;
											break;
										case MediaType.Animation:
											lAllowPicture = false;
											break;
									}
								}
								if (lExternFile)
								{
									WriteLog(" - From FileSystem");
									//source is external
									lFullNameSource = Program.UserConfig.LastPlaylistFile;
									lOriginalPathWithoutExt = SystemUtil.GetFileName_noExt(lFullNameSource);
									lSourcePath = SystemUtil.GetFolderPath(lFullNameSource);
									if (lMediaType == MediaType.None)
									{
										lMediaType = ConversionManager.GetMediaTypeFromExtension(SystemUtil.GetFileExtension(lFullNameSource));
									}
									if (lRetCode == RetCodes.Ok)
									{
										// Both kinds allowed gives the full media list, and
										// pictures only gives the picture list. Every other case,
										// including neither kind allowed, falls back to the video
										// list.
										if (lAllowPicture && lAllowAnimation)
										{
											lAllowedFormatsList = AllowedPlaylistMediaFormat();
										}
										else if (lAllowPicture)
										{
											lAllowedFormatsList = AllowedPlaylistPictureFormat();
										}
										else
										{
											lAllowedFormatsList = AllowedPlaylistVideoFormat();
										}
										lRetCode = GigaTouch.GTGlobal.PopupManager.ShowExplorerPopup(this.ParentForm, LocalizationManager.GetString("ChooseContent"), lSourcePath, lOriginalPathWithoutExt, lAllowedFormatsList, true, out lResult, out lFullNameSource, ref lMediaType);
										// Closing the explorer with Cancel turns into
										// OperationCancelled, which later triggers removal of a
										// still-empty row.
										if (lResult == DialogResult.Cancel)
										{
											lRetCode = RetCodes.OperationCancelled;
										}
									}
									//retrieve paths
									if (lRetCode == RetCodes.Ok)
									{
										lOriginalPathWithoutExt = SystemUtil.GetFileName_noExt(lFullNameSource);
										lSourcePath = SystemUtil.GetFolderPath(lFullNameSource);
										// Normalises the extension so it has exactly one leading
										// dot: both "png" and ".png" become ".png".
										lExtension = "." + SystemUtil.GetFileExtension(lFullNameSource).TrimStart('.');
										// External files are treated as not cached and not
										// read-only. lLocation stays Repository unless the file is
										// copied further down.
										lCache = false;
										lReadOnly = false;
									}
								}
								else
								{
									WriteLog(" - From Playlist");
									//source could be (from FileSystem) shown playlist or the other one
									lRetCode = GigaTouch.GTGlobal.PopupManager.ShowPlaylistFileGet(this.ParentForm, LocalizationManager.GetString("cmdName_PlaylistStep_Change"), LocalizationManager.GetString("ChooseStepToCopyCopntent"), lShownPlaylistType, lAllowAnimation, lAllowPicture, out lSourceMedia);
									if (lSourceMedia != null)
									{
										lOriginalPathWithoutExt = lSourceMedia.Name_noExt;
										lSourcePath = lSourceMedia.Path_Win;
										lMediaType = lSourceMedia.MediaType;
										lFullNameSource = lSourceMedia.FullFileName;
										lExtension = "." + lSourceMedia.Extension.TrimStart('.');
										lLocation = lSourceMedia.Location;
										// Only animation media carry a Cache flag; every other
										// media type is stored uncached.
										if (lMediaType == MediaType.Animation)
										{
											lCache = ((XmlPlaylists_Animation)lSourceMedia).Cache;
										}
										else
										{
											lCache = false;
										}
										lReadOnly = lSourceMedia.ReadOnly;
									}
									else
									{
										lRetCode = RetCodes.OperationCancelled;
									}
								}
							}
							if (lRetCode == RetCodes.Ok)
							{
								// The destination name starts out equal to the source name. It
								// changes only if a copy needs an ASCII name or a unique suffix.
								lSourceName = lOriginalPathWithoutExt + lExtension;
								lDestinationName = lSourceName;
								lDestinationName_Full = lDestinationName;
								// Fills the dispensing flag, byte length and duration with unit.
								// These are later written into the row by ContentToRow or
								// ContentToLanguageRow.
								SystemUtil.LoadFileSize(lFullNameSource, out lIsDispensing, out lSourceLength, out lDuration, out lDurationUnit);
							}
							//check size properties
							if (lRetCode == RetCodes.Ok)
							{
								WriteLog(" - Chosen content: " + lFullNameSource);
								// Checked only when an SD card size is set and the new file is
								// larger than the old one. Example: free 500, old 200, new 650
								// gives 500 + 200 - 650 = 50, which is below 100, so the file is
								// too large.
								if (GigaTouchGlobal.CurrentPackage.SDCardSize > 0L && lSourceLength > lSourceSize && GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeSD(GigaTouchGlobal.CurrentPackage.SDCardSize) + lSourceSize - lSourceLength < 100L)
								{
									lRetCode = RetCodes.FileTooLarge;
									lErrorList = new List<string>();
									lErrorList.Add(DefaultString_Problem + ": " + RetCodesToString(lRetCode));
									lErrorList.Add(DefaultString_Solution + ": " + RetCodesToSolution(lRetCode) + Environment.NewLine);
									lErrorList.Add(LocalizationManager.GetString("NewContentSize") + " " + lSourceLength + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeSD(GigaTouchGlobal.CurrentPackage.SDCardSize) + lSourceSize).ToString() + " Bytes");
									GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, "", lErrorList, true);
									// With AllowOversizeEdit the user still sees the message, but
									// the change goes ahead.
									if (Program.UserConfig.AllowOversizeEdit)
									{
										lRetCode = RetCodes.Ok;
									}
									else
									{
										lRetCode = RetCodes.FailButMessageAlreadyShown;
									}
								}
							}
							// The dimension check runs only for pictures whose file is found under
							// the source folder plus destination name.
							if (lRetCode == RetCodes.Ok && lMediaType == MediaType.Picture && SystemUtil.FileExists(lSourcePath.TrimEnd('\\') + "\\" + lDestinationName))
							{
								// With no picture box the target size is passed as -1 by -1.
								lPictureDimensionX = PlaylistPictureBox != null ? PlaylistPictureBox.SizeX : -1;
								lPictureDimensionY = PlaylistPictureBox != null ? PlaylistPictureBox.SizeY : -1;
								// Backslash paths are converted to the platform separator before
								// the image is opened; it is read only for its width and height.
								System.Drawing.Image image = System.Drawing.Image.FromFile((lSourcePath.TrimEnd('\\') + "\\" + lDestinationName).Replace('\\', System.IO.Path.DirectorySeparatorChar));
								lSizeX = image.Width;
								lSizeY = image.Height;
								image.Dispose();
								if (VersionManager.MachineTypeUsesDesignSizesFilter(GigaTouchGlobal.CurrentPackage.MMI.MachineType))
								{
									// Passes a tolerance of 0.2, which the message shows to the
									// user as ±20%.
									lRetCode = CheckSizes(lPictureDimensionX, lPictureDimensionY, 0.2f, lSizeX, lSizeY);
									if (lRetCode != RetCodes.Ok)
									{
										lErrorList = new List<string>();
										lErrorList.Add(DefaultString_Problem + ": " + RetCodesToString(lRetCode));
										lErrorList.Add(DefaultString_Solution + ": " + RetCodesToSolution(lRetCode) + Environment.NewLine);
										lErrorList.Add(LocalizationManager.GetString("NewContentDimension") + " " + lSizeX.ToString() + "x" + lSizeY.ToString() + " Pixels / " + LocalizationManager.GetString("AvailableDimension") + " " + lPictureDimensionX.ToString() + "x" + lPictureDimensionY.ToString() + " Pixels " + LocalizationManager.GetString("Tolerance") + " ±20%");
										GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, "", lErrorList, true);
										lRetCode = RetCodes.FailButMessageAlreadyShown;
									}
								}

							}
							//file is ok to be copied into the shown playlist
							if (lRetCode == RetCodes.Ok)
							{
								//copy file and element
								if (lExternFile || selectedContentType == MediaType.None || lDestinationName != selectedContentName || shownPlaylistType != lShownPlaylistType)
								{
									// This branch runs only when the content actually changes: an
									// external file, an empty row, a new name or a source from
									// another playlist. If the row already holds unpacked content,
									// that old file is marked for deletion.
									if (lLanguageMediaType != MediaType.None)
									{
										if (pRow.Band.Index == 0)
										{
											if ((MediaLocation)pRow.Cells[columnName_ContentLocation].Value == MediaLocation.Unpacked)
											{
												lFullNameSourceToDelete = PlaylistFullPath_Unpacked.TrimEnd('\\') + "\\" + (string)pRow.Cells[columnName_ContentName].Value;
											}
										}
										else
										{
											if ((MediaLocation)pRow.Cells[columnName_LanguageContentLocation].Value == MediaLocation.Unpacked)
											{
												lFullNameSourceToDelete = PlaylistFullPath_Unpacked.TrimEnd('\\') + "\\" + (string)pRow.Cells[columnName_LanguageContentName].Value;
											}
										}
									}
									// A physical copy is made only for external files or media
									// from the other playlist type. Reusing media from the same
									// playlist just points the row at the existing name.
									if (lRetCode == RetCodes.Ok && lFullNameSource != "" && lSourcePath != "")
									{
										//copy
										if (lExternFile || shownPlaylistType != lShownPlaylistType)
										{
											//check for existence before copy file
											if (SystemUtil.FileExists(lFullNameSource))
											{
												// The target name is the ASCII form of the source
												// base name plus lAppend, which is empty on the
												// first try, plus the extension.
												lDestinationName = ToAscii(lOriginalPathWithoutExt, false) + lAppend + lExtension;
												lStepsWithMedia = GetStepIds(lDestinationName, lMediaType);
												// The name conflicts when another step already uses
												// it, meaning one id that is not the selected one,
												// or more than one id. The user then chooses between
												// linking and copying.
												if (lStepsWithMedia != null && (lStepsWithMedia.Count == 1 && lStepsWithMedia[0] != selectedContentId || lStepsWithMedia.Count > 1))
												{
													lRetCode = GigaTouch.GTGlobal.PopupManager.ShowQuestionPopup(this.ParentForm, LocalizationManager.GetString("AskPlaylistCreateLinkOrCopy"), PopupButtons.YesNo, out lResult);
													if (lResult == DialogResult.Cancel)
													{
														lRetCode = RetCodes.OperationCancelled;
													}
													// Yes links to the shared file in the repository, so
													// no file is copied and the location becomes
													// Repository.
													if (lRetCode == RetCodes.Ok && lResult == DialogResult.Yes)
													{
														//link
														lLocation = MediaLocation.Repository;
														//no file copy
													}
													else if (lRetCode == RetCodes.Ok)
													{
														//copy, but first search for free name
														lDestinationName = ToAscii(lOriginalPathWithoutExt, false) + lAppend + lExtension;
														lStepsWithMedia = GetStepIds(lDestinationName, lMediaType);
														// Keeps adding TempFileName's value as a suffix and
														// rechecking until no other step uses the name.
														while (lStepsWithMedia != null && (lStepsWithMedia.Count == 1 && lStepsWithMedia[0] != selectedContentId || lStepsWithMedia.Count > 1))
														{
															lAppend = TemporaryFilesManager.TempFileName;
															lDestinationName = ToAscii(lOriginalPathWithoutExt, false) + lAppend + lExtension;
															lStepsWithMedia = GetStepIds(lDestinationName, lMediaType);
														}
														// Copies into the unpacked playlist folder under the
														// new name and records the location as Unpacked.
														lRetCode = SystemUtil.CopyFile(PlaylistFullPath_Unpacked, lSourcePath, lDestinationName, lOriginalPathWithoutExt + lExtension, true);
														lDestinationName_Full = lDestinationName;
														lLocation = MediaLocation.Unpacked;
													}
												}
												else
												{
													//copy if we are out of link options
													lRetCode = SystemUtil.CopyFile(PlaylistFullPath_Unpacked, lSourcePath, lDestinationName, lOriginalPathWithoutExt + lExtension, true);
													lDestinationName_Full = lDestinationName;
													lLocation = MediaLocation.Unpacked;
												}
											}
											else
											{
												// The chosen external or cross-playlist file has
												// disappeared since it was selected.
												lRetCode = RetCodes.FileDoesNotExist;
											}
										}
										// A copy under the row's own unpacked name has replaced that file, which is
										// therefore kept.
										if (lLocation == MediaLocation.Unpacked && lFullNameSourceToDelete == PlaylistFullPath_Unpacked.TrimEnd('\\') + "\\" + lDestinationName)
										{
											lFullNameSourceToDelete = "";
										}
									}
								}
							}
							if (lRetCode == RetCodes.Ok)
							{
								// In Advanced mode, a change of media type takes the first free id
								// for the new type, and otherwise the current id is kept. Top rows
								// of the Direct playlist always keep their current id.
								lNewStepId = -1;
								if (GigaTouchGlobal.CurrentPackage.MMI.PlaylistManagementMode == PlaylistManagementMode.Advanced)
								{
									if (shownPlaylistType != PlaylistType.Direct || pRow.Band.Index == 1)
									{
										if ((selectedContentType != lMediaType))
										{
											if (lMediaType == MediaType.Animation)
											{
												lNewStepId = PlaylistFirstAvailableId_Animation;
											}
											else
											{
												lNewStepId = PlaylistFirstAvailableId_Picture;
											}
										}
										else
										{
											lNewStepId = selectedContentId;
										}
									}
									else
									{
										lNewStepId = selectedContentId;
									}
								}
								else
								{
									//default assignment
									if (pRow.Band.Index == 0)
									{
										// Default mode derives the id from position. Example:
										// PlaylistMinId 100 and step 3 give 102; a language row
										// for language 2 with offset 50 gives 102 + 100 = 202.
										lNewStepId = PlaylistMinId + (int)pRow.Cells[columnName_StepId].Value - 1;
									}
									else
									{
										lNewStepId = PlaylistMinId + (int)pRow.Cells[columnName_LanguageStepId].Value - 1 + ((int)pRow.Cells[columnName_LanguageLanguageId].Value * PlaylistLanguageStepContentOffset);
									}
								}
							}
							if (lRetCode == RetCodes.Ok)
							{
								// The preview status is reset to Empty before the row is
								// rewritten. lNewRow is passed by ref, so later edits use whatever
								// row the call leaves in it.
								lNewRow = pRow;
								if (lNewRow.Band.Index == 0)
								{
									pRow.Cells[columnName_ContentPreviewStatus].Value = PlaylistContentPreviewStatus.Empty;
									lRetCode = ContentToRow(ref lNewRow, lNewStepId, lMediaType, lDestinationName, lDestinationName_Full, lLocation, lSourceLength, lDuration, lDurationUnit, lIsDispensing, lCache, lReadOnly);
								}
								else
								{
									pRow.Cells[columnName_LanguageContentPreviewStatus].Value = PlaylistContentPreviewStatus.Empty;
									lParentDispensingRotation = false;
									if (shownPlaylistType == PlaylistType.Direct)
									{
										// Language rows in the Direct playlist take on the parent
										// step's dispensing-rotation setting.
										lParentDispensingRotation = (bool)lNewRow.ParentRow.Cells[columnName_DispensingRotation].Value;
									}
									lRetCode = ContentToLanguageRow(ref lNewRow, lNewStepId, lMediaType, lDestinationName, lDestinationName_Full, lLocation, lSourceLength, lDuration, lDurationUnit, lIsDispensing, lCache, lReadOnly, lParentDispensingRotation);
								}
								if (lRetCode == RetCodes.Ok)
								{
									//modify step (common rules)
									if (lNewRow.Band.Index == 0)
									{
										// In Standby or Disabled, switching to a picture sets the
										// duration to fixed and, if it was 0 or -1, to 7. In every
										// other playlist the duration type becomes fixed for any
										// media.
										if (shownPlaylistType == PlaylistType.Standby || shownPlaylistType == PlaylistType.Disabled)
										{
											if (lLanguageMediaType != lMediaType)
											{
												if (lMediaType == MediaType.Picture)
												{
													if ((int)lNewRow.Cells[columnName_DurationValue].Value == 0 || (int)lNewRow.Cells[columnName_DurationValue].Value == -1)
													{
														lNewRow.Cells[columnName_DurationValue].Value = 7;
													}
													lNewRow.Cells[columnName_DurationType].Value = true;
													lNewRow.Cells[columnName_DurationTypeText].Value = LocalizationManager.GetString("Fixed");
												}
											}
										}
										else if (lMediaType == MediaType.Picture)
										{
											lNewRow.Cells[columnName_DurationType].Value = true;
											lNewRow.Cells[columnName_DurationTypeText].Value = LocalizationManager.GetString("Fixed");
										}
										else
										{
											lNewRow.Cells[columnName_DurationType].Value = true;
											lNewRow.Cells[columnName_DurationTypeText].Value = LocalizationManager.GetString("Fixed");
										}
										// Marks both step and content as edited so the change is
										// picked up when the playlist is saved.
										lNewRow.Cells[columnName_StepEdited].Value = true;
										lNewRow.Cells[columnName_ContentEdited].Value = true;
									}
									else
									{
										//only language data are edited, step data are unchanged
										lNewRow.ParentRow.Cells[columnName_StepEdited].Value = true;
										lNewRow.Cells[columnName_LanguageContentEdited].Value = true;
									}
								}
							}
						}
						// After a cancel or an already-shown failure, a row that still has no
						// content is removed, provided CanRemoveRow allows it. This cleans up an
						// empty step created just to receive content.
						if (lRetCode == RetCodes.OperationCancelled || lRetCode == RetCodes.FailButMessageAlreadyShown)
						{
							//clear/remove up/pre-selected settings
							if (pRow.Band.Index == 0)
							{
								if (((MediaType)pRow.Cells[columnName_ContentType].Value) == MediaType.None)
								{
									if (CanRemoveRow(pRow, (PlaylistType)pRow.Cells[columnName_PlaylistType].Value))
									{
										lRetCode = RemoveStep((int)pRow.Cells[columnName_StepId].Value, (int)pRow.Cells[columnName_LanguageId].Value, (PlaylistType)pRow.Cells[columnName_PlaylistType].Value, true, true);
									}
								}
							}
							else
							{
								if ((MediaType)pRow.Cells[columnName_LanguageContentType].Value == MediaType.None)
								{
									if (CanRemoveRow(pRow, (PlaylistType)pRow.Cells[columnName_LanguagePlaylistType].Value))
									{
										lRetCode = RemoveStep((int)pRow.Cells[columnName_LanguageStepId].Value, (int)pRow.Cells[columnName_LanguageLanguageId].Value, (PlaylistType)pRow.ParentRow.Cells[columnName_PlaylistType].Value, true, true);
									}
								}
							}
						}
						// The guard is cleared before the grid is rebuilt and again after the try,
						// so an exception cannot leave it set.
						initializing = false;
						if (lRetCode == RetCodes.Ok)
						{
							if (shownPlaylistType == PlaylistType.Direct)
							{
								// The Direct playlist is shown as a key selection list; every
								// other type is rebuilt from the data set.
								lRetCode = DataSetToKeySelectionList();
							}
							else
							{
								lRetCode = DataSetToPlaylist(shownPlaylistType);
							}
						}
						//init cross reference
						if (lRetCode == RetCodes.Ok)
						{
							// The memory maps are rebuilt from the changed rows, and then the
							// shown playlist is flagged as edited.
							InitMemoryMaps();
						}
						if (lRetCode == RetCodes.Ok)
						{
							//set edit state to current playlist
							SetPlaylistEdited(shownPlaylistType, true, true, true);
						}
					}
				}
				catch (Exception e)
				{
					lRetCode = WriteException(e);
				}
				initializing = false;
				// Reselects the step that was selected before, since the rebuild replaced the grid
				// rows.
				SelectStep(selectedStepId, selectedStepLanguageId);

				try
				{
					//delete original unpacked file if exists and is in playlist folder
					if (lRetCode == RetCodes.Ok && SystemUtil.FileExists(lFullNameSourceToDelete))
					{
						// This runs after the rebuild and only when everything succeeded, so a
						// failed delete is reported but the new content stays in place.
						lRetCode = SystemUtil.DeleteFile(lFullNameSourceToDelete);
					}
				}
				catch (Exception ex)
				{
					lRetCode = WriteException(ex);
				}
			}
			// Any failure not already shown to the user is reported here; the popup's return code
			// becomes the method's result.
			if (lRetCode != RetCodes.Ok && lRetCode != RetCodes.OperationCancelled && lRetCode != RetCodes.FailButMessageAlreadyShown)
			{
				lErrorList = new List<string>();
				lErrorList.Add(LocalizationManager.GetString("MMISaveProblems") + "." + Environment.NewLine);
				lErrorList.Add(DefaultString_Problem + ": " + RetCodesToString(lRetCode));
				lErrorList.Add(DefaultString_Solution + ": " + RetCodesToSolution(lRetCode) + Environment.NewLine);
				if (lRetCode == RetCodes.FileTooLarge)
				{
					lErrorList.Add(LocalizationManager.GetString("NewContentSize") + " " + lSourceLength + " Bytes > " + LocalizationManager.GetString("FreeMemorySize") + " " + (GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFreeSizeFlash(GigaTouchGlobal.CurrentPackage.SDCardSize) + lSourceSize).ToString() + " Bytes");
				}
				lRetCode = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this.ParentForm, LocalizationManager.GetString("cmdName_PlaylistStep_Change"), lErrorList, true);
			}
			return lRetCode;
		}

		/// <summary>
		/// Only marks the row and playlist as edited; the new duration value is already in the cell
		/// and is only logged here.
		/// </summary>
		private RetCodes ChangeDuration(UltraGridRow pRow)
		{
			RetCodes lRetCode = RetCodes.Ok;
			if (!initializing)
			{
				initializing = true;
				try
				{
					WriteLog("[Change duration] step " + ((int)pRow.Cells[columnName_StepId].Value).ToString() + ": " + ((int)pRow.Cells[columnName_DurationValue].Value).ToString());
					if (pRow != null)
					{
						pRow.Cells[columnName_StepEdited].Value = true;
					}
					if (lRetCode == RetCodes.Ok)
					{
						//set edit state to current playlist
						SetPlaylistEdited(shownPlaylistType, true, true, false);
					}
				}
				catch (Exception e)
				{
					lRetCode = WriteException(e);
				}
				initializing = false;
			}
			return lRetCode;
		}

		/// <summary>
		/// Reformats the row so it reflects the new fixed or content-limited duration type; it does
		/// not mark the step edited.
		/// </summary>
		private RetCodes ChangeDurationType(UltraGridRow pRow)
		{
			RetCodes lRetCode = RetCodes.Ok;
			if (!initializing)
			{
				initializing = true;
				try
				{
					WriteLog("[Change duration type] step " + ((int)pRow.Cells[columnName_StepId].Value).ToString() + ": " + ((bool)pRow.Cells[columnName_DurationType].Value ? "Fixed" : "Content/Limited"));
					lRetCode = FormatRow(pRow);
				}
				catch (Exception e)
				{
					lRetCode = WriteException(e);
				}
				initializing = false;
			}
			return lRetCode;
		}

		private RetCodes ChangeSound(UltraGridRow pRow)
		{
			RetCodes lRetCode = RetCodes.Ok;
			if (!initializing)
			{
				initializing = true;
				try
				{
					WriteLog("[Change duration type] step " + ((int)pRow.Cells[columnName_StepId].Value).ToString() + ": " + ((bool)pRow.Cells[columnName_Sound].Value ? "Enabled" : "Disabled"));
					if (pRow != null)
					{
						// Sound on sets the animation element volume to 100 and sound off sets it
						// to 0, and the step is flagged as edited.
						animationElement.Volume = ((bool)pRow.Cells[columnName_Sound].Value ? 100 : 0);
						pRow.Cells[columnName_StepEdited].Value = true;
						if (lRetCode == RetCodes.Ok)
						{
							//set edit state to current playlist
							SetPlaylistEdited(shownPlaylistType, true, true, false);
						}
					}
				}
				catch (Exception e)
				{
					lRetCode = WriteException(e);
				}
				initializing = false;
			}
			return lRetCode;
		}

		/// <summary>
		/// Dispensing-direct and dispensing-rotation exclude each other: setting one column to
		/// pStateSet sets the other to its opposite. Unlike the other methods, it does not stop
		/// when initializing is already set.
		/// </summary>
		private RetCodes ChangeConnection(UltraGridRow pRow, string pColumnName, bool pStateSet)
		{
			RetCodes lRetCode = RetCodes.Ok;
			PlaylistContentPreviewStatus lContentPreviewStatus = PlaylistContentPreviewStatus.Empty;
			if (!initializing)
			{
				initializing = true;
			}
			try
			{
				if (pRow != null)
				{
					WriteLog("[Change connection] step " + ((int)pRow.Cells[columnName_StepId].Value).ToString() + ": " + pColumnName + " = " + pStateSet.ToString());
					lRetCode = ClosePreview();
					if (lRetCode == RetCodes.Ok)
					{
						pRow.Cells[columnName_StepEdited].Value = true;
						if (pColumnName == columnName_DispensingDirect)
						{
							pRow.Cells[columnName_DispensingRotation].Value = !pStateSet;
						}
						else
						{
							pRow.Cells[columnName_DispensingDirect].Value = !pStateSet;
						}
						// A row that already has content has its preview status reset to
						// Available, so the preview is rebuilt for the new connection.
						lContentPreviewStatus = (PlaylistContentPreviewStatus)pRow.Cells[columnName_ContentPreviewStatus].Value;
						if (lContentPreviewStatus != PlaylistContentPreviewStatus.Empty)
						{
							lContentPreviewStatus = PlaylistContentPreviewStatus.Available;
							pRow.Cells[columnName_ContentPreviewStatus].Value = lContentPreviewStatus;
						}
						FormatRow(pRow);
						if (pRow.ChildBands != null)
						{
							for (int j = 0; j < pRow.ChildBands.Count; j++)
							{
								for (int i = 0; i < pRow.ChildBands[j].Rows.Count; i++)
								{
									// Language rows are reformatted with the parent's rotation
									// flag, which they depend on.
									FormatLanguageRow(pRow.ChildBands[j].Rows[i], (bool)pRow.Cells[columnName_DispensingRotation].Value);
								}
							}
						}
					}
					if (lRetCode == RetCodes.Ok)
					{
						//set edit state to current playlist
						SetPlaylistEdited(shownPlaylistType, true, true, false);
					}
					initializing = false;
					if (lRetCode == RetCodes.Ok)
					{
						// Connections are shown in the key selection list, so that list is rebuilt
						// after the change.
						lRetCode = DataSetToKeySelectionList();
					}
				}
			}
			catch (Exception e)
			{
				lRetCode = WriteException(e);
			}
			initializing = false;
			// lContentPreviewStatus starts Empty, so a row without content, and any path that
			// never read the cell, goes on to ChangeContent. Otherwise the previous selection is
			// restored.
			if (lContentPreviewStatus == PlaylistContentPreviewStatus.Empty)
			{
				ChangeContent(pRow);
			}
			else
			{
				SelectStep(selectedStepId, selectedStepLanguageId);
			}
			return lRetCode;
		}
	}
}
