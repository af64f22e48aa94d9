/*
 * Holds the parsed XML sections of one database (products, categories, promotions with their
 * messages, pictures, prices, price lines and time bands, plus a list of planograms) and tracks
 * where the database lives on disk. Each section is held as a wrapper object, and public
 * properties unwrap it to its root content, returning null or a fallback value when the wrapper
 * was never set. Structure version and machine type are derived per section from that content and
 * feed the VersionManager checks that decide which features each section allows. SetPaths
 * classifies a full folder path as temporary, inside the repository or external, then sets the
 * repository and unpacked paths to match.
 */
using GigaTouch.GTGlobal;
using System;
using System.Collections.Generic;
using System.Linq;

using GigaTouch.XmlConversion;
using GigaTouch.XmlConversion.Categories;
using GigaTouch.XmlConversion.Promotions;
using GigaTouch.XmlConversion.Products;
using GigaTouch.XmlConversion.Planogram;

namespace GigaTouch.Package
{
    public partial class Database
    {
        #region Fields

        //Define XmlList
        private XmlProducts productsXml;
        /// <summary>
        /// Product-related wrappers; a null wrapper means that section is not loaded, which is what
        /// the Has* flags test.
        /// </summary>
        private XmlMessagesProd messagesProdXml;
        private XmlPicturesProd picturesProdXml;
        private XmlPricesProd pricesProdXml;
        private XmlPriceLinesProd priceLinesProdXml;

        /// <summary>
        /// Category wrappers, unpacked by the Categories, MessagesCat and PicturesCat properties
        /// below.
        /// </summary>
        private XmlCategories categoriesXml;
        private XmlMessagesCat messagesCatXml;
        private XmlPicturesCat picturesCatXml;

        /// <summary>
        /// Promotion wrappers; promotions are optional, since HasDatabase does not require them.
        /// </summary>
        private XmlPromotions promotionsXml;
        private XmlMessagesProm messagesPromXml;
        private XmlPicturesProm picturesPromXml;
        private XmlPricesProm pricesPromXml;
        private XmlPriceLinesProm priceLinesPromXml;
        private XmlTimeBands timeBandsXml;

        /// <summary>
        /// One entry per planogram file; lookups match an entry by the end of its file name without
        /// extension, so list order decides ties.
        /// </summary>
        private List<XmlPlanogram> planogramsXml;

        /// <summary>
        /// Raw paths, possibly with a trailing backslash; the public getters trim it, and SetPaths
        /// replaces both values.
        /// </summary>
        private string repositoryPath = "";
        private string unpackedPath = "";

        private SchemaChecker schemaChecker;
        private SyntaxChecker syntaxChecker;

        /// <summary>
        /// The database starts out Closed.
        /// </summary>
        private GigaTouchGlobal.XmlStatus status = GigaTouchGlobal.XmlStatus.Closed;
        private bool statusOpened;
        private bool statusLoaded;

        private DatabaseStructure structure;

        #endregion

        #region Fields Status get/set

        public bool StatusOpened
        {
            get { return statusOpened; }
            set { statusOpened = value; }
        }
        public bool StatusLoaded
        {
            get { return statusLoaded; }
            set { statusLoaded = value; }
        }

        public DatabaseStructure Structure
        {
            get { return structure; }
            set { structure = value; }
        }

        #endregion

        #region Fields XmlLists get/set

        //Set/get XmlList
        public XmlProducts ProductsXml
        {
            get { return productsXml; }
            set { productsXml = value; }
        }
        public XmlMessagesProd MessagesProdXml
        {
            get { return messagesProdXml; }
            set { messagesProdXml = value; }
        }
        public XmlPicturesProd PicturesProdXml
        {
            get { return picturesProdXml; }
            set { picturesProdXml = value; }
        }
        public XmlPricesProd PricesProdXml
        {
            get { return pricesProdXml; }
            set { pricesProdXml = value; }
        }
        public XmlPriceLinesProd PriceLinesProdXml
        {
            get { return priceLinesProdXml; }
            set { priceLinesProdXml = value; }
        }

