/*
 * Translates column type descriptions between SQL Server type-name strings, System.Data.DbType,
 * SqlDbType, OdbcType and CLR types. Every method is a static, stateless switch, so calls may come
 * in any order. DbType is the shared middle form: a SQL name goes in through SqlStrToDbType and
 * out again through DbTypeToSqlStr, DbTypeToSqlDbType or DbTypeToODBCDbType. The mappings are not
 * symmetric, so a round trip can change the type. Unmatched input throws a plain System.Exception,
 * except in SqlDbTypeToDbType and ODBCDbTypeToDbType, which fall back to a fixed default.
 */
using System;
using System.Data;

namespace ELBETO.AsureID.Data
{
    /// <summary>
    /// All members are static and read no fields, so an instance of this class holds no data.
    /// </summary>
    public class TypeConverters
    {
        #region ETO -> DB
        #region Core

        /// <summary>
        /// Maps a lower-case SQL Server type name to the CLR type that holds its values, by exact,
        /// case-sensitive match. "INT", " int" and null match no case and throw. Several names
        /// share a result: "binary", "image", "timestamp" and "varbinary" all give byte[], and
        /// "variant" gives object.
        /// </summary>
        public static Type SqlStrToSystemType(string dbTypeName)
        {
            switch (dbTypeName)
            {
                case "bigint": return typeof(Int64);
                case "binary": return typeof(byte[]);
                case "bit": return typeof(Boolean);
                case "char": return typeof(String);
                case "datetime": return typeof(DateTime);
                case "decimal": return typeof(decimal);
                case "float": return typeof(double);
                case "image": return typeof(byte[]);
                case "int": return typeof(Int32);
                // "integer" is accepted here but not by SqlStrToDbType, while "date" is accepted
                // only there, so the two string parsers do not take the same set of names.
                case "integer": return typeof(Int32);
                case "money": return typeof(decimal);
                case "nchar": return typeof(String);
                case "ntext": return typeof(String);
                case "nvarchar": return typeof(String);
                case "real": return typeof(Single);
                case "uniqueidentifier": return typeof(Guid);
                case "smalldatetime": return typeof(DateTime);
                case "smallint": return typeof(Int16);
                case "smallmoney": return typeof(decimal);
                case "text": return typeof(String);
                case "timestamp": return typeof(byte[]);
                case "tinyint": return typeof(byte);
                case "varbinary": return typeof(byte[]);
                case "varchar": return typeof(String);
                case "variant": return typeof(object);
            }
            // Unknown names end here as a base System.Exception rather than a ProviderException,
            // so a caller has to catch Exception to handle them.
            throw new Exception(string.Format("Invalid Sql DbType: {0}", dbTypeName));
        }

        /// <summary>
        /// Parses a SQL Server type name into a DbType, again by exact lower-case match. ANSI and
        /// Unicode strings stay apart: "char" gives AnsiStringFixedLength and "nchar" gives
        /// StringFixedLength; "varchar" and "text" give AnsiString, while "nvarchar" and "ntext"
        /// give String.
        /// </summary>
        public static DbType SqlStrToDbType(string dbTypeName)
        {
            switch (dbTypeName)
            {
                case "bigint": return System.Data.DbType.Int64;
                case "binary": return System.Data.DbType.Binary;
                case "bit": return System.Data.DbType.Boolean;
                case "char": return System.Data.DbType.AnsiStringFixedLength;
                case "datetime": return System.Data.DbType.DateTime;
                case "date": return System.Data.DbType.DateTime;
                case "decimal": return System.Data.DbType.Decimal;
                case "float": return System.Data.DbType.Double;
                case "image": return System.Data.DbType.Binary;
                case "int": return System.Data.DbType.Int32;
                // "money" and "smallmoney" both give Currency, so DbTypeToSqlStr turns either one
                // back into "money".
                case "money": return System.Data.DbType.Currency;
                case "nchar": return System.Data.DbType.StringFixedLength;
                case "ntext": return System.Data.DbType.String;
                case "nvarchar": return System.Data.DbType.String;
                case "real": return System.Data.DbType.Single;
                case "uniqueidentifier": return System.Data.DbType.Guid;
                case "smalldatetime": return System.Data.DbType.DateTime;
                case "smallint": return System.Data.DbType.Int16;
                case "smallmoney": return System.Data.DbType.Currency;
                case "text": return System.Data.DbType.AnsiString;
                case "timestamp": return System.Data.DbType.Binary;
                case "tinyint": return System.Data.DbType.Byte;
                case "varbinary": return System.Data.DbType.Binary;
                case "varchar": return System.Data.DbType.AnsiString;
                case "variant": return System.Data.DbType.Object;
            }
            throw new Exception(string.Format("Invalid Sql DbType: {0}", dbTypeName));
        }

