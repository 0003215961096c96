namespace ELBETO.AsureID.Data.Providers
{
	using System;
	using System.Collections.Specialized;
	using System.Data;
	using System.Data.Common;
	using System.Data.OracleClient;
    using System.Collections.Generic;

	/// <summary>
	/// Adds detection of sequence-fed columns through insert triggers, plus unique and primary key
	/// lookup.
	/// </summary>
	public class OracleTableSchema : DatabaseTableSchema
	{
		// collection of columns that have sequences from triggers
		private StringCollection m_seqColumns = new StringCollection();
        // information about column autoseqs
        private Dictionary<string, string> m_autoSeqInfo = new Dictionary<string, string>();

		public OracleTableSchema()
		{
		}

		public OracleTableSchema(string connString, string tableName)
			: base( connString, tableName )
		{
		}

		public OracleTableSchema(DbConnection connection, string tableName)
			: base( connection, tableName )
		{
		}

		public override DataFieldSchema GetItemSchema(DbConnection connection, string folderName, string itemName, string tableSchema)
		{
			// Stores the folder as _name because ExecuteSchemaCommand binds _name, not folderName,
			// as the trigger table.
			this.m_connection = connection;
            this._name = folderName;
			DbDataReader reader = ExecuteSchemaCommand(folderName, tableSchema);
			try
			{
				
				DataTable schemaTable = reader.GetSchemaTable();
				foreach(DataRow schemaRow in schemaTable.Rows)
				{
					// The comparison is exact and case-sensitive, and null is returned when no
					// column matches.
					if (itemName == schemaRow[SchemaTableColumn.ColumnName].ToString())
					{
						return (FillSchema(schemaRow));
					}
				}
			}
			catch
			{
				throw;
			}
			finally
			{
				reader.Close();
			}
			return (null);
		}

		/// <summary>
		/// Reloads the trigger-based sequence info on every call, then returns a reader of one row
		/// for the column schema.
		/// </summary>
		protected override DbDataReader ExecuteSchemaCommand(string folderName, string tableSchema)
		{
			// clear the sequence column info
			m_seqColumns.Clear();			
			m_autoSeqInfo.Clear();
			if (this.Connection == null)
			{
				this.Connection = new OracleConnection(this.ConnString);
			}

			if (this.Connection.State != ConnectionState.Open)
			{
                this.Connection.Open();
			}

            OracleDataReader triggerReader = null;
            try
            {
                // get the trigger info about this table including triggering event, column, and status
                OracleCommand triggerCommand = new OracleCommand(BuildTriggerInfo(), this.Connection as OracleConnection);
                // USER_TRIGGERS keeps table names as stored, which is usually uppercase, so a
                // mixed-case _name finds no triggers.
                triggerCommand.Parameters.AddWithValue("tableName", (object)this._name ?? DBNull.Value);
                triggerReader = triggerCommand.ExecuteReader();
                while (triggerReader.Read())
                {
                    string triggerEvent = triggerReader[0].ToString().ToUpper();
                    string triggeringColumn = triggerReader[1].ToString().ToUpper();
                    string triggerStatus = triggerReader[2].ToString().ToUpper();
                    string triggerBody = triggerReader[3].ToString();
                    string seqTable = string.Empty;

                    // Only enabled insert triggers count. Update triggers and disabled triggers
                    // never mark a column.
                    if ((triggerEvent == "INSERT") && (triggerStatus == "ENABLED"))
                    {
                        // if we don't have a column name, try to determine it from the trigger body
                        if (triggeringColumn != "")
                        {
                            m_seqColumns.Add(triggeringColumn);
                        }
                        else
                        {
                            int colNameStart;

                            // find the "INTO :NEW." in the trigger string
                            colNameStart = triggerBody.ToUpper().IndexOf("INTO :NEW.");
                            if (colNameStart != -1)
                            {
                                // increment the index to the end of "INTO :NEW."
                                colNameStart += 10;
                                // find the "FROM"
                                int colNameEnd = triggerBody.ToUpper().IndexOf("FROM", colNameStart);
                                if (colNameEnd != -1)
                                {
                                    // set the starting index to the start of the column name
                                    triggeringColumn = triggerBody.Substring(colNameStart, colNameEnd - colNameStart - 1).ToUpper();
                                    // strip out any double quotes
                                    triggeringColumn = (triggeringColumn.Replace('"', ' ')).Trim();
                                }
                            }
                            // Find EMP_ID := ELBETO_EMP_ID_SEQ.NEXTVAL
                            colNameStart = triggerBody.ToUpper().IndexOf("SELECT ");
                            if (colNameStart != -1)
                            {
                                // increment the index to the end of "SELECT "
                                colNameStart += 7;
                                // found the ".NEXTVAL"
                                int colNameEnd = triggerBody.ToUpper().IndexOf(".NEXTVAL", colNameStart);
                                if (colNameEnd != -1)
                                {
                                    // set the starting index to the start of the sequence name
                                    seqTable = triggerBody.Substring(colNameStart, colNameEnd - colNameStart);
                                    // strip out any double quotes
                                    seqTable = (seqTable.Replace('"', ' ')).Trim();
                                }
                            }

                            if ((triggeringColumn != string.Empty) && (seqTable != string.Empty))
                            {
                                m_seqColumns.Add(triggeringColumn);
                                // Dictionary.Add throws if two triggers resolve to the same
                                // column.
                                m_autoSeqInfo.Add(triggeringColumn, seqTable);
                            }
                        }
                    }
                }
            }
            finally
            {
                if (triggerReader != null)
                {
                    triggerReader.Close();
                }
            }

			// An empty folder name only refreshes the trigger info, which GetAutoSeqInfo relies
			// on, and a null reader is returned.
			if (folderName != string.Empty)
			{
                // Get schema
                OracleCommand columnInfoCommand = new OracleCommand(BuildColumnInfoQuery(folderName, tableSchema), this.Connection as OracleConnection);
                // KeyInfo fills IsKey and IsUnique in the schema table. CloseConnection closes the
                // shared connection when the caller closes the reader.
                return(columnInfoCommand.ExecuteReader(CommandBehavior.KeyInfo | CommandBehavior.CloseConnection));
			}
			return(null);
		}

		protected override DataFieldSchema FillSchema(System.Data.DataRow row)
		{
			DataFieldSchema field = new DataFieldSchema();
			field.Name = row[SchemaTableColumn.ColumnName].ToString();
			field.KeyField = Convert.ToBoolean(row[SchemaTableColumn.IsKey]);
			// Identity is set from uniqueness, not from whether the column is fed by a sequence.
			field.Identity = Convert.ToBoolean(row[SchemaTableColumn.IsUnique]);
			string systemTypeName = row[SchemaTableColumn.DataType].ToString();
			OracleType oracleType = (OracleType)row[SchemaTableColumn.ProviderType];
			// Looks the type up in mscorlib only, so a type from another assembly gives null.
			field.SystemType = typeof(int).Assembly.GetType(systemTypeName);
			field.DataType = OracleDBTypeConverter.OracleDbTypeToDbType(oracleType); 
			if(oracleType == OracleType.Int32)
			{
				// For Int32 columns the numeric scale is used instead of the column size.
				field.MaxCharacters = Convert.ToInt32(row[SchemaTableColumn.NumericScale]);
			}
			else
			{
				field.MaxCharacters = Convert.ToInt32(row[SchemaTableColumn.ColumnSize]);
			}
			field.Size = Convert.ToInt32(row[SchemaTableColumn.NumericPrecision]);
			field.AllowDBNull = Convert.ToBoolean(row[SchemaTableColumn.AllowDBNull]);
			// Trigger column names are stored in uppercase, so the field name is uppercased before
			// the lookup.
			field.AutoIncrement = m_seqColumns.Contains(field.Name.ToUpper());
			field.Compute = Convert.ToBoolean(row[SchemaTableColumn.IsExpression]);
			field.Long = Convert.ToBoolean(row[SchemaTableColumn.IsLong]);
            field.IsUnique = Convert.ToBoolean(row[SchemaTableColumn.IsUnique]);
			return (field);
		}

		protected override string BuildColumnInfoQuery(string folderName, string tableSchema)
		{
			// Quoting keeps the name case-sensitive, and doubling the quotes escapes embedded
			// ones. ROWNUM < 2 limits the result to one row, because only the schema is needed.
			return (string.Format("SELECT * FROM \"{0}\" WHERE ROWNUM < 2", (folderName ?? string.Empty).Replace("\"", "\"\"")));
		}

        /// <summary>
        /// Creates a query string to return trigger information about this table from the RDBMS schema
        /// </summary>
        /// <returns>The query to retrieve trigger information</returns>
        protected string BuildTriggerInfo()
        {
            // USER_TRIGGERS covers only the connected user's triggers, so tables in other schemas
            // report no sequences.
            return ("SELECT TRIGGERING_EVENT, COLUMN_NAME, STATUS, TRIGGER_BODY FROM USER_TRIGGERS WHERE TABLE_NAME = :tableName");
        }

        public override Dictionary<string, string> GetAutoSeqInfo()
        {
            // Runs with an empty folder name, which refreshes the dictionary and opens no reader.
            // Closing a reader would also close the caller's connection (CloseConnection).
            ExecuteSchemaCommand(string.Empty, "");
            return m_autoSeqInfo;
        }

        public override DataTable BuildUniqueColumnInfoQuery(string tableName)
        {
            DataTable columnsDataTable = new DataTable();
            // Lazy Load connection
            if (this.Connection == null)
            {
                this.Connection = new OracleConnection(this.ConnString);
            }
            // Ensure connection is open if not...then open it
            if (this.Connection.State != ConnectionState.Open)
            {
                this.Connection.Open();
            }
            try
            {
                // Create a select which queries all constraints and ONLY pull the unique or primary ONES.
                // We do not care about the referential constraints here. Where the primary keys are foregin
                // references for a child table
                OracleCommand commandColumns = new OracleCommand("SELECT cc.* FROM all_constraints c JOIN all_cons_columns cc ON (c.owner = cc.owner AND c.constraint_name = cc.constraint_name) WHERE c.constraint_type in('U','P') AND c.table_name = :tableName", this.Connection as OracleConnection);
                commandColumns.Parameters.AddWithValue("tableName", (object)tableName ?? DBNull.Value);
                OracleDataReader readerColumns = commandColumns.ExecuteReader();
                columnsDataTable.Load(readerColumns);
            }
            finally
            {
                // Close connection
                this.Connection.Close();
            }
            return columnsDataTable;
        }
    }
}
