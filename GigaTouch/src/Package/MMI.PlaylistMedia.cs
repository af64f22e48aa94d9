/*
 * Keeps a playlist's media entries in step with its steps: adding or updating media, removing it
 * by id or id range, and swapping two steps along with the media they point to. Every public
 * method finds the playlist with GetPlaylistIndex and does nothing when it returns -1.
 * PlaylistManagementMode decides whether media lives as entries inside the playlist
 * (International) or as MMI-level Pictures and Animations definitions. Swaps go in order:
 * SwapPlaylistSteps swaps the step records, then calls SwapPlaylistContentMedia, which removes
 * both media entries per language and re-adds each under the other's content id through
 * AddOrUpdatePlaylistMedia. Every method catches exceptions and returns the code from
 * WriteException instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel; //ObservableCollection
using System.ComponentModel; //INotifyPropertyChanged
using System.Windows;




namespace GigaTouch.Package
{
	public partial class MMI
	{
		#region Public Methods
		/// <summary>
		/// Adds or replaces a picture or animation entry with id pId in the playlist of
		/// pPlaylistType. A matching entry is replaced in place. Otherwise a new entry is appended,
		/// sized from the playlist's picture or animation box. Media types other than Picture and
		/// Animation fall through the switch and change nothing. Returns Ok when the playlist is
		/// missing, since only an exception changes retCode.
		/// </summary>
		public GigaTouchGlobal.RetCodes AddOrUpdatePlaylistMedia(GigaTouch.Editors.editorPlaylists.PlaylistType pPlaylistType, int pId, GigaTouchGlobal.MediaType pType, string pDefinitionName, string pGroup, bool pCache, int pDesignWidth, int pDesignHeight, bool pReadOnly, string pPath_Linux, string pPath_Repository, string pPath_Unpacked, GigaTouchGlobal.MediaLocation pLocation) 
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			GigaTouch.XmlConversion.XmlStateMachine_PictureBox pictureBox = null;
			GigaTouch.XmlConversion.XmlStateMachine_AnimationBox animationBox = null;
			int playlistArrayIndex = -1;
			// trovato is set when an entry with pId already exists, which chooses between
			// replacing it and appending.
			bool trovato = false;

			try
			{
				// -1 means the playlist type has no playlist; the method then returns Ok without
				// touching anything.
				playlistArrayIndex = GetPlaylistIndex(pPlaylistType);
				if (playlistArrayIndex != -1)
				{
					switch (pType)
					{
					case GigaTouchGlobal.MediaType.Picture:
						// The containers are created on demand, so a playlist loaded without
						// pictures can still receive its first one; the loop and Add below would
						// otherwise throw on null.
						if (this.Playlists.Playlists[playlistArrayIndex].Pictures == null)
						{
							this.Playlists.Playlists[playlistArrayIndex].Pictures = new GigaTouch.XmlConversion.XmlPlaylists_Pictures();
						}
						if (this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures == null)
						{
							this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures = new List<GigaTouch.XmlConversion.XmlPlaylists_Picture>();
						}

						// The box is read before the search, but its size is used only when a new
						// entry is appended.
						pictureBox = GetPlaylistPictureBox(pPlaylistType);

						for (int playlistIndex = 0; playlistIndex < this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures.Count; playlistIndex++)
						{
							// Only the first entry with a matching id is replaced; the break stops
							// the search, so any later duplicates stay as they were.
							if (this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[playlistIndex].Id == pId)
							{
								trovato = true;
								// The replacement keeps the old entry's DesignWidth and
								// DesignHeight, so updating a picture never changes its stored
								// design size. Every other field comes from the arguments.
								this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[playlistIndex] =
									new GigaTouch.XmlConversion.XmlPlaylists_Picture(
																					 pId,
																					 pDefinitionName,
																					 this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[playlistIndex].DesignWidth,
																					 this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[playlistIndex].DesignHeight,
																					 pReadOnly,
																					 pPath_Linux,
																					 pPath_Repository,
																					 pPath_Unpacked,
																					 pLocation);
								break;
							}
						}

						if (trovato)
						{
							// aggiornato: non faccio altro
						}
						else
						{
							// A new picture takes its design size from the playlist's picture box,
							// or -1 for both sides when GetPlaylistPictureBox returned null.
							this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures.Add(
									new GigaTouch.XmlConversion.XmlPlaylists_Picture(
																					 pId,
																					 pDefinitionName,
																					 ((pictureBox != null) ? pictureBox.SizeX : -1),
																					 ((pictureBox != null) ? pictureBox.SizeY : -1),
																					 pReadOnly,
																					 pPath_Linux,
																					 pPath_Repository,
																					 pPath_Unpacked,
																					 pLocation));
						}
						break;

					case GigaTouchGlobal.MediaType.Animation:
						// Same on-demand creation as for pictures, so a playlist with no
						// animations can accept one.
						if (this.Playlists.Playlists[playlistArrayIndex].Animations == null)
						{
							this.Playlists.Playlists[playlistArrayIndex].Animations = new GigaTouch.XmlConversion.XmlPlaylists_Animations();
						}
						if (this.Playlists.Playlists[playlistArrayIndex].Animations.Animations == null)
						{
							this.Playlists.Playlists[playlistArrayIndex].Animations.Animations = new List<GigaTouch.XmlConversion.XmlPlaylists_Animation>();
						}

						// As with pictures, the animation box only sizes newly appended entries.
						animationBox = GetPlaylistAnimationBox(pPlaylistType);

						for (int playlistIndex = 0; playlistIndex < this.Playlists.Playlists[playlistArrayIndex].Animations.Animations.Count; playlistIndex++)
						{
							if (this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[playlistIndex].Id == pId)
							{
								trovato = true;
								// The replacement keeps the old DesignWidth and DesignHeight but
								// takes pCache, the paths and the location from the caller.
								this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[playlistIndex] =
									new GigaTouch.XmlConversion.XmlPlaylists_Animation(
																					   pId,
																					   pDefinitionName,
																					   pCache,
																					   this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[playlistIndex].DesignWidth,
																					   this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[playlistIndex].DesignHeight,
																					   pReadOnly,
																					   pPath_Linux,
																					   pPath_Repository,
																					   pPath_Unpacked,
																					   pLocation);
								break;
							}
						}

						if (!trovato)
						{
							// A new animation is sized from the animation box, or -1 by -1 when
							// there is none; pCache is stored as given.
							this.Playlists.Playlists[playlistArrayIndex].Animations.Animations.Add(
									new GigaTouch.XmlConversion.XmlPlaylists_Animation(
																					   pId,
																					   pDefinitionName,
																					   pCache,
																					   ((animationBox != null) ? animationBox.SizeX : -1),
																					   ((animationBox != null) ? animationBox.SizeY : -1),
																					   pReadOnly,
																					   pPath_Linux,
																					   pPath_Repository,
																					   pPath_Unpacked,
																					   pLocation));
						}
						break;

					}
				}
			}
			catch (Exception ex)
			{
				// Any exception, including an index error inside the Playlists chain, is logged
				// and turned into the returned code.
				retCode = GigaTouchGlobal.WriteException(ex);
			}
			return retCode;
		}
		/// <summary>
		/// Shorter form for callers with no cache flag: it forwards to the eleven-argument overload
		/// with pCache false.
		/// </summary>
		public GigaTouchGlobal.RetCodes AddOrUpdatePlaylistMedia(GigaTouch.Editors.editorPlaylists.PlaylistType pPlaylistType, int pId, GigaTouchGlobal.MediaType pType, string pDefinitionName, string pGroup, int pDesignWidth, int pDesignHeight, bool pReadOnly, string pBasePath, string pSDPath) 
		{
			return AddOrUpdatePlaylistMedia(pPlaylistType, pId, pType, pDefinitionName, pGroup, false, pDesignWidth, pDesignHeight, pReadOnly, pBasePath, pSDPath);
		}
		/// <summary>
		/// Definition form: when the playlist exists, it registers the media with the MMI-level
		/// Pictures or Animations collection rather than adding an entry to the playlist.
		/// SwapPlaylistContentMedia uses this form in Direct management mode.
		/// </summary>
		public GigaTouchGlobal.RetCodes AddOrUpdatePlaylistMedia(GigaTouch.Editors.editorPlaylists.PlaylistType pPlaylistType, int pId, GigaTouchGlobal.MediaType pType, string pDefinitionName, string pGroup, bool pCache, int pDesignWidth, int pDesignHeight, bool pReadOnly, string pBasePath, string pSDPath) 
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				// The playlist must exist even though this path writes only to the MMI-level
				// collections.
				if (GetPlaylistIndex(pPlaylistType) != -1)
				{
					switch (pType)
					{
					case GigaTouchGlobal.MediaType.Picture:
						// A null collection skips the add and leaves retCode at Ok, so the caller
						// cannot tell it apart from a successful add.
						if (this.Pictures != null)
						{
							// The returned code from AddPictureDefinition becomes this method's
							// result; pCache is not passed on for pictures.
							retCode = this.Pictures.AddPictureDefinition(pId, pDefinitionName, pGroup, pDesignWidth, pDesignHeight, pReadOnly);
						}
						break;

					case GigaTouchGlobal.MediaType.Animation:
						if (this.Animations != null)
						{
							// Animations pass pCache and pReadOnly but no design size.
							retCode = this.Animations.AddAnimationDefinition(pId, pDefinitionName, pGroup, pCache, pReadOnly);
						}
						break;
					}
				}
			}
			catch (Exception ex)
			{
				retCode = GigaTouchGlobal.WriteException(ex);
			}
			return retCode;
		}
		/// <summary>
		/// Removes from a playlist steps of the playlist passed a list of media ordered by id, used to manage playlist by group
		/// </summary>
		/// <param name="pPlaylistType">passed type of playlist to manage</param>
		/// <param name="pMinId">minimum id of media to be removed</param>
		/// <param name="pMaxId">maximum id of media to be removed</param>
		/// <param name="pPictures">output pictures media path list</param>
		/// <param name="pCanRemovePictures">output pictures media path list which can be removed</param>
		/// <param name="pAnimations">output animations media path list</param>
		/// <param name="pCanRemoveAnimations">output animations media path list which can be removed</param>
		/// <returns>error code</returns>
		public GigaTouchGlobal.RetCodes RemoveAllPlaylistMedia(GigaTouch.Editors.editorPlaylists.PlaylistType pPlaylistType, int pMinId, int pMaxId, out List<string> pPictures, out List<bool> pCanRemovePictures, out List<string> pAnimations, out List<bool> pCanRemoveAnimations) 
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			int playlistArrayIndex = -1;

			// The out lists are created before the try, so callers always get non-null lists,
			// empty when nothing matched or an exception struck early.
			pPictures = new List<string>();
			pAnimations = new List<string>();
			pCanRemovePictures = new List<bool>();
			pCanRemoveAnimations = new List<bool>();

			try
			{
				// The index is taken once here and used by both branches below.
				playlistArrayIndex = GetPlaylistIndex(pPlaylistType);

				// In International mode only the playlist's own entries are removed. In the other
				// mode the MMI-level definitions are removed and the playlist is only consulted.
				if (this.PlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.International)
				{
					if (playlistArrayIndex != -1)
					{
						if 
							((this.Playlists.Playlists[playlistArrayIndex].Pictures != null) &&
							 (this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures != null))
						{
							// Entries with Id inside pMinId..pMaxId, both ends included, are
							// removed. pPictures and pCanRemovePictures grow in step, so index i
							// of one matches index i of the other.
							for (int playlistIndex = 0; playlistIndex < this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures.Count; playlistIndex++)
							{
								if ((this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[playlistIndex].Id >= pMinId) &&
									(this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[playlistIndex].Id <= pMaxId))
								{
									pPictures.Add(this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[playlistIndex].FullFileName);
									pCanRemovePictures.Add(true);
									this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures.RemoveAt(playlistIndex);
									// Stepping back after RemoveAt re-checks the element that
									// shifted into this slot. With ids [5,6,9] and range 5..6: 5
									// is removed at index 0, the index returns to 0, 6 is removed
									// there, then 9 at index 0 is kept.
									playlistIndex--;
								}
							}
						}

						// Second pass: a removed file is marked as not removable when an entry
						// still left in the playlist points to the same FullFileName. That covers
						// the same file referenced by an id outside the range.
						if (
							(this.Playlists.Playlists[playlistArrayIndex].Pictures != null) && 
							(pPictures != null) && 
							(this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures != null) && 
							(this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures.Count > 0) && 
							(pPictures.Count > 0)
							)
						{
							// Each removed path is checked against every remaining entry; the
							// break stops at the first match, because one surviving reference is
							// enough to set the flag to false.
							for (int removePicturesIndex = 0; removePicturesIndex < pPictures.Count; removePicturesIndex++)
							{
								for (int playlistIndex = 0; playlistIndex < this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures.Count; playlistIndex++)
								{
									if (this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[playlistIndex].FullFileName == pPictures[removePicturesIndex])
									{
										pCanRemovePictures[removePicturesIndex] = false;
										break;
									}
								}
							}
						}

						if 
							((this.Playlists.Playlists[playlistArrayIndex].Animations != null) &&
							 (this.Playlists.Playlists[playlistArrayIndex].Animations.Animations != null))
						{
							// Animations go through the same inclusive-range removal, keeping
							// pAnimations and pCanRemoveAnimations parallel.
							for (int playlistIndex = 0; playlistIndex < this.Playlists.Playlists[playlistArrayIndex].Animations.Animations.Count; playlistIndex++)
							{
								if ((this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[playlistIndex].Id >= pMinId) &&
									(this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[playlistIndex].Id <= pMaxId))
								{
									pAnimations.Add(this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[playlistIndex].FullFileName);
									pCanRemoveAnimations.Add(true);
									this.Playlists.Playlists[playlistArrayIndex].Animations.Animations.RemoveAt(playlistIndex);
									playlistIndex--;
								}
							}
						}

						// A removed animation file stays marked removable only if no remaining
						// playlist animation has the same FullFileName.
						if (
							(this.Playlists.Playlists[playlistArrayIndex].Animations != null) && 
							(pAnimations != null) && 
							(this.Playlists.Playlists[playlistArrayIndex].Animations.Animations != null) && 
							(this.Playlists.Playlists[playlistArrayIndex].Animations.Animations.Count > 0) && 
							(pAnimations.Count > 0)
							)
						{
							for (int removeAnimationsIndex = 0; removeAnimationsIndex < pAnimations.Count; removeAnimationsIndex++)
							{
								for (int playlistIndex = 0; playlistIndex < this.Playlists.Playlists[playlistArrayIndex].Animations.Animations.Count; playlistIndex++)
								{
									if (this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[playlistIndex].FullFileName == pAnimations[removeAnimationsIndex])
									{
										pCanRemoveAnimations[removeAnimationsIndex] = false;
										break;
									}
								}
							}
						}
					}
				}
				else
				{
					// Outside International mode, matching definitions are removed from the
					// MMI-level Pictures collection, again keyed on the inclusive id range.
					if 
						((this.Pictures != null) && 
						 (this.Pictures.Pictures != null))
					{
						for (int pictureIndex = 0; pictureIndex < this.Pictures.Pictures.Count; pictureIndex++)
						{
							if ((this.Pictures.Pictures[pictureIndex].Id >= pMinId) &&
								(this.Pictures.Pictures[pictureIndex].Id <= pMaxId))
							{
								pPictures.Add(this.Pictures.Pictures[pictureIndex].FullFileName);
								pCanRemovePictures.Add(true);
								// The definition's thumbnail is disposed before the entry leaves
								// the list, while it can still be reached.
								this.Pictures.Pictures[pictureIndex].DisposeThumb();
								this.Pictures.Pictures.RemoveAt(pictureIndex);
								pictureIndex--;
							}
						}
					}

					// The removable flags are then checked against the playlist's picture entries,
					// using the index found at the top of the method.
					if (
						(this.Playlists.Playlists[playlistArrayIndex].Pictures != null) && 
						(pPictures != null) && 
						(this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures != null) && 
						(this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures.Count > 0) && 
						(pPictures.Count > 0)
						)
					{
						for (int removePicturesIndex = 0; removePicturesIndex < pPictures.Count; removePicturesIndex++)
						{
							for (int playlistIndex = 0; playlistIndex < this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures.Count; playlistIndex++)
							{
								if (this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[playlistIndex].FullFileName == pPictures[removePicturesIndex])
								{
									pCanRemovePictures[removePicturesIndex] = false;
									break;
								}
							}
						}
					}

					// Animation definitions in range are removed the same way, with their
					// thumbnails disposed first.
					if 
						((this.Animations != null) && 
						 (this.Animations.Animations != null))
					{
						for (int animationIndex = 0; animationIndex < this.Animations.Animations.Count; animationIndex++)
						{
							if ((this.Animations.Animations[animationIndex].Id >= pMinId) &&
								(this.Animations.Animations[animationIndex].Id <= pMaxId))
							{
								pAnimations.Add(this.Animations.Animations[animationIndex].FullFileName);
								pCanRemoveAnimations.Add(true);
								this.Animations.Animations[animationIndex].DisposeThumb();
								this.Animations.Animations.RemoveAt(animationIndex);
								animationIndex--;
							}
						}
					}

					// A removed animation file is flagged not removable while the playlist still
					// lists an animation with the same FullFileName.
					if (
						(this.Playlists.Playlists[playlistArrayIndex].Animations != null) && 
						(pAnimations != null) && 
						(this.Playlists.Playlists[playlistArrayIndex].Animations.Animations != null) && 
						(this.Playlists.Playlists[playlistArrayIndex].Animations.Animations.Count > 0) && 
						(pAnimations.Count > 0)
						)
					{
						for (int removeAnimationsIndex = 0; removeAnimationsIndex < pAnimations.Count; removeAnimationsIndex++)
						{
							for (int playlistIndex = 0; playlistIndex < this.Playlists.Playlists[playlistArrayIndex].Animations.Animations.Count; playlistIndex++)
							{
								if (this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[playlistIndex].FullFileName == pAnimations[removeAnimationsIndex])
								{
									pCanRemoveAnimations[removeAnimationsIndex] = false;
									break;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// An exception leaves the out lists holding whatever had been collected up to that
				// point.
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}
		/// <summary>
		/// Removes from a playlist steps of the playlist passed a media
		/// </summary>
		/// <param name="pPlaylistType">passed type of playlist to manage</param>
		/// <param name="pId">id of media to be removed</param>
		/// <param name="pPictures">output pictures media path list</param>
		/// <param name="pCanRemovePictures">output pictures media path list which can be removed</param>
		/// <param name="pAnimations">output animations media path list</param>
		/// <param name="pCanRemoveAnimations">output animations media path list which can be removed</param>
		/// <returns>error code</returns>
		public GigaTouchGlobal.RetCodes RemovePlaylistMedia(GigaTouch.Editors.editorPlaylists.PlaylistType pPlaylistType, int pId, out List<string> pPictures, out List<bool> pCanRemovePictures, out List<string> pAnimations, out List<bool> pCanRemoveAnimations) 
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			int playlistArrayIndex = -1;

			// As in RemoveAllPlaylistMedia, the out lists exist before the try, so they are never
			// null on return.
			pPictures = new List<string>();
			pAnimations = new List<string>();
			pCanRemovePictures = new List<bool>();
			pCanRemoveAnimations = new List<bool>();

			try
			{
				// Here the playlist index is looked up only for International mode; the other
				// branch works on the MMI-level collections alone.
				if (this.PlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.International)
				{
					playlistArrayIndex = GetPlaylistIndex(pPlaylistType);
					if (playlistArrayIndex != -1)
					{
						if 
							((this.Playlists.Playlists[playlistArrayIndex].Pictures != null) &&
							 (this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures != null))
						{
							// Every entry whose Id equals pId is removed, not just the first. The
							// step back after RemoveAt keeps neighbouring duplicates from being
							// skipped.
							for (int playlistIndex = 0; playlistIndex < this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures.Count; playlistIndex++)
							{
								if (this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[playlistIndex].Id == pId)
								{
									// This method records Path_Repository, while
									// RemoveAllPlaylistMedia records FullFileName. The check below
									// compares on the same field, so the two stay consistent
									// within each method.
									pPictures.Add(this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[playlistIndex].Path_Repository);
									pCanRemovePictures.Add(true);
									this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures.RemoveAt(playlistIndex);
									playlistIndex--;
								}
							}
						}

						// A removed repository path is marked not removable when a remaining
						// playlist picture still uses the same Path_Repository.
						if (
							(this.Playlists.Playlists[playlistArrayIndex].Pictures != null) && 
							(pPictures != null) && 
							(this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures != null) && 
							(this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures.Count > 0) && 
							(pPictures.Count > 0)
							)
						{
							for (int removePicturesIndex = 0; removePicturesIndex < pPictures.Count; removePicturesIndex++)
							{
								for (int playlistIndex = 0; playlistIndex < this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures.Count; playlistIndex++)
								{
									if (this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[playlistIndex].Path_Repository == pPictures[removePicturesIndex])
									{
										pCanRemovePictures[removePicturesIndex] = false;
										break;
									}
								}
							}
						}

						if 
							((this.Playlists.Playlists[playlistArrayIndex].Animations != null) &&
							 (this.Playlists.Playlists[playlistArrayIndex].Animations.Animations != null))
						{
							// Animation entries with the given id are removed the same way,
							// collecting their Path_Repository values.
							for (int playlistIndex = 0; playlistIndex < this.Playlists.Playlists[playlistArrayIndex].Animations.Animations.Count; playlistIndex++)
							{
								if (this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[playlistIndex].Id == pId)
								{
									pAnimations.Add(this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[playlistIndex].Path_Repository);
									pCanRemoveAnimations.Add(true);
									this.Playlists.Playlists[playlistArrayIndex].Animations.Animations.RemoveAt(playlistIndex);
									playlistIndex--;
								}
							}
						}

						// Matches by Path_Repository against the remaining animations; the first
						// match clears the flag for that path.
						if (
							(this.Playlists.Playlists[playlistArrayIndex].Animations != null) && 
							(pAnimations != null) && 
							(this.Playlists.Playlists[playlistArrayIndex].Animations.Animations != null) && 
							(this.Playlists.Playlists[playlistArrayIndex].Animations.Animations.Count > 0) && 
							(pAnimations.Count > 0)
							)
						{
							for (int removeAnimationsIndex = 0; removeAnimationsIndex < pAnimations.Count; removeAnimationsIndex++)
							{
								for (int playlistIndex = 0; playlistIndex < this.Playlists.Playlists[playlistArrayIndex].Animations.Animations.Count; playlistIndex++)
								{
									if (this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[playlistIndex].Path_Repository == pAnimations[removeAnimationsIndex])
									{
										pCanRemoveAnimations[removeAnimationsIndex] = false;
										break;
									}
								}
							}
						}
					}
				}
				else
				{
					// Outside International mode, definitions with this id are removed from the
					// MMI-level collections. No playlist check follows, so every flag returned
					// here stays true.
					if 
						((this.Pictures != null) && 
						 (this.Pictures.Pictures != null))
					{
						for (int pictureIndex = 0; pictureIndex < this.Pictures.Pictures.Count; pictureIndex++)
						{
							if (this.Pictures.Pictures[pictureIndex].Id == pId)
							{
								pPictures.Add(this.Pictures.Pictures[pictureIndex].FullFileName);
								pCanRemovePictures.Add(true);
								// The thumbnail is released before RemoveAt drops the last
								// reference this list holds.
								this.Pictures.Pictures[pictureIndex].DisposeThumb();
								this.Pictures.Pictures.RemoveAt(pictureIndex);
								pictureIndex--;
							}
						}
					}

					if 
						((this.Animations != null) && 
						 (this.Animations.Animations != null))
					{
						for (int animationIndex = 0; animationIndex < this.Animations.Animations.Count; animationIndex++)
						{
							// Each animation definition with this id is removed, with its
							// thumbnail disposed first and its FullFileName recorded as removable.
							if (this.Animations.Animations[animationIndex].Id == pId)
							{
								pAnimations.Add(this.Animations.Animations[animationIndex].FullFileName);
								pCanRemoveAnimations.Add(true);
								this.Animations.Animations[animationIndex].DisposeThumb();
								this.Animations.Animations.RemoveAt(animationIndex);
								animationIndex--;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The out lists keep whatever was collected before the exception.
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}
		/// <summary>
		/// Swaps two steps of a playlist, identified by their base step ids, then swaps the media
		/// their contents point to. Each position keeps its own Number and ContentId, while the
		/// rest of the step record, ContentType and LanguageSteps included, moves to the other
		/// position.
		/// </summary>
		public GigaTouchGlobal.RetCodes SwapPlaylistSteps(GigaTouch.Editors.editorPlaylists.PlaylistType pPlaylistType, string pGroup, int pBaseSelectedStepId, int pBaseOtherStepId) 
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			int playlistArrayIndex = -1;
			GigaTouch.XmlConversion.XmlPlaylists_Step stepTmp = null;
			int selectedStepIndex = -1;
			int otherStepIndex = -1;

			int selectedStepNumberTmp = -1;
			int otherStepNumberTmp = -1;

			int selectedStepContentIdTmp = -1;
			int newSelectedStepContentId = -1;
			int otherStepContentIdTmp = -1;
			int newOtherStepContentId = -1;

			GigaTouchGlobal.MediaType selectedStepContentTypeTmp = GigaTouchGlobal.MediaType.None;
			GigaTouchGlobal.MediaType otherStepContentTypeTmp = GigaTouchGlobal.MediaType.None;

			// Stays 0 until read from the playlist; it spaces out the content ids of each
			// language's variant of a step.
			int contentOffset = 0;

			try
			{
				playlistArrayIndex = GetPlaylistIndex(pPlaylistType);

				if (playlistArrayIndex != -1)
				{
					// contentOffset spaces language variants apart: a language step's content id
					// is base id plus contentOffset times LanguageId.
					contentOffset = GetPlaylistLanguageStepContentOffset(pPlaylistType);

					// Direct playlists keep their steps in SelectionSteps; every other type uses
					// Steps, and the matching index lookup must be used.
					if (pPlaylistType == GigaTouch.Editors.editorPlaylists.PlaylistType.Direct)
					{
						selectedStepIndex = this.Playlists.Playlists[playlistArrayIndex].GetSelectionStepIndex(pBaseSelectedStepId);
						otherStepIndex = this.Playlists.Playlists[playlistArrayIndex].GetSelectionStepIndex(pBaseOtherStepId);
					}
					else
					{
						selectedStepIndex = this.Playlists.Playlists[playlistArrayIndex].GetStepIndex(pBaseSelectedStepId);
						otherStepIndex = this.Playlists.Playlists[playlistArrayIndex].GetStepIndex(pBaseOtherStepId);
					}

					// If either id is not found, no step is swapped, but the media swap below
					// still runs with ids -1 and type None.
					if (selectedStepIndex != -1 && otherStepIndex != -1)
					{
						if (pPlaylistType == GigaTouch.Editors.editorPlaylists.PlaylistType.Direct)
						{
							// Number, ContentId and ContentType are captured before the swap,
							// because the swap overwrites both positions.
							selectedStepNumberTmp = this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[selectedStepIndex].Number;
							otherStepNumberTmp = this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[otherStepIndex].Number;

							selectedStepContentIdTmp = this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[selectedStepIndex].ContentId;
							otherStepContentIdTmp = this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[otherStepIndex].ContentId;

							selectedStepContentTypeTmp = this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[selectedStepIndex].ContentType;
							otherStepContentTypeTmp = this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[otherStepIndex].ContentType;

							// Each slot gets a new copy built by the XmlPlaylists_Step copy
							// constructor, going through stepTmp so the selected step's values
							// survive the first overwrite.
							stepTmp = new GigaTouch.XmlConversion.XmlPlaylists_Step(this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[selectedStepIndex]);
							this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[selectedStepIndex] = new GigaTouch.XmlConversion.XmlPlaylists_Step(this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[otherStepIndex]);
							this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[otherStepIndex] = new GigaTouch.XmlConversion.XmlPlaylists_Step(stepTmp);
							// Restoring Number and ContentId pins them to their positions, so only
							// the content-describing fields trade places. ContentType is not
							// restored and moves with the step.
							this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[selectedStepIndex].Number = selectedStepNumberTmp;
							this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[otherStepIndex].Number = otherStepNumberTmp;
							// Both new ids equal the captured ones. They are named separately
							// because they are also passed to SwapPlaylistContentMedia as the ids
							// whose media must trade places.
							newSelectedStepContentId = selectedStepContentIdTmp;
							newOtherStepContentId = otherStepContentIdTmp;
							this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[selectedStepIndex].ContentId = newSelectedStepContentId;
							this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[otherStepIndex].ContentId = newOtherStepContentId;

							// language steps
							if (this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[selectedStepIndex].LanguageSteps != null)
							{
								// Language variants take their ids from the position's base id.
								// With contentOffset 1000, base id 12 and LanguageId 2, the
								// language step gets 2012.
								for (int languageStepsContentIndex = 0; languageStepsContentIndex < this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[selectedStepIndex].LanguageSteps.Count; languageStepsContentIndex++)
								{
									// A ContentId of -1 marks a language step with no content of
									// its own; it is left at -1 rather than given a computed id.
									if (this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[selectedStepIndex].LanguageSteps[languageStepsContentIndex].ContentId != -1)
									{
										this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[selectedStepIndex].LanguageSteps[languageStepsContentIndex].ContentId = 
											newSelectedStepContentId + 
											(contentOffset * this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[selectedStepIndex].LanguageSteps[languageStepsContentIndex].LanguageId);
									}
								}
							}

							if (this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[otherStepIndex].LanguageSteps != null)
							{
								for (int languageStepsContentIndex = 0; languageStepsContentIndex < this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[otherStepIndex].LanguageSteps.Count; languageStepsContentIndex++)
								{
									// Same rebuild for the other position, based on
									// newOtherStepContentId.
									if (this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[otherStepIndex].LanguageSteps[languageStepsContentIndex].ContentId != -1)
									{
										this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[otherStepIndex].LanguageSteps[languageStepsContentIndex].ContentId = 
											newOtherStepContentId + 
											(contentOffset * this.Playlists.Playlists[playlistArrayIndex].SelectionSteps.Steps[otherStepIndex].LanguageSteps[languageStepsContentIndex].LanguageId);
									}
								}
							}
						}
						else
						{
							// Non-Direct playlists: the same capture, swap and restore, applied to
							// the Steps collection.
							selectedStepNumberTmp = this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[selectedStepIndex].Number;
							otherStepNumberTmp = this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[otherStepIndex].Number;

							selectedStepContentIdTmp = this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[selectedStepIndex].ContentId;
							otherStepContentIdTmp = this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[otherStepIndex].ContentId;

							selectedStepContentTypeTmp = this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[selectedStepIndex].ContentType;
							otherStepContentTypeTmp = this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[otherStepIndex].ContentType;

							stepTmp = new GigaTouch.XmlConversion.XmlPlaylists_Step(this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[selectedStepIndex]);
							this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[selectedStepIndex] = new GigaTouch.XmlConversion.XmlPlaylists_Step(this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[otherStepIndex]);
							this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[otherStepIndex] = new GigaTouch.XmlConversion.XmlPlaylists_Step(stepTmp);
							this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[selectedStepIndex].Number = selectedStepNumberTmp;
							this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[otherStepIndex].Number = otherStepNumberTmp;
							newSelectedStepContentId = selectedStepContentIdTmp;
							newOtherStepContentId = otherStepContentIdTmp;
							this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[selectedStepIndex].ContentId = newSelectedStepContentId;
							this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[otherStepIndex].ContentId = newOtherStepContentId;

							// language steps
							if (this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[selectedStepIndex].LanguageSteps != null)
							{
								// Language steps at the selected position are renumbered from its
								// base content id plus contentOffset times LanguageId.
								for (int languageStepsContentIndex = 0; languageStepsContentIndex < this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[selectedStepIndex].LanguageSteps.Count; languageStepsContentIndex++)
								{
									if (this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[selectedStepIndex].LanguageSteps[languageStepsContentIndex].ContentId != -1)
									{
										this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[selectedStepIndex].LanguageSteps[languageStepsContentIndex].ContentId = 
											newSelectedStepContentId + 
											(contentOffset * this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[selectedStepIndex].LanguageSteps[languageStepsContentIndex].LanguageId);
									}
								}
							}

							if (this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[otherStepIndex].LanguageSteps != null)
							{
								// Other position: the same rebuild, skipping language steps whose
								// ContentId is -1.
								for (int languageStepsContentIndex = 0; languageStepsContentIndex < this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[otherStepIndex].LanguageSteps.Count; languageStepsContentIndex++)
								{
									if (this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[otherStepIndex].LanguageSteps[languageStepsContentIndex].ContentId != -1)
									{
										this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[otherStepIndex].LanguageSteps[languageStepsContentIndex].ContentId = 
											newOtherStepContentId + 
											(contentOffset * this.Playlists.Playlists[playlistArrayIndex].Steps.Steps[otherStepIndex].LanguageSteps[languageStepsContentIndex].LanguageId);
									}
								}
							}
						}
					}

					// retCode can only be Ok here, since failures jump to the catch; the media
					// swap always follows a step swap.
					if (retCode == GigaTouchGlobal.RetCodes.Ok)
					{
						// Each id is passed with its original content type, so the media found
						// under the selected id, of the selected type, is re-added under the other
						// id, and the reverse.
						retCode = SwapPlaylistContentMedia(pPlaylistType, pGroup, newSelectedStepContentId, selectedStepContentTypeTmp, newOtherStepContentId, otherStepContentTypeTmp);
					}
				}
			}
			catch (Exception ex)
			{
				retCode = GigaTouchGlobal.WriteException(ex);
			}

			return retCode;
		}
		/// <summary>
		/// Moves the media stored under two content ids so each ends up under the other id, for the
		/// base id and for every language variant. Each pass removes both entries first and only
		/// then re-adds them with the ids exchanged.
		/// </summary>
		public GigaTouchGlobal.RetCodes SwapPlaylistContentMedia(GigaTouch.Editors.editorPlaylists.PlaylistType pPlaylistType, string pGroup, int pBaseSelectedContentId, GigaTouchGlobal.MediaType pBaseSelectedContentType, int pBaseOtherContentId, GigaTouchGlobal.MediaType pBaseOtherContentType) 
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
			int playlistArrayIndex = -1;
			int baseSelectedContentId = -1;
			int mediaIndex = -1;
			GigaTouchGlobal.MediaType baseSelectedContentType = GigaTouchGlobal.MediaType.None;
			string selectedContentDefinitionFileNameTmp = "";
			bool selectedContentCacheTmp = false;
			bool selectedContentReadOnlyTmp = false;
			string selectedContent_Path_RepositoryTmp = "";
			string selectedContent_Path_UnpackedTmp = "";
			string selectedContent_Path_LinuxTmp = "";

			int selectedContent_DesignWidthTmp = -1;
			int selectedContent_DesignHeightTmp = -1;

			GigaTouchGlobal.MediaLocation selectedContent_LocationTmp = GigaTouchGlobal.MediaLocation.Repository;

			int baseOtherContentId = -1;
			GigaTouchGlobal.MediaType baseOtherContentType = GigaTouchGlobal.MediaType.None;
			string otherContentDefinitionFileNameTmp = "";
			bool otherContentCacheTmp = false;
			bool otherContentReadOnlyTmp = false;
			string otherContent_Path_RepositoryTmp = "";
			string otherContent_Path_UnpackedTmp = "";
			string otherContent_Path_LinuxTmp = "";

			int otherContent_DesignWidthTmp = -1;
			int otherContent_DesignHeightTmp = -1;

			GigaTouchGlobal.MediaLocation otherContent_LocationTmp = GigaTouchGlobal.MediaLocation.Repository;

			int contentOffset = 0;

			try
			{
				playlistArrayIndex = GetPlaylistIndex(pPlaylistType);
				if (playlistArrayIndex != -1)
				{
					contentOffset = GetPlaylistLanguageStepContentOffset(pPlaylistType);

					// languageIndex -1 handles the base ids; each later pass handles one language
					// from the current package's language list.
					for (int languageIndex = -1; languageIndex < GigaTouchGlobal.CurrentPackage.Languages.Languages.Count; languageIndex++)
					{
						if (languageIndex == -1)
						{
							baseSelectedContentId = pBaseSelectedContentId;
							baseOtherContentId = pBaseOtherContentId;
						}
						else
						{
							// A language's ids are offset by Language Id times contentOffset. With
							// base 12, Id 3 and offset 1000, the pass handles id 3012.
							baseSelectedContentId = pBaseSelectedContentId + (GigaTouchGlobal.CurrentPackage.Languages.Languages[languageIndex].Id * contentOffset);
							baseOtherContentId = pBaseOtherContentId + (GigaTouchGlobal.CurrentPackage.Languages.Languages[languageIndex].Id * contentOffset);
						}
                        
						// Anything not typed Animation, None included, is looked up among the
						// pictures.
						if (pBaseSelectedContentType == GigaTouchGlobal.MediaType.Animation)
						{
							mediaIndex = this.Playlists.Playlists[playlistArrayIndex].GetAnimationContentIndex(baseSelectedContentId);
							if (mediaIndex != -1)
							{
								// The found entry's MediaType stands as a found flag; the re-add
								// below uses the passed type pBaseSelectedContentType.
								baseSelectedContentType = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].MediaType;
								selectedContentDefinitionFileNameTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].DefinitionFileName;
								selectedContentCacheTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].Cache;

								selectedContent_DesignWidthTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].DesignWidth;
								selectedContent_DesignHeightTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].DesignHeight;

								selectedContentReadOnlyTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].ReadOnly;
								selectedContent_Path_RepositoryTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].Path_Repository;
								selectedContent_Path_UnpackedTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].Path_Unpacked;
								selectedContent_Path_LinuxTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].Path_Linux;

								selectedContent_LocationTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].Location;

								// The entry is removed as soon as its fields are copied, before
								// the other id is looked up.
								this.Playlists.Playlists[playlistArrayIndex].Animations.Animations.RemoveAt(mediaIndex);
							}
							else
							{
								// None marks "not found" for this pass, so the captured values
								// left over from a previous language pass are not re-added.
								baseSelectedContentType = GigaTouchGlobal.MediaType.None;
							}
						}
						else
						{
							mediaIndex = this.Playlists.Playlists[playlistArrayIndex].GetPictureContentIndex(baseSelectedContentId);
							if (mediaIndex != -1)
							{
								baseSelectedContentType = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].MediaType;
								selectedContentDefinitionFileNameTmp = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].DefinitionFileName;
								// Pictures have no cache flag, so false is carried into the
								// re-add.
								selectedContentCacheTmp = false;
								selectedContentReadOnlyTmp = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].ReadOnly;

								selectedContent_DesignWidthTmp = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].DesignWidth;
								selectedContent_DesignHeightTmp = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].DesignHeight;

								selectedContent_Path_RepositoryTmp = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].Path_Repository;
								selectedContent_Path_UnpackedTmp = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].Path_Unpacked;
								selectedContent_Path_LinuxTmp = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].Path_Linux;

								selectedContent_LocationTmp = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].Location;

								this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures.RemoveAt(mediaIndex);
							}
							else
							{
								baseSelectedContentType = GigaTouchGlobal.MediaType.None;
							}
						}

						// The other id goes through the same capture-and-remove, into its own set
						// of temporaries.
						if (pBaseOtherContentType == GigaTouchGlobal.MediaType.Animation)
						{
							mediaIndex = this.Playlists.Playlists[playlistArrayIndex].GetAnimationContentIndex(baseOtherContentId);
							if (mediaIndex != -1)
							{
								baseOtherContentType = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].MediaType;
								otherContentDefinitionFileNameTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].DefinitionFileName;
								otherContentCacheTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].Cache;

								otherContent_DesignWidthTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].DesignWidth;
								otherContent_DesignHeightTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].DesignHeight;

								otherContentReadOnlyTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].ReadOnly;
								otherContent_Path_RepositoryTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].Path_Repository;
								otherContent_Path_UnpackedTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].Path_Unpacked;
								otherContent_Path_LinuxTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].Path_Linux;

								otherContent_LocationTmp = this.Playlists.Playlists[playlistArrayIndex].Animations.Animations[mediaIndex].Location;

								this.Playlists.Playlists[playlistArrayIndex].Animations.Animations.RemoveAt(mediaIndex);
							}
							else
							{
								// No animation at the other id for this language, so nothing will
								// be re-added under the selected id.
								baseOtherContentType = GigaTouchGlobal.MediaType.None;
							}
						}
						else
						{
							mediaIndex = this.Playlists.Playlists[playlistArrayIndex].GetPictureContentIndex(baseOtherContentId);
							if (mediaIndex != -1)
							{
								baseOtherContentType = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].MediaType;
								otherContentDefinitionFileNameTmp = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].DefinitionFileName;
								otherContentCacheTmp = false;
								otherContentReadOnlyTmp = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].ReadOnly;

								otherContent_DesignWidthTmp = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].DesignWidth;
								otherContent_DesignHeightTmp = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].DesignHeight;

								otherContent_Path_RepositoryTmp = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].Path_Repository;
								otherContent_Path_UnpackedTmp = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].Path_Unpacked;
								otherContent_Path_LinuxTmp = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].Path_Linux;

								otherContent_LocationTmp = this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures[mediaIndex].Location;

								this.Playlists.Playlists[playlistArrayIndex].Pictures.Pictures.RemoveAt(mediaIndex);
							}
							else
							{
								baseOtherContentType = GigaTouchGlobal.MediaType.None;
							}
						}

						// Both entries are gone before either re-add. Adding first would make
						// AddOrUpdatePlaylistMedia find the old entry with that id and overwrite
						// it, and the later removal would then drop the new data.
						if (PlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.Direct)
						{
							// After a non-Ok result, later adds in this and the following passes
							// are skipped, although the removals above still run.
							if (retCode == GigaTouchGlobal.RetCodes.Ok)
							{
								if (baseOtherContentType != GigaTouchGlobal.MediaType.None)
								{
									// The eleven-argument call reaches the definition overload,
									// which registers the other content's definition under the
									// selected id in the MMI-level collections.
									retCode = this.AddOrUpdatePlaylistMedia(
																			pPlaylistType,
																			baseSelectedContentId,
																			pBaseOtherContentType,
																			otherContentDefinitionFileNameTmp,
																			pGroup,
																			otherContentCacheTmp,
																			otherContent_DesignWidthTmp,
																			otherContent_DesignHeightTmp,
																			otherContentReadOnlyTmp,
																			otherContent_Path_RepositoryTmp,
																			otherContent_Path_LinuxTmp);
								}
							}
							if (retCode == GigaTouchGlobal.RetCodes.Ok)
							{
								if (baseSelectedContentType != GigaTouchGlobal.MediaType.None)
								{
									// The selected content's definition goes under the other id,
									// completing the exchange for this pass.
									retCode = this.AddOrUpdatePlaylistMedia(
																			pPlaylistType,
																			baseOtherContentId,
																			pBaseSelectedContentType,
																			selectedContentDefinitionFileNameTmp,
																			pGroup,
																			selectedContentCacheTmp,
																			selectedContent_DesignWidthTmp,
																			selectedContent_DesignHeightTmp,
																			selectedContentReadOnlyTmp,
																			selectedContent_Path_RepositoryTmp,
																			selectedContent_Path_LinuxTmp);
								}
							}
						}
						else
						{
							if (retCode == GigaTouchGlobal.RetCodes.Ok)
							{
								if (baseOtherContentType != GigaTouchGlobal.MediaType.None)
								{
									// In the remaining management modes, the thirteen-argument
									// call writes a playlist entry carrying the other content's
									// paths and location under the selected id. The id was just
									// removed, so the call appends rather than replaces.
									retCode = this.AddOrUpdatePlaylistMedia(
																			pPlaylistType,
																			baseSelectedContentId,
																			pBaseOtherContentType,
																			otherContentDefinitionFileNameTmp,
																			pGroup,
																			otherContentCacheTmp,
																			otherContent_DesignWidthTmp,
																			otherContent_DesignHeightTmp,
																			otherContentReadOnlyTmp,
																			otherContent_Path_LinuxTmp,
																			otherContent_Path_RepositoryTmp,
																			otherContent_Path_UnpackedTmp,
																			otherContent_LocationTmp);
								}
							}
							if (retCode == GigaTouchGlobal.RetCodes.Ok)
							{
								if (baseSelectedContentType != GigaTouchGlobal.MediaType.None)
								{
									// The selected content is re-added under the other id, with
									// its Linux, repository and unpacked paths and its location.
									retCode = this.AddOrUpdatePlaylistMedia(
																			pPlaylistType,
																			baseOtherContentId,
																			pBaseSelectedContentType,
																			selectedContentDefinitionFileNameTmp,
																			pGroup,
																			selectedContentCacheTmp,
																			selectedContent_DesignWidthTmp,
																			selectedContent_DesignHeightTmp,
																			selectedContentReadOnlyTmp,
																			selectedContent_Path_LinuxTmp,
																			selectedContent_Path_RepositoryTmp,
																			selectedContent_Path_UnpackedTmp,
																			selectedContent_LocationTmp);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// An exception in any pass ends the loop and can leave some ids removed but not
				// re-added.
				retCode = GigaTouchGlobal.WriteException(ex);
			}
			return retCode;
		}

		/// <summary>
		/// Runs the logic check on this instance only when its status is Ready; otherwise it
		/// returns MMINotReady with an empty result list.
		/// </summary>
		public GigaTouchGlobal.RetCodes LogicCheck(out List<TestResult> pResults) 
		{
			GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

			pResults = new List<TestResult>();
			if (this.status != GigaTouchGlobal.XmlStatus.Ready)
			{
				retCode = GigaTouchGlobal.RetCodes.MMINotReady;
			}
			else
			{
				// Passes this instance, its RepositoryPath, true for errorInMsg and -1 as
				// stateMachineToCheckIndex to the five-argument LogicCheck.
				retCode = LogicCheck(this, this.RepositoryPath, true, -1, out pResults);
			}

			return retCode;
		}
		/// <summary>
		/// Static form for a named MMI with no loaded instance: it forwards with a null instance,
		/// leaving pFullMMIName to identify the target.
		/// </summary>
		public static GigaTouchGlobal.RetCodes LogicCheck(string pFullMMIName, bool errorInMsg, int stateMachineToCheckIndex, out List<TestResult> pResults) 
		{
			return LogicCheck(null, pFullMMIName, errorInMsg, stateMachineToCheckIndex, out pResults);
		}
		#endregion // Public Methods
	}
}
