/*
 * Lets the user activate a license online or offline and shows the license keys already installed.
 * On load it fills the license labels only outside trial mode, then restores the registration
 * fields from saved config values. Online activation validates the fields, calls InstallLicense,
 * maps the response to a status message, saves the fields back to config and, on success, closes
 * the parent form. Offline activation checks the key, starts offline registration and then opens a
 * separate form. Both success paths set LicenseChangesMade, reinitialize the tracker and rebind
 * the license display.
 */
using System;
using DevExpress.XtraEditors;
using System.Windows.Forms;

using static ELBETO.AsureID.AppData.DA;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Properties;
using System.Collections.Generic;

namespace ELBETO.AsureID.Main
{
    /// <summary>
    /// License Management Control
    /// </summary>
    public partial class LicenseManagerControl : XtraUserControl
    {
        /// <summary>
        /// Required key length once dashes are removed, so "ABCDE-FGHIJKLM" passes as 13 characters
        /// while a 12-character key is rejected.
        /// </summary>
        private const int LicenseKeyCharactersNumber = 13;
        /// <summary>
        /// Set only on a successful activation and never reset, so a later failed attempt leaves it
        /// true; LicenseForm.ShowForm returns it after the dialog closes.
        /// </summary>
        private bool _licenseChangesMade;

        public bool LicenseChangesMade
        {
            get { return _licenseChangesMade; }
        }

        public LicenseManagerControl()
        {
            InitializeComponent();
        }

        private void LicenseManagerControl_Load(object sender, EventArgs e)
        {
            // In trial mode BindControl is skipped, so the license labels keep their designer text
            // and the list stays empty.
            if (LicenseTracker.Instance.TrialMode == false)
            {
                BindControl();
            }

            lblMessage.Text = "";

            txtFirstName.Text = Config.GetStringValue("RegFirstName");
            txtLastName.Text = Config.GetStringValue("RegLastName");
            txtEmail.Text = Config.GetStringValue("RegEmail");
            txtCompanyName.Text = Config.GetStringValue("RegCompanyName");
            txtState.Text = Config.GetStringValue("RegState");
            txtCountry.Text = Config.GetStringValue("RegCountry");
            txtPrinterModel.Text = Config.GetStringValue("RegPrinter");
            chkSubscribeProductNewsletter.Checked = Config.GetBoolValue("RegSubscribeNewsletter");
            chkSubscribeSurveys.Checked = Config.GetBoolValue("RegSubscribeSurvey");
        }

        private void btnActivateOnline_Click(object sender, EventArgs e)
        {
            if (!ValidateRegFields())
                return;
            Common.InstallResponse response = LicenseTracker.Instance.InstallLicense(txtLicenseKey.Text, System.Windows.Forms.Application.ProductVersion, txtFirstName.Text, txtLastName.Text, txtEmail.Text, txtCompanyName.Text, txtState.Text, txtCountry.Text, txtPrinterModel.Text, chkSubscribeProductNewsletter.Checked, chkSubscribeSurveys.Checked);
            // A response value not listed here leaves lblMessage as it was.
            switch (response)
            {
                case Common.InstallResponse.AlreadyRegistered:
                    lblMessage.Text = Resources.LicenseFormAlreadyRegistered;
                    break;
                case Common.InstallResponse.Duplicate:
                    lblMessage.Text = Resources.LicenseFormDuplicate;
                    break;
                case Common.InstallResponse.Invalid:
                    lblMessage.Text = Resources.LicenseFormInvalid;
                    break;
                
                case Common.InstallResponse.LicenseServiceUnavailable:
                    lblMessage.Text = Resources.LicenseFormLicenseServiceUnavailble;
                    break;
                case Common.InstallResponse.Success:
                    lblMessage.Text = Resources.LicenseFormSuccess;
                    _licenseChangesMade = true;
                    // Initialize runs before BindControl, which reads LicenseKeys and LicenseLevel
                    // from the tracker.
                    LicenseTracker.Instance.Initialize();
                    BindControl();
                    break;
            }

            // Fields are saved after every attempt that passed validation, failed ones included,
            // so the next load restores them.
            Config.Update("RegFirstName", txtFirstName.Text);
            Config.Update("RegLastName", txtLastName.Text);
            Config.Update("RegEmail", txtEmail.Text);
            Config.Update("RegCompanyName", txtCompanyName.Text);
            Config.Update("RegState", txtState.Text);
            Config.Update("RegCountry", txtCountry.Text);
            Config.Update("RegPrinter", txtPrinterModel.Text);
            Config.Update("RegSubscribeNewsletter", chkSubscribeProductNewsletter.Checked);
            Config.Update("RegSubscribeSurvey", chkSubscribeSurveys.Checked);

            if (response == Common.InstallResponse.Success)
            {
                MessageBox.Show(Resources.LicenseFormSuccess, groupControl1.Text);
                // Assumes the control sits inside a form; with LicenseForm this ends ShowDialog,
                // and ShowForm then returns true.
                ParentForm.Close();
            }
        }

