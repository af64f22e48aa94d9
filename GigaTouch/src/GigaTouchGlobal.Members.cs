using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;

using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.Package;
using GigaTouch.ReviewPanel;
using GigaTouch.WaitBar;

namespace GigaTouch
{
    /// <summary>
    /// State and helpers shared by the whole program: the open package and database, the
    /// default strings and colours, logging, the wait bar and the small conversions every
    /// module uses. Enums are in GigaTouchGlobal.Enums.cs, icons in GigaTouchGlobal.Icons.cs.
    /// </summary>
    public static partial class GigaTouchGlobal
    {
        #region "Names and folders"
        public const string GTAppName = "GigaTouch";
        /// <summary>
        /// Folder under PathManager.ResourceFilesPath that holds the xsd schemas.
        /// </summary>
        public const string XsdSchemasFolderName = "XsdSchemas";
        public const string GTRepositoryBackupFilter = "GigaTouch repository backup (*.gtr)|*.gtr";
        public const string GTDatabaseBackupFilter = "GigaTouch database backup (*.gtd)|*.gtd";

        public static string HourglassFullFileName_Start { get { return HourglassFullFileName("Start"); } }
        public static string HourglassFullFileName_Few { get { return HourglassFullFileName("Few"); } }
        public static string HourglassFullFileName_Mid { get { return HourglassFullFileName("Mid"); } }
        public static string HourglassFullFileName_Much { get { return HourglassFullFileName("Much"); } }
        public static string HourglassFullFileName_End { get { return HourglassFullFileName("End"); } }
        public static string HourglassFullFileName_45 { get { return HourglassFullFileName("45"); } }
        public static string HourglassFullFileName_90 { get { return HourglassFullFileName("90"); } }
        public static string HourglassFullFileName_135 { get { return HourglassFullFileName("135"); } }

        /// <summary>
        /// Frames of the wait bar's hourglass are Hourglass_Start.png, Hourglass_45.png, ... in
        /// the HourglassPictures folder of the resource files folder, where Program extracts them.
        /// </summary>
        private static string HourglassFullFileName(string pFrame)
        {
            return PathManager.ResourceFilesPath + "\\" + "HourglassPictures\\Hourglass_" + pFrame + ".png";
        }
        #endregion

        #region "Versions"
        /// <summary>
        /// Version given to a structure when nothing else is known (0.0.0).
        /// </summary>
        public static FlexibleVersion DefaultValue_Version
        {
            get { return new FlexibleVersion(0, 0, "0"); }
        }
        /// <summary>
        /// The lowest version that carries meaning: versions below it are not compared.
        /// </summary>
        public static FlexibleVersion DefaultValue_SignificativeVersion
        {
            get { return new FlexibleVersion(0, 0, "1"); }
        }
        #endregion

        #region "Default strings (set by LocalizationManager at each language change)"
        public static string DefaultString_Problem = "Problem";
        public static string DefaultString_Solution = "Solution";
        public static string DefaultString_None = "None";
        public static string DefaultString_English = "English";
        public static string DefaultString_Italian = "Italian";
        public static string DefaultString_French = "French";
        public static string DefaultString_Spanish = "Spanish";
        public static string DefaultString_Portoguese = "Portuguese";
        public static string DefaultString_Deutch = "German";
        #endregion

        #region "Colours"
        public static Color colorFore_Header = Color.MidnightBlue;
        public static Color colorFore_Standard_Available = Color.MidnightBlue;
        public static Color colorFore_Standard_Highlighted = Color.MidnightBlue;
        public static Color colorFore_Standard_Selected = SystemColors.HighlightText;
        public static Color colorFore_Selected_Available = SystemColors.HighlightText;
        public static Color colorFore_Confirmed_Available = Color.DarkGreen;
        public static Color colorFore_Warning_Available = Color.DarkOrange;
        public static Color colorFore_Error_Available = Color.DarkRed;
        public static Color colorFore_Inactive_Available = SystemColors.GrayText;
        public static Color colorFore_None_Disabled = SystemColors.GrayText;
        public static Color colorFore_None_DisabledSelected = Color.LightGray;
        public static Color colorFore_Edit_Valid = Color.MidnightBlue;
        public static Color colorFore_Edit_Invalid = Color.Red;

