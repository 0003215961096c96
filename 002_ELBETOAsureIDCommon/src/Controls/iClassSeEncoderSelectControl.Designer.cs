namespace ELBETO.AsureID.Common.Controls
{
    partial class iClassSeEncoderSelectControl
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl lblEncoder;
        private DevExpress.XtraEditors.ComboBoxEdit encoderComboBox;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iClassSeEncoderSelectControl));
            this.encoderComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblEncoder = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.encoderComboBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // encoderComboBox
            // 
            resources.ApplyResources(this.encoderComboBox, "encoderComboBox");
            this.encoderComboBox.Name = "encoderComboBox";
            this.encoderComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("encoderComboBox.Properties.Buttons"))))});
            this.encoderComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.encoderComboBox.SelectedIndexChanged += new System.EventHandler(this.encoderComboBox_SelectedIndexChanged);
            // 
            // lblEncoder
            // 
            resources.ApplyResources(this.lblEncoder, "lblEncoder");
            this.lblEncoder.Name = "lblEncoder";
            // 
            // iClassSeEncoderSelectControl
            // 
            this.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("iClassSeEncoderSelectControl.Appearance.BackColor")));
            this.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblEncoder);
            this.Controls.Add(this.encoderComboBox);
            this.Name = "iClassSeEncoderSelectControl";
            this.Load += new System.EventHandler(this.iClassSeEncoderSelectControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.encoderComboBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
