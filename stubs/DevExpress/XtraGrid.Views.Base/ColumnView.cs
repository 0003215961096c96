// Stand-in for DevExpress XtraGrid.Views.Base (not the real library): views over a grid's rows: row handles, focus, selection, filter, edits and events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>A view of a grid control; ColumnView holds the row logic.</summary>
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl m_grid;

        /// <summary>The grid showing this view; setting it adds the view to the grid's views.</summary>
        public GridControl GridControl
        {
            get { return m_grid; }
            set { m_grid = value; value?.ViewCollection.Add(this); }
        }
        public string Name { get; set; }
        public object Tag { get; set; }
        public string ViewCaption { get; set; }
        public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
        public DevExpress.Utils.DefaultBoolean LayoutVersionFlag { get; set; }
        public string LayoutVersion { get; set; }
        public bool IsDisposing { get; private set; }
        public virtual bool IsFocusedView => GridControl != null && GridControl.FocusedView == this;

        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseWheel;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event KeyPressEventHandler KeyPress;
        public event EventHandler GotFocus;
        public event EventHandler LostFocus;
        public event EventHandler Layout;
        public event DevExpress.Utils.LayoutAllowEventHandler BeforeLoadLayout;

        internal virtual void SetGridControl(GridControl grid) { m_grid = grid; }
        internal virtual void Detach() { }

        public virtual void BeginInit() { }
        public virtual void EndInit() { GridControl?.Bind(); }
        public void Focus() { GridControl?.Table.Focus(); }
        public void Invalidate() { GridControl?.Table.Invalidate(); }
        public void LayoutChanged() { GridControl?.Table.Invalidate(); Layout?.Invoke(this, EventArgs.Empty); }

        internal void RaiseClick(EventArgs e) { Click?.Invoke(this, e); }
        internal void RaiseDoubleClick(EventArgs e) { DoubleClick?.Invoke(this, e); }
        internal void RaiseMouseDown(MouseEventArgs e) { MouseDown?.Invoke(this, DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e)); }
        internal void RaiseMouseUp(MouseEventArgs e) { MouseUp?.Invoke(this, DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e)); }
        internal void RaiseMouseMove(MouseEventArgs e) { MouseMove?.Invoke(this, e); }
        internal void RaiseMouseWheel(MouseEventArgs e) { MouseWheel?.Invoke(this, e); }
        internal void RaiseKeyDown(KeyEventArgs e) { KeyDown?.Invoke(this, e); }
        internal void RaiseKeyUp(KeyEventArgs e) { KeyUp?.Invoke(this, e); }
        internal void RaiseKeyPress(KeyPressEventArgs e) { KeyPress?.Invoke(this, e); }

        /// <summary>Saves column order, widths, visibility and sort as XML.</summary>
        public virtual void SaveLayoutToStream(Stream stream) { }
        public virtual void RestoreLayoutFromStream(Stream stream) { }
        public void SaveLayoutToXml(string path) { using (var s = File.Create(path)) SaveLayoutToStream(s); }
        public void RestoreLayoutFromXml(string path) { using (var s = File.OpenRead(path)) RestoreLayoutFromStream(s); }

        protected override void Dispose(bool disposing) { IsDisposing = true; base.Dispose(disposing); }

        public abstract object GetRow(int rowHandle);
        public abstract DevExpress.XtraEditors.BaseEdit ActiveEditor { get; }
        public abstract bool PostEditor();
        public abstract int DataRowCount { get; }
        public abstract void RefreshData();
        public abstract bool UpdateCurrentRow();
        public abstract void ShowEditor();
    }


    /// <summary>
    /// Rows of the data source under handles 0..RowCount-1 (in the view's sort and filter order);
    /// the focused row, the selection, cell values and edits, all written back to the source.
    /// </summary>
    public enum RowVisibleState { Hidden, Visible, Partially }

    public abstract class ColumnView : BaseView
    {
        public const int InvalidRowHandle = GridControl.InvalidRowHandle;
        private IList m_source;
        private DataView m_dataView;
        private IList m_rows = new object[0];
        private PropertyDescriptorCollection m_properties;
        private int m_focusedRowHandle = InvalidRowHandle;
        private GridColumn m_focusedColumn;
        private readonly SortedSet<int> m_selected = new SortedSet<int>();
        private string m_filter = string.Empty;
        private bool m_filterEnabled = true;
        private int m_updateCount, m_syncing;
        private bool m_postingCell;
        // the focused record when the filter or sort changed (its values): the rows it gives focus it again
        private string m_followed;
        private readonly Dictionary<int, Dictionary<GridColumn, string>> m_columnErrors = new Dictionary<int, Dictionary<GridColumn, string>>();

        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
            SortInfo = new GridColumnSortInfoCollection(this);
            OptionsSelection.Changed = Invalidate;
        }

        public GridColumnCollection Columns { get; private set; }
        public GridColumnSortInfoCollection SortInfo { get; private set; }
        public ColumnViewOptionsBehavior OptionsBehavior { get; } = new ColumnViewOptionsBehavior();
        public ColumnViewOptionsSelection OptionsSelection { get; } = new ColumnViewOptionsSelection();
        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
        public ColumnViewOptionsLayout OptionsLayout { get; } = new ColumnViewOptionsLayout();
        public ColumnViewOptionsPrint OptionsPrint { get; } = new ColumnViewOptionsPrint();
        public ColumnViewOptionsFind OptionsFind { get; } = new ColumnViewOptionsFind();
        private DevExpress.XtraEditors.BaseEdit m_activeEditor;
        /// <summary>The editor open in the focused cell, made from its column's repository item; null while no cell is edited.</summary>
        public override DevExpress.XtraEditors.BaseEdit ActiveEditor => m_activeEditor;
        public object EditingValue { get; set; }
        public bool IsEditing => GridControl != null && GridControl.Table.IsCurrentCellInEditMode;

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event EventHandler SelectionChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CellValueChangedEventHandler CellValueChanging;
        public event ValidateRowEventHandler ValidateRow;
        public event InvalidRowExceptionEventHandler InvalidRowException;
        public event RowObjectEventHandler RowUpdated;
        public event RowAllowEventHandler BeforeLeaveRow;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor;
        public event EventHandler HiddenEditor;
        public event EventHandler ColumnFilterChanged;
        public event EventHandler DataSourceChanged;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler InitNewRow;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;

        // ---- rows

        /// <summary>
        /// Takes the grid's list: a DataTable/DataView gets a private DataView for sorting and filtering.
        /// A new list focuses its first row; a refresh (<paramref name="keepFocus"/>) keeps the focused
        /// row (after a filter or sort change, its record), or the last one if fewer remain.
        /// </summary>
        internal void Attach(IList source, bool keepFocus = false)
        {
            m_source = source;
            m_dataView = null;
            var dv = source as DataView;
            if (dv != null)
            {
                m_dataView = new DataView(dv.Table, dv.RowFilter, dv.Sort, dv.RowStateFilter);
                m_dataView.AllowNew = dv.AllowNew;
                m_rows = m_dataView;
            }
            else
            {
                m_rows = source ?? new object[0];
            }
            m_properties = source == null ? new PropertyDescriptorCollection(null) : ListBindingHelper.GetListItemProperties(source);
            if (Columns.Count == 0 && source != null) PopulateColumns();
            ApplyFilterAndSort();
            m_selected.Clear();
            BuildTable();
            int prev = m_focusedRowHandle;
            m_focusedRowHandle = InvalidRowHandle;
            if (!keepFocus) m_followed = null;
            SetFocusedRow(RowCount == 0 ? InvalidRowHandle : keepFocus ? Followed(Math.Min(Math.Max(prev, 0), RowCount - 1)) : 0, prev, true);
            DataSourceChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The view stops showing on the table (another view becomes the main one): its handlers leave the table too.</summary>
        internal override void Detach() { var grid = GridControl; if (grid != null) { Unhook(grid.Table); grid.Table.DataSource = null; grid.Table.Columns.Clear(); } }

        public object DataSource => m_source;
        public int RowCount => m_rows.Count;
        public override int DataRowCount => m_rows.Count;
        public int SelectedRowsCount => GetSelectedRows().Length;

        public bool IsValidRowHandle(int rowHandle) { rowHandle = Index(rowHandle); return rowHandle >= 0 && rowHandle < m_rows.Count; }
        public bool IsDataRow(int rowHandle) => IsValidRowHandle(rowHandle);
        public bool IsGroupRow(int rowHandle) => false;
        public bool IsNewItemRow(int rowHandle) => rowHandle == GridControl.NewItemRowHandle && IsPendingNew(m_focusedRowHandle);

        /// <summary>
        /// A row AddNewRow added and nothing has committed yet has DevExpress's new-row handle
        /// (GridControl.NewItemRowHandle) while it is focused; its place in the rows is its index.
        /// </summary>
        private bool IsPendingNew(int index) => index >= 0 && index < m_rows.Count && m_rows[index] is DataRowView drv && drv.IsNew;
        private int Index(int rowHandle) => rowHandle == GridControl.NewItemRowHandle && IsPendingNew(m_focusedRowHandle) ? m_focusedRowHandle : rowHandle;
        public bool IsFirstRow => m_focusedRowHandle == 0;
        public bool IsLastRow => m_focusedRowHandle == m_rows.Count - 1;
        public RowVisibleState IsRowVisible(int rowHandle) => IsValidRowHandle(rowHandle) ? RowVisibleState.Visible : RowVisibleState.Hidden;
        public int GetVisibleIndex(int rowHandle) => IsValidRowHandle(rowHandle) ? rowHandle : -1;
        public int GetVisibleRowHandle(int visibleIndex) => IsValidRowHandle(visibleIndex) ? visibleIndex : InvalidRowHandle;
        public int GetNextVisibleRow(int visibleIndex) => visibleIndex + 1 < m_rows.Count ? visibleIndex + 1 : InvalidRowHandle;

        public override object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? m_rows[Index(rowHandle)] : null;
        public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row;
        public object GetFocusedRow() => GetRow(m_focusedRowHandle);
        public DataRow GetFocusedDataRow() => GetDataRow(m_focusedRowHandle);

        /// <summary>Index of a row in the data source list (the grid's DataSource), -1 if none.</summary>
        public int GetDataSourceRowIndex(int rowHandle)
        {
            var row = GetRow(rowHandle);
            if (row == null || m_source == null) return -1;
            if (m_dataView == null) return rowHandle;
            var dataRow = ((DataRowView)row).Row;
            for (int i = 0; i < m_source.Count; i++) if (((DataRowView)m_source[i]).Row == dataRow) return i;
            return -1;
        }

        public int ViewRowHandleToDataSourceIndex(int rowHandle) => GetDataSourceRowIndex(rowHandle);
        public int GetFocusedDataSourceRowIndex() => GetDataSourceRowIndex(m_focusedRowHandle);

        /// <summary>Row handle of the data source row at <paramref name="dataSourceIndex"/>, or InvalidRowHandle.</summary>
        public int GetRowHandle(int dataSourceIndex)
        {
            if (m_source == null || dataSourceIndex < 0 || dataSourceIndex >= m_source.Count) return InvalidRowHandle;
            if (m_dataView == null) return dataSourceIndex;
            var dataRow = ((DataRowView)m_source[dataSourceIndex]).Row;
            for (int i = 0; i < m_rows.Count; i++) if (((DataRowView)m_rows[i]).Row == dataRow) return i;
            return InvalidRowHandle;
        }

        private PropertyDescriptor Property(string fieldName) => fieldName == null || m_properties == null ? null : m_properties.Find(fieldName, true);

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            var row = GetRow(rowHandle);
            if (row == null) return null;
            var drv = row as DataRowView;
            if (drv != null) return drv.Row.Table.Columns.Contains(fieldName) ? drv.Row[fieldName] : null;
            return Property(fieldName)?.GetValue(row);
        }

        public object GetRowCellValue(int rowHandle, GridColumn column) => column == null ? null : GetRowCellValue(rowHandle, column.FieldName);
        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(m_focusedRowHandle, fieldName);
        public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(m_focusedRowHandle, column);
        public object GetFocusedValue() => GetRowCellValue(m_focusedRowHandle, FocusedColumn);

        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            if (column == null) return string.Empty;
            var value = GetRowCellValue(rowHandle, column);
            // an empty cell's text comes from its editor too (a combo's CustomDisplayText may show "None")
            string text = column.DisplayFormat != null && !column.DisplayFormat.IsEmpty ? column.DisplayFormat.GetDisplayText(value)
                : column.ColumnEdit != null ? column.ColumnEdit.GetDisplayText(value) : Convert.ToString(value);
            if (CustomColumnDisplayText != null)
            {
                var e = new CustomColumnDisplayTextEventArgs(column, value, text, GetDataSourceRowIndex(rowHandle));
                CustomColumnDisplayText(this, e);
                text = e.DisplayText;
            }
            return text;
        }

        public string GetRowCellDisplayText(int rowHandle, string fieldName) => GetRowCellDisplayText(rowHandle, Columns[fieldName] ?? new GridColumn { FieldName = fieldName });
        public string GetFocusedRowCellDisplayText(GridColumn column) => GetRowCellDisplayText(m_focusedRowHandle, column);
        public string GetFocusedRowCellDisplayText(string fieldName) => GetRowCellDisplayText(m_focusedRowHandle, fieldName);
        public string GetFocusedDisplayText() => GetRowCellDisplayText(m_focusedRowHandle, FocusedColumn);

        /// <summary>Writes a cell to the source row and raises CellValueChanged.</summary>
        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            var row = GetRow(rowHandle);
            if (row == null) return;
            var column = Columns[fieldName];
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
            var drv = row as DataRowView;
            if (drv != null) drv.Row[fieldName] = value ?? DBNull.Value;
            else Property(fieldName)?.SetValue(row, value);
            if (Index(rowHandle) < (GridControl?.Table.RowCount ?? 0)) GridControl.Table.InvalidateRow(Index(rowHandle));
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, value));
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value) { if (column != null) SetRowCellValue(rowHandle, column.FieldName, value); }
        public void SetFocusedRowCellValue(string fieldName, object value) { SetRowCellValue(m_focusedRowHandle, fieldName, value); }
        public void SetFocusedRowCellValue(GridColumn column, object value) { SetRowCellValue(m_focusedRowHandle, column, value); }
        public void SetFocusedValue(object value) { SetRowCellValue(m_focusedRowHandle, FocusedColumn, value); }
        public void SetFocusedRowModified() { }

        // ---- focus

        public int FocusedRowHandle
        {
            get { return IsPendingNew(m_focusedRowHandle) ? GridControl.NewItemRowHandle : m_focusedRowHandle; }
            set
            {
                if (IsNewItemRow(value)) return;
                // Focus moving off a row added by AddNewRow commits it first, as the grid does.
                if (IsPendingNew(m_focusedRowHandle) && !UpdateCurrentRow()) return;
                SetFocusedRow(IsValidRowHandle(value) ? value : (m_rows.Count > 0 && value >= m_rows.Count ? m_rows.Count - 1 : InvalidRowHandle), m_focusedRowHandle, false);
            }
        }

        /// <summary>Moves the focus; BeforeLeaveRow may refuse; FocusedRowChanged reports a change.</summary>
        private void SetFocusedRow(int handle, int prev, bool force)
        {
            if (!force) m_followed = null;
            if (handle == m_focusedRowHandle && !force) return;
            if (BeforeLeaveRow != null && IsValidRowHandle(m_focusedRowHandle) && handle != m_focusedRowHandle)
            {
                var allow = new RowAllowEventArgs(m_focusedRowHandle, true);
                BeforeLeaveRow(this, allow);
                if (!allow.Allow) return;
            }
            m_focusedRowHandle = handle;
            if (!OptionsSelection.MultiSelect || m_selected.Count <= 1)
            {
                m_selected.Clear();
                if (IsValidRowHandle(handle)) m_selected.Add(handle);
            }
            SyncTableFocus();
            if (prev != handle || force) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, handle));
        }

        public GridColumn FocusedColumn
        {
            get { return m_focusedColumn ?? Columns.FirstOrDefault(c => c.Visible); }
            set
            {
                if (m_focusedColumn == value) return;
                var prev = m_focusedColumn;
                m_focusedColumn = value;
                FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(prev, value));
            }
        }

        public void MoveFirst() { FocusedRowHandle = 0; }
        public void MoveLast() { FocusedRowHandle = m_rows.Count - 1; }
        public void MoveLastVisible() { MoveLast(); }
        public void MoveNext() { if (m_focusedRowHandle + 1 < m_rows.Count) FocusedRowHandle = m_focusedRowHandle + 1; }
        public void MovePrev() { if (m_focusedRowHandle > 0) FocusedRowHandle = m_focusedRowHandle - 1; }
        public void MoveBy(int delta) { FocusedRowHandle = Math.Max(0, Math.Min(m_rows.Count - 1, m_focusedRowHandle + delta)); }
        public void MakeRowVisible(int rowHandle) { MakeRowVisible(rowHandle, false); }
        public void MakeRowVisible(int rowHandle, bool invalidate)
        {
            var table = GridControl?.Table;
            if (table != null && rowHandle >= 0 && rowHandle < table.RowCount) table.FirstDisplayedScrollingRowIndex = rowHandle;
        }

        /// <summary>First row whose text in <paramref name="column"/> equals <paramref name="text"/>.</summary>
        public int LocateByDisplayText(int startRowHandle, GridColumn column, string text)
        {
            for (int i = Math.Max(0, startRowHandle); i < m_rows.Count; i++) if (GetRowCellDisplayText(i, column) == text) return i;
            return InvalidRowHandle;
        }

        public int LocateByValue(string fieldName, object value)
        {
            for (int i = 0; i < m_rows.Count; i++) if (Equals(GetRowCellValue(i, fieldName), value)) return i;
            return InvalidRowHandle;
        }

        // ---- selection

        public int[] GetSelectedRows() => m_selected.Where(IsValidRowHandle).ToArray();
        public bool IsRowSelected(int rowHandle) => m_selected.Contains(rowHandle);

        public void SelectRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle)) return;
            if (!OptionsSelection.MultiSelect) m_selected.Clear();
            if (m_selected.Add(rowHandle) || !OptionsSelection.MultiSelect) { SyncTableSelection(); SelectionChanged?.Invoke(this, EventArgs.Empty); }
        }

        public void UnselectRow(int rowHandle) { if (m_selected.Remove(rowHandle)) { SyncTableSelection(); SelectionChanged?.Invoke(this, EventArgs.Empty); } }
        public void ClearSelection() { if (m_selected.Count == 0) return; m_selected.Clear(); SyncTableSelection(); SelectionChanged?.Invoke(this, EventArgs.Empty); }
        public void SelectAll() { if (!OptionsSelection.MultiSelect) return; for (int i = 0; i < m_rows.Count; i++) m_selected.Add(i); SyncTableSelection(); SelectionChanged?.Invoke(this, EventArgs.Empty); }
        public void SelectRange(int start, int end) { for (int i = Math.Min(start, end); i <= Math.Max(start, end); i++) if (IsValidRowHandle(i)) m_selected.Add(i); SyncTableSelection(); SelectionChanged?.Invoke(this, EventArgs.Empty); }

        // ---- editing rows

        public void DeleteRow(int rowHandle)
        {
            var row = GetRow(rowHandle);
            if (row == null) return;
            int prev = m_focusedRowHandle;
            var drv = row as DataRowView;
            if (drv != null) drv.Delete();
            else if (!m_rows.IsFixedSize) m_rows.RemoveAt(rowHandle);
            AfterRowsChanged(prev);
        }

        public void DeleteSelectedRows() { foreach (var h in GetSelectedRows().OrderByDescending(h => h)) DeleteRow(h); }

        /// <summary>Adds a row to the source, focuses it and raises InitNewRow.</summary>
        public void AddNewRow()
        {
            // A row added before and not yet committed is committed first, as the grid does; a refused one stays.
            if (IsPendingNew(m_focusedRowHandle) && !UpdateCurrentRow()) return;
            int prev = m_focusedRowHandle;
            if (m_dataView != null)
            {
                // The new row stays pending (in edit) until UpdateCurrentRow ends its edit, so
                // InitNewRow can fill columns that allow no null first.
                m_dataView.AddNew();
            }
            else if (m_source is IBindingList)
            {
                ((IBindingList)m_source).AddNew();
            }
            AfterRowsChanged(prev);
            SetFocusedRow(m_rows.Count - 1, m_focusedRowHandle, false);
            InitNewRow?.Invoke(this, new DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs(FocusedRowHandle));
        }

        private void AfterRowsChanged(int prev)
        {
            m_selected.Clear();
            BuildTable();
            int handle = m_rows.Count == 0 ? InvalidRowHandle : Math.Min(Math.Max(prev, 0), m_rows.Count - 1);
            m_focusedRowHandle = InvalidRowHandle;
            SetFocusedRow(handle, prev, true);
        }

        /// <summary>Posts the cell being edited, validates the focused row (ValidateRow); an invalid row raises InvalidRowException.</summary>
        public override bool UpdateCurrentRow()
        {
            if (!PostEditor()) return false;
            if (!IsValidRowHandle(m_focusedRowHandle)) return true;
            var row = GetRow(m_focusedRowHandle);
            // the row is validated anew: the errors it keeps are those its validation sets
            ClearColumnErrors();
            var e = new ValidateRowEventArgs(m_focusedRowHandle, row);
            ValidateRow?.Invoke(this, e);
            if (!e.Valid)
            {
                var ex = new InvalidRowExceptionEventArgs(m_focusedRowHandle, row, e.ErrorText, null);
                InvalidRowException?.Invoke(this, ex);
                return GiveUpInvalidRow(ex);
            }
            // RowUpdated tells of a row whose pending edit was saved; a row with none raises nothing.
            var drv = row as DataRowView;
            bool pending = drv == null || drv.IsEdit || drv.IsNew;
            try
            {
                drv?.EndEdit();
            }
            catch (Exception err)
            {
                // A row the source refuses (a null or duplicate key) is reported as the grid does:
                // InvalidRowException with the source's message; the row stays in edit.
                var ex = new InvalidRowExceptionEventArgs(m_focusedRowHandle, row, err.Message, err);
                InvalidRowException?.Invoke(this, ex);
                if (GiveUpInvalidRow(ex)) return true;
                if (ex.ExceptionMode == DevExpress.XtraEditors.Controls.ExceptionMode.ThrowException) throw;
                return false;
            }
            if (pending) RowUpdated?.Invoke(this, new RowObjectEventArgs(m_focusedRowHandle, row));
            return true;
        }

        /// <summary>
        /// The message for an invalid row (DisplayError) asks whether to correct the value: Yes keeps the row in edit,
        /// No puts the row's values back (CancelUpdateCurrentRow) and the row is given up.
        /// </summary>
        private bool GiveUpInvalidRow(InvalidRowExceptionEventArgs ex)
        {
            if (ex.ExceptionMode != DevExpress.XtraEditors.Controls.ExceptionMode.DisplayError
                || MessageBox.Show(ex.ErrorText + Environment.NewLine + Environment.NewLine + "Do you want to correct the value?", ex.WindowCaption ?? "Error", MessageBoxButtons.YesNo) != DialogResult.No) return false;
            CancelUpdateCurrentRow();
            return true;
        }

        /// <summary>Closes the cell's editor without its value and puts the focused row's values back; a new row goes.</summary>
        public void CancelUpdateCurrentRow() { GridControl?.Table.CancelEdit(); (GetFocusedRow() as DataRowView)?.CancelEdit(); RefreshData(); }
        public override bool PostEditor() { var t = GridControl?.Table; return t == null || !t.IsCurrentCellInEditMode || t.EndEdit(); }

        /// <summary>
        /// A cell's typed value as its editor is closed or posted, checked by ValidatingEditor: the value written is
        /// e.Value; a refused one is not written, its editor stays open and the cell shows why (Table_DataError).
        /// </summary>
        internal object ValidateEditorValue(object value)
        {
            if (ValidatingEditor == null) return value;
            var e = new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs(value);
            ValidatingEditor(this, e);
            if (!e.Valid) throw new EditorValueRefusedException(e.ErrorText);
            return e.Value;
        }

        private sealed class EditorValueRefusedException : Exception { public EditorValueRefusedException(string errorText) : base(errorText) { } }

        public void CloseEditor() { PostEditor(); EndActiveEditor(); HiddenEditor?.Invoke(this, EventArgs.Empty); }
        public void HideEditor() { GridControl?.Table.CancelEdit(); EndActiveEditor(); HiddenEditor?.Invoke(this, EventArgs.Empty); }

        public override void ShowEditor()
        {
            var e = new CancelEventArgs();
            ShowingEditor?.Invoke(this, e);
            if (e.Cancel) return;
            // the editor opens in the focused cell: the table's current cell moves to the focused column
            var table = GridControl?.Table;
            var focused = table?.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Tag == FocusedColumn);
            if (focused != null && table.CurrentCell != null && table.CurrentCell.ColumnIndex != focused.Index) table.CurrentCell = table.CurrentCell.OwningRow.Cells[focused.Index];
            table?.BeginEdit(true);
            // a picture cell is not edited in the table: its editor opens here
            if (table?.CurrentCell is DataGridViewImageCell cell) OpenActiveEditor(cell);
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Opens the editor of a cell: one of its column's repository item (a check, picture or text editor for a column without one),
        /// holding the cell's value before the item's events are its own, so opening it changes nothing. A text set on a text cell's
        /// editor is the text in the cell's box, which posting writes.
        /// </summary>
        private void OpenActiveEditor(DataGridViewCell cell)
        {
            EndActiveEditor();
            var column = cell.OwningColumn.Tag as GridColumn;
            var item = column?.ColumnEdit ?? (cell is DataGridViewCheckBoxCell ? new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit()
                : cell is DataGridViewImageCell ? new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit() : (DevExpress.XtraEditors.Repository.RepositoryItem)new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit());
            m_activeEditor = ((DevExpress.XtraEditors.Repository.RepositoryItem)Activator.CreateInstance(item.GetType())).CreateEditor();
            m_activeEditor.EditValue = GetRowCellValue(cell.RowIndex, column);
            m_activeEditor.Properties.Assign(item);
            m_activeEditor.Properties.OnPropertiesChanged();
            if (cell is EditTextCell) m_activeEditor.EditValueChanging += (s, a) => { if (!a.Cancel && GridControl?.Table.EditingControl is TextBox box) box.Text = Convert.ToString(a.NewValue); };
        }

        /// <summary>The cell's editor closed (its value written or dropped, or the focus moved on).</summary>
        internal void EndActiveEditor() { m_activeEditor?.Dispose(); m_activeEditor = null; }

        public void SetColumnError(GridColumn column, string errorText)
        {
            Dictionary<GridColumn, string> errors;
            if (!m_columnErrors.TryGetValue(m_focusedRowHandle, out errors)) m_columnErrors[m_focusedRowHandle] = errors = new Dictionary<GridColumn, string>();
            if (string.IsNullOrEmpty(errorText)) errors.Remove(column ?? new GridColumn()); else errors[column ?? new GridColumn()] = errorText;
            ShowColumnErrors(m_focusedRowHandle);
        }

        /// <summary>A row's cells show the errors set on it, as the grid marks them: the table draws a cell's ErrorText as an error icon whose tip gives the text.</summary>
        internal void ShowColumnErrors(int rowHandle)
        {
            var t = GridControl?.Table;
            if (t == null || GridControl.MainView != this || rowHandle < 0 || rowHandle >= t.RowCount) return;
            Dictionary<GridColumn, string> errors; string text;
            m_columnErrors.TryGetValue(rowHandle, out errors);
            foreach (DataGridViewCell cell in t.Rows[rowHandle].Cells)
                cell.ErrorText = errors != null && cell.OwningColumn.Tag is GridColumn column && errors.TryGetValue(column, out text) ? text : string.Empty;
            // Mono's table repaints no cell for a changed ErrorText
            t.InvalidateRow(rowHandle);
        }

        /// <summary>Mono's table hides an error icon's tip only when the mouse moves within a cell that shows an error; leaving a cell hides it here.</summary>
        private static readonly MethodInfo s_hideErrorTip = typeof(DataGridView).GetMethod("MouseLeftErrorIcon", BindingFlags.Instance | BindingFlags.NonPublic);
        private void Table_CellMouseLeave(object sender, DataGridViewCellEventArgs e) { s_hideErrorTip?.Invoke(sender, new object[] { null }); }

        public bool HasColumnErrors
        {
            get { Dictionary<GridColumn, string> e; return m_columnErrors.TryGetValue(m_focusedRowHandle, out e) && e.Count > 0; }
        }

        public string GetColumnError(GridColumn column)
        {
            Dictionary<GridColumn, string> e; string text;
            return m_columnErrors.TryGetValue(m_focusedRowHandle, out e) && e.TryGetValue(column ?? new GridColumn(), out text) ? text : string.Empty;
        }

        public void ClearColumnErrors() { m_columnErrors.Remove(m_focusedRowHandle); ShowColumnErrors(m_focusedRowHandle); }

        // ---- refresh, filter, sort

        public void BeginUpdate() { m_updateCount++; }
        public void EndUpdate() { if (--m_updateCount <= 0) { m_updateCount = 0; BuildTable(); } }
        public void BeginDataUpdate() { BeginUpdate(); }
        public void EndDataUpdate() { EndUpdate(); RefreshData(); }
        public void BeginSort() { BeginUpdate(); }
        public void EndSort() { EndUpdate(); ApplyFilterAndSort(); }
        public void BeginGrouping() { BeginUpdate(); }
        public void EndGrouping() { EndUpdate(); }
        public void EndSorting() { EndSort(); }
        public void CancelUpdate() { m_updateCount = 0; }

        /// <summary>Re-reads the source (rows added or removed there) keeping the focused handle where it can.</summary>
        public override void RefreshData()
        {
            int prev = m_focusedRowHandle;
            // a list read anew is read through its own fields (a view populated from another source kept that source's)
            if (m_dataView == null && GridControl != null) { m_rows = GridControl.ResolveList() ?? m_rows; m_properties = ListBindingHelper.GetListItemProperties(m_rows); }
            ApplyFilterAndSort();
            GridControl?.Table.Refresh();
            if (!IsValidRowHandle(prev)) { m_focusedRowHandle = InvalidRowHandle; SetFocusedRow(m_rows.Count > 0 ? Math.Min(Math.Max(prev, 0), m_rows.Count - 1) : InvalidRowHandle, prev, true); }
        }

        public void RefreshRow(int rowHandle) { var t = GridControl?.Table; if (t != null && rowHandle >= 0 && rowHandle < t.RowCount) t.InvalidateRow(rowHandle); }
        public void RefreshRowCell(int rowHandle, GridColumn column) { RefreshRow(rowHandle); }

        public string ActiveFilterString
        {
            get { return m_filter; }
            set { m_filter = value ?? string.Empty; ApplyFilterAndSort(true); ColumnFilterChanged?.Invoke(this, EventArgs.Empty); }
        }

        public bool ActiveFilterEnabled
        {
            get { return m_filterEnabled; }
            set { m_filterEnabled = value; ApplyFilterAndSort(true); ColumnFilterChanged?.Invoke(this, EventArgs.Empty); }
        }

        public DevExpress.Data.Filtering.CriteriaOperator ActiveFilterCriteria
        {
            get { return string.IsNullOrEmpty(m_filter) ? null : DevExpress.Data.Filtering.CriteriaOperator.Parse(m_filter); }
            set { ActiveFilterString = ReferenceEquals(value, null) ? string.Empty : value.ToString(); }
        }

        public ViewFilter ActiveFilter => new ViewFilter(this);
        public void ShowFilterEditor(GridColumn column) { }
        public void ClearColumnsFilter() { foreach (var c in Columns) c.FilterInfo = new ColumnFilterInfo(); ActiveFilterString = string.Empty; }

        internal void ColumnFiltersChanged() { ApplyFilterAndSort(true); ColumnFilterChanged?.Invoke(this, EventArgs.Empty); }
        /// <summary>Raised before the rows are sorted anew.</summary>
        public event EventHandler StartSorting;
        internal void SortChanged() { StartSorting?.Invoke(this, EventArgs.Empty); ApplyFilterAndSort(true); }

        /// <summary>The filter as a DataView row filter: the active filter and each column's filter, joined by AND.</summary>
        internal string RowFilterExpression()
        {
            var parts = new List<string>();
            if (m_filterEnabled && !string.IsNullOrEmpty(m_filter)) parts.Add(ToDataViewFilter(m_filter));
            foreach (var c in Columns) if (c.FilterInfo != null && !string.IsNullOrEmpty(c.FilterInfo.FilterString)) parts.Add(ToDataViewFilter(c.FilterInfo.FilterString));
            return string.Join(" AND ", parts.Select(p => "(" + p + ")"));
        }

        /// <summary>Turns the criteria functions DataView lacks (Contains, StartsWith, EndsWith, IsNull) into its syntax.</summary>
        internal static string ToDataViewFilter(string criteria)
        {
            string s = criteria;
            s = Regex.Replace(s, @"Contains\(\s*(\[[^\]]+\])\s*,\s*'((?:[^']|'')*)'\s*\)", "$1 LIKE '%$2%'", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"StartsWith\(\s*(\[[^\]]+\])\s*,\s*'((?:[^']|'')*)'\s*\)", "$1 LIKE '$2%'", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"EndsWith\(\s*(\[[^\]]+\])\s*,\s*'((?:[^']|'')*)'\s*\)", "$1 LIKE '%$2'", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"IsNullOrEmpty\(\s*(\[[^\]]+\])\s*\)", "($1 IS NULL OR $1 = '')", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"IsNull\(\s*(\[[^\]]+\])\s*\)", "$1 IS NULL", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"\bIs\s+Null\b", "IS NULL", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"(?<![<>!])==", "=");
            s = s.Replace("!=", "<>").Replace("&&", " AND ").Replace("||", " OR ");
            return s;
        }

        /// <summary>
        /// Filters and sorts the rows. When <paramref name="follow"/> (the filter or sort changed), the
        /// focus follows the focused record: here for a DataView, else when the owner gives the rows anew.
        /// </summary>
        private void ApplyFilterAndSort(bool follow = false)
        {
            if (follow) m_followed = RecordText(m_focusedRowHandle);
            if (m_dataView == null) return;
            var sort = string.Join(", ", SortInfo.Select(s => "[" + s.Column.FieldName + "]" + (s.SortOrder == DevExpress.Data.ColumnSortOrder.Descending ? " DESC" : "")));
            try
            {
                m_dataView.RowFilter = RowFilterExpression();
            }
            catch (Exception ex) when (ex is EvaluateException || ex is SyntaxErrorException)
            {
                // a criteria DataView cannot read leaves the rows unfiltered, as an unknown filter
                m_dataView.RowFilter = string.Empty;
            }
            if (sort.Length > 0) m_dataView.Sort = sort;
            int focus = Followed(Math.Min(m_focusedRowHandle, m_rows.Count - 1));
            if (focus != m_focusedRowHandle) { int prev = m_focusedRowHandle; m_focusedRowHandle = InvalidRowHandle; SetFocusedRow(m_rows.Count > 0 ? focus : InvalidRowHandle, prev, true); }
        }

        /// <summary>The values of a shown row's fields (pictures left out), that tell its record.</summary>
        private string RecordText(int rowHandle) => IsValidRowHandle(rowHandle) && GridControl?.MainView == this ? string.Join("\u0001", ListBindingHelper.GetListItemProperties(m_rows).Cast<PropertyDescriptor>()
            .Where(p => p.PropertyType != typeof(byte[]) && !typeof(Image).IsAssignableFrom(p.PropertyType)).Select(p => Convert.ToString(p.GetValue(m_rows[rowHandle])))) : null;

        /// <summary>The row of the record followed (once), else <paramref name="fallback"/>.</summary>
        private int Followed(int fallback)
        {
            string text = m_followed;
            m_followed = null;
            return text == null ? fallback : Enumerable.Range(0, m_rows.Count).Where(r => RecordText(r) == text).DefaultIfEmpty(fallback).First();
        }

        public void PopulateColumns() { PopulateColumns(m_properties); }

        /// <summary>One visible column per field of <paramref name="dataSource"/> (a table, view or list).</summary>
        public void PopulateColumns(object dataSource)
        {
            var list = dataSource as DataTable != null ? ((DataTable)dataSource).DefaultView : dataSource;
            PopulateColumns(list == null ? null : ListBindingHelper.GetListItemProperties(list));
        }

        private void PopulateColumns(PropertyDescriptorCollection properties)
        {
            m_updateCount++;
            try { AddColumns(properties); }
            finally { m_updateCount--; }
            BuildTable();
        }

        private void AddColumns(PropertyDescriptorCollection properties)
        {
            Columns.Clear();
            if (properties == null) return;
            if (m_properties == null || m_properties.Count == 0) m_properties = properties;
            int index = 0;
            foreach (PropertyDescriptor p in properties)
            {
                if (typeof(IList).IsAssignableFrom(p.PropertyType) && p.PropertyType != typeof(byte[])) continue;
                var column = CreateColumn();
                column.FieldName = p.Name;
                column.Caption = p.DisplayName;
                column.Name = "col" + p.Name;
                column.VisibleIndex = index++;
                Columns.Add(column);
            }
        }

        internal virtual GridColumn CreateColumn() => new GridColumn();

        public void BestFitColumns() { GridControl?.Table.AutoResizeColumns(); }
        public GridColumn GetColumnByFieldName(string fieldName) => Columns[fieldName];

        // ---- the DataGridView

        internal void ColumnsChanged() { BuildTable(); }

        /// <summary>Whether the columns share the grid's width.</summary>
        internal virtual bool AutoFillColumns => true;

        /// <summary>Shows the rows on the grid's DataGridView with one column per visible GridColumn.</summary>
        internal void BuildTable()
        {
            var grid = GridControl;
            if (grid == null || grid.MainView != this || m_updateCount > 0) return;
            var table = grid.Table;
            Tuple<object, string, string> edit = null;
            m_syncing++;
            try
            {
                // a cell's editor whose value is refused stays open, its text and error kept, in the table built anew (a layout saved)
                if (table.IsCurrentCellInEditMode && !table.EndEdit()) edit = Tuple.Create(table.CurrentCell.OwningColumn.Tag, table.EditingControl?.Text, table.CurrentCell.ErrorText);
                Unhook(table);
                table.DataSource = null;
                table.Columns.Clear();
                foreach (var c in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
                {
                    var type = Property(c.FieldName)?.PropertyType ?? typeof(string);
                    // bytes and images show as pictures unless the column edits them in a text editor
                    // (an image editor derives from the text editor too)
                    DataGridViewColumn col = type == typeof(bool) ? new DataGridViewCheckBoxColumn { CellTemplate = new EditCheckCell() }
                        : (type == typeof(byte[]) || typeof(Image).IsAssignableFrom(type)) && (!(c.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemTextEdit) || c.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemImageEdit) ? (DataGridViewColumn)new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom }
                        : new DataGridViewTextBoxColumn { CellTemplate = new EditTextCell() };
                    col.DataPropertyName = c.FieldName;
                    col.HeaderText = c.GetCaption();
                    col.Name = c.Name ?? c.FieldName;
                    col.Tag = c;
                    if (c.Width > 0) col.Width = c.Width;
                    col.ReadOnly = !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly;
                    // the editor's MaxLength (Mono's cells take it from their template, not from the column)
                    if (col.CellTemplate is EditTextCell textCell && c.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemTextEdit textEdit && textEdit.MaxLength > 0) textCell.MaxInputLength = textEdit.MaxLength;
                    col.SortMode = c.OptionsColumn.AllowSort != DevExpress.Utils.DefaultBoolean.False ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable;
                    if (c.DisplayFormat != null && !string.IsNullOrEmpty(c.DisplayFormat.FormatString)) col.DefaultCellStyle.Format = c.DisplayFormat.FormatString;
                    table.Columns.Add(col);
                }
                table.AutoSizeColumnsMode = AutoFillColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
                table.ReadOnly = !OptionsBehavior.Editable || OptionsBehavior.ReadOnly;
                table.MultiSelect = OptionsSelection.MultiSelect;
                // A list without change notification keeps its currency manager's position when
                // rows leave it; one past its end (the last row removed) makes the table throw, so
                // the manager reads the list again first.
                var currency = table.BindingContext == null ? null : (CurrencyManager)table.BindingContext[m_rows];
                if (currency != null && currency.Position >= m_rows.Count) currency.Refresh();
                // hooked first: binding can paint (Mono's table hides a scroll bar it no longer
                // needs and updates at once), and cells without a picture need the formatting
                Hook(table);
                table.DataSource = m_rows;
            }
            finally { m_syncing--; }
            SyncTableFocus();
            var cell = edit == null || table.CurrentCell == null ? null : table.CurrentCell.OwningRow.Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.OwningColumn.Tag == edit.Item1) as EditTextCell;
            if (cell == null) return;
            table.CurrentCell = cell;
            table.BeginEdit(false);
            table.EditingControl.Text = edit.Item2;
            ((TextBox)table.EditingControl).Select(edit.Item2.Length, 0);
            cell.ShowEditorError(edit.Item3);
        }

        private void Hook(DataGridView t)
        {
            t.CurrentCellChanged += Table_CurrentCellChanged;
            t.SelectionChanged += Table_SelectionChanged;
            t.CellValueChanged += Table_CellValueChanged;
            t.CellBeginEdit += Table_CellBeginEdit;
            t.RowValidating += Table_RowValidating;
            t.CellMouseClick += Table_CellMouseClick;
            t.DoubleClick += Table_DoubleClick;
            t.Click += Table_Click;
            t.MouseDown += Table_MouseDown;
            t.MouseUp += Table_MouseUp;
            t.KeyDown += Table_KeyDown;
            t.KeyUp += Table_KeyUp;
            t.DataError += Table_DataError;
            t.CellMouseLeave += Table_CellMouseLeave;
            t.ColumnHeaderMouseClick += Table_ColumnHeaderMouseClick;
            t.CellFormatting += Table_CellFormatting;
            t.CellPainting += Table_CellPainting;
            t.ColumnWidthChanged += Table_ColumnWidthChanged;
        }

        private void Unhook(DataGridView t)
        {
            t.CurrentCellChanged -= Table_CurrentCellChanged;
            t.SelectionChanged -= Table_SelectionChanged;
            t.CellValueChanged -= Table_CellValueChanged;
            t.CellBeginEdit -= Table_CellBeginEdit;
            t.RowValidating -= Table_RowValidating;
            t.CellMouseClick -= Table_CellMouseClick;
            t.DoubleClick -= Table_DoubleClick;
            t.Click -= Table_Click;
            t.MouseDown -= Table_MouseDown;
            t.MouseUp -= Table_MouseUp;
            t.KeyDown -= Table_KeyDown;
            t.KeyUp -= Table_KeyUp;
            t.DataError -= Table_DataError;
            t.CellMouseLeave -= Table_CellMouseLeave;
            t.ColumnHeaderMouseClick -= Table_ColumnHeaderMouseClick;
            t.CellFormatting -= Table_CellFormatting;
            t.CellPainting -= Table_CellPainting;
            t.ColumnWidthChanged -= Table_ColumnWidthChanged;
        }

        private void SyncTableFocus()
        {
            var t = GridControl?.Table;
            if (t == null || GridControl.MainView != this || t.RowCount != m_rows.Count || t.ColumnCount == 0) return;
            m_syncing++;
            try
            {
                if (IsValidRowHandle(m_focusedRowHandle))
                {
                    var col = t.CurrentCell?.ColumnIndex ?? t.Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index;
                    if (t.CurrentCell == null || t.CurrentCell.RowIndex != m_focusedRowHandle) t.CurrentCell = t.Rows[m_focusedRowHandle].Cells[col];
                }
                SyncTableSelection();
            }
            catch (InvalidOperationException) { }
            finally { m_syncing--; }
        }

        private void SyncTableSelection()
        {
            var t = GridControl?.Table;
            if (t == null || GridControl.MainView != this || t.RowCount != m_rows.Count) return;
            m_syncing++;
            try { foreach (DataGridViewRow r in t.Rows) r.Selected = m_selected.Contains(r.Index); }
            finally { m_syncing--; }
        }

        private void Table_CurrentCellChanged(object sender, EventArgs e)
        {
            EndActiveEditor();
            if (m_syncing > 0) return;
            var cell = ((DataGridView)sender).CurrentCell;
            if (cell == null) return;
            FocusedColumn = ((DataGridView)sender).Columns[cell.ColumnIndex].Tag as GridColumn;
            if (cell.RowIndex != m_focusedRowHandle) SetFocusedRow(cell.RowIndex, m_focusedRowHandle, false);
        }

        private void Table_SelectionChanged(object sender, EventArgs e)
        {
            if (m_syncing > 0) return;
            m_selected.Clear();
            foreach (DataGridViewRow r in ((DataGridView)sender).SelectedRows) m_selected.Add(r.Index);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Table_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // a value is posted once: Mono commits the still-open editor again when a handler's message box, closed,
            // gives the ribbon the focus
            if (m_syncing > 0 || e.RowIndex < 0 || m_postingCell) return;
            var column = ((DataGridView)sender).Columns[e.ColumnIndex].Tag as GridColumn;
            m_postingCell = true;
            try { CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(e.RowIndex, column, GetRowCellValue(e.RowIndex, column))); }
            finally { m_postingCell = false; }
        }

        private void Table_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            var args = new CancelEventArgs();
            ShowingEditor?.Invoke(this, args);
            e.Cancel = args.Cancel;
            var table = (DataGridView)sender;
            if (!args.Cancel) { OpenActiveEditor(table.Rows[e.RowIndex].Cells[e.ColumnIndex]); ShownEditor?.Invoke(this, EventArgs.Empty); }
            var column = table.Columns[e.ColumnIndex].Tag as GridColumn;
            if (!e.Cancel && column?.ColumnEdit is DevExpress.XtraEditors.Repository.RepositoryItemComboBox)
            {
                // A list cell is edited in its repository's combo box, dropped down over the cell.
                e.Cancel = true;
                ShowListEditor(table, column, e.RowIndex, e.ColumnIndex);
            }
        }

        /// <summary>
        /// The in-place editor of a list cell: the column's repository combo box (its items and
        /// events) over the cell, its list open. A picked value goes to the cell where the cell
        /// holds that type; the editor goes when it loses the focus.
        /// </summary>
        private void ShowListEditor(DataGridView table, GridColumn column, int rowIndex, int columnIndex)
        {
            var editor = (DevExpress.XtraEditors.ComboBoxEdit)column.ColumnEdit.CreateEditor();
            int handle = FocusedRowHandle;
            Type type = Property(column.FieldName)?.PropertyType ?? typeof(string);
            editor.EditValueChanged += (s, a) =>
            {
                object value = type == typeof(string) ? editor.Text : editor.EditValue;
                if (value != null && type.IsInstanceOfType(value) && !Equals(GetRowCellValue(handle, column.FieldName), value))
                    SetRowCellValue(handle, column.FieldName, value);
            };
            editor.Leave += (s, a) => editor.BeginInvoke((Action)editor.Dispose);
            editor.Bounds = table.GetCellDisplayRectangle(columnIndex, rowIndex, false);
            table.Controls.Add(editor);
            editor.Focus();
            editor.ShowPopup();
        }

        private void Table_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (m_syncing > 0 || ValidateRow == null || e.RowIndex != m_focusedRowHandle || !IsValidRowHandle(e.RowIndex)) return;
            // The row left is posted as UpdateCurrentRow posts it when its values changed; Mono's table may have
            // ended its edit already, so it is put in edit again. A refused row keeps the focus.
            var drv = GetRow(e.RowIndex) as DataRowView;
            if (drv != null && !drv.IsNew && drv.Row.RowState == DataRowState.Unchanged && !(drv.Row.HasVersion(DataRowVersion.Proposed)
                && drv.Row.Table.Columns.Cast<DataColumn>().Any(c => !Equals(drv.Row[c, DataRowVersion.Proposed], drv.Row[c, DataRowVersion.Current])))) return;
            if (drv != null && !drv.IsEdit && !drv.IsNew) drv.BeginEdit();
            e.Cancel = !UpdateCurrentRow();
        }

        /// <summary>The blank picture of an image cell that has none (Mono draws a red cross for no image).</summary>
        private static readonly Image NoPicture = new Bitmap(1, 1);

        /// <summary>The picture bytes show: bytes that are no picture show an empty cell, as the image editor shows them.</summary>
        internal static Image Picture(byte[] bytes)
        {
            try { return Image.FromStream(new System.IO.MemoryStream(bytes)); }
            catch (ArgumentException) { return NoPicture; }
        }

        /// <summary>Cells show the view's display text (repository item, format, CustomColumnDisplayText) and row styles.</summary>
        private void Table_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var table = (DataGridView)sender;
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            if (table.Columns[e.ColumnIndex] is DataGridViewImageColumn && (e.Value == null || e.Value == DBNull.Value))
            {
                // a row without a picture shows an empty cell, as does a row the list lost while
                // the view was in an update (rows removed between BeginUpdate and EndUpdate); Mono
                // draws a red cross for no image, so the cell gets a blank one
                e.Value = NoPicture;
                e.FormattingApplied = true;
            }
            else if (table.Columns[e.ColumnIndex] is DataGridViewImageColumn && e.Value is byte[] bytes)
            {
                e.Value = Picture(bytes);
                e.FormattingApplied = true;
            }
            if (!IsValidRowHandle(e.RowIndex)) return;
            var column = table.Columns[e.ColumnIndex].Tag as GridColumn;
            if (column == null) return;
            if (table.Columns[e.ColumnIndex] is DataGridViewTextBoxColumn && (column.ColumnEdit != null || CustomColumnDisplayText != null || !column.DisplayFormat.IsEmpty))
            {
                e.Value = GetRowCellDisplayText(e.RowIndex, column);
                e.FormattingApplied = true;
            }
            StyleCell(e.RowIndex, column, e.CellStyle);
        }

        /// <summary>Without the focused-row highlight the focused row, its indicator too, looks as the others.</summary>
        private void Table_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (OptionsSelection.EnableAppearanceFocusedRow || e.RowIndex != m_focusedRowHandle) return;
            e.CellStyle.SelectionBackColor = e.CellStyle.BackColor;
            e.CellStyle.SelectionForeColor = e.CellStyle.ForeColor;
        }

        internal virtual void StyleCell(int rowHandle, GridColumn column, DataGridViewCellStyle style) { }

        /// <summary>
        /// A typed value the cell can't take (a bad date, text in a number cell) or one ValidatingEditor refused keeps
        /// the editor open; the cell shows why as a column error shows: the refusal's ErrorText, else the invalid-value text.
        /// </summary>
        private void Table_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.ThrowException = false;
            var table = (DataGridView)sender;
            if ((e.Context & DataGridViewDataErrorContexts.Commit) == 0 || e.RowIndex < 0 || e.RowIndex >= table.RowCount) return;
            string text = (e.Exception as EditorValueRefusedException)?.Message;
            (table.Rows[e.RowIndex].Cells[e.ColumnIndex] as EditTextCell)?.ShowEditorError(string.IsNullOrEmpty(text) ? new DevExpress.XtraEditors.Controls.Localizer().GetLocalizedString(DevExpress.XtraEditors.Controls.StringId.InvalidValueText) : text);
        }

        private void Table_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var column = ((DataGridView)sender).Columns[e.ColumnIndex].Tag as GridColumn;
            if (column == null || m_dataView == null || column.OptionsColumn.AllowSort == DevExpress.Utils.DefaultBoolean.False) return;
            // the DataGridView sorted its DataView; keep the view's sort info in step
            var order = column.SortOrder == DevExpress.Data.ColumnSortOrder.Ascending ? DevExpress.Data.ColumnSortOrder.Descending : DevExpress.Data.ColumnSortOrder.Ascending;
            SortInfo.ClearAndAddRange(new[] { new GridColumnSortInfo(column, order) });
        }

        internal virtual void Table_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e) { }

        /// <summary>A column the user resized (fixed-width columns only; filled columns follow the grid's width).</summary>
        private void Table_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            var column = e.Column.Tag as GridColumn;
            if (m_syncing > 0 || column == null || ((DataGridView)sender).AutoSizeColumnsMode != DataGridViewAutoSizeColumnsMode.None) return;
            OnColumnWidthChanged(column);
        }

        internal virtual void OnColumnWidthChanged(GridColumn column) { }
        private void Table_DoubleClick(object sender, EventArgs e) { RaiseDoubleClick(new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0)); }
        private void Table_Click(object sender, EventArgs e) { RaiseClick(e); }
        private void Table_MouseDown(object sender, MouseEventArgs e) { RaiseMouseDown(e); }
        private void Table_MouseUp(object sender, MouseEventArgs e)
        {
            // Mono selects a row whose header is clicked but leaves the current cell: the click moves it to the row,
            // as a click on a cell does (the row left is posted first)
            var t = (DataGridView)sender;
            var hit = t.HitTest(e.X, e.Y);
            if (hit.Type == DataGridViewHitTestType.RowHeader && hit.RowIndex >= 0 && hit.RowIndex != m_focusedRowHandle)
                t.CurrentCell = t.Rows[hit.RowIndex].Cells[t.CurrentCell?.ColumnIndex ?? t.Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index];
            RaiseMouseUp(e);
        }
        private void Table_KeyDown(object sender, KeyEventArgs e) { RaiseKeyDown(e); }
        private void Table_KeyUp(object sender, KeyEventArgs e) { RaiseKeyUp(e); }

        // ---- print and export of the visible columns and rows

        /// <summary>The visible columns' captions and each row's display texts, as exports write them, and the pictures the picture columns show.</summary>
        public DevExpress.XtraPrinting.TableData GetExportData()
        {
            var columns = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            var data = new DevExpress.XtraPrinting.TableData(columns.Select(c => c.GetCaption()).ToArray());
            var pictures = columns.Select(c => GridControl?.Table.Columns.Cast<DataGridViewColumn>().Any(t => t.Tag == c && t is DataGridViewImageColumn) == true).ToList();
            for (int i = 0; i < RowCount; i++)
            {
                data.Rows.Add(columns.Select(c => GetRowCellDisplayText(i, c)).ToArray());
                data.Pictures.Add(columns.Select((c, j) => !pictures[j] ? null : GetRowCellValue(i, c) as Image ?? (GetRowCellValue(i, c) is byte[] bytes ? Picture(bytes) : null)).ToArray());
            }
            return data;
        }

        public void ExportToXls(string path) { DevExpress.XtraPrinting.TableExporter.ExportToXlsx(GetExportData(), path); }
        public void ExportToXlsx(string path) { DevExpress.XtraPrinting.TableExporter.ExportToXlsx(GetExportData(), path); }
        public void ExportToPdf(string path) { DevExpress.XtraPrinting.TableExporter.ExportToPdf(GetExportData(), path); }
        public void ExportToRtf(string path) { DevExpress.XtraPrinting.TableExporter.ExportToRtf(GetExportData(), path); }
        public void ExportToHtml(string path) { DevExpress.XtraPrinting.TableExporter.ExportToHtml(GetExportData(), path); }
        public void ExportToCsv(string path) { DevExpress.XtraPrinting.TableExporter.ExportToCsv(GetExportData(), path, ","); }
        public void ExportToText(string path) { DevExpress.XtraPrinting.TableExporter.ExportToCsv(GetExportData(), path, "\t"); }
        public void ExportToText(string path, DevExpress.XtraPrinting.TextExportOptions options) { DevExpress.XtraPrinting.TableExporter.ExportToCsv(GetExportData(), path, options?.Separator ?? "\t"); }
        public void ExportToXls(string path, DevExpress.XtraPrinting.XlsExportOptions options) { ExportToXls(path); }
        public void ExportToXlsx(string path, DevExpress.XtraPrinting.XlsxExportOptions options) { ExportToXlsx(path); }
        public void ExportToPdf(string path, DevExpress.XtraPrinting.PdfExportOptions options) { ExportToPdf(path); }
        public void ShowPrintPreview() { DevExpress.XtraPrinting.TableExporter.ShowPreview(GetExportData(), ViewCaption); }
        public void Print() { DevExpress.XtraPrinting.TableExporter.Print(GetExportData(), ViewCaption); }
        public void ShowRibbonPrintPreview() { ShowPrintPreview(); }
    }

    /// <summary>
    /// A text cell whose typed text becomes its value through the column's repository item (ParseEditValue, raised by its editor)
    /// and the view's ValidatingEditor.
    /// It is edited in an EditCellBox; below the box it paints the rest of the box's line (the box is only as high as the line).
    /// </summary>
    internal sealed class EditTextCell : DataGridViewTextBoxCell
    {
        // Mono's text cell edits in a box of its own, not in the one the table made of EditType
        private static readonly FieldInfo s_editingControl = typeof(DataGridViewTextBoxCell).GetField("editingControl", BindingFlags.Instance | BindingFlags.NonPublic);

        public override Type EditType => typeof(EditCellBox);

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            s_editingControl?.SetValue(this, DataGridView.EditingControl as EditCellBox);
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            if (IsInEditMode && DataGridView.EditingControl is EditCellBox box)
            {
                var state = graphics.Save();
                DevExpress.XtraEditors.EditBox.PaintLine(box, DataGridView, Rectangle.FromLTRB(box.Left, box.Bottom, box.Right, cellBounds.Bottom - 1), graphics);
                graphics.Restore(state);
            }
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            var column = OwningColumn?.Tag as GridColumn;
            var item = column?.ColumnEdit;
            var value = formattedValue;
            // a text its RegEx or Regular mask refuses is an invalid value (Table_DataError)
            if ((item as DevExpress.XtraEditors.Repository.RepositoryItemTextEdit)?.Mask.Refuses(formattedValue as string ?? string.Empty) == true) throw new FormatException();
            if (item != null)
            {
                using (var editor = item.CreateEditor())
                    value = item.RaiseParseEditValue(editor, formattedValue);
            }
            value = column?.View != null ? column.View.ValidateEditorValue(value) : value;
            if (!ReferenceEquals(value, formattedValue)) return value;
            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }

        /// <summary>
        /// The error of a value refused while the editor stays open: the cell's error icon (its tip the text), drawn
        /// right of the editor, which Mono lays over the whole cell.
        /// </summary>
        internal void ShowEditorError(string text)
        {
            ErrorText = text;
            var editor = DataGridView.EditingControl;
            var icon = GetErrorIconBounds(null, InheritedStyle, RowIndex);
            if (editor != null) editor.Width = Math.Max(0, DataGridView.GetCellDisplayRectangle(ColumnIndex, RowIndex, false).Left + icon.Left - editor.Left);
            DataGridView.InvalidateCell(this);
        }

        /// <summary>
        /// The editor closed (its value written, or Escape): the cell shows its column error again, not the editor's.
        /// An editor that had the focus gives it back to the table (Mono's table loses it with the editor on Escape).
        /// </summary>
        public override void DetachEditingControl()
        {
            var table = DataGridView;
            bool focused = table.EditingControl?.Focused == true;
            base.DetachEditingControl();
            if (focused) table.Focus();
            (OwningColumn?.Tag as GridColumn)?.View?.ShowColumnErrors(RowIndex);
            (OwningColumn?.Tag as GridColumn)?.View?.EndActiveEditor();
        }
    }

    /// <summary>
    /// A check cell: a toggle (a click or Space) sets its check editor's value, as a click on the grid's check editor does,
    /// and its value is checked by the view's ValidatingEditor as it is written.
    /// </summary>
    internal sealed class EditCheckCell : DataGridViewCheckBoxCell
    {
        private ColumnView View => (OwningColumn?.Tag as GridColumn)?.View;

        protected override void OnContentClick(DataGridViewCellEventArgs e) { base.OnContentClick(e); Toggled(); }
        protected override void OnKeyUp(KeyEventArgs e, int rowIndex) { base.OnKeyUp(e, rowIndex); Toggled(); }
        private void Toggled() { if (IsInEditMode && View?.ActiveEditor != null) View.ActiveEditor.EditValue = EditingCellFormattedValue; }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            return base.ParseFormattedValue(View != null ? View.ValidateEditorValue(formattedValue) : formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }

        public override void DetachEditingControl() { base.DetachEditingControl(); View?.EndActiveEditor(); }
    }

    /// <summary>
    /// The box a text cell is edited in. Mono keeps a one-line box as high as the font's height but draws the text lower:
    /// the tails of g, p, q and an underscore fell below the box ("Ivy_jq" read "Ivy jq"). The cell paints them on the
    /// table below the box, so the box has the table paint there again whenever the box is painted again.
    /// </summary>
    internal sealed class EditCellBox : DataGridViewTextBoxEditingControl
    {
        public EditCellBox()
        {
            BorderStyle = System.Windows.Forms.BorderStyle.None;
        }

        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            base.OnInvalidated(e);
            Parent?.Invalidate(new Rectangle(Left, Bottom, Width, Height));
        }
    }

    /// <summary>The active filter of a view as a set of column filters.</summary>
    public class ViewFilter
    {
        private readonly ColumnView m_view;
        internal ViewFilter(ColumnView view) { m_view = view; }
        public void Clear() { m_view.ClearColumnsFilter(); }
        public bool IsEmpty => string.IsNullOrEmpty(m_view.RowFilterExpression());
        public string Expression => m_view.ActiveFilterString;
        public void NonColumnFilter(string filter) { m_view.ActiveFilterString = filter; }
        public void Add(GridColumn column, ColumnFilterInfo info) { column.FilterInfo = info; }
    }
}
