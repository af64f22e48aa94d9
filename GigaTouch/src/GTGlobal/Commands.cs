using System;
using System.Collections.Generic;
using System.Drawing;

using Infragistics.Win;

namespace GigaTouch.GTGlobal
{
    /// <summary>
    /// Command table of an editor form, keyed by command name. The form builds its ribbon tools
    /// and context menu items from it and looks a clicked tool up by its key.
    /// </summary>
    public class Commands : Dictionary<string, CommandStructure>
    {
        /// <summary>
        /// The flag is read again when the form copies its commands onto the ribbon tools and when
        /// it builds a context menu item. An unknown name throws, as the indexer does.
        /// </summary>
        public void SetCommandEnabled(string pName, bool pEnabled)
        {
            this[pName].Enabled = pEnabled;
        }

        /// <summary>
        /// A hidden command gets no context menu item, and its ribbon tool is hidden when the form
        /// copies its commands onto the tools. An unknown name throws.
        /// </summary>
        public void SetCommandVisible(string pName, bool pVisible)
        {
            this[pName].Visible = pVisible;
        }
    }

    /// <summary>
    /// One command: its name (also the ribbon tool key and the localization key), icons, state
    /// and the handlers run from the context menu and from the ribbon. The constructor used
    /// decides the tool made for it: a button, a check button with two icons and two handler
    /// pairs, or a combo box with its list of values.
    /// </summary>
    public class CommandStructure
    {
        public enum ToolType
        {
            Button = 0,
            CheckButton = 1,
            CheckBox = 2,
            ComboBox = 3,
            Option = 4
        }

        private string name = "";
        private ToolType tool = ToolType.Button;
        private Image icon = null;
        private Image pressedIcon = null;
        private bool visible = true;
        private bool enabled = true;
        private bool initialChecked = false;
        private int selectecValueId = -1;
        private ValueList valueList = null;
        private EventHandler contextEventHandler = null;
        private EventHandler toolbarEventHandler = null;
        private EventHandler pressedToolbarEventHandler = null;

        public string Name { get { return name; } }
        public ToolType Tool { get { return tool; } }
        public Image Icon { get { return icon; } }
        /// <summary>
        /// Image of a check button while it is checked.
        /// </summary>
        public Image PressedIcon { get { return pressedIcon; } }
        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }
        /// <summary>
        /// Every command starts enabled; the forms disable them through SetCommandEnabled.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        /// <summary>
        /// Checked state a check button gets when the ribbon is built.
        /// </summary>
        public bool InitialChecked { get { return initialChecked; } }
        /// <summary>
        /// DataValue of the combo box item selected when the ribbon is built.
        /// </summary>
        public int SelectecValueId { get { return selectecValueId; } }
        public ValueList ValueList { get { return valueList; } }
        /// <summary>
        /// Null for a command that has no context menu entry.
        /// </summary>
        public EventHandler ContextEventHandler { get { return contextEventHandler; } }
        /// <summary>
        /// Run on a click of a button; for a check button, when the click leaves it checked. Null
        /// for a command that has only a context menu entry.
        /// </summary>
        public EventHandler ToolbarEventHandler { get { return toolbarEventHandler; } }
        /// <summary>
        /// Run when a click leaves a check button unchecked.
        /// </summary>
        public EventHandler PressedToolbarEventHandler { get { return pressedToolbarEventHandler; } }

        /// <summary>
        /// A button.
        /// </summary>
        public CommandStructure(string pName, Image pIcon, bool pVisible, EventHandler pContextEventHandler, EventHandler pToolbarEventHandler)
        {
            name = pName;
            tool = ToolType.Button;
            icon = pIcon;
            visible = pVisible;
            contextEventHandler = pContextEventHandler;
            toolbarEventHandler = pToolbarEventHandler;
        }

        /// <summary>
        /// A check button: pIcon shows while it is unchecked and pPressedIcon while it is checked;
        /// the first handler pair ("off": ungroup, hide) runs when a click leaves it unchecked, so
        /// pToolbarEventHandler becomes PressedToolbarEventHandler, and the second pair ("on":
        /// group, show) when a click leaves it checked, so pPressedToolbarEventHandler becomes
        /// ToolbarEventHandler (the context menus take only pContextEventHandler).
        /// </summary>
        public CommandStructure(string pName, Image pIcon, Image pPressedIcon, bool pVisible, bool pInitialChecked,
            EventHandler pContextEventHandler, EventHandler pToolbarEventHandler,
            EventHandler pPressedContextEventHandler, EventHandler pPressedToolbarEventHandler)
        {
            name = pName;
            tool = ToolType.CheckButton;
            icon = pIcon;
            pressedIcon = pPressedIcon;
            visible = pVisible;
            initialChecked = pInitialChecked;
            contextEventHandler = pContextEventHandler;
            toolbarEventHandler = pPressedToolbarEventHandler;
            pressedToolbarEventHandler = pToolbarEventHandler;
        }

        /// <summary>
        /// A combo box listing pValueList, with the item whose DataValue is pSelectedValueId
        /// selected. Its toolbar handler runs when the drop-down closes.
        /// </summary>
        public CommandStructure(string pName, Image pIcon, bool pVisible, int pSelectedValueId, ValueList pValueList,
            EventHandler pContextEventHandler, EventHandler pToolbarEventHandler)
        {
            name = pName;
            tool = ToolType.ComboBox;
            icon = pIcon;
            visible = pVisible;
            selectecValueId = pSelectedValueId;
            valueList = pValueList;
            contextEventHandler = pContextEventHandler;
            toolbarEventHandler = pToolbarEventHandler;
        }
    }
}
