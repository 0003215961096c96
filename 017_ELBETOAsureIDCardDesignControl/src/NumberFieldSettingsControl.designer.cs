namespace ELBETO.AsureID.CardDesign.Control
{
	partial class NumberFieldSettingsControl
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumberFieldSettingsControl));
			this.numberOptionsGroupControl = new DevExpress.XtraEditors.GroupControl();
			this.formatComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
			this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
			this.minCharSpinEdit = new DevExpress.XtraEditors.SpinEdit();
			this.maxCharSpinEdit = new DevExpress.XtraEditors.SpinEdit();
			this.defaultValueTextEdit = new DevExpress.XtraEditors.TextEdit();
			this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
			this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
			this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.sequenceCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.sequenceInitialValueSpinEdit = new DevExpress.XtraEditors.SpinEdit();
			this.lblInitialValue = new DevExpress.XtraEditors.LabelControl();
			this.lblIncrementBy = new DevExpress.XtraEditors.LabelControl();
			this.sequenceIncrementBySpinEdit = new DevExpress.XtraEditors.SpinEdit();
			this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
			this.okButton = new DevExpress.XtraEditors.SimpleButton();
			this.maskPasswordCharsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
			this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
			this.dataPrefixSuffixControl1 = new ELBETO.AsureID.CardDesign.Control.DataPrefixSuffixControl();
			this.dbFieldSettingsControl1 = new ELBETO.AsureID.CardDesign.Control.DBFieldSettingsControl();
			((System.ComponentModel.ISupportInitialize)(this.numberOptionsGroupControl)).BeginInit();
			this.numberOptionsGroupControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.formatComboBox.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.minCharSpinEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.maxCharSpinEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.defaultValueTextEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
			this.groupControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sequenceCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sequenceInitialValueSpinEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sequenceIncrementBySpinEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.maskPasswordCharsCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
			this.groupControl3.SuspendLayout();
			this.SuspendLayout();
			// 
			// numberOptionsGroupControl
			// 
			this.numberOptionsGroupControl.Controls.Add(this.formatComboBox);
			this.numberOptionsGroupControl.Controls.Add(this.labelControl3);
			this.numberOptionsGroupControl.Controls.Add(this.minCharSpinEdit);
			this.numberOptionsGroupControl.Controls.Add(this.maxCharSpinEdit);
			this.numberOptionsGroupControl.Controls.Add(this.defaultValueTextEdit);
			this.numberOptionsGroupControl.Controls.Add(this.labelControl5);
			this.numberOptionsGroupControl.Controls.Add(this.labelControl6);
			this.numberOptionsGroupControl.Controls.Add(this.labelControl2);
			resources.ApplyResources(this.numberOptionsGroupControl, "numberOptionsGroupControl");
			this.numberOptionsGroupControl.Name = "numberOptionsGroupControl";
			// 
			// formatComboBox
			// 
			resources.ApplyResources(this.formatComboBox, "formatComboBox");
			this.formatComboBox.Name = "formatComboBox";
			this.formatComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("formatComboBox.Properties.Buttons"))))});
			this.formatComboBox.Properties.Items.AddRange(new object[] {
            resources.GetString("formatComboBox.Properties.Items"),
            resources.GetString("formatComboBox.Properties.Items1"),
            resources.GetString("formatComboBox.Properties.Items2"),
            resources.GetString("formatComboBox.Properties.Items3")});
			this.formatComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.formatComboBox.SelectedIndexChanged += new System.EventHandler(this.formatComboBox_SelectedIndexChanged);
			// 
			// labelControl3
			// 
			this.labelControl3.Appearance.Options.UseTextOptions = true;
			this.labelControl3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.labelControl3.AutoEllipsis = true;
			resources.ApplyResources(this.labelControl3, "labelControl3");
			this.labelControl3.Name = "labelControl3";
			// 
			// minCharSpinEdit
			// 
			resources.ApplyResources(this.minCharSpinEdit, "minCharSpinEdit");
			this.minCharSpinEdit.Name = "minCharSpinEdit";
			this.minCharSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.minCharSpinEdit.Properties.IsFloatValue = false;
			this.minCharSpinEdit.Properties.Mask.EditMask = resources.GetString("minCharSpinEdit.Properties.Mask.EditMask");
			this.minCharSpinEdit.Properties.MaxValue = new decimal(new int[] {
            20,
            0,
            0,
            0});
			// 
			// maxCharSpinEdit
			// 
			resources.ApplyResources(this.maxCharSpinEdit, "maxCharSpinEdit");
			this.maxCharSpinEdit.Name = "maxCharSpinEdit";
			this.maxCharSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.maxCharSpinEdit.Properties.IsFloatValue = false;
			this.maxCharSpinEdit.Properties.Mask.EditMask = resources.GetString("maxCharSpinEdit.Properties.Mask.EditMask");
			this.maxCharSpinEdit.Properties.MaxValue = new decimal(new int[] {
            20,
            0,
            0,
            0});
			// 
			// defaultValueTextEdit
			// 
			resources.ApplyResources(this.defaultValueTextEdit, "defaultValueTextEdit");
			this.defaultValueTextEdit.Name = "defaultValueTextEdit";
			this.defaultValueTextEdit.Properties.Mask.EditMask = resources.GetString("defaultValueTextEdit.Properties.Mask.EditMask");
			this.defaultValueTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("defaultValueTextEdit.Properties.Mask.MaskType")));
			this.defaultValueTextEdit.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("defaultValueTextEdit.Properties.Mask.ShowPlaceHolders")));
			this.defaultValueTextEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("defaultValueTextEdit.Properties.Mask.UseMaskAsDisplayFormat")));
			this.defaultValueTextEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.defaultValueTextEdit_EditValueChanging);
			this.defaultValueTextEdit.FormatEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.defaultValueTextEdit_FormatEditValue);
			// 
			// labelControl5
			// 
			this.labelControl5.Appearance.Options.UseTextOptions = true;
			this.labelControl5.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.labelControl5.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.labelControl5.AutoEllipsis = true;
			resources.ApplyResources(this.labelControl5, "labelControl5");
			this.labelControl5.Name = "labelControl5";
			// 
			// labelControl6
			// 
			this.labelControl6.Appearance.Options.UseTextOptions = true;
			this.labelControl6.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.labelControl6.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.labelControl6.AutoEllipsis = true;
			resources.ApplyResources(this.labelControl6, "labelControl6");
			this.labelControl6.Name = "labelControl6";
			// 
			// labelControl2
			// 
			this.labelControl2.Appearance.Options.UseTextOptions = true;
			this.labelControl2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.labelControl2.AutoEllipsis = true;
			resources.ApplyResources(this.labelControl2, "labelControl2");
			this.labelControl2.Name = "labelControl2";
			// 
			// groupControl2
			// 
			this.groupControl2.Controls.Add(this.panelControl1);
			this.groupControl2.Controls.Add(this.sequenceInitialValueSpinEdit);
			this.groupControl2.Controls.Add(this.lblInitialValue);
			this.groupControl2.Controls.Add(this.lblIncrementBy);
			this.groupControl2.Controls.Add(this.sequenceIncrementBySpinEdit);
			resources.ApplyResources(this.groupControl2, "groupControl2");
			this.groupControl2.Name = "groupControl2";
			// 
			// panelControl1
			// 
			this.panelControl1.Controls.Add(this.sequenceCheckEdit);
			resources.ApplyResources(this.panelControl1, "panelControl1");
			this.panelControl1.Name = "panelControl1";
			// 
			// sequenceCheckEdit
			// 
			resources.ApplyResources(this.sequenceCheckEdit, "sequenceCheckEdit");
			this.sequenceCheckEdit.Name = "sequenceCheckEdit";
			this.sequenceCheckEdit.Properties.Appearance.Options.UseTextOptions = true;
			this.sequenceCheckEdit.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.sequenceCheckEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.sequenceCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("sequenceCheckEdit.Properties.AutoHeight")));
			this.sequenceCheckEdit.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
			this.sequenceCheckEdit.Properties.Caption = resources.GetString("sequenceCheckEdit.Properties.Caption");
			this.sequenceCheckEdit.CheckedChanged += new System.EventHandler(this.sequenceCheckEdit_CheckedChanged);
			// 
			// sequenceInitialValueSpinEdit
			// 
			resources.ApplyResources(this.sequenceInitialValueSpinEdit, "sequenceInitialValueSpinEdit");
			this.sequenceInitialValueSpinEdit.Name = "sequenceInitialValueSpinEdit";
			this.sequenceInitialValueSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.sequenceInitialValueSpinEdit.Properties.IsFloatValue = false;
			this.sequenceInitialValueSpinEdit.Properties.Mask.EditMask = resources.GetString("sequenceInitialValueSpinEdit.Properties.Mask.EditMask");
			this.sequenceInitialValueSpinEdit.Properties.MaxValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            0});
			this.sequenceInitialValueSpinEdit.Properties.MinValue = new decimal(new int[] {
            2147483647,
            0,
            0,
            -2147483648});
			// 
			// lblInitialValue
			// 
			this.lblInitialValue.Appearance.Options.UseTextOptions = true;
			this.lblInitialValue.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblInitialValue.AutoEllipsis = true;
			resources.ApplyResources(this.lblInitialValue, "lblInitialValue");
			this.lblInitialValue.Name = "lblInitialValue";
			// 
			// lblIncrementBy
			// 
			this.lblIncrementBy.Appearance.Options.UseTextOptions = true;
			this.lblIncrementBy.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
			this.lblIncrementBy.AutoEllipsis = true;
			resources.ApplyResources(this.lblIncrementBy, "lblIncrementBy");
			this.lblIncrementBy.Name = "lblIncrementBy";
			// 
			// sequenceIncrementBySpinEdit
			// 
			resources.ApplyResources(this.sequenceIncrementBySpinEdit, "sequenceIncrementBySpinEdit");
			this.sequenceIncrementBySpinEdit.Name = "sequenceIncrementBySpinEdit";
			this.sequenceIncrementBySpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.sequenceIncrementBySpinEdit.Properties.IsFloatValue = false;
			this.sequenceIncrementBySpinEdit.Properties.Mask.EditMask = resources.GetString("sequenceIncrementBySpinEdit.Properties.Mask.EditMask");
			this.sequenceIncrementBySpinEdit.Properties.MaxValue = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
			this.sequenceIncrementBySpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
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
			// maskPasswordCharsCheckEdit
			// 
			resources.ApplyResources(this.maskPasswordCharsCheckEdit, "maskPasswordCharsCheckEdit");
			this.maskPasswordCharsCheckEdit.Name = "maskPasswordCharsCheckEdit";
			this.maskPasswordCharsCheckEdit.Properties.Caption = resources.GetString("maskPasswordCharsCheckEdit.Properties.Caption");
			// 
			// groupControl3
			// 
			this.groupControl3.Controls.Add(this.maskPasswordCharsCheckEdit);
			resources.ApplyResources(this.groupControl3, "groupControl3");
			this.groupControl3.Name = "groupControl3";
			// 
			// dataPrefixSuffixControl1
			// 
			resources.ApplyResources(this.dataPrefixSuffixControl1, "dataPrefixSuffixControl1");
			this.dataPrefixSuffixControl1.Name = "dataPrefixSuffixControl1";
			this.dataPrefixSuffixControl1.ShowFillUnusedLeadingSpaceControls = true;
			this.dataPrefixSuffixControl1.ShowFillUnusedTrailingSpaceControls = true;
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
			// 
			// NumberFieldSettingsControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupControl3);
			this.Controls.Add(this.dataPrefixSuffixControl1);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.numberOptionsGroupControl);
			this.Controls.Add(this.dbFieldSettingsControl1);
			this.Controls.Add(this.groupControl2);
			this.Name = "NumberFieldSettingsControl";
			this.Load += new System.EventHandler(this.NumberFieldSettingsControl_Load);
			((System.ComponentModel.ISupportInitialize)(this.numberOptionsGroupControl)).EndInit();
			this.numberOptionsGroupControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.formatComboBox.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.minCharSpinEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.maxCharSpinEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.defaultValueTextEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
			this.groupControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sequenceCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sequenceInitialValueSpinEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sequenceIncrementBySpinEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.maskPasswordCharsCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
			this.groupControl3.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private DBFieldSettingsControl dbFieldSettingsControl1;
		private DevExpress.XtraEditors.GroupControl numberOptionsGroupControl;
		private DevExpress.XtraEditors.TextEdit defaultValueTextEdit;
		private DevExpress.XtraEditors.LabelControl labelControl2;
		private DevExpress.XtraEditors.CheckEdit sequenceCheckEdit;
		private DevExpress.XtraEditors.LabelControl lblIncrementBy;
		private DevExpress.XtraEditors.LabelControl lblInitialValue;
		private DevExpress.XtraEditors.SpinEdit minCharSpinEdit;
		private DevExpress.XtraEditors.SpinEdit maxCharSpinEdit;
		private DevExpress.XtraEditors.LabelControl labelControl5;
		private DevExpress.XtraEditors.LabelControl labelControl6;
		private DevExpress.XtraEditors.SpinEdit sequenceIncrementBySpinEdit;
		private DevExpress.XtraEditors.SpinEdit sequenceInitialValueSpinEdit;
		private DevExpress.XtraEditors.GroupControl groupControl2;
		private DevExpress.XtraEditors.SimpleButton cancelButton;
		private DevExpress.XtraEditors.SimpleButton okButton;
		private DataPrefixSuffixControl dataPrefixSuffixControl1;
		private DevExpress.XtraEditors.PanelControl panelControl1;
		private DevExpress.XtraEditors.CheckEdit maskPasswordCharsCheckEdit;
		private DevExpress.XtraEditors.GroupControl groupControl3;
		private DevExpress.XtraEditors.ComboBoxEdit formatComboBox;
		private DevExpress.XtraEditors.LabelControl labelControl3;
	}
}
