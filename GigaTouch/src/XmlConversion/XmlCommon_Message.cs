using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Enables the deserialization of a Message element in a <see cref="XmlCommon_Messages"/> derived class.
    /// </summary>
    public class XmlCommon_Message
    {
        #region private variables
        private int id = -1;
        /// <summary>
        /// "Others" is the group for every constructor that is not given one, including the
        /// null-copy paths.
        /// </summary>
        private string messageGroup = "Others";
        private bool readOnly = false;
        private List<XmlCommon_MessageText> messageTextList;

        /// <summary>
        /// Edited is XmlIgnore and no copy constructor carries it, so every new or copied message
        /// starts with false.
        /// </summary>
        private bool edited = false;
        #endregion


        #region Public properties
        /// <summary>
        /// Deserializes the Id attribute from Xml before creating the object.
        /// </summary>
        [XmlAttribute("Id")]
        public int Id
        {
            get { return id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Deserializes the MessageGroup attribute from Xml before creating the object.
        /// </summary>
        [XmlAttribute("MessageGroup")]
        public string MessageGroup
        {
            get { return messageGroup; }
            set { this.messageGroup = value; }
        }

        /// <summary>
        /// Deserializes the GTReadOnly attribute from Xml.
        /// </summary>
        [XmlAttribute("GTReadOnly")]
        [DefaultValue("false")]
        public string ReadOnlyString
        {
            get { return readOnly.ToString(); }
            // Uses the same case-insensitive match as the Languages class: only a form of "true"
            // sets read only.
            set { this.readOnly = value.ToUpper() == "true".ToUpper(); }
        }

        /// <summary>
        /// Serializes the GTReadOnly attribute and returns its content.
        /// </summary>
        [XmlIgnore]
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        /// <summary>
        /// Serializes a collection of MessageTex children.
        /// </summary>
        [XmlElement("MessageText")]
        public List<XmlCommon_MessageText> MessageTextList
        {
            get { return messageTextList; }
            // Unlike Init_Common_Message, this setter makes new XmlCommon_MessageText objects. The
            // stored texts are therefore independent of the assigned list. A null value gives an
            // empty list.
            set
            {
                if (value != null)
                {
                    messageTextList = new List<XmlCommon_MessageText>();

                    for (int i = 0; i < value.Count; i++)
                        messageTextList.Add(new XmlCommon_MessageText(value[i].LanguageId, value[i].Text));
                }
                else
                    messageTextList = new List<XmlCommon_MessageText>();
            }
        }

        /// <summary>
        /// Gets or sets the Edited value.
        /// </summary>
        [XmlIgnore]
        public bool Edited
        {
            get { return edited; }
            set { edited = value; }
        }
#endregion

#region primitives, constructors & destructors ================================================
        /// <summary>
        /// Default constructor.
        /// </summary>
        public XmlCommon_Message()
        {
            Init_Common_Message(-1, "Others", false, null);
        }

        /// <summary>
        /// Default constructor with Id parameter.
        /// </summary>
        /// <param name="pId">The Id to set.</param>
        public XmlCommon_Message(int pId)
        {
            Init_Common_Message(pId, "Others", false, null);
        }

        /// <summary>
        /// Default constructor with Id and MessageTextList as parameter.
        /// </summary>
        /// <param name="pId">The Id to set.</param>
        /// <param name="pMessageTextList">The message texts for all the languages that needs to be sat.</param>
        public XmlCommon_Message(int pId, List<XmlCommon_MessageText> pMessageTextList)
        {
            Init_Common_Message(pId, "Others", false, pMessageTextList);
        }

        /// <summary>
        /// Default constructor with Id, MessageGroup and MessageTextList as parameter.
        /// </summary>
        /// <param name="pId">The Id to set.</param>
        /// <param name="pMessageGroup">The group to which the message belongs.</param>
        /// <param name="pMessageTextList">The message texts for all the languages that needs to be sat.</param>
        public XmlCommon_Message(int pId, string pMessageGroup, List<XmlCommon_MessageText> pMessageTextList)
        {
            Init_Common_Message(pId, pMessageGroup, false, pMessageTextList);
        }

        /// <summary>
        /// Default constructor with Id, MessageGroup, ReadOnly and MessageTextList as parameter.
        /// </summary>
        /// <param name="pId">The Id to set.</param>
        /// <param name="pMessageGroup">The group to which the message belongs.</param>
        /// <param name="pGTReadOnly">Boolean value indicating if the object will be read only.</param>
        /// <param name="pMessageTextList">The message texts for all the languages that needs to be sat.</param>
        public XmlCommon_Message(int pId, string pMessageGroup, bool pGTReadOnly, List<XmlCommon_MessageText> pMessageTextList)
        {
            Init_Common_Message(pId, pMessageGroup, pGTReadOnly, pMessageTextList);
        }

        /// <summary>
        /// Initialize the object.
        /// </summary>
        /// <param name="pId">The Id to set.</param>
        /// <param name="pMessageGroup">The group to which the message belongs.</param>
        /// <param name="pGTReadOnly">Boolean value indicating if the object will be read only.</param>
        /// <param name="pMessageTextList">The message texts for all the languages that needs to be sat.</param>
        public void Init_Common_Message(int pId, string pMessageGroup, bool pGTReadOnly, List<XmlCommon_MessageText> pMessageTextList)
        {
            this.id = pId;
            this.messageGroup = pMessageGroup;
            this.readOnly = pGTReadOnly;

            // The list is copied, but the XmlCommon_MessageText items are shared with the caller.
            if (pMessageTextList != null)
                this.messageTextList = new List<XmlCommon_MessageText>(pMessageTextList);
            else
                this.messageTextList = new List<XmlCommon_MessageText>();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="pCopy">The XmlCommon_Message to copy.</param>
        public XmlCommon_Message(XmlCommon_Message pCopy)
        {
            if (pCopy != null)
            {
                this.id = pCopy.Id;
                this.messageGroup = pCopy.MessageGroup;
                this.readOnly = pCopy.ReadOnly;
                // Shallow copy: a new list holding the same text objects, so editing a text
                // through the copy also changes pCopy. Edited is not copied.
                this.messageTextList = new List<XmlCommon_MessageText>(pCopy.MessageTextList);
            }
            else
                Init_Common_Message(-1, "Others", false, null);
        }

        /// <summary>
        /// Copy constructor where the Id is explicitly set.
        /// </summary>
        /// <param name="pNewId">The Id to set.</param>
        /// <param name="pCopy">The XmlCommon_Message to copy.</param>
        public XmlCommon_Message(int pNewId, XmlCommon_Message pCopy)
        {
            if (pCopy != null)
            {
                // Unlike the plain copy constructor, every text is rebuilt, so the result shares
                // no text objects with pCopy.
                this.id = pNewId;
                this.messageGroup = pCopy.MessageGroup;
                this.readOnly = pCopy.ReadOnly;
                this.messageTextList = new List<XmlCommon_MessageText>();

                for (int i = 0; i < pCopy.MessageTextList.Count; i++)
                    this.messageTextList.Add(new XmlCommon_MessageText(pCopy.MessageTextList[i].LanguageId, pCopy.MessageTextList[i].Text));
            }
            else
                Init_Common_Message(pNewId, "Others", false, null);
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

            // Example: Id 5, group "Others", read only, gives "Message:", a tab and "Id=5
            // MessageGroup=Others GTReadOnly:". Each text follows on its own line at tabLevel + 1.
            tempString = Environment.NewLine + StringManager.AddTab(tabLevel) + "Message:\tId=" + this.id;
            // The group is left out only when it is exactly the empty string.
            if (this.messageGroup != "")
                tempString += " MessageGroup=" + this.messageGroup;
            if (this.readOnly)
                tempString += " GTReadOnly";

            tempString += ":";

            if (this.messageTextList != null)
                foreach (XmlCommon_MessageText item in this.messageTextList)
                    tempString = tempString + item.ToString(tabLevel + 1);

            return (tempString);
        }
#endregion
    } //end class XmlCommon_Message
} //end namespace
