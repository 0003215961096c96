/*
 * Shows a device's memory layout as a tree of blocks, marks which blocks applications already
 * occupy, and lets the user pick free writable blocks. Setting TechObj rebuilds the tree.
 * UpdateMemoryMap copies the device's directory objects under the single root node and tags each
 * node with a MemoryMapNodeInfo. It then stamps every active application, and each of its
 * sub-objects, onto the nodes its memory map names. Clicks set or clear the Marked flag on these
 * node infos, cell styling colours nodes from the same flags, and SelectedMemMapIDs and the
 * counting methods walk the tree to read them back, so TechObj must be set before those are used.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using ELBETO.iDirector;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Common.Properties;
using DevExpress.XtraTreeList;

namespace ELBETO.AsureID.Common.Controls.iDirector
{
    public partial class iDirectorMemoryMapControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Fields

        /// <summary>
        /// Keys used with GetValue and SetValue on the tree's nodes; the constructor assigns them
        /// as the columns' field names, so every cell lookup depends on these strings matching
        /// those names.
        /// </summary>
        private const string COLUMN_MEMORY_MAP = "Memory Map";
        private const string COLUMN_APP_FIELD_NAME = "App Field";

        private ITemplateIDirectorTechnology _techObj = null;
        private ELBETO.iDirector.DirApplicationObject _customApplication = null;
        #endregion Fields

        #region Constructor

        public iDirectorMemoryMapControl()
        {
            InitializeComponent();

            // Replaces the field names set in InitializeComponent so the second column answers to
            // COLUMN_APP_FIELD_NAME, the key RecurAssignDirObjectToNode reads and writes.
            this.columnMemMapLocation.FieldName = COLUMN_MEMORY_MAP;
            this.columnFieldName.FieldName = COLUMN_APP_FIELD_NAME;

            // Starts with no node selected in the freshly built tree.
            this.memMapTreeList.Selection.Clear();
        }

        #endregion Constructor

        #region Properties
        public ELBETO.AsureID.Template.ITemplateIDirectorTechnology TechObj
        {
            get { return _techObj; }
            // Assigning null only stores it and leaves the current tree as it is; a non-null value
            // renames the root after the technology and rebuilds the whole map.
            set
            {
                this._techObj = value;
                if (this._techObj != null)
                {
                    this.memMapTreeList.Nodes[0].SetValue(COLUMN_MEMORY_MAP, ((ELBETO.AsureID.Template.ITemplateTechnology)_techObj).Name);
                    this.memMapTreeList.Selection.Clear();
                    UpdateMemoryMap();
                }
            }
        }
        public ELBETO.iDirector.DirApplicationObject CustomApplication
        {
            get { return _customApplication; }
            set { _customApplication = value; }
        }

        public bool AllowMultipleBlockSelection
        {
            get { return this.memMapTreeList.OptionsSelection.MultiSelect; }
            set { this.memMapTreeList.OptionsSelection.MultiSelect = value; }
        }

        /// <summary>
        /// Reads through TechObj, so it throws a NullReferenceException while TechObj has not been
        /// set.
        /// </summary>
        public ELBETO.iDirector.DirDeviceObject MemMapDevice
        {
            get { return this.TechObj.TechnologyDriver; }
        }

        public IList<ELBETO.iDirector.DirApplicationObject> ActiveApplications
        {
            get { return this.TechObj.ActiveApplicationObjects.Values; }
        }
        /// <summary>
        /// Returns the IDs of marked nodes in ascending order. A marked node that has children
        /// contributes only its own ID, because marking a parent also marks its free writable
        /// children, and those would otherwise be reported as well.
        /// </summary>
        public uint[] SelectedMemMapIDs
        {
            get
            {
                List<uint> markedMemIDs = new List<uint>();

                RecurAddSelectedNodesToList(this.memMapTreeList.Nodes[0], ref markedMemIDs);

                //Make the return array sorted.
                markedMemIDs.Sort();

                return markedMemIDs.ToArray();
            }
        }

        public string StatusMessage
        {
            get { return this.statusLabel.Text; }
            set { this.statusLabel.Text = value; }
        }

        public bool ShowStatusMessage
        {
            get { return this.panelControl1.Visible; }
            set { this.panelControl1.Visible = value; }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Counts leaf blocks that are writable and not occupied by any application, either
        /// directly or through a mapped ancestor; parent nodes are never counted themselves.
        /// </summary>
        public uint GetNumAvailableBlocks()
        {
            return RecurGetNumAvailableBlocks(this.memMapTreeList.Nodes[0]);
        }

        /// <summary>
        /// Counts every marked node, parents included, so it can differ from
        /// SelectedMemMapIDs.Length: marking a parent with three free writable leaves gives 4 here
        /// but one ID there.
        /// </summary>
        public uint GetNumSelectedBlocks()
        {
            List<uint> markedMemIDs = new List<uint>();

            RecurAddMarkedNodesToList(this.memMapTreeList.Nodes[0], ref markedMemIDs, false);

            return (uint)markedMemIDs.Count;
        }

        /// <summary>
        /// Recurses down to the leaves and reads only a leaf's node info, which must be non-null;
        /// every node built by UpdateMemoryMap carries one.
        /// </summary>
        private uint RecurGetNumAvailableBlocks(TreeListNode node)
        {
            uint numBlocks = 0;
            if (node.HasChildren)
            {
                foreach (TreeListNode childNode in node.Nodes)
                {
                    numBlocks += RecurGetNumAvailableBlocks(childNode);
                }
            }
            else
            {
                MemoryMapNodeInfo nodeInfo = node.Tag as MemoryMapNodeInfo;
                if (nodeInfo.MappedField == null && !nodeInfo.IsChildOfMappedField && nodeInfo.Writable)
                    numBlocks++;
            }

            return numBlocks;
        }

        /// <summary>
        /// Does nothing without a device, leaving any earlier tree in place.
        /// </summary>
        private void UpdateMemoryMap()
        {
            if (this.MemMapDevice != null)
            {
                // Drops the previous map so that a rebuild does not append duplicate nodes beneath
                // the root.
                this.memMapTreeList.Nodes[0].Nodes.Clear();
                try
                {
                    // The root gets its own node info from the device's root object; a node counts
                    // as writable whenever its ACCESS access level is anything but
                    // ACCESSLEVEL_NEVER.
                    this.memMapTreeList.Nodes[0].Tag = new MemoryMapNodeInfo(((DirObject)MemMapDevice.Root).ID, this.MemMapDevice.Root.GetAccessLevel(AccessType.ACCESS) != AccessLevel.ACCESSLEVEL_NEVER);
                    RecurCreateMemMap(this.memMapTreeList.Nodes[0], this.MemMapDevice.Root);

                    if (this.ActiveApplications != null)
                    {
                        foreach (DirApplicationObject app in this.ActiveApplications)
                        {
                            // Both the application's own mapper and the mapper of each sub-object
                            // of its root are applied, so one block can collect several names in
                            // the App Field column.
                            AddDirObjectToMemMap(app.MemoryMapper);
                            foreach (DirObject obj in app.Root.SubObjects)
                            {
                                AddDirObjectToMemMap(obj.MemoryMapper);
                            }
                        }
                    }
                    this.memMapTreeList.Selection.Clear();
                    this.memMapTreeList.ExpandAll();
                }
                catch (Exception ex)
                {
                    // Any failure while building or mapping is shown to the user and stops the
                    // rest of the build, so the tree can be left partly filled.
                    XtraMessageBox.Show(ex.Message);
                }
            }
        }

        /// <summary>
        /// Walks the directory depth first, appending one node per sub-object with its name, an
        /// empty App Field and a node info holding its ID and writability; containers recurse, so
        /// the tree mirrors the directory's nesting.
        /// </summary>
        private void RecurCreateMemMap(TreeListNode parentNode, DirContainerObject dirContainerObj)
        {
            foreach (DirObject dirObj in dirContainerObj.SubObjects)
            {
                TreeListNode childNode = this.memMapTreeList.AppendNode(new object[] { dirObj.Name, string.Empty }, parentNode, new MemoryMapNodeInfo(dirObj.ID, dirObj.GetAccessLevel(AccessType.ACCESS) != AccessLevel.ACCESSLEVEL_NEVER));

                if (dirObj is DirContainerObject)
                {
                    this.RecurCreateMemMap(childNode, dirObj as DirContainerObject);
                }
            }
        }

        /// <summary>
        /// Collects the IDs of every object below dirContainerObj in pre-order, creating the list
        /// when null is passed; the recursive calls fill that same list, so only the outer return
        /// value matters.
        /// </summary>
        private List<uint> GetDeviceMemMapRecursive(DirContainerObject dirContainerObj, List<uint> memMapIdList)
        {
            if (memMapIdList == null)
            {
                memMapIdList = new List<uint>();
            }
            foreach (DirObject dirObj in dirContainerObj.SubObjects)
            {
                memMapIdList.Add(dirObj.ID);
                if (dirObj is DirContainerObject)
                {
                    this.GetDeviceMemMapRecursive(dirObj as DirContainerObject, memMapIdList);
                }
            }
            return memMapIdList;
        }

        /// <summary>
        /// Skips mappers that refuse to expose their map or have none. Each block ID is searched
        /// from the root's first child, so the root itself is never matched, and an ID with no node
        /// yields null, which RecurAssignDirObjectToNode ignores.
        /// </summary>
        private void AddDirObjectToMemMap(ELBETO.iDirector.IDirMemoryMap dirObj)
        {
            if (dirObj.AllowGetMemoryMap && dirObj.MemoryMap != null)
            {
                foreach (uint blockId in dirObj.MemoryMap)
                {
                    // Find the node.
                    TreeListNode memNode = this.RecurFindNodeByID(this.memMapTreeList.Nodes[0].FirstNode, blockId);
                    RecurAssignDirObjectToNode(memNode, dirObj, false);
                }
            }
        }

        /// <summary>
        /// The node a block ID names gets MappedField set to dirObj, while its descendants get
        /// MappedField cleared and IsChildOfMappedField set; only the named node records the owner,
        /// yet the whole subtree reads as taken. A read-only node is left untouched and its subtree
        /// is not visited.
        /// </summary>
        private void RecurAssignDirObjectToNode(TreeListNode memNode, ELBETO.iDirector.IDirMemoryMap dirObj, bool isChildOfMappedField)
        {
            if (memNode != null)
            {
                MemoryMapNodeInfo nodeInfo = memNode.Tag as MemoryMapNodeInfo;

                /*
                * If it's not writable, then we just don't assign. 
                * If it's a parent of other memory map objects and they are mapped, then show the parent map as a read-only block
                * If an item is a child and it's parent are mapped, then don't change.
                */
                if (nodeInfo.Writable)
                {
                    nodeInfo.MappedField = isChildOfMappedField ? null : dirObj;
                    nodeInfo.IsChildOfMappedField = isChildOfMappedField;

                    string nodeValue = dirObj.Name;
                    // The App Field text accumulates: a node showing "A" that is then mapped by an
                    // object named "B" shows "A, B".
                    object existingFieldNames = memNode.GetValue(COLUMN_APP_FIELD_NAME);
                    if (existingFieldNames != null && existingFieldNames is string)
                    {
                        if ((existingFieldNames as string).Length > 0)
                        {
                            nodeValue = string.Format("{0}, {1}", existingFieldNames, dirObj.Name);
                        }
                    }

                    memNode.SetValue(COLUMN_APP_FIELD_NAME, nodeValue);

                    if (memNode.HasChildren)
                    {
                        foreach (TreeListNode childNode in memNode.Nodes)
                        {
                            RecurAssignDirObjectToNode(childNode, dirObj, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search that tests this node, then its later siblings and their subtrees,
        /// then its own children, and returns the first node whose info has MemID equal to memID,
        /// or null.
        /// </summary>
        private TreeListNode RecurFindNodeByID(TreeListNode treeListNode, uint memID)
        {
            if (treeListNode.Tag != null && treeListNode.Tag is MemoryMapNodeInfo && (treeListNode.Tag as MemoryMapNodeInfo).MemID == memID)
            {
                return treeListNode;
            }
            else
            {
                if (treeListNode.NextNode != null)
                {
                    TreeListNode node = RecurFindNodeByID(treeListNode.NextNode, memID);
                    if (node != null)
                        return node;
                }

                if (treeListNode.FirstNode != null)
                {
                    TreeListNode node = RecurFindNodeByID(treeListNode.FirstNode, memID);
                    if (node != null)
                        return node;
                }

            }
            return null;
        }

        /// <summary>
        /// Clears only the tree's highlight selection; the Marked flags on node infos stay set, so
        /// SelectedMemMapIDs is unaffected.
        /// </summary>
        public void ClearSelection()
        {
            this.memMapTreeList.Selection.Clear();
        }

        /// <summary>
        /// Nodes without a tag are not reported, but their children are still visited.
        /// </summary>
        private void RecurAddSelectedNodesToList(TreeListNode node, ref List<uint> markedMemIDs)
        {
            //Add the root blocks.
            if (node.Tag != null)
            {
                MemoryMapNodeInfo nodeToMark = node.Tag as MemoryMapNodeInfo;
                if (nodeToMark.Marked)
                {
                    markedMemIDs.Add(nodeToMark.MemID);

                    /*
                     * We don't need to go through the children since we only care about which blocks are "marked" and if the parent is marked, then the user wouldn't
                     * be able to mark its children, so we can assume all the children are unmarked.
                     */
                    if (node.HasChildren)
                        return;
                }
            }
            if (node.HasChildren)
            {
                foreach (TreeListNode childNode in node.Nodes)
                {
                    RecurAddSelectedNodesToList(childNode, ref markedMemIDs);
                }
            }
        }

        /// <summary>
        /// With addBlockLevelNodesOnly true only marked leaves are collected; with false every
        /// marked node is, at any depth. Every subtree is visited either way.
        /// </summary>
        private void RecurAddMarkedNodesToList(TreeListNode node, ref List<uint> markedMemIDs, bool addBlockLevelNodesOnly)
        {
            //Add the root blocks.
            if (node.Tag != null)
            {
                MemoryMapNodeInfo nodeToMark = node.Tag as MemoryMapNodeInfo;
                if (nodeToMark.Marked)
                {
                    if (!node.HasChildren || !addBlockLevelNodesOnly)
                    {
                        markedMemIDs.Add(nodeToMark.MemID);
                    }
                }
            }
            if (node.HasChildren)
            {
                foreach (TreeListNode childNode in node.Nodes)
                {
                    RecurAddMarkedNodesToList(childNode, ref markedMemIDs, addBlockLevelNodesOnly);
                }
            }
        }
        /// <summary>
        /// Post-order: marks each unmapped writable node in the subtree, children before the node,
        /// and returns how many were marked. Example: a writable parent with two free leaves and
        /// one read-only leaf returns 3.
        /// </summary>
        private int RecurMarkNode(TreeListNode node)
        {
            int children = 0;

            if (node.HasChildren)
            {
                foreach (TreeListNode childNode in node.Nodes)
                {
                    children += RecurMarkNode(childNode);
                }
            }

            MemoryMapNodeInfo nodeInfo = node.Tag as MemoryMapNodeInfo;

            if (nodeInfo.MappedField == null && nodeInfo.Writable)
            {
                nodeInfo.Marked = true;
                children++;
            }
            return children;
        }

        /// <summary>
        /// Clears Marked on the node and all its descendants; untagged nodes are skipped.
        /// </summary>
        private void RecurClearMarkedNodes(TreeListNode node)
        {
            if (node.HasChildren)
            {
                foreach (TreeListNode childNode in node.Nodes)
                {
                    RecurClearMarkedNodes(childNode);
                }
            }

            if (node.Tag != null)
            {
                MemoryMapNodeInfo markedNode = node.Tag as MemoryMapNodeInfo;

                markedNode.Marked = false;
            }
        }

        /// <summary>
        /// Returns true as soon as any descendant, or the node itself when checkRoot is true, has a
        /// MappedField; the Marked flag is not consulted. Children are always checked with true, so
        /// the whole subtree below the start node is examined.
        /// </summary>
        private bool RecurContainsMarkedNodes(TreeListNode node, bool checkRoot)
        {
            if (node.HasChildren)
            {
                foreach (TreeListNode childNode in node.Nodes)
                {
                    if (RecurContainsMarkedNodes(childNode, true))
                        return true;
                }
            }
            if (checkRoot && node.Tag != null)
            {
                return (node.Tag as MemoryMapNodeInfo).MappedField != null;
            }
            return false;
        }

        #endregion Methods

        #region Event Handlers
        /// <summary>
        /// Marked takes precedence over every other state (white on blue). Otherwise mapped,
        /// read-only or under-a-mapped-block nodes are grey on white, and all remaining nodes,
        /// untagged ones included, are black on white.
        /// </summary>
        private void memMapTreeList_NodeCellStyle(object sender, DevExpress.XtraTreeList.GetCustomNodeCellStyleEventArgs e)
        {
            if (e.Node.Tag != null && e.Node.Tag is MemoryMapNodeInfo)
            {
                MemoryMapNodeInfo nodeInfo = e.Node.Tag as MemoryMapNodeInfo;
                if (nodeInfo.Marked)
                {
                    e.Appearance.ForeColor = Color.White;
                    e.Appearance.BackColor = Color.Blue;
                    return;
                }
                else if ((nodeInfo.MappedField != null) || (!nodeInfo.Writable) || nodeInfo.IsChildOfMappedField)
                {
                    //The memory is unwritable
                    e.Appearance.ForeColor = System.Drawing.Color.Gray;
                    e.Appearance.BackColor = System.Drawing.Color.White;
                    return;
                }
            }

            e.Appearance.ForeColor = System.Drawing.Color.Black;
            e.Appearance.BackColor = System.Drawing.Color.White;

        }

        /// <summary>
        /// Acts on the tree's focused node rather than on the clicked point.
        /// </summary>
        private void memMapTreeList_MouseClick(object sender, MouseEventArgs e)
        {
            TreeListNode node = this.memMapTreeList.FocusedNode;
            if (node != null)
            {
                this.statusLabel.Text = string.Empty;

                // With Ctrl held, clicking a marked node unmarks it and its subtree and stops
                // there; clicking an unmarked node falls through and adds it to the existing
                // marks.
                if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                {
                    if (node.Tag != null && (node.Tag as MemoryMapNodeInfo).Marked)
                    {
                        RecurClearMarkedNodes(node);
                        if (this.memMapTreeList.Selection.Contains(node))
                        {
                            this.memMapTreeList.Selection.Remove(node);
                        }
                        this.memMapTreeList.Refresh();
                        return;
                    }
                }
                else
                {
                    //Clear the selected nodes if you didn't hold the control key to select multiple.
                    this.memMapTreeList.Selection.Clear();
                    // Without Ctrl, all earlier marks anywhere in the tree are cleared before the
                    // new node is marked.
                    RecurClearMarkedNodes(this.memMapTreeList.Nodes[0]);
                }

                if (node.Tag != null && node.Tag is MemoryMapNodeInfo)
                {
                    MemoryMapNodeInfo nodeInfo = node.Tag as MemoryMapNodeInfo;

                    // Rules in order: an occupied block only sets a status message, a read-only
                    // block sets another, a parent is marked with its whole subtree unless some
                    // descendant is mapped, and a free leaf is marked alone.
                    if (nodeInfo.MappedField != null || nodeInfo.IsChildOfMappedField)
                    {
                        this.statusLabel.Text = Resources.iDirectorMemLocationAlreadyMapped;
                    }
                    else if (!nodeInfo.Writable)
                    {
                        this.statusLabel.Text = Resources.iDirectorCannotMapToReadOnlyMemory;
                    }
                    else if (node.HasChildren)
                    {
                        if (this.RecurContainsMarkedNodes(node, false))
                        {
                            XtraMessageBox.Show(Resources.iDirectorMemLocationHasMappedChild);
                        }
                        else
                        {
                            RecurMarkNode(node);
                        }
                    }
                    else
                    {
                        nodeInfo.Marked = true;
                    }
                }

                // Repaints so NodeCellStyle applies the changed flags.
                this.memMapTreeList.Refresh();

            }
        }
        #endregion Event Handlers
    }
}
