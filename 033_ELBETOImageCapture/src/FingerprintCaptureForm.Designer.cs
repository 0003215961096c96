namespace ELBETO.ImageCapture
{
    partial class FingerprintCaptureForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FingerprintCaptureForm));
            this.captureDeviceComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.captureButton = new DevExpress.XtraEditors.SimpleButton();
            this.refreshSensorsHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.statusLabel = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.templateTypeComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.captureOptionsRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.captureDeviceComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.refreshSensorsHyperLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateTypeComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.captureOptionsRadioGroup.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // captureDeviceComboBox
            // 
            resources.ApplyResources(this.captureDeviceComboBox, "captureDeviceComboBox");
            this.captureDeviceComboBox.Name = "captureDeviceComboBox";
            this.captureDeviceComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("captureDeviceComboBox.Properties.Buttons"))))});
            this.captureDeviceComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            // 
            // captureButton
            // 
            resources.ApplyResources(this.captureButton, "captureButton");
            this.captureButton.Name = "captureButton";
            this.captureButton.Click += new System.EventHandler(this.captureButton_Click);
            // 
            // refreshSensorsHyperLink
            // 
            resources.ApplyResources(this.refreshSensorsHyperLink, "refreshSensorsHyperLink");
            this.refreshSensorsHyperLink.Name = "refreshSensorsHyperLink";
            this.refreshSensorsHyperLink.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("refreshSensorsHyperLink.Properties.Appearance.BackColor")));
            this.refreshSensorsHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.refreshSensorsHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.refreshSensorsHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.refreshSensorsHyperLink_OpenLink);
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Bottom;
            this.statusLabel.AutoEllipsis = true;
            this.statusLabel.Name = "statusLabel";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // templateTypeComboBox
            // 
            resources.ApplyResources(this.templateTypeComboBox, "templateTypeComboBox");
            this.templateTypeComboBox.Name = "templateTypeComboBox";
            this.templateTypeComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("templateTypeComboBox.Properties.Buttons"))))});
            this.templateTypeComboBox.Properties.Items.AddRange(new object[] {
            resources.GetString("templateTypeComboBox.Properties.Items"),
            resources.GetString("templateTypeComboBox.Properties.Items1")});
            this.templateTypeComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.captureOptionsRadioGroup);
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            // 
            // captureOptionsRadioGroup
            // 
            resources.ApplyResources(this.captureOptionsRadioGroup, "captureOptionsRadioGroup");
            this.captureOptionsRadioGroup.Name = "captureOptionsRadioGroup";
            this.captureOptionsRadioGroup.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("captureOptionsRadioGroup.Properties.Appearance.BackColor")));
            this.captureOptionsRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.captureOptionsRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.captureOptionsRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[]
            {
                new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("captureOptionsRadioGroup.Properties.Items"), resources.GetString("captureOptionsRadioGroup.Properties.Items1")),
                new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("captureOptionsRadioGroup.Properties.Items2"), resources.GetString("captureOptionsRadioGroup.Properties.Items3"))
            });
            // 
            // FingerprintCaptureForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.templateTypeComboBox);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.refreshSensorsHyperLink);
            this.Controls.Add(this.captureButton);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.captureDeviceComboBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FingerprintCaptureForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FingerprintCaptureForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.captureDeviceComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.refreshSensorsHyperLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateTypeComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.captureOptionsRadioGroup.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.ComboBoxEdit captureDeviceComboBox;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton captureButton;
        private DevExpress.XtraEditors.HyperLinkEdit refreshSensorsHyperLink;
        private DevExpress.XtraEditors.LabelControl statusLabel;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit templateTypeComboBox;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.RadioGroup captureOptionsRadioGroup;
    }
}
