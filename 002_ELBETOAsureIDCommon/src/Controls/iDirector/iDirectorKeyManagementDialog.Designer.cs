namespace ELBETO.AsureID.Common.Controls.iDirector
{
    partial class iDirectorKeyManagementDialog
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iDirectorKeyManagementDialog));
            this.dataSet1 = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.confirmNewKeylabel = new DevExpress.XtraEditors.LabelControl();
            this.confirmNewKeyTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.newKeyLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.newKeyTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.convertTypeRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.activateCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.deactivateKeyCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.showTypedPasswordCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.statusLabel = new DevExpress.XtraEditors.LabelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.deactivateKeyPanel = new DevExpress.XtraEditors.PanelControl();
            this.activateKeyPanel = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.confirmNewKeyTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.newKeyTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.convertTypeRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.activateCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deactivateKeyCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.showTypedPasswordCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deactivateKeyPanel)).BeginInit();
            this.deactivateKeyPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.activateKeyPanel)).BeginInit();
            this.activateKeyPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataSet1
            // 
            this.dataSet1.DataSetName = "NewDataSet";
            this.dataSet1.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn4});
            this.dataTable1.TableName = "PasswordTable";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "KeyType";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "IsActive";
            this.dataColumn2.DataType = typeof(bool);
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "Password";
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "Clear";
            // 
            // confirmNewKeylabel
            // 
            this.confirmNewKeylabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.confirmNewKeylabel.AutoEllipsis = true;
            resources.ApplyResources(this.confirmNewKeylabel, "confirmNewKeylabel");
            this.confirmNewKeylabel.Name = "confirmNewKeylabel";
            // 
            // confirmNewKeyTextEdit
            // 
            resources.ApplyResources(this.confirmNewKeyTextEdit, "confirmNewKeyTextEdit");
            this.confirmNewKeyTextEdit.Name = "confirmNewKeyTextEdit";
            this.confirmNewKeyTextEdit.Properties.MaxLength = 256;
            this.confirmNewKeyTextEdit.Properties.PasswordChar = '*';
            this.confirmNewKeyTextEdit.Enter += new System.EventHandler(this.confirmNewKeyTextEdit_Enter);
            // 
            // newKeyLabelControl
            // 
            this.newKeyLabelControl.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.newKeyLabelControl.AutoEllipsis = true;
            resources.ApplyResources(this.newKeyLabelControl, "newKeyLabelControl");
            this.newKeyLabelControl.Name = "newKeyLabelControl";
            // 
            // newKeyTextEdit
            // 
            resources.ApplyResources(this.newKeyTextEdit, "newKeyTextEdit");
            this.newKeyTextEdit.Name = "newKeyTextEdit";
            this.newKeyTextEdit.Properties.MaxLength = 256;
            this.newKeyTextEdit.Properties.PasswordChar = '*';
            this.newKeyTextEdit.Enter += new System.EventHandler(this.newKeyTextEdit_Enter);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            // 
            // convertTypeRadioGroup
            // 
            resources.ApplyResources(this.convertTypeRadioGroup, "convertTypeRadioGroup");
            this.convertTypeRadioGroup.Name = "convertTypeRadioGroup";
            this.convertTypeRadioGroup.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("convertTypeRadioGroup.Properties.Appearance.BackColor")));
            this.convertTypeRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.convertTypeRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("convertTypeRadioGroup.Properties.Items"), resources.GetString("convertTypeRadioGroup.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("convertTypeRadioGroup.Properties.Items2"), resources.GetString("convertTypeRadioGroup.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("convertTypeRadioGroup.Properties.Items4"), resources.GetString("convertTypeRadioGroup.Properties.Items5")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("convertTypeRadioGroup.Properties.Items6"), resources.GetString("convertTypeRadioGroup.Properties.Items7"))});
            this.convertTypeRadioGroup.SelectedIndexChanged += new System.EventHandler(this.convertTypeRadioGroup_SelectedIndexChanged);
            // 
            // activateCheckEdit
            // 
            resources.ApplyResources(this.activateCheckEdit, "activateCheckEdit");
            this.activateCheckEdit.Name = "activateCheckEdit";
            this.activateCheckEdit.Properties.Caption = resources.GetString("activateCheckEdit.Properties.Caption");
            this.activateCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.activateCheckEdit.Properties.RadioGroupIndex = 0;
            this.activateCheckEdit.TabStop = false;
            this.activateCheckEdit.CheckedChanged += new System.EventHandler(this.activateCheckEdit_CheckedChanged);
            // 
            // deactivateKeyCheckEdit
            // 
            resources.ApplyResources(this.deactivateKeyCheckEdit, "deactivateKeyCheckEdit");
            this.deactivateKeyCheckEdit.Name = "deactivateKeyCheckEdit";
            this.deactivateKeyCheckEdit.Properties.Caption = resources.GetString("deactivateKeyCheckEdit.Properties.Caption");
            this.deactivateKeyCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.deactivateKeyCheckEdit.Properties.RadioGroupIndex = 0;
            this.deactivateKeyCheckEdit.CheckedChanged += new System.EventHandler(this.deactivateKeyCheckEdit_CheckedChanged);
            // 
            // groupControl1
            // 
            this.groupControl1.AppearanceCaption.Options.UseTextOptions = true;
            this.groupControl1.AppearanceCaption.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.groupControl1.Controls.Add(this.showTypedPasswordCheckEdit);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // showTypedPasswordCheckEdit
            // 
            resources.ApplyResources(this.showTypedPasswordCheckEdit, "showTypedPasswordCheckEdit");
            this.showTypedPasswordCheckEdit.Name = "showTypedPasswordCheckEdit";
            this.showTypedPasswordCheckEdit.CheckedChanged += new System.EventHandler(this.showTypedPasswordCheckEdit_CheckedChanged);
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.convertTypeRadioGroup);
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.newKeyLabelControl);
            this.panelControl1.Controls.Add(this.groupControl2);
            this.panelControl1.Controls.Add(this.confirmNewKeyTextEdit);
            this.panelControl1.Controls.Add(this.groupControl1);
            this.panelControl1.Controls.Add(this.confirmNewKeylabel);
            this.panelControl1.Controls.Add(this.newKeyTextEdit);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // statusLabel
            // 
            this.statusLabel.Appearance.ForeColor = ((System.Drawing.Color)(resources.GetObject("statusLabel.Appearance.ForeColor")));
            this.statusLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.statusLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.statusLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.statusLabel.AutoEllipsis = true;
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.panelControl1);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Name = "panelControl2";
            // 
            // deactivateKeyPanel
            // 
            this.deactivateKeyPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.deactivateKeyPanel.Controls.Add(this.deactivateKeyCheckEdit);
            resources.ApplyResources(this.deactivateKeyPanel, "deactivateKeyPanel");
            this.deactivateKeyPanel.Name = "deactivateKeyPanel";
            // 
            // activateKeyPanel
            // 
            this.activateKeyPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.activateKeyPanel.Controls.Add(this.activateCheckEdit);
            resources.ApplyResources(this.activateKeyPanel, "activateKeyPanel");
            this.activateKeyPanel.Name = "activateKeyPanel";
            // 
            // iDirectorKeyManagementDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.deactivateKeyPanel);
            this.Controls.Add(this.panelControl2);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.activateKeyPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "iDirectorKeyManagementDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.iDirectorKeyManagementDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.confirmNewKeyTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.newKeyTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.convertTypeRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.activateCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deactivateKeyCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.showTypedPasswordCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.deactivateKeyPanel)).EndInit();
            this.deactivateKeyPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.activateKeyPanel)).EndInit();
            this.activateKeyPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Data.DataSet dataSet1;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn dataColumn1;
        private System.Data.DataColumn dataColumn2;
        private System.Data.DataColumn dataColumn3;
        private System.Data.DataColumn dataColumn4;
        private DevExpress.XtraEditors.LabelControl confirmNewKeylabel;
        private DevExpress.XtraEditors.TextEdit confirmNewKeyTextEdit;
        private DevExpress.XtraEditors.LabelControl newKeyLabelControl;
        private DevExpress.XtraEditors.TextEdit newKeyTextEdit;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.RadioGroup convertTypeRadioGroup;
        private DevExpress.XtraEditors.CheckEdit activateCheckEdit;
        private DevExpress.XtraEditors.CheckEdit deactivateKeyCheckEdit;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.CheckEdit showTypedPasswordCheckEdit;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.LabelControl statusLabel;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl activateKeyPanel;
        private DevExpress.XtraEditors.PanelControl deactivateKeyPanel;
    }
}
