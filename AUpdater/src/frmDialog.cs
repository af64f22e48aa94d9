/*
 * A confirmation dialog shown before an update runs. Init fills it from a FormMessages set and the
 * AUpdaterGlobal state. It picks an application name, a version title and an option text according
 * to AppConfig.Functionality. These replace the {0}, {1} and {2} placeholders in the message
 * texts, and every ". " becomes a line break. When Init receives a startup-check choice other than
 * Unknown, a check box shows that choice, and toggling it updates Checks, which the caller reads
 * after the form closes.
 */
using System;
using System.Windows.Forms;
using AUpdaterCommon;

namespace AUpdater
{
  public partial class frmDialog : Form
  {
    #region Variables & Properties

    /// <summary>
    /// This starts as the value passed to Init and afterwards changes only through the check box.
    /// It stays Unknown when the one-argument Init is used.
    /// </summary>
    private AUpdaterGlobal.ChecksUpdatesAtStartup checks;
    public  AUpdaterGlobal.ChecksUpdatesAtStartup Checks { get { return checks; } }

    /// <summary>
    /// Both texts are built once in Init, so toggling the check box only swaps between them. They
    /// stay empty when the check box is hidden.
    /// </summary>
    private string positiveOption = "";
    private string negativeOption = "";

    #endregion

    #region Constructors

    public frmDialog()
    {
      InitializeComponent();
    }

    public AUpdaterGlobal.RetCodes Init(FormMessages pMessages)
    {
      // Passing Unknown hides the check box and makes its handler do nothing.
      return Init(pMessages, AUpdaterGlobal.ChecksUpdatesAtStartup.Unknown);
    }

