// Stand-in for the Infragistics WinForms suite, written from the callers in GigaTouch:
// the editor base the grid cells and editor controls share, edit-mode events and editor buttons.

using System;
using System.ComponentModel;
using System.Drawing;

namespace Infragistics.Win
{
    /// <summary>The editor that edits a value in place (a grid cell, an editor control).</summary>
    public abstract class EmbeddableEditorBase
    {
        public abstract bool IsInEditMode { get; }

        /// <summary>The text being typed, not yet committed.</summary>
        public abstract string CurrentEditText { get; }

        public abstract object Value { get; }

        /// <summary>Leaves edit mode; applyChanges commits the text. Returns whether edit mode was left.</summary>
        public abstract bool ExitEditMode(bool forceExit, bool applyChanges);
    }

    public class BeforeExitEditModeEventArgs : CancelEventArgs
    {
    }

    public class EditorButtonBase
    {
        public EditorButtonBase()
        {
        }

        public EditorButtonBase(string key)
        {
            this.Key = key;
        }

        public string Key { get; set; }
    }

    /// <summary>Custom check box glyphs: kept as data, the WinForms check box draws its own.</summary>
    public class CheckBoxImageGlyphInfo
    {
        public CheckBoxImageGlyphInfo(Bitmap image, string description)
        {
            this.Image = image;
            this.Description = description;
        }

        public Bitmap Image { get; private set; }

        public string Description { get; private set; }
    }

    /// <summary>Custom radio button glyphs: kept as data, the WinForms radio button draws its own.</summary>
    public class RadioButtonImageGlyphInfo
    {
        public RadioButtonImageGlyphInfo(Bitmap image, string description)
        {
            this.Image = image;
            this.Description = description;
        }

        public Bitmap Image { get; private set; }

        public string Description { get; private set; }
    }

    public static class DrawUtility
    {
        public static Bitmap IconToBitmap(Icon icon)
        {
            return icon != null ? icon.ToBitmap() : null;
        }
    }
}
