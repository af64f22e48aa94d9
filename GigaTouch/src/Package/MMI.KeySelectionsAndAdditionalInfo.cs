/*
 * Loads, checks, readies and saves the MMI package data held by this partial class.
 * LoadAdditionalInfo is the main entry point. After checking the global arrays it works out the
 * screen size and fonts and repairs the four playlists. It then walks the structure's modules, or
 * a fixed sequence when there are none, to load pictures, animations, selection triad pictures,
 * playlists and key selections, and it collects Problem and Solution text for each failure.
 * LoadSelectionTriadFiles fills selectionTriadsFromFileSystem, which LoadKeySelections then reads
 * to attach pictures to key steps. IsValidLogic gathers logic errors from every loaded XML part,
 * SetReady moves the parts to Ready only from an allowed status, and SaveXmls writes the parts in
 * a fixed order and stops at the first failure.
 */
using System;
using System.Data;
using System.Xml.XPath;
using System.IO;
using System.Collections.Generic;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.XmlConversion;
using GigaTouch.Editors;
using System.Xml.Serialization;

namespace GigaTouch.Package
{
	public partial class MMI
	{
		#region Private methods
		/// <summary>
		/// Rebuilds keySelections from scratch by merging three sources: the key list, the
		/// selection list and the triad pictures found on disk. If any of the required XML parts or
		/// lists is missing, nothing is rebuilt and keySelections keeps whatever it held before,
		/// while the method still returns Ok. An exception is logged through WriteException and its
		/// code is returned.
		/// </summary>
		private GigaTouchGlobal.RetCodes LoadKeySelections()
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			bool prevEditMode = false;
			KeySelectionInfoStep temp = null;
			bool found = false;

			try
			{
				//Precondition is Selections have been loaded
				if (keySelections != null)
				{
					// The Edited flag of the old list is remembered and restored on the new list
					// at the end, so a rebuild during loading does not change whether the key
					// selections count as edited.
					prevEditMode = keySelections.Edited;
				}

				// Both the selections XML and the key selection list XML must be loaded, with
				// bodies and lists, before anything is rebuilt.
				if (SelectionsXml != null && SelectionsXml.Body != null && Selections != null && Selections.Selections != null &&
					KeySelectionListXml != null && KeySelectionListXml.Body != null && KeySelectionList != null && KeySelectionList.Keys != null)
				{
					keySelections = new KeySelectionInfoList();

					// Pass one creates one step per key, holding only the key id, the selection it
					// points to and the key's read-only flag. Keys that share a selection produce
					// separate steps.
					for(int i=0; i < KeySelectionList.Keys.Count; i++)
					{
						temp = new KeySelectionInfoStep(DrinkButtonIdKeyboardOffset, DrinkTriadIdKeyboardOffset);
						temp.KeyId = KeySelectionList.Keys[i].Id;
						temp.SelectionId = KeySelectionList.Keys[i].SelectionId;
						temp.ReadOnly_KeySel = KeySelectionList.Keys[i].ReadOnly;
						keySelections.Add(temp);
					}

					// Pass two builds a candidate step for each selection, fills in its name,
					// text, triad id and brand picture, and then merges it into the key steps.
					for(int i=0; i < Selections.Selections.Count; i++)
					{
						temp = new KeySelectionInfoStep(DrinkButtonIdKeyboardOffset, DrinkTriadIdKeyboardOffset);
						temp.SelectionId = Selections.Selections[i].Id;

						// BaseSelectionId indexes the drink name lists. The Count checks skip
						// lookups past the end of a list, which leaves NameId or Name at its
						// default.
						if (DrinkNameTextIds != null && DrinkNameTextIds.Count > temp.BaseSelectionId)
						{
							temp.NameId = DrinkNameTextIds[temp.BaseSelectionId];
						}

						if (DrinkNameTextes != null && DrinkNameTextes.Count > temp.BaseSelectionId)
						{
							temp.Name = DrinkNameTextes[temp.BaseSelectionId];
						}

						temp.Description = Selections.Selections[i].Text;
						temp.TriadId = Selections.Selections[i].PictureId;
						temp.ReadOnly_SelTriad = Selections.Selections[i].ReadOnly;
						
						if (HasBrands)
						{
							// The brand picture id is a per-selection offset from the global array
							// plus the base of the brand picture set. For example, an array value
							// of 2 with a set minimum of 100 gives 102.
							temp.BrandPictureId = GetGlobalArrayValue("BrandSelectionToPicture", temp.BaseSelectionId) + GetGlobalVariableValue("BrandGenericSelPictureSetMin");
						}

						found = false;
						// There is no break here, so every key step bound to this selection is
						// merged. If two keys point to selection 5, both receive its info.
						for(int c=0; c < keySelections.Count; c++)
						{
							if (temp.SelectionId == keySelections.Selections[c].SelectionId)
							{
								found = true;
								keySelections.Selections[c].MergeSelectionInfo(temp);
							}
						}

						// A selection that no key points to still gets its own step, so it appears
						// in the list.
						if (!found)
						{
							keySelections.Add(temp);
						}
					}

					// Pass three attaches each triad picture group from disk to every step whose
					// TriadId equals the group's numeric name. A group that no step uses is added
					// as a step carrying only the triad id and pictures.
					if (SelectionTriadsFromFileSystem != null)
					{
						for(int i=0; i < selectionTriadsFromFileSystem.Count; i++)
						{
							found = false;
							for(int c=0; c < keySelections.Count; c++)
							{
                                if (keySelections.Selections[c].TriadId == selectionTriadsFromFileSystem[i].NumericName)
								{
									found = true;
									keySelections.Selections[c].TriadPictures = selectionTriadsFromFileSystem[i];
								}
							}

							if (!found)
							{
								temp = new KeySelectionInfoStep(DrinkButtonIdKeyboardOffset, DrinkTriadIdKeyboardOffset);
								temp.TriadId = selectionTriadsFromFileSystem[i].NumericName;
								temp.TriadPictures = selectionTriadsFromFileSystem[i];
								keySelections.Add(temp);
							}
						}
					}

					keySelections.Edited = prevEditMode;
				}
			}
			catch (Exception exc)
			{
				ret = GigaTouchGlobal.WriteException(exc);
			}

