/*
 * Sends whole selection triads, and package-level selection data, from the form. The triad senders
 * find a triad id from the selected object, from the context-menu object or element, or from the
 * selections editor. They ask the review package for that triad's group index and item indexes in
 * the SelectionPictures group, and pass them to SendTriad. SendTriad collects the ReviewFile
 * entries and opens the review panel's export popup. The send-all-pictures and send-settings
 * handlers instead call ExportPackageToNetwork with a command-name resource key. Each event
 * handler maps its RetCodes result to feedback: any code other than Ok, OperationCancelled or
 * FailButMessageAlreadyShown shows the shared errorMessages in a popup, and then that field is
 * cleared.
 */
using System;
using System.Collections.Generic;
using GigaTouch.ReviewPanel;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using System.Windows.Forms;

namespace GigaTouch.Editors
{
    public partial class frmMMIEdit : frmGenericEdit
    {
        /// <summary>
        /// Click handler for the object toolbar. It runs the RetCodes overload on
        /// lastSelectedObject and turns a failure code into a popup.
        /// </summary>
        public void SendTriad_ObjectToolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                ret = SendTriad_ObjectToolbar();
            }
            catch (System.Exception ex)
            {
                // An exception is turned into the code WriteException returns. Because this switch
                // is outside the try, that code can still raise the popup.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                // Any other code shows errorMessages under the localized command name. The popup's
                // own result is discarded, and ret is marked FailButMessageAlreadyShown.
                default:
                    {
                        ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SelectionButtonSendTriad"), errorMessages, true);
                        ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        // Clearing the shared errorMessages field stops these messages from being
                        // shown again by the next failing send.
                        errorMessages = null;
                        break;
                    }
            }
        }

        /// <summary>
        /// Works like the object-toolbar handler, but acts on the triad that is affected in the
        /// selections editor.
        /// </summary>
        public void SendTriad_EditorToolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                ret = SendTriad_EditorToolbar();
            }
            catch (System.Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }

            switch (ret)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;
                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;
                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;
                default:
                    {
                        ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SelectionButtonSendTriad"), errorMessages, true);
                        ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                    }
            }
        }

        /// <summary>
        /// Context-menu handler. A right-clicked state machine object takes priority over a
        /// right-clicked element. If both are null, ret stays Ok and nothing is sent or shown.
        /// </summary>
        public void SendTriad_Context(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            int grpIndex = -1;
            List<int> itemIndexes = null;

            try
            {
                if (lastContextedObject != null)
                {
                    ret = SendTriad_Object(lastContextedObject);
                }
                else if (lastContextedElement != null)
                {
                    // For an element, its Id is used directly as the triad id, with no MMI lookup.
                    // SendTriad runs only if the index lookup returns Ok.
                    ret = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetTriadFileIndexes(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures, lastContextedElement.Id, out grpIndex, out itemIndexes);
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                        ret = SendTriad(grpIndex, itemIndexes);
                }

                // This switch sits inside the try, so an exception is only logged and never leads
                // to the popup.
                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        {
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SelectionButtonSendTriad"), errorMessages, true);
                            ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Sends the triad of lastSelectedObject. The null check is done in SendTriad_Object.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendTriad_ObjectToolbar()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                ret = SendTriad_Object(lastSelectedObject);
            }
            catch (System.Exception ex)
            {
                // The catch leaves ret as it was before the call, so an exception does not change
                // the returned code.
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Sends the triad that is affected in the selections editor.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendTriad_EditorToolbar()
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            int triadId = -1, grpIndex = -1;
            List<int> itemIndexes = null;

            try
            {
                //get triad file indexes
                triadId = selEditor.GetAffectedTriadId();
                // With no affected triad (-1), the lookup is skipped and ret stays Ok. SendTriad
                // then gets grpIndex -1 and a null list, so it returns Ok without opening a popup.
                if (triadId != -1)
                {
                    ret = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetTriadFileIndexes(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures, triadId, out grpIndex, out itemIndexes);
                }

                //send file
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                    ret = SendTriad(grpIndex, itemIndexes);
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Sends the triad that contains pObject. A null pObject returns Ok without doing anything.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendTriad_Object(StateMachineObjectDefinition pObject)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            int triadId = -1, grpIndex = -1;
            List<int> itemIndexes = null;

            try
            {
                if (pObject != null)
                {
                    //get triad file indexes
                    triadId = GigaTouchGlobal.CurrentPackage.MMI.GetTriadId(pObject);
                    // The lookup gives one group index plus a list of item indexes in that group.
                    // Those are exactly the two inputs SendTriad needs.
                    ret = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetTriadFileIndexes(GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.SelectionPictures, triadId, out grpIndex, out itemIndexes);

                    //send file
                    if (ret == GigaTouchGlobal.RetCodes.Ok)
                        ret = SendTriad(grpIndex, itemIndexes);
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Shared by all triad senders. It gathers the indexed files and shows the review popup for
        /// an Export operation, and the popup's code becomes the caller's result.
        /// </summary>
        public GigaTouchGlobal.RetCodes SendTriad(int pGrpIndex, List<int> pItemIndexes)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            List<ReviewFile> reviewFileList = null;

            try
            {
                // A group index of -1 or a null index list means nothing was found. Ok is returned
                // without a popup.
                if (pGrpIndex != -1 && pItemIndexes != null)
                {
                    reviewFileList = new List<ReviewFile>();
                    for (int i = 0; i < pItemIndexes.Count; i++)
                    {
                        // The indexes refer to VisibleGroups. For example, grpIndex 2 with
                        // itemIndexes [0, 3] collects Files[0] and Files[3] of visible group 2.
                        // Any exception from this lookup becomes the code WriteException returns.
                        reviewFileList.Add(GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[pGrpIndex].Files[pItemIndexes[i]]);
                    }

                    // An empty index list still opens the popup, with an empty file list.
                    ret = GigaTouchGlobal.reviewPanelManager.ShowReviewPopup(this, ReviewManager.ReviewOperation.Export, reviewFileList);
                }
            }
            catch (System.Exception ex)
            {
                // Unlike the wrapper methods, this catch stores the logged error's code, so
                // callers see a failure and their handler can show the popup.
                ret = GigaTouchGlobal.WriteException(ex);
            }

            return ret;
        }

        /// <summary>
        /// Toolbar handler that exports the package to the network under the send-all-pictures
        /// command.
        /// </summary>
        public void SendAllSelectionPictures_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                //export package to network
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The same resource key is passed to the export and, on failure, used as the
                    // popup title.
                    ret = ExportPackageToNetwork("cmdName_SelectionSendAllPictures");
                }

                // This switch is inside the try, so an exception is only logged and shows no
                // popup.
                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        {
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SelectionSendAllPictures"), errorMessages, true);
                            ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Context-menu version of SendAllSelectionPictures_Toolbar, with the same behaviour and
        /// resource key.
        /// </summary>
        public void SendAllSelectionPictures_Context(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                //export package to network
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    ret = ExportPackageToNetwork("cmdName_SelectionSendAllPictures");
                }

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        {
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SelectionSendAllPictures"), errorMessages, true);
                            ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Exports the package under the send-selection-settings command. It differs from the
        /// send-all-pictures handlers only in the resource key.
        /// </summary>
        public void SendSelectionSettings_Toolbar(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                //export package to network
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    ret = ExportPackageToNetwork("cmdName_SelectionSendSelectionSettings");
                }

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        {
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SelectionSendSelectionSettings"), errorMessages, true);
                            ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Context-menu version of SendSelectionSettings_Toolbar, with the same behaviour and
        /// resource key.
        /// </summary>
        public void SendSelectionSettings_Context(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                //export package to network
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    ret = ExportPackageToNetwork("cmdName_SelectionSendSelectionSettings");
                }

                switch (ret)
                {
                    case GigaTouchGlobal.RetCodes.Ok:
                        break;
                    case GigaTouchGlobal.RetCodes.OperationCancelled:
                        break;
                    case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                        break;
                    default:
                        {
                            ret = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SelectionSendSelectionSettings"), errorMessages, true);
                            ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
                            break;
                        }
                }
            }
            catch (System.Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

    }
}
