/*
 * Provides the base panel for property editors. A derived constructor passes its caption, calls
 * AddRow once for each editor, and uses the static helpers to build and fill those editors. AddRow
 * fills the two-column table row by row, with the caption in the first column and the editor in
 * the second. The OK and Cancel buttons carry DialogResult values, and AcceptButton and
 * CancelButton hand them to whatever hosts the panel. PointEditor, declared alongside, is one such
 * editor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Base of the plain property panels shown in a PropertiesDialog: a two-column table of
    /// captions and editors with OK and Cancel buttons below.
    /// </summary>
    public class PlainPropertiesControl : UserControl, IPropertiesControl
    {
        private TableLayoutPanel m_table = new TableLayoutPanel();
        private Button m_okButton = new Button();
        private Button m_cancelButton = new Button();
        /// <summary>
        /// Returned unchanged by PropertyCaption. It is empty when the parameterless constructor is
        /// used.
        /// </summary>
        private string m_caption;

        public PlainPropertiesControl() : this(String.Empty)
        {
        }

        protected PlainPropertiesControl(string caption)
        {
            m_caption = caption;
            m_table.Dock = DockStyle.Fill;
            m_table.ColumnCount = 2;
            m_table.AutoScroll = true;
            m_table.Padding = new Padding(6);

            FlowLayoutPanel buttons = new FlowLayoutPanel();
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 34;
            m_okButton.Text = "OK";
            m_okButton.DialogResult = DialogResult.OK;
            m_cancelButton.Text = "Cancel";
            m_cancelButton.DialogResult = DialogResult.Cancel;
            // With RightToLeft flow the first control added sits rightmost, so Cancel ends at the
            // right edge with OK to its left.
            buttons.Controls.Add(m_cancelButton);
            buttons.Controls.Add(m_okButton);

            // WinForms docks the last-added control first, so the buttons take the bottom strip
            // before the table fills what is left. Adding them in the other order would let the
            // filled table cover the buttons.
            Controls.Add(m_table);
            Controls.Add(buttons);
            Size = new Size(420, 360);
        }

        /// <summary>
        /// Adds a captioned editor as the next row.
        /// </summary>
        protected T AddRow<T>(string caption, T editor) where T : System.Windows.Forms.Control
        {
            Label label = new Label();
            label.Text = caption;
            label.AutoSize = true;
            // At the top of its row, beside the top of its editor: the table's last row takes the
            // rest of its height, so a caption centred in it stood apart from its editor.
            label.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            label.Margin = new Padding(3, 6, 3, 3);
            // The table has two columns, so each label lands in the first column and its editor in
            // the second column of the same row.
            m_table.Controls.Add(label);
            m_table.Controls.Add(editor);
            // The editor is returned so a caller can add it and keep a reference to it in one
            // expression.
            return editor;
        }

        protected static ComboBox CreateEnumCombo(Type enumType)
        {
            ComboBox combo = new ComboBox();
            combo.DropDownStyle = ComboBoxStyle.DropDownList;
            combo.Width = 180;
            foreach (object value in Enum.GetValues(enumType))
            {
                // Enum.GetValues yields one entry per name, so aliased names give equal values
                // twice. The Contains check keeps a single list item per value.
                if (!combo.Items.Contains(value))
                    combo.Items.Add(value);
            }
            // Visibility lists get the same display names as the text formatting page, through its
            // shared formatter.
            if (enumType == typeof(FieldVisibility))
            {
                combo.FormattingEnabled = true;
                combo.Format += TextFormattingControl.FormatVisibility;
            }
            return combo;
        }

        /// <summary>Shows a data type list's type by its name (an enum's ToString may give an alias on Mono).</summary>
        internal static void FormatDataType(object sender, ListControlConvertEventArgs e)
        {
            // Runs for each list item once FormattingEnabled is set. It replaces only the shown
            // text, while SelectedItem stays the enum value.
            switch ((Template.DataField.DataFieldType)e.ListItem)
            {
            case Template.DataField.DataFieldType.Image:
                e.Value = "Image";
                break;
            case Template.DataField.DataFieldType.Number64:
                e.Value = Properties.Resources.DataFieldTypeNumeric;
                break;
            case Template.DataField.DataFieldType.Photo:
                e.Value = Properties.Resources.ImageTypePhoto;
                break;
            case Template.DataField.DataFieldType.Signature:
                e.Value = Properties.Resources.ImageTypeSignature;
                break;
            default:
                e.Value = DataFieldProperties.GetDataFieldTypeString((Template.DataField.DataFieldType)e.ListItem);
                break;
            }
        }

        protected static NumericUpDown CreateNumber(decimal minimum, decimal maximum)
        {
            NumericUpDown number = new NumericUpDown();
            number.Minimum = minimum;
            number.Maximum = maximum;
            return number;
        }

        /// <summary>
        /// Clamps into the control's range because NumericUpDown.Value throws when set outside
        /// Minimum..Maximum. For example, 1500 with a maximum of 1000 becomes 1000.
        /// </summary>
        protected static void SetNumber(NumericUpDown number, decimal value)
        {
            number.Value = Math.Max(number.Minimum, Math.Min(number.Maximum, value));
        }

        protected static Color? GetOptionalColor(ColorDropdownControl dropdown)
        {
            // Transparent stands for no colour. This getter maps it to null, and SetOptionalColor
            // maps null back to it.
            return dropdown.SelectedColor == Color.Transparent ? (Color?)null : dropdown.SelectedColor;
        }

        protected static void SetOptionalColor(ColorDropdownControl dropdown, Color? color)
        {
            dropdown.SelectedColor = color.HasValue ? color.Value : Color.Transparent;
        }

        public virtual string PropertyCaption
        {
            get { return m_caption; }
        }

        public System.Windows.Forms.Control PropertyControl
        {
            get { return this; }
        }

        public new IButtonControl AcceptButton
        {
            get { return m_okButton; }
        }

        public IButtonControl CancelButton
        {
            get { return m_cancelButton; }
        }
    }

    /// <summary>
    /// Editor of a point as two numbers (card units).
    /// </summary>
    public class PointEditor : FlowLayoutPanel
    {
        private NumericUpDown m_x = new NumericUpDown();
        private NumericUpDown m_y = new NumericUpDown();

        public PointEditor()
        {
            AutoSize = true;
            foreach (NumericUpDown number in new NumericUpDown[] { m_x, m_y })
            {
                number.Minimum = -100000;
                number.Maximum = 100000;
                number.Width = 70;
                Controls.Add(number);
            }
        }

        public Point Value
        {
            get { return new Point((int)m_x.Value, (int)m_y.Value); }
            set
            {
                // Values beyond ±100000 are clamped rather than rejected, so (250000, -5) shows as
                // (100000, -5).
                m_x.Value = Math.Max(m_x.Minimum, Math.Min(m_x.Maximum, value.X));
                m_y.Value = Math.Max(m_y.Minimum, Math.Min(m_y.Maximum, value.Y));
            }
        }
    }
}
