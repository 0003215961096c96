/*
 * Carries the LDAP connection settings that the provider, adapter, config and schema classes each
 * hold a copy of and pass to LDAPInterface.
 */
using System;

namespace ELBETO.AsureID.Data.Providers
{
    #region Public LdapParms structure
    /// <summary>
    /// Being a struct, every assignment copies all seven values; a default instance has null
    /// strings, and LdapProvider treats a null SearchRoot as "not configured".
    /// </summary>
    public struct LdapParms
    {
        private string _objectClass;
        public string ObjectClass
        {
            get { return _objectClass; }
            set { _objectClass = value; }
        }

        private string _primaryKey;
        public string PrimaryKey
        {
            get { return _primaryKey; }
            set { _primaryKey = value; }
        }

        private string _searchRoot;
        public string SearchRoot
        {
            get { return _searchRoot; }
            set { _searchRoot = value; }
        }

        private string _userName;
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        private string _password;
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Used as LDAPInterface's PageSize by the adapter and the table schema.
        /// </summary>
        private int _maxRecords;
        public int MaxRecords
        {
            get { return _maxRecords; }
            set { _maxRecords = value; }
        }

        private LDAPInterface.AuthenticationType _authType;
        public LDAPInterface.AuthenticationType AuthType
        {
            get { return _authType; }
            set { _authType = value; }
        }

        public LdapParms(string searchRoot, string userName, string password, string authType, 
            int maxRecords, string objectClass, string primaryKey)
        {
            _objectClass = objectClass;
            _primaryKey = primaryKey;
            _searchRoot = searchRoot;
            _userName = userName;
            _password = password;

            // authType must match an AuthenticationType member name exactly, including case, or be
            // a numeric string; otherwise Enum.Parse throws ArgumentException, and it throws
            // ArgumentNullException for null.
            _authType = (LDAPInterface.AuthenticationType)Enum.Parse(
                typeof(LDAPInterface.AuthenticationType), authType);

            _maxRecords = maxRecords;
        }
    }
    #endregion
}
