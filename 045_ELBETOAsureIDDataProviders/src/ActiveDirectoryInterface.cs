/*
 * Reads directory entries into DataTables through System.DirectoryServices. An instance holds
 * connection settings (search root, credentials, authentication type), but the key field, object
 * class and the cached schema name and type lists are static, so every constructor call changes
 * them for all instances until Initialize clears them. GetSchema and GetSchemaTypes fill two
 * parallel lists from the current directory schema for the object class. GetRecordSingle and
 * GetRecordAll use both lists to build typed columns, then search by key value or by object class.
 * GetRecordSingle and GetRecordAll only fill the name list themselves, so GetSchemaTypes must
 * already have run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Runtime.InteropServices;
using System.IO;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using ELBETO.AsureID.Data.Providers.Properties;


namespace ELBETO.AsureID.Data.Providers
{
    public class ActiveDirectoryInterface
    {
        /// <summary>
        /// The Ldap-suffixed names are aliases of the first three values, so parsing either
        /// spelling by name, as ActiveDirectoryParms does, yields the same member.
        /// </summary>
        public enum AuthenticationType
        {
            Simple = 0,
            Secure = 1,
            Anonymous = 2,
            SimpleLdap = Simple,
            SecureLdapOrKerberos = Secure,
            AnonymousLdap = Anonymous
        }

        string _SearchRoot = string.Empty;
        private AuthenticationTypes _AuthType;
        string _DomainName = string.Empty;
        string _Site = string.Empty;
        /// <summary>
        /// Static: each constructor call overwrites the key field and object class for every
        /// instance, and the cached lists below stay tied to whichever object class was current
        /// when they were first filled.
        /// </summary>
        private static string _keyField = string.Empty;
        private static string _ObjectClass = string.Empty;
        string _UserName = string.Empty;
        string _Password = string.Empty;
        private int _PageSize;
        private static List<string> SchemaFields = null;
        private static List<Type> SchemaFieldTypes = null;
        /// <summary>
        /// Created in the constructor, rebuilt by GetRecordSingle, and used as the search root by
        /// GetPropertyValue.
        /// </summary>
        public DirectoryEntry dEntry;

        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        /// <summary>
        /// Resets only the shared static state, so the next GetSchema and GetSchemaTypes calls
        /// reload from the directory; instance fields keep their values.
        /// </summary>
        public static void Initialize()
        {
            _keyField = string.Empty;
            _ObjectClass = string.Empty;
            SchemaFields = null;
            SchemaFieldTypes = null;
        }


        /// <summary>
        /// AuthenticationMethod is assigned before dEntry is built because its setter fills
        /// _AuthType, which the DirectoryEntry constructor then receives.
        /// </summary>
        public ActiveDirectoryInterface(string DomainName, string Site, string SearchRoot, string UserName, string Password, AuthenticationType AuthType, string objectClass, string primaryKey)
        {
            _Site = Site;
            _DomainName = DomainName;
            _SearchRoot = SearchRoot;
            _UserName = UserName;
            _Password = Password;
            AuthenticationMethod = AuthType;

            _keyField = primaryKey;
            _ObjectClass = objectClass;

            dEntry = new DirectoryEntry(_SearchRoot, _UserName, _Password, _AuthType);
        }

        public string DomainName
        {
            get { return _DomainName; }
            set { _DomainName = value; }
        }

        public string Site
        {
            get { return _Site; }
            set { _Site = value; }
        }

        public string ObjectClass
        {
            get { return _ObjectClass; }
            set { _ObjectClass = value; }
        }

        public string KeyField
        {
            get { return _keyField; }
            set { _keyField = value; }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public string Password
        {
            get { return _Password; }
            set { _Password  = value; }
        }

        /// <summary>
        /// Maps this class's enum onto AuthenticationTypes flags: Simple is stored as None, Secure
        /// as Secure and Anonymous as Anonymous. The getter compares the whole flag value, so any
        /// other combination, for example Secure together with Sealing, reads back as Anonymous.
        /// </summary>
        public AuthenticationType AuthenticationMethod
        {
            get
            {
                switch (_AuthType)
                {
                    case AuthenticationTypes.None:
                        {
                            return AuthenticationType.Simple;
                        }
                    case AuthenticationTypes.Secure:
                        {
                            return AuthenticationType.Secure;
                        }
                    case AuthenticationTypes.Anonymous:
                        {
                            return AuthenticationType.Anonymous;
                        }
                    default:
                        {
                            return AuthenticationType.Anonymous;
                        }

                }
            }
            // A value outside the three named members matches no case and leaves _AuthType
            // unchanged.
            set
            {
                switch (value)
                {
                    case AuthenticationType.Anonymous:
                        {
                            _AuthType = AuthenticationTypes.Anonymous;
                            break;
                        }
                    case AuthenticationType.Simple:
                        {
                            _AuthType = AuthenticationTypes.None;
                            break;
                        }
                    case AuthenticationType.Secure:
                        {
                            _AuthType = AuthenticationTypes.Secure;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Replaces each character that is special in an LDAP search filter with a backslash and
        /// its two hex digits, so the value is matched literally. For example, a*(b) becomes
        /// a\2a\28b\29. Null or empty input is returned unchanged.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            StringBuilder escaped = new StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(ch); break;
                }
            }
            return escaped.ToString();
        }


        /// <summary>
        /// Returns a table with one typed column per requested field that appears in the schema
        /// list, in FieldList order, and at most one row: the entry whose key field equals
        /// keyValue. When nothing matches, or the entry lacks the key attribute, the table has its
        /// columns but no rows.
        /// </summary>
        public DataTable GetRecordSingle(List<string> FieldList, string keyValue)
        {
            DataTable pskData = new DataTable("LDAPRecords");

            if (SchemaFields == null)
            {
                GetSchema(null);
            }

            int fieldIndex = 0;

            foreach (string fieldName in FieldList)
            {
                // Fields missing from the schema list get no column and are skipped again when the
                // row is filled.
                if (SchemaFields.Contains(fieldName))
                {
                    fieldIndex = SchemaFields.IndexOf(fieldName);
                    DataColumn tempColumn = new DataColumn(fieldName);
                    string typeString = SchemaFieldTypes[fieldIndex].ToString();
                    // The type is resolved from its full name, such as "System.Int64", which
                    // covers every type GetSchemaTypes produces.
                    tempColumn.DataType = Type.GetType(typeString);
                    pskData.Columns.Add(tempColumn);
                }
            }

            DirectoryEntry singleEntry = null;

            try
            {
                // A fresh DirectoryEntry replaces dEntry, so credential or authentication type
                // changes made through the properties after construction take effect here.
                dEntry = new DirectoryEntry(_SearchRoot, _UserName, _Password, _AuthType);
                DirectorySearcher search = new DirectorySearcher(dEntry);
                // For a key field employeeID and a keyValue of 12*3, the filter becomes
                // (employeeID=12\2a3).
                search.Filter = "(" + _keyField + "=" + EscapeFilterValue(keyValue) + ")";
                // If no entry matches, FindOne returns null and singleEntry stays null.
                SearchResult singleResult = search.FindOne();
                if (singleResult != null)
                    singleEntry = singleResult.GetDirectoryEntry();
            }
            catch (System.Runtime.InteropServices.COMException)
            {
                throw;
            }

            try
            {
                bool rowFound = false;
                try
                {
                    // With no match, singleEntry is null, so this access throws and the catch
                    // turns it into "no row".
                    rowFound = singleEntry.Properties.Contains(_keyField);
                }
                catch (Exception)
                {
                    rowFound = false;
                }
                if (rowFound == true)
                {
                    DataRow tempRow = pskData.NewRow();

                    foreach (string fieldName in FieldList)
                    {
                        // A requested field that got no column is skipped.
                        if (!pskData.Columns.Contains(fieldName))
                            continue;
                        try
                        {
                            // Only the first value of a multi-valued attribute is kept. A
                            // requested field that has no value lands in the catch below.
                            tempRow[fieldName] = singleEntry.Properties[fieldName][0];
                        }
                        catch (Exception)
                        {
                            // A missing value becomes an empty string in string columns and DBNull
                            // in columns of any other type.
                            if (pskData.Columns[fieldName].DataType.FullName == "System.String")
                            {
                                tempRow[fieldName] = String.Empty;
                            }
                            else
                            {
                                tempRow[fieldName] = DBNull.Value;
                            }
                        }
                    }
                    pskData.Rows.Add(tempRow);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return pskData;
        }

        /// <summary>
        /// Searches the whole subtree under the search root for objects of the configured class and
        /// appends the results to ReturnTable through LDAPInterface.SearchDirectory.
        /// photosExistQuery splits the work. When it is false, only non-binary attributes are
        /// loaded; when it is true, only byte array attributes are. Columns are added for every
        /// requested schema field either way. Returns null when no requested attribute qualifies
        /// for loading.
        /// </summary>
        public DataTable GetRecordAll(bool photosExistQuery, List<string> FieldList, DataTable ReturnTable,
            QueryContext context)
        {
            MemoryStream ms = new MemoryStream();

            Resources.SomeImage.Save(ms, Resources.SomeImage.RawFormat);

            byte[] myPhoto = ms.ToArray();

            if (SchemaFields == null)
            {
                GetSchema(null);
            }

            // Empty user name and password are turned into null, both for this DirectoryEntry and
            // in the stored fields for later calls.
            if ((_UserName != null) && (_UserName.Length == 0))
                _UserName = null;

            if ((_Password != null) && (_Password.Length == 0))
                _Password = null;

            DirectoryEntry pskRoot = new DirectoryEntry(_SearchRoot, _UserName, _Password, _AuthType);

            DirectorySearcher pskSearch = new DirectorySearcher(pskRoot);

            // SizeLimit caps the number of returned entries at PageSize; 0 leaves the limit to the
            // server default.
            pskSearch.SizeLimit = _PageSize;
            pskSearch.SearchScope = SearchScope.Subtree;

            // The class name is compared case-insensitively; for organizationalPerson the category
            // part is fixed to person. Any other class uses its own name for both parts, so user
            // gives (&(objectCategory=user)(objectClass=user)).
            if (_ObjectClass.ToUpper() == "ORGANIZATIONALPERSON")
            {
                pskSearch.Filter = "(&(objectCategory=person)(objectClass=" + _ObjectClass + "))";
            }
            else
            {
                pskSearch.Filter = "(&(objectCategory=" + _ObjectClass + ")(objectClass=" + _ObjectClass + "))";
            }

            int fieldIndex = 0;

            foreach (string fieldName in FieldList)
            {
                if (SchemaFields.Contains(fieldName))
                {
                    fieldIndex = SchemaFields.IndexOf(fieldName);

                    if ((!photosExistQuery && SchemaFieldTypes[fieldIndex] != typeof (byte[])) || 
                        (photosExistQuery && SchemaFieldTypes[fieldIndex] == typeof (byte[])))
                    {
                        pskSearch.PropertiesToLoad.Add(fieldName);
                    }
                    // The check keeps repeated calls on the same ReturnTable, such as a non-photo
                    // pass followed by a photo pass, from adding a column twice.
                    if (!ReturnTable.Columns.Contains(fieldName))
                    {
                        ReturnTable.Columns.Add(new DataColumn(fieldName, SchemaFieldTypes[fieldIndex]));
                    }
                }
            }

            if (pskSearch.PropertiesToLoad.Count == 0)
            {
                return null;
            }

            // FilterBy is ANDed with the class filter and inserted as written, inside added
            // parentheses, so it must be filter text without its own outer parentheses.
            if (!string.IsNullOrEmpty(context.FilterBy))
            {
                string filterString = "(&(" + pskSearch.Filter + ") (";
                filterString += context.FilterBy;
                filterString += "))";

                pskSearch.Filter = filterString;
            }

            return LDAPInterface.SearchDirectory(photosExistQuery, _keyField, pskSearch, ReturnTable);
        }

        /// <summary>
        /// Returns the cached names when present. Otherwise it reads all properties of the object
        /// class from the current directory schema, reverses their order and caches them.
        /// GetSchemaTypes reverses its list the same way, so index i in both lists names the same
        /// property as long as both were read for the same object class. TemplateObject is not
        /// read.
        /// </summary>
        public List<string> GetSchema(string TemplateObject)
        {
            if ((SchemaFields != null) && (SchemaFields.Count > 0))
                return SchemaFields;

            List<string> FieldList = new List<string>();
            ReadOnlyActiveDirectorySchemaPropertyCollection mandatoryPropertyCollection = ActiveDirectorySchema.GetCurrentSchema().FindClass(_ObjectClass).GetAllProperties();

            try
            {
                foreach (ActiveDirectorySchemaProperty propertyName in mandatoryPropertyCollection)
                {
                    FieldList.Add(propertyName.Name);
                }
            }
            catch (Exception e)
            {
                // Callers receive a plain Exception that carries only the original message.
                throw new Exception(e.Message);
            }
            FieldList.Reverse();
            SchemaFields = FieldList;
            return FieldList;
        }

        /// <summary>
        /// Builds the type list parallel to GetSchema by mapping each property's syntax to a .NET
        /// type. Bool maps to Boolean, the string and DN syntaxes to String, Int and Int64 both to
        /// Int64, the two time syntaxes to DateTime and OctetString to byte[]. Any other syntax
        /// falls back to String.
        /// </summary>
        public List<Type> GetSchemaTypes(string TemplateObject)
        {
            if ((SchemaFieldTypes != null) && (SchemaFieldTypes.Count > 0))
                return SchemaFieldTypes;

            List<Type> TypeList = new List<Type>();
            ReadOnlyActiveDirectorySchemaPropertyCollection mandatoryPropertyCollection = ActiveDirectorySchema.GetCurrentSchema().FindClass(_ObjectClass).GetAllProperties();

            try
            {
                foreach (ActiveDirectorySchemaProperty property in mandatoryPropertyCollection)
                {
                    switch (property.Syntax)
                    {
                        case ActiveDirectorySyntax.Bool:
                            {
                                TypeList.Add(Type.GetType("System.Boolean"));
                                break;
                            }
                        case ActiveDirectorySyntax.DN:
                        case ActiveDirectorySyntax.IA5String:
                        case ActiveDirectorySyntax.PrintableString:
                        case ActiveDirectorySyntax.DirectoryString:
                        case ActiveDirectorySyntax.CaseExactString:
                        case ActiveDirectorySyntax.CaseIgnoreString:
                        case ActiveDirectorySyntax.NumericString:
                            {
                                TypeList.Add(Type.GetType("System.String"));
                                break;
                            }
                        case ActiveDirectorySyntax.Int64:
                        case ActiveDirectorySyntax.Int:
                            {
                                TypeList.Add(Type.GetType("System.Int64"));
                                break;
                            }
                        case ActiveDirectorySyntax.GeneralizedTime:
                        case ActiveDirectorySyntax.UtcTime:
                            {
                                TypeList.Add(Type.GetType("System.DateTime"));
                                break;
                            }
                        case ActiveDirectorySyntax.OctetString:
                            {
                                TypeList.Add(Type.GetType("System.Byte[]"));
                                break;
                            }

                        default:
                            {
                                TypeList.Add(Type.GetType("System.String"));
                                break;
                            }
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
            // The list is reversed to stay index-aligned with the reversed name list from
            // GetSchema.
            TypeList.Reverse();
            SchemaFieldTypes = TypeList;
            return TypeList;
        }

        /// <summary>
        /// Searches from dEntry for the entry whose key field equals the given value, escaped, and
        /// returns the first value of the named property, or null when that property has no value.
        /// </summary>
        public object GetPropertyValue(string DistinguishedName, string PropertyName)
        {
            DirectorySearcher search = new DirectorySearcher(dEntry);
            search.Filter = "(" + _keyField + "=" + EscapeFilterValue(DistinguishedName) + ")";
            SearchResult result = search.FindOne();
            // With no match FindOne returns null, so this call throws instead of the method
            // returning null.
            DirectoryEntry entry = result.GetDirectoryEntry();

            PropertyValueCollection pvc = entry.Properties[PropertyName];
            object value;

            try
            {
                value = pvc[0];
            }
            catch (Exception)
            {
                value = null;
            }
            return value;
        }
    }
}
