using System;
using AUpdaterCommon;

namespace AUpdater
{
  /// <summary>
  /// Where the updater keeps its own (global) configuration: in the user's folder of the updater,
  /// beside its log folder.
  /// </summary>
  internal static class ConfigurationManager
  {
    private const string DefaultXml_GlobalConfiguration = "GlobalConfiguration.xml";

    public static string GlobalConfigFullName
    {
      get { return PathManager.UserPath + @"\" + DefaultXml_GlobalConfiguration; }
    }
  }
}
