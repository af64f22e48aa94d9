/*
 * Lets the user pick a folder in a package repository tree and type a package name, inside a
 * popup. One Init overload only browses. The other fills the tree from a DataSet and can turn on a
 * check mode, in which the typed name is checked against existing packages. Row selections and
 * edits in the name box both run txtMMINameValue_ValueChanged, which raises EnablePopupCommand to
 * enable or disable the popup's positive command. In check mode the host then calls AddMMIRow to
 * create the node, reads it from ResultNode and the tree data from ResultDataSet, and calls Close
 * last.
 */
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.Package;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace GigaTouch.PopupScreen
{
    public class PackagesBrowserPopup : System.Windows.Forms.UserControl
    {
        #region Private properties
        /// <summary>
        /// Name passed to Init; it seeds the name box and is quoted in the new node's
        /// CreationOrigin.
        /// </summary>
        private string initialName = "";
        /// <summary>
        /// Set only by the DataSet overload of Init; when true, names are checked for duplicates
        /// and AddMMIRow creates a node.
        /// </summary>
        private bool checkNameAndAddNode = false;
        /// <summary>
        /// Stays null until AddMMIRow runs in check mode.
        /// </summary>
        private RepositoryNode resultNode = null;
        #endregion
        #region Controls
        private System.ComponentModel.IContainer components = null;
        private Infragistics.Win.Misc.UltraLabel lblInstructions;
        private GigaTouch.Package.BrowserOfPackages grdPopupMMIsBrowser;
        private Infragistics.Win.Misc.UltraPanel grpMMIName;
        private Infragistics.Win.UltraWinEditors.UltraTextEditor txtMMINameValue;
        private Infragistics.Win.Misc.UltraLabel lblMMINameTitle;
        #endregion
        #region Public Properties
        public bool IsInEditMode
        {
            get { return this.grdPopupMMIsBrowser.IsInEditMode; }
        }
        /// <summary>
        /// Returns null when the browser or its Source is missing, otherwise a Copy of Source, so
        /// the caller can change the result without touching the tree's data.
        /// </summary>
        public DataSet ResultDataSet
        {
            get
            {
                DataSet res = null;
                if (this.grdPopupMMIsBrowser != null && this.grdPopupMMIsBrowser.Source != null)
                {
                    res = new DataSet();
                    res = this.grdPopupMMIsBrowser.Source.Copy();
                }
                return res;
            }
        }
        public RepositoryNode ResultNode
        {
            get { return this.resultNode; }
        }
        #endregion

        #region Costructors
        public PackagesBrowserPopup()
        {
            InitializeComponent();
        }
        #endregion

        #region Internal methods
        /// <summary>
        /// Browse-only setup: check mode is not set here and is false on a new control, so
        /// ValueChanged only requires a non-empty name.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(string pInstructions, string pInitialPath, string pInitialName)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                this.Clear();

                this.lblInstructions.Text = pInstructions;

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = this.grdPopupMMIsBrowser.Init(true);
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.grdPopupMMIsBrowser.Select();

                    this.initialName = pInitialName;
                    this.txtMMINameValue.Text = pInitialName;
                    
                    // If the initial path cannot be selected (a nonzero code), the first row is
                    // selected instead and that call's code becomes the method's result; on
                    // success the tree is only refreshed.
                    retCode = this.grdPopupMMIsBrowser.SelectParentNode(pInitialPath);
                    if (retCode != 0)
                    {
                        retCode = this.grdPopupMMIsBrowser.SelectNode(this.grdPopupMMIsBrowser.FirstRow);
                    }
                    else
                    {
                        this.grdPopupMMIsBrowser.Refresh();
                    }
                }

                this.InitTextes();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Save-as setup: the tree is filled from pDs, pOwnerForMessages goes to the browser for
        /// its messages, and pCheckNameAndAddNode turns on the duplicate-name check.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(string pInstructions, string pInitialPath, string pInitialName, System.Data.DataSet pDs, bool pCheckNameAndAddNode, Form pOwnerForMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            bool aResult;

            try
            {
                this.Clear();

                this.lblInstructions.Text = pInstructions;

                this.checkNameAndAddNode = pCheckNameAndAddNode;
                this.initialName = pInitialName;
                
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = this.grdPopupMMIsBrowser.InitForPopup(true, pDs, pOwnerForMessages);
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.grdPopupMMIsBrowser.Select();

                    this.txtMMINameValue.Text = this.initialName;

                    retCode = this.grdPopupMMIsBrowser.SelectParentNode(pInitialPath);
                    if (retCode != 0)
                    {
                        retCode = this.grdPopupMMIsBrowser.SelectNode(this.grdPopupMMIsBrowser.FirstRow);
                    }
                    else
                    {
                        this.grdPopupMMIsBrowser.Refresh();
                    }

                    // Sets the starting state of the positive command: it is disabled only in
                    // check mode when a package named pInitialName already exists under
                    // pInitialPath, for example when saving under the current name.
                    this.grdPopupMMIsBrowser.NodeExist(pInitialPath, pInitialName, GigaTouchGlobal.ArchiveObject.Package, out aResult);

                    if (this.checkNameAndAddNode == true && aResult == true)
                    {
                        EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                    }
                    else
                    {
                        EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, true));
                    }

                }

                this.InitTextes();
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
        #endregion
        
        #region Private Methods
        private void InitTextes()
        {
            this.lblMMINameTitle.Text = LocalizationManager.GetString("Name") + ": ";
        }
        #endregion
        
        #region Internal methods
        internal void Clear()
        {
            this.lblInstructions.Text = "";
        }
        /// <summary>
        /// Disposes the browser, so the popup must not be initialised again after Close.
        /// </summary>
        internal void Close()
        {
            this.Clear();
            this.grdPopupMMIsBrowser.Dispose();
        }
        #endregion
        #region Internal methods to add Node from external components
        /// <summary>
        /// Does nothing and returns Ok outside check mode. Otherwise it builds a node from
        /// GigaTouchGlobal.CurrentRepositoryNode, names it from the box, places it at the selected
        /// row's path, records its origin and time, and adds it to the browser; ResultNode then
        /// exposes it.
        /// </summary>
        internal GigaTouchGlobal.RetCodes AddMMIRow()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            String aMMIName = "";

            try
            {

                if (this.checkNameAndAddNode)
                {
                    // Same cleanup as in txtMMINameValue_ValueChanged, so the added name matches
                    // the checked one. Trailing spaces go first, then a final .bin is cut as 4
                    // characters: "pump.bin  " (10) becomes "pump.bin" (8), then Substring(0, 8 -
                    // 1 - 3) gives "pump".
                    aMMIName = this.txtMMINameValue.Text.TrimEnd(' ');
                    if (aMMIName.EndsWith(".bin"))
                    {
                        aMMIName = aMMIName.Substring(0, aMMIName.Length - 1 - "bin".Length);
                    }
                    
                    this.resultNode = new RepositoryNode(GigaTouchGlobal.CurrentRepositoryNode);
                    this.resultNode.Name = aMMIName;
                    this.resultNode.AbsolutePath = this.grdPopupMMIsBrowser.SelectedRowPath;
                    this.resultNode.CreationOrigin = LocalizationManager.GetString("SaveAsSource") + " '" + initialName + "'";
                    this.resultNode.CreationTime = DateTime.Now;

                    retCode = this.grdPopupMMIsBrowser.AddNode(resultNode, true);
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            return retCode;
        }
        #endregion
        #region Events
        #region Events handler of Tree control
        /// <summary>
        /// A selected package puts its name in the box; selecting a folder keeps the typed name,
        /// which is then checked against the new path.
        /// </summary>
        private void grdMMIs_ChangeRowSelected(object sender, BrowserRowSelectedEventArg e)
        {
            if (e.SelectedRowType == GigaTouchGlobal.ArchiveObject.Package)
            {
                this.txtMMINameValue.Text = this.grdPopupMMIsBrowser.SelectedRowName;
            }
            // The selected path changed, so the check is redone even when the name did not.
            this.txtMMINameValue_ValueChanged(this.txtMMINameValue, EventArgs.Empty);
        }

        private void grdMMIs_ItemDoubleClicked(object sender, EventArgs e)
        {
            try
            {
                if (this.grdPopupMMIsBrowser.SelectedRowType == GigaTouchGlobal.ArchiveObject.Package)
                {
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Forwards key releases from the hosting form to the browser, which handles them itself.
        /// </summary>
        public void ExternalKeyUp(object sender, KeyEventArgs e)
        {
            this.grdPopupMMIsBrowser.ExternalKeyUp(sender, e);
        }
        #endregion
        #region Events handler of textbox
        /// <summary>
        /// Decides whether the positive command is enabled. Outside check mode any non-empty text
        /// enables it, even spaces alone. In check mode the cleaned name is looked up under the
        /// selected path. The command is enabled only if NodeExist returns Ok and finds no package
        /// of that name, so a failed lookup disables it.
        /// </summary>
        private void txtMMINameValue_ValueChanged(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            bool aResult = false;
            bool aEnabled = false;
            String aName = "";

            if (this.checkNameAndAddNode == false)
            {
                aEnabled = this.txtMMINameValue.Text != "";
            }
            else
            {
                aName = this.txtMMINameValue.Text.TrimEnd(' ');
                if (aName.EndsWith(".bin"))
                {
                    aName = aName.Substring(0, aName.Length - 1 - "bin".Length);
                }

                retCode = this.grdPopupMMIsBrowser.NodeExist(this.grdPopupMMIsBrowser.SelectedRowPath, aName, GigaTouchGlobal.ArchiveObject.Package, out aResult);
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    aEnabled = (aResult == false);
                }
                else
                {
                    aEnabled = false;
                }
            }
            this.OnEnablePopupCommand(new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, aEnabled));
        }
        #endregion
        #endregion

        #region Internal Events
        internal event EventHandler<EnablePopupCommandEventArgs> EnablePopupCommand;
        /// <summary>
        /// Copies the delegate to a local before the null test, so a handler removed in between
        /// cannot cause a call on null. Exceptions thrown by handlers are logged and not passed on
        /// to the caller.
        /// </summary>
        internal virtual void OnEnablePopupCommand(EnablePopupCommandEventArgs e)
        {
            try
            {
                EventHandler<EnablePopupCommandEventArgs> handler = EnablePopupCommand;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        internal event EventHandler<EventArgs> ItemDoubleClicked;
        internal virtual void OnItemDoubleClicked(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = ItemDoubleClicked;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Layout: the instructions label docks at the top, the name panel at the bottom, and the
        /// browser fills the rest. The browser's ChangeRowSelected and the name box's ValueChanged
        /// are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PackagesBrowserPopup));
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            this.lblInstructions = new Infragistics.Win.Misc.UltraLabel();
            this.grdPopupMMIsBrowser = new GigaTouch.Package.BrowserOfPackages();
            this.grpMMIName = new Infragistics.Win.Misc.UltraPanel();
            this.txtMMINameValue = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
            this.lblMMINameTitle = new Infragistics.Win.Misc.UltraLabel();
            this.grpMMIName.ClientArea.SuspendLayout();
            this.grpMMIName.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtMMINameValue)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInstructions
            // 
            appearance1.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance1.TextVAlignAsString = "Top";
            this.lblInstructions.Appearance = appearance1;
            this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblInstructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInstructions.Location = new System.Drawing.Point(0, 0);
            this.lblInstructions.Name = "lblInstructions";
            this.lblInstructions.Size = new System.Drawing.Size(496, 23);
            this.lblInstructions.TabIndex = 1;
            this.lblInstructions.Text = "INSTRUCTIONS";
            this.lblInstructions.UseAppStyling = false;
            this.lblInstructions.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            // 
            // grdPopupMMIsBrowser
            // 
            this.grdPopupMMIsBrowser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grdPopupMMIsBrowser.BackgroundImage")));
            this.grdPopupMMIsBrowser.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.grdPopupMMIsBrowser.CancelOperation = false;
            this.grdPopupMMIsBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdPopupMMIsBrowser.Location = new System.Drawing.Point(0, 23);
            this.grdPopupMMIsBrowser.Name = "grdPopupMMIsBrowser";
            this.grdPopupMMIsBrowser.Size = new System.Drawing.Size(496, 156);
            this.grdPopupMMIsBrowser.TabIndex = 2;
            this.grdPopupMMIsBrowser.TestResults = null;
            this.grdPopupMMIsBrowser.ChangeRowSelected += new System.EventHandler<GigaTouch.GigaTouchEventArgs.BrowserRowSelectedEventArg>(this.grdMMIs_ChangeRowSelected);
            this.grdPopupMMIsBrowser.ItemDoubleClicked += new System.EventHandler<System.EventArgs>(this.grdMMIs_ItemDoubleClicked);
            // 
            // grpMMIName
            // 
            // 
            // grpMMIName.ClientArea
            // 
            this.grpMMIName.ClientArea.Controls.Add(this.txtMMINameValue);
            this.grpMMIName.ClientArea.Controls.Add(this.lblMMINameTitle);
            this.grpMMIName.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.grpMMIName.Location = new System.Drawing.Point(0, 179);
            this.grpMMIName.Name = "grpMMIName";
            this.grpMMIName.Size = new System.Drawing.Size(496, 21);
            this.grpMMIName.TabIndex = 3;
            // 
            // txtMMINameValue
            // 
            appearance2.ForeColor = System.Drawing.Color.MidnightBlue;
            this.txtMMINameValue.Appearance = appearance2;
            this.txtMMINameValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMMINameValue.Location = new System.Drawing.Point(65, 0);
            this.txtMMINameValue.Name = "txtMMINameValue";
            this.txtMMINameValue.Size = new System.Drawing.Size(431, 21);
            this.txtMMINameValue.TabIndex = 1;
            this.txtMMINameValue.Text = "mmiName";
            this.txtMMINameValue.ValueChanged += new System.EventHandler(this.txtMMINameValue_ValueChanged);
            // 
            // lblMMINameTitle
            // 
            appearance3.FontData.BoldAsString = "True";
            appearance3.ForeColor = System.Drawing.Color.MidnightBlue;
            appearance3.TextVAlignAsString = "Middle";
            this.lblMMINameTitle.Appearance = appearance3;
            this.lblMMINameTitle.AutoSize = true;
            this.lblMMINameTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblMMINameTitle.Location = new System.Drawing.Point(0, 0);
            this.lblMMINameTitle.Name = "lblMMINameTitle";
            this.lblMMINameTitle.Size = new System.Drawing.Size(65, 21);
            this.lblMMINameTitle.TabIndex = 0;
            this.lblMMINameTitle.Text = "MMI Name:";
            // 
            // MMIBrowserPopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grdPopupMMIsBrowser);
            this.Controls.Add(this.lblInstructions);
            this.Controls.Add(this.grpMMIName);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MMIBrowserPopup";
            this.Size = new System.Drawing.Size(496, 200);
            this.grpMMIName.ClientArea.ResumeLayout(false);
            this.grpMMIName.ClientArea.PerformLayout();
            this.grpMMIName.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtMMINameValue)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
