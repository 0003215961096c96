/*
 * Connects through a named ODBC data source. The connection string is the DSN, plus UID and PWD
 * when a user name is set. The Connection property keeps one shared OdbcConnection and reopens it
 * with a fresh string whenever it is read while not open. Identifier quotes are picked from the
 * driver file name on a separate test connection. Tables are listed through GetSchema, with an
 * INFORMATION_SCHEMA query as fallback. GetODBCSourceNames gathers DSN names from the registry.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using Microsoft.Win32;
using System.Collections.Generic;
using ELBETO.AsureID.ImportExportUtil.Properties;

namespace ELBETO.AsureID.ImportExportUtil.DBDataConnectors
{
	public class ODBCDBDataConnector : DBDataConnector
	{
		//Guess the quote character.  ODBC driver doesn't give enough info, so we can only guess
		internal override char[] QuoteCharacter
		{
			// Opens a new connection on every read of the property. If opening fails, the result
			// falls back to square brackets.
			get
			{
				//[] ``   ""
				OdbcConnection testConnection = new OdbcConnection(BuildConnectionString());
				try
				{
					testConnection.Open();
					// libmaodbc.so: the MariaDB driver of unixODBC.
					if (testConnection.Driver == "myodbc5.dll" || testConnection.Driver == "myodbc5a.dll" || testConnection.Driver == "libmaodbc.so")
					{
						return new char[] { '`', '`' };
					}
					else if (testConnection.Driver == "CWBODBC.DLL")
					{
						return new char[] { ' ', ' ' };
					}
					else if (testConnection.Driver == "SQORA32.DLL")
					{
						return new char[] { '"', '"' };
					}
					else
					{
						return new char[] { '[', ']' }; //default
					}
				}
				catch (Exception)
				{ }
				finally
				{
					testConnection.Dispose();
				}

				return new char[] { '[', ']' };
			}
		}


		protected override DbDataAdapter CreateDataAdapter(string TableName, List<string> keys, DbConnection dbConn)
		{
			return (new OdbcDataAdapter(CreateReadDataSelectStatement(TableName), (OdbcConnection)dbConn));
		}

		public override TableInfo GetTableInfo()
		{
			DataTable tmpTable = new DataTable(TableName);

			// A source that can't be reached or a table that can't be read throws to the caller,
			// which shows the error, instead of giving a table of no columns.
			using (Connection)
			{
				OdbcDataAdapter da = new OdbcDataAdapter(String.Format("Select * from {0}", QuoteString(TableName)), (OdbcConnection)Connection);
				if (Connection.State != ConnectionState.Open)
					Connection.Open();

				// FillSchema loads only column definitions, so no rows are fetched.
				da.FillSchema(tmpTable, SchemaType.Source);
			}
			return GetTableInfo(tmpTable);
		}

		public override string BuildConnectionString()
		{
			OdbcConnectionStringBuilder builder = new OdbcConnectionStringBuilder();
			builder.Dsn = DataSourceName;

			// PWD is added only with UID; without a user name the DSN's own settings apply.
			if (!String.IsNullOrEmpty(UserName))
			{
				builder.Add("UID", UserName);
				builder.Add("PWD", Password);
			}
			return builder.ConnectionString;
		}

		public override List<string> GetTableNames()
		{
			List<string> tableList = new List<string>();
			using (OdbcConnection conn = new OdbcConnection(BuildConnectionString()))
			{
				conn.Open();
				DataTable schema;
				try
				{
					schema = conn.GetSchema("TABLES");
				}
				catch (ArgumentNullException)
				{
					// Mono's System.Data lacks the ODBC schema description GetSchema reads; the
					// tables of the connected database are read from INFORMATION_SCHEMA instead.
					OdbcCommand command = new OdbcCommand("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = ?", conn);
					// The "?" placeholder binds by position, so the parameter name does not
					// matter; the filter is the connection's current database.
					command.Parameters.AddWithValue("schema", conn.Database);
					schema = new DataTable();
					new OdbcDataAdapter(command).Fill(schema);
				}
				foreach (DataRow dRow in schema.Rows)
				{
					tableList.Add(dRow["TABLE_NAME"].ToString());
				}
			}
			return tableList;
		}

		public static string[] GetODBCSourceNames()
		{
			List<string> sourceStrings = new List<string>();
			RegistryKey regKey = Registry.LocalMachine;

			try
			{
				// Machine DSNs are read first, then user DSNs, so a name in both lists appears
				// twice. A missing key makes OpenSubKey return null, and the catch keeps whatever
				// was gathered before.
				regKey = regKey.OpenSubKey(@"Software\ODBC\ODBC.ini\ODBC Data Sources");
				if (regKey.ValueCount > 0)
				{
					sourceStrings.AddRange(regKey.GetValueNames());
				}

				regKey = Registry.CurrentUser;
				regKey = regKey.OpenSubKey(@"Software\ODBC\ODBC.ini\ODBC Data Sources");
				if (regKey.ValueCount > 0)
				{
					sourceStrings.AddRange(regKey.GetValueNames());
				}

			}
			catch (Exception)
			{
			}

			return sourceStrings.ToArray();
		}

		public override DbConnection Connection
		{
			get
			{
				if (m_Connection == null)
				{
					m_Connection = new OdbcConnection();
				}

				if (m_Connection.State != ConnectionState.Open)
				{
					// The connection string is set again before each open, so changes to the DSN
					// or credentials take effect.
					m_Connection.ConnectionString = BuildConnectionString();
					m_Connection.Open();
				}

				return m_Connection;
			}
		}
	}
}
