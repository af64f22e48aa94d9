// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the simple controls of Infragistics.Win.Misc, each on its WinForms twin.

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.Misc
{
    public class UltraLabel : Label
    {
        private readonly AppearanceHolder appearance;

        public UltraLabel()
        {
            appearance = new AppearanceHolder(this);
        }

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }

        /// <summary>
        /// This stub only stores these flags and never reads them, while Infragistics uses such
        /// flags to choose how the control is drawn.
        /// </summary>
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseAppStyling { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public UIElementBorderStyle BorderStyleOuter { get; set; }
        public UIElementBorderStyle BorderStyleInner { get; set; }

        public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }

        /// <summary>The designers give the padding as a size: width left and right, height top and bottom.</summary>
        public new Size Padding
        {
            get { return new Size(base.Padding.Left, base.Padding.Top); }
            set { base.Padding = new Padding(value.Width, value.Height, value.Width, value.Height); }
        }
    }

    public class UltraButton : Button
    {
        private readonly AppearanceHolder appearance;
        private readonly AppearanceHolder pressedAppearance;
        private Size imageSize = Size.Empty;

        public UltraButton()
        {
            appearance = new AppearanceHolder(this, ApplyAppearance);
            pressedAppearance = new AppearanceHolder(null);
        }

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }
        public AppearanceBase PressedAppearance { get { return pressedAppearance.Value; } set { pressedAppearance.Value = value; } }

        /// <summary>
        /// As with the label, the stub stores these flags and never uses them when drawing the
        /// button.
        /// </summary>
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseAppStyling { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public DefaultableBoolean UseHotTracking { get; set; }

        public UIElementButtonStyle ButtonStyle
        {
            get { return buttonStyle; }
            set
            {
                buttonStyle = value;
                switch (value)
                {
                    case UIElementButtonStyle.Borderless:
                    case UIElementButtonStyle.FlatBorderless:
                    case UIElementButtonStyle.PopupBorderless:
                        FlatStyle = FlatStyle.Flat;
                        FlatAppearance.BorderSize = 0;
                        break;
                    case UIElementButtonStyle.Flat:
                        FlatStyle = FlatStyle.Flat;
                        break;
                    default:
                        FlatStyle = FlatStyle.Standard;
                        break;
                }
            }
        }
        private UIElementButtonStyle buttonStyle;

        /// <summary>The size the appearance image is drawn at.</summary>
        public Size ImageSize
        {
            get { return imageSize; }
            set { imageSize = value; if (appearance.HasAppearance) ApplyAppearance(appearance.Value); }
        }

        private void ApplyAppearance(AppearanceBase value)
        {
            value.ApplyTo(this);
            if (value.Image is Image image && !imageSize.IsEmpty && image.Size != imageSize)
                Image = new Bitmap(image, imageSize);
        }
    }

    public class UltraPanelClientArea : Panel
    {
        public UltraPanelClientArea()
        {
            Dock = DockStyle.Fill;
        }
    }

    public class UltraPanel : Panel
    {
        private readonly AppearanceHolder appearance;
        private readonly UltraPanelClientArea clientArea;
        private UIElementBorderStyle borderStyle;

        public UltraPanel()
        {
            appearance = new AppearanceHolder(this);
            clientArea = new UltraPanelClientArea();
            Controls.Add(clientArea);
        }

        /// <summary>The panel the child controls go into.</summary>
        public UltraPanelClientArea ClientArea { get { return clientArea; } }

        /// <summary>
        /// The client area takes the panel's size at once, also while the designer code holds the
        /// layout: the children it places and anchors keep their designer positions.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            clientArea.Bounds = ClientRectangle;
        }

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }

        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseAppStyling { get; set; }

        public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }

        public new UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = BorderStyles.ToWinForms(value); }
        }

        /// <summary>Scrolling happens in the client area, where the children are.</summary>
        public override bool AutoScroll
        {
            get { return clientArea.AutoScroll; }
            set { clientArea.AutoScroll = value; }
        }

        public ScrollBarLook ScrollBarLook { get; } = new ScrollBarLook();

        /// <summary>The client area's vertical scroll bar.</summary>
        public VScrollProperties VerticalScrollProperties { get { return clientArea.VerticalScroll; } }
    }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        private readonly AppearanceHolder appearance;
        private readonly AppearanceHolder headerAppearance;

        public UltraGroupBox()
        {
            appearance = new AppearanceHolder(this);
            headerAppearance = new AppearanceHolder(null);
        }

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }

        /// <summary>The caption's appearance: its fore colour is the group box's caption colour.</summary>
        public AppearanceBase HeaderAppearance
        {
            get { return headerAppearance.Value; }
            set
            {
                headerAppearance.Value = value;
                if (value != null && !value.ForeColor.IsEmpty)
                    ForeColor = value.ForeColor;
            }
        }

        /// <summary>
        /// The stub only stores the header border, border style and caption alignment, so the plain
        /// GroupBox frame and caption are drawn whatever they hold, while Infragistics draws the
        /// group box by them.
        /// </summary>
        public UIElementBorderStyle HeaderBorderStyle { get; set; }
        public GroupBoxBorderStyle BorderStyle { get; set; }
        public GroupBoxCaptionAlignment CaptionAlignment { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseAppStyling { get; set; }
        public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }
        public ScrollBarLook ScrollBarLook { get; } = new ScrollBarLook();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class ScrollBarLook
    {
        /// <summary>
        /// The stub only stores the style and applies it to no scroll bar, unlike Infragistics,
        /// where it sets how the scroll bars look.
        /// </summary>
        public ScrollBarViewStyle ViewStyle { get; set; }
    }

    public class SplitterDragCompletedEventArgs : EventArgs
    {
    }

    public delegate void SplitterDragCompletedEventHandler(object sender, SplitterDragCompletedEventArgs e);

    /// <summary>A splitter that can collapse the control it resizes.</summary>
    public class UltraSplitter : Splitter
    {
        private readonly AppearanceHolder appearance;
        private readonly AppearanceHolder buttonAppearance;
        private bool collapsed;
        private Control collapsedTarget;

        public UltraSplitter()
        {
            // The designers give the splitter a transparent back colour.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            appearance = new AppearanceHolder(this);
            buttonAppearance = new AppearanceHolder(null);
        }

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }
        public AppearanceBase ButtonAppearance { get { return buttonAppearance.Value; } set { buttonAppearance.Value = value; } }

        public new UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set { borderStyle = value; base.BorderStyle = BorderStyles.ToWinForms(value); }
        }
        private UIElementBorderStyle borderStyle;

        public UIElementButtonStyle ButtonStyle { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseAppStyling { get; set; }
        public CollapseUIType CollapseUIType { get; set; }

        /// <summary>The extent the collapsed control gets back when it is restored.</summary>
        public int RestoreExtent { get; set; }

        public new int MinSize
        {
            get { return base.MinSize; }
            set { base.MinSize = value; }
        }

        public event EventHandler CollapsedChanged;

        public event SplitterDragCompletedEventHandler SplitterDragCompleted;

        /// <summary>Hides (or shows again) the control the splitter resizes.</summary>
        public bool Collapsed
        {
            get { return collapsed; }
            set
            {
                if (collapsed == value)
                    return;
                if (value)
                {
                    collapsedTarget = FindTarget();
                    if (collapsedTarget != null)
                    {
                        bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
                        int extent = vertical ? collapsedTarget.Width : collapsedTarget.Height;
                        if (extent > 0)
                            RestoreExtent = extent;
                        collapsedTarget.Visible = false;
                    }
                }
                else if (collapsedTarget != null)
                {
                    bool vertical = Dock == DockStyle.Left || Dock == DockStyle.Right;
                    if (RestoreExtent > 0)
                    {
                        if (vertical)
                            collapsedTarget.Width = RestoreExtent;
                        else
                            collapsedTarget.Height = RestoreExtent;
                    }
                    collapsedTarget.Visible = true;
                    collapsedTarget = null;
                }
                collapsed = value;
                CollapsedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnSplitterMoved(SplitterEventArgs sevent)
        {
            base.OnSplitterMoved(sevent);
            SplitterDragCompleted?.Invoke(this, new SplitterDragCompletedEventArgs());
        }

        /// <summary>The visible sibling docked to the same edge that touches the splitter.</summary>
        private Control FindTarget()
        {
            if (Parent == null)
                return null;
            foreach (Control control in Parent.Controls)
            {
                if (control == this || !control.Visible || control.Dock != Dock)
                    continue;
                switch (Dock)
                {
                    case DockStyle.Left:
                        if (control.Right == Left) return control;
                        break;
                    case DockStyle.Right:
                        if (control.Left == Right) return control;
                        break;
                    case DockStyle.Top:
                        if (control.Bottom == Top) return control;
                        break;
                    case DockStyle.Bottom:
                        if (control.Top == Bottom) return control;
                        break;
                }
            }
            return null;
        }
    }

    internal static class BorderStyles
    {
        public static System.Windows.Forms.BorderStyle ToWinForms(UIElementBorderStyle style)
        {
            switch (style)
            {
                case UIElementBorderStyle.Default:
                case UIElementBorderStyle.None:
                    return System.Windows.Forms.BorderStyle.None;
                case UIElementBorderStyle.Inset:
                case UIElementBorderStyle.InsetSoft:
                case UIElementBorderStyle.Raised:
                case UIElementBorderStyle.RaisedSoft:
                case UIElementBorderStyle.Etched:
                    return System.Windows.Forms.BorderStyle.Fixed3D;
                default:
                    return System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }
    }
}
