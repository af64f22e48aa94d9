/*
 * Resolves localized message texts and finds input boxes, date-times and label chars on the loaded
 * state-machine screens, along with the font and message read-only checks used when editing them.
 * A text lookup finds a message by id, looking in the TS set before the VM set, then picks one
 * text entry through a chain of language ids that ends at the message's first entry. An element
 * lookup goes from the screen id to the screen's own list and, when the item has a switch case, on
 * to the matching sub-screen switch and case. There, several elements with the same id are
 * narrowed down by ReadSwitch and ReadCase. The read-only checks return false while the super
 * permission condition holds, and true when the element, message or font cannot be found.
 */
namespace GigaTouch.Package
{
    public partial class MMI
    {
        /// <summary>
        /// Returns the text for pId in the current language, or an empty string when the message
        /// cannot be resolved at all.
        /// </summary>
        public string GetText(int pId)  
        {
            string LRetText = "";
            // The two-argument overload already falls back from the current language to the
            // default language and then to the first entry. An empty result here therefore means
            // the message lookup gave nothing, or the chosen text is itself empty.
            LRetText = GetText(pId, currentLanguageId);
            // Second try with language id 0. For example, if the entry for currentLanguageId has
            // an empty Text, this call starts its chain at language 0 instead.
            if (LRetText == "") LRetText = GetText(pId, 0);
            return LRetText;
        }
        
        /// <summary>
        /// Picks a text for message pId by trying, in order, pLanguageId, currentLanguageId,
        /// DefaultLanguageId and then the message's first text entry. Any language id equal to -1
        /// is skipped. Returns an empty string when the instance GetMessage does not report Ok or
        /// yields no message.
        /// </summary>
        public string GetText(int pId, int pLanguageId)         
        {
            GigaTouchGlobal.MessagesFiles LMessagesFiles = GigaTouchGlobal.MessagesFiles.Unknown;
            GigaTouch.XmlConversion.XmlCommon_Message LMessage = null;
            GigaTouch.XmlConversion.XmlCommon_MessageText LMessageText = null;            
            string LRetText = "";

            // LMessagesFiles is filled by this call but not read again in this method.
            if (GetMessage(pId, out LMessagesFiles, out LMessage) == GigaTouchGlobal.RetCodes.Ok)
            {
                if (LMessage != null) 
                {
                    // Each step below runs only while no entry has been found, so the first
                    // matching language wins. For example, with pLanguageId 2 missing,
                    // currentLanguageId 1 present and DefaultLanguageId 0 present, the text for
                    // language 1 is returned.
                    if ((pLanguageId != -1) && (LMessageText == null)) 
                    {
                        LMessageText = LMessage.MessageTextList.Find(temp => (temp.LanguageId == pLanguageId));
                        if (LMessageText != null) LRetText = LMessageText.Text;
                    }
                    // Falls back to the current language whenever the requested language had no
                    // entry, even when the caller passed currentLanguageId itself.
                    if ((currentLanguageId != -1) && (LMessageText == null))
                    {
                        LMessageText = LMessage.MessageTextList.Find(temp => (temp.LanguageId == currentLanguageId));
                        if (LMessageText != null) LRetText = LMessageText.Text;
                    }
                    // Third step in the chain: the default language, when it is set to something
                    // other than -1.
                    if ((DefaultLanguageId != -1) && (LMessageText == null))
                    {
                        LMessageText = LMessage.MessageTextList.Find(temp => (temp.LanguageId == DefaultLanguageId));
                        if (LMessageText != null) LRetText = LMessageText.Text;
                    }
                    // No language in the chain matched, so the first text entry of the message is
                    // taken whatever its language.
                    if (LMessageText == null)
                    {
                        LMessageText = LMessage.MessageTextList[0];
                    }
                    // Reads Text from whichever entry was finally chosen, so LRetText always
                    // reflects the last entry picked.
                    if (LMessageText != null) {
                        LRetText = LMessageText.Text;
                    }

                }
            }


            return LRetText;
        }


        /// <summary>
        /// Range lookup in the current language. See the three-argument overload for how the bounds
        /// are handled.
        /// </summary>
        public System.Collections.Generic.List<string> GetTextes(int pFirstId, int pLastId)
        {
            return GetTextes(pFirstId, pLastId, currentLanguageId);
        }

        /// <summary>
        /// Returns one text per id from pFirstId to pLastId inclusive, in order, so an empty string
        /// marks a message that was not found. Returns null when pLastId is not greater than
        /// pFirstId. For example, ids 10 to 10 give null, while 10 to 12 give three strings.
        /// </summary>
        public System.Collections.Generic.List<string> GetTextes(int pFirstId, int pLastId, int pLanguageId)
        {
            System.Collections.Generic.List<string> LRetList = null;
            string LText = "";
            // The check needs the difference to be positive, so a range made of a single id does
            // not build a list.
            if (pLastId - pFirstId > 0)
            {
                LRetList = new System.Collections.Generic.List<string>();   
                for (int LMessageId = pFirstId; LMessageId <= pLastId ; LMessageId++ )
                {
                    LText = GetText(LMessageId, pLanguageId);
                    // Same retry with language 0 as the single-id GetText, applied to each id in
                    // turn.
                    if (LText == "") LText = GetText(LMessageId, 0);
                    LRetList.Add(LText);

                }
            }

            return LRetList;
        }

