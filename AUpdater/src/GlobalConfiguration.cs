/*
 * Keeps the updater's own settings in an XML file and exposes them as properties. Open is the
 * entry point: it falls back to ConfigurationManager's default path when none is set, writes a
 * file of defaults if none exists, and reads the file back through XmlSerializer. When the stored
 * file version differs from the running updater's version, it may run VersionManager's upgrade
 * first, then stamps the new version, clears the failure record and saves. Every property reads or
 * writes the deserialized object, so none may be used before a successful Open or
 * DeserializeConfig. Failures come back as RetCodes rather than as exceptions.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

using AUpdaterCommon;

namespace AUpdater
{
  internal class GlobalConfiguration
  {
    #region Variables

    /// <summary>
    /// Null until Open or DeserializeConfig assigns it; every property below dereferences it.
    /// </summary>
    private GlobalConfigurationXml config = null;
    /// <summary>
    /// Created once in the constructor. If creating it throws, the exception is only logged and
    /// this stays null, so a later SerializeConfig or DeserializeConfig fails inside its own try
    /// and returns the code from WriteException.
    /// </summary>
    private XmlSerializer ser = null;

    #endregion

    #region Properties

    public FlexibleVersion GlobalConfigurationConfigFileVersion
    {
      get { return config.GlobalConfigurationFileVersion; }
      set { config.GlobalConfigurationFileVersion = value; }
    }

    private string fullFileName = "";
    public string FullFileName
    {
      get { return fullFileName; }
      set { fullFileName = value; }
    }

    public string LogFilePath
    {
      get { return config.LogFilePath; }
      set { config.LogFilePath = value; }
    }

    public string LogFileStart
    {
      get { return config.LogFileStart; }
      set { config.LogFileStart = value; }
    }

    public string LogFileEnd
    {
      get { return config.LogFileEnd; }
      set { config.LogFileEnd = value; }
    }

    public int LogDaysToLive
    {
      get { return config.LogDaysToLive; }
      set { config.LogDaysToLive = value; }
    }

    public string RemoteRedirectionaryFile
    {
      get { return config.RemoteRedirectionaryFile; }
      set { config.RemoteRedirectionaryFile = value; }
    }

    public string FtpUser
    {
      get { return config.FtpUser; }
      set { config.FtpUser = value; }
    }

    public string FtpPassword
    {
      get { return config.FtpPassword; }
      set { config.FtpPassword = value; }
    }

    public int FailedUpdates
    {
      get { return config.FailedUpdatesCounter; }
      set { config.FailedUpdatesCounter = value; }
    }

    public string FailedUpdatesString
    {
      get { return config.FailedUpdatesString; }
      set { config.FailedUpdatesString = value; }
    }

    #endregion

    #region Constructors (& Destructors)

    public GlobalConfiguration()
    {
      try
      {
        fullFileName  = ConfigurationManager.GlobalConfigFullName;
        ser = new XmlSerializer(typeof(GlobalConfigurationXml));
      }
      catch (Exception exc)
      {
        AUpdaterGlobal.WriteException(exc);
      }
    }

    #endregion

    #region Methods

    public AUpdaterGlobal.RetCodes Open(bool CreateIfNotExists)
    {
      AUpdaterGlobal.RetCodes lRetVal = AUpdaterGlobal.RetCodes.Ok;

      // An empty name, for example after FullFileName was set to "", falls back to the default
      // path.
      if (fullFileName == "")
      {
        fullFileName = ConfigurationManager.GlobalConfigFullName;
      }

      // A missing file is replaced by one holding the defaults of a new GlobalConfigurationXml.
      // The Load below then reads that file back, so both branches end with config taken from
      // disk.
      if (!SystemUtil.PathExists(fullFileName))
      {
        config = new GlobalConfigurationXml();
        lRetVal = this.Save(true);
      }

      if (lRetVal == AUpdaterGlobal.RetCodes.Ok)
      {
        lRetVal = this.Load();
      }

      if (lRetVal == AUpdaterGlobal.RetCodes.Ok)
      {
        FlexibleVersion lAppVersion = AUpdaterGlobal.AUpdaterAppVersion;
        // Any difference counts, older or newer: a stored 1.2 against a running 1.3 enters here.
        // VersionManager decides whether an upgrade routine must run first; if that fails, the
        // version is not stamped, so the next Open tries again.
        if (lAppVersion != config.GlobalConfigurationFileVersion)            // If there is a new version of the application 
        {
          if (VersionManager.AppVersionRequireUpgrade(config.GlobalConfigurationFileVersion))
          {
            lRetVal = VersionManager.UpgradeApp(config.GlobalConfigurationFileVersion);
          }
          
          if (lRetVal == AUpdaterGlobal.RetCodes.Ok)
          {
            // Clearing the counter and text here means the failure record that Program builds
            // covers only the current updater version.
            config.GlobalConfigurationFileVersion      = lAppVersion;
            config.FailedUpdatesCounter                = 0;
            config.FailedUpdatesString                 = "";

            lRetVal = this.Save(true);
          }
        }
      }

      return lRetVal;
    }

    public AUpdaterGlobal.RetCodes Save(bool pOverwrite)
    {
      return this.SerializeConfig(pOverwrite);
    }

    private AUpdaterGlobal.RetCodes SerializeConfig()
    {
      return SerializeConfig(true);
    }

    public AUpdaterGlobal.RetCodes SerializeConfig(bool pOverwrite)
    {
      XmlWriter writer = null;
      System.Xml.XmlWriterSettings xmlSettings = new System.Xml.XmlWriterSettings();

      AUpdaterGlobal.RetCodes lRetVal = AUpdaterGlobal.RetCodes.Ok;

      try
      {
        // The folder is created first because XmlWriter.Create does not create missing
        // directories.
        if (!SystemUtil.PathExists(SystemUtil.GetFolderPath(fullFileName)))
        {
          SystemUtil.CreateFolder(SystemUtil.GetFolderPath(fullFileName), false);
        }

        if (SystemUtil.PathExists(fullFileName))
        {
          // With pOverwrite false, an existing file is left alone and FileExists is returned. With
          // true, it is deleted, and a failed delete skips the write and returns the delete's
          // code.
          if (pOverwrite)
          {
            lRetVal = SystemUtil.DeleteFile(fullFileName);
          }
          else
          {
            lRetVal = AUpdaterGlobal.RetCodes.FileExists;
          }
        }

        if (lRetVal == AUpdaterGlobal.RetCodes.Ok)
        {
          // These settings produce indented output with each attribute on its own line;
          // CloseOutput lets writer.Close also close the file.
          xmlSettings.Indent = true;
          xmlSettings.NewLineOnAttributes = true;
          xmlSettings.CloseOutput = true;
          writer = XmlWriter.Create(fullFileName, xmlSettings);
          ser.Serialize(writer, config);
          writer.Close();
        }
      }
      catch (Exception exc)
      {
        lRetVal = AUpdaterGlobal.WriteException(exc);
      }
      finally
      {
        writer = null;
      }

      return lRetVal;
    }

    private AUpdaterGlobal.RetCodes Load()
    {
      return DeserializeConfig();
    }

    public AUpdaterGlobal.RetCodes DeserializeConfig()
    {
      System.Xml.XmlReader reader = null;
      System.Xml.XmlReaderSettings xmlSettings = new System.Xml.XmlReaderSettings();

      AUpdaterGlobal.RetCodes lRetVal = AUpdaterGlobal.RetCodes.Ok;

      try
      {
        xmlSettings.CloseInput = true;
        reader = XmlReader.Create(fullFileName, xmlSettings);
        // If Deserialize throws, config stays this fresh default object rather than keeping its
        // previous contents; if XmlReader.Create throws, config is unchanged.
        config = new GlobalConfigurationXml();
        config = (GlobalConfigurationXml)ser.Deserialize(reader);
        reader.Close();
      }
      catch (Exception exc)
      {
        lRetVal = AUpdaterGlobal.WriteException(exc);
      }
      finally
      {
        reader = null;
      }

      return lRetVal;
    }
    #endregion Methods
  }
}
