/*
 * Hosts one popup panel at a time: a Show method picks a sizing mode, sizes the board, creates a
 * popup control, docks it into pnlBoard and chooses which command buttons appear and what they
 * say. Construct the form, then call Init and SetFormSize before any Show method. Init records the
 * command strip height, loads localized captions and applies colors, and SetFormSize stores three
 * quarters of the parent size; the sizing code reads both. Message sizing estimates width and
 * height from the text's rows, widening the board while rows are too long. Outcomes are exposed
 * through read-only Result properties backed by private fields.
 */
using GigaTouch.Package;

namespace GigaTouch.PopupScreen {
	#region Standard usings
	using System;
	using System.Drawing;
	using System.Linq;
	using System.Text;
	using System.Windows.Documents;
	using System.Windows.Forms;
	using System.Collections.Generic;
	#endregion
	#region Specific usings

	// Infragistics usings
	using Infragistics.Win;
	using Infragistics.Win.Misc;
	using Infragistics.Win.UltraWinExplorerBar;
	using Infragistics.Win.UltraWinToolbars;
	using Infragistics.Win.UltraWinTree;
	using Infragistics.Win.UltraWinEditors;
	using Infragistics.Win.UltraWinGrid;
	using Infragistics.Win.UltraWinToolTip;
	using Infragistics.Win.UltraWinDock;
	using Infragistics.Win.UltraWinChart;
	using Infragistics.Win.UltraWinChart.FormatElements;
	using Infragistics.Win.UltraWinGrid.ExcelExport;
	using Infragistics.Win.UltraWinListView;
	using Infragistics.Documents.Excel;

	// GigaTouch usings
	using static GigaTouchGlobal;
	using GigaTouch.Localization;
	using GigaTouch.XmlConversion;
	using GigaTouch.PopupScreen;
	using GigaTouch.Package;

	#endregion

