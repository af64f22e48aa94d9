using System;
using System.IO;
using GigaTouch.GTGlobal;
using Xunit;

namespace GigaTouch.Package.Tests
{
    /// <summary>
    /// The repository and database backups: a folder is zipped to an archive and unpacked again
    /// into a new temporary folder that the restore then moves in place.
    /// </summary>
    public class CompressionTests : IDisposable
    {
        private readonly string work = Path.Combine(Path.GetTempPath(), "GigaTouchPackageTests_" + Guid.NewGuid().ToString("N"));
        private string unzipped = "";

        public void Dispose()
        {
            if (Directory.Exists(work))
                Directory.Delete(work, true);
            if (unzipped != "" && Directory.Exists(unzipped))
                Directory.Delete(unzipped, true);
        }

        [Fact]
        public void BackupArchiveRestoresTheFolder()
        {
            string source = Path.Combine(work, "Repository");
            Directory.CreateDirectory(Path.Combine(source, "Packages"));
            File.WriteAllText(Path.Combine(source, "Map.xml"), "<Map/>");
            File.WriteAllText(Path.Combine(source, "Packages", "P1.xml"), "<P1/>");
            // The silent backup writes its archive under a name without extension.
            string archive = Path.Combine(work, "GT20260101_000000_RepBackup");

            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, Compression.ZipFolder(source, archive));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, Compression.UnzipFolder(archive, out unzipped));

            Assert.NotEqual(source, unzipped);
            Assert.Equal("<Map/>", File.ReadAllText(Path.Combine(unzipped, "Map.xml")));
            Assert.Equal("<P1/>", File.ReadAllText(Path.Combine(unzipped, "Packages", "P1.xml")));
        }

        [Fact]
        public void MissingSourcesAreReported()
        {
            string tmpPath;

            Assert.Equal(GigaTouchGlobal.RetCodes.FolderDoesNotExist, Compression.ZipFolder(Path.Combine(work, "none"), Path.Combine(work, "a.zip")));
            Assert.Equal(GigaTouchGlobal.RetCodes.FileDoesNotExist, Compression.UnzipFolder(Path.Combine(work, "none.zip"), out tmpPath));
            Assert.Equal("", tmpPath);
        }
    }
}
