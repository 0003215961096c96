
namespace ELBETO.AsureID.Common.Controls.WizardControls
{
    partial class ODBCConnection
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ODBCConnection));
            this.comboBoxEdit1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblSelectAnODBCConnection = new DevExpress.XtraEditors.LabelControl();
            this.checkEditRequireUserNameAndPassword = new DevExpress.XtraEditors.CheckEdit();
            this.readOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.filterTablesBasedOnUserSchemaCheckBox = new System.Windows.Forms.CheckBox();
            this.userNameAndPassword1 = new UserNameAndPassword();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditRequireUserNameAndPassword.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // comboBoxEdit1
            // 
            resources.ApplyResources(this.comboBoxEdit1, "comboBoxEdit1");
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEdit1.Properties.Buttons"))))});
            this.comboBoxEdit1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEdit1.SelectedIndexChanged += new System.EventHandler(this.comboBoxEdit1_SelectedIndexChanged);
            // 
            // lblSelectAnODBCConnection
            // 
            resources.ApplyResources(this.lblSelectAnODBCConnection, "lblSelectAnODBCConnection");
            this.lblSelectAnODBCConnection.Name = "lblSelectAnODBCConnection";
            // 
            // checkEditRequireUserNameAndPassword
            // 
            resources.ApplyResources(this.checkEditRequireUserNameAndPassword, "checkEditRequireUserNameAndPassword");
            this.checkEditRequireUserNameAndPassword.Name = "checkEditRequireUserNameAndPassword";
            this.checkEditRequireUserNameAndPassword.Properties.AutoWidth = true;
            this.checkEditRequireUserNameAndPassword.Properties.Caption = resources.GetString("checkEditRequireUserNameAndPassword.Properties.Caption");
            this.checkEditRequireUserNameAndPassword.CheckedChanged += new System.EventHandler(this.checkEditRequireUserNameAndPassword_CheckedChanged);
            // 
            // readOnlyCheckBox
            // 
            resources.ApplyResources(this.readOnlyCheckBox, "readOnlyCheckBox");
            this.readOnlyCheckBox.Name = "readOnlyCheckBox";
            this.readOnlyCheckBox.UseVisualStyleBackColor = true;
            // 
            // filterTablesBasedOnUserSchemaCheckBox
            // 
            resources.ApplyResources(this.filterTablesBasedOnUserSchemaCheckBox, "filterTablesBasedOnUserSchemaCheckBox");
            this.filterTablesBasedOnUserSchemaCheckBox.Name = "filterTablesBasedOnUserSchemaCheckBox";
            this.filterTablesBasedOnUserSchemaCheckBox.UseVisualStyleBackColor = true;
            // 
            // userNameAndPassword1
            // 
            resources.ApplyResources(this.userNameAndPassword1, "userNameAndPassword1");
            this.userNameAndPassword1.Name = "userNameAndPassword1";
            this.userNameAndPassword1.Password = "";
            this.userNameAndPassword1.UserName = "";
            // 
            // ODBCConnection
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.filterTablesBasedOnUserSchemaCheckBox);
            this.Controls.Add(this.readOnlyCheckBox);
            this.Controls.Add(this.checkEditRequireUserNameAndPassword);
            this.Controls.Add(this.userNameAndPassword1);
            this.Controls.Add(this.lblSelectAnODBCConnection);
            this.Controls.Add(this.comboBoxEdit1);
            this.Name = "ODBCConnection";
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditRequireUserNameAndPassword.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEdit1;
        private DevExpress.XtraEditors.LabelControl lblSelectAnODBCConnection;
        private UserNameAndPassword userNameAndPassword1;
        private DevExpress.XtraEditors.CheckEdit checkEditRequireUserNameAndPassword;
        private System.Windows.Forms.CheckBox readOnlyCheckBox;
        private System.Windows.Forms.CheckBox filterTablesBasedOnUserSchemaCheckBox;
    }
}
