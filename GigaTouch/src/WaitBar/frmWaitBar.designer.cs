using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Resources;

namespace GigaTouch.WaitBar
{
    public class frmWaitBar : System.Windows.Forms.Form
    {
        /*******************************************************************
        FORM VARIABLES
        *******************************************************************/
        public static bool closed = false;
        private static string message = "";
        private static Int16 stateNum = 0;

        private delegate void CloseFormCallback();
                private delegate void RefreshFormCallback();
        private delegate void SetAbortableOperationCallback(bool abortableOperation);
        private delegate void SetMessageCallback(string message);
        private delegate void SetTitleCallback(string title);

        /*******************************************************************
        FORM METHODS
        *******************************************************************/
        /// <summary>
        /// Constructor
        /// </summary>
        public frmWaitBar()
        {
            try
            {
                InitializeComponent();
                closed = false;
                waitBar1.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(waitBar1_MouseDoubleClick);
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// funzione di inizializzazione
        /// </summary>
        public void Init(string pTitle, string pMessage, bool abortableOperation)
        {
            try
            {
                SetTitle(pTitle);
                //accetto richiesta di un'abort? <-> cmdAbort visibile?
                cmdCancelOperation.Visible = abortableOperation;
                //iniziale testo mostrato
                message = pMessage;
                waitBar1.Visibility = Visibility.Visible;
                GigaTouchGlobal.StandardizeButton(ref cmdCancelOperation, GigaTouchGlobal.StandardButtonType.ImageOnly);

                timer1.Enabled = true;
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Sets title (cross-thread)
        /// </summary>
        /// <param name="title"></param>
        public void SetTitle(string title)
        {
            if (this.InvokeRequired)
            {
                SetTitleCallback d = new SetTitleCallback(SetTitle);
                this.Invoke(d, new object[] { title });
            }
            else
            {
                try
                {
                    this.Text = title;
                    this.Refresh();
                }
                catch (System.Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Sets abortable state (cross-thread)
        /// </summary>
        /// <param name="abortableOperation"></param>
        public void SetAbortableOperation(bool abortableOperation)
        {
            if (this.InvokeRequired)
            {
                SetAbortableOperationCallback d = new SetAbortableOperationCallback(SetAbortableOperation);
                this.Invoke(d, new object[] { abortableOperation });
            }
            else
            {
                try
                {
                    //accetto richiesta di un'abort? <-> cmdAbort visibile?
                    cmdCancelOperation.Visible = abortableOperation;
                    this.Refresh();
                }
                catch (System.Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Sets message (cross-thread)
        /// </summary>
        /// <param name="message"></param>
        public void SetMessage(string message)
        {
            if (this.InvokeRequired)
            {
                SetMessageCallback d = new SetMessageCallback(SetMessage);
                this.Invoke(d, new object[] { message });
            }
            else
            {
                try
                {
                    waitBar1.Visibility = Visibility.Visible;
                    waitBar1.Text = message;
                }
                catch (System.Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Refresh Form (cross-thread)
        /// </summary>
        public void RefreshForm()
        {
            if (this.InvokeRequired)
            {
                try
                {
                    RefreshFormCallback d = new RefreshFormCallback(RefreshForm);
                    this.Invoke(d, new object[] { });
                }
                catch (System.Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }
            else
            {
                try
                {
                    this.Refresh();
                }
                catch (System.Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Close Form (cross-thread)
        /// </summary>
        public void CloseForm()
        {
            if (this.InvokeRequired)
            {
                try
                {
                    CloseFormCallback d = new CloseFormCallback(CloseForm);
                    this.Invoke(d, new object[] { });
                }
                catch (System.Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }
            else
            {
                try
                {
                    timer1.Enabled = false;
                    waitBar1.Unload();
                    this.Close();
                }
                catch (System.Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Form load event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmWaitPanel_Load(object sender, EventArgs e)
        {
            try
            {
                //ao inizio: messaggio iniziale
                timer1.Enabled = true;
                SetMessage(message);
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Handle Form Closed
        /// </summary>
        private void frmWaitPanel_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            try
            {
                timer1.Enabled = false;
                waitBar1.Unload();
                closed = true;
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Handles RequestCancelOperation
        /// </summary>
        public event EventHandler<EventArgs> RequestCancelOperation;

        /// <summary>
        /// On RequestCancelOperation
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnRequestCancelOperation(EventArgs e)
        {
            try
            {
                if (RequestCancelOperation != null)
                {
                    RequestCancelOperation(this, e);
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Handles cmdCancelOperation_Click
        /// </summary>
        private void cmdCancelOperation_Click(object sender, EventArgs e)
        {
            try
            {
                //abort button pressed: "disable" it and set abort bit to true
                cmdCancelOperation.Enabled = false;
                waitBar1.CancelRequested = true;
                //raise event to catcher from class
                RequestCancelOperation(sender, e);
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Force closure on user action
        /// </summary>
        private void waitBar1_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                CloseForm();
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Override Dispose method
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWaitBar));
            this.cmdCancelOperation = new Infragistics.Win.Misc.UltraButton();
            this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            this.waitBar1 = new WaitBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // cmdCancelOperation
            // 
            appearance1.BackColor = System.Drawing.Color.Gainsboro;
            appearance1.BackColor2 = System.Drawing.Color.Silver;
            appearance1.BackColorDisabled = System.Drawing.Color.Firebrick;
            appearance1.BackColorDisabled2 = System.Drawing.Color.Lavender;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.BackwardDiagonal;
            appearance1.Image = GigaTouch.Properties.Resources.cmdAbort;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.cmdCancelOperation.Appearance = appearance1;
            this.cmdCancelOperation.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVista;
            this.cmdCancelOperation.Dock = System.Windows.Forms.DockStyle.Right;
            this.cmdCancelOperation.ImageSize = new System.Drawing.Size(32, 32);
            this.cmdCancelOperation.Location = new System.Drawing.Point(494, 0);
            this.cmdCancelOperation.Margin = new System.Windows.Forms.Padding(0);
            this.cmdCancelOperation.Name = "cmdCancelOperation";
            this.cmdCancelOperation.Size = new System.Drawing.Size(50, 50);
            this.cmdCancelOperation.TabIndex = 2;
            this.cmdCancelOperation.UseAppStyling = false;
            this.cmdCancelOperation.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
            this.cmdCancelOperation.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.cmdCancelOperation.Click += new System.EventHandler(this.cmdCancelOperation_Click);
            // 
            // elementHost1
            // 
            this.elementHost1.BackColor = System.Drawing.Color.Transparent;
            this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost1.Location = new System.Drawing.Point(0, 0);
            this.elementHost1.Margin = new System.Windows.Forms.Padding(0);
            this.elementHost1.Name = "elementHost1";
            this.elementHost1.Size = new System.Drawing.Size(494, 50);
            this.elementHost1.TabIndex = 1;
            this.elementHost1.Text = "elementHost1";
            this.elementHost1.Child = this.waitBar1;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 200;
            // 
            // frmWaitBar
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(544, 50);
            this.Controls.Add(this.elementHost1);
            this.Controls.Add(this.cmdCancelOperation);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmWaitBar";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmWaitBar";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmWaitPanel_FormClosed);
            this.Load += new System.EventHandler(this.frmWaitPanel_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private Infragistics.Win.Misc.UltraButton cmdCancelOperation;
        private System.Windows.Forms.Integration.ElementHost elementHost1;
        WaitBar waitBar1;
        private System.Windows.Forms.Timer timer1;
    }
}
