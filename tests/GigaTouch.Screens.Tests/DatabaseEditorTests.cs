using System.Drawing;
using GigaTouch.Editors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace GigaTouch.Screens.Tests
{
    /// <summary>
    /// The database editor the user opens from the DatabaseGT ribbon tab: a maximized MDI child of
    /// the main window showing the products of the local database, whose ribbon merges into the
    /// main window's, that follows the main window's size, and whose Close tool closes it.
    /// </summary>
    [Collection("Program")]
    public class DatabaseEditorTests
    {
        [Fact]
        public void DatabaseEditorOpensFromTheRibbonAndClosesWithItsCloseTool()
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

                UltraToolbarsManager ribbon = main.MyToolBarManager;
                ribbon.Ribbon.SelectedTab = ribbon.Ribbon.Tabs["tabName_DatabaseGT"];
                ProgramFixture.Pump();
                RepositoryBrowserTests.RibbonButton(main, ribbon, "cmdName_OpenDatabaseGT").PerformClick();
                ProgramFixture.Pump();

                frmDatabaseEdit editor = frmMain.fDatabaseEditor;
                Assert.NotNull(editor);
                Assert.True(editor.Visible);
                Assert.Same(main, editor.MdiParent);
                UltraGrid products = ProgramFixture.Find<UltraGrid>(editor);
                Assert.NotNull(products);
                Assert.Equal("grdProducts", products.Name);

                // The user resizes the main window: the browser and the editor follow it.
                Size size = editor.Size;
                main.Size = new Size(main.Width - 100, main.Height - 50);
                ProgramFixture.Pump();
                Assert.Equal(new Size(size.Width - 100, size.Height - 50), editor.Size);

                RepositoryBrowserTests.RibbonButton(main, editor.ultraToolbarsManager1, "cmdName_Close").PerformClick();
                ProgramFixture.Pump();

                Assert.Null(frmMain.fDatabaseEditor);
                Assert.True(editor.IsDisposed);
            }
            finally
            {
                main.Dispose();
                frmMain.fCollection = null;
            }
        }
    }
}
