/*
 * Provides the Database class with typed lookups and saves for products, categories, promotions,
 * planograms and messages, working over its XML-backed collections. Most lookups come in pairs. An
 * overload with an out parameter wraps the collection call in try/catch and turns exceptions into
 * a return code through GigaTouchGlobal.WriteException, and a convenience overload calls it and
 * maps any non-Ok code to null. Per-product texts, pictures, prices and price lines are found by
 * adding the product's Id to a per-kind first-id offset held by Products. The Save methods change
 * the in-memory data and mark the XML wrapper edited; the ...OnFile methods write to disk, and the
 * SaveFull... methods chain those writes, stopping at the first code that is not Ok.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using GigaTouch.Properties;
using GigaTouch.XmlConversion;
using GigaTouch.XmlConversion.Categories;
using GigaTouch.XmlConversion.Planogram;
using GigaTouch.XmlConversion.Products;
using GigaTouch.XmlConversion.Promotions;

namespace GigaTouch.Package
{
    public partial class Database
    {
        #region Methods

        #region Product

        /// <summary>
        /// Returns the product for pCode. Only a non-Ok return code is turned into null here; when
        /// Products is null the result is the empty product built by the out overload, not null.
        /// </summary>
        public XmlCommon_Product GetProduct(string pCode)
        {
            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            return product;
        }

        /// <summary>
        /// Delegates straight to productsXml with no null guard or try/catch, so unlike GetProduct
        /// any exception reaches the caller.
        /// </summary>
        public int GetProductIndex(string pCode)
        {
            return productsXml.GetProductIndex(pCode);
        }

        /// <summary>
        /// Out overload used by every product getter in this file. pProduct is first set to a new,
        /// empty product and is replaced by the collection lookup only when Products is not null,
        /// so a null Products gives the caller an empty product together with Ok. If the lookup
        /// throws, the assignment never happens, pProduct keeps the empty product, and the code
        /// from WriteException becomes the result.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetProduct(string pCode, out XmlCommon_Product pProduct)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            pProduct = new XmlCommon_Product();
            try
            {
                if (pProduct != null && Products != null)
                {
                    pProduct = productsXml.GetProduct(pCode);
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// The text id is product.Id plus the kind's first-id offset from Products. For example, Id
        /// 7 with NamesFirstId 2000 reads text 2007 through GetText. A failed lookup or null
        /// product leaves the empty string.
        /// </summary>
        public string GetProductLabel(string pCode)
        {
            string productLabel = "";

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                productLabel = GetText(product.Id + Products.NamesFirstId);

            return productLabel;
        }

        /// <summary>
        /// Same scheme in the Descriptions1FirstId range; an empty string means no product was
        /// found.
        /// </summary>
        public string GetProductName(string pCode)
        {
            string productName = "";

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                productName = GetText(product.Id + Products.Descriptions1FirstId);

            return productName;
        }

        /// <summary>
        /// Uses the Descriptions2FirstId range, so the label, name and description of one product
        /// sit at the same Id offset in three separate text ranges.
        /// </summary>
        public string GetProductDescription(string pCode)
        {
            string productDescription = "";

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                productDescription = GetText(product.Id + Products.Descriptions2FirstId);

            return productDescription;
        }

        /// <summary>
        /// Starts from the NoPicture resource so a missing product still yields an image to draw.
        /// Only a found product replaces it with the thumbnail at Id plus InfoPicturesFirstId.
        /// </summary>
        public Image GetProductInfoPictureThumb(string pCode)
        {
            Image returnImage = Resources.NoPicture; ;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                returnImage = GetPictureThumb(product.Id + Products.InfoPicturesFirstId);

            return returnImage;
        }

        /// <summary>
        /// Same as the info thumbnail, but read from the selection-picture id range.
        /// </summary>
        public Image GetProductSelectionPictureThumb(string pCode)
        {
            Image returnImage = Resources.NoPicture; ;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                returnImage = GetPictureThumb(product.Id + Products.SelectionPicturesFirstId);

            return returnImage;
        }

        /// <summary>
        /// Twelve price slots follow this pattern, each reading GetPriceValue at product.Id plus
        /// its own PricesNFirstId. For example, Id 3 with Prices1FirstId 100 reads price id 103. An
        /// unknown product or failed lookup yields 0, which cannot be told apart from a stored
        /// price of zero.
        /// </summary>
        public decimal GetProductPrice1(string pCode)
        {
            decimal price = (decimal)0.0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                price = GetPriceValue(product.Id + Products.Prices1FirstId);

            return price;
        }

        /// <summary>
        /// Price slot 2; only the offset differs from slot 1.
        /// </summary>
        public decimal GetProductPrice2(string pCode)
        {
            decimal price = (decimal)0.0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                price = GetPriceValue(product.Id + Products.Prices2FirstId);

            return price;
        }

        public decimal GetProductPrice3(string pCode)
        {
            decimal price = (decimal)0.0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                price = GetPriceValue(product.Id + Products.Prices3FirstId);

            return price;
        }

        public decimal GetProductPrice4(string pCode)
        {
            decimal price = (decimal)0.0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                price = GetPriceValue(product.Id + Products.Prices4FirstId);

            return price;
        }

        /// <summary>
        /// Price slot 5, from the Prices5FirstId range.
        /// </summary>
        public decimal GetProductPrice5(string pCode)
        {
            decimal price = (decimal)0.0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                price = GetPriceValue(product.Id + Products.Prices5FirstId);

            return price;
        }

        public decimal GetProductPrice6(string pCode)
        {
            decimal price = (decimal)0.0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                price = GetPriceValue(product.Id + Products.Prices6FirstId);

            return price;
        }

        public decimal GetProductPrice7(string pCode)
        {
            decimal price = (decimal)0.0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                price = GetPriceValue(product.Id + Products.Prices7FirstId);

            return price;
        }

        /// <summary>
        /// Price slot 8, from the Prices8FirstId range.
        /// </summary>
        public decimal GetProductPrice8(string pCode)
        {
            decimal price = (decimal)0.0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                price = GetPriceValue(product.Id + Products.Prices8FirstId);

            return price;
        }

        public decimal GetProductPrice9(string pCode)
        {
            decimal price = (decimal)0.0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                price = GetPriceValue(product.Id + Products.Prices9FirstId);

            return price;
        }

        public decimal GetProductPrice10(string pCode)
        {
            decimal price = (decimal)0.0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                price = GetPriceValue(product.Id + Products.Prices10FirstId);

            return price;
        }

        /// <summary>
        /// Price slot 11, from the Prices11FirstId range.
        /// </summary>
        public decimal GetProductPrice11(string pCode)
        {
            decimal price = (decimal)0.0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                price = GetPriceValue(product.Id + Products.Prices11FirstId);

            return price;
        }

        /// <summary>
        /// Last of the twelve price slots, read from the Prices12FirstId range.
        /// </summary>
        public decimal GetProductPrice12(string pCode)
        {
            decimal price = (decimal)0.0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                price = GetPriceValue(product.Id + Products.Prices12FirstId);

            return price;
        }

        /// <summary>
        /// The price-line getters mirror the price getters but return int through GetPriceLineValue
        /// and cover five slots. A result of 0 means either no product was found or the stored
        /// value is 0.
        /// </summary>
        public int GetProductPriceLine1(string pCode)
        {
            int priceLine = 0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                priceLine = GetPriceLineValue(product.Id + Products.PriceLines1FirstId);

            return priceLine;
        }

        public int GetProductPriceLine2(string pCode)
        {
            int priceLine = 0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                priceLine = GetPriceLineValue(product.Id + Products.PriceLines2FirstId);

            return priceLine;
        }

        /// <summary>
        /// Price-line slot 3, from the PriceLines3FirstId range.
        /// </summary>
        public int GetProductPriceLine3(string pCode)
        {
            int priceLine = 0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                priceLine = GetPriceLineValue(product.Id + Products.PriceLines3FirstId);

            return priceLine;
        }

        public int GetProductPriceLine4(string pCode)
        {
            int priceLine = 0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                priceLine = GetPriceLineValue(product.Id + Products.PriceLines4FirstId);

            return priceLine;
        }

        /// <summary>
        /// Fifth and last price-line slot.
        /// </summary>
        public int GetProductPriceLine5(string pCode)
        {
            int priceLine = 0;

            XmlCommon_Product product = null;
            if (GetProduct(pCode, out product) != GigaTouchGlobal.RetCodes.Ok)
            {
                product = null;
            }
            if (product != null)
                priceLine = GetPriceLineValue(product.Id + Products.PriceLines5FirstId);

            return priceLine;
        }

        #endregion Product

        #region Category

        /// <summary>
        /// Category lookup by numeric id; a non-Ok code from the out overload becomes null.
        /// </summary>
        public XmlCommon_Category GetCategory(int pId)
        {
            XmlCommon_Category returnCategory = null;
            if (GetCategory(pId, out returnCategory) != GigaTouchGlobal.RetCodes.Ok)
            {
                returnCategory = null;
            }
            return returnCategory;
        }

        /// <summary>
        /// Same shape as the product out overload. An empty category is set first and replaced from
        /// categoriesXml only when Categories is not null, so a null Categories yields an empty
        /// category with Ok. On an exception the empty category is kept and WriteException supplies
        /// the code.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetCategory(int pId, out XmlCommon_Category pCategory)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            pCategory = new XmlCommon_Category();
            try
            {
                if (pCategory != null && Categories != null)
                {
                    pCategory = categoriesXml.GetCategory(pId);
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Unlike the product and promotion index getters, this one guards against a null
        /// Categories and returns -1 in that case; otherwise the index comes from
        /// Categories.GetIndex.
        /// </summary>
        public int GetCategoryIndex(string pCode)
        {
            int index = -1;
            if (Categories != null)
                index = Categories.GetIndex(pCode);
            return index;
        }

        /// <summary>
        /// Lookup by code instead of id, with the same mapping of non-Ok codes to null.
        /// </summary>
        public XmlCommon_Category GetCategory(string pCode)
        {
            XmlCommon_Category returnCategory = null;
            if (GetCategory(pCode, out returnCategory) != GigaTouchGlobal.RetCodes.Ok)
            {
                returnCategory = null;
            }
            return returnCategory;
        }

        /// <summary>
        /// Same pattern as the id overload, but the lookup is categoriesXml.GetCategory(pCode).
        /// </summary>
        public GigaTouchGlobal.RetCodes GetCategory(string pCode, out XmlCommon_Category pCategory)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            pCategory = new XmlCommon_Category();
            try
            {
                if (pCategory != null && Categories != null)
                {
                    pCategory = categoriesXml.GetCategory(pCode);
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        #endregion Category

        #region Promotion

        /// <summary>
        /// Promotion by id; a non-Ok code becomes null.
        /// </summary>
        public XmlPromotions_Promotion GetPromotion(int pId)
        {
            XmlPromotions_Promotion returnPromotion = null;
            if (GetPromotion(pId, out returnPromotion) != GigaTouchGlobal.RetCodes.Ok)
            {
                returnPromotion = null;
            }
            return returnPromotion;
        }

        /// <summary>
        /// An empty promotion is set first and replaced from promotionsXml only when Promotions is
        /// not null; exceptions leave it empty and return the WriteException code.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetPromotion(int pId, out XmlPromotions_Promotion pPromotion)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            pPromotion = new XmlPromotions_Promotion();
            try
            {
                if (pPromotion != null && Promotions != null)
                {
                    pPromotion = promotionsXml.GetPromotion(pId);
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Unlike the other convenience getters, this one does not use its out overload. It
        /// resolves the index through promotionsXml and then reads Promotions.Promotions at that
        /// index, and an index of -1 gives null. It has no try/catch, so exceptions reach the
        /// caller.
        /// </summary>
        public XmlPromotions_Promotion GetPromotion(string pCode)
        {
            XmlPromotions_Promotion returnPromotion = null;
            int promotionIndex = -1;
            promotionIndex = GetPromotionIndex(pCode);
            if (promotionIndex != -1)
                returnPromotion = Promotions.Promotions[promotionIndex];
            else
                returnPromotion = null;
            return returnPromotion;
        }

        /// <summary>
        /// Code lookup through promotionsXml.GetPromotion; errors become a return code and leave
        /// the empty promotion in pPromotion.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetPromotion(string pCode, out XmlPromotions_Promotion pPromotion)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            pPromotion = new XmlPromotions_Promotion();
            try
            {
                if (pPromotion != null && Promotions != null)
                {
                    pPromotion = promotionsXml.GetPromotion(pCode);
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Passes straight through to promotionsXml with no null guard or exception handling.
        /// </summary>
        public int GetPromotionIndex(string pCode)
        {
            return promotionsXml.GetPromotionIndex(pCode);
        }

        #endregion Promotion

        #region Planogram

        /// <summary>
        /// PlanogramsXml holds one wrapper per planogram, and the search matches the wrapped
        /// Planogram.Id. Returns -1 when the list is null or nothing matches, which the save
        /// methods below use as their not-found signal.
        /// </summary>
        public int GetPlanogramIndex(int pId)
        {
            int index = -1;
            if (PlanogramsXml != null)
                index = PlanogramsXml.FindIndex(plan => plan.Planogram.Id == pId);
            return index;
        }

        /// <summary>
        /// Matches the wrapper's NumericName instead of an id; pCode must be exactly equal to it.
        /// </summary>
        public int GetPlanogramIndex(string pCode)
        {
            int index = -1;
            if (PlanogramsXml != null)
                index = PlanogramsXml.FindIndex(plan => plan.NumericName == pCode);
            return index;
        }

        /// <summary>
        /// An unknown id gives the empty planogram built by the out overload rather than null,
        /// because the code for that case is Ok. Only an exception produces null here.
        /// </summary>
        public XmlPlanogram_Planogram GetPlanogram(int pId)
        {
            XmlPlanogram_Planogram returnPlanogram = null;
            if (GetPlanogram(pId, out returnPlanogram) != GigaTouchGlobal.RetCodes.Ok)
            {
                returnPlanogram = null;
            }
            return returnPlanogram;
        }

        /// <summary>
        /// Searches the wrappers for a matching Planogram.Id and hands back the planogram held by
        /// the first match. If the list is null or nothing matches, the empty planogram set up
        /// front is kept and Ok is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetPlanogram(int pId, out XmlPlanogram_Planogram pPlanogram)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            XmlPlanogram planogram = null;
            pPlanogram = new XmlPlanogram_Planogram();
            try
            {
                if (pPlanogram != null)
                {
                    if (PlanogramsXml != null)
                        planogram = PlanogramsXml.Find(plan => plan.Planogram.Id == pId);

                    if (planogram != null)
                    {
                        pPlanogram = planogram.Planogram;
                    }
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        public XmlPlanogram_Position GetPlanogramPosition(int pPlanogramId, int pId)
        {
            XmlPlanogram_Position returnPlanogramPosition = null;
            if (GetPlanogramPosition(pPlanogramId, pId, out returnPlanogramPosition) != GigaTouchGlobal.RetCodes.Ok)
            {
                returnPlanogramPosition = null;
            }
            return returnPlanogramPosition;
        }

        /// <summary>
        /// Resolves the planogram first and asks it for the position only when that step returns Ok
        /// with a non-null planogram. An unknown planogram id comes back as an empty planogram with
        /// Ok, so GetPosition then runs on that empty planogram. A non-Ok code from GetPlanogram
        /// becomes this method's result and leaves the empty position in pPlanogramPosition.
        /// </summary>
        public GigaTouchGlobal.RetCodes GetPlanogramPosition(int pPlanogramId, int pId, out XmlPlanogram_Position pPlanogramPosition)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            XmlPlanogram_Planogram planogram = null;
            pPlanogramPosition = new XmlPlanogram_Position();
            try
            {
                if (pPlanogramPosition != null)
                {
                    returnCode = GetPlanogram(pPlanogramId, out planogram);
                    if (returnCode == GigaTouchGlobal.RetCodes.Ok && planogram != null)
                    {
                        pPlanogramPosition = planogram.GetPosition(pId);
                    }
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        #endregion Planogram

        #region Messages

        /// <summary>
        /// A message counts as read-only unless it can be loaded. An id of -1, a non-Ok GetMessage
        /// or a null message all give true, so anything that cannot be loaded is treated as not
        /// editable. Only a loaded message reports its own ReadOnly flag.
        /// </summary>
        public bool IsMessageReadOnly(int pMessageId)
        {
            bool returnReadOnly = false;
            XmlCommon_Message message = null;
            if (pMessageId != -1)
            {
                if (GetMessage(pMessageId, out message) == GigaTouchGlobal.RetCodes.Ok && message != null)
                {
                    returnReadOnly = message.ReadOnly;
                }
                else
                {
                    returnReadOnly = true;
                }
            }
            else
            {
                returnReadOnly = true;
            }
            return returnReadOnly;
        }

        #endregion Messages

        #region Save

        /// <summary>
        /// Saves an edited product in memory only; writing to disk is left to the ...OnFile
        /// methods. When the code changed, UpdateProductCode runs first with the old and new codes,
        /// and its three out flags are passed straight back to the caller. Each later step runs
        /// only if the previous one returned Ok. A null product does nothing and returns Ok with
        /// all flags false.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveProduct(XmlCommon_Product pProduct, string pOldCode, out bool pEditedCategories, out bool pEditedPromotions, out bool pEditedPlanograms)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            pEditedCategories = false;
            pEditedPromotions = false;
            pEditedPlanograms = false;
            try
            {
                if (pProduct != null)
                {
                    // An unchanged code skips the code update and leaves all three flags false.
                    if (pProduct.Code != pOldCode)
                        returnCode = UpdateProductCode(pOldCode, pProduct.Code, out pEditedCategories, out pEditedPromotions, out pEditedPlanograms);

                    if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                        returnCode = Products.SetProduct(pProduct);

                    // The edited flag is set last, so a failed code update or SetProduct leaves it
                    // untouched.
                    if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                        returnCode = ProductsXml.SetEdited(true);
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Writes everything tied to products in a fixed order: the products XML, then the product
        /// messages, pictures, prices and price-lines files. Each step runs only when all earlier
        /// ones returned Ok, so a failure means the later files are not saved by this call.
        /// forceIfNotEdited is passed unchanged to every step.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveFullProductsOnFile(bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SaveProductsOnFile(forceIfNotEdited);
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SaveMessagesOnFile(new List<GigaTouchGlobal.MessagesFiles> { GigaTouchGlobal.MessagesFiles.Products }, forceIfNotEdited);
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SavePicturesOnFile(new List<GigaTouchGlobal.PicturesFiles> { GigaTouchGlobal.PicturesFiles.Products }, forceIfNotEdited);
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SavePricesOnFile(new List<GigaTouchGlobal.PricesFiles> { GigaTouchGlobal.PricesFiles.Products }, forceIfNotEdited);
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SavePriceLinesOnFile(new List<GigaTouchGlobal.PriceLinesFiles> { GigaTouchGlobal.PriceLinesFiles.Products }, forceIfNotEdited);
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Saves the products XML in Overwrite mode, passing the force flag on to SaveProductsXml.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveProductsOnFile(bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SaveProductsXml(GigaTouchGlobal.SaveMode.Overwrite, forceIfNotEdited);
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Category counterpart of SaveProduct. The comparison uses CodeGT, and only promotions can
        /// be reported as edited by the code update. Steps stop at the first non-Ok code; a null
        /// category returns Ok and leaves the flag false.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveCategory(XmlCommon_Category pCategory, string pOldCode, out bool pEditedPromotions)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            pEditedPromotions = false;
            try
            {
                if (pCategory != null)
                {
                    if (pCategory.CodeGT != pOldCode)
                        returnCode = UpdateCategoryCode(pOldCode, pCategory.CodeGT, out pEditedPromotions);

                    if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                        returnCode = Categories.SetCategory(pCategory);

                    if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                        returnCode = CategoriesXml.SetEdited(true);
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Saves the categories XML, then the category messages and pictures. Unlike the product
        /// and promotion chains, this one has no prices or price-lines step.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveFullCategoriesOnFile(bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SaveCategoriesOnFile(forceIfNotEdited);
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SaveMessagesOnFile(new List<GigaTouchGlobal.MessagesFiles> { GigaTouchGlobal.MessagesFiles.Categories }, forceIfNotEdited);
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SavePicturesOnFile(new List<GigaTouchGlobal.PicturesFiles> { GigaTouchGlobal.PicturesFiles.Categories }, forceIfNotEdited);
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Saves the categories XML in Overwrite mode with the given force flag.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveCategoriesOnFile(bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SaveCategoriesXml(GigaTouchGlobal.SaveMode.Overwrite, forceIfNotEdited);
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Takes no old-code parameter, so no code update runs before SetPromotion. The wrapper is
        /// marked edited only when SetPromotion returns Ok, and a null promotion returns Ok without
        /// change.
        /// </summary>
        public GigaTouchGlobal.RetCodes SavePromotion(XmlPromotions_Promotion pPromotion)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (pPromotion != null)
                {
                    returnCode = Promotions.SetPromotion(pPromotion);

                    if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                        returnCode = PromotionsXml.SetEdited(true);
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Longest chain in this file: the promotions XML, messages, pictures, prices, price lines
        /// and finally the time bands XML, each run only after the previous step returned Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveFullPromotionsOnFile(bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SavePromotionsOnFile(forceIfNotEdited);
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SaveMessagesOnFile(new List<GigaTouchGlobal.MessagesFiles> { GigaTouchGlobal.MessagesFiles.Promotions }, forceIfNotEdited);
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SavePicturesOnFile(new List<GigaTouchGlobal.PicturesFiles> { GigaTouchGlobal.PicturesFiles.Promotions }, forceIfNotEdited);
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SavePricesOnFile(new List<GigaTouchGlobal.PricesFiles> { GigaTouchGlobal.PricesFiles.Promotions }, forceIfNotEdited);
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SavePriceLinesOnFile(new List<GigaTouchGlobal.PriceLinesFiles> { GigaTouchGlobal.PriceLinesFiles.Promotions }, forceIfNotEdited);
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SaveTimeBandsXml(GigaTouchGlobal.SaveMode.Overwrite, forceIfNotEdited);
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Saves the promotions XML in Overwrite mode with the given force flag.
        /// </summary>
        public GigaTouchGlobal.RetCodes SavePromotionsOnFile(bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SavePromotionsXml(GigaTouchGlobal.SaveMode.Overwrite, forceIfNotEdited);
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Finds the stored wrapper by the planogram's own Id, puts pPlanogram in its place and
        /// marks that wrapper edited. An Id with no wrapper yields PlanogramNotFound instead of
        /// adding a new entry; a null argument returns Ok without change.
        /// </summary>
        public GigaTouchGlobal.RetCodes SavePlanogram(XmlPlanogram_Planogram pPlanogram)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            int planogramIndex = -1;
            try
            {
                if (pPlanogram != null)
                {
                    planogramIndex = GetPlanogramIndex(pPlanogram.Id);
                    if (planogramIndex != -1)
                    {
                        planogramsXml[planogramIndex].Planogram = pPlanogram;
                        returnCode = PlanogramsXml[planogramIndex].SetEdited(true);
                    }
                    else
                        returnCode = GigaTouchGlobal.RetCodes.PlanogramNotFound;
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Replaces one position inside a stored planogram, matched by pPosition.Id. A missing
        /// planogram gives PlanogramNotFound. A missing position leaves returnCode at Ok with
        /// nothing replaced and the wrapper not marked edited.
        /// </summary>
        public GigaTouchGlobal.RetCodes SavePlanogramPosition(int pPlanogramId, XmlPlanogram_Position pPosition)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            int planogramIndex = -1;
            int planogramPositionIndex = -1;
            try
            {
                if (pPosition != null)
                {
                    planogramIndex = GetPlanogramIndex(pPlanogramId);
                    if (planogramIndex != -1)
                    {
                        planogramPositionIndex = planogramsXml[planogramIndex].Planogram.GetPositionIndex(pPosition.Id);
                        if (planogramPositionIndex != -1)
                        {
                            planogramsXml[planogramIndex].Planogram.Positions[planogramPositionIndex] = pPosition;
                            returnCode = PlanogramsXml[planogramIndex].SetEdited(true);
                        }
                    }
                    else
                        returnCode = GigaTouchGlobal.RetCodes.PlanogramNotFound;
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Saves every planogram wrapper in list order. After the first non-Ok result the loop
        /// keeps running but skips the remaining saves, so that code is the one returned. A null
        /// list returns Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes SavePlanogramsOnFile(bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (planogramsXml != null)
                {
                    for (int i = 0; i < planogramsXml.Count; i++)
                    {
                        if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                            returnCode = SavePlanogramsOnFile(planogramsXml[i], forceIfNotEdited);
                    }
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Handles a single wrapper, saving it in Overwrite mode with the given force flag.
        /// </summary>
        public GigaTouchGlobal.RetCodes SavePlanogramsOnFile(XmlPlanogram pPlanogram, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                    returnCode = SavePlanogramsXml(pPlanogram, GigaTouchGlobal.SaveMode.Overwrite, forceIfNotEdited);
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Resolves the index by id and, when it lies within the list, saves the planogram
        /// currently held in memory through the three-argument overload. An unknown id or a null
        /// list returns Ok without saving.
        /// </summary>
        public GigaTouchGlobal.RetCodes SavePlanogramOnFile(int pPlanogramId, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            int planogramIndex = -1;
            try
            {
                planogramIndex = GetPlanogramIndex(pPlanogramId);
                if (planogramsXml != null && planogramIndex != -1 && planogramsXml.Count > planogramIndex)
                {
                    returnCode = SavePlanogramOnFile(pPlanogramId, planogramsXml[planogramIndex].Planogram, forceIfNotEdited);
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Looks the index up again from pPlanogramId and passes it, together with pPlanogram as
        /// given, to SavePlanogramXml. The planogram written therefore need not be the instance
        /// held in the list. An unknown id does nothing and returns Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes SavePlanogramOnFile(int pPlanogramId, XmlPlanogram_Planogram pPlanogram, bool forceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            int planogramIndex = -1;
            try
            {
                planogramIndex = GetPlanogramIndex(pPlanogramId);
                if (planogramIndex != -1)
                {
                    returnCode = SavePlanogramXml(planogramIndex, pPlanogram, GigaTouchGlobal.SaveMode.Overwrite, forceIfNotEdited);
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        /// <summary>
        /// Changes one language's text in an existing message and saves the whole message to the
        /// file that GetMessage reported it in. The Fail start value is replaced at once by
        /// GetMessage's code. When the message is missing or has no text for pLanguageId, nothing
        /// is saved and GetMessage's code is returned, which can be Ok. A missing language entry is
        /// never added here, and with no try/catch, exceptions reach the caller.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveText(int pId, string pText, int pLanguageId)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Fail;
            GigaTouchGlobal.MessagesFiles messageFile = GigaTouchGlobal.MessagesFiles.Unknown;
            XmlCommon_Message message = null;
            XmlCommon_MessageText messageText = null;
            returnCode = GetMessage(pId, out messageFile, out message);
            if (returnCode == GigaTouchGlobal.RetCodes.Ok && message != null)
            {
                // List.Find returns the first text with this LanguageId, or null when there is
                // none.
                messageText = message.MessageTextList.Find(temp => temp.LanguageId == pLanguageId);
                if (messageText != null)
                {
                    messageText.Text = pText;
                    returnCode = SaveMessage(messageFile, message);
                }
            }

            return returnCode;
        }

        /// <summary>
        /// Collects the messages of the products, categories and promotions files and saves them
        /// without force, so only messages flagged Edited are written. The code from GetMessages is
        /// not checked; if mess stays null, the save below does nothing and returns Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessages()
        {
            XmlCommon_Messages mess = null;
            List<GigaTouchGlobal.MessagesFiles> messagesFiles = new List<GigaTouchGlobal.MessagesFiles>
            {
                GigaTouchGlobal.MessagesFiles.Products
                , GigaTouchGlobal.MessagesFiles.Categories
                , GigaTouchGlobal.MessagesFiles.Promotions
            };
            GetMessages(messagesFiles, out mess);
            return SaveMessages(mess, false);
        }


        /// <summary>
        /// Keeps force off, so only edited messages are saved, but still applies
        /// pDefaultLanguageId.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessages(XmlCommon_Messages pMessages, int pDefaultLanguageId)
        {
            return SaveMessages(pMessages, pDefaultLanguageId, false);
        }

        /// <summary>
        /// Passes the current DefaultLanguageId, so the language assignment in the full overload
        /// changes nothing.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessages(XmlCommon_Messages pMessages, bool pForceIfNotEdited)
        {
            return SaveMessages(pMessages, DefaultLanguageId, pForceIfNotEdited);
        }

        /// <summary>
        /// Applies pDefaultLanguageId to DefaultLanguageId before saving, and that change stays
        /// even when there are no messages or a save fails. Each message is then saved if it is
        /// Edited, or if force is on and it is not ReadOnly, so a read-only message is written only
        /// when edited. For example, with force on, the messages [edited, unedited read-only,
        /// unedited plain] save the first and the third.
        /// </summary>
        public GigaTouchGlobal.RetCodes SaveMessages(XmlCommon_Messages pMessages, int pDefaultLanguageId, bool pForceIfNotEdited)
        {
            GigaTouchGlobal.RetCodes returnCode = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                if (returnCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (DefaultLanguageId != pDefaultLanguageId)
                        DefaultLanguageId = pDefaultLanguageId;
                }
                if (returnCode == GigaTouchGlobal.RetCodes.Ok
                    && pMessages != null
                    && pMessages.Messages != null)
                {
                    for (int i = 0; i < pMessages.Messages.Count; i++)
                    {
                        if (pMessages.Messages[i].Edited
                            || (pForceIfNotEdited && !pMessages.Messages[i].ReadOnly))
                        {
                            returnCode = SaveMessage(pMessages.Messages[i]);
                        }
                        // Checked after every message, including skipped ones, whose code is still
                        // Ok from before; the first failure stops the loop and is returned.
                        if (returnCode != GigaTouchGlobal.RetCodes.Ok)
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                returnCode = GigaTouchGlobal.WriteException(ex);
            }
            return returnCode;
        }

        #endregion Save

        #endregion Methods
    }
}
