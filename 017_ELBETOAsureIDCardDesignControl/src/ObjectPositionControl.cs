/*
 * Shows an object's left, top, width and height in four spin editors using the view's unit, while
 * callers read and write them as integers in the object's unit. Setting ObjectLocation or
 * ObjectSize records the incoming value as the original and writes converted values into the
 * editors with their change handlers detached. Only a later user edit raises an axis's changed
 * flag, and reads convert just the flagged axes, returning the recorded original for the rest.
 * ViewGraphicsUnit should be set before the location and size, because its setter only reformats
 * the editors and does not reconvert values already shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// This is the UserControl for the Object Position and Size
    /// </summary>
    public partial class ObjectPositionControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Per-axis flags raised by the EditValueChanged handlers; nothing in this class clears
        /// them, so once an axis is edited every later read converts that editor's value instead of
        /// returning the recorded original.
        /// </summary>
        bool bLeftPosChanged;
        bool bTopPosChanged;
        bool bWidthChanged;
        bool bHeightChanged;

        bool m_sizeControlsEnabled = true;
        /// <summary>
        /// Defaults used if callers never set the units: values are stored in Document units and
        /// displayed in inches.
        /// </summary>
        GraphicsUnit m_objectGraphicsUnit = GraphicsUnit.Document;
        GraphicsUnit m_viewGraphicsUnit = GraphicsUnit.Inch;
        /// <summary>
        /// Last values passed to the setters, in object units, returned as they are for unedited
        /// axes so those values skip a lossy round trip through the view unit.
        /// </summary>
        Point m_originalObjectLocation = Point.Empty;
        Size m_originalObjectSize = Size.Empty;
        /// <summary>
        /// Kept in left, top, width, height order so ViewGraphicsUnit can apply one format and
        /// increment to every editor in a loop.
        /// </summary>
        List<DevExpress.XtraEditors.SpinEdit> m_positionControls = new List<DevExpress.XtraEditors.SpinEdit>(4); // left,top,width,height

        /// <summary>
        /// Constructor
        /// </summary>
        public ObjectPositionControl()
        {
            // Must run first: the spin editors added to m_positionControls below exist only after
            // InitializeComponent, and the resource strings then replace the designer's label
            // text.
            InitializeComponent();

            //set resources
            groupControl1.Text = Properties.Resources.Placement;
            leftLabel.Text = Properties.Resources.PositionLeft;
            topLabel.Text = Properties.Resources.PositionTop;
            widthLabel.Text = Properties.Resources.SizeWidth;
            heightLabel.Text = Properties.Resources.SizeHeight;
            labelControl1.Text = Properties.Resources.Panel;

            //add items
            m_positionControls.Add(leftPosSpinEdit);
            m_positionControls.Add(topPosSpinEdit);
            m_positionControls.Add(widthSpinEdit);
            m_positionControls.Add(heightSpinEdit);
        }

        /// <summary>
        /// Enable position controls
        /// </summary>
        public bool EnablePositionControls
        {
            // Only the left editor is read, since the setter always enables or disables left and
            // top together.
            get { return leftPosSpinEdit.Enabled; }
            set { leftPosSpinEdit.Enabled = topPosSpinEdit.Enabled = value; }
        }

        /// <summary>
        /// Graphics Unit used on the view
        /// </summary>
        public GraphicsUnit ViewGraphicsUnit
        {
            get { return m_viewGraphicsUnit; }
            set
            {
                m_viewGraphicsUnit = value;
                // All three lookups index RulerUnitDictionary by the new unit; the editors'
                // current values are left unconverted.
                string formatString = RulerInfo.RulerUnitDictionary[value].FormatString;
                decimal increment = (decimal)(RulerInfo.RulerUnitDictionary[value].UnitIncrement);
                SizeF customSizeMax = RulerInfo.RulerUnitDictionary[value].CustomSizeMax;

                foreach (DevExpress.XtraEditors.SpinEdit spinEdit in m_positionControls)
                {
                    spinEdit.Properties.DisplayFormat.FormatString = formatString;
                    spinEdit.Properties.EditFormat.FormatString = formatString;
                    spinEdit.Properties.EditMask = formatString;
                    spinEdit.Properties.Increment = increment;
                }

                // Position and size share a ceiling per axis: left and width are capped by the
                // custom size's width, top and height by its height.
                leftPosSpinEdit.Properties.MaxValue = (decimal)customSizeMax.Width;
                topPosSpinEdit.Properties.MaxValue = (decimal)customSizeMax.Height;

                widthSpinEdit.Properties.MaxValue = (decimal)customSizeMax.Width;
                heightSpinEdit.Properties.MaxValue = (decimal)customSizeMax.Height;

            }
        }

        /// <summary>
        /// Graphics Unit used on the physical object
        /// </summary>
        public GraphicsUnit ObjectGraphicsUnit
        {
            get { return m_objectGraphicsUnit; }
            set { m_objectGraphicsUnit = value; }
        }

        /// <summary>
        /// Object position
        /// </summary>
        public Rectangle ObjectPosition
        {
            get { return new Rectangle(ObjectLocation, ObjectSize); }
            set
            {
                this.ObjectLocation = value.Location;
                this.ObjectSize = value.Size;
            }
        }

        /// <summary>
        /// Object position
        /// </summary>
        public Point ObjectLocation
        {
            get
            {
                // A flagged axis is converted from view to object units and truncated by the int
                // cast, so a converted 12.9 becomes 12; an unflagged axis returns
                // m_originalObjectLocation exactly.
                return new Point(
                    (bLeftPosChanged) ? (int)UnitConverter.ConvertUnits(CreateGraphics(), Orientation.Horizontal, (float)leftPosSpinEdit.Value, ViewGraphicsUnit, ObjectGraphicsUnit) : m_originalObjectLocation.X,
                    (bTopPosChanged) ? (int)UnitConverter.ConvertUnits(CreateGraphics(), Orientation.Horizontal, (float)topPosSpinEdit.Value, ViewGraphicsUnit, ObjectGraphicsUnit) : m_originalObjectLocation.Y
                    );
            }
            set
            {
                // Stored before the editors are touched so a read before any user edit returns
                // this exact point.
                m_originalObjectLocation = value;
                // Detaching the handlers keeps the programmatic writes below from raising
                // bLeftPosChanged and bTopPosChanged, which would otherwise make the next read
                // convert back a rounded value.
                leftPosSpinEdit.EditValueChanged -= new EventHandler(leftPosSpinEdit_EditValueChanged);
                topPosSpinEdit.EditValueChanged -= new EventHandler(topPosSpinEdit_EditValueChanged);

                leftPosSpinEdit.Value = (decimal)UnitConverter.ConvertUnits(CreateGraphics(), Orientation.Horizontal, (float)value.X, ObjectGraphicsUnit, ViewGraphicsUnit);
                topPosSpinEdit.Value = (decimal)UnitConverter.ConvertUnits(CreateGraphics(), Orientation.Vertical, (float)value.Y, ObjectGraphicsUnit, ViewGraphicsUnit);

                leftPosSpinEdit.EditValueChanged += new EventHandler(leftPosSpinEdit_EditValueChanged);
                topPosSpinEdit.EditValueChanged += new EventHandler(topPosSpinEdit_EditValueChanged);
            }
        }

        /// <summary>
        /// Object size
        /// </summary>
        public Size ObjectSize
        {
            get
            {
                // Same rule as ObjectLocation: only edited axes are converted back and truncated
                // to whole object units.
                return new Size(
                    (bWidthChanged) ? (int)UnitConverter.ConvertUnits(CreateGraphics(), Orientation.Horizontal, (float)widthSpinEdit.Value, ViewGraphicsUnit, ObjectGraphicsUnit) : m_originalObjectSize.Width,
                    (bHeightChanged) ? (int)UnitConverter.ConvertUnits(CreateGraphics(), Orientation.Horizontal, (float)heightSpinEdit.Value, ViewGraphicsUnit, ObjectGraphicsUnit) : m_originalObjectSize.Height
                    );
            }
            set
            {
                // Mirrors the ObjectLocation setter: record the original, write the converted
                // width and height with their handlers detached, then reattach them so user edits
                // raise the flags again.
                m_originalObjectSize = value;
                widthSpinEdit.EditValueChanged -= new EventHandler(widthSpinEdit_EditValueChanged);
                heightSpinEdit.EditValueChanged -= new EventHandler(heightSpinEdit_EditValueChanged);

                widthSpinEdit.Value = (decimal)UnitConverter.ConvertUnits(CreateGraphics(), Orientation.Horizontal, (float)value.Width, ObjectGraphicsUnit, ViewGraphicsUnit);
                heightSpinEdit.Value = (decimal)UnitConverter.ConvertUnits(CreateGraphics(), Orientation.Vertical, (float)value.Height, ObjectGraphicsUnit, ViewGraphicsUnit);

                widthSpinEdit.EditValueChanged += new EventHandler(widthSpinEdit_EditValueChanged);
                heightSpinEdit.EditValueChanged += new EventHandler(heightSpinEdit_EditValueChanged);
            }
        }

        /// <summary>
        /// Which panel is this associated with
        /// </summary>
        public PanelType Panel
        {
            get { return printPanelsComboBox1.Panel; }
            set { printPanelsComboBox1.Panel = value; }
        }

        /// <summary>
        /// Enable/Disable size controls
        /// </summary>
        internal bool SizeControlsEnabled
        {
            get { return m_sizeControlsEnabled; }
            // The chained assignment gives both size labels, both size editors and
            // m_sizeControlsEnabled the same value.
            set { widthLabel.Enabled = heightLabel.Enabled = widthSpinEdit.Enabled = heightSpinEdit.Enabled = m_sizeControlsEnabled = value; }
        }

        /// <summary>
        /// Label for the left position
        /// </summary>
        internal string LeftLabelText
        {
            get { return leftLabel.Text; }
            set { leftLabel.Text = value; }
        }

        /// <summary>
        /// Label for the top position
        /// </summary>
        internal string TopLabelText
        {
            get { return topLabel.Text; }
            set { topLabel.Text = value; }
        }

        /// <summary>
        /// Label for the width
        /// </summary>
        internal string WidthLabelText
        {
            get { return widthLabel.Text; }
            set { widthLabel.Text = value; }
        }

        /// <summary>
        /// Label for the height
        /// </summary>
        internal string HeightLabelText
        {
            get { return heightLabel.Text; }
            set { heightLabel.Text = value; }
        }

        private void leftPosSpinEdit_EditValueChanged(object sender, EventArgs e)
        {
            // Runs only for edits made while the handler is attached, which excludes the writes
            // inside the ObjectLocation setter.
            bLeftPosChanged = true;
        }

        private void widthSpinEdit_EditValueChanged(object sender, EventArgs e)
        {
            bWidthChanged = true;
        }

        private void topPosSpinEdit_EditValueChanged(object sender, EventArgs e)
        {
            bTopPosChanged = true;
        }

        private void heightSpinEdit_EditValueChanged(object sender, EventArgs e)
        {
            bHeightChanged = true;
        }

        /// <summary>
        /// Attached in the designer to the width and height editors only.
        /// </summary>
        private void SpinEdit_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            //only allow positive values
            float x;
            // Cancels the pending value when its text contains a minus sign, does not parse as a
            // float, or parses below zero; for example "-0" is refused by the minus check alone,
            // while "1.25" passes all three.
            if (e.NewValue.ToString().Contains("-") || !float.TryParse(e.NewValue.ToString(), out x) || x < 0)
                e.Cancel = true;
        }

    }
}
