namespace ELBETO.AsureID.Common.Controls.WizardControls
{
    partial class MSSQLConnection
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MSSQLConnection));
            this.label9 = new System.Windows.Forms.Label();
            this.SQLInitialCatalogtextEdit = new DevExpress.XtraEditors.TextEdit();
            this.SQLIntegratedSecuritycheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.SqlServerListEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.readOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.SQLSchemaTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.userNameAndPassword1 = new ELBETO.AsureID.Common.Controls.WizardControls.UserNameAndPassword();
            ((System.ComponentModel.ISupportInitialize)(this.SQLInitialCatalogtextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SQLIntegratedSecuritycheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SqlServerListEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SQLSchemaTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // SQLInitialCatalogtextEdit
            // 
            resources.ApplyResources(this.SQLInitialCatalogtextEdit, "SQLInitialCatalogtextEdit");
            this.SQLInitialCatalogtextEdit.Name = "SQLInitialCatalogtextEdit";
            this.SQLInitialCatalogtextEdit.EditValueChanged += new System.EventHandler(this.EditValueChanged);
            // 
            // SQLIntegratedSecuritycheckEdit
            // 
            resources.ApplyResources(this.SQLIntegratedSecuritycheckEdit, "SQLIntegratedSecuritycheckEdit");
            this.SQLIntegratedSecuritycheckEdit.Name = "SQLIntegratedSecuritycheckEdit";
            this.SQLIntegratedSecuritycheckEdit.Properties.Caption = resources.GetString("SQLIntegratedSecuritycheckEdit.Properties.Caption");
            this.SQLIntegratedSecuritycheckEdit.CheckedChanged += new System.EventHandler(this.SQLIntegratedSecuritycheckEdit_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // SqlServerListEdit1
            // 
            resources.ApplyResources(this.SqlServerListEdit1, "SqlServerListEdit1");
            this.SqlServerListEdit1.Name = "SqlServerListEdit1";
            this.SqlServerListEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("SqlServerListEdit1.Properties.Buttons"))))});
            this.SqlServerListEdit1.EditValueChanged += new System.EventHandler(this.EditValueChanged);
            // 
            // readOnlyCheckBox
            // 
            resources.ApplyResources(this.readOnlyCheckBox, "readOnlyCheckBox");
            this.readOnlyCheckBox.Name = "readOnlyCheckBox";
            this.readOnlyCheckBox.UseVisualStyleBackColor = true;
            // 
            // SQLSchemaTextEdit
            // 
            resources.ApplyResources(this.SQLSchemaTextEdit, "SQLSchemaTextEdit");
            this.SQLSchemaTextEdit.Name = "SQLSchemaTextEdit";
            this.SQLSchemaTextEdit.EditValueChanged += new System.EventHandler(this.EditValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // userNameAndPassword1
            // 
            resources.ApplyResources(this.userNameAndPassword1, "userNameAndPassword1");
            this.userNameAndPassword1.Name = "userNameAndPassword1";
            this.userNameAndPassword1.Password = "";
            this.userNameAndPassword1.UserName = "";
            // 
            // MSSQLConnection
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.readOnlyCheckBox);
            this.Controls.Add(this.userNameAndPassword1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.SQLSchemaTextEdit);
            this.Controls.Add(this.SQLInitialCatalogtextEdit);
            this.Controls.Add(this.SQLIntegratedSecuritycheckEdit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SqlServerListEdit1);
            this.Name = "MSSQLConnection";
            ((System.ComponentModel.ISupportInitialize)(this.SQLInitialCatalogtextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SQLIntegratedSecuritycheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SqlServerListEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SQLSchemaTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label9;
        private DevExpress.XtraEditors.TextEdit SQLInitialCatalogtextEdit;
        private DevExpress.XtraEditors.CheckEdit SQLIntegratedSecuritycheckEdit;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.ComboBoxEdit SqlServerListEdit1;
        private WizardControls.UserNameAndPassword userNameAndPassword1;
        private System.Windows.Forms.CheckBox readOnlyCheckBox;
        private DevExpress.XtraEditors.TextEdit SQLSchemaTextEdit;
        private System.Windows.Forms.Label label2;
    }
}
