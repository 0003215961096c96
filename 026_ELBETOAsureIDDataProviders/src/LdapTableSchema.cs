/*
 * Describes the columns of the directory table. GetDataFields fills its field collection once from
 * LDAPInterface's list of schema attributes, types every attribute as AnsiString, and returns the
 * cached collection on later calls. FillSchema turns a schema-table row into a DataFieldSchema and
 * falls back to a fixed default for each property whose value is missing or cannot be converted.
 * Only the LdapParms constructor supplies settings; with the other two constructors every setting
 * stays null.
 */
using System;
using System.Data;
using System.Data.Common;

namespace ELBETO.AsureID.Data.Providers
{
    internal class LdapTableSchema : DatabaseTableSchema
    {
        private LdapParms _ldapParms;

        #region Constructors
        public LdapTableSchema()
            : base()
        { }

        public LdapTableSchema(string connString, string tableName)
            : base(connString, tableName)
        { }

        public LdapTableSchema(LdapParms ldapParms)
        {
            _ldapParms = ldapParms;
        }
        #endregion

        #region Methods
        protected override System.Data.Common.DbDataReader ExecuteSchemaCommand(string folderName, string tableSchema)
        {
            throw new NotImplementedException(string.Format("ExecuteSchemaCommand: Table={0}", folderName));
        }
        
        protected override string BuildColumnInfoQuery(string folderName, string tableSchema)
        {
            throw new NotImplementedException(string.Format("BuildColumnInfoQuery: Table={0}", folderName));
        }

        /// <summary>
        /// Gets the Item Schema.
        /// </summary>
        /// <param name="connection">The DbConnection object.</param>
        /// <param name="folderName">The Folder Name.</param>
        /// <param name="itemName">The Item Name.</param>
        /// <param name="tableSchema">The Table Schema.</param>
        /// <returns>The Data Field Schema.</returns>
        public override DataFieldSchema GetItemSchema(DbConnection connection, string folderName, string itemName, string tableSchema)
        {
            throw new NotImplementedException(string.Format("GetItemSchema: Connection={0}; Table={1}, Item={2}", connection, folderName, itemName));
        }

        /// <summary>
        /// Gets the Data Fields Collection.
        /// </summary>
        /// <param name="tableSchema"></param>
        /// <returns>The Data Field Schema Collection.</returns>
        public override DataFieldSchemaCollection GetDataFields(string tableSchema)
        {
            // The collection is cached after the first non-empty load; an empty result leads to a
            // fresh directory read on the next call.
            if (_dataFields.Count > 0)
                return _dataFields;

            DataFieldSchema dataFieldSchema;

            LDAPInterface ldap = new LDAPInterface(_ldapParms.SearchRoot, _ldapParms.UserName, _ldapParms.Password, _ldapParms.AuthType, _ldapParms.ObjectClass, _ldapParms.PrimaryKey);
            ldap.PageSize = _ldapParms.MaxRecords;
            // Field names come from the static LDAPInterface.SchemaFields after
            // GetSchemaTypes(null) runs, so the list is shared by all instances.
            ldap.GetSchemaTypes(null);
            int i;

            for (i = 0; i < LDAPInterface.SchemaFields.Length; i++)
            {
                dataFieldSchema = new DataFieldSchema();

                dataFieldSchema.Name = LDAPInterface.SchemaFields[i];

                // Every attribute is typed as AnsiString whatever its directory syntax; no key,
                // size or null flags are set here.
                dataFieldSchema.DataType = DbType.AnsiString;

                _dataFields.Add(LDAPInterface.SchemaFields[i], dataFieldSchema);
            }

            return _dataFields;
        }

        /// <summary>
        /// Each property is read in its own try block, so one missing or bad column resets only
        /// that property. The defaults are: not a key, not identity, type int, 100 characters, size
        /// 10, nulls not allowed, and not auto-increment, computed or long.
        /// </summary>
        protected override DataFieldSchema FillSchema(DataRow row)
        {
            DataFieldSchema dataFieldSchema = new DataFieldSchema();

            dataFieldSchema.Name = row["ColumnName"].ToString();

            try
            {
                dataFieldSchema.KeyField = Convert.ToBoolean(row["IsKey"]);
            }
            catch
            {
                dataFieldSchema.KeyField = false;
            }

            try
            {
                dataFieldSchema.Identity = Convert.ToBoolean(row["IsIdentity"]);
            }
            catch
            {
                dataFieldSchema.Identity = false;
            }

            try
            {
                // The type name is looked up only in the assembly that defines int. A name not
                // found there gives null rather than int; the int fallback applies only when the
                // lookup throws, e.g. when the row has no DataType column.
                dataFieldSchema.SystemType = typeof(int).Assembly.GetType(row["DataType"].ToString());
            }
            catch
            {
                dataFieldSchema.SystemType = typeof(int);
            }

            try
            {
                // ProviderType is unboxed directly to SqlDbType; a value that cannot be unboxed
                // that way throws, and SqlDbType.Int is used instead.
                dataFieldSchema.DataType = TypeConverters.SqlDbTypeToDbType((SqlDbType)(row["ProviderType"]));
            }
            catch
            {
                dataFieldSchema.DataType = TypeConverters.SqlDbTypeToDbType(SqlDbType.Int);
            }

            try
            {
                dataFieldSchema.MaxCharacters = Convert.ToInt32(row["ColumnSize"]);
            }
            catch
            {
                dataFieldSchema.MaxCharacters = 100;
            }

            try
            {
                dataFieldSchema.Size = Convert.ToInt32(row["NumericPrecision"]);
            }
            catch
            {
                dataFieldSchema.Size = 10;
            }

            try
            {
                dataFieldSchema.AllowDBNull = Convert.ToBoolean(row["AllowDBNull"]);
            }
            catch
            {
                dataFieldSchema.AllowDBNull = false;
            }

            try
            {
                dataFieldSchema.AutoIncrement = Convert.ToBoolean(row["IsAutoIncrement"]);
            }
            catch
            {
                dataFieldSchema.AutoIncrement = false;
            }

            try
            {
                dataFieldSchema.Compute = Convert.ToBoolean(row["IsExpression"]);
            }
            catch
            {
                dataFieldSchema.Compute = false;
            }

            try
            {
                dataFieldSchema.Long = Convert.ToBoolean(row["IsLong"]);
            }
            catch
            {
                dataFieldSchema.Long = false;
            }

            return dataFieldSchema;
        }
        #endregion
    }
}
