// Stand-in for DevExpress XtraGrid (not the real library): a grid control showing the rows of its DataSource on a WinForms DataGridView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class ViewRepositoryCollection : Collection<BaseView>
    {
        private readonly GridControl m_grid;
        internal ViewRepositoryCollection(GridControl grid) { m_grid = grid; }
        public void AddRange(BaseView[] views) { foreach (var v in views) Add(v); }
        protected override void InsertItem(int index, BaseView view) { if (Contains(view)) return; base.InsertItem(index, view); view.SetGridControl(m_grid); }
    }

    public class GridLevelNode
    {
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
    }

    public class GridLevelTree
    {
        public List<GridLevelNode> Nodes { get; } = new List<GridLevelNode>();
    }

    /// <summary>Holds views over a data source; the main view draws the rows on a DataGridView filling the control.</summary>
    public class GridControl : UserControl, ISupportInitialize, DevExpress.XtraPrinting.ITableDataSource
    {
        private object m_dataSource;
        private string m_dataMember = string.Empty;
        public const int InvalidRowHandle = -2147483648;
        public const int NewItemRowHandle = -2147483647;
        private BaseView m_mainView;
        private int m_init, m_update;
        private bool m_newList, m_entered;
        internal readonly DataGridView Table;

        public GridControl()
        {
            ViewCollection = new ViewRepositoryCollection(this);
            Table = new GridTable
            {
                Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersWidth = 24, MultiSelect = false,
                BackgroundColor = SystemColors.Window, BorderStyle = BorderStyle.None
            };
            Controls.Add(Table);
            EmbeddedNavigator = new DevExpress.XtraEditors.ControlNavigator { Dock = DockStyle.Bottom, Visible = false, DoAction = NavigatorAction };
            Controls.Add(EmbeddedNavigator);
            // the table fills the control: its mouse and key events are the grid's
            Table.Click += (s, e) => OnClick(e);
            Table.DoubleClick += (s, e) => OnDoubleClick(e);
            Table.MouseDown += (s, e) => OnMouseDown(e);
            Table.MouseUp += (s, e) => OnMouseUp(e);
            Table.MouseMove += (s, e) => OnMouseMove(e);
            Table.KeyDown += (s, e) => OnKeyDown(e);
            Table.KeyUp += (s, e) => OnKeyUp(e);
            // A cell edit ended as the grid is left (a dialog's close moves the focus to the ribbon) makes Mono
            // select the table again, and the grid stays its form's active control: clicked again, only the table
            // is entered, so the grid raises its Enter then.
            Table.Enter += (s, e) => { if (!m_entered) OnEnter(e); };
        }

        protected override void OnEnter(EventArgs e) { m_entered = true; base.OnEnter(e); }
        protected override void OnLeave(EventArgs e) { m_entered = false; base.OnLeave(e); }

        public ViewRepositoryCollection ViewCollection { get; private set; }
        public GridLevelTree LevelTree { get; } = new GridLevelTree();
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        public DevExpress.XtraEditors.Repository.PersistentRepository ExternalRepository { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        private bool m_useEmbeddedNavigator;
        /// <summary>Shows the navigator strip under the rows.</summary>
        public bool UseEmbeddedNavigator
        {
            get { return m_useEmbeddedNavigator; }
            set { m_useEmbeddedNavigator = value; EmbeddedNavigator.Visible = value; if (value) EmbeddedNavigator.UpdateButtons(); }
        }
        public bool ShowOnlyPredefinedDetails { get; set; }
        public DevExpress.Utils.ToolTipController ToolTipController { get; set; }
        public BaseView DefaultView => m_mainView;
        public BaseView FocusedView { get { return m_mainView; } set { if (value != null) MainView = value; } }
        public DevExpress.XtraEditors.ControlNavigator EmbeddedNavigator { get; private set; }

        /// <summary>What an unhandled navigator click does to the main view's rows.</summary>
        private void NavigatorAction(DevExpress.XtraEditors.NavigatorButtonType type)
        {
            var view = m_mainView as ColumnView;
            if (view == null)
                return;
            switch (type)
            {
                case DevExpress.XtraEditors.NavigatorButtonType.First: view.MoveFirst(); break;
                case DevExpress.XtraEditors.NavigatorButtonType.Prev: view.MovePrev(); break;
                case DevExpress.XtraEditors.NavigatorButtonType.Next: view.MoveNext(); break;
                case DevExpress.XtraEditors.NavigatorButtonType.Last: view.MoveLast(); break;
                case DevExpress.XtraEditors.NavigatorButtonType.Append: view.AddNewRow(); break;
                case DevExpress.XtraEditors.NavigatorButtonType.Remove: view.DeleteSelectedRows(); break;
            }
        }
        public ViewRepositoryCollection Views => ViewCollection;
        public object MenuManager { get; set; }
        public bool IsPrintingAvailable => true;

        public BaseView MainView
        {
            get { return m_mainView; }
            set
            {
                if (m_mainView == value) return;
                m_mainView?.Detach();
                m_mainView = value;
                if (value != null) { ViewCollection.Add(value); value.SetGridControl(this); }
                Bind();
            }
        }

        public object DataSource
        {
            get { return m_dataSource; }
            set { m_dataSource = value; m_newList = true; Bind(); DataSourceChanged?.Invoke(this, EventArgs.Empty); }
        }

        public string DataMember
        {
            get { return m_dataMember; }
            set { m_dataMember = value ?? string.Empty; m_newList = true; Bind(); }
        }

        public new event EventHandler DataSourceChanged;

        public void BeginInit() { m_init++; }
        public void EndInit() { if (--m_init <= 0) { m_init = 0; Bind(); } }
        public void BeginUpdate() { m_update++; }
        public void EndUpdate() { if (--m_update <= 0) { m_update = 0; Bind(true); } }
        public void ForceInitialize() { Bind(); }
        public void RefreshDataSource() { Bind(true); }

        /// <summary>Resolves DataSource/DataMember to a list (a DataTable becomes its default view).</summary>
        internal IList ResolveList()
        {
            if (m_dataSource == null) return null;
            var list = ListBindingHelper.GetList(m_dataSource, m_dataMember) as IList;
            if (list == null && m_dataSource is DataTable) list = ((DataTable)m_dataSource).DefaultView;
            return list;
        }

        /// <summary>
        /// Shows the list on the main view; a refresh (RefreshDataSource, EndUpdate) keeps its focused
        /// row, unless the list was set anew meanwhile. While updating, only a refresh waits for
        /// EndUpdate: a list set meanwhile is the view's at once, as DevExpress reads it.
        /// </summary>
        internal void Bind(bool refresh = false)
        {
            if (m_init > 0 || refresh && m_update > 0) return;
            var view = m_mainView as ColumnView;
            if (view != null) view.Attach(ResolveList(), refresh && !m_newList);
            m_newList = false;
        }

        public DevExpress.XtraGrid.Views.Base.ViewInfo.BaseHitInfo GetViewAt(Point p) => null;

        public void ShowPrintPreview() { (m_mainView as ColumnView)?.ShowPrintPreview(); }
        public void Print() { (m_mainView as ColumnView)?.Print(); }
        public void ShowRibbonPrintPreview() { ShowPrintPreview(); }
        public void ExportToXls(string path) { ExportView().ExportToXls(path); }
        public void ExportToXlsx(string path) { ExportView().ExportToXlsx(path); }
        public void ExportToPdf(string path) { ExportView().ExportToPdf(path); }
        public void ExportToRtf(string path) { ExportView().ExportToRtf(path); }
        public void ExportToHtml(string path) { ExportView().ExportToHtml(path); }
        public void ExportToCsv(string path) { ExportView().ExportToCsv(path); }
        public void ExportToText(string path) { ExportView().ExportToText(path); }
        public void ExportToXls(string path, DevExpress.XtraPrinting.XlsExportOptions options) { ExportView().ExportToXls(path); }
        public void ExportToXlsx(string path, DevExpress.XtraPrinting.XlsxExportOptions options) { ExportView().ExportToXlsx(path); }
        public void ExportToPdf(string path, DevExpress.XtraPrinting.PdfExportOptions options) { ExportView().ExportToPdf(path); }
        public void ExportToText(string path, DevExpress.XtraPrinting.TextExportOptions options) { ExportView().ExportToText(path, options); }
        public void ExportToCsv(string path, DevExpress.XtraPrinting.CsvExportOptions options) { ExportView().ExportToCsv(path); }

        private ColumnView ExportView() => (ColumnView)m_mainView;

        public DevExpress.XtraPrinting.TableData GetExportData() => (m_mainView as ColumnView)?.GetExportData() ?? new DevExpress.XtraPrinting.TableData(new string[0]);

        /// <summary>
        /// The table the main view draws on. Mono's DataGridView scrolls by whole columns, taken
        /// from its scroll bar's offset, and its bar ends before a last column that is partly
        /// hidden (wide columns never come into view). At the right end of the bar, and when a
        /// key moves onto a column partly out of view, the table scrolls that column into view.
        /// </summary>
        private sealed class GridTable : DataGridView
        {
            // Mono's display index of the first column drawn (.NET scrolls by pixels and has none)
            private static readonly FieldInfo s_firstColumn = typeof(DataGridView).GetField("first_col_index", BindingFlags.Instance | BindingFlags.NonPublic);

            public GridTable()
            {
                var bar = Controls.OfType<HScrollBar>().FirstOrDefault();
                if (bar != null) bar.Scroll += (s, e) => { if (e.NewValue >= bar.Maximum - bar.LargeChange + 1) ShowColumn(Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).LastOrDefault()); };
            }

            protected override bool ProcessDataGridViewKey(KeyEventArgs e)
            {
                bool handled = base.ProcessDataGridViewKey(e);
                if (CurrentCell != null) ShowColumn(CurrentCell.OwningColumn);
                return handled;
            }

            /// <summary>
            /// Mono's table raises no RowValidating: as .NET's, the table ends the cell's edit and raises it before
            /// the current cell leaves its row, and a cancel keeps the cell there, its row selected again once the
            /// click or key is done (Mono selects the row clicked, or none).
            /// </summary>
            protected override bool SetCurrentCellAddressCore(int columnIndex, int rowIndex, bool setAnchorCellAddress, bool validateCurrentCell, bool throughMouseClick)
            {
                var cell = CurrentCell;
                if (cell != null && rowIndex >= 0 && rowIndex != cell.RowIndex)
                {
                    if (IsCurrentCellInEditMode && !EndEdit()) return false;
                    var e = new DataGridViewCellCancelEventArgs(cell.ColumnIndex, cell.RowIndex);
                    OnRowValidating(e);
                    if (e.Cancel && IsHandleCreated) BeginInvoke((Action)(() => { if (CurrentRow != null) { ClearSelection(); CurrentRow.Selected = true; } }));
                    // a handler of the row's posting may have read the rows anew
                    if (e.Cancel || rowIndex >= RowCount || columnIndex >= ColumnCount) return false;
                }
                // a move within the row ends the cell's edit first, as the table does: a handler of the edit may have taken the row away (CancelUpdateCurrentRow)
                else if (cell != null && rowIndex == cell.RowIndex && IsCurrentCellInEditMode && (!EndEdit() || rowIndex >= RowCount)) return false;
                return base.SetCurrentCellAddressCore(columnIndex, rowIndex, setAnchorCellAddress, validateCurrentCell, throughMouseClick);
            }

            /// <summary>
            /// A cell's edit puts its row in edit, as the grid does, so that CancelUpdateCurrentRow can put the row's values
            /// back: Mono's table does so only until the row's edit was once ended, a row edited again took the value at once.
            /// </summary>
            protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
            {
                base.OnCellBeginEdit(e);
                if (!e.Cancel && e.RowIndex >= 0) (Rows[e.RowIndex].DataBoundItem as System.ComponentModel.IEditableObject)?.BeginEdit();
            }

            /// <summary>
            /// Mono keeps the first column drawn when the columns go (a work order closed while
            /// scrolled right) and its paint then indexes past them: it starts again at the first.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                if (s_firstColumn != null && (int)s_firstColumn.GetValue(this) >= ColumnCount) s_firstColumn.SetValue(this, 0);
                base.OnPaint(e);
            }

            /// <summary>Moves the first column drawn right until <paramref name="column"/> fits in the table.</summary>
            private void ShowColumn(DataGridViewColumn column)
            {
                if (s_firstColumn == null || column == null) return;
                var columns = Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).ToList();
                int first = (int)s_firstColumn.GetValue(this), last = columns.IndexOf(column);
                var vertical = Controls.OfType<VScrollBar>().FirstOrDefault();
                int room = ClientSize.Width - (RowHeadersVisible ? RowHeadersWidth : 0) - (vertical != null && vertical.Visible ? vertical.Width : 0);
                int width = columns.Skip(first).Take(last - first + 1).Where(c => c.Visible).Sum(c => c.Width);
                int shown = first;
                for (; shown < last && width > room; shown++) if (columns[shown].Visible) width -= columns[shown].Width;
                if (shown == first) return;
                s_firstColumn.SetValue(this, shown);
                Invalidate();
            }
        }
    }
}
