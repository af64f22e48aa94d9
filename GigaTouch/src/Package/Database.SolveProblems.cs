/*
 * Applies automatic fixes to the products, categories, promotions and planograms of a Database,
 * driven by a list of DatabaseIssue entries; CheckDatabaseProblems builds that list first when
 * none is given. For each issue whose Action is RemoveFaultyDetail, the method finds the element
 * by ElementCode. Then, by Status, it turns a flag back on, removes the element, or removes
 * references to DetailCode from it. It writes a localized ActionResult on the issue and marks both
 * the matching XML object and the structure module of that subtype as edited. Issues with other
 * actions, content types or statuses are left unchanged, and only the planogram branch sets
 * pPlanogramEdited.
 */
using GigaTouch.XmlConversion;
using GigaTouch.XmlConversion.Planogram;
using GigaTouch.XmlConversion.Products;
using GigaTouch.XmlConversion.Categories;
using GigaTouch.XmlConversion.Promotions;
using VallaNexEnums;
using System;
using System.Collections.Generic;

namespace GigaTouch.Package
{
    public partial class Database
    {
        #region run-time
            /// <summary>
            /// SolveDatabaseProblems
            /// </summary>
            /// <param name="pPlanogramEdited"></param>
            /// <param name="pIssues"></param>
            /// <returns>RetCodes</returns>
            public GigaTouchGlobal.RetCodes SolveDatabaseProblems(out bool pPlanogramEdited, ref List<DatabaseIssue> pIssues)
            {
                // Stays Ok unless CheckDatabaseProblems fails or an exception is caught.
                GigaTouchGlobal.RetCodes toReturn = GigaTouchGlobal.RetCodes.Ok;
                int tempIndex = -1;
                // Assigned first because an out parameter must be set on every path, including the
                // catch.
                pPlanogramEdited = false;

                try
                {
                    // With no list given, the checks run here and fill pIssues through the ref
                    // parameter. The caller gets back the list that was used, with its
                    // ActionResult values.
                    if (pIssues == null)
                    {
                        toReturn = CheckDatabaseProblems(out pIssues);
                    }
                    // Reached only after CheckDatabaseProblems fails. pIssues is cleared so that
                    // no fix runs, and the caller receives null together with the error code.
                    if (toReturn != GigaTouchGlobal.RetCodes.Ok)
                    {
                        pIssues = null;
                    }

                    if (pIssues != null)
                    {
                        // Issues are handled in list order, and each looks up its element again by
                        // code. An issue whose element an earlier issue already removed gets -1
                        // and is skipped without an ActionResult.
                        for (int i = 0; i < pIssues.Count; i++)
                        {

                            switch (pIssues[i].Action)
                            {
                                // NoRetry, and any action other than RemoveFaultyDetail, change
                                // nothing. No ActionResult is written for them.
                                case GigaTouchGlobal.DatabaseElementSolution.NoRetry:
                                    {
                                        //DO NOTHING
                                        break;
                                    }
                                case GigaTouchGlobal.DatabaseElementSolution.RemoveFaultyDetail:
                                    {
                                        switch (pIssues[i].Type)
                                        {
                                            case GigaTouchGlobal.PackageContentType.ProductSettings:
                                                {
                                                    // -1 means no product has this code, and the issue
                                                    // is then left untouched. Statuses not listed below
                                                    // are left untouched too.
                                                    tempIndex = GetProductIndex(pIssues[i].ElementCode);
                                                    if (tempIndex != -1)
                                                    {
                                                        switch (pIssues[i].Status)
                                                        {
                                                            // Clears the Obsolete flag and keeps the product.
                                                            case GigaTouchGlobal.DatabaseElementStatus.Inactive_Product_Obsolete:
                                                                {
                                                                    Products.Products[tempIndex].Obsolete = false;
                                                                    // Every fixed issue gets a localized text in
                                                                    // ActionResult. Issues that are not fixed keep
                                                                    // whatever ActionResult they already had.
                                                                    pIssues[i].ActionResult = GigaTouch.Localization.LocalizationManager.GetString("Changed_Flag");
                                                                    // Two flags are set: the products XML object and the
                                                                    // ProductsSettings module in structure each record
                                                                    // the change.
                                                                    productsXml.SetEdited(true);
                                                                    structure.GetModule(MMIModuleSubtype.ProductsSettings).Edited = true;
                                                                    break;
                                                                }
                                                            case GigaTouchGlobal.DatabaseElementStatus.Inactive_Product_ReadOnly:
                                                                {
                                                                    //NOT MANAGED: Acquisition and Post-processing of the file is not managed by GigaTouch
                                                                    break;
                                                                }
                                                            // These errors and warnings remove the whole product
                                                            // instead of editing it.
                                                            case GigaTouchGlobal.DatabaseElementStatus.Error_Product_NoLinks:
                                                            case GigaTouchGlobal.DatabaseElementStatus.Error_Product_NoDescription1:
                                                            case GigaTouchGlobal.DatabaseElementStatus.Error_Product_BadCode:
                                                            case GigaTouchGlobal.DatabaseElementStatus.Warning_Product_NoLinks:
                                                            case GigaTouchGlobal.DatabaseElementStatus.Warning_Product_OnlyDefaultLinks:
                                                                {
                                                                    // RemoveAt shifts every later product down by one.
                                                                    // This is why each issue looks up its index again
                                                                    // instead of reusing tempIndex.
                                                                    Products.Products.RemoveAt(tempIndex);
                                                                    pIssues[i].ActionResult = GigaTouch.Localization.LocalizationManager.GetString("Removed_Prod");
                                                                    productsXml.SetEdited(true);
                                                                    structure.GetModule(MMIModuleSubtype.ProductsSettings).Edited = true;
                                                                    break;
                                                                }
                                                        }
                                                    }
                                                    break;
                                                }
                                            case GigaTouchGlobal.PackageContentType.CategorySettings:
                                                {
                                                    // Looks up the category by code; -1 means no
                                                    // category has this code, and the issue is skipped.
                                                    tempIndex = GetCategoryIndex(pIssues[i].ElementCode);
                                                    if (tempIndex != -1)
                                                    {
                                                        switch (pIssues[i].Status)
                                                        {
                                                            // Makes the category visible again.
                                                            case GigaTouchGlobal.DatabaseElementStatus.Inactive_Category_NotVisible:
                                                                {
                                                                    Categories.Categories[tempIndex].Visible = true;
                                                                    pIssues[i].ActionResult = GigaTouch.Localization.LocalizationManager.GetString("Changed_Flag");
                                                                    categoriesXml.SetEdited(true);
                                                                    structure.GetModule(MMIModuleSubtype.CategoriesSettings).Edited = true;
                                                                    break;
                                                                }
                                                            case GigaTouchGlobal.DatabaseElementStatus.Inactive_Category_ReadOnly:
                                                                {
                                                                    //NOT MANAGED: Acquisition and Post-processing of the file is not managed by GigaTouch
                                                                    break;
                                                                }
                                                            // These statuses remove the whole category and mark
                                                            // CategoriesSettings as edited.
                                                            case GigaTouchGlobal.DatabaseElementStatus.Error_Category_BadCode:
                                                            case GigaTouchGlobal.DatabaseElementStatus.Error_Category_NoName:
                                                            case GigaTouchGlobal.DatabaseElementStatus.Warning_Category_NoLinks:
                                                            case GigaTouchGlobal.DatabaseElementStatus.Warning_Category_OnlyDefaultLinks:
                                                                {
                                                                    Categories.Categories.RemoveAt(tempIndex);
                                                                    pIssues[i].ActionResult = GigaTouch.Localization.LocalizationManager.GetString("Removed_Cat");
                                                                    categoriesXml.SetEdited(true);
                                                                    structure.GetModule(MMIModuleSubtype.CategoriesSettings).Edited = true;
                                                                    break;
                                                                }
                                                            // Removes from this category only the links whose
                                                            // Code equals DetailCode, and the category itself
                                                            // stays. ActionResult and the edited flags are set
                                                            // even when Links is null or no link matched.
                                                            case GigaTouchGlobal.DatabaseElementStatus.Error_Category_BadProdReference:
                                                                {
                                                                    if (Categories.Categories[tempIndex].Links != null)
                                                                    {
                                                                        for (int j = 0; j < Categories.Categories[tempIndex].Links.Count; j++)
                                                                        {
                                                                            if (Categories.Categories[tempIndex].Links[j].Code == pIssues[i].DetailCode)
                                                                            {
                                                                                Categories.Categories[tempIndex].Links.RemoveAt(j);
                                                                            }
                                                                        }
                                                                    }
                                                                    pIssues[i].ActionResult = GigaTouch.Localization.LocalizationManager.GetString("Removed_CatProd");
                                                                    categoriesXml.SetEdited(true);
                                                                    structure.GetModule(MMIModuleSubtype.CategoriesSettings).Edited = true;
                                                                    break;
                                                                }
                                                        }
                                                    }
                                                    break;
                                                }
                                            case GigaTouchGlobal.PackageContentType.PromotionSettings:
                                                {
                                                    // Looks up the promotion by code; -1 means no
                                                    // promotion has this code, and the issue is skipped.
                                                    tempIndex = GetPromotionIndex(pIssues[i].ElementCode);
                                                    if (tempIndex != -1)
                                                    {
                                                        switch (pIssues[i].Status)
                                                        {
                                                            // Re-enables the promotion.
                                                            case GigaTouchGlobal.DatabaseElementStatus.Inactive_Promotion_NotEnabled:
                                                                {
                                                                    Promotions.Promotions[tempIndex].Enabled = true;
                                                                    pIssues[i].ActionResult = GigaTouch.Localization.LocalizationManager.GetString("Changed_Flag");
                                                                    promotionsXml.SetEdited(true);
                                                                    structure.GetModule(MMIModuleSubtype.PromotionsSettings).Edited = true;
                                                                    break;
                                                                }
                                                            case GigaTouchGlobal.DatabaseElementStatus.Inactive_Promotion_ReadOnly:
                                                                {
                                                                    //NOT MANAGED: Acquisition and Post-processing of the file is not managed by GigaTouch
                                                                    break;
                                                                }
                                                            // Sets TimeBandA to 0; the other time bands are not
                                                            // touched.
                                                            case GigaTouchGlobal.DatabaseElementStatus.Inactive_Promotion_NoTimeBands:
                                                                {
                                                                    Promotions.Promotions[tempIndex].TimeBandA = 0;
                                                                    pIssues[i].ActionResult = GigaTouch.Localization.LocalizationManager.GetString("Changed_TimeBand");
                                                                    promotionsXml.SetEdited(true);
                                                                    structure.GetModule(MMIModuleSubtype.PromotionsSettings).Edited = true;
                                                                    break;
                                                                }
                                                            // These statuses remove the whole promotion.
                                                            case GigaTouchGlobal.DatabaseElementStatus.Error_Promotion_BadCode:
                                                            case GigaTouchGlobal.DatabaseElementStatus.Warning_Promotion_NoElements:
                                                            case GigaTouchGlobal.DatabaseElementStatus.Warning_Promotion_OnlyDefaultElements:
                                                                {
                                                                    Promotions.Promotions.RemoveAt(tempIndex);
                                                                    pIssues[i].ActionResult = GigaTouch.Localization.LocalizationManager.GetString("Removed_Prom");
                                                                    promotionsXml.SetEdited(true);
                                                                    structure.GetModule(MMIModuleSubtype.PromotionsSettings).Edited = true;
                                                                    break;
                                                                }
                                                            // Removes an element with this code only when its
                                                            // ElementType is C, so a product element that shares
                                                            // the code stays.
                                                            case GigaTouchGlobal.DatabaseElementStatus.Error_Promotion_BadCatReference:
                                                                {
                                                                    if (Promotions.Promotions[tempIndex].Elements != null)
                                                                    {
                                                                        for (int j = 0; j < Promotions.Promotions[tempIndex].Elements.Count; j++)
                                                                        {
                                                                            if (Promotions.Promotions[tempIndex].Elements[j].Code == pIssues[i].DetailCode && Promotions.Promotions[tempIndex].Elements[j].ElementType == GigaTouchGlobal.PromotionElementType.C)
                                                                            {
                                                                                Promotions.Promotions[tempIndex].Elements.RemoveAt(j);
                                                                            }
                                                                        }
                                                                    }
                                                                    pIssues[i].ActionResult = GigaTouch.Localization.LocalizationManager.GetString("Removed_PromCat");
                                                                    promotionsXml.SetEdited(true);
                                                                    structure.GetModule(MMIModuleSubtype.PromotionsSettings).Edited = true;
                                                                    break;
                                                                }
                                                            // Works like the category case, but only elements of
                                                            // ElementType P with this code are removed.
                                                            case GigaTouchGlobal.DatabaseElementStatus.Error_Promotion_BadProdReference:
                                                                {
                                                                    if (Promotions.Promotions[tempIndex].Elements != null)
                                                                    {
                                                                        for (int j = 0; j < Promotions.Promotions[tempIndex].Elements.Count; j++)
                                                                        {
                                                                            if (Promotions.Promotions[tempIndex].Elements[j].Code == pIssues[i].DetailCode && Promotions.Promotions[tempIndex].Elements[j].ElementType == GigaTouchGlobal.PromotionElementType.P)
                                                                            {
                                                                                Promotions.Promotions[tempIndex].Elements.RemoveAt(j);
                                                                            }
                                                                        }
                                                                    }
                                                                    pIssues[i].ActionResult = GigaTouch.Localization.LocalizationManager.GetString("Removed_PromProd");
                                                                    promotionsXml.SetEdited(true);
                                                                    structure.GetModule(MMIModuleSubtype.PromotionsSettings).Edited = true;
                                                                    break;
                                                                }
                                                        }
                                                    }
                                                    break;
                                                }
                                            case GigaTouchGlobal.PackageContentType.Planograms:
                                                {
                                                    // Planograms are looked up by code in PlanogramsXml,
                                                    // and the fix edits that XML object's Planogram
                                                    // directly.
                                                    tempIndex = GetPlanogramIndex(pIssues[i].ElementCode);
                                                    if (tempIndex != -1)
                                                    {
                                                        switch (pIssues[i].Status)
                                                        {
                                                            // Matching positions are emptied, not removed: their
                                                            // ProductCode becomes an empty string, so the
                                                            // planogram keeps its number of positions.
                                                            case GigaTouchGlobal.DatabaseElementStatus.Error_Planogram_BadProdReference:
                                                                {
                                                                    if (PlanogramsXml[tempIndex].Planogram.Positions != null)
                                                                    {
                                                                        for (int j = 0; j < PlanogramsXml[tempIndex].Planogram.Positions.Count; j++)
                                                                        {
                                                                            if (PlanogramsXml[tempIndex].Planogram.Positions[j].ProductCode == pIssues[i].DetailCode)
                                                                            {
                                                                                PlanogramsXml[tempIndex].Planogram.Positions[j].ProductCode = "";
                                                                            }
                                                                        }
                                                                    }
                                                                    pIssues[i].ActionResult = GigaTouch.Localization.LocalizationManager.GetString("Removed_PlanProd");
                                                                    // Only the planogram at tempIndex is marked edited,
                                                                    // along with the PlanogramsArchive module.
                                                                    // pPlanogramEdited tells the caller that a planogram
                                                                    // changed.
                                                                    planogramsXml[tempIndex].SetEdited(true);
                                                                    structure.GetModule(MMIModuleSubtype.PlanogramsArchive).Edited = true;
                                                                    pPlanogramEdited = true;
                                                                    break;
                                                                }
                                                        }
                                                    }
                                                    break;
                                                }
                                        }
                                        break;
                                    }
                            }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Any exception ends the processing, even one raised partway through the list.
                    // Fixes already applied stay in place, and the value WriteException returns
                    // becomes the result.
                    toReturn = GigaTouchGlobal.WriteException(ex);
                }
                return toReturn;
            }
        #endregion
    }
}
