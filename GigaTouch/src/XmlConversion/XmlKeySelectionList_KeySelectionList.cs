/*
 * Holds the list of keys, which are serialized as repeated Key elements with no wrapping array
 * element. The copy constructor and the Keys setter build a new list that refers to the same Key
 * objects. The conversion from a KeySelectionInfoList keeps only the selections that have a real
 * KeyId.
 */
using System.Collections.Generic;
using GigaTouch.GTGlobal;
using System.Xml.Serialization;
using System.Windows;
using GigaTouch.Localization;
using GigaTouch.Package;

namespace GigaTouch.XmlConversion
{
    public class XmlKeySelectionList_KeySelectionList
    {
        List<XmlKeySelectionList_Key> keys;

        /// <summary>
        /// XmlElement on a list property writes each item as a direct Key child of
        /// KeySelectionList.
        /// </summary>
        [XmlElement("Key")]
        public List<XmlKeySelectionList_Key> Keys
        {
            get { return keys; }
            // The new List holds the same Key references as value, so editing a key through either
            // list changes both.
            set { keys = new List<XmlKeySelectionList_Key>(value); }
        }

        public XmlKeySelectionList_KeySelectionList()
        {
            Init_KeySelectionList_KeySelectionList(null);
        }

        public XmlKeySelectionList_KeySelectionList(List<XmlKeySelectionList_Key> pKeys)
        {
            Init_KeySelectionList_KeySelectionList(pKeys);
        }

        private void Init_KeySelectionList_KeySelectionList(List<XmlKeySelectionList_Key> pKeys)
        {
            if (pKeys != null)
            {
                keys = new List<XmlKeySelectionList_Key>(pKeys);
            }
            else
            {
                keys = new List<XmlKeySelectionList_Key>();
            }
        }

        public XmlKeySelectionList_KeySelectionList(XmlKeySelectionList_KeySelectionList pCopy)
        {
            if (pCopy != null)
            {
                keys = new List<XmlKeySelectionList_Key>(pCopy.Keys);
            }
            else
            {
                Init_KeySelectionList_KeySelectionList(null);
            }
        }

        /// <summary>
        /// Steps through indices 0 to Count-1 of Selections. For example, KeyIds 5, -1 and 7 give
        /// two keys, 5 and 7, in that order. A null source gives an empty list.
        /// </summary>
        public XmlKeySelectionList_KeySelectionList(KeySelectionInfoList pKeySelectionList)
        {
            keys = new List<XmlKeySelectionList_Key>();
            if (pKeySelectionList != null)
            {
                for (int i = 0; i < pKeySelectionList.Count; i++)
                {
                    if (pKeySelectionList.Selections[i].KeyId != -1)
                    {
                        keys.Add(new XmlKeySelectionList_Key(pKeySelectionList.Selections[i]));
                    }
                }
            }
        }

        public override string ToString()
        {
            return (ToString(0));
        }

        public string ToString(int tabLevel)
        {
            string toRet = "";

            if (keys != null)
            {
                // Writes nothing when keys is null. Otherwise it writes a header at tabLevel, and
                // each key follows on its own line one level deeper.
                toRet += StringManager.AddTab(tabLevel) + "KeySelectionList";
                foreach (XmlKeySelectionList_Key curKey in keys)
                {
                    toRet += curKey.ToString(tabLevel + 1);
                }
            }

            return toRet;
        }
    }
}
