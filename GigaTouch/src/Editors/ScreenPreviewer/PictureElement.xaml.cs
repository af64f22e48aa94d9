/*
 * A WPF user control that shows one image of a screen preview in a box sized by SizeX and SizeY,
 * scaled by Zoom and the ImageManager DPI factors, and reports mouse and drag-and-drop activity
 * through internal events. Setting ImageFullName loads the bitmap, records its pixel size and, for
 * a zoom other than 0 or 1, stores a scaled copy as the source. RefreshSizes then sizes the
 * control, the picture and three overlay borders from those values, the stretch mode and the
 * alignments. In MainScreenPreview mode hover, clicks and drags also toggle the selected,
 * mouse-over and drag-over borders. Unload detaches handlers, clears bindings and clears the image
 * name.
 */
using GigaTouch;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.GTGlobal;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;


namespace GigaTouch.Editors.ScreenPreviewer
{
    /// <summary>
    /// Interaction logic for PictureElement.xaml
    /// </summary>
    public partial class PictureElement : UserControl
    {
        #region Class Fields

        /// <summary>
        /// Only MainScreenPreview shows the overlay borders, reports hover and passes drops on;
        /// click events are raised in every mode.
        /// </summary>
        private ScreenElement.PreviewElementPlacement interactionMode;
        private string picFullName = "";
        private StateMachineObjectDefinition thisObjectDefinition;
        private bool isObjectSelected;
        private bool isMouseOverObject;
        /// <summary>
        /// Pixel size of the unscaled bitmap, 0 when none is loaded; RefreshSizes uses it for every
        /// stretch mode except Fill.
        /// </summary>
        private double imageWidth;
        private double imageHeight;
        private int posX;
        private int posY;
        /// <summary>
        /// Box size before zoom and DPI factors are applied.
        /// </summary>
        private int pictureBoxWidth;
        private int pictureBoxHeight;
        /// <summary>
        /// Values of 0 or below count as 1 when sizing; ImageFullName builds a scaled copy only for
        /// values other than 0 and 1.
        /// </summary>
        private decimal zoom = 1.0M;
        /// <summary>
        /// When false the control box keeps SizeX/SizeY times the DPI factor while the picture
        /// itself still follows zoom.
        /// </summary>
        private bool applyZoomToPictureBox = true;
        private GigaTouchGlobal.BrandType brandType;
        /// <summary>
        /// Kept separately from brandType but only exposed while brandType is Selection.
        /// </summary>
        private int selectionBrandId = -1;
        private CategoryInfo categoryInfo;
        private BatteryPromoInfo batteryPromoInfo;
        private HorizontalAlignment imageHorizontalAlignment;
        private VerticalAlignment imageVerticalAlignment = VerticalAlignment.Center;
        /// <summary>
        /// Decides how RefreshSizes sizes and places basePicture; basePicture.Stretch itself is
        /// fixed to Fill.
        /// </summary>
        private Stretch requiredStretch;
        /// <summary>
        /// Result of AllowObjectDrop for the current drag, reset to false after every Drop.
        /// </summary>
        private bool allowObjectDrop;
        /// <summary>
        /// Path of the single file seen in the latest drag, passed on with the drop event.
        /// </summary>
        private string draggedItemFullName = "";

        #endregion

        #region Public Properties

        public int PosX
        {
            get
            {
                return posX;
            }
        }

        public int PosY
        {
            get
            {
                return posY;
            }
        }

        /// <summary>
        /// Unzoomed pixel size of the loaded bitmap, not the displayed size.
        /// </summary>
        public decimal OriginalWidth
        {
            get
            {
                return (decimal)imageWidth;
            }
        }

        public decimal OriginalHeight
        {
            get
            {
                return (decimal)imageHeight;
            }
        }

        public bool ApplyZoomToPictureBox
        {
            get
            {
                return applyZoomToPictureBox;
            }
            set
            {
                applyZoomToPictureBox = value;
            }
        }

        public HorizontalAlignment ImageHorizontalAlignment
        {
            get
            {
                return imageHorizontalAlignment;
            }
            set
            {
                imageHorizontalAlignment = value;
            }
        }

        public VerticalAlignment ImageVerticalAlignment
        {
            get
            {
                return imageVerticalAlignment;
            }

            set
            {
                imageVerticalAlignment = value;
            }
        }

