/*
 * Holds a playlist's animation entries for XML serialization, as repeated "Animation" elements
 * plus a GTReadOnly attribute, and offers id-range operations that list, add, remove, reset and
 * allocate entries. Every constructor leaves the list non-null. The read-only flag lives in one
 * field that both the string attribute and the bool property read and write. Range operations
 * share an inclusive pMin..pMax test on each entry's Id, and GetFirstFreeId depends on
 * GetIdsInRange returning those ids sorted. The single-entry remove and reset methods report
 * through an out flag whether any remaining entry still names the same definition file.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion
{
    public class XmlPlaylists_Animations
    {
        #region Public Properties
        
        /// <summary>
        /// Backing list for Animations; every constructor sets it to a list of its own.
        /// </summary>
        private List<XmlPlaylists_Animation> animations;
        /// <summary>
        /// Shared by ReadOnlyString, ReadOnly and HasLocks.
        /// </summary>
        private bool readOnly;

        [XmlElement("Animation")]
        public List<XmlPlaylists_Animation> Animations
        {
            get { return (animations); }
            // Stores a new list built from the assigned one, so later changes to the caller's list
            // do not affect this object.
            set { animations = new List<XmlPlaylists_Animation>(value); }
        }

        [XmlAttribute("GTReadOnly")]
        [System.ComponentModel.DefaultValue("false")]
        public string ReadOnlyString
        {
            get{ return (readOnly.ToString()); }
            // Case-insensitive match against the text of true, so "true" and "TRUE" set the flag
            // and any other text clears it.
            set{ readOnly = (value.ToUpper() == (true.ToString()).ToUpper()); }
        }

        [XmlIgnore]
        public bool ReadOnly
        {
            get{ return (readOnly); }
            set{ readOnly = value; }
        }

        [XmlIgnore]
        public bool HasLocks
        {
            get
            {
                // Starts as true when the whole collection is read-only, which skips the scan of
                // the entries.
                bool hasLocks = readOnly;
                
                if( !hasLocks && (animations != null) )
                {
                    for( int i = 0; i < animations.Count; i ++ )
                    {
                        // Each entry's HasLocks overwrites the result, and the loop stops at the
                        // first true one. An empty list leaves it false.
                        hasLocks = animations[i].HasLocks;
                        
                        if( hasLocks )
                        {
                            break;
                        }
                    }
                }

                return (hasLocks);
            }
        }
        
        #endregion
        
#region Init stuff

        #region Constructors

        public XmlPlaylists_Animations()
        {
            InitXmlPlaylists_Animations(null, false);
        }
        
        public XmlPlaylists_Animations(List<XmlPlaylists_Animation> pAnimations)
        {
            InitXmlPlaylists_Animations(pAnimations, false);
        }

        public XmlPlaylists_Animations(List<XmlPlaylists_Animation> pAnimations, bool pReadOnly)
        {
            InitXmlPlaylists_Animations(pAnimations, pReadOnly);
        }

        #endregion

        /// <summary>
        /// Shared by the constructors: copies the given list into a new one, or starts empty on
        /// null, so animations is never null afterwards.
        /// </summary>
        private void InitXmlPlaylists_Animations( List<XmlPlaylists_Animation> pAnimations, bool pReadOnly)
        {
            if( pAnimations != null )
            {
                animations = new List<XmlPlaylists_Animation>(pAnimations);
            }
            else
            {
                animations = new List<XmlPlaylists_Animation>();
            }

            readOnly = pReadOnly;
        }

        #region Copy constructors

        public XmlPlaylists_Animations(XmlPlaylists_Animations pCopy)
        {
            if( pCopy != null )
            {
                // Builds a new list holding pCopy's entries. No per-entry copy is made here.
                InitXmlPlaylists_Animations(pCopy.Animations, pCopy.ReadOnly);
            }
            else
            {
                InitXmlPlaylists_Animations(null, false);
            }
        }
        
        #endregion
        
#endregion Init stuff

#region Constructors from lists

        /// <summary>
        /// Wraps each media item in a new XmlPlaylists_Animation, keeping the input order. The
        /// read-only flag keeps its default of false on both branches.
        /// </summary>
        public XmlPlaylists_Animations(List<GigaTouch.Package.MediaItemFromXml> pMediaItemList)
        {
            if( pMediaItemList != null )
            {
                animations = new List<XmlPlaylists_Animation>();
                        
                for( int i = 0; i < pMediaItemList.Count; i ++ )
                {
                    animations.Add(new XmlPlaylists_Animation(pMediaItemList[i]));
                }
            }
            else
            {
                InitXmlPlaylists_Animations(null, false);
            }
        }

#endregion
        
#region ToString() stuff

        public override string ToString ()
        {
            return (this.ToString(0));
        }

        public string ToString (int tabLevel)
        {
            string rs = "";
            
            // The first line is just the indent, followed by "(RO) " when read-only, then a
            // newline.
            rs += GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) + (readOnly == true ? "(RO) " : "") + Environment.NewLine;
            
            if( animations != null )
            {
                // The header has no newline after it. Each entry's own ToString at tabLevel + 1
                // follows directly.
                rs += GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) + "Animations";

                foreach(XmlPlaylists_Animation animation in animations)
                {
                    rs += animation.ToString(tabLevel + 1);
                }
            }

            return (rs);
        }

#endregion
        
#region Handling Definitions

        /// <summary>
        /// Deletes every entry whose Id lies in the inclusive range pMin..pMax. An exception is
        /// logged through WriteException, and its return code is passed back in place of Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveDefinitions(int pMin, int pMax)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            
            try
            {
                if( (animations != null) )
                {
                    for( int i = 0; i < animations.Count; i ++ )
                    {
                        if( (animations[i].Id >= pMin) && (animations[i].Id <= pMax) )
                        {
                            animations.RemoveAt(i);
                            // Steps back after RemoveAt, because the next entry has shifted into
                            // slot i. For ids [5,6,9] and range 5..6, both 5 and 6 are removed and
                            // 9 stays.
                            i --;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                ret = GigaTouchGlobal.WriteException(exc);
            }
            
            return (ret);
        }

        /// <summary>
        /// Collects the entries whose Id lies in pMin..pMax, in list order. These are the entries
        /// themselves, not copies.
        /// </summary>
        public List<XmlPlaylists_Animation> GetDefinitions(int pMin, int pMax)
        {
            List<XmlPlaylists_Animation> res = null;

            try
            {
                res = new List<XmlPlaylists_Animation>();
                
                if( (animations != null) )
                {
                    for( int i = 0; i < animations.Count; i ++ )
                    {
                        if( (animations[i].Id >= pMin) && (animations[i].Id <= pMax) )
                        {
                            res.Add(animations[i]);
                        }
                    }
                }
                
                if( res.Count == 0 )
                {
                    // Callers get null instead of an empty list when nothing matches, and also
                    // when an exception is thrown before the list is created.
                    res = null;
                }

            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
            
            return (res);
        }

        public GigaTouchGlobal.RetCodes AddDefinitions(List<XmlPlaylists_Animation> pNewDefinitions)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            
            try
            {
                if( (animations != null) && (pNewDefinitions != null) )
                {
                    // Appends the new entries at the end without checking for duplicate ids. A
                    // null argument leaves the list unchanged.
                    animations.AddRange(pNewDefinitions.ToArray());
                }
            }
            catch (Exception exc)
            {
                ret = GigaTouchGlobal.WriteException(exc);
            }

            return (ret);
        }

        /// <summary>
        /// Returns the lowest id from pMin up that no entry in pMin..pMax uses, or -1 when every id
        /// up to pMax is taken. pType does not take part in the search.
        /// </summary>
        public int GetFirstFreeId(int pMin, int pMax, GigaTouchGlobal.MediaType pType)
        {
            int free = -1;
            List<int> ids = null;
            bool found = false;
            
            if( animations != null )
            {
                ids = GetIdsInRange( pMin, pMax );
                
                if( ids != null )
                {
                    // Walks upward from pMin while the candidate is present in the sorted id list.
                    // For pMin 3, pMax 10 and ids [3,4,6], it finds 3 and 4, stops at 5 and
                    // returns 5. With no ids in range, the result is pMin.
                    free = pMin;
                    
                    do
                    {
                        found = false;
                        
                        for( int i = 0; i < ids.Count; i ++ )
                        {
                            if( ids[i] == free )
                            {
                                found = true;
                                // Removes the matched id so that later scans are shorter. A
                                // duplicate id leaves its second copy behind, which no larger
                                // candidate can match.
                                ids.RemoveAt(i);
                                break;
                            }
                        }
                        
                        if( found )
                        {
                            free ++;
                        }
                    }
                    while(found);
                    
                    // Covers a fully used range. For pMin 1, pMax 2 and ids [1,2], the candidate
                    // reaches 3 and -1 is returned.
                    if( free > pMax )
                    {
                        free = -1;
                    }
                }
            }
            
            return (free);
        }

        /// <summary>
        /// Gathers the Ids inside pMin..pMax and sorts them ascending. It is null only when
        /// animations is null.
        /// </summary>
        private List<int> GetIdsInRange(int pMin, int pMax)
        {
            List<int> res = null;
            
            if( animations != null )
            {
                res = new List<int>();
                
                for( int i = 0; i < animations.Count; i ++ )
                {
                    if( (animations[i].Id >= pMin) && (animations[i].Id <= pMax) )
                    {
                        res.Add(animations[i].Id);
                    }
                }
                res.Sort((a, b) => a < b ? -1 : a == b ? 0 : 1);
            }
            
            return (res);
        }

        /// <summary>
        /// Removes the first entry with pItemId. pCanRemoveFromFS stays true only if no remaining
        /// entry names the removed entry's DefinitionFileName.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveAnimationDefinition( int pItemId, out bool pCanRemoveFromFS )
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            string fn = "";
            
            pCanRemoveFromFS = true;

            if( animations != null )
            {
                for( int i = 0; i < animations.Count; i ++ )
                {
                    if( animations[i].Id == pItemId )
                    {
                        fn = animations[i].DefinitionFileName;
                        animations.RemoveAt(i);
                        break;
                    }
                }
                
                // Runs after the removal, so the removed entry itself is not counted. When no id
                // matched, fn is still "" and the scan looks for entries with that name.
                for( int i = 0; i < animations.Count; i ++ )
                {
                    if( animations[i].DefinitionFileName == fn )
                    {
                        pCanRemoveFromFS = false;
                        break;
                    }
                }
            }
            
            return (ret);
        }

        public GigaTouchGlobal.RetCodes RemoveAnimationDefinitions( List<int> pItemIds )
        {
            // The one-argument form uses the true branch, which empties the caller's id list.
            return (RemoveAnimationDefinitions(pItemIds, true));
        }

        /// <summary>
        /// Both branches remove at most one entry per id in pItemIds, and Ok is returned in all
        /// cases.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveAnimationDefinitions( List<int> pItemIds, bool pParallel )
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            
            if( (animations != null) && (pItemIds != null) )
            {
                if( pParallel )
                {
                    // Consumes pItemIds from the end, so the caller's list is empty on return.
                    // Each id removes the first entry that carries it, and an id with no match is
                    // simply dropped.
                    while( pItemIds.Count > 0 )
                    {
                        bool removed = false;

                        for( int i = 0; i < animations.Count; i ++ )
                        {
                            if( animations[i].Id == pItemIds[pItemIds.Count - 1] )
                            {
                                pItemIds.RemoveAt(pItemIds.Count - 1);
                                animations.RemoveAt(i);
                                removed = true;
                                break;
                            }
                        }

                        if( !removed )
                        {
                            pItemIds.RemoveAt(pItemIds.Count - 1);
                        }
                    }
                }
                else
                {
                    // Leaves pItemIds unchanged. For each id, the entries are scanned backwards,
                    // so the last entry with that id is the one removed.
                    for( int i = pItemIds.Count - 1; i >= 0; i -- )
                    {
                        for( int j = animations.Count - 1; j >= 0; j -- )
                        {
                            if( animations[j].Id == pItemIds[i] )
                            {
                                animations.RemoveAt(j);
                                break;
                            }
                        }
                    }
                }
            }
            
            return (ret);
        }

        /// <summary>
        /// Points the entry with pItemId at the file name "0.mp4" instead of deleting it.
        /// pCanResetFromFS reports whether any entry still names the old file.
        /// </summary>
        public GigaTouchGlobal.RetCodes ResetAnimationDefinition( int pItemId, out bool pCanResetFromFS )
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            string fn = "";
            
            pCanResetFromFS = true;

            if( animations != null )
            {
                for( int i = 0; i < animations.Count; i ++ )
                {
                    if( animations[i].Id == pItemId )
                    {
                        fn = animations[i].DefinitionFileName;
                        animations[i].DefinitionFileName = "0.mp4";
                        break;
                    }
                }
                
                // The reset entry now carries "0.mp4", so it only matches here if its old name was
                // that same text.
                for( int i = 0; i < animations.Count; i ++ )
                {
                    if( animations[i].DefinitionFileName == fn )
                    {
                        pCanResetFromFS = false;
                        break;
                    }
                }
            }
            
            return (ret);
        }

#endregion
        
    }
}
