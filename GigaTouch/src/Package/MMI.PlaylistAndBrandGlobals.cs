/*
 * Exposes the playlist and brand settings of the MMI package as properties over one global
 * key/value store, read with GetGlobals_String and GetGlobals_Int and written with SetGlobals.
 * Each scalar setting maps to one key. Each list setting is kept as a comma-separated string: a
 * public *String property owns the key, and a list property converts every item through
 * ConversionManager, "T"/"F" flags or int parsing, sometimes shifted by a base id. The
 * selection-play strings and BrandSelectionToPictureString are spread over numbered keys named
 * NameiiiTojjj, one fixed-size segment each, and are read back by joining consecutive segments
 * until one reads empty. The Playlist4 screen and box ids share their storage with Playlist3, and
 * the HasPlaylist_* checks query the loaded playlistsXml through GetPlaylist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Windows;
using GigaTouch.GTGlobal;
using static GigaTouch.Editors.editorPlaylists;
using System.Windows.Forms;
using GigaTouch.XmlConversion;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        //'''''''''''''''''''''''''''''''''''' PLAYLIST 2
        private List<bool> Playlist2Sound
        {
            // Decodes Playlist2SoundString into one bool per non-empty comma item, converting the
            // first character of each item with ConversionManager.MediaSoundFromChar; when nothing
            // is stored the result is an empty list, never null.
            get
            {
                List<bool> retVal = null;
                string s = this.Playlist2SoundString;
                string[] st = null;

                // Splitting happens only when something is stored; otherwise st stays null and the
                // loop is skipped, leaving the empty list.
                if (s != "")
                    st = s.Split(',');
                retVal = new List<bool>();
                if (st is object)
                {
                    for (int i = 0, loopTo = st.Length - 1; i <= loopTo; i++)
                    {
                        // Skips empty items such as those from ",," or a trailing comma, so
                        // ToCharArray()[0] always has a character; any characters after the first
                        // in an item are ignored.
                        if (st[i] != "")
                            retVal.Add(ConversionManager.MediaSoundFromChar(st[i].ToCharArray()[0]));
                    }
                }
                return retVal;
            }

            // Encodes each flag with ConversionManager.MediaSoundToChar and joins them with
            // commas; a null or empty list stores the empty string.
            set
            {
                var s = "";
                if (value is object)
                {
                    for (int i = 0, loopTo = value.Count - 1; i <= loopTo; i++)
                    {
                        // The separator goes before every item but the first, so two items give
                        // "x,y" with no leading or trailing comma.
                        if (s != "")
                            s += ",";
                        s += ConversionManager.MediaSoundToChar(value[i]);
                    }
                }

                this.Playlist2SoundString = s;
            }
        }

        /// <summary>
        /// Exposes the raw flag text, so anyone writing it directly must keep the comma-separated
        /// T/F form that Playlist2SoundGTReadOnly parses.
        /// </summary>
        public string Playlist2SoundGTReadOnlyString
        {
            get
            {
                return GetGlobals_String("Playlist2SoundGTReadOnly");
            }

            set
            {
                SetGlobals("Playlist2SoundGTReadOnly", value);
            }
        }

        private List<bool> Playlist2SoundGTReadOnly
        {
            // Flags are parsed case-insensitively: an item equal to "T" or "t" is true and any
            // other non-empty item, "F" or anything else, is false. Example: "T,f,,t" gives [true,
            // false, true]. Unlike Playlist2Sound, an empty result is turned into null, so callers
            // must handle null.
            get
            {
                List<bool> retVal = null;
                string s = this.Playlist2SoundGTReadOnlyString;
                string[] st = null;

                if (s != "")
                    st = s.Split(',');
                retVal = new List<bool>();
                if (st is object)
                {
                    for (int i = 0, loopTo = st.Length - 1; i <= loopTo; i++)
                    {
                        if (st[i] != "")
                            retVal.Add(st[i].ToUpper() == "T");
                    }
                }
                if (retVal.Count == 0)
                    retVal = null;
                return retVal;
            }

            // Writes "T" or "F" per element, comma-joined; null or an empty list stores "", which
            // the getter then returns as null.
            set
            {
                var s = "";
                if (value is object)
                {
                    for (int i = 0, loopTo = value.Count - 1; i <= loopTo; i++)
                    {
                        if (s != "")
                            s += ",";
                        s += value[i] ? "T" : "F";
                    }
                }

                this.Playlist2SoundGTReadOnlyString = s;
            }
        }
        /// <summary>
        /// Playlist2Path and the three id properties below pass values straight to and from their
        /// same-named keys, with no conversion or range check.
        /// </summary>
        public string Playlist2Path
        {
            get
            {
                return GetGlobals_String("Playlist2Path");
            }

            set
            {
                SetGlobals("Playlist2Path", value);
            }
        }

        public int Playlist2ScreenId
        {
            get
            {
                return GetGlobals_Int("Playlist2ScreenId");
            }

            set
            {
                SetGlobals("Playlist2ScreenId", value);
            }
        }

        public int Playlist2PictureBoxId
        {
            get
            {
                return GetGlobals_Int("Playlist2PictureBoxId");
            }

            set
            {
                SetGlobals("Playlist2PictureBoxId", value);
            }
        }

        public int Playlist2AnimationBoxId
        {
            get
            {
                return GetGlobals_Int("Playlist2AnimationBoxId");
            }

            set
            {
                SetGlobals("Playlist2AnimationBoxId", value);
            }
        }
        //'''''''''''''''''''''''''''''''''''''' PLAYLIST 3
        public int Playlist3IdMin
        {
            // Base id for Playlist3Id: the getter adds it to each stored entry and the setter
            // subtracts it, so changing it shifts the meaning of every id already stored.
            get
            {
                return GetGlobals_Int("Playlist3IdMin");
            }

            set
            {
                SetGlobals("Playlist3IdMin", value);
            }
        }

        /// <summary>
        /// Stored as its own key; the Playlist3Id conversions use only Playlist3IdMin, not this
        /// value.
        /// </summary>
        public int Playlist3IdMax
        {
            get
            {
                return GetGlobals_Int("Playlist3IdMax");
            }

            set
            {
                SetGlobals("Playlist3IdMax", value);
            }
        }

        /// <summary>
        /// The key keeps the spelling "Lenght" of the property name; renaming the property must
        /// leave the key string as it is, or reads and writes go to a different key.
        /// </summary>
        public int Playlist3Lenght
        {
            get
            {
                return GetGlobals_Int("Playlist3Lenght");
            }

            set
            {
                SetGlobals("Playlist3Lenght", value);
            }
        }

        /// <summary>
        /// Same "Lenght" spelling in the key as Playlist3Lenght; the key string, not the property
        /// name, decides which value is stored.
        /// </summary>
        public int Playlist3MaxLenght
        {
            get
            {
                return GetGlobals_Int("Playlist3MaxLenght");
            }

            set
            {
                SetGlobals("Playlist3MaxLenght", value);
            }
        }

        /// <summary>
        /// Plain integer key; the entries of Playlist3Time are not compared with it anywhere in
        /// this code.
        /// </summary>
        public int Playlist3TimeLimit
        {
            get
            {
                return GetGlobals_Int("Playlist3TimeLimit");
            }

            set
            {
                SetGlobals("Playlist3TimeLimit", value);
            }
        }

        /// <summary>
        /// Holds one character per entry, comma-separated, which Playlist3Type converts with
        /// MediaTypeCharToEnum and MediaTypeEnumToChar.
        /// </summary>
        public string Playlist3TypeString
        {
            get
            {
                return GetGlobals_String("Playlist3Type");
            }

            set
            {
                SetGlobals("Playlist3Type", value);
            }
        }

        private List<GigaTouchGlobal.MediaType> Playlist3Type
        {
            // Returns an empty list, not null, when nothing is stored; each non-empty item
            // contributes only its first character, so an item "AB" reads the same as "A".
            get
            {
                List<GigaTouchGlobal.MediaType> retVal = null;
                string s = this.Playlist3TypeString;
                string[] st = null;

                if (s != "")
                    st = s.Split(',');
                retVal = new List<GigaTouchGlobal.MediaType>();
                if (st is object)
                {
                    for (int i = 0, loopTo = st.Length - 1; i <= loopTo; i++)
                    {
                        if (st[i] != "")
                            retVal.Add(ConversionManager.MediaTypeCharToEnum(st[i].ToCharArray()[0]));
                    }
                }
                return retVal;
            }


            // Rewrites the whole stored string from the list, one character per enum value joined
            // by commas; a null list stores "".
            set
            {
                var s = "";
                if (value is object)
                {
                    for (int i = 0, loopTo = value.Count - 1; i <= loopTo; i++)
                    {
                        if (s != "")
                            s += ",";
                        s += ConversionManager.MediaTypeEnumToChar(value[i]);
                    }
                }

                this.Playlist3TypeString = s;
            }
        }

        /// <summary>
        /// Flag string kept parallel to Playlist3TypeString and parsed by Playlist3TypeGTReadOnly.
        /// </summary>
        public string Playlist3TypeGTReadOnlyString
        {
            get
            {
                return GetGlobals_String("Playlist3TypeGTReadOnly");
            }

            set
            {
                SetGlobals("Playlist3TypeGTReadOnly", value);
            }
        }

        private List<bool> Playlist3TypeGTReadOnly
        {
            // Same T/F parsing as Playlist2SoundGTReadOnly: case-insensitive "T" is true, any
            // other non-empty item is false, and an empty result is returned as null.
            get
            {
                List<bool> retVal = null;
                string s = this.Playlist3TypeGTReadOnlyString;
                string[] st = null;

                if (s != "")
                    st = s.Split(',');
                retVal = new List<bool>();
                if (st is object)
                {
                    for (int i = 0, loopTo = st.Length - 1; i <= loopTo; i++)
                    {
                        if (st[i] != "")
                            retVal.Add(st[i].ToUpper() == "T");
                    }
                }
                if (retVal.Count == 0)
                    retVal = null;
                return retVal;
            }

            // Writes "T"/"F" per element; null or empty input stores "", read back as null.
            set
            {
                var s = "";
                if (value is object)
                {
                    for (int i = 0, loopTo = value.Count - 1; i <= loopTo; i++)
                    {
                        if (s != "")
                            s += ",";
                        s += value[i] ? "T" : "F";
                    }
                }

                this.Playlist3TypeGTReadOnlyString = s;
            }
        }

        /// <summary>
        /// Holds ids relative to Playlist3IdMin, not absolute ids; use Playlist3Id to get or set
        /// absolute values.
        /// </summary>
        public string Playlist3IdString
        {
            get
            {
                return GetGlobals_String("Playlist3Id");
            }

            set
            {
                SetGlobals("Playlist3Id", value);
            }
        }

        private List<int> Playlist3Id
        {
            // Adds Playlist3IdMin to each parsed item, so with Playlist3IdMin = 100 the stored
            // "0,5" reads as [100, 105]. Playlist3IdMin is fetched from the store again for every
            // item. int.Parse throws FormatException on a non-numeric item and OverflowException
            // outside the int range; nothing stored gives an empty list.
            get
            {
                List<int> retVal = null;
                string s = this.Playlist3IdString;
                string[] st = null;

                if (s != "")
                    st = s.Split(',');
                retVal = new List<int>();
                if (st is object)
                {
                    for (int i = 0, loopTo = st.Length - 1; i <= loopTo; i++)
                    {
                        if (st[i] != "")
                            retVal.Add(int.Parse(st[i]) + Playlist3IdMin);
                    }
                }
                return retVal;
            }

            set
            {
                // Builds the relative comma string; Playlist3IdMin is read again for each
                // comparison and subtraction.
                var s = "";
                if (value is object)
                {
                    for (int i = 0, loopTo = value.Count - 1; i <= loopTo; i++)
                    {
                        if (s != "")
                            s += ",";
                        // Only ids at or above Playlist3IdMin are made relative; a smaller id is
                        // written unchanged. With Playlist3IdMin = 100, [105, 7] is written as
                        // "5,7".
                        if (value[i] < Playlist3IdMin)
                        {
                            s += value[i].ToString();
                        }
                        else
                            s += (value[i] - Playlist3IdMin).ToString();
                    }
                }

                this.Playlist3IdString = s;
            }
        }

        /// <summary>
        /// Flag string parallel to Playlist3IdString, parsed by Playlist3IdGTReadOnly.
        /// </summary>
        public string Playlist3IdGTReadOnlyString
        {
            get
            {
                return GetGlobals_String("Playlist3IdGTReadOnly");
            }

            set
            {
                SetGlobals("Playlist3IdGTReadOnly", value);
            }
        }

        private List<bool> Playlist3IdGTReadOnly
        {
            // Case-insensitive "T" gives true, any other non-empty item false; an empty result is
            // returned as null.
            get
            {
                List<bool> retVal = null;
                string s = this.Playlist3IdGTReadOnlyString;
                string[] st = null;

                if (s != "")
                    st = s.Split(',');
                retVal = new List<bool>();
                if (st is object)
                {
                    for (int i = 0, loopTo = st.Length - 1; i <= loopTo; i++)
                    {
                        if (st[i] != "")
                            retVal.Add(st[i].ToUpper() == "T");
                    }
                }
                if (retVal.Count == 0)
                    retVal = null;
                return retVal;
            }

            // Writes "T"/"F" per element; null or empty input stores "".
            set
            {
                var s = "";
                if (value is object)
                {
                    for (int i = 0, loopTo = value.Count - 1; i <= loopTo; i++)
                    {
                        if (s != "")
                            s += ",";
                        s += value[i] ? "T" : "F";
                    }
                }

                this.Playlist3IdGTReadOnlyString = s;
            }
        }

        /// <summary>
        /// Absolute integers; unlike Playlist3IdString no base is added or removed.
        /// </summary>
        public string Playlist3TimeString
        {
            get
            {
                return GetGlobals_String("Playlist3Time");
            }

            set
            {
                SetGlobals("Playlist3Time", value);
            }
        }

        private List<int> Playlist3Time
        {
            // Parses each non-empty item as an int with no offset; nothing stored gives an empty
            // list, and a non-numeric or out-of-range item makes int.Parse throw.
            get
            {
                List<int> retVal = null;
                string s = this.Playlist3TimeString;
                string[] st = null;

                if (s != "")
                    st = s.Split(',');
                retVal = new List<int>();
                if (st is object)
                {
                    for (int i = 0, loopTo = st.Length - 1; i <= loopTo; i++)
                    {
                        if (st[i] != "")
                            retVal.Add(int.Parse(st[i]));
                    }
                }
                return retVal;
            }

            set
            {
                var s = "";
                if (value is object)
                {
                    for (int i = 0, loopTo = value.Count - 1; i <= loopTo; i++)
                    {
                        if (s != "")
                            s += ",";
                        // Appending an int to a string uses its decimal text, so [5, 10] is
                        // written as "5,10".
                        s += value[i];
                    }
                }

                this.Playlist3TimeString = s;
            }
        }

        /// <summary>
        /// Flag string parallel to Playlist3TimeString, parsed by Playlist3TimeGTReadOnly.
        /// </summary>
        public string Playlist3TimeGTReadOnlyString
        {
            get
            {
                return GetGlobals_String("Playlist3TimeGTReadOnly");
            }

            set
            {
                SetGlobals("Playlist3TimeGTReadOnly", value);
            }
        }

        private List<bool> Playlist3TimeGTReadOnly
        {
            // Same T/F parsing: case-insensitive "T" is true, other non-empty items false, empty
            // result null.
            get
            {
                List<bool> retVal = null;
                string s = this.Playlist3TimeGTReadOnlyString;
                string[] st = null;

                if (s != "")
                    st = s.Split(',');
                retVal = new List<bool>();
                if (st is object)
                {
                    for (int i = 0, loopTo = st.Length - 1; i <= loopTo; i++)
                    {
                        if (st[i] != "")
                            retVal.Add(st[i].ToUpper() == "T");
                    }
                }
                if (retVal.Count == 0)
                    retVal = null;
                return retVal;
            }

            // Writes "T"/"F" per element; null or empty input stores "".
            set
            {
                var s = "";
                if (value is object)
                {
                    for (int i = 0, loopTo = value.Count - 1; i <= loopTo; i++)
                    {
                        if (s != "")
                            s += ",";
                        s += value[i] ? "T" : "F";
                    }
                }

                this.Playlist3TimeGTReadOnlyString = s;
            }
        }

        /// <summary>
        /// Same one-character-per-entry encoding as Playlist2SoundString.
        /// </summary>
        public string Playlist3SoundString
        {
            get
            {
                return GetGlobals_String("Playlist3Sound");
            }

            set
            {
                SetGlobals("Playlist3Sound", value);
            }
        }

        private List<bool> Playlist3Sound
        {
            // Same decoding as Playlist2Sound; returns an empty list, not null, when nothing is
            // stored.
            get
            {
                List<bool> retVal = null;
                string s = this.Playlist3SoundString;
                string[] st = null;

                if (s != "")
                    st = s.Split(',');
                retVal = new List<bool>();
                if (st is object)
                {
                    for (int i = 0, loopTo = st.Length - 1; i <= loopTo; i++)
                    {
                        if (st[i] != "")
                            retVal.Add(ConversionManager.MediaSoundFromChar(st[i].ToCharArray()[0]));
                    }
                }
                return retVal;
            }

            // Encodes with MediaSoundToChar and comma-joins; null stores "".
            set
            {
                var s = "";
                if (value is object)
                {
                    for (int i = 0, loopTo = value.Count - 1; i <= loopTo; i++)
                    {
                        if (s != "")
                            s += ",";
                        s += ConversionManager.MediaSoundToChar(value[i]);
                    }
                }

                this.Playlist3SoundString = s;
            }
        }

        /// <summary>
        /// Flag string parallel to Playlist3SoundString, parsed by Playlist3SoundGTReadOnly.
        /// </summary>
        public string Playlist3SoundGTReadOnlyString
        {
            get
            {
                return GetGlobals_String("Playlist3SoundGTReadOnly");
            }

            set
            {
                SetGlobals("Playlist3SoundGTReadOnly", value);
            }
        }

        private List<bool> Playlist3SoundGTReadOnly
        {
            // Same T/F parsing: case-insensitive "T" is true, other non-empty items false, empty
            // result null.
            get
            {
                List<bool> retVal = null;
                string s = this.Playlist3SoundGTReadOnlyString;
                string[] st = null;

                if (s != "")
                    st = s.Split(',');
                retVal = new List<bool>();
                if (st is object)
                {
                    for (int i = 0, loopTo = st.Length - 1; i <= loopTo; i++)
                    {
                        if (st[i] != "")
                            retVal.Add(st[i].ToUpper() == "T");
                    }
                }
                if (retVal.Count == 0)
                    retVal = null;
                return retVal;
            }

            // Writes "T"/"F" per element; null or empty input stores "".
            set
            {
                var s = "";
                if (value is object)
                {
                    for (int i = 0, loopTo = value.Count - 1; i <= loopTo; i++)
                    {
                        if (s != "")
                            s += ",";
                        s += value[i] ? "T" : "F";
                    }
                }

                this.Playlist3SoundGTReadOnlyString = s;
            }
        }
        public string Playlist3Path
        {
            get
            {
                return GetGlobals_String("Playlist3Path");
            }

            set
            {
                SetGlobals("Playlist3Path", value);
            }
        }

        /// <summary>
        /// Also read and written through Playlist4ScreenId, so a change here applies to both
        /// playlists.
        /// </summary>
        public int Playlist3ScreenId
        {
            get
            {
                return GetGlobals_Int("Playlist3ScreenId");
            }

            set
            {
                SetGlobals("Playlist3ScreenId", value);
            }
        }

        /// <summary>
        /// Also the storage of Playlist4PictureBoxId; writing either property changes both.
        /// </summary>
        public int Playlist3PictureBoxId
        {
            get
            {
                return GetGlobals_Int("Playlist3PictureBoxId");
            }

            set
            {
                SetGlobals("Playlist3PictureBoxId", value);
            }
        }

        /// <summary>
        /// Also the storage of Playlist4AnimationBoxId; writing either property changes both.
        /// </summary>
        public int Playlist3AnimationBoxId
        {
            get
            {
                return GetGlobals_Int("Playlist3AnimationBoxId");
            }

            set
            {
                SetGlobals("Playlist3AnimationBoxId", value);
            }
        }

        //'''''''''''''''''''''''''''''''''''''' PLAYLIST 4
        public string SelectionPlayString
        {
            // Rebuilds the string from segment keys "SelectionPlay000To(step-1)", then the next
            // range of SELECTION_PLAY_STEP, and so on, stopping at the first segment that reads
            // empty, so the segments must be contiguous from 000. With SELECTION_PLAY_STEP = 4,
            // "a,b,c,d" in SelectionPlay000To003 and "e,f,P,P" in SelectionPlay004To007 join to
            // "a,b,c,d,e,f,P,P", padding included.
            get
            {
                string retVal = "";
                int segmentStart = 0;
                int segmentEnd = segmentStart + SELECTION_PLAY_STEP - 1;
                string tempString = "";
                do
                {
                    tempString = GetGlobals_String("SelectionPlay" + segmentStart.ToString("000") + "To" + segmentEnd.ToString("000"));
                    // A comma goes between segments only when the text so far is non-empty and
                    // does not already end with one; || binds tighter than ?: here, so both tests
                    // choose the empty separator.
                    if (tempString != "")
                        retVal += (retVal.EndsWith(",") || retVal == "" ? "" : ",") + tempString;
                    segmentStart += SELECTION_PLAY_STEP;
                    segmentEnd += SELECTION_PLAY_STEP;
                }
                while (tempString != "");
                // Fallback for values written as one string under the single key "SelectionPlay"
                // rather than as numbered segments.
                if (retVal == "")
                    retVal = GetGlobals_String("SelectionPlay");
                return retVal;
            }

            // Writes value either under the single legacy key or as numbered segments of
            // SELECTION_PLAY_STEP entries; the path depends on how many characters
            // GigaTouchGlobal.SplitChars returns and on StructureVersion.
            set
            {
                List<char> arr = null;
                string byPartStr = "";
                int ii = 0;
                int jj = 0;
                int ph = 0;
                int fd = 0;

                // Splattamento
                arr = GigaTouchGlobal.SplitChars(value);

                // arr holds the characters returned by GigaTouchGlobal.SplitChars; if it is null,
                // nothing at all is written.
                if (arr is object)
                {
                    // Vecchio sistema; package preceedente alla modifica della
                    // lenghezza della stringa di gioco
                    if (arr.Count == SELECTION_PLAY_STEP && !VersionManager.MMIVersionForcesNumberedSelectionPlayVariables(this.StructureVersion))
                    {
                        // Reached when arr has exactly SELECTION_PLAY_STEP characters and
                        // VersionManager.MMIVersionForcesNumberedSelectionPlayVariables is false
                        // for StructureVersion; the unsplit value text is stored under
                        // "SelectionPlay", and no numbered segment is written or cleared.
                        this.SetGlobals("SelectionPlay", value);
                        return;
                    }

                    // Inclusione del limitatore di sicurezza ph<SELECTION_PLAY_STEP
                    do
                    {
                        // ph counts the entries in the current segment, fd indexes arr, and ii/jj
                        // are the first and last index in the current segment's key. The first
                        // pass opens segment 000 with arr[0]; it reads arr[0] without a check, so
                        // arr must hold at least one character.
                        if (ph == 0)
                        {
                            byPartStr = "";
                            ii = 0;
                            jj = ii + SELECTION_PLAY_STEP - 1;
                            byPartStr = arr[fd].ToString();
                            ph = 1;
                        }
                        else if (fd < arr.Count)
                        {
                            // Each fd that is a multiple of the step starts a new segment: the
                            // completed one is saved under its ii/jj key first, then ii and jj
                            // advance by the step. With step 4, fd = 4 saves SelectionPlay000To003
                            // and opens SelectionPlay004To007.
                            if (fd % SELECTION_PLAY_STEP == 0)
                            {
                                // Salvataggio segmento
                                SetGlobals("SelectionPlay" + ii.ToString("000") + "To" + jj.ToString("000"), byPartStr);

                                byPartStr = arr[fd].ToString();
                                ii += SELECTION_PLAY_STEP;
                                jj += SELECTION_PLAY_STEP;
                                ph = 1;
                            }
                            else
                            {
                                // Inside a segment, entries are comma-joined and ph counts them.
                                byPartStr += ("," + arr[fd].ToString());
                                ph += 1;
                            }
                        }
                        else
                        {
                            // Riempimento fino alla fine del segmento
                            byPartStr += ",P";
                            // After arr runs out the loop goes on until ph reaches the step, so
                            // the last segment always holds exactly SELECTION_PLAY_STEP entries.
                            // With step 4 and six characters a..f, the second segment becomes
                            // "e,f,P,P" and the loop ends at fd = 8.
                            ph += 1;
                        }
                        // The loop ends only when both tests fail: no characters remain and the
                        // current segment is full.
                        fd += 1;
                    }
                    while (fd < arr.Count || ph < SELECTION_PLAY_STEP);

                    // Salvataggio ultimo segmento
                    if (byPartStr != "")
                        SetGlobals("SelectionPlay" + ii.ToString("000") + "To" + jj.ToString("000"), byPartStr);

                    // Empties segments left over from an earlier, longer value; without this the
                    // getter would go on joining them after the new last segment.
                    ClearSelectionPlaySegmentsAfter("SelectionPlay", ii, jj);
                }
            }
        }

        /// <summary>
        /// Empties the segments pName + "iiiTojjj" that follow the segment pFirst..pLast, left
        /// from a longer sequence, up to the first empty one.
        /// </summary>
        private void ClearSelectionPlaySegmentsAfter(string pName, int pFirst, int pLast)
        {
            // Starts one step past the segment just written: after SelectionPlay004To007 with step
            // 4 it checks 008To011, then 012To015.
            pFirst += SELECTION_PLAY_STEP;
            pLast += SELECTION_PLAY_STEP;
            // Stops at the first segment that already reads empty, the same stop rule the getters
            // use, so a segment after a gap is left as it is.
            while (GetGlobals_String(pName + pFirst.ToString("000") + "To" + pLast.ToString("000")) != "")
            {
                SetGlobals(pName + pFirst.ToString("000") + "To" + pLast.ToString("000"), "");
                pFirst += SELECTION_PLAY_STEP;
                pLast += SELECTION_PLAY_STEP;
            }
        }

        public System.Collections.Generic.List<ContentConnectionMode> SelectionPlay
        {
            // Splits SelectionPlayString and maps the first character of each non-empty item
            // through ConversionManager.PlaylistSelectionPlayCharToEnum. The padding entries
            // written by the setter are converted too and end up at the end of the list. Returns
            // null, not an empty list, when nothing is stored.
            get
            {
                List<ContentConnectionMode> retVal = null;
                string s = this.SelectionPlayString;
                string[] st = null;

                if (s != "")
                    st = s.Split(',');
                if (st is object)
                {
                    retVal = new List<ContentConnectionMode>();
                    for (int i = 0, loopTo = st.Length - 1; i <= loopTo; i++)
                    {
                        if (st[i] != "")
                            retVal.Add(ConversionManager.PlaylistSelectionPlayCharToEnum(st[i].ToCharArray()[0]));
                    }
                }
                return retVal;
            }


            // Encodes each mode with PlaylistSelectionPlayEnumToChar, joins them with commas and
            // hands the text to SelectionPlayString, whose setter does the segmenting.
            set
            {
                var s = "";
                if (value is object)
                {
                    for (int i = 0, loopTo = value.Count - 1; i <= loopTo; i++)
                    {
                        if (s != "")
                            s += ",";
                        s += ConversionManager.PlaylistSelectionPlayEnumToChar(value[i]);
                    }
                }

                this.SelectionPlayString = s;
            }
        }

        //**************‡*******************(Dispensing playlists)
        public int Playlist4IdMin
        {
            // Playlist4 data lives under "SelectionPlay..." keys rather than "Playlist4..." keys;
            // this one reads and writes "SelectionPlayFirstId".
            get
            {
                return GetGlobals_Int("SelectionPlayFirstId");
            }

            set
            {
                SetGlobals("SelectionPlayFirstId", value);
            }
        }

        public int Playlist4IdMax
        {
            // Derived and read-only: one past the last id, because Playlist4Id runs from
            // Playlist4IdMin to Playlist4IdMin + Playlist4Count - 1. With IdMin 10 and Count 3 the
            // ids are 10, 11, 12 and this returns 13.
            get
            {
                return Playlist4IdMin + Playlist4Count;
            }
        }

        public int Playlist4Count
        {
            // The count also sizes Playlist4Id, Playlist4Time and the default type list built by
            // Playlist4TypeString and Playlist4Type.
            get
            {
                return GetGlobals_Int("SelectionPlayCount");
            }

            set
            {
                SetGlobals("SelectionPlayCount", value);
            }
        }

        private List<int> Playlist4Id
        {
            // Generated, not stored: Playlist4Count consecutive ids starting at Playlist4IdMin; a
            // count of zero or less gives an empty list.
            get
            {
                List<int> retVal = null;
                retVal = new List<int>();
                for (int i = Playlist4IdMin, loopTo = Playlist4IdMin + Playlist4Count - 1; i <= loopTo; i++)
                    retVal.Add(i);

                return retVal;
            }
        }

        private List<int> Playlist4Time
        {
            // One zero per entry, Playlist4Count long; null instead of an empty list when the
            // count is zero or less.
            get
            {
                List<int> retVal = null;
                retVal = new List<int>();
                for (int i = 0, loopTo = Playlist4Count - 1; i <= loopTo; i++)
                    retVal.Add(0);
                if (retVal.Count == 0)
                    retVal = null;
                return retVal;
            }
        }

        public string Playlist4SoundString
        {
            // Same segmented layout as SelectionPlayString, with keys "SelectionPlaySound000To..."
            // and the same stop at the first empty segment.
            get
            {
                string retVal = "";
                int segmentStart = 0;
                int segmentEnd = segmentStart + SELECTION_PLAY_STEP - 1;
                string tempString = "";
                do
                {
                    tempString = GetGlobals_String("SelectionPlaySound" + segmentStart.ToString("000") + "To" + segmentEnd.ToString("000"));
                    if (tempString != "")
                        retVal += (retVal.EndsWith(",") || retVal == "" ? "" : ",") + tempString;
                    segmentStart += SELECTION_PLAY_STEP;
                    segmentEnd += SELECTION_PLAY_STEP;
                }
                while (tempString != "");
                // Falls back to the single legacy key "SelectionPlaySound" when no numbered
                // segment holds anything.
                if (retVal == "")
                    retVal = GetGlobals_String("SelectionPlaySound");
                return retVal;
            }

            // Same segmenting as SelectionPlayString's setter, including the single legacy key
            // when exactly SELECTION_PLAY_STEP characters arrive and StructureVersion does not
            // force numbered keys.
            set
            {
                List<char> arr = null;
                string byPartStr = "";
                int ii = 0;
                int jj = 0;
                int ph = 0;
                int fd = 0;

                // Splattamento
                arr = GigaTouchGlobal.SplitChars(value);

                if (arr is object)
                {
                    // Vecchio sistema; package preceedente alla modifica della
                    // lenghezza della stringa di gioco
                    if (arr.Count == SELECTION_PLAY_STEP && !VersionManager.MMIVersionForcesNumberedSelectionPlayVariables(this.StructureVersion))
                    {
                        // The legacy path stores the unsplit value and leaves any numbered sound
                        // segments as they are.
                        this.SetGlobals("SelectionPlaySound", value);
                        return;
                    }

                    // Inclusione del limitatore di sicurezza ph<SELECTION_PLAY_STEP
                    do
                    {
                        // First pass opens segment 000 with arr[0]; arr must hold at least one
                        // character.
                        if (ph == 0)
                        {
                            byPartStr = "";
                            ii = 0;
                            jj = ii + SELECTION_PLAY_STEP - 1;
                            byPartStr = arr[fd].ToString();
                            ph = 1;
                        }
                        else if (fd < arr.Count)
                        {
                            // A multiple of the step saves the finished segment under its ii/jj
                            // key before opening the next one.
                            if (fd % SELECTION_PLAY_STEP == 0)
                            {
                                // Salvataggio segmento
                                SetGlobals("SelectionPlaySound" + ii.ToString("000") + "To" + jj.ToString("000"), byPartStr);

                                byPartStr = arr[fd].ToString();
                                ii += SELECTION_PLAY_STEP;
                                jj += SELECTION_PLAY_STEP;
                                ph = 1;
                            }
                            else
                            {
                                byPartStr += ("," + arr[fd].ToString());
                                ph += 1;
                            }
                        }
                        else
                        {
                            // Riempimento fino alla fine del segmento
                            byPartStr += ",P";
                            // Sound segments are padded with "P" entries, which Playlist4Sound
                            // then passes to MediaSoundFromChar like any other item.
                            ph += 1;
                        }
                        fd += 1;
                    }
                    while (fd < arr.Count || ph < SELECTION_PLAY_STEP);

                    // Salvataggio ultimo segmento
                    if (byPartStr != "")
                        SetGlobals("SelectionPlaySound" + ii.ToString("000") + "To" + jj.ToString("000"), byPartStr);

                    // Empties leftover sound segments from an earlier, longer value, up to the
                    // first empty one.
                    ClearSelectionPlaySegmentsAfter("SelectionPlaySound", ii, jj);
                }
            }
        }

        private List<bool> Playlist4Sound
        {
            // Decodes Playlist4SoundString the same way as Playlist2Sound, but an empty result
            // becomes null.
            get
            {
                List<bool> retVal = null;
                string s = this.Playlist4SoundString;
                string[] st = null;

                if (s != "")
                    st = s.Split(',');
                retVal = new List<bool>();
                if (st is object)
                {
                    for (int i = 0, loopTo = st.Length - 1; i <= loopTo; i++)
                    {
                        if (st[i] != "")
                            retVal.Add(ConversionManager.MediaSoundFromChar(st[i].ToCharArray()[0]));
                    }
                }
                // per compatibilità e per omissione
                if (retVal.Count == 0)
                    retVal = null;
                return retVal;
            }

            // Encodes with MediaSoundToChar and writes through Playlist4SoundString, so the text
            // is segmented there.
            set
            {
                var s = "";
                if (value is object)
                {
                    for (int i = 0, loopTo = value.Count - 1; i <= loopTo; i++)
                    {
                        if (s != "")
                            s += ",";
                        s += ConversionManager.MediaSoundToChar(value[i]);
                    }
                }

                this.Playlist4SoundString = s;
            }
        }

        public string Playlist4TypeString
        {
            // Segmented under "SelectionPlayType000To..." with the same join and stop rules as the
            // other selection-play strings.
            get
            {
                string retVal = "";
                int segmentStart = 0;
                int segmentEnd = segmentStart + SELECTION_PLAY_STEP - 1;
                string tempString = "";
                do
                {
                    tempString = GetGlobals_String("SelectionPlayType" + segmentStart.ToString("000") + "To" + segmentEnd.ToString("000"));
                    if (tempString != "")
                        retVal += (retVal.EndsWith(",") || retVal == "" ? "" : ",") + tempString;
                    segmentStart += SELECTION_PLAY_STEP;
                    segmentEnd += SELECTION_PLAY_STEP;
                }
                while (tempString != "");
                // Legacy single key "SelectionPlayType" is used only when no numbered segment
                // holds anything.
                if (retVal == "")
                    retVal = GetGlobals_String("SelectionPlayType");
                // When nothing is stored at all and Playlist4Count is positive, a default of one
                // "A" per entry is built, e.g. count 3 gives "A,A,A"; this default is only
                // returned, never written to the store.
                if (retVal == "" && Playlist4Count > 0)
                {
                    for (int i = 0, loopTo = Playlist4Count - 1; i <= loopTo; i++)
                    {
                        if (retVal != "")
                            retVal += ",";
                        retVal += "A";
                    }
                }
                return retVal;
            }

            // Same segmenting as the other selection-play setters, with "A" as the padding entry.
            set
            {
                List<char> arr = null;
                string byPartStr = "";
                int ii = 0;
                int jj = 0;
                int ph = 0;
                int fd = 0;

                // Splattamento
                arr = GigaTouchGlobal.SplitChars(value);

                if (arr is object)
                {
                    // Vecchio sistema; package preceedente alla modifica della
                    // lenghezza della stringa di gioco
                    if (arr.Count == SELECTION_PLAY_STEP && !VersionManager.MMIVersionForcesNumberedSelectionPlayVariables(this.StructureVersion))
                    {
                        this.SetGlobals("SelectionPlayType", value);
                        return;
                    }

                    // Inclusione del limitatore di sicurezza ph<SELECTION_PLAY_STEP
                    do
                    {
                        // First pass opens segment 000 with arr[0]; arr must hold at least one
                        // character.
                        if (ph == 0)
                        {
                            byPartStr = "";
                            ii = 0;
                            jj = ii + SELECTION_PLAY_STEP - 1;
                            byPartStr = arr[fd].ToString();
                            ph = 1;
                        }
                        else if (fd < arr.Count)
                        {
                            if (fd % SELECTION_PLAY_STEP == 0)
                            {
                                // Salvataggio segmento
                                SetGlobals("SelectionPlayType" + ii.ToString("000") + "To" + jj.ToString("000"), byPartStr);

                                byPartStr = arr[fd].ToString();
                                ii += SELECTION_PLAY_STEP;
                                jj += SELECTION_PLAY_STEP;
                                ph = 1;
                            }
                            else
                            {
                                byPartStr += ("," + arr[fd].ToString());
                                ph += 1;
                            }
                        }
                        else
                        {
                            // Riempimento fino alla fine del segmento
                            byPartStr += ",A";
                            // Type segments are padded with "A", the same character the getter
                            // uses for its default list.
                            ph += 1;
                        }
                        fd += 1;
                    }
                    while (fd < arr.Count || ph < SELECTION_PLAY_STEP);

                    // Salvataggio ultimo segmento
                    if (byPartStr != "")
                        SetGlobals("SelectionPlayType" + ii.ToString("000") + "To" + jj.ToString("000"), byPartStr);

                    // Empties leftover type segments from an earlier, longer value.
                    ClearSelectionPlaySegmentsAfter("SelectionPlayType", ii, jj);
                }
            }
        }

        private List<GigaTouchGlobal.MediaType> Playlist4Type
        {
            // Converts the first character of each non-empty item with MediaTypeCharToEnum. The
            // else branch runs only when Playlist4TypeString is empty, and given that getter's
            // default this happens only when Playlist4Count is zero or less; an empty result is
            // then returned as null.
            get
            {
                List<GigaTouchGlobal.MediaType> retVal = null;
                string s = this.Playlist4TypeString;
                string[] st = null;

                if (s != "")
                {
                    st = s.Split(',');
                    retVal = new List<GigaTouchGlobal.MediaType>();
                    if (st is object)
                    {
                        for (int i = 0, loopTo = st.Length - 1; i <= loopTo; i++)
                        {
                            if (st[i] != "")
                                retVal.Add(ConversionManager.MediaTypeCharToEnum(st[i].ToCharArray()[0]));
                        }
                    }
                }
                else
                {
                    // per compatibilità e per omissione
                    retVal = new List<GigaTouchGlobal.MediaType>();
                    // Fills one MediaType.Animation per entry; with a count of zero or less
                    // nothing is added, and the list becomes null below.
                    for (int i = 0, loopTo1 = Playlist4Count - 1; i <= loopTo1; i++)
                        retVal.Add(GigaTouchGlobal.MediaType.Animation);
                }
                if (retVal.Count == 0)
                    retVal = null;
                return retVal;
            }

            // Encodes with MediaTypeEnumToChar and writes through Playlist4TypeString, which
            // segments the text.
            set
            {
                var s = "";
                if (value is object)
                {
                    for (int i = 0, loopTo = value.Count - 1; i <= loopTo; i++)
                    {
                        if (s != "")
                            s += ",";
                        s += ConversionManager.MediaTypeEnumToChar(value[i]);
                    }
                }

                this.Playlist4TypeString = s;
            }
        }

        private int Playlist4ScreenId
        {
            // No storage of its own: forwards to Playlist3ScreenId, so setting either property
            // changes both.
            get
            {
                return Playlist3ScreenId;
            }

            set
            {
                Playlist3ScreenId = value;
            }
        }

        private int Playlist4PictureBoxId
        {
            // Forwards to Playlist3PictureBoxId; the two playlists always share this value.
            get
            {
                return Playlist3PictureBoxId;
            }

            set
            {
                Playlist3PictureBoxId = value;
            }
        }

        private int Playlist4AnimationBoxId
        {
            // Forwards to Playlist3AnimationBoxId; the two playlists always share this value.
            get
            {
                return Playlist3AnimationBoxId;
            }

            set
            {
                Playlist3AnimationBoxId = value;
            }
        }

        public string Playlist4Path
        {
            // Stored under "SelectionPlayPath", following the selection-play key naming rather
            // than "Playlist4".
            get
            {
                return GetGlobals_String("SelectionPlayPath");
            }

            set
            {
                SetGlobals("SelectionPlayPath", value);
            }
        }

        public bool HasPlaylists
        {
            // True only when playlistsXml is loaded and holds at least one playlist; the null test
            // comes first, so Playlists is never read on a null document.
            get
            {
                return playlistsXml != null && playlistsXml.Playlists.Playlists.Count > 0;
            }
        }

        public bool HasPlaylist_Standby
        {
            // Tests HasPlaylists first, so GetPlaylist is called only when at least one playlist
            // is loaded; true when GetPlaylist returns a non-null result for PlaylistType.Standby.
            get
            {
                if (!this.HasPlaylists)
                    return false;
                return GetPlaylist(PlaylistType.Standby) is object;
            }
        }

        public bool HasPlaylist_Disabled
        {
            // Same guard, then checks for a PlaylistType.Disabled playlist.
            get
            {
                if (!this.HasPlaylists)
                    return false;
                return GetPlaylist(PlaylistType.Disabled) is object;
            }
        }

        public bool HasPlaylist_Dispensing
        {
            // Same guard, then checks for a PlaylistType.Dispensing playlist.
            get
            {
                if (!this.HasPlaylists)
                    return false;
                return GetPlaylist(PlaylistType.Dispensing) is object;
            }
        }

        public bool HasPlaylist_DispensingRotation
        {
            // Same guard, then checks for a PlaylistType.Rotation playlist.
            get
            {
                if (!this.HasPlaylists)
                    return false;
                return GetPlaylist(PlaylistType.Rotation) is object;
            }
        }

        public bool HasPlaylist_DispensingDirect
        {
            // Same guard, then checks for a PlaylistType.Direct playlist.
            get
            {
                if (!this.HasPlaylists)
                    return false;
                return GetPlaylist(PlaylistType.Direct) is object;
            }
        }

        //'''''''''''''''''''''''''''''''''''''''''''''
        //'''''''''''''''''''''''''''''''''''' BRAND
        //'
        //' Il brand è clusterizzato in 5 diverse variabili/array per poter
        //' implementare la logica del riutilizzo di foto, animazioni e suoni
        //' relativi a un pulsante su più prodotti, pulsanti o categorie.
        //'
        //' Anatomia del caricamento/esecuzione:
        //' Main: MainOffset contiene il «grosso» delle selezioni. Caricato e
        //' valido sempre
        //' Generic1: è la selezione del latte o dello zucchero. Caricato e valido
        //' se il prodotto le prevede
        //' Generic2: è la selezione del secondo generico opzionale dopo
        //' il latte o lo zucchero. Caricato e valido se il prodotto le prevede
        //' Beans: il chicco. Caricato e valido solo quando sul prodotto c'è un
        //' chicco
        //' GenericSel è il resto del subset generico selezione. Caricato e valido
        //' se il prodotto le prevede.
        //'''''''''''''''''''''''''''''''''''''' MAIN
        public int BrandMainOffset
        {
            get
            {
                // In each brand group only the offset has a setter; the lengths and picture-set
                // values below are read-only here.
                return GetGlobals_Int("BrandMainOffset");
            }

            set
            {
                SetGlobals("BrandMainOffset", value);
            }
        }

        public int BrandMainPictureSet1Min
        {
            // Read-only; only the store itself can change it, never a setter on this property.
            get
            {
                return GetGlobals_Int("BrandMainPictureSet1Min");
            }
        }

        public int BrandMainPictureSet2Min
        {
            get
            {
                return GetGlobals_Int("BrandMainPictureSet2Min");
            }
        }

        public int BrandMainPictureSet3Min
        {
            get
            {
                return GetGlobals_Int("BrandMainPictureSet3Min");
            }
        }

        public int BrandMainPictureSetLength
        {
            // Read-only integer from "BrandMainPictureSetLength".
            get
            {
                return GetGlobals_Int("BrandMainPictureSetLength");
            }
        }
        //'''''''''''''''''''''''''''''''''''''' GENERIC 1
        public int BrandGeneric1Offset
        {
            get
            {
                // Writable offset for the Generic1 group; its length and picture-set values are
                // read-only.
                return GetGlobals_Int("BrandGeneric1Offset");
            }

            set
            {
                SetGlobals("BrandGeneric1Offset", value);
            }
        }

        public int BrandGeneric1Length
        {
            get
            {
                return GetGlobals_Int("BrandGeneric1Length");
            }
        }

        public int BrandGeneric1PictureSetMin
        {
            get
            {
                return GetGlobals_Int("BrandGeneric1PictureSetMin");
            }
        }

        public int BrandGeneric1PictureSetLength
        {
            get
            {
                return GetGlobals_Int("BrandGeneric1PictureSetLength");
            }
        }
        //'''''''''''''''''''''''''''''''''''''' GENERIC 2
        public int BrandGeneric2Offset
        {
            // Writable offset for the Generic2 group; its length and picture-set values are
            // read-only.
            get
            {
                return GetGlobals_Int("BrandGeneric2Offset");
            }

            set
            {
                SetGlobals("BrandGeneric2Offset", value);
            }
        }

        public int BrandGeneric2Length
        {
            get
            {
                return GetGlobals_Int("BrandGeneric2Length");
            }
        }

        public int BrandGeneric2PictureSetMin
        {
            get
            {
                return GetGlobals_Int("BrandGeneric2PictureSetMin");
            }
        }

        public int BrandGeneric2PictureSetLength
        {
            get
            {
                return GetGlobals_Int("BrandGeneric2PictureSetLength");
            }
        }
        //'''''''''''''''''''''''''''''''''''''' BEANS
        public int BrandBeansOffset
        {
            // Writable offset for the Beans group; its length and picture-set values are
            // read-only.
            get
            {
                return GetGlobals_Int("BrandBeansOffset");
            }

            set
            {
                SetGlobals("BrandBeansOffset", value);
            }
        }

        public int BrandBeansLength
        {
            get
            {
                return GetGlobals_Int("BrandBeansLength");
            }
        }

        public int BrandBeansPictureSetMin
        {
            get
            {
                return GetGlobals_Int("BrandBeansPictureSetMin");
            }
        }

        public int BrandBeansPictureSetLength
        {
            get
            {
                return GetGlobals_Int("BrandBeansPictureSetLength");
            }
        }
        //'''''''''''''''''''''''''''''''''''''' GENERIC SELECTION
        public int BrandGenericSelOffset
        {
            // Writable offset for the GenericSel group; its length and picture-set values are
            // read-only.
            get
            {
                return GetGlobals_Int("BrandGenericSelOffset");
            }

            set
            {
                SetGlobals("BrandGenericSelOffset", value);
            }
        }

        public int BrandGenericSelLength
        {
            get
            {
                return GetGlobals_Int("BrandGenericSelLength");
            }
        }

        public int BrandGenericSelPictureSetMin
        {
            // Also the base for BrandSelectionToPicture: it is added to each stored entry on read
            // and subtracted on write.
            get
            {
                return GetGlobals_Int("BrandGenericSelPictureSetMin");
            }
        }

        public int BrandGenericSelPictureSetLength
        {
            get
            {
                return GetGlobals_Int("BrandGenericSelPictureSetLength");
            }
        }





        public string BrandSelectionToPictureString
        {
            // Joins segments "BrandSelectionToPicture000To..." in steps of BRAND_STEP until the
            // first empty one; unlike the selection-play strings there is no single-key fallback,
            // so nothing stored gives "".
            get
            {
                string retVal = "";
                int segmentStart = 0;
                int segmentEnd = segmentStart + BRAND_STEP - 1;
                string tempString = "";
                do
                {
                    tempString = GetGlobals_String("BrandSelectionToPicture" + segmentStart.ToString("000") + "To" + segmentEnd.ToString("000"));
                    if (tempString != "")
                        retVal += (retVal.EndsWith(",") || retVal == "" ? "" : ",") + tempString;
                    segmentStart += BRAND_STEP;
                    segmentEnd += BRAND_STEP;
                }
                while (tempString != "");
                return retVal;
            }

            // Splits value on commas rather than with SplitChars, so an entry may have several
            // characters such as "12"; entries are grouped into segments of BRAND_STEP, and the
            // last one is padded with "0".
            set
            {
                string[] arr = null;
                string byPartStr = "";
                int ii = 0;
                int jj = 0;
                int ph = 0;
                int fd = 0;

                // Splattamento
                arr = value.Split(',');

                // An empty value splits into one empty item, so the first segment becomes that
                // empty item followed by "0" padding, e.g. ",0,0,0" when BRAND_STEP is 4.
                if (arr is object)
                {
                    // Inclusione del limitatore di sicurezza ph<BRAND_STEP
                    do
                    {
                        if (ph == 0)
                        {
                            byPartStr = "";
                            ii = 0;
                            jj = ii + BRAND_STEP - 1;
                            byPartStr = arr[fd].ToString();
                            ph = 1;
                        }
                        else if (fd < arr.Length)
                        {
                            // With BRAND_STEP = 4 and value "3,7,1,2,9": fd = 4 saves "3,7,1,2"
                            // under BrandSelectionToPicture000To003 and opens 004To007 with "9",
                            // which the padding turns into "9,0,0,0".
                            if (fd % BRAND_STEP == 0)
                            {
                                // Salvataggio segmento
                                SetGlobals("BrandSelectionToPicture" + ii.ToString("000") + "To" + jj.ToString("000"), byPartStr);

                                byPartStr = arr[fd].ToString();
                                ii += BRAND_STEP;
                                jj += BRAND_STEP;
                                ph = 1;
                            }
                            else
                            {
                                byPartStr = byPartStr + "," + arr[fd].ToString();
                                ph += 1;
                            }
                        }
                        else
                        {
                            // Riempimento fino alla fine del segmento
                            byPartStr += ",0";
                            // Each padded "0" reads back through BrandSelectionToPicture as
                            // BrandGenericSelPictureSetMin itself.
                            ph += 1;
                        }
                        fd += 1;
                    }
                    while (fd < arr.Length || ph < BRAND_STEP);

                    // Salvataggio ultimo segmento
                    if (byPartStr != "")
                        SetGlobals("BrandSelectionToPicture" + ii.ToString("000") + "To" + jj.ToString("000"), byPartStr);
                }
            }
        }

        private List<int> BrandSelectionToPicture
        {
            // Adds BrandGenericSelPictureSetMin to each parsed entry: with a minimum of 50 the
            // stored "3,0" reads as [53, 50]. Nothing stored gives an empty list, and a
            // non-numeric item makes int.Parse throw.
            get
            {
                List<int> retVal = null;
                string s = this.BrandSelectionToPictureString;
                string[] st = null;

                if (s != "")
                    st = s.Split(',');
                retVal = new List<int>();
                if (st is object)
                {
                    for (int i = 0, loopTo = st.Length - 1; i <= loopTo; i++)
                    {
                        if (st[i] != "")
                            retVal.Add(int.Parse(st[i]) + BrandGenericSelPictureSetMin);
                    }
                }
                return retVal;
            }

            set
            {
                var s = "";
                if (value is object)
                {
                    for (int i = 0, loopTo = value.Count - 1; i <= loopTo; i++)
                    {
                        if (s != "")
                            s += ",";
                        // The subtraction has no lower bound, so an entry below the minimum is
                        // stored as a negative number: 40 with minimum 50 becomes "-10", which
                        // reads back as 40.
                        s += (value[i] - BrandGenericSelPictureSetMin).ToString();
                    }
                }

                this.BrandSelectionToPictureString = s;
            }
        }

        public List<int> KeysUsedByBrand
        {
            // Returns and replaces the field's List reference itself, so changes a caller makes to
            // the returned list are seen by every later caller, and null can be stored.
            get
            {
                return keysUsedByBrand;
            }

            set
            {
                keysUsedByBrand = value;
            }
        }

        public int CategoryButtonNum
        {
            // Read-only integer from "CategoryButtonNum"; there is no setter in this class.
            get { return GetGlobals_Int("CategoryButtonNum"); }
        }
    }
}
