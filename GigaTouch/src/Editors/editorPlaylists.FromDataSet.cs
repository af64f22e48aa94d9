/*
 * Copies an edited playlist grid back into the current package. It prunes empty steps, rebuilds
 * the playlist's step list, re-registers each step's media, and refreshes the review group for
 * that playlist. DataSetToPlaylist first deletes grid rows whose content type is zero and
 * renumbers the rest. It then asks the package MMI to drop all media in the playlist's id range,
 * re-adds the media of each remaining step and language step, and strikes re-used files from the
 * returned deletion lists. Surviving repository files are queued for deletion on save, the new
 * steps go to SetPlaylistSteps, grid edited flags are cleared and edited marks are raised on the
 * package. The instance flag initializing blocks nested runs while the grid is rewritten.
 */
using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;

namespace GigaTouch.Editors
{
    public partial class editorPlaylists : editorGeneric
    {
        /// <summary>
        /// Returns the code of the last package call it made, Ok when initializing was already set,
        /// or the code from WriteException after a caught exception. Grid rows and cells are
        /// changed in place: empty steps are deleted, durations may be rewritten and edited flags
        /// are reset. The grid is therefore an output as well as the input.
        /// </summary>
        private GigaTouchGlobal.RetCodes DataSetToPlaylist(
            editorPlaylists.PlaylistType pType)
        {
            // Each gated package call below overwrites this. Later steps run only while it is Ok.
            var retVal = GigaTouchGlobal.RetCodes.Ok;
            // Stays Unknown for any playlist type other than Standby, Disabled and Rotation. It is
            // passed both to GetGroupIndex and to every ReviewFile built below.
            GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType groupType = GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.Unknown;
            UltraGrid table = null;
            // Index into ReviewPackage.Groups filled by GetGroupIndex. It is read only at the end,
            // when tableEdited is true and the group's file list is rebuilt.
            int groupIndex = -1;
            // Starts from the package's stored edited state. It is raised by any row whose step or
            // content is edited, or whose duration gets rewritten. It decides whether the review
            // group is rebuilt and which package content is marked edited.
            bool tableEdited = false;
            // Raised only by a main step's ContentEdited cell; language rows do not set it. When
            // true, the playlist file itself is marked edited at the end.
            bool contentEdited = false;
            int contentId = -1;
            GigaTouchGlobal.MediaType contentType = GigaTouchGlobal.MediaType.None;
            string contentName = "";
            string contentDefinitionName = "";
            string sourcePathRepository = "";
            string sourcePathUnpacked = "";
            string destPath = "";
            string linuxPath = "";
            // Spot size passed to AddOrUpdatePlaylistMedia, taken from the animation or picture
            // box depending on content type. It is -1 when that box is null. Language rows reuse
            // the values set for their parent step.
            int spotSize = -1, spotSizeProp = -1;
            
            // Filled by RemoveAllPlaylistMedia as parallel lists. Entry i of a path list pairs
            // with entry i of its IsRepository list, so every removal below is made on both lists
            // at the same index.
            List<string> listFilesToDelete = null;
            List<bool> listIsRepository = null;
            List<string> listAnimationFilesToDelete = null;
            List<bool> listAnimationIsRepository = null;

            GigaTouch.XmlConversion.XmlPlaylists_Step playlistStep = null;
            GigaTouch.XmlConversion.XmlPlaylists_LanguageStep playlistLanguageStep = null;
            GigaTouch.ReviewPanel.ReviewFile reviewFile = null;
            
            // Steps in final grid order, built after pruning. They are handed to SetPlaylistSteps
            // as the playlist's full step list.
            List<GigaTouch.XmlConversion.XmlPlaylists_Step> newTableData = null;
            // Review entries for each step's and language step's content, created on first use.
            // The list is stored in the review group only when tableEdited is true.
            GigaTouch.ReviewPanel.ReviewFiles files = null;

            // While initializing is set, a call does nothing and returns Ok. This keeps grid
            // changes made during a run from starting a second run through this method.
            if (this.initializing == false)
            {
                try
                {
                    if (Program.UserConfig.SuperLog_UserActionsDetails)
                    {
                        GigaTouchGlobal.WriteLog("[Grid -> Data] playlist " + pType.ToString());
                    }
                    // Set before any grid edits. It is cleared after the try/catch, so it is
                    // released on a caught exception too.
                    this.initializing = true;

                    // Seeds tableEdited so that edits recorded earlier in the package still
                    // trigger the review rebuild and edited marks below.
                    tableEdited = GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistEdited(pType);

                    GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistIndex(pType);

                    // Maps the playlist type to its review group; the group index found here is
                    // used at the end.
                    switch (pType)
                    {
                        case PlaylistType.Standby:
                            groupType = GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.PlaylistStandby;
                            break;
                        case PlaylistType.Disabled:
                            groupType = GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.PlaylistDisabled;
                            break;
                        case PlaylistType.Rotation:
                            groupType = GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.PlaylistRotation;
                            break;
                    }

                    // When a grid exists, RemoveAllPlaylistMedia overwrites this code. So it
                    // reaches the caller only when GetGrid returns null.
                    retVal = GigaTouchGlobal.CurrentPackage.ReviewPackage.GetGroupIndex(groupType, out groupIndex);

                    table = this.GetGrid(pType);

                    // With no grid for this playlist type, nothing is changed and the method
                    // returns the group lookup code.
                    if (table != null)
                    {
                        //First and foremost delete all useless steps
                        for (int r = ((Infragistics.Shared.DisposableObjectCollectionBase)(table.Rows)).Count - 1; r >= 0; r--)
                        {
                            // Rows are walked from last to first, so deleting row r never shifts a
                            // row still to be visited. A row whose content type is zero is an
                            // empty step and is removed.
                            if (((GigaTouchGlobal.MediaType)table.Rows[r].Cells[columnName_ContentType].Value) == 0)
                            {
                                // Before the delete, every row with a higher step id moves down by
                                // one so ids stay contiguous. Example: ids 1,2,3,4 with the row of
                                // id 2 empty; 3 becomes 2 and 4 becomes 3, giving 1,2,3. Rows with
                                // lower ids keep their ids.
                                for (int id = 0;
                                     id < ((Infragistics.Shared.DisposableObjectCollectionBase) (table.Rows)).Count;
                                     id++)
                                {
                                    //update superior
                                    if ((int) table.Rows[id].Cells[columnName_StepId].Value >
                                        (int) table.Rows[r].Cells[columnName_StepId].Value)
                                    {
                                        table.Rows[id].Cells[columnName_StepId].Value =
                                            (int) table.Rows[id].Cells[columnName_StepId].Value - 1;
                                    }
                                }
                                //delete in row
                                table.Rows[r].Delete(false);
                            }
                            else
                            {
                                // A kept step has its language rows pruned the same way, band by
                                // band.
                                if (table.Rows[r].ChildBands != null)
                                {
                                    for (int b = 0; b < table.Rows[r].ChildBands.Count; b++)
                                    {
                                        for (int lr = 0; lr < table.Rows[r].ChildBands[b].Rows.Count; lr++)
                                        {
                                            // Language rows are walked forward here. After a
                                            // delete, lr steps back one so the row that slid into
                                            // index lr is also checked.
                                            if (((GigaTouchGlobal.MediaType)
                                                table.Rows[r].ChildBands[b].Rows[lr].Cells[columnName_LanguageContentType]
                                                    .Value) == 0)
                                            {
                                                // Language step ids are renumbered only among rows
                                                // of the same band, by the same rule as main steps.
                                                for (int id = 0; id < table.Rows[r].ChildBands[b].Rows.Count; id++)
                                                {
                                                    //update superior
                                                    if ((int) table.Rows[r].ChildBands[b].Rows[id]
                                                            .Cells[columnName_LanguageStepId].Value >
                                                        (int) table.Rows[r].ChildBands[b].Rows[lr]
                                                            .Cells[columnName_LanguageStepId].Value)
                                                    {
                                                        table.Rows[r].ChildBands[b].Rows[id]
                                                                .Cells[columnName_LanguageStepId].Value =
                                                            (int) table.Rows[r].ChildBands[b].Rows[id]
                                                                .Cells[columnName_LanguageStepId].Value - 1;
                                                    }
                                                }
                                                //delete in row
                                                table.Rows[r].ChildBands[b].Rows[lr].Delete(false);
                                                // Without this step back, the row moved into index
                                                // lr by the delete would be skipped.
                                                lr--;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Clears all media of this playlist between its minimum and maximum id. It
                        // returns the files that held that media, split into pictures and
                        // animations, each with a flag telling whether it lies in the repository.
                        // Files whose content is re-added below are struck from these lists.
                        // Entries left at the end are those no remaining step matched.
                        retVal = GigaTouchGlobal.CurrentPackage.MMI.RemoveAllPlaylistMedia(pType, this.GetPlaylistMinId(pType), this.GetPlaylistMaxId(pType),
                            out listFilesToDelete, out listIsRepository, out listAnimationFilesToDelete, out listAnimationIsRepository);

                        newTableData = new List<GigaTouch.XmlConversion.XmlPlaylists_Step>();
                        // Second pass over the pruned grid: each row becomes one
                        // XmlPlaylists_Step, and its media is registered again.
                        for (int r = 0; r < ((Infragistics.Shared.DisposableObjectCollectionBase)(table.Rows)).Count; r++)
                        {
                            playlistStep = null;

                            // The edited flags are read here, before they are cleared at the end
                            // of this row, so this run's edits still count.
                            if ((bool)table.Rows[r].Cells[columnName_StepEdited].Value ||
                                (bool)table.Rows[r].Cells[columnName_ContentEdited].Value)
                            {
                                tableEdited = true;
                            }
                            if ((bool)table.Rows[r].Cells[columnName_ContentEdited].Value)
                            {
                                contentEdited = true;
                            }

                            // Number uses the step id as renumbered by the pruning pass, so step
                            // numbers stay contiguous.
                            playlistStep = new GigaTouch.XmlConversion.XmlPlaylists_Step();
                            //subtract 1 to remove dash
                            playlistStep.Number = (int)table.Rows[r].Cells[columnName_StepId].Value - 1;
                            playlistStep.ContentSound = (bool)table.Rows[r].Cells[columnName_Sound].Value;
                            playlistStep.NumberReadOnly = (bool)table.Rows[r].Cells[columnName_NumberLocked].Value;
                            playlistStep.ContentDurationReadOnly = (bool)table.Rows[r].Cells[columnName_DurationLocked].Value;
                            playlistStep.ContentIdReadOnly = (bool)table.Rows[r].Cells[columnName_ContentIdLocked].Value;
                            playlistStep.ContentSoundReadOnly = (bool)table.Rows[r].Cells[columnName_SoundLocked].Value;
                            playlistStep.ContentTypeReadOnly = (bool)table.Rows[r].Cells[columnName_ContentTypeLocked].Value;
                            playlistStep.LanguageStepsReadOnly = (bool)table.Rows[r].Cells[columnName_LanguageStepsLocked].Value;

                            // Rotation steps carry no duration. All other types take the grid's
                            // duration after the fixes below.
                            if (pType == PlaylistType.Rotation)
                            {
                                playlistStep.ContentDuration = 0;
                            }
                            else
                            {
                                // When the duration-type cell is false, the duration value is
                                // forced to the playlist's default. That default is -1 if the
                                // playlist uses limited-duration videos, otherwise 0. The row and
                                // playlist are marked edited only when the value actually changes.
                                if ((bool)table.Rows[r].Cells[columnName_DurationType].Value == false)
                                {
                                    if (PlaylistUsesLimitedDurationVideos(pType))
                                    {
                                        if ((int)table.Rows[r].Cells[columnName_DurationValue].Value != -1)
                                        {
                                            table.Rows[r].Cells[columnName_DurationValue].Value = -1;
                                            table.Rows[r].Cells[columnName_StepEdited].Value = true;

                                            tableEdited = true;
                                            this.SetPlaylistEdited(pType, true, true, false);
                                        }
                                    }
                                    else
                                    {
                                        if ((int)table.Rows[r].Cells[columnName_DurationValue].Value != 0)
                                        {
                                            table.Rows[r].Cells[columnName_DurationValue].Value = 0;
                                            table.Rows[r].Cells[columnName_StepEdited].Value = true;

                                            tableEdited = true;
                                            this.SetPlaylistEdited(pType, true, true, false);
                                        }
                                    }
                                }
                                // A picture cannot keep the default 0 or -1 and gets 7 instead.
                                // Example: a picture row whose duration-type cell is false, in a
                                // limited-duration playlist, is first set to -1 and then to 7, and
                                // each write marks it edited. On a later run, 7 is again replaced
                                // by -1 and then 7.
                                if ((int)table.Rows[r].Cells[columnName_DurationValue].Value == 0 ||
                                    (int)table.Rows[r].Cells[columnName_DurationValue].Value == -1)
                                {
                                    if (((GigaTouchGlobal.MediaType)table.Rows[r].Cells[columnName_ContentType].Value) == GigaTouchGlobal.MediaType.Picture)
                                    {
                                        table.Rows[r].Cells[columnName_DurationValue].Value = 7;
                                        table.Rows[r].Cells[columnName_StepEdited].Value = true;
                                        tableEdited = true;
                                        this.SetPlaylistEdited(pType, true, true, false);
                                    }
                                }
                                // The duration stored is the grid value after both fixes above,
                                // written back into the grid first.
                                playlistStep.ContentDuration = (int)table.Rows[r].Cells[columnName_DurationValue].Value;
                            }

                            // contentId is the absolute id within the playlist's range. The step
                            // stores it relative to the minimum below, while the media and review
                            // calls get the absolute id.
                            contentId = (int)table.Rows[r].Cells[columnName_ContentId].Value;
                            contentType = (GigaTouchGlobal.MediaType)(table.Rows[r].Cells[columnName_ContentType].Value);
                            contentName = (string)(table.Rows[r].Cells[columnName_ContentName].Value);
                            contentDefinitionName = (string)(table.Rows[r].Cells[columnName_ContentDefinitionName].Value);
                            // Source folders for the playlist. They are also used to build the
                            // paths matched against the deletion lists.
                            sourcePathRepository = GetPlaylistPath_Repository(pType);
                            sourcePathUnpacked = this.GetPlaylistPath_Unpacked(pType);
                            // destPath is the package's full repository or unpacked path, chosen
                            // by the row's location cell. Only the GlobalVariable branch for
                            // language rows passes it on.
                            destPath =
                                (int)
                                    table.Rows[r].Cells[columnName_ContentLocation].Value ==
                                (int)GigaTouchGlobal.MediaLocation.Repository ? GigaTouchGlobal.CurrentPackage.FullRepositoryPath : GigaTouchGlobal.CurrentPackage.FullUnpackedPath;
                            linuxPath = this.GetPlaylistPath_Linux(pType);
                            // Example: with a minimum id of 1000 and a content id of 1003, the
                            // step stores 3.
                            playlistStep.ContentId = contentId - GetPlaylistMinId(pType);
                            playlistStep.ContentType = contentType;
                            // Animations take their size from PlaylistAnimationBox and everything
                            // else from PlaylistPictureBox. The values stay in spotSize and
                            // spotSizeProp for this step's language rows as well.
                            if (contentType == GigaTouchGlobal.MediaType.Animation)
                            {
                                spotSize = this.PlaylistAnimationBox != null ? this.PlaylistAnimationBox.SizeX : -1;
                                spotSizeProp = this.PlaylistAnimationBox != null ? this.PlaylistAnimationBox.SizeY : -1;
                            }
                            else
                            {
                                spotSize = this.PlaylistPictureBox != null ? this.PlaylistPictureBox.SizeX : -1;
                                spotSizeProp = this.PlaylistPictureBox != null ? this.PlaylistPictureBox.SizeY : -1;
                            }

                            // Re-registers the step's content after the whole range was cleared
                            // above. retVal is overwritten by each such call in the loop, so the
                            // checks after the loop see the result of the last call made.
                            retVal = GigaTouchGlobal.CurrentPackage.MMI.AddOrUpdatePlaylistMedia(pType, contentId, contentType, 
                                contentDefinitionName, this.GetPlaylistStandardGroup(pType), 
                                (bool) table.Rows[r].Cells[columnName_ContentCached].Value, 
                                spotSize, spotSizeProp, 
                                (bool)table.Rows[r].Cells[columnName_ContentLocked].Value,
                                linuxPath, sourcePathRepository, sourcePathUnpacked, (GigaTouchGlobal.MediaLocation)(table.Rows[r].Cells[columnName_ContentLocation].Value));
                            
                            // Only content that was re-added is struck from the deletion lists.
                            // When the call fails, its file stays listed.
                            if (retVal == GigaTouchGlobal.RetCodes.Ok)
                            {
                                switch (contentType)
                                {
                                    case GigaTouchGlobal.MediaType.Picture:
                                        if (listFilesToDelete != null)
                                        {
                                            for (int fs = 0; fs < listFilesToDelete.Count; fs++)
                                            {
                                                // The path compared is the playlist folder for the
                                                // row's location, with trailing backslashes trimmed,
                                                // then one backslash and the content name. Example:
                                                // folder "pics\\" and name "a.png" give
                                                // "pics\a.png". The string compare is exact and
                                                // case-sensitive.
                                                if ((int) table.Rows[r].Cells[columnName_ContentLocation].Value == (int) GigaTouchGlobal.MediaLocation.Repository)
                                                {
                                                    if (listFilesToDelete[fs] ==
                                                        this.GetPlaylistPath_Repository(pType).TrimEnd('\\') + "\\" + contentName)
                                                    {
                                                        // The IsRepository entry is removed at the same
                                                        // index to keep the lists paired. fs steps back so
                                                        // the entry moved into this index is checked too.
                                                        listFilesToDelete.RemoveAt(fs);
                                                        listIsRepository.RemoveAt(fs);
                                                        fs--;
                                                    }
                                                }
                                                else
                                                {
                                                    if (listFilesToDelete[fs] ==
                                                        this.GetPlaylistPath_Unpacked(pType).TrimEnd('\\') + "\\" + contentName)
                                                    {
                                                        listFilesToDelete.RemoveAt(fs);
                                                        listIsRepository.RemoveAt(fs);
                                                        fs--;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                    // Animations are matched the same way against the animation
                                    // lists. Other content types leave both lists unchanged.
                                    case GigaTouchGlobal.MediaType.Animation:
                                        if(listAnimationFilesToDelete != null)
                                        {
                                            for (int fs = 0; fs < listAnimationFilesToDelete.Count; fs++)
                                            {
                                                if ((int)table.Rows[r].Cells[columnName_ContentLocation].Value == (int)GigaTouchGlobal.MediaLocation.Repository)
                                                {
                                                    if (listAnimationFilesToDelete[fs] == this.GetPlaylistPath_Repository(pType).TrimEnd('\\') + "\\" + contentName)
                                                    {
                                                        listAnimationFilesToDelete.RemoveAt(fs);
                                                        listAnimationIsRepository.RemoveAt(fs);
                                                        fs--;
                                                    }
                                                }
                                                else
                                                {
                                                    if (listAnimationFilesToDelete[fs] == this.GetPlaylistPath_Unpacked(pType).TrimEnd('\\') + "\\" + contentName)
                                                    {
                                                        listAnimationFilesToDelete.RemoveAt(fs);
                                                        listAnimationIsRepository.RemoveAt(fs);
                                                        fs--;
                                                    }
                                                }
                                            }
                                        }
                                        break;
                                }                                
                            }
                            
                            // Review entry for the step's content. It is built for every row,
                            // whether or not the media call succeeded.
                            reviewFile = new GigaTouch.ReviewPanel.ReviewFile(
                                contentId, false, false,
                                sourcePathRepository, sourcePathUnpacked, linuxPath,
                                contentName, contentName,
                                groupType,
                                GigaTouchGlobal.CurrentPackage.FlashPath,
                                GigaTouchGlobal.CurrentPackage.SDCardPath,
                                GigaTouchGlobal.CurrentPackage.HddPath,
                                GigaTouchGlobal.CurrentPackage.UsbPath);

                            // Saved and Sent both take the ContentEdited value. When tableEdited
                            // is true, the group rebuild below sets them to false anyway.
                            reviewFile.Saved = (bool) table.Rows[r].Cells[columnName_ContentEdited].Value;
                            reviewFile.Sent = (bool) table.Rows[r].Cells[columnName_ContentEdited].Value;

                            if (files == null)
                            {
                                files = new GigaTouch.ReviewPanel.ReviewFiles();
                            }

                            files.AddIfUnique(reviewFile);


                            // Each language row becomes a language step of this step; pruning has
                            // already removed the empty ones.
                            if (table.Rows[r].ChildBands != null)
                            {
                                for (int b = 0; b < table.Rows[r].ChildBands.Count; b++)
                                {
                                    for (int lr = 0; lr < table.Rows[r].ChildBands[b].Rows.Count; lr++)
                                    {
                                        playlistLanguageStep = new GigaTouch.XmlConversion.XmlPlaylists_LanguageStep();
                                        playlistLanguageStep.LanguageId = (int)table.Rows[r].ChildBands[b].Rows[lr].Cells[columnName_LanguageLanguageId].Value;
                                        playlistLanguageStep.ContentIdReadOnly = (bool)table.Rows[r].ChildBands[b].Rows[lr].Cells[columnName_LanguageContentIdLocked].Value;

                                        // Language rows supply their own id, name and definition
                                        // name but reuse the parent step's contentType and spot
                                        // size.
                                        contentId = (int)table.Rows[r].ChildBands[b].Rows[lr].Cells[columnName_LanguageContentId].Value;
                                        contentName = (string)(table.Rows[r].ChildBands[b].Rows[lr].Cells[columnName_LanguageContentName].Value);
                                        contentDefinitionName = (string)(table.Rows[r].ChildBands[b].Rows[lr].Cells[columnName_LanguageContentDefinitionName].Value);

                                        // Stored relative to the playlist's minimum id, the same
                                        // as main steps.
                                        playlistLanguageStep.ContentId = (contentId - GetPlaylistMinId(pType));

                                        //Add if not in external files
                                        if ((int)GigaTouchGlobal.CurrentPackage.MMI.PlaylistManagementMode == (int)GigaTouchGlobal.PlaylistManagementMode.GlobalVariable)
                                        {
                                            // In GlobalVariable mode, the media is registered with
                                            // destPath and linuxPath. The other branch passes both
                                            // source folders and the language row's own location
                                            // instead.
                                            retVal = GigaTouchGlobal.CurrentPackage.MMI.AddOrUpdatePlaylistMedia(pType, contentId, contentType,
                                                contentDefinitionName, this.GetPlaylistStandardGroup(pType),
                                                (bool) table.Rows[r].ChildBands[b].Rows[lr].Cells[columnName_LanguageContentCached].Value,
                                                spotSize, spotSizeProp,
                                                (bool) table.Rows[r].ChildBands[b].Rows[lr].Cells[columnName_LanguageContentLocked].Value,
                                                destPath, linuxPath);
                                        }
                                        else
                                        {
                                            retVal = GigaTouchGlobal.CurrentPackage.MMI.AddOrUpdatePlaylistMedia(pType, contentId, contentType,
                                                contentDefinitionName, this.GetPlaylistStandardGroup(pType),
                                                (bool) table.Rows[r].ChildBands[b].Rows[lr].Cells[columnName_LanguageContentCached].Value,
                                                spotSize, spotSizeProp,
                                                (bool) table.Rows[r].ChildBands[b].Rows[lr].Cells[columnName_LanguageContentLocked].Value,
                                                linuxPath,
                                                sourcePathRepository, sourcePathUnpacked, (GigaTouchGlobal.MediaLocation)(table.Rows[r].ChildBands[b].Rows[lr].Cells[columnName_LanguageContentLocation].Value));
                                        }

                                        // Same pruning of the deletion lists as for the main step,
                                        // using the language row's location and content name.
                                        // Because the switch uses the parent's contentType, a
                                        // language row is matched against the same list as its
                                        // step.
                                        if (retVal == GigaTouchGlobal.RetCodes.Ok)
                                        {
                                            switch (contentType)
                                            {
                                                case GigaTouchGlobal.MediaType.Picture:
                                                    if (listFilesToDelete != null)
                                                    {
                                                        for (int fs = 0; fs < listFilesToDelete.Count; fs++)
                                                        {
                                                            if (
                                                                (int)
                                                                    table.Rows[r].ChildBands[b].Rows[lr].Cells[
                                                                        columnName_LanguageContentLocation].Value ==
                                                                (int) GigaTouchGlobal.MediaLocation.Repository)
                                                            {
                                                                if (listFilesToDelete[fs] ==
                                                                    this.GetPlaylistPath_Repository(pType).TrimEnd('\\') + "\\" +
                                                                    contentName)
                                                                {
                                                                    listFilesToDelete.RemoveAt(fs);
                                                                    listIsRepository.RemoveAt(fs);
                                                                    fs--;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (listFilesToDelete[fs] ==
                                                                    this.GetPlaylistPath_Unpacked(pType).TrimEnd('\\') + "\\" +
                                                                    contentName)
                                                                {
                                                                    listFilesToDelete.RemoveAt(fs);
                                                                    listIsRepository.RemoveAt(fs);
                                                                    fs--;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    break;
                                                case GigaTouchGlobal.MediaType.Animation:
                                                    if (listAnimationFilesToDelete != null)
                                                    {
                                                        for (int fs = 0; fs < listAnimationFilesToDelete.Count; fs++)
                                                        {
                                                            if ((int)table.Rows[r].ChildBands[b].Rows[lr].Cells[columnName_LanguageContentLocation].Value == (int)GigaTouchGlobal.MediaLocation.Repository)
                                                            {
                                                                if (listAnimationFilesToDelete[fs] == this.GetPlaylistPath_Repository(pType).TrimEnd('\\') + "\\" + contentName)
                                                                {
                                                                    listAnimationFilesToDelete.RemoveAt(fs);
                                                                    listAnimationIsRepository.RemoveAt(fs);
                                                                    fs--;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                if (listAnimationFilesToDelete[fs] == this.GetPlaylistPath_Unpacked(pType).TrimEnd('\\') + "\\" + contentName)
                                                                {
                                                                    listAnimationFilesToDelete.RemoveAt(fs);
                                                                    listAnimationIsRepository.RemoveAt(fs);
                                                                    fs--;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    break;
                                            }
                                        }

                                        // Review entry for the language content, flagged from the
                                        // language row's edited cell.
                                        reviewFile = new GigaTouch.ReviewPanel.ReviewFile(
                                            contentId, false, false,
                                            sourcePathRepository, sourcePathUnpacked, linuxPath, 
                                            contentName, contentName,
                                            groupType,
                                            GigaTouchGlobal.CurrentPackage.FlashPath,
                                            GigaTouchGlobal.CurrentPackage.SDCardPath,
                                            GigaTouchGlobal.CurrentPackage.HddPath,
                                            GigaTouchGlobal.CurrentPackage.UsbPath);

                                        reviewFile.Saved =
                                            (bool) table.Rows[r].ChildBands[b].Rows[lr].Cells[columnName_LanguageContentEdited].
                                                Value;
                                        reviewFile.Sent =
                                            (bool) table.Rows[r].ChildBands[b].Rows[lr].Cells[columnName_LanguageContentEdited].
                                                Value;

                                        if (files == null)
                                        {
                                            files = new GigaTouch.ReviewPanel.ReviewFiles();
                                        }

                                        files.AddIfUnique(reviewFile);


                                        // Language steps are appended in grid order after the
                                        // row's media is registered.
                                        playlistStep.LanguageSteps.Add(playlistLanguageStep);

                                        if (Program.UserConfig.SuperLog_UserActionsDetails)
                                        {
                                            GigaTouchGlobal.WriteLog(" - LANGUAGESTEP: " + playlistLanguageStep.ToString());
                                        }

                                        // Cleared only after being copied into the review entry,
                                        // so a later run sees only new edits.
                                        table.Rows[r].ChildBands[b].Rows[lr].Cells[columnName_LanguageContentEdited].Value =
                                            false;
                                    }
                                }
                            }

                            // Steps are added in grid order, each with all its language steps
                            // already attached.
                            newTableData.Add(playlistStep);

                            if (Program.UserConfig.SuperLog_UserActionsDetails)
                            {
                                GigaTouchGlobal.WriteLog(" - STEP: " + playlistStep.ToString());
                            }

                            // Both flags are cleared only after being read at the top of this row
                            // and copied into the review entry.
                            table.Rows[r].Cells[columnName_ContentEdited].Value = false;
                            table.Rows[r].Cells[columnName_StepEdited].Value = false;
                        }

                        // Entries still in the lists were not matched by any step re-added in this
                        // run. Only those flagged as repository files are queued in
                        // FilesToDeleteOnSave; other entries are not queued.
                        if (retVal == GigaTouchGlobal.RetCodes.Ok)
                        {
                            if (listFilesToDelete != null)
                            {
                                for (int i = 0; i < listFilesToDelete.Count; i++)
                                {
                                    if (listIsRepository[i])
                                    {
                                        GigaTouchGlobal.CurrentPackage.FilesToDeleteOnSave.Add(listFilesToDelete[i]);
                                    }
                                }
                            }
                            if (listAnimationFilesToDelete != null)
                            {
                                for (int i = 0; i < listAnimationFilesToDelete.Count; i++)
                                {
                                    if (listAnimationIsRepository[i])
                                    {
                                        GigaTouchGlobal.CurrentPackage.FilesToDeleteOnSave.Add(listAnimationFilesToDelete[i]);
                                    }
                                }
                            }
                        }

                        // Replaces the playlist's steps with the list built above, language steps
                        // included, only if the last media call succeeded.
                        if (retVal == GigaTouchGlobal.RetCodes.Ok)
                        {
                            retVal = GigaTouchGlobal.CurrentPackage.MMI.SetPlaylistSteps(pType, newTableData);
                        }
               
                        if (retVal == GigaTouchGlobal.RetCodes.Ok)
                        {
                            if (tableEdited)
                            {
                                // Rebuilds the playlist's review group: its existing first file is
                                // kept at index 0, followed by the files collected above. This
                                // needs groupIndex to point at a group with at least one file.
                                // When tableEdited is false, the collected list is not stored.
                                reviewFile = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files[0];
                                reviewFile.Saved = false;
                                reviewFile.Sent = false;

                                if (files == null)
                                {
                                    files = new GigaTouch.ReviewPanel.ReviewFiles();
                                }

                                files.Insert(0, reviewFile);

                                // Every entry, including those set from edited cells above, ends
                                // unsaved, unsent and selected.
                                for (int r = 0; r < files.Count; r++)
                                {
                                    files[r].Saved = false;
                                    files[r].Sent = false;
                                    files[r].Selected = true;
                                }

                                // The new list replaces the group's old files, so any file not
                                // collected in this run drops out of the group.
                                GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Files = files;

                                // The group as a whole is marked unsaved, unsent and selected, in
                                // line with its files.
                                GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Saved =
                                    GigaTouchGlobal.Tribool.False;
                                GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Sent = GigaTouchGlobal.Tribool.False;
                                GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[groupIndex].Selected =
                                    GigaTouchGlobal.Tribool.True;
                            }
                        }

                        if (retVal == GigaTouchGlobal.RetCodes.Ok)
                        {
                            if (tableEdited)
                            {
                                // The playlist is marked edited as a global variable in
                                // GlobalVariable mode and as a playlist setting otherwise.
                                if ((int) GigaTouchGlobal.CurrentPackage.MMI.PlaylistManagementMode ==
                                    (int) GigaTouchGlobal.PlaylistManagementMode.GlobalVariable)
                                {
                                    GigaTouchGlobal.CurrentPackage.SetEdited(
                                        GigaTouchGlobal.PackageContentType.GlobalVariable_Playlist, pType);
                                }
                                else
                                {
                                    GigaTouchGlobal.CurrentPackage.SetEdited(
                                        GigaTouchGlobal.PackageContentType.PlaylistSetting, pType);
                                }
                            }

                            // Content edits also mark the playlist file as edited, in either mode.
                            if (contentEdited == true)
                            {
                                GigaTouchGlobal.CurrentPackage.SetEdited(
                                    GigaTouchGlobal.PackageContentType.PlaylistFile, pType);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // WriteException turns the exception into the return code. Grid rows changed
                    // before the throw stay changed.
                    retVal = GigaTouchGlobal.WriteException(ex);
                }

                // Reached after success and after a caught exception, so the guard is released in
                // both cases.
                this.initializing = false;
            }

            return retVal;
        }

        /// <summary>
        /// Parameterless form that forwards to the overload with false.
        /// </summary>
        private GigaTouchGlobal.RetCodes DataSetToKeySelectionList()
        {
            return DataSetToKeySelectionList(false);
        }
    }
}
