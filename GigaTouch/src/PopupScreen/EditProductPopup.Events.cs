/*
 * Handles the product-edit popup's button and change events. The name and description buttons open
 * a shared message-edit panel filled by CreateAndFormatMessagesGrid, and the two price buttons
 * open a shared price panel; each panel's confirm handler copies the grid rows back into the
 * matching product fields. The fields currentMessageInfo and currentPriceInfo record which field
 * the open panel belongs to, so an open handler must run before its confirm handler, and cancel or
 * confirm resets them to None. While a panel is open, grpBack is disabled and EnablePopupCommand
 * asks the host to disable the popup's Positive and Negative commands; closing re-enables grpBack
 * only for a product that is not read-only, then calls CheckConfirmability. The isDatabaseGT flag
 * chooses between LocalDatabase and CurrentPackage for every text and flag lookup, and most
 * handlers skip work while initializing is set and log exceptions through WriteException instead
 * of letting them propagate.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GigaTouch.GigaTouchEventArgs;
using GigaTouch.XmlConversion;

namespace GigaTouch.PopupScreen
{
    /// <summary>
    /// The EditProductPopup class.
    /// </summary>
    public partial class EditProductPopup : UserControl
    {
        #region Private Class Methods

        /// <summary>
        /// Generates a default name from the first 14 letters of the first description.
        /// </summary>
        private void cmdGenerateName_Click(object sender, EventArgs e)
        {
            // Both messages must exist. The new message takes name's Id, so the generated text
            // replaces the name's text while staying bound to the same message slot.
            if (description1 != null && name != null)
            {
                // Crea name copia di description1.
                name = new XmlCommon_Message(name.Id, description1);
                if (name != null && name.MessageTextList != null)
                {
                    // Limita il testo ai primi 14 caratteri.
                    for (int i = 0; i < name.MessageTextList.Count; i++)
                    {
                        // Truncation is applied to each language entry separately, and entries of
                        // 14 characters or fewer are kept whole; for example "Chocolate bar with
                        // nuts" (23 characters) becomes "Chocolate bar " (14 characters).
                        if (name.MessageTextList[i].Text.Length > 14)
                        {
                            name.MessageTextList[i].Text = name.MessageTextList[i].Text.Substring(0, 14);
                        }
                    }
                }
                // The button caption is refreshed from whichever source isDatabaseGT selects,
                // using the newly generated message.
                if (isDatabaseGT)
                {
                    cmdName.Text = GigaTouchGlobal.LocalDatabase.GetText(name);
                }
                else
                {
                    cmdName.Text = GigaTouchGlobal.CurrentPackage.GetText(name);
                }
                // Marks the messages as changed so the caller knows the name must be saved, even
                // though no edit panel was opened.
                MessagesEdited = true;
            }
        }

        /// <summary>
        /// Displays message editing interface (to edit name of the product).
        /// </summary>
        private void cmdName_Click(object sender, EventArgs e)
        {
            // Starts as Ok, so when MessageTextList is null no grid is built and the panel still
            // opens without rebuilding the grid.
            GigaTouchGlobal.RetCodes retCodes = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                // Does nothing while the control is still initializing or when there is no name
                // message to edit.
                if (
                        !this.initializing &&
                        this.name != null
                   )
                {
                    // The Label tag tells cmdConfirm_Click to write the grid back into name,
                    // converting each text with ToAscii and cutting it to 14 characters.
                    this.currentMessageInfo = ProductMessageInfo.Label;
                    if (this.name.MessageTextList != null)
                    {
                        retCodes = this.CreateAndFormatMessagesGrid(this.name);
                    }
                    // The panel is shown only when the grid was built successfully (or left
                    // untouched), so a failed grid build leaves the main view active.
                    if (retCodes == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The edit panel's title reuses the caption of the field label that was
                        // clicked.
                        this.lblMessageEditTitle.Text = this.lblName.Text;
                        // Disabling grpBack keeps the other product fields from being edited while
                        // the message panel is open; cancel or confirm re-enables it.
                        this.grpBack.Enabled = false;
                        this.grpMessageEdit.Visible = true;
                        this.grpPriceEdit.Visible = false;
                        this.grpPictureEdit.Visible = false;
                        // Both popup commands are switched off through the event so the popup
                        // cannot be confirmed or dismissed while a message edit is pending.
                        this.EnablePopupCommand?.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                        this.EnablePopupCommand?.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Displays message editing interface (to edit first description of the product).
        /// </summary>
        private void cmdDescription1_Click(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCodes = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (
                        !this.initializing &&
                        this.description1 != null
                   )
                {
                    // The Name tag is what routes the confirmed grid back into description1, with
                    // a 28-character limit and no ASCII conversion.
                    this.currentMessageInfo = ProductMessageInfo.Name;
                    if (this.description1.MessageTextList != null)
                    {
                        // The grid is rebuilt from description1's language texts only when that
                        // list exists.
                        retCodes = this.CreateAndFormatMessagesGrid(this.description1);
                    }
                    if (retCodes == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The panel title is taken from the first description's label.
                        this.lblMessageEditTitle.Text = this.lblDescription1.Text;
                        this.grpBack.Enabled = false;
                        this.grpMessageEdit.Visible = true;
                        this.grpPriceEdit.Visible = false;
                        this.grpPictureEdit.Visible = false;
                        this.EnablePopupCommand?.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                        this.EnablePopupCommand?.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Displays message editing interface (to edit second description of the product).
        /// </summary>
        private void cmdDescription2_Click(object sender, EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCodes = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (
                        !this.initializing &&
                        this.description2 != null
                   )
                {
                    // The Description tag routes the confirmed grid back into description2, also
                    // limited to 28 characters.
                    this.currentMessageInfo = ProductMessageInfo.Description;
                    if (this.description2.MessageTextList != null)
                    {
                        // The grid is rebuilt from description2's language texts only when that
                        // list exists.
                        retCodes = this.CreateAndFormatMessagesGrid(this.description2);
                    }
                    if (retCodes == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The panel title is taken from the second description's label.
                        this.lblMessageEditTitle.Text = this.lblDescription2.Text;
                        this.grpBack.Enabled = false;
                        this.grpMessageEdit.Visible = true;
                        this.grpPriceEdit.Visible = false;
                        this.grpPictureEdit.Visible = false;
                        this.EnablePopupCommand?.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                        this.EnablePopupCommand?.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Close panel interface (timeout or quick touch) without editing messages.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.initializing)
                {
                    // Nothing is copied out of the grid, so the edited field keeps the value it
                    // had before the panel opened.
                    this.currentMessageInfo = ProductMessageInfo.None;
                    // A read-only product keeps grpBack disabled after the panel closes.
                    this.grpBack.Enabled = !this.product.ReadOnly;
                    this.grpMessageEdit.Visible = false;
                    this.grpPriceEdit.Visible = false;
                    this.grpPictureEdit.Visible = false;
                    // Re-evaluates whether the popup may be confirmed now that the editing panel
                    // is closed.
                    this.CheckConfirmability();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Confirm editing (timeout or quick touch) and returns to previous interface.
        /// </summary>
        private void cmdConfirm_Click(object sender, EventArgs e)
        {
            // Builds a new message from the grid rows, then swaps it into the field chosen by
            // currentMessageInfo, keeping that field's Id and MessageGroup.
            XmlCommon_Message editedMessage = null;
            XmlCommon_MessageText editedMessageText = null;
            int maxCharNum = 0;
            int languageId = -1;
            try
            {
                if (
                        !this.initializing
                   )
                {
                    // Crea nuovo oggetto messaggio.
                    editedMessage = new XmlCommon_Message();
                    // If the grid has no DataSource, the loop is skipped and the field is replaced
                    // by a message with an empty text list.
                    editedMessage.MessageTextList = new List<XmlCommon_MessageText>();

                    // Riporta i messaggi dalla griglia infragistics all'oggetto 'editedMessage'.
                    if (this.grdMessages.DataSource != null)
                    {
                        // Each grid row holds one language: the Id column gives the LanguageId and
                        // the Text column gives that language's text.
                        for (int i = 0; i < this.grdMessages.Rows.Count; i++)
                        {
                            editedMessageText = new XmlCommon_MessageText();

                            // LanguageId.
                            editedMessageText.LanguageId = (int)this.grdMessages.Rows[i].Cells[columnName_Id].Value;

                            // Text.
                            if (this.grdMessages.Rows[i].Cells[columnName_Text].Value != DBNull.Value)
                            {
                                // DBNull cells become an empty string, so the later Length check
                                // never sees null.
                                editedMessageText.Text = (string)this.grdMessages.Rows[i].Cells[columnName_Text].Value;
                            }
                            else // Non dovrebbe mai succedere.
                            {
                                editedMessageText.Text = "";
                            }

                            // Converte i caratteri di 'editedMessageText.Text' in codice ascii compatibile con i display a 7 segmenti.
                            switch (currentMessageInfo)
                            {
                                // For the Label case, ToAscii runs before truncation, so the
                                // 14-character limit applies to the converted text.
                                case ProductMessageInfo.Label:
                                    maxCharNum = 14;
                                    editedMessageText.Text = GigaTouchGlobal.ToAscii(editedMessageText.Text, true);
                                    break;
                                // Name and Description texts keep their characters as typed and
                                // are only limited to 28.
                                case ProductMessageInfo.Name:
                                    maxCharNum = 28;
                                    break;
                                case ProductMessageInfo.Description:
                                    maxCharNum = 28;
                                    break;
                            }
                            // The limit comes from the case above; for example, a 30-character
                            // description is cut to its first 28 characters. If currentMessageInfo
                            // is None, maxCharNum stays 0 and every text is cut to empty.
                            if (editedMessageText.Text.Length > maxCharNum)
                            {
                                editedMessageText.Text = editedMessageText.Text.Substring(0, maxCharNum);
                            }

                            // Aggiunge il messaggio.
                            editedMessage.MessageTextList.Add(editedMessageText);
                        }
                    }

                    // Aggiorna e salva testo.
                    switch (currentMessageInfo)
                    {
                        // The new message inherits the old one's group and Id and is flagged
                        // Edited before it replaces name, so the change is tied to the same
                        // message entry.
                        case ProductMessageInfo.Label:
                            editedMessage.MessageGroup = this.name.MessageGroup;
                            editedMessage.Id = this.name.Id;
                            editedMessage.Edited = true;
                            this.name = editedMessage;
                            if (isDatabaseGT)
                            {
                                // GetText also returns through languageId the language whose text
                                // it chose, and that id selects the flag image shown beside the
                                // button.
                                this.cmdName.Text = GigaTouchGlobal.LocalDatabase.GetText(this.name, out languageId);
                                this.picNameFlag.Image = GigaTouchGlobal.LocalDatabase.GetLanguageFlag(languageId);
                            }
                            else
                            {
                                this.cmdName.Text = GigaTouchGlobal.CurrentPackage.GetText(this.name, out languageId);
                                this.picNameFlag.Image = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(languageId);
                            }
                            break;
                        // Same swap as the Label case, applied to description1 and its caption and
                        // flag.
                        case ProductMessageInfo.Name:
                            editedMessage.MessageGroup = this.description1.MessageGroup;
                            editedMessage.Id = this.description1.Id;
                            editedMessage.Edited = true;
                            this.description1 = editedMessage;
                            if (isDatabaseGT)
                            {
                                this.cmdDescription1.Text = GigaTouchGlobal.LocalDatabase.GetText(this.description1, out languageId);
                                this.picDescription1Flag.Image = GigaTouchGlobal.LocalDatabase.GetLanguageFlag(languageId);
                            }
                            else
                            {
                                this.cmdDescription1.Text = GigaTouchGlobal.CurrentPackage.GetText(this.description1, out languageId);
                                this.picDescription1Flag.Image = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(languageId);
                            }
                            break;
                        // Same swap applied to description2 and its caption and flag.
                        case ProductMessageInfo.Description:
                            editedMessage.MessageGroup = this.description2.MessageGroup;
                            editedMessage.Id = this.description2.Id;
                            editedMessage.Edited = true;
                            this.description2 = editedMessage;
                            if (isDatabaseGT)
                            {
                                this.cmdDescription2.Text = GigaTouchGlobal.LocalDatabase.GetText(this.description2, out languageId);
                                this.picDescription2Flag.Image = GigaTouchGlobal.LocalDatabase.GetLanguageFlag(languageId);
                            }
                            else
                            {
                                this.cmdDescription2.Text = GigaTouchGlobal.CurrentPackage.GetText(this.description2, out languageId);
                                this.picDescription2Flag.Image = GigaTouchGlobal.CurrentPackage.GetLanguageFlag(languageId);
                            }
                            break;
                    }

                    // Clears the tag so the next open handler must set it again before a confirm
                    // can write anything.
                    this.currentMessageInfo = ProductMessageInfo.None;
                    this.grpBack.Enabled = !this.product.ReadOnly;
                    this.grpMessageEdit.Visible = false;
                    this.grpPriceEdit.Visible = false;
                    this.grpPictureEdit.Visible = false;
                    // Set on every confirm, whether or not the texts actually differ from the
                    // previous ones.
                    this.MessagesEdited = true;
                    this.CheckConfirmability();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Enables/disables Popup Button.
        /// </summary>
        internal event EventHandler<EnablePopupCommandEventArgs> EnablePopupCommand;
        /// <summary>
        /// Copies the delegate into a local so the null check and the call use the same snapshot of
        /// subscribers; an exception from a subscriber is logged instead of thrown.
        /// </summary>
        internal virtual void OnEnablePopupCommand(EnablePopupCommandEventArgs e)
        {
            try
            {
                var handler = EnablePopupCommand;
                handler?.Invoke(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        private void txtCode_ValueChanged(object sender, EventArgs e)
        {
            // Rewrites the typed code through ToCode on every change, then re-checks whether the
            // popup can be confirmed with the new code.
            this.txtCode.Text = GigaTouchGlobal.ToCode(this.txtCode.Text);
            CheckConfirmability();
        }

        #region Gestione prezzi

        /// <summary>
        /// Displays interface to change prezzi.
        /// </summary>
        private void cmdPrices_Click(object sender, EventArgs e)
        {
            try
            {
                // Only price1 to price3 are required to exist; price4 to price12 are passed to the
                // grid builder without a check.
                if (
                        !this.initializing &&
                        this.price1 != null &&
                        this.price2 != null &&
                        this.price3 != null
                   )
                {
                    // The Prices tag makes cmdConfirmPrice_Click read the grid as twelve decimal
                    // prices.
                    this.currentPriceInfo = ProductPriceInfo.Prices;
                    // The price panel is shown only when the grid builder returns Ok.
                    if (this.CreateAndFormatPricesGrid(this.price1, this.price2, this.price3, this.price4, this.price5, this.price6, this.price7, this.price8, this.price9, this.price10, this.price11, this.price12) == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The price panel's title reuses the Prices label caption.
                        this.lblPriceEditTitle.Text = this.lblPrices.Text;
                        this.grpBack.Enabled = false;
                        this.grpMessageEdit.Visible = false;
                        this.grpPriceEdit.Visible = true;
                        this.grpPictureEdit.Visible = false;
                        // As with the message panel, the popup's commands stay disabled until the
                        // price panel is closed.
                        this.EnablePopupCommand?.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                        this.EnablePopupCommand?.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Displays interface to change prezzi in righe d'acquisto.
        /// </summary>
        private void cmdPriceLines_Click(object sender, EventArgs e)
        {
            try
            {
                // Only priceLine1 is required; the other four lines are passed to the grid builder
                // as they are.
                if (
                        !this.initializing &&
                        this.priceLine1 != null
                   )
                {
                    // The PriceLines tag makes cmdConfirmPrice_Click read the same grid as five
                    // integer values.
                    this.currentPriceInfo = ProductPriceInfo.PriceLines;
                    // The price panel is shown only when the price-line grid is built
                    // successfully.
                    if (this.CreateAndFormatPriceLinesGrid(this.priceLine1, this.priceLine2, this.priceLine3, this.priceLine4, this.priceLine5) == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The shared price panel's title is switched to the price-lines label.
                        this.lblPriceEditTitle.Text = this.lblPriceLines.Text;
                        this.grpBack.Enabled = false;
                        this.grpMessageEdit.Visible = false;
                        this.grpPriceEdit.Visible = true;
                        this.grpPictureEdit.Visible = false;
                        this.EnablePopupCommand?.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Positive, false));
                        this.EnablePopupCommand?.Invoke(this, new EnablePopupCommandEventArgs(EnablePopupCommandEventArgs.PopupCommandType.Negative, false));
                    }
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Close panel interface (timeout or quick touch) without editing prices.
        /// </summary>
        private void cmdCancelPrice_Click(object sender, EventArgs e)
        {
            try
            {
                if (!this.initializing)
                {
                    // Discards the grid content; the price fields keep their previous values.
                    this.currentPriceInfo = ProductPriceInfo.None;
                    // grpBack returns to enabled only when the product is not read-only.
                    this.grpBack.Enabled = !this.product.ReadOnly;
                    this.grpMessageEdit.Visible = false;
                    this.grpPriceEdit.Visible = false;
                    this.grpPictureEdit.Visible = false;
                    // Re-evaluates whether the popup may be confirmed after the price panel
                    // closes.
                    this.CheckConfirmability();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        /// <summary>
        /// Confirm editing (timeout or quick touch) and returns to previous interface.
        /// </summary>
        private void cmdConfirmPrice_Click(object sender, EventArgs e)
        {
            // Every temporary starts at zero, so any price id that has no row in the grid is
            // written back as 0.
            decimal tmpPrice1 = 0.0M;
            decimal tmpPrice2 = 0.0M;
            decimal tmpPrice3 = 0.0M;
            decimal tmpPrice4 = 0.0M;
            decimal tmpPrice5 = 0.0M;
            decimal tmpPrice6 = 0.0M;
            decimal tmpPrice7 = 0.0M;
            decimal tmpPrice8 = 0.0M;
            decimal tmpPrice9 = 0.0M;
            decimal tmpPrice10 = 0.0M;
            decimal tmpPrice11 = 0.0M;
            decimal tmpPrice12 = 0.0M;
            // The price-line temporaries also default to 0 for ids missing from the grid.
            int tmpPriceLine1 = 0;
            int tmpPriceLine2 = 0;
            int tmpPriceLine3 = 0;
            int tmpPriceLine4 = 0;
            int tmpPriceLine5 = 0;
            try
            {
                if (
                        !this.initializing
                   )
                {
                    // The first switch only reads the grid into temporaries; the second switch
                    // writes them to the fields, so no field changes if reading a cell throws.
                    switch (this.currentPriceInfo)
                    {
                        case ProductPriceInfo.Prices:
                            {
                                if (this.grdPrice.DataSource != null)
                                {
                                    for (int i = 0; i < this.grdPrice.Rows.Count; i++)
                                    {
                                        // The row's Id column picks the target slot, so row order
                                        // does not matter; ids outside 1 to 12 are ignored, and
                                        // with duplicate ids the last row wins. The Value cell
                                        // must hold a boxed decimal for the cast to succeed.
                                        switch ((int)this.grdPrice.Rows[i].Cells[columnName_Id].Value)
                                        {
                                            case 1: tmpPrice1 = (decimal)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                            case 2: tmpPrice2 = (decimal)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                            case 3: tmpPrice3 = (decimal)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                            case 4: tmpPrice4 = (decimal)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                            case 5: tmpPrice5 = (decimal)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                            case 6: tmpPrice6 = (decimal)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                            case 7: tmpPrice7 = (decimal)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                            case 8: tmpPrice8 = (decimal)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                            case 9: tmpPrice9 = (decimal)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                            case 10: tmpPrice10 = (decimal)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                            case 11: tmpPrice11 = (decimal)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                            case 12: tmpPrice12 = (decimal)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                        }
                                    }
                                }
                            }
                            break;
                        case ProductPriceInfo.PriceLines:
                            {
                                if (this.grdPrice.DataSource != null)
                                {
                                    for (int i = 0; i < this.grdPrice.Rows.Count; i++)
                                    {
                                        // The Id column picks the price line from 1 to 5; other
                                        // ids are ignored.
                                        switch ((int)this.grdPrice.Rows[i].Cells[columnName_Id].Value)
                                        {
                                            // Price-line values are cast to int, so the Value cell
                                            // must hold a boxed int here.
                                            case 1: tmpPriceLine1 = (int)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                            case 2: tmpPriceLine2 = (int)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                            case 3: tmpPriceLine3 = (int)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                            case 4: tmpPriceLine4 = (int)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                            case 5: tmpPriceLine5 = (int)this.grdPrice.Rows[i].Cells[columnName_Value].Value; break;
                                        }
                                    }
                                }
                            }
                            break;
                    }

                    // When currentPriceInfo is None, neither case matches and no field or flag is
                    // changed.
                    switch (this.currentPriceInfo)
                    {
                        case ProductPriceInfo.Prices:
                            // All twelve prices are overwritten, including those whose rows were
                            // missing, which receive 0.
                            this.price1.PriceValue = tmpPrice1;
                            this.price2.PriceValue = tmpPrice2;
                            this.price3.PriceValue = tmpPrice3;
                            this.price4.PriceValue = tmpPrice4;
                            this.price5.PriceValue = tmpPrice5;
                            this.price6.PriceValue = tmpPrice6;
                            this.price7.PriceValue = tmpPrice7;
                            this.price8.PriceValue = tmpPrice8;
                            this.price9.PriceValue = tmpPrice9;
                            this.price10.PriceValue = tmpPrice10;
                            this.price11.PriceValue = tmpPrice11;
                            this.price12.PriceValue = tmpPrice12;
                            // In database mode the button caption is cleared; otherwise it shows
                            // prices 1 to 3 joined by " / ", followed by " ...".
                            if (isDatabaseGT)
                            {
                                this.cmdPrices.Text = "";
                            }
                            else
                            {
                                this.cmdPrices.Text = this.price1.PriceValueString + " / " + this.price2.PriceValueString + " / " + this.price3.PriceValueString + " ...";
                            }
                            // Signals that the prices were changed.
                            this.PricesEdited = true;
                            break;
                        case ProductPriceInfo.PriceLines:
                            // All five price lines are overwritten from the temporaries.
                            this.priceLine1.PriceLineValue = tmpPriceLine1;
                            this.priceLine2.PriceLineValue = tmpPriceLine2;
                            this.priceLine3.PriceLineValue = tmpPriceLine3;
                            this.priceLine4.PriceLineValue = tmpPriceLine4;
                            this.priceLine5.PriceLineValue = tmpPriceLine5;
                            // In database mode the caption is cleared; otherwise it lists all five
                            // line values separated by " / ".
                            if (isDatabaseGT)
                            {
                                this.cmdPriceLines.Text = "";
                            }
                            else
                            {
                                this.cmdPriceLines.Text = this.priceLine1.PriceValueString + " / " + this.priceLine2.PriceValueString + " / " + this.priceLine3.PriceValueString + " / " + this.priceLine4.PriceValueString + " / " + this.priceLine5.PriceValueString;
                            }
                            // Signals that the price lines were changed, separately from
                            // PricesEdited.
                            this.PriceLinesEdited = true;
                            break;
                    }

                    // Resets the tag and restores the main view, as the cancel handler does.
                    this.currentPriceInfo = ProductPriceInfo.None;
                    this.grpBack.Enabled = !this.product.ReadOnly;
                    this.grpMessageEdit.Visible = false;
                    this.grpPriceEdit.Visible = false;
                    this.grpPictureEdit.Visible = false;
                    this.CheckConfirmability();
                }
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        #endregion

        /// <summary>
        /// Changes the control's background when the link's entry changes.
        /// </summary>
        private void cmbLink_TextChanged(object sender, EventArgs e)
        {
            // An empty link gets a warning image in database mode and an invalid image otherwise,
            // with the invalidLinkMessage tooltip in both cases.
            if (this.cmbLink.Text == "")
            {
                if (isDatabaseGT)
                {
                    this.picLink.Image = GigaTouch.Properties.Resources.stateWarning;
                    this.ultraToolTipManager1.SetUltraToolTip(this.picLink, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(invalidLinkMessage, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                }
                else
                {
                    this.picLink.Image = GigaTouch.Properties.Resources.stateInvalid;
                    this.ultraToolTipManager1.SetUltraToolTip(this.picLink, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(invalidLinkMessage, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
                }
            }
            else
            {
                // Any non-empty text counts as valid here; the text is not checked against a list
                // of entries.
                this.picLink.Image = GigaTouch.Properties.Resources.stateValid;
                this.ultraToolTipManager1.SetUltraToolTip(this.picLink, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(validLinkMessage, Infragistics.Win.ToolTipImage.Info, "", Infragistics.Win.DefaultableBoolean.True));
            }
        }

        #endregion
    }
}
