/*
 * Holds the updater's global settings as an XML-serializable object, with each public property
 * mapped to an attribute of a GlobalConfiguration root element. XmlSerializer uses the
 * parameterless constructor to set defaults, then overwrites only the attributes present in the
 * file, so missing attributes keep those defaults. The version is kept as a FlexibleVersion but
 * reaches XML only through a string wrapper property. Apart from that conversion, every property
 * just reads and writes its own field.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using AUpdaterCommon;

namespace AUpdater
{
  /// <summary>
  /// External pourpose AUpdater configuration 
  /// </summary>
  [XmlRoot("GlobalConfiguration")]
  public class GlobalConfigurationXml
  {
    #region Variables

    /// <summary>
    /// Backing field shared by both version properties. It may be null if set through the typed
    /// property, and the string getter handles that case.
    /// </summary>
    private FlexibleVersion globalConfigurationFileVersion;

    private string logFilePath;
    private string logFileStart;
    private string logFileEnd;
    private int logDaysToLive;

    private string remoteRedirectionaryFile;

    private string ftpUser;
    private string ftpPassword;

    private int failedUpdatesCounter;
    private string failedUpdatesString;

    #endregion

    #region Properties

    /// <summary>
    /// The getter returns an empty string when no version is set. The setter builds a new
    /// FlexibleVersion from the attribute text, so the typed property reflects whatever the file
    /// contained.
    /// </summary>
    [XmlAttribute("FileVersion")]
    public string GlobalConfigurationFileVersionString
    {
      get
      {
        string lRetVal = "";

        if (globalConfigurationFileVersion != null)
        {
          lRetVal = globalConfigurationFileVersion.ToString();
        }

        return lRetVal;
      }
      set { globalConfigurationFileVersion = new FlexibleVersion(value); }
    }

    /// <summary>
    /// Hidden from the serializer so the version is written only once, through the FileVersion
    /// attribute.
    /// </summary>
    [XmlIgnore]
    public FlexibleVersion GlobalConfigurationFileVersion
    {
      get { return globalConfigurationFileVersion; }
      set { globalConfigurationFileVersion = value; }
    }

    [XmlAttribute("LogPath")]
    public string LogFilePath
    {
      get { return logFilePath; }
      set { logFilePath = value; }
    }

    [XmlAttribute("LogNameStart")]
    public string LogFileStart
    {
      get { return logFileStart; }
      set { logFileStart = value; }
    }

    [XmlAttribute("LogNameEnd")]
    public string LogFileEnd
    {
      get { return logFileEnd; }
      set { logFileEnd = value; }
    }

    [XmlAttribute("LogDaysToLive")]
    public int LogDaysToLive
    {
      get { return logDaysToLive; }
      set { logDaysToLive = value; }
    }

    [XmlAttribute("RemoteRedirectionaryFile")]
    public string RemoteRedirectionaryFile
    {
      get { return remoteRedirectionaryFile; }
      set { remoteRedirectionaryFile = value; }
    }

    [XmlAttribute("FtpUser")]
    public string FtpUser
    {
      get { return ftpUser; }
      set { ftpUser = value; }
    }

    [XmlAttribute("FtpPassword")]
    public string FtpPassword
    {
      get { return ftpPassword; }
      set { ftpPassword = value; }
    }

    /// <summary>
    /// Written and read as an integer attribute, so text in the file that is not a valid int makes
    /// deserialization fail.
    /// </summary>
    [XmlAttribute("FailedUpdatesCounter")]
    public int FailedUpdatesCounter
    {
      get { return failedUpdatesCounter; }
      set { failedUpdatesCounter = value; }
    }

    [XmlAttribute("FailedUpdatesString")]
    public string FailedUpdatesString
    {
      get { return failedUpdatesString; }
      set { failedUpdatesString = value; }
    }

    #endregion

    #region Constructors

    public GlobalConfigurationXml()
    {
      // An exception while assigning defaults is logged through AUpdaterGlobal.WriteException and
      // swallowed. Fields assigned before the failure keep their values and the rest stay at type
      // defaults, so construction never throws to the caller.
      try
      {
        globalConfigurationFileVersion           = AUpdaterGlobal.DefaultValue_Version;
        logFilePath                              = "Log";
        // Defaults to the product name that Windows Forms reports for the running application.
        logFileStart                             = Application.ProductName;
        logFileEnd                               = "";
        logDaysToLive                            = 30;
        remoteRedirectionaryFile                 = "www.updates.example/UPDATE/WebServiceUrl.txt";
        ftpUser                                  = "<FTP_USER>";
        ftpPassword                              = "<FTP_PASSWORD>";
        failedUpdatesCounter                     = 0;
        failedUpdatesString                      = "";

      }
      catch (Exception exc)
      {
        AUpdaterGlobal.WriteException(exc);
      }
    }

    #endregion
  }
}
