/*
 * Reads picture, brand, triad and lock details from the active row or cell of the grdSelections
 * grid, and writes a triad-edited flag back into it. Every method works off grdSelections together
 * with the columnName_* keys, and the ExtractPicture readers also check editorOperation. The
 * parameterless GetAffectedSelectionsInfo gets its triad id from GetAffectedTriadId.
 * ReloadSelectionPictureDetails passes the active row's file names and read-only flags to the
 * enabled, disabled and dispensing picture editors. A three-flag super-permission check appears in
 * several methods and, when it is met, overrides the read-only flags stored in the row.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Drawing;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;

namespace GigaTouch.Editors
{
    public partial class editorSelections : editorGeneric
    {
        /// <summary>
        /// Fills the outputs only when editorOperation is ExtractPicture and a row is active. In
        /// any other case it returns Ok, with all three names as "" and all three sources as
        /// Repository. Path and name are joined with a single backslash and nothing is trimmed. For
        /// example, path "C:\pics" and name "a.png" give "C:\pics\a.png", but a path that already
        /// ends in a backslash keeps that backslash before the added one.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetAffectedTriadPictures(out string enabledFull, out GigaTouchGlobal.MediaLocation enabledSource, out string dispensingFull, out GigaTouchGlobal.MediaLocation dispensingSource, out string disabledFull, out GigaTouchGlobal.MediaLocation disabledSource)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            // The out parameters are assigned before the try block, so each one has a defined
            // value even when an exception ends the method early.
            enabledFull = "";
            dispensingFull = "";
            disabledFull = "";
            enabledSource = GigaTouchGlobal.MediaLocation.Repository;
            dispensingSource = GigaTouchGlobal.MediaLocation.Repository;
            disabledSource = GigaTouchGlobal.MediaLocation.Repository;

            try
            {
                switch (editorOperation)
                {
                    case GigaTouchGlobal.EditorOperation.ExtractPicture:
                        {
                            if (grdSelections.ActiveRow != null)
                            {
                                // A full name is built only when both its path cell and its name
                                // cell hold values. If either one is DBNull, that picture's output
                                // stays "".
                                if (grdSelections.ActiveRow.Cells[columnName_PicEnabledPath].Value != System.DBNull.Value && grdSelections.ActiveRow.Cells[columnName_PicEnabledName].Value != System.DBNull.Value)
                                {
                                    enabledFull = (string)grdSelections.ActiveRow.Cells[columnName_PicEnabledPath].Value + "\\" + (string)grdSelections.ActiveRow.Cells[columnName_PicEnabledName].Value;
                                }
                                if (grdSelections.ActiveRow.Cells[columnName_PicDispensingPath].Value != System.DBNull.Value && grdSelections.ActiveRow.Cells[columnName_PicDispensingName].Value != System.DBNull.Value)
                                {
                                    dispensingFull = (string)grdSelections.ActiveRow.Cells[columnName_PicDispensingPath].Value + "\\" + (string)grdSelections.ActiveRow.Cells[columnName_PicDispensingName].Value;
                                }
                                if (grdSelections.ActiveRow.Cells[columnName_PicDisabledPath].Value != System.DBNull.Value && grdSelections.ActiveRow.Cells[columnName_PicDisabledName].Value != System.DBNull.Value)
                                {
                                    disabledFull = (string)grdSelections.ActiveRow.Cells[columnName_PicDisabledPath].Value + "\\" + (string)grdSelections.ActiveRow.Cells[columnName_PicDisabledName].Value;
                                }
                                // Each source is read on its own, whether or not the matching path
                                // and name were present. A row can therefore report a non-default
                                // source next to an empty file name.
                                if (grdSelections.ActiveRow.Cells[columnName_PicEnabledSource].Value != System.DBNull.Value)
                                {
                                    enabledSource = (GigaTouchGlobal.MediaLocation)grdSelections.ActiveRow.Cells[columnName_PicEnabledSource].Value;
                                }
                                if (grdSelections.ActiveRow.Cells[columnName_PicDispensingSource].Value != System.DBNull.Value)
                                {
                                    dispensingSource = (GigaTouchGlobal.MediaLocation)grdSelections.ActiveRow.Cells[columnName_PicDispensingSource].Value;
                                }
                                if (grdSelections.ActiveRow.Cells[columnName_PicDisabledSource].Value != System.DBNull.Value)
                                {
                                    disabledSource = (GigaTouchGlobal.MediaLocation)grdSelections.ActiveRow.Cells[columnName_PicDisabledSource].Value;
                                }
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown while reading cells is passed to WriteException, and that
                // call's return code becomes the result. Outputs already assigned before the
                // exception keep their values.
                result = GigaTouchGlobal.WriteException(ex);
            }

            return result;
        }

        /// <summary>
        /// Returns -1 in three cases: editorOperation is not ExtractPicture, no row is active, or
        /// the active row's TriadId cell is DBNull.
        /// </summary>
        public int GetAffectedTriadId()
        {
            int affectedTriadId = -1;

            switch (editorOperation)
            {
                case GigaTouchGlobal.EditorOperation.ExtractPicture:
                    {
                        if (grdSelections.ActiveRow != null && grdSelections.ActiveRow.Cells[columnName_TriadId].Value != System.DBNull.Value)
                        {
                            affectedTriadId = (int)grdSelections.ActiveRow.Cells[columnName_TriadId].Value;
                            break;
                        }
                        break;
                    }
            }

            return affectedTriadId;
        }

        public List<string> GetAffectedSelectionsInfo()
        {            
            // If GetAffectedTriadId returns -1, the overload lists every row whose TriadId cell
            // holds exactly -1, not an empty set.
            return GetAffectedSelectionsInfo(GetAffectedTriadId());
        }

        /// <summary>
        /// Returns a new list every time; it is empty rather than null when no row matches. Each
        /// entry has the form "[selectionId] description". For example, selection 12 with
        /// description "Cola" gives "[12] Cola", and a DBNull selection id gives "[] Cola".
        /// </summary>
        public List<string> GetAffectedSelectionsInfo(int triadId)
        {
            List<string> myAffectedStrings = null;

            myAffectedStrings = new List<string>();

            // Walks only grdSelections.Rows. SetTriadEdited, by contrast, descends into each row's
            // child bands.
            for (int i = 0; i < grdSelections.Rows.Count; i++)
            {
                if (grdSelections.Rows[i].Cells[columnName_TriadId].Value != System.DBNull.Value)
                {
                    if ((int)grdSelections.Rows[i].Cells[columnName_TriadId].Value == triadId)
                    {
                        myAffectedStrings.Add("[" + (grdSelections.Rows[i].Cells[columnName_SelectionId].Value != System.DBNull.Value ? ((int)grdSelections.Rows[i].Cells[columnName_SelectionId].Value).ToString() : "") + "] " + (grdSelections.Rows[i].Cells[columnName_Description].Value != System.DBNull.Value ? (string)grdSelections.Rows[i].Cells[columnName_Description].Value : ""));
                    }
                }
            }

            return myAffectedStrings;
        }

        /// <summary>
        /// Relies on a column layout where the active Image-typed column is followed by cells at
        /// +1, +2 and +3 that hold the picture name, path and source. For the brand preview column,
        /// the +1 cell holds the brand id instead. Returns NoImageSelected when no cell is active
        /// or the active column is not of type Image.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetAffectedPicture(out string resultPath, out string resultName, out GigaTouchGlobal.MediaLocation resultSource, out bool pIsBrand, out int pDesignWidth, out int pDesignHeight)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;
            int affectedBrandId = -1;

            pIsBrand = false;
            resultName = null;
            resultPath = null;
            resultSource = GigaTouchGlobal.MediaLocation.Repository;
            pDesignWidth = -1;
            pDesignHeight = -1;

            if (grdSelections.ActiveCell != null)
            {
                if (grdSelections.ActiveCell.Column.DataType == typeof(System.Drawing.Image))
                {
                    // A value in the +1 cell means a picture name or brand id is assigned. When it
                    // is DBNull, the branch below checks the preview cell itself instead.
                    if (grdSelections.ActiveRow.Cells[grdSelections.ActiveCell.Column.Index + 1].Value != System.DBNull.Value)
                    {
                        if (grdSelections.ActiveCell.Column.Key == columnName_PicBrandPreview)
                        {
                            //It is a brand
                            affectedBrandId = (int)grdSelections.ActiveRow.Cells[grdSelections.ActiveCell.Column.Index + 1].Value;
                            // For a brand, name, path, location and design size all come from the
                            // package's MMI lookups by brand id, not from the grid cells.
                            resultName = GigaTouchGlobal.CurrentPackage.MMI.GetPictureName(affectedBrandId);
                            resultPath = GigaTouchGlobal.CurrentPackage.MMI.GetPicturePath(affectedBrandId);
                            resultSource = GigaTouchGlobal.CurrentPackage.MMI.GetPictureLocation(affectedBrandId);
                            pDesignWidth = GigaTouchGlobal.CurrentPackage.MMI.GetPictureDefinition(affectedBrandId).DesignWidth;
                            pDesignHeight = GigaTouchGlobal.CurrentPackage.MMI.GetPictureDefinition(affectedBrandId).DesignHeight;
                            pIsBrand = true;
                        }
                        else
                        {
                            // The name is at +1 and the path at +2. This is the reverse of the
                            // path-then-name order used when full names are built elsewhere in
                            // this class.
                            resultName = (string)grdSelections.ActiveRow.Cells[grdSelections.ActiveCell.Column.Index + 1].Value;
                            resultPath = (string)grdSelections.ActiveRow.Cells[grdSelections.ActiveCell.Column.Index + 2].Value;
                            resultSource = (GigaTouchGlobal.MediaLocation)grdSelections.ActiveRow.Cells[grdSelections.ActiveCell.Column.Index + 3].Value;
                            
                            // Triad ids strictly greater than DrinkTriadIdKeyboardOffset take the
                            // DisabledSelectionButton size; all others take the
                            // StandardSelectionButton size. With an offset of 1000, triad 1005
                            // gets the disabled size, while triad 1000 gets the standard size.
                            if((int)grdSelections.ActiveRow.Cells[columnName_TriadId].Value > GigaTouchGlobal.CurrentPackage.MMI.DrinkTriadIdKeyboardOffset)
                            {
                                pDesignWidth = GigaTouchGlobal.CurrentPackage.MMI.DisabledSelectionButton.SizeX;
                                pDesignHeight = GigaTouchGlobal.CurrentPackage.MMI.DisabledSelectionButton.SizeY;
                            }
                            else
                            {
                                pDesignWidth = GigaTouchGlobal.CurrentPackage.MMI.StandardSelectionButton.SizeX;
                                pDesignHeight = GigaTouchGlobal.CurrentPackage.MMI.StandardSelectionButton.SizeY;
                            }
                        }
                        
                        result = GigaTouchGlobal.RetCodes.Ok;
                    }
                    else
                    {
                        // The name cell is empty here. If the preview cell holds a value, the
                        // outcome depends on the triad: a triad of -1 returns NoTriadId with null
                        // strings, and any other triad returns Ok with "" strings. Callers can
                        // tell these two cases apart by null versus "".
                        if (grdSelections.ActiveRow.Cells[grdSelections.ActiveCell.Column.Index].Value != System.DBNull.Value)
                        {
                            if ((int)grdSelections.ActiveRow.Cells[columnName_TriadId].Value == -1)
                            {
                                resultName = null;
                                resultPath = null;
                                resultSource = GigaTouchGlobal.MediaLocation.Repository;
                                result = GigaTouchGlobal.RetCodes.NoTriadId;
                            }
                            else
                            {
                                resultName = "";
                                resultPath = "";
                                resultSource = GigaTouchGlobal.MediaLocation.Repository;
                                result = GigaTouchGlobal.RetCodes.Ok;
                            }
                        }
                        else
                        {
                            // If both the preview cell and the name cell are empty, the method
                            // returns NoTriadId whatever the row's triad id is.
                            resultName = null;
                            resultPath = null;
                            resultSource = GigaTouchGlobal.MediaLocation.Repository;
                            result = GigaTouchGlobal.RetCodes.NoTriadId;
                        }
                    }
                }
                else
                {
                    result = GigaTouchGlobal.RetCodes.NoImageSelected;
                }
            }
            else
            {
                result = GigaTouchGlobal.RetCodes.NoImageSelected;
            }

            return result;
        }

        /// <summary>
        /// Acts only on the brand preview column; any other active column returns NoImageSelected.
        /// The result stays Fail in two cases: no cell is active, or the selection id is present
        /// but the brand id cell is DBNull. In both cases every id output stays -1.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetAffectedBrand(out int pKeyId, out int pSelectionId, out int pBrandId, out bool pBrandReadOnly)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Fail;

            pKeyId = -1;
            pSelectionId = -1;
            pBrandId = -1;
            pBrandReadOnly = false;
          
            if(grdSelections.ActiveCell != null)
            {
                if (grdSelections.ActiveCell.Column.Key == columnName_PicBrandPreview)
                {
                    //It is a brand                    
                    if (grdSelections.ActiveCell.Row.Cells[columnName_BaseSelectionId].Value != System.DBNull.Value)
                    {
                        if(grdSelections.ActiveRow.Cells[columnName_PicBrandId].Value != System.DBNull.Value)
                        {
                            pBrandId = (int)grdSelections.ActiveRow.Cells[columnName_PicBrandId].Value;
                            // The key id is optional. When it is DBNull, pKeyId stays -1 but the
                            // method can still return Ok.
                            if (grdSelections.ActiveRow.Cells[columnName_BaseKeyId].Value != System.DBNull.Value)
                            {
                                pKeyId = (int)grdSelections.ActiveRow.Cells[columnName_BaseKeyId].Value;
                            }
                            pSelectionId = (int)grdSelections.ActiveRow.Cells[columnName_BaseSelectionId].Value;

                            // Privileged mode requires all three flags: super permissions not
                            // ignored, SuperDalteno set, and a Dalteno package. In that mode the
                            // brand is always editable, whatever the row says.
                            if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno == true && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno == true)
                            {
                                pBrandReadOnly = false;
                            }
                            else
                            {
                                // A DBNull read-only cell is treated as false, which means the
                                // brand is editable.
                                pBrandReadOnly = grdSelections.ActiveRow.Cells[columnName_ReadOnly_Brand].Value != System.DBNull.Value ? (bool)grdSelections.ActiveRow.Cells[columnName_ReadOnly_Brand].Value : false;
                            }

                            result = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }
                    else
                    {
                        result = GigaTouchGlobal.RetCodes.NoSelectionId;
                    }
                }
                else
                {
                    result = GigaTouchGlobal.RetCodes.NoImageSelected;
                }
            }

            return result;
        }

        /// <summary>
        /// Always returns Ok; the outcome is carried entirely by the boolean outputs. Only an
        /// active row in band index 1 counts as selected. A top-level row leaves every output
        /// false.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetAffectedLocks(out bool pHasRowSelected, out bool pSelectedRowHasKeyId, out bool pSelectedRowHasSelectionId, out bool pReadOnly_KeySel, out bool pReadOnly_SelTriad, out bool pReadOnly_SelName, out bool pReadOnly_Brand)
        {            
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;

            pReadOnly_KeySel = false;
            pReadOnly_SelTriad = false;
            pReadOnly_SelName = false;
            pReadOnly_Brand = false;
            pHasRowSelected = false;
            pSelectedRowHasKeyId = false;
            pSelectedRowHasSelectionId = false;

            if (grdSelections.ActiveRow != null)
            {
                if (grdSelections.ActiveRow.Band.Index == 1)
                {
                    pHasRowSelected = true;                    
                    // These two flags say only whether the key id and selection id cells hold
                    // values. Their numeric values are not read.
                    pSelectedRowHasKeyId = grdSelections.ActiveRow.Cells[columnName_BaseKeyId].Value != DBNull.Value;
                    pSelectedRowHasSelectionId = grdSelections.ActiveRow.Cells[columnName_BaseSelectionId].Value != DBNull.Value;
                    // When the super-permission check passes, every lock is reported as false and
                    // the method returns before the row's read-only cells are read.
                    if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno == true && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno == true)
                    {
                        pReadOnly_KeySel = false;
                        pReadOnly_SelTriad = false;
                        pReadOnly_SelName = false;
                        pReadOnly_Brand = false;
                        return result;
                        
                    }
                    // Each read-only flag falls back to false when its cell is DBNull, so a
                    // missing lock means the field is editable.
                    pReadOnly_KeySel = grdSelections.ActiveRow.Cells[columnName_ReadOnly_KeySel].Value != System.DBNull.Value ? (bool)grdSelections.ActiveRow.Cells[columnName_ReadOnly_KeySel].Value : false;
                    pReadOnly_SelTriad = grdSelections.ActiveRow.Cells[columnName_ReadOnly_SelTriad].Value != System.DBNull.Value ? (bool)grdSelections.ActiveRow.Cells[columnName_ReadOnly_SelTriad].Value : false;
                    pReadOnly_SelName = grdSelections.ActiveRow.Cells[columnName_ReadOnly_SelName].Value != System.DBNull.Value ? (bool)grdSelections.ActiveRow.Cells[columnName_ReadOnly_SelName].Value : false;
                    pReadOnly_Brand = grdSelections.ActiveRow.Cells[columnName_ReadOnly_Brand].Value != System.DBNull.Value ? (bool)grdSelections.ActiveRow.Cells[columnName_ReadOnly_Brand].Value : false;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets a triad id by parsing the modified picture's file name with
        /// GetNumericFromSelectionPictureName. If that returns -1, no row is changed and the result
        /// is still Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetTriadEdited(string pictureModified)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;            
            int triadId = -1;

            try
            {
                triadId = GigaTouch.Package.SelectionItemFromFileSystem.GetNumericFromSelectionPictureName(pictureModified);

                if (triadId != -1)
                {
                    // Checks every child-band row under every top-level row. Each selection that
                    // shares the triad id is marked, and flags that are already set are never
                    // cleared here.
                    for (int i = 0; i < grdSelections.Rows.Count; i++)
                    {
                        if (grdSelections.Rows[i].ChildBands != null)
                        {
                            for (int j = 0; j < grdSelections.Rows[i].ChildBands.Count; j++)
                            {
                                for (int k = 0; k < grdSelections.Rows[i].ChildBands[j].Rows.Count; k++)
                                {
                                    if (grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_TriadId].Value != System.DBNull.Value)
                                    {
                                        if (triadId == (int)grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_TriadId].Value)
                                        {
                                            grdSelections.Rows[i].ChildBands[j].Rows[k].Cells[columnName_TriadEdited].Value = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                result = GigaTouchGlobal.WriteException(ex);
            }

            return result;
        }

        /// <summary>
        /// Expects an active row. Without one, the first cell access throws and the catch returns
        /// WriteException's code. Each editor's Init receives a picture full name, a mask full name
        /// and a read-only flag. The enabled editor never gets a mask. The disabled and dispensing
        /// editors receive the enabled picture plus a mask when a mask name is present, and their
        /// own picture otherwise.
        /// </summary>
        public GigaTouchGlobal.RetCodes ReloadSelectionPictureDetails()
        {
            String enabledFullName = "";
            String disabledFullName = "";
            String dispensingFullName = "";
            Boolean isReadOnly = false;
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Ok;
                        
            try
            {
                // TrimEnd removes any trailing backslashes from the path before one is added. For
                // example, "C:\pics\" with "a.png" gives "C:\pics\a.png".
                if (grdSelections.ActiveRow.Cells[columnName_PicEnabledPath].Value != System.DBNull.Value && grdSelections.ActiveRow.Cells[columnName_PicEnabledName].Value != System.DBNull.Value)
                {
                    enabledFullName = ((string)grdSelections.ActiveRow.Cells[columnName_PicEnabledPath].Value).TrimEnd('\\') + "\\" + (string)grdSelections.ActiveRow.Cells[columnName_PicEnabledName].Value;
                }

                // The enabled picture's read-only state follows ReadOnly_SelTriad unless the
                // super-permission check passes.
                if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno == true && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno == true)
                {
                    //Super User è in modalità Dalteno
                    isReadOnly = false;
                }
                else
                {
                    isReadOnly = (bool)grdSelections.ActiveRow.Cells[columnName_ReadOnly_SelTriad].Value;
                }
                
                enabledPictureEditor.Init(enabledFullName, "", isReadOnly);

                // Both DBNull and an empty string count as "no mask", because disabledFullName
                // starts as "" and only a stored value replaces it.
                if (grdSelections.ActiveRow.Cells[columnName_DisabledMaskFullName].Value != System.DBNull.Value)
                {
                    disabledFullName = (string)grdSelections.ActiveRow.Cells[columnName_DisabledMaskFullName].Value;
                }

                if (disabledFullName == "")
                {
                    // With no mask, the disabled editor shows its own picture, and its lock comes
                    // from ReadOnly_KeySel rather than ReadOnly_SelTriad.
                    if (grdSelections.ActiveRow.Cells[columnName_PicDisabledPath].Value != System.DBNull.Value && grdSelections.ActiveRow.Cells[columnName_PicDisabledName].Value != System.DBNull.Value)
                    {
                        if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno == true && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno == true)
                        {
                            //Super User è in modalità Dalteno
                            isReadOnly = false;
                        }
                        else
                        {
                            isReadOnly = (bool)grdSelections.ActiveRow.Cells[columnName_ReadOnly_KeySel].Value;
                        }

                        disabledPictureEditor.Init(((string)grdSelections.ActiveRow.Cells[columnName_PicDisabledPath].Value).TrimEnd('\\') + "\\" + (string)grdSelections.ActiveRow.Cells[columnName_PicDisabledName].Value, "", isReadOnly);
                    }
                    else
                    {
                        // When the row has no disabled picture, the editor is cleared and made
                        // read-only, so nothing can be edited into an empty slot.
                        disabledPictureEditor.Init("", "", true);
                    }
                }
                else
                {
                    // A masked disabled picture is drawn over the enabled picture. Its lock is
                    // read straight from the row's ReadOnly_SelTriad cell.
                    disabledPictureEditor.Init(enabledFullName, disabledFullName, (bool)grdSelections.ActiveRow.Cells[columnName_ReadOnly_SelTriad].Value);
                }

                if (grdSelections.ActiveRow.Cells[columnName_DispensingMaskFullName].Value != System.DBNull.Value)
                {
                    dispensingFullName = (string)grdSelections.ActiveRow.Cells[columnName_DispensingMaskFullName].Value;
                }

                if (dispensingFullName == "")
                {
                    // Same fallback as the disabled picture: with no mask, the dispensing picture
                    // uses its own path and name, and its lock comes from ReadOnly_KeySel.
                    if (grdSelections.ActiveRow.Cells[columnName_PicDispensingPath].Value != System.DBNull.Value && grdSelections.ActiveRow.Cells[columnName_PicDispensingName].Value != System.DBNull.Value)
                    {
                        if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno == true && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno == true)
                        {
                            //Super User è in modalità Dalteno
                            isReadOnly = false;
                        }
                        else
                        {
                            isReadOnly = (bool)grdSelections.ActiveRow.Cells[columnName_ReadOnly_KeySel].Value;
                        }

                        dispensingPictureEditor.Init(((string)grdSelections.ActiveRow.Cells[columnName_PicDispensingPath].Value).TrimEnd('\\') + "\\" + (string)grdSelections.ActiveRow.Cells[columnName_PicDispensingName].Value, "", isReadOnly);
                    }
                    else
                    {
                        dispensingPictureEditor.Init("", "", true);
                    }
                }
                else
                {
                    // A masked dispensing picture takes its lock from ReadOnly_SelTriad, and the
                    // super-permission check can override it.
                    if (Program.UserConfig.IgnoreSuperPermissions == false && Program.SuperDalteno == true && GigaTouchGlobal.CurrentPackage.MMI.IsDalteno == true)
                    {
                        isReadOnly = false;
                    }
                    else
                    {
                        isReadOnly = (bool)grdSelections.ActiveRow.Cells[columnName_ReadOnly_SelTriad].Value;
                    }

                    dispensingPictureEditor.Init(enabledFullName, dispensingFullName, isReadOnly);
                }

                // Runs only after all three editors have been initialised. An exception earlier in
                // the method skips it.
                GigaTouch.GigaTouchGlobal.PerformMemoryOptimization();
            }
            catch (Exception ex)
            {
                // Editors initialised before the exception keep the state they were given. The
                // code returned by WriteException becomes the result.
                result = GigaTouchGlobal.WriteException(ex);
            }
            
            return result;
        }
    }
}
