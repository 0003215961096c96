// Stand-in for DevExpress XtraGrid.Views.Layout (not the real library): the card (layout) view; its records are shown as rows.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout.Events;
using DevExpress.XtraGrid.Views.Layout.ViewInfo;

namespace DevExpress.XtraGrid.Views.Layout
{
    public enum LayoutViewMode { SingleRecord, Row, Column, MultiRow, MultiColumn, Carousel }
    public enum LayoutItemDifferenceType { Visibility, Size, Location, Text }

    public class LayoutViewOptionsView : ColumnViewOptionsView
    {
        public LayoutViewMode ViewMode { get; set; }
        public bool ShowCardCaption { get; set; } = true;
        public bool ShowCardExpandButton { get; set; } = true;
        public bool ShowCardLines { get; set; } = true;
        public bool ShowFieldHints { get; set; } = true;
        public bool ShowHeaderPanel { get; set; } = true;
        public bool ShowViewCaption { get; set; }
        public bool AllowHotTrackFields { get; set; } = true;
        public CardArrangeRule CardArrangeRule { get; set; }
        public int CardsAlignment { get; set; }
    }

    public enum CardArrangeRule { Default, AllowPartialCards, ShowWholeCards }

    public class LayoutViewOptionsHeaderPanel
    {
        public bool ShowCarouselModeButton { get; set; } = true;
        public bool ShowColumnModeButton { get; set; } = true;
        public bool ShowCustomizeButton { get; set; } = true;
        public bool ShowMultiColumnModeButton { get; set; } = true;
        public bool ShowMultiRowModeButton { get; set; } = true;
        public bool ShowRowModeButton { get; set; } = true;
        public bool ShowSingleModeButton { get; set; } = true;
        public bool ShowPanButton { get; set; } = true;
        public bool EnableCarouselModeButton { get; set; } = true;
        public bool EnableColumnModeButton { get; set; } = true;
        public bool EnableCustomizeButton { get; set; } = true;
        public bool EnableMultiColumnModeButton { get; set; } = true;
        public bool EnableMultiRowModeButton { get; set; } = true;
        public bool EnableRowModeButton { get; set; } = true;
        public bool EnableSingleModeButton { get; set; } = true;
        public bool EnablePanButton { get; set; } = true;
    }

    public class LayoutViewAppearances
    {
        public AppearanceObject CardCaption { get; } = new AppearanceObject();
        public AppearanceObject FieldCaption { get; } = new AppearanceObject();
        public AppearanceObject FieldValue { get; } = new AppearanceObject();
        public AppearanceObject FieldEditingValue { get; } = new AppearanceObject();
        public AppearanceObject FocusedCardCaption { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject ViewCaption { get; } = new AppearanceObject();
    }

    public enum SortFilterButtonShowMode { Default, AlwaysShowsSortFilterButton, OnMouseHover, Nowhere }

    public class OptionsField
    {
        public SortFilterButtonShowMode SortFilterButtonShowMode { get; set; }
        public bool SortFilterButtonLocation { get; set; }
    }

    /// <summary>The template card of a layout view.</summary>
    public class LayoutViewCard : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public bool TextVisible { get; set; } = true;
        public GroupElementLocation ExpandButtonLocation { get; set; }
        public bool GroupBordersVisible { get; set; } = true;
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>The layout item of one column on a card.</summary>
    public class LayoutViewField
    {
        internal LayoutViewField(LayoutViewColumn column) { Column = column; }
        public LayoutViewColumn Column { get; private set; }
        public string Name { get { return "layoutViewField_" + (Column.Name ?? Column.FieldName); } }
        public string Text { get { return Column.GetCaption(); } }
        public bool TextVisible { get; set; } = true;
        public Size Size { get; set; }
    }

    public class LayoutViewColumn : GridColumn
    {
        public LayoutViewColumn() { LayoutViewField = new LayoutViewField(this); }
        public LayoutViewField LayoutViewField { get; private set; }
        public OptionsField OptionsField { get; } = new OptionsField();
    }

    public class LayoutViewColumnCollection
    {
        private readonly GridColumnCollection m_columns;
        internal LayoutViewColumnCollection(GridColumnCollection columns) { m_columns = columns; }
        public LayoutViewColumn this[string fieldName] => m_columns[fieldName] as LayoutViewColumn;
        public LayoutViewColumn this[int index] => m_columns[index] as LayoutViewColumn;
        public int Count => m_columns.Count;
        public LayoutViewColumn ColumnByFieldName(string fieldName) => this[fieldName];
        public void AddRange(GridColumn[] columns) { m_columns.AddRange(columns); }
        public void Add(GridColumn column) { m_columns.Add(column); }
        public void Remove(GridColumn column) { m_columns.Remove(column); }
        public void Clear() { m_columns.Clear(); }
        public System.Collections.Generic.IEnumerator<GridColumn> GetEnumerator() => m_columns.GetEnumerator();
    }

    /// <summary>Records as cards; the rows, focus and events are those of ColumnView.</summary>
    public class LayoutView : ColumnView
    {
        public LayoutView() { }
        public LayoutView(GridControl grid) { GridControl = grid; }

        internal override GridColumn CreateColumn() => new LayoutViewColumn();

        public new LayoutViewColumnCollection Columns => new LayoutViewColumnCollection(base.Columns);
        public LayoutViewOptionsView OptionsView { get; } = new LayoutViewOptionsView();
        public LayoutViewOptionsHeaderPanel OptionsHeaderPanel { get; } = new LayoutViewOptionsHeaderPanel();
        public ColumnViewOptionsCustomization OptionsCustomization { get; } = new ColumnViewOptionsCustomization();
        public LayoutViewAppearances Appearance { get; } = new LayoutViewAppearances();
        public LayoutViewCard TemplateCard { get; set; }
        public string CardCaptionFormat { get; set; }
        public Size CardMinSize { get; set; }
        public bool PanModeActive { get; set; }
        /// <summary>
        /// This stub reads and moves the focused row handle here. In DevExpress this is the visible
        /// index of the first card shown, which need not be the focused one.
        /// </summary>
        public int VisibleRecordIndex { get { return FocusedRowHandle; } set { FocusedRowHandle = value; } }

