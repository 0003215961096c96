using System.Windows.Forms;
namespace ELBETO.AsureID.Common.Controls
{
    partial class ButtonLabelControl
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
            this.components = new System.ComponentModel.Container();
            this.captionLabel = new DevExpress.XtraEditors.LabelControl();
            this.twoStateButton1 = new TwoStateButton(this.components);
            this.descriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.SuspendLayout();
            // 
            // captionLabel
            // 
            this.captionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.captionLabel.Appearance.Options.UseTextOptions = true;
            this.captionLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.captionLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.captionLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.captionLabel.AutoEllipsis = true;
            this.captionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.captionLabel.Location = new System.Drawing.Point(0, 65);
            this.captionLabel.Name = "captionLabel";
            this.captionLabel.Size = new System.Drawing.Size(68, 28);
            this.captionLabel.TabIndex = 4;
            this.captionLabel.Text = "-";
            // twoStateButton1
            this.twoStateButton1.AllowAllUnchecked = true;
            this.twoStateButton1.AllowAllUnpressed = true;
            this.twoStateButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top));
            this.twoStateButton1.Description = "";
            this.twoStateButton1.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.twoStateButton1.Location = new System.Drawing.Point(0, 0);
            this.twoStateButton1.Name = "twoStateButton1";
            this.twoStateButton1.Pressed = false;
            this.twoStateButton1.Size = new System.Drawing.Size(68, 63);
            this.twoStateButton1.TabIndex = 3;
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.descriptionLabel.Appearance.Options.UseTextOptions = true;
            this.descriptionLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.descriptionLabel.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.descriptionLabel.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.descriptionLabel.AutoEllipsis = true;
            this.descriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.descriptionLabel.Location = new System.Drawing.Point(0, 94);
            this.descriptionLabel.Name = "descriptionLabel";
            this.descriptionLabel.Size = new System.Drawing.Size(68, 22);
            this.descriptionLabel.TabIndex = 5;
            this.descriptionLabel.Text = "-";
            //
            // ButtonLabelControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.twoStateButton1);
            this.Controls.Add(this.descriptionLabel);
            this.Controls.Add(this.captionLabel);
            this.Name = "ButtonLabelControl";
            this.Size = new System.Drawing.Size(68, 119);
            ResumeLayout(false);
        }
        #endregion

        private TwoStateButton twoStateButton1;
        private DevExpress.XtraEditors.LabelControl captionLabel;
        private DevExpress.XtraEditors.LabelControl descriptionLabel;
    }
}
