/*
 * Coordinates a review popup with the file transfers between this computer and a vending machine.
 * A caller first runs PrepareReviewPopup to create the shared frmReview and subscribe to its
 * requests. A ShowReviewPopup overload then gathers ReviewFile items and shows the form modally.
 * Export and import requests from the form are resolved against a package and handed to a
 * ReviewTransferWorker, which runs on a new thread and raises progress events that are relayed
 * back to the form unless Silently is set. The form, its owner window and the worker are static,
 * so every ReviewManager instance shares them, and folder queries and compatibility checks reuse
 * that same worker.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Renci.SshNet;
using GigaTouch.GTGlobal;
using GigaTouch.Package;
using GigaTouch.ConfigurationFile;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.Localization;

namespace GigaTouch.ReviewPanel
{
	public class ReviewManager
	{
		public enum ReviewOperation
		{
			Nothing = 0,
			Export = 1,
			Import = 2,
			Restore = 3
		}
		/// <summary>
		/// Unknown (0) is skipped by the list-based ShowReviewPopup overload, even when a visible
		/// group carries that type.
		/// </summary>
		public enum ReviewGroupType
		{
			Unknown = 0,
			Messages = 1,
			Pictures = 2,
			SelectionPictures = 3,
			SelectionSettings = 4,
			StartupPictures = 5,
			Animations = 6,
			PlaylistStandby = 7,
			PlaylistDisabled = 8,
			PlaylistRotation = 9,
			PlaylistDirect = 10,
			Fonts = 11,
			Rss = 12,
			MMIInfo = 13,
			Test = 14,
			BrandCategoriesBatteryPromo = 15,
			LanguageButtonSettings = 16,
			ProductInfoPictures = 17,
			ProductSelectionPictures = 18,
			ProductSettings = 19,
			CategoryPictures = 20,
			CategorySettings = 21,
			PromotionPictures = 22,
			PromotionSettings = 23,
			DatabaseInfo = 24,
			Planograms = 25,
			LanguagesInfo = 26,
			LanguagesArchive = 27,
			SMTPSettings = 28,
			Libraries = 29
		}
		public enum ReviewGlobalsEntryAction
		{
			Set = 0,
			Remove = 1,
			Add = 2
		}
		public enum ReviewGlobalsEntryType
		{
			GlobalVariable = 0,
			ScreenSaver = 1,
			PictureDefinition = 2,
			AnimationDefinition = 3,
			LanguageDefinition = 4,
			FontDefinition = 5
		}
		public enum TransferStatus
		{
			NotYetProcessed = 0,
			Processing = 1,
			ProcessedOk = 2,
			ProcessedError = 3,
			ProcessedWarning = 4,
            Initializing = 5,
            Connecting = 6,
            CheckingMachineStatus = 7,
            CheckingMachineCompatibility = 8,
            MachineUpdating = 9,
            SecuringConnection = 10,
            SendingFile = 11,
            ReceivingFile = 12,
            CheckingTransfer = 13,
            ReleasingMachine = 14,
            ClosingConnection = 15,
            UserCancelled = 16
        }

		/// <summary>
		/// Static, so one form is shared by every ReviewManager. PrepareReviewPopup creates it and
		/// DisposeReviewPanel clears it, after which the next PrepareReviewPopup builds and
		/// subscribes a fresh one.
		/// </summary>
		private static frmReview reviewForm = null;
		/// <summary>
		/// The outermost form found by walking ParentForm from the form passed in last. It is used
		/// as the dialog owner and popup parent, and stays null until PrepareReviewPopup or
		/// ShowReviewPopup receives a non-null form.
		/// </summary>
		private static System.Windows.Forms.Form owner = null;
		/// <summary>
		/// Created lazily by the first method that needs it, with all seven worker events wired to
		/// that instance's handlers, so that instance's Silently value governs forwarding. Only the
		/// creating method decides DisconnectAfterTransfer. Worker_ReviewTransferTerminated nulls
		/// it, so the next transfer gets a new worker.
		/// </summary>
		private static ReviewTransferWorker worker = null;

		/// <summary>
		/// When true, every worker event handler below leaves the form untouched, and
		/// Worker_ReviewTransferTerminated also keeps the worker alive.
		/// </summary>
		private bool silently;
		public bool Silently
		{
			get { return silently; }
			set { silently = value; }
		}

		/// <summary>
		/// Holds the problem and solution lines for the next error popup. Send and Receive fill it,
		/// and it is reset to null once the popup has been shown.
		/// </summary>
		private List<string> errorMessages;
		public List<string> ErrorMessages
		{
			get { return errorMessages; }
			set { errorMessages = value; }
		}

		/// <summary>
		/// Must run before ShowReviewPopup, SendItems or ReceiveItems, which use reviewForm but
		/// never create it. Nothing happens when pOwner is null.
		/// </summary>
		public GigaTouchGlobal.RetCodes PrepareReviewPopup(System.Windows.Forms.Form pOwner)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (pOwner != null)
				{
					owner = pOwner;
					// Climbs to the outermost form so the dialog and popups are owned by the
					// top-level window; a form nested in a main window resolves to the main
					// window.
					while (owner.ParentForm != null)
						owner = owner.ParentForm;

					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					// Handlers are attached only when the form is first created, so repeated calls
					// never subscribe twice.
					if (reviewForm == null)
					{
						reviewForm = new frmReview();
						reviewForm.ReviewSummaryFormButtonPressed += new EventHandler<ReviewSummaryFormButtonPressedEventArgs>(reviewPopup_ReviewSummaryFormButtonPressed);
						reviewForm.RequestReviewExport += new EventHandler<ReviewEventArgs>(reviewPopup_RequestReviewExport);
						reviewForm.RequestReviewRestore += new EventHandler<ReviewEventArgs>(reviewPopup_RequestReviewRestore);
						reviewForm.RequestReviewImport += new EventHandler<ReviewEventArgs>(reviewPopup_RequestReviewImport);
						reviewForm.RequestShowConnectionSettings += new EventHandler<ReviewEventArgs>(reviewPopup_RequestShowConnectionSettings);
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		/// <summary>
		/// Collects files from every visible group of the current package whose Type equals
		/// pGroupType. Unlike the list overload, there is no break, so two groups of the same type
		/// both contribute, and Unknown is not excluded. An empty list is still shown.
		/// </summary>
		public GigaTouchGlobal.RetCodes ShowReviewPopup(System.Windows.Forms.Form pOwner, ReviewOperation pOperation, ReviewGroupType pGroupType)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			List<ReviewFile> list = null;

			try
			{
				list = new List<ReviewFile>();
				for (int i = 0; i < GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups.Count; i++)
				{
					if (GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[i].Type == pGroupType)
						list.AddRange(GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[i].Files);
				}

				// list is a List<ReviewFile>, so overload resolution picks the three-argument
				// (Form, operation, List<ReviewFile>) method.
				ret = ShowReviewPopup(pOwner, pOperation, list);
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		/// <summary>
		/// For each requested type, only the first visible group with that type and non-null Files
		/// is taken, and Unknown is skipped. Explicit files are appended after the group files;
		/// with types [Pictures, Fonts] plus two files, the order is Pictures files, then Fonts
		/// files, then the two files. If both arguments are null, list stays null and is passed on
		/// as null.
		/// </summary>
		public GigaTouchGlobal.RetCodes ShowReviewPopup(System.Windows.Forms.Form pOwner, ReviewOperation pOperation, List<ReviewGroupType> pGroupTypes = null, List<ReviewFile> pFileList = null)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			List<ReviewFile> list = null;

			try
			{
				if (pGroupTypes != null)
				{
					list = new List<ReviewFile>();
					for (int i = 0; i < pGroupTypes.Count; i++)
					{
						for (int j = 0; j < GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups.Count; j++)
						{
							if ((GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[j].Type == pGroupTypes[i]) && (pGroupTypes[i] !=  GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType.Unknown) && (GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[j].Files != null))
							{
								list.AddRange(GigaTouchGlobal.CurrentPackage.ReviewPackage.VisibleGroups[j].Files);
								break;
							}
						}
					}
				}
				if (pFileList != null)
				{
					if (list == null)
						list = new List<ReviewFile>();
					list.AddRange(pFileList);
				}

				ret = ShowReviewPopup(pOwner, pOperation, list);
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		/// <summary>
		/// Returns Ok without showing anything when pOwner is null. Init runs only while the form
		/// reports itself uninitialized. Any non-Ok code from Init or LoadInfo skips the dialog and
		/// is returned unchanged. A dialog closed with any result other than OK becomes
		/// OperationCancelled.
		/// </summary>
		public GigaTouchGlobal.RetCodes ShowReviewPopup
            (System.Windows.Forms.Form pOwner
            , ReviewOperation pOperation
            , List<ReviewFile> pFileList)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			System.Windows.Forms.Cursor oldCursor = System.Windows.Forms.Cursor.Current;
			System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

			try
			{
				if (pOwner != null)
				{
					owner = pOwner;
					while (owner.ParentForm != null)
						owner = owner.ParentForm;

					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
					if ((reviewForm != null) && (reviewForm.Initialized == false))
					{
						ret = reviewForm.Init();
					}
					if (ret == GigaTouchGlobal.RetCodes.Ok)
					{
						ret = reviewForm.LoadInfo(pOperation, pFileList);
					}
					// The cursor is restored before ShowDialog so the modal form does not open
					// with the wait cursor; it is set again after the catch to cover the exception
					// path.
					System.Windows.Forms.Cursor.Current = oldCursor;

					if ((ret == GigaTouchGlobal.RetCodes.Ok) && (reviewForm != null))
					{
						result = reviewForm.ShowDialog(owner);
					}

					if (ret == GigaTouchGlobal.RetCodes.Ok)
					{
						if (result == System.Windows.Forms.DialogResult.OK)
						{
							if (reviewForm != null)
								ret = GigaTouchGlobal.RetCodes.Ok;
						}
						else
						{
							ret = GigaTouchGlobal.RetCodes.OperationCancelled;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			System.Windows.Forms.Cursor.Current = oldCursor;
			return ret;
		}
		/// <summary>
		/// Closes and disposes the shared form, then nulls the field so the next PrepareReviewPopup
		/// builds a new one; logs instead of throwing on failure.
		/// </summary>
		public void DisposeReviewPanel()
		{
			try
			{
				if (reviewForm != null)
				{
					reviewForm.CloseForm();
					reviewForm.Dispose();
				}
				reviewForm = null;
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Forwards the summary form's button result to the current worker; it is ignored when no
		/// worker exists, for example after a finished transfer dropped it.
		/// </summary>
		private void reviewPopup_ReviewSummaryFormButtonPressed(object sender, ReviewSummaryFormButtonPressedEventArgs e)
		{
			try
			{
				if ((e != null) && (worker != null))
				{
					worker.CommandReceived(e.Result);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Resolves the form's file references against e.MMI and starts a send. Send already shows
		/// its own error popup, so the popup here is only for codes outside the three accepted
		/// ones.
		/// </summary>
		private void reviewPopup_RequestReviewExport(object sender, ReviewEventArgs e)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (e != null && e.Items != null)
				{
					ret = Send(e.Items, e.TransferEntireGlobalsFile, e.MMI);
				}

				switch (ret)
				{
					case GigaTouchGlobal.RetCodes.Ok:
					case GigaTouchGlobal.RetCodes.OperationCancelled:
					case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
						break;
					default:
                        ret = PopupManager.ShowMessagePopup(owner, LocalizationManager.GetString("cmdName_AnimationBoxChange"), errorMessages, true);
						ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
						errorMessages = null;
						break;
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Same flow as the export handler, for imports through Receive; nothing is done when e is
		/// null.
		/// </summary>
		private void reviewPopup_RequestReviewImport(object sender, ReviewEventArgs e)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (e != null)
				{
					if (e.Items != null)
					{
						ret = Receive(e.Items, e.MMI);
					}

					switch (ret)
					{
						case GigaTouchGlobal.RetCodes.Ok:
						case GigaTouchGlobal.RetCodes.OperationCancelled:
						case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
							break;
						default:
                            ret = PopupManager.ShowMessagePopup(owner, LocalizationManager.GetString("cmdName_AnimationBoxChange"), errorMessages, true);
							ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                            errorMessages = null;
							break;
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
		}
		private void reviewPopup_RequestReviewRestore(object sender, ReviewEventArgs e)
		{

		}
		/// <summary>
		/// A package carried by the request replaces GigaTouchGlobal.CurrentPackage before the
		/// settings popup opens. After the popup closes, whatever its result, the form's default
		/// connection name, location and IP are refreshed from
		/// Program.NetworkConfig.ActualConnection.
		/// </summary>
		private void reviewPopup_RequestShowConnectionSettings(object sender, ReviewEventArgs e)
		{
			System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.OK;
			try
			{
				if (e.MMI != null)
				{
					GigaTouchGlobal.CurrentPackage = e.MMI;
				}

				PopupManager.ShowNetworkConnectionSettingsPopup(owner, LocalizationManager.GetString("cmdName_ScpCommSettings"), LocalizationManager.GetString("NetworkSettingsDescription"), out result);

				if (reviewForm != null)
				{
					reviewForm.DefaultConnectionName = Program.NetworkConfig.ActualConnection.Name;
					reviewForm.DefaultConnectionLocation = Program.NetworkConfig.ActualConnection.Location;
					reviewForm.DefaultConnectionIp = Program.NetworkConfig.ActualConnection.Ip;
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Shows the network settings popup outside the review form, parented to the last stored
		/// owner. A Cancel result replaces the popup's return code with OperationCancelled.
		/// </summary>
		public GigaTouchGlobal.RetCodes ShowNetworkSettings()
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			System.Windows.Forms.DialogResult result = System.Windows.Forms.DialogResult.None;

			try
			{
                ret = PopupManager.ShowNetworkConnectionSettingsPopup(owner, LocalizationManager.GetString("cmdName_ScpCommSettings"), LocalizationManager.GetString("NetworkSettingsDescription"), out result);

				if (result == System.Windows.Forms.DialogResult.Cancel)
				{
					ret = GigaTouchGlobal.RetCodes.OperationCancelled;
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			// This switch is outside the try, so a code produced by WriteException is also
			// reported. Any code other than the three listed shows a message popup, and that
			// popup's own code is returned.
			switch (ret)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
					break;
				default:
                    ret = PopupManager.ShowMessagePopup(owner, LocalizationManager.GetString("cmdName_ScpCommSettings"), errorMessages, true);
					errorMessages = null;
					break;
			}

			return ret;
		}
		/// <summary>
		/// Passes the Windows base and edited paths, the Linux path, selectability and group type
		/// straight to worker.GetFolderContent. pContent stays null unless the worker fills it.
		/// </summary>
		public GigaTouchGlobal.RetCodes GetTouchFolderContent(string pWinBasePath, string pWinEditedPath, string pLinuxPath, bool pCanBeSelected, GigaTouch.ReviewPanel.ReviewManager.ReviewGroupType pGroupType, out List<ReviewFile> pContent)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			pContent = null;

			try
			{
				// A worker created here keeps its connection after transfers. An existing worker
				// is reused with whatever DisconnectAfterTransfer value it was created with.
				if ((ret == GigaTouchGlobal.RetCodes.Ok) && (worker == null))
				{
					worker = new ReviewTransferWorker();
					worker.FileTransferStarted += new EventHandler<SshTransferEventArgs>(Worker_FileTransferStarted);
					worker.FileTransferUpdated += new EventHandler<SshTransferEventArgs>(Worker_FileTransferUpdated);
					worker.FileTransferTerminated += new EventHandler<SshTransferEventArgs>(Worker_FileTransferTerminated);
					worker.ReviewTransferTerminated += new EventHandler<EventArgs>(Worker_ReviewTransferTerminated);
					worker.ReviewFormClosable += new EventHandler<ReviewFormClosableEventArgs>(Worker_ReviewFormClosable);
					worker.ReviewTransferStatusChange += new EventHandler<ReviewTransferStatusChangesEventArgs>(Worker_ReviewTransferStatusChange);
					worker.ReviewTransferAutoCloseTick += new EventHandler<ReviewTransferAutoCloseTickEventArgs>(Worker_ReviewTransferAutoCloseTick);
					worker.DisconnectAfterTransfer = false;
				}
				if (ret == GigaTouchGlobal.RetCodes.Ok)
				{
					ret = worker.GetFolderContent(pWinBasePath, pWinEditedPath, pLinuxPath, pCanBeSelected, pGroupType, out pContent);
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			return ret;
		}

		/// <summary>
		/// Name-only variant that returns the remote folder's entries as strings through the shared
		/// worker.
		/// </summary>
		public GigaTouchGlobal.RetCodes GetTouchFolderContent(string pLinuxPath, out List<string> pContent)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			pContent = null;

			try
			{
                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (worker == null))
                {
                    worker = new ReviewTransferWorker();
					worker.FileTransferStarted += new EventHandler<SshTransferEventArgs>(Worker_FileTransferStarted);
					worker.FileTransferUpdated += new EventHandler<SshTransferEventArgs>(Worker_FileTransferUpdated);
					worker.FileTransferTerminated += new EventHandler<SshTransferEventArgs>(Worker_FileTransferTerminated);
					worker.ReviewTransferTerminated += new EventHandler<EventArgs>(Worker_ReviewTransferTerminated);
					worker.ReviewFormClosable += new EventHandler<ReviewFormClosableEventArgs>(Worker_ReviewFormClosable);
					worker.ReviewTransferStatusChange += new EventHandler<ReviewTransferStatusChangesEventArgs>(Worker_ReviewTransferStatusChange);
					worker.ReviewTransferAutoCloseTick += new EventHandler<ReviewTransferAutoCloseTickEventArgs>(Worker_ReviewTransferAutoCloseTick);
					worker.DisconnectAfterTransfer = false;
				}
				if (ret == GigaTouchGlobal.RetCodes.Ok)
				{
					ret = worker.GetFolderContent(pLinuxPath, out pContent);
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			return ret;
		}

		/// <summary>
		/// Asks the shared worker whether pLinuxPath exists on the remote side; pExists stays false
		/// if an exception is caught.
		/// </summary>
		public GigaTouchGlobal.RetCodes IfFolderExists(string pLinuxPath, out bool pExists)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			pExists = false;

			try
			{
                if ((ret == GigaTouchGlobal.RetCodes.Ok) && (worker == null))
                {
                    worker = new ReviewTransferWorker();
					worker.FileTransferStarted += new EventHandler<SshTransferEventArgs>(Worker_FileTransferStarted);
					worker.FileTransferUpdated += new EventHandler<SshTransferEventArgs>(Worker_FileTransferUpdated);
					worker.FileTransferTerminated += new EventHandler<SshTransferEventArgs>(Worker_FileTransferTerminated);
					worker.ReviewTransferTerminated += new EventHandler<EventArgs>(Worker_ReviewTransferTerminated);
					worker.ReviewFormClosable += new EventHandler<ReviewFormClosableEventArgs>(Worker_ReviewFormClosable);
					worker.ReviewTransferStatusChange += new EventHandler<ReviewTransferStatusChangesEventArgs>(Worker_ReviewTransferStatusChange);
					worker.ReviewTransferAutoCloseTick += new EventHandler<ReviewTransferAutoCloseTickEventArgs>(Worker_ReviewTransferAutoCloseTick);
					worker.DisconnectAfterTransfer = false;
				}
				if (ret == GigaTouchGlobal.RetCodes.Ok)
				{
					ret = worker.IfFolderExists(pLinuxPath, out pExists);
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			return ret;
		}

		/// <summary>
		/// Unlike the other entry points, a worker created here disconnects after each transfer.
		/// Package and TransferEntireMergeFiles are overwritten on every call, even on an existing
		/// worker, so a later send depends on SendItems setting them again.
		/// </summary>
		public GigaTouchGlobal.RetCodes CheckCompatibility(GigaTouch.Package.Package pPackage, NetworkConnection pConnection, out List<TestResult> pResults, out GigaTouchGlobal.PlaylistManagementMode pPlaylistManagementMode)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			pPlaylistManagementMode = GigaTouchGlobal.PlaylistManagementMode.Classic;
			pResults = null;

			try
			{
				if (ret == GigaTouchGlobal.RetCodes.Ok)
				{
					if (worker == null)
					{
						worker = new ReviewTransferWorker();
						worker.FileTransferStarted += new EventHandler<SshTransferEventArgs>(Worker_FileTransferStarted);
						worker.FileTransferUpdated += new EventHandler<SshTransferEventArgs>(Worker_FileTransferUpdated);
						worker.FileTransferTerminated += new EventHandler<SshTransferEventArgs>(Worker_FileTransferTerminated);
						worker.ReviewTransferTerminated += new EventHandler<EventArgs>(Worker_ReviewTransferTerminated);
						worker.ReviewFormClosable += new EventHandler<ReviewFormClosableEventArgs>(Worker_ReviewFormClosable);
						worker.ReviewTransferStatusChange += new EventHandler<ReviewTransferStatusChangesEventArgs>(Worker_ReviewTransferStatusChange);
						worker.ReviewTransferAutoCloseTick += new EventHandler<ReviewTransferAutoCloseTickEventArgs>(Worker_ReviewTransferAutoCloseTick);
						worker.DisconnectAfterTransfer = true;
					}
					worker.Package = pPackage;
					worker.TransferEntireMergeFiles = false;
				}
				if (ret == GigaTouchGlobal.RetCodes.Ok)
				{
					// A null package is not rejected here; the null test itself is passed as the
					// worker's first argument.
					ret = worker.CheckCompatibility(pPackage == null, pConnection, out pResults, out pPlaylistManagementMode);
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		/// <summary>
		/// Turns the form's group and file index pairs into ReviewFile objects from pCurrentMMI's
		/// visible groups, then starts the send. Ok means the worker thread was started, not that
		/// the transfer finished. Every other code ends in a popup and becomes
		/// FailButMessageAlreadyShown, so callers only see Ok, OperationCancelled or
		/// FailButMessageAlreadyShown.
		/// </summary>
		private GigaTouchGlobal.RetCodes Send(List<ReviewFileReference> pItemReferences, bool pTransferEntireGlobalsFile, GigaTouch.Package.Package pCurrentMMI)
		{
			List<ReviewFile> sourceList = null;
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (pItemReferences != null)
				{
					sourceList = new List<ReviewFile>();
					for (int i = 0; i < pItemReferences.Count; i++)
					{
						// An out-of-range GroupIndex or FileIndex throws here, and the exception
						// goes through WriteException and then the error popup below. The log can
						// use index i because items are added in reference order.
						sourceList.Add(pCurrentMMI.ReviewPackage.VisibleGroups[pItemReferences[i].GroupIndex].Files[pItemReferences[i].FileIndex]);
                        if (Program.UserConfig.SuperLog_UserActionsDetails)
                            GigaTouchGlobal.WriteLog("[Send] : " + sourceList[i].ParentGroupType.ToString() + " " + sourceList[i].Name_Original);
					}
				}

				if ((sourceList != null) && (ret == GigaTouchGlobal.RetCodes.Ok))
				{
                    ret = SendItems(sourceList, pTransferEntireGlobalsFile, ref pCurrentMMI);
                }
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			// Runs on every path, including after a caught exception.
			GigaTouchGlobal.EndWaiting();

			switch (ret)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
					break;
				default:
					errorMessages = new List<string>();
					errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
					errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                    // The popup title is the item count, for example "3" for three references, or
                    // empty when no list was built.
                    ret = PopupManager.ShowMessagePopup(owner, (sourceList != null ? sourceList.Count.ToString() : ""), errorMessages, true);
					ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
			}

			return ret;
		}

		/// <summary>
		/// Mirror of Send for imports. The references select the destination ReviewFile entries,
		/// and the same three-code result rule applies.
		/// </summary>
		private GigaTouchGlobal.RetCodes Receive(List<ReviewFileReference> pItemReferences, GigaTouch.Package.Package pCurrentMMI)
		{
			List<ReviewFile> destList = null;
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (pItemReferences != null)
				{
					destList = new List<ReviewFile>();
					for (int i = 0; i < pItemReferences.Count; i++)
					{
						destList.Add(pCurrentMMI.ReviewPackage.VisibleGroups[pItemReferences[i].GroupIndex].Files[pItemReferences[i].FileIndex]);
                        if (Program.UserConfig.SuperLog_UserActionsDetails)
                            GigaTouchGlobal.WriteLog("[Receive] " + destList[i].ParentGroupType.ToString() + " " + destList[i].Name_Original);
					}
				}

				if ((destList != null) && (ret == GigaTouchGlobal.RetCodes.Ok))
				{
                    ret = ReceiveItems(destList, ref pCurrentMMI);
                }
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			GigaTouchGlobal.EndWaiting();

			switch (ret)
			{
				case GigaTouchGlobal.RetCodes.Ok:
				case GigaTouchGlobal.RetCodes.OperationCancelled:
				case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
					break;
				default:
					errorMessages = new List<string>();
					errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
					errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret) + Environment.NewLine);
                    ret = PopupManager.ShowMessagePopup(owner, (destList != null ? destList.Count.ToString() : ""), errorMessages, true);
					ret = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
					errorMessages = null;
					break;
			}

			return ret;
		}

		/// <summary>
		/// Wraps one item in a list for SendItems, so it is asynchronous in the same way.
		/// </summary>
		public GigaTouchGlobal.RetCodes SendItem(ReviewFile pItem, bool pTransferEntireGlobalsFile, ref GigaTouch.Package.Package pMMI)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			List<ReviewFile> list = null;

			try
			{
				list = new List<ReviewFile>();
				list.Add(pItem);
                ret = SendItems(list, pTransferEntireGlobalsFile, ref pMMI);
            }
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			return ret;
		}
		/// <summary>
		/// Starts an upload of pItems to the connection's "ip : port" and returns right away.
		/// reviewForm must already exist; a null form throws, and WriteException's code is
		/// returned. The worker's Package, TransferItems and TransferEntireMergeFiles are set
		/// before the thread starts, so they are in place when worker.Send begins.
		/// </summary>
		public GigaTouchGlobal.RetCodes SendItems(List<ReviewFile> pItems, bool pTransferEntireGlobalsFile, ref GigaTouch.Package.Package pMMI)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (Program.SystemSupportsEnhancedFeatures)
					Microsoft.WindowsAPICodePack.Taskbar.TaskbarManager.Instance.SetProgressState(Microsoft.WindowsAPICodePack.Taskbar.TaskbarProgressBarState.Indeterminate);

				// The form is switched into transfer mode first; if that fails, the worker is
				// neither configured nor started.
				ret = reviewForm.SetTransferMode(GigaTouchGlobal.TransferLocation.Computer, LocalizationManager.GetString("Computer"), GigaTouchGlobal.TransferLocation.VendingMachine, Program.NetworkConfig.ActualConnection.Ip + " : " + Program.NetworkConfig.ActualConnection.Port);
				if (ret == GigaTouchGlobal.RetCodes.Ok)
				{
					if (worker == null)
					{
						worker = new ReviewTransferWorker();
						worker.FileTransferStarted += new EventHandler<SshTransferEventArgs>(Worker_FileTransferStarted);
						worker.FileTransferUpdated += new EventHandler<SshTransferEventArgs>(Worker_FileTransferUpdated);
						worker.FileTransferTerminated += new EventHandler<SshTransferEventArgs>(Worker_FileTransferTerminated);
						worker.ReviewTransferTerminated += new EventHandler<EventArgs>(Worker_ReviewTransferTerminated);
						worker.ReviewFormClosable += new EventHandler<ReviewFormClosableEventArgs>(Worker_ReviewFormClosable);
						worker.ReviewTransferStatusChange += new EventHandler<ReviewTransferStatusChangesEventArgs>(Worker_ReviewTransferStatusChange);
						worker.ReviewTransferAutoCloseTick += new EventHandler<ReviewTransferAutoCloseTickEventArgs>(Worker_ReviewTransferAutoCloseTick);
						worker.DisconnectAfterTransfer = false;
					}
					worker.Package = pMMI;
					worker.TransferItems = pItems;
					worker.TransferEntireMergeFiles = pTransferEntireGlobalsFile;
				}
				if (ret == GigaTouchGlobal.RetCodes.Ok)
				{
					// Nothing here waits for the thread; completion is reported through the worker
					// events handled below.
					System.Threading.Thread workerThread = new System.Threading.Thread(worker.Send);
					workerThread.Start();
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			return ret;
		}

		public GigaTouchGlobal.RetCodes ReceiveItem(ReviewFile pItem, ref GigaTouch.Package.Package pMMI)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			List<ReviewFile> list = null;

			try
			{
				list = new List<ReviewFile>();
				list.Add(pItem);
                ret = ReceiveItems(list, ref pMMI);
            }
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			return ret;
		}
		/// <summary>
		/// Same flow as SendItems, but starts worker.Receive and leaves TransferEntireMergeFiles
		/// alone, so it keeps the value from the last send or compatibility check. SetTransferMode
		/// gets the same computer and machine labels as for sending.
		/// </summary>
		public GigaTouchGlobal.RetCodes ReceiveItems(List<ReviewFile> pItems, ref GigaTouch.Package.Package pMMI)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (Program.SystemSupportsEnhancedFeatures)
					Microsoft.WindowsAPICodePack.Taskbar.TaskbarManager.Instance.SetProgressState(Microsoft.WindowsAPICodePack.Taskbar.TaskbarProgressBarState.Indeterminate);

				ret = reviewForm.SetTransferMode(GigaTouchGlobal.TransferLocation.Computer, LocalizationManager.GetString("Computer"), GigaTouchGlobal.TransferLocation.VendingMachine, Program.NetworkConfig.ActualConnection.Ip + " : " + Program.NetworkConfig.ActualConnection.Port);
				if (ret == GigaTouchGlobal.RetCodes.Ok)
				{
					if (worker == null)
					{
						worker = new ReviewTransferWorker();
						worker.FileTransferStarted += new EventHandler<SshTransferEventArgs>(Worker_FileTransferStarted);
						worker.FileTransferUpdated += new EventHandler<SshTransferEventArgs>(Worker_FileTransferUpdated);
						worker.FileTransferTerminated += new EventHandler<SshTransferEventArgs>(Worker_FileTransferTerminated);
						worker.ReviewTransferTerminated += new EventHandler<EventArgs>(Worker_ReviewTransferTerminated);
						worker.ReviewFormClosable += new EventHandler<ReviewFormClosableEventArgs>(Worker_ReviewFormClosable);
						worker.ReviewTransferStatusChange += new EventHandler<ReviewTransferStatusChangesEventArgs>(Worker_ReviewTransferStatusChange);
						worker.ReviewTransferAutoCloseTick += new EventHandler<ReviewTransferAutoCloseTickEventArgs>(Worker_ReviewTransferAutoCloseTick);
						worker.DisconnectAfterTransfer = false;
					}
					worker.Package = pMMI;
					worker.TransferItems = pItems;
				}
				if (ret == GigaTouchGlobal.RetCodes.Ok)
				{
					System.Threading.Thread workerThread = new System.Threading.Thread(worker.Receive);
					workerThread.Start();
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}
			return ret;
		}

		/// <summary>
		/// Wraps one item in a list for ReceiveItemsSilently.
		/// </summary>
		public GigaTouchGlobal.RetCodes ReceiveItemSilently(ReviewFile pItem, NetworkConnection pConnection)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
			List<ReviewFile> list = null;

			try
			{
				list = new List<ReviewFile>();
				list.Add(pItem);
				ret = ReceiveItemsSilently(list, pConnection);
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}
		/// <summary>
		/// Receives items one after another on the calling thread, without putting the form into
		/// transfer mode. The worker call's own result is not used; each item counts as received
		/// only if a local file exists at FullName_Win_Current. The first missing file stops the
		/// loop with FileDoesNotExist, so later items are not fetched.
		/// </summary>
		public GigaTouchGlobal.RetCodes ReceiveItemsSilently(List<ReviewFile> pItems, NetworkConnection pConnection)
		{
			GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;

			try
			{
				if (ret == GigaTouchGlobal.RetCodes.Ok)
				{
					if (worker == null)
					{
						worker = new ReviewTransferWorker();
						worker.FileTransferStarted += new EventHandler<SshTransferEventArgs>(Worker_FileTransferStarted);
						worker.FileTransferUpdated += new EventHandler<SshTransferEventArgs>(Worker_FileTransferUpdated);
						worker.FileTransferTerminated += new EventHandler<SshTransferEventArgs>(Worker_FileTransferTerminated);
						worker.ReviewTransferTerminated += new EventHandler<EventArgs>(Worker_ReviewTransferTerminated);
						worker.ReviewFormClosable += new EventHandler<ReviewFormClosableEventArgs>(Worker_ReviewFormClosable);
						worker.ReviewTransferStatusChange += new EventHandler<ReviewTransferStatusChangesEventArgs>(Worker_ReviewTransferStatusChange);
						worker.ReviewTransferAutoCloseTick += new EventHandler<ReviewTransferAutoCloseTickEventArgs>(Worker_ReviewTransferAutoCloseTick);
						worker.DisconnectAfterTransfer = false;
					}
				}
				if ((ret == GigaTouchGlobal.RetCodes.Ok) && (pItems != null))
				{
					for (int i = 0; i < pItems.Count; i++)
					{
						worker.ReceiveSilently(pItems[i], pConnection);

						if (SystemUtil.FileExists(pItems[i].FullName_Win_Current) == false)
						{
							ret = GigaTouchGlobal.RetCodes.FileDoesNotExist;
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ret = GigaTouchGlobal.WriteException(ex);
			}

			return ret;
		}

		/// <summary>
		/// Closes the worker's connection if a worker exists; the worker object itself is kept.
		/// </summary>
		public void Disconnect()
		{
			if (worker != null)
				worker.Disconnect();
		}

		/// <summary>
		/// Each worker handler below updates the form only when not silent, the form exists and the
		/// args are non-null. Exceptions are logged, not passed back to the worker.
		/// </summary>
		private void Worker_ReviewTransferStatusChange(object sender, ReviewTransferStatusChangesEventArgs e)
		{
			try
			{
				if ((silently == false) && (reviewForm != null) && (e != null))
				{
					reviewForm.SetTransferStatus(e.Status, e.Result, e.CompatibilityResults);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Passes the worker's countdown value to the form's auto-close display.
		/// </summary>
		private void Worker_ReviewTransferAutoCloseTick(object sender, ReviewTransferAutoCloseTickEventArgs e)
		{
			try
			{
				if ((silently == false) && (reviewForm != null) && (e != null))
				{
					reviewForm.SetAutoCloseTimeout(e.CurrentValue);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// At the end of a transfer, sets the taskbar progress back to Normal, hides the form and
		/// drops the worker. In silent mode, or with no form, none of this happens, so the worker
		/// and its settings remain for the next call.
		/// </summary>
		private void Worker_ReviewTransferTerminated(object sender, EventArgs e)
		{
			try
			{
				if ((silently == false) && (reviewForm != null) && (e != null))
				{
					if (Program.SystemSupportsEnhancedFeatures)
						Microsoft.WindowsAPICodePack.Taskbar.TaskbarManager.Instance.SetProgressState(Microsoft.WindowsAPICodePack.Taskbar.TaskbarProgressBarState.Normal);
					reviewForm.HideForm();
					worker = null;
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Passes the worker's closable flag to the form, which decides whether the user may close
		/// it.
		/// </summary>
		private void Worker_ReviewFormClosable(object sender, ReviewFormClosableEventArgs e)
		{
			try
			{
				if ((silently == false) && (reviewForm != null) && (e != null))
				{
					reviewForm.AllowClosure(e.CurrentValue);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Marks e.File as started in the form's item list.
		/// </summary>
		private void Worker_FileTransferStarted(object sender, SshTransferEventArgs e)
		{
			try
			{
				if ((silently == false) && (reviewForm != null) && (e != null))
				{
					reviewForm.TransferStarted_Item(e.File);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Sends progress for e.File to the form.
		/// </summary>
		private void Worker_FileTransferUpdated(object sender, SshTransferEventArgs e)
		{
			try
			{
				if ((silently == false) && (reviewForm != null) && (e != null))
				{
					reviewForm.TransferUpdated_Item(e.File);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
		/// <summary>
		/// Marks e.File as finished in the form.
		/// </summary>
		private void Worker_FileTransferTerminated(object sender, SshTransferEventArgs e)
		{
			try
			{
				if ((silently == false) && (reviewForm != null) && (e != null))
				{
					reviewForm.TransferTerminated_Item(e.File);
				}
			}
			catch (Exception ex)
			{
				GigaTouchGlobal.WriteException(ex);
			}
		}
	}
}
