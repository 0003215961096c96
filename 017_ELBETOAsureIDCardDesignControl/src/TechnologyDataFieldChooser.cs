using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataFieldType = ELBETO.AsureID.Template.DataField.DataFieldType;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Chooses the data field linked to a technology field: the template's data fields of the
    /// supported types, the active one selected. "None" unlinks.
    /// </summary>
    public class TechnologyDataFieldChooser : PlainPropertiesControl
    {
        private ListBox m_fields = new ListBox();

        internal TechnologyDataFieldChooser(DataSourceManager dataSourceManager, List<string> activeDataFieldNames, List<DataFieldType> supportedFieldTypes)
            : base(Properties.Resources.TechLinkAppField)
        {
            m_fields.Width = 260;
            m_fields.Height = 200;
            m_fields.Items.Add(Properties.Resources.NoneText);
            if (dataSourceManager != null && dataSourceManager.DataFieldManager != null)
            {
                foreach (ELBETO.AsureID.Template.DataField.ITemplateField field in dataSourceManager.DataFieldManager)
                {
                    if (!field.IsInternal && (supportedFieldTypes == null || supportedFieldTypes.Count == 0 || supportedFieldTypes.Contains(field.FieldType)))
                        m_fields.Items.Add(field.Name);
                }
            }
            m_fields.SelectedIndex = 0;
            if (activeDataFieldNames != null && activeDataFieldNames.Count > 0 && m_fields.Items.Contains(activeDataFieldNames[0]))
                m_fields.SelectedItem = activeDataFieldNames[0];
            AddRow("Data field", m_fields);
            Size = new Size(400, 300);
        }

        /// <summary>
        /// Whether text labels may be linked as well (not offered here: only data fields).
        /// </summary>
        public bool SupportsTextLabels { get; set; }

        public List<string> ActiveDataFieldNames
        {
            get
            {
                List<string> names = new List<string>(1);
                if (m_fields.SelectedIndex > 0)
                    names.Add((string)m_fields.SelectedItem);
                return names;
            }
        }
    }
}
