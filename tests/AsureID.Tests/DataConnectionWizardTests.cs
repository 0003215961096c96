using System.Linq;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.CardData;
using Microsoft.Win32;
using Xunit;

namespace AsureID.Tests
{
    public class DataConnectionWizardTests
    {
        /// <summary>
        /// What the wizard's Finish writes for the built-in database, through the same calls, is what
        /// DA opens next. (Finish itself ends the application, so the test makes its calls.)
        /// </summary>
        [Fact]
        public void SettingsTheWizardWritesAreTheOnesDAReads()
        {
            NativeDatabase.EnsureReady();
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ELBETO Global\Asure ID", true);
            var saved = key.GetValueNames().ToDictionary(name => name, name => key.GetValue(name));
            try
            {
                ConnectionParameters.DBType = ConnectionParameters.DatabaseType.MSACCESS;
                ConnectionParameters.DataSource = "/tmp/Built-in/AsureID.mdb";
                ConnectionParameters.WriteValuesToRegistry();

                DataSource native = DA.CreateNativeDataSource();
                Assert.Equal(DataSource.ProviderTypeEnum.Jet, native.ProviderType);
                Assert.Equal("/tmp/Built-in/AsureID.mdb", native.DataSourceName);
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
