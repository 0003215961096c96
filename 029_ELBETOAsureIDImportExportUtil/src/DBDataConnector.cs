using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Text;
using Leadtools;
using Leadtools.Codecs;
using System.Collections;
using px = ELBETO.AsureID.ImportExportUtil.Properties.Resources;
using System.Data.Common;
using System.Collections.Generic;
using System.Globalization;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.AppData;

namespace ELBETO.AsureID.ImportExportUtil
{
    public abstract class DBDataConnector
    {
        #region Variables
        private bool _ContainsHeaderRow = true;
        public bool PerformUpdates;
        public bool PerformInserts;
        public bool AddMissingColumns; // used for Access when creating a new table
        private bool _IsExport = false;
        #endregion
        #region Events
        public event ImportExportEventHandler ImportExportEvent;
        protected virtual void OnImportExportEvent(ImportExportEventArgs e)
        {
            ImportExportEventHandler _delegate;
            _delegate = ImportExportEvent;
            if (_delegate != null)
            {
                // Each handler is called on its own thread when it asks for that, and an exception
                // from one handler never stops the others from being called or reaches the caller.
                foreach (ImportExportEventHandler call in _delegate.GetInvocationList())
                {
                    System.ComponentModel.ISynchronizeInvoke synchronize = call.Target as System.ComponentModel.ISynchronizeInvoke;
                    try
                    {
                        if (synchronize != null && synchronize.InvokeRequired)
                        {
                            synchronize.Invoke(call, new object[] { e });
                        }
                        else
                        {
                            call(e);
                        } //end event handling
                    }
                    catch
                    {
                        //swallow exceptions
                    } // end try/catch block
                } // end for-eacch loop
            } // end delegate handling
        }
        #endregion
        #region Common Properties
        public virtual string DataSourceName { get; set; }        
        public string DatabaseName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string DBPort { get; set; }
        public bool UseIntegratedSecurity { get; set; }                
        public bool ContainsHeaderRow { get { return _ContainsHeaderRow; } set { _ContainsHeaderRow = value; } }
        public virtual char DelimiterChar { get; set; }
        /// <summary>
        /// Setting this, even to false, also turns on PerformInserts, so any updates-only choice
        /// must be made after it is set.
        /// </summary>
        public bool IsExport { get { return _IsExport; } set { _IsExport = value; PerformInserts = true; } }
        public string ImageNameColumn { get; set; }
        public Linker.ImgType ImageExportType { get; set; }
        public Size ImageResizeTarget { get; set; }
        public string ImageExportDirectory { get; set; }
        public bool IsArchive { get; set; }
        public ArrayList KeyValues { get; set; }
        #endregion
        #region Field Declarations
        public long InsertedRecords;
        public long UpdatedRecords;
        public long DeletedRecords;
        protected DbCommand m_InsertCommand;
        protected DbCommand m_UpdateCommand;
        protected DbCommand m_DeleteCommand;
        protected DbConnection m_Connection;
        protected DataAdapter m_Adapter;
        #endregion
        #region Class Functionality Methods

        public abstract string BuildConnectionString();                              

        protected abstract DbDataAdapter CreateDataAdapter(string TableName, List<string> keys, DbConnection dbConn);

        #endregion

        public virtual DbCommand InsertCommand
        {
            
            get
            {
                if (m_InsertCommand == null)
                {
                    // The default command is an OLE DB command bound to the current connection,
                    // which opens the connection if it is not already open.
                    m_InsertCommand = new OleDbCommand();
                    m_InsertCommand.Connection = this.Connection;
                }
                return m_InsertCommand;
            }
            set
            {
                m_InsertCommand = value;
            }
        }

        public virtual DbCommand UpdateCommand
        {
            get
            {
                if (m_UpdateCommand == null)
                {
                    m_UpdateCommand = new OleDbCommand();
                    m_UpdateCommand.Connection = this.Connection;
                }

                return m_UpdateCommand;
            }
            set
            {
                m_UpdateCommand = value;
            }
        }

        public virtual DbCommand DeleteCommand
        {
            get
            {
                if (m_DeleteCommand == null)
                {
                    m_DeleteCommand = new OleDbCommand();
                    m_DeleteCommand.Connection = this.Connection;
                }

                return m_DeleteCommand;
            }
            set
            {
                m_DeleteCommand = value;
            }
        }

        public virtual DbConnection Connection
        {
            get
            {
                if (m_Connection == null)
                {
                    m_Connection = new OleDbConnection();
                }

                // Each access reopens a closed connection with a freshly built connection string.
                // This matters because the methods below close the connection after each use.
                if (m_Connection.State != ConnectionState.Open)
                {
                   
                    m_Connection.ConnectionString = BuildConnectionString();
                    m_Connection.Open();
                }

                return m_Connection;                                
            }
        }

        public virtual DataAdapter Adapter
        {
            get
            {
                if (m_Adapter == null)
                {
                    m_Adapter = new OleDbDataAdapter();
                }
                return m_Adapter;
            }
            set
            {
                m_Adapter = value;
            }
        }

        /// <summary>
        /// get or set the Linker array
        /// </summary>
        public Linker[] LinkArray { get; set; } //map the source column to each target column

        /// <summary>
        /// get or set the Name of the Table to retrieve and or write data
        /// </summary>
        public virtual string TableName { get; set; }

