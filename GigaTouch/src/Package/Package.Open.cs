/*
 * Opens a package by running a fixed series of stages over the requested sub-packages, and can
 * later reload only its database content. Every stage runs only while the shared retCode is still
 * Ok. A cancellation request turns retCode into OperationCancelled between stages, and a failing
 * stage appends a Problem line, a Solution line and its own detail messages to the caller's list.
 * Open works in this order: optional bin structure, availability and name checks, Unpack, version
 * and structure checks, creation and opening of the MMI and Database objects, syntax and schema
 * checks, Load, SetReady, then optional extra info, review, fonts and storage overload flags. In
 * this file the fields mmi, database and structure are assigned only by Open, and ReloadDatabase
 * reads all three.
 */
using System;

namespace GigaTouch.Package
{
	public partial class Package
	{
		#region "Constants"

		#endregion

		#region "Private variables"
		#endregion

		#region "Public variables"
		#endregion

		#region "Public animation variables"
		#endregion

		#region "Events"
		#endregion
		#region "Properties"
		#endregion

		#region "Public functions"

		/// <summary>
		/// Returns Ok only when every stage for the requested sub-packages succeeds, and only then
		/// sets status to Ready. pSkipCheck drops the validation stages but still unpacks, opens
		/// and loads. pLoadAdditionalInfo adds language, review, font and overload work.
		/// pUseBinStructure builds the package structure and checks availability against it. The
		/// out list gathers readable problem reports for every failing stage, and the out flags
		/// report playlist fixes, edited globals and storage overloads.
		/// </summary>
		public GigaTouchGlobal.RetCodes Open(
            SubPackages pSubPackages,
            bool pSkipCheck,
            bool pLoadAdditionalInfo,
            bool pUseBinStructure,
            out System.Collections.Generic.List<string> pErrorMessages,
            out bool pSolvedPlaylistIssues,
            out bool pGlobalsEdited,
            out bool pFlashOverload,
            out bool pSDOverload,
            out bool pHddOverload,
            out bool pUsbOverload)
		{
			// Acts as the single gate for the whole method: each stage first tests it, so the
			// first failure or cancellation skips every later guarded stage.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			System.Collections.Generic.List<string> tmpErrorMessages = new System.Collections.Generic.List<string>();
			// Stays null unless languages are kept inside the MMI. In that case it receives two
			// picture ids per language before being handed to the MMI's additional-info loading.
			System.Collections.Generic.List<int> idImages = null;
			// These two flags only receive the extra outputs of the MMI structure check.
			bool noErrors = false;
			bool noDeletions = false;

			// All out parameters are set before the try block, so every return path, including the
			// exception path, gives the caller an empty list and false flags rather than
			// unassigned values.
			pErrorMessages = new System.Collections.Generic.List<string>();
			pFlashOverload = false;
			pSDOverload = false;
			pHddOverload = false;
			pUsbOverload = false;
			pSolvedPlaylistIssues = false;
			pGlobalsEdited = false;

			try {
				// Marks the package as opening before any work starts. Only full success at the
				// end moves it to Ready, so a failed or cancelled open leaves it at Opening.
				status = GigaTouchGlobal.PackageStatus.Opening;

				// The structure is read from the repository path. Its SubPackages describe what
				// the package actually contains; the availability check compares against them, and
				// ReloadDatabase later reuses them.
				if (pUseBinStructure) {
					structure = new PackageStructure();
					structure.Open(FullRepositoryPath);
				}

				// With a null selection the whole pipeline is skipped: retCode stays Ok, but
				// status is never set to Ready.
				if (pSubPackages != null) {
					// The non-short-circuit & behaves like && here because both operands are plain
					// bools. A cancellation request only takes effect while no earlier failure is
					// recorded, so a real error code is never overwritten by OperationCancelled.
					if (((retCode == GigaTouchGlobal.RetCodes.Ok) & Program.CancelOperationRequested)) {
						retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
					}
					if ((retCode == GigaTouchGlobal.RetCodes.Ok) & pUseBinStructure) {
						// Runs only with a bin structure, and checks that every requested
						// sub-package exists in the structure read from the repository.
						retCode = pSubPackages.AreAvailableIn(structure.SubPackages, out tmpErrorMessages);
						if ((retCode != GigaTouchGlobal.RetCodes.Ok)) {
							// A blank line separates each error block from the previous one. The
							// first block gets no separator, so the list never starts with an
							// empty line.
							if ((pErrorMessages.Count > 0)) {
                                pErrorMessages.Add(System.Environment.NewLine);
							}
							// Each failure is reported as two lines, the text for the return code
							// and its suggested solution, followed by any detail messages the
							// failing stage returned.
							pErrorMessages.Add((GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode)));
							pErrorMessages.Add((GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine));
							if (tmpErrorMessages != null) {
								pErrorMessages.AddRange(tmpErrorMessages);
							}
						}
					}
					// With pSkipCheck set, the name check and the later version, structure, syntax
					// and schema checks are all bypassed.
					if (pSkipCheck == false) {
						if (((retCode == GigaTouchGlobal.RetCodes.Ok) & Program.CancelOperationRequested)) {
							retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
						}
						if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
							// Validates the package's own name field for characters that are not
							// allowed; see IsValidName below.
							retCode = IsValidName(out tmpErrorMessages);
							if ((retCode != GigaTouchGlobal.RetCodes.Ok)) {
								if ((pErrorMessages.Count > 0)) {
                                    pErrorMessages.Add(System.Environment.NewLine);
								}
								pErrorMessages.Add((GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode)));
								pErrorMessages.Add((GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine));
								if (tmpErrorMessages != null) {
									pErrorMessages.AddRange(tmpErrorMessages);
								}
							}
						}
					}

