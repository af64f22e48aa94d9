/*
 * Draws a single context-menu entry itself, using the fonts, brushes, colors and string format of
 * its parent CustomContextMenu. One of the Init methods has to be called first. It sets the entry
 * kind (title, separator, information or command), the parent, the text, the icon and whether the
 * entry is enabled. OnMeasureItem and OnDrawItem then size and paint the entry according to that
 * kind. While no parent has been set, both overrides fall back to the plain MenuItem behavior.
 * Each Init method catches any exception, passes it to GigaTouchGlobal.WriteException and returns
 * that result instead of Ok.
 */
namespace GigaTouch
{
    using System;
    using System.Text;
    using System.Drawing;
    using System.Windows.Forms;
    using GigaTouch.Localization;
    using System.Reflection;

    /// <summary>
    /// Allows styling off a single menu entry
    /// </summary>
    public class CustomContextItem : MenuItem
    {
        #region =========== CONSTANTS SECTION ===================================


        /// <summary>
        /// Kind of entry chosen by the Init methods; OnDrawItem and OnMeasureItem switch on it to
        /// pick fonts, brushes and indents. None (0) is the value the type field holds before any
        /// Init call.
        /// </summary>
        public enum ContextItemContentType
        {
            None = 0,
            Title = 1,
            Separator = 2,
            Information = 3,
            Command = 4,
        }
        
        /// <summary>
        /// Height given by OnMeasureItem to any entry whose text is empty while a parent is set,
        /// which is how separators get their thin size.
        /// </summary>
        public const int separatorHeight = 3;
        #endregion

        #region =========== MEMBERS SECTION ======================================


        /// <summary>
        /// Copy of the caption taken at init time. The Title setter changes only this field, while
        /// OnDrawItem and OnMeasureItem read base.Text.
        /// </summary>
        private String title = "";

        /// <summary>
        /// Localization key passed to the Init call; outside code can read it but not change it.
        /// </summary>
        private String key = "";
        
        /// <summary>
        /// Supplies every font, brush, color, the string format and the menuItemHeight_FirstLine
        /// offset used for drawing; while it is null the overrides defer to MenuItem.
        /// </summary>
        private CustomContextMenu parentMenu;
        /// <summary>
        /// Optional image drawn at the left of the entry; its size is added to the measured item
        /// size.
        /// </summary>
        private Image icon;

        /// <summary>
        /// Set only by the Init methods and read by the drawing and measuring code.
        /// </summary>
        private ContextItemContentType type;
        #endregion
        #region =========== ADVANCED PROPERTYES SECTION ==========================
        public String Title
        {
            get { return title; }
            set { title = value; }
        }
        public String Key
        {
            get { return key; }
        }
        public ContextItemContentType Type
        {
            get { return type; }
        }
        #endregion


        #region =========== CLASS INIT SECTION ==================================
        /// <summary>
        /// Class constructor 
        /// </summary>
        public CustomContextItem()
        {
            // Without a parent the item measures and draws as a standard MenuItem until one of the
            // Init methods is called.
            parentMenu = null;
            icon = null;
            
        }

