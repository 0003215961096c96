using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ELBETO.AsureID.AppData;
using ELBETO.RibbonApp;

namespace ELBETO.AsureID.Common.Controls
{
    /// <summary>
    /// Asks for a user id and password and checks them against the Users table: a user marked
    /// UseWindowsAuthentication is checked by Windows logon, any other by its stored (KeyEncoder)
    /// password. Closes with OK only for a valid user, which <see cref="User"/> then holds.
    /// </summary>
    public class LoginDialog : XtraForm
    {
        private readonly TextEdit userIdTextEdit = new TextEdit();
        private readonly TextEdit passwordTextEdit = new TextEdit();
        private readonly ComboBoxEdit appletComboBoxEdit = new ComboBoxEdit();
        private readonly List<IRibbonApplet> applets = new List<IRibbonApplet>();
        private readonly LabelControl statusLabel = new LabelControl();
        private readonly SimpleButton okButton = new SimpleButton();
        private readonly SimpleButton cancelButton = new SimpleButton();

        public LoginDialog(Form owner)
        {
            Text = "Log In";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = owner != null && owner.Visible ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 166);

            Controls.Add(new LabelControl { Text = "User ID:", Location = new Point(12, 15), Name = "userIdLabel" });
            userIdTextEdit.Name = "userIdTextEdit";
            userIdTextEdit.SetBounds(96, 12, 212, 22);
            Controls.Add(new LabelControl { Text = "Password:", Location = new Point(12, 45), Name = "passwordLabel" });
            passwordTextEdit.Name = "passwordTextEdit";
            passwordTextEdit.SetBounds(96, 42, 212, 22);
            passwordTextEdit.Properties.PasswordChar = '*';
            // The applet to open after login: the owner's applets, or none (the first entry).
            Controls.Add(new LabelControl { Text = "Application:", Location = new Point(12, 75), Name = "appletLabel" });
            appletComboBoxEdit.Name = "appletComboBoxEdit";
            appletComboBoxEdit.SetBounds(96, 72, 212, 22);
            appletComboBoxEdit.Properties.Items.Add(string.Empty);
            if (owner is SuiteRibbonForm suite)
            {
                foreach (IRibbonApplet applet in suite.Applets)
                {
                    applets.Add(applet);
                    appletComboBoxEdit.Properties.Items.Add(applet.AppletName);
                }
            }
            appletComboBoxEdit.SelectedIndex = 0;
            statusLabel.Name = "statusLabel";
            statusLabel.Location = new Point(12, 104);
            statusLabel.ForeColor = Color.Red;
            okButton.Name = "okButton";
            okButton.Text = "OK";
            okButton.SetBounds(152, 130, 75, 26);
            okButton.Click += okButton_Click;
            cancelButton.Name = "cancelButton";
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.SetBounds(233, 130, 75, 26);
            Controls.AddRange(new Control[] { userIdTextEdit, passwordTextEdit, appletComboBoxEdit, statusLabel, okButton, cancelButton });
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        /// <summary>
        /// The user that logged in; null until <see cref="ValidateUser"/> has succeeded.
        /// </summary>
        public User User { get; private set; }

        /// <summary>
        /// The applet picked in the dialog to open after login; null when none was picked.
        /// </summary>
        public IRibbonApplet SelectedApplet
        {
            get
            {
                int index = appletComboBoxEdit.SelectedIndex - 1;
                return index >= 0 && index < applets.Count ? applets[index] : null;
            }
        }

        /// <summary>
        /// Checks a user id and password. A group, an unknown id or a wrong password fails.
        /// </summary>
        public bool ValidateUser(string userID, string password)
        {
            User = null;
            if (string.IsNullOrEmpty(userID))
            {
                return false;
            }
            User user = DA.User.Get(userID);
            if (user == null || user.IsGroup)
            {
                return false;
            }
            bool valid = user.UseWindowsAuthentication
                ? UserAuthentication.Authenticate(userID, Environment.UserDomainName, password ?? string.Empty)
                : DA.User.GetEncodedPassword(password ?? string.Empty) == user.Password;
            if (valid)
            {
                User = user;
            }
            return valid;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(userIdTextEdit.Text))
            {
                statusLabel.Text = "Please enter a valid User ID.";
            }
            else if (ValidateUser(userIdTextEdit.Text, passwordTextEdit.Text))
            {
                DialogResult = DialogResult.OK;
            }
            else
            {
                statusLabel.Text = "Invalid User ID or Password.";
                passwordTextEdit.Text = string.Empty;
                passwordTextEdit.Focus();
            }
        }
    }
}
