namespace ELBETO.AsureID.Common.Controls
{
    partial class DataSourceWizard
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataSourceWizard));
            this.DSWizard = new DevExpress.XtraWizard.WizardControl();
            this.pageWelcome = new DevExpress.XtraWizard.WelcomeWizardPage();
            this.pageSelectDBType = new DevExpress.XtraWizard.WizardPage();
            this.DBTypesListBox = new DevExpress.XtraEditors.ListBoxControl();
            this.pageFinish = new DevExpress.XtraWizard.CompletionWizardPage();
            this.btnTestConnection = new DevExpress.XtraEditors.SimpleButton();
            this.pageAccessDBConnection = new DevExpress.XtraWizard.WizardPage();
            this.msaccessConnection1 = new ELBETO.AsureID.Common.Controls.WizardControls.MSACCESSConnection();
            this.pageSQLDatabase = new DevExpress.XtraWizard.WizardPage();
            this.mssqlConnection1 = new ELBETO.AsureID.Common.Controls.WizardControls.MSSQLConnection();
            this.pageOracleDatabase = new DevExpress.XtraWizard.WizardPage();
            this.oracleConnection1 = new ELBETO.AsureID.Common.Controls.WizardControls.OracleConnection();
            this.pagePelveRoDatabase = new DevExpress.XtraWizard.WizardPage();
            this.DVTeluserNameAndPassword = new ELBETO.AsureID.Common.Controls.WizardControls.UserNameAndPassword();
            this.PelveRoServerInstancetextEdit = new DevExpress.XtraEditors.TextEdit();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.PelveRoServerPorttextEdit = new DevExpress.XtraEditors.TextEdit();
            this.PelveRoServerNametextEdit = new DevExpress.XtraEditors.TextEdit();
            this.label8 = new System.Windows.Forms.Label();
            this.pageLDAPDatabase = new DevExpress.XtraWizard.WizardPage();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.LDAPuserNameAndPassword = new ELBETO.AsureID.Common.Controls.WizardControls.UserNameAndPassword();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxDN = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEditAuthenticationType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.txtLDAPport = new DevExpress.XtraEditors.TextEdit();
            this.txtLDAPObjectClass = new DevExpress.XtraEditors.TextEdit();
            this.txtLDAPKey = new DevExpress.XtraEditors.TextEdit();
            this.txtLDAPHost = new DevExpress.XtraEditors.TextEdit();
            this.pageMySqlConnection = new DevExpress.XtraWizard.WizardPage();
            this.mySQLConnection1 = new ELBETO.AsureID.Common.Controls.WizardControls.MySQLConnection();
            this.defaultTableSelectPage = new DevExpress.XtraWizard.WizardPage();
            this.labelControl21 = new DevExpress.XtraEditors.LabelControl();
            this.clearDefaultFilterHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.filterLabel = new DevExpress.XtraEditors.LabelControl();
            this.filterDefaultTableTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.defaultTableSelectListBox = new DevExpress.XtraEditors.ListBoxControl();
            this.primaryAndDefaultTablePage = new DevExpress.XtraWizard.WizardPage();
            this.labelControl19 = new DevExpress.XtraEditors.LabelControl();
            this.clearPrimaryTableFilterHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.filterPrimaryTableTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.primaryTableListBox = new DevExpress.XtraEditors.ListBoxControl();
            this.pageSIFConnection = new DevExpress.XtraWizard.WizardPage();
            this.SIFConnection1 = new ELBETO.AsureID.Common.Controls.WizardControls.MSSQLConnection();
            this.pageODBCConnection = new DevExpress.XtraWizard.WizardPage();
            this.odbcConnection1 = new ELBETO.AsureID.Common.Controls.WizardControls.ODBCConnection();
            this.pageADDatabase = new DevExpress.XtraWizard.WizardPage();
            this.wizardPage2 = new DevExpress.XtraWizard.WizardPage();
            this.ADUserNameAndPassword = new ELBETO.AsureID.Common.Controls.WizardControls.UserNameAndPassword();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl14 = new DevExpress.XtraEditors.LabelControl();
            this.comboBoxDomainController = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxDomainName = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxADDN = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboBoxEditAuthenticationTypeAD = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtSiteName = new DevExpress.XtraEditors.LabelControl();
            this.labelControl15 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.txtADObjectClass = new DevExpress.XtraEditors.TextEdit();
            this.txtADKey = new DevExpress.XtraEditors.TextEdit();
            this.alternatePrimaryKeyPage = new DevExpress.XtraWizard.WizardPage();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.clearFlexKeyTableFilterHyperLink = new DevExpress.XtraEditors.HyperLinkEdit();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.filterFlexKeyTablesTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.flexibleKeyFieldDropDown = new DevExpress.XtraEditors.DropDownButton();
            this.flexibleKeyFieldPopupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.labelControlForFlexKey = new DevExpress.XtraEditors.LabelControl();
            this.flexibleKeyTableListBox = new DevExpress.XtraEditors.ListBoxControl();
            this.bgInitDataSourceThread = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.DSWizard)).BeginInit();
            this.DSWizard.SuspendLayout();
            this.pageSelectDBType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DBTypesListBox)).BeginInit();
            this.pageFinish.SuspendLayout();
            this.pageAccessDBConnection.SuspendLayout();
            this.pageSQLDatabase.SuspendLayout();
            this.pageOracleDatabase.SuspendLayout();
            this.pagePelveRoDatabase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PelveRoServerInstancetextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PelveRoServerPorttextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PelveRoServerNametextEdit.Properties)).BeginInit();
            this.pageLDAPDatabase.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxDN.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditAuthenticationType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLDAPport.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLDAPObjectClass.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLDAPKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLDAPHost.Properties)).BeginInit();
            this.pageMySqlConnection.SuspendLayout();
            this.defaultTableSelectPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clearDefaultFilterHyperLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterDefaultTableTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultTableSelectListBox)).BeginInit();
            this.primaryAndDefaultTablePage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clearPrimaryTableFilterHyperLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterPrimaryTableTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.primaryTableListBox)).BeginInit();
            this.pageSIFConnection.SuspendLayout();
            this.pageODBCConnection.SuspendLayout();
            this.pageADDatabase.SuspendLayout();
            this.wizardPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxDomainController.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxDomainName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxADDN.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditAuthenticationTypeAD.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtADObjectClass.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtADKey.Properties)).BeginInit();
            this.alternatePrimaryKeyPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clearFlexKeyTableFilterHyperLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterFlexKeyTablesTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexibleKeyFieldPopupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexibleKeyTableListBox)).BeginInit();
            this.SuspendLayout();
            // 
            // DSWizard
            // 
            this.DSWizard.AllowTransitionAnimation = false;
            this.DSWizard.Controls.Add(this.pageWelcome);
            this.DSWizard.Controls.Add(this.pageSelectDBType);
            this.DSWizard.Controls.Add(this.pageFinish);
            this.DSWizard.Controls.Add(this.pageAccessDBConnection);
            this.DSWizard.Controls.Add(this.pageSQLDatabase);
            this.DSWizard.Controls.Add(this.pageOracleDatabase);
            this.DSWizard.Controls.Add(this.pagePelveRoDatabase);
            this.DSWizard.Controls.Add(this.pageLDAPDatabase);
            this.DSWizard.Controls.Add(this.pageMySqlConnection);
            this.DSWizard.Controls.Add(this.defaultTableSelectPage);
            this.DSWizard.Controls.Add(this.primaryAndDefaultTablePage);
            this.DSWizard.Controls.Add(this.pageSIFConnection);
            this.DSWizard.Controls.Add(this.pageODBCConnection);
            this.DSWizard.Controls.Add(this.pageADDatabase);
            this.DSWizard.Controls.Add(this.alternatePrimaryKeyPage);
            resources.ApplyResources(this.DSWizard, "DSWizard");
            this.DSWizard.HeaderImage = global::ELBETO.AsureID.Common.Properties.Resources.Icon;
            this.DSWizard.ImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.DSWizard.LookAndFeel.UseWindowsXPTheme = true;
            this.DSWizard.Name = "DSWizard";
            this.DSWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.pageWelcome,
            this.pageSelectDBType,
            this.pageAccessDBConnection,
            this.pageSQLDatabase,
            this.pageOracleDatabase,
            this.pagePelveRoDatabase,
            this.pageADDatabase,
            this.pageLDAPDatabase,
            this.pageMySqlConnection,
            this.pageODBCConnection,
            this.pageSIFConnection,
            this.defaultTableSelectPage,
            this.primaryAndDefaultTablePage,
            this.alternatePrimaryKeyPage,
            this.pageFinish});
            this.DSWizard.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.DSWizard_SelectedPageChanged);
            this.DSWizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.DSWizard_SelectedPageChanging);
            this.DSWizard.CancelClick += new System.ComponentModel.CancelEventHandler(this.DSWizard_CancelClick);
            this.DSWizard.FinishClick += new System.ComponentModel.CancelEventHandler(this.DSWizard_FinishClick);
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
            // pageAccessDBConnection
            // 
            this.pageAccessDBConnection.Controls.Add(this.msaccessConnection1);
            resources.ApplyResources(this.pageAccessDBConnection, "pageAccessDBConnection");
            this.pageAccessDBConnection.Name = "pageAccessDBConnection";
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
            this.oracleConnection1.UseTnsName = false;
            this.oracleConnection1.Name = "oracleConnection1";
            this.oracleConnection1.Password = "";
            this.oracleConnection1.Port = "";
            this.oracleConnection1.SchemaName = "";
            this.oracleConnection1.ServerName = "";
            this.oracleConnection1.ShowReadOnlyCheckbox = false;
            this.oracleConnection1.SID = "";
            this.oracleConnection1.UserName = "";
            this.oracleConnection1.TnsName = "";
            // 
            // pagePelveRoDatabase
            // 
            this.pagePelveRoDatabase.Controls.Add(this.DVTeluserNameAndPassword);
            this.pagePelveRoDatabase.Controls.Add(this.PelveRoServerInstancetextEdit);
            this.pagePelveRoDatabase.Controls.Add(this.label13);
            this.pagePelveRoDatabase.Controls.Add(this.label11);
            this.pagePelveRoDatabase.Controls.Add(this.PelveRoServerPorttextEdit);
            this.pagePelveRoDatabase.Controls.Add(this.PelveRoServerNametextEdit);
            this.pagePelveRoDatabase.Controls.Add(this.label8);
            resources.ApplyResources(this.pagePelveRoDatabase, "pagePelveRoDatabase");
            this.pagePelveRoDatabase.Name = "pagePelveRoDatabase";
            // 
            // DVTeluserNameAndPassword
            // 
            resources.ApplyResources(this.DVTeluserNameAndPassword, "DVTeluserNameAndPassword");
            this.DVTeluserNameAndPassword.Name = "DVTeluserNameAndPassword";
            this.DVTeluserNameAndPassword.Password = "";
            this.DVTeluserNameAndPassword.UserName = "";
            // 
            // PelveRoServerInstancetextEdit
            // 
            resources.ApplyResources(this.PelveRoServerInstancetextEdit, "PelveRoServerInstancetextEdit");
            this.PelveRoServerInstancetextEdit.Name = "PelveRoServerInstancetextEdit";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // PelveRoServerPorttextEdit
            // 
            resources.ApplyResources(this.PelveRoServerPorttextEdit, "PelveRoServerPorttextEdit");
            this.PelveRoServerPorttextEdit.Name = "PelveRoServerPorttextEdit";
            // 
            // PelveRoServerNametextEdit
            // 
            resources.ApplyResources(this.PelveRoServerNametextEdit, "PelveRoServerNametextEdit");
            this.PelveRoServerNametextEdit.Name = "PelveRoServerNametextEdit";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // pageLDAPDatabase
            // 
            this.pageLDAPDatabase.Controls.Add(this.labelControl8);
            this.pageLDAPDatabase.Controls.Add(this.labelControl5);
            this.pageLDAPDatabase.Controls.Add(this.labelControl2);
            this.pageLDAPDatabase.Controls.Add(this.LDAPuserNameAndPassword);
            this.pageLDAPDatabase.Controls.Add(this.labelControl4);
            this.pageLDAPDatabase.Controls.Add(this.comboBoxDN);
            this.pageLDAPDatabase.Controls.Add(this.comboBoxEditAuthenticationType);
            this.pageLDAPDatabase.Controls.Add(this.labelControl10);
            this.pageLDAPDatabase.Controls.Add(this.labelControl9);
            this.pageLDAPDatabase.Controls.Add(this.labelControl1);
            this.pageLDAPDatabase.Controls.Add(this.labelControl7);
            this.pageLDAPDatabase.Controls.Add(this.labelControl6);
            this.pageLDAPDatabase.Controls.Add(this.labelControl3);
            this.pageLDAPDatabase.Controls.Add(this.txtLDAPport);
            this.pageLDAPDatabase.Controls.Add(this.txtLDAPObjectClass);
            this.pageLDAPDatabase.Controls.Add(this.txtLDAPKey);
            this.pageLDAPDatabase.Controls.Add(this.txtLDAPHost);
            resources.ApplyResources(this.pageLDAPDatabase, "pageLDAPDatabase");
            this.pageLDAPDatabase.Name = "pageLDAPDatabase";
            // 
            // labelControl8
            // 
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // LDAPuserNameAndPassword
            // 
            resources.ApplyResources(this.LDAPuserNameAndPassword, "LDAPuserNameAndPassword");
            this.LDAPuserNameAndPassword.Name = "LDAPuserNameAndPassword";
            this.LDAPuserNameAndPassword.Password = "";
            this.LDAPuserNameAndPassword.UserName = "";
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // comboBoxDN
            // 
            this.comboBoxDN.AllowDrop = true;
            resources.ApplyResources(this.comboBoxDN, "comboBoxDN");
            this.comboBoxDN.Name = "comboBoxDN";
            this.comboBoxDN.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxDN.Properties.Buttons"))))});
            // 
            // comboBoxEditAuthenticationType
            // 
            resources.ApplyResources(this.comboBoxEditAuthenticationType, "comboBoxEditAuthenticationType");
            this.comboBoxEditAuthenticationType.Name = "comboBoxEditAuthenticationType";
            this.comboBoxEditAuthenticationType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditAuthenticationType.Properties.Buttons"))))});
            this.comboBoxEditAuthenticationType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditAuthenticationType.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditAuthenticationType_SelectedIndexChanged);
            // 
            // labelControl10
            // 
            resources.ApplyResources(this.labelControl10, "labelControl10");
            this.labelControl10.Name = "labelControl10";
            // 
            // labelControl9
            // 
            resources.ApplyResources(this.labelControl9, "labelControl9");
            this.labelControl9.Name = "labelControl9";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // labelControl7
            // 
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // txtLDAPport
            // 
            resources.ApplyResources(this.txtLDAPport, "txtLDAPport");
            this.txtLDAPport.Name = "txtLDAPport";
            // 
            // txtLDAPObjectClass
            // 
            resources.ApplyResources(this.txtLDAPObjectClass, "txtLDAPObjectClass");
            this.txtLDAPObjectClass.Name = "txtLDAPObjectClass";
            // 
            // txtLDAPKey
            // 
            resources.ApplyResources(this.txtLDAPKey, "txtLDAPKey");
            this.txtLDAPKey.Name = "txtLDAPKey";
            // 
            // txtLDAPHost
            // 
            resources.ApplyResources(this.txtLDAPHost, "txtLDAPHost");
            this.txtLDAPHost.Name = "txtLDAPHost";
            // 
            // pageMySqlConnection
            // 
            this.pageMySqlConnection.Controls.Add(this.mySQLConnection1);
            resources.ApplyResources(this.pageMySqlConnection, "pageMySqlConnection");
            this.pageMySqlConnection.Name = "pageMySqlConnection";
            // 
            // mySQLConnection1
            // 
            this.mySQLConnection1.DatabaseName = "";
            this.mySQLConnection1.IsUpdate = false;
            resources.ApplyResources(this.mySQLConnection1, "mySQLConnection1");
            this.mySQLConnection1.Name = "mySQLConnection1";
            this.mySQLConnection1.Password = "";
            this.mySQLConnection1.Port = "3306";
            this.mySQLConnection1.ServerName = "";
            this.mySQLConnection1.UserName = "";
            // 
            // defaultTableSelectPage
            // 
            this.defaultTableSelectPage.Controls.Add(this.labelControl21);
            this.defaultTableSelectPage.Controls.Add(this.clearDefaultFilterHyperLink);
            this.defaultTableSelectPage.Controls.Add(this.filterLabel);
            this.defaultTableSelectPage.Controls.Add(this.filterDefaultTableTextEdit);
            this.defaultTableSelectPage.Controls.Add(this.defaultTableSelectListBox);
            resources.ApplyResources(this.defaultTableSelectPage, "defaultTableSelectPage");
            this.defaultTableSelectPage.Name = "defaultTableSelectPage";
            // 
            // labelControl21
            // 
            this.labelControl21.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("labelControl21.Appearance.BackColor")));
            this.labelControl21.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl21, "labelControl21");
            this.labelControl21.Name = "labelControl21";
            // 
            // clearDefaultFilterHyperLink
            // 
            resources.ApplyResources(this.clearDefaultFilterHyperLink, "clearDefaultFilterHyperLink");
            this.clearDefaultFilterHyperLink.Name = "clearDefaultFilterHyperLink";
            this.clearDefaultFilterHyperLink.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("clearDefaultFilterHyperLink.Properties.Appearance.BackColor")));
            this.clearDefaultFilterHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.clearDefaultFilterHyperLink.Properties.AutoHeight = ((bool)(resources.GetObject("clearDefaultFilterHyperLink.Properties.AutoHeight")));
            this.clearDefaultFilterHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.clearDefaultFilterHyperLink.Properties.Mask.EditMask = resources.GetString("clearDefaultFilterHyperLink.Properties.Mask.EditMask");
            this.clearDefaultFilterHyperLink.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("clearDefaultFilterHyperLink.Properties.Mask.IgnoreMaskBlank")));
            this.clearDefaultFilterHyperLink.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("clearDefaultFilterHyperLink.Properties.Mask.SaveLiteral")));
            this.clearDefaultFilterHyperLink.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("clearDefaultFilterHyperLink.Properties.Mask.ShowPlaceHolders")));
            this.clearDefaultFilterHyperLink.Properties.NullValuePrompt = resources.GetString("clearDefaultFilterHyperLink.Properties.NullValuePrompt");
            this.clearDefaultFilterHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.clearDefaultFilterHyperLink_OpenLink);
            // 
            // filterLabel
            // 
            this.filterLabel.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("filterLabel.Appearance.BackColor")));
            this.filterLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.filterLabel, "filterLabel");
            this.filterLabel.Name = "filterLabel";
            // 
            // filterDefaultTableTextEdit
            // 
            resources.ApplyResources(this.filterDefaultTableTextEdit, "filterDefaultTableTextEdit");
            this.filterDefaultTableTextEdit.Name = "filterDefaultTableTextEdit";
            this.filterDefaultTableTextEdit.EditValueChanged += new System.EventHandler(this.filterDefaultTableTextEdit_EditValueChanged);
            // 
            // defaultTableSelectListBox
            // 
            resources.ApplyResources(this.defaultTableSelectListBox, "defaultTableSelectListBox");
            this.defaultTableSelectListBox.Name = "defaultTableSelectListBox";
            this.defaultTableSelectListBox.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.defaultTableSelectListBox_DrawItem);
            // 
            // primaryAndDefaultTablePage
            // 
            this.primaryAndDefaultTablePage.Controls.Add(this.labelControl19);
            this.primaryAndDefaultTablePage.Controls.Add(this.clearPrimaryTableFilterHyperLink);
            this.primaryAndDefaultTablePage.Controls.Add(this.labelControl13);
            this.primaryAndDefaultTablePage.Controls.Add(this.filterPrimaryTableTextEdit);
            this.primaryAndDefaultTablePage.Controls.Add(this.primaryTableListBox);
            resources.ApplyResources(this.primaryAndDefaultTablePage, "primaryAndDefaultTablePage");
            this.primaryAndDefaultTablePage.Name = "primaryAndDefaultTablePage";
            // 
            // labelControl19
            // 
            this.labelControl19.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("labelControl19.Appearance.BackColor")));
            this.labelControl19.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl19, "labelControl19");
            this.labelControl19.Name = "labelControl19";
            // 
            // clearPrimaryTableFilterHyperLink
            // 
            resources.ApplyResources(this.clearPrimaryTableFilterHyperLink, "clearPrimaryTableFilterHyperLink");
            this.clearPrimaryTableFilterHyperLink.Name = "clearPrimaryTableFilterHyperLink";
            this.clearPrimaryTableFilterHyperLink.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("clearPrimaryTableFilterHyperLink.Properties.Appearance.BackColor")));
            this.clearPrimaryTableFilterHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.clearPrimaryTableFilterHyperLink.Properties.AutoHeight = ((bool)(resources.GetObject("clearPrimaryTableFilterHyperLink.Properties.AutoHeight")));
            this.clearPrimaryTableFilterHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.clearPrimaryTableFilterHyperLink.Properties.Mask.EditMask = resources.GetString("clearPrimaryTableFilterHyperLink.Properties.Mask.EditMask");
            this.clearPrimaryTableFilterHyperLink.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("clearPrimaryTableFilterHyperLink.Properties.Mask.IgnoreMaskBlank")));
            this.clearPrimaryTableFilterHyperLink.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("clearPrimaryTableFilterHyperLink.Properties.Mask.SaveLiteral")));
            this.clearPrimaryTableFilterHyperLink.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("clearPrimaryTableFilterHyperLink.Properties.Mask.ShowPlaceHolders")));
            this.clearPrimaryTableFilterHyperLink.Properties.NullValuePrompt = resources.GetString("clearPrimaryTableFilterHyperLink.Properties.NullValuePrompt");
            this.clearPrimaryTableFilterHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.clearPrimaryTableFilterHyperLink_OpenLink);
            // 
            // labelControl13
            // 
            this.labelControl13.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("labelControl13.Appearance.BackColor")));
            this.labelControl13.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl13, "labelControl13");
            this.labelControl13.Name = "labelControl13";
            // 
            // filterPrimaryTableTextEdit
            // 
            resources.ApplyResources(this.filterPrimaryTableTextEdit, "filterPrimaryTableTextEdit");
            this.filterPrimaryTableTextEdit.Name = "filterPrimaryTableTextEdit";
            this.filterPrimaryTableTextEdit.EditValueChanged += new System.EventHandler(this.filterPrimaryTableTextEdit_EditValueChanged);
            // 
            // primaryTableListBox
            // 
            resources.ApplyResources(this.primaryTableListBox, "primaryTableListBox");
            this.primaryTableListBox.Name = "primaryTableListBox";
            // 
            // pageSIFConnection
            // 
            this.pageSIFConnection.Controls.Add(this.SIFConnection1);
            resources.ApplyResources(this.pageSIFConnection, "pageSIFConnection");
            this.pageSIFConnection.Name = "pageSIFConnection";
            // 
            // SIFConnection1
            // 
            this.SIFConnection1.InitialCatalog = "";
            this.SIFConnection1.IsReadOnly = false;
            this.SIFConnection1.IsUpdate = false;
            resources.ApplyResources(this.SIFConnection1, "SIFConnection1");
            this.SIFConnection1.Name = "SIFConnection1";
            this.SIFConnection1.Password = "";
            this.SIFConnection1.Schema = "dbo";
            this.SIFConnection1.ServerName = "";
            this.SIFConnection1.ShowReadOnlyCheckbox = false;
            this.SIFConnection1.UserName = "";
            this.SIFConnection1.UseWindowsAuth = false;
            // 
            // pageODBCConnection
            // 
            this.pageODBCConnection.Controls.Add(this.odbcConnection1);
            resources.ApplyResources(this.pageODBCConnection, "pageODBCConnection");
            this.pageODBCConnection.Name = "pageODBCConnection";
            // 
            // odbcConnection1
            // 
            this.odbcConnection1.DSN = "";
            this.odbcConnection1.IsReadOnly = false;
            resources.ApplyResources(this.odbcConnection1, "odbcConnection1");
            this.odbcConnection1.Name = "odbcConnection1";
            this.odbcConnection1.Password = "";
            this.odbcConnection1.SchemaName = "";
            this.odbcConnection1.ShowReadOnlyCheckbox = false;
            this.odbcConnection1.UserName = "";
            // 
            // pageADDatabase
            // 
            this.pageADDatabase.Controls.Add(this.wizardPage2);
            resources.ApplyResources(this.pageADDatabase, "pageADDatabase");
            this.pageADDatabase.Name = "pageADDatabase";
            // 
            // wizardPage2
            // 
            this.wizardPage2.Controls.Add(this.ADUserNameAndPassword);
            this.wizardPage2.Controls.Add(this.labelControl11);
            this.wizardPage2.Controls.Add(this.labelControl14);
            this.wizardPage2.Controls.Add(this.comboBoxDomainController);
            this.wizardPage2.Controls.Add(this.comboBoxDomainName);
            this.wizardPage2.Controls.Add(this.comboBoxADDN);
            this.wizardPage2.Controls.Add(this.comboBoxEditAuthenticationTypeAD);
            this.wizardPage2.Controls.Add(this.txtSiteName);
            this.wizardPage2.Controls.Add(this.labelControl15);
            this.wizardPage2.Controls.Add(this.labelControl16);
            this.wizardPage2.Controls.Add(this.labelControl12);
            this.wizardPage2.Controls.Add(this.labelControl20);
            this.wizardPage2.Controls.Add(this.txtADObjectClass);
            this.wizardPage2.Controls.Add(this.txtADKey);
            resources.ApplyResources(this.wizardPage2, "wizardPage2");
            this.wizardPage2.Name = "wizardPage2";
            // 
            // ADUserNameAndPassword
            // 
            resources.ApplyResources(this.ADUserNameAndPassword, "ADUserNameAndPassword");
            this.ADUserNameAndPassword.Name = "ADUserNameAndPassword";
            this.ADUserNameAndPassword.Password = "";
            this.ADUserNameAndPassword.UserName = "";
            // 
            // labelControl11
            // 
            resources.ApplyResources(this.labelControl11, "labelControl11");
            this.labelControl11.Name = "labelControl11";
            // 
            // labelControl14
            // 
            resources.ApplyResources(this.labelControl14, "labelControl14");
            this.labelControl14.Name = "labelControl14";
            // 
            // comboBoxDomainController
            // 
            this.comboBoxDomainController.AllowDrop = true;
            this.comboBoxDomainController.EnterMoveNextControl = true;
            resources.ApplyResources(this.comboBoxDomainController, "comboBoxDomainController");
            this.comboBoxDomainController.Name = "comboBoxDomainController";
            this.comboBoxDomainController.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxDomainController.Properties.Buttons"))))});
            this.comboBoxDomainController.Leave += new System.EventHandler(this.comboBoxDomainController_Leave);
            // 
            // comboBoxDomainName
            // 
            this.comboBoxDomainName.AllowDrop = true;
            this.comboBoxDomainName.EnterMoveNextControl = true;
            resources.ApplyResources(this.comboBoxDomainName, "comboBoxDomainName");
            this.comboBoxDomainName.Name = "comboBoxDomainName";
            this.comboBoxDomainName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxDomainName.Properties.Buttons"))))});
            this.comboBoxDomainName.Leave += new System.EventHandler(this.comboBoxDomainName_Leave);
            // 
            // comboBoxADDN
            // 
            this.comboBoxADDN.AllowDrop = true;
            resources.ApplyResources(this.comboBoxADDN, "comboBoxADDN");
            this.comboBoxADDN.Name = "comboBoxADDN";
            this.comboBoxADDN.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxADDN.Properties.Buttons"))))});
            this.comboBoxADDN.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ADcomboBoxDN_ButtonClick);
            // 
            // comboBoxEditAuthenticationTypeAD
            // 
            resources.ApplyResources(this.comboBoxEditAuthenticationTypeAD, "comboBoxEditAuthenticationTypeAD");
            this.comboBoxEditAuthenticationTypeAD.Name = "comboBoxEditAuthenticationTypeAD";
            this.comboBoxEditAuthenticationTypeAD.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("comboBoxEditAuthenticationTypeAD.Properties.Buttons"))))});
            this.comboBoxEditAuthenticationTypeAD.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBoxEditAuthenticationTypeAD.SelectedIndexChanged += new System.EventHandler(this.comboBoxEditAuthenticationTypeAD_SelectedIndexChanged);
            // 
            // txtSiteName
            // 
            resources.ApplyResources(this.txtSiteName, "txtSiteName");
            this.txtSiteName.Name = "txtSiteName";
            // 
            // labelControl15
            // 
            resources.ApplyResources(this.labelControl15, "labelControl15");
            this.labelControl15.Name = "labelControl15";
            // 
            // labelControl16
            // 
            resources.ApplyResources(this.labelControl16, "labelControl16");
            this.labelControl16.Name = "labelControl16";
            // 
            // labelControl12
            // 
            resources.ApplyResources(this.labelControl12, "labelControl12");
            this.labelControl12.Name = "labelControl12";
            // 
            // labelControl20
            // 
            resources.ApplyResources(this.labelControl20, "labelControl20");
            this.labelControl20.Name = "labelControl20";
            // 
            // txtADObjectClass
            // 
            resources.ApplyResources(this.txtADObjectClass, "txtADObjectClass");
            this.txtADObjectClass.Name = "txtADObjectClass";
            // 
            // txtADKey
            // 
            resources.ApplyResources(this.txtADKey, "txtADKey");
            this.txtADKey.Name = "txtADKey";
            // 
            // alternatePrimaryKeyPage
            // 
            this.alternatePrimaryKeyPage.Controls.Add(this.labelControl18);
            this.alternatePrimaryKeyPage.Controls.Add(this.clearFlexKeyTableFilterHyperLink);
            this.alternatePrimaryKeyPage.Controls.Add(this.labelControl17);
            this.alternatePrimaryKeyPage.Controls.Add(this.filterFlexKeyTablesTextEdit);
            this.alternatePrimaryKeyPage.Controls.Add(this.flexibleKeyFieldDropDown);
            this.alternatePrimaryKeyPage.Controls.Add(this.labelControlForFlexKey);
            this.alternatePrimaryKeyPage.Controls.Add(this.flexibleKeyTableListBox);
            resources.ApplyResources(this.alternatePrimaryKeyPage, "alternatePrimaryKeyPage");
            this.alternatePrimaryKeyPage.Name = "alternatePrimaryKeyPage";
            // 
            // labelControl18
            // 
            this.labelControl18.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("labelControl18.Appearance.BackColor")));
            this.labelControl18.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl18, "labelControl18");
            this.labelControl18.Name = "labelControl18";
            // 
            // clearFlexKeyTableFilterHyperLink
            // 
            resources.ApplyResources(this.clearFlexKeyTableFilterHyperLink, "clearFlexKeyTableFilterHyperLink");
            this.clearFlexKeyTableFilterHyperLink.Name = "clearFlexKeyTableFilterHyperLink";
            this.clearFlexKeyTableFilterHyperLink.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("clearFlexKeyTableFilterHyperLink.Properties.Appearance.BackColor")));
            this.clearFlexKeyTableFilterHyperLink.Properties.Appearance.Options.UseBackColor = true;
            this.clearFlexKeyTableFilterHyperLink.Properties.AutoHeight = ((bool)(resources.GetObject("clearFlexKeyTableFilterHyperLink.Properties.AutoHeight")));
            this.clearFlexKeyTableFilterHyperLink.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.clearFlexKeyTableFilterHyperLink.Properties.Mask.EditMask = resources.GetString("clearFlexKeyTableFilterHyperLink.Properties.Mask.EditMask");
            this.clearFlexKeyTableFilterHyperLink.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("clearFlexKeyTableFilterHyperLink.Properties.Mask.IgnoreMaskBlank")));
            this.clearFlexKeyTableFilterHyperLink.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("clearFlexKeyTableFilterHyperLink.Properties.Mask.SaveLiteral")));
            this.clearFlexKeyTableFilterHyperLink.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("clearFlexKeyTableFilterHyperLink.Properties.Mask.ShowPlaceHolders")));
            this.clearFlexKeyTableFilterHyperLink.Properties.NullValuePrompt = resources.GetString("clearFlexKeyTableFilterHyperLink.Properties.NullValuePrompt");
            this.clearFlexKeyTableFilterHyperLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.clearFlexKeyTableFilterHyperLink_OpenLink);
            // 
            // labelControl17
            // 
            this.labelControl17.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("labelControl17.Appearance.BackColor")));
            this.labelControl17.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl17, "labelControl17");
            this.labelControl17.Name = "labelControl17";
            // 
            // filterFlexKeyTablesTextEdit
            // 
            resources.ApplyResources(this.filterFlexKeyTablesTextEdit, "filterFlexKeyTablesTextEdit");
            this.filterFlexKeyTablesTextEdit.Name = "filterFlexKeyTablesTextEdit";
            this.filterFlexKeyTablesTextEdit.EditValueChanged += new System.EventHandler(this.filterFlexKeyTablesTextEdit_EditValueChanged);
            // 
            // flexibleKeyFieldDropDown
            // 
            resources.ApplyResources(this.flexibleKeyFieldDropDown, "flexibleKeyFieldDropDown");
            this.flexibleKeyFieldDropDown.DropDownControl = this.flexibleKeyFieldPopupMenu;
            this.flexibleKeyFieldDropDown.MenuManager = this.barManager1;
            this.flexibleKeyFieldDropDown.Name = "flexibleKeyFieldDropDown";
            this.flexibleKeyFieldDropDown.Enter += new System.EventHandler(this.flexibleKeyFieldDropDown_Enter);
            // 
            // flexibleKeyFieldPopupMenu
            // 
            this.flexibleKeyFieldPopupMenu.Manager = this.barManager1;
            this.flexibleKeyFieldPopupMenu.Name = "flexibleKeyFieldPopupMenu";
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.DockingEnabled = false;
            this.barManager1.Form = this;
            this.barManager1.MaxItemId = 0;
            // 
            // labelControlForFlexKey
            // 
            this.labelControlForFlexKey.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControlForFlexKey, "labelControlForFlexKey");
            this.labelControlForFlexKey.Name = "labelControlForFlexKey";
            // 
            // flexibleKeyTableListBox
            // 
            resources.ApplyResources(this.flexibleKeyTableListBox, "flexibleKeyTableListBox");
            this.flexibleKeyTableListBox.Name = "flexibleKeyTableListBox";
            this.flexibleKeyTableListBox.SelectedIndexChanged += new System.EventHandler(this.flexibleKeyTableListBox_SelectedIndexChanged);
            // 
            // bgInitDataSourceThread
            // 
            this.bgInitDataSourceThread.WorkerSupportsCancellation = true;
            this.bgInitDataSourceThread.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgInitDataSourceThread_DoWork);
            this.bgInitDataSourceThread.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgInitDataSourceThread_RunWorkerCompleted);
            // 
            // DataSourceWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DSWizard);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "DataSourceWizard";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.XtraDSWizard_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DSWizard)).EndInit();
            this.DSWizard.ResumeLayout(false);
            this.pageSelectDBType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DBTypesListBox)).EndInit();
            this.pageFinish.ResumeLayout(false);
            this.pageAccessDBConnection.ResumeLayout(false);
            this.pageSQLDatabase.ResumeLayout(false);
            this.pageOracleDatabase.ResumeLayout(false);
            this.pagePelveRoDatabase.ResumeLayout(false);
            this.pagePelveRoDatabase.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PelveRoServerInstancetextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PelveRoServerPorttextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PelveRoServerNametextEdit.Properties)).EndInit();
            this.pageLDAPDatabase.ResumeLayout(false);
            this.pageLDAPDatabase.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxDN.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditAuthenticationType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLDAPport.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLDAPObjectClass.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLDAPKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtLDAPHost.Properties)).EndInit();
            this.pageMySqlConnection.ResumeLayout(false);
            this.defaultTableSelectPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clearDefaultFilterHyperLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterDefaultTableTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultTableSelectListBox)).EndInit();
            this.primaryAndDefaultTablePage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.clearPrimaryTableFilterHyperLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterPrimaryTableTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.primaryTableListBox)).EndInit();
            this.pageSIFConnection.ResumeLayout(false);
            this.pageODBCConnection.ResumeLayout(false);
            this.pageADDatabase.ResumeLayout(false);
            this.wizardPage2.ResumeLayout(false);
            this.wizardPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxDomainController.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxDomainName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxADDN.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditAuthenticationTypeAD.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtADObjectClass.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtADKey.Properties)).EndInit();
            this.alternatePrimaryKeyPage.ResumeLayout(false);
            this.alternatePrimaryKeyPage.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.clearFlexKeyTableFilterHyperLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterFlexKeyTablesTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexibleKeyFieldPopupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.flexibleKeyTableListBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraWizard.WizardControl DSWizard;
        private DevExpress.XtraWizard.WelcomeWizardPage pageWelcome;
        private DevExpress.XtraWizard.WizardPage pageSelectDBType;
        private DevExpress.XtraWizard.CompletionWizardPage pageFinish;
        private DevExpress.XtraWizard.WizardPage pageAccessDBConnection;
        private DevExpress.XtraEditors.ListBoxControl DBTypesListBox;
        private DevExpress.XtraEditors.SimpleButton btnTestConnection;
        private DevExpress.XtraWizard.WizardPage pageSQLDatabase;
        private DevExpress.XtraWizard.WizardPage pageOracleDatabase;
        private DevExpress.XtraWizard.WizardPage pagePelveRoDatabase;
        private DevExpress.XtraWizard.WizardPage pageLDAPDatabase;
        private DevExpress.XtraEditors.TextEdit PelveRoServerPorttextEdit;
        private DevExpress.XtraEditors.TextEdit PelveRoServerNametextEdit;
        private System.Windows.Forms.Label label8;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditAuthenticationType;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraWizard.WizardPage pageMySqlConnection;
        private DevExpress.XtraEditors.TextEdit PelveRoServerInstancetextEdit;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label11;
        private DevExpress.XtraWizard.WizardPage defaultTableSelectPage;
        private DevExpress.XtraEditors.ListBoxControl defaultTableSelectListBox;
        private System.ComponentModel.BackgroundWorker bgInitDataSourceThread;
        private DevExpress.XtraWizard.WizardPage primaryAndDefaultTablePage;
        private DevExpress.XtraEditors.ListBoxControl primaryTableListBox;
        private ELBETO.AsureID.Common.Controls.WizardControls.MSACCESSConnection msaccessConnection1;
        private ELBETO.AsureID.Common.Controls.WizardControls.MSSQLConnection mssqlConnection1;
        private ELBETO.AsureID.Common.Controls.WizardControls.OracleConnection oracleConnection1;
        private ELBETO.AsureID.Common.Controls.WizardControls.MySQLConnection mySQLConnection1;
        private ELBETO.AsureID.Common.Controls.WizardControls.UserNameAndPassword DVTeluserNameAndPassword;
        private ELBETO.AsureID.Common.Controls.WizardControls.UserNameAndPassword LDAPuserNameAndPassword;
        private DevExpress.XtraWizard.WizardPage pageSIFConnection;
        private ELBETO.AsureID.Common.Controls.WizardControls.MSSQLConnection SIFConnection1;
        private DevExpress.XtraWizard.WizardPage pageODBCConnection;
        private ELBETO.AsureID.Common.Controls.WizardControls.ODBCConnection odbcConnection1;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtLDAPport;
        private DevExpress.XtraEditors.TextEdit txtLDAPHost;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxDN;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.TextEdit txtLDAPObjectClass;
        private DevExpress.XtraEditors.TextEdit txtLDAPKey;
        private DevExpress.XtraWizard.WizardPage pageADDatabase;
        private DevExpress.XtraWizard.WizardPage wizardPage2;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private ELBETO.AsureID.Common.Controls.WizardControls.UserNameAndPassword ADUserNameAndPassword;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxADDN;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxEditAuthenticationTypeAD;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.TextEdit txtADObjectClass;
        private DevExpress.XtraEditors.TextEdit txtADKey;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxDomainName;
        private DevExpress.XtraEditors.ComboBoxEdit comboBoxDomainController;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.LabelControl txtSiteName;
        private DevExpress.XtraWizard.WizardPage alternatePrimaryKeyPage;
        private DevExpress.XtraEditors.ListBoxControl flexibleKeyTableListBox;
        private DevExpress.XtraEditors.DropDownButton flexibleKeyFieldDropDown;
        private DevExpress.XtraEditors.LabelControl labelControlForFlexKey;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.PopupMenu flexibleKeyFieldPopupMenu;
        private DevExpress.XtraEditors.TextEdit filterDefaultTableTextEdit;
        private DevExpress.XtraEditors.LabelControl filterLabel;
        private DevExpress.XtraEditors.HyperLinkEdit clearDefaultFilterHyperLink;
        private DevExpress.XtraEditors.HyperLinkEdit clearPrimaryTableFilterHyperLink;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.TextEdit filterPrimaryTableTextEdit;
        private DevExpress.XtraEditors.HyperLinkEdit clearFlexKeyTableFilterHyperLink;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.TextEdit filterFlexKeyTablesTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraEditors.LabelControl labelControl19;
    }
}
