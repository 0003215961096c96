/*
 * MS Access Connector
 * This implementation assumes the following:
 * 1) Users are creating the Access Database we are using for Import.
 * 2) We are creating the Access Database we are using for export.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using ELBETO.AsureID.Data;
using ADOX28;
using ELBETO.AsureID.ImportExportUtil.Properties;

namespace ELBETO.AsureID.ImportExportUtil.DBDataConnectors
{
    /// <summary>
    /// Connector for Microsoft Access files over OLE DB. It picks the Jet or ACE provider from the
    /// file name. On export it creates the database file with ADOX and the table from the export
    /// column mappings, then hands the rows to the base writer.
    /// </summary>
    public class MSAccessDBDataConnector : DBDataConnector
    {
        /// <summary>
        /// Returns a new two-element array on each call, holding the opening and closing identifier
        /// delimiters; a column named First Name is meant to appear as [First Name].
        /// </summary>
        internal override char[] QuoteCharacter
        {
            get
            {
                return new char[] { '[', ']' };
            }
        }

        /// <summary>
        /// Builds the adapter from the SELECT that CreateReadDataSelectStatement produces for
        /// TableName and keys. dbConn must be an OleDbConnection, or the cast throws
        /// InvalidCastException.
        /// </summary>
        protected override DbDataAdapter CreateDataAdapter(string TableName, List<string> keys, DbConnection dbConn)
        {
            return new OleDbDataAdapter(CreateReadDataSelectStatement(TableName, keys), (OleDbConnection)dbConn);
        }

        public override string BuildConnectionString()
        {
            OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();

            // The test is case-insensitive and looks only at the end of the name: "cards.accdb" or
            // "CARDS.ACCDB" gets the ACE 12.0 provider, while "cards.mdb" or any other name falls
            // back to Jet 4.0.
            if (!this.DataSourceName.ToUpperInvariant().EndsWith("ACCDB"))
            {
                builder.Provider = "Microsoft.Jet.OLEDB.4.0";
            }
            else
            {
                builder.Provider = "Microsoft.ACE.OLEDB.12.0";
            }
            builder.DataSource = this.DataSourceName;
            // Without a password the key is left out entirely, so an unprotected file opens with
            // just Provider and Data Source.
            if (!string.IsNullOrEmpty(this.Password))
            {
                builder.Add("Jet OLEDB:Database Password", this.Password);
            }

            return builder.ConnectionString;
        }

        public override void WriteData(DataTable Data)
        {
            // check to see if the database and table exists when we are going to export.
            if (IsExport)
            {
                // CreateDatabase returns true both when it makes the file and when the file
                // already exists, so CreateTable runs on every export. If the table is already
                // there, the CREATE fails inside CreateTable, which reports it and returns false.
                // That result is not checked, so the rows are still written by the base class.
                if (this.CreateDatabase(this.DataSourceName))
                    this.CreateTable(this.TableName);
            }

            base.WriteData(Data);
        }

        /// <summary>
        /// Returns true when the file already existed or was just created. Returns false if
        /// creating the directory or the file threw; the exception itself is neither passed on nor
        /// reported here.
        /// </summary>
        protected override bool CreateDatabase(string name)
        {
            Catalog catalog = new Catalog();

            try
            {
                // First Make sure there is a directory to create the database into
                // Make sure the database directory exists first.
                // If it doesn't exist, let's create it.
                FileInfo dbdir = new FileInfo(name);
                if (!Directory.Exists(dbdir.DirectoryName))
                {
                    try
                    {
                        OnImportExportEvent(new ImportExportEventArgs(Resources.CreatingDatabaseDirectory));
                        Directory.CreateDirectory(dbdir.DirectoryName);
                    }
                    catch (Exception)
                    {
                        // The rethrow leaves this inner catch and lands in the outer catch, so a
                        // directory that cannot be created makes the method return false.
                        throw;
                    }
                }

                /*
                * Let's try to open the Database Database file they are trying to export
                * to if it exists. If it doesn't let's create it. 
                */
                if (!File.Exists(name))
                {
                    OnImportExportEvent(new ImportExportEventArgs(string.Format(Resources.CreatingDatabaseFile, name)));
                    // The Jet 4.0 provider is used here whatever the file's extension, and Engine
                    // Type 5 asks for a Jet 4.0 format file.
                    catalog.Create("Provider=" + "Microsoft.Jet.OLEDB.4.0" + ";" +
                        "Data Source=" + name + ";" +
                        "Jet OLEDB:Engine Type=5");
                    OnImportExportEvent(new ImportExportEventArgs(Resources.DatabaseCreatedSuccessfully));
                }
                else
                {
                    OnImportExportEvent(new ImportExportEventArgs(Resources.DatabaseAlreadyExists));
                }

            }
            catch (Exception)
            {
                return false;
            }
            catalog = null;

            return true;
        }

        /// <summary>
        /// Builds one CREATE TABLE from the export columns of LinkArray and runs it on Connection,
        /// closing the connection afterwards. Returns true only when the command ran. On failure it
        /// raises two events, a generic message and then the exception text, instead of throwing.
        /// </summary>
        protected override bool CreateTable(string name)
        {
            bool retVal = false;
            using (Connection)
            {

                try
                {
                    if (Connection.State != ConnectionState.Open)
                        Connection.Open();

                    OnImportExportEvent(new ImportExportEventArgs(string.Format(Resources.CreatingTableOnDatabase, name, DataSourceName)));
                    string createTablePrepared = string.Format("Create Table {0}(", QuoteString(name));

                    /* For each field in the target mappings, give me the type,
                     * and what I should call this column in the table in the database. */
                    foreach (Linker link in LinkArray)
                    {
                        ColumnInfo ci = link.ExportColumn;
                        StringBuilder col = new StringBuilder();
                        // Each column adds text such as " <quoted Name> text NULL,", built from
                        // the quoted name, the Jet type from LookupDBType and the nullability.
                        col.AppendFormat(" {0} {1}", QuoteString(ci.Name), LookupDBType(ci.DbType));
                        col.AppendFormat(" {0}", ci.IsNullable ? "NULL" : "NOT NULL");
                        col.Append(',');
                        createTablePrepared += col;
                    }

                    // Only the comma after the last column is removed. Two columns give "Create
                    // Table <t>( <a> text NULL, <b> int NOT NULL)", and no links at all give
                    // "Create Table <t>()".
                    createTablePrepared = createTablePrepared.TrimEnd(',');
                    createTablePrepared += ")";
                    // The finished statement is echoed to standard output before it runs.
                    Console.WriteLine(createTablePrepared);

                    OleDbCommand cmd = new OleDbCommand(createTablePrepared);
                    cmd.Connection = (OleDbConnection)Connection;

                    /* Execute the command and commit the changes. */
                    cmd.ExecuteNonQuery();
                    OnImportExportEvent(new ImportExportEventArgs(string.Format(Resources.TableCreatedSuccessfully, name)));
                    retVal = true;
                }
                catch (Exception e)
                {
                    OnImportExportEvent(new ImportExportEventArgs(Resources.ErrorCreatingTable));
                    OnImportExportEvent(new ImportExportEventArgs(e.Message));
                }
                finally
                {
                    if (Connection.State == ConnectionState.Open)
                        Connection.Close();
                }
            }

            return retVal;
        }

        /// <summary>
        /// Maps a DbType to a Jet SQL type name for CreateTable; for example, DbType.Int32 gives
        /// "int" and DbType.Decimal gives "numeric". Any type without a case here, such as
        /// DbType.Guid, throws, and CreateTable catches that and reports it as a table-creation
        /// error.
        /// </summary>
        protected override string LookupDBType(System.Data.DbType dbType)
        {
            string retVal;
            switch (dbType)
            {
                case DbType.AnsiString:
                case DbType.AnsiStringFixedLength:
                    retVal = "text";
                    break;
                case DbType.Binary:
                    retVal = "image";
                    break;
                case DbType.Boolean:
                    retVal = "bit";
                    break;
                case DbType.Byte:
                    retVal = "byte";
                    break;
                case DbType.Currency:
                    retVal = "currency";
                    break;
                case DbType.Date:
                    retVal = "date";
                    break;
                case DbType.DateTime:
                    retVal = "datetime";
                    break;
                case DbType.Time:
                    retVal = "time";
                    break;
                case DbType.Decimal:
                    retVal = "numeric";
                    break;
                case DbType.Double:
                    retVal = "float";
                    break;
                case DbType.Int16:
                    retVal = "smallInt";
                    break;
                case DbType.Int32:
                    retVal = "int";
                    break;
                case DbType.Object:
                    retVal = "image";
                    break;
                case DbType.Single:
                    retVal = "real";
                    break;
                // Fixed and variable length, ANSI and Unicode strings all become text, so no
                // length from the DbType reaches the column definition.
                case DbType.String:
                case DbType.StringFixedLength:
                    retVal = "text";
                    break;
                case DbType.Int64:
                    retVal = "number";
                    break;
                default:
                    throw new Exception(string.Format("Jet DbType not supported: {0}", dbType.ToString()));
            }

            return retVal;
        }
    }
}