			return ret;
		}

		/// <summary>
		/// Uses the default selection pictures folder.
		/// </summary>
		private GigaTouchGlobal.RetCodes LoadSelectionTriadFiles(out List<string> pErrorMessages)
		{
			return LoadSelectionTriadFiles(PathManager.SelectionPictures, out pErrorMessages);
		}

		/// <summary>
		/// Scans the selection pictures folder under RepositoryPath and groups the supported
		/// picture files into triads keyed by NumericName. A missing folder returns Ok with no
		/// messages. A file whose status is not Ready adds a localized message, and any message
		/// makes the result SelectionPicturesLoadFailed. Such a file is still grouped if its
		/// numeric name is valid.
		/// </summary>
		private GigaTouchGlobal.RetCodes LoadSelectionTriadFiles(string pRelativePath, out List<string> pErrorMessages)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			SelectionItemFromFileSystem itemFromFileSystem = null;
			string[] fileNames = null;
			bool found;

			pErrorMessages = new List<string>();
			try
			{
				string fullPath = RepositoryPath + @"\" + PathManager.SelectionPictures;
				if (Directory.Exists(fullPath))
				{
					fileNames = Directory.GetFiles(fullPath);
					if (fileNames != null)
					{
						foreach(string fileName in fileNames)
						{
							// Only files with a supported picture extension are considered; all
							// other files are ignored without a message.
							if (GigaTouchGlobal.IsSupportedPictureFormat(SystemUtil.GetFileExtension(fileName)))
							{
								// The list is created on the first supported file, so it stays
								// null when no picture is found. An existing list is added to
								// rather than replaced.
								if (selectionTriadsFromFileSystem == null) selectionTriadsFromFileSystem = new SelectionTriadListFromFileSystem();

								itemFromFileSystem = new SelectionItemFromFileSystem(fileName);
								if (itemFromFileSystem.Status != GigaTouchGlobal.MediaItemStatus.Ready)
								{
									pErrorMessages.Add(LocalizationManager.GetString("SelectionPictureLoad") + " (" + fileName + " )" + LocalizationManager.GetString("Failed") + ":" + itemFromFileSystem.Status.ToString());
								}

								// Items whose NumericName is -1 are not placed in any triad.
								if (itemFromFileSystem.NumericName != -1)
								{
									found = false;
									// Files that share a numeric name end up in one triad: the
									// first creates it and later ones are added to it.
									for(int c=0; c < selectionTriadsFromFileSystem.Count; c++)
									{
										if (selectionTriadsFromFileSystem[c].NumericName == itemFromFileSystem.NumericName)
										{
											found = true;
											selectionTriadsFromFileSystem[c].AddPicture(itemFromFileSystem);
											break;
										}
									}

									if (!found)
									{
										selectionTriadsFromFileSystem.Add(new SelectionTriadFromFileSystem(itemFromFileSystem.NumericName));
										selectionTriadsFromFileSystem[selectionTriadsFromFileSystem.Count - 1].AddPicture(itemFromFileSystem);
									}
								}
							}
						}
					}

					if (pErrorMessages.Count > 0) ret = GigaTouchGlobal.RetCodes.SelectionPicturesLoadFailed;
				}
			}
			catch (Exception exc)
			{
				ret = GigaTouchGlobal.WriteException(exc);
			}
			return ret;
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Runs IsValidLogic on each loaded XML part in turn and collects every message into
		/// pErrorMessages. Parts that are null or not Loaded are skipped. With no messages, status
		/// becomes CheckedLogic. With any message the result is LogicCheckFailed and status stays
		/// CheckingLogic, which makes a later SetReady return Fail.
		/// </summary>
		public GigaTouchGlobal.RetCodes IsValidLogic(out List<string> pErrorMessages)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			pErrorMessages = new List<string>();
			List<string> logicErrorMessages = new List<string>();
			this.status = GigaTouchGlobal.XmlStatus.CheckingLogic;