        /// <summary>
        /// Static lookup that picks the text in mmi's DefaultLanguageId, or else the first text
        /// entry. A targetTextId of -1, or a message found in neither set, gives an empty string.
        /// </summary>
        public static string GetText(GigaTouch.Package.MMI mmi, int targetTextId)
        {
            string LRetText = "";
            GigaTouch.XmlConversion.XmlCommon_Message LMessage = null;
            GigaTouch.XmlConversion.XmlCommon_MessageText LMessageText = null;
            
            // -1 is treated as "no text", so no lookup is done for it.
            if (targetTextId != -1)
            {
                LMessage = GetMessage(mmi, targetTextId);
                if (LMessage != null)
                {
                    // Only the default language is tried here; the current language of mmi is not
                    // consulted.
                    LMessageText = LMessage.MessageTextList.Find(temp => (temp.LanguageId == mmi.DefaultLanguageId));
                    if (LMessageText != null)
                    {
                        LRetText = LMessageText.Text;
                    }
                    else
                    {
                        // Falls back to the first entry of the list without checking its language.
                        LRetText = LMessage.MessageTextList[0].Text;
                    }
                }
            }

            return LRetText;
        }
        /// <summary>
        /// Same as the previous static overload, but tries pLanguageId before DefaultLanguageId and
        /// then the first entry. For example, when pLanguageId 3 is missing and the default is 0,
        /// the text for language 0 is returned.
        /// </summary>
        public static string GetText(GigaTouch.Package.MMI mmi, int targetTextId, int pLanguageId)
        {
            string LRetText = "";
            GigaTouch.XmlConversion.XmlCommon_Message LMessage = null;
            GigaTouch.XmlConversion.XmlCommon_MessageText LMessageText = null;

            if (targetTextId != -1)
            {
                LMessage = GetMessage(mmi, targetTextId);
                if (LMessage != null)
                {
                    // First choice is the exact language that was asked for.
                    LMessageText = LMessage.MessageTextList.Find(temp => (temp.LanguageId == pLanguageId));
                    if (LMessageText != null)
                    {
                        LRetText = LMessageText.Text;
                    }
                    else
                    {
                        // Second choice is the default language of mmi.
                        LMessageText = LMessage.MessageTextList.Find(temp => (temp.LanguageId == mmi.DefaultLanguageId));
                        if (LMessageText != null)
                        {
                            LRetText = LMessageText.Text;
                        }
                        else
                        {
                            LRetText = LMessage.MessageTextList[0].Text;
                        }
                    }
                }
            }

            return LRetText;
        }

        /// <summary>
        /// Looks up message pMessageId in the two given sets and writes to pMessage the text for
        /// exactly pLanguageId. No other language is tried. On failure pMessage stays empty and a
        /// non-Ok code is returned.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetMessage
            (GigaTouch.XmlConversion.XmlMessagesTS pMessagesTS,
            GigaTouch.XmlConversion.XmlMessagesVM pMessagesVM,
            int pMessageId, int pLanguageId, out string pMessage)
        {
            GigaTouchGlobal.RetCodes LRetCode = GigaTouchGlobal.RetCodes.Ok;
            GigaTouch.XmlConversion.XmlCommon_Message LMessage = null;
            GigaTouch.XmlConversion.XmlCommon_MessageText LMessageText = null;
            pMessage = "";

            LRetCode = GetMessage(pMessagesTS, pMessagesVM, pMessageId, out LMessage);
            if ((LRetCode == GigaTouchGlobal.RetCodes.Ok) && LMessage!=null) 
            {
                // Matching is exact on LanguageId, so a message that has no entry for this
                // language gives no text.
                LMessageText = LMessage.MessageTextList.Find(txt => (txt.LanguageId == pLanguageId));
            }
            else
            {
                LRetCode = GigaTouchGlobal.RetCodes.MessageNotFound; 
            }
            // This check runs whether or not the message was found. The code set earlier can
            // therefore be replaced by MessageNotFoundForLanguage.
            if (LMessageText != null)
            {
                pMessage = LMessageText.Text;
            }
            else
            {
                LRetCode = GigaTouchGlobal.RetCodes.MessageNotFoundForLanguage;
            }
            return LRetCode;
        }

        /// <summary>
        /// Finds a message by id in mmi's TS messages first and then in its VM messages. The TS set
        /// wins when both hold the same id. Returns null for a null mmi or when neither set has the
        /// id.
        /// </summary>
        public static GigaTouch.XmlConversion.XmlCommon_Message GetMessage(GigaTouch.Package.MMI mmi, int targetTextId)
        {
            GigaTouch.XmlConversion.XmlCommon_Message LRetReference = null;
            
            if (mmi != null)
            {
                // The TS set is searched only when both its XML object with a Body and the parsed
                // MessagesTS list are present.
                if ((mmi.MessagesTSXml != null) && (mmi.MessagesTSXml.Body != null) && (mmi.MessagesTS != null) && (mmi.MessagesTS.Messages != null))
                {
                    LRetReference = mmi.MessagesTS.Messages.Find(temp => temp.Id == targetTextId);
                }
                // The VM set is searched only when the TS search found nothing, under the same
                // checks on its XML Body and its list.
                if ((LRetReference == null) && (mmi.MessagesVMXml != null) && (mmi.MessagesVMXml.Body != null) && (mmi.MessagesVM != null) &&(mmi.MessagesVM.Messages != null))
                {

                    LRetReference = mmi.MessagesVM.Messages.Find(temp => temp.Id == targetTextId);
                }
            }
            return LRetReference;
        }

