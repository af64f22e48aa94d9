/*
 * Repairs one playlist held as four parallel lists (media id, duration, sound flag, media type)
 * plus a step count, and cleans this object's Animations and Pictures collections and the
 * playlist's repository folder to match. CorrectPlaylist runs four passes in a fixed order: it
 * trims the lists to a common length, drops duplicate ids, drops definitions not referenced and
 * links to missing definitions, then reconciles definitions with the files on disk. Each pass that
 * changes anything records a TestResult; any recorded result is written to the log and reported as
 * FailButTraced, which also flags the playlist as edited. UpdateDesignSizes separately copies each
 * picture's Width and Height into its design sizes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GigaTouch.XmlConversion;
using GigaTouch.Editors;
using System.Windows;

namespace GigaTouch.Package
{
	public partial class MMI
	{
		/// <summary>
		/// Returns Ok when nothing needed correcting, FailButTraced when corrections were made and
		/// logged, or the error code from a failed folder read, file delete or caught exception.
		/// The ref lists are changed in place, so callers see the corrected playlist. Definitions
		/// are only inspected or removed when their Id lies in the inclusive range pIdMin..pIdMax.
		/// </summary>
		public GigaTouchGlobal.RetCodes CorrectPlaylist(editorPlaylists.PlaylistType pPlaylistType, string pPath, int pIdMin, int pIdMax, ref List<int> pId, ref int pLenght, ref List<int> pTime, ref List<bool> pSound, ref List<GigaTouchGlobal.MediaType> pType, bool pIsDirectSelection)
		{
			GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;
			StringBoolList lFiles = null;
			List<string> lDetails = null;
			TestResult lTestResult = null;
			int lCutIndex = 0;
			List<int> lAnimationIds = null;
			List<int> lPictureIds = null;
			bool lFound = false;
			string lRelFileName = "";
			List<TestResult> lTestResults = null;

			lTestResults = new List<TestResult>();
			lDetails = new List<string>();

			try
			{
				// An empty path skips every pass, so the method returns Ok without touching
				// anything.
				if (pPath != "")
				{
					// Check integrity of the playlist -- Step 1
					if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						// Non-Direct playlists need all four lists and pLenght to agree exactly;
						// Direct playlists only need enough entries for pLenght steps and matching
						// sound and type counts.
						if (pPlaylistType != editorPlaylists.PlaylistType.Direct)
						{
							if (pLenght != pId.Count || pSound.Count != pTime.Count || pType.Count != pLenght || pId.Count != pTime.Count)
							{
								lTestResult = new TestResult(GigaTouchGlobal.TestResultStatus.Passed, null, "Incoherent definition variables");
								lDetails = new List<string>();
								// The cut index is the smallest of pLenght and the four counts,
								// and everything is trimmed down to it. Example: pLenght 5, pId 5,
								// pSound 4, pTime 5, pType 5 gives a cut of 4, so pLenght becomes
								// 4 and pId, pTime and pType each lose their last element.
								lCutIndex = pLenght;
								if (pId.Count < lCutIndex) { lCutIndex = pId.Count; }
								if (pSound.Count < lCutIndex) { lCutIndex = pSound.Count; }
								if (pTime.Count < lCutIndex) { lCutIndex = pTime.Count; }
								if (pType.Count < lCutIndex) { lCutIndex = pType.Count; }
								if (pLenght > lCutIndex) { lDetails.Add("Number of steps definition variable had value " + pLenght.ToString() + " instead of " + lCutIndex.ToString() + " ... Value modified"); pLenght = lCutIndex; }
								if (pId.Count > lCutIndex) { lDetails.Add("Link to media definitions variable contained " + pId.Count.ToString() + " elements instead of " + lCutIndex.ToString() + " ... Exceeding elements have been removed"); while (pId.Count > lCutIndex) { pId.RemoveAt(pId.Count - 1); } }
								if (pSound.Count > lCutIndex) { lDetails.Add("Sound abilitation definition variable contained " + pSound.Count.ToString() + " elements instead of " + lCutIndex.ToString() + " ... Exceeding elements have been removed"); while (pSound.Count > lCutIndex) { pSound.RemoveAt(pSound.Count - 1); } }
								if (pTime.Count > lCutIndex) { lDetails.Add("Step duration definition variable contained " + pTime.Count.ToString() + " elements instead of " + lCutIndex.ToString() + " ... Exceeding elements have been removed"); while (pTime.Count > lCutIndex) { pTime.RemoveAt(pTime.Count - 1); } }
								if (pType.Count > lCutIndex) { lDetails.Add("Content type definition variable contained " + pType.Count.ToString() + " elements instead of " + lCutIndex.ToString() + " ... Exceeding elements have been removed"); while (pType.Count > lCutIndex) { pType.RemoveAt(pType.Count - 1); } }
								lTestResult.Details = new List<string>(lDetails);
								lTestResults.Add(lTestResult);
							}
						}
						else
						{
							// Example: pLenght 3 with pId, pTime and pSound at 5 and pType at 4
							// triggers because the sound and type counts differ; the cut is 3, so
							// all four lists are trimmed to 3 entries.
							if (pLenght > pId.Count || pLenght > pTime.Count || pLenght > pSound.Count || pLenght > pType.Count || pSound.Count != pType.Count)
							{
								lTestResult = new TestResult(GigaTouchGlobal.TestResultStatus.Passed, null, "Incoherent definition variables");
								lDetails = new List<string>();
								lCutIndex = pLenght;
								if (pId.Count < lCutIndex) { lCutIndex = pId.Count; }
								if (pSound.Count < lCutIndex) { lCutIndex = pSound.Count; }
								if (pTime.Count < lCutIndex) { lCutIndex = pTime.Count; }
								if (pType.Count < lCutIndex) { lCutIndex = pType.Count; }

								if (pLenght > lCutIndex) { lDetails.Add("Number of steps definition variable had value " + pLenght.ToString() + " instead of " + lCutIndex.ToString() + " ... Value modified"); pLenght = lCutIndex; }
								if (pId.Count > lCutIndex) { lDetails.Add("Link to media definitions variable contained " + pId.Count.ToString() + " elements instead of " + lCutIndex.ToString() + " ... Exceeding elements have been removed"); while (pId.Count > lCutIndex) { pId.RemoveAt(pId.Count - 1); } }
								if (pSound.Count > lCutIndex) { lDetails.Add("Sound abilitation definition variable contained " + pSound.Count.ToString() + " elements instead of " + lCutIndex.ToString() + " ... Exceeding elements have been removed"); while (pSound.Count > lCutIndex) { pSound.RemoveAt(pSound.Count - 1); } }
								if (pTime.Count > lCutIndex) { lDetails.Add("Step duration definition variable contained " + pTime.Count.ToString() + " elements instead of " + lCutIndex.ToString() + " ... Exceeding elements have been removed"); while (pTime.Count > lCutIndex) { pTime.RemoveAt(pTime.Count - 1); } }
								if (pType.Count > lCutIndex) { lDetails.Add("Content type definition variable contained " + pType.Count.ToString() + " elements instead of " + lCutIndex.ToString() + " ... Exceeding elements have been removed"); while (pType.Count > lCutIndex) { pType.RemoveAt(pType.Count - 1); } }

								lTestResult.Details = new List<string>(lDetails);
								lTestResults.Add(lTestResult);
							}
						}
					}

					// Check integrity of the playlist -- Step 2
					if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						lTestResult = new TestResult(GigaTouchGlobal.TestResultStatus.Passed, null, "Incoherent links to media definitions");
						lDetails = new List<string>();
						lAnimationIds = new List<int>();
						lPictureIds = new List<int>();

						// The loop bound is re-read after each removal, so it stays within the
						// shortened lists. Animation ids and all other ids are tracked in separate
						// sets, so the same number may appear once as an animation and once as a
						// picture.
						for (int i = 0; i < pId.Count && i < pType.Count && i < pSound.Count && i < pTime.Count; i++)
						{
							lFound = false;
							if (pType[i] == GigaTouchGlobal.MediaType.Animation)
							{
								for (int j = 0; j < lAnimationIds.Count; j++)
								{
									if (lAnimationIds[j] == pId[i])
									{
										lFound = true;
										lDetails.Add("Animation Id was used more then once: " + lAnimationIds[j].ToString() + " ... Usages after the first have been removed");
										// A later duplicate is removed from all four lists at once
										// to keep them aligned, and i is stepped back so the
										// element that moved into slot i is checked next. Example:
										// ids 7, 7, 9 as Animation, Animation, Picture remove the
										// second 7, then 9 is examined at index 1.
										pLenght = pLenght - 1;
										pId.RemoveAt(i);
										pType.RemoveAt(i);
										pSound.RemoveAt(i);
										pTime.RemoveAt(i);
										i--;
										break;
									}
								}

								if (!lFound)
								{
									lAnimationIds.Add(pId[i]);
								}
							}
							else
							{
								for (int j = 0; j < lPictureIds.Count; j++)
								{
									if (lPictureIds[j] == pId[i])
									{
										lFound = true;
										lDetails.Add("Picture Id was used more then once: " + lPictureIds[j].ToString() + " ... Usages after the first have been removed");
										pLenght = pLenght - 1;
										pId.RemoveAt(i);
										pType.RemoveAt(i);
										pSound.RemoveAt(i);
										pTime.RemoveAt(i);
										i--;
										break;
									}
								}

								if (!lFound)
								{
									lPictureIds.Add(pId[i]);
								}
							}
						}

						if (lDetails.Count > 0)
						{
							lTestResult.Details = new List<string>(lDetails);
							lTestResults.Add(lTestResult);
						}
					}

					// Check integrity of the playlist -- Step 3
					if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						lTestResult = new TestResult(GigaTouchGlobal.TestResultStatus.Passed, null, "Incoherent media definitions");
						lDetails = new List<string>();
						lAnimationIds = new List<int>();
						lPictureIds = new List<int>();

						// The referenced set is built only from playlist positions listed in
						// BaseSelectionIds, read as indexes into pId and pType; positions beyond
						// the list lengths are skipped by the guard below.
						for (int i = 0; i < pId.Count && i < BaseSelectionIds.Count; i++)
						{
							if (pType.Count > BaseSelectionIds[i] && pId.Count > BaseSelectionIds[i])
							{
								if (pType[BaseSelectionIds[i]] == GigaTouchGlobal.MediaType.Animation)
								{
									lAnimationIds.Add(pId[BaseSelectionIds[i]]);
								}
								else
								{
									lPictureIds.Add(pId[BaseSelectionIds[i]]);
								}
							}
						}

						if (Animations != null && Animations.Animations != null)
						{
							for (int i = 0; i < Animations.Animations.Count; i++)
							{
								if (Animations.Animations[i].Id >= pIdMin && Animations.Animations[i].Id <= pIdMax)
								{
									lFound = false;

									for (int j = 0; j < lAnimationIds.Count; j++)
									{
										if (Animations.Animations[i].Id == lAnimationIds[j])
										{
											lFound = true;
											// Each definition consumes one matching reference, so
											// after this loop lAnimationIds holds only ids that no
											// in-range definition answered.
											lAnimationIds.RemoveAt(j);
											break;
										}
									}

									if (!lFound)
									{
										lDetails.Add("Unused animation reference found: " + Animations.Animations[i].Id.ToString() + " ... Reference has been removed");
										// Stepping i back after RemoveAt keeps the next definition
										// from being skipped.
										Animations.Animations.RemoveAt(i);
										i--;
									}
								}
							}


							// Each leftover id removes only the first playlist entry with that id
							// and Animation type. Example: BaseSelectionIds 0 and 2 over ids 4, 6,
							// 8 gives references 4 and 8; in-range definitions 4 and 6 leave 6
							// removed as unused and 8 as a missing link, whose playlist entry is
							// then dropped.
							for (int i = 0; i < lAnimationIds.Count; i++)
							{
								for (int j = 0; j < pId.Count; j++)
								{
									if (pId[j] == lAnimationIds[i] && pType[j] == GigaTouchGlobal.MediaType.Animation)
									{
										lDetails.Add("Link to missing animation reference found: " + lAnimationIds[i].ToString() + " ... Link has been removed");
										pLenght = pLenght - 1;
										pId.RemoveAt(j);
										pType.RemoveAt(j);
										pSound.RemoveAt(j);
										pTime.RemoveAt(j);
										break;
									}
								}
							}
						}

						if (Pictures != null && Pictures.Pictures != null)
						{
							for (int i = 0; i < Pictures.Pictures.Count; i++)
							{
								if (Pictures.Pictures[i].Id >= pIdMin && Pictures.Pictures[i].Id <= pIdMax)
								{
									lFound = false;

									for (int j = 0; j < lPictureIds.Count; j++)
									{
										if (Pictures.Pictures[i].Id == lPictureIds[j])
										{
											lFound = true;
											lPictureIds.RemoveAt(j);
											break;
										}
									}

									if (!lFound)
									{
										lDetails.Add("Unused picture reference found: " + Pictures.Pictures[i].Id.ToString() + " ... Reference has been removed");
										Pictures.Pictures.RemoveAt(i);
										i--;
									}
								}
							}


							// Pictures follow the same two-stage rule as animations, matching
							// playlist entries of Picture type only.
							for (int i = 0; i < lPictureIds.Count; i++)
							{
								for (int j = 0; j < pId.Count; j++)
								{
									if (pId[j] == lPictureIds[i] && pType[j] == GigaTouchGlobal.MediaType.Picture)
									{
										lDetails.Add("Link to missing picture reference found: " + lPictureIds[i].ToString() + " ... Link has been removed");
										pLenght = pLenght - 1;
										pId.RemoveAt(j);
										pType.RemoveAt(j);
										pSound.RemoveAt(j);
										pTime.RemoveAt(j);
										break;
									}
								}
							}
						}

						if (lDetails.Count > 0)
						{
							lTestResult.Details = new List<string>(lDetails);
							lTestResults.Add(lTestResult);
						}
					}

					// Check integrity of the playlist -- Step 4
					if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						// Step 4 runs against the files found under RepositoryPath joined with
						// pPath; if listing the folder fails, its code is returned and no log or
						// edited flag follows.
						lRetCode = SystemUtil.GetFolderContent(RepositoryPath + "\\" + pPath, out lFiles);
						if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
						{
							lTestResult = new TestResult(GigaTouchGlobal.TestResultStatus.Passed, null, "Incoherent playlist files or file definitions");
							lDetails = new List<string>();
							lAnimationIds = new List<int>();
							lPictureIds = new List<int>();

							if (Animations != null && Animations.Animations != null)
							{
								for (int i = 0; i < Animations.Animations.Count; i++)
								{
									lFound = false;
									if (Animations.Animations[i].Id >= pIdMin && Animations.Animations[i].Id <= pIdMax)
									{
										lRelFileName = SystemUtil.GetFileName_Ext(Animations.Animations[i].RelativeFileName);
										// Files are matched by the value
										// SystemUtil.GetFileName_Ext gives for both the
										// definition's RelativeFileName and the listed path. A
										// matched file's BoolValue is set so the deletion pass
										// below keeps it.
										for (int j = 0; j < lFiles.Count; j++)
										{
											if (lRelFileName == SystemUtil.GetFileName_Ext(lFiles[j].StringValue))
											{
												lFound = true;
												lFiles[j].BoolValue = true;
												break;
											}
										}

										// With pIsDirectSelection set, a definition whose file is
										// missing is kept, but files are still marked, so
										// unmatched files are still deleted.
										if (!lFound && !pIsDirectSelection)
										{
											lDetails.Add("Referenced animation was missing: " + lRelFileName + " ... Reference has been removed");
											for (int j = 0; j < pId.Count; j++)
											{
												if (pId[j] == Animations.Animations[i].Id && pType[j] == GigaTouchGlobal.MediaType.Animation)
												{
													pLenght = pLenght - 1;
													pId.RemoveAt(j);
													pType.RemoveAt(j);
													pSound.RemoveAt(j);
													pTime.RemoveAt(j);
													break;
												}

											}
											// The definition is removed after its first Animation
											// playlist entry with the same id, and i is stepped
											// back to stay on the next definition.
											Animations.Animations.RemoveAt(i);
											i--;
										}
									}
								}
							}

							if (Pictures != null && Pictures.Pictures != null)
							{
								for (int i = 0; i < Pictures.Pictures.Count; i++)
								{
									lFound = false;
									if (Pictures.Pictures[i].Id >= pIdMin && Pictures.Pictures[i].Id <= pIdMax)
									{
										lRelFileName = SystemUtil.GetFileName_Ext(Pictures.Pictures[i].RelativeFileName);

										for (int j = 0; j < lFiles.Count; j++)
										{
											if (lRelFileName == SystemUtil.GetFileName_Ext(lFiles[j].StringValue))
											{
												lFound = true;
												lFiles[j].BoolValue = true;
												break;
											}
										}

										if (!lFound && !pIsDirectSelection)
										{
											lDetails.Add("Referenced picture was missing: " + lRelFileName + " ... REference has been removed");
											for (int j = 0; j < pId.Count; j++)
											{
												if (pId[j] == Pictures.Pictures[i].Id && pType[j] == GigaTouchGlobal.MediaType.Picture)
												{
													pLenght = pLenght - 1;
													pId.RemoveAt(j);
													pType.RemoveAt(j);
													pSound.RemoveAt(j);
													pTime.RemoveAt(j);
													break;
												}

											}
											Pictures.Pictures.RemoveAt(i);
											i--;
										}
									}
								}
							}

							// Every file not claimed by an in-range animation or picture is
							// deleted from the playlist folder.
							if (lFiles.FalseCount > 0)
							{
								for (int i = 0; i < lFiles.Count; i++)
								{
									if (!lFiles[i].BoolValue)
									{
										lDetails.Add("Unreferenced file found: " + lFiles[i] + " ... File has been removed");

										lRetCode = SystemUtil.DeleteFile(lFiles[i].StringValue);
										// The first failed delete stops the pass; the details are
										// still stored, but the non-Ok code skips the logging
										// below and is what the method returns.
										if (lRetCode != GigaTouchGlobal.RetCodes.Ok) { break; }
									}
								}
							}

							if (lDetails.Count > 0)
							{
								lTestResult.Details = new List<string>(lDetails);
								lTestResults.Add(lTestResult);
							}
						}
					}

					// Logging happens only when every pass succeeded; results are written in pass
					// order, each title followed by its detail lines.
					if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
					{
						if (lTestResults.Count > 0)
						{
							GigaTouchGlobal.WriteLog("Corrections for " + pPlaylistType.ToString() + " playlist:");
							for (int i = 0; i < lTestResults.Count; i++)
							{
								GigaTouchGlobal.WriteLog(" o " + lTestResults[i].Title);
								if (lTestResults[i].Details != null)
								{
									for (int j = 0; j < lTestResults[i].Details.Count; j++)
									{
										GigaTouchGlobal.WriteLog(" --  " + lTestResults[i].Details[j]);
									}
								}
							}
							// FailButTraced here means the playlist data was changed, not that the
							// method failed, and it drives the edited flag below.
							lRetCode = GigaTouchGlobal.RetCodes.FailButTraced;
						}
					}
				}
			}
			catch (Exception e)
			{
				lRetCode = GigaTouchGlobal.WriteException(e);
			}

			// Only these four playlist types are flagged as edited; any other value of
			// pPlaylistType leaves the flag untouched.
			if (lRetCode == GigaTouchGlobal.RetCodes.FailButTraced)
			{
				switch (pPlaylistType)
				{
					case editorPlaylists.PlaylistType.Standby:
						SetPlaylistEdited(editorPlaylists.PlaylistType.Standby, true);
						break;
					case editorPlaylists.PlaylistType.Disabled:
						SetPlaylistEdited(editorPlaylists.PlaylistType.Disabled, true);
						break;
					case editorPlaylists.PlaylistType.Rotation:
						SetPlaylistEdited(editorPlaylists.PlaylistType.Rotation, true);
						break;
					case editorPlaylists.PlaylistType.Direct:
						SetPlaylistEdited(editorPlaylists.PlaylistType.Direct, true);
						break;
				}
			}

			return lRetCode;
		}

		/// <summary>
		/// pEdited reports whether at least one picture was changed; it stays false when Pictures
		/// or its list is null or an exception is caught before any change.
		/// </summary>
		public GigaTouchGlobal.RetCodes UpdateDesignSizes(bool pOverwriteExisting, out bool pEdited)
		{
			GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;

			pEdited = false;

			try
			{
				if (Pictures != null && Pictures.Pictures != null)
				{
					for (int i = 0; i < Pictures.Pictures.Count; i++)
					{
						// A design size of -1 in either dimension marks it as unset; such
						// pictures, or all pictures when pOverwriteExisting is true, get both
						// design sizes copied from Width and Height and are flagged Edited.
						if ((Pictures.Pictures[i].DesignWidth == -1 || Pictures.Pictures[i].DesignHeight == -1) | pOverwriteExisting)
						{
							Pictures.Pictures[i].DesignWidth = Pictures.Pictures[i].Width;
							Pictures.Pictures[i].DesignHeight = Pictures.Pictures[i].Height;
							Pictures.Pictures[i].Edited = true;
							pEdited = true;
						}
					}
				}
			}
			catch (Exception e)
			{
				lRetCode = GigaTouchGlobal.WriteException(e);
			}

			return lRetCode;
		}
	}
}
