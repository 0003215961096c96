namespace ELBETO.AsureID.CardDesign.Control
{
	partial class ListFieldSettingControl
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListFieldSettingControl));
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.okButton = new DevExpress.XtraEditors.SimpleButton();
			this.defaultValueComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
			this.listOptionsGroup = new DevExpress.XtraEditors.GroupControl();
			this.dynamicListOptionsGroupControl = new DevExpress.XtraEditors.GroupControl();
			this.picklistAllowNullCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.dynamicListSettingsControl = new DBFieldSettingsControl();
			this.dbFieldSettingsControl1 = new DBFieldSettingsControl();
			this.dataPrefixSuffixControl1 = new DataPrefixSuffixControl();
			((System.ComponentModel.ISupportInitialize)(this.defaultValueComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.listOptionsGroup)).BeginInit();
			this.listOptionsGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dynamicListOptionsGroupControl)).BeginInit();
			this.dynamicListOptionsGroupControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picklistAllowNullCheckEdit.Properties)).BeginInit();
			this.SuspendLayout();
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
			// defaultValueComboBox
			// 
			resources.ApplyResources(this.defaultValueComboBox, "defaultValueComboBox");
			this.defaultValueComboBox.Name = "defaultValueComboBox";
			this.defaultValueComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("defaultValueComboBox.Properties.Buttons"))))});
			this.defaultValueComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			// 
			// listOptionsGroup
			// 
			this.listOptionsGroup.Controls.Add(this.defaultValueComboBox);
			resources.ApplyResources(this.listOptionsGroup, "listOptionsGroup");
			this.listOptionsGroup.Name = "listOptionsGroup";
			// 
			// dynamicListOptionsGroupControl
			// 
			this.dynamicListOptionsGroupControl.Controls.Add(this.picklistAllowNullCheckEdit);
			resources.ApplyResources(this.dynamicListOptionsGroupControl, "dynamicListOptionsGroupControl");
			this.dynamicListOptionsGroupControl.Name = "dynamicListOptionsGroupControl";
			// 
			// picklistAllowNullCheckEdit
			// 
			resources.ApplyResources(this.picklistAllowNullCheckEdit, "picklistAllowNullCheckEdit");
			this.picklistAllowNullCheckEdit.Name = "picklistAllowNullCheckEdit";
			this.picklistAllowNullCheckEdit.Properties.Appearance.ForeColor = System.Drawing.Color.Black;
			this.picklistAllowNullCheckEdit.Properties.Appearance.Options.UseForeColor = true;
			this.picklistAllowNullCheckEdit.Properties.Caption = resources.GetString("picklistAllowNullCheckEdit.Properties.Caption");
			this.picklistAllowNullCheckEdit.CheckedChanged += new System.EventHandler(this.picklistAllowNullCheckEdit_CheckedChanged);
			// 
			// dynamicListSettingsControl
			// 
			this.dynamicListSettingsControl.AlwaysAllowDataSourceAccess = true;
			this.dynamicListSettingsControl.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.dynamicListSettingsControl.Appearance.Options.UseBackColor = true;
			this.dynamicListSettingsControl.EnableDataEntryAndCloneDataSources = false;
			this.dynamicListSettingsControl.ListValidFieldTypesInTypeMismatchWarningDailog = false;
			resources.ApplyResources(this.dynamicListSettingsControl, "dynamicListSettingsControl");
			this.dynamicListSettingsControl.Name = "dynamicListSettingsControl";
			this.dynamicListSettingsControl.ShowGroupBoxCaption = true;
			this.dynamicListSettingsControl.UseSecondDataFieldDropdown = true;
			// 
			// dbFieldSettingsControl1
			// 
			this.dbFieldSettingsControl1.AlwaysAllowDataSourceAccess = false;
			this.dbFieldSettingsControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.dbFieldSettingsControl1.Appearance.Options.UseBackColor = true;
			this.dbFieldSettingsControl1.EnableDataEntryAndCloneDataSources = true;
			this.dbFieldSettingsControl1.ListValidFieldTypesInTypeMismatchWarningDailog = true;
			resources.ApplyResources(this.dbFieldSettingsControl1, "dbFieldSettingsControl1");
			this.dbFieldSettingsControl1.Name = "dbFieldSettingsControl1";
			this.dbFieldSettingsControl1.ShowGroupBoxCaption = true;
			this.dbFieldSettingsControl1.UseSecondDataFieldDropdown = false;
			this.dbFieldSettingsControl1.DataSourceChanged += new System.EventHandler<DataSourceChangedEventArgs>(this.dbFieldSettingsControl1_DataSourceChanged);
			// 
			// dataPrefixSuffixControl1
			// 
			resources.ApplyResources(this.dataPrefixSuffixControl1, "dataPrefixSuffixControl1");
			this.dataPrefixSuffixControl1.Name = "dataPrefixSuffixControl1";
			this.dataPrefixSuffixControl1.ShowFillUnusedLeadingSpaceControls = true;
			this.dataPrefixSuffixControl1.ShowFillUnusedTrailingSpaceControls = true;
			// 
			// ListFieldSettingControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.dynamicListSettingsControl);
			this.Controls.Add(this.dbFieldSettingsControl1);
			this.Controls.Add(this.dynamicListOptionsGroupControl);
			this.Controls.Add(this.listOptionsGroup);
			this.Controls.Add(this.dataPrefixSuffixControl1);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Name = "ListFieldSettingControl";
			this.Load += new System.EventHandler(this.ListFieldSettingControl_Load);
			((System.ComponentModel.ISupportInitialize)(this.defaultValueComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.listOptionsGroup)).EndInit();
			this.listOptionsGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dynamicListOptionsGroupControl)).EndInit();
			this.dynamicListOptionsGroupControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picklistAllowNullCheckEdit.Properties)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private DevExpress.XtraEditors.SimpleButton cancelButton;
		private DevExpress.XtraEditors.SimpleButton okButton;
		private DataPrefixSuffixControl dataPrefixSuffixControl1;
		private DevExpress.XtraEditors.ComboBoxEdit defaultValueComboBox;
		private DevExpress.XtraEditors.GroupControl listOptionsGroup;
		private DBFieldSettingsControl dbFieldSettingsControl1;
		private DevExpress.XtraEditors.GroupControl dynamicListOptionsGroupControl;
		private DevExpress.XtraEditors.CheckEdit picklistAllowNullCheckEdit;
		private DBFieldSettingsControl dynamicListSettingsControl;
	}
}