			try
			{
				if (globalXml != null && globalXml.Status == GigaTouchGlobal.XmlStatus.Loaded)
				{
					ret = globalXml.IsValidLogic(out logicErrorMessages);
				}

				// logicErrorMessages is replaced after copying. Otherwise, when the next part is
				// skipped, the previous part's messages would be added a second time.
				if (logicErrorMessages.Count > 0)
				{
					pErrorMessages.AddRange(logicErrorMessages);
					logicErrorMessages = new List<string>();
				}

				if (playlistsXml != null && playlistsXml.Status == GigaTouchGlobal.XmlStatus.Loaded)
				{
					ret = playlistsXml.IsValidLogic(out logicErrorMessages);
				}

				if (logicErrorMessages.Count > 0)
				{
					pErrorMessages.AddRange(logicErrorMessages);
					logicErrorMessages = new List<string>();
				}

				if (messagesTSXml != null && messagesTSXml.Status == GigaTouchGlobal.XmlStatus.Loaded)
				{
					ret = messagesTSXml.IsValidLogic(out logicErrorMessages);
				}

				if (logicErrorMessages.Count > 0)
				{
					pErrorMessages.AddRange(logicErrorMessages);
					logicErrorMessages = new List<string>();
				}

				if (messagesVMXml != null && messagesVMXml.Status == GigaTouchGlobal.XmlStatus.Loaded)
				{
					ret = messagesVMXml.IsValidLogic(out logicErrorMessages);
				}

				if (logicErrorMessages.Count > 0)
				{
					pErrorMessages.AddRange(logicErrorMessages);
					logicErrorMessages = new List<string>();
				}

				if (keySelectionListXml != null && keySelectionListXml.Status == GigaTouchGlobal.XmlStatus.Loaded)
				{
					ret = keySelectionListXml.IsValidLogic(out logicErrorMessages);
				}

				if (logicErrorMessages.Count > 0)
				{
					pErrorMessages.AddRange(logicErrorMessages);
					logicErrorMessages = new List<string>();
				}

				if (selectionsXml != null && selectionsXml.Status == GigaTouchGlobal.XmlStatus.Loaded)
				{
					ret = selectionsXml.IsValidLogic(out logicErrorMessages);
				}

				if (logicErrorMessages.Count > 0)
				{
					pErrorMessages.AddRange(logicErrorMessages);
					logicErrorMessages = new List<string>();
				}

				// For state machines, ret keeps the first non-Ok code: once ret is not Ok it is no
				// longer overwritten. A machine that is not Loaded reuses tempRetCode left by the
				// previous machine.
				if (stateMachinesXml != null)
				{
					GigaTouchGlobal.RetCodes tempRetCode = ret;

					foreach(XmlStateMachine smxml in stateMachinesXml)
					{
						if (smxml.Status == GigaTouchGlobal.XmlStatus.Loaded)
						{
							tempRetCode = smxml.IsValidLogic(out logicErrorMessages);
						}

						if (ret == GigaTouchGlobal.RetCodes.Ok)
						{
							ret = tempRetCode;
						}

						if (logicErrorMessages.Count > 0)
						{
							pErrorMessages.AddRange(logicErrorMessages);
							logicErrorMessages = new List<string>();
						}
					}
				}
			}
			catch (Exception exc)
			{
				ret = GigaTouchGlobal.WriteException(exc);
			}

			// The messages decide the result and override any code returned by the parts,
			// including Ok.
			if (pErrorMessages.Count > 0)
			{
				ret = GigaTouchGlobal.RetCodes.LogicCheckFailed;
			}
			else
			{
				this.status = GigaTouchGlobal.XmlStatus.CheckedLogic;
			}

