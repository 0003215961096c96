namespace ELBETO.ImageCaptureDialogs
{
    partial class ImageEditDialog
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageEditDialog));
            this.deviceTypeRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.captureImageButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.editImageButton = new DevExpress.XtraEditors.SimpleButton();
            this.xtraScrollableControl1 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.previewImagePictureEdit = new System.Windows.Forms.Panel();
            this.imageCropControl1 = new ImageCropControl();
            this.imageGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.useAspectRatioCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.showCropRegionCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.setCropSizeDefault = new DevExpress.XtraEditors.CheckEdit();
            this.btnAutoLevel = new DevExpress.XtraEditors.SimpleButton();
            this.rotateButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.deviceTypeRadioGroup.Properties)).BeginInit();
            this.xtraScrollableControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageGroupControl)).BeginInit();
            this.imageGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.useAspectRatioCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.showCropRegionCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.setCropSizeDefault.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // deviceTypeRadioGroup
            // 
            resources.ApplyResources(this.deviceTypeRadioGroup, "deviceTypeRadioGroup");
            this.deviceTypeRadioGroup.Name = "deviceTypeRadioGroup";
            this.deviceTypeRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("deviceTypeRadioGroup.Properties.Items"))), resources.GetString("deviceTypeRadioGroup.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("deviceTypeRadioGroup.Properties.Items2"))), resources.GetString("deviceTypeRadioGroup.Properties.Items3"))});
            // 
            // captureImageButton
            // 
            resources.ApplyResources(this.captureImageButton, "captureImageButton");
            this.captureImageButton.Name = "captureImageButton";
            this.captureImageButton.Click += new System.EventHandler(this.captureImageButton_Click);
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
            // editImageButton
            // 
            resources.ApplyResources(this.editImageButton, "editImageButton");
            this.editImageButton.Name = "editImageButton";
            this.editImageButton.Click += new System.EventHandler(this.editImageButton_Click);
            // 
            // xtraScrollableControl1
            // 
            this.xtraScrollableControl1.Controls.Add(this.previewImagePictureEdit);
            this.xtraScrollableControl1.Controls.Add(this.imageCropControl1);
            resources.ApplyResources(this.xtraScrollableControl1, "xtraScrollableControl1");
            this.xtraScrollableControl1.Name = "xtraScrollableControl1";
            // 
            // previewImagePictureEdit
            // 
            resources.ApplyResources(this.previewImagePictureEdit, "previewImagePictureEdit");
            this.previewImagePictureEdit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.previewImagePictureEdit.Name = "previewImagePictureEdit";
            this.previewImagePictureEdit.SizeChanged += new System.EventHandler(this.imageCropControl1_SizeChanged);
            // 
            // imageCropControl1
            // 
            resources.ApplyResources(this.imageCropControl1, "imageCropControl1");
            this.imageCropControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.imageCropControl1.CropAreaLocation = new System.Drawing.Point(92, 150);
            this.imageCropControl1.CropAreaSize = new System.Drawing.Size(183, 144);
            this.imageCropControl1.CroppedImageSize = new System.Drawing.Size(500, 395);
            this.imageCropControl1.ImageDisplaySize = new System.Drawing.Size(0, 0);
            this.imageCropControl1.Name = "imageCropControl1";
            this.imageCropControl1.PenColor = System.Drawing.Color.Black;
            this.imageCropControl1.ShowCropRegion = true;
            this.imageCropControl1.SourceImage = null;
            this.imageCropControl1.TabStop = false;
            this.imageCropControl1.UseAspectRatio = true;
            // 
            // imageGroupControl
            // 
            resources.ApplyResources(this.imageGroupControl, "imageGroupControl");
            this.imageGroupControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.imageGroupControl.Controls.Add(this.xtraScrollableControl1);
            this.imageGroupControl.Name = "imageGroupControl";
            // 
            // useAspectRatioCheckBox
            // 
            resources.ApplyResources(this.useAspectRatioCheckBox, "useAspectRatioCheckBox");
            this.useAspectRatioCheckBox.Name = "useAspectRatioCheckBox";
            this.useAspectRatioCheckBox.Properties.AutoWidth = true;
            this.useAspectRatioCheckBox.Properties.Caption = resources.GetString("useAspectRatioCheckBox.Properties.Caption");
            this.useAspectRatioCheckBox.CheckedChanged += new System.EventHandler(this.useAspectRatioCheckBox_CheckedChanged);
            // 
            // showCropRegionCheckBox
            // 
            resources.ApplyResources(this.showCropRegionCheckBox, "showCropRegionCheckBox");
            this.showCropRegionCheckBox.Name = "showCropRegionCheckBox";
            this.showCropRegionCheckBox.Properties.Appearance.Options.UseTextOptions = true;
            this.showCropRegionCheckBox.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.showCropRegionCheckBox.Properties.AppearanceDisabled.Options.UseTextOptions = true;
            this.showCropRegionCheckBox.Properties.AppearanceDisabled.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.showCropRegionCheckBox.Properties.AutoWidth = true;
            this.showCropRegionCheckBox.Properties.Caption = resources.GetString("showCropRegionCheckBox.Properties.Caption");
            this.showCropRegionCheckBox.CheckedChanged += new System.EventHandler(this.showCropRegionCheckBox_CheckedChanged);
            // 
            // setCropSizeDefault
            // 
            resources.ApplyResources(this.setCropSizeDefault, "setCropSizeDefault");
            this.setCropSizeDefault.Name = "setCropSizeDefault";
            this.setCropSizeDefault.Properties.AutoWidth = true;
            this.setCropSizeDefault.Properties.Caption = resources.GetString("setCropSizeDefault.Properties.Caption");
            this.setCropSizeDefault.CheckedChanged += new System.EventHandler(this.setCropSizeDefault_CheckedChanged);
            // 
            // btnAutoLevel
            // 
            resources.ApplyResources(this.btnAutoLevel, "btnAutoLevel");
            this.btnAutoLevel.Name = "btnAutoLevel";
            this.btnAutoLevel.Click += new System.EventHandler(this.btnAutoLevel_Click);
            // 
            // rotateButton
            // 
            resources.ApplyResources(this.rotateButton, "rotateButton");
            this.rotateButton.Name = "rotateButton";
            this.rotateButton.Click += new System.EventHandler(this.rotateButton_Click);
            // 
            // ImageEditDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.rotateButton);
            this.Controls.Add(this.btnAutoLevel);
            this.Controls.Add(this.setCropSizeDefault);
            this.Controls.Add(this.showCropRegionCheckBox);
            this.Controls.Add(this.useAspectRatioCheckBox);
            this.Controls.Add(this.imageGroupControl);
            this.Controls.Add(this.editImageButton);
            this.Controls.Add(this.deviceTypeRadioGroup);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.captureImageButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImageEditDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ImageCaptureForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.deviceTypeRadioGroup.Properties)).EndInit();
            this.xtraScrollableControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageGroupControl)).EndInit();
            this.imageGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.useAspectRatioCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.showCropRegionCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.setCropSizeDefault.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.RadioGroup deviceTypeRadioGroup;
        private DevExpress.XtraEditors.SimpleButton captureImageButton;
        private ImageCropControl imageCropControl1;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton editImageButton;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl1;
        private DevExpress.XtraEditors.GroupControl imageGroupControl;
        private System.Windows.Forms.Panel previewImagePictureEdit;
        private DevExpress.XtraEditors.CheckEdit useAspectRatioCheckBox;
        private DevExpress.XtraEditors.CheckEdit showCropRegionCheckBox;
        private DevExpress.XtraEditors.CheckEdit setCropSizeDefault;
        private DevExpress.XtraEditors.SimpleButton btnAutoLevel;
        private DevExpress.XtraEditors.SimpleButton rotateButton;
    }
}