        public string ImageFullName
        {
            get
            {
                return picFullName;
            }

            // Does not call RefreshSizes; LoadPicture and the constructor rely on a following Zoom
            // or StretchMode assignment to redo the layout.
            set
            {
                try
                {
                    if (value != null)
                    {
                        BitmapSource myBitmapImage = null;
                        myBitmapImage = GigaTouch.GTGlobal.ImageManager.GetBitmapSourceFromFullName(value);
                        // A bitmap that cannot be obtained leaves a zero image size and a null
                        // source, which makes RefreshSizes skip the picture layout.
                        if (myBitmapImage == null)
                        {
                            imageWidth = 0;
                            imageHeight = 0;
                        }
                        else
                        {
                            imageHeight = myBitmapImage.PixelHeight;
                            imageWidth = myBitmapImage.PixelWidth;
                        }

                        // Pixels are scaled here with the current zoom, so zoom must be set before
                        // the name for it to affect the source; e.g. a 200x100 bitmap at zoom 1.5
                        // becomes a 300x150 source while imageWidth and imageHeight stay 200 and
                        // 100.
                        if (zoom != 1 && zoom != 0 && myBitmapImage != null)
                        {
                            basePicture.Source = new TransformedBitmap(myBitmapImage, new ScaleTransform(zoom != 0 ? (double)zoom : 1, zoom != 0 ? (double)zoom : 1));
                        }
                        else
                        {
                            basePicture.Source = myBitmapImage;
                        }
                    }
                    else
                    {
                        // A null name resets the whole image state, including zoom back to 1 and
                        // the box size to 0.
                        basePicture.Source = null;
                        imageWidth = 0;
                        imageHeight = 0;
                        zoom = 1.0M;
                        pictureBoxWidth = 0;
                        pictureBoxHeight = 0;
                    }

                    // The name is stored even when no bitmap could be loaded.
                    picFullName = value;
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }
        }

        public string ImageName
        {
            get
            {
                if (picFullName != "")
                    return System.IO.Path.GetFileName(picFullName);
                else
                    return "";
            }
        }

        public int SizeX
        {
            get
            {
                return pictureBoxWidth;
            }

            set
            {
                pictureBoxWidth = value;
            }
        }

        public int SizeY
        {
            get
            {
                return pictureBoxHeight;
            }

            set
            {
                pictureBoxHeight = value;
            }
        }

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
            get
            {
                // Casts Background to SolidColorBrush; the setter always stores one.
                System.Windows.Media.Color thisColor =  ((SolidColorBrush)this.Background).Color;
                return System.Drawing.Color.FromArgb(thisColor.A, thisColor.R, thisColor.G, thisColor.B);
            }

            set
            {
                this.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(value.A, value.R, value.G, value.B));
            }
        }

        public Stretch StretchMode
        {
            get
            {
                return requiredStretch;
            }
            set
            {
                // Re-runs layout at once, so changing the mode also resizes and repositions the
                // picture.
                requiredStretch = value;
                RefreshSizes();
            }
        }        

        public GigaTouchGlobal.BrandType BrandType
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

        public int SelectionBrandId
        {
            get
            {
                // Reads -1 whenever the brand type is not Selection, even if a value is stored.
                if (brandType != GigaTouchGlobal.BrandType.Selection)
                    return -1;
                else
                    return selectionBrandId;
            }

            set
            {
                // Writes are ignored unless brandType is already Selection, so BrandType must be
                // set first.
                if (brandType == GigaTouchGlobal.BrandType.Selection)
                    selectionBrandId = value;
            }
        }

        public CategoryInfo CategoryInfo
        {
            get
            {
                // With nothing stored, a fresh default with id -1 and type None is returned on
                // each read, so changes made to it are not kept.
                if (categoryInfo == null)
                    return new CategoryInfo(-1, GigaTouchGlobal.CategoryInfoType.None);
                else
                    return categoryInfo;
            }
            set
            {
                categoryInfo = value;
            }
        }

        public BatteryPromoInfo BatteryPromoInfo
        {
            get
            {
                // Same fallback as CategoryInfo: a new default each read while the field is null.
                if (batteryPromoInfo == null)
                    return new BatteryPromoInfo(-1, GigaTouchGlobal.BatteryPromoInfoType.None);
                else
                    return batteryPromoInfo;
            }
            set
            {
                batteryPromoInfo = value;
            }
        }

        public decimal Zoom
        {
            get
            {
                return zoom;
            }
            set
            {
                // Only redoes the layout; the source scaled in ImageFullName keeps its old zoom
                // until the image is loaded again, as LoadPicture does.
                zoom = value;
                RefreshSizes();
            }
        }

        public StateMachineObjectDefinition ObjectDefinition
        {
            get
            {
                return thisObjectDefinition;
            }
        }

