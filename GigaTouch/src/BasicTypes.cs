/*
 * Defines small mutable holder classes that group a few related values: string, int, bool and
 * image pairs or triples, named property values with super-user view and edit flags, banner
 * messages, menu definitions, clipboard wrappers, renamed media paths, cycling screen variables,
 * test results and database issues. Most classes send every constructor through one private Init
 * method, so a field's default is set in that method as well as in its initializer. Most Equals
 * and GetHashCode overrides only forward to the base object implementation, so two instances with
 * equal fields still compare unequal, and List lookups such as Contains or Remove match by
 * reference. The ToString methods join the fields with ", " or a similar separator for display and
 * logging. ScreenVariable is the only class with real state: it keeps a current index into its
 * list of possible values, and that index must be set with InitializeIndexes before its value
 * getters are read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GigaTouch.Package;
using GigaTouch.Localization;
using static GigaTouch.GigaTouchGlobal;
using System.Drawing;

namespace GigaTouch {
    /// <summary>
    /// Pairs a named value of any type with two flags that say whether a super user is needed to
    /// view or to edit it.
    /// </summary>
    public class PropertyDefinition {
        private string sName;
        /// <summary>
        /// This boxed false is only a field default; the only constructor always overwrites it with
        /// the value passed in.
        /// </summary>
        private object oValue = false;
        private bool viewRequiresSuperUser = false;
        private bool editRequiresSuperUser = false;

        public string PropertyName {
            get { return this.sName; }
            set { this.sName = value; }
        }
        public object ActualValue {
            get { return this.oValue; }
            set { this.oValue = value; }
        }
        public bool ViewRequiresSuperUser {
            get { return this.viewRequiresSuperUser; }
            set { this.viewRequiresSuperUser = value; }
        }
        public bool EditRequiresSuperUser {
            get { return this.editRequiresSuperUser; }
            set { this.editRequiresSuperUser = value; }
        }

        public PropertyDefinition(string pName, object pValue, bool pViewRequiresSuperUser, bool pEditRequiresSuperUser) {
            this.Init_PropertyDefinition(pName, pValue, pViewRequiresSuperUser, pEditRequiresSuperUser);
        }
        private void Init_PropertyDefinition(string pName, object pValue, bool pViewRequiresSuperUser, bool pEditRequiresSuperUser) {
            this.sName = pName;
            this.oValue = pValue;
            this.viewRequiresSuperUser = pViewRequiresSuperUser;
            this.editRequiresSuperUser = pEditRequiresSuperUser;
        }

        /// <summary>
        /// Only forwards to object.Equals, which compares by reference, so two definitions with the
        /// same name and value are different keys in a dictionary or list.
        /// </summary>
        public override bool Equals(Object obj) {
            return base.Equals(obj);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        /// <summary>
        /// Calls ToString on the stored value, so it needs a non-null ActualValue; for example
        /// ("Size", 5) prints "Size, 5".
        /// </summary>
        public override String ToString() {
            return this.sName + ", " + this.oValue.ToString();
        }
    }

    /// <summary>
    /// Holds an int with a bool beside it; the int-only constructor also sets the bool to true, the
    /// bool-only constructor leaves the int at -1, and the parameterless one gives (-1, false).
    /// </summary>
    public class IntBool {
        /// <summary>
        /// -1 is the value used whenever no int is supplied.
        /// </summary>
        private int iValue = -1;
        private bool bValue = false;

        public int IntValue {
            get { return this.iValue; }
            set { this.iValue = value; }
        }
        public bool BoolValue {
            get { return this.bValue; }
            set { this.bValue = value; }
        }

        public IntBool() {
            this.Init_IntBool(-1, false);
        }
        /// <summary>
        /// Passing only an int marks the pair as set, so new IntBool(5) prints "5, True".
        /// </summary>
        public IntBool(int pTemp) {
            this.Init_IntBool(pTemp, true);
        }
        public IntBool(bool pBool) {
            this.Init_IntBool(-1, pBool);
        }
        public IntBool(int pFirst, bool pBool) {
            this.Init_IntBool(pFirst, pBool);
        }
        private void Init_IntBool(int pFirst, bool pBool) {
            this.iValue = pFirst;
            this.bValue = pBool;
        }

        public override bool Equals(Object obj) {
            return base.Equals(obj);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        /// <summary>
        /// For example the default instance prints "-1, False".
        /// </summary>
        public override String ToString() {
            return this.iValue.ToString() + ", " + this.bValue.ToString();
        }
    }

    /// <summary>
    /// Holds two strings, a bool and a super-user marker; the single-string constructor copies the
    /// same text into both strings.
    /// </summary>
    public class DoubleStringAndBool {
        private string firstString = "";
        private string secondString = "";
        private bool boolValue = false;
        private bool isSuperUserInfo = false;

        public string FirstString {
            get { return this.firstString; }
            set { this.firstString = value; }
        }
        public string SecondString {
            get { return this.secondString; }
            set { this.secondString = value; }
        }
        public bool BoolValue {
            get { return this.boolValue; }
            set { this.boolValue = value; }
        }
        public bool IsSuperUserInfo {
            get { return this.isSuperUserInfo; }
            set { this.isSuperUserInfo = value; }
        }

        public DoubleStringAndBool() {
            this.Init_DoubleStringAndBool("", "", false, false);
        }
        /// <summary>
        /// The one argument fills both strings, so new DoubleStringAndBool("x") has FirstString and
        /// SecondString both "x" and both flags false.
        /// </summary>
        public DoubleStringAndBool(string pTemp) {
            this.Init_DoubleStringAndBool(pTemp, pTemp, false, false);
        }
        public DoubleStringAndBool(string pFirst, string pSecond) {
            this.Init_DoubleStringAndBool(pFirst, pSecond, false, false);
        }
        public DoubleStringAndBool(string pFirst, string pSecond, bool pBool) {
            this.Init_DoubleStringAndBool(pFirst, pSecond, pBool, false);
        }
        public DoubleStringAndBool(string pFirst, string pSecond, bool pBool, bool pIsSuperUserInfo) {
            this.Init_DoubleStringAndBool(pFirst, pSecond, pBool, pIsSuperUserInfo);
        }
        private void Init_DoubleStringAndBool(string pFirst, string pSecond, bool pBool, bool pIsSuperUserInfo) {
            this.firstString = pFirst;
            this.secondString = pSecond;
            this.boolValue = pBool;
            this.isSuperUserInfo = pIsSuperUserInfo;
        }

        public override bool Equals(Object obj) {
            return base.Equals(obj);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        /// <summary>
        /// IsSuperUserInfo is left out of the text, so two instances that differ only in that flag
        /// print the same.
        /// </summary>
        public override String ToString() {
            return this.firstString + ", " + this.secondString + ", " + this.boolValue.ToString();
        }
    }

    public class StringImage {
        private string s;
        private Image i;

        public string S {
            get { return this.s; }
            set { this.s = value; }
        }
        public Image I {
            get { return this.i; }
            set { this.i = value; }
        }

        public StringImage() {
            Init_StringImage("", null);
        }
        public StringImage(string pS) {
            Init_StringImage(pS, null);
        }
        public StringImage(Image pI) {
            Init_StringImage("", pI);
        }
        public StringImage(string pS, Image pI) {
            Init_StringImage(pS, pI);
        }
        private void Init_StringImage(string pS, Image pI) {
            this.s = pS;
            this.i = pI;
        }

        public override bool Equals(Object obj) {
            return base.Equals(obj);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        public override String ToString() {
            // A null image prints as an empty string, so new StringImage("logo") gives "logo, ".
            return this.s + ", " + (this.i == null ? "" : this.i.ToString());
        }
    }

    /// <summary>
    /// Pairs a string with an int; missing parts default to "" and 0.
    /// </summary>
    public class StringInt {
        private string s;
        private int i;

        public string S {
            get { return this.s; }
            set { this.s = value; }
        }
        public int I {
            get { return this.i; }
            set { this.i = value; }
        }

        public StringInt() {
            Init_StringInt("", 0);
        }
        public StringInt(string pS) {
            Init_StringInt(pS, 0);
        }
        public StringInt(int pI) {
            Init_StringInt("", pI);
        }
        public StringInt(string pS, int pI) {
            Init_StringInt(pS, pI);
        }
        private void Init_StringInt(string pS, int pI) {
            this.s = pS;
            this.i = pI;
        }

        public override bool Equals(Object obj) {
            return base.Equals(obj);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        public override String ToString() {
            return this.s + ", " + this.i.ToString();
        }
    }


    /// <summary>
    /// Holds two strings; the single-string constructor puts the same text in both.
    /// </summary>
    public class DoubleString {
        private string first = "";
        private string second = "";

        public string First {
            get { return this.first; }
            set { this.first = value; }
        }
        public string Second {
            get { return this.second; }
            set { this.second = value; }
        }


        public DoubleString() {
            this.Init_DoubleString("", "");
        }
        public DoubleString(string pTemp) {
            this.Init_DoubleString(pTemp, pTemp);
        }
        public DoubleString(string pFirst, string pSecond) {
            this.Init_DoubleString(pFirst, pSecond);
        }
        private void Init_DoubleString(string pFirst, string pSecond) {
            this.first = pFirst;
            this.second = pSecond;
        }

        public override bool Equals(Object obj) {
            return base.Equals(obj);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        public override String ToString() {
            return this.first + ", " + this.second;
        }
    }

    /// <summary>
    /// Holds three strings exposed as Key, Title and Value; the one-string constructor puts the
    /// same text in all three and the two-string constructor leaves Value empty.
    /// </summary>
    public class TripleString {
        private string first;
        private string second;
        private string third;

        public string Key {
            get { return this.first; }
            set { this.first = value; }
        }
        public string Title {
            get { return this.second; }
            set { this.second = value; }
        }
        public string Value {
            get { return this.third; }
            set { this.third = value; }
        }


        public TripleString() {
            this.Init_TripleString("", "", "");
        }
        public TripleString(string pTemp) {
            this.Init_TripleString(pTemp, pTemp, pTemp);
        }
        public TripleString(string pKey, string pTitle) {
            this.Init_TripleString(pKey, pTitle, "");
        }
        public TripleString(string pKey, string pTitle, string pValue) {
            this.Init_TripleString(pKey, pTitle, pValue);
        }
        /// <summary>
        /// Each argument is read through ToCharArray, so a null key, title or value throws
        /// NullReferenceException here.
        /// </summary>
        private void Init_TripleString(string pKey, string pTitle, string pValue) {
            // new string over the char array yields a separate string object with the same
            // content; as strings are immutable this gives the same text.
            this.first = new string(pKey.ToCharArray());
            this.second = new string(pTitle.ToCharArray());
            this.third = new string(pValue.ToCharArray());
        }

        public override bool Equals(Object obj) {
            return base.Equals(obj);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        /// <summary>
        /// For example ("k", "t", "v") prints "k, t, v".
        /// </summary>
        public override String ToString() {
            return this.first + ", " + this.second + ", " + this.third;
        }
    }

    /// <summary>
    /// Holds one banner text for one language under a key, with a ReadOnly flag.
    /// </summary>
    public class BannerMessage {
        private string key = "";
        private string languageName = "";
        private string messageText = "";
        private bool readOnly = false;

        public string Key {
            get { return this.key; }
            set { this.key = value; }
        }
        public string LanguageName {
            get { return this.languageName; }
            set { this.languageName = value; }
        }
        public string MessageText {
            get { return this.messageText; }
            set { this.messageText = value; }
        }
        public bool ReadOnly {
            get { return this.readOnly; }
            set { this.readOnly = value; }
        }

        public BannerMessage() {
            this.Init_BannerMessage("", "", "", false);
        }
        public BannerMessage(string pKey, string pLanguageName, string pMessageText, bool pReadOnly) {
            this.Init_BannerMessage(pKey, pLanguageName, pMessageText, pReadOnly);
        }
        private void Init_BannerMessage(string pKey, string pLanguageName, string pMessageText, bool pReadOnly) {
            this.key = pKey;
            this.languageName = pLanguageName;
            this.messageText = pMessageText;
            this.readOnly = pReadOnly;
        }

        public override bool Equals(Object obj) {
            return base.Equals(obj);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        /// <summary>
        /// ReadOnly is not printed, so the text shows only key, language and message.
        /// </summary>
        public override String ToString() {
            return this.key + ", " + this.languageName + ", " + this.messageText;
        }
    }



    /// <summary>
    /// Describes a menu by file name and title, with two optional string lists; the parameterless
    /// constructor leaves both lists null.
    /// </summary>
    public class MenuDefinition {
        private string fileName;
        private string title;
        private List<string> idKeys;
        private List<string> visibilityFlags;

        public string FileName {
            get { return this.fileName; }
            set { this.fileName = value; }
        }
        public string Title {
            get { return this.title; }
            set { this.title = value; }
        }
        public List<string> IdKeys {
            get { return this.idKeys; }
            set { this.idKeys = value; }
        }
        /// <summary>
        /// Joins the keys with "|" for ToString; for example ["a", "b"] gives "a|b" and a null list
        /// gives "".
        /// </summary>
        private string IdKeysString {
            get { 
                string sTemp = "";
                if (this.idKeys != null)
                    for (int i = 0; i < this.idKeys.Count; i++) {
                        // The separator is added only once the text is non-empty, so leading empty
                        // entries add nothing: ["", "b"] gives "b".
                        if (sTemp != "")
                            sTemp += "|";
                        sTemp += this.idKeys[i];
                    }
                return sTemp;
            }
        }
        public List<string> VisibilityFlags {
            get { return this.visibilityFlags; }
            set { this.visibilityFlags = value; }
        }
        /// <summary>
        /// Same joining rule as IdKeysString, applied to the visibility flags; a null list gives
        /// "".
        /// </summary>
        private string VisibilityFlagsString {
            get {
                string sTemp = "";
                if (this.visibilityFlags != null)
                    for (int i = 0; i < this.visibilityFlags.Count; i++) {
                        if (sTemp != "")
                            sTemp += "|";
                        sTemp += this.visibilityFlags[i];
                    }
                return sTemp;
            }
        }

        public MenuDefinition() {
            Init_MenuDefinition("", "", null, null);
        }
        public MenuDefinition(string pFileName, string pTitle, List<string> pIdKeys, List<string> pVisibilityFlags) {
            Init_MenuDefinition(pFileName, pTitle, pIdKeys, pVisibilityFlags);
        }
        /// <summary>
        /// The lists are stored by reference and not copied, so later changes made through the
        /// caller's list show up here.
        /// </summary>
        private void Init_MenuDefinition(string pFileName, string pTitle, List<string> pIdKeys, List<string> pVisibilityFlags) {
            this.fileName = pFileName;
            this.idKeys = pIdKeys;
            this.title = pTitle;
            this.visibilityFlags = pVisibilityFlags;
        }

        public override bool Equals(Object obj) {
            return base.Equals(obj);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        /// <summary>
        /// For example title "Main", file "m.xml", keys ["a", "b"] and flags ["x"] print "Main :
        /// m.xml(a|b, x)".
        /// </summary>
        public override String ToString() {
            return this.Title + " : " + this.FileName + "(" + this.IdKeysString + ", " + this.VisibilityFlagsString + ")";
        }
    }

    /// <summary>
    /// Wraps one RepositoryNode for a copy or paste operation; the node may be null.
    /// </summary>
    public class PackageClipboardInfo {
        private RepositoryNode node;

        public RepositoryNode Node {
            get { return this.node; }
            set { this.node = value; }
        }

        public PackageClipboardInfo() {
            Init_PackageClipboardInfo(null);
        }
        public PackageClipboardInfo(RepositoryNode pNode) {
            Init_PackageClipboardInfo(pNode);
        }
        private void Init_PackageClipboardInfo(RepositoryNode pNode) {
            this.node = pNode;
        }

        public override bool Equals(Object obj) {
            return base.Equals(obj);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        /// <summary>
        /// A null node prints as an empty string instead of calling ToString on it.
        /// </summary>
        public override String ToString() {
            if (this.node == null)
                return "";
            else
                return this.node.ToString();
        }
    }


    /// <summary>
    /// Records a media file name with its old and new paths; the two-argument constructor sets both
    /// paths to the same value.
    /// </summary>
    public class EditedMediaFile {
        private string oldPath = "";
        private string newPath = "";
        private string fileName = "";

        public string OldPath {
            get { return this.oldPath; }
            set { this.oldPath = value; }
        }
        public string NewPath {
            get { return this.newPath; }
            set { this.newPath = value; }
        }
        public string FileName {
            get { return this.fileName; }
            set { this.fileName = value; }
        }

        public EditedMediaFile() {
            Init_EditedMediaFile("", "", "");
        }
        public EditedMediaFile(string pPath, string pFileName) {
            Init_EditedMediaFile(pPath, pPath, pFileName);
        }
        public EditedMediaFile(string pOldPath, string pNewPath, string pFileName) {
            Init_EditedMediaFile(pOldPath, pNewPath, pFileName);
        }
        /// <summary>
        /// Each argument is read through ToCharArray, so any null path or file name throws
        /// NullReferenceException.
        /// </summary>
        private void Init_EditedMediaFile(string pOldPath, string pNewPath, string pFileName) {
            this.oldPath = new string(pOldPath.ToCharArray());
            this.newPath = new string(pNewPath.ToCharArray());
            this.fileName = new string(pFileName.ToCharArray());
        }

        public override bool Equals(Object obj) {
            return base.Equals(obj);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        public override String ToString() {
            return this.oldPath + ", " + this.newPath + ", " + this.fileName;
        }
    }

    /// <summary>
    /// A named int setting with a list of possible values and a current position in that list; the
    /// position starts at -1 and must be set by InitializeIndexes before ActualValue, NextValue or
    /// PreviousValue index into the list.
    /// </summary>
    public class ScreenVariable {
        public int DefaultValue {
            get { return this.dfaultValue; }
            set { this.dfaultValue = value; }
        }
        public string Name {
            get { return this.name; }
            set { this.name = value; }
        }
        public List<int> PossibleValues {
            get { return this.possibleValues; }
            set { this.possibleValues = value; }
        }
        /// <summary>
        /// Returns 0 when no list has been assigned, instead of reading Count on null.
        /// </summary>
        public int Count {
            get {
                int iTemp = 0;
                if (this.possibleValues != null)
                    iTemp = this.possibleValues.Count;
                return iTemp;
            }
        }
        /// <summary>
        /// Returns -1 without a list; otherwise it reads the current position, and any position of
        /// 0 or less or past the end falls back to the first entry, so with [10, 20, 30] position 2
        /// gives 30 and position -1 gives 10; an empty list throws.
        /// </summary>
        public int ActualValue {
            get {
                if (this.possibleValues == null)
                    return -1;
                if (this.actualIndex > 0 && this.actualIndex < this.possibleValues.Count)
                    return this.possibleValues[this.actualIndex];
                else
                    return this.possibleValues[0];
            }
        }
        public int OldValue {
            get { return this.oldValue; }
        }
        /// <summary>
        /// Reports the value after the current one, wrapping to the start, without moving the
        /// position; it also stores the current value in OldValue, so with [10, 20, 30] at position
        /// 2 it returns 10 and OldValue becomes 30. SetNext does the actual move.
        /// </summary>
        public int NextValue {
            get {
                int iReturn = 0;
                if (this.possibleValues != null) {
                    // Indexes directly with the current position, so it throws if
                    // InitializeIndexes has not run yet (position -1) or the list is empty.
                    this.oldValue = this.possibleValues[this.actualIndex];
                    if (this.actualIndex + 1 >= this.possibleValues.Count)
                        iReturn = this.possibleValues[0];
                    else
                        iReturn = this.possibleValues[this.actualIndex + 1];
                }
                return iReturn;
            }
        }
        /// <summary>
        /// Reports the value before the current one, wrapping to the last entry, and stores the
        /// current value in OldValue; with [10, 20, 30] at position 0 it returns 30.
        /// </summary>
        public int PreviousValue {
            get {
                int iReturn = 0;
                if (this.possibleValues != null) {
                    this.oldValue = this.possibleValues[this.actualIndex];
                    if (this.actualIndex - 1 < 0)
                        iReturn = this.possibleValues[this.possibleValues.Count - 1];
                    else
                        iReturn = this.possibleValues[this.actualIndex - 1];
                }
                return iReturn;
            }
        }

        /// <summary>
        /// -1 marks a setting with no default.
        /// </summary>
        private int dfaultValue = -1;
        private string name = "";
        private List<int> possibleValues = null;
        /// <summary>
        /// -1 until InitializeIndexes runs; SetNext and SetPrevious then keep it inside the list.
        /// </summary>
        private int actualIndex = -1;
        /// <summary>
        /// Stays -1 until NextValue or PreviousValue is read.
        /// </summary>
        private int oldValue = -1;

        public ScreenVariable() {
            this.Init(-1, null, "");
        }
        /// <summary>
        /// Builds a one-entry list holding the default, so ActualValue returns that default once
        /// the index is set.
        /// </summary>
        public ScreenVariable(int pDefaultValue) {
            this.Init(pDefaultValue, new List<int> { pDefaultValue }, "");
        }
        public ScreenVariable(string pName) {
            this.Init(-1, null, pName);
        }
        public ScreenVariable(List<int> pPossibleValues, string pName) {
            this.Init(-1, pPossibleValues, pName);
        }
        public ScreenVariable(int pDefaultValue, List<int> pPossibleValues, string pName) {
            this.Init(pDefaultValue, pPossibleValues, pName);
        }
        /// <summary>
        /// Stores the list by reference and leaves the position and OldValue untouched.
        /// </summary>
        private void Init(int pDefaultValue, List<int> pPossibleValues, string pName) {
            this.dfaultValue = pDefaultValue;
            this.possibleValues = pPossibleValues;
            this.name = pName;
        }
        /// <summary>
        /// The copy receives the same PossibleValues list object as the source, so Add or Sort on
        /// one changes the other; position and OldValue are not copied and start at -1. A null
        /// source gives an empty setting.
        /// </summary>
        public ScreenVariable(ScreenVariable pCopy) {
            if (pCopy != null)
                this.Init(pCopy.DefaultValue, pCopy.PossibleValues, pCopy.Name);
            else
                this.Init(-1, null, "");
        }

        /// <summary>
        /// Creates the list on first use and ignores values already present, so calling Add(5)
        /// twice keeps a single 5.
        /// </summary>
        public void Add(int pInt) {
            if (this.possibleValues == null)
                this.possibleValues = new List<int>();
            if (!this.possibleValues.Contains(pInt))
                this.possibleValues.Add(pInt);
        }
        /// <summary>
        /// A null list is ignored, and each item goes through Add, so duplicates are dropped.
        /// </summary>
        public void AddRange(List<int> pList) {
            if (pList != null)
                foreach (int item in pList)
                    this.Add(item);
        }

        /// <summary>
        /// Sorts ascending but leaves the position where it was, so it can then point at a
        /// different value; calling InitializeIndexes afterwards moves it back to the default.
        /// </summary>
        public void Sort() {
            if (this.possibleValues != null)
                this.possibleValues.Sort();
        }

        /// <summary>
        /// Points the position at the default value; with [10, 20, 30] and default 20 the position
        /// becomes 1, while a default not in the list, or no list at all, gives 0.
        /// </summary>
        public void InitializeIndexes() {
            int iTemp = 0;
            if (this.possibleValues != null) {
                iTemp = this.possibleValues.FindIndex(i => i == this.dfaultValue);
                if (iTemp == -1)
                    iTemp = 0;
            }
            this.actualIndex = iTemp;
        }
        /// <summary>
        /// Moves one step back and wraps from the first entry to the last; on an empty list the
        /// position becomes -1. Without a list nothing changes.
        /// </summary>
        public void SetPrevious() {
            if (this.possibleValues != null) {
                if (this.actualIndex - 1 < 0)
                    this.actualIndex = this.possibleValues.Count - 1;
                else
                    this.actualIndex--;
            }
        }
        /// <summary>
        /// Moves one step forward and wraps from the last entry back to 0. Without a list nothing
        /// changes.
        /// </summary>
        public void SetNext() {
            if (this.possibleValues != null) {
                if (this.actualIndex + 1 >= this.possibleValues.Count)
                    this.actualIndex = 0;
                else
                    this.actualIndex++;
            }
        }

        public override bool Equals(Object obj) {
            return base.Equals(obj);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        /// <summary>
        /// For example default 20, values [10, 20, 30] and name "n" print "20, 10, 20, 30, n".
        /// </summary>
        public override String ToString() {
            return this.dfaultValue.ToString() + ", " + this.ListToString(this.possibleValues) + ", " + this.name;
        }

        private String ListToString(List<int> list) {
            string sTemp = "";
            if (list != null)
                foreach (int item in list) {
                    if (sTemp != "")
                        sTemp += ", ";
                    sTemp += item.ToString();
                }
            return sTemp;
        }
    }

    /// <summary>
    /// A list of ScreenVariable that adds lookups by variable name; its members marked new hide the
    /// List ones only when called through a ScreenVariables reference, and they only forward to the
    /// base list.
    /// </summary>
    public class ScreenVariables : List<ScreenVariable> {
        public ScreenVariables() {
            this.Clear();
        }
        /// <summary>
        /// Builds a copy with a new ScreenVariable for each entry, yet each copy still shares its
        /// PossibleValues list with the source entry; a null source gives an empty list, and a null
        /// entry becomes a blank variable.
        /// </summary>
        public ScreenVariables(ScreenVariables pCopy) {
            this.Clear();
            if(pCopy != null)
                for (int i = 0; i < pCopy.Count; i++)
                    base.Add(new ScreenVariable(pCopy[i]));
        }

        public new void Add(ScreenVariable item) {
            base.Add(item);
        }
        public new void AddRange(IEnumerable<ScreenVariable> collection) {
            base.AddRange(collection);
        }
        public new void Clear() {
            base.Clear();
        }
        public new bool Contains(ScreenVariable item) {
            return base.Contains(item);
        }
        public new int Count {
            get { return base.Count; }
        }
        public new List<ScreenVariable>.Enumerator GetEnumerator() {
            return base.GetEnumerator();
        }
        /// <summary>
        /// Hides rather than overrides GetHashCode, so code holding the object as List or object
        /// still calls the base version.
        /// </summary>
        new public int GetHashCode() {
            return base.GetHashCode();
        }
        public new bool Remove(ScreenVariable item) {
            return base.Remove(item);
        }

        /// <summary>
        /// Matches names with ==, which is exact and case-sensitive; returns the first match, or
        /// null when none exists.
        /// </summary>
        public ScreenVariable Find(string variableName) {
            return base.Find(delegate(ScreenVariable tmp) { return tmp.Name == variableName; });
        }
        public List<ScreenVariable> FindAll(string variableName) {
            return base.FindAll(delegate(ScreenVariable tmp) { return tmp.Name == variableName; });
        }
        /// <summary>
        /// Returns -1 when no entry has the name.
        /// </summary>
        public int FindIndex(string variableName) {
            return base.FindIndex(delegate(ScreenVariable tmp) { return tmp.Name == variableName; });
        }
        public ScreenVariable FindLast(string variableName) {
            return base.FindLast(delegate(ScreenVariable tmp) { return tmp.Name == variableName; });
        }
        public int FindLastIndex(string variableName) {
            return base.FindLastIndex(delegate(ScreenVariable tmp) { return tmp.Name == variableName; });
        }
        /// <summary>
        /// Removes every entry with that name and returns how many went, unlike the Remove overload
        /// that takes an item and removes only its first occurrence.
        /// </summary>
        public int Remove(string variableName) {
            return base.RemoveAll(delegate(ScreenVariable tmp) { return tmp.Name == variableName; });
        }
    }

    /// <summary>
    /// Holds the outcome of one test: a status, a title and an optional list of detail lines. The
    /// status starts as NotRun.
    /// </summary>
    public class TestResult {
        private TestResultStatus status = TestResultStatus.NotRun;
        private string sValue = "";
        private List<string> lValue;

        public TestResultStatus Status {
            get { return this.status; }
            set { this.status = value; }
        }
        public string Title {
            get { return this.sValue; }
            set { this.sValue = value; }
        }
        /// <summary>
        /// May be null until a detail is added; when the list comes from a constructor it is the
        /// caller's own list.
        /// </summary>
        public List<string> Details {
            get { return this.lValue; }
            set { this.lValue = value; }
        }
        /// <summary>
        /// Returns 0 when there is no details list.
        /// </summary>
        public int Count {
            get {
                int iTemp = 0;
                if (this.lValue != null)
                    iTemp = this.lValue.Count;
                return iTemp;
            }
        }


        public TestResult() {
            Init_TestResult(TestResultStatus.NotRun, null, "");
        }
        public TestResult(string pString) {
            Init_TestResult(TestResultStatus.NotRun, null, pString);
        }
        public TestResult(List<string> pList, string pString) {
            Init_TestResult(TestResultStatus.NotRun, pList, pString);
        }
        public TestResult(TestResultStatus pStatus, List<string> pList, string pString) {
            Init_TestResult(pStatus, pList, pString);
        }
        private void Init_TestResult(TestResultStatus pStatus, List<string> pList, string pString) {
            this.status = pStatus;
            this.lValue = pList;
            this.sValue = pString;
        }

        /// <summary>
        /// Ignores a null detail and creates the list on first use.
        /// </summary>
        public void AddDetail(string pDetail) {
            if (pDetail != null) {
                if (this.lValue == null)
                    this.lValue = new List<string>();
                this.lValue.Add(pDetail);
            }
        }
        /// <summary>
        /// A null list is ignored; AddRange copies the items into this result's list, so later
        /// changes to pDetails do not show here.
        /// </summary>
        public void AddDetails(List<string> pDetails) {
            if (pDetails != null) {
                if (this.lValue == null)
                    this.lValue = new List<string>();
                this.lValue.AddRange(pDetails);
            }
        }
        /// <summary>
        /// Sorts the detail lines with the default string comparer; without a list it does nothing.
        /// </summary>
        public void Sort() {
            if (this.lValue != null)
                this.lValue.Sort();
        }

        public override bool Equals(Object obj) {
            return base.Equals(obj);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        /// <summary>
        /// The header always ends in a line break, even with no details; for example title "T" with
        /// details ["a", "b"] prints "T (NotRun): ", then "a" and "b" on their own lines.
        /// </summary>
        public override String ToString() {
            return this.sValue + " (" + this.status.ToString() + "): " + Environment.NewLine + ListToString(this.lValue);
        }

        /// <summary>
        /// Joins lines with Environment.NewLine, adding the break only once the text is non-empty,
        /// so leading empty lines add nothing.
        /// </summary>
        private String ListToString(List<string> list) {
            string sTemp = "";
            if (list != null)
                foreach (string item in list) {
                    if (sTemp != "")
                        sTemp += Environment.NewLine;
                    sTemp += item;
                }
            return sTemp;
        }
    }

    /// <summary>
    /// Describes one problem found with a database element: its content type, status, code, name,
    /// details, the action chosen to resolve it and the text of that action's result.
    /// </summary>
    public class DatabaseIssue {
        private DatabaseElementStatus status = DatabaseElementStatus.Available;
        /// <summary>
        /// The parameterless constructor replaces this with PackageContentType.None.
        /// </summary>
        private PackageContentType type = PackageContentType.ProductSettings;
        private string name = "";
        private string elementCode = "";
        private string detailCode = "";
        private string details = "";
        /// <summary>
        /// No constructor sets this, so it stays "" until the ActionResult setter is used.
        /// </summary>
        private string actionResult = "";
        private DatabaseElementSolution action = DatabaseElementSolution.DoNothing;

        public DatabaseElementStatus Status {
            get { return this.status; }
            set { this.status = value; }
        }
        public PackageContentType Type {
            get { return this.type; }
            set { this.type = value; }
        }
        /// <summary>
        /// Maps four content types to localized labels through LocalizationManager.GetString; every
        /// other type, None included, gives "".
        /// </summary>
        public string TypeString {
            get {
                string sTemp = "";
                switch (this.type) {
                    case PackageContentType.CategorySettings:
                        sTemp = LocalizationManager.GetString("Category");
                        break;
                    case PackageContentType.Planograms:
                        sTemp = LocalizationManager.GetString("Planogram");
                        break;
                    case PackageContentType.ProductSettings:
                        sTemp = LocalizationManager.GetString("Product");
                        break;
                    case PackageContentType.PromotionSettings:
                        sTemp = LocalizationManager.GetString("Promotion");
                        break;
                }
                return sTemp;
            }
        }
        public string Name {
            get { return this.name; }
            set { this.name = value; }
        }
        public string ElementCode {
            get { return this.elementCode; }
            set { this.elementCode = value; }
        }
        public string DetailCode {
            get { return this.detailCode; }
            set { this.detailCode = value; }
        }
        public string Details {
            get { return this.details; }
            set { this.details = value; }
        }
        public DatabaseElementSolution Action {
            get { return this.action; }
            set { this.action = value; }
        }
        public string ActionResult {
            get { return this.actionResult; }
            set { this.actionResult = value; }
        }

        public DatabaseIssue() {
            Init_DatabaseIssue(PackageContentType.None, DatabaseElementStatus.Available, "", "", "", "", DatabaseElementSolution.DoNothing);
        }
        /// <summary>
        /// This overload leaves DetailCode empty.
        /// </summary>
        public DatabaseIssue(PackageContentType pType, DatabaseElementStatus pStatus, string pElementCode, string pName, string pDetails, DatabaseElementSolution pAction) {
            Init_DatabaseIssue(pType, pStatus, pElementCode, pName, "", pDetails, pAction);
        }
        public DatabaseIssue(PackageContentType pType, DatabaseElementStatus pStatus, string pElementCode, string pName, string pDetailCode, string pDetails, DatabaseElementSolution pAction) {
            Init_DatabaseIssue(pType, pStatus, pElementCode, pName, pDetailCode, pDetails, pAction);
        }
        private void Init_DatabaseIssue(PackageContentType pType, DatabaseElementStatus pStatus, string pElementCode, string pName, string pDetailCode, string pDetails, DatabaseElementSolution pAction) {
            this.status = pStatus;
            this.type = pType;
            this.elementCode = pElementCode;
            this.name = pName;
            this.detailCode = pDetailCode;
            this.details = pDetails;
            this.action = pAction;
        }

        public override bool Equals(Object obj) {
            return base.Equals(obj);
        }
        public override int GetHashCode() {
            return base.GetHashCode();
        }
        /// <summary>
        /// Each optional part is appended only when set: details only when not empty, the action
        /// only when it is not DoNothing, and the result only when not empty. For example code
        /// "A1", name "Item", status Available, no details and DoNothing print "[" + TypeString +
        /// "] A1: Item (Available)". DetailCode is never printed.
        /// </summary>
        public override String ToString() {
            return "[" + this.TypeString + "] " + 
                this.elementCode + ": " + this.name + 
                " (" + this.status.ToString() + ")" + 
                (this.details != "" ? " " + this.details : "") + 
                (this.action != DatabaseElementSolution.DoNothing ? " -> " + this.action.ToString() : "") + 
                (this.actionResult != "" ? " = " + this.actionResult : "");
        }

        private String ListToString(List<string> list) {
            string sTemp = "";
            if (list != null)
                foreach (string item in list) {
                    if (sTemp != "")
                        sTemp += Environment.NewLine;
                    sTemp += item;
                }
            return sTemp;
        }
    }
}
