using System;

namespace AUpdaterCommon
{
    /// <summary>
    /// Version as Major.Minor.Build where Build is free text (e.g. "12" or "T9"). The text form
    /// "Major.Minor.Build" is what the configuration files store, and new FlexibleVersion(text)
    /// reads it back. Two versions are equal when the three parts are; ordering compares Major,
    /// then Minor, then Build as numbers when both are numeric, else as text.
    /// </summary>
    public class FlexibleVersion : IComparable<FlexibleVersion>
    {
        private int major = 0;
        private int minor = 0;
        private string build = "0";

        public int Major { get { return major; } }
        public int Minor { get { return minor; } }
        public string Build { get { return build; } }

        public FlexibleVersion()
        {
        }

        public FlexibleVersion(int pMajor, int pMinor)
            : this(pMajor, pMinor, "0")
        {
        }

        public FlexibleVersion(int pMajor, int pMinor, string pBuild)
        {
            major = pMajor;
            minor = pMinor;
            build = string.IsNullOrEmpty(pBuild) ? "0" : pBuild;
        }

        /// <summary>
        /// Only Major, Minor and Build of the assembly version are kept.
        /// </summary>
        public FlexibleVersion(Version pVersion)
        {
            if (pVersion != null)
            {
                major = pVersion.Major;
                minor = pVersion.Minor;
                build = pVersion.Build < 0 ? "0" : pVersion.Build.ToString();
            }
        }

        /// <summary>
        /// Reads "Major.Minor.Build"; a missing part stays 0, and everything after the second dot
        /// is the build. Empty or null text gives 0.0.0.
        /// </summary>
        public FlexibleVersion(string pVersion)
        {
            if (!string.IsNullOrEmpty(pVersion))
            {
                string[] parts = pVersion.Trim().Split(new char[] { '.' }, 3);
                int.TryParse(parts[0], out major);
                if (parts.Length > 1)
                {
                    int.TryParse(parts[1], out minor);
                }
                if (parts.Length > 2 && parts[2] != "")
                {
                    build = parts[2];
                }
            }
        }

        public override string ToString()
        {
            return major.ToString() + "." + minor.ToString() + "." + build;
        }

        public int CompareTo(FlexibleVersion pOther)
        {
            int numBuild = 0;
            int numOtherBuild = 0;

            if ((object)pOther == null) return 1;
            if (major != pOther.major) return major.CompareTo(pOther.major);
            if (minor != pOther.minor) return minor.CompareTo(pOther.minor);
            if (int.TryParse(build, out numBuild) && int.TryParse(pOther.build, out numOtherBuild))
            {
                return numBuild.CompareTo(numOtherBuild);
            }
            return string.CompareOrdinal(build, pOther.build);
        }

        public override bool Equals(object obj)
        {
            FlexibleVersion other = obj as FlexibleVersion;
            return (object)other != null && major == other.major && minor == other.minor && build == other.build;
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public static bool operator ==(FlexibleVersion pLeft, FlexibleVersion pRight)
        {
            if ((object)pLeft == null) return (object)pRight == null;
            return pLeft.Equals(pRight);
        }

        public static bool operator !=(FlexibleVersion pLeft, FlexibleVersion pRight)
        {
            return !(pLeft == pRight);
        }

        public static bool operator <(FlexibleVersion pLeft, FlexibleVersion pRight)
        {
            return Compare(pLeft, pRight) < 0;
        }

        public static bool operator >(FlexibleVersion pLeft, FlexibleVersion pRight)
        {
            return Compare(pLeft, pRight) > 0;
        }

        public static bool operator <=(FlexibleVersion pLeft, FlexibleVersion pRight)
        {
            return Compare(pLeft, pRight) <= 0;
        }

        public static bool operator >=(FlexibleVersion pLeft, FlexibleVersion pRight)
        {
            return Compare(pLeft, pRight) >= 0;
        }

        private static int Compare(FlexibleVersion pLeft, FlexibleVersion pRight)
        {
            if ((object)pLeft == null) return (object)pRight == null ? 0 : -1;
            return pLeft.CompareTo(pRight);
        }
    }
}
