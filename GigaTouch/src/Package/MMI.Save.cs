/*
 * Persists the MMI's in-memory data to its XML files and repository folders. The per-file Save…Xml
 * methods first set an init marker and flag the global or playlist XML as edited where needed.
 * They then ask their XML object to save under XmlPath, and a SaveUnnecessary result from an
 * existing object is reported as Ok. The message methods route an XmlCommon_Message into the TS or
 * VM message store, falling back from one to the other when it is not found, and then flag that
 * store's XML as edited. The …OnFile wrappers fix SaveMode.Overwrite, and Save chains key
 * selections, fonts/globals/state machine, SaveXmls and the move of unpacked media into the
 * repository. Each step runs only while the previous result is Ok, and exceptions are turned into
 * a return code by GigaTouchGlobal.WriteException.
 */
#region Using directives
using static GigaTouch.Editors.editorPlaylists;
using GigaTouch.GTGlobal;
using GigaTouch.XmlConversion;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Text;
using System.IO;
using System.Xml.Serialization;
using GigaTouch.Localization;
#endregion

namespace GigaTouch.Package
{
    public partial class MMI
    {
        #region Save

        /// <summary>
        /// Writes the playlists XML, but first, on the first save after load, marks the XML that
        /// holds the init marker as edited; returns Ok when the object reports that no save was
        /// needed.
        /// </summary>
        public GigaTouchGlobal.RetCodes SavePlaylistsXml(GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                #region mark file as edited (if necessary)

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The playlist structure version decides where the init marker lives: at or
                    // above the significative version it is PlaylistInitMarker on playlistsXml,
                    // otherwise TouchInitMarker on globalXml.
                    if (VersionManager.IsVersionOrBetter(PlaylistStructureVersion,
                        GigaTouchGlobal.DefaultValue_SignificativeVersion))
                    {
                        // The marker is switched only when it is neither -1 nor 1; e.g. a value of
                        // 0 becomes 1 and the XML is flagged once, so later saves skip this block,
                        // while -1 is left untouched.
                        if (PlaylistInitMarker != -1 && PlaylistInitMarker != 1)
                        {
                            PlaylistInitMarker = 1;
                            // The SetEdited result is not checked here, so a failure to flag does
                            // not stop the save below.
                            playlistsXml.SetEdited(true);
                        }
                    }
                    else
                    {
                        if (TouchInitMarker != -1 && TouchInitMarker != 1)
                        {
                            TouchInitMarker = 1;
                            // globalXml is only flagged as edited here; this method does not write
                            // it.
                            globalXml.SetEdited(true);
                        }
                    }
                }

                #endregion

                // With no playlists object loaded nothing is written and the method still returns
                // Ok.
                if (retCode == GigaTouchGlobal.RetCodes.Ok && playlistsXml != null)
                {
                    // saveMode and forceIfNotEdited are passed through unchanged to the XML
                    // object's own Save.
                    retCode = playlistsXml.Save(XmlPath, saveMode, forceIfNotEdited);
                    // SaveUnnecessary is a normal outcome for an unedited file, so it is folded
                    // into Ok to keep callers' Ok-chains going.
                    if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary)
                    {
                        retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes the return code produced by WriteException instead of
                // propagating.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Writes the TS messages XML after the same TouchInitMarker check used by the other
        /// non-playlist saves; creates an empty object first if none is loaded.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessagesTSXml(
            GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                #region mark file as edited (if necessary)

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Same rule as in SavePlaylistsXml: a marker other than -1 or 1 is set to 1
                    // and globalXml is flagged edited once.
                    if (TouchInitMarker != -1 && TouchInitMarker != 1)
                    {
                        TouchInitMarker = 1;
                        globalXml.SetEdited(true);
                    }
                }

                #endregion

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // With no TS messages object loaded, a new empty one is created and kept in
                    // the field, so later calls take the else branch.
                    if (messagesTSXml == null)
                    {
                        messagesTSXml = new XmlMessagesTS();
                        // The new object is saved with the force flag set to true regardless of
                        // forceIfNotEdited, and its SaveUnnecessary result, if any, is returned as
                        // is rather than mapped to Ok.
                        retCode = messagesTSXml.Save(XmlPath, saveMode, true);
                    }
                    else
                    {
                        // For an existing object the caller's force flag decides, and
                        // SaveUnnecessary is mapped to Ok just below.
                        retCode = messagesTSXml.Save(XmlPath, saveMode, forceIfNotEdited);
                        if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary)
                        {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Writes the VM messages XML with the same marker, lazy-creation and SaveUnnecessary
        /// handling as SaveMessagesTSXml.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessagesVMXml(
            GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                #region mark file as edited (if necessary)

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (TouchInitMarker != -1 && TouchInitMarker != 1)
                    {
                        TouchInitMarker = 1;
                        globalXml.SetEdited(true);
                    }
                }

