/*
 * Renders a stored screen definition into a preview element and reports which state-machine
 * objects ended up on it. DrawScreen looks the screen up, then sizes and initialises the
 * ScreenElement with the background picture and zoom. It hands each content object to
 * DrawScreenContent, which dispatches on ObjectType to one drawing method per kind. The picture,
 * QR code, animation, progress bar, slider and input box drawers share one page rule based on the
 * screen variable named "Page", and each returns a definition that DrawScreen wraps with the
 * screen id. The Convert*ToButtonList methods flatten selection keyboards, parameter keyboards and
 * containers into filtered button lists using the same ReadSwitch/ReadCase and page tests, and
 * exceptions are turned into return codes through GigaTouchGlobal.WriteException instead of
 * propagating.
 */
#region using

using System;
using System.IO.Compression;
using System.Runtime.CompilerServices;

using System.CodeDom.Compiler;
using System.Collections.Generic;

using System.Drawing;

using System.Security.Permissions;
using GigaTouch;
using GigaTouch.Editors;
using GigaTouch.XmlConversion;

#endregion using

namespace GigaTouch.Package
{
	public partial class MMI
	{
		#region " Screen consistence "

		/// <summary>
		/// Overload for callers that only need the drawing: it forwards to the full overload and
		/// drops the collected content map, so the return code and the changes made to
		/// screenElement are the only results.
		/// </summary>
		public GigaTouchGlobal.RetCodes DrawScreen(int pScreenId, decimal pZoomFactor, GigaTouch.Editors.ScreenPreviewer.ScreenElement.PreviewElementPlacement pInteractionMode, ScreenVariables pScreenVariables, ref GigaTouch.Editors.ScreenPreviewer.ScreenElement screenElement)
		{
			List<StateMachineObjectDefinition> lScreenContentMap = null;
			return DrawScreen(pScreenId, pZoomFactor, pInteractionMode, pScreenVariables, ref screenElement, out lScreenContentMap);
		}

		/// <summary>
		/// Returns Ok also when the screen is missing or has no content; in those cases
		/// ScreenContentMap stays null and screenElement is not touched, so callers tell "nothing
		/// drawn" from "drawn with no objects" by a null map versus an empty one.
		/// </summary>
		public GigaTouchGlobal.RetCodes DrawScreen(int pScreenId, decimal pZoomFactor, GigaTouch.Editors.ScreenPreviewer.ScreenElement.PreviewElementPlacement pInteractionMode, ScreenVariables pScreenVariables, ref GigaTouch.Editors.ScreenPreviewer.ScreenElement screenElement, out List<StateMachineObjectDefinition> ScreenContentMap)
        {
            // Running result; it changes only when a DrawScreenContent call fails or an exception
            // is caught, and its final value is what the method returns.
            GigaTouchGlobal.RetCodes DrawScreen = GigaTouchGlobal.RetCodes.Ok;
			XmlStateMachine_Screen lScreen = null;
			List<XmlStateMachine_ScreenObject> screenElementToDraw = null;
			List<StateMachineObjectDefinition> lScreenContentMap = null;

			// An out parameter must be assigned on every path, including the early exits and the
			// catch block, hence the null before anything can fail.
			ScreenContentMap = null;

			try
            {
				lScreen = this.GetScreen(pScreenId);

				if(!(lScreen == null))
                {
                    // Asks the screen for the objects to draw, passing the screen variables and
                    // the selection keyboard, parameter keyboard and container type collections;
                    // the second argument is the negation of IsDalteno. A null result skips all
                    // drawing.
                    screenElementToDraw = lScreen.GetContent(true, !IsDalteno, pScreenVariables, SelectionKeyboardTypes, ParameterKeyboardTypes, ContainerTypes);
					if ((DrawScreen == GigaTouchGlobal.RetCodes.Ok) & !(screenElementToDraw == null))
					{
                        // XPath resolution runs once per draw, before the background or any
                        // element is added to screenElement.
                        this.SolveXPaths(false, true);
						// Init receives the unpacked package path, the font names, the background
						// picture for the current language, the zoom and a definition for the
						// background itself, which carries item id -1 and type ScreenBackground
						// rather than the id of a screen object.
						screenElement.Init(this.UnpackedPath, this.fontNames, this.GetPictureFullName(lScreen.BackgroundId, this.currentLanguageId), pZoomFactor, new StateMachineObjectDefinition(pScreenId, new StateMachineItemDefinition(-1, GigaTouchGlobal.PreviewableScreenObject.ScreenBackground)), pInteractionMode);
						// Pixel size follows the zoom: for a ScreenWidth of 800 and a zoom of 1.5
						// the element becomes 1200 wide; the decimal zoom is cast to double to
						// multiply with the screen dimensions.
						screenElement.Width = this.ScreenWidth * (double)pZoomFactor;
                        screenElement.Height = this.ScreenHeight * (double)pZoomFactor;
						// The map is created only once the screen and its content exist, which is
						// what makes a null map mean that no screen was drawn.
						ScreenContentMap = new List<StateMachineObjectDefinition>();
						foreach (XmlStateMachine_ScreenObject lScreenElementToDraw in screenElementToDraw)
						{
							// Objects are drawn in the order GetContent returned them; each call
							// may add to screenElement and yields no definition, one, or several
							// for that object.
							DrawScreen = this.DrawScreenContent(lScreenElementToDraw, pScreenId, pZoomFactor, pScreenVariables, ref screenElement, out lScreenContentMap);
							if(DrawScreen != GigaTouchGlobal.RetCodes.Ok)
							{
								// Stopping at the first failure leaves later objects undrawn,
								// while the map keeps the entries of the objects already drawn and
								// the failing code is returned.
								break;
							}
							else if(lScreenContentMap != null)
                            {
								foreach (StateMachineObjectDefinition lScreenContentMapItem in lScreenContentMap)
								{
									// Each definition coming back from DrawScreenContent is
									// wrapped once more with the screen id, so every map entry
									// records which screen it belongs to.
									ScreenContentMap.Add(new StateMachineObjectDefinition(pScreenId, lScreenContentMapItem));
								}
							}
						}
					}
				}
			}
			catch (Exception exc)
            {
				// Any exception, including one from GetScreen or Init, becomes the code
				// WriteException produces; the map may then hold entries for only part of the
				// screen.
				DrawScreen = GigaTouchGlobal.WriteException(exc);
			}
			return DrawScreen;
		}

