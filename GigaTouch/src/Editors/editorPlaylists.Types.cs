/*
 * Declares the enums and private callback delegate types that the playlists editor uses for a
 * playlist's type, a step's editing status, the preview state of a step's content and the
 * connection mode. Only one member has an explicit value, so every other value is its position
 * counted from zero, and inserting a member shifts all later ones.
 */
namespace GigaTouch.Editors {
    public partial class editorPlaylists : editorGeneric {
        public enum PlaylistType {
            None,
            Standby,
            Disabled,
            Rotation,
            Direct,
            Dispensing
        }
        public enum PlaylistStepStatus {
            Empty,
            Configured,
            Selected,
            Previewing
        }
        public enum PlaylistContentPreviewStatus {
            Empty,
            Available,
            Playing_Single,
            Playing_Playlist,
            Pause_Single,
            Pause_Playlist,
            // Whether the step's content file is present; the checks read a missing file as FileNotFound.
            Ok,
            Missing,
            /// <summary>
            /// This is an alias, not a new member. FileNotFound and Missing share one value, so
            /// either name compares equal, and a switch cannot list both as separate cases.
            /// </summary>
            FileNotFound = Missing
        }
        public enum ContentConnectionMode {
            Direct,
            Rotation
        }

        private delegate void PlaylistPreview_PlaylistStepPreviewedCallBack(object sender, GigaTouchEventArgs.PlaylistStepPreviewedEventArgs e);

        private delegate void PlaylistPreview_PlaylistPreviewEndedCallBack(object sender, System.EventArgs e);

        private delegate void PlaylistPreview_RequestPlayStepCallBack(object sender, GigaTouchEventArgs.PlaylistStepContentActionEventArgs e);

        private delegate void PlaylistPreview_RequestStopStepCallBack(object sender, GigaTouchEventArgs.PlaylistStepContentActionEventArgs e);

        private delegate void PlaylistPreview_RequestPauseStepCallBack(object sender, GigaTouchEventArgs.PlaylistStepContentActionEventArgs e);
    }
}
