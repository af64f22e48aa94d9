/*
 * Loads the picture stores that belong to an opened database, closes its thumbnail stores and XML
 * wrappers, and writes those wrappers back to disk. The methods share the instance state: the
 * status and statusOpened/statusLoaded flags, the product, category, promotion, time band and
 * planogram XML wrapper fields, and the RepositoryPath and unpacked paths. Save depends on
 * statusLoaded, calls SaveXmls to write into the unpacked tree, then moves files from the unpacked
 * App folder into the same relative places under RepositoryPath. Close clears statusLoaded only on
 * success, so Save then returns RetCodes.Closed. Every method reports through a RetCodes value and
 * stops at the first non-Ok step.
 */
using System;
using System.IO;
using System.Collections.Generic;

using static GigaTouch.GigaTouchGlobal;
using GigaTouch.GTGlobal;
using GigaTouch.Localization;
using GigaTouch.XmlConversion;
using GigaTouch.XmlConversion.Planogram;
using GigaTouch.XmlConversion.Categories;
using GigaTouch.XmlConversion.Promotions;
using GigaTouch.XmlConversion.Products;

namespace GigaTouch.Package
{
    public partial class Database
    {
        #region methods

        /// <summary>
        /// loads other info about the database, outside from the xml files
        /// </summary>
        public RetCodes LoadAdditionalInfo(bool pLoadDatabase, bool pLoadPlanograms, string pFlashPath, string pSDCardPath, string pHddPath, string pUsbPath, out List<string> pErrorMessages)
        {
            // ret starts as Ok and each later step runs only while it is still Ok, so the first
            // failure or cancellation skips the remaining picture loads.
            RetCodes ret = RetCodes.Ok;
            List<string> sTempErrors = new List<string>();
            // The out list has to be assigned on every path, including the exception path, so it
            // is created before the try; on success callers get an empty list.
            pErrorMessages = new List<string>();
            try
            {
                // This waiting indicator is closed by EndWaiting both at the end of the try and in
                // the catch block, so any new early return inside the try would leave it open.
                GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("LoadingDatabaseData"));
                // A cancellation requested before any work skips all module loading, but the link
                // update further down still runs because that block does not check ret.
                if (Program.CancelOperationRequested)
                {
                    ret = RetCodes.OperationCancelled;
                }

                if (ret == RetCodes.Ok)
                {
                    // With a module list, pictures come from the archives each module names; when
                    // structure or its module list is null, the else branch falls back to the
                    // fixed default folders.
                    if (structure != null && structure.Body.Modules.Modules != null)
                    {
                        /* must load pictures */
                        foreach (XmlCommon_Module module in structure.Body.Modules.Modules)
                        {
                            // Subtypes not listed here leave ret unchanged and load nothing, so
                            // the error and cancellation checks below still run for them.
                            switch (module.SubType)
                            {
                                // Product info and selection pictures load when either the
                                // database or the planograms are requested, while category and
                                // promotion pictures below load only for pDatabase requests.
                                case VallaNexEnums.MMIModuleSubtype.ProductsInfoArchive:
                                    if (pLoadDatabase || pLoadPlanograms)
                                    {
                                        // Each path trims trailing backslashes before appending
                                        // the folder, so "C:\Repo\" and "C:\Repo" both give
                                        // "C:\Repo\" plus the folder name. The id arguments are
                                        // InfoPicturesFirstId and that value plus
                                        // SingleInfoIdSpan; for example 1000 and a span of 500
                                        // pass 1000 and 1500.
                                        ret = PicturesProd.LoadInfo(RepositoryPath.TrimEnd('\\') + "\\" + PathManager.ProductInfoPictures, UnpackedPath.TrimEnd('\\') + "\\" + PathManager.ProductInfoPictures, Products.InfoPicturesFirstId, Products.InfoPicturesFirstId + Products.SingleInfoIdSpan, pFlashPath, pSDCardPath, pHddPath, pUsbPath);
                                    }
                                    break;
                                case VallaNexEnums.MMIModuleSubtype.ProductsSelectionArchive:
                                    if (pLoadDatabase || pLoadPlanograms)
                                    {
                                        // Selection pictures use their own first id but the same
                                        // SingleInfoIdSpan as the info pictures, so both id ranges
                                        // have the same width.
                                        ret = PicturesProd.LoadSelection(RepositoryPath.TrimEnd('\\') + "\\" + PathManager.ProductSelectionPictures, UnpackedPath.TrimEnd('\\') + "\\" + PathManager.ProductSelectionPictures, Products.SelectionPicturesFirstId, Products.SelectionPicturesFirstId + Products.SingleInfoIdSpan, pFlashPath, pSDCardPath, pHddPath, pUsbPath);
                                    }
                                    break;
                                case VallaNexEnums.MMIModuleSubtype.CategoriesArchive:
                                    if (pLoadDatabase)
                                    {
                                        // Categories use a single Load call with no id range,
                                        // unlike the two product archives.
                                        ret = PicturesCat.Load(RepositoryPath.TrimEnd('\\') + "\\" + PathManager.CategoryPictures, UnpackedPath.TrimEnd('\\') + "\\" + PathManager.CategoryPictures, pFlashPath, pSDCardPath, pHddPath, pUsbPath);
                                    }
                                    break;
                                case VallaNexEnums.MMIModuleSubtype.PromotionsArchive:
                                    if (pLoadDatabase)
                                    {
                                        ret = PicturesProm.Load(RepositoryPath.TrimEnd('\\') + "\\" + PathManager.PromotionPictures, UnpackedPath.TrimEnd('\\') + "\\" + PathManager.PromotionPictures, pFlashPath, pSDCardPath, pHddPath, pUsbPath);
                                    }
                                    break;
                            }
                            // Each failure adds one block of messages. A NewLine entry separates
                            // it from earlier blocks only when the list already holds something,
                            // so the first block starts without a blank entry.
                            if (ret != RetCodes.Ok)
                            {
                                if (pErrorMessages.Count > 0)
                                {
                                    pErrorMessages.Add(Environment.NewLine);
                                }
                                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(ret));
                                pErrorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(ret));
                                // Any collected detail lines follow the problem and solution
                                // lines, and the list is replaced so they are not added again
                                // under a later block.
                                pErrorMessages.AddRange(sTempErrors);
                                sTempErrors = new List<string>();
                            }
                            // Cancellation is checked only after a successful module, so a real
                            // load error code is never replaced by OperationCancelled.
                            if (ret == RetCodes.Ok && Program.CancelOperationRequested)
                            {
                                ret = RetCodes.OperationCancelled;
                            }
                            // The first failure or cancellation ends the loop, and the modules
                            // after it are not loaded.
                            if (ret != RetCodes.Ok)
                            {
                                break;
                            }
                            // Memory optimization runs only after a module that loaded without
                            // error and was not cancelled, because the break above comes first.
                            if (Program.UserConfig.LoadThumbsWhileOpening)
                            {
                                GigaTouchGlobal.PerformMemoryOptimization();
                            }
                        }
                    }
                    else
                    {
                        // The fallback loads products, categories and promotions in that order,
                        // checking for cancellation before each one. It reports failures only
                        // through ret and adds nothing to pErrorMessages. With only
                        // pLoadPlanograms set, this branch loads nothing.
                        if (ret == RetCodes.Ok && Program.CancelOperationRequested)
                        {
                            ret = RetCodes.OperationCancelled;
                        }
                        /* no modules, so we use default pictures */
                        if (ret == RetCodes.Ok)
                        {
                            if (pLoadDatabase)
                            {
                                // Without modules, product pictures come from one Products folder
                                // through Load, not from the separate info and selection archives
                                // with id ranges.
                                ret = PicturesProd.Load(RepositoryPath.TrimEnd('\\') + "\\" + PathManager.Products, UnpackedPath.TrimEnd('\\') + "\\" + PathManager.Products, pFlashPath, pSDCardPath, pHddPath, pUsbPath);
                            }
                        }
                        if (ret == RetCodes.Ok && Program.CancelOperationRequested)
                        {
                            ret = RetCodes.OperationCancelled;
                        }
                        if (ret == RetCodes.Ok)
                        {
                            if (pLoadDatabase)
                            {
                                ret = PicturesCat.Load(RepositoryPath.TrimEnd('\\') + "\\" + PathManager.Categories, UnpackedPath.TrimEnd('\\') + "\\" + PathManager.Categories, pFlashPath, pSDCardPath, pHddPath, pUsbPath);
                            }
                        }
                        if (ret == RetCodes.Ok && Program.CancelOperationRequested)
                        {
                            ret = RetCodes.OperationCancelled;
                        }
                        if (ret == RetCodes.Ok)
                        {
                            if (pLoadDatabase)
                            {
                                ret = PicturesProm.Load(RepositoryPath.TrimEnd('\\') + "\\" + PathManager.Promotions, UnpackedPath.TrimEnd('\\') + "\\" + PathManager.Promotions, pFlashPath, pSDCardPath, pHddPath, pUsbPath);
                            }
                        }
                    }
                }

