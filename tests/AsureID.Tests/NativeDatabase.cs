using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using ELBETO.AsureID.CardData;

namespace AsureID.Tests
{
    /// <summary>
    /// The native database on MariaDB: runs .ci/database.sh once when the registry does not
    /// point at it yet (as .ci/run does in CI), then gives a data source with the values DA reads.
    /// </summary>
    internal static class NativeDatabase
    {
        private const string Key = "SOFTWARE\\ELBETO Global\\Asure ID";
        private static readonly object s_lock = new object();
        private static bool s_ready;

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
                Process setup = Process.Start(new ProcessStartInfo("bash", "\"" + Path.Combine(dir, ".ci", "database.sh") + "\"") { UseShellExecute = false });
                setup.WaitForExit();
                if (setup.ExitCode != 0)
                    throw new InvalidOperationException(".ci/database.sh failed with " + setup.ExitCode);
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
