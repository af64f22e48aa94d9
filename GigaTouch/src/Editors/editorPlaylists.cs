/*
 * Backs a playlist editor whose steps sit in Infragistics grids: top-level rows (band 0) are
 * playlist steps and child rows (band 1) are per-language steps. The fields remember which
 * playlist type is shown and which step, language and content are selected or being previewed.
 * Ids, paths, limits and read-only flags come from GigaTouchGlobal.CurrentPackage.MMI for a given
 * playlist type, most of them through the shown type. The Can* methods read the boolean lock cells
 * of a row and of its neighbours to decide whether adding, moving, removing or changing content is
 * allowed, and public properties apply them to SelectedRow.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using GigaTouch.Properties;
using GigaTouch.XmlConversion;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;

namespace GigaTouch.Editors
{
	public partial class editorPlaylists : editorGeneric
	{
		/// <summary>
		/// Default step durations; the names tie them to picture, animation and limited duration
		/// kinds.
		/// </summary>
		public const int StepDefaultDuration_Picture = 7;
		public const int StepDefaultDuration_Animation = 0;
		public const int StepDefaultDuration_Limited = -1;
		public const int StepNumberLimit = 32;

		/// <summary>
		/// Each key's value equals its own name and is used as a cell key in Cells[...], so the
		/// grid columns must be created with exactly these strings for the lock and content lookups
		/// below to resolve.
		/// </summary>
		public const string columnName_PlaylistType = "columnName_PlaylistType";
		public const string columnName_StepId = "columnName_StepId";
		public const string columnName_LanguageId = "columnName_LanguageId";
		public const string columnName_SelectionName = "columnName_SelectionName";
		public const string columnName_ButtonId = "columnName_ButtonId";
		public const string columnName_DispensingRotation = "columnName_DispensingRotation";
		public const string columnName_DispensingDirect = "columnName_DispensingDirect";
		public const string columnName_Sound = "columnName_Sound";
		public const string columnName_DurationType = "columnName_DurationType";
		public const string columnName_DurationTypeText = "columnName_DurationTypeText";
		public const string columnName_DurationValue = "columnName_DurationValue";
		public const string columnName_DurationUm = "columnName_DurationUm";
		public const string columnName_ContentId = "columnName_ContentId";
		public const string columnName_ContentType = "columnName_ContentType";
		public const string columnName_ContentName = "columnName_ContentName";
		public const string columnName_ContentDefinitionName = "columnName_ContentDefinitionName";
		public const string columnName_ContentSize = "columnName_ContentSize";
		public const string columnName_ContentBytes = "columnName_ContentBytes";
		public const string columnName_ContentSizeUm = "columnName_ContentSizeUm";
		public const string columnName_ContentLocation = "columnName_ContentLocation";
		public const string columnName_ContentPlay = "columnName_ContentPlay";
		public const string columnName_ContentStop = "columnName_ContentStop";
		public const string columnName_ContentPreviewStatus = "columnName_ContentPreviewStatus";
		public const string columnName_ContentCached = "columnName_ContentCached";
		public const string columnName_NumberLocked = "columnName_NumberLocked";
		public const string columnName_SoundLocked = "columnName_SoundLocked";
		public const string columnName_DurationLocked = "columnName_DurationLocked";
		public const string columnName_ContentIdLocked = "columnName_ContentIdLocked";
		public const string columnName_ContentTypeLocked = "columnName_ContentTypeLocked";
		public const string columnName_ContentLocked = "columnName_ContentLocked";
		public const string columnName_LanguageStepsLocked = "columnName_LanguageStepsLocked";
		public const string columnName_ConnectionLocked = "columnName_ConnectionLocked";
		public const string columnName_StepEdited = "columnName_StepEdited";
		public const string columnName_ContentEdited = "columnName_ContentEdited";

		/// <summary>
		/// Keys for the band 1 (language step) rows; the band 1 branches of the Can* methods read
		/// LanguageContentLocked and LanguageContentIdLocked through these, while the parent's lock
		/// stays in columnName_LanguageStepsLocked.
		/// </summary>
		public const string columnName_LanguagePlaylistType = "columnName_LanguagePlaylistType";
		public const string columnName_LanguageStepId = "columnName_LanguageStepId";
		public const string columnName_LanguageLanguageId = "columnName_LanguageLanguageId";
		public const string columnName_LanguageContentId = "columnName_LanguageContentId";
		public const string columnName_LanguageContentType = "columnName_LanguageContentType";
		public const string columnName_LanguageContentName = "columnName_LanguageContentName";
		public const string columnName_LanguageContentDefinitionName = "columnName_LanguageContentDefinitionName";
		public const string columnName_LanguageContentSize = "columnName_LanguageContentSize";
		public const string columnName_LanguageContentBytes = "columnName_LanguageContentBytes";
		public const string columnName_LanguageContentSizeUm = "columnName_LanguageContentSizeUm";
		public const string columnName_LanguageContentLocation = "columnName_LanguageContentLocation";
		public const string columnName_LanguageContentPlay = "columnName_LanguageContentPlay";
		public const string columnName_LanguageContentStop = "columnName_LanguageContentStop";
		public const string columnName_LanguageContentPreviewStatus = "columnName_LanguageContentPreviewStatus";
		public const string columnName_LanguageContentCached = "columnName_LanguageContentCached";
		public const string columnName_LanguageContentIdLocked = "columnName_LanguageContentIdLocked";
		public const string columnName_LanguageContentLocked = "columnName_LanguageContentLocked";
		public const string columnName_LanguageContentEdited = "columnName_LanguageContentEdited";

		/// <summary>
		/// One tooltip helper per playlist grid, matching grdStandby, grdDisabled, grdRotation and
		/// grdDirect; each starts as null.
		/// </summary>
		private UltraToolTipContextHelperForGrid ultraToolTipContextHelperForStandbyGrid = null;
		private UltraToolTipContextHelperForGrid ultraToolTipContextHelperForDisabledGrid = null;
		private UltraToolTipContextHelperForGrid ultraToolTipContextHelperForRotationGrid = null;
		private UltraToolTipContextHelperForGrid ultraToolTipContextHelperForDirectGrid = null;

		/// <summary>
		/// Resource keys for grid tooltips; the two duration-type descriptions use values that
		/// differ from their constant names, so lookups depend on the values and not on the names.
		/// </summary>
		public const string tooltipTitle_DurationType = "tooltipTitle_DurationType";
		public const string tooltipTitle_Sound = "tooltipTitle_Sound";
		public const string tooltipTitle_DispensingRotation = "tooltipTitle_DispensingRotation";
		public const string tooltipTitle_DispensingDirect = "tooltipTitle_DispensingDirect";
		public const string tooltipDescr_DurationType_Content = "tooltipDescr_DurationType";
		public const string tooltipDescr_DurationType_Limited = "tooltipDescr_DurationType2";
		public const string tooltipDescr_Sound = "tooltipDescr_Sound";
		public const string tooltipDescr_DispensingRotation = "tooltipDescr_DispensingRotation";
		public const string tooltipDescr_DispensingDirect = "tooltipDescr_DispensingDirect";

		/// <summary>
		/// -1 and empty strings are the starting values before any language, step or content is
		/// chosen.
		/// </summary>
		private int shownLanguageId = -1;
		private int selectedStepId = -1;
		private int selectedStepLanguageId = -1;
		private int selectedContentId = -1;
		private string selectedContentName = "";
		/// <summary>
		/// Preview state is kept apart from the selection state, so PreviewingRow and
		/// PreviewingContentFullName can point at a different step from SelectedRow and
		/// SelectedContentFullName.
		/// </summary>
		private int previewingStepId = -1;
		private int previewingStepLanguageId = -1;
		private int previewingContentId = -1;
		private string previewingContentName = "";

		/// <summary>
		/// Zoom factors for the picture and animation views, both starting at 1.0.
		/// </summary>
		decimal picZoom = (decimal)1.0;
		decimal aniZoom = (decimal)1.0;

		private bool edited = false;
		private bool initializing = false;

		private bool previewingPlaylist = false;

		private bool checking = false;
		private bool cleaning = false;
		private bool reloadIfNeeded = false;

		/// <summary>
		/// Exposes the edited flag for reading and writing from outside the editor.
		/// </summary>
		public bool Edited
		{
			get { return edited; }
			set { edited = value; }
		}

		private PlaylistType shownPlaylistType;
		private GigaTouchGlobal.MediaType selectedContentType;
		private GigaTouchGlobal.MediaLocation selectedContentLocation;
		private bool selectedStepSound;
		private GigaTouchGlobal.MediaType previewingContentType;
		private GigaTouchGlobal.MediaLocation previewingContentLocation;
		private bool previewingStepSound;

		/// <summary>
		/// Read-only from outside; most playlist properties below derive their result from this
		/// type.
		/// </summary>
		public PlaylistType ShownPlaylistType
		{
			get { return shownPlaylistType; }
		}
		public int ShownLanguageId
		{
			get { return shownLanguageId; }
			set { shownLanguageId = value; }
		}
		public UltraGrid ShownPlaylistGrid
		{
			get
			{
				return GetGrid(shownPlaylistType);
			}
		}
		/// <summary>
		/// Counts only the grid's top-level rows, so language child rows are not included; yields 0
		/// when GetGrid returns null for the shown type.
		/// </summary>
		public int ShownPlaylistStepCount
		{
			get
			{
				int rVal = 0;

				UltraGrid activeGrid = GetGrid(shownPlaylistType);

				if(activeGrid != null)
				{
					rVal = activeGrid.Rows.Count;
				}

				return rVal;
			}
		}
		/// <summary>
		/// Id of the selected step as stored in selectedStepId, together with its language id
		/// below.
		/// </summary>
		public int PlaylistStepId
		{
			get { return selectedStepId; }
		}
		public int PlaylistStepLanguageId
		{
			get { return selectedStepLanguageId; }
		}
		/// <summary>
		/// These forward the shown playlist type to the package MMI; unlike PlaylistPictureBox,
		/// they need CurrentPackage to be non-null.
		/// </summary>
		public int PlaylistScreenId
		{
			get { return GetPlaylistScreenId(shownPlaylistType); }
		}
		public int PlaylistMinId
		{
			get { return GetPlaylistMinId(shownPlaylistType); }
		}
		public int PlaylistMaxId
		{
			get { return GetPlaylistMaxId(shownPlaylistType); }
		}
		public int PlaylistLanguageStepContentOffset
		{
			get { return GetPlaylistLanguageStepContentOffset(shownPlaylistType); }
		}
		public string PlaylistStandardGroup
		{
			get { return GetPlaylistStandardGroup(shownPlaylistType); }
		}
		/// <summary>
		/// Builds a new definition on each call, pairing the playlist's screen id with its picture
		/// box id.
		/// </summary>
		public StateMachineObjectDefinition PlaylistPictureBoxDefinition
		{
			get
			{
				return new StateMachineObjectDefinition(PlaylistScreenId,
														new StateMachineItemDefinition(PlaylistPictureBoxId, GigaTouchGlobal.PreviewableScreenObject.PictureBox));

			}
		}
		/// <summary>
		/// Returns null when no package is loaded; otherwise the MMI resolves the picture box from
		/// PlaylistPictureBoxDefinition.
		/// </summary>
		public XmlStateMachine_PictureBox PlaylistPictureBox
		{
			get
			{
				XmlStateMachine_PictureBox rVal = null;

				if(GigaTouchGlobal.CurrentPackage != null)
				{
					rVal = GigaTouchGlobal.CurrentPackage.MMI.GetPictureBox(PlaylistPictureBoxDefinition);

				}

				return rVal;
			}
		}

		/// <summary>
		/// Reads CurrentPackage without a null check, so callers must have a package loaded.
		/// </summary>
		public int PlaylistPictureBoxId
		{
			get
			{
				int rVal = -1;

				rVal = GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistPictureBoxId(shownPlaylistType);
				return rVal;
			}
		}
		/// <summary>
		/// Same pairing as the picture box definition, but with the animation box id and item kind.
		/// </summary>
		public StateMachineObjectDefinition PlaylistAnimationBoxDefinition
		{
			get
			{
				return new StateMachineObjectDefinition(PlaylistScreenId,
														new StateMachineItemDefinition(PlaylistAnimationBoxId, GigaTouchGlobal.PreviewableScreenObject.AnimationBox));

			}
		}
		/// <summary>
		/// Returns null when no package is loaded; otherwise the MMI resolves the animation box
		/// from its definition.
		/// </summary>
		public XmlStateMachine_AnimationBox PlaylistAnimationBox
		{
			get
			{
				XmlStateMachine_AnimationBox rVal = null;

				if (GigaTouchGlobal.CurrentPackage != null)
				{
					rVal = GigaTouchGlobal.CurrentPackage.MMI.GetAnimationBox(PlaylistAnimationBoxDefinition);
				}

				return rVal;
			}
		}
		/// <summary>
		/// Like PlaylistPictureBoxId, this needs a loaded package.
		/// </summary>
		public int PlaylistAnimationBoxId
		{
			get
			{
				int rVal = -1;

				rVal = GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistAnimationBoxId(shownPlaylistType);

				return rVal;
			}
		}
		/// <summary>
		/// Path strings for the shown playlist; SelectedContentFullName chooses between the
		/// repository and unpacked paths.
		/// </summary>
		public string PlaylistPath_Linux
		{
			get { return GetPlaylistPath_Linux(shownPlaylistType);}
		}
		public string PlaylistFullPath_Repository
		{
			get
			{
				return GetPlaylistPath_Repository(shownPlaylistType);
			}
		}
		public string PlaylistFullPath_Unpacked
		{
			get
			{
				return GetPlaylistPath_Unpacked(shownPlaylistType);
			}
		}
		/// <summary>
		/// Time limit of the shown playlist as returned by the MMI.
		/// </summary>
		private int PlaylistLimitedDuration
		{
			get { return GetPlaylistTimeLimit(shownPlaylistType); }
		}
		/// <summary>
		/// Scans ids from PlaylistMinId up to PlaylistMaxId inclusive and returns the first id for
		/// which GetRow with MediaType.Picture finds no row. For example, with min 10, max 12 and
		/// picture rows at 10 and 11, it returns 12; if 12 is also taken, the loop leaves with 13,
		/// which is turned into -1 and logged. If min is greater than max, the loop never runs and
		/// the result is -1.
		/// </summary>
		public int PlaylistFirstAvailableId_Picture
		{
			get
			{
				int foundId = -1;

				foundId = PlaylistMinId;
				// PlaylistMaxId is evaluated again on each pass, which calls into the MMI each
				// time.
				while(foundId <= PlaylistMaxId)
				{
					if (GetRow(foundId, GigaTouchGlobal.MediaType.Picture) == null)
					{
						break;
					}
					foundId++;
				}
				// Running past the end means every id in the range is taken.
				if(foundId > PlaylistMaxId)
				{
					foundId = -1;
				}

				if(foundId == -1)
				{
					Program.Log.Write("Failed Picture Id creation: " + shownPlaylistType.ToString() + " " + PlaylistMinId.ToString() + " ~ " + PlaylistMaxId.ToString());
				}

				return foundId;
			}
		}
		/// <summary>
		/// Same scan as for pictures, but only rows looked up with MediaType.Animation are checked,
		/// so the id search for animations runs separately from the one for pictures.
		/// </summary>
		public int PlaylistFirstAvailableId_Animation
		{
			get
			{
				int foundId = -1;

				foundId = PlaylistMinId;
				while(foundId <= PlaylistMaxId)
				{
					if (GetRow(foundId, GigaTouchGlobal.MediaType.Animation) == null)
					{
						break;
					}
					foundId++;
				}
				if(foundId > PlaylistMaxId)
				{
					foundId = -1;
				}

				if(foundId == -1)
				{
					Program.Log.Write("Failed Animation Id creation: " + shownPlaylistType.ToString() + " " + PlaylistMinId.ToString() + " ~ " + PlaylistMaxId.ToString());
				}

				return foundId;
			}
		}
		/// <summary>
		/// Repo content is joined to the repository path and any other location to the unpacked
		/// path, with a backslash; for example a Repo location, repository path R and name a.png
		/// give R\a.png.
		/// </summary>
		public string SelectedContentFullName
		{
			get
			{
				return ((selectedContentLocation == GigaTouchGlobal.MediaLocation.Repo) ? PlaylistFullPath_Repository : PlaylistFullPath_Unpacked) + "\\" + selectedContentName;
			}
		}
		/// <summary>
		/// Built the same way as SelectedContentFullName, but from the previewing fields.
		/// </summary>
		public string PreviewingContentFullName
		{
			get
			{
				return ((previewingContentLocation == GigaTouchGlobal.MediaLocation.Repo) ? PlaylistFullPath_Repository : PlaylistFullPath_Unpacked) + "\\" + previewingContentName;
			}
		}
		/// <summary>
		/// Looks up the row by step id and language id; the Can* properties pass this row on, and
		/// each returns false when it is null.
		/// </summary>
		public UltraGridRow SelectedRow
		{
			get
			{
				return GetRow(selectedStepId, selectedStepLanguageId);
			}
		}
		public UltraGridRow PreviewingRow
		{
			get
			{
				return GetRow(previewingStepId, previewingStepLanguageId);
			}
		}
		/// <summary>
		/// Counts top-level rows whose content rebuilds to the same full name as the selection,
		/// using each row's own location cell to pick the path. For example, if two of three steps
		/// use a.png from Repo and the selection is that file, the result is 2, the selected step
		/// itself included when it is a top-level row.
		/// </summary>
		public int SelectedcontentCount
		{
			get
			{
				int counter = 0;

				if (SelectedContentFullName != "")
				{
					foreach (UltraGridRow iterRow in GetGrid(shownPlaylistType).Rows)
					{
						// The path is rebuilt per row because two rows with the same name but
						// different locations are different files.
						if ((((GigaTouchGlobal.MediaLocation) iterRow.Cells[columnName_ContentLocation].Value == GigaTouchGlobal.MediaLocation.Repo) ? PlaylistFullPath_Repository : PlaylistFullPath_Unpacked) + "\\" + (string) iterRow.Cells[columnName_ContentName].Value == SelectedContentFullName)
						{
							counter++;
						}
					}
				}

				return counter;
			}
		}

		/// <summary>
		/// Preview element objects for the picture and animation content.
		/// </summary>
		private GigaTouch.Editors.ScreenPreviewer.PictureElement pictureElement;
		private GigaTouch.Editors.ScreenPreviewer.AnimationElement animationElement;

		/// <summary>
		/// Name, type and sound flag of the content currently loaded.
		/// </summary>
		private string currentContentFullName = "";
		private GigaTouchGlobal.MediaType currentContentType;
		private bool currentContentSound;
		private string actualPicture;
		private string actualAnimation;

		/// <summary>
		/// Flag exposed through ConsiderResizes for reading and writing.
		/// </summary>
		private bool considerResizes;
		public bool ConsiderResizes
		{
			get { return considerResizes; }
			set { considerResizes = value; }
		}

		/// <summary>
		/// Controls created by InitializeComponent, including the four playlist grids and the two
		/// memory maps.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.Misc.UltraPanel grpRightArea;
		private Infragistics.Win.Misc.UltraPanel grpListPicker;
		private Infragistics.Win.Misc.UltraSplitter splitGrid;
		private Infragistics.Win.Misc.UltraGroupBox grpMemory;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDisabled;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkStandby;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkRotation;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkDirect;
		private Infragistics.Win.Misc.UltraPanel grpPreviewArea;
		private MemoryMap memoryMapSD;
		private Infragistics.Win.Misc.UltraPanel grpScreenInfo;
		private System.Windows.Forms.Panel grpObjectSize;
		private Infragistics.Win.Misc.UltraPanel grpSelectedObj;
		private Infragistics.Win.Misc.UltraLabel lblAnimationBoxSizeValue;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picAnimationBox;
		private Infragistics.Win.Misc.UltraLabel lblPictureBoxSizeValue;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picPictureBox;
		private Infragistics.Win.UltraWinGrid.UltraGrid grdStandby;
		private Infragistics.Win.Misc.UltraPanel grpList;
		private Infragistics.Win.UltraWinGrid.UltraGrid grdDisabled;
		private Infragistics.Win.UltraWinGrid.UltraGrid grdRotation;
		private Infragistics.Win.UltraWinGrid.UltraGrid grdDirect;
		private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager1;
		private Infragistics.Win.Misc.UltraSplitter splitMemory;
		private System.Windows.Forms.Integration.ElementHost ElementHost1;
		private Infragistics.Win.Misc.UltraLabel lblDispensingTitle;
		private Infragistics.Win.Misc.UltraLabel lblDisabledPlaylistTitle;
		private Infragistics.Win.Misc.UltraLabel lblStandbyPlaylistTitle;
		private Infragistics.Win.Misc.UltraLabel lblBoxSizeTitle;
		private Infragistics.Win.Misc.UltraLabel lblAnimationSizeValue;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picAnimation;
		private Infragistics.Win.Misc.UltraLabel lblPictureSizeValue;
		private Infragistics.Win.UltraWinEditors.UltraPictureBox picPicture;
		private Infragistics.Win.Misc.UltraPanel grpDisabledPicker;
		private Infragistics.Win.Misc.UltraPanel grpStandbyPicker;
		private Infragistics.Win.Misc.UltraPanel grpDispensingPicker;
		private MemoryMap memoryMapFlash;
		private Infragistics.Win.Misc.UltraLabel lblContentSizeTitle;

		/// <summary>
		/// InitializeComponent creates the grids and panels, so grid-based members can only be used
		/// after construction.
		/// </summary>
		public editorPlaylists()
		{
			InitializeComponent();
		}

		/// <summary>
		/// These helpers take an explicit playlist type, so they can also query a playlist other
		/// than the shown one; each needs CurrentPackage to be set.
		/// </summary>
		private int GetPlaylistScreenId(PlaylistType pType)
		{
			return GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistScreenId(pType);
		}
		private int GetPlaylistMinId(PlaylistType pType)
		{
			return GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistIdMin(pType);
		}
		private int GetPlaylistMaxId(PlaylistType pType)
		{
			return GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistIdMax(pType);
		}
		private int GetPlaylistLanguageStepContentOffset(PlaylistType pType)
		{
			return GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistLanguageStepContentOffset(pType);
		}
		private int GetPlaylistTimeLimit(PlaylistType pType)
		{
			return GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistTimeLimit(pType);
		}
		private string GetPlaylistStandardGroup(PlaylistType pType)
		{
			return GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistStandardGroup(pType);
		}
		public string GetPlaylistPath_Unpacked(PlaylistType pType)
		{
			return GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistPath_Unpacked(pType);
		}
		public string GetPlaylistPath_Repository(PlaylistType pType)
		{
			return GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistPath_Repository(pType);
		}
		public string GetPlaylistPath_Linux(PlaylistType pType)
		{
			return GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistPath_Linux(pType);
		}
		private bool GetPlaylistStepsReadOnly(PlaylistType pType)
		{
			return GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistStepsReadOnly(pType);
		}
		private bool GetPlaylistSelectionStepsReadOnly(PlaylistType pType)
		{
			return GigaTouchGlobal.CurrentPackage.MMI.GetPlaylistSelectionStepsReadOnly(pType);
		}

		/// <summary>
		/// Reports, for the active row of the shown grid, whether the step above, the step itself
		/// and the step below are locked, plus whether a row is active. Every path returns
		/// RetCodes.OK; with no active row all four outputs stay false. Grid edges count as locked,
		/// so on a 3-row grid with index 0 active, previousStepIsLocked is true and
		/// nextStepIsLocked comes from row 1.
		/// </summary>
		public GigaTouchGlobal.RetCodes GetAffectedLocks(out bool pHasRowSelected, out bool previousStepIsLocked, out bool thisStepIsLocked, out bool nextStepIsLocked)
		{
			GigaTouchGlobal.RetCodes rVal = GigaTouchGlobal.RetCodes.OK;
			UltraGridRow activeRow = null;
			pHasRowSelected = false;
			previousStepIsLocked = false;
			thisStepIsLocked = false;
			nextStepIsLocked = false;

			// All outputs are set to false first, so callers get defined values even when no row
			// is active.
			activeRow = GetGrid (shownPlaylistType).ActiveRow;

			if(activeRow != null)
			{
				if (PlaylistUsesLocks(shownPlaylistType))
				{
					// In Direct playlists only the current step's DispensingRotation cell is read;
					// the previous and next flags stay false.
					if(shownPlaylistType != PlaylistType.Direct)
					{
						if(activeRow.Index > 0)
						{
							// The neighbour's ContentIdLocked cell counts as its lock state.
							previousStepIsLocked = (bool)GetGrid (shownPlaylistType).Rows[activeRow.Index - 1].Cells[columnName_ContentIdLocked].Value;
						}
						else
						{
							previousStepIsLocked = true;
						}

						thisStepIsLocked = (bool)activeRow.Cells[columnName_ContentIdLocked].Value;

						if (activeRow.Index < GetGrid (shownPlaylistType).Rows.Count - 1)
						{
							nextStepIsLocked = (bool)GetGrid (shownPlaylistType).Rows[activeRow.Index + 1].Cells[columnName_ContentIdLocked].Value;
						}
						else
						{
							nextStepIsLocked = true;
						}
					}
					else
					{
						thisStepIsLocked = (bool)activeRow.Cells[columnName_DispensingRotation].Value;
					}
					// Row is selected for sure, it's not required to check if it exists
					pHasRowSelected = true;
					rVal = GigaTouchGlobal.RetCodes.OK;
				}
				else
				{
					// Playlists coming from package, don't have locking
					// First Step can't be moved up
					if(activeRow.Index > 0)
					{
						previousStepIsLocked = false;
					}
					else
					{
						previousStepIsLocked = true;
					}

					// Last Step can't be moved down
					if (activeRow.Index < GetGrid (shownPlaylistType).Rows.Count - 1)
					{
						nextStepIsLocked = false;
					}
					else
					{
						nextStepIsLocked = true;
					}

					pHasRowSelected = true;
					rVal = GigaTouchGlobal.RetCodes.OK;
				}
			}
			return rVal;
		}
		/// <summary>
		/// Direct playlists never accept new steps; other types accept them unless the MMI marks
		/// their steps as read-only.
		/// </summary>
		private bool CanAddStepToPlaylist(PlaylistType pPlaylistType)
		{
			bool rVal = false;

			if (pPlaylistType != PlaylistType.Direct)
			{
				if (!GetPlaylistStepsReadOnly(pPlaylistType))
				{
					rVal = true;
				}
			}

			return rVal;
		}
		/// <summary>
		/// Language steps can be added only in International mode. Direct playlists check the
		/// selection read-only flag and the other types check the steps read-only flag. A step row
		/// needs its own LanguageStepsLocked cell false, and a language row needs its parent's cell
		/// false; a null row gives false.
		/// </summary>
		private bool CanAddLanguageStepToPlaylist(UltraGridRow pRow, PlaylistType pPlaylistType)
		{
			bool rVal = false;

			if (GigaTouchGlobal.CurrentPackage.MMI.PlaylistManagementMode == GigaTouchGlobal.PlaylistManagementMode.International)
			{
				if ((pPlaylistType == PlaylistType.Direct && (!GetPlaylistSelectionStepsReadOnly(pPlaylistType))) ||
					(pPlaylistType != PlaylistType.Direct && (!GetPlaylistStepsReadOnly(pPlaylistType))))
				{
					if (pRow != null)
					{
						// Step Row (1 level) and No Language steps locked ...or... Language steps Rows (2 levels) and their first level line is unlocked
						if ((pRow.Band.Index == 0 && !(bool)pRow.Cells[columnName_LanguageStepsLocked].Value) ||
							(pRow.Band.Index == 1 && !(bool)pRow.ParentRow.Cells[columnName_LanguageStepsLocked].Value))
						{
							rVal = true;
						}
					}
				}
			}

			return rVal;
		}
		/// <summary>
		/// A row can move up only when it is not null, has a sibling, is not first, its playlist is
		/// writable, its own lock cells are clear and the row above is unlocked as well. For
		/// example, with three unlocked steps, index 1 can move up, but not if row 0 has
		/// ContentLocked set.
		/// </summary>
		private bool CanMoveUpRow(UltraGridRow pRow, PlaylistType pPlaylistType)
		{
			bool rVal = false;

			if (pRow != null)
			{
				if (pRow.ParentCollection.Count > 1)
				{
					if (pRow.Index > 0)
					{
						if ((pPlaylistType == PlaylistType.Direct && (!GetPlaylistSelectionStepsReadOnly(pPlaylistType))) ||
							(pPlaylistType != PlaylistType.Direct && (!GetPlaylistStepsReadOnly(pPlaylistType))))
						{
							// Step Row (1 level)
							if (pRow.Band.Index == 0)
							{
								if ((!(bool)pRow.Cells[columnName_ContentLocked].Value) &&
									(!(bool)pRow.Cells[columnName_ContentIdLocked].Value) &&
									(!(bool)pRow.Cells[columnName_ContentTypeLocked].Value) &&
									(!(bool)pRow.Cells[columnName_LanguageStepsLocked].Value || pRow.ChildBands.Count == 0))
								{
									rVal = true;
								}
							}
							// Language steps Row (2 levels)
							else
							{
								if ((!(bool)pRow.Cells[columnName_LanguageContentLocked].Value) &&
									(!(bool)pRow.Cells[columnName_LanguageContentIdLocked].Value) &&
									(!(bool)pRow.ParentRow.Cells[columnName_LanguageStepsLocked].Value))
								{
									rVal = true;
								}
							}

							// The row's own locks passed; the row it would swap with is checked
							// next.
							if (rVal)
							{
								if (pRow.Band.Index == 0)
								{
									// The neighbour above is read from the grid's top-level rows,
									// so this branch relies on band 0 indexes matching grid row
									// indexes.
									if ((!(bool)GetGrid(pPlaylistType).Rows[pRow.Index - 1].Cells[columnName_ContentLocked].Value) &&
										(!(bool)GetGrid(pPlaylistType).Rows[pRow.Index - 1].Cells[columnName_ContentIdLocked].Value) &&
										(!(bool)GetGrid(pPlaylistType).Rows[pRow.Index - 1].Cells[columnName_ContentTypeLocked].Value))
									{
										if((!(bool)GetGrid(pPlaylistType).Rows[pRow.Index - 1].Cells[columnName_LanguageStepsLocked].Value) || GetGrid(pPlaylistType).Rows[pRow.Index - 1].ChildBands.Count == 0)
										{
											rVal = true;
										}
										else
										{
											rVal = false;
										}
									}
									else
									{
										rVal = false;
									}
								}
								else
								{
									// For a language row the neighbour comes from the parent's
									// first child band at the previous index, and the parent's
									// LanguageStepsLocked cell is checked again.
									if ((!(bool)pRow.ParentRow.ChildBands[0].Rows[pRow.Index - 1].Cells[columnName_LanguageContentLocked].Value) &&
										(!(bool)pRow.ParentRow.ChildBands[0].Rows[pRow.Index - 1].Cells[columnName_LanguageContentIdLocked].Value) &&
										(!(bool)pRow.ParentRow.Cells[columnName_LanguageStepsLocked].Value))
										{
											rVal = true;
										}
									else
									{
										rVal = false;
									}
								}
							}
						}
					}
				}
			}

			return rVal;
		}
		/// <summary>
		/// Mirror of CanMoveUpRow, checking the row below. The last-row limit differs by band: band
		/// 0 compares against the grid's top-level row count and band 1 against the siblings in the
		/// parent's first child band, so rows of any deeper band give false. For example, with four
		/// steps, index 3 fails 3 &lt; 3 and cannot move down.
		/// </summary>
		private bool CanMoveDownRow(UltraGridRow pRow, PlaylistType pPlaylistType)
		{
			bool rVal = false;

			if (pRow != null)
			{
				if (pRow.ParentCollection.Count > 1)
				{
					if(pRow.Band.Index == 0)
					{
						if ((pRow.Index < GetGrid(pPlaylistType).Rows.Count - 1))
						{
							if ((pPlaylistType == PlaylistType.Direct && (!GetPlaylistSelectionStepsReadOnly(pPlaylistType))) ||
								(pPlaylistType != PlaylistType.Direct && (!GetPlaylistStepsReadOnly(pPlaylistType))))
							{
								// Step Row (1 level)
								if (pRow.Band.Index == 0)
								{
									if ((!(bool)pRow.Cells[columnName_ContentLocked].Value) &&
										(!(bool)pRow.Cells[columnName_ContentIdLocked].Value) &&
										(!(bool)pRow.Cells[columnName_ContentTypeLocked].Value) &&
										(!(bool)pRow.Cells[columnName_LanguageStepsLocked].Value || pRow.ChildBands.Count == 0))
									{
										rVal = true;
									}
								}
								// Language steps Row (2 levels)
								else
								{
									if ((!(bool)pRow.Cells[columnName_LanguageContentLocked].Value) &&
										(!(bool)pRow.Cells[columnName_LanguageContentIdLocked].Value) &&
										(!(bool)pRow.ParentRow.Cells[columnName_LanguageStepsLocked].Value))
									{
										rVal = true;
									}
								}

								if (rVal)
								{
									if (pRow.Band.Index == 0)
									{
										// The step below must have clear content, id and type
										// locks, and clear language locks unless it has no child
										// bands.
										if ((!(bool)GetGrid(pPlaylistType).Rows[pRow.Index + 1].Cells[columnName_ContentLocked].Value) &&
											(!(bool)GetGrid(pPlaylistType).Rows[pRow.Index + 1].Cells[columnName_ContentIdLocked].Value) &&
											(!(bool)GetGrid(pPlaylistType).Rows[pRow.Index + 1].Cells[columnName_ContentTypeLocked].Value))
										{
											if((!(bool)GetGrid(pPlaylistType).Rows[pRow.Index + 1].Cells[columnName_LanguageStepsLocked].Value) || GetGrid(pPlaylistType).Rows[pRow.Index + 1].ChildBands.Count == 0)
											{
												rVal = true;
											}
											else
											{
												rVal = false;
											}
										}
										else
										{
											rVal = false;
										}
									}
									else
									{
										if ((!(bool)pRow.ParentRow.ChildBands[0].Rows[pRow.Index + 1].Cells[columnName_LanguageContentLocked].Value) &&
											(!(bool)pRow.ParentRow.ChildBands[0].Rows[pRow.Index + 1].Cells[columnName_LanguageContentIdLocked].Value) &&
											(!(bool)pRow.ParentRow.Cells[columnName_LanguageStepsLocked].Value))
										{
											rVal = true;
										}
										else
										{
											rVal = false;
										}
									}
								}
							}
						}
					}
					else if (pRow.Band.Index == 1)
					{
						if ((pRow.Index < pRow.ParentRow.ChildBands[0].Rows.Count - 1))
						{
							if ((pPlaylistType == PlaylistType.Direct && (!GetPlaylistSelectionStepsReadOnly(pPlaylistType))) ||
								(pPlaylistType != PlaylistType.Direct && (!GetPlaylistStepsReadOnly(pPlaylistType))))
							{
								// Step Row (1 level)
								if (pRow.Band.Index == 0)
								{
									if ((!(bool)pRow.Cells[columnName_ContentLocked].Value) &&
										(!(bool)pRow.Cells[columnName_ContentIdLocked].Value) &&
										(!(bool)pRow.Cells[columnName_ContentTypeLocked].Value) &&
										(!(bool)pRow.Cells[columnName_LanguageStepsLocked].Value || pRow.ChildBands.Count == 0))
									{
										rVal = true;
									}
								}
								// Language steps Row (2 levels)
								else
								{
									if ((!(bool)pRow.Cells[columnName_LanguageContentLocked].Value) &&
										(!(bool)pRow.Cells[columnName_LanguageContentIdLocked].Value) &&
										(!(bool)pRow.ParentRow.Cells[columnName_LanguageStepsLocked].Value))
									{
										rVal = true;
									}
								}

								if (rVal)
								{
									if (pRow.Band.Index == 0)
									{
										if ((!(bool)GetGrid(pPlaylistType).Rows[pRow.Index + 1].Cells[columnName_ContentLocked].Value) &&
											(!(bool)GetGrid(pPlaylistType).Rows[pRow.Index + 1].Cells[columnName_ContentIdLocked].Value) &&
											(!(bool)GetGrid(pPlaylistType).Rows[pRow.Index + 1].Cells[columnName_ContentTypeLocked].Value))
										{
											if((!(bool)GetGrid(pPlaylistType).Rows[pRow.Index + 1].Cells[columnName_LanguageStepsLocked].Value) || GetGrid(pPlaylistType).Rows[pRow.Index + 1].ChildBands.Count == 0)
											{
												rVal = true;
											}
											else
											{
												rVal = false;
											}
										}
										else
										{
											rVal = false;
										}
									}
									else
									{
										// The language row below must have clear content and id
										// locks.
										if ((!(bool)pRow.ParentRow.ChildBands[0].Rows[pRow.Index + 1].Cells[columnName_LanguageContentLocked].Value) &&
											(!(bool)pRow.ParentRow.ChildBands[0].Rows[pRow.Index + 1].Cells[columnName_LanguageContentIdLocked].Value) &&
											(!(bool)pRow.ParentRow.Cells[columnName_LanguageStepsLocked].Value))
										{
											rVal = true;
										}
										else
										{
											rVal = false;
										}
									}
								}
							}
						}
					}
				}
			}

			return rVal;
		}
		/// <summary>
		/// Because &amp;&amp; binds tighter than ||, the test reads: Direct with a band 1 row, or a
		/// non-Direct playlist whose steps are not read-only. So in Direct playlists only language
		/// rows can be removed, with no read-only check, and step rows always give false.
		/// </summary>
		private bool CanRemoveRow(UltraGridRow pRow, PlaylistType pPlaylistType)
		{
			bool rVal = false;

			if (pRow != null)
			{
				if ((pPlaylistType == PlaylistType.Direct && pRow.Band.Index == 1) ||
					(pPlaylistType != PlaylistType.Direct) && (!GetPlaylistStepsReadOnly(pPlaylistType)))
				{
					// Step Row (1 level) and Number is NOT locked
					if(pRow.Band.Index == 0)
					{
						// A step row can be removed only while its NumberLocked cell is false.
						if (!(bool)pRow.Cells[columnName_NumberLocked].Value)
						{
							rVal = true;
						}
					}
					// Language steps Row (2 levels) and Parent Row is unlocked and Content is unlocked too
					else
					{
						// A language row needs both its parent's LanguageStepsLocked cell and its
						// own LanguageContentLocked cell to be false.
						if (!(bool)pRow.ParentRow.Cells[columnName_LanguageStepsLocked].Value && !(bool)pRow.Cells[columnName_LanguageContentLocked].Value)
						{
							rVal = true;
						}
					}
				}
			}

			return rVal;
		}
		/// <summary>
		/// Checks only the row's own content lock for its band, not the playlist's read-only flags;
		/// a null row gives false.
		/// </summary>
		private bool CanChangeRowContent(UltraGridRow pRow)
		{
			bool rVal = false;

			if (pRow != null)
			{
				// Step Row (1 level) and Content Not Locked
				if (pRow.Band.Index == 0)
				{
					if (!(bool)pRow.Cells[columnName_ContentLocked].Value)
					{
						rVal = true;
					}
				}
				// Language steps Row (2 levels) and Content Not Locked
				else
				{
					if (!(bool)pRow.Cells[columnName_LanguageContentLocked].Value)
					{
						rVal = true;
					}
				}
			}

			return rVal;
		}

		/// <summary>
		/// Unlike the other Can* properties this one does not depend on the selected row, only on
		/// the shown playlist type.
		/// </summary>
		public bool CanAddStep
		{
			get
			{
				return CanAddStepToPlaylist(shownPlaylistType);
			}
		}
		/// <summary>
		/// The properties below apply the checks above to SelectedRow and the shown playlist; each
		/// gives false when no selected row can be found.
		/// </summary>
		public bool CanAddLanguageStep
		{
			get
			{
				return CanAddLanguageStepToPlaylist(SelectedRow, shownPlaylistType);
			}
		}
		public bool CanMoveUp
		{
			get
			{
				return CanMoveUpRow(SelectedRow, shownPlaylistType);
			}
		}
		public bool CanMoveDown
		{
			get
			{
				return CanMoveDownRow(SelectedRow, shownPlaylistType);
			}
		}
		public bool CanRemove
		{
			get
			{
				return CanRemoveRow(SelectedRow, shownPlaylistType);
			}
		}
		public bool CanChange
		{
			get
			{
				return CanChangeRowContent(SelectedRow);
			}
		}


	}
}