        public static Color colorBack1_Standard_Available = SystemColors.Window;
        public static Color colorBack2_Standard_Available = Color.Lavender;
        public static Color colorBack1_Standard_Highlighted = Color.Lavender;
        public static Color colorBack2_Standard_Highlighted = Color.LightSteelBlue;
        public static Color colorBack1_Standard_Selected = Color.SteelBlue;
        public static Color colorBack2_Standard_Selected = Color.RoyalBlue;
        public static Color colorBack1_Selected_Available = Color.SteelBlue;
        public static Color colorBack2_Selected_Available = Color.RoyalBlue;
        public static Color colorBack1_Confirmed_Available = Color.Honeydew;
        public static Color colorBack2_Confirmed_Available = Color.PaleGreen;
        public static Color colorBack1_Warning_Available = Color.LightYellow;
        public static Color colorBack2_Warning_Available = Color.Khaki;
        public static Color colorBack1_Error_Available = Color.MistyRose;
        public static Color colorBack2_Error_Available = Color.LightPink;
        public static Color colorBack1_Inactive_Available = Color.WhiteSmoke;
        public static Color colorBack2_Inactive_Available = Color.Gainsboro;
        public static Color colorBack1_None_Disabled = SystemColors.Control;
        public static Color colorBack2_None_Disabled = SystemColors.ControlDark;
        public static Color colorBack1_Edit_Available = Color.LightYellow;
        public static Color colorBack1_Empty_None = Color.Transparent;

        public static Color colorBorder1_Standard_Available = Color.LightSteelBlue;
        public static Color colorBorder2_Standard_Available = Color.SteelBlue;
        public static Color colorBorder1_Confirmed_Available = Color.PaleGreen;
        public static Color colorBorder2_Confirmed_Available = Color.DarkGreen;
        public static Color colorBorder1_Warning_Available = Color.Khaki;
        public static Color colorBorder2_Warning_Available = Color.DarkOrange;

        public static Color TextColor = Color.MidnightBlue;
        public static Color TextColor2 = SystemColors.GrayText;
        public static Color SelectedColor = Color.SteelBlue;
        public static Color SelectedColor2 = Color.LightSteelBlue;
        public static Color MouseOverColor = Color.Orange;
        public static Color MouseOverColor2 = Color.Gold;
        public static Color LoadingColor = Color.Gainsboro;
        public static Color LoadingColor2 = Color.WhiteSmoke;

        public static Color PlayListStepStatusColor_Empty = Color.WhiteSmoke;
        public static Color PlayListStepStatusColor_Configured = Color.LightSteelBlue;
        public static Color PlayListStepStatusColor_Selected = Color.SteelBlue;
        public static Color PlayListStepStatusColor_Previewing = Color.Orange;

        // Borders drawn around the objects of the screen previewer (WPF). Properties, not fields:
        // a static field of a WPF type would make this whole class fail to load where WPF is
        // missing (Mono), while a property is only resolved when the previewer reads it.
        public static System.Windows.Media.Brush SelectedBrush { get { return new System.Windows.Media.SolidColorBrush(ConversionManager.ToMediaColor(SelectedColor)); } }
        public static System.Windows.Media.Brush MouseOverBrush { get { return new System.Windows.Media.SolidColorBrush(ConversionManager.ToMediaColor(MouseOverColor)); } }
        public static System.Windows.Media.Brush DragOverBrush { get { return new System.Windows.Media.SolidColorBrush(ConversionManager.ToMediaColor(Color.LimeGreen)); } }
        #endregion

