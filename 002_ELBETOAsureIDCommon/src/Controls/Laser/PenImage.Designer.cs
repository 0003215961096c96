using ELBETO.AsureID.Common.Properties;

namespace ELBETO.AsureID.Common.Controls.Laser
{
    partial class PenImage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PenImage));
            this.ribbonControl_editImagePen = new DevExpress.XtraBars.Ribbon.RibbonControl();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_apply = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_cancel = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem8 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_AdvLaserSettings = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_restoreDefaults = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_markingDelays = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem_PixelMap = new DevExpress.XtraBars.BarButtonItem();
            this.ribbonPage_imagePen = new DevExpress.XtraBars.Ribbon.RibbonPage();
            this.ribbonGroup_exit = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonGroup_engraver = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.ribbonGroup_actions = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemTrackBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemTrackBar();
            this.repositoryItemTrackBar2 = new DevExpress.XtraEditors.Repository.RepositoryItemTrackBar();
            this.repositoryItemTrackBar3 = new DevExpress.XtraEditors.Repository.RepositoryItemTrackBar();
            this.repositoryItemSpinEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.repositoryItemSpinEdit3 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.spinEdit_brightness = new DevExpress.XtraEditors.SpinEdit();
            this.label_brightness = new DevExpress.XtraEditors.LabelControl();
            this.spinEdit_intensity = new DevExpress.XtraEditors.SpinEdit();
            this.label_intensity = new DevExpress.XtraEditors.LabelControl();
            this.spinEdit_ditherstep = new DevExpress.XtraEditors.SpinEdit();
            this.label_ditherstep = new DevExpress.XtraEditors.LabelControl();
            this.groupBox_imageMarking = new System.Windows.Forms.GroupBox();
            this.label_invertImage = new System.Windows.Forms.Label();
            this.checkBox_invertImage = new System.Windows.Forms.CheckBox();
            this.label_imageMode = new DevExpress.XtraEditors.LabelControl();
            this.comboBox_imageMode = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label_ditherstepDesc = new System.Windows.Forms.Label();
            this.label_intensityDesc = new System.Windows.Forms.Label();
            this.label_brightnessDesc = new System.Windows.Forms.Label();
            this.label_scanDirection = new DevExpress.XtraEditors.LabelControl();
            this.comboBox_scanDirection = new DevExpress.XtraEditors.ComboBoxEdit();
            this.label_bidirectionalDesc = new System.Windows.Forms.Label();
            this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem6 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem7 = new DevExpress.XtraBars.BarButtonItem();
            this.groupBox_laserSettings = new System.Windows.Forms.GroupBox();
            this.label_laserFrequencyDesc = new System.Windows.Forms.Label();
            this.label_laserSpeedDesc = new System.Windows.Forms.Label();
            this.label_laserPowerDesc = new System.Windows.Forms.Label();
            this.label_laserSpeed = new DevExpress.XtraEditors.LabelControl();
            this.spinEdit_laserPower = new DevExpress.XtraEditors.SpinEdit();
            this.label_laserPower = new DevExpress.XtraEditors.LabelControl();
            this.spinEdit_laserSpeed = new DevExpress.XtraEditors.SpinEdit();
            this.spinEdit_laserFrequency = new DevExpress.XtraEditors.SpinEdit();
            this.label_laserFrequency = new DevExpress.XtraEditors.LabelControl();
            this.groupBox_penDescription = new System.Windows.Forms.GroupBox();
            this.label_penNameDesc = new System.Windows.Forms.Label();
            this.textEdit_penName = new DevExpress.XtraEditors.TextEdit();
            this.label_penName = new DevExpress.XtraEditors.LabelControl();
            this.barButtonItem9 = new DevExpress.XtraBars.BarButtonItem();
            this.checkBox_bidirectional = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl_editImagePen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_brightness.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_intensity.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_ditherstep.Properties)).BeginInit();
            this.groupBox_imageMarking.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBox_imageMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBox_scanDirection.Properties)).BeginInit();
            this.groupBox_laserSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_laserPower.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_laserSpeed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_laserFrequency.Properties)).BeginInit();
            this.groupBox_penDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_penName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonControl_editImagePen
            // 
            this.ribbonControl_editImagePen.ExpandCollapseItem.Id = 0;
            this.ribbonControl_editImagePen.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl_editImagePen.ExpandCollapseItem,
            this.ribbonControl_editImagePen.SearchEditItem,
            this.barButtonItem1,
            this.barButtonItem_apply,
            this.barButtonItem_cancel,
            this.barButtonItem8,
            this.barButtonItem_AdvLaserSettings,
            this.barButtonItem_restoreDefaults,
            this.barButtonItem_markingDelays,
            this.barButtonItem_PixelMap});
            this.ribbonControl_editImagePen.Location = new System.Drawing.Point(0, 0);
            this.ribbonControl_editImagePen.MaxItemId = 17;
            this.ribbonControl_editImagePen.Name = "ribbonControl_editImagePen";
            this.ribbonControl_editImagePen.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage_imagePen});
            this.ribbonControl_editImagePen.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit1,
            this.repositoryItemTrackBar1,
            this.repositoryItemTrackBar2,
            this.repositoryItemTrackBar3,
            this.repositoryItemSpinEdit2,
            this.repositoryItemSpinEdit3});
            this.ribbonControl_editImagePen.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl_editImagePen.ShowCategoryInCaption = false;
            this.ribbonControl_editImagePen.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
            this.ribbonControl_editImagePen.ShowMoreCommandsButton = DevExpress.Utils.DefaultBoolean.True;
            this.ribbonControl_editImagePen.ShowPageHeadersInFormCaption = DevExpress.Utils.DefaultBoolean.True;
            this.ribbonControl_editImagePen.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
            this.ribbonControl_editImagePen.ShowToolbarCustomizeItem = false;
            this.ribbonControl_editImagePen.Size = new System.Drawing.Size(798, 122);
            this.ribbonControl_editImagePen.Toolbar.ShowCustomizeItem = false;
            this.ribbonControl_editImagePen.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Reset Changes";
            this.barButtonItem1.Id = 2;
            this.barButtonItem1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem1.ImageOptions.Image")));
            this.barButtonItem1.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem1.ImageOptions.LargeImage")));
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barButtonItem_apply
            // 
            this.barButtonItem_apply.Caption = "Apply";
            this.barButtonItem_apply.Id = 3;
            this.barButtonItem_apply.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_apply.ImageOptions.Image")));
            this.barButtonItem_apply.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem_apply.ImageOptions.LargeImage")));
            this.barButtonItem_apply.Name = "barButtonItem_apply";
            this.barButtonItem_apply.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_apply_ItemClick);
            // 
            // barButtonItem_cancel
            // 
            this.barButtonItem_cancel.Caption = "Cancel";
            this.barButtonItem_cancel.Id = 4;
            this.barButtonItem_cancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_cancel.ImageOptions.Image")));
            this.barButtonItem_cancel.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem_cancel.ImageOptions.LargeImage")));
            this.barButtonItem_cancel.Name = "barButtonItem_cancel";
            this.barButtonItem_cancel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_cancel_ItemClick);
            // 
            // barButtonItem8
            // 
            this.barButtonItem8.Caption = "Map Pen to Region";
            this.barButtonItem8.Id = 6;
            this.barButtonItem8.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem8.ImageOptions.SvgImage")));
            this.barButtonItem8.Name = "barButtonItem8";
            // 
            // barButtonItem_AdvLaserSettings
            // 
            this.barButtonItem_AdvLaserSettings.ActAsDropDown = true;
            this.barButtonItem_AdvLaserSettings.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItem_AdvLaserSettings.Caption = "Advanced Laser Settings";
            this.barButtonItem_AdvLaserSettings.Id = 13;
            this.barButtonItem_AdvLaserSettings.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem_AdvLaserSettings.ImageOptions.SvgImage")));
            this.barButtonItem_AdvLaserSettings.Name = "barButtonItem_AdvLaserSettings";
            this.barButtonItem_AdvLaserSettings.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            // 
            // barButtonItem_restoreDefaults
            // 
            this.barButtonItem_restoreDefaults.Caption = "Restore System Defaults";
            this.barButtonItem_restoreDefaults.Id = 14;
            this.barButtonItem_restoreDefaults.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_restoreDefaults.ImageOptions.Image")));
            this.barButtonItem_restoreDefaults.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem_restoreDefaults.ImageOptions.LargeImage")));
            this.barButtonItem_restoreDefaults.Name = "barButtonItem_restoreDefaults";
            this.barButtonItem_restoreDefaults.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_restoreDefaults_ItemClick);
            // 
            // barButtonItem_markingDelays
            // 
            this.barButtonItem_markingDelays.ActAsDropDown = true;
            this.barButtonItem_markingDelays.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItem_markingDelays.Caption = "Marking Delays";
            this.barButtonItem_markingDelays.Id = 15;
            this.barButtonItem_markingDelays.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem_markingDelays.ImageOptions.SvgImage")));
            this.barButtonItem_markingDelays.Name = "barButtonItem_markingDelays";
            this.barButtonItem_markingDelays.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.All;
            // 
            // barButtonItem_PixelMap
            // 
            this.barButtonItem_PixelMap.ActAsDropDown = true;
            this.barButtonItem_PixelMap.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
            this.barButtonItem_PixelMap.Caption = "Pixel Map";
            this.barButtonItem_PixelMap.Id = 16;
            this.barButtonItem_PixelMap.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem_PixelMap.ImageOptions.SvgImage")));
            this.barButtonItem_PixelMap.Name = "barButtonItem_PixelMap";
            // 
            // ribbonPage_imagePen
            // 
            this.ribbonPage_imagePen.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonGroup_exit,
            this.ribbonGroup_engraver,
            this.ribbonGroup_actions});
            this.ribbonPage_imagePen.Name = "ribbonPage_imagePen";
            // 
            // ribbonGroup_exit
            // 
            this.ribbonGroup_exit.ItemLinks.Add(this.barButtonItem_apply);
            this.ribbonGroup_exit.ItemLinks.Add(this.barButtonItem_cancel);
            this.ribbonGroup_exit.Name = "ribbonGroup_exit";
            this.ribbonGroup_exit.ShowCaptionButton = false;
            this.ribbonGroup_exit.Text = "Exit";
            // 
            // ribbonGroup_engraver
            // 
            this.ribbonGroup_engraver.AllowTextClipping = false;
            this.ribbonGroup_engraver.ItemLinks.Add(this.barButtonItem_AdvLaserSettings);
            this.ribbonGroup_engraver.ItemLinks.Add(this.barButtonItem_markingDelays);
            this.ribbonGroup_engraver.ItemLinks.Add(this.barButtonItem_PixelMap);
            this.ribbonGroup_engraver.Name = "ribbonGroup_engraver";
            this.ribbonGroup_engraver.ShowCaptionButton = false;
            this.ribbonGroup_engraver.Text = "Engraver";
            // 
            // ribbonGroup_actions
            // 
            this.ribbonGroup_actions.ItemLinks.Add(this.barButtonItem_restoreDefaults);
            this.ribbonGroup_actions.Name = "ribbonGroup_actions";
            this.ribbonGroup_actions.ShowCaptionButton = false;
            this.ribbonGroup_actions.Text = "Actions";
            // 
            // repositoryItemSpinEdit1
            // 
            this.repositoryItemSpinEdit1.AutoHeight = false;
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEdit1.IsFloatValue = false;
            this.repositoryItemSpinEdit1.Mask.EditMask = "N00";
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // repositoryItemTrackBar1
            // 
            this.repositoryItemTrackBar1.LabelAppearance.Options.UseTextOptions = true;
            this.repositoryItemTrackBar1.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.repositoryItemTrackBar1.Name = "repositoryItemTrackBar1";
            // 
            // repositoryItemTrackBar2
            // 
            this.repositoryItemTrackBar2.LabelAppearance.Options.UseTextOptions = true;
            this.repositoryItemTrackBar2.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.repositoryItemTrackBar2.Name = "repositoryItemTrackBar2";
            // 
            // repositoryItemTrackBar3
            // 
            this.repositoryItemTrackBar3.LabelAppearance.Options.UseTextOptions = true;
            this.repositoryItemTrackBar3.LabelAppearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.repositoryItemTrackBar3.Name = "repositoryItemTrackBar3";
            // 
            // repositoryItemSpinEdit2
            // 
            this.repositoryItemSpinEdit2.AutoHeight = false;
            this.repositoryItemSpinEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEdit2.IsFloatValue = false;
            this.repositoryItemSpinEdit2.Mask.EditMask = "N00";
            this.repositoryItemSpinEdit2.Name = "repositoryItemSpinEdit2";
            // 
            // repositoryItemSpinEdit3
            // 
            this.repositoryItemSpinEdit3.AutoHeight = false;
            this.repositoryItemSpinEdit3.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemSpinEdit3.Name = "repositoryItemSpinEdit3";
            // 
            // spinEdit_brightness
            // 
            this.spinEdit_brightness.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit_brightness.Location = new System.Drawing.Point(84, 42);
            this.spinEdit_brightness.MenuManager = this.ribbonControl_editImagePen;
            this.spinEdit_brightness.Name = "spinEdit_brightness";
            this.spinEdit_brightness.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spinEdit_brightness.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.spinEdit_brightness.Properties.Mask.EditMask = "#0.00";
            this.spinEdit_brightness.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.spinEdit_brightness.Properties.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinEdit_brightness.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.spinEdit_brightness.Size = new System.Drawing.Size(55, 20);
            this.spinEdit_brightness.TabIndex = 39;
            // 
            // label_brightness
            // 
            this.label_brightness.Location = new System.Drawing.Point(20, 45);
            this.label_brightness.Name = "label_brightness";
            this.label_brightness.Size = new System.Drawing.Size(50, 13);
            this.label_brightness.TabIndex = 40;
            this.label_brightness.Text = "Brightness";
            // 
            // spinEdit_intensity
            // 
            this.spinEdit_intensity.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit_intensity.Location = new System.Drawing.Point(84, 72);
            this.spinEdit_intensity.MenuManager = this.ribbonControl_editImagePen;
            this.spinEdit_intensity.Name = "spinEdit_intensity";
            this.spinEdit_intensity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spinEdit_intensity.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.spinEdit_intensity.Properties.Mask.EditMask = "#0.00";
            this.spinEdit_intensity.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.spinEdit_intensity.Properties.MaxValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.spinEdit_intensity.Size = new System.Drawing.Size(55, 20);
            this.spinEdit_intensity.TabIndex = 42;
            // 
            // label_intensity
            // 
            this.label_intensity.Location = new System.Drawing.Point(20, 75);
            this.label_intensity.Name = "label_intensity";
            this.label_intensity.Size = new System.Drawing.Size(43, 13);
            this.label_intensity.TabIndex = 43;
            this.label_intensity.Text = "Intensity";
            // 
            // spinEdit_ditherstep
            // 
            this.spinEdit_ditherstep.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit_ditherstep.Location = new System.Drawing.Point(84, 102);
            this.spinEdit_ditherstep.MenuManager = this.ribbonControl_editImagePen;
            this.spinEdit_ditherstep.Name = "spinEdit_ditherstep";
            this.spinEdit_ditherstep.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spinEdit_ditherstep.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.spinEdit_ditherstep.Properties.Mask.EditMask = "#0.000";
            this.spinEdit_ditherstep.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.spinEdit_ditherstep.Properties.MaxValue = new decimal(new int[] {
            1000,
            0,
            0,
            196608});
            this.spinEdit_ditherstep.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.spinEdit_ditherstep.Size = new System.Drawing.Size(55, 20);
            this.spinEdit_ditherstep.TabIndex = 44;
            // 
            // label_ditherstep
            // 
            this.label_ditherstep.Location = new System.Drawing.Point(20, 105);
            this.label_ditherstep.Name = "label_ditherstep";
            this.label_ditherstep.Size = new System.Drawing.Size(50, 13);
            this.label_ditherstep.TabIndex = 45;
            this.label_ditherstep.Text = "Ditherstep";
            // 
            // groupBox_imageMarking
            // 
            this.groupBox_imageMarking.Controls.Add(this.label_invertImage);
            this.groupBox_imageMarking.Controls.Add(this.checkBox_invertImage);
            this.groupBox_imageMarking.Controls.Add(this.label_imageMode);
            this.groupBox_imageMarking.Controls.Add(this.comboBox_imageMode);
            this.groupBox_imageMarking.Controls.Add(this.label_ditherstepDesc);
            this.groupBox_imageMarking.Controls.Add(this.label_intensityDesc);
            this.groupBox_imageMarking.Controls.Add(this.label_brightnessDesc);
            this.groupBox_imageMarking.Controls.Add(this.spinEdit_ditherstep);
            this.groupBox_imageMarking.Controls.Add(this.spinEdit_intensity);
            this.groupBox_imageMarking.Controls.Add(this.label_ditherstep);
            this.groupBox_imageMarking.Controls.Add(this.spinEdit_brightness);
            this.groupBox_imageMarking.Controls.Add(this.label_brightness);
            this.groupBox_imageMarking.Controls.Add(this.label_intensity);
            this.groupBox_imageMarking.Location = new System.Drawing.Point(441, 234);
            this.groupBox_imageMarking.Name = "groupBox_imageMarking";
            this.groupBox_imageMarking.Size = new System.Drawing.Size(340, 224);
            this.groupBox_imageMarking.TabIndex = 46;
            this.groupBox_imageMarking.TabStop = false;
            this.groupBox_imageMarking.Text = "Image Marking";
            // 
            // label_invertImage
            // 
            this.label_invertImage.Location = new System.Drawing.Point(145, 161);
            this.label_invertImage.Name = "label_invertImage";
            this.label_invertImage.Size = new System.Drawing.Size(189, 22);
            this.label_invertImage.TabIndex = 53;
            this.label_invertImage.Text = "Invert pixels on the original bitmap";
            this.label_invertImage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // checkBox_invertImage
            // 
            this.checkBox_invertImage.AutoSize = true;
            this.checkBox_invertImage.Location = new System.Drawing.Point(20, 165);
            this.checkBox_invertImage.Name = "checkBox_invertImage";
            this.checkBox_invertImage.Size = new System.Drawing.Size(89, 17);
            this.checkBox_invertImage.TabIndex = 52;
            this.checkBox_invertImage.Text = "Invert Image";
            this.checkBox_invertImage.UseVisualStyleBackColor = true;
            // 
            // label_imageMode
            // 
            this.label_imageMode.Location = new System.Drawing.Point(20, 135);
            this.label_imageMode.Name = "label_imageMode";
            this.label_imageMode.Size = new System.Drawing.Size(59, 13);
            this.label_imageMode.TabIndex = 51;
            this.label_imageMode.Text = "Image Mode";
            // 
            // comboBox_imageMode
            // 
            this.comboBox_imageMode.Location = new System.Drawing.Point(84, 132);
            this.comboBox_imageMode.Name = "comboBox_imageMode";
            this.comboBox_imageMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBox_imageMode.Properties.Items.AddRange(new object[] {
            "Grayscale",
            "Monochrome"});
            this.comboBox_imageMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBox_imageMode.Size = new System.Drawing.Size(250, 20);
            this.comboBox_imageMode.TabIndex = 50;
            // 
            // label_ditherstepDesc
            // 
            this.label_ditherstepDesc.Location = new System.Drawing.Point(145, 97);
            this.label_ditherstepDesc.Name = "label_ditherstepDesc";
            this.label_ditherstepDesc.Size = new System.Drawing.Size(189, 29);
            this.label_ditherstepDesc.TabIndex = 48;
            this.label_ditherstepDesc.Text = "Resolution for each pixel inside the scanner bitmap (mm)/pixel";
            this.label_ditherstepDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_intensityDesc
            // 
            this.label_intensityDesc.Location = new System.Drawing.Point(145, 67);
            this.label_intensityDesc.Name = "label_intensityDesc";
            this.label_intensityDesc.Size = new System.Drawing.Size(189, 28);
            this.label_intensityDesc.TabIndex = 47;
            this.label_intensityDesc.Text = "Apply intensity setting to original bitmap (0 - 2)";
            this.label_intensityDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_brightnessDesc
            // 
            this.label_brightnessDesc.Location = new System.Drawing.Point(145, 38);
            this.label_brightnessDesc.Name = "label_brightnessDesc";
            this.label_brightnessDesc.Size = new System.Drawing.Size(189, 26);
            this.label_brightnessDesc.TabIndex = 46;
            this.label_brightnessDesc.Text = "Apply brightness setting to original bitmap (-1 - 1)";
            this.label_brightnessDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_scanDirection
            // 
            this.label_scanDirection.Location = new System.Drawing.Point(20, 135);
            this.label_scanDirection.Name = "label_scanDirection";
            this.label_scanDirection.Size = new System.Drawing.Size(68, 13);
            this.label_scanDirection.TabIndex = 53;
            this.label_scanDirection.Text = "Scan Direction";
            // 
            // comboBox_scanDirection
            // 
            this.comboBox_scanDirection.Location = new System.Drawing.Point(93, 132);
            this.comboBox_scanDirection.Name = "comboBox_scanDirection";
            this.comboBox_scanDirection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.comboBox_scanDirection.Properties.Items.AddRange(new object[] {
            "Horizontal",
            "Vertical"});
            this.comboBox_scanDirection.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBox_scanDirection.Size = new System.Drawing.Size(299, 20);
            this.comboBox_scanDirection.TabIndex = 52;
            // 
            // label_bidirectionalDesc
            // 
            this.label_bidirectionalDesc.Location = new System.Drawing.Point(112, 164);
            this.label_bidirectionalDesc.Name = "label_bidirectionalDesc";
            this.label_bidirectionalDesc.Size = new System.Drawing.Size(280, 17);
            this.label_bidirectionalDesc.TabIndex = 49;
            this.label_bidirectionalDesc.Text = "Scanner does not jump to the beginning of the next line";
            this.label_bidirectionalDesc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label_bidirectionalDesc.Visible = false;
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "Define Region";
            this.barButtonItem5.Id = 8;
            this.barButtonItem5.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem5.ImageOptions.SvgImage")));
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // barButtonItem6
            // 
            this.barButtonItem6.Caption = "Define Region";
            this.barButtonItem6.Id = 8;
            this.barButtonItem6.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem6.ImageOptions.SvgImage")));
            this.barButtonItem6.Name = "barButtonItem6";
            // 
            // barButtonItem7
            // 
            this.barButtonItem7.Caption = "Define Region";
            this.barButtonItem7.Id = 8;
            this.barButtonItem7.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem7.ImageOptions.SvgImage")));
            this.barButtonItem7.Name = "barButtonItem7";
            // 
            // groupBox_laserSettings
            // 
            this.groupBox_laserSettings.Controls.Add(this.label_scanDirection);
            this.groupBox_laserSettings.Controls.Add(this.label_laserFrequencyDesc);
            this.groupBox_laserSettings.Controls.Add(this.comboBox_scanDirection);
            this.groupBox_laserSettings.Controls.Add(this.label_bidirectionalDesc);
            this.groupBox_laserSettings.Controls.Add(this.label_laserSpeedDesc);
            this.groupBox_laserSettings.Controls.Add(this.label_laserPowerDesc);
            this.groupBox_laserSettings.Controls.Add(this.label_laserSpeed);
            this.groupBox_laserSettings.Controls.Add(this.spinEdit_laserPower);
            this.groupBox_laserSettings.Controls.Add(this.checkBox_bidirectional);
            this.groupBox_laserSettings.Controls.Add(this.label_laserPower);
            this.groupBox_laserSettings.Controls.Add(this.spinEdit_laserSpeed);
            this.groupBox_laserSettings.Controls.Add(this.spinEdit_laserFrequency);
            this.groupBox_laserSettings.Controls.Add(this.label_laserFrequency);
            this.groupBox_laserSettings.Location = new System.Drawing.Point(19, 234);
            this.groupBox_laserSettings.Name = "groupBox_laserSettings";
            this.groupBox_laserSettings.Size = new System.Drawing.Size(399, 224);
            this.groupBox_laserSettings.TabIndex = 50;
            this.groupBox_laserSettings.TabStop = false;
            this.groupBox_laserSettings.Text = "Laser Settings";
            // 
            // label_laserFrequencyDesc
            // 
            this.label_laserFrequencyDesc.Location = new System.Drawing.Point(161, 101);
            this.label_laserFrequencyDesc.Name = "label_laserFrequencyDesc";
            this.label_laserFrequencyDesc.Size = new System.Drawing.Size(231, 20);
            this.label_laserFrequencyDesc.TabIndex = 28;
            this.label_laserFrequencyDesc.Text = "Q-Switch frequency of the laser pulses. (Hz)";
            this.label_laserFrequencyDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_laserSpeedDesc
            // 
            this.label_laserSpeedDesc.Location = new System.Drawing.Point(163, 72);
            this.label_laserSpeedDesc.Name = "label_laserSpeedDesc";
            this.label_laserSpeedDesc.Size = new System.Drawing.Size(229, 18);
            this.label_laserSpeedDesc.TabIndex = 27;
            this.label_laserSpeedDesc.Text = "Marking speed of this pen. (mm/s)";
            this.label_laserSpeedDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_laserPowerDesc
            // 
            this.label_laserPowerDesc.Location = new System.Drawing.Point(163, 40);
            this.label_laserPowerDesc.Name = "label_laserPowerDesc";
            this.label_laserPowerDesc.Size = new System.Drawing.Size(229, 22);
            this.label_laserPowerDesc.TabIndex = 26;
            this.label_laserPowerDesc.Text = "Power of the laser lamp for this pen.";
            this.label_laserPowerDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_laserSpeed
            // 
            this.label_laserSpeed.Location = new System.Drawing.Point(20, 75);
            this.label_laserSpeed.Name = "label_laserSpeed";
            this.label_laserSpeed.Size = new System.Drawing.Size(30, 13);
            this.label_laserSpeed.TabIndex = 8;
            this.label_laserSpeed.Text = "Speed";
            // 
            // spinEdit_laserPower
            // 
            this.spinEdit_laserPower.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit_laserPower.Location = new System.Drawing.Point(93, 42);
            this.spinEdit_laserPower.MenuManager = this.ribbonControl_editImagePen;
            this.spinEdit_laserPower.Name = "spinEdit_laserPower";
            this.spinEdit_laserPower.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spinEdit_laserPower.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit_laserPower.Properties.IsFloatValue = false;
            this.spinEdit_laserPower.Properties.Mask.EditMask = "d";
            this.spinEdit_laserPower.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.spinEdit_laserPower.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.spinEdit_laserPower.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinEdit_laserPower.Size = new System.Drawing.Size(64, 20);
            this.spinEdit_laserPower.TabIndex = 5;
            // 
            // label_laserPower
            // 
            this.label_laserPower.Location = new System.Drawing.Point(20, 45);
            this.label_laserPower.Name = "label_laserPower";
            this.label_laserPower.Size = new System.Drawing.Size(30, 13);
            this.label_laserPower.TabIndex = 6;
            this.label_laserPower.Text = "Power";
            // 
            // spinEdit_laserSpeed
            // 
            this.spinEdit_laserSpeed.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit_laserSpeed.Location = new System.Drawing.Point(93, 72);
            this.spinEdit_laserSpeed.MenuManager = this.ribbonControl_editImagePen;
            this.spinEdit_laserSpeed.Name = "spinEdit_laserSpeed";
            this.spinEdit_laserSpeed.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spinEdit_laserSpeed.Properties.Mask.EditMask = "d";
            this.spinEdit_laserSpeed.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.spinEdit_laserSpeed.Properties.MaxValue = new decimal(new int[] {
            20000,
            0,
            0,
            0});
            this.spinEdit_laserSpeed.Properties.MinValue = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.spinEdit_laserSpeed.Size = new System.Drawing.Size(64, 20);
            this.spinEdit_laserSpeed.TabIndex = 7;
            // 
            // spinEdit_laserFrequency
            // 
            this.spinEdit_laserFrequency.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spinEdit_laserFrequency.Location = new System.Drawing.Point(93, 102);
            this.spinEdit_laserFrequency.MenuManager = this.ribbonControl_editImagePen;
            this.spinEdit_laserFrequency.Name = "spinEdit_laserFrequency";
            this.spinEdit_laserFrequency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spinEdit_laserFrequency.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.spinEdit_laserFrequency.Properties.IsFloatValue = false;
            this.spinEdit_laserFrequency.Properties.Mask.EditMask = "d";
            this.spinEdit_laserFrequency.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.spinEdit_laserFrequency.Properties.MaxValue = new decimal(new int[] {
            200000,
            0,
            0,
            0});
            this.spinEdit_laserFrequency.Properties.MinValue = new decimal(new int[] {
            167,
            0,
            0,
            0});
            this.spinEdit_laserFrequency.Size = new System.Drawing.Size(64, 20);
            this.spinEdit_laserFrequency.TabIndex = 9;
            // 
            // label_laserFrequency
            // 
            this.label_laserFrequency.Location = new System.Drawing.Point(20, 105);
            this.label_laserFrequency.Name = "label_laserFrequency";
            this.label_laserFrequency.Size = new System.Drawing.Size(51, 13);
            this.label_laserFrequency.TabIndex = 10;
            this.label_laserFrequency.Text = "Frequency";
            // 
            // groupBox_penDescription
            // 
            this.groupBox_penDescription.Controls.Add(this.label_penNameDesc);
            this.groupBox_penDescription.Controls.Add(this.textEdit_penName);
            this.groupBox_penDescription.Controls.Add(this.label_penName);
            this.groupBox_penDescription.Location = new System.Drawing.Point(19, 144);
            this.groupBox_penDescription.Name = "groupBox_penDescription";
            this.groupBox_penDescription.Size = new System.Drawing.Size(762, 80);
            this.groupBox_penDescription.TabIndex = 54;
            this.groupBox_penDescription.TabStop = false;
            this.groupBox_penDescription.Text = "Pen Description";
            // 
            // label_penNameDesc
            // 
            this.label_penNameDesc.Location = new System.Drawing.Point(439, 36);
            this.label_penNameDesc.Name = "label_penNameDesc";
            this.label_penNameDesc.Size = new System.Drawing.Size(315, 13);
            this.label_penNameDesc.TabIndex = 14;
            this.label_penNameDesc.Text = "\"Name\" is the unique identfier for Image Pens on this system.\r\n";
            this.label_penNameDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textEdit_penName
            // 
            this.textEdit_penName.Location = new System.Drawing.Point(93, 33);
            this.textEdit_penName.MenuManager = this.ribbonControl_editImagePen;
            this.textEdit_penName.Name = "textEdit_penName";
            this.textEdit_penName.Size = new System.Drawing.Size(299, 20);
            this.textEdit_penName.TabIndex = 2;
            // 
            // label_penName
            // 
            this.label_penName.Location = new System.Drawing.Point(20, 36);
            this.label_penName.Name = "label_penName";
            this.label_penName.Size = new System.Drawing.Size(27, 13);
            this.label_penName.TabIndex = 0;
            this.label_penName.Text = "Name";
            // 
            // barButtonItem9
            // 
            this.barButtonItem9.Caption = "Map Pen to Region";
            this.barButtonItem9.Id = 6;
            this.barButtonItem9.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem9.ImageOptions.SvgImage")));
            this.barButtonItem9.Name = "barButtonItem9";
            // 
            // checkBox_bidirectional
            // 
            this.checkBox_bidirectional.AutoSize = true;
            this.checkBox_bidirectional.Location = new System.Drawing.Point(20, 165);
            this.checkBox_bidirectional.Name = "checkBox_bidirectional";
            this.checkBox_bidirectional.Size = new System.Drawing.Size(87, 17);
            this.checkBox_bidirectional.TabIndex = 41;
            this.checkBox_bidirectional.Text = "Bi-directional";
            this.checkBox_bidirectional.UseVisualStyleBackColor = true;
            this.checkBox_bidirectional.Visible = false;
            // 
            // PenImage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(798, 476);
            this.Controls.Add(this.groupBox_penDescription);
            this.Controls.Add(this.groupBox_laserSettings);
            this.Controls.Add(this.groupBox_imageMarking);
            this.Controls.Add(this.ribbonControl_editImagePen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PenImage";
            this.Ribbon = this.ribbonControl_editImagePen;
            this.RibbonVisibility = DevExpress.XtraBars.Ribbon.RibbonVisibility.Visible;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Image Pen";
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControl_editImagePen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_brightness.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_intensity.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_ditherstep.Properties)).EndInit();
            this.groupBox_imageMarking.ResumeLayout(false);
            this.groupBox_imageMarking.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.comboBox_imageMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBox_scanDirection.Properties)).EndInit();
            this.groupBox_laserSettings.ResumeLayout(false);
            this.groupBox_laserSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_laserPower.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_laserSpeed.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinEdit_laserFrequency.Properties)).EndInit();
            this.groupBox_penDescription.ResumeLayout(false);
            this.groupBox_penDescription.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEdit_penName.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl_editImagePen;
        private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage_imagePen;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroup_exit;
        private DevExpress.XtraEditors.SpinEdit spinEdit_brightness;
        private DevExpress.XtraEditors.LabelControl label_brightness;
        private DevExpress.XtraEditors.SpinEdit spinEdit_intensity;
        private DevExpress.XtraEditors.LabelControl label_intensity;
        private DevExpress.XtraEditors.SpinEdit spinEdit_ditherstep;
        private DevExpress.XtraEditors.LabelControl label_ditherstep;
        private System.Windows.Forms.GroupBox groupBox_imageMarking;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_apply;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_cancel;
        private DevExpress.XtraBars.BarButtonItem barButtonItem5;
        private DevExpress.XtraBars.BarButtonItem barButtonItem6;
        private DevExpress.XtraBars.BarButtonItem barButtonItem7;
        private DevExpress.XtraBars.BarButtonItem barButtonItem8;
        private System.Windows.Forms.GroupBox groupBox_laserSettings;
        private System.Windows.Forms.Label label_laserFrequencyDesc;
        private System.Windows.Forms.Label label_laserSpeedDesc;
        private System.Windows.Forms.Label label_laserPowerDesc;
        private DevExpress.XtraEditors.LabelControl label_laserSpeed;
        private DevExpress.XtraEditors.SpinEdit spinEdit_laserPower;
        private DevExpress.XtraEditors.LabelControl label_laserPower;
        private DevExpress.XtraEditors.SpinEdit spinEdit_laserSpeed;
        private DevExpress.XtraEditors.SpinEdit spinEdit_laserFrequency;
        private DevExpress.XtraEditors.LabelControl label_laserFrequency;
        private System.Windows.Forms.Label label_bidirectionalDesc;
        private System.Windows.Forms.Label label_ditherstepDesc;
        private System.Windows.Forms.Label label_intensityDesc;
        private System.Windows.Forms.Label label_brightnessDesc;
        private System.Windows.Forms.GroupBox groupBox_penDescription;
        private System.Windows.Forms.Label label_penNameDesc;
        private DevExpress.XtraEditors.LabelControl label_penName;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTrackBar repositoryItemTrackBar1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTrackBar repositoryItemTrackBar2;
        private DevExpress.XtraEditors.Repository.RepositoryItemTrackBar repositoryItemTrackBar3;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit3;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroup_engraver;
        private DevExpress.XtraBars.BarButtonItem barButtonItem9;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_AdvLaserSettings;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_restoreDefaults;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_markingDelays;
        private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroup_actions;
        private DevExpress.XtraEditors.TextEdit textEdit_penName;
        private DevExpress.XtraEditors.LabelControl label_imageMode;
        private DevExpress.XtraEditors.ComboBoxEdit comboBox_imageMode;
        private DevExpress.XtraEditors.LabelControl label_scanDirection;
        private DevExpress.XtraEditors.ComboBoxEdit comboBox_scanDirection;
        private System.Windows.Forms.Label label_invertImage;
        private System.Windows.Forms.CheckBox checkBox_invertImage;
        private DevExpress.XtraBars.BarButtonItem barButtonItem_PixelMap;
        private System.Windows.Forms.CheckBox checkBox_bidirectional;
    }
}