        /// <summary>
        /// Initializes a separator item of the menu
        /// </summary>
        public GigaTouchGlobal.RetCodes InitAsSeparator(CustomContextMenu pParent)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // Empty text makes OnMeasureItem give the entry a 50 x separatorHeight size, and
                // disabling it keeps the separator from being clicked.
                type = ContextItemContentType.Separator;
                parentMenu = pParent;
                title = "";
                key = "";
                base.Text = "";
                this.ShowShortcut = false;
                this.OwnerDraw = true;
                icon = null;
                this.Enabled = false;
            }
            catch (Exception ex) { lRetCode = GigaTouchGlobal.WriteException(ex); }
            return lRetCode;
        }
        
        /// <summary>
        /// Initializes a non-clickable header entry. An empty key shows the executing assembly's
        /// name as the caption; any other key shows its localized string.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitAsTitle(CustomContextMenu pParent, String pKey, Image pIcon)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                type = ContextItemContentType.Title;
                parentMenu = pParent;
                key = pKey;
                if (pKey == "")
                {
                    title = Assembly.GetExecutingAssembly().GetName().Name;
                    base.Text = Assembly.GetExecutingAssembly().GetName().Name; 
                }
                else
                {
                    title = LocalizationManager.GetString(pKey);
                    base.Text = LocalizationManager.GetString(pKey);
                }
                this.ShowShortcut = false;
                this.OwnerDraw = true;
                icon = pIcon;
                key = pKey;
                // Although the title is disabled, OnDrawItem still draws its icon in color because
                // it checks for the Title type.
                this.Enabled = false;
            }
            catch (Exception ex) { lRetCode = GigaTouchGlobal.WriteException(ex); }
            return lRetCode;
        }

        /// <summary>
        /// Initializes a command item of the menu 
        /// </summary>
        /// <param name="pParent">Custom menu itme owner</param>
        /// <param name="pKey">Key of the item int he LocalizationManager</param>
        /// <param name="pOnClick">Event handler to be activated</param>
        /// <param name="pShortcut">Associated command shortcut</param>
        /// <param name="pIcon">Image to be displayed</param>
        /// <returns></returns>
        public GigaTouchGlobal.RetCodes InitAsCommand(CustomContextMenu pParent, String pKey, EventHandler pOnClick, Shortcut pShortcut, Image pIcon)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                type = ContextItemContentType.Command;
                parentMenu = pParent;
                // The key is looked up in LocalizationManager, and the same string is stored as
                // both title and menu text.
                title = LocalizationManager.GetString(pKey);
                base.Text = LocalizationManager.GetString(pKey);
                // The handler is added with +=, so calling InitAsCommand twice on the same item
                // subscribes the handler twice.
                base.Click += pOnClick;
                Shortcut = pShortcut;
                // Shortcut.None is 0, so the shortcut line is shown only when a real shortcut was
                // passed; this selects the two-line layout in OnDrawItem.
                ShowShortcut = Shortcut != 0;
                OwnerDraw = true;
                key = pKey;
                icon = pIcon;
            }
            catch (Exception ex) { lRetCode = GigaTouchGlobal.WriteException(ex); }
            return lRetCode;
        }

        /// <summary>
        /// Initializes an Information item. Information item is an un-clickable item
        /// </summary>
        /// <param name="pParent">Custom menu itme owner</param>
        /// <param name="pKey">Key of the item int he LocalizationManager</param>
        public GigaTouchGlobal.RetCodes InitAsInformation(CustomContextMenu pParent, String pKey)
        {
            // Same as the full overload with no prefix or postfix.
            return InitAsInformation(pParent, pKey, "", "");
        }
        /// <summary>
        /// Initializes an Information item. Information item is an un-clickable item
        /// </summary>
        /// <param name="pParent">Custom menu itme owner</param>
        /// <param name="pKey">Key of the item int he LocalizationManager</param>
        /// <param name="pPreFix">Prefix to be prepended</param>
        /// <param name="pPostFix">Postfix to be appended</param>
        public GigaTouchGlobal.RetCodes InitAsInformation(CustomContextMenu pParent, String pKey, String pPreFix, String pPostFix)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                type = ContextItemContentType.Information;
                parentMenu = pParent;
                // The caption is prefix + localized key + postfix. For example, "[" with a key
                // resolving to Ready and "]" gives "[Ready]".
                title = pPreFix + LocalizationManager.GetString(pKey) + pPostFix;
                base.Text = pPreFix + LocalizationManager.GetString(pKey) + pPostFix;
                // Forcing Shortcut.None makes ShowShortcut false, so OnDrawItem always uses the
                // single-line layout for information entries.
                base.Shortcut = Shortcut.None;
                base.ShowShortcut = Shortcut != 0;
                base.OwnerDraw = true;
                icon = null;
                key = pKey;
                // Disabled so the entry cannot be clicked; it is drawn with the normal brush
                // because the Information case does not check Enabled.
                base.Enabled = false;
            }
            catch (Exception ex) { lRetCode = GigaTouchGlobal.WriteException(ex); }
            return lRetCode;
        }

        #endregion
        #region =========== MEMBER FUNCTIONS SECTION =============================

        /// <summary>
        /// Paints the entry in three steps. First it picks a text brush, a font and a background
        /// brush by entry type. Next it works out the icon rectangle. Last it fills the background
        /// and draws the icon, then the text (and the shortcut, if one is shown) on top.
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            Rectangle rec;
            Rectangle rec2;
            Brush brush = null;
            Brush titleBrush = null;
            Font titleFont = null;
            Image ico = null;


            try
            {
                if (parentMenu != null)
                {
                    switch (type)
                    {
                        case ContextItemContentType.Title:
                            titleBrush = parentMenu.titleBrush;
                            titleFont = parentMenu.titleFont;
                            // The title background is a solid brush built from the parent's
                            // backTitle color.
                            brush = new SolidBrush(parentMenu.backTitle);
                            break;

                        case ContextItemContentType.Separator:
                            titleBrush = parentMenu.menuBrush_Normal;
                            titleFont = parentMenu.menuFont;
                            brush = parentMenu.menuBrush_Separator;
                            break;
                        case ContextItemContentType.Information:
                            
                            titleBrush = parentMenu.menuBrush_Normal;
                            // Information entries use the smaller shortcut font, matching the font
                            // OnMeasureItem uses for them.
                            titleFont = parentMenu.menuFontForShortcut;

                            if ((e.State & DrawItemState.Selected) != 0)
                            {
                                brush = new SolidBrush(parentMenu.backColor2_Normal);
                            }
                            else
                            {
                                // Normal background
                                brush = new SolidBrush(parentMenu.backColor2_Normal);
                            }
                            break;
                        case ContextItemContentType.Command:
                            titleFont = parentMenu.menuFont;
                            // Text color order: a disabled command uses the disabled brush even
                            // when highlighted; otherwise a selected command gets the selected
                            // brush.
                            if (!this.Enabled)
                            {
                                titleBrush = parentMenu.menuBrush_Disabled;
                            }
                            else if ((e.State & DrawItemState.Selected) != 0)
                            {
                                titleBrush = parentMenu.menuBrush_Selected;
                            }
                            else
                            {
                                titleBrush = parentMenu.menuBrush_Normal;
                            }

                            if ((e.State & DrawItemState.Selected) != 0)
                            {
                                // Gradient fill
                                brush = new System.Drawing.Drawing2D.LinearGradientBrush(e.Bounds, parentMenu.backColor_Highlighted, parentMenu.backColor2_Highlighted, 90.0F, false);
                            }
                            else
                            {
                                // Normal background
                                brush = new System.Drawing.Drawing2D.LinearGradientBrush(e.Bounds, parentMenu.backColor_Normal, parentMenu.backColor2_Normal, 90.0F, false);
                            }
                            break;
                    }

                    // Draw menu icon
                    if (icon != null)
                    {
                        // The icon rectangle starts at the item's top-left corner and takes the
                        // icon's own size, so the image is drawn unscaled.
                        rec = e.Bounds;
                        rec.Width = icon.Width;
                        rec.Height = icon.Height;
                    }
                    else
                    {
                        rec = new Rectangle(0, 0, 0, 0);
                    }
                    if (rec.Width > 0 && rec.Height > 0)
                    {
                        // Titles keep the icon at the left edge; other kinds are indented by
                        // menuItemHeight_FirstLine, and all are shifted down by it. For example,
                        // with bounds at (0,40), FirstLine 4 and a 16x16 command icon, the
                        // rectangle is (4,44,16,16).
                        rec.X += type == ContextItemContentType.Title ? 0 : parentMenu.menuItemHeight_FirstLine;
                        rec.Y += parentMenu.menuItemHeight_FirstLine;
                    }

                    // Draw menu text
                    if (base.Text != "")
                    {
                        rec2 = e.Bounds;
                        rec2.X += rec.Width;
                    }
                    else
                    {
                        rec2 = new Rectangle(0, 0, 0, 0);
                    }

                    // The background is filled first, so the icon and text are painted over it.
                    e.Graphics.FillRectangle(brush, e.Bounds);

                    if (icon != null)
                    {
                        // Disabled entries other than titles get a grayscale copy from
                        // ColorToGray; titles are always disabled but keep their colors.
                        if (Enabled || Type == ContextItemContentType.Title)
                        {
                            ico = icon;
                        }
                        else
                        {
                            ico = GTGlobal.ImageManager.ColorToGray(icon);
                        }

                        // Draw the icon
                        e.Graphics.DrawImage(ico, rec);
                    }
                    if (base.Text != "")
                    {
                        if (this.ShowShortcut)
                        {
                            // In the two-line layout the text starts one menuFont height below top
                            // + FirstLine, and the shortcut's enum name (e.g. CtrlS) is drawn two
                            // shortcut-font heights below top + FirstLine. Both are indented past
                            // the icon by FirstLine.
                            e.Graphics.DrawString(base.Text, titleFont, titleBrush, (ico != null ? e.Bounds.Left + ico.Width : e.Bounds.Left) + parentMenu.menuItemHeight_FirstLine, e.Bounds.Top + parentMenu.menuItemHeight_FirstLine + parentMenu.menuFont.Height, parentMenu.menuFormat);
                            
                            e.Graphics.DrawString(this.Shortcut.ToString(), parentMenu.menuFontForShortcut, titleBrush, (ico != null ? e.Bounds.Left + ico.Width : e.Bounds.Left) + parentMenu.menuItemHeight_FirstLine, e.Bounds.Top + parentMenu.menuItemHeight_FirstLine + parentMenu.menuFontForShortcut.Height + parentMenu.menuFontForShortcut.Height, parentMenu.menuFormat);
                        }
                        else
                        {
                            // Single-line layout: the x offset adds FirstLine after the icon
                            // except for titles and information entries. The y offset is FirstLine
                            // for those indented kinds and 2 x FirstLine for titles and
                            // information, plus half the gap between the item height and the menu
                            // font height. For example, a command with top 0, FirstLine 4, height
                            // 30 and font height 14 gets y = 4 + 8 = 12.
                            e.Graphics.DrawString(base.Text, titleFont, titleBrush, (ico != null ? e.Bounds.Left + ico.Width : e.Bounds.Left) + (type == ContextItemContentType.Title || type == ContextItemContentType.Information ? 0 :parentMenu.menuItemHeight_FirstLine), e.Bounds.Top + ((2 * parentMenu.menuItemHeight_FirstLine) - (type == ContextItemContentType.Title || type == ContextItemContentType.Information ? 0 : parentMenu.menuItemHeight_FirstLine)) + (e.Bounds.Height - parentMenu.menuFont.Height) / 2, parentMenu.menuFormat);
                        }
                    }
                }
                else
                {
                    // If onwer control is not available use the default
                    base.OnDrawItem(e);
                }

            }
            catch (Exception ex)
            {
                // Drawing errors are logged and swallowed, so the entry may stay partly painted
                // rather than break the menu.
                GigaTouchGlobal.WriteException(ex);

            }
            
        }

        /// <summary>
        /// Sizes the entry from its text, measured with the same font OnDrawItem uses for its kind
        /// and a 1000-pixel layout width. Width is the text width rounded up plus the icon width;
        /// height is the text height rounded down plus the icon height. For example, a 73.2 x 15.8
        /// text with a 16x16 icon gives 90 x 31.
        /// </summary>
        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            try
            {
                if (parentMenu != null)
                {
                    // Poor aproximation, best would be to override Owner.MenuDropDown.AutoSize
                    if (this.Text != "")
                    {
                        SizeF stringSize;
                        switch (type)
                        {
                            case ContextItemContentType.Title:
                                stringSize = e.Graphics.MeasureString(this.Text, parentMenu.titleFont, 1000, parentMenu.menuFormat);
                                break;
                            case ContextItemContentType.Information:
                                stringSize = e.Graphics.MeasureString(this.Text, parentMenu.menuFontForShortcut, 1000, parentMenu.menuFormat);
                                break;
                            default:
                                stringSize = e.Graphics.MeasureString(this.Text, parentMenu.menuFont, 1000, parentMenu.menuFormat);
                                break;
                        }
                            
                        e.ItemWidth = (int)Math.Ceiling((double)stringSize.Width) + (icon != null ? icon.Width : 0);
                        e.ItemHeight = (int)Math.Floor((double)stringSize.Height) + (icon != null ? icon.Height : 0);
                    }
                    else
                    {
                        // Separator and title
                        e.ItemWidth = 50;
                        // Any entry without text gets width 50 and separatorHeight.
                        e.ItemHeight = separatorHeight;
                    }
                }
                else
                {
                    // If onwer control is not available use the default
                    base.OnMeasureItem(e);
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged and ItemWidth/ItemHeight keep whatever values
                // they had on entry.
                GigaTouchGlobal.WriteException(ex);

            }
        }



        #endregion
    }
}
