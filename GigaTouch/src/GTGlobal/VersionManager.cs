/*
 * Holds the version tables and rules for the application itself, for MMI packages and for the data
 * files (languages, GT database, products, categories, promotions, planograms), and answers
 * whether a given version is accepted, needs an upgrade or has a feature. Every member is static,
 * and many fields are built from fields above them, so the textual order of the static
 * initializers matters. Support checks look for an exact entry in a table. Feature and upgrade
 * checks compare major, minor and build through IsVersionOrBetter or
 * GTVersionRequireSpecificUpgrade. Compatibility and instruction properties build fresh TestResult
 * objects with localized text on every read. UpgradeGT and UpgradeMMI run each step whose
 * threshold the source version falls below, and catch exceptions so they come back as a RetCodes
 * value from GigaTouchGlobal.WriteException.
 */
using GigaTouch.ConfigurationFile;
using GigaTouch.Localization;
using GigaTouch.Package;
using System;
using System.Collections.Generic;

namespace GigaTouch.GTGlobal
{
    /// <summary>
    /// Static only, so every table is shared by the whole process. The public fields are not
    /// readonly, so changing one of them, or an array element, at run time alters every later check
    /// that reads it.
    /// </summary>
    public static class VersionManager
    {
        #region Version of GT

        /// <summary>
        /// Read from the version of the assembly that contains this class and built anew on each
        /// access, so two reads give two separate FlexibleVersion objects.
        /// </summary>
        public static FlexibleVersion GTVersion
        {
            get { return new FlexibleVersion(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version); }
        }

        /// <summary>
        /// Text form used as the start of GTVersionSuper; its format is whatever
        /// FlexibleVersion.ToString produces.
        /// </summary>
        public static string GTVersionString
        {
            get { return GTVersion.ToString(); }
        }

        /// <summary>
        /// Flags are appended in a fixed order: superuser dalteno, beta tester, then superuser, so
        /// several can appear together.
        /// </summary>
        public static string GTVersionSuper
        {
            get 
            {
                return (GTVersionString + ((Program.SuperDalteno == true) ? " - SUPERUSER DALTENO" : "") +
                                        ((Program.BetaTester == true) ? " - BETATESTER" : "") +
                                        ((Program.SuperUser == true) ? " - SUPERUSER" : ""));

            }
        }
        /// <summary>
        /// Private thresholds for the GT upgrade chain and for the project and preview checks
        /// below. The 1.5 and 1.8 entries are built from major and minor only, while the rest carry
        /// an explicit build text.
        /// </summary>
        private static FlexibleVersion GTVersion_1_1_12 = new FlexibleVersion(1, 1, "12");
        private static FlexibleVersion GTVersion_1_5_x = new FlexibleVersion(1, 5);
        private static FlexibleVersion GTVersion_1_8_x = new FlexibleVersion(1, 8);
        private static FlexibleVersion GTVersion_1_9_3 = new FlexibleVersion(1, 9, "3");
        private static FlexibleVersion GTVersion_1_15_37 = new FlexibleVersion(1, 15, "37");
        private static FlexibleVersion GTVersion_2_1_1 = new FlexibleVersion(2, 1, "1");
        private static FlexibleVersion GTVersion_2_1_9 = new FlexibleVersion(2, 1, "9");
        private static FlexibleVersion GTVersion_2_4_0 = new FlexibleVersion(2, 4, "0");
        private static FlexibleVersion GTVersion_2_5_2 = new FlexibleVersion(2, 5, "2");
        #endregion

        #region Supported versions for MMI
        /// <summary>
        /// MMI structure versions in ascending order. 0.0.1 appears only in the upgradable table,
        /// while 0.3.0 through 0.12.0 make up the supported table.
        /// </summary>
        public static FlexibleVersion MMIVersion_0_0_1 = new FlexibleVersion(0, 0, "1");
        public static FlexibleVersion MMIVersion_0_3_0 = new FlexibleVersion(0, 3, "0");
        public static FlexibleVersion MMIVersion_0_4_0 = new FlexibleVersion(0, 4, "0");
        public static FlexibleVersion MMIVersion_0_5_0 = new FlexibleVersion(0, 5, "0");
        public static FlexibleVersion MMIVersion_0_5_1 = new FlexibleVersion(0, 5, "1");
        public static FlexibleVersion MMIVersion_0_6_0 = new FlexibleVersion(0, 6, "0");
        public static FlexibleVersion MMIVersion_0_7_0 = new FlexibleVersion(0, 7, "0");
        public static FlexibleVersion MMIVersion_0_8_0 = new FlexibleVersion(0, 8, "0");
        public static FlexibleVersion MMIVersion_0_9_0 = new FlexibleVersion(0, 9, "0");
        public static FlexibleVersion MMIVersion_0_10_0 = new FlexibleVersion(0, 10, "0");
        public static FlexibleVersion MMIVersion_0_11_0 = new FlexibleVersion(0, 11, "0");
        public static FlexibleVersion MMIVersion_0_12_0 = new FlexibleVersion(0, 12, "0");

        /// <summary>
        /// Exact-match table for IsSupportedMMIVersion. Static initializers run in textual order,
        /// so every MMIVersion field listed here must be declared above this array, or the array
        /// would hold null entries.
        /// </summary>
        public static FlexibleVersion[] MMISupportedVersions = { MMIVersion_0_3_0, 
                                                               MMIVersion_0_4_0, 
                                                               MMIVersion_0_5_0,
                                                               MMIVersion_0_5_1,
                                                               MMIVersion_0_6_0,
                                                               MMIVersion_0_7_0,
                                                               MMIVersion_0_8_0,
                                                               MMIVersion_0_9_0,
                                                               MMIVersion_0_10_0,
                                                               MMIVersion_0_11_0,
                                                               MMIVersion_0_12_0};
        
        /// <summary>
        /// A package at 0.0.1 is rejected by IsSupportedMMIVersion but accepted by
        /// IsUpgradableMMIVersion, and UpgradeMMI carries it to 0.3.0.
        /// </summary>
        public static FlexibleVersion[] MMIUpgradableVersions = { MMIVersion_0_0_1 };

        /// <summary>
        /// Concatenates every supported version, each followed by " / ". A table with entries a and
        /// b gives "a / b / ", so a non-empty result ends with the separator, and an empty table
        /// gives an empty string. A new string is built on each read.
        /// </summary>
        public static string DefaultValue_MMISupportedVersionsString
        {
            get 
            {
                string lString = "";

                foreach (FlexibleVersion version in MMISupportedVersions)
                {
                    lString += (version + " / ");
                }

                return lString; 
            }
        }

        /// <summary>
        /// Threshold used by GTVersionRequireUpgrade. It holds the same object as GTVersion_1_9_3,
        /// which has to be initialized first, as it is by being declared above.
        /// </summary>
        public static FlexibleVersion GTRequireUpgradeVersionLimit = GTVersion_1_9_3;
        
        #endregion

        #region Supported versions for Languages database

        public static FlexibleVersion LanguagesVersion_0_0_1 = new FlexibleVersion(0, 0, "1");

        /// <summary>
        /// Only one language database version is accepted, so IsSupportedLanguageVersion succeeds
        /// for 0.0.1 alone.
        /// </summary>
        public static FlexibleVersion[] LanguagesSupportedVersions = { LanguagesVersion_0_0_1 };
        
