namespace ELBETO.AsureID.CardDesign.Control
{
    partial class InsertDataFieldControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.TextEdit nameTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.RadioGroup fieldTypeRadioGroup;
        private DevExpress.XtraEditors.GroupControl fieldOptionsGroupControl;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.CheckEdit uniqueFieldCheckEdit;
        private DevExpress.XtraEditors.CheckEdit readOnlyFieldCheckEdit;
        private DevExpress.XtraEditors.CheckEdit mandatoryFieldCheckEdit;
        private DevExpress.XtraEditors.HyperLinkEdit fontHyperLink;
        private DevExpress.XtraEditors.ComboBoxEdit fieldNameComboBox;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertDataFieldControl));
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.nameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.fieldTypeRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.fieldOptionsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.fieldNameComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.fontHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.mandatoryFieldCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.readOnlyFieldCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.uniqueFieldCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.nameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldTypeRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldOptionsGroupControl)).BeginInit();
            this.fieldOptionsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldNameComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fontHyperLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mandatoryFieldCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readOnlyFieldCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uniqueFieldCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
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
            this.nameTextEdit.EditValueChanged += new System.EventHandler(this.nameTextEdit_EditValueChanged);
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Options.UseTextOptions = true;
            this.labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // fieldTypeRadioGroup
            // 
            resources.ApplyResources(this.fieldTypeRadioGroup, "fieldTypeRadioGroup");
            this.fieldTypeRadioGroup.Name = "fieldTypeRadioGroup";
            this.fieldTypeRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.fieldTypeRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            // 
            // fieldOptionsGroupControl
            // 
            resources.ApplyResources(this.fieldOptionsGroupControl, "fieldOptionsGroupControl");
            this.fieldOptionsGroupControl.Controls.Add(this.fieldNameComboBox);
            this.fieldOptionsGroupControl.Controls.Add(this.groupControl2);
            this.fieldOptionsGroupControl.Controls.Add(this.labelControl8);
            this.fieldOptionsGroupControl.Controls.Add(this.fieldTypeRadioGroup);
            this.fieldOptionsGroupControl.Controls.Add(this.labelControl9);
            this.fieldOptionsGroupControl.Controls.Add(this.nameTextEdit);
            this.fieldOptionsGroupControl.Name = "fieldOptionsGroupControl";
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
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.fontHyperLink);
            this.groupControl2.Controls.Add(this.mandatoryFieldCheckEdit);
            this.groupControl2.Controls.Add(this.readOnlyFieldCheckEdit);
            this.groupControl2.Controls.Add(this.uniqueFieldCheckEdit);
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            // 
            // fontHyperLink
            // 
            resources.ApplyResources(this.fontHyperLink, "fontHyperLink");
            this.fontHyperLink.Name = "fontHyperLink";
            this.fontHyperLink.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.fontHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.fontHyperLink.Properties.Appearance.Options.UseTextOptions = true;
            this.fontHyperLink.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fontHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.fontHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.fontHyperLink_OpenLink);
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
            this.readOnlyFieldCheckEdit.CheckedChanged += new System.EventHandler(this.readOnlyFieldCheckEdit_CheckedChanged);
            // 
            // uniqueFieldCheckEdit
            // 
            resources.ApplyResources(this.uniqueFieldCheckEdit, "uniqueFieldCheckEdit");
            this.uniqueFieldCheckEdit.Name = "uniqueFieldCheckEdit";
            this.uniqueFieldCheckEdit.Properties.Caption = resources.GetString("uniqueFieldCheckEdit.Properties.Caption");
            this.uniqueFieldCheckEdit.CheckedChanged += new System.EventHandler(this.uniqueFieldCheckEdit_CheckedChanged);
            // 
            // InsertDataFieldControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fieldOptionsGroupControl);
            this.Name = "InsertDataFieldControl";
            ((System.ComponentModel.ISupportInitialize)(this.nameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldTypeRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldOptionsGroupControl)).EndInit();
            this.fieldOptionsGroupControl.ResumeLayout(false);
            this.fieldOptionsGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldNameComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fontHyperLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mandatoryFieldCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readOnlyFieldCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uniqueFieldCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
