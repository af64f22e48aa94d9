/*
 * Models named numeric constants, each tagged as a define or an enum entry along with the file it
 * came from, and turns text into numbers through them. Define is one entry and is serialized to
 * XML as Key, Value and Source attributes. DefinedDefines is a list of entries. It filters them by
 * kind and by source file, and it resolves a string to a long by trying a numeric literal first,
 * then an exact key, then a number recovered from the end of the text. ProjectLanguageInfo is a
 * separate record for one project language, whose short name is derived from its file name.
 */
using System;

using System.Linq;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.IO.Compression;
using System.ComponentModel;
using System.Media;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Forms.Integration;
using System.Runtime.InteropServices;
using Microsoft.Win32;

using System.Xml;
using System.Xml.Serialization;

using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using Renci.SshNet;

using Infragistics.Shared;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinListView;

using static GigaTouch.GigaTouchGlobal;

using Diag = System.Diagnostics;

namespace GigaTouch
{
    /// <summary>
    /// Only Key, Value and Source are serialized. After XML loading, SourceFile and the no-value
    /// flag keep what the parameterless constructor set: "" and true.
    /// </summary>
    public class Define
    {
        string key;
        long iValue;
        DefineSource source;

        /// <summary>
        /// Read only by ToString, which prints "no value" instead of IValue. Key lookups still
        /// return IValue, which is 1 for entries created from a key alone.
        /// </summary>
        bool noNumericValue;

        [XmlAttribute("Key")]
        public string Key
        {
            get { return key; }
            set { key = value; }
        }

        [XmlAttribute("Value")]
        public long IValue
        {
            get { return iValue; }
            set { iValue = value; }
        }

        /// <summary>
        /// Any text other than the exact name of dsDefine maps to dsEnum, including an unknown
        /// word.
        /// </summary>
        [XmlAttribute("Source")]
        public string SourceString
        {
            get { return source.ToString(); }
            set 
            { 
                if (value == DefineSource.dsDefine.ToString())
                    source = DefineSource.dsDefine; 
                else
                    source = DefineSource.dsEnum; 
            }
        }

        [XmlIgnore()]
        public DefineSource Source
        {
            get { return source; }
            set { source = value; }
        }

        string sourceFile = "";
        [XmlIgnore()]
        public string SourceFile
        {
            get { return sourceFile; }
            set { sourceFile = value; }
        }

        #region Constructors

        /// <summary>
        /// Constructors that take no value store 1 and mark the entry as having no numeric value.
        /// Constructors that take a value set that mark only when the value is -1.
        /// </summary>
        public Define()
        {
            Init_Define("", 1, DefineSource.dsDefine, "", true);
        }

        public Define(string pKey)
        {
            Init_Define(pKey, 1, DefineSource.dsDefine, "", true);
        }

        public Define(string pKey, DefineSource pSource)
        {
            Init_Define(pKey, 1, pSource, "", true);
        }

        public Define(long pIValue)
        {
            Init_Define("", pIValue, DefineSource.dsDefine, "", pIValue == -1);
        }

        public Define(long pIValue, bool pNoNumericValue)
        {
            Init_Define("", pIValue, DefineSource.dsDefine, "", pIValue == -1);
        }

        public Define(string pKey, long pIValue)
        {
            Init_Define(pKey, pIValue, DefineSource.dsDefine, "", pIValue == -1);
        }

        public Define(string pKey, long pIValue, DefineSource pSource)
        {
            Init_Define(pKey, pIValue, pSource, "", pIValue == -1);
        }

        public Define(string pKey, DefineSource pSource, string pSourceFile)
        {
            Init_Define(pKey, 1, pSource, pSourceFile, true);
        }

        public Define(string pKey, long pIValue, DefineSource pSource, string pSourceFile)
        {
            Init_Define(pKey, pIValue, pSource, pSourceFile, pIValue == -1);
        }
        void Init_Define(string pKey, long pIValue, DefineSource pSource, string pSourceFile, bool pNoNumericValue)
        {
            key = pKey;
            iValue = pIValue;
            noNumericValue = pNoNumericValue;

            source = pSource;
            sourceFile = pSourceFile;
        }
        #endregion

        #region Override di metodi standard
        /// <summary>
        /// For an object with the same type name, compares Key, IValue and Source only. Two entries
        /// that differ only in SourceFile or in the no-value flag therefore count as equal. Any
        /// other object falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj.GetType().Name == this.GetType().Name)
            {
                return ((Define)obj).Key == this.Key
                    && ((Define)obj).IValue == this.IValue
                    && ((Define)obj).Source == this.source;
            }

            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Example: an enum entry "RED" with value 2 prints "ENUM: RED, 2", and new Define("DEBUG")
        /// prints "DEFINE: DEBUG, no value".
        /// </summary>
        public override string ToString()
        {
            return (this.source == DefineSource.dsDefine ? "DEFINE: " : "ENUM: ") + this.key +
                    (this.noNumericValue ? ", no value" : ", " + this.iValue.ToString());
        }

        #endregion
    }