        internal virtual char[] QuoteCharacter
        {
            // Bracket quoting, as Access and SQL Server use. Derived classes may override these
            // characters, and QuoteString and the delete statements follow whatever is returned.
            get { return new char[] { '[', ']' }; }
        }
        #region Common Base method to READ
        /// <summary>
        /// Read data from specified table in a foriegn type into a datatable
        /// </summary>
        /// <param name="TableName">Name of the table</param>
        /// <param name="KeyValues">ArrayList of Key values to read</param>
        /// <returns></returns>
        public virtual DataTable ReadData(string TableName, ArrayList KeyValues)
        {
            OnImportExportEvent(new ImportExportEventArgs(px.ReadingData));
            DataTable Data = new DataTable(TableName);
            List<string> keys = null;
            if (KeyValues != null)
            {
                keys = new List<string>();
                // Keys are converted to strings here. FormatKeyLiteral later decides whether each
                // one is written as a number or as a quoted string.
                foreach (Object obj in KeyValues) { keys.Add(Convert.ToString(obj)); }
            }
            using (Connection)
            {
                try
                {
                    //open connection to the database if it is not already opened
                    if (this.Connection.State != ConnectionState.Open)
                        Connection.Open();

                    //create the data adapter based on the specially build SQL string
                    DbDataAdapter adapter = CreateDataAdapter(TableName, keys, this.Connection);

                    adapter.Fill(Data);
                }
                catch (Exception e)
                {
                    // On failure, the empty or partly filled table is still returned below, and
                    // image loading still runs on it.
                    OnImportExportEvent(new ImportExportEventArgs(px.ErrorRetrievingData));
                    OnImportExportEvent(new ImportExportEventArgs(e.Message));
                }

                {
                    if (Data != null)
                    {
                        if (Data.Rows.Count > 0)
                            OnImportExportEvent(new ImportExportEventArgs(string.Format(px.RetrievedRowsOfData, Data.Rows.Count)));

                        AddFileImportData(ref Data);
                    }
                    return Data; //return the datatable
                }
            }
        }

        /// <summary>
        /// ReadData for a file connector whose OLE DB provider does not exist here: the file is
        /// read whole by readFile and the linked columns are taken in the order the select
        /// statement would name them (callers read whole files, with no key values).
        /// </summary>
        protected DataTable ReadLinkedColumns(string TableName, Func<DataTable> readFile)
        {
            OnImportExportEvent(new ImportExportEventArgs(px.ReadingData));
            DataTable Data = new DataTable(TableName);
            try
            {
                List<string> columns = new List<string>();
                foreach (Linker link in LinkArray)
                {
                    string name = link.IsFileImport ? link.FileImportColumnForName : link.SourceColumn.Name;
                    if (!columns.Contains(name))
                        columns.Add(name);
                }
                Data = new System.Data.DataView(readFile()).ToTable(TableName, false, columns.ToArray());
            }
            catch (Exception e)
            {
                OnImportExportEvent(new ImportExportEventArgs(px.ErrorRetrievingData));
                OnImportExportEvent(new ImportExportEventArgs(e.Message));
            }
            if (Data.Rows.Count > 0)
                OnImportExportEvent(new ImportExportEventArgs(string.Format(px.RetrievedRowsOfData, Data.Rows.Count)));
            AddFileImportData(ref Data);
            return Data;
        }

        /// <summary>
        /// Wrapper overload function to Read the data using more friendly parameters
        /// </summary>
        /// <param name="TableName">Name of the table</param>
        /// <returns>DataTable of requested information</returns>
        public virtual DataTable ReadData(string TableName)
        {
            return ReadData(TableName, null);
        }

        /// <summary>
        /// Wrapper overload function to Read the data using more friendly parameters
        /// </summary>
        /// <returns>DataTable</returns>
        public virtual DataTable ReadData()
        {
            if (this.TableName == null) throw new ArgumentNullException("TableName");
            return ReadData(TableName, null);
        }

        /// <summary>
        /// Wrapper overload function to Read the data using more friendly parameters
        /// </summary>
        /// <param name="KeyValues">ArrayList of Key values to read</param>
        /// <returns>DataTable</returns>
        public virtual DataTable ReadData(ArrayList KeyValues)
        {
            if (this.TableName == null) throw new ArgumentNullException("TableName");
            return ReadData(TableName, KeyValues);
        }
        #endregion
        #region Cleanup and Deletion Methods
        /// <summary>
        /// Remove all data from the Tabel.
        /// WARNING!!! Use this at your own risk! There is not an UNDO for this process.
        /// </summary>
        public virtual void DeleteAllData()
        {
            OnImportExportEvent(new ImportExportEventArgs(px.RemovingAllRecordsForArchive));
            // The delete command is shared, so parameters left over from an earlier DeleteData
            // call are cleared first.
            DeleteCommand.Parameters.Clear();
            using (Connection)
            {
                try
                {
                    if (Connection.State != ConnectionState.Open)
                        Connection.Open();

                    this.DeleteCommand.CommandText = CreateDeleteAllStatement();
                    this.DeleteCommand.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    OnImportExportEvent(new ImportExportEventArgs(px.ErrorRemovingAllRecords));
                    OnImportExportEvent(new ImportExportEventArgs(ex.Message));
                }
            }
            // This completion message is raised even after an error was reported above.
            OnImportExportEvent(new ImportExportEventArgs(px.RemovedAllRecords));
        }

        /// <summary>
        /// Remove all specified row data from table
        /// </summary>
        /// <param name="KeyValues">The list of PK's from the KeyValue Column to remove</param>
        public virtual void DeleteData(ArrayList KeyValues)
        {
            OnImportExportEvent(new ImportExportEventArgs(px.RemovingRowsForArchive));         
            Linker PKLink = GetPKLink();
            foreach (object val in KeyValues)
            {
                {
                    // The command is rebuilt and re-bound for each key, and DeletedRecords counts
                    // only keys for which at least one row was removed.
                    DeleteCommand.Parameters.Clear();
                    using (Connection)
                    {
                        try
                        {
                            if (Connection.State != ConnectionState.Open)
                                Connection.Open();
                            DeleteCommand.CommandText = CreateDeleteStatement();
                            DeleteCommand.Parameters.Add(new OleDbParameter(QuoteParameter(PKLink.SourceColumn.Name), val));
                            if (this.DeleteCommand.ExecuteNonQuery() > 0)
                                DeletedRecords++;  //increment the Deleted Count
                        }

                        catch (Exception ex)
                        {
                            OnImportExportEvent(new ImportExportEventArgs(px.ErrorDeletingDataRow));
                            OnImportExportEvent(new ImportExportEventArgs(ex.Message));
                        }
                    }
                }
            }
            OnImportExportEvent(new ImportExportEventArgs(String.Format(px.Removed_0_Rows,this.DeletedRecords)));
        }

        #endregion

        #region File Import Methods

