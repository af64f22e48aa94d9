/*
 * Turns picture and animation entries from the XML model into media definitions that carry an id,
 * a Windows directory, Linux and Windows relative folders, a file name, a group, a cache flag, a
 * design size and a read-only flag. The XML constructors convert the entry's Linux-style relative
 * file name into a Windows path under a base folder. They take the relative folders from the
 * entry's own folder when it lies under the given SD path, and otherwise from the standard
 * animations or pictures folders of GTGlobal.PathManager. MediaItemListFromXml builds a list from
 * a whole XML collection and uses Id as the key for removal and replacement.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Infragistics.Win.UltraWinExplorerBar;

namespace GigaTouch.Package
{
    /// <summary>
    /// Resapresenta la definizione di un media preso da un file xml.
    /// </summary>
    public class MediaItemFromXml
    {
        #region FIELDS AND PROPERTIES

        private int id = -1;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string path = "";
        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        private string relativePath_Linux = "";
        public string RelativePath_Linux
        {
            get { return relativePath_Linux; }
            set { relativePath_Linux = value; }
        }

        private string relativePath_Win = "";
        public string RelativePath_Win
        {
            get { return relativePath_Win; }
            set { relativePath_Win = value; }
        }

        private string itemName_ext = "";
        public string ItemName_ext
        {
            get { return itemName_ext; }
            set { itemName_ext = value; }
        }

        private string itemName_noExt = "";
        public string ItemName_noExt
        {
            get { return itemName_noExt; }
            set { itemName_noExt = value; }
        }

        private string group = "";
        public string Group
        {
            get { return group; }
            set { group = value; }
        }

        private GigaTouchGlobal.MediaLocation location;
        public GigaTouchGlobal.MediaLocation Location
        {
            get { return location; }
            set { location = value; }
        }

        private bool cache;
        public bool Cache
        {
            get { return cache; }
            set { cache = value; }
        }

        /// <summary>
        /// -1 means no design size was given; every constructor without size parameters passes -1
        /// for both width and height.
        /// </summary>
        private int designWidth = -1;
        public int DesignWidth
        {
            get { return designWidth; }
            set { designWidth = value; }
        }

        private int designHeight = -1;
        public int DesignHeight
        {
            get { return designHeight; }
            set { designHeight = value; }
        }

        private bool readOnly;
        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; }
        }
        #endregion

        #region CONSTRUCTORS

        public MediaItemFromXml()
        {
            Init_MediaItemDefinition(-1, "", "", "", GigaTouchGlobal.MediaLocation.Repository, false, -1, -1, false);
        }

        public MediaItemFromXml(int pId)
        {
            Init_MediaItemDefinition(pId, "", "", "", GigaTouchGlobal.MediaLocation.Repository, false, -1, -1, false);
        }

        public MediaItemFromXml(int pId, string pPath, string pFileName_ext)
        {
            Init_MediaItemDefinition(pId, pPath, pFileName_ext, "", GigaTouchGlobal.MediaLocation.Repository, false, -1, -1, false);
        }

        public MediaItemFromXml(int pId, string pPath, string pFileName_ext, int pDesignWidth, int pDesignHeight)
        {
            Init_MediaItemDefinition(pId, pPath, pFileName_ext, "", GigaTouchGlobal.MediaLocation.Repository, false, pDesignWidth, pDesignHeight, false);
        }

        public MediaItemFromXml(int pId, string pPath, string pItemName_ext, string pGroup)
        {
            Init_MediaItemDefinition(pId, pPath, pItemName_ext, pGroup, GigaTouchGlobal.MediaLocation.Repository, false, -1, -1, false);
        }

        public MediaItemFromXml(int pId, string pPath, string pItemName_ext, string pGroup, int pDesignWidth, int pDesignHeight)
        {
            Init_MediaItemDefinition(pId, pPath, pItemName_ext, pGroup, GigaTouchGlobal.MediaLocation.Repository, false, pDesignWidth, pDesignHeight, false);
        }

        public MediaItemFromXml(int pId, string pPath, string pItemName_ext, string pGroup, GigaTouchGlobal.MediaLocation pLocation)
        {
            Init_MediaItemDefinition(pId, pPath, pItemName_ext, pGroup, pLocation, false, -1, -1, false);
        }

        public MediaItemFromXml(int pId, string pPath, string pItemName_ext, string pGroup, GigaTouchGlobal.MediaLocation pLocation, int pDesignWidth, int pDesignHeight)
        {
            Init_MediaItemDefinition(pId, pPath, pItemName_ext, pGroup, pLocation, false, pDesignWidth, pDesignHeight, false);
        }

        public MediaItemFromXml(int pId, string pPath, string pItemName_ext, string pGroup, GigaTouchGlobal.MediaLocation pLocation, bool pCache)
        {
            Init_MediaItemDefinition(pId, pPath, pItemName_ext, pGroup, pLocation, pCache, -1, -1, false);
        }

        public MediaItemFromXml(int pId, string pPath, string pItemName_ext, string pGroup, GigaTouchGlobal.MediaLocation pLocation, bool pCache, int pDesignWidth, int pDesignHeight)
        {
            Init_MediaItemDefinition(pId, pPath, pItemName_ext, pGroup, pLocation, pCache, pDesignWidth, pDesignHeight, false);
        }

        public MediaItemFromXml(int pId, string pPath, string pItemName_ext, string pGroup, GigaTouchGlobal.MediaLocation pLocation, bool pCache, bool pReadOnly)
        {
            Init_MediaItemDefinition(pId, pPath, pItemName_ext, pGroup, pLocation, pCache, -1, -1, pReadOnly);
        }

        public MediaItemFromXml(int pId, string pPath, string pItemName_ext, string pGroup, GigaTouchGlobal.MediaLocation pLocation, bool pCache, int pDesignWidth, int pDesignHeight, bool pReadOnly)
        {
            Init_MediaItemDefinition(pId, pPath, pItemName_ext, pGroup, pLocation, pCache, pDesignWidth, pDesignHeight, pReadOnly);
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Fills every field except the relative folders, which are reset to empty, and derives
        /// ItemName_noExt from the name with its extension.
        /// </summary>
        public void Init_MediaItemDefinition(int pId, string pPath, string pItemName_ext, string pGroup, GigaTouchGlobal.MediaLocation pLocation, bool pCache, int pDesignWidth, int pDesignHeight, bool pReadOnly)
        {
            this.id = pId;
            this.path = pPath;
            this.relativePath_Win = "";
            this.relativePath_Linux = "";
            this.itemName_ext = pItemName_ext;
            this.itemName_noExt = SystemUtil.GetFileName_noExt(pItemName_ext);
            this.group = pGroup;
            this.location = pLocation;
            this.cache = pCache;
            this.designWidth = pDesignWidth;
            this.designHeight = pDesignHeight;
            this.readOnly = pReadOnly;
        }

        /// <summary>
        /// Same as the other overload, but also stores both relative folders; pFullPath is stored
        /// directly as the Windows directory.
        /// </summary>
        public void Init_MediaItemDefinition(int pId, string pFullPath, string pRelativePath_Win, string pRelativePath_Linux, string pItemName_ext, string pGroup, GigaTouchGlobal.MediaLocation pLocation, bool pCache, int pDesignWidth, int pDesignHeight, bool pReadOnly)
        {
            this.id = pId;
            this.path = pFullPath;
            this.relativePath_Linux = pRelativePath_Linux;
            this.relativePath_Win = pRelativePath_Win;
            this.itemName_ext = pItemName_ext;
            this.itemName_noExt = SystemUtil.GetFileName_noExt(pItemName_ext);
            this.group = pGroup;
            this.location = pLocation;
            this.designWidth = pDesignWidth;
            this.designHeight = pDesignHeight;
            this.cache = pCache;
            this.readOnly = pReadOnly;
        }

        /// <summary>
        /// Copies the field values of pCopy except the two relative folders, which keep their empty
        /// initial values. A null source gives the defaults: id -1, empty strings, repository
        /// location, no cache, size -1 by -1, not read-only.
        /// </summary>
        public MediaItemFromXml(MediaItemFromXml pCopy)
        {
            if (pCopy != null)
            {
                this.id = pCopy.Id;
                this.ItemName_ext = pCopy.ItemName_ext;
                this.ItemName_noExt = pCopy.ItemName_noExt;
                this.Path = pCopy.Path;
                this.group = pCopy.Group;
                this.location = pCopy.Location;
                this.cache = pCopy.Cache;
                this.DesignWidth = pCopy.DesignWidth;
                this.DesignHeight = pCopy.DesignHeight;
                this.readOnly = pCopy.ReadOnly;
            }
            else
            {
                Init_MediaItemDefinition(-1, "", "", "", GigaTouchGlobal.MediaLocation.Repository, false, -1, -1, false);
            }
        }

        /// <summary>
        /// Builds the definition from an XML animation entry. path starts as the base folder joined
        /// with the entry's Windows-style directory, and trimming the trailing backslash keeps path
        /// equal to the base folder when the entry has no directory. A null entry leaves every
        /// field at its initial value. Location is not assigned, so it keeps the enum's default
        /// value.
        /// </summary>
        public MediaItemFromXml(GigaTouch.XmlConversion.XmlCommon_Animation pAnimation, string pBasePath, string pSDPath)
        {
            string fileFullName = "";

            if (pAnimation != null)
            {
                //prepara le stringhe dei percorsi in formato windows
                fileFullName = GTGlobal.PathManager.LinuxToWindowsPath(pAnimation.RelativeFileName);

                path = pBasePath + "\\" + System.IO.Path.GetDirectoryName(fileFullName);
                path = path.TrimEnd('\\');

                // Entries under the SD path keep their own folder. The Linux folder uses forward
                // slashes, and the Windows folder is GTGlobal.PathManager.App followed by the part
                // after the SD prefix, with backslashes. An empty pSDPath matches every entry,
                // because String.StartsWith returns true for an empty prefix.
                if (pAnimation.RelativeFileName.StartsWith(pSDPath))
                {
                    relativePath_Linux = SystemUtil.GetFolderPath(pAnimation.RelativeFileName).Replace('\\', '/');
                    relativePath_Win = GTGlobal.PathManager.App + "\\" + relativePath_Linux.Substring(pSDPath.Length).Replace('/', '\\');

                    relativePath_Win = relativePath_Win.TrimEnd('\\');
                }
                else 
                {
                    // Other entries use the standard animations folders, and the Windows one is
                    // appended to path unless it is empty.
                    relativePath_Linux = GTGlobal.PathManager.Animations_Linux;
                    relativePath_Win = GTGlobal.PathManager.Animations;
                    path += relativePath_Win != "" ? "\\" + relativePath_Win : "";
                }

                itemName_ext = System.IO.Path.GetFileName(fileFullName);
                itemName_noExt = SystemUtil.GetFileName_noExt(itemName_ext);

                id = pAnimation.Id;
                group = pAnimation.Group;
                // The cache flag is true only when StringCache reads "true" in any letter case;
                // any other text gives false.
                cache = pAnimation.StringCache.ToUpper() == "true".ToUpperInvariant() ? true : false;
                designWidth = pAnimation.DesignWidth;
                designHeight = pAnimation.DesignHeight;
                readOnly = pAnimation.ReadOnly;
            }
        }

        /// <summary>
        /// Works like the animation constructor but uses the standard pictures folders and always
        /// sets cache to false; Location is likewise left at the enum's default value.
        /// </summary>
        public MediaItemFromXml(GigaTouch.XmlConversion.XmlCommon_Picture pPicture, string pBasePath, string pSDPath)
        {
            string fileFullName = "";

            if (pPicture != null)
            {
                //prepara le stringhe dei percorsi in formato windows
                fileFullName = GTGlobal.PathManager.LinuxToWindowsPath(pPicture.RelativeFileName);

                path = pBasePath + "\\" + System.IO.Path.GetDirectoryName(fileFullName);
                path = path.TrimEnd('\\');

                if (pPicture.RelativeFileName.StartsWith(pSDPath))
                {
                    relativePath_Linux = SystemUtil.GetFolderPath(pPicture.RelativeFileName).Replace('\\', '/');
                    relativePath_Win = GTGlobal.PathManager.App + "\\" + relativePath_Linux.Substring(pSDPath.Length).Replace('/','\\');

                    relativePath_Win = relativePath_Win.TrimEnd('\\');
                }
                else
                {
                    relativePath_Linux = GTGlobal.PathManager.Pictures_Linux;
                    relativePath_Win = GTGlobal.PathManager.Pictures;
                    path += relativePath_Win != "" ? "\\" + relativePath_Win : "";
                }

                itemName_ext = System.IO.Path.GetFileName(fileFullName);
                itemName_noExt = SystemUtil.GetFileName_noExt(itemName_ext);

                id = pPicture.Id;
                group = pPicture.Group;
                cache = false;
                designWidth = pPicture.DesignWidth;
                designHeight = pPicture.DesignHeight;
                readOnly = pPicture.ReadOnly;
            }
        }

        public override string ToString()
        {
            // Super users see the full directory, and other users see "..\" followed by
            // SystemUtil.GetRelativePath of it. The cache flag is printed as a bare True or False.
            return "Id=" + id.ToString() +
                   ", Path=" +
                    (Program.SuperUser
                        ? path 
                        : "..\\" + SystemUtil.GetRelativePath(path)) +
                   ", FileName=" + itemName_ext +
                   ", Group=" + group +
                   ", Location=" + this.Location.ToString() +
                   ", " + this.Cache.ToString();
        }

        #endregion
    }

    /// <summary>
    /// Gestisce una lista di media.
    /// </summary>
    public class MediaItemListFromXml : List<MediaItemFromXml>
    {
        #region CONSTRUCTORS

        public MediaItemListFromXml()
        {
        }

        /// <summary>
        /// Creates one definition per XML animation, in XML order; a null collection gives an empty
        /// list.
        /// </summary>
        public MediaItemListFromXml(GigaTouch.XmlConversion.XmlGlobal_Animations pXmlAnimations, string pBasePath, string pSDPath)
        {
            if (pXmlAnimations != null)
            {
                for (int i = 0; i < pXmlAnimations.Animations.Count; i++)
                {
                    this.Add(new MediaItemFromXml(pXmlAnimations.Animations[i], pBasePath, pSDPath));
                }
            }
        }

        /// <summary>
        /// Creates one definition per XML picture, in XML order; a null collection gives an empty
        /// list.
        /// </summary>
        public MediaItemListFromXml(GigaTouch.XmlConversion.XmlGlobal_Pictures pXmlPictures, string pBasePath, string pSDPath)
        {
            if (pXmlPictures != null)
            {
                for (int i = 0; i < pXmlPictures.Pictures.Count; i++)
                {
                    this.Add(new MediaItemFromXml(pXmlPictures.Pictures[i], pBasePath, pSDPath));
                }
            }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Removes only the first element whose Id equals pItem.Id, which need not be the same
        /// object, and a null pItem throws as soon as the list has an element. This method hides
        /// List&lt;T&gt;.Remove, so a call through a List&lt;MediaItemFromXml&gt; reference uses
        /// the base method instead.
        /// </summary>
        public void Remove(MediaItemFromXml pItem)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Id == pItem.Id)
                {
                    this.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Removes only the first element with this Id; nothing happens if none matches.
        /// </summary>
        public void Remove(int pId)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Id == pId)
                {
                    this.RemoveAt(i);
                    break;
                }
            }
        }

        public GigaTouchGlobal.RetCodes SetOrAdd_Picture(MediaItemFromXml pNewItem, ref Package pCurrentMMI)
        {
            return SetOrAdd(
                    pNewItem,
                    GigaTouchGlobal.MediaType.Picture,
                    ref pCurrentMMI);
        }

        public GigaTouchGlobal.RetCodes SetOrAdd_Animation(MediaItemFromXml pNewItem, ref Package pCurrentMMI)
        {
            return SetOrAdd(
                        pNewItem,
                        GigaTouchGlobal.MediaType.Animation,
                        ref pCurrentMMI);
        }

        /// <summary>
        /// Replaces the first element with the same Id by pNewItem, keeping its position, or
        /// appends pNewItem when no element matches. A null pNewItem skips the search and is
        /// appended.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetOrAdd(
                MediaItemFromXml pNewItem,
                GigaTouchGlobal.MediaType pNewItemType,
                ref Package pCurrentMMI)
        {
            GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
            bool found = false;

            try
            {
                if (pNewItem != null)
                {
                    for (int i = 0; i < this.Count; i++)
                    {
                        if (this[i].Id == pNewItem.Id)
                        {
                            found = true;
                            this[i] = pNewItem;
                            break;
                        }
                    }
                }

                if (!found)
                {
                    Add(pNewItem);
                }
            }
            catch (Exception ex)
            {
                retVal = GigaTouchGlobal.WriteException(ex);
            }

            return retVal;
        }

        public int GetItemId(string pPath, string pName)
        {
            int retVal = -1;
            MediaItemFromXml temp = null;

            // Both comparisons use string equality, which is exact and case-sensitive; the first
            // match wins, and -1 is returned when nothing matches.
            temp = Find(item => (item.ItemName_ext == pName) && (item.Path == pPath));

            if (temp != null)
            {
                retVal = temp.Id;
            }

            return retVal;
        }

        #endregion
    }
}