        /// <summary>
        /// Renders a DbType as a SQL Server type name, roughly the inverse of SqlStrToDbType. The
        /// reverse is lossy wherever several names collapsed onto one DbType: "binary", "varbinary"
        /// and "timestamp" came in as Binary and come back as "image"; "date" and "smalldatetime"
        /// come back as "datetime"; and "text" comes back as "varchar".
        /// </summary>
        public static string DbTypeToSqlStr(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.AnsiString: return "varchar";
                case DbType.Binary: return "image";
                case System.Data.DbType.Byte: return "tinyint";
                case DbType.Boolean: return "bit";
                case DbType.Currency: return "money";
                case DbType.Date: return "datetime";
                case DbType.DateTime: return "datetime";
                case DbType.Decimal: return "decimal";
                case DbType.Double: return "float";
                case DbType.Guid: return "uniqueidentifier";
                case DbType.Int16: return "smallint";
                case DbType.Int32: return "int";
                case DbType.Int64: return "bigint";
                case DbType.Object: return "variant";
                case DbType.Single: return "real";
                case DbType.String: return "nvarchar";
                case DbType.AnsiStringFixedLength: return "char";
                // These five DbTypes throw with the prefix "Unknown DataType", while every other
                // unlisted one, such as Xml, Time or DateTime2, reaches default and throws
                // "Invalid DataType". Both are plain Exception, so only the message text tells
                // them apart.
                case DbType.SByte: throw new Exception(string.Format("Unknown DataType: {0}", dbType.ToString()));
                case DbType.VarNumeric: throw new Exception(string.Format("Unknown DataType: {0}", dbType.ToString()));
                case DbType.UInt16: throw new Exception(string.Format("Unknown DataType: {0}", dbType.ToString()));
                case DbType.UInt32: throw new Exception(string.Format("Unknown DataType: {0}", dbType.ToString()));
                case DbType.UInt64: throw new Exception(string.Format("Unknown DataType: {0}", dbType.ToString()));
                case DbType.StringFixedLength: return "nchar";
                default:
                    throw new Exception(string.Format("Invalid DataType: {0}", dbType.ToString()));
            }
        }

