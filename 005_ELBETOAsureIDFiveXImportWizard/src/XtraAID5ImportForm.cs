/*
 * Imports Asure ID templates into the application's configured database, either from a single .atp
 * file or from a Microsoft Access, SQL Server or Oracle database.
 * AID5ImportWizard_SelectedPageChanging routes the wizard by the file-or-database choice and the
 * selected database type. It checks file paths and calls FillTemplates before the template list
 * page can be reached. btnMigrate_Click copies the user's choices into fields and starts
 * ImporterWorker, which runs TemplateMigration and, for database imports, pairs columns with
 * SetUpLinks and copies rows from a source connector to a target connector built from
 * ConnectionParameters. Worker errors are queued and written to the status list when the worker
 * completes, while connector events are sent to that list on the UI thread as they happen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Sql;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls.WizardControls;
using ELBETO.AsureID.ImportExportUtil;
using ELBETO.AsureID.ImportExportUtil.DBDataConnectors;
using ELBETO.AsureID.FiveXImportWizard.Properties;
using ELBETO.AsureID.Common.Controls;



namespace ELBETO.AsureID.FiveXImportWizard
{
    public partial class XtraAID5ImportForm : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Fallback culture used when the configuration has no LanguageCode value.
        /// </summary>
        const string DEFAULT_LANG_CODE = "en-US";

        #region Private Attributes

        /// <summary>
        /// Modal wait dialog shown while bgWorker enumerates SQL servers;
        /// bgWorker_RunWorkerCompleted closes it.
        /// </summary>
        private TaskDialog frmTaskDialog;
        /// <summary>
        /// Written by bgWorker on its own thread and read only in the completion handler on the UI
        /// thread.
        /// </summary>
        private ArrayList serverList;
        /// <summary>
        /// Becomes true only after a successful enumeration, so later visits to the SQL page skip
        /// the slow lookup; after a failure it stays false and the next visit tries again.
        /// </summary>
        private bool SQLServerListRetrieved;
        /// <summary>
        /// Copied from the text box in btnMigrate_Click so the worker thread reads this field
        /// instead of the control.
        /// </summary>
        private string TemplateFileName = string.Empty;
        /// <summary>
        /// Rebuilt from the checked items on every Migrate click; the database branch of
        /// ImporterWorker_DoWork loops over it.
        /// </summary>
        private List<string> SelectedTemplateNames;
        /// <summary>
        /// Filled by ImporterWorker_DoWork and emptied by ImporterWorker_RunWorkerCompleted, which
        /// runs only after DoWork has returned, so the two never touch the queue at the same time.
        /// </summary>
        private Queue<string> _workerThreadMessageQueue = new Queue<string>();
        /// <summary>
        /// False for the .atp file route (radio index 0) and true for the database route.
        /// </summary>
        private bool isDBImport;
        /// <summary>
        /// UI culture captured after construction and set again on each worker thread, so resource
        /// strings read there use the same language as the form.
        /// </summary>
        private System.Globalization.CultureInfo currentUICultureInfo;
        private string _ConnString;

        #endregion

        /// <summary>
        /// Plain get/set wrapper around _ConnString.
        /// </summary>
        public string ConnectionString
        {
            get { return _ConnString; }
            set { _ConnString = value; }
        }

        /// <summary>
        /// The culture is set before InitializeComponent because ApplyResources chooses localized
        /// resources by the current UI culture; creating the controls first would leave them in the
        /// default language.
        /// </summary>
        public XtraAID5ImportForm()
        {
            string languageCode = DA.Config.GetStringValue("LanguageCode");
            // An empty or missing LanguageCode gives en-US. Any other value must be a name
            // CultureInfo.GetCultureInfo accepts, or the constructor throws.
            System.Threading.Thread.CurrentThread.CurrentCulture = string.IsNullOrEmpty(languageCode) ? System.Globalization.CultureInfo.GetCultureInfo(DEFAULT_LANG_CODE) : System.Globalization.CultureInfo.GetCultureInfo(languageCode);
            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            InitializeComponent();

            currentUICultureInfo = System.Threading.Thread.CurrentThread.CurrentUICulture;

            // An override image from Global takes priority; otherwise the localized default
            // side-bar image is used. The header icon below follows the same rule.
            Image sideBarOverride = Global.GetOverrideImage(ELBETO.AsureID.Common.ImageOverrideType.SideBarImage);
            if (sideBarOverride != null)
                AID5ImportWizard.Image = sideBarOverride;
            else
                AID5ImportWizard.Image = Global.getLocalizedDecoratedSideBarImage();

            Image headerIconOverride = Global.GetOverrideImage(ELBETO.AsureID.Common.ImageOverrideType.WizardHeaderIcon);
            if (headerIconOverride != null)
                AID5ImportWizard.HeaderImage = headerIconOverride;
            else
                AID5ImportWizard.HeaderImage = Global.getWizardHeaderIcon();

            // Any exception while reading the registry is swallowed, and the checkbox keeps the
            // visibility the designer gave it.
            try
            {
                // The column checkbox is shown only when the DatabaseType value exists, is not
                // empty and equals MSSQL ignoring case, so "mssql" also counts.
                if (DA.HasRegistryValue(@"SOFTWARE\ELBETO Global\Asure ID", "DatabaseType") && DA.GetRegistryValue(@"SOFTWARE\ELBETO Global\Asure ID", "DatabaseType") != string.Empty && DA.GetRegistryValue(@"SOFTWARE\ELBETO Global\Asure ID", "DatabaseType").ToUpper() == "MSSQL")
                {
                    importAllSourceColumnsCheckEdit.Visible = true;
                }
            }
            catch
            { }
        }

        #region Functions
        /// <summary>
        /// FileInfo.Exists returns false instead of throwing when the path is missing or names a
        /// directory, so either case leads to the "invalid file name" message.
        /// </summary>
        private bool DoesFileExist(string FileName)
        {
            System.IO.FileInfo fi = new FileInfo(FileName);
            return fi.Exists;
        }

        /// <summary>
        /// Lists the SQL Server instances visible on the network through SqlDataSourceEnumerator.
        /// The call can take a long time, which is why it runs only on bgWorker.
        /// </summary>
        private System.Collections.ArrayList GetSQLServerList()
        {
            DataTable dataTable = SqlDataSourceEnumerator.Instance.GetDataSources();
            ArrayList servers = new ArrayList(dataTable.Rows.Count);
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Each entry is "server\instance", e.g. "DB01" and "SQLEXPRESS" give
                // "DB01\SQLEXPRESS"; a default instance has an empty InstanceName and gives
                // just "DB01".
                string instanceName = dataTable.Rows[i]["InstanceName"].ToString();
                servers.Add(string.IsNullOrEmpty(instanceName) ? dataTable.Rows[i]["ServerName"].ToString() : string.Format(@"{0}\{1}", dataTable.Rows[i]["ServerName"].ToString(), instanceName));
            }
            return servers;
        }
        /// <summary>
        /// Runs on a background thread and stores its result in serverList rather than e.Result; an
        /// exception reaches the completion handler through e.Error.
        /// </summary>
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = currentUICultureInfo;
            serverList = GetSQLServerList();
        }

        /// <summary>
        /// The dialog is closed before the error check so that ShowDialog in
        /// AID5ImportWizard_SelectedPageChanged always returns, even when enumeration failed.
        /// </summary>
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            frmTaskDialog.Close();
            if (e.Error != null || serverList == null)
                return;
            foreach (string serverName in serverList)
            {
                mssqlConnection1.AddServerName(serverName);
            }
            SQLServerListRetrieved = true;
        }

        private void btnTemplateBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.Filter = "AsureID Template|*.atp";
                dlg.Multiselect = false;
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.txtTemplateToImport.Text = dlg.FileName;
                }
            }
        }

        private void ImportWizard_Load(object sender, EventArgs e)
        {
            this.DBTypesListBox.Items.Add(ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_ACCESS);
            this.DBTypesListBox.Items.Add(ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_SQL);
            this.DBTypesListBox.Items.Add(ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_ORACLE);
        }
        /// <summary>
        /// Sets every item to Checked. btnSelectNone_Click does the opposite; both leave the item
        /// list unchanged.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < CheckListBoxTemplateNames.Items.Count; i++)
            {
                CheckListBoxTemplateNames.Items[i].CheckState = CheckState.Checked;
            }
        }

        private void btnSelectNone_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < CheckListBoxTemplateNames.Items.Count; i++)
            {
                CheckListBoxTemplateNames.Items[i].CheckState = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Locks all navigation and the Migrate button until ImporterWorker_RunWorkerCompleted
        /// unlocks them. Next is unlocked only if the import succeeds.
        /// </summary>
        private void btnMigrate_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            pageMigrating.AllowNext = false;
            pageMigrating.AllowBack = false;
            pageMigrating.AllowCancel = false;

            btnMigrate.Enabled = false;

            // The file name, checked templates and import mode are copied here on the UI thread
            // before the worker starts, because the worker reads these fields.
            TemplateFileName = this.txtTemplateToImport.Text;

            SelectedTemplateNames = new List<string>();
            for (int i = 0; i < CheckListBoxTemplateNames.CheckedItems.Count; i++)
            {
                SelectedTemplateNames.Add(CheckListBoxTemplateNames.CheckedItems[i].ToString());
            }

            // Radio index 0 means file import; any other index means database import.
            isDBImport = radioGroup1.SelectedIndex == 0 ? false : true;

            System.Threading.Thread.CurrentThread.CurrentUICulture = currentUICultureInfo;
            ImporterWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Adds the three type names in the order Access, SQL, Oracle and selects the first, so
        /// SelectedItem is set when the type page first appears. All routing and connector code
        /// compares SelectedItem against these same resource strings.
        /// </summary>
        private void XtraAID5ImportForm_Load(object sender, EventArgs e)
        {
            this.DBTypesListBox.Items.Add(ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_ACCESS);
            this.DBTypesListBox.Items.Add(ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_SQL);
            this.DBTypesListBox.Items.Add(ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_ORACLE);
            this.DBTypesListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Setting DialogResult on a modal form closes it and returns OK to the caller; the cancel
        /// handler below returns Cancel the same way.
        /// </summary>
        private void AID5ImportWizard_FinishClick(object sender, CancelEventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void AID5ImportWizard_CancelClick(object sender, CancelEventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// RunWorkerAsync is called before the dialog is created. This still works because the
        /// completion event is posted to the UI message loop and runs only once ShowDialog starts
        /// pumping messages, by which time frmTaskDialog is assigned. ShowDialog blocks here until
        /// the completion handler closes the dialog.
        /// </summary>
        private void AID5ImportWizard_SelectedPageChanged(object sender, DevExpress.XtraWizard.WizardPageChangedEventArgs e)
        {
            // Populate Server Names dropdown when the SQL Database page is viewed
            if (e.Page == pageSQLDatabase)
            {
                if (SQLServerListRetrieved == false)
                {
                    this.Cursor = Cursors.WaitCursor;
                    bgWorker.RunWorkerAsync();
                    frmTaskDialog = new TaskDialog();
                    frmTaskDialog.ShowDialog();
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Clears the list first, so moving back and forward does not add names twice. On a
        /// connection or query error it shows the innermost available message and returns false,
        /// and the caller then keeps the user on the connection page.
        /// </summary>
        private bool FillTemplates()
        {
            CheckListBoxTemplateNames.Items.Clear();
            DBDataConnector conn = getDataConnector();
            FillDataConnectionParmeters(ref conn);

            try
            {
                foreach (string tName in conn.RetrieveAID5TemplateNames())
                {
                    this.CheckListBoxTemplateNames.Items.Add(tName);
                }
            }
            catch (Exception ex)
            {
                // Shows the wrapped exception's message where there is one, else the connector's own.
                XtraMessageBox.Show((ex.InnerException ?? ex).Message, ELBETO.AsureID.FiveXImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Overrides the control's default page order, which is Welcome, choice, file, type,
        /// Access, SQL, Oracle, templates, migrating, finish. For example, Forward from the choice
        /// page with index 1 jumps to the type page and skips the file page, and Forward from the
        /// file page jumps straight to migrating. Pages not handled here, such as
        /// templates→migrating, use the default order.
        /// </summary>
        private void AID5ImportWizard_SelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
        {
            if (e.Direction == DevExpress.XtraWizard.Direction.Forward)
            {
                if (e.PrevPage == pageImportDatabaseOrFile)
                {
                    if (this.radioGroup1.SelectedIndex == 0)
                        e.Page = pageSelectFileToImport;
                    else
                        e.Page = pageSelectDBType;
                }
                else if (e.PrevPage == pageSelectFileToImport)
                {
                    // An empty path is checked before file existence, so the two cases show
                    // different messages; either one cancels the page change.
                    if (String.IsNullOrEmpty(txtTemplateToImport.Text))
                    {
                        XtraMessageBox.Show(ELBETO.AsureID.FiveXImportWizard.Properties.Resources.BlankDBMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Cancel = true;
                    }
                    else if (!this.DoesFileExist(txtTemplateToImport.Text))
                    {
                        XtraMessageBox.Show(ELBETO.AsureID.FiveXImportWizard.Properties.Resources.InvalidFileName, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Cancel = true;
                    }
                    else
                    {
                        e.Page = pageMigrating;
                    }

                }
                else if (e.PrevPage == pageSelectDBType)
                {
                    // If the selection matches none of the three names, the page change is
                    // cancelled.
                    if ((string)this.DBTypesListBox.SelectedItem == ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_ACCESS)
                        e.Page = pageAccessDBConnection;
                    else if ((string)this.DBTypesListBox.SelectedItem == ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_SQL)
                        e.Page = pageSQLDatabase;
                    else if ((string)this.DBTypesListBox.SelectedItem == ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_ORACLE)
                        e.Page = pageOracleConnection;
                    else
                        e.Cancel = true;
                }
                else if (e.PrevPage == pageSQLDatabase)
                {
                    // Template names are loaded when leaving a connection page, so a bad
                    // connection keeps the user on that page instead of showing an empty list.
                    if (FillTemplates())
                        e.Page = pageSelectDBTemplates;
                    else
                        e.Cancel = true;
                }
                else if (e.PrevPage == pageOracleConnection)
                {
                    if (FillTemplates())
                        e.Page = pageSelectDBTemplates;
                    else
                        e.Cancel = true;
                }
                else if (e.PrevPage == pageAccessDBConnection)
                {
                    // The Access file is checked the same way as the .atp path before any
                    // connection is tried.
                    if (String.IsNullOrEmpty(msaccessConnection1.FileName))
                    {
                        XtraMessageBox.Show(ELBETO.AsureID.FiveXImportWizard.Properties.Resources.BlankDBMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Cancel = true;
                    }
                    else if (!this.DoesFileExist(msaccessConnection1.FileName))
                    {
                        XtraMessageBox.Show(ELBETO.AsureID.FiveXImportWizard.Properties.Resources.InvalidFileName, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Cancel = true;
                    }
                    else
                    {
                        if (FillTemplates())
                            e.Page = pageSelectDBTemplates;
                        else
                            e.Cancel = true;
                    }
                }

            }
            else if (e.Direction == DevExpress.XtraWizard.Direction.Backward)
            {
                // Going back from any connection page always returns to the type list; the default
                // order would send Oracle back to the SQL page.
                if (e.PrevPage == pageSQLDatabase)
                    e.Page = pageSelectDBType;
                else if (e.PrevPage == pageAccessDBConnection)
                    e.Page = pageSelectDBType;
                else if (e.PrevPage == pageOracleConnection)
                    e.Page = pageSelectDBType;
                else if (e.PrevPage == pageMigrating)
                {
                    // Matches the forward route, so Back from migrating returns to whichever page
                    // led there.
                    if (this.radioGroup1.SelectedIndex == 0)
                        e.Page = pageSelectFileToImport;
                    else
                        e.Page = pageSelectDBTemplates;
                }
                else if (e.PrevPage == pageSelectDBTemplates)
                {
                    // Returns to the connection page for the type still selected.
                    if ((string)this.DBTypesListBox.SelectedItem == ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_ACCESS)
                        e.Page = pageAccessDBConnection;
                    else if ((string)this.DBTypesListBox.SelectedItem == ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_SQL)
                        e.Page = pageSQLDatabase;
                    else if ((string)this.DBTypesListBox.SelectedItem == ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_ORACLE)
                        e.Page = pageOracleConnection;
                }
            }
        }

        /// <summary>
        /// Appends to the chosen file instead of replacing it (the true argument). Encoding.ASCII
        /// writes every non-ASCII character as '?'. DefaultExt adds .TXT when the user types no
        /// extension.
        /// </summary>
        private void btnSaveLog_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.AddExtension = true;
            sfd.DefaultExt = "TXT";
            sfd.Filter = ELBETO.AsureID.FiveXImportWizard.Properties.Resources.SaveFilterTxt;
            if (sfd.ShowDialog() != DialogResult.Cancel)
            {
                using (StreamWriter sw = new StreamWriter(sfd.FileName, true, Encoding.ASCII))
                {
                    // Each item is read as a string; the only code that adds items adds strings.
                    foreach (string statusLine in listboxStatus.Items)
                    {
                        sw.WriteLine(statusLine);
                    }
                    sw.Close();
                }
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            listboxStatus.Items.Clear();
        }

        /// <summary>
        /// e.Result starts false and becomes true when any template migrates. In database mode, one
        /// success among several failures still counts as success, and the failures appear in the
        /// log from the queue.
        /// </summary>
        private void ImporterWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            System.Threading.Thread.CurrentThread.CurrentUICulture = currentUICultureInfo;
            TemplateMigration tmpMigration = new TemplateMigration();
            string errMessage;
            e.Result = false;
            if (!isDBImport)  //import template file (.atp)
            {
                // For example, "C:\\t\\Badge.atp" gives Name "Badge.atp" and Extension ".atp";
                // Replace leaves "Badge", and TrimEnd then removes any trailing dots.
                string templateName = new FileInfo(TemplateFileName).Name;
                templateName = templateName.Replace(new FileInfo(TemplateFileName).Extension, "");
                templateName = templateName.TrimEnd(new char[] { '.' });
                try
                {
                    // Passes the file path, the derived name and false; the database branch below
                    // passes the retrieved template and true instead.
                    if (tmpMigration.MigrateTemplate(this.TemplateFileName, templateName, false, out errMessage))
                        e.Result = true;
                    else
                    {
                        // Queued instead of shown here, because this code runs off the UI thread.
                        _workerThreadMessageQueue.Enqueue(errMessage);
                    }


                }
                catch (Exception ex)
                {
                    e.Result = false;
                    _workerThreadMessageQueue.Enqueue(ex.Message);
                }
            }
            else  //import from DB
            {
                // Each template gets its own connector. An exception for one template is queued
                // and the loop goes on with the next one.
                foreach (string templateName in SelectedTemplateNames)
                {
                    DBDataConnector srcConnector = getDataConnector();
                    FillDataConnectionParmeters(ref srcConnector);


                    try
                    {
                        // Rows are copied only after the template itself has migrated; if
                        // migration fails, only its message is queued.
                        if (tmpMigration.MigrateTemplate(srcConnector.RetrieveAID5Template(templateName), templateName, true, out errMessage))
                        {
                            e.Result = true;

                            //retrieve data from database
                            List<Linker> lnkrs = this.SetUpLinks(templateName, templateName);
                            System.Threading.Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CurrentUICulture;
                            // The link list is copied into an array because LinkArray takes one,
                            // and the same array is given to both connectors so source and target
                            // use the same column pairs.
                            Linker[] lnkers = new Linker[lnkrs.Count];
                            lnkrs.CopyTo(lnkers, 0);

                            //Retrieve template data
                            srcConnector.ImportExportEvent += new ImportExportEventHandler(Import_ImporterEvent);
                            srcConnector.LinkArray = lnkers;
                            // The source table name comes from the old database's record for the
                            // template, while the target name comes from TemplateInfo.
                            srcConnector.TableName = srcConnector.RetrieveAID5TemplateTableName(templateName);
                            DataTable srctable = srcConnector.ReadData();

                            //Write data
                            DBDataConnector tgtConnector = getTargetDataConnector();
                            tgtConnector.ImportExportEvent += new ImportExportEventHandler(Import_ImporterEvent);
                            tgtConnector.TableName = TemplateInfo.GetTemplateTableName(templateName);
                            tgtConnector.LinkArray = lnkers;
                            // Inserts only: source rows are added and existing target rows are
                            // never updated.
                            tgtConnector.PerformUpdates = false;
                            tgtConnector.PerformInserts = true;
                            // AddMissingColumns is set only when the source is SQL Server; for
                            // other sources the connector keeps its own default.
                            if ((string)this.DBTypesListBox.SelectedItem == ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_SQL)
                            {
                                tgtConnector.AddMissingColumns = this.importAllSourceColumnsCheckEdit.Checked;
                            }
                            tgtConnector.WriteData(srctable);
                        }
                        else
                        {
                            _workerThreadMessageQueue.Enqueue(errMessage);
                        }



                    }
                    catch (Exception ex)
                    {
                        _workerThreadMessageQueue.Enqueue(ex.Message);
                    }

                }
            }
        }

        /// <summary>
        /// Connectors raise this event on the worker thread. Invoke sends it to the UI thread and
        /// blocks the worker until the item has been added. The list then scrolls to the end: with
        /// Height 150 and ItemHeight 15, 10 rows fit, so 25 items give TopIndex 15. The ItemHeight
        /// check avoids dividing by zero.
        /// </summary>
        private void Import_ImporterEvent(ImportExportEventArgs e)
        {
            if (listboxStatus.InvokeRequired)
            {
                listboxStatus.Invoke(new ImportExportEventHandler(Import_ImporterEvent), e);
                return;
            }
            listboxStatus.Items.Add(e.Message);

            int visibleItems = 0;
            if (this.listboxStatus.ItemHeight > 0)
                visibleItems = listboxStatus.Height / listboxStatus.ItemHeight;

            listboxStatus.TopIndex = listboxStatus.Items.Count - visibleItems;
        }


        /// <summary>
        /// Back and Cancel are always unlocked again, but Next only after success. The e.Error
        /// check comes first because reading e.Result throws when the worker ended with an
        /// exception.
        /// </summary>
        private void ImporterWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Cursor = Cursors.Default;
            pageMigrating.AllowBack = true;
            pageMigrating.AllowCancel = true;
            btnMigrate.Enabled = true;

            if (e.Error != null || (bool)e.Result == false)
            {
                pageMigrating.AllowNext = false;
                // Queued per-template messages are written to the log before the result line.
                while (_workerThreadMessageQueue.Count > 0)
                {
                    listboxStatus.Items.Add(_workerThreadMessageQueue.Dequeue());
                }

                // The last line shows the worker's exception message, or the generic error text
                // when migration only returned false.
                listboxStatus.Items.Add(e.Error != null ? e.Error.Message : Properties.Resources.Error);
            }
            else
            {
                pageMigrating.AllowNext = true;
                while (_workerThreadMessageQueue.Count > 0)
                {
                    listboxStatus.Items.Add(_workerThreadMessageQueue.Dequeue());
                }
                // Queued per-template messages come before the completion line, as on the failure
                // path.
                listboxStatus.Items.Add(Properties.Resources.ImportComplete);
            }
        }

        /// <summary>
        /// Pairs source columns with the target template's fields. Column names lose their first
        /// three characters before comparison, so "xxName" matches a field whose DBFieldName is
        /// "Name", and the comparison is case-sensitive. RECORDID (any case) is never linked. The
        /// method opens its own source connector.
        /// </summary>
        public List<ELBETO.AsureID.ImportExportUtil.Linker> SetUpLinks(string TargetTemplateName, string SourceTemplateName)
        {
            List<ELBETO.AsureID.ImportExportUtil.Linker> lnkers = new List<Linker>();

            DBDataConnector srccnctr = getDataConnector();
            FillDataConnectionParmeters(ref srccnctr);
            srccnctr.TableName = srccnctr.RetrieveAID5TemplateTableName(SourceTemplateName);
            ELBETO.AsureID.ImportExportUtil.TableInfo srctablinfo = srccnctr.GetTableInfo();


            System.Collections.Generic.List<ELBETO.AsureID.ImportExportUtil.TemplateFieldInfo> tmpltflds = ELBETO.AsureID.ImportExportUtil.TemplateInfo.GetFieldNames(TargetTemplateName);
            // Import-all mode links every source column. A column with no matching field gets a
            // new TemplateFieldInfo built from the column's own name, type and key flags, so the
            // target can add it.
            if (importAllSourceColumnsCheckEdit.Checked == true)
            {
                //Create a link for each field in the source
                foreach (ELBETO.AsureID.ImportExportUtil.ColumnInfo col in srctablinfo.Columns)
                {
                    bool linkMade = false;
                    string colName = col.Name.Substring(3);
                    if (colName.ToUpper() != "RECORDID")
                    {

                        foreach (ELBETO.AsureID.ImportExportUtil.TemplateFieldInfo field in tmpltflds)
                        {
                            if (field.DBFieldName == colName)
                            {
                                lnkers.Add(new Linker(col, field));
                                linkMade = true;
                                break;
                            }
                        }
                        if (!linkMade)
                        {
                            lnkers.Add(new Linker(col, new TemplateFieldInfo(colName, col.SystemType, colName, col.IsPrimaryKey, col.IsUnique, col.DbType)));
                        }
                    }

                }
            }
            else
            {
                // Otherwise only template fields that have a matching column are linked, in
                // template field order. Only the first matching column is used, and fields with no
                // match are skipped.
                foreach (ELBETO.AsureID.ImportExportUtil.TemplateFieldInfo field in tmpltflds)
                {
                    foreach (ELBETO.AsureID.ImportExportUtil.ColumnInfo col in srctablinfo.Columns)
                    {
                        string colName = col.Name.Substring(3);
                        if (field.DBFieldName == colName && colName.ToUpper() != "RECORDID")
                        {
                            lnkers.Add(new Linker(col, field));
                            break;
                        }
                    }
                }
            }



            return lnkers;
        }

        /// <summary>
        /// Copies the values of the selected type's connection control into the connector. It must
        /// get a connector from getDataConnector made for the same selection, because the Oracle
        /// branch casts to OracleDBDataConnector.
        /// </summary>
        private void FillDataConnectionParmeters(ref DBDataConnector Connector)
        {
            if ((string)this.DBTypesListBox.SelectedItem == ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_ACCESS)
            {
                Connector.DataSourceName = this.msaccessConnection1.FileName;
                // An empty password box is replaced by a fixed default database password.
                Connector.Password = string.IsNullOrEmpty(this.msaccessConnection1.DatabasePassword) ? "<default-database-password>" : this.msaccessConnection1.DatabasePassword;
            }
            else if ((string)this.DBTypesListBox.SelectedItem == ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_SQL)
            {
                Connector.DataSourceName = this.mssqlConnection1.ServerName;
                Connector.DatabaseName = this.mssqlConnection1.InitialCatalog;
                Connector.Password = this.mssqlConnection1.Password;
                Connector.UserName = this.mssqlConnection1.UserName;
                Connector.UseIntegratedSecurity = this.mssqlConnection1.UseWindowsAuth;
            }
            else if ((string)this.DBTypesListBox.SelectedItem == ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_ORACLE)
            {
                Connector.DataSourceName = this.oracleConnection1.ServerName;
                Connector.DatabaseName = this.oracleConnection1.SID;
                Connector.DBPort = this.oracleConnection1.Port;
                Connector.UserName = this.oracleConnection1.UserName;
                Connector.Password = this.oracleConnection1.Password;
                ((OracleDBDataConnector)Connector).UseTnsName = this.oracleConnection1.UseTnsName;
                ((OracleDBDataConnector)Connector).TnsName = this.oracleConnection1.TnsName;

            }
        }

        /// <summary>
        /// Returns a new, unconfigured connector for the selected type, or null when the selection
        /// matches none; FillDataConnectionParmeters must be called next.
        /// </summary>
        private DBDataConnector getDataConnector()
        {
            if ((string)this.DBTypesListBox.SelectedItem == ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_ACCESS)
            {
                //MSAccess
                return new MSAccessDBDataConnector();
            }
            else if ((string)this.DBTypesListBox.SelectedItem == ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_SQL)
            {
                //MSSQL
                return new MSSQLDBDataConnector();

            }
            else if ((string)this.DBTypesListBox.SelectedItem == ELBETO.AsureID.FiveXImportWizard.Properties.Resources.DB_TYPE_ORACLE)
            {
                //Oracle

                return new OracleDBDataConnector();
            }
            return null;
        }

        /// <summary>
        /// Builds the destination connector from the global ConnectionParameters rather than from
        /// this form's controls. An unknown database type returns null. The Access case sets only
        /// the file and password.
        /// </summary>
        private DBDataConnector getTargetDataConnector()
        {
            DBDataConnector dbConnector;
            switch (ConnectionParameters.DBType)
            {
                case ConnectionParameters.DatabaseType.MSAccess:
                    dbConnector = new MSAccessDBDataConnector();
                    dbConnector.DataSourceName = ConnectionParameters.DataSource;
                    dbConnector.Password = ConnectionParameters.DatabasePassword;
                    break;
                case ConnectionParameters.DatabaseType.MSSQL:
                    dbConnector = new MSSQLDBDataConnector();
                    dbConnector.DataSourceName = ConnectionParameters.DataSource;
                    dbConnector.Password = ConnectionParameters.DatabasePassword;
                    dbConnector.DatabaseName = ConnectionParameters.DatabaseName;
                    dbConnector.UserName = ConnectionParameters.DatabaseUserID;
                    dbConnector.UseIntegratedSecurity = ConnectionParameters.UseIntegratedSecurity;
                    break;
                case ConnectionParameters.DatabaseType.Oracle:
                    dbConnector = new OracleDBDataConnector();
                    dbConnector.DataSourceName = ConnectionParameters.DataSource;
                    dbConnector.Password = ConnectionParameters.DatabasePassword;
                    dbConnector.DatabaseName = ConnectionParameters.DatabaseName;
                    dbConnector.UserName = ConnectionParameters.DatabaseUserID;
                    dbConnector.DBPort = ConnectionParameters.DataSourcePort;
                    ((OracleDBDataConnector)dbConnector).UseTnsName = ConnectionParameters.UseTnsName;
                    ((OracleDBDataConnector)dbConnector).TnsName = ConnectionParameters.TnsName;
                    break;
                default:
                    return null;
            }
            return dbConnector;
        }

        #endregion

    }
}
