// Stand-in for the Infragistics grid (Infragistics.Win.UltraWinGrid), written from this program's
// callers: the layout of a grid or combo. It binds the data source, keeps the bands built from it
// and the band-0 rows, and holds the settings the designers and the code set (the ones the
// displayed grid can show are applied there, the rest are kept as data).

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>What the layout needs from the control that owns it (UltraGrid or UltraCombo).</summary>
    internal interface IGridOwner
    {
        Control Control { get; }
        UltraGridRow ActiveRow { get; set; }
        UltraGridCell ActiveCell { get; set; }
        bool IsRowSelected(UltraGridRow row);
        void SetRowSelected(UltraGridRow row, bool selected);
        /// <summary>The rows or the settings changed: show them again.</summary>
        void LayoutChanged();
        /// <summary>Only values or appearances changed: draw the rows shown again.</summary>
        void ValuesChanged();
        bool FireBeforeCellUpdate(UltraGridCell cell, object newValue);
        void FireAfterCellUpdate(UltraGridCell cell);
        void FireRowExpansion(UltraGridRow row, bool expanded);
        /// <summary>The text being typed in the cell, or null when it is not in edit mode.</summary>
        string CurrentEditText(UltraGridCell cell);
        bool ExitEditMode(UltraGridCell cell, bool forceExit, bool applyChanges);
        /// <summary>Adds a RowUIElement (with its CellUIElements) under root for every row on screen.</summary>
        void BuildElements(UIElement root);
    }

    public class UltraGridLayout
    {
        private readonly IGridOwner owner;
        private readonly BandsCollection bands;
        private readonly UltraGridOverride overrideSettings;
        private readonly GroupByBox groupByBox = new GroupByBox();
        private readonly ValueListsCollection valueLists = new ValueListsCollection();
        private readonly ColScrollRegionsCollection colScrollRegions = new ColScrollRegionsCollection();
        private Appearance appearance;
        private RowsCollection rows;
        private object dataSource;
        private UIElement uiElement;

        internal UltraGridLayout(IGridOwner owner)
        {
            this.owner = owner;
            this.bands = new BandsCollection(this);
            this.overrideSettings = new UltraGridOverride(this);
            this.MaxColScrollRegions = 10;
            this.MaxRowScrollRegions = 10;
            this.InterBandSpacing = 10;
            this.DefaultSelectedBackColor = SystemColors.Highlight;
        }

        internal IGridOwner Owner { get { return owner; } }

        public BandsCollection Bands { get { return bands; } }

        public UltraGridOverride Override { get { return overrideSettings; } }

        public GroupByBox GroupByBox { get { return groupByBox; } }

        public ValueListsCollection ValueLists { get { return valueLists; } }

        public ColScrollRegionsCollection ColScrollRegions { get { return colScrollRegions; } }

        /// <summary>The band-0 rows (empty while nothing is bound).</summary>
        public RowsCollection Rows
        {
            get
            {
                if (rows == null)
                    rows = new RowsCollection(this, bands.Count > 0 ? bands[0] : null, null, null);
                return rows;
            }
        }

        public Appearance Appearance
        {
            get { return appearance ?? (appearance = new Appearance()); }
            set { appearance = value; Changed(); }
        }

        /// <summary>The element tree of the displayed grid, made from what is on screen now.</summary>
        public UIElement UIElement
        {
            get { return uiElement ?? (uiElement = new GridUIElement(this)); }
        }

        public ViewStyleBand ViewStyleBand { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public RowConnectorStyle RowConnectorStyle { get; set; }
        public Color RowConnectorColor { get; set; }
        public DefaultableBoolean ColumnChooserEnabled { get; set; }
        public int InterBandSpacing { get; set; }
        public AllowCardPrinting AllowCardPrinting { get; set; }
        public Color DefaultSelectedBackColor { get; set; }

        private AutoFitStyle autoFitStyle;
        public AutoFitStyle AutoFitStyle
        {
            get { return autoFitStyle; }
            set { autoFitStyle = value; Changed(); }
        }

        internal object DataSource { get { return dataSource; } }

        /// <summary>The element of a cell on screen, or one with empty bounds when it is not shown.</summary>
        internal UIElement GetCellElement(UltraGridCell cell)
        {
            GridUIElement root = (GridUIElement)UIElement;
            root.Rebuild();
            foreach (UIElement rowElement in root.ChildElements)
            {
                foreach (UIElement cellElement in rowElement.ChildElements)
                {
                    if (cellElement is CellUIElement found && found.Cell == cell)
                        return found;
                }
            }
            return new CellUIElement(root, Rectangle.Empty, cell);
        }

        /// <summary>
        /// Binds the layout to a data source: a DataSet (its first table), a
        /// DataTable, a DataView, a BindingSource or a list. Band 0 shows the list, and every
        /// property of its items that is itself a list (a DataSet relation) becomes a child band.
        /// keepBands takes only the rows again and keeps the bands and their column settings.
        /// </summary>
        internal void Bind(object source, bool keepBands)
        {
            ClearRows();
            dataSource = source;
            IList list = ResolveList(source);
            if (list == null)
            {
                bands.Clear();
                return;
            }
            if (!keepBands || bands.Count == 0)
            {
                PropertyDescriptorCollection properties = ListBindingHelper.GetListItemProperties(list);
                string key = list is DataView view && view.Table != null ? view.Table.TableName : string.Empty;
                bands.Rebuild(key, properties);
            }
            rows = new RowsCollection(this, bands[0], null, list);
        }

        /// <summary>Drops the rows made so far (they are made again from the data on next use).</summary>
        internal void ClearRows()
        {
            if (rows != null)
                rows.Detach();
            rows = null;
        }

        internal static IList ResolveList(object source)
        {
            if (source == null)
                return null;
            if (source is DataSet dataSet)
            {
                DataTable table = dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null;
                return table != null ? table.DefaultView : null;
            }
            if (source is DataTable dataTable)
                return dataTable.DefaultView;
            if (source is IList list)
                return list;
            if (source is IListSource listSource)
                return listSource.GetList();
            if (source is IEnumerable enumerable)
            {
                ArrayList items = new ArrayList();
                foreach (object item in enumerable)
                    items.Add(item);
                return items;
            }
            return null;
        }

        internal void Changed()
        {
            owner.LayoutChanged();
        }

        internal void ValuesChanged()
        {
            owner.ValuesChanged();
        }
    }

    public class UltraGridOverride
    {
        private readonly UltraGridLayout layout;
        private Appearance headerAppearance, rowAppearance, cellAppearance, activeCellAppearance,
            activeRowAppearance, groupByRowAppearance, templateAddRowAppearance, cardAreaAppearance,
            hotTrackRowAppearance, selectedCellAppearance, selectedRowAppearance, filterRowAppearance,
            hotTrackHeaderAppearance;
        private CellClickAction cellClickAction;
        private HeaderClickAction headerClickAction;
        private SelectType selectTypeRow;
        private DefaultableBoolean rowSelectors;
        private DefaultableBoolean allowUpdate;
        private DefaultableBoolean allowDelete;
        private int defaultRowHeight = -1;

        internal UltraGridOverride(UltraGridLayout layout)
        {
            this.layout = layout;
            this.MaxSelectedRows = 0;
        }

        private void Changed()
        {
            if (layout != null)
                layout.Changed();
        }

        public Appearance HeaderAppearance { get { return headerAppearance ?? (headerAppearance = new Appearance()); } set { headerAppearance = value; Changed(); } }
        public Appearance RowAppearance { get { return rowAppearance ?? (rowAppearance = new Appearance()); } set { rowAppearance = value; Changed(); } }
        public Appearance CellAppearance { get { return cellAppearance ?? (cellAppearance = new Appearance()); } set { cellAppearance = value; Changed(); } }
        public Appearance ActiveCellAppearance { get { return activeCellAppearance ?? (activeCellAppearance = new Appearance()); } set { activeCellAppearance = value; Changed(); } }
        public Appearance ActiveRowAppearance { get { return activeRowAppearance ?? (activeRowAppearance = new Appearance()); } set { activeRowAppearance = value; Changed(); } }
        public Appearance GroupByRowAppearance { get { return groupByRowAppearance ?? (groupByRowAppearance = new Appearance()); } set { groupByRowAppearance = value; } }
        public Appearance TemplateAddRowAppearance { get { return templateAddRowAppearance ?? (templateAddRowAppearance = new Appearance()); } set { templateAddRowAppearance = value; } }
        public Appearance CardAreaAppearance { get { return cardAreaAppearance ?? (cardAreaAppearance = new Appearance()); } set { cardAreaAppearance = value; } }
        public Appearance HotTrackRowAppearance { get { return hotTrackRowAppearance ?? (hotTrackRowAppearance = new Appearance()); } set { hotTrackRowAppearance = value; } }
        public Appearance SelectedCellAppearance { get { return selectedCellAppearance ?? (selectedCellAppearance = new Appearance()); } set { selectedCellAppearance = value; Changed(); } }
        public Appearance SelectedRowAppearance { get { return selectedRowAppearance ?? (selectedRowAppearance = new Appearance()); } set { selectedRowAppearance = value; Changed(); } }
        public Appearance FilterRowAppearance { get { return filterRowAppearance ?? (filterRowAppearance = new Appearance()); } set { filterRowAppearance = value; } }
        public Appearance HotTrackHeaderAppearance { get { return hotTrackHeaderAppearance ?? (hotTrackHeaderAppearance = new Appearance()); } set { hotTrackHeaderAppearance = value; } }

        internal Appearance RowAppearanceIfSet { get { return rowAppearance; } }
        internal Appearance CellAppearanceIfSet { get { return cellAppearance; } }
        internal Appearance HeaderAppearanceIfSet { get { return headerAppearance; } }
        internal Appearance ActiveRowAppearanceIfSet { get { return activeRowAppearance; } }
        internal Appearance SelectedRowAppearanceIfSet { get { return selectedRowAppearance; } }

        /// <summary>What a click on a cell does: select the row, or edit the cell.</summary>
        public CellClickAction CellClickAction { get { return cellClickAction; } set { cellClickAction = value; Changed(); } }

        public HeaderClickAction HeaderClickAction { get { return headerClickAction; } set { headerClickAction = value; } }

        /// <summary>How rows are selected: Single selects the whole row of a clicked cell, one row at a time.</summary>
        public SelectType SelectTypeRow { get { return selectTypeRow; } set { selectTypeRow = value; Changed(); } }

        public DefaultableBoolean RowSelectors { get { return rowSelectors; } set { rowSelectors = value; Changed(); } }

        /// <summary>False makes every cell read only.</summary>
        public DefaultableBoolean AllowUpdate { get { return allowUpdate; } set { allowUpdate = value; Changed(); } }

        public DefaultableBoolean AllowDelete { get { return allowDelete; } set { allowDelete = value; } }

        /// <summary>The height of the rows; -1 leaves the grid's own.</summary>
        public int DefaultRowHeight { get { return defaultRowHeight; } set { defaultRowHeight = value; Changed(); } }

        public UIElementBorderStyle BorderStyleRow { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleCardArea { get; set; }
        public UIElementBorderStyle BorderStyleFilterCell { get; set; }
        public UIElementBorderStyle BorderStyleFilterOperator { get; set; }
        public UIElementBorderStyle BorderStyleFilterRow { get; set; }
        public UIElementBorderStyle BorderStyleHeader { get; set; }
        public UIElementBorderStyle BorderStyleRowSelector { get; set; }
        public UIElementBorderStyle BorderStyleSpecialRowSeparator { get; set; }
        public UIElementBorderStyle BorderStyleSummaryFooter { get; set; }
        public UIElementBorderStyle BorderStyleSummaryFooterCaption { get; set; }
        public UIElementBorderStyle BorderStyleSummaryValue { get; set; }
        public UIElementBorderStyle BorderStyleTemplateAddRow { get; set; }
        public UIElementButtonStyle ButtonStyle { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public int CellPadding { get; set; }
        public int CellSpacing { get; set; }
        public RowSizing RowSizing { get; set; }
        public RowSizingArea RowSizingArea { get; set; }
        public ShowExpansionIndicator ExpansionIndicator { get; set; }
        public AllowColSwapping AllowColSwapping { get; set; }
        public AllowColMoving AllowColMoving { get; set; }
        public AllowColSizing AllowColSizing { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public AllowGroupMoving AllowGroupMoving { get; set; }
        public AllowGroupSwapping AllowGroupSwapping { get; set; }
        public AllowMultiCellOperation AllowMultiCellOperations { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public RowLayoutSizing AllowRowLayoutCellSizing { get; set; }
        public RowLayoutSizing AllowRowLayoutLabelSizing { get; set; }
        public Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing AllowRowLayoutCellSpanSizing { get; set; }
        public Infragistics.Win.Layout.GridBagLayoutAllowMoving AllowRowLayoutColMoving { get; set; }
        public Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing AllowRowLayoutLabelSpanSizing { get; set; }
        public AllowRowSummaries AllowRowSummaries { get; set; }
        public AllowAddNew AllowAddNew { get; set; }
        public AutoResizeColumnWidthOptions AutoResizeColumnWidthOptions { get; set; }
        public FilterClearButtonLocation FilterClearButtonLocation { get; set; }
        public SpecialRowSeparator SpecialRowSeparator { get; set; }
        public int SpecialRowSeparatorHeight { get; set; }
        public TipStyle TipStyleCell { get; set; }
        public TipStyle TipStyleHeader { get; set; }
        public TipStyle TipStyleRowConnector { get; set; }
        public TipStyle TipStyleScroll { get; set; }
        /// <summary>0 sets no limit.</summary>
        public int MaxSelectedRows { get; set; }
        public string GroupByRowDescriptionMask { get; set; }
        public DefaultableBoolean GroupByColumnsHidden { get; set; }
        public GroupByRowExpansionStyle GroupByRowExpansionStyle { get; set; }
        public HeaderPlacement HeaderPlacement { get; set; }
    }

    /// <summary>A box shown above the rows of the grid.</summary>
    public abstract class SpecialBoxBase
    {
        public bool Hidden { get; set; }
    }

    /// <summary>The box rows are grouped by: kept as data, the displayed grid shows no grouping.</summary>
    public class GroupByBox : SpecialBoxBase
    {
        private Appearance appearance, bandLabelAppearance, promptAppearance;

        public Appearance Appearance { get { return appearance ?? (appearance = new Appearance()); } set { appearance = value; } }
        public Appearance BandLabelAppearance { get { return bandLabelAppearance ?? (bandLabelAppearance = new Appearance()); } set { bandLabelAppearance = value; } }
        public Appearance PromptAppearance { get { return promptAppearance ?? (promptAppearance = new Appearance()); } set { promptAppearance = value; } }
        public UIElementBorderStyle BorderStyle { get; set; }
        public string Prompt { get; set; }
    }

    /// <summary>The column scroll regions: the displayed grid has one.</summary>
    public class ColScrollRegionsCollection
    {
        public void Clear()
        {
        }
    }
}
