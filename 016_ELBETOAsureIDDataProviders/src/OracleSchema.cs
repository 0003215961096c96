namespace ELBETO.AsureID.Data.Providers
{
	using System;
	using System.Data.Common;
	using System.Data.OracleClient;

	class OracleSchema : DatabaseSchema
	{
		/// <summary>
		/// Fills _databaseTables with one schema object per distinct table, view or synonym name.
		/// </summary>
		protected override void InitDatabaseTableSchemaCollection(string connString, string dbUser, string schema)
		{
			using (OracleConnection conn = new OracleConnection(connString))
			{
				try
				{
                    // because we can have multiple different values for Schema, we need to make sure that our dbUser
                    // is the username we used to connect
                    if (string.IsNullOrEmpty(dbUser))
                    {
                        // We are going to break apart the connection string passed in and ensure that the User is actually what we think
                        // it is and not something else. This is mostly for direct connections into Oracle systems.
                        OracleConnectionStringBuilder builder = new OracleConnectionStringBuilder(connString);
                        dbUser = builder.UserID;
                    }

                    conn.Open();
                    OracleCommand cmd;
                    // With no schema given, every visible non-SYS object is listed. With a schema
                    // given, only the connected user's objects are listed, whatever the schema
                    // value is.
                    if (string.IsNullOrEmpty(schema))
                    {
                        cmd = new OracleCommand("SELECT TABLE_NAME FROM ALL_TABLES WHERE OWNER != 'SYS' UNION SELECT VIEW_NAME FROM ALL_VIEWS WHERE OWNER != 'SYS' UNION SELECT SYNONYM_NAME FROM ALL_SYNONYMS WHERE TABLE_OWNER != 'SYS'", conn);
                    }
                    else
                    {
                        cmd = new OracleCommand("SELECT TABLE_NAME FROM USER_TABLES UNION SELECT VIEW_NAME FROM USER_VIEWS UNION SELECT SYNONYM_NAME FROM USER_SYNONYMS", conn);
                    }
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            string key = reader.GetString(0);
                            // UNION already removes exact duplicates. This check also skips names
                            // that are already in the collection.
                            if (!_databaseTables.ContainsKey(key))
                            {
                                OracleTableSchema item = new OracleTableSchema(connString, key);
                                _databaseTables.Add(key, item);
                            }
                        }
                    }
                    return;
                }
                catch (Exception)
                {
					throw;
				}
			}
		}
	}
}
