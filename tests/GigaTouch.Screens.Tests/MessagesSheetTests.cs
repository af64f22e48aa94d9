using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using GigaTouch.Editors;
using GigaTouch.GTGlobal;
using GigaTouch.Package;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace GigaTouch.Screens.Tests
{
    /// <summary>
    /// The messages editor of an MMI package exports its messages as an Excel sheet or a csv text
    /// file, and the program's import reads that file back into the editor. Its text cells keep
    /// the format placeholders of a message through the user's edits.
    /// </summary>
    [Collection("Program")]
    public class MessagesSheetTests
    {
        /// <summary>
        /// An MMI package in the repository, packed by the program from the smallest MMI folder
        /// it takes (its default module folders and structure, GenerateBinModules) with two
        /// languages and two messages (or the given ones), and the given further globals and state
        /// machine. Returns the package's folder in the repository.
        /// </summary>
        internal static string CreatePackage(string pWork, string pMessages = null, string pGlobals = "", string pStateMachine = "<Body/>")
        {
            string mmi = pWork + "\\MMI";
            string settings = mmi + "\\" + PathManager.Settings;
            PackageStructure binStructure = null;
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PackUnpack.GenerateBinModules(mmi, new FlexibleVersion("0.12.0"), null, "1A", "", false, null, null, null, null, ref binStructure));
            foreach (PackageStructure_Module module in binStructure.Body.Modules.Modules)
                Directory.CreateDirectory(mmi + "\\" + module.Destination_Win);
            Directory.CreateDirectory(mmi + "\\" + PathManager.SimpleFonts + "\\Trolltech\\Qt-target-version\\lib\\fonts");
            Directory.CreateDirectory(mmi + "\\" + PathManager.Pictures);
            binStructure.FilePath = mmi;
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, binStructure.Save());

            File.WriteAllText(settings + "\\Global.xml", "<Body><Globals><Global Name=\"MMIStructureVersion\" Default=\"0.12.0\"/><Global Name=\"MachineType\" Default=\"1A\"/>" + pGlobals + "</Globals>" +
                "<Languages><Language Id=\"0\" Description=\"English\"/><Language Id=\"1\" Description=\"Italiano\"/></Languages></Body>");
            File.WriteAllText(settings + "\\MessagesVM.xml", "<Body><Messages>" + (pMessages ??
                "<Message Id=\"1\" MessageGroup=\"Drinks\"><MessageText LanguageId=\"0\" Text=\"Coffee\"/><MessageText LanguageId=\"1\" Text=\"Caffè\"/></Message>" +
                "<Message Id=\"2\" MessageGroup=\"Drinks\"><MessageText LanguageId=\"0\" Text=\"Tea\"/></Message>") + "</Messages></Body>");
            foreach (string xml in new string[] { "MessagesTS.xml", "Selections.xml", "KeySelectionList.xml" })
                File.WriteAllText(settings + "\\" + xml, "<Body/>");
            File.WriteAllText(settings + "\\StateMachine.xml", pStateMachine);
            foreach (string file in new string[] { "application", "StartApplication", "Splash", "SplashApplication" })
                File.WriteAllText(mmi + "\\" + PathManager.App + "\\" + file, file);
            File.WriteAllBytes(mmi + "\\" + PathManager.Pictures + "\\Logo.png", new byte[] { 0x89, 0x50, 0x4E, 0x47, 0, 1, 2, 3 });

            string name = Path.GetFileName(pWork);
            string package = PathManager.RepositoryPath + "\\" + name;
            string erme;
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PackUnpack.FolderToBin(mmi, package + "\\" + name + "_SettingsMMI.bin", MMISubPackages(), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme));
            return package;
        }

        private static SubPackages MMISubPackages()
        {
            SubPackages subPackages = new SubPackages(false);
            subPackages.MMI = true;
            subPackages.Playlist = true;
            return subPackages;
        }

        [Theory]
        [InlineData(ImportExportManager.ImportExportFormat.xls, new byte[] { 0xD0, 0xCF, 0x11, 0xE0 })]
        [InlineData(ImportExportManager.ImportExportFormat.xlsx, new byte[] { 0x50, 0x4B, 0x03, 0x04 })]
        [InlineData(ImportExportManager.ImportExportFormat.txt, new byte[] { 0xEF, 0xBB, 0xBF, 0x22 })]
        public void ExportedSheetIsReadBackByTheImport(ImportExportManager.ImportExportFormat pFormat, byte[] pSignature)
        {
            string work = Path.Combine(Path.GetTempPath(), "Messages_" + Guid.NewGuid().ToString("N"));
            string mmi = CreatePackage(work);
            Form form = new Form();
            try
            {
                editorMessages editor = OpenEditor(mmi, form);
                UltraGrid grid = ProgramFixture.Find<UltraGrid>(editor);
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal("Coffee", grid.Rows[0].Cells["0"].Value);

                // The languages the user ticks in the language chooser before the export.
                foreach (GigaTouch.XmlConversion.XmlCommon_Language language in GigaTouchGlobal.CurrentPackage.Languages.Languages)
                    language.Visible = true;
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, editor.Export("texts", work, pFormat));
                string file = work + "/texts." + ImportExportManager.GetFileFormatNameFromFormat(pFormat);
                byte[] head = new byte[4];
                using (FileStream stream = File.OpenRead(file))
                    stream.Read(head, 0, 4);
                Assert.Equal(pSignature, head);

                // The user changes a text, then imports the sheet as the MMI editor does.
                grid.Rows[1].Cells["0"].Value = "Milk";
                List<List<string>> content;
                List<string> warnings;
                if (pFormat == ImportExportManager.ImportExportFormat.txt)
                {
                    Assert.Equal(GigaTouchGlobal.RetCodes.Ok, ImportExportManager.ImportFromCsv(file, out content));
                    Assert.Equal(GigaTouchGlobal.RetCodes.Ok, editor.ImportFromCsv(content, out warnings));
                }
                else
                {
                    Assert.Equal(GigaTouchGlobal.RetCodes.Ok, ImportExportManager.ImportFromXls(file, out content));
                    Assert.Equal(GigaTouchGlobal.RetCodes.Ok, pFormat == ImportExportManager.ImportExportFormat.xls ? editor.ImportFromXls(content, out warnings) : editor.ImportFromXlsx(content, out warnings));
                }
                Assert.Equal("Tea", grid.Rows[1].Cells["0"].Value);
                Assert.Equal(true, grid.Rows[1].Cells["Edited"].Value);
                Assert.Equal("Caffè", grid.Rows[0].Cells["1"].Value);
            }
            finally
            {
                form.Dispose();
                GigaTouchGlobal.CurrentPackage = null;
                Directory.Delete(mmi.Replace('\\', '/'), true);
                Directory.Delete(work, true);
            }
        }

        /// <summary>
        /// Opens the package for the MMI editor as the repository browser does (its settings: the
        /// MMI sub-package).
        /// </summary>
        internal static void OpenPackage(string pPackage)
        {
            GigaTouch.Package.Package package = new GigaTouch.Package.Package(pPackage, PathManager.RepositoryPath, TemporaryFilesManager.TempPath.TrimEnd('\\'));
            List<string> errors;
            bool solved, globalsEdited, flash, sd, hdd, usb;
            SubPackages mmiOnly = new SubPackages(false);
            mmiOnly.MMI = true;
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, package.Open(mmiOnly, true, out errors, out solved, out globalsEdited, out flash, out sd, out hdd, out usb));
            GigaTouchGlobal.CurrentPackage = package;
        }

        /// <summary>Opens the package and shows its messages editor on pForm.</summary>
        private static editorMessages OpenEditor(string pPackage, Form pForm)
        {
            OpenPackage(pPackage);
            editorMessages editor = new editorMessages();
            editor.Dock = DockStyle.Fill;
            pForm.Controls.Add(editor);
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, editor.Init());
            pForm.Show();
            ProgramFixture.Pump();
            return editor;
        }

        /// <summary>
        /// The user clicks a text cell (a click on a cell that is not the current one only makes it
        /// current; the next starts its edit), types pText and leaves the cell.
        /// </summary>
        private static void Type(UltraGrid pGrid, UltraGridCell pCell, string pText)
        {
            System.Drawing.Rectangle rect = pCell.GetUIElement().Rect;
            ProgramFixture.Click(pGrid, new System.Drawing.Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
            if (!pGrid.IsCurrentCellInEditMode)
                ProgramFixture.Click(pGrid, new System.Drawing.Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
            Assert.True(pGrid.IsCurrentCellInEditMode);
            pGrid.EditingControl.Text = pText;
            pGrid.EndEdit();
            ProgramFixture.Pump();
        }

        [Fact]
        public void ImportOfASheetWithATextIdIsNotOk()
        {
            string work = Path.Combine(Path.GetTempPath(), "Messages_" + Guid.NewGuid().ToString("N"));
            string mmi = CreatePackage(work);
            Form form = new Form();
            try
            {
                editorMessages editor = OpenEditor(mmi, form);
                foreach (GigaTouch.XmlConversion.XmlCommon_Language language in GigaTouchGlobal.CurrentPackage.Languages.Languages)
                    language.Visible = true;
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, editor.Export("texts", work, ImportExportManager.ImportExportFormat.txt));
                List<List<string>> content;
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, ImportExportManager.ImportFromCsv(work + "/texts.txt", out content));

                // The sheet's first message has the id "one" instead of a number.
                content[2][content[1].IndexOf("Id")] = "one";
                List<string> warnings;
                Assert.NotEqual(GigaTouchGlobal.RetCodes.Ok, editor.ImportFromCsv(content, out warnings));
            }
            finally
            {
                form.Dispose();
                GigaTouchGlobal.CurrentPackage = null;
                Directory.Delete(mmi.Replace('\\', '/'), true);
                Directory.Delete(work, true);
            }
        }

        [Fact]
        public void EditsKeepTheFormatPlaceholdersOfTheTexts()
        {
            string work = Path.Combine(Path.GetTempPath(), "Messages_" + Guid.NewGuid().ToString("N"));
            string mmi = CreatePackage(work,
                "<Message Id=\"1\" MessageGroup=\"Drinks\"><MessageText LanguageId=\"0\" Text=\"%d cups\"/><MessageText LanguageId=\"1\" Text=\"100%% caffè\"/></Message>");
            Form form = new Form();
            try
            {
                OpenEditor(mmi, form);
                UltraGrid grid = ProgramFixture.Find<UltraGrid>(form);

                // The placeholder of the first language's text is kept: an edit that drops it is undone.
                Type(grid, grid.Rows[0].Cells["0"], "cups");
                Assert.Equal("%d cups", grid.Rows[0].Cells["0"].Value);

                // A text with a literal "%%" takes an edit that keeps it.
                Type(grid, grid.Rows[0].Cells["1"], "100%% tè");
                Assert.Equal("100%% tè", grid.Rows[0].Cells["1"].Value);
            }
            finally
            {
                form.Dispose();
                GigaTouchGlobal.CurrentPackage = null;
                Directory.Delete(mmi.Replace('\\', '/'), true);
                Directory.Delete(work, true);
            }
        }

        /// <summary>
        /// A csv text file whose last line has no line break, as a text editor may save it: the
        /// MMI editor's import reads its last row too.
        /// </summary>
        [Fact]
        public void CsvWithoutAFinalLineBreakKeepsItsLastRow()
        {
            string separator = (string)ProgramFixture.GetMember(ProgramFixture.GetMember(null, "UserConfig"), "CsvSeparator");
            string file = Path.Combine(Path.GetTempPath(), "texts_" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "Drinks" + separator + "1" + separator + "Coffee\r\nDrinks" + separator + "2" + separator + "Tea");
            try
            {
                List<List<string>> content;
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, ImportExportManager.ImportFromCsv(file, out content));
                Assert.Equal(2, content.Count);
                Assert.Equal(new List<string> { "Drinks", "2", "Tea" }, content[1]);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
