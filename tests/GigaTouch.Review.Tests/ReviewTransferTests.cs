using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using AUpdater.Tests;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.GTGlobal;
using GigaTouch.ReviewPanel;
using Xunit;

namespace GigaTouch.Review.Tests
{
    /// <summary>
    /// Sending a package's files to a machine and fetching them back, through the transfer worker
    /// as ReviewManager runs it (the review form's part: the worker runs on its own thread, its
    /// status reaches the form, and the user's OK ends it), with SshComm talking to a real SSH
    /// server whose address comes from the program's network configuration.
    /// </summary>
    [Collection("Program")]
    public class ReviewTransferTests : IClassFixture<MachineFixture>, IDisposable
    {
        private const string GlobalXml = "<Body><Globals><Global Name=\"MMIStructureVersion\" Default=\"0.12.0\"/><Global Name=\"MachineType\" Default=\"1A\"/><Global Name=\"MachineVersion\" Default=\"2.1.0\"/></Globals></Body>";

        private readonly ProgramFixture program;
        private readonly MachineFixture machine;
        private readonly string work = Path.Combine(Path.GetTempPath(), "review_" + Guid.NewGuid().ToString("N"));

        public ReviewTransferTests(ProgramFixture pProgram, MachineFixture pMachine)
        {
            program = pProgram;
            machine = pMachine;
            program.SetMachine("127.0.0.1", machine.Port, MachineFixture.User, MachineFixture.Password);
            machine.PutFile(PathManager.App_Linux + "/Settings/Global.xml", GlobalXml);
            File.Delete(machine.Local(PathManager.App_Linux + "/" + ReviewTransferWorker.transferFile_XmlFilesNeedReload.Name_Original));
        }

        public void Dispose()
        {
            GigaTouchGlobal.CurrentPackage = null;
            if (Directory.Exists(work))
                Directory.Delete(work, true);
        }

