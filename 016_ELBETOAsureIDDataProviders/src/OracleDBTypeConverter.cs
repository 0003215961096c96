/*
 * Translates between lowercase type-name strings, ADO.NET DbType, OracleType and CLR Type using
 * static switch lookups. Each method maps one input to one output. Any input without a case,
 * including a null string, falls to the default and throws a plain Exception naming the input.
 * OracleProviderConfig sends its string-to-type and type-to-string hooks through SqlStrToDbType
 * and DbTypeToSqlStr, and OracleTableSchema.FillSchema uses OracleDbTypeToDbType. Several mappings
 * collapse many inputs into one output, so converting a value and then converting it back can give
 * a different value.
 */
using System;
using System.Data;
using System.Data.OracleClient;

namespace ELBETO.AsureID.Data.Providers
{
	class OracleDBTypeConverter
	{
		/// <summary>
		/// Matching is case-sensitive, so "INT" or "Varchar" throws even though "int" and "varchar"
		/// are accepted.
		/// </summary>
		public static Type SqlStrToSystemType(string dbTypeName)
		{
			switch (dbTypeName)
			{
				case "tinyint":
					return typeof(byte);					
				case "smallint":
					return typeof(short);					
				// Gives long, unlike "int" and "integer", which give int.
				case "mediuminteger":
					return typeof(long);					
				case "int":
					return typeof(int);					
				case "integer":
					return typeof(int);					
				case "bigint":
					return typeof(long);					
				// "real" gives double, while "float" further down gives float (System.Single).
				case "real":
					return typeof(double);					
				case "numeric":
					return typeof(decimal);					
				case "decimal":
					return typeof(decimal);					
				case "char":
					return typeof(string);					
				case "varchar":
					return typeof(string);					
				case "tinytext":
					return typeof(string);					
				case "mediumtext":
					return typeof(string);					
				case "text":
					return typeof(string);					
				case "longtext":
					return typeof(string);					
				// Maps to decimal, the same as "money".
				case "smallmoney":
					return typeof(decimal);					
				case "money":
					return typeof(decimal);					
				case "float":
					return typeof(float);					
				case "double":
					return typeof(double);					
				// All three names give DateTime, so a "time" value is carried as a full DateTime.
				case "datetime":
					return typeof(DateTime);					
				case "date":
					return typeof(DateTime);					
				case "time":
					return typeof(DateTime);					
				// All four blob sizes give byte[]; the size in the name has no effect.
				case "tinyblob":
					return typeof(Byte[]);					
				case "mediumblob":
					return typeof(Byte[]);					
				case "blob":
					return typeof(Byte[]);					
				case "longblob":
					return typeof(Byte[]);					
				default:
					throw (new Exception(string.Format("Invalid MySql DbType: {0}", dbTypeName)));					
			}	
		}


		/// <summary>
		/// Names are matched exactly and in lowercase. "varchar" and "varchar2" both give
		/// AnsiString, which DbTypeToSqlStr turns back into "varchar".
		/// </summary>
		public static DbType SqlStrToDbType(string dbTypeName)
		{
			switch(dbTypeName)
			{
				case "varchar":
				case "varchar2":
					return DbType.AnsiString;					
				case "nvarchar2":
					return DbType.String;					
				case "char":
					return DbType.AnsiStringFixedLength;					
				case "nchar":
					return DbType.StringFixedLength;					
				case "blob":
					return DbType.Binary;					
				// DbTypeToSqlStr maps Boolean to "number", so Boolean does not convert back to
				// where it started.
				case "byte":
					return DbType.Byte;					
				// DbTypeToSqlStr also writes "number" for Int64, Currency, Decimal and VarNumeric,
				// so every one of them reads back as VarNumeric. For example, Int64 gives
				// "number", which gives VarNumeric.
				case "number":
					return DbType.VarNumeric;					
				// Matches DbTypeToSqlStr, which writes "timestamp" for DbType.DateTime, so
				// DateTime converts there and back unchanged.
				case "timestamp":
					return DbType.DateTime;					
				case "double":
					return DbType.Double;					
				case "int16":
					return DbType.Int16;					
				case "int32":
					return DbType.Int32;					
				case "float":
					return DbType.Single;					
				default:
					throw (new Exception(string.Format("Invalid DataType format: {0}", dbTypeName)));
			}
		}