	public partial class frmPopup:Form {
		#region public properties
		/// <summary>
		/// Each Result property returns its backing field unchanged, with no copy, so a list result
		/// hands back the same list object the form holds. Before a popup flow sets a field, its
		/// property reads as the field's initializer, such as an empty string, -1 or null.
		/// </summary>
		public string ResultRequestedName {
			get {
				return resultRequestedName;
			}
		}
		public string ResultName {
			get {
				return resultName;
			}
		}
        public List<GigaTouch.Localization.GigaTouchLanguageReference> ResultGigaLanguages {
            get {
                return resultGigaLanguages;
            }
        }
        public string ResultPath {
			get {
				return resultPath;
			}
		}
		public RepositoryNode ResultNode {
			get {
				return resultNode;
			}
		}
        public System.Data.DataSet ResultDataSet {
            get {
                return resultDataSet;
            }
        }
        public GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat ResultFormat {
			get {
				return resultFormat;
			}
		}
		public int ResultTriadId {
			get {
				return resultTriadId;
			}
		}
        public bool ResultNewTriadId {
            get {
                return resultNewTriadId;
            }
        }
        public bool ResultOption {
			get {
				return resultOption;
			}
		}
        public List<DoubleStringAndBool> ResultBoolOptions {
            get {
                return resultBoolOptions;
            }
        }
        public List<BannerMessage> ResultTextOptions {
            get {
                return resultTextOptions;
            }
        }
        public List<List<DoubleStringAndBool>> ResultTabbedBoolOptions {
            get {
                return resultTabbedBoolOptions;
            }
        }
        public List<List<BannerMessage>> ResultTabbedTextOptions {
            get {
                return resultTabbedTextOptions;
            }
        }
        public RssFeedSettings ResultRssSettings {
            get {
                return resultRssSettings;
            }
        }
        public bool ResultUseFS {
			get {
				return resultUseFS;
			}
		}
		public GigaTouch.Editors.editorPlaylists.PlaylistType ResultPlaylistType {
			get {
				return resultPlaylistType;
			}
		}
		public GigaTouch.XmlConversion.XmlPlaylists_Media ResultPlaylistFile {
			get {
				return resultPlaylistFile;
			}
		}
		public string ResultRootPath {
			get {
				return resultRootPath;
			}
		}
		public GigaTouchGlobal.ImportLocation ResultImportLocation {
			get {
				return resultImportLocation;
			}
		}
		public GigaTouchGlobal.ExportLocation ResultExportLocation {
			get {
				return resultExportLocation;
			}
		}
		public string ResultSpecificExport {
			get {
				return resultSpecificExport;
			}
		}
		public string ResultMMIPath {
			get {
				return resultMMIPath;
			}
		}
		public string ResultStringsPath {
			get {
				return resultStringsPath;
			}
		}
		public int ResultLanguageId {
			get {
				return resultLanguageId;
			}
		}
		public string ResultLanguageName {
			get {
				return resultLanguageName;
			}
		}
		public string ResultDestination {
			get {
				return resultDestination;
			}
		}
		public WorkbookFormat ResultExcelFormat {
			get {
				return resultExcelFormat;
			}
		}
		public int ResultProjectIndexInConfiguration {
			get {
				return resultProjectIndexInConfiguration;
			}
		}
		public int ResultMenuIndexInConfiguration {
			get {
				return resultMenuIndexInConfiguration;
			}
		}
		public GigaTouchGlobal.MenuType ResultMenuTypeInConfiguration {
			get {
				return resultMenuTypeInConfiguration;
			}
		}
		public int ResultMMIIndexInConfiguration {
			get {
				return resultMMIIndexInConfiguration;
			}
		}
		public int ResultLanguageIndexInConfiguration {
			get {
				return resultLanguageIndexInConfiguration;
			}
		}
		public GigaTouch.ConfigurationFile.MenuConfigurationXml ResultMenu {
			get {
				return resultMenu;
			}
		}
		public GigaTouch.ConfigurationFile.ProjectConfigurationXml ResultProject {
			get {
				return resultProject;
			}
		}
		public List<ProjectLanguageInfo> ResultProjectLanguages {
			get {
				return resultProjectLanguages;
			}
		}
		public MenuType ResultMenuType {
			get {
				return resultMenuType;
			}
		}
		public XmlGlobal_Font ResultFont {
			get {
				return resultFont;
			}
		}
		public GigaTouch.ReviewPanel.ReviewFiles ResultItemsToSend {
			get {
				return resultItemsToSend;
			}
		}
		public int ResultButtonLanguageId {
			get {
				return resultButtonLanguageId;
			}
		}
		public int ResultSelectionNameId {
			get {
				return resultSelectionNameId;
			}
		}
		public int ResultBrandId {
			get {
				return resultBrandId;
			}
		}
		public int ResultMainId {
			get {
				return resultMainId;
			}
		}
		public int ResultMessageId {
			get {
				return resultMessageId;
			}
		}
		public bool ResultEnabled {
			get {
				return resultEnabled;
			}
		}
		public int ResultSyncFlag_Prod {
			get {
				return resultSyncFlag_Prod;
			}
		}
		public int ResultSyncFlag_Cat {
			get {
				return resultSyncFlag_Cat;
			}
		}
		public PackageFormat ResultPackageFormat {
			get {
				return resultPackageFormat;
			}
		}
		public List<DatabaseIssue> ResultIssues {
			get {
				return resultIssues;
			}
		}
        public bool ResultShowInactiveIssues {
            get {
                return resultShowInactiveIssues;
            }
        }
        public bool ResultAtLeastAnAction {
			get {
				return resultAtLeastAnAction;
			}
		}
		public string ResultCode {
			get {
				return resultCode;
			}
		}
		public bool ResultSettingsEdited {
			get {
				return resultSettingsEdited;
			}
		}
		public bool ResultPicturesEdited {
			get {
				return resultPicturesEdited;
			}
		}
		public bool ResultMessagesEdited {
			get {
				return resultMessagesEdited;
			}
		}
		public bool ResultPricesEdited {
			get {
				return resultPricesEdited;
			}
		}
		public bool ResultPriceLinesEdited {
			get {
				return resultPriceLinesEdited;
			}
		}
		public bool ResultLinksEdited {
			get {
				return resultLinksEdited;
			}
		}
		public bool ResultTimeBandsEdited {
			get {
				return resultTimeBandsEdited;
			}
		}
		public GigaTouchGlobal.DatabaseElementOrder ResultOrder {
			get {
				return resultOrder;
			}
		}
		public bool ResultEnabledEdited {
			get {
				return resultEnabledEdited;
			}
		}
		public bool ResultTextOffsetEdited {
			get {
				return resultTextOffsetEdited;
			}
		}
		public bool ResultAtLEastATextValuesEdited {
			get {
				return resultAtLEastATextValuesEdited;
			}
		}
		public bool ResultPictureOffsetEdited {
			get {
				return resultPictureOffsetEdited;
			}
		}
		public bool ResultAtLEastAPictureFileEdited {
			get {
				return resultAtLEastAPictureFileEdited;
			}
		}
		public bool ResultAtLEastADisabledPictureFileEdited {
			get {
				return resultAtLEastADisabledPictureFileEdited;
			}
		}
		public bool ResultBrandOffsetEdited {
			get {
				return resultBrandOffsetEdited;
			}
		}
		public bool ResultAtLEastABrandFileEdited {
			get {
				return resultAtLEastABrandFileEdited;
			}
		}
		#endregion
		#region Variables declaration
		// Misc constants
		private const int standardPnlHeight = 200;
		/// <summary>
		/// Board sizes in pixels: the standard board is 50 wide by 200 high, and standardPnlWidth
		/// is also the starting width and base height for message sizing. bigSize mode forces 800
		/// by 600. frmComponentsHeight and heightStep are added, with the command strip height, to
		/// turn a board height into a form height. widthStep and charStep are how much
		/// GetMessageWidth widens the board and its assumed characters per line on each step, and
		/// heightStep is also the height given to each text row.
		/// </summary>
		private const int standardPnlWidth = 50;
		private const int bigPnlWidth = 800;
		private const int bigPnlHeight = 600;
		private const int frmComponentsHeight = 34;
		private const int widthStep = 35;
		private const int heightStep = 15;
		private const int charStep = 4;
		// Misc variables
		private string cmdName_Ok = "";
		/// <summary>
		/// Button captions, filled by InitTextes from LocalizationManager; the Show methods copy
		/// them into button text and tooltips, so Init must run before any Show method for buttons
		/// to carry localized text.
		/// </summary>
		private string cmdName_Cancel = "";
		private string cmdName_Force = "";
		private string cmdName_Retry = "";
		private string cmdName_Yes = "";
		private string cmdName_No = "";
		private string cmdName_Ignore = "";
		private string cmdName_Abort = "";
		private string cmdName_CopyContent = "";
		private string cmdName_LogLink = "";
		private string cmdName_CreateLink = "";
		private string cmdName_CreateCopy = "";
		/// <summary>
		/// Height of grpCommands, captured in Init. ResizePnlBoard subtracts it from the usable
		/// height and adds it back into the form height, and it stays 0 if Init was never called.
		/// </summary>
		private int cmdPanelHeight;
		/// <summary>
		/// Row length, in characters, beyond which a row counts as lengthy. GetMessageWidth adds 4
		/// for each 35-pixel widening, and nothing here lowers it again, so a second message on the
		/// same form starts from the widened value.
		/// </summary>
		private int charsPerLine = 55;
		// Defined results
		private string resultName = "";
		private string resultRequestedName = "";
        private List<GigaTouch.Localization.GigaTouchLanguageReference> resultGigaLanguages;
        private string resultPath = "";
        /// <summary>
        /// resultFormat starts as txt and resultTriadId as -1; these are what the properties return
        /// until a value is assigned.
        /// </summary>
        private GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat resultFormat = GigaTouch.GTGlobal.ImportExportManager.ImportExportFormat.txt;
        private int resultTriadId = -1;
        private System.Data.DataSet resultDataSet;
        private bool resultNewTriadId;
        private List<DoubleStringAndBool> resultBoolOptions;
		private List<BannerMessage> resultTextOptions;
        private List<List<DoubleStringAndBool>> resultTabbedBoolOptions;
        private List<List<BannerMessage>> resultTabbedTextOptions;
        private RssFeedSettings resultRssSettings;
        private bool resultUseFS;
        private GigaTouch.Editors.editorPlaylists.PlaylistType resultPlaylistType;
		private GigaTouch.XmlConversion.XmlPlaylists_Media resultPlaylistFile;
		private string resultSpecificExport = "";
		private string resultRootPath = "";
		private ImportLocation resultImportLocation;
		private ExportLocation resultExportLocation;
		private string resultMMIPath = "";
		private string resultStringsPath = "";
		private int resultLanguageId;
		private string resultLanguageName = "";
		private string resultDestination = "";
		private WorkbookFormat resultExcelFormat;
		/// <summary>
		/// The configuration indexes start at -1, outside any valid list index, until a value is
		/// assigned.
		/// </summary>
		private int resultProjectIndexInConfiguration = -1;
		private int resultMenuIndexInConfiguration = -1;
		private MenuType resultMenuType;
		private int resultMMIIndexInConfiguration = -1;
		private int resultLanguageIndexInConfiguration = -1;
		private XmlGlobal_Font resultFont;
		private bool resultOption;
		private MenuType resultMenuTypeInConfiguration;
		private GigaTouch.ConfigurationFile.MenuConfigurationXml resultMenu;
		private GigaTouch.ConfigurationFile.ProjectConfigurationXml resultProject;
		private List<ProjectLanguageInfo> resultProjectLanguages;
		private GigaTouch.ReviewPanel.ReviewFiles resultItemsToSend;
		private int resultButtonLanguageId;
		private int resultSelectionNameId;
		private int resultBrandId;
		private int resultMainId;
		private int resultMessageId;
		private bool resultEnabled;
		/// <summary>
		/// Both sync flags also start at -1 rather than the int default of 0.
		/// </summary>
		private int resultSyncFlag_Prod = -1;
		private int resultSyncFlag_Cat = -1;
		private RepositoryNode resultNode;
		private PackageFormat resultPackageFormat;
		private List<DatabaseIssue> resultIssues;
        private bool resultAtLeastAnAction;
        private bool resultShowInactiveIssues;
        private bool resultSettingsEdited;
		private bool resultPicturesEdited;
		private bool resultMessagesEdited;
		private bool resultPricesEdited;
		private bool resultPriceLinesEdited;
		private bool resultLinksEdited;
		private bool resultTimeBandsEdited;
		private GigaTouchGlobal.DatabaseElementOrder resultOrder;
		private bool resultEnabledEdited;
		private bool resultTextOffsetEdited;
		private bool resultAtLEastATextValuesEdited;
		private bool resultPictureOffsetEdited;
		private bool resultAtLEastAPictureFileEdited;
		private bool resultAtLEastADisabledPictureFileEdited;
		private bool resultBrandOffsetEdited;
		private bool resultAtLEastABrandFileEdited;
		private string resultCode = "";
		// Defined form size enum;
		private FormSizeMode autosizeForm;
		/// <summary>
		/// Three quarters of the parent's size, stored by SetFormSize, and 0 by 0 until then.
		/// ResizePnlBoard takes its height as the ceiling for adaptToContent and maximized boards
		/// and its width for maximized, and GetMessageWidth stops widening near its width.
		/// autosizeForm, set by each Show method before resizing, selects the case in
		/// ResizePnlBoard.
		/// </summary>
		private Size parentSize;
		private Point parentPosition;
		// Instantiated panels
		private MessagePopup msgPop;
		/// <summary>
		/// ShowMessage, ShowPicture and ShowResults each put a new instance in msgPop, picPop or
		/// resPop and add it to pnlBoard, docked to fill it.
		/// </summary>
		private PicturePopup picPop;
		private QuestionPopup qstPop;
		private TextRequestPopup reqPop;
		private LanguagePopup lanPop;
		private TriadRequestPopup selPop;
		private RegistrationPopup regPop;
		private AboutPopup aboPop;
		private OptionsPopup optPop;
        private RssSettingsPopup rssPop;
        private TabbedOptionsPopup tabPop;
        private PackagesBrowserPopup pabPop;
		private ResultPopup resPop;
		private NetworkConnectionPopup ethPop;
		private PlaylistSourceChoicePopup pscPop;
		private PlaylistStepLanguageSelectionPopup pslPop;
		private PictureLanguageSelectionPopup plsPop;
		private PlaylistFileGetPopup pfgPop;
		private StringPreparationPopup sprPop;
		private MenuPreparationPopup mprPop;
		private FontPopup fntPop;
		private TestFileSendPopup tfsPop;
		private ImportSourceChoicePopup iscPop;
		private ExportDestinationChoicePopup edcPop;
		private ExportPackageBuildPopup epbPop;
		private ChangeButtonLanguagePopup cblPop;
		private ChangeSelectionNameIdPopup csnPop;
		private ChangeBrandPopup cbrPop;
		private EditCantoCategoryPopup eccPop;
		private EditBatteryPromotionPopup ebpPop;
		private ChangeLogPopup clpPop;
		private EditProductPopup eProdPop;
		private EditCategoryPopup eCatPop;
		private EditPromotionPopup ePromPop;
		private EditTimebandPopup eTimePop;
		private EditPlanogramPopup ePlanPop;
		private EditPositionPopup ePosPop;
		private SyncDbPopup sdbPop;
		private DatabaseIssuesPopup dbiPop;
		private SynchronizationElementsPopup syePop;
		private DatabaseElementOrderPopup deoPop;
		// Form components
		private System.ComponentModel.IContainer components;
		private UltraButton cmdNegative;
		private UltraButton cmdCancel;
		private UltraButton cmdPositive;
		private Panel pnlBoard;
		private UltraButton cmdRetry;
		private UltraToolTipManager ultraToolTipManager1;
		private UltraCheckEditor chkOption;
		private UltraButton cmdCopyContent;
		private UltraButton cmdLogLink;
		private UltraButton cmdForce;
		private UltraPanel grpCommands;
		private UltraButton cmdCreateCopy;
		private UltraButton cmdCreateLink;
		#endregion

