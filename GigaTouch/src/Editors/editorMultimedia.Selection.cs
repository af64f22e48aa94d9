/*
 * Reads and sets the selection in the multimedia editor's media grid, and releases the editor's
 * components on disposal. GetSelectedLanguageId reads the language id cell of the active row.
 * SelectRow walks the grid's rows to activate the row for a picture id. When a language id of 1 or
 * more is also given, it activates the language row beneath that picture instead. In grouped mode
 * the picture rows sit one band lower, under the group rows.
 */
using System;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTree;
using VallaNex;

namespace GigaTouch.Editors
{
    public partial class editorMultimedia : editorGeneric
    {
        public int GetSelectedLanguageId()
        {
            // Stays -1 when there is no grid or no active row, when the active row is the filter
            // row, when its band lacks the language column, or when the cell holds DBNull; for
            // example, an active picture row in a band without that column yields -1.
            int languageId = -1;
            if (grdMedia != null
                && grdMedia.ActiveRow != null
                && !grdMedia.ActiveRow.IsFilterRow
                && grdMedia.ActiveRow.Band.Columns.Exists(editorMultimedia.columnName_LanguageId)
                && grdMedia.ActiveRow.Cells[editorMultimedia.columnName_LanguageId].Value != DBNull.Value
                )
            {
                // The cast assumes the cell holds a boxed int; a non-null value of any other type
                // throws InvalidCastException.
                languageId = (int)grdMedia.ActiveRow.Cells[editorMultimedia.columnName_LanguageId].Value;
            }

            return languageId;
        }

        public void ReloadLanguageNames()
        {
        }

        internal void SelectRow(int pPictureId, int pLanguageId)
        {
            // Set on a match so that each enclosing loop can break in turn, since a plain break
            // leaves only the innermost loop.
            bool rowFound = false;

            // A picture id of -1 skips the search entirely and goes to the filter row branch.
            if (pPictureId != -1)
            {
                // Grouped layout: top-level rows are group rows, so picture rows are searched in
                // their child bands and language rows one level further down.
                if (grouped)
                {
                    for (int i = 0; i < this.grdMedia.Rows.Count; i++)
                    {
                        if (this.grdMedia.Rows[i].ChildBands != null)
                        {
                            for (int j = 0; j < this.grdMedia.Rows[i].ChildBands.Count; j++)
                            {
                                for (int k = 0; k < this.grdMedia.Rows[i].ChildBands[j].Rows.Count; k++)
                                {
                                    // DBNull is tested first because casting it to int would
                                    // throw; rows with an empty id cell are simply skipped.
                                    if (this.grdMedia.Rows[i].ChildBands[j].Rows[k].Cells[editorMultimedia.columnName_Id].Value != DBNull.Value && (int)this.grdMedia.Rows[i].ChildBands[j].Rows[k].Cells[editorMultimedia.columnName_Id].Value == pPictureId)
                                    {
                                        // With no language requested, the matching picture row
                                        // is activated.
                                        if (pLanguageId < 1)
                                        {
                                            this.grdMedia.Rows[i].ChildBands[j].Rows[k].Activate();
                                            rowFound = true;
                                            break;
                                        }
                                        else
                                        {
                                            // If no language row under this picture matches,
                                            // rowFound stays false and the scan moves on to later
                                            // picture rows, so a complete miss leaves the active
                                            // row unchanged.
                                            if (this.grdMedia.Rows[i].ChildBands[j].Rows[k].ChildBands != null)
                                            {
                                                for (int l = 0; l < this.grdMedia.Rows[i].ChildBands[j].Rows[k].ChildBands.Count; l++)
                                                {
                                                    for (int m = 0; m < this.grdMedia.Rows[i].ChildBands[j].Rows[k].ChildBands[l].Rows.Count; m++)
                                                    {
                                                        if (this.grdMedia.Rows[i].ChildBands[j].Rows[k].ChildBands[l].Rows[m].Cells[editorMultimedia.columnName_LanguageId].Value != DBNull.Value && (int)this.grdMedia.Rows[i].ChildBands[j].Rows[k].ChildBands[l].Rows[m].Cells[editorMultimedia.columnName_LanguageId].Value == pLanguageId)
                                                        {
                                                            this.grdMedia.Rows[i].ChildBands[j].Rows[k].ChildBands[l].Rows[m].Activate();
                                                            rowFound = true;
                                                            break;
                                                        }
                                                    }
                                                    if (rowFound)
                                                        break;
                                                }
                                            }
                                        }
                                        // This check and the ones after it carry the break outward
                                        // through every loop level once a row has been activated.
                                        if (rowFound)
                                            break;
                                    }
                                }
                                if (rowFound)
                                    break;
                            }
                        }
                        if (rowFound)
                            break;
                    }
                }
                else
                {
                    // Ungrouped layout: picture rows are the top-level rows and language rows are
                    // their direct children; for example, SelectRow(7, 2) activates the child row
                    // with language id 2 under the top-level row whose id is 7.
                    for (int i = 0; i < this.grdMedia.Rows.Count; i++)
                    {
                        if (this.grdMedia.Rows[i].Cells[editorMultimedia.columnName_Id].Value != DBNull.Value && (int)this.grdMedia.Rows[i].Cells[editorMultimedia.columnName_Id].Value == pPictureId)
                        {
                            // A language id below 1, such as 0 or -1, selects the picture row
                            // itself.
                            if (pLanguageId < 1)
                            {
                                this.grdMedia.Rows[i].Activate();
                                rowFound = true;
                                break;
                            }
                            else
                            {
                                if (this.grdMedia.Rows[i].ChildBands != null)
                                {
                                    for (int k = 0; k < this.grdMedia.Rows[i].ChildBands.Count; k++)
                                    {
                                        for (int l = 0; l < this.grdMedia.Rows[i].ChildBands[k].Rows.Count; l++)
                                        {
                                            if (this.grdMedia.Rows[i].ChildBands[k].Rows[l].Cells[editorMultimedia.columnName_LanguageId].Value != DBNull.Value && (int)this.grdMedia.Rows[i].ChildBands[k].Rows[l].Cells[editorMultimedia.columnName_LanguageId].Value == pLanguageId)
                                            {
                                                this.grdMedia.Rows[i].ChildBands[k].Rows[l].Activate();
                                                rowFound = true;
                                                break;
                                            }
                                        }
                                        if (rowFound)
                                            break;
                                    }
                                }
                            }
                            if (rowFound)
                                break;
                        }
                    }
                }
            }
            else
            {
                // pLanguageId is ignored on this path; the grid's filter row becomes the active
                // row, and GetSelectedLanguageId then returns -1 for it.
                this.grdMedia.Rows.FilterRow.Activate();
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true, that is on an explicit Dispose
            // call rather than from a finalizer; the base call runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
    }
}
