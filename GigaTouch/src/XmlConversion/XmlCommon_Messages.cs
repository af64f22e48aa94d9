using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

using GigaTouch.GTGlobal;


namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Enables the deserialization of a Messages element in a <see cref="XmlCommon_document"/> derived class.
    /// </summary>
    public class XmlCommon_Messages
    {
        #region private variables
        private List<XmlCommon_Message> messages;
        /// <summary>
        /// -1 means no range was given. With DefaultValue(-1) the attribute is left out of the XML
        /// while it is unset.
        /// </summary>
        private int minId = -1;
        private int maxId = -1;
        #endregion

        #region Public properties
        /// <summary>
        /// Deserializes the list of messages from Xml before creating the object.
        /// </summary>
        [XmlElement("Message")]
        public List<XmlCommon_Message> Messages
        {
            get { return messages; }
            set
            {
                // The caller's list instance is kept as is, not copied, so changes made through
                // either reference show in both. A null value becomes an empty list.
                if (value != null)
                    this.messages = value;
                else
                    this.messages = new List<XmlCommon_Message>();
            }
        }

        /// <summary>
        /// Deserializes the MinId attribute from Xml before creating the object.
        /// </summary>
        [XmlAttribute("MinId")]
        [DefaultValue(-1)]
        public int MinId
        {
            get { return minId; }
            set { this.minId = value; }
        }

        /// <summary>
        /// Deserializes the MaxId attribute from Xml before creating the object.
        /// </summary>
        [XmlAttribute("MaxId")]
        [DefaultValue(-1)]
        public int MaxId
        {
            get { return maxId; }
            set { this.maxId = value; }
        }
#endregion

#region primitives, constructors & destructors ================================================
        /// <summary>
        /// Default constructor.
        /// </summary>
        public XmlCommon_Messages()
        {
            Init_Common_Messages(-1, -1, null);
        }

        /// <summary>
        /// Default constructor with List of Messages as parameter.
        /// </summary>
        /// <param name="pMessages">The messages list to set.</param>
        public XmlCommon_Messages(List<XmlCommon_Message> pMessages)
        {
            Init_Common_Messages(-1, -1, pMessages);
        }

        /// <summary>
        /// Default constructor with MinId, MaxId and List of Messages as parameters.
        /// </summary>
        /// <param name="pMessages">The List of XmlCommon_Message objects to implicitly set.</param>
        /// <param name="pMinId">The MinId to set.</param>
        /// <param name="pMaxId">The MaxId to set.</param>
        public XmlCommon_Messages(int pMinId, int pMaxId, List<XmlCommon_Message> pMessages)
        {
            Init_Common_Messages(pMinId, pMaxId, pMessages);
        }

        /// <summary>
        /// Initialize the object.
        /// </summary>
        /// <param name="pMinId">The MinId to set.</param>
        /// <param name="pMaxId">The MaxId to set.</param>
        /// <param name="pMessages">The List of Messages to implicitly set.</param>
        public void Init_Common_Messages(int pMinId, int pMaxId, List<XmlCommon_Message> pMessages)
        {
            this.minId = pMinId;
            this.maxId = pMaxId;

            if (pMessages != null)
                this.messages = new List<XmlCommon_Message>(pMessages);
            else
                this.messages = new List<XmlCommon_Message>();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="pCopy">The XmlCommon_Messages object to copy.</param>
        public XmlCommon_Messages(XmlCommon_Messages pCopy)
        {
            if (pCopy != null)
            {
                this.minId = pCopy.MinId;
                this.maxId = pCopy.MaxId;

                // The new object uses the same list instance as pCopy, so adding or removing a
                // message in one shows in the other.
                if (pCopy.Messages != null)
                    this.messages = pCopy.Messages;
                else
                    this.messages = new List<XmlCommon_Message>();
            }
            else
                Init_Common_Messages(-1, -1, null);
        }
#endregion

#region Public methods =======================================================
        /// <summary>
        /// Generates the string of the object at default tab level.
        /// </summary>
        /// <returns>The final string to return.</returns>
        public override string ToString()
        {
            return (ToString(0));
        }

        /// <summary>
        /// Generates the string of the object.
        /// </summary>
        /// <param name="tabLevel">The tab level to use while generating the string.</param>
        /// <returns>The final string to return.</returns>
        public string ToString(int tabLevel)
        {
            string tempString = "";

            // Example: MinId 100 and MaxId 199 give "Messages(100~199):". If either one is -1, the
            // header is just "Messages:".
            tempString = "Messages" + ((this.minId != -1 && this.maxId != -1) ? "(" + this.minId + "~" + this.maxId + ")" : "") + ":";

            if (this.messages != null)
                for (int i = 0; i < this.messages.Count; i++)
                    tempString = tempString + Environment.NewLine + this.messages[i].ToString(tabLevel + 1);

            return (tempString);
        }

        /// <summary>
        /// Sorts the lists.
        /// </summary>
        /// <returns>Returns the result of the operation.</returns>
        public GigaTouchGlobal.RetCodes Sort()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Messages are put in ascending Id order, then each message's texts in ascending
                // LanguageId order. List.Sort is not stable, so entries with equal keys may change
                // order. Any exception is returned as a code, not thrown.
                messages.Sort((XmlCommon_Message a, XmlCommon_Message b) => a.Id < b.Id ? -1 : a.Id == b.Id ? 0 : 1);

                for (int i = 0; i < messages.Count; i++)
                    messages[i].MessageTextList.Sort((XmlCommon_MessageText a, XmlCommon_MessageText b) => a.LanguageId < b.LanguageId ? -1 : a.LanguageId == b.LanguageId ? 0 : 1);
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return (ret);
        }

        /// <summary>
        /// Gets the text associated to a specific message id.
        /// </summary>
        /// <param name="pId">The message Id to look for.</param>
        /// <param name="pLanguageId">The language Id to get the text for.</param>
        /// <returns>The string corresponding to that id.</returns>
        public string GetText(int pId, int pLanguageId)
        {
            XmlCommon_MessageText message = null;

            message = GetMessageText(pId, pLanguageId);
            if (message == null)
                message = new XmlCommon_MessageText();

            return (message.Text);
        }

        /// <summary>
        /// Gets the MessageText object associated to a specific message Id.
        /// </summary>
        /// <param name="pId">The message Id to look for.</param>
        /// <param name="pLanguageId">The language Id to get the text for.</param>
        /// <returns>The MessageText corresponding to this Id.</returns>
        public XmlCommon_MessageText GetMessageText(int pId, int pLanguageId)
        {
            XmlCommon_Message tempMessage = null;
            XmlCommon_MessageText tempMessageText = null;

            //Searching the message
            tempMessage = GetMessage(pId);
            if (tempMessage != null)
                tempMessageText = tempMessage.MessageTextList.Find((XmlCommon_MessageText temp) => temp.LanguageId == pLanguageId);

            return (tempMessageText);
        }

        /// <summary>
        /// Gets the index of the message that corresponds to Id.
        /// </summary>
        /// <param name="pId">The Id the message from which get the index.</param>
        /// <returns>The index in the array.</returns>
        public int GetIndex(int pId)
        {
            // Returns -1 when nothing matches. With duplicate Ids, only the first match is found.
            return (this.messages.FindIndex((XmlCommon_Message msg) => msg.Id == pId));
        }

        /// <summary>
        /// Gets the message with the corresponding Id.
        /// </summary>
        /// <param name="pId">The Id of the message.</param>
        /// <returns>The message with that Id.</returns>
        public XmlCommon_Message GetMessage(int pId)
        {
            return (this.messages.Find((XmlCommon_Message msg) => msg.Id == pId));
        }

        /// <summary>
        /// Sets the message content to the matching Id passed.
        /// </summary>
        /// <param name="pMessage">The message to set.</param>
        /// <returns>Returns the result of the operation.</returns>
        public GigaTouchGlobal.RetCodes SetMessage(XmlCommon_Message pMessage)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            int index = -1;

            try
            {
                if (pMessage != null)
                {
                    // A null pMessage changes nothing and still returns Ok. An unknown Id returns
                    // MessageNotFound and adds nothing.
                    index = messages.FindIndex((XmlCommon_Message m) => m.Id == pMessage.Id);
                    if (index != -1)
                    {
                        // The stored message's ReadOnly wins, and it is also written back onto the
                        // caller's pMessage object.
                        pMessage.ReadOnly = messages[index].ReadOnly;
                        messages[index] = new XmlCommon_Message(pMessage);
                    }
                    else
                        ret = GigaTouchGlobal.RetCodes.MessageNotFound;
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return (ret);
        }

        /// <summary>
        /// Creates a new message, with the specified Id, and it adds it to the list of messages. If already existing overwrite it.
        /// </summary>
        /// <param name="pId">The message Id to create.</param>
        /// <param name="pMessageGroup">The group to which the message belongs. Only used if pDefaultMessage is null.</param>
        /// <param name="pLanguages">The languages already defined. Only used if pDefaultMessage is null.</param>
        /// <param name="pDefaultMessage">The message to use as a default one.</param>
        /// <returns>Returns the result of the operation.</returns>
        public GigaTouchGlobal.RetCodes CreateMessage(int pId, string pMessageGroup, XmlCommon_Languages pLanguages, XmlCommon_Message pDefaultMessage)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            List<XmlCommon_MessageText> messageTextList = null;
            XmlCommon_Message tempMessage = null;
            int listIndex = -1;

            try
            {
                #region Preparing the message
                // When a default is given, pMessageGroup and pLanguages are ignored. The copy
                // shares its text objects with pDefaultMessage.
                if (pDefaultMessage != null)
                {
                    tempMessage = new XmlCommon_Message(pDefaultMessage);
                    tempMessage.Id = pId;
                }
                else
                {
                    // Adds one empty text per language, in the order of the language list. Without
                    // languages, the message has no texts.
                    if (pLanguages != null && pLanguages.Languages != null)
                    {
                        messageTextList = new List<XmlCommon_MessageText>();
                        for (int i = 0; i < pLanguages.Languages.Count; i++)
                            messageTextList.Add(new XmlCommon_MessageText(pLanguages.Languages[i].Id));
                    }

                    tempMessage = new XmlCommon_Message(pId, pMessageGroup, messageTextList);
                }
                #endregion

                #region Adding the message
                listIndex = GetIndex(pId);
                // ret is still Ok at this point, so only listIndex decides. An existing Id is
                // replaced in place. A new one is added at the end, so the list may stop being in
                // Id order until Sort is called.
                if (ret != GigaTouchGlobal.RetCodes.Ok || listIndex == -1)
                {
                    this.messages.Add(tempMessage);
                    ret = GigaTouchGlobal.RetCodes.Ok;
                }
                else
                    this.messages[listIndex] = tempMessage;
                #endregion
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return (ret);
        }

        /// <summary>
        /// Removes the specified message from the list.
        /// </summary>
        /// <param name="pId">The Id of the message to remove.</param>
        /// <returns>Returns the result of the operation.</returns>
        public GigaTouchGlobal.RetCodes RemoveMessage(int pId)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            int listIndex = -1;

            try
            {
                listIndex = GetIndex(pId);
                // Only the first message with pId is removed. Other messages with the same Id
                // stay.
                if (ret == GigaTouchGlobal.RetCodes.Ok && listIndex != -1)
                    this.messages.RemoveAt(listIndex);
                else
                    ret = GigaTouchGlobal.RetCodes.MessageNotFound;
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return (ret);
        }

        /// <summary>
        /// Create a new set of messages starting from existing ones, while offsetting their Id.
        /// </summary>
        /// <param name="pValidBaseIds">The Ids of all messages that should be used as start for creation.</param>
        /// <param name="pSourceOffsets">The Offsets to apply in search mode.</param>
        /// <param name="pTargetOffsets">The Offsets to apply in creation mode.</param>
        /// <returns>Returns the final message list, properly offsetted.</returns>
        public List<XmlCommon_Message> GetValidMessages(List<int> pValidBaseIds, List<int> pSourceOffsets, List<int> pTargetOffsets)
        {
            List<XmlCommon_Message> messages = null;
            int index = -1;

            // Returns null when this list, pValidBaseIds or pSourceOffsets is null. pValidBaseIds
            // and pSourceOffsets are sorted in place, and the caller sees the new order.
            if (this.messages != null && pValidBaseIds != null && pSourceOffsets != null)
            {
                pValidBaseIds.Sort();
                List<int> sourceOrder = Enumerable.Range(0, pSourceOffsets.Count).OrderBy(k => pSourceOffsets[k]).ToList();
                pSourceOffsets.Sort();

                Sort();

                messages = new List<XmlCommon_Message>();

                #region Searching for each valid Id in relation to the offset specified
                for (int i = 0; i < pSourceOffsets.Count; i++)
                {
                    for (int j = 0; j < pValidBaseIds.Count; j++)
                    {
                        // Example: base Ids {1, 2}, source offset {100} and target offset {300}.
                        // Ids 101 and 102 are looked up, and those found are copied as 301 and
                        // 302. The result is grouped by offset, then ordered by base Id.
                        index = GetIndex(pValidBaseIds[j] + pSourceOffsets[i]);
                        if (index != -1)
                            messages.Add(new XmlCommon_Message(pValidBaseIds[j] + pTargetOffsets[sourceOrder[i]], this.messages[index]));
                    }
                }
                #endregion
            }

            return (messages);
        }

        /// <summary>
        /// Changes the ID value.
        /// </summary>
        /// <param name="pOldId">The previous ID.</param>
        /// <param name="pNewId">The new ID.</param>
        /// <returns>Returns the result of the operation.</returns>
        public GigaTouchGlobal.RetCodes ChangeId(int pOldId, int pNewId)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            int index = -1;

            try
            {
                // Returns Ok whether or not pOldId exists, and renames only the first match. The
                // list is not re-sorted.
                index = GetIndex(pOldId);
                if (index != -1)
                    this.messages[index].Id = pNewId;
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return (ret);
        }
#endregion
    } //end class XmlCommon_Messages
} //end namespace
