/*
 * A user control that lets the user pick a playlist source: four buttons each select a playlist
 * type, and a fifth selects the file system. The caller runs Init to set the instructions and
 * enable the four type buttons, subscribes to SourceChosen, and reads ResultPlaylistType and
 * ResultUseFS in its handler. Each click stores both results before raising the event. Init never
 * changes the enabled state of the file-system button.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;

namespace GigaTouch.PopupScreen
{
    public partial class PlaylistSourceChoicePopup : UserControl
    {

        internal event EventHandler<EventArgs> SourceChosen;
        /// <summary>
        /// The delegate is copied to a local so that a subscriber removed between the null check
        /// and the call cannot cause a null invocation. An exception thrown by a handler is logged
        /// and not passed back to the button click.
        /// </summary>
        internal virtual void OnSourceChosen(EventArgs e)
        {
            try
            {
                EventHandler<EventArgs> handler = this.SourceChosen;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception x)
            {
                GigaTouchGlobal.WriteException(x);
            }
        }

        #region field
        /// <summary>
        /// Holds the type from the last click; before any click it keeps the enum's zero value.
        /// Clear and Close do not reset it.
        /// </summary>
        private Editors.editorPlaylists.PlaylistType resultPlaylistType;
        /// <summary>
        /// True only after the file-system button is clicked, which also sets the type to
        /// PlaylistType.None.
        /// </summary>
        private bool resultUseFS;

        #endregion

        #region Property
        public Editors.editorPlaylists.PlaylistType ResultPlaylistType
        {
            get { return this.resultPlaylistType; }
        }
        public bool ResultUseFS
        {
            get { return this.resultUseFS; }
        }
        #endregion

        public PlaylistSourceChoicePopup()
        {
            InitializeComponent();

        }

        #region Initialization methods
        /// <summary>
        /// Each flag enables exactly one button: pStandby for standby, pDisabled for disabled,
        /// pRotation for rotation and pDirect for direct. The result fields are not reset here, so
        /// a caller that reuses the control still sees the previous choice until the next click.
        /// </summary>
        internal GigaTouchGlobal.RetCodes Init(string pInstructions, bool pStandby, bool pDisabled, bool pRotation, bool pDirect)
        {
            GigaTouchGlobal.RetCodes res = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                Clear();
                // Localized captions replace the designer texts on every Init, so a language
                // change is picked up when the popup is reopened.
                InitTextes();
                InitColors();

                this.cmdStandby.Enabled = pStandby;
                this.cmdDisabled.Enabled = pDisabled;
                this.cmdDispensingRotation.Enabled = pRotation;
                this.cmdDispensingDirect.Enabled = pDirect;

                this.lblInstructions.Text = pInstructions;
            }
            catch (Exception x)
            {
                res = GigaTouchGlobal.WriteException(x);
            }
            return res;
        }


        internal void Clear()
        {
            this.lblInstructions.Text = "";
        }

        internal void InitTextes()
        {
            this.cmdDispensingDirect.Text = GigaTouch.Localization.LocalizationManager.GetString("cmdName_SelectPlaylist_DispensingDirect");
            this.cmdDispensingRotation.Text = GigaTouch.Localization.LocalizationManager.GetString("cmdName_SelectPlaylist_DispensingRotation");
            this.cmdStandby.Text = GigaTouch.Localization.LocalizationManager.GetString("cmdName_SelectPlaylist_Standby");
            this.cmdDisabled.Text = GigaTouch.Localization.LocalizationManager.GetString("cmdName_SelectPlaylist_Disabled");
            this.cmdFS.Text = GigaTouch.Localization.LocalizationManager.GetString("FileSystem");

        }

        internal void InitColors()
        {
            // Each button field is passed by reference, so StandardizeButton is able to modify or
            // replace the instance this control holds.
            GigaTouchGlobal.StandardizeButton(ref this.cmdDispensingDirect, GigaTouchGlobal.StandardButtonType.ImageAndText);
            GigaTouchGlobal.StandardizeButton(ref this.cmdDispensingRotation, GigaTouchGlobal.StandardButtonType.ImageAndText);
            GigaTouchGlobal.StandardizeButton(ref this.cmdStandby, GigaTouchGlobal.StandardButtonType.ImageAndText);
            GigaTouchGlobal.StandardizeButton(ref this.cmdDisabled, GigaTouchGlobal.StandardButtonType.ImageAndText);
            GigaTouchGlobal.StandardizeButton(ref this.cmdFS, GigaTouchGlobal.StandardButtonType.ImageAndText);
        }

        #endregion

        #region Form Closing
        /// <summary>
        /// Only the label is reset; the chosen results and the enabled states of the buttons stay
        /// as they were.
        /// </summary>
        internal void Close()
        {
            Clear();
        }
        #endregion

        #region Event Handling
        private void cmdDispensingDirect_Click(object sender, EventArgs e)
        {
            this.resultUseFS = false;
            this.resultPlaylistType = Editors.editorPlaylists.PlaylistType.Direct;
            // Both result fields are set before the event is raised, so a handler that reads the
            // properties sees this click's choice.
            this.OnSourceChosen(new EventArgs());
        }

        private void cmdDispensingRotation_Click(object sender, EventArgs e)
        {
            this.resultUseFS = false;
            this.resultPlaylistType = Editors.editorPlaylists.PlaylistType.Rotation;
            this.OnSourceChosen(new EventArgs());
        }

        private void cmdStandby_Click(object sender, EventArgs e)
        {
            this.resultUseFS = false;
            this.resultPlaylistType = Editors.editorPlaylists.PlaylistType.Standby;
            this.OnSourceChosen(new EventArgs());
        }

        private void cmdDisabled_Click(object sender, EventArgs e)
        {
            this.resultUseFS = false;
            this.resultPlaylistType = Editors.editorPlaylists.PlaylistType.Disabled;
            this.OnSourceChosen(new EventArgs());
        }

        private void cmdFS_Click(object sender, EventArgs e)
        {
            this.resultUseFS = true;
            // None means no playlist type was picked; ResultUseFS is the flag that marks this
            // choice.
            this.resultPlaylistType = Editors.editorPlaylists.PlaylistType.None;
            this.OnSourceChosen(new EventArgs());
        }
        #endregion

    }
}
