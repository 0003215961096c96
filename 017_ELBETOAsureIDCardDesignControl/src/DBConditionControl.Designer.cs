namespace ELBETO.AsureID.CardDesign.Control
{
    partial class DBConditionControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DBConditionControl));
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.operatorGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.operatorSelectComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.field2GroupControl = new DevExpress.XtraEditors.GroupControl();
            this.field2RadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.field2TextEdit = new DevExpress.XtraEditors.TextEdit();
            this.field2SelectComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.listSelectComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.field1GroupControl = new DevExpress.XtraEditors.GroupControl();
            this.fieldSelectComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.visibilityGroupControl = new DevExpress.XtraEditors.GroupControl();
            this.visibilityRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            ((System.ComponentModel.ISupportInitialize)(this.operatorGroupControl)).BeginInit();
            this.operatorGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.operatorSelectComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.field2GroupControl)).BeginInit();
            this.field2GroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.field2RadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.field2TextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.field2SelectComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listSelectComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.field1GroupControl)).BeginInit();
            this.field1GroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fieldSelectComboBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visibilityGroupControl)).BeginInit();
            this.visibilityGroupControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.visibilityRadioGroup.Properties)).BeginInit();
            this.SuspendLayout();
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
            // 
            // operatorGroupControl
            // 
            resources.ApplyResources(this.operatorGroupControl, "operatorGroupControl");
            this.operatorGroupControl.Controls.Add(this.operatorSelectComboBox);
            this.operatorGroupControl.Name = "operatorGroupControl";
            // 
            // operatorSelectComboBox
            // 
            resources.ApplyResources(this.operatorSelectComboBox, "operatorSelectComboBox");
            this.operatorSelectComboBox.Name = "operatorSelectComboBox";
            this.operatorSelectComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("operatorSelectComboBox.Properties.Buttons"))))});
            this.operatorSelectComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.operatorSelectComboBox.SelectedIndexChanged += new System.EventHandler(this.operatorSelectComboBox_SelectedIndexChanged);
            // 
            // field2GroupControl
            // 
            resources.ApplyResources(this.field2GroupControl, "field2GroupControl");
            this.field2GroupControl.Controls.Add(this.field2RadioGroup);
            this.field2GroupControl.Controls.Add(this.field2TextEdit);
            this.field2GroupControl.Controls.Add(this.field2SelectComboBox);
            this.field2GroupControl.Controls.Add(this.listSelectComboBox);
            this.field2GroupControl.Name = "field2GroupControl";
            // 
            // field2RadioGroup
            // 
            resources.ApplyResources(this.field2RadioGroup, "field2RadioGroup");
            this.field2RadioGroup.Name = "field2RadioGroup";
            this.field2RadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.field2RadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.field2RadioGroup.SelectedIndexChanged += new System.EventHandler(this.field2RadioGroup_SelectedIndexChanged);
            // 
            // field2TextEdit
            // 
            resources.ApplyResources(this.field2TextEdit, "field2TextEdit");
            this.field2TextEdit.Name = "field2TextEdit";
            // 
            // field2SelectComboBox
            // 
            resources.ApplyResources(this.field2SelectComboBox, "field2SelectComboBox");
            this.field2SelectComboBox.Name = "field2SelectComboBox";
            this.field2SelectComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("field2SelectComboBox.Properties.Buttons"))))});
            this.field2SelectComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            // 
            // listSelectComboBox
            // 
            resources.ApplyResources(this.listSelectComboBox, "listSelectComboBox");
            this.listSelectComboBox.Name = "listSelectComboBox";
            this.listSelectComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("listSelectComboBox.Properties.Buttons"))))});
            this.listSelectComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.listSelectComboBox.SelectedIndexChanged += new System.EventHandler(this.listSelectComboBox_SelectedIndexChanged);
            // 
            // field1GroupControl
            // 
            resources.ApplyResources(this.field1GroupControl, "field1GroupControl");
            this.field1GroupControl.Controls.Add(this.fieldSelectComboBox);
            this.field1GroupControl.Name = "field1GroupControl";
            // 
            // fieldSelectComboBox
            // 
            resources.ApplyResources(this.fieldSelectComboBox, "fieldSelectComboBox");
            this.fieldSelectComboBox.Name = "fieldSelectComboBox";
            this.fieldSelectComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("fieldSelectComboBox.Properties.Buttons"))))});
            this.fieldSelectComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.fieldSelectComboBox.SelectedIndexChanged += new System.EventHandler(this.fieldSelectComboBox_SelectedIndexChanged);
            // 
            // visibilityGroupControl
            // 
            resources.ApplyResources(this.visibilityGroupControl, "visibilityGroupControl");
            this.visibilityGroupControl.Controls.Add(this.visibilityRadioGroup);
            this.visibilityGroupControl.Name = "visibilityGroupControl";
            // 
            // visibilityRadioGroup
            // 
            resources.ApplyResources(this.visibilityRadioGroup, "visibilityRadioGroup");
            this.visibilityRadioGroup.Name = "visibilityRadioGroup";
            this.visibilityRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.visibilityRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.visibilityRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.visibilityRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("visibilityRadioGroup.Properties.Items"), resources.GetString("visibilityRadioGroup.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("visibilityRadioGroup.Properties.Items2"), resources.GetString("visibilityRadioGroup.Properties.Items3"))});
            // 
            // DBConditionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.operatorGroupControl);
            this.Controls.Add(this.field2GroupControl);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.field1GroupControl);
            this.Controls.Add(this.visibilityGroupControl);
            this.Name = "DBConditionControl";
            this.Load += new System.EventHandler(this.DBConditionControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.operatorGroupControl)).EndInit();
            this.operatorGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.operatorSelectComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.field2GroupControl)).EndInit();
            this.field2GroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.field2RadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.field2TextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.field2SelectComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listSelectComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.field1GroupControl)).EndInit();
            this.field1GroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fieldSelectComboBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visibilityGroupControl)).EndInit();
            this.visibilityGroupControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.visibilityRadioGroup.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl visibilityGroupControl;
        private DevExpress.XtraEditors.GroupControl field1GroupControl;
        private DevExpress.XtraEditors.RadioGroup visibilityRadioGroup;
        private DevExpress.XtraEditors.ComboBoxEdit operatorSelectComboBox;
        private DevExpress.XtraEditors.ComboBoxEdit fieldSelectComboBox;
        private DevExpress.XtraEditors.TextEdit field2TextEdit;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.GroupControl field2GroupControl;
        private DevExpress.XtraEditors.ComboBoxEdit field2SelectComboBox;
        private DevExpress.XtraEditors.GroupControl operatorGroupControl;
        private DevExpress.XtraEditors.RadioGroup field2RadioGroup;
        private DevExpress.XtraEditors.ComboBoxEdit listSelectComboBox;
    }
}
