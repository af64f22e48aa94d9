/*
 * Converts packages between three forms: a working folder tree, a Modules folder holding one
 * packed file per module, and a single .bin built by appending module files in order. Each
 * conversion opens a package structure that lists the modules in order, which the methods look for
 * and move as BinStruct.xml. It can also open MMI, database and languages structure XMLs, which
 * list the files each module carries. When the package structure is empty, GenerateBinModules
 * derives a module list from those XMLs or from a fixed default set. PrepareModule packs a module
 * with VallaNex.BinEditor.CreateTreeFile, either from a single folder or from a temporary list
 * file. Unpacking extracts into a shared scratch folder, records what arrived and moves it to its
 * Windows destination, while the IsNeeded overloads and the three subtype-group checks decide
 * which modules take part and which XML records them.
 */
using System;
using System.IO;
using System.Collections.Generic;
using GigaTouch.XmlConversion;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.Package;

namespace GigaTouch.Package
{
    /// <summary>
    /// Stateless apart from the tree-name fields below; every method works on the folders and files
    /// passed in. The fixed list-file path shared by PrepareModule and PrepareListFile means two
    /// packing runs must not overlap.
    /// </summary>
    public static class PackUnpack
    {
        #region constants
        /// <summary>
        /// Public compile-time constant: other assemblies that read it get the value baked in when
        /// they are built, so changing it needs them rebuilt as well.
        /// </summary>
        public const bool SelectBinModules = false;
        /// <summary>
        /// Folder under PathManager.ResourceFilesPath that holds the list file. PrepareListFile
        /// writes that file there, PrepareModule hands its path to CreateTreeFile and deletes it
        /// after each pack.
        /// </summary>
        private const string preparationFolderName = "MMIPreparation";
        #endregion

        #region fields
        /// <summary>
        /// Static backing field for ApplicationTreeName. Being static, one assignment changes the
        /// name for every caller in the process.
        /// </summary>
        private static string applicationTreeName = "applicationTree";
        /// <summary>
        /// Static backing field for FontTreeName, shared process-wide like the other tree names.
        /// </summary>
        private static string fontTreeName = "fontTree";
        /// <summary>
        /// Static backing field for ProgramTreeName, shared process-wide like the other tree names.
        /// </summary>
        private static string programTreeName = "programTree";
        private static string paramFileName = "FlashLoadParams";
        /// <summary>
        /// File name of the list that PrepareListFile writes and PrepareModule deletes. Both build
        /// the full path from this field and preparationFolderName, so the two paths always agree.
        /// </summary>
        private static string listFileName = "ModuleContent.lst";
        #endregion

        #region public enum PackMode
        /// <summary>
        /// Packing choice with explicit numeric values, so a value stored or cast as a number keeps
        /// its meaning if members are reordered.
        /// </summary>
        public enum PackMode
        {
            Complete = 0,
            DoNotPackMedia = 1
        }
        #endregion

        #region public static string ApplicationTreeName
        /// <summary>
        /// Reads and writes the static applicationTreeName. There is no validation, so null or ""
        /// is stored as given.
        /// </summary>
        public static string ApplicationTreeName 
        {
            get
            {
                return applicationTreeName;
            }
            set
            {
                applicationTreeName = value;
            }
        }
        #endregion

        #region public static string FontTreeName
        /// <summary>
        /// Reads and writes the static fontTreeName; as with the other tree names, a set is seen by
        /// every later reader.
        /// </summary>
        public static string FontTreeName 
        {
            get
            {
                return fontTreeName;
            }
            set
            {
                fontTreeName = value;
            }
        }
        #endregion

        #region public static string ProgramTreeName
        /// <summary>
        /// Reads and writes the static programTreeName; a set is seen by every later reader in the
        /// process.
        /// </summary>
        public static string ProgramTreeName 
        {
            get
            {
                return programTreeName;
            }
            set
            {
                programTreeName = value;
            }
        }
        #endregion

