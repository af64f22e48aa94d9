/*
 * Manages the nodes of a package browser grid whose data is a DataSet holding one single-row
 * DataTable per node, named by the node's key and linked to its parent's table by a DataRelation.
 * Additions and removals edit a copy of the bound DataSet, rebind the grid to the copy, and then
 * write the change to GigaTouchGlobal.CurrentRepositoryMap with Save(SaveMode.Overwrite). Removal
 * can also delete the node's folder on disk and its temporary copy. Description editing takes two
 * calls: one opens the cell editor and a later one commits the edited text. Most operations start
 * a new errorMessages list and report their outcome as a RetCodes value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;

using static GigaTouch.GigaTouchGlobal;

using GigaTouch.GTGlobal;

namespace GigaTouch.Package
{
    internal partial class BrowserOfPackages : System.Windows.Forms.UserControl
    {
        #region Remove node
        /// <summary>
        /// remove of a node, reflecting it to the change in the structure file.
        /// </summary>
        /// <param name="row">row containing the node</param>
        /// <param name="askConfirmation">true to ask a confirmation before removing, false not to ask it</param>
        /// <returns>the result of the operation</returns>
        private RetCodes RemoveNode(UltraGridRow row, bool askConfirmation)
        {
            List<RepositoryNode> removedNodes = null;
            RetCodes retCode = RetCodes.Fail;
            System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;
            ArchiveObject nodeType = ArchiveObject.Nothing;
            // A new list is started so the messages gathered afterwards describe only this
            // removal.
            this.errorMessages = new List<string>();
            if (row != null && row.Cells.Count > 0)
            {
                // The node type is used here only to pick the confirmation text: packages get the
                // MMI message and every other type gets the folder message.
                nodeType = (ArchiveObject)row.Cells[columnName_Type].Value;
                if (askConfirmation)
                {
                    // The button set is built by adding the byte values of Yes and No, and the
                    // user's answer comes back through the out parameter.
                    if(nodeType == ArchiveObject.Package)
                        retCode = PopupManager.ShowQuestionPopup(this.ownerForMessages,
                            Localization.LocalizationManager.GetString("AskContinueToRemoveMMI") + "?", 
                            (PopupButtons)((byte)PopupButtons.Yes + (byte)PopupButtons.No),
                            out result);
                    else
                        retCode = PopupManager.ShowQuestionPopup(this.ownerForMessages,
                            Localization.LocalizationManager.GetString("AskContinueToRemoveFolder") + "?",
                            (PopupButtons)((byte)PopupButtons.Yes + (byte)PopupButtons.No),
                            out result);
                }
                else
                {
                    // Skipping confirmation behaves exactly like a Yes answer to a successful
                    // popup.
                    result = System.Windows.Forms.DialogResult.Yes;
                    retCode = RetCodes.Ok;
                }

                // Removal runs only when the popup call succeeded and the answer was Yes. If the
                // answer was No, the popup's Ok code is returned unchanged, so the caller sees Ok
                // even though nothing was removed.
                if (retCode == RetCodes.Ok && result == System.Windows.Forms.DialogResult.Yes)
                {
                    GigaTouchGlobal.BeginWaiting(Localization.LocalizationManager.GetString("RemovingItemFromFS") + "..");

                    // This path always passes true, so a confirmed removal also deletes the node's
                    // folder from disk. The list of removed nodes is not used here.
                    retCode = RemoveNode(row, true, out removedNodes);

                    GigaTouchGlobal.EndWaiting();
                }
            }
            else
                retCode = RetCodes.NoRowSelected;

            // A null row or a row with no cells returns NoRowSelected without showing any popup.
            return retCode;
        }
        /// <summary>
        /// remove of a node, reflecting it to the change in the structure file.
        /// </summary>
        /// <param name="row">row containing the node</param>
        /// <param name="removeItemFromFileSystem">true to remove item from file system, false not to remove it</param>
        /// <returns>the result of the operation</returns>
        private RetCodes RemoveNode(UltraGridRow row, bool removeItemFromFileSystem, out List<RepositoryNode> removedNodes)
        {
            RetCodes retCode = RetCodes.Fail;
            UltraGridRow lastRowActive = null;
            ArchiveObject type = ArchiveObject.Nothing;
            string absolutePath = "";
            string relativePath = "";
            string name = "";

            removedNodes = null;
            try
            {
                GigaTouchGlobal.BeginWaiting(Localization.LocalizationManager.GetString("Removing") + "..");

                // SetRowStatus takes this operation value, so the row is shown in its Remove state
                // while the work runs.
                this.formOperation = FormOperation.Remove;

                lastRowActive = row;
                // The key is saved before the row leaves the grid, because the row object cannot
                // be used afterwards. It is used after the removal to find a row again.
                this.ActionActiveRowKey = (string)row.Cells[columnName_Key].Value;

                SetRowStatus(row, this.formOperation);
                SetRowLayout(lastRowActive, true, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);

                // Type, paths and name are read from the cells now because the row is deleted by
                // the structure-level overload. OriginalName holds the name the node was added
                // with.
                type = (ArchiveObject)row.Cells[columnName_Type].Value;
                absolutePath = (string)row.Cells[columnName_AbsolutePath].Value;
                relativePath = (string)row.Cells[columnName_RelativePath].Value;
                name = (string)row.Cells[columnName_OriginalName].Value;

                GigaTouchGlobal.BeginWaiting(Localization.LocalizationManager.GetString("cmdName_Remove") + ": " + name, 
                                      Localization.LocalizationManager.GetString("RemovingItemFromStructure"),
                                      false);

                // The structure-level overload finds the row by a key rebuilt from these values,
                // removes it from the grid and the repository map, and fills removedNodes.
                retCode = this.RemoveNode(new RepositoryNode(type, absolutePath, name), out removedNodes);

                if (retCode == RetCodes.Ok)
                {
                    // Disk deletion is attempted only after the structure removal returned Ok.
                    if (removeItemFromFileSystem)
                    {
                        if (retCode == RetCodes.Ok)
                        {
                            GigaTouchGlobal.BeginWaiting(Localization.LocalizationManager.GetString("cmdName_Remove") + ": " + name,
                                                  Localization.LocalizationManager.GetString("RemovingItemFromFS"),
                                                  false);

                            // The folder path is the absolute path with trailing backslashes
                            // trimmed, plus a backslash and the name. For example "C:\Repo\Pkgs\"
                            // and "Alpha" give "C:\Repo\Pkgs\Alpha". If no folder exists there,
                            // nothing is deleted and retCode stays Ok.
                            if(Directory.Exists(absolutePath.TrimEnd(new char[]{'\\'}) + "\\" + name))
                                retCode = SystemUtil.DeleteFolder(absolutePath.TrimEnd(new char[]{'\\'}) + "\\" + name, true);

                            // Here the node has already left the structure, so the message says it
                            // was removed from the structure but the disk deletion had problems.
                            if (retCode != RetCodes.Ok)
                            {
                                if (this.errorMessages == null)
                                    this.errorMessages = new List<string>();

                                this.errorMessages.Add(Localization.LocalizationManager.GetString("RemovedFromStructure") + ". " +
                                                        Localization.LocalizationManager.GetString("RemoveProblemsFromFS") + "." + Environment.NewLine);
                            }
                            else if (retCode == RetCodes.Ok &&
                                     SystemUtil.FolderExists((TemporaryFilesManager.TempPath + relativePath).TrimEnd(new char[]{'\\'}) + "\\" + name))
                            {
                                // The temporary copy at TempPath plus the relative path plus the
                                // name is deleted only after the real folder was deleted or was
                                // absent. A failure here gets only the generic problem and
                                // solution messages below.
                                retCode = SystemUtil.DeleteFolder((TemporaryFilesManager.TempPath + relativePath).TrimEnd(new char[]{'\\'}) + "\\" + name, true);
                            }
                        }
                        else
                        {
                            if (this.errorMessages == null)
                                this.errorMessages = new List<string>();

                            this.errorMessages.Add(Localization.LocalizationManager.GetString("RemoveProblemsFromStructure") + ". " +
                                                    Localization.LocalizationManager.GetString("NotRemovedFromFS") + "." + Environment.NewLine);
                        }
                    }
                }

                // Any failure, from the structure removal or from a delete, adds a problem line
                // and a solution line derived from the same retCode.
                if (retCode != RetCodes.Ok)
                {
                    if (this.errorMessages == null)
                        this.errorMessages = new List<string>();

                    this.errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + RetCodesToString(retCode));
                    this.errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retCode) + Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                // WriteException turns the exception into the returned code. The restore steps
                // below sit outside the try block, so they still run.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            GigaTouchGlobal.EndWaiting();

            //update package
            this.StopLastOperation();
            // The row is looked up again by the saved key. Only when a row with cells is found is
            // its status reset to None and the row activated.
            GetPackageRowFromStructure(this.ActionActiveRowKey, out lastRowActive);

            if (lastRowActive != null && lastRowActive.Cells.Count > 0)
            {
                SetRowStatus(lastRowActive, FormOperation.None);

                //Perché ci sarebbero problemi con l'eliminazione delle righe.
                this.UnSelect();

                // Activation comes after UnSelect, following the existing comment about problems
                // when rows are deleted.
                lastRowActive.Activate();
            }
            lastRowActive = null;

            // Closes the waiting state that was opened at the start of this overload.
            GigaTouchGlobal.EndWaiting();

            return retCode;
        }

        private RetCodes RemoveNode(RepositoryNode pNode, out List<RepositoryNode> pRemovedNodes)
        {
            RetCodes retCode = RetCodes.Ok;
            string key;
            string parentKey = "";
            RepositoryNode nodeToRemove = null;
            UltraGridRow activeRow = null;
            DataSet ds = null;
            pRemovedNodes = null;
            try
            {
                if (pNode != null)
                {
                    // Structure nodes use the Folder type in their key, the same mapping AddNode
                    // uses, so the key matches the DataTable name created for the node.
                    key = BuildKey(pNode.AbsolutePath, pNode.Name, pNode.Type == ArchiveObject.Structure ? ArchiveObject.Folder : pNode.Type);
                    // The parent key is kept so the parent row can be selected once the node is
                    // gone.
                    parentKey = BuildParentKey(pNode.AbsolutePath);

                    // The work is done on a copy of the bound DataSet. The grid is rebound to it
                    // only when RemoveRowFromStructure succeeds, so a failure leaves the grid on
                    // its original data.
                    ds = ((DataSet)grdPackages.DataSource).Copy();
                    if (ds == null) ds = new DataSet();

                    this.UnSelect();

                    if (ds != null)
                    {
                        // BeginUpdate and EndUpdate wrap the lookup and rebind so the grid does
                        // not repaint in between.
                        grdPackages.BeginUpdate();
                        retCode = this.GetRow(key, out activeRow);
                        // Only a row that has a parent row with cells is removed. For a top-level
                        // row, GetRow's Ok is kept, the unchanged copy is rebound, and
                        // pRemovedNodes stays null.
                        if (retCode == RetCodes.Ok && activeRow != null && activeRow.Cells.Count > 0 && activeRow.ParentRow != null && activeRow.ParentRow.Cells.Count > 0)
                            retCode = this.RemoveRowFromStructure(activeRow, ref ds, ref pRemovedNodes);
                        if (retCode == RetCodes.Ok)
                        {
                            grdPackages.DataSource = ds;
                            grdPackages.DataBind();

                            this.RedrawLayout();
                        }
                        grdPackages.EndUpdate();
                    }

                    if (retCode == RetCodes.Ok)
                    {
                        // The map is opened before any of its nodes are removed and saved.
                        retCode = GigaTouchGlobal.CurrentRepositoryMap.Open(true);

                        if (retCode == RetCodes.Ok)
                        {
                            if (pRemovedNodes != null)
                            {
                                // Each node that RemoveRowFromStructure reported is taken out of
                                // the map's Nodes, followed by a single overwrite save.
                                foreach (RepositoryNode rn in pRemovedNodes)
                                    GigaTouchGlobal.CurrentRepositoryMap.Nodes.Remove(rn);

                                retCode = GigaTouchGlobal.CurrentRepositoryMap.Save(SaveMode.Overwrite);
                            }

                            // A copy built from pNode is then removed from Nodes. This step comes
                            // after the save, and the map is not saved again in this method.
                            nodeToRemove = new RepositoryNode(pNode);
                            GigaTouchGlobal.CurrentRepositoryMap.Nodes.Remove(nodeToRemove);
                        }
                    }
                }
                else
                    retCode = RetCodes.Fail;

                // Once the rebinding has succeeded, LoadInitialCollapsement is called.
                if (retCode == RetCodes.Ok)
                    this.LoadInitialCollapsement();

                // The parent row is found by its key and selected, so selection moves from the
                // removed node to its parent.
                if (retCode == RetCodes.Ok)
                    retCode = this.GetRow(parentKey, out activeRow);
                if (retCode == RetCodes.Ok && activeRow != null)
                    this.SelectNode(activeRow);
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // Runs on every path, including after an exception.
            GigaTouchGlobal.EndWaiting();

            return retCode;
        }
        #endregion
        #region Edit Description of node
        /// <summary>
        /// Open cell editor to edit description of node in the row.
        /// </summary>
        /// <param name="pRow">Requested row</param>
        /// <returns>the result of the operation</returns>
        public RetCodes EditDescriptionOfNode(UltraGridRow pRow)
        {
            RetCodes retCode = RetCodes.Ok;
            try
            {
                // A new message list is started even though this overload adds no messages itself.
                this.errorMessages = new List<string>();

                if (pRow != null && pRow.Cells.Count > 0)
                {
                    //permetto di poter scrivere
                    pRow.Cells[columnName_Description].Column.CellDisplayStyle = CellDisplayStyle.PlainText;
                    // The description cell is made editable, and clicking it enters edit mode with
                    // its text selected. The column keeps these settings after the edit is done.
                    pRow.Cells[columnName_Description].Activation = Activation.AllowEdit;
                    pRow.Cells[columnName_Description].Column.CellClickAction = CellClickAction.EditAndSelectText;

                    //scrollo la textbox in cui c'e' il testo della descrizione a inizio riga
                    grdPackages.ActiveCell = pRow.Cells[columnName_Description];
                    // Making the cell active before PerformAction is what makes EnterEditMode act
                    // on the description cell. The edit is saved later, by the overload that takes
                    // the old and new text.
                    grdPackages.PerformAction(UltraGridAction.EnterEditMode);
                }
                else
                    retCode = RetCodes.NoRowSelected;
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }
        /// <summary>
        /// Edit description.
        /// </summary>
        /// <param name="pRow">row Of Edited Description</param>
        /// <param name="oldDescription">description before the edit</param>
        /// <param name="newDescription">description after the edit</param>
        /// <returns>the result of the operation</returns>
        public RetCodes EditDescriptionOfNode(UltraGridRow pRow, string oldDescription, string newDescription)
        {
            RetCodes retCode = RetCodes.Ok;
            RepositoryNode nodeToEdit = null;
            try
            {
                //tolgo focus in scrittura al campo descrizione
                grdPackages.ActiveCell = null;

                if (pRow != null && pRow.Cells.Count > 0)
                {
                    // The row layout is refreshed even when the text did not change.
                    SetRowLayout(pRow, true, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);

                    // Plain string inequality decides whether anything is saved. Identical text
                    // leaves the map untouched and returns Ok.
                    if (oldDescription != newDescription)
                    {
                        // The RepositoryNode stored in the row is updated and written back to its
                        // cell so the grid holds the new description.
                        nodeToEdit = (RepositoryNode)pRow.Cells[columnName_RepositoryNode].Value;
                        nodeToEdit.Description = newDescription;
                        pRow.Cells[columnName_RepositoryNode].Value = nodeToEdit;

                        // The map is opened with false here, while the removal path opens it with
                        // true.
                        retCode = GigaTouchGlobal.CurrentRepositoryMap.Open(false);
                        if (retCode == RetCodes.Ok)
                        {
                            if (GigaTouchGlobal.CurrentRepositoryMap != null)
                            {
                                // For a Structure node, the description is stored as the map's
                                // RootDescription rather than on an entry in Nodes.
                                if (nodeToEdit.Type == ArchiveObject.Structure)
                                {
                                    GigaTouchGlobal.CurrentRepositoryMap.RootDescription = nodeToEdit.Description;
                                    retCode = GigaTouchGlobal.CurrentRepositoryMap.Save(SaveMode.Overwrite);
                                }
                                else if (GigaTouchGlobal.CurrentRepositoryMap.Nodes != null)
                                {
                                    // The first node in the map that Equals the edited node takes
                                    // the new description, and the map is saved once. If no node
                                    // matches, nothing is saved and the result stays Ok.
                                    foreach (RepositoryNode rn in GigaTouchGlobal.CurrentRepositoryMap.Nodes)
                                    {
                                        if (rn.Equals(nodeToEdit))
                                        {
                                            rn.Description = nodeToEdit.Description;
                                            retCode = GigaTouchGlobal.CurrentRepositoryMap.Save(SaveMode.Overwrite);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                    retCode = RetCodes.NoRowSelected;

                // A cancelled open or save is reported to the caller as success.
                if (retCode == RetCodes.OperationCancelled)
                    retCode = RetCodes.Ok;
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }
        #endregion

        /// <summary>
        /// Clear the nodes of the browser.
        /// </summary>
        /// <returns>the result of the operation.</returns>
        public RetCodes ClearNodes()
        {
            RetCodes retCode = RetCodes.Ok;

            try
            {
                // ResumeLayout below runs on every path, but SuspendLayout runs only when the grid
                // and its rows exist.
                if (this.grdPackages != null && grdPackages.Rows != null)
                {
                    grdPackages.SuspendLayout();

                    // Rows.All gathers the rows so that every one can be selected and deleted in
                    // one call. Passing false means the grid shows no delete prompt.
                    grdPackages.Selected.Rows.AddRange((UltraGridRow[])grdPackages.Rows.All);
                    grdPackages.DeleteSelectedRows(false);

                    // The data source is detached so the grid no longer shows the old DataSet.
                    grdPackages.DataSource = null;
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // Placed after the try block, so layout resumes even after an exception.
            grdPackages.ResumeLayout();
            return retCode;
        }
        #region Add node
        /// <summary>
        /// Add a node to the browser.
        /// </summary>
        /// <param name="pNode">Node to add</param>
        /// <param name="pRedrawLayout">true if the layout has to be updated because the order of the rows can be changed after the add.</param>
        /// <returns>the result of the operation.</returns>
        public RetCodes AddNode(RepositoryNode pNode, bool pRedrawLayout)
        {
            RepositoryNode pAddedNode = null;
            // Convenience form that drops the added node.
            return this.AddNode(pNode, pRedrawLayout, out pAddedNode);
        }

        /// <summary>
        /// Adds a node to the structure mantaining the change to the file.
        /// </summary>
        /// <param name="pNode">Node to add are list containing them (for append redrawing).</param>
        /// <param name="pRedrawLayout">True if the layout must be redrawn, false if not.</param>
        /// <returns>The result of the operation.</returns>
        public RetCodes AddNode(RepositoryNode pNode, bool pRedrawLayout, out RepositoryNode pAddedNode)
        {
            // A single node is wrapped in a list. When its parent folder is missing, that parent
            // is appended to the added list first, so entry 0 is then the created parent rather
            // than the requested node.
            List<RepositoryNode> pNodes = null;
            List<RepositoryNode> pAddedNodes = null;
            pAddedNode = null;
            pNodes = new List<RepositoryNode>();
            pNodes.Add(pNode);
            RetCodes retCode = this.AddNode(pNodes, pRedrawLayout, out pAddedNodes);

            if (retCode == RetCodes.Ok && pAddedNodes != null && pAddedNodes.Count > 0)
                pAddedNode = pAddedNodes[0];

            return retCode;
        }

        /// <summary>
        /// Adds a node to the structure mantaining the change to the file.
        /// </summary>
        /// <param name="pNode">Node to add are list containing them (for append redrawing).</param>
        /// <param name="pRedrawLayout">True if the layout must be redrawn, false if not.</param>
        /// <returns>The result of the operation.</returns>
        public RetCodes AddNode(List<RepositoryNode> pNodes, bool pRedrawLayout, out List<RepositoryNode> pAddedNodes)
        {
            RetCodes retCode = RetCodes.Ok;
            DataSet ds = null;
            UltraGridRow activeRow = null;
            RepositoryNode newNode = null;
            string key = "";

            pAddedNodes = null;

            try
            {
                // Each batch starts with a new message list.
                this.errorMessages = new List<string>();

                // Every node in the batch goes into the same copy. The grid is rebound only if all
                // of them succeed, but nodes processed before a failure have already been added to
                // the map and saved.
                ds = ((DataSet)grdPackages.DataSource).Copy();
                if (ds == null) ds = new DataSet();

                this.UnSelect();

                if (ds != null)
                {
                    if (pNodes != null)
                    {
                        // The loop stops at the first node that does not return Ok.
                        for (int i = 0; i < pNodes.Count && retCode == RetCodes.Ok; i++)
                        {
                            // The copy is taken before a name is generated, so a generated name is
                            // copied onto it explicitly afterwards.
                            newNode = new RepositoryNode(pNodes[i]);
                            key = BuildKey(pNodes[i].AbsolutePath, pNodes[i].Name, pNodes[i].Type);
                            // The key length is checked using the name as given, which may still
                            // be empty at this point.
                            retCode = IsKeyShortEnough(key, true);

                            // An empty name triggers name generation. Folders get the localized
                            // "NewFolder" text plus a space plus TempFileName, and other types get
                            // TempFileName alone. The generated name is also written back into the
                            // caller's node.
                            if (retCode == RetCodes.Ok && pNodes[i].Name == "")
                            {
                                do
                                {
                                    if (pNodes[i].Type == ArchiveObject.Folder)
                                        pNodes[i].Name = Localization.LocalizationManager.GetString("NewFolder") + " " + 
                                                            TemporaryFilesManager.TempFileName;
                                    else
                                        pNodes[i].Name = TemporaryFilesManager.TempFileName;

                                    key = BuildKey(pNodes[i].AbsolutePath, pNodes[i].Name, pNodes[i].Type);
                                }
                                // A candidate name is rejected if a table already exists for it
                                // under the same path with the node's own type or with Folder,
                                // Structure, Root or Package. A new name is then drawn from
                                // TempFileName.
                                while (ds.Tables.Contains(key) ||
                                        ds.Tables.Contains(BuildKey(pNodes[i].AbsolutePath, pNodes[i].Name, ArchiveObject.Folder)) ||
                                        ds.Tables.Contains(BuildKey(pNodes[i].AbsolutePath, pNodes[i].Name, ArchiveObject.Structure)) ||
                                        ds.Tables.Contains(BuildKey(pNodes[i].AbsolutePath, pNodes[i].Name, ArchiveObject.Root)) ||
                                        ds.Tables.Contains(BuildKey(pNodes[i].AbsolutePath, pNodes[i].Name, ArchiveObject.Package)));

                                newNode.Name = pNodes[i].Name;
                            }

                            if (retCode == RetCodes.Ok)
                            {                                
                                // A node that was given a name and whose key already names a table
                                // returns NodeAlreadyExists, which ends the batch. Only the key
                                // for its own type is checked here.
                                if (ds.Tables.Contains(key))
                                    retCode = RetCodes.NodeAlreadyExists;
                                else
                                {
                                    // The recursive overload builds the node's table and adds it
                                    // to the map with a save, because pAddToMap is true.
                                    retCode = this.AddNode(newNode, true, ref pAddedNodes, ref ds);
                                }
                            }
                        }
                    }

                    if (retCode == RetCodes.Ok)
                    {
                        // The grid is unbound and bound again before the copy is assigned, so it
                        // rebuilds from the new DataSet instead of the old one.
                        grdPackages.DataSource = null;
                        grdPackages.DataBind();
                        grdPackages.DataSource = ds;

                        grdPackages.DataBind();

                        if (pRedrawLayout)
                            this.RedrawLayout();

                        // The key belongs to the last node processed, so that node's row becomes
                        // the active row.
                        retCode = GetRow(key, out activeRow);

                        if (retCode == RetCodes.Ok)
                        {
                            //reset
                            if (grdPackages.ActiveRow != null)
                                grdPackages.ActiveRow.Selected = false;
                            // Clearing the active row before setting it again makes the grid treat
                            // the new row as a change of active row.
                            grdPackages.ActiveRow = null;
                            //draw active and selected
                            grdPackages.ActiveRow = activeRow;

                            // The new row is drawn as active, using the map's LastEdited value.
                            this.SetRowLayout(activeRow, true, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Both short forms add to the DataSet only, without adding to or saving the repository
        /// map.
        /// </summary>
        private RetCodes AddNode(RepositoryNode pNode, ref DataSet ds)
        {
            List<RepositoryNode> pAddedNodes = null;
            return this.AddNode(pNode, false, ref pAddedNodes, ref ds);
        }
        private RetCodes AddNode(RepositoryNode pNode, ref List<RepositoryNode> pAddedNodes, ref DataSet ds)
        {
            return this.AddNode(pNode, false, ref pAddedNodes, ref ds);
        }
        /// <summary>
        /// Add a node to the browser.
        /// </summary>
        /// <param name="pNode">Node to add</param>
        /// <param name="ds">Dataset to update</param>
        /// <param name="pAddToMap">True if the node has to be added to the repository map and saved</param>
        /// <returns>the result of the operation.</returns>
        private RetCodes AddNode(RepositoryNode pNode, bool pAddToMap, ref List<RepositoryNode> pAddedNodes, ref DataSet ds)
        {
            RetCodes retCode = RetCodes.Ok;
            int count;
            DataTable dtRow;
            DataTable dtParentRow = null;
            DataColumn[] columns;
            DataRow dr = null;

            dtRow = null;

            try
            {
                // Each call starts a new errorMessages list, including the recursive call made for
                // a missing parent.
                this.errorMessages = new List<string>();
                if (pNode != null)
                {
                    // The list is created on first use, so callers may pass null.
                    if (pAddedNodes == null)
                        pAddedNodes = new List<RepositoryNode>();

                    // The key is built the same way RemoveNode builds it, with Structure treated
                    // as Folder.
                    string key = BuildKey(pNode.AbsolutePath, 
                                             pNode.Name,
                                             (pNode.Type == ArchiveObject.Structure) ? ArchiveObject.Folder : pNode.Type);
                    retCode = IsKeyShortEnough(key, true);
                    if (retCode == RetCodes.Ok)
                    {
                        string parentKey = BuildParentKey(pNode.AbsolutePath);

                        #region preparo i items per il datatable
                        // Each node gets its own DataTable named after its key and holding exactly
                        // one row. The grid shows the hierarchy through the DataRelations added
                        // below.
                        dtRow = new DataTable(key);
                        // The array holds 26 columns, and count is then reused as the index while
                        // the columns are filled in order.
                        count = 26;
                        columns = new DataColumn[count];
                        count = 0;
                        columns[count] = new DataColumn(columnName_Key, typeof(string));
                        count++; columns[count] = new DataColumn(columnName_ParentKey, typeof(string));
                        count++; columns[count] = new DataColumn(columnName_DefaultIcon, typeof(Image));
                        count++; columns[count] = new DataColumn(columnName_Icon, typeof(Image));
                        count++; columns[count] = new DataColumn(columnName_RelativePath, typeof(string));
                        count++; columns[count] = new DataColumn(columnName_AbsolutePath, typeof(string));
                        count++; columns[count] = new DataColumn(columnName_ShownName, typeof(string));
                        count++; columns[count] = new DataColumn(columnName_RealName, typeof(string));
                        count++; columns[count] = new DataColumn(columnName_Type, typeof(ArchiveObject));
                        count++; columns[count] = new DataColumn(columnName_Description, typeof(string));
                        count++; columns[count] = new DataColumn(columnName_Oversize, typeof(bool));
                        count++; columns[count] = new DataColumn(columnName_Status, typeof(FormOperation));
                        count++; columns[count] = new DataColumn(columnName_RepositoryNode, typeof(RepositoryNode));
                        count++; columns[count] = new DataColumn(columnName_OriginalName, typeof(string));
                        count++; columns[count] = new DataColumn(columnName_OriginalDescription, typeof(string));
                        count++; columns[count] = new DataColumn(columnName_MMISubNode, typeof(Image));
                        count++; columns[count] = new DataColumn(columnName_MMISubNodeTitle, typeof(string));
                        count++; columns[count] = new DataColumn(columnName_PlaylistSubNode, typeof(Image));
                        count++; columns[count] = new DataColumn(columnName_PlaylistSubNodeTitle, typeof(string));
                        count++; columns[count] = new DataColumn(columnName_SetupSubNode, typeof(Image));
                        count++; columns[count] = new DataColumn(columnName_SetupSubNodeTitle, typeof(string));
                        count++; columns[count] = new DataColumn(columnName_DatabaseSubNode, typeof(Image));
                        count++; columns[count] = new DataColumn(columnName_DatabaseSubNodeTitle, typeof(string));
                        count++; columns[count] = new DataColumn(columnName_PlanogramSubNode, typeof(Image));
                        count++; columns[count] = new DataColumn(columnName_PlanogramSubNodeTitle, typeof(string));
                        count++; columns[count] = new DataColumn(columnName_Empty, typeof(string));
                        dtRow.Columns.AddRange(columns);
                        dr = dtRow.NewRow();
                        if (dr != null)
                        {
                            dr[columnName_Key] = key;
                            dr[columnName_ParentKey] = parentKey;
                            // Icon and DefaultIcon start out as the same standard icon for the
                            // node's type.
                            dr[columnName_DefaultIcon] = RepositoryNode.GetNodeIcon_Standard(pNode.Type, false);
                            dr[columnName_Icon] = RepositoryNode.GetNodeIcon_Standard(pNode.Type, false);
                            dr[columnName_AbsolutePath] = pNode.AbsolutePath;
                            dr[columnName_RelativePath] = pNode.RelativePath;
                            dr[columnName_RealName] = pNode.Name;
                            // For a Structure node the grid shows the executing assembly's name,
                            // while RealName and OriginalName keep the node's own name.
                            dr[columnName_ShownName] = ((pNode.Type == ArchiveObject.Structure) ?
                                                            System.Reflection.Assembly.GetExecutingAssembly().GetName().Name :
                                                            pNode.Name);
                            // OriginalName and OriginalDescription record the values at the time
                            // of adding. RemoveNode builds disk paths from OriginalName.
                            dr[columnName_OriginalName] = pNode.Name;
                            dr[columnName_Type] = pNode.Type;
                            dr[columnName_Description] = pNode.Description;
                            dr[columnName_OriginalDescription] = pNode.Description;
                            dr[columnName_Oversize] = pNode.Oversize;
                            dr[columnName_Status] = FormOperation.None;
                            dr[columnName_RepositoryNode] = pNode;
                            dr[columnName_MMISubNode] = RepositoryNode.GetMMIIcon_Standard(pNode.HasMMI);
                            dr[columnName_PlaylistSubNode] = RepositoryNode.GetPlaylistIcon_Standard(pNode.HasPlaylist);
                            dr[columnName_SetupSubNode] = RepositoryNode.GetSetupIcon_Standard(pNode.HasSetup);
                            // For a Package with a database, the second argument is true only when
                            // the map's LastEdited equals the database's LastEditTime, meaning
                            // CompareTo returns 0. Other types with a database pass false. Nodes
                            // without a database get the not-present icon with status Available.
                            if (pNode.HasDatabase)
                            {
                                if (pNode.Type == ArchiveObject.Package)
                                    dr[columnName_DatabaseSubNode] = RepositoryNode.GetDatabaseIcon_Standard(true, GigaTouchGlobal.CurrentRepositoryMap.LastEdited.CompareTo(pNode.NodeDatabase.LastEditTime) == 0, pNode.DatabaseStatus);
                                else
                                    dr[columnName_DatabaseSubNode] = RepositoryNode.GetDatabaseIcon_Standard(true, false, pNode.DatabaseStatus);
                            }
                            else
                            {
                                dr[columnName_DatabaseSubNode] = RepositoryNode.GetDatabaseIcon_Standard(false, false, DatabaseElementStatus.Available);
                            }
                            dr[columnName_PlanogramSubNode] = RepositoryNode.GetPlanogramIcon_Standard(pNode.HasPlanogram);
                            // Each title is looked up by using the column name as the localization
                            // key, and the result is upper-cased.
                            dr[columnName_MMISubNodeTitle] = Localization.LocalizationManager.GetString(columnName_MMISubNode).ToUpper();
                            dr[columnName_PlaylistSubNodeTitle] = Localization.LocalizationManager.GetString(columnName_PlaylistSubNode).ToUpper();
                            dr[columnName_SetupSubNodeTitle] = Localization.LocalizationManager.GetString(columnName_SetupSubNode).ToUpper();
                            dr[columnName_DatabaseSubNodeTitle] = Localization.LocalizationManager.GetString(columnName_DatabaseSubNode).ToUpper();
                            dr[columnName_PlanogramSubNodeTitle] = Localization.LocalizationManager.GetString(columnName_PlanogramSubNode).ToUpper();
                            dtRow.Rows.Add(dr);
                        }
                        #endregion
                        #region prendo il datatable del parent
                        // A new DataSet is created when the caller passes none, so the first node
                        // still has somewhere to go.
                        if (ds == null) ds = new DataSet();
                        // When no table exists for the parent key and the node is not a Structure,
                        // a Folder node built from the relative path's folder path and folder name
                        // is added first. That call recurses in the same way, so each missing
                        // ancestor is added to the map and saved, and then the parent lookup is
                        // repeated.
                        retCode = GetParentDataTableFromDataset(parentKey, ds, out dtParentRow);
                        if (retCode == RetCodes.Ok && dtParentRow == null && pNode.Type != ArchiveObject.Structure)
                        {
                            retCode = this.AddNode(new RepositoryNode(ArchiveObject.Folder, SystemUtil.GetFolderPath(pNode.RelativePath),
                                                                        SystemUtil.GetFolderName(pNode.RelativePath),
                                                                        false,
                                                                        false),
                                                    true, ref pAddedNodes, ref ds);
                            if (retCode == RetCodes.Ok)
                                retCode = GetParentDataTableFromDataset(parentKey, ds, out dtParentRow);
                        }
                        #endregion
                        // The table is added and the node is appended whatever the parent lookup
                        // returned. The relation is added only when that lookup returned Ok with a
                        // table.
                        ds.Tables.Add(dtRow);
                        pAddedNodes.Add(pNode);
                        if (retCode == RetCodes.Ok && dtParentRow != null)
                            ds.Relations.Add(new DataRelation(key, dtParentRow.Columns[columnName_Key], dtRow.Columns[columnName_ParentKey]));

                        // Only callers that pass pAddToMap true add the node to the map and save,
                        // once per node.
                        if (pAddToMap && retCode == RetCodes.Ok)
                        {
                            GigaTouchGlobal.CurrentRepositoryMap.Nodes.Add(pNode);
                            retCode = GigaTouchGlobal.CurrentRepositoryMap.Save(SaveMode.Overwrite);
                        }
                    }
                }
                else
                    retCode = RetCodes.Fail;
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Add a folder to the browser.
        /// nb. Change RedrawLayout argument to true only if the order of rows is changed in a 
        /// way that will make them appear not as last child.
        /// </summary>
        /// <param name="row">Row from which folder has to take the root path to add the folder.</param>
        /// <returns>the result of the operation.</returns>
        private RetCodes AddFolder(UltraGridRow row)
        {
            RetCodes retCode = RetCodes.Fail;
            string absolutePath = "";
            RepositoryNode fatherNode = null;
            RepositoryNode newNode = null;
            string newKey = "";

            try
            {
                this.errorMessages = new List<string>();
                // This setting records that an add-folder operation is in progress.
                this.formOperation = FormOperation.AddFolder;

                if (row != null && row.Cells.Count > 0)
                {
                    // A copy of the selected row's node is used as the template for the new
                    // folder, so the row's own node is not changed.
                    fatherNode = new RepositoryNode((RepositoryNode)row.Cells[columnName_RepositoryNode].Value);
                    // A Package row gives its own absolute path as the new folder's parent path,
                    // and other rows add their name to it. For example, a folder at "C:\Repo\"
                    // named "Docs" gives "C:\Repo\Docs", and a package at "C:\Repo\Pkg" gives
                    // "C:\Repo\Pkg".
                    absolutePath = (fatherNode.AbsolutePath.TrimEnd(new char[]{'\\'}) + "\\" + 
                                        ((fatherNode.Type == ArchiveObject.Package) ? "" : fatherNode.Name)).TrimEnd(new char[]{'\\'});
                    // An empty name makes the list AddNode generate a unique "NewFolder" name.
                    fatherNode.Name = "";
                    fatherNode.AbsolutePath = absolutePath;
                    fatherNode.ChangeNameIfNecessary = true;
                    fatherNode.Type = ArchiveObject.Folder;
                    fatherNode.Description = "";

                    // The node is added with layout redrawing and saved to the map, and the node
                    // that was added comes back through newNode.
                    retCode = this.AddNode(fatherNode, true, out newNode);
                }
                else
                    retCode = RetCodes.NoRowSelected;

                // NodeAlreadyExists is accepted here, but newNode is set only when AddNode returns
                // Ok. In that case no folder is created and the code stays NodeAlreadyExists.
                if (retCode == RetCodes.Ok || retCode == RetCodes.NodeAlreadyExists)
                {
                    if (newNode != null)
                        retCode = SystemUtil.CreateFolder(newNode.AbsolutePath + "\\" + newNode.Name, false);
                }
                if (retCode == RetCodes.Ok)
                {
                    // The row is looked up again by a key rebuilt as a Folder key, so it can be
                    // handed straight to RenameNode.
                    newKey = BuildKey(newNode.AbsolutePath, newNode.Name, ArchiveObject.Folder);
                    retCode = this.GetRow(newKey, out row);
                }
                if (retCode == RetCodes.Ok)
                    retCode = RenameNode(row);
                else
                {
                    // Any failure from the add, the folder creation or the lookup adds a problem
                    // line and a solution line derived from the code.
                    if (this.errorMessages == null)
                        this.errorMessages = new List<string>();

                    this.errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + RetCodesToString(retCode));
                    this.errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retCode) + Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }
        #endregion
    }
}
