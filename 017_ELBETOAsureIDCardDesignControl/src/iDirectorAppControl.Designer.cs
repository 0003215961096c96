namespace ELBETO.AsureID.CardDesign.Control
{
    partial class iDirectorAppControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iDirectorAppControl));
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.iDirectorPropControl1 = new ELBETO.AsureID.Common.Controls.iDirector.iDirectorPropControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.treeList1 = new DevExpress.XtraTreeList.TreeList();
            this.Fields = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TreeStateImageList = new System.Windows.Forms.ImageList(this.components);
            this.configTypeTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.configTypeNameLabel = new DevExpress.XtraEditors.LabelControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.iDirectorPasswordControl1 = new ELBETO.AsureID.Common.Controls.iDirector.iDirectorPasswordControl();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.removeFieldBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.linkFieldButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.convertFieldFromReadToWriteBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.convertFieldFromWriteToReadBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.configTypeTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.iDirectorPropControl1);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // iDirectorPropControl1
            // 
            this.iDirectorPropControl1.DirDriver = null;
            resources.ApplyResources(this.iDirectorPropControl1, "iDirectorPropControl1");
            this.iDirectorPropControl1.Name = "iDirectorPropControl1";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.treeList1);
            this.groupControl2.Controls.Add(this.configTypeTextEdit);
            this.groupControl2.Controls.Add(this.configTypeNameLabel);
            this.groupControl2.Controls.Add(this.barDockControlLeft);
            this.groupControl2.Controls.Add(this.barDockControlRight);
            this.groupControl2.Controls.Add(this.barDockControlBottom);
            this.groupControl2.Controls.Add(this.barDockControlTop);
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            // 
            // treeList1
            // 
            resources.ApplyResources(this.treeList1, "treeList1");
            this.treeList1.Appearance.Empty.BackColor = ((System.Drawing.Color)(resources.GetObject("treeList1.Appearance.Empty.BackColor")));
            this.treeList1.Appearance.Empty.Options.UseBackColor = true;
            this.treeList1.Appearance.FocusedCell.BackColor = ((System.Drawing.Color)(resources.GetObject("treeList1.Appearance.FocusedCell.BackColor")));
            this.treeList1.Appearance.FocusedCell.Options.UseBackColor = true;
            this.treeList1.Appearance.Row.BackColor = ((System.Drawing.Color)(resources.GetObject("treeList1.Appearance.Row.BackColor")));
            this.treeList1.Appearance.Row.Options.UseBackColor = true;
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.Fields});
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.AllowExpandOnDblClick = false;
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.StateImageList = this.TreeStateImageList;
            this.treeList1.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeList1_GetStateImage);
            this.treeList1.DoubleClick += new System.EventHandler(this.treeList1_DoubleClick);
            this.treeList1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeList1_MouseClick);
            // 
            // Fields
            // 
            resources.ApplyResources(this.Fields, "Fields");
            this.Fields.FieldName = "Fields";
            this.Fields.Name = "Fields";
            // 
            // TreeStateImageList
            // 
            this.TreeStateImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            resources.ApplyResources(this.TreeStateImageList, "TreeStateImageList");
            this.TreeStateImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // configTypeTextEdit
            // 
            resources.ApplyResources(this.configTypeTextEdit, "configTypeTextEdit");
            this.configTypeTextEdit.Name = "configTypeTextEdit";
            this.configTypeTextEdit.Properties.ReadOnly = true;
            // 
            // configTypeNameLabel
            // 
            this.configTypeNameLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.configTypeNameLabel.AutoEllipsis = true;
            resources.ApplyResources(this.configTypeNameLabel, "configTypeNameLabel");
            this.configTypeNameLabel.Name = "configTypeNameLabel";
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
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            // 
            // iDirectorPasswordControl1
            // 
            resources.ApplyResources(this.iDirectorPasswordControl1, "iDirectorPasswordControl1");
            this.iDirectorPasswordControl1.Name = "iDirectorPasswordControl1";
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.removeFieldBarButtonItem, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.linkFieldButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.convertFieldFromReadToWriteBarButtonItem),
            new DevExpress.XtraBars.LinkPersistInfo(this.convertFieldFromWriteToReadBarButtonItem)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // removeFieldBarButtonItem
            // 
            resources.ApplyResources(this.removeFieldBarButtonItem, "removeFieldBarButtonItem");
            this.removeFieldBarButtonItem.Id = 10;
            this.removeFieldBarButtonItem.Name = "removeFieldBarButtonItem";
            this.removeFieldBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.removeFieldBarButtonItem_ItemClick);
            // 
            // linkFieldButtonItem
            // 
            resources.ApplyResources(this.linkFieldButtonItem, "linkFieldButtonItem");
            this.linkFieldButtonItem.Id = 11;
            this.linkFieldButtonItem.Name = "linkFieldButtonItem";
            this.linkFieldButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.linkFieldButtonItem_ItemClick);
            // 
            // convertFieldFromReadToWriteBarButtonItem
            // 
            resources.ApplyResources(this.convertFieldFromReadToWriteBarButtonItem, "convertFieldFromReadToWriteBarButtonItem");
            this.convertFieldFromReadToWriteBarButtonItem.Id = 13;
            this.convertFieldFromReadToWriteBarButtonItem.Name = "convertFieldFromReadToWriteBarButtonItem";
            this.convertFieldFromReadToWriteBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.convertFieldFromReadToWriteBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.convertFieldFromReadToWriteBarButtonItem_ItemClick);
            // 
            // convertFieldFromWriteToReadBarButtonItem
            // 
            resources.ApplyResources(this.convertFieldFromWriteToReadBarButtonItem, "convertFieldFromWriteToReadBarButtonItem");
            this.convertFieldFromWriteToReadBarButtonItem.Id = 14;
            this.convertFieldFromWriteToReadBarButtonItem.Name = "convertFieldFromWriteToReadBarButtonItem";
            this.convertFieldFromWriteToReadBarButtonItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.convertFieldFromWriteToReadBarButtonItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.convertFieldFromWriteToReadBarButtonItem_ItemClick);
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this.groupControl2;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.removeFieldBarButtonItem,
            this.linkFieldButtonItem,
            this.barButtonItem1,
            this.convertFieldFromReadToWriteBarButtonItem,
            this.convertFieldFromWriteToReadBarButtonItem});
            this.barManager1.MaxItemId = 15;
            // 
            // barButtonItem1
            // 
            resources.ApplyResources(this.barButtonItem1, "barButtonItem1");
            this.barButtonItem1.Id = 12;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.iDirectorPasswordControl1);
            resources.ApplyResources(this.groupControl3, "groupControl3");
            this.groupControl3.Name = "groupControl3";
            // 
            // iDirectorAppControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.groupControl3);
            this.Controls.Add(this.groupControl2);
            this.Name = "iDirectorAppControl";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.configTypeTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ELBETO.AsureID.Common.Controls.iDirector.iDirectorPropControl iDirectorPropControl1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.LabelControl configTypeNameLabel;
        private DevExpress.XtraEditors.TextEdit configTypeTextEdit;
        private ELBETO.AsureID.Common.Controls.iDirector.iDirectorPasswordControl iDirectorPasswordControl1;
        private DevExpress.XtraTreeList.TreeList treeList1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn Fields;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private System.Windows.Forms.ImageList TreeStateImageList;
        private DevExpress.XtraBars.PopupMenu popupMenu1;
        private DevExpress.XtraBars.BarButtonItem removeFieldBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem linkFieldButtonItem;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraBars.BarButtonItem convertFieldFromReadToWriteBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem convertFieldFromWriteToReadBarButtonItem;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
    }
}