        /// <summary>
        /// The current package with pictures in its unpacked (edited) folder that go to the
        /// machine's picture folder, listed as ReviewPackage.AddFile lists new pictures. Like the
        /// package of the program's test file send (BrowserOfPackages.TestFileSend), it has no MMI.
        /// </summary>
        private List<ReviewFile> PackageWithPictures(Dictionary<string, byte[]> pPictures)
        {
            string repository = Path.Combine(work, "Repository", "P1");
            string unpacked = Path.Combine(work, "Unpacked", "P1");
            Directory.CreateDirectory(Path.Combine(unpacked, "Pictures"));
            GigaTouchGlobal.CurrentPackage = new GigaTouch.Package.Package(unpacked, Path.Combine(work, "Repository"), Path.Combine(work, "Unpacked"));

            List<ReviewFile> items = new List<ReviewFile>();
            foreach (KeyValuePair<string, byte[]> picture in pPictures)
            {
                File.WriteAllBytes(Path.Combine(unpacked, "Pictures", picture.Key), picture.Value);
                ReviewFile item = new ReviewFile(items.Count, true, false, Path.Combine(repository, "Pictures"), Path.Combine(unpacked, "Pictures"), PathManager.Pictures_Linux, picture.Key, picture.Key, ReviewManager.ReviewGroupType.Pictures, "", "", "", "");
                item.Saved = false;
                item.Sent = false;
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// Runs a worker job on its own thread as ReviewManager does, waits for its final status,
        /// then presses OK in the summary so the worker ends. Returns the statuses in order and
        /// the final result.
        /// </summary>
        private static GigaTouchGlobal.RetCodes Run(ReviewTransferWorker pWorker, ThreadStart pJob, List<ReviewManager.TransferStatus> pStatuses)
        {
            GigaTouchGlobal.RetCodes result = GigaTouchGlobal.RetCodes.Unknown;
            ManualResetEventSlim finished = new ManualResetEventSlim();
            ManualResetEventSlim terminated = new ManualResetEventSlim();
            EventHandler<ReviewTransferStatusChangesEventArgs> status = (s, e) =>
            {
                pStatuses.Add(e.Status);
                if (e.Status == ReviewManager.TransferStatus.ProcessedOk || e.Status == ReviewManager.TransferStatus.ProcessedError)
                {
                    result = e.Result;
                    finished.Set();
                }
            };
            EventHandler<EventArgs> end = (s, e) => terminated.Set();
            pWorker.ReviewTransferStatusChange += status;
            pWorker.ReviewTransferTerminated += end;

            new Thread(pJob).Start();
            Assert.True(finished.Wait(90000), "the transfer did not finish");
            pWorker.CommandReceived(System.Windows.Forms.DialogResult.OK);
            Assert.True(terminated.Wait(10000), "the worker did not end");

            pWorker.ReviewTransferStatusChange -= status;
            pWorker.ReviewTransferTerminated -= end;
            return result;
        }

        private static ReviewTransferWorker Worker(List<ReviewFile> pItems)
        {
            // as ReviewManager.SendItems / ReceiveItems set it up
            return new ReviewTransferWorker { DisconnectAfterTransfer = false, Package = GigaTouchGlobal.CurrentPackage, TransferItems = pItems, TransferEntireMergeFiles = false };
        }

        [Fact]
        public void SendThenFetch_MovesThePackagesPicturesToTheMachineAndBack()
        {
            Random random = new Random(7);
            Dictionary<string, byte[]> pictures = new Dictionary<string, byte[]> { { "Logo.png", new byte[5000] }, { "Intro.png", new byte[70000] } };
            foreach (byte[] data in pictures.Values)
                random.NextBytes(data);
            List<ReviewFile> items = PackageWithPictures(pictures);
            List<ReviewManager.TransferStatus> statuses = new List<ReviewManager.TransferStatus>();

            ReviewTransferWorker sender = Worker(items);
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, Run(sender, sender.Send, statuses));
            sender.Disconnect();

            Assert.Equal(ReviewManager.TransferStatus.ProcessedOk, statuses[statuses.Count - 1]);
            foreach (KeyValuePair<string, byte[]> picture in pictures)
                Assert.Equal(picture.Value, File.ReadAllBytes(machine.Local(PathManager.Pictures_Linux + "/" + picture.Key)));
            // the machine is told to reload its files, and is no longer marked as being updated
            Assert.True(File.Exists(machine.Local(PathManager.App_Linux + "/XmlFilesNeedReload")));
            Assert.False(File.Exists(machine.Local(PathManager.App_Linux + "/MMIUpdateInProgress")));

            // the machine reloads, and the pictures are fetched back into the package
            File.Delete(machine.Local(PathManager.App_Linux + "/XmlFilesNeedReload"));
            foreach (ReviewFile item in items)
                File.Delete(item.FullName_Win_Edited);
            ReviewTransferWorker receiver = Worker(items);
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, Run(receiver, receiver.Receive, statuses));
            receiver.Disconnect();

            foreach (ReviewFile item in items)
                Assert.Equal(pictures[item.Name_Original], File.ReadAllBytes(item.FullName_Win_Edited));
            Assert.False(File.Exists(machine.Local(PathManager.App_Linux + "/MMIUpdateInProgress")));
        }

        /// <summary>
        /// An import from a machine that is not being updated, whose SD card holds a Playlist1
        /// folder: the package unpacked for the import (its unpacked base, as the import from a
        /// machine sets it) gets that folder too.
        /// </summary>
        [Fact]
        public void Receive_FromAMachineWithPlaylist1_GivesTheUnpackedPackageThatFolder()
        {
            Directory.CreateDirectory(machine.Local(PathManager.SD_Linux + "/Playlist1"));
            PackageWithPictures(new Dictionary<string, byte[]>());
            List<ReviewManager.TransferStatus> statuses = new List<ReviewManager.TransferStatus>();

            ReviewTransferWorker receiver = Worker(null);
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, Run(receiver, receiver.Receive, statuses));
            receiver.Disconnect();
            Directory.Delete(machine.Local(PathManager.SD_Linux + "/Playlist1"));