        public bool IsObjectSelected
        {
            get
            {
                return isObjectSelected;
            }
            set
            {
                isObjectSelected = value;
                // Hidden rather than Collapsed, so the border keeps taking part in layout.
                if (value)
                    selectedBorder.Visibility = Visibility.Visible;
                else
                    selectedBorder.Visibility = Visibility.Hidden;
            }
        }

        public bool IsMouseOverObject
        {
            get
            {
                return isMouseOverObject;
            }
            set
            {
                isMouseOverObject = value;
                if (value)
                    mouseOverBorder.Visibility = Visibility.Visible;
                else
                    mouseOverBorder.Visibility = Visibility.Hidden;
            }
        }

        #endregion

        #region Constructors

        public PictureElement()
        {
            InitializeComponent();
        }

        public PictureElement(int pPosX, int pPosY, string picturePath, string pictureName, int pSizeX, int pSizeY, bool pEnabled,
                               System.Windows.Media.Stretch pStretchMode, System.Drawing.Color pBackcolor, decimal pZoom, StateMachineObjectDefinition pThisObjectDefinition,
                               ScreenElement.PreviewElementPlacement pInteractionMode, GigaTouchGlobal.BrandType pBrandType, int pSelectionBrandId, CategoryInfo pCategoryInfo, BatteryPromoInfo pBatteryPromoInfo)
        {
            // Must run first, because the setters below use basePicture and the border elements.
            InitializeComponent();

            thisObjectDefinition = pThisObjectDefinition;

            // Order matters: sizes and zoom are set before ImageFullName so the bitmap is scaled
            // with pZoom, and StretchMode comes after it so its RefreshSizes call sees the loaded
            // source; the earlier Zoom call runs RefreshSizes with no source and only sizes the
            // box and borders.
            SizeX = pSizeX;
            SizeY = pSizeY;
            posX = pPosX;
            posY = pPosY;
            Zoom = pZoom;
            interactionMode = pInteractionMode;
            // Joins folder and file name with a backslash.
            this.ImageFullName = picturePath + "\\" + pictureName;
            StretchMode = pStretchMode;

            Enabled = pEnabled;
            BackColor = pBackcolor;

            // Assigned through the fields, so selectionBrandId is stored even when pBrandType is
            // not Selection; the SelectionBrandId getter still returns -1 in that case.
            brandType = pBrandType;
            selectionBrandId = pSelectionBrandId;
            categoryInfo = pCategoryInfo;
            batteryPromoInfo = pBatteryPromoInfo;

            IsObjectSelected = false;
            selectedBorder.BorderBrush = GigaTouchGlobal.SelectedBrush;
            mouseOverBorder.BorderBrush = GigaTouchGlobal.MouseOverBrush;
            dragOverBorder.BorderBrush = GigaTouchGlobal.DragOverBrush;

            // The Image always fills its own Width and Height; RefreshSizes sets those to produce
            // the effect of requiredStretch.
            basePicture.Stretch = Stretch.Fill;
        }

        #endregion

        #region Private and Public Methods

        /// <summary>
        /// Carica la picturebox con l'immagine specificata
        /// </summary>
        /// <param name="pictureFullName">Percorso dell'immagine da visualizzare</param>
        public void LoadPicture(string pictureFullName)
        {
            // Reassigning zoom to itself runs RefreshSizes for the new image; zoom must already
            // hold the wanted value because ImageFullName scales the pixels with it.
            ImageFullName = pictureFullName;
            Zoom = zoom;
        }       