		/// <summary>
		/// Builds the type name that is stored for a DbType. Only some of these names are accepted
		/// again by SqlStrToDbType.
		/// </summary>
		public static string DbTypeToSqlStr(DbType dbType)
		{
			switch(dbType)
			{
				case DbType.AnsiString:
					return("varchar");					
				case DbType.String:
					return("nvarchar2");					
				case DbType.AnsiStringFixedLength:
					return("char");					
				case DbType.StringFixedLength:
					return("nchar");					
				case DbType.Binary:
					return("blob");					
				// SqlStrToDbType has no case for "raw", so a Guid written here throws when it is
				// read back.
				case DbType.Guid:
					return("raw");					
				case DbType.Byte:
					return("byte");					
				case DbType.Boolean:
					return("number");					
				// Date and Time both give "datetime", which SqlStrToDbType does not accept. Only
				// DateTime gives "timestamp".
				case DbType.Date:
					return("datetime");					
				case DbType.Time:
					return("datetime");					
				case DbType.DateTime:
					return("timestamp");					
				case DbType.Double:
					return("double");					
				case DbType.Int16:
					return("int16");					
				case DbType.Int32:
					return( "int32");					
				case DbType.Int64:
					return("number");					
				// Object shares "blob" with Binary, so it reads back as Binary.
				case DbType.Object:
					return("blob");					
				case DbType.Single:
					return("float");					
				case DbType.Currency:
					return("number");					
				case DbType.Decimal:
					return("number");					
				case DbType.VarNumeric:
					return("number");					
				// The four signed and unsigned integer types listed here throw with an "Unknown"
				// message. Other unlisted values fall to the default and throw with an "Invalid"
				// message.
				case DbType.SByte:
					throw (new Exception(string.Format("Unknown DataType: {0}", dbType.ToString())));
				case DbType.UInt16:
					throw (new Exception(string.Format("Unknown DataType: {0}", dbType.ToString())));
				case DbType.UInt32:
					throw (new Exception(string.Format("Unknown DataType: {0}", dbType.ToString())));
				case DbType.UInt64:
					throw (new Exception(string.Format("Unknown DataType: {0}", dbType.ToString())));
				default:
					throw (new Exception(string.Format("Invalid DataType: {0}", dbType.ToString())));					
			}
		}



		/// <summary>
		/// Collapses related Oracle types into one DbType. For example, Clob, RowId and VarChar all
		/// give AnsiString, and every timestamp variant gives DateTime.
		/// </summary>
		public static DbType OracleDbTypeToDbType(OracleType oracleDbType)
		{
			switch (oracleDbType)
			{
				case OracleType.BFile:
				case OracleType.Blob:
				case OracleType.LongRaw:
				case OracleType.Raw:
					return DbType.Binary;
				case OracleType.Byte:
					return DbType.Byte;
				case OracleType.Char:
				case OracleType.Clob:
				case OracleType.LongVarChar:
				case OracleType.RowId:
				case OracleType.VarChar:
					return DbType.AnsiString;
				case OracleType.Cursor:
					return DbType.Object;
				// An interval is reported as a fixed-length ANSI string, not as a time type.
				case OracleType.IntervalDayToSecond:
					return DbType.AnsiStringFixedLength;
				case OracleType.DateTime:
				case OracleType.Timestamp:
				case OracleType.TimestampLocal:
				case OracleType.TimestampWithTZ:
					return DbType.DateTime;
				case OracleType.Double:
					return DbType.Double;
				case OracleType.Float:
					return DbType.Single;
				case OracleType.Int16:
					return DbType.Int16;
				case OracleType.Int32:
					return DbType.Int32;
				case OracleType.NChar:
					return DbType.StringFixedLength;
				case OracleType.NClob:
				case OracleType.NVarChar:
					return DbType.String;
				case OracleType.Number:
					return DbType.VarNumeric;
				case OracleType.SByte:
					return DbType.SByte;
				case OracleType.UInt16:
					return DbType.UInt16;
				case OracleType.UInt32:
					return DbType.UInt32;
				default:
					throw (new Exception(string.Format("OracleSql data type: {0} not supported in a DbType representation", oracleDbType.ToString())));					
			}
		}
		
		
		
		/// <summary>
		/// Not the inverse of OracleDbTypeToDbType. For example, Int64 gives Number, and Number
		/// converts back to VarNumeric, not Int64. Byte and Boolean also give Number.
		/// </summary>
		public static OracleType DbTypeToOracleDbType(DbType dbType)
		{
			switch (dbType)
			{
				case DbType.Currency:
				case DbType.Decimal:
				case DbType.Int64:
				case DbType.VarNumeric:
					return OracleType.Number;
				case DbType.Int32:
					return OracleType.Int32;
				case DbType.Byte:
				case DbType.Boolean:
					return OracleType.Number;
				case DbType.Int16:
					return OracleType.Int16;
				case DbType.Single:
					return OracleType.Float;
				case DbType.Double:
					return OracleType.Double;
				case DbType.Date:
				case DbType.DateTime:
				case DbType.Time:
					return OracleType.DateTime;
				case DbType.Binary:
				case DbType.Guid:
					// Binary and Guid both give Raw, while Object gives Blob. Both Raw and Blob
					// convert back to Binary.
					return OracleType.Raw;
				case DbType.AnsiString:
					return OracleType.VarChar;
				case DbType.AnsiStringFixedLength:
					return OracleType.Char;
				case DbType.String:
					return OracleType.NVarChar;
				case DbType.StringFixedLength:
					return OracleType.NChar;
				case DbType.Object:
					return OracleType.Blob;
				default:
					throw (new Exception(string.Format("DbType: {0} not supported in a Oracle database", dbType.ToString())));					
			}
		}
	}
}
