/*
 * Resolves and changes the brand and category picture assignments of the MMI model. Each brand
 * type is tied to a global offset (BrandMainOffset, BrandGeneric1Offset, BrandGeneric2Offset,
 * BrandBeansOffset) or, for selections, to entries of the BrandSelectionToPicture list, plus a
 * picture-set minimum that turns absolute picture ids into relative offsets and back. The GetBrand
 * overloads recognise a brand by searching an object's XPath picture formula for those global
 * names, and GetKeyIdFromXPath pulls the numeric Key Id out of a selection formula.
 * UpdateBrandOffset writes a new offset into the shared globals first, then re-solves every
 * branded picture formula that names that global across screens, selection keyboards, parameter
 * keyboards and container types, and finally saves the globals to file. Exceptions are caught and
 * passed to WriteException instead of propagating, except in the two GetKeyIdFromXPath overloads.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using System.Xml.Serialization;


using GigaTouch.XmlConversion;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        // - Building functions
        // Get list of possible brands from GT_MMI
        public List<BrandElement> GetBrands(BrandType pBrandType)
        {
            // Builds the list of pictures that can be chosen for one brand type, one element per
            // picture in that type's set. Each element pairs a relative index i with the full name
            // of absolute picture id i + set minimum; with a minimum of 100 and a length of 3 the
            // list holds (0, name of 100), (1, name of 101) and (2, name of 102). The result is
            // null for None, for an unknown enum value, or when the type's offset global is
            // negative; if GetPictureFullName throws mid-loop, the list built so far is returned
            // after logging.
            List<BrandElement> pBrands = null;

            try
            {
                switch (pBrandType)
                {
                    case BrandType.Main:
                        // Main lists only the third picture set: the loop length is
                        // BrandMainPictureSetLength but ids start at BrandMainPictureSet3Min, even
                        // though GetBrand also recognises the set 1 and set 2 minimums.
                        if (BrandMainOffset >= 0)
                        {
                            pBrands = new List<BrandElement>();
                            for (int i = 0; i < BrandMainPictureSetLength; i++)
                            {
                                pBrands.Add(new BrandElement(i, GetPictureFullName(i + BrandMainPictureSet3Min)));
                            }
                        }
                        break;

                    // Generic1, Generic2 and Beans follow the same pattern, each gated by its own
                    // offset global and using its own length and picture-set minimum.
                    case BrandType.Generic1:
                        if (BrandGeneric1Offset >= 0)
                        {
                            pBrands = new List<BrandElement>();
                            for (int i = 0; i < BrandGeneric1Length; i++)
                            {
                                pBrands.Add(new BrandElement(i, GetPictureFullName(i + BrandGeneric1PictureSetMin)));
                            }
                        }
                        break;

                    case BrandType.Generic2:
                        if (BrandGeneric2Offset >= 0)
                        {
                            pBrands = new List<BrandElement>();
                            for (int i = 0; i < BrandGeneric2Length; i++)
                            {
                                pBrands.Add(new BrandElement(i, GetPictureFullName(i + BrandGeneric2PictureSetMin)));
                            }
                        }
                        break;

                    case BrandType.Beans:
                        if (BrandBeansOffset >= 0)
                        {
                            pBrands = new List<BrandElement>();
                            for (int i = 0; i < BrandBeansLength; i++)
                            {
                                pBrands.Add(new BrandElement(i, GetPictureFullName(i + BrandBeansPictureSetMin)));
                            }
                        }
                        break;

                    // Selection brands are gated by BrandGenericSelOffset, not by the
                    // BrandSelectionToPicture list that UpdateBrandOffset writes for this type.
                    case BrandType.Selection:
                        if (BrandGenericSelOffset >= 0)
                        {
                            pBrands = new List<BrandElement>();
                            for (int i = 0; i < BrandGenericSelLength; i++)
                            {
                                pBrands.Add(new BrandElement(i, GetPictureFullName(i + BrandGenericSelPictureSetMin)));
                            }
                        }
                        break;

                    // None and the default branch both leave the result null, so callers must
                    // treat null as "no choices" rather than expect an empty list.
                    case BrandType.None:
                        pBrands = null;
                        break;


                    default:
                        break;
                } // -- End Switch

            }
            catch (Exception ex)
            {
                // The code returned by WriteException is dropped here, so a caller sees a failure
                // only as a null or partly filled list.
                WriteException(ex);
            }
            return pBrands;

        } // -- End GetBrands()



        // Return if the passed object is configured with a brand
        public bool HasBrand(StateMachineObjectDefinition targetObject)
        {
            // The outputs start at "not branded" values so that a failing or non-matching GetBrand
            // leaves them there and the method returns false.
            int OfferOffset = -1;
            int BaseId = -1;
            BrandType OfferType = BrandType.None;
            bool bReturn = false;

            try
            {
                // True requires three things: GetBrand reports Ok, the recognised type is not
                // None, and the relative offset (picture id minus the set base) is zero or more. A
                // picture id below its set's base therefore counts as not branded, for example
                // PictureId 95 with a base of 100 gives offset -5.
                if (GetBrand(targetObject, out OfferOffset, out BaseId, out OfferType) == RetCodes.Ok)
                {
                    // If the function could retrive the correct offset then this element is brand linked                   
                    if (OfferOffset >= 0 && OfferType != BrandType.None)
                    {
                        bReturn = true;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }

            return bReturn;

        } // -- End HasBrand()



        // Return brand type function
        public BrandType GetBrand(string xPathFormula)
        {

            // Classifies a formula by plain substring search for global names; the checks are
            // separate ifs, not else-ifs, so when several names appear the last one tested wins,
            // in the order Main, Generic1, Generic2, Beans, Selection. An empty formula, or one
            // naming none of them, returns None.
            BrandType pBrand = BrandType.None;

            try
            {
                // A null formula passes this test, makes Contains throw, and is caught below, so
                // it also yields None after logging.
                if (xPathFormula != "")
                {
                    if (xPathFormula.Contains("BrandMainOffset"))
                    {
                        pBrand = BrandType.Main;
                    }
                    if (xPathFormula.Contains("BrandGeneric1Offset"))
                    {
                        pBrand = BrandType.Generic1;
                    }
                    if (xPathFormula.Contains("BrandGeneric2Offset"))
                    {
                        pBrand = BrandType.Generic2;
                    }
                    if (xPathFormula.Contains("BrandBeansOffset"))
                    {
                        pBrand = BrandType.Beans;
                    }
                    if (xPathFormula.Contains("BrandSelectionToPicture"))
                    {
                        pBrand = BrandType.Selection;
                    }
                } // -- End if (xPathFormula != "")

            }
            catch (Exception ex)
            {
                WriteException(ex);
            }

            return pBrand;

        } // -- End GetBrand()



        // Return Offset - passed-by-reference
        public RetCodes GetBrand(StateMachineObjectDefinition targetObject, out int pOffset, out int pBaseId, out BrandType pType)
        {
            // Reads the picture formula of a button, selection button or picture box, identifies
            // its brand type and picture-set base from the global names in it, and returns the
            // picture id relative to that base. Outputs begin at -1, -1 and None, so a null
            // object, any other object type, or a picture id that is not an XPath leaves them
            // unchanged while the return code stays Ok.
            RetCodes rc = RetCodes.Ok;

            pOffset = -1;
            pBaseId = -1;
            pType = BrandType.None;
            string tmpValue = "";

            try
            {
                if (targetObject != null)
                {
                    // Only buttons, selection buttons and picture boxes are inspected; every other
                    // object type, labels included, yields no brand.
                    switch (targetObject.Type)
                    {
                        case PreviewableScreenObject.Button:
                        case PreviewableScreenObject.SelectionButton:
                            {
                                XmlStateMachine_Button button = this.GetButton(targetObject);
                                if (button != null)
                                {
                                    // The formula and the absolute PictureId are taken only when
                                    // IsXPath accepts the formula text; otherwise tmpValue stays
                                    // empty and the classification below is skipped.
                                    if (IsXPath(button.PictureId_XPath))
                                    {
                                        tmpValue = button.PictureId_XPath;
                                        pOffset = button.PictureId;
                                    }
                                }
                            } // --End Case
                            break;

                        case PreviewableScreenObject.PictureBox:
                            {
                                XmlStateMachine_PictureBox pictureBox = GetPictureBox(targetObject);
                                if (pictureBox != null)
                                {
                                    if (IsXPath(pictureBox.PictureId_XPath))
                                    {
                                        tmpValue = pictureBox.PictureId_XPath;
                                        pOffset = pictureBox.PictureId;
                                    }
                                }
                            } // --End Case
                            break;

                        default:
                            // -- Label does not support Brands
                            break;
                    } // -- End Switch
                }

                // Type and base are decided with the same last-match-wins order as the string
                // overload, and the offset is then made relative: PictureId 105 with
                // BrandGeneric1PictureSetMin 100 gives offset 5. For Main the base is the first of
                // set 1, 2 or 3 whose minimum name appears in the formula. If no set name matches,
                // or no brand name matches at all, pBaseId stays -1 and the subtraction yields
                // PictureId + 1.
                if (tmpValue != "")
                {
                    if (tmpValue.Contains("BrandMainOffset"))
                    {
                        pType = BrandType.Main;
                        if (tmpValue.Contains("BrandMainPictureSet1Min"))
                        {
                            pBaseId = BrandMainPictureSet1Min;
                        }
                        else if (tmpValue.Contains("BrandMainPictureSet2Min"))
                        {
                            pBaseId = BrandMainPictureSet2Min;
                        }
                        else if (tmpValue.Contains("BrandMainPictureSet3Min"))
                        {
                            pBaseId = BrandMainPictureSet3Min;
                        }
                    }
                    if (tmpValue.Contains("BrandGeneric1Offset"))
                    {
                        pType = BrandType.Generic1;
                        pBaseId = BrandGeneric1PictureSetMin;
                    }
                    if (tmpValue.Contains("BrandGeneric2Offset"))
                    {
                        pType = BrandType.Generic2;
                        pBaseId = BrandGeneric2PictureSetMin;
                    }
                    if (tmpValue.Contains("BrandBeansOffset"))
                    {
                        pType = BrandType.Beans;
                        pBaseId = BrandBeansPictureSetMin;
                    }
                    if (tmpValue.Contains("BrandSelectionToPicture"))
                    {
                        pType = BrandType.Selection;
                        pBaseId = BrandGenericSelPictureSetMin;
                    }

                    // subtract the base from the selected offset
                    pOffset = pOffset - pBaseId;
                }

            }
            catch (Exception ex)
            {
                // A failure returns the code from WriteException, with the outputs holding
                // whatever had been assigned before the exception.
                rc = WriteException(ex);
            }

            return rc;

        }  // -- End GetBrand()      


        // Return Offset - passed-by-reference
        public RetCodes GetBrand(int pSelectionId, out int pOffset, out int pBaseId, out BrandType pType)
        {
            // Computes the relative picture offset stored for a selection index in
            // BrandSelectionToPicture. The type output is Selection even when the index is out of
            // range, in which case offset and base stay -1 and the return code is Ok.
            RetCodes rc = RetCodes.Ok;

            pOffset = -1;
            pBaseId = -1;
            pType = BrandType.Selection;

            try
            {
                // Both bounds are checked, so a negative index or one at or past Count is ignored
                // instead of throwing.
                if ((BrandSelectionToPicture.Count > pSelectionId) &&
                    (pSelectionId >= 0))
                {
                    pBaseId = BrandGenericSelPictureSetMin;

                    // Entries at or above the selection base are treated as absolute ids and made
                    // relative; smaller entries are returned unchanged as if already relative.
                    // With a base of 200, an entry of 203 gives offset 3 and an entry of 7 gives
                    // offset 7.
                    if (BrandSelectionToPicture[pSelectionId] >= pBaseId)
                    {
                        pOffset = BrandSelectionToPicture[pSelectionId] - pBaseId;
                    }
                    else
                    {
                        pOffset = BrandSelectionToPicture[pSelectionId];
                    }
                }
            }
            catch (Exception ex)
            {
                // A null BrandSelectionToPicture list makes the Count access throw; the exception
                // is logged here and its code returned.
                rc = WriteException(ex);
            }

            return rc;

        }  // -- End GetBrand()



        // Return Offset - passed-by-reference
        public RetCodes GetBrandBaseIds(BrandType pType, out List<int> pBaseIds)
        {
            // Returns the picture-set base ids that GetBrand can assign for a brand type, as a new
            // list on each call.
            RetCodes rc = RetCodes.Ok;

            pBaseIds = null;

            try
            {
                switch (pType)
                {
                    // Main is the only type with several bases, listed in the same set 1, 2, 3
                    // order in which GetBrand checks them.
                    case BrandType.Main:
                        pBaseIds = new List<int>();
                        pBaseIds.Add(BrandMainPictureSet1Min);
                        pBaseIds.Add(BrandMainPictureSet2Min);
                        pBaseIds.Add(BrandMainPictureSet3Min);
                        break;

                    case BrandType.Generic1:
                        pBaseIds = new List<int>();
                        pBaseIds.Add(BrandGeneric1PictureSetMin);
                        break;

                    case BrandType.Generic2:
                        pBaseIds = new List<int>();
                        pBaseIds.Add(BrandGeneric2PictureSetMin);
                        break;

                    case BrandType.Beans:
                        pBaseIds = new List<int>();
                        pBaseIds.Add(BrandBeansPictureSetMin);
                        break;

                    case BrandType.Selection:
                        pBaseIds = new List<int>();
                        pBaseIds.Add(BrandGenericSelPictureSetMin);
                        break;

                    // None and unknown values give a null list while the return code stays Ok, so
                    // callers must check the list, not just the code.
                    case BrandType.None:
                        pBaseIds = null;
                        break;

                    default:
                        pBaseIds = null;
                        break;
                } // -- End switch

            }
            catch (Exception ex)
            {
                rc = WriteException(ex);
            }

            return rc;

        }  // -- End GetBrandBaseIds()



        // Return local Key probe from an Xpath expression
        public int GetKeyIdFromXPath(StateMachineObjectDefinition targetObject)
        {
            // A null object returns -1 without calling GetGTPictureId; exceptions from either call
            // are not caught here.
            int localKeyId = -1;

            // Need to retrieve the picture id with the same logic used in xmlext
            if (targetObject != null)
            {
                // The object and the literal "GTPictureId" go to GetGTPictureId, and only the text
                // it returns is parsed, so a result that lacks BrandSelectionToPicture gives -1.
                localKeyId = GetKeyIdFromXPath(GetGTPictureId(targetObject, "GTPictureId"));
            }

            return localKeyId;

        } // GetKeyIdFromXPath()



        // Return local Key probe from an Xpath expression
        public int GetKeyIdFromXPath(string xPathExpression)
        {
            // Extracts N from a "Key[@Id=N]" fragment of a selection formula. Only formulas
            // containing BrandSelectionToPicture are parsed; any other, or an empty one, returns
            // -1. A null expression is not guarded: the Contains call throws to the caller.
            int localKeyId = -1;

            int idxBegin = -1;
            int idxEnd = -1;
            int idxLenght = -1;
            int idxStrId = -1;

            if (xPathExpression != "")
            {
                // look for <Key Id referement in the formula
                if (xPathExpression.Contains("BrandSelectionToPicture"))
                {
                    // look for <Key Id referement in the formula
                    idxBegin = xPathExpression.IndexOf(@"Key[@Id=");
                    // Extract id len
                    if (idxBegin > 0)
                    {
                        // The constant 8 is the length of "Key[@Id=", so the number spans from
                        // idxBegin + 8 up to the first "]" after it. For "Key[@Id=12]" found at
                        // position 40, the bracket is at 50, the length is 50 - 40 - 8 = 2 and the
                        // parsed text is "12". A match at position 0 is not accepted because the
                        // test is idxBegin > 0.
                        idxEnd = xPathExpression.IndexOf("]", idxBegin);
                        idxLenght = idxEnd - idxBegin - 8;
                    }
                    // Extract Id
                    if (idxEnd > 0)
                    {
                        // This step runs only when a closing bracket was found; text between "="
                        // and "]" that int.TryParse rejects gives -1.
                        if (int.TryParse(xPathExpression.Substring(idxBegin + 8, idxLenght), out idxStrId) == false)
                        {
                            idxStrId = -1;
                        }
                    }

                    // With no "Key[@Id=" fragment, or no "]" after it, idxStrId keeps its initial
                    // -1, and that is what is returned.
                    localKeyId = idxStrId;
                }
            }

            return localKeyId;

        } // GetKeyIdFromXPath()


        // Return local Key from Xpath expression
        public int GetSelectionIdFromXPath(string xPathExpression)
        {
            // Maps a selection formula to a selection id: the Key Id is parsed first and only a
            // value other than -1 is passed to GetSelectionId. Any exception, such as the one a
            // null expression raises in GetKeyIdFromXPath, is logged and -1 returned.
            int localKeyId = -1;
            int selId = -1;

            try
            {

                localKeyId = GetKeyIdFromXPath(xPathExpression);
                if(localKeyId != -1)
                {
                    // The parsed key id is passed to GetSelectionId and its result returned
                    // unchanged.
                    selId = GetSelectionId(localKeyId);
                }


            } // End Try
            catch (Exception ex)
            {
                WriteException(ex);
            }

            return selId;

        } // GetSelectionIdFromXPath()

        #region Update Logic






        // Update Offset function
        public RetCodes UpdateBrandOffset(int pNewOffset, BrandType pType, int pKeyId, int pSelectionId)
        {
            // Applies a new relative offset for one brand type and then refreshes the cached
            // picture ids that depend on it; pSelectionId and pKeyId matter only for the Selection
            // type. tmpXPoath receives the name searched for in each stored formula, so only
            // formulas that reference the changed global are re-solved. Globals are written before
            // the walk, so any SolveXPath_Int call that reads them sees the new value.
            RetCodes rc = RetCodes.Ok;

            string tmpXPoath = "";
            int idx = -1;
            List<int> updateBrandSelectionToPictureIdx = null;

            try
            {
                // Update Globals
                switch (pType)
                {
                    // For Main, Generic1, Generic2 and Beans the offset global stores the relative
                    // value as given, and the global's own name becomes the search text.
                    case BrandType.Main:
                        BrandMainOffset = pNewOffset;
                        tmpXPoath = "BrandMainOffset";
                        break;

                    case BrandType.Generic1:
                        BrandGeneric1Offset = pNewOffset;
                        tmpXPoath = "BrandGeneric1Offset";
                        break;

                    case BrandType.Generic2:
                        BrandGeneric2Offset = pNewOffset;
                        tmpXPoath = "BrandGeneric2Offset";
                        break;

                    case BrandType.Beans:
                        BrandBeansOffset = pNewOffset;
                        tmpXPoath = "BrandBeansOffset";
                        break;

                    case BrandType.Selection:
                        tmpXPoath = "BrandSelectionToPicture";
                        // Selection stores the absolute id, offset plus
                        // BrandGenericSelPictureSetMin, which GetBrand(int, ...) turns back into
                        // the relative value: offset 3 with a base of 200 is stored as 203. An
                        // index of -1, any other negative value, or one past the list's end skips
                        // the write, but tmpXPoath is already set, so matching formulas are still
                        // re-solved.
                        if ((pSelectionId != -1) &&
                            (BrandSelectionToPicture.Count > pSelectionId) &&
                            (pSelectionId >= 0))
                        {
                            updateBrandSelectionToPictureIdx = new List<int>();
                            // The local now refers to the same list as BrandSelectionToPicture, so
                            // the indexed write on the next line changes that list in place, and
                            // the assignment back passes the same list to BrandSelectionToPicture.
                            updateBrandSelectionToPictureIdx = this.BrandSelectionToPicture;
                            updateBrandSelectionToPictureIdx[pSelectionId] = pNewOffset + BrandGenericSelPictureSetMin;
                            this.BrandSelectionToPicture = updateBrandSelectionToPictureIdx;


                            // Add support for selections on main
                            if (this.keySelectionListXml != null)
                            {
                                // The key selection entry for pKeyId receives the same absolute
                                // picture id as the list entry; a key that is not found (index -1)
                                // is skipped. This runs only when keySelectionListXml is not null.
                                idx = this.KeySelections.GetIndexByKey(pKeyId);
                                if (idx > -1)
                                {
                                    this.KeySelections.Selections[idx].BrandPictureId = pNewOffset + BrandGenericSelPictureSetMin;
                                }
                            }
                        }
                        break;

                    // Any other type changes no global and leaves the search text empty; the walk
                    // below still runs.
                    default:
                        break;
                }

                // Update StateMachine

                // Screens
                if ((this.Screens != null) && (this.Screens.Screens != null))
                {
                    // Screens are refreshed only when the screen is branded and its Previewable
                    // text equals "True" after upper-casing both sides; keyboards and container
                    // types below have no Previewable test. Each _Value is recomputed from its
                    // _Base formula only when that formula contains the search text. A null
                    // Previewable or _Base string throws here, which ends the walk and skips the
                    // save.
                    for (int posScreen = 0; posScreen < this.Screens.Screens.Count; posScreen++)
                    {
                        if (this.Screens.Screens[posScreen].HasBrand && this.Screens.Screens[posScreen].Previewable.ToUpper() == "True".ToUpper())
                        {
                            // Screens PictureBoxes
                            if ((this.Screens.Screens[posScreen].PictureBoxes != null))
                            {
                                // Branded picture boxes on the screen carry two formulas, the
                                // older PictureId and the newer GTPictureId, and each is checked
                                // and re-solved on its own.
                                for (int posPictureBox = 0; posPictureBox < this.Screens.Screens[posScreen].PictureBoxes.Count; posPictureBox++)
                                {
                                    if (this.Screens.Screens[posScreen].PictureBoxes[posPictureBox].HasBrand)
                                    {
                                        // Brand 'Old Style' Logic
                                        if (this.Screens.Screens[posScreen].PictureBoxes[posPictureBox].PictureId_Base.Contains(tmpXPoath))
                                        {
                                            // Only the cached _Value is replaced with the
                                            // SolveXPath_Int result; the _Base formula text is
                                            // left as it is, so a later change can re-solve it
                                            // again.
                                            this.Screens.Screens[posScreen].PictureBoxes[posPictureBox].PictureId_Value = SolveXPath_Int(this.Screens.Screens[posScreen].PictureBoxes[posPictureBox].PictureId_Base);
                                        }
                                        // Brand 'New Style' Logic - GTPictureId
                                        if (this.Screens.Screens[posScreen].PictureBoxes[posPictureBox].GTPictureId_Base.Contains(tmpXPoath))
                                        {
                                            this.Screens.Screens[posScreen].PictureBoxes[posPictureBox].GTPictureId_Value = SolveXPath_Int(this.Screens.Screens[posScreen].PictureBoxes[posPictureBox].GTPictureId_Base);
                                        }
                                    }
                                }
                            }

                            // Screens Buttons
                            if ((this.Screens.Screens[posScreen].Buttons != null))
                            {
                                // Branded buttons carry four formulas, normal and pressed in both
                                // the PictureId and GTPictureId forms; picture boxes nested inside
                                // a button are visited only when the button itself is branded.
                                for (int posButton = 0; posButton < this.Screens.Screens[posScreen].Buttons.Count; posButton++)
                                {
                                    if (this.Screens.Screens[posScreen].Buttons[posButton].HasBrand)
                                    {
                                        // Brand 'Old Style' Logic
                                        if (this.Screens.Screens[posScreen].Buttons[posButton].PictureId_Base.Contains(tmpXPoath))
                                        {
                                            // The pressed formula is matched separately, so a
                                            // button whose normal picture references the global
                                            // but whose pressed picture does not gets only its
                                            // normal value refreshed.
                                            this.Screens.Screens[posScreen].Buttons[posButton].PictureId_Value = SolveXPath_Int(this.Screens.Screens[posScreen].Buttons[posButton].PictureId_Base);
                                        }
                                        if (this.Screens.Screens[posScreen].Buttons[posButton].PressedPictureId_Base.Contains(tmpXPoath))
                                        {
                                            this.Screens.Screens[posScreen].Buttons[posButton].PressedPictureId_Value = SolveXPath_Int(this.Screens.Screens[posScreen].Buttons[posButton].PressedPictureId_Base);
                                        }
                                        // Brand 'New Style' Logic - GTPictureId
                                        if (this.Screens.Screens[posScreen].Buttons[posButton].GTPictureId_Base.Contains(tmpXPoath))
                                        {
                                            this.Screens.Screens[posScreen].Buttons[posButton].GTPictureId_Value = SolveXPath_Int(this.Screens.Screens[posScreen].Buttons[posButton].GTPictureId_Base);
                                        }
                                        if (this.Screens.Screens[posScreen].Buttons[posButton].GTPressedPictureId_Base.Contains(tmpXPoath))
                                        {
                                            this.Screens.Screens[posScreen].Buttons[posButton].GTPressedPictureId_Value = SolveXPath_Int(this.Screens.Screens[posScreen].Buttons[posButton].GTPressedPictureId_Base);
                                        }

                                        // Buttons PictureBoxes
                                        if ((this.Screens.Screens[posScreen].Buttons[posButton].PictureBoxes != null))
                                        {
                                            // Nested picture boxes are refreshed for the PictureId
                                            // and GTPictureId formulas only, and each needs its
                                            // own HasBrand flag in addition to the button's.
                                            for (int posPictureBox = 0; posPictureBox < this.Screens.Screens[posScreen].Buttons[posButton].PictureBoxes.Count; posPictureBox++)
                                            {
                                                if (this.Screens.Screens[posScreen].Buttons[posButton].PictureBoxes[posPictureBox].HasBrand)
                                                {
                                                    // Brand 'Old Style' Logic
                                                    if (this.Screens.Screens[posScreen].Buttons[posButton].PictureBoxes[posPictureBox].PictureId_Base.Contains(tmpXPoath))
                                                    {
                                                        this.Screens.Screens[posScreen].Buttons[posButton].PictureBoxes[posPictureBox].PictureId_Value = SolveXPath_Int(this.Screens.Screens[posScreen].Buttons[posButton].PictureBoxes[posPictureBox].PictureId_Base);
                                                    }
                                                    // Brand 'New Style' Logic - GTPictureId
                                                    if (this.Screens.Screens[posScreen].Buttons[posButton].PictureBoxes[posPictureBox].GTPictureId_Base.Contains(tmpXPoath))
                                                    {
                                                        this.Screens.Screens[posScreen].Buttons[posButton].PictureBoxes[posPictureBox].GTPictureId_Value = SolveXPath_Int(this.Screens.Screens[posScreen].Buttons[posButton].PictureBoxes[posPictureBox].GTPictureId_Base);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Update SelectionKeyboards
                if ((this.SelectionKeyboardTypes != null) && (this.SelectionKeyboardTypes.SelectionKeyboardTypes != null))
                {
                    // Selection keyboard types are walked with the same levels as screen buttons
                    // (type, button, nested picture box), each level gated by its own HasBrand
                    // flag.
                    for (int posType = 0; posType < this.SelectionKeyboardTypes.SelectionKeyboardTypes.Count; posType++)
                    {
                        if (this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].HasBrand)
                        {
                            // -- Begin Buttons Logic

                            if ((this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons != null))
                            {
                                for (int posButton = 0; posButton < this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons.Count; posButton++)
                                {
                                    if (this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].HasBrand)
                                    {
                                        // Brand 'Old Style' Logic
                                        if (this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].PictureId_Base.Contains(tmpXPoath))
                                        {
                                            this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].PictureId_Value = SolveXPath_Int(this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].PictureId_Base);
                                        }
                                        if (this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].PressedPictureId_Base.Contains(tmpXPoath))
                                        {
                                            this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].PressedPictureId_Value = SolveXPath_Int(this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].PressedPictureId_Base);
                                        }
                                        // Brand 'New Style' Logic - GTPictureId
                                        if (this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].GTPictureId_Base.Contains(tmpXPoath))
                                        {
                                            this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].GTPictureId_Value = SolveXPath_Int(this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].GTPictureId_Base);
                                        }
                                        if (this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].GTPressedPictureId_Base.Contains(tmpXPoath))
                                        {
                                            this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].GTPressedPictureId_Value = SolveXPath_Int(this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].GTPressedPictureId_Base);
                                        }
                                        // -- Buttons PictureBoxes
                                        if ((this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].PictureBoxes != null))
                                        {
                                            for (int posPictureBox = 0; posPictureBox < this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].PictureBoxes.Count; posPictureBox++)
                                            {
                                                if (this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].HasBrand)
                                                {
                                                    // Brand 'Old Style' Logic
                                                    if (this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].PictureId_Base.Contains(tmpXPoath))
                                                    {
                                                        this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].PictureId_Value = SolveXPath_Int(this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].PictureId_Base);
                                                    }
                                                    // Brand 'New Style' Logic - GTPictureId
                                                    if (this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].GTPictureId_Base.Contains(tmpXPoath))
                                                    {
                                                        this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].GTPictureId_Value = SolveXPath_Int(this.SelectionKeyboardTypes.SelectionKeyboardTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].GTPictureId_Base);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                } // -- End Buttons Logic
                            } // -- End Buttons != null
                        }
                    }
                } // -- End Update Selection Keyboard


                // Update ParameterKeyboards
                if ((this.ParameterKeyboardTypes != null) && (this.ParameterKeyboardTypes.ParameterKeyboardTypes != null))
                {
                    // Parameter keyboard types are refreshed with the same button and nested
                    // picture box logic as selection keyboards.
                    for (int posType = 0; posType < this.ParameterKeyboardTypes.ParameterKeyboardTypes.Count; posType++)
                    {
                        if (this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].HasBrand)
                        {
                            // -- Begin Buttons Logic

                            if ((this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons != null))
                            {
                                for (int posButton = 0; posButton < this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons.Count; posButton++)
                                {
                                    if (this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].HasBrand)
                                    {
                                        // Brand 'Old Style' Logic
                                        if (this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].PictureId_Base.Contains(tmpXPoath))
                                        {
                                            this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].PictureId_Value = SolveXPath_Int(this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].PictureId_Base);
                                        }
                                        if (this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].PressedPictureId_Base.Contains(tmpXPoath))
                                        {
                                            this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].PressedPictureId_Value = SolveXPath_Int(this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].PressedPictureId_Base);
                                        }
                                        // Brand 'New Style' Logic - GTPictureId
                                        if (this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].GTPictureId_Base.Contains(tmpXPoath))
                                        {
                                            this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].GTPictureId_Value = SolveXPath_Int(this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].GTPictureId_Base);
                                        }
                                        if (this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].GTPressedPictureId_Base.Contains(tmpXPoath))
                                        {
                                            this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].GTPressedPictureId_Value = SolveXPath_Int(this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].GTPressedPictureId_Base);
                                        }
                                        // -- Buttons PictureBoxes
                                        if ((this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].PictureBoxes != null))
                                        {
                                            for (int posPictureBox = 0; posPictureBox < this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].PictureBoxes.Count; posPictureBox++)
                                            {
                                                if (this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].HasBrand)
                                                {
                                                    // Brand 'Old Style' Logic
                                                    if (this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].PictureId_Base.Contains(tmpXPoath))
                                                    {
                                                        this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].PictureId_Value = SolveXPath_Int(this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].PictureId_Base);
                                                    }
                                                    // Brand 'New Style' Logic - GTPictureId
                                                    if (this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].GTPictureId_Base.Contains(tmpXPoath))
                                                    {
                                                        this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].GTPictureId_Value = SolveXPath_Int(this.ParameterKeyboardTypes.ParameterKeyboardTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].GTPictureId_Base);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                } // -- End Buttons Logic
                            } // -- End Buttons != null
                        }
                    }
                } // -- End Update ParameterKeyboards


                // Update ContainerTypes
                if ((this.ContainerTypes != null) && (this.ContainerTypes.ContainerTypes != null))
                {
                    // Container types are the last group refreshed, again with the same button and
                    // nested picture box logic.
                    for (int posType = 0; posType < this.ContainerTypes.ContainerTypes.Count; posType++)
                    {
                        if (this.ContainerTypes.ContainerTypes[posType].HasBrand)
                        {
                            // -- Begin Buttons Logic

                            if ((this.ContainerTypes.ContainerTypes[posType].Buttons != null))
                            {
                                for (int posButton = 0; posButton < this.ContainerTypes.ContainerTypes[posType].Buttons.Count; posButton++)
                                {
                                    if (this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].HasBrand)
                                    {
                                        // Brand 'Old Style' Logic
                                        if (this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].PictureId_Base.Contains(tmpXPoath))
                                        {
                                            this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].PictureId_Value = SolveXPath_Int(this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].PictureId_Base);
                                        }
                                        if (this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].PressedPictureId_Base.Contains(tmpXPoath))
                                        {
                                            this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].PressedPictureId_Value = SolveXPath_Int(this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].PressedPictureId_Base);
                                        }
                                        // Brand 'New Style' Logic - GTPictureId
                                        if (this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].GTPictureId_Base.Contains(tmpXPoath))
                                        {
                                            this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].GTPictureId_Value = SolveXPath_Int(this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].GTPictureId_Base);
                                        }
                                        if (this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].GTPressedPictureId_Base.Contains(tmpXPoath))
                                        {
                                            this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].GTPressedPictureId_Value = SolveXPath_Int(this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].GTPressedPictureId_Base);
                                        }
                                        // -- Buttons PictureBoxes
                                        if ((this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].PictureBoxes != null))
                                        {
                                            for (int posPictureBox = 0; posPictureBox < this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].PictureBoxes.Count; posPictureBox++)
                                            {
                                                if (this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].HasBrand)
                                                {
                                                    // Brand 'Old Style' Logic
                                                    if (this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].PictureId_Base.Contains(tmpXPoath))
                                                    {
                                                        this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].PictureId_Value = SolveXPath_Int(this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].PictureId_Base);
                                                    }
                                                    // Brand 'New Style' Logic - GTPictureId
                                                    if (this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].GTPictureId_Base.Contains(tmpXPoath))
                                                    {
                                                        this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].GTPictureId_Value = SolveXPath_Int(this.ContainerTypes.ContainerTypes[posType].Buttons[posButton].PictureBoxes[posPictureBox].GTPictureId_Base);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                } // -- End Buttons Logic
                            } // -- End Buttons != null
                        }
                    }
                } // -- End Update ContainerTypes



                // Save Globals
                if (rc == RetCodes.Ok)
                {
                    // rc is changed only in the catch block, so here it is always Ok and the save
                    // runs after every completed walk. If anything throws earlier, the in-memory
                    // globals and selection list already hold the new offset but are not saved.
                    rc = SaveGlobalsOnFile(true);
                }
            }
            catch (Exception ex)
            {
                rc = WriteException(ex);
            }

            return rc;

        }  // -- End UpdateBrandOffset()


        #endregion


        #region Categories

        // - Building functions
        public RetCodes GetCategories(out List<CategoryMainElement> pMains,
                                      out List<CategoryBrandElement> pBrands,
                                      out List<CategoryMessageElement> pMessages)
        {
            // Builds the three category choice lists: main button pictures, brand pictures and
            // label texts. Each list is built only when its offset member is not null and
            // otherwise stays null; element i pairs the relative index with the name or text of id
            // i + set minimum, so a brand set minimum of 300 and length 2 gives (0, name of 300)
            // and (1, name of 301).
            RetCodes rc = RetCodes.Ok;

            pMains = null;
            pBrands = null;
            pMessages = null;

            try
            {

                // Main Category Picture Set
                if (this.CategoryButtonPictureOffset != null)
                {
                    pMains = new List<CategoryMainElement>();
                    for (int i = 0; i < CategoryButtonPictureSetLength; i++)
                    {
                        pMains.Add(new CategoryMainElement(i, GetPictureFullName(i + CategoryButtonPictureSetMin)));
                    }
                }

                // Brand Category Picture Set
                if (this.CategoryButtonBrandOffset != null)
                {
                    pBrands = new List<CategoryBrandElement>();
                    for (int i = 0; i < CategoryButtonBrandSetLength; i++)
                    {
                        pBrands.Add(new CategoryBrandElement(i, GetPictureFullName(i + CategoryButtonBrandSetMin)));
                    }
                }

                // Label Category Messages Set
                if (this.CategoryButtonLabelOffset != null)
                {
                    pMessages = new List<CategoryMessageElement>();
                    for (int i = 0; i < CategoryButtonLabelSetLength; i++)
                    {
                        // Label entries are texts read with GetText for id i +
                        // CategoryButtonLabelSetMin, not picture names.
                        pMessages.Add(new CategoryMessageElement(i,GetText(i + CategoryButtonLabelSetMin)));
                    }
                }


            }
            catch (Exception ex)
            {
                // Lists already built before the exception are returned as they are, together with
                // the code from WriteException.
                rc = WriteException(ex);
            }

            return rc;

        } // -- End GetCategories()



        // Return if the passed object is configured with a Category
        public bool HasCategory(StateMachineObjectDefinition targetObject)
        {
            // Main Category Locals
            int mainOffset = -1;
            // Locals are seeded with the configured set minimums and lengths and passed by ref, so
            // GetCategory_EntireCategoryButton can replace them with the values it finds for this
            // object.
            int mainBaseId = CategoryButtonPictureSetMin;
            int mainBaseIdDi = CategoryButtonPictureSetMinDisabili;
            int mainLength = CategoryButtonPictureSetLength;

            // Brand Category Locals
            int brandOffset = -1;
            int brandBaseId = CategoryButtonBrandSetMin;
            int brandLength = CategoryButtonBrandSetLength;
            
            // Label Category Locals
            int textOffset = -1;
            int textBaseId = CategoryButtonLabelSetMin;
            int textLength = CategoryButtonLabelSetLength;

            bool hasDisabled = false;
            int posMainCat = -1;
            int categoryId = -1;

            bool bReturn = false;

            try
            {
                // The object counts as category linked only when the call returns Ok, a main
                // category position was found (posMainCat not negative) and the main, brand and
                // label bases are all zero or more. The offsets, lengths, categoryId and disabled
                // flag the call returns are not tested.
                if (GetCategory_EntireCategoryButton(targetObject, ref posMainCat,
                                                     ref categoryId,
                                                     ref mainBaseId,
                                                     ref mainBaseIdDi,     // Disabili category
                                                     ref mainOffset,
                                                     ref mainLength,
                                                     ref brandBaseId,
                                                     ref brandOffset,
                                                     ref brandLength,
                                                     ref textBaseId,
                                                     ref textOffset,
                                                     ref textLength,
                                                     ref hasDisabled) == RetCodes.Ok)
                {
                    // If the function could retrieve the category then this element is category linked
                    if (posMainCat >= 0 && mainBaseId >= 0 && brandBaseId >= 0 && textBaseId >=0)
                    {
                        bReturn = true;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
                bReturn = false;
            }

            return bReturn;

        } // -- End HasCategory()

        #endregion


    } // -- End class
} // -- End namespace
