/*
 * Registers a single table schema for the directory, named from the connection string's
 * ObjectClass entry, or "people" if there is none. Example: "ObjectClass=user;..." yields "user";
 * the key matches in any case, and the last matching pair wins.
 */
using System;

namespace ELBETO.AsureID.Data.Providers
{
	/// <summary>
	/// Summary description for LdapSchema.
	/// </summary>
	internal class LdapSchema : DatabaseSchema
	{
        private LdapParms _ldapParms;

		public LdapSchema(LdapParms ldapParms)
		{
            _ldapParms = ldapParms;
		}
        
        protected override void InitDatabaseTableSchemaCollection(string connString, string dbUser, string schema)
		{
			string tableName = "people";
			string[] pairs = connString.Split(';');

			foreach ( string pair in pairs )
			{
				if ( pair.ToUpper().StartsWith("OBJECTCLASS=") )
				{
					tableName = pair.Remove(0, 12);
				}
			}

            LdapTableSchema tableSchema = new LdapTableSchema(_ldapParms);
			
			_databaseTables.Add(tableName, tableSchema);
		}
	}
}
