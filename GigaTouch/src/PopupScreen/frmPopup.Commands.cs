/*
 * Hosts editor popups on the board panel of a modal dialog and turns button clicks and keys into a
 * DialogResult. A Show method such as ShowDatabaseElementOrderPopup first discards any earlier
 * editor, then places its own editor on pnlBoard and picks which buttons are visible. When the
 * dialog ends, every button handler goes through CloseEditorsAndSaveResults: Positive and Force
 * pass true so editor values are copied into the result fields, and all other buttons pass false
 * so values are dropped. The result fields are read by the caller after the dialog closes.
 * EnablePopupCommand and the KeyUp handler let hosted editors and the keyboard drive the same
 * buttons.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;

namespace GigaTouch.PopupScreen
{
  public partial class frmPopup : Form
  {
    public GigaTouchGlobal.RetCodes ShowDatabaseElementOrderPopup(GigaTouchGlobal.DatabaseElementOrder pInitialOrder)
    {
      // Ok is kept unless Init or an exception replaces it; any non-Ok code goes back to the
      // caller unchanged.
      GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
      // Custom size mode lets the explicit ResizePnlBoard call below set the size.
      autosizeForm = FormSizeMode.custom;
      this.Text = "";
      try
      {
        // Passing false closes any editor left from an earlier Show call without copying its
        // values, so stale results cannot come from it.
        CloseEditorsAndSaveResults(false);
        ResizePnlBoard(500, standardPnlHeight);
        deoPop = new DatabaseElementOrderPopup();
        // Only when Init returns Ok is the editor added to the board and the buttons set up;
        // otherwise the board and buttons stay as the close call left them.
        ret = deoPop.Init(pInitialOrder);
        if (ret == GigaTouchGlobal.RetCodes.Ok)
        {
          pnlBoard.Controls.Add(deoPop);
          deoPop.Dock = DockStyle.Fill;
          // In this layout only Positive and Cancel are visible, so Return maps to OK and Escape
          // maps to Cancel through frmPopup_KeyUp.
          chkOption.Visible = false;
          chkOption.Text = "";
          cmdForce.Visible = false;
          cmdPositive.Visible = true;
          cmdCancel.Visible = true;
          cmdNegative.Visible = false;
          cmdRetry.Visible = false;
          cmdCopyContent.Visible = false;
          cmdLogLink.Visible = false;
          cmdCreateLink.Visible = false;
          cmdCreateCopy.Visible = false;
          cmdPositive.DialogResult = DialogResult.OK;
          cmdPositive.Text = cmdName_Ok;
          ultraToolTipManager1.SetUltraToolTip(cmdPositive, new UltraToolTipInfo(cmdName_Ok, ToolTipImage.Info, "", DefaultableBoolean.True));
          cmdNegative.DialogResult = DialogResult.Cancel;
          cmdNegative.Text = cmdName_Cancel;
          ultraToolTipManager1.SetUltraToolTip(cmdNegative, new UltraToolTipInfo(cmdName_Cancel, ToolTipImage.Info, "", DefaultableBoolean.True));
        }
      }
      catch (Exception ex)
      {
        // The exception becomes the return code through WriteException, so callers only need to
        // check the RetCodes value.
        ret = GigaTouchGlobal.WriteException(ex);
      }
      return ret;
    }

    /// <summary>
    /// Saves editor values and closes only when CloseEditorsAndSaveResults returns false; a true
    /// result leaves the dialog open so the user can correct the input.
    /// </summary>
    private void cmdPositive_Click(object sender, EventArgs e)
    {
      try
      {
        if (!CloseEditorsAndSaveResults(true))
        {
          // The DialogResult comes from the button's own DialogResult property, so each Show
          // method decides what Positive reports to the caller.
          this.DialogResult = cmdPositive.DialogResult;
          Close();
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    /// <summary>
    /// Works like Positive, including the save and the keep-open check, but reports cmdForce's
    /// DialogResult so the caller can tell a forced accept from a normal one.
    /// </summary>
    private void cmdForce_Click(object sender, EventArgs e)
    {
      try
      {
        if (!CloseEditorsAndSaveResults(true))
        {
          this.DialogResult = cmdForce.DialogResult;
          Close();
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    /// <summary>
    /// Retry, Negative, Cancel, CreateCopy and CreateLink all discard editor values and always
    /// close; they differ only in the DialogResult they report.
    /// </summary>
    private void cmdRetry_Click(object sender, EventArgs e)
    {
      try
      {
        CloseEditorsAndSaveResults(false);
        this.DialogResult = cmdRetry.DialogResult;
        Close();
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    private void cmdNegative_Click(object sender, EventArgs e)
    {
      try
      {
        CloseEditorsAndSaveResults(false);
        this.DialogResult = cmdNegative.DialogResult;
        Close();
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    private void cmdCancel_Click(object sender, EventArgs e)
    {
      try
      {
        CloseEditorsAndSaveResults(false);
        this.DialogResult = cmdCancel.DialogResult;
        Close();
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    /// <summary>
    /// Closes every hosted editor and nulls its field, so at most one is ever live. With
    /// saveResults set, each editor's values are copied to the result fields first. Returns true
    /// when the dialog must stay open; the editor that asked for it then stays live too.
    /// </summary>
    private bool CloseEditorsAndSaveResults(bool saveResults)
    {
      // Becomes true only when the pabPop branch fails to add its row; that value is also what the
      // method returns.
      bool keepOpen = false;
      if (msgPop != null)
      {
        msgPop.Close();
        msgPop = null;
      }
      if (resPop != null)
      {
        resPop.Close();
        resPop = null;
      }
      if (qstPop != null)
      {
        qstPop.Close();
        qstPop = null;
      }
      // An editor's values are read before Close and before its field is set to null, because once
      // the field is null the values can no longer be reached.
      if (reqPop != null)
      {
        if (saveResults)
        {
          resultRequestedName = reqPop.ResultValue;
        }
        reqPop.Close();
        reqPop = null;
      }
      if (lanPop != null)
      {
        // On cancel the language editor puts back the language that was active, so changes made
        // while browsing do not remain.
        if (!saveResults)
        {
          lanPop.RestoreActiveLanguage();
        }
        else
        {
          resultGigaLanguages = lanPop.GigaLanguages;
        }
        lanPop.Close();
        lanPop = null;
      }
      if (selPop != null)
      {
        if (saveResults)
        {
          resultTriadId = selPop.ResultTriadId;
          resultNewTriadId = selPop.NewTriadId;
        }
        selPop.Close();
        selPop = null;
      }
      if (regPop != null)
      {
        regPop.Close();
        regPop = null;
      }
      if (aboPop != null)
      {
        aboPop.Close();
        aboPop = null;
      }
      if (optPop != null)
      {
        if (saveResults)
        {
          resultBoolOptions = optPop.ResultCheckContent;
          resultTextOptions = optPop.ResultTextContent;
        }
        optPop.Close();
        optPop = null;
      }
      if (ethPop != null)
      {
        if (saveResults)
        {
          ethPop.SaveConnectionInfo();
        }
        ethPop.Close();
        ethPop = null;
      }
      if (epbPop != null)
      {
        if (saveResults)
        {
          resultPackageFormat = epbPop.ResultPackageType;
        }
        epbPop.Close();
        epbPop = null;
      }
      if (rssPop != null)
      {
        if (saveResults)
        {
          resultRssSettings = rssPop.ResultRssSettings;
        }
        rssPop.Close();
        rssPop = null;
      }
      if (tabPop != null)
      {
        if (saveResults)
        {
          resultTabbedBoolOptions = tabPop.ResultCheckContent;
          resultTabbedTextOptions = tabPop.ResultTextContent;
        }
        tabPop.Close();
        tabPop = null;
      }
      // pabPop is handled before the board is cleared, so a failed save can keep its control on
      // pnlBoard.
      if (pabPop != null)
      {
        if (saveResults)
        {
          // A failed AddMMIRow makes this return true: the caller keeps the dialog open,
          // resultDataSet is not taken and the board keeps its controls, with the browser left
          // open for another try. resultNode is copied either way.
          keepOpen = pabPop.AddMMIRow() != GigaTouchGlobal.RetCodes.Ok;
          resultNode = pabPop.ResultNode;
        }
        if (!keepOpen)
        {
          if (saveResults)
          {
            resultDataSet = pabPop.ResultDataSet;
          }
          pabPop.Close();
          pabPop = null;
        }
      }
      // pslPop, plsPop and sprPop all write resultLanguageId, and sprPop, mprPop and tfsPop all
      // write resultDestination; the caller reads whichever editor was live.
      if (pscPop != null)
      {
        if (saveResults)
        {
          resultPlaylistType = pscPop.ResultPlaylistType;
          resultUseFS = pscPop.ResultUseFS;
        }
        pscPop.Close();
        pscPop = null;
      }
      if (pslPop != null)
      {
        if (saveResults)
        {
          resultLanguageId = pslPop.ResultLanguageId;
        }
        pslPop.Close();
        pslPop = null;
      }
      if (plsPop != null)
      {
        if (saveResults)
        {
          resultLanguageId = plsPop.ResultLanguageId;
        }
        plsPop.Close();
        plsPop = null;
      }
      if (pfgPop != null)
      {
        if (saveResults)
        {
          resultPlaylistFile = pfgPop.ResultContent;
        }
        pfgPop.Close();
        pfgPop = null;
      }
      // Removes every hosted control from the board in one step. It is skipped while keepOpen is
      // true, so the page browser stays visible. The editors below run after this clear.
      if (!keepOpen)
      {
        pnlBoard.Controls.Clear();
      }
      if (sprPop != null)
      {
        if (saveResults)
        {
          resultRootPath = sprPop.RootPath;
          resultMMIPath = sprPop.MMIPath;
          resultMenuType = sprPop.MenuType;
          resultStringsPath = sprPop.StringsPath;
          resultLanguageId = sprPop.LanguageId;
          resultLanguageName = sprPop.LanguageName;
          resultDestination = sprPop.Destination;
        }
        sprPop.Close();
        sprPop = null;
      }
      if (mprPop != null)
      {
        if (saveResults)
        {
          resultProjectIndexInConfiguration = mprPop.ProjectIndexInConfiguration;
          resultMenuIndexInConfiguration = mprPop.MenuIndexInConfiguration;
          resultMenuTypeInConfiguration = mprPop.MenuTypeInConfiguration;
          resultMMIIndexInConfiguration = mprPop.MMIIndexInConfiguration;
          resultLanguageIndexInConfiguration = mprPop.LanguageIndexInConfiguration;
          resultDestination = mprPop.Destination;
          resultExcelFormat = mprPop.ExcelFormat;
          resultMenu = mprPop.Menu;
          resultProject = mprPop.Project;
          resultProjectLanguages = mprPop.ProjectLanguages;
        }
        mprPop.Close();
        mprPop = null;
      }
      if (fntPop != null)
      {
        if (saveResults)
        {
          resultFont = fntPop.ResultFont;
          // chkOption belongs to the form, not the font editor; its state is saved with the font
          // only on a positive close.
          resultOption = chkOption.Checked;
        }
        fntPop.Close();
        fntPop = null;
      }
      if (tfsPop != null)
      {
        if (saveResults)
        {
          resultItemsToSend = tfsPop.ItemsToSend;
          resultDestination = tfsPop.Destination;
        }
        tfsPop.Close();
        tfsPop = null;
      }
      if (iscPop != null)
      {
        if (saveResults)
        {
          resultImportLocation = iscPop.ResultLocation;
        }
        iscPop.Close();
        iscPop = null;
      }
      if (edcPop != null)
      {
        if (saveResults)
        {
          resultExportLocation = edcPop.ResultLocation;
          resultSpecificExport = edcPop.ResultSpecificExport;
        }
        edcPop.Close();
        edcPop = null;
      }
      if (cblPop != null)
      {
        if (saveResults)
        {
          resultButtonLanguageId = cblPop.ResultLanguageId;
        }
        cblPop.Close();
        cblPop = null;
      }
      if (csnPop != null)
      {
        if (saveResults)
        {
          resultSelectionNameId = csnPop.ResultNameId;
        }
        csnPop.Close();
        csnPop = null;
      }
      if (cbrPop != null)
      {
        if (saveResults)
        {
          resultBrandId = cbrPop.ResultBrand;
        }
        cbrPop.Close();
        cbrPop = null;
      }
      // Save runs only on a positive close, but the offset, enabled and edited fields are copied
      // in both cases. On cancel the caller still receives the editor's current values.
      if (eccPop != null)
      {
        if (saveResults)
        {
          eccPop.Save();
        }
        resultMainId = eccPop.PictureOffsetResult;
        resultBrandId = eccPop.BrandOffsetResult;
        resultMessageId = eccPop.TextOffsetResult;
        resultEnabled = eccPop.EnabledResult;
        resultEnabledEdited = eccPop.EnabledEdited;
        resultTextOffsetEdited = eccPop.TextOffsetEdited;
        resultAtLEastATextValuesEdited = eccPop.AtLEastATextValuesEdited;
        resultPictureOffsetEdited = eccPop.PictureOffsetEdited;
        resultAtLEastAPictureFileEdited = eccPop.AtLEastAPictureFileEdited;
        resultAtLEastADisabledPictureFileEdited = eccPop.AtLEastADisabledPictureFileEdited;
        resultBrandOffsetEdited = eccPop.BrandOffsetEdited;
        resultAtLEastABrandFileEdited = eccPop.AtLEastABrandFileEdited;
        eccPop.Close();
        eccPop = null;
      }
      // Same pattern as the eccPop branch without the brand fields: Save only when saving, but the
      // result and edited fields are always copied.
      if (ebpPop != null)
      {
        if (saveResults)
        {
          ebpPop.Save();
        }
        resultMainId = ebpPop.PictureOffsetResult;
        resultMessageId = ebpPop.TextOffsetResult;
        resultEnabled = ebpPop.EnabledResult;
        resultEnabledEdited = ebpPop.EnabledEdited;
        resultTextOffsetEdited = ebpPop.TextOffsetEdited;
        resultAtLEastATextValuesEdited = ebpPop.AtLEastATextValuesEdited;
        resultPictureOffsetEdited = ebpPop.PictureOffsetEdited;
        resultAtLEastAPictureFileEdited = ebpPop.AtLEastAPictureFileEdited;
        resultAtLEastADisabledPictureFileEdited = ebpPop.AtLEastADisabledPictureFileEdited;
        ebpPop.Close();
        ebpPop = null;
      }
      if (clpPop != null)
      {
        clpPop.Close();
        clpPop = null;
      }
      if (eProdPop != null)
      {
        if (saveResults)
        {
          eProdPop.Save();
          resultCode = eProdPop.Code;
          resultSettingsEdited = eProdPop.SettingsEdited;
          resultPicturesEdited = eProdPop.SelectionPictureEdited || eProdPop.InfoPictureEdited;
          resultMessagesEdited = eProdPop.MessagesEdited;
          resultPricesEdited = eProdPop.PricesEdited;
          resultPriceLinesEdited = eProdPop.PriceLinesEdited;
          resultLinksEdited = eProdPop.LinksEdited;
        }
        else
        {
          // On cancel the thumbnails are reloaded and the shared result fields are reset. A caller
          // checking resultCode or the edited flags after a cancel then sees "" and false, not
          // values left from an earlier dialog.
          eProdPop.ReloadThumbs();
          resultCode = "";
          resultSettingsEdited = false;
          resultPicturesEdited = false;
          resultMessagesEdited = false;
          resultPricesEdited = false;
          resultPriceLinesEdited = false;
          resultLinksEdited = false;
        }
        eProdPop.Close();
        eProdPop = null;
      }
      if (eCatPop != null)
      {
        if (saveResults)
        {
          eCatPop.Save();
          resultCode = eCatPop.Code;
          resultSettingsEdited = eCatPop.SettingsEdited;
          resultPicturesEdited = eCatPop.PicturesEdited;
          resultMessagesEdited = eCatPop.MessagesEdited;
        }
        else
        {
          // Category cancel resets only the four fields this editor sets; price, price line, link
          // and time band flags keep their previous values.
          eCatPop.ReloadThumbs();
          resultCode = "";
          resultSettingsEdited = false;
          resultPicturesEdited = false;
          resultMessagesEdited = false;
        }
        eCatPop.Close();
        eCatPop = null;
      }
      if (ePromPop != null)
      {
        if (saveResults)
        {
          ePromPop.Save();
          resultCode = ePromPop.Code;
          resultSettingsEdited = ePromPop.SettingsEdited;
          resultPicturesEdited = ePromPop.PicturesEdited;
          resultMessagesEdited = ePromPop.MessagesEdited;
          resultPricesEdited = ePromPop.PricesEdited;
          resultPriceLinesEdited = ePromPop.PriceLinesEdited;
          resultTimeBandsEdited = ePromPop.TimeBandsEdited;
        }
        else
        {
          // Promotion cancel resets the same fields a positive close would write, including
          // resultTimeBandsEdited.
          ePromPop.ReloadThumbs();
          resultCode = "";
          resultSettingsEdited = false;
          resultPicturesEdited = false;
          resultMessagesEdited = false;
          resultPricesEdited = false;
          resultPriceLinesEdited = false;
          resultTimeBandsEdited = false;
        }
        ePromPop.Close();
        ePromPop = null;
      }
      if (eTimePop != null)
      {
        // The time band editor saves itself and writes no result fields, so the caller gets
        // nothing back from it.
        if (saveResults)
        {
          eTimePop.Save();
        }
        eTimePop.Close();
        eTimePop = null;
      }
      if (ePlanPop != null)
      {
        if (saveResults)
        {
          ePlanPop.Save();
          resultSettingsEdited = ePlanPop.SettingsEdited;
        }
        ePlanPop.Close();
        ePlanPop = null;
      }
      if (ePosPop != null)
      {
        if (saveResults)
        {
          ePosPop.Save();
          resultSettingsEdited = ePosPop.SettingsEdited;
        }
        ePosPop.Close();
        ePosPop = null;
      }
      if (sdbPop != null)
      {
        if (saveResults)
        {
          sdbPop.Save();
          resultSyncFlag_Prod = sdbPop.ProdFlag;
          resultSyncFlag_Cat = sdbPop.CatFlag;
        }
        sdbPop.Close();
        sdbPop = null;
      }
      if (dbiPop != null)
      {
        if (saveResults)
        {
          dbiPop.Save();
          resultIssues = dbiPop.Issues;
          resultShowInactiveIssues = dbiPop.ShowInactiveIssues;
          resultAtLeastAnAction = dbiPop.AtLeastAnAction;
        }
        dbiPop.Close();
        dbiPop = null;
      }
      if (syePop != null)
      {
        syePop.Close();
        syePop = null;
      }
      if (deoPop != null)
      {
        if (saveResults)
        {
          resultOrder = deoPop.SelectedOrder;
        }
        deoPop.Close();
        deoPop = null;
      }
      // True only after a failed AddMMIRow on a positive close, which makes cmdPositive_Click and
      // cmdForce_Click skip closing the form.
      return keepOpen;
    }

    /// <summary>
    /// Lets a hosted editor turn the Positive, Negative or Cancel button on or off while it runs;
    /// any other command type falls through the switch and changes nothing.
    /// </summary>
    private void EnablePopupCommand(object sender, GigaTouch.GigaTouchEventArgs.EnablePopupCommandEventArgs e)
    {
      try
      {
        switch (e.CommandToSet)
        {
          case GigaTouch.GigaTouchEventArgs.EnablePopupCommandEventArgs.PopupCommandType.Positive:
            cmdPositive.Enabled = e.StateToSet;
            break;
          case GigaTouch.GigaTouchEventArgs.EnablePopupCommandEventArgs.PopupCommandType.Negative:
            cmdNegative.Enabled = e.StateToSet;
            break;
          case GigaTouch.GigaTouchEventArgs.EnablePopupCommandEventArgs.PopupCommandType.Cancel:
            cmdCancel.Enabled = e.StateToSet;
            break;
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    /// <summary>
    /// Handled and SuppressKeyPress are set on every key, so no key reaches other controls through
    /// the default handling, whether or not it maps to a button.
    /// </summary>
    private void frmPopup_KeyUp(object sender, KeyEventArgs e)
    {
      bool handledByEditor = false;
      e.Handled = true;
      // While the page browser is editing, the key goes to its ExternalKeyUp handler and the
      // dialog shortcuts below are skipped. Return then ends the cell edit and does not close the
      // dialog.
      if (pabPop != null && pabPop.IsInEditMode)
      {
        pabPop.ExternalKeyUp(sender, e);
        handledByEditor = true;
      }
      // While the options editor is editing, the key is swallowed and no button is clicked.
      if (optPop != null && optPop.IsInEditMode)
      {
        handledByEditor = true;
      }
      if (e == null)
      {
        handledByEditor = true;
      }
      if (!handledByEditor)
      {
        switch (e.KeyCode)
        {
          case Keys.Return:
            // Positive and Force are each checked in turn and clicked when visible and enabled.
            // The shortcut follows what the current Show method displayed and what
            // EnablePopupCommand allowed.
            if (cmdPositive.Visible && cmdPositive.Enabled)
            {
              cmdPositive_Click(this, new EventArgs());
            }
            if (cmdForce.Visible && cmdForce.Enabled)
            {
              cmdForce_Click(this, new EventArgs());
            }
            break;
          case Keys.Delete:
            // Delete chooses Negative only when Cancel is also visible and enabled. In a layout
            // with both, Escape cancels and Delete gives the negative answer.
            if (cmdCancel.Visible && cmdCancel.Enabled && cmdNegative.Visible && cmdNegative.Enabled)
            {
              cmdNegative_Click(this, new EventArgs());
            }
            break;
          case Keys.Escape:
            // Escape prefers Cancel and falls back to Negative when Cancel is hidden or disabled.
            if (cmdCancel.Visible && cmdCancel.Enabled)
            {
              cmdCancel_Click(this, new EventArgs());
            }
            else if (cmdNegative.Visible && cmdNegative.Enabled)
            {
              cmdNegative_Click(this, new EventArgs());
            }
            break;
        }
      }
      e.SuppressKeyPress = true;
    }

    private void frmPopup_Shown(object sender, EventArgs e)
    {
      try
      {
        // Once the form is first displayed, the request editor's text is selected, so typing
        // replaces the suggested value straight away.
        if (reqPop != null)
        {
          reqPop.SelectText();
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    private void cmdCopyContent_Click(object sender, EventArgs e)
    {
      string content = "";
      try
      {
        // If both message editors exist, resPop's content wins because it is read second.
        if (msgPop != null)
        {
          content = msgPop.GetContent();
        }
        if (resPop != null)
        {
          content = resPop.GetContent();
        }
        // An empty string never reaches Clipboard.SetText, which rejects empty text, so an empty
        // message leaves the clipboard unchanged.
        if (content != "")
        {
          Clipboard.SetText(content);
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    private void cmdLogLink_Click(object sender, EventArgs e)
    {
      string logPath = "";
      try
      {
        // The log location is UserPath and the configured LogFilePath joined with a backslash.
        // Process.Start passes it to the shell to open, and any failure is logged, not thrown.
        logPath = GigaTouch.GTGlobal.PathManager.UserPath + "\\" + Program.GlobalConfig.LogFilePath;
        if (new System.IO.DirectoryInfo(logPath) != null)
        {
          System.Diagnostics.Process.Start(logPath);
        }
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    private void cmdCreateCopy_Click(object sender, EventArgs e)
    {
      try
      {
        // Editor values are discarded, as with Cancel; the caller tells this choice apart only by
        // cmdCreateCopy's DialogResult.
        CloseEditorsAndSaveResults(false);
        this.DialogResult = cmdCreateCopy.DialogResult;
        Close();
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    private void cmdCreateLink_Click(object sender, EventArgs e)
    {
      try
      {
        // Like CreateCopy, this discards editor values and reports cmdCreateLink's DialogResult.
        CloseEditorsAndSaveResults(false);
        this.DialogResult = cmdCreateLink.DialogResult;
        Close();
      }
      catch (Exception ex)
      {
        GigaTouchGlobal.WriteException(ex);
      }
    }

    protected override void Dispose(bool disposing)
    {
      // The designer components container is disposed only on an explicit Dispose call, not from a
      // finalizer, before the base Form releases its own resources.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
  }
}
