/*
 * Runs validation checks over an MMI project's state machines and message tables. Each check
 * returns a RetCodes value and a list of readable messages, and that list is null when nothing was
 * found. The uniqueness checks pick a state machine by index (-1 for the main one, otherwise an
 * entry of stateMachinesXml), gather the users of an id through a GetAllUsed helper, narrow them
 * with a filter, and turn what remains into localized lines. The existence checks let
 * GetAllUsed...Id helpers resolve the index, pass the parallel id and user lists through a
 * FilterNonExisting step, and report one line per remaining pair. In every check, a non-Ok code,
 * including one from a caught exception, replaces the messages with a Problem line and a Solution
 * line.
 */
using GigaTouch.Localization;
using GigaTouch.XmlConversion;
using System;
using System.Collections.Generic;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        /// <summary>
        /// Reports items of the chosen state machine that share a parameter keyboard id with
        /// another item. GetAllUsedParameterKeyboardId collects the users and
        /// FilterUniqueParameterKeyboardId narrows that list in place. Each entry left afterwards
        /// becomes one message. pErrorMessages is null when nothing is reported, and it holds only
        /// a Problem/Solution pair when the return code is not Ok.
        /// </summary>
        public static GigaTouchGlobal.RetCodes LogicalCheck_UUsedParameterKeyboardIds(MMI pMMI, int stateMachineToCheckIndex, out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<StateMachineObjectDefinition> NOkParameterKeyboardIdUsers = null;
            XmlStateMachine checkStateMachine = null;
            // The out parameter is assigned before the try, so it is definitely set on every path,
            // including the one where the first statement in the try throws.
            pErrorMessages = null;

            try
            {
                //if stateMachine index is =-1, the check is on the main stateMachine, otherwise is on the stateMachine with that index (ex: otherstateMachines[stateMachineToCheckIndex])
                if (stateMachineToCheckIndex == -1)
                {
                    if (pMMI.StateMachineXml != null)
                        checkStateMachine = pMMI.StateMachineXml;
                }
                else
                {
                    // An index at or past Count, or a missing list, leaves no machine selected, so
                    // the method returns Ok with null messages.
                    if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                        checkStateMachine = pMMI.stateMachinesXml[stateMachineToCheckIndex];
                }

                // Starting from an empty list lets the count test at the end run without a null
                // check.
                pErrorMessages = new List<string>();
                //Get all used keyboard id
                if (checkStateMachine != null)
                {
                    // Collection must succeed before the filter runs, and each later step is gated
                    // on the code still being Ok.
                    retCode = GetAllUsedParameterKeyboardId(pMMI, checkStateMachine, out NOkParameterKeyboardIdUsers);

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        retCode = FilterUniqueParameterKeyboardId(pMMI, ref NOkParameterKeyboardIdUsers);

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (NOkParameterKeyboardIdUsers != null)
                        {
                            pErrorMessages = new List<string>();
                            // Each remaining entry is rendered through its ToString and followed
                            // by the "SameIdOfAnotherItem" text, so one entry gives one line.
                            for (int iCnt = 0; iCnt < NOkParameterKeyboardIdUsers.Count; iCnt++)
                                pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + NOkParameterKeyboardIdUsers[iCnt].ToString() + " " + LocalizationManager.GetString("SameIdOfAnotherItem"));
                        }
                    }
                }

                // Collapses the empty case to null, so callers can test for null instead of
                // checking the count.
                if (pErrorMessages.Count == 0)
                    pErrorMessages = null;
            }
            catch (Exception ex)
            {
                // WriteException's result becomes the return code, which sends the method into the
                // Problem/Solution block below.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (retCode != GigaTouchGlobal.RetCodes.Ok)
            {
                // Any messages built earlier are discarded, and the caller gets exactly two lines
                // describing the return code; the second line ends with a newline.
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
            }
            return (retCode);
        }

        /// <summary>
        /// Same flow as the parameter keyboard check, applied to container ids through
        /// GetAllUsedContainerId and FilterUniqueContainerId. It reports the same
        /// "SameIdOfAnotherItem" wording and uses the same null/Problem rules for pErrorMessages.
        /// </summary>
        public static GigaTouchGlobal.RetCodes LogicalCheck_UUsedContainerIds(MMI pMMI, int stateMachineToCheckIndex, out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<StateMachineObjectDefinition> NOkContainerIdUsers = null;
            XmlStateMachine checkStateMachine = null;
            pErrorMessages = null;

            try
            {
                //if stateMachine index is =-1, the check is on the main stateMachine, otherwise is on the stateMachine with that index (ex: otherstateMachines[stateMachineToCheckIndex])
                if (stateMachineToCheckIndex == -1)
                {
                    if (pMMI.StateMachineXml != null)
                        checkStateMachine = pMMI.StateMachineXml;
                }
                else
                {
                    if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                        checkStateMachine = pMMI.stateMachinesXml[stateMachineToCheckIndex];
                }

                pErrorMessages = new List<string>();
                //Get all used container id
                if (checkStateMachine != null)
                {
                    // The helper receives the resolved XmlStateMachine, not the index, so index
                    // handling stays entirely in this method.
                    retCode = GetAllUsedContainerId(pMMI, checkStateMachine, out NOkContainerIdUsers);

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        retCode = FilterUniqueContainerId(pMMI, ref NOkContainerIdUsers);

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (NOkContainerIdUsers != null)
                        {
                            pErrorMessages = new List<string>();
                            for (int iCnt = 0; iCnt < NOkContainerIdUsers.Count; iCnt++)
                                pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + NOkContainerIdUsers[iCnt].ToString() + " " + LocalizationManager.GetString("SameIdOfAnotherItem"));
                        }
                    }
                }

                if (pErrorMessages.Count == 0)
                    pErrorMessages = null;
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            // Runs after the catch, so both a failing helper code and an exception end with the
            // same two-line report.
            if (retCode != GigaTouchGlobal.RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
            }
            return (retCode);
        }

        /// <summary>
        /// Scans the type definitions in the chosen state machine's body for repeated values:
        /// selection keyboard ids and layouts, parameter keyboard ids and layouts, and container
        /// ids and layouts. Each family is checked only against its own seen lists. The first
        /// occurrence of a value is recorded and every later occurrence adds one message, so ids 3,
        /// 3, 3 give two messages.
        /// </summary>
        public static GigaTouchGlobal.RetCodes LogicalCheck_UDefinedKeyboardIdAndLayouts(MMI pMMI, int stateMachineToCheckIndex, out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<Int32> definedSelectionKeyboardId = null;
            List<Int32> definedSelectionKeyboardLayout = null;
            List<Int32> definedParameterKeyboardId = null;
            List<Int32> definedParameterKeyboardLayout = null;

            XmlStateMachine checkStateMachine = null;
            pErrorMessages = null;

            try
            {
                //if stateMachine index is =-1, the check is on the main stateMachine, otherwise is on the stateMachine with that index (ex: otherstateMachines[stateMachineToCheckIndex])
                if (pMMI.StateMachineXml != null)
                {
                    if (stateMachineToCheckIndex == -1)
                        checkStateMachine = pMMI.StateMachineXml;
                    else if (stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                        checkStateMachine = pMMI.stateMachinesXml[stateMachineToCheckIndex];
                }

                //Get all used keyboard id
                if (checkStateMachine != null)
                {
                    // The list is created only once a state machine has been selected, which is
                    // why the final count test also checks for null.
                    pErrorMessages = new List<string>();

                    if (checkStateMachine.Body.SelectionKeyboardTypes != null)
                    {
                        definedSelectionKeyboardId = new List<int>();
                        definedSelectionKeyboardLayout = new List<int>();

                        foreach (var selectionKeyboardType in checkStateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes)
                        {
                            // Id and layout are tested independently, so a type that repeats only
                            // its layout produces one message, not two.
                            if (definedSelectionKeyboardId.Contains(selectionKeyboardType.Id))
                                pErrorMessages.Add(LocalizationManager.GetString("DefinedSelectionKeyboardId") + " = " + selectionKeyboardType.Id.ToString() + " " + LocalizationManager.GetString("IsDuplicated"));
                            else
                                definedSelectionKeyboardId.Add(selectionKeyboardType.Id);

                            if (definedSelectionKeyboardLayout.Contains(selectionKeyboardType.Layout))
                                pErrorMessages.Add(LocalizationManager.GetString("Defined SelectionKeyboardLayout") + " = " + selectionKeyboardType.Layout.ToString() + " " + LocalizationManager.GetString("IsDuplicated"));
                            else
                                definedSelectionKeyboardLayout.Add(selectionKeyboardType.Layout);
                        }
                    }

                    // A missing section is skipped entirely, while the other sections are still
                    // checked.
                    if (checkStateMachine.Body.ParameterKeyboardTypes != null)
                    {
                        definedParameterKeyboardId = new List<int>();
                        definedParameterKeyboardLayout = new List<int>();

                        foreach (var parameterKeyboardType in checkStateMachine.Body.ParameterKeyboardTypes.ParameterKeyboardTypes)
                        {
                            if (definedParameterKeyboardId.Contains(parameterKeyboardType.Id))
                                pErrorMessages.Add(LocalizationManager.GetString("Defined ParameterKeyboardId") + " = " + parameterKeyboardType.Id.ToString() + " " + LocalizationManager.GetString("IsDuplicated"));
                            else
                                definedParameterKeyboardId.Add(parameterKeyboardType.Id);

                            if (definedParameterKeyboardLayout.Contains(parameterKeyboardType.Layout))
                                pErrorMessages.Add(LocalizationManager.GetString("Defined ParameterKeyboardLayout") + " = " + parameterKeyboardType.Layout.ToString() + " " + LocalizationManager.GetString("IsDuplicated"));
                            else
                                definedParameterKeyboardLayout.Add(parameterKeyboardType.Layout);
                        }
                    }

                    if (checkStateMachine.Body.ContainerTypes != null)
                    {
                        // The parameter keyboard lists are replaced with new ones here, so
                        // container ids and layouts are compared only among containers and never
                        // against parameter keyboard values.
                        definedParameterKeyboardId = new List<int>();
                        definedParameterKeyboardLayout = new List<int>();

                        foreach (var parameterKeyboardType in checkStateMachine.Body.ContainerTypes.ContainerTypes)
                        {
                            if (definedParameterKeyboardId.Contains(parameterKeyboardType.Id))
                                pErrorMessages.Add(LocalizationManager.GetString("Defined ContainerId") + " = " + parameterKeyboardType.Id.ToString() + " " + LocalizationManager.GetString("IsDuplicated"));
                            else
                                definedParameterKeyboardId.Add(parameterKeyboardType.Id);

                            if (definedParameterKeyboardLayout.Contains(parameterKeyboardType.Layout))
                                pErrorMessages.Add(LocalizationManager.GetString("Defined ContainerLayout") + " = " + parameterKeyboardType.Layout.ToString() + " " + LocalizationManager.GetString("IsDuplicated"));
                            else
                                definedParameterKeyboardLayout.Add(parameterKeyboardType.Layout);
                        }
                    }
                }

                // The null guard covers the case where no state machine was selected and the list
                // was never created.
                if (pErrorMessages != null && pErrorMessages.Count == 0)
                    pErrorMessages = null;
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (retCode != GigaTouchGlobal.RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
            }
            return (retCode);
        }

        /// <summary>
        /// Reports picture ids used in the chosen state machine that FilterNonExistingPictureId
        /// keeps, each paired with the item that uses it. GetAllUsedPictureId resolves the index
        /// itself and returns two parallel lists. The message at position i combines users[i] and
        /// ids[i]. A null id list after either helper means there is nothing to report.
        /// </summary>
        public static GigaTouchGlobal.RetCodes LogicalCheck_EUsedPictureIds(MMI pMMI, int stateMachineToCheckIndex, out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> errorMessages = new List<string>();
            pErrorMessages = null;
            List<int> NOkPictureId = null;
            List<StateMachineObjectDefinition> NOkPictureIdUsers = null;
            string checkedStateMachineName = "";

            try
            {
                //Get all used picture id
                retCode = GetAllUsedPictureId(pMMI, stateMachineToCheckIndex, out checkedStateMachineName, out NOkPictureId, out NOkPictureIdUsers);

                // The filter is skipped when no ids were collected, which leaves the id list null
                // so no message list is built.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    if (NOkPictureId != null)
                        retCode = FilterNonExistingPictureId(pMMI, ref NOkPictureId, ref NOkPictureIdUsers);

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (NOkPictureId != null)
                    {
                        pErrorMessages = new List<string>();
                        // The loop is bounded by the users list but also indexes the id list, so
                        // the filter has to keep both lists the same length and in step.
                        for (int iCnt = 0; iCnt < NOkPictureIdUsers.Count; iCnt++)
                            pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + NOkPictureIdUsers[iCnt].ToString() + " " + LocalizationManager.GetString("UsesPictureId") + " = " + NOkPictureId[iCnt].ToString() + " " + LocalizationManager.GetString("WhichIsNotDefined"));
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // A helper failure or an exception replaces any partial messages with the two-line
            // Problem/Solution report.
            if (retCode != GigaTouchGlobal.RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
            }
            // Collapses an empty result to null, for example when the filter returns an empty but
            // non-null id list.
            if (pErrorMessages != null && pErrorMessages.Count == 0)
                pErrorMessages = null;
            return (retCode);
        }

        /// <summary>
        /// Font counterpart of the picture check. It runs GetAllUsedFontId, then
        /// FilterNonExistingFontId, and each message carries "UsesFontId" with the id and the item
        /// that uses it.
        /// </summary>
        public static GigaTouchGlobal.RetCodes LogicalCheck_EUsedFontIds(MMI pMMI, int stateMachineToCheckIndex, out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> errorMessages = new List<string>();
            pErrorMessages = null;
            List<int> NOkFontId = null;
            List<StateMachineObjectDefinition> NOkFontIdUsers = null;
            string checkedStateMachineName = "";

            try
            {
                //Get all used font id
                retCode = GetAllUsedFontId(pMMI, stateMachineToCheckIndex, out checkedStateMachineName, out NOkFontId, out NOkFontIdUsers);

                // As with pictures, a null id list skips the filter and yields null messages.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    if (NOkFontId != null)
                        retCode = FilterNonExistingFontId(pMMI, ref NOkFontId, ref NOkFontIdUsers);

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (NOkFontId != null)
                    {
                        pErrorMessages = new List<string>();
                        // Users and ids are read at the same index, so the two lists must stay
                        // aligned through the filter.
                        for (int iCnt = 0; iCnt < NOkFontIdUsers.Count; iCnt++)
                            pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + NOkFontIdUsers[iCnt].ToString() + " " + LocalizationManager.GetString("UsesFontId") + " = " + NOkFontId[iCnt].ToString() + " " + LocalizationManager.GetString("WhichIsNotDefined"));
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            if (retCode != GigaTouchGlobal.RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
            }
            if (pErrorMessages != null && pErrorMessages.Count == 0)
                pErrorMessages = null;
            return (retCode);
        }

        /// <summary>
        /// Animation counterpart of the picture check. It runs GetAllUsedAnimationId, then
        /// FilterNonExistingAnimationId, with "UsesAnimationId" in each message.
        /// </summary>
        public static GigaTouchGlobal.RetCodes LogicalCheck_EUsedAnimationIds(MMI pMMI, int stateMachineToCheckIndex, out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> errorMessages = new List<string>();
            pErrorMessages = null;
            List<int> NOkAnimationId = null;
            List<StateMachineObjectDefinition> NOkAnimationIdUsers = null;
            string checkedStateMachineName = "";

            try
            {
                //Get all used animation id
                retCode = GetAllUsedAnimationId(pMMI, stateMachineToCheckIndex, out checkedStateMachineName, out NOkAnimationId, out NOkAnimationIdUsers);

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    if (NOkAnimationId != null)
                        retCode = FilterNonExistingAnimationId(pMMI, ref NOkAnimationId, ref NOkAnimationIdUsers);

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (NOkAnimationId != null)
                    {
                        pErrorMessages = new List<string>();
                        // One line per remaining user, each naming the animation id at the same
                        // position.
                        for (int iCnt = 0; iCnt < NOkAnimationIdUsers.Count; iCnt++)
                            pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + NOkAnimationIdUsers[iCnt].ToString() + " " + LocalizationManager.GetString("UsesAnimationId") + " = " + NOkAnimationId[iCnt].ToString() + " " + LocalizationManager.GetString("WhichIsNotDefined"));
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            if (retCode != GigaTouchGlobal.RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
            }
            if (pErrorMessages != null && pErrorMessages.Count == 0)
                pErrorMessages = null;
            return (retCode);
        }

        /// <summary>
        /// Language counterpart of the picture check. It runs GetAllUsedLanguageId, then
        /// FilterNonExistingLanguageId, with "UsesLanguageId" in each message.
        /// </summary>
        public static GigaTouchGlobal.RetCodes LogicalCheck_EUsedLanguageIds(MMI pMMI, int stateMachineToCheckIndex, out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> errorMessages = new List<string>();
            pErrorMessages = null;
            List<int> NOkLanguageId = null;
            List<StateMachineObjectDefinition> NOkLanguageIdUsers = null;
            string checkedStateMachineName = "";

            try
            {
                //Get all used language id
                retCode = GetAllUsedLanguageId(pMMI, stateMachineToCheckIndex, out checkedStateMachineName, out NOkLanguageId, out NOkLanguageIdUsers);

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    if (NOkLanguageId != null)
                        retCode = FilterNonExistingLanguageId(pMMI, ref NOkLanguageId, ref NOkLanguageIdUsers);

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (NOkLanguageId != null)
                    {
                        pErrorMessages = new List<string>();
                        // One line per remaining user, each naming the language id at the same
                        // position.
                        for (int iCnt = 0; iCnt < NOkLanguageIdUsers.Count; iCnt++)
                            pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + NOkLanguageIdUsers[iCnt].ToString() + " " + LocalizationManager.GetString("UsesLanguageId") + " = " + NOkLanguageId[iCnt].ToString() + " " + LocalizationManager.GetString("WhichIsNotDefined"));
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            if (retCode != GigaTouchGlobal.RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
            }
            if (pErrorMessages != null && pErrorMessages.Count == 0)
                pErrorMessages = null;
            return (retCode);
        }

        /// <summary>
        /// Message id counterpart of the picture check for one state machine. It runs
        /// GetAllUsedMessageId, then FilterNonExistingMessageId, and is distinguished from the
        /// overload below by its index parameter.
        /// </summary>
        public static GigaTouchGlobal.RetCodes LogicalCheck_EUsedMessageIds(MMI pMMI, int stateMachineToCheckIndex, out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> errorMessages = new List<string>();
            pErrorMessages = null;
            List<int> NOkMessageId = null;
            List<StateMachineObjectDefinition> NOkMessageIdUsers = null;
            string checkedStateMachineName = "";

            try
            {
                //Get all used Message id
                retCode = GetAllUsedMessageId(pMMI, stateMachineToCheckIndex, out checkedStateMachineName, out NOkMessageId, out NOkMessageIdUsers);

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    if (NOkMessageId != null)
                        retCode = FilterNonExistingMessageId(pMMI, ref NOkMessageId, ref NOkMessageIdUsers);

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (NOkMessageId != null)
                    {
                        pErrorMessages = new List<string>();
                        // One line per remaining user, each naming the message id at the same
                        // position.
                        for (int iCnt = 0; iCnt < NOkMessageIdUsers.Count; iCnt++)
                            pErrorMessages.Add(LocalizationManager.GetString("Item") + ": " + NOkMessageIdUsers[iCnt].ToString() + " " + LocalizationManager.GetString("UsesMessageId") + " = " + NOkMessageId[iCnt].ToString() + " " + LocalizationManager.GetString("WhichIsNotDefined"));
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            if (retCode != GigaTouchGlobal.RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
            }
            if (pErrorMessages != null && pErrorMessages.Count == 0)
                pErrorMessages = null;
            return (retCode);
        }

        /// <summary>
        /// Checks the project's languages rather than a state machine. Every distinct TextId
        /// referenced by a language is passed to FilterNonExistingMessageId, and each id the filter
        /// keeps is reported with the Id of the language that uses it. Users here are language ids
        /// (ints), not state machine objects, and messages start with the "Language" label.
        /// </summary>
        public static GigaTouchGlobal.RetCodes LogicalCheck_EUsedMessageIds(MMI pMMI, out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> errorMessages = new List<string>();
            pErrorMessages = null;
            List<int> NOkMessageId = null;
            List<int> NOkMessageIdUsers = null;

            try
            {
                NOkMessageId = new List<int>();
                NOkMessageIdUsers = new List<int>();

                // The guard tests GlobalXml but reads the Languages collection. When the guard
                // fails the lists stay empty, and the filter still runs on them.
                if (pMMI.GlobalXml != null && pMMI.Languages.Languages != null)
                {
                    for (int i = 0; i < pMMI.Languages.Languages.Count; i++)
                    {
                        // Deduplicates by TextId and keeps the first language that uses it. For
                        // example, languages (Id 1, TextId 10), (Id 2, TextId 10) and (Id 3,
                        // TextId 11) give ids [10, 11] and users [1, 3].
                        if (!NOkMessageId.Contains(pMMI.Languages.Languages[i].TextId))
                        {
                            NOkMessageIdUsers.Add(pMMI.Languages.Languages[i].Id);
                            NOkMessageId.Add(pMMI.Languages.Languages[i].TextId);
                        }
                    }
                }

                // Both lists were created above, so at this point the filter always runs, even
                // when they are empty.
                if (NOkMessageId != null)
                    retCode = FilterNonExistingMessageId(pMMI, ref NOkMessageId, ref NOkMessageIdUsers);

                // Unlike the per-state-machine checks, this step does not depend on an earlier
                // helper code, because only the filter can return one here.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (NOkMessageId != null)
                    {
                        pErrorMessages = new List<string>();
                        // Here the loop is bounded by the id list and indexes the users list in
                        // step, the reverse of the checks above.
                        for (int iCnt = 0; iCnt < NOkMessageId.Count; iCnt++)
                            pErrorMessages.Add(LocalizationManager.GetString("Language") + ": " + NOkMessageIdUsers[iCnt].ToString() + " " + LocalizationManager.GetString("UsesMessageId") + " = " + NOkMessageId[iCnt].ToString() + " " + LocalizationManager.GetString("WhichIsNotDefined"));
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            if (retCode != GigaTouchGlobal.RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
            }
            if (pErrorMessages != null && pErrorMessages.Count == 0)
                pErrorMessages = null;
            return (retCode);
        }

        /// <summary>
        /// Checks that message ids are unique across the two message tables, MessagesVM and
        /// MessagesTS. A single seen list spans both tables, so an id defined once in each table is
        /// reported as duplicated. Within one table, any repeat after the first occurrence is also
        /// reported. Only an exception produces a non-Ok code.
        /// </summary>
        public static GigaTouchGlobal.RetCodes LogicalCheck_UDefinedMessageIds(MMI pMMI, out List<string> pErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<Int32> definedMessageId = null;
            pErrorMessages = null;

            try
            {
                pErrorMessages = new List<string>();

                definedMessageId = new List<int>();

                if (pMMI.MessagesVM != null)
                {
                    // A missing table is skipped, and the other table is still scanned.
                    foreach (var messageType in pMMI.MessagesVM.Messages)
                    {
                        // For example, MessagesVM ids 1, 2 and MessagesTS ids 2, 3 yield one
                        // message, for id 2.
                        if (definedMessageId.Contains(messageType.Id))
                            pErrorMessages.Add(LocalizationManager.GetString("DefinedMessageId") + " = " + messageType.Id.ToString() + " " + LocalizationManager.GetString("IsDuplicated"));
                        else
                            definedMessageId.Add(messageType.Id);
                    }
                }

                if (pMMI.MessagesTS != null)
                {
                    foreach (var messageType in pMMI.MessagesTS.Messages)
                    {
                        if (definedMessageId.Contains(messageType.Id))
                            pErrorMessages.Add(LocalizationManager.GetString("DefinedMessageId") + " = " + messageType.Id.ToString() + " " + LocalizationManager.GetString("IsDuplicated"));
                        else
                            definedMessageId.Add(messageType.Id);
                    }
                }

                // Turns an empty result into null before the common tail runs.
                if (pErrorMessages.Count == 0)
                    pErrorMessages = null;
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (retCode != GigaTouchGlobal.RetCodes.Ok)
            {
                pErrorMessages = new List<string>();
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
            }
            if (pErrorMessages != null && pErrorMessages.Count == 0)
                pErrorMessages = null;
            return (retCode);
        }

        /// <summary>
        /// Resolves the state machine index (-1 for the main one) and hands the machine to
        /// GetAllUsedSelectionKeyboardLayout, also returning the machine's FileName. The return
        /// code starts as Fail and stays Fail, with null lists and an empty name, when the index
        /// matches no loaded state machine.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUnusedSelectionKeyboardLayout(MMI pMMI, int stateMachineToCheckIndex, out string checkedStateMachineName, out List<Int32> allUsedSelectionKeyboardLayouts, out List<string> allSelectionKeyboardLayoutUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            allUsedSelectionKeyboardLayouts = null;
            allSelectionKeyboardLayoutUsers = null;
            checkedStateMachineName = "";

            try
            {
                //if stateMachine index is =-1, the check is on the main stateMachine, otherwise is on the stateMachine with that index (ex: otherstateMachines[stateMachineToCheckIndex])
                if (stateMachineToCheckIndex == -1)
                {
                    if (pMMI.StateMachineXml != null)
                    {
                        checkedStateMachineName = pMMI.StateMachineXml.FileName;
                        // The name is set before the helper runs, so it is returned even if the
                        // helper fails.
                        retCode = GetAllUsedSelectionKeyboardLayout(pMMI, pMMI.StateMachineXml, out allUsedSelectionKeyboardLayouts, out allSelectionKeyboardLayoutUsers);
                    }
                }
                else
                {
                    if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                    {
                        checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
                        retCode = GetAllUsedSelectionKeyboardLayout(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out allUsedSelectionKeyboardLayouts, out allSelectionKeyboardLayoutUsers);
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return (retCode);
        }

        /// <summary>
        /// Collects every selection keyboard layout referenced in the state machine's screens,
        /// either directly or inside sub-screen switch cases, with a parallel list of text
        /// describing where each was found. It then drops the entries whose value equals the Id of
        /// a defined selection keyboard type. The layout list becomes null when empty, while the
        /// users list is returned as is.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUsedSelectionKeyboardLayout(MMI pMMI, XmlStateMachine stateMachine, out List<Int32> allUsedSelectionKeyboardLayouts, out List<string> allSelectionKeyboardLayoutUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            allUsedSelectionKeyboardLayouts = null;
            allSelectionKeyboardLayoutUsers = null;

            try
            {
                if (stateMachine != null)
                {
                    // Both lists start empty and grow together, one user string per collected
                    // layout.
                    allUsedSelectionKeyboardLayouts = new List<int>();
                    allSelectionKeyboardLayoutUsers = new List<string>();

                    if (stateMachine.Body.Screens != null)
                    {
                        for (int i = 0; i < stateMachine.Body.Screens.Screens.Count; i++)
                        {
                            //Selection keyboard
                            if (stateMachine.Body.Screens.Screens[i].SelectionKeyboards != null)
                            {
                                for (int iCnt = 0; iCnt < stateMachine.Body.Screens.Screens[i].SelectionKeyboards.Count; iCnt++)
                                {
                                    // Keyboards whose Layout is -1 are not collected.
                                    if (stateMachine.Body.Screens.Screens[i].SelectionKeyboards[iCnt].Layout != -1)
                                    {
                                        allUsedSelectionKeyboardLayouts.Add(stateMachine.Body.Screens.Screens[i].SelectionKeyboards[iCnt].Layout);
                                        // The user text names only the screen, for example "Screen
                                        // Id=5".
                                        allSelectionKeyboardLayoutUsers.Add("Screen Id=" + stateMachine.Body.Screens.Screens[i].Id.ToString());
                                    }
                                }
                            }

                            //SubScreenSelectors
                            if (stateMachine.Body.Screens.Screens[i].SubScreenSwitches != null)
                            {
                                for (int iScrSwitch = 0; iScrSwitch < stateMachine.Body.Screens.Screens[i].SubScreenSwitches.Count; iScrSwitch++)
                                {
                                    // The nested walk goes screen, then each switch, then each
                                    // case, then each selection keyboard in that case.
                                    for (int iCase = 0; iCase < stateMachine.Body.Screens.Screens[i].SubScreenSwitches[iScrSwitch].Cases.Count; iCase++)
                                    {
                                        for (int iSelkb = 0; iSelkb < stateMachine.Body.Screens.Screens[i].SubScreenSwitches[iScrSwitch].Cases[iCase].SelectionKeyboards.Count; iSelkb++)
                                        {
                                            if (stateMachine.Body.Screens.Screens[i].SubScreenSwitches[iScrSwitch].Cases[iCase].SelectionKeyboards[iSelkb].Layout != -1)
                                            {
                                                allUsedSelectionKeyboardLayouts.Add(stateMachine.Body.Screens.Screens[i].SubScreenSwitches[iScrSwitch].Cases[iCase].SelectionKeyboards[iSelkb].Layout);
                                                // Case entries also name the switch and case, for
                                                // example "Screen Id=5, Switch Id=2, Case Id=1".
                                                allSelectionKeyboardLayoutUsers.Add("Screen Id=" + stateMachine.Body.Screens.Screens[i].Id.ToString() + ", Switch Id=" + stateMachine.Body.Screens.Screens[i].SubScreenSwitches[iScrSwitch].Id + ", Case Id=" + stateMachine.Body.Screens.Screens[i].SubScreenSwitches[iScrSwitch].Cases[iCase].Id);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (stateMachine.Body.SelectionKeyboardTypes != null && allUsedSelectionKeyboardLayouts != null && allUsedSelectionKeyboardLayouts != null)
                    {
                        for (int i = 0; i < stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; i++)
                        {
                            int iTmp = 0;
                            // The index advances only when nothing was removed, because RemoveAt
                            // shifts the next entry into the current slot. With values [4, 7, 4]
                            // and a type Id of 4, the list ends as [7].
                            while (iTmp < allUsedSelectionKeyboardLayouts.Count)
                            {
                                if (stateMachine.Body.SelectionKeyboardTypes.SelectionKeyboardTypes[i].Id == allUsedSelectionKeyboardLayouts[iTmp])
                                {
                                    allUsedSelectionKeyboardLayouts.RemoveAt(iTmp);
                                    // Removing from both lists at the same index keeps each user
                                    // string aligned with its layout.
                                    allSelectionKeyboardLayoutUsers.RemoveAt(iTmp);
                                }
                                else
                                    iTmp++;
                            }
                        }
                    }

                    // Ok is reached only when a state machine was given and the whole walk
                    // completed without throwing.
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                    retCode = GigaTouchGlobal.RetCodes.Ok;
                }

                // Only the layout list is collapsed to null; the users list stays an empty list in
                // that case.
                if (allUsedSelectionKeyboardLayouts.Count == 0)
                    allUsedSelectionKeyboardLayouts = null;
            }
            catch (Exception ex)
            {
                // Any exception in the walk, such as a missing nested collection, is logged and
                // its code returned, and the out lists keep whatever state they had reached.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return (retCode);
        }

        /// <summary>
        /// Parameter keyboard counterpart of the selection wrapper. It resolves the index the same
        /// way, records FileName, and delegates to GetAllUsedParameterKeyboardLayout, returning
        /// Fail with null lists when no state machine matches.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetAllUnusedParameterKeyboardLayout(MMI pMMI, int stateMachineToCheckIndex, out string checkedStateMachineName, out List<Int32> allUsedParameterKeyboardLayouts, out List<string> allParameterKeyboardLayoutUsers)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;
            allUsedParameterKeyboardLayouts = null;
            allParameterKeyboardLayoutUsers = null;
            checkedStateMachineName = "";

            try
            {
                //if stateMachine index is =-1, the check is on the main stateMachine, otherwise is on the stateMachine with that index (ex: otherstateMachines[stateMachineToCheckIndex])

                if (stateMachineToCheckIndex == -1)
                {
                    if (pMMI.StateMachineXml != null)
                    {
                        checkedStateMachineName = pMMI.StateMachineXml.FileName;
                        retCode = GetAllUsedParameterKeyboardLayout(pMMI, pMMI.StateMachineXml, out allUsedParameterKeyboardLayouts, out allParameterKeyboardLayoutUsers);
                    }
                }
                else
                {
                    // An index at or past Count, or a missing list, leaves the code at Fail rather
                    // than Ok, unlike the LogicalCheck methods.
                    if (pMMI.stateMachinesXml != null && stateMachineToCheckIndex < pMMI.stateMachinesXml.Count)
                    {
                        checkedStateMachineName = pMMI.stateMachinesXml[stateMachineToCheckIndex].FileName;
                        retCode = GetAllUsedParameterKeyboardLayout(pMMI, pMMI.stateMachinesXml[stateMachineToCheckIndex], out allUsedParameterKeyboardLayouts, out allParameterKeyboardLayoutUsers);
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return (retCode);
        }
    }
}
