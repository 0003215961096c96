using System;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Xunit;

namespace AsureID.Tests
{
    public class CompactNativeAccessDatabaseTests
    {
        [Fact]
        public void WizardSaysItHandlesAccessOnlyWhenTheNativeDatabaseIsMariaDb()
        {
            NativeDatabase.EnsureReady();
            Assembly program = Assembly.Load("CompactNativeAccessDatabase");
            string expected = new ResourceManager("ELBETO.AsureID.CompactNativeAccessDatabase.Properties.Resources", program).GetString("NativeDsNotAccess");
            using (Form wizard = (Form)Activator.CreateInstance(program.GetType("ELBETO.AsureID.CompactNativeAccessDatabase.CompactDatabaseWizard")))
            {
                wizard.Show();
                Assert.Equal(expected, wizard.Controls.Find("warningLabel", true)[0].Text);
            }
        }
    }
}
