/*
 * Lets a user edit a rounded corner's width and height in a display unit while the caller works in
 * an object unit. Callers should set ObjectGraphicsUnit and ViewGraphicsUnit before ObjectSize or
 * CornerSizeMax, because those setters convert with whatever units are current at that moment.
 * ViewGraphicsUnit applies the ruler format, step and limits to both spin edits. ObjectSize
 * converts the size from object units to view units and writes it into the spin edits with their
 * change handlers detached. Reading ObjectSize converts back only the dimensions the user edited,
 * so an untouched dimension returns exactly the size passed in, with no rounding loss.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.AsureID.Template;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace ELBETO.AsureID.CardDesign.Control
{
    public partial class RoundedCornerSizeControl : XtraUserControl
    {
        /// <summary>
        /// Holds both spin edits, added in the constructor, so the unit setter can format them in
        /// one loop.
        /// </summary>
        private List<SpinEdit> m_positionControls = new List<SpinEdit>(2);

        private GraphicsUnit m_objectGraphicsUnit = GraphicsUnit.Document;
        private GraphicsUnit m_viewGraphicsUnit = GraphicsUnit.Inch;

        private Point m_originalObjectLocation = Point.Empty;
        private Size m_originalObjectSize = Size.Empty;		// Size of the object in specified ObjectGraphicsUnit.

        /// <summary>
        /// The EditValueChanged handlers set these when the user edits a dimension. ObjectSize
        /// reads them to choose between converting the spin value and returning the stored size.
        /// Nothing shown resets them, so once true they stay true for the life of the control.
        /// </summary>
        private bool bWidthChanged = false;
        private bool bHeightChanged = false;

        public GraphicsUnit ViewGraphicsUnit
        {
            get
            {
                return m_viewGraphicsUnit;
            }
            set
            {
                m_viewGraphicsUnit = value;

                // The format string, step and maximum size all come from the ruler entry for the
                // chosen unit, so both spin edits show and step values with that unit's precision.
                var rulerInfo = RulerInfo.RulerUnitDictionary[value];
                String precision = rulerInfo.FormatString;
                Decimal increment = (Decimal)rulerInfo.UnitIncrement;
                // These limits are replaced if CornerSizeMax is set afterwards, and the same holds
                // the other way round, so whichever setter runs last decides MaxValue.
                SizeF maxUnitsSize = RulerInfo.RulerUnitDictionary[value].CustomSizeMax;

                // Modify current RepositoryItemSpinEdit values to the specified display format.
                foreach (SpinEdit control in m_positionControls)
                {
                    control.Properties.DisplayFormat.FormatString = precision;
                    control.Properties.EditFormat.FormatString = precision;
                    control.Properties.EditMask = precision;
                    control.Properties.Increment = increment;
                }

                // Adjust maximum values based on graphic units.
                widthSpinEdit.Properties.MaxValue = (Decimal)maxUnitsSize.Width;
                heightSpinEdit.Properties.MaxValue = (Decimal)maxUnitsSize.Height;
            }
        }

        public GraphicsUnit ObjectGraphicsUnit
        {
            get
            {
                return m_objectGraphicsUnit;
            }
            set
            {
                m_objectGraphicsUnit = value;
            }
        }

        public Size ObjectSize
        {
            get
            {
                int objectWidth;
                int objectHeight;
                // An edited dimension is converted from view units back to object units and
                // truncated by the int cast. For example, if the conversion yields 125.6, the
                // result is 125. An unedited dimension returns the stored original unchanged.
                if (bWidthChanged)
                    objectWidth = (int)UnitConverter.ConvertUnits(this.CreateGraphics(), Orientation.Horizontal, (float)widthSpinEdit.Value, ViewGraphicsUnit, ObjectGraphicsUnit);
                else
                    objectWidth = m_originalObjectSize.Width;
                if (bHeightChanged)
                    objectHeight = (int)UnitConverter.ConvertUnits(this.CreateGraphics(), Orientation.Horizontal, (float)heightSpinEdit.Value, ViewGraphicsUnit, ObjectGraphicsUnit);
                else
                    objectHeight = m_originalObjectSize.Height;
                return new Size(objectWidth, objectHeight);
            }

            set
            {
                m_originalObjectSize = value;

                // The handlers are detached while the values are written, so these programmatic
                // updates do not set bWidthChanged or bHeightChanged and make the getter convert
                // values the user never touched.
                widthSpinEdit.EditValueChanged -= new System.EventHandler(this.widthSpinEdit_EditValueChanged);
                heightSpinEdit.EditValueChanged -= new System.EventHandler(this.heightSpinEdit_EditValueChanged);

                widthSpinEdit.Value = (Decimal)UnitConverter.ConvertUnits(this.CreateGraphics(), Orientation.Horizontal, value.Width, ObjectGraphicsUnit, ViewGraphicsUnit);
                heightSpinEdit.Value = (Decimal)UnitConverter.ConvertUnits(this.CreateGraphics(), Orientation.Vertical, value.Height, ObjectGraphicsUnit, ViewGraphicsUnit);

                widthSpinEdit.EditValueChanged += new System.EventHandler(this.widthSpinEdit_EditValueChanged);
                heightSpinEdit.EditValueChanged += new System.EventHandler(this.heightSpinEdit_EditValueChanged);
            }
        }

        public Size CornerSizeMax
        {
            set
            {
                // Each limit is half the given size, halved with integer division before
                // conversion. For example, a width of 301 object units allows up to 150 object
                // units, expressed in view units.
                widthSpinEdit.Properties.MaxValue = (Decimal)UnitConverter.ConvertUnits(this.CreateGraphics(), Orientation.Horizontal, value.Width / 2, ObjectGraphicsUnit, ViewGraphicsUnit);
                heightSpinEdit.Properties.MaxValue = (Decimal)UnitConverter.ConvertUnits(this.CreateGraphics(), Orientation.Vertical, value.Height / 2, ObjectGraphicsUnit, ViewGraphicsUnit);
            }
        }

        public RoundedCornerSizeControl()
        {
            InitializeComponent();

            // Put the position controls in a List to make coding more compact.
            m_positionControls.Add(this.widthSpinEdit);
            m_positionControls.Add(this.heightSpinEdit);
        }

        private void widthSpinEdit_EditValueChanged(object sender, EventArgs e)
        {
            bWidthChanged = true;
        }

        private void heightSpinEdit_EditValueChanged(object sender, EventArgs e)
        {
            bHeightChanged = true;
        }

        /// <summary>
        /// Cancels any pending value whose text contains a minus sign or does not parse as a float.
        /// So "-0.5" and "abc" are rejected while "2.50" is accepted, and a rejected edit keeps its
        /// previous value.
        /// </summary>
        private void SpinEdit_EditValueChanging(object sender, ChangingEventArgs e)
        {
            float fvalue;
            //Check number or not
            if (!e.NewValue.ToString().Contains("-") && float.TryParse(e.NewValue.ToString(), out fvalue))
            {
                //Check number negative or not
                if (fvalue < 0)
                {
                    e.Cancel = true;
                }
            }
            //Not number
            else
            {
                e.Cancel = true;
            }
        }
    }
}