        /// <summary>
        /// Re-imposta l'altezza e la larghezza dei vari elementi dell'oggetto in base ai nuovi valori di immagine o allo zoom impostato
        /// </summary>
        private void RefreshSizes()
        {
            // Control size is box size times zoom (when applied, with 0 or below counted as 1)
            // times the DPI factor; e.g. a 100x50 box at zoom 2 with factors 1.25 gives 250 wide
            // and 125 high.
            this.Height = pictureBoxHeight * (applyZoomToPictureBox ? (double)(zoom > 0 ? zoom : 1) : 1) * ImageManager.DpiYFactor;
            this.Width = pictureBoxWidth * (applyZoomToPictureBox ? (double)(zoom > 0 ? zoom : 1) : 1) * ImageManager.DpiXFactor;
            if (basePicture.Source != null)
            {
                // Fill makes the picture take the control size; other modes use the bitmap size
                // times zoom and DPI factor, e.g. a 200x100 image at zoom 1.5 with factor 1 gives
                // 300x150 whatever the box size.
                if (requiredStretch == Stretch.Fill)
                {
                    basePicture.Height = this.Height;
                    basePicture.Width = this.Width;
                }
                else
                {
                    basePicture.Height = imageHeight * (double)(zoom > 0 ? zoom : 1) * ImageManager.DpiYFactor;
                    basePicture.Width = imageWidth * (double)(zoom > 0 ? zoom : 1) * ImageManager.DpiXFactor;
                }

                // Only Stretch.None is aligned in the box: Center uses half the free space and
                // every other value but Left uses all of it, e.g. a 250-wide control and 200-wide
                // picture give offset 25 for Center and 50 for Right; a picture larger than the
                // box gets a negative offset.
                if (requiredStretch == Stretch.None)
                {
                    if (imageHorizontalAlignment != HorizontalAlignment.Left)
                    {
                        double actualContainerWidth = this.Width;
                        double actualChildWidth = basePicture.Width;

                        Canvas.SetLeft(basePicture, (actualContainerWidth - actualChildWidth) / (imageHorizontalAlignment == HorizontalAlignment.Center ? 2 : 1));
                    }
                    else
                    {
                        Canvas.SetLeft(basePicture, 0);
                    }

                    if (imageVerticalAlignment != VerticalAlignment.Top)
                    {
                        double actualContainerHeight = this.Height;
                        double actualChildHeight = basePicture.Height;

                        Canvas.SetTop(basePicture, (actualContainerHeight - actualChildHeight) / (imageVerticalAlignment == VerticalAlignment.Center ? 2 : 1));
                    }
                    else
                    {
                        Canvas.SetTop(basePicture, 0);
                    }
                }
                else
                {
                    // Every mode other than None anchors the picture at the top-left corner.
                    Canvas.SetLeft(basePicture, 0);
                    Canvas.SetTop(basePicture, 0);
                }
            }

            // The overlay borders always match the control size, even when no image is loaded.
            selectedBorder.Width = this.Width;
            mouseOverBorder.Width = this.Width;
            dragOverBorder.Width = this.Width;

            selectedBorder.Height = this.Height;
            mouseOverBorder.Height = this.Height;
            dragOverBorder.Height = this.Height;
        }

