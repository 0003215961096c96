namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    partial class WorkOrderManagerControl
    {
        /// <summary>
        /// The card id the last encode saw while no card is on the reader.
        /// </summary>
        private static readonly byte[] NO_CARD_ON_READER = new byte[0];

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
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.miniWorkOrderAreaXtraScrollableControl = new DevExpress.XtraEditors.XtraScrollableControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.selectedEncoderComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.refreshEncodersButton = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.selectedTechnologyComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.versionTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.statusTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.activeCountersVGridControl = new DevExpress.XtraVerticalGrid.VGridControl();
            this.countersDataSet = new System.Data.DataSet();
            this.countersDataTable = new System.Data.DataTable();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activeCountersVGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.countersDataSet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.countersDataTable)).BeginInit();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            this.xtraScrollableControl1.SuspendLayout();
            this.groupControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.UseEmbeddedNavigator = true;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridView1 });
            this.gridControl1.EmbeddedNavigator.ButtonClick += new DevExpress.XtraEditors.NavigatorButtonClickEventHandler(this.gridControl1_EmbeddedNavigator_ButtonClick);
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView1_CustomDrawCell);
            this.gridView1.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridView1_RowStyle);
            this.gridView1.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gridView1_CellValueChanged);
            this.gridView1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridView1_ValidatingEditor);
            // 
            // dockManager1
            // 
            this.dockManager1.Form = this;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] { this.dockPanel1 });
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.Size = new System.Drawing.Size(260, 500);
            this.dockPanel1.Text = "Work Order";
            this.dockPanel1.SizeChanged += new System.EventHandler(this.dockPanel1_SizeChanged);
            this.dockPanel1.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanel1_VisibilityChanged);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.xtraScrollableControl1);
            this.dockPanel1_Container.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // xtraScrollableControl1
            // 
            this.xtraScrollableControl1.Controls.Add(this.miniWorkOrderAreaXtraScrollableControl);
            this.xtraScrollableControl1.Controls.Add(this.groupControl1);
            this.xtraScrollableControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            // 
            // miniWorkOrderAreaXtraScrollableControl
            // 
            this.miniWorkOrderAreaXtraScrollableControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.miniWorkOrderAreaXtraScrollableControl.Name = "miniWorkOrderAreaXtraScrollableControl";
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.activeCountersVGridControl);
            this.groupControl1.Controls.Add(this.labelControl9);
            this.groupControl1.Controls.Add(this.statusTextEdit);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.versionTextEdit);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.selectedTechnologyComboBox);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.refreshEncodersButton);
            this.groupControl1.Controls.Add(this.selectedEncoderComboBox);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(250, 250);
            this.groupControl1.Text = "Encoder";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(6, 28);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Text = "Encoder:";
            // 
            // selectedEncoderComboBox
            // 
            this.selectedEncoderComboBox.Location = new System.Drawing.Point(80, 25);
            this.selectedEncoderComboBox.Name = "selectedEncoderComboBox";
            this.selectedEncoderComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.selectedEncoderComboBox.Size = new System.Drawing.Size(130, 20);
            this.selectedEncoderComboBox.SelectedIndexChanged += new System.EventHandler(this.selectedEncoderComboBox_SelectedIndexChanged);
            // 
            // refreshEncodersButton
            // 
            this.refreshEncodersButton.Location = new System.Drawing.Point(214, 24);
            this.refreshEncodersButton.Name = "refreshEncodersButton";
            this.refreshEncodersButton.Size = new System.Drawing.Size(30, 22);
            this.refreshEncodersButton.Text = "...";
            this.refreshEncodersButton.Click += new System.EventHandler(this.refreshEncodersButton_Click);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(6, 56);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Text = "Technology:";
            // 
            // selectedTechnologyComboBox
            // 
            this.selectedTechnologyComboBox.Location = new System.Drawing.Point(80, 53);
            this.selectedTechnologyComboBox.Name = "selectedTechnologyComboBox";
            this.selectedTechnologyComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.selectedTechnologyComboBox.Size = new System.Drawing.Size(164, 20);
            this.selectedTechnologyComboBox.SelectedIndexChanged += new System.EventHandler(this.selectedTechnologyComboBox_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(6, 84);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Text = "Version:";
            // 
            // versionTextEdit
            // 
            this.versionTextEdit.Location = new System.Drawing.Point(80, 81);
            this.versionTextEdit.Name = "versionTextEdit";
            this.versionTextEdit.Properties.ReadOnly = true;
            this.versionTextEdit.Size = new System.Drawing.Size(164, 20);
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(6, 112);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Text = "Status:";
            // 
            // statusTextEdit
            // 
            this.statusTextEdit.Location = new System.Drawing.Point(80, 109);
            this.statusTextEdit.Name = "statusTextEdit";
            this.statusTextEdit.Properties.ReadOnly = true;
            this.statusTextEdit.Size = new System.Drawing.Size(164, 20);
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(6, 140);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Text = "Credential counters:";
            // 
            // activeCountersVGridControl
            // 
            this.activeCountersVGridControl.Location = new System.Drawing.Point(6, 158);
            this.activeCountersVGridControl.Name = "activeCountersVGridControl";
            this.activeCountersVGridControl.OptionsBehaviorEditable = false;
            this.activeCountersVGridControl.Size = new System.Drawing.Size(238, 86);
            // 
            // countersDataSet
            // 
            this.countersDataSet.DataSetName = "CountersDataSet";
            this.countersDataSet.Tables.AddRange(new System.Data.DataTable[] { this.countersDataTable });
            // 
            // countersDataTable
            // 
            this.countersDataTable.TableName = "Counters";
            // 
            // WorkOrderManagerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.dockPanel1);
            this.Name = "WorkOrderManagerControl";
            this.Size = new System.Drawing.Size(800, 500);
            this.Load += new System.EventHandler(this.WorkOrderManagerControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activeCountersVGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.countersDataSet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.countersDataTable)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.xtraScrollableControl1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.dockPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
