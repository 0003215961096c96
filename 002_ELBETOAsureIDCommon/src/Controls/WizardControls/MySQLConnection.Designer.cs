namespace ELBETO.AsureID.Common.Controls.WizardControls
{
    partial class MySQLConnection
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MySQLConnection));
            this.textEditMySQLServerName = new DevExpress.XtraEditors.TextEdit();
            this.label16 = new System.Windows.Forms.Label();
            this.textEditMySqlPort = new DevExpress.XtraEditors.TextEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.textEditMySqlDatabaseName = new DevExpress.XtraEditors.TextEdit();
            this.label15 = new System.Windows.Forms.Label();
            this.readOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.userNameAndPassword1 = new ELBETO.AsureID.Common.Controls.WizardControls.UserNameAndPassword();
            ((System.ComponentModel.ISupportInitialize)(this.textEditMySQLServerName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditMySqlPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditMySqlDatabaseName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // textEditMySQLServerName
            // 
            resources.ApplyResources(this.textEditMySQLServerName, "textEditMySQLServerName");
            this.textEditMySQLServerName.Name = "textEditMySQLServerName";
            this.textEditMySQLServerName.EditValueChanged += new System.EventHandler(this.EditValueChanged);
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            // 
            // textEditMySqlPort
            // 
            resources.ApplyResources(this.textEditMySqlPort, "textEditMySqlPort");
            this.textEditMySqlPort.Name = "textEditMySqlPort";
            this.textEditMySqlPort.EditValueChanged += new System.EventHandler(this.EditValueChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // textEditMySqlDatabaseName
            // 
            resources.ApplyResources(this.textEditMySqlDatabaseName, "textEditMySqlDatabaseName");
            this.textEditMySqlDatabaseName.Name = "textEditMySqlDatabaseName";
            this.textEditMySqlDatabaseName.EditValueChanged += new System.EventHandler(this.EditValueChanged);
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            // 
            // readOnlyCheckBox
            // 
            resources.ApplyResources(this.readOnlyCheckBox, "readOnlyCheckBox");
            this.readOnlyCheckBox.Name = "readOnlyCheckBox";
            this.readOnlyCheckBox.UseVisualStyleBackColor = true;
            // 
            // userNameAndPassword1
            // 
            resources.ApplyResources(this.userNameAndPassword1, "userNameAndPassword1");
            this.userNameAndPassword1.Name = "userNameAndPassword1";
            this.userNameAndPassword1.Password = "";
            this.userNameAndPassword1.UserName = "";
            // 
            // MySQLConnection
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.readOnlyCheckBox);
            this.Controls.Add(this.userNameAndPassword1);
            this.Controls.Add(this.textEditMySQLServerName);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.textEditMySqlPort);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textEditMySqlDatabaseName);
            this.Controls.Add(this.label15);
            this.Name = "MySQLConnection";
            ((System.ComponentModel.ISupportInitialize)(this.textEditMySQLServerName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditMySqlPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditMySqlDatabaseName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.TextEdit textEditMySQLServerName;
        private System.Windows.Forms.Label label16;
        private DevExpress.XtraEditors.TextEdit textEditMySqlPort;
        private System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.TextEdit textEditMySqlDatabaseName;
        private System.Windows.Forms.Label label15;
        private WizardControls.UserNameAndPassword userNameAndPassword1;
        private System.Windows.Forms.CheckBox readOnlyCheckBox;
    }
}