        #region "Program state"
        /// <summary>
        /// Package (MMI, database, planogram, playlist) open in the editors.
        /// </summary>
        public static GigaTouch.Package.Package CurrentPackage = null;
        /// <summary>
        /// The local products database open in the database editor.
        /// </summary>
        public static GigaTouch.DatabaseGT.DatabaseGT LocalDatabase = null;
        public static RepositoryMap CurrentRepositoryMap = null;
        public static RepositoryNode CurrentRepositoryNode = null;
        public static ReviewManager reviewPanelManager = new ReviewManager();

        /// <summary>
        /// Set when a memory optimization found the process close to its memory limit; the
        /// main form shows the message once and clears OutOfMemoryShown to show it again.
        /// </summary>
        public static bool OutOfMemoryApproaching = false;
        public static bool OutOfMemoryShown = false;
        /// <summary>
        /// Working set above which the program warns that memory is running out (1.2 GB: a 32
        /// bit process can't go much further).
        /// </summary>
        private const long OutOfMemoryThreshold = 1200L * 1024L * 1024L;

        private static WaitBarManager waitBarManager = new WaitBarManager();
        #endregion

        #region "Logging"
        /// <summary>
        /// Writes the exception to the program log and gives back RetCodes.Exception, so callers
        /// can write ret = GigaTouchGlobal.WriteException(ex).
        /// </summary>
        public static RetCodes WriteException(Exception ex)
        {
            try
            {
                if (Program.Log != null)
                {
                    Program.Log.WriteException("", ex);
                }
                else
                {
                    Debug.WriteLine(ex.ToString());
                }
            }
            catch
            {
                // The log itself failed: nothing more can be done.
            }
            return RetCodes.Exception;
        }

        public static void WriteLog(string pText)
        {
            try
            {
                if (Program.Log != null)
                {
                    Program.Log.Write(pText);
                }
                else
                {
                    Debug.WriteLine(pText);
                }
            }
            catch
            {
                // The log itself failed: nothing more can be done.
            }
        }
        #endregion

        #region "Result codes to text"
        /// <summary>
        /// Localized description of a result code. The resource key is "RetCodes_" plus the
        /// member name; a code with no text gives its name.
        /// </summary>
        public static string RetCodesToString(RetCodes pRetCode)
        {
            return LocalizedOrName("RetCodes_" + pRetCode.ToString(), pRetCode.ToString());
        }

        /// <summary>
        /// Localized hint on what to do after a result code ("RetCodesSolution_" plus the member
        /// name); a code with no hint gives DefaultString_None.
        /// </summary>
        public static string RetCodesToSolution(RetCodes pRetCode)
        {
            return LocalizedOrName("RetCodesSolution_" + pRetCode.ToString(), DefaultString_None);
        }

        public static string ApplicationResultToString(ApplicationResult pResult)
        {
            return LocalizedOrName("ApplicationResult_" + pResult.ToString(), pResult.ToString());
        }

        public static string DatabaseElementStatusToString(DatabaseElementStatus pStatus)
        {
            return pStatus.ToString();
        }

        /// <summary>
        /// Inverse of DatabaseElementStatusToString; an unknown text gives Unknown.
        /// </summary>
        public static DatabaseElementStatus DatabaseElementStatusFromString(string pStatus)
        {
            DatabaseElementStatus ret = DatabaseElementStatus.Unknown;
            if (!Enum.TryParse<DatabaseElementStatus>(pStatus, out ret))
            {
                ret = DatabaseElementStatus.Unknown;
            }
            return ret;
        }

        public static string PlaylistTypeToString(GigaTouch.Editors.editorPlaylists.PlaylistType pType)
        {
            return LocalizedOrName("PlaylistType_" + pType.ToString(), pType.ToString());
        }

        private static string LocalizedOrName(string pKey, string pFallback)
        {
            string ret = null;
            try
            {
                ret = LocalizationManager.GetString(pKey);
            }
            catch (Exception)
            {
                ret = null;
            }
            if (String.IsNullOrEmpty(ret))
            {
                ret = pFallback;
            }
            return ret;
        }
        #endregion

