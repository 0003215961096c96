/*
 * MySQL / MariaDB Connector
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;
using ELBETO.AsureID.ImportExportUtil.Properties;

namespace ELBETO.AsureID.ImportExportUtil.DBDataConnectors
{
    /// <summary>
    /// Connector for the native database when it is MySQL (DatabaseType MYSQL): the import's target,
    /// written like the SQL Server connector with the MySql.Data types.
    /// </summary>
    public class MySQLDBDataConnector : DBDataConnector
    {
        /// <summary>
        /// Backs the MySQL connector's table access with MySqlClient types. The command properties
        /// and the adapters all share one lazily created connection, whose connection string is
        /// rebuilt from the DataSourceName, DBPort, DatabaseName, UserName and Password properties
        /// whenever it is not open. GetTableInfo reads the target table's column schema, and
        /// GetKeys reads the values of the primary-key link's target column. Both quote identifiers
        /// with backticks and wrap the connection in a using block, so it is disposed after each
        /// read.
        /// </summary>
        internal override char[] QuoteCharacter
        {
            // Both entries are the backtick, the identifier quote MySQL uses, so the opening and
            // closing quotes are the same character.
            get { return new char[] { '`', '`' }; }
        }

        public override DbCommand InsertCommand
        {
            get
            {
                // The command is created once and then reused. It keeps the connection object that
                // the getter returned at that moment.
                if (m_InsertCommand == null)
                {
                    m_InsertCommand = new MySqlCommand();
                    m_InsertCommand.Connection = this.Connection;
                }
                return m_InsertCommand;
            }
            set { m_InsertCommand = value; }
        }

        public override DbCommand UpdateCommand
        {
            get
            {
                if (m_UpdateCommand == null)
                {
                    m_UpdateCommand = new MySqlCommand();
                    m_UpdateCommand.Connection = this.Connection;
                }
                return m_UpdateCommand;
            }
            set { m_UpdateCommand = value; }
        }

        public override DbConnection Connection
        {
            get
            {
                if (m_Connection == null)
                {
                    m_Connection = new MySqlConnection();
                }

                // The connection string is set only while the connection is closed.
                if (m_Connection.State != ConnectionState.Open)
                    m_Connection.ConnectionString = BuildConnectionString();

                return m_Connection;
            }
        }

        public override string BuildConnectionString()
        {
            MySqlConnectionStringBuilder builder = new MySqlConnectionStringBuilder();
            builder.Server = this.DataSourceName;
            // Port is set only when DBPort has text; otherwise the builder's default port stays.
            // uint.Parse turns "3306" into 3306, but it throws on "abc" or "-1".
            if (!String.IsNullOrEmpty(this.DBPort))
                builder.Port = uint.Parse(this.DBPort);
            builder.Database = this.DatabaseName;
            builder.UserID = this.UserName;
            builder.Password = this.Password;
            return builder.ConnectionString;
        }

        protected override void AddParameter(string ParameterName, DbType type, ref DbCommand command)
        {
            MySqlParameter parameter = new MySqlParameter();
            parameter.ParameterName = ParameterName;
            // Binary parameters are typed as LongBlob, MySQL's largest blob type, instead of going
            // through the generic DbType mapping.
            if (type == DbType.Binary)
                parameter.MySqlDbType = MySqlDbType.LongBlob;
            else
                parameter.DbType = type;
            command.Parameters.Add(parameter);
        }

        protected override DbDataAdapter CreateDataAdapter(string TableName, List<string> keys, DbConnection dbConn)
        {
            return new MySqlDataAdapter(this.CreateReadDataSelectStatement(TableName, keys), (MySqlConnection)this.Connection);
        }

        public override TableInfo GetTableInfo()
        {
            DataTable table = new DataTable(TableName);
            try
            {
                using (this.Connection)
                {
                    // FillSchema with SchemaType.Source adds the table's columns and key
                    // information but loads no rows.
                    new MySqlDataAdapter(string.Format("Select * from {0}", QuoteString(this.TableName)), (MySqlConnection)this.Connection).FillSchema(table, SchemaType.Source);
                }
            }
            catch (Exception)
            {
                // What could be read is returned.
            }
            // If the schema read failed, the table passed on may have only some of its columns, or
            // none.
            return this.GetTableInfo(table);
        }

        protected override List<string> GetKeys()
        {
            List<string> keys = new List<string>();
            DataTable keyTable = new DataTable(TableName);
            try
            {
                using (this.Connection)
                {
                    // Only the key column is selected. Each row's first value is stored as text,
                    // so a DBNull becomes an empty string.
                    new MySqlDataAdapter(string.Format("Select {0} from {1}", QuoteString(GetPKLink().TargetColumn.DBFieldName), QuoteString(this.TableName)), (MySqlConnection)this.Connection).Fill(keyTable);
                    foreach (DataRow row in keyTable.Rows)
                        keys.Add(row[0].ToString());
                }
            }
            catch (Exception)
            {
                // The listeners get the error message first, and the bare throw then passes on the
                // original exception with its stack trace.
                OnImportExportEvent(new ImportExportEventArgs(Resources.ErrorRetrievingKeyValues));
                throw;
            }
            return keys;
        }
    }
}