		#region public methods
		/// <summary>
		/// Only builds the designer controls; Init and SetFormSize still have to be called before a
		/// Show method, since sizing and captions depend on them.
		/// </summary>
		public frmPopup() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Records the command strip height first, outside the try, then loads captions, applies
		/// colors, hides and clears the option check box and resets DialogResult to None. Any
		/// exception goes to WriteException and its return code becomes the result.
		/// </summary>
		public RetCodes Init() {
			RetCodes retVal = RetCodes.Ok;
			cmdPanelHeight = grpCommands.Height;
			try {
				// Init language
				InitTextes();
				// Init colors
				InitColors();
				// Init options
				chkOption.Text = "";
				chkOption.Visible = false;
				// Init result
				this.DialogResult = DialogResult.None;
			} catch(Exception ex) {
				retVal = WriteException(ex);
			}
			return retVal;
		}
		/// <summary>
		/// Shows the check box with the given caption and initial state; GetOptionValue reads it
		/// back. Init hides it again, so call this after Init.
		/// </summary>
		public RetCodes AddOptionBox(string optionText, bool optionDefaultValue) {
			RetCodes retVal = RetCodes.Ok;
			try {
				chkOption.Visible = true;
				chkOption.Checked = optionDefaultValue;
				chkOption.Text = optionText;
			} catch(Exception ex) {
				retVal = WriteException(ex);
			}
			return retVal;
		}
		public bool GetOptionValue() {
			return chkOption.Checked;
		}
		/// <summary>
		/// Loads every button caption by key; it only fills fields, so a button's text changes only
		/// when a Show method next assigns it.
		/// </summary>
		public void InitTextes() {
			cmdName_Ok = LocalizationManager.GetString("cmdName_Ok");
			cmdName_Force = LocalizationManager.GetString("cmdName_Force");
			cmdName_Cancel = LocalizationManager.GetString("cmdName_Cancel");
			cmdName_Retry = LocalizationManager.GetString("cmdName_Retry");
			cmdName_Yes = LocalizationManager.GetString("cmdName_Yes");
			cmdName_No = LocalizationManager.GetString("cmdName_No");
			cmdName_Ignore = LocalizationManager.GetString("cmdName_Ignore");
			cmdName_Abort = LocalizationManager.GetString("cmdName_Abort");
			cmdName_CopyContent = LocalizationManager.GetString("cmdName_CopyContent");
			cmdName_LogLink = LocalizationManager.GetString("cmdName_LogLink");
			cmdName_CreateLink = LocalizationManager.GetString("cmdName_CreateLink");
			cmdName_CreateCopy = LocalizationManager.GetString("cmdName_CreateCopy");
		}
		/// <summary>
		/// Paints the command strip with a vertical gradient from the global standard colors, then
		/// passes each button and the option check box through the global standardizers in turn.
		/// Each step runs only while every earlier one returned Ok, so the first failing code is
		/// returned and later controls are skipped. Exceptions are not caught here; Init wraps this
		/// call.
		/// </summary>
		public RetCodes InitColors() {
			RetCodes retVal = RetCodes.Ok;
			grpCommands.Appearance.BackGradientStyle = GradientStyle.Vertical;
			grpCommands.Appearance.ForeColor = colorFore_Standard_Available;
			grpCommands.Appearance.BackColor = colorBack2_Standard_Available;
			grpCommands.Appearance.BackColor2 = colorBack1_Standard_Available;
			grpCommands.Appearance.BorderColor = colorBorder1_Standard_Available;
			grpCommands.Appearance.BorderColor2 = colorBorder2_Standard_Available;
			// Standardize buttons
				retVal = StandardizeButton(ref cmdCancel, StandardButtonType.ImageAndText);
			if(retVal == RetCodes.Ok) {
				retVal = StandardizeButton(ref cmdCopyContent, StandardButtonType.ImageAndText);
			}
			if(retVal == RetCodes.Ok) {
				retVal = StandardizeButton(ref cmdForce, StandardButtonType.ImageAndText);
			}
			if(retVal == RetCodes.Ok) {
				retVal = StandardizeButton(ref cmdLogLink, StandardButtonType.ImageAndText);
			}
			if(retVal == RetCodes.Ok) {
				retVal = StandardizeButton(ref cmdNegative, StandardButtonType.ImageAndText);
			}
			if(retVal == RetCodes.Ok) {
				retVal = StandardizeButton(ref cmdPositive, StandardButtonType.ImageAndText);
			}
			if(retVal == RetCodes.Ok) {
				retVal = StandardizeButton(ref cmdRetry, StandardButtonType.ImageAndText);
			}
			// Standardize checkboxes
			if(retVal == RetCodes.Ok) {
				retVal = StandardizeCheckBox(ref chkOption, ContentAlignment.MiddleLeft, false, false);
			}
			return retVal;
		}

