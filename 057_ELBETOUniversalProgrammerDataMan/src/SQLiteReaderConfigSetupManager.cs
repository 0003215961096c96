/*
 * Persists ReaderConfigPluginInfo records in the ReaderConfigPlugin table, keyed by FullClassName,
 * using the connection string of the SQLiteDataManager given to the constructor. The HiveFileNames
 * array is written as one '|'-separated string by Save. Load and ListAll split it back, or fall
 * back to ReaderConfigPluginManager.CONFIG_CARD_PROGRAMMER_APP when the column does not hold a
 * string. Save logs any exception and returns false, while the other methods let exceptions
 * propagate. ListAll returns its entries keyed and sorted by PluginName.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;

using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DataManager
{
    public class SQLiteReaderConfigSetupManager : IReaderConfigSetupManager
    {
        #region Data
        /// <summary>
        /// ConnectionString is read from this manager on every call rather than cached here.
        /// </summary>
        private SQLiteDataManager _dataManager = null;
        #endregion

        #region Constructors
        public SQLiteReaderConfigSetupManager(SQLiteDataManager dataManager)
        {
            _dataManager = dataManager;
        }
        #endregion

        #region ReadCardConfigPluginManager Members

        /// <summary>
        /// Load
        /// </summary>
        /// <param name="className">Full classname</param>
        /// <returns></returns>
        public ReaderConfigPluginInfo Load(string className)
        {
            // Returns null when no row has this class name, and the first row otherwise.
            string strSQL = "SELECT * FROM ReaderConfigPlugin WHERE FullClassName = @id";

            using (SQLiteConnection connection = new SQLiteConnection(_dataManager.ConnectionString))
            {
                using (SQLiteCommand cmd = new SQLiteCommand(strSQL, connection))
                {
                    cmd.Parameters.AddWithValue("@id", className);
                    connection.Open();

                    using (SQLiteDataReader rdr = cmd.ExecuteReader())
                    {
                        if (rdr.Read())
                        {
                            ReaderConfigPluginInfo readCfgPluginInfo = new ReaderConfigPluginInfo();
                            readCfgPluginInfo.FullClassName = (string)rdr["FullClassName"];
                            readCfgPluginInfo.FileLocation = (string)rdr["FileLocation"];
                            readCfgPluginInfo.PluginName = (string)rdr["PluginName"];
                            // The bool cast needs the provider to return Boolean for this column;
                            // any other boxed type throws.
                            readCfgPluginInfo.Enabled = (bool)rdr["Enabled"];

                            // A NULL column comes back as DBNull, which is not a string, so it
                            // takes the fallback. A stored "a|b|" splits to ["a","b"], because
                            // RemoveEmptyEntries drops the piece after Save's trailing separator.
                            var HiveFileNames = rdr["HiveFileName"];
                            readCfgPluginInfo.HiveFileNames = (HiveFileNames != null && HiveFileNames is string) ?
                                (HiveFileNames as string).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries) :
                                ReaderConfigPluginManager.CONFIG_CARD_PROGRAMMER_APP;

                            return readCfgPluginInfo;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="rdrCnfgPluginInfo"></param>
        public bool Save(ReaderConfigPluginInfo rdrCnfgPluginInfo)
        {
            // Upsert keyed on FullClassName. Count 0 leads to an INSERT of all five columns;
            // otherwise every column except FullClassName is updated.
            string strSQL = "SELECT Count(*) FROM ReaderConfigPlugin WHERE FullClassName = @id";
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(_dataManager.ConnectionString))
                {
                    SQLiteCommand cmd = new SQLiteCommand(strSQL, connection);
                    cmd.Parameters.AddWithValue("@id", rdrCnfgPluginInfo.FullClassName);
                    connection.Open();

                    if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                    {
                        strSQL = @"INSERT INTO ReaderConfigPlugin (FullClassName, FileLocation, PluginName, Enabled, HiveFileName) " +
                            "VALUES(@id, @filelocation, @pluginname, @enabled, @hiveFileName)";
                    }
                    else
                    {
                        strSQL = @"UPDATE ReaderConfigPlugin SET FileLocation=@filelocation, PluginName=@pluginname, " +
                            "Enabled=@enabled, HiveFileName=@hiveFileName WHERE FullClassName=@id";
                    }

                    // A new command on the open connection, so all parameters are bound again.
                    cmd = new SQLiteCommand(strSQL, connection);
                    cmd.Parameters.AddWithValue("@id", rdrCnfgPluginInfo.FullClassName);
                    cmd.Parameters.AddWithValue("@filelocation", rdrCnfgPluginInfo.FileLocation);
                    cmd.Parameters.AddWithValue("@pluginname", rdrCnfgPluginInfo.PluginName);
                    cmd.Parameters.AddWithValue("@enabled", rdrCnfgPluginInfo.Enabled);

                    // Each name is followed by '|', so ["a","b"] is stored as "a|b|". An empty
                    // array is stored as an empty string, which Load then splits into an empty
                    // array rather than the fallback.
                    var strbHiveFileName = new System.Text.StringBuilder();
                    foreach (var fileName in rdrCnfgPluginInfo.HiveFileNames)
                    {
                        strbHiveFileName.Append(fileName);
                        strbHiveFileName.Append('|');
                    }
                    cmd.Parameters.AddWithValue("@hiveFileName", strbHiveFileName.ToString());

                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as opening the connection, a null HiveFileNames or the SQL
                // itself, is logged with this instance as the source and reported only as false.
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return false;
            }
        }

        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="rdrCnfgPluginInfo"></param>
        public void Delete(ReaderConfigPluginInfo rdrCnfgPluginInfo)
        {
            // Only FullClassName is used to match; the other fields of the argument are ignored.
            string strSQL = "DELETE FROM ReaderConfigPlugin WHERE FullClassName=@id";

            using (SQLiteConnection connection = new SQLiteConnection(_dataManager.ConnectionString))
            {
                SQLiteCommand cmd = new SQLiteCommand(strSQL, connection);
                cmd.Parameters.AddWithValue("@id", rdrCnfgPluginInfo.FullClassName);
                connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
        }

        /// <summary>
        /// ListAll
        /// </summary>
        /// <returns></returns>
        public SortedList<string, ReaderConfigPluginInfo> ListAll()
        {
            // Same as ListAll(false), which includes disabled plugins.
            return this.ListAll(false);
        }

        /// <summary>
        /// ListAll
        /// </summary>
        /// <param name="EnabledOnly"></param>
        /// <returns></returns>
        public SortedList<string, ReaderConfigPluginInfo> ListAll(bool EnabledOnly)
        {
            string strSql;
            // With EnabledOnly, only rows whose Enabled value compares equal to 1 are returned.
            if (EnabledOnly)
                strSql = "SELECT * FROM ReaderConfigPlugin WHERE Enabled=1";
            else
                strSql = "SELECT * FROM ReaderConfigPlugin";

            SortedList<string, ReaderConfigPluginInfo> readerConfigPluginInfoList = new SortedList<string, ReaderConfigPluginInfo>();

            using (SQLiteConnection connection = new SQLiteConnection(_dataManager.ConnectionString))
            {
                SQLiteCommand cmd = new SQLiteCommand(strSql, connection);
                connection.Open();

                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        ReaderConfigPluginInfo readCfgPluginInfo = new ReaderConfigPluginInfo();
                        readCfgPluginInfo.FullClassName = (string)rdr["FullClassName"];
                        readCfgPluginInfo.FileLocation = (string)rdr["FileLocation"];
                        readCfgPluginInfo.PluginName = (string)rdr["PluginName"];
                        readCfgPluginInfo.Enabled = (bool)rdr["Enabled"];

                        var HiveFileNames = rdr["HiveFileName"];
                        readCfgPluginInfo.HiveFileNames = (HiveFileNames != null && HiveFileNames is string) ?
                            (HiveFileNames as string).Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries) :
                            ReaderConfigPluginManager.CONFIG_CARD_PROGRAMMER_APP;

                        // SortedList.Add throws ArgumentException on a duplicate key, so two rows
                        // with the same PluginName make ListAll fail, even though the table's key
                        // is FullClassName.
                        readerConfigPluginInfoList.Add(readCfgPluginInfo.PluginName, readCfgPluginInfo);
                    }
                }

                cmd.Dispose();
            }
            return readerConfigPluginInfoList;
        }

        /// <summary>
        /// Counts all rows, enabled or not.
        /// </summary>
        public int Count()
        {
            string strSQL = "SELECT Count(*) FROM ReaderConfigPlugin";
            int count = 0;

            using (SQLiteConnection connection = new SQLiteConnection(_dataManager.ConnectionString))
            {
                SQLiteCommand cmd = new SQLiteCommand(strSQL, connection);
                connection.Open();
                count = Convert.ToInt32(cmd.ExecuteScalar());
                cmd.Dispose();
            }
            return count;
        }

        /// <summary>
        /// Removes every plugin row.
        /// </summary>
        public void DeleteAll()
        {
            string strSQL = "DELETE FROM ReaderConfigPlugin";

            using (SQLiteConnection connection = new SQLiteConnection(_dataManager.ConnectionString))
            {
                SQLiteCommand cmd = new SQLiteCommand(strSQL, connection);
                connection.Open();
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
        }
        #endregion
    }
}
