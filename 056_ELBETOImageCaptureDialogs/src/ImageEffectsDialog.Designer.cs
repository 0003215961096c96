using System;
using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.ImageCaptureDialogs
{
    partial class ImageEffectsDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Sets the original image loaded 
        /// </summary>
        public System.Drawing.Image SourceImage
        {
            set
            {
                //Check if no images are already set then its a new image
                bool newImage = (m_originalImage == null && m_modifiedImage == null);
                m_originalImage = value;
                m_modifiedImage = value;
                if (value != null && !newImage)
                {
                    UpdateEffects();
                }
            }
        }

        /// <summary>
        /// Gets the modified image after effects
        /// </summary>
        public System.Drawing.Image ModifiedImage
        {
            get { return m_modifiedImage; }
        }

        /// <summary>
        /// Enables/Disables the red eye group controls
        /// </summary>
        /// <param name="enable">Enable flag</param>
        private void EnableRedEyeComponents(bool enable)
        {
            this.redEyeEffectGroupControl.Enabled = enable;
            this.redeyeSaturationTrackBar.Enabled = enable;
            this.redeyeToleranceTrackBar.Enabled = enable;
        }

        /// <summary>
        /// This event is fired when modifications are applied to the image
        /// </summary>
        public event EventHandler ImageModified;

        /// <summary>
        /// Call this method to raise image modified event
        /// </summary>
        private void RaiseImageModifiedEvent()
        {
            if (ImageModified != null)
            {
                ImageModified(this, new EventArgs());
                m_modifiedImage = m_originalImage;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ImageEffectsDialog()
        {
            InitializeComponent();
            // Mono closes a modal form as soon as a button gives it a result (and its CancelButton
            // gives Cancel one), which would release the images before cancelButton_Click restores
            // the defaults; the handler closes the dialog itself.
            this.cancelButton.DialogResult = DialogResult.None;
        }

        /// <summary>
        /// Update brightness and contrast and intensity
        /// </summary>
        /// <param name="brightnessValue">Brightness level</param>
        /// <param name="contrastValue">Contrast level</param>
        /// <returns>True if updated false if there is no change</returns>
        private bool UpdateBrightnessAndContrast(int brightnessValue, int contrastValue)
        {
            //if intensity is not applied image pixels get lost.
            if (brightnessValue == 0 && contrastValue == 0)
            {
                return false;
            }
            Leadtools.ImageProcessing.Color.ContrastBrightnessIntensityCommand cmd = new Leadtools.ImageProcessing.Color.ContrastBrightnessIntensityCommand();
            cmd.Contrast = contrastValue;
            cmd.Brightness = brightnessValue / 2;
            cmd.Intensity = Convert.ToInt32(brightnessValue * 0.001);

            Leadtools.RasterImage rasteredImage = new Leadtools.RasterImage(m_modifiedImage);
            try
            {
                cmd.Run(rasteredImage);
                m_modifiedImage = rasteredImage.ConvertToGdiPlusImage();
            }
            catch
            {
                m_modifiedImage = ResizeRasterImage(rasteredImage, m_modifiedImage);
            }
            finally
            {
                rasteredImage.Dispose();
            }
            return true;
        }

        private Image ResizeRasterImage(Leadtools.RasterImage rasteredImage, Image convertingImage)
        {
            try
            {
                Size imageSize = ELBETO.AsureID.Template.ImageConverter.GetDefaultImageSize(convertingImage);
                Leadtools.ImageProcessing.SizeCommand sizeCommand = new Leadtools.ImageProcessing.SizeCommand(imageSize.Width, imageSize.Height, Leadtools.RasterSizeFlags.None);
                sizeCommand.Run(rasteredImage);
                return rasteredImage.ConvertToGdiPlusImage();
            }
            catch (Exception ex)
            {
                ELBETO.AsureID.Common.Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
            }
            return convertingImage;
        }

        /// <summary>
        /// Update hue and saturation
        /// </summary>
        /// <param name="hueValue">Hue value</param>
        /// <param name="saturationValue">saturation value</param>
        /// <returns>True if updated false if there is no change</returns>
        private bool UpdateHueAndSaturation(int hueValue, int saturationValue)
        {
            if (hueValue == 0 && saturationValue == 0)
            {
                return false;
            }
            Leadtools.ImageProcessing.Color.ChangeHueSaturationIntensityCommand cmd = new Leadtools.ImageProcessing.Color.ChangeHueSaturationIntensityCommand();
            cmd.Hue = hueValue / 2;
            cmd.Saturation = saturationValue;

            Leadtools.RasterImage rasteredImage = new Leadtools.RasterImage(m_modifiedImage);
            try
            {
                cmd.Run(rasteredImage);
                m_modifiedImage = rasteredImage.ConvertToGdiPlusImage();
            }
            catch
            {
                m_modifiedImage = ResizeRasterImage(rasteredImage, m_modifiedImage);
            }
            finally
            {
                rasteredImage.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Validates the red eye reduction values
        /// </summary>
        /// <param name="tolerance">Tolerance value</param>
        /// <param name="saturation">saturation value</param>
        /// <returns>True if the values are within range, otherwise false</returns>
        private bool UpdateRedEyeReduction(int tolerance, int saturation)
        {
            if (tolerance > 100 || tolerance < 0)
            {
                return false;
            }
            if (saturation > 100 || saturation < 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Update sharpen to the image
        /// </summary>
        /// <param name="value">sharpen value</param>
        /// <returns>True if updated false if there is no change</returns>
        private bool UpdateSharpness(int value)
        {
            if (value == 0)
            {
                return false;
            }
            Leadtools.ImageProcessing.Effects.SharpenCommand cmd = new Leadtools.ImageProcessing.Effects.SharpenCommand();
            cmd.Sharpness = value;

            Leadtools.RasterImage rasteredImage = new Leadtools.RasterImage(m_modifiedImage);
            try
            {
                cmd.Run(rasteredImage);
                m_modifiedImage = rasteredImage.ConvertToGdiPlusImage();
            }
            catch
            {
                m_modifiedImage = ResizeRasterImage(rasteredImage, m_modifiedImage);
            }
            finally
            {
                rasteredImage.Dispose();
            }

            return true;
        }

        private static int brightnessDefault = 0;
        private static int contrastDefault = 0;
        private static int hueDefault = 0;
        private static int saturationDefault = 0;
        private static int redEyeToleranceDefault = 70;
        private static int redEyeSaturationDefault = 90;
        private static int sharpnessDefault = 0;

        /// <summary>
        /// Updates the  trackbar to default positions and updates the picture box
        /// </summary>
        private void RestoreDefaults()
        {
            m_modifiedImage = m_originalImage;

            this.brightnessTrackBar.Value = brightnessDefault;
            this.contrastTrackBar.Value = contrastDefault;
            this.hueTrackBar.Value = hueDefault;
            this.saturationTrackBar.Value = saturationDefault;

            this.redeyeToleranceTrackBar.Value = redEyeToleranceDefault;
            this.redeyeSaturationTrackBar.Value = redEyeSaturationDefault;
            this.sharpnessTrackBar.Value = sharpnessDefault;

            this.redEyeCheckBox.Checked = false;

            UpdateEffects();
            RaiseImageModifiedEvent();
        }

        /// <summary>
        /// Update to the image by checking all properties set
        /// </summary>
        private void UpdateEffects()
        {
            if (m_originalImage == null)
            {
                return;
            }

            if (contrastTrackBar.Value != contrastDefault || brightnessTrackBar.Value != brightnessDefault)
            {
                UpdateBrightnessAndContrast(brightnessTrackBar.Value, contrastTrackBar.Value);
            }

            if (hueTrackBar.Value != hueDefault || saturationTrackBar.Value != saturationDefault)
            {
                UpdateHueAndSaturation(hueTrackBar.Value, saturationTrackBar.Value);
            }

            if (redEyeCheckBox.Checked)
            {
                if (redEyeEffectGroupControl.Visible)
                {
                    UpdateRedEyeReduction(redeyeToleranceTrackBar.Value, redeyeSaturationTrackBar.Value);
                }
                else
                {
                    UpdateRedEyeReduction(redEyeToleranceDefault, redEyeSaturationDefault);
                }
            }

            if (sharpnessTrackBar.Value != sharpnessDefault)
            {
                UpdateSharpness(sharpnessTrackBar.Value);
            }

            RaiseImageModifiedEvent();
        }

        /// <summary>
        /// Restore to default values and close the dialog
        /// </summary>
        /// <param name="sender">The caller object</param>
        /// <param name="e">Event Arguments</param>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            RestoreDefaults();
            this.Close();
        }

        /// <summary>
        /// Closes the dialog
        /// </summary>
        /// <param name="sender">The caller object</param>
        /// <param name="e">Event Arguments</param>
        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// for testing purpose
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void imageChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fire this event when restore defaults button is clicked
        /// </summary>
        /// <param name="sender">The caller object</param>
        /// <param name="e">Event Arguments</param>
        private void restoreDefaultsButton_Click(object sender, EventArgs e)
        {
            RestoreDefaults();
        }

        /// <summary>
        /// Fire this event when position of the trackbar is changed
        /// </summary>
        /// <param name="sender">The caller object</param>
        /// <param name="e">Event Arguments</param>
        private void trackBar_Scroll(object sender, EventArgs e)
        {
            m_effectModified = true;
        }

        /// <summary>
        /// Initialize values as like normal image
        /// </summary>
        /// <param name="sender">The caller object</param>
        /// <param name="e">Event Arguments</param>
        private void ImageEffectsDialog_Load(object sender, EventArgs e)
        {
            this.brightnessTrackBar.Properties.Alignment = DevExpress.Utils.VertAlignment.Bottom;

            EnableRedEyeComponents(redEyeCheckBox.Checked);
            RestoreDefaults();
        }

        /// <summary>
        /// Fire this event when check box is clicked
        /// </summary>
        /// <param name="sender">The caller object</param>
        /// <param name="e">Event Arguments</param>
        private void redEyeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            EnableRedEyeComponents(redEyeCheckBox.Checked);

            UpdateEffects();
        }

        /// <summary>
        /// Unloads the image
        /// </summary>
        /// <param name="sender">The caller object</param>
        /// <param name="e">Event Arguments</param>
        private void ImageEffectsDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                if (m_originalImage != null)
                {
                    if (m_originalImage != m_modifiedImage)
                    {
                        m_originalImage.Dispose();
                    }
                }
                m_modifiedImage = null;
                m_originalImage = null;
            }
            catch
            {

            }
        }

        /// <summary>
        /// To update image when mouse up happens in the track bar
        /// </summary>
        /// <param name="sender">The caller object</param>
        /// <param name="e">Event Arguments</param>
        private void brightnessTrackBar_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_effectModified)
            {
                UpdateEffects();
                m_effectModified = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageEffectsDialog));
            this.imageEffectGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.redEyeCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.sharpnessTrackBar = new DevExpress.XtraEditors.TrackBarControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.contrastTrackBar = new DevExpress.XtraEditors.TrackBarControl();
            this.hueTrackBar = new DevExpress.XtraEditors.TrackBarControl();
            this.saturationTrackBar = new DevExpress.XtraEditors.TrackBarControl();
            this.brightnessTrackBar = new DevExpress.XtraEditors.TrackBarControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.brightnessLabelControl = new DevExpress.XtraEditors.LabelControl();
            this.redEyeEffectGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.redeyeSaturationTrackBar = new DevExpress.XtraEditors.TrackBarControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.redeyeToleranceTrackBar = new DevExpress.XtraEditors.TrackBarControl();
            this.restoreDefaultsButton = new DevExpress.XtraEditors.SimpleButton();
            this.defaultLookAndFeel1 = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.imageEffectGroupControl)).BeginInit();
            this.imageEffectGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.redEyeCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharpnessTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharpnessTrackBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contrastTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contrastTrackBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hueTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hueTrackBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.saturationTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.saturationTrackBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.brightnessTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.brightnessTrackBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.redEyeEffectGroupControl)).BeginInit();
            this.redEyeEffectGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.redeyeSaturationTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.redeyeSaturationTrackBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.redeyeToleranceTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.redeyeToleranceTrackBar.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // imageEffectGroupControl
            // 
            this.imageEffectGroupControl.Controls.Add(this.redEyeCheckBox);
            this.imageEffectGroupControl.Controls.Add(this.sharpnessTrackBar);
            this.imageEffectGroupControl.Controls.Add(this.labelControl5);
            this.imageEffectGroupControl.Controls.Add(this.contrastTrackBar);
            this.imageEffectGroupControl.Controls.Add(this.hueTrackBar);
            this.imageEffectGroupControl.Controls.Add(this.saturationTrackBar);
            this.imageEffectGroupControl.Controls.Add(this.brightnessTrackBar);
            this.imageEffectGroupControl.Controls.Add(this.labelControl3);
            this.imageEffectGroupControl.Controls.Add(this.labelControl2);
            this.imageEffectGroupControl.Controls.Add(this.labelControl1);
            this.imageEffectGroupControl.Controls.Add(this.brightnessLabelControl);
            this.imageEffectGroupControl.Controls.Add(this.redEyeEffectGroupControl);
            resources.ApplyResources(this.imageEffectGroupControl, "imageEffectGroupControl");
            this.imageEffectGroupControl.Name = "imageEffectGroupControl";
            // 
            // redEyeCheckBox
            // 
            resources.ApplyResources(this.redEyeCheckBox, "redEyeCheckBox");
            this.redEyeCheckBox.Name = "redEyeCheckBox";
            this.redEyeCheckBox.Properties.Caption = resources.GetString("redEyeCheckBox.Properties.Caption");
            this.redEyeCheckBox.CheckedChanged += new System.EventHandler(this.redEyeCheckBox_CheckedChanged);
            // 
            // sharpnessTrackBar
            // 
            resources.ApplyResources(this.sharpnessTrackBar, "sharpnessTrackBar");
            this.sharpnessTrackBar.Name = "sharpnessTrackBar";
            this.sharpnessTrackBar.Properties.Maximum = 1000;
            this.sharpnessTrackBar.Properties.Minimum = -1000;
            this.sharpnessTrackBar.Properties.SmallChange = 100;
            this.sharpnessTrackBar.Properties.TickFrequency = 100;
            this.sharpnessTrackBar.Value = 2;
            this.sharpnessTrackBar.EditValueChanged += new System.EventHandler(this.trackBar_Scroll);
            this.sharpnessTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.brightnessTrackBar_MouseUp);
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // contrastTrackBar
            // 
            resources.ApplyResources(this.contrastTrackBar, "contrastTrackBar");
            this.contrastTrackBar.Name = "contrastTrackBar";
            this.contrastTrackBar.Properties.LargeChange = 200;
            this.contrastTrackBar.Properties.Maximum = 1000;
            this.contrastTrackBar.Properties.Minimum = -1000;
            this.contrastTrackBar.Properties.SmallChange = 100;
            this.contrastTrackBar.Properties.TickFrequency = 100;
            this.contrastTrackBar.Value = -1000;
            this.contrastTrackBar.EditValueChanged += new System.EventHandler(this.trackBar_Scroll);
            this.contrastTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.brightnessTrackBar_MouseUp);
            // 
            // hueTrackBar
            // 
            resources.ApplyResources(this.hueTrackBar, "hueTrackBar");
            this.hueTrackBar.Name = "hueTrackBar";
            this.hueTrackBar.Properties.LargeChange = 4500;
            this.hueTrackBar.Properties.Maximum = 18000;
            this.hueTrackBar.Properties.Minimum = -18000;
            this.hueTrackBar.Properties.SmallChange = 1800;
            this.hueTrackBar.Properties.TickFrequency = 1800;
            this.hueTrackBar.Value = -18000;
            this.hueTrackBar.EditValueChanged += new System.EventHandler(this.trackBar_Scroll);
            this.hueTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.brightnessTrackBar_MouseUp);
            // 
            // saturationTrackBar
            // 
            resources.ApplyResources(this.saturationTrackBar, "saturationTrackBar");
            this.saturationTrackBar.Name = "saturationTrackBar";
            this.saturationTrackBar.Properties.LargeChange = 200;
            this.saturationTrackBar.Properties.Maximum = 1000;
            this.saturationTrackBar.Properties.Minimum = -1000;
            this.saturationTrackBar.Properties.SmallChange = 100;
            this.saturationTrackBar.Properties.TickFrequency = 100;
            this.saturationTrackBar.Value = 10;
            this.saturationTrackBar.EditValueChanged += new System.EventHandler(this.trackBar_Scroll);
            this.saturationTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.brightnessTrackBar_MouseUp);
            // 
            // brightnessTrackBar
            // 
            resources.ApplyResources(this.brightnessTrackBar, "brightnessTrackBar");
            this.brightnessTrackBar.Name = "brightnessTrackBar";
            this.brightnessTrackBar.Properties.LargeChange = 200;
            this.brightnessTrackBar.Properties.Maximum = 1000;
            this.brightnessTrackBar.Properties.Minimum = -1000;
            this.brightnessTrackBar.Properties.SmallChange = 100;
            this.brightnessTrackBar.Properties.TickFrequency = 100;
            this.brightnessTrackBar.Value = -1000;
            this.brightnessTrackBar.EditValueChanged += new System.EventHandler(this.trackBar_Scroll);
            this.brightnessTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.brightnessTrackBar_MouseUp);
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // brightnessLabelControl
            // 
            resources.ApplyResources(this.brightnessLabelControl, "brightnessLabelControl");
            this.brightnessLabelControl.Name = "brightnessLabelControl";
            // 
            // redEyeEffectGroupControl
            // 
            this.redEyeEffectGroupControl.Controls.Add(this.redeyeSaturationTrackBar);
            this.redEyeEffectGroupControl.Controls.Add(this.labelControl7);
            this.redEyeEffectGroupControl.Controls.Add(this.labelControl4);
            this.redEyeEffectGroupControl.Controls.Add(this.redeyeToleranceTrackBar);
            resources.ApplyResources(this.redEyeEffectGroupControl, "redEyeEffectGroupControl");
            this.redEyeEffectGroupControl.Name = "redEyeEffectGroupControl";
            // 
            // redeyeSaturationTrackBar
            // 
            resources.ApplyResources(this.redeyeSaturationTrackBar, "redeyeSaturationTrackBar");
            this.redeyeSaturationTrackBar.Name = "redeyeSaturationTrackBar";
            this.redeyeSaturationTrackBar.Properties.Maximum = 100;
            this.redeyeSaturationTrackBar.Properties.TickFrequency = 5;
            this.redeyeSaturationTrackBar.Value = 90;
            this.redeyeSaturationTrackBar.EditValueChanged += new System.EventHandler(this.trackBar_Scroll);
            this.redeyeSaturationTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.brightnessTrackBar_MouseUp);
            // 
            // labelControl7
            // 
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // redeyeToleranceTrackBar
            // 
            resources.ApplyResources(this.redeyeToleranceTrackBar, "redeyeToleranceTrackBar");
            this.redeyeToleranceTrackBar.Name = "redeyeToleranceTrackBar";
            this.redeyeToleranceTrackBar.Properties.Maximum = 100;
            this.redeyeToleranceTrackBar.Properties.TickFrequency = 5;
            this.redeyeToleranceTrackBar.Value = 70;
            this.redeyeToleranceTrackBar.EditValueChanged += new System.EventHandler(this.trackBar_Scroll);
            this.redeyeToleranceTrackBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.brightnessTrackBar_MouseUp);
            // 
            // restoreDefaultsButton
            // 
            resources.ApplyResources(this.restoreDefaultsButton, "restoreDefaultsButton");
            this.restoreDefaultsButton.Name = "restoreDefaultsButton";
            this.restoreDefaultsButton.Click += new System.EventHandler(this.restoreDefaultsButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // ImageEffectsDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ControlBox = false;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.imageEffectGroupControl);
            this.Controls.Add(this.restoreDefaultsButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ImageEffectsDialog";
            this.ShowInTaskbar = false;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ImageEffectsDialog_FormClosed);
            this.Load += new System.EventHandler(this.ImageEffectsDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.imageEffectGroupControl)).EndInit();
            this.imageEffectGroupControl.ResumeLayout(false);
            this.imageEffectGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.redEyeCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharpnessTrackBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sharpnessTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contrastTrackBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contrastTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hueTrackBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hueTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.saturationTrackBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.saturationTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.brightnessTrackBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.brightnessTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.redEyeEffectGroupControl)).EndInit();
            this.redEyeEffectGroupControl.ResumeLayout(false);
            this.redEyeEffectGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.redeyeSaturationTrackBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.redeyeSaturationTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.redeyeToleranceTrackBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.redeyeToleranceTrackBar)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraEditors.GroupControl imageEffectGroupControl;
        private DevExpress.XtraEditors.SimpleButton restoreDefaultsButton;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl brightnessLabelControl;
        private DevExpress.XtraEditors.TrackBarControl brightnessTrackBar;
        private DevExpress.XtraEditors.TrackBarControl contrastTrackBar;
        private DevExpress.XtraEditors.GroupControl redEyeEffectGroupControl;
        private DevExpress.XtraEditors.TrackBarControl hueTrackBar;
        private DevExpress.XtraEditors.TrackBarControl saturationTrackBar;
        private DevExpress.XtraEditors.TrackBarControl redeyeSaturationTrackBar;
        private DevExpress.XtraEditors.TrackBarControl redeyeToleranceTrackBar;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.LookAndFeel.DefaultLookAndFeel defaultLookAndFeel1;
        private DevExpress.XtraEditors.TrackBarControl sharpnessTrackBar;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.CheckEdit redEyeCheckBox;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
    }
}
