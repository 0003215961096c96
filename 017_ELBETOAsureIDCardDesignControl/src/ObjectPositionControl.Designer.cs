namespace ELBETO.AsureID.CardDesign.Control
{
    partial class ObjectPositionControl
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
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.heightSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.widthSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.topPosSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.leftPosSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.widthLabel = new DevExpress.XtraEditors.LabelControl();
            this.heightLabel = new DevExpress.XtraEditors.LabelControl();
            this.topLabel = new DevExpress.XtraEditors.LabelControl();
            this.leftLabel = new DevExpress.XtraEditors.LabelControl();
            this.printPanelsComboBox1 = new PrintPanelsComboBox();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.heightSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.topPosSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftPosSpinEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.heightSpinEdit);
            this.groupControl1.Controls.Add(this.widthSpinEdit);
            this.groupControl1.Controls.Add(this.topPosSpinEdit);
            this.groupControl1.Controls.Add(this.leftPosSpinEdit);
            this.groupControl1.Controls.Add(this.widthLabel);
            this.groupControl1.Controls.Add(this.heightLabel);
            this.groupControl1.Controls.Add(this.topLabel);
            this.groupControl1.Controls.Add(this.leftLabel);
            this.groupControl1.Controls.Add(this.printPanelsComboBox1);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(304, 101);
            this.groupControl1.TabIndex = 2;
            this.groupControl1.Text = "Placement";
            // 
            // heightSpinEdit
            // 
            this.heightSpinEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.heightSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.heightSpinEdit.Location = new System.Drawing.Point(239, 65);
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
            this.heightSpinEdit.Properties.Mask.EditMask = "n2";
            this.heightSpinEdit.Properties.MaxValue = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.heightSpinEdit.Size = new System.Drawing.Size(58, 20);
            this.heightSpinEdit.TabIndex = 33;
            this.heightSpinEdit.EditValueChanged += new System.EventHandler(this.heightSpinEdit_EditValueChanged);
            this.heightSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.SpinEdit_EditValueChanging);
            // 
            // widthSpinEdit
            // 
            this.widthSpinEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.widthSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.widthSpinEdit.Location = new System.Drawing.Point(239, 30);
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
            this.widthSpinEdit.Properties.Mask.EditMask = "n2";
            this.widthSpinEdit.Properties.MaxValue = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.widthSpinEdit.Size = new System.Drawing.Size(58, 20);
            this.widthSpinEdit.TabIndex = 32;
            this.widthSpinEdit.EditValueChanged += new System.EventHandler(this.widthSpinEdit_EditValueChanged);
            this.widthSpinEdit.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.SpinEdit_EditValueChanging);
            // 
            // topPosSpinEdit
            // 
            this.topPosSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.topPosSpinEdit.Location = new System.Drawing.Point(95, 65);
            this.topPosSpinEdit.Name = "topPosSpinEdit";
            this.topPosSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.topPosSpinEdit.Properties.DisplayFormat.FormatString = "n2";
            this.topPosSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.topPosSpinEdit.Properties.EditFormat.FormatString = "n2";
            this.topPosSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.topPosSpinEdit.Properties.Increment = new decimal(new int[] {
            10,
            0,
            0,
            196608});
            this.topPosSpinEdit.Properties.Mask.EditMask = "n2";
            this.topPosSpinEdit.Size = new System.Drawing.Size(54, 20);
            this.topPosSpinEdit.TabIndex = 31;
            this.topPosSpinEdit.EditValueChanged += new System.EventHandler(this.topPosSpinEdit_EditValueChanged);
            // 
            // leftPosSpinEdit
            // 
            this.leftPosSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.leftPosSpinEdit.Location = new System.Drawing.Point(95, 30);
            this.leftPosSpinEdit.Name = "leftPosSpinEdit";
            this.leftPosSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.leftPosSpinEdit.Properties.DisplayFormat.FormatString = "n2";
            this.leftPosSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.leftPosSpinEdit.Properties.EditFormat.FormatString = "n2";
            this.leftPosSpinEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.leftPosSpinEdit.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.leftPosSpinEdit.Properties.Mask.EditMask = "n2";
            this.leftPosSpinEdit.Size = new System.Drawing.Size(54, 20);
            this.leftPosSpinEdit.TabIndex = 30;
            this.leftPosSpinEdit.EditValueChanged += new System.EventHandler(this.leftPosSpinEdit_EditValueChanged);
            // 
            // widthLabel
            // 
            this.widthLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.widthLabel.Appearance.Options.UseTextOptions = true;
            this.widthLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.widthLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.widthLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.widthLabel.Location = new System.Drawing.Point(155, 26);
            this.widthLabel.Name = "widthLabel";
            this.widthLabel.Size = new System.Drawing.Size(80, 28);
            this.widthLabel.TabIndex = 3;
            this.widthLabel.Text = "Width:";
            // 
            // heightLabel
            // 
            this.heightLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.heightLabel.Appearance.Options.UseTextOptions = true;
            this.heightLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.heightLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.heightLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.heightLabel.Location = new System.Drawing.Point(155, 61);
            this.heightLabel.Name = "heightLabel";
            this.heightLabel.Size = new System.Drawing.Size(80, 28);
            this.heightLabel.TabIndex = 2;
            this.heightLabel.Text = "Height:";
            // 
            // topLabel
            // 
            this.topLabel.Appearance.Options.UseTextOptions = true;
            this.topLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.topLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.topLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.topLabel.Location = new System.Drawing.Point(5, 61);
            this.topLabel.Name = "topLabel";
            this.topLabel.Size = new System.Drawing.Size(87, 28);
            this.topLabel.TabIndex = 1;
            this.topLabel.Text = "Top:";
            // 
            // leftLabel
            // 
            this.leftLabel.Appearance.Options.UseTextOptions = true;
            this.leftLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.leftLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.leftLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.leftLabel.Location = new System.Drawing.Point(5, 26);
            this.leftLabel.Name = "leftLabel";
            this.leftLabel.Size = new System.Drawing.Size(87, 28);
            this.leftLabel.TabIndex = 0;
            this.leftLabel.Text = "Left:";
            // 
            // printPanelsComboBox1
            // 
            this.printPanelsComboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.printPanelsComboBox1.Location = new System.Drawing.Point(44, 53);
            this.printPanelsComboBox1.Name = "printPanelsComboBox1";
            this.printPanelsComboBox1.Panel = ELBETO.AsureID.Template.PanelType.Front;
            this.printPanelsComboBox1.Size = new System.Drawing.Size(253, 20);
            this.printPanelsComboBox1.TabIndex = 34;
            this.printPanelsComboBox1.Visible = false;
            // 
            // labelControl1
            // 
            this.labelControl1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.labelControl1.Location = new System.Drawing.Point(3, 53);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(30, 13);
            this.labelControl1.TabIndex = 9;
            this.labelControl1.Text = "Panel:";
            this.labelControl1.Visible = false;
            // 
            // ObjectPositionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl1);
            this.Name = "ObjectPositionControl";
            this.Size = new System.Drawing.Size(304, 101);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.heightSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.widthSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.topPosSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leftPosSpinEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl1;
        protected DevExpress.XtraEditors.SpinEdit topPosSpinEdit;
        protected DevExpress.XtraEditors.LabelControl labelControl1;
        protected DevExpress.XtraEditors.SpinEdit heightSpinEdit;
        protected DevExpress.XtraEditors.SpinEdit widthSpinEdit;
        protected DevExpress.XtraEditors.SpinEdit leftPosSpinEdit;
        protected DevExpress.XtraEditors.LabelControl widthLabel;
        protected DevExpress.XtraEditors.LabelControl heightLabel;
        protected DevExpress.XtraEditors.LabelControl topLabel;
        protected DevExpress.XtraEditors.LabelControl leftLabel;
        private PrintPanelsComboBox printPanelsComboBox1;
    }
}
