/*
 * Shows the smart-chip technologies of a card design as a tree and lets the user edit them through
 * double-clicks and a right-click menu. Each chip is a root node, found by its localized name in
 * the single column. Beneath it, UpdateChipApplications rebuilds application nodes, their field
 * nodes, one link or description node per field and, when more applications are available, an "add
 * application" node. Every node carries a tag object whose type decides its image, which menu
 * items are enabled and what a double-click runs. Most actions dereference DataSourceManager and
 * then rebuild the chip's subtree, so DataSourceManager has to be set first. Chips are added and
 * removed through events of the TechnologyList assigned to TechList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.CardDesign.Control.Properties;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class TechnologyNavBar : UserControl, ITechnologyTree
    {
        /// <summary>
        /// Serves both as the bound field name of the single column and as the key every
        /// FindNodeByFieldValue call searches, so node labels set with SetValue under this name are
        /// what chip lookups match.
        /// </summary>
        private const string SMART_CHIP_FIELD_NAME = "Smart Chip Applications";

        /// <summary>
        /// Maps a technology driver name to its position in TreeStateImageList. It is static, so it
        /// is filled once, by the first instance constructed, and shared by all later instances.
        /// Positions start at 6 because the six fixed images come first.
        /// </summary>
        internal static SortedList<string, int> m_techDriverImageIndexTable = new SortedList<string, int>(4);

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn Format;
        /// <summary>
        /// Image order matters because tags and GetStateImage refer to images by position: 0 and 1
        /// are the folder pair chosen by expansion state, 2 database, 3 add-application, 4
        /// application, 5 application field, and device images follow from 6.
        /// </summary>
        private System.Windows.Forms.ImageList TreeStateImageList;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem removeChipBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem addApplicationsBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem removeApplicationBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem linkFieldButtonItem;
        private DevExpress.XtraBars.BarButtonItem convertReadToWriteButtonItem;
        private DevExpress.XtraBars.BarButtonItem convertWriteToReadButtonItem;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;

        /// <summary>
        /// Runs the parameterless constructor first, so the tree and images exist before the
        /// TechList setter subscribes to the list's events.
        /// </summary>
        public TechnologyNavBar(TechnologyList techList)
            : this()
        {
            TechList = techList;
        }

        public TechnologyNavBar()
        {
            // Must run first, because it creates the tree, column and image list that the
            // following lines fill.
            InitializeComponent();

            Format.FieldName = SMART_CHIP_FIELD_NAME;

            TreeStateImageList.Images.Add(TemplateResources.Folder_01);
            TreeStateImageList.Images.Add(TemplateResources.Folder_02);
            TreeStateImageList.Images.Add(TemplateResources.Database__2_);
            TreeStateImageList.Images.Add(TemplateResources.Add_application);
            TreeStateImageList.Images.Add(TemplateResources.Application);
            TreeStateImageList.Images.Add(TemplateResources.ApplicationField);

            // With three entries in DeviceInfoList, for example, those drivers get 6, 7 and 8, the
            // command-line driver 9, the ISE driver 10 and the mini driver 11. Each table entry is
            // paired with one image add, so the counter keeps matching the list position. A
            // repeated driver name would make SortedList.Add throw.
            if (m_techDriverImageIndexTable.Count == 0)
            {
                int imageListIndex = 6;
                foreach (TechnologyDeviceInfo devInfo in TemplateIDirectorTechnology.DeviceInfoList)
                {
                    m_techDriverImageIndexTable.Add(devInfo.DriverName, imageListIndex++);
                    TreeStateImageList.Images.Add(devInfo.TechImage16x16);
                }

                TechnologyDeviceInfo cmdLineDevInfo = TemplateCommandLineTechnology.CommandLineDeviceInfo;
                m_techDriverImageIndexTable.Add(cmdLineDevInfo.DriverName, imageListIndex++);
                TreeStateImageList.Images.Add(cmdLineDevInfo.TechImage16x16);

                TechnologyDeviceInfo iseDevInfo = TemplateIseTechnology.GetTemplateIseDeviceInfo(false);
                m_techDriverImageIndexTable.Add(iseDevInfo.DriverName, imageListIndex++);
                TreeStateImageList.Images.Add(cmdLineDevInfo.TechImage16x16);

                TechnologyDeviceInfo miniDevInfo = TemplateMiniTechnology.MiniTechnologyDeviceInfo;
                m_techDriverImageIndexTable.Add(miniDevInfo.DriverName, imageListIndex++);
                TreeStateImageList.Images.Add(cmdLineDevInfo.TechImage16x16);
            }


            // The mouse handlers are attached here, while InitializeComponent wires only
            // GetStateImage and the menu items.
            treeList1.MouseDoubleClick += new MouseEventHandler(treeList1_MouseDoubleClick);
            treeList1.MouseClick += new MouseEventHandler(treeList1_MouseClick);
        }

        /// <summary>
        /// Tag for a chip's root node. Its image comes from the driver table, so a driver name not
        /// registered there makes ImageIndex throw KeyNotFoundException when the node is drawn.
        /// </summary>
        private class TechnologyTagInfo : IImageIndexor, ITechnologyInfoContainer
        {
            public TechnologyTagInfo(IDesignObjectTechnology techObject)
            {
                DesignTechnology = techObject;
            }
            #region IImageIndexor Members

            public int ImageIndex
            {
                get { return m_techDriverImageIndexTable[DesignTechnology.DriverName]; }
            }

            #endregion

            #region ITechnologyInfoContainer Members

            /// <summary>
            /// Public as a field as well as through the property; the right-click handler reads the
            /// field directly.
            /// </summary>
            public IDesignObjectTechnology m_TechnologyObject;
            public IDesignObjectTechnology DesignTechnology
            {
                get { return m_TechnologyObject; }
                set { m_TechnologyObject = value; }
            }

            #endregion
        }

        /// <summary>
        /// Tag for the "add application" node under a chip. It always reports image 3 and carries
        /// the chip's technology, so the add action knows which chip to extend.
        /// </summary>
        private class AddApplicationTag : IImageIndexor, ITechnologyInfoContainer
        {
            public AddApplicationTag(IDesignObjectTechnology techObj)
            {
                DesignTechnology = techObj;
            }

            #region IImageIndexor Members

            public int ImageIndex
            {
                get { return 3; }
            }

            #endregion

            #region ITechnologyInfoContainer Members

            public IDesignObjectTechnology m_TechnologyObject;
            public IDesignObjectTechnology DesignTechnology
            {
                get { return m_TechnologyObject; }
                set { m_TechnologyObject = value; }
            }

            #endregion
        }

        #region ITechnologyTree Members

        public DataSourceManager DataSourceManager { get; set; }

        private TechnologyList m_techList;
        /// <summary>
        /// The setter subscribes to ItemAdded and ItemRemoved so the tree follows the list;
        /// assigning null subscribes to nothing.
        /// </summary>
        public TechnologyList TechList
        {
            get { return m_techList; }
            set
            {
                m_techList = value;
                if (m_techList != null)
                {
                    m_techList.ItemRemoved += new ChangeReportingList<IDesignObjectTechnology>.ListItemModifiedEventHandler(TechList_ItemRemoved);
                    m_techList.ItemAdded += new ChangeReportingList<IDesignObjectTechnology>.ListItemModifiedEventHandler(TechList_ItemAdded);
                }
            }
        }

        /// <summary>
        /// A node whose label already equals the localized name is reused instead of duplicated, so
        /// calling this twice for one chip only rebuilds its children. The node is created with the
        /// technology object's name, then SetValue sets the column to the localized name, which is
        /// what all later lookups match.
        /// </summary>
        public void AddChip(IDesignObjectTechnology technologyObject)
        {
            string technologyDisplayName = technologyObject.LocalizedName;
            TreeListNode chipNode;
            if (treeList1.FindNodeByFieldValue(SMART_CHIP_FIELD_NAME, technologyDisplayName) == null)
            {
                chipNode = treeList1.AppendNode(technologyObject.TechObject.Name, null, new TechnologyTagInfo(technologyObject));
                chipNode.SetValue(SMART_CHIP_FIELD_NAME, technologyDisplayName);
            }
            else
            {
                chipNode = treeList1.FindNodeByFieldValue(SMART_CHIP_FIELD_NAME, technologyDisplayName);
            }

            UpdateChipApplications(chipNode, technologyObject);
            chipNode.ExpandAll();
        }

        /// <summary>
        /// Failures while finding or removing the node are logged rather than thrown, so a list
        /// event never gets an exception from here. A chip with no node is ignored.
        /// </summary>
        public void RemoveChip(IDesignObjectTechnology technologyObject)
        {
            try
            {
                TreeListNode chipNode = treeList1.FindNodeByFieldValue(SMART_CHIP_FIELD_NAME, technologyObject.LocalizedName);
                if (chipNode != null)
                {
                    treeList1.Nodes.Remove(chipNode);
                    treeList1.Refresh();
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
            }
        }

        /// <summary>
        /// Looks the chip node up by localized name and delegates; if no node matches, the private
        /// overload does nothing.
        /// </summary>
        public void UpdateChipApplications(IDesignObjectTechnology technologyObject)
        {
            TreeListNode chipNode = treeList1.FindNodeByFieldValue(SMART_CHIP_FIELD_NAME, technologyObject.LocalizedName);
            UpdateChipApplications(chipNode, technologyObject);
        }
        
        #endregion

        /// <summary>
        /// Throws away every child of the chip node and builds them again from the technology
        /// object, so any change elsewhere is shown by one call. For each active application it
        /// adds the application node (its tag gets 4, the application image's position). Under it
        /// goes one node per field labeled "name (access)", e.g. "Serial (Read)" when the access
        /// description is "Read". Under each field goes one node holding either the field
        /// description or its data link.
        /// </summary>
        private void UpdateChipApplications(TreeListNode chipNode, IDesignObjectTechnology technologyObject)
        {
            if (chipNode != null)
            {
                // Clearing first keeps the rebuild from appending duplicates beside the old nodes.
                chipNode.Nodes.Clear();

                // add applications
                IList<TechnologyApplicationInfo> ownedApps = technologyObject.GetActiveApplicationInfoObjects();
                foreach (TechnologyApplicationInfo ownedApp in ownedApps)
                {
                    string ownedAppName = ownedApp.Name;
                    TreeListNode appNode = treeList1.AppendNode(ownedAppName, chipNode, new ApplicationTagInfo(ownedApp.ID, 4, technologyObject));
                    appNode.SetValue(SMART_CHIP_FIELD_NAME, ownedAppName);

                    // add fields
                    List<TechnologyFieldInfo> fields = technologyObject.GetApplicationFieldInfoObjects(ownedApp.ID);
                    foreach (TechnologyFieldInfo field in fields)
                    {
                        string fieldName = string.Format("{0} ({1})", field.Name, technologyObject.GetFieldAccessDescription(ownedApp.ID, field.ID));
                        string dataFieldName = field.LinkedDataFieldName;
                        TreeListNode fieldNode = treeList1.AppendNode(fieldName, appNode, new FieldTagInfo(technologyObject, ownedApp.ID,
                            field.ID, dataFieldName, 5));
                        fieldNode.SetValue(SMART_CHIP_FIELD_NAME, fieldName);

                        // A described field shows its description instead of the data link, but
                        // the node still gets a FieldLinkTagInfo, so double-clicking it still runs
                        // the link action.
                        if (field.UseDescription)
                        {
                            TreeListNode fieldDescriptionNode = treeList1.AppendNode(field.Description, fieldNode, new FieldLinkTagInfo(technologyObject, ownedApp.ID,
                            field.ID, dataFieldName, 2));
                            fieldDescriptionNode.SetValue(SMART_CHIP_FIELD_NAME, field.Description);
                        }
                        else
                        {
                            // A linked field reads like "<<Name>>", built from the data field's
                            // display name; a null or empty link name shows the not-defined
                            // resource text instead.
                            string fieldLinkName = (dataFieldName != null && dataFieldName.Length > 0) ? "<<" + DataFieldDisplayNameManager.GetFieldDisplayName(dataFieldName) + ">>" : Resources.TechAppFieldLinkNotDefined;
                            TreeListNode fieldLinkNode = treeList1.AppendNode(fieldLinkName, fieldNode, new FieldLinkTagInfo(technologyObject, ownedApp.ID,
                            field.ID, dataFieldName, 2));
                            fieldLinkNode.SetValue(SMART_CHIP_FIELD_NAME, fieldLinkName);
                        }
                    }
                }

                //add "Add an application" node (if applications are available)
                List<TechnologyApplicationInfo> availableApps = technologyObject.GetAvailableApplications();
                // Compares counts only: with one owned and three available applications the add
                // node appears, and with equal counts it is left out.
                if (ownedApps.Count < availableApps.Count)
                {
                    TreeListNode appNode = treeList1.AppendNode(Resources.AddApplication, chipNode, new AddApplicationTag(technologyObject));
                    appNode.SetValue(SMART_CHIP_FIELD_NAME, Resources.AddApplication);
                }

                // Expanded again because all children were just replaced.
                chipNode.ExpandAll();

            }
        }

        private void AddApplications(IDesignObjectTechnology techDesignObj)
        {
            // The technology object performs the addition; a null result means nothing was added,
            // and the tree is left alone.
            TechnologyApplicationInfo applicationInfo = techDesignObj.AddApplicationToChip(DataSourceManager);
            if (applicationInfo != null)
            {
                TreeListNode chipNode = treeList1.FindNodeByFieldValue(SMART_CHIP_FIELD_NAME, techDesignObj.LocalizedName);
                UpdateChipApplications(chipNode, techDesignObj);
            }
        }

        private void RemoveApplication(IDesignObjectTechnology techDesignObj, TechnologyApplicationInfo appInfo)
        {
            // The design control removes the application, then the chip's subtree is rebuilt after
            // looking the node up again by name.
            DataSourceManager.DesignControl.RemoveApplication(techDesignObj, appInfo);
            UpdateChipApplications(techDesignObj);
        }

        private void ShowChipProperties(IDesignObjectTechnology techObj)
        {
            // The card is marked modified only when the properties dialog reports a change; the
            // application and field dialogs below follow the same pattern.
            if (techObj.ShowProperties(DataSourceManager, false))
            {
                DataSourceManager.DesignControl.ActionHandler.NotifyCardModified();
            }
        }

        private void ShowApplicationProperties(IDesignObjectTechnology designTechObj, uint appID)
        {
            if (designTechObj.ShowApplicationProperties(DataSourceManager, appID))
            {
                DataSourceManager.DesignControl.ActionHandler.NotifyCardModified();
            }
        }

        private void ShowFieldProperties(IDesignObjectTechnology designTechObj, uint appID, uint fieldID)
        {
            if (designTechObj.ShowFieldProperties(DataSourceManager, appID, fieldID))
            {
                DataSourceManager.DesignControl.ActionHandler.NotifyCardModified();
            }
        }

        private void LinkFieldToData(IDesignObjectTechnology designObjectTechnology, uint appID, uint fieldID, string dataFieldName)
        {
            // The subtree is rebuilt so the link node shows the new "<<Name>>" text or the
            // not-defined text.
            designObjectTechnology.LinkApplicationField(DataSourceManager, appID, fieldID, dataFieldName);
            TreeListNode chipNode = treeList1.FindNodeByFieldValue(SMART_CHIP_FIELD_NAME, designObjectTechnology.LocalizedName);
            UpdateChipApplications(chipNode, designObjectTechnology);
        }

        /// <summary>
        /// Acts only when exactly one node is selected and it carries a FieldTagInfo; the
        /// right-click handler makes the clicked node the sole selection.
        /// </summary>
        private void ChangeSelectedFieldAccess(FieldAccess fieldAccess)
        {
            TreeListMultiSelection currentSelection = treeList1.Selection;

            if (currentSelection.Count == 1 && currentSelection[0].Tag is FieldTagInfo)
            {
                FieldTagInfo fieldInfo = (FieldTagInfo)currentSelection[0].Tag;
                fieldInfo.DesignTechnology.ChangeApplicationFieldAccess(DataSourceManager, fieldInfo, fieldAccess);
                UpdateChipApplications(fieldInfo.DesignTechnology);
                DataSourceManager.DesignControl.ActionHandler.NotifyCardModified();
            }
        }


        /// <summary>
        /// Tags that know their image use it; any other node shows folder image 1 when expanded and
        /// 0 when collapsed.
        /// </summary>
        private void treeList1_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            if (e.Node.Tag is IImageIndexor)
            {
                e.NodeImageIndex = (e.Node.Tag as IImageIndexor).ImageIndex;
            }
            else
            {
                e.NodeImageIndex = e.Node.Expanded ? 1 : 0;
            }
        }

        /// <summary>
        /// Only right clicks act. The clicked node becomes the sole selection so the menu items,
        /// which read treeList1.Selection, act on it. Clicking empty space shows no menu.
        /// </summary>
        private void treeList1_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeListHitInfo hitInfo = treeList1.CalcHitInfo(e.Location);
                treeList1.Selection.UnselectAll();
                treeList1.Selection.SelectNode(hitInfo.Node);
                
                if (hitInfo.Node != null)
                {
                    // Every node type starts with these four items disabled, then its branch
                    // enables what applies; the remove-chip item ends up enabled only for chip
                    // nodes.
                    removeChipBarButtonItem.Enabled = false;
                    addApplicationsBarButtonItem.Enabled = false;
                    removeApplicationBarButtonItem.Enabled = false;
                    linkFieldButtonItem.Enabled = false;

                    if (hitInfo.Node.Tag is TechnologyTagInfo)
                    {
                        removeChipBarButtonItem.Enabled = true;
                        IDesignObjectTechnology techObject = (hitInfo.Node.Tag as TechnologyTagInfo).m_TechnologyObject;

                        // The mini technology may always add applications. Others may add only
                        // while active applications are fewer than MaxApplications: one active of
                        // a maximum of two enables it, two of two disables it.
                        if (techObject.TechObject.DriverName == TemplateMiniTechnology.MINI_TECH_NAME)
                        {
                            addApplicationsBarButtonItem.Enabled = true;
                        }
                        else
                        {
                            addApplicationsBarButtonItem.Enabled = techObject.GetActiveApplicationInfoObjects().Count < techObject.TechObject.MaxApplications;
                        }
                    }
                    else if (hitInfo.Node.Tag is AddApplicationTag)
                    {
                        IDesignObjectTechnology techObj = (hitInfo.Node.Tag as AddApplicationTag).m_TechnologyObject;
                        addApplicationsBarButtonItem.Enabled = techObj.GetActiveApplicationInfoObjects().Count < techObj.TechObject.MaxApplications;
                    }
                    else if (hitInfo.Node.Tag is FieldLinkTagInfo)
                    {
                        // Link nodes are tested before field nodes, so a link node takes this
                        // branch and never reaches the access-conversion checks below.
                        linkFieldButtonItem.Enabled = true;
                    }
                    else if (hitInfo.Node.Tag is FieldTagInfo)
                    {
                        linkFieldButtonItem.Enabled = true;

                        FieldTagInfo fieldInfo = (FieldTagInfo)hitInfo.Node.Tag;
                        // Both conversion items are hidden first. Only an application that is both
                        // readable and writable shows one, the item that flips the field's current
                        // access: a Read field offers Read-to-Write, anything else Write-to-Read.
                        convertWriteToReadButtonItem.Visibility = convertReadToWriteButtonItem.Visibility = BarItemVisibility.Never;                        
                        if (fieldInfo.DesignTechnology.TechObject is ITemplateIDirectorTechnology)
                        {
                            TechnologyApplicationInfo app = fieldInfo.DesignTechnology.TechObject.GetActiveApplicationInfo(fieldInfo.AppID);
                            FieldAccess fieldAccess = (fieldInfo.DesignTechnology.TechObject as ITemplateIDirectorTechnology).GetFieldReadWriteAccess(fieldInfo.AppID, fieldInfo.FieldID);
                            if (app.Writable && app.Readable)
                            {
                                if (fieldAccess == FieldAccess.Read)
                                {
                                    convertReadToWriteButtonItem.Visibility = BarItemVisibility.Always;
                                }
                                else
                                {
                                    convertWriteToReadButtonItem.Visibility = BarItemVisibility.Always;
                                }
                            }
                        }
                    }
                    else if (hitInfo.Node.Tag is ApplicationTagInfo)
                    {
                        // For an application node the add item is enabled without checking
                        // MaxApplications.
                        removeApplicationBarButtonItem.Enabled = true;
                        addApplicationsBarButtonItem.Enabled = true;
                    }

                    // The click point is converted to screen coordinates, which is what ShowPopup
                    // expects.
                    popupMenu1.ShowPopup(treeList1.PointToScreen(e.Location));
                }

            }
        }

        /// <summary>
        /// Double-click runs the node's main action; the designer turned off AllowExpandOnDblClick
        /// so the same click doesn't also toggle the node. Like the right-click handler, it tests
        /// FieldLinkTagInfo before FieldTagInfo.
        /// </summary>
        private void treeList1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeListHitInfo hitInfo = treeList1.CalcHitInfo(e.Location);
            if (hitInfo.Node != null)
            {
                if (hitInfo.Node.Tag is TechnologyTagInfo)
                {
                    ShowChipProperties( (hitInfo.Node.Tag as TechnologyTagInfo).DesignTechnology );
                }
                else if (hitInfo.Node.Tag is AddApplicationTag)
                {
                    IDesignObjectTechnology techDesignObj = (hitInfo.Node.Tag as AddApplicationTag).DesignTechnology;
                    AddApplications(techDesignObj);
                }
                else if (hitInfo.Node.Tag is FieldLinkTagInfo)
                {
                    FieldLinkTagInfo fieldInfo = hitInfo.Node.Tag as FieldLinkTagInfo;
                    LinkFieldToData(fieldInfo.DesignTechnology, fieldInfo.AppID, fieldInfo.FieldID, fieldInfo.DataFieldName);
                }
                else if (hitInfo.Node.Tag is FieldTagInfo)
                {
                    FieldTagInfo fieldInfo = hitInfo.Node.Tag as FieldTagInfo;
                    ShowFieldProperties(fieldInfo.DesignTechnology, fieldInfo.AppID, fieldInfo.FieldID);
                }
                else if (hitInfo.Node.Tag is ApplicationTagInfo)
                {
                    ApplicationTagInfo appInfo = (ApplicationTagInfo)hitInfo.Node.Tag;
                    ShowApplicationProperties(appInfo.DesignTechnology, appInfo.AppID);
                }
            }
        }

        private void AddApplications_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            TreeListMultiSelection currentSelection = treeList1.Selection;
            // Any tag implementing ITechnologyInfoContainer qualifies, so both chip nodes and
            // add-application nodes lead to AddApplications on their chip.
            if (currentSelection.Count == 1 && currentSelection[0].Tag is ITechnologyInfoContainer)
            {
                AddApplications((currentSelection[0].Tag as ITechnologyInfoContainer).DesignTechnology);
            }
        }

        private void RemoveApplication_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            TreeListMultiSelection currentSelection = treeList1.Selection;
            if (currentSelection.Count == 1 && currentSelection[0].Tag is ApplicationTagInfo)
            {
                ApplicationTagInfo appInfo = (ApplicationTagInfo)currentSelection[0].Tag;
                TechnologyApplicationInfo application = appInfo.DesignTechnology.GetActiveApplicationInfo(appInfo.AppID);

                // Removal happens only after the user answers Yes; the message names the chip and
                // the application.
                if (XtraMessageBox.Show(string.Format("Are you sure you want to remove {0} application {1}?", appInfo.DesignTechnology.LocalizedName, application.Name),
                    Resources.WarningDialogCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    RemoveApplication(appInfo.DesignTechnology, application);
                }
            }
        }

        private void LinkField_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            TreeListMultiSelection currentSelection = treeList1.Selection;
            if (currentSelection.Count == 1 && currentSelection[0].Tag is FieldTagInfo)
            {
                FieldTagInfo fieldInfo = (FieldTagInfo)currentSelection[0].Tag;
                LinkFieldToData(fieldInfo.DesignTechnology, fieldInfo.AppID, fieldInfo.FieldID, fieldInfo.DataFieldName);
            }
        }

        /// <summary>
        /// Removes the whole technology from the design through the design control, identified by
        /// its device info. This handler doesn't touch the tree; the node goes only when RemoveChip
        /// runs, as on TechList's ItemRemoved event.
        /// </summary>
        private void Remove_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            TreeListMultiSelection currentSelection = treeList1.Selection;
            if (currentSelection.Count == 1 && currentSelection[0].Tag is ITechnologyInfoContainer)
            {
                ITechnologyInfoContainer tagInfo = (ITechnologyInfoContainer)currentSelection[0].Tag;
                DataSourceManager.DesignControl.RemoveTechnology(tagInfo.DesignTechnology.GetDeviceInfo(), true);                
            }
        }
        /// <summary>
        /// Both conversion items share ChangeSelectedFieldAccess and differ only in the target
        /// access.
        /// </summary>
        private void convertWriteToReadButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ChangeSelectedFieldAccess(FieldAccess.Read);
        }

        private void convertReadToWriteButtonItem_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ChangeSelectedFieldAccess(FieldAccess.Write);
        }

        #region TechnologyList Events
        /// <summary>
        /// Keeps the tree in step with TechList: an added technology gets a chip node, and a
        /// removed one loses its node.
        /// </summary>
        private void TechList_ItemAdded(object sender, ChangeReportingList<IDesignObjectTechnology>.ListItemEventArgs listArgs)
        {
            AddChip(listArgs.Item);
        }

        private void TechList_ItemRemoved(object sender, ChangeReportingList<IDesignObjectTechnology>.ListItemEventArgs listArgs)
        {
            RemoveChip(listArgs.Item);
        } 
        #endregion

        /// <summary>
        /// Disposing the components container also disposes the image list, popup menu and bar
        /// manager that were created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: one read-only column bound to SMART_CHIP_FIELD_NAME, the state
        /// image list attached to the tree, and a popup menu of six items driven by barManager1.
        /// Both access-conversion items start hidden until the right-click handler shows one, and
        /// expand-on-double-click is off so double-click can run node actions.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TechnologyNavBar));
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.Format = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TreeStateImageList = new System.Windows.Forms.ImageList(this.components);
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.removeChipBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.addApplicationsBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.removeApplicationBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.linkFieldButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.convertReadToWriteButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.convertWriteToReadButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // treeList1
            // 
            this.treeList1.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("treeList1.Appearance.Empty.BackColor")));
            this.treeList1.Appearance.Empty.Options.UseBackColor = true;
            this.treeList1.Appearance.FocusedCell.BackColor = ((System.Drawing.Color)(resources.GetObject("treeList1.Appearance.FocusedCell.BackColor")));
            this.treeList1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeList1.Appearance.Row.BackColor = ((System.Drawing.Color)(resources.GetObject("treeList1.Appearance.Row.BackColor")));
            this.treeList1.Appearance.Row.Options.UseBackColor = true;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.Format});
            resources.ApplyResources(this.treeList1, "treeList1");
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.AllowExpandOnDblClick = false;
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.StateImageList = this.TreeStateImageList;
            this.treeList1.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeList1_GetStateImage);
            // 
            // Format
            // 
            resources.ApplyResources(this.Format, "Format");
            this.Format.FieldName = SMART_CHIP_FIELD_NAME;
            this.Format.Name = "Format";
            // 
            // TreeStateImageList
            // 
            this.TreeStateImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.TreeStateImageList, "TreeStateImageList");
            this.TreeStateImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.removeChipBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.addApplicationsBarButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.removeApplicationBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.linkFieldButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.convertReadToWriteButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.convertWriteToReadButtonItem)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // removeChipBarButtonItem
            // 
            resources.ApplyResources(this.removeChipBarButtonItem, "removeChipBarButtonItem");
            this.removeChipBarButtonItem.Id = 6;
            this.removeChipBarButtonItem.Name = "removeChipBarButtonItem";
            this.removeChipBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.Remove_ItemClick);
            // 
            // addApplicationsBarButtonItem
            // 
            resources.ApplyResources(this.addApplicationsBarButtonItem, "addApplicationsBarButtonItem");
            this.addApplicationsBarButtonItem.Id = 7;
            this.addApplicationsBarButtonItem.Name = "addApplicationsBarButtonItem";
            this.addApplicationsBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.AddApplications_ItemClick);
            // 
            // removeApplicationBarButtonItem
            // 
            resources.ApplyResources(this.removeApplicationBarButtonItem, "removeApplicationBarButtonItem");
            this.removeApplicationBarButtonItem.Id = 9;
            this.removeApplicationBarButtonItem.Name = "removeApplicationBarButtonItem";
            this.removeApplicationBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.RemoveApplication_ItemClick);
            // 
            // linkFieldButtonItem
            // 
            resources.ApplyResources(this.linkFieldButtonItem, "linkFieldButtonItem");
            this.linkFieldButtonItem.Id = 11;
            this.linkFieldButtonItem.Name = "linkFieldButtonItem";
            this.linkFieldButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.LinkField_ItemClick);
            // 
            // convertReadToWriteButtonItem
            // 
            resources.ApplyResources(this.convertReadToWriteButtonItem, "convertReadToWriteButtonItem");
            this.convertReadToWriteButtonItem.Id = 13;
            this.convertReadToWriteButtonItem.Name = "convertReadToWriteButtonItem";
            this.convertReadToWriteButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.convertReadToWriteButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.convertReadToWriteButtonItem_ItemClick);
            // 
            // convertWriteToReadButtonItem
            // 
            resources.ApplyResources(this.convertWriteToReadButtonItem, "convertWriteToReadButtonItem");
            this.convertWriteToReadButtonItem.Id = 14;
            this.convertWriteToReadButtonItem.Name = "convertWriteToReadButtonItem";
            this.convertWriteToReadButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.convertWriteToReadButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.convertWriteToReadButtonItem_ItemClick);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.removeChipBarButtonItem,
            this.addApplicationsBarButtonItem,
            this.removeApplicationBarButtonItem,
            this.linkFieldButtonItem,
            this.barButtonItem1,
            this.convertReadToWriteButtonItem,
            this.convertWriteToReadButtonItem});
            this.barManager1.MaxItemId = 15;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 12;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // TechnologyNavBar
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeList1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "TechnologyNavBar";
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