        #region "Wait bar"
        public static RetCodes BeginWaiting(string pTitle, string pMessage, bool pAbortableOperation)
        {
            // Every operation that opens the wait bar starts with no cancel request pending.
            Program.CancelOperationRequested = false;
            // Mono has no WPF, which the wait bar's window hosts: outside Windows no wait bar is shown.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return RetCodes.Ok;
            return waitBarManager.BeginWaiting(pTitle, pMessage, pAbortableOperation);
        }

        public static RetCodes BeginWaiting(string pTitle, string pMessage, bool pAbortableOperation, out bool pWasOpen)
        {
            Program.CancelOperationRequested = false;
            pWasOpen = false;
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return RetCodes.Ok;
            return waitBarManager.BeginWaiting(pTitle, pMessage, pAbortableOperation, out pWasOpen);
        }

        /// <summary>
        /// Wait bar that shows only a message: no title, and the operation cannot be aborted.
        /// </summary>
        public static RetCodes BeginWaiting(string pMessage)
        {
            return BeginWaiting("", pMessage, false);
        }

        public static RetCodes ContinueWaiting(string pMessage)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return RetCodes.Ok;
            return waitBarManager.ContinueWaiting(pMessage);
        }

        public static RetCodes EndWaiting()
        {
            return EndWaiting(IntPtr.Zero);
        }