			return ret;
		}

		/// <summary>
		/// Starts as Fail and succeeds only when statusLoaded is set and status is Loaded,
		/// CheckedLogic or Ready. For example, a status of CheckingLogic left by a failed logic
		/// check returns Fail. Each part's SetReady is then called in order until one returns a
		/// non-Ok code, and status turns Ready only if all of them succeed.
		/// </summary>
		public GigaTouchGlobal.RetCodes SetReady()
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Fail;

			try
			{
				if (this.statusLoaded)
				{
					switch(status)
					{
						case GigaTouchGlobal.XmlStatus.Loaded:
						case GigaTouchGlobal.XmlStatus.CheckedLogic:
						case GigaTouchGlobal.XmlStatus.Ready:
							ret = GigaTouchGlobal.RetCodes.Ok;	
							break;
					}

					if (ret == GigaTouchGlobal.RetCodes.Ok)
					{
						if (ret == GigaTouchGlobal.RetCodes.Ok && globalXml != null)
						{
							ret = globalXml.SetReady();
						}

						if (ret == GigaTouchGlobal.RetCodes.Ok && playlistsXml != null)
						{
							ret = playlistsXml.SetReady();
						}

						if (ret == GigaTouchGlobal.RetCodes.Ok && messagesTSXml != null)
						{
							ret = messagesTSXml.SetReady();
						}

						if (ret == GigaTouchGlobal.RetCodes.Ok && messagesVMXml != null)
						{
							ret = messagesVMXml.SetReady();
						}

						if (ret == GigaTouchGlobal.RetCodes.Ok && selectionsXml != null)
						{
							ret = selectionsXml.SetReady();
						}

						if (ret == GigaTouchGlobal.RetCodes.Ok && keySelectionListXml != null)
						{
							ret = keySelectionListXml.SetReady();
						}

						if (ret == GigaTouchGlobal.RetCodes.Ok)
						{
							// The current state machine is readied before the list of all
							// machines, and the loop stops at the first machine that fails.
							if (this.currentStateMachineXml != null)
							{
								ret = this.currentStateMachineXml.SetReady();
							}

							if (ret == GigaTouchGlobal.RetCodes.Ok && this.stateMachinesXml != null)
							{
								foreach(XmlStateMachine smxml in stateMachinesXml)
								{
									ret = smxml.SetReady();
									if (ret != GigaTouchGlobal.RetCodes.Ok) break;
								}
							}
						}

						if (ret == GigaTouchGlobal.RetCodes.Ok) status = GigaTouchGlobal.XmlStatus.Ready;
					}
				}
			}
			catch (Exception exc)
			{
				ret = GigaTouchGlobal.WriteException(exc);
			}

			return ret;
		}

		/// <summary>
		/// Loads everything the XML parts refer to: the screen size and fonts when pLoadMMI is set,
		/// corrected playlists when pLoadPlaylists is set, and then media, selection triads, key
		/// selections and playlists. Each failing step adds a Problem line and a Solution line,
		/// separated from earlier groups by a newline entry. Cancellation is checked between steps
		/// and yields OperationCancelled. pSolvedPlaylistIssues reports whether any playlist was
		/// corrected.
		/// </summary>
		public GigaTouchGlobal.RetCodes LoadAdditionalInfo(bool pLoadMMI, bool pLoadPlaylists, List<int> pLanguageFlags, out bool pSolvedPlaylistIssues, out bool pGlobalsEdited, out List<string> pErrorMessages)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			List<int> ids = null;
			int count = 0;
			List<int> times = null;
			List<bool> sounds = null;
			List<GigaTouchGlobal.MediaType> types = null;
			List<string> notLoaded = new List<string>();
			bool dispensingPlaylistRequiredByStandby = false;
			bool dispensingPlaylistRequiredByDisabled = false;

			pGlobalsEdited = false;
			pSolvedPlaylistIssues = false;
			pErrorMessages = new List<string>();

			try
			{
				// Global arrays are checked first; if this fails, none of the loading below runs.
				if (ret == GigaTouchGlobal.RetCodes.Ok) ret = CheckGlobalArrays(out pGlobalsEdited);

				if (ret == GigaTouchGlobal.RetCodes.Ok)
				{
					// EndWaiting is called on both the normal path and the exception path, closing
					// this waiting display.
					GigaTouchGlobal.BeginWaiting(GigaTouch.Localization.LocalizationManager.GetString("LoadingMMIData"));

					if (pLoadMMI)
					{
						//Calculate screen sizes
						if (ret == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested) ret = GigaTouchGlobal.RetCodes.OperationCancelled;
						if (ret == GigaTouchGlobal.RetCodes.Ok)
						{
							if (PanelWidth != -1 && PanelHeight != -1)
							{
								// A rotation that is an odd multiple of 90 degrees swaps width and
								// height. Rotate 90 gives 90/90 % 2 = 1, and Rotate 270 gives 3 %
								// 2 = 1, so an 800x480 panel becomes 480x800, while 0 and 180 keep
								// it. Because of integer division, a Rotate of 45 counts as 0.
								if ((Rotate / 90) % 2 == 1)
								{
									this.screenWidth = panelHeight;
									this.screenHeight = panelWidth;
								}
								else
								{
									this.screenWidth = panelWidth;
									this.screenHeight = panelHeight;
								}
							}
							else
							{
								// When the package gives no panel size, the size is taken from the
								// device description.
								this.screenWidth = GigaTouchGlobal.GetScreenWidth(this.Description);
								this.screenHeight = GigaTouchGlobal.GetScreenHeight(this.Description);
							}
						}

						// Fallback size used when no source gave one. It is applied even if the
						// step above was skipped by cancellation.
						if (screenWidth == -1) screenWidth = 800;
						if (screenHeight == -1) screenHeight = 480;

						//Load fonts
						if (ret == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested) ret = GigaTouchGlobal.RetCodes.OperationCancelled;
						if (ret == GigaTouchGlobal.RetCodes.Ok)
						{
							ret = LoadFonts();

							if (ret != GigaTouchGlobal.RetCodes.Ok)
							{
								if (pErrorMessages.Count > 0) pErrorMessages.Add(Environment.NewLine);
								pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
								pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret));
							}
						}
					}

					if (pLoadPlaylists)
					{
						//Playlist 1
						if (ret == GigaTouchGlobal.RetCodes.Ok)
						{
							// Each playlist is copied into locals because CorrectPlaylist takes
							// them by ref. The fields are written back only when it returns
							// FailButTraced, which sets pSolvedPlaylistIssues and is then treated
							// as Ok. Any other non-Ok code stops the remaining playlists.
							ids = Playlist1Id;
							count = Playlist1Lenght;
							times = Playlist1Time;
							sounds = Playlist1Sound;
							types = Playlist1Type;

							ret = CorrectPlaylist(editorPlaylists.PlaylistType.Standby, PathManager.GetWindowsDestination(Playlist1Path), Playlist1IdMin, Playlist1IdMax, ref ids, ref count, ref times, ref sounds, ref types, false);

							if (ret == GigaTouchGlobal.RetCodes.FailButTraced)
							{
								pSolvedPlaylistIssues = true;
								Playlist1Id = ids;
								Playlist1Lenght = count;
								Playlist1Time = times;
								Playlist1Sound = sounds;
								Playlist1Type = types;
								
								ret = GigaTouchGlobal.RetCodes.Ok;
							}
						}

						//Playlist2
						if (ret == GigaTouchGlobal.RetCodes.Ok)
						{
							ids = Playlist2Id;
							count = Playlist2Lenght;
							times = Playlist2Time;
							sounds = Playlist2Sound;
							types = Playlist2Type;

							ret = CorrectPlaylist(editorPlaylists.PlaylistType.Disabled, PathManager.GetWindowsDestination(Playlist2Path), Playlist2IdMin, Playlist2IdMax, ref ids, ref count, ref times, ref sounds, ref types, false);

							if (ret == GigaTouchGlobal.RetCodes.FailButTraced)
							{
								pSolvedPlaylistIssues = true;
								Playlist2Id = ids;
								Playlist2Lenght = count;
								Playlist2Time = times;
								Playlist2Sound = sounds;
								Playlist2Type = types;
								
								ret = GigaTouchGlobal.RetCodes.Ok;
							}
						}

						//Playlist3
						if (ret == GigaTouchGlobal.RetCodes.Ok)
						{
							ids = Playlist3Id;
							count = Playlist3Lenght;
							times = Playlist3Time;
							sounds = Playlist3Sound;
							types = Playlist3Type;

							ret = CorrectPlaylist(editorPlaylists.PlaylistType.Rotation, PathManager.GetWindowsDestination(Playlist3Path), Playlist3IdMin, Playlist3IdMax, ref ids, ref count, ref times, ref sounds, ref types, false);

							if (ret == GigaTouchGlobal.RetCodes.FailButTraced)
							{
								pSolvedPlaylistIssues = true;
								Playlist3Id = ids;
								Playlist3Lenght = count;
								Playlist3Time = times;
								Playlist3Sound = sounds;
								Playlist3Type = types;
								
								ret = GigaTouchGlobal.RetCodes.Ok;
							}
						}

						//Playlist4
						if (ret == GigaTouchGlobal.RetCodes.Ok)
						{
							ids = Playlist4Id;
							count = Playlist4Count;
							times = Playlist4Time;
							sounds = Playlist4Sound;
							types = Playlist4Type;

							// The direct playlist's id range runs from IdMin to IdMin plus its
							// count, so a minimum of 200 with 5 entries gives 200 to 205. After a
							// correction, only its sounds are written back.
							ret = CorrectPlaylist(editorPlaylists.PlaylistType.Direct, PathManager.GetWindowsDestination(Playlist4Path), Playlist4IdMin, Playlist4IdMin + Playlist4Count, ref ids, ref count, ref times, ref sounds, ref types, true);

							if (ret == GigaTouchGlobal.RetCodes.FailButTraced)
							{
								pSolvedPlaylistIssues = true;
								Playlist4Sound = sounds;

								ret = GigaTouchGlobal.RetCodes.Ok;
							}
						}
					}
				}

				//Take mmi files info
				if (Program.CancelOperationRequested) ret = GigaTouchGlobal.RetCodes.OperationCancelled;
				if (ret == GigaTouchGlobal.RetCodes.Ok)
				{
					if (structure != null && structure.Body.Modules.Modules != null)
					{
						// In Vending mode pLoadPlaylists is cleared for the rest of this call, so
						// every later check of it in this method, including the playlist setup
						// after the module loop, sees false.
						if (PlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Vending)
						{
							pLoadPlaylists = false;
						}

						// Modules are handled in the order the structure lists them. The loop
						// stops at the first module that fails or is cancelled.
						foreach(XmlCommon_Module mod in structure.Body.Modules.Modules)
						{
							switch(mod.SubType)
							{
								// With pLoadMMI all pictures load; otherwise only the pictures for
								// the given language flags load, and only when flags are given.
								// After either load, the pictures are matched against the four
								// playlist id ranges.
								case VallaNexEnums.MMIModuleSubtype.PicturesArchive:
									if (pLoadMMI) 
									{
										ret = Pictures.Load(
											RepositoryPath.TrimEnd(new char[]{'\\'}) + @"\" + PathManager.Pictures,
											UnpackedPath.TrimEnd(new char[]{'\\'}) + @"\" + PathManager.Pictures,
											FlashPath,
											SDCardPath,
											HddPath,
											UsbPath);
										if (ret == GigaTouchGlobal.RetCodes.Ok)
										{
											ret = Pictures.CheckIfPlaylistMedia(Playlist1IdMin, Playlist1IdMax, Playlist2IdMin, Playlist2IdMax, Playlist3IdMin, Playlist3IdMax, Playlist4IdMin, Playlist4IdMax);
										}
									}
									else if (pLanguageFlags != null)
									{
										ret = Pictures.Load(
											pLanguageFlags,
											RepositoryPath.TrimEnd(new char[]{'\\'}) + @"\" + PathManager.Pictures,
											UnpackedPath.TrimEnd(new char[]{'\\'}) + @"\" + PathManager.Pictures,
											FlashPath,
											SDCardPath,
											HddPath,
											UsbPath);
										if (ret == GigaTouchGlobal.RetCodes.Ok)
										{
											ret = Pictures.CheckIfPlaylistMedia(Playlist1IdMin, Playlist1IdMax, Playlist2IdMin, Playlist2IdMax, Playlist3IdMin, Playlist3IdMax, Playlist4IdMin, Playlist4IdMax);
										}
									}
									break;

								case VallaNexEnums.MMIModuleSubtype.SelectionsArchive:
									if (pLoadMMI || pLoadPlaylists)
									{
										// notLoaded receives the per-file messages, which are
										// added to pErrorMessages only if this step fails.
										ret = LoadSelectionTriadFiles(mod.Destination_Win, out notLoaded);
									}

									break;

								case VallaNexEnums.MMIModuleSubtype.LayoutUIInfo:
									if (pLoadMMI || pLoadPlaylists)
									{
										// The order of modules in the structure decides whether
										// triad pictures are already on disk-loaded state when the
										// key selections are rebuilt here.
										ret = LoadKeySelections();
									}

									break;

								case VallaNexEnums.MMIModuleSubtype.AnimationsArchive:
									if (pLoadMMI) 
									{
										ret = Animations.Load(
											RepositoryPath.TrimEnd(new char[]{'\\'}) + @"\" + PathManager.Animations,
											UnpackedPath.TrimEnd(new char[]{'\\'}) + @"\" + PathManager.Animations,
											FlashPath,
											SDCardPath,
											HddPath,
											UsbPath);
										if (ret == GigaTouchGlobal.RetCodes.Ok)
										{
											ret = Animations.CheckIfPlaylistMedia(Playlist1IdMin, Playlist1IdMax, Playlist2IdMin, Playlist2IdMax, Playlist3IdMin, Playlist3IdMax, Playlist4IdMin, Playlist4IdMax);
										}
									}
									break;
								case VallaNexEnums.MMIModuleSubtype.PlaylistArchive:
									if (pLoadPlaylists)
									{
										if (PlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Vending)
										{
											// Paths are compared without trailing slashes and
											// ignoring case, so "a/B/" matches "a/b".
											if (mod.Destination_Linux.TrimEnd(new char[]{'/'}).ToLower() == Playlist1Path.TrimEnd(new char[]{'/'}).ToLower())
											{
												ret = LoadPlaylistStandby();
											}

											if (mod.Destination_Linux.TrimEnd(new char[]{'/'}).ToLower() == Playlist2Path.TrimEnd(new char[]{'/'}).ToLower())
											{
												ret = LoadPlaylistDisabled();
											}

											if (mod.Destination_Linux.TrimEnd(new char[]{'/'}).ToLower() == Playlist3Path.TrimEnd(new char[]{'/'}).ToLower())
											{
												// In Vending mode the dispensing playlist loads only
												// after both the Playlist3 and Playlist4 paths have
												// been seen, in either module order.
												dispensingPlaylistRequiredByStandby = true;
											}

											if (mod.Destination_Linux.TrimEnd(new char[]{'/'}).ToLower() == Playlist4Path.TrimEnd(new char[]{'/'}).ToLower())
											{
												dispensingPlaylistRequiredByDisabled = true;
											}
										}
										else
										{
											// Other modes look the paths up in the playlists XML.
											// A match on the dispensing path sets both flags at
											// once, so that playlist loads right after its module.
											XmlPlaylists_Playlist temp = null;

											temp = GetPlaylist(editorPlaylists.PlaylistType.Standby);
											if (temp != null && mod.Destination_Linux.TrimEnd(new char[]{'/'}).ToLower() == temp.Path_Linux.TrimEnd(new char[]{'/'}).ToLower())
											{
												ret = LoadPlaylistStandby();
											}

											temp = GetPlaylist(editorPlaylists.PlaylistType.Disabled);
											if (temp != null && mod.Destination_Linux.TrimEnd(new char[]{'/'}).ToLower() == temp.Path_Linux.TrimEnd(new char[]{'/'}).ToLower())
											{
												ret = LoadPlaylistDisabled();
											}

											temp = GetPlaylist(editorPlaylists.PlaylistType.Dispensing);
											if (temp != null && mod.Destination_Linux.TrimEnd(new char[]{'/'}).ToLower() == temp.Path_Linux.TrimEnd(new char[]{'/'}).ToLower())
											{
												dispensingPlaylistRequiredByStandby = true;
												dispensingPlaylistRequiredByDisabled = true;
											}
										}
									}
									break;
							}

							if (ret == GigaTouchGlobal.RetCodes.Ok && dispensingPlaylistRequiredByStandby && dispensingPlaylistRequiredByDisabled)
							{
								// Both flags are cleared after loading so the dispensing playlist
								// is loaded once for each pair of matches.
								ret = LoadPlaylistDispensing();
								dispensingPlaylistRequiredByStandby = false;
								dispensingPlaylistRequiredByDisabled = false;
							}

							// notLoaded is emptied after it is reported so its messages are not
							// repeated for a later failure.
							if (ret != GigaTouchGlobal.RetCodes.Ok)
							{
								if (pErrorMessages.Count > 0) pErrorMessages.Add(Environment.NewLine);
								pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
								pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret));
								pErrorMessages.AddRange(notLoaded);
								notLoaded = new List<string>();
							}

							if (ret == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested)
							{
								ret = GigaTouchGlobal.RetCodes.OperationCancelled;
							}

							if (ret != GigaTouchGlobal.RetCodes.Ok)
							{
								break;
							}

							// When the user setting loads thumbnails while opening, memory is
							// optimized after each successful module.
							if (Program.UserConfig.LoadThumbsWhileOpening)
							{
								GigaTouchGlobal.PerformMemoryOptimization();
							}
						}
					}
					else
					{
						// Without module info a fixed order is used: pictures, selection triads,
						// animations, the three playlists and, last, the key selections. This
						// order makes the triad pictures available when the key selections are
						// built.
						if (ret == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested) ret = GigaTouchGlobal.RetCodes.OperationCancelled;

						if (ret == GigaTouchGlobal.RetCodes.Ok)
						{
							if (pLoadMMI)
							{
								ret = Pictures.Load(
									RepositoryPath.TrimEnd(new char[]{'\\'}) + @"\" + PathManager.Pictures,
									UnpackedPath.TrimEnd(new char[]{'\\'}) + @"\" + PathManager.Pictures,
									FlashPath,
									SDCardPath,
									HddPath,
									UsbPath);
							}
						}

						if (ret == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested) ret = GigaTouchGlobal.RetCodes.OperationCancelled;

						if (ret == GigaTouchGlobal.RetCodes.Ok && (pLoadMMI || pLoadPlaylists))
						{
							ret = LoadSelectionTriadFiles(out notLoaded);
							if (ret != GigaTouchGlobal.RetCodes.Ok)
							{
								if (pErrorMessages.Count > 0) pErrorMessages.Add(Environment.NewLine);
								pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
								pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret));
								pErrorMessages.AddRange(notLoaded);
								notLoaded = new List<string>();
							}
						}

						if (ret == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested) ret = GigaTouchGlobal.RetCodes.OperationCancelled;

						if (ret == GigaTouchGlobal.RetCodes.Ok)
						{
							if (pLoadMMI)
							{
								ret = Animations.Load(
									RepositoryPath.TrimEnd(new char[]{'\\'}) + @"\" + PathManager.Animations,
									UnpackedPath.TrimEnd(new char[]{'\\'}) + @"\" + PathManager.Animations,
									FlashPath,
									SDCardPath,
									HddPath,
									UsbPath);
							}
						}

						if (ret == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested) ret = GigaTouchGlobal.RetCodes.OperationCancelled;

						if (ret == GigaTouchGlobal.RetCodes.Ok)
						{
							// The three playlists load in sequence, and the first failure skips
							// the rest.
							if (ret == GigaTouchGlobal.RetCodes.Ok) ret = LoadPlaylistStandby();
							if (ret == GigaTouchGlobal.RetCodes.Ok) ret = LoadPlaylistDisabled();
							if (ret == GigaTouchGlobal.RetCodes.Ok) ret = LoadPlaylistDispensing();

							if (ret != GigaTouchGlobal.RetCodes.Ok)
							{
								if (pErrorMessages.Count > 0) pErrorMessages.Add(Environment.NewLine);
								pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
								pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret));
								pErrorMessages.AddRange(notLoaded);
								notLoaded = new List<string>();
							}
						}

						if (ret == GigaTouchGlobal.RetCodes.Ok && Program.CancelOperationRequested) ret = GigaTouchGlobal.RetCodes.OperationCancelled;

						if (ret == GigaTouchGlobal.RetCodes.Ok)
						{
							if (ret == GigaTouchGlobal.RetCodes.Ok) ret = LoadKeySelections();


							if (ret != GigaTouchGlobal.RetCodes.Ok)
							{
								if (pErrorMessages.Count > 0) pErrorMessages.Add(Environment.NewLine);
								pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
								pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret));
								pErrorMessages.AddRange(notLoaded);
								notLoaded = new List<string>();
							}
						}
					}
				}

				// The playlist management mode and file system info are applied only after all
				// playlists have loaded.
				if (ret == GigaTouchGlobal.RetCodes.Ok && pLoadPlaylists)
				{
					ret = this.SetPlaylistManagementMode(this.PlaylistManagementMode);
	
					if (ret == GigaTouchGlobal.RetCodes.Ok) ret = SetPlaylistFileSystemInfo(RepositoryPath, UnpackedPath);
				}

				// Only structure versions that manage container and design sizes update them here.
				// pGlobalsEdited then takes its value from UpdateDesignSizes.
				if (ret == GigaTouchGlobal.RetCodes.Ok && VersionManager.MMIVersionManagesContainerAndDesignSizes(MMIStructureVersion))
				{
					ret = UpdateDesignSizes(false, out pGlobalsEdited);
				}

				if (ret == GigaTouchGlobal.RetCodes.Ok && pLoadMMI && currentStateMachineXml != null)
				{
					// XPaths are resolved only when a current state machine exists and the package
					// uses brands, categories or battery promos.
					if (HasBrands || HasCategories || HasBatteryPromos)
					{
						ret = SolveXPaths(true, false);
					}
				}

				GigaTouchGlobal.EndWaiting();
			}
			catch (Exception exc)
			{
				GigaTouchGlobal.EndWaiting();
				ret = GigaTouchGlobal.WriteException(exc);
			}

			return ret;
		}

		/// <summary>
		/// Saves messages TS, messages VM, the key selection list, selections, the state machine,
		/// globals and, in International playlist mode with a playlists XML, the playlists, in that
		/// order. It stops at the first non-Ok code. pGlobalsOnly skips everything except globals
		/// and forces the globals save even when they are unedited.
		/// </summary>
		public GigaTouchGlobal.RetCodes SaveXmls(GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited, bool pGlobalsOnly)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (!pGlobalsOnly && ret == GigaTouchGlobal.RetCodes.Ok) ret = SaveMessagesTSXml(saveMode, forceIfNotEdited);

				if (!pGlobalsOnly && ret == GigaTouchGlobal.RetCodes.Ok) ret = SaveMessagesVMXml(saveMode, forceIfNotEdited);

				if (!pGlobalsOnly && ret == GigaTouchGlobal.RetCodes.Ok) ret = SaveKeySelectionListXml(saveMode, forceIfNotEdited);

				if (!pGlobalsOnly && ret == GigaTouchGlobal.RetCodes.Ok) ret = SaveSelectionsXml(saveMode, forceIfNotEdited);

				if (!pGlobalsOnly && ret == GigaTouchGlobal.RetCodes.Ok) ret = SaveStateMachineXml(saveMode, forceIfNotEdited);

				if (ret == GigaTouchGlobal.RetCodes.Ok) ret = SaveGlobalsXml(saveMode, forceIfNotEdited || pGlobalsOnly);

				if (!pGlobalsOnly && ret == GigaTouchGlobal.RetCodes.Ok && playlistsXml != null && PlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.International)
				{
					ret = SavePlaylistsXml(saveMode, forceIfNotEdited);
				}
			}
			catch (Exception exc)
			{
				ret = GigaTouchGlobal.WriteException(exc);
			}

			return ret;
		}

		/// <summary>
		/// Any TouchInitMarker other than -1 or 1 is set to 1 and the globals are marked edited, so
		/// the change is written even without forceIfNotEdited. Without a globals XML, a new one is
		/// created and saved with force.
		/// </summary>
		public GigaTouchGlobal.RetCodes SaveGlobalsXml(GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (ret == GigaTouchGlobal.RetCodes.Ok)
				{
					if (TouchInitMarker != -1 && TouchInitMarker != 1)
					{
						TouchInitMarker = 1;
						globalXml.SetEdited(true);
					}		
				}

				if (ret == GigaTouchGlobal.RetCodes.Ok)
				{
					if (globalXml == null)
					{
						globalXml = new XmlGlobal();
						ret = globalXml.Save(this.XmlPath, saveMode, true);
					}
					else
					{
						ret = globalXml.Save(XmlPath, saveMode, forceIfNotEdited);

						// SaveUnnecessary counts as Ok so that callers such as SaveXmls go on to
						// the next part.
						if (ret == GigaTouchGlobal.RetCodes.SaveUnnecessary)
						{
							ret = GigaTouchGlobal.RetCodes.Ok;
						}
					}
				}
			}
			catch (Exception exc)
			{
				ret = GigaTouchGlobal.WriteException(exc);
			}

			return ret;
		}
		#endregion
	}
}
