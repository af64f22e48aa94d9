/*
 * Writes timestamped text lines to a log file that rolls over by date and by hour slot, and
 * deletes old log files that match its naming pattern. Setup checks the settings and opens the
 * first file. Every Write then calls CheckFileName, which opens a new file when the date or slot
 * key changes. Each time a file is closed, Close deletes expired files. Results come back as
 * ReturnCodes, and the last code and exception stay in fields that GetLastError reads. The file is
 * opened with shared read and write and each line carries the process id, so other processes may
 * also open and append to it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace AUpdaterCommon
{
    public class CALoggerMt
    {
        /// <summary>
        /// A message passes when its level is at or below the configured one: with Info configured,
        /// Error (1) and Info (2) are written, while Log (3) and Debug (4) return Filtered.
        /// </summary>
        public enum FilterLevels { Error = 1, Info, Log, Debug };
        public enum ReturnCodes
        {
            Ok = 0, BadParameters, FileException, OpenFailed, Mutex, NotOpened, DeleteFile, UnableToChangeFile
            , Filtered, Exception, PathUnavailable
        };

        /// <summary>
        /// Holds the outcome of the latest operation; most methods overwrite it, so it reflects
        /// only the last call.
        /// </summary>
        private ReturnCodes m_iLastError;
        private string m_strPath;
        private string m_strNameStart;
        private string m_strNameEnd;
        /// <summary>
        /// The rollover key: an eight-digit date, plus "-HH" of the slot start when slots are
        /// shorter than 24 hours. CheckFileName compares against it.
        /// </summary>
        private string m_strCurrentFileDate;
        /// <summary>
        /// Scratch buffer that OpenFile, CheckFileName and Write all use to build the slot suffix
        /// and the output line.
        /// </summary>
        private string m_strTemp;
        /// <summary>
        /// Slot length in hours, 1 to 24 after Setup; 24 means one file per day with no hour
        /// suffix.
        /// </summary>
        private Int32 m_iHours;
        /// <summary>
        /// Age in days after which DeleteOldFiles removes matching files; 0 turns deletion off.
        /// </summary>
        private Int32 m_iDaysToLive;
        private Boolean m_bLocked;
        private Boolean m_bFlush;
        private Boolean m_bAddCrLf;
        private DateTime m_tTime;
        private FileStream m_file;
        /// <summary>
        /// Set only when a failure is caught, so it can remain from an earlier error after later
        /// calls succeed.
        /// </summary>
        private Exception m_exception;
        /// <summary>
        /// Stays at the enum default 0 until Setup runs, so before Setup every Write returns
        /// Filtered.
        /// </summary>
        private FilterLevels m_iFilterLevel;

        /// <summary>
        /// Sets defaults only: no file is opened until Setup, and flushing after each write and
        /// line endings start enabled.
        /// </summary>
        public CALoggerMt() : base()
        {
            try
            {
                //Inicializar variables
                m_strCurrentFileDate = "";
                m_strNameStart = "";
                m_strNameEnd = "";
                m_strPath = "";
                m_iHours = 0;
                m_iDaysToLive = 0;
                m_bLocked = false;
                m_bFlush = true;
                m_bAddCrLf = true;
                m_iLastError = ReturnCodes.Ok;
                m_file = null;
            }
            catch
            {
                m_iLastError = ReturnCodes.Exception;
            }
        }
        #region Auxiliary methods
        /// <summary>
        /// Builds the rollover key for the current time, creates the log directory when a path is
        /// set, and opens the file for appending. An already open file is closed first, which also
        /// runs DeleteOldFiles. On failure the exception is stored and Exception is returned.
        /// </summary>
        private ReturnCodes OpenFile()
        {
            String strAclWarningMsg = "";
            try
            {
                String strFilePathName = "";
                string strCurrentFilePath = "";
                if (m_file != null)
                    Close();
                m_tTime = DateTime.Now;
                m_strCurrentFileDate = m_tTime.ToString("yyyyMMdd");
                if (m_iHours < 24)
                {
                    // Example: with 6-hour slots at 14:30, GetStartTime gives 12 and the key gets
                    // "-12"; at 03:00 it gets "-00".
                    m_strTemp = GetStartTime().ToString("-00");
                    m_strCurrentFileDate = m_strCurrentFileDate + m_strTemp;
                }
                strFilePathName = GetCurrentFileName();
                strCurrentFilePath = GetCurrentPathName();
                // File.Exists is false for a directory, so CreateDirectory runs on every open that
                // has a path; it does nothing when the directory already exists.
                if (strCurrentFilePath != "" && !File.Exists(strCurrentFilePath))
                    Directory.CreateDirectory(strCurrentFilePath);
                // FileShare.ReadWrite lets other readers and writers keep the file open alongside
                // this stream.
                m_file = new FileStream(strFilePathName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                m_iLastError = ReturnCodes.Ok;
                if (strAclWarningMsg != "")
                    Write("CALoggerMt.OpenFile(): AddFileSecurity = false; " + strAclWarningMsg);
            }
            catch (Exception error)
            {
                m_exception = error;
                m_iLastError = ReturnCodes.Exception;
            }
            return m_iLastError;
        }
        /// <summary>
        /// When the object is collected without Close, the finalizer flushes and closes the stream
        /// and deletes old files.
        /// </summary>
        ~CALoggerMt()
        {
            Close();
        }
        /// <summary>
        /// After closing, DeleteOldFiles runs and its result overwrites the Ok set here, so a
        /// failed deletion is what Close returns.
        /// </summary>
        public ReturnCodes Close()
        {
            try
            {
                if (m_file != null)
                {
                    m_file.Flush();
                    m_file.Close();
                    m_file = null;
                }
                m_iLastError = ReturnCodes.Ok;
                DeleteOldFiles();
            }
            catch (Exception error)
            {
                m_exception = error;
                m_iLastError = ReturnCodes.FileException;
            }
            return m_iLastError;
        }
        /// <summary>
        /// The name joins path, start, rollover key, end and ".txt" in that order. With path
        /// "logs\", start "Upd", end "_a" and a 6-hour slot at 14:00, it is logs\Upd, then the
        /// eight-digit date, then "-12_a.txt".
        /// </summary>
        public string GetCurrentFileName()
        {
            String strFilePathName = "";
            try
            {
                strFilePathName = m_strPath + m_strNameStart + m_strCurrentFileDate + m_strNameEnd + ".txt";
            }
            catch
            {
                strFilePathName = "";
            }
            return strFilePathName;
        }
        public String GetCurrentPathName()
        {
            return m_strPath;
        }
        /// <summary>
        /// Logs at Error level with time and line ending, without console echo, using the HRESULT
        /// derived from the exception.
        /// </summary>
        public ReturnCodes WriteException(String strText, Exception ex)
        {
            return WriteException(strText, ex, false);
        }
        public ReturnCodes WriteException(String strText, Exception ex, Boolean bShowException)
        {
            return WriteException(strText, ex, bShowException, Marshal.GetHRForException(ex));
        }
        /// <summary>
        /// ex must not be null: its Source, Message and StackTrace are read while the message is
        /// built, outside any try block. The line reads text, " - [HRESULT] - Source = ...; Message
        /// = ...; StackTrace = ...".
        /// </summary>
        public ReturnCodes WriteException(String strText, Exception ex, Boolean bShowException, int HResult)
        {
            String strMsg = "";
            strMsg = strText + " - [" + HResult.ToString() + "] - Source = " + ex.Source
                    + "; Message = " + ex.Message + "; StackTrace = " + ex.StackTrace;
            return Write(strMsg, CALoggerMt.FilterLevels.Error, true, true, bShowException);
        }
        /// <summary>
        /// Info level, with timestamp and line ending.
        /// </summary>
        public ReturnCodes Write(String strText)
        {
            return Write(strText, CALoggerMt.FilterLevels.Info, true, true, false);
        }
        public ReturnCodes Write(String strText, Boolean bAddCrLf)
        {
            return Write(strText, CALoggerMt.FilterLevels.Info, bAddCrLf, true, false);
        }
        public ReturnCodes Write(String strText, FilterLevels iLevel, Boolean bAddTime)
        {
            return Write(strText, iLevel, true, bAddTime, false);
        }
        public ReturnCodes Write(String strText, FilterLevels iLevel, Boolean bAddCrLf, Boolean bAddTime, Boolean bShowMessageBox)
        {
            return Write(strText, iLevel, bAddCrLf, bAddTime, bShowMessageBox, null);
        }
        /// <summary>
        /// Checks run in order: filter level, open file, then CheckFileName, which may switch to a
        /// new file before the write. The line is "time:(Pid=N):text", with the time in the current
        /// culture's long time format. A line ending is added only when both the per-call flag and
        /// the Setup flag allow it, and exception details follow. On success the Ok comes from
        /// CheckFileName.
        /// </summary>
        public ReturnCodes Write(String strText, FilterLevels iLevel, Boolean bAddCrLf, Boolean bAddTime, Boolean bShowMessageBox, Exception ex)
        {
            try
            {
                if (iLevel <= m_iFilterLevel)
                {
                    if (m_file != null)
                    {
                        if (CheckFileName() == ReturnCodes.Ok)
                        {
                            if (bAddTime)
                            {
                                m_tTime = DateTime.Now;
                                m_strTemp = m_tTime.ToString("T") + ":";
                            }
                            else
                                m_strTemp = "";
                            m_strTemp += "(Pid=" + Process.GetCurrentProcess().Id.ToString() + "):";
                            m_strTemp += strText;
                            // With either flag off, consecutive writes, and any exception details,
                            // join on the same line.
                            if (m_bAddCrLf && bAddCrLf)
                                m_strTemp += Environment.NewLine;
                            if (ex != null)
                            {
                                m_strTemp += ex.Source + ": " + ex.Message + Environment.NewLine + ex.StackTrace;
                                m_strTemp += Environment.NewLine;
                            }
                            AddText(m_file, m_strTemp);
                            if (m_bFlush)
                                m_file.Flush();
                            // This flag echoes the line to the console.
                            if (bShowMessageBox)
                                Console.WriteLine(m_strTemp);
                        }
                        else
                            m_iLastError = ReturnCodes.UnableToChangeFile;
                    }
                    else
                        m_iLastError = ReturnCodes.NotOpened;
                }
                else
                    m_iLastError = ReturnCodes.Filtered;
            }
            catch (Exception error)
            {
                m_exception = error;
                m_iLastError = ReturnCodes.Exception;
            }
            return m_iLastError;
        }
        /// <summary>
        /// Returns the last code and sets Error to the stored exception, which may belong to an
        /// earlier failure than the returned code.
        /// </summary>
        public ReturnCodes GetLastError(ref Exception Error)
        {
            //Obtener el último error y la excepción generada
            try
            {
                Error = m_exception;
            }
            catch
            { }
            return m_iLastError;
        }
        /// <summary>
        /// Rejects iHours outside 1 to 24 or a negative iDaysToLive with BadParameters, and keeps
        /// the previous settings. Otherwise it stores the settings, makes sure a non-empty path
        /// ends in a backslash and opens the file. The return is OpenFile's code, since OpenFile
        /// writes m_iLastError. Calling it again closes the open file and opens one with the new
        /// settings.
        /// </summary>
        public ReturnCodes Setup(String strPath, String strNameStart, String strNameEnd, FilterLevels iFilterLevel, Int32 iHours, Int32 iDaysToLive
                                    , Boolean bLocked, Boolean bFlush, Boolean bAddCrLf)
        {
            //Establecer la configuración del logger
            try
            {
                if ((iHours <= 0) || (iHours > 24) || (iDaysToLive < 0))
                    m_iLastError = ReturnCodes.BadParameters;
                else
                {
                    m_strPath = strPath;
                    m_strNameStart = strNameStart;
                    m_strNameEnd = strNameEnd;
                    m_iHours = iHours;
                    m_iDaysToLive = iDaysToLive;
                    m_bLocked = bLocked;
                    m_bFlush = bFlush;
                    m_bAddCrLf = bAddCrLf;
                    m_iFilterLevel = iFilterLevel;
                    if ((m_strPath != "") && (!m_strPath.EndsWith(@"\")))
                        m_strPath += @"\";
                    OpenFile();
                }
            }
            catch
            {
                m_iLastError = ReturnCodes.Exception;
            }
            return m_iLastError;
        }
        /// <summary>
        /// Matches names by pattern and deletes files created more than iDaysToLive days ago. For
        /// example, start "Upd", end "" and slots under 24 hours give "Upd????????-??*.txt". With
        /// 0, nothing is deleted.
        /// </summary>
        private ReturnCodes DeleteOldFiles()
        {
            //Borrar los archivos mas viejos que los días que devemos de mantener en el archivo
            String strFilter = "";
            // Each '?' matches one character of the eight-digit date, and "-??" matches the hour
            // suffix; the '*' before ".txt" also matches longer names.
            strFilter = m_strNameStart + @"????????";
            if (m_iHours < 24)
                strFilter += @"-??";
            strFilter = strFilter + m_strNameEnd + @"*.txt";
            try
            {
                DateTime tDate;
                // Files created before now minus m_iDaysToLive days are deleted: with 7, a file
                // created 8 days ago goes and one created 6 days ago stays.
                TimeSpan tsDays = new TimeSpan(m_iDaysToLive, 0, 0, 0);
                tDate = DateTime.Now - tsDays;
                m_iLastError = ReturnCodes.Ok;
                // An empty path means the current directory, which is also where the relative file
                // name is opened.
                foreach (string fileName in Directory.GetFiles(m_strPath != "" ? m_strPath : ".", strFilter))
                {
                    FileInfo fi = new FileInfo(fileName);
                    if (m_iDaysToLive > 0 && fi.Exists && fi.CreationTime < tDate)
                        try
                        {
                            fi.Delete();
                        }
                        catch
                        {
                            // A failed delete records DeleteFile and the loop goes on; later
                            // successful deletes do not reset the code.
                            m_iLastError = ReturnCodes.DeleteFile;
                        }
                }
            }
            catch (Exception error)
            {
                m_exception = error;
                m_iLastError = ReturnCodes.Exception;
            }
            return m_iLastError;
        }
        /// <summary>
        /// Rebuilds the key from the current time the same way OpenFile does. When it differs from
        /// m_strCurrentFileDate, the file is closed, reopened under the new name and old files are
        /// deleted. If OpenFile fails, its Exception code is kept and Write reports
        /// UnableToChangeFile.
        /// </summary>
        private ReturnCodes CheckFileName()
        {
            try
            {
                String strAux = "";
                m_tTime = DateTime.Now;
                strAux = m_tTime.ToString("yyyyMMdd");
                if (m_iHours < 24)
                {
                    m_strTemp = GetStartTime().ToString("-00");
                    strAux = strAux + m_strTemp;
                }
                // Example: with 24-hour slots the key changes only at midnight; with 6-hour slots
                // it also changes at 06:00, 12:00 and 18:00.
                if (strAux != m_strCurrentFileDate)
                {
                    Close();
                    if (OpenFile() == ReturnCodes.Ok)
                    {
                        DeleteOldFiles();
                        m_iLastError = ReturnCodes.Ok;
                    }
                }
                else
                    m_iLastError = ReturnCodes.Ok;
            }
            catch
            {
                m_iLastError = ReturnCodes.Exception;
            }
            return m_iLastError;
        }
        /// <summary>
        /// Integer division rounds the hour down to a multiple of m_iHours: with 8-hour slots, hour
        /// 17 gives 17/8 = 2, times 8 = 16. Callers reach this only after Setup has set a non-zero
        /// m_iHours.
        /// </summary>
        private Int32 GetStartTime()
        {
            m_tTime = DateTime.Now;
            return (m_tTime.Hour / m_iHours) * m_iHours;
        }
        /// <summary>
        /// Seeks to the end before each write because other processes sharing the file may have
        /// appended. GetBytes does not emit the byte order mark, so the text goes out as plain
        /// UTF-8 bytes.
        /// </summary>
        private static void AddText(FileStream fs, string value)
        {
            byte[] info = new System.Text.UTF8Encoding(true).GetBytes(value);
            fs.Seek(0, SeekOrigin.End);
            fs.Write(info, 0, info.Length);
            info = null;
        }
        #endregion
    }
}
