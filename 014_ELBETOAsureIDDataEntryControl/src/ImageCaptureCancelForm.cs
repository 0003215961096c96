/*
 * A fixed dialog whose two buttons both end it with Cancel, while CloseForm ends it with OK; its
 * texts and layout come from the form's resources.
 */
using System;
using System.Windows.Forms;
using ELBETO.ImageCapture;

namespace ELBETO.AsureID.DataEntry.Control
{
    public class ImageCaptureCancelForm : DevExpress.XtraEditors.XtraForm, IImageCaptureCancelForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SimpleButton cancelButton;
        private DevExpress.XtraEditors.LabelControl textLabel;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;

        #region Constructors

        public ImageCaptureCancelForm()
        {
            InitializeComponent();
        }

        #endregion


        /// <summary>
        /// Has an event-handler signature so it can be attached to an event; OK is set before Close
        /// so a ShowDialog caller can tell this apart from a cancel.
        /// </summary>
        public void CloseForm(object sender, EventArgs e)
        {

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The button's DialogResult already reports Cancel; Close ends the form.
        /// </summary>
        private void simpleButton1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageCaptureCancelForm));
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.textLabel = new DevExpress.XtraEditors.LabelControl();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // textLabel
            // 
            resources.ApplyResources(this.textLabel, "textLabel");
            this.textLabel.Name = "textLabel";
            // 
            // simpleButton1
            // 
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.DialogResult = DialogResult.Cancel;
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Click += new EventHandler(this.simpleButton1_Click);
            // 
            // ImageCaptureCancelForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ControlBox = false;
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.textLabel);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ImageCaptureCancelForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
