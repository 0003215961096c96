namespace ELBETO.AsureID.DataConnectionWizard
{
    partial class XtraDMWizard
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XtraDMWizard));
            this.WizardDBMigration = new DevExpress.XtraWizard.WizardControl();
            this.pageWelcome = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.pageSelectDBType = new DevExpress.XtraWizard.WizardPage();
            this.DBTypesListBox = new DevExpress.XtraEditors.ListBoxControl();
            this.pageSQLDatabase = new DevExpress.XtraWizard.WizardPage();
            this.mssqlConnection1 = new ELBETO.AsureID.Common.Controls.WizardControls.MSSQLConnection();
            this.pageOracleDatabase = new DevExpress.XtraWizard.WizardPage();
            this.oracleConnection1 = new ELBETO.AsureID.Common.Controls.WizardControls.OracleConnection();
            this.pageFinish = new DevExpress.XtraWizard.CompletionWizardPage();
            this.btnTestConnection = new DevExpress.XtraEditors.SimpleButton();
            this.pageAccess = new DevExpress.XtraWizard.WizardPage();
            this.msaccessConnection1 = new ELBETO.AsureID.Common.Controls.WizardControls.MSACCESSConnection();
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.bgWorkerMigration = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.WizardDBMigration)).BeginInit();
            this.WizardDBMigration.SuspendLayout();
            this.pageSelectDBType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DBTypesListBox)).BeginInit();
            this.pageSQLDatabase.SuspendLayout();
            this.pageOracleDatabase.SuspendLayout();
            this.pageFinish.SuspendLayout();
            this.pageAccess.SuspendLayout();
            this.SuspendLayout();
            // 
            // WizardDBMigration
            // 
            this.WizardDBMigration.AllowTransitionAnimation = false;
            this.WizardDBMigration.Controls.Add(this.pageWelcome);
            this.WizardDBMigration.Controls.Add(this.pageSelectDBType);
            this.WizardDBMigration.Controls.Add(this.pageSQLDatabase);
            this.WizardDBMigration.Controls.Add(this.pageOracleDatabase);
            this.WizardDBMigration.Controls.Add(this.pageFinish);
            this.WizardDBMigration.Controls.Add(this.pageAccess);
            resources.ApplyResources(this.WizardDBMigration, "WizardDBMigration");
            this.WizardDBMigration.HeaderImage = global::ELBETO.AsureID.DataConnectionWizard.Properties.Resources.Icon;
            this.WizardDBMigration.Image = global::ELBETO.AsureID.DataConnectionWizard.Properties.Resources.Side_Bar;
            this.WizardDBMigration.ImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.WizardDBMigration.Name = "WizardDBMigration";
            this.WizardDBMigration.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.pageWelcome,
            this.pageSelectDBType,
            this.pageAccess,
            this.pageSQLDatabase,
            this.pageOracleDatabase,
            this.pageFinish});
            this.WizardDBMigration.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.WizardDBMigration_SelectedPageChanged);
            this.WizardDBMigration.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.WizardDBMigration_SelectedPageChanging);
            this.WizardDBMigration.CancelClick += new System.ComponentModel.CancelEventHandler(this.WizardDBMigration_CancelClick);
            this.WizardDBMigration.FinishClick += new System.ComponentModel.CancelEventHandler(this.WizardDBMigration_FinishClick);
            // 
            // pageWelcome
            // 
            resources.ApplyResources(this.pageWelcome, "pageWelcome");
            this.pageWelcome.Name = "pageWelcome";
            // 
            // pageSelectDBType
            // 
            this.pageSelectDBType.Controls.Add(this.DBTypesListBox);
            resources.ApplyResources(this.pageSelectDBType, "pageSelectDBType");
            this.pageSelectDBType.Name = "pageSelectDBType";
            // 
            // DBTypesListBox
            // 
            resources.ApplyResources(this.DBTypesListBox, "DBTypesListBox");
            this.DBTypesListBox.Name = "DBTypesListBox";
            // 
            // pageSQLDatabase
            // 
            this.pageSQLDatabase.Controls.Add(this.mssqlConnection1);
            resources.ApplyResources(this.pageSQLDatabase, "pageSQLDatabase");
            this.pageSQLDatabase.Name = "pageSQLDatabase";
            // 
            // mssqlConnection1
            // 
            this.mssqlConnection1.InitialCatalog = "";
            this.mssqlConnection1.IsReadOnly = false;
            this.mssqlConnection1.IsUpdate = false;
            resources.ApplyResources(this.mssqlConnection1, "mssqlConnection1");
            this.mssqlConnection1.Name = "mssqlConnection1";
            this.mssqlConnection1.Password = "";
            this.mssqlConnection1.Schema = "dbo";
            this.mssqlConnection1.ServerName = "";
            this.mssqlConnection1.ShowReadOnlyCheckbox = false;
            this.mssqlConnection1.UserName = "";
            this.mssqlConnection1.UseWindowsAuth = false;
            // 
            // pageOracleDatabase
            // 
            this.pageOracleDatabase.Controls.Add(this.oracleConnection1);
            resources.ApplyResources(this.pageOracleDatabase, "pageOracleDatabase");
            this.pageOracleDatabase.Name = "pageOracleDatabase";
            // 
            // oracleConnection1
            // 
            resources.ApplyResources(this.oracleConnection1, "oracleConnection1");
            this.oracleConnection1.IsReadOnly = false;
            this.oracleConnection1.IsUpdate = false;
            this.oracleConnection1.Name = "oracleConnection1";
            this.oracleConnection1.Password = "";
            this.oracleConnection1.Port = "";
            this.oracleConnection1.SchemaName = "";
            this.oracleConnection1.ServerName = "";
            this.oracleConnection1.ShowReadOnlyCheckbox = false;
            this.oracleConnection1.SID = "";
            this.oracleConnection1.UserName = "";
            // 
            // pageFinish
            // 
            this.pageFinish.Controls.Add(this.btnTestConnection);
            resources.ApplyResources(this.pageFinish, "pageFinish");
            this.pageFinish.Name = "pageFinish";
            // 
            // btnTestConnection
            // 
            resources.ApplyResources(this.btnTestConnection, "btnTestConnection");
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // pageAccess
            // 
            this.pageAccess.Controls.Add(this.msaccessConnection1);
            resources.ApplyResources(this.pageAccess, "pageAccess");
            this.pageAccess.Name = "pageAccess";
            // 
            // msaccessConnection1
            // 
            this.msaccessConnection1.DatabasePassword = "";
            this.msaccessConnection1.FileName = "";
            this.msaccessConnection1.IsReadOnly = false;
            this.msaccessConnection1.IsUpdate = false;
            resources.ApplyResources(this.msaccessConnection1, "msaccessConnection1");
            this.msaccessConnection1.Name = "msaccessConnection1";
            this.msaccessConnection1.ShowReadOnlyCheckbox = false;
            // 
            // bgWorker
            // 
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            // 
            // XtraDMWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.WizardDBMigration);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.LookAndFeel.UseWindowsXPTheme = true;
            this.Name = "XtraDMWizard";
            this.Load += new System.EventHandler(this.WizardDBMigration_Load);
            ((System.ComponentModel.ISupportInitialize)(this.WizardDBMigration)).EndInit();
            this.WizardDBMigration.ResumeLayout(false);
            this.pageSelectDBType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DBTypesListBox)).EndInit();
            this.pageSQLDatabase.ResumeLayout(false);
            this.pageOracleDatabase.ResumeLayout(false);
            this.pageFinish.ResumeLayout(false);
            this.pageAccess.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraWizard.WizardControl WizardDBMigration;
        private DevExpress.XtraWizard.WelcomeWizardPage pageWelcome;
        private DevExpress.XtraWizard.WizardPage pageSelectDBType;
        private DevExpress.XtraWizard.CompletionWizardPage pageFinish;
        private DevExpress.XtraEditors.ListBoxControl DBTypesListBox;
        private DevExpress.XtraWizard.WizardPage pageSQLDatabase;
        private DevExpress.XtraWizard.WizardPage pageOracleDatabase;
        private System.ComponentModel.BackgroundWorker bgWorker;
        private System.ComponentModel.BackgroundWorker bgWorkerMigration;
        private DevExpress.XtraWizard.WizardPage pageAccess;
        private DevExpress.XtraEditors.SimpleButton btnTestConnection;
        private ELBETO.AsureID.Common.Controls.WizardControls.MSSQLConnection mssqlConnection1;
        private ELBETO.AsureID.Common.Controls.WizardControls.OracleConnection oracleConnection1;
        private ELBETO.AsureID.Common.Controls.WizardControls.MSACCESSConnection msaccessConnection1;
    }
}
