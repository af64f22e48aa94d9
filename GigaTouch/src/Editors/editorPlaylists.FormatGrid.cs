/*
 * Turns one UltraGrid into the playlist view for a given PlaylistType. FormatGrid fetches the grid
 * with GetGrid and applies the shared StandardizeGrid look. It then sets both bands column by
 * column in fixed passes, each covering the whole grid before the next starts: captions,
 * visibility, sort order, widths, spans, activation, click actions, editors and styles, alignment.
 * The four types Standby, Disabled, Rotation and Direct differ only inside if and switch branches
 * on pType. Editors come from the Prepare* helpers, and the lock and duration flags from
 * PlaylistUsesLocks and PlaylistUsesLimitedDurationVideos. Row-level formatting is left to
 * FormatAllRows, which runs last.
 */
#region Using
using AUpdaterCommon;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinExplorerBar;

using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO.Compression;
using System.Text;
using System.Windows;
using System.Windows.Forms;
#endregion

namespace GigaTouch.Editors
{
    public partial class editorPlaylists : editorGeneric
    {
        /// <summary>
        /// Lays out the grid for one playlist type. Band 0 holds the step rows and band 1 holds the
        /// per-language rows under them. It sets captions, visibility, widths, spans, edit rights,
        /// click actions, editors and alignment, then formats and expands the rows. It never throws
        /// to the caller: it returns Ok, the code from FormatAllRows, or the code WriteException
        /// gives for any exception.
        /// </summary>
        private GigaTouchGlobal.RetCodes FormatGrid(PlaylistType pType)
        {
            // This stays Ok unless FormatAllRows or the catch replaces it.
            GigaTouchGlobal.RetCodes ris = GigaTouchGlobal.RetCodes.Ok;
            // This stays null if GetGrid throws. The catch never uses the grid.
            UltraGrid pGrid = null;
            try
            {
                // If GetGrid returns null, the next line throws, and the catch below turns that
                // into the return code.
                pGrid = this.GetGrid(pType);

                // Fill makes the grid take the whole client area of its container.
                pGrid.Dock = DockStyle.Fill;

                /* 24-01-2019
                 * Standardizzo TUTTE LE GRIGLIE
                 */
                GigaTouchGlobal.StandardizeGrid(ref pGrid
                    , true
                    , false);

                // These come after StandardizeGrid, so any row height or font size it applies to
                // the two bands is overridden here. The grid must have both band 0 and band 1;
                // every line below indexes them directly.
                pGrid.DisplayLayout.Bands[0].Override.DefaultRowHeight =
                    35;
                pGrid.DisplayLayout.Bands[0].Override.RowAppearance.FontData.
                    SizeInPoints = 10;
                // Language rows are set to 20, shorter than the 35 of step rows. Both bands use a
                // 10-point row font.
                pGrid.DisplayLayout.Bands[1].Override.DefaultRowHeight =
                    20;
                pGrid.DisplayLayout.Bands[1].Override.RowAppearance.FontData.
                    SizeInPoints = 10;
                /////////////////////////////////////////

                pGrid.DisplayLayout.Bands[0].Columns[columnName_PlaylistType]
                    .Header.Caption =
                    GigaTouch.Localization.LocalizationManager.GetString(columnName_PlaylistType);

                // Each caption is looked up with the column-name constant itself as the
                // localization key. A column renamed in code therefore needs a matching key in the
                // localization data.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_StepEdited]
                    .Header.Caption =
                    GigaTouch.Localization.LocalizationManager.GetString(columnName_StepEdited);

                // ContentEdited appears in both bands under the same caption, and both columns are
                // hidden further down.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentEdited]
                    .Header.Caption =
                    GigaTouch.Localization.LocalizationManager.GetString(columnName_ContentEdited);

                // LanguageId gets a caption although band 0 hides it further down. Band 1 shows
                // LanguageLanguageId instead.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_LanguageId]
                    .Header.Caption =
                    GigaTouch.Localization.LocalizationManager.GetString(columnName_LanguageId);

                // Only non-Direct grids get the StepId caption, the Duration captions and the
                // blank *Locked captions. The Direct grid instead gets the selection-id caption
                // and captions for SelectionName, ButtonId and the two Dispensing columns.
                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_StepId]
                        .Header.Caption =
                        GigaTouch.Localization.LocalizationManager
                        .GetString(columnName_StepId);

                    pGrid.DisplayLayout.Bands[0]
                        .Columns[columnName_DurationType]
                        .Header.Caption =
                        GigaTouch.Localization.LocalizationManager
                        .GetString(columnName_DurationType);

                    // This header is left blank. For Standby and Disabled the column is visible
                    // beside the DurationType check box.
                    pGrid.DisplayLayout.Bands[0]
                        .Columns[columnName_DurationTypeText].Header.Caption =
                        "";

                    // DurationValue and DurationUm are also captioned for Rotation, even though
                    // that type hides them.
                    pGrid.DisplayLayout.Bands[0]
                        .Columns[columnName_DurationValue].Header.Caption =
                        GigaTouch.Localization.LocalizationManager
                        .GetString(columnName_DurationValue);

                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationUm]
                        .Header.Caption =
                        GigaTouch.Localization.LocalizationManager
                        .GetString(columnName_DurationUm);

