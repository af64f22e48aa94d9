/*
 * Reads localized message texts from two XML message files, forwards named values into the MMI's
 * global XML store, and validates an MMI package in a full or a fast mode. Both checks run a fixed
 * chain for an MMI that is not yet opened: create a new MMI, set paths, check version, check
 * structure, open. Each step runs only while retCode is still Ok and
 * Program.CancelOperationRequested is false. The full check then adds syntax, schema, load and
 * SetReady steps, while the fast check only loads the global XML. Most failed steps append a
 * localized TestResult to pResults, and on success the structure flags decide whether MMI and
 * playlist repository sub-nodes are built from the opened MMI's properties.
 */
namespace GigaTouch.Package {
    using GigaTouch;
    using GigaTouch.GTGlobal;
    using GigaTouch.Localization;
    using GigaTouch.XmlConversion;
    using static GigaTouchGlobal;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public partial class MMI {
        #region F/M
        /// <summary>
        /// Looks up each id of pMessageIds for language pLanguageId, searching MessagesTS.xml
        /// before MessagesVM.xml in pMessagesPath, and returns the texts in pMessageValues at the
        /// same index as their id. Failures are checked in order: a missing folder gives
        /// FolderDoesNotExist, either file missing gives FileDoesNotExist, and null pMessageIds
        /// gives Fail. In those three cases pMessageValues stays null. Codes from Open and Load
        /// pass straight through as the return value.
        /// </summary>
        public static RetCodes ForceMessagesRead(string pMessagesPath, int pLanguageId, List<int> pMessageIds, out List<string> pMessageValues) {
            RetCodes retCode = RetCodes.Ok;
            List<string> details = null;

            // Assigned before any check because the out parameter must be set on every return
            // path, including the early failures.
            pMessageValues = null;

            if (Directory.Exists(pMessagesPath)) {
                // Both files must exist, so a single missing file fails the whole call before
                // anything is opened.
                if (File.Exists(pMessagesPath + "\\MessagesTS.xml") && File.Exists(pMessagesPath + "\\MessagesVM.xml")) {
                    // An empty but non-null list still opens and loads both files and returns an
                    // empty list with Ok.
                    if (pMessageIds != null) {
                        // From here on the caller gets a non-null list. If an open or load fails,
                        // or a message body is missing, it stays empty rather than holding one
                        // null per id.
                        pMessageValues = new List<string>();

                        XmlMessagesTS xmlMessagesTS = new XmlMessagesTS();
                        XmlMessagesVM xmlMessagesVM = new XmlMessagesVM();
                        // Both files are opened before either is loaded. The details from Open are
                        // not passed to the caller, and the VM open overwrites the TS details.
                        retCode = xmlMessagesTS.Open(pMessagesPath, "MessagesTS.xml", out details);

                        if (retCode == RetCodes.Ok) {
                            retCode = xmlMessagesVM.Open(pMessagesPath, "MessagesVM.xml", out details);
                        }

                        if (retCode == RetCodes.Ok) {
                            // TS is loaded before VM. A TS load failure skips the VM load and
                            // returns the TS code.
                            retCode = xmlMessagesTS.Load(pMessagesPath);
                            if (retCode == RetCodes.Ok) {
                                retCode = xmlMessagesVM.Load(pMessagesPath);
                            }

                            if (retCode == RetCodes.Ok) {
                                //imposto gli array come valori nulli
                                XmlCommon_Message xmlMessage = null;
                                XmlCommon_MessageText xmlMessageText = null;
                                // Every level down to both message lists must be present. If any
                                // is null, no lookup happens and pMessageValues is returned empty
                                // with Ok.
                                if (xmlMessagesTS != null && xmlMessagesVM != null && xmlMessagesTS.Body != null && xmlMessagesVM.Body != null && xmlMessagesTS.Body.Messages != null && xmlMessagesVM.Body.Messages != null && xmlMessagesTS.Body.Messages.Messages != null && xmlMessagesVM.Body.Messages.Messages != null) {
                                    // Pre-filled with one null per id so results can be stored by
                                    // index, and ids with no match or no text in the language stay
                                    // null. Example: for ids [10, 20], where 10 has text in the
                                    // language in TS and 20 is in neither file, the result is
                                    // [text of 10, null].
                                    pMessageValues = new List<string>(pMessageIds.Count);
                                    for (int i = 0; i < pMessageIds.Count; i++) {
                                        pMessageValues.Add(null);
                                    }

                                    //cerco i messaggi e li assegno ai valore
                                    for (int i = 0; i < pMessageIds.Count; i++) {
                                        // VM is searched only when TS has no message with this id.
                                        // So an id present in both files always takes the TS
                                        // entry, even when that TS message has no text in the
                                        // requested language, and the VM entry is then not tried.
                                        // A duplicate id is looked up again and fills each of its
                                        // positions.
                                        xmlMessage = xmlMessagesTS.Body.Messages.Messages.Find(delegate (XmlCommon_Message msg) { return (msg.Id == pMessageIds[i]); });
                                        if (xmlMessage == null)
                                            xmlMessage = xmlMessagesVM.Body.Messages.Messages.Find(delegate (XmlCommon_Message msg) { return (msg.Id == pMessageIds[i]); });

                                        if (xmlMessage != null) {
                                            // Find returns the first text whose LanguageId
                                            // matches, so later texts for the same language are
                                            // ignored.
                                            xmlMessageText = xmlMessage.MessageTextList.Find(delegate (XmlCommon_MessageText txt) { return txt.LanguageId == pLanguageId; });
                                            if (xmlMessageText != null)
                                                pMessageValues[i] = xmlMessageText.Text;
                                        }
                                    }
                                }

                                // Close is reached only on the path where both opens and both
                                // loads returned Ok.
                                xmlMessagesTS.Close();
                                xmlMessagesVM.Close();
                            }
                        }
                    } else {
                        // A null id list is the only case that returns Fail.
                        retCode = RetCodes.Fail;
                    }
                } else {
                    retCode = RetCodes.FileDoesNotExist;
                }
            } else {
                retCode = RetCodes.FolderDoesNotExist;
            }
            return retCode;
        }

        /// <summary>
        /// Setto i campi globali
        /// </summary>
        public void SetGlobals(string pVariableName, Int32 pValueToSet) {
            // Each SetGlobals overload forwards to globalXml's overload for the same value type.
            // When globalXml is null the call does nothing and reports nothing, so the value is
            // not stored anywhere.
            if (this.globalXml != null) {
                this.globalXml.SetGlobals(pVariableName, pValueToSet);
            }
        }
        /// <summary>
        /// Setto i campi globali
        /// </summary>
        public void SetGlobals(string pVariableName, string pValueToSet) {
            if (this.globalXml != null) {
                this.globalXml.SetGlobals(pVariableName, pValueToSet);
            }
        }
        /// <summary>
        /// Setto i campi globali
        /// </summary>
        public void SetGlobals(string pVariableName, List<Int32> pValuesToSet) {
            // The list is handed on as given. Whether globalXml keeps that reference or copies it
            // is decided by globalXml.
            if (this.globalXml != null) {
                this.globalXml.SetGlobals(pVariableName, pValuesToSet);
            }
        }
        /// <summary>
        /// Setto i campi globali
        /// </summary>
        public void SetGlobals(string pVariableName, List<bool> pValuesToSet) {
            if (this.globalXml != null) {
                this.globalXml.SetGlobals(pVariableName, pValuesToSet);
            }
        }
        /// <summary>
        /// Aggiorno gli stati delle variabili delle categorie
        /// </summary>
        public void SetCategoryGlobals()
        {
            //Category
            this.SetGlobals("CategoryButtonEnabled", this.categoryButtonEnabled);
            // Each call picks its SetGlobals overload from the declared type of the field passed.
            // Like those overloads, nothing is written while globalXml is null.
            this.SetGlobals("CategoryButtonPictureOffset", this.categoryButtonPictureOffset);
            this.SetGlobals("CategoryButtonBrandOffset", this.categoryButtonBrandOffset);
            this.SetGlobals("CategoryButtonLabelOffset", this.categoryButtonLabelOffset);
        }
        /// <summary>
        /// Aggiorno gli stati delle variabili delle proposte battery
        /// </summary>
        public void SetBatteryPromoGlobals()
        {
            //Promo
            this.SetGlobals("PromoButtonEnabled", this.batteryPromoButtonEnabled);
            // The battery promo fields are written under the generic Promo names, without a
            // battery prefix, so the store receives them as the Promo values.
            this.SetGlobals("PromoButtonPictureOffset", this.batteryPromoButtonPictureOffset);
            this.SetGlobals("PromoButtonLabelOffset", this.batteryPromoButtonLabelOffset);
        }

        /// <summary>
        /// Checks at RepositoryPath with pErrorInMessages set to true, so failures are remapped to
        /// FailButTraced or TestNotPassed, and the sub-nodes are discarded. If this instance is not
        /// opened, the static overload builds a separate MMI from RepositoryPath and checks that
        /// one instead of this object.
        /// </summary>
        public RetCodes FullCheck(out List<TestResult> pResults) {
            MMIRepositorySubNode mmiDummySubNode = null;
            PlaylistRepositorySubNode playlistDummySubNode = null;
            return FullCheck(this, this.RepositoryPath, true, out mmiDummySubNode, out playlistDummySubNode, out pResults);
        }
        /// <summary>
        /// Passing null for the MMI makes the static overload create and open its own MMI from
        /// pFullMMIName, and close it if the result is Ok.
        /// </summary>
        public static RetCodes FullCheck(string pFullMMIName, bool pErrorInMessages, out MMIRepositorySubNode pMMISubNode, out PlaylistRepositorySubNode pPlaylistSubNode , out List<TestResult> pResults) {
            return MMI.FullCheck(null, pFullMMIName, pErrorInMessages, out pMMISubNode, out pPlaylistSubNode, out pResults);
        }

        /// <summary>
        /// If the pMMI parameter is null, it loads the Full MMI it in the temporary folder and checks it, otherwise it uses the passed and pre-opened MMI 
        /// </summary>
        public static RetCodes FullCheck(MMI pMMI, string pFullMMIName, bool pErrorInMessages, out MMIRepositorySubNode pMMISubNode, out PlaylistRepositorySubNode pPlaylistSubNode, out List<TestResult> pResults) {
            // retCode gates the whole chain. The first failure or cancellation skips every later
            // step, and each step that records a TestResult also leaves retCode non-Ok, so
            // pResults ends with at most one entry.
            RetCodes retCode = RetCodes.Ok;
            List<string> destinationFolders = new List<string>();
            TestResult testResult = null;
            // Set together with every recorded TestResult. At the end it decides between
            // TestNotPassed and FailButTraced.
            Boolean isErrorInMMI = false;
            // Marks an MMI created here, so that only this one is closed at the end.
            Boolean needToOpenMMI = false;
            // Both flags are filled only by IsValidStructure, which runs only for a newly created
            // MMI. With an already opened pMMI both stay false and no sub-node is produced.
            Boolean structureNode = false;
            Boolean playlistNode = false;

            //initialization
            pResults = new List<TestResult>();
            pMMISubNode = null;
            pPlaylistSubNode = null;
            pResults = new List<TestResult>();

            try {
                // A non-null pMMI that is not opened is not used: it is replaced by a new MMI
                // built from pFullMMIName.
                if (pMMI == null || !pMMI.statusOpened) {
                    needToOpenMMI = true;
                    //Se l'MMI non è aperto crea tutto quello che serve per i check
                    string fileName = pFullMMIName.EndsWith("bin") ? SystemUtil.GetFileName_noExt(pFullMMIName) : SystemUtil.GetFileName_Ext(pFullMMIName);
                    string repositoryPath = SystemUtil.GetFilePath(pFullMMIName);

                    // The new MMI is built with the temporary file path supplied by
                    // TemporaryFilesManager.
                    pMMI = new MMI(pFullMMIName, TemporaryFilesManager.TempFileNameWithPath);
                    // The cancel flag is polled before each step, so a request stops the chain at
                    // the next step boundary. The method then returns OperationCancelled, which
                    // the end mapping leaves unchanged, and nothing is closed.
                    if (retCode == RetCodes.Ok && Program.CancelOperationRequested) {
                        retCode = RetCodes.OperationCancelled;
                    }
                    if (retCode == RetCodes.Ok) {
                        // A SetPaths failure builds Problem and Solution text in
                        // destinationFolders but records no TestResult and leaves isErrorInMMI
                        // false. With pErrorInMessages it therefore ends as FailButTraced, even
                        // for a super user.
                        retCode = pMMI.SetPaths(pFullMMIName);
                        if (retCode != RetCodes.Ok) {
                            if (destinationFolders.Count > 0) {
                                destinationFolders.Add(Environment.NewLine);
                            }
                            destinationFolders.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                            destinationFolders.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                            destinationFolders.AddRange(destinationFolders);
                        }
                    }

                    if (retCode == RetCodes.Ok && Program.CancelOperationRequested) {
                        retCode = RetCodes.OperationCancelled;
                    }
                    if (retCode == RetCodes.Ok) {
                        // NoVersionAvailable is not recorded as a failure, yet it leaves retCode
                        // non-Ok. Structure, open and the later checks are therefore skipped, and
                        // the end mapping treats it like a failure with isErrorInMMI false.
                        retCode = pMMI.IsValidVersion(out destinationFolders);
                        if (retCode != RetCodes.Ok && retCode != RetCodes.NoVersionAvailable) {
                            isErrorInMMI = true;
                            // Every recorded failure follows one pattern: a localized title, the
                            // step's detail lines and Errors status. Version, open and load
                            // failures also get Problem and Solution lines derived from retCode.
                            testResult = new TestResult();
                            testResult.Title = LocalizationManager.GetString("MMIOperation_VersionCheck");
                            testResult.AddDetail(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                            testResult.AddDetail(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                            testResult.AddDetails(destinationFolders);

                            testResult.Status = GigaTouchGlobal.TestResultStatus.Errors;
                            pResults.Add(testResult);
                            testResult = null;
                            destinationFolders = new List<string>();
                        }
                    }

                    if (retCode == RetCodes.Ok && Program.CancelOperationRequested) {
                        retCode = RetCodes.OperationCancelled;
                    }
                    if (retCode == RetCodes.Ok) {
                        // IsValidStructure also reports, through structureNode and playlistNode,
                        // which sub-nodes are to be built. MMINotFound is not recorded, but it
                        // still skips every later step.
                        retCode = pMMI.IsValidStructure(out structureNode, out playlistNode, out destinationFolders);
                        if (retCode != RetCodes.Ok && retCode != RetCodes.MMINotFound) {
                            isErrorInMMI = true;
                            testResult = new TestResult();
                            testResult.Title = LocalizationManager.GetString("MMIOperation_StructureCheck");
                            testResult.AddDetails(destinationFolders);

                            testResult.Status = GigaTouchGlobal.TestResultStatus.Errors;
                            pResults.Add(testResult);
                            testResult = null;
                            destinationFolders = new List<string>();
                        }
                    }

                    if (retCode == RetCodes.Ok && Program.CancelOperationRequested) {
                        retCode = RetCodes.OperationCancelled;
                    }
                    if (retCode == RetCodes.Ok) {
                        retCode = pMMI.Open(structureNode, playlistNode, out destinationFolders);
                        if (retCode != RetCodes.Ok) {
                            isErrorInMMI = true;
                            testResult = new TestResult();
                            testResult.Title = LocalizationManager.GetString("MMIOperation_Open");
                            testResult.AddDetail(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                            testResult.AddDetail(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                            testResult.AddDetails(destinationFolders);

                            testResult.Status = GigaTouchGlobal.TestResultStatus.Errors;
                            pResults.Add(testResult);
                            testResult = null;
                            destinationFolders = new List<string>();
                        }
                    }
                }

                if (retCode == RetCodes.Ok && Program.CancelOperationRequested) {
                    retCode = RetCodes.OperationCancelled;
                }
                if (retCode == RetCodes.Ok) {
                    // Syntax, schema and load run both for a newly created MMI and for a
                    // caller-supplied opened one.
                    retCode = pMMI.IsValidSyntax(out destinationFolders);
                    if (retCode != RetCodes.Ok) {
                        isErrorInMMI = true;
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("MMIOperation_SyntaxCheck");
                        testResult.AddDetails(destinationFolders);
                        testResult.Status = GigaTouchGlobal.TestResultStatus.Errors;
                        pResults.Add(testResult);
                        testResult = null;
                        destinationFolders = new List<string>();
                    }

                    if (retCode == RetCodes.Ok && Program.CancelOperationRequested) {
                        retCode = RetCodes.OperationCancelled;
                    }
                    // The schema check runs only in command-line mode, and only while the syntax
                    // and cancel checks have left retCode Ok.
                    if (retCode == RetCodes.Ok && Program.CommandLineMode) {
                        retCode = pMMI.IsValidSchema(out destinationFolders);
                        if (retCode != RetCodes.Ok) {
                            isErrorInMMI = true;
                            testResult = new TestResult();
                            testResult.Title = LocalizationManager.GetString("MMIOperation_SchemaCheck");
                            testResult.AddDetails(destinationFolders);

                            testResult.Status = GigaTouchGlobal.TestResultStatus.Errors;
                            pResults.Add(testResult);
                            testResult = null;
                            destinationFolders = new List<string>();
                        }
                    }
                }

                if (retCode == RetCodes.Ok && Program.CancelOperationRequested) {
                    retCode = RetCodes.OperationCancelled;
                }
                if (retCode == RetCodes.Ok) {
                    retCode = pMMI.Load(true, true, out destinationFolders);
                    if (retCode != RetCodes.Ok) {
                        isErrorInMMI = true;
                        testResult = new TestResult();
                        testResult.Title = LocalizationManager.GetString("MMIOperation_Load");
                        testResult.AddDetail(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                        testResult.AddDetail(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                        testResult.AddDetails(destinationFolders);

                        testResult.Status = GigaTouchGlobal.TestResultStatus.Errors;
                        pResults.Add(testResult);
                        testResult = null;
                        destinationFolders = new List<string>();
                    }
                }

                if (retCode == RetCodes.Ok && Program.CancelOperationRequested) {
                    retCode = RetCodes.OperationCancelled;
                }
                // SetReady runs only when every step passed. Its code becomes the result, and a
                // SetReady failure is returned as it is, without remapping.
                if (retCode == RetCodes.Ok) {
                    retCode = pMMI.SetReady();
                } else if (pErrorInMessages && retCode != RetCodes.OperationCancelled) {
                    if (isErrorInMMI) {
                        if (Program.SuperUser) {
                            retCode = RetCodes.TestNotPassed;
                        } else {
                            retCode = RetCodes.FailButTraced;
                        }
                    } else {
                        retCode = RetCodes.FailButTraced;
                    }
                }

                // Sub-nodes are built only on full success, from the properties of the opened MMI.
                if (retCode == RetCodes.Ok) {
                    if (structureNode) {
                        pMMISubNode = new MMIRepositorySubNode();
                        pMMISubNode.Description = pMMI.Description;
                        pMMISubNode.StructureVersion = pMMI.StructureVersion;
                        pMMISubNode.MachineType = pMMI.MachineType;
                        pMMISubNode.MachineVersion = pMMI.MachineVersion;
                        pMMISubNode.MMIModel = pMMI.MMIModel;
                        // isErrorInMMI is true here only if a step set it while leaving retCode
                        // Ok. The node is then marked Error and the result becomes TestNotPassed.
                        if (isErrorInMMI) {
                            retCode = RetCodes.TestNotPassed;
                            pMMISubNode.Status = PackageSubPackageStatus.Error;
                        } else {
                            pMMISubNode.Status = PackageSubPackageStatus.Ok;
                        }
                    }
                    // Needs both HasPlaylists and the structure check's flag. The
                    // non-short-circuit & evaluates HasPlaylists even when playlistNode is false.
                    if (pMMI.HasPlaylists & playlistNode) {
                        pPlaylistSubNode = new PlaylistRepositorySubNode();
                        // A playlist machine type of "FF" falls back to the MMI's machine type. A
                        // playlist structure version equal to DefaultValue_Version falls back to
                        // the MMI's structure version.
                        pPlaylistSubNode.MachineType = pMMI.PlaylistMachineType == "FF" ? pMMI.MachineType : pMMI.PlaylistMachineType;
                        pPlaylistSubNode.StructureVersion = pMMI.PlaylistStructureVersion == GigaTouchGlobal.DefaultValue_Version ? pMMI.StructureVersion : pMMI.PlaylistStructureVersion; 
                        if (isErrorInMMI) {
                            pPlaylistSubNode.Status = PackageSubPackageStatus.Error;
                        } else {
                            pPlaylistSubNode.Status = PackageSubPackageStatus.Ok;
                        }
                    }
                }
                // A MMINotFound left by the checks survives to here only when pErrorInMessages is
                // false. It then becomes Ok, with no sub-nodes and an empty pResults.
                if (retCode == RetCodes.MMINotFound) {
                    retCode = RetCodes.Ok;
                }
                // The created MMI is closed only when the result is Ok; after a failure, a
                // cancellation or an exception it is not closed here. A caller-supplied MMI is not
                // closed by this method.
                if (needToOpenMMI && retCode == RetCodes.Ok) {
                    retCode = pMMI.Close();
                }
            } catch (Exception e) {
                // An exception replaces the result with the code from WriteException, and any
                // TestResult already added stays in pResults.
                retCode = GigaTouchGlobal.WriteException(e);
            }

            return retCode;
        }

        /// <summary>
        /// Same wrapper shape as the FullCheck instance overload, but pErrorInMessages has no
        /// effect anywhere in FastCheck.
        /// </summary>
        public RetCodes FastCheck(out List<TestResult> pResults) {
            MMIRepositorySubNode mmiDummySubNode = null;
            PlaylistRepositorySubNode playlistDummySubNode = null;
            return FastCheck(this, this.RepositoryPath, true, out mmiDummySubNode, out playlistDummySubNode, out pResults);
        }
        public static RetCodes FastCheck(string pFullMMIName, bool pErrorInMessages, out MMIRepositorySubNode pMMISubNode, out PlaylistRepositorySubNode pPlaylistSubNode, out List<TestResult> pResults) {
            return MMI.FastCheck(null, pFullMMIName, pErrorInMessages, out pMMISubNode, out pPlaylistSubNode, out pResults);
        }
        /// <summary>
        /// Runs the same create, set paths, version, structure and open chain as FullCheck, then
        /// loads the global XML in place of the syntax, schema, load and SetReady steps. Unlike
        /// FullCheck, failing codes are returned unchanged rather than remapped. For an already
        /// opened pMMI no step runs at all, so the call returns Ok with empty results and no
        /// sub-nodes.
        /// </summary>
        public  static RetCodes FastCheck(MMI pMMI, string pFullMMIName, bool pErrorInMessages, out MMIRepositorySubNode pMMISubNode, out PlaylistRepositorySubNode pPlaylistSubNode, out List<TestResult> pResults) {
            RetCodes retCode = RetCodes.Ok;
            List<string> destinationFolders = new List<string>();
            TestResult testResult = null;
            Boolean isErrorInMMI = false;
            Boolean needToOpenMMI = false;
            Boolean structureNode = false;
            Boolean playlistNode = false;

            //initialization
            pMMISubNode = null;
            pPlaylistSubNode = null;
            pResults = new List<TestResult>();

            try {
                if (pMMI == null || !pMMI.statusOpened) {
                    needToOpenMMI = true;
                    //Se l'MMI non è aperto crea tutto quello che serve per i check
                    string fileName = pFullMMIName.EndsWith("bin") ? SystemUtil.GetFileName_noExt(pFullMMIName) : SystemUtil.GetFileName_Ext(pFullMMIName);
                    string repositoryPath = SystemUtil.GetFilePath(pFullMMIName);

                    pMMI = new MMI(pFullMMIName, TemporaryFilesManager.TempFileNameWithPath);
                    if (retCode == RetCodes.Ok && Program.CancelOperationRequested) {
                        retCode = RetCodes.OperationCancelled;
                    }
                    if (retCode == RetCodes.Ok) {
                        retCode = pMMI.SetPaths(pFullMMIName);
                        if (retCode != RetCodes.Ok) {
                            if (destinationFolders.Count > 0) {
                                destinationFolders.Add(Environment.NewLine);
                            }
                            destinationFolders.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                            destinationFolders.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                            destinationFolders.AddRange(destinationFolders);
                        }
                    }

                    if (retCode == RetCodes.Ok && Program.CancelOperationRequested) {
                        retCode = RetCodes.OperationCancelled;
                    }
                    if (retCode == RetCodes.Ok) {
                        retCode = pMMI.IsValidVersion(out destinationFolders);
                        // Unlike FullCheck, NoVersionAvailable is recorded here as a version
                        // failure.
                        if (retCode != RetCodes.Ok) {
                            isErrorInMMI = true;
                            testResult = new TestResult();
                            testResult.Title = LocalizationManager.GetString("MMIOperation_VersionCheck");
                            testResult.AddDetail(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                            testResult.AddDetail(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                            testResult.AddDetails(destinationFolders);

                            testResult.Status = GigaTouchGlobal.TestResultStatus.Errors;
                            pResults.Add(testResult);
                            testResult = null;
                            destinationFolders = new List<string>();
                        }
                    }

                    if (retCode == RetCodes.Ok && Program.CancelOperationRequested) {
                        retCode = RetCodes.OperationCancelled;
                    }
                    if (retCode == RetCodes.Ok) {
                        retCode = pMMI.IsValidStructure(out structureNode, out playlistNode, out destinationFolders);
                        if (retCode != RetCodes.Ok && retCode != RetCodes.MMINotFound) {
                            isErrorInMMI = true;
                            testResult = new TestResult();
                            testResult.Title = LocalizationManager.GetString("MMIOperation_StructureCheck");
                            testResult.AddDetails(destinationFolders);

                            testResult.Status = GigaTouchGlobal.TestResultStatus.Errors;
                            pResults.Add(testResult);
                            testResult = null;
                            destinationFolders = new List<string>();
                        }
                    }

                    if (retCode == RetCodes.Ok && Program.CancelOperationRequested) {
                        retCode = RetCodes.OperationCancelled;
                    }
                    if (retCode == RetCodes.Ok) {
                        retCode = pMMI.Open(structureNode, playlistNode, out destinationFolders);
                        if (retCode != RetCodes.Ok) {
                            isErrorInMMI = true;
                            testResult = new TestResult();
                            testResult.Title = LocalizationManager.GetString("MMIOperation_Open");
                            testResult.AddDetail(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                            testResult.AddDetail(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                            testResult.AddDetails(destinationFolders);

                            testResult.Status = GigaTouchGlobal.TestResultStatus.Errors;
                            pResults.Add(testResult);
                            testResult = null;
                            destinationFolders = new List<string>();
                        }
                    }

                    if (retCode == RetCodes.Ok && Program.CancelOperationRequested) {
                        retCode = RetCodes.OperationCancelled;
                    }
                    if (retCode == RetCodes.Ok) {
                        // Loads into the same globalXml that the SetGlobals overloads forward to.
                        // A failure here records no TestResult, and its code is returned as it is.
                        retCode = pMMI.globalXml.Load(pMMI.XmlPath);
                    }
                }

                if (retCode == RetCodes.Ok) {
                    if (structureNode) {
                        pMMISubNode = new MMIRepositorySubNode();
                        pMMISubNode.Description = pMMI.Description;
                        pMMISubNode.StructureVersion = pMMI.StructureVersion;
                        pMMISubNode.MachineType = pMMI.MachineType;
                        pMMISubNode.MachineVersion = pMMI.MachineVersion;
                        pMMISubNode.MMIModel = pMMI.MMIModel;
                        if (isErrorInMMI) {
                            retCode = RetCodes.TestNotPassed;
                            pMMISubNode.Status = PackageSubPackageStatus.Error;
                        } else {
                            pMMISubNode.Status = PackageSubPackageStatus.Ok;
                        }
                    }
                    // Unlike FullCheck, HasPlaylists is not consulted here. PlaylistMachineType
                    // and PlaylistStructureVersion are copied without the "FF" or default-version
                    // fallbacks.
                    if (playlistNode) {
                        pPlaylistSubNode = new PlaylistRepositorySubNode();
                        pPlaylistSubNode.MachineType = pMMI.PlaylistMachineType;
                        pPlaylistSubNode.StructureVersion = pMMI.PlaylistStructureVersion;
                        if (isErrorInMMI) {
                            pPlaylistSubNode.Status = PackageSubPackageStatus.Error;
                        } else {
                            pPlaylistSubNode.Status = PackageSubPackageStatus.Ok;
                        }
                    }
                }
                // With no remapping in FastCheck, a MMINotFound from the structure check arrives
                // here unchanged. It becomes Ok, leaving pResults empty and both sub-nodes null.
                if (retCode == RetCodes.MMINotFound) {
                    retCode = RetCodes.Ok;
                }
                // As in FullCheck, only a newly created MMI is closed, and only when the result is
                // Ok.
                if (needToOpenMMI && retCode == RetCodes.Ok) {
                    retCode = pMMI.Close();
                }
            } catch (Exception e) {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            return retCode;
        }
        #endregion
    }
}
