namespace ELBETO.AsureID.CardDesign.Control {
    partial class DataPrefixSuffixControl {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DataPrefixSuffixControl));
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.fillTrailingSpaceTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.fillUnusedTrailingCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.forcedCaseComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.forceCaseCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.fillUnusedSpaceTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.suffixTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.prefixTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.usePrefixCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.useSuffixCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.fillUnusedSpaceCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fillTrailingSpaceTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fillUnusedTrailingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.forcedCaseComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.forceCaseCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fillUnusedSpaceTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.suffixTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.prefixTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usePrefixCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.useSuffixCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fillUnusedSpaceCheckEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Controls.Add(this.fillTrailingSpaceTextEdit);
            this.groupControl1.Controls.Add(this.fillUnusedTrailingCheckEdit);
            this.groupControl1.Controls.Add(this.forcedCaseComboBox);
            this.groupControl1.Controls.Add(this.forceCaseCheckEdit);
            this.groupControl1.Controls.Add(this.fillUnusedSpaceTextEdit);
            this.groupControl1.Controls.Add(this.suffixTextEdit);
            this.groupControl1.Controls.Add(this.prefixTextEdit);
            this.groupControl1.Controls.Add(this.usePrefixCheckEdit);
            this.groupControl1.Controls.Add(this.useSuffixCheckEdit);
            this.groupControl1.Controls.Add(this.fillUnusedSpaceCheckEdit);
            this.groupControl1.Name = "groupControl1";
            // 
            // fillTrailingSpaceTextEdit
            // 
            resources.ApplyResources(this.fillTrailingSpaceTextEdit, "fillTrailingSpaceTextEdit");
            this.fillTrailingSpaceTextEdit.Name = "fillTrailingSpaceTextEdit";
            this.fillTrailingSpaceTextEdit.Properties.AccessibleDescription = resources.GetString("fillTrailingSpaceTextEdit.Properties.AccessibleDescription");
            this.fillTrailingSpaceTextEdit.Properties.AccessibleName = resources.GetString("fillTrailingSpaceTextEdit.Properties.AccessibleName");
            this.fillTrailingSpaceTextEdit.Properties.AutoHeight = ((bool)(resources.GetObject("fillTrailingSpaceTextEdit.Properties.AutoHeight")));
            this.fillTrailingSpaceTextEdit.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("fillTrailingSpaceTextEdit.Properties.Mask.AutoComplete")));
            this.fillTrailingSpaceTextEdit.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("fillTrailingSpaceTextEdit.Properties.Mask.BeepOnError")));
            this.fillTrailingSpaceTextEdit.Properties.Mask.EditMask = resources.GetString("fillTrailingSpaceTextEdit.Properties.Mask.EditMask");
            this.fillTrailingSpaceTextEdit.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("fillTrailingSpaceTextEdit.Properties.Mask.IgnoreMaskBlank")));
            this.fillTrailingSpaceTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("fillTrailingSpaceTextEdit.Properties.Mask.MaskType")));
            this.fillTrailingSpaceTextEdit.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("fillTrailingSpaceTextEdit.Properties.Mask.PlaceHolder")));
            this.fillTrailingSpaceTextEdit.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("fillTrailingSpaceTextEdit.Properties.Mask.SaveLiteral")));
            this.fillTrailingSpaceTextEdit.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("fillTrailingSpaceTextEdit.Properties.Mask.ShowPlaceHolders")));
            this.fillTrailingSpaceTextEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("fillTrailingSpaceTextEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            this.fillTrailingSpaceTextEdit.Properties.MaxLength = 1;
            this.fillTrailingSpaceTextEdit.Properties.NullValuePrompt = resources.GetString("fillTrailingSpaceTextEdit.Properties.NullValuePrompt");
            this.fillTrailingSpaceTextEdit.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("fillTrailingSpaceTextEdit.Properties.NullValuePromptShowForEmptyValue")));
            this.fillTrailingSpaceTextEdit.Click += new System.EventHandler(this.fillTrailingSpaceTextEdit_Click);
            // 
            // fillUnusedTrailingCheckEdit
            // 
            resources.ApplyResources(this.fillUnusedTrailingCheckEdit, "fillUnusedTrailingCheckEdit");
            this.fillUnusedTrailingCheckEdit.Name = "fillUnusedTrailingCheckEdit";
            this.fillUnusedTrailingCheckEdit.Properties.AccessibleDescription = resources.GetString("fillUnusedTrailingCheckEdit.Properties.AccessibleDescription");
            this.fillUnusedTrailingCheckEdit.Properties.AccessibleName = resources.GetString("fillUnusedTrailingCheckEdit.Properties.AccessibleName");
            this.fillUnusedTrailingCheckEdit.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("fillUnusedTrailingCheckEdit.Properties.Appearance.GradientMode")));
            this.fillUnusedTrailingCheckEdit.Properties.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("fillUnusedTrailingCheckEdit.Properties.Appearance.Image")));
            this.fillUnusedTrailingCheckEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.fillUnusedTrailingCheckEdit.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.fillUnusedTrailingCheckEdit.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.fillUnusedTrailingCheckEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.fillUnusedTrailingCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("fillUnusedTrailingCheckEdit.Properties.AutoHeight")));
            this.fillUnusedTrailingCheckEdit.Properties.Caption = resources.GetString("fillUnusedTrailingCheckEdit.Properties.Caption");
            this.fillUnusedTrailingCheckEdit.Properties.DisplayValueChecked = resources.GetString("fillUnusedTrailingCheckEdit.Properties.DisplayValueChecked");
            this.fillUnusedTrailingCheckEdit.Properties.DisplayValueGrayed = resources.GetString("fillUnusedTrailingCheckEdit.Properties.DisplayValueGrayed");
            this.fillUnusedTrailingCheckEdit.Properties.DisplayValueUnchecked = resources.GetString("fillUnusedTrailingCheckEdit.Properties.DisplayValueUnchecked");
            this.fillUnusedTrailingCheckEdit.CheckedChanged += new System.EventHandler(this.fillUnusedTrailingCheckEdit_CheckedChanged);
            // 
            // forcedCaseComboBox
            // 
            resources.ApplyResources(this.forcedCaseComboBox, "forcedCaseComboBox");
            this.forcedCaseComboBox.Name = "forcedCaseComboBox";
            this.forcedCaseComboBox.Properties.AccessibleDescription = resources.GetString("forcedCaseComboBox.Properties.AccessibleDescription");
            this.forcedCaseComboBox.Properties.AccessibleName = resources.GetString("forcedCaseComboBox.Properties.AccessibleName");
            this.forcedCaseComboBox.Properties.AutoHeight = ((bool)(resources.GetObject("forcedCaseComboBox.Properties.AutoHeight")));
            this.forcedCaseComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("forcedCaseComboBox.Properties.Buttons"))))});
            this.forcedCaseComboBox.Properties.Items.AddRange(new object[] {
            resources.GetString("forcedCaseComboBox.Properties.Items"),
            resources.GetString("forcedCaseComboBox.Properties.Items1")});
            this.forcedCaseComboBox.Properties.NullValuePrompt = resources.GetString("forcedCaseComboBox.Properties.NullValuePrompt");
            this.forcedCaseComboBox.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("forcedCaseComboBox.Properties.NullValuePromptShowForEmptyValue")));
            this.forcedCaseComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // forceCaseCheckEdit
            // 
            resources.ApplyResources(this.forceCaseCheckEdit, "forceCaseCheckEdit");
            this.forceCaseCheckEdit.Name = "forceCaseCheckEdit";
            this.forceCaseCheckEdit.Properties.AccessibleDescription = resources.GetString("forceCaseCheckEdit.Properties.AccessibleDescription");
            this.forceCaseCheckEdit.Properties.AccessibleName = resources.GetString("forceCaseCheckEdit.Properties.AccessibleName");
            this.forceCaseCheckEdit.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("forceCaseCheckEdit.Properties.Appearance.GradientMode")));
            this.forceCaseCheckEdit.Properties.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("forceCaseCheckEdit.Properties.Appearance.Image")));
            this.forceCaseCheckEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.forceCaseCheckEdit.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.forceCaseCheckEdit.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.forceCaseCheckEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.forceCaseCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("forceCaseCheckEdit.Properties.AutoHeight")));
            this.forceCaseCheckEdit.Properties.Caption = resources.GetString("forceCaseCheckEdit.Properties.Caption");
            this.forceCaseCheckEdit.Properties.DisplayValueChecked = resources.GetString("forceCaseCheckEdit.Properties.DisplayValueChecked");
            this.forceCaseCheckEdit.Properties.DisplayValueGrayed = resources.GetString("forceCaseCheckEdit.Properties.DisplayValueGrayed");
            this.forceCaseCheckEdit.Properties.DisplayValueUnchecked = resources.GetString("forceCaseCheckEdit.Properties.DisplayValueUnchecked");
            this.forceCaseCheckEdit.CheckedChanged += new System.EventHandler(this.forceCaseCheckEdit_CheckedChanged);
            // 
            // fillUnusedSpaceTextEdit
            // 
            resources.ApplyResources(this.fillUnusedSpaceTextEdit, "fillUnusedSpaceTextEdit");
            this.fillUnusedSpaceTextEdit.Name = "fillUnusedSpaceTextEdit";
            this.fillUnusedSpaceTextEdit.Properties.AccessibleDescription = resources.GetString("fillUnusedSpaceTextEdit.Properties.AccessibleDescription");
            this.fillUnusedSpaceTextEdit.Properties.AccessibleName = resources.GetString("fillUnusedSpaceTextEdit.Properties.AccessibleName");
            this.fillUnusedSpaceTextEdit.Properties.AutoHeight = ((bool)(resources.GetObject("fillUnusedSpaceTextEdit.Properties.AutoHeight")));
            this.fillUnusedSpaceTextEdit.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("fillUnusedSpaceTextEdit.Properties.Mask.AutoComplete")));
            this.fillUnusedSpaceTextEdit.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("fillUnusedSpaceTextEdit.Properties.Mask.BeepOnError")));
            this.fillUnusedSpaceTextEdit.Properties.Mask.EditMask = resources.GetString("fillUnusedSpaceTextEdit.Properties.Mask.EditMask");
            this.fillUnusedSpaceTextEdit.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("fillUnusedSpaceTextEdit.Properties.Mask.IgnoreMaskBlank")));
            this.fillUnusedSpaceTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("fillUnusedSpaceTextEdit.Properties.Mask.MaskType")));
            this.fillUnusedSpaceTextEdit.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("fillUnusedSpaceTextEdit.Properties.Mask.PlaceHolder")));
            this.fillUnusedSpaceTextEdit.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("fillUnusedSpaceTextEdit.Properties.Mask.SaveLiteral")));
            this.fillUnusedSpaceTextEdit.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("fillUnusedSpaceTextEdit.Properties.Mask.ShowPlaceHolders")));
            this.fillUnusedSpaceTextEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("fillUnusedSpaceTextEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            this.fillUnusedSpaceTextEdit.Properties.MaxLength = 1;
            this.fillUnusedSpaceTextEdit.Properties.NullValuePrompt = resources.GetString("fillUnusedSpaceTextEdit.Properties.NullValuePrompt");
            this.fillUnusedSpaceTextEdit.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("fillUnusedSpaceTextEdit.Properties.NullValuePromptShowForEmptyValue")));
            this.fillUnusedSpaceTextEdit.Click += new System.EventHandler(this.fillUnusedSpaceTextEdit_Click);
            // 
            // suffixTextEdit
            // 
            resources.ApplyResources(this.suffixTextEdit, "suffixTextEdit");
            this.suffixTextEdit.Name = "suffixTextEdit";
            this.suffixTextEdit.Properties.AccessibleDescription = resources.GetString("suffixTextEdit.Properties.AccessibleDescription");
            this.suffixTextEdit.Properties.AccessibleName = resources.GetString("suffixTextEdit.Properties.AccessibleName");
            this.suffixTextEdit.Properties.AutoHeight = ((bool)(resources.GetObject("suffixTextEdit.Properties.AutoHeight")));
            this.suffixTextEdit.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("suffixTextEdit.Properties.Mask.AutoComplete")));
            this.suffixTextEdit.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("suffixTextEdit.Properties.Mask.BeepOnError")));
            this.suffixTextEdit.Properties.Mask.EditMask = resources.GetString("suffixTextEdit.Properties.Mask.EditMask");
            this.suffixTextEdit.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("suffixTextEdit.Properties.Mask.IgnoreMaskBlank")));
            this.suffixTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("suffixTextEdit.Properties.Mask.MaskType")));
            this.suffixTextEdit.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("suffixTextEdit.Properties.Mask.PlaceHolder")));
            this.suffixTextEdit.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("suffixTextEdit.Properties.Mask.SaveLiteral")));
            this.suffixTextEdit.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("suffixTextEdit.Properties.Mask.ShowPlaceHolders")));
            this.suffixTextEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("suffixTextEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            this.suffixTextEdit.Properties.NullValuePrompt = resources.GetString("suffixTextEdit.Properties.NullValuePrompt");
            this.suffixTextEdit.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("suffixTextEdit.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // prefixTextEdit
            // 
            resources.ApplyResources(this.prefixTextEdit, "prefixTextEdit");
            this.prefixTextEdit.Name = "prefixTextEdit";
            this.prefixTextEdit.Properties.AccessibleDescription = resources.GetString("prefixTextEdit.Properties.AccessibleDescription");
            this.prefixTextEdit.Properties.AccessibleName = resources.GetString("prefixTextEdit.Properties.AccessibleName");
            this.prefixTextEdit.Properties.AutoHeight = ((bool)(resources.GetObject("prefixTextEdit.Properties.AutoHeight")));
            this.prefixTextEdit.Properties.Mask.AutoComplete = ((DevExpress.XtraEditors.Mask.AutoCompleteType)(resources.GetObject("prefixTextEdit.Properties.Mask.AutoComplete")));
            this.prefixTextEdit.Properties.Mask.BeepOnError = ((bool)(resources.GetObject("prefixTextEdit.Properties.Mask.BeepOnError")));
            this.prefixTextEdit.Properties.Mask.EditMask = resources.GetString("prefixTextEdit.Properties.Mask.EditMask");
            this.prefixTextEdit.Properties.Mask.IgnoreMaskBlank = ((bool)(resources.GetObject("prefixTextEdit.Properties.Mask.IgnoreMaskBlank")));
            this.prefixTextEdit.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("prefixTextEdit.Properties.Mask.MaskType")));
            this.prefixTextEdit.Properties.Mask.PlaceHolder = ((char)(resources.GetObject("prefixTextEdit.Properties.Mask.PlaceHolder")));
            this.prefixTextEdit.Properties.Mask.SaveLiteral = ((bool)(resources.GetObject("prefixTextEdit.Properties.Mask.SaveLiteral")));
            this.prefixTextEdit.Properties.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("prefixTextEdit.Properties.Mask.ShowPlaceHolders")));
            this.prefixTextEdit.Properties.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("prefixTextEdit.Properties.Mask.UseMaskAsDisplayFormat")));
            this.prefixTextEdit.Properties.NullValuePrompt = resources.GetString("prefixTextEdit.Properties.NullValuePrompt");
            this.prefixTextEdit.Properties.NullValuePromptShowForEmptyValue = ((bool)(resources.GetObject("prefixTextEdit.Properties.NullValuePromptShowForEmptyValue")));
            // 
            // usePrefixCheckEdit
            // 
            resources.ApplyResources(this.usePrefixCheckEdit, "usePrefixCheckEdit");
            this.usePrefixCheckEdit.Name = "usePrefixCheckEdit";
            this.usePrefixCheckEdit.Properties.AccessibleDescription = resources.GetString("usePrefixCheckEdit.Properties.AccessibleDescription");
            this.usePrefixCheckEdit.Properties.AccessibleName = resources.GetString("usePrefixCheckEdit.Properties.AccessibleName");
            this.usePrefixCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("usePrefixCheckEdit.Properties.AutoHeight")));
            this.usePrefixCheckEdit.Properties.Caption = resources.GetString("usePrefixCheckEdit.Properties.Caption");
            this.usePrefixCheckEdit.Properties.DisplayValueChecked = resources.GetString("usePrefixCheckEdit.Properties.DisplayValueChecked");
            this.usePrefixCheckEdit.Properties.DisplayValueGrayed = resources.GetString("usePrefixCheckEdit.Properties.DisplayValueGrayed");
            this.usePrefixCheckEdit.Properties.DisplayValueUnchecked = resources.GetString("usePrefixCheckEdit.Properties.DisplayValueUnchecked");
            this.usePrefixCheckEdit.CheckedChanged += new System.EventHandler(this.usePrefixCheckEdit_CheckedChanged);
            // 
            // useSuffixCheckEdit
            // 
            resources.ApplyResources(this.useSuffixCheckEdit, "useSuffixCheckEdit");
            this.useSuffixCheckEdit.Name = "useSuffixCheckEdit";
            this.useSuffixCheckEdit.Properties.AccessibleDescription = resources.GetString("useSuffixCheckEdit.Properties.AccessibleDescription");
            this.useSuffixCheckEdit.Properties.AccessibleName = resources.GetString("useSuffixCheckEdit.Properties.AccessibleName");
            this.useSuffixCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("useSuffixCheckEdit.Properties.AutoHeight")));
            this.useSuffixCheckEdit.Properties.Caption = resources.GetString("useSuffixCheckEdit.Properties.Caption");
            this.useSuffixCheckEdit.Properties.DisplayValueChecked = resources.GetString("useSuffixCheckEdit.Properties.DisplayValueChecked");
            this.useSuffixCheckEdit.Properties.DisplayValueGrayed = resources.GetString("useSuffixCheckEdit.Properties.DisplayValueGrayed");
            this.useSuffixCheckEdit.Properties.DisplayValueUnchecked = resources.GetString("useSuffixCheckEdit.Properties.DisplayValueUnchecked");
            this.useSuffixCheckEdit.CheckedChanged += new System.EventHandler(this.useSuffixCheckEdit_CheckedChanged);
            // 
            // fillUnusedSpaceCheckEdit
            // 
            resources.ApplyResources(this.fillUnusedSpaceCheckEdit, "fillUnusedSpaceCheckEdit");
            this.fillUnusedSpaceCheckEdit.Name = "fillUnusedSpaceCheckEdit";
            this.fillUnusedSpaceCheckEdit.Properties.AccessibleDescription = resources.GetString("fillUnusedSpaceCheckEdit.Properties.AccessibleDescription");
            this.fillUnusedSpaceCheckEdit.Properties.AccessibleName = resources.GetString("fillUnusedSpaceCheckEdit.Properties.AccessibleName");
            this.fillUnusedSpaceCheckEdit.Properties.Appearance.GradientMode = ((System.Drawing.Drawing2D.LinearGradientMode)(resources.GetObject("fillUnusedSpaceCheckEdit.Properties.Appearance.GradientMode")));
            this.fillUnusedSpaceCheckEdit.Properties.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("fillUnusedSpaceCheckEdit.Properties.Appearance.Image")));
            this.fillUnusedSpaceCheckEdit.Properties.Appearance.Options.UseTextOptions = true;
            this.fillUnusedSpaceCheckEdit.Properties.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.fillUnusedSpaceCheckEdit.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.fillUnusedSpaceCheckEdit.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.fillUnusedSpaceCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("fillUnusedSpaceCheckEdit.Properties.AutoHeight")));
            this.fillUnusedSpaceCheckEdit.Properties.Caption = resources.GetString("fillUnusedSpaceCheckEdit.Properties.Caption");
            this.fillUnusedSpaceCheckEdit.Properties.DisplayValueChecked = resources.GetString("fillUnusedSpaceCheckEdit.Properties.DisplayValueChecked");
            this.fillUnusedSpaceCheckEdit.Properties.DisplayValueGrayed = resources.GetString("fillUnusedSpaceCheckEdit.Properties.DisplayValueGrayed");
            this.fillUnusedSpaceCheckEdit.Properties.DisplayValueUnchecked = resources.GetString("fillUnusedSpaceCheckEdit.Properties.DisplayValueUnchecked");
            this.fillUnusedSpaceCheckEdit.CheckedChanged += new System.EventHandler(this.fillUnusedSpaceCheckEdit_CheckedChanged);
            // 
            // DataPrefixSuffixControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "DataPrefixSuffixControl";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fillTrailingSpaceTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fillUnusedTrailingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.forcedCaseComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.forceCaseCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fillUnusedSpaceTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.suffixTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.prefixTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usePrefixCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.useSuffixCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fillUnusedSpaceCheckEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit usePrefixCheckEdit;
        private DevExpress.XtraEditors.CheckEdit useSuffixCheckEdit;
        private DevExpress.XtraEditors.CheckEdit fillUnusedSpaceCheckEdit;
        private DevExpress.XtraEditors.TextEdit prefixTextEdit;
        private DevExpress.XtraEditors.TextEdit suffixTextEdit;
        private DevExpress.XtraEditors.TextEdit fillUnusedSpaceTextEdit;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.ComboBoxEdit forcedCaseComboBox;
        private DevExpress.XtraEditors.CheckEdit forceCaseCheckEdit;
        private DevExpress.XtraEditors.CheckEdit fillUnusedTrailingCheckEdit;
        private DevExpress.XtraEditors.TextEdit fillTrailingSpaceTextEdit;
    }
}
