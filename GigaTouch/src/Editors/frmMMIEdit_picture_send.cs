/*
 * Sends selection pictures, and the brand of the affected selection, from the form. Each picture
 * send first finds a triad id, either from the selections editor (selEditor.GetAffectedTriadId) or
 * from a state machine object through CurrentPackage.MMI.GetTriadId. It then asks the review
 * package for the group index and file index of that triad's picture for one selection state in
 * the SelectionPictures group, and passes both indexes to baseSendSelectionPicture. Most senders
 * take the state from their own name, but SendSelectionPicture_EditorToolbar reads it from the
 * affected picture id. Every method catches exceptions, logs them with WriteException and returns
 * a RetCodes value instead of letting them propagate.
 */
using Infragistics.Win;
using GigaTouch.Localization;
using System.Windows.Forms;
using GigaTouch.GTGlobal;
using GigaTouch.ReviewPanel;

namespace GigaTouch.Editors
{
    public partial class frmMMIEdit : frmGenericEdit
    {
        /// <summary>
        /// Object-toolbar entry that sends the Disabled selection picture of lastSelectedObject.
        /// When nothing is selected, the null check inside SendDisabledSelectionPicture_Object
        /// skips the send.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendDisabledSelectionPicture_ObjectToolbar()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                SendDisabledSelectionPicture_Object(lastSelectedObject);
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Sends the picture of the editor's affected triad whose state matches the affected
        /// picture. The state is read from the picture id first, and that state then picks which
        /// file of the triad is looked up and sent.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendSelectionPicture_EditorToolbar()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            string language, pictureId;
            GigaTouchGlobal.MediaLocation fileLocation;
            GigaTouchGlobal.SelectionState selection = GigaTouchGlobal.SelectionState.Enabled;
            // -1 is the "not found" marker for every index. triadId stays -1 when the editor has
            // no affected triad, and that skips the index lookup below.
            int triadId = -1, grpIndex = -1, fileIndex = -1;
            int width = -1, height = -1;
            bool filler = false;

            try
            {
                //get selection picture attributes
                triadId = selEditor.GetAffectedTriadId();
                // Only the picture id and the Ok result are used here. The language, location,
                // filler flag and size are read but not used.
                ret = selEditor.GetAffectedPicture(out language, out pictureId, out fileLocation, out filler, out width, out height);

                //build selection state
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The checks run in this order, so an id that contains both "Enabled" and
                    // "Dispensing" maps to Enabled. An id that contains neither, such as
                    // "Sel_Off", maps to Disabled. If GetAffectedPicture did not return Ok,
                    // selection keeps its Enabled default.
                    if (pictureId.Contains("Enabled"))
                        selection = GigaTouchGlobal.SelectionState.Enabled;
                    else if (pictureId.Contains("Dispensing"))
                        selection = GigaTouchGlobal.SelectionState.Dispensing;
                    else
                        selection = GigaTouchGlobal.SelectionState.Disabled;
                }

                //get file index
                if (triadId != -1)
                {
                    // The lookup result overwrites ret, so once a triad id is known, this call
                    // alone decides whether the file is sent.
                    ret = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFileIndex(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures, triadId, selection, out grpIndex, out fileIndex);
                }

                //send file
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // grpIndex and fileIndex hold the values GetFileIndex returned when a triad
                    // was found, and keep their -1 defaults otherwise.
                    this.baseSendSelectionPicture(grpIndex, fileIndex);
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Same lookup-and-send as SendSelectionPicture_EditorToolbar, but fixed to the Enabled
        /// state, so no picture attributes are read.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendEnabledSelectionPicture_EditorToolbar()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            int triadId = -1, grpIndex = -1, fileIndex = -1;

