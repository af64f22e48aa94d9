/*
 * Keeps the list of animation entries of one XML section, together with an optional MinId..MaxId
 * id range, and offers lookups, inserts, updates and removals over it. Lookups go through
 * GetIndex, which matches by Id or by FullFileName, and the accessors return a default value when
 * nothing matches. Inserting without an id takes the first unused id in the range from GetFreeId.
 * Removals dispose each entry's thumbnail and report whether another entry still refers to the
 * same file. Methods returning RetCodes catch any exception and return the code produced by
 * GigaTouchGlobal.WriteException.
 */
using System;
using System.Collections.Generic;
using System.Runtime;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
	public class XmlCommon_Animations
	{
		#region Public properties
		/// <summary>
		/// The setter and Init_Common_Animations replace a null list with a new empty one.
		/// </summary>
		private List<XmlCommon_Animation> animations = null;
		[XmlElement("Animation")]
		public List<XmlCommon_Animation> Animations
		{
			get
			{
				return (this.animations);
			}
			set
			{
				if (value != null)
				{
					animations = value;
				}
				else
				{
					animations = new List<XmlCommon_Animation>();
				}
			}
		}
		/// <summary>
		/// -1 marks an unset bound. ToString prints the range only when both bounds are set, and
		/// GetFreeId scans from MinId to MaxId inclusive.
		/// </summary>
		private int minId = -1;
		[XmlAttribute("MinId")]
		[DefaultValue(-1)]
		public int MinId
		{
			get
			{
				return this.minId;
			}
			set
			{
				this.minId = value;
			}
		}
		private int maxId = -1;
		[XmlAttribute("MaxId")]
		[DefaultValue(-1)]
		public int MaxId
		{
			get
			{
				return this.maxId;
			}
			set
			{
				this.maxId = value;
			}
		}
		/// <summary>
		/// Counts entries whose ReadOnly flag is set, and gives 0 when the list is null.
		/// </summary>
		[XmlIgnore]
		public int LockedItemsCount
		{
			get
			{
				int iTmp = 0;
				if (animations != null)
				{
                    for (int i = 0; i < animations.Count; i++)
					{
						if (animations[i].ReadOnly) iTmp++;
					}
				}
				return (iTmp);
			}
		}
		/// <summary>
		/// Returns one FullFileName per entry in list order, with duplicates included. It is null
		/// only when the list itself is null.
		/// </summary>
		[XmlIgnore]
		public List<string> FullNames
		{
			get
			{
				List<string> lTmp = null;
				if (animations != null)
				{
					lTmp = new List<string>();
                    for (int i = 0; i < animations.Count; i++)
					{
						lTmp.Add(animations[i].FullFileName);
					}
				}
				return (lTmp);
			}
		}
		#endregion

		#region Constructors

		public XmlCommon_Animations()
		{
			Init_Common_Animations(-1, -1, null);
		}
		public XmlCommon_Animations(List<XmlCommon_Animation> pAnimations)
		{
			Init_Common_Animations(-1, -1, pAnimations);
		}
		public XmlCommon_Animations(int pMinId, int pMaxId, List<XmlCommon_Animation> pAnimations)
		{
			Init_Common_Animations(pMinId, pMaxId, pAnimations);
		}
		public void Init_Common_Animations(int pMinId, int pMaxId, List<XmlCommon_Animation> pAnimations)
		{
			minId = pMinId;
			maxId = pMaxId;
			if (pAnimations != null)
			{
				animations = pAnimations;
			}
			else
			{
				animations = new List<XmlCommon_Animation>();
			}
		}

		/// <summary>
		/// The copy shares the source's list instance rather than copying it, so adding or removing
		/// entries through either object affects both.
		/// </summary>
		public XmlCommon_Animations(XmlCommon_Animations pCopy)
		{
			if (pCopy != null)
			{
				minId = pCopy.MinId;
				maxId = pCopy.MaxId;
				if (pCopy.Animations != null)
				{
					animations = pCopy.Animations;
				}
				else
				{
					animations = new List<XmlCommon_Animation>();
				}
			}
			else
			{
				Init_Common_Animations(-1, -1, null);
			}
		}
		#endregion

		#region Specific methods

		/// <summary>
		/// Passes the four id ranges to each entry. The entries' own results are discarded, so only
		/// an exception changes the returned code.
		/// </summary>
		public GigaTouchGlobal.RetCodes CheckIfPlaylistMedia(int pMinId1, int pMaxId1, int pMinId2, int pMaxId2, int pMinId3, int pMaxId3, int pMinId4, int pMaxId4)
		{
			GigaTouchGlobal.RetCodes rTmp = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if (animations != null)
				{
					for (int i = 0; i < animations.Count; i++)
					{
						animations[i].CheckIfPlaylistMedia(pMinId1, pMaxId1, pMinId2, pMaxId2, pMinId3, pMaxId3, pMinId4, pMaxId4);
					}
				}
			}
			catch (Exception e)
			{
				rTmp = GigaTouchGlobal.WriteException(e);
			}
			return (rTmp);
		}

		/// <summary>
		/// Adds file system details entry by entry, passing an empty string as the third path. It
		/// stops at the first entry that does not return Ok, leaving later entries untouched and
		/// returning that code.
		/// </summary>
		public GigaTouchGlobal.RetCodes Load(string pRepositoryPath, string pUnpackedPath, string pFlashPath, string pSDPath, string pHddPath, string pUsbPath)
		{
			GigaTouchGlobal.RetCodes rTmp = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if (animations != null)
				{
					for (int i = 0; i < animations.Count; i++)
					{
						rTmp = animations[i].AddFileSystemInfo(pRepositoryPath, pUnpackedPath, "", pFlashPath, pSDPath, pHddPath, pUsbPath);
						if (rTmp != GigaTouchGlobal.RetCodes.Ok) break;
					}
				}
			}
			catch (Exception e)
			{
				rTmp = GigaTouchGlobal.WriteException(e);
			}
			return (rTmp);
		}
		#endregion

		public override string ToString()
		{
			return (ToString(0));
		}

		public string ToString(int tabLevel)
		{
			string sTmp = "";
			// Example: MinId 10 and MaxId 20 give the header "Animations(10~20):", and if either
			// is -1 the header is just "Animations:". Each entry follows on its own line, indented
			// one level deeper.
			sTmp = "Animations" + ((minId != -1) && (maxId != -1) ? "(" + minId.ToString() + "~" + maxId.ToString() + ")" : "") + ":";
			if (animations != null)
			{
				for (int i = 0; i < animations.Count; i++)
				{
					sTmp += System.Environment.NewLine + animations[i].ToString(tabLevel + 1);
				}
			}
			return (sTmp);
		}
		/// <summary>
		/// Returns the position of the first entry with this Id, or -1 when none matches or the
		/// list is null. The Get accessors below rely on -1 meaning not found.
		/// </summary>
		public int GetIndex(int pId)
		{
			int iRet = -1;
			if (animations != null)
			{
				iRet = animations.FindIndex(p => p.Id == pId);
			}
			return (iRet);
		}
		/// <summary>
		/// Compares FullFileName exactly and with case. The removals also use it to check whether a
		/// file is still referenced.
		/// </summary>
		public int GetIndex(string pFullName)
		{
			int iRet = -1;
			if (animations != null)
			{
				iRet = animations.FindIndex(p => p.FullFileName == pFullName);
			}
			return (iRet);
		}

		/// <summary>
		/// Returns the entry object itself, not a copy, so changes made to it show in the list;
		/// returns null when the id is not found.
		/// </summary>
		public XmlCommon_Animation GetItem(int pId)
		{
			XmlCommon_Animation xr_Common_Animation = null;
			int iI = -1;
			iI = GetIndex(pId);
			if (iI != -1)
			{
				xr_Common_Animation = animations[iI];
			}
			return (xr_Common_Animation);
		}
		public XmlCommon_Animation GetItem(string pFullName)
		{
			XmlCommon_Animation xr_Common_Animation = null;
			int iI = -1;
			iI = GetIndex(pFullName);
			if (iI != -1)
			{
				xr_Common_Animation = animations[iI];
			}
			return (xr_Common_Animation);
		}
		/// <summary>
		/// Unlike GetItem, returns every entry with this full name. The result is an empty list
		/// when none match, and null only when the list is null.
		/// </summary>
		public List<XmlCommon_Animation> GetItems(string pFullName)
		{
			List<XmlCommon_Animation> lBufferMedia = null;
			if (animations != null)
			{
				lBufferMedia = animations.FindAll(p => p.FullFileName == pFullName);
			}
			return (lBufferMedia);
		}
		public string GetName(int pId)
		{
			string sRet = "";
			int iI = -1;
			iI = GetIndex(pId);
			if (iI != -1)
			{
				sRet = animations[iI].Name_ext;
			}
			return (sRet);
		}
		public string GetPath_Win(int pId)
		{
			string sRet = "";
			int iI = -1;
			iI = GetIndex(pId);
			if (iI != -1)
			{
				sRet = animations[iI].Path_Win;
			}
			return (sRet);
		}
		public string GetPath_Linux(int pId)
		{
			string sRet = "";
			int iI = -1;
			iI = GetIndex(pId);
			if (iI != -1)
			{
				sRet = animations[iI].Path_Linux;
			}
			return (sRet);
		}
		public string GetFullName(int pId)
		{
			string sRet = "";
			int iI = -1;
			iI = GetIndex(pId);
			if (iI != -1)
			{
				sRet = animations[iI].FullFileName;
			}
			return (sRet);
		}
		/// <summary>
		/// An unknown id yields Repository, the same value an entry that really is in the
		/// repository gives.
		/// </summary>
		public GigaTouchGlobal.MediaLocation GetFileLocation(int pId)
		{
			GigaTouchGlobal.MediaLocation loRet = GigaTouchGlobal.MediaLocation.Repository;
			int iI = -1;
			iI = GetIndex(pId);
			if (iI != -1)
			{
				loRet = animations[iI].FileLocation;
			}
			return (loRet);
		}
		public GigaTouchGlobal.MMIDataLocation GetDataLocation(int pId)
		{
			GigaTouchGlobal.MMIDataLocation loRet = GigaTouchGlobal.MMIDataLocation.Unknown;
			int iI = -1;
			iI = GetIndex(pId);
			if (iI != -1)
			{
				loRet = animations[iI].DataLocation;
			}
			return (loRet);
		}
		public bool GetReadOnly(int pId)
		{
			bool bRet = false;
			int iI = -1;
			iI = GetIndex(pId);
			if (iI != -1)
			{
				bRet = animations[iI].ReadOnly;
			}
			return (bRet);
		}
		
		/// <summary>
		/// Returns null rather than an empty list when no entry has this full name.
		/// </summary>
		public List<int> GetIds(string pFullName)
		{
			List<int> bRet = new List<int>();
			List<XmlCommon_Animation> lAnimations = GetItems(pFullName);
			if (lAnimations != null)
			{
				for (int i = 0; i < lAnimations.Count; i++)
				{
					bRet.Add(lAnimations[i].Id);
				}
			}
			if (bRet.Count == 0) bRet = null;
			return (bRet);
		}

		/// <summary>
		/// Empties the list from the end, disposing each non-null entry's thumbnail and logging
		/// failures without stopping. The returned code is overwritten for every non-null entry, so
		/// it reflects the last non-null one processed, the one nearest the front of the list;
		/// earlier failures only reach the log.
		/// </summary>
		public GigaTouchGlobal.RetCodes DisposeThumbs()
		{
			GigaTouchGlobal.RetCodes rTmp = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if (animations != null)
				{
					while (animations.Count > 0)
					{
						if (animations[animations.Count - 1] != null)
						{
							rTmp = animations[animations.Count - 1].DisposeThumb();
							if (rTmp != GigaTouchGlobal.RetCodes.Ok) GigaTouchGlobal.WriteLog("Issues disposing thumb of " + animations[animations.Count - 1].ToString());
						}
						animations[animations.Count - 1] = null;
						animations.RemoveAt(animations.Count - 1);
					}
				}
			}
			catch (Exception e)
			{
				rTmp = GigaTouchGlobal.WriteException(e);
			}
			return (rTmp);
		}

		/// <summary>
		/// Changes every entry with this Id, not just the first, and reloads each one's thumbnail
		/// after changing its location.
		/// </summary>
		public GigaTouchGlobal.RetCodes UpdateLocation(int pId, GigaTouchGlobal.MediaLocation pLocation)
		{
			GigaTouchGlobal.RetCodes rTmp = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if (animations != null)
				{
					for (int i = 0; i < animations.Count; i++)
					{
						if (animations[i].Id == pId)
						{
							animations[i].FileLocation = pLocation;
							animations[i].LoadThumb();
						}
					}
				}
			}
			catch (Exception e)
			{
				rTmp = GigaTouchGlobal.WriteException(e);
			}
			return (rTmp);
		}
		/// <summary>
		/// Every entry whose Name_ext equals pName changes, and each one reloads its thumbnail.
		/// </summary>
		public GigaTouchGlobal.RetCodes UpdateLocation(string pName, GigaTouchGlobal.MediaLocation pLocation)
		{
			GigaTouchGlobal.RetCodes rTmp = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				if (animations != null)
				{
					for (int i = 0; i < animations.Count; i++)
					{
						if (animations[i].Name_ext == pName)
						{
							animations[i].FileLocation = pLocation;
							animations[i].LoadThumb();
						}
					}
				}
			}
			catch (Exception e)
			{
				rTmp = GigaTouchGlobal.WriteException(e);
			}
			return (rTmp);
		}

		/// <summary>
		/// Example: MinId 10, MaxId 12 and entries with ids 10 and 11 give 12, and with all three
		/// ids used the result is -1. With both bounds at -1, or MinId above MaxId, the result is
		/// always -1, which SetItem treats as no free id.
		/// </summary>
		public int GetFreeId()
		{
			int iIdToAdd = -1;
			// prima cerco uno spazio libero
			for (int i = minId; i <= maxId; i++)
			{
				if (GetIndex(i) == -1)
				{
					iIdToAdd = i;
					break;
				}
			}
			return (iIdToAdd);
		}

		public GigaTouchGlobal.RetCodes SetItem(int pId, bool pCache)
		{
			return (SetItem(pId, null, null, pCache));
		}
		public GigaTouchGlobal.RetCodes SetItem(string pRelativeFileName, bool pCache)
		{
			return (SetItem(-1, pRelativeFileName, null, pCache));
		}
		public GigaTouchGlobal.RetCodes SetItem(string pRelativeFileName, string pGroup, bool pCache)
		{
			return (SetItem(-1, pRelativeFileName, pGroup, pCache));
		}
		public GigaTouchGlobal.RetCodes SetItem(int pId, string pRelativeFileName, bool pCache)
		{
			return (SetItem(pId, pRelativeFileName, null, pCache));
		}
		/// <summary>
		/// With a known id, an existing entry gets the new file name and group where these are not
		/// null, and pCache is ignored; an unknown id adds a new entry with that id. With pId -1 a
		/// free id from GetFreeId is used, and Fail is returned when the range has none. New
		/// entries default to group "All" and are not read-only.
		/// </summary>
		public GigaTouchGlobal.RetCodes SetItem(int pId, string pRelativeFileName, string pGroup, bool pCache)
		{
			GigaTouchGlobal.RetCodes rTmp = GigaTouchGlobal.RetCodes.Fail;
			int iI = -1;
			try
			{
				if (pId != -1)
				{
					iI = GetIndex(pId);
					if (iI != -1)
					{
						if (pRelativeFileName != null)
						{
							animations[iI].RelativeFileName = pRelativeFileName;
						}
						else
						{
							animations[iI].RelativeFileName = animations[iI].RelativeFileName;
						}
						if (pGroup != null)
						{
							animations[iI].Group = pGroup;
						}
						rTmp = GigaTouchGlobal.RetCodes.Ok;
					}
					else
					{
						if (pGroup == null) pGroup = "All";
						animations.Add(new XmlCommon_Animation(pId, pRelativeFileName, pGroup, pCache, false));
						rTmp = GigaTouchGlobal.RetCodes.Ok;
					}
				}
				else
				{
					// altrimenti devo creare un id nuovo
					pId = GetFreeId();
					if (pId != -1)
					{
						if (pGroup == null) pGroup = "All";
						animations.Add(new XmlCommon_Animation(pId, pRelativeFileName, pGroup, pCache, false));
						rTmp = GigaTouchGlobal.RetCodes.Ok;
					}
				}
			}
			catch (Exception e)
			{
				rTmp = GigaTouchGlobal.WriteException(e);
			}
			return (rTmp);
		}
		/// <summary>
		/// Entries are matched by Id. A match gets the file name, group, read-only flag and cache
		/// flag copied onto it; otherwise a new entry is built from those same fields, so no other
		/// property of the passed object is carried over. Returns Fail when the list is null or
		/// empty.
		/// </summary>
		public GigaTouchGlobal.RetCodes SetItems(List<XmlCommon_Animation> pNewAnimations)
		{
			GigaTouchGlobal.RetCodes rTmp = GigaTouchGlobal.RetCodes.Fail;
			int iI = -1;
			try
			{
				if (pNewAnimations != null)
				{
                    for (int i = 0; i < pNewAnimations.Count; i++)
					{
						iI = GetIndex(pNewAnimations[i].Id);
						if (iI != -1)
						{
							animations[iI].RelativeFileName = pNewAnimations[i].RelativeFileName;
							animations[iI].Group = pNewAnimations[i].Group;
							animations[iI].ReadOnly = pNewAnimations[i].ReadOnly;
							animations[iI].Cache = pNewAnimations[i].Cache;
							rTmp = GigaTouchGlobal.RetCodes.Ok;
						}
						else
						{
							animations.Add(new XmlCommon_Animation(pNewAnimations[i].Id, pNewAnimations[i].RelativeFileName, pNewAnimations[i].Group, pNewAnimations[i].Cache, pNewAnimations[i].ReadOnly));
							rTmp = GigaTouchGlobal.RetCodes.Ok;
						}
					}
				}
			}
			catch (Exception e)
			{
				rTmp = GigaTouchGlobal.WriteException(e);
			}
			return (rTmp);
		}
		/// <summary>
		/// Works like the other SetItems, but every entry gets pGroup and DefinitionFileName is
		/// used as the file name. Returns Ok when the list is null or empty.
		/// </summary>
		public GigaTouchGlobal.RetCodes SetItems(List<XmlPlaylists_Animation> pNewAnimations, string pAbsolutePathToAdd, string pGroup)
		{
			GigaTouchGlobal.RetCodes rTmp = GigaTouchGlobal.RetCodes.Ok;
			int iI = -1;
			try
			{
				if (pNewAnimations != null)
				{
                    for (int i = 0; i < pNewAnimations.Count; i++)
					{
						// Adds the prefix when one is given and the name does not already start
						// with it, and the passed objects are changed in place. Example: prefix
						// "media/anim/" and name "a.xml" become "/media/anim/a.xml".
						if ((pAbsolutePathToAdd != "") && (!pNewAnimations[i].DefinitionFileName.StartsWith(pAbsolutePathToAdd)))
						{
							pNewAnimations[i].DefinitionFileName = "/" + pAbsolutePathToAdd.TrimStart('/').TrimEnd('/') + "/" + pNewAnimations[i].DefinitionFileName;
						}
						iI = GetIndex(pNewAnimations[i].Id);
						if (iI != -1)
						{
							animations[iI].RelativeFileName = pNewAnimations[i].DefinitionFileName;
							animations[iI].Group = pGroup;
							animations[iI].ReadOnly = pNewAnimations[i].ReadOnly;
							animations[iI].Cache = pNewAnimations[i].Cache;
							rTmp = GigaTouchGlobal.RetCodes.Ok;
						}
						else
						{
							animations.Add(new XmlCommon_Animation(pNewAnimations[i].Id, pNewAnimations[i].DefinitionFileName, pGroup, pNewAnimations[i].Cache, pNewAnimations[i].ReadOnly));
							rTmp = GigaTouchGlobal.RetCodes.Ok;
						}
					}
				}
			}
			catch (Exception e)
			{
				rTmp = GigaTouchGlobal.WriteException(e);
			}
			return (rTmp);
		}

		public GigaTouchGlobal.RetCodes RemoveItem(int pId)
		{
			string sFullName = "";
			bool bCanRemoveFromFS = false;
			return (RemoveItem(pId, out sFullName, out bCanRemoveFromFS));
		}
		public GigaTouchGlobal.RetCodes RemoveItems(int pMinId, int pMaxId)
		{
			List<string> sFullNames = null;
			List<bool> bCanRemoveFromFS = null;
			return (RemoveItems(pMinId, pMaxId, out sFullNames, out bCanRemoveFromFS));
		}
		public GigaTouchGlobal.RetCodes RemoveItems(List<int> pIds)
		{
			List<string> sFullNames = null;
			List<bool> bCanRemoveFromFS = null;
			return (RemoveItems(pIds, out sFullNames, out bCanRemoveFromFS));
		}

		/// <summary>
		/// Only the first entry with this id is removed. pCanRemoveFromFS is computed after the
		/// removal, so it is true when no remaining entry shares the full file name. An id that is
		/// not present still returns Ok with an empty name, and only pId -1 returns Fail.
		/// </summary>
		public GigaTouchGlobal.RetCodes RemoveItem(int pId, out string pFullName, out bool pCanRemoveFromFS)
		{
			GigaTouchGlobal.RetCodes rTmp = GigaTouchGlobal.RetCodes.Fail;
			string sFullName = "";
			pFullName = "";
			pCanRemoveFromFS = false;
			try
			{
				if (pId != -1)
				{
					for (int i = 0; i < animations.Count; i++)
					{
						if (pId == animations[i].Id)
						{
							sFullName = animations[i].FullFileName;
							animations[i].DisposeThumb();
							animations[i] = null;
							animations.RemoveAt(i);
							pFullName = sFullName;
							pCanRemoveFromFS = (GetIndex(sFullName) == -1);
							break;
						}
					}
					rTmp = GigaTouchGlobal.RetCodes.Ok;
				}
			}
			catch (Exception e)
			{
				rTmp = GigaTouchGlobal.WriteException(e);
			}
			return (rTmp);
		}

		/// <summary>
		/// Both bounds must be set, and the range is inclusive. Example: bounds 5 and 7 remove ids
		/// 5, 6 and 7.
		/// </summary>
		public GigaTouchGlobal.RetCodes RemoveItems(int pMinId, int pMaxId, out List<string> pFullNames, out List<bool> pCanRemoveFromFS)
		{
			GigaTouchGlobal.RetCodes rTmp = GigaTouchGlobal.RetCodes.Fail;
			string sFullName = "";
			pFullNames = new List<string>();
			pCanRemoveFromFS = new List<bool>();
			try
			{
				if ((pMinId != -1) && (pMaxId != -1))
				{
					for (int i = 0; i < animations.Count; i++)
					{
						if (((pMinId <= animations[i].Id) && (animations[i].Id <= pMaxId)))
						{
							sFullName = animations[i].FullFileName;
							animations[i].DisposeThumb();
							animations[i] = null;
							animations.RemoveAt(i);
							pFullNames.Add(sFullName);
							pCanRemoveFromFS.Add(GetIndex(sFullName) == -1);
							// Steps back because RemoveAt moved the next entry into this index;
							// without it, that entry would be skipped.
							i--;
						}
					}
					rTmp = GigaTouchGlobal.RetCodes.Ok;
				}
				// Callers get null rather than empty lists when nothing was removed.
				if (pFullNames.Count == 0) pFullNames = null;
				if (pCanRemoveFromFS.Count == 0) pCanRemoveFromFS = null;
			}
			catch (Exception e)
			{
				rTmp = GigaTouchGlobal.WriteException(e);
			}
			return (rTmp);
		}
		/// <summary>
		/// Removes the ids in order through RemoveItem. An id of -1 makes it return Fail and stop,
		/// keeping the names collected so far. The i-th output pair belongs to the i-th id,
		/// including ids that were not found, whose name is empty and whose flag is false.
		/// </summary>
		public GigaTouchGlobal.RetCodes RemoveItems(List<int> pIds, out List<string> pFullNames, out List<bool> pCanRemoveFromFS)
		{
			GigaTouchGlobal.RetCodes rTmp = GigaTouchGlobal.RetCodes.Fail;
			string sFullName = "";
			bool bCanRemoveFromFS = false;
			pFullNames = new List<string>();
			pCanRemoveFromFS = new List<bool>();
			try
			{
				if (pIds != null)
				{
					for (int i = 0; i < pIds.Count; i++)
					{
						rTmp = RemoveItem(pIds[i], out sFullName, out bCanRemoveFromFS);
						if (rTmp != GigaTouchGlobal.RetCodes.Ok) break;
						pFullNames.Add(sFullName);
						pCanRemoveFromFS.Add(bCanRemoveFromFS);
					}
				}
				if (pFullNames.Count == 0) pFullNames = null;
				if (pCanRemoveFromFS.Count == 0) pCanRemoveFromFS = null;
			}
			catch (Exception e)
			{
				rTmp = GigaTouchGlobal.WriteException(e);
			}
			return (rTmp);
		}

		/// <summary>
		/// Orders entries by ascending Id. List.Sort is not stable, so entries that share an Id may
		/// change their relative order.
		/// </summary>
		public GigaTouchGlobal.RetCodes Sort()
		{
			GigaTouchGlobal.RetCodes rTmp = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				animations.Sort(delegate(XmlCommon_Animation a, XmlCommon_Animation b)
				{
					return (a.Id < b.Id ? -1 : (a.Id == b.Id ? 0 : 1));
				});

			}
			catch (Exception e)
			{
				rTmp = GigaTouchGlobal.WriteException(e);
			}
			return (rTmp);
		}

		/// <summary>
		/// Rebuilds both path fields from the new roots and each entry's Path_Linux, converted by
		/// PathManager.LinuxToWindowsPath. Example: root "C:\Repo\" loses its trailing backslash
		/// and one is added back, so the root ends with exactly one backslash before the converted
		/// path.
		/// </summary>
		public GigaTouchGlobal.RetCodes Move(string pNewReporitory, string pNewUnpacked)
		{
			GigaTouchGlobal.RetCodes rTmp = GigaTouchGlobal.RetCodes.Ok;
			try
			{
                for (int i = 0; i < animations.Count; i++)
				{
					animations[i].Path_Repository = pNewReporitory.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.LinuxToWindowsPath(animations[i].Path_Linux);
					animations[i].Path_Unpacked = pNewUnpacked.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.LinuxToWindowsPath(animations[i].Path_Linux);
				}
			}
			catch (Exception e)
			{
				rTmp = GigaTouchGlobal.WriteException(e);
			}
			return (rTmp);
		}
		/// <summary>
		/// Only FileLocation changes, and the paths and thumbnails stay as they are.
		/// </summary>
		public GigaTouchGlobal.RetCodes MoveToRepository()
		{
			GigaTouchGlobal.RetCodes rTmp = GigaTouchGlobal.RetCodes.Ok;
			try
			{
				for (int i = 0; i < animations.Count; i++)
				{
					animations[i].FileLocation = GigaTouchGlobal.MediaLocation.Repository;
				}
			}
			catch (Exception e)
			{
				rTmp = GigaTouchGlobal.WriteException(e);
			}
			return (rTmp);
		}
	}
}
