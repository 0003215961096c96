using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.Main
{
    /// <summary>
    /// License management form.
    /// </summary>
    public partial class LicenseForm : XtraForm
    {
        public LicenseForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Launches the License Management Form.
        /// </summary>
        /// <returns>true if license changes were made, false if nothing changed.</returns>
        public static bool ShowForm()
        {
            LicenseForm frm = new LicenseForm();
            frm.ShowDialog();
            // ShowDialog blocks until the dialog closes, so the flag read here covers every
            // activation made while it was open.
            return frm.licenseManagerControl1.LicenseChangesMade;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }


    }
}