        /// <summary>
        /// Turns one screen object into drawing calls on screenElement. Without a "Page" variable
        /// pageToDraw stays -1, which every drawer here treats as "draw regardless of page".
        /// Single-object drawers report through lSmObject, which is wrapped into a one-item list at
        /// the end, while the Button path fills smObjects directly.
        /// </summary>
        private GigaTouchGlobal.RetCodes DrawScreenContent(XmlStateMachine_ScreenObject obj, int actualScreenId, decimal scrZoom, ScreenVariables pScreenVariables, ref GigaTouch.Editors.ScreenPreviewer.ScreenElement screenElement, out List<StateMachineObjectDefinition> smObjects)
        {
            GigaTouchGlobal.RetCodes DrawScreenContent = GigaTouchGlobal.RetCodes.Ok;

            // Read once per object, so the drawer called below and its page test see the same page
            // for this call.
            ScreenVariable Page = this.GetVariable("Page", pScreenVariables);
            int pageToDraw = -1;

            StateMachineObjectDefinition lSmObject = null;

            smObjects = null;

            try{
                if(Page != null)
                {
                    // The current page value is passed on unchanged; the page filtering itself
                    // happens inside each drawer.
                    pageToDraw = Page.ActualValue;
                }

                if (obj != null)
                {
                    // Each case casts obj to the class matching its ObjectType; if the two
                    // disagree the cast throws and the catch below turns that into an error code.
                    switch (obj.ObjectType)
                    {
                        // BooleanInput and PageScrollBar objects, and any type without a case,
                        // produce no drawing: the result stays Ok and no definition is returned.
                        case GigaTouchGlobal.PreviewableScreenObject.BooleanInput:
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.PageScrollBar:
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
                            DrawScreenContent = this.DrawAnimationBox((XmlStateMachine_AnimationBox)obj, actualScreenId, pageToDraw, scrZoom, ref screenElement, out lSmObject);
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.Button:
                            // Buttons write their definitions straight into smObjects instead of
                            // lSmObject, so lSmObject stays null on this path and the wrapping
                            // step below leaves that list as it is.
                            DrawScreenContent = this.DrawButton((XmlStateMachine_Button)obj, actualScreenId, pageToDraw, scrZoom, ref screenElement, out smObjects);
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.DateTime:
                            DrawScreenContent = this.DrawDateTime((XmlStateMachine_DateTime)obj, actualScreenId, pageToDraw, scrZoom, ref screenElement, out lSmObject);
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.InputBox:
                            DrawScreenContent = this.DrawInputbox((XmlStateMachine_InputBox)obj, actualScreenId, pageToDraw, scrZoom, ref screenElement, out lSmObject);
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.Label:
                            DrawScreenContent = this.DrawLabel((XmlStateMachine_Label)obj, actualScreenId, pageToDraw, scrZoom, ref screenElement, out lSmObject);
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
                            DrawScreenContent = this.DrawPictureBox((XmlStateMachine_PictureBox)obj, actualScreenId, pageToDraw, scrZoom, ref screenElement, out lSmObject);
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.QRCodeBox:
                            DrawScreenContent = this.DrawQRCodeBox((XmlStateMachine_QRCodeBox)obj, actualScreenId, pageToDraw, scrZoom, ref screenElement, out lSmObject);
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
                            DrawScreenContent = this.DrawProgressBar((XmlStateMachine_ProgressBar)obj, actualScreenId, pageToDraw, scrZoom, ref screenElement, out lSmObject);
                            break;
                        case GigaTouchGlobal.PreviewableScreenObject.Slider:
                            DrawScreenContent = this.DrawSlider((XmlStateMachine_Slider)obj, actualScreenId, pageToDraw, scrZoom, ref screenElement, out lSmObject);
                            break;
                    }
                }
            }
            catch(Exception exc)
            {
                DrawScreenContent = GigaTouchGlobal.WriteException(exc);
            }

			// Wraps a single definition into a one-item list; when the drawer returned none
			// (object off page, skipped type or failed drawing), smObjects keeps what the Button
			// path assigned or stays null.
			if(lSmObject != null)
			{
				smObjects = new List<StateMachineObjectDefinition>();
				smObjects.Add(lSmObject);
			}

			return DrawScreenContent;
        }

