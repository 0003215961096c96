namespace ELBETO.AsureID.Common.Controls.WizardControls
{
    partial class MSACCESSConnection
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MSACCESSConnection));
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.txtAccessDbPassword = new DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.txtAccessDBPath = new DevExpress.XtraEditors.TextEdit();
            this.readOnlyCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.txtAccessDbPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAccessDBPath.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // txtAccessDbPassword
            // 
            resources.ApplyResources(this.txtAccessDbPassword, "txtAccessDbPassword");
            this.txtAccessDbPassword.Name = "txtAccessDbPassword";
            this.txtAccessDbPassword.Properties.AutoHeight = ((bool)(resources.GetObject("txtAccessDbPassword.Properties.AutoHeight")));
            this.txtAccessDbPassword.Properties.Mask.EditMask = resources.GetString("txtAccessDbPassword.Properties.Mask.EditMask");
            this.txtAccessDbPassword.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtAccessDbPassword.Properties.Mask.IgnoreMaskBlank")));
            this.txtAccessDbPassword.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtAccessDbPassword.Properties.Mask.SaveLiteral")));
            this.txtAccessDbPassword.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtAccessDbPassword.Properties.Mask.ShowPlaceHolders")));
            this.txtAccessDbPassword.Properties.NullValuePrompt = resources.GetString("txtAccessDbPassword.Properties.NullValuePrompt");
            this.txtAccessDbPassword.Properties.PasswordChar = '●';
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // txtAccessDBPath
            // 
            resources.ApplyResources(this.txtAccessDBPath, "txtAccessDBPath");
            this.txtAccessDBPath.Name = "txtAccessDBPath";
            this.txtAccessDBPath.Properties.AutoHeight = ((bool)(resources.GetObject("txtAccessDBPath.Properties.AutoHeight")));
            this.txtAccessDBPath.Properties.Mask.EditMask = resources.GetString("txtAccessDBPath.Properties.Mask.EditMask");
            this.txtAccessDBPath.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtAccessDBPath.Properties.Mask.IgnoreMaskBlank")));
            this.txtAccessDBPath.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtAccessDBPath.Properties.Mask.SaveLiteral")));
            this.txtAccessDBPath.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtAccessDBPath.Properties.Mask.ShowPlaceHolders")));
            this.txtAccessDBPath.Properties.NullValuePrompt = resources.GetString("txtAccessDBPath.Properties.NullValuePrompt");
            this.txtAccessDBPath.EditValueChanged += new System.EventHandler(this.txtAccessDBPath_EditValueChanged);
            // 
            // readOnlyCheckBox
            // 
            resources.ApplyResources(this.readOnlyCheckBox, "readOnlyCheckBox");
            this.readOnlyCheckBox.Name = "readOnlyCheckBox";
            this.readOnlyCheckBox.UseVisualStyleBackColor = true;
            // 
            // MSACCESSConnection
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.readOnlyCheckBox);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.txtAccessDbPassword);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtAccessDBPath);
            this.Name = "MSACCESSConnection";
            ((System.ComponentModel.ISupportInitialize)(this.txtAccessDbPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtAccessDBPath.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtAccessDbPassword;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btnBrowse;
        private DevExpress.XtraEditors.TextEdit txtAccessDBPath;
        private System.Windows.Forms.CheckBox readOnlyCheckBox;
    }
}
