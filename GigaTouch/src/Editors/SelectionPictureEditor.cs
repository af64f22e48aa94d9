/*
 * A Windows Forms user control that previews one selection picture, optionally with a mask,
 * through a WPF element placed in an ElementHost, and shows its state and pixel size. A caller
 * first runs one of the Init overloads, which stores the picture path, mask path, state and
 * read-only flag, derives the display mode from the mask, sets tooltips and labels, then builds or
 * refreshes the hosted element. That element is created lazily while drawing and destroyed by
 * Clear, so a later Init after Clear builds a fresh one. The change and send buttons pack the
 * element's used id, state, mode, file name, width and height into a SelectionPictureEventArgs and
 * raise the matching request event.
 */
using System;
using Infragistics.Win.UltraWinToolTip;
using GigaTouch.Localization;
using GigaTouch.GigaTouchEventArgs;

namespace GigaTouch.Editors
{
    public partial class SelectionPictureEditor : System.Windows.Forms.UserControl
    {
        //***********************************************************************************************************************************
        // Private
        //***********************************************************************************************************************************

        private string actualPicture = "";
        private string actualMask = "";
		/// <summary>
		/// Null until DrawSelectionPicture finds an existing picture file, and set back to null by
		/// Clear; every use of the preview goes through this reference.
		/// </summary>
		private GigaTouch.Editors.ScreenPreviewer.SelectionButtonElement selectionButtonElement;
		/// <summary>
		/// Set only by Init: Full when the mask path is the empty string, Masked otherwise.
		/// </summary>
		private GigaTouchGlobal.SelectionMode actualMode;
		private GigaTouchGlobal.SelectionState actualState;

        //***********************************************************************************************************************************
        // Proprieta'
        //***********************************************************************************************************************************

        public GigaTouchGlobal.SelectionState ActualState
        {
            // While an element exists, its state wins and is copied back into the field, so the
            // field can lag behind changes made inside the preview.
            get
            {
                if (selectionButtonElement != null)
                {
                    actualState = selectionButtonElement.SelectionState;
                }

                return actualState;
            }
            set
            {
                // The field is kept even when no element exists, so the value is applied when
                // DrawSelectionPicture later creates one.
                actualState = value;

                if (selectionButtonElement != null)
                {
                    selectionButtonElement.SelectionState = value;
                }
            }
        }

        //***********************************************************************************************************************************
        // Metodi pubblici
        //***********************************************************************************************************************************

        public SelectionPictureEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each step runs only if the previous one returned Ok, but the final redraw runs whatever
        /// the returned code is.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init (string pShownPicture, string pShownMask, bool pReadOnly)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // tengo a mente quale e' la figura e quale e' la maschera
                this.actualPicture = pShownPicture;
                this.actualMask = pShownMask;

                // readonly
                this.cmdChange.Enabled = (! pReadOnly);

                // se la maschera specificata e' stringa vuota, vuol dire che non siamo in caso di
                // visualizzazione di maschera e figura assieme, ma di sola visualizzazione di figura
                if (pShownMask == "")
                {
					// Only the exact empty string selects Full; a null mask is not equal to "" and
					// so gives Masked.
					actualMode = GigaTouchGlobal.SelectionMode.Full;
                }
				else
				{
					actualMode = GigaTouchGlobal.SelectionMode.Masked;
				}

				// tooltip
				if (ret == GigaTouchGlobal.RetCodes.Ok)
				{
					// Tooltips and texts must come after the mode is set, because InitTextes
					// chooses the size caption from actualMode.
					ret = this.InitToolTips();
				}

            	// label della stato
				if (ret == GigaTouchGlobal.RetCodes.Ok)
				{
                    ret = InitTextes();
				}

