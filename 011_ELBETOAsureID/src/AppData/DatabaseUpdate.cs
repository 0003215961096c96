using System;
using System.IO;
using ELBETO.AsureID.CardData;
using ELBETO.AsureID.Common;
using MySql.Data.MySqlClient;

namespace ELBETO.AsureID.AppData
{
    /// <summary>
    /// Brings the native database up to the program's version: the schema shipped beside the
    /// program (Database\AsureID.sql, which only adds what is missing) is run against it, then
    /// the Config "Version" is set to the program's version.
    /// </summary>
    public class DatabaseUpdate
    {
        private readonly DataSource _nativeDataSource;

        public DatabaseUpdate(DataSource nativeDataSource)
        {
            _nativeDataSource = nativeDataSource;
        }

        /// <summary>
        /// The schema file the program ships.
        /// </summary>
        public static string SchemaFile
        {
            get { return Path.Combine(Path.GetDirectoryName(typeof(DatabaseUpdate).Assembly.Location), "Database", "AsureID.sql"); }
        }

        /// <summary>
        /// Updates a database older than the program. Failures go to errorMsgHandler (when
        /// given) and leave the version as it was.
        /// </summary>
        public void UpdateDatabase(Version dbVersion, Version programVersion, ErrorMessageHandler errorMsgHandler)
        {
            if (dbVersion >= programVersion)
                return;
            try
            {
                if (_nativeDataSource.ProviderType != DataSource.ProviderTypeEnum.MySQL)
                    throw new NotSupportedException(string.Format("There is no update script for {0} databases.", _nativeDataSource.ProviderType));
                using (MySqlConnection connection = new MySqlConnection(_nativeDataSource.ConnectionString))
                {
                    connection.Open();
                    new MySqlScript(connection, File.ReadAllText(SchemaFile)).Execute();
                }
                DA.Config.Update("Version", programVersion.ToString(3));
                Logging.Instance.LogEvent(typeof(DatabaseUpdate), System.Diagnostics.TraceEventType.Information,
                    string.Format("Database updated from {0} to {1}", dbVersion, programVersion));
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(typeof(DatabaseUpdate), System.Diagnostics.TraceEventType.Error, ex);
                if (errorMsgHandler != null)
                    errorMsgHandler(ex.Message);
            }
        }
    }
}