                /* we must allow linking between possibly old - beta files, so we only generate error a warning in updateLinks() */
                if (Categories != null)
                {
                    // UpdateLinks runs even after a failure or cancellation. Its result replaces
                    // ret only while ret is still Ok, so an earlier error code stays the one
                    // returned.
                    RetCodes linkRet = Products.UpdateLinks(Categories.Categories);
                    if (ret == RetCodes.Ok)
                    {
                        ret = linkRet;
                    }
                }

                GigaTouchGlobal.EndWaiting();
            }
            catch (Exception eX)
            {
                GigaTouchGlobal.EndWaiting();
                // The exception is turned into a RetCodes value by WriteException; no message is
                // added to pErrorMessages on this path.
                ret = GigaTouchGlobal.WriteException(eX);
            }
            return ret;
        }

        /// <summary>
        /// Close disposes the three thumbnail stores first, then closes the XML wrappers in this
        /// order: products group, categories group, promotions group with time bands, then the
        /// planograms. Each step is skipped when its field is null or an earlier step failed.
        /// </summary>
        public RetCodes Close()
        {
            RetCodes ret = RetCodes.Ok;
            // Closing is set before any work and changes to Closed only when every step succeeds,
            // so after a failure the status stays Closing and the open and loaded flags are left
            // as they were.
            status = XmlStatus.Closing;

            try
            {
                if (ret == RetCodes.Ok)
                {
                    // Thumbnails are released before any XML wrapper is closed; a failure here
                    // leaves every wrapper open.
                    if (ret == RetCodes.Ok && PicturesProd != null)
                    {
                        ret = PicturesProd.DisposeThumbs();
                    }
                    if (ret == RetCodes.Ok && PicturesCat != null)
                    {
                        ret = PicturesCat.DisposeThumbs();
                    }
                    if (ret == RetCodes.Ok && PicturesProm != null)
                    {
                        ret = PicturesProm.DisposeThumbs();
                    }
                }

                // The order matches SaveXmls: the main products file, then its messages, pictures,
                // prices and price lines.
                if (ret == RetCodes.Ok && productsXml != null)
                {
                    ret = productsXml.Close();
                }
                if (ret == RetCodes.Ok && messagesProdXml != null)
                {
                    ret = messagesProdXml.Close();
                }
                if (ret == RetCodes.Ok && picturesProdXml != null)
                {
                    ret = picturesProdXml.Close();
                }
                if (ret == RetCodes.Ok && pricesProdXml != null)
                {
                    ret = pricesProdXml.Close();
                }
                if (ret == RetCodes.Ok && priceLinesProdXml != null)
                {
                    ret = priceLinesProdXml.Close();
                }

                if (ret == RetCodes.Ok && categoriesXml != null)
                {
                    ret = categoriesXml.Close();
                }
                if (ret == RetCodes.Ok && messagesCatXml != null)
                {
                    ret = messagesCatXml.Close();
                }
                if (ret == RetCodes.Ok && picturesCatXml != null)
                {
                    ret = picturesCatXml.Close();
                }

                if (ret == RetCodes.Ok && promotionsXml != null)
                {
                    ret = promotionsXml.Close();
                }
                if (ret == RetCodes.Ok && messagesPromXml != null)
                {
                    ret = messagesPromXml.Close();
                }
                if (ret == RetCodes.Ok && picturesPromXml != null)
                {
                    ret = picturesPromXml.Close();
                }
                if (ret == RetCodes.Ok && pricesPromXml != null)
                {
                    ret = pricesPromXml.Close();
                }
                if (ret == RetCodes.Ok && priceLinesPromXml != null)
                {
                    ret = priceLinesPromXml.Close();
                }
                if (ret == RetCodes.Ok && timeBandsXml != null)
                {
                    ret = TimeBandsXml.Close();
                }

                if (ret == RetCodes.Ok && planogramsXml != null)
                {
                    // Planograms close one at a time; when one fails, the ones after it are not
                    // closed and stay in the list.
                    foreach (XmlPlanogram planogramXml in planogramsXml)
                    {
                        ret = planogramXml.Close();
                        if (ret != RetCodes.Ok)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                // An exception stops the remaining closes, and the code returned by WriteException
                // decides whether the state moves to Closed below.
                ret = GigaTouchGlobal.WriteException(eX);
            }
            // Only a full success clears statusLoaded. Save checks that flag and returns
            // RetCodes.Closed once it is false.
            if (ret == RetCodes.Ok)
            {
                status = XmlStatus.Closed;
                statusOpened = false;
                statusLoaded = false;
            }
            return ret;
        }

        /// <summary>
        /// Passing false means only wrappers whose edited flag is set are written.
        /// </summary>
        public RetCodes Save(SaveMode saveMode)
        {
            return Save(saveMode, false);
        }

        /// <summary>
        /// Needs a loaded database. Create mode refuses an existing repository folder. The XMLs are
        /// written into the unpacked tree first, and only then are the unpacked App files moved
        /// into the repository.
        /// </summary>
        public RetCodes Save(SaveMode saveMode, bool pForceIfNotEdited)
        {
            RetCodes ret = RetCodes.Ok;
            DirectoryInfo di = null;
            FileInfo[] fis = null;
            DirectoryInfo[] dis = null;
            List<string> sInfos = new List<string>();
            List<string> tmpNames = null;

            // Saving is set even when the database is not loaded and stays set after any failure;
            // only a successful save returns the status to Ready.
            this.status = XmlStatus.Saving;

            if (statusLoaded)
            {
                // In Create mode an existing repository folder gives FolderExists before anything
                // is written, so an existing repository is never overwritten by a create.
                if (Directory.Exists(RepositoryPath) && saveMode == SaveMode.Create)
                {
                    ret = RetCodes.FolderExists;
                }

                if (ret == RetCodes.Ok)
                {
                    try
                    {
                        if (ret == RetCodes.Ok)
                        {
                            // SaveXmls writes each file into the unpacked copy; the move step
                            // below runs only when that succeeded, so the repository never
                            // receives files from a failed write.
                            ret = SaveXmls(saveMode, pForceIfNotEdited);
                        }
                        /* move folders up */
                        if (ret == RetCodes.Ok)
                        {
                            // The App folder path is built without trimming UnpackedPath, unlike
                            // the picture paths in LoadAdditionalInfo; when the folder is missing,
                            // nothing is moved and ret stays Ok.
                            di = new DirectoryInfo(this.UnpackedPath + "\\" + PathManager.App);
                            if (di.Exists)
                            {
                                dis = di.GetDirectories();
                                if (dis != null)
                                {
                                    foreach (DirectoryInfo di1 in dis)
                                    {
                                        // Settings and Planograms subfolders are skipped
                                        // completely: neither their files nor their subfolders are
                                        // moved.
                                        if (di1.Name != "Settings" && di1.Name != "Planograms")
                                        {
                                            // For Products, Categories and Promotions only the
                                            // files directly in the folder are left in place;
                                            // their subfolders are still moved by the loop below.
                                            // For example, "<unpacked>\<App>\Foo\b.txt" moves to
                                            // "<repo>\<App>\Foo\b.txt", while
                                            // "<unpacked>\<App>\Products\p.xml" stays.
                                            if (di1.Name != "Products" && di1.Name != "Categories" && di1.Name != "Promotions")
                                            {
                                                fis = di1.GetFiles();
                                                if (fis != null)
                                                {
                                                    // The file names are copied into a list and the
                                                    // FileInfo array is dropped, so the move loop works
                                                    // only with names and rebuilds both folder paths
                                                    // from them.
                                                    tmpNames = new List<string>();
                                                    for (int i1 = 0; i1 < fis.Length; i1++)
                                                        tmpNames.Add(fis[i1].Name);
                                                    fis = null;
                                                    for (int i1 = 0; i1 < tmpNames.Count; i1++)
                                                    {
                                                        // The destination folder mirrors the source one
                                                        // under RepositoryPath and the file keeps its name.
                                                        // After a successful move, the destination file gets
                                                        // everyone permission and loses its read-only
                                                        // attribute, each step only if the one before
                                                        // succeeded.
                                                        ret = SystemUtil.MoveFile(RepositoryPath + "\\" + PathManager.App + "\\" + di1.Name, di1.FullName, tmpNames[i1], tmpNames[i1], true);
                                                        if (ret == RetCodes.Ok)
                                                        {
                                                            ret = SystemUtil.SetEveryonePermission(RepositoryPath + "\\" + PathManager.App + "\\" + di1.Name + "\\" + tmpNames[i1]);
                                                        }
                                                        if (ret == RetCodes.Ok)
                                                        {
                                                            ret = SystemUtil.RemoveReadOnlyAttribute(RepositoryPath + "\\" + PathManager.App + "\\" + di1.Name + "\\" + tmpNames[i1]);
                                                        }
                                                        // The first file that fails to move or to get its
                                                        // attributes stops this folder's loop, and ret
                                                        // carries the failure out.
                                                        if (ret != RetCodes.Ok)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                            // Only one level of subfolders is handled: files
                                            // directly in each di2 are moved, but folders nested
                                            // inside di2 are not visited.
                                            foreach (DirectoryInfo di2 in di1.GetDirectories())
                                            {
                                                // This check stops the subfolder loop at once when
                                                // the top-level file loop of this folder has already
                                                // failed.
                                                if (ret != RetCodes.Ok) break;
                                                fis = di2.GetFiles();
                                                if (fis != null)
                                                {
                                                    tmpNames = new List<string>();
                                                    for (int i1 = 0; i1 < fis.Length; i1++)
                                                        tmpNames.Add(fis[i1].Name);
                                                    fis = null;
                                                    for (int i1 = 0; i1 < tmpNames.Count; i1++)
                                                    {
                                                        // Same move, permission and read-only steps as
                                                        // above, with the subfolder name added to both the
                                                        // destination and source path.
                                                        ret = SystemUtil.MoveFile(RepositoryPath + "\\" + PathManager.App + "\\" + di1.Name + "\\" + di2.Name, di2.FullName, tmpNames[i1], tmpNames[i1], true);
                                                        if (ret == RetCodes.Ok)
                                                        {
                                                            ret = SystemUtil.SetEveryonePermission(RepositoryPath + "\\" + PathManager.App + "\\" + di1.Name + "\\" + di2.Name + "\\" + tmpNames[i1]);
                                                        }
                                                        if (ret == RetCodes.Ok)
                                                        {
                                                            ret = SystemUtil.RemoveReadOnlyAttribute(RepositoryPath + "\\" + PathManager.App + "\\" + di1.Name + "\\" + di2.Name + "\\" + tmpNames[i1]);
                                                        }
                                                        if (ret != RetCodes.Ok)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // A failure in any folder stops processing of all
                                        // remaining top-level folders.
                                        if (ret != RetCodes.Ok) break;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception eX)
                    {
                        // An exception during the XML save or the move is turned into a return
                        // code; files already moved stay in the repository.
                        ret = GigaTouchGlobal.WriteException(eX);
                    }
                } /* folder check */
            }
            else
            {
                // An unloaded database is reported as Closed, and nothing is written or moved.
                ret = RetCodes.Closed;
                sInfos.Add(LocalizationManager.GetString("UnableToSaveUnloadedDatabase"));
            }

            if (ret == RetCodes.Ok)
            {
                this.status = XmlStatus.Ready;
            }
            return ret;
        }

        /// <summary>
        /// Clears the Edited flag on every module in the structure. A null structure, body, module
        /// container or module list at any level leaves everything unchanged and returns Ok. The
        /// XML wrappers' own edited flags are not touched here.
        /// </summary>
        public RetCodes ResetEditedFlagOnStructure()
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                /* resets the edited flag */
                if (ret == RetCodes.Ok)
                {
                    if (structure != null)
                    {
                        if (structure.Body != null)
                        {
                            if (structure.Body.Modules != null)
                            {
                                if (structure.Body.Modules.Modules != null)
                                {
                                    for (int i = 0; i < structure.Body.Modules.Modules.Count; i++)
                                    {
                                        structure.Body.Modules.Modules[i].Edited = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                ret = GigaTouchGlobal.WriteException(eX);
            }
            return ret;
        }

        /// <summary>
        /// Saves in groups: products, categories, promotions (with time bands), then planograms. A
        /// group is skipped when its model object is null. Each wrapper is written only when
        /// forceIfNotEdited is true or the wrapper is edited, and the first failure stops all later
        /// writes.
        /// </summary>
        public RetCodes SaveXmls(SaveMode saveMode, bool forceIfNotEdited)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (ret == RetCodes.Ok && this.Products != null)
                {
                    // An InitMarker other than -1 or 1 is set to 1 and marks the main products
                    // wrapper edited, so that file is written even when forceIfNotEdited is false.
                    // For example, a marker of 0 becomes 1 and productsXml is saved; -1 and 1 are
                    // left alone.
                    if (Products.InitMarker != -1 && Products.InitMarker != 1)
                    {
                        Products.InitMarker = 1;
                        productsXml.SetEdited(true);
                    }
                    if (productsXml != null)
                    {
                        // forceIfNotEdited is passed into Save as well, so a forced call both
                        // bypasses this check and tells the wrapper to write.
                        if (forceIfNotEdited || productsXml.IsEdited)
                        {
                            ret = productsXml.Save(unpackedPath + "\\" + PathManager.Products, saveMode, forceIfNotEdited);
                        }
                    }
                    // SaveUnnecessary from a wrapper counts as success, so the remaining files of
                    // the group and later groups are still saved.
                    if (ret == RetCodes.SaveUnnecessary)
                    {
                        ret = RetCodes.Ok;
                    }
                    // The products group files all go into the same Products folder under
                    // unpackedPath, which is the tree that Save later moves from.
                    if (ret == RetCodes.Ok && messagesProdXml != null)
                    {
                        if (forceIfNotEdited || messagesProdXml.IsEdited)
                        {
                            ret = messagesProdXml.Save(unpackedPath + "\\" + PathManager.Products, saveMode, forceIfNotEdited);
                        }
                    }
                    if (ret == RetCodes.SaveUnnecessary)
                    {
                        ret = RetCodes.Ok;
                    }
                    if (ret == RetCodes.Ok && picturesProdXml != null)
                    {
                        if (forceIfNotEdited || picturesProdXml.IsEdited)
                        {
                            ret = picturesProdXml.Save(unpackedPath + "\\" + PathManager.Products, saveMode, forceIfNotEdited);
                        }
                    }
                    if (ret == RetCodes.SaveUnnecessary)
                    {
                        ret = RetCodes.Ok;
                    }
                    if (ret == RetCodes.Ok && pricesProdXml != null)
                    {
                        if (forceIfNotEdited || pricesProdXml.IsEdited)
                        {
                            ret = pricesProdXml.Save(unpackedPath + "\\" + PathManager.Products, saveMode, forceIfNotEdited);
                        }
                    }
                    if (ret == RetCodes.SaveUnnecessary)
                    {
                        ret = RetCodes.Ok;
                    }
                    if (ret == RetCodes.Ok && priceLinesProdXml != null)
                    {
                        if (forceIfNotEdited || priceLinesProdXml.IsEdited)
                        {
                            ret = priceLinesProdXml.Save(unpackedPath + "\\" + PathManager.Products, saveMode, forceIfNotEdited);
                        }
                    }
                    if (ret == RetCodes.SaveUnnecessary)
                    {
                        ret = RetCodes.Ok;
                    }
                }

                if (ret == RetCodes.Ok && this.Categories != null)
                {
                    // Same marker rule as for products: any value other than -1 or 1 becomes 1 and
                    // forces the main categories file to be written.
                    if (Categories.InitMarker != -1 && Categories.InitMarker != 1)
                    {
                        Categories.InitMarker = 1;
                        categoriesXml.SetEdited(true);
                    }
                    if (categoriesXml != null)
                    {
                        if (forceIfNotEdited || categoriesXml.IsEdited)
                        {
                            ret = categoriesXml.Save(unpackedPath + "\\" + PathManager.Categories, saveMode, forceIfNotEdited);
                        }
                    }
                    if (ret == RetCodes.SaveUnnecessary)
                    {
                        ret = RetCodes.Ok;
                    }
                    if (ret == RetCodes.Ok && messagesCatXml != null)
                    {
                        if (forceIfNotEdited || messagesCatXml.IsEdited)
                        {
                            ret = messagesCatXml.Save(unpackedPath + "\\" + PathManager.Categories, saveMode, forceIfNotEdited);
                        }
                    }
                    if (ret == RetCodes.SaveUnnecessary)
                    {
                        ret = RetCodes.Ok;
                    }
                    if (ret == RetCodes.Ok && picturesCatXml != null)
                    {
                        if (forceIfNotEdited || picturesCatXml.IsEdited)
                        {
                            ret = picturesCatXml.Save(unpackedPath + "\\" + PathManager.Categories, saveMode, forceIfNotEdited);
                        }
                    }
                    if (ret == RetCodes.SaveUnnecessary)
                    {
                        ret = RetCodes.Ok;
                    }
                }

                if (ret == RetCodes.Ok && this.Promotions != null)
                {
                    // Same marker rule for promotions; it marks only promotionsXml edited, not the
                    // prices or time band files.
                    if (Promotions.InitMarker != -1 && Promotions.InitMarker != 1)
                    {
                        Promotions.InitMarker = 1;
                        promotionsXml.SetEdited(true);
                    }
                    if (promotionsXml != null)
                    {
                        if (forceIfNotEdited || promotionsXml.IsEdited)
                        {
                            ret = promotionsXml.Save(unpackedPath + "\\" + PathManager.Promotions, saveMode, forceIfNotEdited);
                        }
                    }
                    if (ret == RetCodes.SaveUnnecessary)
                    {
                        ret = RetCodes.Ok;
                    }
                    if (ret == RetCodes.Ok && messagesPromXml != null)
                    {
                        if (forceIfNotEdited || messagesPromXml.IsEdited)
                        {
                            ret = messagesPromXml.Save(unpackedPath + "\\" + PathManager.Promotions, saveMode, forceIfNotEdited);
                        }
                    }
                    if (ret == RetCodes.SaveUnnecessary)
                    {
                        ret = RetCodes.Ok;
                    }
                    if (ret == RetCodes.Ok && picturesPromXml != null)
                    {
                        if (forceIfNotEdited || picturesPromXml.IsEdited)
                        {
                            ret = picturesPromXml.Save(unpackedPath + "\\" + PathManager.Promotions, saveMode, forceIfNotEdited);
                        }
                    }
                    if (ret == RetCodes.SaveUnnecessary)
                    {
                        ret = RetCodes.Ok;
                    }
                    if (ret == RetCodes.Ok && pricesPromXml != null)
                    {
                        if (forceIfNotEdited || pricesPromXml.IsEdited)
                        {
                            ret = pricesPromXml.Save(unpackedPath + "\\" + PathManager.Promotions, saveMode, forceIfNotEdited);
                        }
                    }
                    if (ret == RetCodes.SaveUnnecessary)
                    {
                        ret = RetCodes.Ok;
                    }
                    if (ret == RetCodes.Ok && priceLinesPromXml != null)
                    {
                        if (forceIfNotEdited || priceLinesPromXml.IsEdited)
                        {
                            ret = priceLinesPromXml.Save(unpackedPath + "\\" + PathManager.Promotions, saveMode, forceIfNotEdited);
                        }
                    }
                    if (ret == RetCodes.SaveUnnecessary)
                    {
                        ret = RetCodes.Ok;
                    }
                    // Time bands are saved into the Promotions folder and only when Promotions is
                    // non-null, so they are skipped together with the promotions group.
                    if (ret == RetCodes.Ok && timeBandsXml != null)
                    {
                        if (forceIfNotEdited || timeBandsXml.IsEdited)
                        {
                            ret = timeBandsXml.Save(unpackedPath + "\\" + PathManager.Promotions, saveMode, forceIfNotEdited);
                        }
                    }
                    if (ret == RetCodes.SaveUnnecessary)
                    {
                        ret = RetCodes.Ok;
                    }
                }

                if (ret == RetCodes.Ok && planogramsXml != null)
                {
                    // The loop condition checks ret, so the first planogram that fails ends the
                    // loop and later planograms stay unsaved.
                    for (int i = 0; ret == RetCodes.Ok && i < planogramsXml.Count; i++)
                    {
                        // Each planogram has its own InitMarker; a value other than -1 or 1
                        // becomes 1 and marks only that planogram's wrapper edited.
                        if (planogramsXml[i].Planogram.InitMarker != -1 && planogramsXml[i].Planogram.InitMarker != 1)
                        {
                            planogramsXml[i].Planogram.InitMarker = 1;
                            planogramsXml[i].SetEdited(true);
                        }
                        if (planogramsXml[i] != null)
                        {
                            if (forceIfNotEdited || planogramsXml[i].IsEdited)
                            {
                                // All planograms are written into the same Planograms folder; each
                                // wrapper chooses its own file within it.
                                ret = planogramsXml[i].Save(unpackedPath + "\\" + PathManager.Planograms, saveMode, forceIfNotEdited);
                            }
                        }
                        // SaveUnnecessary is reset per planogram so that the loop condition keeps
                        // going.
                        if (ret == RetCodes.SaveUnnecessary)
                        {
                            ret = RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                ret = GigaTouchGlobal.WriteException(eX);
            }
            return ret;
        }

        /// <summary>
        /// Writes only the products messages file, creating an empty wrapper when none exists yet.
        /// The marker step can mark productsXml edited, but that file is not written here; the next
        /// SaveXmls call writes it.
        /// </summary>
        public RetCodes SaveMessagesProdXml(SaveMode saveMode, bool forceIfNotEdited)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                // Same InitMarker rule as in SaveXmls: any value other than -1 or 1 becomes 1.
                if (ret == RetCodes.Ok && Products.InitMarker != -1 && Products.InitMarker != 1)
                {
                    Products.InitMarker = 1;
                    productsXml.SetEdited(true);
                }

                if (ret == RetCodes.Ok)
                {
                    if (messagesProdXml == null)
                    {
                        messagesProdXml = new XmlMessagesProd();
                        // A newly created wrapper is saved with force set to true, so the file is
                        // written no matter which force flag the caller passed.
                        ret = messagesProdXml.Save(unpackedPath.TrimEnd('\\') + "\\" + PathManager.Products, saveMode, true);
                    }
                    else
                    {
                        // An existing wrapper uses the caller's force flag, and a SaveUnnecessary
                        // result is treated as success.
                        ret = messagesProdXml.Save(unpackedPath.TrimEnd('\\') + "\\" + PathManager.Products, saveMode, forceIfNotEdited);
                        if (ret == RetCodes.SaveUnnecessary)
                        {
                            ret = RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                ret = GigaTouchGlobal.WriteException(eX);
            }
            return ret;
        }

        /// <summary>
        /// Same pattern as SaveMessagesProdXml for the categories messages file: normalize the
        /// categories marker, then create and force-save, or save the existing wrapper.
        /// </summary>
        public RetCodes SaveMessagesCatXml(SaveMode saveMode, bool forceIfNotEdited)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (ret == RetCodes.Ok && Categories.InitMarker != -1 && Categories.InitMarker != 1)
                {
                    Categories.InitMarker = 1;
                    categoriesXml.SetEdited(true);
                }

                if (ret == RetCodes.Ok)
                {
                    if (messagesCatXml == null)
                    {
                        messagesCatXml = new XmlMessagesCat();
                        // A newly created categories messages wrapper is always force-saved into
                        // the Categories folder.
                        ret = messagesCatXml.Save(unpackedPath.TrimEnd('\\') + "\\" + PathManager.Categories, saveMode, true);
                    }
                    else
                    {
                        ret = messagesCatXml.Save(unpackedPath.TrimEnd('\\') + "\\" + PathManager.Categories, saveMode, forceIfNotEdited);
                        if (ret == RetCodes.SaveUnnecessary)
                        {
                            ret = RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                ret = GigaTouchGlobal.WriteException(eX);
            }
            return ret;
        }

        /// <summary>
        /// Same pattern for the promotions messages file, using the Promotions marker and folder.
        /// </summary>
        public RetCodes SaveMessagesPromXml(SaveMode saveMode, bool forceIfNotEdited)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (ret == RetCodes.Ok && Promotions.InitMarker != -1 && Promotions.InitMarker != 1)
                {
                    Promotions.InitMarker = 1;
                    promotionsXml.SetEdited(true);
                }

                if (ret == RetCodes.Ok)
                {
                    if (messagesPromXml == null)
                    {
                        messagesPromXml = new XmlMessagesProm();
                        // A newly created promotions messages wrapper is always force-saved into
                        // the Promotions folder.
                        ret = messagesPromXml.Save(unpackedPath.TrimEnd('\\') + "\\" + PathManager.Promotions, saveMode, true);
                    }
                    else
                    {
                        ret = messagesPromXml.Save(unpackedPath.TrimEnd('\\') + "\\" + PathManager.Promotions, saveMode, forceIfNotEdited);
                        if (ret == RetCodes.SaveUnnecessary)
                        {
                            ret = RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                ret = GigaTouchGlobal.WriteException(eX);
            }
            return ret;
        }

        /// <summary>
        /// Saves the message files for each listed type in list order and stops at the first
        /// failure. A null or empty list returns Ok; a type listed twice is saved twice; a value
        /// not in the switch leaves ret unchanged.
        /// </summary>
        public RetCodes SaveMessagesXml(List<MessagesFiles> pTypes, SaveMode saveMode, bool forceIfNotEdited)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (pTypes != null)
                {
                    for (int i = 0; i < pTypes.Count; i++)
                    {
                        switch (pTypes[i])
                        {
                            case MessagesFiles.Products:
                                ret = SaveMessagesProdXml(saveMode, forceIfNotEdited);
                                break;
                            case MessagesFiles.Categories:
                                ret = SaveMessagesCatXml(saveMode, forceIfNotEdited);
                                break;
                            case MessagesFiles.Promotions:
                                ret = SaveMessagesPromXml(saveMode, forceIfNotEdited);
                                break;
                        }
                        // Checked after every entry, so an earlier successful save is not undone
                        // when a later type fails.
                        if (ret != RetCodes.Ok)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                ret = GigaTouchGlobal.WriteException(eX);
            }
            return ret;
        }

        /// <summary>
        /// Same create-or-save pattern as SaveMessagesProdXml, for the products pictures file in
        /// the Products folder.
        /// </summary>
        public RetCodes SavePicturesProdXml(SaveMode saveMode, bool forceIfNotEdited)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (ret == RetCodes.Ok && Products.InitMarker != -1 && Products.InitMarker != 1)
                {
                    Products.InitMarker = 1;
                    productsXml.SetEdited(true);
                }

                if (ret == RetCodes.Ok)
                {
                    if (picturesProdXml == null)
                    {
                        picturesProdXml = new XmlPicturesProd();
                        // A new pictures wrapper is force-saved so the file exists on disk even
                        // when nothing was edited.
                        ret = picturesProdXml.Save(unpackedPath.TrimEnd('\\') + "\\" + PathManager.Products, saveMode, true);
                    }
                    else
                    {
                        ret = picturesProdXml.Save(unpackedPath.TrimEnd('\\') + "\\" + PathManager.Products, saveMode, forceIfNotEdited);
                        if (ret == RetCodes.SaveUnnecessary)
                        {
                            ret = RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                ret = GigaTouchGlobal.WriteException(eX);
            }
            return ret;
        }

        /// <summary>
        /// Create-or-save pattern for the categories pictures file, after normalizing the
        /// categories marker.
        /// </summary>
        public RetCodes SavePicturesCatXml(SaveMode saveMode, bool forceIfNotEdited)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (ret == RetCodes.Ok && Categories.InitMarker != -1 && Categories.InitMarker != 1)
                {
                    Categories.InitMarker = 1;
                    categoriesXml.SetEdited(true);
                }

                if (ret == RetCodes.Ok)
                {
                    if (picturesCatXml == null)
                    {
                        picturesCatXml = new XmlPicturesCat();
                        ret = picturesCatXml.Save(unpackedPath.TrimEnd('\\') + "\\" + PathManager.Categories, saveMode, true);
                    }
                    else
                    {
                        ret = picturesCatXml.Save(unpackedPath.TrimEnd('\\') + "\\" + PathManager.Categories, saveMode, forceIfNotEdited);
                        if (ret == RetCodes.SaveUnnecessary)
                        {
                            ret = RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                ret = GigaTouchGlobal.WriteException(eX);
            }
            return ret;
        }

        /// <summary>
        /// Create-or-save pattern for the promotions pictures file, after normalizing the
        /// promotions marker.
        /// </summary>
        public RetCodes SavePicturesPromXml(SaveMode saveMode, bool forceIfNotEdited)
        {
            RetCodes ret = RetCodes.Ok;

            try
            {
                if (ret == RetCodes.Ok && Promotions.InitMarker != -1 && Promotions.InitMarker != 1)
                {
                    Promotions.InitMarker = 1;
                    promotionsXml.SetEdited(true);
                }

                if (ret == RetCodes.Ok)
                {
                    if (picturesPromXml == null)
                    {
                        picturesPromXml = new XmlPicturesProm();
                        // A new promotions pictures wrapper is force-saved into the Promotions
                        // folder regardless of the caller's flag.
                        ret = picturesPromXml.Save(unpackedPath.TrimEnd('\\') + "\\" + PathManager.Promotions, saveMode, true);
                    }
                    else
                    {
                        ret = picturesPromXml.Save(unpackedPath.TrimEnd('\\') + "\\" + PathManager.Promotions, saveMode, forceIfNotEdited);
                        if (ret == RetCodes.SaveUnnecessary)
                        {
                            ret = RetCodes.Ok;
                        }
                    }
                }
            }
            catch (Exception eX)
            {
                ret = GigaTouchGlobal.WriteException(eX);
            }
            return ret;
        }

        #endregion
    }
}