        private bool ValidateRegFields()
        {
            TextEdit[] txtFields = {txtFirstName, txtLastName, txtEmail, txtCompanyName, txtState, txtCountry, txtPrinterModel};
            string[] lblNames = { lblFirst.Text, lblLast.Text, lblEmail.Text,lblCompany.Text, lblState.Text, lblCountry.Text, lblPrinterModel.Text};

            for (int i = 0; i < txtFields.Length; i++)
            {
                // The email field is found by control Name, so renaming it in the designer would
                // make email required and skip the format check.
                if (txtFields[i].Name == "txtEmail")
                {
                    if (txtFields[i].Text.Length > 0)
                    {
                        string[] emailParts = txtFields[i].Text.Split('@');
                        bool invalidEmail = emailParts.Length != 2 || !emailParts[1].Contains(".");
                        if (invalidEmail)
                        {
                            XtraMessageBox.Show(String.Format(Resources.ValidateField, lblNames[i]), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            txtFields[i].Focus();
                            return false;
                        }
                    }
                }
                else if (txtFields[i].Text.Length == 0)
                {
                    XtraMessageBox.Show(String.Format(Resources.ValidateField, lblNames[i]), "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    txtFields[i].Focus();
                    return false;
                }
            }
            return true;
        }

        private void btnActivateOffline_Click(object sender, EventArgs e)
        {
            // Short-circuit order means BeginOfflineRegistration is called only for a non-blank
            // key of 13 characters without dashes; a null or empty result counts as failure.
            if (string.IsNullOrWhiteSpace(txtLicenseKey.Text) ||
                string.Join("", txtLicenseKey.Text.Split('-')).Length != LicenseKeyCharactersNumber ||
                String.IsNullOrEmpty(LicenseTracker.Instance.BeginOfflineRegistration(txtLicenseKey.Text)))
            {
                XtraMessageBox.Show(Resources.IncorrectLicenseKeyMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                lblMessage.Text = Resources.LicenseFormFailed;
                return;
            }

            // No result is read back from the offline form; the success path runs as soon as it
            // returns.
            ActivateOfflineForm.ShowForm(txtLicenseKey.Text);
            lblMessage.Text = Resources.LicenseFormSuccess;
            _licenseChangesMade = true;
            LicenseTracker.Instance.Initialize();
            BindControl();
           
        }

        /// <summary>
        /// The first key fills the system license label along with the license level, and the rest
        /// go into the list. Each key gets a dash after its fifth character, e.g. "ABCDEFGHIJKLM"
        /// becomes "ABCDE-FGHIJKLM", so keys need at least five characters. An empty key list
        /// clears the list but leaves both labels unchanged.
        /// </summary>
        private void BindControl()
        {
            listAdditionalLicenses.Items.Clear();
            List<string> licenseKeys = LicenseTracker.Instance.LicenseKeys;

            for (int i = 0; i < licenseKeys.Count; ++i)
            {
                if (i == 0)
                {
                    lblSystemLicense.Text = licenseKeys[i].Insert(5, "-");
                    lblLicenseLevel.Text = AsureID.Common.Global.GetLicenseLevelString(LicenseTracker.Instance.LicenseLevel);
                }
                else
                    listAdditionalLicenses.Items.Add(licenseKeys[i].Insert(5, "-"));
            }
        }
    }
}
