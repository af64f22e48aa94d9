// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the editor controls of Infragistics.Win.UltraWinEditors, each on its WinForms twin.

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraWinEditors
{
    /// <summary>A text box whose focus is its edit mode.</summary>
    public class UltraTextEditor : TextBox, ISupportInitialize
    {
        private readonly AppearanceHolder appearance;
        private readonly TextBoxEditor editor;
        private bool inEditMode;

        public UltraTextEditor()
        {
            appearance = new AppearanceHolder(this);
            editor = new TextBoxEditor(this);
        }

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }

        /// <summary>
        /// UseOsThemes, UseAppStyling, DisplayStyle, AlwaysInEditMode and ShowInkButton are only
        /// stored in this stub and change neither drawing nor edit mode. Infragistics acts on them,
        /// for example keeping the editor in edit mode when AlwaysInEditMode is true.
        /// </summary>
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseAppStyling { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public bool AlwaysInEditMode { get; set; }
        public ShowInkButton ShowInkButton { get; set; }
        public bool Nullable { get; set; }

        public new UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None
                    : value == UIElementBorderStyle.Solid || value == UIElementBorderStyle.SolidAll ? System.Windows.Forms.BorderStyle.FixedSingle
                    : System.Windows.Forms.BorderStyle.Fixed3D;
            }
        }
        private UIElementBorderStyle borderStyle;

        /// <summary>The editor behind the control, to ask about and leave edit mode.</summary>
        public EmbeddableEditorBase Editor { get { return editor; } }

        public bool IsInEditMode { get { return inEditMode; } }

        public event EventHandler ValueChanged;

        /// <summary>
        /// This stub shows no editor buttons and never raises EditorButtonClick. In Infragistics it
        /// is raised when a button on the editor is clicked.
        /// </summary>
        public event EventHandler<EditorButtonEventArgs> EditorButtonClick;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            EnterEditMode();
        }

        protected override void OnLeave(EventArgs e)
        {
            ExitEditMode(false, true);
            base.OnLeave(e);
        }

        internal bool EnterEditMode()
        {
            if (inEditMode)
                return true;
            CancelEventArgs args = new CancelEventArgs();
            OnBeforeEnterEditMode(args);
            if (args.Cancel)
                return false;
            inEditMode = true;
            OnAfterEnterEditMode(EventArgs.Empty);
            return true;
        }

        internal bool ExitEditMode(bool forceExit, bool applyChanges)
        {
            if (!inEditMode)
                return true;
            BeforeExitEditModeEventArgs args = new BeforeExitEditModeEventArgs();
            OnBeforeExitEditMode(args);
            if (args.Cancel && !forceExit)
                return false;
            inEditMode = false;
            OnAfterExitEditMode(EventArgs.Empty);
            return true;
        }

        // The edit-mode steps, for the editors derived from this one to override.
        protected virtual void OnBeforeEnterEditMode(CancelEventArgs args)
        {
        }

        protected virtual void OnAfterEnterEditMode(EventArgs args)
        {
        }

        protected virtual void OnBeforeExitEditMode(BeforeExitEditModeEventArgs args)
        {
        }

        protected virtual void OnAfterExitEditMode(EventArgs args)
        {
        }

        private sealed class TextBoxEditor : EmbeddableEditorBase
        {
            private readonly UltraTextEditor owner;

            public TextBoxEditor(UltraTextEditor owner)
            {
                this.owner = owner;
            }

            public override bool IsInEditMode { get { return owner.inEditMode; } }

            public override string CurrentEditText { get { return owner.Text; } }

            public override object Value { get { return owner.Text; } }

            public override bool ExitEditMode(bool forceExit, bool applyChanges)
            {
                return owner.ExitEditMode(forceExit, applyChanges);
            }
        }
    }

    public class EditorButtonEventArgs : EventArgs
    {
        public EditorButtonEventArgs(EditorButtonBase button)
        {
            this.Button = button;
        }

        public EditorButtonBase Button { get; private set; }
    }

    /// <summary>A button with a caption on an edge of an editor.</summary>
    public class EditorButton : EditorButtonBase
    {
        public EditorButton(string key) : base(key)
        {
        }

        public string Text { get; set; }
    }

    /// <summary>The buttons on one edge of an editor; the editor shows them again when the list changes.</summary>
    public class EditorButtonsCollection
    {
        private readonly List<EditorButtonBase> buttons = new List<EditorButtonBase>();
        private readonly Action changed;

        internal EditorButtonsCollection(Action changed)
        {
            this.changed = changed;
        }

        /// <summary>The buttons in the order they were added.</summary>
        internal IList<EditorButtonBase> Items { get { return buttons; } }

        public void Add(EditorButtonBase button)
        {
            buttons.Add(button);
            changed();
        }

        public void Clear()
        {
            buttons.Clear();
            changed();
        }
    }

    public class UltraNumericEditor : NumericUpDown
    {
        public new object Value
        {
            get { return base.Value; }
            set { base.Value = Convert.ToDecimal(value); }
        }
    }

    public class UltraComboEditor : ComboBox, ISupportInitialize
    {
        private readonly AppearanceHolder appearance;
        private DropDownStyle dropDownStyle = Infragistics.Win.DropDownStyle.DropDown;

        public UltraComboEditor()
        {
            appearance = new AppearanceHolder(this);
        }

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }

        /// <summary>
        /// UseOsThemes, DisplayStyle, AlwaysInEditMode, Nullable, DropDownButtonDisplayStyle and
        /// DropDownListAlignment are only stored here and have no effect. The Infragistics combo
        /// editor acts on them.
        /// </summary>
        public DefaultableBoolean UseOsThemes { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public bool AlwaysInEditMode { get; set; }
        public bool Nullable { get; set; }
        public ButtonDisplayStyle DropDownButtonDisplayStyle { get; set; }
        public DropDownListAlignment DropDownListAlignment { get; set; }

        /// <summary>Only values of the list may be chosen.</summary>
        public bool LimitToList
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList; }
            set { base.DropDownStyle = value ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public new DropDownStyle DropDownStyle
        {
            get { return dropDownStyle; }
            set
            {
                dropDownStyle = value;
                base.DropDownStyle = value == Infragistics.Win.DropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            }
        }

        /// <summary>The value of the selected item (its ValueMember when bound), or the text.</summary>
        public object Value
        {
            get { return SelectedIndex >= 0 ? (string.IsNullOrEmpty(ValueMember) ? SelectedItem : SelectedValue) : (object)Text; }
            set
            {
                if (!string.IsNullOrEmpty(ValueMember) && DataSource != null)
                {
                    SelectedValue = value;
                    return;
                }
                int index = value == null ? -1 : Items.IndexOf(value);
                if (index < 0 && value != null)
                    index = FindStringExact(value.ToString());
                SelectedIndex = index;
                if (index < 0 && value != null && base.DropDownStyle != ComboBoxStyle.DropDownList)
                    Text = value.ToString();
            }
        }

        public event EventHandler ValueChanged;

        /// <summary>Binds the data source (its items come from DataSource and DisplayMember).</summary>
        public void DataBind()
        {
            RefreshItems();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class UltraCheckEditor : CheckBox, ISupportInitialize
    {
        private readonly AppearanceHolder appearance;
        private readonly AppearanceHolder checkedAppearance;
        private readonly AppearanceHolder hotTrackingAppearance;
        private readonly AppearanceHolder indeterminateAppearance;
        private EditCheckStyle style;

        public UltraCheckEditor()
        {
            appearance = new AppearanceHolder(this, a => ApplyState());
            checkedAppearance = new AppearanceHolder(this, a => ApplyState());
            hotTrackingAppearance = new AppearanceHolder(null);
            indeterminateAppearance = new AppearanceHolder(this, a => ApplyState());
        }

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }

        /// <summary>Applied over Appearance while the box is checked.</summary>
        public AppearanceBase CheckedAppearance { get { return checkedAppearance.Value; } set { checkedAppearance.Value = value; } }
        /// <summary>
        /// HotTrackingAppearance is kept but never applied in this stub. Infragistics applies it
        /// while the pointer is over the control.
        /// </summary>
        public AppearanceBase HotTrackingAppearance { get { return hotTrackingAppearance.Value; } set { hotTrackingAppearance.Value = value; } }
        public AppearanceBase IndeterminateAppearance { get { return indeterminateAppearance.Value; } set { indeterminateAppearance.Value = value; } }

        /// <summary>
        /// UseOsThemes, UseAppStyling, ButtonStyle and GlyphInfo are only stored here and do not
        /// change how the box is drawn, unlike Infragistics.
        /// </summary>
        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseAppStyling { get; set; }
        public UIElementButtonStyle ButtonStyle { get; set; }
        public CheckBoxImageGlyphInfo GlyphInfo { get; set; }
        public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }

        /// <summary>Button and toggle styles show the check box as a push button.</summary>
        public EditCheckStyle Style
        {
            get { return style; }
            set
            {
                style = value;
                base.Appearance = value == EditCheckStyle.Button || value == EditCheckStyle.ToggleButton || value == EditCheckStyle.Switch
                    ? System.Windows.Forms.Appearance.Button : System.Windows.Forms.Appearance.Normal;
            }
        }

        /// <summary>The check state as a value: a bool, or null for indeterminate.</summary>
        public object CheckedValue
        {
            get { return CheckState == CheckState.Indeterminate ? null : (object)Checked; }
            set
            {
                if (value == null || value == DBNull.Value)
                    CheckState = ThreeState ? CheckState.Indeterminate : CheckState.Unchecked;
                else
                    Checked = Convert.ToBoolean(value);
            }
        }

        protected override void OnCheckStateChanged(EventArgs e)
        {
            base.OnCheckStateChanged(e);
            ApplyState();
        }

        private void ApplyState()
        {
            if (appearance.HasAppearance)
                appearance.Value.ApplyTo(this);
            if (CheckState == CheckState.Checked && checkedAppearance.HasAppearance)
                checkedAppearance.Value.ApplyTo(this);
            else if (CheckState == CheckState.Indeterminate && indeterminateAppearance.HasAppearance)
                indeterminateAppearance.Value.ApplyTo(this);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class UltraPictureBox : PictureBox
    {
        private readonly AppearanceHolder appearance;
        private ScaleImage scaleImage = ScaleImage.OnlyWhenNeeded;
        private bool maintainAspectRatio = true;
        private UIElementBorderStyle borderStyle;
        private object image;

        public UltraPictureBox()
        {
            appearance = new AppearanceHolder(this);
            UpdateSizeMode();
        }

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }

        public DefaultableBoolean UseOsThemes { get; set; }
        /// <summary>
        /// BorderShadowColor, BorderShadowDepth and DrawBorderShadow are only stored, and this stub
        /// never draws a shadow. Infragistics draws one when DrawBorderShadow is true.
        /// </summary>
        public Color BorderShadowColor { get; set; }
        public byte BorderShadowDepth { get; set; }
        public bool DrawBorderShadow { get; set; }

        public new UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default
                    ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        /// <summary>The picture, given as an object as the designers do (a bitmap, an icon); a bitmap or icon is shown.</summary>
        public new object Image
        {
            get { return image; }
            set
            {
                image = value;
                Icon icon = value as Icon;
                base.Image = icon != null ? icon.ToBitmap() : value as System.Drawing.Image;
            }
        }

        public ScaleImage ScaleImage { get { return scaleImage; } set { scaleImage = value; UpdateSizeMode(); } }

        public bool MaintainAspectRatio { get { return maintainAspectRatio; } set { maintainAspectRatio = value; UpdateSizeMode(); } }

        /// <summary>The designers give the padding as a size: width left and right, height top and bottom.</summary>
        public new Size Padding
        {
            get { return new Size(base.Padding.Left, base.Padding.Top); }
            set { base.Padding = new Padding(value.Width, value.Height, value.Width, value.Height); }
        }

        /// <summary>
        /// Here OnlyWhenNeeded maps to Zoom, which also enlarges an image smaller than the box. In
        /// Infragistics, OnlyWhenNeeded scales only an image that does not fit.
        /// </summary>
        private void UpdateSizeMode()
        {
            if (scaleImage == ScaleImage.Never)
                SizeMode = PictureBoxSizeMode.CenterImage;
            else if (!maintainAspectRatio)
                SizeMode = PictureBoxSizeMode.StretchImage;
            else
                SizeMode = PictureBoxSizeMode.Zoom;
        }
    }

    public class TickmarkSettings
    {
        public AppearanceBase Appearance { get; set; }
        public int Frequency { get; set; }
        public int Extent { get; set; }
        public int Thickness { get; set; }
        public int TrackOffset { get; set; }
        public DefaultableBoolean Visible { get; set; }
    }

    public class UltraTrackBar : TrackBar
    {
        private readonly AppearanceHolder appearance;

        public UltraTrackBar()
        {
            appearance = new AppearanceHolder(this);
        }

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }
        /// <summary>
        /// The thumb, track and tick mark appearances, TrackThickness, ViewStyle and
        /// TrackClickAction are only stored; WinForms alone draws the trackbar and handles clicks
        /// on it. Infragistics draws and acts with these settings.
        /// </summary>
        public AppearanceBase ThumbAppearance { get; set; }
        public AppearanceBase ThumbHotTrackAppearance { get; set; }
        public AppearanceBase ThumbPressedAppearance { get; set; }
        public AppearanceBase TrackAppearance { get; set; }

        public DefaultableBoolean UseOsThemes { get; set; }
        public bool UseAppStyling { get; set; }
        public int TrackThickness { get; set; }
        public TrackBarViewStyle ViewStyle { get; set; }
        public TrackClickAction TrackClickAction { get; set; }
        public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }

        public TickmarkSettings TickmarkSettingsMajor { get; } = new TickmarkSettings();
        public TickmarkSettings TickmarkSettingsMinor { get; } = new TickmarkSettings();

        public int MinValue { get { return Minimum; } set { Minimum = value; } }
        public int MaxValue { get { return Maximum; } set { Maximum = value; } }

        /// <summary>The value as an object, as the designers write it.</summary>
        public object ValueObject
        {
            get { return Value; }
            set { Value = Convert.ToInt32(value); }
        }
    }

    /// <summary>A set of radio buttons made from Items; CheckedIndex is the one checked.</summary>
    public class UltraOptionSet : Panel, ISupportInitialize
    {
        private readonly AppearanceHolder appearance;
        private readonly AppearanceHolder itemAppearance;
        private readonly ValueListItemsCollection items = new ValueListItemsCollection();
        private int checkedIndex = -1;
        private int itemSpacingVertical;
        private int itemSpacingHorizontal;
        private Point itemOrigin;
        private UIElementBorderStyle borderStyle;

        public UltraOptionSet()
        {
            appearance = new AppearanceHolder(this);
            itemAppearance = new AppearanceHolder(null);
            items.Changed += (s, e) => RebuildButtons();
        }

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }
        /// <summary>
        /// ItemAppearance and GlyphInfo are kept but never applied to the radio buttons in this
        /// stub. Infragistics draws each item with them.
        /// </summary>
        public AppearanceBase ItemAppearance { get { return itemAppearance.Value; } set { itemAppearance.Value = value; } }

        public DefaultableBoolean UseOsThemes { get; set; }
        public RadioButtonImageGlyphInfo GlyphInfo { get; set; }
        public Color BackColorInternal { get { return BackColor; } set { BackColor = value; } }

        public new UIElementBorderStyle BorderStyle
        {
            get { return borderStyle; }
            set
            {
                borderStyle = value;
                base.BorderStyle = value == UIElementBorderStyle.None || value == UIElementBorderStyle.Default
                    ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public int ItemSpacingVertical { get { return itemSpacingVertical; } set { itemSpacingVertical = value; LayoutButtons(); } }
        public int ItemSpacingHorizontal { get { return itemSpacingHorizontal; } set { itemSpacingHorizontal = value; LayoutButtons(); } }
        public Point ItemOrigin { get { return itemOrigin; } set { itemOrigin = value; LayoutButtons(); } }

        public ValueListItemsCollection Items { get { return items; } }

        public event EventHandler ValueChanged;

        public int CheckedIndex
        {
            get { return checkedIndex; }
            set
            {
                // The designers set the index before they add the items: it is checked at EndInit.
                if (initializing)
                {
                    checkedIndex = value;
                    return;
                }
                if (value < -1 || value >= items.Count)
                    throw new ArgumentOutOfRangeException("value");
                if (checkedIndex == value)
                    return;
                checkedIndex = value;
                CheckButtons();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The data value of the checked item.</summary>
        public object Value
        {
            get { return checkedIndex >= 0 ? items[checkedIndex].DataValue : null; }
            set
            {
                for (int i = 0; i < items.Count; i++)
                {
                    if (Equals(items[i].DataValue, value))
                    {
                        CheckedIndex = i;
                        return;
                    }
                }
                CheckedIndex = -1;
            }
        }

        /// <summary>Texts may change after the buttons are made (DisplayText set later): refresh them.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            for (int i = 0; i < Controls.Count && i < items.Count; i++)
            {
                if (Controls[i] is RadioButton button && button.Text != items[(int)button.Tag].DisplayText)
                    button.Text = items[(int)button.Tag].DisplayText;
            }
            base.OnPaint(e);
        }

        private void RebuildButtons()
        {
            SuspendLayout();
            Controls.Clear();
            for (int i = 0; i < items.Count; i++)
            {
                RadioButton button = new RadioButton();
                button.AutoSize = true;
                button.Tag = i;
                button.Text = items[i].DisplayText;
                button.Checked = i == checkedIndex;
                button.CheckedChanged += Button_CheckedChanged;
                Controls.Add(button);
            }
            if (!initializing && checkedIndex >= items.Count)
                checkedIndex = -1;
            LayoutButtons();
            ResumeLayout();
        }

        /// <summary>Checks the button of the checked item and unchecks the others.</summary>
        private void CheckButtons()
        {
            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is RadioButton button)
                    button.Checked = (int)button.Tag == checkedIndex;
            }
        }

        private void LayoutButtons()
        {
            int y = itemOrigin.Y;
            foreach (Control control in Controls)
            {
                control.Location = new Point(itemOrigin.X, y);
                y += control.Height + itemSpacingVertical;
            }
        }

        private void Button_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton button = (RadioButton)sender;
            if (button.Checked)
                CheckedIndex = (int)button.Tag;
        }

        private bool initializing;

        public void BeginInit()
        {
            initializing = true;
        }

        /// <summary>
        /// The index the designer set is the one the set starts with, not a change: it raises no
        /// ValueChanged (the designers hook it before EndInit, ahead of the data its handler reads).
        /// </summary>
        public void EndInit()
        {
            initializing = false;
            if (checkedIndex >= items.Count)
                checkedIndex = -1;
            CheckButtons();
        }
    }

    public class UltraDateTimeEditor : DateTimePicker, ISupportInitialize
    {
        public DefaultableBoolean UseOsThemes { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public DropDownStyle DropDownStyle { get; set; }
        public AutoFillDate AutoFillDate { get; set; }
        /// <summary>
        /// Nullable is only stored here: Value is the DateTime of DateTimePicker and cannot be
        /// null. In Infragistics the editor's Value is an object that can be null when Nullable is
        /// true.
        /// </summary>
        public bool Nullable { get; set; }

        public DateTime DateTime
        {
            get { return Value; }
            set { Value = value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
