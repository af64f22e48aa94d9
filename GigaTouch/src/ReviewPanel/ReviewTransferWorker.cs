/*
 * Runs SSH file transfers between this desktop tool and a touch panel device: Send pushes review
 * items to the device and Receive pulls them, and both are meant to run on a worker thread while a
 * form listens to the events they raise. Both follow the same protocol. They connect, check
 * compatibility through CheckCompatibility, and probe the MMIUpdateInProgress and
 * XmlFilesNeedReload flag files to see whether the device is free. They then claim it by creating
 * MMIUpdateInProgress, move each item with size checks and retries, and release the device by
 * deleting that flag. The form steers a running transfer only through CommandReceived, which sets
 * the terminate, cancel, force and retry flags that the worker loops poll between steps. Two
 * SshComm instances are kept: sshComm carries the main transfer and forwards its progress events,
 * while sshComm1 serves the silent helpers, whose downloads the forwardTransferEvents gate keeps
 * off the transfer page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using GigaTouch;
using GigaTouch.Package;
using GigaTouch.ConfigurationFile;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;

namespace GigaTouch.ReviewPanel
{
    using static GigaTouchGlobal;

    /// <summary>
    /// Worker that operate transfers of files
    /// </summary>
    public class ReviewTransferWorker
    {
        #region Private members and properties
        /// <summary>
        /// Temporary transfer files path
        /// </summary>
        private static string TemporaryTransferPath = PathManager.ResourceFilesPath + "\\tmpTransfer";
        /// <summary>
        /// Temporary global download files path
        /// </summary>
        private static string TemporaryGlobalPath = PathManager.ResourceFilesPath + "\\tmpGlobal";

        /// <summary>
        /// The linux folder for transfers of playlists on the device
        /// </summary>
        public const string transferFolder_Linux = "UpdateFromGT";

        /// <summary>
        /// Transfer file object to notify to the device that an updating is in progress
        /// </summary>
        public static ReviewFile transferFile_Updating = new ReviewFile(0, false, TemporaryTransferPath, TemporaryTransferPath, PathManager.App_Linux, "MMIUpdateInProgress", "MMIUpdateInProgress", ReviewManager.ReviewGroupType.MMIInfo, "", "", "", "");
        /// <summary>
        /// Transfer file object to notify to the device that xml files must be reloaded
        /// </summary>
        public static ReviewFile transferFile_XmlFilesNeedReload = new ReviewFile(0, false, TemporaryTransferPath, TemporaryTransferPath, PathManager.App_Linux, "XmlFilesNeedReload", "XmlFilesNeedReload", ReviewManager.ReviewGroupType.MMIInfo, "", "", "", "");
        /// <summary>
        /// Trasfer file object to launch cleaning playlist script
        /// </summary>
        public static ReviewFile transferFile_CleanPlaylist = new ReviewFile(0, false, TemporaryTransferPath, TemporaryTransferPath, PathManager.App_Linux, "ClearPlaylist.sh", "ClearPlaylist.sh", ReviewManager.ReviewGroupType.MMIInfo, "", "", "", "");

        /// <summary>
        /// Operation that is been launched on the receiver
        /// </summary>
        private ReviewManager.ReviewOperation currentOperation = ReviewManager.ReviewOperation.Nothing;
        /// <summary>
        /// SSH communicator instance that has to execute export commands (send)
        /// </summary>
        private GigaTouch.SshComm.SshComm sshComm = null;
        /// <summary>
        /// SSH communicator instance that has to execute import commands (or core operations like maintenance, consistency, etc)
        /// </summary>
        private GigaTouch.SshComm.SshComm sshComm1 = null;
        /// <summary>
        /// List of files that have to be transferred
        /// </summary>
        private List<ReviewFile> transferItems = null;
        /// <summary>
        /// The transfer method to use to send items
        /// </summary>
        private MMIItemsSendMethod sendMethod = MMIItemsSendMethod.OnlyPlaylistsWithTemporaryNames;
        /// <summary>
        /// In case of an import, the variable tells to disconnect ssh at the end of the transfer or leave it connected
        /// </summary>
        private bool disconnectAfterTransfer = true;
        /// <summary>
        /// Global.xml file object for send (export)
        /// </summary>
        private ReviewFile globalsFile = null;
        /// <summary>
        /// Playlists.xml file object for send (export)
        /// </summary>
        private ReviewFile playlistsFile = null;
        /// <summary>
        /// Package being exported, set only through the write-only Package property. In Send it
        /// enables the full compatibility check against the package's Global.xml; in Receive its
        /// BaseUnpackedPath gives the local folder where a Playlist1 directory is created when the
        /// device has one.
        /// </summary>
        private Package.Package package = null;
        /// <summary>
        /// Tells to terminate the sender worker
        /// </summary>
        private bool terminateTransfer = false;
        /// <summary>
        /// Tells to cancel the sender worker
        /// </summary>
        private bool cancelTransfer = false;
        /// <summary>
        /// Tells to force the sender worker
        /// </summary>
        private bool forceTransfer = false;
        /// <summary>
        /// Tells to retry the sender worker
        /// </summary>
        private bool retryTransfer = false;
        /// <summary>
        /// Tells to transfer merged files
        /// </summary>
        private bool transferEntireMergeFiles = false;
        /// <summary>
        /// Tells if the global merged file was transfered
        /// </summary>
        private bool wholeGlobalTransfered = false;
        /// <summary>
        /// Tells if the state machine file was transfered
        /// </summary>
        private bool wholeStateMachineTransfered = false;
        /// <summary>
        /// Tells if the playlists merged file was transfered
        /// </summary>
        private bool wholePlaylistsTransfered = false;
        /// <summary>
        /// Gate read by the three sshComm forwarding handlers. CheckCompatibility, ReceiveSilently
        /// and the folder helpers set it to false so their downloads do not appear as items on the
        /// transfer page. Send sets it back to true before its item loop and after each silent
        /// download, and turns it off again before uploading the cleaning script.
        /// </summary>
        private bool forwardTransferEvents = true;
        #endregion
        #region Public properties
        /// <summary>
        /// In case of an import, the variable tells to disconnect ssh at the end of the transfer or leave it connected
        /// </summary>
        public bool DisconnectAfterTransfer
        {
            // When false, the SshComm instances stay assigned at the end of Send, Receive and the
            // helper calls instead of being disconnected and set to null.
            get { return this.disconnectAfterTransfer; }
            set { this.disconnectAfterTransfer = value; }
        }
        /// <summary>
        /// Encapsulated package property
        /// </summary>
        public Package.Package Package
        {
            // Write-only; nothing in this class exposes the package back to callers.
            set { this.package = value; }
        }
        /// <summary>
        /// Encapsulated transferitems property
        /// </summary>
        public List<ReviewFile> TransferItems
        {
            // Send walks this list in order and never changes its items, building a new ReviewFile
            // from each one. Receive passes the list items themselves to the transfer and sets
            // their progress fields directly.
            get { return this.transferItems; }
            set { this.transferItems = value; }
        }
        /// <summary>
        /// Encapsulated transferEntireMergeFiles property
        /// </summary>
        public bool TransferEntireMergeFiles
        {
            // Read by Send and Receive to decide whether Global.xml and Playlists.xml are sent
            // whole instead of merged, and whether the whole*Transfered flags are recorded.
            get { return this.transferEntireMergeFiles; }
            set { this.transferEntireMergeFiles = value; }
        }
        /// <summary>
        /// Encapsulated terminateTransfer property
        /// </summary>
        public bool TerminateTransfer
        {
            // Written by CommandReceived and polled by the worker loops; it ends both the
            // busy-device wait and the final idle loop of Send and Receive.
            get { return this.terminateTransfer; }
            set { this.terminateTransfer = value; }
        }
        /// <summary>
        /// Encapsulated cancelTransfer property
        /// </summary>
        public bool CancelTransfer
        {
            // Polled between steps of Send, Receive and ReceiveSilently; each time it is seen
            // while retcode is Ok, the result becomes OperationCancelled.
            get { return this.cancelTransfer; }
            set { this.cancelTransfer = value; }
        }
        /// <summary>
        /// Encapsulates forceTransfer property
        /// </summary>
        public bool ForceTransfer
        {
            // Only consulted at the end of the busy-device wait, where it turns TouchUpdating into
            // Ok so the transfer goes on over the existing flag file.
            get { return this.forceTransfer; }
            set { this.forceTransfer = value; }
        }
        /// <summary>
        /// Encapsulates retryTransfer property
        /// </summary>
        public bool RetryTransfer
        {
            // Consulted in the busy-device wait, where it gives FailButTraced, and in the final
            // idle loop, where it starts a nested Send or Receive.
            get { return this.retryTransfer; }
            set { this.retryTransfer = value; }
        }
        #endregion
        #region Events declaration
        /// <summary>
        /// Event fired when transfer terminates
        /// </summary>
        public event EventHandler<EventArgs> ReviewTransferTerminated;
        /// <summary>
        /// Event raise method for ReviewTransferTerminated event
        /// </summary>
        /// <param name="e">The EventArgs with event information</param>
        public virtual void OnReviewTransferTerminated(EventArgs e)
        {
            // The delegate is copied to a local before the null test, so a handler removed in
            // between cannot cause a null call. Any exception from a handler is logged and not
            // passed back to the caller.
            EventHandler<EventArgs> handler = this.ReviewTransferTerminated;
            try
            {
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Event fired when the review form can be closed
        /// </summary>
        public event EventHandler<ReviewFormClosableEventArgs> ReviewFormClosable;
        /// <summary>
        /// Event raise method for ReviewFormClosable event
        /// </summary>
        /// <param name="e">The ReviewFormClosableEventArgs with event information</param>
        public virtual void OnReviewFormClosable(ReviewFormClosableEventArgs e)
        {
            // Same guarded pattern as OnReviewTransferTerminated. Send, Receive and the
            // interruption handler raise this event through the field directly, not through this
            // method.
            EventHandler<ReviewFormClosableEventArgs> handler = this.ReviewFormClosable;
            try
            {
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Event fired when a transfer status changes
        /// </summary>
        public event EventHandler<ReviewTransferStatusChangesEventArgs> ReviewTransferStatusChange;
        /// <summary>
        /// Event raise method for ReviewTransferStatusChange event
        /// </summary>
        /// <param name="e">The ReviewTransferStatusChangesEventArgs with event information</param>
        public virtual void OnReviewTransferStatusChange(ReviewTransferStatusChangesEventArgs e)
        {
            // Send and Receive invoke the event field directly rather than through this method, so
            // a handler exception thrown inside their try block lands in their own catch and
            // becomes the final retcode.
            EventHandler<ReviewTransferStatusChangesEventArgs> handler = this.ReviewTransferStatusChange;
            try
            {
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Event fired when review transfer is in autoclose time countdown
        /// </summary>
        public event EventHandler<ReviewTransferAutoCloseTickEventArgs> ReviewTransferAutoCloseTick;
        /// <summary>
        /// Event raise method for ReviewTransferAutoCloseTickEventArgs event
        /// </summary>
        /// <param name="e">The ReviewTransferAutoCloseTickEventArgs with event information</param>
        public virtual void OnReviewTransferAutoCloseTick(ReviewTransferAutoCloseTickEventArgs e)
        {
            // Only Receive raises the tick, once per second of its idle loop after a successful
            // import, and it does so through the event field rather than this method.
            EventHandler<ReviewTransferAutoCloseTickEventArgs> handler = this.ReviewTransferAutoCloseTick;
            try
            {
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Event fired when a file transfer starts
        /// </summary>
        public event EventHandler<SshTransferEventArgs> FileTransferStarted;
        /// <summary>
        /// Event raise method for FileTransferStarted event
        /// </summary>
        /// <param name="e">The SshTransferEventArgs with event information</param>
        public virtual void OnFileTransferStarted(SshTransferEventArgs e)
        {
            // Send and Receive raise this event directly when they report an already-sent or
            // skipped file as done. The sshComm handler raises it directly too, using the SshComm
            // object as sender.
            EventHandler<SshTransferEventArgs> handler = this.FileTransferStarted;
            try
            {
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Event fired when a file transfer continue
        /// </summary>
        public event EventHandler<SshTransferEventArgs> FileTransferUpdated;
        /// <summary>
        /// Event raise method for FileTransferUpdated event
        /// </summary>
        /// <param name="e">The SshTransferEventArgs with event information</param>
        public virtual void OnFileTransferUpdated(SshTransferEventArgs e)
        {
            // Same guarded pattern; the synthetic completion path sets TransferPercentage to 100
            // before raising the direct equivalent of this event.
            EventHandler<SshTransferEventArgs> handler = this.FileTransferUpdated;
            try
            {
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Event fired when a file transfer terminates
        /// </summary>
        public event EventHandler<SshTransferEventArgs> FileTransferTerminated;
        /// <summary>
        /// Event raise method for FileTransferTerminated event
        /// </summary>
        /// <param name="e">The SshTransferEventArgs with event information</param>
        public virtual void OnFileTransferTerminated(SshTransferEventArgs e)
        {
            // Same guarded pattern; the synthetic completion path sets TransferResult to Ok before
            // raising the direct equivalent of this event.
            EventHandler<SshTransferEventArgs> handler = this.FileTransferTerminated;
            try
            {
                if (handler != null)
                    handler(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion
        #region Public methods
        /// <summary>
        /// Class constructor
        /// </summary>
        public ReviewTransferWorker()
        {
            // Resets the state fields and builds two ReviewFile objects that describe the device's
            // Global.xml and Playlists.xml under /app/app/Settings. Both are staged locally in the
            // tmpGlobal folder, which CheckCompatibility creates before its silent download.
            this.currentOperation = ReviewManager.ReviewOperation.Nothing;
            this.transferItems = null;
            this.sendMethod = MMIItemsSendMethod.OnlyPlaylistsWithTemporaryNames;
            this.globalsFile = null;
            this.terminateTransfer = false;
            this.cancelTransfer = false;
            this.forceTransfer = false;
            this.retryTransfer = false;
            // The display name depends on Program.SuperUser: super users see the real file name,
            // while others see a localized Setting label with _0 appended.
            this.globalsFile = new ReviewFile(0, false, TemporaryGlobalPath, TemporaryGlobalPath, "/app/app/Settings", "Global.xml", Program.SuperUser ? "Global.xml" : LocalizationManager.GetString("Setting") + "_0", ReviewManager.ReviewGroupType.Unknown, "", "", "", "");
            // The second argument to LocalizationManager is PlaylistSetting, so non-super users
            // see that localized label instead of Playlists.xml.
            this.playlistsFile = new ReviewFile(0, false, TemporaryGlobalPath, TemporaryGlobalPath, "/app/app/Settings", "Playlists.xml", Program.SuperUser ? "Playlists.xml" : LocalizationManager.GetString("PlaylistSetting"), ReviewManager.ReviewGroupType.Unknown, "", "", "", "");
        }
        /// <summary>
        /// Class destructor
        /// </summary>
        ~ReviewTransferWorker()
        {
            // Runs on the finalizer thread and deletes the locally edited copies of Global.xml and
            // Playlists.xml that merges leave in the temporary global folder. Each delete happens
            // only when its file exists.
            if (this.globalsFile != null)
                if (SystemUtil.FileExists(this.globalsFile.FullName_Win_Edited))
                    SystemUtil.DeleteFile(this.globalsFile.FullName_Win_Edited);
            // Checked on its own, so a missing globals copy does not stop the playlists copy from
            // being removed.
            if (this.playlistsFile != null)
                if (SystemUtil.FileExists(this.playlistsFile.FullName_Win_Edited))
                    SystemUtil.DeleteFile(this.playlistsFile.FullName_Win_Edited);
        }
        /// <summary>
        /// Disconnect the ssh connection
        /// </summary>
        public void Disconnect()
        {
            // Closes each connection that is open and then drops the reference. The next Send or
            // Receive therefore builds a new sshComm and subscribes its four transfer events
            // again.
            if (this.sshComm != null)
            {
                if (this.sshComm.IsConnected)
                    this.sshComm.Disconnect();
                this.sshComm = null;
            }
            // sshComm1 has no events subscribed, so dropping it needs nothing more than
            // disconnecting.
            if (this.sshComm1 != null)
            {
                if (this.sshComm1.IsConnected)
                    this.sshComm1.Disconnect();
                this.sshComm1 = null;
            }
        }
        /// <summary>
        /// Sending method that has to be run inside a working thread
        /// </summary>
        public void Send()
        {
            // retcode carries the result through every phase: each phase runs only while it is
            // still Ok, and the switch after the try block turns it into the final status event.
            RetCodes retcode = RetCodes.Ok;
            List<TestResult> TestResults = null;
            ReviewFile tmpFileToSend = null;
            long originalSize = 0, transferredSize = 0;
            // Retry first holds the attempts left for the current item. The cleaning script size
            // check reuses it, and it is then reassigned from the auto-close timeout setting.
            int Retry = 0;
            List<string> linuxFolderContent = null;
            // Holds the full device paths of files already present in the playlist folders. The
            // cleaning script removes each of them with rm -f, and temporary names are drawn so
            // they never match one.
            List<string> filesToRenameInSend = null;
            // One entry per renamed item, holding the device folder as Key, the temporary name as
            // Title and the final name as Value; the script moves Title to Value.
            List<TripleString> filesToRenameInReceive = null;
            // Each playlist group whose device folder has been listed. Only items in these groups
            // get temporary names.
            List<ReviewManager.ReviewGroupType> playlistsGroups = null;
            ReviewManager.ReviewGroupType currentPlaylistGroup = ReviewManager.ReviewGroupType.Unknown;
            StreamWriter cleaningSingleFile = null;
            string cleaningLine = "";
            // Set when a merge returns OperationCancelled. From then on, Global.xml and
            // Playlists.xml items are only reported as done, never sent.
            bool removeEditedFilesOnExit = false;
            // Stays Classic unless CheckCompatibility finds the package and device modes equal.
            // International selects the playlist merge path below.
            PlaylistManagementMode remotePlaylistManagementMode = PlaylistManagementMode.Classic;

            try
            {
                // All control flags are cleared first, so commands left from a previous run,
                // including the Retry that may have started this call, do not act on it.
                this.terminateTransfer = false;
                this.cancelTransfer = false;
                this.retryTransfer = false;
                this.forceTransfer = false;
                this.wholeGlobalTransfered = false;
                this.wholeStateMachineTransfered = false;
                this.wholePlaylistsTransfered = false;
                // With no status subscriber, the whole transfer body is skipped and control goes
                // straight to the final status switch.
                if (this.ReviewTransferStatusChange != null)
                {
                    this.currentOperation = ReviewManager.ReviewOperation.Export;
                    // Tells the form it must stay open while the transfer runs; the matching true
                    // is raised after the final status.
                    if (this.ReviewFormClosable != null)
                        this.ReviewFormClosable(this, new ReviewFormClosableEventArgs(false));
                    // Created only when absent, so a connection kept by DisconnectAfterTransfer
                    // being false is reused with the handlers it already has.
                    if (this.sshComm == null)
                    {
                        this.sshComm = new GigaTouch.SshComm.SshComm();
                        this.sshComm.SshTransferStarted += new EventHandler<SshTransferEventArgs>(this.sshComm_SshTransferStarted);
                        this.sshComm.SshTransferUpdated += new EventHandler<SshTransferEventArgs>(this.sshComm_SshTransferUpdated);
                        this.sshComm.SshTransferTerminated += new EventHandler<SshTransferEventArgs>(this.sshComm_SshTransferTerminated);
                        this.sshComm.SshTransferInterrupted += new EventHandler<Renci.SshNet.Common.ExceptionEventArgs>(this.sshComm_SshTransferInterrupted);
                    }
                    this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.Connecting));
                    // A cancel that arrived before connecting ends the run with OperationCancelled
                    // before any SSH call is made.
                    if (this.CancelTransfer)
                    {
                        this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.UserCancelled));
                        retcode = RetCodes.OperationCancelled;
                    }
                    if (retcode == RetCodes.Ok)
                        retcode = this.sshComm.Connect();

                    // The full check runs only when a package is set. Any non-null result list
                    // counts as MachineNotCompatible whatever code the check returned, and the
                    // playlist management mode it returns chooses the merge path later.
                    if (retcode == RetCodes.Ok && this.package != null)
                    {
                        this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.CheckingMachineCompatibility));
                        retcode = CheckCompatibility(false, Program.NetworkConfig.ActualConnection, out TestResults, out remotePlaylistManagementMode);
                        if (TestResults != null)
                            retcode = RetCodes.MachineNotCompatible;
                    }
                    if (retcode == RetCodes.Ok)
                    {
                        // Half-second pause before probing. ReceiveItem on MMIUpdateInProgress
                        // returns Ok when the flag is present, meaning the device is busy, and
                        // FileDoesNotExist when it is free.
                        Thread.Sleep(500);
                        this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.CheckingMachineStatus));
                        retcode = this.sshComm.ReceiveItem(transferFile_Updating);
                    }
                    // Free device: if XmlFilesNeedReload is still there, the run stops with
                    // TouchRebooting. If that file is missing too, retcode stays FileDoesNotExist
                    // and the claim step below runs.
                    if (retcode == RetCodes.FileDoesNotExist)
                    {
                        retcode = this.sshComm.ReceiveItem(transferFile_XmlFilesNeedReload);
                        if (retcode == RetCodes.Ok)
                            retcode = RetCodes.TouchRebooting;
                    }
                    else if (retcode == RetCodes.Ok)
                    {
                        // Busy device: a cancel already pending skips the wait entirely.
                        if (retcode == RetCodes.Ok && this.CancelTransfer)
                        {
                            this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.UserCancelled));
                            retcode = RetCodes.OperationCancelled;
                            this.terminateTransfer = false;
                        }
                        if (retcode != RetCodes.OperationCancelled)
                        {
                            // TouchUpdating remains the result unless a command changes it. The
                            // loop polls every 500 ms until an OK, Cancel, Ignore or Retry command
                            // sets one of the four flags.
                            retcode = RetCodes.TouchUpdating;
                            this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.MachineUpdating));
                            do
                            {
                                Thread.Sleep(500);
                            }
                            while (!this.TerminateTransfer && !this.CancelTransfer && !this.ForceTransfer && !this.RetryTransfer);
                            // Retry wins over Ignore: FailButTraced later shows Initializing, and
                            // the idle loop starts a new Send. Ignore alone gives Ok and the
                            // export goes on over the existing flag. OK alone leaves
                            // TouchUpdating, which is reported as an error.
                            if (this.RetryTransfer)
                                retcode = RetCodes.FailButTraced;
                            if (retcode == RetCodes.TouchUpdating && this.ForceTransfer)
                                retcode = RetCodes.Ok;
                        }
                        // A cancel that came with Ignore turns the forced Ok into
                        // OperationCancelled. Clearing terminateTransfer keeps the final idle loop
                        // waiting for a later command.
                        if (retcode == RetCodes.Ok && this.CancelTransfer)
                        {
                            this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.UserCancelled));
                            retcode = RetCodes.OperationCancelled;
                            this.terminateTransfer = false;
                        }
                    }
                    // Claims the device by creating MMIUpdateInProgress. Only runs when neither
                    // flag file was found, because a forced run already has the flag in place.
                    if (retcode == RetCodes.FileDoesNotExist)
                    {
                        this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.SecuringConnection));
                        retcode = this.sshComm.CreateItem(transferFile_Updating);
                    }
                    if (retcode == RetCodes.Ok && this.CancelTransfer)
                    {
                        this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.UserCancelled));
                        retcode = RetCodes.OperationCancelled;
                        this.terminateTransfer = false;
                    }
                    // Removes the UpdateFromGT folder under the package's UpdatesFromGTPath before
                    // anything is sent; the path is joined with exactly one slash.
                    if (retcode == RetCodes.Ok)
                        retcode = this.sshComm.DeleteFolder(GigaTouchGlobal.CurrentPackage.UpdatesFromGTPath.TrimEnd('/') + "/" + transferFolder_Linux);
                    if (retcode == RetCodes.Ok && this.CancelTransfer)
                    {
                        this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.UserCancelled));
                        retcode = RetCodes.OperationCancelled;
                        this.terminateTransfer = false;
                    }
                    // Scans the items for the temporary-name method only. It takes playlist items
                    // in the direct, disabled, rotation and standby groups, leaving out Global.xml
                    // and Playlists.xml.
                    if (retcode == RetCodes.Ok)
                    {
                        for (int i = 0; i < this.transferItems.Count; i++)
                        {
                            if (this.sendMethod == MMIItemsSendMethod.OnlyPlaylistsWithTemporaryNames)
                            {
                                if (this.transferItems[i].ParentGroupType == ReviewManager.ReviewGroupType.PlaylistDirect || this.transferItems[i].ParentGroupType == ReviewManager.ReviewGroupType.PlaylistDisabled || this.transferItems[i].ParentGroupType == ReviewManager.ReviewGroupType.PlaylistRotation || this.transferItems[i].ParentGroupType == ReviewManager.ReviewGroupType.PlaylistStandby)
                                {
                                    if (this.transferItems[i].Name_Original != this.globalsFile.Name_Original && this.transferItems[i].Name_Original != this.playlistsFile.Name_Original)
                                    {
                                        if (playlistsGroups == null)
                                            playlistsGroups = new List<ReviewManager.ReviewGroupType>();
                                        // A group's device folder is listed when its group differs
                                        // from the previous playlist item's. With items grouped as
                                        // A, A, B only two listings happen, while A, B, A lists
                                        // folder A twice and records its files twice.
                                        if (this.transferItems[i].ParentGroupType != currentPlaylistGroup)
                                        {
                                            currentPlaylistGroup = this.transferItems[i].ParentGroupType;
                                            playlistsGroups.Add(currentPlaylistGroup);
                                            // Uses the main sshComm connection. A failed listing
                                            // sets retcode and stops all later phases, because the
                                            // send loop checks retcode before each item.
                                            retcode = this.sshComm.GetTouchFolderContent(this.transferItems[i].Path_Linux_Send, out linuxFolderContent);
                                            if (retcode == RetCodes.Ok && linuxFolderContent != null)
                                            {
                                                if (filesToRenameInSend == null)
                                                    filesToRenameInSend = new List<string>();
                                                for (int j = 0; j < linuxFolderContent.Count; j++)
                                                {
                                                    // Every file found becomes a removal target for the
                                                    // cleaning script, except a file named 0.mp4 in the
                                                    // PlaylistDirect folder, which is left out of the
                                                    // list.
                                                    if (!(this.transferItems[i].ParentGroupType == ReviewManager.ReviewGroupType.PlaylistDirect && linuxFolderContent[j] == "0.mp4"))
                                                        filesToRenameInSend.Add(this.transferItems[i].Path_Linux_Send.TrimEnd('/') + "/" + linuxFolderContent[j]);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    if (retcode == RetCodes.Ok)
                    {
                        // Re-enabled here because the silent download in CheckCompatibility turned
                        // forwarding off.
                        this.forwardTransferEvents = true;

                        if (this.transferItems != null)
                        {
                            for (int i = 0; i < this.transferItems.Count; i++)
                            {
                                // tmpFileToSend is a new ReviewFile built from the list item. The
                                // temporary name and merge settings below are written on it, not
                                // on the item in transferItems.
                                tmpFileToSend = new ReviewFile(this.transferItems[i]);
                                if (playlistsGroups != null)
                                {
                                    if (this.sendMethod == MMIItemsSendMethod.OnlyPlaylistsWithTemporaryNames)
                                    {
                                        // A file gets a temporary name only if its group was
                                        // listed above, so items outside playlist groups keep
                                        // their own names.
                                        for (int j = 0; j < playlistsGroups.Count; j++)
                                        {
                                            if (playlistsGroups[j] == tmpFileToSend.ParentGroupType)
                                            {
                                                if (tmpFileToSend.Name_Original != this.globalsFile.Name_Original && tmpFileToSend.Name_Original != this.playlistsFile.Name_Original)
                                                {
                                                    if (filesToRenameInReceive == null)
                                                        filesToRenameInReceive = new List<TripleString>();
                                                    // Draws names until the resulting device path is not
                                                    // among the files the script will delete; otherwise
                                                    // rm -f would remove the newly uploaded file. The
                                                    // recorded triple lets the script move the temporary
                                                    // name back to the original name afterwards.
                                                    do
                                                    {
                                                        tmpFileToSend.Name_Send = TemporaryFilesManager.TempFileName + SystemUtil.GetFileExtension(tmpFileToSend.Name_Original);
                                                    }
                                                    while (GigaTouchGlobal.IsIntoList(tmpFileToSend.FullName_Linux_Send, filesToRenameInSend));
                                                    filesToRenameInReceive.Add(new TripleString(tmpFileToSend.Path_Linux_Send, tmpFileToSend.Name_Send, tmpFileToSend.Name_Original));
                                                }
                                            }
                                        }
                                    }
                                }

                                // Each item starts with the full retry count from the network
                                // settings. A failure from any earlier step ends the loop before
                                // the item is sent.
                                Retry = Program.NetworkConfig.Retries;
                                if (retcode != RetCodes.Ok)
                                    break;
                                
                                // Global.xml and Playlists.xml items are merged into the device
                                // copies downloaded earlier, unless whole files are to be sent.
                                if (tmpFileToSend.Name_Original == this.globalsFile.Name_Original || tmpFileToSend.Name_Original == this.playlistsFile.Name_Original)
                                {
                                    if (!this.TransferEntireMergeFiles)
                                    {
                                        // In International mode, a merge file belonging to a
                                        // playlist group is merged with MergePlaylistInfo, which
                                        // also needs the device Playlists.xml; every other merge
                                        // file uses MergeGlobalInfo into the downloaded
                                        // Global.xml.
                                        if (remotePlaylistManagementMode == PlaylistManagementMode.International)
                                        {
                                            if (tmpFileToSend.ParentGroupType == ReviewManager.ReviewGroupType.PlaylistDirect || tmpFileToSend.ParentGroupType == ReviewManager.ReviewGroupType.PlaylistRotation || tmpFileToSend.ParentGroupType == ReviewManager.ReviewGroupType.PlaylistDisabled || tmpFileToSend.ParentGroupType == ReviewManager.ReviewGroupType.PlaylistStandby)
                                            {
                                                if (retcode == RetCodes.Ok)
                                                {
                                                    // The device Playlists.xml is fetched only when no
                                                    // local copy exists yet. ReceiveSilently returns no
                                                    // code, so the file's presence is the success test.
                                                    if (!SystemUtil.FileExists(this.playlistsFile.FullName_Win_Current))
                                                    {
                                                        retcode = this.sshComm.Connect();
                                                        ReceiveSilently(this.playlistsFile, Program.NetworkConfig.ActualConnection);
                                                        if (!SystemUtil.FileExists(this.playlistsFile.FullName_Win_Current))
                                                            retcode = RetCodes.ConnectionProblem;
                                                        // ReceiveSilently switched forwarding off, so it is
                                                        // switched back on before the merged file is sent.
                                                        this.forwardTransferEvents = true;
                                                    }
                                                }
                                                if (retcode == RetCodes.Ok)
                                                    retcode = GigaTouch.Package.Package.MergePlaylistInfo(this.globalsFile, tmpFileToSend, this.playlistsFile);
                                            }
                                            else
                                            {
                                                retcode = GigaTouch.Package.Package.MergeGlobalInfo(tmpFileToSend, this.globalsFile);
                                            }
                                        }
                                        else
                                        {
                                            retcode = GigaTouch.Package.Package.MergeGlobalInfo(tmpFileToSend, this.globalsFile);
                                        }
                                        // A merge returning OperationCancelled does not stop the
                                        // export: the code is reset to Ok, and the merge files are
                                        // reported without being sent.
                                        if (retcode == RetCodes.OperationCancelled)
                                        {
                                            removeEditedFilesOnExit = true;
                                            retcode = RetCodes.Ok;
                                        }
                                        // The item is pointed at the edited folder of the globals
                                        // copy and marked not saved and not sent before the send
                                        // loop.
                                        tmpFileToSend.Path_Win_Edited = this.globalsFile.Path_Win_Edited;
                                        tmpFileToSend.Saved = false;
                                        tmpFileToSend.Sent = false;
                                    }
                                }
                                // Transfer page
                                if (removeEditedFilesOnExit)
                                {
                                    // Once a merge was cancelled, each Global.xml or Playlists.xml
                                    // item gets start, 100 percent and terminate events, so the
                                    // transfer page shows it done although nothing was sent.
                                    if (tmpFileToSend.Name_Original == "Global.xml" || tmpFileToSend.Name_Original == "Playlists.xml")
                                    {
                                        this.FileTransferStarted(this, new SshTransferEventArgs(tmpFileToSend));
                                        tmpFileToSend.TransferPercentage = 100;
                                        this.FileTransferUpdated(this, new SshTransferEventArgs(tmpFileToSend));
                                        tmpFileToSend.TransferResult = RetCodes.Ok;
                                        this.FileTransferTerminated(this, new SshTransferEventArgs(tmpFileToSend));
                                    }
                                }
                                // Every other item goes to the transfer branch, as do the merge
                                // files when no merge was cancelled.
                                if (!removeEditedFilesOnExit || (tmpFileToSend.Name_Original != "Global.xml" && tmpFileToSend.Name_Original != "Playlists.xml"))
                                {
                                    // Files already sent whole earlier in this run get the same
                                    // synthetic completion events instead of a second upload. The
                                    // whole*Transfered flags are set further down only when
                                    // transferEntireMergeFiles is true.
                                    if (removeEditedFilesOnExit && (tmpFileToSend.Name_Original == "Global.xml" || tmpFileToSend.Name_Original == "Playlists.xml") || tmpFileToSend.Name_Original == "Global.xml" && this.wholeGlobalTransfered || (tmpFileToSend.Name_Original == "Playlists.xml" && this.wholePlaylistsTransfered || tmpFileToSend.Name_Original == "StateMachine00.xml" && this.wholeStateMachineTransfered))
                                    {
                                        this.FileTransferStarted(this, new SshTransferEventArgs(tmpFileToSend));
                                        tmpFileToSend.TransferPercentage = 100;
                                        this.FileTransferUpdated(this, new SshTransferEventArgs(tmpFileToSend));
                                        tmpFileToSend.TransferResult = RetCodes.Ok;
                                        this.FileTransferTerminated(this, new SshTransferEventArgs(tmpFileToSend));
                                    }
                                    else
                                    {
                                        // Retry loop for one item. Each pass reports SendingFile,
                                        // checks for a cancel, connects, sends, then verifies the
                                        // size, and it repeats only on failure while attempts
                                        // remain and the CheckFileSizesAndRetryTransfres setting
                                        // is on.
                                        do
                                        {
                                            this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.SendingFile));
                                            if (retcode == RetCodes.Ok && this.CancelTransfer)
                                            {
                                                this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.UserCancelled));
                                                retcode = RetCodes.OperationCancelled;
                                                this.terminateTransfer = false;
                                            }
                                            if (retcode != RetCodes.Ok)
                                                break;
                                            tmpFileToSend.SendMethod = this.sendMethod;
                                            // Connect is called before each attempt. Any failure
                                            // other than FileDoesNotExist, whether from connecting
                                            // or sending, ends the loop at once.
                                            retcode = this.sshComm.Connect();
                                            if (retcode == RetCodes.Ok)
                                            {
                                                retcode = this.sshComm.SendItem(tmpFileToSend, out originalSize); ;
                                            }
                                            if (retcode != RetCodes.Ok)
                                            {
                                                // FileDoesNotExist counts as success: a missing
                                                // source file is skipped and gets no size check.
                                                if (retcode != RetCodes.FileDoesNotExist)
                                                    break;
                                                else
                                                    retcode = RetCodes.Ok;
                                            }
                                            else
                                            {
                                                this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.CheckingTransfer));
                                                // Compares the local and remote sizes through
                                                // SshComm; originalSize is passed by reference and
                                                // may be updated there.
                                                retcode = this.sshComm.CheckFileSize(tmpFileToSend, out transferredSize, ref originalSize);
                                                if (retcode != RetCodes.Ok)
                                                {
                                                    // The attempt number logged is Retries minus the
                                                    // attempts left, counted before the decrement. With
                                                    // Retries set to 3, the first failure logs transfer
                                                    // 0 and the second logs transfer 1.
                                                    GigaTouchGlobal.WriteLog("SendItem: transfer " + (Program.NetworkConfig.Retries - Retry).ToString() + " of file " + tmpFileToSend.Name_Original + " failed because file size of original file (" + originalSize.ToString() + ") and transfered file (" + transferredSize.ToString() + ") differs");
                                                }
                                                // A connection problem ends retries at once. A plain
                                                // size mismatch leaves retcode not Ok, so with
                                                // Retries 3 and two mismatches the third attempt
                                                // still runs, with Retry at 1.
                                                if (retcode == RetCodes.ConnectionProblem)
                                                    break;
                                            }
                                            Retry--;
                                            if (retcode == RetCodes.Ok && this.CancelTransfer)
                                            {
                                                this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.UserCancelled));
                                                retcode = RetCodes.OperationCancelled;
                                                this.terminateTransfer = false;
                                            }
                                        } while (Retry > 0 && retcode != RetCodes.Ok && Program.UserConfig.CheckFileSizesAndRetryTransfres);
                                    }
                                }

                                // A cancel after the item is done stops the outer loop at its next
                                // pass through the retcode check.
                                if (retcode == RetCodes.Ok && this.CancelTransfer)
                                {
                                    this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.UserCancelled));
                                    retcode = RetCodes.OperationCancelled;
                                    this.terminateTransfer = false;
                                }

                                // Remembers which whole files were sent, so later items with the
                                // same names get only synthetic events.
                                if (retcode == RetCodes.Ok && this.transferEntireMergeFiles)
                                {
                                    if (tmpFileToSend.Name_Original == "Global.xml")
                                        this.wholeGlobalTransfered = true;
                                    if (tmpFileToSend.Name_Original == "Playlists.xml")
                                        this.wholePlaylistsTransfered = true;
                                    if (tmpFileToSend.Name_Original == "StateMachine00.xml")
                                        this.wholeStateMachineTransfered = true;
                                }
                            }
                        }
                    }
                    // Release phase: runs only after every item succeeded.
                    if (retcode == RetCodes.Ok)
                    {
                        this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.ReleasingMachine));
                        if (retcode == RetCodes.Ok)
                        {
                            // && binds tighter than ||, so the script is written when any existing
                            // files were listed for removal, or when renames exist together with
                            // playlist groups.
                            if (filesToRenameInSend != null || filesToRenameInReceive != null && playlistsGroups != null)
                            {
                                // The script is written into the local tmpTransfer folder and
                                // lists its removals first, then the renames, then its own
                                // deletion.
                                cleaningSingleFile = new StreamWriter(transferFile_CleanPlaylist.FullName_Win_Current);
                                if (cleaningSingleFile != null)
                                {
                                    if (filesToRenameInSend != null)
                                    {
                                        for (int i = 0; i < filesToRenameInSend.Count; i++)
                                        {
                                            // Each path is wrapped by QuoteShellArgument, so names
                                            // with spaces or quotes stay a single rm argument.
                                            cleaningLine = "rm -f " + QuoteShellArgument(filesToRenameInSend[i]) + " \n";
                                            cleaningSingleFile.Write(cleaningLine);
                                        }
                                    }
                                    if (filesToRenameInReceive != null)
                                    {
                                        // sync flushes the device file system between the
                                        // removals, the renames and the final self-removal.
                                        cleaningSingleFile.Write("sync\n");
                                        for (int i = 0; i < filesToRenameInReceive.Count; i++)
                                        {
                                            // Moves folder/temporary-name to folder/original-name;
                                            // each side is quoted separately and the folder gets
                                            // exactly one trailing slash.
                                            cleaningLine = "mv -f " + QuoteShellArgument(filesToRenameInReceive[i].Key.TrimEnd('/') + "/" + filesToRenameInReceive[i].Title) + " " + QuoteShellArgument(filesToRenameInReceive[i].Key.TrimEnd('/') + "/" + filesToRenameInReceive[i].Value) + " \n";
                                            cleaningSingleFile.Write(cleaningLine);
                                        }
                                    }
                                    cleaningSingleFile.Write("sync\n");
                                    // The last line deletes the script's own device path;
                                    // TrimStart with a single leading slash added guarantees
                                    // exactly one.
                                    cleaningLine = "rm -f " + QuoteShellArgument("/" + transferFile_CleanPlaylist.FullName_Linux_Send.TrimStart('/')) + " \n";
                                    cleaningSingleFile.Write(cleaningLine);
                                    cleaningSingleFile.Close();
                                }
                                // Forwarding is turned off so the script upload does not show as
                                // an item on the transfer page.
                                this.forwardTransferEvents = false;
                                if (this.sshComm.Connect() == RetCodes.Ok)
                                {
                                    // The send result is replaced by the size check in the loop
                                    // below. That loop always runs at least once and repeats while
                                    // sizes differ and the leftover Retry count from the item loop
                                    // is above zero.
                                    retcode = this.sshComm.SendItem(transferFile_CleanPlaylist, out originalSize);
                                    do
                                    {
                                        retcode = this.sshComm.CheckFileSize(transferFile_CleanPlaylist, out transferredSize, ref originalSize);
                                        Retry--;
                                    } while (retcode != RetCodes.Ok && Retry > 0);
                                    if (Program.UserConfig.SuperLog_NetCommDetails)
                                        GigaTouchGlobal.WriteLog("[NetCommDetails] Cleaning script send: Path=/app/app/ Name=" + transferFile_CleanPlaylist.Name_Send);
                                }
                                // The local script is deleted only when its size check passed;
                                // otherwise it stays in tmpTransfer.
                                if (retcode == RetCodes.Ok)
                                    SystemUtil.DeleteFile(transferFile_CleanPlaylist.FullName_Win_Current);
                            }
                        }
                        // After a successful export without a cancel, XmlFilesNeedReload is
                        // created on the device. A later transfer that finds it without the busy
                        // flag stops with TouchRebooting.
                        if (retcode == RetCodes.Ok && !this.CancelTransfer)
                        {
                            if (this.sshComm.Connect() == RetCodes.Ok)
                            {
                                this.sshComm.CreateItem(transferFile_XmlFilesNeedReload);
                            }
                        }
                    }
                    // After a cancel the claim is dropped here. The release after the status
                    // switch also deletes the flag for OperationCancelled.
                    if (this.CancelTransfer)
                    {
                        if (this.sshComm.Connect() == RetCodes.Ok)
                        {
                            this.sshComm.DeleteItem(transferFile_Updating);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception becomes the code returned by WriteException, so the status switch
                // reports it as an error instead of the thread ending.
                retcode = GigaTouchGlobal.WriteException(ex);
            }
            Retry = Program.UserConfig.AutoCloseTransferTimeout;
            // FailButTraced, set when Retry was chosen during the busy-device wait, shows
            // Initializing instead of an error. Every other failure is reported with its code and
            // any compatibility results.
            switch (retcode)
            {
                case RetCodes.Ok:
                    this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.ProcessedOk));
                    break;
                case RetCodes.FailButTraced:
                    this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.Initializing));
                    break;
                default:
                    this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.ProcessedError, retcode, TestResults));
                    break;
            }
            // The form may close from now on, even while the idle loop below is still waiting.
            if (this.ReviewFormClosable != null)
                this.ReviewFormClosable(this, new ReviewFormClosableEventArgs(true));
            // The claim is released only on success or cancel. Other failures, including
            // TouchUpdating where the flag belongs to another transfer, leave it in place.
            if (retcode == RetCodes.Ok || retcode == RetCodes.OperationCancelled)
            {
                if (this.sshComm.Connect() == RetCodes.Ok)
                {
                    this.sshComm.DeleteItem(transferFile_Updating);
                }
            }
            if (this.DisconnectAfterTransfer)
            {
                if (this.sshComm != null)
                    this.sshComm.Disconnect();
                this.sshComm = null;
            }
            // The worker polls once a second until TerminateTransfer is set, and a Retry command
            // runs Send again on this same thread. The nested call clears the flags, runs a whole
            // transfer and its own idle loop, then raises ReviewTransferTerminated; when it
            // returns, TerminateTransfer is still set and this loop ends as well.
            do
            {
                if (this.RetryTransfer)
                {
                    this.RetryTransfer = false;
                    this.Send();
                }
                else
                {
                    Thread.Sleep(1000);
                }
            } while (!this.TerminateTransfer);
            if (this.DisconnectAfterTransfer)
            {
                if (this.sshComm != null)
                    this.sshComm.Disconnect();
                this.sshComm = null;
            }
            // Raised once the idle loop ends; a nested Send raises it too, before this call does.
            if (this.ReviewTransferTerminated != null)
                this.ReviewTransferTerminated(this, new EventArgs());
            this.currentOperation = ReviewManager.ReviewOperation.Nothing;
        }
        /// <summary>
        /// Receiving method that has to be run inside a working thread
        /// </summary>
        public void Receive()
        {
            // Receive mirrors Send without renaming, merging or a cleaning script: items are
            // pulled straight into their Windows paths.
            RetCodes retcode = RetCodes.Ok;
            List<TestResult> TestResults = null;
            PlaylistManagementMode startPlaylistManagementMode = PlaylistManagementMode.Classic;
            long original = 0, transfered = 0;
            int Retry = 0;
            bool playlist1Exists = false;
            // Kept apart from retcode so the FileDoesNotExist result of the flag probe survives a
            // successful Playlist1 check.
            RetCodes playlist1Retcode = RetCodes.Ok;

            try
            {
                // Flags are cleared for the same reason as in Send; a Retry command that started
                // this nested call is cleared here.
                this.terminateTransfer = false;
                this.cancelTransfer = false;
                this.retryTransfer = false;
                this.forceTransfer = false;
                this.wholeGlobalTransfered = false;
                this.wholeStateMachineTransfered = false;
                this.wholePlaylistsTransfered = false;
                if (this.ReviewTransferStatusChange != null)
                {
                    // Marks the operation as Import until the method returns.
                    this.currentOperation = ReviewManager.ReviewOperation.Import;
                    if (this.ReviewFormClosable != null)
                        this.ReviewFormClosable(this, new ReviewFormClosableEventArgs(false));
                    // Same lazy creation as in Send, sharing the sshComm field, so the two methods
                    // cannot run on one instance at the same time without sharing a connection.
                    if (this.sshComm == null)
                    {
                        this.sshComm = new GigaTouch.SshComm.SshComm();
                        this.sshComm.SshTransferStarted += new EventHandler<SshTransferEventArgs>(this.sshComm_SshTransferStarted);
                        this.sshComm.SshTransferUpdated += new EventHandler<SshTransferEventArgs>(this.sshComm_SshTransferUpdated);
                        this.sshComm.SshTransferTerminated += new EventHandler<SshTransferEventArgs>(this.sshComm_SshTransferTerminated);
                        this.sshComm.SshTransferInterrupted += new EventHandler<Renci.SshNet.Common.ExceptionEventArgs>(this.sshComm_SshTransferInterrupted);
                    }
                    this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.Connecting));
                    if (this.CancelTransfer)
                    {
                        this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.UserCancelled));
                        retcode = RetCodes.OperationCancelled;
                    }
                    if (retcode == RetCodes.Ok)
                        retcode = this.sshComm.Connect();
                    // Import always checks with pRemoteOnly true, so only the device's own
                    // structure version is judged and no package values are compared.
                    if (retcode == RetCodes.Ok)
                    {
                        this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.CheckingMachineCompatibility));
                        retcode = CheckCompatibility(true, Program.NetworkConfig.ActualConnection, out TestResults, out startPlaylistManagementMode);
                        if (TestResults != null)
                            retcode = RetCodes.MachineNotCompatible;
                    }
                    if (retcode == RetCodes.Ok)
                    {
                        // Same probe as in Send: Ok means the busy flag exists, and
                        // FileDoesNotExist means the device is free.
                        Thread.Sleep(500);
                        this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.CheckingMachineStatus));
                        retcode = this.sshComm.ReceiveItem(transferFile_Updating);
                    }
                    // A free device with XmlFilesNeedReload still present gives TouchRebooting,
                    // just as in Send.
                    if (retcode == RetCodes.FileDoesNotExist)
                    {
                        retcode = this.sshComm.ReceiveItem(transferFile_XmlFilesNeedReload);
                        if (retcode == RetCodes.Ok)
                            retcode = RetCodes.TouchRebooting;
                    }
                    else if (retcode == RetCodes.Ok)
                    {
                        if (retcode == RetCodes.Ok && this.CancelTransfer)
                        {
                            this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.UserCancelled));
                            retcode = RetCodes.OperationCancelled;
                            this.terminateTransfer = false;
                        }
                        if (retcode != RetCodes.OperationCancelled)
                        {
                            // Same busy-device wait as in Send: Retry gives FailButTraced, Ignore
                            // gives Ok, and OK leaves TouchUpdating as an error.
                            retcode = RetCodes.TouchUpdating;
                            this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.MachineUpdating));
                            do
                            {
                                Thread.Sleep(500);
                            }
                            while (!this.TerminateTransfer && !this.CancelTransfer && !this.ForceTransfer && !this.RetryTransfer);
                            if (this.RetryTransfer)
                                retcode = RetCodes.FailButTraced;
                            if (retcode == RetCodes.TouchUpdating && this.ForceTransfer)
                                retcode = RetCodes.Ok;
                        }
                        if (retcode == RetCodes.Ok && this.CancelTransfer)
                        {
                            this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.UserCancelled));
                            retcode = RetCodes.OperationCancelled;
                            this.terminateTransfer = false;
                        }
                    }
                    // When Playlist1 exists on the panel's SD path, a matching folder is created
                    // in the unpacked package. Its own code is kept apart, so FileDoesNotExist
                    // (neither flag file found) still reaches the claim below.
                    if (retcode == RetCodes.Ok || retcode == RetCodes.FileDoesNotExist)
                    {
                        // The existence check runs on the main connection under the device SD
                        // path. Its own failure, or a failed local folder creation, replaces
                        // retcode.
                        playlist1Retcode = this.sshComm.FolderExists(PathManager.SD_Linux.TrimEnd('/') + "/Playlist1", out playlist1Exists);
                        if (playlist1Retcode == RetCodes.Ok)
                        {
                            if (playlist1Exists)
                                playlist1Retcode = SystemUtil.CreateFolder(this.package.BaseUnpackedPath.TrimEnd('\\') + "\\" + PathManager.App.TrimEnd('/') + "/Playlist1", false);
                        }
                        if (playlist1Retcode != RetCodes.Ok)
                            retcode = playlist1Retcode;
                    }
                    // Claims the device only when neither flag file was found.
                    if (retcode == RetCodes.FileDoesNotExist)
                    {
                        this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.SecuringConnection));
                        retcode = this.sshComm.CreateItem(transferFile_Updating);
                    }
                    if (retcode == RetCodes.Ok && this.CancelTransfer)
                    {
                        this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.UserCancelled));
                        retcode = RetCodes.OperationCancelled;
                        this.terminateTransfer = false;
                    }
                    // A null item list skips the transfer and goes straight to the release step.
                    if (retcode == RetCodes.Ok && this.transferItems != null)
                    {
                        this.forwardTransferEvents = true;
                        for (int i = 0; i < this.transferItems.Count; i++)
                        {
                            // Full retry budget per item; a failure on an earlier item ends the
                            // loop here.
                            Retry = Program.NetworkConfig.Retries;
                            if (retcode != RetCodes.Ok)
                                break;

                            // Transfer page
                            if (this.transferItems[i].Name_Original == "Global.xml" && this.wholeGlobalTransfered || (this.transferItems[i].Name_Original == "Playlists.xml" && this.wholePlaylistsTransfered || this.transferItems[i].Name_Original == "StateMachine00.xml" && this.wholeStateMachineTransfered))
                            {
                                // Unlike Send, these synthetic events and the TransferPercentage
                                // and TransferResult values change the caller's own list items.
                                this.FileTransferStarted(this, new SshTransferEventArgs(this.transferItems[i]));
                                this.transferItems[i].TransferPercentage = 100;
                                this.FileTransferUpdated(this, new SshTransferEventArgs(this.transferItems[i]));
                                this.transferItems[i].TransferResult = RetCodes.Ok;
                                this.FileTransferTerminated(this, new SshTransferEventArgs(this.transferItems[i]));
                            }
                            else
                            {
                                // Same retry loop as in Send, but each pass reports ReceivingFile
                                // and pulls the item with ReceiveItem.
                                do
                                {
                                    this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.ReceivingFile));
                                    if (retcode == RetCodes.Ok && this.CancelTransfer)
                                    {
                                        this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.UserCancelled));
                                        retcode = RetCodes.OperationCancelled;
                                        this.terminateTransfer = false;
                                    }
                                    if (retcode != RetCodes.Ok)
                                        break;
                                    retcode = this.sshComm.Connect();
                                    if (retcode == RetCodes.Ok)
                                    {
                                        retcode = this.sshComm.ReceiveItem(this.transferItems[i], out original); //original = size
                                    }
                                    if (retcode != RetCodes.Ok)
                                    {
                                        // A file missing on the device counts as success and is
                                        // skipped without a size check.
                                        if (retcode != RetCodes.FileDoesNotExist)
                                            break;
                                        else
                                            retcode = RetCodes.Ok;
                                    }
                                    else
                                    {
                                        this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.CheckingTransfer));
                                        // Size check for the pulled file; a connection problem
                                        // ends retries, while a mismatch retries while attempts
                                        // remain.
                                        retcode = this.sshComm.CheckFileSize(this.transferItems[i], out transfered, ref original);
                                        if (retcode != RetCodes.Ok)
                                        {
                                            // Logged with the same counting as in Send: with
                                            // Retries set to 3, the first failed attempt logs
                                            // transfer 0.
                                            GigaTouchGlobal.WriteLog("SendItem: transfer " + (Program.NetworkConfig.Retries - Retry).ToString() + " of file " + this.transferItems[i].Name_Original + " failed because file size of original file (" + original.ToString() + ") and transfered file (" + transfered.ToString() + ") differs");
                                        }
                                        if (retcode == RetCodes.ConnectionProblem)
                                            break;
                                    }
                                    Retry--;
                                    if (retcode == RetCodes.Ok && this.CancelTransfer)
                                    {
                                        this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.UserCancelled));
                                        retcode = RetCodes.OperationCancelled;
                                        this.terminateTransfer = false;
                                    }
                                } while (Retry > 0 && retcode != RetCodes.Ok && Program.UserConfig.CheckFileSizesAndRetryTransfres);
                            }

                            if (retcode == RetCodes.Ok && this.CancelTransfer)
                            {
                                this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.UserCancelled));
                                retcode = RetCodes.OperationCancelled;
                                this.terminateTransfer = false;
                            }

                            // Records whole files received in this run, so repeats of the same
                            // names get only synthetic events.
                            if (retcode == RetCodes.Ok && this.transferEntireMergeFiles)
                            {
                                if (this.transferItems[i].Name_Original == "Global.xml")
                                    this.wholeGlobalTransfered = true;
                                if (this.transferItems[i].Name_Original == "Playlists.xml")
                                    this.wholePlaylistsTransfered = true;
                                if (this.transferItems[i].Name_Original == "StateMachine00.xml")
                                    this.wholeStateMachineTransfered = true;
                            }
                        }
                    }
                    if (retcode == RetCodes.Ok)
                        this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.ReleasingMachine));
                    // Releases the claim on success or cancel; after a cancel it is deleted again
                    // below, after the status switch.
                    if (retcode == RetCodes.Ok || retcode == RetCodes.OperationCancelled)
                    {
                        if (this.sshComm.Connect() == RetCodes.Ok)
                        {
                            this.sshComm.DeleteItem(transferFile_Updating);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retcode = GigaTouchGlobal.WriteException(ex);
            }
            // Here Retry becomes the auto-close countdown used by the idle loop.
            Retry = Program.UserConfig.AutoCloseTransferTimeout;
            switch (retcode)
            {
                case RetCodes.Ok:
                    this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.ProcessedOk));
                    break;
                case RetCodes.FailButTraced:
                    this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.Initializing));
                    break;
                default:
                    this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.ProcessedError, retcode, TestResults));
                    break;
            }
            // The form may close from now on while the worker keeps waiting for a final command.
            if (this.ReviewFormClosable != null)
                this.ReviewFormClosable(this, new ReviewFormClosableEventArgs(true));
            if (this.CancelTransfer)
            {
                if (this.sshComm.Connect() == RetCodes.Ok)
                {
                    this.sshComm.DeleteItem(transferFile_Updating);
                }
            }
            if (this.DisconnectAfterTransfer)
            {
                if (this.sshComm != null)
                    this.sshComm.Disconnect();
                this.sshComm = null;
            }
            // After a successful import with AutoCloseTransferIfOk on, each one-second pass raises
            // a tick carrying the count left and then decrements it. With a timeout of 5 the ticks
            // carry 5, 4, 3, 2, 1, 0, -1 and so on until TerminateTransfer is set; only the tick's
            // handlers act on the count.
            do
            {
                if (retcode == RetCodes.Ok)
                {
                    if (Program.UserConfig.AutoCloseTransferIfOk)
                    {
                        if (this.ReviewTransferAutoCloseTick != null)
                            this.ReviewTransferAutoCloseTick(this, new ReviewTransferAutoCloseTickEventArgs(Retry));
                        Retry--;
                    }
                }
                if (this.RetryTransfer)
                {
                    // RetryTransfer is not cleared here because the nested Receive clears it at
                    // its start; after it returns, TerminateTransfer is set and this loop ends.
                    this.Receive();
                }
                else
                {
                    Thread.Sleep(1000);
                }
            } while (!this.TerminateTransfer);
            // Raised once the idle loop ends; a nested Receive raises it too.
            if (this.ReviewTransferTerminated != null)
                this.ReviewTransferTerminated(this, new EventArgs());
            this.currentOperation = ReviewManager.ReviewOperation.Nothing;
        }
        /// <summary>
        /// Receive operations done silently
        /// </summary>
        public void ReceiveSilently(ReviewFile pFile, NetworkConnection pConnection)
        {
            // Returns nothing: callers check for the downloaded file on disk to learn whether it
            // arrived.
            RetCodes retcode = RetCodes.Ok;
            long original = 0, transfered = 0;
            int Retry = 0;

            try
            {
                // Forwarding stays off after return, so callers that want progress again must turn
                // it back on, as Send does.
                this.forwardTransferEvents = false;
                // Retry starts at 0 and drops to -1 after the first pass, so the loop body runs
                // exactly once whatever the retry settings.
                do
                {
                    if (retcode == RetCodes.Ok && this.CancelTransfer)
                    {
                        retcode = RetCodes.OperationCancelled;
                        this.terminateTransfer = false;
                    }
                    // Created without event subscriptions, so this download never reports progress
                    // to the form.
                    if (this.sshComm1 == null)
                        this.sshComm1 = new GigaTouch.SshComm.SshComm();
                    if (retcode != RetCodes.Ok)
                        break;
                    // Connects with the connection passed in, whereas the folder helpers call
                    // Connect without arguments.
                    retcode = this.sshComm1.Connect(pConnection);
                    if (retcode == RetCodes.Ok)
                    {
                        retcode = this.sshComm1.ReceiveItem(pFile, out original); //original = size
                    }
                    if (retcode != RetCodes.Ok)
                    {
                        // A missing remote file first counts as Ok; the local existence check
                        // below then turns it into FileDoesNotExist.
                        if (retcode != RetCodes.FileDoesNotExist)
                            break;
                        else
                            retcode = RetCodes.Ok;
                    }
                    else
                    {
                        retcode = this.sshComm1.CheckFileSize(pFile, out transfered, ref original);
                        if (retcode == RetCodes.ConnectionProblem)
                            break;
                    }
                    Retry--;
                    // Cancelling here keeps terminateTransfer false, as Send and Receive do when
                    // they cancel.
                    if (retcode == RetCodes.Ok && this.CancelTransfer)
                    {
                        retcode = RetCodes.OperationCancelled;
                        this.terminateTransfer = false;
                    }
                } while (Retry > 0 && retcode != RetCodes.Ok && Program.UserConfig.CheckFileSizesAndRetryTransfres);
                // On success the edited local copy must exist, or the code becomes
                // FileDoesNotExist, which stays local to this method.
                if (retcode == RetCodes.Ok)
                {
                    if (!SystemUtil.FileExists(pFile.FullName_Win_Edited))
                    {
                        retcode = RetCodes.FileDoesNotExist;
                    }
                }
            }
            catch (Exception ex)
            {
                retcode = GigaTouchGlobal.WriteException(ex);
            }
            // With disconnecting on, sshComm1 is closed and dropped after every silent download.
            if (this.DisconnectAfterTransfer)
            {
                if (this.sshComm1 != null)
                    this.sshComm1.Disconnect();
                this.sshComm1 = null;
            }
        }
        /// <summary>
        /// Check the compatibility between remote file and local package
        /// </summary>
        public RetCodes CheckCompatibility(bool pRemoteOnly, NetworkConnection pConnection, out List<TestResult> pResults, out PlaylistManagementMode pPlaylistManagementMode)
        {
            // Downloads the device Global.xml silently, reads its versions, and optionally reads
            // the package's, collecting each mismatch as a localized line. pResults ends null when
            // no line was added and holds one Errors TestResult otherwise; the return code reports
            // only failures of the steps.
            RetCodes retcode = RetCodes.Ok;
            FlexibleVersion packageMMIVersion = null, packageMachineVersion = null, packageSendMethodVersion = null, remoteMMIVersion = null, remoteMachineVersion = null, remoteSendMethodVersion = null;
            // FF is the starting value of both machine types, and the checks below treat it as no
            // type read.
            string packageMachineType = "FF", remoteMachineType = "FF";
            string packageMachineVersionLabel = "", remoteMachineVersionLabel = "";
            bool packageMachineHasVersionLabel = false, remoteHasMachineVersionLabel = false;
            PlaylistManagementMode packagePlaylistManagementMode = PlaylistManagementMode.Classic, remotePlaylistManagementMode = PlaylistManagementMode.Classic;
            List<string> compatibilityErrors = null;
            // Reset first, so a failed check leaves Send on the temporary-name method.
            this.sendMethod = MMIItemsSendMethod.OnlyPlaylistsWithTemporaryNames;

            pResults = new List<TestResult>();
            // Stays Classic unless the full check finds both modes equal.
            pPlaylistManagementMode = PlaylistManagementMode.Classic;
            try
            {
                this.forwardTransferEvents = false;
                if (retcode == RetCodes.Ok)
                    retcode = SystemUtil.CreateFolder(TemporaryGlobalPath, true);
                if (retcode == RetCodes.Ok)
                {
                    // Success is judged by the file's presence, because ReceiveSilently returns no
                    // code.
                    ReceiveSilently(this.globalsFile, pConnection);
                    if (!SystemUtil.FileExists(this.globalsFile.FullName_Win_Current))
                        retcode = RetCodes.ConnectionProblem;
                }
                if (retcode == RetCodes.Ok)
                {
                    // Reads versions, machine type, send method version, playlist mode and version
                    // label from the downloaded file in the temporary folder.
                    retcode = GigaTouchGlobal.ForceGlobalsInfoRead(TemporaryGlobalPath, out remoteMMIVersion, out remoteMachineType, out remoteMachineVersion, out remoteSendMethodVersion, out remotePlaylistManagementMode, out remoteMachineVersionLabel, out remoteHasMachineVersionLabel);
                }
                if (!pRemoteOnly && this.package != null)
                {
                    if (this.package.MMI != null)
                    {
                        // Runs whatever retcode was before, and its result replaces it.
                        retcode = GigaTouchGlobal.GlobalsInfoRead(this.package.MMI.GlobalXml, out packageMMIVersion, out packageMachineType, out packageMachineVersion, out packageSendMethodVersion, out packagePlaylistManagementMode, out packageMachineVersionLabel, out packageMachineHasVersionLabel);
                    }
                }
                // Remote-only check, used by Receive: any earlier failure is recorded as its text,
                // and otherwise only the device's structure version is judged.
                if (pRemoteOnly)
                {
                    if (retcode != RetCodes.Ok)
                    {
                        if (compatibilityErrors == null)
                            compatibilityErrors = new List<string>();
                        compatibilityErrors.Add((GigaTouchGlobal.RetCodesToString(retcode)));
                    }
                    else
                    {
                        // The send method comes from the device's send method version and MMI
                        // version, and is set only when the remote read succeeded.
                        this.sendMethod = VersionManager.GetSendMethodForMMI(remoteSendMethodVersion, remoteMMIVersion); //default send method if remote Touch is OK
                        if (remoteMMIVersion != null)
                        {
                            // A version that VersionManager does not support adds an error; a
                            // version that could not be read adds an Unknown error.
                            if (VersionManager.IsSupportedMMIVersion(remoteMMIVersion) != RetCodes.Ok)
                            {
                                if (compatibilityErrors == null)
                                    compatibilityErrors = new List<string>();
                                compatibilityErrors.Add(LocalizationManager.GetString("StructureVersion") + " (TOUCH='" + remoteMMIVersion.ToString() + "')");
                            }
                        }
                        else
                        {
                            if (compatibilityErrors == null)
                                compatibilityErrors = new List<string>();
                            compatibilityErrors.Add(LocalizationManager.GetString("StructureVersion") + " (TOUCH='" + LocalizationManager.GetString("Unknown") + "')");
                        }
                    }
                    // No errors gives a null pResults, which callers read as compatible.
                    if (compatibilityErrors == null)
                        pResults = null;
                    else
                        pResults.Add(new TestResult(TestResultStatus.Errors, compatibilityErrors, LocalizationManager.GetString("MMIPanelIncompatibility")));
                }
                else
                {
                    // Full check, used by Send: any failure of the reads is recorded as its text
                    // and the comparisons are skipped.
                    if (retcode != RetCodes.Ok)
                    {
                        if (compatibilityErrors == null)
                            compatibilityErrors = new List<string>();
                        compatibilityErrors.Add((GigaTouchGlobal.RetCodesToString(retcode)));
                    }
                    else
                    {
                        // The comparisons run when the package's MMI has Globals, or when no
                        // package is set. A package with MMI or Globals null adds no error at all,
                        // so pResults becomes null.
                        if (this.package == null || (this.package != null && this.package.MMI?.Globals != null))
                        {
                            this.sendMethod = VersionManager.GetSendMethodForMMI(remoteSendMethodVersion, remoteMMIVersion); //default send method if remote Touch is OK
                            if (packageMMIVersion != null)
                            {
                                if (remoteMMIVersion != null)
                                {
                                    // Only major and minor count, so package 3.2.7 against device
                                    // 3.2.1 passes, while 3.3.0 against 3.2.9 fails.
                                    if (packageMMIVersion.Major != remoteMMIVersion.Major || packageMMIVersion.Minor != remoteMMIVersion.Minor)
                                    {
                                        if (compatibilityErrors == null)
                                            compatibilityErrors = new List<string>();
                                        compatibilityErrors.Add(LocalizationManager.GetString("MMIStructureVersion") + " (" + LocalizationManager.GetString("Package") + "='" + packageMMIVersion.ToString() + "' TOUCH='" + remoteMMIVersion.ToString() + "')");
                                    }
                                }
                                else
                                {
                                    if (compatibilityErrors == null)
                                        compatibilityErrors = new List<string>();
                                    compatibilityErrors.Add(LocalizationManager.GetString("MMIStructureVersion") + " (" + LocalizationManager.GetString("Package") + "='" + packageMMIVersion.ToString() + "' TOUCH='" + LocalizationManager.GetString("Unknown") + "')");
                                }
                            }
                            // Machine versions are compared the same way; a device without one
                            // fails when the package has one.
                            if (packageMachineVersion != null)
                            {
                                if (remoteMachineVersion != null)
                                {
                                    if (packageMachineVersion.Major != remoteMachineVersion.Major || packageMachineVersion.Minor != remoteMachineVersion.Minor)
                                    {
                                        if (compatibilityErrors == null)
                                            compatibilityErrors = new List<string>();
                                        compatibilityErrors.Add(LocalizationManager.GetString("MachineVersion") + " (" + LocalizationManager.GetString("Package") + "='" + packageMachineVersion.ToString() + "' TOUCH='" + remoteMachineVersion.ToString() + "')");
                                    }
                                }
                                else
                                {
                                    if (compatibilityErrors == null)
                                        compatibilityErrors = new List<string>();
                                    compatibilityErrors.Add(LocalizationManager.GetString("MachineVersion") + " (" + LocalizationManager.GetString("Package") + "='" + packageMachineVersion.ToString() + "' TOUCH='" + LocalizationManager.GetString("Unknown") + "')");
                                }
                            }

                            // The label counts only when the package has one: it must equal the
                            // device's, and a device without a label fails.
                            if (packageMachineHasVersionLabel)
                            {
                                if (remoteHasMachineVersionLabel)
                                {
                                    if (packageMachineVersionLabel != remoteMachineVersionLabel)
                                    {
                                        if (compatibilityErrors == null)
                                            compatibilityErrors = new List<string>();
                                        compatibilityErrors.Add(LocalizationManager.GetString("MachineVersionLabel") + " (" + LocalizationManager.GetString("Package") + "='" + packageMachineVersionLabel + "' TOUCH='" + remoteMachineVersionLabel + "')");
                                    }
                                }
                                else
                                {
                                    if (compatibilityErrors == null)
                                        compatibilityErrors = new List<string>();
                                    compatibilityErrors.Add(LocalizationManager.GetString("MachineVersionLabel") + " (" + LocalizationManager.GetString("Package") + " has it TOUCH doesn't have it)");
                                }
                            }

                            // A package type of FF always adds an error. A device type of FF while
                            // the package has a type adds one too, as do two types that differ.
                            if (packageMachineType != "FF")
                            {
                                if (remoteMachineType != "FF")
                                {
                                    if (packageMachineType != remoteMachineType)
                                    {
                                        if (compatibilityErrors == null)
                                            compatibilityErrors = new List<string>();
                                        compatibilityErrors.Add(LocalizationManager.GetString("MachineType") + " (" + LocalizationManager.GetString("Package") + "='" + ConversionManager.MachineNameFromType(packageMachineType) + "' TOUCH='" + ConversionManager.MachineNameFromType(remoteMachineType) + "')");
                                    }
                                }
                                else
                                {
                                    if (compatibilityErrors == null)
                                        compatibilityErrors = new List<string>();
                                    compatibilityErrors.Add(LocalizationManager.GetString("MachineType") + " (" + LocalizationManager.GetString("Package") + "='" + ConversionManager.MachineNameFromType(remoteMachineType) + "')");
                                }
                            }
                            else
                            {
                                if (compatibilityErrors == null)
                                    compatibilityErrors = new List<string>();
                                compatibilityErrors.Add(LocalizationManager.GetString("MachineType") + " (" + LocalizationManager.GetString("Package") + "='" + packageMachineType + "')");
                            }
                            // Differing playlist modes add an error; matching modes are handed
                            // back to Send, which uses International to pick the merge path.
                            if (packagePlaylistManagementMode != remotePlaylistManagementMode)
                            {
                                if (compatibilityErrors == null)
                                    compatibilityErrors = new List<string>();
                                compatibilityErrors.Add(LocalizationManager.GetString("PlaylistManagementMode") + " (" + LocalizationManager.GetString("Package") + "='" + packagePlaylistManagementMode.ToString() + "' TOUCH='" + remotePlaylistManagementMode.ToString() + "')");
                            }
                            else
                                pPlaylistManagementMode = remotePlaylistManagementMode;
                        }
                    }
                    if (compatibilityErrors == null)
                        pResults = null;
                    else
                        pResults.Add(new TestResult(TestResultStatus.Errors, compatibilityErrors, LocalizationManager.GetString("MMIPanelIncompatibility")));
                }
            }
            catch (Exception ex)
            {
                // An exception becomes the logged code, and pResults keeps whatever it held when
                // the exception was thrown.
                retcode = GigaTouchGlobal.WriteException(ex);
            }

            return retcode;
        }
        /// <summary>
        /// Get the content of a remote folder
        /// </summary>
        /// <param name="pWinBasePath">Windows base path of the folder</param>
        /// <param name="pWinEditedPath">Windows edited base path to assign files found</param>
        /// <param name="pLinuxPath">Folder path on the linux file system</param>
        /// <param name="pCanBeSelected">Tells if the object can be checked by the UI</param>
        /// <param name="pGroupType">GroupType of items found</param>
        /// <param name="pContent">List of items found</param>
        /// <returns>Operation result code</returns>
        public RetCodes GetFolderContent(string pWinBasePath, string pWinEditedPath, string pLinuxPath, bool pCanBeSelected, ReviewManager.ReviewGroupType pGroupType, out List<ReviewFile> pContent)
        {
            // Uses sshComm1 with the default connection; pContent is null unless the listing call
            // sets it.
            RetCodes retcode = RetCodes.Ok;
            pContent = null;

            try
            {
                // Listing runs silently; forwarding stays off after return.
                this.forwardTransferEvents = false;
                if (this.sshComm1 == null)
                    this.sshComm1 = new GigaTouch.SshComm.SshComm();
                retcode = this.sshComm1.Connect();
                if (retcode == RetCodes.Ok)
                {
                    retcode = this.sshComm1.GetTouchFolderContent(pWinBasePath, pWinEditedPath, pLinuxPath, pCanBeSelected, pGroupType, out pContent);
                }
            }
            catch (Exception ex)
            {
                retcode = GigaTouchGlobal.WriteException(ex);
            }
            // Same disconnect rule as the other helpers, so a later call reconnects.
            if (this.DisconnectAfterTransfer)
            {
                if (this.sshComm1 != null)
                    this.sshComm1.Disconnect();
                this.sshComm1 = null;
            }

            return retcode;
        }
        /// <summary>
        /// Get the content of a remote folder
        /// </summary>
        /// <param name="pLinuxPath">Folder path on the linux file system</param>
        /// <param name="pContent">List of items found</param>
        /// <returns>Operation result code</returns>
        public RetCodes GetFolderContent(string pLinuxPath, out List<string> pContent)
        {
            // Returns plain entry names of a device folder; this is the same SshComm listing Send
            // uses on its main connection to find old playlist files.
            RetCodes retcode = RetCodes.Ok;
            pContent = null;

            try
            {
                this.forwardTransferEvents = false;
                if (this.sshComm1 == null)
                    this.sshComm1 = new GigaTouch.SshComm.SshComm();
                retcode = this.sshComm1.Connect();
                if (retcode == RetCodes.Ok)
                {
                    // On any failure pContent can stay null, so callers check the code first.
                    retcode = this.sshComm1.GetTouchFolderContent(pLinuxPath, out pContent); ;
                }
            }
            catch (Exception ex)
            {
                retcode = GigaTouchGlobal.WriteException(ex);
            }
            if (this.DisconnectAfterTransfer)
            {
                if (this.sshComm1 != null)
                    this.sshComm1.Disconnect();
                this.sshComm1 = null;
            }

            return retcode;
        }
        /// <summary>
        /// Check if a remote folder exists
        /// </summary>
        /// <param name="pLinuxPath">Folder path on the linux file system</param>
        /// <param name="pExists">Contains the result of the operation. True if the folder exists</param>
        /// <returns>Operation result code</returns>
        public RetCodes IfFolderExists(string pLinuxPath, out bool pExists)
        {
            // pExists stays false on any failure, so callers must check the return code before
            // relying on it.
            RetCodes retcode = RetCodes.Ok;
            pExists = false;

            try
            {
                this.forwardTransferEvents = false;
                if (this.sshComm1 == null)
                    this.sshComm1 = new GigaTouch.SshComm.SshComm();
                retcode = this.sshComm1.Connect();
                if (retcode == RetCodes.Ok)
                {
                    retcode = this.sshComm1.FolderExists(pLinuxPath, out pExists);
                }
            }
            catch (Exception ex)
            {
                retcode = GigaTouchGlobal.WriteException(ex);
            }
            if (this.DisconnectAfterTransfer)
            {
                if (this.sshComm1 != null)
                    this.sshComm1.Disconnect();
                this.sshComm1 = null;
            }
            return retcode;
        }
        /// <summary>
        /// Event method raised when a command can terminate (or force) the transfer event
        /// </summary>
        /// <param name="pResult">DialogResult associated to the command</param>
        public void CommandReceived(DialogResult pResult)
        {
            try
            {
                // Maps dialog buttons to flags: OK terminates, Ignore forces, Retry retries,
                // Cancel cancels and terminates, and any other result is ignored.
                switch (pResult)
                {
                    case DialogResult.OK:
                        this.TerminateTransfer = true;
                        break;
                    case DialogResult.Ignore:
                        this.ForceTransfer = true;
                        break;
                    case DialogResult.Retry:
                        this.RetryTransfer = true;
                        break;
                    case DialogResult.Cancel:
                        // Aborts the running SshComm transfer first; both flags are then set so
                        // the busy-device wait and the idle loop end.
                        if (this.sshComm != null)
                            this.sshComm.AbortTransfer();
                        this.CancelTransfer = true;
                        this.TerminateTransfer = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Quotes a value so that it is passed as a single argument in a shell script
        /// </summary>
        /// <param name="pValue">The value to quote</param>
        /// <returns>The quoted value</returns>
        private static string QuoteShellArgument(string pValue)
        {
            // Wraps the value in single quotes and turns each inner quote into close quote,
            // escaped quote, reopen. For example a'b becomes 'a'\''b', and null becomes '', an
            // empty argument.
            return "'" + (pValue ?? "").Replace("'", "'\\''") + "'";
        }
        #endregion
        #region Events handlers
        /// <summary>
        /// Event handler for a transfer that starts
        /// The job is forwarding the same event from SshComm class to calling Form
        /// </summary>
        private void sshComm_SshTransferStarted(object sender, SshTransferEventArgs e)
        {
            try
            {
                // Progress is passed on, with the SshComm object as sender, only while
                // forwardTransferEvents is true.
                if (this.FileTransferStarted != null && this.forwardTransferEvents)
                    this.FileTransferStarted(sender, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Event handler for a transfer that continue
        /// The job is forwarding the same event from SshComm class to calling Form
        /// </summary>
        private void sshComm_SshTransferUpdated(object sender, SshTransferEventArgs e)
        {
            try
            {
                // Same gate as for started events, so silent downloads never update a row on the
                // transfer page.
                if (this.FileTransferUpdated != null && this.forwardTransferEvents)
                    this.FileTransferUpdated(sender, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Event handler for a transfer that terminates
        /// The job is forwarding the same event from SshComm class to calling Form
        /// </summary>
        private void sshComm_SshTransferTerminated(object sender, SshTransferEventArgs e)
        {
            try
            {
                // Same gate; synthetic completions in Send and Receive bypass it by raising
                // FileTransferTerminated directly.
                if (this.FileTransferTerminated != null && this.forwardTransferEvents)
                    this.FileTransferTerminated(sender, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }
        /// <summary>
        /// Event handler for a transfer that has been interrupted
        /// The job is to notify the error and propagate termination of operation
        /// </summary>
        private void sshComm_SshTransferInterrupted(object sender, Renci.SshNet.Common.ExceptionEventArgs e)
        {
            // Nothing is reported once TerminateTransfer is set.
            if (!this.TerminateTransfer)
            {
                try
                {
                    // Every interruption is reported as a Timeout test result with
                    // RetCodes.Exception, whatever exception e carries.
                    List<TestResult> TestResults = new List<TestResult>() { new TestResult("Timeout") };
                    this.ReviewTransferStatusChange(this, new ReviewTransferStatusChangesEventArgs(ReviewManager.TransferStatus.ProcessedError, RetCodes.Exception, TestResults));

                    // The form becomes closable, and with disconnecting on, the main connection is
                    // dropped so the next Send or Receive builds a new one.
                    if (this.ReviewFormClosable != null)
                        this.ReviewFormClosable(this, new ReviewFormClosableEventArgs(true));
                    if (this.DisconnectAfterTransfer)
                    {
                        if (this.sshComm != null)
                            this.sshComm.Disconnect();
                        this.sshComm = null;
                    }
                }
                catch (Exception ex)
                {
                    GigaTouchGlobal.WriteException(ex);
                }
            }
        }
        #endregion
    }
}
