/*
 * Shows a text object's formatting in a two-column table of editors, with each public property
 * mapped onto one or more of them. Every editor's change event runs OnPropertyChanged, which
 * raises FormattingPropertyChanged unless m_updating is set. Coordinates and the sizing-flag code
 * set m_updating while they write, so their writes stay silent, while writes through the other
 * setters are reported like user edits. The single sizing check box stands for one of two stored
 * flags, chosen by AutoSizingMode. ShowSizingFlag copies the active flag into the box, and
 * m_autoSize_CheckedChanged copies the box back. Several properties, such as Panel, PenId and
 * DisplayCondition, are only stored for the caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// The text formatting page of the text, data field and compound field properties: font,
    /// colours, alignment, sizing, rotation, frame, fill, position and visibility of a text
    /// object. Every change raises FormattingPropertyChanged.
    /// </summary>
    public class TextFormattingControl : UserControl
    {
        private TableLayoutPanel m_table = new TableLayoutPanel();
        // the editor lists the installed fonts and shows a name's underscore and descenders whole (a plain combo box cut them on Mono)
        private DevExpress.XtraEditors.FontEdit m_fontName = new DevExpress.XtraEditors.FontEdit();
        private NumericUpDown m_fontHeight = new NumericUpDown();
        private CheckBox m_bold = new CheckBox();
        private CheckBox m_italic = new CheckBox();
        private CheckBox m_underline = new CheckBox();
        private ColorDropdownControl m_fontColor = new ColorDropdownControl();
        private ComboBox m_hAlign = new ComboBox();
        private ComboBox m_vAlign = new ComboBox();
        private CheckBox m_autoSize = new CheckBox();
        private CheckBox m_wordWrap = new CheckBox();
        private ComboBox m_rotation = new ComboBox();
        private ColorDropdownControl m_fillColor = new ColorDropdownControl();
        private ColorDropdownControl m_frameColor = new ColorDropdownControl();
        private NumericUpDown m_frameWidth = new NumericUpDown();
        private ComboBox m_visibility = new ComboBox();
        /// <summary>
        /// Holds X, Y, width and height, in that order, as Coordinates reads and writes them.
        /// </summary>
        private NumericUpDown[] m_position = new NumericUpDown[4];
        private Label m_autoSizeLabel;
        /// <summary>
        /// The two sizing flags live here rather than in m_autoSize, which shows only the one
        /// AutoSizingMode selects. The other flag keeps its value while it is not shown.
        /// </summary>
        private bool m_reduceFontSizeToFit;
        private bool m_autoSizeStaticText;
        private AutoSizingMode m_autoSizingMode = AutoSizingMode.AutoSize;
        /// <summary>
        /// True while code writes to editors, so that OnPropertyChanged stays silent for those
        /// writes.
        /// </summary>
        private bool m_updating;

        public event EventHandler FormattingPropertyChanged;
        public event GetFieldListInfo GetCurrentFieldListInfo;

        public TextFormattingControl()
        {
            m_table.Dock = DockStyle.Fill;
            m_table.ColumnCount = 2;
            m_table.AutoScroll = true;
            Controls.Add(m_table);

            // Gives the font editor the same width as the alignment lists, which still have their
            // default width at this point.
            m_fontName.Width = m_hAlign.Width;
            m_fontHeight.DecimalPlaces = 1;
            m_fontHeight.Minimum = 1;
            m_fontHeight.Maximum = 500;
            // The starting size must lie within the 1 to 500 range set just above, or
            // NumericUpDown throws.
            m_fontHeight.Value = 12;
            m_bold.Text = "Bold";
            m_italic.Text = "Italic";
            m_underline.Text = "Underline";
            foreach (ComboBox align in new ComboBox[] { m_hAlign, m_vAlign })
            {
                align.DropDownStyle = ComboBoxStyle.DropDownList;
                // These are boxed StringAlignment values. HAlign and VAlign unbox SelectedItem
                // back to the enum.
                align.Items.AddRange(new object[] { StringAlignment.Near, StringAlignment.Center, StringAlignment.Far });
                align.SelectedIndex = 0;
            }
            m_rotation.DropDownStyle = ComboBoxStyle.DropDownList;
            // These are boxed ints. RotationAngle may add other angles after these four.
            m_rotation.Items.AddRange(new object[] { 0, 90, 180, 270 });
            m_rotation.SelectedIndex = 0;
            m_visibility.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (FieldVisibility visibility in Enum.GetValues(typeof(FieldVisibility)))
            {
                // Skips the repeated values that Enum.GetValues returns for aliases, so each value
                // appears once.
                if (!m_visibility.Items.Contains(visibility))
                    m_visibility.Items.Add(visibility);
            }
            m_visibility.FormattingEnabled = true;
            m_visibility.Format += FormatVisibility;
            // Minimum stays 0, which matches the unsigned FrameWidth.
            m_frameWidth.Maximum = 1000;
            m_wordWrap.Checked = true;

            FlowLayoutPanel style = new FlowLayoutPanel();
            style.AutoSize = true;
            style.Controls.AddRange(new System.Windows.Forms.Control[] { m_bold, m_italic, m_underline });
            FlowLayoutPanel position = new FlowLayoutPanel();
            position.AutoSize = true;
            for (int i = 0; i < m_position.Length; i++)
            {
                m_position[i] = new NumericUpDown();
                m_position[i].Minimum = -100000;
                m_position[i].Maximum = 100000;
                m_position[i].Width = 70;
                position.Controls.Add(m_position[i]);
                // The position boxes are wired here because they are created in this loop. The
                // other editors are wired at the end, after their starting values are set, so
                // those starting values raise no event.
                m_position[i].ValueChanged += new EventHandler(OnPropertyChanged);
            }

            AddRow("Font", m_fontName);
            AddRow("Size", m_fontHeight);
            AddRow("Style", style);
            AddRow("Font color", m_fontColor);
            AddRow("Horizontal alignment", m_hAlign);
            AddRow("Vertical alignment", m_vAlign);
            // The label is kept so AutoSizingMode can switch its caption.
            m_autoSizeLabel = AddRow("Auto size", m_autoSize);
            AddRow("Word wrap", m_wordWrap);
            AddRow("Rotation", m_rotation);
            AddRow("Fill color", m_fillColor);
            AddRow("Frame color", m_frameColor);
            AddRow("Frame width", m_frameWidth);
            AddRow("Position (X, Y, W, H)", position);
            // The table's last row takes the rest of its height: its caption stays at the top, beside its box.
            Label visibilityLabel = AddRow("Visibility", m_visibility);
            visibilityLabel.Anchor = AnchorStyles.Left | AnchorStyles.Top;
            visibilityLabel.Margin = new Padding(3, 6, 3, 3);

            m_fontName.TextChanged += new EventHandler(OnPropertyChanged);
            m_fontHeight.ValueChanged += new EventHandler(OnPropertyChanged);
            m_bold.CheckedChanged += new EventHandler(OnPropertyChanged);
            m_italic.CheckedChanged += new EventHandler(OnPropertyChanged);
            m_underline.CheckedChanged += new EventHandler(OnPropertyChanged);
            m_fontColor.ColorChanged += new EventHandler(OnPropertyChanged);
            m_hAlign.SelectedIndexChanged += new EventHandler(OnPropertyChanged);
            m_vAlign.SelectedIndexChanged += new EventHandler(OnPropertyChanged);
            // This box goes through its own handler, which first stores its state in the active
            // sizing flag.
            m_autoSize.CheckedChanged += new EventHandler(m_autoSize_CheckedChanged);
            m_wordWrap.CheckedChanged += new EventHandler(OnPropertyChanged);
            m_rotation.SelectedIndexChanged += new EventHandler(OnPropertyChanged);
            m_fillColor.ColorChanged += new EventHandler(OnPropertyChanged);
            m_frameColor.ColorChanged += new EventHandler(OnPropertyChanged);
            m_frameWidth.ValueChanged += new EventHandler(OnPropertyChanged);
            m_visibility.SelectedIndexChanged += new EventHandler(OnPropertyChanged);
        }

        private Label AddRow(string caption, System.Windows.Forms.Control control)
        {
            Label label = new Label();
            label.Text = caption;
            label.AutoSize = true;
            // Anchored left only, so the caption is centred vertically in its row.
            label.Anchor = AnchorStyles.Left;
            m_table.Controls.Add(label);
            m_table.Controls.Add(control);
            return label;
        }

        /// <summary>
        /// Shows a visibility by its own name (also for the lists CreateEnumCombo makes): on Mono an enum
        /// value with aliases may print as any of them.
        /// </summary>
        internal static void FormatVisibility(object sender, ListControlConvertEventArgs e) => e.Value = (FieldVisibility)e.ListItem switch
        {
            FieldVisibility.NonPrintable => "Non-printable",
            FieldVisibility.Conditional => "Conditional",
            FieldVisibility.Never => "Never",
            FieldVisibility.VisibleNoFocus => "Visible without focus",
            _ => "Visible"
        };

        private void OnPropertyChanged(object sender, EventArgs e)
        {
            // The event is suppressed while m_updating is true and skipped when nothing has
            // subscribed.
            if (!m_updating && FormattingPropertyChanged != null)
                FormattingPropertyChanged(this, EventArgs.Empty);
        }

        private void m_autoSize_CheckedChanged(object sender, EventArgs e)
        {
            // Writes only the flag the current mode shows. When ShowSizingFlag sets the box, this
            // writes back the same value and the event stays silent.
            if (m_autoSizingMode == AutoSizingMode.ReduceToFit)
                m_reduceFontSizeToFit = m_autoSize.Checked;
            else
                m_autoSizeStaticText = m_autoSize.Checked;
            OnPropertyChanged(sender, e);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal DataSourceManager DataSourceManager { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TemplateBooleanExpression DisplayCondition { get; set; }

        public FieldVisibility Visibility
        {
            // Returns the enum's default when nothing is selected. HAlign and VAlign, by contrast,
            // unbox SelectedItem directly.
            get { return m_visibility.SelectedItem == null ? default(FieldVisibility) : (FieldVisibility)m_visibility.SelectedItem; }
            set { m_visibility.SelectedItem = value; }
        }

        public string FontName
        {
            get { return m_fontName.Text; }
            set { m_fontName.Text = value; }
        }

        public float FontHeight
        {
            get { return (float)m_fontHeight.Value; }
            // The value is clamped to 1..500 before it is set, so 0.5 becomes 1 and 800 becomes
            // 500.
            set { m_fontHeight.Value = Math.Max(m_fontHeight.Minimum, Math.Min(m_fontHeight.Maximum, (decimal)value)); }
        }

        public Color FontColor
        {
            get { return m_fontColor.SelectedColor; }
            set { m_fontColor.SelectedColor = value; }
        }

        public FontStyle FontStyle
        {
            get
            {
                // Each checked box adds its flag, so Bold and Underline checked give Bold |
                // Underline.
                FontStyle style = FontStyle.Regular;
                if (m_bold.Checked) style |= FontStyle.Bold;
                if (m_italic.Checked) style |= FontStyle.Italic;
                if (m_underline.Checked) style |= FontStyle.Underline;
                return style;
            }
            set
            {
                // Flags other than these three, such as Strikeout, are dropped and never come back
                // from the getter.
                m_bold.Checked = (value & FontStyle.Bold) != 0;
                m_italic.Checked = (value & FontStyle.Italic) != 0;
                m_underline.Checked = (value & FontStyle.Underline) != 0;
            }
        }

        public StringAlignment HAlign
        {
            get { return (StringAlignment)m_hAlign.SelectedItem; }
            set { m_hAlign.SelectedItem = value; }
        }

        public StringAlignment VAlign
        {
            get { return (StringAlignment)m_vAlign.SelectedItem; }
            set { m_vAlign.SelectedItem = value; }
        }

        /// <summary>
        /// Which flag the sizing check box edits: AutoSizeStaticText (labels) or
        /// ReduceFontSizeToFit (data fields).
        /// </summary>
        public AutoSizingMode AutoSizingMode
        {
            get { return m_autoSizingMode; }
            set
            {
                // The mode must be stored before ShowSizingFlag runs, because it reads the mode to
                // pick which flag to show.
                m_autoSizingMode = value;
                m_autoSizeLabel.Text = value == AutoSizingMode.ReduceToFit ? "Reduce font to fit" : "Auto size";
                // Switching mode only changes what the box shows. Neither stored flag changes.
                ShowSizingFlag();
            }
        }

        public bool AutoSizeStaticText
        {
            get { return m_autoSizeStaticText; }
            set { m_autoSizeStaticText = value; ShowSizingFlag(); }
        }

        public bool ReduceFontSizeToFit
        {
            get { return m_reduceFontSizeToFit; }
            set { m_reduceFontSizeToFit = value; ShowSizingFlag(); }
        }

        private void ShowSizingFlag()
        {
            m_updating = true;
            // For example, with mode ReduceToFit, ReduceFontSizeToFit true and AutoSizeStaticText
            // false, the box is checked. Switching the mode to AutoSize unchecks it, and its
            // handler writes false back into AutoSizeStaticText, so both flags keep their values.
            m_autoSize.Checked = m_autoSizingMode == AutoSizingMode.ReduceToFit ? m_reduceFontSizeToFit : m_autoSizeStaticText;
            m_updating = false;
        }

        public bool WordWrap
        {
            get { return m_wordWrap.Checked; }
            set { m_wordWrap.Checked = value; }
        }

        public bool WordWrapEnabled
        {
            get { return m_wordWrap.Enabled; }
            // Disabling the box leaves the WordWrap check state as it was.
            set { m_wordWrap.Enabled = value; }
        }

        public int RotationAngle
        {
            get { return (int)m_rotation.SelectedItem; }
            set
            {
                // Brings any angle into 0..359, including negative ones: -90 gives 270 and 450
                // gives 90.
                int angle = ((value % 360) + 360) % 360;
                // Angles other than the four right angles, such as 45, are added to the list so
                // they can be selected and read back.
                if (!m_rotation.Items.Contains(angle))
                    m_rotation.Items.Add(angle);
                m_rotation.SelectedItem = angle;
            }
        }

        public Color? FrameColor
        {
            // Transparent stands for no frame colour, so null is written as Transparent and read
            // back as null.
            get { return m_frameColor.SelectedColor == Color.Transparent ? (Color?)null : m_frameColor.SelectedColor; }
            set { m_frameColor.SelectedColor = value.HasValue ? value.Value : Color.Transparent; }
        }

        public uint FrameWidth
        {
            get { return (uint)m_frameWidth.Value; }
            // Only the top needs clamping, since a uint is never below the minimum of 0. For
            // example, 2000 becomes 1000.
            set { m_frameWidth.Value = Math.Min(m_frameWidth.Maximum, value); }
        }

        public Color? FillColor
        {
            get { return m_fillColor.SelectedColor == Color.Transparent ? (Color?)null : m_fillColor.SelectedColor; }
            set { m_fillColor.SelectedColor = value.HasValue ? value.Value : Color.Transparent; }
        }

        public GraphicsUnit ViewGraphicsUnit { get; set; }

        /// <summary>
        /// Position and size in card (document) units.
        /// </summary>
        public Rectangle Coordinates
        {
            get { return new Rectangle((int)m_position[0].Value, (int)m_position[1].Value, (int)m_position[2].Value, (int)m_position[3].Value); }
            set
            {
                // Silences the four ValueChanged events, so loading a rectangle raises no
                // FormattingPropertyChanged. Each part must lie within ±100000, or NumericUpDown
                // throws.
                m_updating = true;
                m_position[0].Value = value.X;
                m_position[1].Value = value.Y;
                m_position[2].Value = value.Width;
                m_position[3].Value = value.Height;
                m_updating = false;
            }
        }

        public bool EnablePositionControls
        {
            // Reads only the first box, because the setter keeps all four alike.
            get { return m_position[0].Enabled; }
            set
            {
                foreach (NumericUpDown control in m_position)
                    control.Enabled = value;
            }
        }

        /// <summary>
        /// Stored for the caller. No editor shows it, and the same holds for PenId.
        /// </summary>
        public PanelType Panel { get; set; }

        public long PenId { get; set; }

        public bool ShowPrintOptions
        {
            get { return m_visibility.Visible; }
            // Toggles only the visibility list. Visible reads false while the control is not on
            // screen, whatever was set.
            set { m_visibility.Visible = value; }
        }

        /// <summary>
        /// The laser pen is chosen elsewhere; nothing here is laser-only.
        /// </summary>
        public void HideLaserFunctionalities()
        {
        }
    }
}
