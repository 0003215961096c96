namespace ELBETO.AsureID.Common.Controls.iDirector
{
    partial class iDirectorMemoryMapControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iDirectorMemoryMapControl));
            this.memMapTreeList = new DevExpress.XtraTreeList.TreeList();
            this.columnMemMapLocation = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.columnFieldName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.statusLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.memMapTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // memMapTreeList
            // 
            this.memMapTreeList.AllowDrop = true;
            this.memMapTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.columnMemMapLocation,
            this.columnFieldName});
            resources.ApplyResources(this.memMapTreeList, "memMapTreeList");
            this.memMapTreeList.DragNodesMode = DevExpress.XtraTreeList.TreeListDragNodesMode.Advanced;
            this.memMapTreeList.Name = "memMapTreeList";
            this.memMapTreeList.BeginUnboundLoad();
            this.memMapTreeList.AppendNode(new object[] {
            null,
            null}, -1);
            this.memMapTreeList.EndUnboundLoad();
            this.memMapTreeList.OptionsBehavior.Editable = false;
            this.memMapTreeList.OptionsSelection.MultiSelect = true;
            this.memMapTreeList.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(this.memMapTreeList_NodeCellStyle);
            this.memMapTreeList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.memMapTreeList_MouseClick);
            // 
            // columnMemMapLocation
            // 
            resources.ApplyResources(this.columnMemMapLocation, "columnMemMapLocation");
            this.columnMemMapLocation.FieldName = "Memory Map";
            this.columnMemMapLocation.Name = "columnMemMapLocation";
            // 
            // columnFieldName
            // 
            resources.ApplyResources(this.columnFieldName, "columnFieldName");
            this.columnFieldName.FieldName = "Field";
            this.columnFieldName.Name = "columnFieldName";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.statusLabel);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // statusLabel
            // 
            this.statusLabel.Appearance.Options.UseTextOptions = true;
            this.statusLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.statusLabel.AutoEllipsis = true;
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            // 
            // iDirectorMemoryMapControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.memMapTreeList);
            this.Controls.Add(this.panelControl1);
            this.Name = "iDirectorMemoryMapControl";
            ((System.ComponentModel.ISupportInitialize)(this.memMapTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTreeList.TreeList memMapTreeList;
        private DevExpress.XtraTreeList.Columns.TreeListColumn columnMemMapLocation;
        private DevExpress.XtraTreeList.Columns.TreeListColumn columnFieldName;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl statusLabel;
    }

    internal class MemoryMapNodeInfo
    {
        #region Fields

        internal uint MemID;
        internal ELBETO.iDirector.IDirMemoryMap MappedField;
        internal bool Writable;
        internal bool Marked;
        internal bool IsChildOfMappedField;

        #endregion Fields

        #region Constructors

        internal MemoryMapNodeInfo(uint memID, bool writable)
        {
            this.MemID = memID;
            this.Writable = writable;
        }

        internal MemoryMapNodeInfo(uint memID, bool writable, ELBETO.iDirector.DirObject mappedField)
            : this(memID, writable)
        {
            this.MappedField = mappedField;
        }
        #endregion Constructors
    }
}
