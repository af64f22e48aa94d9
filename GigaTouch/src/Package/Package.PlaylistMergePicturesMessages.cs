/*
 * Merges one playlist from an edited MMI playlists file into the machine playlists file and sets a
 * marker in the machine global file. It also resolves pictures, messages and localized texts for a
 * package by searching its sources in a fixed order. Picture reads other than the index lookup go
 * through GetPictureDefinition, which tries the languages pictures, then the products, categories
 * and promotions pictures by id range, then the mmi pictures. The thumb, name, path and full-name
 * readers then pick a per-language variant when one exists. Single-message reads go through
 * GetMessage, which tries languages, database and mmi in turn, and GetText walks a language
 * fallback chain over the found message. SaveText rewrites one language entry of a message and
 * hands the changed message to SaveMessage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using static GigaTouch.GigaTouchGlobal;
using GigaTouch.XmlConversion;
using GigaTouch.ReviewPanel;
using System.IO;
using System.Runtime.CompilerServices;

namespace GigaTouch.Package
{
    public partial class Package
    {
        #region Static Methods

        #region MergePlaylistInfo

        /// <summary>
        /// Copies one playlist, chosen by the parent group type of the MMI descriptor, from the
        /// edited MMI playlists into the machine playlists, and sets TouchInitMarker to 1 in the
        /// machine global file. Each of the three files is opened, loaded and readied in turn.
        /// Every later step runs only while retCode is still Ok, so the first failure skips
        /// everything after it. Returns Ok after one of the four handled cases, OperationCancelled
        /// when none ran, or the code from WriteException when something throws.
        /// </summary>
        public static RetCodes MergePlaylistInfo(ReviewFile pMachineGlobal, ReviewFile pMMIPlaylists, ReviewFile pMachinePlaylists)
        {
            //Valeur de retour.
            RetCodes retCode = RetCodes.Ok;

            // Each wrapper stays null until its file is reached, and the merge and save guards
            // below test for that.
            XmlConversion.XmlGlobal machineGlobal = null;
            XmlConversion.XmlPlaylists mmiPlaylists = null;
            XmlConversion.XmlPlaylists machinePlaylists = null;

            // gbString names the global value read in each case, and gbInt holds what
            // GetGlobals_Int returned for it.
            string gbString = "";
            int gbInt = -1;

            // Receives the error list of whichever Open call ran last; each Open overwrites it.
            List<string> errorList = null;

            // globalSaveFlag is set by every one of the four switch cases, and playlistsSaveFlag
            // only when a playlist was actually copied. Together they decide which files are saved
            // and whether the result becomes OperationCancelled.
            bool globalSaveFlag = false;
            bool playlistsSaveFlag = false;
            // indexMmi holds the position of the matching playlist in the machine list, and
            // indexMachine its position in the MMI list. Both stay -1 when the lookup finds
            // nothing.
            int indexMmi = -1;
            int indexMachine = -1;

            try
            {
                // All three descriptors must be non-null and their files must exist on disk.
                // Otherwise the whole merge is skipped, both flags stay false, and the method
                // returns OperationCancelled.
                if (pMachineGlobal != null && pMMIPlaylists != null && pMachinePlaylists != null &&
                    SystemUtil.FileExists(pMMIPlaylists.FullName_Win_Edited) &&
                    SystemUtil.FileExists(pMachinePlaylists.FullName_Win_Current) &&
                    SystemUtil.FileExists(pMachineGlobal.FullName_Win_Current))
                {
                    //Machine Global feature file.
                    //----------------------------
                    if (retCode == RetCodes.Ok)
                    {
                        machineGlobal = new XmlConversion.XmlGlobal();
                        // Open receives the edited folder and the original file name. A non-Ok
                        // code here leaves both playlist files unopened.
                        retCode = machineGlobal.Open(pMachineGlobal.Path_Win_Edited, pMachineGlobal.Name_Original, out errorList);
                    }
                    if (retCode == RetCodes.Ok)
                    {
                        // Load runs only after a successful Open on the same wrapper.
                        retCode = machineGlobal.Load(pMachineGlobal.Path_Win_Edited);
                    }
                    if (retCode == RetCodes.Ok)
                    {
                        // SetReady follows a successful Load. The same Open, Load, SetReady order
                        // is repeated for both playlist files below.
                        machineGlobal.SetReady();
                    }

                    //Mmi Playlists feature file.
                    //---------------------------
                    if (retCode == RetCodes.Ok)
                    {
                        // The edited MMI playlists file is the source of everything copied into
                        // the machine file.
                        mmiPlaylists = new XmlConversion.XmlPlaylists();
                        retCode = mmiPlaylists.Open(pMMIPlaylists.Path_Win_Edited, pMMIPlaylists.Name_Original, out errorList);
                    }
                    if (retCode == RetCodes.Ok)
                    {
                        retCode = mmiPlaylists.Load(pMMIPlaylists.Path_Win_Edited);
                    }
                    if (retCode == RetCodes.Ok)
                    {
                        mmiPlaylists.SetReady();
                    }

                    //Machine Playlists feature file.
                    //---------------------------
                    if (retCode == RetCodes.Ok)
                    {
                        // The machine playlists file is the target; it receives the copied
                        // playlist and is saved back to the edited folder.
                        machinePlaylists = new XmlConversion.XmlPlaylists();
                        retCode = machinePlaylists.Open(pMachinePlaylists.Path_Win_Edited, pMachinePlaylists.Name_Original, out errorList);
                    }
                    if (retCode == RetCodes.Ok)
                    {
                        retCode = machinePlaylists.Load(pMachinePlaylists.Path_Win_Edited);
                    }
                    if (retCode == RetCodes.Ok)
                    {
                        machinePlaylists.SetReady();
                    }

                    //Merge Playlists informations.
                    //-----------------------------
                    //Check playlist type on original file because received file (mmi) may not contain information.
                    if (retCode == RetCodes.Ok && mmiPlaylists != null && machinePlaylists != null)
                    {
                        // The choice of playlist depends only on the descriptor's ParentGroupType,
                        // not on anything read from the loaded MMI XML.
                        switch (pMMIPlaylists.ParentGroupType)
                        {
                            // Standby: the machine playlist of that type is replaced by a new
                            // object built from the MMI one. Every field that copy constructor
                            // carries over therefore comes from the MMI side.
                            case ReviewManager.ReviewGroupType.PlaylistStandby:

                                // The lookup is by playlist type. The MMI list is searched only
                                // when the machine list has a match, and if either search returns
                                // -1 nothing is copied; the global marker below is still handled.
                                indexMmi = machinePlaylists.GetPlaylistIndex(Editors.editorPlaylists.PlaylistType.Standby);
                                if (indexMmi != -1)
                                {
                                    indexMachine = mmiPlaylists.GetPlaylistIndex(Editors.editorPlaylists.PlaylistType.Standby);
                                    if (indexMachine != -1)
                                    {
                                        // The machine list slot now refers to a new object
                                        // constructed from the MMI entry instead of its previous
                                        // playlist object.
                                        machinePlaylists.Playlists.Playlists[indexMmi] = new XmlPlaylists_Playlist(mmiPlaylists.Playlists.Playlists[indexMachine]);
                                        playlistsSaveFlag = true;
                                    }
                                }
                                // Each case reads TouchInitMarker from the machine global file
                                // whether or not a playlist was copied.
                                gbString = "TouchInitMarker";
                                gbInt = machineGlobal.GetGlobals_Int(gbString);
                                // For example, a stored value of 0 is changed to 1, a value of 1
                                // is left as it is, and a -1 from GetGlobals_Int is also left
                                // untouched.
                                if (gbInt != -1 && gbInt != 1)
                                {
                                    machineGlobal.SetGlobals("TouchInitMarker", 1);
                                }

                                // The global file is flagged for saving even when the marker
                                // already held 1 or read -1, so it is rewritten on every handled
                                // case.
                                globalSaveFlag = true;
                                break;

                            // Disabled is handled exactly like Standby: the whole playlist is
                            // replaced by a copy, the marker is checked, and the global file is
                            // flagged.
                            case ReviewManager.ReviewGroupType.PlaylistDisabled:
                                indexMmi = machinePlaylists.GetPlaylistIndex(Editors.editorPlaylists.PlaylistType.Disabled);
                                if (indexMmi != -1)
                                {
                                    indexMachine = mmiPlaylists.GetPlaylistIndex(Editors.editorPlaylists.PlaylistType.Disabled);
                                    if (indexMachine != -1)
                                    {
                                        machinePlaylists.Playlists.Playlists[indexMmi] = new XmlPlaylists_Playlist(mmiPlaylists.Playlists.Playlists[indexMachine]);
                                        playlistsSaveFlag = true;
                                    }
                                }
                                gbString = "TouchInitMarker";
                                gbInt = machineGlobal.GetGlobals_Int(gbString);
                                if (gbInt != -1 && gbInt != 1)
                                {
                                    machineGlobal.SetGlobals("TouchInitMarker", 1);
                                }

                                globalSaveFlag = true;
                                break;

                            // Rotation: unlike Standby and Disabled, the machine playlist object
                            // is kept and only selected fields are overwritten. Any other member
                            // of it keeps its machine value.
                            case ReviewManager.ReviewGroupType.PlaylistRotation:

                                indexMmi = machinePlaylists.GetPlaylistIndex(Editors.editorPlaylists.PlaylistType.Rotation);
                                if (indexMmi != -1)
                                {
                                    indexMachine = mmiPlaylists.GetPlaylistIndex(Editors.editorPlaylists.PlaylistType.Rotation);
                                    if (indexMachine != -1)
                                    {
                                        // These fields are assigned directly from the MMI entry.
                                        // PlaylistType is copied too, so the machine entry takes
                                        // whatever type the MMI entry carries.
                                        machinePlaylists.Playlists.Playlists[indexMmi].AnimationBoxId = mmiPlaylists.Playlists.Playlists[indexMachine].AnimationBoxId;
                                        machinePlaylists.Playlists.Playlists[indexMmi].Path_Linux = mmiPlaylists.Playlists.Playlists[indexMachine].Path_Linux;
                                        machinePlaylists.Playlists.Playlists[indexMmi].PictureBoxId = mmiPlaylists.Playlists.Playlists[indexMachine].PictureBoxId;
                                        machinePlaylists.Playlists.Playlists[indexMmi].PlaylistType = mmiPlaylists.Playlists.Playlists[indexMachine].PlaylistType;
                                        machinePlaylists.Playlists.Playlists[indexMmi].ScreenId = mmiPlaylists.Playlists.Playlists[indexMachine].ScreenId;
                                        // Steps is replaced before the definition updates below.
                                        // The id range used to remove machine definitions is
                                        // therefore read from this new Steps object, not from the
                                        // steps it replaces.
                                        machinePlaylists.Playlists.Playlists[indexMmi].Steps = new XmlPlaylists_BaseSteps(mmiPlaylists.Playlists.Playlists[indexMachine].Steps);
                                        machinePlaylists.Playlists.Playlists[indexMmi].TimeLimit = mmiPlaylists.Playlists.Playlists[indexMachine].TimeLimit;

                                        // Machine animation definitions in the IdMin to IdMax
                                        // range of the new steps are removed first. The list is
                                        // then refilled with the MMI animation definitions taken
                                        // from the MMI steps' range.
                                        machinePlaylists.Playlists.Playlists[indexMmi].Animations.RemoveDefinitions(machinePlaylists.Playlists.Playlists[indexMmi].Steps.IdMin, machinePlaylists.Playlists.Playlists[indexMmi].Steps.IdMax);
                                        machinePlaylists.Playlists.Playlists[indexMmi].Animations.AddDefinitions(mmiPlaylists.Playlists.Playlists[indexMachine].Animations.GetDefinitions(mmiPlaylists.Playlists.Playlists[indexMachine].Steps.IdMin, mmiPlaylists.Playlists.Playlists[indexMachine].Steps.IdMax));

                                        // Pictures get the same remove-then-add treatment over the
                                        // same step ranges as the animations.
                                        machinePlaylists.Playlists.Playlists[indexMmi].Pictures.RemoveDefinitions(machinePlaylists.Playlists.Playlists[indexMmi].Steps.IdMin, machinePlaylists.Playlists.Playlists[indexMmi].Steps.IdMax);
                                        machinePlaylists.Playlists.Playlists[indexMmi].Pictures.AddDefinitions(mmiPlaylists.Playlists.Playlists[indexMachine].Pictures.GetDefinitions(mmiPlaylists.Playlists.Playlists[indexMachine].Steps.IdMin, mmiPlaylists.Playlists.Playlists[indexMachine].Steps.IdMax));

                                        // Only this full copy marks the playlists file for saving;
                                        // a type missing from either list leaves it unsaved.
                                        playlistsSaveFlag = true;
                                    }
                                }
                                gbString = "TouchInitMarker";
                                gbInt = machineGlobal.GetGlobals_Int(gbString);
                                if (gbInt != -1 && gbInt != 1)
                                {
                                    machineGlobal.SetGlobals("TouchInitMarker", 1);
                                }

                                globalSaveFlag = true;
                                break;

                            // Direct: copies the same fields as Rotation but replaces
                            // SelectionSteps and SelectionPlayTypes instead of Steps. The
                            // definition ranges are keyed on SelectionSteps.
                            case ReviewManager.ReviewGroupType.PlaylistDirect:

                                indexMmi = machinePlaylists.GetPlaylistIndex(Editors.editorPlaylists.PlaylistType.Rotation);
                                if (indexMmi != -1)
                                {
                                    indexMachine = mmiPlaylists.GetPlaylistIndex(Editors.editorPlaylists.PlaylistType.Rotation);
                                    if (indexMachine != -1)
                                    {
                                        machinePlaylists.Playlists.Playlists[indexMmi].AnimationBoxId = mmiPlaylists.Playlists.Playlists[indexMachine].AnimationBoxId;
                                        machinePlaylists.Playlists.Playlists[indexMmi].Path_Linux = mmiPlaylists.Playlists.Playlists[indexMachine].Path_Linux;
                                        machinePlaylists.Playlists.Playlists[indexMmi].PictureBoxId = mmiPlaylists.Playlists.Playlists[indexMachine].PictureBoxId;
                                        machinePlaylists.Playlists.Playlists[indexMmi].PlaylistType = mmiPlaylists.Playlists.Playlists[indexMachine].PlaylistType;
                                        machinePlaylists.Playlists.Playlists[indexMmi].ScreenId = mmiPlaylists.Playlists.Playlists[indexMachine].ScreenId;
                                        // SelectionSteps is assigned before the removals below, so
                                        // those removals use the range of the new selection steps.
                                        machinePlaylists.Playlists.Playlists[indexMmi].SelectionSteps = new XmlPlaylists_BaseSteps(mmiPlaylists.Playlists.Playlists[indexMachine].SelectionSteps);
                                        machinePlaylists.Playlists.Playlists[indexMmi].TimeLimit = mmiPlaylists.Playlists.Playlists[indexMachine].TimeLimit;
                                        // SelectionPlayTypes becomes a new object built from the
                                        // MMI entry through its constructor.
                                        machinePlaylists.Playlists.Playlists[indexMmi].SelectionPlayTypes = new XmlPlaylists_SelectionPlayTypes(mmiPlaylists.Playlists.Playlists[indexMachine].SelectionPlayTypes);

                                        // Animations and then pictures are pruned over the
                                        // SelectionSteps range of the machine entry, then refilled
                                        // from the MMI entry's SelectionSteps range.
                                        machinePlaylists.Playlists.Playlists[indexMmi].Animations.RemoveDefinitions(machinePlaylists.Playlists.Playlists[indexMmi].SelectionSteps.IdMin, machinePlaylists.Playlists.Playlists[indexMmi].SelectionSteps.IdMax);
                                        machinePlaylists.Playlists.Playlists[indexMmi].Animations.AddDefinitions(mmiPlaylists.Playlists.Playlists[indexMachine].Animations.GetDefinitions(mmiPlaylists.Playlists.Playlists[indexMachine].SelectionSteps.IdMin, mmiPlaylists.Playlists.Playlists[indexMachine].SelectionSteps.IdMax));

                                        machinePlaylists.Playlists.Playlists[indexMmi].Pictures.RemoveDefinitions(machinePlaylists.Playlists.Playlists[indexMmi].SelectionSteps.IdMin, machinePlaylists.Playlists.Playlists[indexMmi].SelectionSteps.IdMax);
                                        machinePlaylists.Playlists.Playlists[indexMmi].Pictures.AddDefinitions(mmiPlaylists.Playlists.Playlists[indexMachine].Pictures.GetDefinitions(mmiPlaylists.Playlists.Playlists[indexMachine].SelectionSteps.IdMin, mmiPlaylists.Playlists.Playlists[indexMachine].SelectionSteps.IdMax));

                                        playlistsSaveFlag = true;
                                    }
                                }
                                gbString = "TouchInitMarker";
                                gbInt = machineGlobal.GetGlobals_Int(gbString);
                                if (gbInt != -1 && gbInt != 1)
                                {
                                    machineGlobal.SetGlobals("TouchInitMarker", 1);
                                }

                                globalSaveFlag = true;
                                break;

                            // Any other group type sets neither flag. Nothing is saved and the
                            // method later returns OperationCancelled.
                            default:
                                break;
                        }
                    }

                    //Save Global feature file.
                    //-------------------------
                    if (retCode == RetCodes.Ok && machineGlobal != null && globalSaveFlag)
                    {
                        // The global file is written back to the edited folder in overwrite mode.
                        // The Save result is not stored in retCode.
                        machineGlobal.Save(pMachineGlobal.Path_Win_Edited, SaveMode.Overwrite, true);
                    }
                    if (retCode == RetCodes.Ok && machineGlobal != null)
                    {
                        machineGlobal.Close();
                        machineGlobal = null;
                    }

                    //Save Playlists feature file.
                    //----------------------------
                    if (retCode == RetCodes.Ok && machinePlaylists != null && playlistsSaveFlag)
                    {
                        // The playlists file is written only when a playlist was copied, so a case
                        // that found no matching playlist saves just the global file.
                        machinePlaylists.Save(pMachinePlaylists.Path_Win_Edited, SaveMode.Overwrite, true);
                    }
                    // Both playlist wrappers are closed after the target has been saved, the MMI
                    // source first.
                    if (retCode == RetCodes.Ok && mmiPlaylists != null)
                    {
                        mmiPlaylists.Close();
                        mmiPlaylists = null;
                    }
                    if (retCode == RetCodes.Ok && machinePlaylists != null)
                    {
                        machinePlaylists.Close();
                        machinePlaylists = null;
                    }
                }

                // This runs whether or not the precondition block executed. Missing inputs, a
                // failed open or load, and an unhandled group type all leave both flags false, so
                // retCode is replaced with OperationCancelled, including any error code set
                // earlier.
                if (!globalSaveFlag && !playlistsSaveFlag)
                {
                    retCode = RetCodes.OperationCancelled;
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere skips the OperationCancelled check and returns whatever
                // code WriteException gives.
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            //Return result.
            return retCode;
        }

        #endregion

        #endregion

        #region Methods

        #region Get Pictures informations

        #region GetPictureDefinition

        /// <summary>
        /// Finds the picture definition for an id by checking, in order, the languages pictures,
        /// then products, categories and promotions pictures, then the mmi pictures, and stops at
        /// the first non-null result. Each of the first four is consulted only when its collection
        /// exists and the id lies in its inclusive MinId to MaxId range; the mmi pictures have no
        /// range test. Returns null when no source yields a definition.
        /// </summary>
        public XmlCommon_Picture GetPictureDefinition(int pId)
        {
            //Picture definition to return.
            XmlCommon_Picture pictureDef = null;

            //Search pId in Language pictures file.
            if (languages != null && pictureDef == null && languages.PicturesLang != null &&
                languages.PicturesLang.MinId <= pId && pId <= languages.PicturesLang.MaxId)
            {
                pictureDef = languages.GetPictureDefinition(PicturesFiles.Languages, pId);
            }
            //Search pId in Data description picture files.
            if (database != null)
            {
                // Example: if products cover 1000 to 1999 and categories 2000 to 2999, id 2500
                // fails the products range test and is looked up in categories. If that lookup
                // returns null, promotions and then mmi are tried.
                if (pictureDef == null && database.PicturesProd != null && database.PicturesProd.MinId <= pId && pId <= database.PicturesProd.MaxId)
                {
                    pictureDef = database.GetPictureDefinition(PicturesFiles.Products, pId);
                }
                if (pictureDef == null && database.PicturesCat != null && database.PicturesCat.MinId <= pId && pId <= database.PicturesCat.MaxId)
                {
                    pictureDef = database.GetPictureDefinition(PicturesFiles.Categories, pId);
                }
                if (pictureDef == null && database.PicturesProm != null && database.PicturesProm.MinId <= pId && pId <= database.PicturesProm.MaxId)
                {
                    pictureDef = database.GetPictureDefinition(PicturesFiles.Promotions, pId);
                }
            }
            //Search pId in MMI pictures file.
            if (pictureDef == null && mmi != null && mmi.Pictures != null)
            {
                // The mmi lookup is the last resort for any id outside, or not found in, the other
                // ranges, and its result is cast to XmlCommon_Picture.
                pictureDef = (XmlCommon_Picture)mmi.GetPictureDefinition(pId);
            }

            //Return result.
            return pictureDef;
        }

        #endregion

        #region GetPictureDefinitionIndex

        /// <summary>
        /// Returns the position of the id's definition, using the same source order and range tests
        /// as GetPictureDefinition, or -1 when none matches. The index is relative to whichever
        /// source list matched, so the number alone does not tell which list it belongs to.
        /// </summary>
        public int GetPictureDefinitionIndex(int pId)
        {
            //Index of found definition in list.
            int index = -1;

            //Search pId in Language pictures file.
            if (languages != null && index == -1 && languages.PicturesLang != null &&
                languages.PicturesLang.MinId <= pId && pId <= languages.PicturesLang.MaxId)
            {
                index = languages.GetPictureDefinitionIndex(PicturesFiles.Languages, pId);
            }
            //Search pId in Data description picture files.
            if (database != null)
            {
                if (index == -1 && database.PicturesProd != null && database.PicturesProd.MinId <= pId && pId <= database.PicturesProd.MaxId)
                {
                    index = database.GetPictureDefinitionIndex(PicturesFiles.Products, pId);
                }
                if (index == -1 && database.PicturesCat != null && database.PicturesCat.MinId <= pId && pId <= database.PicturesCat.MaxId)
                {
                    index = database.GetPictureDefinitionIndex(PicturesFiles.Categories, pId);
                }
                if (index == -1 && database.PicturesProm != null && database.PicturesProm.MinId <= pId && pId <= database.PicturesProm.MaxId)
                {
                    index = database.GetPictureDefinitionIndex(PicturesFiles.Promotions, pId);
                }
            }
            //Search pId in MMI pictures file.
            if (index == -1 && mmi != null && mmi.Pictures != null)
            {
                index = mmi.GetPictureDefinitionIndex(pId);
            }

            //Return result.
            return index;
        }

        #endregion

        #region GetPictureThumb

        /// <summary>
        /// Uses CurrentLanguageId, so the thumb follows the package's current language.
        /// </summary>
        public Image GetPictureThumb(int pId)
        {
            //Get Thumb with current language.
            return this.GetPictureThumb(pId, this.CurrentLanguageId);
        }

        /// <summary>
        /// Returns the thumb of the language-specific variant when one exists for pLanguageId,
        /// otherwise the definition's default thumb, or null for an unknown id. A language id of 0
        /// or below never selects a variant; for example, id 0 returns the default thumb even if
        /// LanguagePictures holds an entry for language 0.
        /// </summary>
        public Image GetPictureThumb(int pId, int pLanguageId)
        {
            //Image to get.
            Image pictureThumb = null;

            //Language picture index in list.
            int pictureIndex = -1;

            //Get picture definition with pId.
            XmlCommon_Picture pictureDef = this.GetPictureDefinition(pId);
            if (pictureDef != null)
            {
                //Get language picture index if nescessary.
                if (pLanguageId > 0 && pictureDef.LanguagePictures != null)
                {
                    // GetDefinitionIndex gives the variant's position in LanguagePictures, or -1
                    // when that language has none. A -1 falls back to the default thumb below.
                    pictureIndex = pictureDef.GetDefinitionIndex(pLanguageId);
                }
                if (pictureIndex == -1)
                {
                    //Get default file.
                    pictureThumb = pictureDef.Thumb;
                }
                else
                {
                    //Get Language picture file.
                    pictureThumb = pictureDef.LanguagePictures[pictureIndex].Thumb;
                }
            }

            //Return result.
            return pictureThumb;
        }

        /// <summary>
        /// Always returns the default thumb and ignores language variants. pMissingFlag is true
        /// when the id has no definition or when the definition's FileFoundOnDisk is false; the
        /// thumb can still be non-null in the second case.
        /// </summary>
        public Image GetPictureThumb(int pId, out bool pMissingFlag)
        {
            //Image to get.
            Image pictureThumb = null;

            //File existing flag.
            pMissingFlag = false;

            //Get picture definition with pId.
            XmlCommon_Picture pictureDef = this.GetPictureDefinition(pId);
            if (pictureDef != null)
            {
                //Get default file.
                pictureThumb = pictureDef.Thumb;
                //Set Missing flag.
                pMissingFlag = !pictureDef.FileFoundOnDisk;
            }
            else
            {
                //Set Missing flag.
                pMissingFlag = true;
            }

            //Return results.
            return pictureThumb;
        }

        #endregion

        #region GetPictureName

        /// <summary>
        /// Uses CurrentLanguageId to pick the name variant.
        /// </summary>
        public string GetPictureName(int pId)
        {
            //Get name with current language.
            return this.GetPictureName(pId, this.CurrentLanguageId);
        }

        /// <summary>
        /// Returns Name_ext from the language variant when one exists for a language id above 0,
        /// otherwise from the default definition, and null when the id is unknown. The variant is
        /// chosen by the same rule as in GetPictureThumb.
        /// </summary>
        public string GetPictureName(int pId, int pLanguageId)
        {
            //Name of picture to get.
            string picturename = null;

            //Language picture index in list.
            int pictureIndex = -1;

            //Get picture definition with pId.
            XmlCommon_Picture pictureDef = this.GetPictureDefinition(pId);
            if (pictureDef != null)
            {
                //Get language picture index if nescessary.
                if (pLanguageId > 0 && pictureDef.LanguagePictures != null)
                {
                    pictureIndex = pictureDef.GetDefinitionIndex(pLanguageId);
                }

                if (pictureIndex == -1)
                {
                    //Get default file.
                    picturename = pictureDef.Name_ext;
                }
                else
                {
                    //Get Language picture file.
                    picturename = pictureDef.LanguagePictures[pictureIndex].Name_ext;
                }
            }

            //Return result.
            return picturename;
        }

        #endregion

        #region GetPicturePath

        /// <summary>
        /// Uses CurrentLanguageId to pick the path variant.
        /// </summary>
        public string GetPicturePath(int pId)
        {
            //Get name with current language.
            return this.GetPicturePath(pId, this.CurrentLanguageId);
        }

        /// <summary>
        /// Returns Path_Win of the language variant or of the default definition, by the same rule
        /// as GetPictureName, and null for an unknown id.
        /// </summary>
        public string GetPicturePath(int pId, int pLanguageId)
        {
            //Path of picture to get.
            string picturePath = null;

            //Language picture index in list.
            int pictureIndex = -1;

            //Get picture definition with pId.
            XmlCommon_Picture pictureDef = this.GetPictureDefinition(pId);
            if (pictureDef != null)
            {
                //Get language picture index if nescessary.
                if (pLanguageId > 0 && pictureDef.LanguagePictures != null)
                {
                    pictureIndex = pictureDef.GetDefinitionIndex(pLanguageId);
                }

                if (pictureIndex == -1)
                {
                    //Get default file.
                    picturePath = pictureDef.Path_Win;
                }
                else
                {
                    //Get Language picture file.
                    picturePath = pictureDef.LanguagePictures[pictureIndex].Path_Win;
                }
            }

            //Return result.
            return picturePath;
        }

        #endregion

        #region GetPictureFullName 

        /// <summary>
        /// Uses CurrentLanguageId to pick the full-name variant.
        /// </summary>
        public string GetPictureFullName(int pId)
        {
            //Get name with current language.
            return this.GetPictureFullName(pId, this.CurrentLanguageId);
        }

        /// <summary>
        /// Returns FullFileName of the variant or of the default definition by the same rule.
        /// Unlike the name and path readers, an unknown id yields an empty string rather than null.
        /// </summary>
        public string GetPictureFullName(int pId, int pLanguageId)
        {
            //Full name of picture to get.
            string pictureFullName = "";

            //Language picture index in list.
            int pictureIndex = -1;

            //Get picture definition with pId.
            XmlCommon_Picture pictureDef = this.GetPictureDefinition(pId);
            if (pictureDef != null)
            {
                //Get language picture index if nescessary.
                if (pLanguageId > 0 && pictureDef.LanguagePictures != null)
                {
                    pictureIndex = pictureDef.GetDefinitionIndex(pLanguageId);
                }

                if (pictureIndex == -1)
                {
                    //Get default file.
                    pictureFullName = pictureDef.FullFileName;
                }
                else
                {
                    //Get Language picture file.
                    pictureFullName = pictureDef.LanguagePictures[pictureIndex].FullFileName;
                }
            }

            //Return result.
            return pictureFullName;
        }

        #endregion

        #region GetPictureLocation

        /// <summary>
        /// Returns the default definition's FileLocation; no language variant is involved. An
        /// unknown id returns Repository, the same value a repository picture gives, so the result
        /// alone does not show whether the id exists.
        /// </summary>
        public MediaLocation GetPictureLocation(int pId)
        {
            //Location to get.
            MediaLocation location = MediaLocation.Repository;

            //Get picture definition with pId.
            XmlCommon_Picture pictureDef = this.GetPictureDefinition(pId);
            if (pictureDef != null)
            {
                //Get default file.
                location = pictureDef.FileLocation;
            }

            //Return result.
            return location;
        }

        #endregion

        #endregion


        #region Get Messages informations.
        #region GetMessages

        #region With file name output

        /// <summary>
        /// Range overload that discards the list of source files.
        /// </summary>
        public RetCodes GetMessages(int pMinId, int pMaxId, out XmlCommon_Messages pMessages)
        {
            //Source file to search in.
            List<MessagesFiles> files = null;

            return this.GetMessages(pMinId, pMaxId, out files, out pMessages);
        }

        /// <summary>
        /// Collects the messages for every id from pMinId to pMaxId inclusive through GetMessage,
        /// plus the distinct files they came from in first-seen order. The loop stops at the first
        /// non-Ok lookup and keeps what was gathered before it. Empty results become null, so
        /// pMinId greater than pMaxId returns Ok with both outputs null.
        /// </summary>
        public RetCodes GetMessages(int pMinId, int pMaxId, out List<MessagesFiles> pFiles, out XmlCommon_Messages pMessages)
        {
            //Valeur de retour.
            RetCodes retCode = RetCodes.Ok;

            //Message to get.
            XmlCommon_Message msg = null;

            //Source file to search in.
            MessagesFiles file = MessagesFiles.Ts;

            bool exists = false;

            //Create files messages list.
            pFiles = new List<MessagesFiles>();

            //Create message output.
            pMessages = new XmlCommon_Messages();

            try
            {
                // Example: ids 100 to 103 found in Ts, Ts, Products and Ts give four messages and
                // a pFiles list holding Ts then Products.
                for (int i = pMinId; i <= pMaxId; i++)
                {
                    //Take message infos.
                    retCode = this.GetMessage(i, out file, out msg);
                    // A non-Ok code ends the loop and is returned. An Ok lookup that found nothing
                    // yields a null msg, which is still added together with its Unknown file.
                    if (retCode != RetCodes.Ok)
                    {
                        //Problem when take Message information.
                        break;
                    }

                    //Add message.
                    pMessages.Messages.Add(msg);

                    //Search message file in files list.
                    exists = false;
                    // A linear scan keeps pFiles to one entry per distinct file value.
                    for (int j = 0; j < pFiles.Count; j++)
                    {
                        if (pFiles[j] == file)
                        {
                            exists = true;
                            break;
                        }
                    }
                    //Add it if nescessary.
                    if (!exists)
                    {
                        pFiles.Add(file);
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            // Empty outputs are turned into null, so callers must check both outputs for null even
            // when Ok is returned.
            if (pFiles.Count == 0)
            {
                pFiles = null;
            }

            if (pMessages.Messages.Count == 0)
            {
                pMessages = null;
            }

            //Return result.
            return retCode;
        }

        /// <summary>
        /// Id-list overload that discards the source files.
        /// </summary>
        public RetCodes GetMessages(List<int> pIds, out XmlCommon_Messages pMessages)
        {
            //Source file to search in.
            List<MessagesFiles> files = null;

            return this.GetMessages(pIds, out files, out pMessages);
        }

        /// <summary>
        /// Gathers messages like the range overload, but over the ids of pIds in list order. A null
        /// or empty pIds returns Ok with both outputs null, and a repeated id produces a repeated
        /// message.
        /// </summary>
        public RetCodes GetMessages(List<int> pIds, out List<MessagesFiles> pFiles, out XmlCommon_Messages pMessages)
        {
            //Valeur de retour.
            RetCodes retCode = RetCodes.Ok;

            //Message to get.
            XmlCommon_Message msg = null;

            //Source file to search in.
            MessagesFiles file = MessagesFiles.Ts;

            bool exists = false;

            //Create files messages list.
            pFiles = new List<MessagesFiles>();

            //Create message output.
            pMessages = new XmlCommon_Messages();

            try
            {
                if (pIds != null)
                {
                    for (int i = 0; i < pIds.Count; i++)
                    {
                        //Take message infos.
                        retCode = this.GetMessage(pIds[i], out file, out msg);
                        if (retCode != RetCodes.Ok)
                        {
                            //Problem when take Message information.
                            break;
                        }

                        //Add message.
                        pMessages.Messages.Add(msg);

                        //Search message file in files list.
                        exists = false;
                        for (int j = 0; j < pFiles.Count; j++)
                        {
                            if (pFiles[j] == file)
                            {
                                exists = true;
                                break;
                            }
                        }
                        //Add it if nescessary.
                        if (!exists)
                        {
                            pFiles.Add(file);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            if (pFiles.Count == 0)
            {
                pFiles = null;
            }

            if (pMessages.Messages.Count == 0)
            {
                pMessages = null;
            }

            //Return result.
            return retCode;
        }

        /// <summary>
        /// Gathers every message from the six listed sources in the order Languages, Vm, Ts,
        /// Products, Categories, Promotions.
        /// </summary>
        public RetCodes GetMessages(out XmlCommon_Messages pMessages)
        {
            //Files to search in.
            List<MessagesFiles> files = null;

            files = new List<MessagesFiles>();

            files.Add(MessagesFiles.Languages);
            files.Add(MessagesFiles.Vm);
            files.Add(MessagesFiles.Ts);
            files.Add(MessagesFiles.Products);
            files.Add(MessagesFiles.Categories);
            files.Add(MessagesFiles.Promotions);

            //Take Messages informations.
            return this.GetMessages(files, out pMessages);
        }

        /// <summary>
        /// Concatenates the whole message lists of the requested files, in the order given, into
        /// one new XmlCommon_Messages. Unavailable sources and values without a case are skipped,
        /// and a file named twice is appended twice. When nothing was gathered, pMessages stays
        /// null while Ok is returned.
        /// </summary>
        public RetCodes GetMessages(List<MessagesFiles> pFiles, out XmlCommon_Messages pMessages)
        {
            //Valeur de retour.
            RetCodes retCode = RetCodes.Ok;

            //Messages list.
            List<XmlCommon_Message> messageList = null;

            //Reset Output result.
            pMessages = null;

            try
            {
                //Create List messages.
                messageList = new List<XmlCommon_Message>();

                //Take messages in required files.
                if (pFiles != null)
                {
                    for (int i = 0; i < pFiles.Count; i++)
                    {
                        // Each case needs its owner object and its message collection to exist;
                        // otherwise that file contributes nothing.
                        switch (pFiles[i])
                        {
                            //Languages messages.
                            case MessagesFiles.Languages:
                                if (retCode == RetCodes.Ok && this.languages != null && this.languages.MessagesLang != null)
                                {
                                    //Add Messages list.
                                    messageList.AddRange(this.languages.MessagesLang.Messages);
                                }
                                break;

                            //Mmi Video Manager messages.
                            case MessagesFiles.Vm:
                                if (retCode == RetCodes.Ok && this.mmi != null && this.mmi.MessagesVM != null)
                                {
                                    //Add Messages list.
                                    messageList.AddRange(this.mmi.MessagesVM.Messages);
                                }
                                break;

                            //Mmi Touch Screen messages.
                            case MessagesFiles.Ts:
                                if (retCode == RetCodes.Ok && this.mmi != null && this.mmi.MessagesTS != null)
                                {
                                    //Add Messages list.
                                    messageList.AddRange(this.mmi.MessagesTS.Messages);
                                }
                                break;

                            //Products messages.
                            case MessagesFiles.Products:
                                if (retCode == RetCodes.Ok && this.database != null && this.database.MessagesProd != null)
                                {
                                    //Add Messages list.
                                    messageList.AddRange(this.database.MessagesProd.Messages);
                                }
                                break;

                            //Categories messages.
                            case MessagesFiles.Categories:
                                if (retCode == RetCodes.Ok && this.database != null && this.database.MessagesCat != null)
                                {
                                    //Add Messages list.
                                    messageList.AddRange(this.database.MessagesCat.Messages);
                                }
                                break;

                            //Promotions messages.
                            case MessagesFiles.Promotions:
                                if (retCode == RetCodes.Ok && this.database != null && this.database.MessagesProm != null)
                                {
                                    //Add Messages list.
                                    messageList.AddRange(this.database.MessagesProm.Messages);
                                }
                                break;

                            default:
                                break;
                        }
                    }
                }

                // An empty gather leaves pMessages null rather than an empty collection.
                if (messageList.Count == 0)
                {
                    messageList = null;
                }

                if (messageList != null)
                {
                    //Creaet Messages.
                    pMessages = new XmlCommon_Messages(messageList);
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            //Return result.
            return retCode;
        }

        #endregion

        #region With file name output

        /// <summary>
        /// Returns the message or null. A non-Ok lookup is also turned into null, so the caller
        /// cannot tell an error from a missing id.
        /// </summary>
        public XmlCommon_Message GetMessage(int pId)
        {
            //Message to get.
            XmlCommon_Message pMessage = null;

            //Source file to search in.
            MessagesFiles file = MessagesFiles.Unknown;

            //Get message.
            if (this.GetMessage(pId, out file, out pMessage) != RetCodes.Ok)
            {
                pMessage = null;
            }

            //Return result.
            return pMessage;
        }

        /// <summary>
        /// Drops the source file from the full lookup.
        /// </summary>
        public RetCodes GetMessage(int pId, out XmlCommon_Message pMessage)
        {
            //Fichier source where message is found.
            MessagesFiles file = MessagesFiles.Unknown;

            //Get message.
            return this.GetMessage(pId, out file, out pMessage);
        }

        /// <summary>
        /// Looks up a message by trying the languages source, then the database, then the mmi
        /// source. Each is tried only if its owner exists and no earlier source reported Ok with a
        /// known file and a non-null message. retCode is overwritten by each source tried, so the
        /// code returned is that of the last source consulted. When none matches, pFile is Unknown
        /// and pMessage null; if all three owners are null, the result is Ok with nothing found.
        /// </summary>
        public RetCodes GetMessage(int pId, out MessagesFiles pFile, out XmlCommon_Message pMessage)
        {
            //Valeur de retour.
            RetCodes retCode = RetCodes.Ok;

            //Search performed flag.
            bool searched = false;

            //Reset output result.
            pFile = MessagesFiles.Unknown;
            pMessage = new XmlCommon_Message();

            try
            {
                if (pMessage != null)
                {
                    //Search message in languages file.
                    if (!searched && this.languages != null)
                    {
                        retCode = this.languages.GetMessage(pId, out pFile, out pMessage);
                    }
                    // A hit needs an Ok code, a known file and a non-null message. An error from
                    // this source does not stop the next source from being tried.
                    if (retCode == RetCodes.Ok && pFile != MessagesFiles.Unknown && pMessage != null)
                    {
                        searched = true;
                    }

                    //Search message in products/categories/promotions files.
                    if (!searched && this.database != null)
                    {
                        retCode = this.database.GetMessage(pId, out pFile, out pMessage);
                    }
                    if (retCode == RetCodes.Ok && pFile != MessagesFiles.Unknown && pMessage != null)
                    {
                        searched = true;
                    }

                    //Search message in MMI files.
                    if (!searched && this.mmi != null)
                    {
                        retCode = this.mmi.GetMessage(pId, out pFile, out pMessage);
                    }
                    if (retCode == RetCodes.Ok && pFile != MessagesFiles.Unknown && pMessage != null)
                    {
                        searched = true;
                    }

                    //Reset Output if not founded.
                    if (!searched)
                    {
                        // Clears whatever output the last source left behind, so a miss always
                        // reports Unknown and null.
                        pFile = MessagesFiles.Unknown;
                        pMessage = null;
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }

            //Return result.
            return retCode;
        }

        #endregion
        #endregion


        #region GetText

        /// <summary>
        /// Returns the text for pId in the current language, retrying with language 0 when the
        /// result is empty. Returns an empty string when the id is not found.
        /// </summary>
        public string GetText(int pId)
        {
            //Used language id.
            int usedLangId = -1;

            //Text to get.
            string text = "";

            //Get text for current language.
            text = this.GetText(pId, this.CurrentLanguageId, out usedLangId);

            //Get text with default language if nescessary.
            if (text == "")
            {
                // Language 0 is requested explicitly; the overload called above already performs
                // the same retry internally.
                text = this.GetText(pId, 0, out usedLangId);
            }

            //Return result.
            return text;
        }

        /// <summary>
        /// Like GetText(pId), but also reports which language the returned text came from. The
        /// reported id is -1 when no text was found.
        /// </summary>
        public string GetText(int pId, out int pUsedLanguageId)
        {
            //Text to get.
            string text = "";

            //Get text for current language.
            text = this.GetText(pId, this.CurrentLanguageId, out pUsedLanguageId);

            //Get text with default language if nescessary.
            if (text == "")
            {
                text = this.GetText(pId, 0, out pUsedLanguageId);
            }

            //Return result.
            return text;
        }

        /// <summary>
        /// Finds the message and resolves its text for pLanguageId through the fallback chain of
        /// the message overload, retrying with language 0 when that text is empty. A non-Ok lookup
        /// returns an empty string.
        /// </summary>
        public string GetText(int pId, int pLanguageId)
        {
            //Source file where message is found.
            MessagesFiles file = MessagesFiles.Unknown;

            //Message to Get.
            XmlCommon_Message message = null;

            //Used language id.
            int usedLangId = -1;

            //Text to get.
            string text = "";

            //Get message.
            if (this.GetMessage(pId, out file, out message) == RetCodes.Ok)
            {
                //Get text with required language id.
                text = this.GetText(message, pLanguageId, out usedLangId);

                //Get text with default language if nescessary.
                if (text == "")
                {
                    text = this.GetText(message, 0, out usedLangId);
                }
            }

            //Return result.
            return text;
        }

        /// <summary>
        /// Same as the overload above, but passes out the language actually used. It stays -1 when
        /// the lookup fails or the message has no texts.
        /// </summary>
        public string GetText(int pId, int pLanguageId, out int pUsedLanguageId)
        {
            //Source file where message is found.
            MessagesFiles file = MessagesFiles.Unknown;

            //Message to Get.
            XmlCommon_Message message = null;

            //Used language id.
            pUsedLanguageId = -1;

            //Text to get.
            string text = "";

            //Get message.
            if (this.GetMessage(pId, out file, out message) == RetCodes.Ok)
            {
                //Get text with required language id.
                text = this.GetText(message, pLanguageId, out pUsedLanguageId);

                //Get text with default language if nescessary.
                if (text == "")
                {
                    //0 langage par défaut
                    text = this.GetText(message, 0, out pUsedLanguageId);
                }
            }

            //Return result.
            return text;
        }

        /// <summary>
        /// Resolves the text of an already-found message using mmi.CurrentLanguageId, so mmi must
        /// be non-null here. Retries with language 0 when the result is empty.
        /// </summary>
        public string GetText(XmlCommon_Message pMessage)
        {
            //Used language id.
            int usedLangId = -1;

            //Text to get.
            string text = "";

            //Search text for current language.
            text = this.GetText(pMessage, this.mmi.CurrentLanguageId, out usedLangId);

            //Get text with default language if nescessary.
            if (text == "")
            {
                text = this.GetText(pMessage, 0, out usedLangId);
            }

            //Return result.
            return text;
        }

        /// <summary>
        /// Same as the overload above, but also passes out the language whose text was returned.
        /// </summary>
        public string GetText(XmlCommon_Message pMessage, out int pUsedLanguageId)
        {
            //Text to get.
            string text = "";

            //Search text for current language.
            text = this.GetText(pMessage, this.mmi.CurrentLanguageId, out pUsedLanguageId);

            //Get text with default language if nescessary.
            if (text == "")
            {
                text = this.GetText(pMessage, 0, out pUsedLanguageId);
            }

            //Return result.
            return text;
        }

        /// <summary>
        /// Single resolution for pLanguageId, with no retry on an empty result.
        /// </summary>
        public string GetText(XmlCommon_Message pMessage, int pLanguageId)
        {
            //Used language id.
            int usedLangId = -1;

            //Return result.
            return this.GetText(pMessage, pLanguageId, out usedLangId);
        }

        /// <summary>
        /// Picks a text entry through a fallback chain: the requested language unless it is -1,
        /// then the current language, then DefaultLanguageId, then the first entry of the list,
        /// stopping at the first entry found. Example: with texts for languages 2 and 7, a request
        /// for 3, current language 4 and default 7, the language 7 text is returned and
        /// pUsedLanguageId is 7. A null message returns an empty string and -1.
        /// </summary>
        public string GetText(XmlCommon_Message pMessage, int pLanguageId, out int pUsedLanguageId)
        {
            //Message text object to search.
            XmlCommon_MessageText textObj = null;

            //Text to get.
            string text = "";

            //Reset Out langauge id.
            pUsedLanguageId = -1;

            if (pMessage != null)
            {
                //Search required language id message.
                if (pLanguageId != -1 && textObj == null)
                {
                    // MessageTextList is dereferenced without a null test, so a message must carry
                    // a list, even an empty one. A found entry whose text is empty still ends the
                    // chain, which is what the callers' language 0 retry reacts to.
                    textObj = pMessage.MessageTextList.Find(temp => temp.LanguageId == pLanguageId);
                    if (textObj != null)
                    {
                        text = textObj.Text;
                        pUsedLanguageId = pLanguageId;
                    }
                }

                //Serch current language message.
                if (this.mmi != null && this.mmi.CurrentLanguageId != -1 && textObj == null)
                {
                    // Reached only when mmi exists with a current language id other than -1 and
                    // nothing has matched yet.
                    textObj = pMessage.MessageTextList.Find(temp => temp.LanguageId == this.CurrentLanguageId);
                    if (textObj != null)
                    {
                        text = textObj.Text;
                        pUsedLanguageId = this.CurrentLanguageId;
                    }
                }

                //Serch default language message.
                if (this.DefaultLanguageId != -1 && textObj == null)
                {
                    textObj = pMessage.MessageTextList.Find(temp => temp.LanguageId == this.DefaultLanguageId);
                    if (textObj != null)
                    {
                        text = textObj.Text;
                        pUsedLanguageId = this.DefaultLanguageId;
                    }
                }

                //Serch first language of list.
                if (textObj == null && pMessage.MessageTextList.Count > 0)
                {
                    // Last resort: whatever language the first entry has is reported through
                    // pUsedLanguageId.
                    textObj = pMessage.MessageTextList[0];
                    if (textObj != null)
                    {
                        text = textObj.Text;
                        pUsedLanguageId = textObj.LanguageId;
                    }
                }
            }

            //Return result.
            return text;
        }

        /// <summary>
        /// Uses mmi.CurrentLanguageId, so mmi must be non-null.
        /// </summary>
        public List<string> GetTextes(int pFirstId, int pLastId)
        {
            //Return result.
            return this.GetTextes(pFirstId, pLastId, this.mmi.CurrentLanguageId);
        }

        /// <summary>
        /// Returns the texts for pFirstId through pLastId inclusive, one per id, with an empty
        /// string for an id without text. The range must span at least two ids: 10 to 12 gives
        /// three texts, while 10 to 10 or a reversed range returns null.
        /// </summary>
        public List<string> GetTextes(int pFirstId, int pLastId, int pLanguageId)
        {
            //List of text to get.
            List<string> returnList = null;

            if ((pLastId - pFirstId) > 0)
            {
                //List to return.
                returnList = new List<string>();

                //Fill list with required messages.
                for (; pFirstId <= pLastId; pFirstId++)
                {
                    // pFirstId is advanced in place as the loop counter.
                    returnList.Add(this.GetText(pFirstId, pLanguageId));
                }
            }

            //Return result.
            return returnList;
        }

        #endregion

        #region SaveText

        /// <summary>
        /// Replaces the text of one existing language entry of a message and saves the message
        /// through SaveMessage, passing the file it was found in. Only existing entries are
        /// changed. When the message or its entry for pLanguageId is missing, nothing is written
        /// and the lookup's code is returned, which can be Ok; a failed lookup returns its error.
        /// </summary>
        public RetCodes SaveText(int pId, string pText, int pLanguageId)
        {
            //Return value.
            RetCodes retCode = RetCodes.Fail;

            //Message source file.
            MessagesFiles msgFile = MessagesFiles.Unknown;

            //Message element.
            XmlCommon_Message msgElement = null;

            //Message text element.
            XmlCommon_MessageText msgText = null;

            //Get message by id.
            retCode = this.GetMessage(pId, out msgFile, out msgElement);
            if (retCode == RetCodes.Ok && msgElement != null)
            {
                //Search text for required language.
                msgText = msgElement.MessageTextList.Find(temp => temp.LanguageId == pLanguageId);
                // The text object is edited in place on the message returned by GetMessage, and
                // that same message object is what SaveMessage receives.
                if (msgText != null)
                {
                    //Replace text.
                    msgText.Text = pText;

                    //Save modification.
                    retCode = this.SaveMessage(msgFile, msgElement);
                }
            }

            //Return result.
            return retCode;
        }

        #endregion

        #region SaveMessages

        /// <summary>
        /// Collects the Ts messages followed by the Vm messages into one collection and passes it,
        /// with false, to the overload that takes a collection. msgs is null when neither file
        /// holds messages, and the gathering code is not checked.
        /// </summary>
        public RetCodes SaveMessages(int pDefaultLanguageId)
        {
            //Message to save.
            XmlCommon_Messages msgs = null;


            this.GetMessages(new List<MessagesFiles> { MessagesFiles.Ts, MessagesFiles.Vm }, out msgs);


            return this.SaveMessages(msgs, false);
        }

        /// <summary>
        /// Forwards to the three-argument overload with false as the last argument.
        /// </summary>
        public RetCodes SaveMessages(XmlCommon_Messages pMessages, int pDefaultLanguageId)
        {
            return this.SaveMessages(pMessages, pDefaultLanguageId, false);
        }

        #endregion
        #endregion

        #endregion
    }
}
