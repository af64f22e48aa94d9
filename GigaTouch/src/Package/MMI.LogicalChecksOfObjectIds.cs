/*
 * Static checks on an MMI model that look for repeated or inconsistent identifiers: language Ids,
 * message texts per language, screen Ids and per-type item Ids within a state machine, plus item
 * references to selection keyboard, parameter keyboard and container layouts that the helper
 * methods report as not defined. Each check returns a RetCodes value and fills an out list of
 * readable messages built from LocalizationManager strings. Most checks turn an empty list into
 * null. On a non-Ok code, every check replaces its findings with a Problem/Solution pair. The
 * state-machine checks take an index, where -1 selects pMMI.StateMachineXml, 0 to Count-1 selects
 * an entry of stateMachinesXml, and any other value leaves nothing to check. The item-Id checks
 * gather each type's items with a GetAllUsed…Id helper, narrow them with the matching
 * FilterUnique…Id helper, and report whatever is left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.XmlConversion;
using GigaTouch.Localization;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        #region STATICS
        #region Logical Check
        #region Check definitions
        #region UDefinedLanguageIds
        /// <summary>
        /// Reports every language Id in pMMI.Languages.Languages that appears more than once. Ids
        /// are collected in list order, so the first occurrence is accepted and each later repeat
        /// adds its own message; for example, Ids 1, 2, 1, 1 produce two messages for Id 1. A null
        /// Languages collection means nothing is checked, and the result is Ok with null messages.
        /// </summary>
        public static RetCodes LogicalCheck_UDefinedLanguageIds(MMI pMMI, out List<string> pErrorMessages)
        {
            RetCodes retCode = RetCodes.Ok;
           
           
           
            // Seen Ids. It stays null when no Languages collection exists. List.Contains scans
            // linearly, so the check grows with the square of the number of languages.
            List<int> usedLanguageIds = null;
            // An out parameter must be assigned on every path. It is cleared before the try, so
            // even an early exception leaves a defined value for the failure block below to
            // replace.
            pErrorMessages = null;

            try
            {
                
                // The list is created inside the try, so an exception from anything that follows
                // still reaches the shared failure handling.
                pErrorMessages = new List<string>();

               
                if (pMMI.Languages != null)
                {
                    usedLanguageIds = new List<int>();
                    foreach (var msgLanguage in pMMI.Languages.Languages)
                    {
                        if (usedLanguageIds.Contains(msgLanguage.Id))
                        {
                            // The message joins the localized "DefinedLanguageId" label, the Id
                            // and the localized "IsDuplicated" text, separated by spaces.
                            pErrorMessages.Add(LocalizationManager.GetString("DefinedLanguageId") + " = " + msgLanguage.Id.ToString() + " " + LocalizationManager.GetString("IsDuplicated"));
                        }
                        else
                        {
                            usedLanguageIds.Add(msgLanguage.Id);
                        }
                    }
                }

                // An empty list is turned into null, so callers can test for null to learn that no
                // problem was found instead of checking Count.
                if (pErrorMessages.Count == 0)
                {
                    pErrorMessages = null;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a NullReferenceException from a null pMMI or a null
                // Languages.Languages, is passed to WriteException, and the code it returns
                // becomes the result of the check.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            // On a non-Ok code, the findings gathered so far are dropped and replaced by exactly
            // two lines: the problem text for the code and its suggested solution. The second line
            // ends with a line break.
            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
            }


            return retCode;
        }
        #endregion
        #region NMessageTextes
        /// <summary>
        /// Checks the messages of one board. With boardType exactly "VM" (a case-sensitive
        /// comparison) it reads MessagesVM; any other value, including null, reads MessagesTS. Each
        /// message is reported when it has more texts than there are languages, and once for each
        /// repeat of a LanguageId among its own texts.
        /// </summary>
        public static RetCodes LogicalCheck_NMessageTextes(MMI pMMI, string boardType,out List<string> pErrorMessages)
        {
            RetCodes retCode = RetCodes.Ok;
            // Upper bound on texts per message. It stays 0 when no Languages are defined, and then
            // every message with at least one text is reported.
            int maxMessageTextes = 0;
           
            List<int> usedLanguageIds = null;
            pErrorMessages = null;

            try
            {
               
                pErrorMessages = new List<string>();

                if (pMMI.Languages != null)
                {
                    maxMessageTextes = pMMI.Languages.Languages.Count;
                }

                // A null MessagesVM or MessagesTS, or a null Messages list, throws here and ends
                // in the Problem/Solution pair.
                var messages = boardType == "VM" ? pMMI.MessagesVM.Messages : pMMI.MessagesTS.Messages;

                foreach (var message in messages)
                {
                    // The seen-Ids list is reset for each message. A language Id may appear once
                    // in every message, and only repeats inside the same message are reported.
                    usedLanguageIds = new List<int>();

                    // Example: with 2 languages and a message whose texts carry LanguageIds 1, 1,
                    // 2, the count 3 exceeds 2 and gives one message here. The second text with Id
                    // 1 then gives a per-language message in the loop below. This count test does
                    // not look at which Ids are used.
                    if (message.MessageTextList.Count > maxMessageTextes)
                    {
                        pErrorMessages.Add("MessageId = " + message.Id.ToString() + " " + LocalizationManager.GetString("MoreTextesThanLanguages"));
                    }

                    // The first text for a LanguageId is accepted, and each further text with that
                    // Id adds a message naming the message Id and the repeated LanguageId.
                    foreach (var messagetext in message.MessageTextList)
                    {
                        if (usedLanguageIds.Contains(messagetext.LanguageId))
                        {
                            pErrorMessages.Add("MessageId = " + message.Id + " " + LocalizationManager.GetString("MoreTextesPerLanguages") + " =" + messagetext.LanguageId);
                        }
                        else
                        {
                            usedLanguageIds.Add(messagetext.LanguageId);
                        }

                    }

                }

                // No findings leave null, the same as in the other checks of this kind.
                if (pErrorMessages.Count == 0)
                {
                    pErrorMessages = null;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
            }


            return retCode;
        }
        #endregion
        #region EUsedSelectionKeyboards
        /// <summary>
        /// Turns what GetAllUnusedSelectionKeyboardLayout reports for the chosen state machine into
        /// messages. The helper returns two lists that are read in step: entry i of unusedItemName
        /// names an item, and entry i of unusedSelectionKeyboardLayout is the layout number that
        /// item uses. Each message says the item uses a selection keyboard that is not defined.
        /// </summary>
        public static RetCodes LogicalCheck_EUsedSelectionKeyboards(MMI pMMI, int stateMachineToCheckIndex, out List<string> pErrorMessages)
        {
            RetCodes retCode = RetCodes.Ok;
            pErrorMessages = null;

            List<int> unusedSelectionKeyboardLayout = null;
            List<string> unusedItemName=null;
            string stateMachineName = "";

            try
            {
                // The state machine index is passed straight to the helper, so its meaning of -1
                // and other values depends on that helper. A non-Ok code from the helper skips the
                // loop and ends in the Problem/Solution pair below.
                retCode = GetAllUnusedSelectionKeyboardLayout(pMMI, stateMachineToCheckIndex, out stateMachineName, out unusedSelectionKeyboardLayout, out unusedItemName);
                // Only a null layout list means nothing to report. This method has no
                // empty-to-null step, so a non-null empty list leaves pErrorMessages as an empty
                // list rather than null.
                if (retCode==RetCodes.Ok && unusedSelectionKeyboardLayout!=null)
                {
                    pErrorMessages = new List<string>();
                    // The loop bound is the count of the name list, and the same index reads the
                    // layout list, so the layout list must have at least as many entries as the
                    // name list.
                    for(int i=0; i< unusedItemName.Count; i++)
                    {
                        pErrorMessages.Add(LocalizationManager.GetString("Item") + " :" + unusedItemName[i].ToString() + " " + LocalizationManager.GetString("UsesSelectionKeyboard") + " = " + unusedSelectionKeyboardLayout[i].ToString() + " " + LocalizationManager.GetString("WhichIsNotDefined"));
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
            }


            return retCode;
        }
        #endregion
        #region EUsedParameterKeyboards
        /// <summary>
        /// Same flow as the selection keyboard check, fed by GetAllUnusedParameterKeyboardLayout.
        /// Entry i of unusedItemName is paired with entry i of unusedParameterKeyboardLayout, and
        /// each pair becomes a message saying the item uses a parameter keyboard that is not
        /// defined.
        /// </summary>
        public static RetCodes LogicalCheck_EUsedParameterKeyboards(MMI pMMI, int stateMachineToCheckIndex, out List<string> pErrorMessages)
        {
            RetCodes retCode = RetCodes.Ok;
            pErrorMessages = null;

            List<int> unusedParameterKeyboardLayout = null;
            List<string> unusedItemName = null;
            string stateMachineName = "";

            try
            {
                retCode = GetAllUnusedParameterKeyboardLayout(pMMI, stateMachineToCheckIndex, out stateMachineName, out unusedParameterKeyboardLayout, out unusedItemName);
                // A null layout list reports nothing. A non-null list, even an empty one, gives a
                // non-null pErrorMessages.
                if (retCode == RetCodes.Ok && unusedParameterKeyboardLayout != null)
                {
                    pErrorMessages = new List<string>();
                    // The index reads both lists, so they must line up entry for entry.
                    for (int i = 0; i < unusedItemName.Count; i++)
                    {
                        pErrorMessages.Add(LocalizationManager.GetString("Item") + " :" + unusedItemName[i].ToString() + " " + LocalizationManager.GetString("UsesParameterKeyboard") + " = " + unusedParameterKeyboardLayout[i].ToString() + " " + LocalizationManager.GetString("WhichIsNotDefined"));
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
            }


            return retCode;
        }
        #endregion
        #region EUsedContainers
        /// <summary>
        /// Same flow again, fed by GetAllUnusedContainerLayout. Each item name is paired by index
        /// with the container layout number it uses, giving one "not defined" message per pair.
        /// </summary>
        public static RetCodes LogicalCheck_EUsedContainers(MMI pMMI, int stateMachineToCheckIndex,  out List<string> pErrorMessages)
        {
            RetCodes retCode = RetCodes.Ok;
            pErrorMessages = null;

            List<int> unusedContainerLayout = null;
            List<string> unusedItemName = null;
            string stateMachineName = "";

            try
            {
                retCode = GetAllUnusedContainerLayout(pMMI, stateMachineToCheckIndex, out stateMachineName, out unusedContainerLayout, out unusedItemName);
                // As in the two keyboard checks, an empty but non-null list from the helper leaves
                // an empty message list instead of null.
                if (retCode == RetCodes.Ok && unusedContainerLayout != null)
                {
                    pErrorMessages = new List<string>();
                    for (int i = 0; i < unusedItemName.Count; i++)
                    {
                        pErrorMessages.Add(LocalizationManager.GetString("Item") + " :" + unusedItemName[i].ToString() + " " + LocalizationManager.GetString("UsesContainer") + " = " + unusedContainerLayout[i].ToString() + " " + LocalizationManager.GetString("WhichIsNotDefined"));
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
            }


            return retCode;
        }
        #endregion

        #region UUsedScreenIds
        /// <summary>
        /// Reports screen Ids that occur more than once within one state machine's
        /// Body.Screens.Screens. Screens of different state machines are never compared with each
        /// other, and each message names the FileName of the state machine that was checked.
        /// </summary>
        public static RetCodes LogicalCheck_UUsedScreenIds(MMI pMMI, int stateMachineToCheckIndex,  out List<string> pErrorMessages)
        {
            RetCodes retCode = RetCodes.Ok;
          
            List<int> usedScreenIds = null;
            XmlStateMachine stateMachine = null;
            pErrorMessages = null;

            try
            {
                // Index -1 selects the single state machine in StateMachineXml, and 0 to Count-1
                // selects an entry of stateMachinesXml. Any other value, or a missing collection,
                // leaves stateMachine null, so the check returns Ok with null messages instead of
                // throwing.
                if(stateMachineToCheckIndex==-1)
                {
                    if (pMMI.StateMachineXml != null)
                    {
                        stateMachine = pMMI.StateMachineXml;
                    }
                }
                else if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex >= 0 && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                {
                    stateMachine = pMMI.stateMachinesXml[stateMachineToCheckIndex];
                }
                                
                // The list is created after the selection, so a skipped state machine still goes
                // through the empty-to-null step below.
                pErrorMessages = new List<string>();

                if (stateMachine != null)
                {
                    usedScreenIds = new List<int>();
                    // The first screen with an Id is accepted and each later one is reported; for
                    // example, screen Ids 3, 5, 3 give one message for Id 3. A null Body or
                    // Screens throws and ends in the Problem/Solution pair.
                    foreach (var combo in stateMachine.Body.Screens.Screens)
                    {
                        if (usedScreenIds.Contains(combo.Id))
                        {
                            pErrorMessages.Add("ScreenId = " + combo.Id.ToString() + " " + LocalizationManager.GetString("IsDuplicated") + LocalizationManager.GetString("WithinStateMachine") + " " + stateMachine.FileName);
                        }
                        else
                        {
                            usedScreenIds.Add(combo.Id);
                        }
                    }
                }

                if (pErrorMessages.Count == 0)
                {
                    pErrorMessages = null;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
            }


            return retCode;
        }
        #endregion
        #region UUsedItemIds
        /// <summary>
        /// Runs the shared-Id check for eight item types of one state machine and reports the
        /// findings screen by screen, in the order the screens are listed. Each type goes through
        /// its GetAllUsed…Id and FilterUnique…Id helpers. The filtered lists are then walked
        /// together with one cursor per type.
        /// </summary>
        public static RetCodes LogicalCheck_UUsedItemIds(MMI pMMI, int stateMachineToCheckIndex, out List<string> pErrorMessages)
        {
            RetCodes retCode = RetCodes.Ok;

            List<StateMachineObjectDefinition> usedPictureBoxIds = null;
            List<StateMachineObjectDefinition> usedLabelIds = null;
            List<StateMachineObjectDefinition> usedButtonIds = null;
            List<StateMachineObjectDefinition> usedSliderIds = null;
            List<StateMachineObjectDefinition> usedProgressBarIds = null;
            List<StateMachineObjectDefinition> usedSelectionKeyboardIds = null;
            List<StateMachineObjectDefinition> usedParameterKeyboardIds = null;
            List<StateMachineObjectDefinition> usedContainerIds = null;
            // Cursors into the eight filtered lists. They are declared outside the screen loop and
            // never reset, so each list is read once from start to end across all screens.
            int idxPictureBoxIds = 0;
            int idxLabelIds = 0;
            int idxButtonIds = 0;
            int idxSliderIds = 0;
            int idxProgressBarIds = 0;
            int idxSelectionKeyboards = 0;
            int idxParameterKeyboards = 0;
            int idxContainers = 0;

            int currentScreenId = -1;

            XmlStateMachine stateMachine = null;
            
            pErrorMessages = null;

            try
            {
                // Selection of the state machine follows the same rule as the screen Id check: -1
                // selects StateMachineXml, an in-range index selects from stateMachinesXml, and
                // anything else skips the check.
                if (stateMachineToCheckIndex == -1)
                {
                    if (pMMI.StateMachineXml != null)
                    {
                        stateMachine = pMMI.StateMachineXml;
                    }
                }
                else if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex >= 0 && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                {
                    stateMachine = pMMI.stateMachinesXml[stateMachineToCheckIndex];
                }
                pErrorMessages = new List<string>();

                
                // Each helper runs only while every earlier step returned Ok. The first failing
                // step stops the remaining ones, and its code produces the Problem/Solution pair
                // instead of any report.
                if (stateMachine != null)
                {
                    // Get all items in one list per item each type
                    if (retCode == RetCodes.Ok)
                    {
                        // The Get helper fills the list with the picture boxes of this state
                        // machine. The Filter helper replaces that list by reference, and every
                        // entry it leaves is reported as sharing an Id with another item.
                        retCode = GetAllUsedPictureBoxId(pMMI, stateMachine, out usedPictureBoxIds);
                    }
                    if (retCode == RetCodes.Ok)
                    {
                        retCode = FilterUniquePictureBoxId(pMMI, ref usedPictureBoxIds);
                    }
                    
                    if (retCode == RetCodes.Ok)
                    {
                        if (retCode == RetCodes.Ok)
                        {
                            // The remaining seven types follow the same gather-then-filter pair,
                            // in a fixed order that decides which failure is reported first.
                            retCode = GetAllUsedLabelId(pMMI, stateMachine, out usedLabelIds);
                        }
                        if (retCode == RetCodes.Ok)
                        {
                            retCode = FilterUniqueLabelId(pMMI, ref usedLabelIds);
                        }
                        if (retCode == RetCodes.Ok)
                        {
                            retCode = GetAllUsedButtonId(pMMI, stateMachine, out usedButtonIds);
                        }
                        if (retCode == RetCodes.Ok)
                        {
                            retCode = FilterUniqueButtonId(pMMI, ref usedButtonIds);
                        }
                        if (retCode == RetCodes.Ok)
                        {
                            retCode = GetAllUsedSliderId(pMMI, stateMachine, out usedSliderIds);
                        }
                        if (retCode == RetCodes.Ok)
                        {
                            retCode = FilterUniqueSliderId(pMMI, ref usedSliderIds);
                        }
                        if (retCode == RetCodes.Ok)
                        {
                            retCode = GetAllUsedProgressBarId(pMMI, stateMachine, out usedProgressBarIds);
                        }
                        if (retCode == RetCodes.Ok)
                        {
                            retCode = FilterUniqueProgressBarId(pMMI, ref usedProgressBarIds);
                        }
                        if (retCode == RetCodes.Ok)
                        {
                            retCode = GetAllUsedSelectionKeyboardId(pMMI, stateMachine, out usedSelectionKeyboardIds);
                        }
                        if (retCode == RetCodes.Ok)
                        {
                            retCode = FilterUniqueSelectionKeyboardId(pMMI, ref usedSelectionKeyboardIds);
                        }
                        if (retCode == RetCodes.Ok)
                        {
                            retCode = GetAllUsedParameterKeyboardId(pMMI, stateMachine, out usedParameterKeyboardIds);
                        }
                        if (retCode == RetCodes.Ok)
                        {
                            retCode = FilterUniqueParameterKeyboardId(pMMI, ref usedParameterKeyboardIds);
                        }
                        if (retCode == RetCodes.Ok)
                        {
                            retCode = GetAllUsedContainerId(pMMI, stateMachine, out usedContainerIds);
                        }
                        if (retCode == RetCodes.Ok)
                        {
                            retCode = FilterUniqueContainerId(pMMI, ref usedContainerIds);
                        }

                    }
                    // The report is built only when all sixteen helper calls returned Ok.
                    if (retCode == RetCodes.Ok)
                    {
                        // A fresh list replaces the earlier one, which is still empty at this
                        // point.
                        pErrorMessages = new List<string>();
                        // The screens drive the order of the report. For each screen, every type
                        // list is read from its cursor while entries carry this screen's Id. The
                        // first entry with another ScreenId ends that type for this screen and
                        // waits for a later screen. The lists must therefore be grouped by
                        // ScreenId in the same order as the screens. Example: with screens 10 and
                        // 20 and button entries with ScreenIds 10, 10, 20, screen 10 reports
                        // entries 0 and 1 and stops at 2, and screen 20 reports entry 2. Entries
                        // still unread after the last screen are not reported.
                        foreach (var screen in stateMachine.Body.Screens.Screens)
                        {
                            currentScreenId = screen.Id;
                            // A list left null by its helpers is skipped for every screen.
                            if (usedPictureBoxIds != null)
                            {
                                // The empty initializer makes the loop continue from where the
                                // previous screen stopped, instead of starting over at index 0.
                                for (; idxPictureBoxIds < usedPictureBoxIds.Count; idxPictureBoxIds++)
                                {
                                    // The break leaves the cursor on the entry that did not match,
                                    // so that entry is tried again for the next screen.
                                    if (usedPictureBoxIds[idxPictureBoxIds].ScreenId != currentScreenId)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        // StateMachineObjectDefinition.ToString supplies the
                                        // item's description in the message.
                                        pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + usedPictureBoxIds[idxPictureBoxIds].ToString() + " " + LocalizationManager.GetString("SameIdOfAnotherItem"));
                                    }
                                }
                            }
                            // Labels use the same cursor walk with their own index, independent of
                            // how far the picture box cursor has advanced.
                            if (usedLabelIds != null)
                            {
                                for (; idxLabelIds < usedLabelIds.Count; idxLabelIds++)
                                {
                                    if (usedLabelIds[idxLabelIds].ScreenId != currentScreenId)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + usedLabelIds[idxLabelIds].ToString() + " " + LocalizationManager.GetString("SameIdOfAnotherItem"));
                                    }
                                }
                            }
                            if (usedButtonIds != null)
                            {
                                for (; idxButtonIds < usedButtonIds.Count; idxButtonIds++)
                                {
                                    if (usedButtonIds[idxButtonIds].ScreenId != currentScreenId)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + usedButtonIds[idxButtonIds].ToString() + " " + LocalizationManager.GetString("SameIdOfAnotherItem"));
                                    }
                                }
                            }
                            if (usedSliderIds != null)
                            {
                                for (; idxSliderIds < usedSliderIds.Count; idxSliderIds++)
                                {
                                    if (usedSliderIds[idxSliderIds].ScreenId != currentScreenId)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + usedSliderIds[idxSliderIds].ToString() + " " + LocalizationManager.GetString("SameIdOfAnotherItem"));
                                    }
                                }
                            }
                            if (usedProgressBarIds != null)
                            {
                                for (; idxProgressBarIds < usedProgressBarIds.Count; idxProgressBarIds++)
                                {
                                    if (usedProgressBarIds[idxProgressBarIds].ScreenId != currentScreenId)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + usedProgressBarIds[idxProgressBarIds].ToString() + " " + LocalizationManager.GetString("SameIdOfAnotherItem"));
                                    }
                                }
                            }
                            // Selection keyboard, parameter keyboard and container items follow
                            // the same walk, each with its own cursor.
                            if (usedSelectionKeyboardIds != null)
                            {
                                for (; idxSelectionKeyboards < usedSelectionKeyboardIds.Count; idxSelectionKeyboards++)
                                {
                                    if (usedSelectionKeyboardIds[idxSelectionKeyboards].ScreenId != currentScreenId)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + usedSelectionKeyboardIds[idxSelectionKeyboards].ToString() + " " + LocalizationManager.GetString("SameIdOfAnotherItem"));
                                    }
                                }
                            }
                            if (usedParameterKeyboardIds != null)
                            {
                                for (; idxParameterKeyboards < usedParameterKeyboardIds.Count; idxParameterKeyboards++)
                                {
                                    if (usedParameterKeyboardIds[idxParameterKeyboards].ScreenId != currentScreenId)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + usedParameterKeyboardIds[idxParameterKeyboards].ToString() + " " + LocalizationManager.GetString("SameIdOfAnotherItem"));
                                    }
                                }
                            }
                            if (usedContainerIds != null)
                            {
                                for (; idxContainers < usedContainerIds.Count; idxContainers++)
                                {
                                    if (usedContainerIds[idxContainers].ScreenId != currentScreenId)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + usedContainerIds[idxContainers].ToString() + " " + LocalizationManager.GetString("SameIdOfAnotherItem"));
                                    }
                                }
                            }

                        }
                    }
                }

                // No findings from any type on any screen leave null.
                if (pErrorMessages.Count == 0)
                {
                    pErrorMessages = null;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
            }


            return retCode;
        }
        
        /// <summary>
        /// Checks picture boxes alone with the same Get and Filter helpers as the combined check,
        /// but without walking the screens. Every entry left after filtering is reported in the
        /// list's own order, so no grouping by screen is required and no entry is left out.
        /// </summary>
        public static RetCodes LogicalCheck_UUsedPictureBoxIds(MMI pMMI, int stateMachineToCheckIndex, out List<string> pErrorMessages)
        {
            RetCodes retCode = RetCodes.Ok;

            List<StateMachineObjectDefinition> usedPictureBoxIds = null;
            
            XmlStateMachine stateMachine = null;

            pErrorMessages = null;

            try
            {
                // The state machine is chosen by the same index rule as in the other state machine
                // checks.
                if (stateMachineToCheckIndex == -1)
                {
                    if (pMMI.StateMachineXml != null)
                    {
                        stateMachine = pMMI.StateMachineXml;
                    }
                }
                else if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex >= 0 && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                {
                    stateMachine = pMMI.stateMachinesXml[stateMachineToCheckIndex];
                }
                pErrorMessages = new List<string>();


                // Without a state machine, no helper runs and the result is Ok with null messages.
                if (stateMachine != null)
                {
                    // Get all items in one list per item each type
                    retCode = GetAllUsedPictureBoxId(pMMI, stateMachine, out usedPictureBoxIds);
                    
                    // The filter runs only when gathering succeeded.
                    if (retCode == RetCodes.Ok)
                    {
                        retCode = FilterUniquePictureBoxId(pMMI, ref usedPictureBoxIds);
                    }

                    // A null list after filtering reports nothing. An empty list leaves an empty
                    // message list, which the step below turns into null.
                    if (retCode == RetCodes.Ok && usedPictureBoxIds!=null)
                    {
                        // Replaces the still-empty list created above.
                        pErrorMessages = new List<string>();
                        for (int i = 0; i < usedPictureBoxIds.Count; i++)
                        {
                            pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + usedPictureBoxIds[i].ToString() + " " + LocalizationManager.GetString("SameIdOfAnotherItem"));
                        }
                    }
                    
                }

                if (pErrorMessages.Count == 0)
                {
                    pErrorMessages = null;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
            }


            return retCode;
        }
        /// <summary>
        /// The label version of the single-type check: it gathers with GetAllUsedLabelId, filters
        /// with FilterUniqueLabelId, and reports every remaining entry as sharing its Id with
        /// another item.
        /// </summary>
        public static RetCodes LogicalCheck_UUsedLabelIds(MMI pMMI, int stateMachineToCheckIndex,  out List<string> pErrorMessages)
        {
            RetCodes retCode = RetCodes.Ok;

            List<StateMachineObjectDefinition> usedLabelIds = null;

            XmlStateMachine stateMachine = null;

            pErrorMessages = null;

            try
            {
                // Index -1 selects StateMachineXml, and an in-range index selects from
                // stateMachinesXml. Other values skip the check.
                if (stateMachineToCheckIndex == -1)
                {
                    if (pMMI.StateMachineXml != null)
                    {
                        stateMachine = pMMI.StateMachineXml;
                    }
                }
                else if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex >= 0 && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                {
                    stateMachine = pMMI.stateMachinesXml[stateMachineToCheckIndex];
                }
                pErrorMessages = new List<string>();


                if (stateMachine != null)
                {
                    // Get all items in one list per item each type
                    retCode = GetAllUsedLabelId(pMMI, stateMachine, out usedLabelIds);

                    if (retCode == RetCodes.Ok)
                    {
                        retCode = FilterUniqueLabelId(pMMI, ref usedLabelIds);
                    }

                    // A null list means no label conflicts. A non-Ok code from either helper skips
                    // this block and ends in the Problem/Solution pair.
                    if (retCode == RetCodes.Ok && usedLabelIds!=null)
                    {
                        pErrorMessages = new List<string>();
                        for (int i = 0; i < usedLabelIds.Count; i++)
                        {
                            pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + usedLabelIds[i].ToString() + " " + LocalizationManager.GetString("SameIdOfAnotherItem"));
                        }
                    }

                }

                if (pErrorMessages.Count == 0)
                {
                    pErrorMessages = null;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
            }


            return retCode;
        }
        /// <summary>
        /// The button version of the single-type check: GetAllUsedButtonId, then
        /// FilterUniqueButtonId, and one message per entry left.
        /// </summary>
        public static RetCodes LogicalCheck_UUsedButtonIds(MMI pMMI, int stateMachineToCheckIndex, out List<string> pErrorMessages)
        {
            RetCodes retCode = RetCodes.Ok;

            List<StateMachineObjectDefinition> usedButtonIds = null;

            XmlStateMachine stateMachine = null;

            pErrorMessages = null;

            try
            {
                if (stateMachineToCheckIndex == -1)
                {
                    if (pMMI.StateMachineXml != null)
                    {
                        stateMachine = pMMI.StateMachineXml;
                    }
                }
                else if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex >= 0 && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                {
                    stateMachine = pMMI.stateMachinesXml[stateMachineToCheckIndex];
                }
                pErrorMessages = new List<string>();


                if (stateMachine != null)
                {
                    // Get all items in one list per item each type
                    retCode = GetAllUsedButtonId(pMMI, stateMachine, out usedButtonIds);

                    if (retCode == RetCodes.Ok)
                    {
                        retCode = FilterUniqueButtonId(pMMI, ref usedButtonIds);
                    }

                    // Entries are reported in the order the filter left them, with no relation to
                    // the screen order.
                    if (retCode == RetCodes.Ok && usedButtonIds!=null)
                    {
                        pErrorMessages = new List<string>();
                        for (int i = 0; i < usedButtonIds.Count; i++)
                        {
                            pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + usedButtonIds[i].ToString() + " " + LocalizationManager.GetString("SameIdOfAnotherItem"));
                        }
                    }
                }

                if (pErrorMessages.Count == 0)
                {
                    pErrorMessages = null;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
            }


            return retCode;
        }
        /// <summary>
        /// The slider version of the single-type check: GetAllUsedSliderId, then
        /// FilterUniqueSliderId, and one message per remaining entry.
        /// </summary>
        public static RetCodes LogicalCheck_UUsedSliderIds(MMI pMMI, int stateMachineToCheckIndex,  out List<string> pErrorMessages)
        {
            RetCodes retCode = RetCodes.Ok;

            List<StateMachineObjectDefinition> usedSliderIds = null;

            XmlStateMachine stateMachine = null;

            pErrorMessages = null;

            try
            {
                if (stateMachineToCheckIndex == -1)
                {
                    if (pMMI.StateMachineXml != null)
                    {
                        stateMachine = pMMI.StateMachineXml;
                    }
                }
                else if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex >= 0 && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                {
                    stateMachine = pMMI.stateMachinesXml[stateMachineToCheckIndex];
                }
                pErrorMessages = new List<string>();


                if (stateMachine != null)
                {
                    // Get all items in one list per item each type
                    retCode = GetAllUsedSliderId(pMMI, stateMachine, out usedSliderIds);

                    if (retCode == RetCodes.Ok)
                    {
                        retCode = FilterUniqueSliderId(pMMI, ref usedSliderIds);
                    }

                    // A helper failure or a null filtered list leads past this block. An empty
                    // list still ends as null below.
                    if (retCode == RetCodes.Ok && usedSliderIds!=null)
                    {
                       
                        pErrorMessages = new List<string>();
                        for (int i = 0; i < usedSliderIds.Count; i++)
                        {
                            pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + usedSliderIds[i].ToString() + " " + LocalizationManager.GetString("SameIdOfAnotherItem"));
                        }
                    }

                }

                if (pErrorMessages.Count == 0)
                {
                    pErrorMessages = null;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
            }


            return retCode;
        }

        /// <summary>
        /// The progress bar version of the single-type check: GetAllUsedProgressBarId, then
        /// FilterUniqueProgressBarId, and one message per remaining entry.
        /// </summary>
        public static RetCodes LogicalCheck_UUsedProgressBarIds(MMI pMMI, int stateMachineToCheckIndex,  out List<string> pErrorMessages)
        {
            RetCodes retCode = RetCodes.Ok;

            List<StateMachineObjectDefinition> usedProgressBarIds = null;

            XmlStateMachine stateMachine = null;

            pErrorMessages = null;

            try
            {
                if (stateMachineToCheckIndex == -1)
                {
                    if (pMMI.StateMachineXml != null)
                    {
                        stateMachine = pMMI.StateMachineXml;
                    }
                }
                else if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex >= 0 && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                {
                    stateMachine = pMMI.stateMachinesXml[stateMachineToCheckIndex];
                }
                pErrorMessages = new List<string>();


                if (stateMachine != null)
                {
                    // Get all items in one list per item each type
                    retCode = GetAllUsedProgressBarId(pMMI, stateMachine, out usedProgressBarIds);

                    if (retCode == RetCodes.Ok)
                    {
                        retCode = FilterUniqueProgressBarId(pMMI, ref usedProgressBarIds);
                    }

                    // Reports each remaining progress bar entry by its ToString text.
                    if (retCode == RetCodes.Ok && usedProgressBarIds!=null)
                    {
                        pErrorMessages = new List<string>();
                        for (int i = 0; i < usedProgressBarIds.Count; i++)
                        {
                            pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + usedProgressBarIds[i].ToString() + " " + LocalizationManager.GetString("SameIdOfAnotherItem"));
                        }
                    }

                }

                if (pErrorMessages.Count == 0)
                {
                    pErrorMessages = null;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
            }


            return retCode;
        }
        /// <summary>
        /// The selection keyboard item version of the single-type check:
        /// GetAllUsedSelectionKeyboardId, then FilterUniqueSelectionKeyboardId, and one message per
        /// remaining entry. It compares item Ids, unlike the layout-reference check for selection
        /// keyboards above.
        /// </summary>
        public static RetCodes LogicalCheck_UUsedSelectionKeyboardIds(MMI pMMI, int stateMachineToCheckIndex, out List<string> pErrorMessages)
        {
            RetCodes retCode = RetCodes.Ok;

            List<StateMachineObjectDefinition> usedSelectionKeyboardIds = null;

            XmlStateMachine stateMachine = null;

            pErrorMessages = null;

            try
            {
                if (stateMachineToCheckIndex == -1)
                {
                    if (pMMI.StateMachineXml != null)
                    {
                        stateMachine = pMMI.StateMachineXml;
                    }
                }
                else if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex >= 0 && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                {
                    stateMachine = pMMI.stateMachinesXml[stateMachineToCheckIndex];
                }
                pErrorMessages = new List<string>();


                if (stateMachine != null)
                {
                    // Get all items in one list per item each type
                    retCode = GetAllUsedSelectionKeyboardId(pMMI, stateMachine, out usedSelectionKeyboardIds);

                    if (retCode == RetCodes.Ok)
                    {
                        retCode = FilterUniqueSelectionKeyboardId(pMMI, ref usedSelectionKeyboardIds);
                    }

                    // A null filtered list reports nothing. Each remaining entry becomes one
                    // "SameIdOfAnotherItem" message.
                    if (retCode == RetCodes.Ok && usedSelectionKeyboardIds!=null)
                    {
                        pErrorMessages = new List<string>();
                        for (int i = 0; i < usedSelectionKeyboardIds.Count; i++)
                        {
                            pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + usedSelectionKeyboardIds[i].ToString() + " " + LocalizationManager.GetString("SameIdOfAnotherItem"));
                        }
                    }

                }

                if (pErrorMessages.Count == 0)
                {
                    pErrorMessages = null;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (retCode != RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + System.Environment.NewLine);
            }


            return retCode;
        }
        #endregion
        #endregion
        #endregion
        #endregion
    }

}