		/// <summary>
		/// Flattens the selection keyboards placed on a screen into one list of buttons drawable
		/// for the current screen variables. An entry is skipped when its ReadSwitch names a found
		/// variable whose value differs from ReadCase; otherwise its layout is resolved with
		/// GetSelectionKeyboardType and each button of that layout is kept if it is visible and
		/// passes the page test. The output list exists from the start, so it is empty rather than
		/// null when nothing qualifies.
		/// </summary>
		private GigaTouchGlobal.RetCodes ConvertSelectionKeyboardToButtonList(List<XmlStateMachine_SelectionKeyboard> selections, ScreenVariables pScreenVariables, out List<XmlStateMachine_Button> selectionKeyboardButtons)
        {
            GigaTouchGlobal.RetCodes ConvertSelectionKeyboardToButtonList = GigaTouchGlobal.RetCodes.Ok;

            XmlStateMachine_SelectionKeyboardType selectionKeyboard = null;
            bool drawableResult = true;
            bool drawableSelect = true;
            // Page is read once for the whole call, so every button of every entry is tested
            // against the same page value.
            ScreenVariable Page = this.GetVariable("Page", pScreenVariables);
            ScreenVariable currentVariable = null;

            selectionKeyboardButtons = new List<XmlStateMachine_Button>();

            try{
                // Nothing is collected when selections is null or the SelectionKeyboardTypes
                // collection holds no list of types; the result is then an empty list and Ok.
                if((selections != null) && (SelectionKeyboardTypes.SelectionKeyboardTypes != null))
                {
                    for (int i = 0; i < selections.Count; i++)
                    {
                        drawableSelect = true;
                        // An empty ReadSwitch makes the entry unconditional. A ReadSwitch naming a
                        // variable that GetVariable cannot find also keeps the entry, since only a
                        // found variable with a different value rejects it; for example ReadCase 2
                        // with the variable at 3 skips the keyboard, at 2 keeps it.
                        if(selections[i].ReadSwitch != "")
                        {
                            currentVariable = this.GetVariable(selections[i].ReadSwitch, pScreenVariables);
                            if((currentVariable != null) && (currentVariable.ActualValue != (selections[i].ReadCase)))
                            {
                                drawableSelect = false;
                            }
                        }

                        if(drawableSelect)
                        {
                            // An unknown layout yields null and the entry is passed over without
                            // an error.
                            selectionKeyboard = this.GetSelectionKeyboardType(selections[i].Layout);
                            if (selectionKeyboard != null)
                            {
                                if(selectionKeyboardButtons == null)
                                {
                                    selectionKeyboardButtons = new List<XmlStateMachine_Button>();
                                }
                                if (selectionKeyboard.Buttons != null)
                                {
                                    for (int j = 0; j < selectionKeyboard.Buttons.Count; j++)
                                    {
                                        drawableResult = true;

                                        // Keyboard type and layout are written onto the button
                                        // objects held in the keyboard type's Buttons list before
                                        // any filtering, so hidden and off-page buttons are
                                        // stamped too.
                                        selectionKeyboard.Buttons[j].ContainerKeyboardType = GigaTouchGlobal.KeyboardType.Selection;
                                        selectionKeyboard.Buttons[j].ContainerKeyboardLayout = selections[i].Layout;

                                        if (selectionKeyboard.Buttons[j].Visible == false)
                                        {
                                            drawableResult = false;
                                        }
                                        // Page test: a button is dropped only when its page
                                        // differs from the current page, its page is not -1 and
                                        // the current page is not -1. With Page at 2, buttons on
                                        // page 2 or -1 are kept and one on page 3 is dropped; with
                                        // Page at -1 or no Page variable, every visible button is
                                        // kept.
                                        if (Page != null)
                                        {
                                            if (selectionKeyboard.Buttons[j].Page != (Page.ActualValue))
                                            {
                                                if (selectionKeyboard.Buttons[j].Page != -1)
                                                {
                                                    if(Page.ActualValue != -1)
                                                    {
                                                        drawableResult = false;
                                                    }
                                                }
                                            }
                                        }
                                        if (drawableResult)
                                        {
                                            // Buttons are appended in keyboard order, entry after
                                            // entry, so two entries that use the same layout add
                                            // the same buttons twice.
                                            selectionKeyboardButtons.Add(selectionKeyboard.Buttons[j]);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception exc)
            {
                // The exception becomes the return code; the out list was assigned before the try,
                // so it is never null on return and holds the buttons gathered before the failure.
                ConvertSelectionKeyboardToButtonList = GigaTouchGlobal.WriteException(exc);
            }
 
            return ConvertSelectionKeyboardToButtonList;
        }

        /// <summary>
        /// Same flattening as for selection keyboards, applied to parameter keyboards:
        /// ReadSwitch/ReadCase decides whether an entry is used, GetParameterKeyboardType resolves
        /// its layout, and a layout's buttons are kept when visible and on the current page, on
        /// page -1, or when the current page is -1. The out list is never null on return.
        /// </summary>
        private GigaTouchGlobal.RetCodes ConvertParameterKeyboardToButtonList(List<XmlStateMachine_ParameterKeyboard> parameters, ScreenVariables pScreenVariables, out List<XmlStateMachine_Button> parameterKeyboardButtons)
        {
            GigaTouchGlobal.RetCodes ConvertParameterKeyboardToButtonList = GigaTouchGlobal.RetCodes.Ok;

            XmlStateMachine_ParameterKeyboardType parameterKeyboard = null;
            bool drawableResult = true;
            bool drawableParam = true;
            ScreenVariable Page = GetVariable("Page", pScreenVariables);
            ScreenVariable currentVariable = null;

            parameterKeyboardButtons = new List<XmlStateMachine_Button>();

            try
            {
                // An empty list with Ok results when parameters is null or ParameterKeyboardTypes
                // holds no list of types.
                if ((parameters != null) && (ParameterKeyboardTypes.ParameterKeyboardTypes != null))
                {
                    for (int i = 0; i < parameters.Count; i++)
                    {
                        drawableParam = true;
                        if (parameters[i].ReadSwitch != "")
                        {
                            currentVariable = this.GetVariable(parameters[i].ReadSwitch, pScreenVariables);
                            // As with selection keyboards, a ReadSwitch whose variable is not
                            // found leaves the entry in use.
                            if ((currentVariable != null) && (currentVariable.ActualValue != (parameters[i].ReadCase)))
                            {
                                drawableParam = false;
                            }
                        }

                        if (drawableParam)
                        {
                            parameterKeyboard = this.GetParameterKeyboardType(parameters[i].Layout);

                            if (parameterKeyboard != null)
                            {
                                if (parameterKeyboardButtons == null)
                                {
                                    parameterKeyboardButtons = new List<XmlStateMachine_Button>();
                                }

                                if (parameterKeyboard.Buttons != null)
                                {
                                    for (int j = 0; j < parameterKeyboard.Buttons.Count; j++)
                                    {
                                        // Stamping happens before the visibility and page checks,
                                        // so every button of a used layout carries the parameter
                                        // keyboard type and this entry's layout afterwards,
                                        // whether or not it is returned.
                                        parameterKeyboard.Buttons[j].ContainerKeyboardType = GigaTouchGlobal.KeyboardType.Parameter;
                                        parameterKeyboard.Buttons[j].ContainerKeyboardLayout = parameters[i].Layout;

                                        drawableResult = true;

                                        if (parameterKeyboard.Buttons[j].Visible == false)
                                        {
                                            drawableResult = false;
                                        }

                                        // Same three-way page test as for selection keyboards:
                                        // only a button on another page, with neither side at -1,
                                        // is filtered out.
                                        if (Page != null)
                                        {
                                            if (parameterKeyboard.Buttons[j].Page != (Page.ActualValue))
                                            {
                                                if (parameterKeyboard.Buttons[j].Page != -1)
                                                {
                                                    if(Page.ActualValue != -1)
                                                    {
                                                        drawableResult = false;
                                                    }
                                                }
                                            }
                                        }

                                        if (drawableResult)
                                        {
                                            parameterKeyboardButtons.Add(parameterKeyboard.Buttons[j]);
                                        }
                                    }// next
                                }
                            }
                        }
                    } //next
                }
            }
            catch(Exception exc)
            {
                ConvertParameterKeyboardToButtonList = GigaTouchGlobal.WriteException(exc);
            }

            return ConvertParameterKeyboardToButtonList;
        }

        /// <summary>
        /// Flattens containers into buttons the same way: an entry whose ReadSwitch variable is
        /// found with a value other than ReadCase is skipped, GetContainerType resolves the layout,
        /// and each visible button that passes the page test is added. An empty list with Ok is
        /// returned when parameters is null or ContainerTypes holds no list of types.
        /// </summary>
        private GigaTouchGlobal.RetCodes ConvertContainerToButtonList(List<XmlStateMachine_Container> parameters, ScreenVariables pScreenVariables, out List<XmlStateMachine_Button> pContainerButtons)
        {
            GigaTouchGlobal.RetCodes ConvertContainerToButtonList = GigaTouchGlobal.RetCodes.Ok;

            XmlStateMachine_ContainerType container = null;
            bool drawableResult = true;
            bool drawableParam = true;
            ScreenVariable Page = GetVariable("Page", pScreenVariables);
            ScreenVariable currentVariable = null;

            pContainerButtons = new List<XmlStateMachine_Button>();

            try
            {
                if ((parameters != null) && (ContainerTypes.ContainerTypes != null))
                {
                    for (int i = 0; i < parameters.Count; i++)
                    {
                        drawableParam = true;
                        if (parameters[i].ReadSwitch != "")
                        {
                            currentVariable = this.GetVariable(parameters[i].ReadSwitch, pScreenVariables);
                            if ((currentVariable != null) && (currentVariable.ActualValue != (parameters[i].ReadCase)))
                            {
                                drawableParam = false;
                            }
                        }

                        if (drawableParam)
                        {
                            container = this.GetContainerType(parameters[i].Layout);

                            if (container != null)
                            {
                                if (pContainerButtons == null)
                                {
                                    pContainerButtons = new List<XmlStateMachine_Button>();
                                }

                                if (container.Buttons != null)
                                {
                                    for (int j = 0; j < container.Buttons.Count; j++)
                                    {
                                        // Container buttons are stamped with
                                        // KeyboardType.Parameter and the entry's layout before
                                        // filtering, in the same way as parameter keyboard
                                        // buttons.
                                        container.Buttons[j].ContainerKeyboardType = GigaTouchGlobal.KeyboardType.Parameter;
                                        container.Buttons[j].ContainerKeyboardLayout = parameters[i].Layout;

                                        drawableResult = true;

                                        if (container.Buttons[j].Visible == false)
                                        {
                                            drawableResult = false;
                                        }

                                        // With Page at 1, a container button on page 1 or -1 is
                                        // kept, one on page 4 is dropped; a Page value of -1 keeps
                                        // all visible buttons.
                                        if (Page != null)
                                        {
                                            if (container.Buttons[j].Page != (Page.ActualValue))
                                            {
                                                if (container.Buttons[j].Page != -1)
                                                {
                                                    if (Page.ActualValue != -1)
                                                    {
                                                        drawableResult = false;
                                                    }
                                                }
                                            }
                                        }

                                        if (drawableResult)
                                        {
                                            pContainerButtons.Add(container.Buttons[j]);
                                        }
                                    }// next
                                }
                            }
                        }
                    } //next
                }
            }
            catch (Exception exc)
            {
                // Exceptions become the return code; buttons already collected stay in
                // pContainerButtons.
                ConvertContainerToButtonList = GigaTouchGlobal.WriteException(exc);
            }

            return ConvertContainerToButtonList;
        }

        /// <summary>
        /// Adds one picture to the preview when it belongs on the page being drawn, and returns the
        /// definition that identifies it by screen id, object id, PictureBox type, ReadSwitch and
        /// ReadCase. smObject is left null when the picture is off page or drawing fails.
        /// </summary>
        private GigaTouchGlobal.RetCodes DrawPictureBox(XmlStateMachine_PictureBox pictureboxToDraw, int actualScreenId, int pageToDraw, decimal scrZoom, ref GigaTouch.Editors.ScreenPreviewer.ScreenElement screenElement, out StateMachineObjectDefinition smObject)
        {
            GigaTouchGlobal.RetCodes DrawPictureBox = GigaTouchGlobal.RetCodes.Ok;

            StateMachineObjectDefinition lSmObject = null;

            smObject = null;

            try
            {
                if (pictureboxToDraw != null)
                {
                    // Page rule shared by the drawers here: draw when the object's page equals
                    // pageToDraw, when the object's page is -1, or when pageToDraw is -1. With
                    // pageToDraw 1, an object on page 2 is skipped and one on page -1 is drawn.
                    if ((pictureboxToDraw.Page == pageToDraw) || (pictureboxToDraw.Page == -1) || (pageToDraw == -1))
                    {
                        // The definition is built before AddPicture because the category and
                        // battery promo lookups and the AddPicture call itself take it as input.
                        lSmObject = new StateMachineObjectDefinition(actualScreenId, new StateMachineItemDefinition(pictureboxToDraw.Id, GigaTouchGlobal.PreviewableScreenObject.PictureBox, pictureboxToDraw.ReadSwitch, pictureboxToDraw.ReadCase));

                        // Only the position is scaled here; Convert.ToInt32 on a decimal rounds
                        // halves to even, so PosX 101 at zoom 0.5 becomes 50 and PosX 103 becomes
                        // 52. SizeX and SizeY go in unscaled with scrZoom passed alongside. Brand
                        // and selection id are derived from the GTPictureId_Base XPath, and the
                        // picture path and name use the current language.
                        screenElement.AddPicture(System.Convert.ToInt32((decimal)pictureboxToDraw.PosX * scrZoom), System.Convert.ToInt32((decimal)pictureboxToDraw.PosY * scrZoom), pictureboxToDraw.SizeX, pictureboxToDraw.SizeY, this.GetPicturePath(pictureboxToDraw.PictureId, this.currentLanguageId), this.GetPictureName(pictureboxToDraw.PictureId, this.currentLanguageId), GigaTouch.GTGlobal.ConversionManager.PictureDisplayMode(pictureboxToDraw.DisplayMode), pictureboxToDraw.Enabled, pictureboxToDraw.Visible, GigaTouch.GTGlobal.ConversionManager.StringToColor(pictureboxToDraw.BackcolorString), this.GetBrand(pictureboxToDraw.GTPictureId_Base), this.GetSelectionIdFromXPath(pictureboxToDraw.GTPictureId_Base), this.GetCategory_ThisObjectOnly(lSmObject), this.GetBatteryPromo_ThisObjectOnly(lSmObject), scrZoom, lSmObject);

						// Assigned only after AddPicture returns, so an exception there leaves
						// smObject null and the caller records no definition for this picture.
						smObject = lSmObject;
                    }
                }
            }
            catch (Exception exc)
            {
                DrawPictureBox = GigaTouchGlobal.WriteException(exc);
            }

			return DrawPictureBox;
		}

        /// <summary>
        /// Adds a QR code box under the same page rule; as with the picture box, only the position
        /// is scaled and the stored size is passed with scrZoom, along with the URL template id,
        /// display mode, back colour and frame size.
        /// </summary>
        private GigaTouchGlobal.RetCodes DrawQRCodeBox(XmlStateMachine_QRCodeBox qrCodeBoxToDraw, int actualScreenId, int pageToDraw, decimal scrZoom, ref GigaTouch.Editors.ScreenPreviewer.ScreenElement screenElement, out StateMachineObjectDefinition smObject)
        {
            GigaTouchGlobal.RetCodes DrawQRCodeBox = GigaTouchGlobal.RetCodes.Ok;

            StateMachineObjectDefinition lSmObject = null;

            smObject = null;

            try
            {
                if (qrCodeBoxToDraw != null)
                {
                    if ((qrCodeBoxToDraw.Page == pageToDraw) || (qrCodeBoxToDraw.Page == -1) || (pageToDraw == -1))
                    {
                        lSmObject = new StateMachineObjectDefinition(actualScreenId, new StateMachineItemDefinition(qrCodeBoxToDraw.Id, GigaTouchGlobal.PreviewableScreenObject.QRCodeBox, qrCodeBoxToDraw.ReadSwitch, qrCodeBoxToDraw.ReadCase));

                        screenElement.AddQRCodeBox(System.Convert.ToInt32((decimal)qrCodeBoxToDraw.PosX * scrZoom), System.Convert.ToInt32((decimal)qrCodeBoxToDraw.PosY * scrZoom), qrCodeBoxToDraw.SizeX, qrCodeBoxToDraw.SizeY, qrCodeBoxToDraw.QRCodeURLTemplateId, GigaTouch.GTGlobal.ConversionManager.PictureDisplayMode(qrCodeBoxToDraw.DisplayMode), qrCodeBoxToDraw.Enabled, qrCodeBoxToDraw.Visible, GigaTouch.GTGlobal.ConversionManager.StringToColor(qrCodeBoxToDraw.BackcolorString), qrCodeBoxToDraw.FrameSize, scrZoom, lSmObject);

                        // Set after AddQRCodeBox succeeds, so a failed add returns the error code
                        // with no definition.
                        smObject = lSmObject;
                    }
                }
            }
            catch (Exception exc)
            {
                DrawQRCodeBox = GigaTouchGlobal.WriteException(exc);
            }

            return DrawQRCodeBox;
        }

        /// <summary>
        /// Adds an animation box under the same page rule, resolving the animation's path and name
        /// from AnimationId and passing its play status and play mode; position is scaled by the
        /// zoom, size is passed as stored.
        /// </summary>
        private GigaTouchGlobal.RetCodes DrawAnimationBox(XmlStateMachine_AnimationBox animationboxToDraw, int actualScreenId, int pageToDraw, decimal scrZoom, ref GigaTouch.Editors.ScreenPreviewer.ScreenElement screenElement, out StateMachineObjectDefinition smObject)
        {
            GigaTouchGlobal.RetCodes DrawAnimationBox = GigaTouchGlobal.RetCodes.Ok;

            StateMachineObjectDefinition lSmObject = null;

            smObject = null;

            try
            {
                if (animationboxToDraw != null)
                {
                    if ((animationboxToDraw.Page == pageToDraw) || (animationboxToDraw.Page == -1) || (pageToDraw == -1))
                    {
                        lSmObject = new StateMachineObjectDefinition(actualScreenId, new StateMachineItemDefinition(animationboxToDraw.Id, GigaTouchGlobal.PreviewableScreenObject.AnimationBox, animationboxToDraw.ReadSwitch, animationboxToDraw.ReadCase));

                        screenElement.AddAnimation(System.Convert.ToInt32((decimal)animationboxToDraw.PosX * scrZoom), System.Convert.ToInt32((decimal)animationboxToDraw.PosY * scrZoom), animationboxToDraw.SizeX, animationboxToDraw.SizeY, this.GetAnimationPath(animationboxToDraw.AnimationId), this.GetAnimationName(animationboxToDraw.AnimationId), animationboxToDraw.PlayStatus, animationboxToDraw.PlayMode, animationboxToDraw.Enabled, animationboxToDraw.Visible, GigaTouch.GTGlobal.ConversionManager.StringToColor(animationboxToDraw.BackcolorString), 100d, scrZoom, lSmObject);

						smObject = lSmObject;
                    }
                }
            }
            catch (Exception exc)
            {
                DrawAnimationBox = GigaTouchGlobal.WriteException(exc);
            }

			return DrawAnimationBox;
		}

        /// <summary>
        /// Adds a progress bar under the same page rule. Unlike the picture, QR code and animation
        /// drawers, both position and size are scaled here, e.g. SizeX 200 at zoom 0.75 gives 150.
        /// Back and front pictures are resolved for the current language, and both colours are
        /// parsed from their stored strings.
        /// </summary>
        private GigaTouchGlobal.RetCodes DrawProgressBar(XmlStateMachine_ProgressBar progressbarToDraw, int actualScreenId, int pageToDraw, decimal scrZoom, ref GigaTouch.Editors.ScreenPreviewer.ScreenElement screenElement, out StateMachineObjectDefinition smObject)
        {
            GigaTouchGlobal.RetCodes DrawProgressBar = GigaTouchGlobal.RetCodes.Ok;

            StateMachineObjectDefinition lSmObject = null;

            smObject = null;

            try
            {
                if (progressbarToDraw != null)
                {
                    if ((progressbarToDraw.Page == pageToDraw) || (progressbarToDraw.Page == -1) || (pageToDraw == -1))
                    {
                        lSmObject = new StateMachineObjectDefinition(actualScreenId, new StateMachineItemDefinition(progressbarToDraw.Id, GigaTouchGlobal.PreviewableScreenObject.ProgressBar, progressbarToDraw.ReadSwitch, progressbarToDraw.ReadCase));

                        screenElement.AddProgressbar(System.Convert.ToInt32((decimal)progressbarToDraw.PosX * scrZoom), System.Convert.ToInt32((decimal)progressbarToDraw.PosY * scrZoom), System.Convert.ToInt32((decimal)progressbarToDraw.SizeX * scrZoom), System.Convert.ToInt32((decimal)progressbarToDraw.SizeY * scrZoom), this.GetPicturePath(progressbarToDraw.BackPictureId, this.currentLanguageId), GetPicturePath(progressbarToDraw.FrontPictureId, this.currentLanguageId), this.GetPictureName(progressbarToDraw.BackPictureId, this.currentLanguageId), GetPictureName(progressbarToDraw.FrontPictureId, this.currentLanguageId), progressbarToDraw.Style, progressbarToDraw.Type, progressbarToDraw.Enabled, progressbarToDraw.Visible, progressbarToDraw.MinimumValue, progressbarToDraw.MaximumValue, progressbarToDraw.Value, GigaTouch.GTGlobal.ConversionManager.StringToColor(progressbarToDraw.BackgroundString), GigaTouch.GTGlobal.ConversionManager.StringToColor(progressbarToDraw.ForegroundString), scrZoom, lSmObject);

						smObject = lSmObject;
                    }
                }
            }
            catch (Exception exc)
            {
                DrawProgressBar = GigaTouchGlobal.WriteException(exc);
            }

			return DrawProgressBar;
		}

		/// <summary>
		/// Adds a slider under the same page rule, with position and size scaled by the zoom and
		/// the definition returned only when drawing succeeds.
		/// </summary>
		private GigaTouchGlobal.RetCodes DrawSlider(XmlStateMachine_Slider sliderToDraw, int actualScreenId, int pageToDraw, decimal scrZoom, ref GigaTouch.Editors.ScreenPreviewer.ScreenElement screenElement, out StateMachineObjectDefinition smObject)
        {
            GigaTouchGlobal.RetCodes DrawSlider = GigaTouchGlobal.RetCodes.Ok;

            StateMachineObjectDefinition lSmObject = null;
            Font lfont = null;
            String lzSyratoFONTs = "";
            Color lCurrFontColor = Color.Black;

            smObject = null;

            try
            {
                if (sliderToDraw != null)
                {
                    // Font and font colour are resolved before the page test, so a slider on
                    // another page still goes through GetFont, and an exception there is returned
                    // as the result even though nothing would be drawn.
                    lfont = this.GetFont(sliderToDraw.FontId, scrZoom, out lCurrFontColor);
                    lzSyratoFONTs = this.UnpackedPath + "\\" + GigaTouch.GTGlobal.PathManager.SimpleFonts;

                    if ((sliderToDraw.Page == pageToDraw) || (sliderToDraw.Page == -1) || (pageToDraw == -1))
                    {
                        lSmObject = new StateMachineObjectDefinition(actualScreenId, new StateMachineItemDefinition(sliderToDraw.Id, GigaTouchGlobal.PreviewableScreenObject.Slider, sliderToDraw.ReadSwitch, sliderToDraw.ReadCase));

                        // Description, minimum and maximum are passed both as ids and as their
                        // texts from GetText. The back, front and cursor images use the current
                        // language, while the unbalanced cursor image is looked up through the
                        // calls that take no language id.
                        screenElement.AddSlider(System.Convert.ToInt32((decimal)sliderToDraw.PosX * scrZoom), System.Convert.ToInt32((decimal)sliderToDraw.PosY * scrZoom), System.Convert.ToInt32((decimal)sliderToDraw.SizeX * scrZoom), System.Convert.ToInt32((decimal)sliderToDraw.SizeY * scrZoom), this.GetPicturePath(sliderToDraw.BackImageId, this.currentLanguageId), this.GetPicturePath(sliderToDraw.FrontImageId, this.currentLanguageId), this.GetPicturePath(sliderToDraw.CursorImageId, this.currentLanguageId), this.GetPictureName(sliderToDraw.BackImageId, this.currentLanguageId), this.GetPictureName(sliderToDraw.FrontImageId, this.currentLanguageId), this.GetPictureName(sliderToDraw.CursorImageId, this.currentLanguageId), (decimal)sliderToDraw.HorizontalImageOffset, (decimal)sliderToDraw.HorizontalCursorOffset, sliderToDraw.SliderType, sliderToDraw.Enabled, sliderToDraw.Visible, sliderToDraw.MinimumValue, sliderToDraw.MaximumValue, sliderToDraw.Value, sliderToDraw.DescriptionId, this.GetText(sliderToDraw.DescriptionId), sliderToDraw.MinimumId, this.GetText(sliderToDraw.MinimumId), sliderToDraw.MaximumId, this.GetText(sliderToDraw.MaximumId), sliderToDraw.FontId, lzSyratoFONTs, lfont, lCurrFontColor, this.GetPicturePath(sliderToDraw.UnbalancedCursorImageId), this.GetPictureName(sliderToDraw.UnbalancedCursorImageId), sliderToDraw.UnbalancedPos, sliderToDraw.UnbalancedStepXPositions, scrZoom, lSmObject);

						smObject = lSmObject;
                    }
                }
            }
            catch (Exception exc)
            {
                DrawSlider = GigaTouchGlobal.WriteException(exc);
            }

			return DrawSlider;
		}

		/// <summary>
		/// Adds an input box under the same page rule; as for the slider, the font is resolved
		/// before the page test, and position and size are scaled by the zoom.
		/// </summary>
		private GigaTouchGlobal.RetCodes DrawInputbox(XmlStateMachine_InputBox inputboxToDraw, int actualScreenId, int pageToDraw, decimal scrZoom, ref GigaTouch.Editors.ScreenPreviewer.ScreenElement screenElement, out StateMachineObjectDefinition smObject)
        {
            GigaTouchGlobal.RetCodes DrawInputbox = GigaTouchGlobal.RetCodes.Ok;

            StateMachineObjectDefinition lSmObject = null;
            Font lfont = null;
            String lzSyratoFONTs = "";
            Color lCurrFontColor = Color.Black;

            smObject = null;

            try
            {
                if (inputboxToDraw != null)
                {
                    lfont = this.GetFont(inputboxToDraw.FontId, scrZoom, out lCurrFontColor);
                    lzSyratoFONTs = this.UnpackedPath + "\\" + GigaTouch.GTGlobal.PathManager.SimpleFonts;

                    if ((inputboxToDraw.Page == pageToDraw) || (inputboxToDraw.Page == -1) || (pageToDraw == -1))
                    {
                        lSmObject = new StateMachineObjectDefinition(actualScreenId, new StateMachineItemDefinition(inputboxToDraw.Id, GigaTouchGlobal.PreviewableScreenObject.InputBox, inputboxToDraw.ReadSwitch, inputboxToDraw.ReadCase));

                        // Selected, PasswordChar and SetNullAtStart are stored as strings and
                        // compared with "true" in upper invariant form, so "True" or "TRUE" give
                        // true and any other text gives false; a null string throws, which the
                        // catch turns into an error code. TrueTextId and FalseTextId are resolved
                        // to texts through GetText.
                        screenElement.AddInputbox(System.Convert.ToInt32((decimal)inputboxToDraw.PosX * scrZoom), System.Convert.ToInt32((decimal)inputboxToDraw.PosY * scrZoom), System.Convert.ToInt32((decimal)inputboxToDraw.SizeX * scrZoom), System.Convert.ToInt32((decimal)inputboxToDraw.SizeY * scrZoom), inputboxToDraw.Type, inputboxToDraw.Enabled, inputboxToDraw.Visible, inputboxToDraw.MinValue, inputboxToDraw.MaxValue, inputboxToDraw.Value, inputboxToDraw.ValueString, inputboxToDraw.MaxLength, inputboxToDraw.DecimalDigits, this.GetText(inputboxToDraw.TrueTextId), this.GetText(inputboxToDraw.FalseTextId), inputboxToDraw.FontId, lzSyratoFONTs, lfont, lCurrFontColor, GigaTouch.GTGlobal.ConversionManager.StringToColor(inputboxToDraw.BackcolorString), (inputboxToDraw.Selected.ToUpperInvariant() == "true".ToUpperInvariant()), (inputboxToDraw.PasswordChar.ToUpperInvariant() == "true".ToUpperInvariant()), (inputboxToDraw.SetNullAtStart.ToUpperInvariant() == "true".ToUpperInvariant()), scrZoom, lSmObject);

						smObject = lSmObject;
                    }
                }
            }
            catch (Exception exc)
            {
                // The failure is reported only through the return code; smObject stays null, so
                // DrawScreen stops at this object and keeps the entries gathered before it.
                DrawInputbox = GigaTouchGlobal.WriteException(exc);
            }

			return DrawInputbox;
		}

		#endregion " Screen consistence "
	}
}
