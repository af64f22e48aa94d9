/*
 * Handles the save-and-send side of the database editor form. The toolbar and context-menu
 * handlers push a named package through ExportPackageToNetwork and turn unexpected return codes
 * into one popup. The Save methods write the product, category or promotion editor first to the
 * database and then to disk. SendCategoriesSettings and SendPromotionsSettings run a save before
 * the matching send, so nothing is sent after a failed save. The row-selection handlers and
 * SetSpecialCommandsEnabled keep the toolbar in step with the tab named in selectedTabKey, which
 * SaveModificationOf also uses to pick the editor to save.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolTip;
using VallaNex;
using System.Text;
using Infragistics.Win.UltraWinGrid;

using GigaTouch.GTGlobal;
using GigaTouch.Localization;

using GigaTouch.GigaTouchEventArgs;
using static GigaTouch.GigaTouchGlobal;

namespace GigaTouch.Editors
{
    public partial class frmDatabaseEdit : frmGenericEdit
    {
        #region Public methods

        /// <summary>
        /// Invia le impostazioni delle categorie, quando si è nell'editor delle categorie
        /// </summary>
        /// <param name="sender">Parametro necessario per inserire il codice nel toolbar</param>
        /// <param name="e">Parametro necessario per inserire il codice nel toolbar</param>
        public void SendCategorySettings_Context(object sender, EventArgs e)
        {
            RetCodes Reply = RetCodes.Ok;

            try
            {
                if (Reply == RetCodes.Ok)
                {
                    // The same command key is passed to the export and later localized as the
                    // popup title, so the two uses must stay in step.
                    Reply = ExportPackageToNetwork("cmdName_CategorySendCategorySettings");
                }

                // Ok, a user cancel and a failure that already showed its own message all end
                // silently; only other codes reach the default branch.
                switch (Reply)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        // Any other code shows errorMessages in a popup titled with the localized
                        // command name; the popup's own return value is overwritten at once.
                        Reply = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_CategorySendCategorySettings"), errorMessages, true);
                        Reply = RetCodes.FailButMessageAlreadyShown;
                        // Clearing errorMessages keeps these messages from showing up again in the
                        // popup of the next failed send.
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception err)
            {
                // Exceptions are only logged; the handler returns void, so the code from
                // WriteException is dropped and no popup is shown.
                GigaTouchGlobal.WriteException(err);
            }
        }

        /// <summary>
        /// Invia le impostazioni delle categorie
        /// </summary>
        /// <returns>RetCodes.Ok</returns>
        public RetCodes SendCategoriesSettings()
        {
            // Because SaveCategories turns SaveUnnecessary into Ok, an unchanged category editor,
            // or no category editor at all, still goes on to the send; any other save code stops
            // the chain and is returned as it is.
            RetCodes Reply = RetCodes.Ok;

            try
            {

                #region Salvo le categorie
                if (Reply == RetCodes.Ok)
                {
                    Reply = SaveCategories();
                }
                #endregion

                #region Invio le impostazioni
                if (Reply == RetCodes.Ok)
                {
                    // Runs only when the save returned Ok; for example, a database save failure
                    // returns that failure code and nothing is sent.
                    Reply = baseSendCategoriesSettings();
                }
                #endregion
            }
            catch (Exception Err)
            {
                // An exception in either step becomes the code that WriteException returns, and
                // that code is handed back to the caller.
                Reply = GigaTouchGlobal.WriteException(Err);
            }

            return Reply;

        }

        /// <summary>
        /// Invia le promozioni
        /// </summary>
        /// <param name="sender">Parametro necessario per inserire il codice nel toolbar</param>
        /// <param name="e">Parametro necessario per inserire il codice nel toolbar</param>
        public void SendPromotions_Toolbar(object sender, EventArgs e)
        {
            // Same export-and-report flow as SendCategorySettings_Context, using the promotions
            // command key.
            RetCodes Reply = RetCodes.Ok;

            try
            {
                if (Reply == RetCodes.Ok)
                {
                    Reply = ExportPackageToNetwork("cmdName_PromotionSendPromotions");
                }
                switch (Reply)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        Reply = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionSendPromotions"), errorMessages, true);
                        Reply = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

        }

        /// <summary>
        /// Invia le promozioni
        /// </summary>
        /// <param name="sender">Parametro necessario per inserire il codice nel toolbar</param>
        /// <param name="e">Parametro necessario per inserire il codice nel toolbar</param>
        public void SendPromotions_Context(object sender, EventArgs e)
        {
            // Context-menu twin of SendPromotions_Toolbar; the body is identical, so a change to
            // one should be made to both.
            RetCodes Reply = RetCodes.Ok;

            try
            {
                if (Reply == RetCodes.Ok)
                {
                    Reply = ExportPackageToNetwork("cmdName_PromotionSendPromotions");
                }
                switch (Reply)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        Reply = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionSendPromotions"), errorMessages, true);
                        Reply = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

        }

        /// <summary>
        /// Invia le immagini delle promo
        /// </summary>
        /// <param name="sender">Parametro necessario per inserire il codice nel toolbar</param>
        /// <param name="e">Parametro necessario per inserire il codice nel toolbar</param>
        public void SendPromotionPictures_Toolbar(object sender, EventArgs e)
        {
            // Same export-and-report flow, using the promotion pictures command key.
            RetCodes Reply = RetCodes.Ok;

            try
            {
                if (Reply == RetCodes.Ok)
                {
                    Reply = ExportPackageToNetwork("cmdName_PromotionSendPromotionPictures");
                }
                switch (Reply)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        Reply = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionSendPromotionPictures"), errorMessages, true);
                        Reply = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

        }

        /// <summary>
        /// Invia le immagini delle promo
        /// </summary>
        /// <param name="sender">Parametro necessario per inserire il codice nel toolbar</param>
        /// <param name="e">Parametro necessario per inserire il codice nel toolbar</param>
        public void SendPromotionPictures_Context(object sender, EventArgs e)
        {
            // Context-menu twin of SendPromotionPictures_Toolbar, with an identical body.
            RetCodes Reply = RetCodes.Ok;

            try
            {
                if (Reply == RetCodes.Ok)
                {
                    Reply = ExportPackageToNetwork("cmdName_PromotionSendPromotionPictures");
                }
                switch (Reply)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        Reply = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionSendPromotionPictures"), errorMessages, true);
                        Reply = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

        }

        /// <summary>
        /// Invia le impostazioni delle promo
        /// </summary>
        /// <param name="sender">Parametro necessario per inserire il codice nel toolbar</param>
        /// <param name="e">Parametro necessario per inserire il codice nel toolbar</param>
        public void SendPromotionSettings_Toolbar(object sender, EventArgs e)
        {
            // Same export-and-report flow, using the promotion settings command key.
            RetCodes Reply = RetCodes.Ok;

            try
            {
                if (Reply == RetCodes.Ok)
                {
                    Reply = ExportPackageToNetwork("cmdName_PromotionSendPromotionSettings");
                }
                switch (Reply)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        Reply = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionSendPromotionSettings"), errorMessages, true);
                        Reply = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

        }

        /// <summary>
        /// Invia le impostazioni delle promo
        /// </summary>
        /// <param name="sender">Parametro necessario per inserire il codice nel toolbar</param>
        /// <param name="e">Parametro necessario per inserire il codice nel toolbar</param>
        public void SendPromotionSettings_Context(object sender, EventArgs e)
        {
            // Context-menu twin of SendPromotionSettings_Toolbar, with an identical body.
            RetCodes Reply = RetCodes.Ok;

            try
            {
                if (Reply == RetCodes.Ok)
                {
                    Reply = ExportPackageToNetwork("cmdName_PromotionSendPromotionSettings");
                }
                switch (Reply)
                {
                    case RetCodes.Ok:
                        break;

                    case RetCodes.OperationCancelled:
                        break;

                    case RetCodes.FailButMessageAlreadyShown:
                        break;

                    default:
                        Reply = PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionSendPromotionSettings"), errorMessages, true);
                        Reply = RetCodes.FailButMessageAlreadyShown;
                        errorMessages = null;
                        break;
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

        }

        /// <summary>
        /// Invia le impostazioni delle promozioni
        /// </summary>
        /// <returns>RetCodes.Ok</returns>
        public RetCodes SendPromotionsSettings()
        {
            // Mirrors SendCategoriesSettings for promotions: SavePromotions must return Ok, which
            // also covers a SaveUnnecessary result, before baseSendPromotionsSettings runs, and
            // the first failing code is what the caller gets.
            RetCodes Reply = RetCodes.Ok;

            try
            {
                #region Salvo le promozioni
                if (Reply == RetCodes.Ok)
                {
                    Reply = SavePromotions();
                }
                #endregion

                #region Invio le impostazioni
                if (Reply == RetCodes.Ok)
                {
                    Reply = baseSendPromotionsSettings();
                }
                #endregion
            }
            catch (Exception Err)
            {
                Reply = GigaTouchGlobal.WriteException(Err);
            }

            return Reply;

        }

        #endregion

        #region Gestione modifiche all'editor
        /// <summary>
        /// Rebuilds the toolbar for products when a row is selected in the product editor, but only
        /// while the products tab is the selected one.
        /// </summary>
        private void prodEditor_RowSelected(object sender, EditorRowSelectedEventArgs e)
        {
            try
            {
                // The tab check keeps a selection event from an editor on another tab from
                // replacing the toolbar currently shown.
                if (selectedTabKey == "tabName_Products")
                {
                    ChooseToolbar(EditorType.Products);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

        }

        /// <summary>
        /// Category counterpart of prodEditor_RowSelected, gated on the categories tab key.
        /// </summary>
        private void catEditor_RowSelected(object sender, EditorRowSelectedEventArgs e)
        {
            try
            {
                if (selectedTabKey == "tabName_Categories")
                {
                    ChooseToolbar(EditorType.Categories);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

        }

        /// <summary>
        /// Promotion counterpart of prodEditor_RowSelected, gated on the promotions tab key.
        /// </summary>
        private void promEditor_RowSelected(object sender, EditorRowSelectedEventArgs e)
        {
            try
            {
                if (selectedTabKey == "tabName_Promotions")
                {
                    ChooseToolbar(EditorType.Promotions);
                }
            }
            catch (Exception err)
            {
                GigaTouchGlobal.WriteException(err);
            }

        }
        #endregion

        #region Save
        /// <summary>
        /// Saves the product editor in two stages under a wait indicator, first editor to database
        /// and then database to disk. It returns Ok when there is nothing to save, and also when
        /// there is no product editor at all.
        /// </summary>
        private RetCodes SaveProducts()
        {
            RetCodes retVal = RetCodes.Ok;

            // Set by BeginWaiting through its out parameter; it decides below whether this method
            // ends the wait.
            bool waitingInProgress = false;

            try
            {
                if (prodEditor != null)
                {
                    // The title and the message both come from localization keys, and the message
                    // gets two dots appended.
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSave"),
                                        LocalizationManager.GetString("CheckingProducts") + "..", false, out waitingInProgress);

                    // For example, if this returns SaveUnnecessary, the disk step is skipped
                    // because the code is not Ok; the edited flag is still cleared below and the
                    // method returns Ok.
                    retVal = prodEditor.SaveProductsToDatabase();

                    #region Salvo prodotti su disco
                    if (retVal == RetCodes.Ok)
                    {
                        // isDatabaseGT chooses the target: the whole local database is written as
                        // XML, otherwise only the package's products file is written.
                        if (isDatabaseGT)
                        {
                            retVal = LocalDatabase.Database.SaveXml(true);
                        }
                        else
                        {
                            retVal = CurrentPackage.Database.SaveFullProductsOnFile(true);
                        }
                    }
                    #endregion

                    // Only a success or a no-op clears the edited flag; any other code leaves the
                    // editor marked as edited and is returned unchanged.
                    if (retVal == RetCodes.Ok || retVal == RetCodes.SaveUnnecessary)
                    {
                        prodEditor.SetEdited(false);

                        // SaveUnnecessary is turned into Ok so callers need to test only for Ok.
                        retVal = RetCodes.Ok;

                    }

                    // EndWaiting runs only when the out flag from BeginWaiting is false; when the
                    // flag is true, the wait is left open.
                    if (waitingInProgress == false)
                        GigaTouchGlobal.EndWaiting();
                }
            }
            catch (Exception Err)
            {
                // The catch path ends the wait without checking the flag, then returns the code
                // from WriteException.
                GigaTouchGlobal.EndWaiting();
                retVal = GigaTouchGlobal.WriteException(Err);
            }

            return retVal;
        }

        /// <summary>
        /// Category version of SaveProducts, with the same two stages, the same wait handling and
        /// the same mapping of SaveUnnecessary to Ok.
        /// </summary>
        private RetCodes SaveCategories()
        {
            RetCodes Reply = RetCodes.Ok;

            bool waitingInProgress = false;

            try
            {
                if (catEditor != null)
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSave"),
                                        LocalizationManager.GetString("CheckingCategories") + "..", false, out waitingInProgress);

                    Reply = catEditor.SaveCategoriesToDatabase();

                    #region Salvo impostazioni cat su disco

                    if (Reply == RetCodes.Ok)
                    {
                        // The same isDatabaseGT switch applies here: either the local database XML
                        // or the package's categories file is written.
                        if (isDatabaseGT)
                        {
                            Reply = LocalDatabase.Database.SaveXml(true);
                        }
                        else
                        {
                            Reply = CurrentPackage.Database.SaveFullCategoriesOnFile(true);
                        }
                    }

                    #endregion

                    // A failed save keeps the category editor marked as edited; a success or a
                    // no-op clears the mark.
                    if (Reply == RetCodes.Ok || Reply == RetCodes.SaveUnnecessary)
                    {
                        catEditor.SetEdited(false);
                        Reply = RetCodes.Ok;
                    }
                    if (waitingInProgress == false)
                        GigaTouchGlobal.EndWaiting();
                }
            }
            catch (Exception Err)
            {
                GigaTouchGlobal.EndWaiting();
                Reply = GigaTouchGlobal.WriteException(Err);
            }

            return Reply;
        }

        /// <summary>
        /// Promotion version of SaveProducts; unlike the product and category saves, it has no
        /// isDatabaseGT branch.
        /// </summary>
        private RetCodes SavePromotions()
        {
            RetCodes Reply = RetCodes.Ok;

            bool waitingInProgress = false;

            try
            {
                if (promEditor != null)
                {
                    GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_PackageSave"),
                                        LocalizationManager.GetString("CheckingPromotions") + "..", false, out waitingInProgress);

                    Reply = promEditor.SavePromotionsToDatabase();

                    #region Salvo impostazioni promo su disco

                    // The disk step always writes the package's promotions file, whichever kind of
                    // database is open.
                    if (Reply == RetCodes.Ok)
                    {
                        Reply = CurrentPackage.Database.SaveFullPromotionsOnFile(true);
                    }

                    #endregion

                    // Same rule as the other saves: Ok or SaveUnnecessary clears the edited flag
                    // and comes back as Ok.
                    if (Reply == RetCodes.SaveUnnecessary || Reply == RetCodes.Ok)
                    {
                        promEditor.SetEdited(false);
                        Reply = RetCodes.Ok;
                    }
                    if (waitingInProgress == false)
                        GigaTouchGlobal.EndWaiting();
                }
            }
            catch (Exception Err)
            {
                GigaTouchGlobal.EndWaiting();
                Reply = GigaTouchGlobal.WriteException(Err);
            }

            return Reply;
        }

        /// <summary>
        /// Saves only the editor of the tab named by selectedTabKey. With no CurrentPackage, or
        /// with a tab key that matches none of the three cases, it does nothing and returns Ok.
        /// </summary>
        private RetCodes SaveModificationOf(string categoryName)
        {
            RetCodes Reply = RetCodes.Ok;

            try
            {
                if (CurrentPackage != null)
                {
                    // For example, with the categories tab selected only SaveCategories runs, and
                    // any pending product or promotion edits stay unsaved.
                    switch (selectedTabKey)
                    {
                        case "tabName_Products":
                            Reply = SaveProducts();
                            break;

                        case "tabName_Categories":
                            Reply = SaveCategories();
                            break;

                        case "tabName_Promotions":
                            Reply = SavePromotions();
                            break;
                    }
                }
            }
            catch (Exception Err)
            {
                Reply = GigaTouchGlobal.WriteException(Err);
            }

            return Reply;
        }
        #endregion

        #region SetSpecialCommandsEnabled
        /// <summary>
        /// Enables the add and remove commands and hides the sort command for the given editor
        /// type; any other type leaves every command as it is. This method only turns these
        /// commands on, never off.
        /// </summary>
        private void SetSpecialCommandsEnabled(EditorType pEditorType)
        {
            switch (pEditorType)
            {
                case EditorType.Products:
                    commands.SetCommandEnabled("cmdName_AddProduct", true);
                    commands.SetCommandEnabled("cmdName_RemoveProduct", true);
                    commands.SetCommandVisible("cmdName_SortProducts", false);
                    break;

                case EditorType.Categories:
                    commands.SetCommandEnabled("cmdName_AddCategory", true);
                    commands.SetCommandEnabled("cmdName_RemoveCategory", true);
                    commands.SetCommandVisible("cmdName_SortCategories", false);
                    break;

                case EditorType.Promotions:
                    commands.SetCommandVisible("cmdName_SortPromotions", false);
                    commands.SetCommandEnabled("cmdName_AddPromotion", true);
                    commands.SetCommandEnabled("cmdName_RemovePromotion", true);
                    break;
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// When disposing is true, releases the components container, which owns the tooltip
        /// manager, and then lets the base form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the form layout: a borderless, maximized form holds mainPanel, a fill-docked
        /// rounded panel that in turn holds pnlEditor, filled with a stretched background image.
        /// Layout is suspended while properties are set and resumed at the end, and tooltips
        /// auto-close after 3000 ms.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinDock.DockAreaPane ultraDockAreaPaneRightMid = new Infragistics.Win.UltraWinDock.DockAreaPane(Infragistics.Win.UltraWinDock.DockedLocation.DockedRight, new System.Guid("f355689f-cdc9-4ab2-a29e-ee7f494ab9d5"));
            Infragistics.Win.UltraWinDock.DockableControlPane dockableControlPane1 = new Infragistics.Win.UltraWinDock.DockableControlPane(new System.Guid("77574c29-e794-4f1e-aae0-59dd10459f8b"), new System.Guid("00000000-0000-0000-0000-000000000000"), -1, new System.Guid("f355689f-cdc9-4ab2-a29e-ee7f494ab9d5"), -1);
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            this.mainPanel = new Infragistics.Win.Misc.UltraPanel();
            this.pnlEditor = new System.Windows.Forms.Panel();
            this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.mainPanel.ClientArea.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            appearance4.BackColor = System.Drawing.Color.Snow;
            this.mainPanel.Appearance = appearance4;
            this.mainPanel.BorderStyle = Infragistics.Win.UIElementBorderStyle.Rounded4;
            // 
            // mainPanel.ClientArea
            // 
            this.mainPanel.ClientArea.Controls.Add(this.pnlEditor);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(243, 0);
            this.mainPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(754, 500);
            this.mainPanel.TabIndex = 32;
            // 
            // pnlEditor
            // 
            this.pnlEditor.BackgroundImage = global::GigaTouch.Properties.Resources.EditBack;
            this.pnlEditor.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEditor.Location = new System.Drawing.Point(0, 0);
            this.pnlEditor.Margin = new System.Windows.Forms.Padding(0);
            this.pnlEditor.Name = "pnlEditor";
            this.pnlEditor.Size = new System.Drawing.Size(752, 498);
            this.pnlEditor.TabIndex = 28;
            // 
            // ultraToolTipManager1
            // 
            this.ultraToolTipManager1.AutoPopDelay = 3000;
            this.ultraToolTipManager1.ContainingControl = this;
            // 
            // frmDatabaseEdit
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Snow;
            this.ClientSize = new System.Drawing.Size(997, 500);
            this.ControlBox = false;
            this.Controls.Add(this.mainPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDatabaseEdit";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.mainPanel.ClientArea.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