        /// <summary>
        /// Same " / "-terminated concatenation as for the MMI table, built over the language
        /// versions.
        /// </summary>
        public static string DefaultValue_LanguagesSupportedVersionsString
        {
            get
            {
                string lString = "";

                foreach (FlexibleVersion version in LanguagesSupportedVersions)
                {
                    lString += (version + " / ");
                }

                return lString;
            }
        } 

        #endregion

        #region Supported versions for Database GT

        /// <summary>
        /// Version 0.2.0 is not in the supported table below; in the shown code it serves only as
        /// the threshold for DatabaseGTVersionManagesContainerAndDesignSizes.
        /// </summary>
        public static FlexibleVersion DatabaseGTVersion_0_0_1 = new FlexibleVersion(0, 0, "1");
        public static FlexibleVersion DatabaseGTVersion_0_1_0 = new FlexibleVersion(0, 1, "0");
        public static FlexibleVersion DatabaseGTVersion_0_2_0 = new FlexibleVersion(0, 2, "0");

        public static FlexibleVersion[] DatabaseGTSupportedVersions = { DatabaseGTVersion_0_0_1,
                                                                        DatabaseGTVersion_0_1_0
                                                                      };

        /// <summary>
        /// Set to the last table entry, 0.1.0 here, when the type initializes;
        /// DatabaseGTVersionRequiresUpgrade compares against it. Appending a newer version to the
        /// table moves this value, but the array must stay declared above this field, because a
        /// null array here would make the type initializer throw.
        /// </summary>
        public static FlexibleVersion CurrentDatabaseGTVersion = DatabaseGTSupportedVersions[DatabaseGTSupportedVersions.Length - 1];

        #endregion

        #region Supported versions for Products

        /// <summary>
        /// As with the GT database, 0.2.0 is a feature threshold for
        /// ProductVersionManagesContainerAndDesignSizes and is not in the supported table.
        /// </summary>
        public static FlexibleVersion ProductsVersion_0_0_1 = new FlexibleVersion(0, 0, "1");
        public static FlexibleVersion ProductsVersion_0_1_0 = new FlexibleVersion(0, 1, "0");
        public static FlexibleVersion ProductsVersion_0_2_0 = new FlexibleVersion(0, 2, "0");

        public static FlexibleVersion[] ProductsSupportedVersions = { ProductsVersion_0_0_1,
                                                                      ProductsVersion_0_1_0
                                                                    };

        /// <summary>
        /// Same " / "-terminated concatenation, built over the product versions.
        /// </summary>
        public static string DefaultValue_ProductsSupportedVersionsString
        {
            get
            {
                string lString = "";

                foreach (FlexibleVersion version in ProductsSupportedVersions)
                {
                    lString += (version + " / ");
                }

                return lString;
            }
        }

        #endregion

        #region Supported versions for Categories

        /// <summary>
        /// Categories follow the same layout: 0.0.1 and 0.1.0 supported, 0.2.0 used only as a
        /// feature threshold.
        /// </summary>
        public static FlexibleVersion CategoriesVersion_0_0_1 = new FlexibleVersion(0, 0, "1");
        public static FlexibleVersion CategoriesVersion_0_1_0 = new FlexibleVersion(0, 1, "0");
        public static FlexibleVersion CategoriesVersion_0_2_0 = new FlexibleVersion(0, 2, "0");

        public static FlexibleVersion[] CategoriesSupportedVersions = { CategoriesVersion_0_0_1,
                                                                        CategoriesVersion_0_1_0
                                                                      };

        /// <summary>
        /// Same " / "-terminated concatenation, built over the category versions.
        /// </summary>
        public static string DefaultValue_CategoriesSupportedVersionsString
        {
            get
            {
                string lString = "";

                foreach (FlexibleVersion version in CategoriesSupportedVersions)
                {
                    lString += (version + " / ");
                }

                return lString;
            }
        }

        #endregion

        #region Supported versions for Promotions

        /// <summary>
        /// Promotions follow the same layout: 0.0.1 and 0.1.0 supported, 0.2.0 used only as a
        /// feature threshold.
        /// </summary>
        public static FlexibleVersion PromotionsVersion_0_0_1 = new FlexibleVersion(0, 0, "1");
        public static FlexibleVersion PromotionsVersion_0_1_0 = new FlexibleVersion(0, 1, "0");
        public static FlexibleVersion PromotionsVersion_0_2_0 = new FlexibleVersion(0, 2, "0");

        public static FlexibleVersion[] PromotionsSupportedVersions = { PromotionsVersion_0_0_1,
                                                                        PromotionsVersion_0_1_0
                                                                      };

        /// <summary>
        /// Same " / "-terminated concatenation, built over the promotion versions.
        /// </summary>
        public static string DefaultValue_PromotionsSupportedVersionsString
        {
            get
            {
                string lString = "";

                foreach (FlexibleVersion version in PromotionsSupportedVersions)
                {
                    lString += (version + " / ");
                }

                return lString;
            }
        }

        #endregion

        #region Supported versions for Planograms

        public static FlexibleVersion PlanogramsVersion_0_0_1 = new FlexibleVersion(0, 0, "1");

        /// <summary>
        /// A single-entry table, so IsSupportedPlanogramVersion accepts 0.0.1 only.
        /// </summary>
        public static FlexibleVersion[] PlanogramsSupportedVersions = { PlanogramsVersion_0_0_1
                                                                      };

        /// <summary>
        /// Same concatenation as the other tables; with one entry the result is that version
        /// followed by " / ".
        /// </summary>
        public static string DefaultValue_PlanogramsSupportedVersionsString
        {
            get
            {
                string lString = "";

                foreach (FlexibleVersion version in PlanogramsSupportedVersions)
                {
                    lString += (version + " / ");
                }

                return lString;
            }
        }

        #endregion

        #region Machine Types Compatibility Lists

        /// <summary>
        /// Builds a new list on each read, in a fixed order. Every entry comes from its own
        /// property, so LocalizationManager.GetString is called again for each entry whenever this
        /// list is requested.
        /// </summary>
        public static List<TestResult> MachineCompatibility
        {
            get
            {
                return new List<TestResult> { MachineCompatibility_Canto,
                                              MachineCompatibility_Karisma,
                                              MachineCompatibility_Lioni,
                                              MachineCompatibility_Ferrara,
                                              MachineCompatibility_Mirante_1_10,
                                              MachineCompatibility_Mirante_2_0
                                              };
            }
        }

