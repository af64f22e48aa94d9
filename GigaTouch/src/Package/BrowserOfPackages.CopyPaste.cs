using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using GigaTouch.Localization;
using static GigaTouch.GigaTouchGlobal;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;

namespace GigaTouch.Package
{
    partial class BrowserOfPackages : UserControl
    {
        #region Funzioni di Copia/Incolla/Import/Export/Duplica/Rinomina

        /// <summary>
        /// Copia nel clipboard il nodo della riga passata ed evidenzia la riga.
        /// </summary>
        /// <returns>OK in caso di passaggio corretto. Se c'è un errore ritorna un codice.</returns>
        private RetCodes CopyNode(UltraGridRow row)
        {
            // Puts the row's RepositoryNode in the clipboard and marks the row. A null row, or one
            // without cells, gives NoRowSelected. On failure, Problem and Solution lines are
            // added, then the clipboard manager's own messages.
            RetCodes retVal = RetCodes.Fail;

            UltraGridRow progressRow = null;

            try
            {
                // resetto questa variabile
                errorMessages = new List<string>();

                StopLastOperation();

                if (row != null &&
                    row.Cells.Count > 0)
                {
                    retVal = ClipboardManager.CopyToClipboard((RepositoryNode)row.Cells[columnName_RepositoryNode].Value);
                    if (retVal == RetCodes.Ok)
                    {
                        // cambio il primo plan per evitare problemi in Cut o Duplica
                        if ((formOperation != FormOperation.Duplicate) &&
                            (formOperation != FormOperation.Export) &&
                            (formOperation != FormOperation.Copy))
                        {
                            // Duplicate and Export keep their mode, because DuplicateNode sets
                            // Duplicate and then copies through CopyNode. Any other mode, such as
                            // Cut or Rename, becomes Copy.
                            formOperation = FormOperation.Copy;
                        }
                        progressRow = row;
                        ActionActiveRowKey = (string)row.Cells[columnName_Key].Value;
                        // The row is marked with the current mode, which may be Duplicate or
                        // Export, not only Copy.
                        SetRowStatus(row, formOperation);
                        SetRowLayout(progressRow, true, false, CurrentRepositoryMap.LastEdited);
                    }
                }
                else
                {
                    retVal = RetCodes.NoRowSelected;
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            // Outside the try, so it runs on the exception path as well.
            EndWaiting();
            if (retVal != RetCodes.Ok)
            {
                if (errorMessages == null)
                {
                    errorMessages = new List<string>();
                }
                errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(retVal));
                errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retVal) + Environment.NewLine);
                errorMessages.AddRange(ClipboardManager.errorMessages);
            }



            return retVal;
        }

        /// <summary>
        /// Metodo che realizza il tutto in funzione delle variabili gia' inizializzate a monte.
        /// </summary>
        /// <returns>RetCodes con eventuale codice di errore.</returns>
        private RetCodes CopyNode(string mmiPath, string mmiName, string mmiVersion, string mmiDescription)
        {
            // errorMessages is not reset here, so failure lines are added to whatever the list
            // already holds.
            RetCodes retVal = RetCodes.Fail;

            UltraGridRow progressRow = null;

            try
            {
                // segnalo che e' in corso un'operazione
                BeginWaiting(LocalizationManager.GetString("cmdName_Copy"), LocalizationManager.GetString("CopyingMMI") + "..", false);

                StopLastOperation();

                // The clipboard gets a TripleString, not a RepositoryNode, so PasteNode does not
                // act on it. Example: path "C:\Repo", name "P" gives "C:\Repo\P".
                retVal = ClipboardManager.CopyToClipboard(new TripleString(mmiPath + "\\" + mmiName, mmiVersion, mmiDescription));
                if (retVal == RetCodes.Ok)
                {
                    // cambio il primo plan per evitare problemi in Cut o Duplica
                    if ((formOperation != FormOperation.Duplicate) &&
                        (formOperation != FormOperation.Export))
                    {
                        formOperation = FormOperation.Copy;
                    }
                    // The row is taken from lastSelectedRow, not from the arguments. It must be
                    // set; otherwise the exception ends in the catch with the clipboard already
                    // overwritten.
                    progressRow = lastSelectedRow;
                    ActionActiveRowKey = (string)lastSelectedRow.Cells[columnName_Key].Value;
                    SetRowStatus(lastSelectedRow, formOperation);
                    SetRowLayout(progressRow, true, false, CurrentRepositoryMap.LastEdited);
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            EndWaiting();
            if (retVal != RetCodes.Ok)
            {
                if (errorMessages == null)
                {
                    errorMessages = new List<string>();
                }
                errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(retVal));
                errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retVal) + Environment.NewLine);
                errorMessages.AddRange(ClipboardManager.errorMessages);
            }

