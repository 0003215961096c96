/*
 * Edits a line object's properties in a panel built on PlainPropertiesControl. The constructor
 * adds one captioned editor per field, and each public property reads or writes its editor
 * directly, so the control keeps no separate copy of the values. A caller sets the properties
 * before the panel is shown and reads them back after OK.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Properties of a line: its end points, colour, width, style, print panel and visibility.
    /// </summary>
    public class LinePropertyControl : PlainPropertiesControl
    {
        private PointEditor m_start = new PointEditor();
        private PointEditor m_end = new PointEditor();
        private ColorDropdownControl m_lineColor = new ColorDropdownControl();
        /// <summary>
        /// The LineWidth setter clamps widths into 0 to 1000, so a stored width of 1500 shows as
        /// 1000.
        /// </summary>
        private NumericUpDown m_lineWidth = CreateNumber(0, 1000);
        /// <summary>
        /// The enum combos start with no selection. The Panel, FieldVisibility and LineStyle
        /// getters unbox SelectedItem, so the matching setter must run before they are read.
        /// </summary>
        private ComboBox m_lineStyle = CreateEnumCombo(typeof(DashStyle));
        private ColorDropdownControl m_fillColor = new ColorDropdownControl();
        private ComboBox m_panel = CreateEnumCombo(typeof(PanelType));
        private ComboBox m_visibility = CreateEnumCombo(typeof(FieldVisibility));

        public LinePropertyControl(DataSourceManager dataSourceManager)
            : base(Properties.Resources.PropertyCaptionLine)
        {
            DataSourceManager = dataSourceManager;
            // Rows appear top to bottom in the order they are added here.
            AddRow(Properties.Resources.LineStartX, m_start);
            AddRow(Properties.Resources.LineEndX, m_end);
            AddRow("Color", m_lineColor);
            AddRow("Width", m_lineWidth);
            AddRow("Style", m_lineStyle);
            AddRow("Fill", m_fillColor);
            AddRow(Properties.Resources.Panel, m_panel);
            AddRow("Visibility", m_visibility);
        }

        internal DataSourceManager DataSourceManager { get; private set; }

        /// <summary>
        /// Held for the caller only. No editor shows or changes it, and the same holds for
        /// ViewGraphicsUnit.
        /// </summary>
        public TemplateBooleanExpression ConditionExpression { get; set; }

        public FieldVisibility FieldVisibility
        {
            get { return (FieldVisibility)m_visibility.SelectedItem; }
            set { m_visibility.SelectedItem = value; }
        }

        public GraphicsUnit ViewGraphicsUnit { get; set; }

        public Point StartPoint
        {
            get { return m_start.Value; }
            set { m_start.Value = value; }
        }

        public Point EndPoint
        {
            get { return m_end.Value; }
            set { m_end.Value = value; }
        }

        public PanelType Panel
        {
            get { return (PanelType)m_panel.SelectedItem; }
            set { m_panel.SelectedItem = value; }
        }

        /// <summary>
        /// A null colour is kept as Transparent in the dropdown and read back as null, so a real
        /// Transparent colour cannot be told apart from no colour.
        /// </summary>
        public Color? LineColor
        {
            get { return GetOptionalColor(m_lineColor); }
            set { SetOptionalColor(m_lineColor, value); }
        }

        public Color? FillColor
        {
            get { return GetOptionalColor(m_fillColor); }
            set { SetOptionalColor(m_fillColor, value); }
        }

        public uint LineWidth
        {
            get { return (uint)m_lineWidth.Value; }
            set { SetNumber(m_lineWidth, value); }
        }

        public DashStyle LineStyle
        {
            get { return (DashStyle)m_lineStyle.SelectedItem; }
            set { m_lineStyle.SelectedItem = value; }
        }
    }
}
