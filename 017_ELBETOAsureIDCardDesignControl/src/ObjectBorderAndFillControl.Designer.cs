namespace ELBETO.AsureID.CardDesign.Control
{
    partial class ObjectBorderAndFillControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ObjectBorderAndFillControl));
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.fillColorDropdown = new ELBETO.AsureID.CardDesign.Control.ColorDropdownControl();
            this.borderColorDropdown = new ELBETO.AsureID.CardDesign.Control.ColorDropdownControl();
            this.borderWidthSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.borderWidthLabel = new DevExpress.XtraEditors.LabelControl();
            this.fillColorLabel = new DevExpress.XtraEditors.LabelControl();
            this.borderColorLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.borderWidthSpinEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.fillColorDropdown);
            this.groupControl1.Controls.Add(this.borderColorDropdown);
            this.groupControl1.Controls.Add(this.borderWidthSpinEdit);
            this.groupControl1.Controls.Add(this.borderWidthLabel);
            this.groupControl1.Controls.Add(this.fillColorLabel);
            this.groupControl1.Controls.Add(this.borderColorLabel);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.Name = "groupControl1";
            // 
            // fillColorDropdown
            // 
            resources.ApplyResources(this.fillColorDropdown, "fillColorDropdown");
            this.fillColorDropdown.Name = "fillColorDropdown";
            this.fillColorDropdown.SelectedColor = System.Drawing.Color.Empty;
            // 
            // borderColorDropdown
            // 
            resources.ApplyResources(this.borderColorDropdown, "borderColorDropdown");
            this.borderColorDropdown.Name = "borderColorDropdown";
            this.borderColorDropdown.SelectedColor = System.Drawing.Color.Empty;
            // 
            // borderWidthSpinEdit
            // 
            resources.ApplyResources(this.borderWidthSpinEdit, "borderWidthSpinEdit");
            this.borderWidthSpinEdit.Name = "borderWidthSpinEdit";
            this.borderWidthSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.borderWidthSpinEdit.Properties.IsFloatValue = false;
            this.borderWidthSpinEdit.Properties.Mask.EditMask = resources.GetString("borderWidthSpinEdit.Properties.Mask.EditMask");
            this.borderWidthSpinEdit.Properties.MaxLength = 2;
            this.borderWidthSpinEdit.Properties.MaxValue = new decimal(new int[] {
            39,
            0,
            0,
            0});
            // 
            // borderWidthLabel
            // 
            this.borderWidthLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.borderWidthLabel.AutoEllipsis = true;
            resources.ApplyResources(this.borderWidthLabel, "borderWidthLabel");
            this.borderWidthLabel.Name = "borderWidthLabel";
            // 
            // fillColorLabel
            // 
            this.fillColorLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.fillColorLabel.AutoEllipsis = true;
            resources.ApplyResources(this.fillColorLabel, "fillColorLabel");
            this.fillColorLabel.Name = "fillColorLabel";
            // 
            // borderColorLabel
            // 
            this.borderColorLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.borderColorLabel.AutoEllipsis = true;
            resources.ApplyResources(this.borderColorLabel, "borderColorLabel");
            this.borderColorLabel.Name = "borderColorLabel";
            // 
            // ObjectBorderAndFillControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "ObjectBorderAndFillControl";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.borderWidthSpinEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl borderColorLabel;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl fillColorLabel;
        private DevExpress.XtraEditors.SpinEdit borderWidthSpinEdit;
        private DevExpress.XtraEditors.LabelControl borderWidthLabel;
        private ColorDropdownControl borderColorDropdown;
        private ColorDropdownControl fillColorDropdown;
    }
}
