/*
 * Keeps an ordered list of animation definitions, set up through Init_Common_Animations, and edits
 * that list in place. Definitions can be added, removed one at a time or in batches, pointed at a
 * placeholder file, or swapped in as a block for a range of ids. The single remove and reset
 * methods also report, through an out flag, whether any remaining definition still uses the
 * affected file name. Results come back as GigaTouchGlobal.RetCodes, and only
 * AddAnimationDefinition catches exceptions.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GigaTouch.GTGlobal;

namespace GigaTouch.XmlConversion
{
	public class XmlGlobal_Animations : XmlCommon_Animations
	{
		/// <summary>
		/// The parameterless constructor sets both id bounds to -1 and passes a null list to
		/// Init_Common_Animations.
		/// </summary>
		public XmlGlobal_Animations()
		{
			Init_Common_Animations(-1, -1, null);
		}

		public XmlGlobal_Animations(List<XmlCommon_Animation> pAnimations)
		{
			Init_Common_Animations(-1, -1, pAnimations);
		}

		public XmlGlobal_Animations(int pMinId, int pMaxId, List<XmlCommon_Animation> pAnimations)
		{
			Init_Common_Animations(pMinId, pMaxId, pAnimations);
		}

		/// <summary>
		/// A null source gives the same state as the parameterless constructor.
		/// </summary>
		public XmlGlobal_Animations(XmlGlobal_Animations pCopy)
		{
			if (pCopy != null)
				Init_Common_Animations(pCopy.MinId, pCopy.MaxId, pCopy.Animations);
			else
				Init_Common_Animations(-1, -1, null);
		}



		/********************
		XmlGlobal_Animations.AddAnimationDefinition(int, string, string, bool, bool)
		Adds an Animation Definition Item to the current Animation Definition Body.
		********************/
		public GigaTouchGlobal.RetCodes AddAnimationDefinition(int pId, string pName, string pGroup, bool pCache, bool pReadOnly)
		{
			GigaTouchGlobal.RetCodes wRetCode = GigaTouchGlobal.RetCodes.Ok;
	
			try
			{
				// When Animations is null nothing is added, yet Ok is still returned.
				if (this.Animations != null)
				{
					this.Animations.Add(new XmlCommon_Animation(pId, pName, pGroup, pCache, pReadOnly));
				}
	
			}
			catch (Exception e)
			{
				// Any exception from building or adding the definition is turned into the code
				// that WriteException returns.
				wRetCode = GigaTouchGlobal.WriteException(e);
			}
	
			return wRetCode;
		}




		/********************
		XmlGlobal_Animations.RemoveAnimationDefinition(int, bool)
		********************/
		public GigaTouchGlobal.RetCodes RemoveAnimationDefinition(int pItemId, out bool pCanRemoveFromFS)
		{
			GigaTouchGlobal.RetCodes wRetCode = GigaTouchGlobal.RetCodes.Ok;

			string wFilename = "";
			// The flag starts true, so it stays true when the list is null. If the id is not
			// found, wFilename stays "" and the second pass compares every entry against "".
			pCanRemoveFromFS = true;

			if (Animations != null)
			{
				for (int i = 0; i < Animations.Count; i++)
				{
					if (Animations[i].Id == pItemId)
					{
						wFilename = Animations[i].RelativeFileName;
						Animations.RemoveAt(i);
						break;
					}
				}

				// The second pass checks the entries that remain, for example after one of two
				// entries that use "a.mp4" is removed, the other still matches and the flag
				// becomes false.
				for (int i = 0; i < Animations.Count; i++)
				{
					if (Animations[i].RelativeFileName == wFilename)
					{
						pCanRemoveFromFS = false;
						break;
					}
				}
			}

			return wRetCode;
		}




		/********************
		XmlGlobal_Animations.RemoveAnimationDefinitions(List<int>)
		********************/
		public GigaTouchGlobal.RetCodes RemoveAnimationDefinitions(List<int> pItemIds)
		{
			// The single-argument overload uses the pParallel branch, which empties the caller's
			// id list.
			return RemoveAnimationDefinitions(pItemIds, true);
		}


		/********************
		XmlGlobal_Animations.RemoveAnimationDefinitions(List<int>, bool)
		********************/
		public GigaTouchGlobal.RetCodes RemoveAnimationDefinitions(List<int> pItemIds, bool pParallel)
		{
			GigaTouchGlobal.RetCodes wRetCode = GigaTouchGlobal.RetCodes.Ok;

			if (Animations != null && pItemIds != null)
			{
				// This branch takes ids from the end of pItemIds and removes each one, so the
				// caller's list is empty afterwards. The other branch leaves pItemIds unchanged.
				// In both branches each id removes at most one entry, and ids with no match are
				// skipped.
				if (pParallel)
				{
					while (pItemIds.Count > 0)
					{
						for (int i = 0; i < Animations.Count; i++)
						{
							if (Animations[i].Id == pItemIds[pItemIds.Count - 1])
							{
								Animations.RemoveAt(i);
								break;
							}
						}
						// The id is dropped whether or not a match was found, so the while loop
						// always ends.
						pItemIds.RemoveAt(pItemIds.Count - 1);
					}
				}
				else
				{
					for (int i = pItemIds.Count - 1; i >= 0; i--)
					{
						// Scanning from the end removes the last entry with the id, while the
						// pParallel branch removes the first.
						for (int j = Animations.Count - 1; j >= 0; j--)
						{
							if (Animations[j].Id == pItemIds[i])
							{
								Animations.RemoveAt(j);
								break;
							}
						}
					}
				}
			}

			return wRetCode;
		}




		/********************
		XmlGlobal_Animations.ResetAnimationDefinition(int, bool)
		********************/
		public GigaTouchGlobal.RetCodes ResetAnimationDefinition(int pItemId, out bool pCanResetFromFS)
		{
			GigaTouchGlobal.RetCodes wRetCode = GigaTouchGlobal.RetCodes.Ok;

			string wFilename = "";
			pCanResetFromFS = true;

			if (Animations != null)
			{
				for (int i = 0; i < Animations.Count; i++)
				{
					if (Animations[i].Id == pItemId)
					{
						wFilename = Animations[i].RelativeFileName;
						// The entry keeps its place in the list but now points at "0.mp4". If its
						// old file was "0.mp4", the entry itself matches in the next pass and the
						// flag becomes false.
						Animations[i].RelativeFileName = "0.mp4";
						break;
					}
				}

				for (int i = 0; i < Animations.Count; i++)
				{
					if (Animations[i].RelativeFileName == wFilename)
					{
						pCanResetFromFS = false;
						break;
					}
				}
			}

			return wRetCode;
		}




		/********************
		XmlGlobal_Animations.ReplacePlaylistAnimationDefinitions(int, int, List<XmlCommon_Animation>)
		********************/
		public GigaTouchGlobal.RetCodes ReplacePlaylistAnimationDefinitions(int pMin, int pMax, List<XmlCommon_Animation> pDefinitions)
		{
			// Entries with ids in pMin..pMax are removed, and pDefinitions is inserted before the
			// first entry whose id is above pMax. The scan stops there, so only a list ordered by
			// id loses every entry in the range. Example: ids 1,5,6,9 with range 5..6 removes 5
			// and 6, then inserts at index 1, before 9.
			GigaTouchGlobal.RetCodes wRetCode = GigaTouchGlobal.RetCodes.Ok;

			if (Animations != null)
			{
				for (int i = 0; i < Animations.Count; i++)
				{
					if (Animations[i].Id >= pMin)
					{
						if (Animations[i].Id <= pMax)
						{
							Animations.RemoveAt(i);
							// Stepping back one keeps i on the entry that moved into the removed
							// slot.
							i--;
						}
						else
						{
							if (pDefinitions == null)
								break;

							Animations.InsertRange(i, pDefinitions);
							// Clearing pDefinitions marks the block as inserted, so the append
							// after the loop is skipped.
							pDefinitions = null;
							break;
						}
					}
					
				}
				// When no id is above pMax, the block goes at the end. A null block adds nothing.
				if (pDefinitions != null)
					Animations.AddRange(pDefinitions);
			}

			return wRetCode;
		}

	}
}
