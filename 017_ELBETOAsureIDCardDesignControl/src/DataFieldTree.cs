using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

using ELBETO.AsureID.Common;
using ELBETO.AsureID.Data;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;
using ELBETO.AsureID.Template.Objects;
using DataField = ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// This is a tree with two root folders, printable and non-printable. A top-level field node's
    /// folder mirrors its design object's visibility, and dragging it to the other folder sets that
    /// visibility. The tree is rebuilt from the card sides on every relevant change rather than
    /// edited in place.
    /// </summary>
    public class DataFieldTree : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// This name keys every SetValue, GetDisplayText and FindNodeByFieldValue call. It must
        /// equal fieldNameColumn.FieldName, which InitializeComponent also sets.
        /// </summary>
        private const string DATA_FIELD_COLUMN = "Field Name";
        private static Point MOUSE_POINT_INVALID = new Point(-1, -1);
        private const Int32 MOUSE_DRAG_DELTA = 5;

        private AsDesignControl m_designControl;
        private DevExpress.XtraTreeList.Nodes.TreeListNode m_nonPrintableRootNode;
        private DevExpress.XtraTreeList.Nodes.TreeListNode m_printableRootNode;
       
        private Point mouseOrigin = MOUSE_POINT_INVALID;

        /// <summary>
        /// A flag to see if we need need to ignore addition of the Record ID field to the tree list
        /// </summary>
        public bool IgnoreRecordIDField { get; set; }

        #region Constructors

        public DataFieldTree()
        {
            InitializeComponent();

            this.fieldNameColumn.FieldName = DATA_FIELD_COLUMN;

            // The order of these images fixes the indices used by GetDataFieldImageIndex and
            // dataFieldTreeList_GetStateImage. Index 0 is a collapsed root, 1 an expanded root and
            // 9 a compound field. Inserting or reordering images shifts every index after that
            // point.
            folderImageCollection.Images.Add(TemplateResources.Folder_01);
            folderImageCollection.Images.Add(TemplateResources.Folder_02);
            folderImageCollection.Images.Add(Properties.Resources.Portrait__2__Small);
            folderImageCollection.Images.Add(Properties.Resources.Portrait_Live_Link_16x16);
            folderImageCollection.Images.Add(Properties.Resources.Database__2_);
            folderImageCollection.Images.Add(Properties.Resources.Database_Options_16x16);
            folderImageCollection.Images.Add(Properties.Resources.Pen_small);
            folderImageCollection.Images.Add(Properties.Resources.Signature_Live_Link_16x16);
            folderImageCollection.Images.Add(Properties.Resources.TextSmall);
            folderImageCollection.Images.Add(Properties.Resources.CompoundFieldSmall);

            //Create the two root nodes for the control.
            m_nonPrintableRootNode = dataFieldTreeList.AppendNode(Properties.Resources.dataFieldTreeNonPrintableNodeText, null);
            m_nonPrintableRootNode.SetValue(DATA_FIELD_COLUMN, Properties.Resources.dataFieldTreeNonPrintableNodeText);

            m_printableRootNode = dataFieldTreeList.AppendNode(Properties.Resources.dataFieldTreePrintableNodeText, null);
            m_printableRootNode.SetValue(DATA_FIELD_COLUMN, Properties.Resources.dataFieldTreePrintableNodeText);

            // Sorting on the name column orders fields alphabetically within each folder and also
            // orders the two folders against each other.
            dataFieldTreeList.Columns[DATA_FIELD_COLUMN].SortOrder = System.Windows.Forms.SortOrder.Ascending;
        }

        public DataFieldTree(AsDesignControl designControl) : this()
        {
            DesignControl = designControl;            
        }

        internal DataSourceManager DataSourceManager
        {
            // DataSourceManager and PopulateControl dereference DesignControl, so it must be
            // assigned before either is used. The parameterless constructor leaves it null.
            get { return DesignControl.DataSourceManager; }
        }

        internal DataFieldManager DataFieldManager
        {
            get { return DataSourceManager.DataFieldManager; }
        }

        #endregion
        #region Properties

        internal AsDesignControl DesignControl
        {
            get
            {
                return this.m_designControl;
            }
            set
            {
                // Every assignment adds these three subscriptions again, and none are removed
                // here.
                this.m_designControl = value;
                this.m_designControl.ObjectModified += new EventHandler<ObjectModifiedEventArgs>(m_designControl_ObjectModified);
                m_designControl.ActionHandler.UndoPerformed += new EventHandler(UndoOrRedoNotification);
                m_designControl.ActionHandler.RedoPerformed += new EventHandler(UndoOrRedoNotification);
                PopulateControl();
                // Every folder is expanded after the first fill, regardless of any earlier state.
                dataFieldTreeList.ExpandAll();
            }
        }

        private void UndoOrRedoNotification(object sender, EventArgs e)
        {
            // Upon doing an undo or a redo we should re-populate the treeview since the user has changed the template underneath the control
            this.PopulateControl();
        }

        private DevExpress.XtraTreeList.Nodes.TreeListNode PrintableRootNode
        {
            get
            {
                return m_printableRootNode;
            }
        }

        private DevExpress.XtraTreeList.Nodes.TreeListNode NonPrintableRootNode
        {
            get
            {
                return m_nonPrintableRootNode;
            }
        }
        #endregion

        #region Private Methods and Functions

        /// <summary>
        /// Populates the data field tree with TemplateDataField objects.
        /// This function will expand the node if it was expanded prior to
        /// the call.  It recursively scans nodes and leaves and expands
        /// all the way up the hierarchy if all the nodes and their children
        /// are currently expanded.
        /// </summary>
        public void PopulateControl()         
        {
            DataFieldManager dataFieldManager = DataSourceManager.DataFieldManager;
            ICardRecordDefinition recordDef = dataFieldManager.CardRecordDefinition;

            // Check to see if we should expand the nodes, prior to clearing it out
            // This will automatically get to the nodes below it also
            bool shouldExpandPrintableRoot = IsNodeAndAllSubNodesExpanded(PrintableRootNode);
            // Both checks must run before the Clear calls below, because a root with no children
            // reports itself as expanded.
            bool shouldExpandNonPrintableRoot = IsNodeAndAllSubNodesExpanded(NonPrintableRootNode);

            // Remove all child nodes from the tree control
            PrintableRootNode.Nodes.Clear();
            NonPrintableRootNode.Nodes.Clear();

            foreach(AsCardSideControl side in m_designControl.SideList)
            {
                
                foreach(AsDesignObjectDrawn design in side.AllObjectList)
                {
                    
                    if (design is IDesignObjectDataField)
                    {
                        // A null parent node lets AddDataFieldToTree pick the folder from the
                        // object's visibility.
                        AddDataFieldToTree(((IDesignObjectDataField)design).TemplateDataContainer, design, null);
                    }
                }
            }

            // This must run before AddSystemFieldsToTreeIfNotPresent, which reads
            // IgnoreRecordIDField. The method only ever sets the flag to true, so once set it
            // stays set through later rebuilds unless it is assigned through the property.
            SetIgnoreRecordIDFlag(dataFieldManager);

            // If there are any system fields that are unaccounted for here (because they weren't placed by a wizard
            // or something) then add them now.
            if (m_designControl.SideList.Count > 0 && !Global.MassDelete)
            {
                // AddSystemFieldsToTreeIfNotPresent uses the first side, so it is only called when
                // at least one side exists.
                AddSystemFieldsToTreeIfNotPresent(m_designControl.SideList);
            }


            // Expand all nodes and sub-nodes if that's what the user set up before.
            if (shouldExpandPrintableRoot)
            {
                PrintableRootNode.ExpandAll();
            }
            if (shouldExpandNonPrintableRoot)
            {
                NonPrintableRootNode.ExpandAll();
            }
            // Each rebuild stores this instance globally, so Global refers to the most recently
            // populated tree.
            Global.TheDataFieldTree = this;
        }

        /// <summary>
        /// Sets the flag to check if we want to remove the record id when tranfering fields from staging to card design.
        /// We need to do this only if the field is not a record id.
        /// </summary>
        /// <param name="dataFieldManager"></param>
        private void SetIgnoreRecordIDFlag(DataFieldManager dataFieldManager)
        {
            // A null KeyField leaves the flag unchanged. The literal must match the "Record ID"
            // check in AddSystemFieldsToTreeIfNotPresent.
            if (dataFieldManager.KeyField != null && dataFieldManager.KeyField.Name != "Record ID")
            {
                IgnoreRecordIDField = true;
            }
        }

        /// <summary>
        /// Iterates over all system field names and checks to see if they're in the sides.
        /// If a side does not contain a system field's TemplateObjectText field, one will be created in the card.
        /// </summary>
        /// <param name="sides"></param>
        private void AddSystemFieldsToTreeIfNotPresent(List<AsCardSideControl> sides)
        {
            // If the template is loading, then we shouldn't add it here, because the template has already been
            // updated to match the new schema.
            if (Global.TemplateIsLoading)
            {
                return;
            }

            List<string> systemFields = Global.SystemFields;
            List<DataField.DataFieldType> systemFieldTypes = DataSourceManager.SystemFieldTypes;
            List<string> systemFieldNames = Global.DBSystemFields;
            Int32 i = 0;
            
            // Iterate over all system field names, seeing if existsOnTemplate can locate them.
            // If they are already there, then continue on to the next system field.
            // Otherwise, see if the field name already exists as a display name in the data field tree.
            // If not, and if the item DOES NOT already appear in the dragging list, then create it.
            foreach (string field in systemFields)
                {
                if (existsOnTemplate(field) || ((field == "Record ID") && (IgnoreRecordIDField == true)))
                    {
                        // i must advance on every path, this skip included. Otherwise the type and
                        // database name of each later field land on the wrong field.
                        i++;
                        continue;
                    }
                Boolean add = true;
                // Iterate through all nodes.
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode groupRootNode in this.dataFieldTreeList.Nodes)
                {
                    // Iterate through all subnodes.
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode fieldNode in groupRootNode.Nodes)
                    {
                        // Only fields directly under each root are compared, and against the raw
                        // system field name rather than a display name.
                        if (fieldNode.GetDisplayText(DATA_FIELD_COLUMN) == field)
                        {
                            add = false;
                        }
                    }
                    }
                // Fields listed in Global.DraggingFieldNames are not created even when they are
                // absent from the tree.
                if (add == true && !Global.DraggingFieldNames.Contains(field))
                {
                    // systemFields, systemFieldTypes and systemFieldNames are read as parallel
                    // lists through the shared index i. They must hold the same fields in the same
                    // order, and the two latter lists must be at least as long as the first. New
                    // system fields always go onto sides[0].
                    GenerateTemplateFieldFromWholeCloth(field, systemFieldTypes[i], systemFieldNames[i], sides[0]);
                }
                i++;
                }
            }

        /// <summary>
        /// Given a user data field name and a field type, adds the field to the desired location
        /// regardless of whether or not the location is a valid place to put it.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <param name="fieldType"></param>
        /// <param name="DBName">The Name (or alias) of the field used in the database itself. We need this for some features such as the Sprintf procedure.</param>
        /// <param name="side"></param>
        /// <returns></returns>
        private AsDesignObjectDrawn GenerateTemplateFieldFromWholeCloth(string fieldName, DataField.DataFieldType fieldType, string DBName, AsCardSideControl side)
        {
            // While this flag is set, m_designControl_ObjectModified does not rebuild the tree.
            // Adding the object here therefore does not start PopulateControl from that handler
            // while AddSystemFieldsToTreeIfNotPresent is still walking the tree nodes. The flag is
            // cleared near the end of this method.
            Global.IgnoreAppletModified = true;

            // Start by deselecting all other objects and by making certain that this is the active tool.
            side.DeselectAll(null);

            
            ToolState beforeTool = DesignControl.ActiveTool;
            DesignControl.ActiveTool = ToolState.DataField;

            Type objectType = typeof(AsDesignObjectStringField);

            // Create the non printable object.
            AsDesignObjectDrawn designObject = DataSourceManager.CreateNonPrintableDataField(objectType, fieldType, ToolState.DataField, false, true, null, false);
            side.SetDefaultObjectAttributes(designObject, false);
            
            // Need to initialize the data field through the TemplateCard object
            AsDesignObjectStringField dataField = designObject as AsDesignObjectStringField;
            dataField.FieldName = fieldName;
            dataField.FieldType = fieldType;
            dataField.Visibility = FieldVisibility.NonPrintable;

            // Set the dimensions of the text box.
            designObject.Coordinates = new Rectangle(new Point(100, 100), new Size(250, 60));
            designObject.SelectionChanged += new EventHandler(side.DesignObjSelectionChanged);
                                    
            side.SelectObject(designObject);
            side.AddObjectImmediateCapture(designObject);

            // Only when an internal data field exists is the new field marked read-only and
            // internal and given its database name.
            if (dataField.Field.InternalDataField != null)
            {
                //Make this field read only and internal since it is a system field
                ITemplateField iTemplateField = dataField.Field.InternalDataField;
                iTemplateField.IsReadOnlyField = true;
                iTemplateField.IsInternal = true;
                iTemplateField.DBName = DBName;
            }

            // This restores the tool that was active before the temporary switch to
            // ToolState.DataField.
            DesignControl.ActiveTool = beforeTool;

            Global.IgnoreAppletModified = false;

            DataFieldManager dataFieldManager = DataSourceManager.DataFieldManager;
            // This will implicitly genreate the record definition.
            ICardRecordDefinition recordDef = dataFieldManager.CardRecordDefinition;
            return designObject;            
        }


        /// <summary>
        /// Determines whether a certain field name exists in the current TemplateCard.
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        private bool existsOnTemplate(string fieldName)
        {
            // Only the first card side's field list is searched.
            foreach (ITemplateDataContainer templateField in m_designControl.CardSides[0].Card.TemplateDataFieldList)
            {
                if (templateField.FieldName == fieldName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A convenience function - checks to see if a node's children are all expanded
        /// Can be used recursively, or to check if the node is expanded itself.
        /// Will only tell the truth about nodes that are part of the data field tree, and
        /// will not be able to check nodes that are part of other tree lists which may reside
        /// in other locations.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool IsNodeAndAllSubNodesExpanded(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            // A leaf counts as expanded. An empty folder therefore reports true and is expanded
            // after the next refresh, once it gains fields.
            if (!node.HasChildren)
            {
                // Has no children;  this means that it's expanded
                return true;
            }

            // A collapsed node with children returns false even when every descendant is expanded.
            if (node.Expanded)
            {
                // If the node is expanded, then we need to check all of its child nodes;
                // if they are all expanded, then we return true here.
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode subNode in node.Nodes)
                {
                    if (!IsNodeAndAllSubNodesExpanded(subNode))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;  // Node not expanded
        }

        /// <summary>
        /// Adds a TemplateVariableField to the data field tree and gives a reference to the design
        /// object to the node in case the tree is displayed for editing.
        /// </summary>
        /// <param name="templateDataField"></param>
        /// <param name="designObjectParentField"></param>
        /// <param name="parentNode"></param>
        private void AddDataFieldToTree(ITemplateDataContainer templateDataField, AsDesignObjectDrawn designObjectParentField, DevExpress.XtraTreeList.Nodes.TreeListNode parentNode)
        {
            string fieldName = templateDataField.FieldName;
            
            // Fields with a null or empty name are left out, together with any subfields they
            // hold.
            if ((fieldName != null) && (fieldName.Length > 0))
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode rootNode = parentNode;

                if (rootNode == null)
                {
                    // Only top-level fields choose a folder, based on the design object's
                    // NonPrintable setting. Subfields stay under their compound node.
                    rootNode = designObjectParentField.TemplateObjectVisual.NonPrintable ? NonPrintableRootNode : PrintableRootNode;
                    
                }
                                              
                // Handlers are removed before being added because every rebuild calls this again
                // for the same objects. Without the removal, each refresh would add one more
                // subscription, and each subscription runs PopulateControl. Only top-level calls,
                // where parentNode is null, subscribe.
                if (parentNode == null && designObjectParentField is IDesignObjectDataField)
                {
                    (designObjectParentField as IDesignObjectDataField).FieldNameChanged -= new EventHandler<ObjectChangedEventArgs<string>>(templateDataField_FieldNameChanged);
                    (designObjectParentField as IDesignObjectDataField).FieldTypeChanged -= new EventHandler<ObjectChangedEventArgs<DataField.DataFieldType>>(templateDataField_FieldTypeChanged);
                    IDesignObjectDataField dataField = designObjectParentField as IDesignObjectDataField;
                    designObjectParentField.VisibilityChanged -= new EventHandler(templateDataField_VisibilityChanged);

                    dataField.FieldNameChanged += new EventHandler<ObjectChangedEventArgs<string>>(templateDataField_FieldNameChanged);
                    dataField.FieldTypeChanged += new EventHandler<ObjectChangedEventArgs<DataField.DataFieldType>>(templateDataField_FieldTypeChanged);
                    designObjectParentField.VisibilityChanged += new EventHandler(templateDataField_VisibilityChanged);
                }

               
                // The text is the display name plus, for live link fields, the data source name in
                // parentheses. A field shown as "Photo" from a source named "Source1" becomes
                // "Photo (Source1)". dataFieldTreeList_GetStateImage builds the same string to
                // find a compound subfield's icon, so both must change together.
                string displayFieldName = DataFieldDisplayNameManager.GetFieldDisplayName(fieldName) + (templateDataField.IsLiveLinkField ? string.Format(" ({0})", templateDataField.Field.InternalDataField.DataSource.DataSourceName) : "");
                // Subfield nodes carry the same design object as their compound parent. Selecting,
                // opening or deleting through a subfield therefore acts on the whole compound
                // object. Root nodes never get a Tag, which is how the handlers tell them apart.
                DevExpress.XtraTreeList.Nodes.TreeListNode fieldNode = dataFieldTreeList.AppendNode(displayFieldName, rootNode, new DesignObjectNodeInfo(m_designControl.Sides[designObjectParentField.Side], designObjectParentField));
                fieldNode.SetValue(DATA_FIELD_COLUMN, displayFieldName);

                if (templateDataField is TemplateObjectCompoundField)
                {
                    // Remove any previously registered event handlers
                    ((TemplateObjectCompoundField)templateDataField).CompoundFieldListChanged -= new EventHandler<ObjectChangedEventArgs<TemplateCompoundFieldList>>(compoundField_CompoundFieldListChanged);
                    ((TemplateObjectCompoundField)templateDataField).CompoundFieldListChanged += new EventHandler<ObjectChangedEventArgs<TemplateCompoundFieldList>>(compoundField_CompoundFieldListChanged);

                    foreach (ITemplateDataContainer subField in ((TemplateObjectCompoundField)templateDataField).CompoundFieldList)
                    {
                        AddDataFieldToTree(subField, designObjectParentField, fieldNode);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the appropriate image index for a given ITemplateDataContainer object.
        /// The indices are defined both in the form code and in the folderImageCollection;
        /// if you change one, you must change the other!
        /// </summary>
        /// <param name="templateDataContainer">The TemplateDataContainer to find an image for.</param>
        /// <returns>An integer representing the image index for the object.</returns>
        private int GetDataFieldImageIndex(ITemplateDataContainer templateDataContainer)
        {
            switch (templateDataContainer.FieldType)
            {
                case DataFieldType.Image:
                    if (!templateDataContainer.IsLiveLinkField)
                    {
                        return 2;
                    }
                    return 3;

                case DataFieldType.Signature:
                    if (!templateDataContainer.IsLiveLinkField)
                    {
                        return 6;
                    }
                    return 7;

                // Int fields get index 8 whether or not they are live link fields.
                case DataFieldType.Int:
                    return 8;

                default:
                    if (!templateDataContainer.IsLiveLinkField)
                    {
                        return 4;
                    }
                    return 5;
            }
        }

        /// <summary>
        /// Returns a tree list node from a point, presumably because the user has clicked or dragged on the
        /// tree list control.  Returns null if the point is outside the bounds of the tree list control.
        /// </summary>
        /// <param name="p">An Internal Point object.</param>
        /// <returns>The tree listnode which lies under the point.</returns>
        private DevExpress.XtraTreeList.Nodes.TreeListNode GetNodeFromPoint(Point p)
        {
            DevExpress.XtraTreeList.TreeListHitInfo hitInfo = dataFieldTreeList.CalcHitInfo(p);
            return hitInfo.Node;
        }

        /// <summary>
        /// Returns the data field node in the tree control from a specified point.
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private AsDesignObjectDrawn GetDesignObjectFromPoint(Point p)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode node = GetNodeFromPoint(p);
            if ((node != null) && (node.Tag is DesignObjectNodeInfo))
            {
                return (node.Tag as DesignObjectNodeInfo).DesignObject;
            }
            return null;
        }

        /// <summary>
        /// Deletes whichever TreeListNode in the DataFieldTreeList is selected.
        /// This is usually because the DELETE key is being called for the
        /// Application.
        /// </summary>
        private void DeleteCurrentlySelectedDataField()
        {
            if (dataFieldTreeList.Selection.Count > 0)
            {
                // Only the first selected node is deleted.
                DevExpress.XtraTreeList.Nodes.TreeListNode selectedNode = dataFieldTreeList.Selection[0];
                // Only nodes with design object info and a parent node can be deleted.  The root nodes cannot.
                if ((selectedNode.Tag != null) && (selectedNode.Tag is DesignObjectNodeInfo))
                {
                    // A node whose parent carries a Tag is a compound subfield and is not deleted
                    // on its own. Root nodes are already excluded by their null Tag.
                    if (selectedNode.ParentNode != null && selectedNode.ParentNode.Tag != null)
                    {
                        return;
                    }
                    AsDesignObjectDrawn dataField = (selectedNode.Tag as DesignObjectNodeInfo).DesignObject;
                    DataSourceManager.DesignControl.Sides[dataField.Side].UserDeleteObjects(new DesignObjectList(dataField));
                }
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Can capture keyboard events for the form so that DELETE will always remove a user
        /// data field (even if the label in the tree control is not selected)
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // The key is not consumed, so base processing still runs after the delete.
            if (keyData == Keys.Delete)
            {
                DeleteCurrentlySelectedDataField();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        void templateDataField_VisibilityChanged(object sender, EventArgs e)
        {
            PopulateControl();
        }


        /// <summary>
        /// Handles the modification of any data fields on a card side template.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void m_designControl_ObjectModified(object sender, ObjectModifiedEventArgs e)
        {
            if (e.ModifiedObject.TemplateObject is ITemplateDataContainer)
            {
                // On removal, focus moves to the folder holding the first node whose text matches
                // the removed field's display name. This happens before the tree is rebuilt.
                if (e.Action == ObjectAction.Remove && e.ModifiedObject is IDesignObjectDataField)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode fieldNode = dataFieldTreeList.FindNodeByFieldValue(DATA_FIELD_COLUMN, DataFieldDisplayNameManager.GetFieldDisplayName((e.ModifiedObject as IDesignObjectDataField).FieldName));
                    if (fieldNode != null)
                    {
                        dataFieldTreeList.SetFocusedNode(fieldNode.ParentNode);
                    }
                                      
                }               
                // This is skipped while GenerateTemplateFieldFromWholeCloth has
                // IgnoreAppletModified set. After a rebuild here, every node is expanded
                // regardless of the saved state.
                if (!Global.IgnoreAppletModified)
                {
                    PopulateControl();
                    dataFieldTreeList.ExpandAll();
                }
            }
        }

        void templateDataField_FieldNameChanged(object sender, ObjectChangedEventArgs<string> e)
        {
            PopulateControl();
        }

        void templateDataField_FieldTypeChanged(object sender, ObjectChangedEventArgs<DataField.DataFieldType> e)
        {
            PopulateControl();
        }

        void compoundField_CompoundFieldListChanged(object sender, ObjectChangedEventArgs<TemplateCompoundFieldList> e)
        {
            PopulateControl();
            dataFieldTreeList.ExpandAll();
        }

        /// <summary>
        /// Handles what happens when a user clicks in the tree list.
        /// If we get the name of a system field, that means that the user
        /// clicked on a folder and none of the right click menu options will
        /// be available.  Otherwise, we show a context menu for the user to
        /// select options from.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataFieldTreeList_MouseClick(object sender, MouseEventArgs e)
        {
            AsDesignObjectDrawn designObject = GetDesignObjectFromPoint(e.Location);
            if (designObject != null)
            {
                switch (e.Button)
                {
                    case MouseButtons.Left:
                    {
                        DesignControl.Sides[designObject.Side].SelectObject(designObject);
                        DesignControl.Refresh();
                    } break;
                    case MouseButtons.Right:
                    {
                        DesignControl.Sides[designObject.Side].SelectObject(designObject);
                        DesignControl.Refresh();

                        DevExpress.XtraTreeList.Nodes.TreeListNode node = GetNodeFromPoint(e.Location);
                        if (node != null)
                        {
                            string fieldName = node.GetDisplayText(DATA_FIELD_COLUMN);
                            // Nodes whose text is a system field name get selected but show no
                            // context menu.
                            if (!Global.SystemFields.Contains(fieldName))
                            {
                                dataFieldTreeList.SetFocusedNode(node);
                                popupMenu1.ShowPopup(barManager1, PointToScreen(e.Location));
                            }
                        }
                    } break;
                }
            }
        }

        /// <summary>
        /// If the user double-clicks on a data field, show the properties dialog for it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataFieldTreeList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            AsDesignObjectDrawn designObject = GetDesignObjectFromPoint(e.Location);
            if (designObject != null)
            {
                DataSourceManager.DesignControl.Sides[designObject.Side].ShowObjectPropertiesDialog(designObject, false, PropertiesInfo.Default);
            }
        }

        /// <summary>
        /// Gets the correct icon for each node.
        /// 
        /// Root nodes have images 0 and 1; data field nodes have other indices.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>        
        private void dataFieldTreeList_GetStateImage(object sender, DevExpress.XtraTreeList.GetStateImageEventArgs e)
        {
            // Only root nodes have a null Tag. They get index 1 when expanded and 0 when
            // collapsed.
            if (e.Node.Tag == null)
            {
                // Root nodes will be this case
                e.NodeImageIndex = e.Node.Expanded ? 1 : 0;
            }
            else if (e.Node.Tag != null && e.Node.Tag is DesignObjectNodeInfo)
            {
                AsDesignObjectDrawn designObject = (e.Node.Tag as DesignObjectNodeInfo).DesignObject;
                if (designObject is AsDesignObjectCompoundField)
                {
                    object field = e.Node.GetValue(DATA_FIELD_COLUMN);
                    if (field != null)
                    {
                        if (field is string)
                        {
                            AsDesignObjectCompoundField compoundField = designObject as AsDesignObjectCompoundField;
                            // A compound node and its subfield nodes share one design object. The
                            // node text is what tells the compound node apart from its subfields.
                            if (field.Equals(compoundField.FieldName))
                            {
                                e.NodeImageIndex = 9;
                            }
                            else
                            {
                                foreach (TemplateObjectText dataField in compoundField.FieldList)
                                {
                                    // This must match the text built in AddDataFieldToTree
                                    // exactly. When no subfield matches, no index is set for the
                                    // node.
                                    if ((DataFieldDisplayNameManager.GetFieldDisplayName(dataField.FieldName) + (dataField.IsLiveLinkField ? string.Format(" ({0})", dataField.Field.InternalDataField.DataSource.DataSourceName) : "")).Equals(field as string))
                                    {
                                        e.NodeImageIndex = GetDataFieldImageIndex(dataField);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (designObject is IDesignObjectDataField)
                {
                    e.NodeImageIndex = GetDataFieldImageIndex((designObject as IDesignObjectDataField).TemplateDataContainer);
                }
            }
            else  // Default
            {
                // Nodes whose Tag is not a DesignObjectNodeInfo get index 4.
                e.NodeImageIndex = 4;
            }
        }

        /// <summary>
        /// Sets up the event handler for a MouseDown event - mainly meant to capture the
        /// location of a control for a MouseUp event.  This can be used in conjunction with 
        /// the event handler above to determine whether or not a drag-and-drop is happening.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataFieldTreeList_MouseDown(object sender, MouseEventArgs e)
        {
            // The position is recorded for every button, but only MouseMove with the left button
            // uses it.
            mouseOrigin = e.Location;            
        }

        /// <summary>
        /// Sets up a mouse move event handler for drag and drop events in the tree
        /// control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataFieldTreeList_MouseMove(object sender, MouseEventArgs e)
        {            
            // MOUSE_POINT_INVALID means no press has been recorded. A drag starts only when the
            // left button is held and the pointer has moved more than MOUSE_DRAG_DELTA pixels on
            // either axis from the press point. From (10, 10), a move to (16, 10) starts one
            // because 6 > 5, but a move to (15, 14) does not.
            if ((e.Button == MouseButtons.Left) && (mouseOrigin != MOUSE_POINT_INVALID))
            {
                if (Math.Abs(e.X - mouseOrigin.X) > MOUSE_DRAG_DELTA || Math.Abs(e.Y - mouseOrigin.Y) > MOUSE_DRAG_DELTA)
                {                    
                    // The hit test uses the press point, so the dragged node is the one first
                    // pressed, not the one under the pointer now.
                    DevExpress.XtraTreeList.Nodes.TreeListNode origNode = dataFieldTreeList.CalcHitInfo(mouseOrigin).Node;

                    if ((origNode != null)
                        && (origNode != NonPrintableRootNode)
                        && (origNode != PrintableRootNode))
                    {
                        // We need an exemption here so that compound fields are always checked
                        // for the visibility of the parent node...
                        if (origNode.Tag != null && origNode.Tag is DesignObjectNodeInfo
                            && origNode.ParentNode != null && origNode.ParentNode.Tag != null
                            && origNode.ParentNode.Tag is DesignObjectNodeInfo
                            && (origNode.ParentNode.Tag as DesignObjectNodeInfo).DesignObject is AsDesignObjectCompoundField)
                        {                            
                            // Dragging a subfield drags its compound parent node instead, so the
                            // compound field changes folder as a whole.
                            DoDragDrop(origNode.ParentNode, DragDropEffects.Move);
                        }

                        // System image fields cannot be moved...
                        else if (origNode.Tag != null && origNode.Tag is DesignObjectNodeInfo
                            && (origNode.Tag as DesignObjectNodeInfo).DesignObject is AsDesignObjectImageField
                            && ((origNode.Tag as DesignObjectNodeInfo).DesignObject as AsDesignObjectImageField).FieldType == DataField.DataFieldType.SystemImage)
                        {
                            // System image field nodes start a drag whose allowed effects are
                            // None, so no move can complete.
                            DoDragDrop(origNode, DragDropEffects.None);
                        }
                        else
                        {
                            DoDragDrop(origNode, DragDropEffects.Move);
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// Handles what happens when one of the nodes in the tree list is dragged from
        /// one folder to another.  It will only permit moves between the two root folders.
        /// It updates the design object associated with the node; presumably, this will
        /// make the design control (i.e. the actual visual card design) update itself
        /// in response to the event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataFieldTreeList_DragDrop(object sender, DragEventArgs e)
        {            
            if (e.Data.GetDataPresent(typeof(DevExpress.XtraTreeList.Nodes.TreeListNode)))
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode node = (DevExpress.XtraTreeList.Nodes.TreeListNode)e.Data.GetData(typeof(DevExpress.XtraTreeList.Nodes.TreeListNode));
                // DragEventArgs reports screen coordinates, so they are converted to client
                // coordinates before hit testing.
                DevExpress.XtraTreeList.TreeListHitInfo hitInfo = dataFieldTreeList.CalcHitInfo(this.PointToClient(new Point(e.X, e.Y)));
                
                if (hitInfo.Node != null)
                {
                    // Can't assume that the user dropped on a root node (which is what we want here)
                    // so need to crawl up the tree until we find one or find nothing
                    for (DevExpress.XtraTreeList.Nodes.TreeListNode upOneNode = hitInfo.Node; upOneNode != null; upOneNode = upOneNode.ParentNode)
                    {
                        if ((upOneNode == NonPrintableRootNode) || (upOneNode == PrintableRootNode))
                        {
                            // Dropping onto the folder the node is already in still moves it,
                            // pushes an undo entry and sets its visibility.
                            dataFieldTreeList.MoveNode(node, upOneNode);
                            
                            if (node.Tag is DesignObjectNodeInfo && (node.Tag as DesignObjectNodeInfo).DesignObject != null)
                            {                                                                
                                AsDesignObjectDrawn designObject = (node.Tag as DesignObjectNodeInfo).DesignObject;

                                // Push an undo event onto the stack of undoable actions.
                                DesignControl.ActionHandler.Push(new CardObjectAction(CardActions.Modified, DesignControl.Sides[designObject.Side], new DesignObjectList(designObject.Clone())));

                                designObject.Visibility = upOneNode == NonPrintableRootNode ? FieldVisibility.NonPrintable : FieldVisibility.Printable;
                                designObject.Invalidate();                                
                            }
                            
                            // The drag origin is reset only after a completed drop.
                            mouseOrigin = MOUSE_POINT_INVALID;
                            break;
                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Handles what happens when a mouse pointer is dragged over the tree list control.
        /// Basically will permit a move if the point is inside the bounds of the control.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataFieldTreeList_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DevExpress.XtraTreeList.Nodes.TreeListNode)))
            {
                // Any dragged TreeListNode is accepted as a move.
                e.Effect = DragDropEffects.Move;
            }
        }

        #endregion

        private void deleteDataFieldBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DeleteCurrentlySelectedDataField();
        }

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                    components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataFieldTree));
            this.dataFieldTreeList = new DevExpress.XtraTreeList.TreeList();
            this.fieldNameColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.folderImageCollection = new System.Windows.Forms.ImageList(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.deleteDataFieldBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataFieldTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataFieldTreeList
            // 
            this.dataFieldTreeList.AllowDrop = true;
            this.dataFieldTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.fieldNameColumn});
            resources.ApplyResources(this.dataFieldTreeList, "dataFieldTreeList");
            this.dataFieldTreeList.Name = "dataFieldTreeList";
            this.dataFieldTreeList.OptionsBehavior.Editable = false;
            this.dataFieldTreeList.StateImageList = this.folderImageCollection;
            this.dataFieldTreeList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataFieldTreeList_MouseDown);
            this.dataFieldTreeList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dataFieldTreeList_MouseDoubleClick);
            this.dataFieldTreeList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dataFieldTreeList_MouseClick);
            this.dataFieldTreeList.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.dataFieldTreeList_GetStateImage);
            this.dataFieldTreeList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dataFieldTreeList_MouseMove);
            this.dataFieldTreeList.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataFieldTreeList_DragDrop);
            this.dataFieldTreeList.DragEnter += new System.Windows.Forms.DragEventHandler(this.dataFieldTreeList_DragEnter);
            // 
            // fieldNameColumn
            // 
            resources.ApplyResources(this.fieldNameColumn, "fieldNameColumn");
            this.fieldNameColumn.FieldName = "Field Name";
            this.fieldNameColumn.Name = "fieldNameColumn";
            // 
            // folderImageCollection
            // 
            this.folderImageCollection.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.folderImageCollection, "folderImageCollection");
            this.folderImageCollection.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.deleteDataFieldBarButtonItem});
            this.barManager1.MaxItemId = 1;
            // 
            // deleteDataFieldBarButtonItem
            // 
            resources.ApplyResources(this.deleteDataFieldBarButtonItem, "deleteDataFieldBarButtonItem");
            this.deleteDataFieldBarButtonItem.Id = 0;
            this.deleteDataFieldBarButtonItem.Name = "deleteDataFieldBarButtonItem";
            this.deleteDataFieldBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.deleteDataFieldBarButtonItem_ItemClick);
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.deleteDataFieldBarButtonItem)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // DataFieldTree
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataFieldTreeList);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "DataFieldTree";
            ((System.ComponentModel.ISupportInitialize)(this.dataFieldTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraTreeList.TreeList dataFieldTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn fieldNameColumn;
        private System.Windows.Forms.ImageList folderImageCollection;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem deleteDataFieldBarButtonItem;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        #endregion
    }

    
}
