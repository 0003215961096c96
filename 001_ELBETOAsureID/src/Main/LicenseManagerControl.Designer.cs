namespace ELBETO.AsureID.Main
{
    partial class LicenseManagerControl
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LicenseManagerControl));
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.listAdditionalLicenses = new DevExpress.XtraEditors.ListBoxControl();
            this.lblLicenseLevel = new DevExpress.XtraEditors.LabelControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.lblMessage = new DevExpress.XtraEditors.LabelControl();
            this.lblSystemLicense = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.txtLicenseKey = new DevExpress.XtraEditors.TextEdit();
            this.txtPrinterModel = new DevExpress.XtraEditors.TextEdit();
            this.lblPrinterModel = new DevExpress.XtraEditors.LabelControl();
            this.txtEmail = new DevExpress.XtraEditors.TextEdit();
            this.lblEmail = new DevExpress.XtraEditors.LabelControl();
            this.chkSubscribeSurveys = new DevExpress.XtraEditors.CheckEdit();
            this.chkSubscribeProductNewsletter = new DevExpress.XtraEditors.CheckEdit();
            this.txtCountry = new DevExpress.XtraEditors.TextEdit();
            this.lblCountry = new DevExpress.XtraEditors.LabelControl();
            this.txtState = new DevExpress.XtraEditors.TextEdit();
            this.lblState = new DevExpress.XtraEditors.LabelControl();
            this.txtCompanyName = new DevExpress.XtraEditors.TextEdit();
            this.lblCompany = new DevExpress.XtraEditors.LabelControl();
            this.txtLastName = new DevExpress.XtraEditors.TextEdit();
            this.lblLast = new DevExpress.XtraEditors.LabelControl();
            this.txtFirstName = new DevExpress.XtraEditors.TextEdit();
            this.lblFirst = new DevExpress.XtraEditors.LabelControl();
            this.btnActivateOffline = new DevExpress.XtraEditors.SimpleButton();
            this.btnActivateOnline = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.listAdditionalLicenses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLicenseKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrinterModel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSubscribeSurveys.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSubscribeProductNewsletter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtState.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLastName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFirstName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // listAdditionalLicenses
            // 
            resources.ApplyResources(this.listAdditionalLicenses, "listAdditionalLicenses");
            this.listAdditionalLicenses.Name = "listAdditionalLicenses";
            // 
            // lblLicenseLevel
            // 
            this.lblLicenseLevel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblLicenseLevel.Appearance.Font")));
            this.lblLicenseLevel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblLicenseLevel, "lblLicenseLevel");
            this.lblLicenseLevel.Name = "lblLicenseLevel";
            // 
            // groupControl2
            // 
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Controls.Add(this.lblLicenseLevel);
            this.groupControl2.Controls.Add(this.labelControl4);
            this.groupControl2.Controls.Add(this.lblMessage);
            this.groupControl2.Controls.Add(this.lblSystemLicense);
            this.groupControl2.Controls.Add(this.labelControl2);
            this.groupControl2.Name = "groupControl2";
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // lblSystemLicense
            // 
            this.lblSystemLicense.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("lblSystemLicense.Appearance.Font")));
            this.lblSystemLicense.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.lblSystemLicense, "lblSystemLicense");
            this.lblSystemLicense.Name = "lblSystemLicense";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // groupControl1
            // 
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Controls.Add(this.txtLicenseKey);
            this.groupControl1.Controls.Add(this.txtPrinterModel);
            this.groupControl1.Controls.Add(this.lblPrinterModel);
            this.groupControl1.Controls.Add(this.txtEmail);
            this.groupControl1.Controls.Add(this.lblEmail);
            this.groupControl1.Controls.Add(this.chkSubscribeSurveys);
            this.groupControl1.Controls.Add(this.chkSubscribeProductNewsletter);
            this.groupControl1.Controls.Add(this.txtCountry);
            this.groupControl1.Controls.Add(this.lblCountry);
            this.groupControl1.Controls.Add(this.txtState);
            this.groupControl1.Controls.Add(this.lblState);
            this.groupControl1.Controls.Add(this.txtCompanyName);
            this.groupControl1.Controls.Add(this.lblCompany);
            this.groupControl1.Controls.Add(this.txtLastName);
            this.groupControl1.Controls.Add(this.lblLast);
            this.groupControl1.Controls.Add(this.txtFirstName);
            this.groupControl1.Controls.Add(this.lblFirst);
            this.groupControl1.Controls.Add(this.btnActivateOffline);
            this.groupControl1.Controls.Add(this.btnActivateOnline);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Name = "groupControl1";
            // 
            // txtLicenseKey
            // 
            resources.ApplyResources(this.txtLicenseKey, "txtLicenseKey");
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.Properties.Mask.EditMask = resources.GetString("txtLicenseKey.Properties.Mask.EditMask");
            this.txtLicenseKey.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtLicenseKey.Properties.Mask.MaskType")));
            this.txtLicenseKey.Properties.NullValuePrompt = resources.GetString("txtLicenseKey.Properties.NullValuePrompt");
            // 
            // txtPrinterModel
            // 
            resources.ApplyResources(this.txtPrinterModel, "txtPrinterModel");
            this.txtPrinterModel.Name = "txtPrinterModel";
            this.txtPrinterModel.Properties.Mask.EditMask = resources.GetString("txtPrinterModel.Properties.Mask.EditMask");
            this.txtPrinterModel.Properties.NullValuePrompt = resources.GetString("txtPrinterModel.Properties.NullValuePrompt");
            // 
            // lblPrinterModel
            // 
            resources.ApplyResources(this.lblPrinterModel, "lblPrinterModel");
            this.lblPrinterModel.Name = "lblPrinterModel";
            // 
            // txtEmail
            // 
            resources.ApplyResources(this.txtEmail, "txtEmail");
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Properties.Mask.EditMask = resources.GetString("txtEmail.Properties.Mask.EditMask");
            this.txtEmail.Properties.NullValuePrompt = resources.GetString("txtEmail.Properties.NullValuePrompt");
            // 
            // lblEmail
            // 
            resources.ApplyResources(this.lblEmail, "lblEmail");
            this.lblEmail.Name = "lblEmail";
            // 
            // chkSubscribeSurveys
            // 
            resources.ApplyResources(this.chkSubscribeSurveys, "chkSubscribeSurveys");
            this.chkSubscribeSurveys.Name = "chkSubscribeSurveys";
            this.chkSubscribeSurveys.Properties.Caption = resources.GetString("chkSubscribeSurveys.Properties.Caption");
            // 
            // chkSubscribeProductNewsletter
            // 
            resources.ApplyResources(this.chkSubscribeProductNewsletter, "chkSubscribeProductNewsletter");
            this.chkSubscribeProductNewsletter.Name = "chkSubscribeProductNewsletter";
            this.chkSubscribeProductNewsletter.Properties.Caption = resources.GetString("chkSubscribeProductNewsletter.Properties.Caption");
            // 
            // txtCountry
            // 
            resources.ApplyResources(this.txtCountry, "txtCountry");
            this.txtCountry.Name = "txtCountry";
            this.txtCountry.Properties.Mask.EditMask = resources.GetString("txtCountry.Properties.Mask.EditMask");
            this.txtCountry.Properties.NullValuePrompt = resources.GetString("txtCountry.Properties.NullValuePrompt");
            // 
            // lblCountry
            // 
            resources.ApplyResources(this.lblCountry, "lblCountry");
            this.lblCountry.Name = "lblCountry";
            // 
            // txtState
            // 
            resources.ApplyResources(this.txtState, "txtState");
            this.txtState.Name = "txtState";
            this.txtState.Properties.Mask.EditMask = resources.GetString("txtState.Properties.Mask.EditMask");
            this.txtState.Properties.NullValuePrompt = resources.GetString("txtState.Properties.NullValuePrompt");
            // 
            // lblState
            // 
            resources.ApplyResources(this.lblState, "lblState");
            this.lblState.Name = "lblState";
            // 
            // txtCompanyName
            // 
            resources.ApplyResources(this.txtCompanyName, "txtCompanyName");
            this.txtCompanyName.Name = "txtCompanyName";
            this.txtCompanyName.Properties.Mask.EditMask = resources.GetString("txtCompanyName.Properties.Mask.EditMask");
            this.txtCompanyName.Properties.NullValuePrompt = resources.GetString("txtCompanyName.Properties.NullValuePrompt");
            // 
            // lblCompany
            // 
            resources.ApplyResources(this.lblCompany, "lblCompany");
            this.lblCompany.Name = "lblCompany";
            // 
            // txtLastName
            // 
            resources.ApplyResources(this.txtLastName, "txtLastName");
            this.txtLastName.Name = "txtLastName";
            this.txtLastName.Properties.Mask.EditMask = resources.GetString("txtLastName.Properties.Mask.EditMask");
            this.txtLastName.Properties.NullValuePrompt = resources.GetString("txtLastName.Properties.NullValuePrompt");
            // 
            // lblLast
            // 
            resources.ApplyResources(this.lblLast, "lblLast");
            this.lblLast.Name = "lblLast";
            // 
            // txtFirstName
            // 
            resources.ApplyResources(this.txtFirstName, "txtFirstName");
            this.txtFirstName.Name = "txtFirstName";
            this.txtFirstName.Properties.Mask.EditMask = resources.GetString("txtFirstName.Properties.Mask.EditMask");
            this.txtFirstName.Properties.NullValuePrompt = resources.GetString("txtFirstName.Properties.NullValuePrompt");
            // 
            // lblFirst
            // 
            resources.ApplyResources(this.lblFirst, "lblFirst");
            this.lblFirst.Name = "lblFirst";
            // 
            // btnActivateOffline
            // 
            resources.ApplyResources(this.btnActivateOffline, "btnActivateOffline");
            this.btnActivateOffline.Name = "btnActivateOffline";
            this.btnActivateOffline.Click += new System.EventHandler(this.btnActivateOffline_Click);
            // 
            // btnActivateOnline
            // 
            resources.ApplyResources(this.btnActivateOnline, "btnActivateOnline");
            this.btnActivateOnline.Name = "btnActivateOnline";
            this.btnActivateOnline.ShowToolTips = false;
            this.btnActivateOnline.Click += new System.EventHandler(this.btnActivateOnline_Click);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // LicenseManagerControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.listAdditionalLicenses);
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.groupControl1);
            this.Name = "LicenseManagerControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.LicenseManagerControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.listAdditionalLicenses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtLicenseKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrinterModel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEmail.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSubscribeSurveys.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSubscribeProductNewsletter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCountry.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtState.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCompanyName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLastName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFirstName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ListBoxControl listAdditionalLicenses;
        private DevExpress.XtraEditors.LabelControl lblLicenseLevel;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl lblMessage;
        private DevExpress.XtraEditors.LabelControl lblSystemLicense;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton btnActivateOffline;
        private DevExpress.XtraEditors.SimpleButton btnActivateOnline;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtFirstName;
        private DevExpress.XtraEditors.LabelControl lblFirst;
        private DevExpress.XtraEditors.TextEdit txtCountry;
        private DevExpress.XtraEditors.LabelControl lblCountry;
        private DevExpress.XtraEditors.TextEdit txtState;
        private DevExpress.XtraEditors.LabelControl lblState;
        private DevExpress.XtraEditors.TextEdit txtCompanyName;
        private DevExpress.XtraEditors.LabelControl lblCompany;
        private DevExpress.XtraEditors.TextEdit txtLastName;
        private DevExpress.XtraEditors.LabelControl lblLast;
        private DevExpress.XtraEditors.CheckEdit chkSubscribeSurveys;
        private DevExpress.XtraEditors.CheckEdit chkSubscribeProductNewsletter;
        private DevExpress.XtraEditors.TextEdit txtEmail;
        private DevExpress.XtraEditors.LabelControl lblEmail;
        private DevExpress.XtraEditors.TextEdit txtPrinterModel;
        private DevExpress.XtraEditors.LabelControl lblPrinterModel;
        private DevExpress.XtraEditors.TextEdit txtLicenseKey;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;

    }
}
