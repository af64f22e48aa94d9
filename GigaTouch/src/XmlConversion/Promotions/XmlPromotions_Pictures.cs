/*
 * A picture collection that serializes with the root element "Pictures". Every constructor routes
 * through Init_Common_Pictures, and -1 is passed for both bounds when none are given.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion.Promotions
{
    [XmlRoot("Pictures")]
    public class XmlPromotions_Pictures : XmlCommon_Pictures
    {
        public XmlPromotions_Pictures()
            : base()
        {
            Init_Common_Pictures(-1, -1, null);
        }

        public XmlPromotions_Pictures(List<XmlCommon_Picture> pPictures)
        {
            Init_Common_Pictures(-1, -1, pPictures);
        }

        public XmlPromotions_Pictures(int pMinId, int pMaxId, List<XmlCommon_Picture> pPictures)
        {
            Init_Common_Pictures(pMinId, pMaxId, pPictures);
        }

        public XmlPromotions_Pictures(XmlPromotions_Pictures pCopy)
            : base()
        {
            if (pCopy != null)
            {
                // Range and list come from the source. With a null source it falls back to -1/-1
                // and no list.
                Init_Common_Pictures(pCopy.MinId, pCopy.MaxId, pCopy.Pictures);
            }
            else
            {
                Init_Common_Pictures(-1, -1, null);
            }
        }
    }
}
