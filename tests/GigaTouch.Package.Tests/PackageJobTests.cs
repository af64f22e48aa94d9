using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GigaTouch.GTGlobal;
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
            foreach (string xml in new string[] { "MessagesTS.xml", "MessagesVM.xml", "StateMachine.xml", "Selections.xml", "KeySelectionList.xml" })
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
            Assert.Equal(GigaTouchGlobal.RetCodes.NoSourceMMIBinFile, PackUnpack.BinToFolder(none + ".bin", none, GigaTouchGlobal.ManagedModuleTypes.AllModules, MMISubPackages(), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme));
            Assert.False(Directory.Exists(none));
            Assert.Equal(GigaTouchGlobal.RetCodes.PathDoesNotExist, GigaTouchGlobal.GetTargetPackageToWorkWith(none, out basePath, ref format));
            Assert.Equal(GigaTouchGlobal.RetCodes.UnknownFileFormat, GigaTouchGlobal.GetTargetPackageToWorkWith(text, out basePath, ref format));
        }
    }
}