        #region folders
        /// <summary>
        /// Builds per-module files in pTargetFull\Modules from the working folder pSourceFull, and
        /// brings the structure XMLs up to date. With pCheckModuleNecessity, only modules whose
        /// structure entry is Edited are rebuilt. The check is turned off when the Modules folder
        /// has to be created or a non-media MMI module file is missing, so a fresh or incomplete
        /// target is rebuilt in full. bGlobalsOnly limits MMI-group rebuilds to
        /// UserInterfaceStructure. A null MMI or database structure is opened from
        /// pSourceFull\Settings when the chosen sub-packages need it, a null languages structure
        /// always.
        /// </summary>
        public static GigaTouchGlobal.RetCodes FolderToModules(string pSourceFull, string pTargetFull, bool pCheckModuleNecessity, GigaTouchGlobal.ManagedModuleTypes pModulesToCreate, SubPackages pSubPackagesToCreate, GigaTouchGlobal.ManagedDataTypes pDataToCreate, MMIStructure pMMIStructure, DatabaseStructure pDatabaseStructure, LanguagesStructure pLanguagesStructure, bool bGlobalsOnly, out string errorString)
        {
            // retCode gates every step of the method. Each block runs only while it is Ok, so the
            // first failure skips all later work and is the value returned.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // Carries VallaNex errors from SafeBox extraction and PrepareModule. The generation
            // loop checks it together with retCode before each module.
            VallaNex.Error internalCode = VallaNex.Error.NoError;
            PackageStructure binStructure = null;
            XmlCommon_Module structureModule = null;
            List<XmlCommon_Content> modContent = null;
            PackageStructure_Module binModule = null;
            // Change flags for the package and the three structure XMLs. They are acted on only
            // after the generation loop, and only while retCode is still Ok.
            bool saveBinStructure = false;
            bool saveMMIStructure = false;
            bool saveDBStructure = false;
            bool saveLanguageStructure = false;
            string srcGlobalSettingsPath = "";
            string srcProductsSettingsPath = "";
            string trgModuleFolder = "";
            string currentModName = "";
            // Block codes start at "FF", the value the generation loop compares against. A code
            // read by ForceGlobalsInfoRead or ForceProductsInfoRead replaces it and is later
            // copied into modules whose Code is still "FF".
            string blockCode = "FF";
            string newBlockCode = "FF";
            FlexibleVersion machineVersion = null;
            FlexibleVersion productsVersion = null;
            FlexibleVersion languagesVersion = null;
            GigaTouchGlobal.PlaylistManagementMode plManagementMode = GigaTouchGlobal.PlaylistManagementMode.Classic;
            FlexibleVersion numbersVersion = null;
            string numbersVersionString = "";
            bool numbersVersionIsMeaningful = false;
            // Decides per module whether PrepareModule rebuilds its file; it is assigned inside
            // the loop for each needed module.
            bool prepare = false;
            errorString = "";
            try
            {
                // Each path joins a TrimEnd('\\') root and one backslash, so roots with or without
                // a trailing separator work. E.g. "C:\Work\" and "C:\Work" both give "C:\Work\"
                // followed by PathManager.Modules. A null pSourceFull or pTargetFull throws here
                // and ends in the catch block.
                trgModuleFolder = pTargetFull.TrimEnd('\\') + "\\" + PathManager.Modules;
                srcGlobalSettingsPath = pSourceFull.TrimEnd('\\') + "\\" + PathManager.Settings;
                srcProductsSettingsPath = pSourceFull.TrimEnd('\\') + "\\" + PathManager.Products;
                #region CHECK PARAMETERS
                // Only an empty source string is rejected. An existing source folder is not
                // required at this point: missing settings files later come back as
                // FileDoesNotExist and are tolerated.
                if (retCode == GigaTouchGlobal.RetCodes.Ok && pSourceFull == "")
                {
                    retCode = GigaTouchGlobal.RetCodes.NoSourceFolder;
                }
                // Creating the Modules folder also turns off the necessity check. No module file
                // can exist in a folder that was just made, so every needed module is rebuilt.
                if (retCode == GigaTouchGlobal.RetCodes.Ok && !SystemUtil.FolderExists(trgModuleFolder))
                {
                    retCode = SystemUtil.CreateFolder(trgModuleFolder, false, true);
                    pCheckModuleNecessity = false;
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pSubPackagesToCreate.MMI || pSubPackagesToCreate.Playlist || pSubPackagesToCreate.Database || pSubPackagesToCreate.Planogram)
                    {
                        // A structure passed in by the caller is used as it is, so the caller sees
                        // the AddModule and SetModuleContent changes made below on its own object.
                        if (pMMIStructure == null)
                        {
                            pMMIStructure = new MMIStructure();
                            retCode = pMMIStructure.Open(pSourceFull.TrimEnd('\\') + "\\" + PathManager.Settings);
                            // A missing MMIStructure.xml is accepted: the new, empty structure is
                            // kept, and modules it does not list fall back to GenerateModule in
                            // the loop.
                            if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist)
                            {
                                retCode = GigaTouchGlobal.RetCodes.Ok;
                            }
                        }
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pSubPackagesToCreate.Database || pSubPackagesToCreate.Planogram)
                    {
                        // The database structure is needed only for the Database and Planogram
                        // sub-packages; otherwise it stays null and the loop's lookups skip it.
                        if (pDatabaseStructure == null)
                        {
                            pDatabaseStructure = new DatabaseStructure();
                            retCode = pDatabaseStructure.Open(pSourceFull.TrimEnd('\\') + "\\" + PathManager.Settings);
                            if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist)
                            {
                                retCode = GigaTouchGlobal.RetCodes.Ok;
                            }
                        }
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Languages modules are needed whatever sub-packages are chosen (see IsNeeded),
                    // so the languages structure is opened always, as in FolderToBin.
                    if (pLanguagesStructure == null)
                    {
                        // As with the other XMLs, a missing LanguagesStructure.xml leaves an empty
                        // structure rather than an error.
                        pLanguagesStructure = new LanguagesStructure();
                        retCode = pLanguagesStructure.Open(pSourceFull.TrimEnd('\\') + "\\" + PathManager.Settings);
                        if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist)
                        {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }
                }
                #endregion
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The target copy of BinStruct.xml wins when one exists, otherwise the source
                    // copy is read. The move at the end of this method puts a copy in the target,
                    // so later calls read that one first.
                    binStructure = new PackageStructure();
                    if (SystemUtil.FileExists(pTargetFull.TrimEnd('\\') + @"\BinStruct.xml"))
                    {
                        retCode = binStructure.Open(pTargetFull);
                    }
                    else
                    {
                        retCode = binStructure.Open(pSourceFull);
                    }
                    // No package structure at all is accepted. Its empty module list then leads
                    // GenerateBinModules below to build one.
                    if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist)
                    {
                        retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
                #region check existence of possible modules
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // This pre-pass runs only with the necessity check still on and a populated
                    // structure. It gives entries an Index, turns the check off when a non-media
                    // MMI module file is missing, and restores absent non-MMI module files from
                    // the target's SafeBox file.
                    if (pCheckModuleNecessity && binStructure != null && binStructure.Body != null && binStructure.Body.Modules != null && binStructure.Body.Modules.Modules != null)
                    {
                        //search for the file structure of every possible module
                        for (int i = 0; i < binStructure.Body.Modules.Modules.Count; i++)
                        {
                            // An Index of -1 means the entry has none yet. It takes its list
                            // position, which also names its module file through
                            // PathManager.GetModuleName; e.g. the entry at position 3 gets Index
                            // 3.
                            if (binStructure.Body.Modules.Modules[i].Index == -1)
                            {
                                binStructure.Body.Modules.Modules[i].Index = i;
                                saveBinStructure = true;
                            }
                            currentModName = PathManager.GetModuleName(binStructure.Body.Modules.Modules[i].Index);
                            // QtOSLibraries has the MMIModule type but is handled with the non-MMI
                            // modules, here and in the generation loop.
                            if (binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule && binStructure.Body.Modules.Modules[i].SubType != VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                            {
                                // Media modules are not counted, so a missing media file alone
                                // does not force a full rebuild; with NoModules nothing here can
                                // turn the check off.
                                if (pModulesToCreate != GigaTouchGlobal.ManagedModuleTypes.NoModules && !binStructure.Body.Modules.Modules[i].IsMediaModule && !SystemUtil.FileExists(trgModuleFolder.TrimEnd('\\') + "\\" + currentModName))
                                {
                                    pCheckModuleNecessity = false;
                                }
                            }
                            else
                            {
                                // Non-MMI modules are never built from the folder. A missing one
                                // is pulled from the target's SafeBox file by its IndexInSafeBox,
                                // and only when that SafeBox file exists.
                                if (!SystemUtil.FileExists(trgModuleFolder.TrimEnd('\\') + "\\" + currentModName) && SystemUtil.FileExists(pTargetFull + "\\" + binStructure.SafeBoxName))
                                {
                                    internalCode = VallaNex.BinEditor.ExtractModule(trgModuleFolder.TrimEnd('\\') + "\\" + currentModName, pTargetFull.TrimEnd('\\') + "\\" + binStructure.SafeBoxName, (uint)binStructure.Body.Modules.Modules[i].IndexInSafeBox, true);
                                }
                                // internalCode still holds NoError when no extraction was
                                // attempted, so only a failed extraction maps to
                                // ExtractionFromSafeBox and ends the pre-pass.
                                if (internalCode != VallaNex.Error.NoError)
                                {
                                    retCode = GigaTouchGlobal.RetCodes.ExtractionFromSafeBox;
                                    break;
                                }
                            }
                        }
                    }
                }
                #endregion
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Globals are read when the structure holds MMI modules or is empty, since
                    // GenerateBinModules uses their versions and block code. A missing globals
                    // file or folder is tolerated and leaves blockCode at "FF".
                    if (binStructure.HasMMIModules || binStructure.Body.Modules.Modules.Count == 0)
                    {
                        retCode = GigaTouchGlobal.ForceGlobalsInfoRead(srcGlobalSettingsPath, out numbersVersion, out newBlockCode, out machineVersion, out languagesVersion, out plManagementMode,
                            out numbersVersionString, out numbersVersionIsMeaningful);
                        if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist || retCode == GigaTouchGlobal.RetCodes.FolderDoesNotExist)
                        {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                        else
                        {
                            // Any result other than a missing file takes the returned block code.
                            // If that result is an error, it also stops every later step.
                            blockCode = newBlockCode;
                        }
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Products info comes from the Products folder. A code read here, when
                    // present, overrides the one from the globals, because it is assigned last.
                    if (binStructure.HasDatabaseModules || binStructure.Body.Modules.Modules.Count == 0)
                    {
                        retCode = GigaTouchGlobal.ForceProductsInfoRead(srcProductsSettingsPath, out productsVersion, out newBlockCode);
                        if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist || retCode == GigaTouchGlobal.RetCodes.FolderDoesNotExist)
                        {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                        else
                        {
                            blockCode = newBlockCode;
                        }
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // An empty package structure gets a list built from the opened XMLs, and the
                    // new list must then be saved. A populated structure starts with saving off,
                    // and only changes made in the loop below turn saving back on.
                    if (binStructure.Body.Modules.Modules.Count == 0)
                    {
                        retCode = GenerateBinModules(pSourceFull, numbersVersion, machineVersion, blockCode, numbersVersionString, numbersVersionIsMeaningful, pMMIStructure, productsVersion, pDatabaseStructure, pLanguagesStructure, ref binStructure);
                        saveBinStructure = true;
                    }
                    else
                    {
                        saveBinStructure = false;
                    }
                }
                #region MODULES GENERATION
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Generation loop. It walks the package modules in their stored order, and its
                    // first statement stops it at the first error.
                    for (int i = 0; i < binStructure.Body.Modules.Modules.Count; i++)
                    {
                        if (internalCode != VallaNex.Error.NoError || retCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            break;
                        }
                        // MMI-type modules need pModulesToCreate other than NoModules, and other
                        // types need it other than MMIModulesOnly. E.g. with MMIModulesOnly a
                        // CPUModule-type entry fails both tests and is left alone.
                        if ((binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule && pModulesToCreate != GigaTouchGlobal.ManagedModuleTypes.NoModules)
                            || (binStructure.Body.Modules.Modules[i].Type != VallaNex.ModuleType.MMIModule && pModulesToCreate != GigaTouchGlobal.ManagedModuleTypes.MMIModulesOnly))
                        {
                            // MMI-type modules must be wanted by IsNeeded for the chosen
                            // sub-packages. Non-MMI modules and QtOSLibraries pass regardless of
                            // the sub-packages.
                            if (IsNeeded(binStructure.Body.Modules.Modules[i].SubType, pSubPackagesToCreate) || binStructure.Body.Modules.Modules[i].Type != VallaNex.ModuleType.MMIModule || binStructure.Body.Modules.Modules[i].SubType == VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                            {
                                // Entries still without an Index get their position here too,
                                // because the pre-pass above runs only with the necessity check
                                // on.
                                if (binStructure.Body.Modules.Modules[i].Index == -1)
                                {
                                    binStructure.Body.Modules.Modules[i].Index = i;
                                    saveBinStructure = true;
                                }
                                currentModName = PathManager.GetModuleName(binStructure.Body.Modules.Modules[i].Index);
                                // Non-MMI modules and QtOSLibraries are not rebuilt. A file of
                                // that name in the source Modules folder is moved into the target
                                // Modules folder, and nothing happens when there is none.
                                if (binStructure.Body.Modules.Modules[i].Type != VallaNex.ModuleType.MMIModule || binStructure.Body.Modules.Modules[i].SubType == VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                                {
                                    if (SystemUtil.FileExists(pSourceFull.TrimEnd('\\') + "\\" + PathManager.Modules + "\\" + currentModName))
                                    {
                                        retCode = SystemUtil.MoveFile(trgModuleFolder, pSourceFull.TrimEnd('\\') + "\\" + PathManager.Modules, currentModName, currentModName, true);
                                    }
                                }
                                else
                                {
                                    // The structure entry for the subtype is sought in the MMI,
                                    // then the database, then the languages structure. The first
                                    // structure that returns an entry wins, and a null structure
                                    // is skipped.
                                    structureModule = null;
                                    if (pMMIStructure != null)
                                    {
                                        structureModule = pMMIStructure.GetModule(binStructure.Body.Modules.Modules[i].SubType);
                                    }
                                    if (structureModule == null && pDatabaseStructure != null)
                                    {
                                        structureModule = pDatabaseStructure.GetModule(binStructure.Body.Modules.Modules[i].SubType);
                                    }
                                    if (structureModule == null && pLanguagesStructure != null)
                                    {
                                        structureModule = pLanguagesStructure.GetModule(binStructure.Body.Modules.Modules[i].SubType);
                                    }
                                    // No structure knows the subtype, so a default entry listing
                                    // every possible file is built. It is added to the structure
                                    // of its subtype group and marks that XML for saving.
                                    if (structureModule == null)
                                    {
                                        structureModule = GenerateModule(binStructure.Body.Modules.Modules[i].Type, binStructure.Body.Modules.Modules[i].SubType, pSourceFull, true);
                                        // The entry takes Index i + 1, one above its package
                                        // position; e.g. the third package module (i = 2) is
                                        // stored with index 3.
                                        structureModule.Index = i + 1;
                                        if (binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule && binStructure.Body.Modules.Modules[i].SubType != VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                                        {
                                            if (IsMMIModuleSubType(binStructure.Body.Modules.Modules[i].SubType))
                                            {
                                                retCode = pMMIStructure.AddModule(structureModule);
                                                saveMMIStructure = true;
                                            }
                                            else if (IsDatabaseModuleSubType(binStructure.Body.Modules.Modules[i].SubType))
                                            {
                                                retCode = pDatabaseStructure.AddModule(structureModule);
                                                saveDBStructure = true;
                                            }
                                            else if (IsLanguagesModuleSubType(binStructure.Body.Modules.Modules[i].SubType))
                                            {
                                                retCode = pLanguagesStructure.AddModule(structureModule);
                                                saveLanguageStructure = true;
                                            }
                                        }
                                    }
                                    // An entry without a content list gets the default list for
                                    // its group. The list is stored in the structure under the
                                    // entry's Index and set on the local entry, because
                                    // PrepareModule reads Content from it.
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok && structureModule.Content == null)
                                    {
                                        if (binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule && binStructure.Body.Modules.Modules[i].SubType != VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                                        {
                                            if (IsMMIModuleSubType(binStructure.Body.Modules.Modules[i].SubType))
                                            {
                                                modContent = GenerateMMIModuleContent(structureModule.SubType, pSourceFull, true);
                                                retCode = pMMIStructure.SetModuleContent(structureModule.Index, modContent);
                                                saveMMIStructure = true;
                                            }
                                            else if (IsDatabaseModuleSubType(binStructure.Body.Modules.Modules[i].SubType))
                                            {
                                                modContent = GenerateDatabaseModuleContent(structureModule.SubType, pSourceFull, true);
                                                retCode = pDatabaseStructure.SetModuleContent(structureModule.Index, modContent);
                                                saveDBStructure = true;
                                            }
                                            else if (IsLanguagesModuleSubType(binStructure.Body.Modules.Modules[i].SubType))
                                            {
                                                modContent = GenerateLanguagesModuleContent(structureModule.SubType, pSourceFull, true);
                                                retCode = pLanguagesStructure.SetModuleContent(structureModule.Index, modContent);
                                                saveLanguageStructure = true;
                                            }
                                        }
                                        structureModule.Content = modContent;
                                    }
                                    // Only an unset "FF" code is overwritten, and only by a block
                                    // code that was really read; a module code that is already set
                                    // is kept.
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok && binStructure.Body.Modules.Modules[i].Code == "FF" && blockCode != "FF")
                                    {
                                        binStructure.Body.Modules.Modules[i].Code = blockCode;
                                        saveBinStructure = true;
                                    }
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        // With the Default data type media modules are never
                                        // rebuilt. A needed module is rebuilt in every case when
                                        // the necessity check is off, and otherwise only when its
                                        // structure entry is Edited.
                                        if (binStructure.Body.Modules.Modules[i].IsMediaModule && pDataToCreate == GigaTouchGlobal.ManagedDataTypes.Default)
                                        {
                                            prepare = false;
                                        }
                                        else if (IsNeeded(binStructure.Body.Modules.Modules[i].SubType, pSubPackagesToCreate))
                                        {
                                            if (pCheckModuleNecessity)
                                            {
                                                if (structureModule.Edited)
                                                {
                                                    prepare = true;
                                                }
                                                else
                                                {
                                                    prepare = false;
                                                }
                                            }
                                            else
                                            {
                                                prepare = true;
                                            }
                                            // Database and languages modules are not affected by
                                            // bGlobalsOnly. Only MMI-group modules other than
                                            // UserInterfaceStructure lose prepare here.
                                            if (prepare && IsMMIModuleSubType(binStructure.Body.Modules.Modules[i].SubType) && binStructure.Body.Modules.Modules[i].SubType != VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure)
                                            {
                                                if (bGlobalsOnly)
                                                {
                                                    prepare = false;
                                                }
                                            }
                                        }
                                    }
                                    // The non-short-circuit & evaluates both bool operands, which
                                    // gives the same result as && here.
                                    if ((retCode == GigaTouchGlobal.RetCodes.Ok) & prepare)
                                    {
                                        // The module file is written to the target Modules folder
                                        // from files under pSourceFull. The selection flag is
                                        // Selected or the structure being obsolete, and
                                        // PrepareModule inverts it before CreateTreeFile.
                                        internalCode = PrepareModule(binStructure.Body.Modules.Modules[i], structureModule
                                            , trgModuleFolder + "\\" + currentModName, pSourceFull, binStructure.Body.Modules.Modules[i].Selected || binStructure.IsObsolete);
                                        if (internalCode != VallaNex.Error.NoError)
                                        {
                                            // The message holds the VallaNex error, the localized
                                            // word for module, the 1-based position and the
                                            // description; e.g. position i = 4 is shown as 5.
                                            errorString = internalCode.ToString() + " @ " + LocalizationManager.GetString("Module") + " " + (i + 1).ToString() + ": " + binStructure.Body.Modules.Modules[i].Description;
                                            retCode = GigaTouchGlobal.RetCodes.FolderToBin_ModuleCreation;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                #endregion
                // Saves run in a fixed order: package structure, then the MMI, database and
                // languages XMLs. Each runs only if its XML changed, and the first failure stops
                // the rest.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (saveBinStructure)
                    {
                        retCode = binStructure.Save();
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (saveMMIStructure)
                    {
                        retCode = pMMIStructure.Save();
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (saveDBStructure)
                    {
                        retCode = pDatabaseStructure.Save();
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (saveLanguageStructure)
                    {
                        retCode = pLanguagesStructure.Save();
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The MMI structure XML is itself packed as a module. Once the XML is saved,
                    // its module file is rebuilt so that the file carries the new XML, which is
                    // why this step follows the saves.
                    if (saveMMIStructure)
                    {
                        //manage the mmi structure module
                        structureModule = pMMIStructure.GetModule(VallaNexEnums.MMIModuleSubtype.MMIStructure);
                        // The package entry is found by subtype; its Index names the file. The
                        // selection flag here is taken from the package's first module, not from
                        // this entry.
                        binModule = binStructure.GetModule(VallaNexEnums.MMIModuleSubtype.MMIStructure);
                        currentModName = PathManager.GetModuleName(binModule.Index);
                        internalCode = PrepareModule(binModule, structureModule, trgModuleFolder + "\\" + currentModName
                            , pSourceFull, binStructure.Body.Modules.Modules[0].Selected || binStructure.IsObsolete);
                        if (internalCode != VallaNex.Error.NoError)
                        {
                            errorString = internalCode.ToString() + " @ " + LocalizationManager.GetString("Module") + " " + (binModule.Index + 1).ToString() + ": " + binModule.Description;
                            retCode = GigaTouchGlobal.RetCodes.FolderToBin_ModuleCreation;
                        }
                    }
                }
                // Same rebuild for the database structure module, run only when
                // DatabaseStructure.xml was changed and saved above.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (saveDBStructure)
                    {
                        //manage the database structure module
                        structureModule = pDatabaseStructure.GetModule(VallaNexEnums.MMIModuleSubtype.DatabaseStructure);
                        binModule = binStructure.GetModule(VallaNexEnums.MMIModuleSubtype.DatabaseStructure);
                        currentModName = PathManager.GetModuleName(binModule.Index);
                        internalCode = PrepareModule(binModule, structureModule, trgModuleFolder + "\\" + currentModName
                            , pSourceFull, binStructure.Body.Modules.Modules[0].Selected || binStructure.IsObsolete);
                        if (internalCode != VallaNex.Error.NoError)
                        {
                            errorString = internalCode.ToString() + " @ " + LocalizationManager.GetString("Module") + " " + (binModule.Index + 1).ToString() + ": " + binModule.Description;
                            retCode = GigaTouchGlobal.RetCodes.FolderToBin_ModuleCreation;
                        }
                    }
                }
                // Same rebuild for the languages structure module, run only when
                // LanguagesStructure.xml was changed and saved above.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (saveLanguageStructure)
                    {
                        //manage the languages structure module
                        structureModule = pLanguagesStructure.GetModule(VallaNexEnums.MMIModuleSubtype.LanguagesStructure);
                        binModule = binStructure.GetModule(VallaNexEnums.MMIModuleSubtype.LanguagesStructure);
                        currentModName = PathManager.GetModuleName(binModule.Index);
                        internalCode = PrepareModule(binModule, structureModule, trgModuleFolder + "\\" + currentModName
                            , pSourceFull, binStructure.Body.Modules.Modules[0].Selected || binStructure.IsObsolete);
                        if (internalCode != VallaNex.Error.NoError)
                        {
                            errorString = internalCode.ToString() + " @ " + LocalizationManager.GetString("Module") + " " + (binModule.Index + 1).ToString() + ": " + binModule.Description;
                            retCode = GigaTouchGlobal.RetCodes.FolderToBin_ModuleCreation;
                        }
                    }
                }
                #region move BinStruct to target folder
                // BinStruct.xml is moved into the target only when the source has one, the target
                // folder exists without one, and the structure was not read from the target. Once
                // moved, later calls read the target copy at the top of this method.
                if (retCode == GigaTouchGlobal.RetCodes.Ok
                    && SystemUtil.FileExists(pSourceFull.TrimEnd('\\') + @"\BinStruct.xml")
                    && SystemUtil.FolderExists(pTargetFull)
                    && !SystemUtil.FileExists(pTargetFull.TrimEnd('\\') + @"\BinStruct.xml")
                    && binStructure.FilePath != pTargetFull.TrimEnd('\\')
                )
                {
                    // MoveFile takes the destination folder first and the source folder second,
                    // then the two file names. Here the structure's own folder is the source.
                    retCode = SystemUtil.MoveFile(pTargetFull.TrimEnd('\\'), binStructure.FilePath, "BinStruct.xml", "BinStruct.xml", true);
                }
                #endregion
                #region cleanup
                // After a successful run, a file named BinStructure.xml (not BinStruct.xml) beside
                // the package structure is deleted.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (SystemUtil.FileExists(binStructure.FilePath.TrimEnd('\\') + @"\" + "BinStructure.xml"))
                    {
                        retCode = SystemUtil.DeleteFile(binStructure.FilePath.TrimEnd('\\') + @"\" + "BinStructure.xml");
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Any exception, including a null dereference on an absent structure, becomes the
                // RetCodes value returned by WriteException.
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // The end trace is written whether the run succeeded or failed.
            System.Diagnostics.Trace.WriteLine("PACK (folder ->modules) END " + pModulesToCreate.ToString() + " @ " + System.DateTime.Now.ToLongTimeString());
            return retCode;
        }

        /// <summary>
        /// Unpacks the module files in pSourceFull\Modules into the folder tree under pTargetFull
        /// and rebuilds the structure XMLs from what arrived. Each chosen module is extracted into
        /// a scratch folder, regrouped when its content sits under a default Linux path, listed by
        /// ReadModuleContent, then moved to its Windows destination. The package structure in
        /// pSourceFull is required.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ModulesToFolder(string pSourceFull, string pTargetFull, GigaTouchGlobal.ManagedModuleTypes pModulesToExtract, SubPackages pSubPackagesToExtract, GigaTouchGlobal.ManagedDataTypes pDataToExtract, out string errorString)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string srcModuleFolder = "";
            string currentModName = "";
            string destinationPath = "";
            string modulePath = "";
            VallaNex.Error internalCode = VallaNex.Error.NoError;
            PackageStructure binStructure = null;
            MMIStructure mmiStructure = null;
            DatabaseStructure dbStructure = null;
            LanguagesStructure languageStructure = null;
            XmlCommon_Module currentModule = null;
            string tmpContentPath = "";
            errorString = "";
            try
            {
                srcModuleFolder = pSourceFull.TrimEnd('\\') + "\\" + PathManager.Modules;
                // One scratch folder under ResourceFilesPath serves every module.
                // MoveFolderContent empties it into each destination in turn, so it is never
                // unpacked into twice without being emptied.
                tmpContentPath = PathManager.ResourceFilesPath.TrimEnd('\\') + @"\" + "Temporary module content";
                #region CHECK PARAMETERS
                if (retCode == GigaTouchGlobal.RetCodes.Ok && !SystemUtil.FolderExists(srcModuleFolder))
                {
                    retCode = GigaTouchGlobal.RetCodes.NoSourceFolder;
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok && !SystemUtil.FolderExists(pTargetFull))
                {
                    retCode = SystemUtil.CreateFolder(pTargetFull, true, true);
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok && !SystemUtil.FolderExists(tmpContentPath))
                {
                    SystemUtil.CreateFolder(tmpContentPath, true, true);
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    binStructure = new PackageStructure();
                    // Unlike a missing settings XML, a missing package structure is an error here,
                    // since it is the only map from module files to destinations.
                    retCode = binStructure.Open(pSourceFull);
                }
                #endregion
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Structures are created only for the chosen sub-packages; the languages
                    // structure always, since its modules are always needed.
                    if (pSubPackagesToExtract.MMI || pSubPackagesToExtract.Playlist || pSubPackagesToExtract.Database || pSubPackagesToExtract.Planogram)
                    {
                        mmiStructure = new MMIStructure();
                    }
                    if (pSubPackagesToExtract.Database || pSubPackagesToExtract.Planogram)
                    {
                        dbStructure = new DatabaseStructure();
                    }
                    languageStructure = new LanguagesStructure();
                    for (int i = 0; i < binStructure.Body.Modules.Modules.Count; i++)
                    {
                        // A PlaylistArchive entry whose description contains "DEFINITIONS" in any
                        // case is relabelled PlaylistSettings. The structure is saved at once,
                        // before any filtering, so the relabel persists even if a later step
                        // fails.
                        if (binStructure.Body.Modules.Modules[i].SubType == VallaNexEnums.MMIModuleSubtype.PlaylistArchive && binStructure.Body.Modules.Modules[i].Description.ToUpper().Contains("DEFINITIONS"))
                        {
                            binStructure.Body.Modules.Modules[i].SubType = VallaNexEnums.MMIModuleSubtype.PlaylistSettings;
                            binStructure.Save();
                        }
                        // Type filter as in FolderToModules: non-MMI entries need
                        // pModulesToExtract other than MMIModulesOnly, and MMI ones other than
                        // NoModules. An MMI entry must also be wanted by IsNeeded, while a non-MMI
                        // one passes whatever the sub-packages.
                        if (((binStructure.Body.Modules.Modules[i].Type != VallaNex.ModuleType.MMIModule && pModulesToExtract != GigaTouchGlobal.ManagedModuleTypes.MMIModulesOnly)
                           || (binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule && pModulesToExtract != GigaTouchGlobal.ManagedModuleTypes.NoModules))
                            && (IsNeeded(binStructure.Body.Modules.Modules[i].SubType, pSubPackagesToExtract) || binStructure.Body.Modules.Modules[i].Type != VallaNex.ModuleType.MMIModule))
                        {
                            // Data filter: MediaOnly drops non-media modules and Default drops
                            // media ones; any other value takes both. E.g. MediaOnly with a
                            // non-media module fails the first clause on MediaOnly and the second
                            // on IsMediaModule.
                            if ((pDataToExtract != GigaTouchGlobal.ManagedDataTypes.MediaOnly && !binStructure.Body.Modules.Modules[i].IsMediaModule)
                                || (pDataToExtract != GigaTouchGlobal.ManagedDataTypes.Default && binStructure.Body.Modules.Modules[i].IsMediaModule))
                            {
                                // The missing Index is filled in memory only so that GetModuleName
                                // has a number; nothing here saves it.
                                if (binStructure.Body.Modules.Modules[i].Index == -1)
                                {
                                    binStructure.Body.Modules.Modules[i].Index = i;
                                }
                                currentModName = PathManager.GetModuleName(binStructure.Body.Modules.Modules[i].Index);
                                // QtOSLibraries passes the filters but is neither extracted nor
                                // recorded.
                                if (binStructure.Body.Modules.Modules[i].SubType != VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                                {
                                    // Checked inside the loop body, so an earlier failure stops
                                    // the loop only once a later module reaches this point.
                                    if (retCode != GigaTouchGlobal.RetCodes.Ok || internalCode != VallaNex.Error.NoError)
                                    {
                                        break;
                                    }
                                    // The Windows destination is used when set. Otherwise the
                                    // Linux one is converted: fonts always go to
                                    // PathManager.SimpleFonts, a real path goes through
                                    // LinuxToWindowsPath, and "" or "/" through
                                    // GetWindowsDestination.
                                    if (SystemUtil.FileExists(srcModuleFolder.TrimEnd('\\') + "\\" + currentModName))
                                    {
                                        if (binStructure.Body.Modules.Modules[i].Destination_Win != null)
                                        {
                                            modulePath = binStructure.Body.Modules.Modules[i].Destination_Win;
                                        }
                                        else if (binStructure.Body.Modules.Modules[i].Destination_Linux != null)
                                        {
                                            if (binStructure.Body.Modules.Modules[i].SubType == VallaNexEnums.MMIModuleSubtype.FontsArchive)
                                            {
                                                modulePath = PathManager.SimpleFonts;
                                            }
                                            else if (binStructure.Body.Modules.Modules[i].Destination_Linux != "" && binStructure.Body.Modules.Modules[i].Destination_Linux != "/")
                                            {
                                                // Converts a Linux destination other than "" or "/"
                                                // into a folder path relative to the target root.
                                                modulePath = PathManager.LinuxToWindowsPath(binStructure.Body.Modules.Modules[i].Destination_Linux);
                                            }
                                            else
                                            {
                                                modulePath = PathManager.GetWindowsDestination(binStructure.Body.Modules.Modules[i].Destination_Linux);
                                            }
                                        }
                                        else
                                        {
                                            modulePath = "";
                                        }
                                        // A module with neither destination is still extracted,
                                        // but no destination folder is prepared for it.
                                        if (modulePath != "")
                                        {
                                            destinationPath = pTargetFull.TrimEnd('\\') + "\\" + modulePath;
                                            // Planogram content gets its own Planograms subfolder
                                            // unless the path already ends with it. E.g.
                                            // "D:\Out\Db" becomes "D:\Out\Db\Planograms", while
                                            // "D:\Out\Planograms" stays as it is.
                                            if (binStructure.Body.Modules.Modules[i].SubType == VallaNexEnums.MMIModuleSubtype.PlanogramsArchive && !destinationPath.EndsWith("Planograms"))
                                            {
                                                destinationPath = destinationPath.TrimEnd('\\') + @"\Planograms";
                                            }
                                            if (!Directory.Exists(destinationPath))
                                            {
                                                retCode = SystemUtil.CreateFolder(destinationPath, true, true);
                                            }
                                        }
                                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                        {
                                            // The whole module file is extracted into the scratch
                                            // folder. The index 0 names its single entry, in the
                                            // same way BinToFolder passes the module's position in
                                            // a .bin.
                                            internalCode = VallaNex.BinEditor.ExtractTree(tmpContentPath, srcModuleFolder.TrimEnd('\\') + "\\" + currentModName, 0);
                                        }
                                        if (internalCode != VallaNex.Error.NoError)
                                        {
                                            retCode = GigaTouchGlobal.RetCodes.BinToFolder_ExtractModule;
                                            errorString = internalCode.ToString() + " " + LocalizationManager.GetString("Module") + " " + binStructure.Body.Modules.Modules[i].Index + ": " + binStructure.Body.Modules.Modules[i].Description;
                                            break;
                                        }
                                        //after extraction some folders can have to change their path, evaluate that
                                        string[] fileList = null;
                                        string[] folderList = null;
                                        string tmpParentPath = "";
                                        // When extraction left content under the subtype's default
                                        // Linux path, its files are lifted to the scratch root and
                                        // its subfolders moved straight to the destination. E.g.
                                        // "/app/app/Settings/" appears as
                                        // scratch\app\app\Settings.
                                        tmpParentPath = PathManager.GetLinuxDestination(binStructure.Body.Modules.Modules[i].SubType, binStructure.Body.Modules.Modules[i].Description);
                                        tmpParentPath = tmpContentPath + (tmpParentPath != "" ? tmpParentPath.Replace("/", @"\") : "");
                                        if (tmpParentPath != tmpContentPath && Directory.Exists(tmpParentPath))
                                        {
                                            fileList = Directory.GetFiles(tmpParentPath);
                                            if (fileList != null && fileList.Length > 0)
                                            {
                                                for (int j = 0; j < fileList.Length; j++)
                                                {
                                                    // Each file moves to the scratch root and gets
                                                    // Everyone permission. The first failure ends the
                                                    // file loop, but the folder loop below still runs.
                                                    retCode = SystemUtil.MoveFile(tmpContentPath, SystemUtil.GetFolderPath(fileList[j]), Path.GetFileName(fileList[j]));
                                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                    {
                                                        retCode = SystemUtil.SetEveryonePermission(tmpContentPath.TrimEnd('\\') + "\\" + Path.GetFileName(fileList[j]));
                                                    }
                                                    if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                                    {
                                                        break;
                                                    }
                                                }
                                                folderList = Directory.GetDirectories(tmpParentPath);
                                                if (folderList != null && folderList.Length > 0)
                                                {
                                                    for (int j = 0; j < folderList.Length; j++)
                                                    {
                                                        // Subfolders bypass the scratch root and go straight
                                                        // into the destination. MoveFolder's result is not
                                                        // kept; only the permission call sets retCode.
                                                        SystemUtil.MoveFolder(destinationPath.TrimEnd('\\') + "\\" + Path.GetFileName(folderList[j]), folderList[j]);
                                                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                        {
                                                            retCode = SystemUtil.SetEveryonePermission(destinationPath.TrimEnd('\\') + "\\" + Path.GetFileName(folderList[j]), true);
                                                        }
                                                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                                // Deletes the Linux-path folder and climbs one
                                                // parent per pass until the scratch folder is
                                                // reached. The scratch folder itself survives for
                                                // the files lifted into it.
                                                do
                                                {
                                                    SystemUtil.DeleteFolder(tmpParentPath, true);
                                                    tmpParentPath = Directory.GetParent(tmpParentPath).FullName;
                                                } while (tmpParentPath != tmpContentPath);
                                            }
                                        }
                                        #region generates content for xml file
                                        // The entry is built from what sits in the scratch root
                                        // now, before MoveFolderContent empties it; the reverse
                                        // order would record nothing.
                                        currentModule = new XmlCommon_Module(
                                            binStructure.Body.Modules.Modules[i].Index
                                            , binStructure.Body.Modules.Modules[i].Destination_Win
                                            , binStructure.Body.Modules.Modules[i].Destination_Linux
                                            , binStructure.Body.Modules.Modules[i].SubType
                                            , ReadModuleContent(binStructure.Body.Modules.Modules[i].IsMediaModule, tmpContentPath, binStructure.Body.Modules.Modules[i].Destination_Win)
                                        );
                                        #endregion
                                        // Scratch content moves into the destination. Its result
                                        // replaces retCode, so a failed move stops the loop at the
                                        // next module's check.
                                        retCode = SystemUtil.MoveFolderContent(destinationPath, tmpContentPath);
                                        // Only MMI-type entries other than QtOSLibraries are
                                        // recorded, each in the structure of its subtype group.
                                        // Non-MMI modules are extracted but not listed in any XML.
                                        if (binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule && binStructure.Body.Modules.Modules[i].SubType != VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                                        {
                                            if (IsMMIModuleSubType(currentModule.SubType))
                                            {
                                                mmiStructure.AddModule(currentModule);
                                            }
                                            else if (IsDatabaseModuleSubType(currentModule.SubType))
                                            {
                                                dbStructure.AddModule(currentModule);
                                            }
                                            else if (IsLanguagesModuleSubType(currentModule.SubType))
                                            {
                                                languageStructure.AddModule(currentModule);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A module listed in the package structure but with no
                                        // file in the Modules folder is an error.
                                        retCode = GigaTouchGlobal.RetCodes.ModuleMissing;
                                    }
                                }
                            }
                            else
                            {
                                #region generates content for xml file
                                // Modules turned away by the data filter are not extracted but
                                // still get a structure entry. For a media module
                                // ReadModuleContent returns just its folder name, so the XML lists
                                // it all the same.
                                currentModule = new XmlCommon_Module(
                                    binStructure.Body.Modules.Modules[i].Index
                                    , binStructure.Body.Modules.Modules[i].Destination_Win
                                    , binStructure.Body.Modules.Modules[i].Destination_Linux
                                    , binStructure.Body.Modules.Modules[i].SubType
                                    , ReadModuleContent(binStructure.Body.Modules.Modules[i].IsMediaModule, tmpContentPath, binStructure.Body.Modules.Modules[i].Destination_Win)
                                );
                                #endregion
                                // Same group placement as for extracted modules, so both paths
                                // fill the XMLs alike.
                                if (binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule && binStructure.Body.Modules.Modules[i].SubType != VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                                {
                                    if (IsMMIModuleSubType(currentModule.SubType))
                                    {
                                        mmiStructure.AddModule(currentModule);
                                    }
                                    else if (IsDatabaseModuleSubType(currentModule.SubType))
                                    {
                                        dbStructure.AddModule(currentModule);
                                    }
                                    else if (IsLanguagesModuleSubType(currentModule.SubType))
                                    {
                                        languageStructure.AddModule(currentModule);
                                    }
                                }
                            }
                        }
                    }
                    // Each structure XML is written to target\Settings only when the target has
                    // none yet, so an existing XML there is never overwritten.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && mmiStructure != null && !SystemUtil.FileExists(pTargetFull.TrimEnd('\\') + @"\" + PathManager.Settings + @"\" + "MMIStructure.xml"))
                    {
                        mmiStructure.FilePath = pTargetFull.TrimEnd('\\') + @"\" + PathManager.Settings;
                        retCode = mmiStructure.Save();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && dbStructure != null && !SystemUtil.FileExists(pTargetFull.TrimEnd('\\') + @"\" + PathManager.Settings + @"\" + "DatabaseStructure.xml"))
                    {
                        dbStructure.FilePath = pTargetFull.TrimEnd('\\') + @"\" + PathManager.Settings;
                        retCode = dbStructure.Save();
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && languageStructure != null && !SystemUtil.FileExists(pTargetFull.TrimEnd('\\') + @"\" + PathManager.Settings + @"\" + "LanguagesStructure.xml"))
                    {
                        languageStructure.FilePath = pTargetFull.TrimEnd('\\') + @"\" + PathManager.Settings;
                        retCode = languageStructure.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // A plain time trace, written on success and on failure alike.
            System.Diagnostics.Trace.WriteLine(DateTime.Now.ToLongTimeString());
            return retCode;
        }
        #endregion

        #region bin
        /// <summary>
        /// Splits a package .bin into module files under pTargetFull\Modules, guided by the package
        /// structure that sits next to the .bin. Non-media modules come from SafeBox.bin in the
        /// target when their entry has an IndexInSafeBox, otherwise from the source .bin by
        /// subtype. Media modules are never extracted here.
        /// </summary>
        public static GigaTouchGlobal.RetCodes BinToModules(string pSourceFull, string pTargetFull, GigaTouchGlobal.ManagedModuleTypes pModulesToExtract, SubPackages pSubPackagesToExtract, out string errorString)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            BinFile moduleList = null;
            BinFile safeBoxModuleList = null;
            string binModuleFilename = "";
            string trgModulePath = "";
            string currentModName = "";
            PackageStructure binStructure = null;
            string safeBoxBinFullName = "";
            bool safeBoxFound = false;
            bool savePackageStructure = false;
            string currentNameBuffer = "";
            errorString = "";
            try
            {
                // Source name resolution: for "D:\Pkg\Machine.bin" the name without extension is
                // "Machine". If "D:\Pkg\Machine_SettingsMMI.bin" exists, that file becomes the
                // source instead.
                currentNameBuffer = SystemUtil.GetFileName_noExt(pSourceFull);
                trgModulePath = pTargetFull.TrimEnd('\\') + "\\" + PathManager.Modules;
                // If the name left after one extension removal still ends in .bin, that is
                // stripped as well, so "Machine.bin.bin" also looks for "Machine_SettingsMMI.bin".
                binModuleFilename = (SystemUtil.GetFileExtension(currentNameBuffer) == ".bin" ? SystemUtil.GetFileName_noExt(currentNameBuffer) : currentNameBuffer) + "_SettingsMMI.bin";
                if (SystemUtil.FileExists(SystemUtil.GetFilePath(pSourceFull).TrimEnd('\\') + @"\" + binModuleFilename))
                {
                    currentNameBuffer = binModuleFilename;
                    pSourceFull = SystemUtil.GetFilePath(pSourceFull).TrimEnd('\\') + @"\" + binModuleFilename;
                }
                // A name or path without .bin gets it appended; e.g. "D:\Pkg\Machine" is opened as
                // "D:\Pkg\Machine.bin".
                if (SystemUtil.GetFileExtension(currentNameBuffer) != ".bin")
                {
                    currentNameBuffer = currentNameBuffer + ".bin";
                }
                if (SystemUtil.GetFileExtension(pSourceFull) != ".bin")
                {
                    pSourceFull = pSourceFull + ".bin";
                }
                #region OPEN THE BIN FILE
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // An empty name or an absent source file gives NoSourceMMIBinFile, and every
                    // later step is skipped.
                    if (currentNameBuffer == "" || !SystemUtil.FileExists(pSourceFull))
                    {
                        retCode = GigaTouchGlobal.RetCodes.NoSourceMMIBinFile;
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // SafeBox.bin in the target is optional. A read failure only clears
                    // safeBoxFound, and retCode is reset so the run goes on; modules that need the
                    // SafeBox then report ModuleMissing.
                    safeBoxBinFullName = pTargetFull.TrimEnd('\\') + @"\SafeBox.bin";
                    if (SystemUtil.FileExists(safeBoxBinFullName))
                    {
                        safeBoxModuleList = new BinFile();
                        retCode = safeBoxModuleList.GetModuleInfo(safeBoxBinFullName);
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            safeBoxFound = true;
                        }
                        else
                        {
                            safeBoxFound = false;
                        }
                        retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
                #endregion
                #region FILESYSTEM PREPARATION
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The target and its Modules folder are created before any module list is
                    // read.
                    retCode = SystemUtil.CreateFolder(pTargetFull, false, true);
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = SystemUtil.CreateFolder(trgModulePath, true, true);
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    moduleList = new BinFile();
                    // When the .bin gives no module list, nothing further happens and Ok is
                    // returned with no module written.
                    retCode = moduleList.GetModuleInfo(pSourceFull);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && moduleList.ModuleList != null)
                    {
                        binStructure = new PackageStructure();
                        // The package structure is read from the folder holding the .bin. A failed
                        // Open is returned as is, and an empty structure ends the run with Ok and
                        // no extraction.
                        retCode = binStructure.Open(SystemUtil.GetFilePath(pSourceFull));
                        if (retCode == GigaTouchGlobal.RetCodes.Ok && binStructure.Body != null && binStructure.Body.Modules != null && binStructure.Body.Modules.Modules != null && binStructure.Body.Modules.Modules.Count > 0)
                        {
                            for (int i = 0; i < binStructure.Body.Modules.Modules.Count; i++)
                            {
                                // Entries without an Index get their position, and the structure
                                // is saved once at the end if any changed.
                                if (binStructure.Body.Modules.Modules[i].Index == -1)
                                {
                                    binStructure.Body.Modules.Modules[i].Index = i;
                                    savePackageStructure = true;
                                }
                                // The relabel is applied to the .bin's module list and to the
                                // structure at the same position i. Both are indexed by i, which
                                // requires the structure and the .bin list to share their order.
                                if (binStructure.Body.Modules.Modules[i].SubType == VallaNexEnums.MMIModuleSubtype.PlaylistArchive && binStructure.Body.Modules.Modules[i].Description.ToUpper().Contains("DEFINITIONS"))
                                {
                                    ((BinModule)moduleList.ModuleList[i]).moduleSubType = (byte)VallaNexEnums.MMIModuleSubtype.PlaylistSettings;
                                    binStructure.Body.Modules.Modules[i].SubType = VallaNexEnums.MMIModuleSubtype.PlaylistSettings;
                                    binStructure.Save();
                                }
                                // The module file is named after the entry's Index, matching the
                                // names the other methods use.
                                currentModName = PathManager.GetModuleName(binStructure.Body.Modules.Modules[i].Index);
                                // && binds tighter than ||: an entry passes when its type is
                                // allowed and IsNeeded agrees, or in any case when it is non-MMI
                                // or QtOSLibraries. E.g. with MMIModulesOnly a CPUModule-type
                                // entry fails the first group but passes on the second.
                                if (
                                    ((binStructure.Body.Modules.Modules[i].Type != VallaNex.ModuleType.MMIModule && pModulesToExtract != GigaTouchGlobal.ManagedModuleTypes.MMIModulesOnly)
                                    || (binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule && pModulesToExtract != GigaTouchGlobal.ManagedModuleTypes.NoModules))
                                    && IsNeeded(binStructure.Body.Modules.Modules[i].SubType, pSubPackagesToExtract)
                                    || (binStructure.Body.Modules.Modules[i].Type != VallaNex.ModuleType.MMIModule || binStructure.Body.Modules.Modules[i].SubType == VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                                )
                                {
                                    // Media modules are skipped whatever the filters say.
                                    if (!binStructure.Body.Modules.Modules[i].IsMediaModule)
                                    {
                                        // IndexInSafeBox -1 means the module lives in the source
                                        // .bin. Any other value is its position in SafeBox.bin.
                                        if (binStructure.Body.Modules.Modules[i].IndexInSafeBox != -1)
                                        {
                                            if (safeBoxFound)
                                            {
                                                // The index must fall inside the SafeBox list; e.g.
                                                // a SafeBox holding 3 modules serves indexes 0 to 2,
                                                // and index 3 gives ModuleMissing.
                                                if (safeBoxModuleList.ModuleList.Count > binStructure.Body.Modules.Modules[i].IndexInSafeBox)
                                                {
                                                    if (VallaNex.BinEditor.ExtractModule(trgModulePath.TrimEnd('\\') + "\\" + currentModName, safeBoxBinFullName, (uint)binStructure.Body.Modules.Modules[i].IndexInSafeBox, true) != VallaNex.Error.NoError)
                                                    {
                                                        // A failed extraction sets the code, but the loop
                                                        // carries on with the next module.
                                                        retCode = GigaTouchGlobal.RetCodes.ExtractionFromSafeBox;
                                                    }
                                                }
                                                else
                                                {
                                                    retCode = GigaTouchGlobal.RetCodes.ModuleMissing;
                                                }
                                            }
                                            else
                                            {
                                                retCode = GigaTouchGlobal.RetCodes.ModuleMissing;
                                            }
                                        }
                                        else
                                        {
                                            #region Extraction directly from source bin file
                                            // The first .bin module whose subtype byte matches is
                                            // extracted by its position j, and the search ends
                                            // there. A second module of the same subtype is never
                                            // reached.
                                            for (int j = 0; j < moduleList.ModuleList.Count; j++)
                                            {
                                                if (((BinModule)moduleList.ModuleList[j]).moduleSubType == (byte)binStructure.Body.Modules.Modules[i].SubType)
                                                {
                                                    if (VallaNex.BinEditor.ExtractModule(trgModulePath.TrimEnd('\\') + "\\" + currentModName, pSourceFull, (uint)j, true) != VallaNex.Error.NoError)
                                                    {
                                                        retCode = GigaTouchGlobal.RetCodes.ExtractionFromSafeBox;
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                            #endregion
                                        }
                                    }
                                }
                            }
                            // Only filled-in indexes trigger this save; relabels were already
                            // saved as they happened.
                            if (savePackageStructure)
                            {
                                binStructure.Save();
                            }
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Builds a .bin at pTargetFull by appending module files from pSourceFull\Modules in
        /// package order. MMI module files that are missing, or that the recreate flags ask for,
        /// are rebuilt first. pModulesToCreate decides what is appended, while pDataToCreate only
        /// limits what is rebuilt.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ModulesToBin(string pSourceFull, string pTargetFull, bool pRecreateNonMediaModules, bool pRecreateMediaModules, GigaTouchGlobal.ManagedModuleTypes pModulesToCreate, SubPackages pSubPackagesToCreate, GigaTouchGlobal.ManagedDataTypes pDataToCreate, out string errorString)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string srcModuleFolder = "";
            string currentModName = "";
            VallaNex.Error internalCode = VallaNex.Error.NoError;
            PackageStructure binStructure = null;
            XmlCommon_Module currentModule = null;
            bool saveBinStructure = false;
            string srcGlobalSettingsPath = "";
            string blockCode = "FF";
            string newBlockCode = "FF";
            FlexibleVersion machineVersion = null;
            FlexibleVersion productsVersion = null;
            FlexibleVersion languagesVersion = null;
            FlexibleVersion numbersVersion = null;
            string numbersVersionString = "";
            bool numbersVersionIsMeaningful = false;
            bool generateModule = false;
            GigaTouchGlobal.PlaylistManagementMode plManagementMode = GigaTouchGlobal.PlaylistManagementMode.Classic;
            errorString = "";
            try
            {
                // Module files are read from, and rebuilt into, the source's own Modules folder;
                // the source root and that folder must both exist.
                srcModuleFolder = pSourceFull.TrimEnd('\\') + "\\" + PathManager.Modules;
                srcGlobalSettingsPath = pSourceFull.TrimEnd('\\') + "\\" + PathManager.Settings;
                #region CHECK PARAMETERS
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (!SystemUtil.FolderExists(pSourceFull))
                    {
                        retCode = GigaTouchGlobal.RetCodes.NoSourceFolder;
                    }
                    else if (!SystemUtil.FolderExists(srcModuleFolder))
                    {
                        retCode = GigaTouchGlobal.RetCodes.ModuleMissing;
                    }
                }
                // A target without .bin gets it appended; e.g. "D:\Out\pkg" becomes
                // "D:\Out\pkg.bin". The test is case-sensitive, so "pkg.BIN" becomes
                // "pkg.BIN.bin".
                if (retCode == GigaTouchGlobal.RetCodes.Ok && !pTargetFull.EndsWith(".bin"))
                {
                    pTargetFull = pTargetFull + ".bin";
                }
                if (
                        retCode == GigaTouchGlobal.RetCodes.Ok
                        && !SystemUtil.FolderExists(SystemUtil.GetFilePath(pTargetFull))
                    )
                {
                    retCode = SystemUtil.CreateFolder(SystemUtil.GetFilePath(pTargetFull), false, true);
                }
                #endregion
                #region create clear target bin file and set everyone permission
                 if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (internalCode == VallaNex.Error.NoError)
                    {
                        // The target is created through CreateClearFile before anything is
                        // appended, so it receives only this run's modules.
                        internalCode = VallaNex.BinEditor.CreateClearFile(pTargetFull, true);
                    }
                    if (internalCode == VallaNex.Error.NoError)
                    {
                        retCode = SystemUtil.SetEveryonePermission(pTargetFull);
                    }
                    if (internalCode != VallaNex.Error.NoError)
                    {
                        retCode = GigaTouchGlobal.RetCodes.CannotCreateFile;
                    }
                }
                #endregion

                #region modules content
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    binStructure = new PackageStructure();
                    retCode = binStructure.Open(pSourceFull);
                    // A missing package structure is accepted. With no entries, GenerateBinModules
                    // gets null for all three structures and builds the fixed default list.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok || retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist)
                    {
                        // The version reads follow FolderToModules: globals for MMI modules or an
                        // empty list, then products info whose block code, when read, wins.
                        if (binStructure.HasMMIModules || binStructure.Body.Modules.Modules.Count == 0)
                        {
                            retCode = GigaTouchGlobal.ForceGlobalsInfoRead(srcGlobalSettingsPath, out numbersVersion, out newBlockCode, out machineVersion, out languagesVersion, out plManagementMode,
                                out numbersVersionString, out numbersVersionIsMeaningful);
                            if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist || retCode == GigaTouchGlobal.RetCodes.FolderDoesNotExist)
                            {
                                retCode = GigaTouchGlobal.RetCodes.Ok;
                            }
                            else
                            {
                                blockCode = newBlockCode;
                            }
                        }
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            if (binStructure.HasDatabaseModules || binStructure.Body.Modules.Modules.Count == 0)
                            {
                                retCode = GigaTouchGlobal.ForceProductsInfoRead(srcGlobalSettingsPath, out productsVersion, out newBlockCode);
                                if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist || retCode == GigaTouchGlobal.RetCodes.FolderDoesNotExist)
                                {
                                    retCode = GigaTouchGlobal.RetCodes.Ok;
                                }
                                else
                                {
                                    blockCode = newBlockCode;
                                }
                            }
                        }
                        // An empty structure gets the default list and is marked for saving; a
                        // populated one is left unsaved unless nothing else changes it.
                        if (binStructure.Body.Modules.Modules.Count == 0)
                        {
                            retCode = GenerateBinModules(pSourceFull, numbersVersion, machineVersion, blockCode, numbersVersionString, numbersVersionIsMeaningful, null, productsVersion, null, null, ref binStructure);
                            saveBinStructure = true;
                        }
                        else
                        {
                            saveBinStructure = false;
                        }
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // One pass both rebuilds and appends, so each module is appended right after
                    // it has been rebuilt.
                    for (int i = 0; i < binStructure.Body.Modules.Modules.Count; i++)
                    {
                        currentModName = PathManager.GetModuleName(binStructure.Body.Modules.Modules[i].Index);
                        if (internalCode != VallaNex.Error.NoError || retCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            break;
                        }
                        else
                        {
                            // Only MMI-type modules other than QtOSLibraries are ever rebuilt, and
                            // only when pModulesToCreate is not NoModules.
                            if (retCode == GigaTouchGlobal.RetCodes.Ok && pModulesToCreate != GigaTouchGlobal.ManagedModuleTypes.NoModules && binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule && binStructure.Body.Modules.Modules[i].SubType != VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                            {
                                generateModule = false;
                                // A non-media module is rebuilt unless only media is asked for,
                                // and then only with pRecreateNonMediaModules or when its file is
                                // missing. A media module likewise needs a data type other than
                                // Default. E.g. a missing media file under Default is not rebuilt,
                                // and appending it below gives FolderToBin_AppendToMain.
                                if ((! binStructure.Body.Modules.Modules[i].IsMediaModule && pDataToCreate != GigaTouchGlobal.ManagedDataTypes.MediaOnly)
                                    && (pRecreateNonMediaModules || !SystemUtil.FileExists(srcModuleFolder.TrimEnd('\\') + "\\" + currentModName))
                                )
                                {
                                    generateModule = true;
                                }
                                if ((binStructure.Body.Modules.Modules[i].IsMediaModule && pDataToCreate != GigaTouchGlobal.ManagedDataTypes.Default) 
                                    && (pRecreateMediaModules || !SystemUtil.FileExists(srcModuleFolder.TrimEnd('\\') + "\\" + currentModName))
                                )
                                {
                                    generateModule = true;
                                }
                                if (generateModule)
                                {
                                    // An existing file is deleted before rebuilding, so the file
                                    // appended below is always the one just written.
                                    if (SystemUtil.FileExists(srcModuleFolder.TrimEnd('\\') + "\\" + currentModName))
                                    {
                                        retCode = SystemUtil.DeleteFile(srcModuleFolder.TrimEnd('\\') + "\\" + currentModName);
                                    }
                                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                    {
                                        // The structure entry is made on the spot: one Folder item
                                        // named after the last folder of Destination_Win.
                                        // PrepareModule therefore packs that whole folder instead
                                        // of going through a list file.
                                        currentModule = new XmlCommon_Module(binStructure.Body.Modules.Modules[i].Index, binStructure.Body.Modules.Modules[i].Destination_Win, binStructure.Body.Modules.Modules[i].Destination_Linux, binStructure.Body.Modules.Modules[i].SubType,
                                            new List<XmlCommon_Content> { new XmlCommon_Content(SystemUtil.GetFolderName(binStructure.Body.Modules.Modules[i].Destination_Win), GigaTouchGlobal.Structure_ContentType.Folder) }
                                        );
                                        internalCode = PrepareModule(binStructure.Body.Modules.Modules[i], currentModule, srcModuleFolder + "\\" + currentModName, pSourceFull, binStructure.Body.Modules.Modules[i].Selected || binStructure.IsObsolete);
                                        if (internalCode != VallaNex.Error.NoError)
                                        {
                                            errorString = internalCode.ToString() + @" @ " + LocalizationManager.GetString("Module") + @" " + (i + 1).ToString() + @": " + binStructure.Body.Modules.Modules[i].Description;
                                            retCode = GigaTouchGlobal.RetCodes.FolderToBin_ModuleCreation;
                                        }
                                    }
                                }
                            }
                            // AllModules appends everything and MMIModulesOnly only MMI-type
                            // entries. NoModules still appends non-media MMI entries, and
                            // QtOSLibraries is appended in every case.
                            if (retCode == GigaTouchGlobal.RetCodes.Ok &&
                                (pModulesToCreate == GigaTouchGlobal.ManagedModuleTypes.AllModules
                                || (pModulesToCreate == GigaTouchGlobal.ManagedModuleTypes.MMIModulesOnly && binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule)
                                || (pModulesToCreate == GigaTouchGlobal.ManagedModuleTypes.NoModules && binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule && !binStructure.Body.Modules.Modules[i].IsMediaModule)
                                || (binStructure.Body.Modules.Modules[i].SubType == VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                                )
                            )
                            {
                                // Appending follows package order, so the .bin's module order
                                // matches the structure. A module that passes the filter but has
                                // no file ends the run.
                                if (File.Exists(srcModuleFolder.TrimEnd('\\') + "\\" + currentModName) && internalCode == VallaNex.Error.NoError)
                                {
                                    //first data are inserted, then the MMI modules
                                    internalCode = VallaNex.BinEditor.AppendFile(pTargetFull, srcModuleFolder.TrimEnd('\\') + "\\" + currentModName, false, binStructure.Body.Modules.Modules[i].Selected);
                                }
                                else
                                {
                                    retCode = GigaTouchGlobal.RetCodes.FolderToBin_AppendToMain;
                                }
                                if (internalCode != VallaNex.Error.NoError)
                                {
                                    errorString = internalCode.ToString() + @" @ " + LocalizationManager.GetString("Module") + @" " + (i + 1).ToString() + @": " + binStructure.Body.Modules.Modules[i].Description;
                                    retCode = GigaTouchGlobal.RetCodes.FolderToBin_AppendToMain;
                                }
                            }
                        }
                    }
                }
                #endregion
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (saveBinStructure)
                    {
                        retCode = binStructure.Save();
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // After a successful run, a BinStructure.xml beside the package structure is
                    // deleted.
                    if (SystemUtil.FileExists(binStructure.FilePath.TrimEnd('\\') + @"\" + "BinStructure.xml"))
                    {
                        retCode = SystemUtil.DeleteFile(binStructure.FilePath.TrimEnd('\\') + @"\" + "BinStructure.xml");
                    }
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Variant driven by a PackageFormat: IsNeeded(type, subtype, format) picks the modules
        /// that are rebuilt and appended. Non-media modules are rebuilt from the structure XMLs and
        /// files in a temporary folder named after the target, media modules from pSourceFull.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ModulesToBin(string pSourceFull, string pTargetFull, bool pRecreateNonMediaModules, bool pRecreateMediaModules, GigaTouchGlobal.PackageFormat pTargetFormat, out string errorString)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string srcModuleFolder = "";
            string currentModName = "";
            VallaNex.Error internalCode = VallaNex.Error.NoError;
            PackageStructure binStructure = null;
            XmlCommon_Module currentModule = null;
            MMIStructure mmiStructure = null;
            DatabaseStructure dbStructure = null;
            bool saveBinStructure = false;
            string srcGlobalSettingsPath = "";
            string blockCode = "FF";
            string newBlockCode = "FF";
            FlexibleVersion machineVersion = null;
            FlexibleVersion productsVersion = null;
            FlexibleVersion languagesVersion = null;
            FlexibleVersion numbersVersion = null;
            string numbersVersionString = "";
            bool numbersVersionIsMeaningful = false;
            string tmpFilesPath = "";
            bool generateModule = false;
            GigaTouchGlobal.PlaylistManagementMode plManagementMode = GigaTouchGlobal.PlaylistManagementMode.Classic;
            errorString = "";
            try
            {
                srcModuleFolder = pSourceFull.TrimEnd('\\') + "\\" + PathManager.Modules;
                srcGlobalSettingsPath = pSourceFull.TrimEnd('\\') + "\\" + PathManager.Settings;
                // The temporary folder is named after the target file; e.g. "D:\Out\pkg.bin" gives
                // TempPath\pkg. Non-media modules are packed from the files found there.
                tmpFilesPath = TemporaryFilesManager.TempPath.TrimEnd('\\') + @"\" + SystemUtil.GetFileName_noExt(pTargetFull);
                #region CHECK PARAMETERS
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (!SystemUtil.FolderExists(pSourceFull))
                    {
                        retCode = GigaTouchGlobal.RetCodes.NoSourceFolder;
                    }
                    else if (!SystemUtil.FolderExists(srcModuleFolder))
                    {
                        retCode = GigaTouchGlobal.RetCodes.ModuleMissing;
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok && !pTargetFull.EndsWith(".bin"))
                {
                    pTargetFull = pTargetFull + ".bin";
                }
                if (
                    retCode == GigaTouchGlobal.RetCodes.Ok
                    && !SystemUtil.FolderExists(SystemUtil.GetFilePath(pTargetFull))
                    )
                {
                    retCode = SystemUtil.CreateFolder(SystemUtil.GetFilePath(pTargetFull), false, true);
                }
                #endregion
                #region create clear target bin file and set everyone permission
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (internalCode == VallaNex.Error.NoError)
                    {
                        internalCode = VallaNex.BinEditor.CreateClearFile(pTargetFull, true);
                    }
                    if (internalCode == VallaNex.Error.NoError)
                    {
                        retCode = SystemUtil.SetEveryonePermission(pTargetFull);
                    }
                    if (internalCode != VallaNex.Error.NoError)
                    {
                        retCode = GigaTouchGlobal.RetCodes.CannotCreateFile;
                    }
                }
                #endregion
                #region modules content
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    binStructure = new PackageStructure();
                    retCode = binStructure.Open(pSourceFull);
                }
                // When a check above or Open fails for a reason other than a missing file,
                // generation is skipped and retCode keeps that failure, which stops the loop below.
                if (retCode == GigaTouchGlobal.RetCodes.Ok || retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist)
                {
                    // Globals are read only when Open succeeded. Without a structure file retCode
                    // is still FileDoesNotExist at the products check, so neither read runs and
                    // GenerateBinModules gets null versions and block code "FF".
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (binStructure.HasMMIModules || binStructure.Body.Modules.Modules.Count == 0)
                        {
                            retCode = GigaTouchGlobal.ForceGlobalsInfoRead(srcGlobalSettingsPath, out numbersVersion, out newBlockCode, out machineVersion, out languagesVersion, out plManagementMode,
                                out numbersVersionString, out numbersVersionIsMeaningful);
                            if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist || retCode == GigaTouchGlobal.RetCodes.FolderDoesNotExist)
                            {
                                retCode = GigaTouchGlobal.RetCodes.Ok;
                            }
                            else
                            {
                                blockCode = newBlockCode;
                            }
                        }
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (binStructure.HasDatabaseModules || binStructure.Body.Modules.Modules.Count == 0)
                        {
                            retCode = GigaTouchGlobal.ForceProductsInfoRead(srcGlobalSettingsPath, out productsVersion, out newBlockCode);
                            if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist || retCode == GigaTouchGlobal.RetCodes.FolderDoesNotExist)
                            {
                                retCode = GigaTouchGlobal.RetCodes.Ok;
                            }
                            else
                            {
                                blockCode = newBlockCode;
                            }
                        }
                    }
                    // An empty list is replaced by the fixed default set, since all three
                    // structures are passed as null; the call's result replaces retCode, including
                    // a FileDoesNotExist left from Open.
                    if (binStructure.Body.Modules.Modules.Count == 0)
                    {
                        retCode = GenerateBinModules(pSourceFull, numbersVersion, machineVersion, blockCode, numbersVersionString, numbersVersionIsMeaningful, null, productsVersion, null, null, ref binStructure);
                        saveBinStructure = true;
                    }
                    else
                    {
                        saveBinStructure = false;
                    }
                }
                // With non-media rebuilding on, structure XMLs are taken from the temporary
                // folder's Settings when present. Their Open results are not checked, and the
                // languages structure is not opened here.
                if (pRecreateNonMediaModules)
                {
                    if (SystemUtil.FileExists(tmpFilesPath.TrimEnd('\\') + @"\" + PathManager.Settings.TrimEnd('\\') + @"\" + "MMIStructure.xml"))
                    {
                        mmiStructure = new MMIStructure();
                        mmiStructure.Open(tmpFilesPath.TrimEnd('\\') + @"\" + PathManager.Settings.TrimEnd('\\'));
                    }
                    if (SystemUtil.FileExists(tmpFilesPath.TrimEnd('\\') + @"\" + PathManager.Settings.TrimEnd('\\') + @"\" + "DatabaseStructure.xml"))
                    {
                        dbStructure = new DatabaseStructure();
                        dbStructure.Open(tmpFilesPath.TrimEnd('\\') + @"\" + PathManager.Settings.TrimEnd('\\'));
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    for (int i = 0; i < binStructure.Body.Modules.Modules.Count; i++)
                    {
                        currentModName = PathManager.GetModuleName(binStructure.Body.Modules.Modules[i].Index);
                        if (internalCode != VallaNex.Error.NoError || retCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            break;
                        }
                        // IsNeeded for the format decides membership from the type, the subtype
                        // and the PackageFormatInfo flags.
                        if (retCode == GigaTouchGlobal.RetCodes.Ok && IsNeeded(binStructure.Body.Modules.Modules[i].Type, binStructure.Body.Modules.Modules[i].SubType, pTargetFormat))
                        {
                            generateModule = false;
                            // QtOSLibraries is never rebuilt, only appended when the format needs
                            // it.
                            if (binStructure.Body.Modules.Modules[i].SubType == VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                            {
                                generateModule = false;
                            }
                            else
                            {
                                // Unlike the other overload, no data-type filter applies: media
                                // and non-media MMI modules are each rebuilt on their own flag, or
                                // when their file is missing.
                                if (binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule && !binStructure.Body.Modules.Modules[i].IsMediaModule)
                                {
                                    if (pRecreateNonMediaModules || !SystemUtil.FileExists(srcModuleFolder.TrimEnd('\\') + "\\" + currentModName))
                                    {
                                        generateModule = true;
                                    }
                                }
                                if (binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule && binStructure.Body.Modules.Modules[i].IsMediaModule)
                                {
                                    if (pRecreateMediaModules || !SystemUtil.FileExists(srcModuleFolder.TrimEnd('\\') + "\\" + currentModName))
                                    {
                                        generateModule = true;
                                    }
                                }
                            }
                            if (generateModule)
                            {
                                if (SystemUtil.FileExists(srcModuleFolder.TrimEnd('\\') + "\\" + currentModName))
                                {
                                    retCode = SystemUtil.DeleteFile(srcModuleFolder.TrimEnd('\\') + "\\" + currentModName);
                                }
                                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                {
                                    // Any other media module gets a single Folder item named after
                                    // the last folder of Destination_Win, so its whole folder is
                                    // packed.
                                    if (binStructure.Body.Modules.Modules[i].IsMediaModule)
                                    {
                                        // The startup pictures share the application folder with the program and the other
                                        // modules' folders: they take the packer's own file list, not the whole folder.
                                        currentModule = new XmlCommon_Module(binStructure.Body.Modules.Modules[i].Index, binStructure.Body.Modules.Modules[i].Destination_Win, binStructure.Body.Modules.Modules[i].Destination_Linux, binStructure.Body.Modules.Modules[i].SubType,
                                            binStructure.Body.Modules.Modules[i].SubType == VallaNexEnums.MMIModuleSubtype.StartupPictures ? GenerateMMIModuleContent(VallaNexEnums.MMIModuleSubtype.StartupPictures, pSourceFull, false) :
                                            new List<XmlCommon_Content> { new XmlCommon_Content(SystemUtil.GetFolderName(binStructure.Body.Modules.Modules[i].Destination_Win), GigaTouchGlobal.Structure_ContentType.Folder) }
                                        );
                                    }
                                    else
                                    {
                                        // Non-media entries are looked up in the MMI structure,
                                        // then the database one. A module known to neither gets a
                                        // null entry, which PrepareModule answers with an error
                                        // code.
                                        currentModule = null;
                                        if (mmiStructure != null)
                                        {
                                            currentModule = mmiStructure.GetModule(binStructure.Body.Modules.Modules[i].SubType);
                                        }
                                        if (currentModule == null && dbStructure != null)
                                        {
                                            currentModule = dbStructure.GetModule(binStructure.Body.Modules.Modules[i].SubType);
                                        }
                                    }
                                    // The source root is pSourceFull for media modules and
                                    // tmpFilesPath for the rest; PrepareModule appends
                                    // Destination_Win to it to find the files.
                                    internalCode = PrepareModule(binStructure.Body.Modules.Modules[i], currentModule
                                        , srcModuleFolder + "\\" + currentModName, (binStructure.Body.Modules.Modules[i].IsMediaModule ? pSourceFull : tmpFilesPath), binStructure.Body.Modules.Modules[i].Selected || binStructure.IsObsolete);
                                    if (internalCode != VallaNex.Error.NoError)
                                    {
                                        errorString = internalCode.ToString() + @" @ " + LocalizationManager.GetString("Module") + @" " + (i + 1).ToString() + @": " + binStructure.Body.Modules.Modules[i].Description;
                                        retCode = GigaTouchGlobal.RetCodes.FolderToBin_ModuleCreation;
                                    }
                                }
                            }
                        }
                        // Every module the format needs is appended, rebuilt or not; a needed
                        // module without a file ends the run with FolderToBin_AppendToMain.
                        if (retCode == GigaTouchGlobal.RetCodes.Ok && IsNeeded(binStructure.Body.Modules.Modules[i].Type, binStructure.Body.Modules.Modules[i].SubType, pTargetFormat))
                        {
                            if (File.Exists(srcModuleFolder.TrimEnd('\\') + "\\" + currentModName) && internalCode == VallaNex.Error.NoError)
                            {
                                //first data are inserted, then the MMI modules
                                internalCode = VallaNex.BinEditor.AppendFile(pTargetFull, srcModuleFolder.TrimEnd('\\') + "\\" + currentModName, false, binStructure.Body.Modules.Modules[i].Selected);
                            }
                            else
                            {
                                retCode = GigaTouchGlobal.RetCodes.FolderToBin_AppendToMain;
                            }
                            if (internalCode != VallaNex.Error.NoError)
                            {
                                errorString = internalCode.ToString() + @" @ " + LocalizationManager.GetString("Module") + @" " + (i + 1).ToString() + @": " + binStructure.Body.Modules.Modules[i].Description;
                                retCode = GigaTouchGlobal.RetCodes.FolderToBin_AppendToMain;
                            }
                        }
                    }
                }
                #endregion
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (saveBinStructure)
                    {
                        retCode = binStructure.Save();
                    }
                }
                #region cleanup
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (SystemUtil.FileExists(binStructure.FilePath.TrimEnd('\\') + @"\" + "BinStructure.xml"))
                    {
                        retCode = SystemUtil.DeleteFile(binStructure.FilePath.TrimEnd('\\') + @"\" + "BinStructure.xml");
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }

        /// <summary>
        /// Unpacks a package .bin straight into a folder tree. It builds a new package structure
        /// from the .bin's own module list, extracts MMI modules into their destinations and writes
        /// other modules as files in target\Modules. Each module is recorded in the matching
        /// structure XML, and on failure a problem line and a solution line are added to
        /// errorString.
        /// </summary>
        public static GigaTouchGlobal.RetCodes BinToFolder(string pSourceFull, string pTargetFull, GigaTouchGlobal.ManagedModuleTypes pModulesToExtract, SubPackages pSubPackagesToExtract, GigaTouchGlobal.ManagedDataTypes pDataToExtract, out string errorString)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            BinFile moduleList = null;
            BinModule currentMod = null;
            string binModuleFilename = "";
            string trgModuleFolder = "";
            string trgModulePath = "";
            string currentModName = "";
            string currentNameBuffer = "";
            VallaNex.Error internalCode = VallaNex.Error.NoError;
            PackageStructure binStructure = null;
            PackageStructure_Module binModule = null;
            MMIStructure mmiStructure = null;
            DatabaseStructure dbStructure = null;
            LanguagesStructure languagesStructure = null;
            XmlCommon_Module structureModule = null;
            // Scratch folder shared with ModulesToFolder; every extracted tree passes through it
            // before MoveFolderContent empties it into its destination.
            string tmpContentPath = PathManager.ResourceFilesPath.TrimEnd('\\') + @"\" + "Temporary module content";
            errorString = "";
            try
            {
                currentNameBuffer = SystemUtil.GetFileName_noExt(pSourceFull);
                trgModuleFolder = pTargetFull.TrimEnd('\\') + "\\" + PathManager.Modules;
                // Same name resolution as BinToModules: a "_SettingsMMI.bin" beside the given file
                // takes its place, and a missing .bin extension is added.
                binModuleFilename = (SystemUtil.GetFileExtension(currentNameBuffer) == ".bin" ? SystemUtil.GetFileName_noExt(currentNameBuffer) : currentNameBuffer) + "_SettingsMMI.bin";
                if (SystemUtil.FileExists(SystemUtil.GetFilePath(pSourceFull).TrimEnd('\\') + @"\" + binModuleFilename))
                {
                    currentNameBuffer = binModuleFilename;
                    pSourceFull = SystemUtil.GetFilePath(pSourceFull).TrimEnd('\\') + @"\" + binModuleFilename;
                }
                if (SystemUtil.GetFileExtension(currentNameBuffer) != ".bin")
                {
                    currentNameBuffer = currentNameBuffer + ".bin";
                }
                if (SystemUtil.GetFileExtension(pSourceFull) != ".bin")
                {
                    pSourceFull = pSourceFull + ".bin";
                }
                #region OPEN THE BIN FILE
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // An empty name or an absent source file stops everything with
                    // NoSourceMMIBinFile.
                    if (currentNameBuffer == "" || !SystemUtil.FileExists(pSourceFull))
                    {
                        retCode = GigaTouchGlobal.RetCodes.NoSourceMMIBinFile;
                    }
                }
                #endregion
                #region FILESYSTEM CREATION
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = SystemUtil.CreateFolder(pTargetFull, false, true);
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The scratch folder must be creatable, or the run stops before any module is
                    // read.
                    retCode = SystemUtil.CreateFolder(tmpContentPath, true, true);
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    moduleList = new BinFile();
                    // A failure reading the module list goes to the else branch below as
                    // BinToFolder_ExtractModule; a null list ends the run with Ok and nothing
                    // written.
                    retCode = moduleList.GetModuleInfo(pSourceFull);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (moduleList.ModuleList != null)
                        {
                            #region PackageStructure generation
                            binStructure = new PackageStructure();
                            // The new structure is saved in the target folder and records the
                            // source .bin's full name.
                            binStructure.FilePath = pTargetFull;
                            binStructure.SourceBinFullName = pSourceFull;
                            // SafeBoxName is cleared because every entry here gets IndexInSafeBox
                            // -1 and comes from the .bin itself.
                            binStructure.SafeBoxName = "";
                            mmiStructure = new MMIStructure();
                            dbStructure = new DatabaseStructure();
                            languagesStructure = new LanguagesStructure();
                            #endregion
                            //scorrimento moduli
                            for (int i = 0; i < moduleList.ModuleList.Count; i++)
                            {
                                // The cast assumes every item in ModuleList is a BinModule, as
                                // BinToModules also does.
                                currentMod = (BinModule)moduleList.ModuleList[i];
                                binModule = new PackageStructure_Module();
                                if (internalCode != VallaNex.Error.NoError || retCode != GigaTouchGlobal.RetCodes.Ok)
                                {
                                    break;
                                }
                                else
                                {
                                    // Module file names follow the .bin position i, which is also
                                    // the Index stored just below.
                                    currentModName = PathManager.GetModuleName(i);
                                    #region PackageStructure_ModuleGeneration
                                    binModule.Description = currentMod.ModuleNameFull;
                                    binModule.Type = currentMod.moduleType;
                                    binModule.SubType = (VallaNexEnums.MMIModuleSubtype)currentMod.moduleSubType;
                                    binModule.Index = i;
                                    binModule.IndexInSafeBox = -1;
                                    // A Destination of "/" becomes the subtype's default Linux
                                    // path. An empty one is kept here and replaced in the
                                    // destination branch below.
                                    binModule.Destination_Linux = currentMod.Destination == "/" ? PathManager.GetLinuxDestination(binModule.SubType, binModule.Description) : currentMod.Destination;
                                    // ToString("X") gives upper-case hex without padding; e.g. 10
                                    // becomes "A" and 255 becomes "FF", the value the folder
                                    // methods treat as unset.
                                    binModule.Code = currentMod.MachineCode.ToString("X");
                                    binModule.Selected = currentMod.Selected;
                                    // The relabel changes the in-memory module and the entry; it
                                    // reaches disk when the structure is saved after the loop.
                                    if (currentMod.moduleSubType == (byte)VallaNexEnums.MMIModuleSubtype.PlaylistArchive && binModule.Description.ToUpper().Contains("DEFINITIONS"))
                                    {
                                        currentMod.moduleSubType = (byte)VallaNexEnums.MMIModuleSubtype.PlaylistSettings;
                                        binModule.SubType = VallaNexEnums.MMIModuleSubtype.PlaylistSettings;
                                    }
                                    // Fonts always extract to PathManager.SimpleFonts, whatever
                                    // their Linux path says.
                                    if (currentMod.moduleSubType == (byte)VallaNexEnums.MMIModuleSubtype.FontsArchive)
                                    {
                                        trgModulePath = PathManager.SimpleFonts;
                                        binModule.Destination_Win = trgModulePath;
                                        trgModulePath = pTargetFull.TrimEnd('\\') + "\\" + trgModulePath;
                                        if (trgModulePath != "" && !Directory.Exists(trgModulePath))
                                        {
                                            retCode = SystemUtil.CreateFolder(trgModulePath, true, true);
                                        }
                                    }
                                    else if (currentMod.Destination != null)
                                    {
                                        // An empty or root destination is replaced by the default
                                        // Linux path, both on the entry and on the module, before
                                        // it is converted to a Windows path.
                                        if (currentMod.Destination == "" || currentMod.Destination == "/")
                                        {
                                            binModule.Destination_Linux = PathManager.GetLinuxDestination((VallaNexEnums.MMIModuleSubtype)currentMod.moduleSubType, currentMod.ModuleDescription);
                                            currentMod.Destination = binModule.Destination_Linux;
                                        }
                                        // e.g. a module destination "/app/app/Settings/" is
                                        // converted by LinuxToWindowsPath and then created under
                                        // pTargetFull if missing.
                                        trgModulePath = PathManager.LinuxToWindowsPath(currentMod.Destination);
                                        binModule.Destination_Win = trgModulePath;
                                        trgModulePath = pTargetFull.TrimEnd('\\') + "\\" + trgModulePath;
                                        if (trgModulePath != "" && !Directory.Exists(trgModulePath))
                                        {
                                            retCode = SystemUtil.CreateFolder(trgModulePath, true, true);
                                        }
                                    }
                                    else
                                    {
                                        // A module with no destination at all targets the Modules
                                        // folder and gets an empty Destination_Win, which skips
                                        // the move and entry step below.
                                        trgModulePath = trgModuleFolder;
                                        binModule.Destination_Win = "";
                                    }
                                    #endregion
                                    // MMI-type modules other than QtOSLibraries are unpacked as
                                    // trees, and only when modules are wanted and IsNeeded agrees.
                                    // All other types are written whole as module files unless
                                    // only MMI modules are wanted.
                                    if (currentMod.moduleType == VallaNex.ModuleType.MMIModule && currentMod.moduleSubType != (byte)VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                                    {
                                        if (pModulesToExtract != GigaTouchGlobal.ManagedModuleTypes.NoModules && IsNeeded((VallaNexEnums.MMIModuleSubtype)currentMod.moduleSubType, pSubPackagesToExtract))
                                        {
                                            // Media modules are unpacked only when the data type
                                            // is not Default; non-media ones whenever they passed
                                            // the test above.
                                            if (GigaTouchGlobal.IsMediaModule(currentMod.moduleType, (VallaNexEnums.MMIModuleSubtype)currentMod.moduleSubType))
                                            {
                                                if (pDataToExtract != GigaTouchGlobal.ManagedDataTypes.Default)
                                                {
                                                    // The module's position i in the .bin selects what
                                                    // ExtractTree unpacks into the scratch folder.
                                                    internalCode = VallaNex.BinEditor.ExtractTree(tmpContentPath, currentMod.FullBinContainerFilename, (uint)i);
                                                }
                                            }
                                            else
                                            {
                                                internalCode = VallaNex.BinEditor.ExtractTree(tmpContentPath, currentMod.FullBinContainerFilename, (uint)i);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (pModulesToExtract != GigaTouchGlobal.ManagedModuleTypes.MMIModulesOnly)
                                        {
                                            if (!SystemUtil.FolderExists(trgModuleFolder))
                                            {
                                                retCode = SystemUtil.CreateFolder(trgModuleFolder, true, true);
                                            }
                                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                            {
                                                // Non-MMI modules are written whole, named by
                                                // position, into target\Modules, which is created on
                                                // first need.
                                                internalCode = VallaNex.BinEditor.ExtractModule(trgModuleFolder.TrimEnd('\\') + "\\" + currentModName, currentMod.FullBinContainerFilename, (uint)i, true);
                                            }
                                        }
                                    }
                                    // The first VallaNex error stops the loop and reports the
                                    // module's index and description.
                                    if (internalCode != VallaNex.Error.NoError)
                                    {
                                        retCode = GigaTouchGlobal.RetCodes.BinToFolder_ExtractModule;
                                        errorString = internalCode.ToString() + " " + LocalizationManager.GetString("Module") + " " + binModule.Index + ": " + binModule.Description;
                                        break;
                                    }
                                    else
                                    {
                                        // Only modules with a Windows destination are regrouped,
                                        // listed and moved out of the scratch folder.
                                        if (binModule.Destination_Win != "")
                                        {
                                            //after extraction some folders can change their path, evaluate that
                                            string[] fileList = null;
                                            string[] folderList = null;
                                            string tmpParentPath = "";
                                            // IndexInSafeBox is set to -1 above for every module
                                            // here, so this test always passes.
                                            if (binModule.IndexInSafeBox == -1)
                                            {
                                                tmpParentPath = PathManager.GetLinuxDestination(binModule.SubType, binModule.Description);
                                                // The trailing separator is trimmed so
                                                // Directory.GetParent climbs one level per pass.
                                                // E.g. scratch\app\app\Settings goes to
                                                // scratch\app\app, then scratch\app, then the
                                                // scratch folder, where the loop below stops.
                                                tmpParentPath = tmpContentPath + (tmpParentPath != "" ? tmpParentPath.Replace("/", @"\") : "").TrimEnd('\\');
                                                if (tmpParentPath != tmpContentPath && Directory.Exists(tmpParentPath))
                                                {
                                                    fileList = Directory.GetFiles(tmpParentPath);
                                                    if (fileList != null && fileList.Length > 0)
                                                    {
                                                        for (int j = 0; j < fileList.Length; j++)
                                                        {
                                                            retCode = SystemUtil.MoveFile(tmpContentPath, SystemUtil.GetFolderPath(fileList[j]), Path.GetFileName(fileList[j]));
                                                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                            {
                                                                retCode = SystemUtil.SetEveryonePermission(tmpContentPath.TrimEnd('\\') + "\\" + Path.GetFileName(fileList[j]));
                                                            }
                                                            if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        folderList = Directory.GetDirectories(tmpParentPath);
                                                        if (folderList != null && folderList.Length > 0)
                                                        {
                                                            for (int j = 0; j < folderList.Length; j++)
                                                            {
                                                                // Subfolders go straight into the module's target
                                                                // folder; the extra true argument is passed on to
                                                                // MoveFolder.
                                                                SystemUtil.MoveFolder(trgModulePath.TrimEnd('\\') + "\\" + Path.GetFileName(folderList[j]), folderList[j], true);
                                                                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                                                                {
                                                                    retCode = SystemUtil.SetEveryonePermission(trgModulePath.TrimEnd('\\') + "\\" + Path.GetFileName(folderList[j]), true);
                                                                }
                                                                if (retCode != GigaTouchGlobal.RetCodes.Ok)
                                                                {
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        // Deletes each level from the Linux-path folder
                                                        // upward; the scratch root is kept for the files
                                                        // lifted into it.
                                                        do
                                                        {
                                                            SystemUtil.DeleteFolder(tmpParentPath, true);
                                                            tmpParentPath = Directory.GetParent(tmpParentPath).FullName;
                                                        } while (tmpParentPath != tmpContentPath);
                                                    }
                                                }
                                            }
                                            #region generates content for xml file
                                            // The content is read before MoveFolderContent empties
                                            // the scratch folder; media modules list just the
                                            // folder named by GetWindowsDestination.
                                            structureModule = new XmlCommon_Module(
                                                binModule.Index
                                                , binModule.Destination_Win
                                                , binModule.Destination_Linux
                                                , binModule.SubType
                                                , ReadModuleContent(binModule.IsMediaModule, tmpContentPath, PathManager.GetWindowsDestination(currentMod))
                                            );
                                            #endregion
                                            // The scratch content moves into the module's folder
                                            // under the target, and its result decides whether the
                                            // loop continues.
                                            retCode = SystemUtil.MoveFolderContent(trgModulePath, tmpContentPath);
                                        }
                                    }
                                    // Every module is added to the package structure, extracted or
                                    // not, so the saved structure mirrors the whole .bin in its
                                    // order.
                                    binStructure.AddModule(binModule);
                                    // Subtype group decides the XML; the three group checks are
                                    // disjoint, so an entry lands in at most one structure.
                                    if (IsMMIModuleSubType((VallaNexEnums.MMIModuleSubtype)currentMod.moduleSubType))
                                    {
                                        mmiStructure.AddModule(structureModule);
                                    }
                                    else if (IsDatabaseModuleSubType((VallaNexEnums.MMIModuleSubtype)currentMod.moduleSubType))
                                    {
                                        dbStructure.AddModule(structureModule);
                                    }
                                    else if (IsLanguagesModuleSubType((VallaNexEnums.MMIModuleSubtype)currentMod.moduleSubType))
                                    {
                                        languagesStructure.AddModule(structureModule);
                                    }
                                }
                            }
                            // The package structure is always saved on success; unlike the
                            // structure XMLs, an existing one in the target is overwritten.
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                retCode = binStructure.Save();
                            }
                            // Structure XMLs are written to target\Settings only where none exists
                            // yet.
                            if (retCode == GigaTouchGlobal.RetCodes.Ok && mmiStructure != null && !SystemUtil.FileExists(pTargetFull.TrimEnd('\\') + @"\" + PathManager.Settings.TrimEnd('\\') + @"\" + "MMIStructure.xml"))
                            {
                                mmiStructure.FilePath = pTargetFull.TrimEnd('\\') + @"\" + PathManager.Settings;
                                retCode = mmiStructure.Save();
                            }
                            if (retCode == GigaTouchGlobal.RetCodes.Ok && dbStructure != null && !SystemUtil.FileExists(pTargetFull.TrimEnd('\\') + @"\" + PathManager.Settings.TrimEnd('\\') + @"\" + "DatabaseStructure.xml"))
                            {
                                dbStructure.FilePath = pTargetFull.TrimEnd('\\') + @"\" + PathManager.Settings;
                                retCode = dbStructure.Save();
                            }
                            if (retCode == GigaTouchGlobal.RetCodes.Ok && languagesStructure != null && !SystemUtil.FileExists(pTargetFull.TrimEnd('\\') + @"\" + PathManager.Settings.TrimEnd('\\') + @"\" + "LanguagesStructure.xml"))
                            {
                                languagesStructure.FilePath = pTargetFull.TrimEnd('\\') + @"\" + PathManager.Settings;
                                retCode = languagesStructure.Save();
                            }
                            #region cleanup
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                if (SystemUtil.FileExists(binStructure.FilePath.TrimEnd('\\') + @"\" + "BinStructure.xml"))
                                {
                                    retCode = SystemUtil.DeleteFile(binStructure.FilePath.TrimEnd('\\') + @"\" + "BinStructure.xml");
                                }
                            }
                            #endregion
                        }
                    }
                    else
                    {
                        retCode = GigaTouchGlobal.RetCodes.BinToFolder_ExtractModule;
                        // No module has been read when the module list itself fails (e.g. its CRC): binModule is still null.
                        errorString = internalCode.ToString() + " " + LocalizationManager.GetString("Module") + " " + binModule?.Index + ": " + binModule?.Description;
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // Any failure, including a caught exception, appends the localized problem and
            // solution text for the code to what errorString already holds.
            if (retCode != GigaTouchGlobal.RetCodes.Ok)
            {
                errorString = errorString + GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode) + Environment.NewLine;
                errorString = errorString + GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine;
            }
            return retCode;
        }
        #endregion

        #region folder -> bin
        /// <summary>
        /// Packs a working folder into a .bin. It builds each needed MMI module file in the
        /// folder's own Modules folder and appends it to a temporary .bin, which replaces
        /// pTargetFull only after every step has succeeded. Non-MMI modules and QtOSLibraries are
        /// not included.
        /// </summary>
        public static GigaTouchGlobal.RetCodes FolderToBin(string pSourceFull, string pTargetFull, SubPackages pSubPackagesToCreate, GigaTouchGlobal.ManagedDataTypes pDataToCreate, out string errorString)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string srcModuleFolder = "";
            string srcSettingsFolder = "";
            string destinationFile = "";
            string currentModName = "";
            VallaNex.Error internalCode = VallaNex.Error.NoError;
            PackageStructure binStructure = null;
            PackageStructure_Module binModule = null;
            MMIStructure mmiStructure = null;
            DatabaseStructure dbStructure = null;
            LanguagesStructure languageStructure = null;
            XmlCommon_Module structureModule = null;
            List<XmlCommon_Content> modContent = null;
            bool saveBinStructure = false;
            bool saveMMIStructure = false;
            bool saveDBStructure = false;
            bool saveLanguageStructure = false;
            string blockCode = "FF";
            string newBlockCode = "FF";
            FlexibleVersion machineVersion = null;
            FlexibleVersion productsVersion = null;
            FlexibleVersion languagesVersion = null;
            FlexibleVersion numbersVersion = null;
            string numbersVersionString = "";
            bool numbersVersionIsMeaningful = false;
            bool prepare = false;
            GigaTouchGlobal.PlaylistManagementMode plManagementMode = GigaTouchGlobal.PlaylistManagementMode.Classic;
            errorString = "";
            try
            {
                srcModuleFolder = pSourceFull.TrimEnd('\\') + "\\" + PathManager.Modules;
                srcSettingsFolder = pSourceFull.TrimEnd('\\') + "\\" + PathManager.Settings;
                #region CHECK PARAMETERS
                //source path check
                if (retCode == GigaTouchGlobal.RetCodes.Ok && !SystemUtil.FolderExists(pSourceFull))
                {
                    retCode = GigaTouchGlobal.RetCodes.NoSourceFolder;
                }
                //target extension check
                if (retCode == GigaTouchGlobal.RetCodes.Ok && !pTargetFull.EndsWith(".bin"))
                {
                    pTargetFull = pTargetFull + ".bin";
                }
                //module folder check
                if (retCode == GigaTouchGlobal.RetCodes.Ok && !SystemUtil.FolderExists(srcModuleFolder))
                {
                    // A missing Modules folder is created in the source, since the module files
                    // are built there.
                    retCode = SystemUtil.CreateFolder(srcModuleFolder, false, true);
                }
                //target path check
                if (
                        retCode == GigaTouchGlobal.RetCodes.Ok
                        && !SystemUtil.FolderExists(SystemUtil.GetFilePath(pTargetFull))
                    )
                {
                    retCode = SystemUtil.CreateFolder(SystemUtil.GetFilePath(pTargetFull), false, true);
                }
                #endregion
                #region create clear data file and ensure everyone permission on it
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The .bin is assembled under a temporary name, so a failed run leaves any
                    // existing target untouched. It is moved over pTargetFull at the very end.
                    destinationFile = TemporaryFilesManager.TempFileNameWithPath + ".bin";
                    retCode = SystemUtil.CreateFolder(SystemUtil.GetFilePath(destinationFile), false, true);
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (internalCode == VallaNex.Error.NoError)
                    {
                        internalCode = VallaNex.BinEditor.CreateClearFile(destinationFile, true);
                    }
                    if (internalCode == VallaNex.Error.NoError)
                    {
                        retCode = SystemUtil.SetEveryonePermission(destinationFile);
                    }
                    if (internalCode != VallaNex.Error.NoError)
                    {
                        retCode = GigaTouchGlobal.RetCodes.CannotCreateFile;
                    }
                }
                #endregion
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // MMIStructure, UserInterfaceStructure and MessagesArchive belong to every
                    // sub-package (see IsNeeded), so any chosen sub-package needs the MMI
                    // structure. The database structure is opened for Database or Planogram, and
                    // the languages structure always.
                    if (pSubPackagesToCreate.MMI || pSubPackagesToCreate.Playlist || pSubPackagesToCreate.Database || pSubPackagesToCreate.Planogram)
                    {
                        // Missing structure XMLs are tolerated here, as in FolderToModules: an
                        // empty structure is kept.
                        mmiStructure = new MMIStructure();
                        retCode = mmiStructure.Open(pSourceFull.TrimEnd('\\') + "\\" + PathManager.Settings);
                        if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist)
                        {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pSubPackagesToCreate.Database || pSubPackagesToCreate.Planogram)
                    {
                        dbStructure = new DatabaseStructure();
                        retCode = dbStructure.Open(pSourceFull.TrimEnd('\\') + "\\" + PathManager.Settings);
                        if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist)
                        {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The languages structure is always created, so it is never null in the steps
                    // below.
                    languageStructure = new LanguagesStructure();
                    retCode = languageStructure.Open(pSourceFull.TrimEnd('\\') + "\\" + PathManager.Settings);
                    if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist)
                    {
                        retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
                #region modules content
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    binStructure = new PackageStructure();
                    // The package structure is read from the source folder only. A missing one
                    // yields an empty list, which GenerateBinModules fills below.
                    retCode = binStructure.Open(pSourceFull);
                    if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist)
                    {
                        retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (binStructure.HasMMIModules || binStructure.Body.Modules.Modules.Count == 0)
                    {
                        retCode = GigaTouchGlobal.ForceGlobalsInfoRead(srcSettingsFolder, out numbersVersion, out newBlockCode, out machineVersion, out languagesVersion, out plManagementMode,
                            out numbersVersionString, out numbersVersionIsMeaningful);
                        if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist || retCode == GigaTouchGlobal.RetCodes.FolderDoesNotExist)
                        {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                        else
                        {
                            blockCode = newBlockCode;
                        }
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (binStructure.HasDatabaseModules || binStructure.Body.Modules.Modules.Count == 0)
                    {
                        retCode = GigaTouchGlobal.ForceProductsInfoRead(srcSettingsFolder, out productsVersion, out newBlockCode);
                        if (retCode == GigaTouchGlobal.RetCodes.FileDoesNotExist || retCode == GigaTouchGlobal.RetCodes.FolderDoesNotExist)
                        {
                            retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                        else
                        {
                            blockCode = newBlockCode;
                        }
                    }
                }
                
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (binStructure.Body.Modules.Modules.Count == 0)
                    {
                        // Because languageStructure is always created, GenerateBinModules takes
                        // its structure branch. An XML set with no entries therefore yields an
                        // empty module list and an empty .bin.
                        retCode = GenerateBinModules(pSourceFull, numbersVersion, machineVersion, blockCode, numbersVersionString, numbersVersionIsMeaningful, mmiStructure, productsVersion, dbStructure, languageStructure, ref binStructure);
                        saveBinStructure = true;
                    }
                    else
                    {
                        saveBinStructure = false;
                    }
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // One pass builds each module and appends it at once, in package order.
                    for (int i = 0; i < binStructure.Body.Modules.Modules.Count; i++)
                    {
                        if (internalCode != VallaNex.Error.NoError || retCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            break;
                        }
                        // Only MMI-type modules other than QtOSLibraries that IsNeeded accepts for
                        // the chosen sub-packages are packed.
                        if ( (binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule && binStructure.Body.Modules.Modules[i].SubType != VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                            && IsNeeded(binStructure.Body.Modules.Modules[i].SubType, pSubPackagesToCreate)
                        )
                        {
                            #region module generation
                            if (binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule && binStructure.Body.Modules.Modules[i].SubType != VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                            {
                                // Reset for each module that passes the outer test, so an entry
                                // from an earlier module is never reused.
                                structureModule = null;
                                if (mmiStructure != null)
                                {
                                    structureModule = mmiStructure.GetModule(binStructure.Body.Modules.Modules[i].SubType);
                                }
                                if (structureModule == null && dbStructure != null)
                                {
                                    structureModule = dbStructure.GetModule(binStructure.Body.Modules.Modules[i].SubType);
                                }
                                if (structureModule == null && languageStructure != null)
                                {
                                    structureModule = languageStructure.GetModule(binStructure.Body.Modules.Modules[i].SubType);
                                }
                            }
                            // No structure lists the subtype, so a default entry with every
                            // possible file is built and added to the structure of its group.
                            if (structureModule == null)
                            {
                                structureModule = GenerateModule(binStructure.Body.Modules.Modules[i].Type, binStructure.Body.Modules.Modules[i].SubType, pSourceFull, true);
                                // As in FolderToModules, the new entry's Index is its package
                                // position plus one; e.g. i = 0 gives 1.
                                structureModule.Index = i + 1;
                                if (binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule && binStructure.Body.Modules.Modules[i].SubType != VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                                {
                                    if (IsMMIModuleSubType(binStructure.Body.Modules.Modules[i].SubType))
                                    {
                                        retCode = mmiStructure.AddModule(structureModule);
                                        saveMMIStructure = true;
                                    }
                                    else if (IsDatabaseModuleSubType(binStructure.Body.Modules.Modules[i].SubType))
                                    {
                                        retCode = dbStructure.AddModule(structureModule);
                                        saveDBStructure = true;
                                    }
                                    else if (IsLanguagesModuleSubType(binStructure.Body.Modules.Modules[i].SubType))
                                    {
                                        retCode = languageStructure.AddModule(structureModule);
                                        saveLanguageStructure = true;
                                    }
                                }
                            }
                            if (retCode == GigaTouchGlobal.RetCodes.Ok && structureModule.Content == null)
                            {
                                if (binStructure.Body.Modules.Modules[i].Type == VallaNex.ModuleType.MMIModule && binStructure.Body.Modules.Modules[i].SubType != VallaNexEnums.MMIModuleSubtype.QtOSLibraries)
                                {
                                    if (IsMMIModuleSubType(binStructure.Body.Modules.Modules[i].SubType))
                                    {
                                        modContent = GenerateMMIModuleContent(structureModule.SubType, pSourceFull, true);
                                        retCode = mmiStructure.SetModuleContent(structureModule.Index, modContent);
                                        saveMMIStructure = true;
                                    }
                                    else if (IsDatabaseModuleSubType(binStructure.Body.Modules.Modules[i].SubType))
                                    {
                                        modContent = GenerateDatabaseModuleContent(structureModule.SubType, pSourceFull, true);
                                        retCode = dbStructure.SetModuleContent(structureModule.Index, modContent);
                                        saveDBStructure = true;
                                    }
                                    else if (IsLanguagesModuleSubType(binStructure.Body.Modules.Modules[i].SubType))
                                    {
                                        modContent = GenerateLanguagesModuleContent(structureModule.SubType, pSourceFull, true);
                                        retCode = languageStructure.SetModuleContent(structureModule.Index, modContent);
                                        saveLanguageStructure = true;
                                    }
                                }
                                structureModule.Content = modContent;
                            }
                            if (retCode == GigaTouchGlobal.RetCodes.Ok && binStructure.Body.Modules.Modules[i].Code == "FF" && blockCode != "FF")
                            {
                                binStructure.Body.Modules.Modules[i].Code = blockCode;
                                saveBinStructure = true;
                            }
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                // With the Default data type media modules are left out. Every
                                // other accepted module is rebuilt, with no Edited check as
                                // FolderToModules has.
                                if (binStructure.Body.Modules.Modules[i].IsMediaModule && pDataToCreate == GigaTouchGlobal.ManagedDataTypes.Default)
                                {
                                    prepare = false;
                                }
                                else
                                {
                                    prepare = true;
                                }
                            }
                            if ((retCode == GigaTouchGlobal.RetCodes.Ok) & prepare)
                            {
                                // A missing Index is filled before the file name is derived, so
                                // the name and the saved structure agree.
                                if (binStructure.Body.Modules.Modules[i].Index == -1)
                                {
                                    binStructure.Body.Modules.Modules[i].Index = i;
                                    saveBinStructure = true;
                                }
                                currentModName = PathManager.GetModuleName(binStructure.Body.Modules.Modules[i].Index);
                                // The module file is built in the source Modules folder, from
                                // files under pSourceFull plus the entry's Windows destination.
                                internalCode = PrepareModule(binStructure.Body.Modules.Modules[i], structureModule
                                    , srcModuleFolder + "\\" + currentModName, pSourceFull, binStructure.Body.Modules.Modules[i].Selected || binStructure.IsObsolete);
                                if (internalCode != VallaNex.Error.NoError)
                                {
                                    errorString = internalCode.ToString() + @" @ " + LocalizationManager.GetString("Module") + @" " + (i + 1).ToString() + @": " + binStructure.Body.Modules.Modules[i].Description;
                                    retCode = GigaTouchGlobal.RetCodes.FolderToBin_ModuleCreation;
                                }
                            }
                            // A module that was built is appended at once; one that was skipped is
                            // not appended.
                            if ((retCode == GigaTouchGlobal.RetCodes.Ok) & prepare)
                            {
                                if (File.Exists(srcModuleFolder.TrimEnd('\\') + "\\" + currentModName) && internalCode == VallaNex.Error.NoError)
                                {
                                    //first data are inserted, then the MMI modules
                                    internalCode = VallaNex.BinEditor.AppendFile(destinationFile, srcModuleFolder.TrimEnd('\\') + "\\" + currentModName, false, binStructure.Body.Modules.Modules[i].Selected);
                                }
                                else
                                {
                                    retCode = GigaTouchGlobal.RetCodes.FolderToBin_AppendToMain;
                                }
                                if (internalCode != VallaNex.Error.NoError)
                                {
                                    errorString = internalCode.ToString() + @" @ " + LocalizationManager.GetString("Module") + @" " + (i + 1).ToString() + @": " + binStructure.Body.Modules.Modules[i].Description;
                                    retCode = GigaTouchGlobal.RetCodes.FolderToBin_AppendToMain;
                                }
                            }
                            #endregion
                        }
                    }
                }
                #endregion
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (saveBinStructure)
                    {
                        retCode = binStructure.Save();
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok )
                {
                    if (saveMMIStructure)
                    {
                        retCode = mmiStructure.Save();
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok )
                {
                    if (saveDBStructure)
                    {
                        retCode = dbStructure.Save();
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok )
                {
                    if (saveLanguageStructure)
                    {
                        retCode = languageStructure.Save();
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // After its XML is saved, the MMI structure module file is rebuilt in the
                    // source Modules folder so the file there carries the saved XML.
                    if (saveMMIStructure)
                    {
                        //manage the mmi structure module
                        structureModule = mmiStructure.GetModule(VallaNexEnums.MMIModuleSubtype.MMIStructure);
                        binModule = binStructure.GetModule(VallaNexEnums.MMIModuleSubtype.MMIStructure);
                        currentModName = PathManager.GetModuleName(binModule.Index);
                        // As in FolderToModules, the selection flag comes from the package's first
                        // module.
                        internalCode = PrepareModule(binModule, structureModule, srcModuleFolder + "\\" + currentModName
                            , pSourceFull, binStructure.Body.Modules.Modules[0].Selected || binStructure.IsObsolete);
                        if (internalCode != VallaNex.Error.NoError)
                        {
                            errorString = internalCode.ToString() + @" @ " + LocalizationManager.GetString("Module") + @" " + (binModule.Index + 1).ToString() + @": " + binModule.Description;
                            retCode = GigaTouchGlobal.RetCodes.FolderToBin_ModuleCreation;
                        }
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Same rebuild for the database structure module, only when its XML changed.
                    if (saveDBStructure)
                    {
                        //manage the database structure module
                        structureModule = dbStructure.GetModule(VallaNexEnums.MMIModuleSubtype.DatabaseStructure);
                        binModule = binStructure.GetModule(VallaNexEnums.MMIModuleSubtype.DatabaseStructure);
                        currentModName = PathManager.GetModuleName(binModule.Index);
                        internalCode = PrepareModule(binModule, structureModule, srcModuleFolder + "\\" + currentModName
                            , pSourceFull, binStructure.Body.Modules.Modules[0].Selected || binStructure.IsObsolete);
                        if (internalCode != VallaNex.Error.NoError)
                        {
                            errorString = internalCode.ToString() + @" @ " + LocalizationManager.GetString("Module") + @" " + (binModule.Index + 1).ToString() + @": " + binModule.Description;
                            retCode = GigaTouchGlobal.RetCodes.FolderToBin_ModuleCreation;
                        }
                    }
                }
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Same rebuild for the languages structure module, only when its XML changed.
                    if (saveLanguageStructure)
                    {
                        //manage the languages structure module
                        structureModule = languageStructure.GetModule(VallaNexEnums.MMIModuleSubtype.LanguagesStructure);
                        binModule = binStructure.GetModule(VallaNexEnums.MMIModuleSubtype.LanguagesStructure);
                        currentModName = PathManager.GetModuleName(binModule.Index);
                        internalCode = PrepareModule(binModule, structureModule, srcModuleFolder + "\\" + currentModName
                            , pSourceFull, binStructure.Body.Modules.Modules[0].Selected || binStructure.IsObsolete);
                        if (internalCode != VallaNex.Error.NoError)
                        {
                            errorString = internalCode.ToString() + @" @ " + LocalizationManager.GetString("Module") + @" " + (binModule.Index + 1).ToString() + @": " + binModule.Description;
                            retCode = GigaTouchGlobal.RetCodes.FolderToBin_ModuleCreation;
                        }
                    }
                }
                //move the package structure in place, if needed
                if (retCode == GigaTouchGlobal.RetCodes.Ok
                    && SystemUtil.FileExists(pSourceFull.TrimEnd('\\') + @"\BinStruct.xml")
                    && SystemUtil.FolderExists(SystemUtil.GetFilePath(pTargetFull))
                    && !SystemUtil.FileExists(SystemUtil.GetFilePath(pTargetFull).TrimEnd('\\') + @"\BinStruct.xml")
                    && binStructure.FilePath != SystemUtil.GetFilePath(pTargetFull).TrimEnd('\\')
                )
                {
                    // BinStruct.xml moves to the folder of the target .bin only when that folder
                    // has none and the structure was not already read from there.
                    retCode = SystemUtil.MoveFile(SystemUtil.GetFilePath(pTargetFull).TrimEnd('\\'), binStructure.FilePath, "BinStruct.xml", "BinStruct.xml", true);
                }
                #region cleanup
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (SystemUtil.FileExists(binStructure.FilePath.TrimEnd('\\') + @"\" + "BinStructure.xml"))
                    {
                        retCode = SystemUtil.DeleteFile(binStructure.FilePath.TrimEnd('\\') + @"\" + "BinStructure.xml");
                    }
                }
                // The temporary .bin is moved into the target folder under the target's name. This
                // runs only when every earlier step left retCode Ok.
                if (retCode == GigaTouchGlobal.RetCodes.Ok && SystemUtil.FileExists(destinationFile))
                {
                    // MoveFile(destination folder, source folder, destination name, source name,
                    // flag): e.g. a temporary x.bin becomes D:\Out\pkg.bin.
                    retCode = SystemUtil.MoveFile(SystemUtil.GetFilePath(pTargetFull), SystemUtil.GetFilePath(destinationFile), SystemUtil.GetFileName_Ext(pTargetFull), SystemUtil.GetFileName_Ext(destinationFile), true);
                }
                #endregion
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Replaces pBinStructure's module list. With any structure given, one entry is made per
        /// structure entry: MMI first, then database, then languages, each with Index and
        /// IndexInSafeBox -1 and code pDaCode. With no structure, a fixed list of ten MMI modules
        /// is used, plus SMTPSettings when pBasePath has a Libraries folder.
        /// </summary>
        public static GigaTouchGlobal.RetCodes GenerateBinModules(string pBasePath, FlexibleVersion pMMIVersion, FlexibleVersion pDaVersion, string pDaCode, string pMachineVersionLabel, bool pHasMachineVersionLabel, MMIStructure pMMIStructure, FlexibleVersion pProductStructureVersion, DatabaseStructure pDatabaseStructure, LanguagesStructure pLanguagesStructure, ref PackageStructure pBinStructure)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            PackageStructure_Modules modList = new PackageStructure_Modules();
            string complDescription = "";
            string winPath = "";
            string linuxPath = "";
            VallaNex.ModuleType modType = VallaNex.ModuleType.MMIModule;
            // Description suffix for MMI and languages entries: "Rev. " plus the major and minor
            // of pDaVersion, followed by the label when pHasMachineVersionLabel is set. E.g.
            // version 3.2 with label "B" gives "Rev. 3.2B", and a null version without a label
            // gives "".
            string machineVersionString = (pDaVersion != null ? @"Rev. " + pDaVersion.Major + @"." + pDaVersion.Minor : "") + (pHasMachineVersionLabel ? pMachineVersionLabel : "");
            // Suffix for database entries, from the products structure version; e.g. version 1.4
            // gives "Rev. 1.4", and null gives "".
            string productsVersionString = (pProductStructureVersion != null ? @"Rev. " + pProductStructureVersion.Major + @"." + pProductStructureVersion.Minor : "");
            try
            {
                // A non-null but empty structure still selects this branch; with all present
                // structures empty the result is an empty list.
                if (pMMIStructure != null || pDatabaseStructure != null || pLanguagesStructure != null)
                {
                    if (pMMIStructure != null && pMMIStructure.Body.Modules.Modules.Count > 0)
                    {
                        for (int i = 0; i < pMMIStructure.Body.Modules.Modules.Count; i++)
                        {
                            // Only the description and module type come from
                            // GenerateBinModuleInfo; both destinations are copied from the
                            // structure entry itself.
                            GenerateBinModuleInfo(machineVersionString, pMMIStructure.Body.Modules.Modules[i].SubType, out complDescription, out winPath, out linuxPath, out modType);
                            modList.AddModule(new PackageStructure_Module(-1, complDescription, pMMIStructure.Body.Modules.Modules[i].Destination_Win, pMMIStructure.Body.Modules.Modules[i].Destination_Linux, modType, pMMIStructure.Body.Modules.Modules[i].SubType, -1, pDaCode, false));
                        }
                    }
                    if (pDatabaseStructure != null && pDatabaseStructure.Body.Modules.Modules.Count > 0)
                    {
                        for (int i = 0; i < pDatabaseStructure.Body.Modules.Modules.Count; i++)
                        {
                            // Database entries take the products version suffix instead of the
                            // machine one.
                            GenerateBinModuleInfo(productsVersionString, pDatabaseStructure.Body.Modules.Modules[i].SubType, out complDescription, out winPath, out linuxPath, out modType);
                            modList.AddModule(new PackageStructure_Module(-1, complDescription, pDatabaseStructure.Body.Modules.Modules[i].Destination_Win, pDatabaseStructure.Body.Modules.Modules[i].Destination_Linux, modType, pDatabaseStructure.Body.Modules.Modules[i].SubType, -1, pDaCode, false));
                        }
                    }
                    if (pLanguagesStructure != null && pLanguagesStructure.Body.Modules.Modules.Count > 0)
                    {
                        for (int i = 0; i < pLanguagesStructure.Body.Modules.Modules.Count; i++)
                        {
                            // Languages entries share the machine version suffix with the MMI
                            // entries.
                            GenerateBinModuleInfo(machineVersionString, pLanguagesStructure.Body.Modules.Modules[i].SubType, out complDescription, out winPath, out linuxPath, out modType);
                            modList.AddModule(new PackageStructure_Module(-1, complDescription, pLanguagesStructure.Body.Modules.Modules[i].Destination_Win, pLanguagesStructure.Body.Modules.Modules[i].Destination_Linux, modType, pLanguagesStructure.Body.Modules.Modules[i].SubType, -1, pDaCode, false));
                        }
                    }
                }
                else
                {
                    // Fixed default order: the MMI structure first, then the media archives, the
                    // program, the startup pictures, the UI structure, layout info and messages.
                    modList.AddModule(new PackageStructure_Module(GenerateBinModule(VallaNexEnums.MMIModuleSubtype.MMIStructure, false, machineVersionString, pDaCode)));
                    modList.AddModule(new PackageStructure_Module(GenerateBinModule(VallaNexEnums.MMIModuleSubtype.AnimationsArchive, false, machineVersionString, pDaCode)));
                    modList.AddModule(new PackageStructure_Module(GenerateBinModule(VallaNexEnums.MMIModuleSubtype.PicturesArchive, false, machineVersionString, pDaCode)));
                    modList.AddModule(new PackageStructure_Module(GenerateBinModule(VallaNexEnums.MMIModuleSubtype.SelectionsArchive, false, machineVersionString, pDaCode)));
                    modList.AddModule(new PackageStructure_Module(GenerateBinModule(VallaNexEnums.MMIModuleSubtype.FontsArchive, false, machineVersionString, pDaCode)));
                    modList.AddModule(new PackageStructure_Module(GenerateBinModule(VallaNexEnums.MMIModuleSubtype.Program, false, machineVersionString, pDaCode)));
                    modList.AddModule(new PackageStructure_Module(GenerateBinModule(VallaNexEnums.MMIModuleSubtype.StartupPictures, false, machineVersionString, pDaCode)));
                    modList.AddModule(new PackageStructure_Module(GenerateBinModule(VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure, false, machineVersionString, pDaCode)));
                    modList.AddModule(new PackageStructure_Module(GenerateBinModule(VallaNexEnums.MMIModuleSubtype.LayoutUIInfo, false, machineVersionString, pDaCode)));
                    modList.AddModule(new PackageStructure_Module(GenerateBinModule(VallaNexEnums.MMIModuleSubtype.MessagesArchive, false, machineVersionString, pDaCode)));
                    // SMTPSettings joins the default list only when the base folder contains a
                    // Libraries folder.
                    if (SystemUtil.FolderExists(pBasePath.TrimEnd('\\') + @"\" + "Libraries"))
                    {
                        modList.AddModule(new PackageStructure_Module(GenerateBinModule(VallaNexEnums.MMIModuleSubtype.SMTPSettings, false, machineVersionString, pDaCode)));
                    }
                }
                // A null structure is created so the caller's ref variable receives a usable
                // object.
                if (pBinStructure == null)
                {
                    pBinStructure = new PackageStructure();
                }
                if (modList != null && pBinStructure != null)
                {
                    // The previous module list is replaced, not merged.
                    pBinStructure.Body.Modules = new PackageStructure_Modules(modList);
                }
            }
            catch (Exception ex)
            {
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            return retCode;
        }
        /// <summary>
        /// Builds one default package entry for a subtype: Index -1, the description, destinations
        /// and type from GenerateBinModuleInfo, IndexInSafeBox -1, and the given code and selection
        /// flag.
        /// </summary>
        internal static PackageStructure_Module GenerateBinModule(VallaNexEnums.MMIModuleSubtype pSubType, bool pSelectModules, string pBaseDescription, string pCode)
        {
            PackageStructure_Module module = new PackageStructure_Module();
            string complDescription = "";
            string winPath = "";
            string linuxPath = "";
            VallaNex.ModuleType modType = VallaNex.ModuleType.MMIModule;
            GenerateBinModuleInfo(pBaseDescription, pSubType, out complDescription, out winPath, out linuxPath, out modType);
            module = new PackageStructure_Module(-1, complDescription, winPath, linuxPath, modType, pSubType, -1, pCode, pSelectModules);
            return module;
        }
        /// <summary>
        /// Table of default description prefix, Windows folder, Linux folder and module type per
        /// subtype; the description is the prefix followed by pBaseDescription. E.g.
        /// AnimationsArchive with "Rev. 3.2" gives "Animations Rev. 3.2". Subtypes without a case,
        /// such as QtOSLibraries and the languages pair, leave "" paths and the MMIModule type.
        /// </summary>
        private static PackageStructure_Module GenerateBinModuleInfo(string pBaseDescription, VallaNexEnums.MMIModuleSubtype pSubType, out string pCompleteDescription, out string pWinPath, out string pLinuxPath, out VallaNex.ModuleType pType)
        {
            PackageStructure_Module module = new PackageStructure_Module();
            pCompleteDescription = "";
            pWinPath = "";
            pLinuxPath = "";
            pType = VallaNex.ModuleType.MMIModule;
            // Every case sets the MMIModule type; the out parameters carry the results, and the
            // returned entry is a fresh empty one.
            switch (pSubType)
            {
                case VallaNexEnums.MMIModuleSubtype.MMIStructure:
                    pCompleteDescription = @"Structure " + pBaseDescription;
                    pWinPath = PathManager.Settings;
                    pLinuxPath = @"/app/app/Settings/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.AnimationsArchive:
                    pCompleteDescription = @"Animations " + pBaseDescription;
                    pWinPath = PathManager.Animations;
                    pLinuxPath = @"/app/app/Animations/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.PicturesArchive:
                    pCompleteDescription = @"Pictures " + pBaseDescription;
                    pWinPath = PathManager.Pictures;
                    pLinuxPath = @"/app/app/Pictures/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.SelectionsArchive:
                    pCompleteDescription = @"SelectionPictures " + pBaseDescription;
                    pWinPath = PathManager.SelectionPictures;
                    pLinuxPath = @"/app/app/SelectionPictures/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.FontsArchive:
                    pCompleteDescription = @"Fonts " + pBaseDescription;
                    pWinPath = PathManager.SimpleFonts;
                    // Fonts are the one entry outside /app/app. ModulesToFolder and BinToFolder
                    // map this subtype to PathManager.SimpleFonts instead of converting this path.
                    pLinuxPath = @"/app/Trolltech/Qt-target-version/lib/fonts/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.Program:
                    pCompleteDescription = @"Program " + pBaseDescription;
                    pWinPath = PathManager.App;
                    pLinuxPath = @"/app/app/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.StartupPictures:
                    pCompleteDescription = @"SplashPictures " + pBaseDescription;
                    // StartupPictures shares PathManager.App and "/app/app/" with Program. The two
                    // modules differ only in the files their content lists name.
                    pWinPath = PathManager.App;
                    pLinuxPath = @"/app/app/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure:
                    pCompleteDescription = @"user interface structure " + pBaseDescription;
                    pWinPath = PathManager.Settings;
                    pLinuxPath = @"/app/app/Settings/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.LayoutUIInfo:
                    pCompleteDescription = @"layout information " + pBaseDescription;
                    pWinPath = PathManager.Settings;
                    pLinuxPath = @"/app/app/Settings/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.MessagesArchive:
                    pCompleteDescription = @"Messages " + pBaseDescription;
                    pWinPath = PathManager.Settings;
                    pLinuxPath = @"/app/app/Settings/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.PlaylistArchive:
                    pCompleteDescription = @"Playlist " + pBaseDescription;
                    pWinPath = PathManager.Playlist;
                    // Playlists are the other entry outside /app/app.
                    pLinuxPath = @"/mnt/mmcblk0p1/Playlists/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.PlaylistSettings:
                    pCompleteDescription = @"playlist settings " + pBaseDescription;
                    pWinPath = PathManager.Settings;
                    pLinuxPath = @"/app/app/Settings/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.DatabaseStructure:
                    pCompleteDescription = @"DBStructure " + pBaseDescription;
                    pWinPath = PathManager.Settings;
                    pLinuxPath = @"/app/app/Settings/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive:
                    pCompleteDescription = @"Prod Info Pictures " + pBaseDescription;
                    pWinPath = PathManager.ProductInfoPictures;
                    // The product, category and promotion picture paths and the planograms path
                    // have no trailing "/", unlike the others in this table.
                    pLinuxPath = @"/app/app/Products/ProductInfoPictures";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive:
                    pCompleteDescription = @"Prod Sel Pictures " + pBaseDescription;
                    pWinPath = PathManager.ProductSelectionPictures;
                    pLinuxPath = @"/app/app/Products/ProductSelectionPictures";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsSettings:
                    pCompleteDescription = @"Prod Settings " + pBaseDescription;
                    pWinPath = PathManager.Products;
                    pLinuxPath = @"/app/app/Products/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.CategoriesArchive:
                    pCompleteDescription = @"Cat Pictures " + pBaseDescription;
                    pWinPath = PathManager.CategoryPictures;
                    pLinuxPath = @"/app/app/Categories/CategoryPictures";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.CategoriesSettings:
                    pCompleteDescription = @"Cat Settings " + pBaseDescription;
                    pWinPath = PathManager.Categories;
                    pLinuxPath = @"/app/app/Categories/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.PromotionsArchive:
                    pCompleteDescription = @"Prom Pictures " + pBaseDescription;
                    pWinPath = PathManager.PromotionPictures;
                    pLinuxPath = @"/app/app/Promotions/PromotionPictures";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.PromotionsSettings:
                    pCompleteDescription = @"Prom Settings " + pBaseDescription;
                    pWinPath = PathManager.Promotions;
                    pLinuxPath = @"/app/app/Promotions/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.PlanogramsArchive:
                    pCompleteDescription = @"Planograms " + pBaseDescription;
                    pWinPath = PathManager.Planograms;
                    pLinuxPath = @"/app/app/Planograms";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
                case VallaNexEnums.MMIModuleSubtype.SMTPSettings:
                    pCompleteDescription = @"SMTP settings " + pBaseDescription;
                    pWinPath = PathManager.Settings;
                    pLinuxPath = @"/app/app/Settings/";
                    pType = VallaNex.ModuleType.MMIModule;
                    break;
            }
            return module;
        }
        /// <summary>
        /// Default structure entry for a subtype: index -1, Windows and Linux destinations, and
        /// content from GenerateMMIModuleContent (GenerateDatabaseModuleContent for the database
        /// group). Callers set the index afterwards. QtOSLibraries
        /// and subtypes without a case get an empty default entry.
        /// </summary>
        private static XmlCommon_Module GenerateModule(VallaNex.ModuleType pType, VallaNexEnums.MMIModuleSubtype pSubType, string pSourceFull, bool pPutAllPossibleFiles)
        {
            // Starts as a parameterless entry, which is what QtOSLibraries and any subtype without
            // a case return unchanged.
            XmlCommon_Module module = new XmlCommon_Module();
            switch (pSubType)
            {
                case VallaNexEnums.MMIModuleSubtype.MMIStructure:
                    module = new XmlCommon_Module(-1, PathManager.Settings, "/app/app/Settings/", VallaNexEnums.MMIModuleSubtype.MMIStructure, GenerateMMIModuleContent(VallaNexEnums.MMIModuleSubtype.MMIStructure, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.AnimationsArchive:
                    module = new XmlCommon_Module(-1, PathManager.Animations, "/app/app/Animations/", VallaNexEnums.MMIModuleSubtype.AnimationsArchive, GenerateMMIModuleContent(VallaNexEnums.MMIModuleSubtype.AnimationsArchive, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.PicturesArchive:
                    module = new XmlCommon_Module(-1, PathManager.Pictures, "/app/app/Pictures/", VallaNexEnums.MMIModuleSubtype.PicturesArchive, GenerateMMIModuleContent(VallaNexEnums.MMIModuleSubtype.PicturesArchive, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.SelectionsArchive:
                    module = new XmlCommon_Module(-1, PathManager.SelectionPictures, "/app/app/SelectionPictures/", VallaNexEnums.MMIModuleSubtype.SelectionsArchive, GenerateMMIModuleContent(VallaNexEnums.MMIModuleSubtype.SelectionsArchive, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.FontsArchive:
                    module = new XmlCommon_Module(-1, PathManager.SimpleFonts, "/app/Trolltech/Qt-target-version/lib/fonts/", VallaNexEnums.MMIModuleSubtype.FontsArchive, GenerateMMIModuleContent(VallaNexEnums.MMIModuleSubtype.FontsArchive, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.Program:
                    module = new XmlCommon_Module(-1, PathManager.App, "/app/app/", VallaNexEnums.MMIModuleSubtype.Program, GenerateMMIModuleContent(VallaNexEnums.MMIModuleSubtype.Program, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.StartupPictures:
                    module = new XmlCommon_Module(-1, PathManager.App, "/app/app/", VallaNexEnums.MMIModuleSubtype.StartupPictures, GenerateMMIModuleContent(VallaNexEnums.MMIModuleSubtype.StartupPictures, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure:
                    module = new XmlCommon_Module(-1, PathManager.Settings, "/app/app/Settings/", VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure, GenerateMMIModuleContent(VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.LayoutUIInfo:
                    module = new XmlCommon_Module(-1, PathManager.Settings, "/app/app/Settings/", VallaNexEnums.MMIModuleSubtype.LayoutUIInfo, GenerateMMIModuleContent(VallaNexEnums.MMIModuleSubtype.LayoutUIInfo, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.MessagesArchive:
                    module = new XmlCommon_Module(-1, PathManager.Settings, "/app/app/Settings/", VallaNexEnums.MMIModuleSubtype.MessagesArchive, GenerateMMIModuleContent(VallaNexEnums.MMIModuleSubtype.MessagesArchive, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.SMTPSettings:
                    module = new XmlCommon_Module(-1, PathManager.Settings, "/app/app/Settings/", VallaNexEnums.MMIModuleSubtype.SMTPSettings, GenerateMMIModuleContent(VallaNexEnums.MMIModuleSubtype.SMTPSettings, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.PlaylistArchive:
                    module = new XmlCommon_Module(-1, PathManager.Playlist, "/mnt/mmcblk0p1/Playlists/", VallaNexEnums.MMIModuleSubtype.PlaylistArchive, GenerateMMIModuleContent(VallaNexEnums.MMIModuleSubtype.PlaylistArchive, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.PlaylistSettings:
                    module = new XmlCommon_Module(-1, PathManager.Settings, "/app/app/Settings/", VallaNexEnums.MMIModuleSubtype.PlaylistSettings, GenerateMMIModuleContent(VallaNexEnums.MMIModuleSubtype.PlaylistSettings, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.DatabaseStructure:
                    // DatabaseStructure takes its content from GenerateMMIModuleContent, whose
                    // DatabaseStructure case lists the same DatabaseStructure.xml as
                    // GenerateDatabaseModuleContent.
                    module = new XmlCommon_Module(-1, PathManager.Settings, "/app/app/Settings/", VallaNexEnums.MMIModuleSubtype.DatabaseStructure, GenerateMMIModuleContent(VallaNexEnums.MMIModuleSubtype.DatabaseStructure, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive:
                    // Unlike GenerateBinModuleInfo, the product, category and promotion picture
                    // paths here end in "/".
                    module = new XmlCommon_Module(-1, PathManager.ProductInfoPictures, "/app/app/Products/ProductInfoPictures/", VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive, GenerateDatabaseModuleContent(VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive:
                    module = new XmlCommon_Module(-1, PathManager.ProductSelectionPictures, "/app/app/Products/ProductSelectionPictures/", VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive, GenerateDatabaseModuleContent(VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsSettings:
                    module = new XmlCommon_Module(-1, PathManager.Products, "/app/app/Products/", VallaNexEnums.MMIModuleSubtype.ProductsSettings, GenerateDatabaseModuleContent(VallaNexEnums.MMIModuleSubtype.ProductsSettings, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.CategoriesArchive:
                    module = new XmlCommon_Module(-1, PathManager.CategoryPictures, "/app/app/Categories/CategoryPictures/", VallaNexEnums.MMIModuleSubtype.CategoriesArchive, GenerateDatabaseModuleContent(VallaNexEnums.MMIModuleSubtype.CategoriesArchive, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.CategoriesSettings:
                    module = new XmlCommon_Module(-1, PathManager.Categories, "/app/app/Categories/", VallaNexEnums.MMIModuleSubtype.CategoriesSettings, GenerateDatabaseModuleContent(VallaNexEnums.MMIModuleSubtype.CategoriesSettings, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.PromotionsArchive:
                    module = new XmlCommon_Module(-1, PathManager.PromotionPictures, "/app/app/Promotions/PromotionPictures/", VallaNexEnums.MMIModuleSubtype.PromotionsArchive, GenerateDatabaseModuleContent(VallaNexEnums.MMIModuleSubtype.PromotionsArchive, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.PromotionsSettings:
                    module = new XmlCommon_Module(-1, PathManager.Promotions, "/app/app/Promotions/", VallaNexEnums.MMIModuleSubtype.PromotionsSettings, GenerateDatabaseModuleContent(VallaNexEnums.MMIModuleSubtype.PromotionsSettings, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.PlanogramsArchive:
                    // Planograms get "/app/app/" here but "/app/app/Planograms" in
                    // GenerateBinModuleInfo. With its single Planograms folder item, PrepareModule
                    // appends the folder name, giving "/app/app/Planograms" either way.
                    module = new XmlCommon_Module(-1, PathManager.Planograms, "/app/app/", VallaNexEnums.MMIModuleSubtype.PlanogramsArchive, GenerateDatabaseModuleContent(VallaNexEnums.MMIModuleSubtype.PlanogramsArchive, pSourceFull, pPutAllPossibleFiles));
                    break;
                case VallaNexEnums.MMIModuleSubtype.QtOSLibraries:
                    break;
            }
            return module;
        }
        /// <summary>
        /// Lists the files and folders that a module of an MMI-group subtype packs, by name within
        /// the module's Windows folder. With pPutAllPossibleFiles some optional files are listed
        /// even when absent. ApplicationModule is the exception: its entries are full paths under
        /// pSourceFull, and subtypes without a case get an empty list.
        /// </summary>
        private static List<XmlCommon_Content> GenerateMMIModuleContent(VallaNexEnums.MMIModuleSubtype pSubType, string pSourceFull, bool pPutAllPossibleFiles)
        {
            List<XmlCommon_Content> moduleContentStructure = new List<XmlCommon_Content>();
            string[] stateMachineFileList = null;
            // Both directory variables are the source root; each optional-file test adds the
            // Settings or App folder itself.
            string sourceSettingsDir = pSourceFull.TrimEnd('\\');
            string sourceExecDir = pSourceFull.TrimEnd('\\');

            switch (pSubType)
            {
                // MMIStructure.xml is listed when asked for all files or when it exists; otherwise
                // the list stays empty.
                case VallaNexEnums.MMIModuleSubtype.MMIStructure:
                    if (pPutAllPossibleFiles || SystemUtil.FileExists(sourceSettingsDir.TrimEnd('\\') + @"\" + PathManager.Settings.TrimEnd('\\') + @"\" + @"MMIStructure.xml"))
                    {
                        moduleContentStructure.Add(new XmlCommon_Content("MMIStructure.xml", GigaTouchGlobal.Structure_ContentType.File));
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.AnimationsArchive:
                    moduleContentStructure.Add(new XmlCommon_Content("Animations", GigaTouchGlobal.Structure_ContentType.Folder));
                    break;
                case VallaNexEnums.MMIModuleSubtype.PicturesArchive:
                    moduleContentStructure.Add(new XmlCommon_Content("Pictures", GigaTouchGlobal.Structure_ContentType.Folder));
                    break;
                case VallaNexEnums.MMIModuleSubtype.SelectionsArchive:
                    moduleContentStructure.Add(new XmlCommon_Content("SelectionPictures", GigaTouchGlobal.Structure_ContentType.Folder));
                    break;
                case VallaNexEnums.MMIModuleSubtype.FontsArchive:
                    // The font files of the fonts folder are listed one by one, as the review
                    // sends them by name. An empty fonts folder is listed as the folder itself, so
                    // it is packed whole.
                    if (SystemUtil.FolderExists(sourceSettingsDir + @"\" + PathManager.SimpleFonts))
                    {
                        // Only top-level files are listed, so a subfolder of the fonts folder is
                        // not packed.
                        foreach (string fontFile in Directory.GetFiles(sourceSettingsDir + @"\" + PathManager.SimpleFonts))
                        {
                            moduleContentStructure.Add(new XmlCommon_Content(Path.GetFileName(fontFile), GigaTouchGlobal.Structure_ContentType.File));
                        }
                    }
                    if (moduleContentStructure.Count == 0)
                    {
                        moduleContentStructure.Add(new XmlCommon_Content("fonts", GigaTouchGlobal.Structure_ContentType.Folder));
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.Program:
                    // application, StartApplication and ExternalButtons are always listed.
                    // VideoPlayer and the state-machine script are listed only when present in the
                    // App folder, whatever pPutAllPossibleFiles says.
                    moduleContentStructure.Add(new XmlCommon_Content("application", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("StartApplication", GigaTouchGlobal.Structure_ContentType.File));
                    if (File.Exists(sourceSettingsDir.TrimEnd('\\') + @"\" + PathManager.App.TrimEnd('\\') + @"\" + @"VideoPlayer"))
                    {
                        moduleContentStructure.Add(new XmlCommon_Content(@"VideoPlayer", GigaTouchGlobal.Structure_ContentType.File));
                    }
                    if (File.Exists(sourceSettingsDir.TrimEnd('\\') + @"\" + PathManager.App.TrimEnd('\\') + @"\" + @"CreateStateMachineXml.sh"))
                    {
                        moduleContentStructure.Add(new XmlCommon_Content(@"CreateStateMachineXml.sh", GigaTouchGlobal.Structure_ContentType.File));
                    }
                    moduleContentStructure.Add(new XmlCommon_Content(@"ExternalButtons", GigaTouchGlobal.Structure_ContentType.File));
                    break;
                case VallaNexEnums.MMIModuleSubtype.StartupPictures:
                    moduleContentStructure.Add(new XmlCommon_Content("Splash", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("SplashApplication", GigaTouchGlobal.Structure_ContentType.File));
                    break;
                case VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure:
                    moduleContentStructure.Add(new XmlCommon_Content("Global.xml", GigaTouchGlobal.Structure_ContentType.File));
                    // Global.xml is always listed; StateMachine.xml is listed when all files are
                    // wanted or it exists.
                    if (pPutAllPossibleFiles || SystemUtil.FileExists(sourceSettingsDir + @"\" + PathManager.Settings + @"\" + "StateMachine.xml"))
                    {
                        moduleContentStructure.Add(new XmlCommon_Content("StateMachine.xml", GigaTouchGlobal.Structure_ContentType.File));
                    }
                    if (new DirectoryInfo(sourceSettingsDir + @"\" + PathManager.Settings).Exists)
                    {
                        // Each match is listed relative to Settings, e.g. StateMachine01.xml. Only
                        // the top level is searched.
                        stateMachineFileList = Directory.GetFiles(sourceSettingsDir + @"\" + PathManager.Settings, "StateMachine??.xml", SearchOption.TopDirectoryOnly);
                        if (stateMachineFileList != null)
                        {
                            foreach (string stateMachineFile in stateMachineFileList)
                            {
                                moduleContentStructure.Add(new XmlCommon_Content(SystemUtil.GetRelativePath(stateMachineFile, sourceSettingsDir + @"\" + PathManager.Settings), GigaTouchGlobal.Structure_ContentType.File));
                            }
                        }
                    }
                    else
                    {
                        // Without a Settings folder there is nothing to search, so the file
                        // StateMachine00.xml is listed in place of the matches.
                        moduleContentStructure.Add(new XmlCommon_Content(@"StateMachine00.xml", GigaTouchGlobal.Structure_ContentType.File));
                    }
                    if (pPutAllPossibleFiles || SystemUtil.FileExists(sourceSettingsDir + @"\" + PathManager.Settings + @"\" + "StateMachineTemplate.xml"))
                    {
                        moduleContentStructure.Add(new XmlCommon_Content("StateMachineTemplate.xml", GigaTouchGlobal.Structure_ContentType.File));
                    }
                    if (pPutAllPossibleFiles || SystemUtil.FolderExists(sourceSettingsDir + @"\" + PathManager.Include))
                    {
                        // The Include folder is listed relative to Settings, as found by
                        // GetRelativePath.
                        moduleContentStructure.Add(new XmlCommon_Content(SystemUtil.GetRelativePath(PathManager.Include, PathManager.Settings), GigaTouchGlobal.Structure_ContentType.Folder));
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.LayoutUIInfo:
                    moduleContentStructure.Add(new XmlCommon_Content(@"Selections.xml", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content(@"KeySelectionList.xml", GigaTouchGlobal.Structure_ContentType.File));
                    break;
                case VallaNexEnums.MMIModuleSubtype.MessagesArchive:
                    moduleContentStructure.Add(new XmlCommon_Content("MessagesTS.xml", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("MessagesVM.xml", GigaTouchGlobal.Structure_ContentType.File));
                    break;
                case VallaNexEnums.MMIModuleSubtype.DatabaseStructure:
                    if (pPutAllPossibleFiles || SystemUtil.FileExists(sourceSettingsDir.TrimEnd('\\') + @"\" + PathManager.Settings.TrimEnd('\\') + @"\" + @"DatabaseStructure.xml"))
                    {
                        moduleContentStructure.Add(new XmlCommon_Content("DatabaseStructure.xml", GigaTouchGlobal.Structure_ContentType.File));
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProgramModule:
                    moduleContentStructure.Add(new XmlCommon_Content("application", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("StartApplication", GigaTouchGlobal.Structure_ContentType.File));
                    break;
                case VallaNexEnums.MMIModuleSubtype.ApplicationModule:
                    // These entries are full paths, not names within a module folder as in the
                    // other cases.
                    moduleContentStructure.Add(new XmlCommon_Content(sourceExecDir + @"\" + PathManager.Animations, GigaTouchGlobal.Structure_ContentType.Folder));
                    moduleContentStructure.Add(new XmlCommon_Content(sourceExecDir + @"\" + PathManager.Pictures, GigaTouchGlobal.Structure_ContentType.Folder));
                    moduleContentStructure.Add(new XmlCommon_Content(sourceExecDir + @"\" + PathManager.SelectionPictures, GigaTouchGlobal.Structure_ContentType.Folder));
                    moduleContentStructure.Add(new XmlCommon_Content(sourceSettingsDir + @"\" + PathManager.Settings, GigaTouchGlobal.Structure_ContentType.Folder));
                    moduleContentStructure.Add(new XmlCommon_Content(sourceSettingsDir + @"\" + PathManager.App + @"\" + @"ExternalButtons", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content(sourceSettingsDir + @"\" + PathManager.App + @"\" + @"Splash", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content(sourceSettingsDir + @"\" + PathManager.App + @"\" + @"SplashApplication", GigaTouchGlobal.Structure_ContentType.File));
                    if (pPutAllPossibleFiles || SystemUtil.FileExists(sourceSettingsDir + @"\" + PathManager.App + @"\" + @"CreateStateMachineXml.sh"))
                    {
                        moduleContentStructure.Add(new XmlCommon_Content(sourceSettingsDir + @"\" + PathManager.App + @"\" + @"CreateStateMachineXml.sh", GigaTouchGlobal.Structure_ContentType.File));
                    }
                    if (pPutAllPossibleFiles || SystemUtil.FileExists(sourceSettingsDir + @"\" + PathManager.App + @"\" + @"VideoPlayer"))
                    {
                        moduleContentStructure.Add(new XmlCommon_Content(sourceSettingsDir + @"\" + PathManager.App + @"\" + @"VideoPlayer", GigaTouchGlobal.Structure_ContentType.File));
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.SMTPSettings:
                    moduleContentStructure.Add(new XmlCommon_Content("SMTPSettings.xml", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("EMailAddressBook.xml", GigaTouchGlobal.Structure_ContentType.File));
                    break;
                case VallaNexEnums.MMIModuleSubtype.QtOSLibraries:
                    // QtOSLibraries lists its Libraries folder here, though GenerateModule gives
                    // it no entry.
                    moduleContentStructure.Add(new XmlCommon_Content(@"Libraries", GigaTouchGlobal.Structure_ContentType.Folder));
                    break;
                case VallaNexEnums.MMIModuleSubtype.PlaylistSettings:
                    // Playlists.xml is listed only when it exists, even when all files are wanted;
                    // otherwise the list stays empty.
                    if (File.Exists(sourceSettingsDir.TrimEnd('\\') + @"\" + PathManager.Settings.TrimEnd('\\') + @"\" + @"Playlists.xml"))
                    {
                        moduleContentStructure.Add(new XmlCommon_Content("Playlists.xml", GigaTouchGlobal.Structure_ContentType.File));
                    }
                    break;
            }
            return moduleContentStructure;
        }
        /// <summary>
        /// Lists the files and folders packed by database-group modules. Only DatabaseStructure.xml
        /// depends on pPutAllPossibleFiles; the other cases are fixed lists, and subtypes without a
        /// case get an empty list.
        /// </summary>
        private static List<XmlCommon_Content> GenerateDatabaseModuleContent(VallaNexEnums.MMIModuleSubtype pSubType, string pSourceFull, bool pPutAllPossibleFiles)
        {
            List<XmlCommon_Content> moduleContentStructure = new List<XmlCommon_Content>();
            string sourceSettingsDir = pSourceFull.TrimEnd('\\');

            switch (pSubType)
            {
                case VallaNexEnums.MMIModuleSubtype.DatabaseStructure:
                    // DatabaseStructure.xml is listed when all files are wanted or it exists under
                    // source\Settings.
                    if (pPutAllPossibleFiles || SystemUtil.FileExists(sourceSettingsDir.TrimEnd('\\') + @"\" + PathManager.Settings.TrimEnd('\\') + @"\" + @"DatabaseStructure.xml"))
                    {
                        moduleContentStructure.Add(new XmlCommon_Content("DatabaseStructure.xml", GigaTouchGlobal.Structure_ContentType.File));
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive:
                    moduleContentStructure.Add(new XmlCommon_Content("ProductInfoPictures", GigaTouchGlobal.Structure_ContentType.Folder));
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive:
                    moduleContentStructure.Add(new XmlCommon_Content("ProductSelectionPictures", GigaTouchGlobal.Structure_ContentType.Folder));
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsSettings:
                    moduleContentStructure.Add(new XmlCommon_Content("Products.xml", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("MessagesProd.xml", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("PicturesProd.xml", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("PricesProd.xml", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("PriceLinesProd.xml", GigaTouchGlobal.Structure_ContentType.File));
                    break;
                case VallaNexEnums.MMIModuleSubtype.CategoriesArchive:
                    moduleContentStructure.Add(new XmlCommon_Content("CategoryPictures", GigaTouchGlobal.Structure_ContentType.Folder));
                    break;
                case VallaNexEnums.MMIModuleSubtype.CategoriesSettings:
                    moduleContentStructure.Add(new XmlCommon_Content("Categories.xml", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("MessagesCat.xml", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("PicturesCat.xml", GigaTouchGlobal.Structure_ContentType.File));
                    break;
                case VallaNexEnums.MMIModuleSubtype.PromotionsArchive:
                    moduleContentStructure.Add(new XmlCommon_Content("PromotionPictures", GigaTouchGlobal.Structure_ContentType.Folder));
                    break;
                case VallaNexEnums.MMIModuleSubtype.PromotionsSettings:
                    moduleContentStructure.Add(new XmlCommon_Content("Promotions.xml", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("MessagesProm.xml", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("PicturesProm.xml", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("PricesProm.xml", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("PriceLinesProm.xml", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("TimeBands.xml", GigaTouchGlobal.Structure_ContentType.File));
                    break;
                case VallaNexEnums.MMIModuleSubtype.PlanogramsArchive:
                    moduleContentStructure.Add(new XmlCommon_Content("Planograms", GigaTouchGlobal.Structure_ContentType.Folder));
                    break;
            }
            return moduleContentStructure;
        }
        /// <summary>
        /// Lists what the languages modules pack: the structure XML, listed when all files are
        /// wanted or it exists, and three fixed archive files. Any other subtype gets an empty
        /// list.
        /// </summary>
        private static List<XmlCommon_Content> GenerateLanguagesModuleContent(VallaNexEnums.MMIModuleSubtype pSubType, string pSourceFull, bool pPutAllPossibleFiles)
        {
            List<XmlCommon_Content> moduleContentStructure = new List<XmlCommon_Content>();
            string sourceSettingsDir = pSourceFull.TrimEnd('\\');

            switch (pSubType)
            {
                case VallaNexEnums.MMIModuleSubtype.LanguagesStructure:
                    if (pPutAllPossibleFiles || SystemUtil.FileExists(sourceSettingsDir.TrimEnd('\\') + @"\" + PathManager.Settings.TrimEnd('\\') + @"\" + @"LanguagesStructure.xml"))
                    {
                        moduleContentStructure.Add(new XmlCommon_Content("LanguagesStructure.xml", GigaTouchGlobal.Structure_ContentType.File));
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.LanguagesArchive:
                    moduleContentStructure.Add(new XmlCommon_Content("Languages.xml", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("MessagesLang.xml", GigaTouchGlobal.Structure_ContentType.File));
                    moduleContentStructure.Add(new XmlCommon_Content("PicturesLang.xml", GigaTouchGlobal.Structure_ContentType.File));
                    break;
            }
            return moduleContentStructure;
        }

        /// <summary>
        /// Packs one module file with VallaNex.BinEditor.CreateTreeFile. A content of exactly one
        /// Folder item packs that folder whole; any other content goes through the list file
        /// written by PrepareListFile. The result is a VallaNex error code, and a null argument
        /// gives an error without touching any file.
        /// </summary>
        private static VallaNex.Error PrepareModule(PackageStructure_Module pBinStructureModule, XmlCommon_Module pStructureModule, string pTargetModuleFile, string pSourcePath, bool pSelectModule)
        {
            VallaNex.Error internalCode = VallaNex.Error.NoError; GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string moduleToCreate = "";
            string linuxDest = "";
            bool listFileUsed = false;
            string listFile = "";
            byte moduleSubType = 0;
            string moduleDescription = "";
            int machineBlockCode = 0;
            bool biosVersion = false;
            bool selectModule = false;
            string srcFolder = "";
            
            // Both the package entry and the structure entry are needed: the first gives
            // destinations, subtype and code, the second gives the content.
            if (pBinStructureModule != null && pStructureModule != null)
            {
                // The source folder is pSourcePath joined with the package entry's Windows
                // destination.
                srcFolder = pSourcePath.TrimEnd('\\') + '\\' + pBinStructureModule.Destination_Win;
                // A single Folder item is packed directly. E.g. Destination_Win "Media\Pictures"
                // with item "Pictures" keeps source\Media\Pictures; with item "Animations" the
                // folder becomes source\Media\Pictures\Animations.
                if (pStructureModule.Content.Count == 1 && pStructureModule.Content[0].Type == GigaTouchGlobal.Structure_ContentType.Folder)
                {
                    listFileUsed = false;
                    listFile = "";
                    // EndsWith is a plain string test, so a folder named "MyPictures" also counts
                    // as ending in "Pictures".
                    if (!srcFolder.EndsWith(pStructureModule.Content[0].Name))
                    {
                        srcFolder = srcFolder.TrimEnd('\\') + '\\' + pStructureModule.Content[0].Name;
                    }
                }
                else
                {
                    listFileUsed = true;
                    // The list file path is fixed, so only one module can be prepared at a time.
                    internalCode = PrepareListFile(pStructureModule, srcFolder);
                    listFile = GigaTouch.GTGlobal.PathManager.ResourceFilesPath.TrimEnd('\\') + @"\" + preparationFolderName.TrimEnd('\\') + @"\" + listFileName;
                }

                // A missing source folder returns without packing and without an error code of its
                // own.
                if (SystemUtil.FolderExists(srcFolder))
                {
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && internalCode == VallaNex.Error.NoError)
                    {
                        moduleToCreate = pTargetModuleFile.TrimStart('"').TrimEnd('"');
                        // An empty Linux destination falls back to the subtype default from
                        // PathManager.GetLinuxDestination.
                        linuxDest = pBinStructureModule.Destination_Linux == "" ? PathManager.GetLinuxDestination(pBinStructureModule.SubType, pBinStructureModule.Description) : pBinStructureModule.Destination_Linux;
                        // With a single folder item the folder name joins the Linux path unless it
                        // already ends it. E.g. "/app/app/Pictures/" with item "Pictures" stays as
                        // it is, while "/app/app/" with "Planograms" becomes
                        // "/app/app/Planograms".
                        if (pStructureModule.Content.Count == 1 && pStructureModule.Content[0].Type == GigaTouchGlobal.Structure_ContentType.Folder && !linuxDest.TrimEnd('/').EndsWith(pStructureModule.Content[0].Name))
                        {
                            linuxDest = linuxDest.TrimEnd('/') + '/' + pStructureModule.Content[0].Name;
                        }
                        moduleSubType = (byte)pBinStructureModule.SubType;
                        moduleDescription = pBinStructureModule.Description;
                        try
                        {
                            // Code is read as hexadecimal; e.g. "FF" gives 255.
                            machineBlockCode = int.Parse(pBinStructureModule.Code, System.Globalization.NumberStyles.HexNumber);
                        }
                        catch
                        {
                            // A code that is not hex is matched against a fixed set of names; any
                            // other text leaves machineBlockCode at 0.
                            switch (pBinStructureModule.Code)
                            {
                                case "CantoTouch":
                                    machineBlockCode = int.Parse("8D", System.Globalization.NumberStyles.HexNumber);
                                    break;
                                case "Karisma":
                                    machineBlockCode = int.Parse("A4", System.Globalization.NumberStyles.HexNumber);
                                    break;
                                case "ClickClick":
                                    machineBlockCode = int.Parse("A8", System.Globalization.NumberStyles.HexNumber);
                                    break;
                                case "Mirante":
                                    machineBlockCode = int.Parse("A8", System.Globalization.NumberStyles.HexNumber);
                                    break;
                                case "SambaTop-Touch":
                                    machineBlockCode = int.Parse("BC", System.Globalization.NumberStyles.HexNumber);
                                    break;
                                case "Orchestra-Touch":
                                    machineBlockCode = int.Parse("DE", System.Globalization.NumberStyles.HexNumber);
                                    break;
                            }
                        }
                        // The caller's selection flag is passed inverted.
                        selectModule = !pSelectModule;
                        // The last CreateTreeFile flag is always passed as true.
                        biosVersion = true;
                        
                        // CreateTreeFile reads either srcFolder or, when listFileUsed is set, the
                        // entries in listFile.
                        internalCode = VallaNex.BinEditor.CreateTreeFile(moduleToCreate, srcFolder, linuxDest, listFileUsed, listFile, moduleSubType, moduleDescription, machineBlockCode, selectModule, biosVersion);
                        if (internalCode == VallaNex.Error.NoError && SystemUtil.FileExists(moduleToCreate))
                        {
                            retCode = SystemUtil.SetEveryonePermission(moduleToCreate);
                        }
                        // The list file is deleted after every pack, failed or not, so the next
                        // module never reads a stale list.
                        if (SystemUtil.FileExists(GigaTouch.GTGlobal.PathManager.ResourceFilesPath.TrimEnd('\\') + @"\" + preparationFolderName.TrimEnd('\\') + @"\" + listFileName))
                        {
                            retCode = SystemUtil.DeleteFile(GigaTouch.GTGlobal.PathManager.ResourceFilesPath.TrimEnd('\\') + @"\" + preparationFolderName.TrimEnd('\\') + @"\" + listFileName);
                        }
                    }
                    else
                    {
                        internalCode = (VallaNex.Error) 95;
                    }
                }
            }
            else
            {
                internalCode = (VallaNex.Error) 7;
            }
            return internalCode;
        }

        /// <summary>
        /// Writes the list file that CreateTreeFile reads: one full path per line, in UTF-16 with a
        /// byte-order mark as Encoding.Unicode gives, replacing any previous list. The
        /// state-machine script in pSourcePath's App folder comes first when present, then each
        /// content entry found under pSourcePath as a file or folder.
        /// </summary>
        private static VallaNex.Error PrepareListFile(XmlCommon_Module pModule, string pSourcePath)
        {
            VallaNex.Error resultCode = VallaNex.Error.NoError;
            GigaTouchGlobal.RetCodes errorCode = GigaTouchGlobal.RetCodes.Ok;
            StreamWriter sw = null;
            // Same fixed path that PrepareModule passes to CreateTreeFile and then deletes.
            string tmpPath = GigaTouch.GTGlobal.PathManager.ResourceFilesPath.TrimEnd('\\') + @"\" + preparationFolderName.TrimEnd('\\') + @"\" + listFileName;
            try
            {
                if (File.Exists(tmpPath))
                {
                    errorCode = SystemUtil.DeleteFile(tmpPath);
                }
                if (errorCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The writer's false argument truncates rather than appends, though the file
                    // was already deleted above.
                    sw = new StreamWriter(tmpPath, false, System.Text.Encoding.Unicode);
                    // Surrounding quotes are trimmed from the source path, so a quoted path is
                    // accepted.
                    if (File.Exists(pSourcePath.TrimStart('"').TrimEnd('"') + @"\" + PathManager.App.TrimEnd('\\') + @"\" + @"CreateStateMachineXml.sh"))
                    {
                        sw.WriteLine(pSourcePath.TrimStart('"').TrimEnd('"') + @"\" + PathManager.App.TrimEnd('\\') + @"\" + @"CreateStateMachineXml.sh");
                    }
                    for (int j = 0; j < pModule.Content.Count; j++)
                    {
                        // Content entries with nothing behind them are skipped without comment, so
                        // the list holds only paths that exist.
                        if (SystemUtil.FileExists(pSourcePath.TrimStart('"').TrimEnd('"') + @"\" + pModule.Content[j].Name) || SystemUtil.FolderExists(pSourcePath.TrimStart('"').TrimEnd('"') + @"\" + pModule.Content[j].Name))
                        {
                            sw.WriteLine(pSourcePath.TrimStart('"').TrimEnd('"') + @"\" + pModule.Content[j].Name);
                        }
                    }
                    // Closing flushes the list before PrepareModule hands it to CreateTreeFile.
                    sw.Close();
                    sw = null;
                }
            }
            catch (Exception ex)
            {
                errorCode = GigaTouchGlobal.WriteException(ex);
            }
            return resultCode;
        }

        /// <summary>
        /// Turns what sits at the top level of pContentFolder into structure content. A media
        /// module gives a single Folder item named after the last folder of pModuleName, and a
        /// non-media module lists each file, then each subfolder, relative to pContentFolder. A
        /// missing folder gives null.
        /// </summary>
        private static List<XmlCommon_Content> ReadModuleContent(bool pIsMediaModule, string pContentFolder, string pModuleName)
        {
            List<XmlCommon_Content> moduleContent = null;
            FileInfo[] files = null;
            DirectoryInfo[] subfolders = null;
            DirectoryInfo workFolder = null;
            // An existing but empty folder gives an empty, non-null list for a non-media module.
            if (SystemUtil.FolderExists(pContentFolder))
            {
                // For media modules the folder's real content is not read; the item only names the
                // folder.
                if (pIsMediaModule)
                {
                    moduleContent = new List<XmlCommon_Content>();
                    moduleContent.Add(new XmlCommon_Content(SystemUtil.GetFolderName(pModuleName), GigaTouchGlobal.Structure_ContentType.Folder));
                }
                else
                {
                    workFolder = new DirectoryInfo(pContentFolder);
                    files = workFolder.GetFiles();
                    if (files != null)
                    {
                        if (moduleContent == null)
                        {
                            moduleContent = new List<XmlCommon_Content>();
                        }
                        for (int i = 0; i < files.Length; i++)
                        {
                            // e.g. scratch\Global.xml is recorded as "Global.xml", as given by
                            // GetRelativePath.
                            moduleContent.Add(new XmlCommon_Content(SystemUtil.GetRelativePath(files[i].FullName, pContentFolder), GigaTouchGlobal.Structure_ContentType.File));
                        }
                    }
                    subfolders = workFolder.GetDirectories();
                    if (subfolders != null)
                    {
                        if (moduleContent == null)
                        {
                            moduleContent = new List<XmlCommon_Content>();
                        }
                        for (int i = 0; i < subfolders.Length; i++)
                        {
                            // Subfolders are listed as Folder items after all files.
                            moduleContent.Add(new XmlCommon_Content(SystemUtil.GetRelativePath(subfolders[i].FullName, pContentFolder), GigaTouchGlobal.Structure_ContentType.Folder));
                        }
                    }
                }
            }
            // Callers store the result as a module's content without checking it for null.
            return moduleContent;
        }

        /// <summary>
        /// True for subtypes kept in the MMI structure XML, including QtOSLibraries, the playlist
        /// pair and SMTPSettings. False for the database and languages groups, for Unknown,
        /// CPUModule, MachineBoardModule, Free and Free1, and for any value with no case.
        /// </summary>
        private static bool IsMMIModuleSubType(VallaNexEnums.MMIModuleSubtype pSubType)
        {
            bool isMMIModuleSubType = false;
            switch (pSubType)
            {
                case VallaNexEnums.MMIModuleSubtype.AnimationsArchive:
                case VallaNexEnums.MMIModuleSubtype.PicturesArchive:
                case VallaNexEnums.MMIModuleSubtype.SelectionsArchive:
                case VallaNexEnums.MMIModuleSubtype.FontsArchive:
                case VallaNexEnums.MMIModuleSubtype.Program:
                case VallaNexEnums.MMIModuleSubtype.StartupPictures:
                case VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure:
                case VallaNexEnums.MMIModuleSubtype.LayoutUIInfo:
                case VallaNexEnums.MMIModuleSubtype.MessagesArchive:
                case VallaNexEnums.MMIModuleSubtype.ProgramModule:
                case VallaNexEnums.MMIModuleSubtype.ApplicationModule:
                case VallaNexEnums.MMIModuleSubtype.FontsModule:
                case VallaNexEnums.MMIModuleSubtype.MMIStructure:
                case VallaNexEnums.MMIModuleSubtype.PlaylistArchive:
                case VallaNexEnums.MMIModuleSubtype.PlaylistSettings:
                case VallaNexEnums.MMIModuleSubtype.SMTPSettings:
                case VallaNexEnums.MMIModuleSubtype.QtOSLibraries:
                    isMMIModuleSubType = true;
                    break;
                case VallaNexEnums.MMIModuleSubtype.DatabaseStructure:
                case VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive:
                case VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive:
                case VallaNexEnums.MMIModuleSubtype.ProductsSettings:
                case VallaNexEnums.MMIModuleSubtype.CategoriesArchive:
                case VallaNexEnums.MMIModuleSubtype.CategoriesSettings:
                case VallaNexEnums.MMIModuleSubtype.PromotionsArchive:
                case VallaNexEnums.MMIModuleSubtype.PromotionsSettings:
                case VallaNexEnums.MMIModuleSubtype.PlanogramsArchive:
                    isMMIModuleSubType = false;
                    break;
                // The explicit false cases give the same result as a value with no case.
                case VallaNexEnums.MMIModuleSubtype.Unknown:
                case VallaNexEnums.MMIModuleSubtype.CPUModule:
                case VallaNexEnums.MMIModuleSubtype.MachineBoardModule:
                case VallaNexEnums.MMIModuleSubtype.Free:
                case VallaNexEnums.MMIModuleSubtype.Free1:
                    isMMIModuleSubType = false;
                    break;
                case VallaNexEnums.MMIModuleSubtype.LanguagesStructure:
                case VallaNexEnums.MMIModuleSubtype.LanguagesArchive:
                    isMMIModuleSubType = false;
                    break;
            }
                    
            return isMMIModuleSubType;
        }
        /// <summary>
        /// True only for DatabaseStructure and the product, category, promotion and planogram
        /// subtypes. These never appear in the MMI or languages true lists, so callers' if/else-if
        /// chains put each entry in at most one XML.
        /// </summary>
        private static bool IsDatabaseModuleSubType(VallaNexEnums.MMIModuleSubtype pSubType)
        {
            bool isDatabaseModuleSubType = false;
            switch (pSubType)
            {
                case VallaNexEnums.MMIModuleSubtype.AnimationsArchive:
                case VallaNexEnums.MMIModuleSubtype.PicturesArchive:
                case VallaNexEnums.MMIModuleSubtype.SelectionsArchive:
                case VallaNexEnums.MMIModuleSubtype.FontsArchive:
                case VallaNexEnums.MMIModuleSubtype.Program:
                case VallaNexEnums.MMIModuleSubtype.StartupPictures:
                case VallaNexEnums.MMIModuleSubtype.LayoutUIInfo:
                case VallaNexEnums.MMIModuleSubtype.ProgramModule:
                case VallaNexEnums.MMIModuleSubtype.ApplicationModule:
                case VallaNexEnums.MMIModuleSubtype.FontsModule:
                case VallaNexEnums.MMIModuleSubtype.PlaylistArchive:
                case VallaNexEnums.MMIModuleSubtype.PlaylistSettings:
                case VallaNexEnums.MMIModuleSubtype.SMTPSettings:
                case VallaNexEnums.MMIModuleSubtype.QtOSLibraries:
                    isDatabaseModuleSubType = false;
                    break;
                case VallaNexEnums.MMIModuleSubtype.DatabaseStructure:
                case VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive:
                case VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive:
                case VallaNexEnums.MMIModuleSubtype.ProductsSettings:
                case VallaNexEnums.MMIModuleSubtype.CategoriesArchive:
                case VallaNexEnums.MMIModuleSubtype.CategoriesSettings:
                case VallaNexEnums.MMIModuleSubtype.PromotionsArchive:
                case VallaNexEnums.MMIModuleSubtype.PromotionsSettings:
                case VallaNexEnums.MMIModuleSubtype.PlanogramsArchive:
                    isDatabaseModuleSubType = true;
                    break;
                case VallaNexEnums.MMIModuleSubtype.Unknown:
                case VallaNexEnums.MMIModuleSubtype.CPUModule:
                case VallaNexEnums.MMIModuleSubtype.MachineBoardModule:
                case VallaNexEnums.MMIModuleSubtype.Free:
                case VallaNexEnums.MMIModuleSubtype.Free1:
                    isDatabaseModuleSubType = false;
                    break;
                case VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure:
                case VallaNexEnums.MMIModuleSubtype.MessagesArchive:
                case VallaNexEnums.MMIModuleSubtype.MMIStructure:
                    isDatabaseModuleSubType = false;
                    break;
                case VallaNexEnums.MMIModuleSubtype.LanguagesStructure:
                case VallaNexEnums.MMIModuleSubtype.LanguagesArchive:
                    isDatabaseModuleSubType = false;
                    break;
            }
            return isDatabaseModuleSubType;
        }
        /// <summary>
        /// True only for LanguagesStructure and LanguagesArchive; every other listed subtype, and
        /// any without a case, gives false.
        /// </summary>
        private static bool IsLanguagesModuleSubType(VallaNexEnums.MMIModuleSubtype pSubType)
        {
            bool isLanguagesModuleSubType = false;
            switch (pSubType)
            {
                case VallaNexEnums.MMIModuleSubtype.AnimationsArchive:
                case VallaNexEnums.MMIModuleSubtype.PicturesArchive:
                case VallaNexEnums.MMIModuleSubtype.SelectionsArchive:
                case VallaNexEnums.MMIModuleSubtype.FontsArchive:
                case VallaNexEnums.MMIModuleSubtype.Program:
                case VallaNexEnums.MMIModuleSubtype.StartupPictures:
                case VallaNexEnums.MMIModuleSubtype.LayoutUIInfo:
                case VallaNexEnums.MMIModuleSubtype.MessagesArchive:
                case VallaNexEnums.MMIModuleSubtype.ProgramModule:
                case VallaNexEnums.MMIModuleSubtype.ApplicationModule:
                case VallaNexEnums.MMIModuleSubtype.FontsModule:
                case VallaNexEnums.MMIModuleSubtype.MMIStructure:
                case VallaNexEnums.MMIModuleSubtype.PlaylistArchive:
                case VallaNexEnums.MMIModuleSubtype.PlaylistSettings:
                case VallaNexEnums.MMIModuleSubtype.SMTPSettings:
                case VallaNexEnums.MMIModuleSubtype.QtOSLibraries:
                    isLanguagesModuleSubType = false;
                    break;
                case VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure:
                    isLanguagesModuleSubType = false;
                    break;
                case VallaNexEnums.MMIModuleSubtype.DatabaseStructure:
                case VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive:
                case VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive:
                case VallaNexEnums.MMIModuleSubtype.ProductsSettings:
                case VallaNexEnums.MMIModuleSubtype.CategoriesArchive:
                case VallaNexEnums.MMIModuleSubtype.CategoriesSettings:
                case VallaNexEnums.MMIModuleSubtype.PromotionsArchive:
                case VallaNexEnums.MMIModuleSubtype.PromotionsSettings:
                case VallaNexEnums.MMIModuleSubtype.PlanogramsArchive:
                    isLanguagesModuleSubType = false;
                    break;
                case VallaNexEnums.MMIModuleSubtype.Unknown:
                case VallaNexEnums.MMIModuleSubtype.CPUModule:
                case VallaNexEnums.MMIModuleSubtype.MachineBoardModule:
                case VallaNexEnums.MMIModuleSubtype.Free:
                case VallaNexEnums.MMIModuleSubtype.Free1:
                    isLanguagesModuleSubType = false;
                    break;
                case VallaNexEnums.MMIModuleSubtype.LanguagesStructure:
                case VallaNexEnums.MMIModuleSubtype.LanguagesArchive:
                    isLanguagesModuleSubType = true;
                    break;
            }
            return isLanguagesModuleSubType;
        }

        /// <summary>
        /// Maps a subtype to the sub-packages that carry it; a null pSubPackages gives false for
        /// every subtype except the languages pair. E.g. Playlist alone selects
        /// UserInterfaceStructure, LayoutUIInfo, MessagesArchive, MMIStructure, PlaylistArchive,
        /// PlaylistSettings and both languages subtypes.
        /// </summary>
        private static bool IsNeeded(VallaNexEnums.MMIModuleSubtype pSubType, SubPackages pSubPackages)
        {
            bool isNeeded = false;
            switch (pSubType)
            {
                // Unknown, ProgramModule, ApplicationModule, CPUModule, MachineBoardModule, Free
                // and Free1 are never needed, whatever is chosen.
                case VallaNexEnums.MMIModuleSubtype.Unknown:
                    isNeeded = false;
                    break;
                case VallaNexEnums.MMIModuleSubtype.AnimationsArchive:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.MMI;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.PicturesArchive:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.MMI;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.SelectionsArchive:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.MMI;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.FontsArchive:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.MMI;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.Program:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.MMI;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.StartupPictures:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.MMI;
                    }
                    break;
                // Shared by every sub-package: any of the four flags selects the UI structure, as
                // it does MessagesArchive and MMIStructure.
                case VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.MMI || pSubPackages.Playlist || pSubPackages.Database || pSubPackages.Planogram;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.LayoutUIInfo:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.MMI || pSubPackages.Playlist;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.MessagesArchive:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.MMI || pSubPackages.Playlist || pSubPackages.Database || pSubPackages.Planogram;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProgramModule:
                    isNeeded = false;
                    break;
                case VallaNexEnums.MMIModuleSubtype.ApplicationModule:
                    isNeeded = false;
                    break;
                case VallaNexEnums.MMIModuleSubtype.FontsModule:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.MMI;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.CPUModule:
                    isNeeded = false;
                    break;
                case VallaNexEnums.MMIModuleSubtype.MachineBoardModule:
                    isNeeded = false;
                    break;
                case VallaNexEnums.MMIModuleSubtype.Free:
                    isNeeded = false;
                    break;
                case VallaNexEnums.MMIModuleSubtype.Free1:
                    isNeeded = false;
                    break;
                case VallaNexEnums.MMIModuleSubtype.MMIStructure:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.MMI || pSubPackages.Playlist || pSubPackages.Database || pSubPackages.Planogram;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.PlaylistArchive:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.Playlist;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.PlaylistSettings:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.Playlist;
                    }
                    break;
                // Planogram alone selects DatabaseStructure and ProductsSettings but none of the
                // picture archives or the category and promotion subtypes.
                case VallaNexEnums.MMIModuleSubtype.DatabaseStructure:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.Database || pSubPackages.Planogram;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.Database;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.Database;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.ProductsSettings:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.Database || pSubPackages.Planogram;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.CategoriesArchive:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.Database;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.CategoriesSettings:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.Database;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.PromotionsArchive:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.Database;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.PromotionsSettings:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.Database;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.PlanogramsArchive:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.Planogram;
                    }
                    break;
                // The languages pair is needed even with a null pSubPackages, which is why the
                // callers always open or create the languages structure.
                case VallaNexEnums.MMIModuleSubtype.LanguagesStructure:
                    isNeeded = true;
                    break;
                case VallaNexEnums.MMIModuleSubtype.LanguagesArchive:
                    isNeeded = true;
                    break;
                // QtOSLibraries and SMTPSettings follow the MMI flag alone.
                case VallaNexEnums.MMIModuleSubtype.QtOSLibraries:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.MMI;
                    }
                    break;
                case VallaNexEnums.MMIModuleSubtype.SMTPSettings:
                    if (pSubPackages != null)
                    {
                        isNeeded = pSubPackages.MMI;
                    }
                    break;
            }
            return isNeeded;
        }
        /// <summary>
        /// Decides format membership from PackageFormatInfo flags. MMIModule-type entries need
        /// their subtype listed with a flag that is set, StopUpdate-type entries need StpModule,
        /// and all other types need FwModule. E.g. a format with only DbModule takes
        /// UserInterfaceStructure, MessagesArchive, the database subtypes and the languages pair,
        /// but not Program.
        /// </summary>
        private static bool IsNeeded(VallaNex.ModuleType pType, VallaNexEnums.MMIModuleSubtype pSubType, GigaTouchGlobal.PackageFormat pTargetFormat)
        {
            bool isNeeded = false;
            PackageFormatInfo pfi = null;
            // A new PackageFormatInfo is built on every call from the format value.
            pfi = new PackageFormatInfo(pTargetFormat);
            // Within MMI types, PlanogramsArchive is taken by DbModule or PlanModule here, while
            // the sub-package overload takes it for Planogram only.
            if (pType == VallaNex.ModuleType.MMIModule)
            {
                if (
                        (pSubType == VallaNexEnums.MMIModuleSubtype.AnimationsArchive && pfi.MMIModule)
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.PicturesArchive && pfi.MMIModule)
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.SelectionsArchive && pfi.MMIModule)
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.FontsArchive && pfi.MMIModule)
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.Program && (pfi.MMIModule || pfi.PllModule))
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.StartupPictures && pfi.MMIModule)
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.UserInterfaceStructure && (pfi.MMIModule || pfi.PllModule || pfi.DbModule || pfi.PlanModule))
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.LayoutUIInfo && (pfi.MMIModule || pfi.PllModule))
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.MessagesArchive && (pfi.MMIModule || pfi.PllModule || pfi.DbModule || pfi.PlanModule))
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.ProgramModule && pfi.MMIModule)
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.ApplicationModule && pfi.MMIModule)
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.FontsModule && pfi.MMIModule)
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.CPUModule && pfi.FwModule)
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.MachineBoardModule && pfi.FwModule)
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.Free && pfi.FwModule)
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.Free1 && pfi.FwModule)
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.MMIStructure && pfi.MMIModule)
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.PlaylistArchive && pfi.PllModule)
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.PlaylistSettings && pfi.PllModule)
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.DatabaseStructure && (pfi.DbModule || pfi.PlanModule))
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive && (pfi.DbModule || pfi.PlanModule))
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive && (pfi.DbModule || pfi.PlanModule))
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.ProductsSettings && (pfi.DbModule || pfi.PlanModule))
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.CategoriesArchive && (pfi.DbModule || pfi.PlanModule))
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.CategoriesSettings && (pfi.DbModule || pfi.PlanModule))
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.PromotionsArchive && (pfi.DbModule || pfi.PlanModule))
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.PromotionsSettings && (pfi.DbModule || pfi.PlanModule))
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.PlanogramsArchive && (pfi.DbModule || pfi.PlanModule))
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.LanguagesStructure && (pfi.MMIModule || pfi.PllModule || pfi.DbModule || pfi.PlanModule))
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.LanguagesArchive && (pfi.MMIModule || pfi.PllModule || pfi.DbModule || pfi.PlanModule))
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.QtOSLibraries && pfi.FwModule)
                        || (pSubType == VallaNexEnums.MMIModuleSubtype.SMTPSettings && pfi.MMIModule)
                    )
                {
                    isNeeded = true;
                }
            }
            else if (pType == VallaNex.ModuleType.StopUpdate)
            {
                // StopUpdate modules depend on StpModule alone, whatever their subtype.
                if(pfi.StpModule)
                {
                    isNeeded = true;
                }
            }
            else
            {
                // Any other module type depends on FwModule alone.
                if(pfi.FwModule)
                {
                    isNeeded = true;
                }
            }
            return isNeeded;
        }
        #endregion
    }
}