            return retVal;
        }

        /// <summary>
        /// Mette nel clipboard il nodo della riga passata in modalita' Cut ed evidenzia la riga.
        /// </summary>
        /// <returns>OK in caso di passaggio corretto. Se c'è un errore ritorna un codice.</returns>
        private RetCodes CutNode(UltraGridRow row)
        {
            // Same as the row overload of CopyNode, but the mode becomes Cut, which PasteNode
            // reads to move instead of copy. Rename is the only mode kept.
            RetCodes retVal = RetCodes.Fail;

            UltraGridRow progressRow = null;

            try
            {
                // resetto questa variabile
                errorMessages = new List<string>();

                StopLastOperation();

                if (row != null &&
                    row.Cells.Count > 0)
                {
                    retVal = ClipboardManager.CopyToClipboard((RepositoryNode)row.Cells[columnName_RepositoryNode].Value);
                    if (retVal == RetCodes.Ok)
                    {
                        // cambio il primo plan per evitare problemi in Cut o Duplica
                        if (formOperation != FormOperation.Rename)
                        {
                            formOperation = FormOperation.Cut;
                        }
                        progressRow = row;
                        ActionActiveRowKey = (string)row.Cells[columnName_Key].Value;
                        SetRowStatus(row, formOperation);
                        SetRowLayout(progressRow, true, false, CurrentRepositoryMap.LastEdited);
                    }
                }
                else
                {
                    retVal = RetCodes.NoRowSelected;
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            EndWaiting();
            if (retVal != RetCodes.Ok)
            {
                if (errorMessages == null)
                {
                    errorMessages = new List<string>();
                }
                errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(retVal));
                errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retVal) + Environment.NewLine);
                errorMessages.AddRange(ClipboardManager.errorMessages);
            }

            return retVal;
        }

        /// <summary>
        /// Metodo che realizza il tutto in funzione delle variabili gia' inizializzate a monte.
        /// </summary>
        /// <returns>RetCodes con eventuale codice di errore.</returns>
        private RetCodes CutNode(string mmiPath, string mmiName, string mmiVersion, string mmiDescription)
        {
            RetCodes retVal = RetCodes.Fail;

            UltraGridRow progressRow = null;

            try
            {
                // segnalo che e' in corso un'operazione
                BeginWaiting(LocalizationManager.GetString("cmdName_Cut"), LocalizationManager.GetString("CuttingMMI") + "..", false);

                StopLastOperation();

                retVal = ClipboardManager.CopyToClipboard(new TripleString(mmiPath + "\\" + mmiName, mmiVersion, mmiDescription));
                if (retVal == RetCodes.Ok)
                {
                    // cambio il primo plan per evitare problemi in Cut o Duplica
                    if (formOperation != FormOperation.Rename)
                    {
                        formOperation = FormOperation.Cut;
                    }
                    progressRow = lastSelectedRow;
                    // The active key here is the selected row's ParentKey, while the row overload
                    // uses the row's own Key.
                    ActionActiveRowKey = (string)lastSelectedRow.Cells[columnName_ParentKey].Value;
                    SetRowStatus(lastSelectedRow, formOperation);
                    SetRowLayout(progressRow, true, false, CurrentRepositoryMap.LastEdited);
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            EndWaiting();
            if (retVal != RetCodes.Ok)
            {
                if (errorMessages == null)
                {
                    errorMessages = new List<string>();
                }
                errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(retVal));
                errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retVal) + Environment.NewLine);
                errorMessages.AddRange(ClipboardManager.errorMessages);
            }

            return retVal;
        }

        /// <summary>
        /// Metodo che realizza il tutto in funzione delle variabili gia' inizializzate a monte.
        /// </summary>
        /// <returns>RetCodes con eventuale codice di errore.</returns>
        private RetCodes PasteNode(UltraGridRow row)
        {
            //Param message by the method
            RetCodes retVal = RetCodes.Ok;

            //Object in clipboard
            Object localObject = null;

            //RepositoryNode in clipboard
            RepositoryNode localMMIRepositoryNode = null;

            //I sottoalbero di quel nodo
            List<RepositoryNode> localSubtreeListRepositoryNode = null;

            /*
             * In RowLocalContentRepositoryNode is stored the row content
             * nella quale effettuare l'incolla
             */
            RepositoryNode localContentRepositoryNode = null;

            //Local riga di tabella contenente il nuovo nodo
            UltraGridRow localRow = null;

            //Used to get the new key of the repo node
            string pastedKey = "";

            //Used to get the original key of the repo node
            string cuttedKey = "";

            //Used to rename the new pasted node
            bool renameLastKeyValue = false;

            //used to change sub node destination
            string newRelativePath = "";

            //in caso di operazioni di tipo cut and paste su stesso livello verrà mostrato un messaggio di errore.
            try
            {
                // controllo se esiste qualcosa da incollare
                errorMessages = new List<string>();
                // The order is: update the repository and redraw, copy or move the folder on disk,
                // rename the package files, then clear the old row's mark and select the new row.
                // In any mode other than Copy or Cut the repository is updated but the disk step
                // does nothing.
                localObject = ClipboardManager.PasteFromClipboard();
                // An empty clipboard gives NoItemToPaste. Any object other than a RepositoryNode,
                // such as the TripleString put there by the path overloads, makes the method
                // return Ok without changing anything.
                if (localObject == null)
                {
                    retVal = RetCodes.NoItemToPaste;
                }

                //Devo controllare che quello che ho in clipboard sia un MMI (il clipboard manager
                //infatti puo' contenere oggetti di tipo TripleString che rappresenta un'import in corso
                if ((retVal == RetCodes.Ok) &&
                    (localObject.GetType().Name.ToUpperInvariant() == "REPOSITORYNODE"))
                {
                    //controllo che esista qualche riga con un qualsiasi valore in pagina MMI.
                    if ((row != null &&
                        row.Cells.Count > 0))
                    {
                        //trovo in ObjectList il nodo selezionato e mi riprendo le caratteristiche
                        //del nodo di repository relativo al nodo selezionato.
                        localContentRepositoryNode = (RepositoryNode)row.Cells[columnName_RepositoryNode].Value;
                        localMMIRepositoryNode = (RepositoryNode)localObject;
                        //uso LocalMMIRepositoryNode per confrontarmi con le strutture di tipo Repository node utilizzate dalla funzione AddNode
                        RepositoryNode addNodeTmp = new RepositoryNode(localMMIRepositoryNode);
                        //Ne salvo la chiave
                        cuttedKey = BuildKey(addNodeTmp.AbsolutePath, addNodeTmp.Name, addNodeTmp.Type);
                        // The destination path comes from the target row. When that row is a
                        // Folder, its real name is added so the node lands inside it. Example: row
                        // path "A", real name "F" gives "A\F". For any other row type the node
                        // lands beside the target.
                        addNodeTmp.RelativePath = (string)row.Cells[columnName_RelativePath].Value;

                        //if the row represent a structure, not a folder node i add the data name object
                        if ((ArchiveObject)row.Cells[columnName_Type].Value == ArchiveObject.Folder)
                        {
                            addNodeTmp.RelativePath = addNodeTmp.RelativePath + "\\" + (string)row.Cells[columnName_RealName].Value;
                        }

                        //Ne cerco la chiave
                        pastedKey = BuildKey(addNodeTmp.AbsolutePath, addNodeTmp.Name, addNodeTmp.Type);
                        // pastedKey is built after RelativePath is set and is compared with
                        // cuttedKey, built before it, to catch a paste onto the node's own place.
                        retVal = IsKeyShortEnough(pastedKey, true);

                        if (retVal == RetCodes.Ok)
                        {
                            if (pastedKey == cuttedKey)
                            {
                                if (formOperation == FormOperation.Cut)
                                {
                                    // Cutting onto the same place is refused. A Copy there clears
                                    // Name, so AddNode gets an empty name and the pasted row is
                                    // opened for renaming at the end.
                                    retVal = RetCodes.CutPasteSameLocation;
                                }
                                else
                                {
                                    addNodeTmp.Name = "";
                                    renameLastKeyValue = true;
                                }
                            }
                            else
                            {
                                //Ne cerco la riga corrispondente
                                GetRow(pastedKey, out localRow);
                                //se la localRow esiste 
                                if (localRow != null)
                                {
                                    // A row already on the destination key is a name clash. It is
                                    // handled like a copy onto itself: empty name, then rename.
                                    addNodeTmp.Name = "";
                                    renameLastKeyValue = true;
                                }
                            }
                        }
                        /*
                         * Se siamo in cut and paste dobbiamo mettere in copia lo stesso nodo, ma bisogna controllare che il
                         * percorso di destinazione non sia all'interno di quello che ho in CUT.
                         * pastedKey: key del nodo dove incollo
                         * cuttedKey: key del nodo che ho in clipboard
                         */
                        if (retVal == RetCodes.Ok &&
                            formOperation == FormOperation.Cut)
                        {
                            // ottengo la lista dei nodi sottostanti
                            retVal = GetNodeSubtree(cuttedKey, out localSubtreeListRepositoryNode);

                            if (retVal == RetCodes.Ok)
                            {
                                if (localSubtreeListRepositoryNode != null)
                                {
                                    // aggiorno i campi con il replace
                                    foreach (RepositoryNode tempNode in localSubtreeListRepositoryNode)
                                    {
                                        if (tempNode.Equals(localContentRepositoryNode))
                                        {
                                            retVal = RetCodes.CutPasteSubLocation;
                                        }
                                    }
                                }
                            }
                        }

                        if (retVal == RetCodes.Ok)
                        {
                            // se cut allora rimuovo altrimenti li prendo dal repository
                            if (formOperation == FormOperation.Cut)
                            {
                                // On Cut, RemoveNode takes the node out of the repository and
                                // returns its subtree in the same list, which the walk below adds
                                // back under the new path. On Copy the subtree is only read.
                                retVal = RemoveNode(localMMIRepositoryNode, out localSubtreeListRepositoryNode);

                            }
                            else
                            {
                                //Carico il sottoalbero con root il nodo da copiare 
                                retVal = GetNodeSubtree(cuttedKey, out localSubtreeListRepositoryNode);
                            }
                        }


                        if (retVal == RetCodes.Ok)
                        {
                            if (localSubtreeListRepositoryNode != null)
                            {
                                // aggiorno i campi con il replace
                                for (int i = localSubtreeListRepositoryNode.Count - 1; i >= 0; i--)
                                {
                                    if (localSubtreeListRepositoryNode[i].Equals(localMMIRepositoryNode))
                                    {
                                        retVal = AddNode(addNodeTmp, false, out addNodeTmp);
                                    }
                                    else
                                    {
                                        // chiudo il primo sottostringa
                                        if (addNodeTmp.RelativePath == "")
                                        {
                                            // This keeps the part of the child's path after the
                                            // source prefix. Example: source RelativePath "A",
                                            // Name "P", child "A\P\X". The prefix "A\P" has length
                                            // 3, the tail is "\X", and with destination
                                            // RelativePath "" and Name "Q" the result is "Q\X".
                                            // Every child path must start with that prefix.
                                            newRelativePath = addNodeTmp.Name + localSubtreeListRepositoryNode[i].RelativePath.Substring((localMMIRepositoryNode.RelativePath
                                                + (localMMIRepositoryNode.RelativePath != "" ? @"\" : "")
                                                + localMMIRepositoryNode.Name).Length);
                                        }
                                        else
                                        {
                                            // Same tail with a non-empty destination path.
                                            // Destination RelativePath "D", Name "Q", child
                                            // "A\P\X" gives "D\Q\X".
                                            newRelativePath = addNodeTmp.RelativePath + "\\" + addNodeTmp.Name + localSubtreeListRepositoryNode[i].RelativePath.Substring((localMMIRepositoryNode.RelativePath
                                                + (localMMIRepositoryNode.RelativePath != "" ? @"\" : "")
                                                + localMMIRepositoryNode.Name).Length);
                                        }
                                        // A copy pastes new nodes, as for the copied node itself: the source's children
                                        // keep their place in the map.
                                        if (formOperation != FormOperation.Cut)
                                        {
                                            localSubtreeListRepositoryNode[i] = new RepositoryNode(localSubtreeListRepositoryNode[i]);
                                        }
                                        localSubtreeListRepositoryNode[i].RelativePath = newRelativePath;
                                        retVal = AddNode(localSubtreeListRepositoryNode[i], false);
                                    }
                                    // break first pass on activerepo add 
                                    if (retVal != RetCodes.Ok)
                                    {
                                        // The first failing AddNode ends the walk. Entries already
                                        // added are not taken out again, and RedrawLayout still
                                        // runs.
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                retVal = AddNode(addNodeTmp, false, out addNodeTmp);
                            }
                            // aggiorno la lista
                            RedrawLayout();

                            /*
                             * chiave dove ho incollato
                             */
                            pastedKey = BuildKey(addNodeTmp.AbsolutePath, addNodeTmp.Name, addNodeTmp.Type);
                        }
                        // pastedKey was rebuilt from the node AddNode returned, so the row lookup
                        // below uses the final name, not the empty one.
                        if (retVal == RetCodes.Ok)
                        {
                            // Copio fisicamente il/i MMI nella nuova destinazione
                            switch (formOperation)
                            {
                                case FormOperation.Copy:
                                    // CopyFolder takes the destination path, the source path, the
                                    // destination name and then the source name. MoveFolder takes
                                    // the full destination folder first and the full source
                                    // second.
                                    retVal = SystemUtil.CopyFolder(addNodeTmp.AbsolutePath, localMMIRepositoryNode.AbsolutePath, addNodeTmp.Name, localMMIRepositoryNode.Name, true);
                                    break;
                                case FormOperation.Cut:
                                    // TrimEnd keeps a path that already ends in a backslash from
                                    // getting a doubled separator. Example: "C:\Repo\" with "Q"
                                    // gives "C:\Repo\Q".
                                    retVal = SystemUtil.MoveFolder(addNodeTmp.AbsolutePath.TrimEnd('\\') + "\\" + addNodeTmp.Name, localMMIRepositoryNode.AbsolutePath.TrimEnd('\\') + "\\" + localMMIRepositoryNode.Name, true);
                                    break;
                                default:
                                    break;
                            }
                            if (retVal == RetCodes.Ok && addNodeTmp.Type == ArchiveObject.Package)
                            {
                                // Only a Package has its data and settings files renamed to the
                                // new name. Example: source "P", destination "Q" turns "P.bin"
                                // into "Q.bin" and "P_SettingsMMI.bin" into "Q_SettingsMMI.bin". A
                                // missing file is skipped, not reported.
                                if (File.Exists(addNodeTmp.AbsolutePath + "\\" + addNodeTmp.Name + "\\" + localMMIRepositoryNode.Name + ".bin"))
                                {
                                    retVal = SystemUtil.RenameFile(addNodeTmp.AbsolutePath + "\\" + addNodeTmp.Name, addNodeTmp.Name + ".bin", localMMIRepositoryNode.Name + ".bin", false);
                                }
                                if (retVal == RetCodes.Ok && File.Exists(addNodeTmp.AbsolutePath + "\\" + addNodeTmp.Name + "\\" + localMMIRepositoryNode.Name + "_SettingsMMI.bin"))
                                {
                                    retVal = SystemUtil.RenameFile(addNodeTmp.AbsolutePath + "\\" + addNodeTmp.Name, addNodeTmp.Name + "_SettingsMMI.bin", localMMIRepositoryNode.Name + "_SettingsMMI.bin", false);
                                }
                            }
                        }
                        if (retVal == RetCodes.Ok)
                        {
                            // Resetto rowStatus a None su cutted row
                            GetRow(cuttedKey, out localRow);
                            // The result of the lookup is not checked; a missing row is just
                            // skipped when the mark is cleared.
                            if (localRow != null &&
                                localRow.Cells.Count > 0)
                            {
                                SetRowStatus(localRow, FormOperation.None);
                                UnSelect();
                            }

                            // Evidenzio la riga con l'MMI appena incollato
                            retVal = GetRow(pastedKey, out localRow);
                            // The mode and the clipboard are reset only when the pasted row is
                            // found. After the clipboard is cleared, a second paste gives
                            // NoItemToPaste.
                            if (retVal == RetCodes.Ok &&
                                localRow != null)
                            {
                                // Resetto rowStatus
                                formOperation = FormOperation.None;

                                // Resetto la clipboard
                                ClipboardManager.Clear();

                                // MMI in clipboard (se il nodo paste and cut e il nodo di destinazione è lo stesso del nodo dove incollo non faccio niente
                                retVal = SelectNode(localRow);
                                if (retVal == RetCodes.Ok)
                                {
                                    if (renameLastKeyValue)
                                    {
                                        // The rename is opened only when the name was cleared
                                        // because of a clash or a copy onto the same place.
                                        retVal = RenameNode(localRow);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        retVal = RetCodes.NoRowSelected;
                    }
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            if (retVal != RetCodes.Ok)
            {
                if (errorMessages == null)
                {
                    errorMessages = new List<string>();
                }
                // Solution is inserted before Problem, both at index 0, so the list reads Problem,
                // Solution, then any messages gathered during the operation.
                errorMessages.Insert(0, DefaultString_Solution + ": " + RetCodesToSolution(retVal) + Environment.NewLine);
                errorMessages.Insert(0, DefaultString_Problem + ": " + RetCodesToString(retVal));
            }
            return retVal;

        }

        /// <summary>
        /// Funzione che duplica un nodo passandogli il nodo grid.
        /// </summary>
        /// <param name="pRow">la riga su cui duplicare il nodo</param>
        /// <returns>Ok se non ci sono problemi.</returns>
        public RetCodes DuplicateNode(UltraGridRow pRow)
        {
            // Duplicates the row's node in the repository and on disk, then selects the copy and
            // opens it for renaming. Unlike the other operations, no Problem or Solution lines are
            // added here; the caller gets only the code.
            errorMessages = null;

            //Param message by the method
            RetCodes retVal = RetCodes.Ok;

            //RepositoryNode del nodo selezionato
            RepositoryNode localSourceNode = null;

            //I sottoalbero di quel nodo
            List<RepositoryNode> localSubtreeListRepositoryNode = null;

            //Local destination repositoryNode, duplicated
            RepositoryNode localDestinationNode = null;

            //Riga di tabella contenente il nodo da duplicare e nuova riga dove incollare
            UltraGridRow localRow = null;

            //Destination key, used to mark the pasted key with white color
            string destinationKey = "";

            //Source Key, used to remove yellow background of pasted key
            string sourceKey = "";

            //used to change sub node destination
            string newRelativePath = "";

            //in caso di operazioni di tipo cut and paste su stesso livello verrà mostrato un messaggio di errore.
            try
            {
                // resetto questa variabile
                errorMessages = new List<string>();
                // Duplicate is set before any check and reset to None only on success. After a
                // failure the mode stays Duplicate, which CopyNode then keeps.
                formOperation = FormOperation.Duplicate;

                //controllo che esista qualche riga con un qualsiasi valore in pagina MMI.
                if (pRow != null &&
                    pRow.Cells.Count > 0)
                {
                    BeginWaiting(LocalizationManager.GetString("cmdName_Duplicate"), LocalizationManager.GetString("Duplicating") + "..", true);

                    //trovo in ObjectList il nodo selezionato e mi riprendo le caratteristiche
                    //del nodo di repository relativo al nodo selezionato.
                    localSourceNode = (RepositoryNode)pRow.Cells[columnName_RepositoryNode].Value;

                    localDestinationNode = new RepositoryNode(localSourceNode);
                    //Salvo la key di source
                    sourceKey = BuildKey(localSourceNode.AbsolutePath, localSourceNode.Name, localSourceNode.Type);

                    // The copy goes beside the source, or inside it when the row is a Structure.
                    // Example: path "A" with real name "S" gives "A\S".
                    localDestinationNode.RelativePath = (string)pRow.Cells[columnName_RelativePath].Value;

                    //if the row represent a structure, not a folder node i add the data name object
                    if ((ArchiveObject)pRow.Cells[columnName_Type].Value == ArchiveObject.Structure)
                    {
                        localDestinationNode.RelativePath = localDestinationNode.RelativePath + "\\" + (string)pRow.Cells[columnName_RealName].Value;
                    }


                    //Salvo la key di destination
                    destinationKey = BuildKey(localDestinationNode.AbsolutePath, localDestinationNode.Name, localDestinationNode.Type);
                    // Controllo che non superi 400 caratteri
                    retVal = IsKeyShortEnough(destinationKey, true);


                    // Ricerco la riga corrispondente
                    if (retVal == RetCodes.Ok)
                    {

                        // Aggiungo un nuovo nome per creare una nuova key
                        //Vado a mettere vuoto il nome del nuovo nodo inserito.
                        localDestinationNode.Description = LocalizationManager.GetString("DuplicationSource") + " " + localDestinationNode.Name + " - " +
                                LocalizationManager.GetString("DuplicationTime") + ": " + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
                        // The description records the source name and the current date and time in
                        // the current culture's short formats. The name is always cleared, so the
                        // copy is always opened for renaming.
                        localDestinationNode.Name = "";


                        // aggiungo sotto il nuovo percorso aggiungo al sottoalbero li setto il nuovo path e lo aggiungo
                        // ottengo la lista dei nodi sottostanti
                        retVal = GetNodeSubtree(sourceKey, out localSubtreeListRepositoryNode);
                    }

                    if (retVal == RetCodes.Ok)
                    {
                        if (localSubtreeListRepositoryNode != null)
                        {
                            // aggiorno i campi con il replace
                            for (int i = localSubtreeListRepositoryNode.Count - 1; i >= 0; i--)
                            {
                                // The root entry gives localDestinationNode its final name through
                                // AddNode before the children build their paths from it.
                                if (localSubtreeListRepositoryNode[i].Equals(localSourceNode))
                                {
                                    retVal = AddNode(localDestinationNode, false, out localDestinationNode);
                                }
                                else
                                {
                                    // chiudo il primo sottostringa
                                    if (localDestinationNode.RelativePath == "")
                                    {
                                        newRelativePath = localDestinationNode.Name + localSubtreeListRepositoryNode[i].RelativePath.Substring((localSourceNode.RelativePath + (localSourceNode.RelativePath != "" ? @"\" : "") + localSourceNode.Name).Length);
                                    }
                                    else
                                    {
                                        newRelativePath = localDestinationNode.RelativePath + "\\" + localDestinationNode.Name + localSubtreeListRepositoryNode[i].RelativePath.Substring((localSourceNode.RelativePath + (localSourceNode.RelativePath != "" ? @"\" : "") + localSourceNode.Name).Length);
                                    }
                                    // A duplicate adds new nodes, as for the duplicated node itself: the source's children
                                    // keep their place in the map.
                                    localSubtreeListRepositoryNode[i] = new RepositoryNode(localSubtreeListRepositoryNode[i]);
                                    localSubtreeListRepositoryNode[i].RelativePath = newRelativePath;
                                    retVal = AddNode(localSubtreeListRepositoryNode[i], false);
                                }
                                // break first pass on activerepo add 
                                if (retVal != RetCodes.Ok)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            retVal = AddNode(localDestinationNode, false, out localDestinationNode);
                        }
                        // aggiorno la lista
                        RedrawLayout();



                        //Aggiorno la chiave, quella di destinazione
                        destinationKey = BuildKey(localDestinationNode.AbsolutePath, localDestinationNode.Name, localDestinationNode.Type);


                    }

                    if (retVal == RetCodes.Ok)
                    {
                        // Copio fisicamente il/i MMI nella nuova destinazione
                        retVal = SystemUtil.CopyFolder(localDestinationNode.AbsolutePath, localSourceNode.AbsolutePath, localDestinationNode.Name, localSourceNode.Name, true);
                        // Package files are renamed from the source name to the new one, as in
                        // PasteNode.
                        if (retVal == RetCodes.Ok && localDestinationNode.Type == ArchiveObject.Package)
                        {
                            if (File.Exists(localDestinationNode.AbsolutePath + "\\" + localDestinationNode.Name + "\\" + localSourceNode.Name + ".bin"))
                            {
                                retVal = SystemUtil.RenameFile(localDestinationNode.AbsolutePath + "\\" + localDestinationNode.Name, localDestinationNode.Name + ".bin", localSourceNode.Name + ".bin", false);
                            }
                            if (retVal == RetCodes.Ok && File.Exists(localDestinationNode.AbsolutePath + "\\" + localDestinationNode.Name + "\\" + localSourceNode.Name + "_SettingsMMI.bin"))
                            {
                                retVal = SystemUtil.RenameFile(localDestinationNode.AbsolutePath + "\\" + localDestinationNode.Name, localDestinationNode.Name + "_SettingsMMI.bin", localSourceNode.Name + "_SettingsMMI.bin", false);
                            }
                        }
                    }
                    if (retVal == RetCodes.Ok)
                    {
                        // Resetto rowStatus a None
                        retVal = GetRow(sourceKey, out localRow);
                        // The status of the source lookup is overwritten by the destination lookup
                        // below.
                        if (localRow != null &&
                            localRow.Cells.Count > 0)
                        {
                            SetRowStatus(localRow, FormOperation.None);
                            UnSelect();
                        }

                        // Evidenzio la riga con l'MMI appena incollato
                        retVal = GetRow(destinationKey, out localRow);
                        if (retVal == RetCodes.Ok &&
                            localRow != null &&
                            localRow.Cells.Count > 0)
                        {
                            // Resetto rowStatus
                            formOperation = FormOperation.None;

                            // MMI in clipboard
                            retVal = SelectNode(localRow);
                            if (retVal == RetCodes.Ok)
                            {
                                retVal = RenameNode(localRow);
                            }
                        }

                    }

                }
                else
                {
                    retVal = RetCodes.NoRowSelected;
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            EndWaiting();

            return retVal;
        }

        private RetCodes DuplicateNode(string pPath, string pName, string pVersion, string pDescription)
        {
            // Setting Duplicate first makes CopyNode keep that mode instead of switching to Copy.
            // Paste runs only when the clipboard copy succeeded.
            RetCodes retVal = RetCodes.Fail;
            try
            {
                // set formOperation
                formOperation = FormOperation.Duplicate;

                // copy data in clipboard
                retVal = CopyNode(pPath, pName, pVersion, pDescription);
                if (retVal == RetCodes.Ok)
                {
                    // paste data
                    retVal = Paste();
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            return retVal;
        }


        /// <summary>
        /// Funzione che muove un nodo passandogli il nodo grid.
        /// </summary>
        /// <param name="pSourceNode">sourceNode</param>
        /// <param name="pDestinationNode">destionation node</param>
        /// <returns>Ok se non ci sono problemi.</returns>
        private RetCodes MoveNode(RepositoryNode pSourceNode, RepositoryNode pDestinationNode)
        {
            // Moves pSourceNode under pDestinationNode. The repository is updated first, then the
            // folder on disk. A null argument gives NoSourceMMI.
            errorMessages = null;

            //Param message by the method
            RetCodes retVal = RetCodes.Ok;

            //I sottoalbero di quel nodo
            List<RepositoryNode> localSubtreeListRepositoryNode = null;

            //Local destination repositoryNode, duplicated
            RepositoryNode destinationNodeTMP = null;

            //Riga di tabella contenente il nodo da duplicare e nuova riga dove incollare
            UltraGridRow localRow = null;

            //Destination key, used to mark the pasted key with white color
            string destinationKey = "";

            //Source Key, used to remove yellow background of pasted key
            string sourceKey = "";

            //used to change sub node destination
            string newRelativePath = "";

            bool renameLastKeyValue = false;

            //in caso di operazioni di tipo cut and paste su stesso livello verrà mostrato un messaggio di errore.
            try
            {
                // resetto questa variabile
                errorMessages = new List<string>();

                if (pSourceNode != null &&
                    pDestinationNode != null)
                {
                    BeginWaiting(LocalizationManager.GetString("cmdName_Move"), LocalizationManager.GetString("Moving") + "..", true);

                    // A name ending in "bin" goes through GetFileName_noExt before the source and
                    // destination keys are built, so both keys are made the same way and can be
                    // compared.
                    destinationNodeTMP = new RepositoryNode(pSourceNode);
                    //Salvo la key di source
                    sourceKey = BuildKey(pSourceNode.AbsolutePath, pSourceNode.Name.EndsWith("bin") ? SystemUtil.GetFileName_noExt(pSourceNode.Name) : pSourceNode.Name, pSourceNode.Type);

                    destinationNodeTMP.RelativePath = pDestinationNode.RelativePath;

                    //if the row represent a structure, not a folder node i add the data name object
                    if (pDestinationNode.Type == ArchiveObject.Folder)
                    {
                        // The separator is added only when the path is not empty. Example: "" with
                        // "F" gives "F", and "A" with "F" gives "A\F".
                        destinationNodeTMP.RelativePath = destinationNodeTMP.RelativePath + (destinationNodeTMP.RelativePath != "" ? @"\" : "") + pDestinationNode.Name;
                    }


                    //Salvo la key di destination
                    destinationKey = BuildKey(destinationNodeTMP.AbsolutePath, destinationNodeTMP.Name.EndsWith("bin") ? SystemUtil.GetFileName_noExt(destinationNodeTMP.Name) : destinationNodeTMP.Name, destinationNodeTMP.Type);
                    // Controllo che non superi 400 caratteri
                    retVal = IsKeyShortEnough(destinationKey, true);


                    // Ricerco la riga corrispondente
                    if (retVal == RetCodes.Ok)
                    {
                        //se la destinKey e la source key sono diverse facendo questo move modifico il source node per aggiungere il name dopo
                        //in altra maniera sporco totalmente va in errore.
                        if (destinationKey == sourceKey)
                        {
                            retVal = RetCodes.MoveOnSameLocation;
                        }
                        else
                        {
                            GetRow(destinationKey, out localRow);
                            //se la localRow esiste 
                            if (localRow != null &&
                                localRow.Cells.Count > 0)
                            {
                                // A row already on the destination key is a name clash: the name
                                // is cleared, and the moved row is opened for renaming after it is
                                // selected.
                                destinationNodeTMP.Name = "";
                                renameLastKeyValue = true;
                            }
                        }
                    }
                    if (retVal == RetCodes.Ok)
                    {
                        // ottengo la lista dei nodi sottostanti
                        retVal = GetNodeSubtree(sourceKey, out localSubtreeListRepositoryNode);

                        if (retVal == RetCodes.Ok)
                        {
                            if (localSubtreeListRepositoryNode != null)
                            {
                                // aggiorno i campi con il replace
                                foreach (RepositoryNode tempNode in localSubtreeListRepositoryNode)
                                {
                                    // A destination inside the moved subtree would move a folder
                                    // into itself, so it gives MoveOnSubLocation.
                                    if (tempNode.Equals(pDestinationNode))
                                    {
                                        retVal = RetCodes.MoveOnSubLocation;
                                    }
                                }
                            }
                        }
                    }
                    if (retVal == RetCodes.Ok)
                    {
                        // The list from RemoveNode replaces the one from GetNodeSubtree and is the
                        // one added back below.
                        retVal = RemoveNode(pSourceNode, out localSubtreeListRepositoryNode);
                    }

                    if (retVal == RetCodes.Ok)
                    {
                        if (localSubtreeListRepositoryNode != null)
                        {
                            // aggiorno i campi con il replace
                            for (int i = localSubtreeListRepositoryNode.Count - 1; i >= 0; i--)
                            {
                                //se il repositoryNode è uguale a quello della source lo aggiungo il nodo
                                if (localSubtreeListRepositoryNode[i].Equals(pSourceNode))
                                {
                                    retVal = AddNode(destinationNodeTMP, false, out destinationNodeTMP);
                                }
                                else
                                {
                                    // chiudo il primo sottostringa
                                    if (destinationNodeTMP.RelativePath == "")
                                    {
                                        newRelativePath = destinationNodeTMP.Name + localSubtreeListRepositoryNode[i].RelativePath.Substring((pSourceNode.RelativePath + (pSourceNode.RelativePath != "" ? "\\" : "") + pSourceNode.Name).Length);
                                    }
                                    else
                                    {
                                        newRelativePath = destinationNodeTMP.RelativePath + "\\" + destinationNodeTMP.Name + localSubtreeListRepositoryNode[i].RelativePath.Substring((pSourceNode.RelativePath + (pSourceNode.RelativePath != "" ? "\\" : "") + pSourceNode.Name).Length);
                                    }
                                    localSubtreeListRepositoryNode[i].RelativePath = newRelativePath;
                                    retVal = AddNode(localSubtreeListRepositoryNode[i], false);
                                }
                                // break first pass on activerepo add 
                                if (retVal != RetCodes.Ok)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            retVal = AddNode(destinationNodeTMP, false, out destinationNodeTMP);
                        }
                        // aggiorno la lista
                        RedrawLayout();



                        //Aggiorno la chiave, quella di destinazione
                        destinationKey = BuildKey(destinationNodeTMP.AbsolutePath, destinationNodeTMP.Name, destinationNodeTMP.Type);


                    }

                    // operazioni fisiche di move

                    //copio la cartella da quella di source a destination.
                    if (retVal == RetCodes.Ok)
                    {
                        // If the move fails, the folder is copied instead, the package files are
                        // renamed, and the source is deleted. The error code from MoveFolder is
                        // not kept.
                        retVal = SystemUtil.MoveFolder(destinationNodeTMP.AbsolutePath + "\\" + destinationNodeTMP.Name, pSourceNode.AbsolutePath + "\\" + pSourceNode.Name, true);
                        //se retVal è Ok
                        if (retVal == RetCodes.Ok)
                        {
                            if (destinationNodeTMP.Type == ArchiveObject.Package)
                            {
                                if (File.Exists(destinationNodeTMP.AbsolutePath + "\\" + destinationNodeTMP.Name + "\\" + pSourceNode.Name + ".bin"))
                                {
                                    retVal = SystemUtil.RenameFile(destinationNodeTMP.AbsolutePath + "\\" + destinationNodeTMP.Name, destinationNodeTMP.Name + ".bin", pSourceNode.Name + ".bin", false);
                                }
                                if (retVal == RetCodes.Ok && File.Exists(destinationNodeTMP.AbsolutePath + "\\" + destinationNodeTMP.Name + "\\" + pSourceNode.Name + "_SettingsMMI.bin"))
                                {
                                    retVal = SystemUtil.RenameFile(destinationNodeTMP.AbsolutePath + "\\" + destinationNodeTMP.Name, destinationNodeTMP.Name + "_SettingsMMI.bin", pSourceNode.Name + "_SettingsMMI.bin", false);
                                }
                            }
                        }//altrimenti se c'è qualche errore faccio il copia incolla 
                        else
                        {
                            retVal = SystemUtil.CopyFolder(destinationNodeTMP.AbsolutePath, pSourceNode.AbsolutePath, destinationNodeTMP.Name, pSourceNode.Name, true);
                            if (retVal == RetCodes.Ok && destinationNodeTMP.Type == ArchiveObject.Package)
                            {
                                if (File.Exists(destinationNodeTMP.AbsolutePath + "\\" + destinationNodeTMP.Name + "\\" + pSourceNode.Name + ".bin"))
                                {
                                    retVal = SystemUtil.RenameFile(destinationNodeTMP.AbsolutePath + "\\" + destinationNodeTMP.Name, destinationNodeTMP.Name + ".bin", pSourceNode.Name + ".bin", false);
                                }
                                if (retVal == RetCodes.Ok && File.Exists(destinationNodeTMP.AbsolutePath + "\\" + destinationNodeTMP.Name + "\\" + pSourceNode.Name + "_SettingsMMI.bin"))
                                {
                                    retVal = SystemUtil.RenameFile(destinationNodeTMP.AbsolutePath + "\\" + destinationNodeTMP.Name, destinationNodeTMP.Name + "_SettingsMMI.bin", pSourceNode.Name + "_SettingsMMI.bin", false);
                                }
                            }
                            //if retVal is OK and moved. deleting source folder
                            if (retVal == RetCodes.Ok)
                            {
                                // The source folder is deleted only when the copy and both renames
                                // succeeded.
                                retVal = SystemUtil.DeleteFolder(pSourceNode.AbsolutePath + "\\" + pSourceNode.Name, true);
                            }
                        }


                    }
                    if (retVal == RetCodes.Ok)
                    {
                        // Resetto rowStatus a None su source
                        GetRow(sourceKey, out localRow);
                        if (localRow != null &&
                            localRow.Cells.Count > 0)
                        {
                            SetRowStatus(localRow, FormOperation.None);
                            UnSelect();
                        }

                        // Evidenzio la riga con l'MMI appena incollato
                        retVal = GetRow(destinationKey, out localRow);
                        if (retVal == RetCodes.Ok &&
                            localRow != null &&
                            localRow.Cells.Count > 0)
                        {
                            // Resetto rowStatus
                            formOperation = FormOperation.None;

                            // Resetto la clipboard
                            ClipboardManager.Clear();

                            // MMI in clipboard
                            retVal = SelectNode(localRow);
                            if (retVal == RetCodes.Ok)
                            {
                                if (renameLastKeyValue)
                                {
                                    retVal = RenameNode(localRow);
                                }
                            }
                        }

                    }



                }
                else
                {
                    retVal = RetCodes.NoSourceMMI;
                }
            }
            catch (Exception ex)
            {
                retVal = WriteException(ex);
            }

            // Outside the try, so it runs on success and on the exception path as well.
            EndWaiting();
            if (retVal != RetCodes.Ok)
            {
                if (errorMessages == null)
                {
                    errorMessages = new List<string>();
                }
                errorMessages.Add(DefaultString_Problem + ": " + RetCodesToString(retVal));
                errorMessages.Add(DefaultString_Solution + ": " + RetCodesToSolution(retVal) + Environment.NewLine);

                // On failure the popup is shown here and the list is cleared.
                // FailButMessageAlreadyShown tells the caller not to show it again.
                GTGlobal.PopupManager.ShowMessagePopup(ownerForMessages,
                                LocalizationManager.GetString("cmdName_SelectionDrag"), errorMessages, true);
                errorMessages = null;
                retVal = RetCodes.FailButMessageAlreadyShown;
            }

            return retVal;
        }

        #endregion
    }

}