        /// <summary>
        /// Converts a SqlDbType to a DbType and never throws. Any SqlDbType without a case, for
        /// example Date, Time or Udt, falls to default and comes back as Int32, so the caller
        /// cannot tell such a type from a real Int column.
        /// </summary>
        public static DbType SqlDbTypeToDbType(System.Data.SqlDbType sqlDbType)
        {
            switch (sqlDbType)
            {
                case System.Data.SqlDbType.BigInt: return System.Data.DbType.Int64;
                case System.Data.SqlDbType.Binary: return System.Data.DbType.Binary;
                case System.Data.SqlDbType.Bit: return System.Data.DbType.Boolean;
                case System.Data.SqlDbType.Char: return System.Data.DbType.AnsiStringFixedLength;
                case System.Data.SqlDbType.DateTime: return System.Data.DbType.DateTime;
                case System.Data.SqlDbType.Decimal: return System.Data.DbType.Decimal;
                case System.Data.SqlDbType.Float: return System.Data.DbType.Double;
                case System.Data.SqlDbType.Image: return System.Data.DbType.Binary;
                case System.Data.SqlDbType.Int: return System.Data.DbType.Int32;
                case System.Data.SqlDbType.Money: return System.Data.DbType.Currency;
                case System.Data.SqlDbType.NChar: return System.Data.DbType.StringFixedLength;
                case System.Data.SqlDbType.NVarChar: return System.Data.DbType.String;
                case System.Data.SqlDbType.Real: return System.Data.DbType.Single;
                case System.Data.SqlDbType.SmallDateTime: return System.Data.DbType.DateTime;
                case System.Data.SqlDbType.SmallInt: return System.Data.DbType.Int16;
                case System.Data.SqlDbType.SmallMoney: return System.Data.DbType.Currency;
                case System.Data.SqlDbType.Text: return System.Data.DbType.AnsiString;
                case System.Data.SqlDbType.Timestamp: return System.Data.DbType.Binary;
                case System.Data.SqlDbType.TinyInt: return System.Data.DbType.Byte;
                case System.Data.SqlDbType.UniqueIdentifier: return System.Data.DbType.Guid;
                case System.Data.SqlDbType.VarBinary: return System.Data.DbType.Binary;
                case System.Data.SqlDbType.VarChar: return System.Data.DbType.AnsiString;
                // Variant maps to VarNumeric here, and DbTypeToSqlDbType maps VarNumeric back to
                // Variant, so this pair round-trips. By contrast, SqlStrToDbType("variant") gives
                // Object, which DbTypeToSqlDbType rejects.
                case System.Data.SqlDbType.Variant: return System.Data.DbType.VarNumeric;
                case System.Data.SqlDbType.Xml: return System.Data.DbType.Xml;
                case System.Data.SqlDbType.NText: return System.Data.DbType.String;
                default:
                    return System.Data.DbType.Int32;
            }
        }

        /// <summary>
        /// Converts a DbType to the SqlDbType used for SQL Server parameters. The supported set is
        /// narrower than in DbTypeToSqlStr: Date, Object, Time, DateTime2, DateTimeOffset and the
        /// unsigned types have no case and throw. For example, SqlStrToDbType("date") yields
        /// DateTime, which passes here, but DbType.Date itself does not.
        /// </summary>
        public static System.Data.SqlDbType DbTypeToSqlDbType(DbType dbType)
        {
            switch (dbType)
            {
                case System.Data.DbType.Int64: return System.Data.SqlDbType.BigInt;
                case System.Data.DbType.Binary: return System.Data.SqlDbType.Image; //This is deliberate because in the context of SQLQueryBuilder, Binary now means VARBINARY
                case System.Data.DbType.Boolean: return System.Data.SqlDbType.Bit;
                case System.Data.DbType.AnsiStringFixedLength: return System.Data.SqlDbType.Char;
                case System.Data.DbType.DateTime: return System.Data.SqlDbType.DateTime;
                case System.Data.DbType.Decimal: return System.Data.SqlDbType.Decimal;
                case System.Data.DbType.Double: return System.Data.SqlDbType.Float;
                case System.Data.DbType.Int32: return System.Data.SqlDbType.Int;
                case System.Data.DbType.Currency: return System.Data.SqlDbType.Money;
                case System.Data.DbType.StringFixedLength: return System.Data.SqlDbType.NChar;
                case System.Data.DbType.String: return System.Data.SqlDbType.NVarChar;
                case System.Data.DbType.Single: return System.Data.SqlDbType.Real;
                case System.Data.DbType.Int16: return System.Data.SqlDbType.SmallInt;
                case System.Data.DbType.AnsiString: return System.Data.SqlDbType.VarChar;
                case System.Data.DbType.Byte: return System.Data.SqlDbType.TinyInt;
                case System.Data.DbType.Guid: return System.Data.SqlDbType.UniqueIdentifier;
                case System.Data.DbType.VarNumeric: return System.Data.SqlDbType.Variant;
                case System.Data.DbType.Xml: return System.Data.SqlDbType.Xml;
                // The thrown message ends with the enum name, e.g. "MsSql DbType not supported:
                // Object".
                default:
                    throw new Exception(string.Format("MsSql DbType not supported: {0}", dbType.ToString()));
            }
        }

