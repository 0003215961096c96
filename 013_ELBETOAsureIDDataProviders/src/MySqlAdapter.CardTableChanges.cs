using System;
using System.Data.Common;
using System.Text;
using ELBETO.AsureID.Data.Providers.Exceptions;
using MySql.Data.MySqlClient;

namespace ELBETO.AsureID.Data.Providers
{
    internal partial class MySqlAdapter
    {
        private const string MYSQL_PROVIDER = "MYSSQL.1";

        /// <summary>
        /// Creates a table in MySql with all fields defined in the CardDBLink
        /// </summary>
        /// <param name="linkingInfo"></param>
        /// <param name="connection"></param>
        /// <param name="tableName"></param>
        protected override void CreateCardTable(CardDBLink linkingInfo, 
            DbConnection connection, string tableName, string keyColumnName, string tableSchema)
        {            
            var sqlfields = new StringBuilder(1000);           
            foreach (IDataFieldDefinition fldDef in
                     linkingInfo.CardRecordDefinition.FieldDefinitions)
            {
                string dbColumnName = base.CreateDbColumnName(fldDef.Name);

                string separator = (sqlfields.Length > 0) ? ", " : "";
                sqlfields.Append(
                    string.Format("{0}`{1}`", separator, dbColumnName));

                sqlfields.Append(
                    string.Format(" {0}",
                    MySqlDBTypeConverter.DbTypeToMySqlStr(fldDef.PreferredDBType)));
                if (fldDef.DataType == typeof(string) && fldDef.Size > 0)
                    sqlfields.Append(string.Format(" ({0})", fldDef.Size));

                // Mark the key as the Primary key
                if (linkingInfo.CardRecordDefinition.KeyField.Name == fldDef.Name)
                    sqlfields.Append(" PRIMARY KEY");

                if (fldDef is IAutoIncDataFieldDef)
                {
                    // Remark the column as the identity column (auto-number column)                    
                    IAutoIncDataFieldDef autoIncField = fldDef as IAutoIncDataFieldDef;

                    if (autoIncField.AutoIncrement)
                    {
                        if (autoIncField.AutoIncrementStep != 1)
                            throw new ProviderException("MySQL does not support autoincrement steps other than 1.", null);                        
                        sqlfields.Append(" AUTO_INCREMENT NOT NULL");
                    }
                }
            }

            string cmdText_drop = string.Format("DROP TABLE IF EXISTS `{0}`; ", tableName);
            string cmdText_create = string.Format(
                            "CREATE TABLE `{0}` ({1}) ENGINE=InnoDB", tableName, sqlfields.ToString());
            new MySqlCommand(cmdText_drop + cmdText_create, connection as MySqlConnection).ExecuteNonQuery();

            var provInfo = new ProviderLinkInfo(MYSQL_PROVIDER, new ProviderInfo(typeof(MySqlProvider)));
            provInfo.ProviderConnString = connection.ConnectionString;
            linkingInfo.ProviderLinks.Add(provInfo);

            foreach (IDataFieldDefinition fldDef in
                     linkingInfo.CardRecordDefinition.FieldDefinitions)
            {
                var newColumn = CreateDbColumnName(fldDef.Name);

                string[] RefInfo = new string[] {
                    MYSQL_PROVIDER,
                    tableName,
                    newColumn };

                // Get the DataFieldSchema for the column; fail if it cannot be found.
                var tableSchemaProvider = new MySqlTableSchema();
                DataFieldSchema schemaItem = tableSchemaProvider.GetItemSchema(connection, tableName, newColumn, tableSchema);
                if (schemaItem == null)
                    throw new Exception(string.Format("The data schema information for {0}.{1} could not be found in the database",
                        tableName, newColumn));

                provInfo.DataLinks.Add(new DataLinkInfo(fldDef.Name, RefInfo, schemaItem));
            }
        }

        /// <summary>
        /// Prepares the MySql statement to remove a card table.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="tableName"></param>
        protected override void RemoveCardTable(DbConnection connection, string tableName)
        {
            new MySqlCommand(
                string.Format("DROP TABLE `{0}`", tableName), connection as MySqlConnection)
                    .ExecuteNonQuery();
        }

        /// <summary>
        /// Prepares the MySql statement to add a column to a table.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="tableName"></param>
        /// <param name="fieldDefinition"></param>
        protected override void AddCardTableColumn(DbConnection connection, string tableName,
            IDataFieldDefinition fieldDefinition)
        {           
            string cmdText;
            cmdText = string.Format("ALTER TABLE `{0}` ADD `{1}`", tableName, fieldDefinition.Name);
            cmdText += string.Format(" {0}", MySqlDBTypeConverter.DbTypeToMySqlStr(fieldDefinition.PreferredDBType));
            if (fieldDefinition.DataType == typeof(string) && fieldDefinition.Size > 0)
                cmdText += string.Format("({0})", fieldDefinition.Size);
            if (!(fieldDefinition.AllowDuplicates))
                cmdText += " UNIQUE";

            new MySqlCommand(cmdText, connection as MySqlConnection).ExecuteNonQuery();
        }

        /// <summary>
        /// Prepares the MySql statement to delete a column from a table.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        protected override void RemoveCardTableColumn(DbConnection connection, string tableName, string columnName)
        {
            string cmdText = string.Format(
                "ALTER TABLE `{0}` DROP COLUMN `{1}`", tableName, columnName);

            new MySqlCommand(cmdText, connection as MySqlConnection).ExecuteNonQuery();
        }

        /// <summary>
        /// Prepares the MySql statement to modify a column on the card table
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="tableName"></param>
        /// <param name="oldFieldDefinition"></param>
        /// <param name="newFieldDefinition"></param>
        protected override void ModifyCardTableColumn(DbConnection connection, string tableName,
            IDataFieldDefinition oldFieldDefinition, IDataFieldDefinition newFieldDefinition)
        {
        }
    }
}
