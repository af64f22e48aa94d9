/*
 * A Windows Forms editor panel, derived from editorGeneric, that takes a package, makes it the
 * global current package and keeps the package's unpacked folder path. Callers build it through
 * the constructor, which sets up the lavender layout, and then call the public Init with the
 * package. Screen changes are accepted and report success without doing anything. Errors during
 * initialisation are logged through GigaTouchGlobal.WriteException, and the return code it gives
 * is handed back to the caller.
 */
using System;
using System.Windows.Forms;

using GigaTouch.Package;
using GigaTouch;

namespace GigaTouch.Editors
{
    //----------------------------
    public class ReviewEditor : editorGeneric
    {
        /// <summary>
        /// Container for designer components; Dispose releases it only when it was created.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Unpacked folder of the current package, or empty when Init received a null package.
        /// </summary>
        private string     basePath     = "";

        //----------------------
        public ReviewEditor()
        {
            // Layout must be built here, before any Init call touches the control.
            InitializeComponent();
        }
        //----------------------

        //----------------------
        private void Init()
        {
            //---------------
            InitTextes();
            //---------------
        }
        //----------------------
        
        //----------------------
        private GigaTouchGlobal.RetCodes InitTextes()
        {
            return GigaTouchGlobal.RetCodes.Ok;
        }
        //----------------------
        
        //----------------------
        public GigaTouchGlobal.RetCodes Init(ref GigaTouch.Package.Package pCurrentMMI)
        {
            // Starts as Ok and changes only if the try block throws.
            GigaTouchGlobal.RetCodes liRetVal = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                //--------------
                Init();
                //--------------
                GigaTouchGlobal.CurrentPackage  = pCurrentMMI;
                //--------------
                this.basePath = (GigaTouchGlobal.CurrentPackage != null ? GigaTouchGlobal.CurrentPackage.FullUnpackedPath : "");
                //--------------
            }
            catch (Exception ex)
            {
                // The exception is logged and becomes the return code, so callers check the result
                // rather than catching.
                liRetVal = GigaTouchGlobal.WriteException(ex);
            }

            return liRetVal;
        }
        //----------------------
        
        //----------------------
        public override GigaTouchGlobal.RetCodes SetScreen(int pNewScreenId, ScreenVariables pScreenVariables, bool pCauseScreenSelection)
        {
            // Screen switches need no work in this editor, so success is reported at once.
            return GigaTouchGlobal.RetCodes.Ok;
        }
        //----------------------

        //----------------------
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //----------------------
        
        //----------------------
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
        //----------------------
    }
    //----------------------------
}