    public AUpdaterGlobal.RetCodes Init(FormMessages pMessages, AUpdaterGlobal.ChecksUpdatesAtStartup pChecks)
    {
      AUpdaterGlobal.RetCodes  lRetVal = AUpdaterGlobal.RetCodes.Ok;
      string lAppName = "";
      string lTitle = "";
      string lOption = "";

      try
      {
        checks = pChecks;

        // A Functionality value not listed here leaves all three strings empty, so every
        // placeholder is replaced with empty text.
        switch (AUpdaterGlobal.AppConfig.Functionality)
        {
          case AUpdaterGlobal.AUpdaterFunctionality.AppDownload:
            {
              // AppDownload fills only {0} and {1}; {2} becomes empty.
              lAppName = AUpdaterGlobal.CallingAppName;
              lTitle = AUpdaterGlobal.NewVersionFound.ToString();
              lOption = "";
              break;
            }
          case AUpdaterGlobal.AUpdaterFunctionality.DbDownload:
            {
              AUpdaterGlobal.WriteLog(AUpdaterGlobal.AppConfig.AUpdaterFakeAppName.Replace("DbUpdater", ""));
              // Every occurrence of "DbUpdater" is removed from the name. For example,
              // "SalesDbUpdater" becomes "Sales".
              lAppName = AUpdaterGlobal.AppConfig.AUpdaterFakeAppName.Replace("DbUpdater", "");
              AUpdaterGlobal.WriteLog(AUpdaterGlobal.NewVersionFound.ToString());
              lTitle = AUpdaterGlobal.NewVersionFound.ToString();
              AUpdaterGlobal.WriteLog(AUpdaterGlobal.NewVersionReleaseDate.ToString());
              // The release date fills {2}, written in the current culture's long date format.
              lOption = AUpdaterGlobal.NewVersionReleaseDate.ToLongDateString();
              break;
            }
          // DbUpload fills the same three values, in the same way, as DbDownload.
          case AUpdaterGlobal.AUpdaterFunctionality.DbUpload:
            {
              AUpdaterGlobal.WriteLog(AUpdaterGlobal.AppConfig.AUpdaterFakeAppName.Replace("DbUpdater", ""));
              lAppName = AUpdaterGlobal.AppConfig.AUpdaterFakeAppName.Replace("DbUpdater", "");
              AUpdaterGlobal.WriteLog(AUpdaterGlobal.NewVersionFound.ToString());
              lTitle = AUpdaterGlobal.NewVersionFound.ToString();
              AUpdaterGlobal.WriteLog(AUpdaterGlobal.NewVersionReleaseDate.ToString());
              lOption = AUpdaterGlobal.NewVersionReleaseDate.ToLongDateString();
              break;
            }
        }

        if (checks != AUpdaterGlobal.ChecksUpdatesAtStartup.Unknown)
        {
          chkChecks.Visible = true;
          
          // For example, an Option_Positive of "Check {0}. Version {1}" with app "Sales" and title
          // "2.1" becomes "Check Sales" and "Version 2.1" on two lines. The dot in "2.1" is kept
          // because no space follows it.
          positiveOption = pMessages.Option_Positive.Replace("{0}", lAppName).Replace("{1}", lTitle).Replace("{2}", lOption).Replace(". ", Environment.NewLine);
          negativeOption = pMessages.Option_Negative.Replace("{0}", lAppName).Replace("{1}", lTitle).Replace("{2}", lOption).Replace(". ", Environment.NewLine);

          // If this changes the box's state, CheckedChanged fires. Because checks is already set,
          // the handler only re-applies the same image and text.
          chkChecks.Checked = checks == AUpdaterGlobal.ChecksUpdatesAtStartup.Yes;
          if (chkChecks.Checked)
          {
            chkChecks.Image = Properties.Resources.chkYes;
            chkChecks.Text = positiveOption;
          }
          else
          {
            chkChecks.Image = Properties.Resources.chkNo;
            chkChecks.Text = negativeOption;
          }
        }
        else
        {
          chkChecks.Visible = false;
        }

        // The title uses AUpdaterGlobal.AUpdaterFakeAppName, while the {0} placeholder above uses
        // the AppConfig member of the same name.
        lblTitle.Text = AUpdaterGlobal.AUpdaterFakeAppName;
        lblInstructions.Text = pMessages.Instructions.Replace("{0}", lAppName).Replace("{1}", lTitle).Replace("{2}", lOption).Replace(". ", Environment.NewLine);
        lblVersion.Text = AUpdaterGlobal.AUpdaterAppName + " v." + AUpdaterGlobal.AUpdaterAppVersion.ToString();
        cmdPositive.Text = pMessages.Positive;
        cmdNegative.Text = pMessages.Negative;
      }
      catch (Exception exc)
      {
        lRetVal = AUpdaterGlobal.WriteException(exc);
      }

      return lRetVal;
    }

    #endregion Constructors

    #region Methods

    private void cmdPositive_Click(object sender, EventArgs e)
    {
      // The button's own DialogResult is copied to the form before closing, so ShowDialog returns
      // that value to the caller.
      this.DialogResult = cmdPositive.DialogResult;
      this.Close();
    }

    private void cmdNegative_Click(object sender, EventArgs e)
    {
      this.DialogResult = cmdNegative.DialogResult;
      this.Close();
    }

    private void cmdMinimize_Click(object sender, EventArgs e)
    {
      this.WindowState = FormWindowState.Minimized;
    }

    private void chkChecks_CheckedChanged(object sender, EventArgs e)
    {
      // When the dialog was opened without a startup choice, changes to the box are ignored and
      // Checks stays Unknown.
      if (checks != AUpdaterGlobal.ChecksUpdatesAtStartup.Unknown)
      {
        if (chkChecks.Checked)
        {
          checks = AUpdaterGlobal.ChecksUpdatesAtStartup.Yes;
          chkChecks.Image = Properties.Resources.chkYes;
          chkChecks.Text = positiveOption;
        }
        else
        {
          checks = AUpdaterGlobal.ChecksUpdatesAtStartup.No;
          chkChecks.Image = Properties.Resources.chkNo;
          chkChecks.Text = negativeOption;
        }
      }
    }

    #endregion
  }
}