        protected virtual void AddFileImportData(ref DataTable Data)
        {

            for (int i = 0; i < LinkArray.Length; i++)
            {
                if (LinkArray[i].IsFileImport)
                {
                    // One byte[] column is added per file-import link, named "File" plus its index
                    // in LinkArray. That name is stored in ImportColumnName so that WriteData can
                    // find the column again.
                    Data.Columns.Add("File" + i, typeof(byte[])); //add our column to the DataTable                   
                    LinkArray[i].ImportColumnName = "File" + i;
                    foreach (DataRow row in Data.Rows)
                    {                        
                        string FileName = row[LinkArray[i].FileImportColumnForName].ToString();
                        // When the name column already contains the full file name, it is used as
                        // is. Otherwise the extension for the image type is appended, so a name of
                        // 1042 with JPEG gives 1042.jpg.
                        if (LinkArray[i].ColumnContainsActualNames)
                            row["File" + i] = LoadImage(Path.Combine(LinkArray[i].FileImportPath, FileName), LinkArray[i].FileImportExtension);
                        else
                        {
                            try
                            {
                                row["File" + i] = LoadImage(Path.Combine(LinkArray[i].FileImportPath, String.Format("{0}.{1}", FileName, GetFileExtension(LinkArray[i].FileImportExtension,false))), LinkArray[i].FileImportExtension);
                            }
                            catch (Exception) { }                                                                              
                        }
                    }                       
                }              
            }
            // Once the images are loaded, the file-name column is only needed if another link also
            // maps it as a regular source column.
            RemoveUnusedFileImportSourceNameColumns(Data);
        }

        private void RemoveUnusedFileImportSourceNameColumns(DataTable Data)
        {
            for (int i = 0; i < LinkArray.Length; i++)
            {
                Linker link = LinkArray[i];
                if (link.IsFileImport)
                {
                    bool remove = true;
                    for (int j = 0; j < LinkArray.Length; j++)
                    {
                        // skip current and map column and entries that are not from the import
                        if (i == j || LinkArray[j].SourceColumn == null)
                            continue;

                        if (LinkArray[j].SourceColumn.Name == link.FileImportColumnForName)
                        {
                            remove = false;
                            break;
                        }
                    }

                    // When several file-import links share one name column, or the column is
                    // already missing, there is nothing left to remove.
                    if (remove && Data.Columns.Contains(link.FileImportColumnForName)) Data.Columns.Remove(link.FileImportColumnForName);
                }
            }           
        }

        byte[] LoadImage(string FileName, Linker.ImgType imgType)
        {
            byte[] buffer = null;

            if (File.Exists(FileName))
            {
                // Files whose extension contains "PIC" are tried through PIC_Converter first. When
                // that returns null, they fall through to the generic codec path below.
                if (new FileInfo(FileName).Extension.ToUpper().Contains("PIC")) //prep for this support...handle it differently
                {
                    PIC_Converter myPic = new PIC_Converter(FileName);
                    buffer = myPic.GetBytes();
                    if (buffer != null)
                        return buffer;                    
                }
                try
                {
                    var originalFileData = File.ReadAllBytes(FileName);

                    MemoryStream memStream = new MemoryStream(originalFileData);

                    // Every file is re-encoded as JPEG, so the stored bytes are always JPEG,
                    // whatever the format of the source file.
                    RasterCodecs.Startup();
                    RasterCodecs codecs = new RasterCodecs();

                    RasterImage rasterImage;
                    CodecsImageInfo info = codecs.GetInformation(FileName, false);

                    rasterImage = ELBETO.AsureID.Template.ImageConverter.CreateRasterImageFromFile(FileName);                    
                    RasterImageFormat saveFormat = RasterImageFormat.Jpeg;
                 
                    MemoryStream stream = new MemoryStream();

                    codecs.Save(rasterImage, stream, saveFormat, 0);
                    buffer = stream.ToArray();
                    RasterCodecs.Shutdown();

                    rasterImage.Dispose();
                    codecs.Dispose();
                    info.Dispose();

                }
                catch (UnauthorizedAccessException)
                {
                    OnImportExportEvent(new ImportExportEventArgs(String.Format(px.ErrorReadingTheFile, FileName)));
                    // Access-denied errors report only the file name. Other errors also report the
                    // exception message. In both cases the row receives null instead of image
                    // bytes.
                    return null;
                }
                catch (Exception ex)
                {
                    OnImportExportEvent(new ImportExportEventArgs(String.Format(px.ErrorReadingTheFile, FileName)));
                    OnImportExportEvent(new ImportExportEventArgs(ex.Message));
                    return null;
                }

            }
            // A file that does not exist yields null, with no message.
            return buffer;
        }

        #endregion


        #region Metadata Methods

        public virtual TableInfo GetTableInfo(DataTable TableName)
        {
            TableInfo tableInfo = new TableInfo(TableName.TableName);

            foreach (DataColumn column in TableName.Columns)
            {
                ColumnInfo info = new ColumnInfo();
                info.Name = column.ColumnName;
                info.SystemType = column.DataType;
                info.IsNullable = column.AllowDBNull;
                info.DefaultValue = column.DefaultValue.ToString();
                info.MaxLength = column.MaxLength;
                // Identity seed and step are copied only for auto-increment columns that are not
                // DateTime, and such a column is always reported as not nullable.
                if (column.DataType != typeof(DateTime) && column.AutoIncrement)
                {
                    info.IsNullable = false;
                    info.AutoIncrement = column.AutoIncrement;
                    info.IdentitySeed = column.AutoIncrementSeed;
                    info.IdentityIncrement = column.AutoIncrementStep;
                }
                info.IsUnique = column.Unique;
                tableInfo.Columns.Add(info);
            }

            foreach (Constraint constraint in TableName.Constraints)
            {
                // Only the first column of each unique constraint is checked, so a composite key
                // marks just its leading column as a primary key.
                if (constraint.GetType() == typeof(UniqueConstraint))
                {
                    foreach (ColumnInfo info in tableInfo.Columns)
                    {
                        UniqueConstraint uc = (constraint as UniqueConstraint);
                        if (info.Name == uc.Columns[0].ColumnName)
                        {
                            info.IsPrimaryKey = uc.IsPrimaryKey;
                        }
                    }
                }
            }
            return tableInfo;
        }

