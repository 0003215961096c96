namespace ELBETO.AsureID.CardDesign.Control
{
    partial class RoundedCornerSizeControl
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
        private DevExpress.XtraEditors.SpinEdit heightSpinEdit;
        private DevExpress.XtraEditors.SpinEdit widthSpinEdit;
        private DevExpress.XtraEditors.LabelControl widthLabel;
        private DevExpress.XtraEditors.LabelControl heightLabel;
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoundedCornerSizeControl));
            this.heightSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.widthSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.widthLabel = new DevExpress.XtraEditors.LabelControl();
            this.heightLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.heightSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthSpinEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // heightSpinEdit
            // 
            resources.ApplyResources(this.heightSpinEdit, "heightSpinEdit");
            this.heightSpinEdit.Name = "heightSpinEdit";
            this.heightSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.heightSpinEdit.Properties.DisplayFormat.FormatString = "n2";
            this.heightSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.heightSpinEdit.Properties.EditFormat.FormatString = "n2";
            this.heightSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.heightSpinEdit.Properties.Increment = new decimal(new int[] {
            10,
            0,
            0,
            196608});
            this.heightSpinEdit.Properties.Mask.EditMask = resources.GetString("heightSpinEdit.Properties.Mask.EditMask");
            this.heightSpinEdit.Properties.MaxValue = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.heightSpinEdit.EditValueChanged += new System.EventHandler(this.heightSpinEdit_EditValueChanged);
            this.heightSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.SpinEdit_EditValueChanging);
            // 
            // widthSpinEdit
            // 
            resources.ApplyResources(this.widthSpinEdit, "widthSpinEdit");
            this.widthSpinEdit.Name = "widthSpinEdit";
            this.widthSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.widthSpinEdit.Properties.DisplayFormat.FormatString = "n2";
            this.widthSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.widthSpinEdit.Properties.EditFormat.FormatString = "n2";
            this.widthSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.widthSpinEdit.Properties.Increment = new decimal(new int[] {
            10,
            0,
            0,
            196608});
            this.widthSpinEdit.Properties.Mask.EditMask = resources.GetString("widthSpinEdit.Properties.Mask.EditMask");
            this.widthSpinEdit.Properties.MaxValue = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.widthSpinEdit.EditValueChanged += new System.EventHandler(this.widthSpinEdit_EditValueChanged);
            this.widthSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.SpinEdit_EditValueChanging);
            // 
            // widthLabel
            // 
            resources.ApplyResources(this.widthLabel, "widthLabel");
            this.widthLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.widthLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.widthLabel.Name = "widthLabel";
            // 
            // heightLabel
            // 
            resources.ApplyResources(this.heightLabel, "heightLabel");
            this.heightLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.heightLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.heightLabel.Name = "heightLabel";
            // 
            // RoundedCornerSizeControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.heightSpinEdit);
            this.Controls.Add(this.widthSpinEdit);
            this.Controls.Add(this.widthLabel);
            this.Controls.Add(this.heightLabel);
            this.Name = "RoundedCornerSizeControl";
            ((System.ComponentModel.ISupportInitialize)(this.heightSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthSpinEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
