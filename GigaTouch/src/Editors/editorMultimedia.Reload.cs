/*
 * Keeps the media grid grdMedia in step with edited pictures and animations, rebuilds it from the
 * current package, and reports the lock state of the active row. The grid has two layouts chosen
 * by the grouped flag. In the flat layout the top rows are media items and their first child band
 * holds language rows. In the grouped layout the top rows are group headers, with items one level
 * down and language rows two levels down. The update methods walk those levels and match rows by
 * Id or by Path plus Name, rewrite cells, append to changedItems, set the current picture or
 * animation, redraw, raise EditorObjectValueChanged, and end with InitMemoryMaps. ReloadContent
 * rebinds the grid and then reapplies grouping and filtering.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;
using GigaTouch.GigaTouchEventArgs;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.XmlConversion;

namespace GigaTouch.Editors {
    /// <summary>
    /// Editor for multimedia editing
    /// </summary>
    public partial class editorMultimedia : editorGeneric {

        #region Functions

        /// <summary>
        /// Fills three out flags describing the active grid row and returns retCode. retCode starts
        /// as Locked and is never reassigned, so every path returns Locked and callers learn the
        /// state only from the out values. All three flags are cleared first, so with no active row
        /// the caller gets false for each.
        /// </summary>
        public RetCodes GetAffectedLocks(out bool pHasRowSelected, out bool pSelectedRowIsLanguageRow, out bool pReadOnly) {
            RetCodes retCode = RetCodes.Locked;

            pReadOnly = false;
            pHasRowSelected = false;
            pSelectedRowIsLanguageRow = false;

            if (grdMedia.ActiveRow != null) {
                pHasRowSelected = true;
                // Language rows sit one band below their item, and grouping adds a band above the
                // items. With grouped false the test is Band.Index == 1, and with grouped true it
                // is 1 + 1 = 2.
                pSelectedRowIsLanguageRow = (grdMedia.ActiveRow.Band.Index == 1 + (grouped ? 1 : 0));

                if (grouped) {
                    // A group-by row is only a header over items, not a media entry, so it is
                    // always reported read-only and the permission checks are skipped.
                    if (grdMedia.ActiveRow.IsGroupByRow) {
                        pReadOnly = true;
                        return retCode;
                    }
                    else {
                        // When super permissions are not ignored and both Program.SuperDalteno and
                        // CurrentPackage.MMI.IsDalteno hold, the row is reported writable whatever
                        // its ReadOnly cell says.
                        if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && CurrentPackage.MMI.IsDalteno) {
                            pReadOnly = false;
                            return retCode;
                        }

                        // The cell is compared with DBNull before the cast, because unboxing
                        // DBNull to bool would throw. An empty ReadOnly cell therefore counts as
                        // writable.
                        if (grdMedia.ActiveRow != null && grdMedia.ActiveRow.Cells[columnName_ReadOnly].Value != DBNull.Value)
                            pReadOnly = (bool)grdMedia.ActiveRow.Cells[columnName_ReadOnly].Value;
                        else
                            pReadOnly = false;
                    }
                }
                else {
                    // The flat layout repeats the grouped layout's override. It skips the
                    // group-row test because no group-by rows exist when grouped is false.
                    if (!Program.UserConfig.IgnoreSuperPermissions && Program.SuperDalteno && CurrentPackage.MMI.IsDalteno) {
                        pReadOnly = false;
                        return retCode;
                    }

                    // Same reading of the ReadOnly cell as in the grouped branch: a stored value
                    // is used as is, and DBNull means writable.
                    if (grdMedia.ActiveRow != null && grdMedia.ActiveRow.Cells[columnName_ReadOnly].Value != DBNull.Value)
                        pReadOnly = (bool)grdMedia.ActiveRow.Cells[columnName_ReadOnly].Value;
                    else
                        pReadOnly = false;
                }
            }

            return retCode;
        }

        /// <summary>
        /// Aggiornamento di una row relativa ad una picture
        /// </summary>
        /// <param name="pPictureId">Id picture</param>
        /// <param name="pPicture">Picture</param>
        /// <returns>RetCode</returns>
        public RetCodes UpdatePictureRow(Int32 pPictureId, XmlCommon_Picture pPicture) {
            // retCode changes only in the catch block, so the redraw and the memory-map rebuild
            // below always run unless an exception is raised first.
            RetCodes retCode = RetCodes.Ok;

            // Both start at -1. pos is overwritten by each FindIndex call, whose miss result is
            // also -1.
            Int32 languageId = -1, pos = -1;
            try {

                // reloading picture and language pictures
                if (!grouped)
                {
                    // Searching row
                    for (int i = 0; i < grdMedia.Rows.Count; i++)
                    {
                        // Flat layout: items are the top rows. The scan does not stop at the first
                        // match, so every row carrying pPictureId gets the new thumbnail.
                        if (grdMedia.Rows[i].Cells[columnName_Id].Value != DBNull.Value && (Int32)grdMedia.Rows[i].Cells[columnName_Id].Value == pPictureId)
                        {
                            // The item row's Image cell is set to the picture's own Thumb.
                            // Language rows take their thumbnails from LanguagePictures below.
                            grdMedia.Rows[i].Cells[columnName_Image].Value = pPicture.Thumb;

                            // And now languages
                            if (pPicture.LanguagePictures != null && pPicture.LanguagePictures.Count > 0)
                            {

                                // Only ChildBands[0], the language band, is visited. Language rows
                                // whose LanguageId cell is DBNull are left alone.
                                if (grdMedia.Rows[i].ChildBands != null)
                                {
                                    for (int x = 0; x < grdMedia.Rows[i].ChildBands[0].Rows.Count; x++)
                                    {
                                        if (grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_LanguageId].Value != DBNull.Value)
                                        {
                                            languageId = (Int32)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_LanguageId].Value;

                                            // FindIndex looks up the language picture with this
                                            // row's language. For example, a row with LanguageId 3
                                            // and LanguagePictures ids {1, 2} gives pos -1, and
                                            // that row keeps its old thumbnail.
                                            pos = pPicture.LanguagePictures.FindIndex(l => l.LanguageId == languageId);

                                            if (pos != -1)
                                            {
                                                grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Image].Value = pPicture.LanguagePictures[pos].Thumb;
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
                else
                {
                    // Grouped layout: the top rows are group headers, so the Id is searched one
                    // level down in each group's child band.
                    for (int i = 0; i < grdMedia.Rows.Count; i++)
                    {
                        if (grdMedia.Rows[i].ChildBands != null)
                        {
                            for (int x = 0; x < grdMedia.Rows[i].ChildBands[0].Rows.Count; x++)
                            {
                                if (grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Id].Value != DBNull.Value && (Int32)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Id].Value == pPictureId)
                                {
                                    grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Image].Value = pPicture.Thumb;

                                    // And now languages
                                    if (pPicture.LanguagePictures != null && pPicture.LanguagePictures.Count > 0)
                                    {

                                        // Language rows are two levels below the top here: group,
                                        // then item, then language.
                                        if (grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands != null)
                                        {
                                            // Two levels
                                            for (int y = 0; y < grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands[0].Rows.Count; y++)
                                            {
                                                if (grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands[0].Rows[y].Cells[columnName_LanguageId].Value != DBNull.Value)
                                                {
                                                    languageId = (Int32)grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands[0].Rows[y].Cells[columnName_LanguageId].Value;

                                                    // Same lookup as in the flat branch. A language with
                                                    // no matching LanguagePictures entry keeps its
                                                    // current thumbnail.
                                                    pos = pPicture.LanguagePictures.FindIndex(l => l.LanguageId == languageId);

                                                    if (pos != -1)
                                                    {
                                                        grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands[0].Rows[y].Cells[columnName_Image].Value = pPicture.LanguagePictures[pos].Thumb;
                                                    }
                                                }
                                            }

                                        }

                                    }
                                }
                            }
                        }
                    }
                }

                // Reload actual (if it is the case)
                if (retCode == RetCodes.Ok)
                    DrawPicture();
                
                // InitMemoryMaps runs after the grid cells change, so that anything it builds
                // reflects the updated thumbnails. Its return code becomes the method's result.
                if (retCode == RetCodes.Ok)
                    retCode = InitMemoryMaps();
            }
            catch (Exception ex) {
                // An exception partway through leaves the rows already updated in place and skips
                // the redraw and InitMemoryMaps. WriteException supplies the returned code.
                retCode = WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Ricarica gli items relativi al path oldPicturePath ed imposta il nuovo path newPicturePath
        /// </summary>
        /// <param name="oldPicturePath">Path della picture da modificare</param>
        /// <param name="newPicturePath">New path</param>
        /// <param name="editedPictureName">Nome file dell'immagine che mi permetterà di caricare la nuova immagine</param>
        /// <returns>RetCode</returns>
        public RetCodes ReloadPictures(string oldPicturePath, string newPicturePath, string editedPictureName) {
            // Like UpdatePictureRow, retCode stays Ok unless an exception occurs. InitMemoryMaps
            // at the end therefore runs after any scan that completes.
            RetCodes retCode = RetCodes.Ok;

            try {
                Image im;

                // The new file is expected at newPicturePath + "\\" + editedPictureName. For
                // example, "C:\pics" and "a.png" give "C:\pics\a.png". If the file is absent, the
                // NotAvailable resource image is shown instead.
                if (File.Exists(newPicturePath + "\\" + editedPictureName)) {
                    StreamReader sr = new StreamReader(newPicturePath + "\\" + editedPictureName);
                    MemoryStream ms = new MemoryStream();
                    // The file is copied into a MemoryStream and the image is built from that
                    // copy. Image.FromStream needs its stream kept open while the image is in use,
                    // so the copy lets the reader close the file right after.
                    sr.BaseStream.CopyTo(ms);
                    ms.Position = 0;
                    im = Image.FromStream(ms);
                    sr.Close();
                }
                else {
                    im = Properties.Resources.NotAvailable;
                }

                // Rows match only when both Path equals oldPicturePath and Name equals
                // editedPictureName. The same Image instance is put into every matching row at
                // every level.
                if (!grouped) {

                    for (int i = 0; i < grdMedia.Rows.Count; i++) {
                        if (grdMedia.Rows[i].Cells[columnName_Path].Value != DBNull.Value && grdMedia.Rows[i].Cells[columnName_Name].Value != DBNull.Value) {
                            // Both cells were checked for DBNull just above, so the string casts
                            // cannot fail on empty cells.
                            if (((String)grdMedia.Rows[i].Cells[columnName_Path].Value) == oldPicturePath && ((String)grdMedia.Rows[i].Cells[columnName_Name].Value) == editedPictureName) {
                                grdMedia.Rows[i].Cells[columnName_Path].Value = newPicturePath;
                                grdMedia.Rows[i].Cells[columnName_Image].Value = im;

                                // An item that was Internal is marked Unpacked once its edited
                                // file lives at the new path. Items with any other location keep
                                // it. A DBNull SourceType would fail this cast and end in the
                                // catch block.
                                if ((MediaLocation)grdMedia.Rows[i].Cells[columnName_SourceType].Value == MediaLocation.Internal) {
                                    grdMedia.Rows[i].Cells[columnName_SourceType].Value = MediaLocation.Unpacked;
                                }

                                // changedItems is created lazily. One entry is added per matched
                                // row, so a file used by several rows is recorded several times.
                                if (changedItems == null)
                                    changedItems = new List<EditedMediaFile>();

                                changedItems.Add(new EditedMediaFile(oldPicturePath, newPicturePath, editedPictureName));

                                // The preview follows the most recently matched row. With several
                                // matches, DrawPicture runs for each and the last match wins,
                                // using that row's design size.
                                actualPicture = newPicturePath + "\\" + editedPictureName;
                                // A DBNull design size cannot be unboxed to Int32. It would throw
                                // and end the scan in the catch block.
                                actualPictureDesignWidth = (Int32)grdMedia.Rows[i].Cells[columnName_DesignWidth].Value;
                                actualPictureDesignHeight = (Int32)grdMedia.Rows[i].Cells[columnName_DesignHeight].Value;
                                DrawPicture();

                                // Notify changes
                                EditorObjectValueChanged(this, new EditorObjectValueChangedEventArgs(newPicturePath + "\\" + editedPictureName, oldPicturePath + "\\" + editedPictureName, (Int32)grdMedia.Rows[i].Cells[columnName_Id].Value, GenericStateMachineObjectAttributes.Picture));
                            }

                            // And now languages
                            if (grdMedia.Rows[i].ChildBands != null) {
                                for (int x = 0; x < grdMedia.Rows[i].ChildBands[0].Rows.Count; x++) {
                                    if (grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Path].Value != DBNull.Value && grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Name].Value != DBNull.Value && ((String)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Path].Value) == oldPicturePath && ((String)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Name].Value) == editedPictureName) {
                                        grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Path].Value = newPicturePath;
                                        grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Image].Value = im;

                                        if ((MediaLocation)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_SourceType].Value == MediaLocation.Internal) {
                                            grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_SourceType].Value = MediaLocation.Unpacked;
                                        }

                                        if (changedItems == null)
                                            changedItems = new List<EditedMediaFile>();

                                        changedItems.Add(new EditedMediaFile(oldPicturePath, newPicturePath, editedPictureName));

                                        actualPicture = newPicturePath + "\\" + editedPictureName;
                                        actualPictureDesignWidth = (Int32)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_DesignWidth].Value;
                                        actualPictureDesignHeight = (Int32)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_DesignHeight].Value;
                                        DrawPicture();

                                        // Notify changes
                                        EditorObjectValueChanged(this, new EditorObjectValueChangedEventArgs(newPicturePath + "\\" + editedPictureName, oldPicturePath + "\\" + editedPictureName, (Int32)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Id].Value, GenericStateMachineObjectAttributes.Picture));
                                    }
                                }
                            }
                        }
                    }

                }
                else {
                    // Grouped layout: items are searched in each group's first child band. The top
                    // group rows carry no file data and are never compared.
                    for (int i = 0; i < grdMedia.Rows.Count; i++) {
                        if (grdMedia.Rows[i].ChildBands != null) {
                            for (int x = 0; x < grdMedia.Rows[i].ChildBands[0].Rows.Count; x++) {
                                if (grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Path].Value != DBNull.Value && grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Name].Value != DBNull.Value) {
                                    // Same Path plus Name match as the flat branch, one level
                                    // deeper. The changes to cells, changedItems, preview and
                                    // event are the same.
                                    if (((String)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Path].Value) == oldPicturePath && ((String)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Name].Value) == editedPictureName) {
                                        grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Path].Value = newPicturePath;
                                        grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Image].Value = im;

                                        if ((MediaLocation)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_SourceType].Value == MediaLocation.Internal) {
                                            grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_SourceType].Value = MediaLocation.Unpacked;
                                        }

                                        if (changedItems == null)
                                            changedItems = new List<EditedMediaFile>();

                                        changedItems.Add(new EditedMediaFile(oldPicturePath, newPicturePath, editedPictureName));

                                        actualPicture = newPicturePath + "\\" + editedPictureName;
                                        actualPictureDesignWidth = (Int32)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_DesignWidth].Value;
                                        actualPictureDesignHeight = (Int32)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_DesignHeight].Value;
                                        DrawPicture();

                                        // Notify changes
                                        EditorObjectValueChanged(this, new EditorObjectValueChangedEventArgs(newPicturePath + "\\" + editedPictureName, oldPicturePath + "\\" + editedPictureName, (Int32)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Id].Value, GenericStateMachineObjectAttributes.Picture));
                                    }

                                    // And now languages
                                    if (grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands != null)
                                    {
                                        for (int y = 0; y < grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands[0].Rows.Count; y++)
                                        {
                                            if (grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands[0].Rows[y].Cells[columnName_Path].Value != DBNull.Value && grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands[0].Rows[y].Cells[columnName_Name].Value != DBNull.Value && ((String)grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands[0].Rows[y].Cells[columnName_Path].Value) == oldPicturePath && ((String)grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands[0].Rows[y].Cells[columnName_Name].Value) == editedPictureName)
                                            {
                                                grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands[0].Rows[y].Cells[columnName_Path].Value = newPicturePath;
                                                grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands[0].Rows[y].Cells[columnName_Image].Value = im;

                                                if ((MediaLocation)grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands[0].Rows[y].Cells[columnName_SourceType].Value == MediaLocation.Internal)
                                                {
                                                    grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands[0].Rows[y].Cells[columnName_SourceType].Value = MediaLocation.Unpacked;
                                                }

                                                if (changedItems == null)
                                                    changedItems = new List<EditedMediaFile>();

                                                changedItems.Add(new EditedMediaFile(oldPicturePath, newPicturePath, editedPictureName));

                                                actualPicture = newPicturePath + "\\" + editedPictureName;
                                                actualPictureDesignWidth = (Int32)grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands[0].Rows[y].Cells[columnName_DesignWidth].Value;
                                                actualPictureDesignHeight = (Int32)grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands[0].Rows[y].Cells[columnName_DesignHeight].Value;
                                                DrawPicture();

                                                // Notify changes
                                                EditorObjectValueChanged(this, new EditorObjectValueChangedEventArgs(newPicturePath + "\\" + editedPictureName, oldPicturePath + "\\" + editedPictureName, (Int32)grdMedia.Rows[i].ChildBands[0].Rows[x].ChildBands[0].Rows[y].Cells[columnName_Id].Value, GenericStateMachineObjectAttributes.Picture));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // InitMemoryMaps runs only after every level has been rewritten, so it sees the
                // final paths and images.
                if (retCode == RetCodes.Ok)
                    retCode = InitMemoryMaps();
            }
            catch (Exception ex) {
                retCode = WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Ricarica gli items relativi al path pOldPath ed imposta il nuovo path dell'animazione editata
        /// </summary>
        /// <param name="pEditedAnimation">Animation editata</param>
        /// <param name="pOldPath">Vecchio path animazione</param>
        /// <returns>RetCode</returns>
        public RetCodes ReloadAnimations(XmlCommon_Animation pEditedAnimation, string pOldPath) {
            // Unlike pictures, animations are matched only at the item level. Language rows are
            // never searched here.
            RetCodes retCode = RetCodes.Ok;

            try {

                // A null animation sets Fail. Every later step checks for Ok, so the grid, the
                // preview and InitMemoryMaps are all left untouched and Fail is returned.
                if (pEditedAnimation == null)
                    retCode = RetCodes.Fail;

                if (retCode == RetCodes.Ok) {
                    if (!grouped) {
                        for (int i = 0; i < grdMedia.Rows.Count; i++) {
                            // A row matches when its Path equals pOldPath and its Name equals the
                            // animation's Name_ext. The new location comes from Path_Win.
                            if (grdMedia.Rows[i].Cells[columnName_Path].Value != DBNull.Value && grdMedia.Rows[i].Cells[columnName_Name].Value != DBNull.Value && ((String)grdMedia.Rows[i].Cells[columnName_Path].Value) == pOldPath && ((String)grdMedia.Rows[i].Cells[columnName_Name].Value) == pEditedAnimation.Name_ext) {
                                grdMedia.Rows[i].Cells[columnName_Path].Value = pEditedAnimation.Path_Win;
                                grdMedia.Rows[i].Cells[columnName_Image].Value = pEditedAnimation.Thumb;

                                if ((MediaLocation)grdMedia.Rows[i].Cells[columnName_SourceType].Value == MediaLocation.Internal) {
                                    grdMedia.Rows[i].Cells[columnName_SourceType].Value = MediaLocation.Unpacked;
                                }

                                // The TemporaryFile cell and tmpGifFile are both cleared, so the
                                // redraw works from the edited file rather than any earlier
                                // temporary copy.
                                grdMedia.Rows[i].Cells[columnName_TemporaryFile].Value = "";

                                if (changedItems == null)
                                    changedItems = new List<EditedMediaFile>();

                                // One EditedMediaFile entry is added per matching row, holding the
                                // old path, the new path and the file name.
                                changedItems.Add(new EditedMediaFile(pOldPath, pEditedAnimation.Path_Win, pEditedAnimation.Name_ext));


                                // The preview is pointed at FullFileName. The flat branch calls
                                // DrawAnimation(true), while the grouped branch below calls it
                                // with no argument.
                                actualAnimation = pEditedAnimation.FullFileName;
                                tmpGifFile = "";
                                DrawAnimation(true);

                                // Notify changes
                                EditorObjectValueChanged(this, new EditorObjectValueChangedEventArgs(pEditedAnimation.FullFileName, pOldPath + "\\" + pEditedAnimation.Name_ext, (Int32)grdMedia.Rows[i].Cells[columnName_Id].Value, GenericStateMachineObjectAttributes.Animation));
                            }
                        }
                    }
                    else {
                        // Grouped layout: items are searched in each group's first child band,
                        // with the same updates as the flat branch.
                        for (int i = 0; i < grdMedia.Rows.Count; i++) {
                            if (grdMedia.Rows[i].ChildBands != null) {
                                for (int x = 0; x < grdMedia.Rows[i].ChildBands[0].Rows.Count; x++) {
                                    if (grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Path].Value != DBNull.Value && grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Name].Value != DBNull.Value && ((String)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Path].Value) == pOldPath && ((String)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Name].Value) == pEditedAnimation.Name_ext) {
                                        grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Path].Value = pEditedAnimation.Path_Win;
                                        grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Image].Value = pEditedAnimation.Thumb;

                                        if ((MediaLocation)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_SourceType].Value == MediaLocation.Internal) {
                                            grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_SourceType].Value = MediaLocation.Unpacked;
                                        }

                                        grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_TemporaryFile].Value = "";

                                        if (changedItems == null)
                                            changedItems = new List<EditedMediaFile>();

                                        changedItems.Add(new EditedMediaFile(pOldPath, pEditedAnimation.Path_Win, pEditedAnimation.Name_ext));

                                        actualAnimation = pEditedAnimation.FullFileName;
                                        tmpGifFile = "";
                                        DrawAnimation();

                                        // Notify changes
                                        EditorObjectValueChanged(this, new EditorObjectValueChangedEventArgs(pEditedAnimation.FullFileName, pOldPath + "\\" + pEditedAnimation.Name_ext, (Int32)grdMedia.Rows[i].ChildBands[0].Rows[x].Cells[columnName_Id].Value, GenericStateMachineObjectAttributes.Animation));
                                    }
                                }
                            }
                        }
                    }
                }

                // InitMemoryMaps is reached only when the animation was not null and no exception
                // occurred.
                if (retCode == RetCodes.Ok)
                    retCode = InitMemoryMaps();
            }
            catch (Exception ex) {
                // An exception leaves the rows already processed updated, skips InitMemoryMaps and
                // returns WriteException's code.
                retCode = WriteException(ex);
            }

            return retCode;
        }

        /// <summary>
        /// Ricarica gli items in base ai dati presenti nella configurazione corrente
        /// </summary>
        public RetCodes ReloadContent() {
            // The grid is rebuilt from CurrentPackage.MMI rather than patched row by row.
            RetCodes retCode = RetCodes.Ok;

            DataSet ds = null;

            try {

                // Only Picture takes the picture path. Any other actualMediaType value is treated
                // as animations.
                if (actualMediaType == MediaType.Picture) {
                    retCode = this.PicturesToDataTable(CurrentPackage.MMI.Pictures, out ds);

                    if (retCode == RetCodes.Ok) {
                        // Binding a new DataSet replaces every row. FormatGrid then sets up the
                        // new layout, and the filter row is activated only if formatting
                        // succeeded.
                        grdMedia.DataSource = ds;

                        retCode = FormatGrid();

                        if (retCode == RetCodes.Ok) {
                            grdMedia.Rows.FilterRow.Activate();
                        }
                    }
                }
                else {
                    // Animations follow the same convert, bind, format and activate sequence with
                    // their own conversion method.
                    retCode = this.AnimationsToDataTable(CurrentPackage.MMI.Animations, out ds);

                    if (retCode == RetCodes.Ok) {
                        grdMedia.DataSource = ds;

                        retCode = FormatGrid();

                        if (retCode == RetCodes.Ok) {
                            grdMedia.Rows.FilterRow.Activate();
                        }
                    }
                }

                // Grouping and filtering are reapplied after binding because the new data source
                // drops the earlier layout. These two calls run even when conversion or formatting
                // failed, but not after an exception.
                Group(grouped);
                Filter(filtered);
            }
            catch (Exception ex) {
                // Any exception from conversion, binding, formatting, grouping or filtering ends
                // here, and WriteException supplies the returned code.
                retCode = WriteException(ex);
            }

            return retCode;
        }

        #endregion

    }
}
