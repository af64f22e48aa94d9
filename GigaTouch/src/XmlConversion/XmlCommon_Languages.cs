using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;

using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
    /// <summary>
    /// Enables the deserialization of a Languages element in a <see cref="XmlCommon_document"/> derived class.
    /// </summary>
    public class XmlCommon_Languages
    {
        #region Private variables
        /// <summary>
        /// readOnly is only set through ReadOnlyString or ReadOnly, and taken over by the copy
        /// constructor. The other two constructors leave it false.
        /// </summary>
        private bool readOnly = false;
        private List<XmlCommon_Language> languages;
#endregion


        #region Public properties
        /// <summary>
        /// Deserializes the GTReadOnly attribute from Xml. It is written only for a read-only list:
        /// the default matches the "False" the getter gives.
        /// </summary>
        [XmlAttribute("GTReadOnly")]
        [DefaultValue("False")]
        public string ReadOnlyString
        {
            get { return readOnly.ToString(); }
            // Both sides are upper-cased, so "true", "True" and "TRUE" all give true. Any other
            // text, such as "1" or "yes", gives false.
            set { this.readOnly = value.ToUpper() == "true".ToUpper(); }
        }

        /// <summary>
        /// Gets or sets the read only state.
        /// </summary>
        [XmlIgnore]
        internal bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }

        /// <summary>
        /// Gets and sets the list of languages.
        /// </summary>
        [XmlElement("Language")]
        public List<XmlCommon_Language> Languages
        {
            get { return languages; }
            // The incoming list is copied, so later Add or Remove calls on the caller's list do
            // not reach this object. The XmlCommon_Language items themselves are shared.
            set { languages = new List<XmlCommon_Language>(value); }
        }

        /// <summary>
        /// Gets the boolean value indicating if there is at least one settable Language.
        /// </summary>
        public bool AtLeastASettableLanguage
        {
            get
            {
                // Returns false when the list is null or empty. The loop stops at the first
                // language whose CanBeSet is true.
                bool ret = false;
                if (languages != null)
                {
                    for (int i = 0; i < languages.Count; i++)
                    {
                        if (languages[i].CanBeSet)
                        {
                            ret = true;
                            break;
                        }
                    }
                }

                return ret;
            }
        }
#endregion


#region primitives, constructors & destructors ================================================
        /// <summary>
        /// Default constructor
        /// </summary>
        public XmlCommon_Languages()
        {
            Init_Global_Languages(null);
        }

        /// <summary>
        /// Default construcor with list of languages as parameter.
        /// </summary>
        /// <param name="pLanguages">The list of languages to set.</param>
        public XmlCommon_Languages(List<XmlCommon_Language> pLanguages)
        {
            Init_Global_Languages(pLanguages);
        }

        /// <summary>
        /// Afterwards languages is never null: a null argument gives an empty list, and any other
        /// argument is copied into a new list that holds the same items.
        /// </summary>
        private void Init_Global_Languages(List<XmlCommon_Language> pLanguages)
        {
            if (pLanguages != null)
                languages = new List<XmlCommon_Language>(pLanguages);
            else
                languages = new List<XmlCommon_Language>();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="pCopy">The XmlCommon_Languages object to copy.</param>
        public XmlCommon_Languages(XmlCommon_Languages pCopy)
        {
            // A new list is built, but it holds the same XmlCommon_Language instances as pCopy.
            if (pCopy != null)
            {
                languages = new List<XmlCommon_Language>(pCopy.Languages);
                readOnly = pCopy.readOnly;
            }
            else
                Init_Global_Languages(null);
        }
#endregion

#region Public methods =======================================================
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
            string tempString = "";

            // An empty list still yields the "Languages" header with no children. Only a null list
            // yields an empty string.
            if (languages != null)
            {
                tempString += StringManager.AddTab(tabLevel) + "Languages";
                foreach (XmlCommon_Language item in languages)
                    tempString += item.ToString(tabLevel + 1);
            }

            return (tempString);
        }

        /// <summary>
        /// Gets the index of the language with the matching Id attribute. If no matching is found -1 is returned.
        /// </summary>
        /// <param name="pLanguageId">The Id to look for.</param>
        /// <returns>The index of the language corresponding to pLanguageId.</returns>
        public int GetLanguageIndex(int pLanguageId)
        {
            // Stays -1 when the list is null or no Id matches. With duplicate Ids, FindIndex
            // returns the first one.
            int index = -1;

            if (languages != null)
                index = languages.FindIndex((XmlCommon_Language lang) => lang.Id == pLanguageId);

            return (index);
        }

        /// <summary>
        /// Gets the language with the matching Id attribute. If no matching is found null is returned.
        /// </summary>
        /// <param name="pLanguageId">The Id to look for.</param>
        /// <returns>The language corresponding to pLanguageId.</returns>
        public XmlCommon_Language GetLanguage(int pLanguageId)
        {
            XmlCommon_Language ret = null;

            // GetLanguageIndex already covers a null list, so the indexer is only reached with a
            // valid index.
            int index = GetLanguageIndex(pLanguageId);
            if (index != -1)
                ret = languages[index];

            return (ret);
        }
#endregion
    } //end class XmlCommon_Languages
} //end namespace
