/*
 * Edits one card background as either a colour or an image, and gives the results back through the
 * BG properties, which the caller reads after the dialog. The constructor builds the rows. One of
 * the SetCurrentBg overloads then loads the values, and its first BGName assignment records the
 * original name. PropertiesDialogClosing handles the hosting dialog's closing: it cancels an OK
 * close when the edited name is already used by another background. Loading an image from disk
 * switches the style to Image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.Objects;
using ImageFormat = ELBETO.AsureID.CardData.DataSource.ImageFormat;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Properties of a card background: a colour or an image, its name (unique on the side),
    /// visibility and whether it shows in previews only. Closing with OK refuses a name another
    /// background already has.
    /// </summary>
    public class BackgroundPropertiesControl : PlainPropertiesControl, ICancelablePropertiesControl
    {
        /// <summary>
        /// Names of the backgrounds on the side. This may be null, in which case names are not
        /// checked. It may also contain this background's own name, which is why the original name
        /// is excluded from the check.
        /// </summary>
        private IList<string> m_usedNames;
        private TextBox m_name = new TextBox();
        private RadioButton m_colorStyle = new RadioButton();
        private RadioButton m_imageStyle = new RadioButton();
        private ColorDropdownControl m_color = new ColorDropdownControl();
        private Button m_image = new Button();
        private ComboBox m_imageFormat = CreateEnumCombo(typeof(ImageFormat));
        private ComboBox m_visibility = CreateEnumCombo(typeof(FieldVisibility));
        private CheckBox m_previewOnly = new CheckBox();
        /// <summary>
        /// Stays null until an image is loaded or set, and that null is what makes BGStyle report
        /// None.
        /// </summary>
        private Image m_picture;
        /// <summary>
        /// Holds the first name passed to BGName and stays null until then.
        /// </summary>
        private string m_originalName;

        public BackgroundPropertiesControl(IList<string> bgNameList)
            : base(Properties.Resources.PropertyCaptionBackground)
        {
            m_usedNames = bgNameList;
            m_colorStyle.Text = "Color";
            m_imageStyle.Text = "Image";
            m_colorStyle.Checked = true;
            FlowLayoutPanel style = new FlowLayoutPanel();
            style.AutoSize = true;
            style.Controls.Add(m_colorStyle);
            style.Controls.Add(m_imageStyle);
            m_color.SelectedColor = Color.White;
            m_image.Text = "...";
            m_image.Size = new Size(64, 48);
            m_image.BackgroundImageLayout = ImageLayout.Zoom;
            m_image.Click += new EventHandler(m_image_Click);
            m_visibility.SelectedItem = FieldVisibility.VisibleWithFocus;

            AddRow("Name", m_name);
            AddRow("Style", style);
            AddRow("Color", m_color);
            AddRow("Image", m_image);
            AddRow("Image format", m_imageFormat);
            AddRow("Visibility", m_visibility);
            AddRow("Preview only", m_previewOnly);
        }

        private void m_image_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // The second filter entry lists all files.
                dialog.Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff|*.*|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Copying into a new Bitmap and disposing the loaded image releases the file,
                    // which Image.FromFile keeps locked while that image is alive.
                    using (Image loaded = Image.FromFile(dialog.FileName))
                    {
                        SetPicture(new Bitmap(loaded));
                    }
                    // Choosing a file switches to Image style. Cancelling the file dialog leaves
                    // both the style and the picture unchanged.
                    m_imageStyle.Checked = true;
                }
            }
        }

        private void SetPicture(Image image)
        {
            m_picture = image;
            m_image.BackgroundImage = image;
            // The "..." prompt shows only while there is no picture.
            m_image.Text = image == null ? "..." : String.Empty;
        }

        internal DataSourceManager DataSourceManager { get; set; }

        public void SetCurrentBg(Color color, string name)
        {
            m_color.SelectedColor = color;
            m_colorStyle.Checked = true;
            BGName = name;
        }

        public void SetCurrentBg(Image image, ImageFormat imageFormat, string name, bool imageChanged, bool selectImage)
        {
            SetPicture(image);
            m_imageFormat.SelectedItem = imageFormat;
            // Image style is checked only when selectImage is true; otherwise the radio button
            // that was already checked stays checked.
            m_imageStyle.Checked = selectImage;
            BGName = name;
        }

        public string BGName
        {
            get { return m_name.Text; }
            set
            {
                // Only the first assignment is recorded. Later assignments, and typing in the box,
                // are still compared against that first name when the dialog closes.
                if (m_originalName == null)
                    m_originalName = value;
                m_name.Text = value;
            }
        }

        /// <summary>
        /// Color or Image; None when an image is chosen but none was loaded.
        /// </summary>
        public BackgroundType BGStyle
        {
            get
            {
                if (m_colorStyle.Checked)
                    return BackgroundType.Color;
                // For example, Image style chosen with no picture loaded gives None.
                return m_picture != null ? BackgroundType.Image : BackgroundType.None;
            }
            set
            {
                // Setting None unchecks both radio buttons, after which the getter reports Image
                // or None depending on whether a picture exists.
                m_colorStyle.Checked = value == BackgroundType.Color;
                m_imageStyle.Checked = value == BackgroundType.Image;
            }
        }

        public Color BGColor
        {
            get { return m_color.SelectedColor; }
        }

        public Image BGImage
        {
            get { return m_picture; }
        }

        public ImageFormat BGImageFormat
        {
            // When no format is selected, JPG is used.
            get { return m_imageFormat.SelectedItem == null ? ImageFormat.JPG : (ImageFormat)m_imageFormat.SelectedItem; }
        }

        public TemplateBooleanExpression BGCondition { get; set; }

        public FieldVisibility BGVisibility
        {
            get { return (FieldVisibility)m_visibility.SelectedItem; }
            set { m_visibility.SelectedItem = value; }
        }

        public bool PreviewOnly
        {
            get { return m_previewOnly.Checked; }
            set { m_previewOnly.Checked = value; }
        }

        public void PropertiesDialogClosing(object sender, FormClosingEventArgs e)
        {
            Form dialog = sender as Form;
            // Only OK closes are checked, and an unchanged name always passes. Renaming to "Logo"
            // while another background is already called "Logo" blocks the close.
            if (dialog != null && dialog.DialogResult == DialogResult.OK && BGName != m_originalName && m_usedNames != null && m_usedNames.Contains(BGName))
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(Properties.Resources.BackgroundNameAlreadyExists, Properties.Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Cancelling the close keeps the dialog open so the name can be changed.
                e.Cancel = true;
            }
        }
    }
}