					if (((retCode == GigaTouchGlobal.RetCodes.Ok) & Program.CancelOperationRequested)) {
						retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
					}
					if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
						// Extracts the selected sub-packages. Every later stage works on the
						// unpacked content, so no version or open step is attempted if this fails.
						retCode = Unpack(pSubPackages, out tmpErrorMessages);
						if ((retCode != GigaTouchGlobal.RetCodes.Ok)) {
							if ((pErrorMessages.Count > 0)) {
                                pErrorMessages.Add(System.Environment.NewLine);
							}
							pErrorMessages.Add((GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode)));
							pErrorMessages.Add((GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine));
							if (tmpErrorMessages != null) {
								pErrorMessages.AddRange(tmpErrorMessages);
							}
						}
					}

					if (pSkipCheck == false) {
						if (((retCode == GigaTouchGlobal.RetCodes.Ok) & Program.CancelOperationRequested)) {
							retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
						}
						if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
							// These version checks use the mmi and database objects already held
							// by the package, because new ones are only created at the open stage
							// further down. When a field is null the check is skipped and retCode
							// stays Ok.
							if (pSubPackages.MMI || pSubPackages.Playlist) {
								if ((mmi != null)) {
									retCode = mmi.IsValidVersion(out tmpErrorMessages);
								}
								if ((retCode != GigaTouchGlobal.RetCodes.Ok)) {
									if ((pErrorMessages.Count > 0)) {
                                        pErrorMessages.Add(System.Environment.NewLine);
									}
									pErrorMessages.Add((GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode)));
									pErrorMessages.Add((GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine));
									if (tmpErrorMessages != null) {
										pErrorMessages.AddRange(tmpErrorMessages);
									}
								}
							}

							// The database version is checked for both Database and Planogram,
							// because both are opened through the same Database object.
							if (pSubPackages.Database || pSubPackages.Planogram) {
								if ((database != null)) {
									retCode = database.IsValidVersion(out tmpErrorMessages);
								}
								if ((retCode != GigaTouchGlobal.RetCodes.Ok)) {
									if ((pErrorMessages.Count > 0)) {
                                        pErrorMessages.Add(System.Environment.NewLine);
									}
									pErrorMessages.Add((GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode)));
									pErrorMessages.Add((GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine));
									if (tmpErrorMessages != null) {
										pErrorMessages.AddRange(tmpErrorMessages);
									}
								}
							}

							if (pSubPackages.Setup ) {
							}

							if (pSubPackages.Firmware ) {
							}

							if (pSubPackages.Unknown ) {
							}
						}

						if (((retCode == GigaTouchGlobal.RetCodes.Ok) & Program.CancelOperationRequested)) {
							retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
						}
						if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
							if ((mmi != null)) {
								// The structure check also depends on an existing mmi. Its two
								// extra flags are received but do not affect retCode.
								retCode = mmi.IsValidStructure(out noErrors, out noDeletions, out tmpErrorMessages);
							}
							if ((retCode != GigaTouchGlobal.RetCodes.Ok)) {
								if ((pErrorMessages.Count > 0)) {
                                    pErrorMessages.Add(System.Environment.NewLine);
								}
								pErrorMessages.Add((GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode)));
								pErrorMessages.Add((GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine));
								if (tmpErrorMessages != null) {
									pErrorMessages.AddRange(tmpErrorMessages);
								}
							}
						}
					}

					if (((retCode == GigaTouchGlobal.RetCodes.Ok) & Program.CancelOperationRequested)) {
						retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
					}
					if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
						// An MMI object is created even when only Database or Planogram is
						// requested, because the database's additional-info step below reads the
						// MMI's flash, SD, HDD and USB paths.
						if (pSubPackages.MMI || pSubPackages.Playlist || pSubPackages.Database || pSubPackages.Planogram) {
							mmi = new MMI(FullRepositoryPath, FullUnpackedPath);

							// The two flags tell the MMI which of its parts to open, its main
							// content and/or its playlists.
							retCode = mmi.Open(pSubPackages.MMI, pSubPackages.Playlist, out tmpErrorMessages);
							if ((retCode != GigaTouchGlobal.RetCodes.Ok)) {
								if ((pErrorMessages.Count > 0)) {
                                    pErrorMessages.Add(System.Environment.NewLine);
								}
								pErrorMessages.Add((GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode)));
								pErrorMessages.Add((GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine));
								if (tmpErrorMessages != null) {
									pErrorMessages.AddRange(tmpErrorMessages);
								}

								tmpErrorMessages = new System.Collections.Generic.List<string>();
							}
						}

						if (pSubPackages.Database || pSubPackages.Planogram) {
							// A fresh Database object replaces any earlier one only when database
							// content is requested. Otherwise the field keeps its previous value.
							database = new Database(FullRepositoryPath, FullUnpackedPath);

							retCode = database.Open(pSubPackages.Database, pSubPackages.Planogram, out tmpErrorMessages);
							if ((retCode != GigaTouchGlobal.RetCodes.Ok)) {
								if ((pErrorMessages.Count > 0)) {
                                    pErrorMessages.Add(System.Environment.NewLine);
								}
								pErrorMessages.Add((GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode)));
								pErrorMessages.Add((GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine));
								if (tmpErrorMessages != null) {
									pErrorMessages.AddRange(tmpErrorMessages);
								}

								tmpErrorMessages = new System.Collections.Generic.List<string>();
							}
						}
						if (pSubPackages.Setup ) {
						}
						if (pSubPackages.Firmware ) {
						}
						if (pSubPackages.Unknown ) {
						}
					}

                    // This second validation block runs after the objects exist. For each of MMI
                    // and database, syntax is checked first, and the schema is checked only if
                    // syntax passed.
                    if (pSkipCheck == false) {
                        if (Program.CancelOperationRequested & (retCode == GigaTouchGlobal.RetCodes.Ok))
                        {
                            retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                        }
                        // Short-circuit && is used here so the check is skipped cleanly when no
                        // MMI object was created.
                        if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (mmi != null))
                        {
                            retCode = mmi.IsValidSyntax(out tmpErrorMessages);
                            if (retCode != GigaTouchGlobal.RetCodes.Ok)
                            {
                                if (pErrorMessages.Count > 0)
                                {
                                    pErrorMessages.Add(System.Environment.NewLine);
                                }
                                pErrorMessages.Add((GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode)));
                                pErrorMessages.Add((GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode)));
                                if (tmpErrorMessages != null)
                                {
                                    pErrorMessages.AddRange(tmpErrorMessages);
                                }
                                tmpErrorMessages = new System.Collections.Generic.List<string>();
                            }
                            if (Program.CancelOperationRequested & (retCode == GigaTouchGlobal.RetCodes.Ok))
                            {
                                retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                            }
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // The schema check runs only when syntax validation succeeded and
                                // no cancellation arrived in between.
                                retCode = mmi.IsValidSchema(out tmpErrorMessages);
                                if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    if (pErrorMessages.Count > 0)
                                    {
                                        pErrorMessages.Add(System.Environment.NewLine);
                                    }
                                    pErrorMessages.Add((GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode)));
                                    pErrorMessages.Add((GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode)));
                                    if (tmpErrorMessages != null)
                                    {
                                        pErrorMessages.AddRange(tmpErrorMessages);
                                    }
                                    tmpErrorMessages = new System.Collections.Generic.List<string>();
                                }
                            }
                        }

                        if (Program.CancelOperationRequested & (retCode == GigaTouchGlobal.RetCodes.Ok))
                        {
                            retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                        }
                        if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (database != null))
                        {
                            // The database goes through the same syntax-then-schema sequence as
                            // the MMI, and only when a Database object exists.
                            retCode = database.IsValidSyntax(out tmpErrorMessages);
                            if (retCode != GigaTouchGlobal.RetCodes.Ok)
                            {
                                if (pErrorMessages.Count > 0)
                                {
                                    pErrorMessages.Add(System.Environment.NewLine);
                                }
                                pErrorMessages.Add((GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode)));
                                pErrorMessages.Add((GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode)));
                                if (tmpErrorMessages != null)
                                {
                                    pErrorMessages.AddRange(tmpErrorMessages);
                                }
                                tmpErrorMessages = new System.Collections.Generic.List<string>();
                            }
                            if (Program.CancelOperationRequested & (retCode == GigaTouchGlobal.RetCodes.Ok))
                            {
                                retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                            }
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                retCode = database.IsValidSchema(out tmpErrorMessages);
                                if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    if (pErrorMessages.Count > 0)
                                    {
                                        pErrorMessages.Add(System.Environment.NewLine);
                                    }
                                    pErrorMessages.Add((GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode)));
                                    pErrorMessages.Add((GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode)));
                                    if (tmpErrorMessages != null)
                                    {
                                        pErrorMessages.AddRange(tmpErrorMessages);
                                    }
                                    tmpErrorMessages = new System.Collections.Generic.List<string>();
                                }
                            }
                        }
                        if (Program.CancelOperationRequested & (retCode == GigaTouchGlobal.RetCodes.Ok))
                        {
                            retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                        }
                        if (Program.CancelOperationRequested & (retCode == GigaTouchGlobal.RetCodes.Ok))
                        {
                            retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                        }
                        if (Program.CancelOperationRequested & (retCode == GigaTouchGlobal.RetCodes.Ok))
                        {
                            retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
                        }
                    }

                    // This is the last cancellation point before loading, and it applies whether
                    // or not the checks ran.
                    if (Program.CancelOperationRequested & (retCode == GigaTouchGlobal.RetCodes.Ok))
					retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
				if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
						if (pSubPackages.MMI || pSubPackages.Playlist || pSubPackages.Database || pSubPackages.Planogram ) {
							// Loading uses the mmi created at the open stage under the same
							// four-flag condition, so the object is present whenever this branch
							// runs.
							retCode = mmi.Load(pSubPackages.MMI, pSubPackages.Playlist, out tmpErrorMessages);
							if ((retCode != GigaTouchGlobal.RetCodes.Ok)) {
								if ((pErrorMessages.Count > 0)) {
                                    pErrorMessages.Add(System.Environment.NewLine);
								}
								pErrorMessages.Add((GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode)));
								pErrorMessages.Add((GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine));
								if (tmpErrorMessages != null) {
									pErrorMessages.AddRange(tmpErrorMessages);
								}

								tmpErrorMessages = new System.Collections.Generic.List<string>();
							}
						}

						if (pSubPackages.Database || pSubPackages.Planogram) {
							// The database content is loaded with the same Database and Planogram
							// flags that were used to open it.
							retCode = database.Load(pSubPackages.Database, pSubPackages.Planogram, out tmpErrorMessages);
							if ((retCode != GigaTouchGlobal.RetCodes.Ok)) {
								if ((pErrorMessages.Count > 0)) {
                                    pErrorMessages.Add(System.Environment.NewLine);
								}
								pErrorMessages.Add((GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode)));
								pErrorMessages.Add((GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine));
								if (tmpErrorMessages != null) {
									pErrorMessages.AddRange(tmpErrorMessages);
								}

								tmpErrorMessages = new System.Collections.Generic.List<string>();
							}
						}
						if (pSubPackages.Setup ) {
						}
						if (pSubPackages.Firmware  ) {
						}
						if (pSubPackages.Unknown  ) {
						}
					}

					// SetReady runs only on success. Any earlier failure other than cancellation
					// is rewritten to FailButTraced. For example, if Unpack failed with some error
					// code, the caller receives FailButTraced here and finds the specific problem
					// text in pErrorMessages.
					if (pSubPackages.MMI || pSubPackages.Playlist || pSubPackages.Database || pSubPackages.Planogram ) {
						if (((retCode == GigaTouchGlobal.RetCodes.Ok) & Program.CancelOperationRequested)) {
							retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
						}
						if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
							retCode = mmi.SetReady();
						} else if (retCode != GigaTouchGlobal.RetCodes.OperationCancelled) {
							retCode = GigaTouchGlobal.RetCodes.FailButTraced;
						}
					}

					// The same rewrite applies to the database. A code that is already
					// FailButTraced stays FailButTraced, and OperationCancelled passes through
					// unchanged.
					if ( pSubPackages.Database || pSubPackages.Planogram)
					{
						if ((retCode == GigaTouchGlobal.RetCodes.Ok) & Program.CancelOperationRequested)
						{
							retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
						}
						if ((retCode == GigaTouchGlobal.RetCodes.Ok))
						{
							retCode = database.SetReady();
						}
						else if (retCode != GigaTouchGlobal.RetCodes.OperationCancelled) 
						{
							retCode = GigaTouchGlobal.RetCodes.FailButTraced;
						}
					}
					if ( pSubPackages.Setup)
					{
					}
					if ( pSubPackages.Firmware)
					{
					}
					if ( pSubPackages.Unknown)
					{
					}

					// The current language is taken from the MMI default whenever an MMI object
					// exists, even if an earlier stage failed.
					if ((mmi != null)) {
						CurrentLanguageId = mmi.DefaultLanguageId;
					}

					if (pLoadAdditionalInfo) {
						// Exactly the language whose Id matches CurrentLanguageId is marked
						// Active, and every other one is set inactive.
						if ((Languages != null) && (Languages.Languages != null)) foreach (GigaTouch.XmlConversion.XmlCommon_Language currentLanguage in Languages.Languages)
						{
							currentLanguage.Active = (CurrentLanguageId == currentLanguage.Id);
						}

						// With three languages, the list holds six ids in the order picture,
						// pressed, picture, pressed, picture, pressed.
						if ((LanguagesAreIntoMMI)) {
							idImages = new System.Collections.Generic.List<int>();
							if (((Languages != null) && (Languages.Languages != null))) {
								int i = 0;
								for (i = 0; i < (Languages.Languages.Count); i++) {
									idImages.Add(Languages.Languages[i].PictureId);
									idImages.Add(Languages.Languages[i].PressedPictureId);
								}
							}
						} else {
							idImages = null;
						}

						if (pSubPackages.MMI || pSubPackages.Playlist || pSubPackages.Database || pSubPackages.Planogram ) {
							if (((retCode == GigaTouchGlobal.RetCodes.Ok) & Program.CancelOperationRequested)) {
								retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
							}
							if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
								// The MMI's additional-info load writes the playlist-fix and
								// globals-edited flags straight into the caller's out parameters.
								retCode = mmi.LoadAdditionalInfo(pSubPackages.MMI, pSubPackages.Playlist, idImages, out pSolvedPlaylistIssues, out pGlobalsEdited, out tmpErrorMessages);
								if ((retCode != GigaTouchGlobal.RetCodes.Ok)) {
									if ((pErrorMessages.Count > 0)) {
                                        pErrorMessages.Add(System.Environment.NewLine);
									}
									pErrorMessages.Add((GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode)));
									pErrorMessages.Add((GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode)));
									if (tmpErrorMessages != null) {
										pErrorMessages.AddRange(tmpErrorMessages);
									}

									tmpErrorMessages = new System.Collections.Generic.List<string>();
								}
							}

							// Unused playlist files are queued only when the MMI itself was
							// requested. The list is created on demand and appended to, so queued
							// entries from earlier calls are kept.
							if ((retCode == GigaTouchGlobal.RetCodes.Ok) & pSubPackages.MMI) {
								if ((filesToDeleteOnSave == null)) {
									filesToDeleteOnSave = new System.Collections.Generic.List<string>();
								}
								filesToDeleteOnSave.AddRange(mmi.GetUnusedPlaylistsFiles(FullRepositoryPath, FullUnpackedPath));
							}
						}
						if (pSubPackages.Database || pSubPackages.Planogram ) {
							if (((retCode == GigaTouchGlobal.RetCodes.Ok) & Program.CancelOperationRequested)) {
								retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
							}
							if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
								// The database's additional info needs the MMI's four storage
								// paths, which is why an MMI object is always created for Database
								// or Planogram requests.
								retCode = database.LoadAdditionalInfo(pSubPackages.Database, pSubPackages.Planogram, mmi.FlashPath, mmi.SDCardPath, mmi.HddPath, mmi.UsbPath, out tmpErrorMessages);
								if ((retCode != GigaTouchGlobal.RetCodes.Ok)) {
									if ((pErrorMessages.Count > 0)) {
                                        pErrorMessages.Add(System.Environment.NewLine);
									}
									pErrorMessages.Add((GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode)));
									pErrorMessages.Add((GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode)));
									if (tmpErrorMessages != null) {
										pErrorMessages.AddRange(tmpErrorMessages);
									}

									tmpErrorMessages = new System.Collections.Generic.List<string>();
								}
							}

							// Unused database files are queued for deletion only when the Database
							// part, not just Planogram, was requested.
							if ((retCode == GigaTouchGlobal.RetCodes.Ok) & pSubPackages.Database) {
								if ((filesToDeleteOnSave == null)) {
									filesToDeleteOnSave = new System.Collections.Generic.List<string>();
								}
								filesToDeleteOnSave.AddRange(database.GetUnusedDatabaseFiles());
							}
						}
						if (pSubPackages.Setup ) {
						}

						if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
							// The package review is built only after both MMI and database content
							// are fully loaded, from the same four requested flags.
							retCode = LoadPackageReview(pSubPackages.MMI, pSubPackages.Playlist, pSubPackages.Database, pSubPackages.Planogram);
						}

						// When loading the MMI edited the globals, the review marks the globals
						// file's group as edited and flags the MMI sub-package as edited.
						if ((retCode == GigaTouchGlobal.RetCodes.Ok) & pGlobalsEdited) {
							packageReview.SetGroupEdited(mmi.GlobalXml.FullFileName, true);
							packageReview.EditedSubPackages.MMI = true;
						}

						if ((retCode == GigaTouchGlobal.RetCodes.Ok) & pSubPackages.MMI) {
							// Font definitions are loaded only when the MMI part was requested.
							retCode = LoadFontDefinitions();
						}

						// Each overload flag is the review's answer for the matching MMI storage
						// size. On any failure the flags keep the false values set at the start.
						if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
							pFlashOverload = packageReview.IsFlashOverloaded(mmi.FlashSize);
							pSDOverload = packageReview.IsSDOverloaded(mmi.SDCardSize);
							pHddOverload = packageReview.IsHddOverloaded(mmi.HddSize);
							pUsbOverload = packageReview.IsUsbOverloaded(mmi.UsbSize);
						}
					}

					if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
						// Ready is reached only when every stage returned Ok.
						status = GigaTouchGlobal.PackageStatus.Ready;
					}
				}
			} catch (System.Exception e) {
				// Any exception ends the method with the code returned by WriteException. The out
				// values keep whatever was assigned before the throw.
				retCode = GigaTouchGlobal.WriteException(e);
			}
			return retCode;
		}


		/// <summary>
		///   reloadDatabase
		/// </summary>
		/// <returns></returns>
		/// <remarks></remarks>
		public GigaTouchGlobal.RetCodes ReloadDatabase()
		{
			// Reloads only the database part: its content, readiness, additional info and review.
			// It reuses the mmi storage paths and the structure's sub-package flags from the
			// earlier open. Detail messages from the stages are not passed back, so the caller
			// receives only the return code.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			System.Collections.Generic.List<string> tmpErrorMessages = new System.Collections.Generic.List<string>();
			try {
				if (((retCode == GigaTouchGlobal.RetCodes.Ok) & Program.CancelOperationRequested)) {
					retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
				}
				if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
					// The flags request Database content without Planogram, matching the argument
					// order used by Open.
					retCode = database.Load(true, false, out tmpErrorMessages);
				}
				if (((retCode == GigaTouchGlobal.RetCodes.Ok) & Program.CancelOperationRequested)) {
					retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
				}
				// As in Open, a failure other than cancellation is rewritten to FailButTraced
				// before the remaining stages are skipped.
				if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
					retCode = database.SetReady();
				} else if (retCode != GigaTouchGlobal.RetCodes.OperationCancelled) {
					retCode = GigaTouchGlobal.RetCodes.FailButTraced;
				}
				if (((retCode == GigaTouchGlobal.RetCodes.Ok) & Program.CancelOperationRequested)) {
					retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
				}
				if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
					// This needs the mmi object from an earlier Open, because the database's
					// additional info reads the MMI storage paths.
					retCode = database.LoadAdditionalInfo(true, false, mmi.FlashPath, mmi.SDCardPath, mmi.HddPath, mmi.UsbPath, out tmpErrorMessages);
				}

				if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
					// The deletion list is created on demand and appended to.
					if ((filesToDeleteOnSave == null)) {
						filesToDeleteOnSave = new System.Collections.Generic.List<string>();
					}
					filesToDeleteOnSave.AddRange(database.GetUnusedDatabaseFiles());
				}

				if (((retCode == GigaTouchGlobal.RetCodes.Ok) & Program.CancelOperationRequested)) {
					retCode = GigaTouchGlobal.RetCodes.OperationCancelled;
				}
				if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
					// The review is rebuilt from what the package structure contains, not from a
					// caller selection.
					retCode = LoadPackageReview(structure.SubPackages.MMI, structure.SubPackages.Playlist, structure.SubPackages.Database, structure.SubPackages.Planogram);

					// After a reload, the product, category, promotion and planogram content types
					// are all flagged as edited.
					SetEdited(GigaTouchGlobal.PackageContentType.ProductSettings);
					SetEdited(GigaTouchGlobal.PackageContentType.ProductSelectionPicture);
					SetEdited(GigaTouchGlobal.PackageContentType.ProductInfoPicture);
					SetEdited(GigaTouchGlobal.PackageContentType.CategoryPicture);
					SetEdited(GigaTouchGlobal.PackageContentType.CategorySettings);
					SetEdited(GigaTouchGlobal.PackageContentType.PromotionSettings);
					SetEdited(GigaTouchGlobal.PackageContentType.Planograms);
				}

				if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
					if ((filesToDeleteOnSave == null)) {
						filesToDeleteOnSave = new System.Collections.Generic.List<string>();
					}
					filesToDeleteOnSave.AddRange(database.GetUnusedDatabaseFiles());
				}

				if ((retCode == GigaTouchGlobal.RetCodes.Ok)) {
					// Ready is set only when the whole reload succeeded.
					status = GigaTouchGlobal.PackageStatus.Ready;
				}
			} catch (System.Exception e) {
				retCode = GigaTouchGlobal.WriteException(e);
			}
			return retCode;
		}

		/// <summary>
		///   isValidName
		/// </summary>
		/// <param name="tmpErrorMessages"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public GigaTouchGlobal.RetCodes IsValidName(out System.Collections.Generic.List<string> tmpErrorMessages)
		{
			// Returns FileNameInvalid with one explanatory message when the name contains
			// characters not allowed, and Ok with an empty list otherwise.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			string invalidStrings = "";

			tmpErrorMessages = new System.Collections.Generic.List<string>();
			try {
				// The string manager returns the offending characters it finds in the name. Any
				// non-empty result marks the name invalid.
				invalidStrings = GigaTouch.GTGlobal.StringManager.InvalidCharsInName(name);

				if (invalidStrings != "") {
					// The message combines two localized texts and lists the offending characters
					// in parentheses.
					tmpErrorMessages.Add((GigaTouch.Localization.LocalizationManager.GetString("MMINameCheck") + ": (" + GigaTouch.Localization.LocalizationManager.GetString("UnacceptableCharsFound") + ": "
                                        + invalidStrings + " )"));
					retCode = GigaTouchGlobal.RetCodes.FileNameInvalid;
				}
			} catch (System.Exception e) {
				// An exception during the check is reported through WriteException, and its code
				// replaces the result.
				retCode = GigaTouchGlobal.WriteException(e);
			}
			return retCode;
		}
		#endregion
		#region "Package-related functions"
		#endregion
	}
}
