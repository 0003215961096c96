using System.Windows.Forms;
using ELBETO.AsureID.Common.Controls;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>The common library's dialogs (part 002).</summary>
    public class CommonDialogTests
    {
        [Fact]
        public void NewPasswordMustBeLongEnoughAndConfirmedBeforeTheDialogClosesWithOk()
        {
            var dialog = new ChangePasswordDialog { MinPasswordLength = 8 };
            Control newPassword = dialog.Controls["newPasswdTextEdit"], confirm = dialog.Controls["confirmNewPasswdTextEdit"];
            dialog.Show();

            // Each attempt is an OK click: a refused close sets DialogResult back to None.
            newPassword.Text = confirm.Text = "short";
            dialog.DialogResult = DialogResult.OK;
            dialog.Close();
            Assert.False(dialog.IsDisposed);
            Assert.Contains("8", dialog.StatusText);

            newPassword.Text = "long enough";
            confirm.Text = "long enougH";
            dialog.DialogResult = DialogResult.OK;
            dialog.Close();
            Assert.False(dialog.IsDisposed);
            Assert.DoesNotContain("8", dialog.StatusText);

            confirm.Text = "long enough";
            dialog.DialogResult = DialogResult.OK;
            dialog.Close();
            Assert.True(dialog.IsDisposed);
            Assert.Equal("long enough", dialog.NewPassword);
        }
    }
}
