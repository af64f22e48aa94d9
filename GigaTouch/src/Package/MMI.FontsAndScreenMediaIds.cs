/*
 * Finds the font used by screen objects and keeps the shared Fonts.Fonts list free of duplicate
 * entries. It also turns a font ID into a System.Drawing font with fallbacks, and gathers the
 * message, picture and animation IDs that a screen's content refers to. AddFont first asks
 * GetFontId(XmlGlobal_Font) for an equal entry to reuse, and only then asks GetFreeFontId for a
 * new ID. The three screen collectors share one pattern: fetch the screen's content, walk its
 * objects by ObjectType, and add each ID that is not -1 and not already present. Several methods
 * catch exceptions and return what WriteException gives back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.XmlConversion;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        #region Methods

        #region Fonts

        /// <summary>
        /// Gets via name and ID the font that matches the XmlObject passed
        /// </summary>
        /// <param name="targetObject">the object whose font you want</param>
        /// <param name="pFontId">the ID of the font (-1 if error)</param>
        /// <returns></returns>
        public RetCodes GetFontId(StateMachineObjectDefinition targetObject, out int pFontId)
        {
            // Ok is kept even when no font is found, so only pFontId == -1 tells the caller that
            // the object type is not handled or that the object lookup returned null.
            RetCodes result = RetCodes.Ok;
            pFontId = -1;

            try
            {
                if (targetObject != null)
                {
                    // Button and SelectionButton share one branch through GetButton. Any other
                    // type, such as PictureBox, falls to default and leaves pFontId at -1.
                    switch (targetObject.Type)
                    {
                        case PreviewableScreenObject.Button:
                        case PreviewableScreenObject.SelectionButton:
                            XmlStateMachine_Button button = GetButton(targetObject);
                            if (button != null) { pFontId = button.FontId; }
                            break;
                        case PreviewableScreenObject.Label:
                            XmlStateMachine_Label label = GetLabel(targetObject);
                            if (label != null) { pFontId = label.FontId; }
                            break;
                        case PreviewableScreenObject.DateTime:
                            XmlStateMachine_DateTime dateTime = GetDateTime(targetObject);
                            if (dateTime != null) { pFontId = dateTime.FontId; }
                            break;
                        case PreviewableScreenObject.LabelChar:
                            XmlStateMachine_LabelChar labelChar = GetLabelChar(targetObject);
                            if (labelChar != null) { pFontId = labelChar.FontId; }
                            break;
                        case PreviewableScreenObject.Slider:
                            XmlStateMachine_Slider slider = GetSlider(targetObject);
                            if (slider != null) { pFontId = slider.FontId; }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception e) { result = WriteException(e); }

            return result;
        }

        /// <summary>
        /// Gets via ID the Id of the font that has the same properties as the one passed
        /// </summary>
        /// <param name="pModelFont">model font</param>
        /// <param name="pResultFontId">output integer. The id of the model font. =-1 if error</param>
        /// <returns></returns>
        public RetCodes GetFontId(XmlGlobal_Font pModelFont, out int pResultFontId)
        {
            RetCodes result = RetCodes.Ok;
            XmlGlobal_Font tmpFont = null;
            pResultFontId = -1;

            try
            {
                // A null model or a missing list returns Ok with -1, the same as no match. Callers
                // such as AddFont must therefore test the ID rather than the return code.
                if (pModelFont != null && Fonts != null && Fonts.Fonts != null)
                {
                    // List.Find returns the first entry whose eight visual properties all equal
                    // the model's. Id is not compared, so a model with any Id matches a stored
                    // font that looks the same. Example: a model identical in all eight properties
                    // to stored font 5 yields pResultFontId 5.
                    tmpFont = Fonts.Fonts.Find(f => f.Name == pModelFont.Name &&
                                                f.Size == pModelFont.Size &&
                                                f.SizeUm == pModelFont.SizeUm &&
                                                f.Bold == pModelFont.Bold &&
                                                f.Italic == pModelFont.Italic &&
                                                f.Strikeout == pModelFont.Strikeout &&
                                                f.Underline == pModelFont.Underline &&
                                                f.RgbColor == pModelFont.RgbColor);
                    // Find returns null on no match, which leaves the -1 in place.
                    if (tmpFont != null)
                    {
                        pResultFontId = tmpFont.Id;
                    }
                }
            }
            catch (Exception e) { result = WriteException(e); }

            return result;
        }

        /// <summary>
        /// Gets the next available font Id if one exists. -1 if error
        /// </summary>
        /// <param name="pResultFontId">output integer. The id of the new font. =-1 if error</param>
        /// <returns></returns>
        public RetCodes GetFreeFontId(out int pResultFontId)
        {
            RetCodes result = RetCodes.Ok;
            Boolean found = false;
            pResultFontId = -1;

            try
            {
                if (Fonts != null && Fonts.Fonts != null)
                {
                    // Tries candidate IDs 1 through 1998 in order and returns the smallest one
                    // that no font uses, so gaps in the numbering are filled first and 0 is never
                    // handed out. Example: stored IDs {1, 2, 4} give 3; an empty list gives 1.
                    for (int i = 1; i < 1999; i++)
                    {
                        // A linear search over every font for each candidate; found records a hit
                        // for the current candidate.
                        for (int j = 0; j < Fonts.Fonts.Count; j++)
                        {
                            if (Fonts.Fonts[j].Id == i)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            pResultFontId = i;
                            break;
                        }
                        else
                        {
                            // found is shared across candidates, so it must be reset here.
                            // Otherwise every later candidate would look taken.
                            found = false;
                        }
                    }
                    // The search ends with -1, which becomes Fail, only when every ID from 1 to
                    // 1998 is taken. A null list skips this and returns Ok with -1.
                    if (pResultFontId == -1)
                    {
                        result = RetCodes.Fail;
                    }
                }
            }
            catch (Exception e) { result = WriteException(e); }

            return result;
        }

        /// <summary>
        /// Add the passed font to the list.
        /// </summary>
        /// <param name="pModelFont">the font you want to save in the global paramters</param>
        /// <param name="pResultFontId">output integer. The id of the new font. =-1 if error</param>
        /// <returns></returns>
        public RetCodes AddFont(XmlGlobal_Font pModelFont, out int pResultFontId)
        {
            RetCodes result = RetCodes.Ok;
            pResultFontId = -1;

            try
            {
                if (pModelFont != null && Fonts != null && Fonts.Fonts != null)
                {
                    // An equal font already in the list wins: its ID is returned, nothing is added
                    // and the edited flag is not set.
                    result = GetFontId(pModelFont, out pResultFontId);
                    if (result == RetCodes.Ok && pResultFontId == -1)
                    {
                        // A Fail from GetFreeFontId passes straight out with pResultFontId -1 and
                        // the list unchanged.
                        result = GetFreeFontId(out pResultFontId);
                        if (result == RetCodes.Ok)
                        {
                            // The caller's object itself gets the new Id and is stored by
                            // reference. Any later change the caller makes to pModelFont therefore
                            // also changes the stored font.
                            pModelFont.Id = pResultFontId;
                            Fonts.Fonts.Add(pModelFont);
                            // The global XML is marked as edited only when the list actually grew.
                            GlobalXml.SetEdited(true);
                        }
                    }
                }
            }
            catch (Exception e) { result = WriteException(e); }

            return result;
        }

        /// <summary>
        /// Get font(s) used for object
        /// </summary>
        /// <param name="targetObject">the object whose font you want</param>
        /// <param name="pFont">return font. If no font was set (or was set to -1) then returns null</param>
        /// <returns></returns>
        public RetCodes GetFont(StateMachineObjectDefinition targetObject, out XmlGlobal_Font pFont)
        {
            RetCodes result = RetCodes.Ok;
            int fontId = -1;
            pFont = null;

            // GetFontId supplies the ID, then a linear scan takes the first entry with that ID.
            // When the object has no font (-1), pFont stays null unless some entry carries Id -1.
            result = GetFontId(targetObject, out fontId);
            if (result == RetCodes.Ok && Fonts != null && Fonts.Fonts != null)
            {
                for (int i = 0; i < Fonts.Fonts.Count; i++)
                {
                    if (Fonts.Fonts[i].Id == fontId)
                    {
                        pFont = Fonts.Fonts[i];
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Retrieves a system.drawing.font from the FontId. This allow for default font to be used in case a font is not existing.
        /// </summary>
        /// <param name="targetFontId">Current font id</param>
        /// <param name="scrZoom">Current zoom</param>
        /// <param name="colorToUse">Retrieves the color to use. If font is not existing retrieves default: Black</param>
        /// <returns></returns>
        public Font GetFont(int targetFontId, decimal scrZoom, out System.Drawing.Color colorToUse)
        {
            // Three levels of fallback: the requested ID, then DefaultFontId, then the framework's
            // SystemFonts.DefaultFont in black.
            Font result = null;
            colorToUse = System.Drawing.Color.Black;

            // The scan stops at the first entry with the ID even if its conversion fails, so a
            // later entry with the same ID is never tried.
            for (int i = 0; i < Fonts.Fonts.Count; i++)
            {
                if (targetFontId == Fonts.Fonts[i].Id)
                {
                    // GetSystemDrawingFont receives the zoom and mmiFonts and fills both result
                    // and colorToUse. On Fail, result is cleared so that the next fallback runs.
                    if (Fonts.Fonts[i].GetSystemDrawingFont(scrZoom, mmiFonts, out result, out colorToUse) == RetCodes.Fail)
                    {
                        result = null;
                    }
                    break;
                }
            }
            // Reached when the ID is unknown or its conversion failed; DefaultFontId is then tried
            // the same way.
            if (result == null)
            {
                for (int i = 0; i < Fonts.Fonts.Count; i++)
                {
                    if (DefaultFontId == Fonts.Fonts[i].Id)
                    {
                        if (Fonts.Fonts[i].GetSystemDrawingFont(scrZoom, mmiFonts, out result, out colorToUse) == RetCodes.Fail)
                        {
                            result = null;
                        }
                        break;
                    }
                }
            }
            if (result == null)
            {
                result = System.Drawing.SystemFonts.DefaultFont;
                // The colour is forced back to black because a failed conversion above may already
                // have written a colour through the out parameter.
                colorToUse = System.Drawing.Color.Black;
            }

            return result;
        }
        #endregion

        #region Keyboards
        /// <summary>
        /// Returns the first keyboard type whose Layout equals targetLayout, or null when none
        /// matches or the collection is missing.
        /// </summary>
        public XmlStateMachine_ParameterKeyboardType GetParameterKeyboardType(int targetLayout)
        {
            XmlStateMachine_ParameterKeyboardType result = null;

            if (ParameterKeyboardTypes != null && ParameterKeyboardTypes.ParameterKeyboardTypes != null)
            {
                result = ParameterKeyboardTypes.ParameterKeyboardTypes.Find(
                    tmp => tmp.Layout == targetLayout);
            }

            return result;
        }
        
        /// <summary>
        /// Same lookup as GetParameterKeyboardType but over ContainerTypes: the first entry with a
        /// matching Layout, else null.
        /// </summary>
        public XmlStateMachine_ContainerType GetContainerType(int targetLayout)
        {
            XmlStateMachine_ContainerType result = null;

            if (ContainerTypes != null && ContainerTypes.ContainerTypes != null)
            {
                result = ContainerTypes.ContainerTypes.Find(
                    tmp => tmp.Layout == targetLayout);
            }

            return result;
        }
        #endregion

        #region StateMachineObjectParsing
        /// <summary>
        /// Builds a de-duplicated list of message IDs in the order they are first seen, skipping
        /// -1, which marks an absent message. An empty result is returned as null, so callers must
        /// check for null rather than Count.
        /// </summary>
        public RetCodes GetScreenMessageIds(int targetScreenId, ScreenVariables pScreenVariables, out List<int> messageIds)
        {
            List<XmlStateMachine_ScreenObject> objs = null;
            RetCodes result = RetCodes.Ok;

            // GetContent is called with true and with the inverse of IsDalteno; the same call is
            // repeated in the picture and animation collectors, so all three see the same objects.
            objs = this.GetScreen(targetScreenId).GetContent(true, !IsDalteno, pScreenVariables, SelectionKeyboardTypes, ParameterKeyboardTypes, ContainerTypes);

            // Created before any checks so the out parameter is always assigned, even when objs is
            // null.
            messageIds = new List<int>();

            if (result == RetCodes.Ok && objs != null)
            {
                // Missing screen variables are loaded here. A failure from GetScreenVariables
                // skips the walk, which leaves the list empty and therefore null.
                if (pScreenVariables == null)
                {
                    result = GetScreenVariables(targetScreenId, out pScreenVariables);
                }

                if (result == RetCodes.Ok)
                {
                    foreach (XmlStateMachine_ScreenObject s in objs)
                    {
                        // Only Button, Label and Slider add IDs; every other object type is
                        // ignored.
                        switch (s.ObjectType)
                        {
                            case PreviewableScreenObject.Button:
                                // A button contributes its text and its caps text, then, for each
                                // nested label, that label's text, selection name and banner
                                // range.
                                if (((XmlStateMachine_Button)s).TextId != -1 &&
                                    !messageIds.Contains(((XmlStateMachine_Button)s).TextId))
                                {
                                    messageIds.Add(((XmlStateMachine_Button)s).TextId);
                                }


                                if (((XmlStateMachine_Button)s).TextIdCaps != -1 &&
                                    !messageIds.Contains(((XmlStateMachine_Button)s).TextIdCaps))
                                {
                                    messageIds.Add(((XmlStateMachine_Button)s).TextIdCaps);
                                }

                                if (((XmlStateMachine_Button)s).Labels != null)
                                {
                                    foreach (XmlStateMachine_Label l in ((XmlStateMachine_Button)s).Labels)
                                    {
                                        if (l.TextId != -1 &&
                                            !messageIds.Contains(l.TextId))
                                        {
                                            messageIds.Add(l.TextId);
                                        }

                                        if (l.SelectionNameTextId != -1 &&
                                            !messageIds.Contains(l.SelectionNameTextId))
                                        {
                                            messageIds.Add(l.SelectionNameTextId);
                                        }

                                        // get dynamic message
                                        if (l.GTFirstBannerId != -1)
                                        {
                                            // Every ID in the inclusive range is added; for
                                            // example, first 10 and last 12 add 10, 11 and 12. If
                                            // the last bound is below the first, the loop adds
                                            // nothing.
                                            for (int i = l.GTFirstBannerId; i <= l.GTLastBannerId; i++)
                                            {
                                                if (!messageIds.Contains(i))
                                                {
                                                    messageIds.Add(i);
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            // A standalone label contributes one source only, in this order of
                            // priority: a banner range when both bounds are set, else its
                            // selection name, else its text. Example: first 5, last -1 and
                            // SelectionNameTextId 7 skips the range and adds only 7.
                            case PreviewableScreenObject.Label:
                                // get dynamic message
                                if (((XmlStateMachine_Label)s).GTFirstBannerId != -1 && ((XmlStateMachine_Label)s).GTLastBannerId != -1)
                                {
                                    for (int i = ((XmlStateMachine_Label)s).GTFirstBannerId; i <= ((XmlStateMachine_Label)s).GTLastBannerId; i++)
                                    {
                                        if (!messageIds.Contains(i))
                                        {
                                            messageIds.Add(i);
                                        }
                                    }
                                }
                                else if (((XmlStateMachine_Label)s).SelectionNameTextId != -1)
                                {
                                    if (!messageIds.Contains(((XmlStateMachine_Label)s).SelectionNameTextId))
                                    {
                                        messageIds.Add(((XmlStateMachine_Label)s).SelectionNameTextId);
                                    }
                                }
                                else if (((XmlStateMachine_Label)s).TextId != -1 &&
                                        !messageIds.Contains(((XmlStateMachine_Label)s).TextId))
                                {
                                    messageIds.Add(((XmlStateMachine_Label)s).TextId);
                                }
                                break;
                            // A slider adds its minimum, maximum and description message IDs, each
                            // only once.
                            case PreviewableScreenObject.Slider:
                                if (((XmlStateMachine_Slider)s).MinimumId != -1 &&
                                    !messageIds.Contains(((XmlStateMachine_Slider)s).MinimumId))
                                {
                                    messageIds.Add(((XmlStateMachine_Slider)s).MinimumId);
                                }

                                if (((XmlStateMachine_Slider)s).MaximumId != -1 &&
                                    !messageIds.Contains(((XmlStateMachine_Slider)s).MaximumId))
                                {
                                    messageIds.Add(((XmlStateMachine_Slider)s).MaximumId);
                                }

                                if (((XmlStateMachine_Slider)s).DescriptionId != -1 &&
                                    !messageIds.Contains(((XmlStateMachine_Slider)s).DescriptionId))
                                {
                                    messageIds.Add(((XmlStateMachine_Slider)s).DescriptionId);
                                }
                                break;
                        }
                    }
                }
            }

            if (messageIds.Count == 0)
            {
                messageIds = null;
            }

            return result;
        }

        /// <summary>
        /// Same walk as GetScreenMessageIds, but for picture IDs. The background ID from
        /// GetBackgroundId goes in first without the -1 or duplicate check, so the list always
        /// holds at least one entry and is not turned into null. Later IDs equal to it are skipped.
        /// </summary>
        public RetCodes GetScreenPictureIds(int targetScreenId, ScreenVariables pScreenVariables, out List<int> pictureIds)
        {
            List<XmlStateMachine_ScreenObject> objs = null;
            RetCodes result = RetCodes.Ok;

            objs = this.GetScreen(targetScreenId).GetContent(true, !IsDalteno, pScreenVariables, SelectionKeyboardTypes, ParameterKeyboardTypes, ContainerTypes);

            pictureIds = new List<int>();

            if (result == RetCodes.Ok)
            {
                pictureIds.Add(GetBackgroundId(targetScreenId)); // screen background image

                if (objs != null)
                {
                    if (pScreenVariables == null)
                    {
                        result = GetScreenVariables(targetScreenId, out pScreenVariables);
                    }

                    if (result == RetCodes.Ok)
                    {
                        foreach (XmlStateMachine_ScreenObject s in objs)
                        {
                            switch (s.ObjectType)
                            {
                                // A button adds its normal and pressed pictures, then the picture
                                // of every nested picture box.
                                case PreviewableScreenObject.Button:
                                    if (((XmlStateMachine_Button)s).PictureId != -1 &&
                                        !pictureIds.Contains(((XmlStateMachine_Button)s).PictureId))
                                    {
                                        pictureIds.Add(((XmlStateMachine_Button)s).PictureId);
                                    }
                                    if (((XmlStateMachine_Button)s).PressedPictureId != -1 &&
                                        !pictureIds.Contains(((XmlStateMachine_Button)s).PressedPictureId))
                                    {
                                        pictureIds.Add(((XmlStateMachine_Button)s).PressedPictureId);
                                    }

                                    if (((XmlStateMachine_Button)s).PictureBoxes != null)
                                    {
                                        foreach (XmlStateMachine_PictureBox pb in ((XmlStateMachine_Button)s).PictureBoxes)
                                        {
                                            if (pb.PictureId != -1 && !pictureIds.Contains(pb.PictureId))
                                            {
                                                pictureIds.Add(pb.PictureId);
                                            }
                                        }
                                    }
                                    break;
                                case PreviewableScreenObject.PictureBox:
                                    if (((XmlStateMachine_PictureBox)s).PictureId != -1 &&
                                        !pictureIds.Contains(((XmlStateMachine_PictureBox)s).PictureId))
                                    {
                                        pictureIds.Add(((XmlStateMachine_PictureBox)s).PictureId);
                                    }
                                    break;
                                // A progress bar adds its back and front pictures; a slider,
                                // further down, adds back, front and cursor images.
                                case PreviewableScreenObject.ProgressBar:
                                    if (((XmlStateMachine_ProgressBar)s).BackPictureId != -1 &&
                                        !pictureIds.Contains(((XmlStateMachine_ProgressBar)s).BackPictureId))
                                    {
                                        pictureIds.Add(((XmlStateMachine_ProgressBar)s).BackPictureId);
                                    }

                                    if (((XmlStateMachine_ProgressBar)s).FrontPictureId != -1 &&
                                        !pictureIds.Contains(((XmlStateMachine_ProgressBar)s).FrontPictureId))
                                    {
                                        pictureIds.Add(((XmlStateMachine_ProgressBar)s).FrontPictureId);
                                    }
                                    break;
                                case PreviewableScreenObject.Slider:
                                    if (((XmlStateMachine_Slider)s).BackImageId != -1 &&
                                        !pictureIds.Contains(((XmlStateMachine_Slider)s).BackImageId))
                                    {
                                        pictureIds.Add(((XmlStateMachine_Slider)s).BackImageId);
                                    }
                                    if (((XmlStateMachine_Slider)s).FrontImageId != -1 &&
                                        !pictureIds.Contains(((XmlStateMachine_Slider)s).FrontImageId))
                                    {
                                        pictureIds.Add(((XmlStateMachine_Slider)s).FrontImageId);
                                    }
                                    if (((XmlStateMachine_Slider)s).CursorImageId != -1 &&
                                        !pictureIds.Contains(((XmlStateMachine_Slider)s).CursorImageId))
                                    {
                                        pictureIds.Add(((XmlStateMachine_Slider)s).CursorImageId);
                                    }
                                    break;
                            }
                        }
                    }
                }
            }

            if (pictureIds.Count == 0)
            {
                pictureIds = null;
            }

            return result;
        }

        /// <summary>
        /// Collects the distinct AnimationId of every AnimationBox on the screen, skipping -1.
        /// Other objects add nothing, and an empty list comes back as null.
        /// </summary>
        public RetCodes GetScreenAnimationIds(int targetScreenId, ScreenVariables pScreenVariables, out List<int> animationIds)
        {
            List<XmlStateMachine_ScreenObject> objs = null;
            RetCodes result = RetCodes.Ok;

            objs = this.GetScreen(targetScreenId).GetContent(true, !IsDalteno, pScreenVariables, SelectionKeyboardTypes, ParameterKeyboardTypes, ContainerTypes);

            animationIds = new List<int>();

            if (result == RetCodes.Ok && objs != null)
            {
                if (pScreenVariables == null)
                {
                    result = GetScreenVariables(targetScreenId, out pScreenVariables);
                }

                if (result == RetCodes.Ok)
                {
                    foreach (XmlStateMachine_ScreenObject s in objs)
                    {
                        switch (s.ObjectType)
                        {
                            case PreviewableScreenObject.AnimationBox:
                                if (((XmlStateMachine_AnimationBox)s).AnimationId != -1 &&
                                    !animationIds.Contains(((XmlStateMachine_AnimationBox)s).AnimationId))
                                {
                                    animationIds.Add(((XmlStateMachine_AnimationBox)s).AnimationId);
                                }
                                break;
                        }
                    }
                }
            }

            if (animationIds.Count == 0)
            {
                animationIds = null;
            }

            return result;
        }
        #endregion

        #region StateMachines

        /// <summary>
        /// Store into the pStateMachines the various state machines list
        /// </summary>
        /// <param name="pStateMachines">Reference to EDT StateMachines list</param>
        /// <returns>Return code</returns>
        public RetCodes GetStateMachines(out List<DoubleStringAndBool> pStateMachines)
        {
            // A null StateMachines collection leaves pStateMachines null with Ok.
            RetCodes result = RetCodes.Ok;
            pStateMachines = null;

            try
            {
                if (StateMachines != null)
                {
                    pStateMachines = new List<DoubleStringAndBool>();
                    foreach (XmlStateMachine xsm in StateMachines)
                    {
                        // Each machine becomes an entry of FileCode, FileName and whether its
                        // FileCode equals CurrentStateMachineTreeNumber, kept in collection order.
                        pStateMachines.Add(new DoubleStringAndBool(xsm.FileCode,
                                                                   xsm.FileName,
                                                                   CurrentStateMachineTreeNumber == xsm.FileCode));
                    }
                }
            }
            catch (Exception e) { result = WriteException(e); }

            return result;
        }
        #endregion

        #region ObjectSize
        /// <summary>
        /// Convenience overload: runs the full GetObjectSize and drops the position.
        /// </summary>
        public RetCodes GetObjectSize(StateMachineObjectDefinition targetObject, out int sizeX, out int sizeY)
        {
            RetCodes result = RetCodes.Ok;

            sizeX = 0;
            sizeY = 0;
            int posX = 0;
            int posY = 0;

            try
            {
                result = GetObjectSize(targetObject, out sizeX, out sizeY, out posX, out posY);
            }
            catch (Exception e) { result = WriteException(e); }

            return result;
        }
        /// <summary>
        /// Reports the size and position of a screen object. All four values stay zero when
        /// targetObject is null or GetObject finds nothing.
        /// </summary>
        public RetCodes GetObjectSize(StateMachineObjectDefinition targetObject, out int sizeX, out int sizeY, out int posX, out int posY)
        {
            RetCodes result = RetCodes.Ok;

            sizeX = 0;
            sizeY = 0;
            posX = 0;
            posY = 0;

            try
            {
                if (targetObject != null)
                {
                    // The screen background has no object of its own and takes the full
                    // ScreenWidth by ScreenHeight at origin 0,0. This test reads
                    // targetObject.Item.Type, whereas GetFontId switches on targetObject.Type.
                    if (targetObject.Item.Type != PreviewableScreenObject.ScreenBackground)
                    {
                        XmlStateMachine_ScreenObject so = GetObject(targetObject);
                        if (so != null)
                        {
                            sizeX = so.SizeX;
                            sizeY = so.SizeY;
                            posX = so.PosX;
                            posY = so.PosY;
                        }
                    }
                    else
                    {
                        sizeX = ScreenWidth;
                        sizeY = ScreenHeight;
                        posX = 0;
                        posY = 0;
                    }
                }
            }
            catch (Exception e) { result = WriteException(e); }

            return result;
        }
        #endregion

        #endregion
    }
}
