// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// Appearance and its kin. They hold what the designers and the code set; what maps onto a
// WinForms control (colours, image, font, alignment) is applied to the control that owns it,
// the rest (gradients, borders, alpha) is kept as data.

using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
    public abstract class AppearanceBase
    {
        private Color foreColor = Color.Empty;
        private Color backColor = Color.Empty;
        private Color backColor2 = Color.Empty;
        private Color borderColor = Color.Empty;
        private Color borderColor2 = Color.Empty;
        private Color foreColorDisabled = Color.Empty;
        private Color backColorDisabled = Color.Empty;
        private Color backColorDisabled2 = Color.Empty;
        private object image;
        private Image imageBackground;
        private ImageBackgroundStyle imageBackgroundStyle;
        private HAlign textHAlign = HAlign.Default;
        private VAlign textVAlign = VAlign.Default;
        private HAlign imageHAlign = HAlign.Default;
        private VAlign imageVAlign = VAlign.Default;
        private GradientStyle backGradientStyle = GradientStyle.Default;
        private GradientAlignment backGradientAlignment = GradientAlignment.Default;
        private TextTrimming textTrimming = TextTrimming.Default;
        private Alpha backColorAlpha = Alpha.Default;
        private Alpha borderAlpha = Alpha.Default;
        private short alphaLevel;
        private FontData fontData;

        /// <summary>Raised when a property changes, so the owning control can apply it.</summary>
        public event EventHandler PropertyChanged;

        protected void OnPropertyChanged()
        {
            this.PropertyChanged?.Invoke(this, EventArgs.Empty);
        }

        public Color ForeColor { get { return foreColor; } set { foreColor = value; OnPropertyChanged(); } }
        public Color BackColor { get { return backColor; } set { backColor = value; OnPropertyChanged(); } }
        public Color BackColor2 { get { return backColor2; } set { backColor2 = value; OnPropertyChanged(); } }
        public Color BorderColor { get { return borderColor; } set { borderColor = value; OnPropertyChanged(); } }
        public Color BorderColor2 { get { return borderColor2; } set { borderColor2 = value; OnPropertyChanged(); } }
        /// <summary>
        /// ForeColorDisabled, BackColorDisabled and BackColorDisabled2 are only stored: ApplyTo
        /// never reads them, so a disabled control keeps the WinForms disabled look. Infragistics
        /// instead paints a disabled element with these colours.
        /// </summary>
        public Color ForeColorDisabled { get { return foreColorDisabled; } set { foreColorDisabled = value; OnPropertyChanged(); } }
        public Color BackColorDisabled { get { return backColorDisabled; } set { backColorDisabled = value; OnPropertyChanged(); } }
        public Color BackColorDisabled2 { get { return backColorDisabled2; } set { backColorDisabled2 = value; OnPropertyChanged(); } }

        /// <summary>An Image (or an image list index, kept as data).</summary>
        public object Image { get { return image; } set { image = value; OnPropertyChanged(); } }
        public Image ImageBackground { get { return imageBackground; } set { imageBackground = value; OnPropertyChanged(); } }
        public ImageBackgroundStyle ImageBackgroundStyle { get { return imageBackgroundStyle; } set { imageBackgroundStyle = value; OnPropertyChanged(); } }

        public HAlign TextHAlign { get { return textHAlign; } set { textHAlign = value; OnPropertyChanged(); } }
        public VAlign TextVAlign { get { return textVAlign; } set { textVAlign = value; OnPropertyChanged(); } }
        public HAlign ImageHAlign { get { return imageHAlign; } set { imageHAlign = value; OnPropertyChanged(); } }
        public VAlign ImageVAlign { get { return imageVAlign; } set { imageVAlign = value; OnPropertyChanged(); } }

        /// <summary>The designers write the alignments as strings ("Left", "Middle", ...).</summary>
        public string TextHAlignAsString
        {
            get { return textHAlign.ToString(); }
            set { TextHAlign = (HAlign)Enum.Parse(typeof(HAlign), value, true); }
        }

        public string TextVAlignAsString
        {
            get { return textVAlign.ToString(); }
            set { TextVAlign = (VAlign)Enum.Parse(typeof(VAlign), value, true); }
        }

        public GradientStyle BackGradientStyle { get { return backGradientStyle; } set { backGradientStyle = value; OnPropertyChanged(); } }
        public GradientAlignment BackGradientAlignment { get { return backGradientAlignment; } set { backGradientAlignment = value; OnPropertyChanged(); } }
        public TextTrimming TextTrimming { get { return textTrimming; } set { textTrimming = value; OnPropertyChanged(); } }
        public Alpha BackColorAlpha { get { return backColorAlpha; } set { backColorAlpha = value; OnPropertyChanged(); } }
        public Alpha BorderAlpha { get { return borderAlpha; } set { borderAlpha = value; OnPropertyChanged(); } }
        public short AlphaLevel { get { return alphaLevel; } set { alphaLevel = value; OnPropertyChanged(); } }

        public FontData FontData
        {
            get
            {
                if (fontData == null)
                {
                    fontData = new FontData();
                    fontData.PropertyChanged += (s, e) => OnPropertyChanged();
                }
                return fontData;
            }
        }

        internal bool HasFontData { get { return fontData != null; } }

        /// <summary>Applies what maps onto a WinForms control: colours, font, image and alignment.</summary>
        public void ApplyTo(Control control)
        {
            if (control == null)
                return;

            Color back = backColor;
            if (backColorAlpha == Alpha.Transparent)
                back = Color.Transparent;
            else if (backColorAlpha == Alpha.UseAlphaLevel && !back.IsEmpty && alphaLevel > 0)
                back = Color.FromArgb(Math.Min(255, (int)alphaLevel), back);

            if (!back.IsEmpty)
            {
                try
                {
                    control.BackColor = back;
                }
                catch (ArgumentException)
                {
                    // The control takes no transparent back colour: use the opaque colour.
                    control.BackColor = back == Color.Transparent ? control.BackColor : Color.FromArgb(255, back);
                }
            }

            if (!foreColor.IsEmpty)
                control.ForeColor = foreColor;

            if (fontData != null)
            {
                Font font = fontData.ApplyTo(control.Font);
                if (font != null)
                    control.Font = font;
            }

            ContentAlignment textAlign = ToContentAlignment(textHAlign, textVAlign, ContentAlignment.MiddleLeft);
            ContentAlignment imageAlign = ToContentAlignment(imageHAlign, imageVAlign, ContentAlignment.MiddleCenter);

            if (control is Label label)
            {
                if (image is Image labelImage)
                    label.Image = labelImage;
                else if (image == null && label.Image != null)
                    label.Image = null;
                if (textHAlign != HAlign.Default || textVAlign != VAlign.Default)
                    label.TextAlign = textAlign;
                if (imageHAlign != HAlign.Default || imageVAlign != VAlign.Default)
                    label.ImageAlign = imageAlign;
                // Only EllipsisCharacter has an effect here, through AutoEllipsis, and any other
                // value turns AutoEllipsis off. Word trimming draws like Default in this stub,
                // unlike Infragistics, which trims such text at a word boundary.
                label.AutoEllipsis = textTrimming == TextTrimming.EllipsisCharacter;
            }
            else if (control is ButtonBase button)
            {
                if (image is Image buttonImage)
                    button.Image = buttonImage;
                else if (image == null && button.Image != null)
                    button.Image = null;
                if (textHAlign != HAlign.Default || textVAlign != VAlign.Default)
                    button.TextAlign = textAlign;
                if (imageHAlign != HAlign.Default || imageVAlign != VAlign.Default)
                    button.ImageAlign = imageAlign;
            }
            else if (control is TextBox textBox)
            {
                // A TextBox takes only the horizontal text alignment. TextVAlign, the image and
                // the image alignments reach only Label and ButtonBase controls, unlike
                // Infragistics editors, which also place text vertically.
                if (textHAlign == HAlign.Center)
                    textBox.TextAlign = HorizontalAlignment.Center;
                else if (textHAlign == HAlign.Right)
                    textBox.TextAlign = HorizontalAlignment.Right;
                else if (textHAlign == HAlign.Left)
                    textBox.TextAlign = HorizontalAlignment.Left;
            }

            if (imageBackground != null)
            {
                control.BackgroundImage = imageBackground;
                control.BackgroundImageLayout = imageBackgroundStyle == ImageBackgroundStyle.Tiled ? ImageLayout.Tile : ImageLayout.Stretch;
            }
        }

        public static ContentAlignment ToContentAlignment(HAlign h, VAlign v, ContentAlignment defaultAlignment)
        {
            int column = h == HAlign.Left ? 0 : h == HAlign.Center ? 1 : h == HAlign.Right ? 2 : ColumnOf(defaultAlignment);
            int row = v == VAlign.Top ? 0 : v == VAlign.Middle ? 1 : v == VAlign.Bottom ? 2 : RowOf(defaultAlignment);
            // ContentAlignment is a bit field: TopLeft = 1, TopCenter = 2, TopRight = 4, MiddleLeft = 16, ... BottomRight = 1024.
            return (ContentAlignment)(1 << (row * 4 + column));
        }

        private static int ColumnOf(ContentAlignment a)
        {
            int bit = (int)Math.Log((int)a, 2);
            return bit % 4;
        }

        private static int RowOf(ContentAlignment a)
        {
            int bit = (int)Math.Log((int)a, 2);
            return bit / 4;
        }
    }

    public class Appearance : AppearanceBase
    {
        public Appearance()
        {
        }
    }

    public class FontData
    {
        private DefaultableBoolean bold = DefaultableBoolean.Default;
        private DefaultableBoolean italic = DefaultableBoolean.Default;
        private float sizeInPoints;

        internal event EventHandler PropertyChanged;

        public DefaultableBoolean Bold
        {
            get { return bold; }
            set { bold = value; PropertyChanged?.Invoke(this, EventArgs.Empty); }
        }

        public DefaultableBoolean Italic
        {
            get { return italic; }
            set { italic = value; PropertyChanged?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>The designers write Bold as a string ("True", "False").</summary>
        public string BoldAsString
        {
            get { return bold.ToString(); }
            set { Bold = (DefaultableBoolean)Enum.Parse(typeof(DefaultableBoolean), value, true); }
        }

        /// <summary>0 keeps the control's size.</summary>
        public float SizeInPoints
        {
            get { return sizeInPoints; }
            set { sizeInPoints = value; PropertyChanged?.Invoke(this, EventArgs.Empty); }
        }

        /// <summary>The font made from baseFont with what is set here, or null when nothing is set.</summary>
        public Font ApplyTo(Font baseFont)
        {
            if (baseFont == null || (bold == DefaultableBoolean.Default && italic == DefaultableBoolean.Default && sizeInPoints <= 0))
                return null;

            FontStyle style = baseFont.Style;
            if (bold == DefaultableBoolean.True) style |= FontStyle.Bold;
            else if (bold == DefaultableBoolean.False) style &= ~FontStyle.Bold;
            if (italic == DefaultableBoolean.True) style |= FontStyle.Italic;
            else if (italic == DefaultableBoolean.False) style &= ~FontStyle.Italic;

            float size = sizeInPoints > 0 ? sizeInPoints : baseFont.SizeInPoints;
            if (style == baseFont.Style && size == baseFont.SizeInPoints)
                return null;
            return new Font(baseFont.FontFamily, size, style, GraphicsUnit.Point);
        }
    }

    /// <summary>
    /// Keeps the appearance of one control: made on first use, re-applied to the control
    /// whenever the appearance (or another one assigned in its place) changes.
    /// </summary>
    public sealed class AppearanceHolder
    {
        private readonly Control owner;
        private readonly Action<AppearanceBase> apply;
        private AppearanceBase appearance;

        /// <summary>owner null keeps the appearance as data only.</summary>
        public AppearanceHolder(Control owner)
            : this(owner, null)
        {
        }

        /// <summary>apply replaces the plain ApplyTo(owner) for controls that do more with it.</summary>
        public AppearanceHolder(Control owner, Action<AppearanceBase> apply)
        {
            this.owner = owner;
            this.apply = apply ?? (a => a.ApplyTo(owner));
        }

        public bool HasAppearance { get { return appearance != null; } }

        public AppearanceBase Value
        {
            get
            {
                if (appearance == null)
                    Value = new Appearance();
                return appearance;
            }
            set
            {
                if (appearance != null)
                    appearance.PropertyChanged -= Appearance_PropertyChanged;
                appearance = value;
                if (appearance != null)
                {
                    appearance.PropertyChanged += Appearance_PropertyChanged;
                    if (owner != null)
                        apply(appearance);
                }
            }
        }

        private void Appearance_PropertyChanged(object sender, EventArgs e)
        {
            if (owner != null)
                apply(appearance);
        }
    }
}
