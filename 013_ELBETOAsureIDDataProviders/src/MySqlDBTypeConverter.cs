/*
 * Translates between MySQL column type names, the MySql.Data MySqlDbType enum, System.Type,
 * System.Data.DbType and OleDbType, using static switch tables. Each method is a stateless lookup,
 * so the methods can be called in any order. Any input a table does not list ends in a plain
 * Exception rather than a fallback value. Names must match exactly and are case-sensitive, so
 * "INT" or "varchar(20)" fall through to the default branch. The tables are not exact inverses of
 * each other: several MySQL names collapse onto one target, and converting back picks a single
 * representative name or enum member.
 */
using System;
using System.Data;
using System.Data.OleDb;

using MySql.Data.MySqlClient;


namespace ELBETO.AsureID.Data.Providers
{
    /// <summary>
    /// Carries no state; every conversion is static and can be called without an instance.
    /// </summary>
    internal class MySqlDBTypeConverter
    {
        public MySqlDBTypeConverter() {}
        
        /// <summary>
        /// Converts a MySqlDbType str that describes the
        /// type of data column in a MySql Table or Stored 
        /// Procedure into a System.Type type
        /// </summary>
        public static Type MySqlStrToSystemType(string dbTypeName) 
        {
            // A null dbTypeName matches no case in a C# string switch, so it reaches the default
            // branch and throws, the same as an unknown name.
            switch(dbTypeName) 
            {
                case "tinyint":
                    return typeof(byte);
                case "smallint":
                    return typeof(short);
                // "mediumint" and "mediuminteger" are the medium-sized integer names matched here;
                // they map to long, so their values fit without narrowing.
                case "mediumint":
                case "mediuminteger":
                    return typeof(long);
                case "int":
                    return typeof(int);
                case "integer":
                    return typeof(int);
                case "bigint":
                    return typeof(long);				
                case "real":
                    return typeof(double);
                case "numeric":
                    return typeof(decimal);
                case "decimal":
                    return typeof(decimal);
                // All six text names collapse to string here. Only the DbType table below keeps
                // "char" apart, as a fixed-length type.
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
                case "smallmoney":
                    return typeof(decimal);
                case "money":
                    return typeof(decimal);
                case "float":
                    return typeof(float);
                case "double":
                    return typeof(double);
                // "datetime", "date" and "time" all yield DateTime here, so a time-only column is
                // carried in a DateTime value. The DbType table keeps the three apart.
                case "datetime":
                    return typeof(DateTime);
                case "date":
                    return typeof(DateTime);
                case "time":
                    return typeof(DateTime);
                // Every blob size becomes a byte array; the size distinction is not kept in the
                // returned type.
                case "tinyblob":
                    return typeof(Byte[]);
                case "mediumblob":
                    return typeof(Byte[]);
                case "blob":
                    return typeof(Byte[]);
                case "longblob":
                    return typeof(Byte[]);
                case "bit":
                    return typeof(Boolean);
                default:
                    // Besides misspellings, this branch also catches "timestamp", "set" and
                    // "enum", which only the OleDb table accepts.
                    throw new Exception(String.Format("Invalid MySql DbType: {0}", dbTypeName));
            }
        }

       
        /// <summary>
        /// Converts a MySQL DbTypeName to a
        /// compatible Datatype that represents this type 
        /// across most databases
        /// </summary>
        public static DbType MySqlStrToDbType(string dbTypeName) 
        {
            // Accepts the same name set as MySqlStrToSystemType, so a name one method accepts the
            // other accepts too. This is the table MySqlProviderConfig.StrToDbType uses.
            switch(dbTypeName) 
            {
                case "tinyint":
                    return DbType.Byte;
                case "smallint":
                    return DbType.Int16;
                // A name-to-DbType-to-name round trip changes these names: "mediumint" becomes
                // Int64 here, and DbTypeToMySqlStr turns Int64 into "bigint".
                case "mediumint":
                case "mediuminteger":
                    return DbType.Int64;
                case "int":
                    return DbType.Int32;
                case "integer":
                    return DbType.Int32;
                case "bigint":
                    return DbType.Int64;				
                case "real":
                    return DbType.Double;
                case "numeric":
                    return DbType.Decimal;
                case "decimal":
                    return DbType.Decimal;
                case "char":
                    // "char" goes to the ANSI fixed-length type, which DbTypeToMySqlStr maps back
                    // to "char". The other text names go to String, which maps back to "varchar",
                    // so "text" → String → "varchar".
                    return DbType.AnsiStringFixedLength;
                case "varchar":
                    return DbType.String;
                case "tinytext":
                    return DbType.String;
                case "mediumtext":
                    return DbType.String;
                case "text":
                    return DbType.String;
                case "longtext":
                    return DbType.String;
                case "smallmoney":
                    return DbType.Decimal;
                case "money":
                    return DbType.Decimal;
                case "float":
                    return DbType.Single;
                case "double":
                    return DbType.Double;
                // Unlike the System.Type table, the three temporal names stay distinct.
                // DbType.Time, however, has no case in DbTypeToMySqlStr or DbTypeToMySqlDbType, so
                // "time" cannot be converted back.
                case "datetime":
                    return DbType.DateTime;
                case "date":
                    return DbType.Date;
                case "time":
                    return DbType.Time;
                case "tinyblob":
                    return DbType.Binary;
                case "mediumblob":
                    return DbType.Binary;
                case "blob":
                    return DbType.Binary;
                case "longblob":
                    return DbType.Binary;
                case "bit":
                    return DbType.Boolean;
                default:
                    throw new Exception(String.Format("Invalid MySql DbType: {0}", dbTypeName));
            }
        }
        
