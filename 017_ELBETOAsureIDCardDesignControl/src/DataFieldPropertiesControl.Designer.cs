namespace ELBETO.AsureID.CardDesign.Control
{
    partial class DataFieldPropertiesControl
    {
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataFieldPropertiesControl));
            this.dataGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.fieldNameComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.hyperLinkEdit1 = new DevExpress.XtraEditors.HyperLinkEdit();
            this.fieldOptionsGroup = new DevExpress.XtraEditors.GroupControl();
            this.mandatoryFieldCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.readOnlyFieldCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.uniqueFieldCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.nameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.fieldTypeRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.textFormattingControl1 = new TextFormattingControl();
            ((System.ComponentModel.ISupportInitialize)(this.dataGroupControl)).BeginInit();
            this.dataGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldNameComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldOptionsGroup)).BeginInit();
            this.fieldOptionsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mandatoryFieldCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readOnlyFieldCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uniqueFieldCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldTypeRadioGroup.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGroupControl
            // 
            this.dataGroupControl.Controls.Add(this.fieldNameComboBox);
            this.dataGroupControl.Controls.Add(this.hyperLinkEdit1);
            this.dataGroupControl.Controls.Add(this.fieldOptionsGroup);
            this.dataGroupControl.Controls.Add(this.labelControl9);
            this.dataGroupControl.Controls.Add(this.nameTextEdit);
            this.dataGroupControl.Controls.Add(this.labelControl8);
            this.dataGroupControl.Controls.Add(this.fieldTypeRadioGroup);
            resources.ApplyResources(this.dataGroupControl, "dataGroupControl");
            this.dataGroupControl.Name = "dataGroupControl";
            // 
            // fieldNameComboBox
            // 
            resources.ApplyResources(this.fieldNameComboBox, "fieldNameComboBox");
            this.fieldNameComboBox.Name = "fieldNameComboBox";
            this.fieldNameComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("fieldNameComboBox.Properties.Buttons"))))});
            this.fieldNameComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.fieldNameComboBox.SelectedIndexChanged += new System.EventHandler(this.fieldNameComboBox_SelectedIndexChanged);
            // 
            // hyperLinkEdit1
            // 
            resources.ApplyResources(this.hyperLinkEdit1, "hyperLinkEdit1");
            this.hyperLinkEdit1.Name = "hyperLinkEdit1";
            this.hyperLinkEdit1.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("hyperLinkEdit1.Properties.Appearance.BackColor")));
            this.hyperLinkEdit1.Properties.Appearance.Options.UseBackColor = true;
            this.hyperLinkEdit1.Properties.Appearance.Options.UseTextOptions = true;
            this.hyperLinkEdit1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.hyperLinkEdit1.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.hyperLinkEdit1.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.hyperLinkEdit1_OpenLink);
            // 
            // fieldOptionsGroup
            // 
            this.fieldOptionsGroup.Controls.Add(this.mandatoryFieldCheckEdit);
            this.fieldOptionsGroup.Controls.Add(this.readOnlyFieldCheckEdit);
            this.fieldOptionsGroup.Controls.Add(this.uniqueFieldCheckEdit);
            resources.ApplyResources(this.fieldOptionsGroup, "fieldOptionsGroup");
            this.fieldOptionsGroup.Name = "fieldOptionsGroup";
            // 
            // mandatoryFieldCheckEdit
            // 
            resources.ApplyResources(this.mandatoryFieldCheckEdit, "mandatoryFieldCheckEdit");
            this.mandatoryFieldCheckEdit.Name = "mandatoryFieldCheckEdit";
            this.mandatoryFieldCheckEdit.Properties.Caption = resources.GetString("mandatoryFieldCheckEdit.Properties.Caption");
            this.mandatoryFieldCheckEdit.CheckedChanged += new System.EventHandler(this.mandatoryFieldCheckEdit_CheckedChanged);
            // 
            // readOnlyFieldCheckEdit
            // 
            resources.ApplyResources(this.readOnlyFieldCheckEdit, "readOnlyFieldCheckEdit");
            this.readOnlyFieldCheckEdit.Name = "readOnlyFieldCheckEdit";
            this.readOnlyFieldCheckEdit.Properties.Caption = resources.GetString("readOnlyFieldCheckEdit.Properties.Caption");
            this.readOnlyFieldCheckEdit.CheckedChanged += new System.EventHandler(this.readOnlyfieldCheckEdit_CheckedChanged);
            // 
            // uniqueFieldCheckEdit
            // 
            resources.ApplyResources(this.uniqueFieldCheckEdit, "uniqueFieldCheckEdit");
            this.uniqueFieldCheckEdit.Name = "uniqueFieldCheckEdit";
            this.uniqueFieldCheckEdit.Properties.Caption = resources.GetString("uniqueFieldCheckEdit.Properties.Caption");
            this.uniqueFieldCheckEdit.CheckedChanged += new System.EventHandler(this.uniqueFieldCheckEdit_CheckedChanged);
            // 
            // labelControl9
            // 
            resources.ApplyResources(this.labelControl9, "labelControl9");
            this.labelControl9.Name = "labelControl9";
            // 
            // nameTextEdit
            // 
            resources.ApplyResources(this.nameTextEdit, "nameTextEdit");
            this.nameTextEdit.Name = "nameTextEdit";
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.labelControl8.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // fieldTypeRadioGroup
            // 
            resources.ApplyResources(this.fieldTypeRadioGroup, "fieldTypeRadioGroup");
            this.fieldTypeRadioGroup.Name = "fieldTypeRadioGroup";
            this.fieldTypeRadioGroup.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("fieldTypeRadioGroup.Properties.Appearance.BackColor")));
            this.fieldTypeRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.fieldTypeRadioGroup.Properties.DoubleClick += new System.EventHandler(this.fieldTypeRadioGroup_Properties_DoubleClick);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // textFormattingControl1
            // 
            this.textFormattingControl1.AutoSizeStaticText = false;
            this.textFormattingControl1.AutoSizingMode = AutoSizingMode.ReduceToFit;
            this.textFormattingControl1.Coordinates = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.textFormattingControl1.DataSourceManager = null;
            this.textFormattingControl1.DisplayCondition = null;
            this.textFormattingControl1.EnablePositionControls = true;
            this.textFormattingControl1.FillColor = System.Drawing.Color.Empty;
            this.textFormattingControl1.FontColor = System.Drawing.Color.Empty;
            this.textFormattingControl1.FontHeight = 12F;
            this.textFormattingControl1.FontName = "Arial";
            this.textFormattingControl1.FontStyle = System.Drawing.FontStyle.Regular;
            this.textFormattingControl1.FrameColor = System.Drawing.Color.Empty;
            this.textFormattingControl1.FrameWidth = ((uint)(0u));
            this.textFormattingControl1.HAlign = System.Drawing.StringAlignment.Near;
            resources.ApplyResources(this.textFormattingControl1, "textFormattingControl1");
            this.textFormattingControl1.Name = "textFormattingControl1";
            this.textFormattingControl1.Panel = ELBETO.AsureID.Template.PanelType.Front;
            this.textFormattingControl1.ReduceFontSizeToFit = false;
            this.textFormattingControl1.RotationAngle = 0;
            this.textFormattingControl1.ShowPrintOptions = true;
            this.textFormattingControl1.VAlign = System.Drawing.StringAlignment.Near;
            this.textFormattingControl1.ViewGraphicsUnit = System.Drawing.GraphicsUnit.Inch;
            this.textFormattingControl1.Visibility = ELBETO.AsureID.Template.FieldVisibility.Printable;
            this.textFormattingControl1.WordWrap = true;
            this.textFormattingControl1.WordWrapEnabled = true;
            // 
            // DataFieldPropertiesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textFormattingControl1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.dataGroupControl);
            this.Controls.Add(this.okButton);
            this.Name = "DataFieldPropertiesControl";
            ((System.ComponentModel.ISupportInitialize)(this.dataGroupControl)).EndInit();
            this.dataGroupControl.ResumeLayout(false);
            this.dataGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldNameComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldOptionsGroup)).EndInit();
            this.fieldOptionsGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mandatoryFieldCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readOnlyFieldCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uniqueFieldCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldTypeRadioGroup.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.GroupControl dataGroupControl;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.RadioGroup fieldTypeRadioGroup;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.TextEdit nameTextEdit;
        private DevExpress.XtraEditors.GroupControl fieldOptionsGroup;
        private DevExpress.XtraEditors.CheckEdit uniqueFieldCheckEdit;
        private DevExpress.XtraEditors.HyperLinkEdit hyperLinkEdit1;
        private DevExpress.XtraEditors.CheckEdit readOnlyFieldCheckEdit;
        private DevExpress.XtraEditors.CheckEdit mandatoryFieldCheckEdit;
        private TextFormattingControl textFormattingControl1;
        private DevExpress.XtraEditors.ComboBoxEdit fieldNameComboBox;
    }
}