        /// <summary>
        /// Nothing in this class raises these five events, so handlers attached to them never run
        /// in this stub. DevExpress raises them while it lays out, styles and sorts the cards.
        /// </summary>
        public event LayoutViewCustomRowCellEditEventHandler CustomRowCellEdit;
        public event LayoutViewFieldValueStyleEventHandler CustomFieldValueStyle;
        public event LayoutViewFieldCaptionStyleEventHandler CustomFieldCaptionStyle;
        public event LayoutViewCustomCardLayoutEventHandler CustomCardLayout;
        public event EventHandler EndSorting;
        /// <summary>
        /// This only flips the flag. DevExpress also enters or leaves the mode in which the user
        /// scrolls the cards by dragging them with the mouse.
        /// </summary>
        public void PanModeSwitch() { PanModeActive = !PanModeActive; }

        /// <summary>
        /// This does nothing in this stub, and neither does HideCustomizationForm below. DevExpress
        /// opens the view's customization form here and closes it there.
        /// </summary>
        public void ShowCustomizationForm() { }
        public void HideCustomizationForm() { }

        /// <summary>
        /// The point is tested against the rows and columns of the grid's table, so the result is
        /// only None, Card or FieldValue. DevExpress measures the drawn cards and can also report
        /// card captions, field captions and the other hit areas.
        /// </summary>
        public LayoutViewHitInfo CalcHitInfo(Point point)
        {
            var info = new LayoutViewHitInfo { HitPoint = point };
            var table = GridControl?.Table;
            if (table == null) return info;
            var hit = table.HitTest(point.X, point.Y);
            if (hit.RowIndex >= 0) { info.RowHandle = hit.RowIndex; info.HitTest = LayoutViewHitTest.Card; }
            if (hit.ColumnIndex >= 0 && hit.RowIndex >= 0) { info.Column = table.Columns[hit.ColumnIndex].Tag as GridColumn; info.HitTest = LayoutViewHitTest.FieldValue; }
            return info;
        }
    }
}

namespace DevExpress.XtraGrid.Views.Layout.ViewInfo
{
    public enum LayoutViewHitTest { None, Card, CardCaption, Field, FieldCaption, FieldValue, FieldPopupActionArea }

    public class LayoutViewHitInfo : DevExpress.XtraGrid.Views.Base.ViewInfo.BaseHitInfo
    {
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; internal set; }
        public LayoutViewHitTest HitTest { get; internal set; }
        public bool InCard => RowHandle >= 0;
        public bool InField => Column != null;
        public bool InFieldValue => HitTest == LayoutViewHitTest.FieldValue;
        public bool InCardCaption => HitTest == LayoutViewHitTest.CardCaption;
    }
}

namespace DevExpress.XtraGrid.Views.Layout.Drawing
{
    /// <summary>Drawing of a layout view; the parts import the namespace only.</summary>
    public class LayoutViewPainter { }
}

namespace DevExpress.XtraGrid.Views.Layout.Events
{
    public delegate void LayoutViewCustomRowCellEditEventHandler(object sender, LayoutViewCustomRowCellEditEventArgs e);
    public delegate void LayoutViewFieldValueStyleEventHandler(object sender, LayoutViewFieldValueStyleEventArgs e);
    public delegate void LayoutViewFieldCaptionStyleEventHandler(object sender, LayoutViewFieldCaptionStyleEventArgs e);
    public delegate void LayoutViewCustomCardLayoutEventHandler(object sender, LayoutViewCustomCardLayoutEventArgs e);

    public class LayoutViewCustomRowCellEditEventArgs : CustomRowCellEditEventArgs
    {
        public LayoutViewCustomRowCellEditEventArgs(int rowHandle, GridColumn column, DevExpress.XtraEditors.Repository.RepositoryItem item) : base(rowHandle, column, item) { }
    }

    public class LayoutViewFieldValueStyleEventArgs : EventArgs
    {
        public LayoutViewFieldValueStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance) { RowHandle = rowHandle; Column = column; Appearance = appearance; }
        public int RowHandle { get; private set; }
        public GridColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }

    public class LayoutViewFieldCaptionStyleEventArgs : LayoutViewFieldValueStyleEventArgs
    {
        public LayoutViewFieldCaptionStyleEventArgs(int rowHandle, GridColumn column, AppearanceObject appearance) : base(rowHandle, column, appearance) { }
    }

    public class LayoutViewCardDifferences
    {
        private readonly System.Collections.Generic.List<Tuple<string, LayoutItemDifferenceType, object>> m_items = new System.Collections.Generic.List<Tuple<string, LayoutItemDifferenceType, object>>();
        public void AddItemDifference(string itemName, LayoutItemDifferenceType type, object value) { m_items.Add(Tuple.Create(itemName, type, value)); }
        public int Count => m_items.Count;
    }

    public class LayoutViewCustomCardLayoutEventArgs : EventArgs
    {
        public LayoutViewCustomCardLayoutEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; private set; }
        /// <summary>
        /// Differences added here are only stored and counted, and nothing applies them to a card.
        /// In DevExpress they change the layout of that one card.
        /// </summary>
        public LayoutViewCardDifferences CardDifferences { get; } = new LayoutViewCardDifferences();
    }
}
