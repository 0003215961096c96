/*
 * Runs a step-by-step import that reads rows from a chosen source (Access, CSV, SQL Server,
 * Oracle, ODBC, Excel or a student photo CD folder) and writes them into the table behind a chosen
 * template. The text of the item selected in listboxDataSources is the shared state behind every
 * routing decision. DataImportWizard_SelectedPageChanging redirects Next and Back to the pages
 * that source needs, DataImportWizard_SelectedPageChanged loads each page's data as it appears,
 * and getDataConnector with FillDataConnectionParmeters builds and configures the matching source
 * connector. Field mappings live in the Links list: they are built by name on the field links page
 * and edited with the add, remove, unique and file import buttons. bgImporterTask snapshots Links,
 * reads a DataTable from the source connector and passes it to a target connector built from
 * ConnectionParameters, while connector messages are marshalled back to the status list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Sql;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraWizard;
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Common.Controls.WizardControls;
using ELBETO.AsureID.ImportExportUtil;
using ELBETO.AsureID.ImportExportUtil.DBDataConnectors;

namespace ELBETO.AsureID.DataImportWizard
{
    
    /// <summary>
    /// Fixed dialog that hosts the DataImportWizard control. Which page follows which is decided
    /// mostly by the page changing handler, and the order in the Pages list is used only where that
    /// handler leaves the target unchanged.
    /// </summary>
    public class XtraImportWizForm : XtraForm
    {
        // Constants
        // Default skin name.
        private const string DEFAULT_SKIN_NAME = "Blue";
        // Default language code.
        private const string DEFAULT_LANG_CODE = "en-US";
        // Student CDa data directory
        private const string STUDENTPHOTOCD_DATADIR = "datamac";
        // Student CD data file
        private const string STUDENTPHOTOCD_DATAFILE = "xrefpict.txt";
        // Student CD photo directory
        private const string STUDENTPHOTOCD_IMAGEDIR = "pctfilec";

        // Globals
        public bool LaunchedFromDataEntry { get; set; }
        // The CultureInfo.
        private System.Globalization.CultureInfo CurrentCultureInfo = null;
        // The fields.
        private List<string> fields;
        // The frm task dialog.
        private TaskDialog frmTaskDialog;
        // The server list.
        private ArrayList serverList;
        // Set to true once the SQL server search has completed
        private bool SQLServerListRetrieved;
        // The Links.
        private BindingList<Linker> Links;
        // Name of the m_template.
        private string _TemplateName;
        /// <summary>
        /// A caller can set this before the form is shown. When it is already set, forward moves
        /// from the CSV, student CD and table selection pages skip the template page. A visit to
        /// the template page overwrites it with the combo box choice.
        /// </summary>
        public string TemplateName
        {
          get { return _TemplateName; }
          set { _TemplateName = value; }
        }
        /// <summary>
        /// Set from the chkAllRecords check box by chkAllRecords_CheckedChanged.
        /// </summary>
        public bool LogAllActivity { get; set; }
        
        /// <summary>
        /// Attached when the wait dialog for the SQL Server search is created. The dialog closes
        /// either because the user closes it or because bgSQLServerSearcher_RunWorkerCompleted
        /// closes it, and in both cases this requests cancellation of the search worker.
        /// </summary>
        private void frmTaskDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
          // Cancel the SQL Server search if the task dialog is closed early
          this.bgSQLServerSearcher.CancelAsync();
        }
        
        /// <summary>
        /// The order inside the constructor matters. The machine culture is read first, the thread
        /// culture is replaced next, the designer controls are built after that, and only then are
        /// the images and the delimiter assigned to those controls.
        /// </summary>
        public XtraImportWizForm()
        {
          // This is captured before the thread culture is replaced below, so the CSV delimiter
          // chosen at the end of the constructor follows the machine's own list separator and not
          // the configured language.
          System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
          String newLanguageCode = ELBETO.AsureID.AppData.DA.Config.GetStringValue("LanguageCode");
          // An empty or missing "LanguageCode" setting falls back to en-US.
          // CultureInfo.GetCultureInfo throws for a name it does not recognise, and the
          // constructor does not catch that.
          System.Threading.Thread.CurrentThread.CurrentCulture = String.IsNullOrEmpty(newLanguageCode) ? System.Globalization.CultureInfo.GetCultureInfo(DEFAULT_LANG_CODE) : System.Globalization.CultureInfo.GetCultureInfo(newLanguageCode);
          // The UI culture decides which language the resource strings load in. That includes the
          // ImportType names that are later compared with the selected source, so both culture
          // settings must be in place before the list is filled in XtraImportWizForm_Load.
          System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
          
          // InitializeComponent creates DataImportWizard and textFileConnection1, so the
          // assignments that follow depend on it running first.
          this.InitializeComponent();

          // Init the Links
          Links = new BindingList<Linker>();
          
          // Set the wizard image to the image override file if it exists.
          Image wizardImage = Global.GetOverrideImage(ImageOverrideType.WizardImage);
          // A null result means no override image exists, and the designer's side bar image stays
          // in place.
          if (wizardImage != null)
          {
            DataImportWizard.Image = wizardImage;
          }
          
          // Set the wizard header image to the image override file if it exists.
          Image headerImage = Global.GetOverrideImage(ImageOverrideType.WizardHeaderImage);
          // Else use DataEntry default icon
          if (headerImage != null)
          {
            DataImportWizard.HeaderImage = headerImage;
          }
          else
          {
            // With no header override, the header image comes from Global.getWizardHeaderIcon and
            // replaces the icon set by the designer. After that, the CSV delimiter is set from the
            // captured culture: the first character of its list separator, or, when the separator
            // is empty, ',' when "en-US" starts with the culture name and '~' otherwise. For
            // example, culture "en" gives ',' and culture "de-DE" gives '~'.
            DataImportWizard.HeaderImage = (Image)Global.getWizardHeaderIcon();
          }

          // Set the field delimiter for importing csv files to the default delimiter for the client machine
          if (!String.IsNullOrEmpty(culture.TextInfo.ListSeparator))
            this.textFileConnection1.TextFileDelimiter = culture.TextInfo.ListSeparator[0];
          else
            this.textFileConnection1.TextFileDelimiter = DEFAULT_LANG_CODE.StartsWith(culture.Name) ? ',' : '~';
        }

        /// <summary>
        /// Runs once when the form loads, before any page change. It fixes the culture used by the
        /// workers, applies the skin and fills the list of import sources.
        /// </summary>
        private void XtraImportWizForm_Load(object sender, EventArgs e)
        {
          // Both background workers copy this culture onto their own threads, so messages and
          // resource lookups made there match the UI language.
          this.CurrentCultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
          
          // Before doing anything else, open the database connection.
          string skinName = string.Empty;
          // Opening the database and reading the skin are best effort. Any exception is swallowed,
          // and the finally block still applies a skin: the stored name, or "Blue" when none was
          // read.
          try
          {
            // Read the skin setting and restore its value to the current user preferences.
            Database.Open();
            skinName = Config.GetStringValue("SkinName");
          }
          catch {}
          finally
          {
            // The skin is applied through the shared UserLookAndFeel.Default, so it affects every
            // DevExpress control that uses the default look and feel.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName = (string.IsNullOrEmpty(skinName) == true) ? DEFAULT_SKIN_NAME : skinName;
          }

          // Get the license level of the product
          LicenseTracker.Instance.Initialize();
          // Import sources are not offered at this license level outside of trial mode
          if (LicenseTracker.Instance.LicenseLevel != AsureIDLicenseLevel.DataManager || LicenseTracker.Instance.TrialMode)
          {
            // Each entry is a localized resource string, and the rest of the form identifies the
            // source by comparing SelectedItem with these same strings. A new source therefore
            // needs matching branches in DataImportWizard_SelectedPageChanging,
            // FillDataConnectionParmeters and getDataConnector.
            this.listboxDataSources.Items.Add(ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeAccess);
            this.listboxDataSources.Items.Add(ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeCSV);
            this.listboxDataSources.Items.Add(ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeSQL);
            this.listboxDataSources.Items.Add(ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeOracle);
            this.listboxDataSources.Items.Add(ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeODBC);
            this.listboxDataSources.Items.Add(ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeXLS);
            // The Sasi entry is offered only when the license reports a Sasi license. It leads to
            // the student photo CD pages.
            if (LicenseTracker.Instance.SasiLicense)
              this.listboxDataSources.Items.Add(ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeSasi);
          }
          else
          {
            // At the restricted license level outside trial mode, the list holds this single entry
            // and is disabled. getDataConnector returns null for it, and Next from the source page
            // goes straight to the completion page.
            this.listboxDataSources.Items.Add(ELBETO.AsureID.DataImportWizard.Properties.Resources.FeatureNotAvailable);
            // The disabled list is still drawn with a highlighted selection by
            // listboxDataSources_DrawItem.
            this.listboxDataSources.Enabled = false;
          }

          // Select the first entry
          this.listboxDataSources.SelectedIndex = 0;
        }

        /// <summary>
        /// Fires after a page becomes current. Each branch loads the data that page needs from the
        /// current source selection and template, and sets AllowNext or button states to match what
        /// was found.
        /// </summary>
        private void DataImportWizard_SelectedPageChanged(object sender, WizardPageChangedEventArgs e)
        {
          // The fields list is replaced with a new, empty list on every page change.
          this.fields = new List<string>();
          // The template page always rebuilds its combo box from TemplateInfo. Any exception in
          // this block shows ErrorNoTemplatesFound and closes the form with a Cancel result;
          // setting SelectedIndex to 0 on an empty template list is one such case.
          if (e.Page == pageChooseTemplate)
          {
            this.TemplateSelectionComboBox.Properties.Items.Clear();
            try
            {
              foreach (string templateName in GetTemplateNames())
              {
                this.TemplateSelectionComboBox.Properties.Items.Add(templateName);
              }
              // The first template is selected by default, and it is replaced below if a template
              // matches the import file's name.
              this.TemplateSelectionComboBox.SelectedIndex = 0;

              // Pre-select the name of the file being imported
              bool csvFile = this.listboxDataSources.SelectedItem.ToString() == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeCSV;
              bool accessFile = this.listboxDataSources.SelectedItem.ToString() == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeAccess;
              if (csvFile || accessFile)
              {
                // For CSV the name comes from the text file control, and for Access from the
                // Access control. Both are full paths at this point.
                string filename = csvFile ? this.textFileConnection1.FileName : this.msaccessConnection1.FileName;
                // strip off the path
                int LastBackslashLocation = filename.LastIndexOf(Path.DirectorySeparatorChar);
                // Only the part after the last directory separator is kept. For example, a path
                // ending in "\Students.csv" gives "Students.csv". A name with no separator is kept
                // whole.
                string StrippedFilename = LastBackslashLocation >= 0 ? filename.Substring(LastBackslashLocation + 1) : filename;
                // Strip off extension
                if (!String.IsNullOrEmpty(StrippedFilename))
                {
                  string tempFilename = StrippedFilename.ToUpper();
                  // The extension is compared after upper-casing, and exactly four characters are
                  // removed, so ".CSV" and ".MDB" in any case are stripped. "Students.csv" becomes
                  // "Students", while a name ending in ".accdb" is left unchanged.
                  if (tempFilename.EndsWith(".CSV") || tempFilename.EndsWith(".MDB"))
                    StrippedFilename = StrippedFilename.Substring(0, StrippedFilename.Length-4);
                }
                
                // Select it
                if (this.TemplateSelectionComboBox.Properties.Items.Contains(StrippedFilename))
                  this.TemplateSelectionComboBox.SelectedItem = StrippedFilename;
              }
            }
            catch (Exception)
            {
              XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorNoTemplatesFound, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
              this.DialogResult = DialogResult.Cancel;
              this.Close();
            }
          }
          else if (e.Page == pageSQLConnection)
          {
            // The server search runs at most once per form. IsBusy stops a second start while one
            // is running. The flag becomes true only after a completion without error, so a failed
            // search runs again on the next visit.
            if (!this.SQLServerListRetrieved && !this.bgSQLServerSearcher.IsBusy)
            {
              this.Cursor = Cursors.WaitCursor;
              // The worker is started before the modal dialog is shown, so the search runs while
              // the dialog blocks this handler. bgSQLServerSearcher_RunWorkerCompleted closes the
              // dialog when the search ends.
              bgSQLServerSearcher.RunWorkerAsync();
              frmTaskDialog = new TaskDialog(true);
              frmTaskDialog.FormClosed += new FormClosedEventHandler(frmTaskDialog_FormClosed);
              frmTaskDialog.ShowDialog();
              // This line is reached only after ShowDialog returns, that is, once the wait dialog
              // has closed.
              this.Cursor = Cursors.Default;
            }
          }
          else if (e.Page == pageODBCConnection)
          {
            try
            {
              // An empty DSN is taken to mean there are no ODBC data sources. Next stays disabled
              // on this page, and an exception while reading the DSN gets the same treatment.
              if (this.odbcConnection1.DSN == string.Empty)
              {
                XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorNoODBCSources, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.pageODBCConnection.AllowNext = false;
              }
            }
            catch (Exception)
            {
              XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorNoODBCSources, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
              this.pageODBCConnection.AllowNext = false;
            }
          }
          else if (e.Page == pageSelectTable)
          {
            // Have to read the template fields (not import columns) because some
            // connectors like the Sasi connector have pseudo columns which tell
            // it how to treat the physical data.
            DBDataConnector Connector = getDataConnector();
            // A fresh connector is built for the current source. No table has been chosen yet, so
            // for the database sources TableName is left empty when FillDataConnectionParmeters
            // runs here.
            FillDataConnectionParmeters(ref Connector);
            List<string> TableNames = new List<string>();
            try
            {
              // If reading the table names fails, the error is shown, TableNames stays empty, and
              // the check below disables Next.
              TableNames = Connector.GetTableNames();
            }
            catch (Exception ex)
            {
              XtraMessageBox.Show(ex.Message, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            if (TableNames.Count > 0)
            {
              // The designer sorts listBoxTables in ascending order, so the displayed order can
              // differ from the order the connector returned.
              this.listBoxTables.DataSource = TableNames;
              this.pageSelectTable.AllowNext = true;
            }
            else
              this.pageSelectTable.AllowNext = false;
          }
          else if (e.Page == pageStudentCD)
          {
            // Splits the template fields for the student CD control. Fields whose DbType is Binary
            // become the image column choices, and all others become the data column choices.
            List<string> dataTemplateFields = new List<string>();
            List<string> imageTemplateFields = new List<string>();
            // All fields are considered.
            foreach (TemplateFieldInfo fieldName in GetFieldNames(this._TemplateName, false))
            {
              if (fieldName.DBDataType != DbType.Binary)
                dataTemplateFields.Add(fieldName.ObjectName);
              else
                imageTemplateFields.Add(fieldName.ObjectName);
            }
            // The control offers these lists so the user can pick PhotoColumn and IDColumn.
            // SetupPhotoCDLinks later matches template fields against those choices by ObjectName.
            this.studentPhotoCD1.ImageColumns = imageTemplateFields;
            this.studentPhotoCD1.DataColumns = dataTemplateFields;
          }
          else if (e.Page == pageFieldLinks)
          {
            try
            {
              // Both lists are read fresh on every visit: the template fields from TemplateInfo,
              // and the source columns through a newly built connector for the current source and
              // table.
              List<TemplateFieldInfo> templateFields = this.GetFieldNames(this._TemplateName, false);
              List<ColumnInfo> importColumnsFields = GetImportSourceColumns();
              // Each DataSource is cleared before the new list is assigned, so the list boxes drop
              // their old binding before showing the new data.
              this.listboxTemplateFields.DataSource = null;
              this.listboxImportFields.DataSource = null;
              this.listboxTemplateFields.DataSource = templateFields;
              this.listboxImportFields.DataSource = importColumnsFields;
              
              // Init the links based on matching name
              if (this.Links.Count == 0)
              {
                // Automatic links are built only while Links is empty. That is the case on the
                // first visit, or after the CSV, Access or table selection pages cleared it. Each
                // template field is linked to the first source column whose name matches it
                // ignoring case; for example, template field "LASTNAME" links to source column
                // "LastName", and later matches for the same field are skipped by the break.
                foreach (TemplateFieldInfo templateField in templateFields)
                {
                  foreach (ColumnInfo sourceField in importColumnsFields)
                  {
                    if (templateField.DBFieldName.ToUpper() == sourceField.Name.ToUpper())
                    {
                      this.Links.Add(new Linker(sourceField, templateField));
                      // The biometric flag is copied from the template field onto the link that
                      // was just added, which is the last item in Links.
                      this.Links[Links.Count - 1].IsBiometricData = templateField.isBiometricData;
                      break;
                    }
                  }
                }
              }
 
              // The links list box is rebound so that the new or existing links are shown.
              bindLinksData();
              
              // All link editing buttons and Next are enabled only when both lists loaded without
              // an exception.
              pageFieldLinks.AllowNext = true;
              btnAddLink.Enabled = true;
              btnRemoveLink.Enabled = true;
              btnFileImport.Enabled = true;
              btnMarkUnique.Enabled = true;
            }
            catch (Exception ex)
            {
              // If either list fails to load, the message is shown, and the page blocks Next and
              // every link editing button until a later visit succeeds.
              XtraMessageBox.Show(ex.Message, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
              pageFieldLinks.AllowNext = false;
              btnAddLink.Enabled = false;
              btnRemoveLink.Enabled = false;
              btnFileImport.Enabled = false;
              btnMarkUnique.Enabled = false;
            }
          }
          else if (e.Page == pageImportOptions)
          {
          }
        }

        /// <summary>
        /// Fires before a page change. Setting e.Page sends the wizard to a different page, and
        /// setting e.Cancel keeps the user on the current one. Any case not handled here falls
        /// through to the neighbouring page in the Pages list order.
        /// </summary>
        private void DataImportWizard_SelectedPageChanging(object sender, WizardPageChangingEventArgs e)
        {
          // Forward moves branch on the page being left (e.PrevPage). Each source page validates
          // its input before choosing where to go next.
          if (e.Direction == Direction.Forward)
          {
            // Choose Import Source page
            if (e.PrevPage == pageChooseImportSource)
            {
              // Maps each source entry to its first page. Sasi goes to the template page first,
              // because the student CD page needs the template's fields. An unrecognised entry,
              // such as the FeatureNotAvailable text, leads to the completion page.
              if (this.listboxDataSources.SelectedItem.ToString() == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeCSV)
                e.Page = pageImportCSV;
              else if (this.listboxDataSources.SelectedItem.ToString() == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeAccess)
                e.Page = pageAccessConnection;
              else if (this.listboxDataSources.SelectedItem.ToString() == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeSQL)
                e.Page = pageSQLConnection;
              else if (this.listboxDataSources.SelectedItem.ToString() == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeODBC)
                e.Page = pageODBCConnection;
              else if (this.listboxDataSources.SelectedItem.ToString() == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeOracle)
                e.Page = pageOracleConnection;
              else if (this.listboxDataSources.SelectedItem.ToString() == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeSasi)
                e.Page = pageChooseTemplate;
              else if (this.listboxDataSources.SelectedItem.ToString() == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeXLS)
                e.Page = pageImportExcel;
              else
                e.Page = completionWizardPage1;
            }
            // File Connection Pages
            // CSV Import
            else if (e.PrevPage == pageImportCSV)
            {
              // CSV needs a file name that exists on disk. Otherwise a warning is shown and the
              // move is cancelled.
              if (string.IsNullOrEmpty(this.textFileConnection1.FileName))
              {
                XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorSelectAnImportSource, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
              }
              else if (!File.Exists(this.textFileConnection1.FileName))
              {
                XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorUnableToFindFile, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
              }
              else
              {
                // A different file can have different columns, so the old links are dropped and
                // rebuilt by name on the field links page.
                if (this.Links.Count > 0)
                {
                  this.Links.Clear();
                }

                // CSV skips table selection, because the file itself acts as the table.
                if (String.IsNullOrEmpty(_TemplateName))
                  e.Page = pageChooseTemplate;
                else
                  e.Page = pageFieldLinks;
              }
            }
            // Excel Import
            else if (e.PrevPage == pageImportExcel)
            {
              // Excel needs a file name before moving on. The worksheet is then picked on the
              // table selection page.
              if (string.IsNullOrEmpty(this.excelFileConnection1.FileName))
              {
                XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorSelectAnImportSource, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
              }
              else
                e.Page = pageSelectTable;
            }
            // Student CD Import
            else if (e.PrevPage == pageStudentCD)
            {
              // The student CD folder must be set and must exist before the user can go on.
              if (string.IsNullOrEmpty(this.studentPhotoCD1.FolderName))
              {
                XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorSelectAnImportSource, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
              }
              else if (!Directory.Exists(this.studentPhotoCD1.FolderName))
              {
                XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorUnableToFindFile, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
              }
              else
              {
                // With a template already chosen, the student CD flow goes straight to the
                // importing page. It skips field links and import options, because
                // bgImporterTask_DoWork builds the Sasi links itself and forces update-only
                // writes.
                if (String.IsNullOrEmpty(_TemplateName))
                  e.Page = pageChooseTemplate;
                else
                  e.Page = pageImporting;
              }
            }
            // External Data Connection Pages
            else if (e.PrevPage == pageSQLConnection || e.PrevPage == pageODBCConnection || e.PrevPage == pageOracleConnection)
              e.Page = pageSelectTable;
            // MS Access Connection Import
            else if (e.PrevPage == pageAccessConnection)
            {
              // Access needs an existing database file, checked the same way as the CSV file.
              if (string.IsNullOrEmpty(this.msaccessConnection1.FileName))
              {
                XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorSelectAnImportSource, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
              }
              else if (!File.Exists(this.msaccessConnection1.FileName))
              {
                XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorUnableToFindFile, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                e.Cancel = true;
              }
              else
              {
                // Links are cleared because another database can have different columns. The table
                // is picked next.
                if (this.Links.Count > 0)
                {
                  this.Links.Clear();
                }
                
                // Access goes to table selection to choose a table inside the database file.
                e.Page = pageSelectTable;
              }
            }
            else if (e.PrevPage == pageSelectTable)
            {
              // The source or table may have changed, so old links are dropped. They are rebuilt
              // by name on the field links page.
              this.Links.Clear();

              // Leaving table selection always clears Links, so the field links page rebuilds
              // name-matched links for the newly chosen table.
              if (String.IsNullOrEmpty(_TemplateName))
                e.Page = pageChooseTemplate;
              else
                e.Page = pageFieldLinks;
            }
            else if (e.PrevPage == pageChooseTemplate)
            {
              // The chosen template is stored here. It is used by the template-dependent steps
              // that follow, and by the skips made on later forward moves.
              _TemplateName = TemplateSelectionComboBox.SelectedItem.ToString();

              // Only Sasi is redirected, to the student CD page. Other sources continue to
              // pageFieldLinks, the next page in the Pages list.
              if (this.listboxDataSources.SelectedItem.ToString() == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeSasi)
                e.Page = pageStudentCD;
              
              // else let the page change to the next page occur like usual
            }
          }
          else
          {
            // Backward moves. From any connection page, Back returns directly to the source list
            // instead of to the neighbouring connection page in the list order.
            if (e.PrevPage == pageAccessConnection || (e.PrevPage == pageSQLConnection) || (e.PrevPage == pageImportCSV) || (e.PrevPage == pageODBCConnection) || (e.PrevPage == pageOracleConnection) || (e.PrevPage == pageImportExcel) || (e.PrevPage == pageStudentCD))
              e.Page = pageChooseImportSource;
            else if (e.PrevPage == pageSelectTable)
            {
              // Back from table selection returns to the connection page of the current source.
              // CSV and Sasi have no branch here because their forward moves never reach table
              // selection.
              if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeAccess)
                e.Page = pageAccessConnection;
              else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeSQL)
                e.Page = pageSQLConnection;
              else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeODBC)
                e.Page = pageODBCConnection;
              else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeOracle)
                e.Page = pageOracleConnection;
              else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeXLS)
                e.Page = pageImportExcel;
            }
            else if (e.PrevPage == pageFieldLinks)
            {
              // Back from field links is redirected only when the form was opened with
              // LaunchedFromDataEntry set: Access, SQL and ODBC return to table selection, while
              // CSV, Excel and Sasi return to their own pages. Otherwise the list order leads back
              // to pageChooseTemplate.
              if (LaunchedFromDataEntry)
              {
                if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeAccess)
                  e.Page = pageSelectTable;
                else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeSQL)
                  e.Page = pageSelectTable;
                else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeODBC)
                  e.Page = pageSelectTable;
                else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeCSV)
                  e.Page = pageImportCSV;
                else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeXLS)
                  e.Page = pageImportExcel;
                else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeSasi)
                  e.Page = pageStudentCD;
              }
                // else let the page change to the prev page occur like usual
            }
            // Move back to the Choose Template page, regardless of the source connection we were using.
            else if (e.PrevPage == pageChooseTemplate)
            {
              // Except for a CSV, since we'd want to then to file selection.
              if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeCSV)
                e.Page = pageImportCSV;
              else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeSasi)
                e.Page = pageChooseImportSource;
              else
                e.Page = pageSelectTable;
            }
            else if (e.PrevPage == pageImporting)
            {
              // Use to be allowed to go back to the links page, but since we are now including
              // proper column mapping for the student photo files, we don't need the
              // additional page.
              if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeSasi)
                e.Page = pageStudentCD;
            }
          }
        }

        /// <summary>
        /// Cancel closes the form without setting DialogResult. The wizard's built-in Cancel button
        /// is turned off in the designer.
        /// </summary>
        private void DataImportWizard_CancelClick(object sender, CancelEventArgs e)
        {
          this.Close();
        }

        /// <summary>
        /// Creates a link that fills the selected binary template field from image files instead of
        /// from a source column. The selected template field must have the data type byte[].
        /// </summary>
        private void btnFileImport_Click(object sender, EventArgs e)
        {
          // Ensure that the user has selected a image field first
          if (((TemplateFieldInfo)this.listboxTemplateFields.SelectedItem).dataType.FullName != "System.Byte[]")
          {
            XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorSelectPhotoTypeField, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
          else
          {
            // The dialog is given the current source columns so the user can pick the column that
            // holds the file names. The using block disposes it when this handler ends.
            using(xtraFileImportForm dialog = new xtraFileImportForm(this.GetImportSourceColumns()))
            {
            // The selected import column is passed to the dialog as the file name column only when
            // the selected index is above 0.
            if (this.listboxImportFields.SelectedIndex > 0)
              dialog.FileNameColumn = this.listboxImportFields.SelectedItem.ToString();

            if (dialog.ShowDialog() == DialogResult.OK)
            {
              // A file import link stores where the image files are found (name column, root path,
              // whether names are actual file names, and image type) rather than a source column.
              Linker linker = new Linker();
              linker.TargetColumn = (TemplateFieldInfo)this.listboxTemplateFields.SelectedItem;
              linker.FileImportColumnForName = dialog.FileNameColumn;
              linker.FileImportPath = dialog.RootPath;
              linker.ColumnContainsActualNames = dialog.ColContainsActualNames;
              linker.FileImportExtension = dialog.ImgFormat;
              TemplateInfo thisTemplate = new TemplateInfo(this.TemplateName);
              // The image format for the target column is looked up on the template by the
              // selected field's display text.
              linker.ImageColumnFormat = thisTemplate.GetColumnImageFormat(this.listboxTemplateFields.SelectedItem.ToString());

              // Links is recreated here if it is null, so that a link can always be added.
              if (this.Links == null)
              {
                this.Links = new BindingList<Linker>();
              }

              // The new link is added and the list box is rebound so it shows right away.
              this.Links.Add(linker);

              bindLinksData();
              }
            }
          }
        }

        /// <summary>
        /// Checks the links before the import starts. On any failure the user stays on the page
        /// with navigation still enabled.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
          bool fileimportexists = false;
          bool uniqueexists = false;
          // One pass over Links records whether any link is unique and whether any link is a file
          // import.
          foreach (Linker TestLink in Links)
          {
            if(!uniqueexists && TestLink.IsUnique)
            {
              uniqueexists = true;
            }
            if (!fileimportexists && TestLink.IsFileImport)
            {
              fileimportexists = true;
            }
          }

          // Every field that TemplateInfo.GetTemplateFieldInfo reports as unique must be the
          // target of some link. The first unmapped unique field stops the import, and its name
          // appears in the message.
          foreach (TemplateFieldInfo TargetField in TemplateInfo.GetTemplateFieldInfo())
          {
            // Check to make sure we're not missing a unique field since that can
            // result in lost images
            bool unique_found = false;
            if (TargetField.isUnique)
            {
              foreach (Linker l in Links)
              {
                if (l.TargetColumn.ObjectName == TargetField.ObjectName)
                {
                  unique_found = true;
                  break;
                }
              }
              if (!unique_found)
              {
                XtraMessageBox.Show(String.Format(ELBETO.AsureID.DataImportWizard.Properties.Resources.UnmappedFieldErrorMessage, TargetField.ObjectName), ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
              }
            }
          }
          
          // File import links need a unique link as well. For example, a photo link together with
          // no unique link is rejected with ErrorFileImport.
          if (fileimportexists && !uniqueexists)
          {
            XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorFileImport, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
          }
          
          // Navigation and the Import button are locked while bgImporterTask runs.
          // bgImporterTask_RunWorkerCompleted unlocks them, whether the import succeeded or
          // failed.
          this.Cursor = Cursors.WaitCursor;
          this.btnImport.Enabled = false;
          this.pageImporting.AllowBack = false;
          this.pageImporting.AllowNext = false;
          this.pageImporting.AllowCancel = false;
          bgImporterTask.RunWorkerAsync();
        }

        /// <summary>
        /// Links the selected template field to the selected import column. Nothing happens unless
        /// an item is selected in both lists.
        /// </summary>
        private void btnAddLink_Click(object sender, EventArgs e)
        {
          if (this.listboxTemplateFields.SelectedIndex >= 0 && this.listboxImportFields.SelectedIndex >= 0)
          {
            if (this.Links == null)
            {
              this.Links = new BindingList<Linker>();
            }

            ColumnInfo sourceField = (ColumnInfo)this.listboxImportFields.SelectedItem;
            TemplateFieldInfo targetField = (TemplateFieldInfo)this.listboxTemplateFields.SelectedItem;
            // If the source and target data types differ, the user is asked to confirm. Answering
            // No adds nothing.
            if (sourceField.SystemType != targetField.dataType)
            {
              DialogResult result = XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.WarningDataTypeMismatch, ELBETO.AsureID.DataImportWizard.Properties.Resources.Warning, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
              if (result == DialogResult.No)
                return;
            }
            
            // The new link is compared with each existing link using ==. A match shows
            // ErrorLinkAlreadyExists, and the new link is not added.
            Linker newLink = new Linker(sourceField, targetField);
            bool foundMatch = false;

            if (this.Links.Count > 0)
            {
              for (int i = 0; i < this.Links.Count; i++)
              {
                if (this.Links[i] == newLink)
                {
                  XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorLinkAlreadyExists, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                  foundMatch = true;
                  break;
                }
                else
                {
                  this.bindLinksData();
                }
              }

              if (!foundMatch)
              {
                this.Links.Add(newLink);
              }
            }
            else
            {
              // When Links is empty, no comparison is needed, so the link is added and the list is
              // rebound at once.
              this.Links.Add(newLink);
              this.bindLinksData();
            }
          }
        }

        /// <summary>
        /// Removes the selected link. The BindingList removal updates the bound list box directly,
        /// so no rebinding is done here.
        /// </summary>
        private void btnRemoveLink_Click(object sender, EventArgs e)
        {
          if (this.Links == null)
          {
            return;
          }

          if (this.listboxFieldLinks.SelectedItems.Count == 0)
          {
            XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorSelectALinktoRemove, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
          }

          // Only the single SelectedItem is removed, even when more than one item is selected.
          this.Links.Remove((Linker)this.listboxFieldLinks.SelectedItem);
        }

        /// <summary>
        /// Turns the unique flag of the selected link on or off. Links keeps at most one unique
        /// link.
        /// </summary>
        private void btnMarkUnique_Click(object sender, EventArgs e)
        {
          if (this.Links == null)
          {
            return;
          }

          if (this.listboxFieldLinks.SelectedItems.Count == 0)
          {
            XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorSelectALinkToMarkUnique, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
          }

          Linker SelectedLinker = (Linker)this.listboxFieldLinks.SelectedItem;
          // A link that is already unique is simply turned off.
          if (SelectedLinker.IsUnique)
          {
            SelectedLinker.IsUnique = false;
            bindLinksData();
          }
          else
          {
            // If another link is already unique, ContainsUnique returns its index. Answering Yes
            // clears that flag, and answering No leaves both links unchanged.
            int index = ContainsUnique(ref this.Links);
            if (index != -1)
            {
              if (XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorUniqueColumnAlreadyExists, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
              {
                this.Links[index].IsUnique = false;
              }
              else
              {
                return;
              }
            }

            // A file import link cannot be the unique link, so marking it is refused with a
            // warning.
            if (SelectedLinker.IsFileImport)
            {
              XtraMessageBox.Show(ELBETO.AsureID.DataImportWizard.Properties.Resources.ErrorCannotMarkFileImportUnique, ELBETO.AsureID.DataImportWizard.Properties.Resources.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
              return;
            }
            else
            {
              SelectedLinker.IsUnique = true;
              bindLinksData();
            }
          }
        }

        /// <summary>
        /// Runs on the worker thread. It applies the culture captured in XtraImportWizForm_Load and
        /// stores the result in serverList for the completion handler.
        /// </summary>
        private void bgSQLServerSearcher_DoWork(object sender, DoWorkEventArgs e)
        {
          Thread.CurrentThread.CurrentCulture = this.CurrentCultureInfo;
          Thread.CurrentThread.CurrentUICulture = this.CurrentCultureInfo;
          // The result is stored in a field instead of e.Result, and the completion handler reads
          // it from there.
          this.serverList = this.GetSQLServerList();
        }

        /// <summary>
        /// Runs on the UI thread when the search ends. Closing the wait dialog here also raises
        /// frmTaskDialog_FormClosed.
        /// </summary>
        private void bgSQLServerSearcher_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
          frmTaskDialog.Close();
          // If the search threw an exception, no servers are added and SQLServerListRetrieved
          // stays false.
          if (e.Error != null)
            return;
          foreach (string server in serverList)
          {
            // Each "server\instance" entry is added to the SQL connection control's server
            // choices.
            this.mssqlConnection1.AddServerName(server);
          }
          SQLServerListRetrieved = true;
        }

        /// <summary>
        /// Connectors raise this event from the import worker thread. When InvokeRequired is true,
        /// the call is repeated on the UI thread through Invoke, and the current call returns.
        /// </summary>
        private void Import_ImporterEvent(ImportExportEventArgs e)
        {
          if (this.listboxStatus.InvokeRequired)
          {
            this.listboxStatus.Invoke(new ImportExportEventHandler(Import_ImporterEvent), e);
            return;
          }

          // Each message becomes one line in the status list, and btnSaveLog_Click later writes
          // those lines to a file.
          this.listboxStatus.Items.Add(e.Message);

          try
          {
            // Scrolls so the newest line stays in view. For example, with Height 200 and
            // ItemHeight 20 the list shows 10 rows, so with 25 items TopIndex becomes 15. Any
            // exception from this calculation, such as a division by zero when ItemHeight is 0, is
            // swallowed.
            int scrollToIndex = this.listboxStatus.Height / this.listboxStatus.ItemHeight;
            this.listboxStatus.TopIndex = this.listboxStatus.Items.Count - scrollToIndex;
          }
          catch
          {
          }
        }

        /// <summary>
        /// Runs the import on the worker thread. Source rows are read in full first and then
        /// written to the template's table, and the options below decide whether rows are inserted,
        /// updated or both.
        /// </summary>
        private void bgImporterTask_DoWork(object sender, DoWorkEventArgs e)
        {
          // The Sasi flow never shows the field links page, so its links are built here when none
          // exist yet.
          if ( (string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeSasi
                && this.Links != null && this.Links.Count == 0 )
          {
            this.SetupPhotoCDLinks();
          }

          // Only the UI culture is copied to this thread, for the connectors' localized messages.
          Thread.CurrentThread.CurrentUICulture = this.CurrentCultureInfo;
          // The connectors are given an array copy of Links, so they work from the links as they
          // were when the import started.
          Linker[] linkarray = new Linker[this.Links.Count];
          this.Links.CopyTo(linkarray, 0);
          
          // The source connector is built and filled the same way as on the earlier pages, so it
          // reads the same file or table the user picked.
          DBDataConnector sourceConnection = getDataConnector();
          FillDataConnectionParmeters(ref sourceConnection);
          sourceConnection.ImportExportEvent += new ImportExportEventHandler(Import_ImporterEvent);
          sourceConnection.LinkArray = linkarray;
          // All source rows are read into one DataTable before the target connector is created or
          // writes anything.
          DataTable dt = sourceConnection.ReadData();

          DBDataConnector targetconnector = getTargetDataConnector();
          targetconnector.ImportExportEvent += new ImportExportEventHandler(Import_ImporterEvent);
          // The target table name comes from the chosen template through TemplateInfo.
          targetconnector.TableName = TemplateInfo.GetTemplateTableName(this.TemplateName);
          targetconnector.LinkArray = linkarray;
          
          // Sasi always runs update-only, whatever the option buttons show.
          if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeSasi)
          {
            targetconnector.PerformInserts = false;
            targetconnector.PerformUpdates = true;
          }
          else
          {
            // When none of these four options is checked, the target connector keeps its own
            // PerformInserts and PerformUpdates values.
            if (this.checkEditUpdateAndImport.Checked)
            {
              targetconnector.PerformUpdates = true;
              targetconnector.PerformInserts = true;
            }
            else if (this.checkEditUpdateExistingOnly.Checked)
            {
              // Update existing only turns off inserts.
              targetconnector.PerformInserts = false;
              targetconnector.PerformUpdates = true;
            }
            else if (this.checkEditInsertNewRecords.Checked)
            {
              // Insert new records turns off updates.
              targetconnector.PerformUpdates = false;
              targetconnector.PerformInserts = true;
            }
            else if (this.checkEditImportNewRecordsOnly.Checked)
            {
              // Import new records only sets the same flags as insert new records: inserts on and
              // updates off.
              targetconnector.PerformUpdates = false;
              targetconnector.PerformInserts = true;
            }
          }

          // The write uses the flags chosen above together with the shared link array.
          targetconnector.WriteData(dt);
        }

        /// <summary>
        /// Runs on the UI thread. An exception thrown in DoWork arrives as e.Error and is added to
        /// the status list as one line.
        /// </summary>
        private void bgImporterTask_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
          if (e.Error != null)
          {
            this.listboxStatus.Items.Add(e.Error.Message);
          }

          // The cursor and all navigation are restored whether or not the import failed.
          this.Cursor = Cursors.Default;
          this.btnImport.Enabled = true;
          this.pageImporting.AllowBack = true;
          this.pageImporting.AllowNext = true;
          this.pageImporting.AllowCancel = true;
        }

        /// <summary>
        /// Finish simply closes the form.
        /// </summary>
        private void DataImportWizard_FinishClick(object sender, CancelEventArgs e)
        {
          // All done -- close .
          this.Close();
        }

        /// <summary>
        /// Writes every status line to the file the user picks. Any choice other than Cancel
        /// continues to the save.
        /// </summary>
        private void btnSaveLog_Click(object sender, EventArgs e)
        {
          SaveFileDialog dialog = new SaveFileDialog();
          dialog.AddExtension = true;
          dialog.DefaultExt = "TXT";
          dialog.Filter = ELBETO.AsureID.DataImportWizard.Properties.Resources.FilterTxt;
          if (dialog.ShowDialog() != DialogResult.Cancel)
          {
            // The file is opened in append mode, so an existing file keeps its old content and the
            // log is added at the end. ASCII encoding replaces any character outside ASCII with
            // '?'.
            using (StreamWriter f = new StreamWriter(dialog.FileName, true, System.Text.Encoding.ASCII))
            {
              foreach (string Line in this.listboxStatus.Items)
              {
                f.WriteLine(Line);
              }
              f.Close();
            }
          }
        }

        /// <summary>
        /// Builds the student CD links from the choices made on the student CD page. It is called
        /// from bgImporterTask_DoWork and adds to Links.
        /// </summary>
        private void SetupPhotoCDLinks()
        {
          if (this.Links == null)
            this.Links = new BindingList<Linker>();
          // The source columns come from the text connector that FillDataConnectionParmeters
          // points at the CD's data file.
          List<ColumnInfo> importColumnsFields = this.GetImportSourceColumns();
          foreach (TemplateFieldInfo templateField in this.GetFieldNames(this._TemplateName, false))
          {
            // The template field chosen as the photo column gets a file import link. The file
            // names are taken from source column "F2", looked up under the STUDENTPHOTOCD_IMAGEDIR
            // folder inside the chosen folder, and the files are read as PCX.
            if (templateField.ObjectName == this.studentPhotoCD1.PhotoColumn)
            {
              Linker linker = new Linker();
              linker.TargetColumn = templateField;
              linker.FileImportColumnForName = "F2";
              linker.FileImportPath = Path.Combine(this.studentPhotoCD1.FolderName, STUDENTPHOTOCD_IMAGEDIR);
              linker.ColumnContainsActualNames = true;
              linker.FileImportExtension = Linker.ImgType.PCX;
              TemplateInfo thisTemplate = new TemplateInfo(this.TemplateName);
              linker.ImageColumnFormat = thisTemplate.GetColumnImageFormat(this.studentPhotoCD1.PhotoColumn.ToString());
              this.Links.Add(linker);
            }
            else if (templateField.ObjectName == this.studentPhotoCD1.IDColumn)
            {
              // The template field chosen as the ID column is linked to the source column named
              // "F1", and that link is flagged unique.
              foreach (ColumnInfo sourceField in importColumnsFields)
              {
                if (sourceField.Name == "F1")
                {
                  Linker linker = new Linker();
                  linker.SourceColumn = sourceField;
                  linker.TargetColumn = templateField;
                  linker.IsUnique = true;
                  this.Links.Add(linker);
                }
              }
            }
          }
        }

        // Gets the SQL server list.
        // which was retrieved in the worker thread
        private ArrayList GetSQLServerList()
        {
          // SqlDataSourceEnumerator looks for SQL Server instances on the network, which is why
          // this runs on a background worker behind a wait dialog.
          System.Data.DataTable servers = System.Data.Sql.SqlDataSourceEnumerator.Instance.GetDataSources();
          ArrayList SQLServerList = new ArrayList(servers.Rows.Count);

          for (int i = 0; i < servers.Rows.Count; i++)
          {
            // Each row becomes "ServerName\InstanceName". For example, server "SRV01" with
            // instance "SQLEXPRESS" gives "SRV01\SQLEXPRESS".
            SQLServerList.Add(String.Format("{0}\\{1}", servers.Rows[i]["ServerName"].ToString(), servers.Rows[i]["InstanceName"].ToString()));
          }

          return SQLServerList;
        }

        /// <summary>
        /// Builds a new connector on every call, so the columns returned always match the current
        /// source and selected table.
        /// </summary>
        private List<ColumnInfo> GetImportSourceColumns()
        {
          List<ColumnInfo> columnList = new List<ColumnInfo>();

          DBDataConnector Connector = getDataConnector();
          FillDataConnectionParmeters(ref Connector);

          TableInfo info = Connector.GetTableInfo();
          columnList = info.Columns;
 
          return columnList;
        }
        

        /// <summary>
        /// Clears and reattaches Links so that the DisplayInfo text of changed links is drawn
        /// again. Call it after changing a link's properties directly.
        /// </summary>
        private void bindLinksData()
        {
          this.listboxFieldLinks.DataSource = null;
          this.listboxFieldLinks.DataSource = this.Links;
          this.listboxFieldLinks.DisplayMember = "DisplayInfo";
        }

        /// <summary>
        /// Returns the index of the first link flagged unique, or -1 when there is none.
        /// </summary>
        private int ContainsUnique(ref BindingList<Linker> linkerlist)
        {
          for (int i = 0; i < linkerlist.Count; i++)
          {
            if (linkerlist[i].IsUnique)
              return i;
          }
          return -1;
        }
        
        /// <summary>
        /// Gets the names of the templates.
        /// </summary>
        /// <returns>The template names.</returns>
        private List<string> GetTemplateNames()
        {
          return TemplateInfo.GetTemplateNames();
        }

        /// <summary>
        /// Looks the name of the up table.
        /// </summary>
        /// <param name="TemplateName">Name of the m_template.</param>
        /// <returns>The up table name.</returns>
        private string LookupTableName(string TemplateName)
        {
          return TemplateInfo.GetTemplateTableName(TemplateName);
        }

        /// <summary>
        /// Gets the names of the fields.
        /// </summary>
        /// <param name="TemplateName">Name of the m_template.</param>
        /// <returns>The field names.</returns>
        private List<TemplateFieldInfo> GetFieldNames(string TemplateName, bool excludeBinaryDataTypes)
        {
          return TemplateInfo.GetFieldNames(TemplateName);
        }

        /// <summary>
        /// Gets the connection string
        /// </summary>
        /// <returns>The connection string</returns>
        private string GetConnectionString()
        {
           return ConnectionParameters.ConnectionString;
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears the status log shown on the importing page.
            listboxStatus.Items.Clear();
        }

        /// <summary>
        /// Opens the file import dialog again for an existing file import link. Nothing happens
        /// unless the double click lands on an item.
        /// </summary>
        private void listboxFieldLinks_MouseDoubleClick(object sender, MouseEventArgs e)
        {
          Point pt = Cursor.Position;
          pt = this.listboxFieldLinks.PointToClient(pt);
          // The screen cursor position is converted to list coordinates. IndexFromPoint returns -1
          // when no item is under that point.
          int nClickedIndex = this.listboxFieldLinks.IndexFromPoint(pt);
          if (nClickedIndex != -1)
          {
            Linker selectedFileImport = 
(Linker)this.listboxFieldLinks.SelectedItem;
            // Only file import links can be edited this way. Their dialog opens with the link's
            // current settings, and on OK the settings are copied back and the list is rebound.
            if (selectedFileImport.IsFileImport)
            {
              xtraFileImportForm dlg = new 
xtraFileImportForm(this.GetImportSourceColumns(), ref selectedFileImport);
              if (dlg.ShowDialog() == DialogResult.OK)
              {
                selectedFileImport.FileImportColumnForName = dlg.FileNameColumn;
                selectedFileImport.FileImportPath = dlg.RootPath;
                selectedFileImport.ColumnContainsActualNames = 
dlg.ColContainsActualNames;
                selectedFileImport.FileImportExtension = dlg.ImgFormat;
                this.bindLinksData();
              }
            }
          }
        }

        private void listboxDataSources_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a source acts like pressing Next, so the page changing handler still
            // validates and routes the move.
            this.DataImportWizard.SetNextPage();
        }

        private void listBoxTables_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a table acts like pressing Next, which then clears Links and moves
            // toward field linking.
            this.DataImportWizard.SetNextPage(); 
        }
        
        /// <summary>
        /// Copies the settings from the current source's connection control onto the connector. The
        /// connector must come from getDataConnector for the same selection, because the SQL and
        /// Oracle branches cast it to their own connector types.
        /// </summary>
        private void FillDataConnectionParmeters(ref DBDataConnector Connector)
        {
            if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeAccess)
            {
              // The table name stays empty until a table has been chosen on pageSelectTable.
              Connector.TableName = (this.listBoxTables.SelectedItem != null) ? this.listBoxTables.SelectedItem.ToString() : String.Empty;
              Connector.DataSourceName = this.msaccessConnection1.FileName;
              Connector.Password = this.msaccessConnection1.DatabasePassword;
            }
            else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeSQL)
            {
              Connector.DataSourceName = this.mssqlConnection1.ServerName;
              Connector.DatabaseName = this.mssqlConnection1.InitialCatalog;
              ((MSSQLDBDataConnector)Connector).SchemaName = this.mssqlConnection1.Schema;
              Connector.TableName = (this.listBoxTables.SelectedItem != null) ? this.listBoxTables.SelectedItem.ToString() : String.Empty;
              Connector.Password = this.mssqlConnection1.Password;
              Connector.UserName = this.mssqlConnection1.UserName;
              // With Windows authentication selected, the connector is told to use integrated
              // security. The user name and password are still copied.
              Connector.UseIntegratedSecurity = this.mssqlConnection1.UseWindowsAuth;
            }
            else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeCSV)
            {
              Connector.DataSourceName = this.textFileConnection1.FileName;
              // For CSV the table name is the file name including its extension, for example
              // "Students.csv".
              Connector.TableName = (new FileInfo(this.textFileConnection1.FileName)).Name;
              Connector.ContainsHeaderRow = this.textFileConnection1.ContainsHeaderRow;
              Connector.DelimiterChar = this.textFileConnection1.TextFileDelimiter;
            }
            else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeSasi)
            {
              Connector.TableName = STUDENTPHOTOCD_DATAFILE;
              // For the student CD the source is the file STUDENTPHOTOCD_DATAFILE inside
              // STUDENTPHOTOCD_DATADIR under the chosen folder. It is read as text with no header
              // row.
              Connector.DataSourceName = string.Format("{0}\\{1}\\{2}", this.studentPhotoCD1.FolderName, STUDENTPHOTOCD_DATADIR, STUDENTPHOTOCD_DATAFILE);
              Connector.ContainsHeaderRow = false;
            }
            else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeOracle)
            {
              Connector.DataSourceName = this.oracleConnection1.ServerName;
              // For Oracle the SID is passed as the database name, and the TNS settings are set on
              // the Oracle connector itself.
              Connector.DatabaseName = this.oracleConnection1.SID;
              Connector.TableName = (this.listBoxTables.SelectedItem != null) ? this.listBoxTables.SelectedItem.ToString() : String.Empty;
              Connector.DBPort = this.oracleConnection1.Port;
              Connector.UserName = this.oracleConnection1.UserName;
              Connector.Password = this.oracleConnection1.Password;
              ((OracleDBDataConnector) Connector).UseTnsName = this.oracleConnection1.UseTnsName;
              ((OracleDBDataConnector) Connector).TnsName= this.oracleConnection1.TnsName;
            }
            else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeODBC)
            {
              Connector.TableName = (this.listBoxTables.SelectedItem != null) ? this.listBoxTables.SelectedItem.ToString() : String.Empty;
              Connector.DataSourceName = this.odbcConnection1.DSN;
              Connector.UserName = this.odbcConnection1.UserName;
              Connector.Password = this.odbcConnection1.Password;
            }
            else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeXLS)
            {
              Connector.TableName = (this.listBoxTables.SelectedItem != null) ? this.listBoxTables.SelectedItem.ToString() : String.Empty;
              Connector.DataSourceName = this.excelFileConnection1.FileName;
              // For Excel the table name is the worksheet chosen on the table selection page.
              Connector.ContainsHeaderRow = this.excelFileConnection1.ContainsHeaderRow;
            }
        }

        /// <summary>
        /// Chooses the source connector type from the selected source text.
        /// FillDataConnectionParmeters must be called on the result before it is used.
        /// </summary>
        private DBDataConnector getDataConnector()
        {
            if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeAccess)
            {
                return new MSAccessDBDataConnector();
            }
            else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeSQL)
            {
                return new MSSQLDBDataConnector();
            }
            else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeCSV || (string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeSasi)
            {
                // CSV and the student CD share the text connector, and only the settings applied
                // in FillDataConnectionParmeters differ between them.
                return new TextDataConnector();
            }
            else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeOracle)
            {
                return new OracleDBDataConnector();
            }
            else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeODBC)
            {
                return new ODBCDBDataConnector();
            }
            else if ((string)this.listboxDataSources.SelectedItem == ELBETO.AsureID.DataImportWizard.Properties.Resources.ImportTypeXLS)
            {
                return new ExcelDBDataConnector();
            }
            else
            {
                // Any other entry, such as FeatureNotAvailable, gives null.
                return null;
            }
        }
        
        /// <summary>
        /// Builds the connector for the application's own database from ConnectionParameters. The
        /// import writes into this database.
        /// </summary>
        private DBDataConnector getTargetDataConnector()
        {
            DBDataConnector targetconnector = null;
            switch (ConnectionParameters.DBType)
            {
                case ConnectionParameters.DatabaseType.DB_Access:
                    // For an Access target only the data source and password are set.
                    targetconnector = new MSAccessDBDataConnector();
                    targetconnector.DataSourceName = ConnectionParameters.DataSource;
                    targetconnector.Password = ConnectionParameters.DatabasePassword;
                    break;
                case ConnectionParameters.DatabaseType.DB_MSSQL:
                    // For a SQL Server target the same credentials are set as the program's own
                    // connection uses, including integrated security.
                    targetconnector = new MSSQLDBDataConnector();
                    targetconnector.DataSourceName = ConnectionParameters.DataSource;
                    targetconnector.Password = ConnectionParameters.DatabasePassword;
                    targetconnector.DatabaseName = ConnectionParameters.DatabaseName;
                    targetconnector.UserName = ConnectionParameters.DatabaseUserID;
                    targetconnector.UseIntegratedSecurity = ConnectionParameters.UseIntegratedSecurity;
                    break;
                case ConnectionParameters.DatabaseType.DB_Oracle:
                    // For an Oracle target the port and TNS settings are set as well.
                    targetconnector = new OracleDBDataConnector();
                    targetconnector.DataSourceName = ConnectionParameters.DataSource;
                    targetconnector.Password = ConnectionParameters.DatabasePassword;
                    targetconnector.DatabaseName = ConnectionParameters.DatabaseName;
                    targetconnector.UserName = ConnectionParameters.DatabaseUserID;
                    targetconnector.DBPort = ConnectionParameters.DataSourcePort;
                    ((OracleDBDataConnector) targetconnector).UseTnsName = ConnectionParameters.UseTnsName;
                    ((OracleDBDataConnector) targetconnector).TnsName = ConnectionParameters.TnsName;
                    break;
                case ConnectionParameters.DatabaseType.MYSQL:
                    // For MySQL the port is set, as for Oracle.
                    targetconnector = new MySQLDBDataConnector();
                    targetconnector.DataSourceName = ConnectionParameters.DataSource;
                    targetconnector.Password = ConnectionParameters.DatabasePassword;
                    targetconnector.DatabaseName = ConnectionParameters.DatabaseName;
                    targetconnector.UserName = ConnectionParameters.DatabaseUserID;
                    targetconnector.DBPort = ConnectionParameters.DataSourcePort;
                    break;
            }
            // Any DBType not handled by the switch leaves this null.
            return targetconnector;
        }

        /// <summary>
        /// Paints the selected item of the disabled source list so that it still looks selected.
        /// For any other item, or while the list is enabled, drawing is left to the control.
        /// </summary>
        private void listboxDataSources_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
          // Ensure that the selected item is highlighted even when the list loses focus
          // This only works because the selected item is always the first entry in the box
          if(!this.listboxDataSources.Enabled && e.Index == this.listboxDataSources.SelectedIndex)
          {
            // Get the selected brush
            using (Brush brush = new SolidBrush(Color.FromArgb(128, Color.Gray)))
            {
              // Draw the text black
              using (Brush textbrush = new SolidBrush(Color.Black))
              {
                // The text is drawn first, and then a gray at alpha 128 out of 255 is filled over
                // the item bounds, so the text shows through the tint. Setting Handled stops the
                // default painting.
                e.Graphics.DrawString(e.Item.ToString(), this.listboxDataSources.Font, textbrush, e.Bounds.X, e.Bounds.Y);
              }
       
              // Draw the background
              e.Graphics.FillRectangle(brush, e.Bounds);
       
              // Indicate no need to paint further
              e.Handled = true;
            }
          }
        }

        private void DataImportWizard_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps LogAllActivity in step with the check box.
        /// </summary>
        private void chkAllRecords_CheckedChanged(object sender, EventArgs e)
        {
         if (this.chkAllRecords.Checked)
         {
           this.LogAllActivity = true;
         }
         else
         {
           this.LogAllActivity = false;
         }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
          // components holds container-owned components and is disposed only during an explicit
          // dispose.
          if (disposing && (components != null))
          {
            components.Dispose();
          }
          base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout and event wiring. The Pages order given to AddRange is what Next
        /// and Back follow whenever the page changing handler leaves e.Page alone. The four import
        /// option check edits are radio-style and share RadioGroupIndex 1, so at most one of them
        /// is checked.
        /// </summary>
        private void InitializeComponent()
        {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XtraImportWizForm));
          this.bgSQLServerSearcher = new System.ComponentModel.BackgroundWorker();
          this.bgImporterTask = new System.ComponentModel.BackgroundWorker();
          this.pageImportExcel = new DevExpress.XtraWizard.WizardPage();
          this.excelFileConnection1 = new ExcelFileConnection();
          this.pageStudentCD = new DevExpress.XtraWizard.WizardPage();
          this.studentPhotoCD1 = new StudentPhotoCD();
          this.pageOracleConnection = new DevExpress.XtraWizard.WizardPage();
          this.oracleConnection1 = new OracleConnection();
          this.pageODBCConnection = new DevExpress.XtraWizard.WizardPage();
          this.odbcConnection1 = new ODBCConnection();
          this.pageSelectTable = new DevExpress.XtraWizard.WizardPage();
          this.listBoxTables = new DevExpress.XtraEditors.ListBoxControl();
          this.completionWizardPage1 = new DevExpress.XtraWizard.CompletionWizardPage();
          this.pageAccessConnection = new DevExpress.XtraWizard.WizardPage();
          this.msaccessConnection1 = new MSACCESSConnection();
          this.pageSQLConnection = new DevExpress.XtraWizard.WizardPage();
          this.mssqlConnection1 = new MSSQLConnection();
          this.pageImporting = new DevExpress.XtraWizard.WizardPage();
          this.btnClearLog = new DevExpress.XtraEditors.SimpleButton();
          this.btnSaveLog = new DevExpress.XtraEditors.SimpleButton();
          this.btnImport = new DevExpress.XtraEditors.SimpleButton();
          this.listboxStatus = new DevExpress.XtraEditors.ListBoxControl();
          this.pageImportOptions = new DevExpress.XtraWizard.WizardPage();
          this.groupImportOptions = new DevExpress.XtraEditors.GroupControl();
          this.checkEditUpdateAndImport = new DevExpress.XtraEditors.CheckEdit();
          this.checkEditImportNewRecordsOnly = new DevExpress.XtraEditors.CheckEdit();
          this.checkEditUpdateExistingOnly = new DevExpress.XtraEditors.CheckEdit();
          this.checkEditInsertNewRecords = new DevExpress.XtraEditors.CheckEdit();
          this.pageImportCSV = new DevExpress.XtraWizard.WizardPage();
          this.textFileConnection1 = new TextFileConnection();
          this.pageFieldLinks = new DevExpress.XtraWizard.WizardPage();
          this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
          this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
          this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
          this.btnFileImport = new DevExpress.XtraEditors.SimpleButton();
          this.btnMarkUnique = new DevExpress.XtraEditors.SimpleButton();
          this.btnRemoveLink = new DevExpress.XtraEditors.SimpleButton();
          this.btnAddLink = new DevExpress.XtraEditors.SimpleButton();
          this.listboxFieldLinks = new DevExpress.XtraEditors.ListBoxControl();
          this.listboxTemplateFields = new DevExpress.XtraEditors.ListBoxControl();
          this.listboxImportFields = new DevExpress.XtraEditors.ListBoxControl();
          this.pageChooseTemplate = new DevExpress.XtraWizard.WizardPage();
          this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
          this.TemplateSelectionComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
          this.pageChooseImportSource = new DevExpress.XtraWizard.WizardPage();
          this.chkAllRecords = new DevExpress.XtraEditors.CheckEdit();
          this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
          this.listboxDataSources = new DevExpress.XtraEditors.ListBoxControl();
          this.welcomeWizardPage1 = new DevExpress.XtraWizard.WelcomeWizardPage();
          this.DataImportWizard = new DevExpress.XtraWizard.WizardControl();
          this.pageImportExcel.SuspendLayout();
          this.pageStudentCD.SuspendLayout();
          this.pageOracleConnection.SuspendLayout();
          this.pageODBCConnection.SuspendLayout();
          this.pageSelectTable.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.listBoxTables)).BeginInit();
          this.pageAccessConnection.SuspendLayout();
          this.pageSQLConnection.SuspendLayout();
          this.pageImporting.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.listboxStatus)).BeginInit();
          this.pageImportOptions.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.groupImportOptions)).BeginInit();
          this.groupImportOptions.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.checkEditUpdateAndImport.Properties)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.checkEditImportNewRecordsOnly.Properties)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.checkEditUpdateExistingOnly.Properties)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.checkEditInsertNewRecords.Properties)).BeginInit();
          this.pageImportCSV.SuspendLayout();
          this.pageFieldLinks.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
          this.groupControl1.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.listboxFieldLinks)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.listboxTemplateFields)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.listboxImportFields)).BeginInit();
          this.pageChooseTemplate.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.TemplateSelectionComboBox.Properties)).BeginInit();
          this.pageChooseImportSource.SuspendLayout();
          ((System.ComponentModel.ISupportInitialize)(this.chkAllRecords.Properties)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.listboxDataSources)).BeginInit();
          ((System.ComponentModel.ISupportInitialize)(this.DataImportWizard)).BeginInit();
          this.DataImportWizard.SuspendLayout();
          this.SuspendLayout();
          // 
          // bgSQLServerSearcher
          // 
          this.bgSQLServerSearcher.WorkerSupportsCancellation = true;
          this.bgSQLServerSearcher.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgSQLServerSearcher_DoWork);
          this.bgSQLServerSearcher.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgSQLServerSearcher_RunWorkerCompleted);
          // 
          // bgImporterTask
          // 
          this.bgImporterTask.WorkerReportsProgress = true;
          this.bgImporterTask.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgImporterTask_DoWork);
          this.bgImporterTask.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgImporterTask_RunWorkerCompleted);
          // 
          // pageImportExcel
          // 
          this.pageImportExcel.Controls.Add(this.excelFileConnection1);
          resources.ApplyResources(this.pageImportExcel, "pageImportExcel");
          this.pageImportExcel.Name = "pageImportExcel";
          // 
          // excelFileConnection1
          // 
          this.excelFileConnection1.ContainsHeaderRow = false;
          this.excelFileConnection1.FileName = "";
          resources.ApplyResources(this.excelFileConnection1, "excelFileConnection1");
          this.excelFileConnection1.Name = "excelFileConnection1";
          // 
          // pageStudentCD
          // 
          this.pageStudentCD.Controls.Add(this.studentPhotoCD1);
          resources.ApplyResources(this.pageStudentCD, "pageStudentCD");
          this.pageStudentCD.Name = "pageStudentCD";
          // 
          // studentPhotoCD1
          // 
          this.studentPhotoCD1.FolderName = "";
          this.studentPhotoCD1.IsExport = false;
          resources.ApplyResources(this.studentPhotoCD1, "studentPhotoCD1");
          this.studentPhotoCD1.Name = "studentPhotoCD1";
          // 
          // pageOracleConnection
          // 
          this.pageOracleConnection.Controls.Add(this.oracleConnection1);
          resources.ApplyResources(this.pageOracleConnection, "pageOracleConnection");
          this.pageOracleConnection.Name = "pageOracleConnection";
          // 
          // oracleConnection1
          // 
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
          this.oracleConnection1.UserName = "";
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
          // pageSelectTable
          // 
          this.pageSelectTable.Controls.Add(this.listBoxTables);
          resources.ApplyResources(this.pageSelectTable, "pageSelectTable");
          this.pageSelectTable.Name = "pageSelectTable";
          // 
          // listBoxTables
          // 
          resources.ApplyResources(this.listBoxTables, "listBoxTables");
          this.listBoxTables.Name = "listBoxTables";
          this.listBoxTables.SortOrder = System.Windows.Forms.SortOrder.Ascending;
          this.listBoxTables.DoubleClick += new System.EventHandler(this.listBoxTables_DoubleClick);
          // 
          // completionWizardPage1
          // 
          this.completionWizardPage1.Name = "completionWizardPage1";
          resources.ApplyResources(this.completionWizardPage1, "completionWizardPage1");
          // 
          // pageAccessConnection
          // 
          this.pageAccessConnection.Controls.Add(this.msaccessConnection1);
          resources.ApplyResources(this.pageAccessConnection, "pageAccessConnection");
          this.pageAccessConnection.Name = "pageAccessConnection";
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
          // pageSQLConnection
          // 
          this.pageSQLConnection.Controls.Add(this.mssqlConnection1);
          resources.ApplyResources(this.pageSQLConnection, "pageSQLConnection");
          this.pageSQLConnection.Name = "pageSQLConnection";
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
          // pageImporting
          // 
          this.pageImporting.Controls.Add(this.btnClearLog);
          this.pageImporting.Controls.Add(this.btnSaveLog);
          this.pageImporting.Controls.Add(this.btnImport);
          this.pageImporting.Controls.Add(this.listboxStatus);
          resources.ApplyResources(this.pageImporting, "pageImporting");
          this.pageImporting.Name = "pageImporting";
          // 
          // btnClearLog
          // 
          resources.ApplyResources(this.btnClearLog, "btnClearLog");
          this.btnClearLog.Name = "btnClearLog";
          this.btnClearLog.Click += new System.EventHandler(this.btnClear_Click);
          // 
          // btnSaveLog
          // 
          resources.ApplyResources(this.btnSaveLog, "btnSaveLog");
          this.btnSaveLog.Name = "btnSaveLog";
          this.btnSaveLog.Click += new System.EventHandler(this.btnSaveLog_Click);
          // 
          // btnImport
          // 
          resources.ApplyResources(this.btnImport, "btnImport");
          this.btnImport.Name = "btnImport";
          this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
          // 
          // listboxStatus
          // 
          this.listboxStatus.HorizontalScrollbar = true;
          resources.ApplyResources(this.listboxStatus, "listboxStatus");
          this.listboxStatus.Name = "listboxStatus";
          // 
          // pageImportOptions
          // 
          this.pageImportOptions.Controls.Add(this.groupImportOptions);
          resources.ApplyResources(this.pageImportOptions, "pageImportOptions");
          this.pageImportOptions.Name = "pageImportOptions";
          // 
          // groupImportOptions
          // 
          this.groupImportOptions.Controls.Add(this.checkEditUpdateAndImport);
          this.groupImportOptions.Controls.Add(this.checkEditImportNewRecordsOnly);
          this.groupImportOptions.Controls.Add(this.checkEditUpdateExistingOnly);
          this.groupImportOptions.Controls.Add(this.checkEditInsertNewRecords);
          resources.ApplyResources(this.groupImportOptions, "groupImportOptions");
          this.groupImportOptions.Name = "groupImportOptions";
          // 
          // checkEditUpdateAndImport
          // 
          resources.ApplyResources(this.checkEditUpdateAndImport, "checkEditUpdateAndImport");
          this.checkEditUpdateAndImport.Name = "checkEditUpdateAndImport";
          this.checkEditUpdateAndImport.Properties.Caption = resources.GetString("checkEditUpdateAndImport.Properties.Caption");
          this.checkEditUpdateAndImport.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
          this.checkEditUpdateAndImport.Properties.RadioGroupIndex = 1;
          // 
          // checkEditImportNewRecordsOnly
          // 
          resources.ApplyResources(this.checkEditImportNewRecordsOnly, "checkEditImportNewRecordsOnly");
          this.checkEditImportNewRecordsOnly.Name = "checkEditImportNewRecordsOnly";
          this.checkEditImportNewRecordsOnly.Properties.Caption = resources.GetString("checkEditImportNewRecordsOnly.Properties.Caption");
          this.checkEditImportNewRecordsOnly.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
          this.checkEditImportNewRecordsOnly.Properties.RadioGroupIndex = 1;
          this.checkEditImportNewRecordsOnly.TabStop = false;
          // 
          // checkEditUpdateExistingOnly
          // 
          resources.ApplyResources(this.checkEditUpdateExistingOnly, "checkEditUpdateExistingOnly");
          this.checkEditUpdateExistingOnly.Name = "checkEditUpdateExistingOnly";
          this.checkEditUpdateExistingOnly.Properties.Caption = resources.GetString("checkEditUpdateExistingOnly.Properties.Caption");
          this.checkEditUpdateExistingOnly.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
          this.checkEditUpdateExistingOnly.Properties.RadioGroupIndex = 1;
          this.checkEditUpdateExistingOnly.TabStop = false;
          // 
          // checkEditInsertNewRecords
          // 
          this.checkEditInsertNewRecords.AutoSizeInLayoutControl = true;
          resources.ApplyResources(this.checkEditInsertNewRecords, "checkEditInsertNewRecords");
          this.checkEditInsertNewRecords.Name = "checkEditInsertNewRecords";
          this.checkEditInsertNewRecords.Properties.Caption = resources.GetString("checkEditInsertNewRecords.Properties.Caption");
          this.checkEditInsertNewRecords.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
          this.checkEditInsertNewRecords.Properties.RadioGroupIndex = 1;
          this.checkEditInsertNewRecords.TabStop = false;
          // 
          // pageImportCSV
          // 
          this.pageImportCSV.Controls.Add(this.textFileConnection1);
          resources.ApplyResources(this.pageImportCSV, "pageImportCSV");
          this.pageImportCSV.Name = "pageImportCSV";
          // 
          // textFileConnection1
          // 
          this.textFileConnection1.ContainsHeaderRow = false;
          this.textFileConnection1.FileName = "";
          resources.ApplyResources(this.textFileConnection1, "textFileConnection1");
          this.textFileConnection1.Name = "textFileConnection1";
          this.textFileConnection1.TextFileDelimiter = ',';
          // 
          // pageFieldLinks
          // 
          resources.ApplyResources(this.pageFieldLinks, "pageFieldLinks");
          this.pageFieldLinks.Controls.Add(this.labelControl2);
          this.pageFieldLinks.Controls.Add(this.labelControl1);
          this.pageFieldLinks.Controls.Add(this.groupControl1);
          this.pageFieldLinks.Controls.Add(this.listboxTemplateFields);
          this.pageFieldLinks.Controls.Add(this.listboxImportFields);
          this.pageFieldLinks.Name = "pageFieldLinks";
          // 
          // labelControl2
          // 
          resources.ApplyResources(this.labelControl2, "labelControl2");
          this.labelControl2.Name = "labelControl2";
          // 
          // labelControl1
          // 
          resources.ApplyResources(this.labelControl1, "labelControl1");
          this.labelControl1.Name = "labelControl1";
          // 
          // groupControl1
          // 
          this.groupControl1.Controls.Add(this.btnFileImport);
          this.groupControl1.Controls.Add(this.btnMarkUnique);
          this.groupControl1.Controls.Add(this.btnRemoveLink);
          this.groupControl1.Controls.Add(this.btnAddLink);
          this.groupControl1.Controls.Add(this.listboxFieldLinks);
          resources.ApplyResources(this.groupControl1, "groupControl1");
          this.groupControl1.Name = "groupControl1";
          // 
          // btnFileImport
          // 
          resources.ApplyResources(this.btnFileImport, "btnFileImport");
          this.btnFileImport.Name = "btnFileImport";
          this.btnFileImport.Click += new System.EventHandler(this.btnFileImport_Click);
          // 
          // btnMarkUnique
          // 
          resources.ApplyResources(this.btnMarkUnique, "btnMarkUnique");
          this.btnMarkUnique.Name = "btnMarkUnique";
          this.btnMarkUnique.Click += new System.EventHandler(this.btnMarkUnique_Click);
          // 
          // btnRemoveLink
          // 
          resources.ApplyResources(this.btnRemoveLink, "btnRemoveLink");
          this.btnRemoveLink.Name = "btnRemoveLink";
          this.btnRemoveLink.Click += new System.EventHandler(this.btnRemoveLink_Click);
          // 
          // btnAddLink
          // 
          resources.ApplyResources(this.btnAddLink, "btnAddLink");
          this.btnAddLink.Name = "btnAddLink";
          this.btnAddLink.Click += new System.EventHandler(this.btnAddLink_Click);
          // 
          // listboxFieldLinks
          // 
          this.listboxFieldLinks.HorizontalScrollbar = true;
          resources.ApplyResources(this.listboxFieldLinks, "listboxFieldLinks");
          this.listboxFieldLinks.Name = "listboxFieldLinks";
          this.listboxFieldLinks.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listboxFieldLinks_MouseDoubleClick);
          // 
          // listboxTemplateFields
          // 
          resources.ApplyResources(this.listboxTemplateFields, "listboxTemplateFields");
          this.listboxTemplateFields.Name = "listboxTemplateFields";
          // 
          // listboxImportFields
          // 
          resources.ApplyResources(this.listboxImportFields, "listboxImportFields");
          this.listboxImportFields.Name = "listboxImportFields";
          // 
          // pageChooseTemplate
          // 
          this.pageChooseTemplate.Controls.Add(this.labelControl4);
          this.pageChooseTemplate.Controls.Add(this.TemplateSelectionComboBox);
          resources.ApplyResources(this.pageChooseTemplate, "pageChooseTemplate");
          this.pageChooseTemplate.Name = "pageChooseTemplate";
          // 
          // labelControl4
          // 
          resources.ApplyResources(this.labelControl4, "labelControl4");
          this.labelControl4.Name = "labelControl4";
          // 
          // TemplateSelectionComboBox
          // 
          resources.ApplyResources(this.TemplateSelectionComboBox, "TemplateSelectionComboBox");
          this.TemplateSelectionComboBox.Name = "TemplateSelectionComboBox";
          this.TemplateSelectionComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("TemplateSelectionComboBox.Properties.Buttons"))))});
          this.TemplateSelectionComboBox.Properties.Sorted = true;
          this.TemplateSelectionComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
          // 
          // pageChooseImportSource
          // 
          this.pageChooseImportSource.Controls.Add(this.chkAllRecords);
          this.pageChooseImportSource.Controls.Add(this.labelControl3);
          this.pageChooseImportSource.Controls.Add(this.listboxDataSources);
          resources.ApplyResources(this.pageChooseImportSource, "pageChooseImportSource");
          this.pageChooseImportSource.Name = "pageChooseImportSource";
          // 
          // chkAllRecords
          // 
          resources.ApplyResources(this.chkAllRecords, "chkAllRecords");
          this.chkAllRecords.Name = "chkAllRecords";
          this.chkAllRecords.Properties.Caption = resources.GetString("chkAllRecords.Properties.Caption");
          this.chkAllRecords.CheckedChanged += new System.EventHandler(this.chkAllRecords_CheckedChanged);
          // 
          // labelControl3
          // 
          resources.ApplyResources(this.labelControl3, "labelControl3");
          this.labelControl3.Name = "labelControl3";
          // 
          // listboxDataSources
          // 
          resources.ApplyResources(this.listboxDataSources, "listboxDataSources");
          this.listboxDataSources.Name = "listboxDataSources";
          this.listboxDataSources.DoubleClick += new System.EventHandler(this.listboxDataSources_DoubleClick);
          // 
          // welcomeWizardPage1
          // 
          resources.ApplyResources(this.welcomeWizardPage1, "welcomeWizardPage1");
          this.welcomeWizardPage1.Name = "welcomeWizardPage1";
          // 
          // DataImportWizard
          // 
          this.DataImportWizard.AllowTransitionAnimation = false;
          this.DataImportWizard.Controls.Add(this.welcomeWizardPage1);
          this.DataImportWizard.Controls.Add(this.pageChooseImportSource);
          this.DataImportWizard.Controls.Add(this.pageChooseTemplate);
          this.DataImportWizard.Controls.Add(this.pageFieldLinks);
          this.DataImportWizard.Controls.Add(this.pageImportCSV);
          this.DataImportWizard.Controls.Add(this.pageImportOptions);
          this.DataImportWizard.Controls.Add(this.pageImporting);
          this.DataImportWizard.Controls.Add(this.pageSQLConnection);
          this.DataImportWizard.Controls.Add(this.pageAccessConnection);
          this.DataImportWizard.Controls.Add(this.completionWizardPage1);
          this.DataImportWizard.Controls.Add(this.pageSelectTable);
          this.DataImportWizard.Controls.Add(this.pageODBCConnection);
          this.DataImportWizard.Controls.Add(this.pageOracleConnection);
          this.DataImportWizard.Controls.Add(this.pageStudentCD);
          this.DataImportWizard.Controls.Add(this.pageImportExcel);
          resources.ApplyResources(this.DataImportWizard, "DataImportWizard");
          this.DataImportWizard.HeaderImage = ELBETO.AsureID.DataImportWizard.Properties.Resources.Icon;
          this.DataImportWizard.Image = ELBETO.AsureID.DataImportWizard.Properties.Resources.Side_Bar;
          this.DataImportWizard.ImageLayout = System.Windows.Forms.ImageLayout.None;
          this.DataImportWizard.Name = "DataImportWizard";
          this.DataImportWizard.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage1,
            this.pageChooseImportSource,
            this.pageImportCSV,
            this.pageImportExcel,
            this.pageSQLConnection,
            this.pageAccessConnection,
            this.pageODBCConnection,
            this.pageOracleConnection,
            this.pageStudentCD,
            this.pageSelectTable,
            this.pageChooseTemplate,
            this.pageFieldLinks,
            this.pageImportOptions,
            this.pageImporting,
            this.completionWizardPage1});
          this.DataImportWizard.UseCancelButton = false;
          this.DataImportWizard.SelectedPageChanged += new DevExpress.XtraWizard.WizardPageChangedEventHandler(this.DataImportWizard_SelectedPageChanged);
          this.DataImportWizard.SelectedPageChanging += new DevExpress.XtraWizard.WizardPageChangingEventHandler(this.DataImportWizard_SelectedPageChanging);
          this.DataImportWizard.CancelClick += new System.ComponentModel.CancelEventHandler(this.DataImportWizard_CancelClick);
          this.DataImportWizard.FinishClick += new System.ComponentModel.CancelEventHandler(this.DataImportWizard_FinishClick);
          this.DataImportWizard.Click += new System.EventHandler(this.DataImportWizard_Click);
          // 
          // XtraImportWizForm
          // 
          resources.ApplyResources(this, "$this");
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.ControlBox = false;
          this.Controls.Add(this.DataImportWizard);
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
          this.LookAndFeel.UseWindowsXPTheme = true;
          this.Name = "XtraImportWizForm";
          this.Load += new System.EventHandler(this.XtraImportWizForm_Load);
          this.pageImportExcel.ResumeLayout(false);
          this.pageStudentCD.ResumeLayout(false);
          this.pageOracleConnection.ResumeLayout(false);
          this.pageODBCConnection.ResumeLayout(false);
          this.pageSelectTable.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.listBoxTables)).EndInit();
          this.pageAccessConnection.ResumeLayout(false);
          this.pageSQLConnection.ResumeLayout(false);
          this.pageImporting.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.listboxStatus)).EndInit();
          this.pageImportOptions.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.groupImportOptions)).EndInit();
          this.groupImportOptions.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.checkEditUpdateAndImport.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.checkEditImportNewRecordsOnly.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.checkEditUpdateExistingOnly.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.checkEditInsertNewRecords.Properties)).EndInit();
          this.pageImportCSV.ResumeLayout(false);
          this.pageFieldLinks.ResumeLayout(false);
          this.pageFieldLinks.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
          this.groupControl1.ResumeLayout(false);
          ((System.ComponentModel.ISupportInitialize)(this.listboxFieldLinks)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.listboxTemplateFields)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.listboxImportFields)).EndInit();
          this.pageChooseTemplate.ResumeLayout(false);
          this.pageChooseTemplate.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.TemplateSelectionComboBox.Properties)).EndInit();
          this.pageChooseImportSource.ResumeLayout(false);
          this.pageChooseImportSource.PerformLayout();
          ((System.ComponentModel.ISupportInitialize)(this.chkAllRecords.Properties)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.listboxDataSources)).EndInit();
          ((System.ComponentModel.ISupportInitialize)(this.DataImportWizard)).EndInit();
          this.DataImportWizard.ResumeLayout(false);
          this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Finds SQL Server instances. It supports cancellation and is started from the SQL
        /// connection page.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgSQLServerSearcher;
        /// <summary>
        /// Runs the import started by btnImport_Click.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgImporterTask;
        private DevExpress.XtraWizard.WizardPage pageImportExcel;
        private ExcelFileConnection excelFileConnection1;
        private DevExpress.XtraWizard.WizardPage pageStudentCD;
        private StudentPhotoCD studentPhotoCD1;
        private DevExpress.XtraWizard.WizardPage pageOracleConnection;
        private OracleConnection oracleConnection1;
        private DevExpress.XtraWizard.WizardPage pageODBCConnection;
        private ODBCConnection odbcConnection1;
        private DevExpress.XtraWizard.WizardPage pageSelectTable;
        private DevExpress.XtraEditors.ListBoxControl listBoxTables;
        private DevExpress.XtraWizard.CompletionWizardPage completionWizardPage1;
        private DevExpress.XtraWizard.WizardPage pageAccessConnection;
        private MSACCESSConnection msaccessConnection1;
        private DevExpress.XtraWizard.WizardPage pageSQLConnection;
        private MSSQLConnection mssqlConnection1;
        private DevExpress.XtraWizard.WizardPage pageImporting;
        private DevExpress.XtraEditors.SimpleButton btnClearLog;
        private DevExpress.XtraEditors.SimpleButton btnSaveLog;
        private DevExpress.XtraEditors.SimpleButton btnImport;
        private DevExpress.XtraEditors.ListBoxControl listboxStatus;
        private DevExpress.XtraWizard.WizardPage pageImportOptions;
        private DevExpress.XtraEditors.GroupControl groupImportOptions;
        /// <summary>
        /// The four import option buttons are read in bgImporterTask_DoWork to set the insert and
        /// update flags.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit checkEditUpdateAndImport;
        private DevExpress.XtraEditors.CheckEdit checkEditImportNewRecordsOnly;
        private DevExpress.XtraEditors.CheckEdit checkEditUpdateExistingOnly;
        private DevExpress.XtraEditors.CheckEdit checkEditInsertNewRecords;
        private DevExpress.XtraWizard.WizardPage pageImportCSV;
        private TextFileConnection textFileConnection1;
        private DevExpress.XtraWizard.WizardPage pageFieldLinks;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton btnFileImport;
        private DevExpress.XtraEditors.SimpleButton btnMarkUnique;
        private DevExpress.XtraEditors.SimpleButton btnRemoveLink;
        private DevExpress.XtraEditors.SimpleButton btnAddLink;
        private DevExpress.XtraEditors.ListBoxControl listboxFieldLinks;
        private DevExpress.XtraEditors.ListBoxControl listboxTemplateFields;
        private DevExpress.XtraEditors.ListBoxControl listboxImportFields;
        private DevExpress.XtraWizard.WizardPage pageChooseTemplate;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ComboBoxEdit TemplateSelectionComboBox;
        private DevExpress.XtraWizard.WizardPage pageChooseImportSource;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        /// <summary>
        /// Its selected text identifies the import source in every routing and connector method.
        /// </summary>
        private DevExpress.XtraEditors.ListBoxControl listboxDataSources;
        private DevExpress.XtraWizard.WelcomeWizardPage welcomeWizardPage1;
        /// <summary>
        /// The wizard whose page events drive the whole flow.
        /// </summary>
        private DevExpress.XtraWizard.WizardControl DataImportWizard;
        private DevExpress.XtraEditors.CheckEdit chkAllRecords;
        }

}
