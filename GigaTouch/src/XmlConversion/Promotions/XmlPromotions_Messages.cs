/*
 * Serializable Messages root whose constructors all funnel into Init_Common_Messages; the
 * parameterless, list-only and null-copy forms fix the id range at 20000 to 24999, while the
 * others take the range from the caller.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion.Promotions
{
    [XmlRootAttribute("Messages")]
    public class XmlPromotions_Messages : XmlCommon_Messages
	{
        #region Constructors Messages
        public XmlPromotions_Messages()
        { Init_Common_Messages(pMinId: 20000, pMaxId: 24999, pMessages: null); }
        public XmlPromotions_Messages(List<XmlCommon_Message> pMessages)
        { Init_Common_Messages(pMinId: 20000, pMaxId: 24999, pMessages: pMessages); }
        public XmlPromotions_Messages(int pMinId, int pMaxId, List<XmlCommon_Message> pMessages)
        { Init_Common_Messages(pMinId, pMaxId, pMessages); }

        /// <summary>
        /// A non-null source gives its own range and messages; a null source falls back to the
        /// default range with no messages.
        /// </summary>
        public XmlPromotions_Messages(XmlCommon_Messages pCopy)
        {
            if (pCopy != null) Init_Common_Messages(pCopy.MinId, pCopy.MaxId, pCopy.Messages);
            else Init_Common_Messages(pMinId: 20000, pMaxId: 24999, pMessages: null);
        }
        #endregion
	}
}
