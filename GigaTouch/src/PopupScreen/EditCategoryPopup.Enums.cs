namespace GigaTouch.PopupScreen
{
    public partial class EditCategoryPopup
    {
        /// <summary>
        /// Which message of the category the message editor is showing. None, the default, is
        /// set whenever the editor closes; cmdConfirm_Click writes the edited text back only for
        /// Name.
        /// </summary>
        private enum CategoryMessageInfo
        {
            None = 0,
            Name = 1
        }
    }
}
