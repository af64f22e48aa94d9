/*
 * Implements three playlist-editing commands on the editorPlaylists grid: moving a step's content
 * up or down, removing one step, and clearing a whole playlist. Each command edits either the
 * grid's bound DataSet or the package playlist model, rebinds the grid, then writes the result
 * back through DataSetToKeySelectionList for the Direct type or DataSetToPlaylist for the others,
 * and marks the playlist as edited. The shared initializing field acts as a guard: MoveContent and
 * ClearPlaylist do nothing while it is set. ClearPlaylist drives RemoveStep once per removable row
 * with the question and the save skipped, then saves once at the end. Any failure other than a
 * cancel ends in a localized popup giving the problem and its solution.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;

using GigaTouch.Localization;
using GigaTouch.ReviewPanel;

namespace GigaTouch.Editors
{
	public partial class editorPlaylists : editorGeneric
	{
		#region Sposta step

		/// <summary>
		/// Swaps content between the selected grid row and the row just above it (pMoveUp) or just
		/// below it. Top-level steps also swap sound, duration and dispensing settings wherever the
		/// receiving row does not lock them, while language rows swap only their content. pStepId
		/// is used only in the log; the rows come from SelectedRow. The return code is the final
		/// result, or the popup's result once an error popup has been shown.
		/// </summary>
		public GigaTouchGlobal.RetCodes MoveContent(int pStepId, bool pMoveUp)
		{
			var lRetCode = GigaTouchGlobal.RetCodes.Ok;
			List<string> lMessage = null;
			DataRow lStepRow = null;
			int lContentId = -1;
			GigaTouchGlobal.MediaType lContentType = GigaTouchGlobal.MediaType.None;
			string lContentFileName = "";
			string lContentText = "";
			GigaTouchGlobal.MediaLocation lContentLocation = GigaTouchGlobal.MediaLocation.Repository;
			long lContentTextColor = 0;
			decimal lContentTextSize = 0;
			string lContentTextFont = "B";
			bool lContentTextBold = false;
			bool lContentTextItalic = false;
			bool lContentTextUnderlined = false;
			// Attributes read from the selected step; the n-prefixed locals below hold the same
			// values for the neighbouring row.
			bool dispensingRotation = false,
                sound = false, 
                durationType = false, 
                soundLocked = false, 
                durationLocked = false, 
                contentLocked = false, 
                languageStepsLocked = false, 
                connectionLocked = false;
			int durationValue = 0;
			string durationTypeText = "", 
                durationUm = "";
			int ndurationValue = 0;
			bool ndurationType = false, 
                ndispensingRotation = false;
			string newDurationTypeText = "", 
                newDurationUm = "";
			int nstepId = -1;
			bool nsound = false;
			bool nsoundLocked = false, 
                ndurationLocked = false, 
                ncontentLocked = false, 
                nlanguageStepsLocked = false, 
                nconnectionLocked = false;
			int nContentId = -1;
			GigaTouchGlobal.MediaType nContentType = GigaTouchGlobal.MediaType.None;
			string nContentFileName = "";
			string nContentText = "";
			GigaTouchGlobal.MediaLocation nContentLocation = GigaTouchGlobal.MediaLocation.Repository;
			long nContentTextColor = 0;
			decimal nContentTextSize = 0;
			string nContentTextFont = "B";
			bool nContentTextBold = false;
			bool nContentTextItalic = false;
			bool nContentTextUnderlined = false;
			DataRow nstepRow = null;
			DataRow nlanguageStepRow = null;
			UltraGridRow newRow = null;
			// True when the selected row lies in a child band, meaning a language row rather than
			// a top-level step.
			bool isLanguage = false;
			// Receives the neighbour's language id, which is used to reselect the moved language
			// row at the end.
			int minLanguageId = -1;
			// Parent step row of a selected language row; step-level values and the StepEdited
			// flag live there.
			DataRow lreferenceStepRow = null;
			DataSet lds = null;
			DataTable ldt = null;
			DataTable ldtr = null;
			int i = 0;
			// Reentrancy guard: while another command holds initializing, nothing is changed and
			// Ok is returned.
			if (!initializing)
			{
				initializing = true;
				try
				{
					if (Program.UserConfig.SuperLog_UserActionsDetails)
					{
						GigaTouchGlobal.WriteLog("[Move step] " + pStepId.ToString() + " " + (pMoveUp ? "UP" : "DOWN"));
					}
					// An open preview is closed first; if closing fails, nothing is moved and the
					// error is reported by the popup at the end.
					lRetCode = ClosePreview();
					if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						// The grid's bound DataSet is edited in place, so the rows found below are
						// the live rows behind the grid.
						lds = (DataSet)GetGrid(shownPlaylistType).DataSource;
						if (SelectedRow != null)
						{
							GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString(pMoveUp ? "cmdName_PlaylistStep_MoveUp" : "cmdName_PlaylistStep_MoveDown"), LocalizationManager.GetString("MovingContent") + "..", false);
							// Band 0 holds top-level steps; those rows are matched in the Steps
							// table by step id alone.
							if (SelectedRow.Band.Index == 0)
							{
								isLanguage = false;
								for (i = 0; i < lds.Tables["Steps"].Rows.Count; i++)
								{
									if ((int)(lds.Tables["Steps"].Rows[i]["columnName_StepId"]) == (int)(SelectedRow.Cells["columnName_StepId"].Value))
									{
										lStepRow = lds.Tables["Steps"].Rows[i];
										break;
									}
								}
							}
							else
							{
								// Language rows are matched on the pair of step id and language
								// id, because one step can have a row for each language.
								isLanguage = true;
								for (i = 0; i < lds.Tables["LanguageSteps"].Rows.Count; i++)
								{
									if ((int)(lds.Tables["LanguageSteps"].Rows[i]["columnName_LanguageStepId"]) == (int)(SelectedRow.Cells["columnName_LanguageStepId"].Value) && (int)(lds.Tables["LanguageSteps"].Rows[i]["columnName_LanguageLanguageId"]) == (int)(SelectedRow.Cells["columnName_LanguageLanguageId"].Value))
									{
										lStepRow = lds.Tables["LanguageSteps"].Rows[i];
										break;
									}
								}
								for (i = 0; i < lds.Tables["Steps"].Rows.Count; i++)
								{
									if ((int)(lds.Tables["Steps"].Rows[i]["columnName_StepId"]) == (int)(SelectedRow.ParentRow.Cells["columnName_StepId"].Value))
									{
										lreferenceStepRow = lds.Tables["Steps"].Rows[i];
										break;
									}
								}
							}
							if (lStepRow != null)
							{
								if (!isLanguage)
								{
									// The neighbour is taken by visible index plus or minus one
									// within the same collection. For language rows that
									// collection is the parent's first child band, so a language
									// row only trades places with other languages of the same
									// step.
									newRow = GetGrid(shownPlaylistType).Rows[SelectedRow.Index + (pMoveUp ? -1 : 1)];
								}
								else
								{
									newRow = SelectedRow.ParentRow.ChildBands[0].Rows[SelectedRow.Index + (pMoveUp ? -1 : 1)];
								}
								if (newRow != null)
								{
									if (!isLanguage)
									{
										for (i = 0; i < lds.Tables["Steps"].Rows.Count; i++)
										{
											if ((int)(lds.Tables["Steps"].Rows[i]["columnName_StepId"]) == (int)(newRow.Cells["columnName_StepId"].Value))
											{
												nstepRow = lds.Tables["Steps"].Rows[i];
												break;
											}
										}
									}
									else
									{
										for (i = 0; i < lds.Tables["LanguageSteps"].Rows.Count; i++)
										{
											if ((int)(lds.Tables["LanguageSteps"].Rows[i]["columnName_LanguageStepId"]) == (int)(newRow.Cells["columnName_LanguageStepId"].Value) && (int)(lds.Tables["LanguageSteps"].Rows[i]["columnName_LanguageLanguageId"]) == (int)(newRow.Cells["columnName_LanguageLanguageId"].Value))
											{
												nstepRow = lds.Tables["LanguageSteps"].Rows[i];
												break;
											}
										}
										for (i = 0; i < lds.Tables["Steps"].Rows.Count; i++)
										{
											if ((int)(lds.Tables["Steps"].Rows[i]["columnName_StepId"]) == (int)(newRow.ParentRow.Cells["columnName_StepId"].Value))
											{
												nlanguageStepRow = lds.Tables["Steps"].Rows[i];
												break;
											}
										}
									}
								}
								// nstepId is the neighbour's step id; it drives the language-row
								// renumbering and the reselection at the end, which runs only when
								// it stays at or above 0.
								if (nstepRow != null)
								{
									if (!isLanguage)
									{
										nstepId = (int)(nstepRow["columnName_StepId"]);
									}
									else
									{
										nstepId = (int)(nstepRow["columnName_LanguageStepId"]);
									}
									if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
									{
										// DispensingRotation and ConnectionLocked are read only
										// for Direct playlists; for other types they keep their
										// false defaults.
										if (!isLanguage)
										{
											if (shownPlaylistType == PlaylistType.Direct)
											{
												dispensingRotation = (bool)(lStepRow["columnName_DispensingRotation"]);
											}
											sound = (bool)(lStepRow["columnName_Sound"]);
											durationValue = (int)(lStepRow["columnName_DurationValue"]);
											durationType = (bool)(lStepRow["columnName_DurationType"]);
											durationTypeText = (string)(lStepRow["columnName_DurationTypeText"]);
											durationUm = (string)(lStepRow["columnName_DurationUm"]);
											_ = (bool)(lStepRow["columnName_NumberLocked"]);
											soundLocked = (bool)(lStepRow["columnName_SoundLocked"]);
											durationLocked = (bool)(lStepRow["columnName_DurationLocked"]);
											_ = (bool)(lStepRow["columnName_ContentIdLocked"]);
											_ = (bool)(lStepRow["columnName_ContentTypeLocked"]);
											contentLocked = (bool)(lStepRow["columnName_ContentLocked"]);
											if (shownPlaylistType == PlaylistType.Direct)
											{
												connectionLocked = (bool)(lStepRow["columnName_ConnectionLocked"]);
											}
											languageStepsLocked = (bool)(lStepRow["columnName_LanguageStepsLocked"]);
											// RowToContent unpacks a row's content fields into the
											// locals; a non-Ok result stops every later step of
											// the swap.
											lRetCode = RowToContent(lStepRow, out lContentId, out lContentType, out lContentFileName, out lContentText, out lContentLocation, out lContentTextColor, out lContentTextSize, out lContentTextFont, out lContentTextBold, out lContentTextItalic, out lContentTextUnderlined);
										}
										else
										{
											// For a language row the duration and sound values
											// come from the parent step, but its content and
											// content lock come from the language row itself.
											if (shownPlaylistType == PlaylistType.Direct)
											{
												dispensingRotation = (bool)(lreferenceStepRow["columnName_DispensingRotation"]);
											}
											sound = (bool)(lreferenceStepRow["columnName_Sound"]);
											durationValue = (int)(lreferenceStepRow["columnName_DurationValue"]);
											durationType = (bool)(lreferenceStepRow["columnName_DurationType"]);
											durationTypeText = (string)(lreferenceStepRow["columnName_DurationTypeText"]);
											durationUm = (string)(lreferenceStepRow["columnName_DurationUm"]);
											_ = (int)(lStepRow["columnName_LanguageLanguageId"]);
											_ = (bool)(lStepRow["columnName_LanguageContentIdLocked"]);
											contentLocked = (bool)(lStepRow["columnName_LanguageContentLocked"]);
											lRetCode = RowToContent(lStepRow, out lContentId, out lContentType, out lContentFileName, out lContentText, out lContentLocation, out lContentTextColor, out lContentTextSize, out lContentTextFont, out lContentTextBold, out lContentTextItalic, out lContentTextUnderlined);
										}
									}
									if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
									{
										if (!isLanguage)
										{
											if (shownPlaylistType == PlaylistType.Direct)
											{
												ndispensingRotation = (bool)(nstepRow["columnName_DispensingRotation"]);
											}
											nsound = (bool)(nstepRow["columnName_Sound"]);
											ndurationValue = (int)(nstepRow["columnName_DurationValue"]);
											ndurationType = (bool)(nstepRow["columnName_DurationType"]);
											newDurationTypeText = (string)(nstepRow["columnName_DurationTypeText"]);
											newDurationUm = (string)(nstepRow["columnName_DurationUm"]);
											_ = (bool)(nstepRow["columnName_NumberLocked"]);
											nsoundLocked = (bool)(nstepRow["columnName_SoundLocked"]);
											ndurationLocked = (bool)(nstepRow["columnName_DurationLocked"]);
											_ = (bool)(nstepRow["columnName_ContentIdLocked"]);
											_ = (bool)(nstepRow["columnName_ContentTypeLocked"]);
											ncontentLocked = (bool)(nstepRow["columnName_ContentLocked"]);
											nlanguageStepsLocked = (bool)(nstepRow["columnName_LanguageStepsLocked"]);
											if (shownPlaylistType == PlaylistType.Direct)
											{
												nconnectionLocked = (bool)(nstepRow["columnName_ConnectionLocked"]);
											}
											lRetCode = RowToContent(nstepRow, out nContentId, out nContentType, out nContentFileName, out nContentText, out nContentLocation, out nContentTextColor, out nContentTextSize, out nContentTextFont, out nContentTextBold, out nContentTextItalic, out nContentTextUnderlined);
										}
										else
										{
											if (shownPlaylistType == PlaylistType.Direct)
											{
												ndispensingRotation = (bool)(nlanguageStepRow["columnName_DispensingRotation"]);
											}
											nsound = (bool)(nlanguageStepRow["columnName_Sound"]);
											ndurationValue = (int)(nlanguageStepRow["columnName_DurationValue"]);
											ndurationType = (bool)(nlanguageStepRow["columnName_DurationType"]);
											newDurationTypeText = (string)(nlanguageStepRow["columnName_DurationTypeText"]);
											newDurationUm = (string)(nlanguageStepRow["columnName_DurationUm"]);
											minLanguageId = (int)(nstepRow["columnName_LanguageLanguageId"]);
											_ = (bool)(nstepRow["columnName_LanguageContentIdLocked"]);
											ncontentLocked = (bool)(nstepRow["columnName_LanguageContentLocked"]);
											lRetCode = RowToContent(nstepRow, out nContentId, out nContentType, out nContentFileName, out nContentText, out nContentLocation, out nContentTextColor, out nContentTextSize, out nContentTextFont, out nContentTextBold, out nContentTextItalic, out nContentTextUnderlined);
										}
									}
									if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
									{
										if (!isLanguage)
										{
											// Both edited flags are set even when every field on
											// the row is locked.
											lStepRow["columnName_ContentEdited"] = true;
											lStepRow["columnName_StepEdited"] = true;
											// Each row applies its own lock only to what it
											// receives. If the selected row locks sound=true and
											// the unlocked neighbour has false, the neighbour
											// becomes true and the selected row keeps true, so
											// both end up true.
											if (!soundLocked)
											{
												lStepRow["columnName_Sound"] = nsound;
											}
											if (!durationLocked)
											{
												lStepRow["columnName_DurationValue"] = ndurationValue;
												lStepRow["columnName_DurationType"] = ndurationType;
												lStepRow["columnName_DurationTypeText"] = newDurationTypeText;
												lStepRow["columnName_DurationUm"] = newDurationUm;
											}
											// DispensingDirect is always written as the opposite
											// of DispensingRotation, so exactly one of the two is
											// set on the row.
											if (!connectionLocked && shownPlaylistType == PlaylistType.Direct)
                                            {
                                                lStepRow["columnName_DispensingRotation"] = ndispensingRotation;
                                                lStepRow["columnName_DispensingDirect"] = !ndispensingRotation;
                                            }
											// ContentToRow keeps the row's own content id
											// (lContentId) but takes the neighbour's type, file
											// name, text, location and text format. The ids
											// therefore stay with the row positions while the
											// media details move between them.
											if (!contentLocked)
											{
												lRetCode = ContentToRow(ref lStepRow, lContentId, nContentType, nContentFileName, nContentText, nContentLocation, nContentTextColor, nContentTextSize, nContentTextFont, nContentTextBold, nContentTextItalic, nContentTextUnderlined);
											}
										}
										else
										{
											// Language rows flag their own content as edited and
											// also flag the parent step row, since a change to a
											// language changes the step.
											lStepRow["columnName_LanguageContentEdited"] = true;
											lreferenceStepRow["columnName_StepEdited"] = true;
											if (!contentLocked)
											{
												lRetCode = ContentToLanguageRow(ref lStepRow, lContentId, nContentType, nContentFileName, nContentText, nContentLocation, nContentTextColor, nContentTextSize, nContentTextFont, nContentTextBold, nContentTextItalic, nContentTextUnderlined);
											}
										}
									}
									// Mirror of the block above: the neighbour receives the
									// selected row's values, again subject only to the neighbour's
									// own locks.
									if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
									{
										if (!isLanguage)
										{
											nstepRow["columnName_ContentEdited"] = true;
											nstepRow["columnName_StepEdited"] = true;
											if (!nsoundLocked)
											{
												nstepRow["columnName_Sound"] = sound;
											}
											if (!ndurationLocked)
											{
												nstepRow["columnName_DurationValue"] = durationValue;
												nstepRow["columnName_DurationType"] = durationType;
												nstepRow["columnName_DurationTypeText"] = durationTypeText;
												nstepRow["columnName_DurationUm"] = durationUm;
											}
											if (!nconnectionLocked && shownPlaylistType == PlaylistType.Direct)
                                            {
                                                nstepRow["columnName_DispensingRotation"] = dispensingRotation;
                                                nstepRow["columnName_DispensingDirect"] = !dispensingRotation;
                                            }
											if (!ncontentLocked)
											{
												lRetCode = ContentToRow(ref nstepRow, nContentId, lContentType, lContentFileName, lContentText, lContentLocation, lContentTextColor, lContentTextSize, lContentTextFont, lContentTextBold, lContentTextItalic, lContentTextUnderlined);
											}
										}
										else
										{
											nstepRow["columnName_LanguageContentEdited"] = true;
											nlanguageStepRow["columnName_StepEdited"] = true;
											if (!ncontentLocked)
											{
												lRetCode = ContentToLanguageRow(ref nstepRow, nContentId, lContentType, lContentFileName, lContentText, lContentLocation, lContentTextColor, lContentTextSize, lContentTextFont, lContentTextBold, lContentTextItalic, lContentTextUnderlined);
											}
										}
									}
									// For a top-level move where neither row locks its language
									// steps, the language rows follow their content. The tables
									// are copied, the child rows of the two steps exchange step
									// ids, and a new DataSet replaces the bound one.
									if (!languageStepsLocked && !nlanguageStepsLocked && !isLanguage && !isLanguage)
									{
										// The old relations are dropped before the tables are
										// copied; the new DataSet gets its own StepIdRelation
										// further down.
										lds.Relations.Clear();
										ldt = lds.Tables["Steps"].Copy();
										ldtr = lds.Tables["LanguageSteps"].Copy();
										for (i = 0; i < ldt.Rows.Count; i++)
										{
											// The selected step is identified here by the
											// selectedStepId field; the matching copied rows take
											// the already-swapped values of the live rows.
											if ((int)(ldt.Rows[i]["columnName_StepId"]) == selectedStepId)
											{
												ldt.Rows[i].ItemArray = lStepRow.ItemArray;
											}
											else if ((int)(ldt.Rows[i]["columnName_StepId"]) == nstepId)
											{
												ldt.Rows[i].ItemArray = nstepRow.ItemArray;
											}
										}
										for (i = 0; i < ldtr.Rows.Count; i++)
										{
											// Three passes with 99999 as a parking id. With
											// selected step 3 and neighbour 4, children of 4
											// become 99999, then children of 3 become 4, then
											// 99999 becomes 3. Renaming directly would send the
											// new children of 4 back to 3, which the parking id
											// avoids.
											if ((int)(ldtr.Rows[i]["columnName_LanguageStepId"]) == nstepId)
											{
												ldtr.Rows[i]["columnName_LanguageStepId"] = 99999;
											}
										}
										for (i = 0; i < ldtr.Rows.Count; i++)
										{
											if ((int)(ldtr.Rows[i]["columnName_LanguageStepId"]) == selectedStepId)
											{
												ldtr.Rows[i]["columnName_LanguageStepId"] = nstepId;
												// Language content ids are derived from position:
												// PlaylistMinId + stepId - 1 + languageId *
												// PlaylistLanguageStepContentOffset. For step 4 and
												// language 2 that gives PlaylistMinId + 3 + 2 *
												// PlaylistLanguageStepContentOffset, so the id
												// changes whenever the step id does.
												ldtr.Rows[i]["columnName_LanguageContentId"] = PlaylistMinId + nstepId - 1 + (int)(ldtr.Rows[i]["columnName_LanguageLanguageId"]) * PlaylistLanguageStepContentOffset;
											}
										}
										for (i = 0; i < ldtr.Rows.Count; i++)
										{
											if ((int)(ldtr.Rows[i]["columnName_LanguageStepId"]) == 99999)
											{
												ldtr.Rows[i]["columnName_LanguageStepId"] = selectedStepId;
												ldtr.Rows[i]["columnName_LanguageContentId"] = PlaylistMinId + selectedStepId - 1 + (int)(ldtr.Rows[i]["columnName_LanguageLanguageId"]) * PlaylistLanguageStepContentOffset;
											}
										}
										// The rebuilt set holds only the two copied tables, linked
										// from each step id to the language rows that carry it.
										lds = new DataSet("Playlist");
										lds.Tables.Add(ldt);
										lds.Tables.Add(ldtr);
										lds.Relations.Add(new DataRelation("StepIdRelation", ldt.Columns["columnName_StepId"], ldtr.Columns["columnName_LanguageStepId"]));
									}
									if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
									{
										// The grid is rebound whether or not the DataSet was
										// replaced, and FormatGrid then reapplies its layout to
										// the new binding.
										GetGrid(shownPlaylistType).DataSource = lds;
										GetGrid(shownPlaylistType).DataBind();
									}
									if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
									{
										lRetCode = FormatGrid(shownPlaylistType);
									}
									if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
									{
										// The media swap in the package uses the content ids and
										// types read before the rows were rewritten.
										lRetCode = GigaTouchGlobal.CurrentPackage.MMI.SwapPlaylistContentMedia(shownPlaylistType, PlaylistStandardGroup, lContentId, lContentType, nContentId, nContentType);
									}
								}
							}
							else
							{
								lRetCode = GigaTouchGlobal.RetCodes.NoRowSelected;
							}
						}
						else
						{
							lRetCode = GigaTouchGlobal.RetCodes.NoRowSelected;
						}
					}
					// The guard is released before the write-back; it is cleared again after the
					// catch so that an exception does not leave it set.
					initializing = false;
					if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						// Direct playlists are stored as a key selection list, while the other
						// types go back into their playlist.
						if (shownPlaylistType == PlaylistType.Direct)
						{
							lRetCode = DataSetToKeySelectionList();
						}
						else
						{
							lRetCode = DataSetToPlaylist(shownPlaylistType);
						}
					}
					if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						SetPlaylistEdited(shownPlaylistType, true, true, false);
					}
				}
				catch (Exception ex)
				{
					lRetCode = GigaTouchGlobal.WriteException(ex);
				}
				initializing = false;
				// The selection follows the moved content to the neighbour's position; a moved
				// language row is reselected with the neighbour's language id.
				if (lRetCode == GigaTouchGlobal.RetCodes.Ok && nstepId >= 0)
				{
					if (!isLanguage)
					{
						lRetCode = SelectStep(nstepId, -1);
					}
					else
					{
						lRetCode = SelectStep(nstepId, minLanguageId);
					}
				}
			}
			// Reached on every path, including the one where the guard skipped all the work.
			GigaTouchGlobal.EndWaiting();
			// Ok and OperationCancelled stay silent; any other code shows the problem and its
			// solution, and the popup's result replaces the code.
			switch (lRetCode)
			{
				case GigaTouchGlobal.RetCodes.Ok:
					break;
				case GigaTouchGlobal.RetCodes.OperationCancelled:
					break;
				default:
					lMessage = new List<string>();
					lMessage.Add(LocalizationManager.GetString("MMISaveProblems") + "." + Environment.NewLine);
					lMessage.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRetCode));
					lMessage.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRetCode) + Environment.NewLine);
					lRetCode = GTGlobal.PopupManager.ShowMessagePopup(ParentForm, LocalizationManager.GetString(pMoveUp ? "cmdName_PlaylistStep_MoveUp" : "cmdName_PlaylistStep_MoveDown"), lMessage, true);
					break;
			}
			return lRetCode;
		}

		#endregion

        #region Clear Playlist

        /// <summary>
        /// Clears the playlist type currently shown in the editor.
        /// </summary>
        public GigaTouchGlobal.RetCodes ClearPlaylist()
        {
            return ClearPlaylist(shownPlaylistType); 
        }
        
        /// <summary>
        /// Removes every removable step of a non-Direct playlist after a Yes/No question; for
        /// Direct nothing is changed and Ok is returned. Rows that CanRemoveRow accepts go through
        /// RemoveStep with the question and the save skipped. For a kept row whose language steps
        /// are not locked, each removable language row is removed the same way. If anything was
        /// removed, one write-back, a memory-map reset and the edited flag follow.
        /// </summary>
        public GigaTouchGlobal.RetCodes ClearPlaylist(PlaylistType pPlaylistType)
        {
            var lRetCode = GigaTouchGlobal.RetCodes.Ok;
            DialogResult lDialogResult = DialogResult.None;
            List<string> lMessage = null;
            UltraGrid lGrid = null;
            bool lIsClear = false;
            if (!initializing)
            {
                initializing = true;
                try
                {
                    if (pPlaylistType != PlaylistType.Direct)
                    {
                        GigaTouchGlobal.WriteLog("[Clear playlist]");
                        // If the popup itself returns a failure, lGrid stays null and nothing is
                        // removed.
                        lRetCode = GTGlobal.PopupManager.ShowQuestionPopup(ParentForm, LocalizationManager.GetString("AskClearPlaylist") + "?", GigaTouchGlobal.PopupButtons.Yes | GigaTouchGlobal.PopupButtons.No, out lDialogResult);
                        if (lDialogResult == DialogResult.No)
                        {
                            lRetCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                        }
                        if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            lRetCode = ClosePreview();
                        }
                        if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            lGrid = GetGrid(pPlaylistType);
                        }
                        if (lGrid != null)
                        {
                            // cleaning stays set for the whole run and is cleared at the very end
                            // of the method on every path.
                            cleaning = true;
                            // RemoveStep rebinds the grid from the playlist model, so after a
                            // removal the next row moves into index i; the decrement below makes
                            // the loop examine that index again. For example, removing row 2 of 5
                            // leaves 4 rows, and the old row 3 is checked next at index 2.
                            for (var i = 0; i < ((UltraGridBase)lGrid).Rows.Count; i++)
                            {
                                if (CanRemoveRow(((UltraGridBase)lGrid).Rows[i], pPlaylistType))
                                {
                                    lIsClear = true;
                                    // RemoveStep reads the file name, location and content count
                                    // of the selected step, so the row is selected first, with
                                    // initializing dropped around SelectStep, which does nothing
                                    // while it is set.
                                    selectedStepId = (int)(((UltraGridBase)lGrid).Rows[i].Cells[columnName_StepId].Value);
                                    selectedStepLanguageId = (int)(((UltraGridBase)lGrid).Rows[i].Cells[columnName_LanguageId].Value);
                                    initializing = false;
                                    SelectStep(selectedStepId, selectedStepLanguageId);
                                    initializing = true;
                                    lRetCode = RemoveStep((int)(((UltraGridBase)lGrid).Rows[i].Cells[columnName_StepId].Value), (int)(((UltraGridBase)lGrid).Rows[i].Cells[columnName_LanguageId].Value), pPlaylistType, true, true);
                                    if (lRetCode != GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        i = i - 1;
                                    }
                                }
                                else if (!(bool)(((UltraGridBase)lGrid).Rows[i].Cells[columnName_LanguageStepsLocked].Value) && ((UltraGridBase)lGrid).Rows[i].ChildBands != null)
                                {
                                    for (var j = 0; j < ((UltraGridBase)lGrid).Rows[i].ChildBands.Count; j++)
                                    {
                                        for (var k = 0; k < ((UltraGridBase)lGrid).Rows[i].ChildBands[j].Rows.Count; k++)
                                        {
                                            if (CanRemoveRow(((UltraGridBase)lGrid).Rows[i].ChildBands[j].Rows[k], pPlaylistType))
                                            {
                                                lIsClear = true;
                                                selectedStepId = (int)(((UltraGridBase)lGrid).Rows[i].ChildBands[j].Rows[k].Cells[columnName_LanguageStepId].Value);
                                                selectedStepLanguageId = (int)(((UltraGridBase)lGrid).Rows[i].ChildBands[j].Rows[k].Cells[columnName_LanguageLanguageId].Value);
                                                initializing = false;
                                                SelectStep(selectedStepId, selectedStepLanguageId);
                                                initializing = true;
                                                lRetCode = RemoveStep((int)(((UltraGridBase)lGrid).Rows[i].ChildBands[j].Rows[k].Cells[columnName_LanguageStepId].Value), (int)(((UltraGridBase)lGrid).Rows[i].ChildBands[j].Rows[k].Cells[columnName_LanguageLanguageId].Value), pPlaylistType, true, true);
                                                // A failure here breaks out of only the language-row
                                                // loop of the current step.
                                                if (lRetCode != GigaTouchGlobal.RetCodes.Ok)
                                                {
                                                    break;
                                                }
                                                else
                                                {
                                                    // Same re-check as for top-level rows: the removed
                                                    // child's successor now sits at index k.
                                                    k = k - 1;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // The guard is dropped before the write-back, which uses
                            // shownPlaylistType rather than pPlaylistType.
                            initializing = false;
                            if (lIsClear)
                            {
                                if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    if (shownPlaylistType == PlaylistType.Direct)
                                    {
                                        lRetCode = DataSetToKeySelectionList();
                                    }
                                    else
                                    {
                                        lRetCode = DataSetToPlaylist(shownPlaylistType);
                                    }
                                }
                                if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // InitMemoryMaps runs only after a successful write-back.
                                    InitMemoryMaps();
                                }
                                if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    SetPlaylistEdited(shownPlaylistType, true, true, true);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    lRetCode = GigaTouchGlobal.WriteException(ex);
                }
                initializing = false;
                // Reselects the last row picked inside the loop, or the earlier selection if
                // nothing was removed; this also runs after an exception.
                SelectStep(selectedStepId, selectedStepLanguageId);
            }
            switch (lRetCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                default:
                    lMessage = new List<string>();
                    lMessage.Add(LocalizationManager.GetString("MMISaveProblems") + "." + Environment.NewLine);
                    lMessage.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRetCode));
                    lMessage.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRetCode) + Environment.NewLine);
                    lRetCode = GTGlobal.PopupManager.ShowMessagePopup(ParentForm, LocalizationManager.GetString("cmdName_Playlist_Clear"), lMessage, true);
                    break;
            }
            // Cleared after the popup, including when the guard skipped the work.
            cleaning = false;
            return lRetCode;
        }

        #endregion

        #region RemoveStep

        /// <summary>
        /// Removes a step from the playlist type currently shown, asking first and saving
        /// afterwards.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveStep(int pStepId, int pLanguageId)
        {
            return RemoveStep(pStepId, pLanguageId, shownPlaylistType, false, false);
        }

        /// <summary>
        /// Same as above for a given playlist type.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveStep(int pStepId, int pLanguageId, PlaylistType pPlaylistType)
        {
            return RemoveStep(pStepId, pLanguageId, pPlaylistType, false, false);
        }

        /// <summary>
        /// Removes one step or language row together with its media entry and its review-package
        /// files, and deletes its file from disk now or on save. The grid is then rebuilt from the
        /// playlist model. File name, location, type and content count come from the current
        /// selection rather than from pStepId, so the row should be selected first. pSkipQuestion
        /// skips the confirmation; pSkipSave skips the write-back, memory-map reset, edited flag
        /// and reselection.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveStep(int pStepId, int pLanguageId, PlaylistType pPlaylistType, bool pSkipQuestion, bool pSkipSave)
        {
            var lRetCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> lMessage = null;
            UltraGrid lGrid = null;
            DialogResult lDialogResult = DialogResult.None;

            UltraGridRow lRow = null;
            int lSelectedStepId = -1;
            bool lIsDelete = false,
                lDeleteFromDisk = false,
                lDeleteDirectory = false;
            string lFullName = "";
            int lContentId = -1;

            List<string> lDirectoryList = null;
            List<string> lMediaFileList = null;
            List<bool> lDirectoryListCanDelete = null;
            List<bool> lMediaFileListCanDelete = null;
            DataSet lDs = null;

            ReviewManager.ReviewGroupType lGroupType = ReviewManager.ReviewGroupType.Unknown;
            int lGroupIndex = -1;

            try
            {
                if (Program.UserConfig.SuperLog_UserActionsDetails)
                {
                    GigaTouchGlobal.WriteLog("[Remove step] " + pStepId.ToString() + ")");
                }
                lGrid = GetGrid(pPlaylistType);
                // GetRow finds the row by step and language id; if no row matches, the result is
                // NoRowSelected and nothing is touched.
                lRow = GetRow(pPlaylistType, pStepId, pLanguageId);
                if (lRow != null)
                {
                    lSelectedStepId = selectedStepId;
                    lFullName = SelectedContentFullName;
                    // Top-level rows carry ContentId while language rows carry LanguageContentId,
                    // so the band's columns decide which one is read.
                    if (lRow.Band.Columns.Exists("columnName_ContentId"))
                    {
                        lContentId = (int)(lRow.Cells["columnName_ContentId"].Value);
                    }
                    else
                    {
                        lContentId = (int)(lRow.Cells["columnName_LanguageContentId"].Value);
                    }
                    // True only for unpacked content that is the sole use of its media (content
                    // count 1) and has a real type; for example, an unpacked file used by two
                    // steps gives false.
                    lDeleteDirectory = (selectedContentLocation == GigaTouchGlobal.MediaLocation.Unpacked && SelectedcontentCount == 1 && selectedContentType != GigaTouchGlobal.MediaType.None);
                    if (!pSkipQuestion)
                    {
                        lRetCode = GTGlobal.PopupManager.ShowQuestionPopup(ParentForm, LocalizationManager.GetString("AskRemoveStep") + "?", GigaTouchGlobal.PopupButtons.Yes | GigaTouchGlobal.PopupButtons.No, out lDialogResult);
                        if (lDialogResult == DialogResult.No)
                        {
                            lRetCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                        }
                    }
                    if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        lRetCode = ClosePreview();
                    }
                    if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The package reports the directories and media files tied to this
                        // content, each with a flag saying whether it may be deleted.
                        lRetCode = GigaTouchGlobal.CurrentPackage.MMI.RemovePlaylistMedia(pPlaylistType, lContentId, out lDirectoryList, out lDirectoryListCanDelete, out lMediaFileList, out lMediaFileListCanDelete);
                    }
                    if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Only a single-entry list counts. The media-file check runs second, so
                        // when both lists have one entry its flag wins: a directory flag of true
                        // and a file flag of false leave lDeleteFromDisk false.
                        if (lDirectoryList != null && lDirectoryListCanDelete != null && lDirectoryList.Count == 1 && lDirectoryListCanDelete.Count == 1)
                        {
                            lIsDelete = true;
                            lDeleteFromDisk = lDirectoryListCanDelete[0];
                        }
                        if (lMediaFileList != null && lMediaFileListCanDelete != null && lMediaFileList.Count == 1 && lMediaFileListCanDelete.Count == 1)
                        {
                            lIsDelete = true;
                            lDeleteFromDisk = lMediaFileListCanDelete[0];
                        }
                    }
                    // The playlist model is changed only for non-Direct top-level rows, at the
                    // zero-based index of the selected step: step 3 removes index 2.
                    if (lRetCode == GigaTouchGlobal.RetCodes.Ok && pPlaylistType != PlaylistType.Direct && lRow.Band.Index == 0)
                    {
                        GigaTouchGlobal.CurrentPackage.MMI.GetPlaylist(pPlaylistType).RemoveStep(lSelectedStepId - 1);
                    }
                    if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (lIsDelete)
                        {
                            // Types not listed keep Unknown, and GetGroupIndex then decides
                            // whether any group matches.
                            switch (pPlaylistType)
                            {
                                case PlaylistType.Standby:
                                    lGroupType = ReviewManager.ReviewGroupType.PlaylistStandby;
                                    break;
                                case PlaylistType.Disabled:
                                    lGroupType = ReviewManager.ReviewGroupType.PlaylistDisabled;
                                    break;
                                case PlaylistType.Rotation:
                                    lGroupType = ReviewManager.ReviewGroupType.PlaylistRotation;
                                    break;
                            }
                            lRetCode = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetGroupIndex(lGroupType, out lGroupIndex);
                            // Review files are removed only when a group was found and has a file
                            // list.
                            if (lRetCode == GigaTouchGlobal.RetCodes.Ok && lGroupIndex != -1 && GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[lGroupIndex].Files != null)
                            {
                                for (var i = 0; i < GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[lGroupIndex].Files.Count; i++)
                                {
                                    // A review file matches on either its edited or its original
                                    // path; the decrement keeps the loop from skipping the entry
                                    // that slides into index i.
                                    if (GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[lGroupIndex].Files[i].FullName_Win_Edited == lFullName || GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[lGroupIndex].Files[i].FullName_Win_Original == lFullName)
                                    {
                                        GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[lGroupIndex].Files.RemoveAt(i);
                                        i = i - 1;
                                    }
                                }
                            }
                        }
                    }
                    if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Unpacked single-use content is deleted at once; anything else is queued
                        // in FilesToDeleteOnSave and deleted when the package is saved.
                        if (lDeleteFromDisk)
                        {
                            if (lDeleteDirectory)
                            {
                                lRetCode = SystemUtil.DeleteFile(lFullName);
                            }
                            else
                            {
                                GigaTouchGlobal.CurrentPackage.FilesToDeleteOnSave.Add(lFullName);
                            }
                        }
                    }
                    // Runs whenever the row was found, even after a cancel or a failure, so the
                    // grid always shows the current playlist model.
                    PlaylistToToDataSet(GigaTouchGlobal.CurrentPackage.MMI.GetPlaylist(pPlaylistType), out lDs);
                    lGrid.DataSource = lDs;
                    lGrid.DataBind();
                }
                else
                {
                    lRetCode = GigaTouchGlobal.RetCodes.NoRowSelected;
                }
                // Cleared here although this method never sets it; ClearPlaylist sets it again
                // before its next call.
                initializing = false;
                // Skipped when pSkipSave is true, so a caller removing several rows can save once
                // afterwards.
                if (lRetCode == GigaTouchGlobal.RetCodes.Ok && !pSkipSave)
                {
                    if (pPlaylistType == PlaylistType.Direct)
                    {
                        lRetCode = DataSetToKeySelectionList();
                    }
                    else
                    {
                        lRetCode = DataSetToPlaylist(pPlaylistType);
                    }
                    if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        InitMemoryMaps();
                    }
                    if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        SetPlaylistEdited(pPlaylistType, true, true, true);
                    }
                    if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Reselects by the old step id at top level, using -1 for the language.
                        SelectStep(lSelectedStepId, -1);
                    }
                }
            }
            catch (Exception ex)
            {
                lRetCode = GigaTouchGlobal.WriteException(ex);
            }
            // The result is logged before any popup can replace it.
            if (Program.UserConfig.SuperLog_UserActionsDetails)
            {
                GigaTouchGlobal.WriteLog("[UserActionsDetails] Remove step" + "=" + GigaTouchGlobal.RetCodesToString(lRetCode));
            }
            // Ok and OperationCancelled stay silent; any other code shows the problem and its
            // solution, and the popup's result is returned instead.
            switch (lRetCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                default:
                    lMessage = new List<string>();
                    lMessage.Add(LocalizationManager.GetString("MMISaveProblems") + "." + Environment.NewLine);
                    lMessage.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRetCode));
                    lMessage.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRetCode) + Environment.NewLine);
                    lRetCode = GTGlobal.PopupManager.ShowMessagePopup(ParentForm, LocalizationManager.GetString("cmdName_PlaylistStep_Remove"), lMessage, true);
                    break;
            }
            return lRetCode;
        }

        #endregion
    }
}
