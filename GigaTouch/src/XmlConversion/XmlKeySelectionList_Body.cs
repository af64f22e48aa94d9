/*
 * Is the XML root element "Body", which has an integer Crc attribute and one KeySelectionList
 * child. The constructors and the property setter never keep the list they receive. They store a
 * new list wrapper made with the list class's copy constructor, which turns null into an empty
 * list. The body can also be built from a KeySelectionInfoList. ToString writes a Crc header line
 * followed by the list text.
 */
using System;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion
{
    [XmlRootAttribute("Body", Namespace = "", IsNullable = false)]  
    public class XmlKeySelectionList_Body
    {
        int crc;
        XmlKeySelectionList_KeySelectionList keySelectionList;

        [XmlAttribute("Crc")]
        public int Crc
        {
            get { return crc; }
            set { crc = value; }
        }

        [XmlElement("KeySelectionList")]
        public XmlKeySelectionList_KeySelectionList KeySelectionList
        {
            get { return keySelectionList; }
            // A null value does not leave the field null, because the copy constructor turns it
            // into an empty list.
            set { keySelectionList = new XmlKeySelectionList_KeySelectionList(value); }
        }

        public XmlKeySelectionList_Body()
        {
            Init_KeySelectionList_Body(0, null);
        }

        public XmlKeySelectionList_Body(int pCrc)
        {
            Init_KeySelectionList_Body(pCrc, null);
        }

        public XmlKeySelectionList_Body(XmlKeySelectionList_KeySelectionList pKeys)
        {
            Init_KeySelectionList_Body(0, pKeys);
        }

        public XmlKeySelectionList_Body(int pCrc, XmlKeySelectionList_KeySelectionList pKeys)
        {
            Init_KeySelectionList_Body(pCrc, pKeys);
        }

        private void Init_KeySelectionList_Body(int pCrc, XmlKeySelectionList_KeySelectionList pKeys)
        {
            crc = pCrc;
            if (pKeys != null)
            {
                keySelectionList = new XmlKeySelectionList_KeySelectionList(pKeys);
            }
            else
            {
                keySelectionList = new XmlKeySelectionList_KeySelectionList();
            }
        }

        public XmlKeySelectionList_Body(XmlKeySelectionList_Body pCopy)
        {
            if (pCopy != null)
            {
                crc = pCopy.Crc;
                keySelectionList = new XmlKeySelectionList_KeySelectionList(pCopy.KeySelectionList);
            }
            else
            {
                Init_KeySelectionList_Body(0, null);
            }
            
        }

        /// <summary>
        /// Crc is not assigned here, so it keeps the default int value 0. The list conversion drops
        /// the entries whose KeyId is -1.
        /// </summary>
        public XmlKeySelectionList_Body(Package.KeySelectionInfoList pKeySelectionList)
        {
            keySelectionList = new XmlKeySelectionList_KeySelectionList(pKeySelectionList);
        }


        public override string ToString()
        {
            return (ToString(0));
        }

        public string ToString(int tabLevel)
        {
            string toRet = "";

            // The list text follows on a new line, at the same tabLevel as this header.
            toRet = "Body: Crc="+Crc.ToString();

            if (keySelectionList != null)
            {
                toRet += Environment.NewLine + keySelectionList.ToString(tabLevel);
            }

            return toRet;
        }
    }
}
