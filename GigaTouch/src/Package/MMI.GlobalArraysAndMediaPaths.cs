/*
 * Keeps an MMI package's in-memory settings, fonts and media paths in step with the globals, the
 * state machine XML and the picture stores. CheckGlobalArrays makes sure each of five setting
 * lists is backed by a run of named globals in Globals.Globals, one per fixed-size chunk, adding
 * missing chunks and deleting stray ones. RationalizeFonts merges fonts that Equals reports as
 * equal, remaps the FontId attributes of the objects that GetAllUsedFontId reports, and then drops
 * same-named fonts that nothing references. The Move methods hand new repository and unpacked
 * paths to the picture, animation, key selection and playlist stores in a fixed order. The Update
 * methods push a new location, path or text into the matching entries, reloading thumbnails where
 * a picture path changes. The methods that do work catch exceptions and turn them into a RetCodes
 * value through WriteException, so callers get a code instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GigaTouch.XmlConversion;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.Package
{
    public partial class MMI
    {
        /// <summary>
        /// Checks the five setting arrays that are stored as named globals in fixed-size chunks. It
        /// adds any chunk that is missing and deletes extra globals that carry the same prefix.
        /// pEdited becomes true when any global is added or removed. It returns Corrupted when an
        /// array's length is not a whole number of chunks, or when there are fewer prefixed globals
        /// than chunks. A null or empty list skips its section.
        /// </summary>
        public RetCodes CheckGlobalArrays(out bool pEdited)
        {
            // Starts as Ok and is only ever set to Corrupted or to WriteException's code. Nothing
            // sets it back to Ok, so one Corrupted result decides the return value unless an
            // exception replaces it.
            RetCodes lRetCode = RetCodes.Ok;
            // lLoop is the first item index of the current chunk and lProgr is one past its last,
            // so a chunk covers lLoop to lProgr - 1 and the next chunk starts at lProgr.
            int lLoop = 0;
            int lProgr = 0;
            int lFoundId = -1;
            // Holds, in chunk order, the Globals.Globals index of each chunk this section expects,
            // whether it was found or has just been added. It is rebuilt at the start of every
            // section.
            List<int> lGeneratedIdsList = null;
            // Holds the indices of every global that passes the section's name filter. After the
            // strike-out loop, only the extras to delete remain in it.
            List<int> lFoundIdsList = null;
            string lGlobalName = "";
            string lGlobalNameHeader = "";
            string lNewGlobalContent = "";

            // Assigned before the try so the out value is set even when an exception is caught.
            // After this it only ever moves from false to true.
            pEdited = false;

            try
            {
                // For a null or empty list, no chunk is made or checked, and any existing
                // BrandSelectionToPicture globals are left as they are.
                if (BrandSelectionToPicture != null && BrandSelectionToPicture.Count > 0)
                {
                    // This header is also the prefix for the cleanup filter, so every global whose
                    // name starts with BrandSelectionToPicture is treated as part of this family.
                    lGlobalNameHeader = "BrandSelectionToPicture";

                    // lLoop and a fresh id list are reset here because the locals are shared by
                    // all five sections.
                    lLoop = 0;
                    lGeneratedIdsList = new List<int>();
                    // The do-while runs at least once, so a non-empty list always gets its first
                    // chunk. Chunks keep being added until lProgr reaches or passes Count.
                    do
                    {
                        lProgr = lLoop + BRAND_STEP;
                        // ToString("000") pads to at least three digits, so lLoop 20 gives
                        // "BrandSelectionToPicture020To039".
                        lGlobalName = lGlobalNameHeader + lLoop.ToString("000") + "To" + (lProgr - 1).ToString("000");
                        // FindIndex returns the first global with this exact name, so when a name
                        // appears twice only the first is recorded. The second copy then shows up
                        // as an extra in the cleanup below and is deleted, unless a Corrupted
                        // result blocks the cleanup.
                        lFoundId = Globals.Globals.FindIndex(p => p.Name == lGlobalName);
                        if (lFoundId != -1)
                        {
                            // A chunk that already exists is kept as it is. Its content is not
                            // checked for length or values.
                            lGeneratedIdsList.Add(lFoundId);
                        }
                        else
                        {
                            lNewGlobalContent = "";
                            // A new chunk holds 20 "0," entries, trailing comma included, which
                            // makes 40 characters.
                            lNewGlobalContent = string.Concat(Enumerable.Repeat("0,", BRAND_STEP));
                            // New chunks are appended at the end, so the indices already stored in
                            // lGeneratedIdsList stay valid, and Count - 1 is the index of the
                            // global just added.
                            Globals.Globals.Add(new XmlGlobal_Global(lGlobalName, lNewGlobalContent));
                            WriteLog("CheckGlobalArrays added missing variable " + lGlobalName);
                            lGeneratedIdsList.Add(Globals.Globals.Count - 1);
                            pEdited = true;
                        }
                        lLoop += BRAND_STEP;
                    }
                    while (BrandSelectionToPicture.Count > lProgr);
                    // The do-while stops at the first multiple of 20 that is not below Count, so
                    // Count must be an exact multiple. For example, 40 items give chunks 000To019
                    // and 020To039 with lProgr 40, while 45 items end with lProgr 60 and mark the
                    // data Corrupted.
                    if (BrandSelectionToPicture.Count != lProgr)
                    {
                        // The log puts the list's Count next to the covered total lProgr.
                        // Processing goes on afterwards, so the remaining sections still get their
                        // chunks checked and added.
                        WriteLog("CheckGlobalArrays found an error for " + lGlobalNameHeader + ": wrong items count (" + BrandSelectionToPicture.Count.ToString() + " / " + lProgr.ToString() + ")");
                        lRetCode = RetCodes.Corrupted;
                    }
                    // lRetCode carries over between the five sections. Once any earlier section
                    // has returned Corrupted, later sections still add missing chunks but skip
                    // this cleanup.
                    if (lRetCode == RetCodes.Ok && lGeneratedIdsList.Count > 0)
                    {
                        // Indices are gathered in ascending order over the whole global list,
                        // after any chunks this section appended, so new chunks are included.
                        // Every expected chunk name starts with the header, so each index in
                        // lGeneratedIdsList also appears here.
                        lFoundIdsList = (from i in Enumerable.Range(0, Globals.Globals.Count)
                                         where Globals.Globals[i].Name.StartsWith(lGlobalNameHeader)
                                         select i).ToList();
                        // Equal counts are taken as consistent. More prefixed globals than chunks
                        // means the extras are deleted, and fewer means Corrupted.
                        if (lGeneratedIdsList.Count != lFoundIdsList.Count)
                        {
                            if (lGeneratedIdsList.Count < lFoundIdsList.Count)
                            {
                                // Each needed index is struck from the found list once. Whatever
                                // remains has the prefix but is not one of the expected chunk
                                // names.
                                for (int i = 0; i < lGeneratedIdsList.Count; i++)
                                {
                                    // The break after RemoveAt stops at the single matching index.
                                    // It also avoids reading the element that has just shifted
                                    // into position j.
                                    for (int j = 0; j < lFoundIdsList.Count; j++)
                                    {
                                        if (lGeneratedIdsList[i] == lFoundIdsList[j])
                                        {
                                            lFoundIdsList.RemoveAt(j);
                                            break;
                                        }
                                    }
                                }
                                // Indices were collected in ascending order. Removing from the end
                                // keeps the lower indices that are still pending valid, because
                                // deleting forwards would shift them and remove the wrong globals.
                                for (int i = lFoundIdsList.Count - 1; i >= 0; i--)
                                {
                                    // The name is read and logged before RemoveAt, because
                                    // afterwards that index no longer refers to this global.
                                    WriteLog("CheckGlobalArrays variable " + Globals.Globals[lFoundIdsList[i]].Name + " is unneeded and has been removed");
                                    Globals.Globals.RemoveAt(lFoundIdsList[i]);
                                    pEdited = true;
                                }
                            }
                            else
                            {
                                // This branch is reached only when the filter found fewer matching
                                // globals than chunk indices recorded. No global is changed in
                                // that case.
                                WriteLog("CheckGlobalArrays found an error for " + lGlobalNameHeader + ": used and needed variable count do not match (" + lGeneratedIdsList.Count.ToString() + " / " + lFoundIdsList.Count.ToString() + ")");
                                lRetCode = RetCodes.Corrupted;
                            }
                        }
                    }
                }
                // DrinkNameTextIds goes through the same add, count and cleanup steps as the brand
                // list, with DRINK_NAME_STEP items per chunk and names built from the
                // DrinkNameTextId header.
                if (DrinkNameTextIds != null && DrinkNameTextIds.Count > 0)
                {
                    lGlobalNameHeader = "DrinkNameTextId";

                    lLoop = 0;
                    lGeneratedIdsList = new List<int>();
                    do
                    {
                        lProgr = lLoop + DRINK_NAME_STEP;
                        lGlobalName = lGlobalNameHeader + lLoop.ToString("000") + "To" + (lProgr - 1).ToString("000");
                        // The lambda reads lGlobalName when FindIndex runs, which is right after
                        // the name is built, so each pass looks up the current chunk's name.
                        lFoundId = Globals.Globals.FindIndex(p => p.Name == lGlobalName);
                        if (lFoundId != -1)
                        {
                            lGeneratedIdsList.Add(lFoundId);
                        }
                        else
                        {
                            lNewGlobalContent = "";
                            // A missing drink-name chunk is filled with one "0," entry for each
                            // item it covers.
                            lNewGlobalContent = string.Concat(Enumerable.Repeat("0,", DRINK_NAME_STEP));
                            Globals.Globals.Add(new XmlGlobal_Global(lGlobalName, lNewGlobalContent));
                            WriteLog("CheckGlobalArrays added missing variable " + lGlobalName);
                            lGeneratedIdsList.Add(Globals.Globals.Count - 1);
                            pEdited = true;
                        }
                        lLoop += DRINK_NAME_STEP;
                    }
                    while (DrinkNameTextIds.Count > lProgr);
                    // For example, with a step of 10 and 25 ids the loop makes chunks 000To009,
                    // 010To019 and 020To029 and ends with lProgr 30. This test then reports
                    // Corrupted, but the third chunk has already been added and stays.
                    if (DrinkNameTextIds.Count != lProgr)
                    {
                        WriteLog("CheckGlobalArrays found an error for " + lGlobalNameHeader + ": wrong items count (" + DrinkNameTextIds.Count.ToString() + " / " + lProgr.ToString() + ")");
                        lRetCode = RetCodes.Corrupted;
                    }
                    // The gate also blocks cleanup when this section's own count test has just
                    // failed, so no drink-name global is deleted in that case.
                    if (lRetCode == RetCodes.Ok && lGeneratedIdsList.Count > 0)
                    {
                        // Only a StartsWith test is used here. Any global whose name begins with
                        // DrinkNameTextId counts, whether or not it has the chunk form.
                        lFoundIdsList = (from i in Enumerable.Range(0, Globals.Globals.Count)
                                         where Globals.Globals[i].Name.StartsWith(lGlobalNameHeader)
                                         select i).ToList();
                        if (lGeneratedIdsList.Count != lFoundIdsList.Count)
                        {
                            if (lGeneratedIdsList.Count < lFoundIdsList.Count)
                            {
                                for (int i = 0; i < lGeneratedIdsList.Count; i++)
                                {
                                    for (int j = 0; j < lFoundIdsList.Count; j++)
                                    {
                                        if (lGeneratedIdsList[i] == lFoundIdsList[j])
                                        {
                                            lFoundIdsList.RemoveAt(j);
                                            break;
                                        }
                                    }
                                }
                                for (int i = lFoundIdsList.Count - 1; i >= 0; i--)
                                {
                                    WriteLog("CheckGlobalArrays variable " + Globals.Globals[lFoundIdsList[i]].Name + " is unneeded and has been removed");
                                    Globals.Globals.RemoveAt(lFoundIdsList[i]);
                                    pEdited = true;
                                }
                            }
                            else
                            {
                                WriteLog("CheckGlobalArrays found an error for " + lGlobalNameHeader + ": used and needed variable count do not match (" + lGeneratedIdsList.Count.ToString() + " / " + lFoundIdsList.Count.ToString() + ")");
                                lRetCode = RetCodes.Corrupted;
                            }
                        }
                    }
                }
                // SelectionPlay is checked before the Sound, Time and Type families, which use the
                // same step and naming pattern under their own headers.
                if (SelectionPlay != null && SelectionPlay.Count > 0)
                {
                    lGlobalNameHeader = "SelectionPlay";

                    lLoop = 0;
                    lGeneratedIdsList = new List<int>();
                    do
                    {
                        // This family and the three that follow use SELECTION_PLAY_STEP items per
                        // chunk instead of 20, with the same naming rule.
                        lProgr = lLoop + SELECTION_PLAY_STEP;
                        // Each numeric part is padded to three digits and "To" adds two
                        // characters. That is where the 3 + 2 + 3 in the cleanup filter below
                        // comes from.
                        lGlobalName = lGlobalNameHeader + lLoop.ToString("000") + "To" + (lProgr - 1).ToString("000");
                        lFoundId = Globals.Globals.FindIndex(p => p.Name == lGlobalName);
                        if (lFoundId != -1)
                        {
                            lGeneratedIdsList.Add(lFoundId);
                        }
                        else
                        {
                            lNewGlobalContent = "";
                            // A missing SelectionPlay chunk is filled with "0," entries, one for
                            // each item in the chunk.
                            lNewGlobalContent = string.Concat(Enumerable.Repeat("0,", SELECTION_PLAY_STEP));
                            Globals.Globals.Add(new XmlGlobal_Global(lGlobalName, lNewGlobalContent));
                            WriteLog("CheckGlobalArrays added missing variable " + lGlobalName);
                            lGeneratedIdsList.Add(Globals.Globals.Count - 1);
                            pEdited = true;
                        }
                        lLoop += SELECTION_PLAY_STEP;
                    }
                    while (SelectionPlay.Count > lProgr);
                    // As in the other families, a Count that is not a whole number of
                    // SELECTION_PLAY_STEP chunks is reported here, after the last partial chunk
                    // has already been added.
                    if (SelectionPlay.Count != lProgr)
                    {
                        WriteLog("CheckGlobalArrays found an error for " + lGlobalNameHeader + ": wrong items count (" + SelectionPlay.Count.ToString() + " / " + lProgr.ToString() + ")");
                        lRetCode = RetCodes.Corrupted;
                    }
                    if (lRetCode == RetCodes.Ok && lGeneratedIdsList.Count > 0)
                    {
                        // The extra name checks are needed because "SelectionPlay" is also the
                        // start of "SelectionPlaySound", "SelectionPlayTime" and
                        // "SelectionPlayType". Only names exactly 8 characters longer than the
                        // header count here, such as "SelectionPlay000To019" (21 characters), so
                        // the other three families are never removed as extras of this one.
                        lFoundIdsList = (from i in Enumerable.Range(0, Globals.Globals.Count)
                                         where Globals.Globals[i].Name.StartsWith(lGlobalNameHeader) && Globals.Globals[i].Name.Contains("To") && Globals.Globals[i].Name.Length == (lGlobalNameHeader.Length + 3 + 2 + 3)
                                         select i).ToList();
                        // Because the filter leaves out the three longer families, only
                        // SelectionPlay names of the chunk shape are ever deleted here. An example
                        // is a chunk whose range lies past the current Count.
                        if (lGeneratedIdsList.Count != lFoundIdsList.Count)
                        {
                            if (lGeneratedIdsList.Count < lFoundIdsList.Count)
                            {
                                for (int i = 0; i < lGeneratedIdsList.Count; i++)
                                {
                                    for (int j = 0; j < lFoundIdsList.Count; j++)
                                    {
                                        if (lGeneratedIdsList[i] == lFoundIdsList[j])
                                        {
                                            lFoundIdsList.RemoveAt(j);
                                            break;
                                        }
                                    }
                                }
                                for (int i = lFoundIdsList.Count - 1; i >= 0; i--)
                                {
                                    WriteLog("CheckGlobalArrays variable " + Globals.Globals[lFoundIdsList[i]].Name + " is unneeded and has been removed");
                                    Globals.Globals.RemoveAt(lFoundIdsList[i]);
                                    pEdited = true;
                                }
                            }
                            else
                            {
                                WriteLog("CheckGlobalArrays found an error for " + lGlobalNameHeader + ": used and needed variable count do not match (" + lGeneratedIdsList.Count.ToString() + " / " + lFoundIdsList.Count.ToString() + ")");
                                lRetCode = RetCodes.Corrupted;
                            }
                        }
                    }
                }
                // Playlist4Sound is stored under the SelectionPlaySound header, so the number of
                // SelectionPlaySound chunks follows Playlist4Sound.Count.
                if (Playlist4Sound != null && Playlist4Sound.Count > 0)
                {
                    lGlobalNameHeader = "SelectionPlaySound";

                    lLoop = 0;
                    lGeneratedIdsList = new List<int>();
                    do
                    {
                        lProgr = lLoop + SELECTION_PLAY_STEP;
                        lGlobalName = lGlobalNameHeader + lLoop.ToString("000") + "To" + (lProgr - 1).ToString("000");
                        lFoundId = Globals.Globals.FindIndex(p => p.Name == lGlobalName);
                        if (lFoundId != -1)
                        {
                            lGeneratedIdsList.Add(lFoundId);
                        }
                        else
                        {
                            lNewGlobalContent = "";
                            // The default entry differs per family. It is "P," here, "E," and "A,"
                            // in the next two sections, and "0," elsewhere.
                            lNewGlobalContent = string.Concat(Enumerable.Repeat("P,", SELECTION_PLAY_STEP));
                            Globals.Globals.Add(new XmlGlobal_Global(lGlobalName, lNewGlobalContent));
                            WriteLog("CheckGlobalArrays added missing variable " + lGlobalName);
                            lGeneratedIdsList.Add(Globals.Globals.Count - 1);
                            pEdited = true;
                        }
                        lLoop += SELECTION_PLAY_STEP;
                    }
                    while (Playlist4Sound.Count > lProgr);
                    // The log message names the SelectionPlaySound header rather than the
                    // Playlist4Sound list, because lGlobalNameHeader is what goes into it.
                    if (Playlist4Sound.Count != lProgr)
                    {
                        WriteLog("CheckGlobalArrays found an error for " + lGlobalNameHeader + ": wrong items count (" + Playlist4Sound.Count.ToString() + " / " + lProgr.ToString() + ")");
                        lRetCode = RetCodes.Corrupted;
                    }
                    if (lRetCode == RetCodes.Ok && lGeneratedIdsList.Count > 0)
                    {
                        // A plain StartsWith is enough here, because "SelectionPlaySound" is not
                        // the start of the Time or Type headers or of "SelectionPlay".
                        lFoundIdsList = (from i in Enumerable.Range(0, Globals.Globals.Count)
                                         where Globals.Globals[i].Name.StartsWith(lGlobalNameHeader)
                                         select i).ToList();
                        if (lGeneratedIdsList.Count != lFoundIdsList.Count)
                        {
                            if (lGeneratedIdsList.Count < lFoundIdsList.Count)
                            {
                                for (int i = 0; i < lGeneratedIdsList.Count; i++)
                                {
                                    for (int j = 0; j < lFoundIdsList.Count; j++)
                                    {
                                        if (lGeneratedIdsList[i] == lFoundIdsList[j])
                                        {
                                            lFoundIdsList.RemoveAt(j);
                                            break;
                                        }
                                    }
                                }
                                for (int i = lFoundIdsList.Count - 1; i >= 0; i--)
                                {
                                    WriteLog("CheckGlobalArrays variable " + Globals.Globals[lFoundIdsList[i]].Name + " is unneeded and has been removed");
                                    Globals.Globals.RemoveAt(lFoundIdsList[i]);
                                    pEdited = true;
                                }
                            }
                            else
                            {
                                WriteLog("CheckGlobalArrays found an error for " + lGlobalNameHeader + ": used and needed variable count do not match (" + lGeneratedIdsList.Count.ToString() + " / " + lFoundIdsList.Count.ToString() + ")");
                                lRetCode = RetCodes.Corrupted;
                            }
                        }
                    }
                }
                // Playlist4Time is backed by SelectionPlayTime globals and goes through the same
                // add, count and cleanup steps as Playlist4Sound.
                if (Playlist4Time != null && Playlist4Time.Count > 0)
                {
                    lGlobalNameHeader = "SelectionPlayTime";

                    lLoop = 0;
                    lGeneratedIdsList = new List<int>();
                    do
                    {
                        lProgr = lLoop + SELECTION_PLAY_STEP;
                        lGlobalName = lGlobalNameHeader + lLoop.ToString("000") + "To" + (lProgr - 1).ToString("000");
                        lFoundId = Globals.Globals.FindIndex(p => p.Name == lGlobalName);
                        if (lFoundId != -1)
                        {
                            lGeneratedIdsList.Add(lFoundId);
                        }
                        else
                        {
                            lNewGlobalContent = "";
                            lNewGlobalContent = string.Concat(Enumerable.Repeat("E,", SELECTION_PLAY_STEP));
                            Globals.Globals.Add(new XmlGlobal_Global(lGlobalName, lNewGlobalContent));
                            WriteLog("CheckGlobalArrays added missing variable " + lGlobalName);
                            lGeneratedIdsList.Add(Globals.Globals.Count - 1);
                            pEdited = true;
                        }
                        lLoop += SELECTION_PLAY_STEP;
                    }
                    while (Playlist4Time.Count > lProgr);
                    if (Playlist4Time.Count != lProgr)
                    {
                        WriteLog("CheckGlobalArrays found an error for " + lGlobalNameHeader + ": wrong items count (" + Playlist4Time.Count.ToString() + " / " + lProgr.ToString() + ")");
                        lRetCode = RetCodes.Corrupted;
                    }
                    if (lRetCode == RetCodes.Ok && lGeneratedIdsList.Count > 0)
                    {
                        // As in the Sound section, plain StartsWith is used. None of the other
                        // headers in this method begins with "SelectionPlayTime".
                        lFoundIdsList = (from i in Enumerable.Range(0, Globals.Globals.Count)
                                         where Globals.Globals[i].Name.StartsWith(lGlobalNameHeader)
                                         select i).ToList();
                        if (lGeneratedIdsList.Count != lFoundIdsList.Count)
                        {
                            if (lGeneratedIdsList.Count < lFoundIdsList.Count)
                            {
                                for (int i = 0; i < lGeneratedIdsList.Count; i++)
                                {
                                    for (int j = 0; j < lFoundIdsList.Count; j++)
                                    {
                                        if (lGeneratedIdsList[i] == lFoundIdsList[j])
                                        {
                                            lFoundIdsList.RemoveAt(j);
                                            break;
                                        }
                                    }
                                }
                                for (int i = lFoundIdsList.Count - 1; i >= 0; i--)
                                {
                                    WriteLog("CheckGlobalArrays variable " + Globals.Globals[lFoundIdsList[i]].Name + " is unneeded and has been removed");
                                    Globals.Globals.RemoveAt(lFoundIdsList[i]);
                                    pEdited = true;
                                }
                            }
                            else
                            {
                                WriteLog("CheckGlobalArrays found an error for " + lGlobalNameHeader + ": used and needed variable count do not match (" + lGeneratedIdsList.Count.ToString() + " / " + lFoundIdsList.Count.ToString() + ")");
                                lRetCode = RetCodes.Corrupted;
                            }
                        }
                    }
                }
                // Playlist4Type is backed by SelectionPlayType globals. A Corrupted result from
                // here or from any earlier section is what the method returns.
                if (Playlist4Type != null && Playlist4Type.Count > 0)
                {
                    lGlobalNameHeader = "SelectionPlayType";

                    lLoop = 0;
                    lGeneratedIdsList = new List<int>();
                    do
                    {
                        lProgr = lLoop + SELECTION_PLAY_STEP;
                        lGlobalName = lGlobalNameHeader + lLoop.ToString("000") + "To" + (lProgr - 1).ToString("000");
                        lFoundId = Globals.Globals.FindIndex(p => p.Name == lGlobalName);
                        if (lFoundId != -1)
                        {
                            lGeneratedIdsList.Add(lFoundId);
                        }
                        else
                        {
                            lNewGlobalContent = "";
                            lNewGlobalContent = string.Concat(Enumerable.Repeat("A,", SELECTION_PLAY_STEP));
                            Globals.Globals.Add(new XmlGlobal_Global(lGlobalName, lNewGlobalContent));
                            WriteLog("CheckGlobalArrays added missing variable " + lGlobalName);
                            lGeneratedIdsList.Add(Globals.Globals.Count - 1);
                            pEdited = true;
                        }
                        lLoop += SELECTION_PLAY_STEP;
                    }
                    while (Playlist4Type.Count > lProgr);
                    if (Playlist4Type.Count != lProgr)
                    {
                        WriteLog("CheckGlobalArrays found an error for " + lGlobalNameHeader + ": wrong items count (" + Playlist4Type.Count.ToString() + " / " + lProgr.ToString() + ")");
                        lRetCode = RetCodes.Corrupted;
                    }
                    if (lRetCode == RetCodes.Ok && lGeneratedIdsList.Count > 0)
                    {
                        // This cleanup can run only if all four earlier sections left lRetCode at
                        // Ok and this section's count test passed.
                        lFoundIdsList = (from i in Enumerable.Range(0, Globals.Globals.Count)
                                         where Globals.Globals[i].Name.StartsWith(lGlobalNameHeader)
                                         select i).ToList();
                        if (lGeneratedIdsList.Count != lFoundIdsList.Count)
                        {
                            if (lGeneratedIdsList.Count < lFoundIdsList.Count)
                            {
                                for (int i = 0; i < lGeneratedIdsList.Count; i++)
                                {
                                    for (int j = 0; j < lFoundIdsList.Count; j++)
                                    {
                                        if (lGeneratedIdsList[i] == lFoundIdsList[j])
                                        {
                                            lFoundIdsList.RemoveAt(j);
                                            break;
                                        }
                                    }
                                }
                                for (int i = lFoundIdsList.Count - 1; i >= 0; i--)
                                {
                                    WriteLog("CheckGlobalArrays variable " + Globals.Globals[lFoundIdsList[i]].Name + " is unneeded and has been removed");
                                    Globals.Globals.RemoveAt(lFoundIdsList[i]);
                                    pEdited = true;
                                }
                            }
                            else
                            {
                                WriteLog("CheckGlobalArrays found an error for " + lGlobalNameHeader + ": used and needed variable count do not match (" + lGeneratedIdsList.Count.ToString() + " / " + lFoundIdsList.Count.ToString() + ")");
                                lRetCode = RetCodes.Corrupted;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception in any section ends the whole check, and WriteException supplies
                // the returned code.
                lRetCode = WriteException(e);
            }

            // Globals added or removed before an exception are not undone, so pEdited may be true
            // even when an exception code is returned.
            return lRetCode;
        }
        public RetCodes CorrectGlobalArrays()
        {
            return RetCodes.Ok;
        }
        /// <summary>
        /// Runs only when a state machine is loaded and the global XML has been edited. It first
        /// merges fonts that Equals reports as equal and points every object that used a removed
        /// font at the kept one. It then drops fonts that share a Name with another font and are
        /// not referenced by any object.
        /// </summary>
        public RetCodes RationalizeFonts()
        {
            RetCodes lRetCode = RetCodes.Ok;
            List<DoubleInt> lDuplicatedFontsList = null;
            // Filled by GetAllUsedFontId and used by both passes below. The remap rewrites its
            // entries, and the name pass consumes them.
            List<int> lFoundFontsIdList = null;
            List<StateMachineObjectDefinition> lFoundDefinitions = null;
            // Reused in the second pass. It first means that another font shares the name, and
            // then that the font is referenced.
            bool lChecksOut = false;

            try
            {
                if (StateMachineXml != null && GlobalXml.Edited)
                {
                    // The list is built fresh on every call, so pairs from an earlier run are
                    // never applied again.
                    lDuplicatedFontsList = new List<DoubleInt>();
                    // The first, lowest-index font of each equal group is the one kept.
                    for (int i = 0; i < Fonts.Fonts.Count; i++)
                    {
                        // j starts at i, and the j > i test below keeps a font from being compared
                        // with itself.
                        for (int j = i; j < Fonts.Fonts.Count; j++)
                        {
                            // Equals decides what counts as a duplicate. Fonts with the same Name
                            // for which Equals is false are left for the second pass to judge.
                            if (j > i && Fonts.Fonts[i].Equals(Fonts.Fonts[j]))
                            {
                                // Pairs the removed font's Id with the Id of the font that
                                // replaces it, for the remap below.
                                lDuplicatedFontsList.Add(new DoubleInt(Fonts.Fonts[j].Id, Fonts.Fonts[i].Id));
                                Fonts.Fonts.RemoveAt(j);
                                // Step back so the font that shifted into index j is also
                                // compared.
                                j--;
                            }
                        }
                    }
                    // The two out lists are read as parallel: the Id at index i belongs to the
                    // definition at index i. Every removal below takes the same index from both so
                    // they stay aligned.
                    lRetCode = GetAllUsedFontId(this, StateMachineXml, out lFoundFontsIdList, out lFoundDefinitions);
                    // A failed GetAllUsedFontId leaves lRetCode non-Ok. That skips the name pass
                    // below and becomes the method's result.
                    if (lRetCode == RetCodes.Ok && lDuplicatedFontsList.Count == 0)
                    {
                        // When there are no duplicates, nulling the list skips the remap loop.
                        lDuplicatedFontsList = null;
                    }
                    // The remap needs both out lists. If either is null, no reference is changed,
                    // even when duplicate fonts were removed above.
                    if (lDuplicatedFontsList != null && lFoundFontsIdList != null && lFoundDefinitions != null)
                    {
                        for (int i = 0; i < lFoundFontsIdList.Count; i++)
                        {
                            for (int j = 0; j < lDuplicatedFontsList.Count; j++)
                            {
                                // Only the first matching pair is applied for each used Id.
                                if (lFoundFontsIdList[i] == lDuplicatedFontsList[j].OldValue)
                                {
                                    // The definition at index i has its FontId attribute moved
                                    // from the removed Id to the kept one. The new value is passed
                                    // first and the old value second.
                                    UpdateStateMachineObjectAttribute(lDuplicatedFontsList[j].NewValue, lDuplicatedFontsList[j].OldValue, lFoundDefinitions[i], "FontId");
                                    // Writing the kept Id back into the list lets the name pass
                                    // see the kept font as referenced. Otherwise it could look
                                    // unused and, if it shares a name, be removed.
                                    lFoundFontsIdList[i] = lDuplicatedFontsList[j].NewValue;
                                    break;
                                }
                            }
                        }
                    }
                    // For example, if fonts with Ids 1 and 2 are both named "X" and neither is
                    // referenced, font 1 is removed because it shares the name. Font 2 then no
                    // longer shares it and stays. At least one font of each name therefore remains
                    // after this pass.
                    if (lRetCode == RetCodes.Ok && lFoundFontsIdList != null && lFoundDefinitions != null)
                    {
                        for (int i = 0; i < Fonts.Fonts.Count; i++)
                        {
                            lChecksOut = false;
                            // The scan stops at the first other font with the same Name. Names are
                            // compared with ==, which is ordinal and case-sensitive, so names that
                            // differ only in case are treated as different.
                            for (int j = 0; j < Fonts.Fonts.Count; j++)
                            {
                                if (i != j && Fonts.Fonts[i].Name == Fonts.Fonts[j].Name)
                                {
                                    lChecksOut = true;
                                    break;
                                }
                            }
                            if (lChecksOut)
                            {
                                lChecksOut = false;
                                // References matching this font are consumed from both lists
                                // together, so later fonts can only match references not yet
                                // claimed.
                                for (int j = 0; j < lFoundFontsIdList.Count; j++)
                                {
                                    // The comparison is by Id, and every reference holding this Id
                                    // is removed. The j-- keeps the entry that shifts into j from
                                    // being skipped.
                                    if (Fonts.Fonts[i].Id == lFoundFontsIdList[j])
                                    {
                                        lChecksOut = true;
                                        lFoundFontsIdList.RemoveAt(j);
                                        lFoundDefinitions.RemoveAt(j);
                                        j--;
                                    }
                                }
                                // A same-named font with no remaining reference is dropped. A
                                // referenced font stays even when other fonts share its name, and
                                // a font with a unique name is never removed in this pass.
                                if (!lChecksOut)
                                {
                                    Fonts.Fonts.RemoveAt(i);
                                    // Step back because the next font has shifted into index i.
                                    i--;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Fonts merged or removed before an exception stay removed, and the FontId
                // attributes already remapped keep their new values.
                lRetCode = WriteException(e);
            }

            return lRetCode;

        }
        /// <summary>
        /// Re-initialises with the new paths, then moves Pictures, Animations, KeySelections and
        /// Playlists in that order. The first non-Ok result stops the remaining moves.
        /// PerformMemoryOptimization runs whenever the user setting is on, whatever the move
        /// results were.
        /// </summary>
        public RetCodes Move(string pNewRepositoyPath, string pNewUnpackedPath)
        {
            RetCodes lRetCode = RetCodes.Ok;
            try
            {
                // This call runs before any store moves and outside the lRetCode checks, so the
                // first check below always finds Ok and Pictures.Move is tried whenever Pictures
                // is set.
                Init_MMI(pNewRepositoyPath, pNewUnpackedPath);
                if (lRetCode == RetCodes.Ok && Pictures != null)
                {
                    // A null store is skipped without changing lRetCode, so the next store in the
                    // order is still moved.
                    lRetCode = Pictures.Move(pNewRepositoyPath, pNewUnpackedPath);
                }
                if (lRetCode == RetCodes.Ok && Animations != null)
                {
                    lRetCode = Animations.Move(pNewRepositoyPath, pNewUnpackedPath);
                }
                if (lRetCode == RetCodes.Ok && KeySelections != null)
                {
                    lRetCode = KeySelections.Move(pNewRepositoyPath, pNewUnpackedPath);
                }
                if (lRetCode == RetCodes.Ok && Playlists != null)
                {
                    lRetCode = Playlists.Move(pNewRepositoyPath, pNewUnpackedPath);
                }
                // Because this sits inside the try, an exception from Init_MMI or from any Move
                // call skips the optimization.
                if (Program.UserConfig.LoadThumbsWhileOpening)
                {
                    PerformMemoryOptimization();
                }
            }
            catch (Exception e)
            {
                lRetCode = WriteException(e);
            }
            return lRetCode;
        }
        /// <summary>
        /// Same order and stop-on-failure rule as Move, but without re-initialising the paths.
        /// </summary>
        public RetCodes MoveToRepository()
        {
            RetCodes lRetCode = RetCodes.Ok;
            try
            {
                // lRetCode is still Ok here, so this first check only tests Pictures for null.
                if (lRetCode == RetCodes.Ok && Pictures != null)
                {
                    lRetCode = Pictures.MoveToRepository();
                }
                if (lRetCode == RetCodes.Ok && Animations != null)
                {
                    lRetCode = Animations.MoveToRepository();
                }
                if (lRetCode == RetCodes.Ok && KeySelections != null)
                {
                    lRetCode = KeySelections.MoveToRepository();
                }
                if (lRetCode == RetCodes.Ok && Playlists != null)
                {
                    lRetCode = Playlists.MoveToRepository();
                }
                // As in Move, the optimization is skipped when an exception leaves the try early.
                if (Program.UserConfig.LoadThumbsWhileOpening)
                {
                    PerformMemoryOptimization();
                }
            }
            catch (Exception e)
            {
                lRetCode = WriteException(e);
            }
            return lRetCode;
        }
        /// <summary>
        /// A null Pictures throws inside the try and is returned as WriteException's code rather
        /// than propagating.
        /// </summary>
        public RetCodes UpdatePictureLocation(string pTargetPictureName, MediaLocation pNewLocation)
        {
            RetCodes lRetCode = RetCodes.Ok;
            try
            {
                // lRetCode stays Ok unless this call throws. Nothing the call produces is stored.
                Pictures.UpdateLocation(pTargetPictureName, pNewLocation);
            }
            catch (Exception e)
            {
                lRetCode = WriteException(e);
            }
            return lRetCode;
        }
        /// <summary>
        /// Same shape as UpdatePictureLocation, for Animations. lRetCode stays Ok unless
        /// UpdateLocation throws, and a null Animations is caught in the same way.
        /// </summary>
        public RetCodes UpdateAnimationLocation(string pTargetAnimationName, MediaLocation pNewLocation)
        {
            RetCodes lRetCode = RetCodes.Ok;
            try
            {
                Animations.UpdateLocation(pTargetAnimationName, pNewLocation);
            }
            catch (Exception e)
            {
                lRetCode = WriteException(e);
            }
            return lRetCode;
        }
        /// <summary>
        /// Refreshes display names from their text ids. The key selections are only touched when
        /// keySelectionListXml is loaded.
        /// </summary>
        public RetCodes UpdateSelectionNames()
        {
            RetCodes lRetCode = RetCodes.Ok;
            try
            {
                if (keySelectionListXml != null)
                {
                    for (int i = 0; i < keySelections.Count; i++)
                    {
                        // Each selection's Name is overwritten with the text looked up for its
                        // NameId.
                        keySelections.Selections[i].Name = GetText(keySelections.Selections[i].NameId);
                    }
                }
                // If DrinkNameTextIds is set but DrinkNameTextes is null, reading its Count in the
                // loop condition throws, and the method returns WriteException's code.
                if (DrinkNameTextIds != null)
                {
                    // Bounded by both lists, so when their lengths differ the extra entries are
                    // left untouched. DrinkNameTextes is never grown here.
                    for (int i = 0; i < DrinkNameTextIds.Count && i < DrinkNameTextes.Count; i++)
                    {
                        // Entries are matched by position, so the text for DrinkNameTextIds[i]
                        // goes into DrinkNameTextes[i].
                        DrinkNameTextes[i] = GetText(DrinkNameTextIds[i]);
                    }
                }
            }
            catch (Exception e)
            {
                lRetCode = WriteException(e);
            }
            return lRetCode;
        }
        /// <summary>
        /// The selection number and state are parsed from the picture name. Every file-system triad
        /// and key selection with that number gets the new path for that one state only, and there
        /// is no break, so repeated numbers are all updated. A state whose picture is null is
        /// skipped.
        /// </summary>
        public RetCodes UpdateSelectionPicturePath(string pTargetPictureName, string pNewPicturePath)
        {
            RetCodes lRetCode = RetCodes.Ok;
            // Both defaults are replaced by the two parse calls before any comparison. If a parse
            // throws, the catch returns before they are used.
            int lSelectionNumber = -1;
            SelectionState lSelectionState = SelectionState.Enabled;

            try
            {
                // Both values come from the name alone. A state outside the three cases below
                // leaves every picture unchanged.
                lSelectionNumber = SelectionItemFromFileSystem.GetNumericFromSelectionPictureName(pTargetPictureName);
                lSelectionState = SelectionItemFromFileSystem.GetStateFromSelectionPictureName(pTargetPictureName);
                if (selectionTriadsFromFileSystem != null)
                {
                    for (int i = 0; i < selectionTriadsFromFileSystem.Count; i++)
                    {
                        // NumericName is compared with the parsed number, so a name that parses to
                        // a number no triad has changes nothing in this pass.
                        if (selectionTriadsFromFileSystem[i].NumericName == lSelectionNumber)
                        {
                            switch (lSelectionState)
                            {
                                case SelectionState.Enabled:
                                    if (selectionTriadsFromFileSystem[i].EnabledPicture != null)
                                    {
                                        // The old thumbnail is released before the path changes,
                                        // then reloaded from the new path.
                                        selectionTriadsFromFileSystem[i].EnabledPicture.DisposeThumb();
                                        selectionTriadsFromFileSystem[i].EnabledPicture.Path = pNewPicturePath;
                                        selectionTriadsFromFileSystem[i].EnabledPicture.LoadThumb();
                                    }
                                    break;
                                case SelectionState.Dispensing:
                                    if (selectionTriadsFromFileSystem[i].DispensingPicture != null)
                                    {
                                        selectionTriadsFromFileSystem[i].DispensingPicture.DisposeThumb();
                                        selectionTriadsFromFileSystem[i].DispensingPicture.Path = pNewPicturePath;
                                        selectionTriadsFromFileSystem[i].DispensingPicture.LoadThumb();
                                    }
                                    break;
                                case SelectionState.Disabled:
                                    if (selectionTriadsFromFileSystem[i].DisabledPicture != null)
                                    {
                                        selectionTriadsFromFileSystem[i].DisabledPicture.DisposeThumb();
                                        selectionTriadsFromFileSystem[i].DisabledPicture.Path = pNewPicturePath;
                                        selectionTriadsFromFileSystem[i].DisabledPicture.LoadThumb();
                                    }
                                    break;
                            }
                        }
                    }
                }
                // The key-selection pass runs even when the file-system triads are null. It
                // matches on TriadId, not NumericName.
                if (keySelectionListXml != null)
                {
                    for (int i = 0; i < keySelections.Count; i++)
                    {
                        // Selections without TriadPictures are skipped before the switch, so the
                        // null checks inside only cover the single state pictures.
                        if (keySelections.Selections[i].TriadId == lSelectionNumber && keySelections.Selections[i].TriadPictures != null)
                        {
                            switch (lSelectionState)
                            {
                                case SelectionState.Enabled:
                                    if (keySelections.Selections[i].TriadPictures.EnabledPicture != null)
                                    {
                                        keySelections.Selections[i].TriadPictures.EnabledPicture.Path = pNewPicturePath;
                                        keySelections.Selections[i].TriadPictures.EnabledPicture.LoadThumb();
                                    }
                                    break;
                                case SelectionState.Dispensing:
                                    if (keySelections.Selections[i].TriadPictures.DispensingPicture != null)
                                    {
                                        keySelections.Selections[i].TriadPictures.DispensingPicture.Path = pNewPicturePath;
                                        keySelections.Selections[i].TriadPictures.DispensingPicture.LoadThumb();
                                    }
                                    break;
                                case SelectionState.Disabled:
                                    if (keySelections.Selections[i].TriadPictures.DisabledPicture != null)
                                    {
                                        keySelections.Selections[i].TriadPictures.DisabledPicture.Path = pNewPicturePath;
                                        keySelections.Selections[i].TriadPictures.DisabledPicture.LoadThumb();
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Entries updated before an exception keep the new path, and the rest keep the old
                // one.
                lRetCode = WriteException(e);
            }
            return lRetCode;
        }
        /// <summary>
        /// Parses the number and state from the name and updates the same Enabled, Dispensing or
        /// Disabled picture paths as UpdateSelectionPicturePath, in both the file-system triads and
        /// the key selections. Triads use the same dispose, set path and reload order.
        /// </summary>
        public RetCodes UpdateSelectionMaskPath(string pTargetPictureName, string pNewPicturePath)
        {
            RetCodes lRetCode = RetCodes.Ok;
            int lSelectionNumber = -1;
            SelectionState lSelectionState = SelectionState.Enabled;

            try
            {
                // The number and state are taken from the name with the same
                // SelectionItemFromFileSystem helpers used for picture names.
                lSelectionNumber = SelectionItemFromFileSystem.GetNumericFromSelectionPictureName(pTargetPictureName);
                lSelectionState = SelectionItemFromFileSystem.GetStateFromSelectionPictureName(pTargetPictureName);
                if (selectionTriadsFromFileSystem != null)
                {
                    for (int i = 0; i < selectionTriadsFromFileSystem.Count; i++)
                    {
                        if (selectionTriadsFromFileSystem[i].NumericName == lSelectionNumber)
                        {
                            switch (lSelectionState)
                            {
                                case SelectionState.Enabled:
                                    if (selectionTriadsFromFileSystem[i].EnabledPicture != null)
                                    {
                                        selectionTriadsFromFileSystem[i].EnabledPicture.DisposeThumb();
                                        selectionTriadsFromFileSystem[i].EnabledPicture.Path = pNewPicturePath;
                                        selectionTriadsFromFileSystem[i].EnabledPicture.LoadThumb();
                                    }
                                    break;
                                case SelectionState.Dispensing:
                                    if (selectionTriadsFromFileSystem[i].DispensingPicture != null)
                                    {
                                        selectionTriadsFromFileSystem[i].DispensingPicture.DisposeThumb();
                                        selectionTriadsFromFileSystem[i].DispensingPicture.Path = pNewPicturePath;
                                        selectionTriadsFromFileSystem[i].DispensingPicture.LoadThumb();
                                    }
                                    break;
                                case SelectionState.Disabled:
                                    if (selectionTriadsFromFileSystem[i].DisabledPicture != null)
                                    {
                                        selectionTriadsFromFileSystem[i].DisabledPicture.DisposeThumb();
                                        selectionTriadsFromFileSystem[i].DisabledPicture.Path = pNewPicturePath;
                                        selectionTriadsFromFileSystem[i].DisabledPicture.LoadThumb();
                                    }
                                    break;
                            }
                        }
                    }
                }
                if (keySelectionListXml != null)
                {
                    for (int i = 0; i < keySelections.Count; i++)
                    {
                        if (keySelections.Selections[i].TriadId == lSelectionNumber && keySelections.Selections[i].TriadPictures != null)
                        {
                            switch (lSelectionState)
                            {
                                case SelectionState.Enabled:
                                    if (keySelections.Selections[i].TriadPictures.EnabledPicture != null)
                                    {
                                        // As in the picture update, a key-selection picture gets
                                        // the new path followed by a fresh LoadThumb.
                                        keySelections.Selections[i].TriadPictures.EnabledPicture.Path = pNewPicturePath;
                                        keySelections.Selections[i].TriadPictures.EnabledPicture.LoadThumb();
                                    }
                                    break;
                                case SelectionState.Dispensing:
                                    if (keySelections.Selections[i].TriadPictures.DispensingPicture != null)
                                    {
                                        keySelections.Selections[i].TriadPictures.DispensingPicture.Path = pNewPicturePath;
                                        keySelections.Selections[i].TriadPictures.DispensingPicture.LoadThumb();
                                    }
                                    break;
                                case SelectionState.Disabled:
                                    if (keySelections.Selections[i].TriadPictures.DisabledPicture != null)
                                    {
                                        keySelections.Selections[i].TriadPictures.DisabledPicture.Path = pNewPicturePath;
                                        keySelections.Selections[i].TriadPictures.DisabledPicture.LoadThumb();
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // As in the picture method, entries already changed before an exception keep the
                // new path.
                lRetCode = WriteException(e);
            }
            return lRetCode;
        }
    }
}
