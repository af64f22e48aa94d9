/*
 * Finds which category-button slot a screen object is bound to, and the picture, brand and label
 * set bases and offsets for that slot, by reading the XPath expressions on the object's
 * visibility, picture and text properties. Marker substrings in an XPath decide which kind of
 * value it refers to, and GetCategoryIndexFromXPath takes the slot number from the bracketed index
 * after "Offset[" or "nabled[". That slot index reads the per-slot lists held by the MMI (enabled
 * flags, button ids, picture, brand and label offsets), while the set minimums are single values
 * shared by all slots. GetCategory_EntireCategoryButton collects everything for a whole button,
 * GetCategory_ThisObjectOnly classifies one object, and GetCategoryInfo finds a slot from a button
 * id instead of an XPath.
 */
using System;
using System.Collections.Generic;
using GigaTouch.XmlConversion;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        /// <summary>
        /// Collects the category data of a whole button into the ref arguments. Each ref is both
        /// input and output: -1 means "not yet found", so the caller must set the arguments it
        /// wants filled to -1 first. Values already set are kept, and later matches can overwrite
        /// only fields that are still open or that are written with no -1 test. Returns Ok unless
        /// an exception is caught, in which case it returns the code from WriteException.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetCategory_EntireCategoryButton(
          StateMachineObjectDefinition targetObject,
          ref int pCategoryIndex,
          ref int pButtonId,
          ref int pMainBaseId,
          ref int pDisabledBaseId,
          ref int pMainOffset,
          ref int pPictureNumber,
          ref int pBrandBaseId,
          ref int pBrandOffset,
          ref int pBrandNumber,
          ref int pMessageBaseId,
          ref int pMessageOffset,
          ref int pMessageNumber,
          ref bool pEnabled)
        {
            // Ok is returned when targetObject is null or its type matches no case, and the ref
            // arguments are then left untouched.
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            // Holds the XPath under inspection and is reused for the visibility, picture box and
            // label expressions in turn.
            string xpath = "";
            try
            {
                if (targetObject != null)
                {
                    switch (targetObject.Type)
                    {
                        case GigaTouchGlobal.PreviewableScreenObject.Button:
                        case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                            // Only buttons flagged HasCategory are inspected; other buttons leave
                            // all arguments unchanged.
                            XmlStateMachine_Button button = this.GetButton(targetObject);
                            if (button != null && button.HasCategory)
                            {
                                // The visibility expression decides the enabled flag, for example
                                // an XPath containing "CategoryButtonEnabled[2]" reads
                                // CategoryButtonEnabled[2] and CategoryButtonIds[2].
                                if (this.IsXPath(button.IsVisible_XPath(null)))
                                {
                                    xpath = button.IsVisible_XPath(null);
                                    if (xpath.Contains("CategoryButtonEnabled"))
                                    {
                                        // The slot index is taken from the first XPath that names
                                        // one and is then reused for every later lookup, so all
                                        // outputs describe the same slot.
                                        if (pCategoryIndex == -1)
                                            pCategoryIndex = this.GetCategoryIndexFromXPath(xpath);
                                        // The Count checks keep an index past the end of a list
                                        // from throwing; in that case the output keeps its
                                        // previous value.
                                        if (this.CategoryButtonEnabled.Count > pCategoryIndex)
                                            pEnabled = this.CategoryButtonEnabled[pCategoryIndex];
                                        if (this.CategoryButtonIds.Count > pCategoryIndex)
                                            pButtonId = this.CategoryButtonIds[pCategoryIndex];
                                    }
                                }
                                if (button.PictureBoxes != null && button.PictureBoxes.Count > 0)
                                {
                                    for (int iPictureBox = 0; iPictureBox < button.PictureBoxes.Count; ++iPictureBox)
                                    {
                                        // Picture boxes are scanned only while the main, disabled
                                        // or brand base is still -1. Once all three are set, the
                                        // loop stops early.
                                        if (pMainBaseId == -1 || pDisabledBaseId == -1 || pBrandBaseId == -1)
                                        {
                                            if (this.IsXPath(button.PictureBoxes[iPictureBox].PictureId_XPath))
                                            {
                                                xpath = button.PictureBoxes[iPictureBox].PictureId_XPath;
                                                // The disabled-picture token is tested inside the
                                                // picture-offset branch, so a disabled-picture XPath
                                                // sets pDisabledBaseId but still writes its offset
                                                // into pMainOffset. Main and disabled pictures share
                                                // one offset list.
                                                if (xpath.Contains("CategoryButtonPictureOffset"))
                                                {
                                                    if (xpath.Contains("CategoryButtonPictureSetMinDisabili"))
                                                        pDisabledBaseId = this.CategoryButtonPictureSetMinDisabili;
                                                    else
                                                        pMainBaseId = this.CategoryButtonPictureSetMin;
                                                    if (pCategoryIndex == -1)
                                                        pCategoryIndex = this.GetCategoryIndexFromXPath(xpath);
                                                    if (this.CategoryButtonPictureOffset.Count > pCategoryIndex)
                                                        pMainOffset = this.CategoryButtonPictureOffset[pCategoryIndex];
                                                    if (this.CategoryButtonIds.Count > pCategoryIndex)
                                                        pButtonId = this.CategoryButtonIds[pCategoryIndex];
                                                }
                                                else if (xpath.Contains("CategoryButtonBrandOffset"))
                                                {
                                                    // The brand base is a single set minimum; only the
                                                    // offset depends on the slot.
                                                    pBrandBaseId = this.CategoryButtonBrandSetMin;
                                                    if (pCategoryIndex == -1)
                                                        pCategoryIndex = this.GetCategoryIndexFromXPath(xpath);
                                                    if (this.CategoryButtonBrandOffset.Count > pCategoryIndex)
                                                        pBrandOffset = this.CategoryButtonBrandOffset[pCategoryIndex];
                                                    if (this.CategoryButtonIds.Count > pCategoryIndex)
                                                        pButtonId = this.CategoryButtonIds[pCategoryIndex];
                                                }
                                            }
                                        }
                                        else
                                            break;
                                    }
                                }
                                if (button.Labels != null && button.Labels.Count > 0)
                                {
                                    for (int iLabel = 0; iLabel < button.Labels.Count; ++iLabel)
                                    {
                                        // Labels are scanned only until the message base is found,
                                        // and the first label whose XPath holds the label-offset
                                        // token wins.
                                        if (pMessageBaseId == -1)
                                        {
                                            if (this.IsXPath(button.Labels[iLabel].TextId_XPath))
                                            {
                                                xpath = button.Labels[iLabel].TextId_XPath;
                                                if (xpath.Contains("CategoryButtonLabelOffset"))
                                                {
                                                    // Sets pMessageBaseId from the shared label set
                                                    // minimum, which also ends the label scan at the
                                                    // next iteration. pMessageOffset comes from
                                                    // CategoryButtonLabelOffset for the slot.
                                                    pMessageBaseId = this.CategoryButtonLabelSetMin;
                                                    if (pCategoryIndex == -1)
                                                        pCategoryIndex = this.GetCategoryIndexFromXPath(xpath);
                                                    if (this.CategoryButtonLabelOffset.Count > pCategoryIndex)
                                                        pMessageOffset = this.CategoryButtonLabelOffset[pCategoryIndex];
                                                    if (this.CategoryButtonIds.Count > pCategoryIndex)
                                                        pButtonId = this.CategoryButtonIds[pCategoryIndex];
                                                }
                                            }
                                        }
                                        else
                                            break;
                                    }
                                    // This break and the two below leave the switch; the button
                                    // case ends here whether or not labels were present.
                                    break;
                                }
                                break;
                            }
                            break;
                        // A label or picture box inside a button is resolved through its
                        // containing button, so selecting any part of a category button yields the
                        // data for the whole button.
                        case GigaTouchGlobal.PreviewableScreenObject.Label:
                            // ContainerId of -1 means the object is not inside a button, and
                            // nothing is collected.
                            if (targetObject.ContainerType == GigaTouchGlobal.PreviewableScreenObject.Button && targetObject.ContainerId != -1)
                            {
                                // Recurses with a definition built from the container on the same
                                // screen and keyboard, passing every ref through so the button
                                // case fills them. The return code of that call becomes this
                                // method's result.
                                rc = this.GetCategory_EntireCategoryButton(new StateMachineObjectDefinition(targetObject.ScreenId, targetObject.Container, targetObject.Keyboard), ref pCategoryIndex, ref pButtonId, ref pMainBaseId, ref pDisabledBaseId, ref pMainOffset, ref pPictureNumber, ref pBrandBaseId, ref pBrandOffset, ref pBrandNumber, ref pMessageBaseId, ref pMessageOffset, ref pMessageNumber, ref pEnabled);
                                break;
                            }
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
                            if (targetObject.ContainerType == GigaTouchGlobal.PreviewableScreenObject.Button && targetObject.ContainerId != -1)
                            {
                                rc = this.GetCategory_EntireCategoryButton(new StateMachineObjectDefinition(targetObject.ScreenId, targetObject.Container, targetObject.Keyboard), ref pCategoryIndex, ref pButtonId, ref pMainBaseId, ref pDisabledBaseId, ref pMainOffset, ref pPictureNumber, ref pBrandBaseId, ref pBrandOffset, ref pBrandNumber, ref pMessageBaseId, ref pMessageOffset, ref pMessageNumber, ref pEnabled);
                                break;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // WriteException both records the exception and supplies the code returned; refs
                // changed before the throw keep their new values.
                rc = GigaTouchGlobal.WriteException(ex);
            }
            return rc;
        }

        /// <summary>
        /// Classifies a single object without looking at its container: InfoType tells whether its
        /// XPath refers to the enabled flag, the main picture, the brand picture or the message
        /// text, and Index gives the slot. If nothing matches, or an exception is caught and
        /// logged, the CategoryInfo is returned with whatever values it holds at that point.
        /// </summary>
        public CategoryInfo GetCategory_ThisObjectOnly(StateMachineObjectDefinition targetObject)
        {
            string xpath = "";
            CategoryInfo rc = new CategoryInfo();
            try
            {
                if (targetObject != null)
                {
                    switch (targetObject.Type)
                    {
                        case GigaTouchGlobal.PreviewableScreenObject.Button:
                        case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                            XmlStateMachine_Button button = this.GetButton(targetObject);
                            if (button != null && button.HasCategory)
                            {
                                // The XPaths are tried in a fixed priority. A button PictureId
                                // XPath replaces the visibility XPath, and the pressed picture,
                                // picture boxes and labels are consulted only while xpath is still
                                // empty.
                                if (this.IsXPath(button.IsVisible_XPath(null)))
                                    xpath = button.IsVisible_XPath(null);
                                if (this.IsXPath(button.PictureId_XPath))
                                    xpath = button.PictureId_XPath;
                                if (xpath == "" && this.IsXPath(button.PressedPictureId_XPath))
                                    xpath = button.PressedPictureId_XPath;
                                if (xpath == "" && button.PictureBoxes != null && button.PictureBoxes.Count > 0)
                                {
                                    // Only the first picture box that has an XPath is used, even
                                    // if it carries no category token.
                                    for (int iPictureBox = 0; iPictureBox < button.PictureBoxes.Count; ++iPictureBox)
                                    {
                                        if (this.IsXPath(button.PictureBoxes[iPictureBox].PictureId_XPath))
                                        {
                                            xpath = button.PictureBoxes[iPictureBox].PictureId_XPath;
                                            break;
                                        }
                                    }
                                }
                                if (xpath == "" && button.Labels != null && button.Labels.Count > 0)
                                {
                                    for (int iLabel = 0; iLabel < button.Labels.Count; ++iLabel)
                                    {
                                        if (this.IsXPath(button.Labels[iLabel].TextId_XPath))
                                        {
                                            xpath = button.Labels[iLabel].TextId_XPath;
                                            break;
                                        }
                                    }
                                }
                                // The token tests below are independent ifs, so when one XPath
                                // contains several tokens the last match decides InfoType and
                                // Index. For example, an XPath with both "CategoryButtonEnabled"
                                // and "CategoryButtonLabelOffset" ends as Message.
                                if (xpath != "")
                                {
                                    if (xpath.Contains("CategoryButtonEnabled"))
                                    {
                                        rc.InfoType = GigaTouchGlobal.CategoryInfoType.Enabled;
                                        // Index can be -1 when no "Offset[" or "nabled[" bracket
                                        // is found in the expression.
                                        rc.Index = this.GetCategoryIndexFromXPath(xpath);
                                        if (this.CategoryButtonEnabled.Count > rc.Index)
                                        {
                                            int num = this.CategoryButtonEnabled[rc.Index] ? 1 : 0;
                                        }
                                    }
                                    if (xpath.Contains("CategoryButtonPictureOffset"))
                                    {
                                        rc.InfoType = GigaTouchGlobal.CategoryInfoType.Main;
                                        rc.Index = this.GetCategoryIndexFromXPath(xpath);
                                        // A disabled-picture XPath is still classified as Main,
                                        // since both kinds use CategoryButtonPictureOffset.
                                        if (xpath.Contains("CategoryButtonPictureSetMinDisabili"))
                                        {
                                            int categoryButtonPictureSetMinDisabili = this.CategoryButtonPictureSetMinDisabili;
                                        }
                                        else
                                        {
                                            int categoryButtonPictureSetMin = this.CategoryButtonPictureSetMin;
                                        }
                                        if (this.CategoryButtonPictureOffset.Count > rc.Index)
                                        {
                                            int num = this.CategoryButtonPictureOffset[rc.Index];
                                        }
                                    }
                                    if (xpath.Contains("CategoryButtonBrandOffset"))
                                    {
                                        rc.InfoType = GigaTouchGlobal.CategoryInfoType.Brand;
                                        rc.Index = this.GetCategoryIndexFromXPath(xpath);
                                        int categoryButtonBrandSetMin = this.CategoryButtonBrandSetMin;
                                        if (this.CategoryButtonBrandOffset.Count > rc.Index)
                                        {
                                            int num = this.CategoryButtonBrandOffset[rc.Index];
                                        }
                                    }
                                    if (xpath.Contains("CategoryButtonLabelOffset"))
                                    {
                                        rc.InfoType = GigaTouchGlobal.CategoryInfoType.Message;
                                        rc.Index = this.GetCategoryIndexFromXPath(xpath);
                                        int categoryButtonLabelSetMin = this.CategoryButtonLabelSetMin;
                                        if (this.CategoryButtonLabelOffset.Count > rc.Index)
                                        {
                                            int num = this.CategoryButtonLabelOffset[rc.Index];
                                        }
                                    }
                                    break;
                                }
                                break;
                            }
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.Label:
                            // A label may carry its category either in TextId_XPath or in
                            // GTTextId_Base. Both are checked, and a match in GTTextId_Base
                            // overrides the result from TextId_XPath.
                            XmlStateMachine_Label label = this.GetLabel(targetObject);
                            if (label != null && label.HasCategory)
                            {
                                if (this.IsXPath(label.TextId_XPath))
                                {
                                    xpath = label.TextId_XPath;
                                    if (xpath.Contains("CategoryButtonLabelOffset"))
                                    {
                                        rc.InfoType = GigaTouchGlobal.CategoryInfoType.Message;
                                        rc.Index = this.GetCategoryIndexFromXPath(xpath);
                                        int categoryButtonLabelSetMin = this.CategoryButtonLabelSetMin;
                                        if (this.CategoryButtonLabelOffset.Count > rc.Index)
                                        {
                                            int num = this.CategoryButtonLabelOffset[rc.Index];
                                        }
                                    }
                                }
                                if (this.IsXPath(label.GTTextId_Base))
                                {
                                    xpath = label.GTTextId_Base;
                                    if (xpath.Contains("CategoryButtonLabelOffset"))
                                    {
                                        rc.InfoType = GigaTouchGlobal.CategoryInfoType.Message;
                                        rc.Index = this.GetCategoryIndexFromXPath(xpath);
                                        int categoryButtonLabelSetMin = this.CategoryButtonLabelSetMin;
                                        if (this.CategoryButtonLabelOffset.Count > rc.Index)
                                        {
                                            int num = this.CategoryButtonLabelOffset[rc.Index];
                                        }
                                    }
                                    break;
                                }
                                break;
                            }
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
                            // A picture box is classified only when it has a category flag and an
                            // XPath; the picture-offset token yields Main and the brand-offset
                            // token yields Brand.
                            XmlStateMachine_PictureBox pictureBox = this.GetPictureBox(targetObject);
                            if (pictureBox != null && pictureBox.HasCategory && this.IsXPath(pictureBox.PictureId_XPath))
                            {
                                xpath = pictureBox.PictureId_XPath;
                                if (xpath.Contains("CategoryButtonPictureOffset"))
                                {
                                    rc.InfoType = GigaTouchGlobal.CategoryInfoType.Main;
                                    rc.Index = this.GetCategoryIndexFromXPath(xpath);
                                    if (xpath.Contains("CategoryButtonPictureSetMinDisabili"))
                                    {
                                        int categoryButtonPictureSetMinDisabili = this.CategoryButtonPictureSetMinDisabili;
                                    }
                                    else
                                    {
                                        int categoryButtonPictureSetMin = this.CategoryButtonPictureSetMin;
                                    }
                                    if (this.CategoryButtonPictureOffset.Count > rc.Index)
                                    {
                                        int num = this.CategoryButtonPictureOffset[rc.Index];
                                    }
                                }
                                // Tested after the picture-offset check, so an XPath holding both
                                // tokens ends as Brand.
                                if (xpath.Contains("CategoryButtonBrandOffset"))
                                {
                                    rc.InfoType = GigaTouchGlobal.CategoryInfoType.Brand;
                                    rc.Index = this.GetCategoryIndexFromXPath(xpath);
                                    int categoryButtonBrandSetMin = this.CategoryButtonBrandSetMin;
                                    if (this.CategoryButtonBrandOffset.Count > rc.Index)
                                    {
                                        int num = this.CategoryButtonBrandOffset[rc.Index];
                                        break;
                                    }
                                    break;
                                }
                                break;
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The return code of WriteException is ignored here because the method returns a
                // CategoryInfo, not a code.
                GigaTouchGlobal.WriteException(ex);
            }
            return rc;
        }

        /// <summary>
        /// Returns the integer between the bracket and the next ']', searching first after
        /// "Offset[" and then after "nabled["; both markers are seven characters, hence the +7. For
        /// example, "...CategoryButtonPictureOffset[3]" gives 3, and "...CategoryButtonEnabled[12]"
        /// gives 12. It returns -1 when neither marker is found or no ']' follows it. Non-numeric
        /// text in the brackets makes int.Parse throw, and the exception reaches the caller's
        /// catch.
        /// </summary>
        private int GetCategoryIndexFromXPath(string pExpression)
        {
            int num = -1;
            int startIndex = -1;
            int startIndex1 = -1;
            // An empty expression skips the first search, and the "nabled[" search on it then
            // finds nothing, so the result is -1.
            if (pExpression != "")
                startIndex = pExpression.IndexOf("Offset[");
            if (startIndex == -1)
                startIndex = pExpression.IndexOf("nabled[");
            // The ']' is searched from the marker position, so a closing bracket earlier in the
            // string is not taken.
            if (startIndex >= 0)
                startIndex1 = pExpression.IndexOf(']', startIndex);
            if (startIndex1 >= 0)
                num = int.Parse(pExpression.Substring(startIndex + 7, startIndex1 - startIndex - 7));
            return num;
        }

        /// <summary>
        /// Looks up a category slot by button id and returns its data through the out arguments.
        /// The shared set minimums and set lengths are returned whatever the id, and the
        /// slot-specific values are filled only when the id is found.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetCategoryInfo(
          int pButtonId,
          out int pIndex,
          out int pPictureBase,
          out int pDisabledPictureBase,
          out int pPictureOffset,
          out int pPictureNumebr,
          out int pBrandBase,
          out int pBrandOffset,
          out int pBrandNumebr,
          out int pTextBase,
          out int pTextOffset,
          out int pTextNumber,
          out bool pEnabled)
        {
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            // All outs are assigned before the try, so they hold defined values even when the
            // search throws. The defaults are -1 for the index and offsets and false for enabled;
            // the bases and lengths come from the shared set values.
            pIndex = -1;
            pEnabled = false;
            pPictureBase = this.CategoryButtonPictureSetMin;
            pDisabledPictureBase = this.CategoryButtonPictureSetMinDisabili;
            pPictureOffset = -1;
            pPictureNumebr = this.CategoryButtonPictureSetLength;
            pBrandBase = this.CategoryButtonBrandSetMin;
            pBrandOffset = -1;
            pBrandNumebr = this.CategoryButtonBrandSetLength;
            pTextBase = this.CategoryButtonLabelSetMin;
            pTextOffset = -1;
            pTextNumber = this.CategoryButtonLabelSetLength;
            try
            {
                // An id of -1 is treated as "no button" and returns the defaults without
                // searching.
                if (pButtonId != -1)
                {
                    // The search runs over the first CategoryButtonNum slots of the backing lists,
                    // and the first slot with a matching id wins when ids repeat. An unknown id
                    // leaves pIndex at -1.
                    for (int index = 0; index < this.CategoryButtonNum; ++index)
                    {
                        // These backing lists are indexed without a Count check, so
                        // CategoryButtonNum larger than a list throws. That exception is caught
                        // below and turned into the return code.
                        if (this.categoryButtonIds[index] == pButtonId)
                        {
                            pIndex = index;
                            pEnabled = this.categoryButtonEnabled[index];
                            pPictureOffset = this.categoryButtonPictureOffset[index];
                            pBrandOffset = this.categoryButtonBrandOffset[index];
                            pTextOffset = this.categoryButtonLabelOffset[index];
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Outs written before the exception keep their values, so a caller should check rc
                // before using them.
                rc = GigaTouchGlobal.WriteException(ex);
            }
            return rc;
        }
    }
}
