/*
 * Previews an input box in a screen editor as a WPF user control: a text box (baseTextBox) sits in
 * a canvas together with three overlay borders for selection, mouse-over and drag-over. The full
 * constructor applies size, enabled state, background and font, then, unless the box must start
 * empty, SetType turns the given string value into display text according to the input box type.
 * Mouse handlers toggle the selection and hover borders only in the main screen preview placement
 * and report the change through PreviewObjectValueChanged with the object definition attached.
 * Unload detaches the handlers, clears border brushes and removes all bindings from the control
 * and its parts.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Localization;
using GigaTouchGlobal = GigaTouch.GigaTouchGlobal;
using System.Windows.Input;

namespace GigaTouch.Editors.ScreenPreviewer
{
    /// <summary>
    /// Logica di interazione per InputboxElement.xaml
    /// </summary>
    public partial class InputboxElement : UserControl
    {
        #region Properties

        /// <summary>
        /// Starts as String and is overwritten by the full constructor before SetType runs, because
        /// SetType chooses its formatting branch from this field.
        /// </summary>
        private GigaTouchGlobal.InputboxType type = GigaTouchGlobal.InputboxType.String;

        /// <summary>
        /// Reading truncates the double Width to int, so a width of 120.7 reads as 120; writing
        /// changes Width, which baseControl_SizeChanged copies onto the inner elements.
        /// </summary>
        public int SizeX
        {
            get { return (int)Width; }
            set { Width = value; }
        }

        public int SizeY
        {
            get { return (int)Height; }
            set { Height = value; }
        }

        /// <summary>
        /// Gives the text exactly as displayed, so after SetType it holds formatted, clamped or
        /// masked text rather than the raw value.
        /// </summary>
        public string Text
        {
            get
            {
                return baseTextBox.Text;
            }
            set
            {
                baseTextBox.Text = value;
            }
        }

        /// <summary>
        /// Maps to IsEnabled; baseControl_IsEnabledChanged then mirrors the new state onto
        /// baseTextBox.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return IsEnabled;
            }
            set
            {
                IsEnabled = value;
            }
        }

        /// <summary>
        /// Converts channel by channel between System.Drawing.Color and the WPF Color; the getter
        /// casts Background to SolidColorBrush, so it only works while the background is a solid
        /// brush, such as the one the setter creates.
        /// </summary>
        public System.Drawing.Color BackColor
        {
            get
            {
                Color color = ((System.Windows.Media.SolidColorBrush)Background).Color;
                return System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B);
            }
            set
            {
                Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(value.A, value.R, value.G, value.B));
            }
        }

        /// <summary>
        /// Stays -1 until a font with a non-null Family is assigned through Font.
        /// </summary>
        private int fontId = -1;

        public FontElement Font
        {
            // Builds a new FontElement on every read from the text box's current values, read
            // through the FontProperties dependency properties, plus the stored fontId.
            get
            {
                return new FontElement() { Id = fontId, Family = (FontFamily)this.baseTextBox.GetValue(FontProperties.Family), Size = (double)this.baseTextBox.GetValue(FontProperties.Size), Weight = (FontWeight)this.baseTextBox.GetValue(FontProperties.Weight), Style = (FontStyle)this.baseTextBox.GetValue(FontProperties.Style), Decorations = (TextDecorationCollection)this.baseTextBox.GetValue(FontProperties.Decorations), ForeColorBrush = (Brush)baseTextBox.GetValue(FontProperties.ForeColor) };
            }
            set
            {
                // A null font, or one without a family, is ignored: the previous font settings and
                // fontId stay as they were.
                if (value != null && value.Family != null)
                {
                    fontId = value.Id;
                    baseTextBox.FontFamily = value.Family;
                    baseTextBox.FontSize = value.Size;
                    baseTextBox.FontWeight = value.Weight;
                    baseTextBox.FontStyle = value.Style;
                    baseTextBox.Foreground = value.ForeColorBrush;
                    baseTextBox.TextDecorations = value.Decorations;
                    fontURI = value.FontURI;
                }
            }
        }

        /// <summary>
        /// Set only by the full constructor (null after the parameterless one) and passed as
        /// payload in every PreviewObjectValueChanged event.
        /// </summary>
        private StateMachineObjectDefinition thisObjectDefinition;
        public StateMachineObjectDefinition ObjectDefinition
        {
            get { return thisObjectDefinition; }
        }

        private bool isObjectSelected;

        public bool IsObjectSelected
        {
            get { return isObjectSelected; }
            set
            {
                isObjectSelected = value;
                // Hidden rather than Collapsed keeps the border's layout space while it is
                // invisible.
                selectedBorder.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        private bool isMouseOverObject;

        public bool IsMouseOverObject
        {
            get { return isMouseOverObject; }
            set
            {
                isMouseOverObject = value;
                // Same pattern as the selection border: the flag and the visibility of
                // mouseOverBorder always change together.
                mouseOverBorder.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Decides whether mouse handlers change the border flags; only MainScreenPreview does.
        /// </summary>
        private ScreenElement.PreviewElementPlacement interactionMode;
        private Uri fontURI;
        private object originalValue;

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Base constructor, to use with XAML editor
        /// </summary>
        public InputboxElement()
        {
            // Loads the XAML parts; nothing named in XAML exists before this call.
            InitializeComponent();
        }

        /// <summary>
        /// Create an instance of the object directly from the code passing all the parameters
        /// </summary>
        /// <param name="pSizeX">Width</param>
        /// <param name="pSizeY">Height</param>
        /// <param name="pType">Type of value</param>
        /// <param name="pEnabled">Enabled</param>
        /// <param name="pMinValue">Minimum value</param>
        /// <param name="pMaxValue">Maximum value</param>
        /// <param name="pValue">Value</param>
        /// <param name="stringValue">String Value</param>
        /// <param name="maxLength">Maximum text length</param>
        /// <param name="decimalDigits">Decimal digits</param>
        /// <param name="trueText">True value text</param>
        /// <param name="falseText">False value text</param>
        /// <param name="pFont">GigaTouch Font</param>
        /// <param name="pBackcolor">Background color</param>
        /// <param name="isSelected">If true the object is initialized as selected</param>
        /// <param name="passwordChar">If true the object is initialized as Password</param>
        /// <param name="setNullAtStart">If true the object is empty at startup</param>
        /// <param name="pZoom">Zoom factor</param>
        /// <param name="pThisObjectDefinition">The reference to the GigaTouch object</param>
        /// <param name="pInteractionMode">Display simulator or Main window</param>
        public InputboxElement(int pSizeX,
                                int pSizeY,
                                GigaTouchGlobal.InputboxType pType,
                                bool pEnabled,
                                long pMinValue,
                                long pMaxValue,
                                object pValue,
                                string stringValue,
                                int maxLength,
                                long decimalDigits,
                                string trueText,
                                string falseText,
                                FontElement pFont,
                                System.Drawing.Color pBackcolor,
                                bool isSelected,
                                bool passwordChar,
                                bool setNullAtStart,                                
                                decimal pZoom,
                                StateMachineObjectDefinition pThisObjectDefinition,
                                ScreenElement.PreviewElementPlacement pInteractionMode)
        {
            // Must precede every property assignment below, since the setters touch baseTextBox
            // and the borders created here.
            InitializeComponent();

            thisObjectDefinition = pThisObjectDefinition;
            interactionMode = pInteractionMode;

            SizeX = pSizeX;
            SizeY = pSizeY;
            Enabled = pEnabled;
            BackColor = pBackcolor;
            // Font is applied before any text is written, so SetType's text appears in the final
            // font and color.
            Font = pFont;

            originalValue = pValue;
            // The type must be stored before SetType, which switches on this field rather than on
            // a parameter.
            type = pType;

            // An empty start skips SetType entirely, so isSelected has no effect in this case
            // either.
            if (setNullAtStart)
            {
                baseTextBox.Text = "";
            }
            else
            {
                SetType(pMinValue, pMaxValue, pValue, decimalDigits, stringValue, maxLength, passwordChar, trueText, falseText);

                if(isSelected)
                {
                    // Selecting the whole text lets the next typed input replace it.
                    baseTextBox.SelectAll();
                }
            }

            // The selection border is hidden regardless of isSelected; that flag only affects text
            // selection in the text box.
            IsObjectSelected = false;
            selectedBorder.BorderBrush = GigaTouchGlobal.SelectedBrush;
            mouseOverBorder.BorderBrush = GigaTouchGlobal.MouseOverBrush;
        }

        /// <summary>
        /// Derives the display text from stringValue; any exception is logged and leaves the text
        /// as it was.
        /// </summary>
        private void SetType(long pMinValue,
                                    long pMaxValue, 
                                    object pValue, 
                                    long decimalDigits, 
                                    string stringValue, 
                                    int maxLength, 
                                    bool passwordChar, 
                                    string trueText,
                                    string falseText)
        {
            try
            {
                switch (type)
                {
                    // bool.TryParse accepts "true" or "false" in any letter case; "TRUE" shows
                    // trueText, while an unparseable string leaves the text unchanged.
                    case GigaTouchGlobal.InputboxType.Boolean:
                        bool boolValue = false;
                        if (Boolean.TryParse(stringValue, out boolValue))
                        {
                            if (boolValue)
                            {
                                baseTextBox.Text = trueText;
                            }
                            else
                            {
                                baseTextBox.Text = falseText;
                            }
                        }
                            
                        break;
                    // Long, Word and Byte share one branch: the same parsing, clamping to
                    // pMinValue..pMaxValue, scaling and masking.
                    case GigaTouchGlobal.InputboxType.Long:
                    case GigaTouchGlobal.InputboxType.Word:
                    case GigaTouchGlobal.InputboxType.Byte:
                        long value = -1;                        
                        string valueString = "";
                        // Text that does not parse as a 64-bit integer leaves the box unchanged
                        // and skips formatting.
                        if (Int64.TryParse(stringValue, out value))
                        {
                            //Control
                            if (value > pMaxValue)
                            {
                                // Clamping example: 500 with a range of 0..255 becomes 255; the
                                // maximum is checked first, so if pMinValue exceeds pMaxValue the
                                // minimum wins.
                                value = pMaxValue;
                            }
                            if (value < pMinValue)
                            {
                                value = pMinValue;
                            }
                            // The last decimalDigits digits are the decimals, shown after the
                            // separator: 12345 with 2 decimal digits shows 123.45, and with 0
                            // digits the value is shown whole.
                            // The number is formatted with the application's localization culture,
                            // not the thread culture.
                            valueString = (value / (decimal)Math.Pow(10, decimalDigits)).ToString("F" + decimalDigits, LocalizationManager.ActualCulture);
                            // Masking comes after formatting, so every character, sign and
                            // separator included, becomes an asterisk: "123.45" shows as six
                            // asterisks.
                            if (passwordChar)
                            {
                                valueString = new String('*', valueString.Length);
                            }

                            baseTextBox.Text = valueString;
                        }
                        
                        break;
                    // Types with no case here leave the text as XAML or earlier code set it.
                    case GigaTouchGlobal.InputboxType.String:
                        // Take only maxLenght string
                        string stringText = "";
                        if (stringValue != "")
                        {
                            // Truncation example: "ABCDEFG" with maxLength 4 becomes "ABCD";
                            // shorter strings are kept whole.
                            stringText = (stringValue.Length > maxLength) ? stringValue.Substring(0, maxLength) : stringValue;
                        }
                        // Managing password char
                        if (passwordChar)
                        {
                            // Applied after truncation, so the asterisk count equals the shown
                            // length, never the original one.
                            stringText = new String('*', stringText.Length);
                        }
                        // Text box with already managed string
                        baseTextBox.Text = stringText;
                        break;
                }
            }
            catch (Exception err)
            {
                //Unexpected error
                GigaTouchGlobal.WriteException(err);
            }
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// The selection is set only in the main preview, but the event is raised in every
        /// placement, carrying the current isObjectSelected value, which outside the main preview
        /// may still be false.
        /// </summary>
        private void baseControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    IsObjectSelected = true;
                }

                // Raised directly through the delegate, with the property name "ObjectSelected"
                // and the object definition so subscribers can tell which element changed.
                PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(true, isObjectSelected, "ObjectSelected", thisObjectDefinition));
            }
            catch (Exception err)
            {
                //Unexpected error
                GigaTouchGlobal.WriteException(err);
            }
        }

        /// <summary>
        /// Outside the main preview, entering the control neither shows the hover border nor raises
        /// an event.
        /// </summary>
        private void baseControl_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    IsMouseOverObject = true;

                    // Reports the hover state under the name "ObjectMouseOver"; MouseLeave reports
                    // the same name with false.
                    PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(true, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
                }
            }
            catch (Exception err)
            {
                //Unexpected error
                GigaTouchGlobal.WriteException(err);
            }
        }

        private void baseControl_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                if (interactionMode == ScreenElement.PreviewElementPlacement.MainScreenPreview)
                {
                    // Clearing the flag hides mouseOverBorder again, undoing MouseEnter.
                    IsMouseOverObject = false;

                    PreviewObjectValueChanged(this, new PreviewObjectValueChangedEventArgs(false, isMouseOverObject, "ObjectMouseOver", thisObjectDefinition));
                }
            }
            catch (Exception err)
            {
                //Unexpected error
                GigaTouchGlobal.WriteException(err);
            }
        }

        /// <summary>
        /// Copies this control's Width and Height, not e.NewSize, onto the canvas, the text box and
        /// all three borders, so the overlays always cover exactly the text box area.
        /// </summary>
        private void baseControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            contentCanvas.Width = Width;
            baseTextBox.Width = Width;
            selectedBorder.Width = Width;
            mouseOverBorder.Width = Width;
            dragOverBorder.Width = Width;

            contentCanvas.Height = Height;
            baseTextBox.Height = Height;
            selectedBorder.Height = Height;
            mouseOverBorder.Height = Height;
            dragOverBorder.Height = Height;
        }

        private void baseControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Keeps the inner text box's enabled state in step with the control's, so a disabled
            // element also blocks text editing.
            baseTextBox.IsEnabled = IsEnabled;
        }

        #endregion Events

        #region GT-Events

        internal event EventHandler<PreviewObjectValueChangedEventArgs> PreviewObjectValueChanged;
        /// <summary>
        /// Unlike the mouse handlers, this checks for subscribers first, so calling it with no
        /// handler attached does nothing.
        /// </summary>
        internal virtual void OnPreviewObjectValueChanged(PreviewObjectValueChangedEventArgs e)
        {
            try
            {
                if (PreviewObjectValueChanged != null)
                {
                    PreviewObjectValueChanged(this, e);
                }
            }
            catch (Exception err)
            {
                //Unexpected error
                GigaTouchGlobal.WriteException(err);
            }
        }
        #endregion GT-Events

        #region Methods

        /// <summary>
        /// Returns Ok unless an exception occurs, in which case the code returned by WriteException
        /// is passed back to the caller.
        /// </summary>
        public GigaTouchGlobal.RetCodes Unload()
        {
            GigaTouchGlobal.RetCodes status = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                selectedBorder.BorderBrush = null;
                mouseOverBorder.BorderBrush = null;

                // Removing handlers with new delegate instances works because delegates compare
                // equal when target and method match.
                baseControl.MouseLeftButtonUp -= new MouseButtonEventHandler(baseControl_MouseLeftButtonUp);
                baseControl.MouseEnter -= new MouseEventHandler(baseControl_MouseEnter);
                baseControl.MouseLeave -= new MouseEventHandler(baseControl_MouseLeave);
                baseControl.IsEnabledChanged -= new DependencyPropertyChangedEventHandler(baseControl_IsEnabledChanged);
                baseControl.SizeChanged -= new SizeChangedEventHandler(baseControl_SizeChanged);
                selectedBorder.BorderBrush = null;
                mouseOverBorder.BorderBrush = null;
                dragOverBorder.BorderBrush = null;

                // Each named part and the control itself lose all data bindings, so bound sources
                // no longer update the control after it is unloaded.
                BindingOperations.ClearAllBindings(baseTextBox);
                BindingOperations.ClearAllBindings(contentCanvas);
                BindingOperations.ClearAllBindings(baseControl);
                BindingOperations.ClearAllBindings(selectedBorder);
                BindingOperations.ClearAllBindings(mouseOverBorder);
                BindingOperations.ClearAllBindings(dragOverBorder);

                BindingOperations.ClearAllBindings(this);
            }
            catch (Exception err)
            {
                status = GigaTouchGlobal.WriteException(err);
            }
            return status;
        }

        #endregion Methods
    }
}
