using GigaTouch.GTGlobal;
using Xunit;

namespace GigaTouch.Package.Tests
{
    /// <summary>
    /// FlexibleVersion as VersionManager reads and compares it: the version text of an MMI is
    /// looked up in the supported and upgradable lists, and the feature checks order versions by
    /// Major, Minor, then Build as a number.
    /// </summary>
    public class VersionTests
    {
        [Fact]
        public void VersionManagerParsesAndOrdersVersions()
        {
            // "0.12" reads as 0.12.0, so it is the supported 0.12.0; 0.0.1 is only upgradable.
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, VersionManager.IsSupportedMMIVersion(new FlexibleVersion("0.12")));
            Assert.Equal(GigaTouchGlobal.RetCodes.UnsupportedMMIVersion, VersionManager.IsSupportedMMIVersion(new FlexibleVersion("0.0.1")));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, VersionManager.IsUpgradableMMIVersion(new FlexibleVersion("0.0.1")));

            // Builds compare as numbers: 2.1.10 is above 2.1.9, 1.9.10 needs no upgrade from 1.9.3.
            Assert.True(new FlexibleVersion("2.1.10") > new FlexibleVersion(2, 1, "9"));
            Assert.True(VersionManager.IsVersionOrBetter(new FlexibleVersion("2.1.10"), new FlexibleVersion(2, 1, "9")));
            Assert.False(VersionManager.GTVersionRequireSpecificUpgrade(new FlexibleVersion("1.9.10"), new FlexibleVersion(1, 9, "3")));
            Assert.True(VersionManager.GTVersionRequireSpecificUpgrade(new FlexibleVersion("1.8.40"), new FlexibleVersion(1, 9, "3")));
            Assert.False(VersionManager.MMIVersionContainsStateMachineMergeScript(new FlexibleVersion("0.3.0")));
            Assert.True(VersionManager.MMIVersionContainsStateMachineMergeScript(new FlexibleVersion("0.4.0")));
        }
    }
}
