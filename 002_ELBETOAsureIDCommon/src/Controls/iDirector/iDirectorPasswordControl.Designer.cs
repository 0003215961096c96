namespace ELBETO.AsureID.Common.Controls.iDirector
{
    partial class iDirectorPasswordControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(iDirectorPasswordControl));
            this.changePasswordHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.setPasswordHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.embedChangePasswordButton = new DevExpress.XtraEditors.SimpleButton();
            this.embedAuthPasswordButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.changePasswordHyperLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.setPasswordHyperLink.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // changePasswordHyperLink
            // 
            resources.ApplyResources(this.changePasswordHyperLink, "changePasswordHyperLink");
            this.changePasswordHyperLink.Name = "changePasswordHyperLink";
            this.changePasswordHyperLink.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.changePasswordHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.changePasswordHyperLink.Properties.Appearance.Options.UseTextOptions = true;
            this.changePasswordHyperLink.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.changePasswordHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.changePasswordHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.changePasswordHyperLink_OpenLink);
            // 
            // setPasswordHyperLink
            // 
            resources.ApplyResources(this.setPasswordHyperLink, "setPasswordHyperLink");
            this.setPasswordHyperLink.Name = "setPasswordHyperLink";
            this.setPasswordHyperLink.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.setPasswordHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.setPasswordHyperLink.Properties.Appearance.Options.UseTextOptions = true;
            this.setPasswordHyperLink.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.setPasswordHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.setPasswordHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.setPasswordHyperLink_OpenLink);
            // 
            // embedChangePasswordButton
            // 
            resources.ApplyResources(this.embedChangePasswordButton, "embedChangePasswordButton");
            this.embedChangePasswordButton.Image = ((System.Drawing.Image)(global::ELBETO.AsureID.Common.Properties.Resources.SetChangeKey));
            this.embedChangePasswordButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.embedChangePasswordButton.Name = "embedChangePasswordButton";
            this.embedChangePasswordButton.Click += new System.EventHandler(this.embedChangePasswordButton_Click);
            // 
            // embedAuthPasswordButton
            // 
            this.embedAuthPasswordButton.Image = ((System.Drawing.Image)(global::ELBETO.AsureID.Common.Properties.Resources.SetAuthKey));
            this.embedAuthPasswordButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            resources.ApplyResources(this.embedAuthPasswordButton, "embedAuthPasswordButton");
            this.embedAuthPasswordButton.Name = "embedAuthPasswordButton";
            this.embedAuthPasswordButton.Click += new System.EventHandler(this.embedAuthPasswordButton_Click);
            // 
            // iDirectorPasswordControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.embedChangePasswordButton);
            this.Controls.Add(this.embedAuthPasswordButton);
            this.Controls.Add(this.changePasswordHyperLink);
            this.Controls.Add(this.setPasswordHyperLink);
            this.Name = "iDirectorPasswordControl";
            ((System.ComponentModel.ISupportInitialize)(this.changePasswordHyperLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.setPasswordHyperLink.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.HyperLinkEdit changePasswordHyperLink;
        private DevExpress.XtraEditors.HyperLinkEdit setPasswordHyperLink;
        private DevExpress.XtraEditors.SimpleButton embedChangePasswordButton;
        private DevExpress.XtraEditors.SimpleButton embedAuthPasswordButton;
    }
}