        /// <summary>
        /// Check out OdbcType Enumeration (System.Data.Odbc): http://msdn.microsoft.com/en-us/library/system.data.odbc.odbctype.aspx
        /// Check out MSDN for reference to System.Data.DbType http://msdn.microsoft.com/en-us/library/system.data.dbtype.aspx
        /// will just return String if not found
        /// odbcType => System.Data.DbType
        /// </summary>
        /// <param name="odbcType"></param>
        /// <returns></returns> 
        public static System.Data.DbType ODBCDbTypeToDbType(System.Data.Odbc.OdbcType odbcType)
        {
            // Each OdbcType member listed below has its own case, so the default branch is reached
            // only by a value cast from an integer outside the enum.
            switch (odbcType)
            {
                case System.Data.Odbc.OdbcType.BigInt: return System.Data.DbType.Int64; //"bigint";
                case System.Data.Odbc.OdbcType.Binary: return System.Data.DbType.Binary; //"binary";
                case System.Data.Odbc.OdbcType.Bit: return System.Data.DbType.Boolean; //"bit";
                // Char and NChar both give StringFixedLength, so the ANSI/Unicode split that
                // SqlStrToDbType keeps is lost on this path; Text and VarChar likewise both give
                // String.
                case System.Data.Odbc.OdbcType.Char: return System.Data.DbType.StringFixedLength; //"nchar";
                case System.Data.Odbc.OdbcType.Date: return System.Data.DbType.Date; //"date";
                case System.Data.Odbc.OdbcType.DateTime: return System.Data.DbType.DateTime; //"datetime";
                case System.Data.Odbc.OdbcType.Decimal: return System.Data.DbType.Decimal; //"decimal";
                case System.Data.Odbc.OdbcType.Double: return System.Data.DbType.Double; //"float";
                case System.Data.Odbc.OdbcType.Image: return System.Data.DbType.Binary; //"image";
                case System.Data.Odbc.OdbcType.Int: return System.Data.DbType.Int32; //"int";
                case System.Data.Odbc.OdbcType.NChar: return System.Data.DbType.StringFixedLength; //"nchar";
                case System.Data.Odbc.OdbcType.NText: return System.Data.DbType.String; //"ntext";
                // NVarChar gives StringFixedLength rather than String, so passing the result
                // through DbTypeToODBCDbType yields VarChar, not NVarChar.
                case System.Data.Odbc.OdbcType.NVarChar: return System.Data.DbType.StringFixedLength; //"nvarchar";
                case System.Data.Odbc.OdbcType.Numeric: return System.Data.DbType.Decimal; //"numeric";
                case System.Data.Odbc.OdbcType.Real: return System.Data.DbType.Single; //"real";
                case System.Data.Odbc.OdbcType.SmallDateTime: return System.Data.DbType.DateTime; //"smalldatetime";
                case System.Data.Odbc.OdbcType.SmallInt: return System.Data.DbType.Int16; //"smallint";
                case System.Data.Odbc.OdbcType.Text: return System.Data.DbType.String; //"text";
                case System.Data.Odbc.OdbcType.Time: return System.Data.DbType.Time; //"time";
                // Here an ODBC Timestamp is read as DateTime, whereas SqlStrToDbType turns
                // "timestamp" into Binary.
                case System.Data.Odbc.OdbcType.Timestamp: return System.Data.DbType.DateTime;// "timestamp";
                // TinyInt is widened to Int16 instead of Byte. Every byte value from 0 to 255
                // fits, but DbTypeToODBCDbType then turns the result into SmallInt, not TinyInt.
                case System.Data.Odbc.OdbcType.TinyInt: return System.Data.DbType.Int16; //"tinyint";
                case System.Data.Odbc.OdbcType.UniqueIdentifier: return System.Data.DbType.Guid; //"uniqueidentifier";
                case System.Data.Odbc.OdbcType.VarBinary: return System.Data.DbType.Binary; //"varbinary";
                case System.Data.Odbc.OdbcType.VarChar: return System.Data.DbType.String; //"nvarchar";
                default: return System.Data.DbType.String;//"nvarchar";
            }
        }

