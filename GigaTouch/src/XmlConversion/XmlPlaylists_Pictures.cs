/*
 * Holds a playlist's picture entries for XML serialization, as repeated "Picture" elements plus a
 * GTReadOnly attribute, and offers id-range operations that list, add, remove, reset and allocate
 * entries. Every constructor leaves the list non-null. The read-only flag is one field exposed
 * both as attribute text and as a bool. Range operations use an inclusive pMin..pMax test on each
 * entry's Id, and GetFirstFreeId depends on the sorted ids from GetIdsInRange. The single-entry
 * remove and reset methods say through an out flag whether another entry still names the same
 * definition file.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace GigaTouch.XmlConversion
{
    public class XmlPlaylists_Pictures
    {
        #region Public Properties
        
        /// <summary>
        /// Backing list for Pictures; the constructors always give it a list of its own.
        /// </summary>
        private List<XmlPlaylists_Picture> pictures;
        private bool readOnly;

        [XmlElement("Picture")]
        public List<XmlPlaylists_Picture> Pictures
        {
            get { return (pictures); }
            // Copies the assigned list, so this object does not share the caller's list instance.
            set { pictures = new List<XmlPlaylists_Picture>(value); }
        }

        [XmlAttribute("GTReadOnly")]
        [System.ComponentModel.DefaultValue("false")]
        public string ReadOnlyString
        {
            get{ return (readOnly.ToString()); }
            // Compares upper-cased text with the upper-cased text of true. "True", "true" and
            // "TRUE" set the flag, and anything else clears it.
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
                // A read-only collection counts as locked at once, without looking at the entries.
                bool hasLocks = readOnly;
                
                if( !hasLocks && (pictures != null) )
                {
                    for( int i = 0; i < pictures.Count; i ++ )
                    {
                        // Stops at the first entry that reports HasLocks. An empty list gives
                        // false.
                        hasLocks = pictures[i].HasLocks;
                        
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

        public XmlPlaylists_Pictures()
        {
            InitXmlPlaylists_Pictures(null, false);
        }
        
        public XmlPlaylists_Pictures(List<XmlPlaylists_Picture> pPictures)
        {
            InitXmlPlaylists_Pictures(pPictures, false);
        }

        public XmlPlaylists_Pictures(List<XmlPlaylists_Picture> pPictures, bool pReadOnly)
        {
            InitXmlPlaylists_Pictures(pPictures, pReadOnly);
        }

        #endregion

        /// <summary>
        /// Copies the given list into a new one, or creates an empty list on null, then stores the
        /// flag.
        /// </summary>
        private void InitXmlPlaylists_Pictures( List<XmlPlaylists_Picture> pPictures, bool pReadOnly)
        {
            if( pPictures != null )
            {
                pictures = new List<XmlPlaylists_Picture>(pPictures);
            }
            else
            {
                pictures = new List<XmlPlaylists_Picture>();
            }

            readOnly = pReadOnly;
        }

        #region Copy constructors

        public XmlPlaylists_Pictures(XmlPlaylists_Pictures pCopy)
        {
            if( pCopy != null )
            {
                // The new list holds pCopy's entries themselves; no per-entry copy is made here.
                InitXmlPlaylists_Pictures(pCopy.Pictures, pCopy.ReadOnly);
            }
            else
            {
                InitXmlPlaylists_Pictures(null, false);
            }
        }
        
        #endregion
        
#endregion Init stuff

#region Constructors from lists

        /// <summary>
        /// Converts each media item into an XmlPlaylists_Picture in input order. ReadOnly keeps its
        /// default of false.
        /// </summary>
        public XmlPlaylists_Pictures(List<GigaTouch.Package.MediaItemFromXml> pMediaItemList)
        {
            if( pMediaItemList != null )
            {
                pictures = new List<XmlPlaylists_Picture>();
                        
                for( int i = 0; i < pMediaItemList.Count; i ++ )
                {
                    pictures.Add(new XmlPlaylists_Picture(pMediaItemList[i]));
                }
            }
            else
            {
                InitXmlPlaylists_Pictures(null, false);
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
            
            // Indent, then "(RO) " only when read-only, then a newline.
            rs += GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) + (readOnly == true ? "(RO) " : "") + Environment.NewLine;
            
            if( pictures != null )
            {
                // The "Pictures" header is followed directly by the entries at one deeper tab
                // level, with no newline between them.
                rs += GigaTouch.GTGlobal.StringManager.AddTab(tabLevel) + "Pictures";

                foreach(XmlPlaylists_Picture picture in pictures)
                {
                    rs += picture.ToString(tabLevel + 1);
                }
            }

            return (rs);
        }

#endregion
        
#region Handling Definitions

        /// <summary>
        /// Deletes all entries with Id in pMin..pMax inclusive. An exception's return code from
        /// WriteException replaces Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemoveDefinitions(int pMin, int pMax)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            
            try
            {
                if( (pictures != null) )
                {
                    for( int i = 0; i < pictures.Count; i ++ )
                    {
                        if( (pictures[i].Id >= pMin) && (pictures[i].Id <= pMax) )
                        {
                            pictures.RemoveAt(i);
                            // Re-checks slot i, which now holds the following entry. For ids
                            // [2,3,3] and range 3..3, both 3s are removed.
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
        /// Returns the matching entries themselves, in list order.
        /// </summary>
        public List<XmlPlaylists_Picture> GetDefinitions(int pMin, int pMax)
        {
            List<XmlPlaylists_Picture> res = null;

            try
            {
                res = new List<XmlPlaylists_Picture>();
                
                if( (pictures != null) )
                {
                    for( int i = 0; i < pictures.Count; i ++ )
                    {
                        if( (pictures[i].Id >= pMin) && (pictures[i].Id <= pMax) )
                        {
                            res.Add(pictures[i]);
                        }
                    }
                }
                
                if( res.Count == 0 )
                {
                    // An empty result becomes null, so callers test for null rather than for a
                    // count of zero.
                    res = null;
                }

            }
            catch (Exception exc)
            {
                GigaTouchGlobal.WriteException(exc);
            }
            
            return (res);
        }

        public GigaTouchGlobal.RetCodes AddDefinitions(List<XmlPlaylists_Picture> pNewDefinitions)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            
            try
            {
                if( (pictures != null) && (pNewDefinitions != null) )
                {
                    // Appends without any id check. A null argument adds nothing.
                    pictures.AddRange(pNewDefinitions.ToArray());
                }
            }
            catch (Exception exc)
            {
                ret = GigaTouchGlobal.WriteException(exc);
            }

            return (ret);
        }

        /// <summary>
        /// Lowest unused id in pMin..pMax, or -1 if none is free. pType plays no part in the
        /// result.
        /// </summary>
        public int GetFirstFreeId(int pMin, int pMax, GigaTouchGlobal.MediaType pType)
        {
            int free = -1;
            List<int> ids = null;
            bool found = false;
            
            if( pictures != null )
            {
                ids = GetIdsInRange( pMin, pMax );
                
                if( ids != null )
                {
                    // Starts at pMin and moves up while the candidate appears among the sorted
                    // ids. For pMin 10, pMax 20 and ids [10,11,13], the result is 12.
                    free = pMin;
                    
                    do
                    {
                        found = false;
                        
                        for( int i = 0; i < ids.Count; i ++ )
                        {
                            if( ids[i] == free )
                            {
                                found = true;
                                // Each matched id is dropped, shrinking the list that the next
                                // scan has to search.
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
                    
                    // When every id from pMin to pMax is used, the candidate ends at pMax + 1 and
                    // this turns it into -1.
                    if( free > pMax )
                    {
                        free = -1;
                    }
                }
            }
            
            return (free);
        }

        /// <summary>
        /// Sorted ascending list of the Ids in range. It is null only when pictures is null.
        /// </summary>
        private List<int> GetIdsInRange(int pMin, int pMax)
        {
            List<int> res = null;
            
            if( pictures != null )
            {
                res = new List<int>();
                
                for( int i = 0; i < pictures.Count; i ++ )
                {
                    if( (pictures[i].Id >= pMin) && (pictures[i].Id <= pMax) )
                    {
                        res.Add(pictures[i].Id);
                    }
                }
                res.Sort((a, b) => a < b ? -1 : a == b ? 0 : 1);
            }
            
            return (res);
        }

        /// <summary>
        /// Drops the first entry with pItemId. pCanRemoveFromFS becomes false if another entry
        /// still uses the same DefinitionFileName.
        /// </summary>
        public GigaTouchGlobal.RetCodes RemovePictureDefinition( int pItemId, out bool pCanRemoveFromFS )
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            string fn = "";
            
            pCanRemoveFromFS = true;

            if( pictures != null )
            {
                for( int i = 0; i < pictures.Count; i ++ )
                {
                    if( pictures[i].Id == pItemId )
                    {
                        fn = pictures[i].DefinitionFileName;
                        pictures.RemoveAt(i);
                        break;
                    }
                }
                
                // Checked after the removal, so only other entries can keep the file in use.
                for( int i = 0; i < pictures.Count; i ++ )
                {
                    if( pictures[i].DefinitionFileName == fn )
                    {
                        pCanRemoveFromFS = false;
                        break;
                    }
                }
            }
            
            return (ret);
        }

        public GigaTouchGlobal.RetCodes RemovePictureDefinitions( List<int> pItemIds )
        {
            // Delegates with true, the branch that consumes the caller's id list.
            return (RemovePictureDefinitions(pItemIds, true));
        }

        public GigaTouchGlobal.RetCodes RemovePictureDefinitions( List<int> pItemIds, bool pParallel )
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            
            if( (pictures != null) && (pItemIds != null) )
            {
                if( pParallel )
                {
                    // Takes ids from the end of pItemIds until it is empty. An id with no matching
                    // entry is discarded, and a matching id removes the first such entry.
                    while( pItemIds.Count > 0 )
                    {
                        bool removed = false;

                        for( int i = 0; i < pictures.Count; i ++ )
                        {
                            if( pictures[i].Id == pItemIds[pItemIds.Count - 1] )
                            {
                                pItemIds.RemoveAt(pItemIds.Count - 1);
                                pictures.RemoveAt(i);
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
                    // pItemIds is left intact. Entries are searched from the back, so the last
                    // entry with each id is removed.
                    for( int i = pItemIds.Count - 1; i >= 0; i -- )
                    {
                        for( int j = pictures.Count - 1; j >= 0; j -- )
                        {
                            if( pictures[j].Id == pItemIds[i] )
                            {
                                pictures.RemoveAt(j);
                                break;
                            }
                        }
                    }
                }
            }
            
            return (ret);
        }

        /// <summary>
        /// Sets the entry with pItemId to the file name "0.png" and reports through pCanResetFromFS
        /// whether any entry still uses the old name.
        /// </summary>
        public GigaTouchGlobal.RetCodes ResetPictureDefinition( int pItemId, out bool pCanResetFromFS )
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            string fn = "";
            
            pCanResetFromFS = true;

            if( pictures != null )
            {
                for( int i = 0; i < pictures.Count; i ++ )
                {
                    if( pictures[i].Id == pItemId )
                    {
                        fn = pictures[i].DefinitionFileName;
                        pictures[i].DefinitionFileName = "0.png";
                        break;
                    }
                }
                
                // If no entry had pItemId, fn stays "" and this scan looks for entries with an
                // empty file name.
                for( int i = 0; i < pictures.Count; i ++ )
                {
                    if( pictures[i].DefinitionFileName == fn )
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
