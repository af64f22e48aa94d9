using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using GigaTouch.GTGlobal;
using GigaTouch.PopupScreen;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace GigaTouch.Screens.Tests
{
    /// <summary>
    /// The network settings popup (Settings → ScpCommSettings): the user clicks a connection's Ip
    /// in its grid, types a new one and confirms with Ok; the Ip is kept in NetworkConfiguration.xml.
    /// </summary>
    [Collection("Program")]
    public class NetworkSettingsTests
    {
        [Fact]
        public void IpTypedInTheNetworkSettingsGridIsSavedOnOk()
        {
            Assert.Equal("127.0.0.1", TypeInTheSecondConnection("Ip", "127.0.0.1"));
        }

        /// <summary>
        /// A text cell the user clears (a connection's Location) is kept empty in
        /// NetworkConfiguration.xml on Ok (the empty cell failed the save: nothing was stored).
        /// </summary>
        [Fact]
        public void LocationClearedInTheNetworkSettingsGridIsSavedEmptyOnOk()
        {
            Assert.Equal("", TypeInTheSecondConnection("Location", ""));
        }

        /// <summary>
        /// The user clicks the second connection's pColumn cell in the popup's grid, types pText
        /// and confirms with Ok. Returns the connection's pColumn attribute as saved in
        /// NetworkConfiguration.xml.
        /// </summary>
        private static string TypeInTheSecondConnection(string pColumn, string pText)
        {
            bool typed = false;
            EventHandler user = ProgramFixture.OnPopup(popup =>
            {
                UltraGrid grid = ProgramFixture.Find<UltraGrid>(popup);
                Rectangle cell = grid.Rows[1].Cells[pColumn].GetUIElement().Rect;
                ProgramFixture.Click(grid, new Point(cell.X + cell.Width / 2, cell.Y + cell.Height / 2));
                // The click on the cell starts its edit (the grid edits on click, selecting the text).
                if (grid.IsCurrentCellInEditMode)
                {
                    grid.EditingControl.Text = pText;
                    typed = grid.EndEdit();
                }
                Control ok = (Control)ProgramFixture.GetMember(popup, "cmdPositive");
                ProgramFixture.Click(ok, new Point(ok.Width / 2, ok.Height / 2));
            });
            Application.Idle += user;
            DialogResult result;
            try
            {
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PopupManager.ShowNetworkConnectionSettingsPopup(null, "", "", out result));
            }
            finally
            {
                Application.Idle -= user;
            }

            Assert.True(typed);
            string file = (string)ProgramFixture.GetMember(ProgramFixture.GetMember(null, "NetworkConfig"), "FullFileName");
            XElement second = XDocument.Load(file).Descendants("Connection").First(c => (string)c.Attribute("Index") == "2");
            return (string)second.Attribute(pColumn);
        }
    }
}
