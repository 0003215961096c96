/*
 * Runs in one of two modes fixed at construction. With addField false, it lists the names of the
 * technology's available applications and, on OK, opens the chosen one on the technology's driver.
 * With addField true, it names a new data field and adds it to the given application under the
 * lowest unused id. Both modes share the access, Unicode and length rows. The caller reads the
 * added object and the option properties after the dialog returns OK. When input is missing, OK
 * returns early without setting DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ELBETO.iDirector;
using DialogLayout = ELBETO.AsureID.CardDesign.Control.DialogLayout;
using DataFieldType = ELBETO.AsureID.Template.DataField.DataFieldType;

namespace ELBETO.AsureID.Common.Controls.iDirector
{
    /// <summary>
    /// Adds an application of an iDirector chip technology (chosen from the applications the
    /// technology offers), or a field to one of its applications, with the data field options:
    /// field access, automatic data fields, data type, Unicode text and maximum length.
    /// </summary>
    public class iDirectorApplicationWizard : Form
    {
        private ITemplateIDirectorTechnology m_technology;
        private DirApplicationObject m_application;
        private bool m_addField;
        private ComboBox m_applications = new ComboBox();
        private DevExpress.XtraEditors.TextEdit m_fieldName = new DevExpress.XtraEditors.TextEdit();
        private ComboBox m_dataType = new ComboBox();
        private ComboBox m_access = new ComboBox();
        private CheckBox m_autoCreate = new CheckBox();
        private CheckBox m_unicode = new CheckBox();
        private NumericUpDown m_maxChars = new NumericUpDown();

        /// <summary>
        /// Application mode, with no target application.
        /// </summary>
        public iDirectorApplicationWizard(ITemplateIDirectorTechnology technology)
            : this(technology, null, false)
        {
        }

        public iDirectorApplicationWizard(ITemplateIDirectorTechnology technology, DirApplicationObject application, bool addField)
        {
            m_technology = technology;
            m_application = application;
            m_addField = addField;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 250);

            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(6) };
            m_applications.DropDownStyle = m_dataType.DropDownStyle = m_access.DropDownStyle = ComboBoxStyle.DropDownList;
            m_applications.Width = m_fieldName.Width = 240;
            // Only application mode fills the list. With no technology, or with no applications
            // offered, the list stays empty and OK does nothing.
            if (technology != null && !addField)
            {
                foreach (TechnologyApplicationInfo info in technology.GetAvailableApplications())
                    m_applications.Items.Add(info.Name);
                if (m_applications.Items.Count > 0)
                    m_applications.SelectedIndex = 0;
            }
            m_dataType.Items.AddRange(new object[] { DataFieldType.Text, DataFieldType.Number64, DataFieldType.Date, DataFieldType.Photo, DataFieldType.Signature });
            // Text is preselected. The list holds enum values, and FormatDataType only changes
            // their shown names.
            m_dataType.SelectedIndex = 0;
            m_access.Items.AddRange(new object[] { FieldAccess.ReadWrite, FieldAccess.ReadOnly, FieldAccess.WriteOnly });
            m_access.SelectedIndex = 0;
            // The lists show names of their own: an enum's ToString may give an alias on Mono.
            m_dataType.FormattingEnabled = m_access.FormattingEnabled = true;
            m_dataType.Format += ELBETO.AsureID.CardDesign.Control.PlainPropertiesControl.FormatDataType;
            m_access.Format += (s, e) => e.Value = (FieldAccess)e.ListItem == FieldAccess.ReadWrite ? "Read and write" : (FieldAccess)e.ListItem == FieldAccess.Read ? "Read only" : "Write only";
            m_autoCreate.Checked = true;
            m_maxChars.Maximum = 100000;
            // The default length is 32. Minimum stays 0, so the cast to uint in TextFieldMaxChars
            // never sees a negative value.
            m_maxChars.Value = 32;

            // Each mode shows only its own input rows. The three rows below are common to both
            // modes.
            if (addField)
            {
                DialogLayout.AddRow(table, "Field", m_fieldName);
                DialogLayout.AddRow(table, "Data type", m_dataType);
            }
            else
            {
                DialogLayout.AddRow(table, "Application", m_applications);
                DialogLayout.AddRow(table, "Create data fields", m_autoCreate);
            }
            DialogLayout.AddRow(table, "Access", m_access);
            DialogLayout.AddRow(table, "Unicode text", m_unicode);
            DialogLayout.AddRow(table, "Maximum characters", m_maxChars);

            DialogLayout.AddOkCancel(this, table, new EventHandler(ok_Click));
        }

        private void ok_Click(object sender, EventArgs e)
        {
            if (m_addField)
            {
                // Without an application or a name, the handler returns before DialogResult is
                // set.
                if (m_application == null || m_fieldName.Text.Length == 0)
                    return;
                // The field takes an id no other field of the application holds (the Custom driver
                // keeps the id it is given).
                uint id = 0;
                // A linear search for the lowest free id: with SubObjectIDs {0, 1, 3} it stops at
                // 2.
                while (Array.IndexOf(m_application.SubObjectIDs, id) >= 0)
                    id++;
                string name = m_fieldName.Text;
                // The id and name are passed by reference, so AddObject can change them.
                AddedField = m_application.AddObject(DirRootObject.DriverRootObjectID, ref id, ref name, ObjectType.Data, null);
            }
            else
            {
                // A missing technology or driver leads to the same early return as an empty
                // selection.
                DirDeviceObject device = m_technology == null ? null : m_technology.TechnologyDriver;
                string appName = m_applications.SelectedItem as string;
                if (device == null || appName == null)
                    return;
                AddedApplication = device.OpenApplication(appName);
            }
            // Set only after a successful add or open. Setting DialogResult is what closes the
            // modal dialog with OK.
            DialogResult = DialogResult.OK;
        }

        public DirApplicationObject AddedApplication { get; private set; }

        public DirObject AddedField { get; private set; }

        public DataFieldType AddedFieldDataType
        {
            // Readable in either mode. In application mode it stays Text, the preselected item.
            get { return (DataFieldType)m_dataType.SelectedItem; }
        }

        public FieldAccess FieldAccess
        {
            get { return (FieldAccess)m_access.SelectedItem; }
        }

        public bool AutoCreateDataFields
        {
            get { return m_autoCreate.Checked; }
        }

        public bool TextFieldIsUnicode
        {
            get { return m_unicode.Checked; }
        }

        public uint TextFieldMaxChars
        {
            get { return (uint)m_maxChars.Value; }
        }
    }
}
