/*
 * Collects an encoding application, a parameter, or both through one dialog and writes them into
 * the command line technology objects only when OK is pressed. The constructor builds the rows for
 * the chosen mode and, when editing, fills them from the parameter. ok_Click then either copies
 * the rows onto that parameter or builds new objects. New objects are reported through
 * AddedApplication and AddedParameter. ApplyParameter is the one place that maps the rows onto a
 * parameter, so the edit and add paths store the same fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// What the command line application wizard is opened for.
    /// </summary>
    public enum CmdLineAppWizardMode
    {
        AddApplication,
        AddParameter,
        EditParameter
    }

    /// <summary>
    /// Adds a command line encoding application (executable and a first parameter) to the
    /// command line technology, or adds or edits one parameter of an application. A parameter
    /// is static text, a user prompt or a data field link.
    /// </summary>
    public class CommandLineApplicationWizard : Form
    {
        private TemplateCommandLineTechnology m_technology;
        private CommandLineEncodingApplication m_application;
        private CommandLineParameter m_parameter;
        private CmdLineAppWizardMode m_mode;
        private TextBox m_appName = new TextBox();
        private TextBox m_executable = new TextBox();
        private TextBox m_paramName = new TextBox();
        private TextBox m_prefix = new TextBox();
        private TextBox m_text = new TextBox();
        private ComboBox m_paramKind = new ComboBox();

        /// <summary>
        /// Opens in AddApplication mode with no existing application or parameter, so the OK
        /// handler always creates the application itself.
        /// </summary>
        public CommandLineApplicationWizard(TemplateCommandLineTechnology technology)
            : this(technology, null, null, CmdLineAppWizardMode.AddApplication)
        {
        }

        /// <summary>
        /// In AddParameter mode the application must be non-null, because ok_Click appends to its
        /// EncodeParams. In EditParameter mode the given parameter is changed in place.
        /// </summary>
        public CommandLineApplicationWizard(TemplateCommandLineTechnology technology, CommandLineEncodingApplication application,
            CommandLineParameter parameter, CmdLineAppWizardMode mode)
        {
            m_technology = technology;
            m_application = application;
            m_parameter = parameter;
            m_mode = mode;

            Text = Properties.Resources.CommandLineAddParameter;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 240);

            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(6) };
            m_paramKind.DropDownStyle = ComboBoxStyle.DropDownList;
            m_paramKind.Items.AddRange(new object[] { "Static text", "User prompt", "Data field" });
            m_paramKind.SelectedIndex = 0;
            m_appName.Width = m_executable.Width = m_text.Width = 260;
            // The application name and executable rows exist only when a new application is being
            // added. Other modes show the parameter rows alone.
            if (mode == CmdLineAppWizardMode.AddApplication)
            {
                DialogLayout.AddRow(table, "Application", m_appName);
                DialogLayout.AddRow(table, "Executable", m_executable);
            }
            DialogLayout.AddRow(table, "Parameter kind", m_paramKind);
            DialogLayout.AddRow(table, "Parameter name", m_paramName);
            DialogLayout.AddRow(table, "Prefix", m_prefix);
            DialogLayout.AddRow(table, "Text / data field", m_text);

            // Filling from a parameter takes precedence over the application name. A data field
            // parameter keeps its field name in the shared text box, and the other kinds keep
            // their command text there.
            if (parameter != null)
            {
                m_paramName.Text = parameter.Name;
                m_prefix.Text = parameter.CommandPrefix;
                m_text.Text = parameter is CommandLineParameterDataFieldLinked ? ((CommandLineParameterDataFieldLinked)parameter).LinkedDataFieldName : parameter.CommandText;
                // Kind index 2 is data field, 1 is user prompt and 0 is static text. The combo is
                // locked so an edit can never change the parameter's class.
                m_paramKind.SelectedIndex = parameter is CommandLineParameterDataFieldLinked ? 2 : (parameter is CommandLineParameterUserPrompt ? 1 : 0);
                m_paramKind.Enabled = false;
            }
            else if (application != null)
            {
                m_appName.Text = application.Name;
            }

            DialogLayout.AddOkCancel(this, table, new EventHandler(ok_Click));
        }

        private void ok_Click(object sender, EventArgs e)
        {
            // EditParameter with a null parameter falls through to the add path below and appends
            // a new parameter instead.
            if (m_mode == CmdLineAppWizardMode.EditParameter && m_parameter != null)
            {
                ApplyParameter(m_parameter);
            }
            else
            {
                if (m_mode == CmdLineAppWizardMode.AddApplication)
                {
                    m_application = new CommandLineEncodingApplication();
                    // An empty name box leaves the name the new application object starts with.
                    if (m_appName.Text.Length > 0)
                        m_application.Name = m_appName.Text;
                    m_application.ExecutablePath = m_executable.Text;
                    m_technology.AddActiveApplication(m_application);
                    AddedApplication = m_application;
                }
                // A parameter is added only when a name or a text was typed. Adding an application
                // with both boxes empty creates an application with no parameters.
                if (m_paramName.Text.Length > 0 || m_text.Text.Length > 0)
                {
                    CommandLineParameter parameter = m_paramKind.SelectedIndex == 2 ? new CommandLineParameterDataFieldLinked()
                        : (m_paramKind.SelectedIndex == 1 ? (CommandLineParameter)new CommandLineParameterUserPrompt() : new CommandLineParameterStaticText());
                    ApplyParameter(parameter);
                    // The new ID is one past the highest existing ID and at least 1. For example,
                    // existing IDs 1 and 4 give max(1, 2, 5) = 5, and an empty list gives 1.
                    uint id = 1;
                    foreach (CommandLineParameter existing in m_application.EncodeParams)
                        id = Math.Max(id, existing.ID + 1);
                    parameter.ID = id;
                    m_application.EncodeParams.Add(parameter);
                    AddedParameter = parameter;
                }
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The text box goes to LinkedDataFieldName for data field parameters and to CommandText
        /// for every other kind, matching how the constructor filled it.
        /// </summary>
        private void ApplyParameter(CommandLineParameter parameter)
        {
            parameter.Name = m_paramName.Text;
            parameter.CommandPrefix = m_prefix.Text;
            if (parameter is CommandLineParameterDataFieldLinked)
                ((CommandLineParameterDataFieldLinked)parameter).LinkedDataFieldName = m_text.Text;
            else
                parameter.CommandText = m_text.Text;
        }

        /// <summary>
        /// The application the wizard added (AddApplication), else null.
        /// </summary>
        public CommandLineEncodingApplication AddedApplication { get; private set; }

        /// <summary>
        /// The parameter the wizard added, else null.
        /// </summary>
        public CommandLineParameter AddedParameter { get; private set; }
    }
}
