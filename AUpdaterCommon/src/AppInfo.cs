/*
 * Describes the calling application by its name, version, three permission flags and an activation
 * code, all written as attributes of one XML element. The version is held as a FlexibleVersion and
 * serialized through VersionString. Each constructor decides which flags the caller supplies, sets
 * has3Permissions to match, and then calls the shared Init_CallingAppInfo.
 */
using System;
using System.Xml.Serialization;

namespace AUpdaterCommon
{
    public class AppInfo
    {
        //---------------- public Attributes

        [XmlAttribute("Name")]
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Text form of Version for XML. Writing uses Version.ToString, and reading builds a new
        /// FlexibleVersion from the attribute text.
        /// </summary>
        [XmlAttribute("Version")]
        public String VersionString
        {
            get { return Version.ToString(); }
            set { Version = new FlexibleVersion(value); }
        }

        [XmlIgnore]
        public FlexibleVersion Version
        {
            get { return version; }
            set { version = value; }
        }

        private bool superDalteno;
        [XmlAttribute("SuperDalteno")]
        public bool SuperDalteno
        {
            get { return superDalteno; }
            set { superDalteno = value; }
        }

        private bool betaTester;
        [XmlAttribute("BetaTester")]
        public bool BetaTester
        {
            get { return betaTester; }
            set { betaTester = value; }
        }

        private bool superUser;
        [XmlAttribute("SuperUser")]
        public bool SuperUser
        {
            get { return superUser; }
            set { superUser = value; }
        }

        [XmlAttribute("ActivationCode")]
        public String ActivationCode
        {
            get { return activationCode; }
            set { activationCode = value; }
        }

        /// <summary>
        /// Kept out of the attributes, so after this class is read from XML the flag is false from
        /// the default constructor unless something sets it afterward.
        /// </summary>
        [XmlIgnore]
        public bool Has3Permissions
        {
            get { return has3Permissions;}
            set { has3Permissions = value;}
        }

        //---------------- private Attributes - not exposed
        private String name = "";
        /// <summary>
        /// Starts at the shared default version, the same value the AppConfigurationXml wrappers
        /// return when no AppInfo exists.
        /// </summary>
        private FlexibleVersion version = AUpdaterGlobal.DefaultValue_Version;
        private bool has3Permissions = false;
        private string activationCode = "";

        //---------------- Constructors
        public AppInfo()
        {
            has3Permissions = false;
            Init_CallingAppInfo("", AUpdaterGlobal.DefaultValue_Version, false, false, false, "");
        }

        /// <summary>
        /// Overloads without SuperDalteno and BetaTester set both of those flags to false.
        /// </summary>
        public AppInfo(String pName, FlexibleVersion pVersion, bool pSuperUser)
        {
            has3Permissions = false;
            Init_CallingAppInfo(pName, pVersion, false, false, pSuperUser, "");
        }

        public AppInfo(String pName, FlexibleVersion pVersion, bool pSuperDalteno, bool pBetaTester, bool pSuperUser)
        {
            // Only the overloads that take SuperDalteno and BetaTester mark the object as carrying
            // all three permission flags.
            has3Permissions = true;
            Init_CallingAppInfo(pName, pVersion, pSuperDalteno, pBetaTester, pSuperUser,"");
        }

        public AppInfo(String pName, FlexibleVersion pVersion,  bool pSuperUser, string pActivationCode)
        {
            has3Permissions = false;
            Init_CallingAppInfo(pName, pVersion, false, false, pSuperUser, pActivationCode);
        }

        public AppInfo(String pName, FlexibleVersion pVersion, bool pSuperDalteno, bool pBetaTester, bool pSuperUser, string pActivationCode)
        {
            has3Permissions = true;
            Init_CallingAppInfo(pName, pVersion, pSuperDalteno, pBetaTester, pSuperUser, pActivationCode);
        }

        /// <summary>
        /// Plain field assignment with no checks, so a null name or version is stored as it is.
        /// </summary>
        private void Init_CallingAppInfo(String pName, FlexibleVersion pVersion, bool pSuperDalteno, bool pBetaTester, bool pSuperUser, string pActivationCode)
        {
            name = pName;
            version = pVersion;
            superDalteno = pSuperDalteno;
            betaTester = pBetaTester;
            superUser = pSuperUser;
            activationCode = pActivationCode;
        }
    }
}
