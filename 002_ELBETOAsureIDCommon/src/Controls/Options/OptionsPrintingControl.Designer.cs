namespace ELBETO.AsureID.Common.Controls.Options
{
    partial class OptionsPrintingControl
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ELBETO.AsureID.Common.Controls.Options.OptionsPrintingControl));
            this.groupControlSetPrintButtonGroup = new DevExpress.XtraEditors.GroupControl();
            this.chkEnableNonBlockingPrinting = new DevExpress.XtraEditors.CheckEdit();
            this.chkDonotAllowPrint = new DevExpress.XtraEditors.CheckEdit();
            this.chkShowPrintDialog = new DevExpress.XtraEditors.CheckEdit();
            this.radioSetPrintButton = new DevExpress.XtraEditors.RadioGroup();
            this.printRenderingGroup = new DevExpress.XtraEditors.GroupControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.renderOptionsRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.printPositionRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlSetPrintButtonGroup)).BeginInit();
            this.groupControlSetPrintButtonGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableNonBlockingPrinting.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDonotAllowPrint.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowPrintDialog.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioSetPrintButton.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printRenderingGroup)).BeginInit();
            this.printRenderingGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.renderOptionsRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.printPositionRadioGroup.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControlSetPrintButtonGroup
            // 
            this.groupControlSetPrintButtonGroup.Controls.Add(this.chkEnableNonBlockingPrinting);
            this.groupControlSetPrintButtonGroup.Controls.Add(this.chkDonotAllowPrint);
            this.groupControlSetPrintButtonGroup.Controls.Add(this.chkShowPrintDialog);
            this.groupControlSetPrintButtonGroup.Controls.Add(this.radioSetPrintButton);
            resources.ApplyResources(this.groupControlSetPrintButtonGroup, "groupControlSetPrintButtonGroup");
            this.groupControlSetPrintButtonGroup.Name = "groupControlSetPrintButtonGroup";
            // 
            // chkEnableNonBlockingPrinting
            // 
            resources.ApplyResources(this.chkEnableNonBlockingPrinting, "chkEnableNonBlockingPrinting");
            this.chkEnableNonBlockingPrinting.Name = "chkEnableNonBlockingPrinting";
            this.chkEnableNonBlockingPrinting.Properties.Caption = resources.GetString("chkEnableNonBlockingPrinting.Properties.Caption");
            // 
            // chkDonotAllowPrint
            // 
            resources.ApplyResources(this.chkDonotAllowPrint, "chkDonotAllowPrint");
            this.chkDonotAllowPrint.Name = "chkDonotAllowPrint";
            this.chkDonotAllowPrint.Properties.Caption = resources.GetString("chkDonotAllowPrint.Properties.Caption");
            // 
            // chkShowPrintDialog
            // 
            resources.ApplyResources(this.chkShowPrintDialog, "chkShowPrintDialog");
            this.chkShowPrintDialog.Name = "chkShowPrintDialog";
            this.chkShowPrintDialog.Properties.Caption = resources.GetString("chkShowPrintDialog.Properties.Caption");
            // 
            // radioSetPrintButton
            // 
            resources.ApplyResources(this.radioSetPrintButton, "radioSetPrintButton");
            this.radioSetPrintButton.Name = "radioSetPrintButton";
            this.radioSetPrintButton.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radioSetPrintButton.Properties.Appearance.Options.UseBackColor = true;
            this.radioSetPrintButton.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // 
            // printRenderingGroup
            // 
            this.printRenderingGroup.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.printRenderingGroup, "printRenderingGroup");
            this.printRenderingGroup.Name = "printRenderingGroup";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.renderOptionsRadioGroup);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.printPositionRadioGroup);
            // 
            // renderOptionsRadioGroup
            // 
            resources.ApplyResources(this.renderOptionsRadioGroup, "renderOptionsRadioGroup");
            this.renderOptionsRadioGroup.Name = "renderOptionsRadioGroup";
            this.renderOptionsRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.renderOptionsRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            // 
            // printPositionRadioGroup
            // 
            resources.ApplyResources(this.printPositionRadioGroup, "printPositionRadioGroup");
            this.printPositionRadioGroup.Name = "printPositionRadioGroup";
            this.printPositionRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.printPositionRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            // 
            // OptionsPrintingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.printRenderingGroup);
            this.Controls.Add(this.groupControlSetPrintButtonGroup);
            this.Name = "OptionsPrintingControl";
            ((System.ComponentModel.ISupportInitialize)(this.groupControlSetPrintButtonGroup)).EndInit();
            this.groupControlSetPrintButtonGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkEnableNonBlockingPrinting.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkDonotAllowPrint.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowPrintDialog.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radioSetPrintButton.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printRenderingGroup)).EndInit();
            this.printRenderingGroup.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.renderOptionsRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.printPositionRadioGroup.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControlSetPrintButtonGroup;
        private DevExpress.XtraEditors.RadioGroup radioSetPrintButton;
        private DevExpress.XtraEditors.CheckEdit chkShowPrintDialog;
        private DevExpress.XtraEditors.GroupControl printRenderingGroup;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraEditors.RadioGroup renderOptionsRadioGroup;
        private DevExpress.XtraEditors.RadioGroup printPositionRadioGroup;
        private DevExpress.XtraEditors.CheckEdit chkDonotAllowPrint;
        private DevExpress.XtraEditors.CheckEdit chkEnableNonBlockingPrinting;
    }
}
