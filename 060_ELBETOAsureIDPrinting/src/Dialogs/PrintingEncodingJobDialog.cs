/*
 * Shows a modal password prompt built from a PasswordPromptEventArgs and writes the answer back
 * into that same object. EnterPasswordDialog has the PasswordPromptDelegate signature, so it can
 * be passed wherever that delegate is expected. It builds the private form, shows it over the
 * parent, and copies the text boxes into e before the form is disposed.
 */
using System.Drawing;
using System.Windows.Forms;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.Printing.Dialogs
{
    /// <summary>
    /// Dialogs of a printing and encoding job: the password the encoder asks for.
    /// </summary>
    public class PrintingEncodingJobDialog : Form
    {
        public delegate void PasswordPromptDelegate(Control parent, object sender, PasswordPromptEventArgs e);

        private readonly TextBox _passwordTextBox = new TextBox();
        private readonly TextBox _newPasswordTextBox = new TextBox();

        private PrintingEncodingJobDialog(PasswordPromptEventArgs e)
        {
            this.Text = e.Caption;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            // The extra 30 pixels make room for the second box. The buttons sit 35 pixels above
            // the bottom: at y 45 in the 80-high form, and at y 75 in the 110-high form, below the
            // new-password box that ends at y 63.
            this.ClientSize = new Size(280, e.ForcePasswordChange ? 110 : 80);

            _passwordTextBox.UseSystemPasswordChar = true;
            _passwordTextBox.SetBounds(12, 12, 256, 21);
            _newPasswordTextBox.UseSystemPasswordChar = true;
            _newPasswordTextBox.SetBounds(12, 42, 256, 21);
            // The hidden box is still read on OK, and then it yields an empty string.
            _newPasswordTextBox.Visible = e.ForcePasswordChange;

            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            okButton.SetBounds(112, this.ClientSize.Height - 35, 75, 25);
            cancelButton.SetBounds(193, this.ClientSize.Height - 35, 75, 25);
            // Enter triggers OK and Escape triggers Cancel; the DialogResult on each button closes
            // the modal form.
            this.AcceptButton = okButton;
            this.CancelButton = cancelButton;
            this.Controls.AddRange(new Control[] { _passwordTextBox, _newPasswordTextBox, okButton, cancelButton });
        }

        /// <summary>
        /// Asks for the password (and a new one, when a change is forced) and hands them back
        /// through e; e.Cancel is set when the user cancels.
        /// </summary>
        public static void EnterPasswordDialog(Control parent, object sender, PasswordPromptEventArgs e)
        {
            using (PrintingEncodingJobDialog dialog = new PrintingEncodingJobDialog(e))
            {
                if (dialog.ShowDialog(parent) == DialogResult.OK)
                {
                    e.Password = dialog._passwordTextBox.Text;
                    e.NewPassword = dialog._newPasswordTextBox.Text;
                }
                else
                {
                    // Closing the window any other way also ends up here, and the password fields
                    // of e are left as they were.
                    e.Cancel = true;
                }
            }
        }
    }
}