    /// <summary>
    /// Duplicate keys are allowed, and every key lookup returns the first match in list order.
    /// </summary>
    public class DefinedDefines : List<Define>
    {
        /// <summary>
        /// Each read builds a new filtered list, so adding to or removing from it leaves this
        /// collection unchanged; the Define objects themselves are shared.
        /// </summary>
        public List<Define> Enums
        {
            get { return this.FindAll(tmp => tmp.Source == DefineSource.dsEnum); }
        }

        public List<Define> Defines
        {
            get { return this.FindAll(tmp => tmp.Source == DefineSource.dsDefine); }
        }

 
    #region Define
        public bool IsDefined(string pKey)
        {
            return (FindDefine(pKey) != null);
        }

        /// <summary>
        /// Exact, case-sensitive match on the key; returns null when no entry matches.
        /// </summary>
        public Define FindDefine(string pKey)
        {
            return this.Find(tmp => tmp.Key == pKey);
        }

        /// <summary>
        /// Resolves in three steps. A literal such as "42" or "-7" is returned as it is. Otherwise
        /// the first entry with that exact key gives its IValue. Otherwise TryRecoverValue tries to
        /// pull a number off the end of the text. Only that last step can return Fail, and it
        /// leaves pValue at -1.
        /// </summary>
        public RetCodes GetDefineValue(string pKeyOrValue, out long pValue)
        {
            RetCodes result = RetCodes.Ok;

            Define define = null;

            pValue = -1;

            if (!long.TryParse(pKeyOrValue, out pValue))
            {
                define = this.Find(tmp => tmp.Key == pKeyOrValue);
                if (define != null)
                    pValue = define.IValue;
                else
                {
                    result = this.TryRecoverValue(pKeyOrValue, out pValue);
                }
            }

            return result;
        }

        /// <summary>
        /// Scans right to left, collecting a trailing run of digits and uppercase A–F into val.
        /// Characters before the first digit, such as a closing parenthesis, go into def, which is
        /// not used afterwards. Once digits have been seen, a '-' negates and stops, '(' or a space
        /// stops, 'x' switches to hex, and any other character discards the digits. Examples:
        /// "(-5)" gives -5, "BASE + 10" gives 10, "0x1F" gives 31, and "A+3" fails.
        /// </summary>
        public RetCodes TryRecoverValue(string pKeyOrValue, out long pValue)
        {
            RetCodes result = RetCodes.Fail;

            long tmpVal = -1;
            string def = "";
            string val = "";
            char tmpChar = ' ';
            bool isNumber = false;
            int sign = 1;
            bool isHex = false;

            pValue = -1;

            for (int i = pKeyOrValue.Length - 1; i >= 0; i--)
            {
                tmpChar = pKeyOrValue.ToCharArray()[i];

                if (!isHex)
                {
                    // Only uppercase A–F count as hex digits. They are collected even without a 0x
                    // prefix, so text such as "ABC" later fails the decimal parse.
                    if (long.TryParse(tmpChar.ToString(), out  tmpVal) || tmpChar.ToString() == "A" || tmpChar.ToString() == "B" || tmpChar.ToString() == "C" ||
                        tmpChar.ToString() == "D" || tmpChar.ToString() == "E" || tmpChar.ToString() == "F")
                    {
                        val = tmpChar.ToString() + val;
                        isNumber = true;
                    }
                    else
                    {
                        if (!isNumber)
                        {
                            def = tmpChar.ToString() + def;
                        }
                        else
                        {
                            if (isHex && tmpChar.ToString() == "0")
                            {
                                break;
                            }
                            else if (isHex && tmpChar.ToString() != "0")
                            {
                                val = "";
                                break;
                            }

                            if (tmpChar == '-')
                            {
                                sign = -1;
                                break;
                            }
                            else if (tmpChar == '(' || tmpChar == ' ')
                                break;
                            else if (tmpChar == 'x')
                            {
                                isHex = true;
                            }
                            else
                            {
                                val = "";
                                break;
                            }
                        }
                    }
                }
                else if (!isNumber)
                {
                    def = tmpChar.ToString() + def;
                }
                else
                {
                    // Hex mode reaches this point on the character just left of 'x'. A '0' keeps
                    // the digits; anything else, a sign included, clears them. So hex results are
                    // never negative: "-0x10" still yields 16.
                    if (isHex && tmpChar.ToString() == "0")
                    {
                        break;
                    }
                    else if (isHex && tmpChar.ToString() != "0")
                    {
                        val = "";
                        break;
                    }

                    if (tmpChar == '-')
                    {
                        sign = -1;
                        break;
                    }
                    else if (tmpChar == '(' || tmpChar == ' ')
                        break;
                    else if (tmpChar == 'x')
                    {
                        isHex = true;
                    }
                    else
                    {
                        val = "";
                        break;
                    }
                }
            }

            // Empty input never enters the loop and ends here with Fail and -1. Decimal digits too
            // long for a long fail TryParse, which also leaves Fail.
            if (val != "")
            {
                if (isHex == true)
                {
                    pValue = Convert.ToInt64(val, 16) * sign;
                    result = RetCodes.Ok;
                }
                else if (long.TryParse(val, out tmpVal))
                {
                    pValue = tmpVal * sign;
                    result = RetCodes.Ok;
                }
            }

            return result;
        }


