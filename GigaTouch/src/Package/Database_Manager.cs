/*
 * Deletes and creates complete product, category and promotion records, each spread over parallel
 * collections (main list, messages, pictures, prices, price lines) where an entry's id is the
 * record id plus its block's first id. Multi-step methods chain calls through a RetCodes value, so
 * the first non-Ok result skips the remaining steps. Afterwards they mark the touched XML holders
 * as edited. Product and category removal also strip links to the removed code from categories and
 * promotions, and return picture file names for the caller to delete from composite files. Time
 * band maintenance keeps bands 0 to 9 present and drops unused ones.
 */
using GigaTouch.GTGlobal;
using GigaTouch.XmlConversion;
using GigaTouch.XmlConversion.Categories;
using GigaTouch.XmlConversion.Promotions;
using GigaTouch.XmlConversion.Products;
using static GigaTouch.GigaTouchGlobal;
using System;
using System.Collections.Generic;

namespace GigaTouch.Package
{
    public partial class Database
    {
        #region Remove products

        /// <summary>
        /// Remove all descriptions for one product code.
        /// </summary>
        /// <param name="pTargetId">Product Id to admit.</param>
        /// <param name="pSelectionsToEliminate">List with the full names of the selection pictures for the eliminated products. For composite files.</param>
        /// <param name="pInfoToEliminate">List with the full names of the information pictures for the eliminated products. For composite files.</param>
        /// <param name="pCategoriesEdited">Flag to return if the categories file has been edited because of product links.</param>
        /// <param name="pPromotionsEdited">Flag to return if the promotions file has been edited because of elements eliminated.</param>
        /// <returns>Operation result.</returns>
        public RetCodes RemoveFullProduct(int pTargetId, out List<string> pSelectionsToEliminate,
                                      out List<string> pInfoToEliminate, out bool pCategoriesEdited, out bool pPromotionsEdited)
        {
            // The out parameters get defaults first because C# requires them assigned on every
            // path, including the catch; callers see null lists and false flags whenever the
            // method fails before reaching the steps that fill them.
            RetCodes tRet = RetCodes.Ok;
            // Holds the product code, read before RemoveProduct runs; it is the key the link
            // cleanup further down matches category links and promotion elements against.
            string tCode = "";
            pSelectionsToEliminate = null;
            pInfoToEliminate = null;
            pCategoriesEdited = false;
            pPromotionsEdited = false;
            uint tLinksFound = 0;

            // Any exception, for example from a null collection, becomes a return code through
            // WriteException; steps completed before the throw are not undone.
            try
            {
                // A target id of -1 means no product and is answered with ProductLimitReached
                // without touching any collection.
                if (pTargetId != -1)
                {
                    //Get code
                    tCode = GetProduct(pTargetId).Code;
                    //Remove element for Product
                    tRet = Products.RemoveProduct(pTargetId);
                    //Remove name
                    if (tRet == RetCodes.Ok) tRet = MessagesProd.RemoveMessage(pTargetId + Products.NamesFirstId);
                    //Remove description 1
                    if (tRet == RetCodes.Ok) tRet = MessagesProd.RemoveMessage(pTargetId + Products.Descriptions1FirstId);
                    //Remove description 2
                    if (tRet == RetCodes.Ok) tRet = MessagesProd.RemoveMessage(pTargetId + Products.Descriptions2FirstId);

                    //Remove selection image
                    if (tRet == RetCodes.Ok)
                    {
                        // The picture file names are collected before the RemovePicture calls
                        // below drop those entries, so the caller still learns which files to
                        // delete. Each list holds one name, and stays null if an earlier step
                        // failed.
                        pSelectionsToEliminate = new List<string>();
                        // Example: with target 5 and a selection picture block starting at 300,
                        // the definition read is the one with id 305.
                        pSelectionsToEliminate.Add(GetPictureDefinition(pTargetId + Products.SelectionPicturesFirstId).FullFileName);
                    }
                    //Remove info image
                    if (tRet == RetCodes.Ok)
                    {
                        pInfoToEliminate = new List<string>();
                        pInfoToEliminate.Add(GetPictureDefinition(pTargetId + Products.InfoPicturesFirstId).FullFileName);
                    }

                    //Remove selection image
                    if (tRet == RetCodes.Ok) tRet = PicturesProd.RemovePicture(pTargetId + Products.SelectionPicturesFirstId);
                    //Remove info image
                    if (tRet == RetCodes.Ok) tRet = PicturesProd.RemovePicture(pTargetId + Products.InfoPicturesFirstId);
                    //Remove price
                    if (tRet == RetCodes.Ok) tRet = PricesProd.RemovePrice(pTargetId + Products.Prices1FirstId);
                    //Remove price
                    if (tRet == RetCodes.Ok) tRet = PricesProd.RemovePrice(pTargetId + Products.Prices2FirstId);
                    //Remove price
                    if (tRet == RetCodes.Ok) tRet = PricesProd.RemovePrice(pTargetId + Products.Prices3FirstId);
                    // A negative Prices4FirstId marks a layout with only three price blocks, so
                    // prices 4 to 12 are removed only when the fourth block exists. A failure
                    // anywhere in the chain leaves the later prices in place.
                    if (Products.Prices4FirstId >= 0)
                    {
                        //Remove price 4
                        if (tRet == RetCodes.Ok) tRet = PricesProd.RemovePrice(pTargetId + Products.Prices4FirstId);
                        //Remove price 5
                        if (tRet == RetCodes.Ok) tRet = PricesProd.RemovePrice(pTargetId + Products.Prices5FirstId);
                        //Remove price 6
                        if (tRet == RetCodes.Ok) tRet = PricesProd.RemovePrice(pTargetId + Products.Prices6FirstId);
                        //Remove price 7
                        if (tRet == RetCodes.Ok) tRet = PricesProd.RemovePrice(pTargetId + Products.Prices7FirstId);
                        //Remove price 8
                        if (tRet == RetCodes.Ok) tRet = PricesProd.RemovePrice(pTargetId + Products.Prices8FirstId);
                        //Remove price 9
                        if (tRet == RetCodes.Ok) tRet = PricesProd.RemovePrice(pTargetId + Products.Prices9FirstId);
                        //Remove price 10
                        if (tRet == RetCodes.Ok) tRet = PricesProd.RemovePrice(pTargetId + Products.Prices10FirstId);
                        //Remove price 11
                        if (tRet == RetCodes.Ok) tRet = PricesProd.RemovePrice(pTargetId + Products.Prices11FirstId);
                        //Remove price 12
                        if (tRet == RetCodes.Ok) tRet = PricesProd.RemovePrice(pTargetId + Products.Prices12FirstId);
                    }
                    //Remove price line
                    if (tRet == RetCodes.Ok) tRet = PriceLinesProd.RemovePriceLine(pTargetId + Products.PriceLines1FirstId);
                    if (Products.PriceLines2FirstId >= 0)
                    {
                        //Remove price line
                        if (tRet == RetCodes.Ok) tRet = PriceLinesProd.RemovePriceLine(pTargetId + Products.PriceLines2FirstId);
                        //Remove price line
                        if (tRet == RetCodes.Ok) tRet = PriceLinesProd.RemovePriceLine(pTargetId + Products.PriceLines3FirstId);
                        //Remove price line
                        if (tRet == RetCodes.Ok) tRet = PriceLinesProd.RemovePriceLine(pTargetId + Products.PriceLines4FirstId);
                        //Remove price line
                        if (tRet == RetCodes.Ok) tRet = PriceLinesProd.RemovePriceLine(pTargetId + Products.PriceLines5FirstId);
                    }

                    //Set edited
                    productsXml.SetEdited(true);
                    // These SetEdited calls run whatever tRet holds, so after a partial removal
                    // the five product-side files are still flagged as edited along with the
                    // changes that did happen.
                    messagesProdXml.SetEdited(true);
                    picturesProdXml.SetEdited(true);
                    pricesProdXml.SetEdited(true);
                    priceLinesProdXml.SetEdited(true);

                    //Update Categories
                    if (Categories != null)
                    {
                        // Every category is scanned, not only those linking the product, because
                        // the inner loop also rewrites the ids of the links it keeps.
                        for (int iCategoryIndex = 0; iCategoryIndex < Categories.Categories.Count; iCategoryIndex++)
                        {
                            tLinksFound = 0;
                            // Categories whose Links is null are skipped.
                            if (Categories.Categories[iCategoryIndex].Links != null)
                            {
                                // Count is re-read on each pass because RemoveAt shrinks the list
                                // during the scan.
                                for (int iLinkIndex = 0; iLinkIndex < Categories.Categories[iCategoryIndex].Links.Count; iLinkIndex++)
                                {
                                    // Links are matched by product code, not by the target id.
                                    if (Categories.Categories[iCategoryIndex].Links[iLinkIndex].Code == tCode)
                                    {
                                        // pCategoriesEdited and categoriesXml are flagged only
                                        // when at least one link is actually removed; renumbering
                                        // alone sets neither.
                                        pCategoriesEdited = true;
                                        // Stepping the index back makes the next pass look at the
                                        // link that shifted into this slot. Example: links A, X, B
                                        // with X removed: A keeps Id 0, X is dropped, B moves to
                                        // index 1 and gets Id 1.
                                        Categories.Categories[iCategoryIndex].Links.RemoveAt(iLinkIndex); iLinkIndex--;
                                        categoriesXml.SetEdited(true);
                                        tLinksFound++;
                                    }
                                    else
                                    {
                                        // Each kept link gets its list position as Id, so ids stay
                                        // 0-based and without gaps after removals.
                                        Categories.Categories[iCategoryIndex].Links[iLinkIndex].Id = iLinkIndex;
                                    }
                                }
                            }
                        }
                    }
                    //Update Promotions
                    if (Promotions != null)
                    {
                        // Promotions get the same scan, with matching restricted to product-type
                        // elements.
                        for (int iPromotionIndex = 0; iPromotionIndex < Promotions.Promotions.Count; iPromotionIndex++)
                        {
                            tLinksFound = 0;
                            // Promotions whose Elements is null are skipped.
                            if (Promotions.Promotions[iPromotionIndex].Elements != null)
                            {
                                for (int iElementIndex = 0; iElementIndex < Promotions.Promotions[iPromotionIndex].Elements.Count; iElementIndex++)
                                {
                                    // Both the code and ElementType P must match, so a category
                                    // element that shares the product's code is kept.
                                    if (Promotions.Promotions[iPromotionIndex].Elements[iElementIndex].Code == tCode &&
                                        Promotions.Promotions[iPromotionIndex].Elements[iElementIndex].ElementType == PromotionElementType.P)
                                    {
                                        pPromotionsEdited = true;
                                        // As with category links, the index steps back after
                                        // RemoveAt so the shifted element is not skipped.
                                        Promotions.Promotions[iPromotionIndex].Elements.RemoveAt(iElementIndex); iElementIndex--;
                                        promotionsXml.SetEdited(true);
                                        tLinksFound++;
                                    }
                                    else
                                    {
                                        // Surviving elements are renumbered to their positions in
                                        // the list.
                                        Promotions.Promotions[iPromotionIndex].Elements[iElementIndex].Id = iElementIndex;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    tRet = RetCodes.ProductLimitReached;
                }
            }
            catch (Exception e)
            {
                // WriteException supplies the return value for any thrown exception, so callers
                // always get a RetCodes value rather than an exception.
                tRet = WriteException(e);
            }
            return tRet;
        }
        #endregion

        #region Remove categories

        /// <summary>
        /// Remove a category with all it's data.
        /// <param name="pTargetId">Category Id to admit.</param>
        /// <param name="pFilesToEliminate">List with the pictures that have been used by eliminated categories. For composite files.</param>
        /// <param name="pPromotionsEdited">Flag to return if the promotions file has been edited because of elements eliminated.</param>
        /// <returns>Operation result.</returns>
        /// </summary>
        public RetCodes RemoveFullCategory(int pTargetId, out List<string> pFilesToEliminate, out bool pPromotionsEdited)
        {
            // Outputs default to null and false so every failure path, including the catch, leaves
            // them defined.
            RetCodes tRet = RetCodes.Ok;
            string tCode = "";
            pFilesToEliminate = null;
            pPromotionsEdited = false;
            uint tLinksFound = 0;
            try
            {
                // -1 yields CategoryLimitReached without touching any collection. Otherwise the
                // category's CodeGT is read before removal, since promotion elements are matched
                // against it below.
                if (pTargetId != -1)
                {
                    //Get code
                    tCode = GetCategory(pTargetId).CodeGT;
                    //Remove element for Category
                    tRet = Categories.RemoveCategory(pTargetId);
                    //Remove name
                    if (tRet == RetCodes.Ok) tRet = MessagesCat.RemoveMessage(pTargetId + Categories.NamesFirstId);
                    //Add file
                    if (tRet == RetCodes.Ok)
                    {
                        // One picture name is returned, read before RemovePicture drops its entry;
                        // the list stays null if the category or name removal failed.
                        pFilesToEliminate = new List<string>();
                        pFilesToEliminate.Add(GetPictureDefinition(pTargetId + Categories.PicturesFirstId).FullFileName);
                    }
                    //Remove image	
                    if (tRet == RetCodes.Ok) tRet = PicturesCat.RemovePicture(pTargetId + Categories.PicturesFirstId);
                    //Set edited
                    categoriesXml.SetEdited(true);
                    // The three category-side files are flagged as edited even when the chain
                    // above stopped early.
                    messagesCatXml.SetEdited(true);
                    picturesCatXml.SetEdited(true);

                    //Update Products
                    if (Products != null)
                    {
                        // UpdateLinks runs with the category list as it stands after removal, and
                        // runs even if the removal chain failed; its result replaces tRet only
                        // when tRet is still Ok, so the first error is the one returned.
                        RetCodes tLinksRet = Products.UpdateLinks(Categories.Categories);
                        if (tRet == RetCodes.Ok) tRet = tLinksRet;
                    }

                    //Update Promotions
                    if (Promotions != null)
                    {
                        // Only promotions are scanned for the removed category; matching uses the
                        // CodeGT read at the start.
                        for (int iPromotionIndex = 0; iPromotionIndex < Promotions.Promotions.Count; iPromotionIndex++)
                        {
                            tLinksFound = 0;
                            if (Promotions.Promotions[iPromotionIndex].Elements != null)
                            {
                                for (int iElementIndex = 0; iElementIndex < Promotions.Promotions[iPromotionIndex].Elements.Count; iElementIndex++)
                                {
                                    // Only elements of type C carrying the removed code are
                                    // dropped; product elements with the same code stay.
                                    if (Promotions.Promotions[iPromotionIndex].Elements[iElementIndex].Code == tCode &&
                                        Promotions.Promotions[iPromotionIndex].Elements[iElementIndex].ElementType == PromotionElementType.C)
                                    {
                                        pPromotionsEdited = true;
                                        // Stepping back after RemoveAt keeps the shifted element
                                        // from being skipped, and the kept elements get their
                                        // positions as Id.
                                        Promotions.Promotions[iPromotionIndex].Elements.RemoveAt(iElementIndex); iElementIndex--;
                                        promotionsXml.SetEdited(true);
                                        tLinksFound++;
                                    }
                                    else
                                    {
                                        Promotions.Promotions[iPromotionIndex].Elements[iElementIndex].Id = iElementIndex;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    tRet = RetCodes.CategoryLimitReached;
                }
            }
            catch (Exception e)
            {
                tRet = WriteException(e);
            }
            // Returns Ok only when the removal chain and the product link update both succeeded.
            return tRet;
        }


        #endregion

        #region Remove promotions

        /// <summary>
        /// Remove a promotion with all it's data.
        /// </summary>
        /// <param name="pTargetId">Promotion Id to admit.</param>
        /// <param name="pFilesToEliminate">List with the pictures that have been used by the eliminated promotions. For composite files.</param>
        /// <returns>Operation result.</returns>
        public RetCodes RemoveFullPromotion(int pTargetId, out List<string> pFilesToEliminate)
        {
            RetCodes tRet = RetCodes.Ok;
            // pFilesToEliminate stays null on any failure before the picture step.
            pFilesToEliminate = null;

            try
            {
                // -1 yields PromotionLimitReached. Otherwise removal follows the same chained
                // order as for products: record, name, picture, prices, price lines.
                if (pTargetId != -1)
                {
                    //Remove element for Promotion
                    tRet = Promotions.RemovePromotion(pTargetId);
                    //Remove name
                    if (tRet == RetCodes.Ok) tRet = MessagesProm.RemoveMessage(pTargetId + Promotions.NamesFirstId);
                    //Add file
                    if (tRet == RetCodes.Ok)
                    {
                        // The picture file name is captured before RemovePicture runs; it stays
                        // null when the promotion or name removal failed.
                        pFilesToEliminate = new List<string>();
                        pFilesToEliminate.Add(GetPictureDefinition(pTargetId + Promotions.PicturesFirstId).FullFileName);
                    }
                    //Remove image
                    if (tRet == RetCodes.Ok) tRet = PicturesProm.RemovePicture(pTargetId + Promotions.PicturesFirstId);
                    //Remove price
                    if (tRet == RetCodes.Ok) tRet = PricesProm.RemovePrice(pTargetId + Promotions.Prices1FirstId);
                    //Remove price
                    if (tRet == RetCodes.Ok) tRet = PricesProm.RemovePrice(pTargetId + Promotions.Prices2FirstId);
                    //Remove price
                    if (tRet == RetCodes.Ok) tRet = PricesProm.RemovePrice(pTargetId + Promotions.Prices3FirstId);
                    // Prices 4 to 12 exist only when Prices4FirstId is not negative, the same
                    // layout rule as for products.
                    if (Promotions.Prices4FirstId >= 0)
                    {
                        //Remove price 4
                        if (tRet == RetCodes.Ok) tRet = PricesProm.RemovePrice(pTargetId + Promotions.Prices4FirstId);
                        //Remove price 5
                        if (tRet == RetCodes.Ok) tRet = PricesProm.RemovePrice(pTargetId + Promotions.Prices5FirstId);
                        //Remove price 6
                        if (tRet == RetCodes.Ok) tRet = PricesProm.RemovePrice(pTargetId + Promotions.Prices6FirstId);
                        //Remove price 7
                        if (tRet == RetCodes.Ok) tRet = PricesProm.RemovePrice(pTargetId + Promotions.Prices7FirstId);
                        //Remove price 8
                        if (tRet == RetCodes.Ok) tRet = PricesProm.RemovePrice(pTargetId + Promotions.Prices8FirstId);
                        //Remove price 9
                        if (tRet == RetCodes.Ok) tRet = PricesProm.RemovePrice(pTargetId + Promotions.Prices9FirstId);
                        //Remove price 10
                        if (tRet == RetCodes.Ok) tRet = PricesProm.RemovePrice(pTargetId + Promotions.Prices10FirstId);
                        //Remove price 11
                        if (tRet == RetCodes.Ok) tRet = PricesProm.RemovePrice(pTargetId + Promotions.Prices11FirstId);
                        //Remove price 12
                        if (tRet == RetCodes.Ok) tRet = PricesProm.RemovePrice(pTargetId + Promotions.Prices12FirstId);
                    }
                    //Remove price line
                    if (tRet == RetCodes.Ok) tRet = PriceLinesProm.RemovePriceLine(pTargetId + Promotions.PriceLines1FirstId);
                    if (Promotions.PriceLines2FirstId >= 0)
                    {
                        //Remove price line 2
                        if (tRet == RetCodes.Ok) tRet = PriceLinesProm.RemovePriceLine(pTargetId + Promotions.PriceLines2FirstId);
                        //Remove price line 3
                        if (tRet == RetCodes.Ok) tRet = PriceLinesProm.RemovePriceLine(pTargetId + Promotions.PriceLines3FirstId);
                        //Remove price line 4
                        if (tRet == RetCodes.Ok) tRet = PriceLinesProm.RemovePriceLine(pTargetId + Promotions.PriceLines4FirstId);
                        //Remove price line 5
                        if (tRet == RetCodes.Ok) tRet = PriceLinesProm.RemovePriceLine(pTargetId + Promotions.PriceLines5FirstId);
                    }
                    //Set edited
                    promotionsXml.SetEdited(true);
                    // The five promotion-side files are flagged whatever the outcome of the chain.
                    messagesPromXml.SetEdited(true);
                    picturesPromXml.SetEdited(true);
                    pricesPromXml.SetEdited(true);
                    priceLinesPromXml.SetEdited(true);
                }
                else
                {
                    tRet = RetCodes.PromotionLimitReached;
                }
            }
            catch (Exception e)
            {
                tRet = WriteException(e);
            }
            return tRet;
        }

        #endregion

        #region Maintenance methods

        /// <summary>
        /// Remove unconnected Promotions' Time Bands.
        /// </summary>
        /// <returns></returns>
        public RetCodes RemoveUnconnectedTimeBands()
        {
            RetCodes tRet = RetCodes.Ok;
            // Starts as the list of every band id and ends as the ids no promotion references; it
            // stays null when there are no time bands, which makes the method do nothing.
            List<int> tConnectedIds = null;

            try
            {
                if (TimeBands != null && TimeBands.TimeBands != null)
                {
                    tConnectedIds = new List<int>();
                    for (int iBandIndex = 0; iBandIndex < TimeBands.TimeBands.Count; iBandIndex++)
                    {
                        tConnectedIds.Add(TimeBands.TimeBands[iBandIndex].Id);
                    }
                }
                // Each promotion's A, B and C band ids, when not -1, strike the first matching id
                // from the list; a band used by several promotions is struck once and later
                // lookups find nothing. When Promotions or its list is null no id is struck, so
                // every band counts as unconnected and is removed below.
                if (tConnectedIds != null && tConnectedIds.Count > 0 &&
                    Promotions != null && Promotions.Promotions != null)
                {
                    for (int iPromotionIndex = 0; iPromotionIndex < Promotions.Promotions.Count; iPromotionIndex++)
                    {
                        // -1 means this slot of the promotion holds no band.
                        if (Promotions.Promotions[iPromotionIndex].TimeBandA != -1)
                        {
                            for (int iBandIndex = 0; iBandIndex < tConnectedIds.Count; iBandIndex++)
                            {
                                if (Promotions.Promotions[iPromotionIndex].TimeBandA == tConnectedIds[iBandIndex])
                                {
                                    // Removing the found id marks that band as connected; break
                                    // ends the search once it is found.
                                    tConnectedIds.RemoveAt(iBandIndex);
                                    break;
                                }
                            }
                        }
                        if (Promotions.Promotions[iPromotionIndex].TimeBandB != -1)
                        {
                            for (int iBandIndex = 0; iBandIndex < tConnectedIds.Count; iBandIndex++)
                            {
                                if (Promotions.Promotions[iPromotionIndex].TimeBandB == tConnectedIds[iBandIndex])
                                {
                                    tConnectedIds.RemoveAt(iBandIndex);
                                    break;
                                }
                            }
                        }
                        if (Promotions.Promotions[iPromotionIndex].TimeBandC != -1)
                        {
                            for (int iBandIndex = 0; iBandIndex < tConnectedIds.Count; iBandIndex++)
                            {
                                if (Promotions.Promotions[iPromotionIndex].TimeBandC == tConnectedIds[iBandIndex])
                                {
                                    tConnectedIds.RemoveAt(iBandIndex);
                                    break;
                                }
                            }
                        }
                    }
                }
                // Whatever remains is unreferenced. Example: bands 0 to 4 and promotions using 1
                // and 3 leave 0, 2 and 4, which are removed in that order.
                if (tConnectedIds != null && tConnectedIds.Count > 0)
                {
                    for (int iBandId = 0; iBandId < tConnectedIds.Count; iBandId++)
                    {
                        // RemoveTimeBand takes the band id, not its list position. The loop stops
                        // at the first non-Ok result, leaving later ids in place while earlier
                        // removals stay done.
                        tRet = TimeBands.RemoveTimeBand(tConnectedIds[iBandId]);
                        if (tRet != RetCodes.Ok) break;
                    }
                }
            }
            catch (Exception e)
            {
                tRet = WriteException(e);
            }
            return tRet;
        }


        /// <summary>
        /// Add missing Time Bands. There should be 10. The deleted were unconnected or the days were moved if the eliminated was before.
        /// Set the new time bands (Always after the last!) with 00:00 - 00:00.
        /// </summary>
        /// <returns></returns>
        public RetCodes AddMissingTimeBands(out bool pAdded)
        {
            RetCodes tRet = RetCodes.Ok;
            List<int> tRequestedIds = null;
            pAdded = false;

            try
            {
                // Ids 0 to 9 are the set that must exist; each existing band strikes its id from
                // this list, and band ids outside this range are ignored.
                tRequestedIds = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
                // If TimeBands is null nothing is struck, but the add step below is skipped too,
                // so nothing is added and pAdded stays false.
                if (TimeBands != null && TimeBands.TimeBands != null)
                {
                    for (int iBandIndex = 0; iBandIndex < TimeBands.TimeBands.Count; iBandIndex++)
                    {
                        // Only the first matching requested id is struck for each band; if two
                        // bands share an id, the second finds nothing left to strike.
                        for (int iIdIndex = 0; iIdIndex < tRequestedIds.Count; iIdIndex++)
                        {
                            if (tRequestedIds[iIdIndex] == TimeBands.TimeBands[iBandIndex].Id)
                            {
                                tRequestedIds.RemoveAt(iIdIndex);
                                break;
                            }
                        }
                    }
                }
                // Missing ids are added in ascending order. Example: existing bands 0, 1, 2 and 4
                // leave 3, 5, 6, 7, 8 and 9 to add.
                if (tRequestedIds != null && TimeBands != null && tRequestedIds.Count > 0)
                {
                    //Create Time Bands
                    for (int iBandIndex = 0; iBandIndex < tRequestedIds.Count; iBandIndex++)
                    {
                        tRet = TimeBands.AddTimeBand(tRequestedIds[iBandIndex]);
                        // The first failed add stops the loop; bands already added remain.
                        if (tRet != RetCodes.Ok) break;
                    }
                    // pAdded becomes true once any add was attempted, even if the loop broke on an
                    // error, so callers need the return code as well.
                    pAdded = true;
                }
            }
            catch (Exception e)
            {
                tRet = WriteException(e);
            }
            return tRet;
        }
        #endregion

        #region Categories

        /// <summary>
        /// Forseto to have a free Category with all the elements needed (Edit for dynamic database).
        /// </summary>
        /// <returns></returns>
        public RetCodes AddFullCategory(XmlCommon_Languages pLanguages, string pFlashPath, string pSDCardPath, string pHddPath, string pUsbPath,
                                        out string pNewCode, out string pPictureFullName)
        {
            RetCodes tRet = RetCodes.Ok;
            int tNewId = -1;
            // The size limits start at -1 and are filled by GetDefaultDesignSizes before the
            // picture is created.
            int tRelativeMaxWidth = -1;
            int tRelativeMaxHeight = -1;
            pNewCode = "";
            pPictureFullName = "";

            try
            {
                // A null Categories leaves tNewId at -1, which is reported as CategoryLimitReached
                // just like a FreeId of -1.
                if (Categories != null)
                {
                    // The free id becomes the new category's offset in every category-side block.
                    tNewId = Categories.FreeId;
                }
                // The category is built from DefaultCategory and its code comes back through
                // pNewCode; the name message gets the fixed text, pLanguages and the message at
                // NamesFirstId, the block's offset-0 entry.
                if (tNewId != -1)
                {
                    //Create Category
                    tRet = Categories.CreateCategory(tNewId, Categories.DefaultCategory, out pNewCode);

                    //Create Name
                    if (tRet == RetCodes.Ok) tRet = MessagesCat.CreateMessage(tNewId + Categories.NamesFirstId, "Category name", pLanguages, GetMessage(Categories.NamesFirstId));

                    //Create Picture
                    if (tRet == RetCodes.Ok) GetDefaultDesignSizes(PicturesFiles.Categories, Categories.PicturesFirstId, out tRelativeMaxWidth, out tRelativeMaxHeight);
                    // The picture name uses the id padded to three digits, so id 7 gives
                    // Cat007.jpg and id 1234 gives Cat1234.jpg. Trailing backslashes are trimmed
                    // from RepositoryPath and UnpackedPath before one is added, so both "Repo" and
                    // "Repo\" become "Repo\" followed by the category pictures folder. The size
                    // limits come from GetDefaultDesignSizes above, called with the block's first
                    // picture id.
                    if (tRet == RetCodes.Ok)
                        tRet = PicturesCat.CreatePicture(tNewId + Categories.PicturesFirstId, "/app/app/Categories/CategoryPictures/Cat" + tNewId.ToString("000") + ".jpg",
                                                        "Category",
                                                        RepositoryPath.TrimEnd(new char[] { '\\' }) + "\\" + PathManager.CategoryPictures, UnpackedPath.TrimEnd(new char[] { '\\' }) + "\\" + PathManager.CategoryPictures, "",
                                                        pFlashPath, pSDCardPath, pHddPath, pUsbPath, GetPictureDefinition(Categories.PicturesFirstId),
                                                        tNewId, tRelativeMaxWidth, tRelativeMaxHeight,
                                                        out pPictureFullName);

                    //Set edited
                    categoriesXml.SetEdited(true);
                    // The category-side files are flagged even if a create step failed, so
                    // partially created entries are flagged too.
                    messagesCatXml.SetEdited(true);
                    picturesCatXml.SetEdited(true);
                }
                else
                {
                    tRet = RetCodes.CategoryLimitReached;
                }
            }
            catch (Exception e)
            {
                tRet = WriteException(e);
            }
            return tRet;
        }

        #endregion

        #region Promotions
        /// <summary>
        /// Forseto to have a free Promotion with all the elements needed (Edit for dynamic database).
        /// </summary>
        /// <returns></returns>
        public RetCodes AddFullPromotion(XmlCommon_Languages pLanguages, string pFlashPath, string pSDCardPath, string pHddPath, string pUsbPath,
                                        out string pNewCode, out string pPictureFullName)
        {
            RetCodes tRet = RetCodes.Ok;
            pNewCode = "";
            pPictureFullName = "";
            int tRelativeMaxWidth = -1;
            int tRelativeMaxHeight = -1;
            int tNewId = -1;
            try
            {
                // As with categories, a null Promotions or a FreeId of -1 ends in
                // PromotionLimitReached.
                if (Promotions != null)
                {
                    tNewId = Promotions.FreeId;
                }
                // Creation order is record, name, picture, prices, price lines; each step runs
                // only while tRet is Ok, and nothing created earlier is removed on failure.
                if (tNewId != -1)
                {
                    //Create Promotion
                    tRet = Promotions.CreatePromotion(tNewId, Promotions.DefaultPromotion, out pNewCode);
                    //Create Name
                    if (tRet == RetCodes.Ok) tRet = MessagesProm.CreateMessage(tNewId + Promotions.NamesFirstId, "Promotion name", pLanguages, GetMessage(Promotions.NamesFirstId));
                    //Create Picture
                    if (tRet == RetCodes.Ok) GetDefaultDesignSizes(PicturesFiles.Promotions, Promotions.PicturesFirstId, out tRelativeMaxWidth, out tRelativeMaxHeight);
                    // The file is Promo_ plus the id padded to three digits, so id 12 gives
                    // Promo_012.jpg under /app/app/PromotionPictures; the folders are built like
                    // the category ones, from RepositoryPath and UnpackedPath with one backslash
                    // between.
                    if (tRet == RetCodes.Ok) tRet = PicturesProm.CreatePicture(tNewId + Promotions.PicturesFirstId,
                                                                                "/app/app/PromotionPictures/Promo_" + tNewId.ToString("000") + ".jpg",
                                                                                "Promotion",
                                                                                RepositoryPath.TrimEnd(new char[] { '\\' }) + "\\" + PathManager.PromotionPictures, UnpackedPath.TrimEnd(new char[] { '\\' }) + "\\" + PathManager.PromotionPictures, "",
                                                                                pFlashPath, pSDCardPath, pHddPath, pUsbPath, GetPictureDefinition(Promotions.PicturesFirstId),
                                                                                tNewId, tRelativeMaxWidth, tRelativeMaxHeight,
                                                                                out pPictureFullName);
                    //Create prices
                    if (tRet == RetCodes.Ok) tRet = PricesProm.CreatePrice(tNewId + Promotions.Prices1FirstId, GetPrice(Promotions.Prices1FirstId));
                    // Each price is created starting from the price that id 0 holds in the same
                    // block. When Prices4FirstId is negative, only prices 1 to 3 are created.
                    if (tRet == RetCodes.Ok) tRet = PricesProm.CreatePrice(tNewId + Promotions.Prices2FirstId, GetPrice(Promotions.Prices2FirstId));
                    if (tRet == RetCodes.Ok) tRet = PricesProm.CreatePrice(tNewId + Promotions.Prices3FirstId, GetPrice(Promotions.Prices3FirstId));
                    if (Promotions.Prices4FirstId >= 0)
                    {
                    // A failure here skips the remaining prices and all price lines, but prices
                    // already created stay in PricesProm.
                    if (tRet == RetCodes.Ok) tRet = PricesProm.CreatePrice(tNewId + Promotions.Prices4FirstId, GetPrice(Promotions.Prices4FirstId));
                    if (tRet == RetCodes.Ok) tRet = PricesProm.CreatePrice(tNewId + Promotions.Prices5FirstId, GetPrice(Promotions.Prices5FirstId));
                    if (tRet == RetCodes.Ok) tRet = PricesProm.CreatePrice(tNewId + Promotions.Prices6FirstId, GetPrice(Promotions.Prices6FirstId));
                    if (tRet == RetCodes.Ok) tRet = PricesProm.CreatePrice(tNewId + Promotions.Prices7FirstId, GetPrice(Promotions.Prices7FirstId));
                    if (tRet == RetCodes.Ok) tRet = PricesProm.CreatePrice(tNewId + Promotions.Prices8FirstId, GetPrice(Promotions.Prices8FirstId));
                    if (tRet == RetCodes.Ok) tRet = PricesProm.CreatePrice(tNewId + Promotions.Prices9FirstId, GetPrice(Promotions.Prices9FirstId));
                    if (tRet == RetCodes.Ok) tRet = PricesProm.CreatePrice(tNewId + Promotions.Prices10FirstId, GetPrice(Promotions.Prices10FirstId));
                    if (tRet == RetCodes.Ok) tRet = PricesProm.CreatePrice(tNewId + Promotions.Prices11FirstId, GetPrice(Promotions.Prices11FirstId));
                    if (tRet == RetCodes.Ok) tRet = PricesProm.CreatePrice(tNewId + Promotions.Prices12FirstId, GetPrice(Promotions.Prices12FirstId));
                    }
                    //Create price lines
                    if (tRet == RetCodes.Ok) tRet = PriceLinesProm.CreatePriceLine(tNewId + Promotions.PriceLines1FirstId, GetPriceLine(Promotions.PriceLines1FirstId));
                    // Each price line is copied from the line of id 0 in its block. When
                    // PriceLines2FirstId is negative, only price line 1 is created.
                    if (Promotions.PriceLines2FirstId >= 0)
                    {
                    if (tRet == RetCodes.Ok) tRet = PriceLinesProm.CreatePriceLine(tNewId + Promotions.PriceLines2FirstId, GetPriceLine(Promotions.PriceLines2FirstId));
                    if (tRet == RetCodes.Ok) tRet = PriceLinesProm.CreatePriceLine(tNewId + Promotions.PriceLines3FirstId, GetPriceLine(Promotions.PriceLines3FirstId));
                    if (tRet == RetCodes.Ok) tRet = PriceLinesProm.CreatePriceLine(tNewId + Promotions.PriceLines4FirstId, GetPriceLine(Promotions.PriceLines4FirstId));
                    if (tRet == RetCodes.Ok) tRet = PriceLinesProm.CreatePriceLine(tNewId + Promotions.PriceLines5FirstId, GetPriceLine(Promotions.PriceLines5FirstId));
                    }
                    //Set edited
                    promotionsXml.SetEdited(true);
                    // All five promotion-side files are flagged even when the chain stopped early.
                    messagesPromXml.SetEdited(true);
                    picturesPromXml.SetEdited(true);
                    pricesPromXml.SetEdited(true);
                    priceLinesPromXml.SetEdited(true);
                }
                else
                {
                    tRet = RetCodes.PromotionLimitReached;
                }
            }
            catch (Exception e)
            {
                tRet = WriteException(e);
            }
            return tRet;
        }

        #endregion

        #region Auxiliary check methods
        /// <summary>
        /// Checks this loaded database by forwarding to the static six-argument FullCheck with this
        /// instance, RepositoryPath and the error-in-messages flag set to true; the database and
        /// planogram subnodes it returns are dropped, and only the test results reach the caller.
        /// </summary>
        public RetCodes FullCheck(out List<TestResult> pResults)
        {
            DatabaseRepositorySubNode pPackageInfo = null;
            PlanogramRepositorySubNode pAssociatedDatabasesConfiguration = null;
            return Database.FullCheck(this, RepositoryPath, true, out pPackageInfo, out pAssociatedDatabasesConfiguration, out pResults);
        }


        /// <summary>
        /// Checks a database known only by its full name: the six-argument overload gets null for
        /// the instance and pFullDatabaseName in place of RepositoryPath, and both subnodes and the
        /// results are handed back to the caller.
        /// </summary>
        public static RetCodes FullCheck(string pFullDatabaseName, bool pErrorInMessages, out DatabaseRepositorySubNode pDatabaseSubNode,
                                        out PlanogramRepositorySubNode pPlanogramSubNode, out List<TestResult> pResults)
        {
            return Database.FullCheck(null, pFullDatabaseName, pErrorInMessages, out pDatabaseSubNode, out pPlanogramSubNode, out pResults);
        }

        #endregion
    }
}