        /// <summary>
        /// Check out OdbcType Enumeration (System.Data.Odbc): http://msdn.microsoft.com/en-us/library/system.data.odbc.odbctype.aspx
        /// Check out MSDN for reference to System.Data.DbType http://msdn.microsoft.com/en-us/library/system.data.dbtype.aspx
        /// Error behavior if not found.
        /// System.Data.DbType => odbcType
        /// </summary>
        /// <param name="dbType"></param>
        /// <returns></returns> 
        public static System.Data.Odbc.OdbcType DbTypeToODBCDbType(DbType dbType)
        {
            // Converts a DbType to an OdbcType, merging or widening several types along the way.
            // Currency becomes Decimal, Object becomes Image and Single becomes Numeric, and both
            // String and StringFixedLength become VarChar, so a Unicode string type never comes
            // out as an N-type.
            switch (dbType)
            {
                case System.Data.DbType.AnsiString: return System.Data.Odbc.OdbcType.VarChar; //"varchar";
                case System.Data.DbType.AnsiStringFixedLength: return System.Data.Odbc.OdbcType.Char;// "char";
                case System.Data.DbType.Binary: return System.Data.Odbc.OdbcType.Image; //"image";
                case System.Data.DbType.Boolean: return System.Data.Odbc.OdbcType.Bit; //"bit";
                case System.Data.DbType.Byte: return System.Data.Odbc.OdbcType.TinyInt; ///"tinyint";
                case System.Data.DbType.Currency: return System.Data.Odbc.OdbcType.Decimal; //"money";
                case System.Data.DbType.Date: return System.Data.Odbc.OdbcType.Date; //"datetime";
                case System.Data.DbType.DateTime: return System.Data.Odbc.OdbcType.DateTime; // "datetime";
                // DateTime2 and DateTimeOffset are accepted here and folded into DateTime, unlike
                // in DbTypeToSqlDbType, where they have no case and throw.
                case System.Data.DbType.DateTime2: return System.Data.Odbc.OdbcType.DateTime; //"datetime";
                case System.Data.DbType.DateTimeOffset: return System.Data.Odbc.OdbcType.DateTime; //"datetime";
                case System.Data.DbType.Decimal: return System.Data.Odbc.OdbcType.Decimal; //"decimal";
                case System.Data.DbType.Double: return System.Data.Odbc.OdbcType.Double;// "float";
                case System.Data.DbType.Guid: return System.Data.Odbc.OdbcType.UniqueIdentifier;// "uniqueidentifier";
                case System.Data.DbType.Int16: return System.Data.Odbc.OdbcType.SmallInt;// "smallint";
                case System.Data.DbType.Int32: return System.Data.Odbc.OdbcType.Int;// "int";
                case System.Data.DbType.Int64: return System.Data.Odbc.OdbcType.BigInt;// "bigint";
                case System.Data.DbType.Object: return System.Data.Odbc.OdbcType.Image;// "variant";
                // SByte shares TinyInt with Byte, so after a trip back through ODBCDbTypeToDbType
                // either one comes out as Int16.
                case System.Data.DbType.SByte: return System.Data.Odbc.OdbcType.TinyInt;
                case System.Data.DbType.Single: return System.Data.Odbc.OdbcType.Numeric;// "real";
                case System.Data.DbType.String: return System.Data.Odbc.OdbcType.VarChar;// "varchar";
                case System.Data.DbType.StringFixedLength: return System.Data.Odbc.OdbcType.VarChar;// "nchar";
                case System.Data.DbType.Time: return System.Data.Odbc.OdbcType.Time;// "time";
                // The unsigned integers, VarNumeric and Xml throw the same message as the default
                // branch, so a caller cannot tell these explicit cases from the fallback.
                case System.Data.DbType.UInt16: throw new Exception(string.Format("ODBC DbType not supported: {0}", dbType.ToString()));
                case System.Data.DbType.UInt32: throw new Exception(string.Format("ODBC DbType not supported: {0}", dbType.ToString()));
                case System.Data.DbType.UInt64: throw new Exception(string.Format("ODBC DbType not supported: {0}", dbType.ToString()));
                case System.Data.DbType.VarNumeric: throw new Exception(string.Format("ODBC DbType not supported: {0}", dbType.ToString()));
                case System.Data.DbType.Xml: throw new Exception(string.Format("ODBC DbType not supported: {0}", dbType.ToString()));
                default:
                    throw new Exception(string.Format("ODBC DbType not supported: {0}", dbType.ToString()));
            }
        }
        #endregion
        #endregion
    }
}
