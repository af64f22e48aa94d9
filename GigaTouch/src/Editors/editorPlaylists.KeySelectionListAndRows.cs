/*
 * Writes the Direct playlist from the editor grid back into the current package, and copies one
 * content's fields into grid rows or data rows. The rebuild runs only while the shared
 * initializing flag is clear, and it raises that flag until it is done. It can first move empty
 * direct steps to rotation and prune language rows. It then clears the playlist media in its id
 * range and adds media back row by row, collecting steps, connection settings and review files.
 * Afterwards it queues old files no row still names, saves the steps and updates the review group
 * and edited state. The ContentToRow and ContentToLanguageRow overloads fill parent or language
 * columns, and RowToContent reads the selected row through an overload that takes a row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Timers;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Resources;

using static GigaTouch.GigaTouchGlobal;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;

namespace GigaTouch.Editors
{
    public partial class editorPlaylists
    {
        #region METHODS

        /// <summary>
        /// This writes the Direct playlist grid back into the current package. It can first switch
        /// empty direct steps to rotation, then rebuild the steps, the selection settings and the
        /// media. It queues unused old files for deletion and refreshes the review group and the
        /// edited flags. It returns Ok, the first failing code that was not overwritten, the code
        /// of the removals (EmptyDirectStep for a connection-locked empty direct step) when the
        /// rest succeeded, or the code from WriteException.
        /// </summary>
        GigaTouchGlobal.RetCodes DataSetToKeySelectionList(
            bool pRemoveEmpties)
        {
            // Holds the running result. It first takes the GetGroupIndex code, then each removal,
            // media call and step save overwrites it in turn, so its value at the end is the last
            // code written.
            RetCodes ret = RetCodes.Ok;
            // Stays Ok unless pRemoveEmpties is set. It is returned in place of ret only when the
            // whole rebuild ends Ok.
            RetCodes removesRet = RetCodes.Ok;
            PlaylistType type = PlaylistType.Direct;
            ReviewPanel.ReviewManager.ReviewGroupType reviewType = ReviewPanel.ReviewManager.ReviewGroupType.Unknown;
            // Reused for every parent and language row, and at the end for the group's first file.
            ReviewPanel.ReviewFile reviewFile;
            System.Collections.Generic.List<GigaTouch.XmlConversion.XmlPlaylists_Step> steps = null;
            System.Collections.Generic.List<GigaTouch.XmlConversion.XmlPlaylists_SelectionPlayType> settings = null;

            UltraGrid grid = null;
            // Index of the Direct playlist's review group, filled by GetGroupIndex. It is read
            // only when the rebuild ends edited.
            int i = -1;
            int j = -1;
            // Starts from the model's edited flag and can only turn true here, from row flags or
            // from a removal.
            bool edited = false;
            // Set when any parent row has ContentEdited. It decides whether the playlist files,
            // and not just the settings, are marked edited.
            bool imageSaved = false;
            // Absolute content id as stored in the grid; the XML steps get it minus the playlist's
            // minimum id.
            int contentId = -1;
            GigaTouchGlobal.MediaType type_media = MediaType.None;
            string name = string.Empty;
            string definitionName = string.Empty;
            GigaTouchGlobal.MediaLocation location = MediaLocation.None;
            string repositoryPath = string.Empty;
            // Repository and unpacked folders of this playlist type. They depend only on type, so
            // they are the same for every row.
            string unpackedPath = string.Empty;
            string destPath = string.Empty;
            string errorTag = string.Empty;

            GigaTouch.XmlConversion.XmlPlaylists_Step step;
            GigaTouch.XmlConversion.XmlPlaylists_LanguageStep languageStep;
            GigaTouch.XmlConversion.XmlPlaylists_SelectionPlayType setting;

            // Paths of the files the playlist held before RemoveAllPlaylistMedia, each with a
            // parallel flag saying whether it may be deleted. Index n of a path list always
            // matches index n of its flag list, so both are pruned together.
            List<string> oldFilesIfImage = null;
            List<bool> oldFilesIfImage_MustBeDeleted = null;
            List<string> oldFilesIfAnimation = null;
            List<bool> oldFilesIfAnimation_MustBeDeleted = null;
            
            // Created lazily on the first row, so it stays null for an empty grid unless the
            // edited branch creates it.
            GigaTouch.ReviewPanel.ReviewFiles pReviewFiles = null;

            // While initializing is already set, nothing is read or written and Ok is returned.
            if (this.initializing == false)
            {
                try
                {
                    if (Program.UserConfig.SuperLog_UserActionsDetails)
                        GigaTouchGlobal.WriteLog("[Grid -> Data] playlist " + PlaylistType.Direct.ToString());

                    // Raised for the whole rebuild and cleared after the catch, so an exception
                    // does not leave it set.
                    initializing = true;

                    #region Edited

                    // The model's own edited flag is the starting value, so a playlist already
                    // marked edited stays edited even if no row is flagged.
                    edited = GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistEdited(PlaylistType.Direct);

                    #endregion

                    j = GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistIndex(type);
                    reviewType = ReviewPanel.ReviewManager.ReviewGroupType.PlaylistDirect;
                    // This code is what ret holds when the removal pass starts. If it is not Ok,
                    // no language rows are pruned, and a null grid returns it unchanged.
                    ret = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetGroupIndex(reviewType, out i);
                    // With no grid, none of the rebuild runs and the method returns the
                    // GetGroupIndex code.
                    grid = GetGrid(PlaylistType.Direct);

                    if (grid != null)
                    {
                        if (pRemoveEmpties)
                        {
                            #region DO REMOVES

                            #region Empty direct steps switch to rotation

                            // Walks rows from last to first. A row switched to rotation here is
                            // checked for language pruning in the same iteration.
                            for (int l = grid.Rows.Count - 1; l >= 0; l--)
                            {
                                // The casts expect a MediaType and a bool in these cells. Any
                                // other value, DBNull included, throws and ends in the catch,
                                // which returns the WriteException code.
                                if ((GigaTouchGlobal.MediaType)grid.Rows[l].Cells[columnName_ContentType].Value == GigaTouchGlobal.MediaType.None
                                    && (bool)grid.Rows[l].Cells[columnName_DispensingDirect].Value)
                                {
                                    // Equals(true) treats any value other than a boxed true as
                                    // unlocked. A locked row keeps direct dispensing and sets
                                    // EmptyDirectStep instead.
                                    if (!grid.Rows[l].Cells[columnName_ConnectionLocked].Value.Equals(true))
                                    {
                                        grid.Rows[l].Cells[columnName_DispensingDirect].Value = false;
                                        grid.Rows[l].Cells[columnName_DispensingRotation].Value = true;
                                    }
                                    else
                                    {
                                        ret = RetCodes.EmptyDirectStep;
                                    }
                                }

                                // Language rows are pruned only while ret is still Ok. After
                                // EmptyDirectStep or a failed removal, every row nearer the top
                                // keeps its language rows. LanguageStepsLocked uses the same
                                // Equals(true) test as above.
                                if (ret == RetCodes.Ok && (bool)grid.Rows[l].Cells[columnName_DispensingRotation].Value == true
                                    && !grid.Rows[l].Cells[columnName_LanguageStepsLocked].Value.Equals(true))
                                {
                                    if (grid.Rows[l].ChildBands != null)
                                    {
                                        for (int n = 0; n < grid.Rows[l].ChildBands.Count; n++)
                                        {
                                            for (int m = 0; m < grid.Rows[l].ChildBands[n].Rows.Count; m++)
                                            {
                                                // CanRemoveRow decides per language row. Rows it
                                                // rejects stay and are written out by the rebuild
                                                // below.
                                                if (CanRemoveRow(grid.Rows[l].ChildBands[n].Rows[m], type))
                                                {
                                                    // The step id and language id from the child row
                                                    // name the language step to remove.
                                                    ret = RemoveStep((int)grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageStepId].Value, (int)grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageLanguageId].Value, type, true, true);
                                                    if (ret.Equals(RetCodes.Ok))
                                                    {
                                                        // Flagging the parent row makes the rebuild below
                                                        // treat the playlist as edited.
                                                        grid.Rows[l].Cells[columnName_StepEdited].Value = true;
                                                        // Stepping m back looks at index m again, so a row
                                                        // that moves up when the band shrinks is not
                                                        // skipped.
                                                        m--;
                                                    }
                                                    else
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            #endregion

                            // The removals' code is kept, as ret is reused by the rebuild below.
                            removesRet = ret;

                            #endregion
                        }

                        // Clears all media of this playlist between its minimum and maximum ids
                        // before the rows add it back. The returned old-file lists are what the
                        // pruning and deletion steps below work on. This call overwrites ret,
                        // which is why the removal code was saved first.
                        ret = GigaTouchGlobal.CurrentPackage.MMI.RemoveAllPlaylistMedia(
                            type,
                            GetPlaylistMinId(type),
                            GetPlaylistMaxId(type),
                            out oldFilesIfImage,
                            out oldFilesIfImage_MustBeDeleted,
                            out oldFilesIfAnimation,
                            out oldFilesIfAnimation_MustBeDeleted);

                        // Filled in grid row order, one step and one setting per parent row, so
                        // index k of each list belongs to row k.
                        steps = new List<GigaTouch.XmlConversion.XmlPlaylists_Step>();
                        settings = new List<GigaTouch.XmlConversion.XmlPlaylists_SelectionPlayType>();

                        #region STEPS CICLE
                        
                        for (int l = 0; l < grid.Rows.Count; l++)
                        {
                            step = null;

                            #region EDITED

                            // Either flag on any row makes the whole playlist edited.
                            // ContentEdited also marks the media files as saved content.
                            if ((bool)grid.Rows[l].Cells[columnName_StepEdited].Value == true
                                || (bool)grid.Rows[l].Cells[columnName_ContentEdited].Value == true)
                                edited = true;

                            if ((bool)grid.Rows[l].Cells[columnName_ContentEdited].Value == true)
                                imageSaved = true;

                            #endregion

                            step = new GigaTouch.XmlConversion.XmlPlaylists_Step();
                            setting = new GigaTouch.XmlConversion.XmlPlaylists_SelectionPlayType();

                            // The grid numbers steps from 1 and the XML from 0; StepId 1 becomes
                            // Number 0.
                            step.Number = (int)grid.Rows[l].Cells[columnName_StepId].Value - 1;
                            step.ContentSound = (bool)grid.Rows[l].Cells[columnName_Sound].Value;
                            step.ContentDuration = 0;

                            // This replaces the setting created just above. The connection mode is
                            // Direct when the DispensingDirect cell is true and Rotation
                            // otherwise, and the lock comes from ConnectionLocked.
                            setting = new GigaTouch.XmlConversion.XmlPlaylists_SelectionPlayType(step.Number,
                                (bool)grid.Rows[l].Cells[columnName_DispensingDirect].Value ? ContentConnectionMode.Direct : ContentConnectionMode.Rotation,
                                (bool)grid.Rows[l].Cells[columnName_ConnectionLocked].Value);

                            // Reads the parent row's content. name and contentId are overwritten
                            // later by each language row.
                            contentId = (int)grid.Rows[l].Cells[columnName_ContentId].Value;
                            type_media = (GigaTouchGlobal.MediaType)grid.Rows[l].Cells[columnName_ContentType].Value;
                            name = (string)grid.Rows[l].Cells[columnName_ContentName].Value;
                            definitionName = (string)grid.Rows[l].Cells[columnName_ContentDefinitionName].Value;
                            location = (MediaLocation)grid.Rows[l].Cells[columnName_ContentLocation].Value;
                            repositoryPath = GetPlaylistPath_Repository(type);
                            unpackedPath = GetPlaylistPath_Unpacked(type);
                            // Repository rows use the package's full repository path and all
                            // others the full unpacked path. Only the GlobalVariable call for
                            // language rows uses it.
                            destPath = (GigaTouchGlobal.MediaLocation)grid.Rows[l].Cells[columnName_ContentLocation].Value == MediaLocation.Repository ? GigaTouchGlobal.CurrentPackage.FullRepositoryPath : GigaTouchGlobal.CurrentPackage.FullUnpackedPath;
                            errorTag = GetPlaylistPath_Linux(type);

                            // Stored relative to the playlist's range; with a minimum id of 1000,
                            // content id 1003 is written as 3.
                            step.ContentId = contentId - GetPlaylistMinId(type);
                            step.ContentType = type_media;

                            // A missing box gives -1 for both sizes.
                            int animationBox_width = this.PlaylistAnimationBox != null ? this.PlaylistAnimationBox.SizeX : -1;
                            int animationBox_height = this.PlaylistAnimationBox != null ? this.PlaylistAnimationBox.SizeY : -1;
                            int pictureBox_width = this.PlaylistPictureBox != null ? this.PlaylistPictureBox.SizeX : -1;
                            int pictureBox_height = this.PlaylistPictureBox != null ? this.PlaylistPictureBox.SizeY : -1;

                            // impostazione della selezione in base alle dimensioni dell'immagine
                            ret = GigaTouchGlobal.CurrentPackage.MMI.AddOrUpdatePlaylistMedia(
                                type,
                                contentId,
                                type_media,
                                definitionName,
                                GetPlaylistStandardGroup(type),
                                (bool)grid.Rows[l].Cells[columnName_ContentCached].Value,
                                type_media.Equals(MediaType.Animation) ? animationBox_width : pictureBox_width,
                                type_media.Equals(MediaType.Animation) ? animationBox_height : pictureBox_height,
                                (bool)grid.Rows[l].Cells[columnName_ContentLocked].Value,
                                errorTag,
                                repositoryPath,
                                unpackedPath,
                                location);

                            // Prunes the old-file lists only after a successful add. A path still
                            // used by this row is dropped so it is never queued for deletion.
                            if (ret.Equals(RetCodes.Ok))
                            {
                                switch (type_media)
                                {
                                    case MediaType.Picture:
                                        if (oldFilesIfImage != null)
                                        {
                                            for (int n = 0; n < oldFilesIfImage.Count; n++)
                                            {
                                                // The comparison path uses the folder picked by the
                                                // row's location, with trailing backslashes trimmed.
                                                // Folder "Repo\" and name "a.png" give "Repo\a.png",
                                                // which must equal the old path exactly.
                                                if ((MediaLocation)grid.Rows[l].Cells[columnName_ContentLocation].Value == MediaLocation.Repository)
                                                {
                                                    if (oldFilesIfImage[n] == GetPlaylistPath_Repository(type).TrimEnd('\\') + @"\" + name)
                                                    {
                                                        // Both lists lose index n together so the flags stay
                                                        // aligned. n is stepped back because the next entry
                                                        // has moved into index n.
                                                        oldFilesIfImage.RemoveAt(n);
                                                        oldFilesIfImage_MustBeDeleted.RemoveAt(n);
                                                        n--;
                                                    }
                                                }
                                                else
                                                {
                                                    if (oldFilesIfImage[n] == GetPlaylistPath_Unpacked(type).TrimEnd('\\') + @"\" + name)
                                                    {
                                                        oldFilesIfImage.RemoveAt(n);
                                                        oldFilesIfImage_MustBeDeleted.RemoveAt(n);
                                                        n--;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    // Same pruning for animation files, against the animation
                                    // lists.
                                    case MediaType.Animation:
                                        if (oldFilesIfAnimation != null)
                                        {
                                            for (int n = 0; n < oldFilesIfAnimation.Count; n++)
                                            {
                                                if ((MediaLocation)grid.Rows[l].Cells[columnName_ContentLocation].Value == MediaLocation.Repository)
                                                {
                                                    if (oldFilesIfAnimation[n] == GetPlaylistPath_Repository(type).TrimEnd('\\') + @"\" + name)
                                                    {
                                                        oldFilesIfAnimation.RemoveAt(n);
                                                        oldFilesIfAnimation_MustBeDeleted.RemoveAt(n);
                                                        n--;
                                                    }
                                                }
                                                else
                                                {
                                                    if (oldFilesIfAnimation[n] == GetPlaylistPath_Unpacked(type).TrimEnd('\\') + @"\" + name)
                                                    {
                                                        oldFilesIfAnimation.RemoveAt(n);
                                                        oldFilesIfAnimation_MustBeDeleted.RemoveAt(n);
                                                        n--;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                }
                            }

                            #region REVIEW

                            // One review entry per content. The name is passed for both name
                            // arguments.
                            reviewFile = new ReviewPanel.ReviewFile(
                                contentId,
                                false,
                                false,
                                repositoryPath,
                                unpackedPath,
                                errorTag,
                                name,
                                name,
                                reviewType,
                                GigaTouchGlobal.CurrentPackage.FlashPath,
                                GigaTouchGlobal.CurrentPackage.SDCardPath,
                                GigaTouchGlobal.CurrentPackage.HddPath,
                                GigaTouchGlobal.CurrentPackage.UsbPath);
                            // Saved and Sent both copy ContentEdited. If the playlist ends edited,
                            // the loop near the end resets both to false for every collected file.
                            reviewFile.Saved = (bool)grid.Rows[l].Cells[columnName_ContentEdited].Value;
                            reviewFile.Sent = (bool)grid.Rows[l].Cells[columnName_ContentEdited].Value;

                            if (pReviewFiles == null)
                                pReviewFiles = new ReviewPanel.ReviewFiles();

                            // AddIfUnique decides whether an entry matching one already collected
                            // is skipped.
                            pReviewFiles.AddIfUnique(reviewFile);

                            #endregion

                            #region LANGUAGES CICLE

                            // Each child row of each child band becomes one language step of this
                            // step.
                            if (grid.Rows[l].ChildBands != null)
                            {
                                for (int n = 0; n < grid.Rows[l].ChildBands.Count; n++)
                                {
                                    for (int m = 0; m < grid.Rows[l].ChildBands[n].Rows.Count; m++)
                                    {
                                        languageStep = new GigaTouch.XmlConversion.XmlPlaylists_LanguageStep();

                                        languageStep.LanguageId = (int)grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageLanguageId].Value;
                                        // Carries the language row's content-id lock into the XML
                                        // as ContentIdReadOnly.
                                        languageStep.ContentIdReadOnly = (bool)grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageContentIdLocked].Value;

                                        // The language media below reuses the parent's type_media
                                        // and its box sizes, not a type read from the language
                                        // row.
                                        contentId = (int)grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageContentId].Value;
                                        name = (string)grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageContentName].Value;
                                        definitionName = (string)grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageContentDefinitionName].Value;

                                        // Same offset from the minimum id as the parent content.
                                        // In GlobalVariable mode the media is added with destPath
                                        // and errorTag; otherwise it is added with the playlist
                                        // folders and the language row's own location.
                                        languageStep.ContentId = contentId - GetPlaylistMinId(type);
                                        // modificho id di 'x' per il playlist di riferimento 

                                        if (GigaTouchGlobal.CurrentPackage.MMI.PlaylistManagementMode == PlaylistManagementMode.GlobalVariable)
                                            ret = GigaTouchGlobal.CurrentPackage.MMI.AddOrUpdatePlaylistMedia(
                                                type,
                                                contentId,
                                                type_media,
                                                definitionName,
                                                GetPlaylistStandardGroup(type),
                                                (bool)grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageContentCached].Value,
                                                type_media.Equals(MediaType.Animation) ? animationBox_width : pictureBox_width,
                                                type_media.Equals(MediaType.Animation) ? animationBox_height : pictureBox_height,
                                                (bool)grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageContentLocked].Value,
                                                destPath,
                                                errorTag);
                                        else
                                            ret = GigaTouchGlobal.CurrentPackage.MMI.AddOrUpdatePlaylistMedia(
                                                type,
                                                contentId,
                                                type_media,
                                                definitionName,
                                                GetPlaylistStandardGroup(type),
                                                (bool)grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageContentCached].Value,
                                                type_media.Equals(MediaType.Animation) ? animationBox_width : pictureBox_width,
                                                type_media.Equals(MediaType.Animation) ? animationBox_height : pictureBox_height,
                                                (bool)grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageContentLocked].Value,
                                                errorTag,
                                                repositoryPath,
                                                unpackedPath,
                                                (GigaTouchGlobal.MediaLocation)grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageContentLocation].Value);

                                        // Same pruning as for the parent row, but the folder is
                                        // chosen by the language row's location.
                                        if (ret.Equals(RetCodes.Ok))
                                        {
                                            switch (type_media)
                                            {
                                                case MediaType.Picture:
                                                    if (oldFilesIfImage != null)
                                                    {
                                                        for (int o = 0; o < oldFilesIfImage.Count; o++)
                                                        {
                                                            if ((MediaLocation)grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageContentLocation].Value == MediaLocation.Repository)
                                                            {
                                                                if (oldFilesIfImage[o] == GetPlaylistPath_Repository(type).TrimEnd('\\') + @"\" + name)
                                                                {
                                                                    oldFilesIfImage.RemoveAt(o);
                                                                    oldFilesIfImage_MustBeDeleted.RemoveAt(o);
                                                                    o--;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (oldFilesIfImage[o] == GetPlaylistPath_Unpacked(type).TrimEnd('\\') + @"\" + name)
                                                                {
                                                                    oldFilesIfImage.RemoveAt(o);
                                                                    oldFilesIfImage_MustBeDeleted.RemoveAt(o);
                                                                    o--;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    break;
                                                case MediaType.Animation:
                                                    if (oldFilesIfAnimation != null)
                                                    {
                                                        for (int o = 0; o < oldFilesIfAnimation.Count; o++)
                                                        {
                                                            if ((MediaLocation)grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageContentLocation].Value == MediaLocation.Repository)
                                                            {
                                                                if (oldFilesIfAnimation[o] == GetPlaylistPath_Repository(type).TrimEnd('\\') + @"\" + name)
                                                                {
                                                                    oldFilesIfAnimation.RemoveAt(o);
                                                                    oldFilesIfAnimation_MustBeDeleted.RemoveAt(o);
                                                                    o--;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (oldFilesIfAnimation[o] == GetPlaylistPath_Unpacked(type).TrimEnd('\\') + @"\" + name)
                                                                {
                                                                    oldFilesIfAnimation.RemoveAt(o);
                                                                    oldFilesIfAnimation_MustBeDeleted.RemoveAt(o);
                                                                    o--;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    break;
                                            }
                                        }

                                        #region REVIEW

                                        // Same review entry as for the parent, built from the
                                        // language content's id and name.
                                        reviewFile = new ReviewPanel.ReviewFile(
                                            contentId,
                                            false,
                                            false,
                                            repositoryPath,
                                            unpackedPath,
                                            errorTag,
                                            name,
                                            name,
                                            reviewType,
                                            GigaTouchGlobal.CurrentPackage.FlashPath,
                                            GigaTouchGlobal.CurrentPackage.SDCardPath,
                                            GigaTouchGlobal.CurrentPackage.HddPath,
                                            GigaTouchGlobal.CurrentPackage.UsbPath);
                                        // Saved and Sent copy the language row's edited flag,
                                        // subject to the same reset when the playlist ends edited.
                                        reviewFile.Saved = (bool)grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageContentEdited].Value;
                                        reviewFile.Sent = (bool)grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageContentEdited].Value;

                                        if (pReviewFiles == null)
                                            pReviewFiles = new ReviewPanel.ReviewFiles();

                                        pReviewFiles.AddIfUnique(reviewFile);

                                        #endregion

                                        // A language step is added whatever its media call
                                        // returned; a failure shows only through ret.
                                        step.LanguageSteps.Add(languageStep);
                                        if (Program.UserConfig.SuperLog_UserActionsDetails)
                                            GigaTouchGlobal.WriteLog(" - LANGUAGESTEP: " + languageStep.ToString());

                                        // Cleared once written, so a later call does not count
                                        // this language row as edited unless it changes again.
                                        grid.Rows[l].ChildBands[n].Rows[m].Cells[columnName_LanguageContentEdited].Value = false;
                                    }
                                }
                            }

                            #endregion

                            // impostazione relative ai STEPS
                            steps.Add(step);
                            if (Program.UserConfig.SuperLog_UserActionsDetails)
                                GigaTouchGlobal.WriteLog(" - STEP: " + step.ToString());

                            // Clearing both flags means a later call marks the playlist edited
                            // only for rows changed after this save.
                            grid.Rows[l].Cells[columnName_ContentEdited].Value = false;
                            grid.Rows[l].Cells[columnName_StepEdited].Value = false;
                            // The setting is added at the same index as the step just added.
                            settings.Add(setting);
                        }

                        #endregion

                        // rimozione di vecchie immagini che non servono più, cioè tolte solo per sostituzione ma poi non presenti per reinserimento nel playlist
                        #region VECCHIE IMMAGINI

                        if (ret.Equals(RetCodes.Ok))
                        {
                            // Whatever stayed in the lists was not matched by any row, so each
                            // path still flagged for deletion is queued on the package. It runs
                            // only if the last ret is Ok.
                            if (oldFilesIfImage != null)
                            {
                                for (int l = 0; l < oldFilesIfImage.Count; l++)
                                {
                                    // Entries flagged false stay on disk even when no row uses
                                    // them.
                                    if (oldFilesIfImage_MustBeDeleted[l] == true)
                                        GigaTouchGlobal.CurrentPackage.FilesToDeleteOnSave.Add(oldFilesIfImage[l]);
                                }
                            }

                            if (oldFilesIfAnimation != null)
                            {
                                for (int l = 0; l < oldFilesIfAnimation.Count; l++)
                                {
                                    if (oldFilesIfAnimation_MustBeDeleted[l] == true)
                                        GigaTouchGlobal.CurrentPackage.FilesToDeleteOnSave.Add(oldFilesIfAnimation[l]);
                                }
                            }
                        }

                        #endregion

                        if (ret.Equals(RetCodes.Ok))
                        {
                            // The collected steps and settings replace the playlist's selection
                            // data in one call, only when ret is still Ok.
                            ret = GigaTouchGlobal.CurrentPackage.MMI.SetPlaylistSelectionSteps(type, steps, settings);
                        }

                        #region REVIEW

                        if (ret.Equals(RetCodes.Ok))
                        {
                            if (edited == true)
                            {
                                // Group i must already hold at least one file. Its first file is
                                // kept at the front of the new list and marked unsaved and unsent,
                                // and the rest of the old file list is dropped.
                                reviewFile = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].Files[0];
                                reviewFile.Saved = false;
                                reviewFile.Sent = false;

                                if (pReviewFiles == null)
                                    pReviewFiles = new ReviewPanel.ReviewFiles();

                                pReviewFiles.Insert(0, reviewFile);

                                // Every collected file, the kept first one included, is marked
                                // unsaved, unsent and selected, whatever the row flags set
                                // earlier.
                                for (int l = 0; l < pReviewFiles.Count; l++)
                                {
                                    pReviewFiles[l].Saved = false;
                                    pReviewFiles[l].Sent = false;
                                    pReviewFiles[l].Selected = true;
                                }
                                // Replaces the group's files with the collected list and marks the
                                // whole group unsaved, unsent and selected.
                                GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].Files = pReviewFiles;
                                GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].Saved = GigaTouchGlobal.Tribool.False;
                                GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].Sent = GigaTouchGlobal.Tribool.False;
                                GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[i].Selected = GigaTouchGlobal.Tribool.True;
                            }
                        }

                        #endregion

                        if (ret.Equals(RetCodes.Ok))
                        {
                            if (edited == true)
                            {
                                // In GlobalVariable mode the playlist is marked as a global variable.
                                // Otherwise it is marked as a playlist setting.
                                if (GigaTouchGlobal.CurrentPackage.MMI.PlaylistManagementMode == PlaylistManagementMode.GlobalVariable)
                                    GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.GlobalVariable_Playlist, GigaTouch.Editors.editorPlaylists.PlaylistType.Direct);
                                else
                                    GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.PlaylistSetting, PlaylistType.Direct);

                                // Only content edits mark the playlist files; step or connection
                                // edits alone mark just the settings.
                                if (imageSaved == true)
                                    GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.PlaylistFile, PlaylistType.Direct);
                            }
                        }

                        // A clean rebuild returns the removal code, so an EmptyDirectStep from a
                        // locked empty row still reaches the caller.
                        if (ret.Equals(RetCodes.Ok))
                            ret = removesRet;
                    }

                }
                catch (Exception ex)
                {
                    // Any exception, including a bad cell cast, is logged, and its code replaces
                    // ret.
                    ret = GigaTouchGlobal.WriteException(ex);
                }
                // Runs after both the normal path and the catch.
                initializing = false;
            }

            // Ok when the call was skipped because initializing was set.
            return ret;
        }

        /// <summary>
        /// Writes one content into the parent content cells of a grid row and returns the result of
        /// FormatRow. A null row leaves everything unchanged and returns Ok.
        /// </summary>
        private GigaTouchGlobal.RetCodes ContentToRow(
            ref UltraGridRow pRow,
            int pId,
            GigaTouchGlobal.MediaType pType,
            string pName,
            string pDefinitionName,
            GigaTouchGlobal.MediaLocation pLocation,
            long pBytes, 
            decimal pSize,
            string pUm,
            bool pFound,
            bool pCached,
            bool pReadOnly)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                if (pRow != null)
                {
                    pRow.Cells[columnName_ContentId].Value = pId;
                    pRow.Cells[columnName_ContentType].Value = pType;
                    pRow.Cells[columnName_ContentName].Value = pName;
                    pRow.Cells[columnName_ContentDefinitionName].Value = pDefinitionName;
                    pRow.Cells[columnName_ContentLocation].Value = pLocation;
                    pRow.Cells[columnName_ContentBytes].Value = pBytes;
                    pRow.Cells[columnName_ContentSize].Value = pSize;
                    pRow.Cells[columnName_ContentSizeUm].Value = pUm;
                    // Play and Stop cells are set to empty text whatever content is written.
                    pRow.Cells[columnName_ContentPlay].Value = "";
                    pRow.Cells[columnName_ContentStop].Value = "";
                    // pFound is shown only through the preview status: Ok when found, Missing
                    // otherwise.
                    pRow.Cells[columnName_ContentPreviewStatus].Value = pFound ? PlaylistContentPreviewStatus.Ok : PlaylistContentPreviewStatus.Missing;
                    pRow.Cells[columnName_ContentCached].Value = pCached;
                    pRow.Cells[columnName_ContentLocked].Value = pReadOnly;
                    // Formatting runs only after every cell is set. Its code becomes the method's
                    // result.
                    ret = FormatRow(pRow);
                }

            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Fills the same parent content columns in a plain data row. It does not format anything,
        /// so it returns Ok unless setting a column throws.
        /// </summary>
        private GigaTouchGlobal.RetCodes ContentToRow(
            ref System.Data.DataRow pRow,
            int pId,
            GigaTouchGlobal.MediaType pType,
            string pName,
            string pDefinitionName,
            GigaTouchGlobal.MediaLocation pLocation,
            long pBytes,
            decimal pSize,
            string pUm,
            bool pFound,
            bool pCached,
            bool pReadOnly)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                // A null row is skipped and Ok returned.
                if (pRow != null)
                {
                    pRow[columnName_ContentId] = pId;
                    pRow[columnName_ContentType] = pType;
                    pRow[columnName_ContentName] = pName;
                    pRow[columnName_ContentDefinitionName] = pDefinitionName;
                    pRow[columnName_ContentLocation] = pLocation;
                    pRow[columnName_ContentBytes] = pBytes;
                    pRow[columnName_ContentSize] = pSize;
                    pRow[columnName_ContentSizeUm] = pUm;
                    pRow[columnName_ContentPlay] = "";
                    pRow[columnName_ContentStop] = "";
                    // Same preview mapping as the grid overload: Ok when found, Missing otherwise.
                    pRow[columnName_ContentPreviewStatus] = pFound ? PlaylistContentPreviewStatus.Ok : PlaylistContentPreviewStatus.Missing;
                    pRow[columnName_ContentCached] = pCached;
                    pRow[columnName_ContentLocked] = pReadOnly;
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Language-row counterpart of the grid ContentToRow. It writes the language content
        /// columns and then formats the row.
        /// </summary>
        private GigaTouchGlobal.RetCodes ContentToLanguageRow(
            ref UltraGridRow pRow,
            int pId,
            GigaTouchGlobal.MediaType pType,
            string pName,
            string pDefinitionName,
            GigaTouchGlobal.MediaLocation pLocation,
            long pBytes,
            decimal pSize,
            string pUm,
            bool pFound,
            bool pCached,
            bool pReadOnly,
            bool pConnection)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                if (pRow != null)
                {
                    pRow.Cells[columnName_LanguageContentId].Value = pId;
                    pRow.Cells[columnName_LanguageContentType].Value = pType;
                    pRow.Cells[columnName_LanguageContentName].Value = pName;
                    pRow.Cells[columnName_LanguageContentDefinitionName].Value = pDefinitionName;
                    pRow.Cells[columnName_LanguageContentLocation].Value = pLocation;
                    pRow.Cells[columnName_LanguageContentBytes].Value = pBytes;
                    pRow.Cells[columnName_LanguageContentSize].Value = pSize;
                    pRow.Cells[columnName_LanguageContentSizeUm].Value = pUm;
                    pRow.Cells[columnName_LanguageContentPlay].Value = "";
                    pRow.Cells[columnName_LanguageContentStop].Value = "";
                    pRow.Cells[columnName_LanguageContentPreviewStatus].Value = pFound ? PlaylistContentPreviewStatus.Ok : PlaylistContentPreviewStatus.Missing;
                    pRow.Cells[columnName_LanguageContentCached].Value = pCached;
                    pRow.Cells[columnName_LanguageContentLocked].Value = pReadOnly;
                    // pConnection is used only here, passed on to FormatLanguageRow.
                    ret = FormatLanguageRow(pRow, pConnection);
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Data-row version for language columns. It has no connection argument and does no
        /// formatting.
        /// </summary>
        private GigaTouchGlobal.RetCodes ContentToLanguageRow(
            ref System.Data.DataRow pRow,
            int pId,
            GigaTouchGlobal.MediaType pType,
            string pName,
            string pDefinitionName,
            GigaTouchGlobal.MediaLocation pLocation,
            long pBytes,
            decimal pSize,
            string pUm,
            bool pFound,
            bool pCached,
            bool pReadOnly)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                // A null row is skipped and Ok returned.
                if (pRow != null)
                {
                    pRow[columnName_LanguageContentId] = pId;
                    pRow[columnName_LanguageContentType] = pType;
                    pRow[columnName_LanguageContentName] = pName;
                    pRow[columnName_LanguageContentDefinitionName] = pDefinitionName;
                    pRow[columnName_LanguageContentLocation] = pLocation;
                    pRow[columnName_LanguageContentBytes] = pBytes;
                    pRow[columnName_LanguageContentSize] = pSize;
                    pRow[columnName_LanguageContentSizeUm] = pUm;
                    pRow[columnName_LanguageContentPlay] = "";
                    pRow[columnName_LanguageContentStop] = "";
                    pRow[columnName_LanguageContentPreviewStatus] = pFound ? PlaylistContentPreviewStatus.Ok : PlaylistContentPreviewStatus.Missing;
                    pRow[columnName_LanguageContentCached] = pCached;
                    pRow[columnName_LanguageContentLocked] = pReadOnly;
                }
            }
            catch (Exception ex)
            {
                ret = GigaTouchGlobal.WriteException(ex);
            }
            return ret;
        }

        /// <summary>
        /// Reads the content fields of the currently selected row through the overload that takes a
        /// row, returning that overload's code.
        /// </summary>
        private GigaTouchGlobal.RetCodes RowToContent(
            out int pId,
            out GigaTouchGlobal.MediaType pType,
            out string pName,
            out string pDefinitionName,
            out GigaTouchGlobal.MediaLocation pLocation,
            out long pBytes,
            out decimal pSize,
            out string pUm,
            out bool pFound,
            out bool pCached,
            out bool pReadOnly)
        {
            // this.SelectedRow is passed as it stands, so whatever that overload does with a
            // missing selection applies here.
            return RowToContent(
                this.SelectedRow,
                out pId,
                out pType, 
                out pName,
                out pDefinitionName,
                out pLocation,
                out pBytes,
                out pSize,
                out pUm,
                out pFound,
                out pCached,
                out pReadOnly);
        }

        #endregion
    }
}
