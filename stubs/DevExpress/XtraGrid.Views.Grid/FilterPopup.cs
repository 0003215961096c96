// Stand-in for DevExpress XtraGrid.Views.Grid (not the real library): the date filter popup's items and event.
using System;
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum FilterDateType { None, SpecificDate, Today, Yesterday, ThisWeek, LastWeek, ThisMonth, LastMonth, Earlier, Later, Empty, User }

    public delegate void FilterPopupDateEventHandler(object sender, FilterPopupDateEventArgs e);

    public class FilterDateElement
    {
        public FilterDateElement(string caption, string tooltip, DevExpress.Data.Filtering.CriteriaOperator criteria) { Caption = caption; Tooltip = tooltip; Criteria = criteria; }
        public string Caption { get; set; }
        public string Tooltip { get; set; }
        public DevExpress.Data.Filtering.CriteriaOperator Criteria { get; set; }
        public bool Checked { get; set; }
        public FilterDateType FilterType { get; set; }
    }

    public class FilterPopupDateEventArgs : EventArgs
    {
        public FilterPopupDateEventArgs(GridColumn column, List<FilterDateElement> list) { Column = column; List = list; }
        public GridColumn Column { get; private set; }
        public List<FilterDateElement> List { get; private set; }
    }
}

namespace DevExpress.XtraGrid.GridFilterPopup
{
    /// <summary>A column's filter popup; the parts import the namespace only.</summary>
    public class GridFilterPopup { }
}

namespace DevExpress.XtraGrid.EditForm.Helpers
{
    /// <summary>The edit-form helpers; the parts import the namespace only.</summary>
    public class EditFormOwner { }
}

namespace DevExpress.XtraGrid.Views.Tile.ViewInfo
{
    /// <summary>Tile view layout; the parts import the namespace only.</summary>
    public class TileViewInfo { }
}

namespace DevExpress.XtraGrid.Views.Base.Drawing
{
    /// <summary>Drawing state of a view; the parts import the namespace only.</summary>
    public class BaseViewPainter { }
}

namespace DevExpress.XtraGrid.Repository
{
    /// <summary>The grid's repository items; the parts import the namespace only.</summary>
    public class GridRepositoryItems { }
}

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId { None, MenuGroupNewGroupCaption, MenuColumnSortAscending, MenuColumnSortDescending, FindControlFindButton }

    /// <summary>Texts of the grid's own UI; a subclass set as Active changes them.</summary>
    public class GridLocalizer
    {
        private static GridLocalizer s_active = new GridLocalizer();
        public static GridLocalizer Active { get { return s_active; } set { s_active = value ?? new GridLocalizer(); } }
        public virtual string GetLocalizedString(GridStringId id)
        {
            switch (id)
            {
                case GridStringId.MenuGroupNewGroupCaption: return "New Group";
                case GridStringId.MenuColumnSortAscending: return "Sort Ascending";
                case GridStringId.MenuColumnSortDescending: return "Sort Descending";
                case GridStringId.FindControlFindButton: return "Find";
                default: return string.Empty;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Card
{
    /// <summary>A view of cards (one row each); shown as rows here.</summary>
    public class CardView : DevExpress.XtraGrid.Views.Base.ColumnView
    {
        public string CardCaptionFormat { get; set; }
        public int CardWidth { get; set; }
    }
}