		/// <summary>
		/// The math is done in decimal and Convert.ToInt32 rounds halves to the even integer: a
		/// 1366 by 768 parent gives 1024.5, stored as 1024, by 576.
		/// </summary>
		public void SetFormSize(Size pParentSize, Point pParentPosition) {
			parentSize = new Size(Convert.ToInt32(pParentSize.Width * (decimal)3.0 / (decimal)4.0), Convert.ToInt32(pParentSize.Height * (decimal)3.0 / (decimal)4.0));
			parentPosition = pParentPosition;
		}

		/// <summary>
		/// Passes the standard 50 by 200 size; every mode except custom and adaptToContent replaces
		/// it anyway.
		/// </summary>
		private void ResizePnlBoard() {
			ResizePnlBoard(standardPnlWidth, standardPnlHeight);
		}
		/// <summary>
		/// Turns a requested board size into final form and board sizes by autosizeForm. The usable
		/// height is the stored parent height minus the command strip and frmComponentsHeight;
		/// adaptToContent keeps the width but caps the height there, maximized fills that height
		/// and the parent width less 5, bigSize and standardSize ignore the arguments, and custom
		/// keeps both. Example: a stored 1024 by 576 parent and a 60-pixel strip give a cap of 482,
		/// so a 500-high request gets a 497-pixel board and a 591-pixel form.
		/// </summary>
		private void ResizePnlBoard(int width, int height) {
			int totFrmHeight = parentSize.Height - cmdPanelHeight - frmComponentsHeight;
			switch(autosizeForm) {
				case FormSizeMode.adaptToContent:
					if(height > totFrmHeight) {
						height = totFrmHeight;
					}
					break;
				case FormSizeMode.bigSize:
					width = bigPnlWidth;
					height = bigPnlHeight;
					break;
				case FormSizeMode.maximized:
					width = parentSize.Width - 5;
					height = totFrmHeight;
					break;
				case FormSizeMode.standardSize:
				default:
					width = standardPnlWidth;
					height = standardPnlHeight;
					break;
				// custom sits after default but is still matched by its own label; only values
				// without a label take the default branch.
				case FormSizeMode.custom:
					break;
			}
			// Windows Forms holds a form to its MinimumSize (412 wide, from the designer); Mono does
			// not: a short question was 80 wide and showed only its first button.
			this.Width = Math.Max(width, MinimumSize.Width);
			// heightStep is added to both the form and the board, so the board ends 15 pixels
			// taller than the requested or capped height.
			this.Height = height + cmdPanelHeight + frmComponentsHeight + heightStep;
			pnlBoard.Height = height + heightStep;
		}
		/// <summary>
		/// Starts at 50 pixels and, while any row is longer than charsPerLine, adds 35 pixels and 4
		/// characters per line, stopping once no row is too long or the next width would reach the
		/// stored parent width less 5. It returns the width plus 30 and leaves charsPerLine raised.
		/// Example: one 100-character row and a wide enough parent take 12 steps, to 103 characters
		/// and 470 pixels, so 500 is returned. With parentSize still 0 by 0 the loop never runs.
		/// </summary>
		private int GetMessageWidth(string pMessage) {
			int width = standardPnlWidth;
			while(GetLengthyRowCount(pMessage) > 0 && (width + widthStep) < (parentSize.Width - 5)) {
				width += widthStep;
				charsPerLine += charStep;
			}
			return 30 + width;
		}
		/// <summary>
		/// Height is 50 plus 15 pixels per row, per lengthy row and for one extra row: after the
		/// 100-character example widens charsPerLine to 103, that row counts once and not as
		/// lengthy, giving 50 + 2 * 15 = 80.
		/// </summary>
		private int GetMessageHeight(string pMessage) {
			int rowCount = GetRowCount(pMessage);
			int lengthyRowCount = GetLengthyRowCount(pMessage);
			return standardPnlWidth + ((rowCount + lengthyRowCount + 1) * heightStep);
		}
		/// <summary>
		/// A row over charsPerLine counts twice: a 2-character row, a newline and a 60-character
		/// row give 2 + 1 = 3 at the starting limit of 55.
		/// </summary>
		private int GetTotalRowCount(string pMessage) {
			string[] delimiters = new string[] { Environment.NewLine };
			string[] rows = pMessage.Split(delimiters, StringSplitOptions.None);
			return GetRowCount(rows) + GetLengthyRowCount(rows);
		}
		private int GetRowCount(string pMessage) {
			// Rows come only from splitting on Environment.NewLine with empty entries kept, so an
			// empty message is one row, a trailing newline adds an empty row, and breaks in
			// another newline convention do not start a row.
			string[] delimiters = new string[] { Environment.NewLine };
			string[] rows = pMessage.Split(delimiters, StringSplitOptions.None);
			return GetRowCount(rows);
		}
		private int GetLengthyRowCount(string pMessage) {
			string[] delimiters = new string[] { Environment.NewLine };
			string[] rows = pMessage.Split(delimiters, StringSplitOptions.None);
			return GetLengthyRowCount(rows);
		}
		private int GetRowCount(string[] rows) {
			return rows.Length;
		}
		/// <summary>
		/// Only rows strictly longer than charsPerLine count; a 55-character row at the starting
		/// limit does not.
		/// </summary>
		private int GetLengthyRowCount(string[] rows) {
			int max = 0;
			foreach(string row in rows) {
				if(row.Length > charsPerLine) {
					max++;
				}
			}
			return max;
		}

