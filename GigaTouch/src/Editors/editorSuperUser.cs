using System;
using System.Windows.Forms;

namespace GigaTouch.Editors
{
    /// <summary>
    /// Editor Super User
    /// </summary>
    public class editorSuperUser : editorGeneric
    {
        // The Private declarations...
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Empty until Init runs, and stays empty when no package is open.
        /// </summary>
        private string basePath = "";

        // Constructor
        public editorSuperUser()
        {
            InitializeComponent();
        }

        // Private Sub routines and Functions...

        /// <summary>
        /// Sub: Init
        /// </summary>
        private void Init()
        {
           InitTextes();
        }

 /// <summary>
        /// Function: InitTextes
        /// </summary>
        private GigaTouchGlobal.RetCodes InitTextes()
        {
            return GigaTouchGlobal.RetCodes.Ok;
        }
        /// <summary>
        /// Function: Init
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(ref GigaTouch.Package.Package pCurrentMMI)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                Init();
                // Store Current MMI for further use...
                GigaTouchGlobal.CurrentPackage = pCurrentMMI;
                // Reads the package back from the global just stored. With no package open, the
                // path falls back to an empty string instead of throwing.
                basePath = GigaTouchGlobal.CurrentPackage != null ? GigaTouchGlobal.CurrentPackage.FullUnpackedPath : "";
               
            }
            catch (Exception ex)
            {
                // Any exception from Init or the path lookup goes to WriteException, and its
                // result becomes the return code, so the caller gets a code rather than an
                // exception.
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Function: SetScreen
        /// </summary>
        public override GigaTouchGlobal.RetCodes SetScreen(int pNewScreenId, ScreenVariables pScreenVariables, bool pCauseScreenSelection)
        {
            // Every screen id, including unknown ones, is accepted as Ok.
            return GigaTouchGlobal.RetCodes.Ok;
        }

        #region Designer code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never creates components, so it can still be null here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SuperUserEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Lavender;
            this.Name = "SuperUserEditor";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