        public virtual TableInfo GetTableInfo()
        {
            DataTable Data = new DataTable(TableName);
            try
            {
                using (Connection)
                {
                    OleDbDataAdapter adapter = new OleDbDataAdapter(String.Format(@"Select * from {0}", QuoteString(TableName)), (OleDbConnection)Connection);
                    if (Connection.State != System.Data.ConnectionState.Open) Connection.Open();                    
                    // FillSchema reads the column metadata and key information without loading any
                    // rows.
                    adapter.FillSchema(Data, SchemaType.Source);
                }
            }
            catch (Exception)
            {
                // When reading the schema fails, whatever columns were filled before the error are
                // still described, possibly none, instead of throwing.
                return GetTableInfo(Data);
            }
            finally
            {
                if (Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }
            return (GetTableInfo(Data));
        }
        protected virtual string QuoteString(string StringToQuote)
        {
            string closing = QuoteCharacter[1].ToString();
            // Only the closing bracket is doubled, because that is the only character that ends a
            // bracketed identifier. For example, a]b becomes [a]]b], and a null name becomes [].
            return QuoteCharacter[0].ToString() + (StringToQuote ?? string.Empty).Replace(closing, closing + closing) + closing;
        }

        private static string FormatKeyLiteral(string value)
        {
            // A value that parses as a plain decimal under the invariant culture is written
            // unquoted, so " -12.50 " becomes -12.50. Anything else, such as "1e5", "1,000" or a
            // null value, is wrapped in single quotes with embedded quotes doubled. A null value
            // becomes ''.
            decimal number;
            if (decimal.TryParse(value, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out number))
                return number.ToString(CultureInfo.InvariantCulture);
            return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
        }

        public virtual List<string> GetTableNames()
        {
            // open the schema in the src file.
            List<string> tableNames = new List<string>();
            try
            {
                if (this.Connection.State != ConnectionState.Open) this.Connection.Open();
                // The "Tables" schema collection lists every table the provider reports, which can
                // include system tables and views.
                DataTable schemaTable = this.Connection.GetSchema("Tables");
                foreach (DataRow row in schemaTable.Rows)
                    tableNames.Add(row["TABLE_NAME"].ToString());

                //close the connection
                if (this.Connection.State != System.Data.ConnectionState.Closed)
                    this.Connection.Close();
            }
            catch (Exception)
            {
                // The provider's original exception is not carried into the exception thrown here.
                throw new Exception(string.Format(px.ErrorGettingTables, DataSourceName));
            }
            return tableNames;
        }

        #endregion

        protected virtual string CreateReadDataSelectStatement(string Table)
        {
            return CreateReadDataSelectStatement(Table, null);
        }

        protected virtual string CreateReadDataSelectStatement(string Table, List<string> whereValues)
        {

            string SQLText = string.Empty;
            List<string> Columns = new List<string>();  // create an ArrayList dynamically to store keep tracking of columns

            for (int i = 0; i < LinkArray.Length; i++) //iterate thru each mapped item to generate the ArrayList
            {
                if (!LinkArray[i].IsFileImport)
                {
                    // Several links may map to the same source column, but each column is selected
                    // only once. File-import links select their file-name column, not the image
                    // itself.
                    if (!Columns.Contains(LinkArray[i].SourceColumn.Name))  //ensure no duplicate columns are in the Arraylist
                        Columns.Add(LinkArray[i].SourceColumn.Name);
                }
                else
                {
                    if (!Columns.Contains(LinkArray[i].FileImportColumnForName))  //ensure no duplicate columns are in the Arraylist
                        Columns.Add(LinkArray[i].FileImportColumnForName);
                }
            }

            try
            {
                for (int i = 0; i < Columns.Count; i++)
                {
                    if (Columns[i] != null)
                        Columns[i] = QuoteString(Columns[i]); //Account for reserved words used                    
                }

                string columns = Columns.Count == 1 ? Columns[0] : String.Join(", ", Columns.ToArray());
                // The separator trimming only matters when a column name is empty, which would
                // otherwise leave stray commas.
                columns = columns.TrimEnd(new char[] { ' ', ',' });  //strip off any leading or trailing white space and commas
                columns = columns.TrimStart(new char[] { ' ', ',' });

                SQLText = String.Format(@"Select {0} from {1}", columns, QuoteString(this.TableName));  //create the SQL statement to get all rows                

                if (whereValues != null)
                {
                    // Key values are written into the SQL as literals rather than parameters, so
                    // each one passes through FormatKeyLiteral. With keys "7" and "O'Neil" the
                    // clause reads: where [Id] in (7, 'O''Neil').
                    var whereStatement = String.Format(" where {0} in ({1})", QuoteString(this.GetPKLink().SourceColumn.Name), String.Join(", ", whereValues.ConvertAll(FormatKeyLiteral).ToArray()));
                    SQLText += whereStatement;
                }

            }
            catch (Exception) { SQLText = string.Empty; }

            return SQLText;
        }

        #region Write Data Methods
        /// <summary>
        /// Write a DataTable to a foriegn file type, Filling in missing columns
        /// </summary>
        /// <param name="Data">Data source</param>
        public virtual void WriteData(DataTable Data)
        {
            // Create the Table we are going to use
            DataTable Source = new DataTable(TableName);
            List<string> keys = null;

            //gather up the columns in the datasource
            List<string> DataColumns = new List<string>();            
            //GET the info for the incoming data to index into it
            foreach (DataColumn column in Data.Columns) DataColumns.Add(column.ColumnName);               

            if (AddMissingColumns)
                AddMissingTargetColumns();

            // Create a datatable that has the structure we wish to write to according to our LInks array            
            foreach (Linker _link in this.LinkArray)
            {
                if (IsExport)
                    Source.Columns.Add(_link.ExportColumn.Name, _link.ExportColumn.SystemType);
                else
                    Source.Columns.Add(_link.TargetColumn.DBFieldName, _link.TargetColumn.dataType);
            }
            //For Each row in the Data ( the source data ) add the data to our target table                                 
            foreach (DataRow row in Data.Rows)
            {
                try
                {                                        
                    object[] values = new object[Source.Columns.Count];
                    // Each link LinkArray[i] is paired with Source column i. The value for each
                    // link is located by name through DataColumns, not by position.
                    for (int i = 0; i < LinkArray.Length; i++)
                    {
                        int index = 0;
                        // A file-import link reads the byte[] column that AddFileImportData added
                        // and named in ImportColumnName, rather than the source column.
                        if (!LinkArray[i].IsFileImport)
                            index = DataColumns.IndexOf(LinkArray[i].SourceColumn.Name);
                        else
                            index = DataColumns.IndexOf(LinkArray[i].ImportColumnName);
                            
                        try
                        {
                            if (Source.Columns[i].DataType == typeof(long))
                            {
                                // An empty or whitespace-free empty cell becomes null, which the
                                // DataTable stores as DBNull. A non-numeric value throws, and the
                                // row is reported and skipped by the outer catch.
                                if (!String.IsNullOrEmpty(row[index].ToString()))
                                    values[i] = Convert.ToInt64(row[index].ToString().Trim());
                                else
                                    values[i] = null;
                            }
                            else if (Source.Columns[i].DataType == typeof(System.DateTime))
                            {
                                if (!String.IsNullOrEmpty(row[index].ToString()))
                                    values[i] = Convert.ToDateTime(row[index].ToString().Trim());
                                else
                                    values[i] = null;
                            }
                            else if (Source.Columns[i].DataType == typeof(bool))
                            {
                                string sRowValue = row[index].ToString();
                                // Boolean text arrives as "0", "1" or "-1", where -1 is the usual
                                // true value in Access and OLE DB. Any other text is passed
                                // through unchanged, for the DataTable to convert when the row is
                                // added.
                                if (String.Compare(sRowValue, "0") == 0)
                                    values[i] = false;
                                else if (String.Compare(sRowValue, "1") == 0 || String.Compare(sRowValue,"-1") == 0)
                                    values[i] = true;
                                else
                                    values[i] = row[index];
                            }
                            else if(Source.Columns[i].DataType == typeof(Byte[]))
                            {
                                // Binary values that arrive as text are taken to be Base64 and are
                                // decoded here. Raw bytes are copied as they are.
                                if (row[DataColumns[index]] != null && row[DataColumns[index]] is string)
                                {
                                    values[i] = Convert.FromBase64String(row[DataColumns[index]] as string);
                                }
                                else
                                {
                                    values[i] = row[DataColumns[index]];
                                   
                                }
                            }
                            else
                            {
                                values[i] = row[DataColumns[index]];
                            }
                        }
                        catch (Exception)
                        {
                            OnImportExportEvent(new ImportExportEventArgs(String.Format(px.ErrorConvertingValue, row[index].ToString(), Source.Columns[i].DataType.Name)));
                            // The exception is rethrown so that the outer catch drops the whole
                            // row, rather than adding a row with a missing value.
                            throw;
                        }
                    }
                    Source.Rows.Add(values);
                }
                catch (Exception ex)
                {
                    OnImportExportEvent(new ImportExportEventArgs(px.ErrorCopyingRow));
                    OnImportExportEvent(new ImportExportEventArgs(ex.Message));
                }
                //end of datatable loop
                Data = null;
            }
            Console.WriteLine(Source.Rows.Count);
            InsertCommand.CommandText = CreateInsertStatement();  //get our insert statement into a string            

            // Exports always insert, because setting IsExport also sets PerformInserts. Key lookup
            // and the update statement are prepared only for imports.
            if (!IsExport)
            {
                if (GetPKLink() != null)
                {
                    if (PerformUpdates)  //get a list of key values for checking to see if we need to Update or Insert
                    {
                        OnImportExportEvent(new ImportExportEventArgs(px.RetrievingKeyValues));
                        keys = GetKeys();
                    }
                    UpdateCommand.CommandText = CreateUpdateStatement();  // get our update statement into a string
                }
                else //we do not have a primary key, so updates are not permitted
                {
                    if (PerformUpdates)  //only display this if they attempted to do the update
                        OnImportExportEvent(new ImportExportEventArgs(px.NoUniqueIdentifier));
                    // With no key link, every row falls through to the insert branch below.
                    PerformUpdates = false; //No Unique Identifier, updates not permitted
                }
            }

            Linker PKLink = GetPKLink();  //retrieve the Primary Key link
            //look up each row
            foreach (DataRow row in Source.Rows)
            {
                DbCommand command = null;
                if (PerformUpdates)
                {
                    // The key is compared as text, because GetKeys returns each key through
                    // ToString(). Both sides must format alike; for example, an integer 5 and the
                    // string "5" match.
                    if (keys.Contains(row[PKLink.TargetColumn.DBFieldName].ToString()))
                        command = UpdateCommand;
                    else if (PerformInserts) //if the key does not exist, then insert the data
                        command = InsertCommand;
                }
                else
                    command = InsertCommand;

                if (command != null)
                {
                    command.Parameters.Clear();
                    // OLE DB binds parameters by position, not by name. The parameters must
                    // therefore be added in the same order as the placeholders in
                    // CreateUpdateStatement: every non-key column first, then the key last, to
                    // match the WHERE clause.
                    if (command == UpdateCommand) //Build out our parameter table to match the params...this is required to perform an UPDATE statement
                    {
                        //Add ALL parameters that are not part of the Key to the end of the statement
                        for (int pass = 0; pass < 2; pass++)
                        for (int i = 0; i < LinkArray.Length; i++)
                        {if (!LinkArray[i].Equals(PKLink) && LinkArray[i].IsFileImport == (pass == 1))
                            {
                                if (IsExport)
                                    AddParameter(QuoteParameter(LinkArray[i].ExportColumn.Name),LinkArray[i].ExportColumn.DbType,ref command);
                                else
                                    AddParameter(QuoteParameter(LinkArray[i].TargetColumn.DBFieldName), LinkArray[i].TargetColumn.DBDataType, ref command);
                            }
                        }

                        //Finally, add the Key to the end of the statement
                        for (int i = 0; i < LinkArray.Length; i++)
                        {
                            if (LinkArray[i].Equals(PKLink))
                            {
                                if (IsExport)
                                    AddParameter(QuoteParameter(LinkArray[i].ExportColumn.Name),LinkArray[i].ExportColumn.DbType,ref command);
                                else
                                    AddParameter(QuoteParameter(LinkArray[i].TargetColumn.DBFieldName),LinkArray[i].TargetColumn.DBDataType,ref command);
                            }
                        }

                    }
                    else
                    {
                        //Create a parameter for each column, being sure to quote the Reserved Words 
                        for (int pass = 0; pass < 2; pass++)
                        for (int i = 0; i < LinkArray.Length; i++)
                        {
                            if (LinkArray[i].IsFileImport != (pass == 1)) continue; // file imports last, as in the statement
                            if (IsExport)
                                AddParameter(QuoteParameter(LinkArray[i].ExportColumn.Name), LinkArray[i].ExportColumn.DbType, ref command);
                            else
                                AddParameter(QuoteParameter(LinkArray[i].TargetColumn.DBFieldName), LinkArray[i].TargetColumn.DBDataType, ref command);
                        }                        
                    }                   


                    foreach (System.Data.DataColumn dc in Source.Columns)
                    {
                        if (dc.DataType == typeof(byte[]))
                        {
                            // An empty or missing image is replaced with GetNullImage(). The base
                            // class returns DBNull.Value, and derived connectors can supply a
                            // placeholder image instead.
                            if (row[dc] == null || row[dc] == System.DBNull.Value || ((byte[])row[dc]).Length == 0)
                            {
                                command.Parameters[QuoteParameter(dc.ColumnName)].Value = GetNullImage();
                            }
                            else
                            {
                                command.Parameters[QuoteParameter(dc.ColumnName)].Value = row[dc];
                            }
                        }
                        else
                        {
                            command.Parameters[QuoteParameter(dc.ColumnName)].Value = row[dc];
                        }
                    }                                   
                    //Now that we have the correct list of parameters in the corrent order, its time to go and ExecuteNonQuery
                    try
                    {
                        // The command's own connection is checked here, because an assigned
                        // command may be bound to a connection other than the one held by this
                        // class.
                        if (command.Connection.State != ConnectionState.Open) //use command.Conneciton as opposed to this.Connection as we want to Execute a Nonqueery on the ACTUAL connection
                            command.Connection.Open();
                        if (command.ExecuteNonQuery() > 0)
                            if (command == InsertCommand)
                                InsertedRecords++;  //increment the Insert Count
                            else
                                UpdatedRecords++; //increment the update count
                    }
                    catch (Exception ex)
                    {
                        string failedCommand = command.CommandText;
                        foreach (DbParameter parameter in command.Parameters)
                        {
                            // Binary and object values are left out of the logged statement, so
                            // that image bytes are not written into the message text.
                            if (parameter.DbType != DbType.Binary && parameter.DbType != DbType.Object)
                            {
                                try
                                {
                                    // Replacing by parameter name is plain text substitution, so a
                                    // name that is the prefix of another can alter the longer
                                    // placeholder too. Values that are null make ToString() throw,
                                    // and the placeholder stays as it is.
                                    failedCommand = failedCommand.Replace(parameter.ParameterName, parameter.Value.ToString());
                                }
                                catch { }
                            }
                        }

                        OnImportExportEvent(new ImportExportEventArgs(px.Error + ": " + failedCommand));
                        OnImportExportEvent(new ImportExportEventArgs(ex.Message));

                    }
                    finally
                    {
                        // The connection is closed after every row, and the next row opens it
                        // again through the check above.
                        if (command.Connection.State != System.Data.ConnectionState.Closed)
                            command.Connection.Close();
                    }
                }

            }//end foreach row in the Source
            if (PerformInserts)
                OnImportExportEvent(new ImportExportEventArgs(string.Format(px.InsertedRecords, InsertedRecords.ToString())));
            if (PerformUpdates)
                OnImportExportEvent(new ImportExportEventArgs(string.Format(px.UpdatedRecords, UpdatedRecords.ToString())));
        }

        /// <summary>
        /// Build the SQL update statement to Create our UPDATE ROW
        /// </summary>
        /// <returns></returns>
        protected virtual string CreateUpdateStatement()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("Update {0} set ", QuoteString(TableName));

            //concatenate in the statement, surrounding each column with "[" and "]" to make Access happy
            for (int i = 0; i < LinkArray.Length; i++)
            {
                // The set list leaves out the key link, so the key column is never rewritten.
                // File-import columns go after all others, and the insert statement and parameter
                // order follow the same arrangement.
                if (!LinkArray[i].Equals(GetPKLink()) && !LinkArray[i].IsFileImport)
                {
                    sb.AppendFormat("{0}={1}", QuoteString(LinkArray[i].TargetColumn.DBFieldName), QuoteParameter(LinkArray[i].TargetColumn.DBFieldName));
                    sb.Append(", ");
                }
            }

            //Do file imports last
            for (int i = 0; i < LinkArray.Length; i++)
            {
                if (LinkArray[i].IsFileImport)
                {
                    sb.AppendFormat("{0}={1}", QuoteString(LinkArray[i].TargetColumn.DBFieldName), QuoteParameter(LinkArray[i].TargetColumn.DBFieldName));
                    sb.Append(", ");
                }
            }

            // This assumes at least one column was appended. With the key link alone, this would
            // remove characters from the "Update ... set " prefix instead of a trailing separator.
            sb = sb.Remove(sb.Length - 2, 2); //trim off the trailing comma and space
            sb.Append(" WHERE ");

            Linker PKLink = GetPKLink();
            // The WHERE clause binds the key by the target field name. The parameter with that
            // name is added last in WriteData, matching its position here.
            sb.AppendFormat("{0}={1}", QuoteString(PKLink.TargetColumn.DBFieldName), QuoteParameter(PKLink.TargetColumn.DBFieldName));
            
            return sb.ToString();
        }