        /// <summary>
        /// Accepts every name the two tables above accept, plus "timestamp", "set" and "enum". For
        /// "mediumint" and "mediuminteger" this table gives UnsignedInt, while the System.Type and
        /// DbType tables give a 64-bit type.
        /// </summary>
        public static OleDbType MySqlStrToOleDBType( string dbTypeName )
        {
            
            switch( dbTypeName ) 
            {
                case "tinyint":
                    return OleDbType.TinyInt;
                case "smallint":
                    return OleDbType.SmallInt;
                case "mediumint":
                case "mediuminteger":
                    return OleDbType.UnsignedInt;
                case "int":
                    return OleDbType.Integer;
                case "integer":
                    return OleDbType.Integer;
                case "bigint":
                    return OleDbType.BigInt;				
                case "real":
                    return OleDbType.Double;
                case "numeric":
                    return OleDbType.Decimal;
                case "decimal":
                    return OleDbType.Decimal;
                case "char":
                    return OleDbType.Char;
                case "varchar":
                    return OleDbType.VarChar;
                case "tinytext":
                    return OleDbType.VarChar;
                case "mediumtext":
                    return OleDbType.VarChar;
                case "text":
                    return OleDbType.VarChar;
                case "longtext":
                    return OleDbType.VarChar;
                case "smallmoney":
                    return OleDbType.Decimal;
                case "money":
                    return OleDbType.Decimal;
                case "float":
                    return OleDbType.Single;
                case "double":
                    return OleDbType.Double;
                // "datetime" and "timestamp" share DBTimeStamp, while "date" and "time" get the
                // separate Date and DBTime types.
                case "datetime":
                    return OleDbType.DBTimeStamp;
                case "timestamp":
                    return OleDbType.DBTimeStamp;
                case "date":
                    return OleDbType.Date;
                case "time":
                    return OleDbType.DBTime;
                case "tinyblob":
                    return OleDbType.Binary;
                case "mediumblob":
                    return OleDbType.Binary;
                case "blob":
                    return OleDbType.Binary;
                case "longblob":
                    return OleDbType.Binary;
                case "bit":
                    return OleDbType.Boolean;
                // Both "set" and "enum" are treated as binary data in this mapping.
                case "set":
                    return OleDbType.Binary;
                case "enum":
                    return OleDbType.Binary;
                default:
                    throw new Exception(String.Format("Invalid MySql DbType: {0}", dbTypeName));
            }
        }

