using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.Common.Properties;

namespace ELBETO.AsureID.Common.Controls
{
    /// <summary>
    /// Form that is displayed when an exception can't be handled anywhere else
    /// </summary>
    /// <remarks>Do NOT translate this form! If it's translated and the translation is broken
    /// we cannot even show the error message.
    /// </remarks>
    public class UnhandledExceptionForm : XtraForm
    {
        private bool m_detailsVisible = false;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnDetails;
        private System.Windows.Forms.ImageList imlDetailsButton;
        private System.Windows.Forms.Button btnShutDown;
        private System.Windows.Forms.TextBox txtDetails;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.Label lblErrorMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="UnhandledExceptionForm"/> class.
        /// </summary>
        private UnhandledExceptionForm(Exception ex)
        {
            InitializeComponent();

            // Try to write to the EventLog
            bool writingSucceeded = WriteExceptionToEventLog(ex);

            // Set Text of form (depending on whether writing to event log succeeded or not)
            Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, Text, Application.ProductName);
            // The label's designer text is a format string, and the product name fills its
            // placeholder. InitializeComponent must run before this so the text is loaded.
            lblError.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, lblError.Text, Application.ProductName);
            lblError.Text += Environment.NewLine;
            if (writingSucceeded)
            {
                // The pointer to the event log is added only when the write actually succeeded.
                lblError.Text += Resources.ErrorDetailsInLog;
            }

            lblErrorMessage.Text = ex.Message;
            txtDetails.Text = ex.ToString();
            // Starts collapsed; the setter also sizes the form.
            DetailsVisible = false;
        }

        /// <summary>
        /// Shows the UnhandledException dialog with the specified exception.
        /// </summary>
        /// <param name="ex">Exception to be displayed.</param>
        public static void ShowException(Exception ex)
        {
            // Modal; the form is disposed once the user closes it.
            using (UnhandledExceptionForm dlg = new UnhandledExceptionForm(ex))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Writes the exception to event log.
        /// </summary>
        /// <param name="ex">Exception to write</param>
        /// <returns>True if writing succeded</returns>
        private static bool WriteExceptionToEventLog(Exception ex)
        {
            try
            {
                // The entry is logged under the app domain's friendly name as its source.
                // WriteEntry throws if that source does not exist and cannot be created, for
                // example without admin rights. The catch-all keeps a logging failure from
                // stopping the dialog.
                EventLog.WriteEntry(AppDomain.CurrentDomain.FriendlyName,
                    ex.ToString(), EventLogEntryType.Error);

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Handles a click on the details button by showing or hiding the details
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void btnDetails_Click(object sender, EventArgs e)
        {
            DetailsVisible = !DetailsVisible;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the details textbox is currently visible
        /// </summary>
        private bool DetailsVisible
        {
            get
            {
                return m_detailsVisible;
            }
            set
            {
                m_detailsVisible = value;
                if (m_detailsVisible)
                {
                    // Height - ClientSize.Height is the border and title height. Example: with 30
                    // px of chrome and btnDetails.Bottom = 100, the expanded form is 280 px and
                    // the collapsed one 145 px.
                    Height = Height - ClientSize.Height + btnDetails.Bottom + 150;
                    txtDetails.Height = 130;
                    btnDetails.Text = Resources.UnhandledExceptionDetailsHide;
                    // Index 1 is the "up.gif" image and index 0 is "down.gif", as keyed in
                    // InitializeComponent.
                    btnDetails.ImageIndex = 1;
                }
                else
                {
                    Height = Height - ClientSize.Height + btnDetails.Bottom + 15;
                    btnDetails.Text = Resources.UnhandledExceptionDetailsMore;
                    btnDetails.ImageIndex = 0;
                }
            }
        }

        /// <summary>
        /// Handles a click on the shut down button
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void btnShutDown_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UnhandledExceptionForm));
            this.btnDetails = new System.Windows.Forms.Button();
            this.imlDetailsButton = new System.Windows.Forms.ImageList(this.components);
            this.btnShutDown = new System.Windows.Forms.Button();
            this.txtDetails = new System.Windows.Forms.TextBox();
            this.lblError = new System.Windows.Forms.Label();
            this.lblErrorMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnDetails
            // 
            resources.ApplyResources(this.btnDetails, "btnDetails");
            this.btnDetails.ImageList = this.imlDetailsButton;
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.UseVisualStyleBackColor = true;
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // imlDetailsButton
            // 
            this.imlDetailsButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlDetailsButton.ImageStream")));
            this.imlDetailsButton.TransparentColor = System.Drawing.Color.Transparent;
            this.imlDetailsButton.Images.SetKeyName(0, "down.gif");
            this.imlDetailsButton.Images.SetKeyName(1, "up.gif");
            // 
            // btnShutDown
            // 
            resources.ApplyResources(this.btnShutDown, "btnShutDown");
            this.btnShutDown.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnShutDown.Name = "btnShutDown";
            this.btnShutDown.UseVisualStyleBackColor = true;
            this.btnShutDown.Click += new System.EventHandler(this.btnShutDown_Click);
            // 
            // txtDetails
            // 
            resources.ApplyResources(this.txtDetails, "txtDetails");
            this.txtDetails.Name = "txtDetails";
            this.txtDetails.ReadOnly = true;
            // 
            // lblError
            // 
            resources.ApplyResources(this.lblError, "lblError");
            this.lblError.AutoEllipsis = true;
            this.lblError.Name = "lblError";
            // 
            // lblErrorMessage
            // 
            resources.ApplyResources(this.lblErrorMessage, "lblErrorMessage");
            this.lblErrorMessage.AutoEllipsis = true;
            this.lblErrorMessage.Name = "lblErrorMessage";
            // 
            // UnhandledExceptionForm
            // 
            this.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("UnhandledExceptionForm.Appearance.Font")));
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lblErrorMessage);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.txtDetails);
            this.Controls.Add(this.btnShutDown);
            this.Controls.Add(this.btnDetails);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UnhandledExceptionForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
