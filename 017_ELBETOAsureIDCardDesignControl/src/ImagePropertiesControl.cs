/*
 * Edits an image object as a static picture or as a photo or signature field. The editor rows are
 * laid out with the base properties control's helpers. Most properties map one-to-one onto an
 * editor. A few, such as PenId, ChromaKey and the data source values, are only stored for the
 * caller. The first name assigned is remembered as the original, so the closing check can reject
 * an empty or duplicate name without rejecting the object's own name. Picking a file replaces the
 * picture shown on the image button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ELBETO.AsureID.Enums;
using DataFieldType = ELBETO.AsureID.Template.DataField.DataFieldType;
using ImageFormat = ELBETO.AsureID.CardData.DataSource.ImageFormat;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Properties of an image, photo or signature object: the picture (static images) or the
    /// field name (photo and signature fields), position, frame, fill, rotation, transparency,
    /// alignment, print panel, visibility and field options.
    /// </summary>
    public class ImagePropertiesControl : PlainPropertiesControl, ICancelablePropertiesControl
    {
        private DevExpress.XtraEditors.TextEdit m_fieldName = new DevExpress.XtraEditors.TextEdit();
        private ComboBox m_fieldType = new ComboBox();
        private Button m_image = new Button();
        /// <summary>
        /// Four boxes for X, Y, width and height, in that order. Each accepts -100000 to 100000.
        /// </summary>
        private NumericUpDown[] m_position = new NumericUpDown[4];
        private ColorDropdownControl m_frameColor = new ColorDropdownControl();
        private NumericUpDown m_frameWidth = CreateNumber(0, 1000);
        private ColorDropdownControl m_fillColor = new ColorDropdownControl();
        /// <summary>
        /// The enum-backed combos hold the enum values, and their getters cast SelectedItem
        /// straight back.
        /// </summary>
        private ComboBox m_rotation = CreateEnumCombo(typeof(ImageRotation));
        private NumericUpDown m_transparency = CreateNumber(0, 100);
        private CheckBox m_maintainAspect = new CheckBox();
        private CheckBox m_invertImage = new CheckBox();
        private ComboBox m_hAlign = CreateEnumCombo(typeof(ContentHorizontalAlignment));
        private ComboBox m_vAlign = CreateEnumCombo(typeof(ContentVerticalAlignment));
        private ComboBox m_imageFormat = CreateEnumCombo(typeof(ImageFormat));
        private ComboBox m_panel = CreateEnumCombo(typeof(PanelType));
        private ComboBox m_visibility = CreateEnumCombo(typeof(FieldVisibility));
        private CheckBox m_mandatory = new CheckBox();
        private CheckBox m_readOnly = new CheckBox();
        /// <summary>
        /// The picture itself; the image button shows it as its background.
        /// </summary>
        private Image m_picture;
        /// <summary>
        /// The first name given through FieldName: the field's own name is no duplicate.
        /// </summary>
        private string m_originalFieldName = "";

        public ImagePropertiesControl(DataSourceManager dataSourceManager)
            : base(Properties.Resources.PropertyCaptionImage)
        {
            DataSourceManager = dataSourceManager;
            m_fieldType.DropDownStyle = ComboBoxStyle.DropDownList;
            // Only these three types are offered. The FieldType setter adds any other type it is
            // given.
            m_fieldType.Items.AddRange(new object[] { DataFieldType.Image, DataFieldType.Photo, DataFieldType.Signature });
            m_fieldType.FormattingEnabled = true;
            m_fieldType.Format += FormatDataType;
            m_image.Text = "...";
            m_image.Size = new Size(64, 48);
            m_image.BackgroundImageLayout = ImageLayout.Zoom;
            m_image.Click += new EventHandler(m_image_Click);
            FlowLayoutPanel position = new FlowLayoutPanel();
            position.AutoSize = true;
            for (int i = 0; i < m_position.Length; i++)
            {
                m_position[i] = CreateNumber(-100000, 100000);
                m_position[i].Width = 70;
                position.Controls.Add(m_position[i]);
            }

            AddRow("Name", m_fieldName);
            AddRow("Type", m_fieldType);
            AddRow("Image", m_image);
            AddRow("Position (X, Y, W, H)", position);
            AddRow("Frame color", m_frameColor);
            AddRow("Frame width", m_frameWidth);
            AddRow("Fill color", m_fillColor);
            AddRow("Rotation", m_rotation);
            AddRow("Transparency (%)", m_transparency);
            AddRow("Maintain aspect ratio", m_maintainAspect);
            AddRow("Invert image", m_invertImage);
            AddRow("Horizontal alignment", m_hAlign);
            AddRow("Vertical alignment", m_vAlign);
            AddRow("Image format", m_imageFormat);
            AddRow(Properties.Resources.Panel, m_panel);
            AddRow("Visibility", m_visibility);
            AddRow("Mandatory", m_mandatory);
            AddRow("Read only", m_readOnly);
            Size = new Size(440, 620);
        }

        private void m_image_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff|*.*|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The picture is copied into a new bitmap and the loaded image is disposed,
                    // which releases the file that Image.FromFile keeps locked.
                    using (Image loaded = Image.FromFile(dialog.FileName))
                    {
                        Image = new Bitmap(loaded);
                    }
                }
            }
        }

        /// <summary>
        /// Used by the closing check to look for another field with the same name.
        /// </summary>
        internal DataSourceManager DataSourceManager { get; private set; }

        /// <summary>
        /// These values are stored only; no row of the control shows or edits them.
        /// </summary>
        internal DataSourceProperties DataSourceProps { get; set; }

        public bool UsesCloneDataSource { get; set; }

        public long PenId { get; set; }

        public GraphicsUnit ViewGraphicsUnit { get; set; }

        public TemplateBooleanExpression ConditionExpression { get; set; }

        public string FieldName
        {
            get { return m_fieldName.Text; }
            set
            {
                m_fieldName.Text = value;
                // Only the first non-empty assignment becomes the original. An empty value keeps
                // the slot open for the next assignment.
                if (m_originalFieldName.Length == 0)
                    m_originalFieldName = value;
            }
        }

        public DataFieldType FieldType
        {
            // With nothing selected the type reads as Image, the unnamed static case of the
            // closing check.
            get { return m_fieldType.SelectedItem == null ? DataFieldType.Image : (DataFieldType)m_fieldType.SelectedItem; }
            set
            {
                if (!m_fieldType.Items.Contains(value))
                    m_fieldType.Items.Add(value);
                m_fieldType.SelectedItem = value;
            }
        }

        public Image Image
        {
            get { return m_picture; }
            set
            {
                m_picture = value;
                m_image.BackgroundImage = value;
                // The "..." caption appears only when there is no picture, so it never covers the
                // preview.
                m_image.Text = value == null ? "..." : String.Empty;
            }
        }

        public Rectangle Position
        {
            // Box values are cast to int, so any fraction is dropped.
            get { return new Rectangle((int)m_position[0].Value, (int)m_position[1].Value, (int)m_position[2].Value, (int)m_position[3].Value); }
            set
            {
                SetNumber(m_position[0], value.X);
                SetNumber(m_position[1], value.Y);
                SetNumber(m_position[2], value.Width);
                SetNumber(m_position[3], value.Height);
            }
        }

        public Color? FrameColor
        {
            get { return GetOptionalColor(m_frameColor); }
            set { SetOptionalColor(m_frameColor, value); }
        }

        public uint FrameWidth
        {
            get { return (uint)m_frameWidth.Value; }
            set { SetNumber(m_frameWidth, value); }
        }

        public Color? FillColor
        {
            get { return GetOptionalColor(m_fillColor); }
            set { SetOptionalColor(m_fillColor, value); }
        }

        public Size RoundedCornerSize { get; set; }

        public bool MaintainAspect
        {
            get { return m_maintainAspect.Checked; }
            set { m_maintainAspect.Checked = value; }
        }

        public bool InvertImage
        {
            get { return m_invertImage.Checked; }
            set { m_invertImage.Checked = value; }
        }

        /// <summary>
        /// 0 (opaque) to 1 (fully transparent); shown as a percentage.
        /// </summary>
        public double Transparency
        {
            // The box holds a percentage. For example, 0.25 shows as 25, and 40 reads back as 0.4.
            get { return (double)m_transparency.Value / 100.0; }
            set { SetNumber(m_transparency, (decimal)(value * 100.0)); }
        }

        public double ChromaKey { get; set; }

        public ImageRotation Rotation
        {
            get { return (ImageRotation)m_rotation.SelectedItem; }
            set { m_rotation.SelectedItem = value; }
        }

        public ImageFormat ImageFormat
        {
            get { return (ImageFormat)m_imageFormat.SelectedItem; }
            set { m_imageFormat.SelectedItem = value; }
        }

        public ContentHorizontalAlignment HorizontalAlignment
        {
            get { return (ContentHorizontalAlignment)m_hAlign.SelectedItem; }
            set { m_hAlign.SelectedItem = value; }
        }

        public ContentVerticalAlignment VerticalAlignment
        {
            get { return (ContentVerticalAlignment)m_vAlign.SelectedItem; }
            set { m_vAlign.SelectedItem = value; }
        }

        public PanelType Panel
        {
            get { return (PanelType)m_panel.SelectedItem; }
            set { m_panel.SelectedItem = value; }
        }

        public FieldVisibility FieldVisibility
        {
            get { return (FieldVisibility)m_visibility.SelectedItem; }
            set { m_visibility.SelectedItem = value; }
        }

        public bool Mandatory
        {
            get { return m_mandatory.Checked; }
            set { m_mandatory.Checked = value; }
        }

        public bool IsReadOnly
        {
            get { return m_readOnly.Checked; }
            set { m_readOnly.Checked = value; }
        }

        /// <summary>
        /// The laser pen is kept as it is; nothing here is laser-only.
        /// </summary>
        public void HideLaserFunctionalities()
        {
        }

        /// <summary>
        /// As Data Field Properties: OK with an empty name, or with a name other than the original
        /// that another field has, shows the warning and keeps the dialog open. A fixed image is
        /// placed without a name and holds no data field, so it may stay unnamed.
        /// </summary>
        public void PropertiesDialogClosing(object sender, FormClosingEventArgs e)
        {
            // Two cases block OK. The first is an empty name on a photo or signature. The second
            // is a name that differs from the original and that the manager already holds. For
            // example, with original "Photo1", keeping "Photo1" passes, while renaming it to an
            // existing "Photo2" warns.
            if ((sender as Form).DialogResult == DialogResult.OK &&
                ((FieldName.Length == 0 && FieldType != DataFieldType.Image) ||
                    (!FieldName.Equals(m_originalFieldName) && DataSourceManager.ContainsFieldWithName(FieldName))))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Resources.FieldNameChangeWarning,
                    Properties.Resources.WarningDialogCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                // Selecting the whole name lets the user overwrite it right away once the warning
                // closes.
                m_fieldName.Focus();
                m_fieldName.SelectAll();
                e.Cancel = true;
            }
        }
    }
}
