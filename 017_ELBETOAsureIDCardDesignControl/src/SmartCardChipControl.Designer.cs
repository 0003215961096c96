namespace ELBETO.AsureID.CardDesign.Control
{
    partial class SmartCardChipControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmartCardChipControl));
            this.cardSideGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.cardSideRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.chipLocationGroup = new DevExpress.XtraEditors.GroupControl();
            this.chipLocationRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.cardSideGroupControl)).BeginInit();
            this.cardSideGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cardSideRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chipLocationGroup)).BeginInit();
            this.chipLocationGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chipLocationRadioGroup.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cardSideGroupControl
            // 
            this.cardSideGroupControl.Controls.Add(this.cardSideRadioGroup);
            resources.ApplyResources(this.cardSideGroupControl, "cardSideGroupControl");
            this.cardSideGroupControl.Name = "cardSideGroupControl";
            // 
            // cardSideRadioGroup
            // 
            resources.ApplyResources(this.cardSideRadioGroup, "cardSideRadioGroup");
            this.cardSideRadioGroup.Name = "cardSideRadioGroup";
            this.cardSideRadioGroup.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("cardSideRadioGroup.Properties.Appearance.BackColor")));
            this.cardSideRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.cardSideRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.cardSideRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("cardSideRadioGroup.Properties.Items"))), resources.GetString("cardSideRadioGroup.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("cardSideRadioGroup.Properties.Items2"))), resources.GetString("cardSideRadioGroup.Properties.Items3"))});
            // 
            // chipLocationGroup
            // 
            this.chipLocationGroup.Controls.Add(this.chipLocationRadioGroup);
            resources.ApplyResources(this.chipLocationGroup, "chipLocationGroup");
            this.chipLocationGroup.Name = "chipLocationGroup";
            // 
            // chipLocationRadioGroup
            // 
            resources.ApplyResources(this.chipLocationRadioGroup, "chipLocationRadioGroup");
            this.chipLocationRadioGroup.Name = "chipLocationRadioGroup";
            this.chipLocationRadioGroup.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("chipLocationRadioGroup.Properties.Appearance.BackColor")));
            this.chipLocationRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.chipLocationRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.chipLocationRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("chipLocationRadioGroup.Properties.Items"))), resources.GetString("chipLocationRadioGroup.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("chipLocationRadioGroup.Properties.Items2"))), resources.GetString("chipLocationRadioGroup.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("chipLocationRadioGroup.Properties.Items4"))), resources.GetString("chipLocationRadioGroup.Properties.Items5")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("chipLocationRadioGroup.Properties.Items6"))), resources.GetString("chipLocationRadioGroup.Properties.Items7"))});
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
            // SmartCardChipControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.chipLocationGroup);
            this.Controls.Add(this.cardSideGroupControl);
            this.Name = "SmartCardChipControl";
            ((System.ComponentModel.ISupportInitialize)(this.cardSideGroupControl)).EndInit();
            this.cardSideGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cardSideRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chipLocationGroup)).EndInit();
            this.chipLocationGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chipLocationRadioGroup.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl cardSideGroupControl;
        private DevExpress.XtraEditors.RadioGroup cardSideRadioGroup;
        private DevExpress.XtraEditors.GroupControl chipLocationGroup;
        private DevExpress.XtraEditors.RadioGroup chipLocationRadioGroup;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
    }
}
