namespace ELBETO.AsureID.CardDesign.Control
{
    partial class BarcodePropertiesControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BarcodePropertiesControl));
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.DataxtraTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.lblFillColor = new DevExpress.XtraEditors.LabelControl();
            this.lblBarColor = new DevExpress.XtraEditors.LabelControl();
            this.FillColorDropdown = new ELBETO.AsureID.CardDesign.Control.ColorDropdownControl();
            this.BarColorDropdown = new ELBETO.AsureID.CardDesign.Control.ColorDropdownControl();
            this.groupControl6 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.BarcodeQuietZoneSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.quietZonesCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.FitToFrameLabel = new DevExpress.XtraEditors.LabelControl();
            this.FitToFrameCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.TextFontHeightSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl20 = new DevExpress.XtraEditors.LabelControl();
            this.textFontEdit = new DevExpress.XtraEditors.FontEdit();
            this.BarcodeTestStringTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl12 = new DevExpress.XtraEditors.LabelControl();
            this.fieldNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.labelControl16 = new DevExpress.XtraEditors.LabelControl();
            this.rotationComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl17 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl18 = new DevExpress.XtraEditors.LabelControl();
            this.barcodeTypeComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.objectPositionControl1 = new ELBETO.AsureID.CardDesign.Control.ObjectPositionControl();
            this.dbFieldOptionsControl1 = new ELBETO.AsureID.CardDesign.Control.DBFieldOptionsControl();
            this.fieldChooserControl1 = new ELBETO.AsureID.CardDesign.Control.FieldChooserControl();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.BarcodeOptionsTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.datastripGroup = new DevExpress.XtraEditors.GroupControl();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.datastripCompressionLevelSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.datastripCompressCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.datastripErrorCorrectionSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.datastripFeatureWidthSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.datastripFeatureLengthSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.qrBarcodeGroup = new DevExpress.XtraEditors.GroupControl();
            this.qrScaleSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.lbl_qrScale = new DevExpress.XtraEditors.LabelControl();
            this.qrVersionComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_qrVersion = new DevExpress.XtraEditors.LabelControl();
            this.qrCorrectionLevelComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_qrCorrectionLevel = new DevExpress.XtraEditors.LabelControl();
            this.qrEncodingComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lbl_qrEncoding = new DevExpress.XtraEditors.LabelControl();
            this.pdf417Group = new DevExpress.XtraEditors.GroupControl();
            this.pdfMaxColumnsSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.PDFErrorCorrectionLevelspinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.pdfCreateTruncatedSymbolsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.pdfDataCompactionModeComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.linearBarcodeGroup = new DevExpress.XtraEditors.GroupControl();
            this.groupControlCheckChar = new DevExpress.XtraEditors.GroupControl();
            this.listBoxCheckCharTypes = new DevExpress.XtraEditors.ListBoxControl();
            this.checkCharCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.ShowBarcodeTextcheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.grpBearerBars = new DevExpress.XtraEditors.GroupControl();
            this.ShowBearerBarsCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.lblBearerBarWidth = new DevExpress.XtraEditors.LabelControl();
            this.BearerBarWidthSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.DataxtraTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl6)).BeginInit();
            this.groupControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.BarcodeQuietZoneSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.quietZonesCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
            this.groupControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FitToFrameCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextFontHeightSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textFontEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BarcodeTestStringTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotationComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barcodeTypeComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.BarcodeOptionsTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.datastripGroup)).BeginInit();
            this.datastripGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.datastripCompressionLevelSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datastripCompressCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datastripErrorCorrectionSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datastripFeatureWidthSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.datastripFeatureLengthSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.qrBarcodeGroup)).BeginInit();
            this.qrBarcodeGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.qrScaleSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.qrVersionComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.qrCorrectionLevelComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.qrEncodingComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pdf417Group)).BeginInit();
            this.pdf417Group.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pdfMaxColumnsSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PDFErrorCorrectionLevelspinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pdfCreateTruncatedSymbolsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pdfDataCompactionModeComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linearBarcodeGroup)).BeginInit();
            this.linearBarcodeGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlCheckChar)).BeginInit();
            this.groupControlCheckChar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxCheckCharTypes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCharCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowBarcodeTextcheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBearerBars)).BeginInit();
            this.grpBearerBars.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ShowBearerBarsCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BearerBarWidthSpinEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            // 
            // DataxtraTabPage
            // 
            this.DataxtraTabPage.Controls.Add(this.groupControl1);
            this.DataxtraTabPage.Controls.Add(this.groupControl6);
            this.DataxtraTabPage.Controls.Add(this.groupControl5);
            this.DataxtraTabPage.Controls.Add(this.objectPositionControl1);
            this.DataxtraTabPage.Controls.Add(this.dbFieldOptionsControl1);
            this.DataxtraTabPage.Controls.Add(this.fieldChooserControl1);
            this.DataxtraTabPage.Name = "DataxtraTabPage";
            resources.ApplyResources(this.DataxtraTabPage, "DataxtraTabPage");
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.lblFillColor);
            this.groupControl1.Controls.Add(this.lblBarColor);
            this.groupControl1.Controls.Add(this.FillColorDropdown);
            this.groupControl1.Controls.Add(this.BarColorDropdown);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // lblFillColor
            // 
            this.lblFillColor.Appearance.Options.UseTextOptions = true;
            this.lblFillColor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblFillColor.AutoEllipsis = true;
            resources.ApplyResources(this.lblFillColor, "lblFillColor");
            this.lblFillColor.Name = "lblFillColor";
            // 
            // lblBarColor
            // 
            this.lblBarColor.Appearance.Options.UseTextOptions = true;
            this.lblBarColor.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.lblBarColor.AutoEllipsis = true;
            resources.ApplyResources(this.lblBarColor, "lblBarColor");
            this.lblBarColor.Name = "lblBarColor";
            // 
            // FillColorDropdown
            // 
            resources.ApplyResources(this.FillColorDropdown, "FillColorDropdown");
            this.FillColorDropdown.Name = "FillColorDropdown";
            this.FillColorDropdown.SelectedColor = System.Drawing.Color.Empty;
            // 
            // BarColorDropdown
            // 
            resources.ApplyResources(this.BarColorDropdown, "BarColorDropdown");
            this.BarColorDropdown.Name = "BarColorDropdown";
            this.BarColorDropdown.SelectedColor = System.Drawing.Color.Black;
            // 
            // groupControl6
            // 
            this.groupControl6.Controls.Add(this.labelControl9);
            this.groupControl6.Controls.Add(this.BarcodeQuietZoneSpinEdit);
            this.groupControl6.Controls.Add(this.quietZonesCheckEdit);
            resources.ApplyResources(this.groupControl6, "groupControl6");
            this.groupControl6.Name = "groupControl6";
            // 
            // labelControl9
            // 
            this.labelControl9.Appearance.Options.UseTextOptions = true;
            this.labelControl9.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl9.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl9, "labelControl9");
            this.labelControl9.Name = "labelControl9";
            // 
            // BarcodeQuietZoneSpinEdit
            // 
            resources.ApplyResources(this.BarcodeQuietZoneSpinEdit, "BarcodeQuietZoneSpinEdit");
            this.BarcodeQuietZoneSpinEdit.Name = "BarcodeQuietZoneSpinEdit";
            this.BarcodeQuietZoneSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.BarcodeQuietZoneSpinEdit.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.BarcodeQuietZoneSpinEdit.Properties.MaxValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // quietZonesCheckEdit
            // 
            resources.ApplyResources(this.quietZonesCheckEdit, "quietZonesCheckEdit");
            this.quietZonesCheckEdit.Name = "quietZonesCheckEdit";
            this.quietZonesCheckEdit.Properties.Caption = resources.GetString("quietZonesCheckEdit.Properties.Caption");
            this.quietZonesCheckEdit.CheckedChanged += new System.EventHandler(this.quietZonesCheckEdit_CheckedChanged);
            // 
            // groupControl5
            // 
            this.groupControl5.Controls.Add(this.groupControl2);
            this.groupControl5.Controls.Add(this.TextFontHeightSpinEdit);
            this.groupControl5.Controls.Add(this.labelControl10);
            this.groupControl5.Controls.Add(this.labelControl20);
            this.groupControl5.Controls.Add(this.textFontEdit);
            this.groupControl5.Controls.Add(this.BarcodeTestStringTextEdit);
            this.groupControl5.Controls.Add(this.labelControl12);
            this.groupControl5.Controls.Add(this.fieldNameTextEdit);
            this.groupControl5.Controls.Add(this.labelControl16);
            this.groupControl5.Controls.Add(this.rotationComboBox);
            this.groupControl5.Controls.Add(this.labelControl17);
            this.groupControl5.Controls.Add(this.labelControl18);
            this.groupControl5.Controls.Add(this.barcodeTypeComboBox);
            resources.ApplyResources(this.groupControl5, "groupControl5");
            this.groupControl5.Name = "groupControl5";
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.FitToFrameLabel);
            this.groupControl2.Controls.Add(this.FitToFrameCheckEdit);
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            this.groupControl2.ShowCaption = false;
            // 
            // FitToFrameLabel
            // 
            this.FitToFrameLabel.AllowHtmlString = true;
            this.FitToFrameLabel.Appearance.Options.UseTextOptions = true;
            this.FitToFrameLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.FitToFrameLabel.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.Character;
            this.FitToFrameLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.FitToFrameLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.FitToFrameLabel.AutoEllipsis = true;
            resources.ApplyResources(this.FitToFrameLabel, "FitToFrameLabel");
            this.FitToFrameLabel.LineLocation = DevExpress.XtraEditors.LineLocation.Right;
            this.FitToFrameLabel.LineOrientation = DevExpress.XtraEditors.LabelLineOrientation.Vertical;
            this.FitToFrameLabel.LineVisible = true;
            this.FitToFrameLabel.Name = "FitToFrameLabel";
            // 
            // FitToFrameCheckEdit
            // 
            resources.ApplyResources(this.FitToFrameCheckEdit, "FitToFrameCheckEdit");
            this.FitToFrameCheckEdit.Name = "FitToFrameCheckEdit";
            this.FitToFrameCheckEdit.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.FitToFrameCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("FitToFrameCheckEdit.Properties.AutoHeight")));
            this.FitToFrameCheckEdit.Properties.Caption = resources.GetString("FitToFrameCheckEdit.Properties.Caption");
            // 
            // TextFontHeightSpinEdit
            // 
            resources.ApplyResources(this.TextFontHeightSpinEdit, "TextFontHeightSpinEdit");
            this.TextFontHeightSpinEdit.Name = "TextFontHeightSpinEdit";
            this.TextFontHeightSpinEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.TextFontHeightSpinEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.TextFontHeightSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.TextFontHeightSpinEdit.Properties.IsFloatValue = false;
            this.TextFontHeightSpinEdit.Properties.Mask.EditMask = resources.GetString("TextFontHeightSpinEdit.Properties.Mask.EditMask");
            this.TextFontHeightSpinEdit.Properties.MaxValue = new decimal(new int[] {
            36,
            0,
            0,
            0});
            this.TextFontHeightSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelControl10
            // 
            this.labelControl10.Appearance.Options.UseTextOptions = true;
            this.labelControl10.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl10.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl10, "labelControl10");
            this.labelControl10.Name = "labelControl10";
            // 
            // labelControl20
            // 
            this.labelControl20.Appearance.Options.UseTextOptions = true;
            this.labelControl20.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl20.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl20, "labelControl20");
            this.labelControl20.Name = "labelControl20";
            // 
            // textFontEdit
            // 
            resources.ApplyResources(this.textFontEdit, "textFontEdit");
            this.textFontEdit.Name = "textFontEdit";
            this.textFontEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.textFontEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.textFontEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("textFontEdit.Properties.Buttons"))))});
            // 
            // BarcodeTestStringTextEdit
            // 
            resources.ApplyResources(this.BarcodeTestStringTextEdit, "BarcodeTestStringTextEdit");
            this.BarcodeTestStringTextEdit.Name = "BarcodeTestStringTextEdit";
            // 
            // labelControl12
            // 
            this.labelControl12.Appearance.Options.UseTextOptions = true;
            this.labelControl12.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl12.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl12, "labelControl12");
            this.labelControl12.Name = "labelControl12";
            // 
            // fieldNameTextEdit
            // 
            resources.ApplyResources(this.fieldNameTextEdit, "fieldNameTextEdit");
            this.fieldNameTextEdit.Name = "fieldNameTextEdit";
            // 
            // labelControl16
            // 
            this.labelControl16.Appearance.Options.UseTextOptions = true;
            this.labelControl16.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl16.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl16, "labelControl16");
            this.labelControl16.Name = "labelControl16";
            // 
            // rotationComboBox
            // 
            resources.ApplyResources(this.rotationComboBox, "rotationComboBox");
            this.rotationComboBox.Name = "rotationComboBox";
            this.rotationComboBox.Properties.Appearance.Options.UseTextOptions = true;
            this.rotationComboBox.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.rotationComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rotationComboBox.Properties.Buttons"))))});
            this.rotationComboBox.Properties.Items.AddRange(new object[] {
            resources.GetString("rotationComboBox.Properties.Items"),
            resources.GetString("rotationComboBox.Properties.Items1"),
            resources.GetString("rotationComboBox.Properties.Items2"),
            resources.GetString("rotationComboBox.Properties.Items3")});
            // 
            // labelControl17
            // 
            this.labelControl17.Appearance.Options.UseTextOptions = true;
            this.labelControl17.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl17.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl17.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl17, "labelControl17");
            this.labelControl17.Name = "labelControl17";
            // 
            // labelControl18
            // 
            this.labelControl18.Appearance.Options.UseTextOptions = true;
            this.labelControl18.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.labelControl18.AutoEllipsis = true;
            resources.ApplyResources(this.labelControl18, "labelControl18");
            this.labelControl18.Name = "labelControl18";
            // 
            // barcodeTypeComboBox
            // 
            resources.ApplyResources(this.barcodeTypeComboBox, "barcodeTypeComboBox");
            this.barcodeTypeComboBox.Name = "barcodeTypeComboBox";
            this.barcodeTypeComboBox.Properties.Appearance.Options.UseTextOptions = true;
            this.barcodeTypeComboBox.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.barcodeTypeComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("barcodeTypeComboBox.Properties.Buttons"))))});
            this.barcodeTypeComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.barcodeTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.barcodeTypeComboBox_SelectedIndexChanged);
            // 
            // objectPositionControl1
            // 
            this.objectPositionControl1.EnablePositionControls = true;
            resources.ApplyResources(this.objectPositionControl1, "objectPositionControl1");
            this.objectPositionControl1.Name = "objectPositionControl1";
            this.objectPositionControl1.ObjectGraphicsUnit = System.Drawing.GraphicsUnit.Document;
            this.objectPositionControl1.ObjectLocation = new System.Drawing.Point(0, 0);
            this.objectPositionControl1.ObjectPosition = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.objectPositionControl1.ObjectSize = new System.Drawing.Size(0, 0);
            this.objectPositionControl1.Panel = ELBETO.AsureID.Template.PanelType.Front;
            this.objectPositionControl1.ViewGraphicsUnit = System.Drawing.GraphicsUnit.Inch;
            // 
            // dbFieldOptionsControl1
            //
            this.dbFieldOptionsControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.dbFieldOptionsControl1.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.dbFieldOptionsControl1, "dbFieldOptionsControl1");
            this.dbFieldOptionsControl1.Name = "dbFieldOptionsControl1";
            this.dbFieldOptionsControl1.NonPrintableEntryCheckboxEnabled = true;
			this.dbFieldOptionsControl1.ShowPrintOnFPanelCheckbox = false;
			this.dbFieldOptionsControl1.ShowPrintOnKPanelCheckbox = true;
            this.dbFieldOptionsControl1.ShowLaserEngraveFields = true;
            //
            // fieldChooserControl1
            //
             resources.ApplyResources(this.fieldChooserControl1, "fieldChooserControl1");
            this.fieldChooserControl1.Name = "fieldChooserControl1";
            // 
            // xtraTabControl1
            // 
            resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.DataxtraTabPage;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.DataxtraTabPage,
            this.BarcodeOptionsTabPage});
            // 
            // BarcodeOptionsTabPage
            // 
            this.BarcodeOptionsTabPage.Controls.Add(this.datastripGroup);
            this.BarcodeOptionsTabPage.Controls.Add(this.qrBarcodeGroup);
            this.BarcodeOptionsTabPage.Controls.Add(this.pdf417Group);
            this.BarcodeOptionsTabPage.Controls.Add(this.linearBarcodeGroup);
            this.BarcodeOptionsTabPage.Name = "BarcodeOptionsTabPage";
            resources.ApplyResources(this.BarcodeOptionsTabPage, "BarcodeOptionsTabPage");
            // 
            // datastripGroup
            // 
            resources.ApplyResources(this.datastripGroup, "datastripGroup");
            this.datastripGroup.Controls.Add(this.groupControl4);
            this.datastripGroup.Controls.Add(this.datastripErrorCorrectionSpinEdit);
            this.datastripGroup.Controls.Add(this.datastripFeatureWidthSpinEdit);
            this.datastripGroup.Controls.Add(this.datastripFeatureLengthSpinEdit);
            this.datastripGroup.Controls.Add(this.labelControl8);
            this.datastripGroup.Controls.Add(this.labelControl7);
            this.datastripGroup.Controls.Add(this.labelControl6);
            this.datastripGroup.Name = "datastripGroup";
            // 
            // groupControl4
            // 
            this.groupControl4.Controls.Add(this.datastripCompressionLevelSpinEdit);
            this.groupControl4.Controls.Add(this.datastripCompressCheckEdit);
            resources.ApplyResources(this.groupControl4, "groupControl4");
            this.groupControl4.Name = "groupControl4";
            // 
            // datastripCompressionLevelSpinEdit
            // 
            resources.ApplyResources(this.datastripCompressionLevelSpinEdit, "datastripCompressionLevelSpinEdit");
            this.datastripCompressionLevelSpinEdit.Name = "datastripCompressionLevelSpinEdit";
            this.datastripCompressionLevelSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.datastripCompressionLevelSpinEdit.Properties.IsFloatValue = false;
            this.datastripCompressionLevelSpinEdit.Properties.Mask.EditMask = resources.GetString("datastripCompressionLevelSpinEdit.Properties.Mask.EditMask");
            this.datastripCompressionLevelSpinEdit.Properties.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // datastripCompressCheckEdit
            // 
            resources.ApplyResources(this.datastripCompressCheckEdit, "datastripCompressCheckEdit");
            this.datastripCompressCheckEdit.Name = "datastripCompressCheckEdit";
            this.datastripCompressCheckEdit.Properties.Caption = resources.GetString("datastripCompressCheckEdit.Properties.Caption");
            this.datastripCompressCheckEdit.CheckedChanged += new System.EventHandler(this.datastripCompressCheckEdit_CheckedChanged);
            // 
            // datastripErrorCorrectionSpinEdit
            // 
            resources.ApplyResources(this.datastripErrorCorrectionSpinEdit, "datastripErrorCorrectionSpinEdit");
            this.datastripErrorCorrectionSpinEdit.Name = "datastripErrorCorrectionSpinEdit";
            this.datastripErrorCorrectionSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.datastripErrorCorrectionSpinEdit.Properties.IsFloatValue = false;
            this.datastripErrorCorrectionSpinEdit.Properties.Mask.EditMask = resources.GetString("datastripErrorCorrectionSpinEdit.Properties.Mask.EditMask");
            this.datastripErrorCorrectionSpinEdit.Properties.MaxValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.datastripErrorCorrectionSpinEdit.Properties.MinValue = new decimal(new int[] {
            25,
            0,
            0,
            0});
            // 
            // datastripFeatureWidthSpinEdit
            // 
            resources.ApplyResources(this.datastripFeatureWidthSpinEdit, "datastripFeatureWidthSpinEdit");
            this.datastripFeatureWidthSpinEdit.Name = "datastripFeatureWidthSpinEdit";
            this.datastripFeatureWidthSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.datastripFeatureWidthSpinEdit.Properties.IsFloatValue = false;
            this.datastripFeatureWidthSpinEdit.Properties.Mask.EditMask = resources.GetString("datastripFeatureWidthSpinEdit.Properties.Mask.EditMask");
            this.datastripFeatureWidthSpinEdit.Properties.MaxValue = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.datastripFeatureWidthSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // datastripFeatureLengthSpinEdit
            // 
            resources.ApplyResources(this.datastripFeatureLengthSpinEdit, "datastripFeatureLengthSpinEdit");
            this.datastripFeatureLengthSpinEdit.Name = "datastripFeatureLengthSpinEdit";
            this.datastripFeatureLengthSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.datastripFeatureLengthSpinEdit.Properties.IsFloatValue = false;
            this.datastripFeatureLengthSpinEdit.Properties.Mask.EditMask = resources.GetString("datastripFeatureLengthSpinEdit.Properties.Mask.EditMask");
            this.datastripFeatureLengthSpinEdit.Properties.MaxValue = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.datastripFeatureLengthSpinEdit.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.Options.UseTextOptions = true;
            this.labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // labelControl7
            // 
            this.labelControl7.Appearance.Options.UseTextOptions = true;
            this.labelControl7.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.Options.UseTextOptions = true;
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // qrBarcodeGroup
            // 
            this.qrBarcodeGroup.Controls.Add(this.qrScaleSpinEdit);
            this.qrBarcodeGroup.Controls.Add(this.lbl_qrScale);
            this.qrBarcodeGroup.Controls.Add(this.qrVersionComboBox);
            this.qrBarcodeGroup.Controls.Add(this.lbl_qrVersion);
            this.qrBarcodeGroup.Controls.Add(this.qrCorrectionLevelComboBox);
            this.qrBarcodeGroup.Controls.Add(this.lbl_qrCorrectionLevel);
            this.qrBarcodeGroup.Controls.Add(this.qrEncodingComboBox);
            this.qrBarcodeGroup.Controls.Add(this.lbl_qrEncoding);
            resources.ApplyResources(this.qrBarcodeGroup, "qrBarcodeGroup");
            this.qrBarcodeGroup.Name = "qrBarcodeGroup";
            // 
            // qrScaleSpinEdit
            // 
            resources.ApplyResources(this.qrScaleSpinEdit, "qrScaleSpinEdit");
            this.qrScaleSpinEdit.Name = "qrScaleSpinEdit";
            this.qrScaleSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.qrScaleSpinEdit.Properties.IsFloatValue = false;
            this.qrScaleSpinEdit.Properties.Mask.EditMask = resources.GetString("qrScaleSpinEdit.Properties.Mask.EditMask");
            this.qrScaleSpinEdit.Properties.MaxValue = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // lbl_qrScale
            // 
            resources.ApplyResources(this.lbl_qrScale, "lbl_qrScale");
            this.lbl_qrScale.Name = "lbl_qrScale";
            // 
            // qrVersionComboBox
            // 
            resources.ApplyResources(this.qrVersionComboBox, "qrVersionComboBox");
            this.qrVersionComboBox.Name = "qrVersionComboBox";
            this.qrVersionComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("qrVersionComboBox.Properties.Buttons"))))});
            this.qrVersionComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lbl_qrVersion
            // 
            resources.ApplyResources(this.lbl_qrVersion, "lbl_qrVersion");
            this.lbl_qrVersion.Name = "lbl_qrVersion";
            // 
            // qrCorrectionLevelComboBox
            // 
            resources.ApplyResources(this.qrCorrectionLevelComboBox, "qrCorrectionLevelComboBox");
            this.qrCorrectionLevelComboBox.Name = "qrCorrectionLevelComboBox";
            this.qrCorrectionLevelComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("qrCorrectionLevelComboBox.Properties.Buttons"))))});
            this.qrCorrectionLevelComboBox.Properties.Items.AddRange(new object[] {
            resources.GetString("qrCorrectionLevelComboBox.Properties.Items"),
            resources.GetString("qrCorrectionLevelComboBox.Properties.Items1"),
            resources.GetString("qrCorrectionLevelComboBox.Properties.Items2"),
            resources.GetString("qrCorrectionLevelComboBox.Properties.Items3")});
            this.qrCorrectionLevelComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lbl_qrCorrectionLevel
            // 
            resources.ApplyResources(this.lbl_qrCorrectionLevel, "lbl_qrCorrectionLevel");
            this.lbl_qrCorrectionLevel.Name = "lbl_qrCorrectionLevel";
            // 
            // qrEncodingComboBox
            // 
            resources.ApplyResources(this.qrEncodingComboBox, "qrEncodingComboBox");
            this.qrEncodingComboBox.Name = "qrEncodingComboBox";
            this.qrEncodingComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("qrEncodingComboBox.Properties.Buttons"))))});
            this.qrEncodingComboBox.Properties.Items.AddRange(new object[] {
            resources.GetString("qrEncodingComboBox.Properties.Items"),
            resources.GetString("qrEncodingComboBox.Properties.Items1"),
            resources.GetString("qrEncodingComboBox.Properties.Items2")});
            this.qrEncodingComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // lbl_qrEncoding
            // 
            resources.ApplyResources(this.lbl_qrEncoding, "lbl_qrEncoding");
            this.lbl_qrEncoding.Name = "lbl_qrEncoding";
            // 
            // pdf417Group
            // 
            resources.ApplyResources(this.pdf417Group, "pdf417Group");
            this.pdf417Group.Controls.Add(this.pdfMaxColumnsSpinEdit);
            this.pdf417Group.Controls.Add(this.labelControl4);
            this.pdf417Group.Controls.Add(this.PDFErrorCorrectionLevelspinEdit);
            this.pdf417Group.Controls.Add(this.labelControl5);
            this.pdf417Group.Controls.Add(this.pdfCreateTruncatedSymbolsCheckEdit);
            this.pdf417Group.Controls.Add(this.labelControl1);
            this.pdf417Group.Controls.Add(this.pdfDataCompactionModeComboBox);
            this.pdf417Group.Name = "pdf417Group";
            // 
            // pdfMaxColumnsSpinEdit
            // 
            resources.ApplyResources(this.pdfMaxColumnsSpinEdit, "pdfMaxColumnsSpinEdit");
            this.pdfMaxColumnsSpinEdit.Name = "pdfMaxColumnsSpinEdit";
            this.pdfMaxColumnsSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.pdfMaxColumnsSpinEdit.Properties.IsFloatValue = false;
            this.pdfMaxColumnsSpinEdit.Properties.Mask.EditMask = resources.GetString("pdfMaxColumnsSpinEdit.Properties.Mask.EditMask");
            this.pdfMaxColumnsSpinEdit.Properties.MaxValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
            // 
            // labelControl4
            // 
            this.labelControl4.Appearance.Options.UseTextOptions = true;
            this.labelControl4.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // PDFErrorCorrectionLevelspinEdit
            // 
            resources.ApplyResources(this.PDFErrorCorrectionLevelspinEdit, "PDFErrorCorrectionLevelspinEdit");
            this.PDFErrorCorrectionLevelspinEdit.Name = "PDFErrorCorrectionLevelspinEdit";
            this.PDFErrorCorrectionLevelspinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.PDFErrorCorrectionLevelspinEdit.Properties.IsFloatValue = false;
            this.PDFErrorCorrectionLevelspinEdit.Properties.Mask.EditMask = resources.GetString("PDFErrorCorrectionLevelspinEdit.Properties.Mask.EditMask");
            this.PDFErrorCorrectionLevelspinEdit.Properties.MaxValue = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.PDFErrorCorrectionLevelspinEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControl5
            // 
            this.labelControl5.Appearance.Options.UseTextOptions = true;
            this.labelControl5.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // pdfCreateTruncatedSymbolsCheckEdit
            // 
            resources.ApplyResources(this.pdfCreateTruncatedSymbolsCheckEdit, "pdfCreateTruncatedSymbolsCheckEdit");
            this.pdfCreateTruncatedSymbolsCheckEdit.Name = "pdfCreateTruncatedSymbolsCheckEdit";
            this.pdfCreateTruncatedSymbolsCheckEdit.Properties.Caption = resources.GetString("pdfCreateTruncatedSymbolsCheckEdit.Properties.Caption");
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Options.UseTextOptions = true;
            this.labelControl1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // pdfDataCompactionModeComboBox
            // 
            resources.ApplyResources(this.pdfDataCompactionModeComboBox, "pdfDataCompactionModeComboBox");
            this.pdfDataCompactionModeComboBox.Name = "pdfDataCompactionModeComboBox";
            this.pdfDataCompactionModeComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("pdfDataCompactionModeComboBox.Properties.Buttons"))))});
            this.pdfDataCompactionModeComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // linearBarcodeGroup
            // 
            resources.ApplyResources(this.linearBarcodeGroup, "linearBarcodeGroup");
            this.linearBarcodeGroup.Controls.Add(this.groupControlCheckChar);
            this.linearBarcodeGroup.Controls.Add(this.ShowBarcodeTextcheckEdit);
            this.linearBarcodeGroup.Controls.Add(this.grpBearerBars);
            this.linearBarcodeGroup.Name = "linearBarcodeGroup";
            // 
            // groupControlCheckChar
            // 
            this.groupControlCheckChar.Controls.Add(this.listBoxCheckCharTypes);
            this.groupControlCheckChar.Controls.Add(this.checkCharCheckEdit);
            resources.ApplyResources(this.groupControlCheckChar, "groupControlCheckChar");
            this.groupControlCheckChar.Name = "groupControlCheckChar";
            // 
            // listBoxCheckCharTypes
            // 
            resources.ApplyResources(this.listBoxCheckCharTypes, "listBoxCheckCharTypes");
            this.listBoxCheckCharTypes.Name = "listBoxCheckCharTypes";
            // 
            // checkCharCheckEdit
            // 
            resources.ApplyResources(this.checkCharCheckEdit, "checkCharCheckEdit");
            this.checkCharCheckEdit.Name = "checkCharCheckEdit";
            this.checkCharCheckEdit.Properties.Caption = resources.GetString("checkCharCheckEdit.Properties.Caption");
            this.checkCharCheckEdit.CheckedChanged += new System.EventHandler(this.checkCharCheckEdit_CheckedChanged);
            // 
            // ShowBarcodeTextcheckEdit
            // 
            resources.ApplyResources(this.ShowBarcodeTextcheckEdit, "ShowBarcodeTextcheckEdit");
            this.ShowBarcodeTextcheckEdit.Name = "ShowBarcodeTextcheckEdit";
            this.ShowBarcodeTextcheckEdit.Properties.Caption = resources.GetString("ShowBarcodeTextcheckEdit.Properties.Caption");
            // 
            // grpBearerBars
            // 
            this.grpBearerBars.Controls.Add(this.ShowBearerBarsCheckEdit);
            this.grpBearerBars.Controls.Add(this.lblBearerBarWidth);
            this.grpBearerBars.Controls.Add(this.BearerBarWidthSpinEdit);
            resources.ApplyResources(this.grpBearerBars, "grpBearerBars");
            this.grpBearerBars.Name = "grpBearerBars";
            // 
            // ShowBearerBarsCheckEdit
            // 
            resources.ApplyResources(this.ShowBearerBarsCheckEdit, "ShowBearerBarsCheckEdit");
            this.ShowBearerBarsCheckEdit.Name = "ShowBearerBarsCheckEdit";
            this.ShowBearerBarsCheckEdit.Properties.Caption = resources.GetString("ShowBearerBarsCheckEdit.Properties.Caption");
            this.ShowBearerBarsCheckEdit.CheckedChanged += new System.EventHandler(this.ShowBearerBarsCheckEdit_CheckedChanged);
            // 
            // lblBearerBarWidth
            // 
            this.lblBearerBarWidth.Appearance.Options.UseTextOptions = true;
            this.lblBearerBarWidth.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            resources.ApplyResources(this.lblBearerBarWidth, "lblBearerBarWidth");
            this.lblBearerBarWidth.Name = "lblBearerBarWidth";
            // 
            // BearerBarWidthSpinEdit
            // 
            resources.ApplyResources(this.BearerBarWidthSpinEdit, "BearerBarWidthSpinEdit");
            this.BearerBarWidthSpinEdit.Name = "BearerBarWidthSpinEdit";
            this.BearerBarWidthSpinEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.BearerBarWidthSpinEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.BearerBarWidthSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.BearerBarWidthSpinEdit.Properties.IsFloatValue = false;
            this.BearerBarWidthSpinEdit.Properties.Mask.EditMask = resources.GetString("BearerBarWidthSpinEdit.Properties.Mask.EditMask");
            this.BearerBarWidthSpinEdit.Properties.MaxValue = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // BarcodePropertiesControl
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Name = "BarcodePropertiesControl";
            this.Load += new System.EventHandler(this.BarcodePropertiesControl_Load);
            this.DataxtraTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl6)).EndInit();
            this.groupControl6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.BarcodeQuietZoneSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.quietZonesCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
            this.groupControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FitToFrameCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TextFontHeightSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textFontEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BarcodeTestStringTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fieldNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rotationComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barcodeTypeComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.BarcodeOptionsTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.datastripGroup)).EndInit();
            this.datastripGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.datastripCompressionLevelSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datastripCompressCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datastripErrorCorrectionSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datastripFeatureWidthSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.datastripFeatureLengthSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.qrBarcodeGroup)).EndInit();
            this.qrBarcodeGroup.ResumeLayout(false);
            this.qrBarcodeGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.qrScaleSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.qrVersionComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.qrCorrectionLevelComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.qrEncodingComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pdf417Group)).EndInit();
            this.pdf417Group.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pdfMaxColumnsSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PDFErrorCorrectionLevelspinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pdfCreateTruncatedSymbolsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pdfDataCompactionModeComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linearBarcodeGroup)).EndInit();
            this.linearBarcodeGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControlCheckChar)).EndInit();
            this.groupControlCheckChar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listBoxCheckCharTypes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkCharCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ShowBarcodeTextcheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpBearerBars)).EndInit();
            this.grpBearerBars.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ShowBearerBarsCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BearerBarWidthSpinEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraTab.XtraTabPage DataxtraTabPage;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DBFieldOptionsControl dbFieldOptionsControl1;
        private ObjectPositionControl objectPositionControl1;
        private DevExpress.XtraTab.XtraTabPage BarcodeOptionsTabPage;
        private FieldChooserControl fieldChooserControl1;
        private DataSourceManager m_dataSourceManger;
        private System.Collections.Generic.List<string> m_activeFields;
        private DevExpress.XtraEditors.GroupControl groupControl5;
        private DevExpress.XtraEditors.TextEdit fieldNameTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private DevExpress.XtraEditors.ComboBoxEdit rotationComboBox;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        private DevExpress.XtraEditors.ComboBoxEdit barcodeTypeComboBox;
        private DevExpress.XtraEditors.GroupControl groupControl6;
        private DevExpress.XtraEditors.CheckEdit quietZonesCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.SpinEdit BarcodeQuietZoneSpinEdit;
        private DevExpress.XtraEditors.GroupControl linearBarcodeGroup;
        private DevExpress.XtraEditors.GroupControl grpBearerBars;
        private DevExpress.XtraEditors.LabelControl lblBearerBarWidth;
        private DevExpress.XtraEditors.SpinEdit BearerBarWidthSpinEdit;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private ColorDropdownControl FillColorDropdown;
        private ColorDropdownControl BarColorDropdown;
        private DevExpress.XtraEditors.LabelControl lblBarColor;
        private DevExpress.XtraEditors.LabelControl lblFillColor;
		private DevExpress.XtraEditors.LabelControl labelControl20;
        private DevExpress.XtraEditors.FontEdit textFontEdit;
        private DevExpress.XtraEditors.TextEdit BarcodeTestStringTextEdit;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.CheckEdit ShowBarcodeTextcheckEdit;
        private DevExpress.XtraEditors.CheckEdit ShowBearerBarsCheckEdit;
        private DevExpress.XtraEditors.SpinEdit TextFontHeightSpinEdit;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.GroupControl pdf417Group;
        private DevExpress.XtraEditors.SpinEdit pdfMaxColumnsSpinEdit;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.SpinEdit PDFErrorCorrectionLevelspinEdit;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.CheckEdit pdfCreateTruncatedSymbolsCheckEdit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit pdfDataCompactionModeComboBox;
        private DevExpress.XtraEditors.GroupControl datastripGroup;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.SpinEdit datastripCompressionLevelSpinEdit;
        private DevExpress.XtraEditors.CheckEdit datastripCompressCheckEdit;
        private DevExpress.XtraEditors.SpinEdit datastripErrorCorrectionSpinEdit;
        private DevExpress.XtraEditors.SpinEdit datastripFeatureWidthSpinEdit;
        private DevExpress.XtraEditors.SpinEdit datastripFeatureLengthSpinEdit;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.CheckEdit FitToFrameCheckEdit;
        private DevExpress.XtraEditors.LabelControl FitToFrameLabel;
        private string m_originalFieldName = "";
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.GroupControl groupControlCheckChar;
        private DevExpress.XtraEditors.ListBoxControl listBoxCheckCharTypes;
        private DevExpress.XtraEditors.CheckEdit checkCharCheckEdit;
        private DevExpress.XtraEditors.GroupControl qrBarcodeGroup;
        private DevExpress.XtraEditors.ComboBoxEdit qrVersionComboBox;
        private DevExpress.XtraEditors.LabelControl lbl_qrVersion;
        private DevExpress.XtraEditors.ComboBoxEdit qrCorrectionLevelComboBox;
        private DevExpress.XtraEditors.LabelControl lbl_qrCorrectionLevel;
        private DevExpress.XtraEditors.ComboBoxEdit qrEncodingComboBox;
        private DevExpress.XtraEditors.LabelControl lbl_qrEncoding;
        private DevExpress.XtraEditors.SpinEdit qrScaleSpinEdit;
        private DevExpress.XtraEditors.LabelControl lbl_qrScale;
    }
}
