using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using ELBETO.AsureID.CardData;

namespace AsureID.Tests
{
    /// <summary>
    /// The native database on MariaDB: makes it anew with .ci/database.sh once (as .ci/run does in CI), then gives
    /// a data source with the values DA reads. The tests use a database and a Mono registry of their
    /// own (the program's name with "_tests"), set before any test runs, so what they add never
    /// reaches the database the program uses.
    /// </summary>
    internal static class NativeDatabase
    {
        private const string Key = "SOFTWARE\\ELBETO Global\\Asure ID";
        private static readonly object s_lock = new object();
        private static bool s_ready;

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void UseTestDatabase()
        {
            if ((Environment.GetEnvironmentVariable("ASUREID_DB_NAME") ?? string.Empty).EndsWith("_tests"))
                return; // a program the tests start, already on their database
            Environment.SetEnvironmentVariable("ASUREID_DB_NAME", (Environment.GetEnvironmentVariable("ASUREID_DB_NAME") ?? "asureid") + "_tests");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") ?? "/etc/mono/registry") + "_tests");
        }

        internal static void EnsureReady()
        {
            lock (s_lock)
            {
                if (s_ready)
                    return;
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (dir != null && !File.Exists(Path.Combine(dir, ".ci", "database.sh")))
                    dir = Path.GetDirectoryName(dir);
                if (dir == null)
                    throw new InvalidOperationException(".ci/database.sh not found above " + AppDomain.CurrentDomain.BaseDirectory);
                // A fresh test database each run: what an earlier run left can't change this one.
                Process.Start(new ProcessStartInfo("mysql", "-uroot -e \"DROP DATABASE IF EXISTS " + Environment.GetEnvironmentVariable("ASUREID_DB_NAME") + "\"") { UseShellExecute = false }).WaitForExit();
                Process setup = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(dir, ".ci", "database.sh") + "\"") { UseShellExecute = false });
                setup.WaitForExit();
                if (setup.ExitCode != 0)
                    throw new InvalidOperationException(".ci/database.sh failed with " + setup.ExitCode);
                iDirectorTrialFixture.WriteTrialSettings();
                s_ready = true;
            }
        }

        /// <summary>
        /// A MySQL data source built from the registry values the setup wrote.
        /// </summary>
        internal static DataSource CreateDataSource()
        {
            EnsureReady();
            RegistryKey key = Registry.LocalMachine.OpenSubKey(Key);
            DataSource dataSource = new DataSource();
            dataSource.ProviderType = DataSource.ProviderTypeEnum.MySQL;
            dataSource.DataSourceName = (string)key.GetValue("DataSource");
            dataSource.HostPort = (string)key.GetValue("DataSourcePort");
            dataSource.DatabaseName = (string)key.GetValue("DatabaseName");
            dataSource.UserID = (string)key.GetValue("DatabaseUserID");
            dataSource.Password = Environment.GetEnvironmentVariable("ASUREID_DB_PASSWORD") ?? "asureid";
            return dataSource;
        }
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>The compiler's module initializer mark (not in net48).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
