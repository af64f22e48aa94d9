// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// tool tips with a title, text and icon per control, shown by a WinForms ToolTip.

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolTip
{
    /// <summary>
    /// Keeps one tip per control and shows it through a WinForms ToolTip with only text, title and
    /// a standard icon; unlike the Infragistics manager, which styles its tips with them, the
    /// Appearance and ToolTipTitleAppearance objects are stored here but never used when the tip is
    /// drawn.
    /// </summary>
    public class UltraToolTipInfo
    {
        private readonly AppearanceHolder appearance = new AppearanceHolder(null);
        private readonly AppearanceHolder toolTipTitleAppearance = new AppearanceHolder(null);

        public UltraToolTipInfo()
        {
            Enabled = DefaultableBoolean.Default;
        }

        public UltraToolTipInfo(string toolTipText, ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled)
        {
            this.ToolTipText = toolTipText;
            this.ToolTipImage = toolTipImage;
            this.ToolTipTitle = toolTipTitle;
            this.Enabled = enabled;
        }

        public string ToolTipText { get; set; }
        public string ToolTipTitle { get; set; }
        public ToolTipImage ToolTipImage { get; set; }
        public DefaultableBoolean Enabled { get; set; }

        public AppearanceBase Appearance { get { return appearance.Value; } set { appearance.Value = value; } }
        public AppearanceBase ToolTipTitleAppearance { get { return toolTipTitleAppearance.Value; } set { toolTipTitleAppearance.Value = value; } }
    }

    public class UltraToolTipManager : Component
    {
        private readonly ToolTip toolTip = new ToolTip();
        private readonly Dictionary<Control, UltraToolTipInfo> infos = new Dictionary<Control, UltraToolTipInfo>();

        public UltraToolTipManager()
        {
            toolTip.Popup += ToolTip_Popup;
        }

        public UltraToolTipManager(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        /// <summary>The form or control whose children get the tool tips.</summary>
        public Control ContainingControl { get; set; }

        public int AutoPopDelay
        {
            get { return toolTip.AutoPopDelay; }
            set { toolTip.AutoPopDelay = value; }
        }

        /// <summary>Gives the control its tool tip (null removes it).</summary>
        public void SetUltraToolTip(Control control, UltraToolTipInfo info)
        {
            if (control == null)
                return;
            if (info == null || info.Enabled == DefaultableBoolean.False)
            {
                infos.Remove(control);
                toolTip.SetToolTip(control, null);
                return;
            }
            infos[control] = info;
            string text = string.IsNullOrEmpty(info.ToolTipText) ? info.ToolTipTitle : info.ToolTipText;
            toolTip.SetToolTip(control, text);
        }

        public UltraToolTipInfo GetUltraToolTip(Control control)
        {
            UltraToolTipInfo info;
            if (control != null && infos.TryGetValue(control, out info))
                return info;
            return null;
        }

        private void ToolTip_Popup(object sender, PopupEventArgs e)
        {
            UltraToolTipInfo info = GetUltraToolTip(e.AssociatedControl);
            if (info == null)
                return;
            toolTip.ToolTipTitle = string.IsNullOrEmpty(info.ToolTipText) ? string.Empty : (info.ToolTipTitle ?? string.Empty);
            switch (info.ToolTipImage)
            {
                case ToolTipImage.Error: toolTip.ToolTipIcon = ToolTipIcon.Error; break;
                case ToolTipImage.Warning: toolTip.ToolTipIcon = ToolTipIcon.Warning; break;
                case ToolTipImage.Info: toolTip.ToolTipIcon = ToolTipIcon.Info; break;
                default: toolTip.ToolTipIcon = ToolTipIcon.None; break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
