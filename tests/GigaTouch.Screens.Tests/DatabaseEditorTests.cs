using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GigaTouch.Editors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Xunit;

namespace GigaTouch.Screens.Tests
{
    /// <summary>
    /// The database editor the user opens from the DatabaseGT ribbon tab: a maximized MDI child of
    /// the main window showing the products of the local database, whose ribbon merges into the
    /// main window's, that follows the main window's size, that adds a product to the base database
    /// and saves it, and whose Close tool closes it.
    /// </summary>
    [Collection("Program")]
    public class DatabaseEditorTests
    {
        [Fact]
        public void DatabaseEditorOpensFromTheRibbonSavesAnAddedProductAndClosesWithItsCloseTool()
        {
            frmMain main = RepositoryBrowserTests.OpenMain();
            try
            {
                frmDatabaseEdit editor = OpenLocalDatabase(main);
                Assert.NotNull(editor);
                Assert.True(editor.Visible);
                Assert.Same(main, editor.MdiParent);
                UltraGrid products = ProgramFixture.Find<UltraGrid>(editor);
                Assert.NotNull(products);
                Assert.Equal("grdProducts", products.Name);

                // The user resizes the main window: the browser and the editor follow it.
                Size size = editor.Size;
                main.Size = new Size(main.Width - 100, main.Height - 50);
                ProgramFixture.Pump();
                Assert.Equal(new Size(size.Width - 100, size.Height - 50), editor.Size);

                // The user adds a product (built from the base database's default product), names
                // it in its popup and confirms it, then saves the database (Ok on the check popup).
                List<string> answered = new List<string>();
                EventHandler answer = (s, e) => AnswerPopup("Espresso", answered);
                Application.Idle += answer;
                try
                {
                    RibbonButton(main, editor, "cmdName_AddProduct").PerformClick();
                    ProgramFixture.Pump();
                    Assert.Equal(1, products.Rows.Count);
                    RibbonButton(main, editor, "cmdName_DatabaseGTSave").PerformClick();
                    ProgramFixture.Pump();
                }
                finally
                {
                    Application.Idle -= answer;
                }
                // No popup told of a problem on the way.
                Assert.Equal(new string[] { "EditProductPopup", "DatabaseIssuesPopup" }, answered);
                GigaTouch.DatabaseGT.DatabaseGT saved = new GigaTouch.DatabaseGT.DatabaseGT();
                List<string> errors;
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, saved.Open(out errors));
                GigaTouch.XmlConversion.XmlCommon_Product product = saved.Database.GetProduct("111111");
                Assert.NotNull(product);
                Assert.Equal("Espresso", saved.GetText(product.Id + saved.Database.Products.NamesFirstId));

                RibbonButton(main, editor, "cmdName_Close").PerformClick();
                ProgramFixture.Pump();

                Assert.Null(frmMain.fDatabaseEditor);
                Assert.True(editor.IsDisposed);
            }
            finally
            {
                RepositoryBrowserTests.CloseMain(main);
            }
        }

        /// <summary>
        /// A product the user has removed in the save's check popup (Remove for the new product
        /// that is in no category) is gone from the saved local database too (the removal came
        /// after the products were written, and the database's own save skipped it as unedited).
        /// </summary>
        [Fact]
        public void ProductRemovedInTheSavesCheckPopupIsRemovedFromTheSavedDatabase()
        {
            frmMain main = RepositoryBrowserTests.OpenMain();
            try
            {
                frmDatabaseEdit editor = OpenLocalDatabase(main);

                bool removed = false;
                List<string> answered = new List<string>();
                EventHandler answer = (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Tag as string != "answered").ToList())
                    {
                        GigaTouch.PopupScreen.DatabaseIssuesPopup issues = ProgramFixture.Find<GigaTouch.PopupScreen.DatabaseIssuesPopup>(form);
                        if (issues != null)
                            foreach (UltraGridRow row in ((UltraGrid)issues.GetType().GetField("grdIssues", All).GetValue(issues)).Rows.Cast<UltraGridRow>().Where(r => "Ristretto".Equals(r.Cells["ElementName"].Value)))
                            {
                                row.Cells["Action"].Value = GigaTouchGlobal.DatabaseElementSolution.RemoveFaultyDetail;
                                removed = true;
                            }
                    }
                    AnswerPopup("Ristretto", answered);
                };
                Application.Idle += answer;
                try
                {
                    RibbonButton(main, editor, "cmdName_AddProduct").PerformClick();
                    ProgramFixture.Pump();
                    RibbonButton(main, editor, "cmdName_DatabaseGTSave").PerformClick();
                    ProgramFixture.Pump();
                }
                finally
                {
                    Application.Idle -= answer;
                }