        public static RetCodes EndWaiting(IntPtr pHandle)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return RetCodes.Ok;
            return waitBarManager.EndWaiting(pHandle);
        }

        public static RetCodes EndWaiting(IntPtr pHandle, bool pClosingApplication)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return RetCodes.Ok;
            return waitBarManager.EndWaiting(pHandle, pClosingApplication);
        }
        #endregion

        #region "Memory"
        public static void CallGarbageCollector()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Frees what can be freed and raises OutOfMemoryApproaching when the process is still
        /// close to its limit afterwards.
        /// </summary>
        public static RetCodes PerformMemoryOptimization()
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                CallGarbageCollector();
                using (Process current = Process.GetCurrentProcess())
                {
                    if (current.WorkingSet64 > OutOfMemoryThreshold)
                    {
                        OutOfMemoryApproaching = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        public static void ShowOutOfMemoryMessage()
        {
            try
            {
                if (OutOfMemoryApproaching && !OutOfMemoryShown)
                {
                    OutOfMemoryShown = true;
                    PopupManager.ShowMessagePopup(null, GTAppName, new List<string>() { LocalizationManager.GetString("OutOfMemoryApproaching") }, true);
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
        }
        #endregion

        #region "Text and list helpers"
        /// <summary>
        /// True for a text that parses as a number (integer or decimal, invariant culture).
        /// </summary>
        public static bool IsNumeric(string pValue)
        {
            double d;
            if (String.IsNullOrEmpty(pValue)) return false;
            return Double.TryParse(pValue, NumberStyles.Any, CultureInfo.InvariantCulture, out d);
        }

        public static bool IsBoolean(string pValue)
        {
            bool b;
            return Boolean.TryParse(pValue, out b);
        }

        public static bool IsIntoList(int pValue, List<int> pList)
        {
            return pList != null && pList.Contains(pValue);
        }

        public static bool IsIntoList<T>(T pValue, List<T> pList)
        {
            return pList != null && pList.Contains(pValue);
        }

        /// <summary>
        /// Splits a comma separated list of ids ("1,2,3"); empty items are skipped. With
        /// pDistinct an id is kept only once.
        /// </summary>
        public static List<int> SplitIds(string pIds, bool pDistinct)
        {
            List<int> ret = new List<int>();
            int id;
            if (pIds != null)
            {
                foreach (string item in pIds.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (Int32.TryParse(item.Trim(), out id))
                    {
                        if (!pDistinct || !ret.Contains(id))
                        {
                            ret.Add(id);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Adds pOffset to every id of the list: relative ids become absolute.
        /// </summary>
        public static List<int> AddOffset(List<int> pIds, int pOffset)
        {
            List<int> ret = null;
            if (pIds != null)
            {
                ret = pIds.Select(i => i + pOffset).ToList();
            }
            return ret;
        }

        /// <summary>
        /// The characters of a comma separated sequence ("1,0,1" gives '1','0','1'); a text with
        /// no comma gives its characters one by one.
        /// </summary>
        public static List<char> SplitChars(string pValue)
        {
            List<char> ret = new List<char>();
            if (pValue != null)
            {
                foreach (char c in pValue)
                {
                    if (c != ',' && !Char.IsWhiteSpace(c))
                    {
                        ret.Add(c);
                    }
                }
            }
            return ret;
        }

        public static string EscapeXmlChars(string pText)
        {
            if (pText == null) return null;
            return System.Security.SecurityElement.Escape(pText);
        }

        public static string UnescapeXmlChars(string pText)
        {
            if (pText == null) return null;
            return pText.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
        }

        /// <summary>
        /// Text reduced to plain ASCII: accents are dropped (è gives e) and other characters
        /// become '?' or, with pRemoveUnknown, are left out.
        /// </summary>
        public static string ToAscii(string pText, bool pRemoveUnknown)
        {
            StringBuilder sb = new StringBuilder();
            if (pText == null) return "";
            foreach (char c in pText.Normalize(NormalizationForm.FormD))
            {
                if (CharUnicodeInfo.GetUnicodeCategory(c) == UnicodeCategory.NonSpacingMark) continue;
                if (c < 128) sb.Append(c);
                else if (!pRemoveUnknown) sb.Append('?');
            }
            return sb.ToString();
        }

        /// <summary>
        /// A code is upper case ASCII letters, digits and '_' only: other characters are dropped
        /// and spaces become '_'.
        /// </summary>
        public static string ToCode(string pText)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in ToAscii(pText, true).ToUpperInvariant())
            {
                if ((c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '_') sb.Append(c);
                else if (c == ' ') sb.Append('_');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Copies the items of an anonymous list (List of a base type) into a List of pType, the
        /// type the items really have. The result is returned as IList, to be cast by the caller.
        /// </summary>
        public static IList ToNonAnonymousList<T>(List<T> pList, Type pType)
        {
            IList ret = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(pType));
            if (pList != null)
            {
                foreach (T item in pList)
                {
                    ret.Add(item);
                }
            }
            return ret;
        }

        public static string DescribeFont(Font pFont, Color pColor)
        {
            string ret = "";
            if (pFont != null)
            {
                ret = pFont.Name + ", " + pFont.SizeInPoints.ToString(CultureInfo.InvariantCulture) + "pt";
                if (pFont.Bold) ret += ", Bold";
                if (pFont.Italic) ret += ", Italic";
                if (pFont.Underline) ret += ", Underline";
                if (pFont.Strikeout) ret += ", Strikeout";
                ret += ", " + (pColor.IsNamedColor ? pColor.Name : "#" + pColor.R.ToString("X2") + pColor.G.ToString("X2") + pColor.B.ToString("X2"));
            }
            return ret;
        }

        /// <summary>
        /// Local IPv4 address of this computer ("127.0.0.1" when none is found).
        /// </summary>
        public static string GetIP()
        {
            string ret = "127.0.0.1";
            try
            {
                foreach (IPAddress ip in Dns.GetHostAddresses(Dns.GetHostName()))
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(ip))
                    {
                        ret = ip.ToString();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return ret;
        }
        #endregion

        #region "File formats"
        private static readonly string[] SupportedPictureFormats = { "png", "jpg", "jpeg", "bmp", "gif", "tif", "tiff" };
        private static readonly string[] SupportedAnimationFormats = { "gif", "mp4", "avi", "mpg", "mpeg", "mp2" };

        /// <summary>
        /// The extension may come with or without its dot, in any case.
        /// </summary>
        public static bool IsSupportedPictureFormat(string pExtension)
        {
            return SupportedPictureFormats.Contains(NormalizeExtension(pExtension));
        }

        public static bool IsSupportedAnimationFormat(string pExtension)
        {
            return SupportedAnimationFormats.Contains(NormalizeExtension(pExtension));
        }

        public static bool IsSupportedMMIFormat(string pExtension)
        {
            return NormalizeExtension(pExtension) == "bin";
        }

        private static string NormalizeExtension(string pExtension)
        {
            return (pExtension ?? "").Trim().TrimStart('.').ToLowerInvariant();
        }

        /// <summary>
        /// Picture formats the database accepts for product, category and promotion pictures.
        /// </summary>
        public static List<ImportExportManager.ImportExportFormat> AllowedDatabasePictureFormat()
        {
            return new List<ImportExportManager.ImportExportFormat>() { ImportExportManager.ImportExportFormat.png,
                                                                        ImportExportManager.ImportExportFormat.jpg,
                                                                        ImportExportManager.ImportExportFormat.jpeg,
                                                                        ImportExportManager.ImportExportFormat.bmp };
        }

        public static string GetExtensionFromFileFormat(Infragistics.Documents.Excel.WorkbookFormat pFormat)
        {
            return (pFormat == Infragistics.Documents.Excel.WorkbookFormat.Excel97To2003) ? "xls" : "xlsx";
        }

        /// <summary>
        /// Name of the picture of a selection in a state: "Sel" + triad id (3 digits) + state
        /// letter (E enabled, D disabled, S dispensing) + "." + extension.
        /// </summary>
        public static string BuildSelectionPictureName(int pTriadId, SelectionState pState, string pExtension)
        {
            string state = "";
            switch (pState)
            {
                case SelectionState.Enabled: state = "E"; break;
                case SelectionState.Disabled: state = "D"; break;
                case SelectionState.Dispensing: state = "S"; break;
            }
            return "Sel" + pTriadId.ToString("000") + state + "." + NormalizeExtension(pExtension);
        }

        /// <summary>
        /// Ok when the picture is as large as the box within the tolerance (0.2 = 20%) on both
        /// sides, otherwise FileTooLarge (or PictureNotFound for an empty size).
        /// </summary>
        public static RetCodes CheckSizes(int pBoxWidth, int pBoxHeight, float pTolerance, int pPictureWidth, int pPictureHeight)
        {
            RetCodes ret = RetCodes.Ok;
            if (pPictureWidth <= 0 || pPictureHeight <= 0)
            {
                ret = RetCodes.PictureNotFound;
            }
            else if (Math.Abs(pPictureWidth - pBoxWidth) > pBoxWidth * pTolerance || Math.Abs(pPictureHeight - pBoxHeight) > pBoxHeight * pTolerance)
            {
                ret = RetCodes.FileTooLarge;
            }
            return ret;
        }
        #endregion

        #region "Drag and drop of repository items"
        // While an item of the repository is dragged, its path carries this mark, so a drop on
        // the repository itself can be told from a drop coming from the file system.
        private const string DraggedItemLock = "*";

        public static string LockDraggedItem(string pPath)
        {
            return (pPath ?? "") + DraggedItemLock;
        }

        public static string UnlockDraggedItem(string pPath)
        {
            string ret = pPath ?? "";
            if (ret.EndsWith(DraggedItemLock))
            {
                ret = ret.Substring(0, ret.Length - DraggedItemLock.Length);
            }
            return ret;
        }

        /// <summary>
        /// Repository keys are full paths: Windows refuses paths of MAX_PATH (260) characters
        /// or more. With pShowMessage the user is told why the operation stops.
        /// </summary>
        public static RetCodes IsKeyShortEnough(string pKey, bool pShowMessage)
        {
            RetCodes ret = RetCodes.Ok;
            if ((pKey ?? "").Length >= 260)
            {
                ret = RetCodes.FileNameInvalid;
                if (pShowMessage)
                {
                    PopupManager.ShowMessagePopup(null, GTAppName, new List<string>() { LocalizationManager.GetString("PathTooLong") + ": " + pKey }, true);
                    ret = RetCodes.FailButMessageAlreadyShown;
                }
            }
            return ret;
        }
        #endregion

        #region "Processes"
        /// <summary>
        /// Kills every running process named pApplicationName (no extension), trying up to
        /// pRetries times. Ok when none is left running.
        /// </summary>
        public static RetCodes KillApplications(int pRetries, string pApplicationName)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                string name = Path.GetFileNameWithoutExtension(pApplicationName);
                Process[] running = Process.GetProcessesByName(name);
                for (int attempt = 0; attempt < pRetries && running.Length > 0; attempt++)
                {
                    foreach (Process p in running)
                    {
                        try
                        {
                            if (p.Id != Process.GetCurrentProcess().Id)
                            {
                                p.Kill();
                                p.WaitForExit(1000);
                            }
                        }
                        catch (Exception ex)
                        {
                            WriteException(ex);
                        }
                    }
                    running = Process.GetProcessesByName(name).Where(p => p.Id != Process.GetCurrentProcess().Id).ToArray();
                }
                if (running.Length > 0)
                {
                    ret = RetCodes.Fail;
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }
        #endregion

        #region "Toolbars"
        /// <summary>
        /// Gives the shared ribbon the general settings the main window's designer gives it, so
        /// every editor that takes it over finds it in the same state.
        /// </summary>
        public static RetCodes InitToolbarGeneralSettings(Infragistics.Win.UltraWinToolbars.UltraToolbarsManager pManager)
        {
            RetCodes ret = RetCodes.Ok;
            try
            {
                pManager.MenuAnimationStyle = Infragistics.Win.UltraWinToolbars.MenuAnimationStyle.Custom;
                pManager.Ribbon.Visible = true;
                pManager.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
                pManager.ShowFullMenusDelay = 500;
                pManager.ShowMenuShadows = Infragistics.Win.DefaultableBoolean.True;
                pManager.ShowQuickCustomizeButton = false;
                pManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010;
                pManager.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
                pManager.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
                pManager.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
                pManager.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
                pManager.ToolbarSettings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
                pManager.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
                pManager.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
                pManager.ToolbarSettings.ShowToolTips = Infragistics.Win.DefaultableBoolean.True;
                pManager.ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
                pManager.ToolbarSettings.UseLargeImages = Infragistics.Win.DefaultableBoolean.True;
                pManager.UseAppStyling = false;
                pManager.UseFlatMode = Infragistics.Win.DefaultableBoolean.False;
                pManager.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }
        #endregion

        #region "Screen object attributes"
        /// <summary>
        /// The values the properties viewer offers for an attribute of a screen object: the words
        /// the XML files hold and ConversionManager reads. Null for an attribute whose values are
        /// not known here (KeyType, SpecialKey, ReceiverType, the value type of a slider): the
        /// combo then stays empty.
        /// </summary>
        public static List<string> GetAttributePossibleValues(string pAttributeName, PreviewableScreenObject pObjectType)
        {
            List<string> values = null;
            try
            {
                switch (pAttributeName)
                {
                    case "AutoSendValue":
                    case "Buzzer":
                    case "Enabled":
                    case "GTEnabled":
                    case "GTPreview":
                    case "GTVisible":
                    case "GTVisibleDebug":
                    case "IsSelectionButton":
                    case "Selected":
                    case "SetNullAtStart":
                    case "Visible":
                        values = new List<string>() { Boolean.TrueString, Boolean.FalseString };
                        break;
                    case "HorizontalAlign":
                        values = new List<string>() { "Left", "Center", "Right" };
                        break;
                    case "VerticalAlign":
                        values = new List<string>() { "Top", "Center", "Bottom" };
                        break;
                    case "DisplayMode":
                    case "DefaultDisplayMode":
                    case "SelectedDisplayMode":
                        values = new List<string>() { "Normal", "Stretch", "Zoom" };
                        break;
                    case "PlayStatus":
                        values = new List<string>() { "Start", "Stop", "Pause", "Manual" };
                        break;
                    case "PlayMode":
                        values = new List<string>() { "Once", "AutoRepeat" };
                        break;
                    case "Status":
                        values = new List<string>() { "Enabled", "Disabled", "Dispensing" };
                        break;
                    case "Style":
                        values = new List<string>() { "Continuous", "Cyclic" };
                        break;
                    case "ProgressBarType":
                        values = new List<string>() { "Simple", "Enhanced" };
                        break;
                    case "SliderType":
                        values = new List<string>() { "Simple", "Enhanced", "Unbalanced" };
                        break;
                    case "Type":
                        switch (pObjectType)
                        {
                            case PreviewableScreenObject.ProgressBar:
                                values = new List<string>() { "Simple", "Enhanced" };
                                break;
                            case PreviewableScreenObject.InputBox:
                                values = new List<string>() { "Long", "Word", "Byte", "Boolean", "String" };
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                WriteException(ex);
            }
            return values;
        }
        #endregion

        #region "Projects"
        /// <summary>
        /// The configured project whose root folder is pRootPath (see ProjectsXml.GetProject).
        /// </summary>
        public static RetCodes GetDAProject(string pRootPath, out GigaTouch.ConfigurationFile.ProjectConfigurationXml pProject)
        {
            RetCodes ret = RetCodes.UnknownProject;
            pProject = null;
            try
            {
                if (Program.ProjectsConfig != null && Program.ProjectsConfig.Projects != null)
                {
                    ret = Program.ProjectsConfig.Projects.GetProject(pRootPath, out pProject);
                }
            }
            catch (Exception ex)
            {
                ret = WriteException(ex);
            }
            return ret;
        }

        // Text box of a selection button whose own one is 0: the values a new button gets
        // (XmlStateMachine_Button constructors and DefaultValue attributes). No project holds others.
        public static int GetSelectionTextPosX(string pProject) { return 0; }
        public static int GetSelectionTextPosY(string pProject) { return 105; }
        public static int GetSelectionTextSizeX(string pProject) { return 150; }
        public static int GetSelectionTextSizeY(string pProject) { return 40; }
        #endregion

        #region "Machine (through the review panel manager)"
        public static RetCodes ShowNetworkSettings()
        {
            return reviewPanelManager.ShowNetworkSettings();
        }

        public static RetCodes GetTouchFolderContent(string pLinuxPath, out List<string> pContent)
        {
            return reviewPanelManager.GetTouchFolderContent(pLinuxPath, out pContent);
        }

        public static RetCodes IfFolderExists(string pLinuxPath, out bool pExists)
        {
            return reviewPanelManager.IfFolderExists(pLinuxPath, out pExists);
        }

        public static RetCodes CheckCompatibility(GigaTouch.Package.Package pPackage, GigaTouch.ConfigurationFile.NetworkConnection pConnection, out List<TestResult> pResults, out PlaylistManagementMode pPlaylistManagementMode)
        {
            return reviewPanelManager.CheckCompatibility(pPackage, pConnection, out pResults, out pPlaylistManagementMode);
        }

        public static RetCodes ReceiveItemSilently(ReviewFile pItem, GigaTouch.ConfigurationFile.NetworkConnection pConnection)
        {
            return reviewPanelManager.ReceiveItemSilently(pItem, pConnection);
        }

        public static void Disconnect()
        {
            reviewPanelManager.Disconnect();
        }
        #endregion
    }
}
