/*
 * Edits a font as name, size, style flags and colour, on the row layout provided by the base
 * properties control. The name list is filled once from the fonts installed on the machine. Each
 * property reads from or writes to its own editor, with no state kept apart from the editors.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Font name, size, style and colour of a data field's own font.
    /// </summary>
    public class FontSelectionControl : PlainPropertiesControl
    {
        private ComboBox m_fontName = new ComboBox();
        /// <summary>
        /// Size box accepts 1 to 500; one decimal is allowed below.
        /// </summary>
        private NumericUpDown m_fontHeight = CreateNumber(1, 500);
        private CheckBox m_bold = new CheckBox();
        private CheckBox m_italic = new CheckBox();
        private CheckBox m_underline = new CheckBox();
        private ColorDropdownControl m_fontColor = new ColorDropdownControl();

        public FontSelectionControl()
            : base(Properties.Resources.FontSettingsCaption)
        {
            // Only the family names are kept, so the collection can be disposed right after
            // filling the list.
            using (InstalledFontCollection fonts = new InstalledFontCollection())
            {
                foreach (FontFamily family in fonts.Families)
                    m_fontName.Items.Add(family.Name);
            }
            m_fontHeight.DecimalPlaces = 1;
            AddRow("Font", m_fontName);
            AddRow("Size", m_fontHeight);
            AddRow("Bold", m_bold);
            AddRow("Italic", m_italic);
            AddRow("Underline", m_underline);
            AddRow("Color", m_fontColor);
            Size = new Size(360, 260);
        }

        /// <summary>
        /// The name goes through the combo's text, so a name missing from the installed list is
        /// still shown and returned.
        /// </summary>
        public string FontName
        {
            get { return m_fontName.Text; }
            set { m_fontName.Text = value; }
        }

        public float FontHeight
        {
            get { return (float)m_fontHeight.Value; }
            set { SetNumber(m_fontHeight, (decimal)value); }
        }

        /// <summary>
        /// Only Bold, Italic and Underline have editors. For example, setting Bold | Strikeout
        /// reads back as Bold.
        /// </summary>
        public FontStyle FontStyle
        {
            get
            {
                FontStyle style = FontStyle.Regular;
                if (m_bold.Checked) style |= FontStyle.Bold;
                if (m_italic.Checked) style |= FontStyle.Italic;
                if (m_underline.Checked) style |= FontStyle.Underline;
                return style;
            }
            set
            {
                m_bold.Checked = (value & FontStyle.Bold) != 0;
                m_italic.Checked = (value & FontStyle.Italic) != 0;
                m_underline.Checked = (value & FontStyle.Underline) != 0;
            }
        }

        public Color FontColor
        {
            get { return m_fontColor.SelectedColor; }
            set { m_fontColor.SelectedColor = value; }
        }
    }
}
