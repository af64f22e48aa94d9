/*
 * Finds which battery promo slot a screen object belongs to by looking for promo tokens in the
 * XPath expressions of buttons, picture boxes and labels. It then reads the matching entries from
 * the per-slot promo lists kept elsewhere in MMI. GetBatteryPromo_EntireBatteryPromoButton gathers
 * enabled state, button id, and picture and text base ids and offsets for a whole promo button,
 * calling itself to climb from a child picture box or label to its Button container.
 * GetBatteryPromo_ThisObjectOnly classifies one object as an Enabled, Main or Message promo part
 * and reports its slot. Both rely on GetBatteryPromoIndexFromXPath to pull the slot number out of
 * the bracketed index in the expression.
 */
using System;
using GigaTouch.XmlConversion;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        #region Battery Promo
        /// <summary>
        /// Fills the ref outputs for the promo button that owns targetObject and returns Ok unless
        /// an exception is caught. The outputs are both input and state: a pIndex of -1 means the
        /// slot is still unknown and is parsed from the first matching XPath, and every later
        /// lookup, including those in the recursive call, reuses that index. The base id outputs
        /// are scan guards: a value other than -1 ends the picture or label scan before it reads
        /// anything, so callers pass -1 to have them filled.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetBatteryPromo_EntireBatteryPromoButton(
            StateMachineObjectDefinition targetObject, 
            ref int pIndex, 
            ref int pButtonId, 
            ref int pPictureBaseId, 
            ref int pDisabledPictureBaseId, 
            ref int pPictureOffset, 
            ref int pPictureNumber, 
            ref int pTextBaseId, 
            ref int pTextOffset, 
            ref int pTextNumber,
            ref bool pEnabled)
        {
            // Stays Ok when the object is not a promo part; only a caught exception or the result
            // of the recursive call replaces it.
            GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
            // Shared by the visibility, picture and label checks below, and each check overwrites
            // it with the XPath it is examining.
            string expression = "";
            try
            {
                // A null target returns Ok with every output left as the caller passed it.
                if(targetObject != null)
                {
                    // Screen object types not listed here fall through, returning Ok with nothing
                    // set.
                    switch(targetObject.Type)
                    {
                        case GigaTouchGlobal.PreviewableScreenObject.Button:
                        case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                            {
                                XmlStateMachine_Button parent = (XmlStateMachine_Button)GetButton(targetObject);
                                if(parent != null)
                                {
                                    // Buttons without a promo are skipped entirely, so their
                                    // outputs stay unchanged.
                                    if(parent.HasBatteryPromo)
                                    {
                                        if (IsXPath(parent.IsVisible_XPath(null)))
                                        {
                                            expression = parent.IsVisible_XPath(null);
                                            // The visibility XPath is where the enabled flag
                                            // lives, so this token decides whether it can supply
                                            // the slot index and the enabled state.
                                            if (expression.Contains("PromoButtonEnabled"))
                                            {
                                                // Parses only when no slot is known yet, so an index
                                                // passed in by the caller wins over the one written
                                                // in this expression.
                                                if (pIndex == -1)
                                                    pIndex = GetBatteryPromoIndexFromXPath(expression);
                                                // Each Count comparison keeps the read within the
                                                // list. For example, with Count 3 and pIndex 3 the
                                                // read is skipped and pEnabled keeps its previous
                                                // value.
                                                if(BatteryPromoButtonEnabled.Count > pIndex)
                                                    pEnabled = BatteryPromoButtonEnabled[pIndex];
                                                if (BatteryPromoButtonIds.Count > pIndex)
                                                    pButtonId = BatteryPromoButtonIds[pIndex];
                                            }
                                        }
                                        // Scans the button's picture boxes for the one whose
                                        // picture id is driven by the promo picture offset.
                                        if(parent.PictureBoxes != null)
                                        {
                                            for(int i = 0; i < parent.PictureBoxes.Count; i++)
                                            {
                                                // Tested at the top of each pass, so once a picture
                                                // box has set either base id, the next pass ends the
                                                // loop and only the first matching picture box is
                                                // used.
                                                if (pPictureBaseId != -1 || pDisabledPictureBaseId != -1)
                                                    break;
                                                if (IsXPath(parent.PictureBoxes[i].PictureId_XPath))
                                                {
                                                    expression = parent.PictureBoxes[i].PictureId_XPath;
                                                    if(expression.Contains("PromoButtonPictureOffset"))
                                                    {
                                                        // A picture XPath that also names the disabled
                                                        // picture set fills the disabled base id instead of
                                                        // the normal one. Both read their offset from the
                                                        // same per-slot list.
                                                        if(expression.Contains("PromoButtonPictureSetMinDisabili"))
                                                        {
                                                            pDisabledPictureBaseId = BatteryPromoButtonPictureSetMinDisabili;
                                                        }
                                                        else
                                                        {
                                                            pPictureBaseId = BatteryPromoButtonPictureSetMin;
                                                        }
                                                        // Here the slot comes from the picture XPath only if
                                                        // neither the caller nor the visibility XPath
                                                        // supplied one.
                                                        if (pIndex == -1)
                                                            pIndex = GetBatteryPromoIndexFromXPath(expression);
                                                        if (BatteryPromoButtonPictureOffset.Count > pIndex)
                                                            pPictureOffset = BatteryPromoButtonPictureOffset[pIndex];
                                                        if (BatteryPromoButtonIds.Count > pIndex)
                                                            pButtonId = BatteryPromoButtonIds[pIndex];
                                                    }
                                                }
                                            }
                                        }
                                        // Scans the button's labels in the same way to find the
                                        // text driven by the promo label offset.
                                        if (parent.Labels != null)
                                        {
                                            for (int i = 0; i < parent.Labels.Count; i++)
                                            {
                                                // As with pictures, the first matching label sets
                                                // pTextBaseId, and the next pass stops the loop.
                                                if (pTextBaseId != -1)
                                                    break;
                                                if (IsXPath(parent.Labels[i].TextId_XPath))
                                                {
                                                    expression = parent.Labels[i].TextId_XPath;
                                                    if (expression.Contains("PromoButtonLabelOffset"))
                                                    {
                                                        pTextBaseId = BatteryPromoButtonLabelSetMin;
                                                        if (pIndex == -1)
                                                            pIndex = GetBatteryPromoIndexFromXPath(expression);
                                                        if (BatteryPromoButtonLabelOffset.Count > pIndex)
                                                            pTextOffset = BatteryPromoButtonLabelOffset[pIndex];
                                                        if (BatteryPromoButtonIds.Count > pIndex)
                                                            pButtonId = BatteryPromoButtonIds[pIndex];
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        // A picture box is not itself the promo button. If it sits inside a Button
                        // container with a valid id, the lookup repeats on a definition built from
                        // its ScreenId, Container and Keyboard, so that the outputs describe the
                        // whole button.
                        case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
                            {
                                if (targetObject.ContainerType == GigaTouchGlobal.PreviewableScreenObject.Button && targetObject.ContainerId != -1)
                                {
                                    // The outputs pass by reference, so the container call fills
                                    // the caller's own variables, and its return code becomes this
                                    // call's result.
                                    rc = GetBatteryPromo_EntireBatteryPromoButton(
                                        new StateMachineObjectDefinition(targetObject.ScreenId, targetObject.Container, targetObject.Keyboard), 
                                        ref pIndex, 
                                        ref pButtonId, 
                                        ref pPictureBaseId, 
                                        ref pDisabledPictureBaseId, 
                                        ref pPictureOffset, 
                                        ref pPictureNumber, 
                                        ref pTextBaseId, 
                                        ref pTextOffset, 
                                        ref pTextNumber,
                                        ref pEnabled);
                                }
                            }
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.Label:
                            {
                                // Same container hop as for picture boxes. A label whose container
                                // is not typed Button, or has id -1, leaves everything unchanged.
                                if (targetObject.ContainerType == GigaTouchGlobal.PreviewableScreenObject.Button && targetObject.ContainerId != -1)
                                {
                                    rc = GetBatteryPromo_EntireBatteryPromoButton(
                                        new StateMachineObjectDefinition(targetObject.ScreenId, targetObject.Container, targetObject.Keyboard),
                                        ref pIndex,
                                        ref pButtonId,
                                        ref pPictureBaseId,
                                        ref pDisabledPictureBaseId,
                                        ref pPictureOffset,
                                        ref pPictureNumber,
                                        ref pTextBaseId,
                                        ref pTextOffset,
                                        ref pTextNumber,
                                        ref pEnabled);
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the lookups, including a failed index parse, is logged and its
                // code returned. Outputs already set before the throw keep their values.
                rc = GigaTouchGlobal.WriteException(ex);
            }
            return rc;
        }
        /// <summary>
        /// Describes only the given object: which promo part it is and its slot index, without
        /// following its container. When nothing matches, the info is returned as freshly
        /// constructed.
        /// </summary>
        public BatteryPromoInfo GetBatteryPromo_ThisObjectOnly(StateMachineObjectDefinition targetObject)
        {
            string expression = "";
            BatteryPromoInfo info = new BatteryPromoInfo();
            try
            {
                if (targetObject != null)
                {
                    // Object types other than the three handled here return the unfilled info.
                    switch (targetObject.Type)
                    {
                        case GigaTouchGlobal.PreviewableScreenObject.Button:
                        case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
                            {
                                XmlStateMachine_Button button = (XmlStateMachine_Button)GetButton(targetObject);
                                if (button != null)
                                {
                                    if (button.HasBatteryPromo)
                                    {
                                        // The visibility XPath is the lowest-priority source for a
                                        // button, because the picture XPath check below overwrites
                                        // it whenever it is present.
                                        if (IsXPath(button.IsVisible_XPath(null)))
                                        {
                                            expression = button.IsVisible_XPath(null);
                                        }
                                        // This check has no empty test, so a picture XPath always
                                        // replaces the visibility one. The later sources are tried
                                        // only while nothing has been found: the pressed picture,
                                        // then the first picture box XPath, then the first label
                                        // XPath.
                                        if (IsXPath(button.PictureId_XPath))
                                        {
                                            expression = button.PictureId_XPath;
                                        }
                                        if (expression == "")
                                        {
                                            if (IsXPath(button.PressedPictureId_XPath))
                                            {
                                                expression = button.PressedPictureId_XPath;
                                            }
                                        }
                                        if(expression == "")
                                        {
                                            if (button.PictureBoxes != null)
                                            {
                                                // The loop breaks at the first picture box with an
                                                // XPath id, whether or not it carries a promo token.
                                                for (int i = 0; i < button.PictureBoxes.Count; i++)
                                                {
                                                    if (IsXPath(button.PictureBoxes[i].PictureId_XPath))
                                                    {
                                                        expression = button.PictureBoxes[i].PictureId_XPath;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        if (expression == "")
                                        {
                                            if (button.Labels != null)
                                            {
                                                for (int i = 0; i < button.Labels.Count; i++)
                                                {
                                                    if (IsXPath(button.Labels[i].TextId_XPath))
                                                    {
                                                        expression = button.Labels[i].TextId_XPath;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        // The token checks below are independent ifs in Enabled,
                                        // Main, Message order. An expression holding several
                                        // tokens ends up with the last matching type, and the
                                        // index is parsed from the same expression each time.
                                        if (expression != "")
                                        {
                                            if (expression.Contains("PromoButtonEnabled"))
                                            {
                                                info.InfoType = GigaTouchGlobal.BatteryPromoInfoType.Enabled;
                                                // The index is -1 when the expression has neither an
                                                // Offset[ nor an nabled[ marker.
                                                info.Index = GetBatteryPromoIndexFromXPath(expression);
                                                if (BatteryPromoButtonEnabled.Count > info.Index)
                                                    _ = BatteryPromoButtonEnabled[info.Index];
                                            }
                                            if (expression.Contains("PromoButtonPictureOffset"))
                                            {
                                                info.InfoType = GigaTouchGlobal.BatteryPromoInfoType.Main;
                                                info.Index = GetBatteryPromoIndexFromXPath(expression);
                                                // The disabled and normal picture sets both classify
                                                // as Main; the branch only affects which set value
                                                // is read.
                                                if (expression.Contains("PromoButtonPictureSetMinDisabili"))
                                                {
                                                    _ = BatteryPromoButtonPictureSetMinDisabili;
                                                }
                                                else
                                                {
                                                    _ = BatteryPromoButtonPictureSetMin;
                                                }
                                                if (BatteryPromoButtonPictureOffset.Count > info.Index)
                                                    _ = BatteryPromoButtonPictureOffset[info.Index];
                                            }
                                            if (expression.Contains("PromoButtonLabelOffset"))
                                            {
                                                info.InfoType = GigaTouchGlobal.BatteryPromoInfoType.Message;
                                                info.Index = GetBatteryPromoIndexFromXPath(expression);
                                                _ = BatteryPromoButtonLabelSetMin;
                                                if (BatteryPromoButtonLabelOffset.Count > info.Index)
                                                    _ = BatteryPromoButtonLabelOffset[info.Index];
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.Label:
                            {
                                XmlStateMachine_Label label = (XmlStateMachine_Label)GetLabel(targetObject);
                                if(label != null)
                                {
                                    if(label.HasBatteryPromo)
                                    {
                                        // Both label sources are checked. If each carries the
                                        // label-offset token, the type and index come from
                                        // GTTextId_Base, because it is examined second.
                                        if (IsXPath(label.TextId_XPath))
                                        {
                                            expression = label.TextId_XPath;
                                            if (expression.Contains("PromoButtonLabelOffset"))
                                            {
                                                info.InfoType = GigaTouchGlobal.BatteryPromoInfoType.Message;
                                                info.Index = GetBatteryPromoIndexFromXPath(expression);
                                                _ = BatteryPromoButtonLabelSetMin;
                                                if (BatteryPromoButtonLabelOffset.Count > info.Index)
                                                    _ = BatteryPromoButtonLabelOffset[info.Index];
                                            }
                                        }
                                        if(IsXPath(label.GTTextId_Base))
                                        {
                                            expression = label.GTTextId_Base;
                                            if (expression.Contains("PromoButtonLabelOffset"))
                                            {
                                                info.InfoType = GigaTouchGlobal.BatteryPromoInfoType.Message;
                                                info.Index = GetBatteryPromoIndexFromXPath(expression);
                                                _ = BatteryPromoButtonLabelSetMin;
                                                if (BatteryPromoButtonLabelOffset.Count > info.Index)
                                                    _ = BatteryPromoButtonLabelOffset[info.Index];
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
                            {
                                XmlStateMachine_PictureBox pictureBox = (XmlStateMachine_PictureBox)GetPictureBox(targetObject);
                                if(pictureBox != null)
                                {
                                    // A picture box needs both the promo flag and an XPath picture
                                    // id, and only the picture-offset token classifies it, always
                                    // as Main.
                                    if(pictureBox.HasBatteryPromo && IsXPath(pictureBox.PictureId_XPath))
                                    {
                                        expression = pictureBox.PictureId_XPath;
                                        if(expression.Contains("PromoButtonPictureOffset"))
                                        {
                                            info.InfoType = GigaTouchGlobal.BatteryPromoInfoType.Main;
                                            info.Index = GetBatteryPromoIndexFromXPath(expression);
                                            if (expression.Contains("PromoButtonPictureSetMinDisabili"))
                                            {
                                                _ = BatteryPromoButtonPictureSetMinDisabili;
                                            }
                                            else
                                            {
                                                _ = BatteryPromoButtonPictureSetMin;
                                            }
                                            if (BatteryPromoButtonPictureOffset.Count > info.Index)
                                                _ = BatteryPromoButtonPictureOffset[info.Index];
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is only logged and its return code dropped, so the caller still
                // receives the info as far as it was filled.
                GigaTouchGlobal.WriteException(ex);
            }
            return info;
        }

        /// <summary>
        /// Extracts the number between the brackets after Offset[ or nabled[ in the expression. It
        /// returns -1 when neither marker is present or no closing bracket follows the marker.
        /// </summary>
        private int GetBatteryPromoIndexFromXPath(string pExpression)
        {
            int index = -1;
            int startIndex = -1; int endIndex = -1;
            // Offset[ is searched first, so an expression that carries both markers yields the
            // offset index. An empty expression skips straight to the second search, which also
            // fails, giving -1.
            if (pExpression != "")
                startIndex = pExpression.IndexOf("Offset[");
            if (startIndex == -1)
                startIndex = pExpression.IndexOf("nabled[");
            // The closing bracket is searched from the marker onward, so any brackets earlier in
            // the expression are ignored.
            if (startIndex >= 0)
                endIndex = pExpression.IndexOf(']', startIndex);
            if (endIndex >= 0)
                index = Int32.Parse(pExpression.Substring(startIndex + 7, endIndex - startIndex - 7));
            return index;
        }
        #endregion
    }
}
