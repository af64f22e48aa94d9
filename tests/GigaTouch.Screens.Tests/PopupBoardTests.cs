using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GigaTouch.GTGlobal;
using GigaTouch.Package;
using GigaTouch.PopupScreen;
using Infragistics.Win.UltraWinEditors;
using Xunit;

namespace GigaTouch.Screens.Tests
{
    /// <summary>
    /// Panels the popup hosts on its board, as the user works them: the element-order panel's
    /// Reverse box once a sort field is chosen; an exclusive options list where another row is
    /// ticked; the packages browser whose Ok add failed and is tried again.
    /// </summary>
    [Collection("Program")]
    public class PopupBoardTests
    {
        /// <summary>The radio button of the option set's item pIndex, as the user sees it.</summary>
        private static RadioButton OptionButton(UltraOptionSet pSet, int pIndex)
        {
            return pSet.Controls.OfType<RadioButton>().First(b => (int)b.Tag == pIndex);
        }

        [Fact]
        public void ReverseBoxOfTheElementOrderPanelIsUsableOnceASortFieldIsChosen()
        {
            using (frmPopup popup = new frmPopup())
            {
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, popup.Init());
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, popup.ShowDatabaseElementOrderPopup(GigaTouchGlobal.DatabaseElementOrder.None));
                popup.Show();
                ProgramFixture.Pump();
                DatabaseElementOrderPopup order = ProgramFixture.Find<DatabaseElementOrderPopup>(popup);
                UltraCheckEditor reverse = (UltraCheckEditor)ProgramFixture.GetMember(order, "chkReverse");
                Assert.False(reverse.Enabled);

                RadioButton name = OptionButton((UltraOptionSet)ProgramFixture.GetMember(order, "optOrder"), 2);
                ProgramFixture.Click(name, new Point(5, name.Height / 2));
                Assert.True(reverse.Enabled, "Reverse stays unusable with Name chosen");
                ProgramFixture.Click(reverse, new Point(reverse.Width / 2, reverse.Height / 2));
                Assert.Equal(GigaTouchGlobal.DatabaseElementOrder.Name_Reverse, order.SelectedOrder);
            }
        }

        [Fact]
        public void RowTickedInAnExclusiveOptionsListIsTheOnlyOneTicked()
        {
            List<DoubleStringAndBool> options = new List<DoubleStringAndBool>
            {
                new DoubleStringAndBool("A", "First", true),
                new DoubleStringAndBool("B", "Second", false),
                new DoubleStringAndBool("C", "Third", false),
            };
            List<BannerMessage> texts = null;
            EventHandler user = ProgramFixture.OnPopup(popup =>
            {
                OptionCheckRow second = (OptionCheckRow)ProgramFixture.Find<OptionsPopup>(popup).Controls["chkItem1"];
                UltraCheckEditor box = (UltraCheckEditor)ProgramFixture.GetMember(second, "chkTemplate");
                ProgramFixture.Click(box, new Point(box.Width / 2, box.Height / 2));
                ((Button)ProgramFixture.GetMember(popup, "cmdPositive")).PerformClick();
            });
            Application.Idle += user;
            try
            {
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PopupManager.ShowPropertyPopup(null, "Options", "", true, "", null, null, ref options, ref texts));
            }
            finally
            {
                Application.Idle -= user;
            }

            Assert.Equal(new[] { "B" }, options.Where(o => o.BoolValue).Select(o => o.FirstString));
        }

        /// <summary>
        /// A name too long for the repository makes the add of Enter (Ok) fail, its message is
        /// closed with Ok and the browser stays; the name shortened, Enter adds the package and
        /// returns it.
        /// </summary>
        [Fact]
        public void PackagesBrowserWhoseAddFailedAddsTheNameOfTheNextOk()
        {
            frmMain main = RepositoryBrowserTests.OpenMain();
            List<string> shown = new List<string>();
            EventHandler user = (sender, e) =>
            {
                foreach (frmPopup popup in Application.OpenForms.OfType<frmPopup>().Where(f => f.Visible && f.Tag as string != "answered").ToList())
                {
                    popup.Tag = "answered";
                    PackagesBrowserPopup browser = ProgramFixture.Find<PackagesBrowserPopup>(popup);
                    shown.Add(browser == null ? "message" : "browser");
                    if (browser == null)
                    {
                        ((Button)ProgramFixture.GetMember(popup, "cmdPositive")).PerformClick();
                        continue;
                    }
                    if (shown.Count > 1)
                        ((Control)ProgramFixture.GetMember(browser, "txtMMINameValue")).Text = "SavedCopy";
                    // The user's Enter, which the popup previews as its Ok.
                    typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(popup, new object[] { new KeyEventArgs(Keys.Return) });
                    // The failed add keeps the browser open: it is answered once more.
                    if (shown.Count == 2)
                        popup.Tag = null;
                }
            };
            DialogResult result;
            DataSet packages;
            RepositoryNode node;
            try
            {
                DataSet collection = ((DataSet)ProgramFixture.GetMember(ProgramFixture.GetMember(frmMain.fCollection, "grdMMIs"), "Source")).Copy();
                Application.Idle += user;
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, PopupManager.ShowPackagesBrowser(main, "", PathManager.RepositoryPath, new string('x', 270), collection, true, out result, out packages, out node));
            }
            finally
            {
                Application.Idle -= user;
                RepositoryBrowserTests.CloseMain(main);
            }

            Assert.Equal(new[] { "browser", "message", "browser" }, shown);
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("SavedCopy", node.Name);
            Assert.Contains(packages.Tables.Cast<DataTable>().SelectMany(t => t.Rows.Cast<DataRow>()), r => r.ItemArray.Contains("SavedCopy"));
        }
    }
}
