using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.CardData;
using Microsoft.Win32;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>
    /// Runs on its own: while it runs, the registry's connection values are the wizard's.
    /// </summary>
    [CollectionDefinition("Native database registry", DisableParallelization = true)]
    public class NativeDatabaseRegistryCollection
    {
    }

    [Collection("Native database registry")]
    public class DataConnectionWizardTests
    {
        [Fact]
        public void FinishingWithTheBuiltInDatabaseWritesTheSettingsDAReads()
        {
            NativeDatabase.EnsureReady();
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ELBETO Global\Asure ID", true);
            var saved = key.GetValueNames().ToDictionary(name => name, name => key.GetValue(name));
            try
            {
                DA.Database.PreOpen();
                Assembly program = Assembly.Load("DataConnectionWizard");
                using (Form wizard = (Form)Activator.CreateInstance(program.GetType("ELBETO.AsureID.DataConnectionWizard.XtraDMWizard")))
                {
                    wizard.Show();
                    // Welcome, database type (the trial offers the built-in database only), finish.
                    for (int page = 0; page < 3; page++)
                        ((IButtonControl)wizard.AcceptButton).PerformClick();
                }
                DataSource native = DA.CreateNativeDataSource();
                Assert.Equal(DataSource.ProviderTypeEnum.Jet, native.ProviderType);
                Assert.EndsWith("AsureID.mdb", native.DataSourceName);
            }
            finally
            {
                foreach (string name in key.GetValueNames())
                    key.DeleteValue(name);
                foreach (var value in saved)
                    key.SetValue(value.Key, value.Value);
            }
        }
    }
}