                #endregion

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // No VM messages object yet: an empty one is created, stored and saved with
                    // force set to true.
                    if (messagesVMXml == null)
                    {
                        messagesVMXml = new XmlMessagesVM();
                        retCode = messagesVMXml.Save(XmlPath, saveMode, true);
                    }
                    else
                    {
                        retCode = messagesVMXml.Save(XmlPath, saveMode, forceIfNotEdited);
                        if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary)
                        {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Saves the message files listed in pTypes in list order; a null or empty list writes
        /// nothing and returns Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessagesXml(
            List<GigaTouchGlobal.MessagesFiles> pTypes,
            GigaTouchGlobal.SaveMode saveMode,
            bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (pTypes != null)
                {
                    for (int i = 0; i < pTypes.Count; i++)
                    {
                        // Only Ts and Vm do anything; any other value leaves retCode as it was, so
                        // it neither saves nor fails.
                        switch (pTypes[i])
                        {
                            case GigaTouchGlobal.MessagesFiles.Ts:
                                retCode = SaveMessagesTSXml(saveMode, forceIfNotEdited);
                                break;
                            case GigaTouchGlobal.MessagesFiles.Vm:
                                retCode = SaveMessagesVMXml(saveMode, forceIfNotEdited);
                                break;
                        }
                        // Stops at the first non-Ok result, so files later in the list are not
                        // written; e.g. [Vm, Ts] with a failing Vm save leaves TS unsaved.
                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Writes the key selection list XML, creating and force-saving an empty one when none is
        /// loaded, after the TouchInitMarker check.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveKeySelectionListXml(GigaTouchGlobal.SaveMode saveMode,
            bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                #region mark file as edited (if necessary)

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (TouchInitMarker != -1 && TouchInitMarker != 1)
                    {
                        TouchInitMarker = 1;
                        globalXml.SetEdited(true);
                    }
                }

                #endregion

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Lazy creation: the new object is kept in keySelectionListXml and saved with
                    // force true.
                    if (keySelectionListXml == null)
                    {
                        keySelectionListXml = new XmlKeySelectionList();
                        retCode = keySelectionListXml.Save(XmlPath, saveMode, true);
                    }
                    else
                    {
                        retCode = keySelectionListXml.Save(XmlPath, saveMode, forceIfNotEdited);
                        if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary)
                        {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Writes the selections XML with the same marker, lazy-creation and SaveUnnecessary rules
        /// as the other per-file saves.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveSelectionsXml(GigaTouchGlobal.SaveMode saveMode,
            bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                #region mark file as edited (if necessary)

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (TouchInitMarker != -1 && TouchInitMarker != 1)
                    {
                        TouchInitMarker = 1;
                        globalXml.SetEdited(true);
                    }
                }

                #endregion

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // With no selections object, an empty XmlSelections is stored and force-saved.
                    if (selectionsXml == null)
                    {
                        selectionsXml = new XmlSelections();
                        retCode = selectionsXml.Save(XmlPath, saveMode, true);
                    }
                    else
                    {
                        retCode = selectionsXml.Save(XmlPath, saveMode, forceIfNotEdited);
                        if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary)
                        {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Writes the current state machine XML, creating and force-saving an empty one when the
        /// field is null.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveStateMachineXml(GigaTouchGlobal.SaveMode saveMode,
            bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                #region mark file as edited (if necessary)

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (TouchInitMarker != -1 && TouchInitMarker != 1)
                    {
                        TouchInitMarker = 1;
                        globalXml.SetEdited(true);
                    }
                }

                #endregion

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The new state machine object replaces the null field, so the next call saves
                    // it through the forceIfNotEdited branch.
                    if (currentStateMachineXml == null)
                    {
                        currentStateMachineXml = new XmlStateMachine();
                        retCode = currentStateMachineXml.Save(XmlPath, saveMode, true);
                    }
                    else
                    {
                        retCode = currentStateMachineXml.Save(XmlPath, saveMode, forceIfNotEdited);
                        if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary)
                        {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Replaces the text of one language in an existing message and stores the message back
        /// into the file GetMessage found it in.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveText(int pId, string pText, int pLanguageId)
        {
            // This initial Fail is always overwritten by GetMessage's result on the next step.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            GigaTouchGlobal.MessagesFiles file = GigaTouchGlobal.MessagesFiles.Unknown;
            XmlCommon_Message message = null;
            XmlCommon_MessageText messageText = null;

            retCode = GetMessage(pId, out file, out message);
            if (retCode == GigaTouchGlobal.RetCodes.Ok && message != null)
            {
                // Takes the first text entry whose LanguageId matches; entries for other languages
                // are left unchanged.
                messageText = message.MessageTextList.Find(delegate(XmlCommon_MessageText temp) { return temp.LanguageId == pLanguageId; });
                // If the message has no text for that language nothing is changed or stored, and
                // the GetMessage result (normally Ok) is returned.
                if (messageText != null)
                {
                    messageText.Text = pText;
                    // The file found by GetMessage is passed on, so SaveMessage tries that store
                    // first.
                    retCode = SaveMessage(file, message);
                }
            }

            return retCode;
        }

        /// <summary>
        /// Salviamo i messaggi
        /// </summary>
        /// <param name="pDefaultLanguageId">lingua predefinita</param>
        public GigaTouchGlobal.RetCodes SaveMessages(int pDefaultLanguageId)
        {
            // Collects the TS and VM messages into one XmlCommon_Messages and stores only the
            // edited ones, without forcing.
            XmlCommon_Messages xml = null;
            // GetMessages' return code is not checked; if xml stays null, the call below stores
            // nothing and returns Ok.
            GetMessages(new List<GigaTouchGlobal.MessagesFiles>() { GigaTouchGlobal.MessagesFiles.Ts, GigaTouchGlobal.MessagesFiles.Vm }, out xml);

            return SaveMessages(xml, pDefaultLanguageId, false);
        }

        /// <summary>
        /// Uses the same default as the single-argument overload: messages that are not edited are
        /// skipped.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessages(XmlCommon_Messages pMessages, int pDefaultLanguageId)
        {
            // default: non forzare il salvataggio dei messaggi non editati
            return SaveMessages(pMessages, pDefaultLanguageId, false);
        }

        /// <summary>
        /// Passes the current DefaultLanguageId, so the language switch in the main overload does
        /// nothing on this path.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessages(XmlCommon_Messages pMessages, bool pForceIfNotEdited)
        {
            return SaveMessages(pMessages, DefaultLanguageId, pForceIfNotEdited);
        }

        /// <summary>
        /// Salva tutti i messaggi contenuti in oggetto pMessages
        /// </summary>
        /// <param name="pMessages">oggetto di tipo XmlCommon_Messages contente lista dei messaggi da salvare</param>
        /// <param name="pDefaultLanguageId">lingua predefinita</param>
        public GigaTouchGlobal.RetCodes SaveMessages(XmlCommon_Messages pMessages, int pDefaultLanguageId, bool pForceIfNotEdited)
        {
            // Stores each qualifying message from pMessages into the TS or VM store; nothing is
            // written to disk here, the stores' XMLs are only flagged edited by SaveMessage.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    //Gestiamo unicamente la lingua predefinita
                    if (this.DefaultLanguageId != pDefaultLanguageId)
                    {
                        // The default language is replaced before any message is looked at, even
                        // when pMessages is null.
                        this.DefaultLanguageId = pDefaultLanguageId;
                    }
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pMessages != null)
                    {
                        if (pMessages.Messages != null)
                        {
                            // Null entries are skipped, and a null pMessages or Messages list
                            // returns Ok with nothing stored.
                            for (int i = 0; i < pMessages.Messages.Count; i++)
                            {
                                if (pMessages.Messages[i] != null)
                                {
                                    // salva i soli messaggi editati o non editati MA non di sola lettura (se forzatura richiesta tramite parametro)
                                    if (pMessages.Messages[i].Edited
                                            || (pForceIfNotEdited && !pMessages.Messages[i].ReadOnly))
                                    {
                                        // The single-argument SaveMessage chooses the TS or VM
                                        // store from the message id and the machine type.
                                        retCode = SaveMessage(pMessages.Messages[i]);
                                    }
                                }
                                // The first message that fails to store stops the loop, and its
                                // code is returned; earlier messages stay stored.
                                if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        #region salvataggio tipizzato messaggi

        /// <summary>
        /// Chooses the target message file for a message, then delegates to the two-argument
        /// overload; a null message returns Ok without doing anything.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessage(XmlCommon_Message pMessage)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            GigaTouchGlobal.MessagesFiles file = GigaTouchGlobal.MessagesFiles.Unknown;

            try
            {
                // verifica messaggio <> nothing
                if (pMessage != null)
                {
                    // se ho fatto tutto correttamente i messaggi sono già stati definiti, caricati ed i file xml
                    // saranno definiti e caricati
                    if ((MachineType == "BC") || (MachineType == "DE"))
                    {
                        // file starts as Unknown, so this test always holds; it only keeps the two
                        // lookups in the same shape.
                        if (file == GigaTouchGlobal.MessagesFiles.Unknown)
                        {
                            if (MessagesTS != null)
                            {
                                // The TS range is inclusive on both ends; e.g. with MinId 100 and
                                // MaxId 199, id 150 or 199 goes to TS, while id 250 falls through
                                // to VM.
                                if ((MessagesTS.MinId <= pMessage.Id)
                                        && (pMessage.Id <= MessagesTS.MaxId))
                                {
                                    file = GigaTouchGlobal.MessagesFiles.Ts;
                                }
                            }
                        }
                        // Any id outside the TS range goes to VM when a VM store exists; with no
                        // VM store the file stays Unknown.
                        if (file == GigaTouchGlobal.MessagesFiles.Unknown)
                        {
                            if (MessagesVM != null)
                            {
                                file = GigaTouchGlobal.MessagesFiles.Vm;
                            }
                        }
                    }
                    else
                    {
                        // Machine types other than "BC" and "DE" always pass Unknown, which the
                        // next overload treats like VM with a TS fallback.
                        file = GigaTouchGlobal.MessagesFiles.Unknown;
                    }

                    // The routing above is only a first guess; the overload below falls back to
                    // the other store when the message is not found.
                    retCode = SaveMessage(file, pMessage);
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Writes the message into the in-memory store for pFile and flags that store's XML as
        /// edited, trying the other store when the first reports MessageNotFound.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessage(GigaTouchGlobal.MessagesFiles pFile, XmlCommon_Message pMessage)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // verifica messaggio <> nothing
                if (pMessage != null)
                {
                    switch (pFile)
                    {
                        case GigaTouchGlobal.MessagesFiles.Ts:
                            // TS first; on Ok the TS messages XML is flagged edited so a later
                            // file save will write it.
                            retCode = MessagesTS.SetMessage(pMessage);
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                retCode = MessagesTSXml.SetEdited(true);
                            }
                            else
                            {
                                // Only MessageNotFound triggers the VM fallback; any other failure
                                // code is returned unchanged.
                                if (retCode == GigaTouchGlobal.RetCodes.MessageNotFound)
                                {
                                    retCode = MessagesVM.SetMessage(pMessage);
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        retCode = MessagesVMXml.SetEdited(true);
                                    }
                                }
                            }
                            break;

                        case GigaTouchGlobal.MessagesFiles.Vm:
                            // VM first; on Ok the VM messages XML is flagged edited.
                            retCode = MessagesVM.SetMessage(pMessage);
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                retCode = MessagesVMXml.SetEdited(true);
                            }
                            else
                            {
                                if (retCode == GigaTouchGlobal.RetCodes.MessageNotFound)
                                {
                                    // Falls back through the Ts case, which tries TS and then VM
                                    // again; a message missing from both ends with VM's
                                    // MessageNotFound after VM was tried twice, and the recursion
                                    // goes only one level deep.
                                    retCode = SaveMessage(GigaTouchGlobal.MessagesFiles.Ts, pMessage);
                                }
                            }
                            break;

                        // Unknown behaves exactly like Vm, so VM is tried first and TS second.
                        case GigaTouchGlobal.MessagesFiles.Unknown:
                            retCode = MessagesVM.SetMessage(pMessage);
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                retCode = MessagesVMXml.SetEdited(true);
                            }
                            else
                            {
                                if (retCode == GigaTouchGlobal.RetCodes.MessageNotFound)
                                {
                                    retCode = SaveMessage(GigaTouchGlobal.MessagesFiles.Ts, pMessage);
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        #endregion

        /// <summary>
        /// Writes both message files with Overwrite, VM first and then TS, stopping before TS if
        /// the VM save fails.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessagesOnFile(bool pForceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<GigaTouchGlobal.MessagesFiles> messagesTypes = null;

            try
            {
                messagesTypes = new List<GigaTouchGlobal.MessagesFiles>();
                messagesTypes.Add(GigaTouchGlobal.MessagesFiles.Vm);
                messagesTypes.Add(GigaTouchGlobal.MessagesFiles.Ts);

                retCode = SaveMessagesXml(messagesTypes, GigaTouchGlobal.SaveMode.Overwrite, pForceIfNotEdited);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Same as the overload above but for the caller's list of message files, still with
        /// Overwrite.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessagesOnFile(List<GigaTouchGlobal.MessagesFiles> pTypes, bool pForceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = SaveMessagesXml(pTypes, GigaTouchGlobal.SaveMode.Overwrite, pForceIfNotEdited);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Prepares and writes the global XML: fonts are rationalized first, playlist values are
        /// copied into the globals in Standard playlist mode, then the globals are saved with
        /// Overwrite.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveGlobalsOnFile(bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = RationalizeFonts();
                // In any other playlist management mode the playlist values are not copied into
                // the globals.
                if (retCode == GigaTouchGlobal.RetCodes.Ok && this.PlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Standard)
                {
                    retCode = SavePlaylistsGlobalValues();
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Runs only if the font and playlist steps returned Ok, so the globals are
                    // written from prepared data.
                    retCode = SaveGlobalsXml(GigaTouchGlobal.SaveMode.Overwrite, forceIfNotEdited);
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Thin wrapper that writes the playlists XML with Overwrite.
        /// </summary>
        public GigaTouchGlobal.RetCodes SavePlaylistsOnFile(bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = SavePlaylistsXml(GigaTouchGlobal.SaveMode.Overwrite,
                        forceIfNotEdited);
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Writes the state machine XML with Overwrite, but only when StateMachineXml is non-null;
        /// otherwise nothing is written and Ok is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveStateMachineOnFile(bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.StateMachineXml != null)
                {
                    retCode = SaveStateMachineXml(GigaTouchGlobal.SaveMode.Overwrite,
                        forceIfNotEdited);
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Writes the selections XML and then the key selection list XML, both with Overwrite; the
        /// key list is written only if the selections save returned Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveSelectionsAndKeySelectionsOnFile(bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = SaveSelectionsXml(GigaTouchGlobal.SaveMode.Overwrite,
                        forceIfNotEdited);
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = SaveKeySelectionListXml(GigaTouchGlobal.SaveMode.Overwrite,
                        forceIfNotEdited);
                }

            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Same as the full overload with forceIfNotEdited set to false.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveSelections(List<int> pRemovedIds, List<int> pRemovedTriadIds, List<int> pAddedTriadIds)
        {
            return SaveSelections(pRemovedIds, pRemovedTriadIds, pAddedTriadIds, false);
        }

        /// <summary>
        /// Save a selection
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveSelections(List<int> pRemovedSelectionIds, List<int> pRemovedTriadIds, List<int> pAddedTriadIds, bool forceIfNotEdited)
        {
            // Deletes the picture files of removed triads, removes the given selection ids from
            // the Selections list, flags both selection XMLs edited and recreates their objects;
            // nothing here writes the files to disk.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // A null triad id list skips the picture deletion; an empty one does the same
                    // in effect.
                    if (pRemovedTriadIds != null)
                    {
                        //Eliminiamo file triade
                        for (int x = 0; x < pRemovedTriadIds.Count; x++)
                        {
                            #region 1. Rimozione file immagine dei selettori da cancellare

                            // If the triads from the file system were never gathered (null), no
                            // picture file is deleted.
                            if (selectionTriadsFromFileSystem != null)
                            {
                                for (int i = 0; i < selectionTriadsFromFileSystem.Count; i++)
                                {
                                    if (selectionTriadsFromFileSystem[i].NumericName == pRemovedTriadIds[x])
                                    {
                                        // Each matching triad has three files deleted in the order
                                        // enabled, disabled, dispensing, each path built as Path +
                                        // "\\" + ItemName_ext; a failed deletion stops the
                                        // remaining deletions and the scan for that id.
                                        retCode = SystemUtil.DeleteFile((selectionTriadsFromFileSystem[i].EnabledPicture).Path + "\\" + (selectionTriadsFromFileSystem[i].EnabledPicture).ItemName_ext);
                                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                        {
                                            break;
                                        }

                                        retCode = SystemUtil.DeleteFile((selectionTriadsFromFileSystem[i].DisabledPicture).Path + "\\" + (selectionTriadsFromFileSystem[i].DisabledPicture).ItemName_ext);
                                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                        {
                                            break;
                                        }

                                        retCode = SystemUtil.DeleteFile((selectionTriadsFromFileSystem[i].DispensingPicture).Path + "\\" + (selectionTriadsFromFileSystem[i].DispensingPicture).ItemName_ext);
                                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }

                            #endregion
                        }
                    }

                    if (pRemovedSelectionIds != null)
                    {
                        #region 2. Cancellazione dei selettori da cancellare

                        // For each id, only the first selection with that id is removed; ids that
                        // match nothing are ignored.
                        for (int x = 0; x < pRemovedSelectionIds.Count; x++)
                        {
                            //Modifica XML
                            for (int i = 0; i < Selections.Selections.Count; i++)
                            {
                                if (Selections.Selections[i].Id == pRemovedSelectionIds[x])
                                {
                                    // The inner loop breaks right after RemoveAt, so the index
                                    // shift caused by the removal never affects the scan.
                                    Selections.Selections.RemoveAt(i);
                                    break;
                                }
                            }
                        }

                        #endregion
                    }

                    // The selections XML is flagged only if the picture deletions returned Ok;
                    // selections removed above stay removed either way.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        retCode = SelectionsXml.SetEdited(true);
                    }

                    // Constructing a new XmlSelections from the current file name and
                    // keySelections replaces the object that was just flagged.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // reload selection xml to force file refresh 
                        SelectionsXml = new XmlSelections(SelectionsXml.FileName, keySelections);
                    }
                }

                // The key selection list is flagged and recreated even when no ids were given,
                // provided every earlier step returned Ok.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = KeySelectionListXml.SetEdited(true);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // reload key selection xml to force file refresh 
                        KeySelectionListXml = new XmlKeySelectionList(KeySelectionListXml.FileName, keySelections);
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Copies each changed media file with the same file name between its OldPath and NewPath
        /// folders, stopping at the first failed copy.
        /// </summary>
        public GigaTouchGlobal.RetCodes SavePictures(List<EditedMediaFile> changedItems, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (changedItems != null)
                {
                    for (int i = 0; i < changedItems.Count; i++)
                    {
                        // Items whose file does not exist at NewPath + "\\" + FileName are skipped
                        // without changing retCode.
                        if (File.Exists(changedItems[i].NewPath + "\\" + changedItems[i].FileName))
                        {
                            retCode = SystemUtil.CopyFile(changedItems[i].OldPath, changedItems[i].NewPath, changedItems[i].FileName, changedItems[i].FileName, true);
                        }
                        // The first failing copy ends the loop and its code is returned; items
                        // already copied stay copied.
                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Puts the picture definition into Pictures and flags the global XML edited; a null
        /// picture returns Ok with nothing changed.
        /// </summary>
        public GigaTouchGlobal.RetCodes SavePicture(XmlCommon_Picture pPicture)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (pPicture != null)
                {
                    retCode = Pictures.SetPicture(pPicture);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The flag is set only after SetPicture returns Ok, so a rejected picture
                        // leaves the globals unflagged.
                        retCode = globalXml.SetEdited(true);
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Sets the file of one picture for one language and flags the global XML edited.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveLanguagePicture(int pPictureId, int pLanguageId, string pFullName)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // A picture id or language id of -1, or an empty name, skips the update and
                // returns Ok.
                if (pPictureId != -1 && pLanguageId != -1 && pFullName != "")
                {
                    retCode = Pictures.SetLanguagePicture(pPictureId, pLanguageId, pFullName);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        retCode = globalXml.SetEdited(true);
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Same copy loop as SavePictures, plus the read-only attribute is cleared on the OldPath
        /// copy after each successful copy.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveAnimations(List<EditedMediaFile> changedItems, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (changedItems != null)
                {
                    for (int i = 0; i < changedItems.Count; i++)
                    {
                        if (File.Exists(changedItems[i].NewPath + "\\" + changedItems[i].FileName))
                        {
                            retCode = SystemUtil.CopyFile(changedItems[i].OldPath, changedItems[i].NewPath, changedItems[i].FileName, changedItems[i].FileName, true);
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // Runs only when the copy returned Ok; a failure here also ends
                                // the loop.
                                retCode = SystemUtil.RemoveReadOnlyAttribute(changedItems[i].OldPath + "\\" + changedItems[i].FileName);
                            }
                        }
                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// In Standard playlist mode, copies the steps of each existing playlist into the numbered
        /// global values and then rebuilds the playlist media entries in the global media list.
        /// </summary>
        public GigaTouchGlobal.RetCodes SavePlaylistsGlobalValues()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.PlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Standard)
                {
                    if (HasPlaylist_Standby == true)
                    {
                        // Playlist slot 1 takes the Standby playlist: step types, ids, times,
                        // sounds and the step count as its length; slot 2 is Disabled and slot 3
                        // is Rotation.
                        Playlist1Type = GetPlaylist(PlaylistType.Standby).Steps.Types;
                        Playlist1Id = GetPlaylist(PlaylistType.Standby).Steps.Ids;
                        Playlist1Time = GetPlaylist(PlaylistType.Standby).Steps.Times;
                        Playlist1Sound = GetPlaylist(PlaylistType.Standby).Steps.Sounds;
                        Playlist1Lenght = GetPlaylist(PlaylistType.Standby).Steps.Count;
                    }
                    if (HasPlaylist_Disabled == true)
                    {
                        Playlist2Type = GetPlaylist(PlaylistType.Disabled).Steps.Types;
                        Playlist2Id = GetPlaylist(PlaylistType.Disabled).Steps.Ids;
                        Playlist2Time = GetPlaylist(PlaylistType.Disabled).Steps.Times;
                        Playlist2Sound = GetPlaylist(PlaylistType.Disabled).Steps.Sounds;
                        Playlist2Lenght = GetPlaylist(PlaylistType.Disabled).Steps.Count;
                    }
                    if (HasPlaylist_DispensingRotation == true)
                    {
                        Playlist3Type = GetPlaylist(PlaylistType.Rotation).Steps.Types;
                        Playlist3Id = GetPlaylist(PlaylistType.Rotation).Steps.Ids;
                        Playlist3Time = GetPlaylist(PlaylistType.Rotation).Steps.Times;
                        Playlist3Sound = GetPlaylist(PlaylistType.Rotation).Steps.Sounds;
                        Playlist3Lenght = GetPlaylist(PlaylistType.Rotation).Steps.Count;
                    }
                    if (HasPlaylist_DispensingDirect == true)
                    {
                        // Slot 4 is built differently: only types and sounds are copied, and they
                        // come from the Direct playlist's SelectionSteps rather than Steps.
                        Playlist4Type = GetPlaylist(PlaylistType.Direct).SelectionSteps.Types;
                        Playlist4Sound = GetPlaylist(PlaylistType.Direct).SelectionSteps.Sounds;
                        // The count is 0 when no types are present, so a null types list does not
                        // throw here.
                        Playlist4Count = Playlist4Type != null ? Playlist4Type.Count : 0;
                        // SelectionPlay is read from the Dispensing playlist, not from the Direct
                        // playlist checked above.
                        SelectionPlay = GetPlaylist(PlaylistType.Dispensing).ContentConnections;
                    }

                    if (HasPlaylists)
                    {
                        // Playlist media definitions are first removed from the global media list;
                        // they are added back only if the removal returned Ok.
                        retCode = RemovePlaylistMediaDefinitionsFromGlobalMediaList();
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            retCode = AddPlaylistMediaDefinitionsToGlobalMediaList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Rationalizes fonts, then writes the globals and the state machine with Overwrite, each
        /// step only after the previous one returned Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveFonts(bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = RationalizeFonts();
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // SaveGlobalsOnFile runs RationalizeFonts again itself before writing the
                    // globals.
                    retCode = SaveGlobalsOnFile(forceIfNotEdited);
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = SaveStateMachineOnFile(forceIfNotEdited);
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Same as the full Save with pForceIfNotEdited set to false.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save(GigaTouchGlobal.SaveMode saveMode, bool pGlobalsOnly)
        {
            return Save(saveMode, false, pGlobalsOnly);
        }

        /// <summary>
        /// Full save of a loaded MMI; on Ok the status returns to Ready, otherwise it stays Saving.
        /// </summary>
        public GigaTouchGlobal.RetCodes Save(GigaTouchGlobal.SaveMode saveMode, bool pForceIfNotEdited, bool pGlobalsOnly)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DirectoryInfo imagesDi = null;
            FileInfo[] fileInfoArr = null;
            DirectoryInfo[] directoryInfoArr = null;
            List<string> messages = new List<string>();
            List<string> files = null;

            // The status is set to Saving before any check, so a rejected or failed save leaves it
            // there.
            this.status = GigaTouchGlobal.XmlStatus.Saving;

            // An MMI that is not loaded is never saved; it returns Closed and records a localized
            // message.
            if (this.statusLoaded == true)
            {
                if (Directory.Exists(this.RepositoryPath))
                {
                    // With Create, an existing repository folder makes the save return
                    // FolderExists before anything is written.
                    if (saveMode == GigaTouchGlobal.SaveMode.Create)
                    {
                        retCode = GigaTouchGlobal.RetCodes.FolderExists;
                    }
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    try
                    {
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // Key selection data is pushed back into the MMI first, so the XML
                            // saves that follow see it.
                            retCode = KeySelectionInfoToMMI();
                        }

                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // SaveFonts also writes the globals and the state machine, before the
                            // remaining XMLs are saved.
                            retCode = SaveFonts(pForceIfNotEdited);
                        }

                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // pGlobalsOnly and the force flag are passed on to SaveXmls.
                            retCode = SaveXmls(saveMode, pForceIfNotEdited, pGlobalsOnly);
                        }

                        #region Scariamo immagini su filesystem

                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // Media is taken from the App folder under UnpackedPath; if it does
                            // not exist the move step is skipped and the result so far is
                            // returned.
                            imagesDi = new DirectoryInfo(this.UnpackedPath + "\\" + GigaTouch.GTGlobal.PathManager.App);
                            if (imagesDi.Exists == true)
                            {
                                directoryInfoArr = imagesDi.GetDirectories();

                                if (directoryInfoArr != null)
                                {
                                    foreach (DirectoryInfo di in directoryInfoArr)
                                    {
                                        // Settings and Planograms are skipped entirely, including
                                        // their subfolders.
                                        if (di.Name != "Settings" && di.Name != "Planograms")
                                        {

                                            // evita di toccare le immagini dei prodotti che sennò si fa un macello con i nomi delle cartelle

                                            if (di.Name != "Products" && di.Name != "Categories" && di.Name != "Promotions")
                                            {
                                                fileInfoArr = di.GetFiles();
                                                if (fileInfoArr != null)
                                                {
                                                    // File names are copied into a list before any move,
                                                    // so the loop works on a fixed set of names.
                                                    files = new List<string>();
                                                    for (int i = 0; i < fileInfoArr.Length; i++)
                                                    {
                                                        files.Add(fileInfoArr[i].Name);
                                                    }

                                                    fileInfoArr = null;

                                                    for (int i = 0; i < files.Count; i++)
                                                    {
                                                        // Each file goes to the folder of the same name
                                                        // under RepositoryPath\App; permissions and the
                                                        // read-only attribute are then set on the moved copy
                                                        // there.
                                                        retCode = SystemUtil.MoveFile(this.RepositoryPath + "\\" + GigaTouch.GTGlobal.PathManager.App + "\\" + di.Name, di.FullName, files[i], files[i], true);

                                                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                        {
                                                            // Memorizzazione permessi everyone sul file spostato
                                                            retCode = SystemUtil.SetEveryonePermission(this.RepositoryPath + "\\" + GigaTouch.GTGlobal.PathManager.App + "\\" + di.Name + "\\" + files[i]);
                                                        }

                                                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                        {
                                                            retCode = SystemUtil.RemoveReadOnlyAttribute(this.RepositoryPath + "\\" + GigaTouch.GTGlobal.PathManager.App + "\\" + di.Name + "\\" + files[i]);
                                                        }

                                                        // The first failing file ends this folder's loop;
                                                        // the remaining files in that folder are not moved.
                                                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                            }

                                            // Every non-skipped folder, including Products,
                                            // Categories and Promotions, has its direct subfolders
                                            // processed; deeper levels are not visited.
                                            DirectoryInfo[] dii = di.GetDirectories();
                                            foreach (DirectoryInfo d in dii)
                                            {
                                                fileInfoArr = d.GetFiles();
                                                if (fileInfoArr != null)
                                                {
                                                    files = new List<string>();
                                                    for (int i = 0; i < fileInfoArr.Length; i++)
                                                    {
                                                        files.Add(fileInfoArr[i].Name);
                                                    }

                                                    fileInfoArr = null;

                                                    for (int i = 0; i < files.Count; i++)
                                                    {
                                                        // Files from a subfolder land in
                                                        // RepositoryPath\App\<folder>\<subfolder>, with the
                                                        // same permission and read-only handling as the
                                                        // top-level files.
                                                        retCode = SystemUtil.MoveFile(this.RepositoryPath + "\\" + GigaTouch.GTGlobal.PathManager.App + "\\" + di.Name + "\\" + d.Name, d.FullName, files[i], files[i], true);

                                                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                        {
                                                            // Memorizzazione permessi everyone sul file spostato
                                                            retCode = SystemUtil.SetEveryonePermission(this.RepositoryPath + "\\" + GigaTouch.GTGlobal.PathManager.App + "\\" + di.Name + "\\" + d.Name + "\\" + files[i]);
                                                        }

                                                        // Rimozione ReadOnly sul file spostato
                                                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                        {
                                                            retCode = SystemUtil.RemoveReadOnlyAttribute(this.RepositoryPath + "\\" + GigaTouch.GTGlobal.PathManager.App + "\\" + di.Name + "\\" + d.Name + "\\" + files[i]);
                                                        }

                                                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion

                    }
                    catch (Exception ex)
                    {
                        retCode = GigaTouchGlobal.WriteException(ex);
                    }
                }
            }
            else
            {
                // Closed is returned without touching any file or XML.
                retCode = GigaTouchGlobal.RetCodes.Closed;
                messages.Add(LocalizationManager.GetString("UnableToSaveUnloadedMMI"));
            }

            // Only a fully successful save sets the status back to Ready.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                this.status = GigaTouchGlobal.XmlStatus.Ready;
            }

            return retCode;
        }
        #endregion
    }
}
