using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using GigaTouch.GTGlobal;
using GigaTouch.ReviewPanel;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace GigaTouch.Review.Tests
{
    /// <summary>
    /// The review panel's selection (frmReview): a file or a group ticked in the grid, as the
    /// grid's CellChange reaches the form, updates its group row and the machine row above it;
    /// and the rows of the selected files while they are sent.
    /// </summary>
    [Collection("Program")]
    public class ReviewSelectionTests : IDisposable
    {
        private const string Selected = "columnName_Selected";

        private readonly string work = Path.Combine(Path.GetTempPath(), "selection_" + Guid.NewGuid().ToString("N"));

        public ReviewSelectionTests(ProgramFixture pProgram)
        {
        }

        public void Dispose()
        {
            GigaTouchGlobal.CurrentPackage = null;
            if (Directory.Exists(work))
                Directory.Delete(work, true);
        }

        /// <summary>
        /// The current package with a group of two pictures and a group of one animation, every
        /// file selected.
        /// </summary>
        private void PackageWithTwoGroups()
        {
            string repository = Path.Combine(work, "Repository", "P1");
            string unpacked = Path.Combine(work, "Unpacked", "P1");
            GigaTouchGlobal.CurrentPackage = new GigaTouch.Package.Package(unpacked, Path.Combine(work, "Repository"), Path.Combine(work, "Unpacked"));
            List<ReviewGroup> groups = new List<ReviewGroup>();
            foreach (KeyValuePair<ReviewManager.ReviewGroupType, int> group in new Dictionary<ReviewManager.ReviewGroupType, int> { { ReviewManager.ReviewGroupType.Pictures, 2 }, { ReviewManager.ReviewGroupType.Animations, 1 } })
            {
                ReviewFiles files = new ReviewFiles();
                for (int i = 0; i < group.Value; i++)
                {
                    ReviewFile file = new ReviewFile(i, true, Path.Combine(repository, "Pictures"), Path.Combine(unpacked, "Pictures"), PathManager.Pictures_Linux, group.Key + i + ".png", group.Key + i + ".png", group.Key, "", "", "", "");
                    file.Selected = true;
                    files.Add(file);
                }
                groups.Add(new ReviewGroup(groups.Count + 1, group.Key, VallaNexEnums.MMIModuleSubtype.PicturesArchive, true, files));
            }
            GigaTouchGlobal.CurrentPackage.ReviewPackage = new ReviewPackage(Path.Combine(work, "Repository"), Path.Combine(work, "Unpacked"), "P1", groups);
        }

        /// <summary>The grid commits the clicked value and raises CellChange, which the form handles.</summary>
        private static void Click(frmReview pForm, UltraGridCell pCell, object pValue)
        {
            pCell.Value = pValue;
            typeof(frmReview).GetMethod("grdReview_CellChange", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pForm, new object[] { null, new CellEventArgs(pCell) });
        }

        private static CheckState State(UltraGridRow pRow)
        {
            return (CheckState)Convert.ToInt32(pRow.Cells[Selected].Value);
        }

        [Fact]
        public void TickingFilesAndGroups_MachineRowFollowsTheGroupsTakingPart()
        {
            PackageWithTwoGroups();
            using (frmReview form = new frmReview())
            {
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, form.Init());
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, form.LoadInfo(ReviewManager.ReviewOperation.Export, null));
                UltraGrid grid = (UltraGrid)typeof(frmReview).GetField("grdReview", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                UltraGridRow machine = grid.Rows[0];
                UltraGridRow pictures = machine.ChildBands[0].Rows[0];
                UltraGridRow animations = machine.ChildBands[0].Rows[1];
                Assert.Equal(CheckState.Checked, State(machine));

                // a value that fails the cast is logged, and the clicks after it are still handled
                Click(form, pictures.ChildBands[0].Rows[0].Cells[Selected], DBNull.Value);

                // a picture unticked: its group is partly selected, and every group still takes part
                Click(form, pictures.ChildBands[0].Rows[0].Cells[Selected], false);
                Assert.Equal(CheckState.Indeterminate, State(pictures));
                Assert.Equal(CheckState.Checked, State(machine));

                // ticked back: everything is selected again
                Click(form, pictures.ChildBands[0].Rows[0].Cells[Selected], true);
                Assert.Equal(CheckState.Checked, State(pictures));
                Assert.Equal(CheckState.Checked, State(machine));

                // the animation unticked drops its group; the group ticked again takes it back
                Click(form, animations.ChildBands[0].Rows[0].Cells[Selected], false);
                Assert.Equal(CheckState.Unchecked, State(animations));
                Assert.Equal(CheckState.Indeterminate, State(machine));
                Click(form, animations.Cells[Selected], CheckState.Checked);
                Assert.Equal(CheckState.Checked, State(machine));
            }
        }

        /// <summary>
        /// The next file starts while the row of the previous one is still open: that row is
        /// closed with the previous file's own result, not with the new file's.
        /// </summary>
        [Fact]
        public void NextFileStartingBeforeThePreviousEnded_ClosesItsRowWithItsOwnResult()
        {
            PackageWithTwoGroups();
            ReviewFiles pictures = GigaTouchGlobal.CurrentPackage.ReviewPackage.Groups[0].Files;
            using (frmReview form = new frmReview())
            {
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, form.Init());
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, form.LoadInfo(ReviewManager.ReviewOperation.Export, null));
                EventHandler<GigaTouchEventArgs.ReviewEventArgs> export = (s, e) => { };
                typeof(frmReview).GetEvent("RequestReviewExport", BindingFlags.NonPublic | BindingFlags.Instance).GetAddMethod(true).Invoke(form, new object[] { export });
                typeof(frmReview).GetMethod("DoAction", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, form.SetTransferMode(GigaTouchGlobal.TransferLocation.Computer, "", GigaTouchGlobal.TransferLocation.VendingMachine, ""));
                UltraGrid grid = (UltraGrid)typeof(frmReview).GetField("grdReview", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                UltraGridRow group = grid.Rows[0].ChildBands[0].Rows[0];

                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, form.TransferStarted_Item(pictures[0]));
                pictures[0].TransferResult = GigaTouchGlobal.RetCodes.Ok;
                pictures[1].TransferResult = GigaTouchGlobal.RetCodes.Unknown;
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, form.TransferStarted_Item(pictures[1]));

                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, (GigaTouchGlobal.RetCodes)Convert.ToInt32(group.ChildBands[0].Rows[0].Cells["columnName_TransferResult"].Value));
                Assert.Equal(1, group.Cells["columnName_ItemsCount_Ok"].Value);
                Assert.Equal(0, group.Cells["columnName_ItemsCount_Error"].Value);
            }
        }

        /// <summary>
        /// An edit of a group, as the messages editor saves it: the group is marked unsaved and
        /// unsent, and each of its files is selected for the next send.
        /// </summary>
        [Fact]
        public void GroupMarkedUnsavedAndUnsent_SelectsEachOfItsFiles()
        {
            PackageWithTwoGroups();
            ReviewPackage review = GigaTouchGlobal.CurrentPackage.ReviewPackage;

            review.SetSaved(false, ReviewManager.ReviewGroupType.Pictures);
            review.SetSent(false, ReviewManager.ReviewGroupType.Pictures);

            Assert.All(review.Groups[0].Files, file => Assert.True(file.Selected, file.Name_Original));
            Assert.Equal(2, review.Groups[0].NumberOfSelectedItems);
        }

        /// <summary>
        /// An editor's save marks the whole package saved: files already sent are no longer
        /// selected; one file unsaved afterwards is selected again, and its group counts it.
        /// </summary>
        [Fact]
        public void PackageSaved_LeavesSentFilesUnselected_AndAFileUnsavedAgainIsCounted()
        {
            PackageWithTwoGroups();
            ReviewPackage review = GigaTouchGlobal.CurrentPackage.ReviewPackage;
            foreach (ReviewGroup group in review.Groups)
                foreach (ReviewFile file in group.Files)
                    file.Sent = true;

            review.SetSaved(true);
            Assert.All(review.Groups, group => Assert.All(group.Files, file => Assert.False(file.Selected, file.Name_Original)));

            review.SetSaved(false, 0, 0);
            Assert.True(review.Groups[0].Files[0].Selected);
            Assert.Equal(GigaTouchGlobal.Tribool.Partially, review.Groups[0].Selected);
            Assert.Equal(1, review.Groups[0].NumberOfSelectedItems);
        }
    }
}
