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

        /// <summary>
        /// A SQL Server password the wizard's Finish saves, over one saved before, stays in the
        /// registry encoded, the form ConnectionParameters builds the SQL Server connection from after
        /// a restart, and not as plain text. (Finish itself ends the application, so the test makes
        /// its calls.)
        /// </summary>
        [Fact]
        public void ASqlServerPasswordTheWizardSavesIsKeptEncodedOnly()
        {
            NativeDatabase.EnsureReady();
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ELBETO Global\Asure ID", true);
            var saved = key.GetValueNames().ToDictionary(name => name, name => key.GetValue(name));
            try
            {
                ConnectionParameters.DBType = ConnectionParameters.DatabaseType.MSSQL;
                ConnectionParameters.DatabasePassword = "Secret1";
                ConnectionParameters.DatabaseUserID = "sa";
                ConnectionParameters.DataSource = "db01";
                ConnectionParameters.DatabaseName = "AsureID";
                ConnectionParameters.WriteValuesToRegistry();
                ConnectionParameters.DatabasePassword = "Secret2";
                ConnectionParameters.WriteValuesToRegistry();

                Assert.Null(key.GetValue("DatabasePassword"));
                Assert.Equal("Secret2", ELBETO.AsureID.License.KeyEncoder.Decode((string)key.GetValue("EncryptedPassword")));
            }
            finally
            {
                foreach (string name in key.GetValueNames())
                    key.DeleteValue(name);
                foreach (var value in saved)
                    key.SetValue(value.Key, value.Value);
                // The next read takes the restored values, not the ones set here.
                typeof(ConnectionParameters).GetField("Retrieved", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
            }
        }
    }
}
