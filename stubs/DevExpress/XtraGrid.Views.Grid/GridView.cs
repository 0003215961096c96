// Stand-in for DevExpress XtraGrid.Views.Grid (not the real library): the tabular grid view, its options, appearances, hit info and events.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
    public enum NewItemRowPosition { None, Top, Bottom }
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);
    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);

    public class InitNewRowEventArgs : EventArgs
    {
        public InitNewRowEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; private set; }
    }

    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance) { RowHandle = rowHandle; Appearance = appearance; }
        public int RowHandle { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public bool HighPriority { get; set; }
    }

    public class RowCellStyleEventArgs : RowStyleEventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance) : base(rowHandle, appearance) { Column = column; }
        public GridColumn Column { get; private set; }
    }

    public class RowClickEventArgs : MouseEventArgs
    {
        public RowClickEventArgs(MouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; }
        public int RowHandle { get; private set; }
        public bool Handled { get; set; }
    }

    public class RowCellClickEventArgs : RowClickEventArgs
    {
        public RowCellClickEventArgs(MouseEventArgs e, int rowHandle, GridColumn column, object value) : base(e, rowHandle) { Column = column; CellValue = value; }
        public GridColumn Column { get; private set; }
        public object CellValue { get; private set; }
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridHitInfo hitInfo) { HitInfo = hitInfo; }
        public GridHitInfo HitInfo { get; private set; }
        public bool Allow { get; set; } = true;
    }

    public class GridOptionsView : ColumnViewOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowFooter { get; set; }
        public bool ShowHorizontalLines { get; set; } = true;
        public bool ShowVerticalLines { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public bool ColumnAutoWidth { get; set; } = true;
        public bool RowAutoHeight { get; set; }
        public bool EnableAppearanceEvenRow { get; set; }
        public bool EnableAppearanceOddRow { get; set; }
        public bool ShowBands { get; set; } = true;
        public NewItemRowPosition NewItemRowPosition { get; set; }
    }

    public class GridViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject FooterPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupPanel { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject ViewCaption { get; } = new AppearanceObject();
    }

    /// <summary>Rows and columns as a table; clicks on cells raise RowCellClick and RowClick.</summary>
    public class GridView : ColumnView
    {
        public GridView() { }
        public GridView(GridControl grid) { GridControl = grid; }

        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public ColumnViewOptionsMenu OptionsMenu { get; } = new ColumnViewOptionsMenu();
        public ColumnViewOptionsNavigation OptionsNavigation { get; } = new ColumnViewOptionsNavigation();
        public ColumnViewOptionsCustomization OptionsCustomization { get; } = new ColumnViewOptionsCustomization();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridViewAppearances AppearancePrint { get; } = new GridViewAppearances();
        public GridViewAppearances PaintAppearance => Appearance;
        public int GroupCount => 0;
        public int RowHeight { get; set; } = -1;
        public int ColumnPanelRowHeight { get; set; } = -1;
        public int IndicatorWidth { get; set; } = -1;
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public GridColumn PreviewFieldName { get; set; }
        public int TopRowIndex
        {
            get { var t = GridControl?.Table; return t == null || t.RowCount == 0 ? 0 : t.FirstDisplayedScrollingRowIndex; }
            set { MakeRowVisible(value); }
        }

        internal override bool AutoFillColumns => OptionsView.ColumnAutoWidth;

        /// <summary>RowStyle, RowCellStyle and CustomDrawCell handlers colour the cells (the table paints them).</summary>
        internal override void StyleCell(int rowHandle, GridColumn column, DataGridViewCellStyle style)
        {
            if (RowStyle == null && RowCellStyle == null && CustomDrawCell == null) return;
            var appearance = new AppearanceObject();
            RowStyle?.Invoke(this, new RowStyleEventArgs(rowHandle, appearance));
            RowCellStyle?.Invoke(this, new RowCellStyleEventArgs(rowHandle, column, appearance));
            if (CustomDrawCell != null)
            {
                var value = GetRowCellValue(rowHandle, column);
                // Only the appearance's colours and font are read back after this call. The
                // handler gets a null Graphics and empty Bounds, and its Handled and DisplayText
                // are never read. In DevExpress, CustomDrawCell handlers paint the cell themselves
                // on e.Graphics within e.Bounds.
                CustomDrawCell(this, new RowCellCustomDrawEventArgs(null, Rectangle.Empty, rowHandle, column, value, Convert.ToString(value), appearance));
            }
            if (!appearance.BackColor.IsEmpty) style.BackColor = appearance.BackColor;
            if (!appearance.ForeColor.IsEmpty) style.ForeColor = appearance.ForeColor;
            if (appearance.Font != null && appearance.Options.UseFont) style.Font = appearance.Font;
        }

        public event RowCellClickEventHandler RowCellClick;
        public event RowClickEventHandler RowClick;
        public event RowStyleEventHandler RowStyle;
        public event RowCellStyleEventHandler RowCellStyle;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event ColumnEventHandler ColumnWidthChanged;
        public event EventHandler ColumnPositionChanged;
        public event EventHandler ShowCustomizationForm;
        public Form CustomizationForm { get; private set; }
        public event EventHandler EndSorting;
        public event EventHandler EndGrouping;
        public event FilterPopupDateEventHandler ShowFilterPopupDate;

        internal override void OnColumnWidthChanged(GridColumn column) { ColumnWidthChanged?.Invoke(this, new ColumnEventArgs(column)); }

        internal override void Table_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0) return;
            var column = e.ColumnIndex >= 0 ? ((DataGridView)sender).Columns[e.ColumnIndex].Tag as GridColumn : null;
            var args = new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
            RowCellClick?.Invoke(this, new RowCellClickEventArgs(args, e.RowIndex, column, GetRowCellValue(e.RowIndex, column)));
            RowClick?.Invoke(this, new RowClickEventArgs(args, e.RowIndex));
        }

        /// <summary>What is under a point of the grid control: a row cell, a column header or nothing.</summary>
        public GridHitInfo CalcHitInfo(Point point)
        {
            var info = new GridHitInfo { HitPoint = point };
            var table = GridControl?.Table;
            if (table == null) return info;
            var hit = table.HitTest(point.X, point.Y);
            if (hit.ColumnIndex >= 0) info.Column = table.Columns[hit.ColumnIndex].Tag as GridColumn;
            switch (hit.Type)
            {
                // Only RowCell, RowIndicator, Column, EmptyRow and None are produced here.
                // DevExpress also reports areas such as the group panel, footer, filter panel and
                // column edges.
                case DataGridViewHitTestType.Cell: info.RowHandle = hit.RowIndex; info.HitTest = GridHitTest.RowCell; break;
                case DataGridViewHitTestType.RowHeader: info.RowHandle = hit.RowIndex; info.HitTest = GridHitTest.RowIndicator; break;
                case DataGridViewHitTestType.ColumnHeader: info.HitTest = GridHitTest.Column; break;
                default: info.HitTest = table.RowCount == 0 || point.Y > 0 ? GridHitTest.EmptyRow : GridHitTest.None; break;
            }
            return info;
        }

        public GridHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));

        /// <summary>
        /// The form is only created and never shown, so only ShowCustomizationForm handlers see
        /// anything; DevExpress displays its column customization window.
        /// </summary>
        public void ShowCustomization() { if (CustomizationForm == null) CustomizationForm = new Form { Text = "Customization" }; ShowCustomizationForm?.Invoke(this, EventArgs.Empty); }
        /// <summary>
        /// Does nothing here; in DevExpress it closes the customization form, whereas here
        /// CustomizationForm stays set.
        /// </summary>
        public void DestroyCustomization() { }
        /// <summary>
        /// Grouping is not modelled in this stub: these three methods do nothing, and GroupCount is
        /// always 0. DevExpress groups rows by the columns that have a GroupIndex, and these
        /// methods expand, collapse or remove those groups.
        /// </summary>
        public void ExpandAllGroups() { }
        public void CollapseAllGroups() { }
        public void ClearGrouping() { }
        public void ClearSorting() { SortInfo.Clear(); }
        /// <summary>
        /// Ignores partially and only checks that the handle is valid, whereas DevExpress reports
        /// whether the row is actually scrolled into view.
        /// </summary>
        public bool IsRowVisible(int rowHandle, bool partially) => IsValidRowHandle(rowHandle);

        /// <summary>Column widths, order, visibility and sort as XML.</summary>
        public override void SaveLayoutToStream(Stream stream)
        {
            var table = GridControl?.Table;
            // each width set rebuilds the table, so the widths are read out before any is set
            if (table != null)
            {
                BeginUpdate();
                foreach (DataGridViewColumn c in table.Columns.Cast<DataGridViewColumn>().ToList()) { var gc = c.Tag as GridColumn; if (gc != null) { gc.Width = c.Width; } }
                EndUpdate();
            }
            // Only field name, visible index, width and sort order are written, in a schema of
            // this stub's own. DevExpress's layout XML also stores filters, grouping and view
            // options in a different format.
            var doc = new XElement("GridLayout", new XAttribute("Version", LayoutVersion ?? OptionsLayout.LayoutVersion ?? string.Empty),
                Columns.Select(c => new XElement("Column", new XAttribute("FieldName", c.FieldName), new XAttribute("VisibleIndex", c.VisibleIndex),
                    new XAttribute("Width", c.Width), new XAttribute("Sort", (int)c.SortOrder))));
            doc.Save(stream);
        }

        public override void RestoreLayoutFromStream(Stream stream)
        {
            var doc = XElement.Load(stream);
            BeginUpdate();
            foreach (var e in doc.Elements("Column"))
            {
                var c = Columns[(string)e.Attribute("FieldName")];
                if (c == null) continue;
                c.VisibleIndex = (int)e.Attribute("VisibleIndex");
                c.Width = (int)e.Attribute("Width");
                c.SortOrder = (DevExpress.Data.ColumnSortOrder)(int)e.Attribute("Sort");
            }
            EndUpdate();
        }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Row, RowCell, RowIndicator, RowEdge, Column, ColumnEdge, ColumnButton, ColumnFilterButton, ColumnPanel, EmptyRow, GroupPanel, Footer, FilterPanel, VScrollBar, HScrollBar, RowPreview, RowDetail, MasterTabPageHeader, ViewCaption }

    public class GridHitInfo : DevExpress.XtraGrid.Views.Base.ViewInfo.BaseHitInfo
    {
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; internal set; }
        public GridHitTest HitTest { get; internal set; }
        public bool InRow => RowHandle >= 0;
        public bool InRowCell => HitTest == GridHitTest.RowCell;
        public bool InColumn => HitTest == GridHitTest.Column;
        public bool InColumnPanel => HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnPanel;
        public bool InGroupPanel => HitTest == GridHitTest.GroupPanel;
        public bool InFilterPanel => HitTest == GridHitTest.FilterPanel;
        public bool IsValid => HitTest != GridHitTest.None;
    }
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseHitInfo
    {
        public Point HitPoint { get; internal set; }
    }
}
