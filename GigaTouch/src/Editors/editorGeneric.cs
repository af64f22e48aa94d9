using System;
using System.Windows.Forms;

namespace GigaTouch.Editors
{
    /// <summary>
    /// Base of the sub-editors hosted by frmGenericEdit and the frm*Edit forms. The form keeps
    /// its editors in its editor panel, tells the hosted one about a new size, and the MMI form
    /// tells it which screen the preview shows. Each editor overrides what it needs.
    /// </summary>
    public class editorGeneric : UserControl
    {
        public editorGeneric()
        {
        }

        /// <summary>
        /// Called by frmGenericEdit.AdaptToNewSize when this editor is the only one hosted. An
        /// editor laid out by docking has nothing to do, which is the default.
        /// </summary>
        public virtual void AdaptToNewSize()
        {
        }

        /// <summary>
        /// Called by the MMI form when another screen is selected in its preview list. An editor
        /// that shows nothing per screen accepts every screen id as Ok, which is the default.
        /// </summary>
        public virtual GigaTouchGlobal.RetCodes SetScreen(int pNewScreenId, ScreenVariables pScreenVariables, bool pCauseScreenSelection)
        {
            return GigaTouchGlobal.RetCodes.Ok;
        }
    }
}
