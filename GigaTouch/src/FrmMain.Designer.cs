namespace GigaTouch {
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Windows.Forms;
  using GigaTouch.DatabaseGT;
  using GigaTouch.Editors;
  using GigaTouch.GigaTouchEventArgs;
  using GigaTouch.GTGlobal;
  using GigaTouch.Localization;
  using GigaTouch.Package;
  using GigaTouch.Properties;
  using Infragistics.Win.UltraWinToolbars;

  public partial class frmMain : Form {
    #region frmMain

    private FormWindowState windowState = FormWindowState.Maximized;

    private IContainer components = null;

    public static frmPackages fCollection;
    public static frmMMIEdit fMMIEditor;
    public static frmPlaylistEdit fPlaylistsEditor;
    public static frmDatabaseEdit fDatabaseEditor;
    public static frmPlanogramEdit fPlanogramEditor;

    private UltraToolbarsDockArea _frmMMIEdit_Toolbars_Dock_Area_Left;
    private UltraToolbarsDockArea _frmMMIEdit_Toolbars_Dock_Area_Right;
    private UltraToolbarsDockArea _frmMMIEdit_Toolbars_Dock_Area_Bottom;
    private UltraToolbarsDockArea _frmMMIEdit_Toolbars_Dock_Area_Top;

    private bool initializing = false;
    public UltraToolbarsManager ultraToolbarsManager1;
    public UltraToolbarsManager MyToolBarManager {
      get {
        return ultraToolbarsManager1;
      }
    }

    public frmMain() {
      InitializeComponent();
    }

    public GigaTouchGlobal.RetCodes Init() {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

      initializing = true;
      try {
        retVal = InitTextes();
        if (retVal == GigaTouchGlobal.RetCodes.Ok || Program.CommandLineMode == false) {
          if (fCollection == null) {
            CreateFormCollection();
          }
          retVal = fCollection.Init();
        }
        using (Graphics g = CreateGraphics()) {
          ImageManager.InstanceDpiX = g.DpiX;
          ImageManager.InstanceDpiY = g.DpiY;
        }
      } catch (Exception exp) {
        retVal = GigaTouchGlobal.WriteException(exp);
      }
      initializing = false;

      return retVal;
    }

    public GigaTouchGlobal.RetCodes Init(String startupMMI) {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

      return retVal;
    }

    private GigaTouchGlobal.RetCodes InitTextes() {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

      try {
        Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + " - " + LocalizationManager.GetString("VersionAbbreviation") + " " + GTGlobal.VersionManager.GTVersionSuper;
      } catch (Exception exp) {
        retVal = GigaTouchGlobal.WriteException(exp);
      }

      return retVal;
    }

    private void CreateFormCollection() {
      fCollection = new frmPackages();
      if (fCollection != null) {
        fCollection.WindowState = FormWindowState.Maximized;
        fCollection.FormBorderStyle = FormBorderStyle.None;
        fCollection.ControlBox = false;

        fCollection.EnterEditMMIMode += new EventHandler<EnterEditMMIModeEventArgs>(OnEnterEditMMIMode);
        fCollection.EnterEditPlaylistMode += new EventHandler<EnterEditPlaylistModeEventArgs>(OnEnterEditPlaylistMode);
        fCollection.EnterEditDatabaseMode += new EventHandler<EnterEditDatabaseModeEventArgs>(OnEnterEditDatabaseMode);
        fCollection.EnterEditPlanogramMode += new EventHandler<EnterEditPlanogramModeEventArgs>(OnEnterEditPlanogramMode);
        fCollection.EnterEditDBGTMode += new EventHandler<EnterEditDBGTModeEventArgs>(OnEnterEditDBGTMode);
        fCollection.ApplicationLanguageChanged += new EventHandler<EventArgs>(OnApplicationLanguageChanged);

        fCollection.MdiParent = this;
      }
    }

    private void CreateFormMMIEditor() {
      fMMIEditor = new frmMMIEdit();
      if (fMMIEditor != null) {
        fMMIEditor.WindowState = FormWindowState.Maximized;
        fMMIEditor.FormBorderStyle = FormBorderStyle.None;
        fMMIEditor.ControlBox = false;
        fMMIEditor.MdiParent = this;
      }
    }

    private void CreateFormPlaylistEditor() {
      fPlaylistsEditor = new frmPlaylistEdit();
      if (fPlaylistsEditor != null) {
        fPlaylistsEditor.WindowState = FormWindowState.Maximized;
        fPlaylistsEditor.FormBorderStyle = FormBorderStyle.None;
        fPlaylistsEditor.ControlBox = false;
        fPlaylistsEditor.MdiParent = this;
      }
    }

    private void CreateFormDatabaseEditor() {
      fDatabaseEditor = new frmDatabaseEdit();
      if (fDatabaseEditor != null) {
        fDatabaseEditor.WindowState = FormWindowState.Maximized;
        fDatabaseEditor.FormBorderStyle = FormBorderStyle.None;
        fDatabaseEditor.ControlBox = false;
        fDatabaseEditor.MdiParent = this;
      }
    }

    private void CreateFormPlanogramEditor() {
      fPlanogramEditor = new frmPlanogramEdit();
      if (fPlanogramEditor != null) {
        fPlanogramEditor.WindowState = FormWindowState.Maximized;
        fPlanogramEditor.FormBorderStyle = FormBorderStyle.None;
        fPlanogramEditor.ControlBox = false;
        fPlanogramEditor.MdiParent = this;
      }
    }

    /// <summary>
    /// Open editor form to edit MMI package
    /// <param name="pPack">
    /// Package to edit
    /// </param>
    /// <param name="deleteFolderOnClose">
    /// If true, close editor will destroy workspace folder that is
    /// always a temporary one
    /// </param>
    /// <param name="pCollection">
    /// Get reference to dataset to update
    /// </param>
    /// </summary>
    public void OpenMMIEditor(Package.Package pPack, Boolean deleteFolderOnClose,
      Boolean hasBeenUpgraded, Boolean pFlashOverload, Boolean pSDOverload, Boolean pHddOverload, Boolean pUsbOverload,
      DataSet pCollection)
    {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

      try
      {
        if (GigaTouchGlobal.OutOfMemoryApproaching)
        {
          GigaTouchGlobal.OutOfMemoryShown = false;
          GigaTouchGlobal.ShowOutOfMemoryMessage();
        }
        else
        {
          if (pPack != null)
          {
            if (fMMIEditor == null)
            {
              CreateFormMMIEditor();
            }
            SuspendLayout();
            GigaTouchGlobal.CurrentPackage = pPack;
            retVal = fMMIEditor.Init(deleteFolderOnClose, pCollection);
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
              if (hasBeenUpgraded)
              {
                GigaTouchGlobal.EndWaiting();
                retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Open"),
                  LocalizationManager.GetString("MMIUpgradedToVersion") + " " + pPack.MMI.Version);
              }
              if (pFlashOverload | pSDOverload | pHddOverload | pUsbOverload)
              {
                GigaTouchGlobal.EndWaiting();
                retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Open"),
                  LocalizationManager.GetString("PackageLocationOverloaded") + ". " + Environment.NewLine +
                  LocalizationManager.GetString("ReviewPackageContent") + ". " +
                  LocalizationManager.GetString("ReferToSettingsEditor") + Environment.NewLine +
                  (pFlashOverload ? LocalizationManager.GetString("FlashOverloaded") + Environment.NewLine : "") +
                  (pSDOverload ? LocalizationManager.GetString("SDOverloaded") + Environment.NewLine : "") +
                  (pHddOverload ? LocalizationManager.GetString("HddOverloaded") + Environment.NewLine : "") +
                  (pUsbOverload ? LocalizationManager.GetString("UsbOverloaded") + Environment.NewLine : ""),
                  true);
              }
              if (GigaTouchGlobal.OutOfMemoryApproaching)
              {
                GigaTouchGlobal.ShowOutOfMemoryMessage();
              }
              if (pPack != null)
              {
                Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + " - " + LocalizationManager.GetString("VersionAbbreviation") + " " +
                  GTGlobal.VersionManager.GTVersionSuper + " - " + pPack.Name + (pPack.MMI.CustomerVersion != "" ? " [" + pPack.MMI.CustomerVersion + "]" : "");
              }
              if (fCollection != null)
              {
                fCollection.Hide();
              }
              fMMIEditor.Dock = DockStyle.Fill;
              fMMIEditor.Show();
            }
            if (retVal != GigaTouchGlobal.RetCodes.Ok)
            {
              pPack.Close(false);
              CloseMMIEditor(true, null);
            }
          }
        }
      }
      catch (Exception exp)
      {
        retVal = GigaTouchGlobal.WriteException(exp);
      }

      ResumeLayout();
    }

    /// <summary>
    /// Open editor form to edit playlists package
    /// <param name="pPack">
    /// Package to edit
    /// </param>
    /// <param name="deleteFolderOnClose">
    /// If true, close editor will destroy workspace folder that is
    /// always a temporary one
    /// </param>
    /// <param name="pCollection">
    /// Get reference to dataset to update
    /// </param>
    /// </summary>
    public void OpenPlaylistEditor(Package.Package pPack, Boolean deleteFolderOnClose,
      Boolean hasBeenUpgraded, Boolean hasCorrectedPlaylists, Boolean pFlashOverload, Boolean pSDOverload, Boolean pHddOverload, Boolean pUsbOverload,
      DataSet pCollection)
    {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

      try
      {
        if (GigaTouchGlobal.OutOfMemoryApproaching)
        {
          GigaTouchGlobal.OutOfMemoryShown = false;
          GigaTouchGlobal.ShowOutOfMemoryMessage();
        }
        else
        {
          if (pPack != null)
          {
            if (fPlaylistsEditor == null)
            {
              CreateFormPlaylistEditor();
            }
            SuspendLayout();
            GigaTouchGlobal.CurrentPackage = pPack;
            retVal = fPlaylistsEditor.Init(deleteFolderOnClose, pCollection);
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
              if (hasBeenUpgraded)
              {
                GigaTouchGlobal.EndWaiting();
                retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Open"),
                  LocalizationManager.GetString("PlaylistUpgradedToVersion") + " " + pPack.MMI.PlaylistStructureVersion);
              }
              if (hasCorrectedPlaylists)
              {
                GigaTouchGlobal.EndWaiting();
                retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Open"),
                  LocalizationManager.GetString("MMICorrectedPlaylists") + ". " + LocalizationManager.GetString("SaveToApply"));
              }
              if (pFlashOverload | pSDOverload | pHddOverload | pUsbOverload)
              {
                GigaTouchGlobal.EndWaiting();
                retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Open"),
                  LocalizationManager.GetString("PlaylistLocationOverloaded") + ". " + Environment.NewLine +
                  LocalizationManager.GetString("ReviewPlaylistContent") + ". " +
                  LocalizationManager.GetString("ReferToSettingsEditor") + Environment.NewLine +
                  (pFlashOverload ? LocalizationManager.GetString("FlashOverloaded") + Environment.NewLine : "") +
                  (pSDOverload ? LocalizationManager.GetString("SDOverloaded") + Environment.NewLine : "") +
                  (pHddOverload ? LocalizationManager.GetString("HddOverloaded") + Environment.NewLine : "") +
                  (pUsbOverload ? LocalizationManager.GetString("UsbOverloaded") + Environment.NewLine : ""),
                  true);
              }
              if (GigaTouchGlobal.OutOfMemoryApproaching)
              {
                GigaTouchGlobal.ShowOutOfMemoryMessage();
              }
              if (pPack != null)
              {
                Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + " - " + LocalizationManager.GetString("VersionAbbreviation") + " " +
                  GTGlobal.VersionManager.GTVersionSuper + " - " + pPack.Name;
              }
              if (fCollection != null)
              {
                fCollection.Hide();
              }
              fPlaylistsEditor.Dock = DockStyle.Fill;
              fPlaylistsEditor.Show();
              fPlaylistsEditor.RefreshPreview();
            }
            if (retVal != GigaTouchGlobal.RetCodes.Ok)
            {
              pPack.Close(false);
              ClosePlaylistEditor(true, null);
            }
          }
        }
      }
      catch (Exception exp)
      {
        retVal = GigaTouchGlobal.WriteException(exp);
      }

      ResumeLayout();
    }

    /// <summary>
    /// Open editor form to edit database package
    /// <param name="pPack">
    /// Package to edit
    /// </param>
    /// <param name="deleteFolderOnClose">
    /// If true, close editor will destroy workspace folder that is
    /// always a temporary one
    /// </param>
    /// <param name="pCollection">
    /// Get reference to dataset to update
    /// </param>
    /// </summary>
    public void OpenDatabaseEditor(Package.Package pPack, Boolean deleteFolderOnClose, Boolean pIsSynchronized, DataSet pCollection)
    {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;
      DialogResult res = DialogResult.None;

      try
      {
        if (GigaTouchGlobal.OutOfMemoryApproaching)
        {
          GigaTouchGlobal.OutOfMemoryShown = false;
          GigaTouchGlobal.ShowOutOfMemoryMessage();
        }
        else
        {
          if (pPack != null)
          {
            if (fDatabaseEditor == null)
            {
              CreateFormDatabaseEditor();
            }
            SuspendLayout();
            if (!pIsSynchronized)
            {
              GigaTouchGlobal.EndWaiting();
              PopupManager.ShowQuestionPopup(this, LocalizationManager.GetString("AskSyncDBNow"), GigaTouchGlobal.PopupButtons.CancelNoYes, out res);
              if (res != DialogResult.Cancel) {
                if (res == DialogResult.Yes) {
                  retVal = fCollection.SyncDatabase(false, ref pPack);
                  if (retVal == GigaTouchGlobal.RetCodes.Ok) {
                    retVal = pPack.ReloadDatabase();
                  }
                }
              } else {
                retVal = GigaTouchGlobal.RetCodes.OperationCancelled;
              }
            }

            if (retVal == GigaTouchGlobal.RetCodes.Ok)
              {
              GigaTouchGlobal.CurrentPackage = pPack;
              retVal = fDatabaseEditor.Init(deleteFolderOnClose, false, pCollection);
              if (retVal == GigaTouchGlobal.RetCodes.Ok)
              {
                if (GigaTouchGlobal.OutOfMemoryApproaching)
                {
                  GigaTouchGlobal.ShowOutOfMemoryMessage();
                }
                if (pPack != null)
                {
                  Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + " - " + LocalizationManager.GetString("VersionAbbreviation") + " " +
                    GTGlobal.VersionManager.GTVersionSuper + " - " + pPack.Name;
                }
                if (fCollection != null)
                {
                  fCollection.Hide();
                }
                fDatabaseEditor.Dock = DockStyle.Fill;
                fDatabaseEditor.Show();
              }
            }
            if (retVal != GigaTouchGlobal.RetCodes.Ok)
            {
              pPack.Close(false);
              CloseDatabaseEditor(true, null);
            }
          }
        }
      }
      catch (Exception exp)
      {
        retVal = GigaTouchGlobal.WriteException(exp);
      }

      ResumeLayout();
    }

    /// <summary>
    /// Open editor form to edit Planogram package
    /// <param name="pPack">
    /// Package to edit
    /// </param>
    /// <param name="deleteFolderOnClose">
    /// If true, close editor will destroy workspace folder that is
    /// always a temporary one
    /// </param>
    /// <param name="pCollection">
    /// Get reference to dataset to update
    /// </param>
    /// </summary>
    public void OpenPlanogramEditor(Package.Package pPack, Boolean deleteFolderOnClose,
      Boolean pFlashOverload, Boolean pSDOverload, Boolean pHddOverload, Boolean pUsbOverload,
      DataSet pCollection)
    {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

      try
      {
        if (GigaTouchGlobal.OutOfMemoryApproaching)
        {
          GigaTouchGlobal.OutOfMemoryShown = false;
          GigaTouchGlobal.ShowOutOfMemoryMessage();
        }
        else
        {
          if (pPack != null)
          {
            if (fPlanogramEditor == null)
            {
              CreateFormPlanogramEditor();
            }
            SuspendLayout();
            GigaTouchGlobal.CurrentPackage = pPack;

            retVal = fPlanogramEditor.Init(deleteFolderOnClose, pCollection);
            if (retVal == GigaTouchGlobal.RetCodes.Ok)
            {
              if (pFlashOverload | pSDOverload | pHddOverload | pUsbOverload)
              {
                GigaTouchGlobal.EndWaiting();
                retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Open"),
                  LocalizationManager.GetString("PlanogramLocationOverloaded") + ". " + Environment.NewLine +
                  LocalizationManager.GetString("ReviewPlanogramContent") + ". " +
                  LocalizationManager.GetString("ReferToSettingsEditor") + Environment.NewLine +
                  (pFlashOverload ? LocalizationManager.GetString("FlashOverloaded") + Environment.NewLine : "") +
                  (pSDOverload ? LocalizationManager.GetString("SDOverloaded") + Environment.NewLine : "") +
                  (pHddOverload ? LocalizationManager.GetString("HddOverloaded") + Environment.NewLine : "") +
                  (pUsbOverload ? LocalizationManager.GetString("UsbOverloaded") + Environment.NewLine : ""),
                  true);
              }
              if (GigaTouchGlobal.OutOfMemoryApproaching)
              {
                GigaTouchGlobal.EndWaiting();
                retVal = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_Open"),
                  LocalizationManager.GetString("OutOfMemory"), true);
                GigaTouchGlobal.OutOfMemoryApproaching = false;
              }
              if (pPack != null)
              {
                Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + " - " + LocalizationManager.GetString("VersionAbbreviation") + " " +
                  GTGlobal.VersionManager.GTVersionSuper + " - " + pPack.Name;
              }
              if (fCollection != null)
              {
                fCollection.Hide();
              }
              fPlanogramEditor.Dock = DockStyle.Fill;
              fPlanogramEditor.Show();
            }
            if (retVal != GigaTouchGlobal.RetCodes.Ok)
            {
              pPack.Close(false);
              ClosePlanogramEditor(true, null);
            }
          }
        }
      }
      catch (Exception exp)
      {
        retVal = GigaTouchGlobal.WriteException(exp);
      }

      ResumeLayout();
    }

    /// <summary>
    /// Open editor form to edit DatabaseGT
    /// <param name="pDbGT">
    /// DatabaseGT to edit
    /// </param>
    /// <param name="pCollection">
    /// Get reference to dataset to update
    /// </param>
    /// </summary>
    public void OpenDBGTEditor(DatabaseGT.DatabaseGT pDbGT, DataSet pCollection) {
      GigaTouchGlobal.RetCodes retVal = GigaTouchGlobal.RetCodes.Ok;

      try {
        if (GigaTouchGlobal.OutOfMemoryApproaching) {
          GigaTouchGlobal.OutOfMemoryShown = false;
          GigaTouchGlobal.ShowOutOfMemoryMessage();
        } else {
          if (pDbGT != null) {
            if (fDatabaseEditor == null) {
              CreateFormDatabaseEditor();
            }
            SuspendLayout();
            GigaTouchGlobal.LocalDatabase = pDbGT;

            retVal = fDatabaseEditor.Init(true, true, pCollection);
            if (retVal == GigaTouchGlobal.RetCodes.Ok) {
              if (GigaTouchGlobal.OutOfMemoryApproaching) {
                GigaTouchGlobal.ShowOutOfMemoryMessage();
              }
              if (pDbGT != null) {
                Text = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + " - " + LocalizationManager.GetString("VersionAbbreviation") + " " +
                       GTGlobal.VersionManager.GTVersionSuper + " - " + LocalizationManager.GetString("DatabaseGTName");
              }
              if (fCollection != null) {
                fCollection.Hide();
              }
              fDatabaseEditor.Dock = DockStyle.Fill;
              fDatabaseEditor.Show();
            }
            if (retVal != GigaTouchGlobal.RetCodes.Ok) {
              pDbGT.Close(false);
              CloseDatabaseEditor(true, null);
            }
          }
        }
      } catch (Exception exp) {
        retVal = GigaTouchGlobal.WriteException(exp);
      }

      ResumeLayout();
    }

    public void CloseMMIEditor(Boolean deleteTempFolder, RepositoryNode pPackageNode) {
      Boolean reloadCollection = false;
      String workPath = "";
      Boolean oversized = false;
      DataSet tmpDataSet = null;

      InitTextes();
      if (fMMIEditor != null) {
        reloadCollection = fMMIEditor.collectionEdited;
        workPath = fMMIEditor.WorkPath;
        tmpDataSet = fMMIEditor.CollectionDataSet;
        oversized = fMMIEditor.EditedPackageIsOversized;

        fMMIEditor.Close();

        if (deleteTempFolder) {
          SystemUtil.DeleteFolder(workPath, true);
        }
        fMMIEditor.Dispose();
        fMMIEditor = null;
        GigaTouchGlobal.CurrentRepositoryNode = null;
        GigaTouchGlobal.CurrentPackage = null;

        GigaTouchGlobal.PerformMemoryOptimization();
      }
      ShowCollectionEditor(reloadCollection, oversized, GigaTouchGlobal.DatabaseElementStatus.Unknown, tmpDataSet, pPackageNode);
    }

    public void ClosePlaylistEditor(Boolean deleteTempFolder, RepositoryNode pPackageNode) {
      Boolean reloadCollection = false;
      String workPath = "";
      Boolean oversized = false;
      DataSet tmpDataSet = null;

      InitTextes();
      if (fPlaylistsEditor != null) {
        reloadCollection = fPlaylistsEditor.collectionEdited;
        workPath = fPlaylistsEditor.WorkPath;
        tmpDataSet = fPlaylistsEditor.CollectionDataSet;
        oversized = fPlaylistsEditor.EditedPackageIsOversized;

        fPlaylistsEditor.Close();

        if (deleteTempFolder) {
          SystemUtil.DeleteFolder(workPath, true);
        }
        fPlaylistsEditor.Dispose();
        fPlaylistsEditor = null;
        GigaTouchGlobal.CurrentRepositoryNode = null;
        GigaTouchGlobal.CurrentPackage = null;

        GigaTouchGlobal.PerformMemoryOptimization();
      }
      ShowCollectionEditor(reloadCollection, oversized, GigaTouchGlobal.DatabaseElementStatus.Unknown, tmpDataSet, pPackageNode);
    }

    public void CloseDatabaseEditor(Boolean deleteTempFolder, RepositoryNode pPackageNode) {
      Boolean reloadCollection = false;
      String workPath = "";
      Boolean oversized = false;
      DataSet tmpDataSet = null;
      GigaTouchGlobal.DatabaseElementStatus dbStatus = GigaTouchGlobal.DatabaseElementStatus.Available;

      InitTextes();
      if (pPackageNode != null) {
        if (fDatabaseEditor != null) {
          reloadCollection = fDatabaseEditor.collectionEdited;
          workPath = fDatabaseEditor.WorkPath;
          tmpDataSet = fDatabaseEditor.CollectionDataSet;
          oversized = fDatabaseEditor.EditedPackageIsOversized;
          Boolean gtHasBeenEdited = fDatabaseEditor.DatabaseGTHasBeenEdited;
          dbStatus = fDatabaseEditor.DatabaseStatus;

          fDatabaseEditor.Close();

          if (deleteTempFolder) {
            SystemUtil.DeleteFolder(workPath, true);
          }
          fDatabaseEditor.Dispose();
          fDatabaseEditor = null;
          GigaTouchGlobal.CurrentRepositoryNode = null;
          GigaTouchGlobal.CurrentPackage = null;
          GigaTouchGlobal.PerformMemoryOptimization();
        }
        ShowCollectionEditor(reloadCollection, oversized, dbStatus, tmpDataSet, pPackageNode);
      } else {
        fDatabaseEditor.Close();
        if (deleteTempFolder) {
          SystemUtil.DeleteFolder(workPath, true);
        }
        fDatabaseEditor.Dispose();
        fDatabaseEditor = null;
        GigaTouchGlobal.CurrentRepositoryNode = null;
        GigaTouchGlobal.CurrentPackage = null;
        GigaTouchGlobal.PerformMemoryOptimization();
      }
    }

    public void ClosePlanogramEditor(Boolean deleteTempFolder, RepositoryNode pPackageNode)
    {
      Boolean reloadCollection = false;
      String workPath = "";
      Boolean oversized = false;
      DataSet tmpDataSet = null;

      InitTextes();
      if (fPlanogramEditor != null)
      {
        reloadCollection = fPlanogramEditor.collectionEdited;
        workPath = fPlanogramEditor.WorkPath;
        tmpDataSet = fPlanogramEditor.CollectionDataSet;
        oversized = fPlanogramEditor.EditedPackageIsOversized;

        fPlanogramEditor.Close();

        if (deleteTempFolder)
        {
          SystemUtil.DeleteFolder(workPath, true);
        }
        fPlanogramEditor.Dispose();
        fPlanogramEditor = null;
        GigaTouchGlobal.CurrentRepositoryNode = null;
        GigaTouchGlobal.CurrentPackage = null;

        GigaTouchGlobal.PerformMemoryOptimization();
      }
      ShowCollectionEditor(reloadCollection, oversized, GigaTouchGlobal.DatabaseElementStatus.Unknown, tmpDataSet, pPackageNode);
    }

    public void CloseDBGTEditor() {
      Boolean reloadCollection = false;
      DataSet tmpDataSet = null;

      InitTextes();
      if (fDatabaseEditor != null) {
        reloadCollection = fDatabaseEditor.collectionEdited;
        tmpDataSet = fDatabaseEditor.CollectionDataSet;
        GigaTouchGlobal.DatabaseElementStatus dbStatus = fDatabaseEditor.DatabaseStatus;

        fDatabaseEditor.Close();

        SystemUtil.DeleteFolder(PathManager.TemporaryDatabaseGTPath, true);

        fDatabaseEditor.Dispose();
        fDatabaseEditor = null;
        GigaTouchGlobal.CurrentRepositoryNode = null;
        GigaTouchGlobal.CurrentPackage = null;

        GigaTouchGlobal.PerformMemoryOptimization();
      }
      if (fCollection != null) {
        fCollection.CheckPackageDatabaseSynchronization();
      }
      ShowCollectionEditor(reloadCollection, false, GigaTouchGlobal.DatabaseElementStatus.Unknown, tmpDataSet, null);
    }

    public void CloseCollection() {
      if (fCollection != null) {
        fCollection.Close();
        fCollection.Dispose();
        fCollection = null;
      }
      Close();
    }

    private void ShowCollectionEditor(Boolean reloadCollection, Boolean oversized, GigaTouchGlobal.DatabaseElementStatus status, DataSet tmpDataSet, RepositoryNode pPackageNode) {
      if (fCollection != null) {
        fCollection.InitToolbarMenu();
        fCollection.InitToolbarTextes();
        if (reloadCollection) {
          fCollection.SetSource(tmpDataSet);
        }
        if (status != GigaTouchGlobal.DatabaseElementStatus.Unknown) {
          fCollection.SetDatabaseStatus(status);
        }

        GigaTouchGlobal.EndWaiting();
        fCollection.Show();
        if (pPackageNode != null) {
          fCollection.SetOversize(oversized);
          fCollection.SelectNode(pPackageNode);
        }
        GigaTouchGlobal.PerformMemoryOptimization();
        GigaTouchGlobal.CallGarbageCollector();
        if (GigaTouchGlobal.OutOfMemoryApproaching) {
          GigaTouchGlobal.ShowOutOfMemoryMessage();
        }
      } else {
        Close();
      }
    }

    #endregion

    #region frmMain_

    private void frmMain_Load(object sender, EventArgs e)
    {
      try
      {
        foreach (Control c in Controls)
        {
          try
          {
            if (c.GetType().FullName == "System.Windows.Forms.MdiClient")
            {
              ((MdiClient)c).BackColor = BackColor;
              break;
            }
          }
          catch (InvalidCastException exc)
          {
            GigaTouchGlobal.WriteException(exc);
          }
        }
        if (!Program.GTRedux)
        {
          // ***** AVVISO SUL SYSTEM COMPATIBILITY INDEX
          if (Program.GlobalConfig.ShowCompatibilityForm)
          {
            List<TestResult> lstSystCompIndexResults = GTGlobal.VersionManager.MySystemCompatibility;
            if (lstSystCompIndexResults != null)
            {
              if (lstSystCompIndexResults.Count > 0)
              {
                PopupManager.ShowResultsPopup(this, LocalizationManager.GetString("cmdName_SystemCompatibility"), lstSystCompIndexResults);
              }
            }

            Program.GlobalConfig.ShowCompatibilityForm = false;
            Program.GlobalConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
          }

          // ***** AVVISO SU NUOVA MODALITA' DI GESTIONE E IMPORTAZIONE MMI
          if (Program.OutOfRepositoryMMIs != null)
          {
            bool neverShowAgain = Program.UserConfig.NeverShowNewRepositoryModeMessage;
            if (!neverShowAgain)
            {
              if (PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("UpgradeFrom1_5-"),
                LocalizationManager.GetString("OldMMIsDetected") + "." + Environment.NewLine + "'" +
                LocalizationManager.GetString("cmdName_Sync") + "': " + LocalizationManager.GetString("SyncToImportOldMMIs") + ".",
                LocalizationManager.GetString("NeverShowThisMessageAgain"), false, ref neverShowAgain) == GigaTouchGlobal.RetCodes.Ok)
              {
                if (neverShowAgain != Program.UserConfig.NeverShowNewRepositoryModeMessage)
                {
                  Program.UserConfig.NeverShowNewRepositoryModeMessage = neverShowAgain;
                  Program.UserConfig.Save(GigaTouchGlobal.SaveMode.Overwrite);
                }
              }
            }
          }
        }

        if (fCollection == null)
        {
          if (fMMIEditor != null)
          {
            if (!Program.GTRedux)
            {
              CreateFormCollection();
              fCollection.Init();
              fCollection.Show();
            }
            else {
              fMMIEditor.Show();
            }
          }
          else if (fPlaylistsEditor != null)
          {
            if (!Program.GTRedux)
            {
              CreateFormCollection();
              fCollection.Init();
              fCollection.Show();
            }
            else {
                fPlaylistsEditor.Show();
            }
          }
          else if (fDatabaseEditor != null)
          {
            if (!Program.GTRedux)
            {
              CreateFormCollection();
              fCollection.Init();
              fCollection.Show();
            }
            else {
              fDatabaseEditor.Show();
            }
          }
          else if (fPlanogramEditor != null)
          {
            if (!Program.GTRedux)
            {
              CreateFormCollection();
              fCollection.Init();
              fCollection.Show();
            }
            else {
              fPlanogramEditor.Show();
            }
          }
          else {
            CreateFormCollection();
            fCollection.Init();
            fCollection.Show();
          }
        }
        else {
          fCollection.Show();
        }

        Program.StopSplashScreen();
      }
      catch (Exception exp)
      {
        GigaTouchGlobal.WriteException(exp);
      }
    }

    private void frmMain_Resize(object sender, EventArgs e) {
      try {
        // Off Windows the maximized browser is not docked as well: Mono lays a docked maximized
        // MDI child out to the MDI area and back without end (the editors: frmGenericEdit.Dock).
        if (fCollection != null && Environment.OSVersion.Platform == PlatformID.Win32NT) {
          fCollection.Dock = DockStyle.Fill;
        }

        if (fMMIEditor != null) {
          fMMIEditor.Dock = DockStyle.Fill;
          if (windowState != WindowState) {
            windowState = WindowState;
          }
        }

        if (fPlaylistsEditor != null) {
          fPlaylistsEditor.Dock = DockStyle.Fill;
          if (windowState != WindowState) {
            windowState = WindowState;
          }
        }

        if (fDatabaseEditor != null) {
          fDatabaseEditor.Dock = DockStyle.Fill;
          if (windowState != WindowState) {
            windowState = WindowState;
          }
        }

        if (fPlanogramEditor != null) {
          fPlanogramEditor.Dock = DockStyle.Fill;
          if (windowState != WindowState) {
            windowState = WindowState;
          }
        }
      }
      catch (Exception exp) {
        GigaTouchGlobal.WriteException(exp);
      }
    }

    private void frmMain_ResizeEnd(object sender, EventArgs e) {
      try {
        if (fMMIEditor != null) {
          fMMIEditor.AdaptToNewSize();
        }

        if (fPlaylistsEditor != null) {
          fPlaylistsEditor.AdaptToNewSize();
        }

        if (fDatabaseEditor != null) {
          fDatabaseEditor.AdaptToNewSize();
        }

        if (fPlanogramEditor != null) {
          fPlanogramEditor.AdaptToNewSize();
        }
      }
      catch (Exception exp) {
        GigaTouchGlobal.WriteException(exp);
      }
    }

    private void OnEnterEditMMIMode(object sender, EnterEditMMIModeEventArgs e)
    {
      try
      {
        OpenMMIEditor(e.MMI, e.DeleteFolderOnClose, e.HasBeenUpgraded, 
          e.FlashOverload, e.SDOverload, e.HddOverload, e.UsbOverload, e.CollectionDataSet);
        GigaTouchGlobal.EndWaiting();
      }
      catch (Exception exp)
      {
        GigaTouchGlobal.WriteException(exp);
      }
    }

    private void OnEnterEditPlaylistMode(object sender, EnterEditPlaylistModeEventArgs e)
    {
      try
      {
        OpenPlaylistEditor(e.Pack, e.DeleteFolderOnClose, false, e.HasCorrectedPlaylists, 
          e.FlashOverload, e.SDOverload, e.HddOverload, e.UsbOverload, e.CollectionDataSet);
        GigaTouchGlobal.EndWaiting();
      }
      catch (Exception exp)
      {
        GigaTouchGlobal.WriteException(exp);
      }
    }

    private void OnEnterEditDatabaseMode(object sender, EnterEditDatabaseModeEventArgs e)
    {
      try
      {
        OpenDatabaseEditor(e.Pack, e.DeleteFolderOnClose, e.IsSynchronized, e.CollectionDataSet);
        GigaTouchGlobal.EndWaiting();
      }
      catch (Exception exp)
      {
        GigaTouchGlobal.WriteException(exp);
      }
    }

    private void OnEnterEditPlanogramMode(object sender, EnterEditPlanogramModeEventArgs e)
    {
      try
      {
        OpenPlanogramEditor(e.Pack, e.DeleteFolderOnClose, 
          e.FlashOverload, e.SDOverload, e.HddOverload, e.UsbOverload, e.CollectionDataSet);
        GigaTouchGlobal.EndWaiting();
      }
      catch (Exception exp)
      {
        GigaTouchGlobal.WriteException(exp);
      }
    }

    private void OnEnterEditDBGTMode(object sender, EnterEditDBGTModeEventArgs e) {
      try {
        OpenDBGTEditor(e.DBGT, e.CollectionDataSet);
        GigaTouchGlobal.EndWaiting();
      } catch (Exception exp) {
        GigaTouchGlobal.WriteException(exp);
      }
    }

    private void OnApplicationLanguageChanged(object sender, EventArgs e)
    {
      try
      {
        InitTextes();
      }
      catch (Exception exp)
      {
        GigaTouchGlobal.WriteException(exp);
      }
    }

    private void frmMain_FormClosing(object sender, FormClosingEventArgs e) {
      try {
        if (fMMIEditor != null) {
          fMMIEditor.CanCloseEditor();
          e.Cancel = true;
        }

        if (fPlaylistsEditor != null) {
          fPlaylistsEditor.CanCloseEditor();
          e.Cancel = true;
        }

        if (fDatabaseEditor != null) {
          fDatabaseEditor.CanCloseEditor();
          e.Cancel = true;
        }

        if (fPlanogramEditor != null)
        {
          fPlanogramEditor.CanCloseEditor();
          e.Cancel = true;
        }
      } catch (Exception exp) {
        GigaTouchGlobal.WriteException(exp);
      }
    }

    private void ultraToolbarsManager1_ToolClick(object sender, ToolClickEventArgs e) {
      try {
        if (initializing == false) {
          if (fMMIEditor != null) {
            fMMIEditor.ultraToolbarsManager1_ToolClick(sender, e);
          } else if (fPlaylistsEditor != null) {
            fPlaylistsEditor.ultraToolbarsManager1_ToolClick(sender, e);
          } else if (fDatabaseEditor != null) {
            fDatabaseEditor.ultraToolbarsManager1_ToolClick(sender, e);
          } else if (fPlanogramEditor != null) {
            fPlanogramEditor.ultraToolbarsManager1_ToolClick(sender, e);
          } else if (fCollection != null) {
            fCollection.ultraToolbarsManager1_ToolClick(sender, e);
          }
        }

        GigaTouchGlobal.PerformMemoryOptimization();
        GigaTouchGlobal.CallGarbageCollector();
        if (GigaTouchGlobal.OutOfMemoryApproaching) {
          GigaTouchGlobal.ShowOutOfMemoryMessage();
        }
      } catch (Exception exp) {
        GigaTouchGlobal.WriteException(exp);
      }
    }

    private void ultraToolbarsManager1_AfterRibbonTabSelected(object sender, RibbonTabEventArgs e) {
      try {
        if (initializing == false) {
          if (fMMIEditor != null) {
            fMMIEditor.ultraToolbarsManager1_AfterRibbonTabSelected(sender, e);
          } else if (fPlaylistsEditor != null) {
            fPlaylistsEditor.ultraToolbarsManager1_AfterRibbonTabSelected(sender, e);
          } else if (fDatabaseEditor != null) {
            fDatabaseEditor.ultraToolbarsManager1_AfterRibbonTabSelected(sender, e);
          } else if (fPlanogramEditor != null) {
            fPlanogramEditor.ultraToolbarsManager1_AfterRibbonTabSelected(sender, e);
          } else if (fCollection != null) {
            fCollection.ultraToolbarsManager1_AfterRibbonTabSelected(sender, e);
          }
        }
        GigaTouchGlobal.PerformMemoryOptimization();
        GigaTouchGlobal.CallGarbageCollector();
        if (GigaTouchGlobal.OutOfMemoryApproaching) {
          GigaTouchGlobal.ShowOutOfMemoryMessage();
        }
      } catch (Exception exp) {
        GigaTouchGlobal.WriteException(exp);
      }
    }

    private void ultraToolbarsManager1_AfterToolCloseup(object sender, ToolDropdownEventArgs e) {
      try {
        if (initializing == false) {
          if (fMMIEditor != null) {
            fMMIEditor.ultraToolbarsManager1_AfterToolCloseup(sender, e);
          } else if (fPlaylistsEditor != null) {
            fPlaylistsEditor.ultraToolbarsManager1_AfterToolCloseup(sender, e);
          } else if (fDatabaseEditor != null) {
            fDatabaseEditor.ultraToolbarsManager1_AfterToolCloseup(sender, e);
          } else if (fPlanogramEditor != null) {
            fPlanogramEditor.ultraToolbarsManager1_AfterToolCloseup(sender, e);
          } else if (fCollection != null) {
            fCollection.ultraToolbarsManager1_AfterToolCloseup(sender, e);
          }
        }

        GigaTouchGlobal.PerformMemoryOptimization();
        GigaTouchGlobal.CallGarbageCollector();
        if (GigaTouchGlobal.OutOfMemoryApproaching) {
          GigaTouchGlobal.ShowOutOfMemoryMessage();
        }
      }
      catch (Exception exp) {
        GigaTouchGlobal.WriteException(exp);
      }
    }

    #endregion

    #region Codice generato da Progettazione Windows Form

    /// <summary>
    /// Liberare le risorse in uso.
    /// </summary>
    /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region 設計工具生成的程式碼

    /// <summary>
    /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
    /// 這個方法的內容。
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
      this._frmMMIEdit_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
      this._frmMMIEdit_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._frmMMIEdit_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      this._frmMMIEdit_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
      ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
      this.SuspendLayout();
      // 
      // _frmMMIEdit_Toolbars_Dock_Area_Top
      // 
      this._frmMMIEdit_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._frmMMIEdit_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this._frmMMIEdit_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
      this._frmMMIEdit_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
      this._frmMMIEdit_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
      this._frmMMIEdit_Toolbars_Dock_Area_Top.Name = "_frmMMIEdit_Toolbars_Dock_Area_Top";
      this._frmMMIEdit_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1280, 176);
      this._frmMMIEdit_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManager1;
      this._frmMMIEdit_Toolbars_Dock_Area_Top.UseAppStyling = false;
      // 
      // ultraToolbarsManager1
      // 
      this.ultraToolbarsManager1.DesignerFlags = 1;
      this.ultraToolbarsManager1.DockWithinContainer = this;
      this.ultraToolbarsManager1.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
      this.ultraToolbarsManager1.MdiMergeable = false;
      this.ultraToolbarsManager1.MenuAnimationStyle = Infragistics.Win.UltraWinToolbars.MenuAnimationStyle.Custom;
      this.ultraToolbarsManager1.Office2007UICompatibility = false;
      this.ultraToolbarsManager1.Ribbon.Visible = true;
      this.ultraToolbarsManager1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
      this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
      this.ultraToolbarsManager1.ShowMenuShadows = Infragistics.Win.DefaultableBoolean.True;
      this.ultraToolbarsManager1.ShowQuickCustomizeButton = false;
      this.ultraToolbarsManager1.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.Office2010;
      this.ultraToolbarsManager1.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
      this.ultraToolbarsManager1.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
      this.ultraToolbarsManager1.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
      this.ultraToolbarsManager1.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
      this.ultraToolbarsManager1.ToolbarSettings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
      this.ultraToolbarsManager1.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
      this.ultraToolbarsManager1.ToolbarSettings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
      this.ultraToolbarsManager1.ToolbarSettings.BorderStyleDocked = Infragistics.Win.UIElementBorderStyle.Dotted;
      this.ultraToolbarsManager1.ToolbarSettings.CaptionPlacement = Infragistics.Win.TextPlacement.NearItem;
      this.ultraToolbarsManager1.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
      this.ultraToolbarsManager1.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.Solid3D;
      this.ultraToolbarsManager1.ToolbarSettings.ShowToolTips = Infragistics.Win.DefaultableBoolean.True;
      this.ultraToolbarsManager1.ToolbarSettings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
      this.ultraToolbarsManager1.ToolbarSettings.ToolOrientation = Infragistics.Win.UltraWinToolbars.ToolOrientation.Horizontal;
      this.ultraToolbarsManager1.ToolbarSettings.UseLargeImages = Infragistics.Win.DefaultableBoolean.True;
      this.ultraToolbarsManager1.UseAppStyling = false;
      this.ultraToolbarsManager1.UseFlatMode = Infragistics.Win.DefaultableBoolean.False;
      this.ultraToolbarsManager1.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
      this.ultraToolbarsManager1.AfterRibbonTabSelected += new Infragistics.Win.UltraWinToolbars.RibbonTabEventHandler(this.ultraToolbarsManager1_AfterRibbonTabSelected);
      this.ultraToolbarsManager1.AfterToolCloseup += new Infragistics.Win.UltraWinToolbars.ToolDropdownEventHandler(this.ultraToolbarsManager1_AfterToolCloseup);
      this.ultraToolbarsManager1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManager1_ToolClick);
      // 
      // _frmMMIEdit_Toolbars_Dock_Area_Bottom
      // 
      this._frmMMIEdit_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._frmMMIEdit_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this._frmMMIEdit_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
      this._frmMMIEdit_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
      this._frmMMIEdit_Toolbars_Dock_Area_Bottom.InitialResizeAreaExtent = 1;
      this._frmMMIEdit_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 641);
      this._frmMMIEdit_Toolbars_Dock_Area_Bottom.Name = "_frmMMIEdit_Toolbars_Dock_Area_Bottom";
      this._frmMMIEdit_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1280, 1);
      this._frmMMIEdit_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManager1;
      this._frmMMIEdit_Toolbars_Dock_Area_Bottom.UseAppStyling = false;
      // 
      // _frmMMIEdit_Toolbars_Dock_Area_Left
      // 
      this._frmMMIEdit_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._frmMMIEdit_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this._frmMMIEdit_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
      this._frmMMIEdit_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
      this._frmMMIEdit_Toolbars_Dock_Area_Left.InitialResizeAreaExtent = 1;
      this._frmMMIEdit_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 176);
      this._frmMMIEdit_Toolbars_Dock_Area_Left.Name = "_frmMMIEdit_Toolbars_Dock_Area_Left";
      this._frmMMIEdit_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(1, 465);
      this._frmMMIEdit_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManager1;
      this._frmMMIEdit_Toolbars_Dock_Area_Left.UseAppStyling = false;
      // 
      // _frmMMIEdit_Toolbars_Dock_Area_Right
      // 
      this._frmMMIEdit_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
      this._frmMMIEdit_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this._frmMMIEdit_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
      this._frmMMIEdit_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
      this._frmMMIEdit_Toolbars_Dock_Area_Right.InitialResizeAreaExtent = 1;
      this._frmMMIEdit_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1279, 176);
      this._frmMMIEdit_Toolbars_Dock_Area_Right.Name = "_frmMMIEdit_Toolbars_Dock_Area_Right";
      this._frmMMIEdit_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(1, 465);
      this._frmMMIEdit_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManager1;
      this._frmMMIEdit_Toolbars_Dock_Area_Right.UseAppStyling = false;
      // 
      // frmMain
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.Lavender;
      this.BackgroundImage = global::GigaTouch.Properties.Resources.GT_big;
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this.ClientSize = new System.Drawing.Size(1280, 642);
      this.Controls.Add(this._frmMMIEdit_Toolbars_Dock_Area_Left);
      this.Controls.Add(this._frmMMIEdit_Toolbars_Dock_Area_Right);
      this.Controls.Add(this._frmMMIEdit_Toolbars_Dock_Area_Bottom);
      this.Controls.Add(this._frmMMIEdit_Toolbars_Dock_Area_Top);
      this.DoubleBuffered = true;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.IsMdiContainer = true;
      this.MinimumSize = new System.Drawing.Size(1280, 626);
      this.Name = "frmMain";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "GigaTouch";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
      this.Load += new System.EventHandler(this.frmMain_Load);
      this.ResizeEnd += new System.EventHandler(this.frmMain_ResizeEnd);
      this.Resize += new System.EventHandler(this.frmMain_Resize);
      ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    #endregion
  }
}
