/*
 * Holds database connection settings stored under a local-machine registry key and turns them into
 * an OLE DB connection string. All properties share static fields that GetValuesFromRegistry fills
 * once, on the first read of any property. Setters only change those fields, and
 * WriteValuesToRegistry saves them back, encrypting a plain password through KeyEncoder and
 * deleting empty values. ConnectionString builds its string through GetConnectionString and
 * BuildConnectionString. Because loading is lazy and happens once, a value set before any property
 * is read is replaced by the registry value on that first read.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Data.OleDb;
using System.Data;
using System.Security.Cryptography;
using System.Security;
using System.Security.AccessControl;
using System.Data.OracleClient;
using ELBETO.AsureID.License;

public static class ConnectionParameters
{
	static string BaseRegKey = @"SOFTWARE\ELBETO Global\Asure ID";

	static string _ConnectionString;

	public static string ConnectionString
	{
		get
		{
			GetValuesFromRegistry();

			// The result is cached once it is non-empty, so later setter changes do not alter it;
			// call GetConnectionString to rebuild from the current fields.
			if (String.IsNullOrEmpty(_ConnectionString))
			{
				_ConnectionString = GetConnectionString();
			}
			return _ConnectionString;
		}
	}

	/// <summary>
	/// Set after the first registry load and never reset in this class, so later registry edits are
	/// not picked up.
	/// </summary>
	private static bool Retrieved = false;

	public enum DatabaseType
	{
		MSACCESS,
		MSSQL,
		ORACLE,
		ORACLETNS,
		MYSQL,
		// 050 and 005 name the same kinds.
		DB_Access = MSACCESS,
		DB_MSSQL = MSSQL,
		DB_Oracle = ORACLE,
		MSAccess = MSACCESS,
		Oracle = ORACLE,
		// 039 (SDK) names the native database kinds.
		NativeAccess = MSACCESS,
		NativeMsSql = MSSQL,
		NativeOracle = ORACLE
	}

	static DatabaseType _DatabaseType;
	public static DatabaseType DBType
	{
		get
		{
			GetValuesFromRegistry();
			return _DatabaseType;
		}
		set
		{
			_DatabaseType = value;
		}
	}

	static string _DataSource;
	public static string DataSource
	{
		get
		{
			GetValuesFromRegistry();
			return _DataSource;
		}
		set
		{
			_DataSource = value;
		}
	}

	static string _DataBaseName;
	public static string DatabaseName
	{
		get
		{
			GetValuesFromRegistry();
			return _DataBaseName;
		}
		set
		{
			_DataBaseName = value;
		}
	}

	static string _DataBaseUserID;
	public static string DatabaseUserID
	{
		get
		{
			GetValuesFromRegistry();
			return _DataBaseUserID;
		}
		set
		{
			_DataBaseUserID = value;
		}
	}

	private static string _DatabasePassword;
	public static string DatabasePassword
	{
		get
		{
			GetValuesFromRegistry();
			// A stored encrypted password takes precedence over the plain one, and what is
			// returned is the result of KeyEncoder.Decode, not the stored encoded text.
			if (!String.IsNullOrEmpty(EncryptedDatabasePassword))
			{
				return (EncryptedDatabasePassword);
			}
			else
			{
				return _DatabasePassword;
			}
		}
		set
		{
			_DatabasePassword = value;
			// A password set here replaces the stored encrypted one when the values are written.
			_EncryptedDatabasePassword = null;
		}
	}

	static string _EncryptedDatabasePassword;
	public static string EncryptedDatabasePassword
	{
		get
		{
			GetValuesFromRegistry();
			if (!String.IsNullOrEmpty(_EncryptedDatabasePassword))
			{
				return KeyEncoder.Decode(_EncryptedDatabasePassword);
			}
			else
			{
				return String.Empty;
			}
		}
		set
		{
			// The field always holds the encoded form; the getter decodes it again on each read.
			_EncryptedDatabasePassword = KeyEncoder.Encode(value);
		}
	}

	static string _DataSourcePort;
	public static string DataSourcePort
	{
		get
		{
			GetValuesFromRegistry();
			return _DataSourcePort;
		}
		set
		{
			_DataSourcePort = value;
		}
	}

	private static bool _UseIntegratedSecurity;
	public static bool UseIntegratedSecurity
	{
		get
		{
			GetValuesFromRegistry();
			return _UseIntegratedSecurity;
		}
		set
		{
			_UseIntegratedSecurity = value;
		}
	}

	/// <summary>
	/// Neither value is loaded from or written to the registry. They default to false and null
	/// unless set, and only the ORACLE branch of BuildConnectionString uses them.
	/// </summary>
	public static bool UseTnsName { get; set; }

	public static string TnsName { get; set; }

	//Retrieve the connection parameters that are set in the registry
	private static void GetValuesFromRegistry()
	{
		if (!Retrieved)
		{
			// If the key does not exist, OpenSubKey returns null and the next line throws.
			RegistryKey BaseKey = Registry.LocalMachine.OpenSubKey(BaseRegKey);

			// Parsing ignores case and accepts any alias name, so "db_mssql" gives MSSQL. A
			// missing or empty value makes Enum.Parse throw.
			_DatabaseType = ((DatabaseType)(Enum.Parse(typeof(DatabaseType), BaseKey.GetValue("DatabaseType", "").ToString(), true)));
			_DataSource = BaseKey.GetValue("DataSource", "").ToString();
			_DataBaseName = BaseKey.GetValue("DatabaseName", "").ToString();
			_DataBaseUserID = BaseKey.GetValue("DatabaseUserID", "").ToString();
			// This is an exact, case-sensitive match, so only the text True enables it, which is
			// what WriteValuesToRegistry stores.
			_UseIntegratedSecurity = (BaseKey.GetValue("UseIntegratedSecurity", "False").ToString() == "True");
            // For Access the DatabasePassword registry value is not read, and a fixed literal is
            // used instead.
            _DatabasePassword = _DatabaseType != DatabaseType.MSACCESS? BaseKey.GetValue("DatabasePassword", "").ToString() : "<access-database-password>";
			_EncryptedDatabasePassword = BaseKey.GetValue("EncryptedPassword", "").ToString();
			_DataSourcePort = BaseKey.GetValue("DataSourcePort", "").ToString();

			Retrieved = true;
		}
	}

	public static void WriteValuesToRegistry()
	{
		// The key is opened writable; as on read, a missing key gives null and the calls below
		// throw.
		RegistryKey BaseKey = Registry.LocalMachine.OpenSubKey(BaseRegKey, true);

		if (!String.IsNullOrEmpty(_DataSource))
		{
			BaseKey.SetValue("DataSource", _DataSource);
		}
		else
		{
			BaseKey.DeleteValue("DataSource", false);
		}

		if (!String.IsNullOrEmpty(_DataBaseName))
		{
			BaseKey.SetValue("DatabaseName", _DataBaseName);
		}
		else
		{
			BaseKey.DeleteValue("DatabaseName", false);
		}

		if (!String.IsNullOrEmpty(_DataBaseUserID))
		{
			BaseKey.SetValue("DatabaseUserID", _DataBaseUserID);
		}
		else
		{
			BaseKey.DeleteValue("DatabaseUserID", false);
		}

		if (_UseIntegratedSecurity)
		{
			BaseKey.SetValue("UseIntegratedSecurity", "True");
		}
		else
		{
			BaseKey.DeleteValue("UseIntegratedSecurity", false);
		}

		// Encrypting here, before the plain value is deleted, keeps a password set through the
		// DatabasePassword setter, which cleared the encrypted one.
		if (String.IsNullOrEmpty(_EncryptedDatabasePassword) && !String.IsNullOrEmpty(_DatabasePassword))
		{
			_EncryptedDatabasePassword = KeyEncoder.Encode(_DatabasePassword);
		}
		BaseKey.DeleteValue("DatabasePassword", false);

		if (!String.IsNullOrEmpty(_DataSourcePort))
		{
			BaseKey.SetValue("DataSourcePort", _DataSourcePort);
		}
		else
		{
			BaseKey.DeleteValue("DataSourcePort", false);
		}

        // Only the encrypted password is written back; the plain DatabasePassword value is removed.
        if (!String.IsNullOrEmpty(_EncryptedDatabasePassword))
        {
            BaseKey.SetValue("EncryptedPassword", _EncryptedDatabasePassword);
        }
        else
        {
            BaseKey.DeleteValue("EncryptedPassword", false);
        }

		// Unlike the other values, the type is always written and never deleted.
		BaseKey.SetValue("DatabaseType", _DatabaseType.ToString());
	}

	//Set the connection string to define the parameters that will be used to establish a database connection
	public static string GetConnectionString()
	{
		GetValuesFromRegistry();
		return BuildConnectionString();
	}

	private static string BuildConnectionString()
	{
		string ConnectionString = String.Empty;

		// DBType reads through the property, which triggers the registry load. ORACLETNS and MYSQL
		// match no branch, so for them the method returns an empty string.
		if (DBType == DatabaseType.MSACCESS)
		{
			OleDbConnectionStringBuilder ConnBuilder = new OleDbConnectionStringBuilder();
			
			ConnBuilder.Provider = "Microsoft.Jet.OLEDB.4.0";
			ConnBuilder.DataSource = _DataSource;

			// Access uses the plain field, while the other branches use the decoded encrypted
			// password.
			if (!String.IsNullOrEmpty(_DatabasePassword))
			{
				ConnBuilder.Add("Jet OLEDB:Database Password", _DatabasePassword);
			}

			ConnectionString = ConnBuilder.ConnectionString;
		}
        else if (DBType == DatabaseType.MSSQL)
		{
			OleDbConnectionStringBuilder ConnBuilder = new OleDbConnectionStringBuilder();

			ConnBuilder.Provider = "SQLOLEDB.1";
			ConnBuilder.DataSource = _DataSource;

			ConnBuilder.Add("Initial Catalog", _DataBaseName);

			// With integrated security no user or password is added, and SSPI supplies the Windows
			// credentials.
			if (!_UseIntegratedSecurity)
			{
				ConnBuilder.PersistSecurityInfo = true;
				ConnBuilder.Add("Uid", _DataBaseUserID);
				ConnBuilder.Add("Pwd", EncryptedDatabasePassword);
			}
			else
			{
				ConnBuilder.PersistSecurityInfo = false;
				ConnBuilder.Add("Integrated Security", "SSPI");
			}

			ConnectionString = ConnBuilder.ConnectionString;
		}
		else if (DBType == DatabaseType.ORACLE)
		{
			OleDbConnectionStringBuilder ConnBuilder = new OleDbConnectionStringBuilder();
			ConnBuilder.Provider = "OraOLEDB.Oracle";
			if (UseTnsName)
			{
				ConnBuilder.DataSource = TnsName;
			}
			else
			{
				// For example, DataSource "dbhost", port "1521" and name "ORCL" give HOST=dbhost,
				// PORT=1521 and SID=ORCL inside the descriptor.
				ConnBuilder.DataSource = string.Format("(DESCRIPTION=(CID=GTU_APP)(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST={0})(PORT={1})))(CONNECT_DATA=(SID={2})(SERVER=DEDICATED)))", _DataSource, _DataSourcePort, _DataBaseName);
			}
			ConnBuilder.Add("User ID", _DataBaseUserID);
			ConnBuilder.Add("Password", EncryptedDatabasePassword);
			ConnectionString = ConnBuilder.ConnectionString;
		}

		// A copy with the password keys removed is printed, so console output omits the password;
		// the unfiltered string is what gets returned.
		OleDbConnectionStringBuilder LogBuilder = new OleDbConnectionStringBuilder(ConnectionString);
		LogBuilder.Remove("Pwd");
		LogBuilder.Remove("Password");
		LogBuilder.Remove("Jet OLEDB:Database Password");
		Console.WriteLine("Connection String: {0}", LogBuilder.ConnectionString);

		return ConnectionString;
	}

}