            try
            {
                //get file index
                triadId = selEditor.GetAffectedTriadId();
                // With no affected triad the lookup is skipped and ret stays Ok.
                if (triadId != -1)
                {
                    ret = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFileIndex(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures, triadId, GigaTouchGlobal.SelectionState.Enabled, out grpIndex, out fileIndex);
                }

                //send file
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.baseSendSelectionPicture(grpIndex, fileIndex);
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Dispensing-state version of the editor-toolbar send. It works like the Enabled version
        /// above.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendDispensingSelectionPicture_EditorToolbar()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            int triadId = -1, grpIndex = -1, fileIndex = -1;

            try
            {
                //get file index
                triadId = selEditor.GetAffectedTriadId();
                if (triadId != -1)
                {
                    ret = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFileIndex(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures, triadId, GigaTouchGlobal.SelectionState.Dispensing, out grpIndex, out fileIndex);
                }

                //send file
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.baseSendSelectionPicture(grpIndex, fileIndex);
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Disabled-state version of the editor-toolbar send. It works like the Enabled version
        /// above.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendDisabledSelectionPicture_EditorToolbar()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            int triadId = -1, grpIndex = -1, fileIndex = -1;

            try
            {
                //get file index
                triadId = selEditor.GetAffectedTriadId();
                if (triadId != -1)
                {
                    ret = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFileIndex(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures, triadId, GigaTouchGlobal.SelectionState.Disabled, out grpIndex, out fileIndex);
                }

                //send file
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    this.baseSendSelectionPicture(grpIndex, fileIndex);
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Sends the Enabled picture of the triad that pObject belongs to. A null pObject returns
        /// Ok without sending anything.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendEnabledSelectionPicture_Object(StateMachineObjectDefinition pObject)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            int triadId = -1, grpIndex = -1, fileIndex = -1;

            try
            {
                //get file index
                if (pObject != null)
                {
                    // The triad id comes from the MMI model rather than the editor. It goes to
                    // GetFileIndex without a -1 check.
                    triadId = GigaTouchGlobal.CurrentPackage.MMI.GetTriadId(pObject);
                    ret = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFileIndex(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures, triadId, GigaTouchGlobal.SelectionState.Enabled, out grpIndex, out fileIndex);

                    //send file
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // Unlike the editor-toolbar senders, this keeps the send's own return
                        // code, so a failed send reaches the caller.
                        ret = this.baseSendSelectionPicture(grpIndex, fileIndex);
                    }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Dispensing-state version of the object send. Null handling and result handling match
        /// SendEnabledSelectionPicture_Object.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendDispensingSelectionPicture_Object(StateMachineObjectDefinition pObject)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            int triadId = -1, grpIndex = -1, fileIndex = -1;

            try
            {
                //get file index
                if (pObject != null)
                {
                    triadId = GigaTouchGlobal.CurrentPackage.MMI.GetTriadId(pObject);
                    ret = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFileIndex(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures, triadId, GigaTouchGlobal.SelectionState.Dispensing, out grpIndex, out fileIndex);

                    //send file
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        ret = this.baseSendSelectionPicture(grpIndex, fileIndex);
                    }

                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Disabled-state version of the object send. SendDisabledSelectionPicture_ObjectToolbar
        /// calls it with lastSelectedObject.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendDisabledSelectionPicture_Object(StateMachineObjectDefinition pObject)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            int triadId = -1, grpIndex = -1, fileIndex = -1;

            try
            {
                //get file index
                if (pObject != null)
                {
                    triadId = GigaTouchGlobal.CurrentPackage.MMI.GetTriadId(pObject);
                    ret = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetFileIndex(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures, triadId, GigaTouchGlobal.SelectionState.Disabled, out grpIndex, out fileIndex);

                    //send file
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                    {
                        ret = this.baseSendSelectionPicture(grpIndex, fileIndex);
                    }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Sends the brand, as the other brand senders do, once the selections editor has an
        /// affected picture.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendSelectionBrand_EditorToolbar()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            string language, pictureId;
            GigaTouchGlobal.MediaLocation fileLocation;
            int width = -1, height = -1;
            bool filler = false;

            // GetAffectedPicture acts only as a gate here: none of its outputs are passed on, and
            // only an Ok result lets the brand be sent.
            try
            {
                //get selection picture attributes
                ret = selEditor.GetAffectedPicture(out language, out pictureId, out fileLocation, out filler, out width, out height);

                //send brand
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The code from baseSendBrand becomes the return value, so an error from it
                    // reaches the caller.
                    ret = this.baseSendBrand();
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

    }
}
