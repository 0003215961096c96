namespace ELBETO.AsureID.FiveXImportWizard
{
    partial class XtraAID5ImportForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XtraAID5ImportForm));
            this.AID5ImportWizard = new DevExpress.XtraWizard.WizardControl();
            this.pageWelcome = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.pageImportDatabaseOrFile = new DevExpress.XtraWizard.WizardPage();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
            this.pageSelectFileToImport = new DevExpress.XtraWizard.WizardPage();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.btnTemplateBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.txtTemplateToImport = new DevExpress.XtraEditors.TextEdit();
            this.pageSelectDBType = new DevExpress.XtraWizard.WizardPage();
            this.DBTypesListBox = new DevExpress.XtraEditors.ListBoxControl();
            this.pageAccessDBConnection = new DevExpress.XtraWizard.WizardPage();
            this.msaccessConnection1 = new ELBETO.AsureID.Common.Controls.WizardControls.MSACCESSConnection();
            this.pageSQLDatabase = new DevExpress.XtraWizard.WizardPage();
            this.importAllSourceColumnsCheckEdit = new System.Windows.Forms.CheckBox();
            this.mssqlConnection1 = new ELBETO.AsureID.Common.Controls.WizardControls.MSSQLConnection();
            this.pageOracleConnection = new DevExpress.XtraWizard.WizardPage();
            this.oracleConnection1 = new ELBETO.AsureID.Common.Controls.WizardControls.OracleConnection();
            this.pageSelectDBTemplates = new DevExpress.XtraWizard.WizardPage();
            this.btnSelectNone = new DevExpress.XtraEditors.SimpleButton();
            this.btnSelectAll = new DevExpress.XtraEditors.SimpleButton();
            this.CheckListBoxTemplateNames = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.pageFinish = new DevExpress.XtraWizard.CompletionWizardPage();
            this.pageMigrating = new DevExpress.XtraWizard.WizardPage();
            this.btnClear = new DevExpress.XtraEditors.SimpleButton();
            this.btnSaveLog = new DevExpress.XtraEditors.SimpleButton();
            this.btnMigrate = new DevExpress.XtraEditors.SimpleButton();
            this.listboxStatus = new DevExpress.XtraEditors.ListBoxControl();
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            this.ImporterWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.AID5ImportWizard)).BeginInit();
            this.AID5ImportWizard.SuspendLayout();
            this.pageImportDatabaseOrFile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
            this.pageSelectFileToImport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTemplateToImport.Properties)).BeginInit();
            this.pageSelectDBType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DBTypesListBox)).BeginInit();
            this.pageAccessDBConnection.SuspendLayout();
            this.pageSQLDatabase.SuspendLayout();
            this.pageOracleConnection.SuspendLayout();
            this.pageSelectDBTemplates.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.CheckListBoxTemplateNames)).BeginInit();
            this.pageMigrating.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listboxStatus)).BeginInit();
            this.SuspendLayout();
            // 
            // AID5ImportWizard
            // 
            this.AID5ImportWizard.AllowTransitionAnimation = false;
            this.AID5ImportWizard.Controls.Add(this.pageWelcome);
            this.AID5ImportWizard.Controls.Add(this.pageImportDatabaseOrFile);
            this.AID5ImportWizard.Controls.Add(this.pageSelectFileToImport);
            this.AID5ImportWizard.Controls.Add(this.pageSelectDBType);
            this.AID5ImportWizard.Controls.Add(this.pageAccessDBConnection);
            this.AID5ImportWizard.Controls.Add(this.pageSQLDatabase);
            this.AID5ImportWizard.Controls.Add(this.pageOracleConnection);
            this.AID5ImportWizard.Controls.Add(this.pageSelectDBTemplates);
            this.AID5ImportWizard.Controls.Add(this.pageFinish);
            this.AID5ImportWizard.Controls.Add(this.pageMigrating);
            resources.ApplyResources(this.AID5ImportWizard, "AID5ImportWizard");
            this.AID5ImportWizard.HeaderImage = ((System.Drawing.Image)(resources.GetObject("AID5ImportWizard.HeaderImage")));
            this.AID5ImportWizard.Image = ((System.Drawing.Image)(resources.GetObject("AID5ImportWizard.Image")));
            this.AID5ImportWizard.Name = "AID5ImportWizard";
            this.AID5ImportWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.pageWelcome,
            this.pageImportDatabaseOrFile,
            this.pageSelectFileToImport,
            this.pageSelectDBType,
            this.pageAccessDBConnection,
            this.pageSQLDatabase,
            this.pageOracleConnection,
            this.pageSelectDBTemplates,
            this.pageMigrating,
            this.pageFinish});
            this.AID5ImportWizard.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.AID5ImportWizard_SelectedPageChanged);
            this.AID5ImportWizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.AID5ImportWizard_SelectedPageChanging);
            this.AID5ImportWizard.CancelClick += new System.ComponentModel.CancelEventHandler(this.AID5ImportWizard_CancelClick);
            this.AID5ImportWizard.FinishClick += new System.ComponentModel.CancelEventHandler(this.AID5ImportWizard_FinishClick);
            // 
            // pageWelcome
            // 
            resources.ApplyResources(this.pageWelcome, "pageWelcome");
            this.pageWelcome.Name = "pageWelcome";
            // 
            // pageImportDatabaseOrFile
            // 
            this.pageImportDatabaseOrFile.Controls.Add(this.labelControl2);
            this.pageImportDatabaseOrFile.Controls.Add(this.radioGroup1);
            resources.ApplyResources(this.pageImportDatabaseOrFile, "pageImportDatabaseOrFile");
            this.pageImportDatabaseOrFile.Name = "pageImportDatabaseOrFile";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // radioGroup1
            // 
            resources.ApplyResources(this.radioGroup1, "radioGroup1");
            this.radioGroup1.Name = "radioGroup1";
            this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("radioGroup1.Properties.Items"), resources.GetString("radioGroup1.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetString("radioGroup1.Properties.Items2"), resources.GetString("radioGroup1.Properties.Items3"))});
            // 
            // pageSelectFileToImport
            // 
            this.pageSelectFileToImport.Controls.Add(this.labelControl3);
            this.pageSelectFileToImport.Controls.Add(this.btnTemplateBrowse);
            this.pageSelectFileToImport.Controls.Add(this.txtTemplateToImport);
            resources.ApplyResources(this.pageSelectFileToImport, "pageSelectFileToImport");
            this.pageSelectFileToImport.Name = "pageSelectFileToImport";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // btnTemplateBrowse
            // 
            resources.ApplyResources(this.btnTemplateBrowse, "btnTemplateBrowse");
            this.btnTemplateBrowse.Name = "btnTemplateBrowse";
            this.btnTemplateBrowse.Click += new System.EventHandler(this.btnTemplateBrowse_Click);
            // 
            // txtTemplateToImport
            // 
            resources.ApplyResources(this.txtTemplateToImport, "txtTemplateToImport");
            this.txtTemplateToImport.Name = "txtTemplateToImport";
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
            // pageAccessDBConnection
            // 
            this.pageAccessDBConnection.Controls.Add(this.msaccessConnection1);
            resources.ApplyResources(this.pageAccessDBConnection, "pageAccessDBConnection");
            this.pageAccessDBConnection.Name = "pageAccessDBConnection";
            this.msaccessConnection1.DatabasePassword = "";
            this.msaccessConnection1.FileName = "";
            this.msaccessConnection1.IsReadOnly = false;
            this.msaccessConnection1.IsUpdate = false;
            resources.ApplyResources(this.msaccessConnection1, "msaccessConnection1");
            this.msaccessConnection1.Name = "msaccessConnection1";
            this.msaccessConnection1.ShowReadOnlyCheckbox = false;
            // 
            // pageSQLDatabase
            // 
            this.pageSQLDatabase.Controls.Add(this.importAllSourceColumnsCheckEdit);
            this.pageSQLDatabase.Controls.Add(this.mssqlConnection1);
            resources.ApplyResources(this.pageSQLDatabase, "pageSQLDatabase");
            this.pageSQLDatabase.Name = "pageSQLDatabase";
            resources.ApplyResources(this.importAllSourceColumnsCheckEdit, "importAllSourceColumnsCheckEdit");
            this.importAllSourceColumnsCheckEdit.Name = "importAllSourceColumnsCheckEdit";
            this.importAllSourceColumnsCheckEdit.UseVisualStyleBackColor = true;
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
            // pageOracleConnection
            // 
            this.pageOracleConnection.Controls.Add(this.oracleConnection1);
            resources.ApplyResources(this.pageOracleConnection, "pageOracleConnection");
            this.pageOracleConnection.Name = "pageOracleConnection";
            this.oracleConnection1.IsReadOnly = false;
            this.oracleConnection1.IsUpdate = false;
            resources.ApplyResources(this.oracleConnection1, "oracleConnection1");
            this.oracleConnection1.Name = "oracleConnection1";
            this.oracleConnection1.Password = "";
            this.oracleConnection1.Port = "";
            this.oracleConnection1.SchemaName = "";
            this.oracleConnection1.ServerName = "";
            this.oracleConnection1.ShowReadOnlyCheckbox = false;
            this.oracleConnection1.SID = "";
            this.oracleConnection1.TnsName = "";
            this.oracleConnection1.UserName = "";
            this.oracleConnection1.UseTnsName = false;
            // 
            // pageSelectDBTemplates
            // 
            this.pageSelectDBTemplates.Controls.Add(this.btnSelectNone);
            this.pageSelectDBTemplates.Controls.Add(this.btnSelectAll);
            this.pageSelectDBTemplates.Controls.Add(this.CheckListBoxTemplateNames);
            resources.ApplyResources(this.pageSelectDBTemplates, "pageSelectDBTemplates");
            this.pageSelectDBTemplates.Name = "pageSelectDBTemplates";
            // 
            // btnSelectNone
            // 
            resources.ApplyResources(this.btnSelectNone, "btnSelectNone");
            this.btnSelectNone.Name = "btnSelectNone";
            this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
            // 
            // btnSelectAll
            // 
            resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // CheckListBoxTemplateNames
            // 
            resources.ApplyResources(this.CheckListBoxTemplateNames, "CheckListBoxTemplateNames");
            this.CheckListBoxTemplateNames.Name = "CheckListBoxTemplateNames";
            // 
            // pageFinish
            // 
            this.pageFinish.Name = "pageFinish";
            resources.ApplyResources(this.pageFinish, "pageFinish");
            // 
            // pageMigrating
            // 
            this.pageMigrating.Controls.Add(this.btnClear);
            this.pageMigrating.Controls.Add(this.btnSaveLog);
            this.pageMigrating.Controls.Add(this.btnMigrate);
            this.pageMigrating.Controls.Add(this.listboxStatus);
            resources.ApplyResources(this.pageMigrating, "pageMigrating");
            this.pageMigrating.Name = "pageMigrating";
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnSaveLog
            // 
            resources.ApplyResources(this.btnSaveLog, "btnSaveLog");
            this.btnSaveLog.Name = "btnSaveLog";
            this.btnSaveLog.Click += new System.EventHandler(this.btnSaveLog_Click);
            // 
            // btnMigrate
            // 
            resources.ApplyResources(this.btnMigrate, "btnMigrate");
            this.btnMigrate.Name = "btnMigrate";
            this.btnMigrate.Click += new System.EventHandler(this.btnMigrate_Click);
            // 
            // listboxStatus
            // 
            this.listboxStatus.HorizontalScrollbar = true;
            resources.ApplyResources(this.listboxStatus, "listboxStatus");
            this.listboxStatus.Name = "listboxStatus";
            // 
            // bgWorker
            // 
            this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
            this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
            // 
            // ImporterWorker
            // 
            this.ImporterWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.ImporterWorker_DoWork);
            this.ImporterWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ImporterWorker_RunWorkerCompleted);
            // 
            // XtraAID5ImportForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.AID5ImportWizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "XtraAID5ImportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.XtraAID5ImportForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.AID5ImportWizard)).EndInit();
            this.AID5ImportWizard.ResumeLayout(false);
            this.pageImportDatabaseOrFile.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
            this.pageSelectFileToImport.ResumeLayout(false);
            this.pageSelectFileToImport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTemplateToImport.Properties)).EndInit();
            this.pageSelectDBType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DBTypesListBox)).EndInit();
            this.pageAccessDBConnection.ResumeLayout(false);
            this.pageSQLDatabase.ResumeLayout(false);
            this.pageSQLDatabase.PerformLayout();
            this.pageOracleConnection.ResumeLayout(false);
            this.pageSelectDBTemplates.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.CheckListBoxTemplateNames)).EndInit();
            this.pageMigrating.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listboxStatus)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraWizard.WizardControl AID5ImportWizard;
        private DevExpress.XtraWizard.WelcomeWizardPage pageWelcome;
        private DevExpress.XtraWizard.WizardPage pageImportDatabaseOrFile;
        private DevExpress.XtraWizard.CompletionWizardPage pageFinish;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.RadioGroup radioGroup1;
        private DevExpress.XtraWizard.WizardPage pageSelectFileToImport;
        private DevExpress.XtraEditors.SimpleButton btnTemplateBrowse;
        private DevExpress.XtraEditors.TextEdit txtTemplateToImport;
        private DevExpress.XtraWizard.WizardPage pageSelectDBType;
        private DevExpress.XtraEditors.ListBoxControl DBTypesListBox;
        private DevExpress.XtraWizard.WizardPage pageAccessDBConnection;
        private DevExpress.XtraWizard.WizardPage pageSQLDatabase;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraWizard.WizardPage pageOracleConnection;
        private DevExpress.XtraWizard.WizardPage pageSelectDBTemplates;
        private DevExpress.XtraEditors.SimpleButton btnSelectNone;
        private DevExpress.XtraEditors.SimpleButton btnSelectAll;
        private DevExpress.XtraEditors.CheckedListBoxControl CheckListBoxTemplateNames;
        private DevExpress.XtraWizard.WizardPage pageMigrating;
        private DevExpress.XtraEditors.SimpleButton btnSaveLog;
        private DevExpress.XtraEditors.SimpleButton btnMigrate;
        private DevExpress.XtraEditors.ListBoxControl listboxStatus;
        private System.ComponentModel.BackgroundWorker bgWorker;
        private DevExpress.XtraEditors.SimpleButton btnClear;
        private System.ComponentModel.BackgroundWorker ImporterWorker;
        private ELBETO.AsureID.Common.Controls.WizardControls.MSACCESSConnection msaccessConnection1;
        private ELBETO.AsureID.Common.Controls.WizardControls.MSSQLConnection mssqlConnection1;
        private ELBETO.AsureID.Common.Controls.WizardControls.OracleConnection oracleConnection1;
        private System.Windows.Forms.CheckBox importAllSourceColumnsCheckEdit;
    }
}
