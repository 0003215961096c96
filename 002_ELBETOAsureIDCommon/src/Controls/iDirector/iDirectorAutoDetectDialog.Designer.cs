namespace ELBETO.AsureID.Common.Controls.iDirector
{
    partial class iDirectorAutoDetectDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iDirectorAutoDetectDialog));
            this.portGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.portComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.readerGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.readerComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.portGroupControl)).BeginInit();
            this.portGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.portComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.readerGroupControl)).BeginInit();
            this.readerGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.readerComboBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // portGroupControl
            // 
            this.portGroupControl.Controls.Add(this.portComboBox);
            resources.ApplyResources(this.portGroupControl, "portGroupControl");
            this.portGroupControl.Name = "portGroupControl";
            // 
            // portComboBox
            // 
            resources.ApplyResources(this.portComboBox, "portComboBox");
            this.portComboBox.Name = "portComboBox";
            this.portComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("portComboBox.Properties.Buttons"))))});
            this.portComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // readerGroupControl
            // 
            this.readerGroupControl.Controls.Add(this.readerComboBox);
            resources.ApplyResources(this.readerGroupControl, "readerGroupControl");
            this.readerGroupControl.Name = "readerGroupControl";
            // 
            // readerComboBox
            // 
            resources.ApplyResources(this.readerComboBox, "readerComboBox");
            this.readerComboBox.Name = "readerComboBox";
            this.readerComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("readerComboBox.Properties.Buttons"))))});
            this.readerComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.readerComboBox.SelectedIndexChanged += new System.EventHandler(this.readerComboBox_SelectedIndexChanged);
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
            // iDirectorAutoDetectDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.portGroupControl);
            this.Controls.Add(this.readerGroupControl);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "iDirectorAutoDetectDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.iDirectorAutoDetectDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.portGroupControl)).EndInit();
            this.portGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.portComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.readerGroupControl)).EndInit();
            this.readerGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.readerComboBox.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.GroupControl portGroupControl;
        private DevExpress.XtraEditors.ComboBoxEdit portComboBox;
        private DevExpress.XtraEditors.GroupControl readerGroupControl;
        private DevExpress.XtraEditors.ComboBoxEdit readerComboBox;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
    }
}
