/*
 * Message list for products, read from a Messages root element, whose constructors all pass an id
 * range and an optional list of messages to the base initializer Init_Common_Messages. The default
 * range is 10000 to 14999. The copy constructors take the messages from another list and pass no
 * messages when the source is null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion.Products
{
    [XmlRoot("Messages")]
    public class XmlProducts_Messages : XmlCommon_Messages
    {
        #region Constructors

        public XmlProducts_Messages()
        {
            Init_Common_Messages(10000, 14999, null);
        }

        public XmlProducts_Messages(List<XmlCommon_Message> pMessages)
        {
            Init_Common_Messages(10000, 14999, pMessages);
        }

        public XmlProducts_Messages(int pMinId, int pMaxId, List<XmlCommon_Message> pMessages)
        {
            Init_Common_Messages(pMinId, pMaxId, pMessages);
        }

        public XmlProducts_Messages(int pMinId, int pMaxId, XmlCommon_Messages pCopy)
        {
            if (pCopy != null)
            {
                Init_Common_Messages(pMinId, pMaxId, pCopy.Messages);
            }
            else
            {
                Init_Common_Messages(pMinId, pMaxId, null);
            }
        }

        /// <summary>
        /// Keeps the source's own MinId and MaxId; only a null source gets the default range of
        /// 10000 to 14999.
        /// </summary>
        public XmlProducts_Messages(XmlCommon_Messages pCopy)
        {
            if (pCopy != null)
            {
                Init_Common_Messages(pCopy.MinId, pCopy.MaxId, pCopy.Messages);
            }
            else
            {
                Init_Common_Messages(10000, 14999, null);
            }
        }

        #endregion Constructors
    }
}
