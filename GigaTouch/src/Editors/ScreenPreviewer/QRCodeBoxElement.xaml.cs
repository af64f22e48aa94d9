#region Using directives

using GigaTouch;
using GigaTouch.Editors.ScreenPreviewer;
using GigaTouch.GigaTouchEventArgs;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

#endregion

namespace GigaTouch.Editors.ScreenPreviewer {
    /// <summary>
    /// Element used to draw a QR code Box.
    /// </summary>
    public partial class QRCodeBoxElement {

        #region Private variables

        /// <summary>
        /// Picture full path
        /// </summary>
        private string picFullName = "";

        /// <summary>
        /// Zoom applied and used for resizing image object 
        /// </summary>
        private decimal zoom = 1.0m;

        /// <summary>
        /// Enables/Disables automatic zooming of the picturebox object
        /// </summary>
        private bool applyZoomToPictureBox = true;

        /// <summary>
        /// If appylZoomToPictureBox is false, then when setting zoom property the picturebox is not resized. Therefore needed to keep known starting size for image.
        /// </summary>
        private double imageWidth;

        /// <summary>
        /// If appylZoomToPictureBox is false, then when setting zoom property the picturebox is not resized. Therefore needed to keep known starting size for image.
        /// </summary>
        private double imageHeight;

        /// <summary>
        /// X position in the preview screen
        /// </summary>
        private int posX;

        /// <summary>
        /// Y position in the preview screen
        /// </summary>
        private int posY;

        /// <summary>
        /// PictureBox width
        /// </summary>
        private int pictureBoxWidth;

        /// <summary>
        /// PictureBox height
        /// </summary>
        private int pictureBoxHeight;

        /// <summary>
        /// Frame Size Margin
        /// </summary>
        private int frameSize = 10;

        /// <summary>
        /// Horizontal alignment
        /// </summary>
        private System.Windows.HorizontalAlignment imageHorizontalAlignment = System.Windows.HorizontalAlignment.Left;

        /// <summary>
        /// Vertical alignment
        /// </summary>
        private System.Windows.VerticalAlignment imageVerticalAlignment = System.Windows.VerticalAlignment.Center;

        /// <summary>
        /// Stretch mode applied to the picture
        /// </summary>
        private System.Windows.Media.Stretch requiredStretch;

        /// <summary>
        /// QR Code URL Template for generating URLs from QRCode
        /// </summary>
        private int qrCodeURLTemplate = 10;

        #endregion Private variables

        #region Public Properties

        /// <summary>
        /// X position in the preview screen
        /// </summary>
        public int PosX {
            // Set only by the constructor; nothing shown moves the element afterwards.
            get { return posX; }
        }

        /// <summary>
        /// Y position in the preview screen
        /// </summary>
        public int PosY {
            get { return posY; }
        }

        /// <summary>
        /// QR Code generation URL Template
        /// </summary>
        public int QRCodeURLTemplate {
            get { return qrCodeURLTemplate; }
            set {qrCodeURLTemplate = value;}
        }

        /// <summary>
        /// Size of the Margin Frame
        /// </summary>
        public int FrameSize {
            get { return frameSize; }
            set {
                    frameSize = value;
                    // Only the outer frame takes this thickness. It is drawn inside the box, so a
                    // 200-wide box with a frame of 10 keeps 180 inside.
                    this.frameBorder.BorderThickness=new System.Windows.Thickness(value);
            }
        }

        /// <summary>
        /// Original width of picturebox when set
        /// </summary>
        public decimal OriginalWidth {
            get { return (decimal)imageWidth; }
        }

        /// <summary>
        /// Original height of picturebox when set
        /// </summary>
        public decimal OriginalHeight {
            get { return (decimal)imageHeight; }
        }

        /// <summary>
        /// Applies zoom property to picturebox object
        /// </summary>
        public bool ApplyZoomToPictureBox {
            get { return applyZoomToPictureBox; }
            // Takes effect only on the next refresh, like the alignment properties.
            set { applyZoomToPictureBox = value; }
        }

        /// <summary>
        /// Image's Horizontal Alignment
        /// </summary>
        public System.Windows.HorizontalAlignment ImageHorizontalAlignment {
            get { return imageHorizontalAlignment; }
            // Used only when StretchMode is None, and only from the next refresh on.
            set { imageHorizontalAlignment = value; }
        }

        /// <summary>
        /// Image's Vertical Alignment
        /// </summary>
        public System.Windows.VerticalAlignment ImageVerticalAlignment {
            get { return imageVerticalAlignment; }
            set { imageVerticalAlignment = value; }
        }

