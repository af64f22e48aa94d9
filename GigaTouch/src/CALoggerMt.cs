/*
 * Appends timestamped text lines to a log file whose name encodes the current day and, when the
 * period is under 24 hours, the start hour of the current period. Setup stores the naming and
 * filtering options and opens the first file. Every Write then goes through CheckFileName, which
 * compares the current period key with the key of the open file. When they differ, it closes the
 * file, opens a new one and prunes old files. Most methods catch their exceptions and report the
 * result through m_iLastError, keeping the last caught exception for GetLastError.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GigaTouch
{
	/// <summary>
	/// Writes log messages to a simple log file. 
	/// </summary>
	public class CALoggerMt
	{
        /// <summary>
        /// Every public operation returns one of these, and the same value stays in m_iLastError
        /// until the next operation overwrites it.
        /// </summary>
        public enum ReturnCodes
		{
			Ok = 0,
			BadParameters = 1,
			FileException = 2,
            OpenFailed = 3,
            Mutex = 4,
            NotOpened = 5,
			DeleteFile = 6,
			UnableToChangeFile = 7,
			Filtered = 8,
			Exception = 9,
            PathUnavailable = 10
		} ;
		/// <summary>
		/// Lower numbers are more severe. A message is written only when its level is at or below
		/// the configured filter level, so Log lets all three through and Error lets through only
		/// errors.
		/// </summary>
		public enum FilterLevels
		{
			Error = 1,
			Info = 2,
			Log = 3
		} ;
		private ReturnCodes m_iLastError;
		private String m_strPath;
		private String m_strNameStart;
		private String m_strNameEnd;
		/// <summary>
		/// Period key of the open file: yyyyMMdd, plus a -HH suffix when m_iHours is under 24.
		/// CheckFileName compares against it to detect rollover.
		/// </summary>
		private String m_strCurrentFileDate;
		/// <summary>
		/// Scratch buffer shared by OpenFile, CheckFileName and Write, for the hour suffix and for
		/// the line being built.
		/// </summary>
		private String m_strTemp;
		private int m_iHours; // 24, 12, 8, 6, 4, 3, 2, 1
		private int m_iDaysToLive; // 0 = no delete, 1 = delete if olde than 24 hours
		private bool m_bLocked;
		private bool m_bFlush;
		private bool m_bAddCrLf;
		private DateTime m_tTime;
		private FileStream m_file;
		/// <summary>
		/// Last exception caught by OpenFile, Close, Write or DeleteOldFiles. It is never cleared
		/// on a later success, so it may be older than the current m_iLastError.
		/// </summary>
		private Exception m_exception;
		/// <summary>
		/// Stays at its default of zero until Setup runs. Every FilterLevels value is at least 1,
		/// so before Setup, Write returns Filtered for every named level.
		/// </summary>
		private FilterLevels m_iFilterLevel;

		public CALoggerMt()
		{
			try
			{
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
			catch (Exception)
			{
				m_iLastError = ReturnCodes.Exception;
			}
		}
		/// <summary>
		/// Builds the period key from the current time, creates the directory when needed and opens
		/// the file in append mode. Sharing ReadWrite lets other readers and writers keep the same
		/// file open. Any file already open is closed first, which also runs DeleteOldFiles.
		/// </summary>
		private ReturnCodes OpenFile()
		{
			String strAdditionalInfo = "";

			try
			{
				string strFileName = "";
				string strPath = "";
				if (null != m_file)
				{
					Close();
				}
				m_tTime = DateTime.Now;
				m_strCurrentFileDate = m_tTime.ToString("yyyyMMdd");
				// Example with m_iHours 6 at 14:30: GetStartTime gives 12, so the key gains the
				// suffix -12, and all writes from 12:00 to 17:59 share one file.
				if (m_iHours < 24)
				{
					m_strTemp = GetStartTime().ToString("-00");
					m_strCurrentFileDate += m_strTemp;
				}
				strFileName = GetCurrentFileName();
				strPath = GetCurrentPathName();
				if (strPath != "" && !File.Exists(strPath))
				{
					Directory.CreateDirectory(strPath);
				}
				m_file = new FileStream(strFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);

                m_iLastError = ReturnCodes.Ok;
				if (strAdditionalInfo != "")
				{
					Write(@"CALoggerMt.OpenFile(): AddFileSecurity = false; " + strAdditionalInfo);
				}
			}
			catch (Exception ex)
			{
				m_exception = ex;
				m_iLastError = ReturnCodes.Exception;
			}
			return m_iLastError;
		}
		~CALoggerMt()
		{
			Close();
		}
		/// <summary>
		/// Flushes and releases the stream, then prunes old files. The returned code is whatever
		/// DeleteOldFiles leaves, not just the close result. With no file open, the pruning still
		/// runs.
		/// </summary>
		public ReturnCodes Close()
		{
			try
			{
				if (null != m_file)
				{
					m_file.Flush();
					m_file.Close();
					m_file = null;
				}
				m_iLastError = ReturnCodes.Ok;
				DeleteOldFiles();
			}
			catch (Exception ex)
			{
				m_exception = ex;
				m_iLastError = ReturnCodes.FileException;
			}
			return m_iLastError;
		}
		/// <summary>
		/// Joins path, prefix, period key, suffix and .txt by plain concatenation. This relies on
		/// Setup having given a non-empty path a trailing backslash.
		/// </summary>
		public String GetCurrentFileName()
		{
			String strFileName = "";
			try
			{
				strFileName = m_strPath + m_strNameStart + m_strCurrentFileDate + m_strNameEnd + ".txt";
			}
			catch
			{
				strFileName = "";
			}
			return strFileName;
		}
		
		public String GetCurrentPathName()
		{
			return m_strPath;
		}

		/// <summary>
		/// Puts an exception on the log.
		/// </summary>
		/// <param name="strText">Arbitrary text info</param>
		/// <param name="ex">The exception to put in the log.</param>
		/// <returns>See CALoggerMt.ReturnCodes.</returns>
        public ReturnCodes WriteException(String strText, Exception ex)
		{
			return WriteException(strText, ex, false);
		}

		/// <summary>
		/// Puts an exception on the log, with option to also pop up a MessageBox showing the exception.
		/// </summary>
		/// <param name="strText">Arbitrary text info</param>
		/// <param name="ex">The exception to put in the log.</param>
		/// <param name="bShowException">Whether or not to show a MessageBox with the exception info.</param>
		/// <returns>See CALoggerMt.ReturnCodes.</returns>
        public ReturnCodes WriteException(String strText, Exception ex, bool bShowException)
		{
			return WriteException(strText, ex, bShowException, Marshal.GetHRForException(ex));
		}

		/// <summary>
		/// Puts an exception on the log, with option to also pop up a MessageBox showing the exception
		/// and a specific HResult value.
		/// </summary>
		/// <param name="strText">Arbitrary text info</param>
		/// <param name="ex">The exception to put in the log.</param>
		/// <param name="bShowException">Whether or not to show a MessageBox with the exception info.</param>
		/// <param name="HResult">The HResult value to put in the log.</param>
		/// <returns>See CALoggerMt.ReturnCodes.</returns>
        public ReturnCodes WriteException(String strText, Exception ex, bool bShowException, int HResult)
		{
			// The HResult goes in brackets before source, message and stack trace. The entry is
			// written at Error level with time and line break, so it passes every named filter
			// level.
			String message = "";
			message = strText + " - [" + HResult.ToString() + "] - Source = " + ex.Source + "; Message = " + ex.Message + "; StackTrace = " + ex.StackTrace;
			return Write(message, FilterLevels.Error, true, true, bShowException);
		}

		public ReturnCodes Write(String strText)
		{
			return Write(strText, FilterLevels.Info, true, true, false);
		}

        public ReturnCodes Write(String strText, bool bAddCrLf)
		{
			return Write(strText, FilterLevels.Info, bAddCrLf, true, false);
		}

		public ReturnCodes Write(String strText, FilterLevels iLevel, bool bAddTime)
		{
			return Write(strText, iLevel, true, bAddTime, false);
		}

		public ReturnCodes Write(String strText, FilterLevels iLevel, bool bAddCrLf, bool bAddTime, bool bShowMessageBox)
		{
			return Write(strText, iLevel, bAddCrLf, bAddTime, bShowMessageBox, null);
		}

		/// <summary>
		/// Checks the filter, then that a file is open, then lets CheckFileName roll over to a new
		/// period file before writing. On success, the Ok returned is the one CheckFileName stored.
		/// A line reads time:(Pid=N):text, where the time uses the long time pattern and can be
		/// left out.
		/// </summary>
		public ReturnCodes Write(String strText, FilterLevels iLevel, bool bAddCrLf, bool bAddTime, bool bShowMessageBox, Exception ex)
		{
			try
			{
				if (iLevel <= m_iFilterLevel)
				{
					if (null != m_file)
					{
						if (ReturnCodes.Ok == CheckFileName())
						{
							if (bAddTime)
							{
								m_tTime = DateTime.Now;
								m_strTemp = m_tTime.ToString("T") + ":";
							}
							else
							{
								m_strTemp = "";
							}
							m_strTemp = m_strTemp + "(Pid=" + Process.GetCurrentProcess().Id.ToString() + "):";
							m_strTemp += strText;
							// The newline is added only when both the per-call flag and the Setup
							// option allow it. Exception source and message, a newline, the stack
							// trace and another newline follow after it.
							if (m_bAddCrLf && bAddCrLf)
							{
								m_strTemp += Environment.NewLine;
							}
							if (null != ex)
							{
								m_strTemp = m_strTemp + ex.Source + ": " + ex.Message + System.Environment.NewLine + ex.StackTrace;
 								m_strTemp += System.Environment.NewLine;
							}
							AddText(m_file, m_strTemp); 
							if (m_bFlush)
							{
								m_file.Flush();
							}
							// The box is modal, so it is shown after the text is written and
							// blocks the calling thread until it is closed.
							if (bShowMessageBox)
							{
								MessageBox.Show(m_strTemp);
							}
						}
						else
						{
							// Reached when CheckFileName did not return Ok, for example when
							// reopening after a rollover failed.
							m_iLastError = ReturnCodes.UnableToChangeFile;
						}
					}
					else
					{
						m_iLastError = ReturnCodes.NotOpened;
					}
				}
				else
				{
					m_iLastError = ReturnCodes.Filtered;
				}
			}
			catch (Exception ex2)
			{
				m_exception = ex2;
				m_iLastError = ReturnCodes.Exception;
			}
			return m_iLastError;
		}

        /// <summary>
        /// Returns the last code and hands back the last caught exception, which may be null.
        /// </summary>
        public ReturnCodes GetLastError(ref Exception Error)
		{
			try
			{
				Error = m_exception;
			}
			catch
			{
			}
			return m_iLastError;
		}

        /// <summary>
        /// Rejects iHours outside 1 to 24 and a negative iDaysToLive without changing any setting.
        /// Hour values that do not divide 24 still work: with 5, periods start at 0, 5, 10, 15 and
        /// 20. On valid input, the result is what OpenFile reports.
        /// </summary>
        public ReturnCodes Setup(String strPath, String strNameStart, String strNameEnd, CALoggerMt.FilterLevels iFilterLevel,
										   int iHours, int iDaysToLive, bool bLocked, bool bFlush, bool bAddCrLf)
		{
			try
			{
				if (iHours <= 0 || iHours > 24 || iDaysToLive < 0) // 0 = no delete
				{
					m_iLastError = ReturnCodes.BadParameters;
				}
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
					// The trailing backslash lets GetCurrentFileName join path and name by plain
					// concatenation.
					if (m_strPath != "" && !m_strPath.EndsWith("\\"))
					{
						m_strPath += "\\";
					}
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
		/// Matches files by prefix, eight characters for the date, an optional three-character hour
		/// part, the suffix and any text before .txt. It searches the log folder, or the working
		/// directory when no path is set. With m_iDaysToLive 0 nothing is deleted. Otherwise, files
		/// created before now minus that many days are removed, and a failed delete records
		/// DeleteFile without stopping the loop.
		/// </summary>
		private ReturnCodes DeleteOldFiles()
		{
			String strFileNames = "";
			strFileNames = m_strNameStart + "????????";
			if (m_iHours < 24)
			{
				strFileNames += "-??";
			}
			strFileNames = strFileNames + m_strNameEnd + "*.txt";
			try
			{
				DateTime dtOld;
				TimeSpan span = new TimeSpan(m_iDaysToLive, 0, 0, 0);
				dtOld = DateTime.Now - span;
				m_iLastError = ReturnCodes.Ok;
				foreach (String sFilename in Directory.GetFiles(m_strPath != "" ? m_strPath : ".", strFileNames))
				{
					FileInfo fi = new FileInfo(sFilename);
					if (m_iDaysToLive > 0 && fi.Exists && fi.CreationTime < dtOld)
					{
						try
						{
							fi.Delete();
						}
						catch
						{
							m_iLastError = ReturnCodes.DeleteFile;
						}
					}
				}
			}
			catch(Exception ex2)
			{
				m_exception = ex2;
				m_iLastError = ReturnCodes.Exception;
			}
			return m_iLastError;
		}

		/// <summary>
		/// Recomputes the period key for the current time. When it differs from the open file's
		/// key, the file is closed, a new one opened and old files pruned again. If reopening
		/// fails, OpenFile's error code comes back and m_file stays null, so later writes report
		/// NotOpened.
		/// </summary>
		private ReturnCodes CheckFileName()
		{
			try
			{
				String strTemp = "";
				m_tTime = DateTime.Now;
				strTemp = m_tTime.ToString("yyyyMMdd");
				if (m_iHours < 24)
				{
					m_strTemp = GetStartTime().ToString("-00");
					strTemp += m_strTemp;
				}
				if (strTemp != m_strCurrentFileDate)
				{
					Close();
					if (ReturnCodes.Ok == OpenFile())
					{
						DeleteOldFiles();
						m_iLastError = ReturnCodes.Ok;
					}
				}
				else
				{
					m_iLastError = ReturnCodes.Ok;
				}
			}
			catch
			{
				m_iLastError = ReturnCodes.Exception;
			}
			return m_iLastError;
		}
		/// <summary>
		/// Rounds the current hour down to the start of its m_iHours period; with 8 hours, 17
		/// becomes 16. It needs m_iHours above zero, which Setup ensures before any file is opened.
		/// </summary>
		private int GetStartTime()
		{
			m_tTime = DateTime.Now;
			return (m_tTime.Hour / m_iHours) * m_iHours;
		}
		/// <summary>
		/// Encodes the text as UTF-8 and seeks to the end before writing, so the text lands after
		/// anything appended to the shared file since it was opened. GetBytes adds no byte order
		/// mark.
		/// </summary>
		private static void AddText(FileStream fs, string value)
		{
			byte[] info = new System.Text.UTF8Encoding(true).GetBytes(value);
			fs.Seek(0, SeekOrigin.End);
			fs.Write(info, 0, info.Length);
			info = null;
		}
	}
}