            Assert.True(Directory.Exists(Path.Combine(work, "Unpacked") + "\\" + PathManager.App + "\\Playlist1"));
            Assert.False(File.Exists(machine.Local(PathManager.App_Linux + "/MMIUpdateInProgress")));
        }

        [Fact]
        public void Send_StopsBeforeSendingWhenTheMachineDoesNotTakeThePackage()
        {
            List<ReviewManager.TransferStatus> statuses = new List<ReviewManager.TransferStatus>();
            Dictionary<string, byte[]> pictures = new Dictionary<string, byte[]> { { "Other.png", new byte[100] } };

            // a machine whose settings can't be read
            File.Delete(machine.Local(PathManager.App_Linux + "/Settings/Global.xml"));
            ReviewTransferWorker sender = Worker(PackageWithPictures(pictures));
            Assert.Equal(GigaTouchGlobal.RetCodes.MachineNotCompatible, Run(sender, sender.Send, statuses));
            sender.Disconnect();
            machine.PutFile(PathManager.App_Linux + "/Settings/Global.xml", GlobalXml);

            // a machine still reloading the files of an earlier send
            machine.PutFile(PathManager.App_Linux + "/XmlFilesNeedReload", "");
            sender = Worker(PackageWithPictures(pictures));
            Assert.Equal(GigaTouchGlobal.RetCodes.TouchRebooting, Run(sender, sender.Send, statuses));
            sender.Disconnect();

            Assert.False(File.Exists(machine.Local(PathManager.Pictures_Linux + "/Other.png")));
            Assert.False(File.Exists(machine.Local(PathManager.App_Linux + "/MMIUpdateInProgress")));
        }

        /// <summary>
        /// GigaTouchGlobal.ReceiveItemSilently, which the import from a machine calls for each
        /// settings file, fetches MMIStructure.xml as the machine holds it into the settings folder
        /// of a temporary package; GigaTouchGlobal.Disconnect, which the import calls when done with
        /// the machine, then leaves no connection to the machine open.
        /// </summary>
        [Fact]
        public void ImportReceive_FetchesTheMachinesFileAndLeavesNoConnectionOpen()
        {
            machine.PutFile(PathManager.App_Linux + "/Settings/MMIStructure.xml", "<Body/>");
            int before = Connections();
            string settings = Path.Combine(work, "Import") + "\\" + PathManager.Settings;
            ReviewFile item = new ReviewFile(0, false, settings, settings, PathManager.GetLinuxDestination(settings), "MMIStructure.xml", "MMIStructure.xml", ReviewManager.ReviewGroupType.MMIInfo, "", "", "", "");

            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, GigaTouchGlobal.ReceiveItemSilently(item, program.ActualConnection));
            Assert.Equal("<Body/>", File.ReadAllText(item.FullName_Win_Current));
            GigaTouchGlobal.Disconnect();