        /// <summary>
        /// Sets picturebox width.
        /// </summary>
        public int SizeX {
            get { return pictureBoxWidth; }
            // Setting the size does not resize anything on its own. It takes effect on the next
            // Zoom, StretchMode or SizeChanged refresh.
            set { pictureBoxWidth = value;
                  imageWidth = value;
                }
        }

        /// <summary>
        /// Sets picturebox height.
        /// </summary>
        public int SizeY {
            get { return pictureBoxHeight; }
            set { pictureBoxHeight = value;
                  imageHeight = value;
                }
        }

        /// <summary>
        /// Enables/Disables itemtemplate
        /// </summary>
        public bool Enabled {
            get { return IsEnabled; }
            set { IsEnabled = value; }
        }

        /// <summary>
        /// Sets picture box's background controlcolor
        /// </summary>
        public System.Drawing.Color BackColor {
            get {
                    // Background must be a SolidColorBrush, as the setter makes it; any other
                    // brush makes this cast throw. Alpha is carried both ways.
                    System.Windows.Media.Color transparent = (((System.Windows.Media.SolidColorBrush)Background).Color);
                    return System.Drawing.Color.FromArgb(transparent.A, transparent.R, transparent.G, transparent.B);
            }
            set {
                    Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(value.A, value.R, value.G, value.B));
                }
        }

        /// <summary>
        /// Sets picturebox's stretch mode
        /// </summary>
        public System.Windows.Media.Stretch StretchMode {
            get { return requiredStretch; }
            set { requiredStretch = value;
                  RefreshSizes();
                }
        }

        /// <summary>
        /// Applies zoom when rendering image
        /// </summary>
        public decimal Zoom {
            get { return zoom; }
            // Resizes at once, unlike SizeX and SizeY.
            set { zoom = value;
                  RefreshSizes();
                }
        }

        /// <summary>
        /// State machine object of this template
        /// </summary>
        public StateMachineObjectDefinition ObjectDefinition {
            get { return thisObjectDefinition; }
        }

        /// <summary>
        /// Tells if object has been selected as an editing object
        /// </summary>
        public bool IsObjectSelected {
            get { return isObjectSelected; }
            set {
                        isObjectSelected = value;
                        selectedBorder.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                }
        }

        /// <summary>
        /// Tells if mouse is hovering on top of this object
        /// </summary>
        public bool IsMouseOverObject {
            get { return isMouseOverObject; }
            set {
                    isMouseOverObject = value;
                    mouseOverBorder.Visibility = value ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                }
        }

        #endregion Public Properties

        #region Private Variables

        /// <summary>
        /// This object's definition for this state
        /// </summary>
        private StateMachineObjectDefinition thisObjectDefinition;

        /// <summary>
        /// Tells if this object has been selected 
        /// </summary>
        private bool isObjectSelected;

        /// <summary>
        /// Tells if mouse is placed on target of this object
        /// </summary>
        private bool isMouseOverObject;

        #endregion Private Variables

        #region Custom Events

        /// <summary>
        /// Raised when the value of a Preview Object has been modified.
        /// </summary>
        internal event EventHandler<PreviewObjectValueChangedEventArgs> PreviewObjectValueChanged;

