using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID
{
    partial class LicenseDeactivationForm
    {

        private DevExpress.XtraEditors.LabelControl lbl_deactivationStatus;
        private DevExpress.XtraEditors.LabelControl lbl_licenseKey;
        private DevExpress.XtraEditors.TextEdit txt_licenseKey;
        private DevExpress.XtraEditors.SimpleButton btn_finished;
        private DevExpress.XtraEditors.HyperLinkEdit hyp_copyToClipboard;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseDeactivationForm));
            this.lbl_deactivationStatus = new DevExpress.XtraEditors.LabelControl();
            this.lbl_licenseKey = new DevExpress.XtraEditors.LabelControl();
            this.txt_licenseKey = new DevExpress.XtraEditors.TextEdit();
            this.btn_finished = new DevExpress.XtraEditors.SimpleButton();
            this.hyp_copyToClipboard = new DevExpress.XtraEditors.HyperLinkEdit();

            ((System.ComponentModel.ISupportInitialize)(this.txt_licenseKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyp_copyToClipboard.Properties)).BeginInit();
            this.SuspendLayout();
            //
            // lbl_deactivationStatus
            // 
            this.lbl_deactivationStatus.AllowHtmlString = true;
            this.lbl_deactivationStatus.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lbl_deactivationStatus.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lbl_deactivationStatus.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.lbl_deactivationStatus, "lbl_deactivationStatus");
            this.lbl_deactivationStatus.Name = "lbl_deactivationStatus";
            // 
            // lbl_licenseKey
            // 
            resources.ApplyResources(this.lbl_licenseKey, "lbl_licenseKey");
            this.lbl_licenseKey.Name = "lbl_licenseKey";
            // 
            // txt_licenseKey
            // 
            resources.ApplyResources(this.txt_licenseKey, "txt_licenseKey");
            this.txt_licenseKey.Name = "txt_licenseKey";
            this.txt_licenseKey.Properties.AllowFocused = false;
            this.txt_licenseKey.Properties.ReadOnly = true;
            // 
            // btn_finished
            // 
            this.btn_finished.AllowFocus = false;
            this.btn_finished.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("btn_.Appearance.Font")));
            this.btn_finished.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.btn_finished, "btn_finished");
            this.btn_finished.Name = "btn_finished";
            this.btn_finished.Click += new System.EventHandler(this.btn_finished_Click);
            // 
            // hyp_copyToClipboard
            // 
            resources.ApplyResources(this.hyp_copyToClipboard, "hyp_copyToClipboard");
            this.hyp_copyToClipboard.Name = "hyp_copyToClipboard";
            this.hyp_copyToClipboard.Properties.AllowFocused = false;
            this.hyp_copyToClipboard.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("hyp_copyToClipboard.Properties.Appearance.BackColor")));
            this.hyp_copyToClipboard.Properties.Appearance.Options.UseBackColor = true;
            this.hyp_copyToClipboard.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            this.hyp_copyToClipboard.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.hyp_copyToClipboard_OpenLink);

            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.hyp_copyToClipboard);
            this.Controls.Add(this.btn_finished);
            this.Controls.Add(this.txt_licenseKey);
            this.Controls.Add(this.lbl_licenseKey);
            this.Controls.Add(this.lbl_deactivationStatus);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseDeactivationForm";
            ((System.ComponentModel.ISupportInitialize)(this.txt_licenseKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyp_copyToClipboard.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
