using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraWizard;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.Common.Controls;
using ELBETO.AsureID.Common.Controls.WizardControls;
using ELBETO.AsureID.Common.Properties;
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

        /// <summary>The key dialog's byte-array entry (hex digits) keeps its key when "xyz" is typed and takes "0B1".</summary>
        [Fact]
        public void TheKeyDialogsByteArrayEntryRefusesWhatIsNoHex()
        {
            using (var dialog = new ELBETO.AsureID.Common.Controls.iDirector.iDirectorKeyManagementDialog())
            {
                dialog.Show();
                dialog.KeyConvertType = ELBETO.AsureID.Template.ByteConvertType.ByteArray;
                dialog.Key = "0A";
                TextBox typed = Field<Control>(dialog, "newKeyTextEdit").Controls.OfType<TextBox>().Single();
                typed.Text = "xyz";
                Assert.Equal("0A", dialog.Key);
                typed.Text = "0B1";
                Assert.Equal("0B1", dialog.Key);
            }
        }

        /// <summary>
        /// Runs the save dialog's name check, closing the message box it shows for a refused name;
        /// returns that message's text, or null when none was shown.
        /// </summary>
        private static string RefusalOf(string name, out bool valid)
        {
            string message = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    message = string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text).Where(t => t.Length > 0));
                    box.Close();
                }
            };
            timer.Start();
            try
            {
                valid = SaveTemplateDialog.TemplateNameIsValid(name);
            }
            finally
            {
                timer.Dispose();
            }
            return message;
        }

        [Fact]
        public void TemplateNamesMustBeGivenShortAndNoTableOfTheApplication()
        {
            bool valid;
            Assert.Null(RefusalOf("Visitor Badge", out valid));
            Assert.True(valid);
            Assert.Null(RefusalOf(new string('x', SaveTemplateDialog.TEMPLATE_NAME_MAX_CHARS), out valid));
            Assert.True(valid);

            Assert.NotNull(RefusalOf(string.Empty, out valid));
            Assert.False(valid);
            Assert.NotNull(RefusalOf(new string('x', SaveTemplateDialog.TEMPLATE_NAME_MAX_CHARS + 1), out valid));
            Assert.False(valid);
            // The application's own tables, in any casing.
            Assert.NotNull(RefusalOf("config", out valid));
            Assert.False(valid);
            Assert.NotNull(RefusalOf("PrinterKeyWord", out valid));
            Assert.False(valid);
        }

        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Runs an action of the wizard, closing each message box it shows (not its task dialog);
        /// gives the last message's text.
        /// </summary>
        private static object WhileClosingMessages(Func<object> action, out string message)
        {
            string shown = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                // Mono's message box paints its text, which it keeps in msgbox_text.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is TaskDialog)).ToList())
                {
                    shown = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    box.Close();
                }
            };
            timer.Start();
            try
            {
                return action();
            }
            finally
            {
                timer.Dispose();
                message = shown;
            }
        }

        /// <summary>
        /// Next from the MySQL page loads the tables of the native database (MariaDB) and goes on
        /// to the default table page; the Test Connection check reaches the same server.
        /// </summary>
        [Fact]
        public void AMySqlSourceLoadsItsTablesOnNextAndPassesTheConnectionTest()
        {
            DataSource native = NativeDatabase.CreateDataSource();
            using (var wizard = new DataSourceWizard(AsureIDLicenseLevel.Enterprise))
            {
                wizard.Show();
                var steps = Field<WizardControl>(wizard, "DSWizard");
                steps.SetNextPage();
                Field<DevExpress.XtraEditors.ListBoxControl>(wizard, "DBTypesListBox").SelectedItem = Resources.DB_TYPE_MYSQL;
                steps.SetNextPage();
                Assert.Same(Field<BaseWizardPage>(wizard, "pageMySqlConnection"), steps.SelectedPage);
                MySQLConnection page = Field<MySQLConnection>(wizard, "mySQLConnection1");
                page.ServerName = native.DataSourceName;
                page.Port = native.HostPort;
                page.DatabaseName = native.DatabaseName;
                page.UserName = native.UserID;
                page.Password = native.Password;

                string message;
                WhileClosingMessages(() => { steps.SetNextPage(); return null; }, out message);
                Assert.Null(message);
                Assert.Same(Field<BaseWizardPage>(wizard, "defaultTableSelectPage"), steps.SelectedPage);
                Assert.Contains("Config", wizard.InternalDataSource.Tables.Keys, StringComparer.OrdinalIgnoreCase);
                Assert.True(wizard.TestConnection());
                // Card Design and the data view manager make their source from the connection
                // string Finish builds.
                string connection = (string)typeof(DataSourceWizard).GetMethod("BuildConnectionString", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(wizard, null);
                Assert.Equal(native.DataSourceName, new DataSource { ConnectionString = connection }.DataSourceName);
            }
        }

        /// <summary>
        /// Loading the tables of an LDAP source whose server does not answer ends in the wizard's
        /// error message, and the wizard stays on its page. (On Mono the wizard's connection
        /// string builder, OleDbConnectionStringBuilder, fails before the server is asked; the
        /// error takes the same way to the user.)
        /// </summary>
        [Fact]
        public void LoadingAnLdapSourceWithNoServerReportsTheFailure()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int closedPort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            using (var wizard = new DataSourceWizard(AsureIDLicenseLevel.Enterprise))
            {
                wizard.Show();
                Field<DevExpress.XtraEditors.ListBoxControl>(wizard, "DBTypesListBox").SelectedItem = Resources.DB_TYPE_LDAP;
                Field<Control>(wizard, "txtLDAPHost").Text = "127.0.0.1";
                Field<Control>(wizard, "txtLDAPport").Text = closedPort.ToString();
                Field<Control>(wizard, "txtLDAPObjectClass").Text = "person";
                Field<Control>(wizard, "txtLDAPKey").Text = "uid";

                string message;
                bool loaded = (bool)WhileClosingMessages(() => typeof(DataSourceWizard).GetMethod("InitializeDataSources", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(wizard, null), out message);
                Assert.False(loaded);
                Assert.False(string.IsNullOrWhiteSpace(message));
            }
        }

        [Fact]
        public void OptionsDialogWithTheAdvancedPrintingPageFitsA1024x768Screen()
        {
            NativeDatabase.EnsureReady();
            ELBETO.AsureID.AppData.DA.Database.Open();
            using (var dialog = new ELBETO.RibbonApp.OptionsDialog())
            {
                dialog.Add(new ELBETO.AsureID.Common.Controls.Options.OptionsAdvancedPrintingControl());
                Assert.InRange(dialog.Width, 1, 1024);
                Assert.InRange(dialog.Height, 1, 768);
            }
        }

        [Fact]
        public void TheRenderingPageListsEachImageFormatOnce()
        {
            NativeDatabase.EnsureReady();
            ELBETO.AsureID.AppData.DA.Database.Open();
            using (var page = new ELBETO.AsureID.Common.Controls.Options.OptionsRenderingControl())
            {
                var formats = Field<DevExpress.XtraEditors.RadioGroup>(page, "defaultImageFormatRadioGroup").Properties.Items.Cast<DevExpress.XtraEditors.Controls.RadioGroupItem>().Select(i => i.Description).ToList();
                Assert.Equal(new[] { ".JPG", ".BMP", ".PNG", ".GIF", ".TIF" }, formats);
            }
        }
    }
}
