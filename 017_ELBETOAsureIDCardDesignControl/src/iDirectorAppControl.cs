/*
 * Shows one iDirector application in the card-design editor: a property panel, a password panel,
 * and a tree of the application's fields, each with a child row naming the data field it is linked
 * to, plus an optional row for adding a field. The three-argument constructor stores the
 * application, design technology and data source manager, fills the panels, then builds the tree
 * through UpdateFieldTreeList. Every later edit calls UpdateFieldTreeList again, so the tree is
 * rebuilt from the template rather than patched node by node. Double-clicks and a right-click
 * popup menu dispatch on each node's Tag type to add, link, remove or change the access of fields.
 * FieldAdded and FieldRemoved tell the host about additions and removals.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ELBETO.iDirector;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Pairs a memory ID and a writable flag with an optional mapped field object.
    /// </summary>
    internal class MemoryMapNodeInfo
    {
        internal uint MemID;
        // This MemoryMapField is for fields mapped to application fields.
        internal ELBETO.iDirector.IDirMemoryMap MappedField;
        internal bool Writable;
        internal bool IsChildOfMappedField;

        internal MemoryMapNodeInfo(uint memID, bool writable)
        {
            this.MemID = memID;
            this.Writable = writable;
        }

        internal MemoryMapNodeInfo(uint memID, bool writable, DirObject mappedField) : this(memID, writable)
        {
            // The as cast leaves MappedField null when mappedField is null or is not an
            // IDirMemoryMap.
            this.MappedField = mappedField as IDirMemoryMap;
        }
    }
    
    public partial class iDirectorAppControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Column key used by SetValue and FindNodeByFieldValue; the constructor writes it over the
        /// designer's FieldName so both refer to the same column.
        /// </summary>
        private const string FIELDS_COLUMN_NAME = "FIELDS";

        #region FieldAdded Event
        /// <summary>
        /// The arguments after addedField carry the choices the user made in the add-field wizard,
        /// passed through unchanged by AddField.
        /// </summary>
        public delegate void FieldAddedEventHandler (
            object sender,
            DirApplicationObject parentAppObj,
            ELBETO.iDirector.DirObject addedField, 
            ELBETO.AsureID.Template.DataField.DataFieldType fieldDataType,
            ELBETO.AsureID.Template.FieldAccess fieldAccess,
            bool autoCreateDataField,
            bool textFieldIsUnicode,
            uint maxTextChars);
        public event FieldAddedEventHandler FieldAdded;
        #endregion

        #region Removed Event
        public event EventHandler FieldRemoved;
        #endregion

        /// <summary>
        /// These accessors read fields that only the three-argument constructor sets; on an
        /// instance built with the parameterless constructor they are null, and TechObj throws when
        /// it dereferences TechDesignObj.
        /// </summary>
        AsDesignObjectTechnology TechDesignObj
        {
            get { return _techDesignObj; }
        }

        ELBETO.AsureID.Template.ITemplateIDirectorTechnology TechObj
        {
            get { return this.TechDesignObj.TemplateIDirectorObject; }
        }

        DirApplicationObject DirApplication
        {
            get { return this._dirAppObj; }
        }

        DataSourceManager DataSourceManager
        {
            get
            {
                return _dataSourceManager;
            }
            set
            {
                _dataSourceManager = value;
            }
        }

        SortedList<Int32, UInt32> _fieldTable = new SortedList<Int32, UInt32>();
        ELBETO.iDirector.DirApplicationObject _dirAppObj;
        AsDesignObjectTechnology _techDesignObj;

        DataSourceManager _dataSourceManager;

        public iDirectorAppControl()
        {
            InitializeComponent();
            this.Fields.FieldName = FIELDS_COLUMN_NAME;
            // Order matters: treeList1_GetStateImage picks the add-field icon by the literal index
            // 2, so AddField must stay the third image added.
            this.TreeStateImageList.Images.Add(ELBETO.AsureID.Common.TemplateResources.ApplicationField);
            this.TreeStateImageList.Images.Add(ELBETO.AsureID.Common.TemplateResources.Database__2_);
            this.TreeStateImageList.Images.Add(ELBETO.AsureID.Common.TemplateResources.AddField);
        }

        // iDirectorAppControl ctor
        public iDirectorAppControl(DirApplicationObject appObj, AsDesignObjectTechnology techDesignObj, DataSourceManager dataSourceManager) :
            this()
        {
            // All three values are stored before anything else because UpdateFieldTreeList, called
            // last, reads them through TechObj, TechDesignObj and DirApplication.
            this._dirAppObj = appObj;

            this._techDesignObj = techDesignObj;

            this.DataSourceManager = dataSourceManager;

            //
            // display the Config Type if there is one
            //
            if (!String.IsNullOrEmpty(_dirAppObj.ConfigTypeName))
            {
                // A config type name such as X is shown as "X:"; without a name both controls keep
                // the text from the resources.
                this.configTypeNameLabel.Text = _dirAppObj.ConfigTypeName + ":";
                this.configTypeTextEdit.Text = _dirAppObj.ConfigType;
            }


            this.iDirectorPropControl1.DirDriver = appObj;
            // The password panel receives the application's Securitor together with the template
            // technology object.
            this.iDirectorPasswordControl1.InitPasswordControl(appObj.Securitor, techDesignObj.TemplateIDirectorObject);

                //Iterate Application Fields and write them to the treeview
            UpdateFieldTreeList();
        }

        /// <summary>
        /// Rebuilds the whole tree: one top-level row per application field, one child row for its
        /// data-field link, and an add-field row when the root allows writing.
        /// </summary>
        private void UpdateFieldTreeList()
        {
            // 
            // setup tree view for fields
            //

            ELBETO.AsureID.Template.ITemplateIDirectorTechnology templateTech = TechObj;
            ELBETO.iDirector.DirApplicationObject appObj = DirApplication;

            // The old nodes and their tag objects are discarded, so nothing from the previous
            // tree, such as the selection, carries over.
            treeList1.Nodes.Clear();

            foreach (DirObject field in templateTech.GetApplicationFields(appObj.ID))
            {
                // create a node for the field itself.
                string dataFieldName = templateTech.GetDataFieldName(appObj.ID, field.ID);
                // A field named X whose access description is D is shown as "X (D)".
                string fieldNameToDisplay = string.Format("{0} ({1})", field.Name, 
                    this.TechDesignObj.GetFieldAccessDescription(appObj.ID, field.ID));

                DevExpress.XtraTreeList.Nodes.TreeListNode newNode =
                    treeList1.AppendNode(fieldNameToDisplay, null, 
                    new FieldTagInfo(TechDesignObj, appObj.ID, field.ID, dataFieldName, 0));
                newNode.SetValue(FIELDS_COLUMN_NAME, fieldNameToDisplay);

                // A null or empty data field name shows the "not defined" resource text; otherwise
                // the display name is wrapped in double angle brackets.
                string fieldLinkName = dataFieldName != null && dataFieldName.Length > 0
                    ? string.Format("<<{0}>>", ELBETO.AsureID.Template.DataField.DataFieldDisplayNameManager.GetFieldDisplayName(dataFieldName))
                    : Properties.Resources.TechAppFieldLinkNotDefined;

                // The child row's FieldLinkTagInfo carries the same app and field IDs as its
                // parent, so link actions know which field to update.
                DevExpress.XtraTreeList.Nodes.TreeListNode linkedField = treeList1.AppendNode(fieldLinkName,
                    newNode,
                    new FieldLinkTagInfo (TechDesignObj, appObj.ID, field.ID, dataFieldName, 1));
                linkedField.SetValue(FIELDS_COLUMN_NAME, fieldLinkName);
            }

            // The add row is tagged with the constant string rather than its localized text, so
            // double-click and icon lookup can recognise it in any language.
            if (this._dirAppObj.Root.GetAccessLevel(AccessType.WRITE) != AccessLevel.NO_ACCESS)
            {
                treeList1.AppendNode(ELBETO.AsureID.CardDesign.Control.Properties.Resources.TechAddField,
                null, iDirectorAppControl.FIELD_ADD_STRING_TAG).SetValue(
                FIELDS_COLUMN_NAME, ELBETO.AsureID.CardDesign.Control.Properties.Resources.TechAddField);
            }

            // Expanding every node keeps the link rows visible under their fields.
            treeList1.ExpandAll();
        }

        private void AddField()
        {
            // The wizard is disposed by the using block whether the dialog is confirmed or
            // cancelled.
            using (ELBETO.AsureID.Common.Controls.iDirector.iDirectorApplicationWizard wizard =
                 new ELBETO.AsureID.Common.Controls.iDirector.iDirectorApplicationWizard(
                TechObj, this._dirAppObj, true))
            {
                wizard.Text = ELBETO.AsureID.CardDesign.Control.Properties.Resources.TechAddFieldWizardTitle;
                if (wizard.ShowDialog(ParentForm) == DialogResult.OK)
                {
                    if (wizard.AddedField != null)
                    {
                        // Subscribers run before the rebuild, so the refreshed tree reflects any
                        // data fields they create.
                        if (this.FieldAdded != null)
                        {
                            this.FieldAdded(this, this._dirAppObj,
                                wizard.AddedField, wizard.AddedFieldDataType, wizard.FieldAccess,
                                wizard.AutoCreateDataFields,
                                wizard.TextFieldIsUnicode, wizard.TextFieldMaxChars);
                        }
                        // The tree is rebuilt only when a field was actually added; a cancel or a
                        // wizard result with no field leaves it unchanged.
                        UpdateFieldTreeList();
                    }
                }
            }
        }

        void OpenDataFieldChooserForSelected(FieldTagInfo fieldInfo)
        {
            // Links the field to a data field chosen through the data source manager, starting
            // from the current link name, then refreshes the tree to show the new link text.
            TechDesignObj.LinkApplicationField(DataSourceManager, fieldInfo.AppID, fieldInfo.FieldID, fieldInfo.DataFieldName);

            DevExpress.XtraTreeList.Nodes.TreeListNode linkedField =
                this.treeList1.FindNodeByFieldValue(FIELDS_COLUMN_NAME, TechDesignObj.LocalizedName);

            UpdateFieldTreeList();
        }

        #region Save Properties
        public ELBETO.AsureID.Common.Controls.iDirector.SavePropertiesResult SaveProperties()
        {
            // Only the property panel's values are saved here; the password panel is not involved.
            return this.iDirectorPropControl1.SaveProperties();
        }
        #endregion

        /// <summary>
        /// A tag that implements IImageIndexor supplies its own icon index; the add-field row uses
        /// index 2; any other tag gets no state image set here.
        /// </summary>
        private void treeList1_GetStateImage(object sender, DevExpress.XtraTreeList.GetStateImageEventArgs e)
        {
            // Item is an Application Field
            if (e.Node.Tag is ELBETO.AsureID.Common.IImageIndexor)
            {
                e.NodeImageIndex = (e.Node.Tag as ELBETO.AsureID.Common.IImageIndexor).ImageIndex;
            }
            else if (e.Node.Tag is string && (e.Node.Tag as string).Equals(FIELD_ADD_STRING_TAG))
            {
                e.NodeImageIndex = 2;
            }
        }

        const string FIELD_ADD_STRING_TAG = "Add Field";

        private void treeList1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                DevExpress.XtraTreeList.TreeListHitInfo hitInfo = treeList1.CalcHitInfo(e.Location);
                if (hitInfo.Node != null)
                {
                    // Menu items persist between popups, so every item is reset to disabled or
                    // hidden before the clicked node turns on the ones it allows.
                    this.removeFieldBarButtonItem.Enabled = false;
                    this.linkFieldButtonItem.Enabled = false;
                    this.convertFieldFromReadToWriteBarButtonItem.Visibility =
                        this.convertFieldFromWriteToReadBarButtonItem.Visibility =
                        DevExpress.XtraBars.BarItemVisibility.Never;

                    // Item is an Linking node

                    if (hitInfo.Node.Tag is FieldLinkTagInfo)
                    {
                        // The link check must come first: a FieldLinkTagInfo is accepted wherever
                        // a FieldTagInfo is expected (see treeList1_DoubleClick), so testing
                        // FieldTagInfo first would send link rows down the field branch.
                        this.linkFieldButtonItem.Enabled = true;
                    }
                    else if (hitInfo.Node.Tag is FieldTagInfo)
                    {
                        if (this._dirAppObj.Root.GetAccessLevel(AccessType.WRITE) != AccessLevel.NO_ACCESS)
                        {
                            this.removeFieldBarButtonItem.Enabled = true;
                        }

                        FieldTagInfo fieldInfo = hitInfo.Node.Tag as FieldTagInfo;
                        ELBETO.AsureID.Template.Objects.TechnologyApplicationInfo templateObj =
                            this.TechObj.GetActiveApplicationInfo(fieldInfo.AppID);

                        ELBETO.AsureID.Template.FieldAccess fieldReadWriteAccess =
                            this.TechObj.GetFieldReadWriteAccess(fieldInfo.AppID, fieldInfo.FieldID);

                        // Access can only be switched when the application is both readable and
                        // writable; a read-only field offers conversion to write, and any other
                        // access offers conversion to read.
                        if (templateObj.Writable && templateObj.Readable)
                        {
                            if (fieldReadWriteAccess == ELBETO.AsureID.Template.FieldAccess.ReadOnly)
                            {
                                this.convertFieldFromReadToWriteBarButtonItem.Visibility =
                                    DevExpress.XtraBars.BarItemVisibility.Always;
                            }
                            else
                            {
                                this.convertFieldFromWriteToReadBarButtonItem.Visibility =
                                    DevExpress.XtraBars.BarItemVisibility.Always;
                            }
                        }
                        this.linkFieldButtonItem.Enabled = true;
                    }
                    // The menu opens for any node hit, including the add-field row where every
                    // item stays disabled; its items then act on treeList1.Selection, not on the
                    // node under the cursor.
                    this.popupMenu1.ShowPopup(treeList1.PointToScreen(e.Location));
                }
            }
        }

        private void treeList1_DoubleClick(object sender, EventArgs e)
        {
            // The designer turns off expand-on-double-click, so a double-click only triggers these
            // actions; field rows themselves do nothing here.
            DevExpress.XtraTreeList.TreeListMultiSelection selection = this.treeList1.Selection;
            if (selection.Count == 1)
            {
                object item = selection[0].Tag;
                if (item is FieldLinkTagInfo)
                {
                    OpenDataFieldChooserForSelected(item as FieldLinkTagInfo);
                }
                else if (item is string && (item as string).Equals(FIELD_ADD_STRING_TAG))
                {
                    AddField();
                }
            }
        }

        private void removeFieldBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DevExpress.XtraTreeList.TreeListMultiSelection selection = this.treeList1.Selection;
            if (selection.Count == 1)
            {
                object item = selection[0].Tag;
                //remove application field
                if (item is FieldTagInfo &&
                    !(item is FieldLinkTagInfo))
                {
                    FieldTagInfo fieldInfo = item as FieldTagInfo;
                    DirObject field = this._dirAppObj.GetObject(fieldInfo.FieldID);
                    // A field ID no longer found in the application is ignored without removing
                    // anything or raising the event.
                    if (field != null)
                    {
                        this.TechDesignObj.TemplateIDirectorObject.RemoveApplicationField(fieldInfo.AppID, field);
                        this.UpdateFieldTreeList();

                        // The event is raised after the rebuild and carries no information about
                        // which field was removed.
                        if (this.FieldRemoved != null)
                        {
                            this.FieldRemoved(this, EventArgs.Empty);
                        }
                    }
                }
            }

        }

        private void linkFieldButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DevExpress.XtraTreeList.TreeListMultiSelection selection = this.treeList1.Selection;
            // Both field rows and their link rows pass this check, and either one links the same
            // field.
            if (selection.Count == 1 && selection[0].Tag is FieldTagInfo)
            {
                OpenDataFieldChooserForSelected(selection[0].Tag as FieldTagInfo);
            }        
        }

        private void convertFieldFromReadToWriteBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DevExpress.XtraTreeList.TreeListMultiSelection selection = this.treeList1.Selection;
            if (selection.Count == 1 && selection[0].Tag is FieldTagInfo)
            {
                FieldTagInfo fieldInfo = selection[0].Tag as FieldTagInfo;
                // The field's own design technology performs the change; the rebuild then
                // refreshes the access description shown in the row text.
                fieldInfo.DesignTechnology.ChangeApplicationFieldAccess(DataSourceManager,
                    fieldInfo, ELBETO.AsureID.Template.FieldAccess.ReadWrite);
                UpdateFieldTreeList();
            }
        }

        private void convertFieldFromWriteToReadBarButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            DevExpress.XtraTreeList.TreeListMultiSelection selection = this.treeList1.Selection;
            if (selection.Count == 1 && selection[0].Tag is FieldTagInfo)
            {
                FieldTagInfo fieldInfo = selection[0].Tag as FieldTagInfo;
                // Same flow as the read-to-write handler, with ReadOnly as the target access.
                fieldInfo.DesignTechnology.ChangeApplicationFieldAccess(DataSourceManager,
                    (selection[0].Tag as FieldTagInfo), ELBETO.AsureID.Template.FieldAccess.ReadOnly);
                UpdateFieldTreeList();
            }
        }
    }
}
