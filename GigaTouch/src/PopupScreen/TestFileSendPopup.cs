/*
 * Hosts a three-step form for sending a test file: a source file path, a repeat count and a
 * destination path picked from a fixed list. Each input's change handler copies the value into a
 * field, then CheckIfComplete colours each step's number label and raises EnablePopupCommand to
 * enable or disable the positive popup command. Init must run before use: it clears the controls,
 * sets the titles, builds and fills the destination table, and preselects its first row. While
 * Init runs, the initializing flag stops handlers from updating fields or raising events;
 * ItemsToSend then expands the stored values into one ReviewFile per repetition.
 */
namespace GigaTouch.PopupScreen
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Drawing;
  using System.Windows.Forms;

  using GigaTouch.GigaTouchEventArgs;
  using GigaTouch.ReviewPanel;

  using Infragistics.Win.UltraWinGrid;

  public partial class TestFileSendPopup : UserControl
  {
    #region Events

    /// <summary>
    /// Raised with the Positive command type and a flag saying whether all three inputs are valid;
    /// the host uses it to enable or disable its confirm command.
    /// </summary>
    internal event EventHandler<EnablePopupCommandEventArgs> EnablePopupCommand;

    #endregion

    #region Variables Definitions

    /// <summary>
    /// True only inside Init, so change events fired by Clear and by rebinding the combo neither
    /// overwrite the fields below nor raise EnablePopupCommand.
    /// </summary>
    private bool initializing = false;

    private string destinationOnLinux = "";
    /// <summary>
    /// -1 means no count has been parsed yet; ItemsToSend returns null while it stays -1.
    /// </summary>
    private int count = -1;
    private string fullFileName = "";

    private DataTable dtDestinations = null;

    #endregion

    #region Constructors / destructors

    public TestFileSendPopup()
    {
      this.InitializeComponent();
    }

    #endregion

    #region Properties

    public ReviewFiles ItemsToSend
    {
      get
      {
        // Stays null unless both a file name and a count have been set, so callers must handle a
        // null result.
        ReviewFiles itemsToSend = null;
        ReviewFile BaseReviewFile = null, newReviewFile = null;

        if (this.fullFileName != "" && this.count != -1)
          BaseReviewFile = new ReviewFile(0,
                                          false,
                                          SystemUtil.GetFolderPath(this.fullFileName),
                                          SystemUtil.GetFolderPath(this.fullFileName),
                                          this.destinationOnLinux,
                                          SystemUtil.GetFileName_Ext(this.fullFileName),
                                          SystemUtil.GetFileName_Ext(this.fullFileName),
                                          ReviewManager.ReviewGroupType.Test,
                                          "",
                                          "",
                                          "",
                                          "");

        // A count of 0 passes the check above but the loop never runs, giving an empty collection
        // instead of null.
        if (BaseReviewFile != null)
        {
          itemsToSend = new ReviewFiles();
          for (int i = 0; i < this.count; i++)
          {
            // The same base object is updated on each pass and a new ReviewFile is built from it,
            // so each added item gets its own Id and send name; for a count of 3 the Ids are 0, 1
            // and 2, and the index is placed between the base name and the extension.
            BaseReviewFile.Id = i;
            BaseReviewFile.Name_Send = SystemUtil.GetFileName_noExt(BaseReviewFile.Name_Original) + i.ToString() + SystemUtil.GetFileExtension(BaseReviewFile.Name_Original);
            // Makes the receiver use Name_Send instead of the original name, so the repeated
            // copies do not overwrite each other at the destination.
            BaseReviewFile.ForceSendName = true;
            newReviewFile = new ReviewFile(BaseReviewFile);
            itemsToSend.Add(newReviewFile);
          }
        }

        return itemsToSend;
      }
    }

    public string Destination
    {
      // Empty until Init selects the first destination row.
      get { return this.destinationOnLinux; }
    }

    #endregion

    #region Methods
    /// <summary>
    /// Inizialization of the object.
    /// </summary>
    internal GigaTouchGlobal.RetCodes Init()
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
      DataRow newRow = null;

      try
      {
        // Set before Clear, because Clear changes the text boxes and the combo's data source,
        // which fire the change handlers.
        this.initializing = true;

        this.Clear();

        retCode = this.InitMessages();

        // Each step runs only if the previous one returned Ok; the first error code is returned,
        // and any exception is logged and its code returned.
        if (retCode == GigaTouchGlobal.RetCodes.Ok)
          retCode = this.InitDestinationCombo();


        if (retCode == GigaTouchGlobal.RetCodes.Ok)
        {
          if (this.dtDestinations != null)
          {
            // InitDestinationCombo has just created this table, so it is already empty; clearing
            // first means nothing is added twice.
            this.dtDestinations.Rows.Clear();

            newRow = this.dtDestinations.NewRow();
            newRow["Name"] = "SD root";
            newRow["Path"] = "/mnt/mmcblk0p1/";
            this.dtDestinations.Rows.Add(newRow);

            newRow = this.dtDestinations.NewRow();
            newRow["Name"] = "Playlist 1 folder (stand-by)";
            newRow["Path"] = "/mnt/mmcblk0p1/Playlist1/";
            this.dtDestinations.Rows.Add(newRow);

            
            newRow = this.dtDestinations.NewRow();
            newRow["Name"] = "Playlist 2 folder (disabled)";
            newRow["Path"] = "/mnt/mmcblk0p1/Playlist2/";
            this.dtDestinations.Rows.Add(newRow);

            

            newRow = this.dtDestinations.NewRow();
            newRow["Name"] = "Playlist 3 folder (rotation)";
            newRow["Path"] = "/mnt/mmcblk0p1/Playlist3/";
            this.dtDestinations.Rows.Add(newRow);

            newRow = this.dtDestinations.NewRow();
            newRow["Name"] = "List 4 folder (direct)";
            newRow["Path"] = "/mnt/mmcblk0p1/List4/";
            this.dtDestinations.Rows.Add(newRow);
          }

          // Rebound after the rows are added so the combo shows them; Rows[0] exists because five
          // rows were just added.
          this.cmbDestinationValue.DataSource = this.dtDestinations;
          this.cmbDestinationValue.SelectedRow = this.cmbDestinationValue.Rows[0];

          // Read here directly, because the ValueChanged handler ignores changes while
          // initializing is true.
          this.destinationOnLinux = (string)this.cmbDestinationValue.SelectedRow.Cells["Path"].Value;
        }

      }
      catch (Exception ex)
      {
        retCode = GigaTouchGlobal.WriteException(ex);
      }

      // Reset outside the try block, so the handlers work again even if initialization threw.
      this.initializing = false;

      return retCode;
    }

    internal GigaTouchGlobal.RetCodes InitMessages()
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

      try
      {
        this.lblDestinationTitle.Text = "Destinazione";
        this.lblCountTitle.Text = "Numero di ripetizioni";
        this.lblSourceFileTitle.Text = "File sorgente";
      }
      catch (Exception ex)
      {
        retCode = GigaTouchGlobal.WriteException(ex);
      }

      return retCode;
    }

    /// <summary>
    /// Empties the titles and input controls and drops the destination table; the fields holding
    /// the file name, count and destination are not reset here.
    /// </summary>
    internal void Clear()
    {
      try
      {
        this.lblDestinationTitle.Text = "";
        this.lblCountTitle.Text = "";
        this.lblSourceFileTitle.Text = "";

        this.txtSourceFileValue.Text = "";
        // Set to "0" rather than empty, so the count box starts with a number that CheckIfComplete
        // rejects because it is not above zero.
        this.txtCountValue.Text = "0";

        if (this.dtDestinations != null)
          this.dtDestinations.Rows.Clear();
        
        this.dtDestinations = null;
        this.cmbDestinationValue.DataSource = null;
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }



    /// <summary>
    /// This method inits the destination combo.
    /// </summary>
    internal GigaTouchGlobal.RetCodes InitDestinationCombo()
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
      DataColumn[] columns = null;

      try
      {
        // Creates a new table on each call; Init fills it and binds it again afterwards.
        this.dtDestinations = new DataTable("Destinations");

        columns = new DataColumn[2];
        columns[0] = new DataColumn("Name", typeof(string));
        columns[1] = new DataColumn("Path", typeof(string));

        this.dtDestinations.Columns.AddRange(columns);

        // Bound and DataBind called before the layout is set, because Bands[0] below only exists
        // once the combo has a data source.
        this.cmbDestinationValue.DataSource = this.dtDestinations;
        this.cmbDestinationValue.DataBind();

        this.cmbDestinationValue.DisplayLayout.AllowCardPrinting = AllowCardPrinting.Never;

        this.cmbDestinationValue.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

        this.cmbDestinationValue.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
        this.cmbDestinationValue.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
        this.cmbDestinationValue.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;
        this.cmbDestinationValue.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
        this.cmbDestinationValue.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
        this.cmbDestinationValue.DisplayLayout.Override.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
        this.cmbDestinationValue.DisplayLayout.Override.AllowGroupMoving = AllowGroupMoving.NotAllowed;
        this.cmbDestinationValue.DisplayLayout.Override.AllowGroupSwapping = AllowGroupSwapping.NotAllowed;
        this.cmbDestinationValue.DisplayLayout.Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
        this.cmbDestinationValue.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
        this.cmbDestinationValue.DisplayLayout.Override.AllowRowLayoutCellSizing = RowLayoutSizing.Horizontal;
        this.cmbDestinationValue.DisplayLayout.Override.AllowRowLayoutCellSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
        this.cmbDestinationValue.DisplayLayout.Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
        this.cmbDestinationValue.DisplayLayout.Override.AllowRowLayoutLabelSizing = RowLayoutSizing.None;
        this.cmbDestinationValue.DisplayLayout.Override.AllowRowLayoutLabelSpanSizing = Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
        this.cmbDestinationValue.DisplayLayout.Override.AllowRowSummaries = AllowRowSummaries.False;
        this.cmbDestinationValue.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
        this.cmbDestinationValue.DisplayLayout.Override.AutoResizeColumnWidthOptions = default(AutoResizeColumnWidthOptions);
        this.cmbDestinationValue.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.Never;
        
        // Hides the headers so the drop-down shows only the destination names; DisplayMember keeps
        // Path hidden from the edit portion while it stays readable from the selected row's cells.
        this.cmbDestinationValue.DisplayLayout.Bands[0].ColHeadersVisible = false;
        this.cmbDestinationValue.DisplayLayout.Bands[0].HeaderVisible = false;
        this.cmbDestinationValue.DisplayMember = "Name";
      }
      catch (Exception ex)
      {
        retCode = GigaTouchGlobal.WriteException(ex);
      }

      return retCode;
    }

    /// <summary>
    /// De-Inizialization of the object.
    /// </summary>
    internal void Close()
    {
      this.Clear();
    }
    #endregion

    #region Events implementation

    /// <summary>
    /// Event raised to handle source file changing in the textbox txtSourceFileValue
    /// </summary>
    /// <param name="sender">
    /// Object that raise the event.
    /// </param>
    /// <param name="e">
    /// Contains the event data
    /// </param>
    private void txtSourceFileValue_ValueChanged(object sender, EventArgs e)
    {
      // During Init the field keeps its previous value, but CheckIfComplete is still called and
      // returns at once.
      if (!this.initializing)
        this.fullFileName = this.txtSourceFileValue.Text;

      this.CheckIfComplete();
    }

    private void cmdSourceFileFind_Click(object sender, EventArgs e)
    {
      OpenFileDialog dlgBrowsFile = null;

      try
      {
        // Setting Text after the dialog returns fires txtSourceFileValue_ValueChanged, which
        // stores the path and checks completeness again.
        if (!initializing)
        {
          dlgBrowsFile = new OpenFileDialog();

          dlgBrowsFile.FileName = this.txtSourceFileValue.Text;
          dlgBrowsFile.Filter = "Any file|*.*";
          if (dlgBrowsFile.ShowDialog() == DialogResult.OK)
            this.txtSourceFileValue.Text = dlgBrowsFile.FileName;
        }

      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }

      // Disposed after the try/catch, so the dialog is released even when showing it threw.
      if (dlgBrowsFile != null)
        dlgBrowsFile.Dispose();

    }


    private void txtCountValue_ValueChanged(object sender, EventArgs e)
    {
      // TryParse overwrites this initial value; on text such as "abc" the parse fails and count
      // keeps its previous value.
      int value = 1;

      if (!this.initializing)
        if (int.TryParse(this.txtCountValue.Text, out value))
          this.count = value;

      this.CheckIfComplete();
    }


    private void cmbDestinationValue_ValueChanged(object sender, EventArgs e)
    {
      // SelectedRow can be null while the combo is rebound or the text matches no row; in that
      // case the previous destination is kept.
      if (!this.initializing)
        if (this.cmbDestinationValue.SelectedRow != null)
          this.destinationOnLinux = (string)this.cmbDestinationValue.SelectedRow.Cells["Path"].Value;

      this.CheckIfComplete();
    }

    /// <summary>
    /// Re-checks all three inputs on every change so the command state matches the current values:
    /// a missing file, a count of 0 or less, or an empty destination turns that step's number red
    /// and disables the command; all three valid turn every number green and enable it.
    /// </summary>
    private void CheckIfComplete()
    {
      bool enable = true;

      if (!this.initializing)
      {
        // Checked against the file system each time, so a file deleted after being picked disables
        // the command at the next change.
        if (!SystemUtil.FileExists(this.fullFileName))
        {
          enable = false;
          this.lblSourceFileNumber.Appearance.ForeColor = Color.Firebrick;
        }
        else
          this.lblSourceFileNumber.Appearance.ForeColor = Color.SeaGreen;

        if (this.count <= 0)
        {
          enable = false;
          this.lblCountNumber.Appearance.ForeColor = Color.Firebrick;
        }
        else
          this.lblCountNumber.Appearance.ForeColor = Color.SeaGreen;


        if (this.destinationOnLinux == "")
        {
          enable = false;
          this.lblDestinationNumber.Appearance.ForeColor = Color.Firebrick;
        }
        else
          this.lblDestinationNumber.Appearance.ForeColor = Color.SeaGreen;
        

        this.EnablePopupCommand(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, enable));
      }
    }
    #endregion

    #region Events Triggers

    /// <summary>
    /// Raises EnablePopupCommand only when a handler is attached, and logs any exception a handler
    /// throws instead of passing it on.
    /// </summary>
    internal virtual void OnEnablePopupCommand(EnablePopupCommandEventArgs e)
    {
      try
      {
        if (this.EnablePopupCommand != null)
          this.EnablePopupCommand(this, e);
      }
      catch (System.Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    #endregion

  }
}
