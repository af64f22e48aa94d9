/*
 * A WinForms ContextMenu that holds a title row and CustomContextItem rows. It keeps the fonts,
 * brushes, colours, string formats and icon for them in public fields, which Init fills.
 * SetContextType clears the menu and puts a title item built from this menu at the top, and
 * AddItems appends the rest. FillInfoItems and SetCommandEnabled later find items by key and
 * change their text or their enabled state. Methods returning RetCodes catch any exception, pass
 * it to GigaTouchGlobal.WriteException and return that result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using System.Drawing;
using GigaTouch.Localization;
using Infragistics.Win.Misc;

namespace GigaTouch
{
    public class CustomContextMenu : ContextMenu
    {
        /// <summary>
        /// Text of the title item; SetContextType sets it and Init resets it to empty.
        /// </summary>
        private string title = "";

        /// <summary>
        /// The fonts, brushes and formats stay null until Init runs.
        /// </summary>
        public Font titleFont;
        public Font menuFont;
        public Font menuFontForShortcut;
        
        public SolidBrush titleBrush;
        public SolidBrush menuBrush_Normal;
        public SolidBrush menuBrush_Separator;
        public SolidBrush menuBrush_Selected;
        public SolidBrush menuBrush_Disabled;

        public Color backColor_Normal;
        public Color backColor2_Normal;
        public Color backColor_Selected;
        public Color backColor2_Selected;
        public Color backColor_Highlighted;
        public Color backColor2_Highlighted;
        public Color backTitle;

        public StringFormat titleFormat;
        public StringFormat menuFormat;

        public Image menuIcon;

        // Offset in pixels of an item's first line (icon and text) from the item's top left
        public int menuItemHeight_FirstLine = 4;

        public CustomContextMenu()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Builds the fonts from the system menu font. The title font is eight points larger and
        /// bold italic, item text is bold and shortcut text is italic. Each call creates new font
        /// and brush objects and resets the title and icon, but it leaves the current items in
        /// place.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init()
        {
            GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                title = "";
                menuIcon = null;

                titleFont = new Font(SystemFonts.MenuFont.FontFamily, SystemFonts.MenuFont.SizeInPoints + 8, FontStyle.Bold | FontStyle.Italic);
                titleBrush = new SolidBrush(GigaTouchGlobal.colorFore_Standard_Available);

                menuFont = new Font(SystemInformation.MenuFont, FontStyle.Bold);
                menuFontForShortcut = new Font(SystemInformation.MenuFont, FontStyle.Italic);

                menuBrush_Disabled = new SolidBrush(GigaTouchGlobal.colorFore_None_Disabled);
                menuBrush_Selected = new SolidBrush(GigaTouchGlobal.colorFore_Standard_Selected);
                menuBrush_Normal = new SolidBrush(GigaTouchGlobal.colorFore_Standard_Available);
                menuBrush_Separator = new SolidBrush(GigaTouchGlobal.colorBorder1_Standard_Available);
                menuFormat = new StringFormat();
                // Far line alignment places item text at the bottom of its layout rectangle.
                menuFormat.LineAlignment = StringAlignment.Far;

                // The title uses a single background colour, while the normal, selected and
                // highlighted states each get two colours.
                backTitle = GigaTouchGlobal.colorBack1_Empty_None;
                backColor_Normal = GigaTouchGlobal.colorBack1_Standard_Available;
                backColor2_Normal = GigaTouchGlobal.colorBack2_Standard_Available;
                backColor_Selected = GigaTouchGlobal.colorBack1_Standard_Selected;
                backColor2_Selected = GigaTouchGlobal.colorBack2_Standard_Selected;
                backColor_Highlighted = GigaTouchGlobal.colorBack1_Standard_Highlighted;
                backColor2_Highlighted = GigaTouchGlobal.colorBack2_Standard_Highlighted;

            }
            catch (Exception ex)
            {
                retValue = GigaTouchGlobal.WriteException(ex);
            }

            return retValue;            
        }

        /// <summary>
        /// Appends after whatever is already present, such as the title from SetContextType. A null
        /// list throws inside the try and is reported rather than propagated.
        /// </summary>
        public GigaTouchGlobal.RetCodes AddItems(List<CustomContextItem> pItems)
        {
            GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                this.MenuItems.AddRange(pItems.ToArray());
            }
            catch (Exception ex)
            {
                retValue = GigaTouchGlobal.WriteException(ex);
            }

            return retValue;
        }

        /// <summary>
        /// Pairs keys with values by index and stops at the shorter list. Each matching Information
        /// item gets its title, ": " and the value as its text, so key "Ver" with value "1.0" on an
        /// item titled "Version" gives "Version: 1.0". Only top-level items and their direct
        /// children are searched. Every entry must be a CustomContextItem; otherwise the foreach
        /// cast throws and the method returns the exception code with the earlier keys already
        /// applied.
        /// </summary>
        public GigaTouchGlobal.RetCodes FillInfoItems(List<string> pKeys, List<string> pValues)
        {
            GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.MenuItems != null && pKeys != null && pValues != null)
                {
                    for (int i = 0; i < pKeys.Count && i < pValues.Count; i++)
                    {
                        foreach (CustomContextItem singleItem in this.MenuItems)
                        {
                            if (singleItem.Type == CustomContextItem.ContextItemContentType.Information)
                            {
                                if (singleItem.Key == pKeys[i])
                                {
                                    singleItem.Text = singleItem.Title + ": " + pValues[i];
                                    // A top-level match ends the search for this key.
                                    break;
                                }
                            }
                            else
                            {
                                if (singleItem.MenuItems != null)
                                {
                                    foreach (CustomContextItem childItem in singleItem.MenuItems)
                                    {
                                        if (childItem.Type == CustomContextItem.ContextItemContentType.Information)
                                        {
                                            if (childItem.Key == pKeys[i])
                                            {
                                                childItem.Text = childItem.Title + ": " + pValues[i];
                                                // This leaves only the current submenu, so the
                                                // search goes on through later top-level items and
                                                // their children.
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retValue = GigaTouchGlobal.WriteException(ex);
            }

            return retValue;
        }

        /// <summary>
        /// Searches top-level Command items only and changes the first one whose key matches. An
        /// empty key changes nothing and still returns Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetCommandEnabled(string pKey, bool pValue)
        {
            GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (this.MenuItems != null && pKey != "")
                {
                    foreach (CustomContextItem singleItem in this.MenuItems)
                    {
                        if (singleItem.Type == CustomContextItem.ContextItemContentType.Command && singleItem.Key == pKey)
                        {
                            singleItem.Enabled = pValue;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retValue = GigaTouchGlobal.WriteException(ex);
            }

            return retValue;
        }

        public void ClearItems()
        {
            this.MenuItems.Clear();
        }

        /// <summary>
        /// Discards every existing item, so AddItems has to follow to fill the menu again. The menu
        /// itself is passed to InitAsTitle together with the title and icon.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetContextType(string pTitle, Image pMenuIcon)
        {
            GigaTouchGlobal.RetCodes retValue = GigaTouchGlobal.RetCodes.Ok;
            CustomContextItem openingItems;

            try
            {
                menuIcon = pMenuIcon;
                title = pTitle;

                this.ClearItems();

                openingItems = new CustomContextItem();
                openingItems.InitAsTitle(this, title, menuIcon);
                this.MenuItems.Add(openingItems);
            }
            catch (Exception ex)
            {
                retValue = GigaTouchGlobal.WriteException(ex);
            }

            return retValue;
        }

        /// <summary>
        /// Clicks the first top-level item whose Shortcut equals the one given. Submenus are not
        /// searched, and unlike the RetCodes methods, exceptions are not caught here.
        /// </summary>
        public void SendShortcut(Shortcut pShortcut)
        {
            if (MenuItems != null)
            {
                for (int i = 0; i < MenuItems.Count; i++)
                {
                    if (MenuItems[i].Shortcut == pShortcut)
                    {
                        MenuItems[i].PerformClick();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Disposes the component container that InitializeComponent created, then runs the base
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        private System.ComponentModel.IContainer components;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

    }
}
