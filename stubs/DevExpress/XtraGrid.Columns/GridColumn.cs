// Stand-in for DevExpress XtraGrid.Columns (not the real library): grid columns, their options, filters and sort info.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; }
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public DefaultBoolean AllowGroupValue { get; set; }
        public bool AllowShowHide { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool TabStop { get; set; } = true;
        public bool Printable { get; set; } = true;
        public DefaultBoolean AllowMerge { get; set; }
        public DefaultBoolean ShowInExpressionEditor { get; set; }
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
        public bool ImmediateUpdateAutoFilter { get; set; } = true;
        public DevExpress.XtraGrid.Columns.AutoFilterCondition AutoFilterCondition { get; set; }
        public DevExpress.XtraGrid.Columns.FilterPopupMode FilterPopupMode { get; set; }
        public bool ShowEmptyDateFilter { get; set; }
    }

    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith }
    public enum FilterPopupMode { Default, List, CheckedList, Date, DateSmart, DateAlt }
    public enum FixedStyle { None, Left, Right }

    /// <summary>A filter on one column, as a criteria string.</summary>
    public class ColumnFilterInfo
    {
        public ColumnFilterInfo() { FilterString = string.Empty; }
        public ColumnFilterInfo(string filterString) { FilterString = filterString ?? string.Empty; }
        public ColumnFilterInfo(string filterString, string displayText) : this(filterString) { DisplayText = displayText; }
        public ColumnFilterInfo(DevExpress.Data.Filtering.CriteriaOperator criteria) : this(ReferenceEquals(criteria, null) ? string.Empty : criteria.ToString()) { }
        public string FilterString { get; private set; }
        public string DisplayText { get; set; }
        public object Value { get; set; }
        public DevExpress.Data.Filtering.CriteriaOperator FilterCriteria => string.IsNullOrEmpty(FilterString) ? null : DevExpress.Data.Filtering.CriteriaOperator.Parse(FilterString);
        public static ColumnFilterInfo Empty => new ColumnFilterInfo();
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, DevExpress.Data.ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; private set; }
        public DevExpress.Data.ColumnSortOrder SortOrder { get; private set; }
    }

    /// <summary>The sorted columns of a view, first one first; changes re-sort the rows.</summary>
    public class GridColumnSortInfoCollection : Collection<GridColumnSortInfo>
    {
        private readonly ColumnView m_view;
        private bool m_quiet;
        internal GridColumnSortInfoCollection(ColumnView view) { m_view = view; }

        public GridColumnSortInfo Add(GridColumn column, DevExpress.Data.ColumnSortOrder order) { var info = new GridColumnSortInfo(column, order); Add(info); return info; }

        public void ClearAndAddRange(GridColumnSortInfo[] infos) { m_quiet = true; Clear(); foreach (var i in infos) Add(i); m_quiet = false; Changed(); }
        /// <summary>
        /// groupCount is ignored here, so no column becomes grouped; DevExpress groups the view by
        /// the first groupCount entries of the array.
        /// </summary>
        public void ClearAndAddRange(GridColumnSortInfo[] infos, int groupCount) { ClearAndAddRange(infos); }
        public void AddRange(GridColumnSortInfo[] infos) { m_quiet = true; foreach (var i in infos) Add(i); m_quiet = false; Changed(); }

        internal void SetQuiet(GridColumn column, DevExpress.Data.ColumnSortOrder order)
        {
            m_quiet = true;
            var existing = this.FirstOrDefault(i => i.Column == column);
            if (existing != null) Remove(existing);
            if (order != DevExpress.Data.ColumnSortOrder.None) Add(new GridColumnSortInfo(column, order));
            m_quiet = false;
            Changed();
        }

        protected override void InsertItem(int index, GridColumnSortInfo item) { base.InsertItem(index, item); Changed(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); Changed(); }
        protected override void ClearItems() { base.ClearItems(); Changed(); }
        private void Changed() { if (!m_quiet) m_view?.SortChanged(); }
    }

    /// <summary>One column of a view: a field of the source rows with its caption, width and options.</summary>
    public class GridColumn : Component
    {
        private string m_caption;
        private int m_visibleIndex = -1;
        private bool m_visible;
        private int m_width = 75;
        private ColumnFilterInfo m_filterInfo = new ColumnFilterInfo();

        public GridColumn() { }

        public ColumnView View { get; internal set; }
        public string FieldName { get; set; } = string.Empty;
        public string Name { get; set; }
        public object Tag { get; set; }
        public string ToolTip { get; set; }
        public string CustomizationCaption { get; set; }
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
        public int GroupIndex { get; set; } = -1;
        public int ColIndex { get; set; }
        public int RowIndex { get; set; }
        public int RowCount { get; set; } = 1;
        public FixedStyle Fixed { get; set; }
        public int ImageIndex { get; set; } = -1;
        public DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum ShowButtonMode { get; set; }
        public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
        public string UnboundExpression { get; set; }
        public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }
        /// <summary>
        /// Returns ColumnEdit as it is, so it is null when ColumnEdit is null; DevExpress instead
        /// falls back to the default editor for the column's data type.
        /// </summary>
        public DevExpress.XtraEditors.Repository.RepositoryItem RealColumnEdit => ColumnEdit;
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public AppearanceObjectEx AppearanceCell { get; } = new AppearanceObjectEx();
        public AppearanceObjectEx AppearanceHeader { get; } = new AppearanceObjectEx();
        public int AbsoluteIndex => View == null ? -1 : View.Columns.IndexOf(this);
        /// <summary>
        /// Always typeof(object) in this stub, whereas DevExpress reports the type of the values in
        /// the bound field.
        /// </summary>
        public Type ColumnType => typeof(object);
        public HorzAlignment HeaderAlignment => AppearanceHeader.TextOptions.HAlignment;

        public string Caption { get { return m_caption ?? string.Empty; } set { m_caption = value; Changed(); } }
        public string GetCaption() => string.IsNullOrEmpty(m_caption) ? FieldName : m_caption;
        public string GetTextCaption() => GetCaption();

        public int Width { get { return m_width; } set { m_width = value; Changed(); } }
        public int VisibleWidth => Visible ? m_width : 0;

        public bool Visible
        {
            get { return m_visible; }
            set
            {
                if (m_visible == value) return;
                m_visible = value;
                if (value && m_visibleIndex < 0) m_visibleIndex = View == null ? 0 : View.Columns.Count(c => c.Visible) - 1;
                if (!value) m_visibleIndex = -1;
                Changed();
            }
        }

        public int VisibleIndex
        {
            get { return m_visibleIndex; }
            set { m_visibleIndex = value; m_visible = value >= 0; Changed(); }
        }

        public DevExpress.Data.ColumnSortOrder SortOrder
        {
            get { var info = View?.SortInfo.FirstOrDefault(i => i.Column == this); return info == null ? DevExpress.Data.ColumnSortOrder.None : info.SortOrder; }
            set { View?.SortInfo.SetQuiet(this, value); }
        }

        public int SortIndex
        {
            get { return View == null ? -1 : View.SortInfo.ToList().FindIndex(i => i.Column == this); }
            // The setter ignores its value, so the sort order cannot be changed through SortIndex
            // here; in DevExpress, setting it moves the column within the sorted columns, and
            // setting -1 stops sorting by it.
            set { }
        }


        public ColumnFilterInfo FilterInfo
        {
            get { return m_filterInfo; }
            set { m_filterInfo = value ?? new ColumnFilterInfo(); View?.ColumnFiltersChanged(); }
        }

        /// <summary>
        /// Does nothing in this stub; in DevExpress it resizes the column so that its header and
        /// cell contents fit.
        /// </summary>
        public void BestFit() { }
        public void ClearFilter() { FilterInfo = new ColumnFilterInfo(); }

        internal void Changed() { View?.ColumnsChanged(); }

        public override string ToString() => GetCaption();
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly ColumnView m_view;
        internal GridColumnCollection(ColumnView view) { m_view = view; }

        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);
        public GridColumn ColumnByFieldName(string fieldName) => this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.Ordinal)) ?? this.FirstOrDefault(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        public GridColumn ColumnByName(string name) => this.FirstOrDefault(c => c.Name == name);
        public GridColumn AddField(string fieldName) { var c = new GridColumn { FieldName = fieldName }; Add(c); return c; }
        public GridColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.Visible = true; return c; }
        public GridColumn AddVisible(string fieldName, string caption) { var c = AddVisible(fieldName); c.Caption = caption; return c; }
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }
        public GridColumn Add() { var c = new GridColumn(); Add(c); return c; }

        protected override void InsertItem(int index, GridColumn column) { base.InsertItem(index, column); column.View = m_view; m_view.ColumnsChanged(); }
        // a column that leaves the view leaves its sort too
        protected override void RemoveItem(int index) { if (this[index].SortIndex >= 0) this[index].SortOrder = DevExpress.Data.ColumnSortOrder.None; this[index].View = null; base.RemoveItem(index); m_view.ColumnsChanged(); }
        protected override void ClearItems() { if (m_view.SortInfo.Count > 0) m_view.SortInfo.Clear(); foreach (var c in this) c.View = null; base.ClearItems(); m_view.ColumnsChanged(); }
    }
}