        public XmlCategories CategoriesXml
        {
            get { return categoriesXml; }
            set { categoriesXml = value; }
        }
        public XmlMessagesCat MessagesCatXml
        {
            get { return messagesCatXml; }
            set { messagesCatXml = value; }
        }
        public XmlPicturesCat PicturesCatXml
        {
            get { return picturesCatXml; }
            set { picturesCatXml = value; }
        }

        public XmlPromotions PromotionsXml
        {
            get { return promotionsXml; }
            set { promotionsXml = value; }
        }
        public XmlMessagesProm MessagesPromXml
        {
            get { return messagesPromXml; }
            set { messagesPromXml = value; }
        }
        public XmlPicturesProm PicturesPromXml
        {
            get { return picturesPromXml; }
            set { picturesPromXml = value; }
        }
        public XmlPricesProm PricesPromXml
        {
            get { return pricesPromXml; }
            set { pricesPromXml = value; }
        }
        public XmlPriceLinesProm PriceLinesPromXml
        {
            get { return priceLinesPromXml; }
            set { priceLinesPromXml = value; }
        }
        public XmlTimeBands TimeBandsXml
        {
            get { return timeBandsXml; }
            set { timeBandsXml = value; }
        }

        public List<XmlPlanogram> PlanogramsXml
        {
            get { return planogramsXml; }
            set { planogramsXml = value; }
        }

        //Unpack
        public XmlProducts_Products Products
        {
            // Returns null when the wrapper is absent rather than throwing, so callers must
            // null-check the result.
            get
            {
                if (ProductsXml == null) return null;
                return ProductsXml.Products;
            }

            // When ProductsXml is null the assigned value is dropped silently; load the wrapper
            // first or the assignment is lost. The other unpacking setters below follow the same
            // rule.
            set
            {
                if (ProductsXml != null) ProductsXml.Products = value;
            }
        }

        //Unpack
        public XmlProducts_Messages MessagesProd
        {
            get
            {
                if (MessagesProdXml == null) return null;
                return MessagesProdXml.Messages;
            }

            set
            {
                if (MessagesProdXml != null) MessagesProdXml.Messages = value;
            }
        }
        public XmlProducts_Pictures PicturesProd
        {
            get
            {
                if (PicturesProdXml == null) return null;
                return PicturesProdXml.Pictures;
            }

            set
            {
                if (PicturesProdXml != null) PicturesProdXml.Pictures = value;
            }
        }
        public XmlProducts_Pictures PicturesProdInfo
        {
            // Filters the product pictures starting at Products.InfoPicturesFirstId over a span of
            // SingleInfoIdSpan ids. Only PicturesProdXml is null-checked here, so Products must
            // also be loaded because its values are read.
            get
            {
                if (PicturesProdXml == null) return null;
                else return PicturesProdXml.InfoPictures(Products.InfoPicturesFirstId, Products.SingleInfoIdSpan);
            }
        }
        public XmlProducts_Pictures PicturesProdSelection
        {
            // Same filtering as PicturesProdInfo, but it starts at SelectionPicturesFirstId. It
            // still uses SingleInfoIdSpan as the span, and it has the same precondition that
            // Products is loaded.
            get
            {
                if (PicturesProdXml == null) return null;
                else return PicturesProdXml.SelectionPictures(Products.SelectionPicturesFirstId, Products.SingleInfoIdSpan);
            }
        }

        public XmlProducts_Prices PricesProd
        {
            get
            {
                if (PricesProdXml == null) return null;
                return PricesProdXml.Prices;
            }

            set
            {
                if (PricesProdXml != null) PricesProdXml.Prices = value;
            }
        }
        public XmlProducts_PriceLines PriceLinesProd
        {
            get
            {
                if (PriceLinesProdXml == null) return null;
                return PriceLinesProdXml.PriceLines;
            }

            set
            {
                if (PriceLinesProdXml != null) PriceLinesProdXml.PriceLines = value;
            }
        }

