/*
 * Turns the editor's playlist objects into two-table DataSets for its grids, and sends grid data
 * back to the playlists. PlaylistToToDataSet serves the step-based playlists and
 * KeySelectionListToToDataSet serves the Direct playlist driven by key selections. Both build a
 * Steps table of base content and a LanguageSteps table of per-language content, joined by a
 * StepIdRelation on the one-based step id. Each row is seeded with defaults and then filled by
 * ContentToRow or ContentToLanguageRow from the animation or picture content the step points to.
 * SavePlaylistsToMMI commits any cell still being edited, then writes each playlist type back in
 * turn and stops at the first failure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Drawing2D;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using VallaNex;
using GigaTouch.Localization;
using GigaTouch.Package;
using GigaTouch.XmlConversion;

namespace GigaTouch.Editors
{
	public partial class editorPlaylists : editorGeneric
    {
		/// <summary>
		/// Returns Ok with ds holding a "Playlist" DataSet whose tables are Steps and
		/// LanguageSteps, linked on the step id. A failing return code from a lookup or a row fill
		/// stops the loop early, but the tables built so far are still assembled into ds. An
		/// exception leaves ds as it was at that moment and returns the code from WriteException.
		/// </summary>
		private GigaTouchGlobal.RetCodes PlaylistToToDataSet(XmlPlaylists_Playlist pPlaylistToLoad, out DataSet ds)
		{
			GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
			DataRow drStep = null;
			DataRow drLanguageStep = null;
			List<DataColumn> ldc = null;
			DataTable dtSteps = null;
			DataTable dtLanguageSteps = null;
			XmlPlaylists_Animation animContent = null;
			XmlPlaylists_Picture picContent = null;
			// These receive the out values of each GetContentOfStep call and are overwritten on
			// every step and language step. index is not read afterwards.
			int index = -1;
			int contentID = -1;
			GigaTouchGlobal.MediaType contentType = GigaTouchGlobal.MediaType.Animation;
			bool addRow = false;
			// ds stays null if anything throws before the DataSet is created at the end.
			ds = null;
			try
			{
				// The playlist is dereferenced here, before the null check further down, so a null
				// playlist goes straight to the catch and ds stays null.
				GigaTouchGlobal.WriteLog("[Data -> Grid] playlist " + pPlaylistToLoad.PlaylistType.ToString());
				// The *Locked columns carry the step's ReadOnly flags into the grid. StepEdited
				// and ContentEdited start false on every loaded row.
				dtSteps = new DataTable("Steps");
				ldc = new List<DataColumn>();
				ldc.Add(new DataColumn(columnName_PlaylistType, typeof(PlaylistType)));
				ldc.Add(new DataColumn(columnName_StepId, typeof(int)));
				ldc.Add(new DataColumn(columnName_LanguageId, typeof(int)));
				ldc.Add(new DataColumn(columnName_ContentId, typeof(int)));
				ldc.Add(new DataColumn(columnName_ContentType, typeof(GigaTouchGlobal.MediaType)));
				ldc.Add(new DataColumn(columnName_ContentName, typeof(string)));
				ldc.Add(new DataColumn(columnName_ContentDefinitionName, typeof(string)));
				ldc.Add(new DataColumn(columnName_ContentLocation, typeof(GigaTouchGlobal.MediaLocation)));
				ldc.Add(new DataColumn(columnName_ContentCached, typeof(bool)));
				ldc.Add(new DataColumn(columnName_ContentBytes, typeof(long)));
				ldc.Add(new DataColumn(columnName_ContentSize, typeof(decimal)));
				ldc.Add(new DataColumn(columnName_ContentSizeUm, typeof(string)));
				ldc.Add(new DataColumn(columnName_DurationType, typeof(bool)));
				ldc.Add(new DataColumn(columnName_DurationTypeText, typeof(string)));
				ldc.Add(new DataColumn(columnName_DurationValue, typeof(int)));
				ldc.Add(new DataColumn(columnName_DurationUm, typeof(string)));
				ldc.Add(new DataColumn(columnName_Sound, typeof(bool)));
				ldc.Add(new DataColumn(columnName_ContentPlay, typeof(string)));
				ldc.Add(new DataColumn(columnName_ContentStop, typeof(string)));
				ldc.Add(new DataColumn(columnName_ContentPreviewStatus, typeof(PlaylistContentPreviewStatus)));
				ldc.Add(new DataColumn(columnName_StepEdited, typeof(bool)));
				ldc.Add(new DataColumn(columnName_ContentEdited, typeof(bool)));
				ldc.Add(new DataColumn(columnName_NumberLocked, typeof(bool)));
				ldc.Add(new DataColumn(columnName_ContentLocked, typeof(bool)));
				ldc.Add(new DataColumn(columnName_ContentIdLocked, typeof(bool)));
				ldc.Add(new DataColumn(columnName_ContentTypeLocked, typeof(bool)));
				ldc.Add(new DataColumn(columnName_DurationLocked, typeof(bool)));
				ldc.Add(new DataColumn(columnName_SoundLocked, typeof(bool)));
				ldc.Add(new DataColumn(columnName_LanguageStepsLocked, typeof(bool)));
				dtSteps.Columns.AddRange(ldc.ToArray());
				// Child table. Its LanguageStepId column is the child side of the relation added
				// at the end, so every row here needs a matching StepId in Steps.
				dtLanguageSteps = new DataTable("LanguageSteps");
				ldc = new List<DataColumn>();
				ldc.Add(new DataColumn(columnName_LanguagePlaylistType, typeof(PlaylistType)));
				ldc.Add(new DataColumn(columnName_LanguageStepId, typeof(int)));
				ldc.Add(new DataColumn(columnName_LanguageLanguageId, typeof(int)));
				ldc.Add(new DataColumn(columnName_LanguageContentId, typeof(int)));
				ldc.Add(new DataColumn(columnName_LanguageContentType, typeof(GigaTouchGlobal.MediaType)));
				ldc.Add(new DataColumn(columnName_LanguageContentName, typeof(string)));
				ldc.Add(new DataColumn(columnName_LanguageContentDefinitionName, typeof(string)));
				ldc.Add(new DataColumn(columnName_LanguageContentLocation, typeof(GigaTouchGlobal.MediaLocation)));
				ldc.Add(new DataColumn(columnName_LanguageContentCached, typeof(bool)));
				ldc.Add(new DataColumn(columnName_LanguageContentBytes, typeof(long)));
				ldc.Add(new DataColumn(columnName_LanguageContentSize, typeof(decimal)));
				ldc.Add(new DataColumn(columnName_LanguageContentSizeUm, typeof(string)));
				ldc.Add(new DataColumn(columnName_LanguageContentPlay, typeof(string)));
				ldc.Add(new DataColumn(columnName_LanguageContentStop, typeof(string)));
				ldc.Add(new DataColumn(columnName_LanguageContentPreviewStatus, typeof(PlaylistContentPreviewStatus)));
				ldc.Add(new DataColumn(columnName_LanguageContentEdited, typeof(bool)));
				ldc.Add(new DataColumn(columnName_LanguageContentIdLocked, typeof(bool)));
				ldc.Add(new DataColumn(columnName_LanguageContentLocked, typeof(bool)));
				dtLanguageSteps.Columns.AddRange(ldc.ToArray());
				ldc = null;
				// If the playlist or its step list is missing, no rows are added, but both empty
				// tables and their relation are still returned with rc Ok.
				if ((pPlaylistToLoad != null) && (pPlaylistToLoad.Steps != null) && (pPlaylistToLoad.Steps.Steps != null))
				{
					// The bound comes from Steps.Count while rows are read from Steps.Steps[i].
					// The two are assumed to match.
					for (int i = 0; i < pPlaylistToLoad.Steps.Count; i++)
					{
						// Reset for each step. Only a successful ContentToRow sets it back to
						// true.
						addRow = false;
						drStep = dtSteps.NewRow();
						drStep[columnName_StepEdited] = false;
						drStep[columnName_ContentEdited] = false;
						// A Dispensing playlist gives its step rows the Rotation type. Language
						// rows further down keep the playlist's own type.
						drStep[columnName_PlaylistType] = pPlaylistToLoad.PlaylistType == editorPlaylists.PlaylistType.Dispensing ? editorPlaylists.PlaylistType.Rotation : pPlaylistToLoad.PlaylistType;
						// Step numbers are zero-based in the playlist and one-based in the grid,
						// so Number 0 shows as step 1. Language rows use the same +1, which keeps
						// the relation's keys equal.
						drStep[columnName_StepId] = pPlaylistToLoad.Steps.Steps[i].Number + 1;
						drStep[columnName_NumberLocked] = pPlaylistToLoad.Steps.Steps[i].NumberReadOnly;
						drStep[columnName_LanguageStepsLocked] = pPlaylistToLoad.Steps.Steps[i].LanguageStepsReadOnly;
						// -1 marks a row as the base, language-independent content of the step.
						drStep[columnName_LanguageId] = -1;
						// These defaults give every column a value before the content lookup. They
						// are all that remain if ContentToRow writes nothing into them.
						drStep[columnName_ContentPreviewStatus] = editorPlaylists.PlaylistContentPreviewStatus.Empty;
						drStep[columnName_ContentType] = GigaTouchGlobal.MediaType.None;
						drStep[columnName_ContentLocked] = false;
						// The default content id is the list's IdMin offset by the step number.
						// For example, IdMin 500 and Number 3 give 503.
						drStep[columnName_ContentId] = pPlaylistToLoad.Steps.IdMin + pPlaylistToLoad.Steps.Steps[i].Number;
						drStep[columnName_ContentName] = "";
						drStep[columnName_ContentDefinitionName] = "";
						drStep[columnName_ContentCached] = false;
						drStep[columnName_ContentLocation] = GigaTouchGlobal.MediaLocation.Repository;
						// A picture, or any step with an explicit duration, is shown as "Fixed". A
						// step with duration -1 is not fixed, and its text depends on the playlist
						// type. For example, a video with ContentDuration 10 is Fixed with value
						// 10. A video with -1 is "Limited" when PlaylistUsesLimitedDurationVideos
						// is true for this type, and "Content" otherwise.
						if (pPlaylistToLoad.Steps.Steps[i].ContentType == GigaTouchGlobal.MediaType.Picture)
						{
							// Velocizzo la lettura delle playlist. Se l'immagine e' un'immagine, la durata la forzo a fisso senza andarmela a leggere dall'xml
							drStep[columnName_DurationType] = true;
							drStep[columnName_DurationTypeText] = LocalizationManager.GetString("Fixed");
						}
						else if (pPlaylistToLoad.Steps.Steps[i].ContentDuration != -1)
						{
							drStep[columnName_DurationType] = true;
							drStep[columnName_DurationTypeText] = LocalizationManager.GetString("Fixed");
						}
						else
						{
							drStep[columnName_DurationType] = false;
							if (PlaylistUsesLimitedDurationVideos(pPlaylistToLoad.PlaylistType))
							{
								drStep[columnName_DurationTypeText] = LocalizationManager.GetString("Limited");
							}
							else
							{
								drStep[columnName_DurationTypeText] = LocalizationManager.GetString("Content");
							}
						}
						// The raw duration is stored even when it is -1 or when the step is a
						// picture forced to Fixed above.
						drStep[columnName_DurationValue] = pPlaylistToLoad.Steps.Steps[i].ContentDuration;
						drStep[columnName_DurationUm] = "s";
						drStep[columnName_DurationLocked] = pPlaylistToLoad.Steps.Steps[i].ContentDurationReadOnly;
						drStep[columnName_Sound] = pPlaylistToLoad.Steps.Steps[i].ContentSound;
						drStep[columnName_SoundLocked] = pPlaylistToLoad.Steps.Steps[i].ContentSoundReadOnly;
						drStep[columnName_ContentIdLocked] = pPlaylistToLoad.Steps.Steps[i].ContentIdReadOnly;
						drStep[columnName_ContentTypeLocked] = pPlaylistToLoad.Steps.Steps[i].ContentTypeReadOnly;
						// Language id -1 asks for the step's base content. false selects lookup by
						// step index i, whereas the key selection method passes true with a
						// selection id.
						rc = pPlaylistToLoad.GetContentOfStep(i, -1, false, out index, out contentID, out contentType);
						// The content is used only if the lookup succeeded and named a real id and
						// type. Otherwise the row is not added, but rc stays as returned.
						if ((rc == 0) && (contentID != -1) && (contentType != GigaTouchGlobal.MediaType.None))
						{
							// Only Animation is looked up as an animation. Every other media type
							// is looked up as a picture, and pictures always pass false for the
							// cache flag.
							switch (contentType)
							{
								case GigaTouchGlobal.MediaType.Animation:
									animContent = pPlaylistToLoad.GetAnimationContent(contentID);
									if (animContent != null)
									{
										rc = ContentToRow(ref drStep, contentID, contentType, animContent.Name_ext, animContent.DefinitionFileName, animContent.Location, 
														  animContent.BytesOnDisk, animContent.SizeOnDisk, animContent.SizeOnDiskUm, animContent.FileFoundOnDisk, animContent.Cache, animContent.ReadOnly);
										if (rc == 0)
										{
											addRow = true;
										}
									}
									break;
								default:
									picContent = pPlaylistToLoad.GetPictureContent(contentID);
									if (picContent != null)
									{
										rc = ContentToRow(ref drStep, contentID, contentType, picContent.Name_ext, picContent.DefinitionFileName, picContent.Location, 
														  picContent.BytesOnDisk, picContent.SizeOnDisk, picContent.SizeOnDiskUm, picContent.FileFoundOnDisk, false, picContent.ReadOnly);
										if (rc == 0)
										{
											addRow = true;
										}
									}
									break;
							}
						}
						// A non-Ok code, whether from GetContentOfStep or ContentToRow, ends the
						// whole step loop, not just this step. The return code carries the failure
						// out.
						if (rc != 0)
						{
							break;
						}
						
						// A step whose content is missing or typed None is left out of the grid,
						// and so are its language steps. Language rows must only
						// refer to steps that were added, or the relation at the end cannot be
						// created.
						if (addRow)
						{
							dtSteps.Rows.Add(drStep);
							GigaTouchGlobal.WriteLog(" - STEP: " + pPlaylistToLoad.Steps.Steps[i].ToString());
						}
						// Language rows are built only for a step whose own row was just added.
						// From here on, addRow is reused as the flag for each language row.
						if (addRow && (pPlaylistToLoad.Steps.Steps[i].LanguageSteps != null) && (pPlaylistToLoad.Steps.Steps[i].LanguageSteps.Count > 0))
						{
							for (int j = 0; j < pPlaylistToLoad.Steps.Steps[i].LanguageSteps.Count; j++)
							{
								// Each language row starts out as not added. It is added only once
								// its content has been found and filled.
								addRow = false;
								drLanguageStep = dtLanguageSteps.NewRow();
								drLanguageStep[columnName_LanguageContentEdited] = false;
								// Unlike the step row, a Dispensing playlist is not mapped to
								// Rotation here.
								drLanguageStep[columnName_LanguagePlaylistType] = pPlaylistToLoad.PlaylistType;
								// This must equal the parent's StepId, which is Number + 1, for
								// the relation to find the parent row.
								drLanguageStep[columnName_LanguageStepId] = pPlaylistToLoad.Steps.Steps[i].Number + 1;
								drLanguageStep[columnName_LanguageLanguageId] = pPlaylistToLoad.Steps.Steps[i].LanguageSteps[j].LanguageId;
								// The content-id lock of a language row follows the parent step's
								// ContentIdReadOnly, since the language step has no flag of its
								// own.
								drLanguageStep[columnName_LanguageContentIdLocked] = pPlaylistToLoad.Steps.Steps[i].ContentIdReadOnly;
								drLanguageStep[columnName_LanguageContentPreviewStatus] = editorPlaylists.PlaylistContentPreviewStatus.Empty;
								drLanguageStep[columnName_LanguageContentType] = GigaTouchGlobal.MediaType.None;
								drLanguageStep[columnName_LanguageContentLocked] = false;
								// The language id scales PlaylistLanguageStepContentOffset and is
								// added to the base id. For example, IdMin 500, Number 3,
								// LanguageId 2 and an offset of 1000 give 500 + 3 + 2000 = 2503.
								drLanguageStep[columnName_LanguageContentId] = pPlaylistToLoad.Steps.IdMin + pPlaylistToLoad.Steps.Steps[i].Number + pPlaylistToLoad.Steps.Steps[i].LanguageSteps[j].LanguageId * PlaylistLanguageStepContentOffset;
								drLanguageStep[columnName_LanguageContentName] = "";
								drLanguageStep[columnName_LanguageContentDefinitionName] = "";
								drLanguageStep[columnName_LanguageContentCached] = false;
								drLanguageStep[columnName_LanguageContentLocation] = GigaTouchGlobal.MediaLocation.Repository;
								// Same lookup as for the base content, but with the language id in
								// place of -1.
								rc = pPlaylistToLoad.GetContentOfStep(i, pPlaylistToLoad.Steps.Steps[i].LanguageSteps[j].LanguageId, false, out index, out contentID, out contentType);
								if ((rc == 0) && (contentID != -1) && (contentType != GigaTouchGlobal.MediaType.None))
								{
									switch (contentType)
									{
										case GigaTouchGlobal.MediaType.Animation:
											animContent = pPlaylistToLoad.GetAnimationContent(contentID);
											if (animContent != null)
											{
												rc = ContentToLanguageRow(ref drLanguageStep, contentID, contentType, animContent.Name_ext, animContent.DefinitionFileName, animContent.Location,
																		  animContent.BytesOnDisk, animContent.SizeOnDisk, animContent.SizeOnDiskUm, animContent.FileFoundOnDisk, animContent.Cache, animContent.ReadOnly);
												if (rc == 0)
												{
													addRow = true;
												}
											}
											break;
										default:
											picContent = pPlaylistToLoad.GetPictureContent(contentID);
											if (picContent != null)
											{
												rc = ContentToLanguageRow(ref drLanguageStep, contentID, contentType, picContent.Name_ext, picContent.DefinitionFileName, picContent.Location,
																		  picContent.BytesOnDisk, picContent.SizeOnDisk, picContent.SizeOnDiskUm, picContent.FileFoundOnDisk, false, picContent.ReadOnly);
												addRow = true;
											}
											break;
									}
								}
								// A failure leaves the language loop. The check after it then
								// leaves the step loop too.
								if (rc != 0)
								{
									break;
								}
								
								if (addRow)
								{
									dtLanguageSteps.Rows.Add(drLanguageStep);
									GigaTouchGlobal.WriteLog(" - LANGUAGESTEP: " + pPlaylistToLoad.Steps.Steps[i].LanguageSteps[j].ToString());
								}
							}
						}
						// Propagates a language-row failure out of the step loop.
						if (rc != 0)
						{
							break;
						}
					}
				}
				// The DataSet is assembled even after an early break, so the caller gets partial
				// tables along with the failing code.
				ds = new DataSet("Playlist");
				ds.Tables.Add(dtSteps);
				ds.Tables.Add(dtLanguageSteps);
				// By default a DataRelation adds a unique constraint on Steps.StepId and a foreign
				// key on LanguageSteps. Duplicate step numbers, or a language row without a
				// parent, throw here. ds is then already set but has no relation.
				ds.Relations.Add(new DataRelation("StepIdRelation", dtSteps.Columns[columnName_StepId], dtLanguageSteps.Columns[columnName_LanguageStepId]));
			}
			catch (System.Exception ex)
			{
				// Any exception, including one from the relation, becomes the returned code.
				rc = GigaTouchGlobal.WriteException(ex);
			}
			return (rc);
		}
		/// <summary>
		/// Builds the same two-table DataSet for the Direct playlist, with one step row for each
		/// key selection. The Steps table adds selection name, button id, connection mode and
		/// connection lock columns. Row i of the selections, the selection steps and the play types
		/// are read together.
		/// </summary>
		private GigaTouchGlobal.RetCodes KeySelectionListToToDataSet(KeySelectionInfoList pSelectionsToLoad, XmlPlaylists_Playlist pPlaylistToLoad, out DataSet ds)
		{
			GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
			DataRow drStep = null;
			DataRow drLanguageStep = null;
			List<DataColumn> ldc = null;
			DataTable dtSteps = null;
			DataTable dtLanguageSteps = null;
			XmlPlaylists_Animation animContent = null;
			XmlPlaylists_Picture picContent = null;
			XmlPlaylists_SelectionPlayType connection = null;
			int index = -1;
			int contentID = -1;
			GigaTouchGlobal.MediaType contentType = GigaTouchGlobal.MediaType.Animation;
			bool addRow = false;
			ds = null;
			try
			{
				// The header line is logged only when detailed user-action logging is on. Step
				// lines below are logged regardless.
				if (Program.UserConfig.SuperLog_UserActionsDetails)
				{
					GigaTouchGlobal.WriteLog("[Data -> Grid] playlist " + editorPlaylists.PlaylistType.Direct.ToString());
				}
				dtSteps = new DataTable("Steps");
				ldc = new List<DataColumn>();
				ldc.Add(new DataColumn(columnName_PlaylistType, typeof(PlaylistType)));
				ldc.Add(new DataColumn(columnName_StepId, typeof(int)));
				ldc.Add(new DataColumn(columnName_SelectionName, typeof(string)));
				ldc.Add(new DataColumn(columnName_ButtonId, typeof(int)));
				ldc.Add(new DataColumn(columnName_LanguageId, typeof(int)));
				ldc.Add(new DataColumn(columnName_DispensingRotation, typeof(bool)));
				ldc.Add(new DataColumn(columnName_DispensingDirect, typeof(bool)));
				ldc.Add(new DataColumn(columnName_ContentId, typeof(int)));
				ldc.Add(new DataColumn(columnName_ContentType, typeof(GigaTouchGlobal.MediaType)));
				ldc.Add(new DataColumn(columnName_ContentName, typeof(string)));
				ldc.Add(new DataColumn(columnName_ContentDefinitionName, typeof(string)));
				ldc.Add(new DataColumn(columnName_ContentLocation, typeof(GigaTouchGlobal.MediaLocation)));
				ldc.Add(new DataColumn(columnName_ContentCached, typeof(bool)));
				ldc.Add(new DataColumn(columnName_ContentBytes, typeof(long)));
				ldc.Add(new DataColumn(columnName_ContentSize, typeof(decimal)));
				ldc.Add(new DataColumn(columnName_ContentSizeUm, typeof(string)));
				ldc.Add(new DataColumn(columnName_DurationType, typeof(bool)));
				ldc.Add(new DataColumn(columnName_DurationTypeText, typeof(string)));
				ldc.Add(new DataColumn(columnName_DurationValue, typeof(int)));
				ldc.Add(new DataColumn(columnName_DurationUm, typeof(string)));
				ldc.Add(new DataColumn(columnName_Sound, typeof(bool)));
				ldc.Add(new DataColumn(columnName_ContentPlay, typeof(string)));
				ldc.Add(new DataColumn(columnName_ContentStop, typeof(string)));
				ldc.Add(new DataColumn(columnName_ContentPreviewStatus, typeof(PlaylistContentPreviewStatus)));
				ldc.Add(new DataColumn(columnName_StepEdited, typeof(bool)));
				ldc.Add(new DataColumn(columnName_ContentEdited, typeof(bool)));
				ldc.Add(new DataColumn(columnName_NumberLocked, typeof(bool)));
				ldc.Add(new DataColumn(columnName_ContentLocked, typeof(bool)));
				ldc.Add(new DataColumn(columnName_ContentIdLocked, typeof(bool)));
				ldc.Add(new DataColumn(columnName_ContentTypeLocked, typeof(bool)));
				ldc.Add(new DataColumn(columnName_DurationLocked, typeof(bool)));
				ldc.Add(new DataColumn(columnName_SoundLocked, typeof(bool)));
				ldc.Add(new DataColumn(columnName_ConnectionLocked, typeof(bool)));
				ldc.Add(new DataColumn(columnName_LanguageStepsLocked, typeof(bool)));
				dtSteps.Columns.AddRange(ldc.ToArray());
				dtLanguageSteps = new DataTable("LanguageSteps");
				ldc = new List<DataColumn>();
				ldc.Add(new DataColumn(columnName_LanguagePlaylistType, typeof(PlaylistType)));
				ldc.Add(new DataColumn(columnName_LanguageStepId, typeof(int)));
				ldc.Add(new DataColumn(columnName_LanguageLanguageId, typeof(int)));
				ldc.Add(new DataColumn(columnName_LanguageContentId, typeof(int)));
				ldc.Add(new DataColumn(columnName_LanguageContentType, typeof(GigaTouchGlobal.MediaType)));
				ldc.Add(new DataColumn(columnName_LanguageContentName, typeof(string)));
				ldc.Add(new DataColumn(columnName_LanguageContentDefinitionName, typeof(string)));
				ldc.Add(new DataColumn(columnName_LanguageContentLocation, typeof(GigaTouchGlobal.MediaLocation)));
				ldc.Add(new DataColumn(columnName_LanguageContentCached, typeof(bool)));
				ldc.Add(new DataColumn(columnName_LanguageContentBytes, typeof(long)));
				ldc.Add(new DataColumn(columnName_LanguageContentSize, typeof(decimal)));
				ldc.Add(new DataColumn(columnName_LanguageContentSizeUm, typeof(string)));
				ldc.Add(new DataColumn(columnName_LanguageContentPlay, typeof(string)));
				ldc.Add(new DataColumn(columnName_LanguageContentStop, typeof(string)));
				ldc.Add(new DataColumn(columnName_LanguageContentPreviewStatus, typeof(PlaylistContentPreviewStatus)));
				ldc.Add(new DataColumn(columnName_LanguageContentEdited, typeof(bool)));
				ldc.Add(new DataColumn(columnName_LanguageContentLocked, typeof(bool)));
				ldc.Add(new DataColumn(columnName_LanguageContentIdLocked, typeof(bool)));
				dtLanguageSteps.Columns.AddRange(ldc.ToArray());
				ldc = null;
				// If any of these lists is missing, the method returns Ok with empty tables and
				// the relation.
				if ((pPlaylistToLoad != null) && (pPlaylistToLoad.SelectionSteps != null) && (pSelectionsToLoad != null))
				{
					if ((pPlaylistToLoad.SelectionPlayTypes != null) && (pPlaylistToLoad.SelectionSteps.Steps != null) && (pSelectionsToLoad.Selections != null) && (pPlaylistToLoad.SelectionPlayTypes.Types != null))
					{
						// The loop stops at the shortest of the three lists. For example, 5
						// selection steps, 4 selections and 6 play types give at most 4 rows.
						for (int i = 0; ((i < pPlaylistToLoad.SelectionSteps.Count) && (i < pSelectionsToLoad.Selections.Count) && (i < pPlaylistToLoad.SelectionPlayTypes.Types.Count)); i++)
						{
							drStep = dtSteps.NewRow();
							drStep[columnName_StepEdited] = false;
							drStep[columnName_ContentEdited] = false;
							// Every row of this table is typed Direct, whatever type the playlist
							// object carries.
							drStep[columnName_PlaylistType] = editorPlaylists.PlaylistType.Direct;
							// The step id comes from the selection's BaseSelectionId, not from the
							// loop index. BaseSelectionId 0 becomes step 1. Two selections with
							// the same id would break the unique key when the relation is created.
							drStep[columnName_StepId] = pSelectionsToLoad.Selections[i].BaseSelectionId + 1;
							drStep[columnName_NumberLocked] = pPlaylistToLoad.SelectionSteps.Steps[i].NumberReadOnly;
							drStep[columnName_LanguageStepsLocked] = pPlaylistToLoad.SelectionSteps.Steps[i].LanguageStepsReadOnly;
							drStep[columnName_SelectionName] = pSelectionsToLoad.Selections[i].Name;
							// The connection is looked up by selection id and dereferenced right
							// away. A null result throws and lands in the catch.
							connection = pPlaylistToLoad.SelectionPlayTypes.GetConnection(pSelectionsToLoad.Selections[i].BaseSelectionId);
							// At most one of the two flags is true. A mode that is neither Direct
							// nor Rotation leaves both false.
							drStep[columnName_DispensingDirect] = (connection.Connection == ContentConnectionMode.Direct);
							drStep[columnName_DispensingRotation] = (connection.Connection == ContentConnectionMode.Rotation);
							drStep[columnName_ConnectionLocked] = connection.ReadOnly;
							// The key id is shown one-based, like the step id. BaseKeyId 0 shows
							// as button 1.
							drStep[columnName_ButtonId] = pSelectionsToLoad.Selections[i].BaseKeyId + 1;
							drStep[columnName_LanguageId] = -1;
							drStep[columnName_ContentPreviewStatus] = editorPlaylists.PlaylistContentPreviewStatus.Empty;
							drStep[columnName_ContentType] = GigaTouchGlobal.MediaType.None;
							drStep[columnName_ContentLocked] = false;
							// The default content id is IdMin offset by the selection id, rather
							// than by the step number as in the plain playlists.
							drStep[columnName_ContentId] = pPlaylistToLoad.SelectionSteps.IdMin + pSelectionsToLoad.Selections[i].BaseSelectionId;
							drStep[columnName_ContentName] = "";
							drStep[columnName_ContentDefinitionName] = "";
							drStep[columnName_ContentCached] = false;
							drStep[columnName_ContentLocation] = GigaTouchGlobal.MediaLocation.Repository;
							// Same duration rules as the step playlists. The Limited or Content
							// text is still chosen from the playlist object's own type.
							if (pPlaylistToLoad.SelectionSteps.Steps[i].ContentType == GigaTouchGlobal.MediaType.Picture)
							{
								// Velocizzo la lettura delle playlist. Se l'immagine e' un'immagine, la durata la forzo a fisso senza andarmela a leggere dall'xml
								drStep[columnName_DurationType] = true;
								drStep[columnName_DurationTypeText] = LocalizationManager.GetString("Fixed");
							}
							else if (pPlaylistToLoad.SelectionSteps.Steps[i].ContentDuration != -1)
							{
								drStep[columnName_DurationType] = true;
								drStep[columnName_DurationTypeText] = LocalizationManager.GetString("Fixed");
							}
							else
							{
								drStep[columnName_DurationType] = false;
								if (PlaylistUsesLimitedDurationVideos(pPlaylistToLoad.PlaylistType))
								{
									drStep[columnName_DurationTypeText] = LocalizationManager.GetString("Limited");
								}
								else
								{
									drStep[columnName_DurationTypeText] = LocalizationManager.GetString("Content");
								}
							}
							drStep[columnName_DurationValue] = pPlaylistToLoad.SelectionSteps.Steps[i].ContentDuration;
							drStep[columnName_DurationUm] = "s";
							drStep[columnName_DurationLocked] = pPlaylistToLoad.SelectionSteps.Steps[i].ContentDurationReadOnly;
							drStep[columnName_Sound] = pPlaylistToLoad.SelectionSteps.Steps[i].ContentSound;
							drStep[columnName_SoundLocked] = pPlaylistToLoad.SelectionSteps.Steps[i].ContentSoundReadOnly;
							drStep[columnName_ContentIdLocked] = pPlaylistToLoad.SelectionSteps.Steps[i].ContentIdReadOnly;
							drStep[columnName_ContentTypeLocked] = pPlaylistToLoad.SelectionSteps.Steps[i].ContentTypeReadOnly;
							// true makes GetContentOfStep treat the first argument as a selection
							// id rather than a step index.
							rc = pPlaylistToLoad.GetContentOfStep(pSelectionsToLoad.Selections[i].BaseSelectionId, -1, true, out index, out contentID, out contentType);
							// There is no addRow flag for step rows here. The row is added below
							// even when no content was found, keeping the defaults set above.
							if ((rc == 0) && (contentID != -1) && (contentType != GigaTouchGlobal.MediaType.None))
							{
								switch (contentType)
								{
									case GigaTouchGlobal.MediaType.Animation:
										animContent = pPlaylistToLoad.GetAnimationContent(contentID);
										if (animContent != null)
										{
											rc = ContentToRow(ref drStep, contentID, contentType, animContent.Name_ext, animContent.DefinitionFileName, animContent.Location, 
															  animContent.BytesOnDisk, animContent.SizeOnDisk, animContent.SizeOnDiskUm, animContent.FileFoundOnDisk, animContent.Cache, animContent.ReadOnly);
										}
										break;
									default:
										picContent = pPlaylistToLoad.GetPictureContent(contentID);
										if (picContent != null)
										{
											rc = ContentToRow(ref drStep, contentID, contentType, picContent.Name_ext, picContent.DefinitionFileName, picContent.Location, 
															  picContent.BytesOnDisk, picContent.SizeOnDisk, picContent.SizeOnDiskUm, picContent.FileFoundOnDisk, false, picContent.ReadOnly);
										}
										break;
								}
							}
							// Only a non-Ok code keeps the row out of the table. Any such code
							// also ends the loop.
							if (rc != 0)
							{
								break;
							}
							// Every selection that gets this far gets a row, so each selection
							// appears in the grid even with empty content.
							dtSteps.Rows.Add(drStep);
							GigaTouchGlobal.WriteLog(" - STEP: " + pPlaylistToLoad.SelectionSteps.Steps[i].ToString());
							// Language rows are filled and gated exactly as in
							// PlaylistToToDataSet, but here every parent row has already been
							// added.
							if ((pPlaylistToLoad.SelectionSteps.Steps[i].LanguageSteps != null) && (pPlaylistToLoad.SelectionSteps.Steps[i].LanguageSteps.Count > 0))
							{
								for (int j = 0; j < pPlaylistToLoad.SelectionSteps.Steps[i].LanguageSteps.Count; j++)
								{
									addRow = false;
									drLanguageStep = dtLanguageSteps.NewRow();
									drLanguageStep[columnName_LanguageContentEdited] = false;
									// Language rows carry the playlist's own type, while their
									// parent rows carry Direct.
									drLanguageStep[columnName_LanguagePlaylistType] = pPlaylistToLoad.PlaylistType;
									drLanguageStep[columnName_LanguageStepId] = pSelectionsToLoad.Selections[i].BaseSelectionId + 1;
									drLanguageStep[columnName_LanguageLanguageId] = pPlaylistToLoad.SelectionSteps.Steps[i].LanguageSteps[j].LanguageId;
									drLanguageStep[columnName_LanguageContentIdLocked] = pPlaylistToLoad.SelectionSteps.Steps[i].ContentIdReadOnly;
									drLanguageStep[columnName_LanguageContentPreviewStatus] = editorPlaylists.PlaylistContentPreviewStatus.Empty;
									drLanguageStep[columnName_LanguageContentType] = GigaTouchGlobal.MediaType.None;
									drLanguageStep[columnName_LanguageContentLocked] = false;
									// Same offset scheme as the step playlists, based on the
									// selection id. For example, IdMin 500, BaseSelectionId 1,
									// LanguageId 2 and an offset of 1000 give 2501.
									drLanguageStep[columnName_LanguageContentId] = pPlaylistToLoad.SelectionSteps.IdMin + pSelectionsToLoad.Selections[i].BaseSelectionId + pPlaylistToLoad.SelectionSteps.Steps[i].LanguageSteps[j].LanguageId * PlaylistLanguageStepContentOffset;
									drLanguageStep[columnName_LanguageContentName] = "";
									drLanguageStep[columnName_LanguageContentDefinitionName] = "";
									drLanguageStep[columnName_LanguageContentCached] = false;
									drLanguageStep[columnName_LanguageContentLocation] = GigaTouchGlobal.MediaLocation.Repository;
									// Looks up the content for this language by selection id. true
									// is passed again.
									rc = pPlaylistToLoad.GetContentOfStep(pSelectionsToLoad.Selections[i].BaseSelectionId, pPlaylistToLoad.SelectionSteps.Steps[i].LanguageSteps[j].LanguageId, true, out index, out contentID, out contentType);
									if ((rc == 0) && (contentID != -1) && (contentType != GigaTouchGlobal.MediaType.None))
									{
										switch (contentType)
										{
											case GigaTouchGlobal.MediaType.Animation:
												animContent = pPlaylistToLoad.GetAnimationContent(contentID);
												if (animContent != null)
												{
													rc = ContentToLanguageRow(ref drLanguageStep, contentID, contentType, animContent.Name_ext, animContent.DefinitionFileName, animContent.Location,
																			  animContent.BytesOnDisk, animContent.SizeOnDisk, animContent.SizeOnDiskUm, animContent.FileFoundOnDisk, animContent.Cache, animContent.ReadOnly);
													if (rc == 0)
													{
														addRow = true;
													}
												}
												break;
											default:
												picContent = pPlaylistToLoad.GetPictureContent(contentID);
												if (picContent != null)
												{
													rc = ContentToLanguageRow(ref drLanguageStep, contentID, contentType, picContent.Name_ext, picContent.DefinitionFileName, picContent.Location,
																			  picContent.BytesOnDisk, picContent.SizeOnDisk, picContent.SizeOnDiskUm, picContent.FileFoundOnDisk, false, picContent.ReadOnly);
													if (rc == 0)
													{
														addRow = true;
													}
												}
												break;
										}
									}
									// A failure leaves the language loop. The outer check then
									// stops the selection loop.
									if (rc != 0)
									{
										break;
									}
									
									if (addRow)
									{
										dtLanguageSteps.Rows.Add(drLanguageStep);
										GigaTouchGlobal.WriteLog(" - LANGUAGESTEP: " + pPlaylistToLoad.SelectionSteps.Steps[i].LanguageSteps[j].ToString());
									}
								}
							}
							// Propagates a language-row failure out of the selection loop.
							if (rc != 0)
							{
								break;
							}
						}
					}
				}
				// Assembled even after an early break. Partial tables are returned along with the
				// failing code.
				ds = new DataSet("Playlist");
				ds.Tables.Add(dtSteps);
				ds.Tables.Add(dtLanguageSteps);
				// Same constraints as in PlaylistToToDataSet: StepId must be unique in Steps and
				// every language row needs a parent.
				ds.Relations.Add(new DataRelation("StepIdRelation", dtSteps.Columns[columnName_StepId], dtLanguageSteps.Columns[columnName_LanguageStepId]));
			}
			catch (System.Exception ex)
			{
				// Any exception, including one from relation creation, becomes the return code.
				rc = GigaTouchGlobal.WriteException(ex);
			}
			return (rc);
		}


		/// <summary>
		/// Metodo che richiama l'estrazione di ogni playlist, per ogni singolo tipo (standby, rotation, disabled e direct)
		/// </summary>
		public GigaTouchGlobal.RetCodes SavePlaylistsToMMI()
		{
			// Ok is the starting state. Each save below runs only while the previous one has
			// returned Ok.
			GigaTouchGlobal.RetCodes rc = GigaTouchGlobal.RetCodes.Ok;
			UltraGrid grid = null;

			// Only the grid of the playlist type currently on show can have a cell in edit mode.
			grid = GetGrid(shownPlaylistType);
			if ((grid != null) && (grid.ActiveCell != null) && (grid.ActiveCell.IsDataCell) && (grid.ActiveCell.IsInEditMode))
			{
				// The active editor is forced out of edit mode with its value applied. This
				// commits the value being typed to the bound data before it is read back by the
				// saves below.
				grid.ActiveCell.EditorResolved.ExitEditMode(true, true);
			}
			
			// rc is still Ok here, so the Standby save always runs.
			if (rc == GigaTouchGlobal.RetCodes.Ok)
			{
				// Types are written back in a fixed order: Standby, Disabled, Rotation, then the
				// key selections. A failure skips all the later ones.
				rc = DataSetToPlaylist(editorPlaylists.PlaylistType.Standby);
			}
			if (rc == GigaTouchGlobal.RetCodes.Ok) 
			{
				rc = DataSetToPlaylist(editorPlaylists.PlaylistType.Disabled);
			}
			if (rc == GigaTouchGlobal.RetCodes.Ok)
            {
				rc = DataSetToPlaylist(editorPlaylists.PlaylistType.Rotation);
			}
			if (rc == GigaTouchGlobal.RetCodes.Ok) 
			{
				// The Direct playlist is saved from its key selection data rather than through
				// DataSetToPlaylist.
				rc = DataSetToKeySelectionList(true);
			}
			// Returns Ok only if all four saves succeeded, otherwise the first failing code.
			return (rc);
		}
    }
}