		/// <summary>
		/// Shows a message box
		/// </summary>
		public RetCodes ShowMessage(string pTitle, string pMessage, bool pEmergency) {
			// Sizes the board to the text, clears the window caption and hands title and message
			// to a new MessagePopup. Only when its Init returns Ok is the popup docked in and the
			// buttons set to OK and Copy content; any other code is returned without adding it,
			// and exceptions become WriteException's return code.
			RetCodes retVal = RetCodes.Ok;
			autosizeForm = FormSizeMode.adaptToContent;
			this.Text = "";
			try {
				CloseEditorsAndSaveResults(false);
				// Width must come first: arguments are evaluated left to right, and
				// GetMessageWidth raises charsPerLine, which GetMessageHeight then uses for its
				// lengthy-row count.
				ResizePnlBoard(GetMessageWidth(pMessage), GetMessageHeight(pMessage));
				msgPop = new MessagePopup();
				retVal = msgPop.Init(pTitle, pMessage);
				if(retVal == RetCodes.Ok) {
					// Emergency messages switch the board and the strip's second gradient color to
					// the error palette and make the OK and Copy content buttons transparent.
					if(pEmergency) {
						pnlBoard.BackColor = colorBack1_Error_Available;
						cmdPositive.Appearance.BackColor = Color.Transparent;
						cmdCopyContent.Appearance.BackColor = Color.Transparent;
						grpCommands.Appearance.BackColor2 = colorBack2_Error_Available;
					}
					msgPop.Dock = DockStyle.Fill;
					pnlBoard.Controls.Add(msgPop);
					cmdForce.Visible = false;
					cmdPositive.Visible = true;
					cmdCancel.Visible = false;
					cmdNegative.Visible = false;
					cmdRetry.Visible = false;
					cmdCopyContent.Visible = true;
					cmdCreateLink.Visible = false;
					cmdCreateCopy.Visible = false;
					// With DialogResult set on the button, pressing it closes a modally shown form
					// with OK.
					cmdPositive.DialogResult = DialogResult.OK;
					cmdPositive.Text = cmdName_Ok;
					ultraToolTipManager1.SetUltraToolTip(
							cmdPositive,
							new UltraToolTipInfo(cmdName_Ok, ToolTipImage.Info, "", DefaultableBoolean.True)
					);
					cmdCopyContent.Text = cmdName_CopyContent;
					ultraToolTipManager1.SetUltraToolTip(
							cmdCopyContent,
							new UltraToolTipInfo(cmdName_CopyContent, ToolTipImage.Info, "", DefaultableBoolean.True)
					);
					// The log link appears only when the upper-cased text contains LOG with a
					// space on each side: see the log file matches, while see log. or logs do not,
					// nor does LOG at the very start or end of the text.
					if(pMessage.ToUpperInvariant().Contains(" LOG ")) {
						cmdLogLink.Visible = true;
						cmdLogLink.Text = cmdName_LogLink;
						ultraToolTipManager1.SetUltraToolTip(
								cmdLogLink,
								new UltraToolTipInfo(cmdName_LogLink, ToolTipImage.Info, "", DefaultableBoolean.True)
						);
					} else {
						cmdLogLink.Visible = false;
					}
				}
			} catch(Exception ex) {
				retVal = WriteException(ex);
			}
			return retVal;
		}

