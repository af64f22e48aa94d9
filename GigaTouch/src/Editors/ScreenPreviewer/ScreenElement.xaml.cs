/*
 * Renders one screen as an editable WPF preview. The background image is painted as a brush on
 * baseControl, a selection border frames the screen, and child elements such as labels, pictures,
 * buttons, animations and sliders sit on contentCanvas at DPI-scaled positions. Init must run
 * before the control is used, because it builds the selection border that the zoom, selection and
 * size code touch, and it attaches the mouse handlers. Child elements report clicks, drops and
 * value changes back here, and the interaction mode decides whether each is re-raised per object,
 * turned into a whole-screen selection, or ignored. Edits from outside travel the other way
 * through PreviewObjectValueEdited and EditorObjectValueEdited, which find targets by runtime type
 * name and object id and recurse into the inner canvases of buttons and selection buttons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GigaTouch;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Package;
using GigaTouch.XmlConversion;

namespace GigaTouch.Editors.ScreenPreviewer {
	/// <summary>
	/// Interaction logic for ScreenElement.xaml
	/// </summary>
	public partial class ScreenElement : UserControl {
		/// <summary>
		/// Raised with this screen's id when the control sits in the screen list and the background
		/// or any child is clicked, double-clicked, right-clicked or changed, so a subscriber sees
		/// the whole screen as chosen rather than the single child.
		/// </summary>
		public event EventHandler<ScreenSelectedOrUpdatedEventArgs> ScreenSelectedOrUpdated;
		/// <summary>
		/// Re-raised in MainScreenPreview mode for child edits, background selection and mouse
		/// enter or leave; child edits carry a definition rebuilt from this screen's id plus the
		/// child item.
		/// </summary>
		public event EventHandler<PreviewObjectValueChangedEventArgs> PreviewObjectValueChanged;
		public event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectDoubleClicked;
		public event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectRightClick;
		/// <summary>
		/// Raised when a file drop lands on a child element or, if no child claimed it, on the
		/// background; the background case carries the dragged file path that AllowObjectDrop
		/// recorded at drag enter.
		/// </summary>
		public event EventHandler<PreviewObjectDroppedEventArgs> PreviewObjectDrop;
		/// <summary>
		/// Raised only in MainScreenPreview mode, once for each RSS label added directly or found
		/// among a new button's labels, carrying that label's object definition.
		/// </summary>
		public event EventHandler<RssLabelCreatedEventArgs> RssLabelCreated;
		public event EventHandler<DateTimeCreatedEventArgs> DateTimeCreated;
		public event EventHandler<EventArgs> AnimationEnded;
		/// <summary>
		/// Carries the position divided by the current zoom, so listeners receive coordinates in
		/// unzoomed screen units.
		/// </summary>
		public event EventHandler<MousePositionEventArgs> ScreenMouseMove;
		public event EventHandler<EventArgs> ScreenMouseExit;

		/// <summary>
		/// Where this preview is hosted. The mode gates nearly every handler: ObjectEditor and
		/// PlaylistEditor ignore clicks and child events, ScreenListPreviews turns them into
		/// ScreenSelectedOrUpdated, and MainScreenPreview re-raises them per object. It is also
		/// handed to most child element constructors.
		/// </summary>
		public enum PreviewElementPlacement {
			ObjectEditor = 0,
			PlaylistEditor,
			ScreenListPreviews,
			MainScreenPreview
		}

		/// <summary>
		/// Definition of the screen itself; its ScreenId is combined with child items when child
		/// events are re-raised, and it is the payload of background clicks, double-clicks,
		/// right-clicks and drops.
		/// </summary>
		private StateMachineObjectDefinition thisObjectDefinition;
		/// <summary>
		/// Set by Init or InteractionMode and read at event time, so a later change alters how
		/// future events are routed but not the mode already handed to existing children.
		/// </summary>
		private PreviewElementPlacement interactionMode;

		/// <summary>
		/// Backs the highlight of the screen as a whole; each child keeps its own selection flag.
		/// </summary>
		private bool isObjectSelected;
		private bool isMouseOverObject;

		/// <summary>
		/// Highlight frame for the whole screen; created once by Init and put back on contentCanvas
		/// by Clear. The zoom setter, IsObjectSelected and the size handler all dereference it, so
		/// they need Init to have run first.
		/// </summary>
		private Border selectedBorder;

		/// <summary>
		/// Pixel size of the current background bitmap, or 0 when it could not be loaded; used to
		/// size the brush viewport.
		/// </summary>
		private int backgroundWidth;
		private int backgroundHeight;

		/// <summary>
		/// Preview scale, where 1.0 shows the screen at its pixel size. It scales the background
		/// viewport and divides the coordinates sent by ScreenMouseMove.
		/// </summary>
		private decimal zoom = 1.0M;

		/// <summary>
		/// File name alone, without its folder, of the background image; UpdatePicture compares it
		/// with the name of a replaced file so the background follows a picture swapped by name.
		/// The full path is kept in the next field.
		/// </summary>
		private string backImageName;
		private string backImageFullName;

		private string mmiFullPath = "";

		/// <summary>
		/// One-shot flag that makes the next background mouse-up, double-click or right-click skip
		/// its action. Deselection and the child-object handlers set it; each of those three
		/// background handlers clears it after running, whether or not it acted.
		/// </summary>
		private bool preventBackgroundClickTrigger;

		/// <summary>
		/// Font names stored by Init and handed to every FontElement built for labels, buttons,
		/// sliders, date-time and input boxes.
		/// </summary>
		private string[] mmiFontNames;

		/// <summary>
		/// Hold the two selection buttons found for a SelectionButton swap in
		/// EditorObjectValueEdited_FindObject. As fields they survive across loop iterations and
		/// recursive calls until both are found, and are reset to null only after a completed swap.
		/// </summary>
		SelectionButtonElement tmpSelectionButtonElement_A;
		SelectionButtonElement tmpSelectionButtonElement_B;

		//Drag&Drop management
		private bool allowObjectDrop;
		/// <summary>
		/// Together with allowObjectDrop, which DragEnter sets, this decides whether a background
		/// drop is raised. It is set when a child element handled the drop, so the background drop
		/// that follows does not raise a second PreviewObjectDrop, and it is reset after each
		/// background drop.
		/// </summary>
		private bool preventBackgroundDropTrigger;
		/// <summary>
		/// Path of the dragged file; AllowObjectDrop stores it before its folder and format checks,
		/// so it can hold a refused path, which is never raised because allowObjectDrop is then
		/// false.
		/// </summary>
		private string draggedItemFullName = "";


		/// <summary>
		/// Plain accessor with no side effects; handlers already attached read the new mode on
		/// their next event.
		/// </summary>
		public PreviewElementPlacement InteractionMode { get { return interactionMode; } set { interactionMode = value; } }
		/// <summary>
		/// Both sizes are overwritten whenever BackgroundImage is assigned, including through
		/// ZoomFactor, so values set here last only until the next background or zoom change.
		/// </summary>
		public int BackgroundHeight { get { return backgroundHeight; } set { backgroundHeight = value; } }
		public int BackgroundWidth { get { return backgroundWidth; } set { backgroundWidth = value; } }

		/// <summary>
		/// Assigning a full image path rebuilds the background brush, and null paints plain black.
		/// Failures are logged and leave the stored names unchanged, because the names are updated
		/// only after the brush is applied.
		/// </summary>
		public string BackgroundImage {
			get { return backImageFullName; }
			set {
				BitmapSource tmpBitmapSource = null;
				ImageBrush tmpImageBrush = null;

				try {
					if (value != null) {
						tmpImageBrush = new ImageBrush();

						// A null result still produces a brush, with a 0 by 0 viewport and no
						// image source.
						tmpBitmapSource = GTGlobal.ImageManager.GetBitmapSourceFromFullName(value);

						if (tmpBitmapSource == null) {
							backgroundWidth = 0;
							backgroundHeight = 0;
						}
						else {
							backgroundHeight = tmpBitmapSource.PixelHeight;
							backgroundWidth = tmpBitmapSource.PixelWidth;
						}

						//Update ImageBrush container
						tmpImageBrush.ImageSource = tmpBitmapSource;
						tmpImageBrush.Stretch = Stretch.Fill;
						tmpImageBrush.TileMode = TileMode.Tile;
						tmpImageBrush.AlignmentX = AlignmentX.Left;
						tmpImageBrush.AlignmentY = AlignmentY.Top;
						tmpImageBrush.ViewportUnits = BrushMappingMode.Absolute;
						// The viewport in absolute units equals the bitmap size times zoom: an 800
						// by 480 image at zoom 0.5 gives a 400 by 240 tile anchored at the top
						// left, and Fill stretches the image into it.
						tmpImageBrush.Viewport = new Rect(0, 0, backgroundWidth * (double)zoom, backgroundHeight * (double)zoom);
						// The DPI factors then scale the whole brush, matching the factors used
						// for child positions and for the selection border size.
						tmpImageBrush.Transform = new ScaleTransform(GTGlobal.ImageManager.DpiXFactor, GTGlobal.ImageManager.DpiYFactor);

						// Freezing makes the brush read-only; it is replaced, never edited, on the
						// next assignment.
						if (tmpImageBrush.CanFreeze) {
							tmpImageBrush.Freeze();
						}

						//Apply a background
						baseControl.Background = tmpImageBrush;
					}
					else {
						//Apply a black background
						baseControl.Background = new SolidColorBrush(Colors.Black);
					}

					//Update for later use
					backImageFullName = value;
					// Only the file name is kept, for example a path ending in back.png stores
					// back.png; a null value stores null.
					backImageName = Path.GetFileName(value);
				}
				catch (Exception ex) {
					// Exceptions are only logged, so the setter never throws to callers such as
					// Init, ZoomFactor or UpdatePicture.
					GigaTouchGlobal.WriteException(ex);
				}
			}
		}

		/// <summary>
		/// Setting the zoom reassigns the stored background path so the brush viewport is rebuilt
		/// at the new scale, then calls the size handler directly with null arguments to refit the
		/// selection border.
		/// </summary>
		public decimal ZoomFactor {
			get { return zoom; }
			set {
				//Update for later use
				zoom = value;

				//Refresh the background image
				BackgroundImage = backImageFullName;

				//Refresh the screen size
				baseControl_SizeChanged(this, null);
			}
		}

		/// <summary>
		/// Shows or hides the selection border. Clearing the selection also arms
		/// preventBackgroundClickTrigger, so the next background click after a deselection is
		/// swallowed once.
		/// </summary>
		public bool IsObjectSelected {
			get { return isObjectSelected; }
			set {
				isObjectSelected = value;

				if (value == false) {
					preventBackgroundClickTrigger = true;
				}
				selectedBorder.Visibility = value ? Visibility.Visible : Visibility.Hidden;
			}
		}

		/// <summary>
		/// Stored only; no visual change happens when it is set.
		/// </summary>
		public bool IsMouseOverObject {
			get { return isMouseOverObject; }
			set {
				isMouseOverObject = value;
			}
		}

		/// <summary>
		/// Only loads the XAML; Init must follow before use, because it creates the selection
		/// border and attaches the mouse and size handlers.
		/// </summary>
		public ScreenElement() {
			InitializeComponent();
		}

		/// <summary>
		/// Initialize
		/// </summary>
		/// <param name="pMMIFullPath">Path dello screen</param>
		/// <param name="pMMIFontNames">Array dei font</param>
		/// <param name="pBackgroundImage">Immagine di sfondo</param>
		/// <param name="pZoomFactor">Fattore di zoom</param>
		/// <param name="pThisObjectDefinition">Definizione dell'oggetto</param>
		/// <param name="pInteractionMode">Modalità di interazione</param>
		public void Init(string pMMIFullPath, string[] pMMIFontNames, string pBackgroundImage, decimal pZoomFactor, StateMachineObjectDefinition pThisObjectDefinition, PreviewElementPlacement pInteractionMode) {
			//Clear all content
			Clear();

			//The selected border box is cleared too
			if (selectedBorder == null) {
				// The border is created on the first Init and reused afterwards; Clear, which ran
				// just before, puts it back on the canvas only if it already existed.
				selectedBorder = new Border();
			}
			// Thickness and brush are set on every Init, which restores the brush after Unload
			// cleared it.
			selectedBorder.BorderThickness = new Thickness(3);
			selectedBorder.BorderBrush = GigaTouchGlobal.SelectedBrush;

			//Store the MMI path updated
			mmiFullPath = pMMIFullPath;
			// Zoom is applied next, before the background: the zoom setter first refreshes the
			// previous background path, then the explicit assignment loads the new one. Both steps
			// need the border created above, because the zoom setter resizes it.
			mmiFontNames = pMMIFontNames;

			//Update screen zoom
			ZoomFactor = pZoomFactor;

			//Update screen background
			BackgroundImage = pBackgroundImage;

			//Update screen object definition and interaction mode
			thisObjectDefinition = pThisObjectDefinition;
			// Deselecting here also arms preventBackgroundClickTrigger, so the first background
			// click after Init is ignored.
			interactionMode = pInteractionMode;

			//Delselect this object
			IsObjectSelected = false;

			//Event handling disattach
			baseControl.MouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(baseControl_MouseLeftButtonUp);
			// Removing before adding keeps exactly one subscription per handler when Init is
			// called repeatedly on the same control; removing a handler that is not attached does
			// nothing.
			baseControl.MouseEnter -= new System.Windows.Input.MouseEventHandler(baseControl_MouseEnter);
			baseControl.MouseLeave -= new System.Windows.Input.MouseEventHandler(baseControl_MouseLeave);
			baseControl.MouseDoubleClick -= new System.Windows.Input.MouseButtonEventHandler(baseControl_MouseDoubleClick);
			baseControl.MouseRightButtonUp -= new System.Windows.Input.MouseButtonEventHandler(baseControl_MouseRightButtonUp);
			baseControl.SizeChanged -= new SizeChangedEventHandler(baseControl_SizeChanged);

			//Event handling attach
			baseControl.MouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(baseControl_MouseLeftButtonUp);
			// Attached handlers stay in place until Unload removes them.
			baseControl.MouseEnter += new System.Windows.Input.MouseEventHandler(baseControl_MouseEnter);
			baseControl.MouseLeave += new System.Windows.Input.MouseEventHandler(baseControl_MouseLeave);
			baseControl.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(baseControl_MouseDoubleClick);
			baseControl.MouseRightButtonUp += new System.Windows.Input.MouseButtonEventHandler(baseControl_MouseRightButtonUp);
			baseControl.SizeChanged += new SizeChangedEventHandler(baseControl_SizeChanged);
		}

		/// <summary>
		/// Clear object definition
		/// </summary>
		public void Clear() {
			//Approach based on the screen element children deletion
			if (contentCanvas != null && contentCanvas.Children != null) {
				// Removes every child, including the selection border, without calling any child's
				// Unload; use Unload to release child resources.
				contentCanvas.Children.Clear();
			}

			//The selected border box is added
			if (selectedBorder != null) {
				// The border goes back in as the first child, so elements added later are drawn
				// above it.
				contentCanvas.Children.Add(selectedBorder);
			}
		}

		private void RefreshSizes() {
		}

		/// <summary>
		/// AddDateTime
		/// </summary>
		public GigaTouchGlobal.RetCodes AddDateTime(int pPosX, int pPosY, int pSizeX, int pSizeY, string pFormat, bool pEnabled, bool pVisible, HorizontalAlignment pHorizontalAlignment, VerticalAlignment pVerticalAlignment, int pFontId, string pFontPath, System.Drawing.Font pFont, System.Drawing.Color pFontColor, System.Drawing.Color pBackcolor, StateMachineObjectDefinition pObjectDefinition) {
			// Builds the element through CreateDateTime, then wires its change, double-click and
			// right-click events to this control, adds it to the canvas and positions it. On a
			// creation failure the logged return code is passed back and nothing is added.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			DateTimeElement newDateTime = null;

			try {
				//Add a new date time to the screen
				retCode = CreateDateTime(pPosX, pPosY, pSizeX, pSizeY, pFormat, pEnabled, pVisible, pHorizontalAlignment, pVerticalAlignment, pFontId, pFontPath, pFont, pFontColor, pBackcolor, pObjectDefinition, out newDateTime);

				//Event handling attach
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					newDateTime.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(Object_PreviewObjectValueChanged);
					newDateTime.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectDoubleClicked);
					newDateTime.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectRightClick);

					//Add the new element to the screen
					if (contentCanvas != null) {
						// Adding is skipped when the canvas is missing, but the position below is
						// still set on the detached element.
						contentCanvas.Children.Add(newDateTime);
					}

					//Set the element actual location
					Canvas.SetLeft(newDateTime, pPosX * GTGlobal.ImageManager.DpiXFactor);
					Canvas.SetTop(newDateTime, pPosY * GTGlobal.ImageManager.DpiYFactor);

					//Notify new semi-static texts
					if (interactionMode == PreviewElementPlacement.MainScreenPreview) {
						// Raised only for the main preview, so date-time items added to thumbnails
						// or editor previews are not reported.
						DateTimeCreated(this, new DateTimeCreatedEventArgs(pObjectDefinition));
					}
				}
			}
			catch (Exception ex) {
				// Any exception, including one thrown by a DateTimeCreated handler, is logged and
				// its code returned instead of thrown.
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// Builds a detached element with no events wired; if construction throws, newDateTime
		/// stays null and the logged failure code is returned. Being public, it lets a caller build
		/// an element without placing it on this canvas.
		/// </summary>
		public GigaTouchGlobal.RetCodes CreateDateTime(int pPosX, int pPosY, int pSizeX, int pSizeY, string pFormat, bool pEnabled, bool pVisible, HorizontalAlignment pHorizontalAlignment, VerticalAlignment pVerticalAlignment, int pFontId, string pFontPath, System.Drawing.Font pFont, System.Drawing.Color pFontColor, System.Drawing.Color pBackcolor, StateMachineObjectDefinition pObjectDefinition, out DateTimeElement newDateTime) {
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			newDateTime = null;

			try {
				// The font is resolved against the font names stored by Init, so Init must have
				// run for mmiFontNames to be set.
				FontElement newSelectedFont = new FontElement(pFontId, pFontPath, pFont, mmiFontNames, pFontColor);
				newDateTime = new DateTimeElement(pPosX, pPosY, pSizeX, pSizeY, pFormat, pEnabled, pHorizontalAlignment, pVerticalAlignment, newSelectedFont, pBackcolor, pObjectDefinition, interactionMode);
				// Invisible elements are Hidden rather than Collapsed; UpdateVisibility toggles
				// between the same two values.
				newDateTime.Visibility = pVisible ? Visibility.Visible : Visibility.Hidden;
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}


		/// <summary>
		/// AddLabelChar
		/// </summary>
		public GigaTouchGlobal.RetCodes AddLabelChar(int pPosX, int pPosY, int pSizeX, int pSizeY, string pText, bool pEnabled, bool pVisible, HorizontalAlignment pHorizontalAlignment, VerticalAlignment pVerticalAlignment, int pFontId, string pFontPath, System.Drawing.Font pFont, System.Drawing.Color pFontColor, System.Drawing.Color pBackcolor, StateMachineObjectDefinition pObjectDefinition) {
			// Same sequence as AddDateTime for a character label, without any creation
			// notification.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			LabelCharElement newLabelChar = null;

			try {
				//Add a new label to the screen
				retCode = CreateLabelChar(pPosX, pPosY, pSizeX, pSizeY, pText, pEnabled, pVisible, pHorizontalAlignment, pVerticalAlignment, pFontId, pFontPath, pFont, pFontColor, pBackcolor, pObjectDefinition, out newLabelChar);

				//Event handling attach
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					newLabelChar.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(Object_PreviewObjectValueChanged);
					newLabelChar.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectDoubleClicked);
					newLabelChar.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectRightClick);

					//Add the new element to the screen
					if (contentCanvas != null) {
						contentCanvas.Children.Add(newLabelChar);
					}

					//Set the element actual location
					Canvas.SetLeft(newLabelChar, pPosX * GTGlobal.ImageManager.DpiXFactor);
					Canvas.SetTop(newLabelChar, pPosY * GTGlobal.ImageManager.DpiYFactor);
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// Mirrors CreateDateTime, building a LabelCharElement with the shared font lookup.
		/// </summary>
		public GigaTouchGlobal.RetCodes CreateLabelChar(int pPosX, int pPosY, int pSizeX, int pSizeY, string pText, bool pEnabled, bool pVisible, HorizontalAlignment pHorizontalAlignment, VerticalAlignment pVerticalAlignment, int pFontId, string pFontPath, System.Drawing.Font pFont, System.Drawing.Color pFontColor, System.Drawing.Color pBackcolor, StateMachineObjectDefinition pObjectDefinition, out LabelCharElement newLabelChar) {
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			newLabelChar = null;

			try {
				FontElement newSelectedFont = new FontElement(pFontId, pFontPath, pFont, mmiFontNames, pFontColor);
				newLabelChar = new LabelCharElement(pPosX, pPosY, pSizeX, pSizeY, pText, pEnabled, pHorizontalAlignment, pVerticalAlignment, newSelectedFont, pBackcolor, pObjectDefinition, interactionMode);
				newLabelChar.Visibility = pVisible ? Visibility.Visible : Visibility.Hidden;
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// AddLabel
		/// </summary>
		public GigaTouchGlobal.RetCodes AddLabel(int pPosX, int pPosY, int pSizeX, int pSizeY, string pText, List<string> pBannerMessages, bool pEnabled, int pMessageId, bool pVisible, HorizontalAlignment pHorizontalAlignment, VerticalAlignment pVerticalAlignment, int pFontId, string pFontPath, System.Drawing.Font pFont, System.Drawing.Color pFontColor, System.Drawing.Color pBackcolor, bool pIsRssLabel, CategoryInfo pCategoryInfo, BatteryPromoInfo pBatteryPromoInfo, StateMachineObjectDefinition pObjectDefinition) {
			// Same sequence as AddDateTime; in addition, a label flagged as RSS raises
			// RssLabelCreated when this is the main preview.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			LabelElement newLabel = null;

			try {
				//Add a new label to the screen
				retCode = CreateLabel(pPosX, pPosY, pSizeX, pSizeY, pText, pBannerMessages, pEnabled, pMessageId, pVisible, pHorizontalAlignment, pVerticalAlignment, pFontId, pFontPath, pFont, pFontColor, pBackcolor, pIsRssLabel, pCategoryInfo, pBatteryPromoInfo, pObjectDefinition, out newLabel);

				//Event handling attach
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					newLabel.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(Object_PreviewObjectValueChanged);
					newLabel.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectDoubleClicked);
					newLabel.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectRightClick);

					//Add the new element to the screen
					if (contentCanvas != null) {
						contentCanvas.Children.Add(newLabel);

					}

					//Set the element actual location
					Canvas.SetLeft(newLabel, pPosX * GTGlobal.ImageManager.DpiXFactor);
					Canvas.SetTop(newLabel, pPosY * GTGlobal.ImageManager.DpiYFactor);

					//Notify new rss labels
					if (interactionMode == PreviewElementPlacement.MainScreenPreview) {
						if (pIsRssLabel) {
							// Non-RSS labels, and labels in any other mode, raise nothing.
							RssLabelCreated(this, new RssLabelCreatedEventArgs(pObjectDefinition));
						}
					}

				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// Mirrors CreateDateTime; banner messages, message id, category and battery promo data are
		/// passed to the label unchanged.
		/// </summary>
		public GigaTouchGlobal.RetCodes CreateLabel(int pPosX, int pPosY, int pSizeX, int pSizeY, string pText, List<string> pBannerMessages, bool pEnabled, int pMessageId, bool pVisible, HorizontalAlignment pHorizontalAlignment, VerticalAlignment pVerticalAlignment, int pFontId, string pFontPath, System.Drawing.Font pFont, System.Drawing.Color pFontColor, System.Drawing.Color pBackcolor, bool pIsRssLabel, CategoryInfo pCategoryInfo, BatteryPromoInfo pBatteryPromoInfo, StateMachineObjectDefinition pObjectDefinition, out LabelElement newLabel) {
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			newLabel = null;

			try {
				FontElement newSelectedFont = new FontElement(pFontId, pFontPath, pFont, mmiFontNames, pFontColor);
				newLabel = new LabelElement(pPosX, pPosY, pSizeX, pSizeY, pText, pBannerMessages, pEnabled, pMessageId, pHorizontalAlignment, pVerticalAlignment, newSelectedFont, pBackcolor, pObjectDefinition, interactionMode, pIsRssLabel, pCategoryInfo, pBatteryPromoInfo);
				newLabel.Visibility = pVisible ? Visibility.Visible : Visibility.Hidden;
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}


		/// <summary>
		/// AddPicture
		/// </summary>
		public GigaTouchGlobal.RetCodes AddPicture(int pPosX, int pPosY, int pSizeX, int pSizeY, string picturePath, string pictureName, Stretch pStretchMode, bool pEnabled, bool pVisible, System.Drawing.Color pBackcolor, GigaTouchGlobal.BrandType pBrand, int pSelectionBrandId, CategoryInfo pCategoryInfo, BatteryPromoInfo pBatteryPromoInfo, decimal pZoom, StateMachineObjectDefinition pObjectDefinition) {
			// Adds a picture box; unlike the text elements it also forwards drops, so files
			// dropped on it are reported as child drops.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			PictureElement newPicture = null;

			try {
				//Add a new picture to the screen
				retCode = CreatePicture(pPosX, pPosY, pSizeX, pSizeY, picturePath, pictureName, pStretchMode, pEnabled, pVisible, pBackcolor, pBrand, pSelectionBrandId, pCategoryInfo, pBatteryPromoInfo, pZoom, pObjectDefinition, out newPicture);

				//Event handling attach
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					newPicture.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(Object_PreviewObjectValueChanged);
					newPicture.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectDoubleClicked);
					newPicture.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectRightClick);
					// Drop forwarding sets preventBackgroundDropTrigger, so the background drop
					// that follows is not reported a second time.
					newPicture.PreviewObjectDrop += new EventHandler<PreviewObjectDroppedEventArgs>(Object_PreviewObjectDrop);

					//Add the new element to the screen
					if (contentCanvas != null) {
						contentCanvas.Children.Add(newPicture);

					}

					//Set the element actual location
					Canvas.SetLeft(newPicture, pPosX * GTGlobal.ImageManager.DpiXFactor);
					Canvas.SetTop(newPicture, pPosY * GTGlobal.ImageManager.DpiYFactor);
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// Builds a picture without a font; pZoom is handed to the element itself rather than taken
		/// from this control's zoom.
		/// </summary>
		public GigaTouchGlobal.RetCodes CreatePicture(int pPosX, int pPosY, int pSizeX, int pSizeY, string picturePath, string pictureName, Stretch pStretchMode, bool pEnabled, bool pVisible, System.Drawing.Color pBackcolor, GigaTouchGlobal.BrandType pBrand, int pSelectionBrandId, CategoryInfo pCategoryInfo, BatteryPromoInfo pBatteryPromoInfo, decimal pZoom, StateMachineObjectDefinition pObjectDefinition, out PictureElement newPicture) {
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			newPicture = null;

			try {
				newPicture = new PictureElement(pPosX, pPosY, picturePath, pictureName, pSizeX, pSizeY, pEnabled, pStretchMode, pBackcolor, pZoom, pObjectDefinition, interactionMode, pBrand, pSelectionBrandId, pCategoryInfo, pBatteryPromoInfo);
				newPicture.Visibility = pVisible ? Visibility.Visible : Visibility.Hidden;
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}


		/// <summary>
		///  AddQRCodeBox
		/// </summary>
		public GigaTouchGlobal.RetCodes AddQRCodeBox(int pPosX, int pPosY, int pSizeX, int pSizeY, int pQRCodeURLTemplateId, Stretch pStretchMode, bool pEnabled, bool pVisible, System.Drawing.Color pBackcolor, int pFrameSize, decimal pZoom, StateMachineObjectDefinition pObjectDefinition) {
			// Same sequence as AddPicture for a QR code box, including drop forwarding.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			QRCodeBoxElement newQRCodeBox = null;

			try {
				//Add a new QR Code box to the screen
				retCode = CreateQRCodeBox(pPosX, pPosY, pSizeX, pSizeY, pQRCodeURLTemplateId, pStretchMode, pEnabled, pVisible, pBackcolor, pFrameSize, pZoom, pObjectDefinition, out newQRCodeBox);

				//Event handling attach
				if (retCode == GigaTouchGlobal.RetCodes.Ok) {
					newQRCodeBox.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(Object_PreviewObjectValueChanged);
					newQRCodeBox.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectDoubleClicked);
					newQRCodeBox.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectRightClick);
					newQRCodeBox.PreviewObjectDrop += new EventHandler<PreviewObjectDroppedEventArgs>(Object_PreviewObjectDrop);

					//Add the new element to the screen
					if (contentCanvas != null) {
						contentCanvas.Children.Add(newQRCodeBox);

					}

					//Set the element actual location
					Canvas.SetLeft(newQRCodeBox, pPosX * GTGlobal.ImageManager.DpiXFactor);
					Canvas.SetTop(newQRCodeBox, pPosY * GTGlobal.ImageManager.DpiYFactor);
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// Unlike the other Create methods, no interaction mode is passed to the QR code box
		/// constructor.
		/// </summary>
		public GigaTouchGlobal.RetCodes CreateQRCodeBox(int pPosX, int pPosY, int pSizeX, int pSizeY, int pQRCodeURLTemplateId, Stretch pStretchMode, bool pEnabled, bool pVisible, System.Drawing.Color pBackcolor, int pFrameSize, decimal pZoom, StateMachineObjectDefinition pObjectDefinition, out QRCodeBoxElement newQRCodeBox) {
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			newQRCodeBox = null;

			try {
				newQRCodeBox = new QRCodeBoxElement(pPosX, pPosY, pQRCodeURLTemplateId, pSizeX, pSizeY, pEnabled, pStretchMode, pBackcolor, pZoom, pObjectDefinition, pFrameSize);
				newQRCodeBox.Visibility = pVisible ? Visibility.Visible : Visibility.Hidden;
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}
		/// <summary>
		/// AddAnimation
		/// </summary>
		public GigaTouchGlobal.RetCodes AddAnimation(int pPosX, int pPosY, int pSizeX, int pSizeY, string animationPath, string animationName, string pPlayStatus, string pPlayMode, bool pEnabled, bool pVisible, System.Drawing.Color pBackcolor, double pVolume, decimal pZoom, StateMachineObjectDefinition pObjectDefinition) {
			// Creates, wires, loads and places an animation in one step; there is no separate
			// Create method, so the element only exists on this canvas.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				//Create a new preview Animation
				AnimationElement animationElement = new AnimationElement(pVolume, animationPath, animationName, pSizeX, pSizeY, pEnabled, pPlayStatus, pPlayMode, pBackcolor, pZoom, pObjectDefinition, interactionMode, false);

				//Event handling
				animationElement.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(Object_PreviewObjectValueChanged);
				animationElement.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectDoubleClicked);
				animationElement.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectRightClick);
				animationElement.AnimationOpened += new EventHandler<AnimationOpenedEventArgs>(animationElement_MediaOpened);
				animationElement.AnimationUpdate += new EventHandler<AnimationUpdateEventArgs>(animationElement_MediaUpdate);
				// The animation's end is re-raised as this control's AnimationEnded, with the
				// animation element kept as sender.
				animationElement.AnimationEnded += new EventHandler<EventArgs>(animationElement_MediaEnded);
				animationElement.PreviewObjectDrop += new EventHandler<PreviewObjectDroppedEventArgs>(Object_PreviewObjectDrop);

				//Visibilità di default dell'elemento
				animationElement.Visibility = pVisible ? Visibility.Visible : Visibility.Hidden;

				//Load animation
				animationElement.LoadAnimation(animationPath + "\\" + animationName, pVolume);

				//Add to the current screen
				if (contentCanvas != null) {
					// The media was loaded from folder and name joined with a backslash before
					// this point; a load exception skips the add and is returned as a failure
					// code.
					contentCanvas.Children.Add(animationElement);
				}

				//Set the element actual location
				Canvas.SetLeft(animationElement, pPosX * GTGlobal.ImageManager.DpiXFactor);
				Canvas.SetTop(animationElement, pPosY * GTGlobal.ImageManager.DpiYFactor);
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}


		/// <summary>
		/// AddButton
		/// </summary>
		public GigaTouchGlobal.RetCodes AddButton(string pPressedPicturePath, string pPressedPictureName, string pUnpressedPicturePath, string pUnpressedPictureName, int pTextId, string pText, int pCapsTextId, string pCapsText, int pFontId, string pFontPath, System.Drawing.Font pFont, System.Drawing.Color pFontColor, int pTextPosX, int pTextPosY, int pTextSizeX, int pTextSizeY, int pPosX, int pPosY, int pSizeX, int pSizeY, bool pEnabled, bool pVisible, Stretch pStretchMode, System.Drawing.Color pBackcolor, GigaTouchGlobal.BrandType pBrand, int pSelectionBrandId, CategoryInfo pCategoryInfo, BatteryPromoInfo pBatteryPromoInfo, decimal pZoom, StateMachineObjectDefinition pObjectDefinition, List<PictureElement> picBoxes, List<LabelElement> labels, int pLanguageId) {
			// Builds a composite button from normal and pressed pictures, texts and a font. The
			// given picture boxes and labels are handed to the button, and later edits and unloads
			// reach nested elements through the button's contentCanvas.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				FontElement newSelectedFont = new FontElement(pFontId, pFontPath, pFont, mmiFontNames, pFontColor);
				// A text area size of 0 falls back to the button size: pTextSizeX 0 with pSizeX
				// 200 gives a 200-wide text area.
				ButtonElement newButton = new ButtonElement(pPressedPicturePath, pPressedPictureName, pUnpressedPicturePath, pUnpressedPictureName, pTextId, pText, pCapsTextId, pCapsText, newSelectedFont, pTextPosX, pTextPosY, pTextSizeX == 0 ? pSizeX : pTextSizeX, pTextSizeY == 0 ? pSizeY : pTextSizeY, pSizeX, pSizeY, pEnabled, pVisible, pStretchMode, pBackcolor, pObjectDefinition, pZoom, interactionMode, picBoxes, labels, pLanguageId, pBrand, pSelectionBrandId, pCategoryInfo, pBatteryPromoInfo);

				//Event handling attach
				newButton.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(Object_PreviewObjectValueChanged);
				newButton.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectDoubleClicked);
				newButton.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectRightClick);
				// Buttons forward drops like pictures, so a drop on a button is reported as a
				// child drop.
				newButton.PreviewObjectDrop += new EventHandler<PreviewObjectDroppedEventArgs>(Object_PreviewObjectDrop);

				//Add the new element to the screen
				if (contentCanvas != null) {
					contentCanvas.Children.Add(newButton);

				}

				//Set the element actual location
				Canvas.SetLeft(newButton, pPosX * GTGlobal.ImageManager.DpiXFactor);
				Canvas.SetTop(newButton, pPosY * GTGlobal.ImageManager.DpiYFactor);

				//Notify new rss labels
				if (interactionMode == PreviewElementPlacement.MainScreenPreview) {
					// Each RSS label among the supplied labels is reported, so nested RSS labels
					// are announced like top-level ones; a null list is skipped.
					if (labels != null) {
						foreach (LabelElement label in labels) {
							if (label.IsRssLabel) {
								RssLabelCreated(this, new RssLabelCreatedEventArgs(label.ObjectDefinition));
							}
						}
					}
				}

			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}


		/// <summary>
		/// AddSelectionButton
		/// </summary>
		public GigaTouchGlobal.RetCodes AddSelectionButton(string pSelectionPicturePath, int pTriadId, string pExtension, GigaTouchGlobal.SelectionState pDefaultState, int pTextId, string pText, int pCapsTextId, string pCapsText, int pFontId, string pFontPath, System.Drawing.Font pFont, System.Drawing.Color pFontColor, int pTextPosX, int pTextPosY, int pTextSizeX, int pTextSizeY, int pPosX, int pPosY, int pSizeX, int pSizeY, bool pEnabled, bool pVisible, System.Drawing.Color pBackcolor, StateMachineObjectDefinition pObjectDefinition, List<PictureElement> picBoxes, List<LabelElement> labels) {
			// Picture-based selection button: wired like a button, with the triad id and default
			// state given to the element; the same zero-size fallback applies to its text area.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				FontElement newSelectedFont = new FontElement(pFontId, pFontPath, pFont, mmiFontNames, pFontColor);
				SelectionButtonElement newSelectionButton = new SelectionButtonElement(pSelectionPicturePath, pTriadId, pExtension, pDefaultState, pTextId, pText, pCapsTextId, pCapsText, newSelectedFont, pTextPosX, pTextPosY, pTextSizeX == 0 ? pSizeX : pTextSizeX, pTextSizeY == 0 ? pSizeY : pTextSizeY, pSizeX, pSizeY, pEnabled, pBackcolor, pObjectDefinition, interactionMode, picBoxes, labels);

				//Event handling
				newSelectionButton.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(Object_PreviewObjectValueChanged);
				newSelectionButton.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectDoubleClicked);
				newSelectionButton.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectRightClick);
				newSelectionButton.PreviewObjectDrop += new EventHandler<PreviewObjectDroppedEventArgs>(Object_PreviewObjectDrop);

				//Visibilità di default dell'elemento
				newSelectionButton.Visibility = pVisible ? Visibility.Visible : Visibility.Hidden;

				//Add the new element to the screen
				if (contentCanvas != null) {
					contentCanvas.Children.Add(newSelectionButton);
				}

				//Set the element actual location
				Canvas.SetLeft(newSelectionButton, pPosX * GTGlobal.ImageManager.DpiXFactor);
				Canvas.SetTop(newSelectionButton, pPosY * GTGlobal.ImageManager.DpiYFactor);
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}


		/// <summary>
		/// AddSelectionButton
		/// </summary>
		public GigaTouchGlobal.RetCodes AddSelectionButton(string pEnabledPicturePath, string pMaskFullName, int pTriadId, int pMaskId, string pExtension, GigaTouchGlobal.SelectionState pDefaultState, int pTextId, string pText, int pCapsTextId, string pCapsText, int pFontId, string pFontPath, System.Drawing.Font pFont, System.Drawing.Color pFontColor, int pTextPosX, int pTextPosY, int pTextSizeX, int pTextSizeY, int pPosX, int pPosY, int pSizeX, int pSizeY, bool pEnabled, bool pVisible, System.Drawing.Color pBackcolor, StateMachineObjectDefinition pObjectDefinition, List<PictureElement> picBoxes, List<LabelElement> labels) {
			// Overload for a masked selection button: identical steps, with an enabled picture
			// plus a mask file and mask id instead of a single selection picture.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				FontElement newSelectedFont = new FontElement(pFontId, pFontPath, pFont, mmiFontNames, pFontColor);
				SelectionButtonElement newSelectionButton = new SelectionButtonElement(pEnabledPicturePath, pMaskFullName, pTriadId, pMaskId, pExtension, pDefaultState, pTextId, pText, pCapsTextId, pCapsText, newSelectedFont, pTextPosX, pTextPosY, pTextSizeX == 0 ? pSizeX : pTextSizeX, pTextSizeY == 0 ? pSizeY : pTextSizeY, pSizeX, pSizeY, pEnabled, pBackcolor, pObjectDefinition, interactionMode, picBoxes, labels);

				//Event handling
				newSelectionButton.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(Object_PreviewObjectValueChanged);
				newSelectionButton.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectDoubleClicked);
				newSelectionButton.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectRightClick);
				newSelectionButton.PreviewObjectDrop += new EventHandler<PreviewObjectDroppedEventArgs>(Object_PreviewObjectDrop);

				//Visibilità di default dell'elemento
				newSelectionButton.Visibility = pVisible ? Visibility.Visible : Visibility.Hidden;

				//Add the new element to the screen
				if (contentCanvas != null) {
					contentCanvas.Children.Add(newSelectionButton);
				}

				//Set the element actual location
				Canvas.SetLeft(newSelectionButton, pPosX * GTGlobal.ImageManager.DpiXFactor);
				Canvas.SetTop(newSelectionButton, pPosY * GTGlobal.ImageManager.DpiYFactor);
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}


		/// <summary>
		/// AddProgressbar
		/// </summary>
		public GigaTouchGlobal.RetCodes AddProgressbar(int pPosX, int pPosY, int pSizeX, int pSizeY, string backpicturePath, string forePicturePath, string backpictureName, string forePictureName, string style, string type, bool pEnabled, bool pVisible, int pProgressMinValue, int pProgressMaxValue, int pProgressValue, System.Drawing.Color pBackcolor, System.Drawing.Color pForecolor, decimal pZoom, StateMachineObjectDefinition pObjectDefinition) {
			// Progress bar: built with its own zoom and value range, wired like a picture
			// including drops, then placed.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				//Crea la nuova progress bar
				ProgressbarElement progress = new ProgressbarElement(backpicturePath, forePicturePath, backpictureName, forePictureName, pSizeX, pSizeY, pEnabled, pProgressMinValue, pProgressMaxValue, pProgressValue, style, type, pBackcolor, pForecolor, pZoom, pObjectDefinition, interactionMode);

				//Event handling
				progress.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(Object_PreviewObjectValueChanged);
				progress.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectDoubleClicked);
				progress.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectRightClick);
				progress.PreviewObjectDrop += new EventHandler<PreviewObjectDroppedEventArgs>(Object_PreviewObjectDrop);

				//Visibilità di default dell'elemento
				progress.Visibility = pVisible ? Visibility.Visible : Visibility.Hidden;

				//Add the new element to the screen
				if (contentCanvas != null) {
					contentCanvas.Children.Add(progress);
				}

				//Set the element actual location
				Canvas.SetLeft(progress, pPosX * GTGlobal.ImageManager.DpiXFactor);
				Canvas.SetTop(progress, pPosY * GTGlobal.ImageManager.DpiYFactor);
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}


		/// <summary>
		/// AddSlider
		/// </summary>
		public GigaTouchGlobal.RetCodes AddSlider(int pPosX, int pPosY, int pSizeX, int pSizeY, string backpicturePath, string forePicturePath, string cursorPicturePath, string backpictureName, string forePictureName, string cursorPictureName, decimal imageOffset, decimal cursorOffset, string type, bool pEnabled, bool pVisible, int pSliderMinValue, int pSliderMaxValue, int pSliderValue, int pDescriptionTextId, string description, int pMinTagTextId, string minTag, int pMaxTagTextId, string maxTag, int pFontId, string pFontPath, System.Drawing.Font pFont, System.Drawing.Color pFontColor, string unbalancedPicturePath, string unbalancedPictureName, int unbalancedPos, List<int> unbalancedStepPositionX, decimal pZoom, StateMachineObjectDefinition pObjectDefinition) {
			// Slider: the font serves its description and min and max tags; the unbalanced
			// picture, position and step positions are passed through to the element.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			//Crea il nuovo slider
			try {
				FontElement newSelectedFont = new FontElement(pFontId, pFontPath, pFont, mmiFontNames, pFontColor);
				SliderElement slider = new SliderElement(backpicturePath, forePicturePath, cursorPicturePath, backpictureName, forePictureName, cursorPictureName, imageOffset, cursorOffset, pSizeX, pSizeY, pEnabled, pSliderMinValue, pSliderMaxValue, pSliderValue, type, pDescriptionTextId, description, pMinTagTextId, minTag, pMaxTagTextId, maxTag, newSelectedFont, pFontColor, unbalancedPicturePath, unbalancedPictureName, unbalancedPos, unbalancedStepPositionX, pZoom, pObjectDefinition, interactionMode);

				//Event handling
				slider.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(Object_PreviewObjectValueChanged);
				slider.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectDoubleClicked);
				slider.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectRightClick);
				slider.PreviewObjectDrop += new EventHandler<PreviewObjectDroppedEventArgs>(Object_PreviewObjectDrop);

				//Visibilità di default dell'elemento
				slider.Visibility = pVisible ? Visibility.Visible : Visibility.Hidden;

				//Add the new element to the screen
				if (contentCanvas != null) {
					contentCanvas.Children.Add(slider);
				}

				//Set the element actual location
				Canvas.SetLeft(slider, pPosX * GTGlobal.ImageManager.DpiXFactor);
				Canvas.SetTop(slider, pPosY * GTGlobal.ImageManager.DpiYFactor);
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}


		/// <summary>
		/// AddInputbox
		/// </summary>
		public GigaTouchGlobal.RetCodes AddInputbox(int pPosX, int pPosY, int pSizeX, int pSizeY, string type, bool pEnabled, bool pVisible, Int64 minValue, Int64 maxValue, object value, string stringValue, int maxLength, Int64 decimalDigits, string trueText, string falseText, int pFontId, string pFontPath, System.Drawing.Font pFont, System.Drawing.Color pFontColor, System.Drawing.Color pBackColor, bool isSelected, bool passwordChar, bool setNullAtStart, decimal pZoom, StateMachineObjectDefinition pObjectDefinition) {
			// Input box: the type arrives as a name and is converted by the conversion manager
			// before construction.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				//Add a new input box to the screen
				FontElement newSelectedFont = new FontElement(pFontId, pFontPath, pFont, mmiFontNames, pFontColor);
				// Only value changes are forwarded from the input box; no double-click,
				// right-click or drop wiring is made, so those never reach this control's events
				// from it.
				InputboxElement newInputbox = new InputboxElement(pSizeX, pSizeY, GTGlobal.ConversionManager.InputboxTypeNameToInputboxType(type), pEnabled, minValue, maxValue, value, stringValue, maxLength, decimalDigits, trueText, falseText, newSelectedFont, pBackColor, isSelected, passwordChar, setNullAtStart, pZoom, pObjectDefinition, interactionMode);

				//Event handling of "inputbox --> preview"
				newInputbox.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(Object_PreviewObjectValueChanged);

				//Visibilità di default dell'elemento
				newInputbox.Visibility = pVisible ? Visibility.Visible : Visibility.Hidden;

				//Add the new element to the screen
				if (contentCanvas != null) {
					contentCanvas.Children.Add(newInputbox);
				}

				//Set the element actual location
				Canvas.SetLeft(newInputbox, pPosX * GTGlobal.ImageManager.DpiXFactor);
				Canvas.SetTop(newInputbox, pPosY * GTGlobal.ImageManager.DpiYFactor);
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		#region Screen Handling Functions
		#region Screen Area Functions

		/// <summary>
		/// Only the main preview tracks hover; it marks the screen as hovered and reports an
		/// ObjectMouseOver change with true as new value.
		/// </summary>
		private void baseControl_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
			try {
				if (interactionMode == PreviewElementPlacement.MainScreenPreview) {
					IsMouseOverObject = true;

					PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(true, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Clears hover in the main preview, then raises ScreenMouseExit in every mode when a
		/// subscriber exists.
		/// </summary>
		private void baseControl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
			try {
				if (interactionMode == PreviewElementPlacement.MainScreenPreview) {
					IsMouseOverObject = false;

					PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(false, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
				}

				//Screen exit event generation
				if (ScreenMouseExit != null) {
					ScreenMouseExit(this, new EventArgs());
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Converts this control's origin to screen coordinates, lets MouseUtilities correct the
		/// point, then divides by zoom and truncates to whole units: (301, 150) at zoom 2 gives
		/// (150, 75).
		/// </summary>
		private void baseControl_MouseMove(object sender, System.Windows.Input.MouseEventArgs e) {
			try {
				Point mousePosition = MouseUtilities.CorrectGetPosition((this).PointToScreen(new Point(0, 0)));
				mousePosition = new Point((int)((decimal)mousePosition.X / zoom), (int)((decimal)mousePosition.Y / zoom));

				//Screen mouse move event generation
				if (ScreenMouseMove != null) {
					ScreenMouseMove(this, new MousePositionEventArgs(mousePosition));
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}
		#endregion
		#region Screen Object Functions

		/// <summary>
		/// Routes a child's change by mode: in the screen list it becomes a whole-screen selection,
		/// in the main preview it is re-raised with this screen's id, and the editor modes ignore
		/// it.
		/// </summary>
		private void Object_PreviewObjectValueChanged(object sender, PreviewObjectValueChangedEventArgs e) {
			try {
				//Onetime edit management
				switch (interactionMode) {
					case PreviewElementPlacement.ScreenListPreviews:
						// Applies an ObjectSelected change with false as new value for the child
						// to this canvas, then reports the whole screen as selected.
						PreviewObjectValueEdited(new PreviewObjectValueChangedEventArgs(false, true, "ObjectSelected", e.EditedObject, true));
						ScreenSelectedOrUpdated(this, new ScreenSelectedOrUpdatedEventArgs(thisObjectDefinition.ScreenId, null, true));
						break;
					case PreviewElementPlacement.MainScreenPreview:
						//prevent mouse-left-button-up is to prevent onMouseLeftButtonUp event chages during preview objects clicks when toggling the selection button
						if (e.GenericEditedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Selection) {
							// For selection changes the next background click is suppressed unless
							// the child is a button or selection button; for those two the flag is
							// cleared instead.
							preventBackgroundClickTrigger = (e.EditedObject.Type != GigaTouchGlobal.PreviewableScreenObject.Button) && (e.EditedObject.Type != GigaTouchGlobal.PreviewableScreenObject.SelectionButton);
						}
						// The child's definition carries only the item; a new definition pairs it
						// with this screen's id. The child stays as sender.
						PreviewObjectValueChanged(sender, new PreviewObjectValueChangedEventArgs(e.NewValue, e.OldValue, e.SpecificEditedProperty, new StateMachineObjectDefinition(thisObjectDefinition.ScreenId, e.EditedObject)));
						break;
					case PreviewElementPlacement.ObjectEditor:
						break;
					case PreviewElementPlacement.PlaylistEditor:
						break;
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Double-click on a child: screen-list handling as for value changes; in the main preview
		/// it arms the background suppression and re-raises PreviewObjectDoubleClicked with the
		/// child as sender.
		/// </summary>
		private void Object_PreviewObjectDoubleClicked(object sender, PreviewObjectClickedEventArgs e) {
			try {
				//Onetime edit management
				switch (interactionMode) {
					case PreviewElementPlacement.ScreenListPreviews:
						PreviewObjectValueEdited(new PreviewObjectValueChangedEventArgs(false, true, "ObjectSelected", e.EditedObject, true));
						ScreenSelectedOrUpdated(this, new ScreenSelectedOrUpdatedEventArgs(thisObjectDefinition.ScreenId, null, true));
						break;
					case PreviewElementPlacement.MainScreenPreview:
						preventBackgroundClickTrigger = true;
						PreviewObjectDoubleClicked(sender, new PreviewObjectClickedEventArgs(new StateMachineObjectDefinition(thisObjectDefinition.ScreenId, e.EditedObject)));
						break;
					case PreviewElementPlacement.ObjectEditor:
						break;
					case PreviewElementPlacement.PlaylistEditor:
						break;
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Right-click on a child: as the double-click handler, except the re-raised
		/// PreviewObjectRightClick uses this control as sender.
		/// </summary>
		private void Object_PreviewObjectRightClick(object sender, PreviewObjectClickedEventArgs e) {
			try {
				//Onetime edit management
				switch (interactionMode) {
					case PreviewElementPlacement.ScreenListPreviews:
						PreviewObjectValueEdited(new PreviewObjectValueChangedEventArgs(false, true, "ObjectSelected", e.EditedObject, true));
						ScreenSelectedOrUpdated(this, new ScreenSelectedOrUpdatedEventArgs(thisObjectDefinition.ScreenId, null, true));
						break;
					case PreviewElementPlacement.MainScreenPreview:
						preventBackgroundClickTrigger = true;
						PreviewObjectRightClick(this, new PreviewObjectClickedEventArgs(new StateMachineObjectDefinition(thisObjectDefinition.ScreenId, e.EditedObject)));
						break;
					case PreviewElementPlacement.ObjectEditor:
						break;
					case PreviewElementPlacement.PlaylistEditor:
						break;
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Convenience overload that applies the change to this control's own canvas.
		/// </summary>
		public GigaTouchGlobal.RetCodes PreviewObjectValueEdited(PreviewObjectValueChangedEventArgs e) {
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				return PreviewObjectValueEdited(e, contentCanvas);
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// Applies an externally reported change to matching elements of the given canvas. A
		/// definition without a usable container (Unknown, SelectionKeyboard or container id -1) is
		/// handled at this level; otherwise the container button is found by id and the call
		/// repeats on its inner canvas.
		/// </summary>
		public GigaTouchGlobal.RetCodes PreviewObjectValueEdited(PreviewObjectValueChangedEventArgs e, Canvas pContentCanvas) {
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				//Filter for a PREVIEWABLE OBJECT
				if ((e.EditedObject.ContainerType == GigaTouchGlobal.PreviewableScreenObject.Unknown)
					|| (e.EditedObject.ContainerType == GigaTouchGlobal.PreviewableScreenObject.SelectionKeyboard)
					|| (e.EditedObject.ContainerId == -1)) {

					// NewValue and OldValue are cast to the type each property expects: bool,
					// string, int, DateTime, decimal or FontElement. A mismatched value throws, is
					// logged and its code returned; properties not listed do nothing.
					switch (e.GenericEditedProperty) {
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.MouseOver:
							retCode = UpdateMouseOver((bool)e.NewValue, e.EditedObject.Item, pContentCanvas);
							break;
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.Selection:
							retCode = UpdateSelected((bool)e.NewValue, e.EditedObject.Item, pContentCanvas);
							break;
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.Picture:
							// With ApplyOnlyToObj the edited object narrows the update; otherwise
							// null makes UpdatePicture match every element by file name.
							retCode = UpdatePicture((string)e.NewValue, e.SpecificEditedProperty, e.ApplyOnlyToObj ? e.EditedObject : null, pContentCanvas);
							break;
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionTriadId:
							// Selection triad id and selection button changes both expect ints in
							// NewValue and OldValue.
							retCode = UpdateSelectionTriadId((int)e.NewValue, (int)e.OldValue, pContentCanvas);
							break;
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionButton:
							retCode = SwapSelectionButtons((int)e.NewValue, (int)e.OldValue, pContentCanvas);
							break;
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionPicture:
							retCode = UpdateSelectionPicture((string)e.NewValue, (string)e.OldValue, pContentCanvas);
							break;
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionMask:
							retCode = UpdateSelectionMask((string)e.NewValue, (string)e.OldValue, pContentCanvas);
							break;
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionDescription:
							retCode = UpdateSelectionDescription((string)e.NewValue, (string)e.OldValue, pContentCanvas);
							break;
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.Animation:
							retCode = UpdateAnimation(e.NewValue, e.SpecificEditedProperty, e.ApplyOnlyToObj ? e.EditedObject : null, pContentCanvas);
							break;
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.Text:
							// Text edits match by PropertyId, or by the old text for some
							// attributes, not by the edited object.
							retCode = UpdateText((string)e.NewValue, (string)e.OldValue, e.PropertyId, e.SpecificEditedProperty, pContentCanvas);
							break;
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.RssText:
							retCode = UpdateRssText((string)e.NewValue, e.SpecificEditedProperty, pContentCanvas);
							break;
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.DateTime:
							retCode = UpdateDateTime((DateTime)e.NewValue, e.SpecificEditedProperty, pContentCanvas);
							break;
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.Visible:
							retCode = UpdateVisibility((bool)e.NewValue, e.EditedObject.Item, pContentCanvas);
							break;
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.Zoom:
							retCode = UpdateZoom((decimal)e.NewValue, e.EditedObject.Item, pContentCanvas);
							break;
						case GigaTouchGlobal.GenericStateMachineObjectAttributes.Font:
							retCode = UpdateFont((FontElement)e.NewValue, (FontElement)e.OldValue, pContentCanvas);
							break;
					}
				}
				else { //Filter for a NON PREVIEWABLE OBJECT
					// Only buttons and selection buttons act as containers; any other container
					// type falls through without effect. The search stops at the first container
					// with the matching id.
					switch (e.EditedObject.ContainerType) {
						case GigaTouchGlobal.PreviewableScreenObject.Button:
							foreach (UIElement item in pContentCanvas.Children) {
								if (item.GetType().Name == "ButtonElement" && ((ButtonElement)item).ObjectDefinition.Id == e.EditedObject.ContainerId) {
									// The rebuilt definition has no container, so the nested call
									// takes the direct branch above on the button's canvas.
									retCode = PreviewObjectValueEdited(new PreviewObjectValueChangedEventArgs(e.NewValue, e.OldValue, e.SpecificEditedProperty, new StateMachineObjectDefinition(e.EditedObject.ScreenId, e.EditedObject.Item)), ((ButtonElement)item).contentCanvas);
									break;
								}
							}
							break;
						case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
							foreach (UIElement item in pContentCanvas.Children) {
								if (item.GetType().Name == "SelectionButtonElement" && ((SelectionButtonElement)item).ObjectDefinition.Id == e.EditedObject.ContainerId) {
									retCode = PreviewObjectValueEdited(new PreviewObjectValueChangedEventArgs(e.NewValue, e.OldValue, e.SpecificEditedProperty, new StateMachineObjectDefinition(e.EditedObject.ScreenId, e.EditedObject.Item)), ((SelectionButtonElement)item).contentCanvas);
									break;
								}
							}
							break;
					}
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}


		/// <summary>
		/// UpdateSelected
		/// </summary>
		private GigaTouchGlobal.RetCodes UpdateSelected(bool status, StateMachineItemDefinition obj, Canvas pContentCanvas) {
			// Sets the selection flag of every child of the given type with the given id; when the
			// type is ScreenBackground the screen itself is the target.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				//Filter out other selected objects
				if (status) {
					// Selecting anything first clears the screen-level highlight, which also arms
					// the background click suppression; other children's selections are not
					// cleared here.
					IsObjectSelected = false;
				}

				//Search to which it corresponds
				switch (obj.Type) {
					case GigaTouchGlobal.PreviewableScreenObject.ScreenBackground:
						IsObjectSelected = status;
						break;
					case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
						// Children are matched by exact runtime type name, so a type deriving from
						// these would not match, and only the given canvas is searched, not nested
						// ones.
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "AnimationElement" && ((AnimationElement)item).ObjectDefinition.Id == obj.Id) {
								((AnimationElement)item).IsObjectSelected = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.Button:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "ButtonElement" && ((ButtonElement)item).ObjectDefinition.Id == obj.Id) {
								((ButtonElement)item).IsObjectSelected = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "SelectionButtonElement" && ((SelectionButtonElement)item).ObjectDefinition.Id == obj.Id) {
								((SelectionButtonElement)item).IsObjectSelected = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.InputBox:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "InputboxElement" && ((InputboxElement)item).ObjectDefinition.Id == obj.Id) {
								((InputboxElement)item).IsObjectSelected = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.Label:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "LabelElement" && ((LabelElement)item).ObjectDefinition.Id == obj.Id) {
								((LabelElement)item).IsObjectSelected = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.LabelChar:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "LabelCharElement" && ((LabelCharElement)item).ObjectDefinition.Id == obj.Id) {
								((LabelCharElement)item).IsObjectSelected = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.DateTime:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "DateTimeElement" && ((DateTimeElement)item).ObjectDefinition.Id == obj.Id) {
								((DateTimeElement)item).IsObjectSelected = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "PictureElement" && ((PictureElement)item).ObjectDefinition.Id == obj.Id) {
								((PictureElement)item).IsObjectSelected = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.QRCodeBox:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "QRCodeBoxElement" && ((QRCodeBoxElement)item).ObjectDefinition.Id == obj.Id) {
								((QRCodeBoxElement)item).IsObjectSelected = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "ProgressbarElement" && ((ProgressbarElement)item).ObjectDefinition.Id == obj.Id) {
								((ProgressbarElement)item).IsObjectSelected = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.Slider:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "SliderElement" && ((SliderElement)item).ObjectDefinition.Id == obj.Id) {
								((SliderElement)item).IsObjectSelected = status;
							}
						}
						break;
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}


		/// <summary>
		/// UpdateMouseOver
		/// </summary>
		private GigaTouchGlobal.RetCodes UpdateMouseOver(bool status, StateMachineItemDefinition obj, Canvas pContentCanvas) {
			// Same lookup as UpdateSelected for the hover flag, without clearing anything first.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				//Search to which it corresponds
				switch (obj.Type) {
					case GigaTouchGlobal.PreviewableScreenObject.ScreenBackground:
						IsMouseOverObject = status;
						break;
					case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "AnimationElement" && ((AnimationElement)item).ObjectDefinition.Id == obj.Id) {
								((AnimationElement)item).IsMouseOverObject = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.Button:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "ButtonElement" && ((ButtonElement)item).ObjectDefinition.Id == obj.Id) {
								((ButtonElement)item).IsMouseOverObject = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "SelectionButtonElement" && ((SelectionButtonElement)item).ObjectDefinition.Id == obj.Id) {
								((SelectionButtonElement)item).IsMouseOverObject = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.InputBox:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "InputboxElement" && ((InputboxElement)item).ObjectDefinition.Id == obj.Id) {
								((InputboxElement)item).IsMouseOverObject = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.Label:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "LabelElement" && ((LabelElement)item).ObjectDefinition.Id == obj.Id) {
								((LabelElement)item).IsMouseOverObject = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.LabelChar:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "LabelCharElement" && ((LabelCharElement)item).ObjectDefinition.Id == obj.Id) {
								((LabelCharElement)item).IsMouseOverObject = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.DateTime:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "DateTimeElement" && ((DateTimeElement)item).ObjectDefinition.Id == obj.Id) {
								((DateTimeElement)item).IsMouseOverObject = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "PictureElement" && ((PictureElement)item).ObjectDefinition.Id == obj.Id) {
								((PictureElement)item).IsMouseOverObject = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.QRCodeBox:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "QRCodeBoxElement" && ((QRCodeBoxElement)item).ObjectDefinition.Id == obj.Id) {
								((QRCodeBoxElement)item).IsMouseOverObject = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "ProgressbarElement" && ((ProgressbarElement)item).ObjectDefinition.Id == obj.Id) {
								((ProgressbarElement)item).IsMouseOverObject = status;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.Slider:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "SliderElement" && ((SliderElement)item).ObjectDefinition.Id == obj.Id) {
								((SliderElement)item).IsMouseOverObject = status;
							}
						}
						break;
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// UpdatePicture
		/// </summary>
		private GigaTouchGlobal.RetCodes UpdatePicture(string newPictureFullName, string specificAttributeName, StateMachineObjectDefinition pItem, Canvas pContentCanvas) {
			// Propagates a new picture path to the background and to elements whose stored image
			// has the same file name, so only the name, not the folder, decides the match. pItem
			// narrows the update: null means all elements, and an id of -1 means all elements of
			// pItem's type.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			//Used to see if the new file name is the same of any object associated image in order to fix it coherently
			string newPictureName = "";

			try {
				// For example, a new path ending in logo.png replaces the background only when its
				// current name is also logo.png.
				newPictureName = Path.GetFileName(newPictureFullName);
				//Is it the background image?
				if (backImageName == newPictureName) {
					BackgroundImage = newPictureFullName;
				}

				// A null or empty canvas skips the element scan; the background check above has
				// already run.
				if (pContentCanvas != null && pContentCanvas.Children.Count > 0) {
					foreach (UIElement item in pContentCanvas.Children) {
						switch (item.GetType().Name) {
							// Pictures inside animation elements are not changed by this method.
							case "AnimationElement":
								//Not possible to change pictures associated to it
								break;
							case "ButtonElement":
								// The attribute name picks the normal or pressed image; the method
								// then recurses into the button's inner canvas, whose result
								// overwrites retCode.
								if (pItem == null || ((pItem.Type == GigaTouchGlobal.PreviewableScreenObject.Button) && ((pItem.Id == ((ButtonElement)item).ObjectDefinition.Id) || (pItem.Id == -1)))) {
									//Is it one of the pictures associated to the object?
									switch (specificAttributeName) {
										case "PictureId":
											if (((ButtonElement)item).NormalImageName == newPictureName) {
												((ButtonElement)item).NormalImageFullName = newPictureFullName;
											}
											break;
										case "PressedPictureId":
											if (((ButtonElement)item).PressedImageName == newPictureName) {
												((ButtonElement)item).PressedImageFullName = newPictureFullName;
											}
											break;
									}

									retCode = UpdatePicture(newPictureFullName, specificAttributeName, pItem, ((ButtonElement)item).contentCanvas);
								}
								break;
							case "PictureElement":
								// A picture box updates when the attribute is Picture or PictureId
								// and either its image name matches or pItem is given, so a
								// targeted update replaces the image whatever its current name.
								if ((pItem == null || ((pItem.Type == GigaTouchGlobal.PreviewableScreenObject.PictureBox) && ((pItem.Id == ((PictureElement)item).ObjectDefinition.Id) || (pItem.Id == -1)))) && ((specificAttributeName == "Picture") || (specificAttributeName == "PictureId")) && ((((PictureElement)item).ImageName == newPictureName) || pItem != null)) {
									((PictureElement)item).ImageFullName = newPictureFullName;
								}
								break;
							case "ProgressbarElement":
								// Progress bars and sliders refresh their appearance after any
								// edit that passes the target filter, even when no image name
								// matched.
								if (pItem == null || ((pItem.Type == GigaTouchGlobal.PreviewableScreenObject.ProgressBar) && ((pItem.Id == ((ProgressbarElement)item).ObjectDefinition.Id) || (pItem.Id == -1)))) {
									switch (specificAttributeName) {
										case "FrontPictureId":
											if (((ProgressbarElement)item).ForeImageName == newPictureName) {
												((ProgressbarElement)item).ForeImageFullName = newPictureFullName;
											}
											break;
										case "BackPictureId":
											if (((ProgressbarElement)item).BackImageName == newPictureName) {
												((ProgressbarElement)item).BackImageFullName = newPictureFullName;
											}
											break;
									}

									//Refresh bar appearance
									((ProgressbarElement)item).RefreshProgressbarAppearance();
								}
								break;
							case "SliderElement":
								if (pItem == null || ((pItem.Type == GigaTouchGlobal.PreviewableScreenObject.Slider) && ((pItem.Id == ((SliderElement)item).ObjectDefinition.Id) || (pItem.Id == -1)))) {
									switch (specificAttributeName) {
										case "CursorImageId":
											if (((SliderElement)item).CursorImageName == newPictureName) {
												((SliderElement)item).CursorImageFullName = newPictureFullName;
											}
											break;
										case "FrontImageId":
											if (((SliderElement)item).ForeImageName == newPictureName) {
												((SliderElement)item).ForeImageFullName = newPictureFullName;
											}
											break;
										case "BackImageId":
											if (((SliderElement)item).BackImageName == newPictureName) {
												((SliderElement)item).BackImageFullName = newPictureFullName;
											}
											break;
									}

									//Refresh slider appearance
									((SliderElement)item).RefreshSliderAppearance();
								}
								break;
						}
					}
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}


		/// <summary>
		/// UpdateAnimation
		/// </summary>
		private GigaTouchGlobal.RetCodes UpdateAnimation(object newAttributeValue, string specificAttributeName, StateMachineObjectDefinition pItem, Canvas pContentCanvas) {
			// Applies an animation attribute: AnimationId renames, Animation reloads the file,
			// Volume sets the volume. Without pItem, only elements whose current name equals the
			// new value are touched; a given pItem makes the change unconditional for its matches.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (pContentCanvas != null && pContentCanvas.Children.Count > 0) {
					foreach (UIElement item in pContentCanvas.Children) {
						switch (item.GetType().Name) {
							case "AnimationElement":
								if (pItem == null || ((pItem.Type == GigaTouchGlobal.PreviewableScreenObject.AnimationBox) && ((pItem.Id == ((AnimationElement)item).ObjectDefinition.Id) || (pItem.Id == -1)))) {
									switch (specificAttributeName) {
										case "AnimationId":
											if (((((AnimationElement)item).FullAnimationName == (string)newAttributeValue) || (pItem != null))) {
												((AnimationElement)item).FullAnimationName = (string)newAttributeValue;
											}

											break;
										case "Animation":
											if (((((AnimationElement)item).FullAnimationName == (string)newAttributeValue) || (pItem != null))) {
												((AnimationElement)item).LoadAnimation((string)newAttributeValue);
											}
											break;
										// The value is unboxed as int, so a boxed double or
										// decimal volume throws and is logged.
										case "Volume":
											((AnimationElement)item).Volume = (int)newAttributeValue;
											break;
									}
								}
								break;
							// The other element types are listed but ignored, and no recursion
							// into buttons happens.
							case "ButtonElement":
								break;
							case "LabelElement":
								break;
							case "PictureElement":
								break;
							case "ProgressbarElement":
								break;
							case "SliderElement":
								break;
						}
					}
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// UpdateText
		/// </summary>
		private GigaTouchGlobal.RetCodes UpdateText(string newText, string oldText, int pTextId, string specificAttributeName, Canvas pContentCanvas) {
			// Replaces text on elements tied to pTextId, or to oldText for some attributes;
			// buttons and selection buttons are updated and then searched recursively, while
			// labels are updated directly.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (pContentCanvas != null && pContentCanvas.Children.Count > 0) {
					foreach (UIElement item in pContentCanvas.Children) {
						switch (item.GetType().Name) {
							case "ButtonElement":
								switch (specificAttributeName) {
									case "TextId":
										if (((ButtonElement)item).TextId == pTextId) {
											((ButtonElement)item).Text = newText;
										}
										break;
									case "TextIdCaps":
										if (((ButtonElement)item).CapsTextId == pTextId) {
											((ButtonElement)item).CapsText = newText;
										}
										break;
								}
								retCode = UpdateText(newText, oldText, pTextId, specificAttributeName, ((ButtonElement)item).contentCanvas);
								break;
							case "SelectionButtonElement":
								switch (specificAttributeName) {
									case "Text":
										if (((SelectionButtonElement)item).TextId == pTextId) {
											((SelectionButtonElement)item).Text = newText;
										}
										break;
									// For a TextId edit the selection button is matched on its
									// current text equal to oldText, not on the id.
									case "TextId":
										if (((SelectionButtonElement)item).Text == oldText) {
											((SelectionButtonElement)item).Text = newText;
										}
										break;
									case "TextIdCaps":
										if (((SelectionButtonElement)item).CapsTextId == pTextId) {
											((SelectionButtonElement)item).CapsText = newText;
										}
										break;
								}

								retCode = UpdateText(newText, oldText, pTextId, specificAttributeName, ((SelectionButtonElement)item).contentCanvas);
								break;
							case "LabelElement":
								switch (specificAttributeName) {
									// Hidden labels are skipped for plain Text edits but updated
									// for banner id edits.
									case "Text":
										if (((LabelElement)item).TextId == pTextId && item.Visibility == Visibility.Visible) {
											((LabelElement)item).Text = newText;
											// continue moves to the next child, with the same
											// effect as the break below.
											continue;
										}
										break;
									case "GTFirstBannerId":
										if (((LabelElement)item).TextId == pTextId) {
											((LabelElement)item).Text = newText;
											continue;
										}
										break;
								}
								break;
							case "LabelCharElement":
								// Character labels match on their old text and must be visible; no
								// id is checked.
								if (specificAttributeName == "Text") {
									if (((LabelCharElement)item).Text == oldText && item.Visibility == Visibility.Visible) {
										((LabelCharElement)item).Text = newText;
									}
								}
								break;
						}
					}
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}


		/// <summary>
		/// UpdateRssText
		/// </summary>
		private GigaTouchGlobal.RetCodes UpdateRssText(string newText, string specificAttributeName, Canvas pContentCanvas) {
			// Pushes a new RSS message to every RSS label when the attribute is RssFeed,
			// descending into buttons and selection buttons.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (pContentCanvas != null && pContentCanvas.Children.Count > 0) {
					foreach (UIElement item in pContentCanvas.Children) {
						switch (item.GetType().Name) {
							// Recursion result overwrites retCode, so only the last nested call's
							// code survives.
							case "ButtonElement":
								retCode = UpdateRssText(newText, specificAttributeName, ((ButtonElement)item).contentCanvas);
								break;
							case "SelectionButtonElement":
								retCode = UpdateRssText(newText, specificAttributeName, ((SelectionButtonElement)item).contentCanvas);
								break;
							case "LabelElement":
								if (specificAttributeName == "RssFeed" && ((LabelElement)item).IsRssLabel) {
									((LabelElement)item).NewRssMessage = newText;
								}
								break;
						}
					}
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// UpdateDateTime
		/// </summary>
		private GigaTouchGlobal.RetCodes UpdateDateTime(DateTime newDateTime, string specificAttributeName, Canvas pContentCanvas) {
			// Every date-time element on this canvas receives the new value for a DateTime
			// attribute; nested canvases are not searched.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (pContentCanvas != null && pContentCanvas.Children.Count > 0) {
					foreach (UIElement item in pContentCanvas.Children) {
						switch (item.GetType().Name) {
							case "DateTimeElement":
								switch (specificAttributeName) {
									case "DateTime":
										((DateTimeElement)item).NewDateTime = newDateTime;
										break;
								}
								break;
						}
					}
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// UpdateVisibility
		/// </summary>
		private GigaTouchGlobal.RetCodes UpdateVisibility(bool status, StateMachineItemDefinition obj, Canvas pContentCanvas) {
			// Shows or hides elements of the given type and id; ScreenBackground hides this whole
			// control.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				//Search to which it corresponds
				switch (obj.Type) {
					case GigaTouchGlobal.PreviewableScreenObject.ScreenBackground:
						this.Visibility = status ? Visibility.Visible : Visibility.Hidden;
						break;
					case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "AnimationElement" && ((AnimationElement)item).ObjectDefinition.Id == obj.Id) {
								((AnimationElement)item).Visibility = status ? Visibility.Visible : Visibility.Hidden;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.Button:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "ButtonElement" && ((ButtonElement)item).ObjectDefinition.Id == obj.Id) {
								((ButtonElement)item).Visibility = status ? Visibility.Visible : Visibility.Hidden;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "SelectionButtonElement" && ((SelectionButtonElement)item).ObjectDefinition.Id == obj.Id) {
								((SelectionButtonElement)item).Visibility = status ? Visibility.Visible : Visibility.Hidden;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.InputBox:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "InputboxElement" && ((InputboxElement)item).ObjectDefinition.Id == obj.Id) {
								((InputboxElement)item).Visibility = status ? Visibility.Visible : Visibility.Hidden;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.Label:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "LabelElement" && ((LabelElement)item).ObjectDefinition.Id == obj.Id) {
								((LabelElement)item).Visibility = status ? Visibility.Visible : Visibility.Hidden;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "PictureElement" && ((PictureElement)item).ObjectDefinition.Id == obj.Id) {
								((PictureElement)item).Visibility = status ? Visibility.Visible : Visibility.Hidden;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.QRCodeBox:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "QRCodeBoxElement" && ((QRCodeBoxElement)item).ObjectDefinition.Id == obj.Id) {
								((QRCodeBoxElement)item).Visibility = status ? Visibility.Visible : Visibility.Hidden;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "ProgressbarElement" && ((ProgressbarElement)item).ObjectDefinition.Id == obj.Id) {
								((ProgressbarElement)item).Visibility = status ? Visibility.Visible : Visibility.Hidden;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.Slider:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "SliderElement" && ((SliderElement)item).ObjectDefinition.Id == obj.Id) {
								((SliderElement)item).Visibility = status ? Visibility.Visible : Visibility.Hidden;
							}
						}
						break;
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// UpdateZoom
		/// </summary>
		private GigaTouchGlobal.RetCodes UpdateZoom(decimal pNewValue, StateMachineItemDefinition obj, Canvas pContentCanvas) {
			// ScreenBackground stores the value in the zoom field only; the background brush and
			// border are not rebuilt here. For progress bars and sliders a value of -1 calls
			// ResetZoom instead of setting a zoom.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				//Search to which it corresponds
				switch (obj.Type) {
					case GigaTouchGlobal.PreviewableScreenObject.ScreenBackground:
						zoom = pNewValue;
						break;
					case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "AnimationElement" && ((AnimationElement)item).ObjectDefinition.Id == obj.Id) {
								((AnimationElement)item).Zoom = pNewValue;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "PictureElement" && ((PictureElement)item).ObjectDefinition.Id == obj.Id) {
								((PictureElement)item).Zoom = pNewValue;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.QRCodeBox:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "QRCodeBoxElement" && ((QRCodeBoxElement)item).ObjectDefinition.Id == obj.Id) {
								((QRCodeBoxElement)item).Zoom = pNewValue;
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "ProgressbarElement" && ((ProgressbarElement)item).ObjectDefinition.Id == obj.Id) {
								if (pNewValue == -1) {
									((ProgressbarElement)item).ResetZoom();
								}
								else {
									((ProgressbarElement)item).Zoom = pNewValue;
								}
							}
						}
						break;
					case GigaTouchGlobal.PreviewableScreenObject.Slider:
						foreach (UIElement item in pContentCanvas.Children) {
							if (item.GetType().Name == "SliderElement" && ((SliderElement)item).ObjectDefinition.Id == obj.Id) {
								if (pNewValue == -1) {
									((SliderElement)item).ResetZoom();
								}
								else {
									((SliderElement)item).Zoom = pNewValue;
								}
							}
						}
						break;
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// UpdateFont
		/// </summary>
		private GigaTouchGlobal.RetCodes UpdateFont(FontElement pNewFont, FontElement pOldFont, Canvas pContentCanvas) {
			// Swaps the font of every text element whose font equals the old one, as decided by
			// FontElement.Equals; nested button canvases are not searched.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (pContentCanvas != null && pContentCanvas.Children.Count > 0) {
					foreach (UIElement item in pContentCanvas.Children) {
						switch (item.GetType().Name) {
							case "ButtonElement":
								if (((ButtonElement)item).Font.Equals(pOldFont)) {
									((ButtonElement)item).Font = pNewFont;
								}
								break;
							case "SelectionButtonElement":
								if (((SelectionButtonElement)item).Font.Equals(pOldFont)) {
									((SelectionButtonElement)item).Font = pNewFont;
								}
								break;
							case "LabelElement":
								if (((LabelElement)item).Font.Equals(pOldFont)) {
									((LabelElement)item).Font = pNewFont;
								}
								break;
							case "LabelCharElement":
								if (((LabelCharElement)item).Font.Equals(pOldFont)) {
									((LabelCharElement)item).Font = pNewFont;
								}
								break;
							case "DateTimeElement":
								if (((DateTimeElement)item).Font.Equals(pOldFont)) {
									((DateTimeElement)item).Font = pNewFont;
								}
								break;
							case "InputboxElement":
								if (((InputboxElement)item).Font.Equals(pOldFont)) {
									((InputboxElement)item).Font = pNewFont;
								}
								break;
						}
					}
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}
		#endregion
		#endregion
		#region Editor Handling Functions

		/// <summary>
		/// Entry point for edits coming from the editors: language, brand, category and battery
		/// promo changes apply across the whole screen and ignore targetObjectInScreen; any other
		/// property goes to the targeted search.
		/// </summary>
		public GigaTouchGlobal.RetCodes EditorObjectValueEdited(object newValue, object oldValue, GigaTouchGlobal.GenericStateMachineObjectAttributes editedProperty, StateMachineObjectDefinition targetObjectInScreen, List<object> pAdditionalInfo = null) {
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				switch (editedProperty) {
					case GigaTouchGlobal.GenericStateMachineObjectAttributes.Language:
						retCode = EditorObjectValueEdited_ApplyModification(contentCanvas, newValue, oldValue, editedProperty, pAdditionalInfo);
						break;
					case GigaTouchGlobal.GenericStateMachineObjectAttributes.Brand:
						retCode = EditorObjectValueEdited_ApplyModification(contentCanvas, newValue, oldValue, editedProperty, pAdditionalInfo);
						break;
					case GigaTouchGlobal.GenericStateMachineObjectAttributes.Category:
						retCode = EditorObjectValueEdited_ApplyModification(contentCanvas, newValue, oldValue, editedProperty, pAdditionalInfo);
						break;
					case GigaTouchGlobal.GenericStateMachineObjectAttributes.BatteryPromo:
						retCode = EditorObjectValueEdited_ApplyModification(contentCanvas, newValue, oldValue, editedProperty, pAdditionalInfo);
						break;
					default:
						retCode = EditorObjectValueEdited_FindObject(contentCanvas, newValue, oldValue, editedProperty, targetObjectInScreen, pAdditionalInfo);
						break;
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// Delegate matching EditorObjectValueEdited_FindObject so the call can be marshalled to
		/// the UI thread.
		/// </summary>
		private delegate GigaTouchGlobal.RetCodes EditorObjectValueEdited_FindObjectInvoke(Canvas pContentCanvas, object newValue, object oldValue, GigaTouchGlobal.GenericStateMachineObjectAttributes editedProperty, StateMachineObjectDefinition targetObjectInScreen, object pAdditionalInfo);
		/// <summary>
		/// Finds the targeted element and applies one property change, stopping after the first
		/// element modified at this canvas level.
		/// </summary>
		public GigaTouchGlobal.RetCodes EditorObjectValueEdited_FindObject(Canvas pContentCanvas, object newValue, object oldValue, GigaTouchGlobal.GenericStateMachineObjectAttributes editedProperty, StateMachineObjectDefinition targetObjectInScreen, object pAdditionalInfo) {
			//Return VALUE
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			//If a change has been done
			bool hasBeenModified = false;

			//Invoked from a different thread
			object[] inputParams = null;
			// From another thread the same call runs synchronously on the dispatcher and its boxed
			// result is unboxed as the return code.
			if (!this.CheckAccess()) {
				inputParams = new object[] { pContentCanvas, newValue, oldValue, editedProperty, targetObjectInScreen, pAdditionalInfo };
				retCode = (GigaTouchGlobal.RetCodes)this.Dispatcher.Invoke(new EditorObjectValueEdited_FindObjectInvoke(EditorObjectValueEdited_FindObject), inputParams);
				return retCode;
			}

			try {
				string workingItemTypeName = "";

				//Filter for a PREVIEWABLE OBJECT
				if ((targetObjectInScreen.ContainerType == GigaTouchGlobal.PreviewableScreenObject.Unknown)
					|| (targetObjectInScreen.ContainerType == GigaTouchGlobal.PreviewableScreenObject.SelectionKeyboard)
					|| (targetObjectInScreen.ContainerId == -1)) {

					//Define the string name of the item to be found
					if (pContentCanvas != null) {
						// Maps the target type to the runtime type name compared below; Unknown,
						// ScreenBackground, unlisted types or a null canvas leave it empty, so no
						// child matches by name.
						switch (targetObjectInScreen.Type) {
							case GigaTouchGlobal.PreviewableScreenObject.Unknown:
								workingItemTypeName = "";
								break;
							case GigaTouchGlobal.PreviewableScreenObject.AnimationBox:
								workingItemTypeName = "AnimationElement";
								break;
							case GigaTouchGlobal.PreviewableScreenObject.Button:
								workingItemTypeName = "ButtonElement";
								break;
							case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
								workingItemTypeName = "SelectionButtonElement";
								break;
							case GigaTouchGlobal.PreviewableScreenObject.Label:
								workingItemTypeName = "LabelElement";
								break;
							case GigaTouchGlobal.PreviewableScreenObject.DateTime:
								workingItemTypeName = "DateTimeElement";
								break;
							case GigaTouchGlobal.PreviewableScreenObject.LabelChar:
								workingItemTypeName = "LabelCharElement";
								break;
							case GigaTouchGlobal.PreviewableScreenObject.InputBox:
								workingItemTypeName = "InputboxElement";
								break;
							case GigaTouchGlobal.PreviewableScreenObject.PictureBox:
								workingItemTypeName = "PictureElement";
								break;
							case GigaTouchGlobal.PreviewableScreenObject.QRCodeBox:
								workingItemTypeName = "QRCodeBoxElement";
								break;
							case GigaTouchGlobal.PreviewableScreenObject.ProgressBar:
								workingItemTypeName = "ProgressbarElement";
								break;
							case GigaTouchGlobal.PreviewableScreenObject.Slider:
								workingItemTypeName = "SliderElement";
								break;
						}
					}

					//Look for the items
					if (targetObjectInScreen.Type == GigaTouchGlobal.PreviewableScreenObject.ScreenBackground) {
						// The background accepts the new path when it currently equals either the
						// old or the new one, so repeating the same edit is harmless.
						if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Picture && (BackgroundImage == (string)oldValue || BackgroundImage == (string)newValue)) {
							BackgroundImage = (string)newValue;
						}
					}
					else {
						// The loop breaks after the first child that reports a modification;
						// recursion into a button's canvas uses its own flag, so the scan
						// continues past that button.
						foreach (UIElement item in pContentCanvas.Children) {
							switch (item.GetType().Name) {
								case "AnimationElement":
									if ("AnimationElement" == workingItemTypeName
										&& ((AnimationElement)item).ObjectDefinition.Id == targetObjectInScreen.Id
										&& editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Animation) {
										hasBeenModified = true;
										((AnimationElement)item).FullAnimationName = (string)newValue;
									}
									break;
								case "ButtonElement":
									// On the targeted button, a Text edit replaces whichever of
									// the normal and caps texts equals the old value, a Picture
									// edit replaces normal and pressed images equal to the old or
									// new path, and a Font edit needs Equals on the old font.
									if ("ButtonElement" == workingItemTypeName && ((ButtonElement)item).ObjectDefinition.Id == targetObjectInScreen.Id) {
										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Text) {
											if (((ButtonElement)item).Text == (string)oldValue) {
												hasBeenModified = true;
												((ButtonElement)item).Text = (string)newValue;
											}
											if (((ButtonElement)item).CapsText == (string)oldValue) {
												hasBeenModified = true;
												((ButtonElement)item).CapsText = (string)newValue;
											}
										}

										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Picture) {
											if (((ButtonElement)item).NormalImageFullName == (string)oldValue || ((ButtonElement)item).NormalImageFullName == (string)newValue) {
												hasBeenModified = true;
												((ButtonElement)item).NormalImageFullName = (string)newValue;
											}
											if (((ButtonElement)item).PressedImageFullName == (string)oldValue || ((ButtonElement)item).PressedImageFullName == (string)newValue) {
												hasBeenModified = true;
												((ButtonElement)item).PressedImageFullName = (string)newValue;
											}
										}


										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Font && ((ButtonElement)item).Font.Equals((FontElement)oldValue)) {
											hasBeenModified = true;
											((ButtonElement)item).Font = (FontElement)newValue;
										}
									}

									//Execute this function on all sub-elements
									if (!(editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Font)) {
										// Every button, targeted or not, is searched recursively
										// for non-font edits, so a target nested in any button can
										// still be reached.
										retCode = EditorObjectValueEdited_FindObject(((ButtonElement)item).contentCanvas, newValue, oldValue, editedProperty, targetObjectInScreen, pAdditionalInfo);
									}
									break;
								case "SelectionButtonElement":
									if ("SelectionButtonElement" == workingItemTypeName && ((SelectionButtonElement)item).ObjectDefinition.Id == targetObjectInScreen.Id) {
										// A selection name id change updates the button's own text
										// id when it equals the old id; otherwise nested labels
										// with that id get the new id and their text is reloaded
										// from the current package.
										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionNameId) {
											if (((SelectionButtonElement)item).TextId == (int)oldValue) {
												hasBeenModified = true;
												((SelectionButtonElement)item).TextId = (int)newValue;
											}
											else {
												foreach (UIElement label_internal in ((SelectionButtonElement)item).contentCanvas.Children) {
													if (label_internal.GetType().Name == "LabelElement" && ((LabelElement)label_internal).TextId == (int)oldValue) {
														((LabelElement)label_internal).TextId = (int)newValue;
														((LabelElement)label_internal).Text = GigaTouchGlobal.CurrentPackage.GetText((int)newValue);
														hasBeenModified = true;
													}
												}
											}
										}

										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Text) {
											if (((SelectionButtonElement)item).Text == (string)oldValue) {
												hasBeenModified = true;
												((SelectionButtonElement)item).Text = (string)newValue;
											}
											if (((SelectionButtonElement)item).CapsText == (string)oldValue) {
												hasBeenModified = true;
												((SelectionButtonElement)item).CapsText = (string)newValue;
											}
										}

										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionDescription) {
											if (((SelectionButtonElement)item).Text == (string)oldValue) {
												hasBeenModified = true;
												((SelectionButtonElement)item).Text = (string)newValue;
											}
											if (((SelectionButtonElement)item).CapsText == (string)oldValue) {
												hasBeenModified = true;
												((SelectionButtonElement)item).CapsText = (string)newValue;
											}
										}

										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionTriadId && ((SelectionButtonElement)item).TriadId == (int)oldValue) {
											hasBeenModified = true;
											((SelectionButtonElement)item).TriadId = (int)newValue;
										}

										// Swap edits carry two KeySelectionInfoStep values,
										// ordered so oldValue holds the lower KeyId: KeyIds 5 and
										// 2 become old 2, new 5. The reassigned parameters stay
										// swapped for the rest of this call, including the
										// recursive calls it makes.
										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionButton) {
											//Called on the LOWER index of the 2Swapping screens
											if (((KeySelectionInfoStep)oldValue).KeyId > ((KeySelectionInfoStep)newValue).KeyId) {
												KeySelectionInfoStep backupExchange = (KeySelectionInfoStep)oldValue;
												oldValue = (KeySelectionInfoStep)newValue;
												newValue = backupExchange;
											}

											//If you found a SelectableButton with KeyId = lower index
											if (((SelectionButtonElement)item).Id == ((KeySelectionInfoStep)oldValue).KeyId) {
												// Only buttons that passed the target id check reach
												// here; whichever is found first waits in its field
												// for the other, which may come in a later iteration
												// or a later call.
												tmpSelectionButtonElement_A = (SelectionButtonElement)item;
											}
											//If you found a SelectableButton with KeyId = higher index
											if (((SelectionButtonElement)item).Id == ((KeySelectionInfoStep)newValue).KeyId) {
												tmpSelectionButtonElement_B = (SelectionButtonElement)item;
											}

											//If you found both
											if (tmpSelectionButtonElement_A != null && tmpSelectionButtonElement_B != null) {
												// Both found: definitions and canvas positions are
												// exchanged, so each button takes the other's
												// identity and place.
												hasBeenModified = true;

												//Swap the 2 buttons
												StateMachineObjectDefinition swapObjectDefinition = null;
												swapObjectDefinition = tmpSelectionButtonElement_B.ObjectDefinition;
												tmpSelectionButtonElement_B.ObjectDefinition = tmpSelectionButtonElement_A.ObjectDefinition;
												tmpSelectionButtonElement_A.ObjectDefinition = swapObjectDefinition;

												double swapValue = -1;
												//Exchange positions
												swapValue = tmpSelectionButtonElement_A.TopPosition;
												tmpSelectionButtonElement_A.TopPosition = tmpSelectionButtonElement_B.TopPosition;
												tmpSelectionButtonElement_B.TopPosition = swapValue;
												swapValue = tmpSelectionButtonElement_A.LeftPosition;
												tmpSelectionButtonElement_A.LeftPosition = tmpSelectionButtonElement_B.LeftPosition;
												tmpSelectionButtonElement_B.LeftPosition = swapValue;
												//Restore situation
												tmpSelectionButtonElement_B = null;
												// The fields are cleared only after a completed
												// swap.
												tmpSelectionButtonElement_A = null;
											}
										}

										// A Selection edit is treated as a triad id change here
										// and requires int values.
										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Selection && ((SelectionButtonElement)item).TriadId == (int)oldValue) {
											hasBeenModified = true;
											((SelectionButtonElement)item).TriadId = (int)newValue;
										}

										// Selection picture and mask edits compare file names
										// only; the full new path is stored when the element's
										// name equals either the old or the new name.
										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionPicture) {
											string oldSelectionPictureName = Path.GetFileName((string)oldValue);
											string newSelectionPictureName = Path.GetFileName((string)newValue);

											if (((SelectionButtonElement)item).SelectionPictureName == oldSelectionPictureName || ((SelectionButtonElement)item).SelectionPictureName == newSelectionPictureName) {
												hasBeenModified = true;
												((SelectionButtonElement)item).SelectionPictureFullName = (string)newValue;
											}
										}

										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionMask) {
											string oldMaskName = Path.GetFileName((string)oldValue);
											string newMaskName = Path.GetFileName((string)newValue);

											if (((SelectionButtonElement)item).MaskName == oldMaskName || ((SelectionButtonElement)item).MaskName == newMaskName) {
												hasBeenModified = true;
												((SelectionButtonElement)item).MaskFullName = (string)newValue;
											}
										}

										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Font && ((SelectionButtonElement)item).Font.Equals((FontElement)oldValue)) {
											hasBeenModified = true;
											((SelectionButtonElement)item).Font = (FontElement)newValue;
										}
									}

									//Execute this function on all sub-elements
									if (!(editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Font)) {
										retCode = EditorObjectValueEdited_FindObject(((SelectionButtonElement)item).contentCanvas, newValue, oldValue, editedProperty, targetObjectInScreen, pAdditionalInfo);
									}
									break;
								case "LabelElement":
									if ("LabelElement" == workingItemTypeName && ((LabelElement)item).ObjectDefinition.Id == targetObjectInScreen.Id) {
										// On the targeted label, Text and selection name id edits
										// apply unconditionally; RSS text applies only to RSS
										// labels.
										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Text) {
											hasBeenModified = true;
											((LabelElement)item).Text = (string)newValue;
										}

										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.SelectionNameId) {
											hasBeenModified = true;
											((LabelElement)item).TextId = (int)newValue;
										}

										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.RssText && ((LabelElement)item).IsRssLabel) {
											hasBeenModified = true;
											((LabelElement)item).NewRssMessage = (string)newValue;
										}

										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Font && ((LabelElement)item).Font.Equals((FontElement)oldValue)) {
											hasBeenModified = true;
											((LabelElement)item).Font = (FontElement)newValue;
										}
									}
									break;
								case "LabelCharElement":
									if ("LabelCharElement" == workingItemTypeName && ((LabelCharElement)item).ObjectDefinition.Id == targetObjectInScreen.Id) {
										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Text) {
											hasBeenModified = true;
											((LabelCharElement)item).NewText = (string)newValue;
										}

										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Font && ((LabelCharElement)item).Font.Equals((FontElement)oldValue)) {
											hasBeenModified = true;
											((LabelCharElement)item).Font = (FontElement)newValue;
										}
									}
									break;
								case "InputboxElement":
									if ("InputboxElement" == workingItemTypeName && ((InputboxElement)item).ObjectDefinition.Id == targetObjectInScreen.Id) {
										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Font && ((InputboxElement)item).Font.Equals((FontElement)oldValue)) {
											hasBeenModified = true;
											((InputboxElement)item).Font = (FontElement)newValue;
										}
									}
									break;
								case "DateTimeElement":
									if ("DateTimeElement" == workingItemTypeName && ((DateTimeElement)item).ObjectDefinition.Id == targetObjectInScreen.Id) {
										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.DateTime) {
											hasBeenModified = true;
											((DateTimeElement)item).NewDateTime = (DateTime)newValue;
										}

										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Font && ((DateTimeElement)item).Font.Equals((FontElement)oldValue)) {
											hasBeenModified = true;
											((DateTimeElement)item).Font = (FontElement)newValue;
										}
									}
									break;
								case "PictureElement":
									// Picture boxes and progress bars are matched by type and
									// image path, not by target id, so the first one holding the
									// old or new path is changed and the loop stops.
									if ("PictureElement" == workingItemTypeName
										&& editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Picture
										&& (((PictureElement)item).ImageFullName == (string)oldValue || ((PictureElement)item).ImageFullName == ((string)newValue))) {
										hasBeenModified = true;
										((PictureElement)item).ImageFullName = (string)newValue;
									}
									break;
								case "ProgressbarElement":
									if ("ProgressbarElement" == workingItemTypeName
										&& editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Picture) {
										if (((ProgressbarElement)item).BackImageFullName == (string)oldValue || ((ProgressbarElement)item).BackImageFullName == (string)newValue) {
											hasBeenModified = true;
											((ProgressbarElement)item).BackImageFullName = (string)newValue;
										}

										if (((ProgressbarElement)item).ForeImageFullName == (string)oldValue || ((ProgressbarElement)item).ForeImageFullName == (string)newValue) {
											hasBeenModified = true;
											((ProgressbarElement)item).ForeImageFullName = (string)newValue;
										}
									}
									break;
								case "SliderElement":
									if ("SliderElement" == workingItemTypeName && ((SliderElement)item).ObjectDefinition.Id == targetObjectInScreen.Id) {
										// Sliders check the target id, then test back, fore and
										// cursor images separately against the old or new path.
										if (editedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Picture) {
											if (((SliderElement)item).BackImageFullName == (string)oldValue || ((SliderElement)item).BackImageFullName == (string)newValue) {
												hasBeenModified = true;
												((SliderElement)item).BackImageFullName = (string)newValue;
											}

											if (((SliderElement)item).ForeImageFullName == (string)oldValue || ((SliderElement)item).ForeImageFullName == (string)newValue) {
												hasBeenModified = true;
												((SliderElement)item).ForeImageFullName = (string)newValue;
											}

											if (((SliderElement)item).CursorImageFullName == (string)oldValue || ((SliderElement)item).CursorImageFullName == (string)newValue) {
												hasBeenModified = true;
												((SliderElement)item).CursorImageFullName = (string)newValue;
											}
										}
									}
									break;
							}

							//Smart loop ending
							if (hasBeenModified) {
								// Breaking here limits one call to a single modified element per
								// canvas level.
								break;
							}
						}
					}
				}
				else { //Filter for a NON PREVIEWABLE OBJECT
					// Container branch, as in PreviewObjectValueEdited: the first container with
					// the matching id is searched with a definition that has no container.
					switch (targetObjectInScreen.ContainerType) {
						case GigaTouchGlobal.PreviewableScreenObject.Button:
							foreach (UIElement item in pContentCanvas.Children) {
								if (item.GetType().Name == "ButtonElement" && ((ButtonElement)item).ObjectDefinition.Id == targetObjectInScreen.ContainerId) {
									retCode = EditorObjectValueEdited_FindObject(((ButtonElement)item).contentCanvas, newValue, oldValue, editedProperty, new StateMachineObjectDefinition(targetObjectInScreen.ScreenId, new StateMachineItemDefinition(targetObjectInScreen.Id, targetObjectInScreen.Type)), pAdditionalInfo);
									break;
								}
							}
							break;
						case GigaTouchGlobal.PreviewableScreenObject.SelectionButton:
							foreach (UIElement item in pContentCanvas.Children) {
								if (item.GetType().Name == "SelectionButtonElement" && ((SelectionButtonElement)item).ObjectDefinition.Id == targetObjectInScreen.ContainerId) {
									retCode = EditorObjectValueEdited_FindObject(((SelectionButtonElement)item).contentCanvas, newValue, oldValue, editedProperty, new StateMachineObjectDefinition(targetObjectInScreen.ScreenId, new StateMachineItemDefinition(targetObjectInScreen.Id, targetObjectInScreen.Type)), pAdditionalInfo);
									break;
								}
							}
							break;
					}
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}


		#region Enhancements and Improvements - Fine Grained Modifications
		/// <summary>
		/// Delegate matching EditorObjectValueEdited_ApplyModification for dispatcher marshalling.
		/// </summary>
		private delegate GigaTouchGlobal.RetCodes EditorObjectValueEdited_ApplyModificationInvoke(Canvas pContentCanvas, object newValue, object oldValue, GigaTouchGlobal.GenericStateMachineObjectAttributes editedProperty, List<object> pAdditionalInfo);
		/// <summary>
		/// Applies a screen-wide brand, category, battery promo or language change to every
		/// matching element of the canvas, recursing into buttons for all but language.
		/// pAdditionalInfo carries positional values whose meaning depends on the property, as
		/// described per case below.
		/// </summary>
		public GigaTouchGlobal.RetCodes EditorObjectValueEdited_ApplyModification(Canvas pContentCanvas, object newValue, object oldValue, GigaTouchGlobal.GenericStateMachineObjectAttributes editedProperty, List<object> pAdditionalInfo) {
			//Return VALUE
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			//Invoked from a different thread
			object[] inputParams = null;
			// Marshalled synchronously to the UI thread when called from another thread.
			if (!this.CheckAccess()) {
				inputParams = new object[] { pContentCanvas, newValue, oldValue, editedProperty, pAdditionalInfo };
				retCode = (GigaTouchGlobal.RetCodes)this.Dispatcher.Invoke(new EditorObjectValueEdited_ApplyModificationInvoke(EditorObjectValueEdited_ApplyModification), inputParams);
				return retCode;
			}

			try {
				int i;
				switch (editedProperty) {
					// Brand: pAdditionalInfo[0] is the brand type and [2] the selection brand id;
					// an element whose selection brand id is -1 matches any id. An image equal to
					// oldValue or empty is replaced with newValue.
					case GigaTouchGlobal.GenericStateMachineObjectAttributes.Brand:
						if (pContentCanvas != null) {
							for (i = 0; i < pContentCanvas.Children.Count; i++) {
								if (pContentCanvas.Children[i].GetType().Name == "PictureElement") {
									if (((PictureElement)pContentCanvas.Children[i]).BrandType == (GigaTouchGlobal.BrandType)pAdditionalInfo[0] &&
										(((PictureElement)pContentCanvas.Children[i]).SelectionBrandId == -1 || ((PictureElement)pContentCanvas.Children[i]).SelectionBrandId == (int)pAdditionalInfo[2]) &&
										(((PictureElement)pContentCanvas.Children[i]).ImageFullName == (string)oldValue || ((PictureElement)pContentCanvas.Children[i]).ImageFullName == "")) {
										((PictureElement)pContentCanvas.Children[i]).ImageFullName = (string)newValue;
									}
								}
								if (pContentCanvas.Children[i].GetType().Name == "ButtonElement") {
									if (((ButtonElement)pContentCanvas.Children[i]).BrandType == (GigaTouchGlobal.BrandType)pAdditionalInfo[0] &&
										(((ButtonElement)pContentCanvas.Children[i]).SelectionBrandId == -1 || ((ButtonElement)pContentCanvas.Children[i]).SelectionBrandId == (int)pAdditionalInfo[2])) {
										// Buttons change only their normal image for a brand edit,
										// and each button's inner canvas is then processed whether
										// or not it matched.
										if (((ButtonElement)pContentCanvas.Children[i]).NormalImageFullName == (string)oldValue || ((ButtonElement)pContentCanvas.Children[i]).NormalImageFullName == "") {
											((ButtonElement)pContentCanvas.Children[i]).NormalImageFullName = (string)newValue;
										}
									}

									retCode = EditorObjectValueEdited_ApplyModification(((ButtonElement)pContentCanvas.Children[i]).contentCanvas, newValue, oldValue, editedProperty, pAdditionalInfo);
								}
							}
						}
						break;
					// Category: newValue is the category index compared with each element's
					// CategoryInfo.Index; elements with Empty info are skipped. Slots [0]/[1] hold
					// old and new main image, [2]/[3] old and new brand image, [4]/[5] old and new
					// message text, [6]/[7] old and new visibility.
					case GigaTouchGlobal.GenericStateMachineObjectAttributes.Category:
						if (pContentCanvas != null) {
							for (i = 0; i < pContentCanvas.Children.Count; i++) {
								if (pContentCanvas.Children[i].GetType().Name == "LabelElement") {
									if ((((LabelElement)pContentCanvas.Children[i]).CategoryInfo.InfoType != GigaTouchGlobal.CategoryInfoType.Empty) &&
										(((LabelElement)pContentCanvas.Children[i]).CategoryInfo.Index == (int)newValue)) {
										GigaTouchGlobal.CategoryInfoType categoryInfoType = ((LabelElement)pContentCanvas.Children[i]).CategoryInfo.InfoType;
										// Message labels change text only when the current text
										// equals the old message, so a label showing any other
										// text is left alone.
										if ((categoryInfoType == GigaTouchGlobal.CategoryInfoType.Message) && (((LabelElement)pContentCanvas.Children[i]).Text == (string)pAdditionalInfo[4])) {
											((LabelElement)pContentCanvas.Children[i]).Text = (string)pAdditionalInfo[5];
										}
									}
								}
								if (pContentCanvas.Children[i].GetType().Name == "PictureElement") {
									if ((((PictureElement)pContentCanvas.Children[i]).CategoryInfo.InfoType != GigaTouchGlobal.CategoryInfoType.Empty) &&
										(((PictureElement)pContentCanvas.Children[i]).CategoryInfo.Index == (int)newValue)) {
										// Images are replaced when they equal the old value or are
										// empty, so unset images also receive the category
										// picture.
										switch (((PictureElement)pContentCanvas.Children[i]).CategoryInfo.InfoType) {
											case GigaTouchGlobal.CategoryInfoType.Main:
												if (((PictureElement)pContentCanvas.Children[i]).ImageFullName == (string)pAdditionalInfo[0] || ((PictureElement)pContentCanvas.Children[i]).ImageFullName == "") {
													((PictureElement)pContentCanvas.Children[i]).ImageFullName = (string)pAdditionalInfo[1];
												}
												break;
											case GigaTouchGlobal.CategoryInfoType.Brand:
												if (((PictureElement)pContentCanvas.Children[i]).ImageFullName == (string)pAdditionalInfo[2] || ((PictureElement)pContentCanvas.Children[i]).ImageFullName == "") {
													((PictureElement)pContentCanvas.Children[i]).ImageFullName = (string)pAdditionalInfo[3];
												}
												break;
										}
									}
								}
								if (pContentCanvas.Children[i].GetType().Name == "ButtonElement") {
									if ((((ButtonElement)pContentCanvas.Children[i]).CategoryInfo.InfoType != GigaTouchGlobal.CategoryInfoType.Empty) &&
										(((ButtonElement)pContentCanvas.Children[i]).CategoryInfo.Index == (int)newValue)) {
										switch (((ButtonElement)pContentCanvas.Children[i]).CategoryInfo.InfoType) {
											case GigaTouchGlobal.CategoryInfoType.Main:
												if (((ButtonElement)pContentCanvas.Children[i]).NormalImageFullName == (string)pAdditionalInfo[0] || ((ButtonElement)pContentCanvas.Children[i]).NormalImageFullName == "") {
													((ButtonElement)pContentCanvas.Children[i]).NormalImageFullName = (string)pAdditionalInfo[1];
												}
												if (((ButtonElement)pContentCanvas.Children[i]).PressedImageFullName == (string)pAdditionalInfo[0] || ((ButtonElement)pContentCanvas.Children[i]).PressedImageFullName == "") {
													((ButtonElement)pContentCanvas.Children[i]).PressedImageFullName = (string)pAdditionalInfo[1];
												}
												break;
											case GigaTouchGlobal.CategoryInfoType.Brand:
												if (((ButtonElement)pContentCanvas.Children[i]).NormalImageFullName == (string)pAdditionalInfo[2] || ((ButtonElement)pContentCanvas.Children[i]).NormalImageFullName == "") {
													((ButtonElement)pContentCanvas.Children[i]).NormalImageFullName = (string)pAdditionalInfo[3];
												}
												if (((ButtonElement)pContentCanvas.Children[i]).PressedImageFullName == (string)pAdditionalInfo[2] || ((ButtonElement)pContentCanvas.Children[i]).PressedImageFullName == "") {
													((ButtonElement)pContentCanvas.Children[i]).PressedImageFullName = (string)pAdditionalInfo[3];
												}
												break;
											// Enabled entries change visibility only when the
											// button's current IsVisible equals the expected old
											// value.
											case GigaTouchGlobal.CategoryInfoType.Enabled:
												if (((ButtonElement)pContentCanvas.Children[i]).IsVisible == (bool)pAdditionalInfo[6]) {
													((ButtonElement)pContentCanvas.Children[i]).IsVisible = (bool)pAdditionalInfo[7];
												}
												break;
										}
									}
									retCode = EditorObjectValueEdited_ApplyModification(((ButtonElement)pContentCanvas.Children[i]).contentCanvas, newValue, oldValue, editedProperty, pAdditionalInfo);
								}
							}
						}
						break;
					// Battery promo: newValue is the promo index, with slots [0]/[1] old and new
					// main image, [2]/[3] old and new message text, [4]/[5] old and new
					// visibility.
					case GigaTouchGlobal.GenericStateMachineObjectAttributes.BatteryPromo:
						if (pContentCanvas != null) {
							for (i = 0; i < pContentCanvas.Children.Count; i++) {
								if (pContentCanvas.Children[i].GetType().Name == "LabelElement") {
									if ((((LabelElement)pContentCanvas.Children[i]).BatteryPromoInfo.InfoType != GigaTouchGlobal.BatteryPromoInfoType.Empty) &&
										(((LabelElement)pContentCanvas.Children[i]).BatteryPromoInfo.Index == (int)newValue)) {
										GigaTouchGlobal.BatteryPromoInfoType batteryPromoInfoType = ((LabelElement)pContentCanvas.Children[i]).BatteryPromoInfo.InfoType;
										if ((batteryPromoInfoType == GigaTouchGlobal.BatteryPromoInfoType.Message) && (((LabelElement)pContentCanvas.Children[i]).Text == (string)pAdditionalInfo[2])) {
											((LabelElement)pContentCanvas.Children[i]).Text = (string)pAdditionalInfo[3];
										}
									}
								}
								if (pContentCanvas.Children[i].GetType().Name == "PictureElement") {
									if ((((PictureElement)pContentCanvas.Children[i]).BatteryPromoInfo.InfoType != GigaTouchGlobal.BatteryPromoInfoType.Empty) &&
										(((PictureElement)pContentCanvas.Children[i]).BatteryPromoInfo.Index == (int)newValue)) {
										// Only Main picture boxes change; other info types on
										// picture boxes are ignored.
										if ((((PictureElement)pContentCanvas.Children[i]).BatteryPromoInfo.InfoType == GigaTouchGlobal.BatteryPromoInfoType.Main) &&
											((((PictureElement)pContentCanvas.Children[i]).ImageFullName == (string)pAdditionalInfo[0] || ((PictureElement)pContentCanvas.Children[i]).ImageFullName == ""))) {
											((PictureElement)pContentCanvas.Children[i]).ImageFullName = (string)pAdditionalInfo[1];
										}
									}
								}
								if (pContentCanvas.Children[i].GetType().Name == "ButtonElement") {
									if ((((ButtonElement)pContentCanvas.Children[i]).BatteryPromoInfo.InfoType != GigaTouchGlobal.BatteryPromoInfoType.Empty) &&
										(((ButtonElement)pContentCanvas.Children[i]).BatteryPromoInfo.Index == (int)newValue)) {
										switch (((ButtonElement)pContentCanvas.Children[i]).BatteryPromoInfo.InfoType) {
											case GigaTouchGlobal.BatteryPromoInfoType.Main:
												if (((ButtonElement)pContentCanvas.Children[i]).NormalImageFullName == (string)pAdditionalInfo[0] || ((ButtonElement)pContentCanvas.Children[i]).NormalImageFullName == "") {
													((ButtonElement)pContentCanvas.Children[i]).NormalImageFullName = (string)pAdditionalInfo[1];
												}
												if (((ButtonElement)pContentCanvas.Children[i]).PressedImageFullName == (string)pAdditionalInfo[0] || ((ButtonElement)pContentCanvas.Children[i]).PressedImageFullName == "") {
													((ButtonElement)pContentCanvas.Children[i]).PressedImageFullName = (string)pAdditionalInfo[1];
												}
												break;
											case GigaTouchGlobal.BatteryPromoInfoType.Enabled:
												if (((ButtonElement)pContentCanvas.Children[i]).IsVisible == (bool)pAdditionalInfo[4]) {
													((ButtonElement)pContentCanvas.Children[i]).IsVisible = (bool)pAdditionalInfo[5];
												}
												break;
										}
									}
									retCode = EditorObjectValueEdited_ApplyModification(((ButtonElement)pContentCanvas.Children[i]).contentCanvas, newValue, oldValue, editedProperty, pAdditionalInfo);
								}
							}
						}
						break;
					// Language: buttons whose language id equals the old language's Id take the
					// new one; only this canvas level is visited.
					case GigaTouchGlobal.GenericStateMachineObjectAttributes.Language:
						if (pContentCanvas != null) {
							for (i = 0; i < pContentCanvas.Children.Count; i++) {
								if (pContentCanvas.Children[i].GetType().Name == "ButtonElement") {
									if (((ButtonElement)pContentCanvas.Children[i]).LanguageId.Equals(((XmlCommon_Language)oldValue).Id)) {
										((ButtonElement)pContentCanvas.Children[i]).LanguageId = ((XmlCommon_Language)newValue).Id;
									}
								}
							}
						}
						break;
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}
		#endregion
		#region Enhancements and Improvements - New objects attributes
		#region Enhancements and Improvements - Selection
		/// <summary>
		/// UpdateSelectionPicture
		/// </summary>
		private GigaTouchGlobal.RetCodes UpdateSelectionPicture(string newValue, string oldValue, Canvas pContentCanvas) {
			// Replaces the selection picture on every selection button of this canvas whose
			// picture file name equals that of oldValue; nested canvases are not searched.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (pContentCanvas != null && pContentCanvas.Children.Count > 0) {
					foreach (UIElement item in pContentCanvas.Children) {
						if (item.GetType().Name == "SelectionButtonElement") {
							string oldPictureName = Path.GetFileName(oldValue);
							if (((SelectionButtonElement)item).SelectionPictureName == oldPictureName) {
								((SelectionButtonElement)item).SelectionPictureFullName = newValue;
							}
						}
					}
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		#region Enhancements and Improvements - Mask for Alpha Composited Selection Button
		/// <summary>
		/// UpdateSelectionMask
		/// </summary>
		private GigaTouchGlobal.RetCodes UpdateSelectionMask(string newValue, string oldValue, Canvas pContentCanvas) {
			// Same rule for the mask image: match on the old mask's file name, store the new full
			// path.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (pContentCanvas != null && pContentCanvas.Children.Count > 0) {
					foreach (UIElement item in pContentCanvas.Children) {
						if (item.GetType().Name == "SelectionButtonElement") {
							string oldMaskName = Path.GetFileName(oldValue);
							if (((SelectionButtonElement)item).MaskName == oldMaskName) {
								((SelectionButtonElement)item).MaskFullName = newValue;
							}
						}
					}
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}
		#endregion
		#region Enhancements and Improvements - Alpha Composited Selection Button Identification Triad
		/// <summary>
		/// UpdateSelectionTriadId
		/// </summary>
		private GigaTouchGlobal.RetCodes UpdateSelectionTriadId(int newValue, int oldValue, Canvas pContentCanvas) {
			// Renumbers every selection button on this canvas whose triad id equals oldValue.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (pContentCanvas != null && pContentCanvas.Children.Count > 0) {
					foreach (UIElement item in pContentCanvas.Children) {
						if (item.GetType().Name == "SelectionButtonElement" && ((SelectionButtonElement)item).TriadId == oldValue) {
							((SelectionButtonElement)item).TriadId = newValue;
						}
					}
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}
		#endregion
		#region Enhancements and Improvements - Selection Behavior
		private GigaTouchGlobal.RetCodes SwapSelectionButtons(int selectionButton_A, int selectionButton_B, Canvas pContentCanvas) {
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Fail;

			try {
				if (pContentCanvas != null && pContentCanvas.Children.Count > 0) {
					foreach (var currElement in pContentCanvas.Children) {
						if (currElement.GetType().Name == "SelectionButtonElement") {
							retCode = GigaTouchGlobal.RetCodes.Ok;
						}
					}
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}
		#endregion
		#region Enhancements and Improvements - Description in Selection Button
		/// <summary>
		/// UpdateSelectionDescription
		/// </summary>
		private GigaTouchGlobal.RetCodes UpdateSelectionDescription(string newValue, string oldValue, Canvas pContentCanvas) {
			// Replaces the text of selection buttons whose current text equals oldValue.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (pContentCanvas != null && pContentCanvas.Children.Count > 0) {
					foreach (UIElement item in pContentCanvas.Children) {
						if (item.GetType().Name == "SelectionButtonElement" && ((SelectionButtonElement)item).Text == oldValue) {
							((SelectionButtonElement)item).Text = newValue;
						}
					}
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}
		#endregion
		#endregion
		#region Enhancements and Improvements - Animations Enhancements
		#region Enhancements and Improvements - Animation Playback

		/// <summary>
		/// PlayAnimation
		/// </summary>
		/// <returns></returns>
		public GigaTouchGlobal.RetCodes PlayAnimation(StateMachineObjectDefinition box) {
			// Plays every animation with the box's id on the top-level canvas; the code is Ok
			// whether or not a match was found, and nested button canvases are not searched.
			GigaTouchGlobal.RetCodes retcode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (contentCanvas != null && contentCanvas.Children.Count > 0) {
					foreach (UIElement item in contentCanvas.Children) {
						if (item.GetType().Name == "AnimationElement" && ((AnimationElement)item).ObjectDefinition.Id == box.Id) {
							((AnimationElement)item).Play();
							retcode = GigaTouchGlobal.RetCodes.Ok;
						}
					}
				}
			}
			catch (Exception ex) {
				retcode = GigaTouchGlobal.WriteException(ex);
			}

			return retcode;
		}


		/// <summary>
		/// PauseAnimation
		/// </summary>
		/// <returns></returns>
		public GigaTouchGlobal.RetCodes PauseAnimation(StateMachineObjectDefinition box) {
			// Pause counterpart of PlayAnimation, with the same matching and return rules.
			GigaTouchGlobal.RetCodes retcode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (contentCanvas != null && contentCanvas.Children.Count > 0) {
					foreach (UIElement item in contentCanvas.Children) {
						if (item.GetType().Name == "AnimationElement" && ((AnimationElement)item).ObjectDefinition.Id == box.Id) {
							((AnimationElement)item).Pause();
							retcode = GigaTouchGlobal.RetCodes.Ok;
						}
					}
				}
			}
			catch (Exception ex) {
				retcode = GigaTouchGlobal.WriteException(ex);
			}

			return retcode;
		}


		/// <summary>
		/// StopAnimation
		/// </summary>
		/// <returns></returns>
		public GigaTouchGlobal.RetCodes StopAnimation(StateMachineObjectDefinition box) {
			// Stop counterpart of PlayAnimation, with the same matching and return rules.
			GigaTouchGlobal.RetCodes retcode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (contentCanvas != null && contentCanvas.Children.Count > 0) {
					foreach (UIElement item in contentCanvas.Children) {
						if (item.GetType().Name == "AnimationElement" && ((AnimationElement)item).ObjectDefinition.Id == box.Id) {
							((AnimationElement)item).Stop();
							retcode = GigaTouchGlobal.RetCodes.Ok;
						}
					}
				}
			}
			catch (Exception ex) {
				retcode = GigaTouchGlobal.WriteException(ex);
			}

			return retcode;
		}
		#endregion
		#region Enhancements and Improvements - (Just) Correct media.Loaded for an Animation
		/// <summary>
		/// animationElement_MediaOpened
		/// </summary>
		private void animationElement_MediaOpened(object sender, AnimationOpenedEventArgs e) {
		}


		/// <summary>
		/// animationElement_MediaUpdate
		/// </summary>
		private void animationElement_MediaUpdate(object sender, AnimationUpdateEventArgs e) {
		}
		#endregion
		#region Enhancements and Improvements - Triggering Screen Change on Animation End
		/// <summary>
		/// Raises an event when an animation inside this screen ends.
		/// </summary>
		/// <param name="sender">The Animation element as sender object.</param>
		/// <param name="e">Additional event arguments.</param>
		private void animationElement_MediaEnded(object sender, EventArgs e) {
			// Forwards the end notification unchanged, keeping the animation element as sender
			// rather than this control.
			try {
				//Event generation forwarding
				if (AnimationEnded != null) {
					AnimationEnded(sender, e);
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}
		#endregion
		#endregion
		#endregion
		#endregion
		#region Screen Mouse Handling

		/// <summary>
		/// Background left click, skipped once if deselection or a child handler armed the
		/// suppression flag. Otherwise the screen list selects this screen, and the main preview
		/// highlights the screen and reports ObjectSelected with true as new value. The flag is
		/// cleared afterwards in every case.
		/// </summary>
		private void baseControl_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
			try {
				if (!preventBackgroundClickTrigger) {
					switch (interactionMode) {
						case PreviewElementPlacement.ObjectEditor:
							break;
						case PreviewElementPlacement.PlaylistEditor:
							break;
						case PreviewElementPlacement.ScreenListPreviews:
							ScreenSelectedOrUpdated(this, new ScreenSelectedOrUpdatedEventArgs(thisObjectDefinition.ScreenId, null, true));
							break;
						case PreviewElementPlacement.MainScreenPreview:
							IsObjectSelected = true;
							PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(true, false, "ObjectSelected", thisObjectDefinition));
							break;
					}
				}

				//Background clicks are handled again from now on
				preventBackgroundClickTrigger = false;
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Background double-click, with the same suppression and reset rule; the main preview
		/// highlights the screen and reports a double-click on the screen's definition.
		/// </summary>
		private void baseControl_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
			try {
				if (!preventBackgroundClickTrigger) {
					switch (interactionMode) {
						case PreviewElementPlacement.ObjectEditor:
							break;
						case PreviewElementPlacement.PlaylistEditor:
							break;
						case PreviewElementPlacement.ScreenListPreviews:
							ScreenSelectedOrUpdated(this, new ScreenSelectedOrUpdatedEventArgs(thisObjectDefinition.ScreenId, null, true));
							break;
						case PreviewElementPlacement.MainScreenPreview:
							IsObjectSelected = true;
							PreviewObjectDoubleClicked(this, new PreviewObjectClickedEventArgs(thisObjectDefinition));
							break;
					}
				}

				//Background clicks are handled again from now on
				preventBackgroundClickTrigger = false;
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Background right-click, with the same suppression rule; the main preview reports the
		/// right-click without changing the selection.
		/// </summary>
		private void baseControl_MouseRightButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e) {
			try {
				if (!preventBackgroundClickTrigger) {
					switch (interactionMode) {
						case PreviewElementPlacement.ObjectEditor:
							break;
						case PreviewElementPlacement.PlaylistEditor:
							break;
						case PreviewElementPlacement.ScreenListPreviews:
							ScreenSelectedOrUpdated(this, new ScreenSelectedOrUpdatedEventArgs(thisObjectDefinition.ScreenId, null, true));
							break;
						case PreviewElementPlacement.MainScreenPreview:
							PreviewObjectRightClick(this, new PreviewObjectClickedEventArgs(thisObjectDefinition));
							break;
					}
				}

				//Background clicks are handled again from now on
				preventBackgroundClickTrigger = false;
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Also called directly by ZoomFactor with null arguments; it reads neither argument. The
		/// border follows this control's Width and Height times the DPI factors: 480 high at factor
		/// 1.25 gives 600.
		/// </summary>
		private void baseControl_SizeChanged(object sender, SizeChangedEventArgs e) {
			//Fit the selection border to the screen size
			selectedBorder.Height = this.Height * GTGlobal.ImageManager.DpiYFactor;
			selectedBorder.Width = this.Width * GTGlobal.ImageManager.DpiXFactor;
		}
		#endregion
		#region Screen Unloading and Reloading

		/// <summary>
		/// Unload
		/// </summary>
		public void Unload() {
			// Unloads this control's own canvas.
			Unload(contentCanvas);
		}

		/// <summary>
		/// Unload all the elements of the given canvas and release the screen resources
		/// </summary>
		public void Unload(Canvas pContentCanvas) {
			// Releases a canvas: children are unloaded and removed last to first, buttons empty
			// their inner canvas first, then the border brush, mouse handlers and bindings are
			// released. Nested calls repeat the background, handler and binding steps on this
			// control.
			try {
				baseControl.Background = Brushes.Black;

				//Unload the children, starting from the last one
				try {
					// Taking the last child keeps the index valid as the collection shrinks; the
					// inner try lets the release steps below run even if a child's Unload throws,
					// though the remaining children then stay on the canvas.
					while (pContentCanvas.Children.Count > 0) {
						UIElement lastItem = pContentCanvas.Children[pContentCanvas.Children.Count - 1];

						switch (lastItem.GetType().Name) {
							case "LabelElement":
								((LabelElement)lastItem).Unload();
								break;
							case "LabelCharElement":
								((LabelCharElement)lastItem).Unload();
								break;
							case "ButtonElement":
								// The button's inner canvas is emptied before the button itself
								// unloads.
								Unload(((ButtonElement)lastItem).contentCanvas);
								((ButtonElement)lastItem).Unload();
								break;
							case "SelectionButtonElement":
								Unload(((SelectionButtonElement)lastItem).contentCanvas);
								((SelectionButtonElement)lastItem).Unload();
								break;
							case "PictureElement":
								((PictureElement)lastItem).Unload();
								break;
							case "ProgressbarElement":
								((ProgressbarElement)lastItem).Unload();
								break;
							case "SliderElement":
								((SliderElement)lastItem).Unload();
								break;
							case "AnimationElement":
								((AnimationElement)lastItem).Unload();
								break;
							case "InputboxElement":
								((InputboxElement)lastItem).Unload();
								break;
							case "DateTimeElement":
								((DateTimeElement)lastItem).Unload();
								break;
						}

						pContentCanvas.Children.RemoveAt(pContentCanvas.Children.Count - 1);
					}
				}
				catch (Exception ex) {
					GigaTouchGlobal.WriteException(ex);
				}

				if (selectedBorder != null) {
					// A null brush hides the border until Init sets it again.
					selectedBorder.BorderBrush = null;
				}

				//Event handling disattach
				baseControl.MouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(baseControl_MouseLeftButtonUp);
				// Removing the handlers undoes Init, so an unloaded screen no longer reacts to
				// clicks until Init runs again.
				baseControl.MouseEnter -= new System.Windows.Input.MouseEventHandler(baseControl_MouseEnter);
				baseControl.MouseLeave -= new System.Windows.Input.MouseEventHandler(baseControl_MouseLeave);
				baseControl.MouseDoubleClick -= new System.Windows.Input.MouseButtonEventHandler(baseControl_MouseDoubleClick);
				baseControl.MouseRightButtonUp -= new System.Windows.Input.MouseButtonEventHandler(baseControl_MouseRightButtonUp);
				baseControl.SizeChanged -= new SizeChangedEventHandler(baseControl_SizeChanged);

				//Release the bindings
				BindingOperations.ClearAllBindings(baseControl);
				if (selectedBorder != null) {
					BindingOperations.ClearAllBindings(selectedBorder);
				}
				BindingOperations.ClearAllBindings(this);

				// Clears this control's own background; the black brush set above stays on
				// baseControl.
				this.Background = null;
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// CloseAnimations
		/// </summary>
		public GigaTouchGlobal.RetCodes CloseAnimations() {
			// Closes every animation on the top-level canvas; nested canvases are not searched.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				return CloseAnimations(contentCanvas);
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		private GigaTouchGlobal.RetCodes CloseAnimations(Canvas pContentCanvas) {
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (pContentCanvas != null && pContentCanvas.Children.Count > 0) {
					foreach (UIElement item in pContentCanvas.Children) {
						if (item.GetType().Name == "AnimationElement") {
							((AnimationElement)item).CloseAnimation();
						}
					}
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// ReloadAnimations
		/// </summary>
		public GigaTouchGlobal.RetCodes ReloadAnimations() {
			// Reloads every animation on the top-level canvas; nested canvases are not searched.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				return ReloadAnimations(contentCanvas);
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		private GigaTouchGlobal.RetCodes ReloadAnimations(Canvas pContentCanvas) {
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (pContentCanvas != null && pContentCanvas.Children.Count > 0) {
					foreach (UIElement item in pContentCanvas.Children) {
						if (item.GetType().Name == "AnimationElement") {
							((AnimationElement)item).ReloadAnimation();
						}
					}
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// ReloadMessages
		/// </summary>
		public GigaTouchGlobal.RetCodes ReloadMessages(XmlCommon_Messages pMessages, int pLanguageId) {
			// Refreshes message texts from pMessages for the given language across the canvas
			// tree.
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				return ReloadMessages(contentCanvas, pMessages, pLanguageId);
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}

		/// <summary>
		/// An id of -1 means no message and keeps the current text; buttons and selection buttons
		/// refresh normal and caps texts and then recurse, while labels refresh their own text.
		/// </summary>
		private GigaTouchGlobal.RetCodes ReloadMessages(Canvas pContentCanvas, XmlCommon_Messages pMessages, int pLanguageId) {
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try {
				if (pContentCanvas != null && pContentCanvas.Children.Count > 0) {
					foreach (UIElement item in pContentCanvas.Children) {
						switch (item.GetType().Name) {
							case "ButtonElement":
								if (((ButtonElement)item).TextId != -1) {
									((ButtonElement)item).Text = pMessages.GetText(((ButtonElement)item).TextId, pLanguageId);
								}
								if (((ButtonElement)item).CapsTextId != -1) {
									((ButtonElement)item).CapsText = pMessages.GetText(((ButtonElement)item).CapsTextId, pLanguageId);
								}
								retCode = ReloadMessages(((ButtonElement)item).contentCanvas, pMessages, pLanguageId);
								break;
							case "SelectionButtonElement":
								if (((SelectionButtonElement)item).TextId != -1) {
									((SelectionButtonElement)item).Text = pMessages.GetText(((SelectionButtonElement)item).TextId, pLanguageId);
								}
								if (((SelectionButtonElement)item).CapsTextId != -1) {
									((SelectionButtonElement)item).CapsText = pMessages.GetText(((SelectionButtonElement)item).CapsTextId, pLanguageId);
								}
								retCode = ReloadMessages(((SelectionButtonElement)item).contentCanvas, pMessages, pLanguageId);
								break;
							case "LabelElement":
								if (((LabelElement)item).TextId != -1) {
									((LabelElement)item).Text = pMessages.GetText(((LabelElement)item).TextId, pLanguageId);
								}
								break;
						}
					}
				}
			}
			catch (Exception ex) {
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}
		#endregion
		#region Event Raising

		/// <summary>
		/// Each raiser copies the event to a local before the null test, so a handler removed
		/// between test and call cannot cause a null invocation; handler exceptions are logged, not
		/// thrown.
		/// </summary>
		public virtual void OnScreenSelected(ScreenSelectedOrUpdatedEventArgs e) {
			try {
				EventHandler<ScreenSelectedOrUpdatedEventArgs> handler = ScreenSelectedOrUpdated;
				if (handler != null) {
					handler(this, e);
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Public and virtual so hosts or derived controls can raise the event; the handlers in
		/// this class invoke the events directly instead.
		/// </summary>
		public virtual void OnPreviewObjectValueChanged(PreviewObjectValueChangedEventArgs e) {
			try {
				EventHandler<PreviewObjectValueChangedEventArgs> handler = PreviewObjectValueChanged;
				if (handler != null) {
					handler(this, e);
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public virtual void OnPreviewObjectDoubleClick(PreviewObjectClickedEventArgs e) {
			try {
				EventHandler<PreviewObjectClickedEventArgs> handler = PreviewObjectDoubleClicked;
				if (handler != null) {
					handler(this, e);
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public virtual void OnPreviewObjectRightClick(PreviewObjectClickedEventArgs e) {
			try {
				EventHandler<PreviewObjectClickedEventArgs> handler = PreviewObjectRightClick;
				if (handler != null) {
					handler(this, e);
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public virtual void OnPreviewObjectDropped(PreviewObjectDroppedEventArgs e) {
			try {
				EventHandler<PreviewObjectDroppedEventArgs> handler = PreviewObjectDrop;
				if (handler != null) {
					handler(this, e);
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public virtual void OnRssLabelCreated(RssLabelCreatedEventArgs e) {
			try {
				EventHandler<RssLabelCreatedEventArgs> handler = RssLabelCreated;
				if (handler != null) {
					handler(this, e);
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public virtual void OnDateTimeCreated(DateTimeCreatedEventArgs e) {
			try {
				EventHandler<DateTimeCreatedEventArgs> handler = DateTimeCreated;
				if (handler != null) {
					handler(this, e);
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public virtual void OnAnimationEnded(EventArgs e) {
			try {
				EventHandler<EventArgs> handler = AnimationEnded;
				if (handler != null) {
					handler(this, e);
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public virtual void OnScreenMouseMove(MousePositionEventArgs e) {
			try {
				EventHandler<MousePositionEventArgs> handler = ScreenMouseMove;
				if (handler != null) {
					handler(this, e);
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		public virtual void OnScreenMouseExit(EventArgs e) {
			try {
				EventHandler<EventArgs> handler = ScreenMouseExit;
				if (handler != null) {
					handler(this, e);
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}
		#endregion
		#region Drag&Drop Handling

		/// <summary>
		/// Accepts only file drops, without format conversion; whether the single dragged file
		/// qualifies is decided now and kept in allowObjectDrop until the drop.
		/// </summary>
		private void baseControl_DragEnter(object sender, DragEventArgs e) {
			try {
				e.Effects = DragDropEffects.None;

				//Only files can be dropped
				if (e.Data != null && e.Data.GetDataPresent(DataFormats.FileDrop, false)) {
					allowObjectDrop = AllowObjectDrop(e);
				}
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		private void baseControl_DragLeave(object sender, DragEventArgs e) {
		}

		private void baseControl_DragOver(object sender, DragEventArgs e) {
		}

		/// <summary>
		/// Child drop in the main preview: marks the drop as handled so the background drop that
		/// follows is skipped, and re-raises it with this control as sender.
		/// </summary>
		private void Object_PreviewObjectDrop(object sender, PreviewObjectDroppedEventArgs e) {
			if (interactionMode == PreviewElementPlacement.MainScreenPreview) {
				//The drop has been handled by a screen object
				preventBackgroundDropTrigger = true;
				PreviewObjectDrop(this, new PreviewObjectDroppedEventArgs(e.EditedObject, e.DroppedObject));
			}
		}

		/// <summary>
		/// Background drop: raised only if drag enter accepted the file, no child claimed the drop
		/// and this is the main preview; the path recorded at drag enter is sent with the screen
		/// definition.
		/// </summary>
		private void baseControl_Drop(object sender, DragEventArgs e) {
			try {
				if (allowObjectDrop && !preventBackgroundDropTrigger && interactionMode == PreviewElementPlacement.MainScreenPreview) {
					PreviewObjectDrop(this, new PreviewObjectDroppedEventArgs(thisObjectDefinition, draggedItemFullName));
				}

				//Restore drop state
				allowObjectDrop = false;
				// Both flags are reset after every drop, so each drag starts fresh.
				preventBackgroundDropTrigger = false;
			}
			catch (Exception ex) {
				GigaTouchGlobal.WriteException(ex);
			}
		}

		/// <summary>
		/// Checks that a single existing picture file is being dragged
		/// </summary>
		private bool AllowObjectDrop(DragEventArgs e) {
			// Accepts exactly one dragged file whose folder exists and whose extension is a
			// supported picture format; two or more files, or none, are refused.
			bool isDropAllowed = false;
			string[] droppedFiles = null;

			try {
				droppedFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
				if (droppedFiles != null && droppedFiles.Length == 1) {
					isDropAllowed = true;
					// The path is recorded before the checks below, so a refused file still
					// overwrites the previous path.
					draggedItemFullName = droppedFiles[0];

					// Only the containing folder's existence is checked here, not the file itself.
					if (!Directory.Exists(Path.GetDirectoryName(droppedFiles[0]))) {
						isDropAllowed = false;
					}

					if (!GigaTouchGlobal.IsSupportedPictureFormat(SystemUtil.GetFileExtension(draggedItemFullName))) {
						isDropAllowed = false;
					}
				}
			}
			catch (Exception ex) {
				// Any failure while reading the dragged data refuses the drop.
				GigaTouchGlobal.WriteException(ex);
				isDropAllowed = false;
			}

			return isDropAllowed;
		}
		#endregion
	}
}
