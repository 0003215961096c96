// Stand-in for DevExpress XtraGrid.Views.BandedGrid (not the real library): a grid view whose columns sit under bands (shown as plain columns).
using System.Collections.ObjectModel;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public class BandedGridColumn : GridColumn
    {
        public GridBand OwnerBand { get; internal set; }
        public int ColVIndex { get; set; }
        public bool AutoFillDown { get; set; }
    }

    public class BandedGridColumnCollection : Collection<BandedGridColumn>
    {
        private readonly GridBand m_band;
        internal BandedGridColumnCollection(GridBand band) { m_band = band; }
        protected override void InsertItem(int index, BandedGridColumn column) { base.InsertItem(index, column); column.OwnerBand = m_band; }
    }

    public class OptionsBand
    {
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowPress { get; set; } = true;
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    public class GridBand : System.ComponentModel.Component
    {
        public GridBand() { Columns = new BandedGridColumnCollection(this); }
        public string Caption { get; set; }
        public string Name { get; set; }
        public int VisibleIndex { get; set; }
        public bool Visible { get; set; } = true;
        public int Width { get; set; }
        public int MinWidth { get; set; }
        public object Tag { get; set; }
        public BandedGridColumnCollection Columns { get; private set; }
        public GridBandCollection Children { get; } = new GridBandCollection();
        public OptionsBand OptionsBand { get; } = new OptionsBand();
        public DevExpress.Utils.AppearanceObjectEx AppearanceHeader { get; } = new DevExpress.Utils.AppearanceObjectEx();
    }

    public class GridBandCollection : Collection<GridBand>
    {
        public void AddRange(GridBand[] bands) { foreach (var b in bands) Add(b); }
    }

    public class BandedGridView : GridView
    {
        public BandedGridView() { }
        public BandedGridView(GridControl grid) : base(grid) { }
        internal override GridColumn CreateColumn() => new BandedGridColumn();
        public GridBandCollection Bands { get; } = new GridBandCollection();
    }

    /// <summary>
    /// Adds nothing to BandedGridView in this stub; in DevExpress the advanced banded view lets a
    /// band's columns sit in several rows, placed by RowIndex and ColVIndex.
    /// </summary>
    public class AdvBandedGridView : BandedGridView { }
}
