using System;
using AUpdaterCommon;

namespace AUpdater
{
  /// <summary>
  /// Upgrade of the global configuration written by an older updater version. The file format has
  /// not changed across versions, so an upgrade only rewrites the file with the new version, which
  /// GlobalConfiguration.Open does after UpgradeApp.
  /// </summary>
  internal static class VersionManager
  {
    public static bool AppVersionRequireUpgrade(FlexibleVersion pConfigVersion)
    {
      return pConfigVersion < AUpdaterGlobal.AUpdaterAppVersion;
    }

    public static AUpdaterGlobal.RetCodes UpgradeApp(FlexibleVersion pConfigVersion)
    {
      AUpdaterGlobal.WriteLog("Global configuration upgraded from version " + pConfigVersion.ToString() + " to " + AUpdaterGlobal.AUpdaterAppVersion.ToString());
      return AUpdaterGlobal.RetCodes.Ok;
    }
  }
}
