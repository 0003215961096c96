/*
 * Describes one database column's schema (name, nullability, default, length, key and uniqueness
 * flags, identity settings, and the .NET and ADO types) and maps its .NET type to a DbType. A few
 * setters keep related flags in step: a non-empty default marks HasDefault, and a positive
 * identity seed or increment marks AutoIncrement. DbType is worked out from SystemType on every
 * read, so SystemType must be set for it to mean anything. ToString yields the column name, which
 * Linker shows when it formats a link.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.ComponentModel;

namespace ELBETO.AsureID.ImportExportUtil
{
    public class ColumnInfo
    {
        /// <summary>
        /// Sets nullability explicitly, whereas the parameterless constructor leaves IsNullable at
        /// its initial true.
        /// </summary>
        public ColumnInfo(string name, int adoDataType, bool IsNullable)
        {
            _name = name;
            _adoDataType = adoDataType;
            _IsNullable = IsNullable;
        }
        public ColumnInfo()
        {
        }

        private string _name;
        private bool _IsNullable = true;
        private bool _HasDefault;
        private string _DefaultValue;
        private Int64 _MaxLength;
        private bool _isPrimaryKey;
        private bool _isUnique;
        private Type _SystemType;
        private int _adoDataType;
        private Int64 _IdentitySeed;
        private Int64 _IdentityIncrement;
        private bool _AutoIncrement;


        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public bool IsNullable
        {
            get
            {
                return _IsNullable;
            }
            set
            {
                _IsNullable = value;
            }
        }

        public bool HasDefault
        {
            get
            {
                return _HasDefault;
            }
            set
            {
                _HasDefault = value;
            }
        }

        public string DefaultValue
        {
            get
            {
                return _DefaultValue;
            }
            set
            {
                // HasDefault is only ever raised here, never cleared, so assigning null or an
                // empty string afterwards leaves it true.
                if (!string.IsNullOrEmpty(value)) _HasDefault = true;
                _DefaultValue = value;
            }
        }

        public Int64 MaxLength
        {
            get
            {
                return _MaxLength;
            }
            set
            {
                _MaxLength = value;
            }
        }

        public Type SystemType
        {
            get
            {
                return _SystemType;
            }
            set
            {
                _SystemType = value;
            }
        }
        public int adoDataType
        {
            get
            {
                return _adoDataType;
            }
            set
            {
                _adoDataType = value;
            }
        }

        public bool IsPrimaryKey
        {
            get
            {
                return _isPrimaryKey;
            }
            set
            {
                _isPrimaryKey = value;
            }
        }

        public bool IsUnique
        {
            get
            {
                return _isUnique;
            }
            set
            {
                _isUnique = value;
            }
        }

        public bool AutoIncrement
        {
            get
            {
                return _AutoIncrement;
            }
            set
            {
                _AutoIncrement = value;
            }
        }

        public Int64 IdentityIncrement
        {
            get
            {
                return _IdentityIncrement;
            }
            set
            {
                // Zero and negative values are ignored and change neither the increment nor
                // AutoIncrement. Setting 1 stores 1 and turns AutoIncrement on, while setting 0
                // does nothing.
                if (value > 0)
                {
                    _IdentityIncrement = value;
                    _AutoIncrement = true;
                }
            }
        }

        public Int64 IdentitySeed
        {
            get
            {
                return _IdentitySeed;
            }
            set
            {
                // Same rule as IdentityIncrement: only a positive seed is stored, and storing it
                // also turns on AutoIncrement.
                if (value > 0)
                {
                    _IdentitySeed = value;
                    _AutoIncrement = true;
                }
            }
        }

        public DbType DbType
        {
            get
            {
                return GetDBType(_SystemType);
            }
        }

        public override string ToString()
        {
            return _name;
        }

        private DbType GetDBType(Type theType)
        {
            // Determines the DbType independent of platform (OleDb vs SQL server).
            OleDbParameter param = new OleDbParameter();
            // This is the converter for the DbType enum, reached through the parameter's DbType
            // value, so conversion works by matching a type name against DbType member names.
            TypeConverter tc = System.ComponentModel.TypeDescriptor.GetConverter(param.DbType);
            // The enum converter accepts strings, so typeof(string) takes this branch and its name
            // "String" becomes DbType.String.
            if (tc.CanConvertFrom(theType))
            {
                param.DbType = (DbType)tc.ConvertFrom(theType.Name);
            }
            else
            {
                // Not found.. Do a manual match
                try
                {
                    // The name "Byte[]" matches no DbType member, so byte arrays are mapped to
                    // Binary by hand.
                    if (theType.Equals(typeof(System.Byte[])))
                    {
                        // conversion for ADOX datatypes for OLEDB
                        param.DbType = DbType.Binary;
                    }
                    else
                    {
                        // Other types are looked up by name: Int32 gives DbType.Int32 and DateTime
                        // gives DbType.DateTime. A name with no matching member throws, and the
                        // catch below swallows it.
                        param.DbType = (DbType)tc.ConvertFrom(theType.Name);
                    }
                }
                catch (Exception)
                {
                }
            }
            // When no match was found, this is whatever DbType the new OleDbParameter started
            // with.
            return param.DbType;
        }
    }
}
