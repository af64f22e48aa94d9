/*
 * Holds one playlist as XmlSerializer reads and writes it. Its type, screen, picture box,
 * animation box, path and time limit are attributes, and its steps, selection steps, selection
 * play types, pictures and animations are child elements. The setters of the child elements, and
 * the single initializer behind every constructor, store new wrapper objects built from what they
 * are given. Lookups go from a step number to a content id, from that id to a picture or animation
 * entry, and from a file name back to the steps that use it. Content ids are offsets from each
 * step group's IdMin, and RemoveStep shifts step numbers and media ids down together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using System.Xml;

using GigaTouch.GTGlobal;

using static GigaTouch.GigaTouchGlobal;

using static GigaTouch.Editors.editorPlaylists;


namespace GigaTouch.XmlConversion
  {
    /// <summary>
    /// Public, with a public parameterless constructor, which XmlSerializer needs in order to
    /// create instances while reading. The names in the attributes below are the names that appear
    /// in the XML, not the property names.
    /// </summary>
    public class XmlPlaylists_Playlist
      {
        /// <summary>
        /// Main step group. Init always creates it, as an empty object when no steps are passed in,
        /// so code reading it after construction finds an object.
        /// </summary>
        private XmlPlaylists_BaseSteps steps;
        /// <summary>
        /// Init leaves this null when no selection steps are passed in. Members that read it check
        /// for null first, except GetSelectionStepIndex, which requires it to be set.
        /// </summary>
        private XmlPlaylists_BaseSteps selectionSteps;
        /// <summary>
        /// Also left null by Init when not given. ContentConnections, HasLocks, ToString and
        /// GetContentIndexesAndIds then treat it as having no play types.
        /// </summary>
        private XmlPlaylists_SelectionPlayTypes selectionPlayTypes;
        /// <summary>
        /// Init always creates this, as an empty object when none is given, and the same holds for
        /// animations below.
        /// </summary>
        private XmlPlaylists_Pictures pictures;
        private XmlPlaylists_Animations animations;
        /// <summary>
        /// Backing field shared by the Type attribute string and the PlaylistType enum property, so
        /// both always show the same value.
        /// </summary>
        private PlaylistType playlistType;
        /// <summary>
        /// Nothing in this class writes the two edited flags except their own properties. They are
        /// not serialized and not passed through Init, so every new or copied playlist starts with
        /// both false.
        /// </summary>
        private bool stepsEdited;
        private bool selectionStepsEdited;

        /// <summary>
        /// -1 is the value the parameterless constructor and a null copy source give to all four
        /// numeric fields. A TimeLimit of -1 is also left out of ToString and, through
        /// DefaultValue, out of the XML.
        /// </summary>
        private int screenId                  = -1;
        private int pictureBoxId              = -1;
        private int animationBoxId            = -1;
        private string path_Linux             = "";
        private int timeLimit                 = -1;



        /// <summary>
        /// XmlSerializer reads and writes the playlist type through this string. ConversionManager
        /// does the conversion in both directions, so the text stored in the Type attribute depends
        /// only on those two methods.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Type")]
        public string PlaylistTypeString {
            get {
              return ConversionManager.PlaylistTypeToString(playlistType);
            }

            set {
              playlistType = ConversionManager.PlaylistTypeFromString(value);
            }
          }


        /// <summary>
        /// Enum view of the same field for code. It is hidden from XML so the type is written once,
        /// as the Type attribute.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public PlaylistType PlaylistType {
            get {
              return playlistType;
            }
            set {
              playlistType = value;
            }
          }


        [System.Xml.Serialization.XmlAttribute("ScreenId")]
        public int ScreenId {
            get {
              return screenId;
            }
            set {
              screenId = value;
            }
          }


        [System.Xml.Serialization.XmlAttribute("PictureBoxId")]
        public int PictureBoxId {
            get {
              return pictureBoxId;
            }
            set {
              pictureBoxId = value;
            }
          }


        [System.Xml.Serialization.XmlAttribute("AnimationBoxId")]
        public int AnimationBoxId {
            get {
              return animationBoxId;
            }
            set {
              animationBoxId = value;
            }
          }


        /// <summary>
        /// Stored exactly as given and serialized as the Path attribute. Path_Win and the
        /// file-system methods below derive their folder from this value.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("Path")]
        public string Path_Linux {
            get {
              return path_Linux;
            }
            set {
              path_Linux = value;
            }
          }


        /// <summary>
        /// Worked out again on every read by passing path_Linux to
        /// PathManager.GetWindowsDestination. There is no setter and nothing is serialized, so
        /// changing Path_Linux changes this result as well.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Path_Win {
            get {
              return PathManager.GetWindowsDestination(path_Linux);
            }
          }


        /// <summary>
        /// With DefaultValue(-1), XmlSerializer leaves the TimeLimit attribute out when the value
        /// is -1. When the attribute is missing on read, the -1 comes from the field initializer
        /// and the parameterless constructor; the attribute itself does not supply it.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute("TimeLimit")]
        [System.ComponentModel.DefaultValue(-1)]
        public int TimeLimit {
            get {
              return timeLimit;
            }
            set {
              timeLimit = value;
            }
          }

        /// <summary>
        /// XmlSerializer passes the deserialized element to this setter. The setter stores a new
        /// XmlPlaylists_BaseSteps built from the value, so Steps afterwards returns a different
        /// object than the one that was assigned. The getter returns the stored object itself, so
        /// callers can change its contents in place.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Steps")]
        public XmlPlaylists_BaseSteps Steps {
            get {
              return steps;
            }
            set {
              steps = new XmlPlaylists_BaseSteps(value);
            }
          }


        /// <summary>
        /// Same wrapping as Steps. A null value from the XML or from a caller is passed to the
        /// constructor as it is, and the result replaces any earlier selection steps.
        /// </summary>
        [System.Xml.Serialization.XmlElement("SelectionSteps")]
        public XmlPlaylists_BaseSteps SelectionSteps {
            get {
              return selectionSteps;
            }
            set {
              selectionSteps = new XmlPlaylists_BaseSteps(value);
            }
          }


        /// <summary>
        /// Same wrapping pattern as above, for the selection play types read by ContentConnections,
        /// HasLocks and GetContentIndexesAndIds.
        /// </summary>
        [System.Xml.Serialization.XmlElement("SelectionPlayTypes")]
        public XmlPlaylists_SelectionPlayTypes SelectionPlayTypes {
            get {
              return selectionPlayTypes;
            }
            set {
              selectionPlayTypes = new XmlPlaylists_SelectionPlayTypes(value);
            }
          }


        /// <summary>
        /// Same wrapping pattern as above. The getter hands out the stored object, so code that
        /// edits pictures through it changes this playlist.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Pictures")]
        public XmlPlaylists_Pictures Pictures {
            get {
              return pictures;
            }
            set {
              pictures = new XmlPlaylists_Pictures(value);
            }
          }


        /// <summary>
        /// Same wrapping pattern as above, for the animation entries.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Animations")]
        public XmlPlaylists_Animations Animations {
            get {
              return animations;
            }
            set {
              animations = new XmlPlaylists_Animations(value);
            }
          }



        [System.Xml.Serialization.XmlIgnore]
        public bool StepsEdited {
            get {
              return stepsEdited;
            }
            set {
              stepsEdited = value;
            }
          }


        [System.Xml.Serialization.XmlIgnore]
        public bool SelectionStepsEdited {
            get {
              return selectionStepsEdited;
            }
            set {
              selectionStepsEdited = value;
            }
          }


        /// <summary>
        /// Builds a new list on every read, with one Connection per selection play type, in their
        /// order. Without play types the result is an empty list, not null. Adding to or removing
        /// from the returned list does not change the playlist.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public List<ContentConnectionMode> ContentConnections {
            get {
              List<ContentConnectionMode> ret = new List<ContentConnectionMode>();

              if (selectionPlayTypes != null && selectionPlayTypes.Types != null) {
                  for (int i=0; i<selectionPlayTypes.Types.Count; i++) {
                      ret.Add(selectionPlayTypes.Types[i].Connection);
                    }
                }

              return ret;
            }
          }


        /// <summary>
        /// Checks five groups in a fixed order: steps, selection steps, selection play types,
        /// pictures, animations. It stops at the first entry whose own HasLocks is true, the false
        /// == hasLocks guards skip every later group, and a null group counts as having no locks.
        /// Example: only the second picture is locked, so steps, selection steps and play types are
        /// scanned in full, the picture loop stops at index 1, and animations are never read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool HasLocks {
            get {
              bool hasLocks = false;

              if (false == hasLocks) {
                  if (steps != null && steps.Steps != null) {
                      for (int i=0; i<steps.Steps.Count; i++) {
                          // Assigning instead of OR-ing gives the right result because the loop
                          // breaks as soon as the value turns true, so a later false never
                          // overwrites it.
                          hasLocks = steps.Steps[i].HasLocks;

                          if (hasLocks)
                            break;
                        }
                    }
                }

              if (false == hasLocks) {
                  if (selectionSteps != null && selectionSteps.Steps != null) {
                      for (int i=0; i<selectionSteps.Steps.Count; i++) {
                          hasLocks = selectionSteps.Steps[i].HasLocks;

                          if (hasLocks)
                            break;
                        }
                    }
                }

              if (false == hasLocks) {
                  if (selectionPlayTypes != null && selectionPlayTypes.Types != null) {
                      for (int i=0; i<selectionPlayTypes.Types.Count; i++) {
                          hasLocks = selectionPlayTypes.Types[i].HasLocks;

                          if (hasLocks)
                            break;
                        }
                    }
                }

              if (false == hasLocks) {
                  if (pictures != null && pictures.Pictures != null) {
                      for (int i=0; i<pictures.Pictures.Count; i++) {
                          hasLocks = pictures.Pictures[i].HasLocks;

                          if (hasLocks)
                            break;
                        }
                    }
                }

              if (false == hasLocks) {
                  if (animations != null && animations.Animations != null) {
                      for (int i=0; i<animations.Animations.Count; i++) {
                          hasLocks = animations.Animations[i].HasLocks;

                          if (hasLocks)
                            break;
                        }
                    }
                }

              return hasLocks;
            }
          }




        /// <summary>
        /// Used by XmlSerializer. The playlist starts with PlaylistType.None, empty steps, pictures
        /// and animations, null selection parts, -1 ids and time limit, and an empty path. The
        /// serializer then overwrites whatever attributes and elements the XML contains.
        /// </summary>
        public XmlPlaylists_Playlist()
        {
          InitXmlPlaylists_Playlist(PlaylistType.None, null, null, null, null, null, -1, -1, -1, "", -1);
        }


        /// <summary>
        /// Constructor for the attributes only. Steps, pictures and animations start empty and both
        /// selection parts start null, as in the parameterless constructor.
        /// </summary>
        public XmlPlaylists_Playlist(PlaylistType pPlaylistType, int pScreenId, int pPictureBoxId, int pAnimationBoxId, string pPath, int pTimeLimit)
        {
          InitXmlPlaylists_Playlist(pPlaylistType, null, null, null, null, null, pScreenId, pPictureBoxId, pAnimationBoxId, pPath, pTimeLimit);
        }


        /// <summary>
        /// Constructor without selection data, so selection steps and selection play types stay
        /// null. Non-null content arguments are wrapped in new objects by Init.
        /// </summary>
        public XmlPlaylists_Playlist(PlaylistType pPlaylistType, XmlPlaylists_BaseSteps pSteps, XmlPlaylists_Pictures pPictures, XmlPlaylists_Animations pAnimations, int pScreenId, int pPictureBoxId, int pAnimationBoxId, string pPath, int pTimeLimit)
        {
          InitXmlPlaylists_Playlist(pPlaylistType, pSteps, null, null, pPictures, pAnimations, pScreenId, pPictureBoxId, pAnimationBoxId, pPath, pTimeLimit);
        }


        public XmlPlaylists_Playlist(PlaylistType pPlaylistType, XmlPlaylists_BaseSteps pSteps, XmlPlaylists_BaseSteps pSelectionSteps, XmlPlaylists_SelectionPlayTypes pSelectionPlayTypes, XmlPlaylists_Pictures pPictures, XmlPlaylists_Animations pAnimations, int pScreenId, int pPictureBoxId, int pAnimationBoxId, string pPath, int pTimeLimit)
        {
          InitXmlPlaylists_Playlist(pPlaylistType, pSteps, pSelectionSteps, pSelectionPlayTypes, pPictures, pAnimations, pScreenId, pPictureBoxId, pAnimationBoxId, pPath, pTimeLimit);
        }


        /// <summary>
        /// Fills every field for all constructors. Each non-null content argument is stored as a
        /// new object made by the constructor that takes an instance of the same type. Null steps,
        /// pictures and animations become new empty objects, while null selection steps and play
        /// types stay null. pPath goes unchanged into path_Linux, and the edited flags are not
        /// touched.
        /// </summary>
        private void InitXmlPlaylists_Playlist(PlaylistType pPlaylistType, XmlPlaylists_BaseSteps pSteps, XmlPlaylists_BaseSteps pSelectionSteps, XmlPlaylists_SelectionPlayTypes pSelectionPlayTypes, XmlPlaylists_Pictures pPictures, XmlPlaylists_Animations pAnimations, int pScreenId, int pPictureBoxId, int pAnimationBoxId, string pPath, int pTimeLimit)
        {
          playlistType = pPlaylistType;

          if (pSteps != null) {
              steps = new XmlPlaylists_BaseSteps(pSteps);
            }
          else {
              steps = new XmlPlaylists_BaseSteps();
            }

          if (pSelectionSteps != null) {
              selectionSteps = new XmlPlaylists_BaseSteps(pSelectionSteps);
            }

          if (pSelectionPlayTypes != null) {
              selectionPlayTypes = new XmlPlaylists_SelectionPlayTypes(pSelectionPlayTypes);
            }

          if (pPictures != null) {
              pictures = new XmlPlaylists_Pictures(pPictures);
            }
          else {
              pictures = new XmlPlaylists_Pictures();
            }

          if (pAnimations != null) {
              animations = new XmlPlaylists_Animations(pAnimations);
            }
          else {
              animations = new XmlPlaylists_Animations();
            }

          screenId      = pScreenId;
          pictureBoxId  = pPictureBoxId;
          animationBoxId= pAnimationBoxId;
          path_Linux    = pPath;
          timeLimit     = pTimeLimit;
        }


        /// <summary>
        /// Rebuilds the playlist from pCopy's public getters, so each content group becomes a new
        /// wrapper object made from pCopy's. A null pCopy gives the same state as the parameterless
        /// constructor. The edited flags are not carried over.
        /// </summary>
        public XmlPlaylists_Playlist(XmlPlaylists_Playlist pCopy)
        {
          if (pCopy != null) {
              InitXmlPlaylists_Playlist(pCopy.PlaylistType, pCopy.Steps, pCopy.SelectionSteps, pCopy.SelectionPlayTypes, pCopy.Pictures, pCopy.Animations, pCopy.ScreenId, pCopy.PictureBoxId, pCopy.AnimationBoxId, pCopy.Path_Linux, pCopy.TimeLimit);
            }
          else {
              InitXmlPlaylists_Playlist(PlaylistType.None, null, null, null, null, null, -1, -1, -1, "", -1);
            }
        }


        public override string ToString()
        {
          return ToString(0);
        }


        /// <summary>
        /// Builds a multi-line text: first a header with the type and the three ids, plus TimeLimit
        /// only when it is not -1, then each step group that exists and the selection play types.
        /// Each entry formats itself one tab level deeper. Pictures, animations and the path are
        /// not included. Example: a default playlist gives a header ending in AnimationBoxId=-1
        /// with no TimeLimit part.
        /// </summary>
        public string ToString(int tabLevel)
        {
          string ret = "";

          // Only this header line is written without the tabLevel indent. Every section name below
          // is prefixed with StringManager.AddTab(tabLevel).
          ret += "PlaylistType" + playlistType.ToString() + ", ScreenId=" + screenId.ToString() + ", PictureBoxId=" + pictureBoxId.ToString() + ", AnimationBoxId=" + animationBoxId.ToString() + (timeLimit != -1 ? ", TimeLimit=" + timeLimit.ToString() : "") + Environment.NewLine;

          if (steps != null) {
              ret += StringManager.AddTab(tabLevel) + "Steps";

              foreach (XmlPlaylists_Step step in steps.Steps) {
                  ret += step.ToString(tabLevel+1);
                }
            }

          if (selectionSteps != null) {
              ret += StringManager.AddTab(tabLevel) + "SelectionSteps";

              foreach (XmlPlaylists_Step step in selectionSteps.Steps) {
                  ret += step.ToString(tabLevel+1);
                }
            }

          if (selectionPlayTypes != null) {
              ret += StringManager.AddTab(tabLevel) + "SelectionPlayTypes";

              foreach (XmlPlaylists_SelectionPlayType type in selectionPlayTypes.Types) {
                  ret += type.ToString(tabLevel+1);
                }
            }

          return ret;
        }




        /// <summary>
        /// Gives every picture and animation its two folders: the repository root and the unpacked
        /// root, each joined with one backslash to this playlist's Windows destination. Example:
        /// pReporitoryPath C:\R, pUnpackedPath C:\U and destination P give
        /// AddFileSystemInfo("C:\R\P", "C:\U\P"). The destination is computed once before both
        /// loops. If an exception occurs, WriteException's code is returned, and entries handled
        /// before the exception are not rolled back.
        /// </summary>
        public RetCodes SetPlaylistFileSystemInfo(string pReporitoryPath, string pUnpackedPath)
        {
          RetCodes ret = RetCodes.Ok;
          string dest = "";

          try {
              dest = PathManager.GetWindowsDestination(path_Linux);

              if (pictures != null && pictures.Pictures != null) {
                  for (int i=0; i<pictures.Pictures.Count; i++) {
                      pictures.Pictures[i].AddFileSystemInfo(pReporitoryPath + "\\" + dest, pUnpackedPath + "\\" + dest);
                    }
                }

              if (animations != null && animations.Animations != null) {
                  for (int i=0; i<animations.Animations.Count; i++) {
                      animations.Animations[i].AddFileSystemInfo(pReporitoryPath + "\\" + dest, pUnpackedPath + "\\" + dest);
                    }
                }
            }
          catch (Exception ex) {
              ret = GigaTouchGlobal.WriteException(ex);
            }

          return ret;
        }


        /// <summary>
        /// Sets Location to Repository on every picture and animation, whatever the current value.
        /// RedirectPlaylistContentToRepository, by contrast, changes only Unpacked entries. This
        /// method makes no file-system calls of its own, and any exception becomes WriteException's
        /// return code.
        /// </summary>
        public RetCodes MoveToRepository()
        {
          RetCodes ret = RetCodes.Ok;

          try {
              if (pictures != null && pictures.Pictures != null) {
                  for (int i=0; i<pictures.Pictures.Count; i++) {
                      pictures.Pictures[i].Location = MediaLocation.Repository;
                    }
                }

              if (animations != null && animations.Animations != null) {
                  for (int i=0; i<animations.Animations.Count; i++) {
                      animations.Animations[i].Location = MediaLocation.Repository;
                    }
                }
            }
          catch (Exception ex) {
              ret = GigaTouchGlobal.WriteException(ex);
            }

          return ret;
        }


        /// <summary>
        /// Sets LanguageStepsReadOnly to pValue on every main step and every selection step. The
        /// loop bounds come from each group's Count, while the entries are read from its Steps
        /// list, and a null selection group is skipped.
        /// </summary>
        public RetCodes SetLanguegeStepsReadOnly(bool pValue)
        {
          RetCodes ret = RetCodes.Ok;

          try {
              if (steps != null) {
                  for (int i=0; i<steps.Count; i++) {
                      steps.Steps[i].LanguageStepsReadOnly = pValue;
                    }
                }

              if (selectionSteps != null) {
                  for (int i=0; i<selectionSteps.Count; i++) {
                      selectionSteps.Steps[i].LanguageStepsReadOnly = pValue;
                    }
                }
            }
          catch (Exception ex) {
              ret = GigaTouchGlobal.WriteException(ex);
            }

          return ret;
        }


        /// <summary>
        /// Collects the FullFileName of each picture, then each animation, whose FileFoundOnDisk is
        /// false. Nothing is de-duplicated, and the list is empty rather than null when every file
        /// was found.
        /// </summary>
        public List<string> GetUnusedPlaylistsFileDefinitions()
        {
          List<string> retDefinitionsWithEmptyFileNames = new List<string>();

          if (pictures != null && pictures.Pictures != null) {
              for (int i=0; i<pictures.Pictures.Count; i++) {
                  if (false == pictures.Pictures[i].FileFoundOnDisk) {
                      retDefinitionsWithEmptyFileNames.Add(pictures.Pictures[i].FullFileName);
                    }
                }
            }

          if (animations != null && animations.Animations != null) {
              for (int i=0; i<animations.Animations.Count; i++) {
                  if (false == animations.Animations[i].FileFoundOnDisk) {
                      retDefinitionsWithEmptyFileNames.Add(animations.Animations[i].FullFileName);
                    }
                }
            }

          return retDefinitionsWithEmptyFileNames;
        }


        /// <summary>
        /// Lists files in this playlist's folders that no picture or animation refers to. It first
        /// gathers the full names of the unique pictures and animations. It then runs the same pass
        /// over the unpacked folder and the repository folder, each being root + backslash +
        /// Path_Win, reporting every file whose FullName is not a used name. On an exception the
        /// error is written out and the files found so far are returned.
        /// </summary>
        public List<string> GetUnusedPlaylistsFiles(string pRepositoryPath, string pUnpackedPath)
        {
          FileInfo [] files = null;
          DirectoryInfo dirInfos;
          List<string> ret1 = null;
          List<string> ret2 = null;
          List<string> uses = null;
          List<string> rets = null;

          try {
              rets = new List<string>();
              uses = new List<string>();

              // Both unique-name helpers return null when they find no entries, which is why each
              // result is checked before AddRange.
              ret1 = GetUniquePicturesFileFullnames();
              if (ret1 != null) {
                  uses.AddRange(ret1);
                }

              ret2 = GetUniqueAnimationsFileFullnames();
              if (ret2 != null) {
                  uses.AddRange(ret2);
                }

              // check FILE allocations for UNPACKED file dir
              dirInfos = new DirectoryInfo(pUnpackedPath + "\\" + Path_Win);
              // A folder that does not exist leaves files null, so that folder adds nothing to the
              // result.
              if (dirInfos.Exists) {
                  // get files on disk
                  files = dirInfos.GetFiles();
                }

              // remove UN-ALLOCATED files
              if (files != null && uses != null) {
                  // FullName is compared with == on strings, an exact and case-sensitive match.
                  // When a file matches, its array slot is set to null so it is neither reported
                  // nor matched again. The used name is removed, and i-- makes sure the name that
                  // moves into slot i is still checked. Example: uses [X, Y], files [X, Z]: X is
                  // matched, files becomes [null, Z] and uses [Y]; Y finds nothing, so Z is
                  // reported.
                  for (int i=0; i<uses.Count; i++) {
                      for (int d=0; d<files.Length; d++) {
                          if (files[d] != null && files[d].FullName == uses[i]) {
                              files[d] = null;

                              // because we found it, we can erase it from USES
                              uses.RemoveAt(i);
                              i--;

                              break;
                            }
                        }
                    }
                }

              // add remaining files to the UNUSED list
              if (files != null) {
                  for (int d=0; d<files.Length; d++) {
                      if (files[d] != null) {
                          rets.Add(files[d].FullName);
                        }
                    }
                }

              // reset file list
              files = null;

              // check FILE allocations for REPOSITORY file dir
              dirInfos = new DirectoryInfo(pRepositoryPath + "\\" + Path_Win);
              // If the repository folder is missing, files stays null from the reset above, so the
              // unpacked listing is not scanned a second time.
              if (dirInfos.Exists) {
                  // get files on disk
                  files = dirInfos.GetFiles();
                }

              // remove UN-ALLOCATED files
              if (files != null && uses != null) {
                  // uses now holds only the names not found in the unpacked folder, so each used
                  // name can be matched at most once across both folders.
                  for (int i=0; i<uses.Count; i++) {
                      for (int d=0; d<files.Length; d++) {
                          if (files[d] != null && files[d].FullName == uses[i]) {
                              files[d] = null;

                              // because we found it, we can erase it from USES
                              uses.RemoveAt(i);
                              i--;

                              break;
                            }
                        }
                    }
                }

              // add remaining files to the UNUSED list
              if (files != null) {
                  for (int d=0; d<files.Length; d++) {
                      if (files[d] != null) {
                          rets.Add(files[d].FullName);
                        }
                    }
                }
            }
          catch (Exception ex) {
              // The return code of WriteException is dropped here; the caller gets rets as filled
              // up to the failure.
              GigaTouchGlobal.WriteException(ex);
            }

          return rets;
        }


        /// <summary>
        /// Changes only entries whose Location is Unpacked to Repository and leaves every other
        /// location alone. It has no try block, unlike MoveToRepository.
        /// </summary>
        public void RedirectPlaylistContentToRepository()
        {
          if (pictures != null && pictures.Pictures != null) {
              for (int i=0; i<pictures.Pictures.Count; i++) {
                  if (pictures.Pictures[i].Location == MediaLocation.Unpacked) {
                      pictures.Pictures[i].Location = MediaLocation.Repository;
                    }
                }
            }

          if (animations != null && animations.Animations != null) {
              for (int i=0; i<animations.Animations.Count; i++) {
                  if (animations.Animations[i].Location == MediaLocation.Unpacked) {
                      animations.Animations[i].Location = MediaLocation.Repository;
                    }
                }
            }
        }


        /// <summary>
        /// Shortcut for a main step's own content: a language id of -1 selects the step itself
        /// rather than a language step, and false selects the main steps instead of the selection
        /// steps.
        /// </summary>
        public RetCodes GetContentOfStep(int pStepNumber, out int pRelativeContentId, out int pAbsoluteContentId, out MediaType pContentType, out int pContentTime, out bool pContentSound, out bool pContentIdRO, out bool pContentTypeRO, out bool pContentTimeRO, out bool pContentSoundRO)
        {
          return GetContentOfStep(pStepNumber, -1, false, out pRelativeContentId, out pAbsoluteContentId, out pContentType, out pContentTime, out pContentSound, out pContentIdRO, out pContentTypeRO, out pContentTimeRO, out pContentSoundRO);
        }

        /// <summary>
        /// Same shortcut with the group chosen by the caller, still using the step's own content
        /// rather than a language step.
        /// </summary>
        public RetCodes GetContentOfStep(int pStepNumber, bool pIsSelectionStep, out int pRelativeContentId, out int pAbsoluteContentId, out MediaType pContentType, out int pContentTime, out bool pContentSound, out bool pContentIdRO, out bool pContentTypeRO, out bool pContentTimeRO, out bool pContentSoundRO)
        {
          return GetContentOfStep(pStepNumber, -1, pIsSelectionStep, out pRelativeContentId, out pAbsoluteContentId, out pContentType, out pContentTime, out pContentSound, out pContentIdRO, out pContentTypeRO, out pContentTimeRO, out pContentSoundRO);
        }

      /// <summary>
      /// Main-step lookup of a language step's content. Passing -1 for pLanguageId gives the step's
      /// own content.
      /// </summary>
      public RetCodes GetContentOfStep(int pStepNumber, int pLanguageId, out int pRelativeContentId, out int pAbsoluteContentId, out MediaType pContentType, out int pContentTime, out bool pContentSound, out bool pContentIdRO, out bool pContentTypeRO, out bool pContentTimeRO, out bool pContentSoundRO)
      {
        return GetContentOfStep(pStepNumber, pLanguageId, false, out pRelativeContentId, out pAbsoluteContentId, out pContentType, out pContentTime, out pContentSound, out pContentIdRO, out pContentTypeRO, out pContentTimeRO, out pContentSoundRO);
      }

      /// <summary>
      /// Finds the first step whose Number equals pStepNumber in the chosen group and reports its
      /// content. A ContentId at or above the group's IdMin is taken as absolute; a smaller one has
      /// IdMin added; the relative id is the absolute id minus IdMin. Example: with IdMin 100,
      /// ContentId 3 gives absolute 103 and relative 3, and ContentId 105 gives absolute 105 and
      /// relative 5. Type, duration, sound and their read-only flags come from the step itself even
      /// when a language step supplies the id.
      /// </summary>
      public RetCodes GetContentOfStep(int pStepNumber, int pLanguageId, bool pIsSelectionStep, out int pRelativeContentId, out int pAbsoluteContentId, out MediaType pContentType, out int pContentTime, out bool pContentSound, out bool pContentIdRO, out bool pContentTypeRO, out bool pContentTimeRO, out bool pContentSoundRO)
        {
          RetCodes ret = RetCodes.Ok;

          // These are the values callers get when no step matches. The method still returns Ok in
          // that case, so an absolute id of -1 is how a missing step shows.
          pAbsoluteContentId= -1;
          pRelativeContentId= -1;
          pContentType      = MediaType.None;
          pContentTime      = 0;
          pContentSound     = true;
          pContentIdRO      = false;
          pContentTypeRO    = false;
          pContentTimeRO    = false;
          pContentSoundRO   = false;

          try {
              if (pIsSelectionStep) {
                  if (selectionSteps != null && selectionSteps.Steps != null) {
                      for (int i=0; i<selectionSteps.Steps.Count; i++) {
                          if (selectionSteps.Steps[i].Number == pStepNumber) {
                              // With a language id, both ids and ContentIdRO come from the
                              // language step with that LanguageId. If there is none, the ids stay
                              // -1 and ContentIdRO stays false, while type, time and sound are
                              // still filled from the step.
                              if (pLanguageId != -1) {
                                  if (selectionSteps.Steps[i].LanguageSteps != null) {
                                      for (int x=0; x<selectionSteps.Steps[i].LanguageSteps.Count; x++) {
                                          if (selectionSteps.Steps[i].LanguageSteps[x].LanguageId == pLanguageId) {
                                              pAbsoluteContentId = selectionSteps.Steps[i].LanguageSteps[x].ContentId >= selectionSteps.IdMin ? selectionSteps.Steps[i].LanguageSteps[x].ContentId : selectionSteps.Steps[i].LanguageSteps[x].ContentId + selectionSteps.IdMin;
                                              pRelativeContentId = pAbsoluteContentId - selectionSteps.IdMin;

                                              pContentIdRO = selectionSteps.Steps[i].LanguageSteps[x].ContentIdReadOnly;

                                              break;
                                            }
                                        }
                                    }
                                } else {
                                  pAbsoluteContentId = selectionSteps.Steps[i].ContentId >= selectionSteps.IdMin ? selectionSteps.Steps[i].ContentId : selectionSteps.Steps[i].ContentId + selectionSteps.IdMin;
                                  pRelativeContentId = pAbsoluteContentId - selectionSteps.IdMin;

                                  pContentIdRO = selectionSteps.Steps[i].ContentIdReadOnly;
                                }

                              pContentType = selectionSteps.Steps[i].ContentType;
                              pContentTime = selectionSteps.Steps[i].ContentDuration;
                              pContentSound = selectionSteps.Steps[i].ContentSound;

                              pContentTypeRO = selectionSteps.Steps[i].ContentTypeReadOnly;
                              pContentTimeRO = selectionSteps.Steps[i].ContentDurationReadOnly;
                              pContentSoundRO = selectionSteps.Steps[i].ContentSoundReadOnly;

                              // Only the first step with this Number is used; any later step with
                              // the same Number is ignored.
                              break;
                            }
                        }
                    }
                }
              else {
                  // Same lookup against the main steps, with steps.IdMin as the base for
                  // normalizing ids.
                  if (steps != null && steps.Steps != null) {
                      for (int i=0; i<steps.Steps.Count; i++) {
                          if (steps.Steps[i].Number == pStepNumber) {
                              if (pLanguageId != -1) {
                                  if (steps.Steps[i].LanguageSteps != null) {
                                      for (int x=0; x<steps.Steps[i].LanguageSteps.Count; x++) {
                                          if (steps.Steps[i].LanguageSteps[x].LanguageId == pLanguageId) {
                                              pAbsoluteContentId = steps.Steps[i].LanguageSteps[x].ContentId >= steps.IdMin ? steps.Steps[i].LanguageSteps[x].ContentId : steps.Steps[i].LanguageSteps[x].ContentId + steps.IdMin;
                                              pRelativeContentId = pAbsoluteContentId - steps.IdMin;

                                              pContentIdRO = steps.Steps[i].LanguageSteps[x].ContentIdReadOnly;

                                              break;
                                            }
                                        }
                                    }
                                } else {
                                  pAbsoluteContentId = steps.Steps[i].ContentId >= steps.IdMin ? steps.Steps[i].ContentId : steps.Steps[i].ContentId + steps.IdMin;
                                  pRelativeContentId = pAbsoluteContentId - steps.IdMin;

                                  pContentIdRO = steps.Steps[i].ContentIdReadOnly;
                                }

                              pContentType = steps.Steps[i].ContentType;
                              pContentTime = steps.Steps[i].ContentDuration;
                              pContentSound = steps.Steps[i].ContentSound;

                              pContentTypeRO = steps.Steps[i].ContentTypeReadOnly;
                              pContentTimeRO = steps.Steps[i].ContentDurationReadOnly;
                              pContentSoundRO = steps.Steps[i].ContentSoundReadOnly;

                              break;
                            }
                        }
                    }
                }
            }
          catch (Exception ex) {
              ret = GigaTouchGlobal.WriteException(ex);
            }

          return ret;
        }


        /// <summary>
        /// For callers that need only the ids and the type. Duration, sound and the read-only
        /// outputs go to locals and are dropped. HasContentCopies calls this form.
        /// </summary>
        public RetCodes GetContentOfStep(int pStepNumber, int pLanguageId, bool pIsSelectionStep, out int pRelativeContentId, out int pAbsoluteContentId, out MediaType pContentType)
        {
          RetCodes ret = RetCodes.Ok;

          pAbsoluteContentId= -1;
          pRelativeContentId= -1;
          pContentType      = MediaType.None;

          int dummy0 = 0;
          bool dummy1 = true;
          bool dummy2 = false;
          bool dummy3 = false;
          bool dummy4 = false;
          bool dummy5 = false;

          try {
              ret = GetContentOfStep(pStepNumber, pLanguageId, pIsSelectionStep, out pRelativeContentId, out pAbsoluteContentId, out pContentType, out dummy0, out dummy1, out dummy2, out dummy3, out dummy4, out dummy5);
            }
          catch (Exception ex) {
              ret = GigaTouchGlobal.WriteException(ex);
            }

          return ret;
        }


        /// <summary>
        /// Linear search by absolute Id. It returns the list position of the first picture with
        /// that Id, or -1 when none matches or there are no pictures.
        /// </summary>
        public int GetPictureContentIndex(int pAbsoluteContentId)
        {
          int ret = -1;

          try {
              if (pictures != null && pictures.Pictures != null) {
                  for (int i=0; i<pictures.Pictures.Count; i++) {
                      if (pictures.Pictures[i].Id == pAbsoluteContentId) {
                          ret = i;
                          break;
                        }
                    }
                }
            }
          catch (Exception ex) {
              GigaTouchGlobal.WriteException(ex);
            }

          return ret;
        }


        /// <summary>
        /// Returns the picture entry itself, found through GetPictureContentIndex, or null when the
        /// Id is not present.
        /// </summary>
        public XmlPlaylists_Picture GetPictureContent(int pAbsoluteContentId)
        {
          XmlPlaylists_Picture ret = null;

          int index = -1;
          try {
              index = GetPictureContentIndex(pAbsoluteContentId);

              if (index != -1) {
                  ret = pictures.Pictures[index];
                }
            }
          catch (Exception ex) {
              GigaTouchGlobal.WriteException(ex);
            }

          return ret;
        }


        /// <summary>
        /// Needs only the definition file name. All the other outputs of the full overload go to
        /// locals and are thrown away.
        /// </summary>
        public RetCodes GetPictureContentInfo(int pAbsoluteContentId, out string pDeifnitionFileName)
        {
          RetCodes ret = RetCodes.Ok;

          pDeifnitionFileName = "";

          bool           readOnly      = false;
          string         name_ext      = "";
          string         name_noExt    = "";
          string         extension     = "";
          string         fullFilename  = "";
          string         path_Win      = "";
          string         path_Linux    = "";
          string         path_Repository="";
          string         path_Unpacked ="";
          MediaLocation  location      = MediaLocation.Repository;
          long           bytesOnDisk   = 0;
          decimal        sizeOnDisk    = 0.0M;
          string         sizeOnDiskUm  = "B";
          bool           fileFoundOnDisk= false;

          try {
              GetPictureContentInfo(pAbsoluteContentId, out pDeifnitionFileName, out readOnly, out name_ext, out name_noExt, out extension, out fullFilename, out path_Linux, out path_Win, out path_Repository, out path_Unpacked, out location, out bytesOnDisk, out sizeOnDisk, out sizeOnDiskUm, out fileFoundOnDisk);
            }
          catch (Exception ex) {
              ret = GigaTouchGlobal.WriteException(ex);
            }

          return ret;
        }


        /// <summary>
        /// Copies the fields of the picture with this absolute Id into the outputs. When no such
        /// picture exists, every output keeps the default set below (empty strings, Repository,
        /// zero bytes, unit "B", not found) and the method still returns Ok, so a miss does not
        /// show in the return code.
        /// </summary>
        public RetCodes GetPictureContentInfo(int pAbsoluteContentId, out string pDeifnitionFileName, out bool pReadOnly, out string pName_ext, out string pName_noExt, out string pExtension, out string pFullfileName, out string pPath_Linux, out string pPath_Win, out string pPath_Repository, out string pPath_Unpacked, out MediaLocation pLocation, out long pBytesOnDisk, out decimal pSizeOnDisk, out string pSizeOnDiskUm, out bool pFileFoundOnDisk)
        {
          RetCodes ret = RetCodes.Ok;
          int index = -1;

          pDeifnitionFileName = "";

          pReadOnly      = false;
          pName_ext      = "";
          pName_noExt    = "";
          pExtension     = "";
          pFullfileName  = "";
          pPath_Win      = "";
          pPath_Linux    = "";
          pPath_Repository="";
          pPath_Unpacked ="";
          pLocation      = MediaLocation.Repository;
          pBytesOnDisk   = 0;
          pSizeOnDisk    = 0.0M;
          pSizeOnDiskUm  = "B";
          pFileFoundOnDisk= false;

          try {
              index = GetPictureContentIndex(pAbsoluteContentId);

              if (index != -1) {
                  pBytesOnDisk    = pictures.Pictures[index].BytesOnDisk;
                  pDeifnitionFileName    = pictures.Pictures[index].DefinitionFileName;
                  pExtension      = pictures.Pictures[index].Extension;
                  pFileFoundOnDisk= pictures.Pictures[index].FileFoundOnDisk;
                  pFullfileName   = pictures.Pictures[index].FullFileName;
                  pLocation       = pictures.Pictures[index].Location;
                  pName_ext       = pictures.Pictures[index].Name_ext;
                  pName_noExt     = pictures.Pictures[index].Name_noExt;
                  pPath_Linux     = pictures.Pictures[index].Path_Linux;
                  pPath_Repository= pictures.Pictures[index].Path_Repository;
                  pPath_Unpacked  = pictures.Pictures[index].Path_Unpacked;
                  pPath_Win       = pictures.Pictures[index].Path_Win;
                  pReadOnly       = pictures.Pictures[index].ReadOnly;
                  pSizeOnDisk     = pictures.Pictures[index].SizeOnDisk;
                  pSizeOnDiskUm   = pictures.Pictures[index].SizeOnDiskUm;
                }
            }
          catch (Exception ex) {
              ret = GigaTouchGlobal.WriteException(ex);
            }

          return ret;
        }


        /// <summary>
        /// Same linear search as GetPictureContentIndex, over the animations: the position of the
        /// first matching Id, or -1.
        /// </summary>
        public int GetAnimationContentIndex(int pAbsoluteContentId)
        {
          int retIndex = -1;

          try {
              if (animations != null && animations.Animations != null) {
                  for (int i=0; i<animations.Animations.Count; i++) {
                      if (animations.Animations[i].Id == pAbsoluteContentId) {
                          retIndex = i;
                          break;
                        }
                    }
                }
            }
          catch (Exception ex) {
              GigaTouchGlobal.WriteException(ex);
            }

          return retIndex;
        }


        /// <summary>
        /// Returns the animation entry itself, or null when no animation has this Id.
        /// </summary>
        public XmlPlaylists_Animation GetAnimationContent(int pAbsoluteContentId)
        {
          XmlPlaylists_Animation ret = null;

          int index = -1;
          try {
              index = GetAnimationContentIndex(pAbsoluteContentId);

              if (index != -1) {
                  ret = animations.Animations[index];
                }
            }
          catch (Exception ex) {
              GigaTouchGlobal.WriteException(ex);
            }

          return ret;
        }


        /// <summary>
        /// Keeps only the definition file name, as in the picture version; every other output of
        /// the full overload is dropped.
        /// </summary>
        public RetCodes GetAnimationContentInfo(int pAbsoluteContentId, out string pDeifnitionFileName)
        {
          RetCodes ret = RetCodes.Ok;

          pDeifnitionFileName = "";

          bool           readOnly      = false;
          string         name_ext      = "";
          string         name_noExt    = "";
          string         extension     = "";
          string         fullFilename  = "";
          string         path_Win      = "";
          string         path_Linux    = "";
          string         path_Repository="";
          string         path_Unpacked ="";
          MediaLocation  location      = MediaLocation.Repository;
          long           bytesOnDisk   = 0;
          decimal        sizeOnDisk    = 0.0M;
          string         sizeOnDiskUm  = "B";
          bool           fileFoundOnDisk= false;
          bool           cache         = false;

          try {
              GetAnimationContentInfo(pAbsoluteContentId, out pDeifnitionFileName, out readOnly, out name_ext, out name_noExt, out extension, out fullFilename, out path_Linux, out path_Win, out path_Repository, out path_Unpacked, out location, out bytesOnDisk, out sizeOnDisk, out sizeOnDiskUm, out fileFoundOnDisk, out cache);
            }
          catch (Exception ex) {
              ret = GigaTouchGlobal.WriteException(ex);
            }

          return ret;
        }


        /// <summary>
        /// Animation version of GetPictureContentInfo, with the Cache flag added. On a miss all
        /// outputs keep their defaults, pCache false among them, and Ok is returned.
        /// </summary>
        public RetCodes GetAnimationContentInfo(int pAbsoluteContentId, out string pDeifnitionFileName, out bool pReadOnly, out string pName_ext, out string pName_noExt, out string pExtension, out string pFullfileName, out string pPath_Linux, out string pPath_Win, out string pPath_Repository, out string pPath_Unpacked, out MediaLocation pLocation, out long pBytesOnDisk, out decimal pSizeOnDisk, out string pSizeOnDiskUm, out bool pFileFoundOnDisk, out bool pCache)
        {
          RetCodes ret = RetCodes.Ok;
          int index = -1;

          pDeifnitionFileName = "";

          pReadOnly      = false;
          pName_ext      = "";
          pName_noExt    = "";
          pExtension     = "";
          pFullfileName  = "";
          pPath_Win      = "";
          pPath_Linux    = "";
          pPath_Repository="";
          pPath_Unpacked ="";
          pLocation      = MediaLocation.Repository;
          pBytesOnDisk   = 0;
          pSizeOnDisk    = 0.0M;
          pSizeOnDiskUm  = "B";
          pFileFoundOnDisk= false;
          pCache         = false;

          try {
              index = GetAnimationContentIndex(pAbsoluteContentId);

              if (index != -1) {
                  pBytesOnDisk    = animations.Animations[index].BytesOnDisk;
                  pDeifnitionFileName    = animations.Animations[index].DefinitionFileName;
                  pExtension      = animations.Animations[index].Extension;
                  pFileFoundOnDisk= animations.Animations[index].FileFoundOnDisk;
                  pFullfileName   = animations.Animations[index].FullFileName;
                  pLocation       = animations.Animations[index].Location;
                  pName_ext       = animations.Animations[index].Name_ext;
                  pName_noExt     = animations.Animations[index].Name_noExt;
                  pPath_Linux     = animations.Animations[index].Path_Linux;
                  pPath_Repository= animations.Animations[index].Path_Repository;
                  pPath_Unpacked  = animations.Animations[index].Path_Unpacked;
                  pPath_Win       = animations.Animations[index].Path_Win;
                  pReadOnly       = animations.Animations[index].ReadOnly;
                  pSizeOnDisk     = animations.Animations[index].SizeOnDisk;
                  pSizeOnDiskUm   = animations.Animations[index].SizeOnDiskUm;
                  pCache          = animations.Animations[index].Cache;
                }
            }
          catch (Exception ex) {
              ret = GigaTouchGlobal.WriteException(ex);
            }

          return ret;
        }


        /// <summary>
        /// Returns the list positions of the pictures or animations whose Name_ext equals pName,
        /// after GetContentIndexesAndIds has filtered them. The result is null both on failure and
        /// when nothing remains, because that method turns empty lists into null. The lists created
        /// here are replaced by the out arguments.
        /// </summary>
        public List<int> GetContentIndexes(string pName, MediaType pType)
        {
          List<int> retIndexes = new List<int>();
          List<int> retIds = new List<int>();

          if (RetCodes.Ok != this.GetContentIndexesAndIds(pName, pType, out retIndexes, out retIds)) {
              retIndexes = null;
            }

          return retIndexes;
        }


        /// <summary>
        /// Same as GetContentIndexes but returns the media Ids. GetStepsUsingFile and
        /// GetSelectionStepsUsingFile build on this result.
        /// </summary>
        public List<int> GetContentIds(string pName, MediaType pType)
        {
          List<int> retIndexes = new List<int>();
          List<int> retIds = new List<int>();

          if (RetCodes.Ok != this.GetContentIndexesAndIds(pName, pType, out retIndexes, out retIds)) {
              retIds = null;
            }

          return retIds;
        }


        /// <summary>
        /// Collects the entries of one media kind whose Name_ext equals pName exactly, then removes
        /// those whose Id is among the content ids the steps point at. pIndexes and pIds stay
        /// parallel: position k of each describes the same entry. Only Picture and Animation are
        /// searched, so any other type returns nothing. Empty results become null.
        /// </summary>
        public RetCodes GetContentIndexesAndIds(string pName, MediaType pType, out List<int> pIndexes, out List<int> pIds)
        {
          RetCodes ret = RetCodes.Ok;

          List<int> contentIds = new List<int>();
          bool selectionFound = false;

          pIndexes = new List<int>();
          pIds = new List<int>();

          try {
              if (pType == MediaType.Picture) {
                  if (pictures != null && pictures.Pictures != null) {
                      for (int i=0; i<pictures.Pictures.Count; i++) {
                          if (pictures.Pictures[i].Name_ext == pName) {
                              pIndexes.Add(i);
                              // pIndexes gets the list index and pIds the media Id.
                              pIds.Add(pictures.Pictures[i].Id);
                            }
                        }
                    }
                } else if (pType == MediaType.Animation) {
                  if (animations != null && animations.Animations != null) {
                      for (int i=0; i<animations.Animations.Count; i++) {
                          if (animations.Animations[i].Name_ext == pName) {
                              pIndexes.Add(i);
                              pIds.Add(animations.Animations[i].Id);
                            }
                        }
                    }
                }

              // Filtering happens only when something matched and both selectionPlayTypes and
              // selectionSteps exist. Otherwise every entry with a matching name is returned.
              if (pIds.Count > 0 && pIndexes.Count > 0 && selectionPlayTypes != null && selectionSteps != null) {
                  for (int i=0; i<selectionPlayTypes.Types.Count; i++) {
                      // For each play type whose connection is Rotation, IdMin plus the play
                      // type's index counts as used, together with every language-step ContentId
                      // of the selection step at that same index, plus IdMin.
                      if (selectionPlayTypes.Types[i].Connection == ContentConnectionMode.Rotation) {
                          contentIds.Add(selectionSteps.IdMin + i);

                          if (selectionSteps.Steps[i].LanguageSteps != null) {
                              for (int a=0; a<selectionSteps.Steps[i].LanguageSteps.Count; a++) {
                                  contentIds.Add(selectionSteps.Steps[i].LanguageSteps[a].ContentId + selectionSteps.IdMin);
                                }
                            }

                          selectionFound = true;
                        }
                    }

                  // When no play type is Rotation, the main steps supply the used ids instead:
                  // each step's ContentId and each language step's ContentId, plus steps.IdMin.
                  // Example: with IdMin 100, a step with ContentId 2 marks id 102 as used.
                  if (false == selectionFound) {
                      for (int i=0; i<Steps.Steps.Count; i++) {
                          contentIds.Add(steps.Steps[i].ContentId + steps.IdMin);

                          if (steps.Steps[i].LanguageSteps != null) {
                              for (int a=0; a<steps.Steps[i].LanguageSteps.Count; a++) {
                                  contentIds.Add(steps.Steps[i].LanguageSteps[a].ContentId + steps.IdMin);
                                }
                            }
                        }
                    }

                  // Takes the used ids one at a time. For each one it removes every equal id and
                  // the index at the same position, and i-- rechecks the slot the next entry moved
                  // into. Example: pIds [101, 102, 102] with used [102] leaves pIds [101] and only
                  // the first index.
                  if (contentIds.Count > 0) {
                      while (contentIds.Count > 0) {
                          for (int i=0; i<pIds.Count; i++) {
                              if (pIds[i] == contentIds[0]) {
                                  pIds.RemoveAt(i);
                                  pIndexes.RemoveAt(i);
                                  i--;
                                }
                            }

                          contentIds.RemoveAt(0);
                        }
                    }
                }

              // These null results are what the wrappers above and HasContentCopies test for.
              if (pIndexes.Count == 0) {
                  pIndexes = null;
                }

              if (pIds.Count == 0) {
                  pIds = null;
                }
            }
          catch (Exception ex) {
              ret = GigaTouchGlobal.WriteException(ex);
            }

          return ret;
        }


        /// <summary>
        /// Checks the main step's own content for copies; the language and group defaults are
        /// filled in.
        /// </summary>
        public bool HasContentCopies(int pStepNumber)
        {
            return HasContentCopies(pStepNumber, -1, false);
        }


        public bool HasContentCopies(int pStepNumber, int pLanguageId)
        {
          return HasContentCopies(pStepNumber, pLanguageId, false);
        }


        public bool HasContentCopies(int pStepNumber, bool pIsSelectionStep)
        {
          return HasContentCopies(pStepNumber, -1, pIsSelectionStep);
        }


        /// <summary>
        /// Looks up the step's absolute content id and type, then the DefinitionFileName of that
        /// picture or animation, and returns true only when more than one entry survives
        /// GetContentIndexes for that name. A type other than Picture or Animation reaches
        /// GetContentIndexes with an empty name, that method finds nothing for such a type, and the
        /// result is false. A non-Ok code from any lookup also gives false, because ids then stays
        /// null.
        /// </summary>
        public bool HasContentCopies(int pStepNumber, int pLanguageId, bool pIsSelectionStep)
        {
          RetCodes         ret          = RetCodes.Ok;
          List<int>        ids          = null;
          int              describingId = -1;
          int              realId       = -1;
          MediaType        type         = MediaType.None;
          string           name         = "";

          // describingId receives the relative id and realId the absolute one. Only the absolute
          // id is used to find the media entry.
          ret = GetContentOfStep(pStepNumber, pLanguageId, pIsSelectionStep, out describingId, out realId, out type);

          if (RetCodes.Ok == ret) {
              switch (type) {
                  case MediaType.Picture: {
                      ret = this.GetPictureContentInfo(realId, out name);
                      break;
                    }
                  case MediaType.Animation: {
                      ret = this.GetAnimationContentInfo(realId, out name);
                      break;
                    }
                }
            }

          if (RetCodes.Ok == ret) {
              // name holds the DefinitionFileName, and GetContentIndexes compares it against each
              // entry's Name_ext.
              ids = this.GetContentIndexes(name, type);
              // NUR EINMAL darf das File in der Playlist auftauchen!
              // Also IDS muss 1 Eintrag haben!
            }

          // ids is null both when a lookup failed and when no entry is left, so both cases give
          // false.
          return ids != null && ids.Count > 1;
        }


        /// <summary>
        /// Returns the list position of the first step whose Number equals pStepId, or -1 when none
        /// does, as List.FindIndex reports. Steps are found by Number, not by position.
        /// </summary>
        public int GetStepIndex(int pStepId)
        {
          return steps.Steps.FindIndex(delegate(XmlPlaylists_Step s) { return s.Number == pStepId; });
        }


        /// <summary>
        /// Same lookup in the selection steps. selectionSteps must be set first, because Init
        /// leaves it null when none is given.
        /// </summary>
        public int GetSelectionStepIndex(int pStepId)
        {
            return selectionSteps.Steps.FindIndex(delegate(XmlPlaylists_Step s) { return s.Number == pStepId; });
        }


        /// <summary>
        /// Returns only the list positions found by GetStepsUsingFile, or null when that call does
        /// not return Ok.
        /// </summary>
        public List<int> GetStepIndexesUsingFile(string pName, MediaType pType)
        {
          List<int>       retIndexes = null;
          List<int>       retNumbers = null;

          if (RetCodes.Ok != this.GetStepsUsingFile(pName, pType, out retIndexes, out retNumbers)) {
              retIndexes = null;
            }

          return retIndexes;
        }


        /// <summary>
        /// Returns only the step Numbers found by GetStepsUsingFile; they run parallel to the
        /// positions in GetStepIndexesUsingFile.
        /// </summary>
        public List<int> GetStepNumbersUsingFile(string pName, MediaType pType)
        {
          List<int>       retIndexes = null;
          List<int>       retNumbers = null;

          if (RetCodes.Ok != this.GetStepsUsingFile(pName, pType, out retIndexes, out retNumbers)) {
              retNumbers = null;
            }

          return retNumbers;
        }


        /// <summary>
        /// Finds main steps whose content, or any of whose language steps' content, matches an id
        /// from GetContentIds. A step matches when its ContentId equals one of those ids plus
        /// steps.IdMin. Example: with IdMin 100 and a returned id 5, a step with ContentId 105
        /// matches. pIndexes holds list positions and pNumbers the step Numbers, in step order, and
        /// both stay empty when GetContentIds returns null.
        /// </summary>
        public RetCodes GetStepsUsingFile(string pName, MediaType pType, out List<int> pIndexes, out List<int> pNumbers)
        {
          RetCodes ret = RetCodes.Ok;
          List<int> contentIds = null;

          bool      foundThis          = false;

          pIndexes = new List<int>();
          pNumbers = new List<int>();

          try {
              contentIds = GetContentIds(pName, pType);

              if (contentIds != null) {
                  if (steps != null && steps.Steps != null) {
                      for (int i=0; i<steps.Steps.Count; i++) {
                          foundThis = false;

                          for (int p=0; p<contentIds.Count; p++) {
                              if (steps.Steps[i].ContentId == contentIds[p] + steps.IdMin) {
                                  pIndexes.Add(i);
                                  pNumbers.Add(steps.Steps[i].Number);
                                  foundThis = true;
                                  break;
                                }
                            }

                          // A step's language steps are checked only if its own ContentId did not
                          // match.
                          if (false == foundThis && steps.Steps[i].LanguageSteps != null) {
                              for (int a=0; a<steps.Steps[i].LanguageSteps.Count; a++) {
                                  for (int p=0; p<contentIds.Count; p++) {
                                      if (steps.Steps[i].LanguageSteps[a].ContentId == contentIds[p] + steps.IdMin) {
                                          pIndexes.Add(i);
                                          pNumbers.Add(steps.Steps[i].Number);
                                          foundThis = true;
                                          break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
          catch (Exception ex) {
              ret = RetCodes.Ok;
            }

          return ret;
        }


        public List<int> GetSelectionStepIndexesUsingFile(string pName, MediaType pType)
        {
          List<int>       retIndexes = null;
          List<int>       retNumbers = null;

          if (RetCodes.Ok != this.GetSelectionStepsUsingFile(pName, pType, out retIndexes, out retNumbers)) {
              retIndexes = null;
            }

          return retIndexes;
        }


        public List<int> GetSelectionStepNumbersUsingFile(string pName, MediaType pType)
        {
          List<int>       retIndexes = null;
          List<int>       retNumbers = null;

          if (RetCodes.Ok != this.GetSelectionStepsUsingFile(pName, pType, out retIndexes, out retNumbers)) {
              retNumbers = null;
            }

          return retNumbers;
        }


        /// <summary>
        /// Same search as GetStepsUsingFile, over the selection steps, with selectionSteps.IdMin
        /// added to each id before comparing.
        /// </summary>
        public RetCodes GetSelectionStepsUsingFile(string pName, MediaType pType, out List<int> pIndexes, out List<int> pNumbers)
        {
          RetCodes ret = RetCodes.Ok;
          List<int> contentIds = null;

          bool      foundThis          = false;

          pIndexes = new List<int>();
          pNumbers = new List<int>();

          try {
              contentIds = GetContentIds(pName, pType);

              if (contentIds != null) {
                  if (selectionSteps != null && selectionSteps.Steps != null) {
                      for (int i=0; i<selectionSteps.Steps.Count; i++) {
                          foundThis = false;

                          for (int p=0; p<contentIds.Count; p++) {
                              if (selectionSteps.Steps[i].ContentId == contentIds[p] + selectionSteps.IdMin) {
                                  pIndexes.Add(i);
                                  pNumbers.Add(selectionSteps.Steps[i].Number);
                                  foundThis = true;
                                  break;
                                }
                            }

                          if (false == foundThis && selectionSteps.Steps[i].LanguageSteps != null) {
                              for (int a=0; a<selectionSteps.Steps[i].LanguageSteps.Count; a++) {
                                  for (int p=0; p<contentIds.Count; p++) {
                                      if (selectionSteps.Steps[i].LanguageSteps[a].ContentId == contentIds[p] + selectionSteps.IdMin) {
                                          pIndexes.Add(i);
                                          pNumbers.Add(selectionSteps.Steps[i].Number);
                                          foundThis = true;
                                          break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
          catch (Exception ex) {
              ret = RetCodes.Ok;
            }

          return ret;
        }


        /// <summary>
        /// The four picture wrappers each run the full scan over ids 0 to int.MaxValue and keep one
        /// of the four lists. An entry with a negative Id therefore never appears in them.
        /// </summary>
        public List<string> GetUniquePicturesFileDefinitionNames()
        {
          List<string> retDefinitionNames = new List<string>();
          List<string> retNames           = new List<string>();
          List<int>    retIds             = new List<int>();
          List<long>   retSizes           = new List<long>();

          if (RetCodes.Ok != GetUniquePicturesFiles(0, int.MaxValue, out retDefinitionNames, out retNames, out retIds, out retSizes)) {
              retDefinitionNames = null;
            }

          return retDefinitionNames;
        }


        public List<string> GetUniquePicturesFileFullnames()
        {
          List<string> retDefinitionNames = new List<string>();
          List<string> retNames           = new List<string>();
          List<int>    retIds             = new List<int>();
          List<long>   retSizes           = new List<long>();

          if (RetCodes.Ok != GetUniquePicturesFiles(0, int.MaxValue, out retDefinitionNames, out retNames, out retIds, out retSizes)) {
              retNames = null;
            }

          return retNames;
        }


        public List<int> GetUniquePicturesFileIds()
        {
          List<string> retDefinitionNames = new List<string>();
          List<string> retNames           = new List<string>();
          List<int>    retIds             = new List<int>();
          List<long>   retSizes           = new List<long>();

          if (RetCodes.Ok != GetUniquePicturesFiles(0, int.MaxValue, out retDefinitionNames, out retNames, out retIds, out retSizes)) {
              retIds = null;
            }

          return retIds;
        }


        public List<long> GetUniquePicturesFileSizes()
        {
          List<string> retDefinitionNames = new List<string>();
          List<string> retNames           = new List<string>();
          List<int>    retIds             = new List<int>();
          List<long>   retSizes           = new List<long>();

          if (RetCodes.Ok != GetUniquePicturesFiles(0, int.MaxValue, out retDefinitionNames, out retNames, out retIds, out retSizes)) {
              retSizes = null;
            }

          return retSizes;
        }


        /// <summary>
        /// For pictures with Id in pMinId..pMaxId inclusive, returns one entry per
        /// DefinitionFileName, compared case-insensitively through ToUpper, keeping the first
        /// picture seen for each name. Pictures with an empty DefinitionFileName are skipped.
        /// Example: "A.jpg" with id 1, "a.JPG" with id 2 and "" with id 3 give one entry, for id 1.
        /// </summary>
        public RetCodes GetUniquePicturesFiles(int pMinId, int pMaxId, out List<string> pDefinitionNames, out List<string> pFullNames, out List<int> pIds, out List<long> pSizes)
        {
          RetCodes    ret = RetCodes.Ok;
          bool        alreadySet = false;

          pDefinitionNames  = new List<string>();
          pFullNames        = new List<string>();
          pIds              = new List<int>();
          pSizes            = new List<long>();

          try {
              if (pictures != null && pictures.Pictures != null) {
                  for (int i=0; i<pictures.Pictures.Count; i++) {
                      if (pMinId <= pictures.Pictures[i].Id && pictures.Pictures[i].Id <= pMaxId) {
                          alreadySet = false;

                          for (int x=0; x<pDefinitionNames.Count; x++) {
                              if (pictures.Pictures[i].DefinitionFileName.ToUpper() == pDefinitionNames[x].ToUpper() && pictures.Pictures[i].DefinitionFileName != "") {
                                  alreadySet = true;
                                  break;
                                }
                            }

                          if (false == alreadySet && pictures.Pictures[i].DefinitionFileName != "") {
                              pDefinitionNames.Add(pictures.Pictures[i].DefinitionFileName);
                              pFullNames.Add(pictures.Pictures[i].FullFileName);
                              pIds.Add(pictures.Pictures[i].Id);
                              pSizes.Add(pictures.Pictures[i].BytesOnDisk);
                            }
                        }
                    }
                }

              // The four lists are filled together, so they are either all null or all non-null
              // with equal counts.
              if (pDefinitionNames.Count == 0) {
                  pDefinitionNames = null;
                }

              if (pFullNames.Count == 0) {
                  pFullNames = null;
                }

              if (pIds.Count == 0) {
                  pIds = null;
                }

              if (pSizes.Count == 0) {
                  pSizes = null;
                }
            }
          catch (Exception ex) {
              ret = GigaTouchGlobal.WriteException(ex);
            }

          return ret;
        }


        /// <summary>
        /// The four animation wrappers work like the picture ones: ids 0 to int.MaxValue, one list
        /// kept, null on failure or when empty.
        /// </summary>
        public List<string> GetUniqueAnimationsFileDefinitionNames()
        {
          List<string> retDefinitionNames = new List<string>();
          List<string> retNames           = new List<string>();
          List<int>    retIds             = new List<int>();
          List<long>   retSizes           = new List<long>();

          if (RetCodes.Ok != GetUniqueAnimationsFiles(0, int.MaxValue, out retDefinitionNames, out retNames, out retIds, out retSizes)) {
              retDefinitionNames = null;
            }

          return retDefinitionNames;
        }


        public List<string> GetUniqueAnimationsFileFullnames()
        {
          List<string> retDefinitionNames = new List<string>();
          List<string> retNames           = new List<string>();
          List<int>    retIds             = new List<int>();
          List<long>   retSizes           = new List<long>();

          if (RetCodes.Ok != GetUniqueAnimationsFiles(0, int.MaxValue, out retDefinitionNames, out retNames, out retIds, out retSizes)) {
              retNames = null;
            }

          return retNames;
        }


        public List<int> GetUniqueAnimationsFileIds()
        {
          List<string> retDefinitionNames = new List<string>();
          List<string> retNames           = new List<string>();
          List<int>    retIds             = new List<int>();
          List<long>   retSizes           = new List<long>();

          if (RetCodes.Ok != GetUniqueAnimationsFiles(0, int.MaxValue, out retDefinitionNames, out retNames, out retIds, out retSizes)) {
              retIds = null;
            }

          return retIds;
        }


        public List<long> GetUniqueAnimationsFileSizes()
        {
          List<string> retDefinitionNames = new List<string>();
          List<string> retNames           = new List<string>();
          List<int>    retIds             = new List<int>();
          List<long>   retSizes           = new List<long>();

          if (RetCodes.Ok != GetUniqueAnimationsFiles(0, int.MaxValue, out retDefinitionNames, out retNames, out retIds, out retSizes)) {
              retSizes = null;
            }

          return retSizes;
        }


        /// <summary>
        /// Same rules as GetUniquePicturesFiles, applied to animations: the Id range check,
        /// de-duplication by DefinitionFileName ignoring case, skipping empty names, and null for
        /// empty lists.
        /// </summary>
        public RetCodes GetUniqueAnimationsFiles(int pMinId, int pMaxId, out List<string> pDefinitionNames, out List<string> pFullNames, out List<int> pIds, out List<long> pSizes)
        {
          RetCodes    ret = RetCodes.Ok;
          bool        alreadySet = false;

          pDefinitionNames  = new List<string>();
          pFullNames        = new List<string>();
          pIds              = new List<int>();
          pSizes            = new List<long>();

          try {
              if (animations != null && animations.Animations != null) {
                  for (int i=0; i<animations.Animations.Count; i++) {
                      if (pMinId <= animations.Animations[i].Id && animations.Animations[i].Id <= pMaxId) {
                          alreadySet = false;

                          for (int x=0; x<pDefinitionNames.Count; x++) {
                              if (animations.Animations[i].DefinitionFileName.ToUpper() == pDefinitionNames[x].ToUpper() && animations.Animations[i].DefinitionFileName != "") {
                                  alreadySet = true;
                                  break;
                                }
                            }

                          if (false == alreadySet && animations.Animations[i].DefinitionFileName != "") {
                              pDefinitionNames.Add(animations.Animations[i].DefinitionFileName);
                              pFullNames.Add(animations.Animations[i].FullFileName);
                              pIds.Add(animations.Animations[i].Id);
                              pSizes.Add(animations.Animations[i].BytesOnDisk);
                            }
                        }
                    }
                }

              if (pDefinitionNames.Count == 0) {
                  pDefinitionNames = null;
                }

              if (pFullNames.Count == 0) {
                  pFullNames = null;
                }

              if (pIds.Count == 0) {
                  pIds = null;
                }

              if (pSizes.Count == 0) {
                  pSizes = null;
                }
            }
          catch (Exception ex) {
              ret = GigaTouchGlobal.WriteException(ex);
            }

          return ret;
        }


        /// <summary>
        /// Returns the animations (if pAllowVideos) and then the pictures (if pAllowPictures) with
        /// Id in pIdMin..pIdMax inclusive. Only the first entry per Name_ext is kept, compared
        /// exactly and across both kinds, so an animation hides a picture with the same Name_ext.
        /// Never returns null.
        /// </summary>
        public List<XmlPlaylists_Media> GetMediaDefinitions(int pIdMin, int pIdMax, bool pAllowVideos, bool pAllowPictures)
        {
          List<XmlPlaylists_Media> ret = null;
          bool insertThis = false;

          ret = new List<XmlPlaylists_Media>();

          if (pAllowVideos && animations != null && animations.Animations != null) {
              for (int i=0; i<animations.Animations.Count; i++) {
                  insertThis = true;

                  if (animations.Animations[i].Id >= pIdMin && animations.Animations[i].Id <= pIdMax) {
                      for (int x=0; x<ret.Count; x++) {
                          if (ret[x].Name_ext == animations.Animations[i].Name_ext) {
                              insertThis = false;
                              break;
                            }
                        }

                      if (insertThis) {
                          ret.Add(animations.Animations[i]);
                        }
                    }
                }
            }

          if (pAllowPictures && pictures != null && pictures.Pictures != null) {
              for (int i=0; i<pictures.Pictures.Count; i++) {
                  insertThis = true;

                  if (pictures.Pictures[i].Id >= pIdMin && pictures.Pictures[i].Id <= pIdMax) {
                      for (int x=0; x<ret.Count; x++) {
                          if (ret[x].Name_ext == pictures.Pictures[i].Name_ext) {
                              insertThis = false;
                              break;
                            }
                        }

                      if (insertThis) {
                          ret.Add(pictures.Pictures[i]);
                        }
                    }
                }
            }

          return ret;
        }


        /// <summary>
        /// Unlike the per-kind wrappers, these four return empty lists rather than null when
        /// nothing is found, because GetUniqueFiles always outputs non-null lists. They return null
        /// only when its code is not Ok.
        /// </summary>
        public List<string> GetUniqueFileDefinitionNames()
        {
          List<string> retDefinitionNames = new List<string>();
          List<string> retNames           = new List<string>();
          List<int>    retIds             = new List<int>();
          List<long>   retSizes           = new List<long>();

          if (RetCodes.Ok != GetUniqueFiles(out retDefinitionNames, out retNames, out retIds, out retSizes)) {
              retDefinitionNames = null;
            }

          return retDefinitionNames;
        }


        public List<string> GetUniqueFileFullnames()
        {
          List<string> retDefinitionNames = new List<string>();
          List<string> retNames           = new List<string>();
          List<int>    retIds             = new List<int>();
          List<long>   retSizes           = new List<long>();

          if (RetCodes.Ok != GetUniqueFiles(out retDefinitionNames, out retNames, out retIds, out retSizes)) {
              retNames = null;
            }

          return retNames;
        }


        public List<int> GetUniqueFileIds()
        {
          List<string> retDefinitionNames = new List<string>();
          List<string> retNames           = new List<string>();
          List<int>    retIds             = new List<int>();
          List<long>   retSizes           = new List<long>();

          if (RetCodes.Ok != GetUniqueFiles(out retDefinitionNames, out retNames, out retIds, out retSizes)) {
              retIds = null;
            }

          return retIds;
        }


        public List<long> GetUniqueFileSizes()
        {
          List<string> retDefinitionNames = new List<string>();
          List<string> retNames           = new List<string>();
          List<int>    retIds             = new List<int>();
          List<long>   retSizes           = new List<long>();

          if (RetCodes.Ok != GetUniqueFiles(out retDefinitionNames, out retNames, out retIds, out retSizes)) {
              retSizes = null;
            }

          return retSizes;
        }


        /// <summary>
        /// Keeps only the full names and ids; the definition names and sizes go to locals and are
        /// dropped.
        /// </summary>
        public RetCodes GetUniqueFiles(out List<string> pFullNames, out List<int> pIds)
        {
          List<string> dummy1 = new List<string>();
          List<long> dummy2   = new List<long>();

          pFullNames = new List<string>();
          pIds       = new List<int>();

          return GetUniqueFiles(out dummy1, out pFullNames, out pIds, out dummy2);
        }


        /// <summary>
        /// Appends the unique pictures, then the unique animations, into four parallel lists.
        /// Uniqueness holds only within each kind, so a picture and an animation with the same
        /// DefinitionFileName both appear. The animations are not read when the picture pass
        /// returns a non-Ok code.
        /// </summary>
        public RetCodes GetUniqueFiles(out List<string> pDefinitionNames, out List<string> pFullNames, out List<int> pIds, out List<long> pSizes)
        {
          RetCodes    ret = RetCodes.Ok;

          List<string> retDefinitionNames = new List<string>();
          List<string> retNames           = new List<string>();
          List<int>    retIds             = new List<int>();
          List<long>   retSizes           = new List<long>();

          pDefinitionNames  = new List<string>();
          pFullNames        = new List<string>();
          pIds              = new List<int>();
          pSizes            = new List<long>();

          try {
              ret = GetUniquePicturesFiles(0, int.MaxValue, out retDefinitionNames, out retNames, out retIds, out retSizes);
              if (RetCodes.Ok == ret) {
                  if (retDefinitionNames != null) {
                      pDefinitionNames.AddRange(retDefinitionNames);
                    }

                  if (retNames != null) {
                      pFullNames.AddRange(retNames);
                    }

                  if (retIds != null) {
                      pIds.AddRange(retIds);
                    }

                  if (retSizes != null) {
                      pSizes.AddRange(retSizes);
                    }
                }

              if (RetCodes.Ok == ret) {
                  ret = GetUniqueAnimationsFiles(0, int.MaxValue, out retDefinitionNames, out retNames, out retIds, out retSizes);
                }

              if (RetCodes.Ok == ret) {
                  if (retDefinitionNames != null) {
                      pDefinitionNames.AddRange(retDefinitionNames);
                    }

                  if (retNames != null) {
                      pFullNames.AddRange(retNames);
                    }

                  if (retIds != null) {
                      pIds.AddRange(retIds);
                    }

                  if (retSizes != null) {
                      pSizes.AddRange(retSizes);
                    }
                }
            }
          catch (Exception ex) {
              ret = GigaTouchGlobal.WriteException(ex);
            }

          return ret;
        }


        /// <summary>
        /// Adds up BytesOnDisk over the unique pictures and the unique animations, one entry per
        /// DefinitionFileName within each kind. It returns 0 when steps is null or nothing is
        /// found. Example: two pictures sharing one name at 1000 bytes each plus one 500-byte
        /// animation total 1500.
        /// </summary>
        public long GetCompleteSize()
        {
          long ret = 0;
          List<long> sizes = null;

          if (steps != null) {
              sizes = GetUniquePicturesFileSizes();
              if (sizes != null) {
                  for (int i=0; i<sizes.Count; i++) {
                      ret += sizes[i];
                    }
                }

              sizes = GetUniqueAnimationsFileSizes();
              if (sizes != null) {
                  for (int i=0; i<sizes.Count; i++) {
                      ret += sizes[i];
                    }
                }
            }

          return ret;
        }


        /// <summary>
        /// Removes the step at list position pStepId. That step and every later one have ContentId
        /// and Number lowered by one before the removal. Media ids above the freed id in the same
        /// band are then lowered through DecreaseContentIds. Nothing happens when pStepId is not
        /// below the step count, and the value must not be negative.
        /// </summary>
        public void RemoveStep(int pStepId)
        {
          int freedContentId = -1;
          int iMin = -1, iMax = -1;
          int langIndex = 0;
          int langOffset = 0;

          if (steps != null && steps.Steps != null && pStepId < steps.Steps.Count) {
              // freedContentId is taken before the loop below lowers this step's ContentId.
              freedContentId = steps.Steps[pStepId].ContentId + steps.IdMin;

              for (int i=pStepId; i<steps.Steps.Count; i++) {
                  steps.Steps[i].ContentId--;
                  steps.Steps[i].Number--;
                }

              steps.Steps.RemoveAt(pStepId);

              // When pStepId lies within selectionSteps' IdMin..IdMax, the band limits and offset
              // come from selectionSteps. Otherwise iMin stays -1 and the check below falls back
              // to the main steps.
              if (selectionSteps != null && pStepId >= selectionSteps.IdMin && pStepId <= selectionSteps.IdMax) {
                  iMin = selectionSteps.IdMin;
                  iMax = selectionSteps.IdMax;

                  // The band index uses integer division. Example: freedContentId 152, IdMin 100
                  // and LanguageStepContentOffset 50 give 52 / 50 = 1, so ids 150 to 199 form its
                  // band.
                  langIndex = ((freedContentId - iMin) / selectionSteps.LanguageStepContentOffset);
                  langOffset = selectionSteps.LanguageStepContentOffset;
                }

              if (iMin == -1 || iMax == -1) {
                  iMin = steps.IdMin;
                  iMax = steps.IdMax;

                  langIndex = ((freedContentId - iMin) / steps.LanguageStepContentOffset);
                  langOffset = steps.LanguageStepContentOffset;
                }

              DecreaseContentIds(freedContentId, iMin, iMax, langIndex, langOffset);
            }
        }


        /// <summary>
        /// Lowers by one the Id of each animation and picture that is above pLimit, within
        /// pMin..pMax, and in band langIndex, where the band is (Id - pMin) / pLangOffset with
        /// integer division. Example: pLimit 152, pMin 100, pMax 299, offset 50 and langIndex 1
        /// lower ids 153 to 199. Id 152 itself and ids 200 to 299 stay.
        /// </summary>
        public void DecreaseContentIds(int pLimit, int pMin, int pMax, int langIndex, int pLangOffset)
        {
          if (animations != null && animations.Animations != null) {
              for (int i=0; i<animations.Animations.Count; i++) {
                  if (animations.Animations[i].Id >= pMin && animations.Animations[i].Id > pLimit && animations.Animations[i].Id <= pMax && ((animations.Animations[i].Id - pMin) / pLangOffset) == langIndex) {
                      animations.Animations[i].Id--;
                    }
                }
            }

          if (pictures != null && pictures.Pictures != null) {
              for (int i=0; i<pictures.Pictures.Count; i++) {
                  if (pictures.Pictures[i].Id >= pMin && pictures.Pictures[i].Id > pLimit && pictures.Pictures[i].Id <= pMax && ((pictures.Pictures[i].Id - pMin) / pLangOffset) == langIndex) {
                      pictures.Pictures[i].Id--;
                    }
                }
            }
        }
      }
  }