        /// <summary>
        /// Finds pMessageId in pMessagesTS and then in pMessagesVM, storing the first match in
        /// pMessage, or null. The returned code is Ok on every path, so callers have to test
        /// pMessage for null.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GetMessage(
            GigaTouch.XmlConversion.XmlMessagesTS pMessagesTS,
            GigaTouch.XmlConversion.XmlMessagesVM pMessagesVM,
            int pMessageId, out GigaTouch.XmlConversion.XmlCommon_Message pMessage)
        {
            GigaTouchGlobal.RetCodes LRetCode = GigaTouchGlobal.RetCodes.Ok;
            pMessage = null;
            if (pMessagesTS != null)
            {
                // Only the set object is checked for null here; Body and the nested Messages are
                // read directly.
                pMessage = pMessagesTS.Body.Messages.Messages.Find(msg => (msg.Id == pMessageId));
            }
            // The VM set is searched only when the TS set was absent or had no message with this
            // id.
            if ((pMessage == null) && (pMessagesVM != null))
            {
                pMessage = pMessagesVM.Body.Messages.Messages.Find(msg => (msg.Id == pMessageId));
            }
            return LRetCode;
        }

        /// <summary>
        /// True when the label exists and has a FontId other than -1. A label that cannot be found
        /// gives false.
        /// </summary>
        public bool HasLabelFontId(StateMachineObjectDefinition targetLabel)
        {
            bool LRetCode = false;
            GigaTouch.XmlConversion.XmlStateMachine_Label LLabel = GetLabel(targetLabel);
            if (LLabel != null)
            {
                LRetCode = (LLabel.FontId != -1);
            }
            return LRetCode;

        }
        /// <summary>
        /// Returns false while the super permission condition holds. Otherwise it returns the
        /// ReadOnly flag of the label's font, and true when the label is missing, has FontId -1, or
        /// GetFont does not give Ok with a font.
        /// </summary>
        public bool IsLabelFontIdReadOnly(StateMachineObjectDefinition targetLabel)
        {
            //Aggiunta la gestione dei permessi super 
            bool LRetCode = false;
            // The condition needs IgnoreSuperPermissions to be false and both SuperDalteno and
            // IsDalteno to be true. Only then is every font treated as editable.
            if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno == true && IsDalteno == true)
            {
                LRetCode = false;
            }
            else 
            {
                GigaTouchGlobal.RetCodes LRetReadCode = GigaTouchGlobal.RetCodes.Ok;
                GigaTouch.XmlConversion.XmlGlobal_Font LFont = null;
                GigaTouch.XmlConversion.XmlStateMachine_Label LLabel = GetLabel(targetLabel);
                if (LLabel != null)
                    {
                    if (LLabel.FontId != -1)
                    {
                        LRetReadCode = GetFont(targetLabel, out LFont);
                    }
                    else
                    {
                        LRetCode = true;
                    }
                }
                else
                {
                    LRetCode = true;
                }
                // This final step decides the result. A missing label or a FontId of -1 leaves
                // LFont null, so those paths also end as true here.
                if ((LRetReadCode == GigaTouchGlobal.RetCodes.Ok) && LFont != null)
                {
                    LRetCode = LFont.ReadOnly;
                }
                else
                {
                    LRetCode = true;
                }
            }
            return LRetCode;
        }
        /// <summary>
        /// Decides whether a label's text may be edited, using the first text reference the label
        /// has set. The order is SelectionNameTextId, then TextId, then the first banner id, and
        /// the result is that message's ReadOnly flag. An unresolved message, a label with no
        /// reference, or a missing label gives true, except under the super permission condition,
        /// which gives false.
        /// </summary>
        public bool IsLabelMessageReadOnly(StateMachineObjectDefinition targetLabel)
        {
            //Aggiunta la gestione dei permessi super 
            bool LRetCode = false;
            if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno == true && IsDalteno == true)
            {
                LRetCode = false;
            }
            else 
            {
                GigaTouch.XmlConversion.XmlStateMachine_Label LLabel = GetLabel(targetLabel);
                GigaTouch.XmlConversion.XmlCommon_Message LMessage = null;
                if (LLabel != null)
                {
                    // The selection-name text takes priority. For example, a label with
                    // SelectionNameTextId 40 and TextId 12 is judged by message 40 alone.
                    if (LLabel.SelectionNameTextId != -1)
                    {
                        if (GetMessage(LLabel.SelectionNameTextId, out LMessage) == GigaTouchGlobal.RetCodes.Ok && LMessage != null)
                        {
                            LRetCode = LMessage.ReadOnly;
                        }
                        else
                        {
                            LRetCode = true;
                        }
                    }
                    else if (LLabel.TextId != -1)
                    {
                        if (GetMessage(LLabel.TextId, out LMessage) == GigaTouchGlobal.RetCodes.Ok && LMessage != null)
                        {
                            LRetCode = LMessage.ReadOnly;
                        }
                        else
                        {
                            LRetCode = true;
                        }
                    }
                    else if (LLabel.GTFirstBannerId != -1 && LLabel.GTLastBannerId != -1)
                    {
                        // The banner case is used only when both GTFirstBannerId and
                        // GTLastBannerId are set. Only the first banner message decides the flag.
                        if (GetMessage(LLabel.GTFirstBannerId, out LMessage) == GigaTouchGlobal.RetCodes.Ok && LMessage != null)
                        {
                            LRetCode = LMessage.ReadOnly;
                        }
                        else
                        {
                            LRetCode = true;
                        }
                    }
                    else 
                    {
                        LRetCode = true;
                    }
                }
                else
                {
                    LRetCode = true;
                }
            }
            return LRetCode;
        }
        /// <summary>
        /// Read-only check for one message id, under the same super-permission rule. Otherwise an
        /// id of -1, or a message the instance GetMessage cannot resolve, counts as read-only.
        /// </summary>
        public bool IsMessageReadOnly(int pMessageId)
        {
            //Aggiunta la gestione dei permessi super 
            bool LRetCode = false;
            if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno == true && IsDalteno == true)
            {
                LRetCode = false;
            }
            else 
            {
                GigaTouch.XmlConversion.XmlCommon_Message LMessage = null;
                // -1 means "no message" and is treated as not editable.
                if (pMessageId != -1)
                {
                    if (GetMessage(pMessageId, out LMessage) == GigaTouchGlobal.RetCodes.Ok && LMessage != null)
                    {
                        LRetCode = LMessage.ReadOnly;
                    }
                    else
                    {
                        LRetCode = true;
                    }
                }
                else
                {
                    LRetCode = true;
                }
            }
            return LRetCode;
        }
        /// <summary>
        /// True only when the label has no GTLastBannerId, has a GTTextId_Value, and has no
        /// TextId_Value, all tested against -1. A missing label gives false.
        /// </summary>
        public bool IsLabelMessageGTOnly(StateMachineObjectDefinition targetLabel)
        {
            bool LRetCode = false;
            GigaTouch.XmlConversion.XmlStateMachine_Label LLabel = GetLabel(targetLabel);
            if (LLabel != null)
            {
                // Each check is tried in order. For example, GTLastBannerId -1, GTTextId_Value 7
                // and TextId_Value -1 reach the final branch and give true, while any banner id
                // ends the test at once with false.
                if (LLabel.GTLastBannerId != -1)
                {
                    LRetCode = false;
                }
                else if (LLabel.GTTextId_Value == -1)
                {
                    LRetCode = false;
                }
                else if (LLabel.TextId_Value != -1)
                {
                    LRetCode = false;
                }
                else
                {
                    LRetCode = true;
                }
            }
            return LRetCode;
        }

        /// <summary>
        /// Resolves the input box for a screen-and-item definition by passing its ScreenId and Item
        /// to the screen-level overload.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_InputBox GetInputBox(StateMachineObjectDefinition targetInputBox)
        {
            return GetInputBox(targetInputBox.ScreenId, targetInputBox.Item);
        }

        /// <summary>
        /// Returns every input box with the given id on the screen's own InputBoxes list. The
        /// result is null when the screen is not found, and can be an empty list when nothing
        /// matches.
        /// </summary>
        public System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_InputBox> GetInputBoxs(int targetScreenId, int targetInputBoxId)
        {
            System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_InputBox> LRetReference = null;
            GigaTouch.XmlConversion.XmlStateMachine_Screen LScreen = null;
            LScreen = this.GetScreen(targetScreenId);
            if (LScreen != null)
            {
                LRetReference = GetInputBoxs(LScreen.InputBoxes, targetInputBoxId);
            }

            return LRetReference;
        }

        /// <summary>
        /// Searches the screen's own InputBoxes first. Sub-screen switches are searched only when
        /// that gives nothing and the item has a SwitchCase. A missing screen gives null.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_InputBox GetInputBox(int targetScreenId, StateMachineItemDefinition targetInputBox)
        {
            GigaTouch.XmlConversion.XmlStateMachine_InputBox LRetReference = null;
            GigaTouch.XmlConversion.XmlStateMachine_Screen LScreen = null;


            LScreen = this.GetScreen(targetScreenId);
            if (LScreen != null)
            {
                LRetReference = GetInputBox(LScreen.InputBoxes, targetInputBox);
                // The nested lookups below read SwitchCase.Name and SwitchCase.ActualValue, so
                // they are reached only when SwitchCase is set.
                if ((targetInputBox.SwitchCase != null) && (LRetReference == null))
                {
                    LRetReference = GetInputBox(LScreen.SubScreenSwitches, targetInputBox);
                }
            }

            return LRetReference;
        }

        /// <summary>
        /// Filters inbCollection by id and returns all matches. The result is null for a null
        /// collection or an id of -1.
        /// </summary>
        public System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_InputBox> GetInputBoxs(System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_InputBox> inbCollection, int targetInputBoxId)
        {
            System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_InputBox> LRetReference = null;
            // FindAll keeps duplicates. For example, ids [3, 5, 3] with target 3 give a list of
            // two boxes.
            if ((inbCollection != null) && (targetInputBoxId != -1))
            {
                LRetReference = inbCollection.FindAll(tmp => tmp.Id == targetInputBoxId);
            }
            return LRetReference;
        }

        /// <summary>
        /// Picks one input box with the item's id from inbCollection. A single match, or an item
        /// without a SwitchCase, takes the first match. Several matches are narrowed to the box
        /// whose ReadSwitch and ReadCase equal the switch name and its actual value.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_InputBox GetInputBox(System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_InputBox> inbCollection, StateMachineItemDefinition targetInputBox)
        {
            System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_InputBox> LInputBoxs = null;
            GigaTouch.XmlConversion.XmlStateMachine_InputBox LRetReference = null;

            LInputBoxs = GetInputBoxs(inbCollection, targetInputBox.Id);
            if (LInputBoxs != null && LInputBoxs.Count > 0)
            {
                // With a single match the switch fields are not compared, so that box is returned
                // even when its ReadSwitch and ReadCase differ from the item's.
                if (LInputBoxs.Count == 1 || targetInputBox.SwitchCase == null)
                {
                    LRetReference = LInputBoxs[0];
                }
                else
                {
                    // When several boxes share the id and none carries the matching ReadSwitch and
                    // ReadCase, Find returns null.
                    LRetReference = LInputBoxs.Find(tmp => tmp.ReadSwitch == targetInputBox.SwitchCase.Name && tmp.ReadCase == targetInputBox.SwitchCase.ActualValue);
                }
            }

            return LRetReference;
        }

        /// <summary>
        /// Finds the sub-screen switch whose ScreenSwitch equals the item's switch name and
        /// searches its cases. Needs targetInputBox.SwitchCase to be set.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_InputBox GetInputBox(System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_SubScreenSwitch> switchCollection, StateMachineItemDefinition targetInputBox)
        {
            GigaTouch.XmlConversion.XmlStateMachine_InputBox LRetreference = null;
            if (switchCollection != null)
            {
                for (int i = 0; i < switchCollection.Count; i++)
                {
                    if (switchCollection[i].ScreenSwitch == targetInputBox.SwitchCase.Name)
                    {
                        LRetreference = GetInputBox(switchCollection[i].Cases, targetInputBox);
                        // Only the first switch with a matching name is searched. A later switch
                        // with the same name is never examined, even when the first gives null.
                        break;
                    }

                }
            }
            return LRetreference;
        }

        /// <summary>
        /// Finds the case whose ScreenCase equals the switch's actual value and applies the list
        /// overload to that case's InputBoxes.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_InputBox GetInputBox(System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_SubScreenCase> caseCollection, StateMachineItemDefinition targetInputBox)
        {
            GigaTouch.XmlConversion.XmlStateMachine_InputBox LRetreference = null;
            if (caseCollection != null)
            {
                for (int i = 0; i < caseCollection.Count; i++)
                {
                    // As with switches, only the first case with a matching value is searched
                    // before the loop stops.
                    if (caseCollection[i].ScreenCase == targetInputBox.SwitchCase.ActualValue)
                    {
                        LRetreference = GetInputBox(caseCollection[i].InputBoxes, targetInputBox);
                        break;
                    }
                }
            }
            return LRetreference;
        }

        /// <summary>
        /// True when the input box resolves and its FontId is not -1. A box that cannot be found
        /// gives false.
        /// </summary>
        public bool HasInputBoxFontId(StateMachineObjectDefinition targetInputBox)
        {
            bool LRetCode = false;
            GigaTouch.XmlConversion.XmlStateMachine_InputBox LInputBox = GetInputBox(targetInputBox);
            if (LInputBox != null)
            {
                LRetCode = (LInputBox.FontId != -1);
            }
            return LRetCode;

        }
        /// <summary>
        /// Same rule as the label font check: false while the super permission condition holds.
        /// Otherwise it returns the font's ReadOnly flag, and true whenever the box, its font id or
        /// the font lookup is missing.
        /// </summary>
        public bool IsInputBoxFontIdReadOnly(StateMachineObjectDefinition targetInputBox)
        {
            //Aggiunta la gestione dei permessi super 
            bool LRetCode = false;
            if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno == true && IsDalteno == true)
            {
                LRetCode = false;
            }
            else 
            {
                GigaTouchGlobal.RetCodes LRetReadCode = GigaTouchGlobal.RetCodes.Ok;
                GigaTouch.XmlConversion.XmlGlobal_Font LFont = null;
                GigaTouch.XmlConversion.XmlStateMachine_InputBox LInputBox = GetInputBox(targetInputBox);
                if (LInputBox != null)
                {
                    // GetFont is called only for a real font id, so LFont stays null for FontId -1
                    // and the step below returns true.
                    if (LInputBox.FontId != -1)
                    {
                        LRetReadCode = GetFont(targetInputBox, out LFont);
                    }
                    else
                    {
                        LRetCode = true;
                    }
                }
                else
                {
                    LRetCode = true;
                }
                // The font's own flag decides the result only when GetFont returned Ok and
                // produced a font.
                if ((LRetReadCode == GigaTouchGlobal.RetCodes.Ok) && LFont != null)
                {
                    LRetCode = LFont.ReadOnly;
                }
                else
                {
                    LRetCode = true;
                }
            }
            return LRetCode;
        }

        /// <summary>
        /// Writes an edited date-time back into its screen. In the Content list of the screen whose
        /// Id equals pDefinition.ScreenId, it replaces the element of exact type
        /// XmlStateMachine_DateTime whose Id equals pSourceObject.Id. Its return value is null on
        /// every path, so the effect is the replacement itself.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_DateTime SetDateTime(GigaTouch.XmlConversion.XmlStateMachine_DateTime pSourceObject, StateMachineObjectDefinition pDefinition)
        {
            GigaTouch.XmlConversion.XmlStateMachine_DateTime LRetObject = null;

            // Nothing happens when no screens are loaded.
            if (Screens != null && Screens.Screens!=null)
            {
                for (int i = 0; i< Screens.Screens.Count;i++)
                {
                    if (Screens.Screens[i].Id == pDefinition.ScreenId)
                    {
                        if (Screens.Screens[i].DateTimes != null)
                        {
                            // DateTimes is only tested for null. The search and the replacement
                            // both run over Content.
                            for (int j = 0; j < Screens.Screens[i].Content.Count; j++)
                            {
                                // Compares the exact runtime type, so an element of a type derived
                                // from XmlStateMachine_DateTime is not matched.
                                if (Screens.Screens[i].Content[j].GetType() == typeof(GigaTouch.XmlConversion.XmlStateMachine_DateTime))
                                {
                                    if (((GigaTouch.XmlConversion.XmlStateMachine_DateTime)Screens.Screens[i].Content[j]).Id == pSourceObject.Id)
                                    {
                                        // Only the first element with the same id is replaced, and
                                        // nothing is added when there is no match.
                                        Screens.Screens[i].Content[j] = pSourceObject;
                                        break;
                                    }
                                }
                            }
                        }
                        // Stops after the first screen with the requested id, whether or not a
                        // replacement happened.
                        break;
                    }

                }
            }
            
            return LRetObject;
        }

        /// <summary>
        /// Resolves the date-time for a screen-and-item definition through the screen-level
        /// overload.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_DateTime GetDateTime(StateMachineObjectDefinition targetDateTime)
        {
            return GetDateTime(targetDateTime.ScreenId, targetDateTime.Item);
        }

        /// <summary>
        /// Returns every date-time with the given id on the screen's own DateTimes list. The result
        /// is null when the screen is not found.
        /// </summary>
        public System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_DateTime> GetDateTimes(int targetScreenId, int targetDateTimeId)
        {
            System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_DateTime> LRetReference = null;
            GigaTouch.XmlConversion.XmlStateMachine_Screen LScreen = null;
            LScreen = this.GetScreen(targetScreenId);
            if (LScreen != null)
            {
                LRetReference = GetDateTimes(LScreen.DateTimes, targetDateTimeId);
            }

            return LRetReference;
        }

        /// <summary>
        /// Same search order as for input boxes: the screen's DateTimes list first, then sub-screen
        /// switches when nothing is found and the item has a SwitchCase.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_DateTime GetDateTime(int targetScreenId, StateMachineItemDefinition targetDateTime)
        {
            GigaTouch.XmlConversion.XmlStateMachine_DateTime LRetReference = null;
            GigaTouch.XmlConversion.XmlStateMachine_Screen LScreen = null;


            LScreen = this.GetScreen(targetScreenId);
            if (LScreen != null)
            {
                LRetReference = GetDateTime(LScreen.DateTimes, targetDateTime);
                // The switch path below reads SwitchCase.Name and SwitchCase.ActualValue, so it
                // runs only when SwitchCase is set.
                if ((targetDateTime.SwitchCase != null) && (LRetReference == null))
                {
                    LRetReference = GetDateTime(LScreen.SubScreenSwitches, targetDateTime);
                }
            }

            return LRetReference;
        }

        /// <summary>
        /// Filters dtmCollection by id. The result is null for a null collection or an id of -1,
        /// and may be an empty list.
        /// </summary>
        public System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_DateTime> GetDateTimes(System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_DateTime> dtmCollection, int targetDateTimeId)
        {
            System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_DateTime> LRetReference = null;
            if ((dtmCollection != null) && (targetDateTimeId != -1))
            {
                LRetReference = dtmCollection.FindAll(tmp => tmp.Id == targetDateTimeId);
            }
            return LRetReference;
        }

        /// <summary>
        /// Picks one date-time with the item's id. A single match, or an item without a SwitchCase,
        /// takes the first match. Several matches are narrowed by ReadSwitch and ReadCase against
        /// the switch name and its actual value.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_DateTime GetDateTime(System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_DateTime> dtmCollection, StateMachineItemDefinition targetDateTime)
        {
            System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_DateTime> LDateTimes = null;
            GigaTouch.XmlConversion.XmlStateMachine_DateTime LRetReference = null;

            LDateTimes = GetDateTimes(dtmCollection, targetDateTime.Id);
            if (LDateTimes != null && LDateTimes.Count > 0)
            {
                // As for input boxes, a single match is returned without comparing its switch
                // fields. Among several matches, one with no matching ReadSwitch and ReadCase
                // gives null.
                if (LDateTimes.Count == 1 || targetDateTime.SwitchCase == null)
                {
                    LRetReference = LDateTimes[0];
                }
                else
                {
                    LRetReference = LDateTimes.Find(tmp => tmp.ReadSwitch == targetDateTime.SwitchCase.Name && tmp.ReadCase == targetDateTime.SwitchCase.ActualValue);
                }
            }

            return LRetReference;
        }

        /// <summary>
        /// Searches the first switch whose ScreenSwitch equals the item's switch name, then goes
        /// through its cases.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_DateTime GetDateTime(System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_SubScreenSwitch> switchCollection, StateMachineItemDefinition targetDateTime)
        {
            GigaTouch.XmlConversion.XmlStateMachine_DateTime LRetreference = null;
            if (switchCollection != null)
            {
                for (int i = 0; i < switchCollection.Count; i++)
                {
                    if (switchCollection[i].ScreenSwitch == targetDateTime.SwitchCase.Name)
                    {
                        LRetreference = GetDateTime(switchCollection[i].Cases, targetDateTime);
                        break;
                    }

                }
            }
            return LRetreference;
        }

        /// <summary>
        /// Searches the DateTimes of the first case whose ScreenCase equals the switch's actual
        /// value.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_DateTime GetDateTime(System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_SubScreenCase> caseCollection, StateMachineItemDefinition targetDateTime)
        {
            GigaTouch.XmlConversion.XmlStateMachine_DateTime LRetreference = null;
            if (caseCollection != null)
            {
                for (int i = 0; i < caseCollection.Count; i++)
                {
                    if (caseCollection[i].ScreenCase == targetDateTime.SwitchCase.ActualValue)
                    {
                        LRetreference = GetDateTime(caseCollection[i].DateTimes, targetDateTime);
                        break;
                    }
                }
            }
            return LRetreference;
        }

        /// <summary>
        /// True when the date-time resolves and its FontId is not -1. Otherwise false.
        /// </summary>
        public bool HasDateTimeFontId(StateMachineObjectDefinition targetDateTime)
        {
            bool LRetCode = false;
            GigaTouch.XmlConversion.XmlStateMachine_DateTime LDateTime = GetDateTime(targetDateTime);
            if (LDateTime != null)
            {
                LRetCode = (LDateTime.FontId != -1);
            }
            return LRetCode;

        }
        /// <summary>
        /// Read-only check on the date-time's font. It returns false under the super permission
        /// condition, otherwise the font's ReadOnly flag, and true when the element, its font id or
        /// the font lookup is missing.
        /// </summary>
        public bool IsDateTimeFontIdReadOnly(StateMachineObjectDefinition targetDateTime)
        {
            //Aggiunta la gestione dei permessi super 
            bool LRetCode = false;
            if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno == true && IsDalteno == true)
            {
                LRetCode = false;
            }
            else 
            {
                GigaTouchGlobal.RetCodes LRetReadCode = GigaTouchGlobal.RetCodes.Ok;
                GigaTouch.XmlConversion.XmlGlobal_Font LFont = null;
                GigaTouch.XmlConversion.XmlStateMachine_DateTime LDateTime = GetDateTime(targetDateTime);
                if (LDateTime != null)
                {
                    if (LDateTime.FontId != -1)
                    {
                        LRetReadCode = GetFont(targetDateTime, out LFont);
                    }
                    else
                    {
                        LRetCode = true;
                    }
                }
                else
                {
                    LRetCode = true;
                }
                if ((LRetReadCode == GigaTouchGlobal.RetCodes.Ok) && LFont != null)
                {
                    LRetCode = LFont.ReadOnly;
                }
                else
                {
                    LRetCode = true;
                }
            }
            return LRetCode;
        }

        /// <summary>
        /// Counterpart of SetDateTime for label chars. It replaces, in the matching screen's
        /// Content list, the first XmlStateMachine_LabelChar element whose Id equals
        /// pSourceObject.Id, and returns null on every path.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_LabelChar SetLabelChar(GigaTouch.XmlConversion.XmlStateMachine_LabelChar pSourceObject, StateMachineObjectDefinition pDefinition)
        {
            GigaTouch.XmlConversion.XmlStateMachine_LabelChar LRetObject = null;

            if (Screens != null && Screens.Screens!=null)
            {
                for (int i = 0; i< Screens.Screens.Count;i++)
                {
                    if (Screens.Screens[i].Id == pDefinition.ScreenId)
                    {
                        if (Screens.Screens[i].LabelChars != null)
                        {
                            // LabelChars is only checked for null. The search and the write both
                            // use Content and compare the exact runtime type.
                            for (int j = 0; j < Screens.Screens[i].Content.Count; j++)
                            {
                                if (Screens.Screens[i].Content[j].GetType() == typeof(GigaTouch.XmlConversion.XmlStateMachine_LabelChar))
                                {
                                    if (((GigaTouch.XmlConversion.XmlStateMachine_LabelChar)Screens.Screens[i].Content[j]).Id == pSourceObject.Id)
                                    {
                                        Screens.Screens[i].Content[j] = pSourceObject;
                                        break;
                                    }
                                }
                            }
                        }
                        // Leaves the screen loop after the first screen whose Id matches, whether
                        // or not an element was replaced.
                        break;
                    }

                }
            }
            
            // The edit takes effect through the assignment into Content, not through this return
            // value.
            return LRetObject;
        }

        /// <summary>
        /// Resolves the label char for a screen-and-item definition through the screen-level
        /// overload.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_LabelChar GetLabelChar(StateMachineObjectDefinition targetLabelChar)
        {
            return GetLabelChar(targetLabelChar.ScreenId, targetLabelChar.Item);
        }

        /// <summary>
        /// Returns every label char with the given id on the screen's own LabelChars list. The
        /// result is null when the screen is not found.
        /// </summary>
        public System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_LabelChar> GetLabelChars(int targetScreenId, int targetLabelCharId)
        {
            System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_LabelChar> LRetReference = null;
            GigaTouch.XmlConversion.XmlStateMachine_Screen LScreen = null;
            LScreen = this.GetScreen(targetScreenId);
            if (LScreen != null)
            {
                LRetReference = GetLabelChars(LScreen.LabelChars, targetLabelCharId);
            }

            return LRetReference;
        }

        /// <summary>
        /// The screen's LabelChars list is searched first. Sub-screen switches are searched only
        /// when that gives nothing and the item has a SwitchCase.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_LabelChar GetLabelChar(int targetScreenId, StateMachineItemDefinition targetLabelChar)
        {
            GigaTouch.XmlConversion.XmlStateMachine_LabelChar LRetReference = null;
            GigaTouch.XmlConversion.XmlStateMachine_Screen LScreen = null;


            LScreen = this.GetScreen(targetScreenId);
            if (LScreen != null)
            {
                LRetReference = GetLabelChar(LScreen.LabelChars, targetLabelChar);
                if ((targetLabelChar.SwitchCase != null) && (LRetReference == null))
                {
                    LRetReference = GetLabelChar(LScreen.SubScreenSwitches, targetLabelChar);
                }
            }

            return LRetReference;
        }

        public System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_LabelChar> GetLabelChars(System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_LabelChar> lbcCollection, int targetLabelCharId)
        {
            System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_LabelChar> LRetReference = null;
            if ((lbcCollection != null) && (targetLabelCharId != -1))
            {
                LRetReference = lbcCollection.FindAll(tmp => tmp.Id == targetLabelCharId);
            }
            return LRetReference;
        }

        /// <summary>
        /// Picks one label char with the item's id. A single match, or an item without a
        /// SwitchCase, takes the first match. Several matches are narrowed by ReadSwitch and
        /// ReadCase.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_LabelChar GetLabelChar(System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_LabelChar> lbcCollection, StateMachineItemDefinition targetLabelChar)
        {
            System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_LabelChar> LLabelChars = null;
            GigaTouch.XmlConversion.XmlStateMachine_LabelChar LRetReference = null;

            LLabelChars = GetLabelChars(lbcCollection, targetLabelChar.Id);
            if (LLabelChars != null && LLabelChars.Count > 0)
            {
                if (LLabelChars.Count == 1 || targetLabelChar.SwitchCase == null)
                {
                    LRetReference = LLabelChars[0];
                }
                else
                {
                    // Gives null when several label chars share the id but none carries the item's
                    // switch name and actual value.
                    LRetReference = LLabelChars.Find(tmp => tmp.ReadSwitch == targetLabelChar.SwitchCase.Name && tmp.ReadCase == targetLabelChar.SwitchCase.ActualValue);
                }
            }

            return LRetReference;
        }

        /// <summary>
        /// Searches only the first switch whose ScreenSwitch equals the item's switch name.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_LabelChar GetLabelChar(System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_SubScreenSwitch> switchCollection, StateMachineItemDefinition targetLabelChar)
        {
            GigaTouch.XmlConversion.XmlStateMachine_LabelChar LRetreference = null;
            if (switchCollection != null)
            {
                for (int i = 0; i < switchCollection.Count; i++)
                {
                    if (switchCollection[i].ScreenSwitch == targetLabelChar.SwitchCase.Name)
                    {
                        LRetreference = GetLabelChar(switchCollection[i].Cases, targetLabelChar);
                        break;
                    }

                }
            }
            return LRetreference;
        }

        /// <summary>
        /// Searches the LabelChars of the first case whose ScreenCase equals the switch's actual
        /// value.
        /// </summary>
        public GigaTouch.XmlConversion.XmlStateMachine_LabelChar GetLabelChar(System.Collections.Generic.List<GigaTouch.XmlConversion.XmlStateMachine_SubScreenCase> caseCollection, StateMachineItemDefinition targetLabelChar)
        {
            GigaTouch.XmlConversion.XmlStateMachine_LabelChar LRetreference = null;
            if (caseCollection != null)
            {
                for (int i = 0; i < caseCollection.Count; i++)
                {
                    if (caseCollection[i].ScreenCase == targetLabelChar.SwitchCase.ActualValue)
                    {
                        LRetreference = GetLabelChar(caseCollection[i].LabelChars, targetLabelChar);
                        break;
                    }
                }
            }
            return LRetreference;
        }
        /// <summary>
        /// True when the label char resolves and its FontId is not -1. Otherwise false.
        /// </summary>
        public bool HasLabelCharFontId(StateMachineObjectDefinition targetLabelChar)
        {
            bool LRetCode = false;
            GigaTouch.XmlConversion.XmlStateMachine_LabelChar LLabelChar = GetLabelChar(targetLabelChar);
            if (LLabelChar != null)
            {
                LRetCode = (LLabelChar.FontId != -1);
            }
            return LRetCode;
        }
        /// <summary>
        /// Read-only check on the label char's font. It returns false under the super permission
        /// condition, otherwise the font's ReadOnly flag, and true when the element, its font id or
        /// the font lookup is missing.
        /// </summary>
        public bool IsLabelCharFontIdReadOnly(StateMachineObjectDefinition targetLabelChar)
        {
            //Aggiunta la gestione dei permessi super 
            bool LRetCode = false;
            if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno == true && IsDalteno == true)
            {
                LRetCode = false;
            }
            else 
            {
                GigaTouchGlobal.RetCodes LRetReadCode = GigaTouchGlobal.RetCodes.Ok;
                GigaTouch.XmlConversion.XmlGlobal_Font LFont = null;
                GigaTouch.XmlConversion.XmlStateMachine_LabelChar LLabelChar = GetLabelChar(targetLabelChar);
                if (LLabelChar != null)
                {
                    if (LLabelChar.FontId != -1)
                    {
                        LRetReadCode = GetFont(targetLabelChar, out LFont);
                    }
                    else
                    {
                        LRetCode = true;
                    }
                }
                else
                {
                    LRetCode = true;
                }
                if ((LRetReadCode == GigaTouchGlobal.RetCodes.Ok) && LFont != null)
                {
                    LRetCode = LFont.ReadOnly;
                }
                else
                {
                    LRetCode = true;
                }
            }
            return LRetCode;
        }
    }
}
