/*
 * Two small modal prompts: a passphrase dialog with an optional second box that must match, and a
 * PIN dialog that accepts only a positive whole number. In both, OK carries no result of its own.
 * Its click handler checks the entry and either warns and keeps the form open, or sets
 * DialogResult to OK, which closes the modal form. The static helpers show a passphrase form, read
 * the text before the form is disposed, and return it only on OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ELBETO.UniversalProgrammer.Core
{
    /// <summary>
    /// Asks for the passphrase of a key package: once to open one, twice (entered and confirmed)
    /// to write one.
    /// </summary>
    public class PasswordForm : Form
    {
        private readonly TextBox _passwordTextBox = new TextBox { UseSystemPasswordChar = true, Dock = DockStyle.Top, TabIndex = 0 };
        private readonly TextBox _confirmTextBox = new TextBox { UseSystemPasswordChar = true, Dock = DockStyle.Top, TabIndex = 1 };
        // OK gives no result of its own: on Mono a result closes the dialog before the entry is checked.
        private readonly Button _okButton = new Button { Text = "OK", Dock = DockStyle.Right };
        private readonly Button _cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        public PasswordForm(bool confirm)
        {
            Text = "Passphrase";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            // The taller size leaves room for the confirm label and box.
            ClientSize = new Size(320, confirm ? 120 : 80);
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 28, TabIndex = 2 };
            // Cancel is added after OK, so it docks first at the right edge and OK sits to its
            // left.
            buttons.Controls.Add(_okButton);
            buttons.Controls.Add(_cancelButton);
            Controls.Add(buttons);
            // WinForms docks the last added control first, so the label added last ends up
            // highest. Top to bottom this gives the passphrase label, passphrase box, confirm
            // label and confirm box, with the button panel at the bottom.
            if (confirm)
            {
                Controls.Add(_confirmTextBox);
                Controls.Add(new Label { Text = "Confirm passphrase:", Dock = DockStyle.Top });
            }
            Controls.Add(_passwordTextBox);
            Controls.Add(new Label { Text = "Passphrase:", Dock = DockStyle.Top });
            AcceptButton = _okButton;
            CancelButton = _cancelButton;
            _okButton.Click += (s, e) =>
            {
                // Matching is exact and case-sensitive. Two empty boxes match, so an empty
                // passphrase is accepted, as is any text when there is no confirm box.
                if (confirm && _passwordTextBox.Text != _confirmTextBox.Text)
                    MessageBox.Show(this, "The passphrases do not match.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    DialogResult = DialogResult.OK;
            };
        }

        public string Password
        {
            get { return _passwordTextBox.Text; }
        }

        public static DialogResult ShowSinglePasswordDialog(out string password)
        {
            return ShowDialog(false, out password);
        }

        public static DialogResult ShowDualPasswordDialog(out string password)
        {
            return ShowDialog(true, out password);
        }

        private static DialogResult ShowDialog(bool confirm, out string password)
        {
            using (PasswordForm form = new PasswordForm(confirm))
            {
                DialogResult result = form.ShowDialog();
                // Read inside the using, before the form is disposed. A cancelled or closed dialog
                // gives an empty string, which an OK can also give, so callers must test the
                // result, not the text.
                password = result == DialogResult.OK ? form.Password : string.Empty;
                return result;
            }
        }
    }

    /// <summary>
    /// Asks for the PIN of this machine (digits only).
    /// </summary>
    public class PinCodeEntryDialog : Form
    {
        private readonly TextBox _pinTextBox = new TextBox { UseSystemPasswordChar = true, Dock = DockStyle.Top, TabIndex = 0 };

        public PinCodeEntryDialog()
        {
            Text = "Local PIN";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(260, 80);
            Button okButton = new Button { Text = "OK", Dock = DockStyle.Right }; // no result: the PIN is checked first (see PasswordForm)
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 28, TabIndex = 1 };
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            Controls.Add(buttons);
            Controls.Add(_pinTextBox);
            Controls.Add(new Label { Text = "PIN of this machine:", Dock = DockStyle.Top });
            AcceptButton = okButton;
            CancelButton = cancelButton;
            okButton.Click += (s, e) =>
            {
                int pin;
                // TryParse also takes surrounding spaces and a leading sign. The check rejects 0,
                // negatives and anything beyond int.MaxValue, and leading zeros are lost, so 0042
                // becomes 42.
                if (!int.TryParse(_pinTextBox.Text, out pin) || pin <= 0)
                    MessageBox.Show(this, "Enter a PIN of digits.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    DialogResult = DialogResult.OK;
            };
        }

        /// <summary>
        /// The PIN entered; 0 when none or cancelled.
        /// </summary>
        public int PinCode
        {
            get
            {
                int pin;
                // The OK check admits only positive values, so an accepted PIN is never 0; the
                // text is parsed again here rather than stored.
                return DialogResult == DialogResult.OK && int.TryParse(_pinTextBox.Text, out pin) ? pin : 0;
            }
        }
    }
}
