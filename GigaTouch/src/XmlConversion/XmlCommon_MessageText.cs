using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using GigaTouch.GTGlobal;


namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Enables the deserialization of a MessageText element in a <see cref="XmlCommon_Message"/> derived class.
    /// </summary>
    public class XmlCommon_MessageText
    {
        #region private variables
        /// <summary>
        /// -1 means the text is bound to no language. The default and null-copy constructors use
        /// it.
        /// </summary>
        private int languageId = -1;
        private string text = "";
        #endregion

        #region Public properties
        /// <summary>
        /// Deserializes the LanguageId attribute from Xml before creating the object.
        /// </summary>
        [XmlAttribute("LanguageId")]
        public int LanguageId
        {
            get { return languageId; }
            set { this.languageId = value; }
        }

        /// <summary>
        /// Deserializes the Text attribute from Xml before creating the object and converts its escaped characters to usable chars.
        /// </summary>
        [XmlAttribute("Text")]
        public string EscapedText
        {
            // Only this member is written as the Text attribute. The field always holds unescaped
            // text: it is escaped on the way out and unescaped on the way in.
            get { return GigaTouchGlobal.EscapeXmlChars(text); } //Used when serializing
            set { this.text = GigaTouchGlobal.UnescapeXmlChars(value); } //Used when deserializing
        }

        /// <summary>
        /// Gets or sets the unescaped Text.
        /// </summary>
        [XmlIgnore]
        public string Text
        {
            // Reads and writes the field directly, without escaping. XmlIgnore keeps the text from
            // being written twice.
            get { return text; }
            set { this.text = value; }
        }
#endregion

#region primitives, constructors & destructors ================================================
        /// <summary>
        /// Default constructor.
        /// </summary>
        public XmlCommon_MessageText()
        {
            Init_Common_MessageText(-1, "");
        }

        /// <summary>
        /// Default constructor with LanguageId as parameter.
        /// </summary>
        /// <param name="pLanguageId">The LanguageId to set.</param>
        public XmlCommon_MessageText(int pLanguageId)
        {
            Init_Common_MessageText(pLanguageId, "");
        }

        /// <summary>
        /// Default constructor with LanguageId and Text as parameters.
        /// </summary>
        /// <param name="pLanguageId">The LanguageId to set.</param>
        /// <param name="pText">The Text to set.</param>
        public XmlCommon_MessageText(int pLanguageId, string pText)
        {
            Init_Common_MessageText(pLanguageId, pText);
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="pCopy">The XmlCommon_MessageText to copy.</param>
        public XmlCommon_MessageText(XmlCommon_MessageText pCopy)
        {
            // A null pCopy gives LanguageId -1 and an empty Text, the same as the default
            // constructor.
            if (pCopy != null)
            {
                this.languageId = pCopy.LanguageId;
                this.text = pCopy.Text;
            }
            else
                Init_Common_MessageText(-1, "");
        }
#endregion

#region Public methods =======================================================
        /// <summary>
        /// Initialize the object.
        /// </summary>
        /// <param name="pLanguageId">The Id to set.</param>
        /// <param name="pText">The Text to set.</param>
        public void Init_Common_MessageText(int pLanguageId, string pText)
        {
            this.languageId = pLanguageId;
            this.text = pText;
        }

        /// <summary>
        /// Generates the string of the object at default tab level.
        /// </summary>
        /// <returns>The final string to return.</returns>
        public override string ToString()
        {
            return (ToString(0));
        }

        /// <summary>
        /// Generates the string of the object.
        /// </summary>
        /// <param name="tabLevel">The tab level to use while generating the string.</param>
        /// <returns>The final string to return.</returns>
        public string ToString(int tabLevel)
        {
            // Example: tab level 1, LanguageId 2 and Text "Hi" give a new line, the
            // StringManager.AddTab(1) prefix, then "MessageText: LanguageId=2", a tab character
            // and "Text=Hi".
            return (Environment.NewLine + StringManager.AddTab(tabLevel) + "MessageText: LanguageId=" + this.languageId + "\tText=" + this.text);
        }
#endregion
    } //end class XmlCommon_MessageText
} //end namespace
