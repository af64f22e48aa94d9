/*
 * Builds the Infragistics cell editors for the playlist grid and sets per-row formatting: which
 * cells are hidden, editable, select-only or disabled, what tooltips and labels they show, and
 * what colors a row takes for its preview state. FormatAllRows sends every top-level row through
 * FormatRow and every child-band row through FormatLanguageRow. For Direct playlists it passes a
 * flag read from the parent row's dispensing-rotation cell. FormatRow combines the row's own lock,
 * type and status cells with the package MMI's lock rules (via PlaylistUsesLocks and
 * PlaylistUsesLimitedDurationVideos), and may put a new editor from PrepareDurationCheckEditor on
 * the duration cell. Each Prepare method builds a new editor on every call, and the
 * BeforeExitEditMode handler keeps a numeric editor in edit mode until its value parses as an
 * integer.
 */
namespace GigaTouch.Editors
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Resources;
    using System.IO.Compression;
    using System.Security.Cryptography;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Infragistics.Shared;
    using Infragistics.Documents.Excel;
    using Infragistics.Win;
    using Infragistics.Win.Misc;
    using Infragistics.Win.UltraWinDock;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinGrid.ExcelExport;
    using Infragistics.Win.UltraWinListView;
    using Infragistics.Win.UltraWinExplorerBar;
    using Infragistics.Win.UltraWinToolbars;
    using Microsoft.WindowsAPICodePack.Dialogs;
    
    public partial class editorPlaylists : editorGeneric
    {
        /// <summary>
        /// Edit-mode guard for an UltraNumericEditor: sender must be that type, or the cast throws
        /// before any check runs. The value is turned into a string and passed to int.TryParse.
        /// Only the success of the parse matters; the parsed number in INT is never used.
        /// </summary>
        private void EditorPlaylists_BeforeExitEditMode(System.Object sender, Infragistics.Win.BeforeExitEditModeEventArgs e)
        {
            int INT = 0;
            // Cancel is the negation of the parse result, so the editor stays in edit mode
            // whenever the text is not a whole Int32. For example "12" lets the user leave, but
            // "1.5", a null value or a number beyond Int32 range keeps the editor open.
            e.Cancel = !int.TryParse(Convert.ToString(((Infragistics.Win.UltraWinEditors.UltraNumericEditor)sender).Value), out INT);
        }
        #region "Metodi"
        /// <summary>
        /// Asks the current package's MMI whether playlists of the given type use locks, one MMI
        /// call per type. None is answered with the Direct rule. Any type not matched by the switch
        /// is not forwarded and returns false.
        /// </summary>
        private bool PlaylistUsesLocks(PlaylistType pPlaylistType)
        {
            bool BOO_Ris = false;

            switch(pPlaylistType)
            {
                // None falls through to Direct, so a row without a type is treated as Direct for
                // lock purposes.
                case editorPlaylists.PlaylistType.None:
                case editorPlaylists.PlaylistType.Direct:
                    BOO_Ris = GigaTouchGlobal.CurrentPackage.MMI.PlaylistHasLocks(editorPlaylists.PlaylistType.Direct);
                    break;
                case editorPlaylists.PlaylistType.Rotation:
                    BOO_Ris = GigaTouchGlobal.CurrentPackage.MMI.PlaylistHasLocks(editorPlaylists.PlaylistType.Rotation);
                    break;
                case editorPlaylists.PlaylistType.Disabled:
                    BOO_Ris = GigaTouchGlobal.CurrentPackage.MMI.PlaylistHasLocks(editorPlaylists.PlaylistType.Disabled);
                    break;
                case editorPlaylists.PlaylistType.Standby:
                    BOO_Ris = GigaTouchGlobal.CurrentPackage.MMI.PlaylistHasLocks(editorPlaylists.PlaylistType.Standby);
                    break;
            }

            return(BOO_Ris);
        }
        /// <summary>
        /// Returns true when GetPlaylistTimeLimit gives any value other than -1. So -1 is the only
        /// "no limit" answer, and 0 or any positive limit counts as limited. FormatRow uses this to
        /// choose between the Limited and Content wording for the duration type.
        /// </summary>
        private bool PlaylistUsesLimitedDurationVideos(PlaylistType pPlaylistType)
        {
            int INT_TimeLimit = GetPlaylistTimeLimit(pPlaylistType);

            return(INT_TimeLimit != -1);
        }
        /// <summary>
        /// Builds a new button-style check editor for the rotation dispensing choice; each call
        /// returns a separate instance. If a setter throws, the exception is logged and the editor
        /// is still returned as configured up to that point. It is null only when the constructor
        /// itself fails, so callers must allow for null.
        /// </summary>
        private UltraCheckEditor PrepareRotationCheckEditor()
        {
            UltraCheckEditor CHK_Ris = null;

            try
            {
                CHK_Ris = new UltraCheckEditor();
                // The check box is aligned to the right, and the same image is used for the
                // unchecked and checked states. Only the checked back and fore colors change,
                // using the global "selected available" palette.
                CHK_Ris.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
                CHK_Ris.Style = Infragistics.Win.EditCheckStyle.Button;
                CHK_Ris.Appearance.Image = GigaTouch.Properties.Resources.Playlist_DispensingRotation_Small;
                CHK_Ris.Appearance.ImageHAlign = Infragistics.Win.HAlign.Default;
                CHK_Ris.Appearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
                // Text is centered here, while the Direct editor uses default horizontal text
                // alignment and a flat borderless button.
                CHK_Ris.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
                CHK_Ris.Appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                CHK_Ris.CheckedAppearance.Image = GigaTouch.Properties.Resources.Playlist_DispensingRotation_Small;
                CHK_Ris.CheckedAppearance.BackColor = GigaTouchGlobal.colorBack1_Selected_Available;
                CHK_Ris.CheckedAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Selected_Available;
                CHK_Ris.CheckedAppearance.ForeColor = GigaTouchGlobal.colorFore_Selected_Available;
                CHK_Ris.Text = GigaTouch.Localization.LocalizationManager.GetString("Rotation");
            }
            catch (Exception eCC)
            {
                GigaTouchGlobal.WriteException(eCC);
            }

            return (CHK_Ris);
        }
        /// <summary>
        /// Same pattern as PrepareRotationCheckEditor but for the direct dispensing choice: a new
        /// editor on each call, exceptions logged, and a null or partly configured editor returned
        /// on failure.
        /// </summary>
        private UltraCheckEditor PrepareDirectCheckEditor()
        {
            UltraCheckEditor CHK_Ris = null;

            try
            {
                CHK_Ris = new UltraCheckEditor();
                CHK_Ris.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
                CHK_Ris.Style = Infragistics.Win.EditCheckStyle.Button;
                // FlatBorderless is set only on the Direct editor; the Rotation editor keeps the
                // default button style.
                CHK_Ris.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
                CHK_Ris.Appearance.Image = GigaTouch.Properties.Resources.Playlist_DispensingDirect_Small;
                CHK_Ris.Appearance.ImageHAlign = Infragistics.Win.HAlign.Default;
                CHK_Ris.Appearance.ImageVAlign = Infragistics.Win.VAlign.Middle;
                CHK_Ris.Appearance.TextHAlign = Infragistics.Win.HAlign.Default;
                CHK_Ris.Appearance.TextVAlign = Infragistics.Win.VAlign.Middle;
                CHK_Ris.CheckedAppearance.Image = GigaTouch.Properties.Resources.Playlist_DispensingDirect_Small;
                CHK_Ris.CheckedAppearance.BackColor = GigaTouchGlobal.colorBack1_Selected_Available;
                CHK_Ris.CheckedAppearance.BackColor2 = GigaTouchGlobal.colorBack2_Selected_Available;
                CHK_Ris.CheckedAppearance.ForeColor = GigaTouchGlobal.colorFore_Selected_Available;
                CHK_Ris.Text = GigaTouch.Localization.LocalizationManager.GetString("Direct");
            }
            catch (Exception eCC)
            {
                GigaTouchGlobal.WriteException(eCC);
            }

            return (CHK_Ris);
        }
        /// <summary>
        /// Builds a two-state button-style check editor for the sound cell. The image switches from
        /// the disabled-sound picture when unchecked to the enabled-sound picture when checked. No
        /// text is set, so the image is the only indicator.
        /// </summary>
        private UltraCheckEditor PrepareSoundCheckEditor()
        {
            UltraCheckEditor CHK_Ris = null;

            try
            {
                CHK_Ris = new UltraCheckEditor();
                CHK_Ris.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
                // ThreeState false limits the cell to checked and unchecked, matching the (bool)
                // casts on the sound-related cells in FormatRow.
                CHK_Ris.ThreeState = false;
                CHK_Ris.Style = Infragistics.Win.EditCheckStyle.Button;
                CHK_Ris.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
                // Back colors are transparent in the normal, hot-tracking and checked states, so
                // whatever back color the row or cell has stays visible behind the button in every
                // state.
                CHK_Ris.Appearance.BackColor2 = System.Drawing.Color.Transparent;
                CHK_Ris.Appearance.BackColor = System.Drawing.Color.Transparent;
                CHK_Ris.Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                CHK_Ris.Appearance.Image = GigaTouch.Properties.Resources.chkSound_Disabled;
                CHK_Ris.Appearance.ImageHAlign = HAlign.Center;
                CHK_Ris.Appearance.ImageVAlign = VAlign.Middle;
                CHK_Ris.Appearance.TextHAlign = HAlign.Center;
                CHK_Ris.Appearance.TextVAlign = VAlign.Middle;
                CHK_Ris.Appearance.ForeColor = GigaTouchGlobal.TextColor;
                CHK_Ris.HotTrackingAppearance.BackColor = System.Drawing.Color.Transparent;
                CHK_Ris.HotTrackingAppearance.BackColor2 = System.Drawing.Color.Transparent;
                CHK_Ris.CheckedAppearance.BackColor2 = System.Drawing.Color.Transparent;
                CHK_Ris.CheckedAppearance.BackColor = System.Drawing.Color.Transparent;
                CHK_Ris.CheckedAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                CHK_Ris.CheckedAppearance.Image = GigaTouch.Properties.Resources.chkSound_Enabled;
            }
            catch (Exception eCC)
            {
                GigaTouchGlobal.WriteException(eCC);
            }

            return(CHK_Ris);
        }
        /// <summary>
        /// Builds a new drop-down bound to the package LanguageTable that shows each language's
        /// Name column. LimitToList and Nullable false make the editor accept only existing entries
        /// and not accept an empty value.
        /// </summary>
        private UltraComboEditor PrepareLanguageListEditor()
        {
            UltraComboEditor CMB_Ris = null;

            try
            {
                CMB_Ris = new UltraComboEditor();
                CMB_Ris.AlwaysInEditMode = false;
                CMB_Ris.DataSource = GigaTouchGlobal.CurrentPackage.LanguageTable;
                // A fresh BindingContext is given to the control before DataBind, because WinForms
                // data binding needs one and a newly built editor that has not been placed on a
                // form has none.
                CMB_Ris.BindingContext = new BindingContext();
                CMB_Ris.DataBind();
                CMB_Ris.DropDownButtonDisplayStyle = Infragistics.Win.ButtonDisplayStyle.Always;
                CMB_Ris.DropDownListAlignment = DropDownListAlignment.Left;
                CMB_Ris.DropDownStyle = DropDownStyle.DropDown;
                // DisplayMember is set after DataBind; the shown text comes from the Name column
                // of LanguageTable.
                CMB_Ris.DisplayMember = "Name";
                CMB_Ris.LimitToList = true;
                CMB_Ris.Nullable = false;
                CMB_Ris.Appearance.BackColor = System.Drawing.Color.Transparent;
                CMB_Ris.Appearance.BackColor2 = System.Drawing.Color.Transparent;
                CMB_Ris.Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            }
            catch (Exception eCC)
            {
                GigaTouchGlobal.WriteException(eCC);
            }

            return(CMB_Ris);
        }
        /// <summary>
        /// Builds the duration-type check editor. The checked state always shows the fixed-duration
        /// image. The unchecked image depends on the argument: true gives the limited-duration
        /// image, false gives the content-duration image. FormatRow calls it with false when a row
        /// falls back to content duration.
        /// </summary>
        private UltraCheckEditor PrepareDurationCheckEditor(bool pUseLimitedInsteadOfContent)
        {
            UltraCheckEditor CHK_Ris = null;

            try
            {
                CHK_Ris = new UltraCheckEditor();
                CHK_Ris.CheckAlign = System.Drawing.ContentAlignment.MiddleLeft;
                CHK_Ris.ThreeState = false;
                CHK_Ris.Style = Infragistics.Win.EditCheckStyle.Button;
                CHK_Ris.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
                CHK_Ris.Appearance.BackColor2 = System.Drawing.Color.Transparent;
                CHK_Ris.Appearance.BackColor = System.Drawing.Color.Transparent;
                CHK_Ris.Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
                CHK_Ris.Appearance.ForeColor = GigaTouchGlobal.TextColor;
                // Only the checked image and alignment are set at this point; the unchecked image
                // is chosen below from pUseLimitedInsteadOfContent.
                CHK_Ris.CheckedAppearance.Image = GigaTouch.Properties.Resources.chkDuration_Fixed;
                CHK_Ris.CheckedAppearance.ImageHAlign = HAlign.Center;
                CHK_Ris.CheckedAppearance.ImageVAlign = VAlign.Middle;
                CHK_Ris.CheckedAppearance.TextHAlign = HAlign.Center;
                CHK_Ris.CheckedAppearance.TextVAlign = VAlign.Middle;
                CHK_Ris.HotTrackingAppearance.BackColor = System.Drawing.Color.Transparent;
                CHK_Ris.HotTrackingAppearance.BackColor2 = System.Drawing.Color.Transparent;
                CHK_Ris.CheckedAppearance.BackColor2 = System.Drawing.Color.Transparent;
                CHK_Ris.CheckedAppearance.BackColor = System.Drawing.Color.Transparent;
                CHK_Ris.CheckedAppearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;

                if (pUseLimitedInsteadOfContent)
                {
                    CHK_Ris.Appearance.Image = GigaTouch.Properties.Resources.chkDuration_Limited;
                }
                else
                {
                    CHK_Ris.Appearance.Image = GigaTouch.Properties.Resources.chkDuration_Content;
                }

                CHK_Ris.Appearance.ImageHAlign = HAlign.Center;
                CHK_Ris.Appearance.ImageVAlign = VAlign.Middle;
                CHK_Ris.Appearance.TextHAlign = HAlign.Center;
                CHK_Ris.Appearance.TextVAlign = VAlign.Middle;

                // Fixed width of 50 applied to every duration editor, whichever unchecked image
                // was chosen.
                CHK_Ris.Width = 50;
            }
            catch (Exception eCC)
            {
                GigaTouchGlobal.WriteException(eCC);
            }

            return (CHK_Ris);
        }
        /// <summary>
        /// Formats every top-level row with FormatRow, then each row in each of its child bands
        /// with FormatLanguageRow. Formatting stops at the first top-level row whose FormatRow
        /// result is not Ok, and that code is returned. An empty grid returns Ok without doing
        /// anything. An exception is logged and turned into the return code by WriteException.
        /// </summary>
        private GigaTouchGlobal.RetCodes FormatAllRows(UltraGrid pGrd, PlaylistType pType)
        {
            GigaTouchGlobal.RetCodes RET_Ris = GigaTouchGlobal.RetCodes.Ok;
            // Stays false for every playlist type except Direct, so language rows of other
            // playlists are always formatted as not locked.
            bool BOO_ConnectionLocked = false;
            
            try
            {
                for (int I = 0; I < pGrd.Rows.Count; I++)
                {
                    RET_Ris = FormatRow(pGrd.Rows[I]);
                    if(RET_Ris != GigaTouchGlobal.RetCodes.Ok)
                        break;

                    // ChildBands is checked for null before use; rows without child bands are
                    // skipped after their own formatting.
                    if(pGrd.Rows[I].ChildBands != null)
                    {
                        for (int C = 0; C < pGrd.Rows[I].ChildBands.Count; C++)
                        {
                            for (int R = 0; R < pGrd.Rows[I].ChildBands[C].Rows.Count; R++)
                            {
                                if (pType == PlaylistType.Direct)
                                {
                                    // For Direct playlists the lock flag passed to child rows is
                                    // the parent row's DispensingRotation value, not its
                                    // ConnectionLocked cell. The value is read again for each
                                    // child row, and a DBNull or non-bool value makes the cast
                                    // throw into the catch below.
                                    BOO_ConnectionLocked = (bool)pGrd.Rows[I].Cells[columnName_DispensingRotation].Value;
                                }

                                RET_Ris = FormatLanguageRow(pGrd.Rows[I].ChildBands[C].Rows[R], BOO_ConnectionLocked);
                                if(RET_Ris != GigaTouchGlobal.RetCodes.Ok)
                                    break;
                            }
                        }
                    }
                }
            }
            catch(Exception eCC)
            {
                RET_Ris = GigaTouchGlobal.WriteException(eCC);
            }

            return(RET_Ris);
        }
        /// <summary>
        /// Applies visibility, activation, tooltips, labels and colors to one playlist row from its
        /// own cells. A null row is skipped and returns Ok. Cells are cast directly to bool and to
        /// the enums, so a DBNull or wrong-typed value throws. The catch logs it and returns
        /// WriteException's code, leaving the row partly formatted. The row is refreshed at the end
        /// so the changes are painted.
        /// </summary>
        private GigaTouchGlobal.RetCodes FormatRow(UltraGridRow pRow)
        {
            GigaTouchGlobal.RetCodes RET_Ris = GigaTouchGlobal.RetCodes.Ok;
            PlaylistContentPreviewStatus ENU_ContentStatus = PlaylistContentPreviewStatus.Empty;
            bool BOO_ConnectionLocked = false;
            bool BOO_CanPlaySound = false;
            Activation ENU_TypeActivation = Activation.AllowEdit;

            try
            {
                if(pRow != null)
                {
                    pRow.Cells[columnName_StepId].Appearance.FontData.Bold = DefaultableBoolean.True;

                    // The preview status is read once here for the color switch below;
                    // BOO_CanPlaySound reads the same cell again.
                    ENU_ContentStatus = (PlaylistContentPreviewStatus)pRow.Cells[columnName_ContentPreviewStatus].Value;

                    // Direct rows only: when DispensingRotation is true, all content, sound and
                    // play/stop cells are hidden, and they are shown again when it is false. Rows
                    // of other types keep whatever Hidden state their cells already had.
                    if ((PlaylistType)pRow.Cells[columnName_PlaylistType].Value == PlaylistType.Direct)
                    {
                        BOO_ConnectionLocked = (bool)pRow.Cells[columnName_DispensingRotation].Value;

                        pRow.Cells[columnName_Sound].Hidden = BOO_ConnectionLocked;
                        pRow.Cells[columnName_ContentId].Hidden = BOO_ConnectionLocked;
                        pRow.Cells[columnName_ContentType].Hidden = BOO_ConnectionLocked;
                        pRow.Cells[columnName_ContentName].Hidden = BOO_ConnectionLocked;
                        pRow.Cells[columnName_ContentSize].Hidden = BOO_ConnectionLocked;
                        pRow.Cells[columnName_ContentSizeUm].Hidden = BOO_ConnectionLocked;
                        pRow.Cells[columnName_ContentPlay].Hidden = BOO_ConnectionLocked;
                        pRow.Cells[columnName_ContentStop].Hidden = BOO_ConnectionLocked;

                        pRow.Cells[columnName_DispensingRotation].ToolTipText = GigaTouch.Localization.LocalizationManager.GetString(tooltipDescr_DispensingRotation);
                        // For these cells ToolTipText holds the localized description and Tag
                        // holds the localized title; the same pairing is used for the duration and
                        // sound cells below.
                        pRow.Cells[columnName_DispensingRotation].Tag = GigaTouch.Localization.LocalizationManager.GetString(tooltipTitle_DispensingRotation);
                        pRow.Cells[columnName_DispensingDirect].ToolTipText = GigaTouch.Localization.LocalizationManager.GetString(tooltipDescr_DispensingDirect);
                        pRow.Cells[columnName_DispensingDirect].Tag = GigaTouch.Localization.LocalizationManager.GetString(tooltipTitle_DispensingDirect);

                        ENU_TypeActivation = Activation.AllowEdit;
                        // ConnectionLocked disables both dispensing choices together, so the user
                        // can't switch between rotation and direct on a locked row.
                        if ((bool)pRow.Cells[columnName_ConnectionLocked].Value)
                            ENU_TypeActivation = Activation.Disabled;
                        pRow.Cells[columnName_DispensingDirect].Activation = ENU_TypeActivation;
                        pRow.Cells[columnName_DispensingRotation].Activation = ENU_TypeActivation;
                    }

                    // Sound can be played only for Animation content whose preview status is not
                    // Empty. This flag drives the sound, duration-type and play/stop activations
                    // below.
                    BOO_CanPlaySound = (GigaTouchGlobal.MediaType)pRow.Cells[columnName_ContentType].Value == GigaTouchGlobal.MediaType.Animation && (PlaylistContentPreviewStatus)pRow.Cells[columnName_ContentPreviewStatus].Value != PlaylistContentPreviewStatus.Empty;

                    // Duration cells are handled only for Standby and Disabled playlists; Direct
                    // and Rotation rows leave them as they are.
                    if ((PlaylistType)pRow.Cells[columnName_PlaylistType].Value == PlaylistType.Standby ||
                        (PlaylistType)pRow.Cells[columnName_PlaylistType].Value == PlaylistType.Disabled )
                    {
                        // The duration-type cell is editable only when sound can be played and
                        // DurationLocked is false. For example, an Animation with content but
                        // DurationLocked true is disabled.
                        ENU_TypeActivation = Activation.AllowEdit;
                        if (!BOO_CanPlaySound)
                            ENU_TypeActivation = Activation.Disabled;
                        if ((bool)pRow.Cells[columnName_DurationLocked].Value)
                            ENU_TypeActivation = Activation.Disabled;
                        pRow.Cells[columnName_DurationType].Activation = ENU_TypeActivation;

                        // The duration value is editable only when the row is not duration-locked
                        // and DurationType is checked, that is, when the duration is fixed. An
                        // unchecked type means limited or content duration, and the value is
                        // disabled.
                        ENU_TypeActivation = Activation.AllowEdit;
                        if ((bool)pRow.Cells[columnName_DurationLocked].Value)
                            ENU_TypeActivation = Activation.Disabled;
                        else if(!(bool)pRow.Cells[columnName_DurationType].Value)
                            ENU_TypeActivation = Activation.Disabled;
                        pRow.Cells[columnName_DurationValue].Activation = ENU_TypeActivation;

                        // The unit cell follows the value cell but one step lower: ActivateOnly
                        // (can be selected, not edited) when the value is editable, otherwise
                        // Disabled.
                        if (ENU_TypeActivation == Activation.AllowEdit)
                            ENU_TypeActivation = Activation.ActivateOnly;
                        pRow.Cells[columnName_DurationUm].Activation = ENU_TypeActivation;
                    
                        // The Limited wording applies when the playlist type has a time limit and
                        // is not held by a duration lock. The condition reduces to "limited and
                        // not (uses locks and DurationLocked)". For example, limited, uses locks
                        // and DurationLocked false gives Limited; the same with DurationLocked
                        // true gives Content.
                        if(PlaylistUsesLimitedDurationVideos((PlaylistType)pRow.Cells[columnName_PlaylistType].Value) &&
                            (!PlaylistUsesLocks((PlaylistType)pRow.Cells[columnName_PlaylistType].Value) || 
                             (PlaylistUsesLocks((PlaylistType)pRow.Cells[columnName_PlaylistType].Value) && !(bool)pRow.Cells[columnName_DurationLocked].Value)))
                        {
                            pRow.Cells[columnName_DurationType].ToolTipText = GigaTouch.Localization.LocalizationManager.GetString(tooltipDescr_DurationType_Limited);
                        }
                        else
                        {
                            pRow.Cells[columnName_DurationType].ToolTipText = GigaTouch.Localization.LocalizationManager.GetString(tooltipDescr_DurationType_Content);

                            // Only the Content branch puts a new editor on the cell, built with
                            // false so its unchecked image is the content-duration picture. In the
                            // Limited branch the cell keeps whatever editor it already had.
                            pRow.Cells[columnName_DurationType].EditorComponent = PrepareDurationCheckEditor(false);
                        }

                        // The text label follows the check state: checked reads Fixed; unchecked
                        // reads Limited or Content by the same rule used for the tooltip above.
                        if (!(bool)pRow.Cells[columnName_DurationType].Value)
                        {
                            if(PlaylistUsesLimitedDurationVideos((PlaylistType)pRow.Cells[columnName_PlaylistType].Value) &&
                                    (!PlaylistUsesLocks((PlaylistType)pRow.Cells[columnName_PlaylistType].Value) || 
                                        (PlaylistUsesLocks((PlaylistType)pRow.Cells[columnName_PlaylistType].Value) && !(bool)pRow.Cells[columnName_DurationLocked].Value)))
                            {
                                pRow.Cells[columnName_DurationTypeText].Value = GigaTouch.Localization.LocalizationManager.GetString("Limited");
                            }
                            else
                            {
                                pRow.Cells[columnName_DurationTypeText].Value = GigaTouch.Localization.LocalizationManager.GetString("Content");
                            }
                        }
                        else
                        {
                            pRow.Cells[columnName_DurationTypeText].Value = GigaTouch.Localization.LocalizationManager.GetString("Fixed");
                        }

                        pRow.Cells[columnName_DurationValue].Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                        // ForeColorDisabled is transparent, so when the value or unit cell is
                        // disabled its text is not drawn at all, not just greyed.
                        pRow.Cells[columnName_DurationValue].Appearance.ForeColorDisabled = System.Drawing.Color.Transparent;

                        pRow.Cells[columnName_DurationUm].Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                        pRow.Cells[columnName_DurationUm].Appearance.ForeColorDisabled = System.Drawing.Color.Transparent;

                        pRow.Cells[columnName_DurationType].Tag = GigaTouch.Localization.LocalizationManager.GetString(tooltipTitle_DurationType);
                        pRow.Cells[columnName_DurationTypeText].Tag = GigaTouch.Localization.LocalizationManager.GetString(tooltipTitle_DurationType);
                    }

                    pRow.Cells[columnName_Sound].ToolTipText = GigaTouch.Localization.LocalizationManager.GetString(tooltipDescr_Sound);
                    pRow.Cells[columnName_Sound].Tag = GigaTouch.Localization.LocalizationManager.GetString(tooltipTitle_Sound);
                    // The sound cell is editable only when sound can be played and SoundLocked is
                    // false; either condition alone disables it.
                    ENU_TypeActivation = Activation.AllowEdit;
                    if (!BOO_CanPlaySound)
                        ENU_TypeActivation = Activation.Disabled;
                    if ((bool)pRow.Cells[columnName_SoundLocked].Value)
                        ENU_TypeActivation = Activation.Disabled;
                    pRow.Cells[columnName_Sound].Activation = ENU_TypeActivation;

                    // Content type can be selected but never edited in place; the lock rule below
                    // can lower it to Disabled.
                    ENU_TypeActivation = Activation.ActivateOnly;
                    // ContentTypeLocked is ignored in one case only: IgnoreSuperPermissions is
                    // off, SuperDalteno is set and the package MMI IsDalteno. In every other
                    // combination the lock disables the cell.
                    if(
                        Program.UserConfig.IgnoreSuperPermissions ||
                        !Program.SuperDalteno ||
                        !GigaTouchGlobal.CurrentPackage.MMI.IsDalteno
                      )
                    {
                        if ((bool)pRow.Cells[columnName_ContentTypeLocked].Value)
                            ENU_TypeActivation = Activation.Disabled;
                    }

                    pRow.Cells[columnName_ContentType].Activation = ENU_TypeActivation;

                    // ContentId and ContentName follow the same rule: ActivateOnly unless
                    // ContentLocked, which disables both.
                    ENU_TypeActivation = Activation.ActivateOnly;
                    if ((bool)pRow.Cells[columnName_ContentLocked].Value)
                        ENU_TypeActivation = Activation.Disabled;
                    pRow.Cells[columnName_ContentId].Activation = ENU_TypeActivation; 
                    
                    ENU_TypeActivation = Activation.ActivateOnly;
                    if ((bool)pRow.Cells[columnName_ContentLocked].Value)
                        ENU_TypeActivation = Activation.Disabled;
                    pRow.Cells[columnName_ContentName].Activation = ENU_TypeActivation; 
                    
                    // Row colors and the play/stop buttons depend on the preview status read at
                    // the top. A status not listed here leaves the row's appearance and buttons
                    // unchanged.
                    switch(ENU_ContentStatus)
                    {
                        // Empty content gets the "none disabled" palette, and both play and stop
                        // are disabled whatever the content type.
                        case PlaylistContentPreviewStatus.Empty:
                            pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_None_Disabled;
                            pRow.Appearance.ForeColorDisabled = GigaTouchGlobal.colorFore_None_Disabled;
                            pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_None_Disabled;
                            pRow.Appearance.BorderColor = GigaTouchGlobal.colorBack2_None_Disabled;
                            pRow.Appearance.BackColor2 = GigaTouchGlobal.colorFore_None_Disabled;
                            pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorFore_None_Disabled;
                            pRow.Cells[columnName_ContentPlay].ButtonAppearance.Image = GigaTouch.Properties.Resources.cmdPlay_Small;
                            pRow.Cells[columnName_ContentPlay].Activation = Activation.Disabled;
                            pRow.Cells[columnName_ContentStop].Activation = Activation.Disabled;
                            break;
                        // Available: play is enabled only if sound can be played, and stop stays
                        // disabled because nothing is playing yet.
                        case PlaylistContentPreviewStatus.Available:
                            pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            pRow.Appearance.ForeColorDisabled = GigaTouchGlobal.colorFore_None_Disabled;
                            pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Standard_Available;
                            pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Standard_Available;
                            pRow.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Standard_Available;
                            pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Standard_Available;
                            pRow.Cells[columnName_ContentPlay].ButtonAppearance.Image = GigaTouch.Properties.Resources.cmdPlay_Small;
                            pRow.Cells[columnName_ContentPlay].Activation = (BOO_CanPlaySound ? Activation.AllowEdit : Activation.Disabled);
                            pRow.Cells[columnName_ContentStop].Activation = Activation.Disabled;
                            break;
                        // Single-item playback: the play button shows the pause image so it acts
                        // as a pause toggle, and both play and stop follow BOO_CanPlaySound.
                        case PlaylistContentPreviewStatus.Playing_Single:
                            pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            pRow.Appearance.ForeColorDisabled = GigaTouchGlobal.colorFore_None_Disabled;
                            pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Selected_Available;
                            pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Selected_Available;
                            pRow.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Confirmed_Available;
                            pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Confirmed_Available;
                            pRow.Cells[columnName_ContentPlay].ButtonAppearance.Image = GigaTouch.Properties.Resources.chkPause_Small;
                            pRow.Cells[columnName_ContentPlay].Activation = (BOO_CanPlaySound ? Activation.AllowEdit : Activation.Disabled);
                            pRow.Cells[columnName_ContentStop].Activation = (BOO_CanPlaySound ? Activation.AllowEdit : Activation.Disabled);
                            break;
                        // Paused single item: warning colors, the play image comes back, and both
                        // buttons stay usable when sound can be played so the user can resume or
                        // stop.
                        case PlaylistContentPreviewStatus.Pause_Single:
                            pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            pRow.Appearance.ForeColorDisabled = GigaTouchGlobal.colorFore_None_Disabled;
                            pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Warning_Available;
                            pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Warning_Available;
                            pRow.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Warning_Available;
                            pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Warning_Available;
                            pRow.Cells[columnName_ContentPlay].ButtonAppearance.Image = GigaTouch.Properties.Resources.cmdPlay_Small;
                            pRow.Cells[columnName_ContentPlay].Activation = (BOO_CanPlaySound ? Activation.AllowEdit : Activation.Disabled);
                            pRow.Cells[columnName_ContentStop].Activation = (BOO_CanPlaySound ? Activation.AllowEdit : Activation.Disabled);
                            break;
                        // During playlist-wide playback and its paused state, both per-row play
                        // and stop buttons are disabled. Only the colors tell the two states
                        // apart: selected colors while playing, warning colors while paused.
                        case PlaylistContentPreviewStatus.Playing_Playlist:
                            pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            pRow.Appearance.ForeColorDisabled = GigaTouchGlobal.colorFore_None_Disabled;
                            pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Selected_Available;
                            pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Selected_Available;
                            pRow.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Confirmed_Available;
                            pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Confirmed_Available;
                            pRow.Cells[columnName_ContentPlay].ButtonAppearance.Image = GigaTouch.Properties.Resources.cmdPlay_Small;
                            pRow.Cells[columnName_ContentPlay].Activation = Activation.Disabled;
                            pRow.Cells[columnName_ContentStop].Activation = Activation.Disabled;
                            break;
                        case PlaylistContentPreviewStatus.Pause_Playlist:
                            pRow.Appearance.ForeColor = GigaTouchGlobal.colorFore_Standard_Available;
                            pRow.Appearance.ForeColorDisabled = GigaTouchGlobal.colorFore_None_Disabled;
                            pRow.Appearance.BackColor = GigaTouchGlobal.colorBack1_Warning_Available;
                            pRow.Appearance.BackColor2 = GigaTouchGlobal.colorBack2_Warning_Available;
                            pRow.Appearance.BorderColor = GigaTouchGlobal.colorBorder1_Warning_Available;
                            pRow.Appearance.BorderColor2 = GigaTouchGlobal.colorBorder2_Warning_Available;
                            pRow.Cells[columnName_ContentPlay].ButtonAppearance.Image = GigaTouch.Properties.Resources.cmdPlay_Small;
                            pRow.Cells[columnName_ContentPlay].Activation = Activation.Disabled;
                            pRow.Cells[columnName_ContentStop].Activation = Activation.Disabled;
                            break;
                    }

                    // Redraws the row so the appearance and activation changes made above are
                    // painted at once.
                    pRow.Refresh();
                }
            }
            catch(Exception eCC)
            {
                RET_Ris = GigaTouchGlobal.WriteException(eCC);
            }

            return(RET_Ris);
        }
        #endregion
    }
}