                Assert.True(removed);
                GigaTouch.DatabaseGT.DatabaseGT saved = new GigaTouch.DatabaseGT.DatabaseGT();
                List<string> errors;
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, saved.Open(out errors));
                Assert.DoesNotContain(saved.Database.Products.Products, p => saved.GetText(p.Id + saved.Database.Products.NamesFirstId) == "Ristretto");
                saved.Close(false);
                RibbonButton(main, editor, "cmdName_Close").PerformClick();
                ProgramFixture.Pump();
            }
            finally
            {
                RepositoryBrowserTests.CloseMain(main);
            }
        }

        /// <summary>
        /// The Flags button of the local database's products starts pressed with the flag columns
        /// shown; one click hides them and leaves it released, the next shows them again (each
        /// click ran the opposite action of the state the button showed).
        /// </summary>
        [Fact]
        public void ShowColumnsButtonHidesItsColumnsOnTheFirstClick()
        {
            frmMain main = RepositoryBrowserTests.OpenMain();
            try
            {
                frmDatabaseEdit editor = OpenLocalDatabase(main);
                UltraGrid products = ProgramFixture.Find<UltraGrid>(editor);
                string obsolete = products.DisplayLayout.Bands[0].Columns["Obsolete"].Header.Caption;
                Func<bool> shown = () => products.Columns.Cast<DataGridViewColumn>().Any(c => c.HeaderText == obsolete);
                StateButtonTool flags = (StateButtonTool)editor.ultraToolbarsManager1.Tools["cmdName_ProductShowColumns_Flags"];
                Assert.True(flags.Checked);
                Assert.True(shown());

                RibbonButton(main, editor, "cmdName_ProductShowColumns_Flags").PerformClick();
                ProgramFixture.Pump();
                Assert.False(flags.Checked);
                Assert.False(shown());
                RibbonButton(main, editor, "cmdName_ProductShowColumns_Flags").PerformClick();
                ProgramFixture.Pump();
                Assert.True(flags.Checked);
                Assert.True(shown());

                RibbonButton(main, editor, "cmdName_Close").PerformClick();
                ProgramFixture.Pump();
            }
            finally
            {
                RepositoryBrowserTests.CloseMain(main);
            }
        }

        /// <summary>
        /// The language popup of the local database's editor, confirmed with its "save as default"
        /// box unchecked, leaves the database unedited (the box's answer was overwritten, so the
        /// default language was saved and the database marked edited).
        /// </summary>
        [Fact]
        public void LanguageConfirmedWithoutSaveAsDefaultLeavesTheDatabaseUnedited()
        {
            frmMain main = RepositoryBrowserTests.OpenMain();
            EventHandler answer = (s, e) =>
            {
                foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (!(form is GigaTouch.PopupScreen.frmPopup) || !form.Visible || form.Tag as string == "answered")
                        continue;
                    form.Tag = "answered";
                    ((Infragistics.Win.UltraWinEditors.UltraCheckEditor)typeof(GigaTouch.PopupScreen.frmPopup).GetField("chkOption", All).GetValue(form)).Checked = false;
                    ((Button)typeof(GigaTouch.PopupScreen.frmPopup).GetField("cmdPositive", All).GetValue(form)).PerformClick();
                }
            };
            try
            {
                frmDatabaseEdit editor = OpenLocalDatabase(main);
                Assert.False(GigaTouchGlobal.LocalDatabase.Edited);

                Application.Idle += answer;
                RibbonButton(main, editor, "cmdName_VisualizationLanguage").PerformClick();
                ProgramFixture.Pump();
                Application.Idle -= answer;
                Assert.False(GigaTouchGlobal.LocalDatabase.Edited);

                RibbonButton(main, editor, "cmdName_Close").PerformClick();
                ProgramFixture.Pump();
                Assert.Null(frmMain.fDatabaseEditor);
            }
            finally
            {
                Application.Idle -= answer;
                RepositoryBrowserTests.CloseMain(main);
            }
        }

        /// <summary>
        /// The categories grid of the local database shows, for a category, the labels of the
        /// products linked to it (it showed the column of their codes at width 0 and hid the
        /// labels).
        /// </summary>
        [Fact]
        public void CategoriesGridShowsTheLabelsOfTheLinkedProducts()
        {
            // The main window's browser restores the base database when there is none.
            frmMain main = RepositoryBrowserTests.OpenMain();
            GigaTouch.DatabaseGT.DatabaseGT before = GigaTouchGlobal.LocalDatabase;
            GigaTouch.DatabaseGT.DatabaseGT local = new GigaTouch.DatabaseGT.DatabaseGT();
            List<string> errors;
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, local.Open(out errors));
            Form form = new Form();
            try
            {
                string product, category, picture, info;
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, local.Database.AddFullProduct(out product, out picture, out info));
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, local.Database.SaveText(local.Database.GetProduct(product).Id + local.Database.Products.NamesFirstId, "Espresso", 0));
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, local.Database.AddFullCategory(out category, out picture));
                local.Database.GetCategory(category).LinkedCodesString = product;
                GigaTouchGlobal.LocalDatabase = local;

                editorCategories editor = new editorCategories();
                form.Controls.Add(editor);
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, editor.Init(true));
                form.Show();
                ProgramFixture.Pump();

                DataGridView grid = ProgramFixture.Find<UltraGrid>(editor);
                DataGridViewColumn links = grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.HeaderText == "LinksString");
                Assert.NotNull(links);
                Assert.Equal("Espresso", grid.Rows[0].Cells[links.Index].FormattedValue);
            }
            finally
            {
                form.Dispose();
                GigaTouchGlobal.LocalDatabase = before;
                local.Close(false);
                RepositoryBrowserTests.CloseMain(main);
            }
        }

        /// <summary>
        /// Pictures the user chooses in the editor's popups for a new product (selection picture)
        /// and a new category, in their explorer, are shown in the popup and, after the save, lie
        /// in the local database's picture folders under the machine's pictures folder (folder ""
        /// in the base database), where a later synchronisation reads them.
        /// </summary>
        [Fact]
        public void PicturesChosenInTheEditorsPopupsAreSavedIntoTheLocalDatabase()
        {
            string work = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Pictures_" + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(work);
            string picture = work + "/red.png";
            using (Bitmap red = new Bitmap(200, 200))
            {
                using (Graphics g = Graphics.FromImage(red))
                    g.Clear(Color.Red);
                red.Save(picture, System.Drawing.Imaging.ImageFormat.Png);
            }
            frmMain main = RepositoryBrowserTests.OpenMain();
            object browser = null;
            try
            {
                // The local database is given back to the other tests as it was.
                browser = ProgramFixture.GetMember(frmMain.fCollection, "grdMMIs");
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, browser.GetType().GetMethod("BackupDatabase", new[] { typeof(string) }).Invoke(browser, new object[] { work + "/Local.gtd" }));
                frmDatabaseEdit editor = OpenLocalDatabase(main);

                List<Color> previews = new List<Color>();
                EventHandler answer = (s, e) => AnswerPicturePopup(picture, previews);
                Application.Idle += answer;
                try
                {
                    RibbonButton(main, editor, "cmdName_AddProduct").PerformClick();
                    ProgramFixture.Pump();
                    editor.ultraToolbarsManager1.Ribbon.SelectedTab = editor.ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"];
                    ProgramFixture.Pump();
                    RibbonButton(main, editor, "cmdName_AddCategory").PerformClick();
                    ProgramFixture.Pump();
                    RibbonButton(main, editor, "cmdName_DatabaseGTSave").PerformClick();
                    ProgramFixture.Pump();
                }
                finally
                {
                    Application.Idle -= answer;
                }
                // Each popup's preview showed the chosen picture.
                Assert.Equal(new[] { Color.Red.ToArgb(), Color.Red.ToArgb() }, previews.Select(c => c.ToArgb()));
                Assert.True(System.IO.File.Exists(GigaTouch.GTGlobal.PathManager.DatabaseGTPath + "\\ProductSelectionPictures\\red.png"));
                Assert.True(System.IO.File.Exists(GigaTouch.GTGlobal.PathManager.DatabaseGTPath + "\\CategoryPictures\\red.png"));
            }
            finally
            {
                if (browser != null)
                    browser.GetType().GetMethod("RestoreDatabase", new[] { typeof(string) }).Invoke(browser, new object[] { work + "/Local.gtd" });
                RepositoryBrowserTests.CloseMain(main);
                System.IO.Directory.Delete(work, true);
            }
        }

        /// <summary>
        /// Two new products get pictures of the same file name from two folders, a red one and
        /// then a blue one: the second popup shows the blue picture (it was copied under a unique
        /// name, but the picture kept the taken name and showed the red file).
        /// </summary>
        [Fact]
        public void PictureWhoseFileNameIsTakenShowsTheFileChosen()
        {
            string work = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SameName_" + Guid.NewGuid().ToString("N"));
            string red = work + "/red/latte.png", blue = work + "/blue/latte.png";
            foreach (string file in new[] { red, blue })
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(file));
                using (Bitmap picture = new Bitmap(200, 200))
                {
                    using (Graphics g = Graphics.FromImage(picture))
                        g.Clear(file == red ? Color.Red : Color.Blue);
                    picture.Save(file, System.Drawing.Imaging.ImageFormat.Png);
                }
            }
            frmMain main = RepositoryBrowserTests.OpenMain();
            object browser = null;
            try
            {
                browser = ProgramFixture.GetMember(frmMain.fCollection, "grdMMIs");
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, browser.GetType().GetMethod("BackupDatabase", new[] { typeof(string) }).Invoke(browser, new object[] { work + "/Local.gtd" }));
                frmDatabaseEdit editor = OpenLocalDatabase(main);

                List<Color> previews = new List<Color>();
                string chosen = red;
                EventHandler answer = (s, e) => AnswerPicturePopup(chosen, previews);
                Application.Idle += answer;
                try
                {
                    RibbonButton(main, editor, "cmdName_AddProduct").PerformClick();
                    ProgramFixture.Pump();
                    chosen = blue;
                    RibbonButton(main, editor, "cmdName_AddProduct").PerformClick();
                    ProgramFixture.Pump();
                    RibbonButton(main, editor, "cmdName_DatabaseGTSave").PerformClick();
                    ProgramFixture.Pump();
                }
                finally
                {
                    Application.Idle -= answer;
                }
                Assert.Equal(new[] { Color.Red.ToArgb(), Color.Blue.ToArgb() }, previews.Select(c => c.ToArgb()));
            }
            finally
            {
                if (browser != null)
                    browser.GetType().GetMethod("RestoreDatabase", new[] { typeof(string) }).Invoke(browser, new object[] { work + "/Local.gtd" });
                RepositoryBrowserTests.CloseMain(main);
                System.IO.Directory.Delete(work, true);
            }
        }

        /// <summary>
        /// A package's database opened from the browser (sync answered No): the product the user
        /// picks as a new promotion's first element is the one its popup shows picked when the
        /// promotion is edited again, and it stays the promotion's element after that popup's Ok
        /// (the product combo was formatted and searched as a category one: no row was found and
        /// the "no product" row's Ok dropped the element) and after the database is saved and
        /// opened again (Type="P" was read back as a category).
        /// </summary>
        [Fact]
        public void ProductPickedForAPackagePromotionStaysPickedWhenItIsEditedAgain()
        {
            string work = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Promotion_" + Guid.NewGuid().ToString("N"));
            string bin = RepositoryBrowserTests.CreateDatabasePackage(work);
            frmMain main = RepositoryBrowserTests.OpenMain();
            List<string> shown = new List<string>();
            string pick = "222222";
            EventHandler answer = (s, e) => AnswerPromotionPopup(pick, shown);
            try
            {
                object browser = ProgramFixture.GetMember(frmMain.fCollection, "grdMMIs");
                string name = RepositoryBrowserTests.ImportAndClick(browser, bin, System.IO.Path.GetFileName(work));
                // The product's pictures are made pictures, so that the popup's product list can show it.
                foreach (string picture in new[] { GigaTouch.GTGlobal.PathManager.ProductSelectionPictures + "/tea.png", GigaTouch.GTGlobal.PathManager.ProductInfoPictures + "/tea_info.png" })
                    using (Bitmap tea = new Bitmap(200, 200))
                        tea.Save((GigaTouch.GTGlobal.PathManager.RepositoryPath + "/" + name + "/" + picture).Replace('\\', '/'), System.Drawing.Imaging.ImageFormat.Png);
                Application.Idle += answer;
                frmDatabaseEdit editor = OpenPackagePromotions(browser);

                RibbonButton(main, editor, "cmdName_AddPromotion").PerformClick();
                ProgramFixture.Pump();
                pick = null;
                RibbonButton(main, editor, "cmdName_EditPromotion").PerformClick();
                ProgramFixture.Pump();

                Assert.Equal(new[] { "QuestionPopup", "000000", "222222" }, shown);
                GigaTouch.XmlConversion.Promotions.XmlPromotions_Promotion promotion = GigaTouchGlobal.CurrentPackage.Database.GetPromotion("111111");
                Assert.Equal("222222", Assert.Single(promotion.Elements).Code);
                // The user saves the database (Ok on its check popup), closes the editor and opens
                // the database again: the element is read back as the product.
                RibbonButton(main, editor, "cmdName_PackageSave").PerformClick();
                ProgramFixture.Pump();
                RibbonButton(main, editor, "cmdName_Close").PerformClick();
                ProgramFixture.Pump();
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, browser.GetType().GetMethod("OpenDatabase").Invoke(browser, null));
                ProgramFixture.Pump();
                GigaTouch.XmlConversion.Promotions.XmlPromotions_PromotionElement element = Assert.Single(GigaTouchGlobal.CurrentPackage.Database.GetPromotion("111111").Elements);
                Assert.Equal(GigaTouchGlobal.PromotionElementType.P, element.ElementType);
                Assert.Equal("222222", element.Code);
                RibbonButton(main, frmMain.fDatabaseEditor, "cmdName_Close").PerformClick();
                ProgramFixture.Pump();
            }
            finally
            {
                Application.Idle -= answer;
                RepositoryBrowserTests.CloseMain(main);
                System.IO.Directory.Delete(work.Replace('\\', '/'), true);
            }
        }

        /// <summary>
        /// A package whose database got a new promotion and was saved (its picture files go into
        /// the repository's tree) is exported as the browser's Export → Package builds it: the
        /// .bin holds the promotion pictures that lie in the repository's tree (the save rebuilt
        /// the promotion pictures module from the emptied working copy, and the export appended
        /// that empty module).
        /// </summary>
        [Fact]
        public void ExportOfASavedPackageDatabaseKeepsItsPromotionPictures()
        {
            string work = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Export_" + Guid.NewGuid().ToString("N"));
            string bin = RepositoryBrowserTests.CreateDatabasePackage(work);
            frmMain main = RepositoryBrowserTests.OpenMain();
            EventHandler answer = (s, e) => AnswerPromotionPopup(null, new List<string>());
            try
            {
                object browser = ProgramFixture.GetMember(frmMain.fCollection, "grdMMIs");
                string package = GigaTouch.GTGlobal.PathManager.RepositoryPath + "\\" + RepositoryBrowserTests.ImportAndClick(browser, bin, System.IO.Path.GetFileName(work));
                Application.Idle += answer;
                frmDatabaseEdit editor = OpenPackagePromotions(browser);
                RibbonButton(main, editor, "cmdName_AddPromotion").PerformClick();
                ProgramFixture.Pump();
                RibbonButton(main, editor, "cmdName_PackageSave").PerformClick();
                ProgramFixture.Pump();
                RibbonButton(main, editor, "cmdName_Close").PerformClick();
                ProgramFixture.Pump();

                string erme;
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, GigaTouch.Package.PackUnpack.ModulesToBin(package, work + "\\Export.bin", false, true, GigaTouchGlobal.PackageFormat.MMIPllDb, out erme));
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, GigaTouch.Package.PackUnpack.BinToFolder(work + "\\Export.bin", work + "\\Export", GigaTouchGlobal.ManagedModuleTypes.AllModules, new GigaTouch.Package.SubPackages(true), GigaTouchGlobal.ManagedDataTypes.SettingsAndMedia, out erme));
                string saved = (package + "\\" + GigaTouch.GTGlobal.PathManager.PromotionPictures).Replace('\\', '/');
                string exported = (work + "\\Export\\" + GigaTouch.GTGlobal.PathManager.PromotionPictures).Replace('\\', '/');
                string[] pictures = System.IO.Directory.GetFiles(saved).Select(System.IO.Path.GetFileName).OrderBy(f => f).ToArray();
                Assert.Equal(2, pictures.Length);
                Assert.Equal(pictures, System.IO.Directory.GetFiles(exported).Select(System.IO.Path.GetFileName).OrderBy(f => f).ToArray());
                foreach (string picture in pictures)
                    Assert.Equal(System.IO.File.ReadAllBytes(saved + "/" + picture), System.IO.File.ReadAllBytes(exported + "/" + picture));
            }
            finally
            {
                Application.Idle -= answer;
                RepositoryBrowserTests.CloseMain(main);
                System.IO.Directory.Delete(work.Replace('\\', '/'), true);
            }
        }

        /// <summary>
        /// A package's database gets two new promotions; the user removes the first and saves
        /// (Yes to the removal question): the second takes the first's id, and its name, picture
        /// and price go with it to the new id (the save moved their keys in the product stores and
        /// left them under the old id). The promotions keep the package's limit (MaxCount 50; the
        /// save wrote the default 200).
        /// </summary>
        [Fact]
        public void PromotionRenumberedBySaveKeepsItsNamePictureAndPrice()
        {
            string work = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Renumber_" + Guid.NewGuid().ToString("N"));
            string bin = RepositoryBrowserTests.CreateDatabasePackage(work);
            frmMain main = RepositoryBrowserTests.OpenMain();
            EventHandler answer = (s, e) => AnswerPromotionPopup(null, new List<string>());
            EventHandler yes = (s, e) => AnswerQuestion("cmdPositive");
            try
            {
                object browser = ProgramFixture.GetMember(frmMain.fCollection, "grdMMIs");
                RepositoryBrowserTests.ImportAndClick(browser, bin, System.IO.Path.GetFileName(work));
                Application.Idle += answer;
                frmDatabaseEdit editor = OpenPackagePromotions(browser);
                RibbonButton(main, editor, "cmdName_AddPromotion").PerformClick();
                ProgramFixture.Pump();
                RibbonButton(main, editor, "cmdName_AddPromotion").PerformClick();
                ProgramFixture.Pump();
                GigaTouch.Package.Database database = GigaTouchGlobal.CurrentPackage.Database;
                GigaTouch.XmlConversion.Promotions.XmlPromotions_Promotions promotions = database.Promotions;
                string code = database.GetPromotion(2).Code;
                string name = database.GetText(2 + promotions.NamesFirstId);
                string picture = database.GetPictureDefinition(2 + promotions.PicturesFirstId).Name_ext;
                Assert.NotNull(database.GetPrice(2 + promotions.Prices1FirstId));

                Application.Idle -= answer;
                Application.Idle += yes;
                UltraGrid grid = (UltraGrid)typeof(editorPromotions).GetField("grdPromotions", All).GetValue(typeof(frmDatabaseEdit).GetField("promEditor", All).GetValue(editor));
                grid.ActiveRow = grid.Rows.Cast<UltraGridRow>().First(r => (int)r.Cells["Id"].Value == 1);
                RibbonButton(main, editor, "cmdName_RemovePromotion").PerformClick();
                ProgramFixture.Pump();
                Application.Idle -= yes;
                Application.Idle += answer;
                RibbonButton(main, editor, "cmdName_PackageSave").PerformClick();
                ProgramFixture.Pump();
                RibbonButton(main, editor, "cmdName_Close").PerformClick();
                ProgramFixture.Pump();

                // The database opened again holds the promotion at id 1, with its name, picture and price.
                Assert.Equal(GigaTouchGlobal.RetCodes.Ok, browser.GetType().GetMethod("OpenDatabase").Invoke(browser, null));
                ProgramFixture.Pump();
                database = GigaTouchGlobal.CurrentPackage.Database;
                promotions = database.Promotions;
                Assert.Equal(1, database.GetPromotion(code).Id);
                Assert.Equal(name, database.GetText(1 + promotions.NamesFirstId));
                Assert.Equal(picture, database.GetPictureDefinition(1 + promotions.PicturesFirstId)?.Name_ext);
                Assert.NotNull(database.GetPrice(1 + promotions.Prices1FirstId));
                Assert.Equal(50, promotions.MaxCount);
                RibbonButton(main, frmMain.fDatabaseEditor, "cmdName_Close").PerformClick();
                ProgramFixture.Pump();
            }
            finally
            {
                Application.Idle -= answer;
                Application.Idle -= yes;
                RepositoryBrowserTests.CloseMain(main);
                System.IO.Directory.Delete(work.Replace('\\', '/'), true);
            }
        }

        /// <summary>
        /// A product, promotion or category added from a template whose code doesn't hold the
        /// template's id (code "ESPRSO", "PROMO" or "SNACKS", id 0, the template in the list) gets a
        /// code of its own: the search for a free code tried the template's code again and again,
        /// without end.
        /// </summary>
        [Fact]
        public void ProductPromotionOrCategoryAddedFromATemplateWhoseCodeHoldsNoIdGetsAFreeCode()
        {
            GigaTouch.XmlConversion.XmlCommon_Product template = new GigaTouch.XmlConversion.XmlCommon_Product(0, "ESPRSO", "0000000000000", DateTime.Now, DateTime.Now, false, false);
            GigaTouch.XmlConversion.XmlCommon_Products products = new GigaTouch.XmlConversion.XmlCommon_Products(false, new List<GigaTouch.XmlConversion.XmlCommon_Product> { template }, 0, 500, 1000, 0, 500);
            string code = null;
            System.Threading.Tasks.Task<GigaTouchGlobal.RetCodes> create = System.Threading.Tasks.Task.Run(() => { string newCode; GigaTouchGlobal.RetCodes ret = products.CreateProduct(1, template, out newCode); code = newCode; return ret; });

            Assert.True(create.Wait(10000), "the search for a free code didn't end");
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, create.Result);
            Assert.NotEqual("ESPRSO", code);
            Assert.Equal(1, products.GetProduct(code).Id);

            GigaTouch.XmlConversion.Promotions.XmlPromotions_Promotion promotion = new GigaTouch.XmlConversion.Promotions.XmlPromotions_Promotion(0, "PROMO", true, true, DateTime.Now, DateTime.Now, DateTime.Now, DateTime.Now, 0, -1, -1, null);
            GigaTouch.XmlConversion.Promotions.XmlPromotions_Promotions promotions = new GigaTouch.XmlConversion.Promotions.XmlPromotions_Promotions();
            promotions.Promotions.Add(promotion);
            create = System.Threading.Tasks.Task.Run(() => { string newCode; GigaTouchGlobal.RetCodes ret = promotions.CreatePromotion(1, promotions.DefaultPromotion, out newCode); code = newCode; return ret; });

            Assert.True(create.Wait(10000), "the search for a free promotion code didn't end");
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, create.Result);
            Assert.NotEqual("PROMO", code);
            Assert.Equal(1, promotions.GetPromotion(code).Id);

            GigaTouch.XmlConversion.XmlCommon_Category category = new GigaTouch.XmlConversion.XmlCommon_Category(0, "SNACKS", "SNACKS", "SNACKS", DateTime.Now, DateTime.Now, false);
            GigaTouch.XmlConversion.XmlCommon_Categories categories = new GigaTouch.XmlConversion.XmlCommon_Categories(new List<GigaTouch.XmlConversion.XmlCommon_Category> { category }, 1500, 1000);
            create = System.Threading.Tasks.Task.Run(() => { string newCode; GigaTouchGlobal.RetCodes ret = categories.CreateCategory(1, category, out newCode); code = newCode; return ret; });

            Assert.True(create.Wait(10000), "the search for a free category code didn't end");
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, create.Result);
            Assert.NotEqual("SNACKS", code);
            Assert.Equal(1, categories.GetCategory(code).Id);
        }

        /// <summary>
        /// Answers a question popup once it shows with its pButton (cmdPositive: Yes).
        /// </summary>
        private static void AnswerQuestion(string pButton)
        {
            foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
            {
                if (!(form is GigaTouch.PopupScreen.frmPopup) || !form.Visible || form.Tag as string == "answered" || ProgramFixture.Find<GigaTouch.PopupScreen.QuestionPopup>(form) == null)
                    continue;
                form.Tag = "answered";
                ((Button)typeof(GigaTouch.PopupScreen.frmPopup).GetField(pButton, All).GetValue(form)).PerformClick();
            }
        }

        /// <summary>
        /// Answers the popups of the package promotion tests (ProductPicked… and ExportOfASaved…):
        /// No to the sync question; in the promotion popup the code of the product its first
        /// element combo shows is noted, pPick (when given) is picked in that combo, then Ok.
        /// </summary>
        private static void AnswerPromotionPopup(string pPick, List<string> pShown)
        {
            foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
            {
                if (!(form is GigaTouch.PopupScreen.frmPopup) || !form.Visible || form.Tag as string == "answered")
                    continue;
                form.Tag = "answered";
                GigaTouch.PopupScreen.EditPromotionPopup popup = ProgramFixture.Find<GigaTouch.PopupScreen.EditPromotionPopup>(form);
                if (popup == null)
                {
                    bool question = ProgramFixture.Find<GigaTouch.PopupScreen.QuestionPopup>(form) != null;
                    pShown.Add(question ? "QuestionPopup" : "another popup");
                    ((Button)typeof(GigaTouch.PopupScreen.frmPopup).GetField(question ? "cmdNegative" : "cmdPositive", All).GetValue(form)).PerformClick();
                    continue;
                }
                UltraCombo element = (UltraCombo)popup.GetType().GetField("cmbElement1", All).GetValue(popup);
                pShown.Add(element.ActiveRow == null ? "no row" : (string)element.ActiveRow.Cells["Code"].Value);
                if (pPick != null)
                    element.ActiveRow = element.Rows.Cast<UltraGridRow>().First(r => (string)r.Cells["Code"].Value == pPick);
                ((Button)typeof(GigaTouch.PopupScreen.frmPopup).GetField("cmdPositive", All).GetValue(form)).PerformClick();
            }
        }

        /// <summary>
        /// Answers the popups of PicturesChosenInTheEditorsPopupsAreSavedIntoTheLocalDatabase: in
        /// the product popup (named) and the category popup the picture editor is opened, its
        /// preview clicked and pPicture chosen in the explorer, the preview's colour noted and the
        /// picture confirmed, then the popup's Ok is pressed (Ok on the save's check popup too).
        /// </summary>
        private static void AnswerPicturePopup(string pPicture, List<Color> pPreviews)
        {
            foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
            {
                if (!form.Visible || form.Tag as string == "answered")
                    continue;
                GigaTouch.PopupScreen.ExplorerPopup explorer = ProgramFixture.Find<GigaTouch.PopupScreen.ExplorerPopup>(form);
                if (explorer != null)
                {
                    form.Tag = "answered";
                    explorer.SelectedItem = pPicture;
                    form.DialogResult = DialogResult.OK;
                    continue;
                }
                if (!(form is GigaTouch.PopupScreen.frmPopup))
                    continue;
                form.Tag = "answered";
                UserControl popup = ProgramFixture.Find<GigaTouch.PopupScreen.EditProductPopup>(form);
                if (popup != null)
                    EnterMessage(popup, "cmdDescription1_Click", "Latte coffee");
                else
                    popup = ProgramFixture.Find<GigaTouch.PopupScreen.EditCategoryPopup>(form);
                if (popup != null)
                {
                    EnterMessage(popup, "cmdName_Click", "Latte");
                    popup.GetType().GetMethod(popup is GigaTouch.PopupScreen.EditProductPopup ? "cmdSelectionPicture_Click" : "cmdPicture_Click", All).Invoke(popup, new object[] { null, EventArgs.Empty });
                    popup.GetType().GetMethod("cmdPicturePreview_Click", All).Invoke(popup, new object[] { null, EventArgs.Empty });
                    pPreviews.Add(((Bitmap)((Infragistics.Win.UltraWinEditors.UltraPictureBox)popup.GetType().GetField("picPicturePreview", All).GetValue(popup)).Image).GetPixel(0, 0));
                    popup.GetType().GetMethod("cmdConfirmPictureEdit_Click", All).Invoke(popup, new object[] { null, EventArgs.Empty });
                }
                ((Button)typeof(GigaTouch.PopupScreen.frmPopup).GetField("cmdPositive", All).GetValue(form)).PerformClick();
            }
        }

        /// <summary>
        /// The user opens the local database's editor with the main ribbon's DatabaseGT tab.
        /// </summary>
        private static frmDatabaseEdit OpenLocalDatabase(frmMain pMain)
        {
            pMain.MyToolBarManager.Ribbon.SelectedTab = pMain.MyToolBarManager.Ribbon.Tabs["tabName_DatabaseGT"];
            ProgramFixture.Pump();
            RepositoryBrowserTests.RibbonButton(pMain, pMain.MyToolBarManager, "cmdName_OpenDatabaseGT").PerformClick();
            ProgramFixture.Pump();
            return frmMain.fDatabaseEditor;
        }

        /// <summary>
        /// The browser opens its selected package's database (the test's popup handler answers the
        /// sync question) and the user shows the editor's Promotions tab.
        /// </summary>
        private static frmDatabaseEdit OpenPackagePromotions(object pBrowser)
        {
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, pBrowser.GetType().GetMethod("OpenDatabase").Invoke(pBrowser, null));
            ProgramFixture.Pump();
            frmDatabaseEdit editor = frmMain.fDatabaseEditor;
            editor.ultraToolbarsManager1.Ribbon.SelectedTab = editor.ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"];
            ProgramFixture.Pump();
            return editor;
        }

        private static ToolStripItem RibbonButton(frmMain pMain, frmDatabaseEdit pEditor, string pKey)
        {
            return RepositoryBrowserTests.RibbonButton(pMain, pEditor.ultraToolbarsManager1, pKey);
        }

        private const BindingFlags All = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Answers the program's popup once it shows: in the product popup the name and description
        /// 1 go in through its message panel (the panel's text cell takes the text as typed), then
        /// the popup's Ok is pressed. pAnswered gets the kind of each popup answered.
        /// </summary>
        private static void AnswerPopup(string pName, List<string> pAnswered)
        {
            foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
            {
                if (!(form is GigaTouch.PopupScreen.frmPopup) || !form.Visible || form.Tag as string == "answered")
                    continue;
                form.Tag = "answered";
                GigaTouch.PopupScreen.EditProductPopup popup = ProgramFixture.Find<GigaTouch.PopupScreen.EditProductPopup>(form);
                pAnswered.Add(popup != null ? "EditProductPopup" : ProgramFixture.Find<GigaTouch.PopupScreen.DatabaseIssuesPopup>(form) != null ? "DatabaseIssuesPopup" : "another popup");
                if (popup != null)
                {
                    EnterMessage(popup, "cmdName_Click", pName);
                    EnterMessage(popup, "cmdDescription1_Click", pName + " coffee");
                }
                ((Button)typeof(GigaTouch.PopupScreen.frmPopup).GetField("cmdPositive", All).GetValue(form)).PerformClick();
            }
        }

        private static void EnterMessage(UserControl pPopup, string pOpen, string pText)
        {
            pPopup.GetType().GetMethod(pOpen, All).Invoke(pPopup, new object[] { null, EventArgs.Empty });
            ((UltraGrid)pPopup.GetType().GetField("grdMessages", All).GetValue(pPopup)).Rows[0].Cells["Text"].Value = pText;
            pPopup.GetType().GetMethod("cmdConfirm_Click", All).Invoke(pPopup, new object[] { null, EventArgs.Empty });
        }
    }
}
