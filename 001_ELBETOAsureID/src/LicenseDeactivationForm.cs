/*
 * Shows the result of a license deactivation and, when a key is passed in, shows that key in a
 * read-only box with a link that copies it to the clipboard. The Finished button closes the form.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;

namespace ELBETO.AsureID
{
    public partial class LicenseDeactivationForm : XtraForm
    {
        public LicenseDeactivationForm(string licenseKey, bool success = false)
        {
            InitializeComponent();

            if (success)
            {
                // The label accepts HTML, so the two resource messages are split by a line break
                // and the second is shown in bold.
                this.lbl_deactivationStatus.Text = string.Format("{0}<br><b>{1}</b>", Properties.Resources.LicenseDeactivationSuccessful, Properties.Resources.LicenseSaveKeyFutureUse);
            }
            else
            {
                this.lbl_deactivationStatus.Text = Properties.Resources.LicenseDeactivationFailed;
            }

            if (!string.IsNullOrWhiteSpace(licenseKey))
            {
                this.txt_licenseKey.Text = licenseKey;
            }
            else
            {
                // A null, empty or whitespace-only key hides the key label, the key box and the
                // copy link together.
                lbl_licenseKey.Visible = txt_licenseKey.Visible = hyp_copyToClipboard.Visible = false;
            }
        }

        /// <summary>
        /// Get the contents of the license key and copy to the clipboard @ click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hyp_copyToClipboard_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            Clipboard.SetText(this.txt_licenseKey.Text);
        }

        private void btn_finished_Click(object sender, EventArgs e)
        {
            this.Close();
        }

    }
}
