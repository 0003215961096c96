using System;
using System.Collections.Generic;
using System.Data;
using System.DirectoryServices;
using System.Text;

namespace ELBETO.AsureID.Data.Providers
{
    /// <summary>
    /// Reads entries of one object class below an LDAP search root, the way
    /// ActiveDirectoryInterface reads a domain: the class's attributes (from an entry of the
    /// class) and the entries themselves, one row per entry keyed by the primary key attribute.
    /// </summary>
    public class LDAPInterface
    {
        public enum AuthenticationType
        {
            Simple = 0,
            Secure = 1,
            Anonymous = 2
        }

        private string _searchRoot;
        private string _userName;
        private string _password;
        private AuthenticationTypes _authType;
        private static string _keyField = string.Empty;
        private static string _objectClass = string.Empty;
        private int _pageSize;

        /// <summary>
        /// The attribute names of the object class, as the last GetSchemaTypes read them.
        /// </summary>
        public static string[] SchemaFields = new string[0];
        private static Type[] SchemaFieldTypes = new Type[0];

        public LDAPInterface(string searchRoot, string userName, string password, AuthenticationType authType, string objectClass, string primaryKey)
        {
            _searchRoot = searchRoot;
            _userName = string.IsNullOrEmpty(userName) ? null : userName;
            _password = string.IsNullOrEmpty(password) ? null : password;
            _authType = authType == AuthenticationType.Secure ? AuthenticationTypes.Secure
                : authType == AuthenticationType.Anonymous ? AuthenticationTypes.Anonymous : AuthenticationTypes.None;
            _objectClass = objectClass;
            _keyField = primaryKey;
        }

        /// <summary>
        /// Forgets the schema, key attribute and object class an earlier LDAP data source left in
        /// the shared state, so the next one reads its own.
        /// </summary>
        public static void Initialize()
        {
            SchemaFields = new string[0];
            SchemaFieldTypes = new Type[0];
            _keyField = string.Empty;
            _objectClass = string.Empty;
        }

        public int PageSize
        {
            get { return _pageSize; }
            set { _pageSize = value; }
        }

        private DirectorySearcher CreateSearcher(string filter)
        {
            DirectorySearcher search = new DirectorySearcher(new DirectoryEntry(_searchRoot, _userName, _password, _authType));
            search.Filter = filter;
            search.SearchScope = SearchScope.Subtree;
            search.SizeLimit = _pageSize;
            return search;
        }

        /// <summary>
        /// Reads the attributes of the object class from one of its entries into SchemaFields:
        /// byte values as byte[], the rest as text.
        /// </summary>
        public List<Type> GetSchemaTypes(string templateObject)
        {
            List<string> names = new List<string>();
            List<Type> types = new List<Type>();
            SearchResult entry = CreateSearcher("(objectClass=" + _objectClass + ")").FindOne();
            if (entry != null)
            {
                foreach (string name in entry.Properties.PropertyNames)
                {
                    names.Add(name);
                    types.Add(entry.Properties[name].Count > 0 && entry.Properties[name][0] is byte[] ? typeof(byte[]) : typeof(string));
                }
            }
            SchemaFields = names.ToArray();
            SchemaFieldTypes = types.ToArray();
            return types;
        }

        private Type FieldType(string fieldName)
        {
            int index = Array.IndexOf(SchemaFields, fieldName);
            return index >= 0 ? SchemaFieldTypes[index] : typeof(string);
        }

        /// <summary>
        /// Adds the entries of the object class to returnTable: the photo pass (photosExistQuery)
        /// loads the byte[] attributes, the other pass the rest.
        /// </summary>
        public void GetRecordAll(bool photosExistQuery, List<string> fieldList, DataTable returnTable)
        {
            DirectorySearcher search = CreateSearcher("(objectClass=" + _objectClass + ")");
            foreach (string fieldName in fieldList)
            {
                Type type = FieldType(fieldName);
                if (photosExistQuery == (type == typeof(byte[])))
                    search.PropertiesToLoad.Add(fieldName);
                if (!returnTable.Columns.Contains(fieldName))
                    returnTable.Columns.Add(fieldName, type);
            }
            if (search.PropertiesToLoad.Count > 0)
                SearchDirectory(photosExistQuery, _keyField, search, returnTable);
        }

        /// <summary>
        /// The entry whose key attribute is keyValue, as a table of the listed fields (no row
        /// when there is none).
        /// </summary>
        public DataTable GetRecordSingle(List<string> fieldList, string keyValue)
        {
            DataTable table = new DataTable("LDAPRecords");
            DirectorySearcher search = CreateSearcher("(" + _keyField + "=" + EscapeFilterValue(keyValue) + ")");
            foreach (string fieldName in fieldList)
            {
                table.Columns.Add(fieldName, FieldType(fieldName));
                search.PropertiesToLoad.Add(fieldName);
            }
            return SearchDirectory(true, _keyField, search, table);
        }

        /// <summary>
        /// Runs the search and writes the first value of each loaded attribute into returnTable:
        /// into the row of the same key when the table has one, else into a new row. Returns the
        /// table.
        /// </summary>
        public static DataTable SearchDirectory(bool photosExistQuery, string keyField, DirectorySearcher search, DataTable returnTable)
        {
            if (!search.PropertiesToLoad.Contains(keyField))
                search.PropertiesToLoad.Add(keyField);
            using (SearchResultCollection results = search.FindAll())
            {
                foreach (SearchResult result in results)
                {
                    object key = result.Properties[keyField].Count > 0 ? result.Properties[keyField][0] : null;
                    DataRow row = null;
                    if (key != null && returnTable.Columns.Contains(keyField))
                    {
                        foreach (DataRow existing in returnTable.Rows)
                        {
                            if (key.Equals(existing[keyField]))
                            {
                                row = existing;
                                break;
                            }
                        }
                    }
                    bool isNew = row == null;
                    if (isNew)
                        row = returnTable.NewRow();
                    foreach (DataColumn column in returnTable.Columns)
                    {
                        ResultPropertyValueCollection values = result.Properties[column.ColumnName];
                        if (values.Count > 0)
                            row[column] = column.DataType == typeof(string) ? values[0].ToString() : values[0];
                    }
                    if (isNew)
                        returnTable.Rows.Add(row);
                }
            }
            return returnTable;
        }

        /// <summary>
        /// Escapes the LDAP filter metacharacters, so a value is matched literally.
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
    }

    /// <summary>
    /// Trace output of the directory providers.
    /// </summary>
    internal static class DataLogging
    {
        public static void StartLogging(string message)
        {
            System.Diagnostics.Trace.WriteLine(message, "ELBETO.AsureID.Data.Providers");
        }
    }
}
