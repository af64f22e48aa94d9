/*
 * Rebuilds the ribbon of the database editor form from scratch, starting only after
 * baseInitToolbarMenu has returned Ok. It first clears every existing tab and tool. It then
 * creates the tabs and their groups, and which ones it makes depends on isDatabaseGT: the
 * Promotions tab and all its groups exist only when isDatabaseGT is false. Next it turns each
 * CommandStructure in commands into a ribbon tool keyed by its Name, and finally places those
 * tools by key into the groups and into the application menu. Any exception thrown along the way
 * is turned into a return code by GigaTouchGlobal.WriteException, so callers only ever see a
 * RetCodes value.
 */
using GigaTouch.GTGlobal;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace GigaTouch.Editors
{
    /// <summary>
    /// form per l'editing di un database di GigaTouch
    /// </summary>    
    public partial class frmDatabaseEdit : frmGenericEdit
    {
        #region private methods
        #region inizializzazione
        /// <summary>
        /// inizializza la toolbar
        /// </summary>
        /// <returns>eventuali errori</returns>
        private GigaTouchGlobal.RetCodes InitToolbarMenu()
        {
            // Writes a timestamped trace line so the point at which the toolbar is rebuilt can be
            // followed in the trace output.
            Trace.WriteLine(DateTime.Now.ToLongTimeString() + " InitToolbarMenu");
            // Starts as Ok. It keeps that value only when the base initialization succeeds and
            // nothing below throws.
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            try
            {
                // The shared part of the toolbar setup runs first. If it returns anything but Ok,
                // the whole ribbon construction below is skipped and that code is returned to the
                // caller unchanged.
                ret = baseInitToolbarMenu();
                if (ret == GigaTouchGlobal.RetCodes.Ok)
                {
                    // These locals are reused: each new tab, group or tool is assigned to them
                    // just long enough to configure it and add it to the manager.
                    RibbonTab ribbonTab = null;
                    RibbonGroup ribbonGroup = null;
                    ButtonTool tb = null;
                    ComboBoxTool ctb = null;
                    StateButtonTool sbt = null;
                    // Clearing both tabs and tools first means a repeated call rebuilds the ribbon
                    // instead of adding a second copy of every tab, group and tool key next to the
                    // ones already present.
                    ultraToolbarsManager1.Ribbon.Tabs.Clear();
                    ultraToolbarsManager1.Tools.Clear();
                    //aggiungo le pagine
                    ribbonTab = new RibbonTab("tabName_Products");
                    ultraToolbarsManager1.Ribbon.Tabs.Add(ribbonTab);
                    ribbonTab = new RibbonTab("tabName_Categories");
                    ultraToolbarsManager1.Ribbon.Tabs.Add(ribbonTab);
                    // The Promotions tab is created only when isDatabaseGT is false. Every later
                    // line that reaches Tabs["tabName_Promotions"] sits behind the same test.
                    if (!isDatabaseGT)
                    {
                        ribbonTab = new RibbonTab("tabName_Promotions");
                        ultraToolbarsManager1.Ribbon.Tabs.Add(ribbonTab);
                    }
                    //gruppi della tabella Products
                    if (isDatabaseGT)
                    {
                        // Group keys are the tab key followed by the group name, such as
                        // "tabName_ProductsgrpName_EditedDatabaseGT". This lets a group with the
                        // same role get a distinct key on each tab. The tool placement below must
                        // use exactly these strings.
                        ribbonGroup = new RibbonGroup("tabName_ProductsgrpName_EditedDatabaseGT");
                        ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups.Add(ribbonGroup);
                        ribbonGroup = new RibbonGroup("tabName_CategoriesgrpName_EditedDatabaseGT");
                        ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups.Add(ribbonGroup);
                    }
                    else
                    {
                        // When isDatabaseGT is false, each of the three tabs gets an EditedPackage
                        // group instead of an EditedDatabaseGT group. These groups later hold the
                        // package save, save-as and export commands.
                        ribbonGroup = new RibbonGroup("tabName_ProductsgrpName_EditedPackage");
                        ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups.Add(ribbonGroup);
                        ribbonGroup = new RibbonGroup("tabName_CategoriesgrpName_EditedPackage");
                        ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups.Add(ribbonGroup);
                        ribbonGroup = new RibbonGroup("tabName_PromotionsgrpName_EditedPackage");
                        ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups.Add(ribbonGroup);
                    }
                    // The Products tab then receives its Language, ProductEditor, Configuration
                    // and ProductColumns groups, in that order. Every group is created with a
                    // large preferred tool size.
                    ribbonGroup = new RibbonGroup("tabName_ProductsgrpName_Language");
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups.Add(ribbonGroup);
                    ribbonGroup = new RibbonGroup("grpName_ProductEditor");
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups.Add(ribbonGroup);
                    ribbonGroup = new RibbonGroup("tabName_ProductsgrpName_Configuration");
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups.Add(ribbonGroup);
                    ribbonGroup = new RibbonGroup("grpName_ProductColumns");
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups.Add(ribbonGroup);
                    //gruppi della tabella categoryy
                    ribbonGroup = new RibbonGroup("tabName_CategoriesgrpName_Language");
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups.Add(ribbonGroup);
                    ribbonGroup = new RibbonGroup("grpName_CategoryEditor");
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups.Add(ribbonGroup);
                    ribbonGroup = new RibbonGroup("tabName_CategoriesgrpName_Configuration");
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups.Add(ribbonGroup);
                    ribbonGroup = new RibbonGroup("grpName_CategoryColumns");
                    ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups.Add(ribbonGroup);
                    //gruppi della linguetta promotion
                    if (!isDatabaseGT)
                    {
                        // The Promotions groups are created only when isDatabaseGT is false,
                        // matching the condition under which their tab was added above.
                        ribbonGroup = new RibbonGroup("tabName_PromotionsgrpName_Language");
                        ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups.Add(ribbonGroup);
                        ribbonGroup = new RibbonGroup("grpName_PromotionEditor");
                        ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups.Add(ribbonGroup);
                        ribbonGroup = new RibbonGroup("tabName_PromotionsgrpName_Configuration");
                        ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups.Add(ribbonGroup);
                        ribbonGroup = new RibbonGroup("grpName_PromotionColumns");
                        ribbonGroup.PreferredToolSize = RibbonToolSize.Large;
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups.Add(ribbonGroup);
                    }
                    //configurazione dei togli
                    if (commands != null)
                    {
                        // Each CommandStructure gives one tool whose key is cs.Name, and the
                        // AddTool calls further down refer to tools by that key. The ToolType
                        // picks which tool class is built. A ToolType that matches none of the
                        // three cases adds no tool.
                        foreach (GTGlobal.CommandStructure cs in commands.Values)
                        {
                            switch (cs.Tool)
                            {
                                case GTGlobal.CommandStructure.ToolType.Button:
                                    // A plain button uses the same icon for its small and large
                                    // appearances and is fixed at large size on the ribbon. Its
                                    // visibility comes straight from cs.Visible.
                                    tb = new ButtonTool(cs.Name);
                                    tb.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
                                    tb.InstanceProps.MinimumSizeOnRibbon = RibbonToolSize.Large;
                                    tb.SharedProps.AppearancesSmall.Appearance.Image = cs.Icon;
                                    tb.SharedProps.AppearancesLarge.Appearance.Image = cs.Icon;
                                    tb.SharedProps.Visible = cs.Visible;
                                    ultraToolbarsManager1.Tools.Add(tb);
                                    break;
                                case GTGlobal.CommandStructure.ToolType.CheckButton:
                                    // A two-state button gets separate normal and pressed icons
                                    // for both sizes, so the image changes when it is toggled. Its
                                    // starting toggle state is taken from cs.InitialChecked.
                                    sbt = new StateButtonTool(cs.Name);
                                    sbt.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Large;
                                    sbt.InstanceProps.MinimumSizeOnRibbon = RibbonToolSize.Large;
                                    sbt.SharedProps.AppearancesSmall.PressedAppearance.Image = cs.PressedIcon;
                                    sbt.SharedProps.AppearancesSmall.Appearance.Image = cs.Icon;
                                    sbt.SharedProps.AppearancesLarge.PressedAppearance.Image = cs.PressedIcon;
                                    sbt.SharedProps.AppearancesLarge.Appearance.Image = cs.Icon;
                                    sbt.SharedProps.Visible = cs.Visible;
                                    sbt.Checked = cs.InitialChecked;
                                    ultraToolbarsManager1.Tools.Add(sbt);
                                    break;
                                case GTGlobal.CommandStructure.ToolType.ComboBox:
                                    // A drop-down tool is shown at small size with empty shared
                                    // and instance captions. It is limited to choosing from its
                                    // list, and only its image is shown when it is laid out
                                    // vertically. Its entries come from cs.ValueList.
                                    ctb = new ComboBoxTool(cs.Name);
                                    ctb.SharedProps.Caption = "";
                                    ctb.InstanceProps.Caption = "";
                                    ctb.InstanceProps.PreferredSizeOnRibbon = RibbonToolSize.Small;
                                    ctb.InstanceProps.MinimumSizeOnRibbon = RibbonToolSize.Small;
                                    ctb.SharedProps.AppearancesSmall.Appearance.Image = cs.Icon;
                                    ctb.SharedProps.AppearancesLarge.Appearance.Image = cs.Icon;
                                    ctb.SharedProps.DisplayStyle = ToolDisplayStyle.DropDownListOnly;
                                    ctb.VerticalDisplayStyle = VerticalDisplayStyle.ImageOnly;
                                    ctb.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
                                    ctb.ValueList = cs.ValueList;
                                    // This picks the first list item whose DataValue, unboxed as
                                    // Int32, equals cs.SelectecValueId. For example, items with
                                    // DataValues 3, 5 and 7 and a SelectecValueId of 5 give
                                    // SelectedIndex 1. If nothing matches, SelectedIndex is never
                                    // assigned. A DataValue that is not a boxed Int32 throws
                                    // InvalidCastException, which ends up in the catch below.
                                    for (int i = 0; i < cs.ValueList.ValueListItems.Count; i++)
                                    {
                                        if ((Int32)cs.ValueList.ValueListItems[i].DataValue == cs.SelectecValueId)
                                        {
                                            ctb.SelectedIndex = i;
                                            break;
                                        }
                                    }
                                    // Visibility is applied through SharedProps, as for the other
                                    // tool types, before the tool is registered with the manager.
                                    ctb.SharedProps.Visible = cs.Visible;
                                    ultraToolbarsManager1.Tools.Add(ctb);
                                    break;
                            }
                        }
                    }
                    //gruppo Products                    
                    if (isDatabaseGT)
                    {
                        // For a GT database, the edit group of the Products tab holds close, help
                        // and the database save command.
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["tabName_ProductsgrpName_EditedDatabaseGT"].Tools.AddTool("cmdName_Close");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["tabName_ProductsgrpName_EditedDatabaseGT"].Tools.AddTool("cmdName_ShowHelp");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["tabName_ProductsgrpName_EditedDatabaseGT"].Tools.AddTool("cmdName_DatabaseGTSave");
                    }
                    else
                    {
                        // For a package, the edit group holds close and help plus the package
                        // save, save-as and export commands, matching the group created earlier
                        // for this case.
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["tabName_ProductsgrpName_EditedPackage"].Tools.AddTool("cmdName_Close");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["tabName_ProductsgrpName_EditedPackage"].Tools.AddTool("cmdName_ShowHelp");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["tabName_ProductsgrpName_EditedPackage"].Tools.AddTool("cmdName_PackageSave");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["tabName_ProductsgrpName_EditedPackage"].Tools.AddTool("cmdName_PackageSaveAs");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["tabName_ProductsgrpName_EditedPackage"].Tools.AddTool("cmdName_Export");
                    }
                    // The language command is placed on every tab that exists, so the same tool
                    // key appears once per tab.
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["tabName_ProductsgrpName_Language"].Tools.AddTool("cmdName_VisualizationLanguage");
                    // The product editor group takes the group command followed by add, edit,
                    // remove and sort, in that order.
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["grpName_ProductEditor"].Tools.AddTool("cmdName_ProductGroup");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["grpName_ProductEditor"].Tools.AddTool("cmdName_AddProduct");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["grpName_ProductEditor"].Tools.AddTool("cmdName_EditProduct");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["grpName_ProductEditor"].Tools.AddTool("cmdName_RemoveProduct");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["grpName_ProductEditor"].Tools.AddTool("cmdName_SortProducts");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["tabName_ProductsgrpName_Configuration"].Tools.AddTool("cmdName_EditProductTemplate");
                    // The column toggles for products cover flags, descriptions, pictures and
                    // date-times in every case. The prices toggle is added only for packages, just
                    // below.
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["grpName_ProductColumns"].Tools.AddTool("cmdName_ProductShowColumns_Flags");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["grpName_ProductColumns"].Tools.AddTool("cmdName_ProductShowColumns_Descriptions");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["grpName_ProductColumns"].Tools.AddTool("cmdName_ProductShowColumns_Pictures");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["grpName_ProductColumns"].Tools.AddTool("cmdName_ProductShowColumns_DateTimes");
                    if (!isDatabaseGT)
                    {
                        // This runs only when isDatabaseGT is false, matching the condition used
                        // for the Promotions tab.
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Products"].Groups["grpName_ProductColumns"].Tools.AddTool("cmdName_ProductShowColumns_Prices");
                    }

                    //gruppo categorie                   
                    if (isDatabaseGT)
                    {
                        // The Categories tab receives the same close, help and save set as the
                        // Products tab, chosen by the same isDatabaseGT test.
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["tabName_CategoriesgrpName_EditedDatabaseGT"].Tools.AddTool("cmdName_Close");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["tabName_CategoriesgrpName_EditedDatabaseGT"].Tools.AddTool("cmdName_ShowHelp");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["tabName_CategoriesgrpName_EditedDatabaseGT"].Tools.AddTool("cmdName_DatabaseGTSave");
                    }
                    else
                    {
                        // The package variant again adds save-as and export to the edit group of
                        // this tab.
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["tabName_CategoriesgrpName_EditedPackage"].Tools.AddTool("cmdName_Close");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["tabName_CategoriesgrpName_EditedPackage"].Tools.AddTool("cmdName_ShowHelp");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["tabName_CategoriesgrpName_EditedPackage"].Tools.AddTool("cmdName_PackageSave");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["tabName_CategoriesgrpName_EditedPackage"].Tools.AddTool("cmdName_PackageSaveAs");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["tabName_CategoriesgrpName_EditedPackage"].Tools.AddTool("cmdName_Export");
                    }
                    // The rest of the Categories layout is placed whatever the database type.
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["tabName_CategoriesgrpName_Language"].Tools.AddTool("cmdName_VisualizationLanguage");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["grpName_CategoryEditor"].Tools.AddTool("cmdName_CategoryGroup");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["grpName_CategoryEditor"].Tools.AddTool("cmdName_AddCategory");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["grpName_CategoryEditor"].Tools.AddTool("cmdName_EditCategory");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["grpName_CategoryEditor"].Tools.AddTool("cmdName_RemoveCategory");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["grpName_CategoryEditor"].Tools.AddTool("cmdName_SortCategories");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["tabName_CategoriesgrpName_Configuration"].Tools.AddTool("cmdName_EditCategoryTemplate");
                    // The category column group gets flags, pictures and date-times only. Unlike
                    // products, it has no descriptions or prices toggle.
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["grpName_CategoryColumns"].Tools.AddTool("cmdName_CategoryShowColumns_Flags");                    
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["grpName_CategoryColumns"].Tools.AddTool("cmdName_CategoryShowColumns_Pictures");
                    ultraToolbarsManager1.Ribbon.Tabs["tabName_Categories"].Groups["grpName_CategoryColumns"].Tools.AddTool("cmdName_CategoryShowColumns_DateTimes");

                    //gruppo promozioni                    
                    if (!isDatabaseGT)
                    {
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["tabName_PromotionsgrpName_EditedPackage"].Tools.AddTool("cmdName_Close");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["tabName_PromotionsgrpName_EditedPackage"].Tools.AddTool("cmdName_ShowHelp");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["tabName_PromotionsgrpName_EditedPackage"].Tools.AddTool("cmdName_PackageSave");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["tabName_PromotionsgrpName_EditedPackage"].Tools.AddTool("cmdName_PackageSaveAs");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["tabName_PromotionsgrpName_EditedPackage"].Tools.AddTool("cmdName_Export");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["tabName_PromotionsgrpName_Language"].Tools.AddTool("cmdName_VisualizationLanguage");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["grpName_PromotionEditor"].Tools.AddTool("cmdName_PromotionGroup");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["grpName_PromotionEditor"].Tools.AddTool("cmdName_AddPromotion");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["grpName_PromotionEditor"].Tools.AddTool("cmdName_EditPromotion");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["grpName_PromotionEditor"].Tools.AddTool("cmdName_RemovePromotion");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["grpName_PromotionEditor"].Tools.AddTool("cmdName_SortPromotions");
                        // The configuration group of this tab holds two tools, the time band
                        // editor and the promotion template editor. On the other tabs this group
                        // holds just the template editor.
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["tabName_PromotionsgrpName_Configuration"].Tools.AddTool("cmdName_EditTimeband");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["tabName_PromotionsgrpName_Configuration"].Tools.AddTool("cmdName_EditPromotionTemplate");
                        // Promotions have the largest set of column toggles: flags, pictures,
                        // date-times, prices, time bands and elements.
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["grpName_PromotionColumns"].Tools.AddTool("cmdName_PromotionShowColumns_Flags");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["grpName_PromotionColumns"].Tools.AddTool("cmdName_PromotionShowColumns_Pictures");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["grpName_PromotionColumns"].Tools.AddTool("cmdName_PromotionShowColumns_DateTimes");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["grpName_PromotionColumns"].Tools.AddTool("cmdName_PromotionShowColumns_Prices");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["grpName_PromotionColumns"].Tools.AddTool("cmdName_PromotionShowColumns_TimeBands");
                        ultraToolbarsManager1.Ribbon.Tabs["tabName_Promotions"].Groups["grpName_PromotionColumns"].Tools.AddTool("cmdName_PromotionShowColumns_Elements");
                    }
                    // The left area of the application menu gets About, Help and Close whatever
                    // the database type. These keys are shared with the ribbon groups placed
                    // above.
                    ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("cmdName_About");
                    ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("cmdName_ShowHelp");
                    ultraToolbarsManager1.Ribbon.ApplicationMenu.ToolAreaLeft.Tools.AddTool("cmdName_Close");
                }
            }
            catch (Exception e)
            {
                // Any exception is handed to WriteException, and its result replaces ret, so the
                // caller receives that code instead of Ok. Whatever tabs, groups and tools were
                // added before the exception stay in the manager.
                ret = GigaTouchGlobal.WriteException(e);
            }
            // Returns Ok, the code from baseInitToolbarMenu, or the code produced for a caught
            // exception.
            return ret;
        }
        #endregion
        #endregion
    }
}