        //Unpack
        public XmlCategories_Categories Categories
        {
            get
            {
                if (CategoriesXml == null) return null;
                return CategoriesXml.Categories;
            }

            set
            {
                if (CategoriesXml != null) CategoriesXml.Categories = value;
            }
        }

        //Unpack
        public XmlCategories_Messages MessagesCat
        {
            get
            {
                if (MessagesCatXml == null) return null;
                return MessagesCatXml.Messages;
            }

            set
            {
                if (MessagesCatXml != null) MessagesCatXml.Messages = value;
            }
        }

        public XmlCategories_Pictures PicturesCat
        {
            get
            {
                if (PicturesCatXml == null) return null;
                return PicturesCatXml.Pictures;
            }

            set
            {
                if (PicturesCatXml != null) PicturesCatXml.Pictures = value;
            }
        }

        //Unpack
        public XmlPromotions_Promotions Promotions
        {
            get
            {
                if (PromotionsXml == null) return null;
                return PromotionsXml.Promotions;
            }

            set
            {
                if (PromotionsXml != null) PromotionsXml.Promotions = value;
            }
        }
        public XmlPromotions_Messages MessagesProm
        {
            get
            {
                if (MessagesPromXml == null) return null;
                return MessagesPromXml.Messages;
            }

            set
            {
                if (MessagesPromXml != null) MessagesPromXml.Messages = value;
            }
        }
        public XmlPromotions_Pictures PicturesProm
        {
            get
            {
                if (PicturesPromXml == null) return null;
                return PicturesPromXml.Pictures;
            }

            set
            {
                if (PicturesPromXml != null) PicturesPromXml.Pictures = value;
            }
        }
        public XmlPromotions_Prices PricesProm
        {
            get
            {
                if (PricesPromXml == null) return null;
                return PricesPromXml.Prices;
            }

            set
            {
                if (PricesPromXml != null) PricesPromXml.Prices = value;
            }
        }
        public XmlPromotions_PriceLines PriceLinesProm
        {
            get
            {
                if (PriceLinesPromXml == null) return null;
                return PriceLinesPromXml.PriceLines;
            }

            set
            {
                if (PriceLinesPromXml != null) PriceLinesPromXml.PriceLines = value;
            }
        }
        public XmlPromotions_TimeBands TimeBands
        {
            get
            {
                if (TimeBandsXml == null) return null;
                return TimeBandsXml.TimeBands;
            }

            set
            {
                if (TimeBandsXml != null) TimeBandsXml.TimeBands = value;
            }
        }

        #endregion
        
        #region Fields HasXml get

        /// <summary>
        /// These flags test only whether a wrapper object exists, not whether it has content.
        /// HasDatabase needs both products and categories, while promotions and planograms may be
        /// absent.
        /// </summary>
        public bool HasProducts { get { return ProductsXml != null; } }
        public bool HasCategories { get { return CategoriesXml != null; } }
        public bool HasPromotions { get { return PromotionsXml != null; } }
        public bool HasPlanograms { get { return PlanogramsXml != null; } }
        public bool HasDatabase { get { return HasProducts && HasCategories; } }

        #endregion

        #region Fields Language get/set

        /// <summary>
        /// Both ids start at -1 until something assigns them.
        /// </summary>
        int defaultLanguageId = -1;
        int currentLanguageId = -1;

        public int DefaultLanguageId
        {
            get { return defaultLanguageId; }
            set { defaultLanguageId = value; }
        }
        public int CurrentLanguageId
        {
            get { return currentLanguageId; }
            set { currentLanguageId = value; }
        }

        #endregion

        /// <summary>
        /// Joins the product name of each link's Code in list order, with "; " between entries. Two
        /// links to products named A and B give "A; B". A null or empty list gives "".
        /// </summary>
        public string GetLinkedLabelsString(List<XmlCommon_LinkToProduct> pLinks)
        {
            string lLabels = "";
            if (pLinks != null)
            {
                for (int i = 0; i < pLinks.Count; i++)
                {
                    // The separator is added before every entry but the first, so the result has
                    // no leading or trailing "; ".
                    if (lLabels != "") lLabels += "; ";
                    lLabels += GetProductName(pLinks[i].Code);
                }
            }
            return lLabels;
        }

