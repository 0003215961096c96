namespace ELBETO.AsureID.DataEntry.Control
{
    partial class ExportRecordsForm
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportRecordsForm));
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
            this.lblRecordXofY = new DevExpress.XtraEditors.LabelControl();
            this.ddlExportType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.txtPhotoExportPath = new DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.btnBrowseFolder = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.ddlKeyField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnBrowseFile = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.txtFileName = new DevExpress.XtraEditors.TextEdit();
            this.chkWriteHeader = new DevExpress.XtraEditors.CheckEdit();
            this.chkWritePhotoFileNames = new DevExpress.XtraEditors.CheckEdit();
            this.chkIncludeSystemFields = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlExportType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPhotoExportPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlKeyField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWriteHeader.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWritePhotoFileNames.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeSystemFields.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnExport
            // 
            resources.ApplyResources(this.btnExport, "btnExport");
            this.btnExport.Name = "btnExport";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // progressBarControl1
            // 
            resources.ApplyResources(this.progressBarControl1, "progressBarControl1");
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Properties.AccessibleDescription = resources.GetString("progressBarControl1.Properties.AccessibleDescription");
            this.progressBarControl1.Properties.AccessibleName = resources.GetString("progressBarControl1.Properties.AccessibleName");
            this.progressBarControl1.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("progressBarControl1.Properties.Appearance.GradientMode")));
            this.progressBarControl1.Properties.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("progressBarControl1.Properties.Appearance.Image")));
            this.progressBarControl1.Properties.AppearanceDisabled.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("progressBarControl1.Properties.AppearanceDisabled.GradientMode")));
            this.progressBarControl1.Properties.AppearanceDisabled.Image = ((System.Drawing.Image)(resources.GetObject("progressBarControl1.Properties.AppearanceDisabled.Image")));
            this.progressBarControl1.Properties.AppearanceFocused.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("progressBarControl1.Properties.AppearanceFocused.GradientMode")));
            this.progressBarControl1.Properties.AppearanceFocused.Image = ((System.Drawing.Image)(resources.GetObject("progressBarControl1.Properties.AppearanceFocused.Image")));
            this.progressBarControl1.Properties.AppearanceReadOnly.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("progressBarControl1.Properties.AppearanceReadOnly.GradientMode")));
            this.progressBarControl1.Properties.AppearanceReadOnly.Image = ((System.Drawing.Image)(resources.GetObject("progressBarControl1.Properties.AppearanceReadOnly.Image")));
            this.progressBarControl1.Properties.AutoHeight = ((bool)(resources.GetObject("progressBarControl1.Properties.AutoHeight")));
            // 
            // lblRecordXofY
            // 
            resources.ApplyResources(this.lblRecordXofY, "lblRecordXofY");
            this.lblRecordXofY.Name = "lblRecordXofY";
            // 
            // ddlExportType
            // 
            resources.ApplyResources(this.ddlExportType, "ddlExportType");
            this.ddlExportType.Name = "ddlExportType";
            this.ddlExportType.Properties.AccessibleDescription = resources.GetString("ddlExportType.Properties.AccessibleDescription");
            this.ddlExportType.Properties.AccessibleName = resources.GetString("ddlExportType.Properties.AccessibleName");
            this.ddlExportType.Properties.AutoHeight = ((bool)(resources.GetObject("ddlExportType.Properties.AutoHeight")));
            this.ddlExportType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ddlExportType.Properties.Buttons"))))});
            this.ddlExportType.Properties.Items.AddRange(new object[] {
            resources.GetString("ddlExportType.Properties.Items"),
            resources.GetString("ddlExportType.Properties.Items1")});
            this.ddlExportType.Properties.NullValuePrompt = resources.GetString("ddlExportType.Properties.NullValuePrompt");
            this.ddlExportType.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("ddlExportType.Properties.NullValuePromptShowForEmptyValue")));
            this.ddlExportType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // txtPhotoExportPath
            // 
            resources.ApplyResources(this.txtPhotoExportPath, "txtPhotoExportPath");
            this.txtPhotoExportPath.Name = "txtPhotoExportPath";
            this.txtPhotoExportPath.Properties.AccessibleDescription = resources.GetString("txtPhotoExportPath.Properties.AccessibleDescription");
            this.txtPhotoExportPath.Properties.AccessibleName = resources.GetString("txtPhotoExportPath.Properties.AccessibleName");
            this.txtPhotoExportPath.Properties.AutoHeight = ((bool)(resources.GetObject("txtPhotoExportPath.Properties.AutoHeight")));
            this.txtPhotoExportPath.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtPhotoExportPath.Properties.Mask.AutoComplete")));
            this.txtPhotoExportPath.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtPhotoExportPath.Properties.Mask.BeepOnError")));
            this.txtPhotoExportPath.Properties.Mask.EditMask = resources.GetString("txtPhotoExportPath.Properties.Mask.EditMask");
            this.txtPhotoExportPath.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtPhotoExportPath.Properties.Mask.IgnoreMaskBlank")));
            this.txtPhotoExportPath.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtPhotoExportPath.Properties.Mask.MaskType")));
            this.txtPhotoExportPath.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtPhotoExportPath.Properties.Mask.PlaceHolder")));
            this.txtPhotoExportPath.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtPhotoExportPath.Properties.Mask.SaveLiteral")));
            this.txtPhotoExportPath.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtPhotoExportPath.Properties.Mask.ShowPlaceHolders")));
            this.txtPhotoExportPath.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtPhotoExportPath.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtPhotoExportPath.Properties.NullValuePrompt = resources.GetString("txtPhotoExportPath.Properties.NullValuePrompt");
            this.txtPhotoExportPath.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtPhotoExportPath.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // btnBrowseFolder
            // 
            resources.ApplyResources(this.btnBrowseFolder, "btnBrowseFolder");
            this.btnBrowseFolder.Name = "btnBrowseFolder";
            this.btnBrowseFolder.Click += new System.EventHandler(this.btnBrowseFolder_Click);
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // ddlKeyField
            // 
            resources.ApplyResources(this.ddlKeyField, "ddlKeyField");
            this.ddlKeyField.Name = "ddlKeyField";
            this.ddlKeyField.Properties.AccessibleDescription = resources.GetString("ddlKeyField.Properties.AccessibleDescription");
            this.ddlKeyField.Properties.AccessibleName = resources.GetString("ddlKeyField.Properties.AccessibleName");
            this.ddlKeyField.Properties.AutoHeight = ((bool)(resources.GetObject("ddlKeyField.Properties.AutoHeight")));
            this.ddlKeyField.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ddlKeyField.Properties.Buttons"))))});
            this.ddlKeyField.Properties.NullValuePrompt = resources.GetString("ddlKeyField.Properties.NullValuePrompt");
            this.ddlKeyField.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("ddlKeyField.Properties.NullValuePromptShowForEmptyValue")));
            this.ddlKeyField.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // btnBrowseFile
            // 
            resources.ApplyResources(this.btnBrowseFile, "btnBrowseFile");
            this.btnBrowseFile.Name = "btnBrowseFile";
            this.btnBrowseFile.Click += new System.EventHandler(this.btnBrowseFile_Click);
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // txtFileName
            // 
            resources.ApplyResources(this.txtFileName, "txtFileName");
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Properties.AccessibleDescription = resources.GetString("txtFileName.Properties.AccessibleDescription");
            this.txtFileName.Properties.AccessibleName = resources.GetString("txtFileName.Properties.AccessibleName");
            this.txtFileName.Properties.AutoHeight = ((bool)(resources.GetObject("txtFileName.Properties.AutoHeight")));
            this.txtFileName.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("txtFileName.Properties.Mask.AutoComplete")));
            this.txtFileName.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("txtFileName.Properties.Mask.BeepOnError")));
            this.txtFileName.Properties.Mask.EditMask = resources.GetString("txtFileName.Properties.Mask.EditMask");
            this.txtFileName.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("txtFileName.Properties.Mask.IgnoreMaskBlank")));
            this.txtFileName.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("txtFileName.Properties.Mask.MaskType")));
            this.txtFileName.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("txtFileName.Properties.Mask.PlaceHolder")));
            this.txtFileName.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("txtFileName.Properties.Mask.SaveLiteral")));
            this.txtFileName.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("txtFileName.Properties.Mask.ShowPlaceHolders")));
            this.txtFileName.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("txtFileName.Properties.Mask.UseMaskAsDisplayFormat")));
            this.txtFileName.Properties.NullValuePrompt = resources.GetString("txtFileName.Properties.NullValuePrompt");
            this.txtFileName.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("txtFileName.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // chkWriteHeader
            // 
            resources.ApplyResources(this.chkWriteHeader, "chkWriteHeader");
            this.chkWriteHeader.Name = "chkWriteHeader";
            this.chkWriteHeader.Properties.AccessibleDescription = resources.GetString("chkWriteHeader.Properties.AccessibleDescription");
            this.chkWriteHeader.Properties.AccessibleName = resources.GetString("chkWriteHeader.Properties.AccessibleName");
            this.chkWriteHeader.Properties.AutoHeight = ((bool)(resources.GetObject("chkWriteHeader.Properties.AutoHeight")));
            this.chkWriteHeader.Properties.Caption = resources.GetString("chkWriteHeader.Properties.Caption");
            this.chkWriteHeader.Properties.DisplayValueChecked = resources.GetString("chkWriteHeader.Properties.DisplayValueChecked");
            this.chkWriteHeader.Properties.DisplayValueGrayed = resources.GetString("chkWriteHeader.Properties.DisplayValueGrayed");
            this.chkWriteHeader.Properties.DisplayValueUnchecked = resources.GetString("chkWriteHeader.Properties.DisplayValueUnchecked");
            // 
            // chkWritePhotoFileNames
            // 
            resources.ApplyResources(this.chkWritePhotoFileNames, "chkWritePhotoFileNames");
            this.chkWritePhotoFileNames.Name = "chkWritePhotoFileNames";
            this.chkWritePhotoFileNames.Properties.AccessibleDescription = resources.GetString("chkWritePhotoFileNames.Properties.AccessibleDescription");
            this.chkWritePhotoFileNames.Properties.AccessibleName = resources.GetString("chkWritePhotoFileNames.Properties.AccessibleName");
            this.chkWritePhotoFileNames.Properties.AutoHeight = ((bool)(resources.GetObject("chkWritePhotoFileNames.Properties.AutoHeight")));
            this.chkWritePhotoFileNames.Properties.Caption = resources.GetString("chkWritePhotoFileNames.Properties.Caption");
            this.chkWritePhotoFileNames.Properties.DisplayValueChecked = resources.GetString("chkWritePhotoFileNames.Properties.DisplayValueChecked");
            this.chkWritePhotoFileNames.Properties.DisplayValueGrayed = resources.GetString("chkWritePhotoFileNames.Properties.DisplayValueGrayed");
            this.chkWritePhotoFileNames.Properties.DisplayValueUnchecked = resources.GetString("chkWritePhotoFileNames.Properties.DisplayValueUnchecked");
            // 
            // chkIncludeSystemFields
            // 
            resources.ApplyResources(this.chkIncludeSystemFields, "chkIncludeSystemFields");
            this.chkIncludeSystemFields.Name = "chkIncludeSystemFields";
            this.chkIncludeSystemFields.Properties.AccessibleDescription = resources.GetString("chkIncludeSystemFields.Properties.AccessibleDescription");
            this.chkIncludeSystemFields.Properties.AccessibleName = resources.GetString("chkIncludeSystemFields.Properties.AccessibleName");
            this.chkIncludeSystemFields.Properties.AutoHeight = ((bool)(resources.GetObject("chkIncludeSystemFields.Properties.AutoHeight")));
            this.chkIncludeSystemFields.Properties.Caption = resources.GetString("chkIncludeSystemFields.Properties.Caption");
            this.chkIncludeSystemFields.Properties.DisplayValueChecked = resources.GetString("chkIncludeSystemFields.Properties.DisplayValueChecked");
            this.chkIncludeSystemFields.Properties.DisplayValueGrayed = resources.GetString("chkIncludeSystemFields.Properties.DisplayValueGrayed");
            this.chkIncludeSystemFields.Properties.DisplayValueUnchecked = resources.GetString("chkIncludeSystemFields.Properties.DisplayValueUnchecked");
            // 
            // ExportRecordsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkIncludeSystemFields);
            this.Controls.Add(this.chkWritePhotoFileNames);
            this.Controls.Add(this.chkWriteHeader);
            this.Controls.Add(this.btnBrowseFile);
            this.Controls.Add(this.labelControl5);
            this.Controls.Add(this.txtFileName);
            this.Controls.Add(this.ddlKeyField);
            this.Controls.Add(this.labelControl4);
            this.Controls.Add(this.btnBrowseFolder);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.txtPhotoExportPath);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.ddlExportType);
            this.Controls.Add(this.lblRecordXofY);
            this.Controls.Add(this.progressBarControl1);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnExport);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ExportRecordsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportRecordsForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlExportType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPhotoExportPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlKeyField.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWriteHeader.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkWritePhotoFileNames.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIncludeSystemFields.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraEditors.SimpleButton btnExport;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
        private DevExpress.XtraEditors.LabelControl lblRecordXofY;
        private DevExpress.XtraEditors.ComboBoxEdit ddlExportType;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtPhotoExportPath;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.SimpleButton btnBrowseFolder;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.ComboBoxEdit ddlKeyField;
        private DevExpress.XtraEditors.SimpleButton btnBrowseFile;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.TextEdit txtFileName;
        private DevExpress.XtraEditors.CheckEdit chkWriteHeader;
        private DevExpress.XtraEditors.CheckEdit chkWritePhotoFileNames;
        private DevExpress.XtraEditors.CheckEdit chkIncludeSystemFields;
    }
}
