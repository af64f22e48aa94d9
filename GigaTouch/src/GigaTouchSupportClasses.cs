/*
 * Plain data holders for the GigaTouch editor, covering database synchronization entries, state
 * machine references, RSS feed settings, id/name pairs for brands, categories and battery
 * promotions, category and promotion selectors, package format descriptions and groups to clear.
 * StateMachineObjectDefinition is built from StateMachineItemDefinition and
 * StateMachineKeyboardDefinition instances and reads their fields through properties that tolerate
 * null, falling back to -1, an empty string, Unknown or None. Most types send every constructor
 * through one Init_ method so their defaults live in a single place, and several add copy
 * constructors or CopyTo. Display text comes from LocalizationManager lookups keyed by fixed
 * strings or enum names.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Linq;
using System.Xml.Schema;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;


using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Diagnostics;

using GigaTouch.Localization;
using Renci.SshNet;
using Renci.SshNet.Common;
using Infragistics.Win.UltraWinToolbars;
using GigaTouch.Editors;
using Infragistics.Documents.Excel;
using VallaNex;

using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinMaskedEdit;
using AUpdaterCommon;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch
{
    #region "Support classes to GigaTouch Module"

    /// <summary>
    /// One entry in a database synchronization list: what kind of package content it is, which
    /// action applies to it, and its code and display name.
    /// </summary>
    public class DatabaseSyncronizationElement
    {
        private DatabaseSynchronizationAction action;
        private PackageContentType type;

        public DatabaseSynchronizationAction Action
        {
            get { return action; }
            set { action = value; }
        }

        public PackageContentType Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Localized label for the content type, read on each access so it follows the current
        /// language; ToString builds on it.
        /// </summary>
        public string TypeString
        {
            get
            {
                string retType = "";
                // Only the four listed content types have a label; None or any other value leaves
                // retType as the empty string.
                switch (type)
                {
                    case PackageContentType.ProductSettings:
                        retType = LocalizationManager.GetString("Product");
                        break;
                    case PackageContentType.CategorySettings:
                        retType = LocalizationManager.GetString("Category");
                        break;
                    case PackageContentType.PromotionSettings:
                        retType = LocalizationManager.GetString("Promotion");
                        break;
                    case PackageContentType.Planograms:
                        retType = LocalizationManager.GetString("Planogram");
                        break;
                }

                return retType;
            }
        }

        private string name = "";
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string elementCode = "";
        public string ElementCode
        {
            get { return elementCode; }
            set { elementCode = value; }
        }

        /// <summary>
        /// The default constructor uses None and NoModifications with empty code and name, so an
        /// unset element renders as "[] : (NoModifications)".
        /// </summary>
        public DatabaseSyncronizationElement()
        {
            Init_DatabaseSyncronizationElement(PackageContentType.None, DatabaseSynchronizationAction.NoModifications, "", "");
        }

        public DatabaseSyncronizationElement(PackageContentType pType, DatabaseSynchronizationAction pAction, string pElementCode, string pName)
        {
            Init_DatabaseSyncronizationElement(pType, pAction, pElementCode, pName);
        }

        private void Init_DatabaseSyncronizationElement(PackageContentType pType, DatabaseSynchronizationAction pAction, string pElementCode, string pName)
        {
            action = pAction;
            type = pType;
            elementCode = pElementCode;
            name = pName;
        }

        /// <summary>
        /// Both overrides defer to object, so two elements are equal only when they are the same
        /// instance, even if every field matches.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            // Builds "[label] code: name (action)"; for example, a product with code P1, name Milk
            // and action NoModifications gives "[<Product label>] P1: Milk (NoModifications)".
            return "[" + this.TypeString + "] " + elementCode + ": " + name + " (" + action.ToString() + ")";
        }

        private string ListToString(List<string> list)
        {
            string retVal = "";

            if (list != null)
            {
                foreach (string item in list)
                {
                    if (retVal != "")
                    {
                        retVal = retVal + System.Environment.NewLine;
                    }

                    retVal = retVal + item;
                }
            }

            return retVal;
        }
    }

    /// <summary>
    /// Identifies one object on a screen by its numeric id and screen object type, and can place it
    /// in one case of a switch through a ScreenVariable.
    /// </summary>
    public class StateMachineItemDefinition
    {
        /// <summary>
        /// -1 marks an id that has not been set; the type then stays Unknown through the default
        /// constructor.
        /// </summary>
        private int id = -1;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private PreviewableScreenObject type;
        public PreviewableScreenObject Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Optional switch/case placement; null means the item is not inside a switch, and the
        /// ToString and StateMachineObjectDefinition accessors check for that.
        /// </summary>
        private ScreenVariable switchCase;
        public ScreenVariable SwitchCase
        {
            get { return switchCase; }
            set { switchCase = value; }
        }

        public StateMachineItemDefinition()
        {
            Init_StateMachineSubObject(-1, PreviewableScreenObject.Unknown, null);
        }

        public StateMachineItemDefinition(int pId, PreviewableScreenObject pType)
        {
            Init_StateMachineSubObject(pId, pType, null);
        }

        public StateMachineItemDefinition(int pId, PreviewableScreenObject pType, ScreenVariable pSwitchCase)
        {
            Init_StateMachineSubObject(pId, pType, pSwitchCase);
        }

        /// <summary>
        /// Builds a new ScreenVariable from the case number, a one-element list holding that
        /// number, and the switch name; each call creates a separate ScreenVariable object.
        /// </summary>
        public StateMachineItemDefinition(int pId, PreviewableScreenObject pType, string pSwitch, int pCase)
        {
            Init_StateMachineSubObject(pId, pType, new ScreenVariable(pCase, new List<int>() { pCase }, pSwitch));
        }

        /// <summary>
        /// Public, so callers can reset an existing instance; every constructor except the copy
        /// constructor goes through it.
        /// </summary>
        public void Init_StateMachineSubObject(int pId, PreviewableScreenObject pType, ScreenVariable pSwitchCase)
        {
            id = pId;
            type = pType;
            switchCase = pSwitchCase;
        }

        /// <summary>
        /// Copies the fields, with SwitchCase copied as a reference so both instances share one
        /// ScreenVariable; a null source gives the same defaults as the parameterless constructor.
        /// </summary>
        public StateMachineItemDefinition(StateMachineItemDefinition pCopy)
        {
            if (pCopy != null)
            {
                id = pCopy.Id;
                type = pCopy.Type;
                switchCase = pCopy.SwitchCase;
            }
            else
            {
                Init_StateMachineSubObject(-1, PreviewableScreenObject.Unknown, null);
            }
        }

        /// <summary>
        /// Writes this instance's values into an existing target; the ref parameter lets a null
        /// target be replaced by a new default instance instead.
        /// </summary>
        public void CopyTo(ref StateMachineItemDefinition pCopy)
        {
            if (pCopy != null)
            {
                pCopy.Id = id;
                pCopy.Type = type;
                pCopy.SwitchCase = switchCase;
            }
            else
            {
                pCopy = new StateMachineItemDefinition();
            }
        }

        public override bool Equals(object obj)
        {
            StateMachineItemDefinition item = null;
            bool retVal = false;

            // Compares runtime type names, so a null argument or an object of any differently
            // named type is never equal.
            if ((obj != null) && (obj.GetType().Name == this.GetType().Name))
            {
                item = (StateMachineItemDefinition)obj;

                // SwitchCase is compared by reference, so two definitions with separately created
                // ScreenVariable objects are unequal even when the switch name and case match; the
                // copy constructor shares the reference and keeps equality.
                retVal = ((this.id == item.Id) && (this.type == item.Type) && object.ReferenceEquals(this.switchCase, item.SwitchCase));
            }

            return retVal;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            string retString = "";

            // Omits the type and id when the type is Unknown; for example, type Button with id 5
            // and no switch gives "type = Button Id = 5".
            if (this.type != PreviewableScreenObject.Unknown)
            {
                retString = retString + "type = " + this.type.ToString() + " Id = " + this.id.ToString();
            }

            // Reads Name and ActualValue from the ScreenVariable only after the null check.
            if (this.switchCase != null)
            {
                retString = retString + " in Switch Id = " + this.switchCase.Name.ToString() + " Case = " + this.switchCase.ActualValue.ToString();
            }

            return retString;
        }
    }

    /// <summary>
    /// Describes the keyboard an object belongs to: its layout number and keyboard type.
    /// </summary>
    public class StateMachineKeyboardDefinition
    {
        /// <summary>
        /// -1 means no layout; it pairs with KeyboardType.None in the default constructor.
        /// </summary>
        private int layout = -1;
        public int Layout
        {
            get { return layout; }
            set { layout = value; }
        }

        private KeyboardType type;
        public KeyboardType Type
        {
            get { return type; }
            set { type = value; }
        }

        public StateMachineKeyboardDefinition()
        {
            Init_StateMachineSubKeyboard(-1, KeyboardType.None);
        }

        public StateMachineKeyboardDefinition(int pLayout, KeyboardType pType)
        {
            Init_StateMachineSubKeyboard(pLayout, pType);
        }

        public void Init_StateMachineSubKeyboard(int pLayout, KeyboardType pType)
        {
            layout = pLayout;
            type = pType;
        }

        /// <summary>
        /// Copies both fields from the source; a null source yields layout -1 and type None.
        /// </summary>
        public StateMachineKeyboardDefinition(StateMachineKeyboardDefinition pCopy)
        {
            if (pCopy != null)
            {
                layout = pCopy.layout;
                type = pCopy.Type;
            }
            else
            {
                Init_StateMachineSubKeyboard(-1, KeyboardType.None);
            }
        }

        /// <summary>
        /// Same contract as the item CopyTo: fills an existing target, or replaces a null one with
        /// a default keyboard.
        /// </summary>
        public void CopyTo(ref StateMachineKeyboardDefinition pCopy)
        {
            if (pCopy != null)
            {
                pCopy.Layout = layout;
                pCopy.Type = type;
            }
            else
            {
                pCopy = new StateMachineKeyboardDefinition();
            }
        }

        public override bool Equals(object obj)
        {
            StateMachineKeyboardDefinition keyboard = null;
            bool retVal = false;

            if ((obj != null) && (obj.GetType().Name == this.GetType().Name))
            {
                keyboard = (StateMachineKeyboardDefinition)obj;

                // Equality is by layout and type only; the type-name check above already filters
                // null and foreign objects.
                retVal = ((this.layout == keyboard.Layout) && (this.type == keyboard.Type));
            }

            return retVal;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            string retString = "";

            // A keyboard with type None prints as an empty string whatever its layout, which keeps
            // ToString of the owning object clean.
            if (this.type != KeyboardType.None)
            {
                retString = retString + "Keyboard type = " + this.type.ToString() + " Layout = " + this.layout.ToString();
            }

            return retString;
        }
    }

    /// <summary>
    /// Full reference to a state machine target: the screen, the item, an optional container item,
    /// an optional keyboard and an optional outer switch/case given by id.
    /// </summary>
    public class StateMachineObjectDefinition
    {
        /// <summary>
        /// -1 means no screen; ToString leaves the screen part out in that case.
        /// </summary>
        private int screenId = -1;

        public int ScreenId
        {
            get { return screenId; }
            set { screenId = value; }
        }

        private StateMachineItemDefinition item;
        public StateMachineItemDefinition Item
        {
            get { return item; }
            set { item = value; }
        }

        /// <summary>
        /// Item, and the properties below it, read the item or container and return -1, Unknown or
        /// an empty string when the reference or its SwitchCase is null, so callers need no null
        /// checks.
        /// </summary>
        public int Id
        {
            get
            {
                int retVal = -1;

                if (item != null)
                {
                    retVal = item.Id;
                }

                return retVal;
            }
        }

        public PreviewableScreenObject Type
        {
            get
            {
                PreviewableScreenObject retVal = PreviewableScreenObject.Unknown;

                if (item != null)
                {
                    retVal = item.Type;
                }

                return retVal;
            }
        }

        public string ItemSwitch
        {
            get
            {
                string retVal = "";

                if ((item != null) && (item.SwitchCase != null))
                {
                    retVal = item.SwitchCase.Name;
                }

                return retVal;
            }
        }

        /// <summary>
        /// For example, an item whose SwitchCase has ActualValue 3 gives 3, while an item with no
        /// SwitchCase gives -1, the same as having no item at all.
        /// </summary>
        public int ItemCase
        {
            get
            {
                int retVal = -1;

                if ((item != null) && (item.SwitchCase != null))
                {
                    retVal = item.SwitchCase.ActualValue;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Optional item that holds Item; ContainerId and the other Container properties below
        /// mirror the Item properties using this reference.
        /// </summary>
        private StateMachineItemDefinition container;
        public StateMachineItemDefinition Container
        {
            get { return container; }
            set { container = value; }
        }

        public int ContainerId
        {
            get
            {
                int retVal = -1;

                if (container != null)
                {
                    retVal = container.Id;
                }

                return retVal;
            }
        }

        public PreviewableScreenObject ContainerType
        {
            get
            {
                PreviewableScreenObject retVal = PreviewableScreenObject.Unknown;

                if (container != null)
                {
                    retVal = container.Type;
                }

                return retVal;
            }
        }

        public string ContainerSwitch
        {
            get
            {
                string retVal = "";

                if ((container != null) && (container.SwitchCase != null))
                {
                    retVal = container.SwitchCase.Name;
                }

                return retVal;
            }
        }

        public int ContainerCase
        {
            get
            {
                int retVal = -1;

                if ((container != null) && (container.SwitchCase != null))
                {
                    retVal = container.SwitchCase.ActualValue;
                }

                return retVal;
            }
        }

        private StateMachineKeyboardDefinition keyboard;
        public StateMachineKeyboardDefinition Keyboard
        {
            get { return keyboard; }
            set { keyboard = value; }
        }

        /// <summary>
        /// The getter falls back to -1; the setter writes through to the shared keyboard object and
        /// does nothing when there is no keyboard, so setting a layout never creates one.
        /// </summary>
        public int KeyboardLayout
        {
            get
            {
                int retVal = -1;

                if (keyboard != null)
                {
                    retVal = keyboard.Layout;
                }

                return retVal;
            }
            set
            {
                if (keyboard != null)
                {
                    keyboard.Layout = value;
                }
            }
        }

        public KeyboardType KeyboardType
        {
            get
            {
                KeyboardType retVal = KeyboardType.None;

                if (keyboard != null)
                {
                    retVal = keyboard.Type;
                }

                return retVal;
            }
        }

        /// <summary>
        /// Switch and case ids given directly as numbers rather than through a ScreenVariable; both
        /// default to -1, and ToString shows them only when both are set.
        /// </summary>
        private int externalSwitchId = -1;
        public int ExternalSwitchId
        {
            get { return externalSwitchId; }
            set { externalSwitchId = value; }
        }

        private int externalCaseId = -1;
        public int ExternalCaseId
        {
            get { return externalCaseId; }
            set { externalCaseId = value; }
        }

        /// <summary>
        /// Every overload fills in the arguments it lacks with null or -1 and calls
        /// Init_StateMachineObject, so screen, item, container, keyboard and switch/case can be
        /// given in any of the listed combinations.
        /// </summary>
        public StateMachineObjectDefinition()
        {
            Init_StateMachineObject(-1, null, null, null, -1, -1);
        }

        public StateMachineObjectDefinition(StateMachineItemDefinition pItem)
        {
            Init_StateMachineObject(-1, pItem, null, null, -1, -1);
        }

        public StateMachineObjectDefinition(StateMachineItemDefinition pItem, int pSwitchId, int pCaseId)
        {
            Init_StateMachineObject(-1, pItem, null, null, pSwitchId, pCaseId);
        }

        public StateMachineObjectDefinition(StateMachineItemDefinition pItem, StateMachineKeyboardDefinition pKeyboard)
        {
            Init_StateMachineObject(-1, pItem, null, pKeyboard, -1, -1);
        }

        public StateMachineObjectDefinition(StateMachineItemDefinition pItem, StateMachineKeyboardDefinition pKeyboard,
                                            int pSwitchId, int pCaseId)
        {
            Init_StateMachineObject(-1, pItem, null, pKeyboard, pSwitchId, pCaseId);
        }

        public StateMachineObjectDefinition(StateMachineItemDefinition pItem, StateMachineItemDefinition pContainer)
        {
            Init_StateMachineObject(-1, pItem, pContainer, null, -1, -1);
        }

        public StateMachineObjectDefinition(StateMachineItemDefinition pItem, StateMachineItemDefinition pContainer,
                                            int pSwitchId, int pCaseId)
        {
            Init_StateMachineObject(-1, pItem, pContainer, null, pSwitchId, pCaseId);
        }

        public StateMachineObjectDefinition(StateMachineItemDefinition pItem, StateMachineItemDefinition pContainer,
                                            StateMachineKeyboardDefinition pKeyboard)
        {
            Init_StateMachineObject(-1, pItem, pContainer, pKeyboard, -1, -1);
        }

        public StateMachineObjectDefinition(StateMachineItemDefinition pItem, StateMachineItemDefinition pContainer,
                                            StateMachineKeyboardDefinition pKeyboard, int pSwitchId, int pCaseId)
        {
            Init_StateMachineObject(-1, pItem, pContainer, pKeyboard, pSwitchId, pCaseId);
        }

        public StateMachineObjectDefinition(int pScreenId)
        {
            Init_StateMachineObject(pScreenId, null, null, null, -1, -1);
        }

        public StateMachineObjectDefinition(int pScreenId, StateMachineItemDefinition pItem)
        {
            Init_StateMachineObject(pScreenId, pItem, null, null, -1, -1);
        }

        public StateMachineObjectDefinition(int pScreenId, StateMachineItemDefinition pItem, int pSwitchId, int pCaseId)
        {
            Init_StateMachineObject(pScreenId, pItem, null, null, pSwitchId, pCaseId);
        }

        public StateMachineObjectDefinition(int pScreenId, StateMachineItemDefinition pItem, StateMachineKeyboardDefinition pKeyboard)
        {
            Init_StateMachineObject(pScreenId, pItem, null, pKeyboard, -1, -1);
        }

        public StateMachineObjectDefinition(int pScreenId, StateMachineItemDefinition pItem, StateMachineKeyboardDefinition pKeyboard,
                                            int pSwitchId, int pCaseId)
        {
            Init_StateMachineObject(pScreenId, pItem, null, pKeyboard, pSwitchId, pCaseId);
        }

        public StateMachineObjectDefinition(int pScreenId, StateMachineItemDefinition pItem, StateMachineItemDefinition pContainer)
        {
            Init_StateMachineObject(pScreenId, pItem, pContainer, null, -1, -1);
        }

        public StateMachineObjectDefinition(int pScreenId, StateMachineItemDefinition pItem, StateMachineItemDefinition pContainer,
                                            int pSwitchId, int pCaseId)
        {
            Init_StateMachineObject(pScreenId, pItem, pContainer, null, pSwitchId, pCaseId);
        }

        public StateMachineObjectDefinition(int pScreenId, StateMachineItemDefinition pItem, StateMachineItemDefinition pContainer,
                                            StateMachineKeyboardDefinition pKeyboard)
        {
            Init_StateMachineObject(pScreenId, pItem, pContainer, pKeyboard, -1, -1);
        }

        public StateMachineObjectDefinition(int pScreenId, StateMachineItemDefinition pItem, StateMachineItemDefinition pContainer,
                                            StateMachineKeyboardDefinition pKeyboard, int pSwitchId, int pCaseId)
        {
            Init_StateMachineObject(pScreenId, pItem, pContainer, pKeyboard, pSwitchId, pCaseId);
        }

        /// <summary>
        /// Stores every reference as given, so the item, container and keyboard objects stay shared
        /// with the caller.
        /// </summary>
        public void Init_StateMachineObject(int pScreenId, StateMachineItemDefinition pItem, StateMachineItemDefinition pContainer,
                                            StateMachineKeyboardDefinition pKeyboard, int pSwitchId, int pCaseId)
        {
            screenId = pScreenId;
            item = pItem;
            container = pContainer;
            keyboard = pKeyboard;
            externalSwitchId = pSwitchId;
            externalCaseId = pCaseId;
        }

        /// <summary>
        /// Copies all parts of the source except the screen id, which is replaced by pScreenId;
        /// item, container and keyboard are shared references, so later changes to them show in
        /// both objects.
        /// </summary>
        public StateMachineObjectDefinition(int pScreenId, StateMachineObjectDefinition pCopy)
        {
            if (pCopy != null)
            {
                Init_StateMachineObject(pScreenId, pCopy.Item, pCopy.Container, pCopy.Keyboard, pCopy.ExternalSwitchId, pCopy.ExternalCaseId);
            }
            else
            {
                Init_StateMachineObject(-1, null, null, null, -1, -1);
            }
        }


        /// <summary>
        /// Unlike the constructor above, this one keeps the source screen id and builds new item,
        /// container and keyboard objects, so later changes to them do not reach the source.
        /// </summary>
        public StateMachineObjectDefinition(StateMachineObjectDefinition pCopy)
        {
            if (pCopy != null)
            {
                // The new item and container definitions take only Id and Type, so their
                // SwitchCase is null whatever the source held; switch/case placement given by
                // ExternalSwitchId and ExternalCaseId is kept.
                Init_StateMachineObject(pCopy.ScreenId, (pCopy.Item != null ? new StateMachineItemDefinition(pCopy.Item.Id, pCopy.item.Type) : null),
                                            (pCopy.Container != null ? new StateMachineItemDefinition(pCopy.Container.Id, pCopy.Container.Type) : null),
                                            (pCopy.Keyboard != null ? new StateMachineKeyboardDefinition(pCopy.Keyboard.Layout, pCopy.keyboard.Type) : null),
                                            pCopy.ExternalSwitchId, pCopy.ExternalCaseId);
            }
            else
            {
                Init_StateMachineObject(-1, null, null, null, -1, -1);
            }
        }

        /// <summary>
        /// Assigns the shared references into the target; pCopy must not be null, since its
        /// properties are set without a check.
        /// </summary>
        public void CopyTo(ref StateMachineObjectDefinition pCopy)
        {
            pCopy.ScreenId = this.screenId;
            pCopy.Item = this.item;
            pCopy.Container = this.container;
            pCopy.Keyboard = this.keyboard;
            pCopy.ExternalSwitchId = this.externalSwitchId;
            pCopy.ExternalCaseId = this.externalCaseId;
        }

        public override bool Equals(object obj)
        {
            StateMachineObjectDefinition stateMachine = null;
            bool retVal = false;

            if ((obj != null) && (obj.GetType().Name == this.GetType().Name))
            {
                stateMachine = (StateMachineObjectDefinition)obj;

                // Requires a non-null item equal to the other's item; a null container or keyboard
                // on this instance matches any value on the other, while a non-null one must match
                // through its own Equals, and both external ids must match.
                retVal = ((this.screenId == stateMachine.ScreenId) &&
                           (item != null) && item.Equals(stateMachine.Item) &&
                                (container != null ? container.Equals(stateMachine.Container) : true) &&
                                    (keyboard != null ? keyboard.Equals(stateMachine.Keyboard) : true) &&
                                        (this.externalSwitchId == stateMachine.ExternalSwitchId) &&
                                            (this.externalCaseId == stateMachine.ExternalCaseId));
            }

            return retVal;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Joins the parts that are set; for example, screen 2 with item Button id 5 and no other
        /// parts gives "ScreenId = 2 type = Button Id = 5 ".
        /// </summary>
        public override string ToString()
        {
            string retString = "";

            if (this.screenId != -1)
            {
                retString = retString + "ScreenId = " + this.screenId.ToString() + " ";
            }

            if (item != null)
            {
                retString = retString + this.item.ToString() + " ";
            }

            if (container != null)
            {
                retString = retString + " in Container " + container.ToString() + " ";
            }

            if (this.keyboard != null)
            {
                retString = retString + " in " + this.keyboard.ToString() + " ";
            }

            // The outer switch/case is printed only when both ids differ from -1; a switch id with
            // case -1 prints nothing.
            if ((this.externalSwitchId != -1) && (this.externalCaseId != -1))
            {
                retString = retString + " in SwitchId = " + this.externalSwitchId.ToString() + " CaseId = " + this.externalCaseId.ToString();
            }

            return retString;
        }
    }

    /// <summary>
    /// Settings for an RSS feed: its URL, two timeouts, the feed mode and the messages used while
    /// offline.
    /// </summary>
    public class RssFeedSettings
    {
        private String url = "";
        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// Feed and item timeouts default to 60 and 10, and every constructor without explicit
        /// values passes the same numbers.
        /// </summary>
        private int feedTimeout = 60;
        public int FeedTimeout
        {
            get { return feedTimeout; }
            set { feedTimeout = value; }
        }

        private int itemTimeout = 10;
        public int ItemTimeout
        {
            get { return itemTimeout; }
            set { itemTimeout = value; }
        }

        /// <summary>
        /// Every constructor that takes no mode sets Disabled through Init_RssFeedSettings.
        /// </summary>
        private RssFeedMode mode;
        public RssFeedMode Mode
        {
            get { return mode; }
            set { mode = value; }
        }

        /// <summary>
        /// Null unless a list is passed in; callers that read it must allow for null.
        /// </summary>
        private List<String> offlineMessages;
        public List<String> OfflineMessages
        {
            get { return offlineMessages; }
            set { offlineMessages = value; }
        }

        public RssFeedSettings()
        {
            Init_RssFeedSettings("", 60, 10, RssFeedMode.Disabled, null);
        }

        public RssFeedSettings(string pUrl)
        {
            Init_RssFeedSettings(pUrl, 60, 10, RssFeedMode.Disabled, null);
        }

        public RssFeedSettings(string pUrl, int pFeedTimeout, int pItemTimeout, RssFeedMode pEnable)
        {
            Init_RssFeedSettings(pUrl, pFeedTimeout, pItemTimeout, pEnable, null);
        }
        public RssFeedSettings(string pUrl, int pFeedTimeout, int pItemTimeout, RssFeedMode pEnable, List<String> pOfflineMessages)
        {
            Init_RssFeedSettings(pUrl, pFeedTimeout, pItemTimeout, pEnable, pOfflineMessages);
        }

        /// <summary>
        /// Public so an existing instance can be reset; the list is stored by reference, not
        /// copied.
        /// </summary>
        public void Init_RssFeedSettings(string pUrl, int pFeedTimeout, int pItemTimeout, RssFeedMode pEnable, List<String> pOfflineMessages)
        {
            url = pUrl;
            feedTimeout = pFeedTimeout;
            itemTimeout = pItemTimeout;
            mode = pEnable;
            offlineMessages = pOfflineMessages;
        }

        /// <summary>
        /// Copies the scalar fields; the offline message list is shared with the source, so adding
        /// to it through one object also changes the other.
        /// </summary>
        public RssFeedSettings(RssFeedSettings pCopy)
        {
            if (pCopy != null)
            {
                url = pCopy.Url;
                feedTimeout = pCopy.FeedTimeout;
                itemTimeout = pCopy.ItemTimeout;
                mode = pCopy.mode;
                offlineMessages = pCopy.offlineMessages;
            }
            else
            {
                Init_RssFeedSettings("", 60, 10, RssFeedMode.Disabled, null);
            }
        }
    }

    /// <summary>
    /// An id paired with a language id and a playlist type; the single-argument constructor sets
    /// language -1 and playlist type None.
    /// </summary>
    public class ContextedItem
    {
        private int id = -1;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private int languageId = -1;
        public int LanguageId
        {
            get { return languageId; }
            set { languageId = value; }
        }

        private editorPlaylists.PlaylistType pllType;
        public editorPlaylists.PlaylistType PllType
        {
            get { return pllType; }
            set { pllType = value; }
        }

        public ContextedItem(int pId)
        {
            id = pId;
            languageId = -1;
            pllType = GigaTouch.Editors.editorPlaylists.PlaylistType.None;
        }

        public ContextedItem(int pId, int pLanguageId, editorPlaylists.PlaylistType pPllType)
        {
            id = pId;
            languageId = pLanguageId;
            pllType = pPllType;
        }
    }

    /// <summary>
    /// Brand id with its full name; the id-only constructor leaves the name empty.
    /// </summary>
    public class BrandElement
    {
        private int id = -1;
        private string fullName = "";

        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        public string FullName
        {
            get { return fullName; }
            set { fullName = value; }
        }

        public BrandElement(int pId)
        {
            id = pId;
            fullName = "";
        }

        public BrandElement(int pId, string pFullName)
        {
            id = pId;
            fullName = pFullName;
        }
    }

    /// <summary>
    /// Main category id with its full name; the name is empty when only the id is given.
    /// </summary>
    public class CategoryMainElement
    {
        private int mainId = -1;
        private string mainFullName = "";

        public int MainId
        {
            get { return mainId; }
            set { mainId = value; }
        }

        public string MainFullName
        {
            get { return mainFullName; }
            set { mainFullName = value; }
        }

        public CategoryMainElement(int pMainId)
        {
            mainId = pMainId;
            mainFullName = "";
        }

        public CategoryMainElement(int pMainId, string pMainFullName)
        {
            mainId = pMainId;
            mainFullName = pMainFullName;
        }
    }

    /// <summary>
    /// Brand id and brand name used in category data; the name is empty when only the id is given.
    /// </summary>
    public class CategoryBrandElement
    {
        private int brandId = -1;
        private string brandFullName = "";

        public int BrandId
        {
            get { return brandId; }
            set { brandId = value; }
        }

        public string BrandFullName
        {
            get { return brandFullName; }
            set { brandFullName = value; }
        }

        public CategoryBrandElement(int pBrandId)
        {
            brandId = pBrandId;
            brandFullName = "";
        }

        public CategoryBrandElement(int pBrandId, string pBrandFullName)
        {
            brandId = pBrandId;
            brandFullName = pBrandFullName;
        }
    }

    /// <summary>
    /// Category message id and its text.
    /// </summary>
    public class CategoryMessageElement
    {
        private int messageId = -1;
        private string messageValue = "";

        public CategoryMessageElement(int pMainId, int pBrandId, int pMessageId)
        {
            messageId = pMessageId;
            messageValue = "";
        }

        public CategoryMessageElement(int pMessageId, string pMessageValue)
        {
            messageId = pMessageId;
            messageValue = pMessageValue;
        }

        public int MessageId
        {
            get { return messageId; }
            set { messageId = value; }
        }

        public string MessageValue
        {
            get { return messageValue; }
            set { messageValue = value; }
        }
    }

    /// <summary>
    /// Main battery promotion id with its full name; the name is empty when only the id is given.
    /// </summary>
    public class BatteryPromoMainElement
    {
        private int mainId = -1;
        private string mainFullName = "";

        public int MainId
        {
            get { return mainId; }
            set { mainId = value; }
        }

        public string MainFullName
        {
            get { return mainFullName; }
            set { mainFullName = value; }
        }

        public BatteryPromoMainElement(int pMainId)
        {
            mainId = pMainId;
            mainFullName = "";
        }

        public BatteryPromoMainElement(int pMainId, string pMainFullName)
        {
            mainId = pMainId;
            mainFullName = pMainFullName;
        }
    }

    /// <summary>
    /// Battery promotion message id and its text.
    /// </summary>
    public class BatteryPromoMessageElement
    {
        private int messageId = -1;
        private string messageValue = "";

        public BatteryPromoMessageElement(int pMainId, int pBrandId, int pMessageId)
        {
            messageId = pMessageId;
            messageValue = "";
        }

        public BatteryPromoMessageElement(int pMessageId, string pMessageValue)
        {
            messageId = pMessageId;
            messageValue = pMessageValue;
        }

        public int MessageId
        {
            get { return messageId; }
            set { messageId = value; }
        }

        public string MessageValue
        {
            get { return messageValue; }
            set { messageValue = value; }
        }
    }

    /// <summary>
    /// Selects one piece of category information by index and info type; both are public fields
    /// rather than properties.
    /// </summary>
    public class CategoryInfo
    {
        public int Index = -1;
        public CategoryInfoType InfoType;

        public CategoryInfo()
        {
            Init_CategoryInfo(-1, CategoryInfoType.None);
        }

        public CategoryInfo(int pIndex, CategoryInfoType pType)
        {
            Init_CategoryInfo(pIndex, pType);
        }

        public void Init_CategoryInfo(int pIndex, CategoryInfoType pType)
        {
            Index = pIndex;
            InfoType = pType;
        }

        /// <summary>
        /// Equal when the runtime type name matches and both Index and InfoType match; a null
        /// argument gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool retVal = false;

            if ((obj != null) && (obj.GetType().Name == this.GetType().Name))
            {
                retVal = ((((CategoryInfo)obj).Index == this.Index) && (((CategoryInfo)obj).InfoType == this.InfoType));
            }

            return retVal;
        }
    }

    /// <summary>
    /// Battery promotion counterpart of CategoryInfo, with the same defaults (-1 and None) and the
    /// same equality rule.
    /// </summary>
    public class BatteryPromoInfo
    {
        public int Index = -1;
        public BatteryPromoInfoType InfoType;

        public BatteryPromoInfo()
        {
            Init_BatteryPromoInfo(-1, BatteryPromoInfoType.None);
        }

        public BatteryPromoInfo(int pIndex, BatteryPromoInfoType pType)
        {
            Init_BatteryPromoInfo(pIndex, pType);
        }

        public void Init_BatteryPromoInfo(int pIndex, BatteryPromoInfoType pType)
        {
            Index = pIndex;
            InfoType = pType;
        }

        public override bool Equals(object obj)
        {
            bool retVal = false;

            if ((obj != null) && (obj.GetType().Name == this.GetType().Name))
            {
                retVal = ((((BatteryPromoInfo)obj).Index == this.Index) && (((BatteryPromoInfo)obj).InfoType == this.InfoType));
            }

            return retVal;
        }
    }

    /// <summary>
    /// Describes one package format: which modules it contains and the localized name, description
    /// and content list for it.
    /// </summary>
    public class PackageFormatInfo
    {
        public PackageFormat Format;

        /// <summary>
        /// Module flags are all false until the constructor sets the ones the chosen format
        /// includes.
        /// </summary>
        public bool MMIModule = false;
        public bool PllModule = false;
        public bool StpModule = false;
        public bool DbModule = false;
        public bool PlanModule = false;
        public bool FwModule = false;

        /// <summary>
        /// Looks up "PackageMenuFormat_" followed by the enum name, so adding a format needs a
        /// matching localization key; FormatDescription does the same with
        /// "PackageSpecificFormat_".
        /// </summary>
        public string FormatName
        {
            get { return LocalizationManager.GetString("PackageMenuFormat_" + this.Format.ToString()); }
        }

        public string FormatDescription
        {
            get { return LocalizationManager.GetString("PackageSpecificFormat_" + this.Format.ToString()); }
        }

        /// <summary>
        /// Lists the included modules in a fixed order (MMI, playlist, setup, database, planogram,
        /// firmware), each in brackets and separated by ", ".
        /// </summary>
        public string FormatContent
        {
            get
            {
                string retVal = "";

                // The separator goes in only once text exists, so the first module gets no leading
                // comma; with no flags set the result is an empty string.
                if (this.MMIModule)
                {
                    if (retVal != "")
                    {
                        retVal += ", ";
                    }

                    retVal = retVal + "[" + LocalizationManager.GetString("MMISubNode") + "]";
                }
                if (this.PllModule)
                {
                    if (retVal != "")
                    {
                        retVal += ", ";
                    }

                    retVal = retVal + "[" + LocalizationManager.GetString("PlaylistSubNode") + "]";
                }
                if (this.StpModule)
                {
                    if (retVal != "")
                    {
                        retVal += ", ";
                    }

                    retVal = retVal + "[" + LocalizationManager.GetString("SetupSubNode") + "]";
                }
                if (this.DbModule)
                {
                    if (retVal != "")
                    {
                        retVal += ", ";
                    }

                    retVal = retVal + "[" + LocalizationManager.GetString("DatabaseSubNode") + "]";
                }

                if (this.PlanModule)
                {
                    if (retVal != "")
                    {
                        retVal += ", ";
                    }

                    retVal = retVal + "[" + LocalizationManager.GetString("PlanogramSubNode") + "]";
                }

                if (this.FwModule)
                {
                    if (retVal != "")
                    {
                        retVal += ", ";
                    }

                    retVal = retVal + "[" + LocalizationManager.GetString("FirmwareSubNode") + "]";
                }

                return retVal;
            }
        }

        /// <summary>
        /// Sets the module flags from the format; for example, MMIPll sets MMIModule and PllModule,
        /// so FormatContent becomes "[&lt;MMISubNode text&gt;], [&lt;PlaylistSubNode text&gt;]".
        /// </summary>
        public PackageFormatInfo(PackageFormat pFormat)
        {
            this.Format = pFormat;

            // A format not named in a case leaves every flag false.
            switch (pFormat)
            {
                case PackageFormat.Setup:
                    this.StpModule = true;
                    break;
                case PackageFormat.MMI:
                    this.MMIModule = true;
                    break;
                case PackageFormat.MMIPll:
                    this.MMIModule = true;
                    this.PllModule = true;
                    break;
                // Each format that includes the database module here also sets PlanModule, so
                // planograms always travel with the database.
                case PackageFormat.MMIPllDb:
                    this.MMIModule = true;
                    this.PllModule = true;
                    this.DbModule = true;
                    this.PlanModule = true;
                    break;
                case PackageFormat.Pll:
                    this.PllModule = true;
                    break;
                case PackageFormat.DB:
                    this.DbModule = true;
                    this.PlanModule = true;
                    break;
                case PackageFormat.Backup_MMIStp:
                    this.MMIModule = true;
                    this.StpModule = true;
                    break;
                case PackageFormat.Backup_MMIPllStp:
                    this.MMIModule = true;
                    this.PllModule = true;
                    this.StpModule = true;
                    break;
                case PackageFormat.Backup_MMIPllStpDB:
                    this.MMIModule = true;
                    this.PllModule = true;
                    this.StpModule = true;
                    this.DbModule = true;
                    this.PlanModule = true;
                    break;
                case PackageFormat.FWUpdate_MMIFW:
                    this.MMIModule = true;
                    this.FwModule = true;
                    break;
                case PackageFormat.FWUpdate_MMIPllFW:
                    this.MMIModule = true;
                    this.PllModule = true;
                    this.FwModule = true;
                    break;
                case PackageFormat.FWUpdate_MMIPllDBFW:
                    this.MMIModule = true;
                    this.PllModule = true;
                    this.DbModule = true;
                    this.PlanModule = true;
                    this.FwModule = true;
                    break;
            }
        }

        /// <summary>
        /// Returns the localized description, so a list showing these objects shows descriptions
        /// rather than short names.
        /// </summary>
        public override string ToString()
        {
            return this.FormatDescription;
        }
    }
    #endregion

    #region "GigaTouch Module sub-struct"
    /// <summary>
    /// Group index paired with a Linux path; -1 and an empty path mark an unset group.
    /// </summary>
    public class GroupToClear
    {
        public int GroupIndex
        {
            get { return groupIndex; }
            set { groupIndex = value; }
        }

        public string LinuxPath
        {
            get { return linuxPath; }
            set { linuxPath = value; }
        }

        private int groupIndex = -1;
        private string linuxPath = "";

        public GroupToClear()
        {
            Init_GroupToClear(-1, "");
        }

        public GroupToClear(int pGroupIndex, string pLinuxPath)
        {
            Init_GroupToClear(pGroupIndex, pLinuxPath);
        }

        private void Init_GroupToClear(int pGroupIndex, string pLinuxPath)
        {
            groupIndex = pGroupIndex;
            linuxPath = pLinuxPath;
        }

        /// <summary>
        /// Copies index and path from the source, or uses the unset values when the source is null.
        /// </summary>
        public GroupToClear(GroupToClear pCopy)
        {
            if (pCopy != null)
            {
                groupIndex = pCopy.GroupIndex;
                linuxPath = pCopy.LinuxPath;
            }
            else
            {
                Init_GroupToClear(-1, "");
            }
        }
    }
    #endregion
}