        /// <summary>
        /// Returns 0 when the products section is not loaded, and ignores writes in that case.
        /// </summary>
        public int ProductInitMarker 
        {
            get
            {
                if (Products == null) return 0;
                return Products.InitMarker;
            }
            set
            {
                if (Products != null) Products.InitMarker = value;
            }
        }
        public int CategoryInitMarker
        {
            get
            {
                if (Categories == null) return 0;
                return Categories.InitMarker;
            }
            set
            {
                if (Categories != null) Categories.InitMarker = value;
            }
        }
        public int PromotionInitMarker
        {
            get
            {
                if (Promotions == null) return 0;
                return Promotions.InitMarker;
            }
            set
            {
                if (Promotions != null) Promotions.InitMarker = value;
            }
        }

        /// <summary>
        /// Scans the planogram list in order and returns the InitMarker of the first file whose
        /// name, without extension, ends with pCodePart. With pCodePart "03", both "Plan03" and
        /// "Plan103" match, and whichever comes first wins. Returns 0 when there are no planograms
        /// or no match.
        /// </summary>
        public int PlanogramInitMarker(string pCodePart)
        {
            int lMarker = 0;
            if (HasPlanograms)
            {
                for (int i = 0; i < planogramsXml.Count; i++)
                {
                    // The match is a suffix test, so an empty pCodePart matches the first file in
                    // the list.
                    if (SystemUtil.GetFileName_noExt(planogramsXml[i].FileName).EndsWith(pCodePart))
                    {
                        lMarker = planogramsXml[i].Planogram.InitMarker;
                        break;
                    }
                }
            }
            return lMarker;
        }

        #region Fields StructureVersion - MachineType get

        /// <summary>
        /// A section that is not loaded reports GigaTouchGlobal.DefaultValue_Version instead of
        /// null, so the VersionManager checks below always get a version.
        /// </summary>
        public FlexibleVersion ProductStructureVersion  // StructureVersion should not be null
        {
            get
            {
                return (!HasProducts ? GigaTouchGlobal.DefaultValue_Version : Products.StructureVersion);
            }
        }
        public FlexibleVersion CategoryStructureVersion
        {
            get
            {
                return (!HasCategories ? GigaTouchGlobal.DefaultValue_Version : Categories.StructureVersion);
            }
        }
        public FlexibleVersion PromotionStructureVersion
        {
            get
            {
                return (!HasPromotions ? GigaTouchGlobal.DefaultValue_Version : Promotions.StructureVersion);
            }
        }
        public FlexibleVersion PlanogramStructureVersion
        {
            // Reads the version of the planogram whose file name ends with "00"; if none matches,
            // the lookup falls back to the default version.
            get
            {
                return (!HasPlanograms ? GigaTouchGlobal.DefaultValue_Version : PlanogramStructureVersionFromCode("00"));
            }
        }         
        /// <summary>
        /// Uses the same first-suffix-match scan as PlanogramInitMarker, with DefaultValue_Version
        /// when nothing matches.
        /// </summary>
        public FlexibleVersion PlanogramStructureVersionFromCode(string pCodePart)
        {
            FlexibleVersion pVersion = GigaTouchGlobal.DefaultValue_Version;
            if (HasPlanograms)
            {
                for (int i = 0; i < planogramsXml.Count; i++)
                {
                    if (SystemUtil.GetFileName_noExt(planogramsXml[i].FileName).EndsWith(pCodePart))
                    {
                        pVersion = planogramsXml[i].Planogram.StructureVersion;
                        break;
                    }
                }
            }
            return pVersion;
        }
        public string ProductMachineType    // Should never be null, failsafe to NONE so that the database cannot be opened
        {
            get
            {
                // A missing section yields "FF"; the same fallback applies to categories,
                // promotions and planograms.
                return (!HasProducts ? "FF" : Products.MachineType);
            }
        }

