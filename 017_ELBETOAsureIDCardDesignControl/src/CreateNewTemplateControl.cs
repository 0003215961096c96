/*
 * Collects the settings for a new blank card: a standard or custom size, single or dual sides,
 * orientation and a magnetic stripe. Every editor change goes through OnChanged. OnChanged enables
 * the custom width and height only for the Custom size and raises CheckedStateChanged so the
 * hosting dialog can react. The hosting dialog reads the result from TemplateProperties, which
 * builds a fresh object from the current editor values on each read.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// The "create a blank template" page of the new template dialog: card size (with a custom
    /// size), sides, orientation and magnetic stripe.
    /// </summary>
    public class CreateNewTemplateControl : UserControl, INewTemplateControl
    {
        private ComboBox m_cardSize = new ComboBox();
        private NumericUpDown m_customWidth = new NumericUpDown();
        private NumericUpDown m_customHeight = new NumericUpDown();
        private CheckBox m_dualSided = new CheckBox();
        private RadioButton m_landscape = new RadioButton();
        private RadioButton m_portrait = new RadioButton();
        private CheckBox m_magstripe = new CheckBox();

        public event EventHandler ItemDoubleClicked;
        public event EventHandler ItemClicked;
        public event EventHandler CheckedStateChanged;

        public CreateNewTemplateControl()
        {
            TableLayoutPanel table = new TableLayoutPanel();
            table.Dock = DockStyle.Fill;
            table.ColumnCount = 2;
            Controls.Add(table);

            m_cardSize.DropDownStyle = ComboBoxStyle.DropDownList;
            // Items are the enum values themselves, so SelectedItem casts straight back to
            // CardSize. The Format handler below turns each value into its display name.
            m_cardSize.Items.AddRange(new object[] { CardSize.CR79, CardSize.CR80, CardSize.CR100, CardSize.Custom });
            m_cardSize.SelectedItem = CardSize.CR80;
            m_cardSize.FormattingEnabled = true;
            m_cardSize.Format += delegate(object sender, ListControlConvertEventArgs e) { e.Value = CardSizeName.Of((CardSize)e.ListItem); };
            // Custom width and height are in inches, with three decimals and up to 100. They stay
            // disabled until Custom is chosen.
            foreach (NumericUpDown number in new NumericUpDown[] { m_customWidth, m_customHeight })
            {
                number.DecimalPlaces = 3;
                number.Maximum = 100;
                number.Enabled = false;
            }
            // The custom boxes start at the CR80 size, rounded to three places so the stored value
            // equals what the boxes show.
            SizeF cr80 = CardSizeInfo.GetCardSizeInInches(CardSize.CR80);
            m_customWidth.Value = (decimal)Math.Round(cr80.Width, 3);
            m_customHeight.Value = (decimal)Math.Round(cr80.Height, 3);
            m_dualSided.Text = Properties.Resources.CardDualSided;
            m_landscape.Text = Properties.Resources.CardOrientationLandscape;
            m_portrait.Text = Properties.Resources.CardOrientationPortrait;
            m_landscape.Checked = true;
            m_magstripe.Text = Properties.Resources.TechNameMagstripe;
            FlowLayoutPanel orientation = new FlowLayoutPanel { AutoSize = true };
            orientation.Controls.Add(m_landscape);
            orientation.Controls.Add(m_portrait);

            AddRow(table, "Card size", m_cardSize);
            AddRow(table, Properties.Resources.SizeWidth + " (in)", m_customWidth);
            AddRow(table, Properties.Resources.SizeHeight + " (in)", m_customHeight);
            AddRow(table, String.Empty, m_dualSided);
            AddRow(table, String.Empty, orientation);
            AddRow(table, String.Empty, m_magstripe);

            // Portrait needs no handler: checking it unchecks Landscape in the same panel, whose
            // CheckedChanged then fires.
            m_cardSize.SelectedIndexChanged += new EventHandler(OnChanged);
            m_dualSided.CheckedChanged += new EventHandler(OnChanged);
            m_landscape.CheckedChanged += new EventHandler(OnChanged);
            m_magstripe.CheckedChanged += new EventHandler(OnChanged);
            m_customWidth.ValueChanged += new EventHandler(OnChanged);
            m_customHeight.ValueChanged += new EventHandler(OnChanged);
            // These fire only for clicks on the control's own surface, not on its child editors.
            DoubleClick += delegate { if (ItemDoubleClicked != null) ItemDoubleClicked(this, EventArgs.Empty); };
            Click += delegate { if (ItemClicked != null) ItemClicked(this, EventArgs.Empty); };
        }

        private static void AddRow(TableLayoutPanel table, string caption, System.Windows.Forms.Control editor)
        {
            table.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(editor);
        }

        private void OnChanged(object sender, EventArgs e)
        {
            m_customWidth.Enabled = m_customHeight.Enabled = (CardSize)m_cardSize.SelectedItem == CardSize.Custom;
            if (CheckedStateChanged != null)
                CheckedStateChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The custom size is always filled, even for a standard size, so readers must check
        /// CardSize before using it.
        /// </summary>
        public NewTemplateProperties TemplateProperties
        {
            get
            {
                NewTemplateProperties properties = new NewTemplateProperties(NewTemplateOperation.Create);
                properties.CardSize = (CardSize)m_cardSize.SelectedItem;
                properties.DualSided = m_dualSided.Checked;
                properties.CardOrientation = m_landscape.Checked ? CardOrientation.Landscape : CardOrientation.Portrait;
                properties.MagstripeEnabled = m_magstripe.Checked;
                properties.CustomCardSize = new SizeF((float)m_customWidth.Value, (float)m_customHeight.Value);
                properties.CustomCardSizeUnits = GraphicsUnit.Inch;
                return properties;
            }
        }
    }
}
