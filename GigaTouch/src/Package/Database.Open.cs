/*
 * Loads and checks an unpacked package folder on disk. IsValidStructure checks that the expected
 * folders and XML files exist. IsValidVersion reads the version of each section's main XML and
 * asks VersionManager whether it is supported. Open reads the structure settings, then fills the
 * product, category, promotion and planogram reader fields from their XML files. Each method
 * builds paths from the unpacked folder plus a PathManager folder name and reports problems
 * through an out list of strings; it sets the shared status field to a working state on entry and
 * to its finished state only when the result code is Ok, and turns any exception into a code
 * through GigaTouchGlobal.WriteException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GigaTouch;
using GigaTouch.XmlConversion;

namespace GigaTouch.Package
{
    public partial class Database
    {
        /// <summary>
        /// Loads the package's XML files into this object's reader fields. pOpenDatabase selects
        /// categories and promotions and pOpenPlanograms selects planograms; products load when
        /// either flag is set, and with both false only the structure settings are read.
        /// pErrorMessages stays null unless some reader reports a message. Any message makes the
        /// method return MMIOpenFailed, so a non-null list means a failed open, even though the
        /// readers that did load stay in their fields.
        /// </summary>
        public GigaTouchGlobal.RetCodes Open(bool pOpenDatabase, bool pOpenPlanograms, out List<string> pErrorMessages)
        {
            // Each reader call below assigns this code again. Its final value therefore comes from
            // the structure check, the last reader call made, the catch block, or the message
            // check after the try block.
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            List<string> tmpErrorMessages = null;
            // The out parameter must be assigned before the method can return. Null here means no
            // messages yet, and the first reader that reports one creates the list.
            pErrorMessages = null;

            // This stays Opening if the method ends with any code other than Ok; only the block at
            // the end of the method moves it to Opened.
            status = GigaTouchGlobal.XmlStatus.Opening;
            try
            {
                // A new DatabaseStructure is built on every call, unlike the reader fields below,
                // which are created only when null.
                structure = new GigaTouch.XmlConversion.DatabaseStructure();
                retCode = structure.Open(this.unpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Settings);
                // If the settings file does not return Ok, no XML reader is touched and that code
                // is returned unchanged, with pErrorMessages still null.
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Products
                    if (pOpenDatabase || pOpenPlanograms)
                    {
                        // An existing reader is reused rather than replaced, so a second call to
                        // Open calls Open again on the same instance. Only the planogram list is
                        // rebuilt on each call.
                        if (productsXml == null)
                        {
                            productsXml = new XmlConversion.Products.XmlProducts();
                        }
                        // Every reader gets the section folder and the bare file name as separate
                        // arguments. All trailing backslashes are trimmed from unpackedPath before
                        // one is added, so "C:\pkg\\" becomes "C:\pkg" before the separator and
                        // PathManager.Products are appended.
                        retCode = productsXml.Open(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Products, "Products.xml", out tmpErrorMessages);
                        // A reader's messages arrive as one block and are copied into
                        // pErrorMessages. Every file opened below repeats this same merge.
                        if (tmpErrorMessages.Count > 0) 
                        {
                            if (pErrorMessages == null)
                            {
                                pErrorMessages = new List<string>();
                            }
                            // A NewLine entry separates blocks and is added only when the list
                            // already holds entries, so the first block never starts with a blank
                            // line. Example: Products.xml reports two messages and
                            // MessagesProd.xml one, giving [m1, m2, NewLine, m3].
                            if (pErrorMessages.Count > 0) { pErrorMessages.Add(Environment.NewLine); }
                            pErrorMessages.AddRange(tmpErrorMessages);
                            // tmpErrorMessages is passed as an out argument on the next call, so
                            // the reader called next replaces this new list with whatever it
                            // assigns.
                            tmpErrorMessages = new List<string>();
                        }
                        if (messagesProdXml == null)
                        {
                            messagesProdXml = new XmlConversion.Products.XmlMessagesProd();
                        }
                        // The message, picture, price and price-line files of the products folder
                        // follow in a fixed order. Each has its own reader field and the same
                        // merge of messages.
                        retCode = messagesProdXml.Open(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Products, "MessagesProd.xml", out tmpErrorMessages);
                        if (tmpErrorMessages.Count > 0)
                        {
                            if (pErrorMessages == null)
                            {
                                pErrorMessages = new List<string>();
                            }
                            if (pErrorMessages.Count > 0) { pErrorMessages.Add(Environment.NewLine);  }
                            pErrorMessages.AddRange(tmpErrorMessages);
                            tmpErrorMessages = new List<string>();
                        }
                        if (picturesProdXml == null)
                        {
                            picturesProdXml = new XmlConversion.Products.XmlPicturesProd();
                        }
                        retCode = picturesProdXml.Open(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Products, "PicturesProd.xml", out tmpErrorMessages);
                        if (tmpErrorMessages.Count > 0)
                        {
                            if (pErrorMessages == null)
                            {
                                pErrorMessages = new List<string>();
                            }
                            if (pErrorMessages.Count > 0) { pErrorMessages.Add(Environment.NewLine); }
                            pErrorMessages.AddRange(tmpErrorMessages);
                            tmpErrorMessages = new List<string>();
                        }
                        if (pricesProdXml == null)
                        {
                            pricesProdXml = new XmlConversion.Products.XmlPricesProd();
                        }
                        retCode = pricesProdXml.Open(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Products, "PricesProd.xml", out tmpErrorMessages);
                        if (tmpErrorMessages.Count > 0)
                        {
                            if (pErrorMessages == null)
                            {
                                pErrorMessages = new List<string>();
                            }
                            if (pErrorMessages.Count > 0) { pErrorMessages.Add(Environment.NewLine); }
                            pErrorMessages.AddRange(tmpErrorMessages);
                            tmpErrorMessages = new List<string>();
                        }
                        if (priceLinesProdXml == null)
                        {
                            priceLinesProdXml = new XmlConversion.Products.XmlPriceLinesProd();
                        }
                        retCode = priceLinesProdXml.Open(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Products, "PriceLinesProd.xml", out tmpErrorMessages);
                        if (tmpErrorMessages.Count > 0)
                        {
                            if (pErrorMessages == null)
                            {
                                pErrorMessages = new List<string>();
                            }
                            if (pErrorMessages.Count > 0) { pErrorMessages.Add(Environment.NewLine); }
                            pErrorMessages.AddRange(tmpErrorMessages);
                            tmpErrorMessages = new List<string>();
                        }
                    }
                    // Categories
                    if (pOpenDatabase)
                    {
                        // Category files load only when pOpenDatabase is set, from the categories
                        // folder. They use the same lazy creation of readers and the same message
                        // merge as the product files.
                        if (categoriesXml == null)
                        {
                            categoriesXml = new XmlConversion.Categories.XmlCategories();
                        }
                        retCode = categoriesXml.Open(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Categories, "Categories.xml", out tmpErrorMessages);
                        if (tmpErrorMessages.Count > 0)
                        {
                            if (pErrorMessages == null)
                            {
                                pErrorMessages = new List<string>();
                            }
                            if (pErrorMessages.Count > 0) { pErrorMessages.Add(Environment.NewLine); }
                            pErrorMessages.AddRange(tmpErrorMessages);
                            tmpErrorMessages = new List<string>();
                        }
                        if (messagesCatXml == null)
                        {
                            messagesCatXml = new XmlConversion.Categories.XmlMessagesCat();
                        }
                        retCode = messagesCatXml.Open(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Categories, "MessagesCat.xml", out tmpErrorMessages);
                        if (tmpErrorMessages.Count > 0)
                        {
                            if (pErrorMessages == null)
                            {
                                pErrorMessages = new List<string>();
                            }
                            if (pErrorMessages.Count > 0) { pErrorMessages.Add(Environment.NewLine); }
                            pErrorMessages.AddRange(tmpErrorMessages);
                            tmpErrorMessages = new List<string>();
                        }
                        if (picturesCatXml == null)
                        {
                            picturesCatXml = new XmlConversion.Categories.XmlPicturesCat();
                        }
                        retCode = picturesCatXml.Open(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Categories, "PicturesCat.xml", out tmpErrorMessages);
                        if (tmpErrorMessages.Count > 0)
                        {
                            if (pErrorMessages == null)
                            {
                                pErrorMessages = new List<string>();
                            }
                            if (pErrorMessages.Count > 0) { pErrorMessages.Add(Environment.NewLine); }
                            pErrorMessages.AddRange(tmpErrorMessages);
                            tmpErrorMessages = new List<string>();
                        }
                    }
                    // Promotions
                    if (pOpenDatabase)
                    {
                        if (promotionsXml == null)
                        {
                            promotionsXml = new XmlConversion.Promotions.XmlPromotions();
                        }
                        // Promotions are optional when opening. If Promotions.xml is absent, none
                        // of the six promotion files is read and no message is added, even though
                        // promotionsXml was already created just above.
                        if (SystemUtil.FileExists(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Promotions + @"\Promotions.xml"))
                        {
                            retCode = promotionsXml.Open(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Promotions, "Promotions.xml", out tmpErrorMessages);
                            if (tmpErrorMessages.Count > 0)
                            {
                                if (pErrorMessages == null)
                                {
                                    pErrorMessages = new List<string>();
                                }
                                if (pErrorMessages.Count > 0) { pErrorMessages.Add(Environment.NewLine); }
                                pErrorMessages.AddRange(tmpErrorMessages);
                                tmpErrorMessages = new List<string>();
                            }
                            if (messagesPromXml == null)
                            {
                                messagesPromXml = new XmlConversion.Promotions.XmlMessagesProm();
                            }
                            // Once Promotions.xml exists, the remaining promotion files are opened
                            // without their own existence checks. A missing one is reported only
                            // through what its reader returns or throws.
                            retCode = messagesPromXml.Open(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Promotions, "MessagesProm.xml", out tmpErrorMessages);
                            if (tmpErrorMessages.Count > 0)
                            {
                                if (pErrorMessages == null)
                                {
                                    pErrorMessages = new List<string>();
                                }
                                if (pErrorMessages.Count > 0) { pErrorMessages.Add(Environment.NewLine); }
                                pErrorMessages.AddRange(tmpErrorMessages);
                                tmpErrorMessages = new List<string>();
                            }
                            if (picturesPromXml == null)
                            {
                                picturesPromXml = new XmlConversion.Promotions.XmlPicturesProm();
                            }
                            retCode = picturesPromXml.Open(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Promotions, "PicturesProm.xml", out tmpErrorMessages);
                            if (tmpErrorMessages.Count > 0)
                            {
                                if (pErrorMessages == null)
                                {
                                    pErrorMessages = new List<string>();
                                }
                                if (pErrorMessages.Count > 0) { pErrorMessages.Add(Environment.NewLine); }
                                pErrorMessages.AddRange(tmpErrorMessages);
                                tmpErrorMessages = new List<string>();
                            }
                            if (pricesPromXml == null)
                            {
                                pricesPromXml = new XmlConversion.Promotions.XmlPricesProm();
                            }
                            retCode = pricesPromXml.Open(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Promotions, "PricesProm.xml", out tmpErrorMessages);
                            if (tmpErrorMessages.Count > 0)
                            {
                                if (pErrorMessages == null)
                                {
                                    pErrorMessages = new List<string>();
                                }
                                if (pErrorMessages.Count > 0) { pErrorMessages.Add(Environment.NewLine); }
                                pErrorMessages.AddRange(tmpErrorMessages);
                                tmpErrorMessages = new List<string>();
                            }
                            if (priceLinesPromXml == null)
                            {
                                priceLinesPromXml = new XmlConversion.Promotions.XmlPriceLinesProm();
                            }
                            retCode = priceLinesPromXml.Open(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Promotions, "PriceLinesProm.xml", out tmpErrorMessages);
                            if (tmpErrorMessages.Count > 0)
                            {
                                if (pErrorMessages == null)
                                {
                                    pErrorMessages = new List<string>();
                                }
                                if (pErrorMessages.Count > 0) { pErrorMessages.Add(Environment.NewLine); }
                                pErrorMessages.AddRange(tmpErrorMessages);
                                tmpErrorMessages = new List<string>();
                            }
                            if (timeBandsXml == null)
                            {
                                timeBandsXml = new XmlConversion.Promotions.XmlTimeBands();
                            }
                            // TimeBands.xml is read from the promotions folder with the promotion
                            // files, so it is also skipped when Promotions.xml is absent.
                            retCode = timeBandsXml.Open(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Promotions, "TimeBands.xml", out tmpErrorMessages);
                            if (tmpErrorMessages.Count > 0)
                            {
                                if (pErrorMessages == null)
                                {
                                    pErrorMessages = new List<string>();
                                }
                                if (pErrorMessages.Count > 0) { pErrorMessages.Add(Environment.NewLine); }
                                pErrorMessages.AddRange(tmpErrorMessages);
                                tmpErrorMessages = new List<string>();
                            }
                        }
                    }
                    // Planograms
                    if (pOpenPlanograms)
                    {
                        // Planograms do not share a single reader; each matching file gets its own
                        // XmlPlanogram entry in the planogramsXml list.
                        XmlConversion.Planogram.XmlPlanogram thisPlanogram = null;
                        DirectoryInfo planogramsDir = new DirectoryInfo(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Planograms);
                        // In a .NET search pattern each ? matches zero or one character, so
                        // Planogram00.xml, Planogram7.xml and Planogram.xml match while
                        // Planogram100.xml does not. Only the folder itself is searched, and a
                        // missing folder makes GetFiles throw into the catch below.
                        FileInfo[] fileInfoArr = planogramsDir.GetFiles("Planogram??.xml", SearchOption.TopDirectoryOnly);
                        if (fileInfoArr != null)
                        {
                            // The list is replaced on each call, so planograms from an earlier
                            // Open are dropped. With no matching files the list ends up empty, not
                            // null.
                            planogramsXml = new List<XmlConversion.Planogram.XmlPlanogram>();
                            foreach (FileInfo fileInfo in fileInfoArr)
                            {
                                thisPlanogram = new XmlConversion.Planogram.XmlPlanogram();
                                retCode = thisPlanogram.Open(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Planograms, fileInfo.Name, out tmpErrorMessages);
                                // When a planogram reports messages, they are merged like the
                                // other blocks and the partly loaded reader is discarded.
                                if (tmpErrorMessages.Count > 0)
                                {
                                    if (pErrorMessages == null)
                                    {
                                        pErrorMessages = new List<string>();
                                    }
                                    if (pErrorMessages.Count > 0) { pErrorMessages.Add(Environment.NewLine); }
                                    pErrorMessages.AddRange(tmpErrorMessages);
                                    tmpErrorMessages = new List<string>();
                                    // The replacement has only FileName set. The list therefore
                                    // keeps one entry per matched file, in the order GetFiles
                                    // returned them, each carrying its file name whether or not it
                                    // loaded.
                                    thisPlanogram = new XmlConversion.Planogram.XmlPlanogram();
                                    thisPlanogram.FileName = fileInfo.Name;
                                    tmpErrorMessages = new List<string>();
                                }
                                planogramsXml.Add(thisPlanogram);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // WriteException turns the exception into the returned code. Readers that finished
                // loading before the throw stay in their fields.
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // Messages take priority over every other code, including one set by the catch above:
            // any message from any section makes the result MMIOpenFailed.
            if (pErrorMessages != null && pErrorMessages.Count > 0)
            {
                retCode = GigaTouchGlobal.RetCodes.MMIOpenFailed;
            }
            // Only a final Ok marks the database as opened, and statusOpened is set here and
            // nowhere else in this method.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.Opened;
                statusOpened = true;
            }
            return retCode;
        }

        /// <summary>
        /// Checks that each section's version is supported and stops at the first failure. A
        /// section is checked only if its main file exists (Products.xml, Categories.xml,
        /// Promotions.xml, Planogram00.xml), so a package lacking that file passes for that
        /// section. On failure, two lines go into tmpErrorMessages, the version read and the
        /// supported list from VersionManager, and the non-Ok code is returned. Status reaches
        /// CheckedVersion only on Ok.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidVersion(out List<string> tmpErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            // Each version starts null and is set only by its own read call.
            GigaTouch.GTGlobal.FlexibleVersion productVersion = null;
            GigaTouch.GTGlobal.FlexibleVersion categoryVersion = null;
            GigaTouch.GTGlobal.FlexibleVersion promotionVersion = null;
            GigaTouch.GTGlobal.FlexibleVersion planogramVersion = null;

            // Unlike Open, this method creates the list at once, so the caller always gets a list,
            // which is empty when every check passed.
            tmpErrorMessages = new List<string>();
            status = GigaTouchGlobal.XmlStatus.CheckingVersion;
            try
            {
                // Products
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (SystemUtil.FileExists(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Products + @"\Products.xml"))
                    {
                        // The version is read from the products folder. Its code is tested first,
                        // so VersionManager is asked only about a version that was actually read.
                        retCode = GigaTouchGlobal.ForceProductsVersionRead(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Products, out productVersion);
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            retCode = GigaTouch.GTGlobal.VersionManager.IsSupportedProductVersion(productVersion);
                        }
                        // This branch runs for a failed read as well as an unsupported version.
                        // Concatenating a null version with a string adds nothing after the label.
                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            tmpErrorMessages.Add("Selected Product's version: " + productVersion);
                            tmpErrorMessages.Add(GigaTouch.Localization.LocalizationManager.GetString("GigaTouchProductsSupportedVersions") + ": " + GigaTouch.GTGlobal.VersionManager.DefaultValue_ProductsSupportedVersionsString);
                        }
                    }
                }

                // Categories
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    // Categories, and promotions after them, are checked only while every earlier
                    // section left the code Ok. The first failing section ends all version
                    // reading, planograms included.
                    if (SystemUtil.FileExists(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Categories + @"\Categories.xml"))
                    {
                        retCode = GigaTouchGlobal.ForceCategoriesVersionRead(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Categories, out categoryVersion);
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            retCode = GigaTouch.GTGlobal.VersionManager.IsSupportedCategoryVersion(categoryVersion);
                        }
                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            tmpErrorMessages.Add("Selected Category's version: " + categoryVersion);
                            tmpErrorMessages.Add(GigaTouch.Localization.LocalizationManager.GetString("GigaTouchCategoriesSupportedVersions") + ": " + GigaTouch.GTGlobal.VersionManager.DefaultValue_CategoriesSupportedVersionsString);
                        }
                    }
                }

                // Promotions
                if (retCode == GigaTouchGlobal.RetCodes.Ok)
                {
                    if (SystemUtil.FileExists(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Promotions + @"\Promotions.xml"))
                    {
                        // Promotions follow the same read-then-check steps, using the promotions
                        // folder and the promotion messages.
                        retCode = GigaTouchGlobal.ForcePromotionsVersionRead(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Promotions, out promotionVersion);
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            retCode = GigaTouch.GTGlobal.VersionManager.IsSupportedPromotionVersion(promotionVersion);
                        }
                        if (retCode != GigaTouchGlobal.RetCodes.Ok)
                        {
                            tmpErrorMessages.Add("Selected Promotion's version: " + promotionVersion);
                            tmpErrorMessages.Add(GigaTouch.Localization.LocalizationManager.GetString("GigaTouchPromotionsSupportedVersions") + ": " + GigaTouch.GTGlobal.VersionManager.DefaultValue_PromotionsSupportedVersionsString);
                        }
                    }
                }

                // Planograms
                if (SystemUtil.FileExists(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Planograms + @"\Planogram00.xml"))
                {
                    // Planogram00.xml gates the whole block, but once it exists every file
                    // matching Planogram??.xml is checked, not only that one.
                    FileInfo[] fi = new DirectoryInfo(this.unpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Planograms).GetFiles("Planogram??.xml", SearchOption.TopDirectoryOnly);
                    for (int i = 0; i < fi.Length; i++)
                    {
                        // The code is tested inside the loop, so after the first unsupported
                        // planogram the remaining files are skipped and only one pair of planogram
                        // messages is added. A failure in an earlier section skips every
                        // planogram.
                        if (retCode == GigaTouchGlobal.RetCodes.Ok)
                        {
                            // Unlike the section reads above, the planogram version read gets the
                            // full path of one file rather than a folder.
                            retCode = GigaTouchGlobal.ForcePlanogramsVersionRead(fi[i].FullName, out planogramVersion);
                            if (retCode == GigaTouchGlobal.RetCodes.Ok)
                            {
                                retCode = GigaTouch.GTGlobal.VersionManager.IsSupportedPlanogramVersion(planogramVersion);
                            }
                            if (retCode != GigaTouchGlobal.RetCodes.Ok)
                            {
                                tmpErrorMessages.Add("Selected Planogram's version: " + planogramVersion);
                                tmpErrorMessages.Add(GigaTouch.Localization.LocalizationManager.GetString("GigaTouchPlanogramsSupportedVersions") + ": " + GigaTouch.GTGlobal.VersionManager.DefaultValue_PlanogramsSupportedVersionsString);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception becomes the returned code through WriteException, and status stays
                // CheckingVersion.
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedVersion;
            }
            return retCode;
        }

        /// <summary>
        /// Checks that the unpacked folder has the expected layout. A missing section folder sets
        /// DatabaseNotFound. Missing files and picture folders inside an existing section folder
        /// only add a path plus a localized text to tmpErrorMessages and leave the code Ok. An Ok
        /// result can therefore still carry messages, so a caller must read both the code and the
        /// list; status becomes CheckedStructure on any Ok result.
        /// </summary>
        public GigaTouchGlobal.RetCodes IsValidStructure(out List<string> tmpErrorMessages)
        {
            GigaTouchGlobal.RetCodes retCode = GigaTouchGlobal.RetCodes.Ok;
            string tmpPath = "";
            string tmpFile = "";
            // The list is created at once, so it is empty rather than null when nothing is
            // missing.
            tmpErrorMessages = new List<string>();

            status = GigaTouchGlobal.XmlStatus.CheckingStructure;
            try
            {
                // unpackedPath
                tmpPath = this.UnpackedPath.TrimEnd(new char[] { '\\' }) + @"\" + GigaTouch.GTGlobal.PathManager.Main;
                // The Main folder and then the App folder are checked in turn. If either is
                // missing, nothing else is examined and no message is added.
                if (!Directory.Exists(tmpPath))
                {
                    retCode = GigaTouchGlobal.RetCodes.DatabaseNotFound;
                }
                else
                {
                    tmpPath = this.UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.App;
                    if (!Directory.Exists(tmpPath))
                    {
                        retCode = GigaTouchGlobal.RetCodes.DatabaseNotFound;
                    }
                    // \Products
                    else
                    {
                        tmpPath = this.UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Products;
                        // A missing Products folder sets DatabaseNotFound but does not stop the
                        // checks. The categories, promotions and planograms folders below are
                        // still examined, and their missing files are still listed.
                        if (!Directory.Exists(tmpPath))
                        {
                            retCode = GigaTouchGlobal.RetCodes.DatabaseNotFound;
                        }
                        // \Products\Products.xml
                        else
                        {
                            tmpFile = unpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Products + @"\Products.xml";
                            // File.Exists also returns false when a path cannot be checked, so an
                            // inaccessible file gets the same UnreachableFile message as an absent
                            // one.
                            if (!File.Exists(tmpFile))
                            {
                                tmpErrorMessages.Add(tmpFile + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                            }
                            // \Products\MessagesProd.xml
                            tmpFile = unpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Products + @"\MessagesProd.xml";
                            if (!File.Exists(tmpFile))
                            {
                                tmpErrorMessages.Add(tmpFile + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                            }
                            // \Products\PicturesProd.xml
                            tmpFile = unpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Products + @"\PicturesProd.xml";
                            if (!File.Exists(tmpFile))
                            {
                                tmpErrorMessages.Add(tmpFile + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                            }
                            // \Products\PricesProd.xml
                            tmpFile = unpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Products + @"\PricesProd.xml";
                            if (!File.Exists(tmpFile))
                            {
                                tmpErrorMessages.Add(tmpFile + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                            }
                            // \Products\PriceLinesProd.xml
                            tmpFile = unpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Products + @"\PriceLinesProd.xml";
                            if (!File.Exists(tmpFile))
                            {
                                tmpErrorMessages.Add(tmpFile + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                            }
                            // The two product picture folders sit inside the products folder. The
                            // category and promotion picture folders below are joined directly to
                            // UnpackedPath through their own PathManager names.
                            tmpPath = this.UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Products + @"\" + GigaTouch.GTGlobal.PathManager.ProductInfoPictures;
                            if (!Directory.Exists(tmpPath))
                            {
                                tmpErrorMessages.Add(tmpPath + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachablePath"));
                            }
                            tmpPath = this.UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Products + @"\" + GigaTouch.GTGlobal.PathManager.ProductSelectionPictures;
                            if (!Directory.Exists(tmpPath))
                            {
                                tmpErrorMessages.Add(tmpPath + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachablePath"));
                            }
                        }
                        // \Categories
                        tmpPath = this.UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Categories;
                        // Each remaining section folder follows the same rule: a missing folder
                        // sets DatabaseNotFound, and an existing one has its files checked one by
                        // one, with one message per missing file. Every missing folder sets the
                        // same code, so the result alone does not say which folder was absent.
                        if (!Directory.Exists(tmpPath))
                        {
                            retCode = GigaTouchGlobal.RetCodes.DatabaseNotFound;
                        }
                        // \Categories\Categories.xml
                        else
                        {
                            tmpFile = unpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Categories + @"\Categories.xml";
                            if (!File.Exists(tmpFile))
                            {
                                tmpErrorMessages.Add(tmpFile + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                            }
                            // \Categories\MessagesCat.xml
                            tmpFile = unpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Categories + @"\MessagesCat.xml";
                            if (!File.Exists(tmpFile))
                            {
                                tmpErrorMessages.Add(tmpFile + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                            }
                            // \Categories\PicturesCat.xml
                            tmpFile = unpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Categories + @"\PicturesCat.xml";
                            if (!File.Exists(tmpFile))
                            {
                                tmpErrorMessages.Add(tmpFile + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                            }
                            tmpPath = this.UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.CategoryPictures;
                            if (!Directory.Exists(tmpPath))
                            {
                                tmpErrorMessages.Add(tmpPath + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachablePath"));
                            }
                        }
                        // \Promotions
                        tmpPath = this.UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Promotions;
                        if (!Directory.Exists(tmpPath))
                        {
                            retCode = GigaTouchGlobal.RetCodes.DatabaseNotFound;
                        }
                        // \Promotions\Promotions.xml
                        else
                        {
                            tmpFile = unpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Promotions + @"\Promotions.xml";
                            if (!File.Exists(tmpFile))
                            {
                                tmpErrorMessages.Add(tmpFile + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                            }
                            // \Promotions\MessagesProm.xml
                            tmpFile = unpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Promotions + @"\MessagesProm.xml";
                            if (!File.Exists(tmpFile))
                            {
                                tmpErrorMessages.Add(tmpFile + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                            }
                            // \Promotions\PicturesProm.xml
                            tmpFile = unpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Promotions + @"\PicturesProm.xml";
                            if (!File.Exists(tmpFile))
                            {
                                tmpErrorMessages.Add(tmpFile + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                            }
                            // \Promotions\PricesProm.xml
                            tmpFile = unpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Promotions + @"\PricesProm.xml";
                            if (!File.Exists(tmpFile))
                            {
                                tmpErrorMessages.Add(tmpFile + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                            }
                            // \Promotions\PriceLinesProm.xml
                            tmpFile = unpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Promotions + @"\PriceLinesProm.xml";
                            if (!File.Exists(tmpFile))
                            {
                                tmpErrorMessages.Add(tmpFile + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                            }
                            tmpPath = this.UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.PromotionPictures;
                            if (!Directory.Exists(tmpPath))
                            {
                                tmpErrorMessages.Add(tmpPath + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachablePath"));
                            }
                        }
                        // \Planograms
                        tmpPath = this.UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Planograms;
                        // Planogram files are not named one by one. Only the folder must exist,
                        // and a folder with no matching files adds no message.
                        if (!Directory.Exists(tmpPath))
                        {
                            retCode = GigaTouchGlobal.RetCodes.DatabaseNotFound;
                        }
                        else // \Planograms\Planogram??.xml
                        {
                            DirectoryInfo planogramsDir = new DirectoryInfo(this.UnpackedPath + @"\" + GigaTouch.GTGlobal.PathManager.Planograms);
                            // This uses the same pattern as Open: each ? matches zero or one
                            // character, and only the top folder is searched.
                            FileInfo[] fileInfoArr = planogramsDir.GetFiles("Planogram??.xml", SearchOption.TopDirectoryOnly);
                            if (fileInfoArr == null)
                            {
                                tmpErrorMessages.Add(tmpFile + ": " + GigaTouch.Localization.LocalizationManager.GetString("UnreachableFile"));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception becomes the returned code through WriteException, and status stays
                // CheckingStructure.
                retCode = GigaTouchGlobal.WriteException(ex);
            }
            // CheckedStructure is set on Ok even when tmpErrorMessages holds messages about
            // missing files or picture folders.
            if (retCode == GigaTouchGlobal.RetCodes.Ok)
            {
                status = GigaTouchGlobal.XmlStatus.CheckedStructure;
            }
            return retCode;
        }
    }
}
