/*
 * Describes one Key element, which holds the Id and SelectionId attributes and a GTReadOnly string
 * attribute. The bool ReadOnly property is marked XmlIgnore, so only the string form reaches the
 * XML. A null source in the copy or conversion constructor gives the same -1, -1, false defaults
 * as the parameterless constructor.
 */
using System;
using System.ComponentModel;
using GigaTouch.GTGlobal;
using System.Xml.Serialization;
using System.Windows;
using GigaTouch.Localization;
using GigaTouch.Package;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Permette di salvare le opzioni di visualizzazione degli elementi dei tasti ed il suo readonly.
    /// </summary>
    public class XmlKeySelectionList_Key
    {
        /// <summary>
        /// -1 is the value for "no key"; the list conversion skips source steps whose KeyId is -1.
        /// </summary>
        int id = -1;
        int selectionId = -1;
        bool readOnly = false;

        [XmlAttribute("Id")]
        public int Id
        {
            get { return id;}
            set { id = value; }
        }

        [XmlAttribute("SelectionId")]
        public int SelectionId
        {
            get { return selectionId; }
            set { selectionId = value; }
        }

        /// <summary>
        /// The getter writes bool.ToString(), which is "True" or "False". The setter compares
        /// case-insensitively, so "true", "TRUE" and "True" all give true, and any other text gives
        /// false.
        /// </summary>
        [XmlAttribute("GTReadOnly")]
        [DefaultValue("false")]
        public string ReadOnlyString
        {
            get { return (readOnly.ToString()); }
            set { readOnly = (value.ToUpper() == "true".ToUpper()); }
        }

        /// <summary>
        /// The same flag in bool form. XmlIgnore keeps it from being written a second time next to
        /// GTReadOnly.
        /// </summary>
        [XmlIgnore]
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }       

        public XmlKeySelectionList_Key()
        {
            Init_KeySelectionList_Key(-1, -1, false);
        }

        public XmlKeySelectionList_Key(int pId, int pSelectionId)
        {
            Init_KeySelectionList_Key(pId, pSelectionId,false);
        }

        public XmlKeySelectionList_Key(int pId, int pSelectionId, bool pReadOnly)
        {
            Init_KeySelectionList_Key(pId, pSelectionId, pReadOnly);
        }

        private void Init_KeySelectionList_Key(int pId, int pSelectionId, bool pReadOnly)
        {
            id = pId;
            selectionId = pSelectionId;
            this.readOnly = pReadOnly;
        }

        public XmlKeySelectionList_Key(XmlKeySelectionList_Key pCopy)
        {
            if (pCopy != null)
            {
                id = pCopy.Id;
                selectionId = pCopy.SelectionId;
                readOnly = pCopy.ReadOnly;
            }
            else
            {
                Init_KeySelectionList_Key(-1, -1, false);
            }
        }

        /// <summary>
        /// Maps the step's KeyId to Id, SelectionId to SelectionId and ReadOnly_KeySel to ReadOnly.
        /// </summary>
        public XmlKeySelectionList_Key(KeySelectionInfoStep pKeySelection)
        {
            if (pKeySelection != null)
            {
                id = pKeySelection.KeyId;
                selectionId = pKeySelection.SelectionId;
                readOnly = pKeySelection.ReadOnly_KeySel;
            }
            else
            {
                Init_KeySelectionList_Key(-1, -1, false);
            }

        }        

        public override string ToString()
        {
            return (ToString(0));
        }

        public string ToString(int tabLevel)
        {
            // Each key starts on its own line. For example, Id 3, SelectionId 7 and ReadOnly set
            // give "Key Id=3 SelectionId=7 ReadOnly" after tabLevel tabs, and the " ReadOnly"
            // suffix appears only when the flag is set.
            return (Environment.NewLine + StringManager.AddTab(tabLevel) + "Key Id=" + id.ToString() + " SelectionId=" + selectionId.ToString() + ((readOnly == true) ? " ReadOnly" : ""));
        }
    }
}