        /// <summary>
        /// Raised when the value of a Preview Object has been modified.
        /// </summary>
        internal virtual void OnPreviewObjectValueChanged(PreviewObjectValueChangedEventArgs e) {
            try {
                    // The delegate is copied first, so an unsubscribe between the check and the
                    // call cannot leave it null. Exceptions thrown by handlers are logged and
                    // swallowed.
                    EventHandler<PreviewObjectValueChangedEventArgs> handler = this.PreviewObjectValueChanged;

                    if (handler != null) { handler(this, e); }
                } catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Raised when a Preview Object has been clicked (selected).
        /// </summary>
        internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectDoubleClicked;

        /// <summary>
        /// Raised when a Preview Object has been clicked (selected).
        /// </summary>
        internal virtual void OnPreviewObjectDoubleClick(PreviewObjectClickedEventArgs e) {
            try {
                    EventHandler<PreviewObjectClickedEventArgs> handler = this.PreviewObjectDoubleClicked;

                    if (handler != null) { handler(this, e); }
                } catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Raised when a Preview Object has been right clicked.
        /// </summary>
        internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectRightClick;

        /// <summary>
        /// Raised when a Preview Object has been right clicked.
        /// </summary>
        internal virtual void OnPreviewObjectRightClick(PreviewObjectClickedEventArgs e) {
            try {
                    EventHandler<PreviewObjectClickedEventArgs> handler = this.PreviewObjectRightClick;

                    if (handler != null) { handler(this, e); }
                } catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Raised when a cell is dropped within the picutre
        /// </summary>
        internal event EventHandler<PreviewObjectDroppedEventArgs> PreviewObjectDrop;

        /// <summary>
        /// Raised when a cell is dropped within the picutre
        /// </summary>
        internal virtual void OnPreviewObjectDropped(PreviewObjectDroppedEventArgs e) {
            try {
                    EventHandler<PreviewObjectDroppedEventArgs> handler = this.PreviewObjectDrop;

                    if (handler != null) { handler(this, e); }
                } catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        #endregion Custom Events

        #region Public Methods

        public QRCodeBoxElement() {
            InitializeComponent();
        }

        /// <param name="pPosX">X position on screen</param>
        /// <param name="pPosY">Y position on screen</param>
        /// <param name="pQRCodeURLTemplateId">QRCode Url Template ID</param>
        /// <param name="pSizeX">Box width</param>
        /// <param name="pSizeY">Box height</param>
        /// <param name="pEnabled">Set to true if visible</param>
        /// <param name="pStretchMode">Valid StretchMode only</param>
        /// <param name="pBackcolor">Frame color</param>
        /// <param name="pZoom">Zoom (if any)</param>
        /// <param name="pThisObjectDefinition">State machine object this PreviewObject is bound to</param>
        /// <param name="pFrameSize">Thickness of the margin frame</param>
        public QRCodeBoxElement(int pPosX, int pPosY, int pQRCodeURLTemplateId, 
                                int pSizeX, int pSizeY, bool pEnabled, 
                                System.Windows.Media.Stretch pStretchMode, 
                                System.Drawing.Color pBackcolor,
                                decimal pZoom, StateMachineObjectDefinition pThisObjectDefinition, 
                                int pFrameSize) {
    
            // Must run first, because the setters below touch named elements that this creates.
            InitializeComponent();

            thisObjectDefinition = pThisObjectDefinition;
            SizeX = pSizeX;
            SizeY = pSizeY;
            posX = pPosX;
            posY = pPosY;
            // SizeX and SizeY must be set before this line, because the Zoom setter runs
            // RefreshSizes and sizes the box from them. The Source is still null here and at
            // StretchMode below, so only the box and its borders are sized. The picture gets its
            // size on a later RefreshSizes call, such as the one SizeChanged triggers after
            // layout.
            Zoom = pZoom;
            qrCodeURLTemplate = pQRCodeURLTemplateId;
            StretchMode = pStretchMode;
            // If this turns the control off, IsEnabledChanged passes the state down to the
            // picture.
            Enabled = pEnabled;
            BackColor = pBackcolor;
            // Set after the brushes' elements exist; the frame brush is forced to black just
            // below.
            FrameSize=pFrameSize;
            IsObjectSelected = false;
            this.frameBorder.BorderBrush = System.Windows.Media.Brushes.Black;
            this.selectedBorder.BorderBrush = GigaTouchGlobal.SelectedBrush;
            this.mouseOverBorder.BorderBrush = GigaTouchGlobal.MouseOverBrush;
            this.dragOverBorder.BorderBrush = GigaTouchGlobal.DragOverBrush;

            // The bitmap is scaled by zoom when it is built, and a zero zoom becomes 1 so it is
            // never scaled to nothing. This Stretch belongs to the Image itself and is separate
            // from requiredStretch, which only steers RefreshSizes.
            basePicture.Source = new System.Windows.Media.Imaging.TransformedBitmap(GigaTouch.GTGlobal.ImageManager.GetBitmapSourceFromFullName("QRCode.png"), new ScaleTransform((double)((zoom != 0) ? zoom : 1), (double)((zoom != 0) ? zoom : 1)));
            basePicture.Stretch = System.Windows.Media.Stretch.Fill; 
        }

        /// <summary>
        /// Refreshes display image taking into account sizing, zoom, oriented sizes...
        /// </summary>
        private void RefreshSizes() {
            // Box size is stored size times zoom times the screen density factor. For example, a
            // height of 100, zoom 1.5 and DpiYFactor 1.25 give 187.5. With ApplyZoomToPictureBox
            // off, the same height gives 125. A zoom of zero or below counts as 1.
            this.Height = pictureBoxHeight * (applyZoomToPictureBox ? (double)((zoom>0) ? zoom : 1) : 1) * GigaTouch.GTGlobal.ImageManager.DpiYFactor;
            this.Width = pictureBoxWidth * (applyZoomToPictureBox ? (double)((zoom > 0) ? zoom : 1) : 1) * GigaTouch.GTGlobal.ImageManager.DpiXFactor;
            if(basePicture.Source!=null)
                {
                    if (requiredStretch == System.Windows.Media.Stretch.Fill)
                       {
                            basePicture.Height = this.Height;
                            basePicture.Width = this.Width;
                       }
                    else
                       {
                            // Outside Fill, the picture is sized from the stored image dimensions,
                            // not from the box. Zoom is always applied here, whatever
                            // ApplyZoomToPictureBox says.
                            basePicture.Height = imageHeight * (double)((zoom > 0) ? zoom : 1) * GigaTouch.GTGlobal.ImageManager.DpiYFactor;
                            basePicture.Width = imageWidth * (double)((zoom > 0) ? zoom : 1) * GigaTouch.GTGlobal.ImageManager.DpiXFactor;
                       }
                    if (requiredStretch == System.Windows.Media.Stretch.None)
                        {
                            if (imageHorizontalAlignment != System.Windows.HorizontalAlignment.Left)
                                {
                                    double globalWidth = this.Width;
                                    // This local hides the imageWidth field, so inside this block
                                    // it means the picture's rendered width.
                                    double imageWidth = basePicture.Width;
                                    // Center splits the free space, and any other non-Left
                                    // alignment, Stretch included, puts the picture against the
                                    // right edge. For a box 200 wide and a picture 120 wide,
                                    // Center gives 40 and Right gives 80. A picture wider than the
                                    // box gets a negative offset.
                                    System.Windows.Controls.Canvas.SetLeft(basePicture, (globalWidth - imageWidth)/(imageHorizontalAlignment==System.Windows.HorizontalAlignment.Center ? 2 : 1));
                                }
                            else
                                {
                                    System.Windows.Controls.Canvas.SetLeft(basePicture, 0);
                                }
                            if (imageVerticalAlignment !=  System.Windows.VerticalAlignment.Top)
                                {
                                    double globalHeight = this.Height;
                                    double imageHeight = basePicture.Height;
                                    // Same rule vertically: Center halves the free height, and
                                    // Bottom or Stretch use all of it.
                                    System.Windows.Controls.Canvas.SetTop(basePicture, (globalHeight - imageHeight) / (imageVerticalAlignment == System.Windows.VerticalAlignment.Center ? 2 : 1));
                                }
                            else
                                {
                                    System.Windows.Controls.Canvas.SetTop(basePicture, 0);
                                }
                        }
                    else
                        {
                            // Alignment is honoured only with Stretch.None; every other mode pins
                            // the picture to the top-left corner.
                            System.Windows.Controls.Canvas.SetLeft(basePicture, 0);
                            System.Windows.Controls.Canvas.SetTop(basePicture, 0);
                        }
                }
            // The overlay borders always cover the whole box, even when there is no picture, so
            // the selection, hover and drag frames outline it exactly.
            selectedBorder.Width = this.Width;
            mouseOverBorder.Width = this.Width;
            dragOverBorder.Width = this.Width;
            frameBorder.Width = this.Width;

            selectedBorder.Height = this.Height;
            mouseOverBorder.Height = this.Height;
            dragOverBorder.Height = this.Height;
            frameBorder.Height = this.Height;
            
        }

        /// <summary>
        /// Marks object as selected if left clicked
        /// </summary>
        private void baseControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            try
                {
                    // The flag is set before raising the event, so the selection border shows even
                    // if raising the event throws. Any exception is logged and not passed on to
                    // WPF input handling.
                    IsObjectSelected = true;
                    // The second argument is the flag just set, so it is always true here.
                    PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs((object)true, isObjectSelected, "ObjectSelected", thisObjectDefinition));
                }
            catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Marks object as mouse over
        /// </summary>
        private void baseControl_MouseEnter(object sender, MouseEventArgs e)
            {
                try
                    {
                        IsMouseOverObject = true;
                        PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs((object)true, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
                    }
                catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Clears mouse over flag
        /// </summary>
        private void baseControl_MouseLeave(object sender, MouseEventArgs e)
            {
            try {
                    IsMouseOverObject = false;
                    // Both value arguments are false here, mirroring MouseEnter.
                    PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(false, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
                }
            catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
            }

        /// <summary>
        /// Manages double click on object
        /// </summary>
        private void baseControl_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            try {
                    // A double click also selects the object before its own event is raised.
                    IsObjectSelected = true;
                    PreviewObjectDoubleClicked(this, new PreviewObjectClickedEventArgs(thisObjectDefinition));
                }
            catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Manages right clicking on button
        /// </summary>
        private void baseControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // As with the other mouse handlers, exceptions are logged instead of reaching WPF
            // input routing.
            try
            {
                // Selects this preiview object
                IsObjectSelected = true;

                // Call event
                PreviewObjectRightClick(this, new PreviewObjectClickedEventArgs(thisObjectDefinition));
            }
            catch (Exception ex) { GigaTouchGlobal.WriteException(ex); }
        }

        /// <summary>
        /// Unload object to prevent memory leaks
        /// </summary>
        public GigaTouchGlobal.RetCodes Unload()
        {
            // Returns Ok unless a step throws; then it returns the code WriteException gives back,
            // and any later steps are skipped.
            GigaTouchGlobal.RetCodes han = GigaTouchGlobal.RetCodes.Ok;
            try
                {
                    selectedBorder.BorderBrush = null;
                    mouseOverBorder.BorderBrush = null;
                    dragOverBorder.BorderBrush = null;
                    frameBorder.BorderBrush = null;
                    // Drop fom parent/child relationships and events
                    // Main element
                    baseControl.SizeChanged -= baseControl_SizeChanged;
                    // After this, the control no longer reacts to resizing, enabling or mouse
                    // input.
                    baseControl.IsEnabledChanged -= baseControl_IsEnabledChanged;
                    baseControl.MouseLeftButtonUp -= baseControl_MouseLeftButtonUp;
                    baseControl.MouseEnter -= baseControl_MouseEnter;
                    baseControl.MouseLeave -= baseControl_MouseLeave;
                    baseControl.MouseDoubleClick -= baseControl_MouseDoubleClick;
                    baseControl.MouseRightButtonUp -= baseControl_MouseRightButtonUp;
                    // Bindings
                    BindingOperations.ClearAllBindings(baseControl);
                    BindingOperations.ClearBinding(baseCanvas, Canvas.HeightProperty);
                    BindingOperations.ClearBinding(baseCanvas, Canvas.WidthProperty);
                    BindingOperations.ClearAllBindings(baseCanvas);
                    BindingOperations.ClearBinding(basePicture, Image.HeightProperty);
                    BindingOperations.ClearBinding(basePicture, Image.WidthProperty);
                    BindingOperations.ClearBinding(basePicture, Image.IsEnabledProperty);
                    BindingOperations.ClearAllBindings(basePicture);
                    BindingOperations.ClearBinding(frameBorder, Border.HeightProperty);
                    BindingOperations.ClearBinding(frameBorder, Border.WidthProperty);
                    BindingOperations.ClearAllBindings(frameBorder);
                    BindingOperations.ClearBinding(selectedBorder, Border.HeightProperty);
                    BindingOperations.ClearBinding(selectedBorder, Border.WidthProperty);
                    BindingOperations.ClearAllBindings(selectedBorder);
                    BindingOperations.ClearBinding(mouseOverBorder, Border.HeightProperty);
                    BindingOperations.ClearBinding(mouseOverBorder, Border.WidthProperty);
                    BindingOperations.ClearAllBindings(mouseOverBorder);
                    BindingOperations.ClearBinding(dragOverBorder, Border.HeightProperty);
                    BindingOperations.ClearBinding(dragOverBorder, Border.WidthProperty);
                    BindingOperations.ClearAllBindings(dragOverBorder);
                    BindingOperations.ClearAllBindings(this);
                    // Clears image so resources are disposed
                    basePicture.Source = null;
                }
            catch (Exception ex)
                { han = GigaTouchGlobal.WriteException(ex); }
            return (han);
        }

        /// <summary>
        /// Preserve image Stretching after resize
        /// </summary>
        private void baseControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // RefreshSizes rebuilds Width and Height from the stored fields, so a size set from
            // outside is replaced by the computed one. Setting the same values again raises no
            // further SizeChanged, so this settles.
            RefreshSizes();
         }

        private void baseControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The picture's enabled state always follows the control's.
            basePicture.IsEnabled = this.IsEnabled;
        }
        #endregion Public Methods
    }
}
