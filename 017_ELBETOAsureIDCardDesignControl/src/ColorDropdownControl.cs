/*
 * Shows the selected colour on a flat button. Clicking it drops a menu below with "None", which
 * sets Transparent, and "More Colors...", which opens a colour dialog that starts at the current
 * colour. Every change goes through SelectedColor, which ignores repeated values, updates the
 * swatch and raises ColorChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// A colour picker: a swatch button that drops down "No colour" (Transparent) and a colour
    /// dialog. Transparent stands for "none" in the property controls.
    /// </summary>
    public class ColorDropdownControl : UserControl
    {
        private Button m_swatch = new Button();
        private ContextMenuStrip m_menu = new ContextMenuStrip();
        /// <summary>
        /// Starts as Empty, which the swatch shows as "None", the same as Transparent.
        /// </summary>
        private Color m_selectedColor = Color.Empty;

        public event EventHandler ColorChanged;

        public ColorDropdownControl()
        {
            m_swatch.Dock = DockStyle.Fill;
            m_swatch.FlatStyle = FlatStyle.Flat;
            m_swatch.Click += new EventHandler(m_swatch_Click);
            m_swatch.Text = "None";
            m_menu.Items.Add("None", null, delegate { SelectedColor = Color.Transparent; });
            m_menu.Items.Add("More Colors...", null, delegate { ChooseColor(); });
            Controls.Add(m_swatch);
            Size = new Size(60, 22);
        }

        [DefaultValue(typeof(Color), "")]
        public Color SelectedColor
        {
            get { return m_selectedColor; }
            set
            {
                // Assigning the current value returns before the event, so picking "None" twice
                // raises ColorChanged only once.
                if (m_selectedColor == value)
                    return;
                m_selectedColor = value;
                // Any colour with alpha 0 counts as none; for example, Color.FromArgb(0, 255, 0,
                // 0) shows the system control colour and the text "None".
                m_swatch.BackColor = (value.IsEmpty || value.A == 0) ? SystemColors.Control : value;
                m_swatch.Text = (value.IsEmpty || value.A == 0) ? "None" : String.Empty;
                if (ColorChanged != null)
                    ColorChanged(this, EventArgs.Empty);
            }
        }

        private void m_swatch_Click(object sender, EventArgs e)
        {
            // Opens the menu at the swatch's bottom-left corner, so it drops down below the
            // button.
            m_menu.Show(m_swatch, new Point(0, m_swatch.Height));
        }

        private void ChooseColor()
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.FullOpen = true;
                // An empty or fully transparent colour leaves the dialog at its own default
                // colour.
                if (!m_selectedColor.IsEmpty && m_selectedColor.A != 0)
                    dialog.Color = m_selectedColor;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    SelectedColor = dialog.Color;
            }
        }
    }
}