        /// <summary>
        /// Adds one dsDefine entry per name, all with the same value. Names are not checked for
        /// duplicates, and a null list adds nothing.
        /// </summary>
        public void AddDefines(List<string> pDefineNames, int pCommonValue)
        {
            if(pDefineNames != null)
            {
                for(int i = 0;i<pDefineNames.Count;i++)
                    this.Add(new Define(pDefineNames[i], pCommonValue));
            }
        }

        /// <summary>
        /// Keeps defines whose SourceFile ends with pSourceFile, ignoring case, and whose key
        /// contains pFilterOut, so here the filter selects. An empty file name returns an empty
        /// list; an empty filter keeps every define of the file.
        /// </summary>
        public List<Define> GetDefinesOfFile(string pSourceFile, string pFilterOut)
        {
            List<Define> result = new List<Define>();

            if (pSourceFile != "")
            {
                result = this.Defines;

                if (result != null)
                    result = result.FindAll(tmp => tmp.SourceFile.ToUpperInvariant().EndsWith(pSourceFile.ToUpperInvariant()) && tmp.Key.Contains(pFilterOut));
            }

            return result;
        }

        /// <summary>
        /// Mirrors GetDefinesOfFile, except that keys containing pFilterOut are dropped. An empty
        /// filter matches every key, so it returns no enums at all.
        /// </summary>
        public List<Define> GetEnumsOfFile(string pSourceFile, string pFilterOut)
        {
            List<Define> result = new List<Define>();

            if (pSourceFile != "")
            {
                result = this.Enums;

                if (result != null)
                    result = result.FindAll(tmp => tmp.SourceFile.ToUpperInvariant().EndsWith(pSourceFile.ToUpperInvariant()) && !tmp.Key.Contains(pFilterOut));
            }

            return result;

        }
    #endregion

    }

    public class ProjectLanguageInfo
    {

        private int id = -1;
        private string description = "";
        private string fileName = "";
        private bool selected;
        private string languageName = "";
        private bool isAllLanguages;

        #region Properties
        
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }


        /// <summary>
        /// When no name is stored, derives one from FileName: drop everything through the first
        /// underscore, cut at the next underscore, then cut at the first dot. For example,
        /// "lang_DE_v2.xml" becomes "DE_v2.xml", then "DE". The result is cached, so later FileName
        /// changes show only after LanguageName is set back to "". A null FileName returns null.
        /// </summary>
        public string LanguageName
        {
            get
            {
                int firstUnderbar = -1;
                int firstPoint = -1;

                if (languageName == "")
                {
                    languageName = this.fileName;

                    if (languageName != null)
                    {
                        firstUnderbar = languageName.IndexOf('_');
                        if (firstUnderbar > -1)
                        {
                            languageName = languageName.Substring(firstUnderbar + 1);
                        }

                        firstUnderbar = languageName.IndexOf('_');
                        if (firstUnderbar > -1)
                        {
                            languageName = languageName.Remove(firstUnderbar);
                        }

                        firstPoint = languageName.IndexOf('.');
                        if (firstPoint > -1)
                        {
                            languageName = languageName.Remove(firstPoint);
                        }
                    }
                }

                return languageName;
            }
            set
            {
                languageName = value;
            }
        }
    
        public bool IsAllLanguages
        {
            get { return isAllLanguages; }
            set { isAllLanguages = value; }
        }


        #endregion

        #region Constructors

        public ProjectLanguageInfo()
        {
            Init_ProjectLanguageInfo(-1, "", "", false, false);
        }

        public ProjectLanguageInfo(int pId, string pDescription, string pFileName, bool pSelected, bool pIsAllLanguages)
        {
            Init_ProjectLanguageInfo(pId, pDescription, pFileName, pSelected, pIsAllLanguages);
        }

        /// <summary>
        /// An empty description is replaced by the id as text, so id 3 gets "3". A stored
        /// LanguageName is left as it is.
        /// </summary>
        public void Init_ProjectLanguageInfo(int pId, string pDescription, string pFileName, bool pSelected, bool pIsAllLanguages)
        {

            id = pId;
            if (pDescription == "")
                pDescription = pId.ToString();

            description = pDescription;
            fileName = pFileName;
            selected = pSelected;
            isAllLanguages = pIsAllLanguages;
        }

        /// <summary>
        /// Copies fields directly, so an empty description stays empty. LanguageName is not copied;
        /// it is derived again from the copied FileName on first read. A null argument gives the
        /// default state.
        /// </summary>
        public ProjectLanguageInfo(ProjectLanguageInfo pCopy)
        {
            if (pCopy != null)
            {

                this.id = pCopy.Id;
                this.description = pCopy.Description;
                this.fileName = pCopy.FileName;
                this.selected = pCopy.Selected;
                this.isAllLanguages = pCopy.IsAllLanguages;
            }
            else
            {
                Init_ProjectLanguageInfo(-1, "", "", false, false);
            }

        }

        #endregion
    }

}
