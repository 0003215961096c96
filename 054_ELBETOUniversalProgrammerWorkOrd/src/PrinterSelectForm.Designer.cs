namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    partial class PrinterSelectForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrinterSelectForm));
            this.printersComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.printOptionRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.fontGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.strikethruCheckButton = new DevExpress.XtraEditors.CheckButton();
            this.underlineCheckButton = new DevExpress.XtraEditors.CheckButton();
            this.italicCheckButton = new DevExpress.XtraEditors.CheckButton();
            this.boldCheckButton = new DevExpress.XtraEditors.CheckButton();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.fontSizeSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.colorEdit1 = new DevExpress.XtraEditors.ColorEdit();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.fontEdit1 = new DevExpress.XtraEditors.FontEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.formattingGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.maxCharsSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.fillUnusedTextBox = new DevExpress.XtraEditors.TextEdit();
            this.fillUnusedCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.suffixTextBox = new DevExpress.XtraEditors.TextEdit();
            this.suffixCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.prefixTextBox = new DevExpress.XtraEditors.TextEdit();
            this.prefixCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.textPosRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.collapseButton = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.previewPictureEdit = new DevExpress.XtraEditors.PictureEdit();
            this.printPropertiesButton = new DevExpress.XtraEditors.SimpleButton();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            ((System.ComponentModel.ISupportInitialize)(this.printersComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.printOptionRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fontGroupControl)).BeginInit();
            this.fontGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fontSizeSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fontEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattingGroupControl)).BeginInit();
            this.formattingGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxCharsSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fillUnusedTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fillUnusedCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.suffixTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.suffixCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.prefixTextBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.prefixCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textPosRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewPictureEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // printersComboBox
            // 
            resources.ApplyResources(this.printersComboBox, "printersComboBox");
            this.printersComboBox.Name = "printersComboBox";
            this.printersComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("printersComboBox.Properties.Buttons")))) });
            this.printersComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // labelControl1
            // 
            resources.ApplyResources(this.labelControl1, "labelControl1");
            this.labelControl1.Name = "labelControl1";
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // groupControl1
            // 
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Controls.Add(this.printOptionRadioGroup);
            this.groupControl1.Name = "groupControl1";
            // 
            // printOptionRadioGroup
            // 
            resources.ApplyResources(this.printOptionRadioGroup, "printOptionRadioGroup");
            this.printOptionRadioGroup.Name = "printOptionRadioGroup";
            this.printOptionRadioGroup.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("printOptionRadioGroup.Properties.Appearance.BackColor")));
            this.printOptionRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.printOptionRadioGroup.Properties.Columns = 2;
            this.printOptionRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("printOptionRadioGroup.Properties.Items"), resources.GetString("printOptionRadioGroup.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("printOptionRadioGroup.Properties.Items2"), resources.GetString("printOptionRadioGroup.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("printOptionRadioGroup.Properties.Items4"), resources.GetString("printOptionRadioGroup.Properties.Items5"))});
            this.printOptionRadioGroup.SelectedIndexChanged += new System.EventHandler(this.printOptionRadioGroup_SelectedIndexChanged);
            // 
            // fontGroupControl
            // 
            resources.ApplyResources(this.fontGroupControl, "fontGroupControl");
            this.fontGroupControl.Controls.Add(this.labelControl5);
            this.fontGroupControl.Controls.Add(this.strikethruCheckButton);
            this.fontGroupControl.Controls.Add(this.underlineCheckButton);
            this.fontGroupControl.Controls.Add(this.italicCheckButton);
            this.fontGroupControl.Controls.Add(this.boldCheckButton);
            this.fontGroupControl.Controls.Add(this.labelControl4);
            this.fontGroupControl.Controls.Add(this.fontSizeSpinEdit);
            this.fontGroupControl.Controls.Add(this.colorEdit1);
            this.fontGroupControl.Controls.Add(this.labelControl3);
            this.fontGroupControl.Controls.Add(this.fontEdit1);
            this.fontGroupControl.Controls.Add(this.labelControl2);
            this.fontGroupControl.Name = "fontGroupControl";
            // 
            // labelControl5
            // 
            resources.ApplyResources(this.labelControl5, "labelControl5");
            this.labelControl5.Name = "labelControl5";
            // 
            // strikethruCheckButton
            // 
            this.strikethruCheckButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("strikethruCheckButton.Appearance.Font")));
            this.strikethruCheckButton.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.strikethruCheckButton, "strikethruCheckButton");
            this.strikethruCheckButton.LookAndFeel.SkinName = "Money Twins";
            this.strikethruCheckButton.Name = "strikethruCheckButton";
            this.strikethruCheckButton.CheckedChanged += new System.EventHandler(this.strikethruCheckButton_CheckedChanged);
            // 
            // underlineCheckButton
            // 
            this.underlineCheckButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("underlineCheckButton.Appearance.Font")));
            this.underlineCheckButton.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.underlineCheckButton, "underlineCheckButton");
            this.underlineCheckButton.Name = "underlineCheckButton";
            this.underlineCheckButton.CheckedChanged += new System.EventHandler(this.underlineCheckButton_CheckedChanged);
            // 
            // italicCheckButton
            // 
            this.italicCheckButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("italicCheckButton.Appearance.Font")));
            this.italicCheckButton.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.italicCheckButton, "italicCheckButton");
            this.italicCheckButton.Name = "italicCheckButton";
            this.italicCheckButton.CheckedChanged += new System.EventHandler(this.italicCheckButton_CheckedChanged);
            // 
            // boldCheckButton
            // 
            this.boldCheckButton.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("boldCheckButton.Appearance.Font")));
            this.boldCheckButton.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.boldCheckButton, "boldCheckButton");
            this.boldCheckButton.Name = "boldCheckButton";
            this.boldCheckButton.CheckedChanged += new System.EventHandler(this.boldCheckButton_CheckedChanged);
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.Name = "labelControl4";
            // 
            // fontSizeSpinEdit
            // 
            resources.ApplyResources(this.fontSizeSpinEdit, "fontSizeSpinEdit");
            this.fontSizeSpinEdit.Name = "fontSizeSpinEdit";
            this.fontSizeSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.fontSizeSpinEdit.Properties.IsFloatValue = false;
            this.fontSizeSpinEdit.Properties.Mask.EditMask = resources.GetString("fontSizeSpinEdit.Properties.Mask.EditMask");
            this.fontSizeSpinEdit.Properties.MaxValue = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.fontSizeSpinEdit.EditValueChanged += new System.EventHandler(this.fontSizeSpinEdit_EditValueChanged);
            // 
            // colorEdit1
            // 
            resources.ApplyResources(this.colorEdit1, "colorEdit1");
            this.colorEdit1.Name = "colorEdit1";
            this.colorEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorEdit1.Properties.Buttons"))))});
            this.colorEdit1.EditValueChanged += new System.EventHandler(this.colorEdit1_EditValueChanged);
            // 
            // labelControl3
            // 
            resources.ApplyResources(this.labelControl3, "labelControl3");
            this.labelControl3.Name = "labelControl3";
            // 
            // fontEdit1
            // 
            resources.ApplyResources(this.fontEdit1, "fontEdit1");
            this.fontEdit1.Name = "fontEdit1";
            this.fontEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("fontEdit1.Properties.Buttons"))))});
            this.fontEdit1.SelectedIndexChanged += new System.EventHandler(this.fontEdit1_SelectedIndexChanged);
            // 
            // labelControl2
            // 
            resources.ApplyResources(this.labelControl2, "labelControl2");
            this.labelControl2.Name = "labelControl2";
            // 
            // formattingGroupControl
            // 
            this.formattingGroupControl.Controls.Add(this.labelControl8);
            this.formattingGroupControl.Controls.Add(this.labelControl7);
            this.formattingGroupControl.Controls.Add(this.labelControl6);
            this.formattingGroupControl.Controls.Add(this.maxCharsSpinEdit);
            this.formattingGroupControl.Controls.Add(this.fillUnusedTextBox);
            this.formattingGroupControl.Controls.Add(this.fillUnusedCheckEdit);
            this.formattingGroupControl.Controls.Add(this.suffixTextBox);
            this.formattingGroupControl.Controls.Add(this.suffixCheckBox);
            this.formattingGroupControl.Controls.Add(this.prefixTextBox);
            this.formattingGroupControl.Controls.Add(this.prefixCheckEdit);
            resources.ApplyResources(this.formattingGroupControl, "formattingGroupControl");
            this.formattingGroupControl.Name = "formattingGroupControl";
            // 
            // labelControl8
            // 
            this.labelControl8.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // labelControl7
            // 
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // labelControl6
            // 
            this.labelControl6.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.Name = "labelControl6";
            // 
            // maxCharsSpinEdit
            // 
            resources.ApplyResources(this.maxCharsSpinEdit, "maxCharsSpinEdit");
            this.maxCharsSpinEdit.Name = "maxCharsSpinEdit";
            this.maxCharsSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.maxCharsSpinEdit.Properties.IsFloatValue = false;
            this.maxCharsSpinEdit.Properties.Mask.EditMask = resources.GetString("maxCharsSpinEdit.Properties.Mask.EditMask");
            this.maxCharsSpinEdit.Properties.MaxValue = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.maxCharsSpinEdit.EditValueChanged += new System.EventHandler(this.maxCharsSpinEdit_EditValueChanged);
            // 
            // fillUnusedTextBox
            // 
            resources.ApplyResources(this.fillUnusedTextBox, "fillUnusedTextBox");
            this.fillUnusedTextBox.Name = "fillUnusedTextBox";
            this.fillUnusedTextBox.Properties.MaxLength = 1;
            // 
            // fillUnusedCheckEdit
            // 
            resources.ApplyResources(this.fillUnusedCheckEdit, "fillUnusedCheckEdit");
            this.fillUnusedCheckEdit.Name = "fillUnusedCheckEdit";
            this.fillUnusedCheckEdit.Properties.Caption = resources.GetString("fillUnusedCheckEdit.Properties.Caption");
            this.fillUnusedCheckEdit.CheckedChanged += new System.EventHandler(this.fillUnusedCheckEdit_CheckedChanged);
            // 
            // suffixTextBox
            // 
            resources.ApplyResources(this.suffixTextBox, "suffixTextBox");
            this.suffixTextBox.Name = "suffixTextBox";
            // 
            // suffixCheckBox
            // 
            resources.ApplyResources(this.suffixCheckBox, "suffixCheckBox");
            this.suffixCheckBox.Name = "suffixCheckBox";
            this.suffixCheckBox.Properties.Caption = resources.GetString("suffixCheckBox.Properties.Caption");
            this.suffixCheckBox.CheckedChanged += new System.EventHandler(this.suffixCheckBox_CheckedChanged);
            // 
            // prefixTextBox
            // 
            resources.ApplyResources(this.prefixTextBox, "prefixTextBox");
            this.prefixTextBox.Name = "prefixTextBox";
            // 
            // prefixCheckEdit
            // 
            resources.ApplyResources(this.prefixCheckEdit, "prefixCheckEdit");
            this.prefixCheckEdit.Name = "prefixCheckEdit";
            this.prefixCheckEdit.Properties.Caption = resources.GetString("prefixCheckEdit.Properties.Caption");
            this.prefixCheckEdit.CheckedChanged += new System.EventHandler(this.prefixCheckEdit_CheckedChanged);
            // 
            // textPosRadioGroup
            // 
            resources.ApplyResources(this.textPosRadioGroup, "textPosRadioGroup");
            this.textPosRadioGroup.Name = "textPosRadioGroup";
            this.textPosRadioGroup.Properties.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("textPosRadioGroup.Properties.Appearance.BackColor")));
            this.textPosRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.textPosRadioGroup.Properties.Columns = 2;
            this.textPosRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("textPosRadioGroup.Properties.Items"), resources.GetString("textPosRadioGroup.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("textPosRadioGroup.Properties.Items2"), resources.GetString("textPosRadioGroup.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("textPosRadioGroup.Properties.Items4"), resources.GetString("textPosRadioGroup.Properties.Items5")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("textPosRadioGroup.Properties.Items6"), resources.GetString("textPosRadioGroup.Properties.Items7"))});
            this.textPosRadioGroup.SelectedIndexChanged += new System.EventHandler(this.textPosRadioGroup_SelectedIndexChanged);
            // 
            // collapseButton
            // 
            resources.ApplyResources(this.collapseButton, "collapseButton");
            this.collapseButton.Name = "collapseButton";
            this.collapseButton.Click += new System.EventHandler(this.collapseButton_Click);
            // 
            // groupControl4
            // 
            resources.ApplyResources(this.groupControl4, "groupControl4");
            this.groupControl4.Controls.Add(this.previewPictureEdit);
            this.groupControl4.Name = "groupControl4";
            // 
            // previewPictureEdit
            // 
            resources.ApplyResources(this.previewPictureEdit, "previewPictureEdit");
            this.previewPictureEdit.Name = "previewPictureEdit";
            this.previewPictureEdit.Paint += new System.Windows.Forms.PaintEventHandler(this.previewPictureEdit_Paint);
            // 
            // printPropertiesButton
            // 
            resources.ApplyResources(this.printPropertiesButton, "printPropertiesButton");
            this.printPropertiesButton.Name = "printPropertiesButton";
            this.printPropertiesButton.Click += new System.EventHandler(this.printPropertiesButton_Click);
            // 
            // groupControl2
            // 
            this.groupControl2.Controls.Add(this.textPosRadioGroup);
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Name = "groupControl2";
            // 
            // PrinterSelectForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl2);
            this.Controls.Add(this.printPropertiesButton);
            this.Controls.Add(this.fontGroupControl);
            this.Controls.Add(this.groupControl4);
            this.Controls.Add(this.formattingGroupControl);
            this.Controls.Add(this.collapseButton);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.printersComboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrinterSelectForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.PrinterSelectForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.printersComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.printOptionRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fontGroupControl)).EndInit();
            this.fontGroupControl.ResumeLayout(false);
            this.fontGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fontSizeSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.colorEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fontEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.formattingGroupControl)).EndInit();
            this.formattingGroupControl.ResumeLayout(false);
            this.formattingGroupControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.maxCharsSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fillUnusedTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fillUnusedCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.suffixTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.suffixCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.prefixTextBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.prefixCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textPosRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.previewPictureEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.ComboBoxEdit printersComboBox;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.GroupControl fontGroupControl;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.SpinEdit fontSizeSpinEdit;
        private DevExpress.XtraEditors.ColorEdit colorEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.FontEdit fontEdit1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.GroupControl formattingGroupControl;
        private DevExpress.XtraEditors.SpinEdit maxCharsSpinEdit;
        private DevExpress.XtraEditors.TextEdit fillUnusedTextBox;
        private DevExpress.XtraEditors.CheckEdit fillUnusedCheckEdit;
        private DevExpress.XtraEditors.TextEdit suffixTextBox;
        private DevExpress.XtraEditors.CheckEdit suffixCheckBox;
        private DevExpress.XtraEditors.TextEdit prefixTextBox;
        private DevExpress.XtraEditors.CheckEdit prefixCheckEdit;
        private DevExpress.XtraEditors.RadioGroup textPosRadioGroup;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.CheckButton strikethruCheckButton;
        private DevExpress.XtraEditors.CheckButton underlineCheckButton;
        private DevExpress.XtraEditors.CheckButton italicCheckButton;
        private DevExpress.XtraEditors.CheckButton boldCheckButton;
        private DevExpress.XtraEditors.SimpleButton collapseButton;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.PictureEdit previewPictureEdit;
        private DevExpress.XtraEditors.SimpleButton printPropertiesButton;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraEditors.RadioGroup printOptionRadioGroup;
        private DevExpress.XtraEditors.GroupControl groupControl2;

}
}
