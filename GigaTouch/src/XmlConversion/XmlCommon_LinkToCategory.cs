/*
 * Holds one link to a category as a category code plus a position id, defaulting to "000000" and
 * -1, and renders the code as one indented text line. Both properties carry XmlIgnore, so an
 * XmlSerializer neither writes nor reads them and the values live only in memory.
 */
using System;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion
{
    public class XmlCommon_LinkToCategory
    {
        #region Properties
        [XmlIgnore]
        public string Code
        {
            get { return code; }
            set { code = value; }
        }

        [XmlIgnore]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        #endregion

        #region Private Members
        private string code = "000000";
        private int id = -1;
        #endregion

        #region Constructors
        public XmlCommon_LinkToCategory()
        {
            Init_Categories_LinkToCategory(-1, "000000");
        }
        public XmlCommon_LinkToCategory(int pId, string pCategoryCode)
        {
            Init_Categories_LinkToCategory(pId, pCategoryCode);
        }
        private void Init_Categories_LinkToCategory(int pId, string pCategoryCode)
        {
            this.id = pId;
            this.code = pCategoryCode;
        }
        /// <summary>
        /// A null source gives the same defaults as the parameterless constructor instead of
        /// throwing.
        /// </summary>
        public XmlCommon_LinkToCategory(XmlCommon_LinkToCategory pCopy)
        {
            if (pCopy != null)
            {
                id = pCopy.Id;
                code = pCopy.Code;
            }
            else
            {
                Init_Categories_LinkToCategory(-1, "000000");
            }
        }
        #endregion

        public override string ToString()
        {
            return ToString(0);
        }
        /// <summary>
        /// Starts with a newline so several links can be concatenated directly; only the code is
        /// printed, never the id.
        /// </summary>
        public string ToString(int tabLevel)
        {
            return Environment.NewLine + GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) + "LinkToCategory: code=" + code;
        }
    }
}
