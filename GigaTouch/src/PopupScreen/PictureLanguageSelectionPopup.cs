namespace GigaTouch.PopupScreen
{
    /// <summary>
    /// The language choice for a picture: the playlist step's popup, started on the picture's
    /// own language.
    /// </summary>
    public class PictureLanguageSelectionPopup : PlaylistStepLanguageSelectionPopup
    {
    }
}
