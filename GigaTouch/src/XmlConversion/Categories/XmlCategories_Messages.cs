/*
 * Root Messages element for category XML; every constructor passes its values to the inherited
 * Init_Common_Messages, which gets the id range 15000 to 19999 and a null message list when no
 * values or a null copy are given.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;

namespace GigaTouch.XmlConversion.Categories
{
    [XmlRoot("Messages")]
    public class XmlCategories_Messages:XmlCommon_Messages
	{
        public XmlCategories_Messages()
        {
            this.Init_Common_Messages(15000, 19999, null);
        }

        public XmlCategories_Messages(Int32 pMinId, Int32 pMaxId, List<XmlCommon_Message> pMessages)
        {
            this.Init_Common_Messages(pMinId, pMaxId, pMessages);
        }

        public XmlCategories_Messages(XmlCommon_Messages pCopy)
        {
            if (pCopy != null)
            {
                this.Init_Common_Messages(pCopy.MinId, pCopy.MaxId, pCopy.Messages);
            }
            else
            {
                this.Init_Common_Messages(15000, 19999, null);
            }
        }
		
    }
}
