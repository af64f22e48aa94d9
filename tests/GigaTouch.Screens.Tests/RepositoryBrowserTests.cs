/*
 * Drives the main window's repository browser. Each test opens the window with OpenMain and closes
 * it with CloseMain in its finally block, because the grid and the ribbon are reached through the
 * static frmMain.fCollection. The user's actions are played either as clicks on the grid and
 * ribbon (ClickRow, RibbonButton, AddFolder) or as private browser methods called by reflection.
 * Package tests first build a real .bin with CreateDatabasePackage, then import it with
 * ImportAndClick or ImportOldPackage. Popups that the program waits on are answered by an
 * Application.Idle or timer handler, which each test hooks before the call and unhooks afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GigaTouch.GTGlobal;
using GigaTouch.Package;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace GigaTouch.Screens.Tests
{
    /// <summary>
    /// The main window opens on the repository browser: its grid shows the repository's rows,
    /// a ribbon tool clicked by the user runs the browser's command, and a row the user clicks
    /// decides which ribbon groups are shown; a name emptied in its cell is refused; a duplicated
    /// folder gets its own children; the collection backup is restored; a package's database is
    /// synchronised with the local one; a cancelled export leaves the package's .bin; a package
    /// of an older MMI version is upgraded on import.
    /// </summary>
    [Collection("Program")]
    public class RepositoryBrowserTests
    {
        /// <summary>
        /// Walks the control tree depth first and adds every ToolStrip to pStrips, including strips
        /// nested inside another strip. It returns the same list it was given, so a caller can pass
        /// in a new list and use the result directly.
        /// </summary>
        private static List<ToolStrip> Strips(Control pParent, List<ToolStrip> pStrips)
        {
            foreach (Control child in pParent.Controls)
            {
                if (child is ToolStrip strip)
                    pStrips.Add(strip);
                Strips(child, pStrips);
            }
            return pStrips;
        }

        /// <summary>The ribbon button the user sees for a tool.</summary>
        internal static ToolStripItem RibbonButton(Form pForm, UltraToolbarsManager pManager, string pKey)
        {
            // The tool is identified by its caption, not its key. The first item on any ToolStrip
            // of the form whose Text equals that caption is taken, so two tools with the same
            // caption would resolve to whichever comes first.
            string caption = pManager.Tools[pKey].SharedProps.Caption;
            // Collects every item text passed over, separated by bars (for example "|Add
            // folder|Duplicate"), so the failure message lists what the ribbon actually showed.
            string shown = "";
            foreach (ToolStrip strip in Strips(pForm, new List<ToolStrip>()))
                foreach (ToolStripItem item in strip.Items)
                {
                    if (item.Text == caption)
                        return item;
                    shown += "|" + item.Text;
                }
            // Assert.Fail throws, so the return below is there only for the compiler.
            Assert.Fail("no ribbon button " + caption + " among " + shown);
            return null;
        }

        /// <summary>Clicks the displayed grid row that shows pText.</summary>
        private static void ClickRow(UltraGrid pGrid, string pText)
        {
            // Scans the rows, then the columns, by index and stops at the first visible cell whose
            // formatted value equals pText. Equals(object, object) also covers a null formatted
            // value. A hidden column that shows the same text is skipped.
            for (int r = 0; r < pGrid.RowCount; r++)
                for (int c = 0; c < pGrid.ColumnCount; c++)
                    if (pGrid.Columns[c].Visible && Equals(pGrid[c, r].FormattedValue, pText))
                    {
                        // The rectangle is in the grid's client coordinates, which are the
                        // coordinates that ProgramFixture.Click expects.
                        Rectangle cell = pGrid.GetCellDisplayRectangle(c, r, false);
                        // Clicks the centre of the cell. For example, a cell at (100, 40) of 80 by
                        // 20 pixels is clicked at (140, 50). Click pumps messages afterwards, so
                        // the row is active once this returns.
                        ProgramFixture.Click(pGrid, new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
                        return;
                    }
            Assert.Fail("no row shows " + pText);
        }

        /// <summary>The main window as Program opens it, on the repository browser.</summary>
        internal static frmMain OpenMain()
        {
            // Turned off in the global configuration before the window is created, so it is set
            // before Init reads the configuration.
            ProgramFixture.SetMember(ProgramFixture.GetMember(null, "GlobalConfig"), "ShowCompatibilityForm", false);
            frmMain main = new frmMain();
            // Stores the window in Program's fMain, so program code that reaches the main window
            // through Program finds this one.
            ProgramFixture.SetMember(null, "fMain", main);
            // Init must succeed before Show; the tests below assume the collection form and its
            // grid exist afterwards.
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, main.Init());
            main.Show();
            // The collection form is static and is shown on its own. The pump then lets layout
            // run, so grid cells have display rectangles before any row is clicked.
            frmMain.fCollection.Show();
            ProgramFixture.Pump();
            return main;
        }

        internal static void CloseMain(frmMain pMain)
        {
            // Clearing the static form references after disposing keeps the next test from
            // reaching this test's disposed forms.
            pMain.Dispose();
            frmMain.fCollection = null;
            frmMain.fDatabaseEditor = null;
        }

        /// <summary>Clicks the structure row and the ribbon's Add folder: the new folder's row, its name in edit.</summary>
        private static UltraGridRow AddFolder(frmMain pMain, UltraGrid pGrid)
        {
            // The structure root is always the grid's first row; it is clicked by its shown name
            // so that the ribbon shows the Structure group holding Add folder.
            ClickRow(pGrid, (string)pGrid.Rows[0].Cells["ShownName"].Value);
            RibbonButton(pMain, pMain.MyToolBarManager, "cmdName_AddFolder").PerformClick();
            ProgramFixture.Pump();
            // After the add, the active row is the new folder with its name still in edit. Callers
            // either edit that name or call CancelEdit, which keeps the name the folder was
            // created with.
            return pGrid.ActiveRow;
        }

        /// <summary>
        /// The root row is the Structure row, and clicking it shows the Structure ribbon group. Add
        /// folder then creates the first child row, and clicking that folder switches the ribbon to
        /// the Folder group and hides the Structure group.
        /// </summary>
        [Fact]
        public void AddFolderToolAddsARowAndClickedRowsChooseTheRibbonGroups()
        {
            frmMain main = OpenMain();
            try
            {
                UltraGrid grid = ProgramFixture.Find<UltraGrid>(frmMain.fCollection);
                Assert.NotNull(grid);
                Assert.Equal(GigaTouchGlobal.ArchiveObject.Structure, (GigaTouchGlobal.ArchiveObject)grid.Rows[0].Cells["Type"].Value);
                string root = (string)grid.Rows[0].Cells["ShownName"].Value;

                UltraToolbarsManager ribbon = main.MyToolBarManager;
                ClickRow(grid, root);
                Assert.True(ribbon.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Structure"].Visible);
                RibbonButton(main, ribbon, "cmdName_AddFolder").PerformClick();
                ProgramFixture.Pump();

                // The new folder is the first row of the root's first child band, because a
                // freshly opened repository has no other folders under the root.
                UltraGridRow folder = grid.Rows[0].ChildBands[0].Rows[0];
                // Type holds a GigaTouchGlobal.ArchiveObject, which tells the folder row apart
                // from the structure row.
                Assert.Equal(GigaTouchGlobal.ArchiveObject.Folder, (GigaTouchGlobal.ArchiveObject)folder.Cells["Type"].Value);
                ClickRow(grid, (string)folder.Cells["ShownName"].Value);
                // Assert.Same checks that the click made this exact row object active, not just a
                // row with the same name.
                Assert.Same(folder, grid.ActiveRow);
                Assert.True(ribbon.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Folder"].Visible);
                Assert.False(ribbon.Ribbon.Tabs["tabName_Archive"].Groups["grpName_Structure"].Visible);
            }
            finally
            {
                CloseMain(main);
            }
        }

        [Fact]
        public void EmptiedNameOfANewFolderIsRefusedAndLeavesRepositoryAndRow()
        {
            frmMain main = OpenMain();
            try
            {
                UltraGrid grid = ProgramFixture.Find<UltraGrid>(frmMain.fCollection);
                UltraGridRow folder = AddFolder(main, grid);
                string name = (string)folder.Cells["ShownName"].Value;
                string repository = GigaTouch.GTGlobal.PathManager.RepositoryPath;
                // The add has already created the folder on disk under the repository, named after
                // its shown name.
                Assert.True(Directory.Exists(Path.Combine(repository, name)));

                // The user empties the name in its cell and confirms it with Enter, then closes
                // the problem popup that tells of the refused name.
                bool problemShown = false;
                // A Windows Forms timer ticks on the UI thread, including inside the modal loop of
                // the problem popup. There it closes the first modal form it finds and records
                // that one was shown.
                Timer reader = new Timer { Interval = 100 };
                reader.Tick += (sender, e) =>
                {
                    foreach (Form popup in Application.OpenForms)
                        if (popup.Modal)
                        {
                            problemShown = true;
                            popup.Close();
                            return;
                        }
                };
                reader.Start();
                // AddFolder leaves the name cell in edit, so the editing control holds the name
                // being typed.
                Assert.True(grid.IsCurrentCellInEditMode);
                grid.EditingControl.Text = "";
                // Committing the empty text makes the program refuse the name and show a modal
                // problem popup; the pump lets the timer tick while that popup is up.
                grid.EndEdit();
                ProgramFixture.Pump();
                // Disposed before the asserts, so it stops closing modal forms in later tests.
                reader.Dispose();

                Assert.True(problemShown);

                // The refused rename changes nothing: the folder keeps its directory, its quoted
                // name in RepositoryMap2.xml, and its cell value.
                Assert.True(Directory.Exists(Path.Combine(repository, name)));
                Assert.Contains("\"" + name + "\"", File.ReadAllText(Path.Combine(repository, "RepositoryMap2.xml")));
                Assert.Equal(name, folder.Cells["ShownName"].Value);
            }
            finally
            {
                CloseMain(main);
            }
        }

        [Fact]
        public void DuplicateOfAFolderGivesTheCopyItsOwnChildAndLeavesTheSourcesChild()
        {
            frmMain main = OpenMain();
            try
            {
                UltraGrid grid = ProgramFixture.Find<UltraGrid>(frmMain.fCollection);
                string name = (string)AddFolder(main, grid).Cells["ShownName"].Value;
                // CancelEdit ends the name edit without change, so the folder keeps its created
                // name, which the later clicks look up.
                grid.CancelEdit();
                ClickRow(grid, name);
                RibbonButton(main, main.MyToolBarManager, "cmdName_AddFolder").PerformClick();
                ProgramFixture.Pump();
                // The active row is now the child folder added under the folder; its name is
                // checked for in both copies.
                string child = (string)grid.ActiveRow.Cells["ShownName"].Value;
                grid.CancelEdit();

                // The user duplicates the folder and keeps the name the copy is opened with.
                ClickRow(grid, name);
                // Duplicates the clicked folder. The copy becomes the active row, opened with a
                // name in edit that CancelEdit keeps.
                RibbonButton(main, main.MyToolBarManager, "cmdName_Duplicate").PerformClick();
                ProgramFixture.Pump();
                string copy = (string)grid.ActiveRow.Cells["ShownName"].Value;
                grid.CancelEdit();

                string repository = GigaTouch.GTGlobal.PathManager.RepositoryPath;
                string map = File.ReadAllText(Path.Combine(repository, "RepositoryMap2.xml"));
                // With folder "A", child "B" and copy "C", the map must hold Name="B"
                // RelativePath="A" and also Name="B" RelativePath="C": the copy's child is a
                // separate node, not the source's child moved.
                Assert.Contains("Name=\"" + child + "\" RelativePath=\"" + name + "\"", map);
                Assert.Contains("Name=\"" + child + "\" RelativePath=\"" + copy + "\"", map);
                Assert.True(Directory.Exists(Path.Combine(repository, name, child)));
                Assert.True(Directory.Exists(Path.Combine(repository, copy, child)));
            }
            finally
            {
                CloseMain(main);
            }
        }

        /// <summary>
        /// A folder dragged in the browser and dropped on another folder: the drop gets what the
        /// drag of its row hands over (the folder's path, marked as dragged from the repository),
        /// and the folder moves under the target with its description, on disk and in the map.
        /// </summary>
        [Fact]
        public void DropOfADraggedFolderOnAnotherMovesItUnderTheTarget()
        {
            frmMain main = OpenMain();
            // Closes every modal form on each Idle pass, answering any popup the drop raises. It
            // is hooked only just before the drag methods are called.
            EventHandler user = (s, e) =>
            {
                foreach (Form popup in Application.OpenForms.OfType<Form>().Where(f => f.Modal).ToList())
                    popup.Close();
            };
            try
            {
                UltraGrid grid = ProgramFixture.Find<UltraGrid>(frmMain.fCollection);
                // Both folders are added under the structure root, so the target and the dragged
                // folder are siblings before the drop.
                RepositoryNode target = (RepositoryNode)AddFolder(main, grid).Cells["RepositoryNode"].Value;
                grid.CancelEdit();
                RepositoryNode dragged = (RepositoryNode)AddFolder(main, grid).Cells["RepositoryNode"].Value;
                grid.CancelEdit();
                string name = dragged.Name;
                // The description is set on the node in memory; the map assert below shows that it
                // travels with the move.
                dragged.Description = "Moved";

                // The state the drag of the row leaves for the drop, and the row under the cursor.
                object browser = ProgramFixture.GetMember(frmMain.fCollection, "grdMMIs");
                // These two fields are the state that starting a drag of a row leaves in the
                // browser. They are set directly because no real drag is started.
                ProgramFixture.SetMember(browser, "formOperation", GigaTouchGlobal.FormOperation.Drag);
                ProgramFixture.SetMember(browser, "dragOrigin", GigaTouchGlobal.DragOrigin.publicOrigin);
                // The drop data is a file-drop list with one path, the dragged folder's
                // AbsolutePath plus its name, passed through GigaTouchGlobal.LockDraggedItem just
                // as the browser's own drag hands it over.
                DataObject data = new DataObject(DataFormats.FileDrop, new[] { GigaTouchGlobal.LockDraggedItem(dragged.AbsolutePath + "\\" + name) });
                // Key state 1, at point (0, 0), with Copy allowed and no effect yet; the same
                // arguments object goes to DragEnter and then to DragDrop.
                DragEventArgs drop = new DragEventArgs(data, 1, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
                Application.Idle += user;
                // DragEnter runs first, as in a real drag. The target node is set after it and
                // before DragDrop, standing in for the row under the cursor that a real drag over
                // the grid would give.
                browser.GetType().GetMethod("grdPackages_DragEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(browser, new object[] { grid, drop });
                ProgramFixture.SetMember(browser, "dragTargetNode", target);
                browser.GetType().GetMethod("grdPackages_DragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(browser, new object[] { grid, drop });

                string repository = GigaTouch.GTGlobal.PathManager.RepositoryPath;
                // The folder's directory now sits under the target's directory and is gone from
                // the root.
                Assert.True(Directory.Exists(Path.Combine(repository, target.Name, name)));
                Assert.False(Directory.Exists(Path.Combine(repository, name)));
                // The map entry keeps the folder's name and description, with its RelativePath now
                // set to the target's name.
                Assert.Contains("Name=\"" + name + "\" RelativePath=\"" + target.Name + "\" Description=\"Moved\"", File.ReadAllText(Path.Combine(repository, "RepositoryMap2.xml")));
            }
            finally
            {
                // Unhooked before CloseMain, so closing the window does not run the handler.
                Application.Idle -= user;
                CloseMain(main);
            }
        }

        [Fact]
        public void CollectionBackupIsRestoredOverTheChangedRepository()
        {
            // A dedicated folder for backups, deleted in finally. Assert.Single below requires the
            // folder to hold only this test's backup.
            string backups = Path.Combine(Path.GetTempPath(), "Backups");
            Directory.CreateDirectory(backups);
            // Set in the user configuration before the window opens, so the silent backup writes
            // into this folder.
            ProgramFixture.SetMember(ProgramFixture.GetMember(null, "UserConfig"), "LastRepositoryBackupFolder", backups);
            frmMain main = OpenMain();
            try
            {
                UltraGrid grid = ProgramFixture.Find<UltraGrid>(frmMain.fCollection);
                string name = (string)AddFolder(main, grid).Cells["ShownName"].Value;
                grid.CancelEdit();
                string repository = GigaTouch.GTGlobal.PathManager.RepositoryPath;
                // The map as it stands before the backup, compared in full after the restore.
                string map = File.ReadAllText(Path.Combine(repository, "RepositoryMap2.xml"));
                object browser = ProgramFixture.GetMember(frmMain.fCollection, "grdMMIs");

                // The silent backup the program makes, into the last backup folder chosen.
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, browser.GetType().GetMethod("BackupCollection", new[] { typeof(bool) }).Invoke(browser, new object[] { true }));
                // The backup must have produced exactly one file, which is then the file to
                // restore from.
                string backup = Assert.Single(Directory.GetFiles(backups));

                // A folder added into it after the backup is gone once the backup is restored,
                // on disk, in the map and in the browser.
                ClickRow(grid, name);
                RibbonButton(main, main.MyToolBarManager, "cmdName_AddFolder").PerformClick();
                ProgramFixture.Pump();
                // The full path of a second-level folder created after the backup; it must
                // disappear when the backup is restored.
                string added = Path.Combine(repository, name, (string)grid.ActiveRow.Cells["ShownName"].Value);
                grid.CancelEdit();
                Assert.True(Directory.Exists(added));
                // Restores from the backup file's path, over the repository that now contains the
                // extra folder.
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, browser.GetType().GetMethod("RestoreCollection", new[] { typeof(string) }).Invoke(browser, new object[] { backup }));

                Assert.False(Directory.Exists(added));
                Assert.Equal(map, File.ReadAllText(Path.Combine(repository, "RepositoryMap2.xml")));
                // Back in the browser, the root again has one child folder, the one from before
                // the backup, and that folder has no rows under it (its child bands are either
                // null or empty).
                UltraGridRow folder = Assert.Single(grid.Rows[0].ChildBands[0].Rows);
                Assert.Equal(name, folder.Cells["ShownName"].Value);
                Assert.True(folder.ChildBands == null || folder.ChildBands[0].Rows.Count == 0);
            }
            finally
            {
                // The window is closed before the backup folder is deleted.
                CloseMain(main);
                Directory.Delete(backups, true);
            }
        }

        /// <summary>
        /// The import the browser makes of a .bin the user chose, into a new repository folder
        /// named pName, then the click on its row. Gives back pName.
        /// </summary>
        internal static string ImportAndClick(object pBrowser, string pBin, string pName)
        {
            // Arguments in the order ImportPackageFromUnpackedTemp takes them: the .bin, its
            // format, the destination folder under the repository, two flags, and the node name.
            // ImportOldPackage passes false in the first flag position instead of true.
            object[] import = { pBin, ImportExportManager.ImportExportFormat.bin, PathManager.RepositoryPath + "\\" + pName, true, false, pName };
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, pBrowser.GetType().GetMethod("ImportPackageFromUnpackedTemp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pBrowser, import));
            // Clicking the imported row makes it the browser's lastSelectedRow, which the export
            // test hands to ExportPackageToFileSystem.
            ClickRow(ProgramFixture.Find<UltraGrid>(frmMain.fCollection), pName);
            return pName;
        }

        /// <summary>
        /// A package .bin packed by the program from the smallest MMI folder it takes with a
        /// database: the default product and category (Id 0) and one product only in the package,
        /// with its selection and info pictures; the template promotion (Id 0) with its name,
        /// picture, prices and price lines, and the time bands 0-9.
        /// </summary>
        internal static string CreateDatabasePackage(string pWork)
        {
            // The MMI folder is pWork\Tea, and the finished package is written beside it as
            // pWork\Tea.bin.
            string mmi = pWork + "\\Tea";
            PackageStructure binStructure = null;
            // Fills binStructure, passed in as null through ref, with the modules for MMI version
            // 0.12.0 and machine type "1A"; those values match Global.xml below.
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PackUnpack.GenerateBinModules(mmi, new FlexibleVersion("0.12.0"), null, "1A", "", false, null, null, null, null, ref binStructure));
            // The database modules added on top of the generated ones, each mapped to the package
            // folder that holds its files.
            Dictionary<VallaNexEnums.MMIModuleSubtype, string> modules = new Dictionary<VallaNexEnums.MMIModuleSubtype, string>
            {
                { VallaNexEnums.MMIModuleSubtype.DatabaseStructure, PathManager.Settings },
                { VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive, PathManager.ProductInfoPictures },
                { VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive, PathManager.ProductSelectionPictures },
                { VallaNexEnums.MMIModuleSubtype.ProductsSettings, PathManager.Products },
                { VallaNexEnums.MMIModuleSubtype.CategoriesSettings, PathManager.Categories },
                { VallaNexEnums.MMIModuleSubtype.PromotionsArchive, PathManager.PromotionPictures },
                { VallaNexEnums.MMIModuleSubtype.PromotionsSettings, PathManager.Promotions },
                { VallaNexEnums.MMIModuleSubtype.PlanogramsArchive, PathManager.Planograms },
            };
            // Each module is added with Id -1 and machine type "1A".
            foreach (KeyValuePair<VallaNexEnums.MMIModuleSubtype, string> module in modules)
                binStructure.AddModule(new PackageStructure_Module(-1, module.Key.ToString(), module.Value, "", VallaNex.ModuleType.MMIModule, module.Key, -1, "1A", false));
            // Creates a folder for the destination of every module in the structure, including
            // those GenerateBinModules put there, so that even modules without files have their
            // folder.
            foreach (PackageStructure_Module module in binStructure.Body.Modules.Modules)
                Directory.CreateDirectory(mmi + "\\" + module.Destination_Win);
            Directory.CreateDirectory(mmi + "\\" + PathManager.SimpleFonts + "\\Trolltech\\Qt-target-version\\lib\\fonts");
            // The structure is saved into the MMI folder itself, where FolderToBin reads it back.
            binStructure.FilePath = mmi;
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, binStructure.Save());
            // Maps each relative path to its content. The ids are connected: product Id 1 takes
            // name message 10000 + 1 = 10001, selection picture 10000 + 1 = 10001, and info
            // picture 10500 + 1 = 10501. Promotion price i starts at 21000 + i * 50 (21050 to
            // 21600 for i from 1 to 12) and price line i at 22000 + i * 50 (22050 to 22250), and
            // the price files repeat these same ids.
            Dictionary<string, string> files = new Dictionary<string, string>
            {
                { PathManager.Settings + "\\Global.xml", "<Body><Globals><Global Name=\"MMIStructureVersion\" Default=\"0.12.0\"/><Global Name=\"MachineType\" Default=\"1A\"/></Globals></Body>" },
                { PathManager.Products + "\\Products.xml", "<Products StructureVersion=\"0.1.0\" MachineType=\"1A\" NamesFirstId=\"10000\" SelectionPicturesFirstId=\"10000\" InfoPicturesFirstId=\"10500\"><Product Id=\"0\" Code=\"000000\"/><Product Id=\"1\" Code=\"222222\"/></Products>" },
                { PathManager.Products + "\\MessagesProd.xml", "<Messages MinId=\"10000\" MaxId=\"14999\"><Message Id=\"10001\"><MessageText LanguageId=\"0\" Text=\"Tea\"/></Message></Messages>" },
                { PathManager.Products + "\\PicturesProd.xml", "<Pictures MinId=\"10000\" MaxId=\"14999\"><Picture Id=\"10001\" RelativeFileName=\"/app/app/Products/ProductSelectionPictures/tea.png\"/><Picture Id=\"10501\" RelativeFileName=\"/app/app/Products/ProductInfoPictures/tea_info.png\"/></Pictures>" },
                { PathManager.ProductSelectionPictures + "\\tea.png", "selection" },
                { PathManager.ProductInfoPictures + "\\tea_info.png", "info" },
                { PathManager.Categories + "\\Categories.xml", "<Categories StructureVersion=\"0.1.0\" MachineType=\"1A\" NamesFirstId=\"15000\" PicturesFirstId=\"15000\"><Category Id=\"0\" CodeNW=\"000000\" CodeGT=\"000000\" CodeVM=\"000000\"/></Categories>" },
                { PathManager.Promotions + "\\Promotions.xml", "<Promotions StructureVersion=\"0.1.0\" MachineType=\"1A\" MaxCount=\"50\" NamesFirstId=\"20000\" PicturesFirstId=\"20000\"" + string.Concat(Enumerable.Range(1, 12).Select(i => " Prices" + i + "FirstId=\"" + (21000 + i * 50) + "\"")) + string.Concat(Enumerable.Range(1, 5).Select(i => " PriceLines" + i + "FirstId=\"" + (22000 + i * 50) + "\"")) + "><Promotion Id=\"0\" Code=\"000000\"/></Promotions>" },
                { PathManager.Promotions + "\\MessagesProm.xml", "<Messages MinId=\"20000\" MaxId=\"20999\"><Message Id=\"20000\"><MessageText LanguageId=\"0\" Text=\"Promotion\"/></Message></Messages>" },
                { PathManager.Promotions + "\\PicturesProm.xml", "<Pictures MinId=\"20000\" MaxId=\"20999\"><Picture Id=\"20000\" RelativeFileName=\"/app/app/Promotions/PromotionPictures/Promo_000.png\"/></Pictures>" },
                { PathManager.Promotions + "\\PricesProm.xml", "<Prices MinId=\"21000\" MaxId=\"21999\">" + string.Concat(Enumerable.Range(1, 12).Select(i => "<Price Id=\"" + (21000 + i * 50) + "\" Value=\"0\"/>")) + "</Prices>" },
                { PathManager.Promotions + "\\PriceLinesProm.xml", "<PriceLines MinId=\"22000\" MaxId=\"22999\">" + string.Concat(Enumerable.Range(1, 5).Select(i => "<PriceLine Id=\"" + (22000 + i * 50) + "\" Value=\"0\"/>")) + "</PriceLines>" },
                { PathManager.Promotions + "\\TimeBands.xml", "<TimeBands>" + string.Concat(Enumerable.Range(0, 10).Select(i => "<TimeBand Id=\"" + i + "\"/>")) + "</TimeBands>" },
                { PathManager.Planograms + "\\Planogram00.xml", "<Planogram StructureVersion=\"0.0.1\" MachineType=\"1A\" Id=\"0\"/>" },
            };
            // Each entry is "file:root element". An entry containing a backslash goes under App,
            // the others under Products. So "PricesProd:Prices" becomes Products\PricesProd.xml
            // holding <Prices/>, and "Categories\MessagesCat:Messages" becomes
            // App\Categories\MessagesCat.xml holding <Messages/>.
            foreach (string xml in new[] { "PricesProd:Prices", "PriceLinesProd:PriceLines", "Categories\\MessagesCat:Messages", "Categories\\PicturesCat:Pictures" })
                files[(xml.Contains("\\") ? PathManager.App : PathManager.Products) + "\\" + xml.Split(':')[0] + ".xml"] = "<" + xml.Split(':')[1] + "/>";
            // Settings files that only need a <Body/> root.
            foreach (string xml in new[] { "MessagesTS.xml", "MessagesVM.xml", "StateMachine.xml", "Selections.xml", "KeySelectionList.xml" })
                files[PathManager.Settings + "\\" + xml] = "<Body/>";
            // Application files whose content is their own name, so later asserts can find them by
            // name.
            foreach (string file in new[] { "application", "StartApplication", "Splash", "SplashApplication" })
                files[PathManager.App + "\\" + file] = file;
            foreach (KeyValuePair<string, string> file in files)
            {
                // Creates each file's parent folder from the slash form of its path before the
                // file is written.
                Directory.CreateDirectory(Path.GetDirectoryName((mmi + "\\" + file.Key).Replace('\\', '/')));
                File.WriteAllText(mmi + "\\" + file.Key, file.Value);
            }
            // A blank 200 by 200 PNG is saved as Promo_000.png, the picture named for promotion
            // message 20000 in PicturesProm.xml.
            using (Bitmap promotion = new Bitmap(200, 200))
                promotion.Save((mmi + "\\" + PathManager.PromotionPictures + "\\Promo_000.png").Replace('\\', '/'), System.Drawing.Imaging.ImageFormat.Png);
            string erme;
            // Packs the whole MMI folder, settings and media, into Tea.bin; any error text in erme
            // is checked only through the returned code.
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PackUnpack.FolderToBin(mmi, pWork + "\\Tea.bin", new SubPackages(true), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme));
            return pWork + "\\Tea.bin";
        }

        /// <summary>
        /// The browser's database synchronisation of a package imported from a .bin (products
        /// only in the package go into the local database): the package's product is added to the
        /// local database, its pictures under the local database's machine folder, and the package
        /// gets the local products back with each picture in its own folder.
        /// </summary>
        [Fact]
        public void DatabaseSyncOfAnImportedPackageAddsItsProductToTheLocalDatabase()
        {
            // A work folder unique to this run: the "N" format gives the Guid as 32 hex digits
            // with no hyphens. Its name is also used as the repository folder name.
            string work = Path.Combine(Path.GetTempPath(), "Sync_" + Guid.NewGuid().ToString("N"));
            string bin = CreateDatabasePackage(work);
            // Set in the user configuration before the window opens, so the synchronisation reads
            // it.
            ProgramFixture.SetMember(ProgramFixture.GetMember(null, "UserConfig"), "SyncDatabaseFlag_Products", 0);
            frmMain main = OpenMain();
            object browser = ProgramFixture.GetMember(frmMain.fCollection, "grdMMIs");
            // The local database is given back to the other tests as it was.
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, browser.GetType().GetMethod("BackupDatabase", new[] { typeof(string) }).Invoke(browser, new object[] { work + "\\Local.gtd" }));
            try
            {
                // Imports into a repository folder named after the work folder, for example Sync_
                // followed by the 32 hex digits, and selects its row for the synchronisation.
                string name = ImportAndClick(browser, bin, Path.GetFileName(work));

                // Synchronises the selected package's database with the local one.
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, browser.GetType().GetMethod("DoSyncDatabase", new[] { typeof(bool) }).Invoke(browser, new object[] { true }));

                // A fresh DatabaseGT instance reads the local database as it was stored after the
                // synchronisation.
                GigaTouch.DatabaseGT.DatabaseGT local = new GigaTouch.DatabaseGT.DatabaseGT();
                List<string> errors;
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, local.Open(out errors));
                GigaTouch.XmlConversion.XmlCommon_Product tea = local.Database.GetProduct("222222");
                // The name is looked up the way the package's files key it, Id plus NamesFirstId;
                // in the package that is 1 + 10000 = 10001, which holds "Tea".
                Assert.Equal("Tea", local.GetText(tea.Id + local.Database.Products.NamesFirstId));
                local.Close(false);
                // The picture's content shows that the package's own file was copied, not some
                // other file.
                Assert.Equal("selection", File.ReadAllText(PathManager.DatabaseGTPath + "\\ProductSelectionPictures\\tea.png"));
                string package = PathManager.RepositoryPath + "\\" + name + "\\";
                Assert.Equal("selection", File.ReadAllText(package + PathManager.ProductSelectionPictures + "\\tea.png"));
                Assert.Equal("info", File.ReadAllText(package + PathManager.ProductInfoPictures + "\\tea_info.png"));
            }
            finally
            {
                // Restored in finally, before CloseMain, because RestoreDatabase is a browser
                // method and needs the window open.
                browser.GetType().GetMethod("RestoreDatabase", new[] { typeof(string) }).Invoke(browser, new object[] { work + "\\Local.gtd" });
                CloseMain(main);
                // The work path is deleted in its slash form.
                Directory.Delete(work.Replace('\\', '/'), true);
            }
        }

        /// <summary>
        /// The ribbon's Sync with packages of an earlier version outside the collection (the list
        /// the start reads from the old MMI list): the user is asked whether to add them, answers
        /// Yes, and the package is imported into the auto-import folder, with its result shown.
        /// </summary>
        [Fact]
        public void SyncWithPackagesOutsideTheCollectionImportsThemOnYes()
        {
            string work = Path.Combine(Path.GetTempPath(), "Old_" + Guid.NewGuid().ToString("N"));
            string bin = CreateDatabasePackage(work);
            List<string> popups = new List<string>();
            frmMain main = OpenMain();
            // Answers each newly visible popup once with its positive button, noting whether it
            // held a QuestionPopup. The "answered" tag keeps a popup that is still visible from
            // being clicked again on a later Idle pass.
            EventHandler user = (s, e) =>
            {
                foreach (Form form in Application.OpenForms.OfType<GigaTouch.PopupScreen.frmPopup>().Where(f => f.Visible && f.Tag as string != "answered").ToList())
                {
                    form.Tag = "answered";
                    popups.Add(ProgramFixture.Find<GigaTouch.PopupScreen.QuestionPopup>(form) != null ? "Question" : "Other");
                    ((Button)ProgramFixture.GetMember(form, "cmdPositive")).PerformClick();
                }
            };
            try
            {
                // Program's list of packages outside the collection, normally read at start, holds
                // only the test's .bin.
                ProgramFixture.SetMember(null, "OutOfRepositoryMMIs", new List<string> { bin });
                Application.Idle += user;
                RibbonButton(main, main.MyToolBarManager, "cmdName_Sync").PerformClick();
                ProgramFixture.Pump();

                // One question, answered Yes, and then one other popup carrying the result.
                Assert.Equal(new[] { "Question", "Other" }, popups);
                // The sync empties Program's list once it has handled it.
                Assert.Null(ProgramFixture.GetMember(null, "OutOfRepositoryMMIs"));
                // Exactly one package node must sit in the auto-import folder, and its
                // Products.xml must be on disk.
                RepositoryNode node = GigaTouchGlobal.CurrentRepositoryMap.Nodes.Single(n => n.Type == GigaTouchGlobal.ArchiveObject.Package && n.RelativePath == PathManager.AutoImportedMMIsFolder);
                Assert.True(File.Exists((PathManager.RepositoryPath + "\\" + PathManager.AutoImportedMMIsFolder + "\\" + node.Name + "\\" + PathManager.Products + "\\Products.xml").Replace('\\', '/')));
            }
            finally
            {
                Application.Idle -= user;
                // Cleared again in finally in case the sync failed before emptying it.
                ProgramFixture.SetMember(null, "OutOfRepositoryMMIs", null);
                CloseMain(main);
                Directory.Delete(work.Replace('\\', '/'), true);
            }
        }

        /// <summary>
        /// A package whose repository folder holds its .bin (&lt;name&gt;\&lt;name&gt;.bin, a layout
        /// the export reads) is exported to a folder, and the user cancels the choice of the
        /// destination: the package keeps its .bin.
        /// </summary>
        [Fact]
        public void CancelledExportOfAPackageKeepsTheBinInItsFolder()
        {
            string work = Path.Combine(Path.GetTempPath(), "Export_" + Guid.NewGuid().ToString("N"));
            string bin = CreateDatabasePackage(work);
            frmMain main = OpenMain();
            EventHandler user = (s, e) =>
            {
                // Setting DialogResult on a modal form closes it, so the folder choice of any
                // explorer popup ends as Cancel.
                foreach (Form form in Application.OpenForms.OfType<Form>().Where(f => f.Modal && ProgramFixture.Find<GigaTouch.PopupScreen.ExplorerPopup>(f) != null).ToList())
                    form.DialogResult = DialogResult.Cancel;
            };
            try
            {
                object browser = ProgramFixture.GetMember(frmMain.fCollection, "grdMMIs");
                string name = ImportAndClick(browser, bin, Path.GetFileName(work));
                // The layout the export reads: a copy of the .bin named after the package, inside
                // the package's own folder.
                string stored = (PathManager.RepositoryPath + "\\" + name + "\\" + name + ".bin").Replace('\\', '/');
                File.Copy(bin.Replace('\\', '/'), stored);

                Application.Idle += user;
                // The row clicked in ImportAndClick, exported to a folder in the file system.
                object[] export = { ProgramFixture.GetMember(browser, "lastSelectedRow"), GigaTouchGlobal.ExportLocation.FileSystem_Folder };
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, browser.GetType().GetMethod("ExportPackageToFileSystem", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(browser, export));

                // The export returns Ok even though it was cancelled, and the .bin is still in
                // place.
                Assert.True(File.Exists(stored));
            }
            finally
            {
                Application.Idle -= user;
                CloseMain(main);
                Directory.Delete(work.Replace('\\', '/'), true);
            }
        }

        /// <summary>
        /// Archive → Import → Package (not silent) of CreateDatabasePackage's package repacked by
        /// the program's packer with MMI version pVersion and, as an MMI older than 0.3.0, without
        /// the splash pictures and their module, into a repository folder named as pWork. The
        /// user's Yes answers each question, noted in pQuestions, and Ok closes each message.
        /// </summary>
        private static GigaTouchGlobal.RetCodes ImportOldPackage(string pWork, string pVersion, List<string> pQuestions)
        {
            // Builds the Tea folder and Tea.bin; only the folder is reused, and it is repacked
            // below as Old.bin.
            CreateDatabasePackage(pWork);
            string mmi = pWork + "\\Tea";
            // Rewrites Global.xml with the requested MMI version, the same machine type, and an
            // 800 by 480 screen.
            File.WriteAllText(mmi + "\\" + PathManager.Settings + "\\Global.xml", "<Body><Globals><Global Name=\"MMIStructureVersion\" Default=\"" + pVersion + "\"/><Global Name=\"MachineType\" Default=\"1A\"/><Global Name=\"ScreenWidth\" Default=\"800\"/><Global Name=\"ScreenHeight\" Default=\"480\"/></Globals></Body>");
            // The splash files and, below, the StartupPictures modules are removed so that the
            // package looks like one that predates them.
            File.Delete(mmi + "\\" + PathManager.App + "\\Splash");
            File.Delete(mmi + "\\" + PathManager.App + "\\SplashApplication");
            // Opens the structure saved in the settings folder, removes every StartupPictures
            // module, and saves it again before packing.
            GigaTouch.XmlConversion.MMIStructure structure = new GigaTouch.XmlConversion.MMIStructure();
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, structure.Open(mmi + "\\" + PathManager.Settings));
            structure.Body.Modules.Modules.RemoveAll(m => m.SubType == VallaNexEnums.MMIModuleSubtype.StartupPictures);
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, structure.Save());
            string erme;
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PackUnpack.FolderToBin(mmi, pWork + "\\Old.bin", new SubPackages(true), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme));
            // Same answering pattern as the sync test, except that only questions are recorded in
            // pQuestions.
            EventHandler user = (s, e) =>
            {
                foreach (Form form in Application.OpenForms.OfType<GigaTouch.PopupScreen.frmPopup>().Where(f => f.Visible && f.Tag as string != "answered").ToList())
                {
                    form.Tag = "answered";
                    if (ProgramFixture.Find<GigaTouch.PopupScreen.QuestionPopup>(form) != null)
                        pQuestions.Add("QuestionPopup");
                    ((Button)ProgramFixture.GetMember(form, "cmdPositive")).PerformClick();
                }
            };
            // Hooked before the import and unhooked in finally; the caller opens and closes the
            // main window.
            Application.Idle += user;
            try
            {
                object browser = ProgramFixture.GetMember(frmMain.fCollection, "grdMMIs");
                // The same argument order as in ImportAndClick, with the first flag false this
                // time.
                object[] import = { pWork + "\\Old.bin", ImportExportManager.ImportExportFormat.bin, PathManager.RepositoryPath + "\\" + Path.GetFileName(pWork), false, false, Path.GetFileName(pWork) };
                // The return code is passed through unchecked, so a caller can expect a refusal
                // such as UnsupportedMMIVersion.
                return (GigaTouchGlobal.RetCodes)browser.GetType().GetMethod("ImportPackageFromUnpackedTemp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(browser, import);
            }
            finally
            {
                Application.Idle -= user;
            }
        }

        /// <summary>
        /// A package of an upgradable MMI version (0.0.1): the import asks whether to upgrade it,
        /// and on Yes adds it upgraded to 0.3.0 with the splash pictures the upgrade makes.
        /// </summary>
        [Fact]
        public void ImportOfAnUpgradableMMIVersionAsksAndAddsTheUpgradedPackage()
        {
            string work = Path.Combine(Path.GetTempPath(), "Upgrade_" + Guid.NewGuid().ToString("N"));
            List<string> questions = new List<string>();
            frmMain main = OpenMain();
            try
            {
                // Version 0.0.1 is imported and answered Yes to the question.
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, ImportOldPackage(work, "0.0.1", questions));

                // Exactly one question is asked, the upgrade question.
                Assert.Single(questions);
                RepositoryNode node = GigaTouchGlobal.CurrentRepositoryMap.Nodes.Single(n => n.Name == Path.GetFileName(work));
                // The node's MMI is now at version 0.3.0, and the upgrade has created the splash
                // files that were removed before packing.
                Assert.Equal(new FlexibleVersion("0.3.0"), node.NodeMMI.StructureVersion);
                string package = (PathManager.RepositoryPath + "\\" + Path.GetFileName(work) + "\\" + PathManager.App).Replace('\\', '/');
                Assert.True(File.Exists(package + "/Splash") && File.Exists(package + "/SplashApplication"));
            }
            finally
            {
                CloseMain(main);
                Directory.Delete(work.Replace('\\', '/'), true);
            }
        }

        /// <summary>
        /// A package of an MMI version neither supported nor upgradable: the import refuses it as
        /// such, asks nothing and adds nothing.
        /// </summary>
        [Fact]
        public void ImportOfAnUnsupportedMMIVersionIsRefusedWithoutAQuestion()
        {
            string work = Path.Combine(Path.GetTempPath(), "Unsupported_" + Guid.NewGuid().ToString("N"));
            List<string> questions = new List<string>();
            frmMain main = OpenMain();
            try
            {
                // Version 1.0.0 comes back as UnsupportedMMIVersion.
                Assert.Equal(GigaTouchGlobal.RetCodes.UnsupportedMMIVersion, ImportOldPackage(work, "1.0.0", questions));

                // No question is asked and no repository folder is created for the refused
                // package.
                Assert.Empty(questions);
                Assert.False(Directory.Exists((PathManager.RepositoryPath + "\\" + Path.GetFileName(work)).Replace('\\', '/')));
            }
            finally
            {
                CloseMain(main);
                Directory.Delete(work.Replace('\\', '/'), true);
            }
        }
    }
}
