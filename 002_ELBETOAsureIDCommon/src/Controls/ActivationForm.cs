/*
 * Builds two licensing dialogs in code. ActivationForm reads the trial days from
 * LicenseTracker.Instance when it is constructed. Its Activate button passes the entered key to
 * InstallLicense; on success it calls Initialize again and closes with OK. ActivateOfflineForm is
 * given a request code that the tracker makes before the form exists, and hands the typed response
 * to CompleteOfflineRegistration. Both static ShowForm helpers dispose the form once the modal
 * loop returns its DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.Common
{
    /// <summary>
    /// Shown while the program runs as a trial: the days left, a licence key box and Activate
    /// (online, through the licence service; closes with OK on success), Continue Trial (Ignore,
    /// only while days are left) and Exit, which ends the program.
    /// </summary>
    public class ActivationForm : XtraForm
    {
        private readonly LabelControl trialLabel = new LabelControl();
        private readonly TextEdit licenseKeyTextEdit = new TextEdit();
        private readonly LabelControl statusLabel = new LabelControl();
        private readonly SimpleButton activateButton = new SimpleButton();
        private readonly SimpleButton continueButton = new SimpleButton();
        private readonly SimpleButton exitButton = new SimpleButton();
        /// <summary>
        /// Backing field of TrialPeriodDaysLeft; it is only written through the property, so the
        /// label text and the Continue button's state always match it.
        /// </summary>
        private int m_trialPeriodDaysLeft;

        public ActivationForm()
        {
            Text = Global.AsureIDProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 150);

            trialLabel.Name = "trialLabel";
            trialLabel.Location = new Point(12, 12);
            Controls.Add(new LabelControl { Name = "licenseKeyLabel", Text = "Licence key:", Location = new Point(12, 45) });
            licenseKeyTextEdit.Name = "licenseKeyTextEdit";
            licenseKeyTextEdit.SetBounds(96, 42, 312, 22);
            statusLabel.Name = "statusLabel";
            statusLabel.Location = new Point(12, 76);
            statusLabel.ForeColor = Color.Red;
            activateButton.Name = "activateButton";
            activateButton.Text = "Activate";
            activateButton.SetBounds(96, 112, 100, 26);
            activateButton.Click += activateButton_Click;
            continueButton.Name = "continueButton";
            continueButton.Text = "Continue Trial";
            // Continue Trial has no Click handler: its DialogResult alone closes the modal dialog,
            // and ShowDialog then returns Ignore.
            continueButton.DialogResult = DialogResult.Ignore;
            continueButton.SetBounds(202, 112, 100, 26);
            exitButton.Name = "exitButton";
            exitButton.Text = "Exit";
            // The Click handler ends the process, so a click or Escape (this is the CancelButton)
            // never brings Cancel back to the caller. Closing the window from its title bar
            // returns Cancel without running the handler.
            exitButton.DialogResult = DialogResult.Cancel;
            exitButton.SetBounds(308, 112, 100, 26);
            exitButton.Click += exitButton_Click;
            Controls.AddRange(new Control[] { trialLabel, licenseKeyTextEdit, statusLabel, activateButton, continueButton, exitButton });
            // Enter runs activateButton_Click rather than closing the form, because activateButton
            // has no DialogResult of its own.
            AcceptButton = activateButton;
            CancelButton = exitButton;
            // Goes through the property setter so the label and the Continue button are set from
            // the start. At 0 or below the trial cannot be continued.
            TrialPeriodDaysLeft = LicenseTracker.Instance.TrialDaysRemaining;
        }

        /// <summary>
        /// The days the trial still runs; at 0 the trial cannot be continued.
        /// </summary>
        public int TrialPeriodDaysLeft
        {
            get { return m_trialPeriodDaysLeft; }
            set
            {
                m_trialPeriodDaysLeft = value;
                // With value 3 the label reads "... 3 day(s) of the trial period are left."; 0 and
                // negative values both get the ended text.
                trialLabel.Text = value > 0
                    ? string.Format("This is a trial version. {0} day(s) of the trial period are left.", value)
                    : "The trial period has ended. Enter a licence key to activate the software.";
                continueButton.Enabled = value > 0;
            }
        }

        /// <summary>
        /// Shows the form for the current trial; shown runs once the form is on the screen (the
        /// caller closes its splash screen there).
        /// </summary>
        public static DialogResult ShowForm(Action shown)
        {
            using (var form = new ActivationForm())
            {
                // The handler is attached before ShowDialog so it runs on the first showing; a
                // null callback is skipped.
                form.Shown += (sender, e) => shown?.Invoke();
                return form.ShowDialog();
            }
        }

        private void exitButton_Click(object sender, EventArgs e)
        {
            // Terminates the whole process with exit code 0, not just this dialog.
            Environment.Exit(0);
        }

        private void activateButton_Click(object sender, EventArgs e)
        {
            // An empty or whitespace-only key is refused here, without calling the licence
            // service.
            if (string.IsNullOrWhiteSpace(licenseKeyTextEdit.Text))
            {
                statusLabel.Text = "Enter a licence key.";
                return;
            }
            // The key is trimmed before it is sent; the application version goes with it, and
            // empty strings and two false flags fill the remaining arguments.
            InstallResponse response = LicenseTracker.Instance.InstallLicense(licenseKeyTextEdit.Text.Trim(), Application.ProductVersion,
                string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, false, false);
            if (response == InstallResponse.Success)
            {
                // The tracker is initialized again after a successful install, before the dialog
                // closes with OK.
                LicenseTracker.Instance.Initialize();
                DialogResult = DialogResult.OK;
                return;
            }
            // Any failure keeps the dialog open for another try. Service-unavailable gets its own
            // hint; every other response shows its enum name in brackets.
            statusLabel.Text = response == InstallResponse.LicenseServiceUnavailable
                ? "The licence service cannot be reached. Try again later or activate offline."
                : string.Format("The licence key was not accepted ({0}).", response);
        }
    }

    /// <summary>
    /// Offline activation: shows the request code made for a licence key, to be sent to the
    /// maker, and takes the response key that completes the registration.
    /// </summary>
    public class ActivateOfflineForm : XtraForm
    {
        private readonly TextEdit requestCodeTextEdit = new TextEdit();
        private readonly TextEdit responseKeyTextEdit = new TextEdit();
        private readonly LabelControl statusLabel = new LabelControl();

        public ActivateOfflineForm(string requestCode)
        {
            Text = "Offline Activation";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 150);
            Controls.Add(new LabelControl { Name = "requestCodeLabel", Text = "Request code:", Location = new Point(12, 15) });
            requestCodeTextEdit.Name = "requestCodeTextEdit";
            requestCodeTextEdit.SetBounds(110, 12, 298, 22);
            // The request code arrives already made and is read-only, so it can be copied but not
            // edited.
            requestCodeTextEdit.Text = requestCode;
            requestCodeTextEdit.Properties.ReadOnly = true;
            Controls.Add(new LabelControl { Name = "responseKeyLabel", Text = "Response key:", Location = new Point(12, 47) });
            responseKeyTextEdit.Name = "responseKeyTextEdit";
            responseKeyTextEdit.SetBounds(110, 44, 298, 22);
            statusLabel.Name = "statusLabel";
            statusLabel.Location = new Point(12, 78);
            statusLabel.ForeColor = Color.Red;
            var okButton = new SimpleButton { Name = "okButton", Text = "OK" };
            okButton.SetBounds(252, 112, 75, 26);
            // OK has no DialogResult, so the form closes only when the click handler accepts the
            // response key.
            okButton.Click += okButton_Click;
            var cancelButton = new SimpleButton { Name = "cancelButton", Text = "Cancel", DialogResult = DialogResult.Cancel };
            cancelButton.SetBounds(333, 112, 75, 26);
            Controls.AddRange(new Control[] { requestCodeTextEdit, responseKeyTextEdit, statusLabel, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// Starts the offline registration of a licence key and shows the form for it.
        /// </summary>
        public static DialogResult ShowForm(string licenseKey)
        {
            // BeginOfflineRegistration runs before the form is built, so a request code is made
            // even if the user then cancels.
            using (var form = new ActivateOfflineForm(LicenseTracker.Instance.BeginOfflineRegistration(licenseKey)))
            {
                return form.ShowDialog();
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The trimmed response is checked by the tracker. A rejected key leaves the form open
            // with a message, and Cancel is the only other way out.
            if (LicenseTracker.Instance.CompleteOfflineRegistration(responseKeyTextEdit.Text.Trim()))
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                statusLabel.Text = "The response key was not accepted.";
            }
        }
    }
}