        /// <summary>
        /// Reverse direction, used by MySqlProviderConfig.DbTypeToSqlStr. Unsigned types share the
        /// signed name, so UInt32 gives "int" and the sign is lost. Object gives "variant", a name
        /// no parsing table above accepts, so MySqlStrToDbType("variant") throws.
        /// </summary>
        public static string DbTypeToMySqlStr(DbType dbType) 
        {
            switch(dbType) 
            {
                // ANSI and Unicode strings both produce "varchar".
                case DbType.AnsiString:
                    return "varchar";
                // Binary always produces the largest blob name, whatever blob name it came from.
                case DbType.Binary:
                    return "longblob";
                case DbType.Byte:
                    return "tinyint";
                case DbType.SByte:
                    return "tinyint";
                case DbType.Currency:
                    return "decimal";
                case DbType.Date:
                    return "date";
                case DbType.DateTime:
                    return "datetime";
                case DbType.Decimal:
                    return "decimal";
                case DbType.Double:
                    return "double";
                case DbType.Int16:
                    return "smallint";
                case DbType.Int32:
                    return "int";
                case DbType.Int64:
                    return "bigint";
                case DbType.UInt16:
                    return "smallint";
                case DbType.UInt32:
                    return "int";
                case DbType.UInt64:
                    return "bigint";
                case DbType.Object:
                    return "variant";
                case DbType.Single:
                    return "float";
                case DbType.String:
                    return "varchar";
                case DbType.Boolean:
                    return "bit";
                case DbType.AnsiStringFixedLength:
                    return "char";
                // Guid, StringFixedLength and VarNumeric throw with "Unknown". Members with no
                // case at all fall to the default and throw with "Invalid"; for example "time" →
                // DbType.Time → "Invalid DataType: Time".
                case DbType.Guid:
                    throw new Exception(String.Format("Unknown DataType: {0}", dbType.ToString()));
                case DbType.StringFixedLength:
                    throw new Exception(String.Format("Unknown DataType: {0}", dbType.ToString()));
                case DbType.VarNumeric:
                    throw new Exception(String.Format("Unknown DataType: {0}", dbType.ToString()));
                default:
                    throw new Exception(String.Format("Invalid DataType: {0}", dbType.ToString()));
            }
        }

