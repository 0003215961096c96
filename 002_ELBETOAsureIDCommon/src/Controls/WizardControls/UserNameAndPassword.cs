using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ELBETO.AsureID.Common.Controls.WizardControls
{
    /// <summary>
    /// A user name and a password box, shared by the connection pages of the data source wizard.
    /// Its .resx also holds the texts the wizard shows for a missing user name or password
    /// (EmptyUserName, EmptyPassword).
    /// </summary>
    public class UserNameAndPassword : XtraUserControl, IAuth
    {
        private readonly TextEdit userNameTextEdit = new TextEdit();
        private readonly TextEdit passwordTextEdit = new TextEdit();

        public UserNameAndPassword()
        {
            Size = new Size(300, 56);
            Controls.Add(new LabelControl { Name = "userNameLabel", Text = "User name:", Location = new Point(0, 4) });
            userNameTextEdit.Name = "userNameTextEdit";
            userNameTextEdit.SetBounds(100, 0, 200, 22);
            userNameTextEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(new LabelControl { Name = "passwordLabel", Text = "Password:", Location = new Point(0, 34) });
            passwordTextEdit.Name = "passwordTextEdit";
            passwordTextEdit.SetBounds(100, 30, 200, 22);
            passwordTextEdit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            passwordTextEdit.Properties.PasswordChar = '*';
            Controls.Add(userNameTextEdit);
            Controls.Add(passwordTextEdit);
        }

        public string UserName
        {
            get { return userNameTextEdit.Text; }
            set { userNameTextEdit.Text = value; }
        }

        public string Password
        {
            get { return passwordTextEdit.Text; }
            set { passwordTextEdit.Text = value; }
        }
    }
}
