/*
 * Edits a custom card width and height in a unit that the caller sets and the form only displays.
 * Setting CardSize loads both boxes and records the loaded values as the baseline.
 * CardWidthChanged and CardHeightChanged compare the current box values with that baseline, so the
 * caller should set CardSize before showing the form and read the flags after it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Asks for the width and height of a custom card size in the given unit, and tells which
    /// of the two the user changed.
    /// </summary>
    public class CustomCardSizeForm : Form
    {
        private NumericUpDown m_width = new NumericUpDown();
        private NumericUpDown m_height = new NumericUpDown();
        private Label m_unit = new Label();
        /// <summary>
        /// Baseline for the changed flags; it holds the values as read back from the boxes, after
        /// rounding and clamping.
        /// </summary>
        private SizeF m_initialSize;

        public CustomCardSizeForm()
        {
            Text = Properties.Resources.CardSizeCustom;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(280, 130);

            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 2;
            foreach (NumericUpDown number in new NumericUpDown[] { m_width, m_height })
            {
                number.DecimalPlaces = 3;
                number.Minimum = 0;
                number.Maximum = 100000;
            }
            table.Controls.Add(new Label { Text = Properties.Resources.SizeWidth, AutoSize = true });
            table.Controls.Add(m_width);
            table.Controls.Add(new Label { Text = Properties.Resources.SizeHeight, AutoSize = true });
            table.Controls.Add(m_height);
            m_unit.AutoSize = true;
            table.Controls.Add(m_unit);
            table.SetColumnSpan(m_unit, 2);

            DialogLayout.AddOkCancel(this, table, null);
            // Setting a unit here gives the label a Tag, so the getter's cast works even if the
            // caller never sets one.
            UnitOfMeasurement = GraphicsUnit.Inch;
        }

        public GraphicsUnit UnitOfMeasurement
        {
            get { return (GraphicsUnit)m_unit.Tag; }
            set
            {
                m_unit.Tag = value;
                m_unit.Text = value.ToString();
            }
        }

        public SizeF CardSize
        {
            get { return new SizeF((float)m_width.Value, (float)m_height.Value); }
            set
            {
                // Values are rounded to the boxes' three decimals and capped at 100000. For
                // example, 120000 loads as 100000 and 3.3749 loads as 3.375.
                m_width.Value = Math.Min(m_width.Maximum, (decimal)Math.Round(value.Width, 3));
                m_height.Value = Math.Min(m_height.Maximum, (decimal)Math.Round(value.Height, 3));
                // Reading CardSize back means the baseline matches the boxes exactly, so an
                // untouched dialog reports neither side as changed.
                m_initialSize = CardSize;
            }
        }

        public bool CardWidthChanged
        {
            get { return CardSize.Width != m_initialSize.Width; }
        }

        public bool CardHeightChanged
        {
            get { return CardSize.Height != m_initialSize.Height; }
        }
    }
}