        public string CategoryMachineType
        {
            get
            {
                return (!HasCategories ? "FF" : Categories.MachineType);
            }
        }

        public string PromotionMachineType
        {
            get
            {
                return (!HasPromotions ? "FF" : Promotions.MachineType);
            }
        }

        public string PlanogramMachineType
        {
            get
            {
                // Like PlanogramStructureVersion, this reads only the planogram whose file name
                // ends with "00".
                return (!HasPlanograms ? "FF" : PlanogramMachineTypeFromCode("00"));
            }
        }
        /// <summary>
        /// Uses the same first-suffix-match scan as the other planogram lookups, returning "FF"
        /// when there are no planograms or no file matches.
        /// </summary>
        public string PlanogramMachineTypeFromCode(string pCodePart)
        {
            string pMachineType = "FF";
            if (HasPlanograms)
            {
                for (int i = 0; i < planogramsXml.Count; i++)
                {
                    if (SystemUtil.GetFileName_noExt(planogramsXml[i].FileName).EndsWith(pCodePart))
                    {
                        pMachineType = planogramsXml[i].Planogram.MachineType;
                        break;
                    }
                }
            }
            return pMachineType;
        }

        #endregion

        #region Fields Version Manager allow get

        //Product
        public bool ProductAllowLanguagePictures
        {
            // Evaluated on ProductStructureVersion, which becomes the default version when
            // products are not loaded.
            get { return GigaTouch.GTGlobal.VersionManager.ProductVersionManagesLanguagePictures(ProductStructureVersion); }
        }
        public bool ProductAllowContainers
        {
            // Containers and design sizes are decided by one VersionManager call, so
            // ProductAllowContainers and ProductAllowDesignSizes always return the same value.
            get { return GigaTouch.GTGlobal.VersionManager.ProductVersionManagesContainerAndDesignSizes(ProductStructureVersion); }
        }
        public bool ProductAllowDesignSizes
        {
            get { return GigaTouch.GTGlobal.VersionManager.ProductVersionManagesContainerAndDesignSizes(ProductStructureVersion); }
        }

        //Category
        public bool CategoryAllowLanguagePictures
        {
            // The category structure version is passed to the same ProductVersion checks used for
            // products.
            get { return GigaTouch.GTGlobal.VersionManager.ProductVersionManagesLanguagePictures(CategoryStructureVersion); }
        }
        public bool CategoryAllowContainers
        {
            get { return GigaTouch.GTGlobal.VersionManager.ProductVersionManagesContainerAndDesignSizes(CategoryStructureVersion); }
        }
        public bool CategoryAllowDesignSizes
        {
            get { return GigaTouch.GTGlobal.VersionManager.ProductVersionManagesContainerAndDesignSizes(CategoryStructureVersion); }
        }

        //Promotion
        public bool PromotionAllowLanguagePictures
        {
            // The promotion structure version is passed to the same ProductVersion checks as well.
            get { return GigaTouch.GTGlobal.VersionManager.ProductVersionManagesLanguagePictures(PromotionStructureVersion); }
        }
        public bool PromotionAllowContainers
        {
            get { return GigaTouch.GTGlobal.VersionManager.ProductVersionManagesContainerAndDesignSizes(PromotionStructureVersion); }
        }
        public bool PromotionAllowDesignSizes
        {
            get { return GigaTouch.GTGlobal.VersionManager.ProductVersionManagesContainerAndDesignSizes(PromotionStructureVersion); }
        }

        #endregion
     
        #region Common - Xml - Path

        /// <summary>
        /// Trims every trailing backslash, so a stored "C:\Repo\" is returned as "C:\Repo"; the
        /// field itself keeps the raw value.
        /// </summary>
        public String RepositoryPath
        {
            get { return repositoryPath.TrimEnd(new Char[] { '\\' }); }
        }
        public String UnpackedPath
        {
            get { return unpackedPath.TrimEnd(new Char[] { '\\' }); }
        }

