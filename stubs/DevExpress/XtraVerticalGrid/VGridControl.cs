// Stand-in for DevExpress XtraVerticalGrid (not the real library): a vertical grid showing one record's fields as rows, on a WinForms DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
    /// <summary>
    /// Imitates the vertical grid with a two-column DataGridView, with one caption/value line for
    /// each visible row of the focused record. m_lines keeps the same order as the table lines, so
    /// a line index leads back to its row. Rebuild redraws all lines and does nothing while
    /// BeginInit/BeginUpdate counts are open. Edits go through WriteValue to SetCellValue.
    /// </summary>
    public enum LayoutViewStyle { BandsView, SingleRecordView, MultiRecordView }
    public enum HitInfoTypeEnum { None, HeaderCell, ValueCell, Row, Empty, CategoryCell }

    public class VGridAppearances
    {
        public DevExpress.Utils.AppearanceObject HideSelectionRow { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject RowHeaderPanel { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject RecordValue { get; } = new DevExpress.Utils.AppearanceObject();
        public DevExpress.Utils.AppearanceObject Category { get; } = new DevExpress.Utils.AppearanceObject();
    }

    public class VGridViewInfo
    {
        internal VGridViewInfo(VGridAppearances appearance) { PaintAppearance = appearance; }
        public VGridAppearances PaintAppearance { get; private set; }
    }

    public class VGridHitInfo
    {
        public BaseRow Row { get; internal set; }
        public HitInfoTypeEnum HitInfoType { get; internal set; }
        public int RecordIndex { get; internal set; }
    }

    public class VGridRows : Collection<BaseRow>
    {
        private readonly VGridControl m_grid;
        internal VGridRows(VGridControl grid) { m_grid = grid; }
        public void AddRange(BaseRow[] rows) { foreach (var r in rows) Add(r); }
        protected override void InsertItem(int index, BaseRow row) { base.InsertItem(index, row); m_grid?.Rebuild(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); m_grid?.Rebuild(); }
        protected override void ClearItems() { base.ClearItems(); m_grid?.Rebuild(); }
    }

    /// <summary>
    /// Shows record <see cref="FocusedRecord"/> of the data source: one line per editor row (caption,
    /// value), category rows as headings. Edited values are written to the source record.
    /// </summary>
    public class VGridControl : UserControl, ISupportInitialize
    {
        private readonly DataGridView m_table;
        private object m_dataSource;
        private string m_dataMember;
        private int m_init;
        private readonly List<BaseRow> m_lines = new List<BaseRow>();

        public VGridControl()
        {
            Rows = new VGridRows(this);
            m_table = new DataGridView
            {
                Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
                ColumnHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.CellSelect, BackgroundColor = SystemColors.Window,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, BorderStyle = BorderStyle.None
            };
            m_table.Columns.Add(new DataGridViewTextBoxColumn { Name = "Caption", ReadOnly = true, FillWeight = 40 });
            m_table.Columns.Add(new DataGridViewTextBoxColumn { Name = "Value", FillWeight = 60 });
            m_table.CellEndEdit += (s, e) => { if (e.ColumnIndex == 1) WriteValue(e.RowIndex); };
            m_table.CellFormatting += Table_CellFormatting;
            Controls.Add(m_table);
        }

        public VGridRows Rows { get; private set; }
        /// <summary>
        /// LayoutStyle is only stored: this stub always shows one record, whereas DevExpress shows
        /// several records side by side in MultiRecordView.
        /// </summary>
        public LayoutViewStyle LayoutStyle { get; set; }
        public int RowHeaderWidth { get { return (int)m_table.Columns[0].Width; } set { m_table.Columns[0].Visible = value > 0; if (value > 0) m_table.Columns[0].Width = value; } }
        /// <summary>
        /// Setting FocusedRecord does not rebuild here, so the shown values stay until Refresh,
        /// unlike DevExpress, which redraws for the new record.
        /// </summary>
        public int FocusedRecord { get; set; }
        public int RecordCount => List?.Count ?? 0;
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public bool OptionsBehaviorEditable { get; set; } = true;
        public VGridAppearances Appearance { get; } = new VGridAppearances();
        public VGridViewInfo ViewInfo => new VGridViewInfo(Appearance);

        /// <summary>
        /// The handler only gets to change Caption, through CellFormatting: it has no drawing
        /// surface and Handled is ignored, whereas in DevExpress Handled replaces the default
        /// painting.
        /// </summary>
        public event CustomDrawRowHeaderCellEventHandler CustomDrawRowHeaderCell;
        /// <summary>
        /// A plain EventHandler with EventArgs.Empty here, unlike DevExpress, whose arguments carry
        /// the row, record and value.
        /// </summary>
        public event EventHandler CellValueChanged;

        public object DataSource { get { return m_dataSource; } set { m_dataSource = value; DataBind(); } }
        public string DataMember { get { return m_dataMember; } set { m_dataMember = value; DataBind(); } }

        private IList List => m_dataSource == null ? null : ListBindingHelper.GetList(m_dataSource, m_dataMember ?? string.Empty) as IList;

        public void BeginInit() { m_init++; }
        public void EndInit() { if (--m_init <= 0) { m_init = 0; Rebuild(); } }
        public void BeginUpdate() { m_init++; }
        public void EndUpdate() { EndInit(); }

        /// <summary>Binding with no rows makes one editor row per field, as the grid does on binding.</summary>
        private void DataBind()
        {
            if (m_dataSource != null && Rows.Count == 0)
            {
                m_init++;
                foreach (PropertyDescriptor p in ListBindingHelper.GetListItemProperties(List))
                    Rows.Add(new EditorRow(p.Name));
                m_init--;
            }
            Rebuild();
        }

        public BaseRow GetRowByFieldName(string fieldName) => AllRows().FirstOrDefault(r => r.Properties.FieldName == fieldName);
        public BaseRow GetRowByCaption(string caption) => AllRows().FirstOrDefault(r => r.Properties.Caption == caption);

        /// <summary>
        /// Only one level of ChildRows is walked and Expanded is ignored, unlike DevExpress, which
        /// nests rows at any depth and hides the children of collapsed rows.
        /// </summary>
        internal IEnumerable<BaseRow> AllRows()
        {
            foreach (var r in Rows)
            {
                yield return r;
                foreach (var c in r.ChildRows) yield return c;
            }
        }

        public object GetCellValue(BaseRow row, int recordIndex)
        {
            var list = List;
            if (list == null || recordIndex < 0 || recordIndex >= list.Count || string.IsNullOrEmpty(row.Properties.FieldName)) return null;
            var item = list[recordIndex];
            var drv = item as DataRowView;
            if (drv != null) return drv.Row.Table.Columns.Contains(row.Properties.FieldName) ? drv.Row[row.Properties.FieldName] : null;
            return TypeDescriptor.GetProperties(item).Find(row.Properties.FieldName, true)?.GetValue(item);
        }

        public void SetCellValue(BaseRow row, int recordIndex, object value)
        {
            var list = List;
            if (list == null || recordIndex < 0 || recordIndex >= list.Count) return;
            var item = list[recordIndex];
            var drv = item as DataRowView;
            if (drv != null) drv.Row[row.Properties.FieldName] = value ?? DBNull.Value;
            else TypeDescriptor.GetProperties(item).Find(row.Properties.FieldName, true)?.SetValue(item, value);
            CellValueChanged?.Invoke(this, EventArgs.Empty);
        }

        private void WriteValue(int line)
        {
            if (line < 0 || line >= m_lines.Count) return;
            var row = m_lines[line];
            if (row is CategoryRow || row.Properties.ReadOnly) return;
            var text = m_table.Rows[line].Cells[1].Value;
            var old = GetCellValue(row, FocusedRecord);
            object value = text;
            if (old is bool) value = Convert.ToBoolean(text);
            else if (old != null && !(old is DBNull) && text != null) { try { value = Convert.ChangeType(text, old.GetType()); } catch (FormatException) { } }
            SetCellValue(row, FocusedRecord, value);
        }

        private void Table_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex != 0 || e.RowIndex < 0 || e.RowIndex >= m_lines.Count || CustomDrawRowHeaderCell == null) return;
            var args = new CustomDrawRowHeaderCellEventArgs(m_lines[e.RowIndex], Convert.ToString(e.Value));
            CustomDrawRowHeaderCell(this, args);
            e.Value = args.Caption;
        }

        /// <summary>Lays the rows out as caption/value lines.</summary>
        internal void Rebuild()
        {
            if (m_init > 0) return;
            m_table.Rows.Clear();
            m_lines.Clear();
            foreach (var row in AllRows())
            {
                if (!row.Visible) continue;
                m_lines.Add(row);
                int i = m_table.Rows.Add(row.Properties.GetCaption(), row is CategoryRow ? null : GetCellValue(row, FocusedRecord));
                var line = m_table.Rows[i];
                if (row is CategoryRow) { line.DefaultCellStyle.Font = new Font(Font, FontStyle.Bold); line.DefaultCellStyle.BackColor = SystemColors.Control; line.ReadOnly = true; }
                else line.Cells[1].ReadOnly = row.Properties.ReadOnly || !OptionsBehaviorEditable;
            }
        }

        public override void Refresh() { Rebuild(); base.Refresh(); }

        public VGridHitInfo CalcHitInfo(Point point)
        {
            var hit = m_table.HitTest(point.X, point.Y);
            var info = new VGridHitInfo { RecordIndex = FocusedRecord };
            if (hit.RowIndex >= 0 && hit.RowIndex < m_lines.Count)
            {
                info.Row = m_lines[hit.RowIndex];
                info.HitInfoType = info.Row is CategoryRow ? HitInfoTypeEnum.CategoryCell : hit.ColumnIndex == 1 ? HitInfoTypeEnum.ValueCell : HitInfoTypeEnum.HeaderCell;
            }
            else info.HitInfoType = HitInfoTypeEnum.Empty;
            return info;
        }
    }
}

