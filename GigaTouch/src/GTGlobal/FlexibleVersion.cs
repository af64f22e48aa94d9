using System;

namespace GigaTouch.GTGlobal
{
    /// <summary>
    /// The program's version type (Major.Minor.Build, Build as free text such as "12" or "T9").
    /// Parsing, the "Major.Minor.Build" text the configuration files store, value equality and
    /// ordering are those of the updater library's FlexibleVersion; this class gives it the name
    /// the program uses. AUpdaterWrapper.ConvertFlexibleVersion still copies between the two.
    /// </summary>
    public class FlexibleVersion : AUpdaterCommon.FlexibleVersion
    {
        public FlexibleVersion()
        {
        }

        public FlexibleVersion(int pMajor, int pMinor)
            : base(pMajor, pMinor)
        {
        }

        public FlexibleVersion(int pMajor, int pMinor, string pBuild)
            : base(pMajor, pMinor, pBuild)
        {
        }

        public FlexibleVersion(Version pVersion)
            : base(pVersion)
        {
        }

        public FlexibleVersion(string pVersion)
            : base(pVersion)
        {
        }
    }
}
