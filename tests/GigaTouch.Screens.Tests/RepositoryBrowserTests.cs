using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace GigaTouch.Screens.Tests
{
    /// <summary>
    /// The main window opens on the repository browser: its grid shows the repository's rows,
    /// a ribbon tool clicked by the user runs the browser's command, and a row the user clicks
    /// decides which ribbon groups are shown; a name emptied in its cell is refused; the
    /// collection backup is restored.
    /// </summary>
    [Collection("Program")]
    public class RepositoryBrowserTests
    {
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
            string caption = pManager.Tools[pKey].SharedProps.Caption;
            string shown = "";
            foreach (ToolStrip strip in Strips(pForm, new List<ToolStrip>()))
                foreach (ToolStripItem item in strip.Items)
                {
                    if (item.Text == caption)
                        return item;
                    shown += "|" + item.Text;
                }
            Assert.Fail("no ribbon button " + caption + " among " + shown);
            return null;
        }

        /// <summary>Clicks the displayed grid row that shows pText.</summary>
        private static void ClickRow(UltraGrid pGrid, string pText)
        {
            for (int r = 0; r < pGrid.RowCount; r++)
                for (int c = 0; c < pGrid.ColumnCount; c++)
                    if (pGrid.Columns[c].Visible && Equals(pGrid[c, r].FormattedValue, pText))
                    {
                        Rectangle cell = pGrid.GetCellDisplayRectangle(c, r, false);
                        ProgramFixture.Click(pGrid, new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
                        return;
                    }
            Assert.Fail("no row shows " + pText);
        }

        /// <summary>The main window as Program opens it, on the repository browser.</summary>
        private static frmMain OpenMain()
        {
            ProgramFixture.SetMember(ProgramFixture.GetMember(null, "GlobalConfig"), "ShowCompatibilityForm", false);
            frmMain main = new frmMain();
            ProgramFixture.SetMember(null, "fMain", main);
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, main.Init());
            main.Show();
            frmMain.fCollection.Show();
            ProgramFixture.Pump();
            return main;
        }

        private static void CloseMain(frmMain pMain)
        {
            pMain.Dispose();
            frmMain.fCollection = null;
        }

        /// <summary>Clicks the structure row and the ribbon's Add folder: the new folder's row, its name in edit.</summary>
        private static UltraGridRow AddFolder(frmMain pMain, UltraGrid pGrid)
        {
            ClickRow(pGrid, (string)pGrid.Rows[0].Cells["ShownName"].Value);
            RibbonButton(pMain, pMain.MyToolBarManager, "cmdName_AddFolder").PerformClick();
            ProgramFixture.Pump();
            return pGrid.ActiveRow;
        }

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

                UltraGridRow folder = grid.Rows[0].ChildBands[0].Rows[0];
                Assert.Equal(GigaTouchGlobal.ArchiveObject.Folder, (GigaTouchGlobal.ArchiveObject)folder.Cells["Type"].Value);
                ClickRow(grid, (string)folder.Cells["ShownName"].Value);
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
                Assert.True(Directory.Exists(Path.Combine(repository, name)));

                // The user empties the name in its cell and confirms it with Enter, then closes
                // the problem popup that tells of the refused name.
                bool problemShown = false;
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
                Assert.True(grid.IsCurrentCellInEditMode);
                grid.EditingControl.Text = "";
                grid.EndEdit();
                ProgramFixture.Pump();
                reader.Dispose();

                Assert.True(problemShown);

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
        public void CollectionBackupIsRestoredOverTheChangedRepository()
        {
            string backups = Path.Combine(Path.GetTempPath(), "Backups");
            Directory.CreateDirectory(backups);
            ProgramFixture.SetMember(ProgramFixture.GetMember(null, "UserConfig"), "LastRepositoryBackupFolder", backups);
            frmMain main = OpenMain();
            try
            {
                UltraGrid grid = ProgramFixture.Find<UltraGrid>(frmMain.fCollection);
                string name = (string)AddFolder(main, grid).Cells["ShownName"].Value;
                grid.CancelEdit();
                string repository = GigaTouch.GTGlobal.PathManager.RepositoryPath;
                string map = File.ReadAllText(Path.Combine(repository, "RepositoryMap2.xml"));
                object browser = ProgramFixture.GetMember(frmMain.fCollection, "grdMMIs");

                // The silent backup the program makes, into the last backup folder chosen.
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, browser.GetType().GetMethod("BackupCollection", new[] { typeof(bool) }).Invoke(browser, new object[] { true }));
                string backup = Assert.Single(Directory.GetFiles(backups));

                // A folder added into it after the backup is gone once the backup is restored,
                // on disk, in the map and in the browser.
                ClickRow(grid, name);
                RibbonButton(main, main.MyToolBarManager, "cmdName_AddFolder").PerformClick();
                ProgramFixture.Pump();
                string added = Path.Combine(repository, name, (string)grid.ActiveRow.Cells["ShownName"].Value);
                grid.CancelEdit();
                Assert.True(Directory.Exists(added));
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, browser.GetType().GetMethod("RestoreCollection", new[] { typeof(string) }).Invoke(browser, new object[] { backup }));

                Assert.False(Directory.Exists(added));
                Assert.Equal(map, File.ReadAllText(Path.Combine(repository, "RepositoryMap2.xml")));
                UltraGridRow folder = Assert.Single(grid.Rows[0].ChildBands[0].Rows);
                Assert.Equal(name, folder.Cells["ShownName"].Value);
                Assert.True(folder.ChildBands == null || folder.ChildBands[0].Rows.Count == 0);
            }
            finally
            {
                CloseMain(main);
                Directory.Delete(backups, true);
            }
        }
    }
}
