/*
 * Defines the payload objects that editor, review, transfer, publish, preview and playlist
 * components hand to their event handlers. Each class derives from EventArgs, directly or through
 * ReviewEventArgs, and holds only what the raiser passes in. There is no shared or static state.
 * Most classes expose getters only, so their values are fixed at construction. A few have setters,
 * which let either side change a value after the event is raised. Where several constructor
 * overloads exist, most of them route through one initializer that applies the defaults for
 * omitted values: null, false, -1 or "". Lists, DataSets and other objects are held by reference,
 * so the handler works on the raiser's own instances.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GigaTouch.DatabaseGT;
using static GigaTouch.Editors.editorPlaylists;
using GigaTouch.Package;
using GigaTouch.ReviewPanel;

namespace GigaTouch.GigaTouchEventArgs
{
	#region Event arguments classes

	/// <summary>
	/// Carries a DatabaseGT object and a collection DataSet; both are read-only after construction.
	/// </summary>
	public class EnterEditDBGTModeEventArgs : EventArgs
	{
		private DatabaseGT.DatabaseGT dbgt;
		private DataSet collectionDataSet;

		public DatabaseGT.DatabaseGT DBGT
		{
			get { return dbgt; }
		}

		public DataSet CollectionDataSet
		{
			get { return collectionDataSet; }
		}

		/// <summary>
		/// The parameterless form leaves both values null, so handlers of this event must allow for
		/// a null DBGT and a null CollectionDataSet.
		/// </summary>
		public EnterEditDBGTModeEventArgs()
		{
			InitEnterEditDatabaseGTEventArgs(null, null);
		}

		public EnterEditDBGTModeEventArgs(DatabaseGT.DatabaseGT pDbGT, DataSet pCollectionDataSet)
		{
			InitEnterEditDatabaseGTEventArgs(pDbGT, pCollectionDataSet);
		}

		private void InitEnterEditDatabaseGTEventArgs(DatabaseGT.DatabaseGT pDbGT, DataSet pCollectionDataSet)
		{
			dbgt = pDbGT;
			collectionDataSet = pCollectionDataSet;
		}
	}


	/// <summary>
	/// Bundles a package, a close-time folder flag, four separate overload flags and an optional
	/// DataSet. Every value is fixed at construction and read through getters only.
	/// </summary>
	public class EnterEditPlanogramModeEventArgs : EventArgs
	{
		private Package.Package pack;
		private bool deleteFolderOnClose;
		private bool flashOverload;
		private bool sdOverload;
		private bool hddOverload;
		private bool usbOverload;
		private DataSet collectionDataSet;


		public Package.Package Pack
		{
			get { return pack; }
		}

		public bool DeleteFolderOnClose
		{
			get { return deleteFolderOnClose; }
		}

		public bool FlashOverload
		{
			get { return flashOverload; }
		}


		public bool SDOverload
		{
			get { return sdOverload; }
		}


		public bool HddOverload
		{
			get { return hddOverload; }
		}


		public bool UsbOverload
		{
			get { return usbOverload; }
		}


		public DataSet CollectionDataSet
		{
			get { return collectionDataSet; }
		}

		/// <summary>
		/// Gives an instance with no package, every flag false and no DataSet.
		/// </summary>
		public EnterEditPlanogramModeEventArgs()
		{
			InitEnterEditPlanogramEventArgs(null, false, false, false, false, false, null);
		}

		/// <summary>
		/// The six-argument form passes null for the DataSet, so CollectionDataSet is null unless
		/// the seven-argument constructor is used.
		/// </summary>
		public EnterEditPlanogramModeEventArgs(Package.Package pMMI, bool pDeleteFolderOnClose, bool pFlashOverload,
											   bool pSDOverload, bool pHddOverload, bool pUsbOverload)
		{
			InitEnterEditPlanogramEventArgs(pMMI, pDeleteFolderOnClose, pFlashOverload, pSDOverload, pHddOverload,
											pUsbOverload, null);
		}

		public EnterEditPlanogramModeEventArgs(Package.Package pMMI, bool pDeleteFolderOnClose, bool pFlashOverload,
											   bool pSDOverload, bool pHddOverload, bool pUsbOverload,
											   DataSet pCollectionDataSet)
		{
			InitEnterEditPlanogramEventArgs(pMMI, pDeleteFolderOnClose, pFlashOverload, pSDOverload, pHddOverload,
											pUsbOverload, pCollectionDataSet);
		}

		/// <summary>
		/// Every constructor reaches this method, so it is the only place fields are assigned. A
		/// new field must be added here and to each call to keep all overloads consistent.
		/// </summary>
		private void InitEnterEditPlanogramEventArgs(Package.Package pMMI, bool pDeleteFolderOnClose, bool pFlashOverload,
													 bool pSDOverload, bool pHddOverload, bool pUsbOverload,
													 DataSet pCollectionDataSet)
		{
			pack = pMMI;
			deleteFolderOnClose = pDeleteFolderOnClose;
			collectionDataSet = pCollectionDataSet;

			flashOverload = pFlashOverload;
			sdOverload = pSDOverload;
			hddOverload = pHddOverload;
			usbOverload = pUsbOverload;
		}
	}



	/// <summary>
	/// Has one constructor and no shared initializer, so every caller supplies all four values;
	/// unlike the planogram and playlist variants it carries no overload flags.
	/// </summary>
	public class EnterEditDatabaseModeEventArgs : EventArgs
	{
		private Package.Package pack;
		private bool deleteFolderOnClose;
		private bool isSynchronized;
		private DataSet collectionDataSet;


		public Package.Package Pack
		{
			get {return pack;}
		}

		public bool DeleteFolderOnClose
		{
			get { return deleteFolderOnClose; }
		}

		public bool IsSynchronized
		{
			get { return isSynchronized; }
		}


		public DataSet CollectionDataSet
		{
			get { return collectionDataSet; }
		}


		public EnterEditDatabaseModeEventArgs(Package.Package pMMI, bool pDeleteFolderOnClose, bool pIsSynchronized, DataSet pCollectionDataSet)
		{
			pack = pMMI;
			deleteFolderOnClose = pDeleteFolderOnClose;
			collectionDataSet = pCollectionDataSet;
			isSynchronized = pIsSynchronized;
		}
	}


	/// <summary>
	/// Holds the same values as the planogram arguments plus a corrected-playlists flag. In the
	/// constructors that flag sits right after pDeleteFolderOnClose and before the four overload
	/// flags, so positional callers must keep that order.
	/// </summary>
	public class EnterEditPlaylistModeEventArgs : EventArgs
	{
		private Package.Package pack;
		private bool deleteFolderOnClose;
		private bool hasCorrectedPlaylists;
		private bool flashOverload;
		private bool sdOverload;
		private bool hddOverload;
		private bool usbOverload;
		private DataSet collectionDataSet;


		public Package.Package Pack
		{
			get { return pack; }
		}

		public bool HasCorrectedPlaylists
		{
			get { return hasCorrectedPlaylists; }
		}

		public bool DeleteFolderOnClose
		{
			get { return deleteFolderOnClose; }
		}

		public bool FlashOverload
		{
			get { return flashOverload; }
		}


		public bool SDOverload
		{
			get { return sdOverload; }
		}


		public bool HddOverload
		{
			get { return hddOverload; }
		}


		public bool UsbOverload
		{
			get { return usbOverload; }
		}


		public DataSet CollectionDataSet
		{
			get { return collectionDataSet; }
		}

		/// <summary>
		/// Gives an instance with no package, every flag false and no DataSet.
		/// </summary>
		public EnterEditPlaylistModeEventArgs()
		{
			InitEnterEditPlaylistEventArgs(null, false, false, false, false, false, false, null);
		}

		/// <summary>
		/// Passes null for the DataSet; use the eight-argument form to supply one.
		/// </summary>
		public EnterEditPlaylistModeEventArgs(Package.Package pMMI, bool pDeleteFolderOnClose, bool pHasCorrectedPlaylists,
											  bool pFlashOverload, bool pSDOverload, bool pHddOverload, bool pUsbOverload)
		{
			InitEnterEditPlaylistEventArgs(pMMI, pDeleteFolderOnClose, pHasCorrectedPlaylists, pFlashOverload, pSDOverload,
										   pHddOverload, pUsbOverload, null);
		}

		public EnterEditPlaylistModeEventArgs(Package.Package pMMI, bool pDeleteFolderOnClose, bool pHasCorrectedPlaylists,
											  bool pFlashOverload, bool pSDOverload, bool pHddOverload, bool pUsbOverload,
											  DataSet pCollectionDataSet)
		{
			InitEnterEditPlaylistEventArgs(pMMI, pDeleteFolderOnClose, pHasCorrectedPlaylists, pFlashOverload, pSDOverload,
										   pHddOverload, pUsbOverload, pCollectionDataSet);
		}

		/// <summary>
		/// Every constructor reaches this method, so fields are assigned in one place and defaults
		/// stay consistent across overloads.
		/// </summary>
		private void InitEnterEditPlaylistEventArgs(Package.Package pMMI, bool pDeleteFolderOnClose, bool pHasCorrectedPlaylists,
													 bool pFlashOverload, bool pSDOverload, bool pHddOverload, bool pUsbOverload,
													 DataSet pCollectionDataSet)
		{
			pack = pMMI;
			deleteFolderOnClose = pDeleteFolderOnClose;
			hasCorrectedPlaylists = pHasCorrectedPlaylists;
			collectionDataSet = pCollectionDataSet;

			flashOverload = pFlashOverload;
			sdOverload = pSDOverload;
			hddOverload = pHddOverload;
			usbOverload = pUsbOverload;
		}
	}


	/// <summary>
	/// Carries a single flag, fixed at construction.
	/// </summary>
	public class RequestEditEventArgs : EventArgs
	{
		private bool calledByAddNew;

		public bool CalledByAddNew
		{
			get { return calledByAddNew; }
		}


		public RequestEditEventArgs(bool pCalledByAddNew)
		{
			calledByAddNew = pCalledByAddNew;
		}
	}


	/// <summary>
	/// languageId starts at -1, and the two-argument constructor sets -1 again. A handler therefore
	/// sees -1 whenever no language was given. For example, new EditorRowSelectedEventArgs(7, true)
	/// gives Id 7, LanguageId -1 and StateToSet true.
	/// </summary>
	public class EditorRowSelectedEventArgs : EventArgs
	{
		private int id;
		private int languageId = -1;
		private bool stateToSet;


		public int Id
		{
			get { return id; }
		}

		public int LanguageId
		{
			get { return languageId; }
		}


		public bool StateToSet
		{
			get { return stateToSet; }
		}

		public EditorRowSelectedEventArgs(int pId, int pLanguageId, bool pState)
		{
			id = pId;
			languageId = pLanguageId;
			stateToSet = pState;
		}

		public EditorRowSelectedEventArgs(int pId, bool pState)
		{
			id = pId;
			languageId = -1;
			stateToSet = pState;
		}
	}



	public class RequestSolveXPathEventArgs : EventArgs
	{
		/// <summary>
		/// The only constructor overwrites both initial values, so these defaults never reach a
		/// handler; XPath and AttributeName return whatever the caller passed, null included.
		/// </summary>
		private string xPath = "-1";
		private string attributeName = "SolvedGtPictureId";


		public string XPath
		{
			get { return xPath; }
		}


		public string AttributeName
		{
			get { return attributeName; }
		}


		public RequestSolveXPathEventArgs(string pxPathId, string pAttributeName)
		{
			xPath = pxPathId;
			attributeName = pAttributeName;
		}
	}


	/// <summary>
	/// Editor is fixed at construction, while ClickedPoint can also be assigned after the object
	/// exists.
	/// </summary>
	public class EditorRowRightClickedEventArgs : EventArgs
	{
		private GigaTouchGlobal.EditorType editor;
		private Point clickedPoint;


		public GigaTouchGlobal.EditorType Editor
		{
			get { return editor; }
		}


		public Point ClickedPoint
		{
			get { return clickedPoint; }
			set { clickedPoint = value; }
		}

		/// <summary>
		/// Without a point, the location defaults to (0, 0). Raisers that know the real location
		/// use the second constructor or assign ClickedPoint afterwards.
		/// </summary>
		public EditorRowRightClickedEventArgs(GigaTouchGlobal.EditorType pEditor)
		{
			editor = pEditor;
			clickedPoint = new Point(0, 0);
		}

		public EditorRowRightClickedEventArgs(GigaTouchGlobal.EditorType pEditor, Point pClickedPoint)
		{
			editor = pEditor;
			clickedPoint = pClickedPoint;
		}
	}


	/// <summary>
	/// Forwards the DialogResult of the button pressed; the value is read-only.
	/// </summary>
	public class ReviewSummaryFormButtonPressedEventArgs : EventArgs
	{
		private DialogResult result;

		public DialogResult Result
		{
			get { return result; }
		}


		public ReviewSummaryFormButtonPressedEventArgs(DialogResult pResult)
		{
			result = pResult;
		}
	}


	/// <summary>
	/// Extends ReviewEventArgs with two lists of selection states, old and new. The lists, Items
	/// and MMI are all settable after construction. TransferEntireGlobalsFile is set by none of
	/// these constructors and so keeps the base default of false.
	/// </summary>
	public class ReviewSelectedChangedEventArgs : ReviewEventArgs
	{
		private List<bool> oldValues;
		private List<bool> newValues;

		public List<bool> OldValues
		{
			get { return oldValues; }
			set { oldValues = value; }
		}

		public List<bool> NewValues
		{
			get { return newValues; }
			set { newValues = value; }
		}

		/// <summary>
		/// The implicit base constructor has already set Items and MMI to null; these lines only
		/// restate null for every value.
		/// </summary>
		public ReviewSelectedChangedEventArgs()
		{
			Items = null;
			MMI = null;
			oldValues = null;
			newValues = null;
		}

		/// <summary>
		/// Stores the three lists by reference, so any change a handler makes to them is visible to
		/// the caller.
		/// </summary>
		public ReviewSelectedChangedEventArgs(List<ReviewFileReference> pItems, List<bool> pOlds, List<bool> pNews,
											  Package.Package pMMI)
		{
			Items = pItems;
			MMI = pMMI;
			oldValues = pOlds;
			newValues = pNews;
		}

		/// <summary>
		/// Builds a new instance for another package from an earlier one. With e null, only MMI is
		/// set and every list stays null. Otherwise Items and both value lists are shared by
		/// reference with e. The MMI of e is never used, and its TransferEntireGlobalsFile is not
		/// taken, so that value stays false.
		/// </summary>
		public ReviewSelectedChangedEventArgs(ReviewSelectedChangedEventArgs e, Package.Package pMMI)
		{
			if (e != null)
			{
				Items = e.Items;
				oldValues = e.OldValues;
				newValues = e.newValues;
			}

			MMI = pMMI;
		}
	}


	/// <summary>
	/// Base arguments for review events: the file references, a whole-globals-file transfer flag
	/// and a package. All three are settable, so a handler can adjust them in place.
	/// </summary>
	public class ReviewEventArgs : EventArgs
	{
		private bool transferEntireGlobalsFile;

		private List<ReviewFileReference> items;

		private Package.Package mmi;


		public bool TransferEntireGlobalsFile
		{
			get { return transferEntireGlobalsFile; }
			set { transferEntireGlobalsFile = value; }
		}

		public List<ReviewFileReference> Items
		{
			get { return items; }
			set { items = value; }
		}

		public Package.Package MMI
		{
			get { return mmi; }
			set { mmi = value; }
		}

		/// <summary>
		/// Gives an instance with no items, no package and the transfer flag false.
		/// </summary>
		public ReviewEventArgs()
		{
			items = null;
			transferEntireGlobalsFile = false;
			mmi = null;
		}

		public ReviewEventArgs(List<ReviewFileReference> pItems, bool pTransferEntireGlobalsFile, Package.Package pMMI)
		{
			items = pItems;
			transferEntireGlobalsFile = pTransferEntireGlobalsFile;
			mmi = pMMI;
		}

		/// <summary>
		/// Takes Items and TransferEntireGlobalsFile from e when e is not null, and always uses
		/// pMMI as the package. With e null the result has null Items and the flag false. The Items
		/// list is shared with e, not duplicated.
		/// </summary>
		public ReviewEventArgs(ReviewEventArgs e, Package.Package pMMI)
		{
			if (e != null)
			{
				items = e.Items;
				transferEntireGlobalsFile = e.TransferEntireGlobalsFile;
			}

			mmi = pMMI;
		}
	}


	/// <summary>
	/// Reports a transfer status together with a return code and optional compatibility test
	/// results. All three are settable after construction.
	/// </summary>
	public class ReviewTransferStatusChangesEventArgs : EventArgs
	{
		private ReviewManager.TransferStatus status;
		private GigaTouchGlobal.RetCodes result;
		private List<TestResult> compatibilityResults;



		public ReviewManager.TransferStatus Status
		{
			get { return status; }
			set { status = value; }
		}


		public GigaTouchGlobal.RetCodes Result
		{
			get { return result; }
			set { result = value; }
		}

		public List<TestResult> CompatibilityResults
		{
			get
			{
				return compatibilityResults;
			}
			
			set
			{
				compatibilityResults = value;
			}
		}

		/// <summary>
		/// The status-only form assumes success: Result is RetCodes.Ok and CompatibilityResults is
		/// null. Handlers cannot tell this apart from an explicit Ok with no results.
		/// </summary>
		public ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus pStatus)
		{
			status = pStatus;
			result = GigaTouchGlobal.RetCodes.Ok;
			compatibilityResults = null;
		}

		public ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus pStatus, GigaTouchGlobal.RetCodes pResult, List<TestResult> pCompatibilityResults)
		{
			status = pStatus;
			result = pResult;
			compatibilityResults = pCompatibilityResults;
		}
	}


	/// <summary>
	/// Carries one integer for an auto-close tick; the setter lets the value be changed after
	/// construction.
	/// </summary>
	public class ReviewTransferAutoCloseTickEventArgs : EventArgs
	{
		private int currentValue;


		public int CurrentValue
		{
			get { return currentValue; }
			set { currentValue = value; }
		}


		public ReviewTransferAutoCloseTickEventArgs(int pCurrentValue)
		{
			currentValue = pCurrentValue;
		}
	}



	/// <summary>
	/// Carries one boolean that either side may change after the event is raised.
	/// </summary>
	public class ReviewFormClosableEventArgs : EventArgs
	{
		private bool currentValue;

		public bool CurrentValue
		{
			get { return currentValue; }
			set { currentValue = value; }
		}


		public ReviewFormClosableEventArgs(bool pCurrentValue)
		{
			currentValue = pCurrentValue;
		}
	}




	/// <summary>
	/// Describes a picture selection with a source file and an optional size and destination. The
	/// path and file-name properties are not stored; they are derived from the full file names.
	/// </summary>
	public class SelectionPictureEventArgs : EventArgs
	{
		/// <summary>
		/// Starts at -1; every constructor overwrites it with the id passed in.
		/// </summary>
		private int triadOrPictureId = -1;
		private GigaTouchGlobal.SelectionState state;
		private GigaTouchGlobal.SelectionMode mode;
		private string sourceFullFileName = "";
		private double sourceHeight;
		private double sourceWidth;
		private string destinationFullFileName = "";


		public int TriadOrPictureId
		{
			get { return triadOrPictureId; }
			set { triadOrPictureId = value; }
		}


		public GigaTouchGlobal.SelectionState State
		{
			get { return state; }
			set { state = value; }
		}

		public GigaTouchGlobal.SelectionMode Mode
		{
			get { return mode; }
			set { mode = value; }
		}

		public string SourceFullFileName
		{
			get { return sourceFullFileName; }
			set { sourceFullFileName = value; }
		}


		/// <summary>
		/// Recomputed from sourceFullFileName on every read, so assigning SourceFullFileName
		/// changes SourcePath and SourceFileName immediately.
		/// </summary>
		public string SourcePath
		{
			get { return SystemUtil.GetFilePath(sourceFullFileName); }
		}


		public string SourceFileName
		{
			get { return SystemUtil.GetFileName_Ext(sourceFullFileName); }
		}


		public double SourceWidth
		{
			get { return sourceWidth; }
			set { sourceWidth = value; }
		}


		public double SourceHeight
		{
			get { return sourceHeight; }
			set { sourceHeight = value; }
		}

		public string DestinationFullFileName
		{
			get { return destinationFullFileName; }
			set { destinationFullFileName = value; }
		}


		/// <summary>
		/// Recomputed from destinationFullFileName on each read. With the "" default, it is derived
		/// from an empty name.
		/// </summary>
		public string DestinationPath
		{
			get { return SystemUtil.GetFilePath(destinationFullFileName); }
		}


		public string DestinationFileName
		{
			get { return SystemUtil.GetFileName_Ext(destinationFullFileName); }
		}



		/// <summary>
		/// An omitted size and destination become -1, -1 and "". For example, (3, state, mode,
		/// path) yields SourceWidth -1, SourceHeight -1 and DestinationFullFileName "".
		/// </summary>
		public SelectionPictureEventArgs(int pTriadId, GigaTouchGlobal.SelectionState pState, GigaTouchGlobal.SelectionMode pMode, string pSource)
		{
			Init_SelectionPictureEventArgs(pTriadId, pState, pMode, pSource, -1, -1, ""); 
		}

		public SelectionPictureEventArgs(int pTriadId, GigaTouchGlobal.SelectionState pState, GigaTouchGlobal.SelectionMode pMode, string pSource, string pDestination)
		{
			Init_SelectionPictureEventArgs(pTriadId, pState, pMode, pSource, -1, -1, pDestination); 
		}

		/// <summary>
		/// Gives a measured source with no destination; DestinationFullFileName becomes "".
		/// </summary>
		public SelectionPictureEventArgs(int pTriadId, GigaTouchGlobal.SelectionState pState, GigaTouchGlobal.SelectionMode pMode, string pSource, double pSourceWidth, double pSourceHeight)
		{
			Init_SelectionPictureEventArgs(pTriadId, pState, pMode, pSource, pSourceWidth, pSourceHeight, ""); 
		}

		public SelectionPictureEventArgs(int pTriadId, GigaTouchGlobal.SelectionState pState, GigaTouchGlobal.SelectionMode pMode, string pSource, double pSourceWidth, double pSourceHeight, string pDestination)
		{
			Init_SelectionPictureEventArgs(pTriadId, pState, pMode, pSource, pSourceWidth, pSourceHeight, pDestination); 
		}


		/// <summary>
		/// Public, unlike the private initializers of the other classes here, so an existing
		/// instance can be reset in one call. Every one of the seven fields is overwritten, and
		/// none keeps its earlier value.
		/// </summary>
		public void Init_SelectionPictureEventArgs(int pTriadId, GigaTouchGlobal.SelectionState pState, GigaTouchGlobal.SelectionMode pMode, string pSource, double pSourceWidth, double pSourceHeight, string pDestination)
		{
			triadOrPictureId = pTriadId;
			state = pState;
			mode = pMode;
			sourceFullFileName = pSource;
			sourceWidth = pSourceWidth;
			sourceHeight = pSourceHeight;
			destinationFullFileName = pDestination;
		}
	}


	/// <summary>
	/// Carries a StateMachineObjectDefinition, read-only after construction.
	/// </summary>
	public class DateTimeCreatedEventArgs : EventArgs
	{
		private StateMachineObjectDefinition dtmDefinition;


		public StateMachineObjectDefinition DtmDefinition
		{
			get { return dtmDefinition; }
		}


		public DateTimeCreatedEventArgs(StateMachineObjectDefinition pDtmDefinition)
		{
			Init_DateTimeCreatedEventArgs(pDtmDefinition);
		}

		private void Init_DateTimeCreatedEventArgs(StateMachineObjectDefinition pDtmDefinition)
		{
			dtmDefinition = pDtmDefinition;
		}
	}

	/// <summary>
	/// Names a property and its target object, plus an optional displayer index. The index defaults
	/// to -1 and keeps that value when the two-argument constructor is used.
	/// </summary>
	public class RequestPropertyEditEventArgs : EventArgs
	{
		private PropertyDefinition property;
		private StateMachineObjectDefinition targetObject;
		private int propertyDisplayerIndex = -1;

		public PropertyDefinition Property
		{
			get
			{
				return property;
			}
		}

		public StateMachineObjectDefinition TargetObject
		{
			get
			{
				return targetObject;
			}
		}

		public int PropertyDisplayerIndex
		{
			get
			{
				return propertyDisplayerIndex;
			}
		}

		public RequestPropertyEditEventArgs(PropertyDefinition pProperty, StateMachineObjectDefinition pTargetObject)
		{
			property = pProperty;
			targetObject = pTargetObject;
		}

		public RequestPropertyEditEventArgs(PropertyDefinition pProperty, StateMachineObjectDefinition pTargetObject, int pPropertyDisplayerIndex)
		{
			property = pProperty;
			targetObject = pTargetObject;
			propertyDisplayerIndex = pPropertyDisplayerIndex;
		}
	}


	/// <summary>
	/// Uses the fully qualified System.Windows.Point, whose coordinates are doubles. This is a
	/// different type from the System.Drawing.Point imported at the top and used by
	/// EditorRowRightClickedEventArgs.
	/// </summary>
	public class MousePositionEventArgs : EventArgs
	{
		private System.Windows.Point position;


		public System.Windows.Point Position
		{
			get { return position; }
		}


		public MousePositionEventArgs(System.Windows.Point pPosition)
		{
			position = pPosition;
		}
	}


	/// <summary>
	/// Identifies a selected playlist step and the lock state of the step before it, the step
	/// itself and the step after it.
	/// </summary>
	public class PlaylistStepSelectedEventArgs : EventArgs
	{
		private PlaylistType playlistType = PlaylistType.Direct;

		private int index;

		private bool isDirectStep;

		private bool previousStepIsLocked;

		private bool thisStepIsLocked;

		private bool nextStepIsLocked;



		public PlaylistType PlaylistType
		{
			get { return playlistType; }
		}

		public int Index
		{
			get { return index; }
		}

		public bool IsDirectStep
		{
			get { return isDirectStep; }
		}

		public bool PreviousStepIsLocked
		{
			get { return previousStepIsLocked; }
			set { previousStepIsLocked = value; }
		}

		public bool ThisStepIsLocked
		{
			get { return thisStepIsLocked; }
			set { thisStepIsLocked = value; }
		}

		public bool NextStepIsLocked
		{
			get { return nextStepIsLocked; }
			set { nextStepIsLocked = value; }
		}


		/// <summary>
		/// The five-argument form leaves IsDirectStep false, so only the six-argument form can mark
		/// a direct step. The three lock flags have setters and may change after construction.
		/// </summary>
		public PlaylistStepSelectedEventArgs(PlaylistType pPlaylistType, int pIndex, bool pPreviousIsLocked, bool pThisIsLocked, bool pNextIsLocked)
		{
			playlistType = pPlaylistType;
			index = pIndex;
			previousStepIsLocked = pPreviousIsLocked;
			thisStepIsLocked = pThisIsLocked;
			nextStepIsLocked = pNextIsLocked;
		}

		public PlaylistStepSelectedEventArgs(PlaylistType pPlaylistType, int pIndex, bool pIsDirectStep, bool pPreviousIsLocked, bool pThisIsLocked, bool pNextIsLocked)
		{
			playlistType = pPlaylistType;
			index = pIndex;
			isDirectStep = pIsDirectStep;
			previousStepIsLocked = pPreviousIsLocked;
			thisStepIsLocked = pThisIsLocked;
			nextStepIsLocked = pNextIsLocked;
		}
	}

	/// <summary>
	/// Forwards the DialogResult of the button pressed; the value is read-only.
	/// </summary>
	public class PublishPanelFormButtonPressedEventArgs : EventArgs
	{
		private DialogResult result;

		public DialogResult Result
		{
			get { return result; }
		}


		public PublishPanelFormButtonPressedEventArgs(DialogResult pResult)
		{
			result = pResult;
		}
	}


	/// <summary>
	/// Carries the ScreenVariable whose value is to change, held by reference.
	/// </summary>
	public class ChangeVariableValueEventArgs : EventArgs
	{
		private ScreenVariable variable;


		public ScreenVariable Variable
		{
			get { return variable; }
		}


		public ChangeVariableValueEventArgs(ScreenVariable pVariable)
		{
			variable = pVariable;
		}
	}


	/// <summary>
	/// The step and content ids start at -1, but the only constructor sets all four values, so
	/// handlers see exactly what the raiser passed.
	/// </summary>
	public class ChangePlaylistStepContentEventArgs : EventArgs
	{
		private PlaylistType playlistType = PlaylistType.Direct;
		private int stepId = -1;
		private int contentId = -1;
		private GigaTouchGlobal.MediaType contentType;



		public PlaylistType PlaylistType
		{
			get { return playlistType; }
		}

		public int StepId
		{
			get { return stepId; }
		}

		public int ContentId
		{
			get { return contentId; }
		}

		public GigaTouchGlobal.MediaType ContentType
		{
			get { return contentType; }
		}

		public ChangePlaylistStepContentEventArgs(PlaylistType pPlaylistType, int pStepId, int pContentId, GigaTouchGlobal.MediaType pContentType)
		{
			playlistType = pPlaylistType;
			stepId = pStepId;
			contentId = pContentId;
			contentType = pContentType;
		}
	}


	/// <summary>
	/// languageId starts at -1, but the single constructor always replaces it with the value given.
	/// </summary>
	public class PlaylistStepPreviewedEventArgs : EventArgs
	{
		private PlaylistType playlistType = PlaylistType.Direct;

		private int stepId;

		private int languageId = -1;



		public PlaylistType PlaylistType
		{
			get { return playlistType; }
		}

		public int StepId
		{
			get { return stepId; }
		}


		public int LanguageId
		{
			get { return languageId; }
		}


		public PlaylistStepPreviewedEventArgs(PlaylistType pPlaylistType, int pStepId, int pLanguageId)
		{
			playlistType = pPlaylistType;
			stepId = pStepId;
			languageId = pLanguageId;
		}
	}


	/// <summary>
	/// Carries a step id and a language id. Both are always set by the constructor, so the -1
	/// initializers are overwritten.
	/// </summary>
	public class PlaylistStepContentActionEventArgs : EventArgs
	{
		private int stepId = -1;

		private int languageId = -1;


		public int StepId
		{
			get { return stepId; }
		}


		public int LanguageId
		{
			get { return languageId; }
		}

		public PlaylistStepContentActionEventArgs(int pStepId, int pLanguageId)
		{
			stepId = pStepId;
			languageId = pLanguageId;
		}
	}


	/// <summary>
	/// Carries the sound state to apply, fixed at construction.
	/// </summary>
	public class ToggleSoundEventArgs : EventArgs
	{
		private bool stateToSet;

		public bool StateToSet
		{
			get { return stateToSet; }
		}


		public ToggleSoundEventArgs(bool pStateToSet)
		{
			stateToSet = pStateToSet;
		}
	}


	public class PlaylistStepEditedEventArgs : EventArgs
	{
		private PlaylistType playlistType = PlaylistType.Direct;
		private bool stateToSet;


		public PlaylistType PlaylistType
		{
			get { return playlistType; }
		}

		public bool StateToSet
		{
			get { return stateToSet; }
		}


		/// <summary>
		/// The one-argument form sets StateToSet to false, which is identical to passing false to
		/// the two-argument form.
		/// </summary>
		public PlaylistStepEditedEventArgs(PlaylistType pPlaylistType)
		{
			playlistType = pPlaylistType;
			stateToSet = false;
		}

		public PlaylistStepEditedEventArgs(PlaylistType pPlaylistType, bool pStateToSet)
		{
			playlistType = pPlaylistType;
			stateToSet = pStateToSet;
		}
	}


	/// <summary>
	/// Forwards the DialogResult of the button pressed; the value is read-only.
	/// </summary>
	public class TransferSummaryFormButtonPressedEventArgs : EventArgs
	{
		private DialogResult result;

		public DialogResult Result
		{
			get { return result; }
		}


		public TransferSummaryFormButtonPressedEventArgs(DialogResult pResult)
		{
			result = pResult;
		}
	}


	/// <summary>
	/// Carries a StateMachineObjectDefinition through a private initializer, read-only after
	/// construction.
	/// </summary>
	public class RssLabelCreatedEventArgs : EventArgs
	{
		private StateMachineObjectDefinition lblDefinition;

		public StateMachineObjectDefinition LblDefinition
		{
			get { return lblDefinition; }
		}


		public RssLabelCreatedEventArgs(StateMachineObjectDefinition pLblDefinition)
		{
			Init_RssLabelCreatedEventArgs(pLblDefinition);
		}

		private void Init_RssLabelCreatedEventArgs(StateMachineObjectDefinition pLblDefinition)
		{
			lblDefinition = pLblDefinition;
		}
	}




	/// <summary>
	/// Pairs the edited object, exposed as EditedObject but stored in obj, with a string describing
	/// what was dropped on it.
	/// </summary>
	public class PreviewObjectDroppedEventArgs : EventArgs
	{
		private StateMachineObjectDefinition obj;
		private string droppedObject;


		public StateMachineObjectDefinition EditedObject
		{
			get { return obj; }
		}


		public string DroppedObject
		{
			get { return droppedObject; }
		}


		public PreviewObjectDroppedEventArgs(StateMachineObjectDefinition pEditedObject, string pDroppedObject)
		{
			obj = pEditedObject;
			droppedObject = pDroppedObject;
		}
	}


	/// <summary>
	/// Describes an edit either as a value change (new and old values, an id and optional extra
	/// info) or as a request for a full reload. ForceCompleteReload tells the two apart.
	/// </summary>
	public class EditorObjectValueChangedEventArgs : EventArgs
	{
		private object newValue;
		private object oldValue;
		private int editedId = -1;
		private bool forceCompleteReload;
		private GigaTouchGlobal.GenericStateMachineObjectAttributes genericEditedProperty;
		private List<object> additionalInfo;


		public object NewValue
		{
			get { return newValue; }
		}

		public object OldValue
		{
			get { return oldValue; }
		}

		public int EditedId
		{
			get { return editedId; }
		}

		public bool ForceCompleteReload
		{
			get { return forceCompleteReload; }
		}

		public GigaTouchGlobal.GenericStateMachineObjectAttributes GenericEditedProperty
		{
			get { return genericEditedProperty; }
		}

		public List<object> AdditionalInfo
		{
			get { return additionalInfo; }
		}


		/// <summary>
		/// Reload-only form: ForceCompleteReload is true, NewValue and OldValue are null, EditedId
		/// stays -1 and AdditionalInfo is null. Handlers should test ForceCompleteReload before
		/// reading the values.
		/// </summary>
		public EditorObjectValueChangedEventArgs(GigaTouchGlobal.GenericStateMachineObjectAttributes pGenericEditedProperty)
		{
			forceCompleteReload = true;
			genericEditedProperty = pGenericEditedProperty;
		}

		/// <summary>
		/// Value form: ForceCompleteReload is false and AdditionalInfo stays null unless the
		/// five-argument form is used.
		/// </summary>
		public EditorObjectValueChangedEventArgs(object pNewValue, object pOldValue, int pEditedId, GigaTouchGlobal.GenericStateMachineObjectAttributes pGenericEditedProperty)
		{
			newValue = pNewValue;
			oldValue = pOldValue;
			editedId = pEditedId;
			forceCompleteReload = false;
			genericEditedProperty = pGenericEditedProperty;
		}

		/// <summary>
		/// AdditionalInfo is stored by reference, so the handler reads the raiser's own list.
		/// </summary>
		public EditorObjectValueChangedEventArgs(object pNewValue, object pOldValue, int pEditedId, GigaTouchGlobal.GenericStateMachineObjectAttributes pGenericEditedProperty, List<object> pAdditionalInfo)
		{
			newValue = pNewValue;
			oldValue = pOldValue;
			editedId = pEditedId;
			forceCompleteReload = false;
			genericEditedProperty = pGenericEditedProperty;
			additionalInfo = pAdditionalInfo;
		}
	}

	public class CopyBelowEventArgs : EventArgs
	{
		/// <summary>
		/// Starts at -1, but the only constructor replaces it with the index given.
		/// </summary>
		private int requiringControlIndex = -1;

		public int RequiringControlIndex
		{
			get { return requiringControlIndex; }
		}

		public CopyBelowEventArgs(int pRequiringControlIndex)
		{
			requiringControlIndex = pRequiringControlIndex;
		}
	}


	/// <summary>
	/// Carries a screen id, its variables and whether the event should also select that screen. All
	/// three are fixed by the single constructor.
	/// </summary>
	public class ScreenSelectedOrUpdatedEventArgs : EventArgs
	{
		private int screenId = -1;
		private ScreenVariables screenVariables;
		private bool causeScreenSelection;

		public bool CauseScreenSelection
		{
			get
			{
				return causeScreenSelection;
			}
		}

		public int ScreenId
		{
			get { return screenId; }
		}

		public ScreenVariables ScreenVariables
		{
			get { return screenVariables; }
		}

		public ScreenSelectedOrUpdatedEventArgs(int pScreenId, ScreenVariables pScreenVariables, bool pCauseScreenSelection)
		{
			screenId = pScreenId;
			screenVariables = pScreenVariables;
			causeScreenSelection = pCauseScreenSelection;
		}
	}


	/// <summary>
	/// Carries the clicked object, exposed as EditedObject; it cannot be changed after
	/// construction.
	/// </summary>
	public class PreviewObjectClickedEventArgs : EventArgs
	{
		private StateMachineObjectDefinition obj;


		public StateMachineObjectDefinition EditedObject
		{
			get { return obj; }
		}


		public PreviewObjectClickedEventArgs(StateMachineObjectDefinition pEditedObject)
		{
			obj = pEditedObject;
		}
	}
	#endregion

}
