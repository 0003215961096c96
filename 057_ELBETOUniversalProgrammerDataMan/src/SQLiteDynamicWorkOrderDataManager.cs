/*
 * Creates, alters, queries and writes SQLite tables whose layout is only known at run time,
 * described by ADO.NET DataColumn and DataTable objects. Each public method opens its own
 * connection from the stored connection string, builds SQL text and returns success as a bool,
 * logging exceptions instead of throwing them. Every table or column name passes through
 * CreateValidColumnName, which itself queries the database, and most column names are then
 * double-quoted by QuoteIdentifier. Row values are bound as command parameters, except literal
 * nulls and byte arrays in inserts. Column types come from GetColumnTypeDescription, which both
 * CreateTable and AddColumnsToTable use.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using System.Text;

using ELBETO.UniversalProgrammer.Base;

#endregion

namespace ELBETO.UniversalProgrammer.DataManager
{
  public class SQLiteDynamicWorkOrderDataManager : IDynamicWorkOrderDataManager
  {
     
    #region Propoerties
    /// <summary>
    /// Copied once in the constructor; no connection is kept between calls, each method opens and
    /// disposes its own.
    /// </summary>
    public string ConnectionString { get; private set; }
    #endregion



    #region Constructors
    public SQLiteDynamicWorkOrderDataManager(SQLiteDataManager dataManager)
    {
      ConnectionString = dataManager.ConnectionString;
    }
    #endregion
    #region IDynamicWorkOrderDataManager Interface Members

    /// <summary>
    /// Create a table with the specified columns and primary key name.
    /// </summary>
    /// <param name="tableName">The new table's name.</param>
    /// <param name="tableColumns">The new table's columns and their definitions.</param>
    /// <param name="primaryKeyColumnName">The column name for the primary key.</param>
    /// <returns>True if the table was created.</returns>
    public bool CreateTable(string tableName, IList<DataColumn> tableColumns, string primaryKeyColumnName)
    {
      using (SQLiteConnection openConnection = new SQLiteConnection(ConnectionString))
      {
        using (DbCommand cmd = openConnection.CreateCommand())
        {
          openConnection.Open();

          // The statement is built by appending one "name type,\n" item per column, then the
          // UNIQUE items, and trimming the final separator. For example, an int primary key Id and
          // a unique string Code give CREATE TABLE [T] ("Id" INTEGER PRIMARY KEY, "Code" TEXT,
          // UNIQUE("Code")).
          cmd.CommandText = string.Format("CREATE TABLE [{0}] (", CreateValidColumnName(tableName));
          string uniqueConstraints = string.Empty;
          foreach (DataColumn column in tableColumns)
          {
            cmd.CommandText += string.Format("{0} {1},\n", QuoteIdentifier(CreateValidColumnName(column.ColumnName)), GetColumnTypeDescription(column, column.ColumnName == primaryKeyColumnName));
            // A unique column adds a separate table constraint, UNIQUE(col), as another
            // comma-separated item placed after all column definitions.
            if (column.Unique)
            {
              uniqueConstraints += string.Format("UNIQUE({0}),\n", QuoteIdentifier(CreateValidColumnName(column.ColumnName)));
            }
          }
          cmd.CommandText += uniqueConstraints;
          // Drops the trailing ",\n" left by the last item. With an empty column list this cuts "
          // (" instead, the text is not valid SQL, execution throws and the method returns false.
          cmd.CommandText = cmd.CommandText.Substring(0, cmd.CommandText.Length - 2);
          cmd.CommandText += ");";

          try
          {
            cmd.ExecuteNonQuery();
            return true;
          }
          catch(Exception ex)
          {
            Logging.Instance.LogException(this, TraceEventType.Error, ex);
          }
        }
      }
      return false;
    }


    /// <summary>
    /// Adds columns to an existing table.
    /// </summary>
    /// <param name="tableName">The table's name.</param>
    /// <param name="tableColumns">The new columns and their definitions.</param>
    /// <returns>True if all columns were added.</returns>
    public bool AddColumnsToTable(string tableName, IList<DataColumn> tableColumns)
    {
      using (SQLiteConnection openConnection = new SQLiteConnection(ConnectionString))
      {
        using (DbCommand cmd = openConnection.CreateCommand())
        {
          openConnection.Open();
          foreach(DataColumn column in tableColumns)
          {
            // Each column is its own ALTER TABLE statement. The first failure returns false, but
            // columns added before it stay in the table.
            try
            {
              string type = GetColumnTypeDescription(column, false);
              cmd.CommandText = string.Format("ALTER TABLE [{0}] ADD COLUMN {1} {2}", CreateValidColumnName(tableName), QuoteIdentifier(CreateValidColumnName(column.ColumnName)), type);
              // The exact match only holds for integer or DateTime columns without a default of
              // their own, because a DataColumn default makes the type text read "INTEGER DEFAULT
              // n". Existing rows then get 0 in the new column rather than NULL.
              if (type == "INTEGER")
              {
                cmd.CommandText += " DEFAULT 0";
              }
              cmd.CommandText += "\n";
              cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
              Logging.Instance.LogException(this, TraceEventType.Error, ex);
              return false;
            }
          }
        }
      }
      return true;
    }
    public bool TableExists(string tableName)
    {
      using (SQLiteConnection openConnection = new SQLiteConnection(ConnectionString))
      {
        openConnection.Open();
        try
        {
          using (DbDataAdapter command = new SQLiteDataAdapter())
          {
            DataTable dataTable = new DataTable();
            command.SelectCommand = new SQLiteCommand(openConnection);
            // Any successful query counts as existence, including on an empty table; a missing
            // table throws and yields false.
            command.SelectCommand.CommandText += string.Format("SELECT * FROM [{0}] LIMIT 1;", CreateValidColumnName(tableName));
            command.Fill(dataTable);
            return true;
          }
        }
        catch
        {
          return false;
        }
      }
    }
    public bool ColumnExists(string tableName, string columnName)
    {
      using (SQLiteConnection openConnection = new SQLiteConnection(ConnectionString))
      {
        openConnection.Open();
        try
        {
          using (DbDataAdapter command = new SQLiteDataAdapter())
          {
            DataTable dataTable = new DataTable();
            command.SelectCommand = new SQLiteCommand(openConnection);
            command.SelectCommand.CommandText += string.Format("PRAGMA table_info([{0}]);", CreateValidColumnName(tableName));
            command.Fill(dataTable);
            if (dataTable.Rows.Count > 0)
            {
              foreach (DataRow row in dataTable.Rows)
              {
                if (row["name"] != null && row["name"].ToString().ToLower() == CreateValidColumnName(columnName).ToLower())
                {
                  return true;
                }
              }
            }
          }
        }
        catch
        {
        }
        return false;
      }
    }

    [Obsolete("Now using ColumnExists method, instead.")]
    public bool ContainsColumn(string tableName, string columnName)
    {
      using (SQLiteConnection openConnection = new SQLiteConnection(ConnectionString))
      {
        openConnection.Open();
        try
        {
          using (DbDataAdapter command = new SQLiteDataAdapter())
          {
            DataTable dataTable = new DataTable();
            command.SelectCommand = new SQLiteCommand(openConnection);
            // Succeeds only when both the table and the column resolve, so true means the column
            // exists.
            command.SelectCommand.CommandText += string.Format("SELECT {0} FROM [{1}] LIMIT 1;", CreateValidColumnName(columnName), CreateValidColumnName(tableName));
            command.Fill(dataTable);
            return true;
          }
        }
        catch
        {
          return false;
        }
      }
    }

    public bool RenameTable(string oldtableName, string newTableName)
    {
      using (SQLiteConnection openConnection = new SQLiteConnection(ConnectionString))
      {
        using (DbCommand cmd = openConnection.CreateCommand())
        {
          openConnection.Open();

          cmd.CommandText = string.Format("ALTER TABLE [{0}] RENAME TO [{1}];", CreateValidColumnName(oldtableName), CreateValidColumnName(newTableName));

          try
          {
            cmd.ExecuteNonQuery();
            return true;
          }
          catch (Exception ex)
          {
            Logging.Instance.LogException(this, TraceEventType.Error, ex);
          }
        }
      }
      return false;
    }

    public bool DeleteTable(string tableName)
    {
      using (SQLiteConnection openConnection = new SQLiteConnection(ConnectionString))
      {
        using (DbCommand cmd = openConnection.CreateCommand())
        {
          openConnection.Open();

          cmd.CommandText = string.Format("DROP TABLE [{0}];", CreateValidColumnName(tableName));

          try
          {
            cmd.ExecuteNonQuery();
            return true;
          }
          catch (Exception ex)
          {
            Logging.Instance.LogException(this, TraceEventType.Error, ex);
          }
        }
      }
      return false;
    }


    public bool AddRecords(DataTable dataTable, string primaryKeyName)
    {
      using (SQLiteConnection openConnection = new SQLiteConnection(ConnectionString))
      {
        using (DbDataAdapter insertAdapter = new SQLiteDataAdapter())
        {
          try
          {
            openConnection.Open();
            SQLiteTransaction transaction = openConnection.BeginTransaction();

            foreach (DataRow row in dataTable.Rows)
            {
              // Rows that are unchanged, modified or deleted are skipped, so only newly added rows
              // are inserted.
              if (row.RowState == DataRowState.Added)
              {
                //build the insert command...
                StringBuilder columns = new StringBuilder();
                StringBuilder values = new StringBuilder();
                SQLiteCommand insertCmd = new SQLiteCommand(openConnection);

                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                  // A column is listed when it is the primary key or holds a value. A null primary
                  // key is still listed, so it is inserted as a literal null.
                  if (dataTable.Columns[i].ColumnName == primaryKeyName || (row[i] != null && !row[i].Equals(DBNull.Value)))
                  {
                    columns.Append(QuoteIdentifier(CreateValidColumnName(dataTable.Columns[i].ColumnName)));
                    // Auto-increment columns always get a literal null, whatever the row holds, so
                    // SQLite assigns the value.
                    if (dataTable.Columns[i].AutoIncrement || row[i] == DBNull.Value)
                    {
                      values.Append("null");
                    }
                    else
                    {
                      if (dataTable.Columns[i].DataType != typeof(byte[]))
                      {
                        string parameterName = "@p" + i;
                        // Strings and DateTimes are bound as their ToString() text. Parameter
                        // names follow the column index, so @p2 is always column 2.
                        if ((dataTable.Columns[i].DataType == typeof(string)) || (dataTable.Columns[i].DataType == typeof(DateTime)))
                        {
                          insertCmd.Parameters.AddWithValue(parameterName, row[i].ToString());
                        }
                        else
                        {
                          insertCmd.Parameters.AddWithValue(parameterName, row[i]);
                        }
                        values.Append(parameterName);
                      }
                      else
                      {
                        // Byte arrays are written inline as a hex blob literal such as X'0A1B',
                        // not bound as parameters.
                        values.Append(string.Format("X'{0}'", Helper.ByteArrayToHexString(row[i] as byte[])));
                      }
                    }

                    // Separators are added after each listed column except the last one. When the
                    // last column is skipped, the dangling ", " from the previous column is
                    // removed instead. For example, with columns Id, Name, Note and Note null,
                    // "Id, Name, " becomes "Id, Name".
                    if (i < dataTable.Columns.Count - 1)
                    {
                      columns.Append(", ");
                      values.Append(", ");
                    }
                  }
                  else if (i == dataTable.Columns.Count - 1)
                  {
                    columns.Remove(columns.Length - 2, 2);
                    values.Remove(values.Length - 2, 2);
                  }

                }

                StringBuilder insertCommand = new StringBuilder(string.Format("INSERT INTO [{0}] ({1}) VALUES ({2})", CreateValidColumnName(dataTable.TableName), columns.ToString(), values.ToString()));
                try
                {
                  insertAdapter.InsertCommand = insertCmd;
                  insertAdapter.InsertCommand.CommandText = insertCommand.ToString();

                  // The adapter runs InsertCommand because the row is in the Added state. One
                  // failing row returns false at once, before Commit.
                  insertAdapter.Update(new DataRow[] {row});
                }
                catch (Exception ex)
                {
                  Logging.Instance.LogException(this, TraceEventType.Error, ex);
                  return false;
                }
              }
            }
            transaction.Commit();
            return true;
          }
          catch (Exception ex)
          {
            Logging.Instance.LogException(this, TraceEventType.Error, ex);
          }
        }
      }
      return false;
    }

    public object EscapeSpecialChars(string strVal)
    {
      // Doubles single quotes for use inside a SQL string literal, e.g. O'Neil becomes O''Neil.
      return strVal.Replace("'", "''"); // Convert ' to ''
    }

    private static string QuoteIdentifier(string name)
    {
      // Wraps the name in double quotes and doubles any embedded quote, so a"b becomes "a""b";
      // null becomes "".
      return "\"" + (name ?? string.Empty).Replace("\"", "\"\"") + "\"";
    }

    /// <summary>
    /// Writes every row of the table back, each matched on its primary key.
    /// </summary>
    public bool UpdateRecords(DataTable dataTable, string primaryKeyColumnName)
    {
      bool result = true;
      for (int i = 0; i < dataTable.Rows.Count; i++)
      {
        // The non-short-circuit & still runs every row after one fails, and the result is false if
        // any row failed.
        result &= UpdateRecords(dataTable, primaryKeyColumnName, i);
      }
      return result;
    }

    /// <summary>
    /// Replace all column values of a specified row number of a specified table.
    /// </summary>
    /// <param name="dataTable">The table holding the new values.</param>
    /// <param name="primaryKeyColumnName">The column name for the primary key.</param>
    /// <param name="recordNumber">The row number.</param>
    /// <returns>True if the record number is valid and successfully updated.</returns>
    public bool UpdateRecords(DataTable dataTable, string primaryKeyColumnName, int recordNumber)
    {
      try
      {
        using (SQLiteConnection openConnection = new SQLiteConnection(ConnectionString))
        {
          StringBuilder commandString = new StringBuilder(string.Format("UPDATE [{0}] SET", CreateValidColumnName(dataTable.TableName)));
          // An out-of-range record number throws here; the exception is caught below and the
          // method returns false.
          DataRow row = dataTable.Rows[recordNumber];
          SQLiteCommand cmd = new SQLiteCommand(openConnection);
          int parameterIndex = 0;

          //go through and add the column names...
          foreach (DataColumn column in dataTable.Columns)
          {
            // DBNull.ToString() is an empty string, so a null string or DateTime value is stored
            // as empty text, not NULL.
            if ((column.DataType == typeof(string)) || column.DataType == typeof(DateTime))
            {
              string parameterName = "@p" + parameterIndex++;
              cmd.Parameters.AddWithValue(parameterName, row[column.ColumnName].ToString());
              commandString.Append(string.Format(" {0}={1},", QuoteIdentifier(CreateValidColumnName(column.ColumnName)), parameterName));
            }
            else if(column.DataType == typeof(byte[]) || column.DataType == typeof(object))
            {
              // Byte[] and object columns are bound as parameters, so a byte array is stored as a
              // blob, DBNull as null and any other value as itself.
              string parameterName = "@p" + parameterIndex++;
              cmd.Parameters.AddWithValue(parameterName, row[column.ColumnName]);
              commandString.Append(string.Format(" {0}={1},", QuoteIdentifier(CreateValidColumnName(column.ColumnName)), parameterName));
            }
            else
            {
              object value = row[column.ColumnName];
              if (value != null && value != DBNull.Value)
              {
                string parameterName = "@p" + parameterIndex++;
                cmd.Parameters.AddWithValue(parameterName, value);
                commandString.Append(string.Format(" {0}={1},", QuoteIdentifier(CreateValidColumnName(column.ColumnName)), parameterName));
              }
              else
              {
                // Null or DBNull values in other column types are written as a literal null, not
                // bound.
                commandString.Append(string.Format(" {0}=null,", QuoteIdentifier(CreateValidColumnName(column.ColumnName))));
              }
            }
          }

          // Removes the trailing comma left by the last SET item. The primary key column is
          // included in the SET list as well, assigned its own current value.
          commandString.Length = commandString.Length - 1;

          // The row is located by the primary key value held in the DataTable, so changing that
          // value in the row targets a different record.
          object primaryKey = row[primaryKeyColumnName];
          cmd.Parameters.AddWithValue("@primaryKey", primaryKey);
          commandString.Append(string.Format(" WHERE {0}=@primaryKey;", QuoteIdentifier(CreateValidColumnName(primaryKeyColumnName))));

          openConnection.Open();
          cmd.CommandText = commandString.ToString();
                    cmd.ExecuteNonQuery();

          return true;
        }
      }
      catch (Exception ex)
      {
        Logging.Instance.LogException(this, TraceEventType.Error, ex);
      }
      return false;
    }

    /// <summary>
    /// Removes rows from the specified table whose primary key matches one of the keys in the list.
    /// </summary>
    /// <param name="tableName">The table's name.</param>
    /// <param name="primaryKeyColumnName">The column name for the primary key.</param>
    /// <param name="primaryKeyList">A list of primary keys to use to filter out the rows to delete.</param>
    /// <returns>True if the rows were removed.</returns>
    public bool RemoveRecords(string tableName, string primaryKeyColumnName, List<object> primaryKeyList)
    {
      using (SQLiteConnection openConnection = new SQLiteConnection(ConnectionString))
      {
        using (DbCommand cmd = openConnection.CreateCommand())
        {
          openConnection.Open();

          cmd.CommandText = string.Format("DELETE FROM [{0}] WHERE (", CreateValidColumnName(tableName));
          // Builds an OR chain over bound keys, e.g. two keys give WHERE ("Id"=@p0 OR "Id"=@p1).
          // An empty list leaves "WHERE ()", which fails to execute and returns false.
          for (int i = 0; i < primaryKeyList.Count; i++)
          {
            DbParameter keyParameter = cmd.CreateParameter();
            keyParameter.ParameterName = "@p" + i;
            // A null key is bound as DBNull. In SQL, "=NULL" is never true, so that key removes no
            // rows.
            keyParameter.Value = primaryKeyList[i] ?? DBNull.Value;
            cmd.Parameters.Add(keyParameter);
            cmd.CommandText += string.Format("{0}={1}", QuoteIdentifier(CreateValidColumnName(primaryKeyColumnName)), keyParameter.ParameterName);

            if (i < primaryKeyList.Count - 1)
            {
              cmd.CommandText += " OR ";
            }
          }
          cmd.CommandText += ");";

          try
          {
            cmd.ExecuteNonQuery();
            return true;
          }
          catch (Exception ex)
          {
            Logging.Instance.LogException(this, TraceEventType.Error, ex);
          }
        }
      }
      return false;
    }

    public string CreateValidColumnName(string p)
    {
      string originalName = (p != null ? (string) p.Clone() : string.Empty);

      string validName = originalName;
      // A name with a dash is first tried with only the other invalid characters replaced. It is
      // kept in that form if a table of that name already answers a query.
      if (validName.Contains("-"))
      {
        //NOTE: RFID-Ready SNOS creates column names that have the dash in them and SQLite handles those column names.
        foreach (char c in SQLiteDataManager.INVALID_SQLITE_CHARS)
        {
          if (c != '-')
            validName = validName.Replace(c, '_');
        }
      }

      // The probe always queries the name as a table, also when the caller passes a column name. A
      // name without a dash is returned unchanged if such a table exists.
      if(CheckIfTableNameExists(validName))
        return validName;

      validName = originalName;
      // Otherwise every character in the invalid list is replaced with '_', including the dash
      // when the list holds it. Each call therefore costs one database query.
      foreach (char c in SQLiteDataManager.INVALID_SQLITE_CHARS)
      {
        validName = validName.Replace(c, '_');
      }
      return validName;
    }

    private bool CheckIfTableNameExists(String name)
    {
      try
      {
        using (SQLiteConnection openConnection = new SQLiteConnection(ConnectionString))
        {
          DbDataAdapter command = new SQLiteDataAdapter();
          DataTable dataTable = new DataTable();
          command.SelectCommand = new SQLiteCommand(openConnection);
          // The connection is never opened here; Fill opens a closed connection itself. Success
          // means a table with that name exists, and any exception means false.
          command.SelectCommand.CommandText += string.Format("SELECT * FROM [{0}] LIMIT 1;", name);
          command.Fill(dataTable);
          return true;
        }
      }
      catch
      {
        return false;
      }
    }

    public ulong? GetColumnMaxValue(string tableName, string columnName)
    {
      using (SQLiteConnection openConnection = new SQLiteConnection(ConnectionString))
      {
        using (DbDataAdapter command = new SQLiteDataAdapter())
        {
          try
          {
            string validTableName = CreateValidColumnName(tableName);
            string validColumnName = CreateValidColumnName(columnName);
            
            StringBuilder commandString = new StringBuilder();
            DataTable dataTable = new DataTable(validTableName);
         
            command.SelectCommand = new SQLiteCommand(openConnection);
            // Aliasing the aggregate to the column's own name lets the result be read back by
            // validColumnName below.
            command.SelectCommand.CommandText = string.Format("SELECT MAX({0}) As {0} FROM [{1}]", QuoteIdentifier(validColumnName), validTableName);

            command.Fill(dataTable);

            // An empty table makes MAX return NULL, read as DBNull, so the method returns null.
            if (dataTable.Rows.Count == 1)
            {
              if (dataTable.Rows[0][validColumnName] != DBNull.Value)
              {
                // A negative maximum makes Convert.ToUInt64 throw OverflowException, which is
                // logged and turned into null.
                return Convert.ToUInt64(dataTable.Rows[0][validColumnName]);
              }
            }
          }
          catch (Exception ex)
          {
            Logging.Instance.LogException(this, TraceEventType.Error, ex);
          }
          return null;
        }
      }
    }

    public DataTable GetDataForTable(string tableName)
    {
      return GetDataForTable(tableName, null, null, null);
    }
    public DataTable GetDataForTable(string tableName, IList<string> selectColumnNames)
    {
      return GetDataForTable(tableName, selectColumnNames, null, null);
    }
    public DataTable GetDataForTable(string tableName, IList<string> selectColumnNames, string filterColumn, object filterValue)
    {
      using (SQLiteConnection openConnection = new SQLiteConnection(ConnectionString))
      {
        using (DbDataAdapter command = new SQLiteDataAdapter())
        {
          string validTableName = CreateValidColumnName(tableName);

          StringBuilder columnNames = new StringBuilder();
          DataTable dataTable = new DataTable(validTableName);

          command.SelectCommand = new SQLiteCommand(openConnection);
          // A null or empty column list selects every column with *.
          if (selectColumnNames != null && selectColumnNames.Count > 0)
          {
            for (int i = 0; i < selectColumnNames.Count; i++)
            {
              columnNames.Append(QuoteIdentifier(CreateValidColumnName(selectColumnNames[i])));
              if(i < selectColumnNames.Count-1)
              {
                columnNames.Append(", ");
              }
            }
          }
          else
          {
            columnNames.Append('*');
          }

          command.SelectCommand.CommandText += string.Format("SELECT {0} from [{1}]", columnNames.ToString(), validTableName);
          // The filter value is bound as a parameter. A null value becomes DBNull, and since
          // "=NULL" never matches, the result is then empty.
          if (!string.IsNullOrEmpty(filterColumn))
          {
            DbParameter filterParameter = command.SelectCommand.CreateParameter();
            filterParameter.ParameterName = "@filterValue";
            filterParameter.Value = filterValue ?? DBNull.Value;
            command.SelectCommand.Parameters.Add(filterParameter);
            command.SelectCommand.CommandText += string.Format(" WHERE {0}=@filterValue", QuoteIdentifier(CreateValidColumnName(filterColumn)));
          }

          command.Fill(dataTable);
          return dataTable;
        }
      }
    }

        public string GetColumnTypeDescription(DataColumn column, bool isPrimaryKeyColumn)
        {
            string result = string.Empty;
            // All eight integral types and DateTime map to INTEGER, string to TEXT and byte[] to
            // BLOB. Any other type leaves the type empty, so a key column of that type gets just "
            // PRIMARY KEY".
            if (column.DataType == typeof(ulong) || column.DataType == typeof(long) || column.DataType == typeof(uint) || column.DataType == typeof(int) ||
                            column.DataType == typeof(ushort) || column.DataType == typeof(short) || column.DataType == typeof(byte) || column.DataType == typeof(sbyte))
            {
                result = "INTEGER";
            }
            else if (column.DataType == typeof(string))
            {
                result = "TEXT";
            }
            else if (column.DataType == typeof(DateTime))
            {
                result = "INTEGER";
            }
            else if (column.DataType == typeof(byte[]))
            {
                result = "BLOB";
            }
            if (isPrimaryKeyColumn)
            {
                result += " PRIMARY KEY";
            }

            // DataColumn defaults to DBNull, so this only applies to columns with an explicit
            // default. For example, an int key column with default 5 gives "INTEGER PRIMARY KEY
            // DEFAULT 5". A string default it's gives " DEFAULT 'it''s'".
            if (column.DefaultValue != null && column.DefaultValue != System.DBNull.Value)
            {
                if (column.DefaultValue is string)
                {
                    result += string.Format(" DEFAULT '{0}'", EscapeSpecialChars((string)column.DefaultValue));
                }
                else
                {
                    result += string.Format(" DEFAULT {0}", column.DefaultValue);
                }
            }
            return result;
        }

    #endregion
  }
}
