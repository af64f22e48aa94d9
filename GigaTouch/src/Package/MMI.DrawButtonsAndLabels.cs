/*
 * Turns the XML description of buttons, labels, date-time fields and character labels into preview
 * elements on a ScreenElement, scaling their geometry by the screen zoom. Each Draw method first
 * filters by page, then builds a StateMachineObjectDefinition for the element and hands it to the
 * ScreenElement together with font, color, alignment and text. A -1 on either the element's page
 * or the requested page matches every page. For child elements of a button, the definition also
 * records the parent button and its keyboard. DrawButton creates a button's pictures, QR code
 * boxes and labels first, then passes the picture and label lists to AddSelectionButton or
 * AddButton along with the button itself. Each method returns a RetCodes value, turns exceptions
 * into the code returned by GigaTouchGlobal.WriteException, and reports the definitions it created
 * through its out parameter.
 */
using GigaTouch.GTGlobal;
using GigaTouch.XmlConversion;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO.Compression;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using GigaTouch.Editors.ScreenPreviewer;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        /// <summary>
        /// Draws one button with its child pictures, QR code boxes and labels. It fills smObjects
        /// with one definition per element handed to screenElement, children first and the button
        /// last. smObjects stays null when nothing was handed over, for example when the button
        /// belongs to another page. The result is Ok unless a child Create call fails or an
        /// exception is thrown. When a child fails, its loop stops and the button itself is not
        /// added, but smObjects still holds that child's definition.
        /// </summary>
        private GigaTouchGlobal.RetCodes DrawButton(XmlStateMachine_Button buttonToDraw, int actualScreenId, int pageToDraw, decimal scrZoom, ref ScreenElement screenElement, out List<StateMachineObjectDefinition> smObjects)
        {
            // Only the CreatePicture, CreateQRCodeBox and CreateLabel results and the exception
            // handler change retCode. The results of the Add calls for the button itself are not
            // read.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            // currentFont, currentColor and pathToFont are shared by the label loop and the button
            // text block below. If none of the text branches runs, the button receives whatever
            // the last drawn label set, or null, Black and an empty path when no label was drawn.
            Font currentFont = null;
            string pathToFont = "";
            Color currentColor = Color.Black;
            bool areSelectionButtons = false;
            bool areLanguageButtons = false;

            // These lists are created only when the button has items of that kind, so they reach
            // the button call as null when there are none. Each list holds only the elements whose
            // Create call returned Ok.
            List<PictureElement> currentPictures = null;           //++AbsoluteLayout
            List<QRCodeBoxElement> currentQRCodeBoxes = null;
            List<LabelElement> currentLabels = null;
            PictureElement newPicture = null;                      //++AbsoluteLayout
            LabelElement newLabel = null;
            QRCodeBoxElement newQRCode = null;
            List<string> multipleTexts = null;

            StateMachineObjectDefinition smObject = null;
            string getSelectionDescription = "";
            // The button's own text box. It stays 0,0,0,0 when no text branch runs. For selection
            // buttons, each zero is later replaced by a project default.
            int tSizeX = 0;
            int tSizeY = 0;
            int tPosX = 0;
            int tPosY = 0;
            // The mask starts as no mask (-1 and an empty name). It changes only for a Disabled or
            // Dispensing status in masked selection mode.
            string maskFullPictureName = "";
            int maskPictureId = -1;
            XmlCommon_Language selectedLanguage = null;

            // An out parameter must be assigned on every path, including the exception path, so
            // smObjects starts null and is created on the first element added.
            smObjects = null;

            try
            {
                // -1 acts as a wildcard on both sides: a button with Page -1 is on every page, and
                // pageToDraw -1 draws buttons of every page. Otherwise, for example Page 2 with
                // pageToDraw 3, nothing is drawn and the method returns Ok with smObjects still
                // null.
                if (buttonToDraw.Page == pageToDraw || buttonToDraw.Page == -1 || pageToDraw == -1)
                {
                    // The selection check comes first in every branch below, so a button on a
                    // Selection keyboard is drawn as a selection button even when it also has a
                    // LanguageId.
                    areSelectionButtons = (buttonToDraw.ContainerKeyboardType == GigaTouchGlobal.KeyboardType.Selection);
                    // A language button needs both a LanguageId of 0 or more and a structure
                    // version that VersionManager accepts. With an older structure version the
                    // same button goes down the plain button path.
                    areLanguageButtons = (buttonToDraw.LanguageId > -1) && VersionManager.MMIVersionManagesLanguageButtons(StructureVersion);

                    //++AbsoluteLayout
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && buttonToDraw.PictureBoxes != null && buttonToDraw.PictureBoxes.Count > 0)
                    {
                        // Pictures are created in XML order, and the loop stops at the first one
                        // that fails.
                        currentPictures = new List<PictureElement>();
                        foreach (var item in buttonToDraw.PictureBoxes)
                        {
                            // Each child definition holds the child item, its parent button and
                            // the containing keyboard. The parent is typed SelectionButton or
                            // Button to match the kind of button being drawn.
                            smObject = new StateMachineObjectDefinition(
                                    actualScreenId,
                                      new StateMachineItemDefinition(item.Id, GigaTouchGlobal.PreviewableScreenObject.PictureBox, item.ReadSwitch, item.ReadCase),
                                      new StateMachineItemDefinition(buttonToDraw.Id, areSelectionButtons ? GigaTouchGlobal.PreviewableScreenObject.SelectionButton : GigaTouchGlobal.PreviewableScreenObject.Button, buttonToDraw.ReadSwitch, buttonToDraw.ReadCase),
                                      new StateMachineKeyboardDefinition(buttonToDraw.ContainerKeyboardLayout, buttonToDraw.ContainerKeyboardType));
                            // Position is scaled by zoom and by the display DPI factor, while
                            // SizeX and SizeY are passed unscaled together with scrZoom. Example:
                            // PosX 100 at zoom 1.5 with DpiXFactor 1.25 gives 187.5, which
                            // Convert.ToInt32 rounds to the even neighbour, 188.
                            retCode = screenElement.CreatePicture(
                                Convert.ToInt32(item.PosX * scrZoom * (decimal)GigaTouch.GTGlobal.ImageManager.DpiXFactor),
                                Convert.ToInt32(item.PosY * scrZoom * (decimal)GigaTouch.GTGlobal.ImageManager.DpiYFactor),
                                item.SizeX,
                                item.SizeY,
                                GetPicturePath(item.PictureId, currentLanguageId),
                                GetPictureName(item.PictureId, currentLanguageId),
                                ConversionManager.PictureDisplayMode(item.DisplayMode),
                                item.Enabled,
                                item.Visible,
                                ConversionManager.StringToColor(item.BackcolorString),
                                GetBrand(item.GTPictureId_Base),
                                GetSelectionIdFromXPath(item.GTPictureId_Base),
                                GetCategory_ThisObjectOnly(smObject),
                                GetBatteryPromo_ThisObjectOnly(smObject),
                                scrZoom,
                                smObject,
                                out newPicture);                        //++AbsoluteLayout

                            // The definition is recorded before the result is checked, so a
                            // picture that failed still has an entry in smObjects.
                            if (smObjects == null) { smObjects = new List<StateMachineObjectDefinition>(); }
                            smObjects.Add(smObject);

                            // aggiungo il pictureBox ai gruppi di pictureBox, se non ci sono errori
                            if (retCode != GigaTouchGlobal.RetCodes.Ok) { break; }
                            // Only pictures created without error reach the list that is later
                            // attached to the button.
                            currentPictures.Add(newPicture);
                        }
                    }

                    //++AbsoluteLayout
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && buttonToDraw.QRCodeBoxes != null && buttonToDraw.QRCodeBoxes.Count > 0)
                    {
                        // QR code boxes follow the same pattern as pictures, taking a URL template
                        // id and a frame size instead of a picture file.
                        currentQRCodeBoxes = new List<QRCodeBoxElement>();
                        foreach (var item in buttonToDraw.QRCodeBoxes)
                        {
                            smObject = new StateMachineObjectDefinition(
                                    actualScreenId,
                                      new StateMachineItemDefinition(item.Id, GigaTouchGlobal.PreviewableScreenObject.QRCodeBox, item.ReadSwitch, item.ReadCase),
                                      new StateMachineItemDefinition(buttonToDraw.Id, areSelectionButtons ? GigaTouchGlobal.PreviewableScreenObject.SelectionButton : GigaTouchGlobal.PreviewableScreenObject.Button, buttonToDraw.ReadSwitch, buttonToDraw.ReadCase),
                                      new StateMachineKeyboardDefinition(buttonToDraw.ContainerKeyboardLayout, buttonToDraw.ContainerKeyboardType));
                            // Position gets the same zoom and DPI scaling as pictures. Size and
                            // frame size are passed unscaled, with scrZoom given separately.
                            retCode = screenElement.CreateQRCodeBox(
                                Convert.ToInt32(item.PosX * scrZoom * (decimal)GigaTouch.GTGlobal.ImageManager.DpiXFactor),
                                Convert.ToInt32(item.PosY * scrZoom * (decimal)GigaTouch.GTGlobal.ImageManager.DpiYFactor),
                                item.SizeX,
                                item.SizeY,
                                item.QRCodeURLTemplateId,
                                ConversionManager.PictureDisplayMode(item.DisplayMode),
                                item.Enabled,
                                item.Visible,
                                ConversionManager.StringToColor(item.BackcolorString),
                                item.FrameSize,
                                scrZoom,
                                smObject,
                                out newQRCode);                        //++AbsoluteLayout
                            // As with pictures, a failing QR code box is still recorded in
                            // smObjects before the loop breaks.
                            if (smObjects == null) { smObjects = new List<StateMachineObjectDefinition>(); }
                            smObjects.Add(smObject);

                            // aggiungo il QRCodeBox ai gruppi di QRCodeBox, se non ci sono errori
                            if (retCode != GigaTouchGlobal.RetCodes.Ok) { break; }
                            currentQRCodeBoxes.Add(newQRCode);
                        }
                    }

                    // disegno le labels
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && buttonToDraw.Labels != null && buttonToDraw.Labels.Count > 0)
                    {
                        // Created as soon as the button has any labels, so it can stay empty when
                        // every label lacks text.
                        currentLabels = new List<LabelElement>();

                        // The loop uses an index because the label objects are read and, for drink
                        // name labels, written in place.
                        for (int i = 0; i < buttonToDraw.Labels.Count; i++)
                        {
                            smObject = new StateMachineObjectDefinition(
                                    actualScreenId,
                                    new StateMachineItemDefinition(buttonToDraw.Labels[i].Id, GigaTouchGlobal.PreviewableScreenObject.Label, buttonToDraw.Labels[i].ReadSwitch, buttonToDraw.Labels[i].ReadCase),
                                    new StateMachineItemDefinition(buttonToDraw.Id, areSelectionButtons ? GigaTouchGlobal.PreviewableScreenObject.SelectionButton : GigaTouchGlobal.PreviewableScreenObject.Button, buttonToDraw.ReadSwitch, buttonToDraw.ReadCase),
                                    new StateMachineKeyboardDefinition(buttonToDraw.ContainerKeyboardLayout, buttonToDraw.ContainerKeyboardType));

                            // GetFont receives the zoom and reports the label's font color through
                            // currentColor.
                            currentFont = GetFont(buttonToDraw.Labels[i].FontId, scrZoom, out currentColor);
                            // The fonts folder is built from UnpackedPath with a backslash
                            // separator, the same way for every label.
                            pathToFont = UnpackedPath + @"\" + PathManager.SimpleFonts;

                            // Reset on every iteration so that banner texts loaded for an earlier
                            // label are not reused for a label without a banner range.
                            multipleTexts = null;

                            //Se ho il testo multilingua mi carico il testo
                            if (buttonToDraw.Labels[i].GTLastBannerId != -1)
                            {
                                // A label with GTLastBannerId set uses every text from
                                // GTFirstBannerId to GTLastBannerId as its set of alternatives.
                                multipleTexts = GetTextes(buttonToDraw.Labels[i].GTFirstBannerId, buttonToDraw.Labels[i].GTLastBannerId);
                            }

                            // Drink name labels are recognized by id alone. The label id must
                            // equal the button id modulo 100 plus DrinkNameLabelIdOffset; for
                            // example, button 1207 matches label 7 + DrinkNameLabelIdOffset. This
                            // check applies only on Selection keyboards.
                            if (buttonToDraw.ContainerKeyboardType == GigaTouchGlobal.KeyboardType.Selection
                                && buttonToDraw.Labels[i].Id == (buttonToDraw.Id % 100) + DrinkNameLabelIdOffset)
                            {
                                // selectionId modulo DrinkButtonIdKeyboardOffset indexes
                                // DrinkNameTextIds. The lookup happens only when the selection id
                                // is not -1 and the list is long enough; otherwise the label keeps
                                // its current SelectionNameTextId.
                                var selectionId = GetSelectionId(buttonToDraw.Id);
                                if (selectionId != -1 && (DrinkNameTextIds != null && DrinkNameTextIds.Count > selectionId % DrinkButtonIdKeyboardOffset))
                                {
                                    // This writes into the XML label object itself, so the drink
                                    // name id stays on the label after the call. The text check
                                    // below then treats the label as having text on this draw and
                                    // on any later draw.
                                    buttonToDraw.Labels[i].SelectionNameTextId = DrinkNameTextIds[selectionId % DrinkButtonIdKeyboardOffset];
                                    UpdateStateMachineObjectAttribute(
                                        DrinkNameTextIds[selectionId % DrinkButtonIdKeyboardOffset],
                                        buttonToDraw.Labels[i].SelectionNameTextId,
                                        smObject,
                                        "SelectionNameTextId");
                                }
                            }

                            // se ho del testo o delle traduzioni, li disegno, altrimenti ignoro il testo
                            if (multipleTexts != null || (buttonToDraw.Labels[i].TextId != -1) || (buttonToDraw.Labels[i].SelectionNameTextId != -1))
                            {
                                // A label reaches this call only if it has a banner range, a
                                // TextId or a SelectionNameTextId; labels with none of these get
                                // no element and no definition. Text precedence is banner range
                                // first (showing the GTFirstBannerId text), then
                                // SelectionNameTextId when it is not -1, then TextId. The id
                                // argument follows the same order. Position gets zoom and DPI
                                // scaling, size only zoom: SizeX 200 at zoom 0.5 becomes 100.
                                retCode = screenElement.CreateLabel(
                                    Convert.ToInt32(buttonToDraw.Labels[i].PosX * scrZoom * (decimal)GigaTouch.GTGlobal.ImageManager.DpiXFactor),
                                    Convert.ToInt32(buttonToDraw.Labels[i].PosY * scrZoom * (decimal)GigaTouch.GTGlobal.ImageManager.DpiYFactor),
                                    Convert.ToInt32(buttonToDraw.Labels[i].SizeX * scrZoom),
                                    Convert.ToInt32(buttonToDraw.Labels[i].SizeY * scrZoom),
                                    multipleTexts != null ?
                                        GetText(buttonToDraw.Labels[i].GTFirstBannerId) :
                                        (
                                            buttonToDraw.Labels[i].SelectionNameTextId == -1 ?
                                            GetText(buttonToDraw.Labels[i].TextId) :
                                            GetText(buttonToDraw.Labels[i].SelectionNameTextId)
                                        ),
                                    multipleTexts,
                                    buttonToDraw.Labels[i].Enabled,
                                    multipleTexts != null ?
                                        buttonToDraw.Labels[i].GTFirstBannerId :
                                        (
                                            buttonToDraw.Labels[i].SelectionNameTextId == -1 ?
                                            buttonToDraw.Labels[i].TextId :
                                            buttonToDraw.Labels[i].SelectionNameTextId
                                        ),
                                    buttonToDraw.Labels[i].Visible,
                                    ConversionManager.StringToHorizontalAlignment(buttonToDraw.Labels[i].HorizontalAlign),
                                    ConversionManager.StringToVerticalAlignment(buttonToDraw.Labels[i].VerticalAlign),
                                    buttonToDraw.Labels[i].FontId,
                                    pathToFont,
                                    currentFont,
                                    currentColor,
                                    ConversionManager.StringToColor(buttonToDraw.Labels[i].BackcolorString),
                                    buttonToDraw.Labels[i].IsRssFeed,
                                    GetCategory_ThisObjectOnly(smObject),
                                    GetBatteryPromo_ThisObjectOnly(smObject),
                                    smObject,
                                    out newLabel);

                                // As with pictures, the definition is added before the result is
                                // checked.
                                if (smObjects == null) { smObjects = new List<StateMachineObjectDefinition>(); }
                                smObjects.Add(smObject);

                                // aggiungo la label ai gruppi di label, se non ci sono errori
                                if (retCode != GigaTouchGlobal.RetCodes.Ok) { break; }
                                // The label list passed to the button holds only labels with text
                                // that were created without error.
                                currentLabels.Add(newLabel);
                            }
                        }
                    }

                    // The button's own text comes from one of three sources, checked in this
                    // order: the selection description for selection buttons, the language's text
                    // for language buttons, or the button's TextId when both it and FontId are
                    // set. Unlike the child elements, this text box is scaled by zoom only,
                    // without the DPI factor. Example: TextPosX 40 at zoom 1.5 becomes 60.
                    if (areSelectionButtons)    // disegno il pulsante di selezione
                    {
                        // The selection description is looked up from the button id, not from a
                        // text id.
                        getSelectionDescription = GetSelectionDescription(buttonToDraw.Id);
                        currentFont = GetFont(buttonToDraw.FontId, scrZoom, out currentColor);
                        pathToFont = UnpackedPath + @"\" + PathManager.SimpleFonts;
                        tPosX = Convert.ToInt32(buttonToDraw.TextPosX * scrZoom);
                        tPosY = Convert.ToInt32(buttonToDraw.TextPosY * scrZoom);
                        tSizeX = Convert.ToInt32(buttonToDraw.TextSizeX * scrZoom);
                        tSizeY = Convert.ToInt32(buttonToDraw.TextSizeY * scrZoom);
                    }
                    else if (areLanguageButtons)
                    {
                        // When GetLanguage returns null, this block is skipped and the description
                        // stays empty. Further down, the button then goes through the plain button
                        // path with its own pictures.
                        selectedLanguage = GigaTouchGlobal.CurrentPackage.GetLanguage(buttonToDraw.LanguageId);
                        if (selectedLanguage != null)
                        {
                            getSelectionDescription = GetText(selectedLanguage.TextId);
                            currentFont = GetFont(buttonToDraw.FontId, scrZoom, out currentColor);
                            pathToFont = UnpackedPath + @"\" + PathManager.SimpleFonts;
                            tPosX = Convert.ToInt32(buttonToDraw.TextPosX * scrZoom);
                            tPosY = Convert.ToInt32(buttonToDraw.TextPosY * scrZoom);
                            tSizeX = Convert.ToInt32(buttonToDraw.TextSizeX * scrZoom);
                            tSizeY = Convert.ToInt32(buttonToDraw.TextSizeY * scrZoom);
                        }
                    }
                    else if (buttonToDraw.FontId != -1 && buttonToDraw.TextId != -1)
                    {
                        // Plain buttons get text only when both a font and a text id are set.
                        // Otherwise the description stays empty and the text box keeps zero size.
                        getSelectionDescription = GetText(buttonToDraw.TextId);
                        currentFont = GetFont(buttonToDraw.FontId, scrZoom, out currentColor);
                        pathToFont = UnpackedPath + @"\" + PathManager.SimpleFonts;
                        tPosX = Convert.ToInt32(buttonToDraw.TextPosX * scrZoom);
                        tPosY = Convert.ToInt32(buttonToDraw.TextPosY * scrZoom);
                        tSizeX = Convert.ToInt32(buttonToDraw.TextSizeX * scrZoom);
                        tSizeY = Convert.ToInt32(buttonToDraw.TextSizeY * scrZoom);
                    }

                    // This check is reached with retCode not Ok when a child element failed. In
                    // that case the button itself is not added and gets no definition.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (areSelectionButtons)
                        {
                            // The button's own definition has no parent item, only the button and
                            // its keyboard.
                            smObject = new StateMachineObjectDefinition(
                                    actualScreenId,
                                    new StateMachineItemDefinition(buttonToDraw.Id, GigaTouchGlobal.PreviewableScreenObject.SelectionButton, buttonToDraw.ReadSwitch, buttonToDraw.ReadCase),
                                    new StateMachineKeyboardDefinition(buttonToDraw.ContainerKeyboardLayout, buttonToDraw.ContainerKeyboardType));

                            // In masked mode the base picture is always the Enabled one, and the
                            // Disabled or Dispensing look comes from a separate mask picture. In
                            // the other mode, the picture for the actual status is used directly.
                            if (SelectionPictureMode == GigaTouchGlobal.SelectionMode.Masked)
                            {
                                // When GetSelectionKeyboardType returns null for the layout, no
                                // selection button is added. Its definition is still appended to
                                // smObjects after this block.
                                if(GetSelectionKeyboardType(buttonToDraw.ContainerKeyboardLayout) != null)
                                {
                                    // If neither mask id is set, the mask stays -1 and empty
                                    // whatever the status.
                                    if (buttonToDraw.DisabledMaskPictureId != -1 || buttonToDraw.DispensingMaskPictureId != -1)
                                    {
                                        // Enabled clears the mask. Disabled and Dispensing each
                                        // take their own mask id and its full picture name. A
                                        // status outside these three cases leaves the initial
                                        // no-mask values.
                                        switch (ConversionManager.StringToSelectionState(buttonToDraw.Status))
                                        {
                                            case GigaTouchGlobal.SelectionState.Enabled:
                                                maskPictureId = -1;
                                                maskFullPictureName = "";
                                                break;
                                            case GigaTouchGlobal.SelectionState.Disabled:
                                                maskFullPictureName = GetPictureFullName(buttonToDraw.DisabledMaskPictureId);
                                                maskPictureId = buttonToDraw.DisabledMaskPictureId;
                                                break;
                                            case GigaTouchGlobal.SelectionState.Dispensing:
                                                maskFullPictureName = GetPictureFullName(buttonToDraw.DispensingMaskPictureId);
                                                maskPictureId = buttonToDraw.DispensingMaskPictureId;
                                                break;
                                        }
                                    }
                                        
                                    // The base picture path is always requested for the Enabled
                                    // state, while the mask name, the mask id and the actual
                                    // status from Status are passed separately. Text box zeros
                                    // fall back to project defaults in the same way as in the
                                    // unmasked call.
                                    screenElement.AddSelectionButton(
                                        GetSelectionPicturePath(
                                            new StateMachineItemDefinition(
                                                buttonToDraw.Id,
                                                GigaTouchGlobal.PreviewableScreenObject.SelectionButton,
                                                buttonToDraw.ReadSwitch,
                                                buttonToDraw.ReadCase),
                                            buttonToDraw.ContainerKeyboardLayout,
                                            GigaTouchGlobal.SelectionState.Enabled),
                                        maskFullPictureName,
                                        GetTriadId(
                                            new StateMachineItemDefinition(
                                                buttonToDraw.Id,
                                                GigaTouchGlobal.PreviewableScreenObject.SelectionButton,
                                                buttonToDraw.ReadSwitch,
                                                buttonToDraw.ReadCase),
                                            buttonToDraw.ContainerKeyboardLayout),
                                        maskPictureId,
                                        SelectionPicturesFiletype,
                                        ConversionManager.StringToSelectionState(buttonToDraw.Status),
                                        -1,
                                        getSelectionDescription,
                                        buttonToDraw.TextIdCaps,
                                        GetText(buttonToDraw.TextIdCaps),
                                        buttonToDraw.FontId,
                                        pathToFont,
                                        currentFont,
                                        currentColor,
                                        tPosX == 0 ? Convert.ToInt32(GigaTouchGlobal.GetSelectionTextPosX(Project) * scrZoom) : tPosX,
                                        tPosY == 0 ? Convert.ToInt32(GigaTouchGlobal.GetSelectionTextPosY(Project) * scrZoom) : tPosY,
                                        tSizeX == 0 ? Convert.ToInt32(GigaTouchGlobal.GetSelectionTextSizeX(Project) * scrZoom) : tSizeX,
                                        tSizeY == 0 ? Convert.ToInt32(GigaTouchGlobal.GetSelectionTextSizeY(Project) * scrZoom) : tSizeY,
                                        Convert.ToInt32(buttonToDraw.PosX * scrZoom),
                                        Convert.ToInt32(buttonToDraw.PosY * scrZoom),
                                        Convert.ToInt32(buttonToDraw.SizeX * scrZoom),
                                        Convert.ToInt32(buttonToDraw.SizeY * scrZoom),
                                        buttonToDraw.Enabled,
                                        buttonToDraw.Visible,
                                        ConversionManager.StringToColor(buttonToDraw.BackcolorString),
                                        smObject,
                                        //++AbsoluteLayout
                                        currentPictures,
                                        currentLabels
                                        );
                                }
                            }
                            else
                            {
                                // Unmasked mode requests the picture for the button's actual
                                // Status, so each state needs its own picture. Any text box value
                                // left at 0 is replaced by the project default times zoom. For
                                // example, TextPosX 0 with a default of 20 at zoom 1.5 gives 30,
                                // while TextPosX 12 at zoom 1.5 stays at its scaled 18.
                                screenElement.AddSelectionButton(
                                    GetSelectionPicturePath(
                                        new StateMachineItemDefinition(
                                            buttonToDraw.Id,
                                            GigaTouchGlobal.PreviewableScreenObject.SelectionButton,
                                            buttonToDraw.ReadSwitch,
                                            buttonToDraw.ReadCase),
                                        buttonToDraw.ContainerKeyboardLayout,
                                        ConversionManager.StringToSelectionState(buttonToDraw.Status)),
                                    GetTriadId(
                                        new StateMachineItemDefinition(
                                            buttonToDraw.Id,
                                            GigaTouchGlobal.PreviewableScreenObject.SelectionButton,
                                            buttonToDraw.ReadSwitch,
                                            buttonToDraw.ReadCase),
                                        buttonToDraw.ContainerKeyboardLayout),
                                    SelectionPicturesFiletype,
                                    ConversionManager.StringToSelectionState(buttonToDraw.Status),
                                    -1,
                                    getSelectionDescription,
                                    buttonToDraw.TextIdCaps,
                                    GetText(buttonToDraw.TextIdCaps),
                                    buttonToDraw.FontId,
                                    pathToFont,
                                    currentFont,
                                    currentColor,
                                    tPosX == 0 ? Convert.ToInt32(GigaTouchGlobal.GetSelectionTextPosX(Project) * scrZoom) : tPosX,
                                    tPosY == 0 ? Convert.ToInt32(GigaTouchGlobal.GetSelectionTextPosY(Project) * scrZoom) : tPosY,
                                    tSizeX == 0 ? Convert.ToInt32(GigaTouchGlobal.GetSelectionTextSizeX(Project) * scrZoom) : tSizeX,
                                    tSizeY == 0 ? Convert.ToInt32(GigaTouchGlobal.GetSelectionTextSizeY(Project) * scrZoom) : tSizeY,
                                    Convert.ToInt32(buttonToDraw.PosX * scrZoom),
                                    Convert.ToInt32(buttonToDraw.PosY * scrZoom),
                                    Convert.ToInt32(buttonToDraw.SizeX * scrZoom),
                                    Convert.ToInt32(buttonToDraw.SizeY * scrZoom),
                                    buttonToDraw.Enabled,
                                    buttonToDraw.Visible,
                                    ConversionManager.StringToColor(buttonToDraw.BackcolorString),
                                    smObject,
                                    //++AbsoluteLayout
                                    currentPictures,
                                    currentLabels
                                    );
                            }

                            // Added in every selection case, including the masked case where
                            // GetSelectionKeyboardType found nothing and no button was added.
                            if (smObjects == null) { smObjects = new List<StateMachineObjectDefinition>(); }
                            smObjects.Add(smObject);
                        }
                        else if (areLanguageButtons && selectedLanguage != null)
                        {
                            // Language buttons take both pictures and the text id from the
                            // language entry and use the same id and text for normal and caps.
                            // They pass BrandType.None and selection id -1 instead of values
                            // derived from a picture XPath.
                            smObject = new StateMachineObjectDefinition(
                                    actualScreenId,
                                     new StateMachineItemDefinition(buttonToDraw.Id, GigaTouchGlobal.PreviewableScreenObject.Button, buttonToDraw.ReadSwitch, buttonToDraw.ReadCase),
                                     new StateMachineKeyboardDefinition(buttonToDraw.ContainerKeyboardLayout, buttonToDraw.ContainerKeyboardType));
                            // The text box is passed as computed above, with no fallback to
                            // project defaults. A zero-sized text box therefore stays zero-sized.
                            screenElement.AddButton(
                                GetPicturePath(selectedLanguage.PressedPictureId, currentLanguageId),
                                GetPictureName(selectedLanguage.PressedPictureId, currentLanguageId),
                                GetPicturePath(selectedLanguage.PictureId, currentLanguageId),
                                GetPictureName(selectedLanguage.PictureId, currentLanguageId),
                                selectedLanguage.TextId,
                                getSelectionDescription,
                                selectedLanguage.TextId,
                                getSelectionDescription,
                                buttonToDraw.FontId,
                                pathToFont,
                                currentFont,
                                currentColor,
                                tPosX,
                                tPosY,
                                tSizeX,
                                tSizeY,
                                Convert.ToInt32(buttonToDraw.PosX * scrZoom),
                                Convert.ToInt32(buttonToDraw.PosY * scrZoom),
                                Convert.ToInt32(buttonToDraw.SizeX * scrZoom),
                                Convert.ToInt32(buttonToDraw.SizeY * scrZoom),
                                buttonToDraw.Enabled,
                                buttonToDraw.Visible,
                                ConversionManager.PictureDisplayMode(buttonToDraw.DisplayMode),
                                ConversionManager.StringToColor(buttonToDraw.BackcolorString),
                                GigaTouchGlobal.BrandType.None,                         //++AbsoluteLayout
                                -1,
                                GetCategory_ThisObjectOnly(smObject),
                                GetBatteryPromo_ThisObjectOnly(smObject),
                                scrZoom,
                                smObject,
                                currentPictures,
                                currentLabels,
                                buttonToDraw.LanguageId
                                );

                            if (smObjects == null) { smObjects = new List<StateMachineObjectDefinition>(); }
                            smObjects.Add(smObject);
                        }
                        else
                        {
                            // This path covers every other button, including language buttons
                            // whose language was not found. For those, the description is empty
                            // because the plain text branch above was not reached.
                            smObject = new StateMachineObjectDefinition(
                                    actualScreenId,
                                    new StateMachineItemDefinition(buttonToDraw.Id, GigaTouchGlobal.PreviewableScreenObject.Button, buttonToDraw.ReadSwitch, buttonToDraw.ReadCase),
                                    new StateMachineKeyboardDefinition(buttonToDraw.ContainerKeyboardLayout, buttonToDraw.ContainerKeyboardType));
                            // Normal text is the description from TextId, which is empty when
                            // FontId or TextId is -1. Caps text is looked up from TextIdCaps.
                            // Brand and selection id are derived from the button's
                            // PictureId_XPath.
                            screenElement.AddButton(
                                GetPicturePath(buttonToDraw.PressedPictureId, currentLanguageId),
                                GetPictureName(buttonToDraw.PressedPictureId, currentLanguageId),
                                GetPicturePath(buttonToDraw.PictureId, currentLanguageId),
                                GetPictureName(buttonToDraw.PictureId, currentLanguageId),
                                buttonToDraw.TextId,
                                getSelectionDescription,
                                buttonToDraw.TextIdCaps,
                                GetText(buttonToDraw.TextIdCaps),
                                buttonToDraw.FontId,
                                pathToFont,
                                currentFont,
                                currentColor,
                                tPosX,
                                tPosY,
                                tSizeX,
                                tSizeY,
                                Convert.ToInt32(buttonToDraw.PosX * scrZoom),
                                Convert.ToInt32(buttonToDraw.PosY * scrZoom),
                                Convert.ToInt32(buttonToDraw.SizeX * scrZoom),
                                Convert.ToInt32(buttonToDraw.SizeY * scrZoom),
                                buttonToDraw.Enabled,
                                buttonToDraw.Visible,
                                ConversionManager.PictureDisplayMode(buttonToDraw.DisplayMode),
                                ConversionManager.StringToColor(buttonToDraw.BackcolorString),
                                GetBrand(buttonToDraw.PictureId_XPath),
                                GetSelectionIdFromXPath(buttonToDraw.PictureId_XPath),
                                GetCategory_ThisObjectOnly(smObject),
                                GetBatteryPromo_ThisObjectOnly(smObject),
                                scrZoom,
                                smObject,
                                currentPictures,                        //++AbsoluteLayout
                                currentLabels,
                                buttonToDraw.LanguageId
                                );

                            if (smObjects == null) { smObjects = new List<StateMachineObjectDefinition>(); }
                            smObjects.Add(smObject);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends drawing of this button and returns the code from
                // WriteException. smObjects keeps whatever was added before the exception, and the
                // elements already handed to screenElement stay there.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Draws a stand-alone label and returns its definition through smObject. smObject stays
        /// null when the label is null, no fonts are loaded, the label is on another page, or it
        /// has neither a banner range nor a TextId. In all those cases the result is still Ok.
        /// </summary>
        private GigaTouchGlobal.RetCodes DrawLabel(XmlStateMachine_Label labelToDraw, int actualScreenId, int pageToDraw, decimal scrZoom, ref ScreenElement screenElement, out StateMachineObjectDefinition smObject)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            // retVal is copied to smObject only after AddLabel returns, so an exception inside
            // AddLabel leaves smObject null.
            StateMachineObjectDefinition retVal = null;
            Font currentFont = null;
            string pathToFont = "";
            List<string> multipleTexts = null;
            Color currentColor = Color.Black;

            smObject = null;

            try
            {
                // Both the label and the loaded font collection must exist; otherwise the method
                // returns Ok without drawing anything.
                if (labelToDraw != null && Fonts.Fonts != null)
                {
                    // Same page wildcard as for buttons: -1 on the label or on the requested page
                    // matches every page.
                    if (labelToDraw.Page == pageToDraw || labelToDraw.Page == -1 || pageToDraw == -1)
                    {
                        // The font and its color are looked up before knowing whether the label
                        // has text, so they are fetched even for labels that are then skipped.
                        currentFont = GetFont(labelToDraw.FontId, scrZoom, out currentColor);
                        pathToFont = UnpackedPath + @"\" + PathManager.SimpleFonts;

                        //Se ho il testo multilingua mi carico il testo
                        if (labelToDraw.GTLastBannerId != -1)
                        {
                            // A banner range supplies the set of texts from GTFirstBannerId to
                            // GTLastBannerId.
                            multipleTexts = GetTextes(labelToDraw.GTFirstBannerId, labelToDraw.GTLastBannerId);
                        }

                        // se ho del testo o delle traduzioni, li disegno, altrimenti ignoro il testo
                        if (multipleTexts != null || (labelToDraw.TextId != -1))
                        {
                            // A stand-alone label's definition holds only its own item, with no
                            // parent button or keyboard.
                            retVal = new StateMachineObjectDefinition(actualScreenId, new StateMachineItemDefinition(labelToDraw.Id, GigaTouchGlobal.PreviewableScreenObject.Label, labelToDraw.ReadSwitch, labelToDraw.ReadCase));
                            // Unlike labels inside buttons, both position and size are scaled by
                            // zoom only, without the DPI factor. The text argument is always the
                            // TextId text, while the id argument switches to GTFirstBannerId when
                            // a banner range is present.
                            screenElement.AddLabel(
                                Convert.ToInt32(labelToDraw.PosX * scrZoom),
                                Convert.ToInt32(labelToDraw.PosY * scrZoom),
                                Convert.ToInt32(labelToDraw.SizeX * scrZoom),
                                Convert.ToInt32(labelToDraw.SizeY * scrZoom),
                                GetText(labelToDraw.TextId),
                                multipleTexts,
                                labelToDraw.Enabled,
                                multipleTexts != null ? labelToDraw.GTFirstBannerId : labelToDraw.TextId,
                                labelToDraw.Visible,
                                ConversionManager.StringToHorizontalAlignment(labelToDraw.HorizontalAlign),
                                ConversionManager.StringToVerticalAlignment(labelToDraw.VerticalAlign),
                                labelToDraw.FontId,
                                pathToFont,
                                currentFont,
                                currentColor,
                                ConversionManager.StringToColor(labelToDraw.BackcolorString),
                                labelToDraw.IsRssFeed,
                                GetCategory_ThisObjectOnly(retVal),
                                GetBatteryPromo_ThisObjectOnly(retVal),
                                retVal);
                            // Set only on the drawn path, so callers get null for every skipped
                            // label.
                            smObject = retVal;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Draws a date-time field. Unlike a label, it has no text condition: once the element and
        /// fonts exist and the page matches, it is always drawn and its definition is returned
        /// through smObject. Otherwise smObject stays null and the result is Ok.
        /// </summary>
        private GigaTouchGlobal.RetCodes DrawDateTime(XmlStateMachine_DateTime datetimeToDraw, int actualScreenId, int pageToDraw, decimal scrZoom, ref ScreenElement screenElement, out StateMachineObjectDefinition smObject)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            StateMachineObjectDefinition retVal = null;
            Font currentFont = null;
            string pathToFont = "";
            Color currentColor = Color.Black;

            smObject = null;

            try
            {
                if (datetimeToDraw != null && Fonts.Fonts != null)
                {
                    if (datetimeToDraw.Page == pageToDraw || datetimeToDraw.Page == -1 || pageToDraw == -1)
                    {
                        // The font color from GetFont becomes the foreground color of the
                        // date-time element.
                        currentFont = GetFont(datetimeToDraw.FontId, scrZoom, out currentColor);
                        pathToFont = UnpackedPath + @"\" + PathManager.SimpleFonts;

                        // The definition holds only the date-time item, with no parent or
                        // keyboard.
                        retVal = new StateMachineObjectDefinition(actualScreenId, new StateMachineItemDefinition(datetimeToDraw.Id, GigaTouchGlobal.PreviewableScreenObject.DateTime, datetimeToDraw.ReadSwitch, datetimeToDraw.ReadCase));
                        // The Format string is passed through unchanged, and position and size are
                        // scaled by zoom only.
                        screenElement.AddDateTime(
                            Convert.ToInt32(datetimeToDraw.PosX * scrZoom),
                            Convert.ToInt32(datetimeToDraw.PosY * scrZoom),
                            Convert.ToInt32(datetimeToDraw.SizeX * scrZoom),
                            Convert.ToInt32(datetimeToDraw.SizeY * scrZoom),
                            datetimeToDraw.Format,
                            datetimeToDraw.Enabled,
                            datetimeToDraw.Visible,
                            ConversionManager.StringToHorizontalAlignment(datetimeToDraw.HorizontalAlign),
                            ConversionManager.StringToVerticalAlignment(datetimeToDraw.VerticalAlign),
                            datetimeToDraw.FontId,
                            pathToFont,
                            currentFont,
                            currentColor,
                            ConversionManager.StringToColor(datetimeToDraw.BackcolorString),
                            retVal);
                        // Assigned only after AddDateTime returns, so an exception leaves smObject
                        // null.
                        smObject = retVal;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are turned into the WriteException code, as in the other Draw
                // methods.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Draws a character label whose Text is stored on the element itself rather than looked up
        /// through a text id. No text or banner lookup happens, and the element is drawn whenever
        /// it exists, fonts are loaded and its page matches.
        /// </summary>
        private GigaTouchGlobal.RetCodes DrawLabelChar(XmlStateMachine_LabelChar LabelCharToDraw, int actualScreenId, int pageToDraw, decimal scrZoom, ref ScreenElement screenElement, out StateMachineObjectDefinition smObject)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            StateMachineObjectDefinition retVal = null;
            Font currentFont = null;
            string pathToFont = "";
            Color currentColor = Color.Black;

            smObject = null;

            try
            {
                if (LabelCharToDraw != null && Fonts.Fonts != null)
                {
                    if (LabelCharToDraw.Page == pageToDraw || LabelCharToDraw.Page == -1 || pageToDraw == -1)
                    {
                        // The font and color come from GetFont with the zoom, as for ordinary
                        // labels.
                        currentFont = GetFont(LabelCharToDraw.FontId, scrZoom, out currentColor);
                        pathToFont = UnpackedPath + @"\" + PathManager.SimpleFonts;

                        // The definition holds only the character label item, with no parent or
                        // keyboard.
                        retVal = new StateMachineObjectDefinition(actualScreenId, new StateMachineItemDefinition(LabelCharToDraw.Id, GigaTouchGlobal.PreviewableScreenObject.LabelChar, LabelCharToDraw.ReadSwitch, LabelCharToDraw.ReadCase));
                        // Position and size are scaled by zoom only; for example, PosY 30 at zoom
                        // 2 becomes 60.
                        screenElement.AddLabelChar(
                            Convert.ToInt32(LabelCharToDraw.PosX * scrZoom),
                            Convert.ToInt32(LabelCharToDraw.PosY * scrZoom),
                            Convert.ToInt32(LabelCharToDraw.SizeX * scrZoom),
                            Convert.ToInt32(LabelCharToDraw.SizeY * scrZoom),
                            LabelCharToDraw.Text,
                            LabelCharToDraw.Enabled,
                            LabelCharToDraw.Visible,
                            ConversionManager.StringToHorizontalAlignment(LabelCharToDraw.HorizontalAlign),
                            ConversionManager.StringToVerticalAlignment(LabelCharToDraw.VerticalAlign),
                            LabelCharToDraw.FontId,
                            pathToFont,
                            currentFont,
                            currentColor,
                            ConversionManager.StringToColor(LabelCharToDraw.BackcolorString),
                            retVal);
                        // Assigned only after AddLabelChar returns, so smObject stays null if
                        // drawing throws.
                        smObject = retVal;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes the WriteException code, and smObject stays null.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// A shorter overload that forwards every argument to the full AddOrUpdatePlaylistMedia,
        /// passing false for the parameter that follows pGroup, and returns its result unchanged.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddOrUpdatePlaylistMedia(Editors.editorPlaylists.PlaylistType pPlaylistType, int pId, GigaTouchGlobal.MediaType pType, string pDefinitionName, string pGroup, int pDesignWidth, int pDesignHeight, bool pReadOnly, string pPath_Linux, string pPath_Repository, string pPath_Unpacked, GigaTouchGlobal.MediaLocation pLocation)
        {
            return AddOrUpdatePlaylistMedia(
                pPlaylistType,
                pId,
                pType,
                pDefinitionName,
                pGroup,
                false,
                pDesignWidth,
                pDesignHeight,
                pReadOnly,
                pPath_Linux,
                pPath_Repository,
                pPath_Unpacked,
                pLocation);
        }
    }
}
