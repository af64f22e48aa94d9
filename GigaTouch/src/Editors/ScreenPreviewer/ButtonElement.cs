/*
 * A WPF user control that draws one touch button inside the screen previewer: its released and
 * pressed pictures, its caption, and any pictures and labels embedded in it. Image setters load
 * bitmaps and record their pixel sizes, and RefreshSizes turns the button size into control,
 * border and picture sizes. Mouse and drag handlers show the hover, selection and drag-over
 * borders, then report what happened through the internal preview events, tagged with the button's
 * object definition. Events from embedded children are passed on with the button's item and
 * keyboard added, and they set a flag so the button does not also treat the same click as its own
 * selection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.GigaTouchEventArgs;

namespace GigaTouch.Editors.ScreenPreviewer
{
    /// <summary>
    /// Interaction logic for ButtonElement.xaml
    /// </summary>
    public partial class ButtonElement : System.Windows.Controls.UserControl
    {
        //Local Variables
        ScreenElement.PreviewElementPlacement interactionMode = ScreenElement.PreviewElementPlacement.MainScreenPreview;
        /// <summary>
        /// Set by the full constructor.
        /// </summary>
        private decimal zoom = 1M;
        private string normalFullName = "";
        private string pressedFullName = "";
        /// <summary>
        /// Id of the last font accepted by the Font setter; -1 until a usable font is assigned.
        /// </summary>
        private int fontId = -1;
        private double buttonHeight;
        private double buttonWidth;
        private bool isVisible = true;
        private int languageId = -1;
        /// <summary>
        /// Only meaningful when brandType is Selection; the SelectionBrandId property hides it
        /// otherwise.
        /// </summary>
        private int selectionBrandId=-1;
        private string text = "";
        private string capsText = "";
        private int textId;
        private int capsTextId;
        /// <summary>
        /// True while the full constructor runs, so the image setters skip RefreshSizes and sizing
        /// is done once after every value is set.
        /// </summary>
        private bool initializing;
        private GigaTouchGlobal.BrandType brandType = GigaTouchGlobal.BrandType.None;
        private CategoryInfo categoryInfo = null;
        private BatteryPromoInfo batteryPromoInfo = null;
        private bool capsActive;
        /// <summary>
        /// Pixel sizes of the loaded released and pressed bitmaps, or 0 when no bitmap could be
        /// loaded; RefreshSizes uses them when the stretch mode is not Fill.
        /// </summary>
        double normalImageHeight;
        double normalImageWidth;
        double pressedImageHeight;
        double pressedImageWidth;
        private StateMachineObjectDefinition thisObjectDefinition;
        private bool isObjectSelected=false;
        private bool isMouseOverObject = false;
        private Uri fontURI;
        private FontElement font;
        /// <summary>
        /// Set when an embedded picture or label reports a click, so the next button-level click
        /// handler skips its own selection and event and then clears the flag.
        /// </summary>
        private Boolean preventClickOnButton = false;
        /// <summary>
        /// Result of the file check done on DragEnter, kept for the Drop handler and cleared after
        /// each drop.
        /// </summary>
        private Boolean allowObjectDrop = false;
        /// <summary>
        /// Full path of the single file seen on the last accepted or checked drag; passed with the
        /// drop event.
        /// </summary>
        private string draggedItemFullName = "";

        #region << Public Properties >>

        /// <summary>
        /// Touch button width
        /// </summary>
        public double SizeX { get => buttonWidth; set => buttonWidth = value; }
        /// <summary>
        /// Touch button height
        /// </summary>
        public double SizeY { get => buttonHeight; set => buttonHeight = value; }
        /// <summary>
        /// Touch button could be not enabled function of the selected keyboard
        /// </summary>
        public bool Enabled { get => IsEnabled; set => IsEnabled = value; }

        /// <summary>
        /// Indicate if button is a normal language button or not
        /// </summary>
        public bool IsLanguageButton
        {
            // Any value other than -1 counts as a language button, including 0.
            get
            {
                return languageId == -1 ? false : true;
            }
        }

        /// <summary>
        /// plusibility for a button to have a language id meaning this button is a language button
        /// </summary>
        public int LanguageId { get => languageId; set => languageId = value; }

        /// <summary>
        /// Buton background color
        /// </summary>
        public System.Drawing.Color BackColor
        {
            get
            {
                // Expects Background to be a SolidColorBrush; the cast throws for any other brush
                // type. The WPF color is copied channel by channel into a System.Drawing color,
                // alpha included.
                System.Windows.Media.Color backColor = ((System.Windows.Media.SolidColorBrush)Background).Color;
                return System.Drawing.Color.FromArgb(backColor.A, backColor.R, backColor.G, backColor.B);
            }
            set
            {
                // A new brush is built on each set, so later changes to the old brush do not
                // affect the button.
                Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(value.A, value.R, value.G, value.B));
            }
        }

        /// <summary>
        /// Pressed picture full name
        /// </summary>
        public string PressedImageFullName
        {
            // Holds the last assigned path, which can be "", null or a path whose bitmap failed to
            // load.
            get => pressedFullName;
            set
            {
                try
                {
                    if (value != null)
                    {
                        BitmapSource bs = null;
                        // A null bitmap here means the file could not be loaded; the sizes drop to
                        // 0 so RefreshSizes places an empty picture rather than keeping old
                        // dimensions.
                        bs = GTGlobal.ImageManager.GetBitmapSourceFromFullName(value);
                        if(bs==null)
                        {
                            pressedImageWidth = 0;
                            pressedImageHeight = 0;
                        }
                        else
                        {
                            pressedImageHeight = bs.PixelHeight;
                            pressedImageWidth = bs.PixelWidth;
                        }
                        pressedImage.Source = bs;
                        // During construction sizing waits for the single RefreshSizes call at the
                        // end of the constructor.
                        if (!initializing)
                        {
                            RefreshSizes();
                        }
                    }
                    else
                    {
                        // A null path clears the picture but leaves the recorded pixel sizes and
                        // the layout unchanged.
                        pressedImage.Source = null;
                    }
                    // Stored only after the load succeeds; if an exception is thrown first it is
                    // logged and the previous path stays.
                    pressedFullName = value;
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// pressed image name only (extracted from pressed image full name)
        /// </summary>
        public string PressedImageName
        {
            // Path.GetFileName keeps the last segment, so "imgs\\ok_down.png" gives "ok_down.png";
            // a null path passes the check and returns null.
            get { if (pressedFullName != "") return Path.GetFileName(pressedFullName); else return ""; }
        }

        /// <summary>
        /// Released or normal picture full name
        /// </summary>
        public string NormalImageFullName
        {
            get => normalFullName;
            set
            {
                try
                {
                    if (value != null)
                    {
                        BitmapSource bs = null;
                        // Same loading and size rules as the pressed image setter, but for the
                        // released picture.
                        bs = GTGlobal.ImageManager.GetBitmapSourceFromFullName(value);
                        if (bs == null)
                        {
                            normalImageWidth = 0;
                            normalImageHeight = 0;
                        } else
                        {
                            normalImageHeight = bs.PixelHeight;
                            normalImageWidth = bs.PixelWidth;
                        }
                        releasedImage.Source = bs;
                        // Only a pressed name equal to "" is replaced; a null pressed name is left
                        // alone. The constructor always sets the pressed name first, to a path or
                        // null, so this copy applies to later assignments, such as on a control
                        // built with the default constructor.
                        if (PressedImageFullName == "")
                        {
                            //force setting of pressed image
                            PressedImageFullName = value;
                        }
                        if (!initializing)
                        {
                            RefreshSizes();
                        }
                    }
                    else
                    {
                        releasedImage.Source = null;
                    }
                    // As with the pressed image, the path is stored only after the steps above
                    // complete without an exception.
                    normalFullName = value;
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// normal image name only (extracted from normal image full name)
        /// </summary>
        public string NormalImageName
        {
            // Same rule as PressedImageName: "" gives "", null gives null.
            get { if (normalFullName != "") return Path.GetFileName(normalFullName); else return ""; }
        }

        /// <summary>
        /// Text string text id
        /// </summary>
        public int TextId { get => textId; set => textId = value; }

        /// <summary>
        /// Caps Text string text id
        /// </summary>
        public int CapsTextId { get => capsTextId; set => capsTextId = value; }

        /// <summary>
        /// Text shown on the button
        /// </summary>
        public string Text
        {
            get => text;
            // Re-assigning CapsLockActive with its current value refreshes innerBlock, so a new
            // Text shows at once when caps is off and is only stored when caps is on.
            set
            {
                text = value;
                CapsLockActive = capsActive;
            }
        }

        /// <summary>
        /// Text shown on the button when shift is active
        /// </summary>
        public string CapsText
        {
            get => capsText;
            // Same refresh as Text; for example with caps off, setting CapsText to "A" re-shows
            // the plain text in innerBlock.
            set
            {
                capsText = value;
                CapsLockActive = capsActive;
            }
        }

        /// <summary>
        /// This property is used to know if text is activated or not (function of the language)
        /// </summary>
        public bool CapsLockActive
        {
            get => capsActive;
            // innerBlock shows capsText when true and text when false; nothing else changes.
            set
            {
                capsActive = value;
                innerBlock.Text = (value) ? capsText : text;
            }
        }

        /// <summary>
        /// Copies the font's family, scaled size, weight, style and brush to innerBlock and
        /// innerLabel, and decorations to innerBlock only. A null font, or one with no Family, is
        /// ignored and the previous font, fontId and fontURI stay. Size is multiplied by
        /// DpiXFactor, so a size of 12 with a factor of 1.25 gives 15.
        /// </summary>
        public FontElement Font
        {
            get => font;
            set
            {
                if (value!=null && value.Family != null)
                {
                    fontId = value.Id;
                    innerBlock.FontFamily = value.Family;
                    innerBlock.FontSize = value.Size * GTGlobal.ImageManager.DpiXFactor;
                    innerBlock.FontWeight = value.Weight;
                    innerBlock.FontStyle = value.Style;
                    innerBlock.Foreground = value.ForeColorBrush;
                    innerBlock.TextDecorations = value.Decorations;

                    innerLabel.FontFamily = value.Family;
                    innerLabel.FontSize = value.Size * GTGlobal.ImageManager.DpiXFactor;
                    innerLabel.FontWeight = value.Weight;
                    innerLabel.FontStyle = value.Style;
                    innerLabel.Foreground = value.ForeColorBrush;

                    fontURI = value.FontURI;

                    font = value;

                }
            }
        }

        /// <summary>
        /// Size and position of innerLabel on the canvas; the getters truncate to int, so a width
        /// of 40.7 reads as 40.
        /// </summary>
        public int TextSizeX { get => (int)innerLabel.Width; set => innerLabel.Width = value; }
        public int TextSizeY { get => (int)innerLabel.Height; set => innerLabel.Height = value; }
        public int TextPosX { get => (int)Canvas.GetLeft(innerLabel); set => Canvas.SetLeft(innerLabel, value); }
        public int TextPosY { get => (int)Canvas.GetTop(innerLabel); set => Canvas.SetTop(innerLabel, value); }

        /// <summary>
        /// Picture scaling mode
        /// </summary>
        public Stretch StretchMode
        {
            // Reads the released picture only; the setter always keeps both pictures on the same
            // mode, and RefreshSizes branches on it.
            get
            {
                return releasedImage.Stretch;
            }
            set
            {
                releasedImage.Stretch = value;
                pressedImage.Stretch = value;
            }
        }

        /// <summary>
        /// A plain stored value; SelectionBrandId depends on it being Selection.
        /// </summary>
        public BrandType BrandType
        {
            get
            {
                return brandType;
            }
            set
            {
                brandType = value;
            }
        }

        /// <summary>
        /// The getter returns -1 and the setter ignores the value unless brandType is Selection.
        /// The constructor writes the field directly, so an id given there is kept and shows up if
        /// the brand type later becomes Selection.
        /// </summary>
        public int SelectionBrandId
        {
            get
            {
                if (brandType != BrandType.Selection) return -1;
                else return selectionBrandId;
            }
            set
            {
                if (brandType == BrandType.Selection)
                    selectionBrandId = value;
            }
        }

        public CategoryInfo CategoryInfo
        {
            // When nothing is stored, each read returns a new placeholder with id -1 and type
            // None; changes made to that placeholder are not kept.
            get
            {
                if (categoryInfo == null)
                {
                    return new CategoryInfo(-1, GigaTouchGlobal.CategoryInfoType.None);
                }
                return categoryInfo;
            }
            set
            {
                categoryInfo = value;
            }
        }

        public BatteryPromoInfo BatteryPromoInfo
        {
            // Same placeholder rule as CategoryInfo: id -1, type None, rebuilt on every read while
            // the field is null.
            get
            {
                if (batteryPromoInfo == null)
                {
                    return new BatteryPromoInfo(-1, GigaTouchGlobal.BatteryPromoInfoType.None);
                }
                return batteryPromoInfo;
            }
            set
            {
                batteryPromoInfo = value;
            }
        }

        /// <summary>
        /// Determines button is visible
        /// </summary>
        public new bool IsVisible
        {
            // Hides UIElement.IsVisible; a hidden button is drawn at 10% opacity instead of being
            // removed, so it stays on the preview and can still be hit-tested and selected.
            get
            {
                return isVisible;
            }
            set
            {
                isVisible = value;
                if (isVisible)
                {
                    Opacity = 1;
                }
                else
                {
                    Opacity = 0.1;
                }
            }
        }

        public StateMachineObjectDefinition ObjectDefinition
        {
            // Read-only; set once by the full constructor and attached to every event this control
            // raises.
            get
            {
                return thisObjectDefinition;
            }
        }

        /// <summary>
        /// Shows or hides the selection border; Hidden keeps the border's layout space.
        /// </summary>
        public bool IsObjectSelected { get => isObjectSelected;
            set
            {
                isObjectSelected = value;
                if(value)
                {
                    selectedBorder.Visibility = Visibility.Visible;
                }
                else
                {
                    selectedBorder.Visibility = Visibility.Hidden;
                }

            }
        }
        /// <summary>
        /// Shows or hides the hover border, again using Hidden rather than Collapsed.
        /// </summary>
        public bool IsMouseOverObject { get => isMouseOverObject;
            set
            {
                isMouseOverObject = value;
                if (value)
                {
                    mouseOverBorder.Visibility = Visibility.Visible;
                }
                else
                {
                    mouseOverBorder.Visibility = Visibility.Hidden;
                }
            }
        }
        #endregion << Public Properties >>

        #region << Public Events>>
        /// <summary>
        /// Raised for hover changes, selections and property changes forwarded from embedded
        /// children.
        /// </summary>
        internal event EventHandler<PreviewObjectValueChangedEventArgs> PreviewObjectValueChanged;

        /// <summary>
        /// The handler list is copied to a local before the null check, so an unsubscribe between
        /// the check and the call cannot leave a null delegate; exceptions thrown by handlers are
        /// logged, not passed on.
        /// </summary>
        internal virtual void OnPreviewObjectValueChanged(PreviewObjectValueChangedEventArgs e)
        {
            try
            {
                var propertyChangedEvent = PreviewObjectValueChanged;

                if (propertyChangedEvent != null)
                {
                    propertyChangedEvent(this, e);

                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }

        /// <summary>
        /// Raised when the button or one of its embedded children is double-clicked.
        /// </summary>
        internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectDoubleClicked;

        /// <summary>
        /// Same copy-then-invoke and logging pattern as OnPreviewObjectValueChanged.
        /// </summary>
        internal virtual void OnPreviewObjectDoubleClick(PreviewObjectClickedEventArgs e)
        {
            try
            {
                var propertyChangedEvent = PreviewObjectDoubleClicked;

                if (propertyChangedEvent != null)
                {
                    propertyChangedEvent(this, e);

                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }

        /// <summary>
        /// Raised on a right-button release on the button or an embedded child.
        /// </summary>
        internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectRightClick;

        /// <summary>
        /// Same copy-then-invoke and logging pattern as the other raise helpers.
        /// </summary>
        internal virtual void OnPreviewObjectRightClick(PreviewObjectClickedEventArgs e)
        {
            try
            {
                var propertyChangedEvent = PreviewObjectRightClick;

                if (propertyChangedEvent != null)
                {
                    propertyChangedEvent(this, e);

                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }

        /// <summary>
        /// Raised when a single supported picture file is dropped on the button in the main
        /// preview.
        /// </summary>
        internal event EventHandler<PreviewObjectDroppedEventArgs> PreviewObjectDrop;

        /// <summary>
        /// Same copy-then-invoke and logging pattern as the other raise helpers.
        /// </summary>
        internal virtual void OnPreviewObjectDropped(PreviewObjectDroppedEventArgs e)
        {
            try
            {
                var propertyChangedEvent = PreviewObjectDrop;

                if (propertyChangedEvent != null)
                {
                    propertyChangedEvent(this, e);

                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }
        #endregion << Public Events>>

        #region << Constructors >>
        /// <summary>
        /// Basic constructor
        /// </summary>
        public ButtonElement()
        {
            // Leaves every field at its declared default: no images, no object definition and
            // MainScreenPreview interaction.
            InitializeComponent();
        }

        /// <summary>
        /// constructor containing object initialization
        /// </summary>
        /// <param name="pPressedPicturePath">Folder containing Pressed picture</param>
        /// <param name="pPressedPictureName">Pressed picture filename only</param>
        /// <param name="pUnpressedPicturePath">Folder containing normal or unpressed picture</param>
        /// <param name="pUnpressedPictureName">Normal or unpressed picture file name</param>
        /// <param name="pText">Text inside button</param>
        /// <param name="pTextId">Language Id for text inside button</param>
        /// <param name="pCapsText">Alternate text with CapsLock activated inside button</param>
        /// <param name="pCapsTextId">Language Id for alternate text with CapsLock activated inside button</param>
        /// <param name="pFont">Text font settings</param>
        /// <param name="pTextPosX">Text Horizontal position</param>
        /// <param name="pTextPosY">Text vertical position</param>
        /// <param name="pTextSizeX">Text bouding horizontal size</param>
        /// <param name="pTextSizeY">Text bounding vertical size</param>
        /// <param name="pSizeX">Button width</param>
        /// <param name="pSizeY">Button height</param>
        /// <param name="pEnabled">Button is enabled or not</param>
        /// <param name="pIsVisible">Button is visible or not</param>
        /// <param name="pStretchMode">Picture scaling mode</param>
        /// <param name="pBackcolor">Background Color</param>
        /// <param name="pThisObjectDefinition">Object definition element</param>
        /// <param name="pZoom">Document zoom factor</param>
        /// <param name="pInteractionMode">Object interaction mode between it and document</param>
        /// <param name="pLanguageId">Language id in case of a language button</param>
        /// <param name="pBrandType">Brand Type in case of language button, cms button...</param>
        /// <param name="pSelectionBrandId">Language id of brand image pressed by this button</param>
        public ButtonElement(string pPressedPicturePath, string pPressedPictureName, string pUnpressedPicturePath, string pUnpressedPictureName, int pTextId, string pText, int pCapsTextId, string pCapsText, FontElement pFont, int pTextPosX, int pTextPosY, int pTextSizeX, int pTextSizeY, int pSizeX, int pSizeY, bool pEnabled, bool pIsVisible, System.Windows.Media.Stretch pStretchMode, System.Drawing.Color pBackcolor, StateMachineObjectDefinition pThisObjectDefinition, decimal pZoom, ScreenElement.PreviewElementPlacement pInteractionMode, List<PictureElement> picBoxes, List<LabelElement> labels, int pLanguageId, BrandType pBrandType, int pSelectionBrandId, CategoryInfo pCategoryInfo, BatteryPromoInfo pBatteryPromoInfo)
        {
            // The XAML parts must exist before any property setter below touches innerBlock, the
            // images or the borders.
            InitializeComponent();
            initializing = true;

            thisObjectDefinition = pThisObjectDefinition;

            interactionMode = pInteractionMode;

            // Size and stretch mode are set before the images so that any sizing inside the image
            // setters would already see them; while initializing is true those setters skip
            // sizing.
            SizeX = pSizeX;
            SizeY = pSizeY;
            zoom = pZoom;
            StretchMode = pStretchMode;

            // Folder and file name are joined with a backslash; a null file name clears the
            // picture instead.
            if (pPressedPictureName != null)
            {
                PressedImageFullName = pPressedPicturePath + "\\" + pPressedPictureName;
            }
            else
            {
                PressedImageFullName = null;
            }
            if (pUnpressedPictureName != null)
            {
                NormalImageFullName = pUnpressedPicturePath + "\\" + pUnpressedPictureName;
            }
            else
            {
                NormalImageFullName = null;
            }
            BackColor = pBackcolor;
            // The ids go straight to the fields; Text and CapsText go through their setters, and
            // capsActive is still false, so innerBlock ends up showing the plain text.
            textId = pTextId;
            capsTextId = pCapsTextId;
            Text = pText;
            Font = pFont;
            CapsText = pCapsText;
            TextPosX = pTextPosX;
            TextPosY = pTextPosY;
            TextSizeX = pTextSizeX;
            TextSizeY = pTextSizeY;
            Enabled = pEnabled;
            IsVisible = pIsVisible;
            // These go straight to the fields, bypassing the SelectionBrandId setter's brand-type
            // check.
            languageId = pLanguageId;
            brandType = pBrandType;
            selectionBrandId = pSelectionBrandId;
            categoryInfo = pCategoryInfo;
            batteryPromoInfo = pBatteryPromoInfo;


            // The single sizing pass, run after size, stretch mode and both images are known.
            RefreshSizes();

            if (picBoxes != null)
            {
                // Each embedded picture goes on the content canvas at its own PosX/PosY, and its
                // events are routed through this button so listeners see the button as the parent
                // object.
                foreach (PictureElement pictureON in picBoxes)
                {
                    contentCanvas.Children.Add(pictureON);
                    pictureON.PreviewObjectValueChanged += Object_PreviewObjectValueChanged;
                    pictureON.PreviewObjectDoubleClicked += Object_PreviewObjectDoubleClicked;
                    pictureON.PreviewObjectRightClick += Object_PreviewObjectRightClick;

                    Canvas.SetLeft(pictureON, pictureON.PosX);
                    Canvas.SetTop(pictureON, pictureON.PosY);
                }

            }

            if (labels != null)
            {
                // Labels get the same placement and event wiring as the embedded pictures.
                foreach (LabelElement labelON in labels)
                {
                    contentCanvas.Children.Add(labelON);
                    labelON.PreviewObjectValueChanged += Object_PreviewObjectValueChanged;
                    labelON.PreviewObjectDoubleClicked += Object_PreviewObjectDoubleClicked;
                    labelON.PreviewObjectRightClick += Object_PreviewObjectRightClick;

                    Canvas.SetLeft(labelON, labelON.PosX);
                    Canvas.SetTop(labelON, labelON.PosY);
                }


            }
            // Hides the selection border before initializing ends; the three border brushes come
            // from the shared global brushes.
            IsObjectSelected = false;
            initializing = false;
            selectedBorder.BorderBrush = GigaTouchGlobal.SelectedBrush;
            mouseOverBorder.BorderBrush = GigaTouchGlobal.MouseOverBrush;
            dragOverBorder.BorderBrush = GigaTouchGlobal.DragOverBrush;
        }
        #endregion << Constructors >>

        #region << Control methods >>
        /// <summary>
        /// Reinitialize control inner behaviour, essentially control size
        /// </summary>
        private void RefreshSizes()
        {
            // Sizes the control, the three borders and both pictures from buttonWidth and
            // buttonHeight scaled by the image manager's DPI factors. With Fill both pictures
            // cover the whole button. Otherwise each keeps its pixel size and is placed against
            // the bottom-right corner; for example, a 100x50 button with factors of 1 and an 80x40
            // picture gives left 20 and top 10.
            double verticalDisplacement=0;
            double horizontalDisplacement = 0;
            double canvasMeasure = 0;
            double imageMeasure = 0;

            // Width uses the X factor and height the Y factor; the borders below follow the same
            // rule so they outline the whole button.
            this.Width = buttonWidth * GigaTouch.GTGlobal.ImageManager.DpiXFactor;
            this.Height = buttonHeight * GigaTouch.GTGlobal.ImageManager.DpiYFactor;

            selectedBorder.Width = buttonWidth * GigaTouch.GTGlobal.ImageManager.DpiXFactor;
            selectedBorder.Height = buttonHeight * GigaTouch.GTGlobal.ImageManager.DpiYFactor;

            mouseOverBorder.Width = buttonWidth * GigaTouch.GTGlobal.ImageManager.DpiXFactor;
            mouseOverBorder.Height = buttonHeight * GigaTouch.GTGlobal.ImageManager.DpiYFactor;

            dragOverBorder.Width = buttonWidth * GigaTouch.GTGlobal.ImageManager.DpiXFactor;
            dragOverBorder.Height = buttonHeight * GigaTouch.GTGlobal.ImageManager.DpiYFactor;

            if (StretchMode == Stretch.Fill)
            {
                // In Fill mode only the top is reset to 0; the left offset is left as it was.
                releasedImage.Height = buttonHeight * GigaTouch.GTGlobal.ImageManager.DpiYFactor;
                releasedImage.Width = buttonWidth * GigaTouch.GTGlobal.ImageManager.DpiXFactor;
                pressedImage.Height = buttonHeight * GigaTouch.GTGlobal.ImageManager.DpiYFactor;
                pressedImage.Width = buttonWidth * GigaTouch.GTGlobal.ImageManager.DpiXFactor;
                verticalDisplacement = 0;
                Canvas.SetTop(releasedImage, verticalDisplacement);
                Canvas.SetTop(pressedImage, verticalDisplacement);
            }
            else
            {
                // Natural bitmap sizes; a picture that failed to load is 0 by 0 and is placed at
                // the corner.
                releasedImage.Height = normalImageHeight;
                releasedImage.Width = normalImageWidth;
                pressedImage.Height = pressedImageHeight;
                pressedImage.Width = pressedImageWidth;

                // Left = scaled button width minus picture width; a picture wider than the button
                // gets a negative left and sticks out past the left edge.
                canvasMeasure = buttonWidth * GigaTouch.GTGlobal.ImageManager.DpiYFactor;
                imageMeasure = normalImageWidth;
                Canvas.SetLeft(releasedImage, canvasMeasure-imageMeasure);

                canvasMeasure = buttonWidth * GigaTouch.GTGlobal.ImageManager.DpiYFactor;
                imageMeasure = pressedImageWidth;
                Canvas.SetLeft(pressedImage, canvasMeasure - imageMeasure);


                // Top = scaled button height minus picture height, which keeps the picture's
                // bottom edge on the button's bottom edge.
                verticalDisplacement = buttonHeight * GigaTouch.GTGlobal.ImageManager.DpiYFactor;
                imageMeasure = normalImageHeight;

                Canvas.SetTop(releasedImage, verticalDisplacement - imageMeasure);

                verticalDisplacement = buttonHeight * GigaTouch.GTGlobal.ImageManager.DpiYFactor;
                imageMeasure = pressedImageHeight;

                Canvas.SetTop(pressedImage, verticalDisplacement - imageMeasure);

            }
        }

        /// <summary>
        /// Hover feedback is only given in the main preview; elsewhere entering the button does
        /// nothing.
        /// </summary>
        private void baseControl_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                if(interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    IsMouseOverObject = true;
                    // The event is raised directly, not through OnPreviewObjectValueChanged, so
                    // any exception is caught and logged here.
                    this.PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(true, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Mirrors MouseEnter: clears the hover border and reports the new state under the same
        /// "ObjectMouseOver" tag.
        /// </summary>
        private void baseControl_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    IsMouseOverObject = false;
                    this.PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(false, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Skips one click after an embedded child consumed it, then clears the flag whatever
        /// happened. Outside the main preview the selection is left alone but the event still
        /// reports the current isObjectSelected.
        /// </summary>
        private void baseButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!preventClickOnButton)
                {
                    if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                    {
                        IsObjectSelected = true;
                    }
                    this.PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(true, isObjectSelected, "ObjectSelected", thisObjectDefinition));
                }
                preventClickOnButton = false;

            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Same logic as baseButton_Click for a left-button release on the control; whichever
        /// handler runs first after a child click consumes the flag.
        /// </summary>
        private void baseControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (!preventClickOnButton)
                {
                    if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                    {
                        IsObjectSelected = true;
                    }
                        this.PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(true, isObjectSelected, "ObjectSelected", thisObjectDefinition));
                }
                preventClickOnButton = false;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Double-click selects in the main preview and raises PreviewObjectDoubleClicked for the
        /// button itself, unless a child already handled it.
        /// </summary>
        private void baseControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (!preventClickOnButton)
                {
                    if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                    {
                        IsObjectSelected = true;
                    }
                    this.PreviewObjectDoubleClicked(this, new PreviewObjectClickedEventArgs(thisObjectDefinition));
                }
                preventClickOnButton = false;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Right-button release follows the same flag and selection rules, then raises
        /// PreviewObjectRightClick for the button.
        /// </summary>
        private void baseControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (!preventClickOnButton)
                {
                    if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                    {
                        IsObjectSelected = true;
                    }
                    this.PreviewObjectRightClick(this, new PreviewObjectClickedEventArgs(thisObjectDefinition));
                }
                preventClickOnButton = false;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Only a Selection change from a child sets the flag; other child changes are forwarded
        /// without blocking the button's next click. The forwarded definition keeps the child's
        /// screen id and item and adds this button's item and keyboard as context.
        /// </summary>
        private void Object_PreviewObjectValueChanged(object sender, PreviewObjectValueChangedEventArgs e)
        {
            try
            {
                if (e.GenericEditedProperty == GenericStateMachineObjectAttributes.Selection)
                {
                    preventClickOnButton = true;
                }
                this.PreviewObjectValueChanged(sender, new PreviewObjectValueChangedEventArgs(e.NewValue, e.OldValue, e.SpecificEditedProperty, new StateMachineObjectDefinition(e.EditedObject.ScreenId, e.EditedObject.Item, thisObjectDefinition.Item, thisObjectDefinition.Keyboard)));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Any child double-click blocks the button's own next click handling and is passed on with
        /// the child kept as sender.
        /// </summary>
        private void Object_PreviewObjectDoubleClicked(object sender, PreviewObjectClickedEventArgs e)
        {
            try
            {
                preventClickOnButton = true;
                this.PreviewObjectDoubleClicked(sender, new PreviewObjectClickedEventArgs(new StateMachineObjectDefinition(e.EditedObject.ScreenId, e.EditedObject.Item, thisObjectDefinition.Item, thisObjectDefinition.Keyboard)));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Like the double-click forwarder, but the forwarded event uses this button as sender, not
        /// the child.
        /// </summary>
        private void Object_PreviewObjectRightClick(object sender, PreviewObjectClickedEventArgs e)
        {
            try
            {
                preventClickOnButton = true;
                this.PreviewObjectRightClick(this, new PreviewObjectClickedEventArgs(new StateMachineObjectDefinition(e.EditedObject.ScreenId, e.EditedObject.Item, thisObjectDefinition.Item, thisObjectDefinition.Keyboard)));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Swaps to the pressed picture while the left button is down, only when the button is
        /// enabled.
        /// </summary>
        private void releasedImage_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (IsEnabled)
            {
                releasedImage.Visibility = Visibility.Hidden;
                pressedImage.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Always restores the released picture, even when the button is disabled.
        /// </summary>
        private void pressedImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            releasedImage.Visibility = Visibility.Visible;
            pressedImage.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Resizes the canvas, both pictures and all three borders to the control's Width and
        /// Height whenever its size changes, whatever the stretch mode.
        /// </summary>
        private void baseControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            contentCanvas.Width = this.Width;
            releasedImage.Width = this.Width;
            pressedImage.Width = this.Width;
            selectedBorder.Width = this.Width;
            mouseOverBorder.Width = this.Width;
            dragOverBorder.Width = this.Width;

            contentCanvas.Height = this.Height;
            releasedImage.Height = this.Height;
            pressedImage.Height = this.Height;
            selectedBorder.Height = this.Height;
            mouseOverBorder.Height = this.Height;
            dragOverBorder.Height = this.Height;
        }

        /// <summary>
        /// Keeps both pictures' enabled state in step with the control.
        /// </summary>
        private void baseControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            releasedImage.IsEnabled = this.IsEnabled;
            pressedImage.IsEnabled = this.IsEnabled;
        }

        /// <summary>
        /// Detaches every handler named here, clears border brushes and bindings, and blanks both
        /// image names. Returns Ok, or the code WriteException gives back if a step throws, in
        /// which case the remaining steps are skipped.
        /// </summary>
        public GigaTouchGlobal.RetCodes Unload()
        {
            GigaTouchGlobal.RetCodes thisRet = RetCodes.Ok;
            try
            {
                baseControl.MouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(this.baseControl_MouseLeftButtonUp);
                baseControl.MouseEnter -= new System.Windows.Input.MouseEventHandler(this.baseControl_MouseEnter);
                baseControl.MouseLeave -= new System.Windows.Input.MouseEventHandler(this.baseControl_MouseLeave);
                baseControl.MouseDoubleClick -= new System.Windows.Input.MouseButtonEventHandler(this.baseControl_MouseDoubleClick);
                baseControl.MouseRightButtonUp -= new System.Windows.Input.MouseButtonEventHandler(this.baseControl_MouseRightButtonUp);
                baseControl.DragEnter -= new System.Windows.DragEventHandler(this.baseControl_DragEnter);
                baseControl.DragLeave -= new System.Windows.DragEventHandler(this.baseControl_DragLeave);
                baseControl.DragOver -= new System.Windows.DragEventHandler(this.baseControl_DragOver);
                baseControl.Drop -= new System.Windows.DragEventHandler(this.baseControl_Drop);
                baseControl.IsEnabledChanged -= new System.Windows.DependencyPropertyChangedEventHandler(this.baseControl_IsEnabledChanged);
                baseControl.SizeChanged -= new System.Windows.SizeChangedEventHandler(this.baseControl_SizeChanged);
                releasedImage.MouseLeftButtonDown -= new System.Windows.Input.MouseButtonEventHandler(this.releasedImage_MouseLeftButtonDown);
                pressedImage.MouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(this.pressedImage_MouseLeftButtonUp);

                selectedBorder.BorderBrush = null;
                mouseOverBorder.BorderBrush = null;
                dragOverBorder.BorderBrush = null;
                BindingOperations.ClearAllBindings(baseControl);
                BindingOperations.ClearAllBindings(contentCanvas);
                BindingOperations.ClearAllBindings(releasedImage);
                BindingOperations.ClearAllBindings(pressedImage);
                BindingOperations.ClearAllBindings(selectedBorder);
                BindingOperations.ClearAllBindings(mouseOverBorder);
                BindingOperations.ClearAllBindings(dragOverBorder);
                BindingOperations.ClearAllBindings(this);
                // Normal is blanked before pressed; the pressed name is still the old path at that
                // point, so the normal setter does not copy "" into it, and the next line clears
                // it.
                NormalImageFullName = "";
                PressedImageFullName = "";
            }
            catch (Exception ex)
            {
                thisRet = GigaTouchGlobal.WriteException(ex);
            }
            return thisRet;
        }

        /// <summary>
        /// The drop check is done once on entry and cached in allowObjectDrop; Effects is set to
        /// None here.
        /// </summary>
        private void baseControl_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    dragOverBorder.Visibility = Visibility.Visible;
                }
                e.Effects = DragDropEffects.None;

                if (e.Data != null)
                {
                    // Only file drops are checked; for any other data allowObjectDrop keeps its
                    // current value, which Drop and DragLeave do not reset except after a drop.
                    if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop, false))
                    {
                        allowObjectDrop = AllowObjectDrop(e);
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }


        /// <summary>
        /// Hides the drag border in every placement; the cached drop permission is left as is.
        /// </summary>
        private void baseControl_DragLeave(object sender, DragEventArgs e)
        {
            dragOverBorder.Visibility = Visibility.Hidden;
        }

        private void baseControl_DragOver(object sender, DragEventArgs e)
        {
        }


        /// <summary>
        /// Always hides the drag border. The event carries the path stored during DragEnter, and
        /// the permission is reset so the next drag must pass the check again.
        /// </summary>
        private void baseControl_Drop(object sender, DragEventArgs e)
        {
            try
            {
                dragOverBorder.Visibility = Visibility.Hidden;
                if (allowObjectDrop && interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    PreviewObjectDrop(this, new PreviewObjectDroppedEventArgs(thisObjectDefinition, draggedItemFullName));
                }
                allowObjectDrop = false;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// determines object drop is allowed
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private Boolean AllowObjectDrop(DragEventArgs e)
        {
            // Accepts exactly one dropped file whose folder exists and whose extension is a
            // supported picture format; two files, a missing folder or an unsupported extension
            // give false, and any exception is logged and also gives false.
            Boolean thisRet = false;
            String[] filesDropped = null;
            try
            {
                filesDropped = (String[])e.Data.GetData(System.Windows.DataFormats.FileDrop);
                if (filesDropped != null && filesDropped.Length == 1)
                {
                    thisRet = true;
                    // The path is stored before the checks, so a rejected file still replaces
                    // draggedItemFullName; Drop only uses it when the check passed.
                    draggedItemFullName = filesDropped[0];

                    if (!Directory.Exists(Path.GetDirectoryName(filesDropped[0])))
                    {
                        thisRet = false;
                    }
                    // The extension comes from SystemUtil.GetFileExtension and is tested with the
                    // global picture-format check; failing here rejects the drop even when the
                    // folder exists.
                    if(!(GigaTouchGlobal.IsSupportedPictureFormat(SystemUtil.GetFileExtension(draggedItemFullName))))
                    {
                        thisRet = false;
                    }
                }

            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
                thisRet = false;
            }
            return thisRet;
        }
        #endregion << Control methods >>
    }
}
