/*
 * Supplies column schema for the directory source. GetDataFields creates an
 * ActiveDirectoryInterface from the stored settings, reads the object class's attribute names once
 * and caches them as AnsiString fields. The SQL-style schema queries throw
 * NotImplementedException. FillSchema turns a schema table row into a field description and falls
 * back to a fixed default for each column other than ColumnName that is missing or cannot be
 * converted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

namespace ELBETO.AsureID.Data.Providers
{
    class ActiveDirectoryTableSchema : DatabaseTableSchema
    {
        private ActiveDirectoryParms _activeDirectoryParms;

        /// <summary>
        /// This constructor and the next leave the settings at their default values, with every
        /// string null and MaxRecords at 0.
        /// </summary>
        public ActiveDirectoryTableSchema()
            : base()
        {
            // default constructor
        }

        public ActiveDirectoryTableSchema( string connString, string tableName )
            : base( connString, tableName )
        {
        }

        public ActiveDirectoryTableSchema(ActiveDirectoryParms ldapParms)
        {
            _activeDirectoryParms = ldapParms;
        }

        protected override DbDataReader ExecuteSchemaCommand(string folderName, string tableSchema)
        {
            throw new NotImplementedException(string.Format("ExecuteSchemaCommand: Table={0}", folderName));
        }

        protected override string BuildColumnInfoQuery(string folderName, string tableSchema)
        {
            throw new NotImplementedException(string.Format("BuildColumnInfoQuery: Table={0}", folderName));
        }

        public override DataFieldSchema GetItemSchema(DbConnection connection, string folderName, string itemName, string tableSchema)
        {
            throw new NotImplementedException(string.Format("GetItemSchema: Connection={0}; Table={1}, Item={2}", connection, folderName, itemName));
            
        }


        /// <summary>
        /// Later calls return the first result, even if the settings or tableSchema differ.
        /// </summary>
        public override DataFieldSchemaCollection GetDataFields(string tableSchema)
        {
            // We only do this once!
            if (_dataFields.Count > 0)
                return _dataFields;

            ActiveDirectoryInterface adi;

            // Constructing the interface also resets its shared static key field and object class
            // for every other instance.
            adi = new ActiveDirectoryInterface(_activeDirectoryParms.Domain, _activeDirectoryParms.Site, _activeDirectoryParms.SearchRoot,
                _activeDirectoryParms.UserName,
                _activeDirectoryParms.Password,
                _activeDirectoryParms.AuthType, _activeDirectoryParms.ObjectClass, 
                _activeDirectoryParms.PrimaryKey);

            adi.PageSize = _activeDirectoryParms.MaxRecords;
            // GetSchema returns the shared cached list when one exists, so a list first read for
            // another object class comes back unchanged.
            List<string> fieldList = adi.GetSchema(null);

            foreach (string fieldName in fieldList)
            {
                DataFieldSchema dataRecord = new DataFieldSchema();
                dataRecord.Name = fieldName;
                // Every attribute is recorded as AnsiString whatever its directory syntax.
                dataRecord.DataType = DbType.AnsiString;
                _dataFields.Add(fieldName, dataRecord);
            }

            return _dataFields;
        }

        /// <summary>
        /// Expects a row with the columns of a DbDataReader schema table.
        /// </summary>
        protected override DataFieldSchema FillSchema(DataRow row)
        {
            DataFieldSchema fieldSchema = new DataFieldSchema();

            fieldSchema.Name = row["ColumnName"].ToString();

            try
            {
                fieldSchema.KeyField = Convert.ToBoolean(row["IsKey"]);
            }
            catch
            {
                fieldSchema.KeyField = false;
            }

            try
            {
                fieldSchema.Identity = Convert.ToBoolean(row["IsIdentity"]);
            }
            catch
            {
                fieldSchema.Identity = false;
            }

            try
            {
                // The type name is looked up only in the assembly that defines int. A name such as
                // "System.String" resolves, while a name defined elsewhere yields null rather than
                // an exception, so the int fallback does not apply.
                fieldSchema.SystemType = typeof(int).Assembly.GetType(row["DataType"].ToString());
            }
            catch
            {
                fieldSchema.SystemType = typeof(int);
            }

            try
            {
                // A value that does not unbox to SqlDbType, including DBNull, falls back to the
                // mapping for Int.
                fieldSchema.DataType = TypeConverters.SqlDbTypeToDbType((SqlDbType)row["ProviderType"]);
            }
            catch
            {
                fieldSchema.DataType = TypeConverters.SqlDbTypeToDbType(SqlDbType.Int);
            }

            try
            {
                fieldSchema.MaxCharacters = Convert.ToInt32(row["ColumnSize"]);
            }
            catch
            {
                // A missing or unconvertible size falls back to 100 characters, and the precision
                // below falls back to 10.
                fieldSchema.MaxCharacters = 100;
            }

            try
            {
                fieldSchema.Size = Convert.ToInt32(row["NumericPrecision"]);
            }
            catch
            {
                fieldSchema.Size = 10;
            }

            try
            {
                fieldSchema.AllowDBNull = Convert.ToBoolean(row["AllowDBNull"]);
            }
            catch
            {
                fieldSchema.AllowDBNull = false;
            }

            try
            {
                fieldSchema.AutoIncrement = Convert.ToBoolean(row["IsAutoIncrement"]);
            }
            catch
            {
                fieldSchema.AutoIncrement = false;
            }

            try
            {
                fieldSchema.Compute = Convert.ToBoolean(row["IsExpression"]);
            }
            catch
            {
                fieldSchema.Compute = false;
            }

            try
            {
                fieldSchema.Long = Convert.ToBoolean(row["IsLong"]);
            }
            catch
            {
                fieldSchema.Long = false;
            }

            return fieldSchema;
        }
    }
}
