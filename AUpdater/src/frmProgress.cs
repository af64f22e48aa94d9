/*
 * Shows how much of the upgrade package has been downloaded. Init fills the labels from
 * FormMessages and AUpdaterGlobal. SetProgress then moves the bar and the megabyte text, and
 * CloseForm or the Cancel button ends the dialog. The closeRequested flag links CloseForm to the
 * Shown handler.
 */
using System;
using System.Windows.Forms;
using AUpdaterCommon;

namespace AUpdater
{
  /// <summary>
  /// Download progress window. It runs on its own thread: SetProgress and CloseForm may be called
  /// from other threads, and a CloseForm that comes before the window is shown closes it as soon
  /// as it shows. Cancel closes it with DialogResult.Cancel.
  /// </summary>
  public partial class frmProgress : Form
  {
    #region Variables & Properties

    /// <summary>
    /// The field is volatile because CloseForm may set it from another thread while the Shown
    /// handler reads it on the form's thread.
    /// </summary>
    private volatile bool closeRequested = false;

    #endregion

    #region Constructors

    public frmProgress()
    {
      InitializeComponent();
    }

    public AUpdaterGlobal.RetCodes Init(FormMessages pMessages)
    {
      AUpdaterGlobal.RetCodes lRetVal = AUpdaterGlobal.RetCodes.Ok;

      try
      {
        lblTitle.Text = AUpdaterGlobal.AUpdaterFakeAppName;
        lblInstructions.Text = pMessages.Instructions.Replace("{0}", AUpdaterGlobal.CallingAppName).Replace("{1}", AUpdaterGlobal.NewVersionFound.ToString()).Replace(". ", Environment.NewLine);
        lblVersion.Text = AUpdaterGlobal.AUpdaterAppName + " v." + AUpdaterGlobal.AUpdaterAppVersion.ToString();
        // The text starts at 0 of the package size, before any SetProgress call.
        lblProgress.Text = AUpdaterGlobal.GetProgressMB(AUpdaterGlobal.RemoteUpgradePackageSize, 0);
        cmdCancel.Text = pMessages.Negative;
      }
      catch (Exception exc)
      {
        lRetVal = AUpdaterGlobal.WriteException(exc);
      }

      return lRetVal;
    }

    #endregion Constructors

    #region Methods

    public void SetProgress(double pTotal, double pActual)
    {
      // Calls made before the handle exists are dropped, not queued. The next call after the
      // handle is created shows the totals current at that time.
      if (IsHandleCreated)
      {
        BeginInvoke(new Action(() =>
        {
          // The value is the percent of pTotal, capped at 100, and 0 when the total is 0 or less.
          // For example, 30 of 120 gives 25.
          pbProgress.Value = (pTotal > 0) ? (int)Math.Min(100, pActual * 100 / pTotal) : 0;
          lblProgress.Text = AUpdaterGlobal.GetProgressMB(pTotal, pActual);
        }));
      }
    }

    public void CloseForm()
    {
      closeRequested = true;
      if (IsHandleCreated)
      {
        BeginInvoke(new Action(() =>
        {
          this.DialogResult = DialogResult.OK;
          this.Close();
        }));
      }
    }

    private void frmProgress_Shown(object sender, EventArgs e)
    {
      if (closeRequested)
      {
        this.DialogResult = DialogResult.OK;
        this.Close();
      }
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      this.Close();
    }

    #endregion
  }
}