		/// <summary>
		/// Shows a picture box
		/// </summary>
		public RetCodes ShowPicture(string pTitle, Image pPicture) {
			// custom mode keeps the requested 800 by 700 board rather than capping it by the
			// parent height, so the form is 700 plus the command strip, 34 and 15 high. Only OK is
			// shown and the log link is hidden.
			RetCodes retVal = RetCodes.Ok;
			autosizeForm = FormSizeMode.custom;
			this.Text = "";
			try {
				CloseEditorsAndSaveResults(false);
				ResizePnlBoard(bigPnlWidth, 700);
				picPop = new PicturePopup();
				retVal = picPop.Init(pTitle, pPicture);
				if(retVal == RetCodes.Ok) {
					picPop.Dock = DockStyle.Fill;
					pnlBoard.Controls.Add(picPop);
					cmdForce.Visible = false;
					cmdPositive.Visible = true;
					cmdCancel.Visible = false;
					cmdNegative.Visible = false;
					cmdRetry.Visible = false;
					cmdCopyContent.Visible = false;
					cmdCreateLink.Visible = false;
					cmdCreateCopy.Visible = false;
					cmdPositive.DialogResult = DialogResult.OK;
					cmdPositive.Text = cmdName_Ok;
					ultraToolTipManager1.SetUltraToolTip(
							cmdPositive,
							new UltraToolTipInfo(cmdName_Ok, ToolTipImage.Info, "", DefaultableBoolean.True)
					);
					cmdLogLink.Visible = false;
				}
			} catch(Exception ex) {
				retVal = WriteException(ex);
			}
			return retVal;
		}

