/*
 * Hosts GlobalFindControl in a closable window. The control runs a CardSearch over templates, data
 * views or both and binds the returned results table to a grid. The Find button passes the typed
 * text, the combo box index cast to CardSearch.SearchType and the Contains check to Search.
 * Double-clicking a result reads the Type, Name, Key Field Name and Key Field Value columns and
 * raises ResultRecordDoubleClicked, so the owner can open that record. Owners reach the control
 * through FindControl to subscribe.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.CardData;

namespace ELBETO.AsureID.DataEntry
{
    /// <summary>
    /// Raised when a result row of the global find is double-clicked.
    /// </summary>
    public delegate void ResultRecordDoubleClickedHandler(CardSearch.SearchType searchType, string templateOrDataViewName, string keyFieldName, object key);

    /// <summary>
    /// The modeless global find window: searches a value across every template and data view.
    /// </summary>
    public class GlobalFindDialog : DevExpress.XtraEditors.XtraForm
    {
        public GlobalFindDialog()
        {
            FindControl = new GlobalFindControl();
            FindControl.Dock = DockStyle.Fill;
            Controls.Add(FindControl);
            // The window has no other way to close where the window manager draws no title bar.
            SimpleButton closeButton = new SimpleButton { Text = "Close", Dock = DockStyle.Bottom };
            closeButton.Click += (sender, e) => Close();
            Controls.Add(closeButton);
            // Escape presses the Close button as well.
            CancelButton = closeButton;
            ClientSize = new Size(640, 400);
            ShowInTaskbar = false;
            Text = "Global Find";
        }

        /// <summary>
        /// Gets the search control the dialog holds
        /// </summary>
        public GlobalFindControl FindControl { get; private set; }
    }

    /// <summary>
    /// Search value, where to search and the result list (CardSearch's results table).
    /// </summary>
    public class GlobalFindControl : XtraUserControl
    {
        private TextEdit searchTextEdit;
        private ComboBoxEdit searchTypeComboBox;
        private CheckEdit containsCheckEdit;
        private SimpleButton findButton;
        private DataGridView resultsGrid;

        /// <summary>
        /// Occurs when a result row is double-clicked
        /// </summary>
        public event ResultRecordDoubleClickedHandler ResultRecordDoubleClicked;

        public GlobalFindControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Searches for value (a date when it parses as one) in the templates, the data views or
        /// both, and shows the results.
        /// </summary>
        public DataTable Search(string value, CardSearch.SearchType searchType, bool contains)
        {
            CardSearch search = new CardSearch();
            search.SearchOperator = contains ? CardSearch.CardSearchOperator.Contains : CardSearch.CardSearchOperator.Equals;
            DateTime date;
            // Text that DateTime.TryParse accepts under the current culture is searched as a
            // DateTime; anything else, such as "abc", is searched as the string itself.
            DataTable results = search.StartSearch(DateTime.TryParse(value, out date) ? (object)date : value, searchType);
            resultsGrid.DataSource = results;
            return results;
        }

        private void findButton_Click(object sender, EventArgs e)
        {
            // Empty text starts no search.
            if (searchTextEdit.Text.Length > 0)
            {
                Cursor = Cursors.WaitCursor;
                try
                {
                    // The cast works only while the combo items stay in SearchType order. The
                    // combo starts at index 2 and its text editor is disabled.
                    Search(searchTextEdit.Text, (CardSearch.SearchType)searchTypeComboBox.SelectedIndex, containsCheckEdit.Checked);
                }
                finally
                {
                    // The finally block restores the cursor even when the search throws.
                    Cursor = Cursors.Default;
                }
            }
        }

        private void resultsGrid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || ResultRecordDoubleClicked == null)
                return;
            // Rows are bound to the table set in Search, so each bound item is a DataRowView.
            DataRow row = ((DataRowView)resultsGrid.Rows[e.RowIndex].DataBoundItem).Row;
            // A Type value equal to the data view column name means a data view; any other value
            // is treated as a template.
            CardSearch.SearchType searchType = (string)row["Type"] == CardSearch.SEARCH_TYPE_COLUMN_NAME_DATA_VIEW ? CardSearch.SearchType.DataView : CardSearch.SearchType.Template;
            ResultRecordDoubleClicked(searchType, row["Name"] as string, row["Key Field Name"] as string, row["Key Field Value"]);
        }

        /// <summary>
        /// Defaults are index 2 (templates and data views) with Contains checked. The grid is
        /// read-only with full-row selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.searchTextEdit = new TextEdit();
            this.searchTypeComboBox = new ComboBoxEdit();
            this.containsCheckEdit = new CheckEdit();
            this.findButton = new SimpleButton();
            this.resultsGrid = new DataGridView();
            Panel searchPanel = new Panel();
            this.SuspendLayout();
            searchPanel.Dock = DockStyle.Top;
            searchPanel.Height = 36;
            this.searchTextEdit.Location = new Point(8, 8);
            this.searchTextEdit.Size = new Size(220, 20);
            this.searchTypeComboBox.Location = new Point(236, 8);
            this.searchTypeComboBox.Size = new Size(150, 20);
            // In the order of CardSearch.SearchType.
            this.searchTypeComboBox.Properties.Items.AddRange(new object[] { CardSearch.SEARCH_TYPE_COLUMN_NAME_TEMPLATE, CardSearch.SEARCH_TYPE_COLUMN_NAME_DATA_VIEW,
                CardSearch.SEARCH_TYPE_COLUMN_NAME_TEMPLATE + " / " + CardSearch.SEARCH_TYPE_COLUMN_NAME_DATA_VIEW });
            this.searchTypeComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.searchTypeComboBox.SelectedIndex = 2;
            this.containsCheckEdit.Location = new Point(394, 8);
            this.containsCheckEdit.Size = new Size(100, 20);
            this.containsCheckEdit.Text = "Contains";
            this.containsCheckEdit.Checked = true;
            this.findButton.Location = new Point(502, 6);
            this.findButton.Text = Properties.Resources.strFind;
            this.findButton.Click += new EventHandler(this.findButton_Click);
            searchPanel.Controls.AddRange(new System.Windows.Forms.Control[] { this.searchTextEdit, this.searchTypeComboBox, this.containsCheckEdit, this.findButton });
            this.resultsGrid.Dock = DockStyle.Fill;
            this.resultsGrid.ReadOnly = true;
            this.resultsGrid.AllowUserToAddRows = false;
            this.resultsGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.resultsGrid.CellDoubleClick += new DataGridViewCellEventHandler(this.resultsGrid_CellDoubleClick);
            this.Controls.Add(this.resultsGrid);
            this.Controls.Add(searchPanel);
            this.Size = new Size(640, 400);
            this.ResumeLayout(false);
        }
    }
}
