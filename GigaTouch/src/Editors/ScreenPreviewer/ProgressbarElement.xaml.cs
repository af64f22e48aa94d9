/*
 * Provides a WPF user control that shows one progress bar in a screen previewer, drawn either with
 * plain color brushes or with a background image and a bar image. The constructor assigns the
 * properties in a fixed order and then calls RefreshProgressbarAppearance, which chooses between
 * the color look and the image look. Zoom, SizeX/SizeY and the background-image setter share the
 * unscaled size fields, so the shown size is always originalWidth/originalHeight times the zoom of
 * the last Zoom assignment. Mouse and drag handlers toggle highlight borders and forward
 * selections, clicks and single picture-file drops to the owner through internal events that carry
 * the element's StateMachineObjectDefinition.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using GigaTouch;
using GigaTouch.GigaTouchEventArgs;
using System.Windows.Shapes;

namespace GigaTouch.Editors.ScreenPreviewer
{
    /// <summary>
    /// Logica di interazione per ProgressbarElement.xaml
    /// </summary>
    public partial class ProgressbarElement : UserControl
    {
        //Standard
        //variabili di appoggio privat
        private string backFullName = "", foreFullName = "";
        /// <summary>
        /// Scale factor applied by the Zoom setter; 1.0 leaves the unscaled size unchanged.
        /// </summary>
        private decimal zoom = 1.0m;
        /// <summary>
        /// Decides whether mouse and drag input changes selection, hover and drag highlights and
        /// whether drops are forwarded; those effects happen only for MainScreenPreview.
        /// </summary>
        private ScreenElement.PreviewElementPlacement interactionMode;
        /// <summary>
        /// Definition passed back to the owner in every preview event this control raises.
        /// </summary>
        private StateMachineObjectDefinition thisObjectDefinition;
        private bool isObjectSelected = false;
        private bool isMouseOverObject = false;

        //Variabili specifiche
        private double originalWidth, originalHeight;
        private Brush backColor;
        private Brush foreColor;
        private ImageSource backImage;
        private ImageSource foreImage;
        /// <summary>
        /// Path captured by AllowObjectDrop during DragEnter and sent with PreviewObjectDrop on
        /// Drop.
        /// </summary>
        private string draggedItemFullName = "";
        private GigaTouchGlobal.ProgressbarStyle progressbarStyle;
        private GigaTouchGlobal.ProgressbarType progressbarType;
        /// <summary>
        /// Progress value after clamping to the bar's Minimum..Maximum;
        /// RefreshProgressbarAppearance writes it back to the bar after switching looks.
        /// </summary>
        private int originalValue;
        /// <summary>
        /// Result of the check made on DragEnter, read and then cleared by Drop.
        /// </summary>
        private Boolean allowObjectDrop = false;



        //Interfaccia
        //proprietà
        //Specifiche
        public decimal OriginalWidth { get { return (decimal)originalWidth; } }
        public decimal OriginalHeight { get { return (decimal)originalHeight; } }
        /// <summary>
        /// Full path of the background picture; loading it also sets the unscaled size to the
        /// picture's pixel size.
        /// </summary>
        public string BackImageFullName
        {
            get { return backFullName; }
            set
            {
                try
                {
                    // A null value clears the image; a path whose file is missing keeps the
                    // previous backImage and size but still replaces the stored path.
                    if (value != null)
                    {
                        BitmapSource srcImage = null;
                        if (SystemUtil.FileExists(value)) //bitmap deve venire dal disco
                        {
                            srcImage = GigaTouch.GTGlobal.ImageManager.GetBitmapSourceFromFullName(value);
                            // When the image manager returns no bitmap the unscaled size becomes 0
                            // x 0, so a later Zoom assignment collapses the control.
                            if (srcImage == null)
                            {
                                originalWidth = 0;
                                originalHeight = 0;
                            }
                            else
                            {
                                originalWidth = srcImage.PixelWidth;
                                originalHeight = srcImage.PixelHeight;
                            }
                            backImage = srcImage;
                        }
                    }
                    else
                        backImage = null;
                    backFullName = value;
                }
                catch (Exception err)
                { GigaTouchGlobal.WriteException(err); }
            }
        }
        /// <summary>
        /// File name without its folder, e.g. "C:\pics\bar.png" gives "bar.png"; an empty path
        /// gives "".
        /// </summary>
        public string BackImageName
        {
            get
            {
                if (backFullName != "")
                    return System.IO.Path.GetFileName(backFullName);
                else
                    return "";
            }
        }
        /// <summary>
        /// Full path of the bar (foreground) picture; unlike the background it does not change the
        /// control's size.
        /// </summary>
        public string ForeImageFullName
        {
            get { return foreFullName; }
            set
            {
                try
                {
                    if (value != null)
                    {
                        BitmapSource srcImage = null;
                        if (SystemUtil.FileExists(value)) //bitmap deve venire dal disco
                        {
                            srcImage = GigaTouch.GTGlobal.ImageManager.GetBitmapSourceFromFullName(value);
                            foreImage = srcImage;
                            // Reassigning ProgressValue runs its setter again, clamping the stored
                            // value and pushing it back to the bar after the image changes.
                            ProgressValue = ProgressValue;
                        }
                    }
                    else
                        foreImage = null;
                    foreFullName = value;
                }
                catch (Exception err)
                { GigaTouchGlobal.WriteException(err); }
            }
        }
        public string ForeImageName
        {
            get
            {
                if (foreFullName != "")
                    return System.IO.Path.GetFileName(foreFullName);
                else
                    return "";
            }
        }
        /// <summary>
        /// Sets the unscaled width and the current width together, so the control shows this width
        /// at zoom 1 until Zoom is assigned again.
        /// </summary>
        public int SizeX
        {
            get { return (int)this.Width; }
            set
            {
                this.Width = value;
                originalWidth = value;
            }
        }
        /// <summary>
        /// Height counterpart of SizeX, with the same effect on originalHeight.
        /// </summary>
        public int SizeY
        {
            get { return (int)this.Height; }
            set
            {
                this.Height = value;
                originalHeight = value;
            }
        }
        public Boolean Enabled
        {
            get { return this.IsEnabled; }
            set { this.IsEnabled = value; }
        }
        /// <summary>
        /// Converts between System.Drawing.Color and the WPF SolidColorBrush channel by channel (A,
        /// R, G, B); the getter reads back the brush that the setter stored.
        /// </summary>
        public System.Drawing.Color BackColor
        {
            get
            {
                Color temp = (backColor as SolidColorBrush).Color;
                return System.Drawing.Color.FromArgb(temp.A, temp.R, temp.G, temp.B);
            }
            // Only stores the brush; the bar shows it after the next RefreshProgressbarAppearance.
            set { backColor = new SolidColorBrush(Color.FromArgb(value.A, value.R, value.G, value.B)); }
        }
        public System.Drawing.Color ForeColor
        {
            get
            {
                Color temp = (foreColor as SolidColorBrush).Color;
                return System.Drawing.Color.FromArgb(temp.A, temp.R, temp.G, temp.B);
            }
            set { foreColor = new SolidColorBrush(Color.FromArgb(value.A, value.R, value.G, value.B)); }
        }
        public int ProgressValue
        {
            get { return originalValue; }
            // The value is clamped to the bar's limits and given to the bar; originalValue stays
            // the configured value that RefreshProgressbarAppearance shows again. Example: with
            // limits 0..100, setting 150 stores 100.
            set
            {
                originalValue = value;
                // Example: Minimum 10 and value 4 stores 10; values already inside the range pass
                // through unchanged.
                if (baseProgressbar.Minimum > originalValue)
                    originalValue = (int)baseProgressbar.Minimum;
                if (baseProgressbar.Maximum < originalValue)
                    originalValue = (int)baseProgressbar.Maximum;
                baseProgressbar.Value = originalValue;
            }
        }
        /// <summary>
        /// Lowering the bar's minimum never moves the value; raising it above the current value
        /// pulls the value up through ProgressValue so originalValue follows.
        /// </summary>
        public int ProgressMinValue
        {
            get { return (int)baseProgressbar.Minimum; }
            set
            {
                baseProgressbar.Minimum = value;
                if (baseProgressbar.Value < value)
                    this.ProgressValue = value;
            }
        }
        /// <summary>
        /// Mirror of ProgressMinValue: a maximum below the current value pulls the value down, e.g.
        /// value 80 and maximum 50 gives 50.
        /// </summary>
        public int ProgressMaxValue
        {
            get { return (int)baseProgressbar.Maximum; }
            set
            {
                baseProgressbar.Maximum = value;
                if (baseProgressbar.Value > value)
                    this.ProgressValue = value;
            }
        }
        /// <summary>
        /// Write-only; the name is turned into the enum by the conversion manager and takes effect
        /// on the next RefreshProgressbarAppearance.
        /// </summary>
        public String ProgressbarStyle { set { progressbarStyle = GigaTouch.GTGlobal.ConversionManager.ProgressbarStyleNameToProgressbarStyle(value); } }
        public String ProgressbarType { set { progressbarType = GigaTouch.GTGlobal.ConversionManager.ProgressbarTypeNameToProgressbarType(value); } }

        //Standard
        public decimal Zoom
        {
            // Size is recomputed from the unscaled size on each assignment, e.g. originalWidth 200
            // and zoom 1.5 gives Width 300.
            get { return zoom; }
            set
            {
                zoom = value;
                this.Height = originalHeight * (double)zoom;
                this.Width = originalWidth * (double)zoom;
            }
        }
        public StateMachineObjectDefinition ObjectDefinition { get { return thisObjectDefinition; } }
        public bool IsObjectSelected
        {
            get { return isObjectSelected; }
            set
            {
                isObjectSelected = value;
                // Hidden, not Collapsed, so the border keeps its layout space while invisible.
                selectedBorder.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }
        public bool IsMouseOverObject
        {
            get { return isMouseOverObject; }
            set
            {
                isMouseOverObject = value;
                mouseOverBorder.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        //Costruttori
        public ProgressbarElement()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds a fully configured element; both picture paths are joined as folder + "\\" + file
        /// name.
        /// </summary>
        public ProgressbarElement(string backPicturePath, string forePicturePath,
                                string backImageName, string foreImageName,
                                int pSizeX, int pSizeY, bool pEnabled,
                                int pProgressMinValue, int pProgressMaxValue, int pProgressValue,
                                String style, String type,
                                System.Drawing.Color pBackcolor, System.Drawing.Color pForecolor,
                                decimal pZoom,
                                StateMachineObjectDefinition pThisObjectDefinition,
                                ScreenElement.PreviewElementPlacement pInteractionMode)
        {
            InitializeComponent();
            this.thisObjectDefinition = pThisObjectDefinition;
            // Zoom is applied before the sizes are known, so Width and Height are first computed
            // from unscaled sizes that are still 0; SizeX and SizeY below then set the unzoomed
            // size directly.
            this.Zoom = pZoom;
            this.interactionMode = pInteractionMode;

            this.BackImageFullName = backPicturePath + "\\" + backImageName;
            this.ForeImageFullName = forePicturePath + "\\" + foreImageName;
            // Minimum, then Maximum, then value, so the value is clamped against the final range;
            // e.g. 10, 50, 70 leaves 50.
            this.ProgressMinValue = pProgressMinValue;
            this.ProgressMaxValue = pProgressMaxValue;
            this.ProgressValue = pProgressValue;
            // Assigned after the images so the given size overrides the picture's pixel size as
            // the unscaled size.
            this.SizeX = pSizeX;
            this.SizeY = pSizeY;
            this.ProgressbarStyle = style;
            this.ProgressbarType = type;
            this.Enabled = pEnabled;
            this.BackColor = pBackcolor;
            this.ForeColor = pForecolor;
            this.IsObjectSelected = false;

            selectedBorder.BorderBrush = GigaTouchGlobal.SelectedBrush;
            mouseOverBorder.BorderBrush = GigaTouchGlobal.MouseOverBrush;
            dragOverBorder.BorderBrush = GigaTouchGlobal.DragOverBrush;

            SetGlowVisibility(baseProgressbar, Visibility.Hidden);

            // Runs last, once style, type, colors and images are all set.
            this.RefreshProgressbarAppearance();
        }

        #region FUNZIONI E PROCEDURE

        /// <summary>
        /// Looks up the part named PART_GlowRect in the bar's template; if no such element is found
        /// nothing changes.
        /// </summary>
        private void SetGlowVisibility(ProgressBar progressBar, Visibility visibility)
        {
            FrameworkElement templatePart = progressBar.Template.FindName("PART_GlowRect", progressBar) as FrameworkElement;
            if (templatePart != null)
                templatePart.Visibility = visibility;
        }
        /// <summary>
        /// Stores -1 as the zoom without resizing; the size changes only when Zoom is next
        /// assigned.
        /// </summary>
        public void ResetZoom()
        {
            zoom = -1;
        }
        /// <summary>
        /// Reassigns the current zoom after loading so the new unscaled size from the picture is
        /// scaled at once.
        /// </summary>
        public void LoadBackPicture(String pictureFullName)
        {
            this.BackImageFullName = pictureFullName;
            this.Zoom = zoom;
        }
        /// <summary>
        /// The bar picture does not change the unscaled size, so reapplying the zoom here only
        /// recomputes the same width and height.
        /// </summary>
        public void LoadForeImage(String pictureFullName)
        {
            this.ForeImageFullName = pictureFullName;
            this.Zoom = zoom;
        }
        /// <summary>
        /// Picks the look from the current fields and pushes originalValue back to the bar; call it
        /// after changing images, colors, style or type.
        /// </summary>
        internal void RefreshProgressbarAppearance()
        {
            // The color look is used for the Ranging type or whenever either picture is missing;
            // the image look needs both.
            if (progressbarType == GigaTouchGlobal.ProgressbarType.Ranging || backImage == null || foreImage == null)
            { //progressbar speciale
                baseProgressbar.Background = backColor;
                baseProgressbar.Foreground = foreColor;

                //Valore e indeterminate
                if (progressbarStyle == GigaTouchGlobal.ProgressbarStyle.Step)
                { //step
                    baseProgressbar.IsIndeterminate = false;
                    baseProgressbar.Value = originalValue;
                }
                else
                { //indeterminate
                    baseProgressbar.IsIndeterminate = true;
                    // Indeterminate mode fills the bar to Maximum, so the animation runs across
                    // the full width; originalValue keeps the configured value.
                    baseProgressbar.Value = baseProgressbar.Maximum;
                }
            }
            else
            { //progressbar "normale"
                baseProgressbar.IsIndeterminate = false;

                //Valore e indeterminate
                // The bar is filled to Maximum before the brushes change and is then returned to
                // originalValue.
                baseProgressbar.Value = baseProgressbar.Maximum;

                //Colore dello sfondo della progressbar
                ImageBrush backBrush = new ImageBrush();
                backBrush.AlignmentX = AlignmentX.Left;
                backBrush.AlignmentY = AlignmentY.Center;
                backBrush.ImageSource = backImage;
                backBrush.Stretch = Stretch.None;
                backBrush.Viewport = new System.Windows.Rect(0, 0, 1, 1);
                baseProgressbar.Background = backBrush;

                //Barretta
                ImageBrush foreBrush = new ImageBrush();
                foreBrush.AlignmentX = AlignmentX.Left;
                foreBrush.AlignmentY = AlignmentY.Center;
                foreBrush.ImageSource = foreImage;
                foreBrush.Stretch = Stretch.None;
                backBrush.Viewport = new System.Windows.Rect(0, 0, 1, 1);
                baseProgressbar.Foreground = foreBrush;

                baseProgressbar.Value = originalValue;
            }
        }
        #endregion

        #region EVENTI DELL'OBJECT CLONATO
        /// <summary>
        /// In MainScreenPreview the element becomes selected; in every mode the owner is told, with
        /// the current selection flag, under the name "ObjectSelected".
        /// </summary>
        private void baseControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    this.IsObjectSelected = true;
                }
                // The event delegate is invoked directly; any exception raised here is logged by
                // WriteException.
                this.PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(true, isObjectSelected, "ObjectSelected", thisObjectDefinition));
            }
            catch (Exception err)
            { GigaTouchGlobal.WriteException(err); }
        }

        /// <summary>
        /// Selects the element in MainScreenPreview and reports the double click to the owner in
        /// every mode.
        /// </summary>
        private void baseControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    this.IsObjectSelected = true;
                }
                this.PreviewObjectDoubleClicked(this, new PreviewObjectClickedEventArgs(thisObjectDefinition));
            }
            catch (Exception err)
            { GigaTouchGlobal.WriteException(err); }
        }

        /// <summary>
        /// Same pattern as the double click, reported through PreviewObjectRightClick.
        /// </summary>
        private void baseControl_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    this.IsObjectSelected = true;
                }
                this.PreviewObjectRightClick(this, new PreviewObjectClickedEventArgs(thisObjectDefinition));
            }
            catch (Exception err)
            { GigaTouchGlobal.WriteException(err); }
        }

        /// <summary>
        /// Hover is shown and reported only in MainScreenPreview; other modes ignore it.
        /// </summary>
        private void baseControl_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    this.IsMouseOverObject = true;
                    this.PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(true, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
                }
            }
            catch (Exception err)
            { GigaTouchGlobal.WriteException(err); }
        }

        /// <summary>
        /// Clears the hover border and reports the change with false as the first argument, pairing
        /// with MouseEnter.
        /// </summary>
        private void baseControl_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    this.IsMouseOverObject = false;
                    this.PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(false, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
                }
            }
            catch (Exception err)
            { GigaTouchGlobal.WriteException(err); }
        }

        /// <summary>
        /// Copies the control's Width and Height to the canvas, the bar and the three borders so
        /// they always cover the whole element.
        /// </summary>
        private void baseControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            contentCanvas.Width = this.Width;
            baseProgressbar.Width = this.Width;
            selectedBorder.Width = this.Width;
            mouseOverBorder.Width = this.Width;
            dragOverBorder.Width = this.Width;

            contentCanvas.Height = this.Height;
            baseProgressbar.Height = this.Height;
            selectedBorder.Height = this.Height;
            mouseOverBorder.Height = this.Height;
            dragOverBorder.Height = this.Height;
        }

        /// <summary>
        /// Mirrors the control's enabled state onto the inner bar.
        /// </summary>
        private void baseControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            baseProgressbar.IsEnabled = this.IsEnabled;
        }
        #endregion

        #region EVENTI DELL'OGGETTO STESSO

        //EVENTI PREVIEW
        internal event EventHandler<PreviewObjectValueChangedEventArgs> PreviewObjectValueChanged;
        /// <summary>
        /// Copying the delegate to a local before the null check keeps a handler removed in between
        /// from being called through a null reference; handler exceptions are logged.
        /// </summary>
        internal virtual void OnPreviewObjectValueChanged(PreviewObjectValueChangedEventArgs e)
        {
            try
            {
                EventHandler<PreviewObjectValueChangedEventArgs> handler = PreviewObjectValueChanged;
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception err)
            { GigaTouchGlobal.WriteException(err); }
        }

        internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectDoubleClicked;
        /// <summary>
        /// Same raise pattern as OnPreviewObjectValueChanged for double clicks.
        /// </summary>
        internal virtual void OnPreviewObjectDoubleClick(PreviewObjectClickedEventArgs e)
        {
            try
            {
                EventHandler<PreviewObjectClickedEventArgs> handler = PreviewObjectDoubleClicked;
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception err)
            { GigaTouchGlobal.WriteException(err); }
        }

        internal event EventHandler<PreviewObjectClickedEventArgs> PreviewObjectRightClick;
        /// <summary>
        /// Same raise pattern for right clicks.
        /// </summary>
        internal virtual void OnPreviewObjectRightClick(PreviewObjectClickedEventArgs e)
        {
            try
            {
                EventHandler<PreviewObjectClickedEventArgs> handler = PreviewObjectRightClick;
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception err)
            { GigaTouchGlobal.WriteException(err); }
        }

        internal event EventHandler<PreviewObjectDroppedEventArgs> PreviewObjectDrop;
        /// <summary>
        /// Same raise pattern for accepted drops.
        /// </summary>
        internal virtual void OnPreviewObjectDropped(PreviewObjectDroppedEventArgs e)
        {
            try
            {
                EventHandler<PreviewObjectDroppedEventArgs> handler = PreviewObjectDrop;
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception err)
            { GigaTouchGlobal.WriteException(err); }
        }
        #endregion

        #region EVENTI DEL DRAG ON DROP
        /// <summary>
        /// Drag effects are set to None whatever the data; only a file drop is checked, and its
        /// result is kept for Drop.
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
                    if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
                        allowObjectDrop = AllowObjectDrop(e);
                }
            }
            catch (Exception err)
            { GigaTouchGlobal.WriteException(err); }
        }

        /// <summary>
        /// Hides the drag border in every mode, even though only MainScreenPreview shows it.
        /// </summary>
        private void baseControl_DragLeave(object sender, DragEventArgs e)
        {
            dragOverBorder.Visibility = Visibility.Hidden;
        }

        private void baseControl_DragOver(object sender, DragEventArgs e)
        { }

        /// <summary>
        /// Forwards the drop only if DragEnter accepted the file and the mode is MainScreenPreview,
        /// then clears the flag so a later drop without a new check is ignored.
        /// </summary>
        private void baseControl_Drop(object sender, DragEventArgs e)
        {
            try
            {
                dragOverBorder.Visibility = Visibility.Hidden;
                if (allowObjectDrop == true && interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                    this.PreviewObjectDrop(this, new PreviewObjectDroppedEventArgs(thisObjectDefinition, draggedItemFullName));
                allowObjectDrop = false;
            }
            catch (Exception err)
            { GigaTouchGlobal.WriteException(err); }
        }

        /// <summary>
        /// Accepts exactly one dropped path whose folder exists and whose extension is a supported
        /// picture format; e.g. two files, or a text file, give false.
        /// </summary>
        private bool AllowObjectDrop(DragEventArgs e)
        {
            bool retValue = false;
            string[] fullNameStrings = null;
            try
            {
                fullNameStrings = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (fullNameStrings != null && fullNameStrings.Length == 1)
                {
                    //Tutto sommato un file può anche andar bene, quindi fa gli ulteriori controlli
                    retValue = true;
                    // The path is stored before the later checks, so it keeps the last single path
                    // even when they reject it.
                    draggedItemFullName = fullNameStrings[0];

                    if (System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(fullNameStrings[0])) == false)
                        retValue = false;
                    if (GigaTouchGlobal.IsSupportedPictureFormat(SystemUtil.GetFileExtension(draggedItemFullName)) == false)
                        retValue = false;
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
                retValue = false;
            }
            return retValue;
        }
        #endregion

        #region AMMAZZA
        /// <summary>
        /// Detaches the border brushes, the control's event handlers and the bindings; returns Ok,
        /// or the code from WriteException if a step throws.
        /// </summary>
        public GigaTouchGlobal.RetCodes Unload()
        {
            GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                selectedBorder.BorderBrush = null;
                mouseOverBorder.BorderBrush = null;
                dragOverBorder.BorderBrush = null;
                baseControl.MouseLeftButtonUp -= new MouseButtonEventHandler(baseControl_MouseLeftButtonUp);
                baseControl.MouseEnter -= new MouseEventHandler(baseControl_MouseEnter);
                baseControl.MouseLeave -= new MouseEventHandler(baseControl_MouseLeave);
                baseControl.MouseDoubleClick -= new MouseButtonEventHandler(baseControl_MouseDoubleClick);
                baseControl.MouseRightButtonUp -= new MouseButtonEventHandler(baseControl_MouseRightButtonUp);
                baseControl.DragEnter -= new DragEventHandler(baseControl_DragEnter);
                baseControl.DragLeave -= new DragEventHandler(baseControl_DragLeave);
                baseControl.DragOver -= new DragEventHandler(baseControl_DragOver);
                baseControl.Drop -= new DragEventHandler(baseControl_Drop);
                baseControl.IsEnabledChanged -= new DependencyPropertyChangedEventHandler(baseControl_IsEnabledChanged);
                baseControl.SizeChanged -= new SizeChangedEventHandler(baseControl_SizeChanged);
                selectedBorder.BorderBrush = null;
                mouseOverBorder.BorderBrush = null;
                dragOverBorder.BorderBrush = null;
                //leviamo tutti i binding
                BindingOperations.ClearAllBindings(baseControl);
                BindingOperations.ClearAllBindings(baseProgressbar);
                BindingOperations.ClearAllBindings(baseProgressbar);
                BindingOperations.ClearAllBindings(selectedBorder);
                BindingOperations.ClearAllBindings(mouseOverBorder);
                BindingOperations.ClearAllBindings(this);
            }
            catch (Exception ex)
            {
                retValue = GigaTouchGlobal.WriteException(ex);
            }
            return retValue;
        }
        #endregion
    }
}
