/*
 * Defines the XML-serialized body of a messages file. XmlMessagesTS_Messages is a "Messages" root
 * derived from XmlCommon_Messages, with min and max id defaulting to 65535 and no message list.
 * XmlMessagesTS_Body pairs a Crc attribute, defaulting to -1, with a Messages element. Both types
 * build new message objects from incoming ones, through the constructors and the Messages setter,
 * instead of keeping the caller's reference.
 */
using GigaTouch.GTGlobal;
using System;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;

namespace GigaTouch.XmlConversion
{
	[XmlRoot("Messages")]
	public class XmlMessagesTS_Messages : XmlCommon_Messages
	{
		public XmlMessagesTS_Messages()
		{
			Init_Common_Messages(65535, 65535, null);
		}
		public XmlMessagesTS_Messages(
			int pMinId,
			int pMaxId,
			List<XmlCommon_Message> pMessages)
		{
			Init_Common_Messages(pMinId, pMaxId, pMessages);
		}
        /// <summary>
        /// Accepts the base type, so any XmlCommon_Messages can be turned into this type. Null
        /// gives the 65535/65535 defaults.
        /// </summary>
        public XmlMessagesTS_Messages(XmlCommon_Messages pCopy)
        {
            if (pCopy != null)
                Init_Common_Messages(pCopy.MinId, pCopy.MaxId, pCopy.Messages);
            else
                Init_Common_Messages(65535, 65535, null);
        }
    }

    [XmlRoot("Body")]
	public class XmlMessagesTS_Body
	{
		#region Attributes
		private int crc;
		private XmlMessagesTS_Messages messages;
        #endregion

        #region Properties
        [XmlAttribute("Crc")]
		public int Crc
		{
			get
			{
				return crc;
			}
			set
			{
				crc = value;
			}
		}

		[XmlElement("Messages")]
		public XmlMessagesTS_Messages Messages
		{
			get
			{
				return messages;
			}
			set
			{
				// XmlSerializer assigns deserialized messages through this setter, so they pass
				// through the constructor above. A null value becomes default messages.
				messages = new XmlMessagesTS_Messages(value);
			}
		}
        #endregion
        #region Constructors and Destructor
        public XmlMessagesTS_Body()
        {
            Init_Messages_Body(-1, null);
        }
        public XmlMessagesTS_Body(int pCrc)
        {
            Init_Messages_Body(pCrc, null);
        }
        
		public XmlMessagesTS_Body(XmlMessagesTS_Messages pMessages)
        {
            Init_Messages_Body(-1, pMessages);
        }
        public XmlMessagesTS_Body(int pCrc, XmlMessagesTS_Messages pMessages)
        {
            Init_Messages_Body(pCrc, pMessages);
        }
        
		private void Init_Messages_Body(int pCrc, XmlMessagesTS_Messages pMessages)
		{
			crc = pCrc;
			if (pMessages != null)
				messages = new XmlMessagesTS_Messages(pMessages);
			else
				messages = new XmlMessagesTS_Messages();
		}

		/// <summary>
		/// pCopy.Messages goes through the XmlCommon_Messages constructor, so a null Messages
		/// becomes defaults. A null pCopy gives Crc -1.
		/// </summary>
		public XmlMessagesTS_Body(XmlMessagesTS_Body pCopy)
		{
			if (pCopy != null)
			{
				crc = pCopy.Crc;
				messages = new XmlMessagesTS_Messages(pCopy.Messages);
			}
			else
				Init_Messages_Body(-1, null);
		}
		#endregion

		#region Format Text
		public override string ToString()
		{
			return ToString(0);
		}
		public string ToString(int tabLevel)
		{
			string text = "";
			// tabLevel is applied only to the messages text, not to this header. For example, a
			// default body starts with "Body: Crc=-1" followed by a new line and the messages
			// text.
			text = "Body: Crc=" + Crc.ToString();
			if (messages != null)
				text = text + Environment.NewLine + messages.ToString(tabLevel);

			return text;
		}
		#endregion
	}
}
