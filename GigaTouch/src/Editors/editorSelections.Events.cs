/*
 * Keeps the selections grid's linked rows in step with outside changes and relays the editor's
 * requests to its host. Three updaters walk every child-band row under each top-level row of
 * grdSelections and rewrite cells that match an edited picture, a base selection id or a name id.
 * Each sets the shared initializing flag to true before the walk and back to false after it, and
 * returns a RetCodes value. The picture-editor handlers pass their requests straight on to this
 * control's events, and the On… raisers fire each event with this editor as sender, logging any
 * handler exception through GigaTouchGlobal.WriteException instead of rethrowing it. A right click
 * on the grid raises EditorRowRightClick, and GetEditorRightClickedRow turns a clicked point into
 * the TriadId of the row under it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;

namespace GigaTouch.Editors
{
    public partial class editorSelections : editorGeneric
    {
        #region Data Manipulation
        /// <summary>
        /// Updates an edited image on all linked selectios.
        /// </summary>
        /// <param name="pOldFullName">Full name of the image that has been edited.</param>
        /// <param name="pNewFullName">New full name of the image.</param>
        public GigaTouchGlobal.RetCodes UpdateSelectionPicture(string pOldFullName, string pNewFullName)
        {
            // result is assigned only here, so when the method returns normally the caller gets Ok
            // whether or not any cell matched.
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            // The grid stores a picture's file name and its folder in separate cells, so both full
            // names are split up front. A slot counts as a match only when its name cell equals
            // oldName and its path cell equals oldPath, so the same file name in another folder is
            // left alone.
            string oldName = SystemUtil.GetFileName_Ext(pOldFullName);
            string oldPath = SystemUtil.GetFilePath(pOldFullName);
            string newName = SystemUtil.GetFileName_Ext(pNewFullName);
            string newPath = SystemUtil.GetFilePath(pNewFullName);
            // The flag stays true through every cell write below and is cleared only after the
            // whole walk has finished.
            this.initializing = true;
            // Only the first level of child bands is visited: top-level row, each of its child
            // bands, then each row in that band. Top-level rows and any deeper bands are not
            // checked.
            if (this.grdSelections != null && this.grdSelections.Rows != null)
            {
                for (int i = 0; i < this.grdSelections.Rows.Count; i++)
                {
                    if (this.grdSelections.Rows[i].ChildBands != null)
                    {
                        for (int z = 0; z < this.grdSelections.Rows[i].ChildBands.Count; z++)
                        {
                            for (int j = 0; j < this.grdSelections.Rows[i].ChildBands[z].Rows.Count; j++)
                            {
                                // The DBNull tests come first, so the && chain stops before the
                                // string casts when a cell is empty. The disabled, enabled and
                                // dispensing slots are tested separately, so a row that uses the
                                // old picture in two slots gets both of them rewritten.
                                if (this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicDisabledName].Value != DBNull.Value
                                    && this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicDisabledPath].Value != DBNull.Value
                                    && (string)this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicDisabledName].Value == oldName
                                    && (string)this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicDisabledPath].Value == oldPath)
                                {
                                    // Name and path are written as a pair so the two cells keep
                                    // pointing at the same new file.
                                    this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicDisabledName].Value = newName;
                                    this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicDisabledPath].Value = newPath;
                                }
                                // Same name-and-path match as the disabled slot, applied to the
                                // enabled picture cells.
                                if (this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicEnabledName].Value != DBNull.Value
                                    && this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicEnabledPath].Value != DBNull.Value
                                    && (string)this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicEnabledName].Value == oldName
                                    && (string)this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicEnabledPath].Value == oldPath)
                                {
                                    this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicEnabledName].Value = newName;
                                    this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicEnabledPath].Value = newPath;
                                }
                                // Same match again for the dispensing picture cells, which
                                // completes the three picture slots of the row.
                                if (this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicDispensingName].Value != DBNull.Value
                                    && this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicDispensingPath].Value != DBNull.Value
                                    && (string)this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicDispensingName].Value == oldName
                                    && (string)this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicDispensingPath].Value == oldPath)
                                {
                                    this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicDispensingName].Value = newName;
                                    this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicDispensingPath].Value = newPath;
                                }
                                // Brand handling does not depend on the picture matches above. Any
                                // child row with a brand picture id gets its preview refreshed or
                                // is marked read-only, even when none of its own pictures were
                                // renamed.
                                if (this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicBrandId].Value != DBNull.Value)
                                {
                                    // A BaseKeyId that is DBNull or -1 skips the list lookup and
                                    // goes straight to the read-only branch below.
                                    if (this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_BaseKeyId].Value != DBNull.Value
                                        && (int)this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_BaseKeyId].Value != -1)
                                    {
                                        // A fresh thumbnail is loaded from PicBrandId only when
                                        // the row's base key is in the package's KeysUsedByBrand
                                        // list. Rows whose key is not in the list get the
                                        // read-only treatment instead.
                                        if (GigaTouchGlobal.IsIntoList((int)this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_BaseKeyId].Value, GigaTouchGlobal.CurrentPackage.MMI.KeysUsedByBrand))
                                        {
                                            this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicBrandPreview].Value = GigaTouchGlobal.CurrentPackage.MMI.GetPictureThumb((int)this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicBrandId].Value);
                                        }
                                        else
                                        {
                                            // ReadOnly_Brand is set to true, and the preview cell
                                            // gets a resource image instead of a thumbnail, chosen
                                            // by the test below.
                                            this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_ReadOnly_Brand].Value = true;
                                            // ReadOnly_Not is shown only when super permissions
                                            // are not ignored in the user config,
                                            // Program.SuperDalteno is set and the package
                                            // IsDalteno. Any other mix shows ReadOnly.
                                            if ((Program.UserConfig.IgnoreSuperPermissions == false) && Program.SuperDalteno && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno)
                                            {
                                                this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicBrandPreview].Value = GigaTouch.Properties.Resources.ReadOnly_Not;
                                            }
                                            else
                                            {
                                                this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicBrandPreview].Value = GigaTouch.Properties.Resources.ReadOnly;
                                            }
                                        }

                                    }
                                    else
                                    {
                                        // Rows with no usable base key end the same way as keys
                                        // missing from the brand list: the read-only flag, then
                                        // the same three-part test to choose between ReadOnly_Not
                                        // and ReadOnly.
                                        this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_ReadOnly_Brand].Value = true;
                                        if ((Program.UserConfig.IgnoreSuperPermissions == false) && Program.SuperDalteno && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno)
                                        {
                                            this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicBrandPreview].Value = GigaTouch.Properties.Resources.ReadOnly_Not;
                                        }
                                        else
                                        {
                                            this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_PicBrandPreview].Value = GigaTouch.Properties.Resources.ReadOnly;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Cleared only after every band has been walked, so the flag is true for the whole
            // batch of writes.
            this.initializing = false;
            return result;
        }
        #endregion
        #region Data Manipulation
        /// <summary>
        /// Updates a selection description on all linked Selections
        /// </summary>
        /// <param name="pSelectionId">Base selection id.</param>
        /// <param name="pNewDescription">New description.</param>
        public GigaTouchGlobal.RetCodes UpdateSelectionDescription(int pSelectionId, string pNewDescription)
        {
            // As in the picture update, result is never reassigned, so a normal return is always
            // Ok.
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            this.initializing = true;
            // Rows are matched on BaseSelectionId, not on their own id, so every child row linked
            // to the same base selection gets the new text. Top-level rows are not changed.
            if (this.grdSelections != null && this.grdSelections.Rows != null)
            {
                for (int i = 0; i < this.grdSelections.Rows.Count; i++)
                {
                    if (this.grdSelections.Rows[i].ChildBands != null)
                    {
                        for (int z = 0; z < this.grdSelections.Rows[i].ChildBands.Count; z++)
                        {
                            for (int j = 0; j < this.grdSelections.Rows[i].ChildBands[z].Rows.Count; j++)
                            {
                                // The DBNull test guards the unboxing cast to int, which would
                                // throw on an empty cell.
                                if (this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_BaseSelectionId].Value != DBNull.Value
                                    && (int)this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_BaseSelectionId].Value == pSelectionId)
                                {
                                    this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_Description].Value = pNewDescription;
                                }
                            }
                        }
                    }
                }
            }
            this.initializing = false;
            return result;
        }
        #endregion

        #region Data Manipulation
        /// <summary>
        /// Refreshes Selection Names on all linked Selections
        /// </summary>
        /// <param name="pSelectionNameIdsFromMMI">Selection name ids.</param>
        /// <param name="pSelectionNamesFromMMI">Selection names, in the same order as the ids.</param>
        public GigaTouchGlobal.RetCodes RealoadSelectionNames(List<int> pSelectionNameIdsFromMMI, List<string> pSelectionNamesFromMMI)
        {
            // The two lists are paired by index: pSelectionNamesFromMMI[k] is the name for
            // pSelectionNameIdsFromMMI[k].
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            this.initializing = true;
            // If either list is null, no cell is touched, and the method still returns Ok with the
            // flag set and cleared.
            if (this.grdSelections != null && pSelectionNamesFromMMI != null && pSelectionNameIdsFromMMI != null && this.grdSelections.Rows != null)
            {
                for (int i = 0; i < this.grdSelections.Rows.Count; i++)
                {
                    if (this.grdSelections.Rows[i].ChildBands != null)
                    {
                        for (int z = 0; z < this.grdSelections.Rows[i].ChildBands.Count; z++)
                        {
                            for (int j = 0; j < this.grdSelections.Rows[i].ChildBands[z].Rows.Count; j++)
                            {
                                if (this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_NameId].Value != DBNull.Value)
                                {
                                    // A linear search over the ids; break keeps the first index
                                    // that matches, so a repeated id takes the earlier name. For
                                    // example, with ids [4, 7] and names ["A", "B"], a row with
                                    // NameId 7 matches at k = 1 and gets "B". A row whose id is
                                    // not in the list keeps its current Name.
                                    for (int k = 0; k < pSelectionNameIdsFromMMI.Count; k++)
                                    {
                                        if (pSelectionNameIdsFromMMI[k] == (int)this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_NameId].Value)
                                        {
                                            this.grdSelections.Rows[i].ChildBands[z].Rows[j].Cells[columnName_Name].Value = pSelectionNamesFromMMI[k];
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            this.initializing = false;
            return result;
        }
        #endregion

        #region UserControl Generic Events
        ///<summary>Raises the RequestChangeSelectionPicture event.</summary>
        ///<param name="e">Empty GigaTouchEventArgs object.</param>
        private void enabledPictureEditor_RequestChangeSelectionPicture(object sender, GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs e)
        {
            // Calls the RequestChangeSelectionPicture delegate directly with the original sender,
            // which is the enabled picture editor. OnRequestChangeSelectionPicture instead passes
            // this control as sender.
            this.RequestChangeSelectionPicture(sender, e);
        }
        ///<summary>Raises the RequestChangeSelectionPicture event.</summary>
        ///<param name="e">Empty GigaTouchEventArgs object.</param>
        private void disabledPictureEditor_RequestChangeSelectionPicture(object sender, GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs e)
        {
            // Same direct pass-through for the disabled picture editor; subscribers can tell the
            // source slot apart by sender.
            this.RequestChangeSelectionPicture(sender, e);
        }
        ///<summary>Raises the RequestChangeSelectionPicture event.</summary>
        ///<param name="e">Empty GigaTouchEventArgs object.</param>
        private void dispensingPictureEditor_RequestChangeSelectionPicture(object sender, GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs e)
        {
            // Same direct pass-through for the dispensing picture editor.
            this.RequestChangeSelectionPicture(sender, e);
        }
        #endregion

        #region Selection Events
        /// <summary>
        /// Passes the enabled picture editor's send request to RequestSendSelectionPicture, keeping
        /// that editor as sender and the same event args.
        /// </summary>
        private void enabledPictureEditor_RequestSendSelectionPicture(object sender, GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs e)
        {
            this.RequestSendSelectionPicture(sender, e);
        }
        /// <summary>
        /// Same pass-through for the disabled picture editor.
        /// </summary>
        private void disabledPictureEditor_RequestSendSelectionPicture(object sender, GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs e)
        {
            this.RequestSendSelectionPicture(sender, e);
        }
        /// <summary>
        /// Same pass-through for the dispensing picture editor.
        /// </summary>
        private void dispensingPictureEditor_RequestSendSelectionPicture(object sender, GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs e)
        {
            this.RequestSendSelectionPicture(sender, e);
        }
        #endregion
        #region Editor Generic Events
        /// <summary>
        /// Represents the method that will handle RequestEditMode
        /// </summary>
        public event EventHandler<System.EventArgs> RequestEditMode;

        /// <summary>
        /// Raises the RequestEditMode event
        /// </summary>
        /// <param name="e">EmptyGigaTouchEventArgs</param>
        public virtual void OnRequestEditMode(System.EventArgs e)
        {
            // The raisers in this region share one pattern. The event is copied to a local before
            // the null test, so a handler that unsubscribes between the test and the call cannot
            // cause a null call. Any exception thrown by a handler is caught and sent to
            // WriteException, so the caller of On… never sees it.
            try
            {
                EventHandler<System.EventArgs> handler;

                handler = RequestEditMode;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Represents the method that will handle RequestChangeTriad
        /// </summary>
        public event EventHandler<System.EventArgs> RequestChangeTriad;

        /// <summary>
        /// Raises the RequestChangeTriad event
        /// </summary>
        /// <param name="e">EmptGigaTouchEventArgs</param>
        public virtual void OnRequestChangeTriad(System.EventArgs e)
        {
            // Carries only plain EventArgs, so subscribers get no detail beyond the sender, which
            // is this editor.
            try
            {
                EventHandler<System.EventArgs> handler;

                handler = RequestChangeTriad;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Represents the method that will handle RequestChangeButton.
        /// </summary>
        public event EventHandler<GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs> RequestChangeButton;

        /// <summary>
        /// Raises the RequestChangeButton event
        /// </summary>
        /// <param name="e">GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs Item.</param>
        public virtual void OnRequestChangeButton(GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs e)
        {
            // Passes the caller's EditorObjectValueChangedEventArgs through unchanged, with this
            // editor as sender.
            try
            {
                EventHandler<GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs> handler;

                handler = RequestChangeButton;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Represents the method that will handle RequestRemoveTriad.
        /// </summary>
        public event EventHandler<GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs> RequestRemoveTriad;

        /// <summary>
        /// Raises the RequestRemoveTriad event
        /// </summary>
        /// <param name="e">GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs Item.</param>
        public virtual void OnRequestRemoveTriad(GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs e)
        {
            // Same relay for RequestRemoveTriad; the args object passes through unchanged.
            try
            {
                EventHandler<GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs> handler;

                handler = RequestRemoveTriad;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Represents the method that will handle RequestChangeSelectionPicture.
        /// </summary>
        public event EventHandler<GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs> RequestChangeSelectionPicture;

        /// <summary>
        /// Raises the RequestChangeSelectionPicture event
        /// </summary>
        /// <param name="e">GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs Item.</param>
        public virtual void OnRequestChangeSelectionPicture(GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs e)
        {
            try
            {
                EventHandler<GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs> handler;

                // Reached through this raiser, subscribers see this editor as sender. When the
                // picture-editor handlers above raise the same event, subscribers see the picture
                // editor as sender.
                handler = RequestChangeSelectionPicture;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Represents the method that will handle RequestSendSelectionPicture.
        /// </summary>
        public event EventHandler<GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs> RequestSendSelectionPicture;

        /// <summary>
        /// Raises the RequestSendSelectionPicture event
        /// </summary>
        /// <param name="e">GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs Item.</param>
        public virtual void OnRequestSendSelectionPicture(GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs e)
        {
            try
            {
                EventHandler<GigaTouch.GigaTouchEventArgs.SelectionPictureEventArgs> handler;

                // The same sender difference applies to RequestSendSelectionPicture versus its
                // three forwarding handlers.
                handler = RequestSendSelectionPicture;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Represents the method that will handle RequestChangeSelectionPicture_DoubleClick.
        /// </summary>
        public event EventHandler<System.EventArgs> RequestChangeSelectionPicture_DoubleClick;

        /// <summary>
        /// Raises the RequestChangeSelectionPicture_DoubleClick event
        /// </summary>
        /// <param name="e">Empty.</param>
        public virtual void OnRequestChangeSelectionPicture_DoubleClick(System.EventArgs e)
        {
            try
            {
                EventHandler<System.EventArgs> handler;

                // Double-click requests carry plain EventArgs; nothing in the args says which
                // picture was clicked.
                handler = RequestChangeSelectionPicture_DoubleClick;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Represents the method that will handle RequestChangeSelectionBrand_DoubleClick.
        /// </summary>
        public event EventHandler<System.EventArgs> RequestChangeSelectionBrand_DoubleClick;

        /// <summary>
        /// Raises the RequestChangeSelectionBrand_DoubleClick event
        /// </summary>
        /// <param name="e">Empty.</param>
        public virtual void OnRequestChangeSelectionBrand_DoubleClick(System.EventArgs e)
        {
            try
            {
                EventHandler<System.EventArgs> handler;

                // Same empty-args relay for the brand double-click.
                handler = RequestChangeSelectionBrand_DoubleClick;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Represents the method that will handle RequestChangeSelectionPictures.
        /// </summary>
        public event EventHandler<GigaTouch.GigaTouchEventArgs.ChangeItemsEventArgs> RequestChangeSelectionPictures;

        /// <summary>
        /// Raises the RequestChangeSelectionPictures event
        /// </summary>
        /// <param name="e">GigaTouch.GigaTouchEventArgs.ChangeItemsEventArgs Item.</param>
        public virtual void OnRequestChangeSelectionPictures(GigaTouch.GigaTouchEventArgs.ChangeItemsEventArgs e)
        {
            try
            {
                EventHandler<GigaTouch.GigaTouchEventArgs.ChangeItemsEventArgs> handler;

                // Passes a ChangeItemsEventArgs through unchanged for a change covering several
                // selection pictures.
                handler = RequestChangeSelectionPictures;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Represents the method that will handle EditorObjectValueChanged.
        /// </summary>
        public event EventHandler<GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs> EditorObjectValueChanged;

        /// <summary>
        /// Raises the EditorObjectValueChanged event
        /// </summary>
        /// <param name="e">GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs Item.</param>
        public virtual void OnEditorObjectValueChanged(GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs e)
        {
            try
            {
                EventHandler<GigaTouch.GigaTouchEventArgs.EditorObjectValueChangedEventArgs> handler;

                // Each handler exception is logged and then dropped, so a failing subscriber does
                // not stop the caller from going on.
                handler = EditorObjectValueChanged;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Represents the method that will handle PreviewObjectValueChanged.
        /// </summary>
        public event EventHandler<GigaTouch.GigaTouchEventArgs.PreviewObjectValueChangedEventArgs> PreviewObjectValueChanged;

        /// <summary>
        /// Raises the PreviewObjectValueChanged event
        /// </summary>
        /// <param name="e">GigaTouch.GigaTouchEventArgs.PreviewObjectValueChangedEventArgs Item.</param>
        public virtual void OnPreviewObjectValueChanged(GigaTouch.GigaTouchEventArgs.PreviewObjectValueChangedEventArgs e)
        {
            try
            {
                EventHandler<GigaTouch.GigaTouchEventArgs.PreviewObjectValueChangedEventArgs> handler;

                // The preview change args pass through unchanged; only the sender is set, to this
                // editor.
                handler = PreviewObjectValueChanged;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Represents the method that will handle EditorRowRightClick.
        /// </summary>
        public event EventHandler<GigaTouch.GigaTouchEventArgs.EditorRowRightClickedEventArgs> EditorRowRightClick;

        /// <summary>
        /// Raises the EditorRowRightClick event
        /// </summary>
        /// <param name="e">GigaTouch.GigaTouchEventArgs.EditorRowRightClickedEventArgs Item.</param>
        public virtual void OnEditorRowRightClick(GigaTouch.GigaTouchEventArgs.EditorRowRightClickedEventArgs e)
        {
            try
            {
                EventHandler<GigaTouch.GigaTouchEventArgs.EditorRowRightClickedEventArgs> handler;

                // grdSelections_MouseClick raises this same event directly rather than through
                // this raiser.
                handler = EditorRowRightClick;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Represents the method that will handle RowSelected.
        /// </summary>
        public event EventHandler<GigaTouch.GigaTouchEventArgs.EditorRowSelectedEventArgs> RowSelected;

        /// <summary>
        /// Raises the RowSelected event
        /// </summary>
        /// <param name="e">GigaTouch.GigaTouchEventArgs.EditorRowSelectedEventArgs Item.</param>
        public virtual void OnRowSelected(GigaTouch.GigaTouchEventArgs.EditorRowSelectedEventArgs e)
        {
            try
            {
                EventHandler<GigaTouch.GigaTouchEventArgs.EditorRowSelectedEventArgs> handler;

                // Same copy, null-test and log pattern for row selection.
                handler = RowSelected;

                if (handler != null)
                {
                    handler(this, e);
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion

        private void grdSelections_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Only right-button clicks raise the event, and only when someone has subscribed.
                // e.Location is relative to the grid, while GetEditorRightClickedRow runs its
                // point through PointToClient, so that method expects screen coordinates.
                if (this.EditorRowRightClick != null && e != null && e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    this.EditorRowRightClick(this, new GigaTouch.GigaTouchEventArgs.EditorRowRightClickedEventArgs(GigaTouch.GigaTouchGlobal.EditorType.Selections, e.Location));
                }
            }
            catch (Exception ex)
            {
                GigaTouch.GigaTouchGlobal.WriteException(ex);
            }
        }


        /// <summary>
        /// Gets the right's clicked row in Selections editor.
        /// </summary>
        /// <param name="pClickedPoint">Cliecked Point.</param>
        /// <param name="pResult">Clicked object index.</param>
        /// <returns>RetCode.</returns>
        public GigaTouchGlobal.RetCodes GetEditorRightClickedRow(System.Drawing.Point pClickedPoint, out int pResult)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
            Point location;
            UIElement element = null;
            RowUIElement selectedRow = null;

            // -1 is the "no triad" answer. It stays unless the hit test lands on a band-1 row
            // whose TriadId is filled.
            pResult = -1;
            try
            {
                // Converts the screen point into the grid's client coordinates, which is what
                // ElementFromPoint uses.
                location = grdSelections.PointToClient(new Point(pClickedPoint.X, pClickedPoint.Y));

                //SOTTOTESTO: queste righe magiche correggono il posizionamento del cursore in geometria Non-WinNormal del Form main.
                System.Windows.Point correction = new System.Windows.Point(pClickedPoint.X, pClickedPoint.Y);
                // The corrected value is added component by component, truncated to int, to the
                // client point. For example, location (100, 40) with correction (3.6, -2.2) gives
                // the hit point (103, 38), because the int cast truncates toward zero.
                correction = GigaTouch.Editors.ScreenPreviewer.MouseUtilities.CorrectGetPosition(correction);

                // ElementFromPoint returns the innermost UI element at the point, often a cell or
                // text element rather than the row.
                element = this.grdSelections.DisplayLayout.UIElement.ElementFromPoint(new Point(location.X + (int)correction.X, location.Y + (int)correction.Y));
                selectedRow = null;


                if (element != null)
                {
                    // Climbs the parent chain until it reaches a RowUIElement or the root. The
                    // type is compared exactly, so a subclass of RowUIElement would not stop the
                    // climb.
                    while (element.GetType() != typeof(RowUIElement) && element.Parent != null)
                    {
                        element = element.Parent;
                    }

                    // If the climb reached the root without finding a row, this test fails and
                    // pResult stays -1.
                    if (element.GetType() == typeof(RowUIElement) && ((RowUIElement)element).Row != null)
                    {
                        selectedRow = (RowUIElement)element;
                        // Only rows in band index 1, the first child band, count. Clicks on
                        // top-level band-0 rows, or on rows with an empty TriadId, leave pResult
                        // at -1.
                        if (selectedRow.Row != null && selectedRow.Row.Cells.Count > 0 && selectedRow.Row.Band.Index == 1 && selectedRow.Row.Cells[columnName_TriadId].Value != DBNull.Value)
                        {
                            pResult = (int)selectedRow.Row.Cells[columnName_TriadId].Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception becomes the returned RetCodes from WriteException. pResult keeps
                // whatever it held, which is -1 unless the assignment had already run.
                result = GigaTouchGlobal.WriteException(ex);
            }

            return result;
        }

        /// <summary>
        /// Disposes the components container only when called with disposing true, then always
        /// hands off to base.Dispose for the rest of the cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
