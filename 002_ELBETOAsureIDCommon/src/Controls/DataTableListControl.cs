using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.CardData;

namespace ELBETO.AsureID.Common.Controls
{
    /// <summary>
    /// The data view designer's list of data sources and their tables not yet placed in the view.
    /// A double click on a table raises <see cref="AddTable"/>; the designer then takes the table
    /// out of the list (RemoveCurrentTable) and puts it back when the table leaves the view.
    /// </summary>
    public class DataTableListControl : XtraUserControl
    {
        /// <summary>
        /// A table and the data source it belongs to.
        /// </summary>
        public class TableSourceEntryArgs : EventArgs
        {
            public TableSourceEntryArgs(string tableName, DataSource dataSource)
            {
                TableName = tableName;
                DataSource = dataSource;
            }

            public string TableName { get; private set; }
            public DataSource DataSource { get; private set; }
        }

        private readonly TreeView tableTree = new TreeView { Name = "tableTree", Dock = DockStyle.Fill, HideSelection = false };

        public DataTableListControl()
        {
            Controls.Add(tableTree);
            tableTree.NodeMouseDoubleClick += (sender, e) =>
            {
                if (e.Node.Parent != null)
                {
                    tableTree.SelectedNode = e.Node;
                    AddTable?.Invoke(this, new TableSourceEntryArgs(e.Node.Text, (DataSource)e.Node.Parent.Tag));
                }
            };
        }

        /// <summary>
        /// Raised when the user picks a table to add to the view.
        /// </summary>
        public event EventHandler<TableSourceEntryArgs> AddTable;

        public bool ContainsAtLeastOneDataSource
        {
            get { return tableTree.Nodes.Count > 0; }
        }

        /// <summary>
        /// Whether a table (not a data source) is selected.
        /// </summary>
        public bool TableSelected
        {
            get { return tableTree.SelectedNode != null && tableTree.SelectedNode.Parent != null; }
        }

        public string SelectedTable
        {
            get { return TableSelected ? tableTree.SelectedNode.Text : null; }
        }

        public DataSource SelectedDataSource
        {
            get
            {
                TreeNode node = tableTree.SelectedNode;
                return node == null ? null : (DataSource)(node.Parent ?? node).Tag;
            }
        }

        /// <summary>
        /// Empties the list.
        /// </summary>
        public void SetupTreeList()
        {
            tableTree.Nodes.Clear();
        }

        /// <summary>
        /// Lists a data source with its tables, reading the table list when it has none yet.
        /// </summary>
        public void AddDataSource(DataSource dataSource)
        {
            if (dataSource.Tables.Count == 0)
            {
                string message;
                if (!dataSource.Initialize(true, out message))
                {
                    XtraMessageBox.Show(message, Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            TreeNode sourceNode = tableTree.Nodes.Add(dataSource.DataSourceName);
            sourceNode.Tag = dataSource;
            foreach (string tableName in dataSource.Tables.Keys.OrderBy(name => name))
            {
                sourceNode.Nodes.Add(tableName);
            }
            sourceNode.Expand();
        }

        /// <summary>
        /// Takes the selected table out of the list.
        /// </summary>
        public void RemoveCurrentTable()
        {
            if (TableSelected)
            {
                tableTree.SelectedNode.Remove();
            }
        }

        public void RemoveTable(DataSource dataSource, string tableName)
        {
            TreeNode sourceNode = FindSource(dataSource);
            TreeNode tableNode = sourceNode?.Nodes.Cast<TreeNode>().FirstOrDefault(node => node.Text == tableName);
            tableNode?.Remove();
        }

        /// <summary>
        /// Lists again a table taken out of the view.
        /// </summary>
        public void AddBackTable(DataSource dataSource, string tableName)
        {
            TreeNode sourceNode = FindSource(dataSource);
            if (sourceNode == null)
            {
                sourceNode = tableTree.Nodes.Add(dataSource.DataSourceName);
                sourceNode.Tag = dataSource;
            }
            if (!sourceNode.Nodes.Cast<TreeNode>().Any(node => node.Text == tableName))
            {
                sourceNode.Nodes.Add(tableName);
            }
        }

        private TreeNode FindSource(DataSource dataSource)
        {
            return tableTree.Nodes.Cast<TreeNode>().FirstOrDefault(node =>
                node.Tag == dataSource || ((DataSource)node.Tag).DataSourceName == dataSource.DataSourceName);
        }
    }
}