namespace DevExpress.XtraVerticalGrid.Rows
{
    public class RowProperties
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public bool ReadOnly { get; set; }
        public DevExpress.XtraEditors.Repository.RepositoryItem RowEdit { get; set; }
        public object Value { get; set; }
        public string GetCaption() => string.IsNullOrEmpty(Caption) ? FieldName : Caption;
    }

    public class VGridRowsCollection : Collection<BaseRow>
    {
        public void AddRange(BaseRow[] rows) { foreach (var r in rows) Add(r); }
    }

    public abstract class BaseRow
    {
        public RowProperties Properties { get; } = new RowProperties();
        public VGridRowsCollection ChildRows { get; } = new VGridRowsCollection();
        public object Tag { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
        public int Height { get; set; } = -1;
        public bool Expanded { get; set; } = true;
    }

    public class EditorRow : BaseRow
    {
        public EditorRow() { }
        public EditorRow(string fieldName) { Properties.FieldName = fieldName; }
    }

    public class CategoryRow : BaseRow
    {
        public CategoryRow() { }
        public CategoryRow(string caption) { Properties.Caption = caption; }
    }
}

namespace DevExpress.XtraVerticalGrid.Events
{
    public delegate void CustomDrawRowHeaderCellEventHandler(object sender, CustomDrawRowHeaderCellEventArgs e);

    public class CustomDrawRowHeaderCellEventArgs : EventArgs
    {
        public CustomDrawRowHeaderCellEventArgs(BaseRow row, string caption) { Row = row; Caption = caption; }
        public BaseRow Row { get; private set; }
        public string Caption { get; set; }
        public bool Handled { get; set; }
    }
}
