namespace ELBETO.AsureID.Common.Controls.Laser
{
  partial class PenText
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PenText));
      this.label_penName = new DevExpress.XtraEditors.LabelControl();
      this.ribbonControl_editTextPen = new DevExpress.XtraBars.Ribbon.RibbonControl();
      this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItem_save = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItem_saveAndClose = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItem_cancel = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItem_AdvLaserSettings = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItem_markingDelays = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItem_apply = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItem_restoreDefaults = new DevExpress.XtraBars.BarButtonItem();
      this.ribbonPage_textPen = new DevExpress.XtraBars.Ribbon.RibbonPage();
      this.ribbonGroup_exit = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
      this.ribbonGroup_engraver = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
      this.ribbonGroup_actions = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
      this.textEdit_penName = new DevExpress.XtraEditors.TextEdit();
      this.spinEdit_laserPower = new DevExpress.XtraEditors.SpinEdit();
      this.label_laserPower = new DevExpress.XtraEditors.LabelControl();
      this.label_laserSpeed = new DevExpress.XtraEditors.LabelControl();
      this.spinEdit_laserSpeed = new DevExpress.XtraEditors.SpinEdit();
      this.label_laserFrequency = new DevExpress.XtraEditors.LabelControl();
      this.spinEdit_laserFrequency = new DevExpress.XtraEditors.SpinEdit();
      this.checkBox_markContour = new System.Windows.Forms.CheckBox();
      this.checkBox_markHatch = new System.Windows.Forms.CheckBox();
      this.label_beamComp = new DevExpress.XtraEditors.LabelControl();
      this.spinEdit_beamComp = new DevExpress.XtraEditors.SpinEdit();
      this.label_hatchDistance = new DevExpress.XtraEditors.LabelControl();
      this.spinEdit_hatchDistance = new DevExpress.XtraEditors.SpinEdit();
      this.comboBox_hatchStyle = new DevExpress.XtraEditors.ComboBoxEdit();
      this.label_hatchMode = new DevExpress.XtraEditors.LabelControl();
      this.groupBox_glyphMarking = new System.Windows.Forms.GroupBox();
      this.label_charSpacingDesc = new System.Windows.Forms.Label();
      this.spinEdit_charSpacing = new DevExpress.XtraEditors.SpinEdit();
      this.label_charSpacing = new DevExpress.XtraEditors.LabelControl();
      this.label_hatchDistanceDesc = new System.Windows.Forms.Label();
      this.label_markHatchDesc = new System.Windows.Forms.Label();
      this.label_markContourDesc = new System.Windows.Forms.Label();
      this.label_hatchBeamDesc = new System.Windows.Forms.Label();
      this.groupBox_laserSettings = new System.Windows.Forms.GroupBox();
      this.label_laserFrequencyDesc = new System.Windows.Forms.Label();
      this.label_laserSpeedDesc = new System.Windows.Forms.Label();
      this.label_laserPowerDesc = new System.Windows.Forms.Label();
      this.groupBox_penDescription = new System.Windows.Forms.GroupBox();
      this.label_penNameDesc = new System.Windows.Forms.Label();
      this.ribbonPageGroup3 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
      this.ribbonPageGroup2 = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
      this.barButtonItem_laserSettings = new DevExpress.XtraBars.BarButtonItem();
      this.barButtonItem5 = new DevExpress.XtraBars.BarButtonItem();
      ((System.ComponentModel.ISupportInitialize)(this.ribbonControl_editTextPen)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEdit_penName.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_laserPower.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_laserSpeed.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_laserFrequency.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_beamComp.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_hatchDistance.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.comboBox_hatchStyle.Properties)).BeginInit();
      this.groupBox_glyphMarking.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_charSpacing.Properties)).BeginInit();
      this.groupBox_laserSettings.SuspendLayout();
      this.groupBox_penDescription.SuspendLayout();
      this.SuspendLayout();
      // 
      // label_penName
      // 
      this.label_penName.Location = new System.Drawing.Point(20, 36);
      this.label_penName.Name = "label_penName";
      this.label_penName.Size = new System.Drawing.Size(27, 13);
      this.label_penName.TabIndex = 0;
      this.label_penName.Text = "Name";
      // 
      // ribbonControl_editTextPen
      // 
      this.ribbonControl_editTextPen.AllowMdiChildButtons = false;
      this.ribbonControl_editTextPen.AllowMinimizeRibbon = false;
      this.ribbonControl_editTextPen.AllowTrimPageText = false;
      this.ribbonControl_editTextPen.ExpandCollapseItem.Id = 0;
      this.ribbonControl_editTextPen.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControl_editTextPen.ExpandCollapseItem,
            this.ribbonControl_editTextPen.SearchEditItem,
            this.barButtonItem1,
            this.barButtonItem_save,
            this.barButtonItem_saveAndClose,
            this.barButtonItem_cancel,
            this.barButtonItem_AdvLaserSettings,
            this.barButtonItem_markingDelays,
            this.barButtonItem_apply,
            this.barButtonItem_restoreDefaults});
      this.ribbonControl_editTextPen.Location = new System.Drawing.Point(0, 0);
      this.ribbonControl_editTextPen.MaxItemId = 8;
      this.ribbonControl_editTextPen.Name = "ribbonControl_editTextPen";
      this.ribbonControl_editTextPen.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.ribbonPage_textPen});
      this.ribbonControl_editTextPen.ShowApplicationButton = DevExpress.Utils.DefaultBoolean.False;
      this.ribbonControl_editTextPen.ShowCategoryInCaption = false;
      this.ribbonControl_editTextPen.ShowDisplayOptionsMenuButton = DevExpress.Utils.DefaultBoolean.False;
      this.ribbonControl_editTextPen.ShowExpandCollapseButton = DevExpress.Utils.DefaultBoolean.False;
      this.ribbonControl_editTextPen.ShowMoreCommandsButton = DevExpress.Utils.DefaultBoolean.False;
      this.ribbonControl_editTextPen.ShowPageHeadersInFormCaption = DevExpress.Utils.DefaultBoolean.False;
      this.ribbonControl_editTextPen.ShowPageHeadersMode = DevExpress.XtraBars.Ribbon.ShowPageHeadersMode.Show;
      this.ribbonControl_editTextPen.ShowQatLocationSelector = false;
      this.ribbonControl_editTextPen.ShowToolbarCustomizeItem = false;
      this.ribbonControl_editTextPen.Size = new System.Drawing.Size(798, 122);
      this.ribbonControl_editTextPen.Toolbar.ShowCustomizeItem = false;
      this.ribbonControl_editTextPen.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
      // 
      // barButtonItem1
      // 
      this.barButtonItem1.Caption = "Reset Changes";
      this.barButtonItem1.Id = 2;
      this.barButtonItem1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem1.ImageOptions.Image")));
      this.barButtonItem1.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem1.ImageOptions.LargeImage")));
      this.barButtonItem1.Name = "barButtonItem1";
      // 
      // barButtonItem_save
      // 
      this.barButtonItem_save.Caption = "Save";
      this.barButtonItem_save.Id = 3;
      this.barButtonItem_save.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem_save.ImageOptions.SvgImage")));
      this.barButtonItem_save.Name = "barButtonItem_save";
      // 
      // barButtonItem_saveAndClose
      // 
      this.barButtonItem_saveAndClose.Caption = "Save & Close";
      this.barButtonItem_saveAndClose.Id = 4;
      this.barButtonItem_saveAndClose.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem_saveAndClose.ImageOptions.SvgImage")));
      this.barButtonItem_saveAndClose.Name = "barButtonItem_saveAndClose";
      // 
      // barButtonItem_cancel
      // 
      this.barButtonItem_cancel.Caption = "Cancel";
      this.barButtonItem_cancel.Id = 5;
      this.barButtonItem_cancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_cancel.ImageOptions.Image")));
      this.barButtonItem_cancel.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem_cancel.ImageOptions.LargeImage")));
      this.barButtonItem_cancel.Name = "barButtonItem_cancel";
      this.barButtonItem_cancel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_cancel_ItemClick);
      // 
      // barButtonItem_AdvLaserSettings
      // 
      this.barButtonItem_AdvLaserSettings.ActAsDropDown = true;
      this.barButtonItem_AdvLaserSettings.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
      this.barButtonItem_AdvLaserSettings.Caption = "Advanced Laser Settings";
      this.barButtonItem_AdvLaserSettings.Id = 7;
      this.barButtonItem_AdvLaserSettings.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem_AdvLaserSettings.ImageOptions.SvgImage")));
      this.barButtonItem_AdvLaserSettings.Name = "barButtonItem_AdvLaserSettings";
      this.barButtonItem_AdvLaserSettings.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      // 
      // barButtonItem_markingDelays
      // 
      this.barButtonItem_markingDelays.ActAsDropDown = true;
      this.barButtonItem_markingDelays.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
      this.barButtonItem_markingDelays.Caption = "Marking Delays";
      this.barButtonItem_markingDelays.Id = 8;
      this.barButtonItem_markingDelays.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("barButtonItem_markingDelays.ImageOptions.SvgImage")));
      this.barButtonItem_markingDelays.Name = "barButtonItem_markingDelays";
      this.barButtonItem_markingDelays.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      // 
      // barButtonItem_apply
      // 
      this.barButtonItem_apply.Caption = "Apply";
      this.barButtonItem_apply.Id = 9;
      this.barButtonItem_apply.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_apply.ImageOptions.Image")));
      this.barButtonItem_apply.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem_apply.ImageOptions.LargeImage")));
      this.barButtonItem_apply.Name = "barButtonItem_apply";
      this.barButtonItem_apply.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_apply_ItemClick);
      // 
      // barButtonItem_restoreDefaults
      // 
      this.barButtonItem_restoreDefaults.Caption = "Restore System Defaults";
      this.barButtonItem_restoreDefaults.Id = 1;
      this.barButtonItem_restoreDefaults.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_restoreDefaults.ImageOptions.Image")));
      this.barButtonItem_restoreDefaults.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem_restoreDefaults.ImageOptions.LargeImage")));
      this.barButtonItem_restoreDefaults.Name = "barButtonItem_restoreDefaults";
      this.barButtonItem_restoreDefaults.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItem_restoreDefaults_ItemClick);
      // 
      // ribbonPage_textPen
      // 
      this.ribbonPage_textPen.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] {
            this.ribbonGroup_exit,
            this.ribbonGroup_engraver,
            this.ribbonGroup_actions});
      this.ribbonPage_textPen.Name = "ribbonPage_textPen";
      this.ribbonPage_textPen.Text = "Text Pen";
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
      this.ribbonGroup_engraver.ItemLinks.Add(this.barButtonItem_AdvLaserSettings);
      this.ribbonGroup_engraver.ItemLinks.Add(this.barButtonItem_markingDelays);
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
      // textEdit_penName
      // 
      this.textEdit_penName.Location = new System.Drawing.Point(93, 33);
      this.textEdit_penName.MenuManager = this.ribbonControl_editTextPen;
      this.textEdit_penName.Name = "textEdit_penName";
      this.textEdit_penName.Size = new System.Drawing.Size(306, 20);
      this.textEdit_penName.TabIndex = 2;
      // 
      // spinEdit_laserPower
      // 
      this.spinEdit_laserPower.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.spinEdit_laserPower.Location = new System.Drawing.Point(93, 42);
      this.spinEdit_laserPower.MenuManager = this.ribbonControl_editTextPen;
      this.spinEdit_laserPower.Name = "spinEdit_laserPower";
      this.spinEdit_laserPower.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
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
      // label_laserSpeed
      // 
      this.label_laserSpeed.Location = new System.Drawing.Point(20, 75);
      this.label_laserSpeed.Name = "label_laserSpeed";
      this.label_laserSpeed.Size = new System.Drawing.Size(30, 13);
      this.label_laserSpeed.TabIndex = 8;
      this.label_laserSpeed.Text = "Speed";
      // 
      // spinEdit_laserSpeed
      // 
      this.spinEdit_laserSpeed.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.spinEdit_laserSpeed.Location = new System.Drawing.Point(93, 72);
      this.spinEdit_laserSpeed.MenuManager = this.ribbonControl_editTextPen;
      this.spinEdit_laserSpeed.Name = "spinEdit_laserSpeed";
      this.spinEdit_laserSpeed.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.spinEdit_laserSpeed.Properties.IsFloatValue = false;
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
      // label_laserFrequency
      // 
      this.label_laserFrequency.Location = new System.Drawing.Point(20, 105);
      this.label_laserFrequency.Name = "label_laserFrequency";
      this.label_laserFrequency.Size = new System.Drawing.Size(51, 13);
      this.label_laserFrequency.TabIndex = 10;
      this.label_laserFrequency.Text = "Frequency";
      // 
      // spinEdit_laserFrequency
      // 
      this.spinEdit_laserFrequency.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.spinEdit_laserFrequency.Location = new System.Drawing.Point(93, 102);
      this.spinEdit_laserFrequency.MenuManager = this.ribbonControl_editTextPen;
      this.spinEdit_laserFrequency.Name = "spinEdit_laserFrequency";
      this.spinEdit_laserFrequency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.spinEdit_laserFrequency.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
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
      // checkBox_markContour
      // 
      this.checkBox_markContour.AutoSize = true;
      this.checkBox_markContour.Location = new System.Drawing.Point(20, 45);
      this.checkBox_markContour.Name = "checkBox_markContour";
      this.checkBox_markContour.Size = new System.Drawing.Size(91, 17);
      this.checkBox_markContour.TabIndex = 28;
      this.checkBox_markContour.Text = "Mark Contour";
      this.checkBox_markContour.UseVisualStyleBackColor = true;
      // 
      // checkBox_markHatch
      // 
      this.checkBox_markHatch.AutoSize = true;
      this.checkBox_markHatch.Location = new System.Drawing.Point(20, 75);
      this.checkBox_markHatch.Name = "checkBox_markHatch";
      this.checkBox_markHatch.Size = new System.Drawing.Size(80, 17);
      this.checkBox_markHatch.TabIndex = 29;
      this.checkBox_markHatch.Text = "Mark Hatch";
      this.checkBox_markHatch.UseVisualStyleBackColor = true;
      // 
      // label_beamComp
      // 
      this.label_beamComp.Location = new System.Drawing.Point(20, 135);
      this.label_beamComp.Name = "label_beamComp";
      this.label_beamComp.Size = new System.Drawing.Size(56, 13);
      this.label_beamComp.TabIndex = 31;
      this.label_beamComp.Text = "Beam Comp";
      // 
      // spinEdit_beamComp
      // 
      this.spinEdit_beamComp.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.spinEdit_beamComp.Location = new System.Drawing.Point(93, 132);
      this.spinEdit_beamComp.MenuManager = this.ribbonControl_editTextPen;
      this.spinEdit_beamComp.Name = "spinEdit_beamComp";
      this.spinEdit_beamComp.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.spinEdit_beamComp.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
      this.spinEdit_beamComp.Properties.Mask.EditMask = "#0.00";
      this.spinEdit_beamComp.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.spinEdit_beamComp.Properties.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            65536});
      this.spinEdit_beamComp.Size = new System.Drawing.Size(64, 20);
      this.spinEdit_beamComp.TabIndex = 30;
      // 
      // label_hatchDistance
      // 
      this.label_hatchDistance.Location = new System.Drawing.Point(20, 135);
      this.label_hatchDistance.Name = "label_hatchDistance";
      this.label_hatchDistance.Size = new System.Drawing.Size(72, 13);
      this.label_hatchDistance.TabIndex = 33;
      this.label_hatchDistance.Text = "Hatch Distance";
      // 
      // spinEdit_hatchDistance
      // 
      this.spinEdit_hatchDistance.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.spinEdit_hatchDistance.Location = new System.Drawing.Point(115, 132);
      this.spinEdit_hatchDistance.MenuManager = this.ribbonControl_editTextPen;
      this.spinEdit_hatchDistance.Name = "spinEdit_hatchDistance";
      this.spinEdit_hatchDistance.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.spinEdit_hatchDistance.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
      this.spinEdit_hatchDistance.Properties.Mask.EditMask = "#0.00";
      this.spinEdit_hatchDistance.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.spinEdit_hatchDistance.Properties.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.spinEdit_hatchDistance.Size = new System.Drawing.Size(48, 20);
      this.spinEdit_hatchDistance.TabIndex = 32;
      // 
      // comboBox_hatchStyle
      // 
      this.comboBox_hatchStyle.Location = new System.Drawing.Point(115, 162);
      this.comboBox_hatchStyle.MenuManager = this.ribbonControl_editTextPen;
      this.comboBox_hatchStyle.Name = "comboBox_hatchStyle";
      this.comboBox_hatchStyle.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.comboBox_hatchStyle.Properties.Items.AddRange(new object[] {
            "Continous",
            "Minimal"});
      this.comboBox_hatchStyle.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.comboBox_hatchStyle.Size = new System.Drawing.Size(219, 20);
      this.comboBox_hatchStyle.TabIndex = 34;
      // 
      // label_hatchMode
      // 
      this.label_hatchMode.Location = new System.Drawing.Point(20, 165);
      this.label_hatchMode.Name = "label_hatchMode";
      this.label_hatchMode.Size = new System.Drawing.Size(55, 13);
      this.label_hatchMode.TabIndex = 35;
      this.label_hatchMode.Text = "Hatch Style";
      // 
      // groupBox_glyphMarking
      // 
      this.groupBox_glyphMarking.Controls.Add(this.label_charSpacingDesc);
      this.groupBox_glyphMarking.Controls.Add(this.spinEdit_charSpacing);
      this.groupBox_glyphMarking.Controls.Add(this.label_charSpacing);
      this.groupBox_glyphMarking.Controls.Add(this.label_hatchDistanceDesc);
      this.groupBox_glyphMarking.Controls.Add(this.label_markHatchDesc);
      this.groupBox_glyphMarking.Controls.Add(this.label_markContourDesc);
      this.groupBox_glyphMarking.Controls.Add(this.label_hatchDistance);
      this.groupBox_glyphMarking.Controls.Add(this.label_hatchMode);
      this.groupBox_glyphMarking.Controls.Add(this.checkBox_markContour);
      this.groupBox_glyphMarking.Controls.Add(this.checkBox_markHatch);
      this.groupBox_glyphMarking.Controls.Add(this.comboBox_hatchStyle);
      this.groupBox_glyphMarking.Controls.Add(this.spinEdit_hatchDistance);
      this.groupBox_glyphMarking.Location = new System.Drawing.Point(441, 234);
      this.groupBox_glyphMarking.Name = "groupBox_glyphMarking";
      this.groupBox_glyphMarking.Size = new System.Drawing.Size(340, 224);
      this.groupBox_glyphMarking.TabIndex = 36;
      this.groupBox_glyphMarking.TabStop = false;
      this.groupBox_glyphMarking.Text = "Glyph Marking";
      // 
      // label_charSpacingDesc
      // 
      this.label_charSpacingDesc.Location = new System.Drawing.Point(167, 98);
      this.label_charSpacingDesc.Name = "label_charSpacingDesc";
      this.label_charSpacingDesc.Size = new System.Drawing.Size(167, 27);
      this.label_charSpacingDesc.TabIndex = 42;
      this.label_charSpacingDesc.Text = "Distance between characters in mm.";
      this.label_charSpacingDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // spinEdit_charSpacing
      // 
      this.spinEdit_charSpacing.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
      this.spinEdit_charSpacing.Location = new System.Drawing.Point(115, 102);
      this.spinEdit_charSpacing.MenuManager = this.ribbonControl_editTextPen;
      this.spinEdit_charSpacing.Name = "spinEdit_charSpacing";
      this.spinEdit_charSpacing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.spinEdit_charSpacing.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
      this.spinEdit_charSpacing.Properties.Mask.EditMask = "#0.00";
      this.spinEdit_charSpacing.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.spinEdit_charSpacing.Properties.MaxValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.spinEdit_charSpacing.Size = new System.Drawing.Size(48, 20);
      this.spinEdit_charSpacing.TabIndex = 40;
      // 
      // label_charSpacing
      // 
      this.label_charSpacing.Location = new System.Drawing.Point(20, 105);
      this.label_charSpacing.Name = "label_charSpacing";
      this.label_charSpacing.Size = new System.Drawing.Size(63, 13);
      this.label_charSpacing.TabIndex = 41;
      this.label_charSpacing.Text = "Char Spacing";
      // 
      // label_hatchDistanceDesc
      // 
      this.label_hatchDistanceDesc.Location = new System.Drawing.Point(167, 128);
      this.label_hatchDistanceDesc.Name = "label_hatchDistanceDesc";
      this.label_hatchDistanceDesc.Size = new System.Drawing.Size(167, 27);
      this.label_hatchDistanceDesc.TabIndex = 39;
      this.label_hatchDistanceDesc.Text = "Distance between two hatch lines in mm.";
      this.label_hatchDistanceDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label_markHatchDesc
      // 
      this.label_markHatchDesc.Location = new System.Drawing.Point(167, 72);
      this.label_markHatchDesc.Name = "label_markHatchDesc";
      this.label_markHatchDesc.Size = new System.Drawing.Size(167, 18);
      this.label_markHatchDesc.TabIndex = 37;
      this.label_markHatchDesc.Text = "Fill character with hatch marks";
      this.label_markHatchDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label_markContourDesc
      // 
      this.label_markContourDesc.Location = new System.Drawing.Point(167, 42);
      this.label_markContourDesc.Name = "label_markContourDesc";
      this.label_markContourDesc.Size = new System.Drawing.Size(167, 18);
      this.label_markContourDesc.TabIndex = 36;
      this.label_markContourDesc.Text = "Mark the character outline";
      this.label_markContourDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label_hatchBeamDesc
      // 
      this.label_hatchBeamDesc.Location = new System.Drawing.Point(163, 128);
      this.label_hatchBeamDesc.Name = "label_hatchBeamDesc";
      this.label_hatchBeamDesc.Size = new System.Drawing.Size(236, 27);
      this.label_hatchBeamDesc.TabIndex = 38;
      this.label_hatchBeamDesc.Text = "Allows the reduction for the hatches to avoid overburning";
      this.label_hatchBeamDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // groupBox_laserSettings
      // 
      this.groupBox_laserSettings.Controls.Add(this.label_laserFrequencyDesc);
      this.groupBox_laserSettings.Controls.Add(this.label_hatchBeamDesc);
      this.groupBox_laserSettings.Controls.Add(this.label_laserSpeedDesc);
      this.groupBox_laserSettings.Controls.Add(this.label_laserPowerDesc);
      this.groupBox_laserSettings.Controls.Add(this.label_laserSpeed);
      this.groupBox_laserSettings.Controls.Add(this.spinEdit_laserPower);
      this.groupBox_laserSettings.Controls.Add(this.label_laserPower);
      this.groupBox_laserSettings.Controls.Add(this.spinEdit_laserSpeed);
      this.groupBox_laserSettings.Controls.Add(this.spinEdit_laserFrequency);
      this.groupBox_laserSettings.Controls.Add(this.spinEdit_beamComp);
      this.groupBox_laserSettings.Controls.Add(this.label_laserFrequency);
      this.groupBox_laserSettings.Controls.Add(this.label_beamComp);
      this.groupBox_laserSettings.Location = new System.Drawing.Point(19, 234);
      this.groupBox_laserSettings.Name = "groupBox_laserSettings";
      this.groupBox_laserSettings.Size = new System.Drawing.Size(405, 224);
      this.groupBox_laserSettings.TabIndex = 38;
      this.groupBox_laserSettings.TabStop = false;
      this.groupBox_laserSettings.Text = "Laser Settings";
      // 
      // label_laserFrequencyDesc
      // 
      this.label_laserFrequencyDesc.Location = new System.Drawing.Point(163, 102);
      this.label_laserFrequencyDesc.Name = "label_laserFrequencyDesc";
      this.label_laserFrequencyDesc.Size = new System.Drawing.Size(236, 18);
      this.label_laserFrequencyDesc.TabIndex = 28;
      this.label_laserFrequencyDesc.Text = "Q-Switch frequency of the laser pulses.";
      this.label_laserFrequencyDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label_laserSpeedDesc
      // 
      this.label_laserSpeedDesc.Location = new System.Drawing.Point(163, 72);
      this.label_laserSpeedDesc.Name = "label_laserSpeedDesc";
      this.label_laserSpeedDesc.Size = new System.Drawing.Size(236, 18);
      this.label_laserSpeedDesc.TabIndex = 27;
      this.label_laserSpeedDesc.Text = "Marking speed of this pen.";
      this.label_laserSpeedDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // label_laserPowerDesc
      // 
      this.label_laserPowerDesc.Location = new System.Drawing.Point(163, 42);
      this.label_laserPowerDesc.Name = "label_laserPowerDesc";
      this.label_laserPowerDesc.Size = new System.Drawing.Size(236, 18);
      this.label_laserPowerDesc.TabIndex = 26;
      this.label_laserPowerDesc.Text = "Power of the laser lamp for this pen.";
      this.label_laserPowerDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // groupBox_penDescription
      // 
      this.groupBox_penDescription.Controls.Add(this.label_penNameDesc);
      this.groupBox_penDescription.Controls.Add(this.textEdit_penName);
      this.groupBox_penDescription.Controls.Add(this.label_penName);
      this.groupBox_penDescription.Location = new System.Drawing.Point(19, 144);
      this.groupBox_penDescription.Name = "groupBox_penDescription";
      this.groupBox_penDescription.Size = new System.Drawing.Size(762, 80);
      this.groupBox_penDescription.TabIndex = 48;
      this.groupBox_penDescription.TabStop = false;
      this.groupBox_penDescription.Text = "Pen Description";
      // 
      // label_penNameDesc
      // 
      this.label_penNameDesc.Location = new System.Drawing.Point(439, 34);
      this.label_penNameDesc.Name = "label_penNameDesc";
      this.label_penNameDesc.Size = new System.Drawing.Size(314, 17);
      this.label_penNameDesc.TabIndex = 14;
      this.label_penNameDesc.Text = "\"Name\" is the unique identfier for Text Pens on this system.\r\n";
      this.label_penNameDesc.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ribbonPageGroup3
      // 
      this.ribbonPageGroup3.AllowTextClipping = false;
      this.ribbonPageGroup3.Name = "ribbonPageGroup3";
      this.ribbonPageGroup3.ShowCaptionButton = false;
      this.ribbonPageGroup3.Text = "Engraver";
      // 
      // ribbonPageGroup2
      // 
      this.ribbonPageGroup2.AllowTextClipping = false;
      this.ribbonPageGroup2.Name = "ribbonPageGroup2";
      this.ribbonPageGroup2.ShowCaptionButton = false;
      this.ribbonPageGroup2.Text = "Engraver";
      // 
      // barButtonItem_laserSettings
      // 
      this.barButtonItem_laserSettings.ActAsDropDown = true;
      this.barButtonItem_laserSettings.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
      this.barButtonItem_laserSettings.Caption = "Advanced Laser Settings";
      this.barButtonItem_laserSettings.Id = 13;
      this.barButtonItem_laserSettings.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem_laserSettings.ImageOptions.Image")));
      this.barButtonItem_laserSettings.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem_laserSettings.ImageOptions.LargeImage")));
      this.barButtonItem_laserSettings.Name = "barButtonItem_laserSettings";
      this.barButtonItem_laserSettings.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      // 
      // barButtonItem5
      // 
      this.barButtonItem5.ActAsDropDown = true;
      this.barButtonItem5.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
      this.barButtonItem5.Caption = "Advanced Laser Settings";
      this.barButtonItem5.Id = 13;
      this.barButtonItem5.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItem5.ImageOptions.Image")));
      this.barButtonItem5.ImageOptions.LargeImage = ((System.Drawing.Image)(resources.GetObject("barButtonItem5.ImageOptions.LargeImage")));
      this.barButtonItem5.Name = "barButtonItem5";
      this.barButtonItem5.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
      // 
      // PenText
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(798, 476);
      this.Controls.Add(this.groupBox_laserSettings);
      this.Controls.Add(this.groupBox_glyphMarking);
      this.Controls.Add(this.groupBox_penDescription);
      this.Controls.Add(this.ribbonControl_editTextPen);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PenText";
      this.Ribbon = this.ribbonControl_editTextPen;
      this.RibbonVisibility = DevExpress.XtraBars.Ribbon.RibbonVisibility.Visible;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Text Pen";
      ((System.ComponentModel.ISupportInitialize)(this.ribbonControl_editTextPen)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.textEdit_penName.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_laserPower.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_laserSpeed.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_laserFrequency.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_beamComp.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_hatchDistance.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.comboBox_hatchStyle.Properties)).EndInit();
      this.groupBox_glyphMarking.ResumeLayout(false);
      this.groupBox_glyphMarking.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.spinEdit_charSpacing.Properties)).EndInit();
      this.groupBox_laserSettings.ResumeLayout(false);
      this.groupBox_laserSettings.PerformLayout();
      this.groupBox_penDescription.ResumeLayout(false);
      this.groupBox_penDescription.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private DevExpress.XtraEditors.LabelControl label_penName;
    private DevExpress.XtraBars.Ribbon.RibbonControl ribbonControl_editTextPen;
    private DevExpress.XtraBars.Ribbon.RibbonPage ribbonPage_textPen;
    private DevExpress.XtraEditors.SpinEdit spinEdit_laserPower;
    private DevExpress.XtraEditors.LabelControl label_laserPower;
    private DevExpress.XtraEditors.LabelControl label_laserSpeed;
    private DevExpress.XtraEditors.SpinEdit spinEdit_laserSpeed;
    private DevExpress.XtraEditors.LabelControl label_laserFrequency;
    private DevExpress.XtraEditors.SpinEdit spinEdit_laserFrequency;
    private System.Windows.Forms.CheckBox checkBox_markContour;
    private System.Windows.Forms.CheckBox checkBox_markHatch;
    private DevExpress.XtraEditors.LabelControl label_beamComp;
    private DevExpress.XtraEditors.SpinEdit spinEdit_beamComp;
    private DevExpress.XtraEditors.LabelControl label_hatchDistance;
    private DevExpress.XtraEditors.SpinEdit spinEdit_hatchDistance;
    private DevExpress.XtraEditors.ComboBoxEdit comboBox_hatchStyle;
    private DevExpress.XtraEditors.LabelControl label_hatchMode;
    private System.Windows.Forms.GroupBox groupBox_glyphMarking;
    private System.Windows.Forms.GroupBox groupBox_laserSettings;
    private DevExpress.XtraBars.BarButtonItem barButtonItem1;
    private DevExpress.XtraBars.BarButtonItem barButtonItem_save;
    private DevExpress.XtraBars.BarButtonItem barButtonItem_saveAndClose;
    private DevExpress.XtraBars.BarButtonItem barButtonItem_cancel;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroup_exit;
    private System.Windows.Forms.GroupBox groupBox_penDescription;
    private System.Windows.Forms.Label label_laserFrequencyDesc;
    private System.Windows.Forms.Label label_laserSpeedDesc;
    private System.Windows.Forms.Label label_laserPowerDesc;
    private System.Windows.Forms.Label label_penNameDesc;
    private System.Windows.Forms.Label label_hatchBeamDesc;
    private System.Windows.Forms.Label label_markHatchDesc;
    private System.Windows.Forms.Label label_markContourDesc;
    private System.Windows.Forms.Label label_hatchDistanceDesc;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroup_engraver;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup3;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonPageGroup2;
    private DevExpress.XtraBars.BarButtonItem barButtonItem_laserSettings;
    private DevExpress.XtraBars.BarButtonItem barButtonItem5;
    private DevExpress.XtraBars.BarButtonItem barButtonItem_AdvLaserSettings;
    private DevExpress.XtraBars.BarButtonItem barButtonItem_markingDelays;
    private DevExpress.XtraBars.BarButtonItem barButtonItem_apply;
    private System.Windows.Forms.Label label_charSpacingDesc;
    private DevExpress.XtraEditors.SpinEdit spinEdit_charSpacing;
    private DevExpress.XtraEditors.LabelControl label_charSpacing;
    private DevExpress.XtraBars.Ribbon.RibbonPageGroup ribbonGroup_actions;
    private DevExpress.XtraBars.BarButtonItem barButtonItem_restoreDefaults;
    private DevExpress.XtraEditors.TextEdit textEdit_penName;
  }
}
