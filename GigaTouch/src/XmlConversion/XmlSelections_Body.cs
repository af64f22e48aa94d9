/*
 * Defines the XML shape of a selections file: a Body root with a Crc attribute holding a
 * Selections element, which holds a list of Selection elements with Id, Text, PictureId and
 * GTReadOnly attributes. Each level can be built empty, from its parts, from a copy, or from the
 * package's key selection info, which fills the list entry by entry. Setters and copy constructors
 * put values into new containers, so a body and its source do not share a list object, though the
 * Selection objects inside are still shared. ToString methods build an indented text dump with
 * each Selection on its own line.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using GigaTouch.Editors;
using System.Xml;
using System.ComponentModel;
using GigaTouch.GTGlobal;
using GigaTouch;

namespace GigaTouch.XmlConversion
{
    public class XmlSelections_Selection
    {
        /// <summary>
        /// -1 marks an unset id and picture; the parameterless and null-copy paths use it.
        /// </summary>
        private int id = -1;
        [XmlAttribute("Id")]
        public int Id { get { return id; } set { id = value; } }

        private string text = "";
        [XmlAttribute("Text")]
        public string Text { get { return text; } set { text = value; } }

        private int pictureId = -1;
        [XmlAttribute("PictureId")]
        public int PictureId { get { return pictureId; } set { pictureId = value; } }

        private bool readOnly = false;
        /// <summary>
        /// Written as bool.ToString(), "True" or "False". Reading compares case-insensitively with
        /// "true", so "TRUE" or "True" give true and any other text, "1" included, gives false.
        /// </summary>
        [XmlAttribute("GTReadOnly"), DefaultValue("false")]
        public string ReadOnlyString { get { return readOnly.ToString(); } set { readOnly = (value.ToUpper() == "true".ToUpper()); } }
        /// <summary>
        /// Kept out of the XML so the flag is written once, through ReadOnlyString.
        /// </summary>
        [XmlIgnore]
        public bool ReadOnly { get { return readOnly; } set { readOnly = value; } }
        public XmlSelections_Selection()
        {
            Init_Selections_Selection(-1, "", -1, false);
        }

        public XmlSelections_Selection(int pId, string pText)
        {
            Init_Selections_Selection(pId, pText, -1, false);
        }

        public XmlSelections_Selection(int pId, string pText, int pPictureId)
        {
            Init_Selections_Selection(pId, pText, pPictureId, false);
        }

        public XmlSelections_Selection(int pId, string pText, int pPictureId, bool pReadOnly)
        {
            Init_Selections_Selection(pId, pText, pPictureId, pReadOnly);
        }

        private void Init_Selections_Selection(int pId, string pText, int pPictureId, bool pReadOnly)
        {

            id = pId;
            text = pText;
            pictureId = pPictureId;
            readOnly = pReadOnly;
        }

        public XmlSelections_Selection(XmlSelections_Selection pCopy)
        {
            if (pCopy != null)
            {
                id = pCopy.Id;
                text = pCopy.Text;
                pictureId = pCopy.PictureId;
                readOnly = pCopy.ReadOnly;
            }
            else
            {
                Init_Selections_Selection(-1, "", -1, false);
            }
        }

        public XmlSelections_Selection(GigaTouch.Package.KeySelectionInfoStep pKeySelectionInfo)
        {
            // Maps package fields: SelectionId to Id, TriadId to PictureId, Description to Text,
            // ReadOnly_SelTriad to ReadOnly; a null step gives the parameterless defaults.
            if (pKeySelectionInfo != null)
            {
                id = pKeySelectionInfo.SelectionId;
                pictureId = pKeySelectionInfo.TriadId;
                text = pKeySelectionInfo.Description;
                readOnly = pKeySelectionInfo.ReadOnly_SelTriad;
            }
            else
            {
                Init_Selections_Selection(-1, "", -1, false);
            }
        }


        /*
         * ToString Overrides
         */
        public override string ToString()
        {
            return this.ToString(0);
        }

        public string ToString(int tabLevel)
        {
            // Starts with a newline so selections joined in sequence each take their own line;
            // e.g. tabLevel 0, Id 3, Text Yes, PictureId -1, not read only gives "Selection:
            // Id=3\t Text=Yes PictureId=-1" after the newline and AddTab(0).
            return Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) + "Selection: Id=" + Id.ToString() + "\t Text=" + Text + " PictureId=" + PictureId.ToString() + (this.ReadOnly ? " ReadOnly" : "" );
        }
    }


    public class XmlSelections_Selections
    {
        private List<XmlSelections_Selection> selections;
        /// <summary>
        /// The setter copies the incoming list into a new one, so later changes to the caller's
        /// list do not reach it; a null value makes the List constructor throw.
        /// </summary>
        [XmlElement("Selection")]
        public List<XmlSelections_Selection> Selections { get { return selections; } set { selections = new List<XmlSelections_Selection>(value); } }

        public XmlSelections_Selections()
        {
            Init_Selections_Selections(null);
        }
        public XmlSelections_Selections(List<XmlSelections_Selection> pSelections)
        {
            Init_Selections_Selections(pSelections);
        }
        private void Init_Selections_Selections(List<XmlSelections_Selection> pSelections)
        {
            if (pSelections != null)
            {
                selections = new List<XmlSelections_Selection>(pSelections);
            }
            else
            {
                selections = new List<XmlSelections_Selection>();
            }
        }
        public XmlSelections_Selections(XmlSelections_Selections pCopy)
        {
            // Copies the list but not the Selection objects, which both holders then share.
            if ( pCopy != null)
            {
                selections = new List<XmlSelections_Selection>(pCopy.Selections);
            }
            else
            {
                Init_Selections_Selections(null);
            }
        }

        public XmlSelections_Selections(GigaTouch.Package.KeySelectionInfoList pKeySelectionList)
        {
            selections = new List<XmlSelections_Selection>();
            if (pKeySelectionList != null)
            {
                for (int i = 0; i < pKeySelectionList.Count; i++)
                {
                    // Entries with SelectionId -1 are skipped, so the result can hold fewer items
                    // than Count.
                    if (pKeySelectionList.Selections[i].SelectionId != -1)
                    {
                        selections.Add(new XmlSelections_Selection(pKeySelectionList.Selections[i]));
                    }
                }
            }
        }

        /*
         * ToString Overrides
         */
        public override string ToString()
        {
            return this.ToString(0);
        }

        public string ToString(int tabLevel)
        {
            // Prints the "Selections" header at tabLevel and each entry one level deeper; with a
            // null list the result is empty.
            string s = "";
            if (selections != null)
            {
                s = s + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) + "Selections";
                foreach (GigaTouch.XmlConversion.XmlSelections_Selection el in selections)
                {
                    s += el.ToString(tabLevel + 1);
                }
            }
            return s;
        }

    }

    /// <summary>
    /// Root element of the file; Crc is written as an attribute and Selections as a child element
    /// named after the property.
    /// </summary>
    [XmlRoot("Body")]
    public class XmlSelections_Body
    {
        private int crc;
        private XmlSelections_Selections selections;

        [XmlAttribute("Crc")]
        public int Crc { get { return crc; } set { crc = value; } }
        /// <summary>
        /// The setter stores a copy of the value; a null value gives an empty Selections through
        /// the copy constructor.
        /// </summary>
        public XmlSelections_Selections Selections { get { return selections; } set { selections = new XmlSelections_Selections(value); } }

        public XmlSelections_Body()
        {
            Init_Selections_Body(0, null);
        }
        public XmlSelections_Body(int pCrc)
        {
            Init_Selections_Body(pCrc, null);
        }
        public XmlSelections_Body(XmlSelections_Selections pSelections)
        {
            Init_Selections_Body(0, pSelections);
        }
        public XmlSelections_Body(int pCrc, XmlSelections_Selections pSelections)
        {
            Init_Selections_Body(pCrc, pSelections);
        }

        private void Init_Selections_Body(int pCrc, XmlSelections_Selections pSelections)
        {
            crc = pCrc;
            if (pSelections != null)
            {
                selections = new XmlSelections_Selections(pSelections);
            }
            else
            {
                selections = new XmlSelections_Selections();
            }
        }

        public XmlSelections_Body(XmlSelections_Body pCopy)
        {
            if ( pCopy != null)
            {
                crc = pCopy.Crc;
                selections = new XmlSelections_Selections(pCopy.Selections);
            }
            else
            {
                Init_Selections_Body(0, null);
            }
        }

        public XmlSelections_Body(GigaTouch.Package.KeySelectionInfoList pKeySelectionList)
        {
            // crc is not set here and keeps the int default 0.
            selections = new XmlSelections_Selections(pKeySelectionList);
        }

        /*
         * ToString Overrides
         */
        public override string ToString()
        {
            return this.ToString(0);
        }

        public string ToString(int tabLevel)
        {
            string s = "";
            // Selections are printed at the same tabLevel as the header, on the line after "Body:
            // Crc=".
            s = "Body: Crc=" + this.Crc.ToString();
            if (selections != null)
            {
                s = s + Environment.NewLine + selections.ToString(tabLevel);
            }
            return s;
        }

    }
}
