namespace ELBETO.AsureID.CardDesign.Control
{
    partial class TemplateObjectSelectionDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TemplateObjectSelectionDialog));
            this.checkedListBoxControl1 = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.copyAllObjectsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.copyAllDataObjectsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.copySelectedObjectsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyAllObjectsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyAllDataObjectsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.copySelectedObjectsCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // checkedListBoxControl1
            // 
            resources.ApplyResources(this.checkedListBoxControl1, "checkedListBoxControl1");
            this.checkedListBoxControl1.CheckOnClick = true;
            this.checkedListBoxControl1.Name = "checkedListBoxControl1";
            this.checkedListBoxControl1.SelectionMode = System.Windows.Forms.SelectionMode.None;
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
            // copyAllObjectsCheckEdit
            // 
            resources.ApplyResources(this.copyAllObjectsCheckEdit, "copyAllObjectsCheckEdit");
            this.copyAllObjectsCheckEdit.Name = "copyAllObjectsCheckEdit";
            this.copyAllObjectsCheckEdit.Properties.Caption = resources.GetString("copyAllObjectsCheckEdit.Properties.Caption");
            this.copyAllObjectsCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.copyAllObjectsCheckEdit.Properties.RadioGroupIndex = 0;
            // 
            // copyAllDataObjectsCheckEdit
            // 
            resources.ApplyResources(this.copyAllDataObjectsCheckEdit, "copyAllDataObjectsCheckEdit");
            this.copyAllDataObjectsCheckEdit.Name = "copyAllDataObjectsCheckEdit";
            this.copyAllDataObjectsCheckEdit.Properties.Caption = resources.GetString("copyAllDataObjectsCheckEdit.Properties.Caption");
            this.copyAllDataObjectsCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.copyAllDataObjectsCheckEdit.Properties.RadioGroupIndex = 0;
            this.copyAllDataObjectsCheckEdit.TabStop = false;
            // 
            // copySelectedObjectsCheckEdit
            // 
            resources.ApplyResources(this.copySelectedObjectsCheckEdit, "copySelectedObjectsCheckEdit");
            this.copySelectedObjectsCheckEdit.Name = "copySelectedObjectsCheckEdit";
            this.copySelectedObjectsCheckEdit.Properties.Caption = resources.GetString("copySelectedObjectsCheckEdit.Properties.Caption");
            this.copySelectedObjectsCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.copySelectedObjectsCheckEdit.Properties.RadioGroupIndex = 0;
            this.copySelectedObjectsCheckEdit.TabStop = false;
            this.copySelectedObjectsCheckEdit.CheckedChanged += new System.EventHandler(this.copySelectedObjectsCheckEdit_CheckedChanged);
            // 
            // TemplateObjectSelectionDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.copySelectedObjectsCheckEdit);
            this.Controls.Add(this.copyAllDataObjectsCheckEdit);
            this.Controls.Add(this.copyAllObjectsCheckEdit);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.checkedListBoxControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TemplateObjectSelectionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyAllObjectsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.copyAllDataObjectsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.copySelectedObjectsCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.CheckedListBoxControl checkedListBoxControl1;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.CheckEdit copyAllObjectsCheckEdit;
        private DevExpress.XtraEditors.CheckEdit copyAllDataObjectsCheckEdit;
        private DevExpress.XtraEditors.CheckEdit copySelectedObjectsCheckEdit;
    }
}
