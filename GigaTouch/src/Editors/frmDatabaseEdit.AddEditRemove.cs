/*
 * Routes the database editor form's toolbar and context-menu commands to its product, category and
 * promotion sub-editors (prodEditor, catEditor and promEditor), then keeps the other editors in
 * step after a change. Each command handler wraps a worker method in a try block. The worker
 * returns a RetCodes value, and any unexpected code becomes a popup built from the form-wide
 * errorMessages list, which is then reset to null. Edit workers open a PopupManager dialog, pass
 * its out flags to the owning editor's UpdateRow, and then ask the other editors to refresh their
 * element rows. The RequestEdit handlers raised by the editors reuse the same edit path, and they
 * remove a row just created by add-new if that edit is cancelled.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using GigaTouch;
using GigaTouch.GigaTouchEventArgs;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using AUpdaterCommon;
using Infragistics.Win.Misc;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;


namespace GigaTouch.Editors
{
	public partial class frmDatabaseEdit : frmGenericEdit
	{        
        /// <summary>
        /// Asks the promotion editor to show (stateToSet true) or hide (false) its time-band
        /// columns. A null promEditor leaves retCode at Ok, so the request quietly does nothing. An
        /// exception is converted into a code by WriteException. Unlike the Product, Category and
        /// Promotion workers, the default branch here returns whatever the popup returned instead
        /// of forcing FailButMessageAlreadyShown.
        /// </summary>
        private GigaTouchGlobal.RetCodes ShowColumnsPromotions_TimeBands(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (promEditor != null)
                {
                    retCode = promEditor.ShowColumns_TimeBands(stateToSet);
                }
            }
            catch (Exception generalException)
            {
                retCode = GigaTouchGlobal.WriteException(generalException);
            }

            // Ok, OperationCancelled and FailButMessageAlreadyShown produce no popup here. Only
            // the remaining codes reach the default branch.
            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    // errorMessages is a form field, so every line it holds at this point appears
                    // in this popup under the localized command title. Setting it to null right
                    // after keeps those lines out of the next report.
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionShowColumns_TimeBands"), errorMessages, true);
                    errorMessages = null;
                    break;
            }

            return retCode;
        }

        #region Elements

        /// <summary>
        /// Hides the promotion element columns through ShowColumnsPromotions_Elements(false). That
        /// helper already pops up its own failures and returns the popup's code. This switch
        /// therefore reacts only to that returned code, and the three known codes pass silently.
        /// </summary>
        public void cmdHideColumnsPromotions_Elements_Toolbar(System.Object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = ShowColumnsPromotions_Elements(false);
            }
            catch (Exception generalException)
            {
                retCode = GigaTouchGlobal.WriteException(generalException);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionShowColumns_Elements"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Context-menu counterpart of the toolbar hide handler. Both entry points call the same
        /// helper with false, so the two menus behave the same way.
        /// </summary>
        public void cmdHideColumnsPromotions_Elements_ContextMenu(System.Object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = ShowColumnsPromotions_Elements(false);
            }
            catch (Exception generalException)
            {
                retCode = GigaTouchGlobal.WriteException(generalException);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionShowColumns_Elements"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Shows the promotion element columns. The flow matches the hide handlers, with stateToSet
        /// true.
        /// </summary>
        public void cmdShowColumnsPromotions_Elements_Toolbar(System.Object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = ShowColumnsPromotions_Elements(true);
            }
            catch (Exception generalException)
            {
                retCode = GigaTouchGlobal.WriteException(generalException);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionShowColumns_Elements"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        /// <summary>
        /// Context-menu counterpart of the toolbar show handler, with the same helper call and the
        /// same error switch.
        /// </summary>
        public void cmdShowColumnsPromotions_Elements_ContextMenu(System.Object sender, System.EventArgs e)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                retCode = ShowColumnsPromotions_Elements(true);
            }
            catch (Exception generalException)
            {
                retCode = GigaTouchGlobal.WriteException(generalException);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionShowColumns_Elements"), errorMessages, true);
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    errorMessages = null;
                    break;
            }
        }

        // The request for showing or hiding the columns of Promotion Elements is transmitted from the editor to this form 
        private void promEditor_RequestHideColumns_Elements(System.Object sender, System.EventArgs e)
        {
            // Raised by the promotion editor itself. The helper reports its own errors, so its
            // return code is ignored here.
            ShowColumnsPromotions_Elements(false);
        }
        // The request for showing or hiding the columns of Promotion Elements is transmitted from the editor to this form 
        private void promEditor_RequestShowColumns_Elements(System.Object sender, System.EventArgs e)
        {
            // Same as the hide request, but it asks for the columns to be shown.
            ShowColumnsPromotions_Elements(true);
        }

        /// <summary>
        /// Element-column counterpart of ShowColumnsPromotions_TimeBands. It forwards stateToSet to
        /// promEditor.ShowColumns_Elements and returns Ok when promEditor is null. For an
        /// unexpected code it shows errorMessages under the cmdName_PromotionShowColumns_Elements
        /// title and returns the popup's code.
        /// </summary>
        private GigaTouchGlobal.RetCodes ShowColumnsPromotions_Elements(bool stateToSet)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (promEditor != null)
                {
                    retCode = promEditor.ShowColumns_Elements(stateToSet);
                }
            }
            catch (Exception generalException)
            {
                retCode = GigaTouchGlobal.WriteException(generalException);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                case GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown:
                    break;

                default:
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_PromotionShowColumns_Elements"), errorMessages, true);
                    errorMessages = null;
                    break;
            }

            return retCode;
        }
        #endregion

        #region Product
        /// <summary>
        /// The product, category and promotion command handlers only catch exceptions. The worker
        /// methods do all error reporting, and their return codes are dropped because event
        /// handlers return void.
        /// </summary>
        private void cmdAddProduct_Toolbar(System.Object sender, System.EventArgs e)
        {
            try
            {
                AddProduct();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        /// <summary>
        /// Shares AddProduct with the toolbar handler so both entry points add products the same
        /// way.
        /// </summary>
        private void cmdAddProduct_ContextMenu(System.Object sender, System.EventArgs e)
        {
            try
            {
                AddProduct();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        /// <summary>
        /// Delegates creation of a product row to prodEditor.AddProduct. With no product editor,
        /// the method returns Ok and does nothing.
        /// </summary>
        private GigaTouchGlobal.RetCodes AddProduct()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (prodEditor != null)
                {
                    retCode = prodEditor.AddProduct();
                }
            }
            catch (Exception generalException)
            {
                retCode = GigaTouchGlobal.WriteException(generalException);
            }

            // Only Ok and OperationCancelled are silent here. FailButMessageAlreadyShown and every
            // other code fall into the default branch, unlike in the column helpers.
            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                default:
                    // Before the popup, EndWaiting is called. Then a Problem line and a Solution
                    // line derived from the code are appended to whatever errorMessages already
                    // holds. For a code C, the list gains "Problem: RetCodesToString(C)" and
                    // "Solution: RetCodesToSolution(C)" plus a newline, so any earlier lines are
                    // listed first.
                    GigaTouchGlobal.EndWaiting();
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_AddProduct"), errorMessages, true);
                    errorMessages = null;
                    // The popup's result is discarded, so callers always get
                    // FailButMessageAlreadyShown after a reported failure, whichever way the popup
                    // was closed.
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    break;
            }

            return retCode;
        }

        /// <summary>
        /// Edit entry point for the product toolbar. EditProduct resolves the selected row on its
        /// own, so the handler passes nothing.
        /// </summary>
        private void cmdEditProduct_Toolbar(System.Object sender, System.EventArgs e)
        {
            try
            {
                EditProduct();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        private void cmdEditProduct_ContextMenu(System.Object sender, System.EventArgs e)
        {
            try
            {
                EditProduct();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        // The request for the edit of the product definition is transmitted from the editor to this form
        private void prodEditor_RequestEdit(System.Object sender, RequestEditEventArgs e)
        {
            // Only OperationCancelled triggers the removal of a row created by add-new. An Ok edit
            // or any failure code leaves the new row in place. The removal passes true, so
            // RemoveProduct skips its confirmation question.
            if (EditProduct() == GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                if (e.CalledByAddNew)
                {
                    //If accidentally the user has accepted the creation of a new definition (forced by CalledByAddNew), but then refused to edit it, we remove it
                    RemoveProduct(true);
                }
            }
        }

        /// <summary>
        /// Resolves the code of the selected product row and edits it. With no product editor it
        /// returns Ok. If GetSelectedCode fails, that code is returned as is, with no popup at this
        /// level, and the string overload is not called.
        /// </summary>
        private GigaTouchGlobal.RetCodes EditProduct()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            string productCode = "";

            if (prodEditor != null)
            {
                // Get the Code from the selected row
                retCode = prodEditor.GetSelectedCode(out productCode);

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = EditProduct(productCode);
                }
            }

            return retCode;
        }

        /// <summary>
        /// Runs the product edit dialog for pCode and applies the result. Through out flags,
        /// ShowEditProduct reports which parts changed: key code, description id, category,
        /// destination printers, other fields, or a bare Confirm. It also reports newCode. The
        /// flags tell prodEditor.UpdateRow what to refresh.
        /// </summary>
        private GigaTouchGlobal.RetCodes EditProduct(string pCode)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            // Every flag starts false, so if the dialog is skipped or throws, the update block
            // below is never entered.
            bool hasBeenModified = false;
            bool hasBeenConfirmed = false;

            bool editKeyCode = false;
            bool editDescrId = false;
            bool editCategoryCode = false;

            bool destinationPrintersContentChanged = false;
            string newCode = "";

            try
            {
                if (prodEditor != null)
                {
                    // When pCode is empty, the dialog is skipped. retCode stays Ok and every flag
                    // stays false, so the method returns Ok with nothing changed.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && pCode != "")
                    {
                        retCode = GTGlobal.PopupManager.ShowEditProduct(this.ParentForm, isDatabaseGT, pCode, out hasBeenConfirmed, out editDescrId, out editKeyCode, out editCategoryCode, out destinationPrintersContentChanged, out hasBeenModified, out newCode);
                    }
                    // The single | evaluates every flag, and any one true flag is enough. For
                    // example, if the user presses Confirm without touching anything, only
                    // hasBeenConfirmed is true, and UpdateRow still runs.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && (hasBeenModified | hasBeenConfirmed | editKeyCode | editDescrId | editCategoryCode | destinationPrintersContentChanged))
                    {
                        //Note: hasBeenConfirmed is used when a press on "Confirm" happened even if nothing changed. If necessary, the test on Confirm event could be done inside the popup
                        retCode = prodEditor.UpdateRow(pCode, newCode, editKeyCode, editDescrId, editCategoryCode, destinationPrintersContentChanged, hasBeenModified);
                        // After the product row is updated, the category editor and then the
                        // promotion editor are asked to refresh their element rows. Each step runs
                        // only while retCode is Ok, so the first failure skips the rest and goes
                        // to the popup.
                        if (retCode == GigaTouchGlobal.RetCodes.Ok && catEditor != null)
                        {
                            retCode = catEditor.UpdateRowElements();
                        }
                        if (retCode == GigaTouchGlobal.RetCodes.Ok && promEditor != null)
                        {
                            retCode = promEditor.UpdateRowElements();
                        }
                    }
                    // If the dialog returns OperationCancelled with editDescrId set, the row is
                    // still updated. If that update succeeds, the method returns Ok instead of
                    // OperationCancelled, so prodEditor_RequestEdit keeps a newly added row. The
                    // other editors are not refreshed on this path.
                    if (retCode == GigaTouchGlobal.RetCodes.OperationCancelled && (editDescrId))
                    {
                        // newCode falls back to pCode when the dialog left it empty. For example,
                        // pCode "P1" with newCode "" becomes UpdateRow("P1", "P1", ...), so the
                        // row keeps its code.
                        if (newCode == "")
                        {
                            newCode = pCode;
                        }
                        retCode = prodEditor.UpdateRow(pCode, newCode, editKeyCode, editDescrId, editCategoryCode, destinationPrintersContentChanged, hasBeenModified);
                    }
                }
            }
            catch (Exception generalException)
            {
                // An exception from the dialog or from any editor call is converted into a code
                // and reported through the default branch below.
                retCode = GigaTouchGlobal.WriteException(generalException);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                default:
                    GigaTouchGlobal.EndWaiting();
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_EditProduct"), errorMessages, true);
                    errorMessages = null;
                    // Forcing FailButMessageAlreadyShown means prodEditor_RequestEdit never
                    // mistakes a reported failure for a cancel. A failed edit therefore does not
                    // remove a freshly added product.
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    break;
            }

            return retCode;
        }

        /// <summary>
        /// Opens the edit dialog on the default product instead of the selected row.
        /// </summary>
        private void cmdEditProductTemplate_Toolbar(System.Object sender, System.EventArgs e)
        {
            try
            {
                EditProductTemplate();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        private void cmdEditProductTemplate_ContextMenu(System.Object sender, System.EventArgs e)
        {
            try
            {
                EditProductTemplate();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        /// <summary>
        /// Edits the default product. Its code comes from the local database when isDatabaseGT is
        /// set and from the current package otherwise. This matches the isDatabaseGT value that
        /// EditProduct passes to ShowEditProduct.
        /// </summary>
        private GigaTouchGlobal.RetCodes EditProductTemplate()
        {
            //Template is empty code
            if(isDatabaseGT)
                return EditProduct(GigaTouchGlobal.LocalDatabase.Database.Products.DefaultProduct.Code);
            else
                return EditProduct(GigaTouchGlobal.CurrentPackage.Database.Products.DefaultProduct.Code);
        }

        /// <summary>
        /// User-triggered removal passes false. In this file, only prodEditor_RequestEdit passes
        /// true.
        /// </summary>
        private void cmdRemoveProduct_Toolbar(System.Object sender, System.EventArgs e)
        {
            try
            {
                RemoveProduct(false);
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        private void cmdRemoveProduct_ContextMenu(System.Object sender, System.EventArgs e)
        {
            try
            {
                RemoveProduct(false);
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        /// <summary>
        /// Removes the selected product through prodEditor. The editor reports, through out flags,
        /// whether the product was also dropped from category or promotion element lists. Each
        /// affected side is then marked edited and its editor refreshed.
        /// </summary>
        private GigaTouchGlobal.RetCodes RemoveProduct(bool pSkipQuestion)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            bool removedElementsFromCategory = false;
            bool removedElementsFromPromotion = false;

            try
            {
                if (prodEditor != null)
                {
                    retCode = prodEditor.RemoveProduct(pSkipQuestion, out removedElementsFromCategory, out removedElementsFromPromotion);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // A category-side change is flagged on the local database in GT mode and
                        // on the package's CategorySettings otherwise. Either way, the category
                        // editor then refreshes its element rows.
                        if (removedElementsFromCategory)
                        {
                            if (isDatabaseGT)
                                GigaTouchGlobal.LocalDatabase.Edited = true;
                            else
                                GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.CategorySettings);
                            if (retCode == GigaTouchGlobal.RetCodes.Ok && catEditor != null)
                            {
                                retCode = catEditor.UpdateRowElements();
                            }
                        }
                    }
                    // This check sits outside the first if but still requires Ok. A cancelled or
                    // failed removal, or a failed category refresh, therefore skips the promotion
                    // update.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (removedElementsFromPromotion)
                        {
                            // The promotion side always marks the current package's
                            // PromotionSettings, whatever the value of isDatabaseGT.
                            GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.PromotionSettings);
                            if (retCode == GigaTouchGlobal.RetCodes.Ok && promEditor != null)
                            {
                                retCode = promEditor.UpdateRowElements();
                            }
                        }
                    }
                }
            }
            catch (Exception generalException)
            {
                // An exception during removal or either refresh is converted into a code and
                // reported under the cmdName_RemoveProduct title.
                retCode = GigaTouchGlobal.WriteException(generalException);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                default:
                    GigaTouchGlobal.EndWaiting();
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_RemoveProduct"), errorMessages, true);
                    errorMessages = null;
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    break;
            }

            return retCode;
        }

        private void cmdSortProduct_Toolbar(System.Object sender, System.EventArgs e)
        {
            try
            {
                SortProduct(false);
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        private void cmdSortProduct_ContextMenu(System.Object sender, System.EventArgs e)
        {
            try
            {
                SortProduct(false);
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        private GigaTouchGlobal.RetCodes SortProduct(bool pSkipQuestion)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (prodEditor != null)
                {
                }
            }
            catch (Exception generalException)
            {
                retCode = GigaTouchGlobal.WriteException(generalException);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                default:
                    GigaTouchGlobal.EndWaiting();
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SortProducts"), errorMessages, true);
                    errorMessages = null;
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    break;
            }

            return retCode;
        }
        #endregion

        #region Category
        /// <summary>
        /// The category commands follow the same split between handler and worker as the product
        /// commands.
        /// </summary>
        private void cmdAddCategory_Toolbar(System.Object sender, System.EventArgs e)
        {
            try
            {
                AddCategory();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        private void cmdAddCategory_ContextMenu(System.Object sender, System.EventArgs e)
        {
            try
            {
                AddCategory();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        /// <summary>
        /// Delegates to catEditor.AddCategory. A null editor means Ok and no action. Failures are
        /// reported as in AddProduct, under the cmdName_AddCategory title.
        /// </summary>
        private GigaTouchGlobal.RetCodes AddCategory()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (catEditor != null)
                {
                    retCode = catEditor.AddCategory();
                }
            }
            catch (Exception generalException)
            {
                retCode = GigaTouchGlobal.WriteException(generalException);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                default:
                    GigaTouchGlobal.EndWaiting();
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_AddCategory"), errorMessages, true);
                    errorMessages = null;
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    break;
            }

            return retCode;
        }

        private void cmdEditCategory_Toolbar(System.Object sender, System.EventArgs e)
        {
            try
            {
                EditCategory();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        private void cmdEditCategory_ContextMenu(System.Object sender, System.EventArgs e)
        {
            try
            {
                EditCategory();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        // The request for the edit of the category definition is transmitted from the editor to this form
        private void catEditor_RequestEdit(System.Object sender, RequestEditEventArgs e)
        {
            // Same rule as prodEditor_RequestEdit. Only an OperationCancelled result from
            // EditCategory removes a category created by add-new, and that removal skips the
            // question.
            if (EditCategory() == GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                if (e.CalledByAddNew)
                {
                    //If accidentally the user has accepted the creation of a new definition (forced by CalledByAddNew), but then refused to edit it, we remove it
                    RemoveCategory(true);
                }
            }
        }

        /// <summary>
        /// Same selection step as the product version. With no editor it returns Ok, and a failed
        /// GetSelectedCode is returned without a popup.
        /// </summary>
        private GigaTouchGlobal.RetCodes EditCategory()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            string code = "";

            if (catEditor != null)
            {
                // Get the Code from the selected row
                retCode = catEditor.GetSelectedCode(out code);

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = EditCategory(code);
                }
            }

            return retCode;
        }

        /// <summary>
        /// The category dialog reports only three flags: modified, description id and key code. It
        /// has no separate Confirm flag, so UpdateRow runs only when one of those three is true.
        /// </summary>
        private GigaTouchGlobal.RetCodes EditCategory(string pCode)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            bool hasBeenModified = false;

            bool editKeyCode = false;
            bool editDescrId = false;

            string newCode = "";

            try
            {
                if (catEditor != null)
                {
                    // When pCode is empty, the dialog is skipped and the method returns Ok without
                    // touching any row.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && pCode != "")
                    {
                        retCode = GTGlobal.PopupManager.ShowEditCategory(this.ParentForm, isDatabaseGT, pCode, out hasBeenModified, out editDescrId, out editKeyCode, out newCode);
                    }
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && (hasBeenModified | editKeyCode | editDescrId))
                    {
                        retCode = catEditor.UpdateRow(pCode, newCode, editKeyCode, editDescrId);
                        // After the category row changes, the promotion editor and then the
                        // product editor refresh their element rows. This is the reverse of the
                        // order used by EditProduct, and each step needs Ok from the step before.
                        if (retCode == GigaTouchGlobal.RetCodes.Ok && promEditor != null)
                        {
                            retCode = promEditor.UpdateRowElements();
                        }
                        if (retCode == GigaTouchGlobal.RetCodes.Ok && prodEditor != null)
                        {
                            retCode = prodEditor.UpdateRowElements();
                        }
                    }
                    // Cancelling with editDescrId set still updates the row, with newCode falling
                    // back to pCode. If that update succeeds, the result becomes Ok, so
                    // catEditor_RequestEdit keeps a newly added category.
                    if (retCode == GigaTouchGlobal.RetCodes.OperationCancelled && (editDescrId))
                    {
                        if (newCode == "")
                        {
                            newCode = pCode;
                        }
                        retCode = catEditor.UpdateRow(pCode, newCode, editKeyCode, editDescrId);
                    }
                }
            }
            catch (Exception generalException)
            {
                retCode = GigaTouchGlobal.WriteException(generalException);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                default:
                    GigaTouchGlobal.EndWaiting();
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_EditCategory"), errorMessages, true);
                    // Clearing the shared list and forcing FailButMessageAlreadyShown lets
                    // catEditor_RequestEdit tell a reported failure from a user cancel.
                    errorMessages = null;
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    break;
            }

            return retCode;
        }

        private void cmdEditCategoryTemplate_Toolbar(System.Object sender, System.EventArgs e)
        {
            try
            {
                EditCategoryTemplate();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        private void cmdEditCategoryTemplate_ContextMenu(System.Object sender, System.EventArgs e)
        {
            try
            {
                EditCategoryTemplate();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        /// <summary>
        /// Edits the default category, identified by CodeGT rather than Code. It is taken from the
        /// local database or from the package, depending on isDatabaseGT.
        /// </summary>
        private GigaTouchGlobal.RetCodes EditCategoryTemplate()
        {
            //Template is empty code
            if (isDatabaseGT)
                return EditCategory(GigaTouchGlobal.LocalDatabase.Database.Categories.DefaultCategory.CodeGT);
            else
                return EditCategory(GigaTouchGlobal.CurrentPackage.Database.Categories.DefaultCategory.CodeGT);
        }

        /// <summary>
        /// Passes false; only catEditor_RequestEdit calls RemoveCategory with true.
        /// </summary>
        private void cmdRemoveCategory_Toolbar(System.Object sender, System.EventArgs e)
        {
            try
            {
                RemoveCategory(false);
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        private void cmdRemoveCategory_ContextMenu(System.Object sender, System.EventArgs e)
        {
            try
            {
                RemoveCategory(false);
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        /// <summary>
        /// Removes the selected category through catEditor, which reports whether promotion
        /// elements were dropped as well. The product editor is refreshed after every successful
        /// removal, even when no promotion element was touched.
        /// </summary>
        private GigaTouchGlobal.RetCodes RemoveCategory(bool pSkipQuestion)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            bool removedElementsFromPromotion = false;

            try
            {
                if (catEditor != null)
                {
                    retCode = catEditor.RemoveCategory(pSkipQuestion, out removedElementsFromPromotion);
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        if (removedElementsFromPromotion)
                        {
                            // Removed promotion elements mark the current package's
                            // PromotionSettings as edited before promEditor refreshes its rows.
                            GigaTouchGlobal.CurrentPackage.SetEdited(GigaTouchGlobal.PackageContentType.PromotionSettings);
                            if (retCode == GigaTouchGlobal.RetCodes.Ok && promEditor != null)
                            {
                                retCode = promEditor.UpdateRowElements();
                            }
                        }
                    }
                    // This refresh runs only while retCode is still Ok. A cancelled removal
                    // (OperationCancelled) or a failed promotion refresh therefore skips it.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && prodEditor != null)
                    {
                        retCode = prodEditor.UpdateRowElements();
                    }
                }
            }
            catch (Exception generalException)
            {
                retCode = GigaTouchGlobal.WriteException(generalException);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                default:
                    GigaTouchGlobal.EndWaiting();
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_RemoveCategory"), errorMessages, true);
                    errorMessages = null;
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    break;
            }

            return retCode;
        }

        private void cmdSortCategory_Toolbar(System.Object sender, System.EventArgs e)
        {
            try
            {
                SortCategory(false);
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        private void cmdSortCategory_ContextMenu(System.Object sender, System.EventArgs e)
        {
            try
            {
                SortCategory(false);
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        private GigaTouchGlobal.RetCodes SortCategory(bool pSkipQuestion)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (catEditor != null)
                {
                }
            }
            catch (Exception generalException)
            {
                retCode = GigaTouchGlobal.WriteException(generalException);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                default:
                    GigaTouchGlobal.EndWaiting();
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_SortCategories"), errorMessages, true);
                    errorMessages = null;
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    break;
            }

            return retCode;
        }
        #endregion

        #region Promotion
        /// <summary>
        /// The promotion commands repeat the same pattern of handler plus worker.
        /// </summary>
        private void cmdAddPromotion_Toolbar(System.Object sender, System.EventArgs e)
        {
            try
            {
                AddPromotion();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        private void cmdAddPromotion_ContextMenu(System.Object sender, System.EventArgs e)
        {
            try
            {
                AddPromotion();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        /// <summary>
        /// Delegates to promEditor.AddPromotion. A null editor means Ok, and other codes are
        /// reported under the cmdName_AddPromotion title.
        /// </summary>
        private GigaTouchGlobal.RetCodes AddPromotion()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            try
            {
                if (promEditor != null)
                {
                    retCode = promEditor.AddPromotion();
                }
            }
            catch (Exception generalException)
            {
                retCode = GigaTouchGlobal.WriteException(generalException);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                default:
                    GigaTouchGlobal.EndWaiting();
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_AddPromotion"), errorMessages, true);
                    errorMessages = null;
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    break;
            }

            return retCode;
        }

        private void cmdEditPromotion_Toolbar(System.Object sender, System.EventArgs e)
        {
            try
            {
                EditPromotion();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        private void cmdEditPromotion_ContextMenu(System.Object sender, System.EventArgs e)
        {
            try
            {
                EditPromotion();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        // The request for the edit of the promotion definition is transmitted from the editor to this form
        private void promEditor_RequestEdit(System.Object sender, RequestEditEventArgs e)
        {
            // Same rule as for products and categories. Only OperationCancelled removes a
            // promotion created by add-new, and that removal skips the question.
            if (EditPromotion() == GigaTouchGlobal.RetCodes.OperationCancelled)
            {
                if (e.CalledByAddNew)
                {
                    //If accidentally the user has accepted the creation of a new definition (forced by CalledByAddNew), but then refused to edit it, we remove it
                    RemovePromotion(true);
                }
            }
        }

        /// <summary>
        /// Resolves the selected promotion's code. With no editor it returns Ok, and a failed
        /// GetSelectedCode is returned unchanged without a popup.
        /// </summary>
        private GigaTouchGlobal.RetCodes EditPromotion()
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            string code = "";

            if (promEditor != null)
            {
                // Get the Code from the selected row
                retCode = promEditor.GetSelectedCode(out code);

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    retCode = EditPromotion(code);
                }
            }

            return retCode;
        }

        /// <summary>
        /// The promotion dialog adds flags for type and parameters and for the element list,
        /// besides the key code, description id, modified and Confirm flags. Unlike the product and
        /// category edits, no other editor is refreshed afterwards.
        /// </summary>
        private GigaTouchGlobal.RetCodes EditPromotion(string pCode)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;

            bool hasBeenModified = false;
            bool hasBeenConfirmed = false;

            bool editKeyCode = false;
            bool editDescrId = false;
            bool editTypeAndParams = false;
            bool editElements = false;

            string newCode = "";

            try
            {
                if (promEditor != null)
                {
                    // ShowEditPromotion takes no isDatabaseGT argument, unlike the product and
                    // category dialogs. An empty pCode skips the dialog and returns Ok.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && pCode != "")
                    {
                        retCode = GTGlobal.PopupManager.ShowEditPromotion(this.ParentForm, pCode, out hasBeenConfirmed, out editDescrId, out editKeyCode, out editTypeAndParams, out hasBeenModified, out editElements, out newCode);
                    }
                    // Any single true flag triggers UpdateRow. A bare Confirm press counts,
                    // through hasBeenConfirmed.
                    if (retCode == GigaTouchGlobal.RetCodes.Ok && (hasBeenModified | hasBeenConfirmed | editKeyCode | editDescrId | editTypeAndParams | editElements))
                    {
                        //Note: hasBeenConfirmed is used when a press on "Confirm" happened even if nothing changed. If necessary, the test on Confirm event could be done inside the popup
                        retCode = promEditor.UpdateRow(pCode, newCode, editKeyCode, editDescrId, editTypeAndParams, hasBeenModified, editElements);
                    }
                    // On cancel with editDescrId set, the row is still updated, with newCode
                    // falling back to pCode when empty. A successful update turns the result into
                    // Ok, so promEditor_RequestEdit keeps the new row.
                    if (retCode == GigaTouchGlobal.RetCodes.OperationCancelled && (editDescrId))
                    {
                        if (newCode == "")
                        {
                            newCode = pCode;
                        }
                        retCode = promEditor.UpdateRow(pCode, newCode, editKeyCode, editDescrId, editTypeAndParams, hasBeenModified, editElements);
                    }
                }
            }
            catch (Exception generalException)
            {
                retCode = GigaTouchGlobal.WriteException(generalException);
            }

            switch (retCode)
            {
                case GigaTouchGlobal.RetCodes.Ok:
                    break;

                case GigaTouchGlobal.RetCodes.OperationCancelled:
                    break;

                default:
                    GigaTouchGlobal.EndWaiting();
                    if (errorMessages == null)
                    {
                        errorMessages = new List<string>();
                    }
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(retCode));
                    errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(retCode) + Environment.NewLine);
                    retCode = GTGlobal.PopupManager.ShowMessagePopup(this, LocalizationManager.GetString("cmdName_EditPromotion"), errorMessages, true);
                    errorMessages = null;
                    // Forcing FailButMessageAlreadyShown keeps promEditor_RequestEdit from
                    // removing a new promotion after a reported failure.
                    retCode = GigaTouchGlobal.RetCodes.FailButMessageAlreadyShown;
                    break;
            }

            return retCode;
        }

        private void cmdEditPromotionTemplate_Toolbar(System.Object sender, System.EventArgs e)
        {
            try
            {
                EditPromotionTemplate();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        private void cmdEditPromotionTemplate_ContextMenu(System.Object sender, System.EventArgs e)
        {
            try
            {
                EditPromotionTemplate();
            }
            catch (Exception generalException)
            {
                GigaTouchGlobal.WriteException(generalException);
            }
        }

        /// <summary>
        /// Always takes the default promotion from the current package, with no isDatabaseGT
        /// branch.
        /// </summary>
        private GigaTouchGlobal.RetCodes EditPromotionTemplate()
        {
            //Template is empty code
            return EditPromotion(GigaTouchGlobal.CurrentPackage.Database.Promotions.DefaultPromotion.Code);
        }
        #endregion
    }
}
