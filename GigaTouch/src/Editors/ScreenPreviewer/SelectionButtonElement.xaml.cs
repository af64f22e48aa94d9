/*
 * Shows a selection button in the screen editor's preview. It draws a selection picture with an
 * optional mask image on top, a text that switches between a normal and a caps form, and child
 * picture and label elements placed on its own canvas. Every constructor except the default one
 * goes through Common_SelectionButtonElement, then assigns TriadId and MaskFullName to load
 * bitmaps, and finally SelectionState to show or hide the mask. Mouse, click and file-drag input
 * on the control and on its children is re-raised as PreviewObjectValueChanged,
 * PreviewObjectDoubleClicked, PreviewObjectRightClick and PreviewObjectDrop for the designer. A
 * shared flag keeps one gesture on a child from also selecting the button. Unload detaches the
 * handlers and bindings and clears the pictures.
 */
namespace GigaTouch.Editors.ScreenPreviewer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using GigaTouch;
    using GigaTouch.GigaTouchEventArgs;

    /// <summary>
    /// Interaction logic for SelectionButtonElement.xaml
    /// </summary>
    public partial class SelectionButtonElement : UserControl
    {
        #region Fields.........................
        /// <summary>
        /// Hover tracking, the selection mark, the drag-over border and drop notification only
        /// happen when this equals MainScreenPreview. Click, double-click and right-click events
        /// are raised in every placement, but only MainScreenPreview marks the element as selected.
        /// </summary>
        private ScreenElement.PreviewElementPlacement interactionMode;

        /// <summary>
        /// Carried in every event this control raises, and read by Id. When a child event is
        /// forwarded, its Item and Keyboard are read, so a null here makes that forwarding throw;
        /// the handler's catch logs the error and the event is not raised.
        /// </summary>
        private StateMachineObjectDefinition thisObjectDefinition;

        private string text = "";           // Testo del selection button
        private string capsText = "";       // Testo del selection button maiuscolo

        /// <summary>
        /// Mirrored on screen by selectedBorder through IsObjectSelected. Within this control only
        /// initialization sets it back to false; the input handlers only ever set it to true.
        /// </summary>
        private bool isObjectSelected;
        private bool isMouseOverObject;

        private string selectionPictureFullName = "";  //  Name and extension of the selection picture
        /// <summary>
        /// TriadId joins this value to the built picture name with a backslash, so a path that
        /// already ends in a separator gives a doubled one.
        /// </summary>
        private string selectionPicturePath = "";   // Production path for the "Enabled" selection button picture

        private string maskFullName = "";           // Name and extension of the selection mask picture (if GigaBar object is masked)

        private System.Uri fontURI;

        /// <summary>
        /// Chooses which of text and capsText is shown in innerBlock. The Text and CapsText setters
        /// re-apply it, so the visible string follows whichever of the two was changed.
        /// </summary>
        private bool capsActive;

        /// <summary>
        /// Pixel size of the last bitmap loaded by SelectionPictureFullName. It is set to 0 when
        /// the loader returns null, and it keeps its old value when the name is set to null.
        /// </summary>
        private double selectionPictureWidth;
        private double selectionPictureHeight;

        /// <summary>
        /// Pixel size of the last mask bitmap, kept by the same rules as the selection picture
        /// size.
        /// </summary>
        private double maskWidth;
        private double maskHeight;

        /// <summary>
        /// -1 means no triad. The constructors only build a picture name when this is not -1 and
        /// the extension is not null.
        /// </summary>
        private int triadId = -1;
        private string pictureExtension = "";

        private int textId = -1;
        private int capsTextId;             // Text ID del selection button maiuscolo
        /// <summary>
        /// Has no property setter; only the masked and copy constructors assign it. In Masked mode
        /// UsedId reports it for the Disabled and Dispensing states.
        /// </summary>
        private int maskId = -1;
        private int fontId = -1;

        private GigaTouchGlobal.SelectionState selectionState;
        /// <summary>
        /// Hold the lists passed to the constructors. The reference is stored and each item is
        /// added to contentCanvas, so the caller's list and this control share the same element
        /// objects.
        /// </summary>
        private List<PictureElement> picBoxes;
        private List<LabelElement> labels;

        private FontElement font;

        /// <summary>
        /// Set to true when a child reports a Selection change, a double-click or a right-click.
        /// The next click, left-up, double-click or right-up handler on this control then skips its
        /// own event and clears the flag, so the suppression covers one handler run only.
        /// </summary>
        private bool preventClickOnButton;

        /// <summary>
        /// Triad builds the picture name from the current state. Masked always uses the Enabled
        /// picture and shows the mask image over it for the other states. The Used* properties also
        /// switch on this value.
        /// </summary>
        private GigaTouchGlobal.SelectionMode selectionPictureMode;

        private bool allowObjectDrop = false;   //  Indica se si può riportare su se stesso l'oggetto trascinato (posizionando il mouse sopra un oggetto già esistente)
        /// <summary>
        /// AllowObjectDrop fills this before it runs its checks, so it can hold the path of a
        /// rejected drag. Drop sends it only when allowObjectDrop is true.
        /// </summary>
        string draggedItemFullName = "";    //  Memorizza il percorso dell'oggetto trascinato sopra l'oggetto attuale
        #endregion

        #region Properties......................

        // 1 px is equal to 96 DPI XAML units
        public int SizeX
        {
            // Width is in device-independent units, so dividing by DpiXFactor and truncating gives
            // pixels. For example, Width 150 with a factor of 1.5 gives 100.
            get
            {
                //  Return the size in pixels
                return (int)(this.Width / GigaTouch.GTGlobal.ImageManager.DpiXFactor);
            }
            // Multiplies pixels by DpiXFactor: 100 px with a factor of 1.25 gives Width 125. The
            // SizeChanged handler then resizes the inner parts to match.
            set
            {
                //  The value was set in pixels
                this.Width = (value * GigaTouch.GTGlobal.ImageManager.DpiXFactor);
            }
        }

        // 1 px is equal to 96 DPI XAML units
        public int SizeY
        {
            // Same conversion as SizeX, using the vertical factor: Height 150 with DpiYFactor 1.5
            // gives 100 pixels.
            get
            {
                //  Return the size in pixels
                return (int)(this.Height / GigaTouch.GTGlobal.ImageManager.DpiYFactor);
            }
            // Converts pixels to units, for example 80 px at 1.25 gives Height 100. The change
            // reaches the canvas, images and borders through baseControl_SizeChanged.
            set
            {
                //  The value was set in pixels
                this.Height = (value * GigaTouch.GTGlobal.ImageManager.DpiYFactor);
            }
        }

        public int TextId
        {
            get { return textId; }
            set { textId = value; }
        }

        public int CapsTextId
        {
            get { return capsTextId; }
            set { capsTextId = value; }
        }

        public int TriadId
        {
            get { return triadId; }
            // Stores the id and then rebuilds the full picture name, which the
            // SelectionPictureFullName setter loads. In Triad mode the name depends on the current
            // selectionState, so the state and the mode must be set before this, as the
            // constructors do. Changing SelectionState or SelectionPictureMode later does not
            // rebuild the name; this setter has to be assigned again.
            set
            {
                triadId = value;
                switch (selectionPictureMode)
                {
                    case GigaTouchGlobal.SelectionMode.Triad:
                        SelectionPictureFullName = selectionPicturePath + @"\" + GigaTouchGlobal.BuildSelectionPictureName(value, selectionState, pictureExtension);
                        break;

                    case GigaTouchGlobal.SelectionMode.Masked:
                        // Masked mode always loads the Enabled picture. The Disabled and
                        // Dispensing looks come from the mask image shown on top of it.
                        SelectionPictureFullName = selectionPicturePath + @"\" + GigaTouchGlobal.BuildSelectionPictureName(value, GigaTouchGlobal.SelectionState.Enabled, pictureExtension);
                        break;
                }
            }
        }

        public int MaskId
        {
            get { return maskId; }
        }

        /// <summary>
        /// Setting this changes IsEnabled, which runs baseControl_IsEnabledChanged and passes the
        /// value on to both images.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return this.IsEnabled;
            }
            set
            {
                this.IsEnabled = value;
            }
        }

        public System.Drawing.Color BackColor
        {
            // The cast requires Background to be a SolidColorBrush, which the setter always
            // assigns. A null background makes the getter throw a NullReferenceException and
            // another brush type an InvalidCastException. The channels are copied one by one into
            // a System.Drawing.Color.
            get
            {
                Color retCol = ((SolidColorBrush)this.Background).Color;
                return System.Drawing.Color.FromArgb(retCol.A, retCol.R, retCol.G, retCol.B);
            }
            set
            {
                // Builds a new WPF brush from the ARGB channels, so later reads of the getter
                // succeed.
                this.Background = new SolidColorBrush(Color.FromArgb(value.A, value.R, value.G, value.B));
            }
        }

        public string SelectionPictureFullName
        {
            get
            {
                return selectionPictureFullName;
            }
            // Loads the bitmap through ImageManager, records its pixel size (0 by 0 when the
            // loader returns null) and shows it in SelectionImage. A null name only clears the
            // image and keeps the old size. If anything throws, the error is logged and the stored
            // name stays unchanged, because the field is assigned last. An empty string goes
            // through the loading branch, not the null branch.
            set
            {
                try
                {
                    //  Update the image shown in the editor
                    if (value != null)
                    {
                        BitmapSource bmpSource = null;

                        bmpSource = GigaTouch.GTGlobal.ImageManager.GetBitmapSourceFromFullName(value);

                        if (bmpSource != null)
                        {
                            // PixelWidth and PixelHeight are bitmap pixels, not device-independent
                            // units, so these values can differ from the control's Width and
                            // Height.
                            selectionPictureHeight = bmpSource.PixelHeight;
                            selectionPictureWidth = bmpSource.PixelWidth;
                        }
                        else
                        {
                            selectionPictureWidth = 0;
                            selectionPictureHeight = 0;
                        }

                        SelectionImage.Source = bmpSource;
                    }
                    else
                        SelectionImage.Source = null;

                    selectionPictureFullName = value;
                }
                catch (Exception e)
                {
                    GigaTouchGlobal.WriteException(e);
                }
            }
        }

        public string SelectionPictureName
        {
            get
            {
                // Path.GetFileName keeps the file name and its extension and drops the folder. It
                // returns null when the stored name is null, which happens after the setter
                // received null.
                return Path.GetFileName(selectionPictureFullName);
            }
        }

        public double SelectionPictureWidth
        {
            get { return selectionPictureWidth; }
        }

        public double SelectionPictureHeight
        {
            get { return selectionPictureHeight; }
        }

        public string MaskFullName
        {
            get
            {
                return maskFullName;
            }
            // Follows the same pattern as SelectionPictureFullName, but for SelectionMask and the
            // mask size fields. Whether the mask is visible is decided by SelectionState, not
            // here.
            set
            {
                try
                {
                    //  Update the image shown in the editor
                    if (value != null)
                    {
                        BitmapSource bmpSource = null;

                        bmpSource = GigaTouch.GTGlobal.ImageManager.GetBitmapSourceFromFullName(value);

                        if (bmpSource != null)
                        {
                            maskHeight = bmpSource.PixelHeight;
                            maskWidth = bmpSource.PixelWidth;
                        }
                        else
                        {
                            maskWidth = 0;
                            maskHeight = 0;
                        }

                        SelectionMask.Source = bmpSource;
                    }
                    else
                        SelectionMask.Source = null;

                    maskFullName = value;
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }
        }

        public string MaskName
        {
            get
            {
                return Path.GetFileName(maskFullName);
            }
        }

        public double MaskWidth
        {
            get { return maskWidth; }
        }

        public double MaskHeight
        {
            get { return maskHeight; }
        }

        public string UsedFullName
        {
            // Gives the file that defines the button's current look. In Triad mode that is always
            // the selection picture. In Masked mode it is the selection picture when the state is
            // Enabled and the mask when it is Disabled or Dispensing. For example, Masked with
            // Dispensing returns maskFullName. Any other mode or state returns the empty default.
            get
            {
                string fullfilename = "";

                switch (selectionPictureMode)
                {
                    case GigaTouchGlobal.SelectionMode.Triad:
                        fullfilename = selectionPictureFullName;
                        break;

                    case GigaTouchGlobal.SelectionMode.Masked:
                        switch (selectionState)
                        {
                            case GigaTouchGlobal.SelectionState.Enabled:
                                fullfilename = selectionPictureFullName;
                                break;

                            case GigaTouchGlobal.SelectionState.Disabled:
                            case GigaTouchGlobal.SelectionState.Dispensing:
                                fullfilename = maskFullName;
                                break;
                        }
                        break;
                }
                return fullfilename;
            }
        }

        public double UsedWidth
        {
            // Uses the same choice as UsedFullName, applied to the pixel widths. For example,
            // Masked with Disabled returns maskWidth, and an unmatched case returns 0.
            get
            {
                double retWidth = 0;
                switch (selectionPictureMode)
                {
                    case GigaTouchGlobal.SelectionMode.Triad:
                        retWidth = selectionPictureWidth;
                        break;

                    case GigaTouchGlobal.SelectionMode.Masked:
                        switch (selectionState)
                        {
                            case GigaTouchGlobal.SelectionState.Enabled:
                                retWidth = selectionPictureWidth;
                                break;

                            case GigaTouchGlobal.SelectionState.Disabled:
                            case GigaTouchGlobal.SelectionState.Dispensing:
                                retWidth = maskWidth;
                                break;
                        }
                        break;
                }
                return retWidth;
            }
        }

        public double UsedHeight
        {
            // Same choice again for the pixel heights: Triad, or Masked with Enabled, gives the
            // selection picture height. Masked with Disabled or Dispensing gives maskHeight, and
            // an unmatched case returns 0.
            get
            {
                double retHeight = 0;
                switch (selectionPictureMode)
                {
                    case GigaTouchGlobal.SelectionMode.Triad:
                        retHeight = selectionPictureHeight;
                        break;

                    case GigaTouchGlobal.SelectionMode.Masked:
                        switch (selectionState)
                        {
                            case GigaTouchGlobal.SelectionState.Enabled:
                                retHeight = selectionPictureHeight;
                                break;

                            case GigaTouchGlobal.SelectionState.Disabled:
                            case GigaTouchGlobal.SelectionState.Dispensing:
                                retHeight = maskHeight;
                                break;
                        }
                        break;
                }
                return retHeight;
            }
        }

        public int UsedId
        {
            // Gives the id that matches UsedFullName: triadId for Triad, or for Masked with
            // Enabled, and maskId for Masked with Disabled or Dispensing. An unmatched case
            // returns -1.
            get
            {
                int retId = -1;
                switch (selectionPictureMode)
                {
                    case GigaTouchGlobal.SelectionMode.Triad:
                        retId = triadId;
                        break;

                    case GigaTouchGlobal.SelectionMode.Masked:
                        switch (selectionState)
                        {
                            case GigaTouchGlobal.SelectionState.Enabled:
                                retId = triadId;
                                break;

                            case GigaTouchGlobal.SelectionState.Disabled:
                            case GigaTouchGlobal.SelectionState.Dispensing:
                                retId = maskId;
                                break;
                        }
                        break;
                }
                return retId;
            }
        }

        public GigaTouchGlobal.SelectionMode SelectionPictureMode
        {
            get { return selectionPictureMode; }
            // Only stores the mode; it neither reloads the picture nor changes the mask's
            // visibility. Assign TriadId afterwards to rebuild the picture name for the new mode.
            set { selectionPictureMode = value; }
        }

        /// <summary>
        /// Update the UI displaying the form according to the designated Selection Button Element state
        /// </summary>
        public GigaTouchGlobal.SelectionState SelectionState
        {
            get
            {
                return selectionState;
            }
            // Shows SelectionMask for Disabled and Dispensing and hides it for Enabled. Any other
            // value only updates the field. In Triad mode the picture itself is not rebuilt here.
            set
            {
                //  Enregy the selection state
                selectionState = value;

                switch (value)
                {
                    case GigaTouchGlobal.SelectionState.Enabled:
                        //  Set up the enabled UI (nothing should be displayed else the selection picture)
                        SelectionMask.Visibility = Visibility.Hidden;
                        break;

                    case GigaTouchGlobal.SelectionState.Disabled:
                    case GigaTouchGlobal.SelectionState.Dispensing:
                        //  Add mask to the image
                        SelectionMask.Visibility = Visibility.Visible;
                        break;
                }
            }
        }

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                // Re-applying CapsLockActive refreshes innerBlock, so the new text appears at once
                // if caps is off.
                text = value;
                this.CapsLockActive = capsActive;
            }
        }

        public string CapsText
        {
            get { return capsText; }
            set
            {
                // Same refresh as Text: the new caps string is shown immediately only while caps
                // is active.
                capsText = value;
                this.CapsLockActive = capsActive;
            }
        }

        /// <summary>
        /// Activate CAPS Lock by displaying the text in uppercase
        /// </summary>
        public bool CapsLockActive
        {
            get { return capsActive; }
            set
            {
                capsActive = value;
                // For example, with text "ok", capsText "OK" and value true, innerBlock shows
                // "OK". Neither string is derived from the other; both must be set.
                innerBlock.Text = value ? capsText : text;
            }
        }

        public FontElement Font
        {
            get
            {
                return font;
            }
            set
            {
                // A null font, or one without a Family, is ignored and the previous font and
                // fontId stay. The point size is scaled by DpiXFactor for both text elements, the
                // same way SizeX scales widths. Text decorations are applied to innerBlock only.
                if ((value != null) && (value.Family != null))
                {
                    fontId = value.Id;
                    innerBlock.FontFamily = value.Family;
                    innerBlock.FontSize = value.Size * GigaTouch.GTGlobal.ImageManager.DpiXFactor;
                    innerBlock.FontWeight = value.Weight;
                    innerBlock.FontStyle = value.Style;
                    innerBlock.Foreground = value.ForeColorBrush;
                    innerBlock.TextDecorations = value.Decorations;

                    innerLabel.FontFamily = value.Family;
                    innerLabel.FontSize = value.Size * GigaTouch.GTGlobal.ImageManager.DpiXFactor;
                    innerLabel.FontWeight = value.Weight;
                    innerLabel.FontStyle = value.Style;
                    innerLabel.Foreground = value.ForeColorBrush;

                    fontURI = value.FontURI;
                    font = value;
                }
            }
        }

        public int TextSizeX
        {
            // Reads and writes innerLabel's Width in device-independent units without the DPI
            // conversion that SizeX uses. The getter truncates to int.
            get
            {
                return (int)this.innerLabel.Width;
            }
            set
            {
                this.innerLabel.Width = value;
            }
        }

        public int TextSizeY
        {
            get
            {
                return (int)this.innerLabel.Height;
            }
            set
            {
                this.innerLabel.Height = value;
            }
        }

        public int TextPosX
        {
            // Position of innerLabel on its parent canvas, in units and without DPI conversion.
            // The getter truncates the attached Left value to int.
            get
            {
                return (int)Canvas.GetLeft(this.innerLabel);
            }
            set
            {
                Canvas.SetLeft(this.innerLabel, value);
            }
        }

        public int TextPosY
        {
            get
            {
                return (int)Canvas.GetTop(this.innerLabel);
            }
            set
            {
                Canvas.SetTop(this.innerLabel, value);
            }
        }
        /// <summary>
        /// Holds the metadata of a preview element
        /// </summary>
        public StateMachineObjectDefinition ObjectDefinition
        {
            get { return thisObjectDefinition; }
            set { thisObjectDefinition = value; }
        }

        /// <summary>
        /// Returns the ID of the actual PResent element
        /// </summary>
        public int Id
        {
            // Returns -1 when no object definition has been assigned.
            get
            {
                int retId = -1;
                if (thisObjectDefinition != null)
                    retId = thisObjectDefinition.Id;
                return retId;
            }
        }

        public Double TopPosition
        {
            // Canvas attached properties only affect layout when this control's parent is a
            // Canvas.
            get { return Canvas.GetTop(this); }
            set { Canvas.SetTop(this, value); }
        }

        public Double LeftPosition
        {
            get { return Canvas.GetLeft(this); }
            set { Canvas.SetLeft(this, value); }
        }

        public bool IsObjectSelected
        {
            get { return isObjectSelected; }
            set
            {
                isObjectSelected = value;
                // Only the border's visibility changes; no event is raised from here.
                selectedBorder.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        public bool IsMouseOverObject
        {
            get { return isMouseOverObject; }
            set
            {
                isMouseOverObject = value;
                // Toggles mouseOverBorder. The mouse handlers set this only in MainScreenPreview.
                mouseOverBorder.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        #endregion

        #region Constructors and class specific methods

        /// <summary>
        /// Default constructor
        /// </summary>
        public SelectionButtonElement()
        {
            // Runs only InitializeComponent. The shared setup is skipped, so the border brushes
            // are not assigned in code and no child elements are added.
            this.InitializeComponent();
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="pCopy">The SelectionButtonElement object to copy</param>
        public SelectionButtonElement(SelectionButtonElement pCopy)
        {
            // A null pCopy skips everything, including InitializeComponent, so the named visual
            // parts stay unset and any member that touches them throws. The mode is copied first
            // because the later TriadId assignment depends on it. Private fields of pCopy are read
            // directly.
            if (pCopy != null)
            {
                selectionPictureMode = pCopy.SelectionPictureMode;
                try
                {
                    // Any exception from the shared setup is logged and construction continues, so
                    // the picture and state steps below can run on a partly set-up control. The
                    // picBoxes and labels passed here are this new instance's own fields.
                    Common_SelectionButtonElement(
                        pCopy.selectionPicturePath,
                        pCopy.pictureExtension,
                        pCopy.SelectionState,
                        pCopy.TextId,
                        pCopy.Text,
                        pCopy.CapsTextId,
                        pCopy.CapsText,
                        pCopy.Font,
                        pCopy.TextPosX,
                        pCopy.TextPosY,
                        pCopy.TextSizeX,
                        pCopy.TextSizeY,
                        pCopy.SizeX,
                        pCopy.SizeY,
                        pCopy.Enabled,
                        pCopy.BackColor,
                        pCopy.thisObjectDefinition,
                        pCopy.interactionMode,
                        picBoxes, labels);
                }
                catch (Exception e)
                {
                    GigaTouchGlobal.WriteException(e);
                }

                // Triad copies get only the triad picture and have their mask cleared. Masked
                // copies also take the mask id and the mask file name as they are, without
                // rebuilding the mask name.
                if (selectionPictureMode == GigaTouchGlobal.SelectionMode.Triad)
                {
                    if ((pCopy.pictureExtension != null) && (pCopy.TriadId != -1))
                    {
                        //  Produce pictures only in case all the necessary data were set
                        TriadId = pCopy.TriadId;
                        MaskFullName = null;
                    }
                    else
                    {
                        //  One or more of the data were not set, so there is no picture to produce
                        SelectionPictureFullName = null;
                        MaskFullName = null;
                    }
                }
                else
                {
                    // Assigned to the field because MaskId has no setter.
                    maskId = pCopy.MaskId;
                    if ((pCopy.pictureExtension != null) && (pCopy.TriadId != -1))
                    {
                        //  Produce pictures only in case all the necessary data were set
                        TriadId = pCopy.TriadId;
                        MaskFullName = pCopy.MaskFullName;
                    }
                    else
                    {
                        //  One or more of the data were not set, so there is no picture to produce
                        SelectionPictureFullName = null;
                        MaskFullName = null;
                    }
                }
                // Set last, after the bitmaps are loaded, so the mask's visibility matches the
                // copied state.
                SelectionState = pCopy.SelectionState;
            }
        }

        /// <summary>
        /// Builds a button without a mask. The mode is fixed to Triad, so each state has its own
        /// picture built from pTriadId, pDefaultSelectionState and pDefaultExtension.
        /// </summary>
        public SelectionButtonElement(
            string pSelectionPicturePath,
            int pTriadId,
            string pDefaultExtension,
            GigaTouchGlobal.SelectionState pDefaultSelectionState,
            int pTextId, string pText,
            int pCapsTextId, string pCapsText,
            FontElement pFont,
            int pTextPosX, int pTextPosY, int pTextSizeX, int pTextSizeY,
            int pSizeX, int pSizeY, bool pEnabled, System.Drawing.Color pBackcolor,
            StateMachineObjectDefinition pThisObject,
            ScreenElement.PreviewElementPlacement pInteractionMode,
            List<PictureElement> picBoxes,
            List<LabelElement> labels)
        {
            selectionPictureMode = GigaTouchGlobal.SelectionMode.Triad;
            Common_SelectionButtonElement(
                pSelectionPicturePath,
                pDefaultExtension,
                pDefaultSelectionState,
                pTextId, pText,
                pCapsTextId, pCapsText,
                pFont,
                pTextPosX, pTextPosY, pTextSizeX, pTextSizeY,
                pSizeX, pSizeY, pEnabled, pBackcolor, pThisObject, pInteractionMode, picBoxes, labels);
            // A picture name is built only when both the extension and a triad id are given.
            // Otherwise both images are cleared. The shared setup has already stored the path and
            // extension that TriadId reads.
            if ((pDefaultExtension != null) && (pTriadId != -1))
            {
                //  Produce pictures only in case all the necessary data were set
                TriadId = pTriadId;
                MaskFullName = null;
            }
            else
            {
                //  One or more of the data were not set, so there is no picture to produce
                SelectionPictureFullName = null;
                MaskFullName = null;
            }
            // Applies the starting state through the property so the mask is hidden or shown. In
            // this Triad-only form the mask is cleared anyway.
            SelectionState = pDefaultSelectionState;
        }

        /// <summary>
        /// Builds a button that can use a mask. An Enabled default state picks Triad mode and any
        /// other state picks Masked. With Enabled, pMaskFullName is still loaded, but the Used*
        /// properties ignore it in Triad mode and the state keeps it hidden. For example, a
        /// Dispensing default gives Masked mode, the Enabled picture, and the mask shown over it.
        /// </summary>
        public SelectionButtonElement(
            string pSelectionPicturePath,
            string pMaskFullName,
            int pTriadId,
            int pMaskId,
            string pDefaultExtension,
            GigaTouchGlobal.SelectionState pDefaultSelectionState,
            int pTextId, string pText,
            int pCapsTextId, string pCapsText,
            FontElement pFont,
            int pTextPosX, int pTextPosY, int pTextSizeX, int pTextSizeY,
            int pSizeX, int pSizeY, bool pEnabled,
            System.Drawing.Color pBackcolor,
            StateMachineObjectDefinition pThisObject,
            ScreenElement.PreviewElementPlacement pInteractionMode, List<PictureElement> picBoxes, List<LabelElement> labels)
        {
            // If the button is supposed to work with the selection pictures and masks need to initialize everything differently
            selectionPictureMode = ((pDefaultSelectionState == GigaTouchGlobal.SelectionState.Enabled) ? GigaTouchGlobal.SelectionMode.Triad : GigaTouchGlobal.SelectionMode.Masked);
            // Stored directly because MaskId has no setter, and not needed by the shared setup.
            maskId = pMaskId;

            Common_SelectionButtonElement(
                pSelectionPicturePath,
                pDefaultExtension,
                pDefaultSelectionState,
                pTextId, pText,
                pCapsTextId, pCapsText,
                pFont,
                pTextPosX, pTextPosY, pTextSizeX, pTextSizeY,
                pSizeX, pSizeY, pEnabled, pBackcolor, pThisObject, pInteractionMode, picBoxes, labels);
            if ((pDefaultExtension != null) && (pTriadId != -1))
            {
                //  Produce pictures only in case all the necessary data were set
                TriadId = pTriadId;
                // Here, unlike the Triad-only constructor, the caller's mask file is loaded along
                // with the picture.
                MaskFullName = pMaskFullName;
            }
            else
            {
                //  One or more of the data were not set, so there is no picture to produce
                SelectionPictureFullName = null;
                MaskFullName = null;
            }
            // Set after both images are loaded, so Masked mode starts with the mask visible for
            // Disabled or Dispensing.
            SelectionState = pDefaultSelectionState;
        }

        /// <summary>
        /// This method provide creating a new "SelectionButtonElement" instance from scratch
        /// </summary>
        private void Common_SelectionButtonElement(
            string pEnabledPicturePath,
            string pDefaultExtension,
            GigaTouchGlobal.SelectionState pDefaultSelectionState,
            int pTextId, string pText,
            int pCapsTextId, string pCapsText,
            FontElement pFont,
            int pTextPosX, int pTextPosY, int pTextSizeX, int pTextSizeY,
            int pSizeX, int pSizeY, bool pEnabled,
            System.Drawing.Color pBackcolor,
            StateMachineObjectDefinition pThisObject,
            ScreenElement.PreviewElementPlacement pInteractionMode,
            List<PictureElement> pPicBoxes,
            List<LabelElement> pLabels)
        {
            // Must run first: it creates every named element (innerBlock, innerLabel,
            // SelectionImage, SelectionMask, contentCanvas and the borders) that the property
            // setters below write to.
            this.InitializeComponent();
            // Written to the field rather than the property, so mask visibility is not touched
            // yet. In Triad mode the later TriadId assignment reads this value to choose the
            // picture name.
            selectionState = pDefaultSelectionState;
            thisObjectDefinition = pThisObject;
            // The path and extension must be stored before the constructor assigns TriadId, which
            // joins them into the picture name.
            selectionPicturePath = pEnabledPicturePath;
            pictureExtension = pDefaultExtension;
            interactionMode = pInteractionMode;
            // Given in pixels and converted to units with the DPI factors. The SizeChanged handler
            // then stretches the canvas, images and borders to the new size.
            SizeX = pSizeX;
            SizeY = pSizeY;
            BackColor = pBackcolor;
            textId = pTextId;
            capsTextId = pCapsTextId;
            // capsActive is false on a new instance, so after Text and CapsText are set,
            // innerBlock shows the normal text. The caps state is not carried over by the copy
            // constructor.
            Text = pText;
            Font = pFont;
            CapsText = pCapsText;
            TextPosX = pTextPosX;
            TextPosY = pTextPosY;
            TextSizeX = pTextSizeX;
            TextSizeY = pTextSizeY;
            // Goes through the Enabled property, so a change of IsEnabled also reaches both images
            // through the IsEnabledChanged handler.
            Enabled = pEnabled;

            // Each child is added to contentCanvas and placed at its own PosX and PosY. Its
            // value-changed, double-click and right-click events are wired to the forwarding
            // handlers below. WPF throws when an element that already has a parent is added, and
            // outside the copy constructor that exception is not caught here.
            if (pPicBoxes != null)
            {
                this.picBoxes = pPicBoxes;

                // Add my children to my canvas.  
                foreach (PictureElement item in pPicBoxes)
                {
                    this.contentCanvas.Children.Add(item);
                    item.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(Object_PreviewObjectValueChanged);
                    item.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectDoubleClicked);
                    item.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectRightClick);
                    Canvas.SetLeft(item, item.PosX);
                    Canvas.SetTop(item, item.PosY);
                }
            }

            // Labels are handled exactly like the picture children: added to the canvas, wired to
            // the same forwarding handlers and placed at PosX and PosY.
            if (pLabels != null)
            {
                this.labels = pLabels;

                // Add my children to my canvas.  
                foreach (LabelElement item in pLabels)
                {
                    this.contentCanvas.Children.Add(item);
                    item.PreviewObjectValueChanged += new EventHandler<PreviewObjectValueChangedEventArgs>(Object_PreviewObjectValueChanged);
                    item.PreviewObjectDoubleClicked += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectDoubleClicked);
                    item.PreviewObjectRightClick += new EventHandler<PreviewObjectClickedEventArgs>(Object_PreviewObjectRightClick);
                    Canvas.SetLeft(item, item.PosX);
                    Canvas.SetTop(item, item.PosY);
                }
            }

            //  Initialize the object as unselected
            IsObjectSelected = false;

            //  Set border colors at runtime
            selectedBorder.BorderBrush = GigaTouchGlobal.SelectedBrush;
            // Assigned in code from the global brushes. Unload sets these three brushes back to
            // null.
            mouseOverBorder.BorderBrush = GigaTouchGlobal.MouseOverBrush;
            dragOverBorder.BorderBrush = GigaTouchGlobal.DragOverBrush;
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// Marks the hover only in MainScreenPreview and reports it as the ObjectMouseOver
        /// attribute, passing true and the updated flag. The event is invoked directly rather than
        /// through OnPreviewObjectValueChanged, so with no subscriber the call throws and the catch
        /// logs it.
        /// </summary>
        private void baseControl_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                if (this.interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    IsMouseOverObject = true;
                    PreviewObjectValueChanged(
                        this,
                        new PreviewObjectValueChangedEventArgs(
                            true,
                            isMouseOverObject,
                            GigaTouchGlobal.GenericStateMachineObjectAttributes.ObjectMouseOver.ToString(),
                            thisObjectDefinition));
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Mirrors the enter handler: clears the hover border and reports ObjectMouseOver with
        /// false and the updated flag.
        /// </summary>
        private void baseControl_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                if (this.interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    IsMouseOverObject = false;
                    PreviewObjectValueChanged(
                        this,
                        new PreviewObjectValueChangedEventArgs(
                            false,
                            isMouseOverObject,
                            GigaTouchGlobal.GenericStateMachineObjectAttributes.ObjectMouseOver.ToString(),
                            thisObjectDefinition));
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Skipped when a child has just handled the gesture. Otherwise it selects the element in
        /// MainScreenPreview and reports ObjectSelected with the current selection flag. The flag
        /// is cleared in every case.
        /// </summary>
        private void baseButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (preventClickOnButton == false)
                {
                    if (this.interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                        IsObjectSelected = true;

                    PreviewObjectValueChanged(
                        this,
                        new PreviewObjectValueChangedEventArgs(
                            true,
                            isObjectSelected,
                            GigaTouchGlobal.GenericStateMachineObjectAttributes.ObjectSelected.ToString(),
                            thisObjectDefinition));
                }
                preventClickOnButton = false;
            }
            catch (Exception e2)
            {
                GigaTouchGlobal.WriteException(e2);
            }
        }

        /// <summary>
        /// Same logic as the button click. For example, after a child raises a Selection change,
        /// this handler skips its own event and resets preventClickOnButton, and the next click
        /// goes through normally.
        /// </summary>
        private void baseControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (preventClickOnButton == false)
                {
                    if (this.interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                        IsObjectSelected = true;

                    PreviewObjectValueChanged(
                        this,
                        new PreviewObjectValueChangedEventArgs(
                            true,
                            isObjectSelected,
                            GigaTouchGlobal.GenericStateMachineObjectAttributes.ObjectSelected.ToString(),
                            thisObjectDefinition));
                }
                preventClickOnButton = false;
            }
            catch (Exception e2)
            {
                GigaTouchGlobal.WriteException(e2);
            }
        }

        /// <summary>
        /// Selects the element in MainScreenPreview and raises PreviewObjectDoubleClicked with this
        /// element's definition, unless a child has already taken the gesture.
        /// </summary>
        private void baseControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (preventClickOnButton == false)
                {
                    if (this.interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                        IsObjectSelected = true;

                    PreviewObjectDoubleClicked(
                        this,
                        new PreviewObjectClickedEventArgs(
                            thisObjectDefinition));
                }
                preventClickOnButton = false;
            }
            catch (Exception e2)
            {
                GigaTouchGlobal.WriteException(e2);
            }
        }

        /// <summary>
        /// Same pattern for the right mouse button, raising PreviewObjectRightClick with this
        /// element's definition.
        /// </summary>
        private void baseControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (preventClickOnButton == false)
                {
                    if (this.interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                        IsObjectSelected = true;

                    PreviewObjectRightClick(
                        this,
                        new PreviewObjectClickedEventArgs(
                            thisObjectDefinition));
                }
                preventClickOnButton = false;
            }
            catch (Exception e2)
            {
                GigaTouchGlobal.WriteException(e2);
            }
        }

        /// <summary>
        /// Forwards a child's change with the child still as sender, but with a new definition
        /// built from the child's ScreenId and Item plus this button's Item and Keyboard. Only a
        /// Selection change sets the suppression flag; other properties pass through without
        /// blocking the button's next click.
        /// </summary>
        private void Object_PreviewObjectValueChanged(object sender, PreviewObjectValueChangedEventArgs e)
        {
            try
            {
                if (e.GenericEditedProperty == GigaTouchGlobal.GenericStateMachineObjectAttributes.Selection)
                    preventClickOnButton = true;

                var thisObject = e.EditedObject;
                PreviewObjectValueChanged(sender,
                    new PreviewObjectValueChangedEventArgs(
                        e.NewValue,
                        e.OldValue,
                        e.SpecificEditedProperty,
                        new StateMachineObjectDefinition(
                            thisObject.ScreenId,
                            thisObject.Item,
                            thisObjectDefinition.Item,
                            thisObjectDefinition.Keyboard)));
            }
            catch (Exception e2)
            {
                GigaTouchGlobal.WriteException(e2);
            }
        }

        /// <summary>
        /// Always sets the suppression flag, so this control's own double-click handler does not
        /// also raise an event. The child's definition is rebuilt the same way as for value
        /// changes.
        /// </summary>
        private void Object_PreviewObjectDoubleClicked(object sender, PreviewObjectClickedEventArgs e)
        {
            try
            {
                preventClickOnButton = true;
                var thisObject = e.EditedObject;
                PreviewObjectDoubleClicked(
                    sender,
                    new PreviewObjectClickedEventArgs(
                        new StateMachineObjectDefinition(
                            thisObject.ScreenId,
                            thisObject.Item,
                            thisObjectDefinition.Item,
                            thisObjectDefinition.Keyboard)));
            }
            catch (Exception e2)
            {
                GigaTouchGlobal.WriteException(e2);
            }
        }

        /// <summary>
        /// Rebuilds the child's definition like the other forwarders, but raises the event with
        /// this control as sender rather than the child.
        /// </summary>
        private void Object_PreviewObjectRightClick(object sender, PreviewObjectClickedEventArgs e)
        {
            try
            {
                preventClickOnButton = true;
                var thisObject = e.EditedObject;
                PreviewObjectRightClick(
                    this,
                    new PreviewObjectClickedEventArgs(
                        new StateMachineObjectDefinition(
                            thisObject.ScreenId,
                            thisObject.Item,
                            thisObjectDefinition.Item,
                            thisObjectDefinition.Keyboard)));
            }
            catch (Exception e2)
            {
                GigaTouchGlobal.WriteException(e2);
            }
        }

        /// <summary>
        /// Copies this control's explicit Width and Height (not ActualWidth or ActualHeight) to the
        /// canvas, both images and the three borders, so they always cover the whole button.
        /// </summary>
        private void baseControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Set the dimensions of the Canvas and images
            contentCanvas.Width = this.Width;
            SelectionImage.Width = this.Width;
            SelectionMask.Width = this.Width;
            selectedBorder.Width = this.Width;
            mouseOverBorder.Width = this.Width;
            dragOverBorder.Width = this.Width;

            contentCanvas.Height = this.Height;
            SelectionImage.Height = this.Height;
            SelectionMask.Height = this.Height;
            selectedBorder.Height = this.Height;
            mouseOverBorder.Height = this.Height;
            dragOverBorder.Height = this.Height;
        }

        /// <summary>
        /// Keeps both images' IsEnabled in step with the control's.
        /// </summary>
        private void baseControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SelectionImage.IsEnabled = this.IsEnabled;
            SelectionMask.IsEnabled = this.IsEnabled;
        }
        #endregion

        #region User messages used by the Main form
        /// <summary>
        /// Closes the selection button form cycling elements
        /// </summary>
        internal void Close()
        {
            // Empties the picture, sets the state to Enabled (which hides the mask) and then
            // empties the mask. The empty names go through the loading branch of the setters, and
            // any failure is logged.
            try
            {
                SelectionPictureFullName = "";
                SelectionState = GigaTouchGlobal.SelectionState.Enabled;
                MaskFullName = "";
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Notify the screen designer about a changed property value of the element
        /// </summary>
        internal event EventHandler<PreviewObjectValueChangedEventArgs> PreviewObjectValueChanged;
        /// <summary>
        /// Raises the event only when there are subscribers and logs any exception thrown by a
        /// handler.
        /// </summary>
        internal virtual void OnPreviewObjectValueChanged(PreviewObjectValueChangedEventArgs e)
        {
            try
            {
                if (PreviewObjectValueChanged != null)
                    PreviewObjectValueChanged(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Notify the screen designer about a selection button element which was double clicked
        /// </summary>
        internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectDoubleClicked;
        /// <summary>
        /// Same guarded raise for the double-click event.
        /// </summary>
        internal virtual void OnPreviewObjectDoubleClick(PreviewObjectClickedEventArgs e)
        {
            try
            {
                if (PreviewObjectDoubleClicked != null)
                    PreviewObjectDoubleClicked(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Notify the screen designer about a selection button element which was right clicked
        /// </summary>
        internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectRightClick;
        /// <summary>
        /// Same guarded raise for the right-click event.
        /// </summary>
        internal virtual void OnPreviewObjectRightClick(PreviewObjectClickedEventArgs e)
        {
            try
            {
                if (PreviewObjectRightClick != null)
                    PreviewObjectRightClick(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Notify the screen designer about a selection button element where some selection image is dropped
        /// </summary>
        internal event EventHandler<PreviewObjectDroppedEventArgs> PreviewObjectDrop;
        /// <summary>
        /// Same guarded raise for the drop event.
        /// </summary>
        internal virtual void OnPreviewObjectDropped(PreviewObjectDroppedEventArgs e)
        {
            try
            {
                if (PreviewObjectDrop != null)
                    PreviewObjectDrop(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion

        #region Selection Element Drag & Drop
        /// <summary>
        /// Shows the drag-over border in MainScreenPreview and sets the drag effect to None. For
        /// file drops it records whether the data passes AllowObjectDrop. For other data,
        /// allowObjectDrop keeps its previous value until Drop resets it.
        /// </summary>
        private void baseControl_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                if (this.interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                    dragOverBorder.Visibility = Visibility.Visible;

                //  The drop effect is refused by default
                e.Effects = DragDropEffects.None;

                //  Test the drop
                if (e.Data != null)
                {
                    if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
                        allowObjectDrop = AllowObjectDrop(e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Hides the border in every placement; allowObjectDrop is left as it is.
        /// </summary>
        private void baseControl_DragLeave(object sender, DragEventArgs e)
        {
            dragOverBorder.Visibility = Visibility.Hidden;
        }

        private void baseControl_DragOver(object sender, DragEventArgs e)
        {

        }

        /// <summary>
        /// Hides the border and, only when the last DragEnter accepted the file and the placement
        /// is MainScreenPreview, sends this element's definition and the dragged path to the
        /// designer. The flag is cleared afterwards either way.
        /// </summary>
        private void baseControl_Drop(object sender, DragEventArgs e)
        {
            try
            {
                dragOverBorder.Visibility = Visibility.Hidden;

                //  Notify the editor that a valid object was dropped
                if ((allowObjectDrop == true) && (this.interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview))
                    PreviewObjectDrop(
                        this,
                        new PreviewObjectDroppedEventArgs(
                            thisObjectDefinition,
                            draggedItemFullName));

                allowObjectDrop = false;
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Controlla se un oggetto locale viene trascinato sul selection button element
        /// </summary>
        private bool AllowObjectDrop(DragEventArgs dragArgs)
        {
            // Accepts exactly one dropped file whose folder exists and whose extension
            // IsSupportedPictureFormat allows. The file itself is not checked for existence. For
            // example, two files give false, and a single .png in an existing folder gives true if
            // png is supported. A path without a folder part makes Path.GetDirectoryName return
            // null, and Directory.Exists(null) is false. Errors such as a failed cast are logged
            // and give false.
            bool retVal = false;
            string[] allowedTypesList = null;

            try
            {
                allowedTypesList = (string[])dragArgs.Data.GetData(DataFormats.FileDrop);
                if ((allowedTypesList != null) && (allowedTypesList.Length == 1))
                {
                    retVal = true;
                    draggedItemFullName = allowedTypesList[0];
                    if (Directory.Exists(Path.GetDirectoryName(allowedTypesList[0])) == false)
                        retVal = false;
                    if (GigaTouchGlobal.IsSupportedPictureFormat(SystemUtil.GetFileExtension(draggedItemFullName)) == false)
                        retVal = false;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
                retVal = false;
            }

            return retVal;
        }
        #endregion

        // Implementing a method to release references
        public GigaTouchGlobal.RetCodes Unload()
        {
            // Returns Ok unless a step throws; in that case the code returned by WriteException is
            // passed back.
            GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                //  Set border appearance
                selectedBorder.BorderBrush = null;
                mouseOverBorder.BorderBrush = null;
                dragOverBorder.BorderBrush = null;

                //  Unregister event handlers
                baseControl.MouseLeftButtonUp -= baseControl_MouseLeftButtonUp;
                baseControl.MouseEnter -= baseControl_MouseEnter;
                baseControl.MouseLeave -= baseControl_MouseLeave;
                baseControl.MouseDoubleClick -= baseControl_MouseDoubleClick;
                baseControl.MouseRightButtonUp -= baseControl_MouseRightButtonUp;

                baseControl.DragEnter -= baseControl_DragEnter;
                baseControl.DragLeave -= baseControl_DragLeave;
                baseControl.DragOver -= baseControl_DragOver;
                baseControl.Drop -= baseControl_Drop;
                baseControl.IsEnabledChanged -= baseControl_IsEnabledChanged;
                baseControl.SizeChanged -= baseControl_SizeChanged;

                //  Clear bindings
                BindingOperations.ClearAllBindings(baseControl);
                BindingOperations.ClearAllBindings(SelectionImage);
                BindingOperations.ClearAllBindings(SelectionMask);
                BindingOperations.ClearAllBindings(selectedBorder);
                BindingOperations.ClearAllBindings(mouseOverBorder);
                BindingOperations.ClearAllBindings(dragOverBorder);
                BindingOperations.ClearAllBindings(this);

                //  Set masks & pictures fullnames to null
                MaskFullName = "";
                SelectionPictureFullName = "";
            }
            catch (Exception e)
            {
                retValue = GigaTouchGlobal.WriteException(e);
            }

            return retValue;
        }

    }
}
