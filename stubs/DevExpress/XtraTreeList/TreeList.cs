// Stand-in for DevExpress XtraTreeList (not the real library): a tree of nodes holding one value per column, shown on a WinForms TreeView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum TreeListDragNodesMode { Default, Standard, Advanced }
    public enum HitInfoType { None, Cell, Column, Button, StateImage, SelectImage, Empty, RowIndicator, Row }

    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);
    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public delegate void NodeEventHandler(object sender, NodeEventArgs e);
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node) { Node = node; }
        public TreeListNode Node { get; private set; }
    }

    public class GetStateImageEventArgs : NodeEventArgs
    {
        public GetStateImageEventArgs(TreeListNode node, int index) : base(node) { NodeImageIndex = index; }
        public int NodeImageIndex { get; set; }
    }

    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column, AppearanceObject appearance) : base(node) { Column = column; Appearance = appearance; }
        public TreeListColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) : base(node) { OldNode = oldNode; }
        public TreeListNode OldNode { get; private set; }
    }

    public class CellValueChangedEventArgs : NodeEventArgs
    {
        public CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value) : base(node) { Column = column; Value = value; }
        public TreeListColumn Column { get; private set; }
        public object Value { get; private set; }
    }

    public class TreeListHitInfo
    {
        public TreeListNode Node { get; internal set; }
        public TreeListColumn Column { get; internal set; }
        public HitInfoType HitInfoType { get; internal set; }
        public Point MousePoint { get; internal set; }
        public bool InRow => Node != null;
        public bool InRowCell => HitInfoType == HitInfoType.Cell;
    }

    /// <summary>
    /// These flags are stored only. This stub opens no in-place editors and has no built-in node
    /// dragging, so Editable, ImmediateEditor and DragNodes change nothing. In DevExpress, setting
    /// them lets the user edit cells and drag nodes.
    /// </summary>
    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool AllowExpandOnDblClick { get; set; } = true;
        public bool ImmediateEditor { get; set; } = true;
        public bool EnableFiltering { get; set; }
        public bool DragNodes { get; set; }
        public bool AutoChangeParent { get; set; } = true;
        public bool PopulateServiceColumns { get; set; }
        public bool ReadOnly { get; set; }
    }

    public class TreeListOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool InvertSelection { get; set; }
    }

    /// <summary>
    /// These flags are stored only, because the TreeView below never reads them. No column headers,
    /// indicator, grid lines or check boxes appear whatever they say, unlike DevExpress, where each
    /// flag toggles that part of the view.
    /// </summary>
    public class TreeListOptionsView
    {
        public bool ShowColumns { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowRoot { get; set; } = true;
        public bool ShowButtons { get; set; } = true;
        public bool ShowCheckBoxes { get; set; }
        public bool ShowFocusedFrame { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
    }

    /// <summary>
    /// None of these is applied to the TreeView, whereas DevExpress paints rows, focus, selection
    /// and headers with them.
    /// </summary>
    public class TreeListAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
        public AppearanceObject TreeLine { get; } = new AppearanceObject();
    }

    /// <summary>The selected nodes of a tree list.</summary>
    public class TreeListMultiSelection : IEnumerable<TreeListNode>
    {
        private readonly TreeList m_tree;
        private readonly List<TreeListNode> m_nodes = new List<TreeListNode>();
        internal TreeListMultiSelection(TreeList tree) { m_tree = tree; }

        public int Count => m_nodes.Count;
        public TreeListNode this[int index] => m_nodes[index];
        public bool Contains(TreeListNode node) => m_nodes.Contains(node);

        public void Add(TreeListNode node) { if (node != null && !m_nodes.Contains(node)) { if (!m_tree.OptionsSelection.MultiSelect) m_nodes.Clear(); m_nodes.Add(node); m_tree.SelectionChangedInternal(); } }
        public void Remove(TreeListNode node) { if (m_nodes.Remove(node)) m_tree.SelectionChangedInternal(); }
        public void Clear() { if (m_nodes.Count == 0) return; m_nodes.Clear(); m_tree.SelectionChangedInternal(); }
        public void UnselectAll() { Clear(); }
        public void SelectNode(TreeListNode node) { Add(node); }
        public void UnselectNode(TreeListNode node) { Remove(node); }
        public void Set(TreeListNode node) { m_nodes.Clear(); Add(node); }
        /// <summary>
        /// Only the two end nodes are added, not the nodes between them as in DevExpress. Without
        /// MultiSelect, the second Add clears the first, leaving just endNode selected.
        /// </summary>
        public void SelectNodes(TreeListNode startNode, TreeListNode endNode) { Add(startNode); Add(endNode); }
        internal void Replace(IEnumerable<TreeListNode> nodes) { m_nodes.Clear(); m_nodes.AddRange(nodes.Where(n => n != null)); }

        public IEnumerator<TreeListNode> GetEnumerator() => m_nodes.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// A tree of nodes, each with one value per column; shown on a TreeView whose node text is the
    /// node's visible column values. Focus, selection, state images and hit tests are the tree list's.
    /// </summary>
    public class TreeList : UserControl, ISupportInitialize, DevExpress.XtraPrinting.ITableDataSource
    {
        private readonly TreeView m_view = new TreeView { Dock = DockStyle.Fill, HideSelection = false, BorderStyle = BorderStyle.None };
        private TreeListNode m_focused;
        private int m_update, m_nextId;
        private object m_stateImages;

        public TreeList()
        {
            Columns = new TreeListColumnCollection(this);
            Nodes = new TreeListNodes(this, null);
            Selection = new TreeListMultiSelection(this);
            Controls.Add(m_view);
            m_view.AfterSelect += (s, e) => { if (m_update == 0) FocusedNode = e.Node?.Tag as TreeListNode; };
            m_view.AfterExpand += (s, e) => ((TreeListNode)e.Node.Tag).SetExpandedQuiet(true);
            m_view.AfterCollapse += (s, e) => ((TreeListNode)e.Node.Tag).SetExpandedQuiet(false);
            m_view.MouseClick += (s, e) => OnMouseClick(e);
            m_view.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
            m_view.DoubleClick += (s, e) => OnDoubleClick(e);
            m_view.MouseDown += (s, e) => { var n = m_view.GetNodeAt(e.Location); if (n != null && e.Button == MouseButtons.Right) m_view.SelectedNode = n; OnMouseDown(e); };
            m_view.MouseUp += (s, e) => OnMouseUp(e);
            m_view.MouseMove += (s, e) => OnMouseMove(e);
            m_view.KeyDown += (s, e) => OnKeyDown(e);
            m_view.DragEnter += (s, e) => OnDragEnter(e);
            m_view.DragOver += (s, e) => OnDragOver(e);
            m_view.DragDrop += (s, e) => OnDragDrop(e);
        }

        public TreeListColumnCollection Columns { get; private set; }
        public TreeListNodes Nodes { get; private set; }
        public TreeListMultiSelection Selection { get; private set; }
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListAppearances Appearance { get; } = new TreeListAppearances();
        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        public TreeListDragNodesMode DragNodesMode { get; set; }
        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }
        /// <summary>
        /// SelectImageList is never shown, because the TreeView's one image slot holds the state
        /// image. So SelectImageList, GetSelectImage and the nodes' ImageIndex and SelectImageIndex
        /// have no visible effect, unlike DevExpress, which draws a select image beside the state
        /// image.
        /// </summary>
        public object SelectImageList { get; set; }
        public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel(null);
        public override bool AllowDrop { get { return m_view.AllowDrop; } set { m_view.AllowDrop = value; base.AllowDrop = value; } }

        /// <summary>Images shown left of the nodes; GetStateImage picks each node's index.</summary>
        public object StateImageList
        {
            get { return m_stateImages; }
            set
            {
                m_stateImages = value;
                var list = value as ImageList;
                var collection = value as ImageCollection;
                if (list == null && collection != null) { list = new ImageList { ImageSize = collection.ImageSize, ColorDepth = ColorDepth.Depth32Bit }; foreach (Image i in collection.Images) list.Images.Add(i); }
                m_view.ImageList = list;
                RefreshNodes();
            }
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event EventHandler SelectionChanged;
        public event GetStateImageEventHandler GetStateImage;
        public event GetStateImageEventHandler GetSelectImage;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event NodeEventHandler AfterExpand;
        public event NodeEventHandler AfterCollapse;
        public event CellValueChangedEventHandler CellValueChanged;

        public TreeListNode FocusedNode
        {
            get { return m_focused; }
            set
            {
                if (m_focused == value) return;
                var old = m_focused;
                m_focused = value;
                if (value != null && m_view.SelectedNode != value.View) { m_update++; m_view.SelectedNode = value.View; m_update--; }
                if (value != null) Selection.Set(value);
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, value));
            }
        }

        /// <summary>
        /// FocusedColumn is just a stored value here, whereas in DevExpress setting it moves the
        /// focused cell to this column.
        /// </summary>
        public TreeListColumn FocusedColumn { get; set; }

        internal void SelectionChangedInternal() { SelectionChanged?.Invoke(this, EventArgs.Empty); }

        public void BeginInit() { m_update++; }
        public void EndInit() { if (--m_update <= 0) { m_update = 0; RefreshNodes(); } }
        public void BeginUpdate() { m_update++; }
        public void EndUpdate() { EndInit(); }
        public void BeginUnboundLoad() { m_update++; }
        public void EndUnboundLoad() { EndInit(); }
        public void ForceInitialize() { RefreshNodes(); }

        /// <summary>Adds a node under <paramref name="parent"/> (or at the root); nodeData is the values per column or one value.</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parent) => AppendNode(nodeData, parent, null);

        public TreeListNode AppendNode(object nodeData, TreeListNode parent, object tag)
        {
            var node = new TreeListNode(m_nextId++, this) { Tag = tag };
            var values = nodeData as object[];
            node.SetValues(values ?? new[] { nodeData });
            (parent == null ? Nodes : parent.Nodes).AddNode(node);
            return node;
        }

        public TreeListNode AppendNode(object nodeData, int parentNodeId) => AppendNode(nodeData, parentNodeId < 0 ? null : FindNodeByID(parentNodeId));
        public TreeListNode AppendNode(object nodeData, int parentNodeId, object tag) => AppendNode(nodeData, parentNodeId < 0 ? null : FindNodeByID(parentNodeId), tag);

        /// <summary>Moves a node (and its children) under another parent.</summary>
        public bool MoveNode(TreeListNode node, TreeListNode destination)
        {
            if (node == null || node == destination) return false;
            (node.ParentNode == null ? Nodes : node.ParentNode.Nodes).Remove(node);
            (destination == null ? Nodes : destination.Nodes).AddNode(node);
            return true;
        }

        public void DeleteNode(TreeListNode node) { (node.ParentNode == null ? Nodes : node.ParentNode.Nodes).Remove(node); }
        public void ClearNodes() { Nodes.Clear(); }

        public IEnumerable<TreeListNode> AllNodes()
        {
            var stack = new Stack<TreeListNode>(Nodes.Reverse());
            while (stack.Count > 0)
            {
                var n = stack.Pop();
                yield return n;
                foreach (var c in n.Nodes.Reverse()) stack.Push(c);
            }
        }

        public TreeListNode FindNodeByID(int id) => AllNodes().FirstOrDefault(n => n.Id == id);

        /// <summary>The first node (depth first) whose value in the named column equals <paramref name="value"/>.</summary>
        public TreeListNode FindNodeByFieldValue(string fieldName, object value) => AllNodes().FirstOrDefault(n => Equals(n.GetValue(fieldName), value));

        public TreeListNode FindNodeByKeyID(object keyValue) => KeyFieldName == null ? null : FindNodeByFieldValue(KeyFieldName, keyValue);

        public void ExpandAll() { foreach (var n in AllNodes()) n.Expanded = true; }
        public void CollapseAll() { foreach (var n in AllNodes()) n.Expanded = false; }
        public void SetFocusedNode(TreeListNode node) { FocusedNode = node; }
        public void MoveFirst() { FocusedNode = Nodes.FirstNode; }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var info = new TreeListHitInfo { MousePoint = point };
            var hit = m_view.HitTest(point);
            info.Node = hit.Node?.Tag as TreeListNode;
            info.Column = Columns.FirstOrDefault(c => c.Visible);
            // Column is always the first visible column, whatever the x position, and the
            // TreeView's image is reported as StateImage, never SelectImage. DevExpress returns
            // the column under the point and tells the two images apart. Row, RowIndicator and
            // Column are never produced here.
            info.HitInfoType = hit.Location == TreeViewHitTestLocations.StateImage || hit.Location == TreeViewHitTestLocations.Image ? HitInfoType.StateImage
                : hit.Location == TreeViewHitTestLocations.PlusMinus ? HitInfoType.Button
                : info.Node != null ? HitInfoType.Cell : HitInfoType.Empty;
            return info;
        }

        public TreeListNode GetNodeAt(Point point) => CalcHitInfo(point).Node;
        public TreeListNode GetNodeAt(int x, int y) => GetNodeAt(new Point(x, y));

        public override void Refresh() { RefreshNodes(); base.Refresh(); }
        public void RefreshNode(TreeListNode node) { node?.RefreshView(); }

        internal void RaiseExpanded(TreeListNode node) { if (node.Expanded) AfterExpand?.Invoke(this, new NodeEventArgs(node)); else AfterCollapse?.Invoke(this, new NodeEventArgs(node)); }
        internal void RaiseCellValueChanged(TreeListNode node, TreeListColumn column, object value) { CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(node, column, value)); }

        /// <summary>Text of a node on the TreeView: its visible column values.</summary>
        internal string NodeText(TreeListNode node)
        {
            var visible = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            if (visible.Count == 0) return Convert.ToString(node.GetValue(0));
            // Column values are joined with four spaces into one text, with empty ones dropped, so
            // Width, MinWidth and column alignment don't apply. DevExpress shows each value in its
            // own cell.
            return string.Join("    ", visible.Select(c => Convert.ToString(node.GetValue(c))).Where(t => t.Length > 0));
        }

        internal int StateImageIndex(TreeListNode node)
        {
            var e = new GetStateImageEventArgs(node, node.StateImageIndex);
            GetStateImage?.Invoke(this, e);
            return e.NodeImageIndex;
        }

        internal void StyleNode(TreeNode view, TreeListNode node)
        {
            if (NodeCellStyle == null) return;
            var appearance = new AppearanceObject();
            // NodeCellStyle fires once per node, with the first column only, and only ForeColor
            // and BackColor are copied to the whole TreeView line. DevExpress raises it for every
            // cell and applies the full appearance to that cell.
            NodeCellStyle(this, new GetCustomNodeCellStyleEventArgs(node, Columns.FirstOrDefault(), appearance));
            if (!appearance.ForeColor.IsEmpty) view.ForeColor = appearance.ForeColor;
            if (!appearance.BackColor.IsEmpty) view.BackColor = appearance.BackColor;
        }

        internal TreeNodeCollection ViewNodes(TreeListNode parent) => parent == null ? m_view.Nodes : parent.View.Nodes;
        internal bool Updating => m_update > 0;

        /// <summary>Rebuilds the TreeView from the nodes.</summary>
        internal void RefreshNodes()
        {
            if (m_update > 0) return;
            m_update++;
            m_view.BeginUpdate();
            try
            {
                m_view.Nodes.Clear();
                foreach (var n in Nodes) n.BuildView(m_view.Nodes);
                if (m_focused != null && m_focused.View != null) m_view.SelectedNode = m_focused.View;
            }
            finally { m_view.EndUpdate(); m_update--; }
        }

        public DevExpress.XtraPrinting.TableData GetExportData()
        {
            var visible = Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            var data = new DevExpress.XtraPrinting.TableData(visible.Select(c => c.Caption).ToArray());
            foreach (var n in AllNodes()) data.Rows.Add(visible.Select(c => new string(' ', 2 * n.Level) + Convert.ToString(n.GetValue(c))).ToArray());
            return data;
        }

        public void ShowPrintPreview() { new DevExpress.XtraPrinting.PrintableComponentLink { Component = this }.ShowPreviewDialog(); }
        public void ExportToXlsx(string path) { DevExpress.XtraPrinting.TableExporter.ExportToXlsx(GetExportData(), path); }
        public void ExportToPdf(string path) { DevExpress.XtraPrinting.TableExporter.ExportToPdf(GetExportData(), path); }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
    }

    public class TreeListColumn : Component
    {
        private bool m_visible;
        private int m_visibleIndex = -1;

        public TreeList TreeList { get; internal set; }
        public string FieldName { get; set; } = string.Empty;
        public string Caption { get; set; } = string.Empty;
        public string Name { get; set; }
        public int Width { get; set; } = 75;
        public int MinWidth { get; set; }
        public object Tag { get; set; }
        public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }
        public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();
        public AppearanceObjectEx AppearanceCell { get; } = new AppearanceObjectEx();
        public AppearanceObjectEx AppearanceHeader { get; } = new AppearanceObjectEx();
        public FormatInfo Format { get; } = new FormatInfo();
        /// <summary>
        /// SortOrder is stored only, so nodes keep their insertion order, unlike DevExpress, which
        /// sorts by the column that has a SortOrder set.
        /// </summary>
        public SortOrder SortOrder { get; set; }
        public int AbsoluteIndex => TreeList == null ? -1 : TreeList.Columns.IndexOf(this);
        public bool Visible { get { return m_visible; } set { m_visible = value; if (value && m_visibleIndex < 0) m_visibleIndex = 0; if (!value) m_visibleIndex = -1; TreeList?.RefreshNodes(); } }
        public int VisibleIndex { get { return m_visibleIndex; } set { m_visibleIndex = value; m_visible = value >= 0; TreeList?.RefreshNodes(); } }
        public string GetCaption() => string.IsNullOrEmpty(Caption) ? FieldName : Caption;
        /// <summary>
        /// BestFit is empty here, whereas DevExpress resizes the column to fit its content.
        /// </summary>
        public void BestFit() { }
    }

    public class TreeListColumnCollection : Collection<TreeListColumn>
    {
        private readonly TreeList m_tree;
        internal TreeListColumnCollection(TreeList tree) { m_tree = tree; }
        public TreeListColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName) ?? this.FirstOrDefault(c => c.Name == fieldName);
        public TreeListColumn ColumnByFieldName(string fieldName) => this[fieldName];
        public TreeListColumn ColumnByName(string name) => this.FirstOrDefault(c => c.Name == name);
        public void AddRange(TreeListColumn[] columns) { foreach (var c in columns) Add(c); }
        public TreeListColumn Add() { var c = new TreeListColumn(); Add(c); return c; }
        public TreeListColumn AddField(string fieldName) { var c = new TreeListColumn { FieldName = fieldName, Caption = fieldName }; Add(c); return c; }
        public TreeListColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.Visible = true; return c; }
        protected override void InsertItem(int index, TreeListColumn column) { base.InsertItem(index, column); column.TreeList = m_tree; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> m_nodes = new List<TreeListNode>();
        private readonly TreeList m_tree;
        private readonly TreeListNode m_owner;

        internal TreeListNodes(TreeList tree, TreeListNode owner) { m_tree = tree; m_owner = owner; }

        public int Count => m_nodes.Count;
        public TreeListNode this[int index] => m_nodes[index];
        public TreeListNode FirstNode => m_nodes.Count > 0 ? m_nodes[0] : null;
        public TreeListNode LastNode => m_nodes.Count > 0 ? m_nodes[m_nodes.Count - 1] : null;
        public TreeListNode ParentNode => m_owner;
        public TreeList TreeList => m_tree;
        public int IndexOf(TreeListNode node) => m_nodes.IndexOf(node);

        internal void AddNode(TreeListNode node)
        {
            node.ParentNode = m_owner;
            node.Owner = this;
            m_nodes.Add(node);
            if (m_tree.Updating) return;
            if (m_owner == null || m_owner.View != null) node.BuildView(m_tree.ViewNodes(m_owner));
        }

        public void Remove(TreeListNode node)
        {
            if (!m_nodes.Remove(node)) return;
            node.View?.Remove();
            if (m_tree.FocusedNode == node) m_tree.FocusedNode = null;
            m_tree.Selection.Remove(node);
        }

        public void Clear()
        {
            foreach (var n in m_nodes.ToList()) Remove(n);
        }

        public IEnumerator<TreeListNode> GetEnumerator() => m_nodes.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A node of a tree list: one value per column, a tag and child nodes.</summary>
    public class TreeListNode
    {
        private readonly List<object> m_values = new List<object>();
        private bool m_expanded, m_checked;

        public TreeListNode(int id, TreeList tree) { Id = id; TreeList = tree; Nodes = new TreeListNodes(tree, this); }

        public int Id { get; private set; }
        public TreeList TreeList { get; private set; }
        public TreeListNodes Nodes { get; private set; }
        public TreeListNode ParentNode { get; internal set; }
        internal TreeListNodes Owner { get; set; }
        internal TreeNode View { get; private set; }
        public object Tag { get; set; }
        public int ImageIndex { get; set; } = -1;
        public int SelectImageIndex { get; set; } = -1;
        public int StateImageIndex { get; set; } = -1;
        /// <summary>
        /// Visible is stored only, because BuildView adds every node, so a node set invisible still
        /// shows. DevExpress hides such a node.
        /// </summary>
        public bool Visible { get; set; } = true;
        public bool HasChildren => Nodes.Count > 0;
        public int Level => ParentNode == null ? 0 : ParentNode.Level + 1;
        public TreeListNode FirstNode => Nodes.FirstNode;
        public TreeListNode LastNode => Nodes.LastNode;
        public TreeListNode RootNode => ParentNode == null ? this : ParentNode.RootNode;
        public bool Focused => TreeList.FocusedNode == this;
        public bool Selected { get { return TreeList.Selection.Contains(this); } set { if (value) TreeList.Selection.Add(this); else TreeList.Selection.Remove(this); } }
        public bool Checked { get { return m_checked; } set { m_checked = value; if (View != null) View.Checked = value; } }
        /// <summary>
        /// CheckState has only two states here: Indeterminate is read back as Unchecked, while
        /// DevExpress keeps the indeterminate state.
        /// </summary>
        public System.Windows.Forms.CheckState CheckState { get { return m_checked ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked; } set { Checked = value == System.Windows.Forms.CheckState.Checked; } }

        public TreeListNode NextNode
        {
            get { int i = Owner == null ? -1 : Owner.IndexOf(this); return i >= 0 && i + 1 < Owner.Count ? Owner[i + 1] : null; }
        }

        public TreeListNode PrevNode
        {
            get { int i = Owner == null ? -1 : Owner.IndexOf(this); return i > 0 ? Owner[i - 1] : null; }
        }

        public bool Expanded
        {
            get { return m_expanded; }
            set
            {
                if (m_expanded == value) return;
                m_expanded = value;
                if (View != null) { if (value) View.Expand(); else View.Collapse(); }
                TreeList.RaiseExpanded(this);
            }
        }

        internal void SetExpandedQuiet(bool value) { if (m_expanded != value) { m_expanded = value; TreeList.RaiseExpanded(this); RefreshView(); } }

        internal void SetValues(object[] values) { m_values.Clear(); m_values.AddRange(values); }

        private int IndexOf(object column)
        {
            var c = column as TreeListColumn;
            if (c != null) return c.AbsoluteIndex;
            if (column is int) return (int)column;
            var name = column as string;
            var byName = name == null ? null : TreeList.Columns[name];
            return byName == null ? -1 : byName.AbsoluteIndex;
        }

        public object GetValue(object column)
        {
            int i = IndexOf(column);
            return i >= 0 && i < m_values.Count ? m_values[i] : null;
        }

        public void SetValue(object column, object value)
        {
            int i = IndexOf(column);
            if (i < 0) return;
            while (m_values.Count <= i) m_values.Add(null);
            m_values[i] = value;
            RefreshView();
            TreeList.RaiseCellValueChanged(this, i < TreeList.Columns.Count ? TreeList.Columns[i] : null, value);
        }

        public string GetDisplayText(object column) => Convert.ToString(GetValue(column));
        public object this[object column] { get { return GetValue(column); } set { SetValue(column, value); } }

        public void ExpandAll() { Expanded = true; foreach (var n in Nodes) n.ExpandAll(); }

        internal void RefreshView()
        {
            if (View == null) return;
            View.Text = TreeList.NodeText(this);
            int image = TreeList.StateImageIndex(this);
            View.ImageIndex = View.SelectedImageIndex = image;
            TreeList.StyleNode(View, this);
        }

        internal void BuildView(TreeNodeCollection target)
        {
            View = new TreeNode { Tag = this, Checked = m_checked };
            target.Add(View);
            RefreshView();
            foreach (var n in Nodes) n.BuildView(View.Nodes);
            if (m_expanded) View.Expand();
        }
    }
}
