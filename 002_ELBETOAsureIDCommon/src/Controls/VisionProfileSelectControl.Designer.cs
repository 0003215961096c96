namespace ELBETO.AsureID.Common.Controls
{
    partial class VisionProfileSelectControl
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl lblVisionProfile;
        private DevExpress.XtraEditors.ComboBoxEdit visionProfilesFrontComboBox;
        private DevExpress.XtraEditors.LabelControl lblCardBack;
        private DevExpress.XtraEditors.ComboBoxEdit visionProfilesBackComboBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VisionProfileSelectControl));
            this.visionProfilesFrontComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblVisionProfile = new DevExpress.XtraEditors.LabelControl();
            this.lblCardBack = new DevExpress.XtraEditors.LabelControl();
            this.visionProfilesBackComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.visionProfilesFrontComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visionProfilesBackComboBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // visionProfilesFrontComboBox
            // 
            resources.ApplyResources(this.visionProfilesFrontComboBox, "visionProfilesFrontComboBox");
            this.visionProfilesFrontComboBox.Name = "visionProfilesFrontComboBox";
            this.visionProfilesFrontComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("visionProfilesFrontComboBox.Properties.Buttons"))))});
            this.visionProfilesFrontComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lblVisionProfile
            // 
            resources.ApplyResources(this.lblVisionProfile, "lblVisionProfile");
            this.lblVisionProfile.Name = "lblVisionProfile";
            // 
            // lblCardBack
            // 
            resources.ApplyResources(this.lblCardBack, "lblCardBack");
            this.lblCardBack.Name = "lblCardBack";
            // 
            // visionProfilesBackComboBox
            // 
            resources.ApplyResources(this.visionProfilesBackComboBox, "visionProfilesBackComboBox");
            this.visionProfilesBackComboBox.Name = "visionProfilesBackComboBox";
            this.visionProfilesBackComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("visionProfilesBackComboBox.Properties.Buttons"))))});
            this.visionProfilesBackComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // VisionProfileSelectControl
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblCardBack);
            this.Controls.Add(this.visionProfilesBackComboBox);
            this.Controls.Add(this.lblVisionProfile);
            this.Controls.Add(this.visionProfilesFrontComboBox);
            this.Name = "VisionProfileSelectControl";
            this.Load += new System.EventHandler(this.iClassSeEncoderSelectControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.visionProfilesFrontComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visionProfilesBackComboBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
