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
    /// decides which ribbon groups are shown.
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

        [Fact]
        public void AddFolderToolAddsARowAndClickedRowsChooseTheRibbonGroups()
        {
            ProgramFixture.SetMember(ProgramFixture.GetMember(null, "GlobalConfig"), "ShowCompatibilityForm", false);
            frmMain main = new frmMain();
            ProgramFixture.SetMember(null, "fMain", main);
            try
            {
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, main.Init());
                main.Show();
                frmMain.fCollection.Show();
                ProgramFixture.Pump();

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
                main.Dispose();
                frmMain.fCollection = null;
            }
        }
    }
}
