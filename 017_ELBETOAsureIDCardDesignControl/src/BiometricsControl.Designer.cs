using System;
using System.Drawing;

namespace ELBETO.AsureID.CardDesign.Control
{
    partial class BiometricsControl
    {
        private System.ComponentModel.IContainer components = null;

        // Protected methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BiometricsControl));
            this.dbFieldSettingsControl1        = new DBFieldSettingsControl();
            this.groupControl3                  = new DevExpress.XtraEditors.GroupControl();
            this.nonPrintableCheckEdit          = new DevExpress.XtraEditors.CheckEdit();
            this.mandatoryEntryCheckEdit        = new DevExpress.XtraEditors.CheckEdit();
            this.readOnlyCheckEdit              = new DevExpress.XtraEditors.CheckEdit();
            this.cancelButton                   = new DevExpress.XtraEditors.SimpleButton();
            this.okButton                       = new DevExpress.XtraEditors.SimpleButton();
            this.fieldNameComboBox              = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl3                  = new DevExpress.XtraEditors.LabelControl();
            this.groupControl2                  = new DevExpress.XtraEditors.GroupControl();
            this.fieldNameTextEdit              = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nonPrintableCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mandatoryEntryCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readOnlyCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldNameComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldNameTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dbFieldSettingsControl1
            // 
            this.dbFieldSettingsControl1.AlwaysAllowDataSourceAccess    = false;
            this.dbFieldSettingsControl1.Appearance.BackColor           = ((System.Drawing.Color)(resources.GetObject("dbFieldSettingsControl1.Appearance.BackColor")));
            this.dbFieldSettingsControl1.Appearance.Options.UseBackColor = true;
            this.dbFieldSettingsControl1.EnableDataEntryAndCloneDataSources = true;
            this.dbFieldSettingsControl1.ListValidFieldTypesInTypeMismatchWarningDailog = false;
            resources.ApplyResources(this.dbFieldSettingsControl1, "dbFieldSettingsControl1");
            this.dbFieldSettingsControl1.Name                          = "dbFieldSettingsControl1";
            this.dbFieldSettingsControl1.ShowGroupBoxCaption            = true;
            this.dbFieldSettingsControl1.UseSecondDataFieldDropdown     = false;
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.nonPrintableCheckEdit);
            this.groupControl3.Controls.Add(this.mandatoryEntryCheckEdit);
            this.groupControl3.Controls.Add(this.readOnlyCheckEdit);
            resources.ApplyResources(this.groupControl3, "groupControl3");
            this.groupControl3.Name                         = "groupControl3";
            // 
            // nonPrintableCheckEdit
            // 
            resources.ApplyResources(this.nonPrintableCheckEdit, "nonPrintableCheckEdit");
            this.nonPrintableCheckEdit.Name                 = "nonPrintableCheckEdit";
            this.nonPrintableCheckEdit.Properties.Caption   = resources.GetString("nonPrintableCheckEdit.Properties.Caption");
            // 
            // mandatoryEntryCheckEdit
            // 
            resources.ApplyResources(this.mandatoryEntryCheckEdit, "mandatoryEntryCheckEdit");
            this.mandatoryEntryCheckEdit.Name               = "mandatoryEntryCheckEdit";
            this.mandatoryEntryCheckEdit.Properties.Caption = resources.GetString("mandatoryEntryCheckEdit.Properties.Caption");
            // 
            // readOnlyCheckEdit
            // 
            resources.ApplyResources(this.readOnlyCheckEdit, "readOnlyCheckEdit");
            this.readOnlyCheckEdit.Name                     = "readOnlyCheckEdit";
            this.readOnlyCheckEdit.Properties.Caption       = resources.GetString("readOnlyCheckEdit.Properties.Caption");
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult  = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name          = "cancelButton";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult      = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name              = "okButton";
            // 
            // fieldNameComboBox
            // 
            resources.ApplyResources(this.fieldNameComboBox, "fieldNameComboBox");
            this.fieldNameComboBox.Name     = "fieldNameComboBox";
            this.fieldNameComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("fieldNameComboBox.Properties.Buttons"))))});
            this.fieldNameComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.fieldNameComboBox.SelectedIndexChanged += new System.EventHandler(this.fieldNameComboBox_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name     = "labelControl3";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.fieldNameTextEdit);
            this.groupControl2.Controls.Add(this.fieldNameComboBox);
            this.groupControl2.Controls.Add(this.labelControl3);
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name                     = "groupControl2";
            // 
            // fieldNameTextEdit
            // 
            resources.ApplyResources(this.fieldNameTextEdit, "fieldNameTextEdit");
            this.fieldNameTextEdit.Name     = "fieldNameTextEdit";
            // 
            // BiometricsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode          = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.groupControl3);
            this.Controls.Add(this.dbFieldSettingsControl1);
            this.Name                   = "BiometricsControl";
            this.Load += new System.EventHandler(this.BiometricsControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nonPrintableCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mandatoryEntryCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readOnlyCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldNameComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldNameTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private DBFieldSettingsControl              dbFieldSettingsControl1;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.CheckEdit    readOnlyCheckEdit;
        private DevExpress.XtraEditors.CheckEdit    mandatoryEntryCheckEdit;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.ComboBoxEdit fieldNameComboBox;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.TextEdit fieldNameTextEdit;
        private DevExpress.XtraEditors.CheckEdit nonPrintableCheckEdit;
    }
}
