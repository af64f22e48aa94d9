using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GigaTouch.GTGlobal;
using GigaTouch.XmlConversion;
using Xunit;

namespace GigaTouch.Package.Tests
{
    /// <summary>
    /// The package jobs of the command line (/PackMMI, /UnpackMMI, /CheckMMI), called the way
    /// CommandLineManager calls them behind its role check. The MMI folder is the smallest one
    /// the packer takes: its module list is the program's default set (GenerateBinModules with no
    /// structure), and each module finds its folder and files.
    /// </summary>
    [Collection("Program")]
    public class PackageJobTests
    {
        private readonly ProgramFixture fixture;

        public PackageJobTests(ProgramFixture pFixture)
        {
            fixture = pFixture;
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, fixture.InitResult);
        }

        private string CreateMMI(string pName, string pVersion)
        {
            string mmi = Path.Combine(fixture.Work, pName + "_" + Guid.NewGuid().ToString("N"));
            string settings = mmi + "\\" + PathManager.Settings;
            PackageStructure binStructure = null;
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PackUnpack.GenerateBinModules(mmi, new FlexibleVersion(pVersion), null, "1A", "", false, null, null, null, null, ref binStructure));
            foreach (PackageStructure_Module module in binStructure.Body.Modules.Modules)
            {
                Directory.CreateDirectory(mmi + "\\" + module.Destination_Win);
            }
            Directory.CreateDirectory(mmi + "\\" + PathManager.SimpleFonts + "\\Trolltech\\Qt-target-version\\lib\\fonts");
            Directory.CreateDirectory(mmi + "\\" + PathManager.Pictures);
            binStructure.FilePath = mmi;
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, binStructure.Save());

            File.WriteAllText(settings + "\\Global.xml", "<Body><Globals><Global Name=\"MMIStructureVersion\" Default=\"" + pVersion + "\"/><Global Name=\"MachineType\" Default=\"1A\"/></Globals></Body>");
            foreach (string xml in new string[] { "MessagesTS.xml", "MessagesVM.xml", "StateMachine.xml", "StateMachine01.xml", "Selections.xml", "KeySelectionList.xml" })
            {
                File.WriteAllText(settings + "\\" + xml, "<Body/>");
            }
            foreach (string file in new string[] { "application", "StartApplication", "Splash", "SplashApplication" })
            {
                File.WriteAllText(mmi + "\\" + PathManager.App + "\\" + file, file);
            }
            File.WriteAllBytes(mmi + "\\" + PathManager.Pictures + "\\Logo.png", new byte[] { 0x89, 0x50, 0x4E, 0x47, 0, 1, 2, 3 });
            return mmi;
        }

        /// <summary>
        /// Adds a database with a planogram to the package: its folders and files, and its
        /// modules (with the database structure) to the module list. No DatabaseStructure.xml:
        /// the packer makes the database modules itself.
        /// </summary>
        private static void AddDatabase(string pPackage)
        {
            PackageStructure binStructure = new PackageStructure();
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, binStructure.Open(pPackage));
            Dictionary<VallaNexEnums.MMIModuleSubtype, string> modules = new Dictionary<VallaNexEnums.MMIModuleSubtype, string>
            {
                { VallaNexEnums.MMIModuleSubtype.DatabaseStructure, PathManager.Settings },
                { VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive, PathManager.ProductInfoPictures },
                { VallaNexEnums.MMIModuleSubtype.ProductsSettings, PathManager.Products },
                { VallaNexEnums.MMIModuleSubtype.PromotionsSettings, PathManager.Promotions },
                { VallaNexEnums.MMIModuleSubtype.PlanogramsArchive, PathManager.Planograms },
            };
            foreach (KeyValuePair<VallaNexEnums.MMIModuleSubtype, string> module in modules)
            {
                Directory.CreateDirectory(pPackage + "\\" + module.Value);
                binStructure.AddModule(new PackageStructure_Module(-1, module.Key.ToString(), module.Value, "", VallaNex.ModuleType.MMIModule, module.Key, -1, "1A", false));
            }
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, binStructure.Save());
            foreach (string xml in new string[] { "Products", "MessagesProd", "PicturesProd", "PricesProd", "PriceLinesProd" })
            {
                File.WriteAllText(pPackage + "\\" + PathManager.Products + "\\" + xml + ".xml", "<" + xml + "/>");
            }
            foreach (string xml in new string[] { "Promotions", "MessagesProm", "PicturesProm", "PricesProm", "PriceLinesProm", "TimeBands" })
            {
                File.WriteAllText(pPackage + "\\" + PathManager.Promotions + "\\" + xml + ".xml", "<" + xml + "/>");
            }
            File.WriteAllText(pPackage + "\\" + PathManager.Planograms + "\\Planogram00.xml", "<Planogram/>");
            File.WriteAllBytes(pPackage + "\\" + PathManager.ProductInfoPictures + "\\Product1.png", new byte[] { 0x89, 0x50, 0x4E, 0x47, 4, 5 });
        }

        /// <summary>
        /// Adds the languages structure module to the package's module list. The package's
        /// languages structure is the caller's.
        /// </summary>
        private static void AddLanguagesModule(string pPackage)
        {
            PackageStructure binStructure = new PackageStructure();
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, binStructure.Open(pPackage));
            binStructure.AddModule(new PackageStructure_Module(-1, "LanguagesStructure", PathManager.Settings, "", VallaNex.ModuleType.MMIModule, VallaNexEnums.MMIModuleSubtype.LanguagesStructure, -1, "1A", false));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, binStructure.Save());
        }

        private static SubPackages MMISubPackages()
        {
            SubPackages subPackages = new SubPackages(false);
            subPackages.MMI = true;
            subPackages.Playlist = true;
            return subPackages;
        }

        private string Pack(string pMMI)
        {
            string erme;
            string bin = Path.Combine(fixture.Work, Path.GetFileName(pMMI) + "_bin", "MMI.bin");
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PackUnpack.FolderToBin(pMMI, bin, MMISubPackages(), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme));
            return bin;
        }

        /// <summary>
        /// The files of the MMI by their relative names, without the structure lists the packer
        /// writes for itself.
        /// </summary>
        private static Dictionary<string, byte[]> Content(string pFolder)
        {
            return Directory.GetFiles(Path.Combine(pFolder, PathManager.Main), "*", SearchOption.AllDirectories)
                .Where(f => !f.EndsWith("Structure.xml"))
                .ToDictionary(f => f.Substring(pFolder.Length), f => File.ReadAllBytes(f));
        }

        [Fact]
        public void PackedMMIUnpacksToTheSameFiles()
        {
            string mmi = CreateMMI("Pack", "0.12.0");
            Dictionary<string, byte[]> before = Content(mmi);
            string bin = Pack(mmi);
            string back = Path.Combine(fixture.Work, Path.GetFileName(mmi) + "_back");
            string erme;

            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PackUnpack.BinToFolder(bin, back, GigaTouchGlobal.ManagedModuleTypes.AllModules, MMISubPackages(), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme));

            Dictionary<string, byte[]> after = Content(back);
            Assert.Equal(before.Keys.OrderBy(k => k), after.Keys.OrderBy(k => k));
            foreach (string file in before.Keys)
            {
                Assert.Equal(before[file], after[file]);
            }
        }

        /// <summary>
        /// Packed with the Default data choice, the MMI leaves its media modules out: its .bin
        /// holds each of its other modules once, and unpacks to their files and no picture.
        /// </summary>
        [Fact]
        public void DefaultPackLeavesTheMediaOut()
        {
            string mmi = CreateMMI("Default", "0.12.0");
            Dictionary<string, byte[]> before = Content(mmi);
            string bin = Path.Combine(fixture.Work, Path.GetFileName(mmi) + "_bin", "MMI.bin");
            string back = Path.Combine(fixture.Work, Path.GetFileName(mmi) + "_back");
            string erme;

            Assert.True(PackUnpack.FolderToBin(mmi, bin, MMISubPackages(), GigaTouchGlobal.ManagedDataTypes.Default, out erme) == GigaTouchGlobal.RetCodes.Ok, erme);
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PackUnpack.BinToFolder(bin, back, GigaTouchGlobal.ManagedModuleTypes.AllModules, MMISubPackages(), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme));

            Dictionary<string, byte[]> after = Content(back);
            Assert.Equal(before.Keys.Where(k => !k.Contains("Pictures") && !k.Contains("Splash")).OrderBy(k => k), after.Keys.OrderBy(k => k));
            uint count;
            VallaNex.AnalisiFile.ProgDescr[] modules;
            Assert.Equal(VallaNex.Error.NoError, VallaNex.BinEditor.LoadModuleDir(bin, true, out count, out modules));
            Assert.Equal((int)count, modules.Take((int)count).Select(m => Convert.ToBase64String(m.Descrizione)).Distinct().Count());
        }

        /// <summary>
        /// Packages with MMI, database and planogram. One is packed whole (/PackPackage) with the
        /// database modules made by the packer, then again from the DatabaseStructure.xml the
        /// first pack wrote (the module list went beside the first .bin); of the other only the
        /// database is packed (/PackDatabase). Each .bin unpacks to the same files.
        /// </summary>
        [Fact]
        public void PackedPackageWithADatabaseUnpacksToTheSameFiles()
        {
            string package = CreateMMI("Database", "0.12.0");
            string databaseOnly = CreateMMI("DatabaseOnly", "0.12.0");
            AddDatabase(package);
            AddDatabase(databaseOnly);
            Dictionary<string, byte[]> before = Content(package);
            SubPackages database = new SubPackages(false);
            database.Database = true;
            database.Planogram = true;
            string erme;

            foreach (Tuple<string, SubPackages> pack in new Tuple<string, SubPackages>[] { Tuple.Create(package, new SubPackages(true)), Tuple.Create(package, new SubPackages(true)), Tuple.Create(databaseOnly, database) })
            {
                SubPackages subPackages = pack.Item2;
                string bin = Path.Combine(fixture.Work, Guid.NewGuid().ToString("N"), "Package.bin");
                string back = bin + "_back";
                Assert.True(PackUnpack.FolderToBin(pack.Item1, bin, subPackages, GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme) == GigaTouchGlobal.RetCodes.Ok, erme);
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PackUnpack.BinToFolder(bin, back, GigaTouchGlobal.ManagedModuleTypes.AllModules, subPackages, GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme));

                Dictionary<string, byte[]> after = Content(back);
                Assert.Empty(after.Keys.Except(before.Keys));
                foreach (string file in before.Keys.Where(k => subPackages.MMI || k.Contains("Prod") || k.Contains("Prom") || k.Contains("Planogram")))
                {
                    Assert.True(after.ContainsKey(file), file);
                    Assert.Equal(before[file], after[file]);
                }
            }
        }

        /// <summary>
        /// Import of a package .bin with a database and languages into the repository
        /// (BrowserOfPackages): the .bin is unpacked, then its modules are rebuilt into the
        /// repository folder, the database structure module from the database structure and the
        /// languages structure module from the languages structure.
        /// </summary>
        [Fact]
        public void ImportedPackageWithADatabaseGetsItsModules()
        {
            string package = CreateMMI("Import", "0.12.0");
            AddDatabase(package);
            AddLanguagesModule(package);
            LanguagesStructure languages = new LanguagesStructure();
            languages.FilePath = package + "\\" + PathManager.Settings;
            languages.AddModule(new XmlCommon_Module(1, PathManager.Settings, "/app/app/Settings/", VallaNexEnums.MMIModuleSubtype.LanguagesStructure, new List<XmlCommon_Content> { new XmlCommon_Content("LanguagesStructure.xml", GigaTouchGlobal.Structure_ContentType.File) }));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, languages.Save());
            File.WriteAllText(package + "\\" + PathManager.Products + "\\Products.xml", "<Products StructureVersion=\"0.1.0\"/>");
            string bin = Path.Combine(fixture.Work, Guid.NewGuid().ToString("N"), "Package.bin");
            string erme;
            Assert.True(PackUnpack.FolderToBin(package, bin, new SubPackages(true), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme) == GigaTouchGlobal.RetCodes.Ok, erme);
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PackUnpack.BinToFolder(bin, bin + "_back", GigaTouchGlobal.ManagedModuleTypes.AllModules, new SubPackages(true), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme));

            GigaTouchGlobal.RetCodes modules = PackUnpack.FolderToModules(bin + "_back", bin + "_repository", false, GigaTouchGlobal.ManagedModuleTypes.AllModules, new SubPackages(true), GigaTouchGlobal.ManagedDataTypes.SettingsOnly, null, null, null, false, out erme);
            Assert.True(modules == GigaTouchGlobal.RetCodes.Ok, modules + " " + erme);
        }

        /// <summary>
        /// Import of a package .bin with a font: the fonts module, unpacked into the fonts folder,
        /// is rebuilt into the repository folder with every other module of the package.
        /// </summary>
        [Fact]
        public void ImportedPackageWithFontsKeepsAllItsModules()
        {
            string package = CreateMMI("Fonts", "0.12.0");
            File.WriteAllBytes(package + "\\" + PathManager.SimpleFonts + "\\Font.ttf", new byte[] { 0, 1, 0, 0, 9 });
            string bin = Path.Combine(fixture.Work, Guid.NewGuid().ToString("N"), "Package.bin");
            string erme;
            Assert.True(PackUnpack.FolderToBin(package, bin, new SubPackages(true), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme) == GigaTouchGlobal.RetCodes.Ok, erme);
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PackUnpack.BinToFolder(bin, bin + "_back", GigaTouchGlobal.ManagedModuleTypes.AllModules, new SubPackages(true), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme));
            GigaTouchGlobal.RetCodes modules = PackUnpack.FolderToModules(bin + "_back", bin + "_repository", false, GigaTouchGlobal.ManagedModuleTypes.AllModules, new SubPackages(true), GigaTouchGlobal.ManagedDataTypes.SettingsOnly, null, null, null, false, out erme);
            Assert.True(modules == GigaTouchGlobal.RetCodes.Ok, modules + " " + erme);

            PackageStructure binStructure = new PackageStructure();
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, binStructure.Open(bin + "_repository"));
            Assert.Contains(binStructure.Body.Modules.Modules, m => m.SubType == VallaNexEnums.MMIModuleSubtype.FontsArchive);
            foreach (PackageStructure_Module module in binStructure.Body.Modules.Modules)
            {
                Assert.True(File.Exists(bin + "_repository\\" + PathManager.Modules + "\\" + PathManager.GetModuleName(module.Index)), module.Description);
            }
        }

        /// <summary>
        /// Repository save of a package with languages (Package.Pack hands its languages
        /// structure on): the languages module that the structure lists without content gets its
        /// content, and LanguagesStructure.xml is saved with it.
        /// </summary>
        [Fact]
        public void LanguagesModuleGivenContentByTheRebuildIsSavedInTheLanguagesStructure()
        {
            string package = CreateMMI("Languages", "0.12.0");
            AddLanguagesModule(package);
            LanguagesStructure languages = new LanguagesStructure();
            Assert.Equal(GigaTouchGlobal.RetCodes.FileDoesNotExist, languages.Open(package + "\\" + PathManager.Settings));
            languages.AddModule(new XmlCommon_Module(1, PathManager.Settings, "/app/app/Settings/", VallaNexEnums.MMIModuleSubtype.LanguagesStructure, null));
            string erme;
            GigaTouchGlobal.RetCodes modules = PackUnpack.FolderToModules(package, package + "_repository", false, GigaTouchGlobal.ManagedModuleTypes.AllModules, new SubPackages(true), GigaTouchGlobal.ManagedDataTypes.SettingsOnly, null, null, languages, false, out erme);
            Assert.True(modules == GigaTouchGlobal.RetCodes.Ok, modules + " " + erme);

            LanguagesStructure saved = new LanguagesStructure();
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, saved.Open(package + "\\" + PathManager.Settings));
            Assert.Contains(saved.Body.Modules.Modules, m => m.SubType == VallaNexEnums.MMIModuleSubtype.LanguagesStructure && m.Content.Count == 1);
        }

        /// <summary>
        /// The logic check of a .bin (/CheckMMI /l): the .bin prepared into a folder passes the
        /// syntax check, and the logic check finds the one picture listed in Global.xml that the
        /// package doesn't hold.
        /// </summary>
        [Fact]
        public void LogicCheckReportsAMissingPicture()
        {
            string mmi = CreateMMI("Logic", "0.12.0");
            File.WriteAllText(mmi + "\\" + PathManager.Settings + "\\Global.xml", "<Body><Globals><Global Name=\"MMIStructureVersion\" Default=\"0.12.0\"/><Global Name=\"MachineType\" Default=\"1A\"/></Globals>"
                + "<Pictures MinId=\"1\" MaxId=\"10\"><Picture Id=\"1\" RelativeFileName=\"Logo.png\"/><Picture Id=\"2\" RelativeFileName=\"Missing.png\"/></Pictures></Body>");
            string basePath;
            ImportExportManager.ImportExportFormat format = ImportExportManager.ImportExportFormat.unknown;
            MMIRepositorySubNode mmiNode;
            PlaylistRepositorySubNode playlistNode;
            List<TestResult> results;

            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, GigaTouchGlobal.GetTargetPackageToWorkWith(Pack(mmi), out basePath, ref format));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, GigaTouchGlobal.PrepareTargetPackageToWorkWith(basePath, out basePath, out format));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, MMI.FullCheck(basePath, true, out mmiNode, out playlistNode, out results));

            Assert.Equal(GigaTouchGlobal.RetCodes.TestNotPassed, MMI.LogicCheck(basePath, true, -1, out results));
            Assert.True(results.Count > 1);
            TestResult finding = Assert.Single(results, r => r.Status != GigaTouchGlobal.TestResultStatus.Passed);
            Assert.Equal(GigaTouchGlobal.TestResultStatus.Errors, finding.Status);
            Assert.Contains("Missing.png", Assert.Single(finding.Details));
        }

        /// <summary>
        /// The MMI packed, prepared as for a check, then opened and loaded the way the full check
        /// does it, for the tests that edit it.
        /// </summary>
        private MMI LoadMMI(string pMMI)
        {
            string basePath;
            ImportExportManager.ImportExportFormat format = ImportExportManager.ImportExportFormat.unknown;
            bool structureNode;
            bool playlistNode;
            List<string> messages;

            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, GigaTouchGlobal.GetTargetPackageToWorkWith(Pack(pMMI), out basePath, ref format));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, GigaTouchGlobal.PrepareTargetPackageToWorkWith(basePath, out basePath, out format));
            MMI mmi = new MMI(basePath, TemporaryFilesManager.TempFileNameWithPath);
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, mmi.SetPaths(basePath));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, mmi.IsValidVersion(out messages));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, mmi.IsValidStructure(out structureNode, out playlistNode, out messages));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, mmi.Open(structureNode, playlistNode, out messages));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, mmi.IsValidSyntax(out messages));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, mmi.Load(true, true, out messages));
            return mmi;
        }

        /// <summary>
        /// A message whose id neither message file holds is refused with MessageNotFound; the
        /// touchscreen and machine files don't hand it to each other without end.
        /// </summary>
        [Fact]
        public void SavingAnUnknownMessageIsRefused()
        {
            string mmi = CreateMMI("Messages", "0.12.0");
            foreach (string xml in new string[] { "MessagesTS.xml", "MessagesVM.xml" })
            {
                File.WriteAllText(mmi + "\\" + PathManager.Settings + "\\" + xml, "<Body><Messages MinId=\"0\" MaxId=\"99\"/></Body>");
            }
            XmlCommon_Message message = new XmlCommon_Message(50);
            message.Edited = true;

            Assert.Equal(GigaTouchGlobal.RetCodes.MessageNotFound, LoadMMI(mmi).SaveMessages(new XmlCommon_Messages(new List<XmlCommon_Message> { message }), true));
        }

        /// <summary>
        /// A selection play sequence stored in two segments of 28, then written with 3 entries,
        /// reads back as one segment: the 3 entries padded to a whole step.
        /// </summary>
        [Fact]
        public void ShorterSelectionPlayReplacesALongerOne()
        {
            string mmi = CreateMMI("SelectionPlay", "0.12.0");
            string segment = string.Join(",", Enumerable.Repeat("D", 28));
            File.WriteAllText(mmi + "\\" + PathManager.Settings + "\\Global.xml", "<Body><Globals><Global Name=\"MMIStructureVersion\" Default=\"0.12.0\"/><Global Name=\"MachineType\" Default=\"1A\"/>"
                + "<Global Name=\"SelectionPlay000To027\" Default=\"" + segment + "\"/><Global Name=\"SelectionPlay028To055\" Default=\"" + segment + "\"/></Globals></Body>");
            MMI loaded = LoadMMI(mmi);
            Assert.Equal(56, loaded.SelectionPlay.Count);

            loaded.SelectionPlayString = "D,D,D";

            Assert.Equal(28, loaded.SelectionPlay.Count);
        }

        /// <summary>
        /// A package in the repository, its MMI edited and saved as the editors save it
        /// (Overwrite, over the package's existing folder): the save writes the edit.
        /// </summary>
        [Fact]
        public void OverwriteSaveWritesTheEditOfAPackage()
        {
            string mmi = CreateMMI("Save", "0.12.0");
            File.WriteAllText(mmi + "\\" + PathManager.Settings + "\\Global.xml", "<Body><Globals><Global Name=\"MMIStructureVersion\" Default=\"0.12.0\"/><Global Name=\"MachineType\" Default=\"1A\"/>"
                + "<Global Name=\"DefaultLanguageId\" Default=\"0\"/></Globals></Body>");
            string folder = PathManager.RepositoryPath + "\\" + Path.GetFileName(mmi);
            string erme;
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PackUnpack.FolderToBin(mmi, folder + "\\" + Path.GetFileName(mmi) + "_SettingsMMI.bin", MMISubPackages(), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme));
            Package package = new Package(folder, PathManager.RepositoryPath, TemporaryFilesManager.TempPath.TrimEnd('\\'));
            List<string> messages;
            bool solved, globalsEdited, flash, sd, hdd, usb;
            SubPackages mmiOnly = new SubPackages(false);
            mmiOnly.MMI = true;
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, package.Open(mmiOnly, true, out messages, out solved, out globalsEdited, out flash, out sd, out hdd, out usb));
            package.MMI.SetGlobals("DefaultLanguageId", 1);
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, package.SetEdited(GigaTouchGlobal.PackageContentType.GlobalVariable));
            package.ReviewPackage.EditedSubPackages.MMI = true;

            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, package.Save(GigaTouchGlobal.SaveMode.Overwrite, false, false, out messages));
            Assert.Contains("\"DefaultLanguageId\" Default=\"1\"", File.ReadAllText(package.MMI.UnpackedPath + "\\" + PathManager.Settings + "\\Global.xml"));
        }

        /// <summary>
        /// A container type whose content holds a label before its button: the button marked
        /// edited goes back into its own place and the label stays (the button was written at its
        /// index among the buttons, over the label).
        /// </summary>
        [Fact]
        public void ButtonEditedInAContainerKeepsTheLabelBeforeIt()
        {
            XmlStateMachine_Label label = new XmlStateMachine_Label();
            XmlStateMachine_Button button = new XmlStateMachine_Button(7, 0, 0, 100, 50);
            XmlStateMachine_ContainerType container = new XmlStateMachine_ContainerType(1, 0, new List<XmlStateMachine_ScreenObject> { label, button });
            Assert.Same(button, Assert.Single(container.Buttons));
            // the state machine's load indexes its containers
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, container.InitIndexes());
            StateMachineObjectDefinition edited = new StateMachineObjectDefinition();
            edited.Item = new StateMachineItemDefinition(7, GigaTouchGlobal.PreviewableScreenObject.Button);
            edited.Container = new StateMachineItemDefinition(7, GigaTouchGlobal.PreviewableScreenObject.Button);

            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, container.SetEdited(edited));
            Assert.Same(label, container.Content[0]);
            Assert.Same(button, container.Content[1]);
        }

        [Fact]
        public void CheckMMIPassesOnAPackedMMI()
        {
            string bin = Pack(CreateMMI("Check", "0.12.0"));
            string basePath;
            ImportExportManager.ImportExportFormat format = ImportExportManager.ImportExportFormat.unknown;
            MMIRepositorySubNode mmiNode;
            PlaylistRepositorySubNode playlistNode;
            List<TestResult> results;

            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, GigaTouchGlobal.GetTargetPackageToWorkWith(bin, out basePath, ref format));
            Assert.Equal(ImportExportManager.ImportExportFormat.bin, format);
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, GigaTouchGlobal.PrepareTargetPackageToWorkWith(basePath, out basePath, out format));
            Assert.Equal(ImportExportManager.ImportExportFormat.folder, format);

            GigaTouchGlobal.RetCodes ret = MMI.FullCheck(basePath, true, out mmiNode, out playlistNode, out results);
            Assert.True(ret == GigaTouchGlobal.RetCodes.Ok, ret + ": " + string.Join(" | ", results.SelectMany(r => new[] { r.Title }.Concat(r.Details))));
            Assert.Empty(results);
            Assert.Equal(new FlexibleVersion(0, 12, "0"), mmiNode.StructureVersion);
        }

        /// <summary>
        /// A version outside VersionManager's supported list stops the check at its first step and
        /// is reported; without the SuperUser role the result is FailButTraced.
        /// </summary>
        [Fact]
        public void CheckMMIReportsAnUnsupportedVersion()
        {
            string mmi = CreateMMI("Old", "0.2.0");
            MMIRepositorySubNode mmiNode;
            PlaylistRepositorySubNode playlistNode;
            List<TestResult> results;

            Assert.Equal(GigaTouchGlobal.RetCodes.FailButTraced, MMI.FullCheck(mmi, true, out mmiNode, out playlistNode, out results));
            TestResult result = Assert.Single(results);
            Assert.Equal(GigaTouchGlobal.TestResultStatus.Errors, result.Status);
            Assert.Contains(result.Details, d => d.Contains("0.2.0"));
            Assert.Null(mmiNode);
        }

        /// <summary>
        /// The package check (/CheckPackage, and the repository's fast check) hands on what the
        /// MMI check found: an unsupported version is reported, not an empty list.
        /// </summary>
        [Fact]
        public void CheckPackageReportsAnUnsupportedVersion()
        {
            string mmi = CreateMMI("OldPackage", "0.2.0");
            RepositoryNode node;
            List<TestResult> results;

            Assert.Equal(GigaTouchGlobal.RetCodes.FailButTraced, Package.FullCheck(mmi, true, out node, out results));
            Assert.Contains(results, r => r.Details.Any(d => d.Contains("0.2.0")));
            Assert.NotEqual(GigaTouchGlobal.RetCodes.Ok, Package.FastCheck(mmi, true, out node, out results));
            Assert.Contains(results, r => r.Details.Any(d => d.Contains("0.2.0")));
        }

        /// <summary>
        /// The review's merge of the direct selection playlist into the machine's Global.xml:
        /// FirstId 200 with Count 1 replaces picture 200, and only it.
        /// </summary>
        [Fact]
        public void SelectionPlaylistMergeReplacesOnlyItsOwnPictures()
        {
            string mmi = Path.Combine(fixture.Work, "MergeMMI_" + Guid.NewGuid().ToString("N"));
            string machine = Path.Combine(fixture.Work, "MergeMachine_" + Guid.NewGuid().ToString("N"));
            string globals = "<Globals><Global Name=\"SelectionPlayFirstId\" Default=\"200\"/><Global Name=\"SelectionPlayCount\" Default=\"1\"/></Globals>";
            Directory.CreateDirectory(mmi);
            Directory.CreateDirectory(machine);
            File.WriteAllText(mmi + "\\Global.xml", "<Body>" + globals + "<Pictures MinId=\"1\" MaxId=\"999\"><Picture Id=\"200\" RelativeFileName=\"New.png\"/></Pictures></Body>");
            File.WriteAllText(machine + "\\Global.xml", "<Body>" + globals + "<Pictures MinId=\"1\" MaxId=\"999\"><Picture Id=\"200\" RelativeFileName=\"Old.png\"/><Picture Id=\"201\" RelativeFileName=\"Other.png\"/></Pictures></Body>");
            ReviewPanel.ReviewFile mmiGlobal = new ReviewPanel.ReviewFile(1, true, mmi, mmi, "/app/app/Settings", "Global.xml", "Global.xml", ReviewPanel.ReviewManager.ReviewGroupType.PlaylistDirect, "/flash", "/sd", "/hdd", "/usb");
            ReviewPanel.ReviewFile machineGlobal = new ReviewPanel.ReviewFile(2, true, machine, machine, "/app/app/Settings", "Global.xml", "Global.xml", ReviewPanel.ReviewManager.ReviewGroupType.Unknown, "/flash", "/sd", "/hdd", "/usb");

            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, Package.MergeGlobalInfo(mmiGlobal, machineGlobal));

            string merged = File.ReadAllText(machine + "\\Global.xml");
            Assert.Contains("New.png", merged);
            Assert.DoesNotContain("Old.png", merged);
            Assert.Contains("Other.png", merged);
        }

        /// <summary>
        /// A playlist whose picture has no file in the playlist's folder, which also holds a
        /// file no playlist uses: the undefined files are the picture's, not the unused one.
        /// </summary>
        [Fact]
        public void UndefinedPlaylistFilesAreTheMissingOnes()
        {
            string folder = Path.Combine(fixture.Work, "Playlists_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllText(folder + "\\Playlists.xml", "<Playlists><Playlist Type=\"Standby\" Path=\"\"><Pictures><Picture Id=\"1\" RelativeFileName=\"Missing.png\"/></Pictures></Playlist></Playlists>");
            File.WriteAllBytes(folder + "\\Unused.png", new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            XmlPlaylists playlists = new XmlPlaylists();
            List<string> messages;
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, playlists.Open(folder, "Playlists.xml", out messages));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, playlists.Load(folder));
            MMI mmi = new MMI(folder, folder);
            mmi.PlaylistsXml = playlists;

            Assert.Equal(new List<string> { "Missing.png" }, mmi.GetUndefinedPlaylistsFiles(folder, folder));
        }

        /// <summary>
        /// A selection mask replaced in the work folder: the triad picture named by the mask's
        /// number and state takes the new folder, and only it.
        /// </summary>
        [Fact]
        public void SelectionMaskPathFollowsThePictureName()
        {
            string folder = Path.Combine(fixture.Work, "Masks_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder + "\\" + PathManager.SelectionPictures);
            foreach (string picture in new string[] { "1Enabled.png", "1Disabled.png" })
            {
                File.WriteAllBytes(folder + "\\" + PathManager.SelectionPictures + "\\" + picture, new byte[] { 0x89, 0x50, 0x4E, 0x47 });
            }
            MMI mmi = new MMI(folder, folder);
            SelectionTriadFromFileSystem triad = Assert.Single(mmi.SelectionTriadsFromFileSystem);

            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, mmi.UpdateSelectionMaskPath("1Disabled.png", fixture.Work));
            Assert.Equal(fixture.Work, triad.DisabledPicture.Path);
            Assert.NotEqual(fixture.Work, triad.EnabledPicture.Path);
        }

        /// <summary>
        /// A screen element's boolean expression (SolveXPaths): "not[...]" negates its bracketed
        /// operand only, also when another operand follows it.
        /// </summary>
        [Fact]
        public void NegationInAnExpressionCoversOnlyItsOperand()
        {
            MMI mmi = new MMI(fixture.Work, fixture.Work);
            System.Reflection.MethodInfo solve = typeof(MMI).GetMethod("SolveXPath_Bool", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            Assert.True((bool)solve.Invoke(mmi, new object[] { "not[false]" }));
            Assert.False((bool)solve.Invoke(mmi, new object[] { "not[false]&false" }));
            Assert.True((bool)solve.Invoke(mmi, new object[] { "not[true]|true" }));
        }

        /// <summary>
        /// A .bin whose bytes were changed after packing fails its CRC: BinToFolder reports that
        /// no module could be extracted and leaves no content behind.
        /// </summary>
        [Fact]
        public void CorruptedBinIsRefusedByUnpack()
        {
            string bin = Pack(CreateMMI("Crc", "0.12.0"));
            byte[] bytes = File.ReadAllBytes(bin);
            bytes[bytes.Length / 2] ^= 0xFF;
            File.WriteAllBytes(bin, bytes);
            string back = Path.Combine(fixture.Work, "Crc_back_" + Guid.NewGuid().ToString("N"));
            string erme;

            Assert.Equal(GigaTouchGlobal.RetCodes.BinToFolder_ExtractModule, PackUnpack.BinToFolder(bin, back, GigaTouchGlobal.ManagedModuleTypes.AllModules, MMISubPackages(), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme));
            Assert.NotEqual("", erme);
            Assert.False(Directory.Exists(Path.Combine(back, PathManager.Main)));
        }

        /// <summary>
        /// Missing sources: no folder to pack, no .bin to unpack, no package to check (the
        /// command line's GetTargetPackageToWorkWith), and a file that is not a .bin.
        /// </summary>
        [Fact]
        public void MissingOrWrongSourcesAreReported()
        {
            string none = Path.Combine(fixture.Work, "none_" + Guid.NewGuid().ToString("N"));
            string text = Path.Combine(fixture.Work, "package_" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(text, "text");
            string erme;
            string basePath;
            ImportExportManager.ImportExportFormat format = ImportExportManager.ImportExportFormat.unknown;

            Assert.Equal(GigaTouchGlobal.RetCodes.NoSourceFolder, PackUnpack.FolderToBin(none, none + ".bin", MMISubPackages(), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme));
            Assert.False(File.Exists(none + ".bin"));
            Assert.Equal(GigaTouchGlobal.RetCodes.NoSourceFolder, PackUnpack.ModulesToBin(none, none + "_export.bin", false, true, GigaTouchGlobal.PackageFormat.MMIPllDb, out erme));
            Assert.Equal(GigaTouchGlobal.RetCodes.NoSourceMMIBinFile, PackUnpack.BinToFolder(none + ".bin", none, GigaTouchGlobal.ManagedModuleTypes.AllModules, MMISubPackages(), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme));
            Assert.False(Directory.Exists(none));
            Assert.Equal(GigaTouchGlobal.RetCodes.PathDoesNotExist, GigaTouchGlobal.GetTargetPackageToWorkWith(none, out basePath, ref format));
            Assert.Equal(GigaTouchGlobal.RetCodes.UnknownFileFormat, GigaTouchGlobal.GetTargetPackageToWorkWith(text, out basePath, ref format));
        }
    }
}
