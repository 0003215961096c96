/*
 * Builds the table schema collection for a directory source. It reads an OBJECTCLASS entry from
 * the semicolon-separated connection string and registers one ActiveDirectoryTableSchema under
 * that object class name, or under "people" when no such entry is present.
 */
using System;
using System.Collections.Generic;

namespace ELBETO.AsureID.Data.Providers
{
    class ADSchema : DatabaseSchema
    {
        ActiveDirectoryParms _activeDirectoryParms;

        public ADSchema(ActiveDirectoryParms activeDirectoryParms)
            : base()
        {
            _activeDirectoryParms = activeDirectoryParms;
        }

        protected override void InitDatabaseTableSchemaCollection(string connString, string dbUser, string schema)
        {
            string objectClass = "people";

            string [] connEntries = connString.Split(';');

            foreach (string entry in connEntries)
            {
                // The key is matched case-insensitively but the value keeps its case, and if
                // several OBJECTCLASS entries appear the last one wins.
                if (entry.ToUpper().StartsWith("OBJECTCLASS="))
                {
                    objectClass = entry.Remove(0, "OBJECTCLASS=".Length);
                }
            }
            ActiveDirectoryTableSchema adTableSchema = new ActiveDirectoryTableSchema(_activeDirectoryParms);
            _databaseTables.Add(objectClass, adTableSchema);
        }
    }
}