        /// <summary>
        /// Maps the provider type reported for a column, as FillSchema does with the ProviderType
        /// field. Signedness is kept: MySqlDbType.Byte is the signed tiny integer and becomes
        /// SByte, while UByte becomes Byte. Members not listed, such as Enum or Set, throw.
        /// </summary>
        public static DbType MySqlDbTypeToDbType(MySqlDbType mySqlDbType)
        {
            switch(mySqlDbType)
            {
                case MySqlDbType.Decimal: 
                    return DbType.Decimal;
                case MySqlDbType.NewDecimal: 
                    return DbType.Decimal;

                case MySqlDbType.Byte:
                    return DbType.SByte;
                case MySqlDbType.UByte:
                    return DbType.Byte;

                case MySqlDbType.Int16:
                    return DbType.Int16;
                case MySqlDbType.UInt16:
                    return DbType.UInt16;

                case MySqlDbType.Int32:
                    return DbType.Int32;
                case MySqlDbType.UInt32:
                    return DbType.UInt32;

                case MySqlDbType.Int64:
                    return DbType.Int64;
                case MySqlDbType.UInt64:
                    return DbType.UInt64;

                case MySqlDbType.Float:
                    return DbType.Single;
                case MySqlDbType.Double:
                    return DbType.Double;

                // Timestamp, Time, DateTime and Newdate all collapse to DateTime; only Date keeps
                // a date-only DbType. Year is carried as Int16.
                case MySqlDbType.Timestamp: 
                    return DbType.DateTime;
                case MySqlDbType.Time: 
                    return DbType.DateTime;
                case MySqlDbType.DateTime: 
                    return DbType.DateTime;
                case MySqlDbType.Newdate: 
                    return DbType.DateTime;
                case MySqlDbType.Date: 
                    return DbType.Date;
                case MySqlDbType.Year: 
                    return DbType.Int16;
                
                // All six blob and binary members collapse to Binary, which DbTypeToMySqlDbType
                // turns back into Blob.
                case MySqlDbType.TinyBlob:
                    return DbType.Binary;
                case MySqlDbType.MediumBlob:
                    return DbType.Binary;
                case MySqlDbType.LongBlob:
                    return DbType.Binary;
                case MySqlDbType.Blob:
                    return DbType.Binary;
                case MySqlDbType.Binary:
                    return DbType.Binary;
                case MySqlDbType.VarBinary:
                    return DbType.Binary;

                case MySqlDbType.VarChar: 
                    return DbType.String;
                case MySqlDbType.TinyText: 
                    return DbType.String;
                case MySqlDbType.MediumText: 
                    return DbType.String;
                case MySqlDbType.LongText: 
                    return DbType.String;
                case MySqlDbType.Text: 
                    return DbType.String;
                // The fixed-length String member becomes StringFixedLength. DbTypeToMySqlStr
                // throws on that value, but DbTypeToMySqlDbType maps it back to
                // MySqlDbType.String.
                case MySqlDbType.String: 
                    return DbType.StringFixedLength;

                case MySqlDbType.Bit: 
                    return DbType.Boolean;

                default:
                    throw new Exception(String.Format("MySql data type: {0} not supported in a DbType representation", mySqlDbType.ToString()));
            }
        }


        /// <summary>
        /// Covers fewer DbTypes than DbTypeToMySqlStr. Currency, AnsiString, AnsiStringFixedLength,
        /// Object and Time all throw here, so the AnsiStringFixedLength that MySqlStrToDbType
        /// returns for "char" cannot pass through this method.
        /// </summary>
        public static MySqlDbType DbTypeToMySqlDbType(System.Data.DbType dbType)
        {
            switch(dbType)
            {
                // NewDecimal and Decimal both became DbType.Decimal on the way in, so both come
                // back as MySqlDbType.Decimal.
                case DbType.Decimal:
                    return MySqlDbType.Decimal;

                case DbType.Byte: 
                    return MySqlDbType.UByte;
                case DbType.SByte:
                    return MySqlDbType.Byte;
                    
                case DbType.Int16:
                    return MySqlDbType.Int16;
                case DbType.UInt16:
                    return MySqlDbType.UInt16;
                    
                case DbType.Int32:
                    return MySqlDbType.Int32;
                case DbType.UInt32:
                    return MySqlDbType.UInt32;

                case DbType.Int64:
                    return MySqlDbType.Int64;
                case DbType.UInt64:
                    return MySqlDbType.UInt64;

                case DbType.Single:
                    return MySqlDbType.Float;
                case DbType.Double:
                    return MySqlDbType.Double;

                // Timestamp, Time and Newdate reach DateTime on the way in, so they all come back
                // as MySqlDbType.DateTime.
                case DbType.DateTime:
                    return MySqlDbType.DateTime;
                case DbType.Date:
                    return MySqlDbType.Date;

                case DbType.Binary:
                    return MySqlDbType.Blob;

                case DbType.String:
                    return MySqlDbType.VarChar;
                case DbType.StringFixedLength:
                    return MySqlDbType.String;

                case DbType.Boolean:
                    return MySqlDbType.Bit;
                    
                default: 
                    throw new Exception(String.Format("DbType: {0} not supported in a MySql database", dbType.ToString()));
            }
        }
    }
}
