/*
 * Packs a three-file source tree into a tree module, appends it to a fresh package .bin, then
 * reads the package back through the static listing, a BinEditor instance and extraction, and
 * compares it with the source. Every test gets its own constructor run, so the source tree is
 * rebuilt in a new Guid-named folder and Dispose removes it. MakeBin holds the required order:
 * create the module, create the empty package, then append. Further tests corrupt the file or
 * prepend a bad directive, and check how module selection follows the exclusion and included
 * flags.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using VallaNex;
using VallaNexEnums;
using Xunit;

namespace VallaNex.Tests
{
    /// <summary>
    /// A folder packed into a tree module, put into a .bin, listed and unpacked again, the way the
    /// packaging of GigaTouch goes through BinEditor.
    /// </summary>
    public class BinEditorTests : IDisposable
    {
        private readonly string work;
        private readonly string source;

        public BinEditorTests()
        {
            work = Path.Combine(Path.GetTempPath(), "vn_" + Guid.NewGuid().ToString("N"));
            source = Path.Combine(work, "src");
            Directory.CreateDirectory(Path.Combine(source, "sub", "deeper"));
            File.WriteAllText(Path.Combine(source, "root.txt"), "root file");
            // longer than the 512-byte blocks the archive copies in
            byte[] data = new byte[1500];
            // A fixed seed makes the 1500 bytes the same on every run.
            new Random(7).NextBytes(data);
            File.WriteAllBytes(Path.Combine(source, "sub", "data.bin"), data);
            File.WriteAllText(Path.Combine(source, "sub", "deeper", "leaf.txt"), "second level");
        }

        public void Dispose()
        {
            // Cleanup errors are ignored so that a file still in use can't fail the test.
            try { Directory.Delete(work, true); } catch { }
        }

        /// <summary>
        /// The excluded flag goes to CreateTreeFile and included goes to AppendFile. The Selection
        /// theory shows how the two decide whether the module is selected.
        /// </summary>
        private string MakeBin(bool excluded, bool included)
        {
            string module = Path.Combine(work, "module.bin");
            string bin = Path.Combine(work, "package.bin");
            Assert.Equal(Error.NoError, BinEditor.CreateTreeFile(module, source, "/app/app/Pictures", false, "",
                (byte)MMIModuleSubtype.PicturesArchive, "Pictures 1.2", 0x8D, excluded, true));
            Assert.Equal(Error.NoError, BinEditor.CreateClearFile(bin, true));
            Assert.Equal(Error.NoError, BinEditor.AppendFile(bin, module, false, included));
            return bin;
        }

        private static string[] RelativeFiles(string folder)
        {
            // Strips the folder and its separator from each path, so ".../src/sub/data.bin"
            // becomes "sub/data.bin". Ordinal ordering makes two listings comparable whatever
            // order the file system returns.
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(folder.Length + 1)).OrderBy(f => f, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void TreeModule_PackedListedAndUnpacked_GivesSameFiles()
        {
            string bin = MakeBin(false, true);

            uint count;
            AnalisiFile.ProgDescr[] modules;
            // The static listing must find exactly the one appended module.
            Assert.Equal(Error.NoError, BinEditor.LoadModuleDir(bin, true, out count, out modules));
            Assert.Equal(1u, count);

            BinEditor editor = new BinEditor();
            Assert.Equal(Error.Ok, editor.SetFile(bin));
            Assert.Equal(1u, editor.GetModuleNum());
            bool selected;
            string desc, dest;
            ModuleType type;
            byte subType;
            uint machineCode, slave1, slave2, length;
            byte[] extra;
            // Every parameter given to CreateTreeFile must come back unchanged, and the module
            // must be selected.
            Assert.Equal(Error.Ok, editor.GetModuleParameters(0, out selected, out desc, out type, out subType, out machineCode, out slave1, out slave2, out length, out dest, out extra));
            Assert.Equal("Pictures 1.2", desc);
            Assert.Equal(ModuleType.MMIModule, type);
            Assert.Equal((byte)MMIModuleSubtype.PicturesArchive, subType);
            Assert.Equal(0x8Du, machineCode);
            Assert.Equal("/app/app/Pictures", dest);
            Assert.True(selected);

            string target = Path.Combine(work, "out");
            Assert.Equal(Error.NoError, BinEditor.ExtractTree(target, bin, 0));
            string[] expected = RelativeFiles(source);
            // The three files are root.txt, sub/data.bin and sub/deeper/leaf.txt.
            Assert.Equal(3, expected.Length);
            Assert.Equal(expected, RelativeFiles(target));
            foreach (string file in expected)
                Assert.Equal(File.ReadAllBytes(Path.Combine(source, file)), File.ReadAllBytes(Path.Combine(target, file)));
        }

        [Fact]
        public void ExtractModule_GivesBackTheAppendedModule()
        {
            string bin = MakeBin(false, false);
            string extracted = Path.Combine(work, "extracted.bin");

            Assert.Equal(Error.NoError, BinEditor.ExtractModule(extracted, bin, 0, true));

            // Extracting module 0 must give back the module file byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(work, "module.bin")), File.ReadAllBytes(extracted));
        }

        [Fact]
        public void CorruptedByte_IsRefusedByCrcCheckOnly()
        {
            string bin = MakeBin(false, true);
            byte[] bytes = File.ReadAllBytes(bin);
            // Flips the lowest bit of the middle byte.
            bytes[bytes.Length / 2] ^= 0x01;
            File.WriteAllBytes(bin, bytes);

            Assert.Equal(Error.FileCrc, new BinEditor().SetFile(bin));
            uint count;
            AnalisiFile.ProgDescr[] modules;
            // With its second argument false, the listing still succeeds on the corrupted file,
            // while SetFile refuses it with FileCrc.
            Assert.Equal(Error.NoError, BinEditor.LoadModuleDir(bin, false, out count, out modules));
        }

        [Fact]
        public void UnknownDirectiveShorterThanItsOwnBytes_IsRefusedAsMalformed()
        {
            string bin = MakeBin(false, true);
            // an unknown command whose total length 0 is below its own 8 directive bytes
            byte[] directive = { 0xff, 0xff, 0xff, 0xff, 0x00, 0x10, 0x00, 0x00 };
            File.WriteAllBytes(bin, directive.Concat(File.ReadAllBytes(bin)).ToArray());

            uint count;
            AnalisiFile.ProgDescr[] modules;
            Error result = Error.NoError;
            // The scan runs on a task with a 10-second limit, so a scan that never ends fails the
            // test instead of hanging it.
            Assert.True(Task.Run(() => result = BinEditor.LoadModuleDir(bin, false, out count, out modules)).Wait(10000), "the scan doesn't end");
            Assert.Equal(Error.FileCrc, result);
        }

        [Theory]
        [InlineData(true, false, false)]
        [InlineData(true, true, true)]
        [InlineData(false, false, true)]
        public void Selection_FollowsExclusionAndIncludedWins(bool excluded, bool included, bool expectedSelected)
        {
            // Cases: an excluded module that is not included is not selected; included wins over
            // exclusion; a module that is not excluded is selected.
            BinEditor editor = new BinEditor();
            Assert.Equal(Error.Ok, editor.SetFile(MakeBin(excluded, included)));
            bool selected;
            string desc, dest;
            ModuleType type;
            byte subType;
            uint machineCode, slave1, slave2, length;
            byte[] extra;
            editor.GetModuleParameters(0, out selected, out desc, out type, out subType, out machineCode, out slave1, out slave2, out length, out dest, out extra);

            Assert.Equal(expectedSelected, selected);
        }

        [Fact]
        public void TreeBin_IsNotALibrary()
        {
            LibDir.Type libType;

            // A package holding a tree module must be rejected as BadModule, with the library type
            // left Unknown.
            Assert.Equal(Error.BadModule, LibDir.GetLibraryType(MakeBin(false, true), true, out libType));
            Assert.Equal(LibDir.Type.Unknown, libType);
        }
    }
}
