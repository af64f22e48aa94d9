using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GigaTouch.Editors;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace GigaTouch.Screens.Tests
{
    /// <summary>
    /// The battery promos editor of an MMI package shows one row per promo button position, and
    /// its save writes each row back to its button's position in the package's globals.
    /// </summary>
    [Collection("Program")]
    public class BatteryPromosTests
    {
        private const string Globals =
            "<Global Name=\"PromoButtonNum\" Default=\"3\"/><Global Name=\"PromoButtonIds\" Default=\"10,11,12\"/>" +
            "<Global Name=\"PromoButtonEnabled\" Default=\"1,1,1\"/><Global Name=\"PromoButtonPictureOffset\" Default=\"0,1,2\"/>" +
            "<Global Name=\"PromoButtonLabelOffset\" Default=\"0,1,2\"/>";

        /// <summary>
        /// A package has battery promos when a screen shows a promo, whether or not one shows a
        /// category.
        /// </summary>
        [Theory]
        [InlineData("::Category", false)]
        [InlineData("::Promo", true)]
        public void BatteryPromosComeFromAPromoScreen(string pTextId, bool pExpected)
        {
            string work = Path.Combine(Path.GetTempPath(), "Promos_" + Guid.NewGuid().ToString("N"));
            string mmi = MessagesSheetTests.CreatePackage(work, null, Globals, "<Body><Screens><Screen Id=\"1\"><Label TextId=\"" + pTextId + "\"/></Screen></Screens></Body>");
            try
            {
                MessagesSheetTests.OpenPackage(mmi);
                Assert.Equal(pExpected, GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromos);
            }
            finally
            {
                GigaTouchGlobal.CurrentPackage = null;
                Directory.Delete(mmi.Replace('\\', '/'), true);
                Directory.Delete(work, true);
            }
        }

        [Fact]
        public void SaveWritesEachRowToItsOwnButtonWhileTheGridIsSorted()
        {
            string work = Path.Combine(Path.GetTempPath(), "Promos_" + Guid.NewGuid().ToString("N"));
            // Three promo buttons (ids 10, 11 and 12, all enabled) and a screen whose label shows
            // a promo, which gives the package its battery promos.
            string mmi = MessagesSheetTests.CreatePackage(work, null, Globals, "<Body><Screens><Screen Id=\"1\"><Label TextId=\"::Promo\"/></Screen></Screens></Body>");
            Form form = new Form();
            try
            {
                MessagesSheetTests.OpenPackage(mmi);
                Assert.True(GigaTouchGlobal.CurrentPackage.MMI.HasBatteryPromos);
                editorBatteryPromos editor = new editorBatteryPromos();
                editor.Dock = DockStyle.Fill;
                form.Controls.Add(editor);
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, editor.Init());
                form.Show();
                ProgramFixture.Pump();
                UltraGrid grid = ProgramFixture.Find<UltraGrid>(editor);
                Assert.Equal(3, grid.Rows.Count);

                // The user sorts the buttons by id, descending (two clicks on the id header).
                Rectangle id = grid.Rows[0].Cells[editorBatteryPromos.columnName_Id].GetUIElement().Rect;
                Point header = new Point(id.X + id.Width / 2, grid.ColumnHeadersHeight / 2);
                ProgramFixture.Click(grid, header);
                ProgramFixture.Click(grid, header);
                Assert.Equal(12, grid.Rows[0].Cells[editorBatteryPromos.columnName_Id].Value);

                // The edit popup disables button 10, the MMI editor updates its row, and the
                // package is saved.
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, editor.UpdateRow(10, false, 0, 0));
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, editor.SaveBatteryPromosToDatabase());

                Assert.Equal(new bool[] { false, true, true }, GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonEnabled);
                Assert.Equal(new int[] { 0, 1, 2 }, GigaTouchGlobal.CurrentPackage.MMI.BatteryPromoButtonPictureOffset);
            }
            finally
            {
                form.Dispose();
                GigaTouchGlobal.CurrentPackage = null;
                Directory.Delete(mmi.Replace('\\', '/'), true);
                Directory.Delete(work, true);
            }
        }
    }
}
