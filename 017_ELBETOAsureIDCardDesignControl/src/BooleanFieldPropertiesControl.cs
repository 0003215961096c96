/*
 * Edits the true/false texts a Boolean data field prints. A combo box offers common pairs and also
 * accepts free text. The DataFieldProps setter loads the field's format into the box, and
 * PropertiesDialogClosing writes the box text back to that same object on every close, whatever
 * the dialog result.
 */
using System;
using System.Windows.Forms;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Settings of a Boolean data field: the "true/false" texts it prints (its format, e.g.
    /// "Yes/No").
    /// </summary>
    internal class BooleanFieldPropertiesControl : PlainPropertiesControl, IDataControl
    {
        private ComboBox m_format = new ComboBox();

        internal BooleanFieldPropertiesControl(DataSourceManager dataSourceManager, DataFieldProperties dataFieldProperties)
            : base(Properties.Resources.DataFieldTypeBoolean)
        {
            // Set before DataFieldProps and kept with a private setter, so it stays the manager
            // the control was created with.
            DataSourceManager = dataSourceManager;
            m_format.Items.AddRange(new object[] { "Yes/No", "Y/N", "True/False", "T/F", "1/0" });
            AddRow("Format (true/false)", m_format);
            DataFieldProps = dataFieldProperties;
        }

        internal DataSourceManager DataSourceManager { get; private set; }

        private DataFieldProperties m_dataFieldProps;
        public DataFieldProperties DataFieldProps
        {
            get { return m_dataFieldProps; }
            set
            {
                m_dataFieldProps = value;
                // A null object or an empty format shows FieldBool.DEFAULT_FORMAT_STRING. Because
                // of this, an empty format is saved as the default when the dialog closes.
                m_format.Text = (value == null || String.IsNullOrEmpty(value.Format)) ? ELBETO.AsureID.Template.DataField.FieldBool.DEFAULT_FORMAT_STRING : value.Format;
            }
        }

        public bool ReadOnlyStatus { get; set; }

        public bool NumberSequenceExists { set { } }

        public bool SuppportsUnique
        {
            get { return false; }
        }

        public void PropertiesDialogClosing(object sender, FormClosingEventArgs e)
        {
            // With no properties object, the edited text is not written back anywhere.
            if (m_dataFieldProps != null)
                m_dataFieldProps.Format = m_format.Text;
        }
    }
}