        /// <summary>
        /// Creates the database an export writes to. Server databases already exist, so the base
        /// reports success; file connectors create their file.
        /// </summary>
        protected virtual bool CreateDatabase(string name)
        {
            return true;
        }

        /// <summary>
        /// Creates the table an export writes to. The base writes into an existing table and
        /// reports success; file connectors create theirs from the export columns.
        /// </summary>
        protected virtual bool CreateTable(string name)
        {
            return true;
        }

        /// <summary>
        /// Gives the column type name used in a created table for a DbType; the base uses the
        /// DbType's own name.
        /// </summary>
        protected virtual string LookupDBType(DbType dbType)
        {
            return dbType.ToString();
        }

        protected virtual void AddMissingTargetColumns()
        {

        }

        protected virtual string CreateDeleteStatement()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("Delete From {0} ", QuoteString(TableName));

            Linker PKLink = GetPKLink();
            // Deletes match on the source column name, not the target field. DeleteData binds its
            // parameter under this same quoted name.
            sb.AppendFormat("WHERE {0} = {1}", QuoteString(PKLink.SourceColumn.Name), QuoteParameter(PKLink.SourceColumn.Name));
            return sb.ToString();
        }

        protected virtual string CreateDeleteAllStatement()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Delete From {0} ", QuoteString(TableName));
            return sb.ToString();
        }


        /// <summary>
        /// Build the SQL statement to create our INSERT
        /// </summary>
        /// <returns></returns>
        protected virtual string CreateInsertStatement()
        {
            StringBuilder sb = new StringBuilder();
            //Insert into Employee 
            sb.AppendFormat("Insert into {0} ( ", QuoteString(TableName));
            List<string> columns = new List<string>();
            //Setup our Group of columns to be based specifically on our LinkArray.
            //Iterate thru each column and add it to the executed array
            if (!IsExport)
            {
                for (int i = 0; i < LinkArray.Length; i++)
                {
                    if (!LinkArray[i].IsFileImport)
                        columns.Add(LinkArray[i].TargetColumn.DBFieldName);  //grab the name of the Foreign Data Source Column name, the first column in our list array                
                }

                //Add File Imports last
                for (int i = 0; i < LinkArray.Length; i++)
                {
                    if (LinkArray[i].IsFileImport)
                        columns.Add(LinkArray[i].TargetColumn.DBFieldName);  //grab the name of the Foreign Data Source Column name, the first column in our list array                
                }
            }
            else
            {
                for (int i = 0; i < LinkArray.Length; i++)
                {
                    if (!LinkArray[i].IsFileImport)
                        columns.Add(LinkArray[i].ExportColumn.Name);  //grab the name of the Foreign Data Source Column name, the first column in our list array                
                }

                for (int i = 0; i < LinkArray.Length; i++)
                {
                    if (LinkArray[i].IsFileImport)
                        columns.Add(LinkArray[i].ExportColumn.Name);  //grab the name of the Foreign Data Source Column name, the first column in our list array                
                }
            }


            //concatenate in the statement, surrounding each column with "[" and "]" to make Access happy
            for (int i = 0; i < columns.Count; i++)
            {
                sb.Append(QuoteString(columns[i]));
                if (i != columns.Count - 1) { sb.Append(", "); }
            }

            //complete the insert statement

            sb.Append(") VALUES (");
            for (int i = 0; i < columns.Count; i++)
            {
                sb.Append(QuoteParameter(columns[i]));
                if (i != columns.Count - 1) { sb.Append(", "); }
            }
            sb.Append(")");
            return sb.ToString(); //return our string back to the caller
        }

        protected virtual string QuoteParameter(string ColumnName)
        {
            // Spaces cannot appear in a parameter name, so each one becomes _SP_. "First Name"
            // maps to @First_SP_Name. Every place that looks up a parameter by name must build it
            // through this same method, or the lookup misses.
            if (ColumnName.Contains(" ")) { ColumnName = ColumnName.Replace(" ", "_SP_"); }
            return "@" + ColumnName;
        }

        protected virtual void AddParameterWithValue(string ParameterName, object value)
        {            
            // The same parameter object is added to both the insert and the update command.
            OleDbParameter parameter = new OleDbParameter(ParameterName, value);
            InsertCommand.Parameters.Add(parameter);
            UpdateCommand.Parameters.Add(parameter);            
        }

        /// <summary>
        ///     Add a single parameter to our Command
        /// </summary>
        /// <param name="ParameterName">Name of the column to insert into</param>      
        /// <param name="type">DbType of the parameter</param>    
        /// <param name="command">DBCommand to add to</param>
        protected virtual void AddParameter(string ParameterName, System.Data.DbType type, ref DbCommand command)
        {
            OleDbParameter parameter;
            //handle the Types Slightly better here
            if (type == System.Data.DbType.Binary) //Got to do somethign special about the images
                parameter = new OleDbParameter(ParameterName, OleDbType.Binary);
            else
                parameter = new OleDbParameter(ParameterName, type);

            command.Parameters.Add(parameter);
        }

        protected virtual object GetNullImage()
        {
            // DBNull is stored when there is no image. Derived connectors can return a placeholder
            // instead.
            return System.DBNull.Value;
        }
        #endregion


        /// <summary>
        /// Gets the Linker that represents the Column that is Uniqueor the Primary Key
        /// </summary>
        /// <returns>Linker. Null if no PK found</returns>
        protected Linker GetPKLink()
        {
            foreach (Linker link in this.LinkArray)
            {
                // The first link that is either flagged unique or, on import only, has a target
                // column marked as key wins. Later candidates are ignored, so the order of
                // LinkArray decides which column drives updates, deletes and the key filter. When
                // no link qualifies, null is returned and callers must check for it.
                if (link.IsUnique || (!IsExport && link.TargetColumn != null && link.TargetColumn.isKey))
                    return link;
            }
            return null; //no unique identifier found
        }

        /// <summary>
        /// Gets the PK of the Foriegn Data source
        /// </summary>
        /// <returns></returns>
        protected virtual List<string> GetKeys()
        {
            List<string> keys = new List<string>();
            DataTable Data = new DataTable(TableName);
            try
            {
                using (Connection)
                {
                    // Only the key column of the target table is read, to decide for each incoming
                    // row whether it is updated or inserted.
                    OleDbDataAdapter adapter = new OleDbDataAdapter(String.Format(@"Select {0} from {1}", QuoteString(this.GetPKLink().TargetColumn.DBFieldName), QuoteString(TableName)), (OleDbConnection)Connection);
                    if (Connection.State != ConnectionState.Open)
                        Connection.Open();

                    adapter.Fill(Data);

                    // Each key is stored as text taken from the first column of the result.
                    if (Data.Rows.Count > 0)
                    {
                        foreach (DataRow row in Data.Rows)
                        {
                            keys.Add(row[0].ToString());
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A failure stops the import: with an empty or partial list, rows already in the
                // table would be inserted again instead of updated.
                OnImportExportEvent(new ImportExportEventArgs(px.ErrorRetrievingKeyValues));
                throw;
            }
            finally
            {
                if (Connection.State != System.Data.ConnectionState.Closed)
                    Connection.Close();
            }
            return keys;
        }

        /// <summary>
        /// Create an activity log entry
        /// </summary>
        /// <param name="RecordID">RecordID imported, deleted, etc</param>
        /// <param name="TableName">Tablename imported, deleted, etc</param>
        /// <param name="isInsert">True, if Inserted, false if updated</param>
        protected void LogEntry(long RecordID, string TableName, bool isInsert)
        {
            // The log entry is filled in here but not saved by this method.
            ActivityLog log = new ActivityLog();
            if (isInsert)
                log.ActivityCode = ActivityLog.ActivityType.InsertedData;
            else
                log.ActivityCode = ActivityLog.ActivityType.UpdatedData;
            log.RecordID = RecordID;
            log.ActivityDateTime = DateTime.Now;
            log.TableName = TableName;
        }

        /// <summary>
        /// Retrieve the File type's extension
        /// </summary>
        /// <param name="type">image type</param>
        /// <param name="isBiometricData">True if it is Biometric data</param>
        /// <returns>extension of file type without the leading .</returns>
        static protected string GetFileExtension(Linker.ImgType type, bool isBiometricData)
        {
            // Biometric data always uses ftd, whatever the image type.
            if (isBiometricData)
                return "ftd";

            switch (type)
            {
                case Linker.ImgType.JPEG:
                    return "jpg";
                case Linker.ImgType.GIF:
                    return "GIF";
                case Linker.ImgType.BMP:
                    return "Bmp";
                case Linker.ImgType.TIFF:
                    return "tif";
                case Linker.ImgType.PICT:
                    return "pic";
                case Linker.ImgType.PNG:
                    return "png";
                case Linker.ImgType.PCX:
                    return "pcx";
                default:
                    // An unknown type gives an empty extension, so the constructed name ends with
                    // a bare dot.
                    return string.Empty;

            }
        }
        #region Odbc Templates
        #region Search Methods

        public virtual byte[] RetrieveAID5Template(string templateName)
        {
            byte[] template = null;
            using (Connection)
            {
                try
                {
                    DataTable templates = new DataTable();
                    // The template name is passed as a parameter. Only the first matching row is
                    // used, and its TmpFile column must hold bytes or the cast throws.
                    OleDbDataAdapter adapter = new OleDbDataAdapter(new OleDbCommand(String.Format("Select * FROM [AS_Template] where [AName]={0}", QuoteParameter("AName")), (OleDbConnection)Connection)
                    {
                        Parameters ={new OleDbParameter(QuoteParameter("AName"),  templateName)}
                    }
                    );
                    if (Connection.State != ConnectionState.Open) Connection.Open();

                    adapter.Fill(templates);
                    if (templates.Rows.Count > 0)
                    {
                        template = (byte[])templates.Rows[0]["TmpFile"];
                    }
                }
                catch (OleDbException e)
                {
                    // Only OLE DB errors are wrapped in this message. Other exceptions, such as a
                    // failed cast, pass through unchanged.
                    throw new Exception(px.ErrorConnectingToDatabase, e);
                }
                finally
                {
                    if (Connection.State != ConnectionState.Closed) Connection.Close();
                }
            }
            return template;
        }

        /// <summary>
        /// Set the crndential information before calling this.
        /// </summary>       
        /// <returns></returns>
        public virtual List<string> RetrieveAID5TemplateNames()
        {
            List<string> names = new List<string>();
            using (Connection)
            {
                try
                {
                    OleDbCommand readTemplateCountCommand = new OleDbCommand(); //we can just use a connection as opposed to a data adapter                    

                    // This list of names comes from the same AS_Template table that the two
                    // template lookups read.
                    readTemplateCountCommand.CommandText = "Select AName from AS_Template";
                    readTemplateCountCommand.Connection = (OleDbConnection)this.Connection;
                    //open connection to the database if it is not already opened
                    if (this.Connection.State != ConnectionState.Open) this.Connection.Open();

                    OleDbDataReader reader = readTemplateCountCommand.ExecuteReader();
                    while (reader.Read())
                    {
                        // Names are added in the order the provider returns them. No ORDER BY is
                        // given, so that order is not fixed.
                        names.Add(reader[0].ToString());
                    }
                }
                catch (OleDbException e)
                {
                    throw new Exception(px.ErrorConnectingToDatabase, e);
                }
                finally
                {
                    if (Connection.State != ConnectionState.Closed) Connection.Close();
                }
            }
            return names;
        }
        #endregion
        #endregion
        #region SQL Template Size Issue Related

        public virtual string RetrieveAID5TemplateTableName(string TemplateName)
        {
            string tableName = string.Empty;
            using (Connection)
            {
                try
                {
                    DataTable templates = new DataTable();
                    OleDbDataAdapter adapter = new OleDbDataAdapter(new OleDbCommand(String.Format("Select * FROM [AS_Template] where [AName]={0}", QuoteParameter("AName")), (OleDbConnection)Connection)
                    {
                        Parameters = { new OleDbParameter(QuoteParameter("AName"), TemplateName) }
                    }
                      );

                    if (Connection.State != ConnectionState.Open) Connection.Open();

                    adapter.Fill(templates);
                    if (templates.Rows.Count > 0)
                    {
                        // The TableName column must hold a string. A DBNull value makes this cast
                        // throw.
                        tableName = (string)templates.Rows[0]["TableName"];

                    }
                }
                catch (OleDbException e)
                {
                    throw new Exception(px.ErrorConnectingToDatabase, e);
                }

                finally
                {
                    if (Connection.State != ConnectionState.Closed) Connection.Close();

                }
            }
            return tableName;

        }
        #endregion

    }
}
