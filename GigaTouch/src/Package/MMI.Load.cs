/*
 * Loads a packaged MMI's XML parts from XmlPath, validates them against their schemas, and
 * registers the TrueType fonts found in the unpacked package. IsValidSchema and Load walk the same
 * part objects (global, playlists, two message sets, key selection list, selections and the state
 * machine list) and move the shared status field through CheckingSchema/CheckedSchema and
 * Loading/Loaded. Load returns Closed unless statusOpened is already set. When no playlists part
 * exists and the global SelectionPlayCount is positive, Load rebuilds the standby, disabled and
 * dispensing playlists in memory from the Playlist1 to Playlist4 properties through the three
 * private builders. Each method reports its outcome as a RetCodes value, and exceptions are turned
 * into a code by WriteException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using Microsoft.Win32;

using static GigaTouch.Editors.editorPlaylists;
using GigaTouch.Localization;
using GigaTouch.XmlConversion;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        #region Public methods

        /// <summary>
        /// Runs the schema check on every part whose syntax check has already passed and gathers
        /// all schema messages into pErrorMessages. The returned code is SchemaCheckFailed whenever
        /// at least one message was gathered. Otherwise it is the code left by the checks or by the
        /// exception handler.
        /// </summary>
        public RetCodes IsValidSchema(out List<string> pErrorMessages)
        {
            RetCodes opRes = RetCodes.Ok;
            List<string> errorMessages = new List<string>();

            pErrorMessages = new List<string>();
            status = XmlStatus.CheckingSchema;

            try
            {
                // A new checker is built on each call, with messages in Italian, and it is pointed
                // at XmlPath before any part uses it.
                schemaChecker = new SchemaChecker(Program.Log, SchemaChecker.SchemaMsgLanguage.Italiano);
                schemaChecker.XmlPath = XmlPath;

                // Parts that are null, or whose status is anything other than CheckedSyntax, are
                // skipped without a message. A part that never passed the syntax check therefore
                // adds nothing here.
                if (globalXml != null && globalXml.Status == XmlStatus.CheckedSyntax)
                {
                    // opRes is overwritten by each part that gets checked, so before the final
                    // message test it only reflects the last part checked.
                    opRes = globalXml.IsValidSchema(XmlPath, this.schemaChecker, out errorMessages);
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    // The list is replaced after its messages are copied. If the next part is
                    // skipped, the Count test that follows it then sees an empty list and does not
                    // add the same messages a second time.
                    errorMessages = new List<string>();
                }

                if (playlistsXml != null && playlistsXml.Status == XmlStatus.CheckedSyntax)
                {
                    opRes = playlistsXml.IsValidSchema(XmlPath, this.schemaChecker, out errorMessages);
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (messagesTSXml != null && messagesTSXml.Status == XmlStatus.CheckedSyntax)
                {
                    opRes = messagesTSXml.IsValidSchema(XmlPath, schemaChecker, out errorMessages);
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (messagesVMXml != null && messagesVMXml.Status == XmlStatus.CheckedSyntax)
                {
                    opRes = messagesVMXml.IsValidSchema(XmlPath, schemaChecker, out errorMessages);
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (keySelectionListXml != null && keySelectionListXml.Status == XmlStatus.CheckedSyntax)
                {
                    opRes = keySelectionListXml.IsValidSchema(XmlPath, schemaChecker, out errorMessages);
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                if (selectionsXml != null && selectionsXml.Status == XmlStatus.CheckedSyntax)
                {
                    opRes = selectionsXml.IsValidSchema(XmlPath, schemaChecker, out errorMessages);
                }
                if (errorMessages.Count > 0)
                {
                    pErrorMessages.AddRange(errorMessages);
                    errorMessages = new List<string>();
                }

                // Each state machine is checked on its own. Unlike the single parts above, the
                // first non-Ok result is kept instead of the last one.
                if (stateMachinesXml != null)
                {
                    // tempRes starts from the current opRes. If opRes is Ok and the first machine
                    // returns a failure code, opRes takes that code and keeps it, even when later
                    // machines return Ok.
                    RetCodes tempRes = opRes;

                    foreach (var stateMachineXml in stateMachinesXml)
                    {
                        if (stateMachineXml.Status == XmlStatus.CheckedSyntax)
                        {
                            tempRes = stateMachineXml.IsValidSchema(XmlPath, schemaChecker, out errorMessages);
                        }
                        if (opRes == RetCodes.Ok)
                        {
                            opRes = tempRes;
                        }
                        if (errorMessages.Count > 0)
                        {
                            pErrorMessages.AddRange(errorMessages);
                            errorMessages = new List<string>();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining checks. The code from WriteException is still
                // replaced by SchemaCheckFailed below if any messages were gathered before the
                // throw.
                opRes = WriteException(ex);
            }

            // The outcome is decided by the messages, not by opRes. For example, three parts with
            // two messages between them give SchemaCheckFailed, whatever codes the parts returned.
            if (pErrorMessages.Count > 0)
            {
                opRes = RetCodes.SchemaCheckFailed;
            }
            else
            {
                // The status moves on only when no message was gathered. In that case the returned
                // code is whatever the checks or the exception handler produced.
                status = XmlStatus.CheckedSchema;
            }

            return opRes;
        }

        /// <summary>
        /// Loads the opened package's parts from XmlPath. Global and both message sets are always
        /// loaded. Key selections and selections are loaded when either flag is set. Playlists are
        /// loaded only with pLoadPlaylists. State machines are loaded when either flag is set.
        /// pErrorMessages only receives the closed-package message.
        /// </summary>
        public RetCodes Load(bool pLoadMMI, bool pLoadPlaylists, out List<string> pErrorMessages)
        {
            RetCodes opRes = RetCodes.Ok;
            pErrorMessages = new List<string>();
            // The status stays Loading if any step fails, because only full success below moves it
            // to Loaded.
            status = XmlStatus.Loading;

            try
            {
                if (statusOpened)
                {
                    // Each load runs only while opRes is still Ok. The first failing part skips
                    // every later part, but the parts loaded before it keep their loaded content.
                    if (opRes == RetCodes.Ok && globalXml != null)
                    {
                        opRes = globalXml.Load(XmlPath);
                    }

                    if (opRes == RetCodes.Ok && messagesTSXml != null)
                    {
                        opRes = messagesTSXml.Load(XmlPath);
                    }

                    if (opRes == RetCodes.Ok && messagesVMXml != null)
                    {
                        opRes = messagesVMXml.Load(XmlPath);
                    }

                    // The non-short-circuit | evaluates both flags, which gives the same result as
                    // || for plain bools.
                    if (pLoadMMI | pLoadPlaylists)
                    {
                        if (opRes == RetCodes.Ok && keySelectionListXml != null)
                        {
                            opRes = keySelectionListXml.Load(XmlPath);
                        }

                        if (opRes == RetCodes.Ok && selectionsXml != null)
                        {
                            opRes = selectionsXml.Load(XmlPath);
                        }
                    }

                    if (pLoadPlaylists && opRes == RetCodes.Ok)
                    {
                        if (playlistsXml != null)
                        {
                            // An existing playlists part is read from the file only in
                            // International mode. In any other mode it is left as it is, and
                            // nothing is loaded into it here.
                            if (PlaylistManagementMode == PlaylistManagementMode.International)
                            {
                                opRes = playlistsXml.Load(XmlPath);
                            }

                        }
                        else
                        {
                            // Without a playlists part, the playlists are built from the global
                            // settings, provided selection play is enabled.
                            List<string> xmlValue = null;
                            int intValue = 0;

                            // Reads the SelectionPlayCount value straight from the globals in
                            // XmlPath. The first returned element is taken as the count.
                            ForceGlobalRead_Globals(XmlPath, new List<string>() { "SelectionPlayCount" }, out xmlValue);
                            // The value must parse as an int greater than zero. For example "0",
                            // "-1" or a non-numeric text leave playlistsXml null, so no playlists
                            // are built.
                            if (xmlValue != null && Int32.TryParse(xmlValue[0], out intValue) && intValue > 0)
                            {
                                // The three builders run in order and each runs only while opRes
                                // is Ok. A failing standby build therefore skips the disabled and
                                // dispensing builds.
                                playlistsXml = new XmlPlaylists();

                                if (opRes == RetCodes.Ok) { opRes = LoadPlaylistStandby(); }
                                if (opRes == RetCodes.Ok) { opRes = LoadPlaylistDisabled(); }
                                if (opRes == RetCodes.Ok) { opRes = LoadPlaylistDispensing(); }

                                if (opRes == RetCodes.Ok)
                                {
                                    // The part is marked Loaded only when all three builders
                                    // succeeded.
                                    playlistsXml.Status = XmlStatus.Loaded;
                                }
                            }
                        }
                    }

                    // Every state machine is loaded, even after an earlier one fails.
                    if ((pLoadMMI | pLoadPlaylists) && opRes == RetCodes.Ok && stateMachinesXml != null)
                    {
                        RetCodes tempRes = opRes;

                        foreach (var stateMachineXml in stateMachinesXml)
                        {
                            // The empty preview is a WPF image: Mono has no WPF, so there the screens get none.
                            tempRes = stateMachineXml.Load(XmlPath, Environment.OSVersion.Platform == PlatformID.Win32NT ? EmptyPreview : null);

                            // Only the first failing machine's code is kept. For example, results
                            // Ok, Failed, Ok leave opRes at the failing code.
                            if (opRes == RetCodes.Ok)
                            {
                                opRes = tempRes;
                            }
                        }
                    }
                }
                else
                {
                    // A package that was not opened is not touched. The caller receives Closed
                    // together with a localized message.
                    opRes = RetCodes.Closed;
                    pErrorMessages.Add(LocalizationManager.GetString("UnableToLoadClosedMMI"));
                }
            }
            catch (Exception ex)
            {
                opRes = WriteException(ex);
            }

            // statusLoaded is only ever set to true here. A failed load leaves it unchanged and
            // leaves the status at Loading.
            if (opRes == RetCodes.Ok)
            {
                status = XmlStatus.Loaded;
                statusLoaded = true;
            }

            return opRes;
        }

        /// <summary>
        /// Fills mmiFonts with the .ttf files of the unpacked package and leaves fontNames holding
        /// the family names they provide. If neither font folder exists, neither field changes and
        /// the result is Ok.
        /// </summary>
        public RetCodes LoadFonts()
        {
            RetCodes opRes = RetCodes.Ok;

            try
            {
                // The Fonts folder is preferred, and SimpleFonts is only used when Fonts is
                // missing. Paths are joined with a backslash onto UnpackedPath.
                if (Directory.Exists(UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Fonts))
                {
                    // fontNames briefly holds full file paths and is replaced by family names once
                    // the collection is filled.
                    fontNames = Directory.GetFiles(UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Fonts);
                    if (fontNames != null)
                    {
                        mmiFonts = new System.Drawing.Text.PrivateFontCollection();

                        for (Int32 i = 0; i < fontNames.Length; i++)
                        {
                            // The extension test ignores case, so "Logo.TtF" is added, while
                            // ".otf" or ".fon" files are skipped.
                            if (SystemUtil.GetFileExtension(fontNames[i]).ToUpperInvariant() == ".TTF")
                            {
                                mmiFonts.AddFontFile(fontNames[i]);
                            }
                        }

                        // The name list is sized from the collection's families, not from the
                        // files. Several files of one family, such as a regular and a bold face,
                        // give a single entry.
                        fontNames = new string[mmiFonts.Families.Length];
                        for (Int32 i = 0; i < mmiFonts.Families.Length; i++)
                        {
                            fontNames[i] = mmiFonts.Families[i].Name;
                        }
                    }
                }
                else if (Directory.Exists(UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.SimpleFonts))
                {
                    // Same steps as the Fonts branch, applied to the SimpleFonts folder.
                    fontNames = Directory.GetFiles(UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.SimpleFonts);
                    if (fontNames != null)
                    {
                        mmiFonts = new System.Drawing.Text.PrivateFontCollection();

                        for (Int32 i = 0; i < fontNames.Length; i++)
                        {
                            if (SystemUtil.GetFileExtension(fontNames[i]).ToUpperInvariant() == ".TTF")
                            {
                                mmiFonts.AddFontFile(fontNames[i]);
                            }
                        }

                        fontNames = new string[mmiFonts.Families.Length];
                        for (Int32 i = 0; i < mmiFonts.Families.Length; i++)
                        {
                            fontNames[i] = mmiFonts.Families[i].Name;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If adding a font throws, fontNames still holds file paths and mmiFonts holds
                // only the fonts added before the failure.
                opRes = WriteException(ex);
            }

            return opRes;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Rebuilds the standby playlist from the Playlist1 settings when playlists are managed
        /// locally. The StepsEdited flag of any previous standby playlist is carried over to the
        /// rebuilt one.
        /// </summary>
        private RetCodes LoadPlaylistStandby()
        {
            RetCodes opRes = RetCodes.Ok;
            XmlPlaylists_Playlist playlist = null;
            XmlPlaylists_Step step = null;
            XmlCommon_Picture picture = null;
            XmlCommon_Animation animation = null;
            bool stepsEdited = false;

            try
            {
                // The flag is read before SetPlaylist replaces the playlist, because the
                // replacement starts with its own value.
                if (GetPlaylist(PlaylistType.Standby) != null)
                {
                    stepsEdited = GetPlaylist(PlaylistType.Standby).StepsEdited;
                }

                // Outside Local mode nothing is built, and only the flag is written back to the
                // current standby playlist.
                if (PlaylistManagementMode == PlaylistManagementMode.Local)
                {
                    if (PlaylistsXml == null)
                    {
                        PlaylistsXml = new XmlPlaylists();
                    }

                    // Screen, picture box, animation box, media path and time limit come from the
                    // Playlist1 settings.
                    playlist = new XmlPlaylists_Playlist(PlaylistType.Standby, Playlist1ScreenId, Playlist1PictureBoxId, Playlist1AnimationBoxId, Playlist1Path, Playlist1TimeLimit);

                    // Steps
                    playlist.Steps = new XmlPlaylists_BaseSteps(Playlist1Lenght, Playlist1MaxLenght, Playlist1IdMin, Playlist1IdMax, 0, null, Playlist1IdGTReadOnly != null);
                    // Steps are only created when all four parallel lists exist and the configured
                    // length is positive.
                    if (Playlist1Id != null && Playlist1Type != null && Playlist1Time != null && Playlist1Sound != null && Playlist1Lenght > 0)
                    {
                        // The loop is driven by the Id list, so the type, time and sound lists
                        // must have at least as many entries. Each step takes its index i as
                        // position.
                        for (int i = 0; i < Playlist1Id.Count; i++)
                        {
                            step = new XmlPlaylists_Step(i, Playlist1Id[i], Playlist1Type[i], Playlist1Time[i], Playlist1Sound[i]);
                            // Each of the four read-only flags comes from its own list at index i
                            // when that list exists and is long enough, and is false otherwise.
                            // For example, with three ids and an IdGTReadOnly list of two entries,
                            // step 2 gets ContentIdReadOnly false.
                            if (Playlist1IdGTReadOnly != null)
                            {
                                if (Playlist1IdGTReadOnly.Count > i)
                                {
                                    step.ContentIdReadOnly = Playlist1IdGTReadOnly[i];
                                }
                                else
                                {
                                    step.ContentIdReadOnly = false;
                                }
                            }
                            else
                            {
                                step.ContentIdReadOnly = false;
                            }
                            if (Playlist1TypeGTReadOnly != null)
                            {
                                if (Playlist1TypeGTReadOnly.Count > i)
                                {
                                    step.ContentTypeReadOnly = Playlist1TypeGTReadOnly[i];
                                }
                                else
                                {
                                    step.ContentTypeReadOnly = false;
                                }
                            }
                            else
                            {
                                step.ContentTypeReadOnly = false;
                            }
                            if (Playlist1TimeGTReadOnly != null)
                            {
                                if (Playlist1TimeGTReadOnly.Count > i)
                                {
                                    step.ContentDurationReadOnly = Playlist1TimeGTReadOnly[i];
                                }
                                else
                                {
                                    step.ContentDurationReadOnly = false;
                                }
                            }
                            else
                            {
                                step.ContentDurationReadOnly = false;
                            }
                            if (Playlist1SoundGTReadOnly != null)
                            {
                                if (Playlist1SoundGTReadOnly.Count > i)
                                {
                                    step.ContentSoundReadOnly = Playlist1SoundGTReadOnly[i];
                                }
                                else
                                {
                                    step.ContentSoundReadOnly = false;
                                }
                            }
                            else
                            {
                                step.ContentSoundReadOnly = false;
                            }
                            playlist.Steps.Steps.Add(step);
                            playlist.Steps.Length++;
                        }
                    }

                    // Pictures
                    playlist.Pictures = new XmlPlaylists_Pictures();
                    // Pictures are only looked up when the type summary string contains "P", which
                    // avoids scanning a list with no picture steps.
                    if (Playlist1Lenght > 0 && Playlist1TypeString.Contains("P"))
                    {
                        for (int i = 0; i < Playlist1Type.Count; i++)
                        {
                            if (Playlist1Type[i] == MediaType.Picture)
                            {
                                // Ids below the minimum are taken as offsets from it. With IdMin
                                // 100, an id of 3 looks up 103, while 105 stays 105.
                                picture = GetPictureDefinition(Playlist1Id[i] >= Playlist1IdMin ? Playlist1Id[i] : Playlist1Id[i] + Playlist1IdMin);
                                // Steps whose picture has no definition are left out of the
                                // picture list, but they stay in Steps.
                                if (picture != null)
                                {
                                    // Each entry records the file name, the design size, the
                                    // read-only flag and the file's relative folder. It also
                                    // records two destinations built from the playlist path, one
                                    // under RepositoryPath and one under UnpackedPath.
                                    playlist.Pictures.Pictures.Add(new XmlPlaylists_Picture(picture.Id, SystemUtil.GetFileName_Ext(picture.RelativeFileName), picture.DesignWidth, picture.DesignHeight, picture.ReadOnly, SystemUtil.GetFilePath(picture.RelativeFileName), RepositoryPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist1Path), UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist1Path)));
                                }
                            }
                        }
                    }

                    // Animations
                    playlist.Animations = new XmlPlaylists_Animations();
                    // Animations follow the same lookup rule as pictures, keyed on "A", and also
                    // carry the definition's Cache value.
                    if (Playlist1Lenght > 0 && Playlist1TypeString.Contains("A"))
                    {
                        for (int i = 0; i < Playlist1Type.Count; i++)
                        {

                            if (Playlist1Type[i] == MediaType.Animation)
                            {
                                animation = GetAnimationDefinition(Playlist1Id[i] >= Playlist1IdMin ? Playlist1Id[i] : Playlist1Id[i] + Playlist1IdMin);
                                if (animation != null)
                                {
                                    playlist.Animations.Animations.Add(new XmlPlaylists_Animation(animation.Id, SystemUtil.GetFileName_Ext(animation.RelativeFileName), animation.Cache, animation.DesignWidth, animation.DesignHeight, animation.ReadOnly, SystemUtil.GetFilePath(animation.RelativeFileName), RepositoryPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist1Path), UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist1Path)));
                                }
                            }
                        }
                    }

                    // The new playlist replaces the standby one, so a GetPlaylist call after this
                    // returns the rebuilt instance.
                    SetPlaylist(PlaylistType.Standby, playlist);
                }

                // Writes the saved flag back. A playlist that had been edited before the reload
                // stays marked as edited.
                GetPlaylist(PlaylistType.Standby).StepsEdited = stepsEdited;
            }
            catch (Exception ex)
            {
                // An exception leaves the rest of the build undone and returns the code from
                // WriteException. Load then skips the remaining builders.
                opRes = WriteException(ex);
            }

            return opRes;
        }


        /// <summary>
        /// Rebuilds the disabled playlist in the same way as the standby builder, reading the
        /// Playlist2 settings and keeping the previous StepsEdited flag.
        /// </summary>
        private RetCodes LoadPlaylistDisabled()
        {
            RetCodes opRes = RetCodes.Ok;
            XmlPlaylists_Playlist playlist = null;
            XmlPlaylists_Step step = null;
            XmlCommon_Picture picture = null;
            XmlCommon_Animation animation = null;
            bool stepsEdited = false;

            try
            {
                // The previous flag is saved before the playlist is replaced.
                if (GetPlaylist(PlaylistType.Disabled) != null)
                {
                    stepsEdited = GetPlaylist(PlaylistType.Disabled).StepsEdited;
                }

                // Only Local mode rebuilds the playlist; in any other mode only the flag is
                // written back.
                if (PlaylistManagementMode == PlaylistManagementMode.Local)
                {
                    if (PlaylistsXml == null)
                    {
                        PlaylistsXml = new XmlPlaylists();
                    }

                    playlist = new XmlPlaylists_Playlist(PlaylistType.Disabled, Playlist2ScreenId, Playlist2PictureBoxId, Playlist2AnimationBoxId, Playlist2Path, Playlist2TimeLimit);

                    // Steps
                    playlist.Steps = new XmlPlaylists_BaseSteps(Playlist2Lenght, Playlist2MaxLenght, Playlist2IdMin, Playlist2IdMax, 0, null, Playlist2IdGTReadOnly != null);
                    // The same guard as for standby: all four Playlist2 lists must exist and the
                    // length must be positive.
                    if (Playlist2Id != null && Playlist2Type != null && Playlist2Time != null && Playlist2Sound != null && Playlist2Lenght > 0)
                    {
                        // The Id list drives the loop, so the other Playlist2 lists must be at
                        // least as long.
                        for (int i = 0; i < Playlist2Id.Count; i++)
                        {
                            step = new XmlPlaylists_Step(i, Playlist2Id[i], Playlist2Type[i], Playlist2Time[i], Playlist2Sound[i]);
                            // The read-only flags follow the same rule as for standby: a missing
                            // or short list gives false.
                            if (Playlist2IdGTReadOnly != null)
                            {
                                if (Playlist2IdGTReadOnly.Count > i)
                                {
                                    step.ContentIdReadOnly = Playlist2IdGTReadOnly[i];
                                }
                                else
                                {
                                    step.ContentIdReadOnly = false;
                                }
                            }
                            else
                            {
                                step.ContentIdReadOnly = false;
                            }
                            if (Playlist2TypeGTReadOnly != null)
                            {
                                if (Playlist2TypeGTReadOnly.Count > i)
                                {
                                    step.ContentTypeReadOnly = Playlist2TypeGTReadOnly[i];
                                }
                                else
                                {
                                    step.ContentTypeReadOnly = false;
                                }
                            }
                            else
                            {
                                step.ContentTypeReadOnly = false;
                            }
                            if (Playlist2TimeGTReadOnly != null)
                            {
                                if (Playlist2TimeGTReadOnly.Count > i)
                                {
                                    step.ContentDurationReadOnly = Playlist2TimeGTReadOnly[i];
                                }
                                else
                                {
                                    step.ContentDurationReadOnly = false;
                                }
                            }
                            else
                            {
                                step.ContentDurationReadOnly = false;
                            }
                            if (Playlist2SoundGTReadOnly != null)
                            {
                                if (Playlist2SoundGTReadOnly.Count > i)
                                {
                                    step.ContentSoundReadOnly = Playlist2SoundGTReadOnly[i];
                                }
                                else
                                {
                                    step.ContentSoundReadOnly = false;
                                }
                            }
                            else
                            {
                                step.ContentSoundReadOnly = false;
                            }
                            playlist.Steps.Steps.Add(step);
                            playlist.Steps.Length++;
                        }
                    }

                    // Pictures
                    playlist.Pictures = new XmlPlaylists_Pictures();
                    if (Playlist2Lenght > 0 && Playlist2TypeString.Contains("P"))
                    {
                        for (int i = 0; i < Playlist2Type.Count; i++)
                        {
                            if (Playlist2Type[i] == MediaType.Picture)
                            {
                                // Ids below Playlist2IdMin are offsets. For example, IdMin 200
                                // turns 7 into 207.
                                picture = GetPictureDefinition(Playlist2Id[i] >= Playlist2IdMin ? Playlist2Id[i] : Playlist2Id[i] + Playlist2IdMin);
                                if (picture != null)
                                {
                                    playlist.Pictures.Pictures.Add(new XmlPlaylists_Picture(picture.Id, SystemUtil.GetFileName_Ext(picture.RelativeFileName), picture.DesignWidth, picture.DesignHeight, picture.ReadOnly, SystemUtil.GetFilePath(picture.RelativeFileName), RepositoryPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist2Path), UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist2Path)));
                                }
                            }
                        }
                    }

                    // Animations
                    playlist.Animations = new XmlPlaylists_Animations();
                    if (Playlist2Lenght > 0 && Playlist2TypeString.Contains("A"))
                    {
                        for (int i = 0; i < Playlist2Type.Count; i++)
                        {
                            if (Playlist2Type[i] == MediaType.Animation)
                            {
                                animation = GetAnimationDefinition(Playlist2Id[i] >= Playlist2IdMin ? Playlist2Id[i] : Playlist2Id[i] + Playlist2IdMin);
                                if (animation != null)
                                {
                                    playlist.Animations.Animations.Add(new XmlPlaylists_Animation(animation.Id, SystemUtil.GetFileName_Ext(animation.RelativeFileName), animation.Cache, animation.DesignWidth, animation.DesignHeight, animation.ReadOnly, SystemUtil.GetFilePath(animation.RelativeFileName), RepositoryPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist2Path), UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist2Path)));
                                }
                            }
                        }
                    }

                    // SetPlaylist installs the rebuilt playlist before its flag is restored on the
                    // next line.
                    SetPlaylist(PlaylistType.Disabled, playlist);
                }

                GetPlaylist(PlaylistType.Disabled).StepsEdited = stepsEdited;
            }
            catch (Exception ex)
            {
                opRes = WriteException(ex);
            }

            return opRes;
        }

        /// <summary>
        /// Rebuilds the dispensing playlist from the Playlist3 settings and adds a set of selection
        /// steps based on the Playlist4 settings and the key selections. Pictures and animations
        /// from both sources end up in one shared collection each.
        /// </summary>
        private RetCodes LoadPlaylistDispensing()
        {
            RetCodes opRes = RetCodes.Ok;
            XmlPlaylists_Playlist playlist = null;
            XmlPlaylists_Step step = null;
            XmlCommon_Picture picture = null;
            XmlCommon_Animation animation = null;
            bool stepsEdited = false;
            // Stays false unless the selection block below finds Playlist4Type empty. It later
            // decides how the Playlist4 animations are looked up.
            bool typeSelectionEditable = false;
            

            try
            {
                if (GetPlaylist(PlaylistType.Dispensing) != null)
                {
                    stepsEdited = GetPlaylist(PlaylistType.Dispensing).StepsEdited;
                }

                if (PlaylistManagementMode == PlaylistManagementMode.Local)
                {
                    if (PlaylistsXml == null)
                    {
                        PlaylistsXml = new XmlPlaylists();
                    }

                    playlist = new XmlPlaylists_Playlist(PlaylistType.Dispensing, Playlist3ScreenId, Playlist3PictureBoxId, Playlist3AnimationBoxId, Playlist3Path, Playlist3TimeLimit);

                    // Playlist steps
                    playlist.Steps = new XmlPlaylists_BaseSteps(Playlist3Lenght, Playlist3MaxLenght, Playlist3IdMin, Playlist3IdMax, 0, null, Playlist3IdGTReadOnly != null);
                    // The regular steps are built exactly as in the standby builder, using the
                    // Playlist3 lists.
                    if (Playlist3Id != null && Playlist3Type != null && Playlist3Time != null && Playlist3Sound != null && Playlist3Lenght > 0)
                    {
                        for (int i = 0; i < Playlist3Id.Count; i++)
                        {
                            step = new XmlPlaylists_Step(i, Playlist3Id[i], Playlist3Type[i], Playlist3Time[i], Playlist3Sound[i]);
                            // The read-only flags fall back to false when the matching list is
                            // missing or too short.
                            if (Playlist3IdGTReadOnly != null)
                            {
                                if (Playlist3IdGTReadOnly.Count > i)
                                {
                                    step.ContentIdReadOnly = Playlist3IdGTReadOnly[i];
                                }
                                else
                                {
                                    step.ContentIdReadOnly = false;
                                }
                            }
                            else
                            {
                                step.ContentIdReadOnly = false;
                            }
                            if (Playlist3TypeGTReadOnly != null)
                            {
                                if (Playlist3TypeGTReadOnly.Count > i)
                                {
                                    step.ContentTypeReadOnly = Playlist3TypeGTReadOnly[i];
                                }
                                else
                                {
                                    step.ContentTypeReadOnly = false;
                                }
                            }
                            else
                            {
                                step.ContentTypeReadOnly = false;
                            }
                            if (Playlist3TimeGTReadOnly != null)
                            {
                                if (Playlist3TimeGTReadOnly.Count > i)
                                {
                                    step.ContentDurationReadOnly = Playlist3TimeGTReadOnly[i];
                                }
                                else
                                {
                                    step.ContentDurationReadOnly = false;
                                }
                            }
                            else
                            {
                                step.ContentDurationReadOnly = false;
                            }
                            if (Playlist3SoundGTReadOnly != null)
                            {
                                if (Playlist3SoundGTReadOnly.Count > i)
                                {
                                    step.ContentSoundReadOnly = Playlist3SoundGTReadOnly[i];
                                }
                                else
                                {
                                    step.ContentSoundReadOnly = false;
                                }
                            }
                            else
                            {
                                step.ContentSoundReadOnly = false;
                            }
                            playlist.Steps.Steps.Add(step);
                            playlist.Steps.Length++;
                        }
                    }

                    // Selections steps
                    if (SelectionsXml != null && SelectionsXml.Body != null && SelectionsXml.Body.Selections != null && SelectionsXml.Body.Selections.Selections != null &&
                        SelectionPlay != null && Playlist4Type != null && KeySelections.SelectionCount > 0)
                    {
                        // An empty Playlist4Type list switches on the mode where every selection
                        // step is treated as an animation.
                        typeSelectionEditable = Playlist4Type.Count == 0;
                        // Both the length and the maximum of the selection steps are set to the
                        // number of key selections, with no read-only id list.
                        playlist.SelectionSteps = new XmlPlaylists_BaseSteps(keySelections.SelectionCount, keySelections.SelectionCount, Playlist4IdMin, Playlist4IdMax, 0, null, false);
                        playlist.SelectionPlayTypes = new XmlPlaylists_SelectionPlayTypes();

                        // There is one selection step per key selection. Playlist4Sound and
                        // SelectionPlay are indexed by i, so each must hold at least
                        // SelectionCount entries.
                        for (int i = 0; i < keySelections.SelectionCount; i++)
                        {
                            // The content id is the selection index itself and the time is 0.
                            // Outside the animation-only mode, Playlist4Type[i] is read here, so
                            // that list must also reach SelectionCount entries.
                            step = new XmlPlaylists_Step(i, i, typeSelectionEditable ? MediaType.Animation : Playlist4Type[i], 0, Playlist4Sound[i]);
                            // When Playlist4Type is empty, every index is at or past its count, so
                            // each selection step gets its type marked read-only.
                            if (i >= Playlist4Type.Count)
                            {
                                step.ContentTypeReadOnly = true;
                            }
                            playlist.SelectionSteps.Steps.Add(step);
                            // Each selection also gets a play type entry, taken from SelectionPlay
                            // at the same index.
                            playlist.SelectionPlayTypes.Types.Add(new XmlPlaylists_SelectionPlayType(i, SelectionPlay[i], false));
                        }
                    }

                    // Pictures
                    playlist.Pictures = new XmlPlaylists_Pictures();
                    // Playlist3 pictures are gathered with the same id offset rule as in the other
                    // builders.
                    if (Playlist3Lenght > 0 && Playlist3TypeString.Contains("P"))
                    {
                        for (int i = 0; i < Playlist3Type.Count; i++)
                        {
                            if (Playlist3Type[i] == MediaType.Picture)
                            {
                                picture = GetPictureDefinition(Playlist3Id[i] >= Playlist3IdMin ? Playlist3Id[i] : Playlist3Id[i] + Playlist3IdMin);
                                if (picture != null)
                                {
                                    playlist.Pictures.Pictures.Add(new XmlPlaylists_Picture(picture.Id, SystemUtil.GetFileName_Ext(picture.RelativeFileName), picture.DesignWidth, picture.DesignHeight, picture.ReadOnly, SystemUtil.GetFilePath(picture.RelativeFileName), RepositoryPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist3Path), UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist3Path)));
                                }
                            }
                        }
                    }
                    // Playlist4 pictures go into the same picture list. Their destinations are
                    // built from Playlist4Path, not from Playlist3Path.
                    if (Playlist4Count > 0 && Playlist4TypeString.Contains("P"))
                    {
                        for (int i = 0; i < Playlist4Type.Count; i++)
                        {
                            if (Playlist4Type[i] == MediaType.Picture)
                            {
                                picture = GetPictureDefinition(Playlist4Id[i] >= Playlist4IdMin ? Playlist4Id[i] : Playlist4Id[i] + Playlist4IdMin);
                                if (picture != null)
                                {
                                    playlist.Pictures.Pictures.Add(new XmlPlaylists_Picture(picture.Id, SystemUtil.GetFileName_Ext(picture.RelativeFileName), picture.DesignWidth, picture.DesignHeight, picture.ReadOnly, SystemUtil.GetFilePath(picture.RelativeFileName), RepositoryPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist4Path), UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist4Path)));
                                }
                            }
                        }
                    }

                    // Animations
                    playlist.Animations = new XmlPlaylists_Animations();
                    // Playlist3 animations are gathered as in the other builders.
                    if (Playlist3Lenght > 0 && Playlist3TypeString.Contains("A"))
                    {
                        for (int i = 0; i < Playlist3Type.Count; i++)
                        {
                            if (Playlist3Type[i] == MediaType.Animation)
                            {
                                animation = GetAnimationDefinition(Playlist3Id[i] >= Playlist3IdMin ? Playlist3Id[i] : Playlist3Id[i] + Playlist3IdMin);
                                if (animation != null)
                                {
                                    playlist.Animations.Animations.Add(new XmlPlaylists_Animation(animation.Id, SystemUtil.GetFileName_Ext(animation.RelativeFileName), animation.Cache, animation.DesignWidth, animation.DesignHeight, animation.ReadOnly, SystemUtil.GetFilePath(animation.RelativeFileName), RepositoryPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist3Path), UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist3Path)));
                                }
                            }
                        }
                    }
                    // Playlist4 animations are added to the same animation list as the Playlist3
                    // ones.
                    if (Playlist4Count > 0)
                    {
                        // In the animation-only mode every Playlist4 id up to Playlist4Count is
                        // looked up as an animation, whatever the type list holds.
                        if (typeSelectionEditable)
                        {
                            for (int i = 0; i < Playlist4Count; i++)
                            {
                                animation = GetAnimationDefinition(Playlist4Id[i] >= Playlist4IdMin ? Playlist4Id[i] : Playlist4Id[i] + Playlist4IdMin);
                                if (animation != null)
                                {
                                    playlist.Animations.Animations.Add(new XmlPlaylists_Animation(animation.Id, SystemUtil.GetFileName_Ext(animation.RelativeFileName), animation.Cache, animation.DesignWidth, animation.DesignHeight, animation.ReadOnly, SystemUtil.GetFilePath(animation.RelativeFileName), RepositoryPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist4Path), UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist4Path)));
                                }
                            }
                        }
                        else if (Playlist4TypeString.Contains("A"))
                        {
                            // Otherwise only entries typed as animation are taken. The loop stops
                            // at whichever is smaller, the type list's count or Playlist4Count.
                            for (int i = 0; i < Playlist4Type.Count && i < Playlist4Count; i++)
                            {
                                if (Playlist4Type[i] == MediaType.Animation)
                                {
                                    animation = GetAnimationDefinition(Playlist4Id[i] >= Playlist4IdMin ? Playlist4Id[i] : Playlist4Id[i] + Playlist4IdMin);
                                    if (animation != null)
                                    {
                                        playlist.Animations.Animations.Add(new XmlPlaylists_Animation(animation.Id, SystemUtil.GetFileName_Ext(animation.RelativeFileName), animation.Cache, animation.DesignWidth, animation.DesignHeight, animation.ReadOnly, SystemUtil.GetFilePath(animation.RelativeFileName), RepositoryPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist4Path), UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.GetWindowsDestination(Playlist4Path)));
                                    }
                                }
                            }
                        }
                    }

                    // The dispensing playlist is replaced only after both step sets and both media
                    // sources have been gathered.
                    SetPlaylist(PlaylistType.Dispensing, playlist);
                }

                // Restoring the saved flag keeps an earlier edit mark across the rebuild.
                GetPlaylist(PlaylistType.Dispensing).StepsEdited = stepsEdited;
            }
            catch (Exception ex)
            {
                // The exception is logged through WriteException, and its code stops Load from
                // marking the playlists as Loaded.
                opRes = WriteException(ex);
            }

            return opRes;
        }
        
        #endregion
    }
}
