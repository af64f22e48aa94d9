/*
 * Saves the unpacked package's XML data files and keeps their numeric ids consistent. Each
 * per-file Save method works in two steps. First, an InitMarker that is neither -1 nor 1 is set to
 * 1 and the owning XML object is flagged edited. Then the XML object is written into a subfolder
 * of unpackedPath; when none is loaded, an empty one is created and written with force set. The
 * list-driven Save methods dispatch to these savers and stop at the first non-Ok code. Saving
 * products, categories or promotions first renumbers their ids and moves every linked message,
 * picture, price and price-line record to match. The remaining methods report worst status,
 * synchronization entries, unused picture files and message batches.
 */
using System;
using System.Collections.Generic;
using static GigaTouch.GigaTouchGlobal;
using GigaTouch.XmlConversion;
using GigaTouch.XmlConversion.Products;
using GigaTouch.XmlConversion.Categories;
using GigaTouch.XmlConversion.Promotions;
using GigaTouch.XmlConversion.Planogram;

namespace GigaTouch.Package
{
    public partial class Database
    {
        /// <summary>
        /// Runs the picture saver for each requested kind in list order and returns the first code
        /// that is not Ok, leaving later kinds unsaved. A null or empty list returns Ok without
        /// saving anything. A list value that matches no case keeps the previous code, so the loop
        /// carries on.
        /// </summary>
        public RetCodes SavePicturesXml(List<PicturesFiles> pTypes, SaveMode saveMode, bool forceIfNotEdited)
        {
            RetCodes retCode = RetCodes.Ok;
            try
            {
                if (pTypes != null)
                {
                    for (int i = 0; i < pTypes.Count; i++)
                    {
                        switch (pTypes[i])
                        {
                            case PicturesFiles.Products:
                                retCode = SavePicturesProdXml(saveMode, forceIfNotEdited);
                                break;
                            case PicturesFiles.Categories:
                                retCode = SavePicturesCatXml(saveMode, forceIfNotEdited);
                                break;
                            case PicturesFiles.Promotions:
                                retCode = SavePicturesPromXml(saveMode, forceIfNotEdited);
                                break;
                        }

                        // Example: for the list [Products, Categories], a failing product save
                        // returns its code and the category pictures are never saved.
                        if (retCode != RetCodes.Ok) break;
                    }
                }
            }
            catch (Exception e)
            {
                // An exception from any saver is logged through WriteException, and the code it
                // returns becomes the result.
                retCode = GigaTouchGlobal.WriteException(e);
            }
            return retCode;
        }
        /// <summary>
        /// Saves the product prices XML into the Products subfolder of the unpacked package. A
        /// SaveUnnecessary answer from an existing prices object is turned into Ok, so callers see
        /// only real failures.
        /// </summary>
        public RetCodes SavePricesProdXml(GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The check reads the products collection's marker, not a prices marker. It
                    // flags productsXml, not pricesProdXml, as edited, so the products file counts
                    // as edited on its own next save.
                    if (this.Products.InitMarker != -1 &&
                        this.Products.InitMarker != 1)
                    {
                        this.Products.InitMarker = 1;
                        this.productsXml.SetEdited(true);
                    }
                }


                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // With no prices object loaded, an empty one is created and saved with force
                    // set to true, so the file is written even though nothing flagged it edited.
                    // SaveUnnecessary is not mapped to Ok on this branch.
                    if (this.pricesProdXml == null)
                    {
                        this.pricesProdXml = new GigaTouch.XmlConversion.Products.XmlPricesProd();
                        // TrimEnd strips any trailing backslashes from unpackedPath, so exactly
                        // one separator joins it to the subfolder name. A path ending in two
                        // backslashes still yields a single one.
                        retCode = this.pricesProdXml.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Products, saveMode, true);
                    }
                    else
                    {
                        retCode = this.pricesProdXml.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Products, saveMode, forceIfNotEdited);
                        // The caller's force flag decides whether an unedited file is rewritten,
                        // and the writer's SaveUnnecessary answer counts as success.
                        if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary) retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
            return retCode;
        }
        /// <summary>
        /// Same flow as SavePricesProdXml, but for promotion prices. The promotions marker is
        /// checked, promotionsXml is flagged edited, and the file goes to the Promotions subfolder.
        /// </summary>
        public RetCodes SavePricesPromXml(GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (this.Promotions.InitMarker != -1 &&
                        this.Promotions.InitMarker != 1)
                    {
                        this.Promotions.InitMarker = 1;
                        this.promotionsXml.SetEdited(true);
                    }
                }


                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (this.pricesPromXml == null)
                    {
                        this.pricesPromXml = new GigaTouch.XmlConversion.Promotions.XmlPricesProm();
                        retCode = this.pricesPromXml.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Promotions, saveMode, true);
                    }
                    else
                    {
                        retCode = this.pricesPromXml.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Promotions, saveMode, forceIfNotEdited);
                        if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary) retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
            return retCode;
        }
        /// <summary>
        /// Dispatches each requested price file kind to its saver in list order and stops at the
        /// first non-Ok code. A null or empty list returns Ok with nothing written.
        /// </summary>
        public RetCodes SavePricesXml(List<PricesFiles> pTypes, SaveMode saveMode, bool forceIfNotEdited)
        {
            RetCodes retCode = RetCodes.Ok;
            try
            {
                if (pTypes != null)
                {
                    for (int i = 0; i < pTypes.Count; i++)
                    {
                        switch (pTypes[i])
                        {
                            case PricesFiles.Products:
                                retCode = SavePricesProdXml(saveMode, forceIfNotEdited);
                                break;
                            case PricesFiles.Promotions:
                                retCode = SavePricesPromXml(saveMode, forceIfNotEdited);
                                break;
                        }

                        // Any later kinds in the list are not saved once one returns a non-Ok
                        // code.
                        if (retCode != RetCodes.Ok) break;
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
            return retCode;
        }
        /// <summary>
        /// Saves product price lines using the same marker handling and create-or-save branches as
        /// SavePricesProdXml, writing into the Products subfolder.
        /// </summary>
        public RetCodes SavePriceLinesProdXml(GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (this.Products.InitMarker != -1 &&
                        this.Products.InitMarker != 1)
                    {
                        this.Products.InitMarker = 1;
                        this.productsXml.SetEdited(true);
                    }
                }


                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (this.priceLinesProdXml == null)
                    {
                        this.priceLinesProdXml = new GigaTouch.XmlConversion.Products.XmlPriceLinesProd();
                        retCode = this.priceLinesProdXml.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Products, saveMode, true);
                    }
                    else
                    {
                        retCode = this.priceLinesProdXml.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Products, saveMode, forceIfNotEdited);
                        if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary) retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
            return retCode;
        }
        /// <summary>
        /// Saves promotion price lines using the promotions marker and promotionsXml edited flag,
        /// writing into the Promotions subfolder.
        /// </summary>
        public RetCodes SavePriceLinesPromXml(GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (this.Promotions.InitMarker != -1 &&
                        this.Promotions.InitMarker != 1)
                    {
                        this.Promotions.InitMarker = 1;
                        this.promotionsXml.SetEdited(true);
                    }
                }


                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (this.priceLinesPromXml == null)
                    {
                        this.priceLinesPromXml = new GigaTouch.XmlConversion.Promotions.XmlPriceLinesProm();
                        retCode = this.priceLinesPromXml.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Promotions, saveMode, true);
                    }
                    else
                    {
                        retCode = this.priceLinesPromXml.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Promotions, saveMode, forceIfNotEdited);
                        if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary) retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
            return retCode;
        }
        /// <summary>
        /// Dispatches each requested price-line file kind to its saver in list order, stopping at
        /// the first non-Ok code. A null or empty list returns Ok.
        /// </summary>
        public RetCodes SavePriceLinesXml(List<PriceLinesFiles> pTypes, SaveMode saveMode, bool forceIfNotEdited)
        {
            RetCodes retCode = RetCodes.Ok;
            try
            {
                if (pTypes != null)
                {
                    for (int i = 0; i < pTypes.Count; i++)
                    {
                        switch (pTypes[i])
                        {
                            case PriceLinesFiles.Products:
                                retCode = SavePriceLinesProdXml(saveMode, forceIfNotEdited);
                                break;
                            case PriceLinesFiles.Promotions:
                                retCode = SavePriceLinesPromXml(saveMode, forceIfNotEdited);
                                break;
                        }

                        // The remaining kinds are skipped after a failure, so a partial save is
                        // possible.
                        if (retCode != RetCodes.Ok) break;
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
            return retCode;
        }

        /// <summary>
        /// Saves the time bands XML into the Promotions subfolder. The marker step checks the
        /// promotions InitMarker and flags promotionsXml edited, not timeBandsXml.
        /// </summary>
        public RetCodes SaveTimeBandsXml(GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited) 
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (this.Promotions.InitMarker != -1 &&
                        this.Promotions.InitMarker != 1)
                    {
                        this.Promotions.InitMarker = 1;
                        this.promotionsXml.SetEdited(true);
                    }
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (this.timeBandsXml == null)
                    {
                        this.timeBandsXml = new GigaTouch.XmlConversion.Promotions.XmlTimeBands();
                        retCode = this.timeBandsXml.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Promotions, saveMode, true);
                    }
                    else
                    {
                        retCode = this.timeBandsXml.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Promotions, saveMode, forceIfNotEdited);
                        if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary) retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
            return retCode;
        }

        /// <summary>
        /// Saves the products XML after compacting product ids, so the ids written to disk follow
        /// list positions.
        /// </summary>
        public RetCodes SaveProductsXml(GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (this.Products.InitMarker != -1 &&
                        this.Products.InitMarker != 1)
                    {
                        this.Products.InitMarker = 1;
                        this.productsXml.SetEdited(true);
                    }
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // With no products object loaded, an empty one is created and written with
                    // force set, and no renumbering runs on this branch.
                    if (this.productsXml == null)
                    {
                        this.productsXml = new GigaTouch.XmlConversion.Products.XmlProducts();
                        retCode = this.productsXml.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Products, saveMode, true);
                    }
                    else
                    {
                        // Renumbers with base offset 0 before writing, and the write happens only
                        // when renumbering returns Ok. Renumbering also rewrites ids in the
                        // product messages, pictures, prices and price lines, which this method
                        // does not save. Those files need their own save calls to stay in step
                        // with the products file.
                        retCode = ReassignProductIds(0);
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            retCode = this.productsXml.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Products, saveMode, forceIfNotEdited);
                        }
                        // A renumbering failure passes through unchanged, while SaveUnnecessary
                        // from the write is reported as Ok.
                        if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary) retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
            return retCode;
        }

        /// <summary>
        /// Saves the categories XML into the Categories subfolder after compacting category ids,
        /// following the same flow as SaveProductsXml.
        /// </summary>
        public RetCodes SaveCategoriesXml(GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (this.Categories.InitMarker != -1 &&
                        this.Categories.InitMarker != 1)
                    {
                        this.Categories.InitMarker = 1;
                        this.categoriesXml.SetEdited(true);
                    }
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (this.categoriesXml == null)
                    {
                        this.categoriesXml = new GigaTouch.XmlConversion.Categories.XmlCategories();
                        retCode = this.categoriesXml.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Categories, saveMode, true);
                    }
                    else
                    {
                        // Category renumbering also rewrites category name messages and pictures,
                        // which are saved separately from this file.
                        retCode = ReassignCategoryIds(0);
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            retCode = this.categoriesXml.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Categories, saveMode, forceIfNotEdited);
                        }
                        if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary) retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
            return retCode;
        }

        /// <summary>
        /// Saves the promotions XML into the Promotions subfolder after compacting promotion ids,
        /// following the same flow as SaveProductsXml.
        /// </summary>
        public RetCodes SavePromotionsXml(GigaTouchGlobal.SaveMode saveMode, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (this.Promotions.InitMarker != -1 &&
                        this.Promotions.InitMarker != 1)
                    {
                        this.Promotions.InitMarker = 1;
                        this.promotionsXml.SetEdited(true);
                    }
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (this.promotionsXml == null)
                    {
                        this.promotionsXml = new GigaTouch.XmlConversion.Promotions.XmlPromotions();
                        retCode = this.promotionsXml.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Promotions, saveMode, true);
                    }
                    else
                    {
                        // Promotion renumbering also rewrites promotion messages, pictures, prices
                        // and price lines, none of which this method writes.
                        retCode = ReassignPromotionIds(0);
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            retCode = this.promotionsXml.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Promotions, saveMode, forceIfNotEdited);    
                        }
                        if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary) retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }
            return retCode;
        }

        /// <summary>
        /// Saves a planogram object supplied by the caller into the Planograms subfolder; the
        /// object is not stored in this Database. Its InitMarker is set to 1 and the object is
        /// flagged edited when the marker is neither -1 nor 1.
        /// </summary>
        public RetCodes SavePlanogramsXml(XmlPlanogram pPlanogram, SaveMode saveMode, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (pPlanogram.Planogram.InitMarker != -1 &&
                        pPlanogram.Planogram.InitMarker != 1)
                    {
                        pPlanogram.Planogram.InitMarker = 1;
                        pPlanogram.SetEdited(true);
                    }
                }

                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // The object created here replaces only the local parameter, so the caller
                    // does not receive it.
                    if (pPlanogram == null)
                    {
                        pPlanogram = new XmlPlanogram();
                        retCode = pPlanogram.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Planograms, saveMode, true);
                    }
                    else
                    {
                        // The caller's force flag decides whether an unedited planogram is
                        // rewritten, and SaveUnnecessary is reported as Ok.
                        retCode = pPlanogram.Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Planograms, saveMode, forceIfNotEdited);
                        if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary) retCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            return retCode;
        }
        /// <summary>
        /// Replaces the planogram content of the entry at pIndex in planogramsXml and saves that
        /// entry. An index not below planogramsXml.Count does nothing and returns Ok.
        /// </summary>
        public RetCodes SavePlanogramXml(Int32 pIndex, XmlPlanogram_Planogram pPlanogram, SaveMode saveMode, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (this.planogramsXml.Count > pIndex)
                {
                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // The marker check runs on the content already held at pIndex, before it
                        // is replaced below. The edited flag is set on the wrapping entry, not on
                        // the incoming content.
                        if (this.planogramsXml[pIndex].Planogram.InitMarker != -1 &&
                            this.planogramsXml[pIndex].Planogram.InitMarker != 1)
                        {
                            this.planogramsXml[pIndex].Planogram.InitMarker = 1;
                            this.planogramsXml[pIndex].SetEdited(true);
                        }
                    }

                    if (retCode == GigaTouchGlobal.RetCodes.Ok)
                    {
                        // A null argument resets the entry to a new empty planogram and returns Ok
                        // without writing the file.
                        if (pPlanogram == null)
                        {
                            this.planogramsXml[pIndex].Planogram = new XmlPlanogram_Planogram();
                        }
                        else
                        {
                            // A supplied planogram is stored by reference in the entry and then
                            // written with the caller's force flag.
                            this.planogramsXml[pIndex].Planogram = pPlanogram;
                            retCode = this.planogramsXml[pIndex].Save(this.unpackedPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.Planograms, saveMode, forceIfNotEdited);
                            if (retCode == GigaTouchGlobal.RetCodes.SaveUnnecessary) retCode = GigaTouchGlobal.RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            return retCode;
        }

        /// <summary>
        /// Collects unused file names from the product, category and promotion picture stores, in
        /// that order, skipping any store that is null. The result is an empty list, not null, when
        /// nothing is reported.
        /// </summary>
        public List<String> GetUnusedDatabaseFiles()
        {
            List<String> retList = new List<string>();
            if (this.PicturesProd != null) retList.AddRange(this.PicturesProd.GetUnusedFiles());
            if (this.PicturesCat != null) retList.AddRange(this.PicturesCat.GetUnusedFiles());
            if (this.PicturesProm != null) retList.AddRange(this.PicturesProm.GetUnusedFiles());
            return retList;
        }

        /// <summary>
        /// Renumbers products so each Id equals its list index plus gapsCount plus pBaseOffset, and
        /// moves every record keyed on that Id. Entries whose Id is 0 are left alone, and entries
        /// already at their target id are skipped. Returns Ok when Products or its list is null. An
        /// exception is logged and its code returned, and renumbering already done before it stays
        /// in place.
        /// </summary>
        public RetCodes ReassignProductIds(Int32 pBaseOffset)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            Int32 previousId = -1;
            Int32 gapsCount = 0;

            try
            {
                if (this.Products != null && this.Products.Products != null)
                {
                    // gapsCount becomes 1 when no product with id 0 is found, shifting every
                    // target up by one. With offset 0, index 0 then targets id 1 and index 3
                    // targets id 4.
                    if (this.GetProduct(0) == null) gapsCount++;

                    for (Int32 idC = 0; idC < this.Products.Products.Count; idC++)
                    {
                        // Example: with gapsCount 1 and offset 0, an item at index 2 holding Id 7
                        // gets Id 3, while an item at index 2 already holding Id 3 is untouched.
                        if (this.Products.Products[idC].Id != 0 &&
                            this.Products.Products[idC].Id != (idC + gapsCount + pBaseOffset))
                        {
                            // The old id is kept so each linked store can find the record keyed on
                            // it after the Id is overwritten.
                            previousId = this.Products.Products[idC].Id;
                            this.Products.Products[idC].Id = (idC + gapsCount + pBaseOffset);

                            // Linked records are keyed on the product id plus a per-block first
                            // id. With NamesFirstId 1000, id 7 becoming 3 moves the name message
                            // from 1007 to 1003. Both description blocks shift the same way.
                            this.MessagesProd.ChangeId(previousId + this.Products.NamesFirstId, idC + gapsCount + this.Products.NamesFirstId + pBaseOffset);
                            this.MessagesProd.ChangeId(previousId + this.Products.Descriptions1FirstId, idC + gapsCount + this.Products.Descriptions1FirstId + pBaseOffset);
                            this.MessagesProd.ChangeId(previousId + this.Products.Descriptions2FirstId, idC + gapsCount + this.Products.Descriptions2FirstId + pBaseOffset);

                            // Info and selection pictures move by the same old-plus-first to
                            // new-plus-first rule.
                            this.PicturesProd.ChangeId(previousId + this.Products.InfoPicturesFirstId, idC + gapsCount + this.Products.InfoPicturesFirstId + pBaseOffset);
                            this.PicturesProd.ChangeId(previousId + this.Products.SelectionPicturesFirstId, idC + gapsCount + this.Products.SelectionPicturesFirstId + pBaseOffset);

                            // All twelve price blocks move the same way. Leaving a block out here
                            // would leave that price keyed on the old id.
                            this.PricesProd.ChangeId(previousId + this.Products.Prices1FirstId, idC + gapsCount + this.Products.Prices1FirstId + pBaseOffset);
                            this.PricesProd.ChangeId(previousId + this.Products.Prices2FirstId, idC + gapsCount + this.Products.Prices2FirstId + pBaseOffset);
                            this.PricesProd.ChangeId(previousId + this.Products.Prices3FirstId, idC + gapsCount + this.Products.Prices3FirstId + pBaseOffset);
                            this.PricesProd.ChangeId(previousId + this.Products.Prices4FirstId, idC + gapsCount + this.Products.Prices4FirstId + pBaseOffset);
                            this.PricesProd.ChangeId(previousId + this.Products.Prices5FirstId, idC + gapsCount + this.Products.Prices5FirstId + pBaseOffset);
                            this.PricesProd.ChangeId(previousId + this.Products.Prices6FirstId, idC + gapsCount + this.Products.Prices6FirstId + pBaseOffset);
                            this.PricesProd.ChangeId(previousId + this.Products.Prices7FirstId, idC + gapsCount + this.Products.Prices7FirstId + pBaseOffset);
                            this.PricesProd.ChangeId(previousId + this.Products.Prices8FirstId, idC + gapsCount + this.Products.Prices8FirstId + pBaseOffset);
                            this.PricesProd.ChangeId(previousId + this.Products.Prices9FirstId, idC + gapsCount + this.Products.Prices9FirstId + pBaseOffset);
                            this.PricesProd.ChangeId(previousId + this.Products.Prices10FirstId, idC + gapsCount + this.Products.Prices10FirstId + pBaseOffset);
                            this.PricesProd.ChangeId(previousId + this.Products.Prices11FirstId, idC + gapsCount + this.Products.Prices11FirstId + pBaseOffset);
                            this.PricesProd.ChangeId(previousId + this.Products.Prices12FirstId, idC + gapsCount + this.Products.Prices12FirstId + pBaseOffset);

                            // The five price-line blocks follow the same rule, completing the set
                            // of stores tied to a product id.
                            this.PriceLinesProd.ChangeId(previousId + this.Products.PriceLines1FirstId, idC + gapsCount + this.Products.PriceLines1FirstId + pBaseOffset);
                            this.PriceLinesProd.ChangeId(previousId + this.Products.PriceLines2FirstId, idC + gapsCount + this.Products.PriceLines2FirstId + pBaseOffset);
                            this.PriceLinesProd.ChangeId(previousId + this.Products.PriceLines3FirstId, idC + gapsCount + this.Products.PriceLines3FirstId + pBaseOffset);
                            this.PriceLinesProd.ChangeId(previousId + this.Products.PriceLines4FirstId, idC + gapsCount + this.Products.PriceLines4FirstId + pBaseOffset);
                            this.PriceLinesProd.ChangeId(previousId + this.Products.PriceLines5FirstId, idC + gapsCount + this.Products.PriceLines5FirstId + pBaseOffset);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            return retCode;
        }
        /// <summary>
        /// Applies the same renumbering as ReassignProductIds to categories, with GetCategory(0)
        /// deciding the one-step shift. Only the name messages and the pictures block move with
        /// each changed id.
        /// </summary>
        public RetCodes ReassignCategoryIds(Int32 pBaseOffset)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            Int32 previousId = -1;
            Int32 gapsCount = 0;

            try
            {
                if (this.Categories != null && this.Categories.Categories != null)
                {
                    if (this.GetCategory(0) == null) gapsCount++;

                    for (Int32 idC = 0; idC < this.Categories.Categories.Count; idC++)
                    {
                        if (this.Categories.Categories[idC].Id != 0 &&
                            this.Categories.Categories[idC].Id != (idC + gapsCount + pBaseOffset))
                        {
                            previousId = this.Categories.Categories[idC].Id;
                            this.Categories.Categories[idC].Id = (idC + gapsCount + pBaseOffset);

                            // With NamesFirstId 500, a category id changing from 4 to 2 moves its
                            // name message from 504 to 502.
                            this.MessagesCat.ChangeId(previousId + this.Categories.NamesFirstId, idC + gapsCount + this.Categories.NamesFirstId + pBaseOffset);

                            this.PicturesCat.ChangeId(previousId + this.Categories.PicturesFirstId, idC + gapsCount + this.Categories.PicturesFirstId + pBaseOffset);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            return retCode;
        }
        /// <summary>
        /// Applies the same renumbering to promotions, with GetPromotion(0) deciding the shift.
        /// Names, pictures, the twelve price blocks and the five price-line blocks move with each
        /// changed id.
        /// </summary>
        public RetCodes ReassignPromotionIds(Int32 pBaseOffset)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            Int32 previousId = -1;
            Int32 gapsCount = 0;

            try
            {
                if (this.Promotions != null && this.Promotions.Promotions != null)
                {
                    if (this.GetPromotion(0) == null) gapsCount++;

                    for (Int32 idC = 0; idC < this.Promotions.Promotions.Count; idC++)
                    {
                        if (this.Promotions.Promotions[idC].Id != 0 &&
                            this.Promotions.Promotions[idC].Id != (idC + gapsCount + pBaseOffset))
                        {
                            previousId = this.Promotions.Promotions[idC].Id;
                            this.Promotions.Promotions[idC].Id = (idC + gapsCount + pBaseOffset);

                            this.MessagesProm.ChangeId(previousId + this.Promotions.NamesFirstId, idC + gapsCount + this.Promotions.NamesFirstId + pBaseOffset);

                            this.PicturesProm.ChangeId(previousId + this.Promotions.PicturesFirstId, idC + gapsCount + this.Promotions.PicturesFirstId + pBaseOffset);

                            this.PricesProm.ChangeId(previousId + this.Promotions.Prices1FirstId, idC + gapsCount + this.Promotions.Prices1FirstId + pBaseOffset);
                            this.PricesProm.ChangeId(previousId + this.Promotions.Prices2FirstId, idC + gapsCount + this.Promotions.Prices2FirstId + pBaseOffset);
                            this.PricesProm.ChangeId(previousId + this.Promotions.Prices3FirstId, idC + gapsCount + this.Promotions.Prices3FirstId + pBaseOffset);
                            this.PricesProm.ChangeId(previousId + this.Promotions.Prices4FirstId, idC + gapsCount + this.Promotions.Prices4FirstId + pBaseOffset);
                            this.PricesProm.ChangeId(previousId + this.Promotions.Prices5FirstId, idC + gapsCount + this.Promotions.Prices5FirstId + pBaseOffset);
                            this.PricesProm.ChangeId(previousId + this.Promotions.Prices6FirstId, idC + gapsCount + this.Promotions.Prices6FirstId + pBaseOffset);
                            this.PricesProm.ChangeId(previousId + this.Promotions.Prices7FirstId, idC + gapsCount + this.Promotions.Prices7FirstId + pBaseOffset);
                            this.PricesProm.ChangeId(previousId + this.Promotions.Prices8FirstId, idC + gapsCount + this.Promotions.Prices8FirstId + pBaseOffset);
                            this.PricesProm.ChangeId(previousId + this.Promotions.Prices9FirstId, idC + gapsCount + this.Promotions.Prices9FirstId + pBaseOffset);
                            this.PricesProm.ChangeId(previousId + this.Promotions.Prices10FirstId, idC + gapsCount + this.Promotions.Prices10FirstId + pBaseOffset);
                            this.PricesProm.ChangeId(previousId + this.Promotions.Prices11FirstId, idC + gapsCount + this.Promotions.Prices11FirstId + pBaseOffset);
                            this.PricesProm.ChangeId(previousId + this.Promotions.Prices12FirstId, idC + gapsCount + this.Promotions.Prices12FirstId + pBaseOffset);

                            this.PriceLinesProm.ChangeId(previousId + this.Promotions.PriceLines1FirstId, idC + gapsCount + this.Promotions.PriceLines1FirstId + pBaseOffset);
                            this.PriceLinesProm.ChangeId(previousId + this.Promotions.PriceLines2FirstId, idC + gapsCount + this.Promotions.PriceLines2FirstId + pBaseOffset);
                            this.PriceLinesProm.ChangeId(previousId + this.Promotions.PriceLines3FirstId, idC + gapsCount + this.Promotions.PriceLines3FirstId + pBaseOffset);
                            this.PriceLinesProm.ChangeId(previousId + this.Promotions.PriceLines4FirstId, idC + gapsCount + this.Promotions.PriceLines4FirstId + pBaseOffset);
                            this.PriceLinesProm.ChangeId(previousId + this.Promotions.PriceLines5FirstId, idC + gapsCount + this.Promotions.PriceLines5FirstId + pBaseOffset);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            return retCode;
        }

        /// <summary>
        /// Reports the worst status across this database's own content.
        /// </summary>
        public DatabaseElementStatus GetDatabaseStatus()
        {
            return this.GetDatabaseStatus(this);
        }
        /// <summary>
        /// Returns the highest DatabaseElementStatus value found among products, categories and
        /// promotions, so a larger enum value ranks as worse. When any of the three collections is
        /// null, Available is returned without checking the others.
        /// </summary>
        public DatabaseElementStatus GetDatabaseStatus(Database pDatabase)
        {
            DatabaseElementStatus retStatus = DatabaseElementStatus.Available;
            DatabaseElementStatus tmpStatus = DatabaseElementStatus.Available;

            if (this.Products == null ||
                this.Categories == null ||
                this.Promotions == null)
            {
                return retStatus;
            }

            // Products and categories are checked against pDatabase. Promotions are checked
            // against this database's own products and categories, whatever pDatabase is.
            tmpStatus = this.Products.GetWorstStatus(pDatabase, null, false);
            if (retStatus < tmpStatus) retStatus = tmpStatus;

            tmpStatus = this.Categories.GetWorstStatus(pDatabase, null, false);
            if (retStatus < tmpStatus) retStatus = tmpStatus;

            tmpStatus = this.Promotions.GetWorstStatus(this.Products, this.Categories);
            if (retStatus < tmpStatus) retStatus = tmpStatus;

            return retStatus;
        }
        /// <summary>
        /// Builds one NoModifications synchronization entry for each product and category whose
        /// code differs from its default entry's code. Each entry's name text is looked up at Id
        /// plus NamesFirstId. Products come before categories, each in list order, and a null
        /// Products or Categories object is skipped.
        /// </summary>
        public List<DatabaseSyncronizationElement> GetSynchronizationElements()
        {
            List<DatabaseSyncronizationElement> retElements = new List<DatabaseSyncronizationElement>();

            if (this.Products != null)
            {
                for (Int32 idP = 0; idP < this.Products.Products.Count; idP++)
                {
                    // Any product whose Code equals the default product's Code is left out of the
                    // result.
                    if (this.Products.Products[idP].Code != this.Products.DefaultProduct.Code)
                    {
                        retElements.Add(new DatabaseSyncronizationElement(
                            PackageContentType.ProductSettings,
                            DatabaseSynchronizationAction.NoModifications,
                            this.Products.Products[idP].Code,
                            this.GetText(this.Products.Products[idP].Id + this.Products.NamesFirstId)));
                    }
                }
            }

            if (this.Categories != null)
            {
                for (Int32 idC = 0; idC < this.Categories.Categories.Count; idC++)
                {
                    // Categories are compared on CodeGT rather than on a Code field.
                    if (this.Categories.Categories[idC].CodeGT != this.Categories.DefaultCategory.CodeGT)
                    {
                        retElements.Add(new DatabaseSyncronizationElement(
                            PackageContentType.CategorySettings,
                            DatabaseSynchronizationAction.NoModifications,
                            this.Categories.Categories[idC].CodeGT,
                            this.GetText(this.Categories.Categories[idC].Id + this.Categories.NamesFirstId)));
                    }
                }
            }
            return retElements;
        }

        /// <summary>
        /// Convenience overload that discards the list of source message files.
        /// </summary>
        public RetCodes GetMessages(Int32 pMinId, Int32 pMaxId, out XmlCommon_Messages pMessages)
        {
            List<MessagesFiles> files = null;
            return this.GetMessages(pMinId, pMaxId, out files, out pMessages);
        }
        /// <summary>
        /// Fetches messages pMinId through pMaxId inclusive, appending them in id order, and lists
        /// each message file they came from once, in order of first appearance. The first id that
        /// GetMessage cannot return stops the loop with that code, keeping the messages already
        /// gathered. Example: pMinId 5 and pMaxId 4 run no iteration and return Ok with both
        /// outputs null.
        /// </summary>
        public RetCodes GetMessages(Int32 pMinId, Int32 pMaxId, out List<MessagesFiles> pFiles, out XmlCommon_Messages pMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            XmlCommon_Message message = null;
            GigaTouchGlobal.MessagesFiles msgFile = GigaTouchGlobal.MessagesFiles.Ts;
            Boolean fileAlreadyAdded = false;
            pFiles = new List<MessagesFiles>();
            pMessages = new XmlCommon_Messages();

            try
            {
                for (Int32 idMsg = pMinId; idMsg <= pMaxId; idMsg++)
                {
                    retCode = this.GetMessage(idMsg, out msgFile, out message);
                    if (retCode != GigaTouchGlobal.RetCodes.Ok) break;

                    pMessages.Messages.Add(message);

                    fileAlreadyAdded = false;
                    // Linear duplicate check; messages from files A, B, A give the file list A, B.
                    for (Int32 i = 0; i < pFiles.Count; i++)
                    {
                        if (pFiles[i] == msgFile)
                        {
                            fileAlreadyAdded = true;
                            break;
                        }
                    }
                    if (!fileAlreadyAdded) pFiles.Add(msgFile);
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            // Callers must test both outputs for null, since an empty file list or message set is
            // returned as null even when the code is Ok.
            if (pFiles.Count == 0) pFiles = null;
            if (pMessages.Messages.Count == 0) pMessages = null;
            return retCode;
        }

        /// <summary>
        /// Convenience overload that discards the list of source message files.
        /// </summary>
        public RetCodes GetMessages(List<Int32> pIds, out XmlCommon_Messages pMessages)
        {
            List<MessagesFiles> files = null;
            return this.GetMessages(pIds, out files, out pMessages);
        }
        /// <summary>
        /// Same as the range version, but fetches ids in the order given, so duplicate ids yield
        /// duplicate messages. A null or empty pIds returns Ok with both outputs null.
        /// </summary>
        public RetCodes GetMessages(List<Int32> pIds, out List<MessagesFiles> pFiles, out XmlCommon_Messages pMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            XmlCommon_Message message = null;
            GigaTouchGlobal.MessagesFiles msgFile = GigaTouchGlobal.MessagesFiles.Ts;
            Boolean fileAlreadyAdded = false;
            pFiles = new List<MessagesFiles>();
            pMessages = new XmlCommon_Messages();

            try
            {
                if (pIds != null)
                {
                    for (Int32 i = 0; i < pIds.Count; i++)
                    {
                        retCode = this.GetMessage(pIds[i], out msgFile, out message);
                        if (retCode != GigaTouchGlobal.RetCodes.Ok) break;

                        pMessages.Messages.Add(message);

                        fileAlreadyAdded = false;
                        for (Int32 f = 0; f < pFiles.Count; f++)
                        {
                            if (pFiles[f] == msgFile)
                            {
                                fileAlreadyAdded = true;
                                break;
                            }
                        }
                        if (!fileAlreadyAdded) pFiles.Add(msgFile);
                    }
                }
            }
            catch (Exception e)
            {
                retCode = GigaTouchGlobal.WriteException(e);
            }

            // Empty results are turned into null here as well, so callers cannot rely on receiving
            // empty collections.
            if (pFiles.Count == 0) pFiles = null;
            if (pMessages.Messages.Count == 0) pMessages = null;
            return retCode;
        }
    }

}