                // ridisegno la figura
                this.DrawSelectionPicture();
            }
            catch (System.Exception ex)
            {
                // Any exception is logged and its return code replaces Ok, so the caller sees a
                // failure instead of an exception.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// The field is written directly, not through ActualState, so an element that already
        /// exists keeps its own state; DrawSelectionPicture hands the state over only when it
        /// creates a new element.
        /// </summary>
        public GigaTouchGlobal.RetCodes Init(GigaTouchGlobal.SelectionState pShownState, string pShownPicture, string pShownMask, bool pReadOnly)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // tengo a mente lo stato della figura da disegnare
                this.actualState = pShownState;

                // eseguo l'init di quanto rimane
                ret = this.Init(pShownPicture, pShownMask, pReadOnly);
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

		/// <summary>
		/// Leaves actualMode and actualState as they are; only texts, tooltips, paths and the
		/// hosted element are reset.
		/// </summary>
		public GigaTouchGlobal.RetCodes Clear ()
		{
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			try
			{
                // stato e dimensioni
                this.lblState.Text = "";
                this.lblPicSizeValue.Text = "";
				
                // tooltip
                this.ultraToolTipManager1.SetUltraToolTip(this.cmdChange, null);
                this.ultraToolTipManager1.SetUltraToolTip(this.cmdSend, null);

                // percorsi
                this.actualMask = "";
				this.actualPicture = "";

                // distruggo il controllo
				if (this.selectionButtonElement != null)
				{
                    // Dropping the reference makes the next DrawSelectionPicture build a new
                    // element with fresh event wiring, state and mode.
                    this.selectionButtonElement.Close();
                    this.selectionButtonElement = null;
				}
			}
			catch (System.Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}

        /// <summary>
        /// Reads actualMode and actualState, so it gives the right captions only after Init has set
        /// both.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitTextes()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // in modalita' mascherata, e se lo stato e' attivo o disattivo, mostro la dizinoe 'dimensioni maschere'
                if ((actualMode == GigaTouchGlobal.SelectionMode.Masked) && (actualState != GigaTouchGlobal.SelectionState.Dispensing))
                {
                    // For example, Masked with state Enabled or Disabled gives the MaskSizes
                    // caption, while Masked with Dispensing, or any Full case, gives Sizes.
                    this.lblPicSizeTitle.Text = LocalizationManager.GetString("MaskSizes");
                }
                else
                {
                    this.lblPicSizeTitle.Text = LocalizationManager.GetString("Sizes");
                }

                // A state other than these three leaves lblState with whatever text it had before.
                switch (actualState)
                {
                    case GigaTouchGlobal.SelectionState.Enabled:
                        this.lblState.Text = LocalizationManager.GetString("ColumnTitle_EnabledPic");
                        break;

                    case GigaTouchGlobal.SelectionState.Disabled:
                        this.lblState.Text = LocalizationManager.GetString("ColumnTitle_DisabledPic");
                        break;

                    case GigaTouchGlobal.SelectionState.Dispensing:
                        this.lblState.Text = LocalizationManager.GetString("ColumnTitle_DispensingPic");
                        break;
                }
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Each tooltip takes its description and title from localized strings, so language changes
        /// show up only when this method runs again.
        /// </summary>
        public GigaTouchGlobal.RetCodes InitToolTips()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // cambio figura
                this.ultraToolTipManager1.SetUltraToolTip(this.cmdChange,
                    new UltraToolTipInfo(LocalizationManager.GetString("Description_cmdName_ChangeSelectionPicture"),
                        Infragistics.Win.ToolTipImage.Info, LocalizationManager.GetString("cmdName_ChangeSelectionPicture"),
                        Infragistics.Win.DefaultableBoolean.True));

                // invio figura a dispenser
                this.ultraToolTipManager1.SetUltraToolTip(this.cmdSend,
                    new UltraToolTipInfo(LocalizationManager.GetString("Description_cmdName_SendSelectionPicture"),
                        Infragistics.Win.ToolTipImage.Info, LocalizationManager.GetString("cmdName_SendSelectionPicture"),
                        Infragistics.Win.DefaultableBoolean.True));
                
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        //***********************************************************************************************************************************
        // Metodi privati
        //***********************************************************************************************************************************

        private void DrawSelectionPicture()
        {
            try
            {
                // A null picture path makes the whole method do nothing, leaving the control and
                // labels as they were.
                if (this.actualPicture != null)
                {
                    // An existing file enables the control; a missing one either blanks the
                    // current preview or, with no preview yet, disables the control.
                    if (System.IO.File.Exists(this.actualPicture))
                    {
                        this.Enabled = true;

                        if (this.selectionButtonElement == null)
                        {
                            // The host's child is cleared before the new element is assigned, so
                            // no older element remains attached.
                            this.elementHost1.Child = null;

                            this.selectionButtonElement = new ScreenPreviewer.SelectionButtonElement();
                            this.selectionButtonElement.PreviewObjectDoubleClicked += new System.EventHandler<PreviewObjectClickedEventArgs>(this.selectionButtonElement_PreviewObjectDoubleClicked);
                            this.selectionButtonElement.PreviewObjectRightClick += new System.EventHandler<PreviewObjectClickedEventArgs>(this.selectionButtonElement_PreviewObjectRightClick);
                            this.selectionButtonElement.PreviewObjectValueChanged += new System.EventHandler<PreviewObjectValueChangedEventArgs>(this.selectionButtonElement_PreviewObjectValueChanged);
                            // State and mode reach the element only here at creation; later Init
                            // calls on an existing element do not push them again.
                            this.selectionButtonElement.SelectionState = this.actualState;
                            this.selectionButtonElement.SelectionPictureMode = this.actualMode;

                            this.elementHost1.Child = this.selectionButtonElement;
                         }

                        if (this.selectionButtonElement != null)
                        {
                            // The preview takes the host's current pixel size, which follows the
                            // Fill docking between the top label and bottom command panel.
                            this.selectionButtonElement.SizeX = this.elementHost1.Width;
                            this.selectionButtonElement.SizeY = this.elementHost1.Height;

                            // The id is the first four characters of the file name without
                            // extension, read as an integer; for example a name starting with 0012
                            // gives 12. A shorter or non-numeric name throws, the catch below logs
                            // it, and the file names and size label are not updated.
                            this.selectionButtonElement.TriadId = System.Convert.ToInt32(SystemUtil.GetFileName_noExt(this.actualPicture).Substring(0, 4));
                            this.selectionButtonElement.SelectionPictureFullName = this.actualPicture;
                            this.selectionButtonElement.MaskFullName = this.actualMask;

                            // in modalita' mascherata, e se lo stato e' attivo o disattivo, mostro la dizinoe 'dimensioni maschere'
                            if ((actualMode == GigaTouchGlobal.SelectionMode.Masked) && (actualState != GigaTouchGlobal.SelectionState.Dispensing))
                            {
                                this.lblPicSizeTitle.Text = LocalizationManager.GetString("MaskSizes");
                            }
                            else
                            {
                                this.lblPicSizeTitle.Text = LocalizationManager.GetString("Sizes");
                            }

                            // Sizes are read after the file names are assigned, and shown as, for
                            // example, 320 x 240 pixel.
                            this.lblPicSizeValue.Text = this.selectionButtonElement.UsedWidth.ToString() + " x " + this.selectionButtonElement.UsedHeight.ToString() + " pixel";
                        }
                    }
                    else
                    {
                        // With an element already hosted, blanking its paths and the size labels
                        // keeps the control enabled so the user can still choose a new picture.
                        if (this.selectionButtonElement != null)
                        {
                            this.selectionButtonElement.SelectionPictureFullName = "";
                            this.selectionButtonElement.MaskFullName = "";

                            this.lblPicSizeTitle.Text = "";
                            this.lblPicSizeValue.Text = "";
                        }
                        else
                        {
                            // With no file and no preview there is nothing to show, so the whole
                            // control, both buttons included, is disabled.
                            this.Enabled = false;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // The return code is ignored, so a drawing failure is only logged and Init still
                // returns the code from its earlier steps.
                GigaTouchGlobal.WriteException(ex);
            }
        }

        //***********************************************************************************************************************************
        // Gestione eventi
        //***********************************************************************************************************************************

        private void selectionButtonElement_PreviewObjectValueChanged(object sender, PreviewObjectValueChangedEventArgs e)
        {
        }

        private void selectionButtonElement_PreviewObjectRightClick(object sender, PreviewObjectClickedEventArgs e)
        {
        }

        private void selectionButtonElement_PreviewObjectDoubleClicked(object sender, PreviewObjectClickedEventArgs e)
        {
        }

        private void cmdChange_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The event data comes entirely from the hosted element's current values, not from
                // the paths stored by Init.
                this.RequestChangeSelectionPicture(this, new SelectionPictureEventArgs(this.selectionButtonElement.UsedId, 
                    this.selectionButtonElement.SelectionState, this.selectionButtonElement.SelectionPictureMode,
                    this.selectionButtonElement.UsedFullName, this.selectionButtonElement.UsedWidth, this.selectionButtonElement.UsedHeight));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void cmdSend_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.RequestSendSelectionPicture(this, new SelectionPictureEventArgs(this.selectionButtonElement.UsedId, 
                    this.selectionButtonElement.SelectionState, this.selectionButtonElement.SelectionPictureMode,
                    this.selectionButtonElement.UsedFullName, this.selectionButtonElement.UsedWidth, this.selectionButtonElement.UsedHeight));
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        //***********************************************************************************************************************************
		// Eventi
		//***********************************************************************************************************************************
        public event System.EventHandler<SelectionPictureEventArgs> RequestChangeSelectionPicture;
        public virtual void OnRequestChangeSelectionPicture(SelectionPictureEventArgs e)
        {
            try
            {
                // Checking for subscribers first avoids invoking an event that has no handlers
                // attached.
                if (RequestChangeSelectionPicture != null)
                {
                    this.RequestChangeSelectionPicture(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Raised with the same data as the change request, so a subscriber tells the two actions
        /// apart only by which event fired.
        /// </summary>
        public event System.EventHandler<SelectionPictureEventArgs> RequestSendSelectionPicture;
        public virtual void OnRequestSendSelectionPicture(SelectionPictureEventArgs e)
        {
            try
            {
                if (RequestSendSelectionPicture != null)
                {
                    this.RequestSendSelectionPicture(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
    }
}
