/*
 * Defines the XML shape of the settings file: a root element AppConfiguration whose child elements
 * hold the calling application's AppInfo and three FormMessages, with the helper name and the
 * functionality as attributes. Several properties are XmlIgnore views that forward into
 * callingAppInfo; they return a default or drop the write when it is null. The functionality enum
 * is stored through FunctionalityString, which converts with AUpdaterGlobal helpers. Every
 * constructor routes through Init_AppConfigurationXml, which defaults missing parts to null, an
 * empty helper name and AppDownload.
 */
using System;
using System.Xml.Serialization;
using System.Security.Cryptography;


namespace AUpdaterCommon
{
    [XmlRootAttribute("AppConfiguration")]
    public class AppConfigurationXml
    {
        //---------------- public Attributes

        private AppInfo callingAppInfo;
        /// <summary>
        /// Null unless a constructor or the file supplies it. The name, version and flag wrappers
        /// below all depend on it.
        /// </summary>
        [XmlElement("CallingApplicationInformation")]
        public AppInfo CallingAppInfo
        {
            get { return callingAppInfo; }
            set { callingAppInfo = value; }
        }

        private FormMessages askDownloadForm;
        /// <summary>
        /// Each message set is a separate child element. One left null is omitted when written.
        /// </summary>
        [XmlElement("Messages_AskDownloadForm")]
        public FormMessages AskDownloadForm
        {
            get { return askDownloadForm; }
            set { askDownloadForm = value; }
        }


        private FormMessages downloadForm;
        [XmlElement("Messages_DownloadForm")]
        public FormMessages DownloadForm
        {
            get { return downloadForm; }
            set { downloadForm = value; }
        }


        private FormMessages askInstallForm;
        [XmlElement("Messages_AskInstallForm")]
        public FormMessages AskInstallForm
        {
            get { return askInstallForm; }
            set { askInstallForm = value; }
        }

        [XmlIgnore]
        public String CallingAppName
        {
            get
            {
                if (callingAppInfo == null) return "";
                return callingAppInfo.Name;
            }
            // The name is stored only in the AppInfo's Name attribute, so it is not written twice.
            set { if (callingAppInfo != null) CallingAppInfo.Name = value;}
        }

        private string aUpdaterFakeAppName;
        [XmlAttribute("AUpdaterFakeAppName")]
        public String AUpdaterFakeAppName
        {
            get { return aUpdaterFakeAppName;}
            set { aUpdaterFakeAppName = value; }
        }

        //---------------- Functionality 
        private AUpdaterGlobal.AUpdaterFunctionality functionality;

        /// <summary>
        /// Serialized form of functionality. It is written with AUpdaterFunctionalityToString and
        /// parsed back with AUpdaterFunctionalityFromString when the file is read.
        /// </summary>
        [XmlAttribute("Functionality")]
        public string FunctionalityString
        {
            get { return AUpdaterGlobal.AUpdaterFunctionalityToString(functionality);}
            set { functionality = AUpdaterGlobal.AUpdaterFunctionalityFromString(value);}
        }

        /// <summary>
        /// Enum view over the same field, kept out of the XML.
        /// </summary>
        [XmlIgnore]
        public AUpdaterGlobal.AUpdaterFunctionality Functionality
        {
            get { return functionality; }
            set { functionality = value; }
        }
        
        [XmlIgnore]
        public FlexibleVersion CallingAppVersion
        {
            get {
                if (callingAppInfo == null)
                    return AUpdaterGlobal.DefaultValue_Version;

                return callingAppInfo.Version; }
            set { 
                    if (callingAppInfo != null)
                        callingAppInfo.Version = value; 
            }
        }


        /// <summary>
        /// CallingAppSuperDalteno is the only wrapper marked XmlIgnore; the following bool wrappers
        /// have public getters and setters and no such mark, so the serializer also writes them as
        /// elements.
        /// </summary>
        [XmlIgnore]
        public bool CallingAppSuperDalteno
        {
            get
            {
                if (callingAppInfo == null) return false;
                return callingAppInfo.SuperDalteno;
            }
            set
            {
                if (callingAppInfo != null) callingAppInfo.SuperDalteno = value;
            }
        }
        /// <summary>
        /// When read back, this element's value reaches the AppInfo only if
        /// CallingApplicationInformation is already set on this object; otherwise it is dropped.
        /// The same holds for the next two wrappers.
        /// </summary>
        public bool CallingAppBetaTester
        {
            get
            {
                if (callingAppInfo == null) return false;
                return callingAppInfo.BetaTester;
            }
            set
            {
                if (callingAppInfo != null) callingAppInfo.BetaTester = value;
            }
        }

        public bool CallingAppSuperUser
        {
            get
            {
                if (callingAppInfo == null) return false;
                return callingAppInfo.SuperUser;
            }
            set
            {
                if (callingAppInfo != null) callingAppInfo.SuperUser = value;
            }
        }

        /// <summary>
        /// This element is where the flag is saved, because AppInfo marks its own copy XmlIgnore.
        /// </summary>
        public bool Has3Permissions
        {
            get
            {
                if (callingAppInfo == null) return false;
                return callingAppInfo.Has3Permissions;
            }
            set
            {
                if (callingAppInfo != null) callingAppInfo.Has3Permissions = value;
            }
        }




        //---------------- Constructors
        public AppConfigurationXml()
        {
            // necessary for serialization
            Init_AppConfigurationXml(null, null, null, null, "", AUpdaterGlobal.AUpdaterFunctionality.AppDownload);
        }

        public AppConfigurationXml(AppInfo pInfo)
        {
            Init_AppConfigurationXml(pInfo, null, null, null, "", AUpdaterGlobal.AUpdaterFunctionality.AppDownload);
        }

        public AppConfigurationXml(AppInfo pInfo, FormMessages pAskDown, FormMessages pDown, FormMessages pAskInst, string pAUpdaterFakeAppName)
        {
            Init_AppConfigurationXml(pInfo, pAskDown, pDown, pAskInst, pAUpdaterFakeAppName, AUpdaterGlobal.AUpdaterFunctionality.AppDownload);
        }

        public AppConfigurationXml(AppInfo pInfo, FormMessages pAskDown, FormMessages pDown, FormMessages pAskInst, string pAUpdaterFakeAppName, AUpdaterGlobal.AUpdaterFunctionality pFunctionality)
        {
            Init_AppConfigurationXml(pInfo, pAskDown, pDown, pAskInst, pAUpdaterFakeAppName, pFunctionality);
        }

        /// <summary>
        /// Stores the passed references as they are, so later changes to the given AppInfo or
        /// FormMessages objects show through this object. An empty helper name is kept as given.
        /// </summary>
        public void Init_AppConfigurationXml(AppInfo pInfo, FormMessages pAskDown, FormMessages pDown, FormMessages pAskInst, string pAUpdaterFakeAppName, AUpdaterGlobal.AUpdaterFunctionality pFunctionality)
        {
            try
            {
                callingAppInfo = pInfo;
                askDownloadForm = pAskDown;
                downloadForm = pDown;
                askInstallForm = pAskInst;
                aUpdaterFakeAppName = pAUpdaterFakeAppName;
                functionality = pFunctionality;
            }
            catch (Exception ex) {
                AUpdaterGlobal.WriteException(ex); 
            }
        }

    }
}