        /// <summary>
        /// The only machine entry reported with Warnings rather than Passed, and it carries two
        /// detail lines. Its title joins the machine name, the version abbreviation,
        /// CantoVersion_1_66 and the "or higher" text with single spaces.
        /// </summary>
        public static TestResult MachineCompatibility_Canto
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("MachineCompatibility_NoSelections"));
                details.Add(LocalizationManager.GetString("MachineCompatibility_NoContentDuration"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.Warnings, details,
                        LocalizationManager.GetString("MachineCompatibility_Canto") + " " +
                        LocalizationManager.GetString("VersionAbbreviation") + " " +
                        CantoVersion_1_66 + " " +
                        LocalizationManager.GetString("MachineCompatibility_OrHigher"));
            }
        }

        /// <summary>
        /// Passed, with a single no-issues line. KarismaVersion_1_82 is declared further down,
        /// which works because the getter reads it only when called, after the type has finished
        /// initializing.
        /// </summary>
        public static TestResult MachineCompatibility_Karisma
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("MachineCompatibility_NoIssues"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.Passed, details,
                        LocalizationManager.GetString("MachineCompatibility_Karisma") + " " +
                        LocalizationManager.GetString("VersionAbbreviation") + " " +
                        KarismaVersion_1_82 + " " +
                        LocalizationManager.GetString("MachineCompatibility_OrHigher"));
            }
        }

        /// <summary>
        /// Shares the 1.39 T9 minimum with the Lioni entry, but through a separate field, so either
        /// value can change without touching the other.
        /// </summary>
        public static TestResult MachineCompatibility_Ferrara
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("MachineCompatibility_NoIssues"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.Passed, details,
                        LocalizationManager.GetString("MachineCompatibility_Ferrara") + " " +
                        LocalizationManager.GetString("VersionAbbreviation") + " " +
                        FerraraVersion_1_39_T9 + " " +
                        LocalizationManager.GetString("MachineCompatibility_OrHigher"));
            }
        }

        /// <summary>
        /// Same shape as the Ferrara entry, with its own localized machine name and
        /// LioniVersion_1_39_T9 in the title.
        /// </summary>
        public static TestResult MachineCompatibility_Lioni
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("MachineCompatibility_NoIssues"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.Passed, details,
                        LocalizationManager.GetString("MachineCompatibility_Lioni") + " " +
                        LocalizationManager.GetString("VersionAbbreviation") + " " +
                        LioniVersion_1_39_T9 + " " +
                        LocalizationManager.GetString("MachineCompatibility_OrHigher"));
            }
        }

        /// <summary>
        /// This entry and the next use the same localized machine name and differ only in the
        /// version shown, so the compatibility list holds two Mirante lines.
        /// </summary>
        public static TestResult MachineCompatibility_Mirante_1_10
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("MachineCompatibility_NoIssues"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.Passed, details,
                        LocalizationManager.GetString("MachineCompatibility_Mirante") + " " +
                        LocalizationManager.GetString("VersionAbbreviation") + " " +
                        MiranteVersion_1_10_T10 + " " +
                        LocalizationManager.GetString("MachineCompatibility_OrHigher"));
            }
        }

        /// <summary>
        /// Second Mirante line, built from MiranteVersion_2_0; its status and detail text match the
        /// 1.10 entry.
        /// </summary>
        public static TestResult MachineCompatibility_Mirante_2_0   
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("MachineCompatibility_NoIssues"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.Passed, details,
                        LocalizationManager.GetString("MachineCompatibility_Mirante") + " " +
                        LocalizationManager.GetString("VersionAbbreviation") + " " +
                        MiranteVersion_2_0 + " " +
                        LocalizationManager.GetString("MachineCompatibility_OrHigher"));
            }
        }

        #endregion

        #region OS Compatibility

        /// <summary>
        /// True for any OS whose major version is 6 or above, whatever the minor.
        /// </summary>
        public static bool IsVistaOrBetter()
        {
            bool lRet = false;

            if (Environment.OSVersion.Version.Major >= 6)
            {
                lRet = true;
            }

            return lRet;
        }

        /// <summary>
        /// Requires the major to be at least 6 and the minor at least 1, with the two tested
        /// separately: 6.1 and 6.3 give true, and 6.0 gives false.
        /// </summary>
        public static bool IsSevenOrBetter()
        {
            bool lRet = false;
            Version lVersion = Environment.OSVersion.Version;

            if (lVersion.Major >= 6 && lVersion.Minor >= 1)
            {
                lRet = true;
            }

            return lRet;
        }

        /// <summary>
        /// Lists every OS entry in ascending order, whatever system is running;
        /// MySystemCompatibility picks one of these entries for the current system.
        /// </summary>
        public static List<TestResult> SystemCompatibility
        {
            get
            {
                return new List<TestResult> { SystemCompatibility_XP,
                                              SystemCompatibility_Vista,
                                              SystemCompatibility_Seven,
                                              SystemCompatibility_8,
                                              SystemCompatibility_8_1
                                              };
            }
        }

        /// <summary>
        /// Returns one of three shapes: null when the running system's own entry has status Passed,
        /// a one-item list when that entry has any other status, and an empty list when the version
        /// matches no entry. Callers have to check for null before using the result.
        /// </summary>
        public static List<TestResult> MySystemCompatibility
        {
            get
            {
                List<TestResult> tests = new List<TestResult>();
                TestResult lRes = null;
                Version lVersion = Environment.OSVersion.Version;

                // Major 5 with minor 0, and any major other than 5 or 6, fall through and return
                // the empty list created above.
                if (lVersion.Major == 5)
                {
                    if (lVersion.Minor > 0)
                    {
                        // The XP entry is built with status NotRun, so this branch always adds it
                        // to the list and never returns null.
                        lRes = SystemCompatibility_XP;
                        if (lRes.Status == GigaTouchGlobal.TestResultStatus.Passed)
                        {
                            // Null, not an empty list, is what marks a recognized system with no
                            // known issues; an empty list means the version was not recognized.
                            tests = null;
                        }
                        else
                        {
                            tests.Add(lRes);
                        }
                    }
                }
                else if (lVersion.Major == 6)
                {
                    // Minors 0 to 3 map onto Vista, Seven, 8 and 8.1. Example: version 6.1 selects
                    // SystemCompatibility_Seven, whose status is Passed, so the property returns
                    // null.
                    switch (lVersion.Minor)
                    {
                        case 0:
                            lRes = SystemCompatibility_Vista;
                            if (lRes.Status == GigaTouchGlobal.TestResultStatus.Passed)
                            {
                                tests = null;
                            }
                            else
                            {
                                tests.Add(lRes);
                            }
                            break;
                        case 1:
                            lRes = SystemCompatibility_Seven;
                            if (lRes.Status == GigaTouchGlobal.TestResultStatus.Passed)
                            {
                                tests = null;
                            }
                            else
                            {
                                tests.Add(lRes);
                            }
                            break;
                        case 2:
                            lRes = SystemCompatibility_8;
                            if (lRes.Status == GigaTouchGlobal.TestResultStatus.Passed)
                            {
                                tests = null;
                            }
                            else
                            {
                                tests.Add(lRes);
                            }
                            break;
                        case 3:
                            lRes = SystemCompatibility_8_1;
                            if (lRes.Status == GigaTouchGlobal.TestResultStatus.Passed)
                            {
                                tests = null;
                            }
                            else
                            {
                                tests.Add(lRes);
                            }
                            break;
                        // A major 6 with a minor above 3 matches no entry and leaves the empty
                        // list.
                        default:
                            break;
                    }
                }

                return tests;
            }
        }

        /// <summary>
        /// Status NotRun with three localized notes; it is the only OS entry that
        /// MySystemCompatibility can return inside a list.
        /// </summary>
        public static TestResult SystemCompatibility_XP
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("SystemCompatibility_VideoCodec"));
                details.Add(LocalizationManager.GetString("SystemCompatibility_NoExplorerPanel"));
                details.Add(LocalizationManager.GetString("SystemCompatibility_NoAutoUpdate"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.NotRun, details,
                    LocalizationManager.GetString("SystemCompatibility_Title") + " " +
                    LocalizationManager.GetString("SystemCompatibility_XP"));
            }
        }

        /// <summary>
        /// Vista, Seven, 8 and 8.1 are all Passed with one no-issues line, and differ only in the
        /// localized title.
        /// </summary>
        public static TestResult SystemCompatibility_Vista
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("SystemCompatibility_NoIssues"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.Passed, details, 
                    LocalizationManager.GetString("SystemCompatibility_Title") + " " + 
                    LocalizationManager.GetString("SystemCompatibility_Vista"));
            }
        }

        public static TestResult SystemCompatibility_Seven
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("SystemCompatibility_NoIssues"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.Passed, details, 
                    LocalizationManager.GetString("SystemCompatibility_Title") + " " + 
                    LocalizationManager.GetString("SystemCompatibility_Seven"));
            }
        }

        public static TestResult SystemCompatibility_8
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("SystemCompatibility_NoIssues"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.Passed, details, 
                    LocalizationManager.GetString("SystemCompatibility_Title") + " " + 
                    LocalizationManager.GetString("SystemCompatibility_8"));
            }
        }

        public static TestResult SystemCompatibility_8_1
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("SystemCompatibility_NoIssues"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.Passed, details, 
                    LocalizationManager.GetString("SystemCompatibility_Title") + " " + 
                    LocalizationManager.GetString("SystemCompatibility_8_1"));
            }
        }

        #endregion

        #region MMI Versioning Instructions

        /// <summary>
        /// Ordered newest step first, from 0.6.0 -&gt; 0.7.0 down to 0.0.1 -&gt; 0.3.0, and rebuilt
        /// with fresh localized text on each read.
        /// </summary>
        public static List<TestResult> MMIVersioningInstructions
        {
            get
            {
                return new List<TestResult> { MMIVersioningInstructions_From060To070,
                                              MMIVersioningInstructions_From050To060,
                                              MMIVersioningInstructions_From050To051,
                                              MMIVersioningInstructions_From040To050,
                                              MMIVersioningInstructions_From030To040,
                                              MMIVersioningInstructions_From001To030
                                              };
            }
        }

        /// <summary>
        /// Each instruction entry has status NotRun and lists localized steps that begin with
        /// unpacking and end with raising the version and packing. The version pair and the minimum
        /// GT version are written into the title as fixed text, not taken from the version fields.
        /// </summary>
        public static TestResult MMIVersioningInstructions_From001To030
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("MMIVersionChange_Unpack"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_AddSplash"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_AddSplashApplication"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_IncreaseVersion"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_Pack"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.NotRun, details,
                        LocalizationManager.GetString("MMIVersionChange_Title") + ": 0.0.1 -> 0.3.0" +
                        " (" + LocalizationManager.GetString("MMIVersionChange_GTRequired") + " 1.1.10)");

            }
        }

        /// <summary>
        /// Adds four include-related steps between unpacking and the version increase; the title
        /// gives 1.2.0 as the minimum GT version.
        /// </summary>
        public static TestResult MMIVersioningInstructions_From030To040
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("MMIVersionChange_Unpack"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_AddIncludeScript"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_AddTemplate"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_AddIncludeFolder"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_AddIncludeFiles"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_IncreaseVersion"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_Pack"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.NotRun, details,
                            LocalizationManager.GetString("MMIVersionChange_Title") + ": 0.3.0 -> 0.4.0" +
                            " (" + LocalizationManager.GetString("MMIVersionChange_GTRequired") + " 1.2.0)");
            }
        }

        /// <summary>
        /// Adds the MMI structure and playlist steps; its minimum GT version is the same 1.2.0 as
        /// the previous step.
        /// </summary>
        public static TestResult MMIVersioningInstructions_From040To050
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("MMIVersionChange_Unpack"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_AddMMIStructure"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_AddPlaylistsProperties"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_AddPlaylistsFolders"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_IncreaseVersion"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_Pack"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.NotRun, details,
                            LocalizationManager.GetString("MMIVersionChange_Title") + ": 0.4.0 -> 0.5.0" +
                            " (" + LocalizationManager.GetString("MMIVersionChange_GTRequired") + " 1.2.0)");
            }
        }

        /// <summary>
        /// This entry and the next both start from 0.5.0, one going to 0.5.1 and the other to
        /// 0.6.0, so the instruction list is not a single chain of consecutive versions.
        /// </summary>
        public static TestResult MMIVersioningInstructions_From050To051
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("MMIVersionChange_Unpack"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_SplitDispensingDirect"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_IncreaseVersion"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_Pack"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.NotRun, details,
                            LocalizationManager.GetString("MMIVersionChange_Title") + ": 0.5.0 -> 0.5.1" +
                            " (" + LocalizationManager.GetString("MMIVersionChange_GTRequired") + " 1.13.0)");
            }
        }

        /// <summary>
        /// Single content step, upgrading the screen saver, between unpacking and the version
        /// increase.
        /// </summary>
        public static TestResult MMIVersioningInstructions_From050To060
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("MMIVersionChange_Unpack"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_UpgradeScreenSaver"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_IncreaseVersion"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_Pack"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.NotRun, details,
                            LocalizationManager.GetString("MMIVersionChange_Title") + ": 0.5.0 -> 0.6.0" +
                            " (" + LocalizationManager.GetString("MMIVersionChange_GTRequired") + " 1.13.1)");
            }
        }

        /// <summary>
        /// The longest instruction, with seven steps between unpacking and the version increase.
        /// </summary>
        public static TestResult MMIVersioningInstructions_From060To070
        {
            get
            {
                List<string> details = null;
                details = new List<string>();
                details.Add(LocalizationManager.GetString("MMIVersionChange_Unpack"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_AddPictureBoxToDispensingScreen"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_AddPictureBoxReference"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_AddSelectionPlayType"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_AddSelectionMaskPictures"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_AddSelectionMaskPicturesReferences"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_UseSelectionMaskPicturesReferences"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_RemoveSelectionPictures"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_IncreaseVersion"));
                details.Add(LocalizationManager.GetString("MMIVersionChange_Pack"));

                return new TestResult(GigaTouchGlobal.TestResultStatus.NotRun, details,
                            LocalizationManager.GetString("MMIVersionChange_Title") + ": 0.6.0 -> 0.7.0" +
                            " (" + LocalizationManager.GetString("MMIVersionChange_GTRequired") + " 1.14.7)");
            }
        }

        #endregion

        #region XPath sections

        /// <summary>
        /// Holds the same object as MMIVersion_0_8_0, so it has to stay declared below that field;
        /// reassigning either field later does not update the other.
        /// </summary>
        public static FlexibleVersion xPathMMIVersion = MMIVersion_0_8_0;

        #endregion

        #region Version checkings

        /// <summary>
        /// Returns Ok at the first table entry equal to pVersion under FlexibleVersion's ==
        /// operator, and UnsupportedMMIVersion otherwise; a null table also gives the error code.
        /// No ordering is used, so 0.5.2 is rejected even though 0.5.1 and 0.6.0 are both in the
        /// table.
        /// </summary>
        public static GigaTouchGlobal.RetCodes IsSupportedMMIVersion(FlexibleVersion pVersion)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.UnsupportedMMIVersion;

            if (MMISupportedVersions != null)
            {
                foreach (FlexibleVersion version in MMISupportedVersions)
                {
                    if (version == pVersion)
                    {
                        lRetCode = GigaTouchGlobal.RetCodes.Ok;
                        break;
                    }
                }
            }

            return lRetCode;
        }

        /// <summary>
        /// Same exact-match search over MMIUpgradableVersions; a miss reports
        /// UnsupportedMMIVersion, the same code an unsupported version gets.
        /// </summary>
        public static GigaTouchGlobal.RetCodes IsUpgradableMMIVersion(FlexibleVersion pVersion)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.UnsupportedMMIVersion;

            if (MMIUpgradableVersions != null)
            {
                foreach (FlexibleVersion version in MMIUpgradableVersions)
                {
                    if (version == pVersion)
                    {
                        lRetCode = GigaTouchGlobal.RetCodes.Ok;
                        break;
                    }
                }
            }

            return lRetCode;
        }

        /// <summary>
        /// Same exact-match pattern as the MMI check, with the language table and its own failure
        /// code.
        /// </summary>
        public static GigaTouchGlobal.RetCodes IsSupportedLanguageVersion(FlexibleVersion pVersion)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.UnsupportedLanguagesVersion;

            if (LanguagesSupportedVersions != null)
            {
                foreach (FlexibleVersion version in LanguagesSupportedVersions)
                {
                    if (version == pVersion)
                    {
                        lRetCode = GigaTouchGlobal.RetCodes.Ok;
                        break;
                    }
                }
            }

            return lRetCode;
        }

        /// <summary>
        /// Only 0.0.1 and 0.1.0 pass, so a file stamped 0.2.0 gets UnsupportedDatabaseGTVersion.
        /// </summary>
        public static GigaTouchGlobal.RetCodes IsSupportedDatabaseGTVersion(FlexibleVersion pVersion)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.UnsupportedDatabaseGTVersion;

            if (DatabaseGTSupportedVersions != null)
            {
                foreach (FlexibleVersion version in DatabaseGTSupportedVersions)
                {
                    if (version == pVersion)
                    {
                        lRetCode = GigaTouchGlobal.RetCodes.Ok;
                        break;
                    }
                }
            }

            return lRetCode;
        }

        /// <summary>
        /// Exact match against the product table; 0.2.0 returns UnsupportedProductsVersion.
        /// </summary>
        public static GigaTouchGlobal.RetCodes IsSupportedProductVersion(FlexibleVersion pVersion)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.UnsupportedProductsVersion;

            if (ProductsSupportedVersions != null)
            {
                foreach (FlexibleVersion version in ProductsSupportedVersions)
                {
                    if (version == pVersion)
                    {
                        lRetCode = GigaTouchGlobal.RetCodes.Ok;
                        break;
                    }
                }
            }

            return lRetCode;
        }

        /// <summary>
        /// Exact match against the category table; 0.2.0 returns UnsupportedCategoriesVersion.
        /// </summary>
        public static GigaTouchGlobal.RetCodes IsSupportedCategoryVersion(FlexibleVersion pVersion)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.UnsupportedCategoriesVersion;

            if (CategoriesSupportedVersions != null)
            {
                foreach (FlexibleVersion version in CategoriesSupportedVersions)
                {
                    if (version == pVersion)
                    {
                        lRetCode = GigaTouchGlobal.RetCodes.Ok;
                        break;
                    }
                }
            }

            return lRetCode;
        }

        /// <summary>
        /// Exact match against the promotion table; 0.2.0 returns UnsupportedPromotionsVersion.
        /// </summary>
        public static GigaTouchGlobal.RetCodes IsSupportedPromotionVersion(FlexibleVersion pVersion)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.UnsupportedPromotionsVersion;

            if (PromotionsSupportedVersions != null)
            {
                foreach (FlexibleVersion version in PromotionsSupportedVersions)
                {
                    if (version == pVersion)
                    {
                        lRetCode = GigaTouchGlobal.RetCodes.Ok;
                        break;
                    }
                }
            }

            return lRetCode;
        }

        /// <summary>
        /// Exact match against the single planogram entry.
        /// </summary>
        public static GigaTouchGlobal.RetCodes IsSupportedPlanogramVersion(FlexibleVersion pVersion)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.UnsupportedPlanogramsVersion;

            if (PlanogramsSupportedVersions != null)
            {
                foreach (FlexibleVersion version in PlanogramsSupportedVersions)
                {
                    if (version == pVersion)
                    {
                        lRetCode = GigaTouchGlobal.RetCodes.Ok;
                        break;
                    }
                }
            }

            return lRetCode;
        }

        #endregion

        #region Features of different versions

        /// <summary>
        /// Compares against GTRequireUpgradeVersionLimit, which is 1.9.3 as initialized.
        /// </summary>
        public static bool GTVersionRequireUpgrade(FlexibleVersion pVersion)
        {
            return GTVersionRequireSpecificUpgrade(pVersion, GTRequireUpgradeVersionLimit);
        }

        /// <summary>
        /// Returns true when pActual is older than pTreshold. A lower major, or an equal major with
        /// a lower minor, decides at once. Otherwise, when both builds parse as integers, the
        /// result is true only for equal major and minor with a smaller build: 1.9.2 against 1.9.3
        /// gives true, and 1.10.0 against 1.9.3 gives false. A higher major never reaches true,
        /// because every later branch needs equal majors.
        /// </summary>
        public static bool GTVersionRequireSpecificUpgrade(FlexibleVersion pActual, FlexibleVersion pTreshold)
        {
            bool lRet = false;
            int lActual = 0;
            int lTreshold = 0;

            if (pActual.Major < pTreshold.Major)
            {
                lRet = true;
            }
            else if (pActual.Major == pTreshold.Major && pActual.Minor < pTreshold.Minor)
            {
                lRet = true;
            }
            else if (int.TryParse(pActual.Build, out lActual) == true && int.TryParse(pTreshold.Build, out lTreshold) == true)
            {
                if (pActual.Major == pTreshold.Major && pActual.Minor == pTreshold.Minor && lActual < lTreshold)
                {
                    lRet = true;
                }
            }
            else if (pActual.Major == pTreshold.Major && pActual.Minor == pTreshold.Minor && pActual.Build != pTreshold.Build)
            {
                lRet = true;
            }

            return lRet;
        }

        /// <summary>
        /// True from MMI structure 0.4.0 onward. It goes through IsVersionOrBetter, so null or the
        /// default version gives false.
        /// </summary>
        public static bool MMIVersionContainsStateMachineMergeScript(FlexibleVersion pVersion)
        {
            return IsVersionOrBetter(pVersion, MMIVersion_0_4_0);
        }

        /// <summary>
        /// Returns true when version is at least pTreshold. Either side being null or equal to
        /// GigaTouchGlobal.DefaultValue_Version gives false. A higher major, or the same major with
        /// a higher minor, is enough. At equal major and minor, identical build text gives true
        /// before any parsing; otherwise both builds go through Int32.Parse. Example: 0.5.1 against
        /// 0.5.0 gives true, and 0.4.9 against 0.5.0 gives false.
        /// </summary>
        public static bool IsVersionOrBetter(FlexibleVersion version, FlexibleVersion pTreshold)
        {
            bool lRes = false;

            try
            {
                if (version != null && pTreshold != null && 
                    version != GigaTouchGlobal.DefaultValue_Version && pTreshold != GigaTouchGlobal.DefaultValue_Version)
                {
                    if (version.Major > pTreshold.Major)
                    {
                        lRes = true;
                    }
                    else if (version.Major == pTreshold.Major && version.Minor > pTreshold.Minor)
                    {
                        lRes = true;
                    }
                    else if (version.Major == pTreshold.Major && version.Minor == pTreshold.Minor &&
                             version.Build == pTreshold.Build)
                    {
                        lRes = true;
                    }
                    else if (version.Major == pTreshold.Major && version.Minor == pTreshold.Minor &&
                             Int32.Parse(version.Build) > Int32.Parse(pTreshold.Build))
                    {
                        lRes = true;
                    }
                }
            }
            catch (System.Exception lEx)
            {
                // Logged and not rethrown, so a caller gets the same false for a parse failure as
                // for an older version.
                GigaTouchGlobal.WriteException(lEx);
            }

            return lRes;
        }

        // merging projects columns across multiple releases is really a pain
        // so, we better reset the content of the database

        public static bool GTVersionRequiresProjectsConfigurationReset(FlexibleVersion pVersion)
        {
            // A false from IsVersionOrBetter also covers null, the default version and builds that
            // cannot be parsed, so all of these lead to a reset. Example: 2.1.8 needs a reset,
            // while 2.1.9 and 2.2.0 do not.
            return (IsVersionOrBetter(pVersion, GTVersion_2_1_9) == false);
        }

        public static bool GTVersionRequiresProjectsConfigurationMerge(FlexibleVersion pVersion)
        {
            // A merge is needed for anything below 2.5.2, a later threshold than the reset's, so
            // any version below 2.1.9 answers true to both checks.
            return (IsVersionOrBetter(pVersion, GTVersion_2_5_2) == false);
        }

        public static bool GTVersionRequiresShowPreviewForcing(FlexibleVersion pConfigurationFileVersion)
        {
            // Compares the configuration file's version, not the running application's, against
            // 2.4.0. A null or default version gives true, so the preview is forced.
            return (IsVersionOrBetter(pConfigurationFileVersion, GTVersion_2_4_0) == false);
        }

        #endregion

        #region Upgrade

        #region MMI
        /// <summary>
        /// Only a source with the same major and minor as 0.0.1 is upgraded, whatever its build.
        /// Any other source returns Ok with nothing changed, so Ok does not show that an upgrade
        /// ran. An exception becomes the code that WriteException returns.
        /// </summary>
        public static GigaTouchGlobal.RetCodes UpgradeMMI(string pFullName, FlexibleVersion sourceMMIVersion)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (sourceMMIVersion.Major == MMIVersion_0_0_1.Major && sourceMMIVersion.Minor == MMIVersion_0_0_1.Minor)
                {
                    lRetCode = UpgradeMMI_From0_0_1To0_3_0(pFullName);
                }
            }
            catch (System.Exception lEx)
            {
                lRetCode = GigaTouchGlobal.WriteException(lEx);
            }

            return lRetCode;
        }

        /// <summary>
        /// Order matters: the MMIStructureVersion entry is written last, so a failure while reading
        /// sizes or saving images leaves the package at its old version and it still qualifies for
        /// this upgrade next time.
        /// </summary>
        private static GigaTouchGlobal.RetCodes UpgradeMMI_From0_0_1To0_3_0(string pFullName)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;
            System.Drawing.Bitmap lBitmap = null;
            PackageStructure lBinStructure = null;
            List<string> lValues = null;
            int lWidth;
            int lHeight;

            try
            {
                // Reads the screen size from the package settings. The code takes the first
                // returned value as width and the second as height, matching the order of the
                // requested keys. A non-numeric value makes Convert.ToInt32 throw, and the catch
                // turns that into the return code before anything is written.
                lRetCode = MMI.ForceGlobalRead_Globals(pFullName.TrimEnd('\\') + "\\" + PathManager.Settings,
                                                       new List<string> { "ScreenWidth",
                                                                          "ScreenHeight"
                                                                        },
                                                       out lValues);
                if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    lWidth = Convert.ToInt32(lValues[0]);
                    lHeight = Convert.ToInt32(lValues[1]);

                    // The splash images are a transparent bitmap the size of the screen.
                    lRetCode = ImageManager.CreateTransparentImage(lWidth, lHeight, out lBitmap);
                }

                // lBitmap is set only when both the settings read and the image creation
                // succeeded, and this status check makes sure of that before Save is called.
                if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Existing splash files are kept; only missing ones are written, as PNG data
                    // under a name with no extension.
                    if (System.IO.File.Exists(pFullName.TrimEnd('\\') + "\\" + PathManager.App + "\\SplashApplication") == false)
                    {
                        // The path is built with backslashes and converted to the platform
                        // separator only for the save call.
                        lBitmap.Save((pFullName.TrimEnd('\\') + "\\" + PathManager.App + "\\SplashApplication").Replace('\\', System.IO.Path.DirectorySeparatorChar),
                                    System.Drawing.Imaging.ImageFormat.Png);
                    }

                    if (System.IO.File.Exists(pFullName.TrimEnd('\\') + "\\" + PathManager.App + "\\Splash") == false)
                    {
                        lBitmap.Save((pFullName.TrimEnd('\\') + "\\" + PathManager.App + "\\Splash").Replace('\\', System.IO.Path.DirectorySeparatorChar),
                                    System.Drawing.Imaging.ImageFormat.Png);
                    }
                }

                if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // An older package's module list has no splash pictures module, and without it
                    // the pictures are left out when the package is stored or packed. A folder with
                    // no list, or an empty one, gets the full list, this module included, when it is
                    // packed.
                    lBinStructure = new PackageStructure();
                    // The conditions run left to right and stop early: Open is tried only when
                    // BinStruct.xml exists, the count check keeps Modules[0] from being read on an
                    // empty list, and an index below zero means the startup pictures module is
                    // absent, so a second run does not add it again.
                    if (System.IO.File.Exists(pFullName.TrimEnd('\\') + "\\BinStruct.xml") && lBinStructure.Open(pFullName) == GigaTouchGlobal.RetCodes.Ok && lBinStructure.Body.Modules.Modules.Count > 0 && lBinStructure.GetModuleIndex(VallaNexEnums.MMIModuleSubtype.StartupPictures) < 0)
                    {
                        // The new module takes the code of the first listed module, and Save runs
                        // only when AddModule returns Ok.
                        lRetCode = lBinStructure.AddModule(PackUnpack.GenerateBinModule(VallaNexEnums.MMIModuleSubtype.StartupPictures, false, "", lBinStructure.Body.Modules.Modules[0].Code));
                        if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            lRetCode = lBinStructure.Save();
                        }
                    }
                }

                if (lRetCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The version stamp is written as the literal text "0.3.0", not taken from
                    // MMIVersion_0_3_0.
                    lRetCode = MMI.ForceGlobalWrite_Globals(pFullName.TrimEnd('\\') + "\\" + PathManager.Settings,
                                                            new List<string> { "MMIStructureVersion" },
                                                            new List<string> { "0.3.0" });
                }
            }
            catch (System.Exception lEx)
            {
                lRetCode = GigaTouchGlobal.WriteException(lEx);
            }

            return lRetCode;
        }

        #endregion

        #region GT

        /// <summary>
        /// Runs each step whose threshold sourceVersion is below, oldest first, asking
        /// GTVersionRequireSpecificUpgrade once for each threshold. Each step's code replaces the
        /// previous one, so the value returned is that of the last step run, or Ok when none ran.
        /// Example: from 1.4.2 the 1.1.12 step is skipped, and the 1.5, 1.8 and 1.9.3 steps run.
        /// </summary>
        public static GigaTouchGlobal.RetCodes UpgradeGT(FlexibleVersion sourceVersion)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;
           
            try
            {
                if (GTVersionRequireSpecificUpgrade(sourceVersion, GTVersion_1_1_12) == true)
                {
                    lRetCode = UpgradeGT_To1_1_12();
                }
                if (GTVersionRequireSpecificUpgrade(sourceVersion, GTVersion_1_5_x) == true)
                {
                    lRetCode = UpgradeGT_To1_5();
                }
                if (GTVersionRequireSpecificUpgrade(sourceVersion, GTVersion_1_8_x) == true)
                {
                    lRetCode = UpgradeGT_To1_8();
                }
                if (GTVersionRequireSpecificUpgrade(sourceVersion, GTVersion_1_9_3) == true)
                {
                    lRetCode = UpgradeGT_To1_9_3();
                }

            }
            catch (System.Exception lEx)
            {
                lRetCode = GigaTouchGlobal.WriteException(lEx);
            }

            return lRetCode;
        }

        /// <summary>
        /// Deletes the two screen editor dock layout files if they exist; the second deletion's
        /// code overwrites the first. UpgradeGT_To1_9_3 does the same work, so a source older than
        /// 1.1.12 goes through these deletions twice.
        /// </summary>
        private static GigaTouchGlobal.RetCodes UpgradeGT_To1_1_12()
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;
            string lPath = "";

            try
            {
                // remove one xml file that is no more necessary 
                lPath = ConfigurationManager.ScrEditorDockConfigFullName;
                if (System.IO.File.Exists(lPath) == true)
                {
                    lRetCode = SystemUtil.DeleteFile(lPath);
                }
                // remove one xml file that is no more necessary
                lPath = ConfigurationManager.ScrEditorDefaultDockConfigFullName;
                if (System.IO.File.Exists(lPath) == true)
                {
                    lRetCode = SystemUtil.DeleteFile(lPath);
                }
            }
            catch (System.Exception lEx)
            {
                lRetCode = GigaTouchGlobal.WriteException(lEx);
            }

            return lRetCode;
        }

        /// <summary>
        /// Has no try block of its own; LoadOldFormatMMIs handles its own exceptions and UpgradeGT
        /// catches anything else.
        /// </summary>
        private static GigaTouchGlobal.RetCodes UpgradeGT_To1_5()
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;

            // we need to load the MMIs, using the old method, in order to upgrade them to xml format 
            lRetCode = LoadOldFormatMMIs();

            return lRetCode;
        }

        /// <summary>
        /// Overwrites the configured reference email with a fixed value, whatever was set before.
        /// The assignment goes to Program.GlobalConfig, and nothing in this method saves it.
        /// </summary>
        private static GigaTouchGlobal.RetCodes UpgradeGT_To1_8()
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                Program.GlobalConfig.WorldReferenceEmail = "spares.europe@supplier.example";
            }
            catch (System.Exception lEx)
            {
                lRetCode = GigaTouchGlobal.WriteException(lEx);
            }

            return lRetCode;
        }

        /// <summary>
        /// Same deletions as UpgradeGT_To1_1_12, run for sources below 1.9.3.
        /// </summary>
        private static GigaTouchGlobal.RetCodes UpgradeGT_To1_9_3()
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;
            string lPath = "";

            try
            {
                // remove one xml file that is no more necessary 
                lPath = ConfigurationManager.ScrEditorDockConfigFullName;
                if (System.IO.File.Exists(lPath) == true)
                {
                    lRetCode = SystemUtil.DeleteFile(lPath);
                }
                // remove one xml file that is no more necessary
                lPath = ConfigurationManager.ScrEditorDefaultDockConfigFullName;
                if (System.IO.File.Exists(lPath) == true)
                {
                    lRetCode = SystemUtil.DeleteFile(lPath);
                }
            }
            catch (System.Exception lEx)
            {
                lRetCode = GigaTouchGlobal.WriteException(lEx);
            }

            return lRetCode;
        }


        #endregion

        #region ConfigurationFile

        /// <summary>
        /// When the legacy MMIs file exists, opens it in the old binary format and records each
        /// listed package's FullRepositoryPath in Program.OutOfRepositoryMMIs, replacing any
        /// earlier list. A missing file or a null list leaves that property untouched and still
        /// returns Ok, while a failed Open returns its own code.
        /// </summary>
        public static GigaTouchGlobal.RetCodes LoadOldFormatMMIs()
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (System.IO.File.Exists(PathManager.MMIsFullName) == true)
                {
                    MMIs lMMIs = new MMIs();
                    lRetCode = lMMIs.Open(false); // Open old binary format 
                    if (lRetCode == GigaTouchGlobal.RetCodes.Ok && lMMIs.MMIList != null)
                    {
                        Program.OutOfRepositoryMMIs = new List<string>();
                        for (int i = 0; i < lMMIs.MMIList.Count; i++)
                        {
                            Program.OutOfRepositoryMMIs.Add(lMMIs.MMIList[i].FullRepositoryPath);
                        }
                    }
                }
            }
            catch (System.Exception lEx)
            {
                lRetCode = GigaTouchGlobal.WriteException(lEx);
            }

            return lRetCode;
        }

        #endregion

        #endregion

        #region Version Features

        /// <summary>
        /// When an application version is given, it decides alone: 1.4.1 or later sends all files
        /// to a separate folder on the SD card, and anything else sends only playlists with
        /// temporary names. The MMI structure version is consulted only when the application
        /// version is null, with 0.8.0 as its threshold. Example: application 1.4.0 with MMI 0.12.0
        /// gives OnlyPlaylistsWithTemporaryNames.
        /// </summary>
        public static GigaTouchGlobal.MMIItemsSendMethod GetSendMethodForMMI(FlexibleVersion pApplicationVersion,
                                                                             FlexibleVersion pMMIStructureVersion)
        {
            GigaTouchGlobal.MMIItemsSendMethod lRet = GigaTouchGlobal.MMIItemsSendMethod.OnlyPlaylistsWithTemporaryNames;

            if (pApplicationVersion != null)
            {
                if (VersionManager.IsVersionOrBetter(pApplicationVersion, Application_1_4_1) == true)
                {
                    lRet = GigaTouchGlobal.MMIItemsSendMethod.AllFilesToSeparareFolderOnSD;
                }
            }
            else if(VersionManager.IsVersionOrBetter(pMMIStructureVersion, MMIVersion_0_8_0) == true)
            {
                lRet = GigaTouchGlobal.MMIItemsSendMethod.AllFilesToSeparareFolderOnSD;
            }

            return lRet;
        }

        /// <summary>
        /// This and the feature checks that follow return false for null before calling
        /// IsVersionOrBetter, then test against one table threshold; a default or unparsable
        /// version also gives false. Dispensing images start at MMI 0.7.0.
        /// </summary>
        public static bool MMIVersionSupportsDispensingImages(FlexibleVersion pFileVersion)
        {
            bool lRet = false;

            if (pFileVersion != null)
            {
                lRet = IsVersionOrBetter(pFileVersion, MMIVersion_0_7_0);
            }

            return lRet;
        }

        /// <summary>
        /// Same 0.7.0 threshold as dispensing images, so the two features switch on together.
        /// </summary>
        public static bool MMIVersionForcesNumberedSelectionPlayVariables(FlexibleVersion pFileVersion)
        {
            bool lRet = false;

            if (pFileVersion != null)
            {
                lRet = IsVersionOrBetter(pFileVersion, MMIVersion_0_7_0);
            }

            return lRet;
        }

        /// <summary>
        /// Language buttons start at MMI 0.9.0.
        /// </summary>
        public static bool MMIVersionManagesLanguageButtons(FlexibleVersion pFileVersion)
        {
            bool lRet = false;

            if (pFileVersion != null)
            {
                lRet = IsVersionOrBetter(pFileVersion, MMIVersion_0_9_0);
            }

            return lRet;
        }

        /// <summary>
        /// Language pictures start at MMI 0.11.0, two versions after language buttons.
        /// </summary>
        public static bool MMIVersionManagesLanguagePictures(FlexibleVersion pFileVersion)
        {
            bool lRet = false;

            if (pFileVersion != null)
            {
                lRet = IsVersionOrBetter(pFileVersion, MMIVersion_0_11_0);
            }

            return lRet;
        }

        /// <summary>
        /// Container and design sizes start at MMI 0.12.0, the newest supported MMI version.
        /// </summary>
        public static bool MMIVersionManagesContainerAndDesignSizes(FlexibleVersion pFileVersion)
        {
            bool lRet = false;

            if (pFileVersion != null)
            {
                lRet = IsVersionOrBetter(pFileVersion, MMIVersion_0_12_0);
            }

            return lRet;
        }

        /// <summary>
        /// Products, categories, promotions and the GT database all place language pictures at
        /// 0.1.0 and container and design sizes at 0.2.0, each through its own field.
        /// </summary>
        public static bool ProductVersionManagesLanguagePictures(FlexibleVersion pFileVersion)
        {
            bool lRet = false;

            if (pFileVersion != null)
            {
                lRet = IsVersionOrBetter(pFileVersion, ProductsVersion_0_1_0);
            }

            return lRet;
        }

        /// <summary>
        /// Uses ProductsVersion_0_2_0, which is not in the supported product table.
        /// </summary>
        public static bool ProductVersionManagesContainerAndDesignSizes(FlexibleVersion pFileVersion)
        {
            bool lRet = false;

            if (pFileVersion != null)
            {
                lRet = IsVersionOrBetter(pFileVersion, ProductsVersion_0_2_0);
            }

            return lRet;
        }

        public static bool CategoryVersionManagesLanguagePictures(FlexibleVersion pFileVersion)
        {
            bool lRet = false;

            if (pFileVersion != null)
            {
                lRet = IsVersionOrBetter(pFileVersion, CategoriesVersion_0_1_0);
            }

            return lRet;
        }

        /// <summary>
        /// Uses CategoriesVersion_0_2_0, which is not in the supported category table.
        /// </summary>
        public static bool CategoryVersionManagesContainerAndDesignSizes(FlexibleVersion pFileVersion)
        {
            bool lRet = false;

            if (pFileVersion != null)
            {
                lRet = IsVersionOrBetter(pFileVersion, CategoriesVersion_0_2_0);
            }

            return lRet;
        }

        public static bool PromotionVersionManagesLanguagePictures(FlexibleVersion pFileVersion)
        {
            bool lRet = false;

            if (pFileVersion != null)
            {
                lRet = IsVersionOrBetter(pFileVersion, PromotionsVersion_0_1_0);
            }

            return lRet;
        }

        /// <summary>
        /// Uses PromotionsVersion_0_2_0, which is not in the supported promotion table.
        /// </summary>
        public static bool PromotionVersionManagesContainerAndDesignSizes(FlexibleVersion pFileVersion)
        {
            bool lRet = false;

            if (pFileVersion != null)
            {
                lRet = IsVersionOrBetter(pFileVersion, PromotionsVersion_0_2_0);
            }

            return lRet;
        }

        public static bool DatabaseGTVersionManagesLanguagePictures(FlexibleVersion pFileVersion)
        {
            bool lRet = false;

            if (pFileVersion != null)
            {
                lRet = IsVersionOrBetter(pFileVersion, DatabaseGTVersion_0_1_0);
            }

            return lRet;
        }

        /// <summary>
        /// Uses DatabaseGTVersion_0_2_0, which is above CurrentDatabaseGTVersion.
        /// </summary>
        public static bool DatabaseGTVersionManagesContainerAndDesignSizes(FlexibleVersion pFileVersion)
        {
            bool lRet = false;

            if (pFileVersion != null)
            {
                lRet = IsVersionOrBetter(pFileVersion, DatabaseGTVersion_0_2_0);
            }

            return lRet;
        }

        /// <summary>
        /// True for any non-null version below CurrentDatabaseGTVersion, and also for the default
        /// version or a build that cannot be parsed, since IsVersionOrBetter returns false for
        /// those. Null returns false, so a missing version never asks for an upgrade. Example:
        /// 0.0.1 gives true, and 0.1.0 gives false.
        /// </summary>
        public static bool DatabaseGTVersionRequiresUpgrade(FlexibleVersion pFileVersion)
        {
            bool lRet = false;

            if (pFileVersion != null)
            {
                lRet = !IsVersionOrBetter(pFileVersion, CurrentDatabaseGTVersion);
            }

            return lRet;
        }

        /// <summary>
        /// An exact, case-sensitive comparison against one machine type code; null or any other
        /// text gives false.
        /// </summary>
        public static bool MachineTypeUsesDesignSizesFilter(string pMachineType)
        {
            bool lRet = false;

            if (pMachineType == "8D")
            {
                lRet = true;
            }

            return lRet;
        }
        #endregion

        #region MachinesFilesVersion Compatibility
        // versions from 1.66
        public static FlexibleVersion CantoVersion_1_66 = new FlexibleVersion(1, 66);
        // versions from 1.82
        public static FlexibleVersion KarismaVersion_1_82 = new FlexibleVersion(1, 82);
        // Versions from 1.39 T9
        public static FlexibleVersion FerraraVersion_1_39_T9 = new FlexibleVersion(1, 39, "T9");
        // Versions from 1.39 T9
        public static FlexibleVersion LioniVersion_1_39_T9 = new FlexibleVersion(1, 39, "T9");
        // Mirante Versions T10 = 1.10 64Mb, T11+ = 2.0 512Mb
        public static FlexibleVersion MiranteVersion_1_10_T10 = new FlexibleVersion(1, 10, "T10");
        // Las nuevas versiones de Sense Pay en la máquina Mirante son a partir de 2.0.
        public static FlexibleVersion MiranteVersion_2_0 = new FlexibleVersion(2, 0);
        #endregion

        #region ApplicationVersion Compatibility
        /// <summary>
        /// Threshold for GetSendMethodForMMI. Because that method reads it only when called, it can
        /// be declared after the method.
        /// </summary>
        private static FlexibleVersion Application_1_4_1 = new FlexibleVersion(1, 4, "1");
        #endregion

        #region HACK sections

        #region SambaTouch Version 
        public static FlexibleVersion SambaTouch_MMIPllSplitted = new FlexibleVersion(99, 99, "99");
        #endregion

        #region CantoTouch version which contained Beba tune SCR images
        /// <summary>
        /// These two hold equal values but are separate objects, so changing one does not change
        /// the other.
        /// </summary>
        public static FlexibleVersion CantoTouch_BatteriaBlue_ImportPllMenu = new FlexibleVersion(0, 5, "5");
        public static FlexibleVersion CantoTouch_BatteriaBlue_MMIPllSplitted = new FlexibleVersion(0, 5, "5");
        #endregion

        #region CantoTouch version for IVS
        public static FlexibleVersion CantoTouch_IVS_ImportPllMenu = new FlexibleVersion(0, 2, "0");
        public static FlexibleVersion CantoTouch_IVS_MMIPllSplitted = new FlexibleVersion(0, 2, "0");
        #endregion

        #region CantoTouch version for TTI
        public static FlexibleVersion CantoTouch_TTI_ImportPllMenu = new FlexibleVersion(0, 3, "0");
        public static FlexibleVersion CantoTouch_TTI_MMIPllSplitted = new FlexibleVersion(0, 3, "0");
        #endregion

        #region CantoTouch version for TSL
        public static FlexibleVersion CantoTouch_TSL_MMIPllSplitted = new FlexibleVersion(0, 7, "0");
        #endregion

        #region CantoTouch version for Battery Blue
        public static FlexibleVersion CantoTouch_TSLB_MMIPllSplitted = new FlexibleVersion(1, 0, "0");
        #endregion

        #endregion

    }
}
