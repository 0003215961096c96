/*
 * Hosts TableControl boxes on a scrolling panel and paints the joins between them itself. m_tables
 * and m_joins are the whole model: every add or remove keeps the child controls and the join list
 * in step, then calls Invalidate so that OnPaint redraws every join line. Moving a table follows
 * the TableControl events Start, repeated Moved, then Stop, with the grab offset kept between
 * them. BuildDataView and LoadDataView convert the boxes and joins to and from a DataView keyed by
 * view table name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.CardData;

namespace ELBETO.AsureID.DataMapping
{
    /// <summary>
    /// The data view designer's surface: table boxes that are dragged by their titles and join
    /// lines between their fields. Two tables each with a field selected are joined on those
    /// fields; a click on a line selects it. BuildDataView turns the surface into a DataView and
    /// LoadDataView the other way round.
    /// </summary>
    public class DbTableMappingControl : XtraUserControl
    {
        /// <summary>
        /// Kept in order of addition. AddTable places each new box after the rightmost one, and
        /// BuildDataView adds the tables in this order.
        /// </summary>
        private readonly List<TableControl> m_tables = new List<TableControl>();
        private readonly List<TableJoin> m_joins = new List<TableJoin>();
        /// <summary>
        /// Non-null only between StartTableMove and StopTableMove; Moved events from any other
        /// table are ignored.
        /// </summary>
        private TableControl m_movingTable;
        /// <summary>
        /// Cursor position relative to the moving table's top-left corner at grab time, so the box
        /// keeps its place under the cursor while dragged.
        /// </summary>
        private Point m_moveOffset;

        public DbTableMappingControl()
        {
            AutoScroll = true;
            DoubleBuffered = true;
        }

        /// <summary>
        /// Removes every table and join.
        /// </summary>
        public void ResetAll()
        {
            // Iterates over a copy because RemoveTable changes m_tables while the loop runs.
            foreach (TableControl table in m_tables.ToList())
            {
                RemoveTable(table);
            }
            m_joins.Clear();
            Invalidate();
        }

        /// <summary>
        /// Places a table box to the right of the ones already there.
        /// </summary>
        public void AddTable(TableControl table)
        {
            // Example: boxes with right edges at 180 and 300 put the new one at x 340; the first
            // box goes at x 20.
            int x = m_tables.Count == 0 ? 20 : m_tables.Max(t => t.Right) + 40;
            // Child locations are client coordinates that shift with scrolling, so the current
            // scroll offsets are subtracted to place the box at that point of the scrolled
            // surface.
            table.Location = new Point(x - HorizontalScroll.Value, 20 - VerticalScroll.Value);
            table.StartTableMove += Table_StartTableMove;
            table.StopTableMove += Table_StopTableMove;
            table.TableMoved += Table_TableMoved;
            table.Scrolled += Table_Changed;
            table.TableResized += Table_Changed;
            // A click on a table selects that table alone; a click on the empty surface
            // (OnMouseDown) clears the table selection.
            table.Click += (sender, e) => SelectTable(table);
            m_tables.Add(table);
            Controls.Add(table);
            Invalidate();
        }

        public List<TableControl> GetSelectedTables()
        {
            return m_tables.Where(table => table.IsSelected).ToList();
        }

        public List<TableJoin> GetSelectedJoins()
        {
            return m_joins.Where(join => join.IsSelected).ToList();
        }

        /// <summary>
        /// Removes a table box with the joins drawn to it.
        /// </summary>
        public void RemoveTable(TableControl table)
        {
            // Joins to the table are removed first, so OnPaint never draws a line to a table that
            // is no longer on the surface.
            m_joins.RemoveAll(join => join.Table1 == table || join.Table2 == table);
            m_tables.Remove(table);
            Controls.Remove(table);
            Invalidate();
        }

        public void RemoveJoin(TableJoin join)
        {
            m_joins.Remove(join);
            Invalidate();
        }

        /// <summary>
        /// Ends a field rename in progress; true when there was one.
        /// </summary>
        public bool FinishEdit()
        {
            bool editing = false;
            // Every table still in an edit is ended, not only the first one.
            foreach (TableControl table in m_tables.Where(t => t.IsEditing))
            {
                table.DoneEditing();
                editing = true;
            }
            return editing;
        }

        /// <summary>
        /// Joins the selected fields of the two tables that have one selected.
        /// </summary>
        public void JoinTables()
        {
            List<TableControl> withField = m_tables.Where(table => table.HasSelectedItem).ToList();
            // Exactly two tables must have a selected field; none, one, or three or more do
            // nothing.
            if (withField.Count != 2)
            {
                return;
            }
            TableControl table1 = withField[0], table2 = withField[1];
            string field1 = table1.SelectedField, field2 = table2.SelectedField;
            // Any existing join between the same two tables blocks a new one, in either order and
            // on whatever fields, so two tables share at most one join.
            bool joined = m_joins.Any(join => (join.Table1 == table1 && join.Table2 == table2) || (join.Table1 == table2 && join.Table2 == table1));
            if (!joined)
            {
                m_joins.Add(new TableJoin(table1, field1, table2, field2));
                Invalidate();
            }
        }

        /// <summary>
        /// The view the surface shows: each table with its displayed columns (and their names in
        /// the view), and for each join the key-column side pointing at the other table's field.
        /// </summary>
        public DataView BuildDataView()
        {
            var dataView = new DataView();
            var infos = new Dictionary<TableControl, DataView.DataViewTableInfo>();
            foreach (TableControl table in m_tables)
            {
                var info = new DataView.DataViewTableInfo { TableName = table.TableName, DataSource = table.DataSource };
                foreach (TableControl.ColumnFieldInfo column in table.Columns.Where(c => c.IsDisplayed))
                {
                    // An empty alias is stored as null.
                    info.Columns.Add(new DataView.DataViewColumnInfo { ColumnName = column.Name, AliasName = string.IsNullOrEmpty(column.Alias) ? null : column.Alias });
                }
                infos.Add(table, info);
                // Every box must give a distinct view table name, since Dictionary.Add throws on a
                // duplicate key.
                dataView.DataViewTables.Add(ViewTableName(table), info);
            }
            foreach (TableJoin join in m_joins)
            {
                // Table1 is the key side only when Field1 is its key column; otherwise Table2 is.
                // Example: Table1 Orders joined on CustomerId (not its key) to Customers.Id, so
                // Customers gets Orders as its foreign key table and CustomerId as its foreign key
                // column.
                bool firstIsKey = join.Field1 == join.Table1.KeyColumnName;
                // Each table info holds one foreign key, so when several joins give the same key
                // side, the last of them in m_joins is what is kept.
                DataView.DataViewTableInfo info = infos[firstIsKey ? join.Table1 : join.Table2];
                info.ForeignKeyDataViewTableName = ViewTableName(firstIsKey ? join.Table2 : join.Table1);
                info.ForeignKeyColumnName = firstIsKey ? join.Field2 : join.Field1;
            }
            return dataView;
        }

        /// <summary>
        /// Shows a saved view: its tables with all their columns (those not in the view hidden)
        /// and its joins.
        /// </summary>
        public void LoadDataView(DataView dataView)
        {
            var tables = new Dictionary<string, TableControl>();
            foreach (KeyValuePair<string, DataView.DataViewTableInfo> entry in dataView.DataViewTables)
            {
                DataView.DataViewTableInfo info = entry.Value;
                var table = new TableControl { TableName = info.TableName, DataSource = info.DataSource };
                // The table's columns are loaded from the data source before they are read. A
                // table that is still not in Tables gets a box with no fields.
                info.DataSource.InitializeTable(info.TableName);
                DataSource.TableInfo tableInfo;
                if (info.DataSource.Tables.TryGetValue(info.TableName, out tableInfo))
                {
                    foreach (DataSource.ColumnInfo column in tableInfo.UnsortedColumns)
                    {
                        // Every source column becomes a field. A column missing from the saved
                        // view is added hidden, and a column in it keeps its alias.
                        DataView.DataViewColumnInfo viewColumn = info.GetColumnInfo(column.Name);
                        table.AddField(new TableControl.ColumnFieldInfo(column.Name, viewColumn?.AliasName, column.DbType,
                            viewColumn != null, column.Name == tableInfo.KeyColumnName));
                    }
                }
                AddTable(table);
                tables.Add(entry.Key, table);
            }
            foreach (KeyValuePair<string, DataView.DataViewTableInfo> entry in dataView.DataViewTables)
            {
                TableControl other;
                // Joins are rebuilt in a second pass, once every box exists, because a foreign key
                // can name a table that comes later in the dictionary. A name with no loaded table
                // is skipped.
                if (!string.IsNullOrEmpty(entry.Value.ForeignKeyDataViewTableName) && tables.TryGetValue(entry.Value.ForeignKeyDataViewTableName, out other))
                {
                    TableControl table = tables[entry.Key];
                    // Runs from this table's key column to the stored column, matching what
                    // BuildDataView writes for the key side. It is added directly, without the
                    // duplicate check in JoinTables.
                    m_joins.Add(new TableJoin(table, table.KeyColumnName, other, entry.Value.ForeignKeyColumnName));
                }
            }
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            foreach (TableJoin join in m_joins)
            {
                // Lines are drawn on this surface, behind the child table boxes.
                join.DrawJoinLine(e.Graphics, this);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the first join under the cursor counts. Clicking a selected line deselects it,
            // and every other line is deselected, so at most one join is selected at a time.
            TableJoin hit = m_joins.FirstOrDefault(join => join.HitTest(e.Location, this));
            foreach (TableJoin join in m_joins)
            {
                join.IsSelected = join == hit && !join.IsSelected;
            }
            // Any mouse press on the surface also clears the table selection.
            SelectTable(null);
            Invalidate();
        }

        protected override void OnScroll(ScrollEventArgs se)
        {
            base.OnScroll(se);
            // Join lines are painted in client coordinates, so scrolling needs a full repaint.
            Invalidate();
        }

        private static string ViewTableName(TableControl table)
        {
            return DataView.DataViewTableInfo.CreateDataViewTableName(table.DataSource, table.TableName);
        }

        private void SelectTable(TableControl selected)
        {
            foreach (TableControl table in m_tables)
            {
                // Only one table is selected at a time; passing null deselects them all.
                table.IsSelected = table == selected;
            }
        }

        private void Table_StartTableMove(object sender, TableControl.MoveTableEventArgs e)
        {
            SelectTable(e.Table);
            m_movingTable = e.Table;
            // Cursor.Position is in screen coordinates; it is converted to client coordinates so
            // it can be compared with the table's Left and Top.
            Point mouse = PointToClient(Cursor.Position);
            m_moveOffset = new Point(mouse.X - e.Table.Left, mouse.Y - e.Table.Top);
        }

        private void Table_StopTableMove(object sender, TableControl.MoveTableEventArgs e)
        {
            m_movingTable = null;
        }

        private void Table_TableMoved(object sender, TableControl.MoveTableEventArgs e)
        {
            if (m_movingTable == e.Table)
            {
                Point mouse = PointToClient(e.MousePosition);
                // The position is clamped at 0, so a box cannot be dragged past the left or top
                // edge of the client area.
                e.Table.Location = new Point(Math.Max(0, mouse.X - m_moveOffset.X), Math.Max(0, mouse.Y - m_moveOffset.Y));
                Invalidate();
            }
        }

        private void Table_Changed(object sender, EventArgs e)
        {
            Invalidate();
        }
    }
}
