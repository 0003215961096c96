/*
 * Holds the settings for one directory source as a value type: domain, site, search root,
 * credentials, authentication type, record limit, object class and key attribute. Because it is a
 * struct, the provider, config, adapter and table schema each hold their own copy, so changing one
 * copy after handing it on leaves the others unchanged.
 */
using System;
using System.DirectoryServices;

namespace ELBETO.AsureID.Data.Providers
{
    public struct ActiveDirectoryParms
    {
        private string _domain;
        private string _site;
        private string _objectClass;
        private string _primaryKey;
        private string _searchRoot;
        private string _userName;
        private string _password;
        private int _maxRecords;
        ActiveDirectoryInterface.AuthenticationType _authType;

        public string Domain
        {
            set { _domain = value; }
            get { return _domain; }
        }

        public string Site
        {
            set { _site = value; }
            get { return _site; }
        }

        public string ObjectClass
        {
            set { _objectClass = value; }
            get { return _objectClass; }
        }

        public string PrimaryKey
        {
            set { _primaryKey = value; }
            get { return _primaryKey; }
        }

        public string SearchRoot
        {
            set { _searchRoot = value; }
            get { return _searchRoot; }
        }

        public string UserName
        {
            set { _userName = value; }
            get { return _userName; }
        }

        public string Password
        {
            set { _password = value; }
            get { return _password; }
        }

        /// <summary>
        /// Becomes ActiveDirectoryInterface.PageSize, which GetRecordAll uses as the search size
        /// limit.
        /// </summary>
        public int MaxRecords
        {
            set { _maxRecords = value; }
            get { return _maxRecords; }
        }

        public ActiveDirectoryInterface.AuthenticationType AuthType
        {
            set { _authType = value; }
            get { return _authType; }
        }

        /// <summary>
        /// authType is parsed case-sensitively by member name, so "Secure" and
        /// "SecureLdapOrKerberos" both give Secure. An unknown name or null makes Enum.Parse throw.
        /// </summary>
        public ActiveDirectoryParms(string domain, string site, string searchRoot, string userName, string password, string authType,
            int maxRecords, string objectClass, string primaryKey)
        {
            _domain = domain;
            _site = site;
            _objectClass = objectClass;
            _primaryKey = primaryKey;
            _searchRoot = searchRoot;
            _userName = userName;
            _password = password;
            _authType = (ActiveDirectoryInterface.AuthenticationType)
                Enum.Parse(typeof(ActiveDirectoryInterface.AuthenticationType), authType);
            _maxRecords = maxRecords;
        }
    }
}
