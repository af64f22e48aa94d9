/*
 * Builds a popup body of option rows under an instruction label and reads the edited results back.
 * Init clears any earlier rows, then adds one OptionCheckRow per boolean item and one
 * OptionTextRow per text item, docked to the bottom and wired to this control's handlers. The
 * result properties, the edit-mode check and the handlers all find rows by walking Controls and
 * matching the type name, so rows are seen in the order Init added them. When option boxes are on,
 * checking one row unchecks the others by key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VallaNex;
namespace GigaTouch.PopupScreen
{
  public partial class OptionsPopup : UserControl
  {
    private List<DoubleStringAndBool> resultCheckContent;
    private List<BannerMessage> resultTextContent;
    /// <summary>
    /// Returns null, not an empty list, when the popup holds no check rows; otherwise one fresh
    /// Info snapshot per row in Controls order.
    /// </summary>
    public List<DoubleStringAndBool> ResultCheckContent
    {
      get
      {
        resultCheckContent = null;
        for (int i = 0; i < this.Controls.Count; i++)
        {
          if (this.Controls[i].GetType().Name == "OptionCheckRow")
          {
            if (resultCheckContent == null)
            {
              resultCheckContent = new List<DoubleStringAndBool>();
            }

            resultCheckContent.Add(((OptionCheckRow)this.Controls[i]).Info);
          }
        }
        return resultCheckContent;
      }
    }
    public List<BannerMessage> ResultTextContent
    {
      get
      {
        resultTextContent = null;
        for (int i = 0; i < this.Controls.Count; i++)
        {
          if (this.Controls[i].GetType().Name == "OptionTextRow")
          {
            if (resultTextContent == null)
            {
              resultTextContent = new List<BannerMessage>();
            }

            resultTextContent.Add(((OptionTextRow)this.Controls[i]).Info);
          }
        }
        return resultTextContent;
      }
    }
    /// <summary>
    /// True as soon as any text row reports edit mode; the loop stops at the first such row, and on
    /// an exception it is logged and the value found so far is returned.
    /// </summary>
    public bool IsInEditMode
    {
      get
      {
        bool isInEditMode = false;
        try
        {

          for (int i = 0; i < this.Controls.Count; i++)
          {
            if (this.Controls[i].GetType().Name == "OptionTextRow")
            {
              isInEditMode = ((OptionTextRow)this.Controls[i]).IsInEditMode;
              if (isInEditMode)
              {
                break;
              }
            }
          }
        }
        catch (Exception ex)
        {
          GigaTouchGlobal.WriteException(ex);
        }
        return isInEditMode;
      }
    }

    private bool optionBoxes;
    public OptionsPopup()
    {
      InitializeComponent();
    }
    internal GigaTouchGlobal.RetCodes Init(
      string pInstructions, 
      List<DoubleStringAndBool> pBoolContent, 
      List<BannerMessage> pTextContent, 
      bool pOptionBoxes, 
      List<Image> pBoolIcons, 
      List<Image> pTextIcons, 
      bool pShowCopyButton,
      string passwordCharKey,
      string pHighlightedOptionKey)
    {
      GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
      OptionCheckRow tempCheck;
      OptionTextRow tempEditor;
      try 
      {
        // Clearing first lets Init be called again without stacking the previous rows beside the
        // new ones.
        Clear();
        lblInstructions.Text = pInstructions;
        optionBoxes = pOptionBoxes;
        if (pBoolContent != null)
        {
          for (int i = 0; i < pBoolContent.Count; i++)
          {
            tempCheck = new OptionCheckRow(i);
            tempCheck.Name = "chkItem" + i.ToString();
            tempCheck.Info = pBoolContent[i];
            tempCheck.Highlighted = (pHighlightedOptionKey == pBoolContent[i].FirstString);
            // Icons are matched by index, so a shorter icon list leaves the later rows without
            // one.
            if (pBoolIcons != null && pBoolIcons.Count > i)
            {
              tempCheck.Icon = pBoolIcons[i];
            }
            
            tempCheck.Dock = System.Windows.Forms.DockStyle.Bottom;
            tempCheck.OptionCheckedChanged += new System.EventHandler<GigaTouch.GigaTouchEventArgs.OptionCheckedChangedEventArgs>(this.OptionCheckedChanged);

            this.Controls.Add(tempCheck);
          }
        }
        if (pTextContent != null)
        {
          for (int i = 0; i < pTextContent.Count; i++)
          {
            tempEditor = new OptionTextRow(i, pShowCopyButton, pTextContent[i].Key == passwordCharKey);
            tempEditor.Name = "txtItem" + i.ToString();
            tempEditor.Info = pTextContent[i];
            tempEditor.Highlighted = (pHighlightedOptionKey == pTextContent[i].Key);
            if (pTextIcons != null && pTextIcons.Count > i)
            {
              tempEditor.Icon = pTextIcons[i];
            }
            
            tempEditor.Dock = System.Windows.Forms.DockStyle.Bottom;
            tempEditor.OptionTextUpdated += new EventHandler<GigaTouch.GigaTouchEventArgs.OptionTextUpdatedEventArgs>(this.OptionTextUpdated);
            tempEditor.CopyBelow += new System.EventHandler<GigaTouch.GigaTouchEventArgs.CopyBelowEventArgs>(this.tempEditor_CopyBelow);

            this.Controls.Add(tempEditor);
          }
        }
      }
      catch (Exception ex)
      {
        // A failure stops the build where it is, leaving the rows added so far, and returns the
        // code that WriteException gives.
        retCode = GigaTouchGlobal.WriteException(ex);
      }

      return retCode;
    }
    private void tempEditor_CopyBelow(object sender, GigaTouch.GigaTouchEventArgs.CopyBelowEventArgs e)
    {
      int i = 0;
      string copyString = "";
      try
      {
        // i counts only text rows, so it equals the item's position in pTextContent; the row at
        // RequiringControlIndex supplies its Value and every later text row receives it. With four
        // text rows and index 1, rows 2 and 3 get row 1's text, and rows 0 and 1 are untouched.
        for (int j = 0; j < this.Controls.Count; j++)
        {
          if (this.Controls[j].GetType().Name == "OptionTextRow")
          {
            if (i == e.RequiringControlIndex)
            {
              copyString = ((OptionTextRow)this.Controls[j]).Value;
            }
            if(i>e.RequiringControlIndex)
            {
              ((OptionTextRow)this.Controls[j]).Value = copyString;
            }

            i++;
          }
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }
    private void OptionCheckedChanged(object sender, GigaTouch.GigaTouchEventArgs.OptionCheckedChangedEventArgs e)
    {
      try
      {
        // In option-box mode the rows act as a single choice: each row is set to checked exactly
        // when its key matches the reported one. Clicking the checked row to clear it reports its
        // own key, so the handler checks it again; rows sharing a key are checked together.
        if (optionBoxes)
        {
          for (int i = this.Controls.Count - 1; i >= 0; i--)
          {
            if (this.Controls[i].GetType().Name == "OptionCheckRow")
            {
              OptionCheckRow tempRow = ((OptionCheckRow)this.Controls[i]);
              tempRow.Value = (tempRow.Key == e.OptionKey);
            }
          }
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }
    private void OptionTextUpdated(object sender, GigaTouch.GigaTouchEventArgs.OptionTextUpdatedEventArgs e)
    {
      
    }

    internal void Clear()
    {
      this.SuspendLayout();
      lblInstructions.Text = "";
      // Walks backwards because disposing a child removes it from Controls, which shifts the later
      // indexes; the instruction label is kept.
      for (int i = this.Controls.Count - 1; i >= 0; i--)
      {
        if (this.Controls[i].GetType().Name == "OptionCheckRow")
        {
          this.Controls[i].Dispose();
        }
        else if (this.Controls[i].GetType().Name == "OptionTextRow")
        {
          this.Controls[i].Dispose();
        }
      }
      this.ResumeLayout();
    }
    internal void Close()
    {
      // Closing only clears the content; the popup control itself stays usable for another Init.
      Clear();
    }
  }
}
