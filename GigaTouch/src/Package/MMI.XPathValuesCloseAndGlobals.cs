/*
 * Evaluates a small expression language against the loaded package data, closes the package, and
 * reads or writes global variables. SolveXPath_Int and SolveXPath_Bool split an expression on
 * operators and recurse into each part. They resolve "Name[index]" array references after "::"
 * through GetGlobalArrayValue, and they resolve slash paths through reflection over the package's
 * collections. Integer resolution also records referenced key ids in the shared keysUsedByBrand
 * list. CleanChangedMedia and Close both set the shared status field, and Close releases fonts and
 * thumbnails before it closes the XML documents and state machines. The instance Globals getters
 * forward to globalXml, while the two static Force methods open Global.xml on disk with their own
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using XmlConversion = GigaTouch.XmlConversion;
using Infragistics.Shared;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinGrid;

namespace GigaTouch.Package
{
    //Classe inerente al MMI
    public partial class MMI
    {
        //Controlla se la expression conteiene un XPath
        private bool IsXPath(string pExpression)
        {
            // Returns true when the text has an attribute marker '@' or an array marker '::'; a
            // path with only slashes, such as "/Body/Globals", returns false because a bare '/' is
            // not tested.
            return pExpression.Contains("@") || pExpression.Contains("::");
        }
        #region XPath convert functions
        //code solving function
        private int SolveXPath_Int(string pExpression)
        {
            // Resolves an expression to an int by recursion. Operators are tried in the order '+',
            // '-', '*', then '::' array access, then '/' path lookup, and the first one present
            // splits the whole text, so '+' binds loosest and '*' tightest. For example, "2*3+4"
            // splits on '+' into "2*3" (6) and "4", giving 10 when each digit string passes
            // IsNumeric. -1 marks an operand that could not be resolved, and text that matches
            // none of the forms returns 0.
            int retValue = 0;
            int resValue = 0;
            // Keeps the untouched input. The '/' branch overwrites it only when a lookup succeeds,
            // so after a failed lookup the path text is still here, fails to parse and yields -1.
            string retValueStr = pExpression;
            if (!GigaTouchGlobal.IsNumeric(pExpression))
            {
                if (pExpression.Contains("+"))
                {
                    //somma
                    string[] valori = pExpression.Split('+');
                    if (valori != null)
                    {
                        foreach (string part in valori)
                        {
                            resValue = SolveXPath_Int(part);
                            // An operand that resolves to -1 is left out of the sum instead of
                            // lowering it.
                            if (resValue != -1)
                            {
                                retValue += (resValue);
                            }
                        }
                    }
                }
                else if (pExpression.Contains("-"))
                {
                    //sottrazione
                    string[] valori = pExpression.Split('-');
                    if (valori != null)
                    {
                        // The first resolved operand seeds the result and later ones are
                        // subtracted left to right, so "10-3-2" gives 10, then 7, then 5. Operands
                        // resolving to -1 are skipped, and when the first one is skipped the next
                        // resolved operand becomes the seed.
                        bool firstValue = true;
                        foreach (string part in valori)
                        {
                            resValue = SolveXPath_Int(part);
                            if (resValue != -1)
                            {
                                retValue = firstValue ? resValue : retValue - resValue;
                                firstValue = false;
                            }
                        }
                    }
                }
                else if (pExpression.Contains("*"))
                {
                    //moltiplicazione
                    string[] valori = pExpression.Split('*');
                    if (valori != null)
                    {
                        // Uses the same seeding as subtraction, so an operand resolving to -1 is
                        // dropped rather than negating the product: 4 times a path whose lookup
                        // fails gives 4.
                        bool firstValue = true;
                        foreach (string part in valori)
                        {
                            resValue = SolveXPath_Int(part);
                            if (resValue != -1)
                            {
                                retValue = firstValue ? resValue : retValue * resValue;
                                firstValue = false;
                            }
                        }
                    }
                }
                else if (pExpression.Contains("::"))
                {
                    string rootElement = "";
                    int valBool = -1;
                    int start = 0;
                    int end = 0;
                    // Array form "<prefix>::Name[index]": the name is the text between "::" and
                    // the next '[', and the index is what remains once every leading '[' and
                    // trailing ']' is trimmed. Any prefix before "::" is ignored.
                    // "Global::Levels[3]" reads element 3 of Levels through GetGlobalArrayValue.
                    start = pExpression.IndexOf("::");
                    end = pExpression.IndexOf('[', start + 1);
                    if ((start != end) && (start >= 0) && (end > 0))
                    {
                        rootElement = pExpression.Substring(start + 2, end - start - 2);
                        pExpression = pExpression.Substring(end);
                        pExpression = pExpression.TrimStart('[').TrimEnd(']');
                        // An index that is not a literal is solved again, so it may be arithmetic
                        // or another array reference. Because TrimEnd strips every trailing ']',
                        // "::A[::B[2]]" passes "::B[2" inward, which still resolves B[2]. A
                        // negative index, including -1 from a failed lookup, skips the read and
                        // leaves 0.
                        if (!Int32.TryParse(pExpression, out valBool))
                        {
                            valBool = SolveXPath_Int(pExpression);
                        }
                        if (valBool > -1)
                        {
                            retValue = GetGlobalArrayValue(rootElement, valBool);
                        }
                    }
                }
                else if (pExpression.Contains("/"))
                {
                    // Path form "/Body/Root/Element[@Key='value']/@Property" is cut apart left to
                    // right, each step consuming the text up to its delimiter. For
                    // "/Body/Globals/Global[@Name='X']/@Value" the pieces end up as root
                    // "Globals", element "Global", index attribute "Name", index value "X" and
                    // attribute to read "Value".
                    string xpathRoot = "";
                    string xpathElement = "";
                    string attributeForIndex = "";
                    string valueForIndex = "";
                    string attributeToRead = "";
                    int start = 0;
                    int end = 0;
                    bool skipBody = false;
                    //salto l'elemento "Body"
                    do
                    {
                        // Takes the segment between the first two slashes as the root. A "Body"
                        // segment is consumed and the loop takes the next one, so leading Body
                        // segments are all skipped. Without a second slash the root stays empty
                        // and the lookup below is skipped.
                        xpathRoot = "";
                        start = pExpression.IndexOf('/');
                        end = pExpression.IndexOf('/', start + 1);
                        if ((start != end) && (start >= 0) && (end > 0))
                        {
                            xpathRoot = pExpression.Substring(start + 1, end - start - 1);
                            pExpression = pExpression.Substring(end);
                        }
                        if (xpathRoot == "Body")
                        {
                            skipBody = true;
                        }
                        else
                        {
                            skipBody = false;
                        }
                    } while (skipBody);
                    //ottengo l'elemento della catena
                    start = pExpression.IndexOf('/');
                    // The element name is not used by the lookup, which depends only on the root;
                    // it matters only for the Key tracking at the end.
                    end = pExpression.IndexOf('[', start + 1);
                    if ((start != end) && (start >= 0) && (end > 0))
                    {
                        xpathElement = pExpression.Substring(start + 1, end - start - 1);
                        pExpression = pExpression.Substring(end);
                    }
                    //ottengo l'attributo per l'index
                    start = pExpression.IndexOf('[');
                    // The index attribute is the text between '[' and '=', with every '@' removed
                    // so it can be used as a property name.
                    end = pExpression.IndexOf('=', start + 1);
                    if ((start != end) && (start >= 0) && (end > 0))
                    {
                        attributeForIndex = pExpression.Substring(start + 1, end - start - 1).Replace("@", "");
                        pExpression = pExpression.Substring(end);
                    }
                    //Ottengo il valore per l'index
                    start = pExpression.IndexOf('=');
                    end = pExpression.IndexOf(']', start + 1);
                    if ((start != end) && (start >= 0) && (end > 0))
                    {
                        // Every single quote is removed, so the index value is compared as bare
                        // text against each item's property ToString.
                        valueForIndex = pExpression.Substring(start + 1, end - start - 1).Replace("'", "");
                        pExpression = pExpression.Substring(end);
                    }
                    //Ora contiene l'attribut da leggere
                    start = pExpression.IndexOf('@');
                    // The remaining text begins with ']', so a found '@' is never at index 0;
                    // everything after it becomes the property name to read.
                    if (start > 0)
                    {
                        attributeToRead = pExpression.Substring(start + 1).Replace("@", "");
                    }
                    //estrazione
                    if ((xpathRoot != "") && (xpathElement != "") && (attributeForIndex != "") && (valueForIndex != "") && (attributeToRead != ""))
                    {
                        // The lookup runs only when all five pieces were found. Each root selects
                        // one package collection, and the first item whose index property, turned
                        // into a string, equals the index value is taken; its property to read is
                        // then returned as a string. A misspelled property makes GetProperty
                        // return null, and that or a null property value throws, which is logged
                        // here and leaves the input text in retValueStr.
                        try
                        {
                            // Root matching ignores letter case, but GetProperty matches property
                            // names with the exact case written in the expression.
                            switch (xpathRoot.ToUpper())
                            {
                                case "GLOBALS":
                                    XmlConversion.XmlGlobal_Global tmpGlobal = null;
                                    tmpGlobal = Globals.Globals.Find(delegate(XmlConversion.XmlGlobal_Global g) { return g.GetType().GetProperty(attributeForIndex).GetValue(g, null).ToString() == valueForIndex; });
                                    if (tmpGlobal != null)
                                    {
                                        retValueStr = tmpGlobal.GetType().GetProperty(attributeToRead).GetValue(tmpGlobal, null).ToString();
                                    }
                                    break;
                                case "PICTURES":
                                    XmlConversion.XmlCommon_Picture tmpPicture = null;
                                    tmpPicture = Pictures.Pictures.Find(delegate(XmlConversion.XmlCommon_Picture g) { return g.GetType().GetProperty(attributeForIndex).GetValue(g, null).ToString() == valueForIndex; });
                                    if (tmpPicture != null)
                                    {
                                        retValueStr = tmpPicture.GetType().GetProperty(attributeToRead).GetValue(tmpPicture, null).ToString();
                                    }
                                    break;
                                case "ANIMATIONS":
                                    XmlConversion.XmlCommon_Animation tmpAnimation = null;
                                    tmpAnimation = Animations.Animations.Find(delegate(XmlConversion.XmlCommon_Animation g) { return g.GetType().GetProperty(attributeForIndex).GetValue(g, null).ToString() == valueForIndex; });
                                    if (tmpAnimation != null)
                                    {
                                        retValueStr = tmpAnimation.GetType().GetProperty(attributeToRead).GetValue(tmpAnimation, null).ToString();
                                    }
                                    break;
                                case "FONTS":
                                    XmlConversion.XmlGlobal_Font tmpFont = null;
                                    tmpFont = Fonts.Fonts.Find(delegate(XmlConversion.XmlGlobal_Font g) { return g.GetType().GetProperty(attributeForIndex).GetValue(g, null).ToString() == valueForIndex; });
                                    if (tmpFont != null)
                                    {
                                        retValueStr = tmpFont.GetType().GetProperty(attributeToRead).GetValue(tmpFont, null).ToString();
                                    }
                                    break;
                                case "LANGUAGES":
                                    XmlConversion.XmlCommon_Language tmpLanguage = null;
                                    // Languages come from GigaTouchGlobal.CurrentPackage rather
                                    // than from a collection of this instance.
                                    tmpLanguage= GigaTouchGlobal.CurrentPackage.Languages.Languages.Find(delegate(XmlConversion.XmlCommon_Language g) { return g.GetType().GetProperty(attributeForIndex).GetValue(g, null).ToString() == valueForIndex; });
                                    if (tmpLanguage != null)
                                    {
                                        retValueStr = tmpLanguage.GetType().GetProperty(attributeToRead).GetValue(tmpLanguage, null).ToString();
                                    }
                                    break;
                                case "KEYSELECTIONLIST":
                                    XmlConversion.XmlKeySelectionList_Key tmpKey = null;
                                    tmpKey = KeySelectionList.Keys.Find(delegate(XmlConversion.XmlKeySelectionList_Key g) { return g.GetType().GetProperty(attributeForIndex).GetValue(g, null).ToString() == valueForIndex; });
                                    if (tmpKey != null)
                                    {
                                        retValueStr = tmpKey.GetType().GetProperty(attributeToRead).GetValue(tmpKey, null).ToString();
                                    }
                                    break;
                                case "SELECTIONS":
                                    XmlConversion.XmlSelections_Selection tmpSelection = null;
                                    tmpSelection = Selections.Selections.Find(delegate(XmlConversion.XmlSelections_Selection g) { return g.GetType().GetProperty(attributeForIndex).GetValue(g, null).ToString() == valueForIndex; });
                                    if (tmpSelection != null)
                                    {
                                        retValueStr = tmpSelection.GetType().GetProperty(attributeToRead).GetValue(tmpSelection, null).ToString();
                                    }
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            GigaTouchGlobal.WriteException(ex);
                        }
                    }
                    // A null or empty result keeps retValue at 0; any other text that is not an
                    // integer, including the unchanged path after a failed lookup, becomes -1.
                    if ((retValueStr != null) && (retValueStr != ""))
                    {
                        if (!Int32.TryParse(retValueStr, out retValue))
                        {
                            retValue = -1;
                        }
                    }
                    // Records every Key referenced by Id in keysUsedByBrand, which is created on
                    // first use and kept free of duplicates through IsIntoList. This runs whether
                    // or not the lookup succeeded and for any root. Its Int32.Parse is outside the
                    // try, so an Id that is not an integer throws to the caller.
                    if ((xpathElement == "Key") && (attributeForIndex == "Id"))
                    {
                        if (keysUsedByBrand == null)
                        {
                            keysUsedByBrand = new List<int>();
                        }
                        if (!GigaTouchGlobal.IsIntoList(Int32.Parse(valueForIndex), keysUsedByBrand))
                        {
                            keysUsedByBrand.Add(Int32.Parse(valueForIndex));
                        }
                    }
                }
            }
            else
            {
                // Text that IsNumeric accepts goes straight to Int32.Parse, which throws if it is
                // not a valid Int32.
                retValue = Int32.Parse(pExpression);
            }
            return retValue;
        }
        //Scompone l'espressione nell'algebra di boole
        private bool SolveXPath_Bool(string pExpression)
        {
            // Resolves a boolean expression by recursion. '&' is tested before '|', so '|' binds
            // tighter: "a|b&c" splits into "a|b" and "c" and means (a or b) and c. Array
            // references count as true for any value other than 0. Path lookups count as true only
            // for the spellings mapped below or text Boolean.TryParse accepts, and anything
            // unresolved counts as false.
            int valBool = -1;
            // Holds the original input and is replaced only by an '&'/'|' result or a successful
            // path lookup. Otherwise the original text itself is mapped at the end, so a failed
            // path lookup gives false.
            string retValue = pExpression;
            string[] vett;
            bool valOrAND = false;
            bool notPresent = false;
            bool invertResult = false;
            int i1 = 0;
            char[] chArray = null;
            if (!GigaTouchGlobal.IsBoolean(pExpression))
            {
                // "not[...]" negates its bracketed operand. The prefix is removed and the ']' that
                // closes it is found by counting nested brackets. When the bracket ends the
                // expression, it is removed and the result is inverted at the very end. When an
                // '&' or '|' operand follows, the operand is solved and negated at once and its
                // value takes its place, so "not[a]&b" is evaluated as (not a) and b.
                if (pExpression.StartsWith("not["))
                {
                    invertResult = true;
                    pExpression = pExpression.Substring(4);
                    chArray = pExpression.ToCharArray();
                    for (int i = 0; i < chArray.Length; i++)
                    {
                        if (chArray[i] == '[')
                        {
                            i1++;
                        }
                        else if (pExpression.ToCharArray()[i] == ']')
                        {
                            if (i1 == 0)
                            {
                                if (pExpression.IndexOfAny(new char[] { '&', '|' }, i) > -1)
                                {
                                    invertResult = false;
                                    pExpression = (!SolveXPath_Bool(pExpression.Substring(0, i))).ToString() + pExpression.Substring(i + 1);
                                }
                                else
                                {
                                    pExpression = pExpression.Substring(0, i) + (i < pExpression.Length ? pExpression.Substring(i + 1) : "");
                                }
                                break;
                            }
                            else
                            {
                                i1--;
                            }
                        }
                    }
                }
                // valOrAND starts true and every operand is ANDed in. Every operand is solved,
                // even after the result is already false. The combined result passes through
                // retValue as "True" or "False" text and is mapped back to a bool below.
                if (pExpression.Contains("&"))
                {
                    vett = pExpression.Split('&');
                    if (vett != null)
                    {
                        valOrAND = true;
                        foreach (string tmp in vett)
                        {
                            notPresent = SolveXPath_Bool(tmp);
                            valOrAND &= notPresent;
                        }
                        retValue = valOrAND.ToString();
                    }
                }
                else if (pExpression.Contains("|"))
                {
                    vett = pExpression.Split('|');
                    if (vett != null)
                    {
                        // valOrAND is still false here, so it is a neutral start for OR; as with
                        // '&', every operand is solved.
                        foreach (string tmp in vett)
                        {
                            notPresent = SolveXPath_Bool(tmp);
                            valOrAND |= notPresent;
                        }
                        retValue = valOrAND.ToString();
                    }
                }
                else if (pExpression.Contains("::"))
                {
                    //Elemento
                    string arrayName = "";
                    int valInt = -1;
                    int start = 0;
                    int end = 0;
                    // Uses the same array syntax as SolveXPath_Int, but keeps the element in
                    // valBool so the end of the method treats any value other than 0 as true. A
                    // stored -1, or an index that resolves below 0, leaves valBool at -1, and the
                    // original text then gives false.
                    start = pExpression.IndexOf("::");
                    end = pExpression.IndexOf('[', start + 1);
                    if ((start != end) && (start >= 0) && (end > 0))
                    {
                        arrayName = pExpression.Substring(start + 2, end - start - 2);
                        pExpression = pExpression.Substring(end);
                        pExpression = pExpression.TrimStart('[').TrimEnd(']');
                        if (!Int32.TryParse(pExpression, out valInt))
                        {
                            valInt = SolveXPath_Int(pExpression);
                        }
                        if (valInt > -1)
                        {
                            valBool = GetGlobalArrayValue(arrayName, valInt);
                        }
                    }
                }
                else if (pExpression.Contains("/"))
                {
                    // Uses the same path parsing and lookup as SolveXPath_Int, except that the
                    // property text is kept as a string in retValue and no Key ids are recorded.
                    string xpathRoot = "";
                    string xpathElement = "";
                    string attributeForIndex = "";
                    string valueForIndex = "";
                    string attributeToRead = "";
                    bool skipBody = false;
                    int start = 0;
                    int end = 0;
                    //salto l'elemento "Body"
                    do
                    {
                        xpathRoot = "";
                        start = pExpression.IndexOf('/');
                        end = pExpression.IndexOf('/', start + 1);
                        if ((start != end) && (start >= 0) && (end > 0))
                        {
                            xpathRoot = pExpression.Substring(start + 1, end - start - 1);
                            pExpression = pExpression.Substring(end);
                        }
                        if (xpathRoot == "Body")
                        {
                            skipBody = true;
                        }
                        else
                        {
                            skipBody = false;
                        }
                    } while (skipBody);
                    //ottengo l'elemento della catena
                    start = pExpression.IndexOf('/');
                    end = pExpression.IndexOf('[', start + 1);
                    if ((start != end) && (start >= 0) && (end > 0))
                    {
                        xpathElement = pExpression.Substring(start + 1, end - start - 1);
                        pExpression = pExpression.Substring(end);
                    }
                    //ottengo l'attributo per l'index
                    start = pExpression.IndexOf('[');
                    end = pExpression.IndexOf('=', start + 1);
                    if ((start != end) && (start >= 0) && (end > 0))
                    {
                        attributeForIndex = pExpression.Substring(start + 1, end - start - 1).Replace("@", "");
                        pExpression = pExpression.Substring(end);
                    }
                    //Ottengo il valore per l'index
                    start = pExpression.IndexOf('=');
                    end = pExpression.IndexOf(']', start + 1);
                    if ((start != end) && (start >= 0) && (end > 0))
                    {
                        valueForIndex = pExpression.Substring(start + 1, end - start - 1).Replace("'", "");
                        pExpression = pExpression.Substring(end);
                    }
                    //Ora contiene l'attribut da leggere
                    start = pExpression.IndexOf('@');
                    if (start > 0)
                    {
                        attributeToRead = pExpression.Substring(start + 1).Replace("@", "");
                    }
                    //estrazione
                    if ((xpathRoot != "") && (xpathElement != "") && (attributeForIndex != "") && (valueForIndex != "") && (attributeToRead != ""))
                    {
                        try
                        {
                            // A failed lookup or a logged exception leaves retValue holding the
                            // input text, which yields false below.
                            switch (xpathRoot.ToUpper())
                            {
                                case "GLOBALS":
                                    XmlConversion.XmlGlobal_Global tmpGlobal = null;
                                    tmpGlobal = Globals.Globals.Find(delegate(XmlConversion.XmlGlobal_Global g) { return g.GetType().GetProperty(attributeForIndex).GetValue(g, null).ToString() == valueForIndex; });
                                    if (tmpGlobal != null)
                                    {
                                        retValue = tmpGlobal.GetType().GetProperty(attributeToRead).GetValue(tmpGlobal, null).ToString();
                                    }
                                    break;
                                case "PICTURES":
                                    XmlConversion.XmlCommon_Picture tmpPicture = null;
                                    tmpPicture = Pictures.Pictures.Find(delegate(XmlConversion.XmlCommon_Picture g) { return g.GetType().GetProperty(attributeForIndex).GetValue(g, null).ToString() == valueForIndex; });
                                    if (tmpPicture != null)
                                    {
                                        retValue = tmpPicture.GetType().GetProperty(attributeToRead).GetValue(tmpPicture, null).ToString();
                                    }
                                    break;
                                case "ANIMATIONS":
                                    XmlConversion.XmlCommon_Animation tmpAnimation = null;
                                    tmpAnimation = Animations.Animations.Find(delegate(XmlConversion.XmlCommon_Animation g) { return g.GetType().GetProperty(attributeForIndex).GetValue(g, null).ToString() == valueForIndex; });
                                    if (tmpAnimation != null)
                                    {
                                        retValue = tmpAnimation.GetType().GetProperty(attributeToRead).GetValue(tmpAnimation, null).ToString();
                                    }
                                    break;
                                case "FONTS":
                                    XmlConversion.XmlGlobal_Font tmpFont = null;
                                    tmpFont = Fonts.Fonts.Find(delegate(XmlConversion.XmlGlobal_Font g) { return g.GetType().GetProperty(attributeForIndex).GetValue(g, null).ToString() == valueForIndex; });
                                    if (tmpFont != null)
                                    {
                                        retValue = tmpFont.GetType().GetProperty(attributeToRead).GetValue(tmpFont, null).ToString();
                                    }
                                    break;
                                case "LANGUAGES":
                                    XmlConversion.XmlCommon_Language tmpLanguage = null;
                                    tmpLanguage = GigaTouchGlobal.CurrentPackage.Languages.Languages.Find(delegate(XmlConversion.XmlCommon_Language g) { return g.GetType().GetProperty(attributeForIndex).GetValue(g, null).ToString() == valueForIndex; });
                                    if (tmpLanguage != null)
                                    {
                                        retValue = tmpLanguage.GetType().GetProperty(attributeToRead).GetValue(tmpLanguage, null).ToString();
                                    }
                                    break;
                                case "KEYSELECTIONLIST":
                                    XmlConversion.XmlKeySelectionList_Key tmpKey = null;
                                    tmpKey = KeySelectionList.Keys.Find(delegate(XmlConversion.XmlKeySelectionList_Key g) { return g.GetType().GetProperty(attributeForIndex).GetValue(g, null).ToString() == valueForIndex; });
                                    if (tmpKey != null)
                                    {
                                        retValue = tmpKey.GetType().GetProperty(attributeToRead).GetValue(tmpKey, null).ToString();
                                    }
                                    break;
                                case "SELECTIONS":
                                    XmlConversion.XmlSelections_Selection tmpSelection = null;
                                    tmpSelection = Selections.Selections.Find(delegate(XmlConversion.XmlSelections_Selection g) { return g.GetType().GetProperty(attributeForIndex).GetValue(g, null).ToString() == valueForIndex; });
                                    if (tmpSelection != null)
                                    {
                                        retValue = tmpSelection.GetType().GetProperty(attributeToRead).GetValue(tmpSelection, null).ToString();
                                    }
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            GigaTouchGlobal.WriteException(ex);
                        }
                    }
                }
                // valBool is set only by the array branch, so array results are decided here;
                // every other form is decided from the retValue text.
                if (valBool != -1)
                {
                    valOrAND = (valBool != 0);
                }
                else
                {
                    if ((retValue != null) && (retValue != ""))
                    {
                        // Maps the accepted spellings and 0/1 to lower-case words. For example, a
                        // property value "1" becomes "true" and yields true, while "2" matches no
                        // case, fails Boolean.TryParse and yields false.
                        switch (retValue)
                        {
                            case "FALSE":
                            case "False":
                            case "false":
                            case "0":
                                retValue = "false";
                                valBool = -1;
                                break;
                            case "TRUE":
                            case "True":
                            case "true":
                            case "1":
                                retValue = "true";
                                valBool = -1;
                                break;
                        }
                        // A failed Boolean.TryParse gives false, so text that is not a boolean
                        // never raises an error.
                        if (!Boolean.TryParse(retValue.ToLower(), out valOrAND))
                        {
                            valOrAND = false;
                        }
                        else if (valBool >= 0)
                        {
                            valOrAND = (valBool != 0);
                        }
                    }
                }
            }
            else
            {
                // Text that IsBoolean accepts counts as true unless it reads FALSE in any letter
                // case.
                valOrAND = (pExpression.ToUpper() != "FALSE");
            }
            // For "not[a&b]" the brackets were removed earlier, a&b is solved as a whole, and only
            // here is it negated, giving not (a and b).
            if (invertResult)
            {
                valOrAND = !valOrAND;
            }
            return valOrAND;
        }
        #endregion


        //Cancella tutti i file nelle cartelle dell'applicazione, esclusa la cartella Settings
        public GigaTouchGlobal.RetCodes CleanChangedMedia()
        {
            // Deletes the files directly inside each immediate subfolder of the unpacked App
            // folder, skipping a subfolder named exactly "Settings". Files in the App folder
            // itself and in deeper subfolders are kept. A missing App folder returns Ok without
            // deleting anything.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            DirectoryInfo di = null;
            FileInfo[] filesID = null;
            DirectoryInfo[] directoryArray = null;
            List<string> file_name_const = null;
            // Marks the shared status as Saving; nothing in this method sets it back.
            status = GigaTouchGlobal.XmlStatus.Saving;
            di = new DirectoryInfo(this.UnpackedPath + "\\" + GigaTouch.GTGlobal.PathManager.App);
            if (di.Exists)
            {
                //cancello i file delle cartelle
                directoryArray = di.GetDirectories();
                if (directoryArray != null)
                {
                    foreach (DirectoryInfo folderInPath in directoryArray)
                    {
                        //non cancellare la cartella settings perche non contiene media
                        if (folderInPath.Name != "Settings")
                        {
                            filesID = folderInPath.GetFiles();
                            if (filesID != null)
                            {
                                // File names are collected first, and each delete rebuilds the
                                // full path from the folder's FullName and the name.
                                file_name_const = new List<string>();
                                for (int i = 0; i < filesID.Length; i++)
                                {
                                    file_name_const.Add(filesID[i].Name);
                                }
                                filesID = null;

                                for (int i = 0; i < file_name_const.Count; i++)
                                {
                                    retCode = SystemUtil.DeleteFile(folderInPath.FullName + "\\" + file_name_const[i]);
                                    // A file that could not be removed is ignored and counts as
                                    // Ok, and any other error stops the deletes in this folder
                                    // only. The outer loop still moves on, and later deletes
                                    // overwrite retCode, so the returned code is that of the last
                                    // delete attempted.
                                    if (retCode == GigaTouchGlobal.RetCodes.UnableToRemoveFileOrFolder)
                                    {
                                        retCode = GigaTouchGlobal.RetCodes.Ok;
                                    }
                                    if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return retCode;
        }
        //Metodo per chiudere il package
        public GigaTouchGlobal.RetCodes Close()
        {
            // Tears the package down in a fixed order: fonts, then thumbnails of pictures,
            // animations and selection triads, then key selections, then XML documents and state
            // machines. Each step after the fonts runs only while retCode is still Ok, so the
            // first failure skips the rest. The key-selection teardown is the exception and runs
            // either way.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            status = GigaTouchGlobal.XmlStatus.Closing;
            try
            {
                //chiudo i font
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Every font family is disposed before the collection itself. The SimpleFonts
                    // folder content is renamed only when mmiFonts was loaded, and only after the
                    // fonts were released.
                    if (this.mmiFonts != null)
                    {
                        for (int i = 0; i < this.mmiFonts.Families.Length; i++)
                        {
                            this.mmiFonts.Families[i].Dispose();
                        }
                        this.mmiFonts.Dispose();
                        this.mmiFonts = null;
                        if (SystemUtil.FolderExists(this.UnpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.SimpleFonts))
                        {
                            retCode = SystemUtil.RenameFolderContent(this.UnpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.SimpleFonts);
                        }
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        retCode = Pictures.DisposeThumbs();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        retCode = Animations.DisposeThumbs();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The null test goes through the SelectionTriadsFromFileSystem property,
                        // while the reset is done on the selectionTriadsFromFileSystem field.
                        if (this.SelectionTriadsFromFileSystem != null)
                        {
                            retCode = this.SelectionTriadsFromFileSystem.DisposeThumbs();
                            this.selectionTriadsFromFileSystem = null;
                        }
                    }
                    if (keySelections != null)
                    {
                        // Empties keySelections from the last item down. The enabled, dispensing
                        // and disabled triad pictures of each selection drop their thumbnails,
                        // then the slot is set to null and removed, until Count reaches 0;
                        // afterwards keySelections itself is set to null.
                        while (keySelections.Count > 0)
                        {
                            if (keySelections.Selections[keySelections.Count - 1].TriadPictures != null)
                            {
                                if (keySelections.Selections[keySelections.Count - 1].TriadPictures.EnabledPicture != null)
                                {
                                    keySelections.Selections[keySelections.Count - 1].TriadPictures.EnabledPicture.DisposeThumb();
                                }
                                if (keySelections.Selections[keySelections.Count - 1].TriadPictures.DispensingPicture != null)
                                {
                                    keySelections.Selections[keySelections.Count - 1].TriadPictures.DispensingPicture.DisposeThumb();
                                }
                                if (keySelections.Selections[keySelections.Count - 1].TriadPictures.DisabledPicture != null)
                                {
                                    keySelections.Selections[keySelections.Count - 1].TriadPictures.DisabledPicture.DisposeThumb();
                                }
                            }
                            keySelections.Selections[keySelections.Count - 1] = null;
                            keySelections.RemoveAt(keySelections.Count - 1);
                        }
                    }
                    keySelections = null;
                }
                // The XML documents are closed one after another, each only if it exists and every
                // earlier close returned Ok.
                if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (globalXml != null))
                {
                    retCode = globalXml.Close();
                }
                if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (messagesTSXml != null))
                {
                    retCode = messagesTSXml.Close();
                }
                if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (messagesVMXml != null))
                {
                    retCode = messagesVMXml.Close();
                }
                if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (selectionsXml != null))
                {
                    retCode = selectionsXml.Close();
                }
                if ((retCode == GigaTouchGlobal.RetCodes.Ok) && (keySelectionListXml != null))
                {
                    retCode = keySelectionListXml.Close();
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (currentStateMachineXml != null)
                    {
                        retCode = currentStateMachineXml.Close();
                    }
                    // The state machine list is closed even if closing currentStateMachineXml
                    // failed, because its loop overwrites retCode; within the list, the first
                    // failing close stops the loop.
                    if (stateMachinesXml != null)
                    {
                        foreach (XmlConversion.XmlStateMachine stateMcachine in stateMachinesXml)
                        {
                            retCode = stateMcachine.Close();
                            if (retCode != GigaTouchGlobal.RetCodes.Ok)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, and the code WriteException returns becomes the result.
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // Only a fully successful close marks the package Closed and clears the opened and
            // loaded flags; after a failure, status stays Closing.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                this.status = GigaTouchGlobal.XmlStatus.Closed;
                this.statusOpened = false;
                this.statusLoaded = false;
            }
            return retCode;
        }
        //metodi xml
        public XmlConversion.XmlStateMachine GetStateMachineByName(string stateMachineName)
        {
            // Returns the first state machine whose FileName equals the given text exactly, or
            // null when none matches or stateMachinesXml is null.
            XmlConversion.XmlStateMachine ret = null;
            if (stateMachinesXml != null)
            {
                ret = stateMachinesXml.Find(delegate(XmlConversion.XmlStateMachine sm) { return sm.FileName == stateMachineName; });
            }
            return ret;
        }
        //Metodi inerenti alle variable di sistema
        public bool HasGlobals(string pVariableName)
        {
            // Each accessor in this group forwards to globalXml. When globalXml is null it returns
            // a fixed default: false here, null for the version and list reads, an empty string
            // for text, and -1 for the Int and Int64 reads.
            bool ret = false;
            if (globalXml != null)
            {
                ret = globalXml.HasGlobals(pVariableName);
            }
            return ret;
        }
        public GigaTouch.GTGlobal.FlexibleVersion GetGlobals_Version(string pVariableName)
        {
            GigaTouch.GTGlobal.FlexibleVersion ret = null;
            if (globalXml != null)
            {
                ret = globalXml.GetGlobals_Version(pVariableName);
            }
            return ret;
        }
        public string GetGlobals_String(string pVariableName)
        {
            string ret = "";
            if (globalXml != null)
            {
                ret = globalXml.GetGlobals_String(pVariableName);
            }
            return ret;
        }
        public int GetGlobals_Int(string pVariableName)
        {
            int ret = -1;
            if (globalXml != null)
            {
                ret = globalXml.GetGlobals_Int(pVariableName);
            }
            return ret;
        }
        public List<int> GetGlobals_ListInt(string pVariableName)
        {
            List<int> ret = null;
            if (globalXml != null)
            {
                ret = globalXml.GetGlobals_ListInt(pVariableName);
            }
            return ret;
        }
        public List<bool> GetGlobals_ListBool(string pVariableName)
        {
            List<bool> ret = null;
            if (globalXml != null)
            {
                ret = globalXml.GetGlobals_ListBool(pVariableName);
            }
            return ret;
        }
        public long GetGlobals_Int64(string pVariableName)
        {
            long ret = -1;
            if (globalXml != null)
            {
                ret = globalXml.GetGlobals_Int64(pVariableName);
            }
            return ret;
        }
        /// <summary>
        /// Reads element pArrayIndex of the array global pArrayName. The same -1 default applies,
        /// so a caller sees the same value for a null globalXml and a stored -1.
        /// </summary>
        public int GetGlobals_Int(string pArrayName, int pArrayIndex)
        {
            int ret = -1;
            if (globalXml != null)
            {
                ret = globalXml.GetGlobals_Int(pArrayName, pArrayIndex);
            }
            return ret;
        }
        /// <summary>
        /// Reads default values straight from Global.xml in pGlobalPath with a separate XmlGlobal
        /// instance. The checks run in order: a missing folder gives FolderDoesNotExist, a missing
        /// file FileDoesNotExist, and null names Fail. Otherwise the result is that of Open, then
        /// Load.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ForceGlobalRead_Globals(string pGlobalPath, List<string> pVariablesNames, out List<string> pVariablesValues)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> missingFiles = null;
            // pVariablesValues stays null on the early failures. It is an empty list when Open or
            // Load fails or when the file has no Globals section.
            pVariablesValues = null;
            if (Directory.Exists(pGlobalPath))
            {
                if (File.Exists(pGlobalPath + "\\" + "Global.xml"))
                {
                    if (pVariablesNames != null)
                    {
                        pVariablesValues = new List<string>();
                        XmlConversion.XmlGlobal x_Global = new XmlConversion.XmlGlobal();
                        retCode = x_Global.Open(pGlobalPath, "Global.xml", out missingFiles);
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            retCode = x_Global.Load(pGlobalPath);
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                if ((x_Global != null) && (x_Global.Body != null) && (x_Global.Body.Globals != null) && (x_Global.Body.Globals.Globals != null))
                                {
                                    // Values line up with pVariablesNames by index and start as
                                    // null, so a name that is not in the file keeps null. With
                                    // names ["A","B"] and only A present with Default "5", the
                                    // result is ["5", null]. A name requested twice gets the value
                                    // at both positions, and when the file holds a name twice the
                                    // later entry wins.
                                    pVariablesValues = new List<string>(pVariablesNames.Count);
                                    for (int j = 0; j < pVariablesNames.Count; j++)
                                    {
                                        pVariablesValues.Add(null);
                                    }
                                    foreach (XmlConversion.XmlGlobal_Global xmlGlobal in x_Global.Body.Globals.Globals)
                                    {
                                        for (int i = 0; i < pVariablesNames.Count; i++)
                                        {
                                            if (xmlGlobal.Name == pVariablesNames[i])
                                            {
                                                pVariablesValues[i] = xmlGlobal.Default;
                                            }
                                        }
                                    }
                                }
                                // Close's return code is ignored, so the method reports the Load
                                // result.
                                x_Global.Close();
                            }
                        }
                    }
                    else
                    {
                        retCode = GigaTouchGlobal.RetCodes.Fail;
                    }
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                }
            }
            else
            {
                retCode = GigaTouchGlobal.RetCodes.FolderDoesNotExist;
            }
            return retCode;
        }
        /// <summary>
        /// Writes default values into Global.xml in pGlobalPath, with the same folder, file and
        /// null-name checks and the same Open then Load sequence as ForceGlobalRead_Globals.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ForceGlobalWrite_Globals(string pGlobalPath, List<string> pVariablesNames, List<string> pVariablesValues)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> missingFiles = null;
            if (Directory.Exists(pGlobalPath))
            {
                if (File.Exists(pGlobalPath + "\\" + "Global.xml"))
                {
                    if (pVariablesNames != null)
                    {
                        XmlConversion.XmlGlobal x_Global = new XmlConversion.XmlGlobal();
                        retCode = x_Global.Open(pGlobalPath, "Global.xml", out missingFiles);
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            retCode = x_Global.Load(pGlobalPath);
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                if ((x_Global != null) && (x_Global.Body != null) && (x_Global.Body.Globals != null) && (x_Global.Body.Globals.Globals != null))
                                {
                                    // pVariablesValues is indexed in parallel with pVariablesNames
                                    // and read only for names found in the file, so it must hold
                                    // an entry at each such index. Every global with a matching
                                    // name gets that value.
                                    foreach (XmlConversion.XmlGlobal_Global xmlGlobal in x_Global.Body.Globals.Globals)
                                    {
                                        for (int i = 0; i < pVariablesNames.Count; i++)
                                        {
                                            if (xmlGlobal.Name == pVariablesNames[i])
                                            {
                                                xmlGlobal.Default = pVariablesValues[i];
                                            }
                                        }
                                    }
                                }
                                // The file is saved in Overwrite mode even when the Globals
                                // section was missing and nothing changed, and the returned code
                                // is Save's. Close then runs whatever Save returned, and its code
                                // is ignored.
                                retCode = x_Global.Save(pGlobalPath, GigaTouchGlobal.SaveMode.Overwrite, true);

                                x_Global.Close();
                            }
                        }
                    }
                    else
                    {
                        retCode = GigaTouchGlobal.RetCodes.Fail;
                    }
                }
                else
                {
                    retCode = GigaTouchGlobal.RetCodes.FileDoesNotExist;
                }
            }
            else
            {
                retCode = GigaTouchGlobal.RetCodes.FolderDoesNotExist;
            }
            return retCode;
        }
    }
}
