/*
 * Implements the shared DBDataConnector contract against an Oracle database through
 * System.Data.OracleClient. One OracleConnection is created lazily and reused, and its connection
 * string is rebuilt from BuildConnectionString whenever it is not open, so TNS, host or credential
 * changes apply at the next Open. The insert, update and delete commands are lazily bound to that
 * same connection. The data-access methods open the connection themselves and close or dispose it
 * when they finish. Parameters use Oracle's colon bind syntax from QuoteParameter, and the
 * AS_Template lookups return stored template bytes, template names and their table names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OracleClient;
using System.Text;
using ELBETO.AsureID.ImportExportUtil.Properties;

namespace ELBETO.AsureID.ImportExportUtil.DBDataConnectors
{

    public class OracleDBDataConnector : DBDataConnector
    {
        /// <summary>
        /// Double quotes are Oracle's delimiter for identifiers, which keeps mixed-case names and
        /// names containing spaces intact when they are quoted.
        /// </summary>
        internal override char[] QuoteCharacter
        {
            get { return new char[] { '"', '"' }; }
        }

        public override DbCommand InsertCommand
        {
            get
            {
                // The command is created once, on first use, and bound to the shared Connection; a
                // command assigned through the setter replaces it and is then returned as is.
                if (m_InsertCommand == null)
                {
                    m_InsertCommand = new OracleCommand() { Connection = (OracleConnection)Connection };
                }
                return m_InsertCommand;
            }
            set
            {
                m_InsertCommand = value;
            }
        }

        public override DbCommand UpdateCommand
        {
            get
            {
                // Same lazy creation as InsertCommand, bound to the same shared connection.
                if (m_UpdateCommand == null)
                {
                    m_UpdateCommand = new OracleCommand() { Connection = (OracleConnection)Connection };
                }
                return m_UpdateCommand;
            }
            set
            {
                m_UpdateCommand = value;
            }
        }

        public override DbCommand DeleteCommand
        {
            get
            {
                // Same lazy creation as InsertCommand; DeleteData reuses this one command for
                // every key it deletes.
                if (m_DeleteCommand == null)
                {
                    m_DeleteCommand = new OracleCommand() { Connection = (OracleConnection)Connection };
                }
                return m_DeleteCommand;
            }
            set
            {
                m_DeleteCommand = value;
            }
        }

        public override DbConnection Connection
        {
            get
            {
                // Only one OracleConnection instance is ever created here, and later calls return
                // that same object, even after a using block elsewhere in this class has disposed
                // it.
                if (m_Connection == null)
                {
                    m_Connection = new OracleConnection();
                }
                // The string is rebuilt on every access while the connection is not open, so a
                // settings change takes effect at the next Open; an open connection keeps the
                // string it was opened with.
                if (m_Connection.State != ConnectionState.Open)
                {
                    m_Connection.ConnectionString = BuildConnectionString();
                }
                return m_Connection;
            }
        }
        public override DataAdapter Adapter
        {
            get
            {
                if (m_Adapter == null)
                {
                    m_Adapter = new OracleDataAdapter();
                }
                return m_Adapter;
            }
            set
            {
                m_Adapter = value;
            }
        }

        protected override DbDataAdapter CreateDataAdapter(string TableName, List<string> keys, DbConnection dbConn)
        {
            // The adapter is tied to this class's own Connection, with its select text built by
            // the base class from the table name and key list.
            return new OracleDataAdapter(base.CreateReadDataSelectStatement(TableName, keys), (OracleConnection)Connection);
        }

        public override void DeleteData(System.Collections.ArrayList KeyValues)
        {
            // Deletes one row per entry of KeyValues, matching on the primary-key link's source
            // column; each value gets its own open and dispose cycle, so a failing value is
            // reported and the loop moves on to the next.
            this.OnImportExportEvent(new ImportExportEventArgs("Removing Rows for Archive."));
            Linker KeyLink = GetPKLink();
            foreach (object Value in KeyValues)
            {
                // Parameters are cleared first because the same DeleteCommand is reused for every
                // key value.
                DeleteCommand.Parameters.Clear();

                // The using block disposes the shared connection at the end of each pass; the next
                // pass gets the same instance back from Connection with its string rebuilt.
                using (Connection)
                {
                    try
                    {

                        Connection.Open();

                        DeleteCommand.CommandText = CreateDeleteStatement();
                        // The bind name comes from QuoteParameter, so a key column named "Card Id"
                        // binds as ":Card_SP_Id".
                        DeleteCommand.Parameters.Add(new OracleParameter(QuoteParameter(KeyLink.SourceColumn.Name), Value));


                        // Only statements that affect at least one row add to DeletedRecords, so a
                        // key that is not in the table is not counted.
                        if (DeleteCommand.ExecuteNonQuery() > 0)
                        {
                            DeletedRecords++;
                        }

                    }
                    catch (Exception x)
                    {
                        OnImportExportEvent(new ImportExportEventArgs("Error Deleting Data row"));
                        OnImportExportEvent(new ImportExportEventArgs(x.Message));
                    }

                }
            }
            // DeletedRecords is not reset in this method, so the reported total also carries any
            // count the instance already held.
            this.OnImportExportEvent(new ImportExportEventArgs(String.Format("Removed {0} Rows", DeletedRecords)));
        }

        public override TableInfo GetTableInfo()
        {
            DataTable dt = new DataTable(this.TableName);

            // Any failure is swallowed, leaving dt with only its table name and no columns; the
            // base method then builds the TableInfo from that empty table.
            try
            {
                using (Connection)
                {
                    if (Connection.State != ConnectionState.Open)
                    {
                        Connection.Open();
                    }

                    string strCommand = string.Empty;

                    OracleDataAdapter dAp = new OracleDataAdapter(String.Format("Select * from {0}", QuoteString(TableName)), (OracleConnection)Connection);

                    // FillSchema reads only column metadata from the query into dt, not the rows.
                    dAp.FillSchema(dt, System.Data.SchemaType.Source);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (Connection.State != ConnectionState.Closed)
                {
                    Connection.Close();
                }
            }
            return base.GetTableInfo(dt);
        }

        /// <summary>
        /// Chooses between the two Data Source forms built in BuildConnectionString.
        /// </summary>
        public bool UseTnsName
        {
            get;
            set;
        }

        public string TnsName
        {
            get;
            set;
        }

        public override string BuildConnectionString()
        {
            StringBuilder sb = new StringBuilder();
            if (UseTnsName)
            {
                // A TNS alias is passed as the whole Data Source and resolved by the Oracle
                // client's own naming configuration.
                sb.AppendFormat("Data Source={0};", this.TnsName);
            }
            else
            {
                // Otherwise a full connect descriptor is built with DataSourceName as host, DBPort
                // as port and DatabaseName as service name; host dbhost, port 1521 and service
                // ORCL give (HOST=dbhost)(PORT=1521) and (SERVICE_NAME=ORCL).
                sb.AppendFormat("Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})))(CONNECT_DATA=(SERVER=DEDICATED)(SERVICE_NAME={2})));", DataSourceName, DBPort, DatabaseName); 
            }

            sb.AppendFormat("User ID={0};", UserName);
            // The password is the last pair, so the finished string has no trailing semicolon.
            sb.AppendFormat("Password={0}", Password);

            return sb.ToString();
        }

        public override List<string> GetTableNames()
        {
            List<string> TableNames = new List<string>();
            using (Connection)
            {
                if (Connection.State != ConnectionState.Open)
                {
                    Connection.Open();
                }

                // The Tables collection lists tables of every owner the login can see; only rows
                // whose owner equals UserName, compared in upper case, are kept, so a login typed
                // in any case still matches Oracle's upper-case owner names.
                DataTable oracleTables = Connection.GetSchema("Tables");
                foreach (DataRow table in oracleTables.Rows)
                {
                    string tablename = table["table_name"].ToString();
                    string tableType = table["type"].ToString();
                    if (table["owner"].ToString().ToUpper() == this.UserName.ToUpper())
                    {
                        TableNames.Add(tablename);
                    }
                }
            }
            return TableNames;
        }

        protected override void AddParameter(string ParameterName, DbType type, ref DbCommand command)
        {
            OracleParameter Parameter;
            if (type == DbType.Binary)
            {
                // Binary columns are bound with the provider's LongRaw type.
                Parameter = new OracleParameter(ParameterName, OracleType.LongRaw);
            }
            else
            {
                Parameter = new OracleParameter(ParameterName, type);
            }

            command.Parameters.Add(Parameter);
        }

        protected override object GetNullImage()
        {
            return ELBETO.AsureID.Common.Global.GetNullImageBytes();
        }

        protected override string QuoteParameter(string ColumnName)
        {
            // Oracle bind names take a colon prefix, and each space becomes _SP_ so the name stays
            // one token: "First Name" gives ":First_SP_Name".
            if (ColumnName.Contains(" "))
            {
                ColumnName = ColumnName.Replace(" ", "_SP_");
            }
            return ":" + ColumnName;
        }

        protected override List<string> GetKeys()
        {
            // Selects only the primary-key link's target column and returns its values as strings
            // in row order; an empty table gives an empty list.
            List<string> KeyValues = new List<string>();
            DataTable dt = new DataTable(this.TableName);

            try
            {
                using (Connection)
                {
                    string strCommand = string.Empty;

                    OracleDataAdapter dAp = new OracleDataAdapter(String.Format("Select {0} from {1}", QuoteString(GetPKLink().TargetColumn.DBFieldName), QuoteString(TableName)), (OracleConnection)Connection);
                    if (Connection.State != ConnectionState.Open)
                    {
                        Connection.Open();
                    }

                    dAp.Fill(dt);

                    if (dt.Rows.Count > 0)
                    {
                        foreach (DataRow Dr in dt.Rows)
                        {
                            KeyValues.Add(Dr[0].ToString());
                        }
                    }
                }

            }
            catch (Exception)
            {
                OnImportExportEvent(new ImportExportEventArgs(Properties.Resources.ErrorRetrievingKeyValues));
                // The failure is reported through the event first and then rethrown, so the caller
                // still receives the original exception.
                throw;
            }
            finally
            {
                if (Connection.State != ConnectionState.Closed)
                {
                    Connection.Close();
                }
            }
            return KeyValues;
        }

        protected override string CreateInsertStatement()
        {

            StringBuilder InsertStatement = new StringBuilder();

            // Columns are listed in two passes, ordinary links first and file-import links after
            // them, and the VALUES list repeats that order; links A (file import), B and C give
            // columns B, C, A bound to :B, :C, :A.
            InsertStatement.AppendFormat("Insert into {0} ( ", QuoteString(TableName));

            List<string> columnners = new List<string>();
            string[] parameterNameArray = new string[LinkArray.Length];

            for (int Q = 0; Q < LinkArray.Length; Q++)
            {
                if (!LinkArray[Q].IsFileImport)
                {
                    columnners.Add(LinkArray[Q].TargetColumn.DBFieldName);
                }
            }

            for (int Q = 0; Q < LinkArray.Length; Q++)
            {
                if (LinkArray[Q].IsFileImport)
                {
                    columnners.Add(LinkArray[Q].TargetColumn.DBFieldName);
                }
            }

            for (int i = 0; i < columnners.Count; i++)
            {
                InsertStatement.Append(QuoteString(columnners[i]));
                if (i != columnners.Count - 1)
                {
                    InsertStatement.Append(", ");
                }
            }

            InsertStatement.Append(") VALUES (");

            for (int i = 0; i < columnners.Count; i++)
            {
                InsertStatement.Append(QuoteParameter(columnners[i]));
                if (i != columnners.Count - 1)
                {
                    InsertStatement.Append(", ");
                }
            }

            InsertStatement.Append(")");

            return (InsertStatement.ToString());
        }

        public override byte[] RetrieveAID5Template(string templateName)
        {
            // Looks the template up by AName through a bound parameter and returns the TmpFile
            // bytes of the first matching row, or null when no row matches.
            byte[] Template = null;

            using (Connection)
            {

                try
                {
                    DataTable dtTemplate = new DataTable();

                    // The identifiers here are left unquoted, unlike this class's double-quote
                    // QuoteCharacter.
                    OracleCommand retrieveTemplateCommand = new OracleCommand(String.Format("Select * FROM AS_Template where AName={0}", QuoteParameter("AName")), (OracleConnection)Connection);
                    retrieveTemplateCommand.Parameters.Add(new OracleParameter(QuoteParameter("AName"), templateName));

                    OracleDataAdapter adp = new OracleDataAdapter(retrieveTemplateCommand);

                    if (Connection.State != ConnectionState.Open)
                    {
                        Connection.Open();
                    }

                    adp.Fill(dtTemplate);
                    if (dtTemplate.Rows.Count > 0)
                    {
                        // If several rows share the same AName, only the first is used.
                        Template = (byte[])dtTemplate.Rows[0]["TmpFile"];
                    }
                }
                catch (OracleException x)
                {
                    // Only OracleException is wrapped with the connection-error message; any other
                    // exception passes through unchanged.
                    throw new Exception(Properties.Resources.ErrorConnectingToDatabase, x);
                }
                finally
                {
                    if (Connection.State != ConnectionState.Closed)
                    {
                        Connection.Close();
                    }
                }
            }
            return Template;
        }

        public override List<string> RetrieveAID5TemplateNames()
        {
            // Returns every AName in AS_Template in reader order, each converted with ToString; an
            // empty table gives an empty list.
            List<string> TemplateNames = new List<string>();

            using (Connection)
            {
                try
                {
                    OracleCommand retrieveTemplateCommand = new OracleCommand();
                    retrieveTemplateCommand.CommandText = "Select AName from AS_Template";
                    retrieveTemplateCommand.Connection = (OracleConnection)Connection;
                    if (Connection.State != ConnectionState.Open)
                    {
                        Connection.Open();
                    }
                    
                    OracleDataReader dr = retrieveTemplateCommand.ExecuteReader();

                    while (dr.Read())
                    {
                        TemplateNames.Add(dr[0].ToString());
                    }

                }
                catch (OracleException x)
                {
                    throw new Exception(Properties.Resources.ErrorConnectingToDatabase, x);
                }
                finally
                {
                    if (Connection.State != ConnectionState.Closed)
                    {
                        Connection.Close();
                    }
                }
            }
            return TemplateNames;
        }

        public override string RetrieveAID5TemplateTableName(string TemplateName)
        {
            // Same bound lookup as RetrieveAID5Template, but returns the first row's TableName, or
            // an empty string when no row matches.
            string tableName = string.Empty;
            using (Connection)
            {
                try
                {
                    DataTable dtTemplate = new DataTable();

                    OracleCommand retrieveTemplateCommand = new OracleCommand(String.Format("Select * FROM AS_Template where AName={0}", QuoteParameter("AName")), (OracleConnection)Connection);
                    retrieveTemplateCommand.Parameters.Add(new OracleParameter(QuoteParameter("AName"), TemplateName));

                    OracleDataAdapter adp = new OracleDataAdapter(retrieveTemplateCommand);

                    if (Connection.State != ConnectionState.Open)
                    {
                        Connection.Open();
                    }

                    adp.Fill(dtTemplate);
                    if (dtTemplate.Rows.Count > 0)
                    {
                        tableName = (string)dtTemplate.Rows[0]["TableName"];
                    }
                }
                catch (OracleException x)
                {
                    throw new Exception(Properties.Resources.ErrorConnectingToDatabase, x);
                }
                finally
                {
                    if (Connection.State != ConnectionState.Closed)
                    {
                        Connection.Close();
                    }
                }

            }
            return tableName;
        }
    }

}
