/*
 * Treats one delimited text file as a database table. On Windows, reads and writes go through the
 * Jet OLE DB text driver: the connection string points at the file's folder, and the per-file
 * layout (header row, delimiter, export column types) is written into Schema.ini there. On other
 * platforms the schema and data reads come from a CsvHelper parser instead. Export first recreates
 * the file with CreateTable, then WriteData turns each source row into a staging row, writing
 * image bytes to separate files and biometric bytes as Base64 text, and inserts the staging rows
 * through parameterized commands. Import takes the same path and can update rows whose key already
 * exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using ELBETO.AsureID.ImportExportUtil.Properties;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing;
using System.Data.SqlClient;
using System.Data.OleDb;
using ELBETO.AsureID.Common;
using Leadtools;
using Leadtools.Codecs;
using ELBETO.AsureID.ImportExportUtil.Utilities;
using System.Linq;
using System.Data.OracleClient;
using Leadtools.ImageProcessing;

namespace ELBETO.AsureID.ImportExportUtil.DBDataConnectors
{
    public class TextDataConnector : DBDataConnector
    {

        /// <summary>
        /// Separator used both in the Schema.ini Format entry and by the CsvHelper reader; it
        /// defaults to a comma.
        /// </summary>
        private Char _delimiterChar = ',';

        internal override char[] QuoteCharacter
        {
            // Square brackets are Jet's identifier delimiters, which lets a table name that is a
            // file name with a dot be used.
            get { return new char[] { '[', ']' }; }
        }

        public override string DataSourceName
        {
            get
            {
                return base.DataSourceName;
            }
            set
            {
                base.DataSourceName = value;
                // The file name, extension included, becomes the table name, because the Jet text
                // driver treats each file in the connection's folder as a table: C:\data\cards.csv
                // gives TableName cards.csv.
                base.TableName = new FileInfo(value).Name;
            }
        }

        protected override DbDataAdapter CreateDataAdapter(string TableName, List<string> keys, DbConnection dbConn)
        {
            // The select comes from the single-argument CreateReadDataSelectStatement, so it is
            // built from the table name alone, and it runs on the OleDb connection passed in.
            return new OleDbDataAdapter(CreateReadDataSelectStatement(TableName), (OleDbConnection)dbConn);
        }

        protected override string CreateInsertStatement()
        {

            StringBuilder InsertStatement = new StringBuilder();

            InsertStatement.AppendFormat("Insert into {0} ( ", QuoteString(TableName));

            List<string> columnners = new List<string>();
            string[] parameterNameArray = new string[LinkArray.Length];

            // On import, ordinary links come before file-import links, and the VALUES list follows
            // that same order.
            if (!IsExport)
            {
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
            }
            else
            {
                // On export every link adds its ExportColumn name in LinkArray order, the same
                // columns and order that CreateTable creates.
                for (int Q = 0; Q < LinkArray.Length; Q++)
                {
                    columnners.Add(LinkArray[Q].ExportColumn.Name);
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

        public override string BuildConnectionString()
        {
            OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();

            FileInfo file = new FileInfo(DataSourceName);

            // Jet's text driver takes the folder as its data source; the file itself is then
            // addressed as the table.
            builder.Provider = "Microsoft.Jet.OLEDB.4.0";
            builder.DataSource = file.DirectoryName;

            // Any failure while writing Schema.ini is swallowed, and the connection string is
            // still built and returned.
            try
            {
                Utilities.IniFile Ini = new Utilities.IniFile(file.DirectoryName + "\\Schema.ini");
                // The file's section is deleted and rewritten on each call, so settings from an
                // earlier run with another delimiter or header choice do not remain.
                Ini.DeleteSection(file.Name);

                if (ContainsHeaderRow)
                {
                    Ini.WriteValue(file.Name, "ColNameHeader", "true");
                }
                else
                {
                    Ini.WriteValue(file.Name, "ColNameHeader", "false");
                }

                // MaxScanRows=0 makes Jet scan the whole file when it guesses column types.
                Ini.WriteValue(file.Name, "MaxScanRows", "0");

                // A semicolon as DelimiterChar writes Format=Delimited(;).
                Ini.WriteValue(file.Name, "Format", string.Format("Delimited({0})", DelimiterChar));
                

                // Export also fixes each column's type: entries Col1, Col2 and so on follow
                // LinkArray order, with biometric columns as MEMO, since they hold long Base64
                // text, and every other column as TEXT.
                if (IsExport)
                {
                    int i = 1;
                    foreach (Linker link in this.LinkArray)
                    {
                        if (link.IsBiometricData)
                        {
                            Ini.WriteValue(file.Name, "Col" + i++, string.Format("{0} MEMO", this.IsExport ? link.ExportColumn.Name : link.TargetColumn.DBFieldName));
                        }
                        else
                        {
                            Ini.WriteValue(file.Name, "Col" + i++, string.Format("{0} TEXT", this.IsExport ? link.ExportColumn.Name : link.TargetColumn.DBFieldName));
                        }
                    }
                }
            }
            catch(Exception)
            {
            }

            // HDR in the extended properties repeats the header choice already written to
            // Schema.ini.
            string HDRStatement = "HDR=" + (ContainsHeaderRow ? "YES" : "NO");
            builder.Add("Extended Properties", "text;FMT=Delimited;" + HDRStatement);

            return builder.ConnectionString;
        }

        /// <summary>
        /// The Jet text driver exists on Windows only. Elsewhere the file is read with CsvHelper
        /// in the layout that BuildConnectionString gives Jet through Schema.ini: the delimiter,
        /// a header row or none (columns then named F1, F2, ... as Jet names them).
        /// </summary>
        private static readonly bool JetTextDriver = Environment.OSVersion.Platform == PlatformID.Win32NT;

        /// <summary>
        /// Builds an all-string DataTable from the whole file: the first record fixes the column
        /// count and names, and each later record becomes one row. A record with more fields than
        /// the first makes Rows.Add throw; a shorter one leaves the remaining cells at their
        /// defaults. An empty file gives a table with no columns.
        /// </summary>
        private DataTable ReadTextFile()
        {
            DataTable table = new DataTable(TableName);
            CsvHelper.Configuration.CsvConfiguration config = new CsvHelper.Configuration.CsvConfiguration(System.Globalization.CultureInfo.InvariantCulture);
            config.Delimiter = DelimiterChar.ToString();
            // Backslashes become the platform separator, so a Windows-style DataSourceName path
            // also opens on other systems.
            using (CsvHelper.CsvParser parser = new CsvHelper.CsvParser(new StreamReader(DataSourceName.Replace('\\', Path.DirectorySeparatorChar)), config))
            {
                while (parser.Read())
                {
                    string[] record = parser.Record;
                    if (table.Columns.Count == 0)
                    {
                        // With a header row, the first record only names the columns and is
                        // skipped; without one, the columns are named F1, F2 and so on, and the
                        // first record is also kept as data.
                        for (int i = 0; i < record.Length; i++)
                            table.Columns.Add(ContainsHeaderRow ? record[i] : "F" + (i + 1));
                        if (ContainsHeaderRow)
                            continue;
                    }
                    // An empty cell is NULL, as the Jet text driver reads it.
                    table.Rows.Add(Array.ConvertAll(record, value => value.Length == 0 ? (object)DBNull.Value : value));
                }
            }
            return table;
        }

        public override TableInfo GetTableInfo()
        {
            // On Windows the base class reads the schema through Jet; elsewhere the whole file is
            // parsed just to learn its column names.
            if (JetTextDriver)
                return base.GetTableInfo();
            try
            {
                return GetTableInfo(ReadTextFile());
            }
            catch (Exception)
            {
                // A file that cannot be read yields table info carrying the name only, with no
                // columns.
                return GetTableInfo(new DataTable(TableName));
            }
        }

        public override DataTable ReadData(string TableName, ArrayList KeyValues)
        {
            // Off Windows, ReadTextFile is handed to the base class's ReadLinkedColumns as the
            // source of the rows.
            return JetTextDriver ? base.ReadData(TableName, KeyValues) : ReadLinkedColumns(TableName, ReadTextFile);
        }

        public override Char DelimiterChar
        {
            get
            {
                return this._delimiterChar;
            }
            set
            {
                this._delimiterChar = value;
            }
        }
        
        /// <summary>
        /// Converts Data into a staging table shaped by LinkArray, then writes each staging row
        /// through InsertCommand or UpdateCommand. On export the target file is recreated first,
        /// and nothing is written if that step fails.
        /// </summary>
        public override void WriteData(DataTable Data)
        {

                //-- create staging table
                if (IsExport)
                {
                    if (!this.CreateTable(this.TableName)) //export to csv file
                        return;
                }

            DataTable newTable = new DataTable(this.TableName);
            List<string> KeyValues = null;

            List<string> lstbinaryColumn = new List<string>();

            // Staging columns per link: biometric data becomes a string column on export, holding
            // Base64, or a byte[] column on import; other binary columns appear only on export, as
            // string columns holding the exported image's file name; every other link keeps its
            // export or target type.
            foreach (Linker link in LinkArray)
            {
                if (link.IsBiometricData)
                {
                    if (IsExport)
                    {
                        newTable.Columns.Add(link.ExportColumn.Name, typeof(string));
                    }
                    else
                    {
                        newTable.Columns.Add(link.TargetColumn.DBFieldName, typeof(byte[]));
                    }
                    // lstbinaryColumn is keyed by ExportColumn.Name in both directions, and below
                    // it is matched against Data's column names to tell biometric bytes from
                    // images.
                    lstbinaryColumn.Add(link.ExportColumn.Name);
                } 
                else if (link.ExportColumn.DbType == DbType.Binary)
                {
                    if (IsExport)
                    {
                        newTable.Columns.Add(link.ExportColumn.Name);
                    }
                    //else: excludes columns with Binary db type for imports
                }
                else //-- non binary db type
                {
                    if (IsExport)
                    {
                        newTable.Columns.Add(link.ExportColumn.Name, link.ExportColumn.SystemType);
                    }
                    else
                    {
                        newTable.Columns.Add(link.TargetColumn.DBFieldName, link.TargetColumn.dataType);
                    }
                }
            }


            foreach (DataRow oRow in Data.Rows)
            {

                try
                {
                    System.Collections.ArrayList oArray = new System.Collections.ArrayList();
                    // oArray is filled by position and handed to newTable.Rows.Add, so the i-th
                    // value must belong to the i-th staging column.
                    for (int i = 0; i < oRow.ItemArray.Length; i++)
                    {
                        try
                        {
                            if (Data.Columns[i].DataType == System.Type.GetType("System.Byte[]")) //--byte[] binary/image
                            {
                                //-- check if given type is not an image
                                bool IsBiometricData = lstbinaryColumn.Contains(Data.Columns[i].ColumnName);

                                    //-- check and create directory
                                    int fileCount = 0;
                                    // Images go to ImageExportDirectory when it is set, otherwise
                                    // to a folder named after the source column beside the text
                                    // file.
                                    string directory = string.IsNullOrEmpty(this.ImageExportDirectory) ? System.IO.Path.Combine(new FileInfo(DataSourceName).DirectoryName, Data.Columns[i].ColumnName) : this.ImageExportDirectory;
                                    bool doneChecking = false;
                                    // The image name comes from the row's ImageNameColumn value;
                                    // if that file exists, a counter suffix is tried until a name
                                    // is free, so for value 1001 the names 1001.ext, 1001_1.ext,
                                    // 1001_2.ext and so on are tried, ext coming from
                                    // GetFileExtension. When the folder does not exist yet, the
                                    // first name is kept.
                                    string file = System.IO.Path.Combine(directory, oRow[this.ImageNameColumn].ToString() + "." + GetFileExtension(this.ImageExportType, IsBiometricData));

                                    //-- check if clash with existing file name
                                    while (!doneChecking)
                                    {
                                        if (Directory.Exists(directory))
                                        {
                                            //-- check if file already exists
                                            if (File.Exists(file))
                                            {
                                                fileCount++;
                                                file = System.IO.Path.Combine(directory, oRow[this.ImageNameColumn].ToString() + "_" + fileCount + "." + GetFileExtension(this.ImageExportType, IsBiometricData));
                                            }
                                            else
                                            {
                                                doneChecking = true;
                                            }
                                        }
                                        else
                                        {
                                            doneChecking = true;
                                        }
                                    }

                                    //-- extract file name only
                                    string fileName = Path.GetFileName(file);

                                    //-- store file name into staging table
                                    if (!IsBiometricData)
                                    {
                                        oArray.Add(fileName);
                                    }

                                    // A null cell writes no file, but a null biometric cell still
                                    // adds a null so the later values stay aligned.
                                    if (oRow[i].GetType() != System.DBNull.Value.GetType())
                                    {
                                        if (IsBiometricData)
                                        {
                                            oArray.Add(System.Convert.ToBase64String((byte[])oRow[i], Base64FormattingOptions.None));
                                        }
                                        else
                                        {
                                            WriteOutImage((byte[])oRow[i], Path.GetFileName(file), Data.Columns[i].ColumnName);
                                        }
                                    }
                                    else if (IsBiometricData)
                                    {
                                        oArray.Add(null);
                                    }
                            }
                            else if (Data.Columns[i].DataType == System.Type.GetType("System.Int64"))
                            {
                                // Int64 and DateTime cells are parsed from trimmed text, so string
                                // sources convert; an empty or DBNull cell becomes null. DateTime
                                // text is parsed with the current culture.
                                if (!string.IsNullOrEmpty(oRow[i].ToString()))
                                {
                                    oArray.Add(System.Convert.ToInt64(oRow[i].ToString().Trim()));
                                }
                                else
                                {
                                    oArray.Add(null);
                                }
                            }
                            else if (Data.Columns[i].DataType == System.Type.GetType("System.DateTime"))
                            {
                                if (!string.IsNullOrEmpty(oRow[i].ToString()))
                                {
                                    oArray.Add(System.Convert.ToDateTime(oRow[i].ToString().Trim()));
                                }
                                else
                                {
                                    oArray.Add(null);
                                }
                            }
                            else
                            {
                                oArray.Add(oRow[i]);
                            }
                        }
                        catch (Exception)
                        {
                            // The message names the type of the staging column at the same index.
                            // The rethrow hands control to the row-level catch, which reports the
                            // row and skips it, so one bad value drops the whole row.
                            this.OnImportExportEvent(new ImportExportEventArgs(string.Format(Properties.Resources.ErrorConvertingValue, oRow[i].ToString(), newTable.Columns[i].DataType.Name)));
                            throw;
                        }
                    }
                    newTable.Rows.Add(oArray.ToArray());
                }
                catch (Exception x)
                {
                    this.OnImportExportEvent(new ImportExportEventArgs(Properties.Resources.ErrorCopyingRow));
                    this.OnImportExportEvent(new ImportExportEventArgs(x.Message));
                }
            }

            Console.WriteLine(newTable.Rows.Count);

            // The insert text is built once; only the parameter values change from row to row.
            InsertCommand.CommandText = CreateInsertStatement();

            if (!IsExport)
            {
                // Updates need a primary-key link. With one, the existing keys are fetched (only
                // when updates are wanted) and the update text is prepared; without one,
                // PerformUpdates is set to false on the instance, with a message only if updates
                // had been requested.
                if (GetPKLink() != null)
                {
                    if (PerformUpdates)
                    {
                        this.OnImportExportEvent(new ImportExportEventArgs(Properties.Resources.RetrievingKeyValues));
                        KeyValues = GetKeys();
                    }

                    UpdateCommand.CommandText = CreateUpdateStatement();
                }
                else
                {
                    if (PerformUpdates)
                    {
                        this.OnImportExportEvent(new ImportExportEventArgs(Properties.Resources.NoUniqueIdentifier));
                    }
                    this.PerformUpdates = false;
                }
            }

            foreach (DataRow dr in newTable.Rows)
            {
                
                DbCommand command = null;

                // A row whose key text is among the fetched keys is updated; any other row is
                // inserted only when PerformInserts is set. Without updates, every row is inserted
                // whatever PerformInserts says.
                if (PerformUpdates)
                {
                    if (KeyValues.Contains(dr[GetPKLink().TargetColumn.DBFieldName].ToString()))
                    {
                        command = UpdateCommand;
                    }
                    else
                    {
                        if (PerformInserts)
                        {
                            command = InsertCommand;
                        }
                    }
                }
                else
                {
                    command = InsertCommand;
                }

                if (command != null)
                {
                    // Parameters are rebuilt for every row from LinkArray, and values are then
                    // assigned by name, so each staging column name must match a parameter name
                    // produced by QuoteParameter.
                    command.Parameters.Clear();
                    for (int i = 0; i < LinkArray.Length; i++)
                    {
                        if (IsExport)
                        {
                            if (LinkArray[i].ExportColumn.DbType != DbType.Binary)
                            {
                                AddParameter(QuoteParameter(LinkArray[i].ExportColumn.Name), LinkArray[i].ExportColumn.DbType, ref command);
                            }
                            else //Binary/image column name was added to export to CSV
                            {
                                AddParameter(QuoteParameter(LinkArray[i].ExportColumn.Name), DbType.String, ref command);
                            }
                        }
                        else
                        {
                            AddParameter(QuoteParameter(LinkArray[i].TargetColumn.DBFieldName), LinkArray[i].TargetColumn.DBDataType, ref command);
                        }
                    }

                    foreach (DataColumn column in newTable.Columns)
                    {
                        command.Parameters[QuoteParameter(column.ColumnName)].Value = dr[column];
                    }

                    try
                    {
                        // Each row opens and closes the connection in turn, and a failing row is
                        // reported without stopping the remaining rows.
                        if (command.Connection.State != ConnectionState.Open)
                        {
                            command.Connection.Open();
                        }

                        if (command.ExecuteNonQuery() > 0)
                        {
                            // Inserts are logged with key 0; updates log the row's primary-key
                            // value converted to Int64.
                            if (command == InsertCommand)
                            {
                                InsertedRecords++;
                                LogEntry(0, this.TableName, true);
                            }
                            else
                            {
                                LogEntry(Convert.ToInt64(dr[GetPKLink().TargetColumn.DBFieldName]), this.TableName, false);
                                UpdatedRecords++;
                            }
                        }
                    }
                    catch (Exception x)
                    {
                        this.OnImportExportEvent(new ImportExportEventArgs(Properties.Resources.Error));
                        this.OnImportExportEvent(new ImportExportEventArgs(x.Message));
                    }
                    finally
                    {
                        if (command.Connection.State != ConnectionState.Closed)
                        {
                            command.Connection.Close();
                        }
                    }
                }
            }

            // Summary counts are reported only for the operations that are enabled at this point.
            if (PerformInserts)
            {
                this.OnImportExportEvent(new ImportExportEventArgs(String.Format(Properties.Resources.InsertedRecords, InsertedRecords.ToString())));
            }

            if (PerformUpdates)
            {
                this.OnImportExportEvent(new ImportExportEventArgs(String.Format(Properties.Resources.UpdatedRecords, UpdatedRecords.ToString())));
            }
        }

        /// <summary>
        /// Every column is reported as string, because a text file carries no types of its own;
        /// nullability, default and maximum length are copied from the DataColumn, and MaxLength is
        /// -1 when the column sets no limit.
        /// </summary>
        public override TableInfo GetTableInfo(DataTable TableName)
        {
            TableInfo dbTable = new TableInfo(TableName.TableName);

            foreach (DataColumn Column in TableName.Columns)
            {
                ColumnInfo dbColumn = new ColumnInfo();
                dbColumn.Name = Column.ColumnName;
                dbColumn.SystemType = typeof(string);
                dbColumn.IsNullable = Column.AllowDBNull;
                dbColumn.DefaultValue = Column.DefaultValue.ToString();
                dbColumn.MaxLength = Column.MaxLength;

                dbTable.Columns.Add(dbColumn);
            }

            return dbTable;
        }

        /// <summary>
        /// Prepares a fresh export file by making the folder if needed, deleting any existing file,
        /// and then issuing a Jet CREATE TABLE that covers every link. It returns false and reports
        /// the error when either step fails.
        /// </summary>
        protected override bool CreateTable(string name)
        {
            bool success = false;

            //-- create the directory if it doesn't exist
            try
            {
                if (!Directory.Exists(new FileInfo(this.DataSourceName).DirectoryName))
                {
                    Directory.CreateDirectory(new FileInfo(this.DataSourceName).DirectoryName);
                }

                //-- delete existing file
                if (File.Exists(this.DataSourceName))
                {
                    File.Delete(this.DataSourceName);
                }
            }
            catch(Exception x)
            {
                this.OnImportExportEvent(new ImportExportEventArgs(Properties.Resources.ErrorCreatingTable));
                this.OnImportExportEvent(new ImportExportEventArgs(x.Message));
                return false;
            }

            using (Connection)
            {
                try
                {
                    if (Connection.State != ConnectionState.Open)
                    {
                        Connection.Open();
                    }

                    this.OnImportExportEvent(new ImportExportEventArgs(String.Format(Properties.Resources.CreatingTableOnDatabase, name, DataSourceName)));

                    //-- create table
                    string strCommand = string.Format("Create Table {0} (", QuoteString(name));
                    foreach (Linker l in this.LinkArray)
                    {
                        // Biometric and other binary columns are both created as text, since the
                        // file holds Base64 strings or image file names for them; every other
                        // column uses LookupDBType for its DbType.
                        if (l.ExportColumn.DbType != DbType.Binary || l.IsBiometricData)
                        {
                            ColumnInfo column = l.ExportColumn;

                            StringBuilder strb = new StringBuilder();

                            if (l.IsBiometricData)
                            {
                                strb.AppendFormat(" {0} {1}", QuoteString(column.Name), LookupDBType(System.Data.DbType.String));
                            }
                            else
                            {
                                strb.AppendFormat(" {0} {1}", QuoteString(column.Name), LookupDBType(column.DbType));
                            }
                            strb.Append(',');

                            strCommand += strb;
                        }
                        else
                        {
                            //-- if db type is binary and it is not an image column in the imported file
                            ColumnInfo column = l.ExportColumn;
                            strCommand += string.Format(" {0} {1},", QuoteString(column.Name), LookupDBType(System.Data.DbType.String));
                        }
                    }

                    // The comma after the last column is trimmed before the list is closed; links
                    // Name (String) and Photo (Binary) give Create Table T ( Name text, Photo
                    // text), with each name passed through QuoteString.
                    strCommand = strCommand.TrimEnd(',');
                    strCommand += ")";

                    Console.WriteLine(strCommand);

                    OleDbCommand command = new OleDbCommand(strCommand);
                    command.Connection = (OleDbConnection)Connection;
                    command.ExecuteNonQuery();

                    this.OnImportExportEvent(new ImportExportEventArgs(String.Format(Properties.Resources.TableCreatedSuccessfully, name)));
                    success = true;
                }
                catch (Exception x)
                {
                    this.OnImportExportEvent(new ImportExportEventArgs(Properties.Resources.ErrorCreatingTable));
                    this.OnImportExportEvent(new ImportExportEventArgs(x.Message));
                }
                finally
                {
                    if (Connection.State == ConnectionState.Open)
                    {
                        Connection.Close();
                    }
                }
            }

            return success;
        }

        /// <summary>
        /// Maps a DbType to the type name used in a Jet CREATE TABLE; a type with no entry, such as
        /// Guid, throws.
        /// </summary>
        protected override string LookupDBType(DbType dbType)
        {

            switch (dbType)
            {
                case DbType.AnsiString:
                case DbType.AnsiStringFixedLength:
                    return "text";
                case DbType.Binary:
                    return "image";
                case DbType.Boolean:
                    return "bit";
                case DbType.Byte:
                    return "byte";
                case DbType.Currency:
                    return "currency";
                case DbType.Date:
                    return "date";
                case DbType.DateTime:
                    return "datetime";
                case DbType.Time:
                    return "time";
                case DbType.Decimal:
                    return "numeric";
                case DbType.Double:
                    return "float";
                case DbType.Int16:
                    return "smallInt";
                case DbType.Int32:
                    return "int";
                case DbType.Object:
                    return "image";
                case DbType.Single:
                    return "real";
                case DbType.String:
                    return "text";
                case DbType.StringFixedLength:
                    return "text";
                case DbType.Int64:
                    return "number";
                default:
                    throw new Exception(string.Format("Jet DbType not supported: {0}", dbType.ToString()));
            }
        }

      

        /// <summary>
        /// Saves one image under DirectoryName, creating the folder if needed, in the format chosen
        /// by ImageExportType, or JPEG when it is none of GIF, BMP, TIFF or PNG. An existing file
        /// is never overwritten.
        /// </summary>
        private void WriteOutImage(byte[] ImageData, string fileName, string DirectoryName, string ColumnName, Size RescaleSize)
        {
            string ext = "." + GetFileExtension(this.ImageExportType, false);

            Leadtools.ImageProcessing.ResizeCommand resizeCommand;
            ImageFormat format = ImageFormat.Jpeg;

            if (!Directory.Exists(DirectoryName))
            {
                Directory.CreateDirectory(DirectoryName);
            }

            Image img;

            // With a resize target set, the image is scaled to fit inside it, keeping its aspect
            // ratio and never widening it. For an 800x600 source and a 400x400 target, the width
            // is 400 and the height is 600*400/800 = 300. For 600x1200, the height would be 800,
            // which is too tall, so the height becomes 400 and the width 600*400/1200 = 200.
            // Integer division drops fractions.
            if (!this.ImageResizeTarget.IsEmpty)
            {
                //-- resize here
                Bitmap imgResizeSource = (Bitmap)Image.FromStream(new MemoryStream(ImageData));

                int newWidth = this.ImageResizeTarget.Width;

                if (imgResizeSource.Width <= newWidth)
                {
                    newWidth = imgResizeSource.Width;
                }

                int newHeight = (imgResizeSource.Height * newWidth) / imgResizeSource.Width;

                if (newHeight > this.ImageResizeTarget.Height)
                {
                    newWidth = (imgResizeSource.Width * this.ImageResizeTarget.Height) / imgResizeSource.Height;

                    newHeight = this.ImageResizeTarget.Height;
                }

                RasterImage imgSuspectScaled = new RasterImage(imgResizeSource);

                // The destination raster is created at the new size with the source's bit depth,
                // byte order, view perspective and palette, and ResizeCommand draws the scaled
                // source into it.
                RasterImage imgSource = new RasterImage(RasterMemoryFlags.Conventional, newWidth, newHeight, imgSuspectScaled.BitsPerPixel, imgSuspectScaled.Order, imgSuspectScaled.ViewPerspective, imgSuspectScaled.GetPalette(), IntPtr.Zero, 0);

                resizeCommand = new ResizeCommand();

                resizeCommand.DestinationImage = imgSource;
                resizeCommand.Run(imgSuspectScaled);

                img = imgSource.ConvertToGdiPlusImage();

                imgResizeSource.Dispose();
                imgSuspectScaled.Dispose();
            }
            else
            {
                img = Image.FromStream(new MemoryStream(ImageData));
            }

            switch (this.ImageExportType)
            {
                case Linker.ImgType.GIF:
                    format = ImageFormat.Gif;
                    break;
                case Linker.ImgType.BMP:
                    format = ImageFormat.Bmp;
                    break;
                case Linker.ImgType.TIFF:
                    format = ImageFormat.Tiff;
                    break;
                case Linker.ImgType.PNG:
                    format = ImageFormat.Png;
                    break;
                default:
                    format = ImageFormat.Jpeg;
                    break;
            }

            string fileNamePath = Path.Combine(DirectoryName, fileName);

            // An existing file is left untouched and reported; WriteData has already stepped past
            // names that exist before calling here.
            if (!File.Exists(fileNamePath))
            {
                // write out big image
                img.Save(fileNamePath, format);
            }
            else
            {
                this.OnImportExportEvent(new ImportExportEventArgs(Properties.Resources.ErrorExportingImage));
                this.OnImportExportEvent(new ImportExportEventArgs(String.Format(Properties.Resources.ErrorImageAlreadyExists, fileNamePath)));
            }

            img.Dispose();
        }

        private void WriteOutImage(byte[] ImageData, string fileName, string ColumnName)
        {
            // Picks the same folder as WriteData's name check, ImageExportDirectory when it is set
            // and otherwise a folder named after the column beside the text file, and passes an
            // empty Size as the rescale size.
            string DirectoryName = Path.Combine(new FileInfo(this.DataSourceName).DirectoryName, ColumnName);

            if (string.IsNullOrEmpty(this.ImageExportDirectory))
            {
                WriteOutImage(ImageData, fileName, DirectoryName, ColumnName, new Size());
            }
            else
            {
                WriteOutImage(ImageData, fileName, this.ImageExportDirectory, ColumnName, new Size());
            }
        }

    }
    
}
