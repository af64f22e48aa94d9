/*
 * Shows one option as a styled checkbox with a key and an optional icon on its right, and reports
 * user toggles through OptionCheckedChanged with the row's key and new state. Writes through Value
 * or Info set the checking flag around the change, so the CheckedChanged handler sees it and
 * raises nothing; only a user click reaches listeners such as the exclusive-mode handler in
 * OptionsPopup.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VallaNex;

namespace GigaTouch.PopupScreen
{
  public partial class OptionCheckRow : UserControl
  {
    /// <summary>
    /// True while the row itself is changing the checkbox; chkTemplate_CheckedChanged raises
    /// nothing while it is set.
    /// </summary>
    private bool checking = false;
    private string key = "";
    private Image icon;

    public string Description
    {
      get
      {
        return this.chkTemplate.Text;
      }
      set
      {
        this.chkTemplate.Text = value;
      }
    }

    public string Key
    {
      get
      {
        return key;
      }
      set
      {
        key = value;
      }
    }

    public bool Value
    {
      get
      {
        return this.chkTemplate.Checked;
      }
      // Setting Value raises no OptionCheckedChanged, so the exclusive-mode handler that sets
      // every row is not re-entered by the rows it changes.
      set
      {
        checking = true;
        this.chkTemplate.Checked = value;
        checking = false;
      }
    }

    public DoubleStringAndBool Info
    {
      get
      {
        DoubleStringAndBool retObj = new DoubleStringAndBool(key, this.chkTemplate.Text, this.chkTemplate.Checked);
        return retObj;
      }
      set
      {
        // Writes key, text and state as one unit; the state is set under the checking flag, and
        // the checkbox is restyled on every write, with IsSuperUserInfo passed through.
        key = value.FirstString;
        this.chkTemplate.Text = value.SecondString;
        checking = true;
        this.chkTemplate.Checked = value.BoolValue;
        GigaTouchGlobal.StandardizeCheckBox(ref chkTemplate, System.Drawing.ContentAlignment.MiddleLeft, false, value.IsSuperUserInfo);
        checking = false;
      }
    }

    public Image Icon
    {
      get
      {
        return icon;
      }
      set
      {
        this.icon = value;
        this.picIcon.Image = value;
      }
    }

    public bool Highlighted
    {
      set
      {
        // Set-only: true shows the highlight resource as background, false removes it.
        this.BackgroundImage = (value == true ? GigaTouch.Properties.Resources.PopupHighlight : null);
      }
    }

    public OptionCheckRow(int pIndex)
    {
      InitializeComponent();
    }

    internal event EventHandler<GigaTouchEventArgs.OptionCheckedChangedEventArgs> OptionCheckedChanged;

    internal virtual void OnOptionCheckedChanged(GigaTouchEventArgs.OptionCheckedChangedEventArgs e)
    {
      try
      {
        EventHandler<GigaTouchEventArgs.OptionCheckedChangedEventArgs> handler = OptionCheckedChanged;

        if (handler != null)
        {
          handler(this, e);
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    private void chkTemplate_CheckedChanged(object sender, EventArgs e)
    {
      try
      {
        // Reports only changes made by the user; the key and the new Checked state travel in the
        // event args.
        if (!checking)
        {
          checking = true;
          this.OptionCheckedChanged(this, new GigaTouch.GigaTouchEventArgs.OptionCheckedChangedEventArgs(key, this.Value));
          checking = false;
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }
  }
}
