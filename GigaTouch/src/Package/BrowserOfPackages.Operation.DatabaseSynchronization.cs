/*
 * Synchronizes the products and categories of the package selected in the grid with the GigaTouch
 * database, then saves both and reports what changed. DoSyncDatabase does the work in stages. It
 * opens both databases and takes snapshots of their synchronization elements. Depending on two
 * user settings, it may push package-only items into the GigaTouch database. It then strips the
 * package down to the items it keeps, appends the GigaTouch items with their messages, pictures,
 * prices and price lines, and copies the picture files. A single RetCodes value runs through every
 * stage: each step runs only while it is still Ok, and Program.CancelOperationRequested is polled
 * between stages. At the end the before and after snapshots are diffed into one report list, and
 * the package, the repository map and the GigaTouch database are saved in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;

using static GigaTouch.GigaTouchGlobal;



using GigaTouch.DatabaseGT;
using GigaTouch.Package;
using GigaTouch.Localization;
using GigaTouch.GTGlobal;


 namespace GigaTouch.Package
{
    partial class BrowserOfPackages : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Returns Ok, OperationCancelled or the code of the first stage that failed. When
        /// pSilently is true, the confirmation question, wait dialogs, the database-issues loop and
        /// the final popup are skipped, but the language-picture limitations question can still
        /// appear. If packObject is null, the package is built from the selected node, opened here
        /// and closed after a successful save. Otherwise the caller's package is used as it is, so
        /// its database must already be loaded, and it is left open.
        /// </summary>
        public RetCodes DoSyncDatabase(Boolean pSilently, ref Package packObject)
        {
            // The single status code that every stage checks before it runs. Once it leaves Ok,
            // all later stages are skipped and control falls through to the closing popup and the
            // error handling at the end.
            RetCodes lRetCode = RetCodes.Ok;

            // Copies of the two user settings, read once so that every stage and the final report
            // use the same values. 0 pushes package-only items into the GigaTouch database. 1
            // keeps package-only items in the package. Any other value, shown as option 2 in the
            // question, makes the package hold only what the GigaTouch database has.
            Int32 lSyncDatabaseFlag_Products = 0;
            Int32 lSyncDatabaseFlag_Categories = 0;
            Int32 lCurrent;

            // The RepositoryNode of the active grid row; it is updated with the new database
            // status and last-edit time at the end.
            RepositoryNode lSelectedPackage = null;

            List<String> lNamesFoundTemp = null;

            SubPackages lSP = null;

            // Set only when this method opens the package itself. It decides whether the package
            // is closed after saving, so a package supplied by the caller stays open for the
            // caller.
            Boolean lPackObjectLocallyCreated = false;
            Boolean lOversizeBase = false, lOversizeFlash = false, lOversizeUsb = false, lOversizeSD = false; //if one of these is true, the whole package is oversize

            DatabaseGT.DatabaseGT lDatabaseGT = null;

            // Relative picture paths handed to AddFullProduct and AddFullCategory. Each one starts
            // as the picture name in the package and is replaced by a folder-prefixed path built
            // from the free name found in the GigaTouch folder.
            String lNewRelativeFilePath_selPict = "";
            String lNewRelativeFilePath_prodPict = "";

            // Match flags reused by the removal loops and by the snapshot diff; each loop resets
            // lBoolTemp before it searches.
            Boolean lBoolTemp = false;
            Boolean lBoolTemp2 = false;

            List<List<string>> lFilesToCopy = null;
            
            // Ids of the GigaTouch database's valid products and categories, used to select the
            // messages and pictures that belong to them when they are appended to the package.
            List<Int32> lProdIds = null;
            List<Int32> lCatIds = null;

            DateTime lNewDBLastEdited = new DateTime(); //Stored to assign it to the node in the repositorymap

            // Codes of package-only items that are pushed to the GigaTouch database when a setting
            // is 0.
            List<String> lAlreadyPresentProducts = null;
            List<String> lAlreadyPresentCategories = null;

            // Codes and ids of the package-only items kept when a setting is 1. Every package item
            // whose code is not in these lists is removed before the GigaTouch items are appended.
            List<String> lValidProductsCode = null;
            List<Int32> lValidProductsId = null;
            List<String> lValidCategoriesCode = null;
            List<Int32> lValidCategoriesId = null;

            // Working copy of the user setting, passed by ref to the issues popup. It is written
            // back to the user config only if the popup changed it.
            Boolean lShowVisibilityDbIssues;
            List<DatabaseIssue> dbIss = null;
            Boolean lHideForThisSession = false;

            Boolean lDbModifiedSinceLastUserMgmt = false;

            // Package database status read just before the save and then stored on the selected
            // repository node.
            DatabaseElementStatus lNewDBStatus = DatabaseElementStatus.Available;

            RepositoryNode lNewSelectedNodeRef;

            // Snapshots of the package database and the GigaTouch database taken before and after
            // the sync. The after-sync package list also receives the removed and GigaTouch-added
            // entries and becomes the report shown at the end.
            List<DatabaseSyncronizationElement> lSDBPre = null;
            List<DatabaseSyncronizationElement> lGTDBPre = null;
            List<DatabaseSyncronizationElement> lSDBPost = new List<DatabaseSyncronizationElement>();
            List<DatabaseSyncronizationElement> lGTDBPost = new List<DatabaseSyncronizationElement>();
            // Index in lSDBPre of the item currently being pushed to the GigaTouch database, or -1
            // when the package snapshot has no element with that code.
            Int32 lFoundInDBPreAt = -1;

            String lPicCode = "";
            // Picture names as they were before the clash renaming: one entry per picture, in the
            // same order as the package's picture list, so index i always matches Pictures[i].
            List<String> lFilesToBecomeTemp;
            String lTempFolderName, lPictureMarkdownPath, lPictureDestinationPath;

            DialogResult lPopupAnswer = DialogResult.None;

            // Text for the confirmation question and for the list of features the package's
            // structure versions lack.
            String lAreYouSure_str = "";
            String lSyncLimitations_str = "";

            try
            {
                // Reset on every run. The Open calls, the GigaTouch save and the final error
                // handling all append to it or replace it, and whether it is empty decides which
                // popup ends an interactive run.
                this.errorMessages = new List<String>();

                // Without an active row there is no package to work on, and NoRowSelected skips
                // every later stage.
                if (this.grdPackages.ActiveRow == null)
                {
                    lRetCode = RetCodes.NoRowSelected;
                }
                if (lRetCode == RetCodes.Ok)
                {
                    // The grid row carries its RepositoryNode in a cell. A row whose node is not a
                    // package is rejected with the same code as no selection.
                    lSelectedPackage = (RepositoryNode)(this.grdPackages.ActiveRow.Cells[columnName_RepositoryNode].Value);

                    if (lSelectedPackage.Type != ArchiveObject.Package)
                    {
                        lRetCode = RetCodes.NoRowSelected;
                    }
                }
                if (lRetCode == RetCodes.Ok)
                {
                    // Marks the start of the run in the log; the chosen options and both snapshots
                    // are logged after it.
                    GigaTouchGlobal.WriteLog("Database synchronization start");

                    // Builds the confirmation text from the current settings, with one line for
                    // products and one for categories. A setting outside 0 to 2 matches no case,
                    // so its line shows only the label.
                    if (!pSilently)
                    {
                        lAreYouSure_str = "";

                        lAreYouSure_str += LocalizationManager.GetString("DbSyncOptionsAre") + ":" + Environment.NewLine;

                        lAreYouSure_str += LocalizationManager.GetString("Products") + " - ";

                        switch (Program.UserConfig.SyncDatabaseFlag_Products) 
                        {
                            case 0:
                                lAreYouSure_str += LocalizationManager.GetString("ProdOnlyInPack_AddToGT");
                                break;
                            case 1:
                                lAreYouSure_str += LocalizationManager.GetString("ProdOnlyInPack_LeaveInPack");
                                break;
                            case 2:
                                lAreYouSure_str += LocalizationManager.GetString("ProdOnlyInPack_RemoveFromPack");
                                break;
                        }
                        lAreYouSure_str += Environment.NewLine;

                        lAreYouSure_str += LocalizationManager.GetString("Categories") + " - ";
                        switch (Program.UserConfig.SyncDatabaseFlag_Categories)
                        {
                            case 0:
                                lAreYouSure_str += LocalizationManager.GetString("CatOnlyInPack_AddToGT");
                                break;
                            case 1:
                                lAreYouSure_str += LocalizationManager.GetString("CatOnlyInPack_LeaveInPack");
                                break;
                            case 2:
                                lAreYouSure_str += LocalizationManager.GetString("CatOnlyInPack_RemoveFromPack");
                                break;
                        }

                        // A blank line separates the option list from the question itself.
                        lAreYouSure_str += Environment.NewLine + Environment.NewLine;

                        lAreYouSure_str += LocalizationManager.GetString("AskProceedWithSync") + "?";

                        // Asked only in interactive runs; a silent run goes straight on with the
                        // stored settings.
                        lRetCode = PopupManager.ShowQuestionPopup(this.ownerForMessages, lAreYouSure_str, PopupButtons.Yes_No, out lPopupAnswer);

                        // Only Yes lets the sync proceed; every other answer cancels.
                        if (lPopupAnswer != DialogResult.Yes)
                        {
                            lRetCode = RetCodes.OperationCancelled;
                        }
                    }

                    // Read after the question so the values the user just saw are the ones
                    // applied. They are logged so each run's choices can be matched with its later
                    // log lines.
                    lSyncDatabaseFlag_Products = Program.UserConfig.SyncDatabaseFlag_Products;

                    lSyncDatabaseFlag_Categories = Program.UserConfig.SyncDatabaseFlag_Categories;

                    GigaTouchGlobal.WriteLog ("Sync options: PROD=" + lSyncDatabaseFlag_Products.ToString() + ", CAT=" + lSyncDatabaseFlag_Categories.ToString());
                }
                if (lRetCode == RetCodes.Ok)
                {
                    // Interactive runs show a wait dialog whose text is replaced at each phase:
                    // opening, synchronizing, saving.
                    if (!pSilently)
                    {
                        GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_SyncDatabase"), LocalizationManager.GetString("OpeningDatabases"), true);
                    }

                    // Cancellation is polled between stages and only while the code is still Ok,
                    // so an earlier error code is never overwritten by OperationCancelled.
                    if ((lRetCode == RetCodes.Ok)  && Program.CancelOperationRequested)
                    {
                        lRetCode = RetCodes.OperationCancelled;
                    }
                    if (lRetCode == RetCodes.Ok)
                    {
                        // Limits the package to its database and planogram parts. The same
                        // selection is passed to the save at the end, so only these parts are
                        // written back.
                        lSP = new SubPackages(false);
                        lSP.Database = true;
                        lSP.Planogram = true;

                        // A caller that already holds the package passes it in and it is used as
                        // it is. Otherwise the package is built from the node's folder and opened
                        // here with only the parts in lSP.
                        if (packObject == null)
                        {
                            lPackObjectLocallyCreated = true;

                            // The package path is the node's folder joined with its name, with
                            // trailing backslashes trimmed. The temporary path is trimmed the same
                            // way before it is passed in.
                            packObject = new Package((lSelectedPackage.AbsolutePath + "\\" + lSelectedPackage.Name).TrimEnd('\\'), GigaTouch.GTGlobal.PathManager.RepositoryPath, GigaTouch.GTGlobal.TemporaryFilesManager.TempPath.TrimEnd('\\'));

                            // Open also returns names to report and four oversize flags, one per
                            // storage target. These are combined into the node's Oversize flag
                            // straight after.
                            lRetCode = packObject.Open(lSP, true, false, true, out lNamesFoundTemp, out lOversizeBase, out lOversizeFlash, out lOversizeUsb, out lOversizeSD);

                            lSelectedPackage.Oversize = lOversizeBase || lOversizeFlash || lOversizeUsb || lOversizeSD;
                        }
                        if (lRetCode == RetCodes.Ok)
                        {
                            // Snapshot of the package's elements before anything changes. The
                            // final diff compares against it, and the product and category pushes
                            // mark entries in it.
                            lSDBPre = packObject.Database.GetSynchronizationElements();
                        }
                        GigaTouchGlobal.WriteLog("Package's database opening = " + lRetCode.ToString());
                        // Logged whenever a snapshot exists, so the log shows the starting state
                        // of the package.
                        if (lSDBPre != null)
                        {
                            for (int i = 0; i < lSDBPre.Count; i++)
                            {
                                GigaTouchGlobal.WriteLog("> " + lSDBPre[i].ToString());
                            }
                        }

                        // Names reported by Open are appended to errorMessages, with a newline
                        // entry between batches. lNamesFoundTemp is then replaced by an empty list
                        // so the error handling at the end does not add the same names again.
                        if (lNamesFoundTemp != null && lNamesFoundTemp.Count > 0)
                        {
                            if (this.errorMessages == null)
                            {
                                this.errorMessages = new List<String>();
                            }
                            if (this.errorMessages.Count > 0)
                            {
                                this.errorMessages.Add(Environment.NewLine);
                            }
                            this.errorMessages.AddRange(lNamesFoundTemp);
                            lNamesFoundTemp = new List<String>();
                        }
                    }

                    if ((lRetCode == RetCodes.Ok)  && Program.CancelOperationRequested)
                    {
                        lRetCode = RetCodes.OperationCancelled;
                    }

                    if (lRetCode == RetCodes.Ok)
                    {
                        // The GigaTouch database is opened by this method. It is saved near the
                        // end only if a push marked it as edited.
                        lDatabaseGT = new GigaTouch.DatabaseGT.DatabaseGT();

                        // Open reports its own names through lNamesFoundTemp, which the previous
                        // step emptied, so only this call's names are merged below.
                        lRetCode = lDatabaseGT.Open(out lNamesFoundTemp);

                        if (lRetCode == RetCodes.Ok)
                        {
                            // Snapshot of the GigaTouch database before the sync. Elements that
                            // appear only in the after-sync snapshot are reported as AddedToGT.
                            lGTDBPre = lDatabaseGT.Database.GetSynchronizationElements();
                        }
                        GigaTouchGlobal.WriteLog("GigaTouch's database opening = " + lRetCode.ToString());
                        if (lGTDBPre != null)
                        {
                            for (int i = 0; i < lGTDBPre.Count; i++)
                            {
                                GigaTouchGlobal.WriteLog("> " + lGTDBPre[i].ToString());
                            }
                        }

                        // Merges the GigaTouch database's reported names in the same way as the
                        // package's.
                        if (lNamesFoundTemp != null && lNamesFoundTemp.Count > 0)
                        {
                            if (this.errorMessages == null)
                            {
                                this.errorMessages = new List<String>();
                            }
                            if (this.errorMessages.Count > 0)
                            {
                                this.errorMessages.Add(Environment.NewLine);
                            }
                            this.errorMessages.AddRange(lNamesFoundTemp);
                            lNamesFoundTemp = new List<String>();
                        }
                    }

                    if (lRetCode == RetCodes.Ok)
                    {
                        // Checks whether each of the package's product, category and promotion
                        // structure versions supports language pictures. Each version that does
                        // not adds one line to the limitations text.
                        if (!GigaTouch.GTGlobal.VersionManager.ProductVersionManagesLanguagePictures(packObject.Database.Products.StructureVersion))
                        {
                            lSyncLimitations_str += Environment.NewLine + LocalizationManager.GetString("PackageProductVersion") + " " + LocalizationManager.GetString("DoesNotSupportFeature") + " \"" + LocalizationManager.GetString("LanguagePictureFeature") + "\"";
                        }
                        if (!GigaTouch.GTGlobal.VersionManager.ProductVersionManagesLanguagePictures(packObject.Database.Categories.StructureVersion))
                        {
                            lSyncLimitations_str += Environment.NewLine + LocalizationManager.GetString("PackageCategoryVersion") + " " + LocalizationManager.GetString("DoesNotSupportFeature") + " \"" + LocalizationManager.GetString("LanguagePictureFeature") + "\"";

                        }
                        if (!GigaTouch.GTGlobal.VersionManager.ProductVersionManagesLanguagePictures(packObject.Database.Promotions.StructureVersion))
                        {
                            lSyncLimitations_str += Environment.NewLine + LocalizationManager.GetString("PackagePromotionVersion") + " " + LocalizationManager.GetString("DoesNotSupportFeature") + " \"" + LocalizationManager.GetString("LanguagePictureFeature") + "\"";
                        }

                        // When any limitation was found, the user must answer Yes to go on. This
                        // question is asked whether or not pSilently is set, and any other answer
                        // cancels.
                        if (lSyncLimitations_str != "")
                        {
                            lRetCode = PopupManager.ShowQuestionPopup(this.ownerForMessages, LocalizationManager.GetString("SyncLimitations") + ":" + Environment.NewLine + lSyncLimitations_str, PopupButtons.Yes_No, out lPopupAnswer);
                            if (lRetCode == RetCodes.Ok)
                            {
                                if (lPopupAnswer != DialogResult.Yes)
                                {
                                    lRetCode = RetCodes.OperationCancelled;
                                }
                            }
                        }
                    }

                    if (!pSilently)
                    {
                        // Switches the wait text to the synchronizing phase.
                        GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_SyncDatabase"), LocalizationManager.GetString("SynchronizingDatabases"), true);
                    }

                    if ((lRetCode == RetCodes.Ok)  && Program.CancelOperationRequested)
                    {
                        lRetCode = RetCodes.OperationCancelled;
                    }
                    // Products are matched on Code. Because the package's products are later
                    // cleared and rebuilt from the GigaTouch database, pushing package-only
                    // products here is what keeps them in the package as well under setting 0.
                    if ((lRetCode == RetCodes.Ok) && (lSyncDatabaseFlag_Products == 0)) //For every product only in the package, add it to the GigaTouch database, and fix or keep the pictures
                    {
                        //Find all products in lPackObject with codes not in lDatabaseGT[]
                        if (packObject.Database.Products != null && packObject.Database.Products.Products != null)
                        { 
                            for (Int32 i=0; i<packObject.Database.Products.Products.Count; i++)
                            {
                                // GetProduct returning null means the code is unknown to the
                                // GigaTouch database. Products present in both are not pushed; the
                                // package copy is replaced by the GigaTouch copy during the
                                // rebuild.
                                if (lDatabaseGT.Database.GetProduct(packObject.Database.Products.Products[i].Code) == null)
                                {
                                    if (lAlreadyPresentProducts == null)
                                    {
                                        lAlreadyPresentProducts = new List<String>();
                                    }

                                    // The code is captured in a local so the FindIndex delegate
                                    // compares against this product's code.
                                    String lPCodeT = packObject.Database.Products.Products[i].Code;
                                    lAlreadyPresentProducts.Add(lPCodeT);
                                    // The matching snapshot entry is marked
                                    // PropertiesSynchronized, and the diff at the end copies this
                                    // action onto the after-sync entry with the same code.
                                    lFoundInDBPreAt = lSDBPre.FindIndex(delegate(DatabaseSyncronizationElement e) { return e.ElementCode == lPCodeT; });
                                    if (lFoundInDBPreAt != -1)
                                    {
                                        lSDBPre[lFoundInDBPreAt].Action = DatabaseSynchronizationAction.PropertiesSynchronized;
                                    }

                                    if (lRetCode == RetCodes.Ok)
                                    {
                                        // Picture ids are the product Id plus the
                                        // selection-picture base. For example, a base of 2000 and
                                        // an Id of 7 give picture 2007. Info pictures, names and
                                        // descriptions follow the same scheme with their own
                                        // bases.
                                        lNewRelativeFilePath_selPict = packObject.Database.GetPictureName(packObject.Database.Products.SelectionPicturesFirstId + packObject.Database.Products.Products[i].Id);

                                        lPicCode = lNewRelativeFilePath_selPict;
                                        // Finds a free name in the GigaTouch selection-picture
                                        // folder. While a file with the candidate name exists, the
                                        // candidate is rebuilt from the original base name,
                                        // TemporaryFilesManager.TempFileName and the original
                                        // extension. A clash on cola.png therefore yields "cola",
                                        // followed by the temp name and ".png".
                                        while (SystemUtil.FileExists(GigaTouch.GTGlobal.PathManager.DatabaseGTPath + "\\" + lDatabaseGT.Database.DefaultMachine.PicturesBaseFolder + "\\ProductSelectionPictures\\" + lPicCode))
                                        {
                                            lPicCode = SystemUtil.GetFileName_noExt(lNewRelativeFilePath_selPict) + GigaTouch.GTGlobal.TemporaryFilesManager.TempFileName + SystemUtil.GetFileExtension(lNewRelativeFilePath_selPict);
                                        }

                                        // Copies the picture between the package's
                                        // selection-picture folder and the GigaTouch database's
                                        // one, pairing the free name with the original name. A
                                        // failure leaves lRetCode not Ok and skips the add below.
                                        lRetCode = SystemUtil.CopyFile(GigaTouch.GTGlobal.PathManager.DatabaseGTPath + "\\" + lDatabaseGT.Database.DefaultMachine.PicturesBaseFolder + "\\ProductSelectionPictures", packObject.FullRepositoryPath + "\\" + GigaTouch.GTGlobal.PathManager.ProductSelectionPictures, lPicCode, lNewRelativeFilePath_selPict, true);

                                        // The GigaTouch database stores picture paths relative to
                                        // its pictures base folder, prefixed with the picture-type
                                        // folder.
                                        lNewRelativeFilePath_selPict = "/ProductSelectionPictures/" + lPicCode;
                                    }
                                    if (lRetCode == RetCodes.Ok)
                                    {
                                        // Same free-name search and copy for the info picture,
                                        // using the info-picture base and folders.
                                        lNewRelativeFilePath_prodPict = packObject.Database.GetPictureName(packObject.Database.Products.InfoPicturesFirstId + packObject.Database.Products.Products[i].Id);

                                        lPicCode = lNewRelativeFilePath_prodPict;
                                        while (SystemUtil.FileExists(GigaTouch.GTGlobal.PathManager.DatabaseGTPath + "\\" + lDatabaseGT.Database.DefaultMachine.PicturesBaseFolder + "\\ProductInfoPictures\\" + lPicCode))
                                        {
                                            lPicCode = SystemUtil.GetFileName_noExt(lNewRelativeFilePath_prodPict) + GigaTouch.GTGlobal.TemporaryFilesManager.TempFileName + SystemUtil.GetFileExtension(lNewRelativeFilePath_prodPict);
                                        }

                                        lRetCode = SystemUtil.CopyFile(GigaTouch.GTGlobal.PathManager.DatabaseGTPath + "\\" + lDatabaseGT.Database.DefaultMachine.PicturesBaseFolder + "\\ProductInfoPictures", packObject.FullRepositoryPath + "\\" + GigaTouch.GTGlobal.PathManager.ProductInfoPictures, lPicCode, lNewRelativeFilePath_prodPict, true);

                                        lNewRelativeFilePath_prodPict = "/ProductInfoPictures/" + lPicCode;
                                    }
                                    if (lRetCode == RetCodes.Ok)
                                    {
                                        // Adds the product with its name and two description
                                        // messages, each fetched by the product Id plus its base.
                                        // The fourth and sixth arguments are null, and the two new
                                        // picture paths are passed in. lPCodeT is reassigned by
                                        // the out argument and then logged.
                                        lRetCode = lDatabaseGT.Database.AddFullProduct(packObject.Database.Products.Products[i],
                                                                                       packObject.Database.GetMessage(packObject.Database.Products.NamesFirstId         + packObject.Database.Products.Products[i].Id),
                                                                                       packObject.Database.GetMessage(packObject.Database.Products.Descriptions1FirstId + packObject.Database.Products.Products[i].Id),
                                                                                       packObject.Database.GetMessage(packObject.Database.Products.Descriptions2FirstId + packObject.Database.Products.Products[i].Id),
                                                                                       null,
                                                                                       lNewRelativeFilePath_prodPict,
                                                                                       null,
                                                                                       lNewRelativeFilePath_selPict,
                                                                                       out lPCodeT, out lTempFolderName, out lPictureMarkdownPath);
                                    }
                                    GigaTouchGlobal.WriteLog("Adding Product " + lPCodeT + " to GigaTouch's database = " + lRetCode.ToString());
                                    // Set as soon as a push is attempted. The GigaTouch save at
                                    // the end runs only when this flag is set and every stage is
                                    // still Ok.
                                    lDatabaseGT.Edited = true;
                                    // The first failure stops the loop, so the remaining
                                    // package-only products are not pushed.
                                    if (lRetCode != RetCodes.Ok)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if ((lRetCode == RetCodes.Ok) && Program.CancelOperationRequested)
                    {
                        lRetCode = RetCodes.OperationCancelled;
                    }
                    // Categories are pushed like products, but they are keyed by CodeGT and carry
                    // one picture and one name message each.
                    if ((lRetCode == RetCodes.Ok) && (lSyncDatabaseFlag_Categories == 0)) //For every category only in the package, add it to the GigaTouch database, and fix or keep the pictures
                    {
                        //Find all categories in lPackObject with codes not in lDatabaseGT[]
                        if (packObject.Database.Categories != null && packObject.Database.Categories.Categories != null)
                        { 
                            for (Int32 i=0; i<packObject.Database.Categories.Categories.Count; i++)
                            {
                                if (lDatabaseGT.Database.GetCategory(packObject.Database.Categories.Categories[i].CodeGT) == null)
                                {
                                    if (lAlreadyPresentCategories == null)
                                    {
                                        lAlreadyPresentCategories = new List<String>();
                                    }

                                    String lPCodeT = packObject.Database.Categories.Categories[i].CodeGT;
                                    lAlreadyPresentCategories.Add(lPCodeT);
                                    // Marks the category's snapshot entry so the report shows it
                                    // as synchronized.
                                    lFoundInDBPreAt = lSDBPre.FindIndex(delegate(DatabaseSyncronizationElement e) { return e.ElementCode == lPCodeT; });
                                    if (lFoundInDBPreAt != -1)
                                    {
                                        lSDBPre[lFoundInDBPreAt].Action = DatabaseSynchronizationAction.PropertiesSynchronized;
                                    }

                                    if (lRetCode == RetCodes.Ok)
                                    {
                                        // The category picture id is the category Id plus
                                        // PicturesFirstId.
                                        lNewRelativeFilePath_selPict = packObject.Database.GetPictureName(packObject.Database.Categories.PicturesFirstId + packObject.Database.Categories.Categories[i].Id);

                                        lPicCode = lNewRelativeFilePath_selPict;
                                        // Free-name search in the GigaTouch category-picture
                                        // folder, with the same rebuild rule as for products.
                                        while (SystemUtil.FileExists(GigaTouch.GTGlobal.PathManager.DatabaseGTPath + "\\" + lDatabaseGT.Database.DefaultMachine.PicturesBaseFolder + "\\CategoryPictures\\" + lPicCode))
                                        {
                                            lPicCode = SystemUtil.GetFileName_noExt(lNewRelativeFilePath_selPict) + GigaTouch.GTGlobal.TemporaryFilesManager.TempFileName + SystemUtil.GetFileExtension(lNewRelativeFilePath_selPict);
                                        }

                                        lRetCode = SystemUtil.CopyFile(GigaTouch.GTGlobal.PathManager.DatabaseGTPath + "\\" + lDatabaseGT.Database.DefaultMachine.PicturesBaseFolder + "\\CategoryPictures", packObject.FullRepositoryPath + "\\" + GigaTouch.GTGlobal.PathManager.CategoryPictures, lPicCode, lNewRelativeFilePath_selPict, true);

                                        lNewRelativeFilePath_selPict = "/CategoryPictures/" + lPicCode;
                                    }
                                    if (lRetCode == RetCodes.Ok)
                                    {
                                        // Adds the category with its name message, null as the
                                        // third argument and the new picture path. lPCodeT
                                        // receives the code that is logged.
                                        lRetCode = lDatabaseGT.Database.AddFullCategory(packObject.Database.Categories.Categories[i], 
                                                                                        packObject.Database.GetMessage(packObject.Database.Categories.NamesFirstId + packObject.Database.Categories.Categories[i].Id),
                                                                                        null,
                                                                                        lNewRelativeFilePath_selPict,
                                                                                        out lPCodeT, out lTempFolderName);
                                    }
                                    GigaTouchGlobal.WriteLog("Adding Category " + lPCodeT + " to GigaTouch's database = " + lRetCode.ToString());
                                    lDatabaseGT.Edited = true;
                                    // The first failed category push ends the loop and, through
                                    // lRetCode, every later stage.
                                    if (lRetCode != RetCodes.Ok)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    if ((lRetCode == RetCodes.Ok) && Program.CancelOperationRequested)
                    {
                        lRetCode = RetCodes.OperationCancelled;
                    }
                    // Under setting 1 this pass only records which products to keep; the removal
                    // happens in the rebuild stage below.
                    if ((lRetCode == RetCodes.Ok) && (lSyncDatabaseFlag_Products == 1)) //Only need to remove remaining products of the package that are not present in lDatabaseGT[]
                    {
                        // Created here so the rebuild stage always has lists to search, even when
                        // the package has no products or nothing is kept.
                        lValidProductsCode = new List<String>();
                        lValidProductsId = new List<Int32>();

                        if (packObject.Database.Products != null && packObject.Database.Products.Products != null)
                        { 
                            for (Int32 i=0; i<packObject.Database.Products.Products.Count; i++)
                            {
                                // A product is kept when its code is unknown to the GigaTouch
                                // database. Products present in both are dropped and replaced by
                                // the GigaTouch copy.
                                if (lDatabaseGT.Database.GetProduct(packObject.Database.Products.Products[i].Code) == null)
                                {
                                    if (lValidProductsCode == null)
                                    {
                                        lValidProductsCode = new List<String>();
                                    }
                                    if (lValidProductsId == null)
                                    {
                                        lValidProductsId = new List<Int32>();
                                    }
                                    // Code and Id are added at the same position, so the two lists
                                    // stay parallel.
                                    lValidProductsCode.Add(packObject.Database.Products.Products[i].Code);
                                    lValidProductsId.Add(packObject.Database.Products.Products[i].Id);

                                    if (lRetCode != RetCodes.Ok)
                                    {
                                        break;
                                    }
                                    
                                    GigaTouchGlobal.WriteLog("Found Product to keep into Package's database" + packObject.Database.Products.Products[i].Code);

                                }
                            }
                        }
                    }

                    if ((lRetCode == RetCodes.Ok) && Program.CancelOperationRequested)
                    {
                        lRetCode = RetCodes.OperationCancelled;
                    }
                    // Same recording pass for the categories kept under setting 1, matched on
                    // CodeGT.
                    if ((lRetCode == RetCodes.Ok) && (lSyncDatabaseFlag_Categories == 1)) //Only need to remove remaining categories of the package that are not present in lDatabaseGT[]
                    {
                        lValidCategoriesCode = new List<String>();
                        lValidCategoriesId = new List<Int32>();

                        if (packObject.Database.Categories != null && packObject.Database.Categories.Categories != null)
                        { 
                            for (Int32 i=0; i<packObject.Database.Categories.Categories.Count; i++)
                            {
                                if (lDatabaseGT.Database.GetCategory(packObject.Database.Categories.Categories[i].CodeGT) == null)
                                {
                                    if (lValidCategoriesCode == null)
                                    {
                                        lValidCategoriesCode = new List<String>();
                                    }
                                    if (lValidCategoriesId == null)
                                    {
                                        lValidCategoriesId = new List<Int32>();
                                    }
                                    // Code and Id are recorded at the same position, as for
                                    // products.
                                    lValidCategoriesCode.Add(packObject.Database.Categories.Categories[i].CodeGT);
                                    lValidCategoriesId.Add(packObject.Database.Categories.Categories[i].Id);

                                    if (lRetCode != RetCodes.Ok)
                                    {
                                        break;
                                    }
                                    
                                    GigaTouchGlobal.WriteLog("Found Category to keep into Package's database" + packObject.Database.Categories.Categories[i].CodeGT);

                                }
                            }
                        }
                    }

                    if ((lRetCode == RetCodes.Ok) && Program.CancelOperationRequested)
                    {
                        lRetCode = RetCodes.OperationCancelled;
                    }

                    // Rebuild stage for products: the package ends up with its kept products
                    // followed by every valid GigaTouch product. Settings 0 and 2 clear the
                    // package first; under 0 the package-only products come back from the
                    // GigaTouch side because they were pushed earlier. Setting 1 removes only the
                    // products that also exist in the GigaTouch database.
                    if (lRetCode == RetCodes.Ok)
                    {
                        if (lSyncDatabaseFlag_Products != 1) //Clear prod in package's DB, in case we don't want to leave anything there or did not look for unique ones to remove
                        {
                            // Products, product messages and product picture records are cleared
                            // together, before anything is appended.
                            packObject.Database.Products.Products.Clear();
                            packObject.Database.MessagesProd.Messages.Clear();
                            packObject.Database.PicturesProd.Pictures.Clear();
                            GigaTouchGlobal.WriteLog("Removing all Package's database products");
                        }
                        else //if lSyncDatabaseFlag_Products == 1, we need to clear away only the unique packaged prods
                        {
                            // Removes every package product whose code is not in
                            // lValidProductsCode, that is, each product also present in the
                            // GigaTouch database. For example, with package products A, B and C
                            // where only C is unknown to GigaTouch, C stays, while A and B are
                            // removed and return from the GigaTouch side.
                            for (lCurrent = 0; lCurrent < packObject.Database.Products.Products.Count; lCurrent++) //Find all products in lPackObject that are not to be kept and delete them
                            {
                                lBoolTemp = false;

                                // Linear search of the keep list by code; a match sets lBoolTemp
                                // and stops the search.
                                for (Int32 i = 0; i < lValidProductsCode.Count; i++)
                                {
                                    if (packObject.Database.Products.Products[lCurrent].Code == lValidProductsCode[i])
                                    {
                                        lBoolTemp = true;
                                        break;
                                    }
                                }

                                if (!lBoolTemp)
                                {
                                    GigaTouchGlobal.WriteLog("Removing Package's database product " + packObject.Database.Products.Products[lCurrent].Code);
                                    // Deletes the product's info and selection picture files. It
                                    // then removes its three messages, two picture records, twelve
                                    // prices and five price lines, each found by the product Id
                                    // plus its base id.
                                    SystemUtil.DeleteFile(packObject.Database.GetPictureFullName(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.InfoPicturesFirstId));
                                    SystemUtil.DeleteFile(packObject.Database.GetPictureFullName(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.SelectionPicturesFirstId));
                                    packObject.Database.MessagesProd.RemoveMessage(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.Descriptions2FirstId);
                                    packObject.Database.MessagesProd.RemoveMessage(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.Descriptions1FirstId);
                                    packObject.Database.MessagesProd.RemoveMessage(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.NamesFirstId);
                                    packObject.Database.PicturesProd.RemovePicture(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.InfoPicturesFirstId);
                                    packObject.Database.PicturesProd.RemovePicture(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.SelectionPicturesFirstId);
                                    packObject.Database.PricesProd.RemovePrice(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.Prices3FirstId);
                                    packObject.Database.PricesProd.RemovePrice(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.Prices2FirstId);
                                    packObject.Database.PricesProd.RemovePrice(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.Prices1FirstId);
                                    packObject.Database.PricesProd.RemovePrice(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.Prices4FirstId);
                                    packObject.Database.PricesProd.RemovePrice(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.Prices5FirstId);
                                    packObject.Database.PricesProd.RemovePrice(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.Prices6FirstId);
                                    packObject.Database.PricesProd.RemovePrice(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.Prices7FirstId);
                                    packObject.Database.PricesProd.RemovePrice(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.Prices8FirstId);
                                    packObject.Database.PricesProd.RemovePrice(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.Prices9FirstId);
                                    packObject.Database.PricesProd.RemovePrice(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.Prices10FirstId);
                                    packObject.Database.PricesProd.RemovePrice(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.Prices11FirstId);
                                    packObject.Database.PricesProd.RemovePrice(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.Prices12FirstId);
                                    packObject.Database.PriceLinesProd.RemovePriceLine(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.PriceLines1FirstId);
                                    packObject.Database.PriceLinesProd.RemovePriceLine(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.PriceLines2FirstId);
                                    packObject.Database.PriceLinesProd.RemovePriceLine(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.PriceLines3FirstId);
                                    packObject.Database.PriceLinesProd.RemovePriceLine(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.PriceLines4FirstId);
                                    packObject.Database.PriceLinesProd.RemovePriceLine(packObject.Database.Products.Products[lCurrent].Id + packObject.Database.Products.PriceLines5FirstId);
                                    // Removing at lCurrent shifts the next product into that slot,
                                    // so the index steps back to examine that product on the next
                                    // pass.
                                    packObject.Database.Products.Products.RemoveAt(lCurrent);
                                    lCurrent--;
                                    
                                }
                            }

                            // ReassignProductIds is given 0 for the package and the number of kept
                            // products for the GigaTouch database, for example 3 when three
                            // products remain. This happens before the GigaTouch ids are read and
                            // offset below.
                            packObject.Database.ReassignProductIds(0);
                            lDatabaseGT.Database.ReassignProductIds(packObject.Database.Products.Products.Count);
                        }

                        // Read after any reassignment so the ids match the products that are about
                        // to be appended.
                        lProdIds = lDatabaseGT.Database.Products.ValidProductIds;

                        // Appends every valid GigaTouch product. GetValidMessages and
                        // GetValidPictures pick the records of the ids in lProdIds, and map each
                        // source base to the package base at the same list position; for example,
                        // the GigaTouch names base maps to the package names base.
                        packObject.Database.Products.Products.AddRange(lDatabaseGT.Database.Products.ValidProducts);
                        packObject.Database.MessagesProd.Messages.AddRange(lDatabaseGT.Database.Messages.GetValidMessages(lProdIds,
                                                                                                                          new List<Int32> { lDatabaseGT.Database.Products.NamesFirstId, lDatabaseGT.Database.Products.Descriptions1FirstId, lDatabaseGT.Database.Products.Descriptions2FirstId },
                                                                                                                          new List<Int32> { packObject.Database.Products.NamesFirstId,  packObject.Database.Products.Descriptions1FirstId,  packObject.Database.Products.Descriptions2FirstId }));
                        // The GigaTouch picture bases are shifted by the default machine's
                        // PicturesBaseOffset before mapping. The call also receives the package's
                        // folders and device paths and whether its product structure supports
                        // language pictures. It returns in lFilesToCopy the files for the bulk
                        // copy used when the setting is not 1.
                        packObject.Database.PicturesProd.Pictures.AddRange(lDatabaseGT.Database.Pictures.GetValidPictures(lProdIds,
                                                                                                                          new List<Int32> { lDatabaseGT.Database.DefaultMachine.PicturesBaseOffset + lDatabaseGT.Database.Products.InfoPicturesFirstId, lDatabaseGT.Database.DefaultMachine.PicturesBaseOffset + lDatabaseGT.Database.Products.SelectionPicturesFirstId },
                                                                                                                          new List<Int32> { packObject.Database.Products.InfoPicturesFirstId,  packObject.Database.Products.SelectionPicturesFirstId },
                                                                                                                          packObject.FullRepositoryPath + "\\" + GigaTouch.GTGlobal.PathManager.Products, packObject.FullUnpackedPath + "\\" + GigaTouch.GTGlobal.PathManager.Products, "/" + GigaTouch.GTGlobal.PathManager.App_Linux + "/Products", packObject.FlashPath, packObject.SDCardPath, packObject.HddPath, packObject.UsbPath,
                                                                                                                          GigaTouch.GTGlobal.VersionManager.ProductVersionManagesLanguagePictures(packObject.Database.ProductStructureVersion),
                                                                                                                          out lFilesToCopy));

                        // Aligns the prices with the package's current valid product ids across
                        // all twelve price bases, so that kept and appended products are both
                        // covered.
                        lRetCode = packObject.Database.PricesProd.AlignPrices(packObject.Database.Products.ValidProductIds,
                                                                              new List<Int32>() { packObject.Database.Products.Prices1FirstId,
                                                                                                  packObject.Database.Products.Prices2FirstId,
                                                                                                  packObject.Database.Products.Prices3FirstId,
                                                                                                  packObject.Database.Products.Prices4FirstId,
                                                                                                  packObject.Database.Products.Prices5FirstId,
                                                                                                  packObject.Database.Products.Prices6FirstId,
                                                                                                  packObject.Database.Products.Prices7FirstId,
                                                                                                  packObject.Database.Products.Prices8FirstId,
                                                                                                  packObject.Database.Products.Prices9FirstId,
                                                                                                  packObject.Database.Products.Prices10FirstId,
                                                                                                  packObject.Database.Products.Prices11FirstId,
                                                                                                  packObject.Database.Products.Prices12FirstId});
                        // Price lines are aligned across their five bases only when the price
                        // alignment succeeded.
                        if (lRetCode == RetCodes.Ok)
                        {
                            lRetCode = packObject.Database.PriceLinesProd.AlignPriceLines(packObject.Database.Products.ValidProductIds,
                                                                                           new List<Int32>() { packObject.Database.Products.PriceLines1FirstId,
                                                                                                               packObject.Database.Products.PriceLines2FirstId,
                                                                                                               packObject.Database.Products.PriceLines3FirstId,
                                                                                                               packObject.Database.Products.PriceLines4FirstId,
                                                                                                               packObject.Database.Products.PriceLines5FirstId});
                        }

                        GigaTouchGlobal.WriteLog("Adding GigaTouch's database products to Package's database");

                        // Sorting after the append puts the kept and the appended products into
                        // one order.
                        packObject.Database.Products.Sort();

                        GigaTouchGlobal.WriteLog("Sorting Package's database products");

                        // Under setting 1 the package folder may already hold pictures of kept
                        // products, so names are checked for clashes and files are copied one by
                        // one instead of using lFilesToCopy.
                        if (lSyncDatabaseFlag_Products == 1) // COPY PRODUCT PICTURES FROM GT_DB TO PCKG_DB
                        { 
                            GigaTouchGlobal.WriteLog("Copying GigaTouch's database product pictures to Package's database");

                            lFilesToBecomeTemp = new List<String>();

                            // The source is the GigaTouch database's selection-picture folder and
                            // the destination is the package repository's.
                            lTempFolderName = GigaTouch.GTGlobal.PathManager.DatabaseGTPath.TrimEnd('\\') + "\\" + lDatabaseGT.Database.DefaultMachine.PicturesBaseFolder.TrimEnd('\\') + "\\ProductSelectionPictures";
                            lPictureDestinationPath = packObject.Database.RepositoryPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.ProductSelectionPictures;

                            // First pass: every picture's current name is recorded so indexes stay
                            // parallel to Pictures. A selection picture has an id from
                            // SelectionPicturesFirstId up to, but not including, that base plus
                            // SingleInfoIdSpan. If its name is shared with any other picture, it
                            // is replaced by that other picture's base name, the temp name and its
                            // extension. Only the first clash found for each picture is handled.
                            for (Int32 i=0; i<packObject.Database.PicturesProd.Pictures.Count; i++)
                            {
                                lFilesToBecomeTemp.Add(packObject.Database.PicturesProd.Pictures[i].Name_ext);
                                if ((packObject.Database.Products.SelectionPicturesFirstId <= packObject.Database.PicturesProd.Pictures[i].Id) && (packObject.Database.PicturesProd.Pictures[i].Id < (packObject.Database.Products.SelectionPicturesFirstId+packObject.Database.Products.SingleInfoIdSpan)))
                                {
                                    for (Int32 j=0; j<packObject.Database.PicturesProd.Pictures.Count; j++)
                                    {
                                        if (j!=i)
                                        {
                                            if (packObject.Database.PicturesProd.Pictures[i].Name_ext == packObject.Database.PicturesProd.Pictures[j].Name_ext)
                                            {
                                                packObject.Database.PicturesProd.Pictures[i].Name_ext = packObject.Database.PicturesProd.Pictures[j].Name_noExt + GigaTouch.GTGlobal.TemporaryFilesManager.TempFileName + packObject.Database.PicturesProd.Pictures[j].Extension;
                                                j = -1;
                                                break;
                                            }
                                        }                                    
                                    }
                                }
                            }

                            // Second pass over the selection pictures. One whose name is unchanged
                            // is copied only when the package folder lacks it. A renamed one is
                            // copied under its new name when that name is free; otherwise the file
                            // with the old name is renamed to the new name, with overwrite.
                            for (Int32 i=0; i<packObject.Database.PicturesProd.Pictures.Count; i++)
                            {
                                if ((packObject.Database.Products.SelectionPicturesFirstId <= packObject.Database.PicturesProd.Pictures[i].Id) && (packObject.Database.PicturesProd.Pictures[i].Id < (packObject.Database.Products.SelectionPicturesFirstId+packObject.Database.Products.SingleInfoIdSpan)))
                                {
                                    if (packObject.Database.PicturesProd.Pictures[i].Name_ext == lFilesToBecomeTemp[i])
                                    {
                                        // Skips the copy when the package already holds a file of
                                        // that name.
                                        if (!SystemUtil.FileExists(lPictureDestinationPath.TrimEnd('\\') + "\\" + packObject.Database.PicturesProd.Pictures[i].Name_ext)) //if it exists, there's no need to copy it again
                                        {
                                            lRetCode = SystemUtil.CopyFile(lPictureDestinationPath, lTempFolderName, lFilesToBecomeTemp[i], packObject.Database.PicturesProd.Pictures[i].Name_ext);
                                        }
                                    }
                                    else
                                    {
                                        // Checks whether the new, clash-free name is already taken
                                        // in the package folder.
                                        if (!SystemUtil.FileExists(lPictureDestinationPath.TrimEnd('\\') + "\\" + packObject.Database.PicturesProd.Pictures[i].Name_ext))    //if the wanted final name DOES NOT EXISTS
                                        {
                                            lRetCode = SystemUtil.CopyFile(lPictureDestinationPath, lTempFolderName, lFilesToBecomeTemp[i], packObject.Database.PicturesProd.Pictures[i].Name_ext);
                                        }
                                        else
                                        {
                                            // The last argument passes true to RenameFile.
                                            lRetCode = SystemUtil.RenameFile(lPictureDestinationPath, lFilesToBecomeTemp[i], packObject.Database.PicturesProd.Pictures[i].Name_ext, true);
                                        }

                                        // The loop stops at the first failed copy or rename of a
                                        // renamed picture, leaving lRetCode set for the later
                                        // stages.
                                        if (lRetCode != RetCodes.Ok)
                                        {
                                            break;
                                        }
                                    }
                                }

                            }

                            // Runs the same two passes for info pictures, with the info-picture
                            // base and folders. lFilesToBecomeTemp is reset so its indexes match
                            // Pictures again.
                            lFilesToBecomeTemp = new List<String>();

                            lTempFolderName = GigaTouch.GTGlobal.PathManager.DatabaseGTPath.TrimEnd('\\') + "\\" + lDatabaseGT.Database.DefaultMachine.PicturesBaseFolder.TrimEnd('\\') + "\\ProductInfoPictures";
                            lPictureDestinationPath = packObject.Database.RepositoryPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.ProductInfoPictures;

                            for (Int32 i=0; i<packObject.Database.PicturesProd.Pictures.Count; i++)
                            {
                                lFilesToBecomeTemp.Add(packObject.Database.PicturesProd.Pictures[i].Name_ext);
                                // Only pictures in the info-picture id range, from
                                // InfoPicturesFirstId up to that base plus SingleInfoIdSpan, are
                                // checked for clashes.
                                if ((packObject.Database.Products.InfoPicturesFirstId <= packObject.Database.PicturesProd.Pictures[i].Id) && (packObject.Database.PicturesProd.Pictures[i].Id < (packObject.Database.Products.InfoPicturesFirstId+packObject.Database.Products.SingleInfoIdSpan)))
                                {
                                    for (Int32 j=0; j<packObject.Database.PicturesProd.Pictures.Count; j++)
                                    {
                                        if (j!=i)
                                        {
                                            if (packObject.Database.PicturesProd.Pictures[i].Name_ext == packObject.Database.PicturesProd.Pictures[j].Name_ext)
                                            {
                                                packObject.Database.PicturesProd.Pictures[i].Name_ext = packObject.Database.PicturesProd.Pictures[j].Name_noExt + GigaTouch.GTGlobal.TemporaryFilesManager.TempFileName + packObject.Database.PicturesProd.Pictures[j].Extension;
                                                j = -1;
                                                break;
                                            }
                                        }                                    
                                    }
                                }
                            }

                            // Copy-or-rename pass for info pictures, following the same rules as
                            // the selection pass.
                            for (Int32 i=0; i<packObject.Database.PicturesProd.Pictures.Count; i++)
                            {
                                if ((packObject.Database.Products.InfoPicturesFirstId <= packObject.Database.PicturesProd.Pictures[i].Id) && (packObject.Database.PicturesProd.Pictures[i].Id < (packObject.Database.Products.InfoPicturesFirstId+packObject.Database.Products.SingleInfoIdSpan)))
                                {
                                    if (packObject.Database.PicturesProd.Pictures[i].Name_ext == lFilesToBecomeTemp[i])
                                    {
                                        if (!SystemUtil.FileExists(lPictureDestinationPath.TrimEnd('\\') + "\\" + packObject.Database.PicturesProd.Pictures[i].Name_ext)) //if it exists, there's no need to copy it again
                                        {
                                            lRetCode = SystemUtil.CopyFile(lPictureDestinationPath, lTempFolderName, lFilesToBecomeTemp[i], packObject.Database.PicturesProd.Pictures[i].Name_ext);
                                        }
                                    }
                                    else
                                    {
                                        if (!SystemUtil.FileExists(lPictureDestinationPath.TrimEnd('\\') + "\\" + packObject.Database.PicturesProd.Pictures[i].Name_ext))    //if the wanted final name DOES NOT EXISTS
                                        {
                                            lRetCode = SystemUtil.CopyFile(lPictureDestinationPath, lTempFolderName, lFilesToBecomeTemp[i], packObject.Database.PicturesProd.Pictures[i].Name_ext);
                                        }
                                        else
                                        {
                                            lRetCode = SystemUtil.RenameFile(lPictureDestinationPath, lFilesToBecomeTemp[i], packObject.Database.PicturesProd.Pictures[i].Name_ext, true);
                                        }

                                        if (lRetCode != RetCodes.Ok)
                                        {
                                            break;
                                        }
                                    }
                                }

                            }


                        }
                        else
                        {
                            // Under settings 0 and 2 the package was cleared, so the files listed
                            // by GetValidPictures are bulk-copied into the package's info and
                            // selection picture folders.
                            List<string> lDirsDest = new List<string>() { packObject.FullRepositoryPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.ProductInfoPictures,
                                                                          packObject.FullRepositoryPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.ProductSelectionPictures };
                            lRetCode = SystemUtil.CopyFiles(lFilesToCopy, lDirsDest, lSyncDatabaseFlag_Products != 1);

                        // The outcome of the bulk copy is logged together with its return code.
                        GigaTouchGlobal.WriteLog("Copying GigaTouch's database product pictures to Package's database = " + lRetCode.ToString());
                        }
                    }

                    if ((lRetCode == RetCodes.Ok) && Program.CancelOperationRequested)
                    {
                        lRetCode = RetCodes.OperationCancelled;
                    }

                    // Rebuild stage for categories, with the same shape as for products. The
                    // package is cleared under settings other than 1, or else only the categories
                    // also in the GigaTouch database are dropped. The GigaTouch categories, their
                    // name messages and their pictures are then appended.
                    if (lRetCode == RetCodes.Ok)
                    {

                        if (lSyncDatabaseFlag_Categories != 1) //Clear categories in package's DB, in case we don't want to leave anything there or did not look for unique ones to remove
                        {
                            // Categories, category messages and category picture records are
                            // cleared together.
                            packObject.Database.Categories.Categories.Clear();
                            packObject.Database.MessagesCat.Messages.Clear();
                            packObject.Database.PicturesCat.Pictures.Clear();
                            GigaTouchGlobal.WriteLog("Removing Package's database categories");
                        }
                        else //if lSyncDatabaseFlag_Categories == 1, we need to clear away only the unique packaged categories
                        {
                            // Removes each package category whose CodeGT is not in the keep list,
                            // together with its picture file, its name message and its picture
                            // record, each found by the category Id plus its base. Stepping
                            // lCurrent back re-examines the category shifted into the freed slot.
                            for (lCurrent = 0; lCurrent < packObject.Database.Categories.Categories.Count; lCurrent++) //Find all categories in lPackObject that are not to be kept and delete them
                            {
                                lBoolTemp = false;

                                for (Int32 i = 0; i < lValidCategoriesCode.Count; i++)
                                {
                                    if (packObject.Database.Categories.Categories[lCurrent].CodeGT == lValidCategoriesCode[i])
                                    {
                                        lBoolTemp = true;
                                        break;
                                    }
                                }

                                if (!lBoolTemp)
                                {
                                    GigaTouchGlobal.WriteLog("Removing Package's database category " + packObject.Database.Categories.Categories[lCurrent].CodeGT);
                                    SystemUtil.DeleteFile(packObject.Database.GetPictureFullName(packObject.Database.Categories.Categories[lCurrent].Id + packObject.Database.Categories.PicturesFirstId));
                                    packObject.Database.MessagesCat.RemoveMessage(packObject.Database.Categories.Categories[lCurrent].Id + packObject.Database.Categories.NamesFirstId);
                                    packObject.Database.PicturesCat.RemovePicture(packObject.Database.Categories.Categories[lCurrent].Id + packObject.Database.Categories.PicturesFirstId);
                                    packObject.Database.Categories.Categories.RemoveAt(lCurrent);
                                    lCurrent--;
                                    
                                }
                            }
							
							// Reassignment as for products: 0 for the package, and the number of
							// kept categories for the GigaTouch database.
							packObject.Database.ReassignCategoryIds(0);
                            lDatabaseGT.Database.ReassignCategoryIds(packObject.Database.Categories.Categories.Count);
                        }

                        // Read after the reassignment, like lProdIds.
                        lCatIds = lDatabaseGT.Database.Categories.ValidCategoryIds;

                        packObject.Database.Categories.Categories.AddRange(lDatabaseGT.Database.Categories.ValidCategories);
                        // Only the name base is mapped, since categories have a single message
                        // each.
                        packObject.Database.MessagesCat.Messages.AddRange(lDatabaseGT.Database.Messages.GetValidMessages(lCatIds,
                                                                                                                         new List<Int32> { lDatabaseGT.Database.Categories.NamesFirstId },
                                                                                                                         new List<Int32> { packObject.Database.Categories.NamesFirstId }));
                        // Category pictures use a single base, and the language-picture flag here
                        // comes from the category structure version.
                        packObject.Database.PicturesCat.Pictures.AddRange(lDatabaseGT.Database.Pictures.GetValidPictures(lCatIds,
                                                                                                                         new List<Int32> { lDatabaseGT.Database.DefaultMachine.PicturesBaseOffset + lDatabaseGT.Database.Categories.PicturesFirstId },
                                                                                                                         new List<Int32> { packObject.Database.Categories.PicturesFirstId },
                                                                                                                         packObject.FullRepositoryPath + "\\" + GigaTouch.GTGlobal.PathManager.Categories, packObject.FullUnpackedPath + "\\" + GigaTouch.GTGlobal.PathManager.Categories, "/" + GigaTouch.GTGlobal.PathManager.App_Linux + "/Categories", packObject.FlashPath, packObject.SDCardPath, packObject.HddPath, packObject.UsbPath,
                                                                                                                         GigaTouch.GTGlobal.VersionManager.CategoryVersionManagesLanguagePictures(packObject.Database.CategoryStructureVersion),
                                                                                                                         out lFilesToCopy));

                        GigaTouchGlobal.WriteLog("Adding GigaTouch's database categories to Package's database");

                        packObject.Database.Categories.Sort();

                        GigaTouchGlobal.WriteLog("Sorting Package's database categories");

                        // Under setting 1 the category pictures go through the same clash-rename
                        // and copy-or-rename passes, but without an id range test: every entry in
                        // the category picture list is checked.
                        if (lSyncDatabaseFlag_Categories == 1) // COPY CATEGORY PICTURES FROM GT_DB TO PCKG_DB
                        { 
                            GigaTouchGlobal.WriteLog("Copying GigaTouch's database category pictures to Package's database");

                            lFilesToBecomeTemp = new List<String>();
                            // The source is the GigaTouch category-picture folder and the
                            // destination is the package repository's category-picture folder.
                            lTempFolderName = GigaTouch.GTGlobal.PathManager.DatabaseGTPath.TrimEnd('\\') + "\\" + lDatabaseGT.Database.DefaultMachine.PicturesBaseFolder.TrimEnd('\\') + "\\CategoryPictures";
                            lPictureDestinationPath = packObject.Database.RepositoryPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.CategoryPictures;

                            for (Int32 i=0; i<packObject.Database.PicturesCat.Pictures.Count; i++)
                            {
                                lFilesToBecomeTemp.Add(packObject.Database.PicturesCat.Pictures[i].Name_ext);
                                for (Int32 j=0; j<packObject.Database.PicturesCat.Pictures.Count; j++)
                                {
                                    if (j!=i)
                                    {
                                        if (packObject.Database.PicturesCat.Pictures[i].Name_ext == packObject.Database.PicturesCat.Pictures[j].Name_ext)
                                        {
                                            packObject.Database.PicturesCat.Pictures[i].Name_ext = packObject.Database.PicturesCat.Pictures[j].Name_noExt + GigaTouch.GTGlobal.TemporaryFilesManager.TempFileName + packObject.Database.PicturesCat.Pictures[j].Extension;
                                            j = -1;
                                            break;
                                        }
                                    }                                    
                                }
                            }

                            // A category picture whose name is unchanged is copied only if it is
                            // missing. A renamed one is copied under its new name when that name
                            // is free, or else the file with the old name is renamed to it.
                            for (Int32 i=0; i<packObject.Database.PicturesCat.Pictures.Count; i++)
                            {
                                if (packObject.Database.PicturesCat.Pictures[i].Name_ext == lFilesToBecomeTemp[i])
                                {
                                    if (!SystemUtil.FileExists(lPictureDestinationPath.TrimEnd('\\') + "\\" + packObject.Database.PicturesCat.Pictures[i].Name_ext)) //if it exists, there's no need to copy it again
                                    {
                                        lRetCode = SystemUtil.CopyFile(lPictureDestinationPath, lTempFolderName, lFilesToBecomeTemp[i], packObject.Database.PicturesCat.Pictures[i].Name_ext);
                                    }
                                }
                                else
                                {
                                    if (!SystemUtil.FileExists(lPictureDestinationPath.TrimEnd('\\') + "\\" + packObject.Database.PicturesCat.Pictures[i].Name_ext))    //if the wanted final name DOES NOT EXISTS
                                    {
                                        lRetCode = SystemUtil.CopyFile(lPictureDestinationPath, lTempFolderName, lFilesToBecomeTemp[i], packObject.Database.PicturesCat.Pictures[i].Name_ext);
                                    }
                                    else
                                    {
                                        lRetCode = SystemUtil.RenameFile(lPictureDestinationPath, lFilesToBecomeTemp[i], packObject.Database.PicturesCat.Pictures[i].Name_ext, true);
                                    }

                                    if (lRetCode != RetCodes.Ok)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Under settings 0 and 2 the listed files are bulk-copied into the
                            // package's category picture folder.
                            List<string> lDirsDest = new List<string>() { packObject.FullRepositoryPath.TrimEnd('\\') + "\\" + GigaTouch.GTGlobal.PathManager.CategoryPictures };
                            lRetCode = SystemUtil.CopyFiles(lFilesToCopy, lDirsDest, lSyncDatabaseFlag_Categories != 1);

                        GigaTouchGlobal.WriteLog("Copying GigaTouch's database category pictures to Package's database = " + lRetCode.ToString());
                        }
                    }

                    if ((lRetCode == RetCodes.Ok) && Program.CancelOperationRequested)
                    {
                        lRetCode = RetCodes.OperationCancelled;
                    }

                    // Interactive runs close the wait dialog and check the package database for
                    // problems the sync introduced.
                    if ((lRetCode == RetCodes.Ok) && !pSilently)
                    {
                        GigaTouchGlobal.EndWaiting();

                        GigaTouchGlobal.WriteLog("Checking database issues generated by synchronization");

                        lShowVisibilityDbIssues = Program.UserConfig.ShowVisibilityDatabaseIssues;
                        // Checks, shows and solves issues in a loop. It repeats while issues
                        // remain, the popup returned lHideForThisSession set and every call
                        // succeeded. A check that leaves dbIss null ends the loop.
                        do
                        {
                            lRetCode = packObject.Database.CheckDatabaseProblems(out dbIss);

                            if (lRetCode == RetCodes.Ok)
                            {
                                if (dbIss != null)
                                {
                                    // The user can change the issue-visibility choice in this
                                    // popup; lShowVisibilityDbIssues carries that choice back.
                                    lRetCode = PopupManager.ShowDatabaseIssues(this.ownerForMessages, out lHideForThisSession, ref lShowVisibilityDbIssues, ref dbIss);
                                }
                            }
                            if (lRetCode == RetCodes.Ok)
                            {
                                if (dbIss != null)
                                {
                                    // Problems are solved only after the user has seen them in the
                                    // popup.
                                    lRetCode = packObject.Database.SolveDatabaseProblems(out lDbModifiedSinceLastUserMgmt, ref dbIss);
                                }
                            }
                        } while ((dbIss != null) && lHideForThisSession && (lRetCode == RetCodes.Ok));
                        if (lRetCode == RetCodes.Ok)
                        {
                            // The visibility choice is saved to the user config only when it
                            // differs from the stored setting.
                            if (lShowVisibilityDbIssues != Program.UserConfig.ShowVisibilityDatabaseIssues)
                            {
                                Program.UserConfig.ShowVisibilityDatabaseIssues = lShowVisibilityDbIssues;
                                Program.UserConfig.Save(SaveMode.Overwrite);
                            }
                        }
                    }

                    // Builds the report by diffing the snapshots. It needs both before-sync
                    // snapshots, and both are taken whenever the two databases opened
                    // successfully.
                    if ((lRetCode == RetCodes.Ok) && (lSDBPre != null) && (lGTDBPre != null))
                    {
                        lSDBPost = packObject.Database.GetSynchronizationElements();

                        // Each after-sync package element takes the action of the before-sync
                        // element with the same ElementCode. An element with no match is
                        // AddedToPack. A matched element whose Name changed becomes
                        // PropertiesSynchronized; for example, code P1 named Cola before and Cola
                        // Zero after is reported that way.
                        for (Int32 i = 0; i < lSDBPost.Count; i++)    //POST SONO QUELLI CHE CI SONO DOPO LA SINCRONIZZAZIONE
                        {
                            lBoolTemp = false;
                            for (Int32 j = 0; j < lSDBPre.Count; j++)  //PRE SONO QUELLI CHE CI SONO PRIMA DELLA SINCRONIZZAZIONE
                            {
                                if (lSDBPost[i].ElementCode == lSDBPre[j].ElementCode)
                                {
                                    lBoolTemp = true;
                                    lBoolTemp2 = lSDBPost[i].Name == lSDBPre[j].Name;
                                    lSDBPost[i].Action = lSDBPre[j].Action;
                                    break;
                                }
                            }
                            if (lBoolTemp == false) //Prodotto aggiunto
                            {
                                lSDBPost[i].Action = DatabaseSynchronizationAction.AddedToPack;
                            }
                            else if (lBoolTemp2 == false) //Prodotto modificato, nome cambiato
                            {
                                lSDBPost[i].Action = DatabaseSynchronizationAction.PropertiesSynchronized;
                            }
                        }
                        // Before-sync package elements with no after-sync match are marked
                        // RemovedFromPack and appended to lSDBPost, so removals appear in the same
                        // report list.
                        for (Int32 i = 0; i < lSDBPre.Count; i++)
                        {
                            for (Int32 j = 0; j < lSDBPost.Count; j++)  //PRE SONO QUELLI CHE CI SONO PRIMA DELLA SINCRONIZZAZIONE
                            {
                                lBoolTemp = false;
                                if (lSDBPost[j].ElementCode == lSDBPre[i].ElementCode)
                                {
                                    lBoolTemp = true;
                                    break;
                                }
                            }
                            if (lBoolTemp == false)
                            {
                                lSDBPre[i].Action = DatabaseSynchronizationAction.RemovedFromPack;
                                lSDBPost.Add(lSDBPre[i]);
                            }
                        }

                        // GigaTouch elements absent before the sync are marked AddedToGT and also
                        // appended to lSDBPost. GigaTouch elements that existed before only take
                        // over their earlier action and are not added to the report.
                        lGTDBPost = lDatabaseGT.Database.GetSynchronizationElements();
                        for (Int32 i = 0; i < lGTDBPost.Count; i++)    //POST SONO QUELLI CHE CI SONO DOPO LA SINCRONIZZAZIONE
                        {
                            lBoolTemp = false;
                            for (Int32 j = 0; j < lGTDBPre.Count; j++)  //PRE SONO QUELLI CHE CI SONO PRIMA DELLA SINCRONIZZAZIONE
                            {
                                if (lGTDBPost[i].ElementCode == lGTDBPre[j].ElementCode)
                                {
                                    lBoolTemp = true;
                                    lGTDBPost[i].Action = lGTDBPre[j].Action;
                                    break;
                                }
                            }
                            if (lBoolTemp == false)
                            {
                                lGTDBPost[i].Action = DatabaseSynchronizationAction.AddedToGT;
                                lSDBPost.Add(lGTDBPost[i]);
                            }
                        }

                        // Logs the final report list and then the after-sync GigaTouch snapshot.
                        GigaTouchGlobal.WriteLog("Package's database after synchronization:");
                        if (lSDBPost != null)
                        {
                            for (Int32 i = 0; i < lSDBPost.Count; i++)
                            {
                                GigaTouchGlobal.WriteLog("> " + lSDBPost[i].ToString());
                            }
                        }
                        GigaTouchGlobal.WriteLog("GigaTouch's database after synchronization:");
                        if (lSDBPost != null)
                        {
                            for (Int32 i = 0; i < lGTDBPost.Count; i++)
                            {
                                GigaTouchGlobal.WriteLog("> " + lGTDBPost[i].ToString());
                            }
                        }
                    }
                    
                    if ((lRetCode == RetCodes.Ok) && Program.CancelOperationRequested)
                    {
                        lRetCode = RetCodes.OperationCancelled;
                    }

                    // Save stage, in this order: the package, the repository map, the GigaTouch
                    // database and finally the selected package node.
                    if (lRetCode == RetCodes.Ok)
                    {
                        if (!pSilently)
                        {
                            GigaTouchGlobal.BeginWaiting(LocalizationManager.GetString("cmdName_SyncDatabase"), LocalizationManager.GetString("SavingModifications"), false);
                        }

                        if (lRetCode == RetCodes.Ok)
                        {
                            // Every content type the sync may have touched is marked edited so
                            // that Save writes it out.
                            packObject.SetEdited(PackageContentType.ProductSettings);
                            packObject.SetEdited(PackageContentType.ProductSelectionPicture);
                            packObject.SetEdited(PackageContentType.ProductInfoPicture);
                            packObject.SetEdited(PackageContentType.CategoryPicture);
                            packObject.SetEdited(PackageContentType.CategorySettings);
                            packObject.SetEdited(PackageContentType.PromotionSettings);
                            packObject.SetEdited(PackageContentType.Planograms);

                            // The status is read before saving and stored on the selected node
                            // once everything else succeeded.
                            lNewDBStatus = packObject.Database.GetDatabaseStatus();

                            // Saves only the parts selected in lSP. A package opened by this
                            // method is closed after a successful save; one passed in by the
                            // caller is left open.
                            lRetCode = packObject.Save(SaveMode.Overwrite, true, false, lSP, out lNamesFoundTemp);
                            if (lPackObjectLocallyCreated && (lRetCode == RetCodes.Ok))
                            {
                                lRetCode = packObject.Close();
                            }
                        }

                        // The GigaTouch database's last-edit time is stored in the repository map
                        // here and, later, on the package node's database, so both carry the same
                        // time.
                        lNewDBLastEdited = lDatabaseGT.Database.DatabaseLastEdited;
                        GigaTouchGlobal.CurrentRepositoryMap.LastEdited = lNewDBLastEdited;
                        if (lRetCode == RetCodes.Ok)
                        {
                            lRetCode = GigaTouchGlobal.CurrentRepositoryMap.Save(SaveMode.Overwrite);
                        }

                        // The GigaTouch database is saved only when a push marked it as edited.
                        // Its save replaces errorMessages through the out argument.
                        if ((lRetCode == RetCodes.Ok) && (lDatabaseGT.Edited))
                        {
                            lRetCode = lDatabaseGT.Save(true, out errorMessages);

                            if (lRetCode == RetCodes.Ok)
                            {
                                // The first grid row holds the GigaTouch database node. Its
                                // DatabaseStatus is refreshed and written back both to the cell
                                // and to the repository map, and the row layout is redrawn with
                                // the map's LastEdited.
                                lNewSelectedNodeRef = (RepositoryNode)(this.FirstRow.Cells[columnName_RepositoryNode].Value);
                                lNewSelectedNodeRef.DatabaseStatus = lDatabaseGT.Database.GetDatabaseStatus();
                                this.FirstRow.Cells[columnName_RepositoryNode].Value = lNewSelectedNodeRef;

                                GigaTouchGlobal.CurrentRepositoryMap.Nodes[0] = lNewSelectedNodeRef; //One row always, the 1st one
                                SetRowLayout(this.FirstRow, false, false, GigaTouchGlobal.CurrentRepositoryMap.LastEdited);

                                if (lRetCode == RetCodes.Ok)
                                {
                                    // The GigaTouch database is closed after its node and row are
                                    // refreshed.
                                    lDatabaseGT.Close(false);
                                }
                            }
                        }

                        if (lRetCode == RetCodes.Ok)
                        {
                            // The selected package node gets the shared last-edit time and the
                            // status read before saving, then UpdateNode writes it into the
                            // repository map.
                            lSelectedPackage.NodeDatabase.LastEditTime = lNewDBLastEdited;
                            lSelectedPackage.NodeDatabase.DatabaseStatus = lNewDBStatus;
                            lRetCode = GigaTouchGlobal.CurrentRepositoryMap.UpdateNode(lSelectedPackage);
                        }
                    }
                }

                if (lRetCode == RetCodes.Ok)
                {
                    // Final check of the package's synchronization state, run only when every
                    // earlier stage succeeded.
                    lRetCode = CheckPackageDatabaseSynchronization();
                }

            }
            catch (Exception oEx)
            {
                // Any exception is logged and turned into a return code. That code then goes
                // through the same closing popup and error handling as any other failure.
                lRetCode = GigaTouchGlobal.WriteException (oEx);
            }
			
			// The wait dialog of an interactive run is closed whatever the outcome, including
			// after an exception.
			if (!pSilently)
			{
                GigaTouchGlobal.EndWaiting();
			}

			// A successful interactive run ends with one popup: the sync report built from
			// lSDBPost when no messages were collected, or otherwise the collected messages.
			if ((lRetCode == RetCodes.Ok) && (!pSilently))
			{
				if ((this.errorMessages == null) || (this.errorMessages.Count == 0))
				{
					GigaTouch.GTGlobal.PopupManager.ShowSynchronizationElements(this.ownerForMessages, lSyncDatabaseFlag_Products, lSyncDatabaseFlag_Categories, lSDBPost);
				}
				else
				{
					lRetCode = GigaTouch.GTGlobal.PopupManager.ShowMessagePopup(this.ownerForMessages, LocalizationManager.GetString("cmdName_SyncDatabase"), this.errorMessages, true);
				}
			}

            // OperationCancelled is handled like success here and adds nothing. Any other failure
            // appends a problem line, a solution line and any names left in lNamesFoundTemp to
            // errorMessages for the caller.
            switch (lRetCode)
            {
                case RetCodes.Ok:
                    break;
                case RetCodes.OperationCancelled:
                    break;
                default:
                    if (this.errorMessages == null)
                    {
                        this.errorMessages = new List<String>();
                    }
                    this.errorMessages.Add(GigaTouchGlobal.DefaultString_Problem + ": " + GigaTouchGlobal.RetCodesToString(lRetCode));
                    this.errorMessages.Add(GigaTouchGlobal.DefaultString_Solution + ": " + GigaTouchGlobal.RetCodesToSolution(lRetCode) + Environment.NewLine);
                    if (lNamesFoundTemp != null)
                    {
                        this.errorMessages.AddRange(lNamesFoundTemp);
                    }
                    break;
            }

            // The caller receives the final code; on failure the details are in errorMessages.
            return lRetCode;
        }
    }
}