        /// <summary>
        /// Selects only in MainScreenPreview, but the event is raised in every mode, carrying the
        /// current selection state under "ObjectSelected".
        /// </summary>
        private void baseControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    IsObjectSelected = true;
                }

                OnPreviewObjectValueChanged(new PreviewObjectValueChangedEventArgs(true, isObjectSelected, "ObjectSelected", thisObjectDefinition));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Hover is shown and reported only in MainScreenPreview.
        /// </summary>
        private void baseControl_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    IsMouseOverObject = true;
                    OnPreviewObjectValueChanged(new PreviewObjectValueChangedEventArgs(true, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Mirrors MouseEnter, reporting false under the same "ObjectMouseOver" name.
        /// </summary>
        private void baseControl_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    IsMouseOverObject = false;
                    OnPreviewObjectValueChanged(new PreviewObjectValueChangedEventArgs(false, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Selects in MainScreenPreview, then raises the double-click event in every mode.
        /// </summary>
        private void baseControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    IsObjectSelected = true;
                }

                OnPreviewObjectDoubleClick(new PreviewObjectClickedEventArgs(thisObjectDefinition));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Selects in MainScreenPreview, then raises the right-click event in every mode.
        /// </summary>
        private void baseControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    IsObjectSelected = true;
                }

                OnPreviewObjectRightClick(new PreviewObjectClickedEventArgs(thisObjectDefinition));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        #region Eventi

        internal event EventHandler<PreviewObjectValueChangedEventArgs> PreviewObjectValueChanged;

        /// <summary>
        /// Each On method invokes its event with this control as sender and logs any exception a
        /// subscriber throws instead of letting it reach the mouse handler.
        /// </summary>
        internal virtual void OnPreviewObjectValueChanged(PreviewObjectValueChangedEventArgs e)
        {
            try
            {
                PreviewObjectValueChanged?.Invoke(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectDoubleClicked;

        internal virtual void OnPreviewObjectDoubleClick(PreviewObjectClickedEventArgs e)
        {
            try
            {
                PreviewObjectDoubleClicked?.Invoke(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectRightClick;

        internal virtual void OnPreviewObjectRightClick(PreviewObjectClickedEventArgs e)
        {
            try
            {
                PreviewObjectRightClick?.Invoke(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        internal event EventHandler<PreviewObjectDroppedEventArgs> PreviewObjectDrop;

        internal virtual void OnPreviewObjectDropped(PreviewObjectDroppedEventArgs e)
        {
            try
            {
                PreviewObjectDrop?.Invoke(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        #endregion

        #region DRAG AND DROP

        /// <summary>
        /// Shows the drag-over border in MainScreenPreview and sets Effects to None; the drop is
        /// validated only when the data carries a file list.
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

                //Controllo per vedere se esiste il file droppato e se l'estensione può appartenere ad un'immagine
                if (e.Data != null && e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop, false))
                {
                    // For other data formats allowObjectDrop keeps its previous value, which Drop
                    // resets to false.
                    allowObjectDrop = AllowObjectDrop(e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void baseControl_DragLeave(object sender, DragEventArgs e)
        {
            // Hides the drag-over border whatever the interaction mode.
            dragOverBorder.Visibility = Visibility.Hidden;
        }

        private void baseControl_DragOver(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Raises PreviewObjectDrop only for a validated drag in MainScreenPreview, then clears the
        /// flag so the next drag starts unvalidated.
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
        /// Accepts exactly one path whose directory exists and whose extension
        /// IsSupportedPictureFormat accepts; no files, several files or any exception give false.
        /// draggedItemFullName is updated for any single path, even a rejected one.
        /// </summary>
        private bool AllowObjectDrop(DragEventArgs e)
        {
            bool permitted = false;
            string[] allItems = null;
            try
            {
                allItems = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (allItems != null && allItems.Length == 1)
                {
                    permitted = true;
                    draggedItemFullName = allItems[0];

                    if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(allItems[0])))
                        permitted = false;
                    if (!GigaTouchGlobal.IsSupportedPictureFormat(SystemUtil.GetFileExtension(draggedItemFullName)))
                        permitted = false;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
                permitted = false;
            }

            return permitted;
        }
        #endregion
        #region Unload
        /// <summary>
        /// Clears border brushes, detaches the baseControl handlers, clears bindings on the control
        /// and its parts, then clears the image name; returns Ok, or the code WriteException
        /// returns if a step throws, in which case the remaining steps are skipped.
        /// </summary>
        public GigaTouchGlobal.RetCodes Unload()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                selectedBorder.BorderBrush = null;
                mouseOverBorder.BorderBrush = null;
                dragOverBorder.BorderBrush = null;

                baseControl.SizeChanged -= new System.Windows.SizeChangedEventHandler(baseControl_SizeChanged);
                baseControl.IsEnabledChanged -= new System.Windows.DependencyPropertyChangedEventHandler(baseControl_IsEnabledChanged);
                baseControl.MouseLeftButtonUp -= new System.Windows.Input.MouseButtonEventHandler(baseControl_MouseLeftButtonUp);
                baseControl.MouseEnter -= new System.Windows.Input.MouseEventHandler(baseControl_MouseEnter);
                baseControl.MouseLeave -= new System.Windows.Input.MouseEventHandler(baseControl_MouseLeave);
                baseControl.MouseDoubleClick -= new System.Windows.Input.MouseButtonEventHandler(baseControl_MouseDoubleClick);
                baseControl.MouseRightButtonUp -= new System.Windows.Input.MouseButtonEventHandler(baseControl_MouseRightButtonUp);

                baseControl.DragEnter -= new DragEventHandler(baseControl_DragEnter);
                baseControl.DragLeave -= new System.Windows.DragEventHandler(baseControl_DragLeave);
                baseControl.DragOver -= new System.Windows.DragEventHandler(baseControl_DragOver);
                baseControl.Drop -= new System.Windows.DragEventHandler(baseControl_Drop);


                BindingOperations.ClearAllBindings(baseControl);
                BindingOperations.ClearBinding(baseCanvas, Canvas.HeightProperty);
                BindingOperations.ClearBinding(baseCanvas, Canvas.WidthProperty);
                BindingOperations.ClearAllBindings(baseCanvas);
                BindingOperations.ClearBinding(basePicture, Image.HeightProperty);
                BindingOperations.ClearBinding(basePicture, Image.WidthProperty);
                BindingOperations.ClearBinding(basePicture, Image.IsEnabledProperty);
                BindingOperations.ClearAllBindings(basePicture);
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

                // An empty string takes the non-null branch of ImageFullName, so zoom and box size
                // are kept.
                ImageFullName = "";
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }
        #endregion
        private void baseControl_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            // Redoes the layout whenever the control's size changes.
            RefreshSizes();
        }

        private void baseControl_IsEnabledChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Keeps the Image's enabled state in step with the control's.
            basePicture.IsEnabled = this.IsEnabled;
        }
    }
        #endregion
}
