namespace ELBETO.AsureID.CardDesign.Control
{
    partial class MagstripePropertiesControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MagstripePropertiesControl));
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.checkEdit1 = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl3 = new DevExpress.XtraEditors.GroupControl();
            this.radioGroup1 = new DevExpress.XtraEditors.RadioGroup();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.checkButton1 = new DevExpress.XtraEditors.CheckButton();
            this.checkButton2 = new DevExpress.XtraEditors.CheckButton();
            this.checkButton3 = new DevExpress.XtraEditors.CheckButton();
            this.track3TabPage = new DevExpress.XtraTab.XtraTabPage();
            this.track3FieldChooserControl = new ELBETO.AsureID.CardDesign.Control.FieldChooserControl();
            this.track2TabPage = new DevExpress.XtraTab.XtraTabPage();
            this.track2FieldChooserControl = new ELBETO.AsureID.CardDesign.Control.FieldChooserControl();
            this.track1TabPage = new DevExpress.XtraTab.XtraTabPage();
            this.track1FieldChooserControl = new ELBETO.AsureID.CardDesign.Control.FieldChooserControl();
            this.magstripeTabPage = new DevExpress.XtraTab.XtraTabPage();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.removeMagstripeCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.magstripeOnBottomCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.fillUnusedSpaceWithZerosCheckBox = new DevExpress.XtraEditors.CheckEdit();
            this.groupControl2 = new DevExpress.XtraEditors.GroupControl();
            this.isoTypeRadioGroup = new DevExpress.XtraEditors.RadioGroup();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).BeginInit();
            this.groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            this.track3TabPage.SuspendLayout();
            this.track2TabPage.SuspendLayout();
            this.track1TabPage.SuspendLayout();
            this.magstripeTabPage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.removeMagstripeCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.magstripeOnBottomCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fillUnusedSpaceWithZerosCheckBox.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).BeginInit();
            this.groupControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.isoTypeRadioGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleDescription = null;
            this.cancelButton.AccessibleName = null;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackgroundImage = null;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // okButton
            // 
            this.okButton.AccessibleDescription = null;
            this.okButton.AccessibleName = null;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.BackgroundImage = null;
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            // 
            // checkEdit1
            // 
            resources.ApplyResources(this.checkEdit1, "checkEdit1");
            this.checkEdit1.BackgroundImage = null;
            this.checkEdit1.Name = "checkEdit1";
            this.checkEdit1.Properties.AccessibleDescription = null;
            this.checkEdit1.Properties.AccessibleName = null;
            this.checkEdit1.Properties.AutoHeight = ((bool)(resources.GetObject("checkEdit1.Properties.AutoHeight")));
            this.checkEdit1.Properties.Caption = resources.GetString("checkEdit1.Properties.Caption");
            // 
            // groupControl3
            // 
            this.groupControl3.AccessibleDescription = null;
            this.groupControl3.AccessibleName = null;
            resources.ApplyResources(this.groupControl3, "groupControl3");
            this.groupControl3.Controls.Add(this.radioGroup1);
            this.groupControl3.Name = "groupControl3";
            // 
            // radioGroup1
            // 
            resources.ApplyResources(this.radioGroup1, "radioGroup1");
            this.radioGroup1.BackgroundImage = null;
            this.radioGroup1.EditValue = null;
            this.radioGroup1.Name = "radioGroup1";
            this.radioGroup1.Properties.AccessibleDescription = null;
            this.radioGroup1.Properties.AccessibleName = null;
            this.radioGroup1.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items"), resources.GetString("radioGroup1.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items2"), resources.GetString("radioGroup1.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("radioGroup1.Properties.Items4"), resources.GetString("radioGroup1.Properties.Items5"))});
            // 
            // groupControl4
            // 
            this.groupControl4.AccessibleDescription = null;
            this.groupControl4.AccessibleName = null;
            resources.ApplyResources(this.groupControl4, "groupControl4");
            this.groupControl4.Controls.Add(this.checkButton1);
            this.groupControl4.Controls.Add(this.checkButton2);
            this.groupControl4.Controls.Add(this.checkButton3);
            this.groupControl4.Name = "groupControl4";
            // 
            // checkButton1
            // 
            this.checkButton1.AccessibleDescription = null;
            this.checkButton1.AccessibleName = null;
            resources.ApplyResources(this.checkButton1, "checkButton1");
            this.checkButton1.Appearance.Options.UseTextOptions = true;
            this.checkButton1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.checkButton1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.checkButton1.BackgroundImage = null;
            this.checkButton1.Image = global::ELBETO.AsureID.CardDesign.Control.Properties.Resources.MagstripeNone;
            this.checkButton1.Name = "checkButton1";
            // 
            // checkButton2
            // 
            this.checkButton2.AccessibleDescription = null;
            this.checkButton2.AccessibleName = null;
            resources.ApplyResources(this.checkButton2, "checkButton2");
            this.checkButton2.Appearance.Options.UseTextOptions = true;
            this.checkButton2.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.checkButton2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.checkButton2.BackgroundImage = null;
            this.checkButton2.Image = global::ELBETO.AsureID.CardDesign.Control.Properties.Resources.MagstripeBottom;
            this.checkButton2.Name = "checkButton2";
            // 
            // checkButton3
            // 
            this.checkButton3.AccessibleDescription = null;
            this.checkButton3.AccessibleName = null;
            resources.ApplyResources(this.checkButton3, "checkButton3");
            this.checkButton3.Appearance.Options.UseTextOptions = true;
            this.checkButton3.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.checkButton3.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.checkButton3.BackgroundImage = null;
            this.checkButton3.Image = global::ELBETO.AsureID.CardDesign.Control.Properties.Resources.MagstripeTop;
            this.checkButton3.Name = "checkButton3";
            // 
            // track3TabPage
            // 
            this.track3TabPage.AccessibleDescription = null;
            this.track3TabPage.AccessibleName = null;
            resources.ApplyResources(this.track3TabPage, "track3TabPage");
            this.track3TabPage.BackgroundImage = null;
            this.track3TabPage.Controls.Add(this.track3FieldChooserControl);
            this.track3TabPage.Font = null;
            this.track3TabPage.Name = "track3TabPage";
            // 
            // track3FieldChooserControl
            // 
            this.track3FieldChooserControl.AccessibleDescription = null;
            this.track3FieldChooserControl.AccessibleName = null;
            resources.ApplyResources(this.track3FieldChooserControl, "track3FieldChooserControl");
            this.track3FieldChooserControl.BackgroundImage = null;
            this.track3FieldChooserControl.Name = "track3FieldChooserControl";
            // 
            // track2TabPage
            // 
            this.track2TabPage.AccessibleDescription = null;
            this.track2TabPage.AccessibleName = null;
            resources.ApplyResources(this.track2TabPage, "track2TabPage");
            this.track2TabPage.BackgroundImage = null;
            this.track2TabPage.Controls.Add(this.track2FieldChooserControl);
            this.track2TabPage.Font = null;
            this.track2TabPage.Name = "track2TabPage";
            // 
            // track2FieldChooserControl
            // 
            this.track2FieldChooserControl.AccessibleDescription = null;
            this.track2FieldChooserControl.AccessibleName = null;
            resources.ApplyResources(this.track2FieldChooserControl, "track2FieldChooserControl");
            this.track2FieldChooserControl.BackgroundImage = null;
            this.track2FieldChooserControl.Name = "track2FieldChooserControl";
            // 
            // track1TabPage
            // 
            this.track1TabPage.AccessibleDescription = null;
            this.track1TabPage.AccessibleName = null;
            resources.ApplyResources(this.track1TabPage, "track1TabPage");
            this.track1TabPage.BackgroundImage = null;
            this.track1TabPage.Controls.Add(this.track1FieldChooserControl);
            this.track1TabPage.Font = null;
            this.track1TabPage.Name = "track1TabPage";
            // 
            // track1FieldChooserControl
            // 
            this.track1FieldChooserControl.AccessibleDescription = null;
            this.track1FieldChooserControl.AccessibleName = null;
            resources.ApplyResources(this.track1FieldChooserControl, "track1FieldChooserControl");
            this.track1FieldChooserControl.BackgroundImage = null;
            this.track1FieldChooserControl.Name = "track1FieldChooserControl";
            // 
            // magstripeTabPage
            // 
            this.magstripeTabPage.AccessibleDescription = null;
            this.magstripeTabPage.AccessibleName = null;
            resources.ApplyResources(this.magstripeTabPage, "magstripeTabPage");
            this.magstripeTabPage.BackgroundImage = null;
            this.magstripeTabPage.Controls.Add(this.groupControl1);
            this.magstripeTabPage.Controls.Add(this.groupControl2);
            this.magstripeTabPage.Font = null;
            this.magstripeTabPage.Name = "magstripeTabPage";
            // 
            // groupControl1
            // 
            this.groupControl1.AccessibleDescription = null;
            this.groupControl1.AccessibleName = null;
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Controls.Add(this.removeMagstripeCheckEdit);
            this.groupControl1.Controls.Add(this.magstripeOnBottomCheckEdit);
            this.groupControl1.Controls.Add(this.fillUnusedSpaceWithZerosCheckBox);
            this.groupControl1.Name = "groupControl1";
            // 
            // removeMagstripeCheckEdit
            // 
            resources.ApplyResources(this.removeMagstripeCheckEdit, "removeMagstripeCheckEdit");
            this.removeMagstripeCheckEdit.BackgroundImage = null;
            this.removeMagstripeCheckEdit.Name = "removeMagstripeCheckEdit";
            this.removeMagstripeCheckEdit.Properties.AccessibleDescription = null;
            this.removeMagstripeCheckEdit.Properties.AccessibleName = null;
            this.removeMagstripeCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("removeMagstripeCheckEdit.Properties.AutoHeight")));
            this.removeMagstripeCheckEdit.Properties.Caption = resources.GetString("removeMagstripeCheckEdit.Properties.Caption");
            // 
            // magstripeOnBottomCheckEdit
            // 
            resources.ApplyResources(this.magstripeOnBottomCheckEdit, "magstripeOnBottomCheckEdit");
            this.magstripeOnBottomCheckEdit.BackgroundImage = null;
            this.magstripeOnBottomCheckEdit.Name = "magstripeOnBottomCheckEdit";
            this.magstripeOnBottomCheckEdit.Properties.AccessibleDescription = null;
            this.magstripeOnBottomCheckEdit.Properties.AccessibleName = null;
            this.magstripeOnBottomCheckEdit.Properties.AutoHeight = ((bool)(resources.GetObject("magstripeOnBottomCheckEdit.Properties.AutoHeight")));
            this.magstripeOnBottomCheckEdit.Properties.Caption = resources.GetString("magstripeOnBottomCheckEdit.Properties.Caption");
            // 
            // fillUnusedSpaceWithZerosCheckBox
            // 
            resources.ApplyResources(this.fillUnusedSpaceWithZerosCheckBox, "fillUnusedSpaceWithZerosCheckBox");
            this.fillUnusedSpaceWithZerosCheckBox.BackgroundImage = null;
            this.fillUnusedSpaceWithZerosCheckBox.Name = "fillUnusedSpaceWithZerosCheckBox";
            this.fillUnusedSpaceWithZerosCheckBox.Properties.AccessibleDescription = null;
            this.fillUnusedSpaceWithZerosCheckBox.Properties.AccessibleName = null;
            this.fillUnusedSpaceWithZerosCheckBox.Properties.AutoHeight = ((bool)(resources.GetObject("fillUnusedSpaceWithZerosCheckBox.Properties.AutoHeight")));
            this.fillUnusedSpaceWithZerosCheckBox.Properties.Caption = resources.GetString("fillUnusedSpaceWithZerosCheckBox.Properties.Caption");
            // 
            // groupControl2
            // 
            this.groupControl2.AccessibleDescription = null;
            this.groupControl2.AccessibleName = null;
            resources.ApplyResources(this.groupControl2, "groupControl2");
            this.groupControl2.Controls.Add(this.isoTypeRadioGroup);
            this.groupControl2.Name = "groupControl2";
            // 
            // isoTypeRadioGroup
            // 
            resources.ApplyResources(this.isoTypeRadioGroup, "isoTypeRadioGroup");
            this.isoTypeRadioGroup.BackgroundImage = null;
            this.isoTypeRadioGroup.EditValue = null;
            this.isoTypeRadioGroup.Name = "isoTypeRadioGroup";
            this.isoTypeRadioGroup.Properties.AccessibleDescription = null;
            this.isoTypeRadioGroup.Properties.AccessibleName = null;
            this.isoTypeRadioGroup.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.isoTypeRadioGroup.Properties.Appearance.Options.UseBackColor = true;
            this.isoTypeRadioGroup.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.isoTypeRadioGroup.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("isoTypeRadioGroup.Properties.Items"), resources.GetString("isoTypeRadioGroup.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("isoTypeRadioGroup.Properties.Items2"), resources.GetString("isoTypeRadioGroup.Properties.Items3")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("isoTypeRadioGroup.Properties.Items4"), resources.GetString("isoTypeRadioGroup.Properties.Items5"))});
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.AccessibleDescription = null;
            this.xtraTabControl1.AccessibleName = null;
            resources.ApplyResources(this.xtraTabControl1, "xtraTabControl1");
            this.xtraTabControl1.BackgroundImage = null;
            this.xtraTabControl1.Font = null;
            this.xtraTabControl1.Images = null;
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.magstripeTabPage;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.magstripeTabPage,
            this.track1TabPage,
            this.track2TabPage,
            this.track3TabPage});
            // 
            // MagstripePropertiesControl
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.xtraTabControl1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.LookAndFeel.SkinName = "Money Twins";
            this.Name = "MagstripePropertiesControl";
            ((System.ComponentModel.ISupportInitialize)(this.checkEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl3)).EndInit();
            this.groupControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroup1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            this.track3TabPage.ResumeLayout(false);
            this.track2TabPage.ResumeLayout(false);
            this.track1TabPage.ResumeLayout(false);
            this.magstripeTabPage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.removeMagstripeCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.magstripeOnBottomCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fillUnusedSpaceWithZerosCheckBox.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl2)).EndInit();
            this.groupControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.isoTypeRadioGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.CheckEdit checkEdit1;
        private DevExpress.XtraEditors.GroupControl groupControl3;
        private DevExpress.XtraEditors.RadioGroup radioGroup1;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.CheckButton checkButton1;
        private DevExpress.XtraEditors.CheckButton checkButton2;
        private DevExpress.XtraEditors.CheckButton checkButton3;
        private DevExpress.XtraTab.XtraTabPage track3TabPage;
        private FieldChooserControl track3FieldChooserControl;
        private DevExpress.XtraTab.XtraTabPage track2TabPage;
        private FieldChooserControl track2FieldChooserControl;
        private DevExpress.XtraTab.XtraTabPage track1TabPage;
        private FieldChooserControl track1FieldChooserControl;
        private DevExpress.XtraTab.XtraTabPage magstripeTabPage;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.CheckEdit removeMagstripeCheckEdit;
        private DevExpress.XtraEditors.CheckEdit magstripeOnBottomCheckEdit;
        private DevExpress.XtraEditors.CheckEdit fillUnusedSpaceWithZerosCheckBox;
        private DevExpress.XtraEditors.GroupControl groupControl2;
        private DevExpress.XtraEditors.RadioGroup isoTypeRadioGroup;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
    }
}
