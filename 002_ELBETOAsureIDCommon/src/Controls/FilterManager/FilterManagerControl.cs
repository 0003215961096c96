/*
 * Stores named filter criteria per filtered object in an XML file and offers them in a combo box.
 * Setting FilteredObjectName reloads the names. Picking a name reads the file again and copies its
 * criteria into FilterString before FilterChanged is raised. Save asks for a name through
 * TextEntryDialog and writes the whole set back. m_loading is raised around every change of the
 * combo selection made in code, so the selection handler neither applies a filter nor raises the
 * event then.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.Common.Controls.FilterManager
{
    /// <summary>
    /// Keeps named filters (filter criteria strings) per filtered object, e.g. per template: the
    /// current filter can be saved under a name, a saved one applied again, deleted or cleared.
    /// Applying, clearing or deleting raises <see cref="FilterChanged"/>; the owner then reads
    /// <see cref="FilterString"/>. The filters of an object live in one XML file under
    /// %ProgramData%\ELBETO Global\Asure ID\Filters.
    /// </summary>
    public class FilterManagerControl : XtraUserControl
    {
        private readonly ComboBoxEdit filterComboBox = new ComboBoxEdit();
        private readonly SimpleButton saveButton = new SimpleButton();
        private readonly SimpleButton deleteButton = new SimpleButton();
        private readonly SimpleButton clearButton = new SimpleButton();
        /// <summary>
        /// Never null: the setter turns null into an empty string, and Save refuses to store an
        /// empty filter.
        /// </summary>
        private string m_filterString = string.Empty;
        private string m_filteredObjectName = string.Empty;
        private bool m_loading;

        public FilterManagerControl()
        {
            Size = new Size(420, 28);
            filterComboBox.Name = "filterComboBox";
            filterComboBox.SetBounds(0, 3, 180, 22);
            // The combo cannot be typed into, so its selection is always one of the loaded names
            // or none.
            filterComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            filterComboBox.SelectedIndexChanged += filterComboBox_SelectedIndexChanged;
            saveButton.Name = "saveButton";
            saveButton.Text = "Save Filter...";
            saveButton.SetBounds(186, 2, 86, 24);
            saveButton.Click += saveButton_Click;
            deleteButton.Name = "deleteButton";
            deleteButton.Text = "Delete";
            deleteButton.SetBounds(276, 2, 68, 24);
            deleteButton.Click += deleteButton_Click;
            clearButton.Name = "clearButton";
            clearButton.Text = "Clear";
            clearButton.SetBounds(348, 2, 68, 24);
            clearButton.Click += (sender, e) => ClearFilter();
            Controls.AddRange(new Control[] { filterComboBox, saveButton, deleteButton, clearButton });
        }

        /// <summary>
        /// Raised when the user applies, deletes or clears a filter.
        /// </summary>
        public event EventHandler FilterChanged;

        /// <summary>
        /// The table the filters are written for.
        /// </summary>
        public DataTable DataSource { get; set; }

        /// <summary>
        /// The current filter criteria.
        /// </summary>
        public string FilterString
        {
            get { return m_filterString; }
            // Setting the property neither raises FilterChanged nor changes the combo selection.
            set { m_filterString = value ?? string.Empty; }
        }

        /// <summary>
        /// The object (template) whose saved filters are listed.
        /// </summary>
        public string FilteredObjectName
        {
            get { return m_filteredObjectName; }
            set
            {
                m_filteredObjectName = value ?? string.Empty;
                // A new object reloads the list and clears its selection, but FilterString stays
                // as it was.
                LoadFilterNames();
            }
        }

        /// <summary>
        /// The file kept for the filtered object, in which its own quick-filter settings are saved.
        /// </summary>
        public string FileNameToSaveTo
        {
            // Ends in ".xml", while the saved filters go to ".filters.xml" in the same folder, so
            // one object's two files never overwrite each other.
            get { return Path.Combine(FilterFolder, SafeName(m_filteredObjectName) + ".xml"); }
        }

        /// <summary>
        /// Removes the current filter and tells the owner.
        /// </summary>
        public void ClearFilter()
        {
            m_filterString = string.Empty;
            // The flag keeps the selection handler quiet during the deselect, so FilterChanged is
            // raised once, from the line below.
            m_loading = true;
            filterComboBox.SelectedIndex = -1;
            m_loading = false;
            OnFilterChanged();
        }

        private static string FilterFolder
        {
            get
            {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ELBETO Global", "Asure ID", "Filters");
                // Created each time the path is read, so later writes always have a folder;
                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        private string FiltersFile
        {
            get { return Path.Combine(FilterFolder, SafeName(m_filteredObjectName) + ".filters.xml"); }
        }

        private static string SafeName(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                // Every character not allowed in a file name becomes an underscore. Names that
                // differ only in such characters therefore share one file.
                name = name.Replace(c, '_');
            }
            return name;
        }

        private Dictionary<string, string> ReadFilters()
        {
            // No object set, or no file yet, gives an empty set rather than an error.
            if (string.IsNullOrEmpty(m_filteredObjectName) || !File.Exists(FiltersFile))
            {
                return new Dictionary<string, string>();
            }
            // Each Filter element under the root becomes one entry, from its Name attribute to its
            // Criteria attribute.
            return XDocument.Load(FiltersFile).Root.Elements("Filter")
                .ToDictionary(f => (string)f.Attribute("Name"), f => (string)f.Attribute("Criteria"));
        }

        private void WriteFilters(Dictionary<string, string> filters)
        {
            // The whole file is rewritten from the dictionary each time, with the object name
            // stored on the root element.
            new XDocument(new XElement("Filters", new XAttribute("Object", m_filteredObjectName),
                filters.Select(f => new XElement("Filter", new XAttribute("Name", f.Key), new XAttribute("Criteria", f.Value))))).Save(FiltersFile);
        }

        private void LoadFilterNames()
        {
            m_loading = true;
            filterComboBox.Properties.Items.Clear();
            foreach (string name in ReadFilters().Keys.OrderBy(n => n))
            {
                filterComboBox.Properties.Items.Add(name);
            }
            filterComboBox.SelectedIndex = -1;
            m_loading = false;
        }

        private void filterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string name = filterComboBox.SelectedItem as string;
            string criteria;
            // The criteria are read from disk when a name is picked, not cached from the earlier
            // list load.
            if (!m_loading && name != null && ReadFilters().TryGetValue(name, out criteria))
            {
                m_filterString = criteria;
                OnFilterChanged();
            }
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // Nothing is saved when no object is set or there is no current filter.
            if (string.IsNullOrEmpty(m_filteredObjectName) || string.IsNullOrEmpty(m_filterString))
            {
                return;
            }
            using (var dialog = new TextEntryDialog { Text = "Save Filter" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK || string.IsNullOrWhiteSpace(dialog.TextEntry))
                {
                    return;
                }
                var filters = ReadFilters();
                // The indexer replaces a filter that already has the same trimmed name instead of
                // adding a second one.
                filters[dialog.TextEntry.Trim()] = m_filterString;
                WriteFilters(filters);
                LoadFilterNames();
                // The saved name is selected without being applied again, since its criteria
                // already are the current filter.
                m_loading = true;
                filterComboBox.SelectedItem = dialog.TextEntry.Trim();
                m_loading = false;
            }
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            string name = filterComboBox.SelectedItem as string;
            if (name == null)
            {
                return;
            }
            var filters = ReadFilters();
            // Removing a name that is absent does nothing, and the file is rewritten either way.
            // ClearFilter then empties the current filter and raises FilterChanged.
            filters.Remove(name);
            WriteFilters(filters);
            LoadFilterNames();
            ClearFilter();
        }

        private void OnFilterChanged()
        {
            FilterChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