                    // The *Locked columns get blank headers and are hidden further down.
                    pGrid.DisplayLayout.Bands[0]
                        .Columns[columnName_DurationLocked].Header.Caption =
                        "";
                }
                else
                {
                    // Direct reuses the StepId column to hold the selection id. Its caption key is
                    // a string literal rather than a column-name constant, so it must match the
                    // localization key exactly as written. Band 1 uses the same literal below.
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_StepId]
                        .Header.Caption =
                        GigaTouch.Localization.LocalizationManager
                        .GetString("columnName_SelectionId");

                    // SelectionName, ButtonId and the two Dispensing columns are referenced only
                    // inside Direct branches. Only a Direct grid is ever indexed for them.
                    pGrid.DisplayLayout.Bands[0]
                        .Columns[columnName_SelectionName].Header.Caption =
                        GigaTouch.Localization.LocalizationManager
                        .GetString(columnName_SelectionName);

                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ButtonId]
                        .Header.Caption =
                        GigaTouch.Localization.LocalizationManager
                        .GetString(columnName_ButtonId);

                    pGrid.DisplayLayout.Bands[0]
                        .Columns[columnName_DispensingRotation]
                        .Header.Caption =
                        GigaTouch.Localization.LocalizationManager
                        .GetString(columnName_DispensingRotation);

                    pGrid.DisplayLayout.Bands[0]
                        .Columns[columnName_DispensingDirect].Header.Caption =
                        GigaTouch.Localization.LocalizationManager
                        .GetString(columnName_DispensingDirect);
                }
                
                pGrid.DisplayLayout.Bands[0].Columns[columnName_Sound]
                    .Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_Sound);

                // SoundLocked, ContentIdLocked and ContentTypeLocked get blank captions only on
                // non-Direct grids. The same type test returns in the activation, click-action and
                // alignment passes.
                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[0]
                        .Columns[columnName_SoundLocked].Header.Caption = "";
                }

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentId]
                    .Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentId);

                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[0]
                        .Columns[columnName_ContentIdLocked].Header.Caption =
                        "";
                }

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentType]
                    .Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentType);

                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[0]
                        .Columns[columnName_ContentTypeLocked].Header.Caption =
                        "";
                }

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentName]
                    .Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentName);

                // ContentLocation is captioned here but hidden in both bands further down.
                pGrid.DisplayLayout.Bands[0]
                    .Columns[columnName_ContentLocation].Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentLocation);

                // This header is blank; ContentBytes is hidden below in both bands.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentBytes]
                    .Header.Caption =
                    "";

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentSize]
                    .Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentSize);

                pGrid.DisplayLayout.Bands[0]
                    .Columns[columnName_ContentSizeUm].Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentSizeUm);

                // Play and Stop get captions here. Their cells become always-visible image buttons
                // in the editor pass.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentPlay]
                    .Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentPlay);

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentStop]
                    .Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentStop);

                // PreviewStatus is captioned in both bands but hidden in both.
                pGrid.DisplayLayout.Bands[0]
                    .Columns[columnName_ContentPreviewStatus].Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentPreviewStatus);


                // Band 1 captions reuse the band 0 localization keys, so a language row's headers
                // read the same as its step's.
                pGrid.DisplayLayout.Bands[1]
                    .Columns[columnName_LanguagePlaylistType].Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_PlaylistType);

                pGrid.DisplayLayout.Bands[1]
                    .Columns[columnName_LanguageContentEdited].Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentEdited);

                // LanguageLanguageId gets the LanguageId caption. Unlike band 0's LanguageId, it
                // stays visible.
                pGrid.DisplayLayout.Bands[1]
                    .Columns[columnName_LanguageLanguageId].Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_LanguageId);

                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[1]
                        .Columns[columnName_LanguageStepId].Header.Caption =
                        GigaTouch.Localization.LocalizationManager
                        .GetString(columnName_StepId);
                }
                else
                {
                    pGrid.DisplayLayout.Bands[1]
                        .Columns[columnName_LanguageStepId].Header.Caption =
                        GigaTouch.Localization.LocalizationManager
                        .GetString("columnName_SelectionId");
                }
                    

                pGrid.DisplayLayout.Bands[1]
                    .Columns[columnName_LanguageContentId].Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentId);

                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[1]
                        .Columns[columnName_LanguageContentIdLocked]
                        .Header.Caption = "";
                }

                pGrid.DisplayLayout.Bands[1]
                    .Columns[columnName_LanguageContentType].Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentType);

                pGrid.DisplayLayout.Bands[1]
                    .Columns[columnName_LanguageContentName].Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentName);

                pGrid.DisplayLayout.Bands[1]
                    .Columns[columnName_LanguageContentLocation]
                    .Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentLocation);

                pGrid.DisplayLayout.Bands[1]
                    .Columns[columnName_LanguageContentBytes].Header.Caption =
                    "";

                pGrid.DisplayLayout.Bands[1]
                    .Columns[columnName_LanguageContentSize].Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentSize);

                pGrid.DisplayLayout.Bands[1]
                    .Columns[columnName_LanguageContentSizeUm]
                    .Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentSizeUm);

                pGrid.DisplayLayout.Bands[1]
                    .Columns[columnName_LanguageContentPlay].Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentPlay);

                pGrid.DisplayLayout.Bands[1]
                    .Columns[columnName_LanguageContentStop].Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentStop);

                pGrid.DisplayLayout.Bands[1]
                    .Columns[columnName_LanguageContentPreviewStatus]
                    .Header.Caption =
                    GigaTouch.Localization.LocalizationManager
                    .GetString(columnName_ContentPreviewStatus);
                
                // Last Final formattings
                pGrid.DisplayLayout.Bands[0].Columns[columnName_StepEdited].Hidden = true;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentEdited].Hidden = true;
                // PlaylistType is hidden in both bands; each grid comes from GetGrid for a single
                // pType.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_PlaylistType].Hidden = true;
                // StepId stays visible for every type; in Direct it holds the selection id.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_StepId].Hidden = false;
                // Band 0 hides the language id; each language shows its own id in band 1.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_LanguageId].Hidden = true;
                
                // ContentDefinitionName gets no caption in either band and is hidden in both.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentDefinitionName].Hidden = true;

                // Duration columns are shown only for Standby and Disabled; Rotation and Direct
                // hide them. The same two-type test also picks the duration widths, the duration
                // check-box editor and the duration alignments below, so a change to one must be
                // made to all of them.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationType].Hidden =
                    (pType != PlaylistType.Standby &&
                    pType != PlaylistType.Disabled);

                pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationTypeText].Hidden =
                    (pType != PlaylistType.Standby &&
                    pType != PlaylistType.Disabled);

                pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationValue].Hidden =
                    (pType != PlaylistType.Standby &&
                    pType != PlaylistType.Disabled);

                pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationUm].Hidden =
                    (pType != PlaylistType.Standby &&
                    pType != PlaylistType.Disabled);

                // The following are not needed for standby and scroller
                if (pType == PlaylistType.Direct)
                {
                    // For the other types these four lines are skipped, and the columns'
                    // visibility is left as it was.
                    pGrid.DisplayLayout.Bands[0]
                        .Columns[columnName_SelectionName].Hidden = false;

                    pGrid.DisplayLayout.Bands[0]
                        .Columns[columnName_ButtonId].Hidden = false;

                    pGrid.DisplayLayout.Bands[0]
                        .Columns[columnName_DispensingRotation].Hidden = false;

                    pGrid.DisplayLayout.Bands[0]
                        .Columns[columnName_DispensingDirect].Hidden = false;
                }

                pGrid.DisplayLayout.Bands[0].Columns[columnName_Sound].Hidden = false;

                // ContentId is hidden here and also given width 0 in both width branches below.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentId].Hidden = true;
                // Among the content columns, band 0 ends with type, name, size, unit, Play and
                // Stop visible. Id, location, bytes, preview status and cached state are hidden.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentType].Hidden = false;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentName].Hidden = false;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentLocation].Hidden = true;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentBytes].Hidden = true;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentSize].Hidden = false;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentSizeUm].Hidden = false;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentPlay].Hidden = false;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentStop].Hidden = false;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentPreviewStatus].Hidden = true;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentCached].Hidden = true;

                // Unlike the caption, activation, click-action and alignment passes, these four
                // lines have no type test. They also index these lock columns on a Direct grid.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationLocked].Hidden = true;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_SoundLocked].Hidden = true;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentTypeLocked].Hidden = true;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentIdLocked].Hidden = true;

                // ConnectionLocked is handled only for Direct.
                if (pType == PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[0]
                        .Columns[columnName_ConnectionLocked].Hidden = true;
                }

                // These three are hidden for every type.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_NumberLocked].Hidden = true;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentLocked].Hidden = true;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_LanguageStepsLocked].Hidden = true;

                // Language Band
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentEdited].Hidden = true;
                // Language rows hide the playlist type and step id they share with their parent
                // row, and show the language, content and size columns.
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguagePlaylistType].Hidden = true;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageStepId].Hidden = true;

                // After all the lines below, band 1 shows language id, content type, name, size,
                // unit, Play and Stop. Everything else in that band is hidden.
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageLanguageId].Hidden = false;
                // LanguageContentId is hidden, but band 1 is still sorted by it in the sort pass.
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentId].Hidden = true;
                
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentType].Hidden = false;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentName].Hidden = false;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentDefinitionName].Hidden = true;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentCached].Hidden = true;

                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[1]
                        .Columns[columnName_LanguageContentIdLocked]
                        .Hidden = !(this.PlaylistUsesLocks(pType));
                }

                

                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentLocation].Hidden = true;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentBytes].Hidden = true;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentSize].Hidden = false;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentSizeUm].Hidden = false;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentPlay].Hidden = false;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentStop].Hidden = false;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentPreviewStatus].Hidden = true;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentIdLocked].Hidden = true;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentLocked].Hidden = true;


                // Sorting columns
                pGrid.DisplayLayout.Bands[0].SortedColumns.Add(pGrid.DisplayLayout.Bands[0].Columns[columnName_StepId], false);

                // Both bands sort ascending, since false means not descending. Steps sort by
                // StepId above, and language rows sort by LanguageContentId here.
                pGrid.DisplayLayout.Bands[1]
                    .SortedColumns.Add(
                        pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentId], 
                        false);

                // Formattings on specific columns
                if (pType != PlaylistType.Direct)
                {
                    // Rotation widths add up to 100: 9 + 18 + 40 + 6 + 9 + 6 + 6 + 6. For Standby
                    // and Disabled, ContentName drops from 40 to 19 while the four duration
                    // columns take 6 + 9 + 9 + 6 = 30.
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_StepId].Width = 9;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentId].Width = 0;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentType].Width = 18;
                    if (pType == PlaylistType.Standby ||
                        pType == PlaylistType.Disabled)
                    {
                        pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationType].Width = 6;
                        pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationTypeText].Width = 9;
                        pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationValue].Width = 9;
                        pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationUm].Width = 6;
                        pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentName].Width = 19;
                    }
                    else
                    {
                        pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentName].Width = 40;
                    }
                    // These five widths are shared by Standby, Disabled and Rotation.
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_Sound].Width = 6;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentSize].Width = 9;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentSizeUm].Width = 6;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentPlay].Width = 6;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentStop].Width = 6;
                }
                else
                {
                    // Visible Direct widths add up to 100: 7 + 15 + 7 + 14 + 20 + 5 + 5 + 7 + 5 +
                    // 5 + 5 + 5. ContentId stays at 0, as in the other branch.
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_StepId].Width = 7;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_SelectionName].Width = 15;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ButtonId].Width = 7;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentId].Width = 0;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentType].Width = 14;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentName].Width = 20;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DispensingRotation].Width = 5;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DispensingDirect].Width = 5;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentSize].Width = 7;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentSizeUm].Width = 5;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_Sound].Width = 5;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentPlay].Width = 5;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentStop].Width = 5;
                }

                // Only the three spans that differ by type are set here. A PlaylistType other than
                // the four listed leaves them as they were. The remaining band-1 spans are fixed
                // at 1 just after.
                switch (pType)
                {
                    case PlaylistType.Standby:
                    case PlaylistType.Disabled:
                        pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageLanguageId].ColSpan = 1;
                        pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentName].ColSpan = 1;
                        pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentSizeUm].ColSpan = 6;
                        break;
                    case PlaylistType.Rotation:
                        pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageLanguageId].ColSpan = 1;
                        pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentName].ColSpan = 1;
                        pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentSizeUm].ColSpan = 2;
                        break;
                    case PlaylistType.Direct:
                        // Direct is the only type that widens the language id, to a span of 5; the
                        // others give it 1.
                        pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageLanguageId].ColSpan = 5;
                        pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentName].ColSpan = 1;
                        pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentSizeUm].ColSpan = 2;
                        break;
                }
                

                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentId].ColSpan = 1;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentType].ColSpan = 1;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentSize].ColSpan = 1;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentPlay].ColSpan = 1;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentStop].ColSpan = 1;

                // Setting fields enabled / disabled
                pGrid.DisplayLayout.Bands[0].Columns[columnName_StepEdited].CellActivation = Activation.ActivateOnly;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentEdited].CellActivation = Activation.ActivateOnly;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_PlaylistType].CellActivation = Activation.ActivateOnly;
                // StepId only activates, so the value the step rows are sorted by cannot be typed
                // over.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_StepId].CellActivation = Activation.ActivateOnly;
                // For non-Direct grids, DurationType and DurationValue are the only data columns
                // that take edits. For Direct, the two Dispensing check boxes take their place.
                // Sound, Play and Stop allow edits for every type, and everything else only
                // activates.
                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationType].CellActivation = Activation.AllowEdit;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationTypeText].CellActivation = Activation.ActivateOnly;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationValue].CellActivation = Activation.AllowEdit;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationUm].CellActivation = Activation.ActivateOnly;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationLocked].CellActivation = Activation.ActivateOnly;
                }
                else
                {
                    // In Direct, SelectionName and ButtonId are shown but cannot be edited.
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_SelectionName].CellActivation = Activation.ActivateOnly;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ButtonId].CellActivation = Activation.ActivateOnly;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DispensingRotation].CellActivation = Activation.AllowEdit;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DispensingDirect].CellActivation = Activation.AllowEdit;
                }
                
                pGrid.DisplayLayout.Bands[0].Columns[columnName_Sound].CellActivation = Activation.AllowEdit;
                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_SoundLocked].CellActivation = Activation.ActivateOnly;
                }

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentId].CellActivation = Activation.ActivateOnly;
                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentIdLocked].CellActivation = Activation.ActivateOnly;
                }

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentType].CellActivation = Activation.ActivateOnly;
                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentTypeLocked].CellActivation = Activation.ActivateOnly;
                }
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentName].CellActivation = Activation.ActivateOnly;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentBytes].CellActivation = Activation.ActivateOnly;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentSize].CellActivation = Activation.ActivateOnly;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentSizeUm].CellActivation = Activation.ActivateOnly;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentPlay].CellActivation = Activation.AllowEdit;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentStop].CellActivation = Activation.AllowEdit;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentPreviewStatus].CellActivation = Activation.ActivateOnly;

                // Language rows allow edits only on Play and Stop. No CellActivation is set here
                // for LanguageLanguageId, so its drop-down keeps the band's default activation.
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentEdited].CellActivation = Activation.ActivateOnly;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguagePlaylistType].CellActivation = Activation.ActivateOnly;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageStepId].CellActivation = Activation.ActivateOnly;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentId].CellActivation = Activation.ActivateOnly;
                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentIdLocked].CellActivation = Activation.ActivateOnly;
                }

                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentType].CellActivation = Activation.ActivateOnly;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentName].CellActivation = Activation.ActivateOnly;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentBytes].CellActivation = Activation.ActivateOnly;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentSize].CellActivation = Activation.ActivateOnly;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentSizeUm].CellActivation = Activation.ActivateOnly;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentPlay].CellActivation = Activation.AllowEdit;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentStop].CellActivation = Activation.AllowEdit;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentPreviewStatus].CellActivation = Activation.ActivateOnly;

                // Setting fields as cell buttons
                pGrid.DisplayLayout.Bands[0].Columns[columnName_StepEdited].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentEdited].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_PlaylistType].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_StepId].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                // Click actions mirror the activation settings above. AllowEdit columns get
                // CellClickAction.Edit and the rest get RowSelect. Keep the two lists in step when
                // adding a column.
                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationType].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationTypeText].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationValue].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationUm].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationLocked].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                }
                else
                {
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_SelectionName].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ButtonId].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DispensingRotation].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DispensingDirect].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
                }
                
                pGrid.DisplayLayout.Bands[0].Columns[columnName_Sound].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_SoundLocked].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                }

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentId].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentIdLocked].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                }

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentType].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentTypeLocked].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                }

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentName].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentBytes].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentSize].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentSizeUm].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                // With Edit, a click enters the Play or Stop cell instead of selecting the whole
                // row.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentPlay].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentStop].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentPreviewStatus].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;

                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentEdited].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguagePlaylistType].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageStepId].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                // LanguageLanguageId gets no activation setting above, yet it is given RowSelect
                // like the read-only columns.
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageLanguageId].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentId].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentIdLocked].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                }

                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentType].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentName].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentBytes].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentSize].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentSizeUm].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentPlay].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentStop].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentPreviewStatus].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;

                // Setting fields as cells / cell links
                if (pType == PlaylistType.Direct)
                {
                    // The check boxes use editors built by the Prepare*CheckEditor helpers.
                    // ButtonDisplayStyle.Always draws them in every row, not only in the active
                    // cell.
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DispensingRotation].Style =
                        Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
                    // FormatGrid calls each Prepare*CheckEditor helper again every time it runs
                    // and assigns the result to the column.
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DispensingRotation].EditorComponent =
                        this.PrepareRotationCheckEditor();
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DispensingRotation].ButtonDisplayStyle =
                        Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;

                    // Only Direct grids get these two editors. Other types never set a style on
                    // the Dispensing columns.
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DispensingDirect].Style =
                        Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DispensingDirect].EditorComponent =
                        this.PrepareDirectCheckEditor();
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DispensingDirect].ButtonDisplayStyle =
                        Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
                }

                // Sound is a check box for every type, not only for Direct.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_Sound].Style =
                    Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_Sound].EditorComponent =
                    this.PrepareSoundCheckEditor();
                pGrid.DisplayLayout.Bands[0].Columns[columnName_Sound].ButtonDisplayStyle =
                    Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;

                // Only Standby and Disabled get a duration check box. Its editor is built from
                // PlaylistUsesLimitedDurationVideos for this type. For Rotation the column keeps
                // its default style, and it is hidden anyway.
                if (pType == PlaylistType.Standby ||
                    pType == PlaylistType.Disabled)
                {
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationType].Style =
                        Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationType].EditorComponent =
                        this.PrepareDurationCheckEditor(this.PlaylistUsesLimitedDurationVideos(pType));
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationType].ButtonDisplayStyle =
                        Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
                }

                // Play and Stop are drawn as always-visible image buttons in both bands, using the
                // same images, so each step row and each language row has its own pair.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentPlay].Style = 
                    Infragistics.Win.UltraWinGrid.ColumnStyle.Button;

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentPlay].ButtonDisplayStyle =
                    Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentPlay].CellButtonAppearance.Image
                    = GigaTouch.Properties.Resources.cmdPlay_Small;

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentPlay].CellButtonAppearance.ImageHAlign
                    = HAlign.Center;

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentPlay].CellButtonAppearance.ImageVAlign
                    = VAlign.Middle;

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentStop].Style =
                    Infragistics.Win.UltraWinGrid.ColumnStyle.Button;

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentStop].CellButtonAppearance.Image
                    = GigaTouch.Properties.Resources.cmdStop_Small;

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentStop].ButtonDisplayStyle =
                    Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
                
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentStop].CellButtonAppearance.ImageHAlign
                    = HAlign.Center;

                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentStop].CellButtonAppearance.ImageVAlign
                    = VAlign.Middle;


                // The language column is a drop-down list, so a value can only be picked from what
                // PrepareLanguageListEditor offers, not typed in.
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageLanguageId].Style =
                    Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;

                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageLanguageId].EditorComponent =
                    this.PrepareLanguageListEditor();
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageLanguageId].ButtonDisplayStyle =
                    Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;

                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentPlay].Style = 
                    Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentPlay].ButtonDisplayStyle =
                    Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentPlay].CellButtonAppearance.Image =
                    GigaTouch.Properties.Resources.cmdPlay_Small;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentPlay].CellButtonAppearance.ImageHAlign =
                    HAlign.Center;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentPlay].CellButtonAppearance.ImageVAlign =
                    VAlign.Middle;

                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentStop].Style = 
                    Infragistics.Win.UltraWinGrid.ColumnStyle.Button;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentStop].CellButtonAppearance.Image =
                    GigaTouch.Properties.Resources.cmdStop_Small;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentStop].ButtonDisplayStyle =
                    Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentStop].CellButtonAppearance.ImageHAlign =
                    HAlign.Center;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentStop].CellButtonAppearance.ImageVAlign =
                    VAlign.Middle;

                // These styles set the value rules: size must be above zero, and bytes must be
                // zero or more. Both columns are ActivateOnly above, so the styles affect display
                // rather than user input.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentSize].Style =
                    Infragistics.Win.UltraWinGrid.ColumnStyle.DoublePositive;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentBytes].Style =
                    Infragistics.Win.UltraWinGrid.ColumnStyle.IntegerNonNegativeWithSpin;

                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentSize].Style =
                    Infragistics.Win.UltraWinGrid.ColumnStyle.DoublePositive;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentBytes].Style =
                    Infragistics.Win.UltraWinGrid.ColumnStyle.IntegerNonNegativeWithSpin;

                // Ids, type and name are centred. Size is right-aligned so it sits against its
                // unit, which is left-aligned.
                pGrid.DisplayLayout.Bands[0].Columns[columnName_StepId].CellAppearance.TextHAlign = HAlign.Center;
                if (pType == PlaylistType.Direct)
                {
                    // ButtonId is centred only in Direct, the one type that references it.
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ButtonId].CellAppearance.TextHAlign = HAlign.Center;
                }
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentId].CellAppearance.TextHAlign = HAlign.Center;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentType].CellAppearance.TextHAlign = HAlign.Center;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentName].CellAppearance.TextHAlign = HAlign.Center;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentSize].CellAppearance.TextHAlign = HAlign.Right;
                pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentSizeUm].CellAppearance.TextHAlign = HAlign.Left;
                if (pType != PlaylistType.Direct)
                {
                    // These lock columns are hidden earlier in this method, so their alignment
                    // shows only if they are made visible.
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentIdLocked].CellAppearance.TextHAlign = HAlign.Left;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_ContentTypeLocked].CellAppearance.TextHAlign = HAlign.Left;
                    pGrid.DisplayLayout.Bands[0].Columns[columnName_SoundLocked].CellAppearance.TextHAlign = HAlign.Left;

                    if (pType == PlaylistType.Standby ||
                        pType == PlaylistType.Disabled)
                    {
                        // The duration value is right-aligned and its unit left-aligned, the same
                        // pairing used for size and its unit.
                        pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationValue].CellAppearance.TextHAlign = HAlign.Right;
                        pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationUm].CellAppearance.TextHAlign = HAlign.Left;
                        pGrid.DisplayLayout.Bands[0].Columns[columnName_DurationLocked].CellAppearance.TextHAlign = HAlign.Left;
                    }
                }
                
                // Band 1 alignment follows band 0.
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageStepId].CellAppearance.TextHAlign = HAlign.Center;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentId].CellAppearance.TextHAlign = HAlign.Center;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentType].CellAppearance.TextHAlign = HAlign.Center;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentName].CellAppearance.TextHAlign = HAlign.Center;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentSize].CellAppearance.TextHAlign = HAlign.Right;
                pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentSizeUm].CellAppearance.TextHAlign = HAlign.Left;
                if (pType != PlaylistType.Direct)
                {
                    pGrid.DisplayLayout.Bands[1].Columns[columnName_LanguageContentIdLocked].CellAppearance.TextHAlign = HAlign.Left;
                }

                // This is set on the layout-wide Override, so it applies to both bands.
                pGrid.DisplayLayout.Override.RowSizing = RowSizing.AutoFixed;

                // This runs only after every column of both bands is set up. Its result replaces
                // ris, so a non-Ok code from the row pass is what the caller gets even though the
                // layout itself succeeded.
                ris = this.FormatAllRows(pGrid, pType);

                // This runs whatever FormatAllRows returned. The true argument expands
                // recursively, so every step opens to show its language rows.
                pGrid.Rows.ExpandAll(true);
            }
            catch (Exception ex)
            {
                // Any exception stops the layout partway. Settings already applied stay on the
                // grid, and rows are neither formatted nor expanded.
                ris = GigaTouchGlobal.WriteException(ex);
            }
            return ris;
        }

        
    }
}