            for (int i = 0; i < 50 && Connections() > before; i++)
                Thread.Sleep(100);
            Assert.Equal(before, Connections());
        }

        /// <summary>
        /// Archive → Import → NetworkMachine (the browser's import from a machine) of a machine
        /// whose DatabaseStructure.xml lists a products settings module with its files, and no
        /// categories: the user confirms the connection, and the review of the import offers the
        /// products' settings group and no categories' group; the user cancels it there.
        /// </summary>
        [Fact]
        public void ImportFromMachine_WithAProductsSettingsModule_OffersTheProductsGroup()
        {
            machine.PutFile(PathManager.App_Linux + "/Settings/MMIStructure.xml", "<Body/>");
            GigaTouch.XmlConversion.DatabaseStructure structure = new GigaTouch.XmlConversion.DatabaseStructure();
            Assert.Equal(GigaTouchGlobal.RetCodes.FileDoesNotExist, structure.Open(work));
            structure.AddModule(new GigaTouch.XmlConversion.XmlCommon_Module(0, PathManager.Products, PathManager.App_Linux + "/Products", VallaNexEnums.MMIModuleSubtype.ProductsSettings, new List<GigaTouch.XmlConversion.XmlCommon_Content> { new GigaTouch.XmlConversion.XmlCommon_Content("Products.xml", GigaTouchGlobal.Structure_ContentType.File) }));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, structure.Save());
            machine.PutFile(PathManager.App_Linux + "/Settings/DatabaseStructure.xml", File.ReadAllText(Path.Combine(work, "DatabaseStructure.xml")));

            List<ReviewManager.ReviewGroupType> offered = new List<ReviewManager.ReviewGroupType>();
            EventHandler user = (s, e) =>
            {
                foreach (System.Windows.Forms.Form form in new List<System.Windows.Forms.Form>(System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>()))
                    if (form.Visible && form is GigaTouch.PopupScreen.frmPopup popup)
                        ((System.Windows.Forms.Button)typeof(GigaTouch.PopupScreen.frmPopup).GetField("cmdPositive", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(popup)).PerformClick();
                    else if (form.Visible && form is frmReview review && offered.Count == 0)
                    {
                        offered.AddRange(GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups.Select(g => g.Type));
                        review.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    }
            };
            Type browserType = typeof(GigaTouchGlobal).Assembly.GetType("GigaTouch.Package.BrowserOfPackages");
            using (System.Windows.Forms.Form owner = new System.Windows.Forms.Form())
            using (System.Windows.Forms.Control browser = (System.Windows.Forms.Control)Activator.CreateInstance(browserType))
            {
                owner.Show();
                browserType.GetField("ownerForMessages", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(browser, owner);
                System.Windows.Forms.Application.Idle += user;
                try
                {
                    Assert.Equal(GigaTouchGlobal.RetCodes.OperationCancelled, browserType.GetMethod("ImportPackageFromNetwork", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(browser, new object[] { null }));
                }
                finally
                {
                    System.Windows.Forms.Application.Idle -= user;
                }
            }

            Assert.Contains(ReviewManager.ReviewGroupType.ProductSettings, offered);
            Assert.DoesNotContain(ReviewManager.ReviewGroupType.CategorySettings, offered);
        }

        /// <summary>
        /// The review content of a folder on the machine: its files by name, then those of its
        /// subfolders, each with its own folder.
        /// </summary>
        [Fact]
        public void TouchFolderContent_ListsTheFolderAndItsSubfolders()
        {
            string folder = PathManager.App_Linux + "/Listed";
            machine.PutFile(folder + "/Logo.png", "a");
            machine.PutFile(folder + "/Sub/Intro.png", "b");
            GigaTouch.SshComm.SshComm comm = new GigaTouch.SshComm.SshComm();

            List<ReviewFile> content;
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, comm.GetTouchFolderContent(work, work, folder, true, ReviewManager.ReviewGroupType.Pictures, out content));
            Directory.Delete(machine.Local(folder), true);

            Assert.Equal(new[] { folder + "/Logo.png", folder + "/Sub/Intro.png" }, content.ConvertAll(file => file.FullName_Linux_Original));
        }

        /// <summary>
        /// The program's established connections to the machine.
        /// </summary>
        private int Connections()
        {
            string output = UpdateServerFixture.Run("ss", "-Htn state established dport = :" + machine.Port, 10);
            return output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }

        [Fact]
        public void Connect_WithWrongPasswordOrNoServer_GivesTheProgramsCode()
        {
            GigaTouch.SshComm.SshComm comm = new GigaTouch.SshComm.SshComm();

            program.SetMachine("127.0.0.1", machine.Port, MachineFixture.User, "wrong-password");
            Assert.Equal(GigaTouchGlobal.RetCodes.Exception, comm.Connect());
            Assert.False(comm.IsConnected);

            program.SetMachine("127.0.0.1", MachineFixture.FreePort(), MachineFixture.User, MachineFixture.Password);
            Assert.Equal(GigaTouchGlobal.RetCodes.Exception, comm.Connect());
            Assert.False(comm.IsConnected);
        }
    }
}