		/// <summary>
		/// Shows a test results box
		/// </summary>
		public RetCodes ShowResults(string pTitle, List<TestResult> pResults) {
			// bigSize mode makes ResizePnlBoard ignore the standard arguments and use 800 by 600.
			// The buttons match ShowMessage, but the log link always ends visible: it is hidden
			// with the other buttons and shown again afterwards, and the later assignment wins.
			RetCodes retVal = RetCodes.Ok;
			autosizeForm = FormSizeMode.bigSize;
			this.Text = "";
			try {
				CloseEditorsAndSaveResults(false);
				ResizePnlBoard();
				resPop = new ResultPopup();
				retVal = resPop.Init(pTitle, pResults);
				if(retVal == RetCodes.Ok) {
					resPop.Dock = DockStyle.Fill;
					pnlBoard.Controls.Add(resPop);
					cmdForce.Visible = false;
					cmdPositive.Visible = true;
					cmdCancel.Visible = false;
					cmdNegative.Visible = false;
					cmdRetry.Visible = false;
					cmdCopyContent.Visible = true;
					cmdLogLink.Visible = false;
					cmdCreateLink.Visible = false;
					cmdCreateCopy.Visible = false;
					cmdPositive.DialogResult = DialogResult.OK;
					cmdPositive.Text = cmdName_Ok;
					ultraToolTipManager1.SetUltraToolTip(
							cmdPositive,
							new UltraToolTipInfo(cmdName_Ok, ToolTipImage.Info, "", DefaultableBoolean.True)
					);
					cmdCopyContent.Text = cmdName_CopyContent;
					ultraToolTipManager1.SetUltraToolTip(
							cmdCopyContent,
							new UltraToolTipInfo(cmdName_CopyContent, ToolTipImage.Info, "", DefaultableBoolean.True)
					);
					cmdLogLink.Visible = true;
					cmdLogLink.Text = cmdName_LogLink;
					ultraToolTipManager1.SetUltraToolTip(
							cmdLogLink,
							new UltraToolTipInfo(cmdName_LogLink, ToolTipImage.Info, "", DefaultableBoolean.True)
					);
				}
			} catch(Exception ex) {
				retVal = WriteException(ex);
			}
			return retVal;
		}
		#endregion
	}
}
