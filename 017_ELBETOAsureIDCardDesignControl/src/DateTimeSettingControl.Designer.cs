namespace ELBETO.AsureID.CardDesign.Control
{
    partial class DateTimeSettingControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DateTimeSettingControl));
            this.specificDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.offsetRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.yearsSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.monthsSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.daysSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.specificTimeEdit = new DevExpress.XtraEditors.TimeEdit();
            this.dateOptionsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.formatComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.chkOffsetToRecord = new DevExpress.XtraEditors.CheckEdit();
            this.hoursSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.minutesSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.secondsSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.defaultsGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.SetPrintDateOnLiveLink = new DevExpress.XtraEditors.CheckEdit();
            this.todaysDateCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.specifyDateCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.defaultDateTimePanel = new DevExpress.XtraEditors.PanelControl();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.chkUpdateLaserEngraveLiveLinkfield = new DevExpress.XtraEditors.CheckEdit();
            this.dbFieldSettingsControl1 = new DBFieldSettingsControl();
            this.dataPrefixSuffixControl1 = new DataPrefixSuffixControl();
            ((System.ComponentModel.ISupportInitialize)(this.specificDateEdit.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.specificDateEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.offsetRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.yearsSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.monthsSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.daysSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.specificTimeEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateOptionsGroupControl)).BeginInit();
            this.dateOptionsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formatComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkOffsetToRecord.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.minutesSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondsSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultsGroupControl)).BeginInit();
            this.defaultsGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SetPrintDateOnLiveLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.todaysDateCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.specifyDateCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultDateTimePanel)).BeginInit();
            this.defaultDateTimePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkUpdateLaserEngraveLiveLinkfield.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // specificDateEdit
            // 
            resources.ApplyResources(this.specificDateEdit, "specificDateEdit");
            this.specificDateEdit.Name = "specificDateEdit";
            this.specificDateEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.specificDateEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.specificDateEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.specificDateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("specificDateEdit.Properties.Buttons"))))});
            this.specificDateEdit.Properties.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.False;
            this.specificDateEdit.Properties.CalendarTimeProperties.Appearance.Options.UseTextOptions = true;
            this.specificDateEdit.Properties.CalendarTimeProperties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.specificDateEdit.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.specificDateEdit.Properties.CalendarTimeProperties.DisplayFormat.FormatString = "ddd, MMM d, yyyy";
            this.specificDateEdit.Properties.CalendarTimeProperties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.specificDateEdit.Properties.CalendarTimeProperties.EditFormat.FormatString = "ddd, MMM d, yyyy";
            this.specificDateEdit.Properties.CalendarTimeProperties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.specificDateEdit.Properties.CalendarTimeProperties.Mask.EditMask = resources.GetString("specificDateEdit.Properties.CalendarTimeProperties.Mask.EditMask");
            this.specificDateEdit.Properties.CalendarTimeProperties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("specificDateEdit.Properties.CalendarTimeProperties.Mask.UseMaskAsDisplayFormat")));
            this.specificDateEdit.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.Vista;
            this.specificDateEdit.Properties.DisplayFormat.FormatString = "ddd, MMM d, yyyy";
            this.specificDateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.specificDateEdit.Properties.EditFormat.FormatString = "ddd, MMM d, yyyy";
            this.specificDateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.specificDateEdit.Properties.Mask.EditMask = resources.GetString("specificDateEdit.Properties.Mask.EditMask");
            this.specificDateEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("specificDateEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            this.specificDateEdit.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.False;
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.offsetRadioGroup);
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            // 
            // offsetRadioGroup
            // 
            resources.ApplyResources(this.offsetRadioGroup, "offsetRadioGroup");
            this.offsetRadioGroup.Name = "offsetRadioGroup";
            this.offsetRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.offsetRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.offsetRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.offsetRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("offsetRadioGroup.Properties.Items"), resources.GetString("offsetRadioGroup.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("offsetRadioGroup.Properties.Items2"), resources.GetString("offsetRadioGroup.Properties.Items3"))});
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
            // yearsSpinEdit
            // 
            resources.ApplyResources(this.yearsSpinEdit, "yearsSpinEdit");
            this.yearsSpinEdit.Name = "yearsSpinEdit";
            this.yearsSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.yearsSpinEdit.Properties.IsFloatValue = false;
            this.yearsSpinEdit.Properties.Mask.EditMask = resources.GetString("yearsSpinEdit.Properties.Mask.EditMask");
            // 
            // monthsSpinEdit
            // 
            resources.ApplyResources(this.monthsSpinEdit, "monthsSpinEdit");
            this.monthsSpinEdit.Name = "monthsSpinEdit";
            this.monthsSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.monthsSpinEdit.Properties.IsFloatValue = false;
            this.monthsSpinEdit.Properties.Mask.EditMask = resources.GetString("monthsSpinEdit.Properties.Mask.EditMask");
            // 
            // daysSpinEdit
            // 
            resources.ApplyResources(this.daysSpinEdit, "daysSpinEdit");
            this.daysSpinEdit.Name = "daysSpinEdit";
            this.daysSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.daysSpinEdit.Properties.IsFloatValue = false;
            this.daysSpinEdit.Properties.Mask.EditMask = resources.GetString("daysSpinEdit.Properties.Mask.EditMask");
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // labelControl9
            // 
            resources.ApplyResources(this.labelControl9, "labelControl9");
            this.labelControl9.Name = "labelControl9";
            // 
            // labelControl8
            // 
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // specificTimeEdit
            // 
            resources.ApplyResources(this.specificTimeEdit, "specificTimeEdit");
            this.specificTimeEdit.Name = "specificTimeEdit";
            this.specificTimeEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.specificTimeEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.specificTimeEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.specificTimeEdit.Properties.DisplayFormat.FormatString = "t";
            this.specificTimeEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.specificTimeEdit.Properties.EditFormat.FormatString = "t";
            this.specificTimeEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.specificTimeEdit.Properties.Mask.EditMask = resources.GetString("specificTimeEdit.Properties.Mask.EditMask");
            this.specificTimeEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("specificTimeEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            // 
            // dateOptionsGroupControl
            // 
            this.dateOptionsGroupControl.Controls.Add(this.formatComboBox);
            this.dateOptionsGroupControl.Controls.Add(this.labelControl10);
            resources.ApplyResources(this.dateOptionsGroupControl, "dateOptionsGroupControl");
            this.dateOptionsGroupControl.Name = "dateOptionsGroupControl";
            // 
            // formatComboBox
            // 
            resources.ApplyResources(this.formatComboBox, "formatComboBox");
            this.formatComboBox.Name = "formatComboBox";
            this.formatComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("formatComboBox.Properties.Buttons"))))});
            this.formatComboBox.Properties.DropDownRows = 10;
            this.formatComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.formatComboBox.EditValueChanged += new System.EventHandler(this.formatComboBox_EditValueChanged);
            // 
            // labelControl10
            // 
            resources.ApplyResources(this.labelControl10, "labelControl10");
            this.labelControl10.Name = "labelControl10";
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
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.chkOffsetToRecord);
            this.groupControl1.Controls.Add(this.labelControl3);
            this.groupControl1.Controls.Add(this.groupControl2);
            this.groupControl1.Controls.Add(this.labelControl4);
            this.groupControl1.Controls.Add(this.labelControl2);
            this.groupControl1.Controls.Add(this.hoursSpinEdit);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.labelControl5);
            this.groupControl1.Controls.Add(this.minutesSpinEdit);
            this.groupControl1.Controls.Add(this.yearsSpinEdit);
            this.groupControl1.Controls.Add(this.labelControl6);
            this.groupControl1.Controls.Add(this.monthsSpinEdit);
            this.groupControl1.Controls.Add(this.secondsSpinEdit);
            this.groupControl1.Controls.Add(this.daysSpinEdit);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // chkOffsetToRecord
            // 
            resources.ApplyResources(this.chkOffsetToRecord, "chkOffsetToRecord");
            this.chkOffsetToRecord.Name = "chkOffsetToRecord";
            this.chkOffsetToRecord.Properties.Caption = resources.GetString("chkOffsetToRecord.Properties.Caption");
            // 
            // hoursSpinEdit
            // 
            resources.ApplyResources(this.hoursSpinEdit, "hoursSpinEdit");
            this.hoursSpinEdit.Name = "hoursSpinEdit";
            this.hoursSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.hoursSpinEdit.Properties.IsFloatValue = false;
            this.hoursSpinEdit.Properties.Mask.EditMask = resources.GetString("hoursSpinEdit.Properties.Mask.EditMask");
            // 
            // minutesSpinEdit
            // 
            resources.ApplyResources(this.minutesSpinEdit, "minutesSpinEdit");
            this.minutesSpinEdit.Name = "minutesSpinEdit";
            this.minutesSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.minutesSpinEdit.Properties.IsFloatValue = false;
            this.minutesSpinEdit.Properties.Mask.EditMask = resources.GetString("minutesSpinEdit.Properties.Mask.EditMask");
            // 
            // secondsSpinEdit
            // 
            resources.ApplyResources(this.secondsSpinEdit, "secondsSpinEdit");
            this.secondsSpinEdit.Name = "secondsSpinEdit";
            this.secondsSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.secondsSpinEdit.Properties.IsFloatValue = false;
            this.secondsSpinEdit.Properties.Mask.EditMask = resources.GetString("secondsSpinEdit.Properties.Mask.EditMask");
            // 
            // defaultsGroupControl
            // 
            this.defaultsGroupControl.Controls.Add(this.SetPrintDateOnLiveLink);
            this.defaultsGroupControl.Controls.Add(this.todaysDateCheckEdit);
            this.defaultsGroupControl.Controls.Add(this.specifyDateCheckEdit);
            this.defaultsGroupControl.Controls.Add(this.defaultDateTimePanel);
            resources.ApplyResources(this.defaultsGroupControl, "defaultsGroupControl");
            this.defaultsGroupControl.Name = "defaultsGroupControl";
            // 
            // SetPrintDateOnLiveLink
            // 
            resources.ApplyResources(this.SetPrintDateOnLiveLink, "SetPrintDateOnLiveLink");
            this.SetPrintDateOnLiveLink.Name = "SetPrintDateOnLiveLink";
            this.SetPrintDateOnLiveLink.Properties.Caption = resources.GetString("SetPrintDateOnLiveLink.Properties.Caption");
            this.SetPrintDateOnLiveLink.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.SetPrintDateOnLiveLink.Properties.RadioGroupIndex = 1;
            this.SetPrintDateOnLiveLink.TabStop = false;
            this.SetPrintDateOnLiveLink.CheckedChanged += new System.EventHandler(this.SetPrintDateOnLiveLink_CheckedChanged);
            // 
            // todaysDateCheckEdit
            // 
            resources.ApplyResources(this.todaysDateCheckEdit, "todaysDateCheckEdit");
            this.todaysDateCheckEdit.Name = "todaysDateCheckEdit";
            this.todaysDateCheckEdit.Properties.Caption = resources.GetString("todaysDateCheckEdit.Properties.Caption");
            this.todaysDateCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.todaysDateCheckEdit.Properties.RadioGroupIndex = 1;
            this.todaysDateCheckEdit.TabStop = false;
            this.todaysDateCheckEdit.CheckedChanged += new System.EventHandler(this.todaysDateCheckEdit_CheckedChanged);
            // 
            // specifyDateCheckEdit
            // 
            resources.ApplyResources(this.specifyDateCheckEdit, "specifyDateCheckEdit");
            this.specifyDateCheckEdit.Name = "specifyDateCheckEdit";
            this.specifyDateCheckEdit.Properties.Caption = resources.GetString("specifyDateCheckEdit.Properties.Caption");
            this.specifyDateCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.specifyDateCheckEdit.Properties.RadioGroupIndex = 1;
            this.specifyDateCheckEdit.TabStop = false;
            this.specifyDateCheckEdit.CheckedChanged += new System.EventHandler(this.specifyDateCheckEdit_CheckedChanged);
            // 
            // defaultDateTimePanel
            // 
            this.defaultDateTimePanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.defaultDateTimePanel.Appearance.Options.UseBackColor = true;
            this.defaultDateTimePanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.defaultDateTimePanel.Controls.Add(this.labelControl8);
            this.defaultDateTimePanel.Controls.Add(this.specificTimeEdit);
            this.defaultDateTimePanel.Controls.Add(this.specificDateEdit);
            this.defaultDateTimePanel.Controls.Add(this.labelControl9);
            resources.ApplyResources(this.defaultDateTimePanel, "defaultDateTimePanel");
            this.defaultDateTimePanel.Name = "defaultDateTimePanel";
            // 
            // groupControl3
            // 
            this.groupControl3.Controls.Add(this.chkUpdateLaserEngraveLiveLinkfield);
            resources.ApplyResources(this.groupControl3, "groupControl3");
            this.groupControl3.Name = "groupControl3";
            // 
            // chkUpdateLaserEngraveLiveLinkfield
            // 
            resources.ApplyResources(this.chkUpdateLaserEngraveLiveLinkfield, "chkUpdateLaserEngraveLiveLinkfield");
            this.chkUpdateLaserEngraveLiveLinkfield.Name = "chkUpdateLaserEngraveLiveLinkfield";
            this.chkUpdateLaserEngraveLiveLinkfield.Properties.Appearance.Options.UseTextOptions = true;
            this.chkUpdateLaserEngraveLiveLinkfield.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.chkUpdateLaserEngraveLiveLinkfield.Properties.Caption = resources.GetString("chkUpdateLaserEngraveLiveLinkfield.Properties.Caption");
            this.chkUpdateLaserEngraveLiveLinkfield.CheckedChanged += new System.EventHandler(this.chkUpdateLaserEngraveLiveLinkfield_CheckedChanged);
            // 
            // dbFieldSettingsControl1
            // 
            this.dbFieldSettingsControl1.AlwaysAllowDataSourceAccess = false;
            this.dbFieldSettingsControl1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.dbFieldSettingsControl1.Appearance.Options.UseBackColor = true;
            this.dbFieldSettingsControl1.EnableDataEntryAndCloneDataSources = true;
            this.dbFieldSettingsControl1.ListValidFieldTypesInTypeMismatchWarningDailog = true;
            resources.ApplyResources(this.dbFieldSettingsControl1, "dbFieldSettingsControl1");
            this.dbFieldSettingsControl1.Name = "dbFieldSettingsControl1";
            this.dbFieldSettingsControl1.ShowGroupBoxCaption = true;
            this.dbFieldSettingsControl1.UseSecondDataFieldDropdown = false;
            // 
            // dataPrefixSuffixControl1
            // 
            resources.ApplyResources(this.dataPrefixSuffixControl1, "dataPrefixSuffixControl1");
            this.dataPrefixSuffixControl1.Name = "dataPrefixSuffixControl1";
            this.dataPrefixSuffixControl1.ShowFillUnusedLeadingSpaceControls = false;
            this.dataPrefixSuffixControl1.ShowFillUnusedTrailingSpaceControls = false;
            // 
            // DateTimeSettingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl3);
            this.Controls.Add(this.dbFieldSettingsControl1);
            this.Controls.Add(this.defaultsGroupControl);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.dataPrefixSuffixControl1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.dateOptionsGroupControl);
            this.Name = "DateTimeSettingControl";
            this.Load += new System.EventHandler(this.DateTimeSettingControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.specificDateEdit.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.specificDateEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.offsetRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.yearsSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.monthsSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.daysSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.specificTimeEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateOptionsGroupControl)).EndInit();
            this.dateOptionsGroupControl.ResumeLayout(false);
            this.dateOptionsGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.formatComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkOffsetToRecord.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hoursSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.minutesSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.secondsSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultsGroupControl)).EndInit();
            this.defaultsGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SetPrintDateOnLiveLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.todaysDateCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.specifyDateCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.defaultDateTimePanel)).EndInit();
            this.defaultDateTimePanel.ResumeLayout(false);
            this.defaultDateTimePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkUpdateLaserEngraveLiveLinkfield.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.DateEdit specificDateEdit;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.SpinEdit daysSpinEdit;
        private DevExpress.XtraEditors.SpinEdit monthsSpinEdit;
        private DevExpress.XtraEditors.SpinEdit yearsSpinEdit;
        private DevExpress.XtraEditors.RadioGroup offsetRadioGroup;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.TimeEdit specificTimeEdit;
        private DevExpress.XtraEditors.GroupControl dateOptionsGroupControl;
        private DBFieldSettingsControl dbFieldSettingsControl1;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.ComboBoxEdit formatComboBox;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DataPrefixSuffixControl dataPrefixSuffixControl1;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SpinEdit hoursSpinEdit;
        private DevExpress.XtraEditors.SpinEdit minutesSpinEdit;
        private DevExpress.XtraEditors.SpinEdit secondsSpinEdit;
        private DevExpress.XtraEditors.GroupControl defaultsGroupControl;
        private DevExpress.XtraEditors.PanelControl defaultDateTimePanel;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.CheckEdit specifyDateCheckEdit;
        private DevExpress.XtraEditors.CheckEdit todaysDateCheckEdit;
        private DevExpress.XtraEditors.CheckEdit chkOffsetToRecord;
        private DevExpress.XtraEditors.CheckEdit SetPrintDateOnLiveLink;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.CheckEdit chkUpdateLaserEngraveLiveLinkfield;
    }
}
