/*
 * Lets the user choose a program to launch, an optional title and an icon, and saves that choice
 * as XML under the "LaunchApplication" key. The constructor fills the controls from
 * LaunchApplicationConfig.LoadConfiguration. GenerateIcon runs whenever the icon choice or a
 * chosen file changes. It keeps the preview picture, the radio items' enabled states, the error
 * marks and the shared _config in step. When the options dialog closes with OK,
 * OnOptionsDialogClosing copies the path, the title and the preview image into _config, serializes
 * it and stores it with Config.Update.
 */
using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Core.Common;
using ELBETO.AsureID.Properties;
using ELBETO.RibbonApp;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Options
{
    public class OptionsLaunchApplicationControl : DevExpress.XtraEditors.XtraUserControl, IOptionsDialogControl
    {
        /// <summary>
        /// Null when nothing was saved before. GenerateIcon and the remove button create a fresh
        /// instance, so edits always have an object to write into.
        /// </summary>
        private LaunchApplicationConfig _config = null;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.TextEdit txtApplicationLocation;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider1;
        private DevExpress.XtraEditors.SimpleButton btnSelectApplication;
        private DevExpress.XtraEditors.SimpleButton btnSelectIcon;
        private DevExpress.XtraEditors.TextEdit txtApplicationIconLocation;
        private DevExpress.XtraEditors.PictureEdit picApplicationIcon;
        private DevExpress.XtraEditors.TextEdit txtApplicationTitle;
        private DevExpress.XtraEditors.LabelControl lblApplicationTitle;
        private System.Windows.Forms.OpenFileDialog dlgSelectApplication;
        private System.Windows.Forms.OpenFileDialog dlgSelectIcon;
        private DevExpress.XtraEditors.RadioGroup radApplicationIcon;
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider dxValidationProvider1;
        private DevExpress.XtraEditors.SimpleButton btnRemoveLaunchApplication;
        private DevExpress.XtraEditors.LabelControl lblChangesUponRestart;

        /// <summary>
        /// Mirrors the path shown in txtApplicationLocation. The "application icon" choice extracts
        /// its icon from this path.
        /// </summary>
        private string _applicationLocation = string.Empty;
        private string _applicationIconLocation = string.Empty;

        private System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(OptionsLaunchApplicationControl));
        public OptionsLaunchApplicationControl()
        {
            InitializeComponent();

            lblChangesUponRestart.Text = Resources.LaunchApplicationRestartRequired;

            // A null result means no launch application is stored yet. The preview then shows the
            // built-in default image and the path box is flagged as required.
            this._config = LaunchApplicationConfig.LoadConfiguration();
            if (this._config == null)
            {
                this.picApplicationIcon.Image = Core.Properties.Resources.Windows32x32;
                this.dxErrorProvider1.SetError(this.txtApplicationLocation, Resources.LaunchApplicationSelectApplication);
                this.dxErrorProvider1.SetIconAlignment(this.txtApplicationLocation, ErrorIconAlignment.MiddleLeft);
            }
            else
            {
                if (!string.IsNullOrEmpty(this._config.ApplicationPath))
                {
                    this.txtApplicationLocation.Text = this._config.ApplicationPath;
                    this._applicationLocation = this._config.ApplicationPath;
                    // The "application icon" choice is offered only while a path exists. It is
                    // switched off again below if the file is gone, because no icon can be
                    // extracted from it.
                    this.radApplicationIcon.Properties.Items[1].Enabled = true;

                    if (!File.Exists(this._applicationLocation))
                    {
                        this.dxErrorProvider1.SetError(this.txtApplicationLocation, Resources.LaunchApplicationFileNotFound);
                        this.dxErrorProvider1.SetIconAlignment(this.txtApplicationLocation, ErrorIconAlignment.MiddleLeft);
                        this.radApplicationIcon.Properties.Items[1].Enabled = false;
                    }
                }

                if (!string.IsNullOrEmpty(this._config.ApplicationName))
                {
                    this.txtApplicationTitle.Text = this._config.ApplicationName;
                }

                if (!string.IsNullOrEmpty(this._config.Icon))
                {
                    // The preview is rebuilt from the stored icon string, not from the original
                    // file, so a saved custom image still shows after its source file is moved.
                    this.picApplicationIcon.Image = this._config.GetIconImage();

                    // Radio indices follow the enum order: 0 is the default image, 1 is the
                    // executable's icon and 2 is a custom image file.
                    switch (this._config.IconSelection)
                    {
                        case LaunchApplicationIconSelection.Default:
                            this.radApplicationIcon.SelectedIndex = 0;
                            break;

                        case LaunchApplicationIconSelection.ApplicationIcon:
                            this.radApplicationIcon.SelectedIndex = 1;
                            break;

                        case LaunchApplicationIconSelection.CustomIcon:
                            this.txtApplicationIconLocation.Text = this._config.IconLocation;
                            this.radApplicationIcon.SelectedIndex = 2;
                            // Enables the custom choice here because GenerateIcon enables it only
                            // when the icon path box holds text.
                            this.radApplicationIcon.Properties.Items[2].Enabled = true;
                            break;
                    }
                }
                else
                {
                    this.picApplicationIcon.Image = Core.Properties.Resources.Windows32x32;
                }
            }
        }

        #region Event Handlers

        private void GenerateIcon()
        {
            // Both items are recomputed on every call from the current path text. This keeps them
            // in step after a file is picked or the configuration is removed.
            this.radApplicationIcon.Properties.Items[1].Enabled = !string.IsNullOrEmpty(this._applicationLocation);
            this.radApplicationIcon.Properties.Items[2].Enabled = !string.IsNullOrEmpty(this.txtApplicationIconLocation.Text);

            if (this._config != null)
            {
                // Clears IconLocation so it is set again only by a custom image that loads; a
                // failed or non-custom choice leaves it empty.
                this._config.IconLocation = string.Empty;
            }
            else
            {
                this._config = new LaunchApplicationConfig();
            }

            switch (this.radApplicationIcon.SelectedIndex)
            {
                case 0:
                    this.picApplicationIcon.Width = 64;
                    this.picApplicationIcon.Height = 64;
                    this.picApplicationIcon.Image = Core.Properties.Resources.Windows32x32;
                    this._config.IconSelection = LaunchApplicationIconSelection.Default;
                    break;

                case 1:
                    // When the executable is missing, both the radio group and the path box are
                    // flagged, and the preview and IconSelection keep their previous values.
                    if (!File.Exists(this._applicationLocation))
                    {
                        this.dxErrorProvider1.SetError(this.radApplicationIcon, Resources.LaunchApplicationFileNotFound);
                        this.dxErrorProvider1.SetIconAlignment(this.radApplicationIcon, ErrorIconAlignment.MiddleRight);
                        this.dxErrorProvider1.SetError(this.txtApplicationLocation, Resources.LaunchApplicationFileNotFound);
                        this.dxErrorProvider1.SetIconAlignment(this.txtApplicationLocation, ErrorIconAlignment.MiddleLeft);
                    }
                    else
                    {
                        // ClearErrors removes every mark, including the "select application" one;
                        // the check at the end of this method puts that back if it still applies.
                        this.dxErrorProvider1.ClearErrors();
                        Icon icon = Icon.ExtractAssociatedIcon(this._applicationLocation);
                        this.picApplicationIcon.Image = icon.ToBitmap();
                        this.picApplicationIcon.Width = 64;
                        this.picApplicationIcon.Height = 64;
                        this._config.IconSelection = LaunchApplicationIconSelection.ApplicationIcon;
                    }

                    break;

                case 2:
                    // With an empty icon path nothing changes. The user must first pick a file
                    // with btnSelectIcon.
                    if (!string.IsNullOrEmpty(this.txtApplicationIconLocation.Text))
                    {
                        if (!File.Exists(this.txtApplicationIconLocation.Text))
                        {
                            this.dxErrorProvider1.SetError(this.txtApplicationIconLocation, Resources.LaunchApplicationIconFileNotFound);
                            this.dxErrorProvider1.SetIconAlignment(this.txtApplicationIconLocation, ErrorIconAlignment.MiddleLeft);

                            // A missing custom file falls back to the icon saved earlier, so the
                            // preview never goes blank on a bad path.
                            if (this._config.Icon != null)
                            {
                                this.picApplicationIcon.Image = this._config.GetIconImage();
                            }
                        }
                        else
                        {
                            this.dxErrorProvider1.ClearErrors();
                            Image image = Image.FromFile(this.txtApplicationIconLocation.Text);

                            // Images larger than 32 pixels on either side are stretched to 116 by
                            // 116 and the preview grows to match. A 48 by 32 image becomes 116 by
                            // 116, changing its proportions. Images of 32 by 32 or less are shown
                            // at their own size.
                            if (image.Width > 32 || image.Height > 32)
                            {
                                this.picApplicationIcon.Width = 116;
                                this.picApplicationIcon.Height = 116;

                                image = ResizeImage(image, 116, 116);
                            }

                            this.picApplicationIcon.Image = image;
                            this._config.IconSelection = LaunchApplicationIconSelection.CustomIcon;
                            this._config.IconLocation = this.txtApplicationIconLocation.Text;
                        }
                    }

                    break;
            }

            // Runs after the switch so a cleared error list still flags a missing application
            // path.
            if (string.IsNullOrEmpty(this.txtApplicationLocation.Text))
            {
                this.dxErrorProvider1.SetError(this.txtApplicationLocation, Resources.LaunchApplicationSelectApplication);
                this.dxErrorProvider1.SetIconAlignment(this.txtApplicationLocation, ErrorIconAlignment.MiddleLeft);
            }
        }

        /// <summary>
        /// Draws the whole source into a new bitmap of exactly width by height, so the aspect ratio
        /// is not kept. The caller owns the returned bitmap; the source image is left as is.
        /// </summary>
        private static Bitmap ResizeImage(Image image, int width, int height)
        {
            var destImage = new Bitmap(width, height);

            using (var graphics = Graphics.FromImage(destImage))
            {
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;

                graphics.DrawImage(image, 0, 0, destImage.Width, destImage.Height);
            }

            return destImage;
        }

        /// <summary>
        /// Event-signature wrapper so the radio group's SelectedIndexChanged can run the same logic
        /// as the button handlers.
        /// </summary>
        private void GenerateIcon(object sender, EventArgs e)
        {
            this.GenerateIcon();
        }

        #endregion

        #region

        public string OptionName
        {
            get { return Resources.LaunchApplicationOptionName; }
        }

        /// <summary>
        /// Returns the control itself so the options dialog can host it as the page body.
        /// </summary>
        public Control OptionControl
        {
            get { return this; }
        }

        public void OnOptionControlSelected(bool selected)
        {
        }

        public void OnOptionsDialogClosing(DialogResult dialogResult)
        {
            // Only OK persists; Cancel discards every edit made on this page.
            if (dialogResult == DialogResult.OK)
            {
                // Without an application path nothing is written, so any previously stored
                // configuration stays as it was.
                if (string.IsNullOrEmpty(this.txtApplicationLocation.Text))
                {
                    return;
                }

                this._config.ApplicationPath = this.txtApplicationLocation.Text;

                // A blank title leaves the earlier ApplicationName in _config rather than clearing
                // it.
                if (!string.IsNullOrEmpty(this.txtApplicationTitle.Text))
                {
                    this._config.ApplicationName = this.txtApplicationTitle.Text;
                }

                // Whatever the preview shows is saved as Base64 PNG, the default image included,
                // so a reload always finds a non-empty Icon.
                if (this.picApplicationIcon.Image != null)
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        this.picApplicationIcon.Image.Save(stream, ImageFormat.Png);
                        byte[] imageBytes = stream.ToArray();
                        this._config.Icon = Convert.ToBase64String(imageBytes);
                    }
                }

                // Serializes using the runtime type of _config and reads the UTF-8 bytes back into
                // a string before storing them under the same key that the remove button deletes.
                XmlSerializer serializer = new XmlSerializer(this._config.GetType());
                string xml = string.Empty;

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, Encoding.UTF8))
                    {
                        serializer.Serialize(xmlWriter, this._config);
                        xml = Encoding.UTF8.GetString(memoryStream.ToArray());
                    }
                }

                if (!string.IsNullOrEmpty(xml))
                {
                    Config.Update("LaunchApplication", xml);
                }
            }
        }

        private void btnSelectApplication_Click(object sender, EventArgs e)
        {
            if (this.dlgSelectApplication.ShowDialog() == DialogResult.OK)
            {
                // Clears old marks before GenerateIcon re-checks the new file, so an earlier "file
                // not found" does not linger.
                this.dxErrorProvider1.ClearErrors();

                this._applicationLocation = this.dlgSelectApplication.FileName;
                this.txtApplicationLocation.Text = this._applicationLocation;

                this.GenerateIcon();
            }
        }

        private void btnSelectIcon_Click(object sender, EventArgs e)
        {
            if (this.dlgSelectIcon.ShowDialog() == DialogResult.OK)
            {
                this.txtApplicationIconLocation.Text = this.dlgSelectIcon.FileName;
                // GenerateIcon is also called directly because the index may already be 2, in
                // which case setting it raises no change.
                this.radApplicationIcon.SelectedIndex = 2;
                this.GenerateIcon();
            }
        }

        private void btnRemoveLaunchApplication_Click(object sender, EventArgs e)
        {
            if (DevExpress.XtraEditors.XtraMessageBox.Show(Resources.LaunchApplicationRemoveConfigurationConfirmation, Resources.LaunchApplicationRemoveConfigurationTitle, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // The stored setting is deleted at once, without waiting for the dialog's OK.
                Common.Settings.Remove("LaunchApplication");

                this.txtApplicationIconLocation.Text = string.Empty;
                this.txtApplicationLocation.Text = string.Empty;
                this.txtApplicationTitle.Text = string.Empty;
                this._applicationIconLocation = string.Empty;
                this._applicationLocation = string.Empty;
                this.picApplicationIcon.Image = null;
                this.radApplicationIcon.SelectedIndex = -1;
                // A fresh configuration replaces the old one so later icon choices and a later OK
                // start from empty values.
                this._config = new LaunchApplicationConfig();

                // Flags the path box again because the page is back to its "nothing selected"
                // state.
                this.dxErrorProvider1.SetError(this.txtApplicationLocation, Resources.LaunchApplicationSelectApplication);
                this.dxErrorProvider1.SetIconAlignment(this.txtApplicationLocation, ErrorIconAlignment.MiddleLeft);
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer container, which owns the error and validation providers created
        /// in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout from the resource file. The three radio items and the enabled flags of
        /// items 1 and 2 come from resources. SelectedIndexChanged is wired to GenerateIcon, and
        /// the buttons to their click handlers. Both path boxes are read-only, so paths change only
        /// through the file dialogs, and the title is limited to 50 characters.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsLaunchApplicationControl));
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.lblChangesUponRestart = new DevExpress.XtraEditors.LabelControl();
            this.btnRemoveLaunchApplication = new DevExpress.XtraEditors.SimpleButton();
            this.radApplicationIcon = new DevExpress.XtraEditors.RadioGroup();
            this.txtApplicationTitle = new DevExpress.XtraEditors.TextEdit();
            this.picApplicationIcon = new DevExpress.XtraEditors.PictureEdit();
            this.btnSelectIcon = new DevExpress.XtraEditors.SimpleButton();
            this.txtApplicationIconLocation = new DevExpress.XtraEditors.TextEdit();
            this.lblApplicationTitle = new DevExpress.XtraEditors.LabelControl();
            this.btnSelectApplication = new DevExpress.XtraEditors.SimpleButton();
            this.txtApplicationLocation = new DevExpress.XtraEditors.TextEdit();
            this.dxErrorProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.dlgSelectApplication = new System.Windows.Forms.OpenFileDialog();
            this.dlgSelectIcon = new System.Windows.Forms.OpenFileDialog();
            this.dxValidationProvider1 = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radApplicationIcon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtApplicationTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picApplicationIcon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtApplicationIconLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtApplicationLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.lblChangesUponRestart);
            this.groupControl2.Controls.Add(this.btnRemoveLaunchApplication);
            this.groupControl2.Controls.Add(this.radApplicationIcon);
            this.groupControl2.Controls.Add(this.txtApplicationTitle);
            this.groupControl2.Controls.Add(this.picApplicationIcon);
            this.groupControl2.Controls.Add(this.btnSelectIcon);
            this.groupControl2.Controls.Add(this.txtApplicationIconLocation);
            this.groupControl2.Controls.Add(this.lblApplicationTitle);
            this.groupControl2.Controls.Add(this.btnSelectApplication);
            this.groupControl2.Controls.Add(this.txtApplicationLocation);
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            // 
            // lblChangesUponRestart
            // 
            resources.ApplyResources(this.lblChangesUponRestart, "lblChangesUponRestart");
            this.lblChangesUponRestart.Name = "lblChangesUponRestart";
            // 
            // btnRemoveLaunchApplication
            // 
            resources.ApplyResources(this.btnRemoveLaunchApplication, "btnRemoveLaunchApplication");
            this.btnRemoveLaunchApplication.Name = "btnRemoveLaunchApplication";
            this.btnRemoveLaunchApplication.Click += new System.EventHandler(this.btnRemoveLaunchApplication_Click);
            // 
            // radApplicationIcon
            // 
            resources.ApplyResources(this.radApplicationIcon, "radApplicationIcon");
            this.radApplicationIcon.Name = "radApplicationIcon";
            this.radApplicationIcon.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radApplicationIcon.Properties.Appearance.Options.UseBackColor = true;
            this.radApplicationIcon.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radApplicationIcon.Properties.Items"), resources.GetString("radApplicationIcon.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radApplicationIcon.Properties.Items2"), resources.GetString("radApplicationIcon.Properties.Items3"), ((bool)(resources.GetObject("radApplicationIcon.Properties.Items4")))),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radApplicationIcon.Properties.Items5"), resources.GetString("radApplicationIcon.Properties.Items6"), ((bool)(resources.GetObject("radApplicationIcon.Properties.Items7"))))});
            this.radApplicationIcon.SelectedIndexChanged += new System.EventHandler(this.GenerateIcon);
            // 
            // txtApplicationTitle
            // 
            resources.ApplyResources(this.txtApplicationTitle, "txtApplicationTitle");
            this.txtApplicationTitle.Name = "txtApplicationTitle";
            this.txtApplicationTitle.Properties.Mask.EditMask = resources.GetString("txtApplicationTitle.Properties.Mask.EditMask");
            this.txtApplicationTitle.Properties.MaxLength = 50;
            this.txtApplicationTitle.Properties.NullValuePrompt = resources.GetString("txtApplicationTitle.Properties.NullValuePrompt");
            // 
            // picApplicationIcon
            // 
            resources.ApplyResources(this.picApplicationIcon, "picApplicationIcon");
            this.picApplicationIcon.Name = "picApplicationIcon";
            this.picApplicationIcon.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picApplicationIcon.Properties.Appearance.Options.UseBackColor = true;
            this.picApplicationIcon.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            // 
            // btnSelectIcon
            // 
            resources.ApplyResources(this.btnSelectIcon, "btnSelectIcon");
            this.btnSelectIcon.Name = "btnSelectIcon";
            this.btnSelectIcon.Click += new System.EventHandler(this.btnSelectIcon_Click);
            // 
            // txtApplicationIconLocation
            // 
            resources.ApplyResources(this.txtApplicationIconLocation, "txtApplicationIconLocation");
            this.txtApplicationIconLocation.Name = "txtApplicationIconLocation";
            this.txtApplicationIconLocation.Properties.Mask.EditMask = resources.GetString("txtApplicationIconLocation.Properties.Mask.EditMask");
            this.txtApplicationIconLocation.Properties.NullValuePrompt = resources.GetString("txtApplicationIconLocation.Properties.NullValuePrompt");
            this.txtApplicationIconLocation.Properties.ReadOnly = true;
            // 
            // lblApplicationTitle
            // 
            this.lblApplicationTitle.Appearance.Options.UseTextOptions = true;
            this.lblApplicationTitle.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblApplicationTitle.AutoEllipsis = true;
            resources.ApplyResources(this.lblApplicationTitle, "lblApplicationTitle");
            this.lblApplicationTitle.Name = "lblApplicationTitle";
            // 
            // btnSelectApplication
            // 
            resources.ApplyResources(this.btnSelectApplication, "btnSelectApplication");
            this.btnSelectApplication.Name = "btnSelectApplication";
            this.btnSelectApplication.Click += new System.EventHandler(this.btnSelectApplication_Click);
            // 
            // txtApplicationLocation
            // 
            resources.ApplyResources(this.txtApplicationLocation, "txtApplicationLocation");
            this.txtApplicationLocation.Name = "txtApplicationLocation";
            this.txtApplicationLocation.Properties.Mask.EditMask = resources.GetString("txtApplicationLocation.Properties.Mask.EditMask");
            this.txtApplicationLocation.Properties.NullValuePrompt = resources.GetString("txtApplicationLocation.Properties.NullValuePrompt");
            this.txtApplicationLocation.Properties.ReadOnly = true;
            // 
            // dxErrorProvider1
            // 
            this.dxErrorProvider1.ContainerControl = this;
            // 
            // dlgSelectApplication
            // 
            resources.ApplyResources(this.dlgSelectApplication, "dlgSelectApplication");
            // 
            // dlgSelectIcon
            // 
            resources.ApplyResources(this.dlgSelectIcon, "dlgSelectIcon");
            // 
            // OptionsLaunchApplicationControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl2);
            this.Name = "OptionsLaunchApplicationControl";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.groupControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radApplicationIcon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtApplicationTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picApplicationIcon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtApplicationIconLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtApplicationLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dxValidationProvider1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