        /// <summary>
        /// Stores both paths exactly as given, with no existence check; SetPaths can later replace
        /// them.
        /// </summary>
        public Database(String pRepositoryPath, String pUnpackedPath)
        {
            Init_Database(pRepositoryPath, pUnpackedPath);
        }
        private void Init_Database(String pRepositoryPath, String pUnpackedPath)
        {
            repositoryPath = pRepositoryPath;
            unpackedPath = pUnpackedPath;
        }

        /// <summary>
        /// Returns Ok when the resolved folders exist, and MMIDoesNotExist otherwise. Both path
        /// fields are rewritten before the existence check, so they change even when a failure code
        /// is returned.
        /// </summary>
        public GigaTouchGlobal.RetCodes SetPaths(String pFullPath)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;
            String lRelativePath = "";

            // A null pFullPath makes the first Contains call throw a NullReferenceException, which
            // the catch turns into the code from WriteException.
            try
            {
                // This test runs first, so a path that contains both the temp path and the
                // repository path is treated as temporary. In that case the repository and
                // unpacked paths are the same folder.
                if (pFullPath.Contains(TemporaryFilesManager.TempPath))
                {//It s a temp db

                    repositoryPath = pFullPath;
                    unpackedPath = repositoryPath;
                    lRetCode = GigaTouchGlobal.RetCodes.MMIDoesNotExist;
                    if (SystemUtil.FolderExists(repositoryPath)) { lRetCode = GigaTouchGlobal.RetCodes.Ok; }

                }
                else if (pFullPath.Contains(PathManager.RepositoryPath))
                {//It s not a db outside repository

                    // A path that contains the repository path but does not start with it is
                    // treated as a temp copy, so its relative part is taken against the temp path
                    // instead.
                    if (pFullPath.StartsWith(PathManager.RepositoryPath))
                    {//Standard repository
                        lRelativePath = SystemUtil.GetRelativePath(pFullPath, PathManager.RepositoryPath);
                    }
                    else
                    {//Reopened temp file
                        lRelativePath = SystemUtil.GetRelativePath(pFullPath, TemporaryFilesManager.TempPath);
                    }

                    // Rebuilds both paths from the same relative part under their two roots. With
                    // RepositoryPath "C:\Repo", TempPath "C:\Tmp" and a relative part "Site1", the
                    // results are "C:\Repo\Site1" and "C:\Tmp\Site1". An empty relative part
                    // leaves just the trimmed roots.
                    repositoryPath = PathManager.RepositoryPath.TrimEnd(new Char[] { '\\' }) + (lRelativePath != "" ? "\\" + lRelativePath : "");
                    unpackedPath = TemporaryFilesManager.TempPath.TrimEnd(new Char[] { '\\' }) + (lRelativePath != "" ? "\\" + lRelativePath : "");
                    lRetCode = GigaTouchGlobal.RetCodes.MMIDoesNotExist;
                    // Both the repository folder and its unpacked copy must exist for Ok.
                    if (SystemUtil.FolderExists(repositoryPath) && SystemUtil.FolderExists(unpackedPath))
                    {
                        lRetCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
                else
                {
                    // The path is outside both the repository and the temp area, so it is used
                    // directly as both the repository and the unpacked path.
                    repositoryPath = pFullPath;
                    unpackedPath = repositoryPath;
                    lRetCode = GigaTouchGlobal.RetCodes.MMIDoesNotExist;
                    // This branch checks existence with System.IO.Directory.Exists directly
                    // instead of SystemUtil.FolderExists.
                    if (System.IO.Directory.Exists(repositoryPath))
                    {
                        lRetCode = GigaTouchGlobal.RetCodes.Ok;
                    }
                }
            }
            catch (Exception exception)
            {
                // Any exception is reported through WriteException, and its return code becomes
                // the result. Path fields assigned before the throw keep their new values.
                lRetCode = GigaTouchGlobal.WriteException(exception);
            }
            return lRetCode;
        }

        #endregion
   }
}
