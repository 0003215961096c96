namespace ELBETO.UniversalProgrammer.ProxUniversalPlugin
{
    partial class ProxWorkInstructionWizard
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProxWorkInstructionWizard));
            this.wizardControl1 = new DevExpress.XtraWizard.WizardControl();
            this.completionWizardPage1 = new DevExpress.XtraWizard.CompletionWizardPage();
            this.welcomeWizardPage1 = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.formatSelectWizardPage = new DevExpress.XtraWizard.WizardPage();
            this.optionsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.allowOverwriteCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.instructionTypeGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.instructionTypeRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.ElbetoAccessAppGroup = new DevExpress.XtraEditors.GroupControl();
            this.formatControlsPanel = new DevExpress.XtraEditors.PanelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.formatSelectListBox = new DevExpress.XtraEditors.ListBoxControl();
            this.addFormatHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.elbetoAccessControlAppFormatLabel = new DevExpress.XtraEditors.LabelControl();
            this.formatParamDefWizardPage = new DevExpress.XtraWizard.WizardPage();
            this.formatGridControl1 = new ELBETO.UniversalProgrammer.Core.FormatGridControl();
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).BeginInit();
            this.wizardControl1.SuspendLayout();
            this.formatSelectWizardPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.optionsGroupControl)).BeginInit();
            this.optionsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.allowOverwriteCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.instructionTypeGroupControl)).BeginInit();
            this.instructionTypeGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.instructionTypeRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ElbetoAccessAppGroup)).BeginInit();
            this.ElbetoAccessAppGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formatControlsPanel)).BeginInit();
            this.formatControlsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formatSelectListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.addFormatHyperLink.Properties)).BeginInit();
            this.formatParamDefWizardPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardControl1
            // 
            this.wizardControl1.Controls.Add(this.completionWizardPage1);
            this.wizardControl1.Controls.Add(this.welcomeWizardPage1);
            this.wizardControl1.Controls.Add(this.formatSelectWizardPage);
            this.wizardControl1.Controls.Add(this.formatParamDefWizardPage);
            resources.ApplyResources(this.wizardControl1, "wizardControl1");
            this.wizardControl1.ImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.wizardControl1.Name = "wizardControl1";
            this.wizardControl1.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage1,
            this.formatSelectWizardPage,
            this.formatParamDefWizardPage,
            this.completionWizardPage1});
            this.wizardControl1.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.wizardControl1_SelectedPageChanging);
            this.wizardControl1.FinishClick += new System.ComponentModel.CancelEventHandler(this.wizardControl1_FinishClick);
            // 
            // completionWizardPage1
            // 
            resources.ApplyResources(this.completionWizardPage1, "completionWizardPage1");
            this.completionWizardPage1.Name = "completionWizardPage1";
            // 
            // welcomeWizardPage1
            // 
            resources.ApplyResources(this.welcomeWizardPage1, "welcomeWizardPage1");
            this.welcomeWizardPage1.Name = "welcomeWizardPage1";
            // 
            // formatSelectWizardPage
            // 
            this.formatSelectWizardPage.Controls.Add(this.optionsGroupControl);
            this.formatSelectWizardPage.Controls.Add(this.instructionTypeGroupControl);
            this.formatSelectWizardPage.Controls.Add(this.ElbetoAccessAppGroup);
            resources.ApplyResources(this.formatSelectWizardPage, "formatSelectWizardPage");
            this.formatSelectWizardPage.Name = "formatSelectWizardPage";
            // 
            // optionsGroupControl
            // 
            this.optionsGroupControl.Controls.Add(this.allowOverwriteCheckEdit);
            resources.ApplyResources(this.optionsGroupControl, "optionsGroupControl");
            this.optionsGroupControl.Name = "optionsGroupControl";
            // 
            // allowOverwriteCheckEdit
            // 
            resources.ApplyResources(this.allowOverwriteCheckEdit, "allowOverwriteCheckEdit");
            this.allowOverwriteCheckEdit.Name = "allowOverwriteCheckEdit";
            this.allowOverwriteCheckEdit.Properties.Caption = resources.GetString("allowOverwriteCheckEdit.Properties.Caption");
            // 
            // instructionTypeGroupControl
            // 
            this.instructionTypeGroupControl.Controls.Add(this.instructionTypeRadioGroup);
            resources.ApplyResources(this.instructionTypeGroupControl, "instructionTypeGroupControl");
            this.instructionTypeGroupControl.Name = "instructionTypeGroupControl";
            // 
            // instructionTypeRadioGroup
            // 
            resources.ApplyResources(this.instructionTypeRadioGroup, "instructionTypeRadioGroup");
            this.instructionTypeRadioGroup.Name = "instructionTypeRadioGroup";
            this.instructionTypeRadioGroup.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("instructionTypeRadioGroup.Properties.Appearance.BackColor")));
            this.instructionTypeRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.instructionTypeRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.instructionTypeRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("instructionTypeRadioGroup.Properties.Items"), resources.GetString("instructionTypeRadioGroup.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("instructionTypeRadioGroup.Properties.Items2"), resources.GetString("instructionTypeRadioGroup.Properties.Items3"))});
            this.instructionTypeRadioGroup.SelectedIndexChanged += new System.EventHandler(this.instructionTypeRadioGroup_SelectedIndexChanged);
            // 
            // ElbetoAccessAppGroup
            // 
            this.ElbetoAccessAppGroup.Controls.Add(this.formatControlsPanel);
            resources.ApplyResources(this.ElbetoAccessAppGroup, "ElbetoAccessAppGroup");
            this.ElbetoAccessAppGroup.Name = "ElbetoAccessAppGroup";
            // 
            // formatControlsPanel
            // 
            this.formatControlsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.formatControlsPanel.Controls.Add(this.labelControl3);
            this.formatControlsPanel.Controls.Add(this.formatSelectListBox);
            this.formatControlsPanel.Controls.Add(this.addFormatHyperLink);
            this.formatControlsPanel.Controls.Add(this.elbetoAccessControlAppFormatLabel);
            resources.ApplyResources(this.formatControlsPanel, "formatControlsPanel");
            this.formatControlsPanel.Name = "formatControlsPanel";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // formatSelectListBox
            // 
            resources.ApplyResources(this.formatSelectListBox, "formatSelectListBox");
            this.formatSelectListBox.Name = "formatSelectListBox";
            // 
            // addFormatHyperLink
            // 
            resources.ApplyResources(this.addFormatHyperLink, "addFormatHyperLink");
            this.addFormatHyperLink.Name = "addFormatHyperLink";
            this.addFormatHyperLink.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("addFormatHyperLink.Properties.Appearance.BackColor")));
            this.addFormatHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.addFormatHyperLink.Properties.Appearance.Options.UseTextOptions = true;
            this.addFormatHyperLink.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.addFormatHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.addFormatHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.addFormatHyperLink_OpenLink);
            // 
            // elbetoAccessControlAppFormatLabel
            // 
            resources.ApplyResources(this.elbetoAccessControlAppFormatLabel, "elbetoAccessControlAppFormatLabel");
            this.elbetoAccessControlAppFormatLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.elbetoAccessControlAppFormatLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.elbetoAccessControlAppFormatLabel.AutoEllipsis = true;
            this.elbetoAccessControlAppFormatLabel.Name = "elbetoAccessControlAppFormatLabel";
            // 
            // formatParamDefWizardPage
            // 
            this.formatParamDefWizardPage.Controls.Add(this.formatGridControl1);
            resources.ApplyResources(this.formatParamDefWizardPage, "formatParamDefWizardPage");
            this.formatParamDefWizardPage.Name = "formatParamDefWizardPage";
            // 
            // formatGridControl1
            // 
            this.formatGridControl1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.formatGridControl1, "formatGridControl1");
            this.formatGridControl1.FormatStore = null;
            this.formatGridControl1.InstructionType = ELBETO.UniversalProgrammer.Base.WorkInstructionType.ReadWrite;
            this.formatGridControl1.Name = "formatGridControl1";
            this.formatGridControl1.PreviousWorkInstructions = null;
            this.formatGridControl1.SelectedFormatName = "";
            // 
            // ProxWorkInstructionWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizardControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProxWorkInstructionWizard";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).EndInit();
            this.wizardControl1.ResumeLayout(false);
            this.formatSelectWizardPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.optionsGroupControl)).EndInit();
            this.optionsGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.allowOverwriteCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.instructionTypeGroupControl)).EndInit();
            this.instructionTypeGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.instructionTypeRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ElbetoAccessAppGroup)).EndInit();
            this.ElbetoAccessAppGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.formatControlsPanel)).EndInit();
            this.formatControlsPanel.ResumeLayout(false);
            this.formatControlsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formatSelectListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.addFormatHyperLink.Properties)).EndInit();
            this.formatParamDefWizardPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraWizard.WizardControl wizardControl1;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage1;
        private DevExpress.XtraWizard.WizardPage formatSelectWizardPage;
        private DevExpress.XtraEditors.GroupControl optionsGroupControl;
        private DevExpress.XtraEditors.CheckEdit allowOverwriteCheckEdit;
        private DevExpress.XtraEditors.GroupControl instructionTypeGroupControl;
        private DevExpress.XtraEditors.RadioGroup instructionTypeRadioGroup;
        private DevExpress.XtraEditors.GroupControl ElbetoAccessAppGroup;
        private DevExpress.XtraEditors.PanelControl formatControlsPanel;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.ListBoxControl formatSelectListBox;
        private DevExpress.XtraEditors.HyperLinkEdit addFormatHyperLink;
        private DevExpress.XtraEditors.LabelControl elbetoAccessControlAppFormatLabel;
        private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage1;
        private DevExpress.XtraWizard.WizardPage formatParamDefWizardPage;
        private ELBETO.UniversalProgrammer.Core.FormatGridControl formatGridControl1;
    }
}
