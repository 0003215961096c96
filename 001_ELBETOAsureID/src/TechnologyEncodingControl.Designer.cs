namespace ELBETO.AsureID
{
    partial class TechnologyEncodingControl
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
            this.groupControl5 = new DevExpress.XtraEditors.GroupControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.ddlTechEncoder = new DevExpress.XtraEditors.ComboBoxEdit();
            this.groupControl4 = new DevExpress.XtraEditors.GroupControl();
            this.techStandAloneCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.usePrintersEncoderCheckEdit = new DevExpress.XtraEditors.CheckEdit();
            this.ddlTechPrinter = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblBook3 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).BeginInit();
            this.groupControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ddlTechEncoder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).BeginInit();
            this.groupControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.techStandAloneCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.usePrintersEncoderCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlTechPrinter.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl5
            // 
            this.groupControl5.Controls.Add(this.labelControl2);
            this.groupControl5.Controls.Add(this.ddlTechEncoder);
            this.groupControl5.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupControl5.Location = new System.Drawing.Point(0, 0);
            this.groupControl5.Name = "groupControl5";
            this.groupControl5.Size = new System.Drawing.Size(614, 147);
            this.groupControl5.TabIndex = 14;
            this.groupControl5.Text = "Reader and Port";
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.labelControl2.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControl2.Location = new System.Drawing.Point(54, 25);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(437, 60);
            this.labelControl2.TabIndex = 6;
            this.labelControl2.Text = "Please choose a reader (encoder) and port: (Note: USB encoders are only displayed" +
    " when they are plugged in and installed with the proper drivers from the manufac" +
    "turer).";
            // 
            // ddlTechEncoder
            // 
            this.ddlTechEncoder.Location = new System.Drawing.Point(52, 91);
            this.ddlTechEncoder.Name = "ddlTechEncoder";
            this.ddlTechEncoder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ddlTechEncoder.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ddlTechEncoder.Size = new System.Drawing.Size(477, 20);
            this.ddlTechEncoder.TabIndex = 7;
            this.ddlTechEncoder.SelectedIndexChanged += new System.EventHandler(this.ddlTechEncoder_SelectedIndexChanged);
            this.ddlTechEncoder.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.ddlTechEncoder_CustomDisplayText);
            this.ddlTechEncoder.DrawItem += new DevExpress.XtraEditors.ListBoxDrawItemEventHandler(this.ddlTechEncoder_DrawItem);
            // 
            // groupControl4
            // 
            this.groupControl4.Controls.Add(this.techStandAloneCheckEdit);
            this.groupControl4.Controls.Add(this.usePrintersEncoderCheckEdit);
            this.groupControl4.Controls.Add(this.ddlTechPrinter);
            this.groupControl4.Controls.Add(this.lblBook3);
            this.groupControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupControl4.Location = new System.Drawing.Point(0, 147);
            this.groupControl4.Name = "groupControl4";
            this.groupControl4.Size = new System.Drawing.Size(614, 196);
            this.groupControl4.TabIndex = 13;
            this.groupControl4.Text = "Internal / Standalone encoding";
            // 
            // techStandAloneCheckEdit
            // 
            this.techStandAloneCheckEdit.Location = new System.Drawing.Point(29, 159);
            this.techStandAloneCheckEdit.Name = "techStandAloneCheckEdit";
            this.techStandAloneCheckEdit.Properties.Caption = "Use standalone encoder.";
            this.techStandAloneCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.techStandAloneCheckEdit.Properties.RadioGroupIndex = 1;
            this.techStandAloneCheckEdit.Size = new System.Drawing.Size(442, 19);
            this.techStandAloneCheckEdit.TabIndex = 6;
            this.techStandAloneCheckEdit.TabStop = false;
            this.techStandAloneCheckEdit.CheckedChanged += new System.EventHandler(this.techStandAloneCheckEdit_CheckedChanged);
            // 
            // usePrintersEncoderCheckEdit
            // 
            this.usePrintersEncoderCheckEdit.EditValue = true;
            this.usePrintersEncoderCheckEdit.Location = new System.Drawing.Point(29, 40);
            this.usePrintersEncoderCheckEdit.Name = "usePrintersEncoderCheckEdit";
            this.usePrintersEncoderCheckEdit.Properties.Caption = "Use printer\'s internal encoder.";
            this.usePrintersEncoderCheckEdit.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.usePrintersEncoderCheckEdit.Properties.RadioGroupIndex = 1;
            this.usePrintersEncoderCheckEdit.Size = new System.Drawing.Size(442, 19);
            this.usePrintersEncoderCheckEdit.TabIndex = 5;
            this.usePrintersEncoderCheckEdit.CheckedChanged += new System.EventHandler(this.usePrintersEncoderCheckEdit_CheckedChanged);
            // 
            // ddlTechPrinter
            // 
            this.ddlTechPrinter.Location = new System.Drawing.Point(52, 122);
            this.ddlTechPrinter.Name = "ddlTechPrinter";
            this.ddlTechPrinter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.ddlTechPrinter.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.ddlTechPrinter.Size = new System.Drawing.Size(477, 20);
            this.ddlTechPrinter.TabIndex = 7;
            this.ddlTechPrinter.SelectedIndexChanged += new System.EventHandler(this.ddlTechPrinter_SelectedIndexChanged);
            // 
            // lblBook3
            // 
            this.lblBook3.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBook3.AutoEllipsis = true;
            this.lblBook3.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblBook3.Location = new System.Drawing.Point(53, 65);
            this.lblBook3.Name = "lblBook3";
            this.lblBook3.Size = new System.Drawing.Size(438, 51);
            this.lblBook3.TabIndex = 4;
            this.lblBook3.Text = "Use the following printer settings profile for advanced encoding setting. If you " +
    "choose <Automatic>, Asure ID will try to find the best profile by matching the " +
    "keywords.";
            // 
            // TechnologyEncodingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupControl4);
            this.Controls.Add(this.groupControl5);
            this.Name = "TechnologyEncodingControl";
            this.Size = new System.Drawing.Size(614, 343);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl5)).EndInit();
            this.groupControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ddlTechEncoder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl4)).EndInit();
            this.groupControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.techStandAloneCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.usePrintersEncoderCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ddlTechPrinter.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl5;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.ComboBoxEdit ddlTechEncoder;
        private DevExpress.XtraEditors.GroupControl groupControl4;
        private DevExpress.XtraEditors.CheckEdit techStandAloneCheckEdit;
        private DevExpress.XtraEditors.CheckEdit usePrintersEncoderCheckEdit;
        private DevExpress.XtraEditors.ComboBoxEdit ddlTechPrinter;
        private DevExpress.XtraEditors.LabelControl lblBook3;
    }
}
