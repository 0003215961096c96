/*
 * Presents the LDAP data provider to BaseProvider. It holds LdapParms and builds from them the
 * LdapProviderConfig and LdapAdapter that do the work, returning null for both while no search
 * root is set. SetLdapProviderParms is the call that makes the provider usable: it stores the
 * settings first and then rebuilds the config and the adapter. The connections, adapters, commands
 * and command builders it hands out are all OleDb types.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Common;

namespace ELBETO.AsureID.Data.Providers
{
    [AsureIDDataProvider("1A4E8CCA-B6F3-416c-90B1-6437AD184C7A", DisplayName = "LDAP Provider", Description = "LDAP Provider")]
	/// <summary>
	/// Summary description for LdapProvider.
	/// </summary>
	public class LdapProvider : BaseProvider
	{
        private LdapParms _ldapParms;
        
        /// <summary>
        /// Setting this property only stores the value; unlike SetLdapProviderParms, it does not
        /// rebuild the config or the adapter.
        /// </summary>
        public LdapParms LdapProviderParms
        {
            get { return _ldapParms; }
            set { _ldapParms = value; }
        }

        #region ctor
        public LdapProvider()
        {
        }
        #endregion

        #region public methods

        #region Set Data Provider Specific Parameters
        /// <summary>
        /// The settings must be stored first because BuildProviderConfig and BuildAdapter both read
        /// _ldapParms. An unknown authType throws in the LdapParms constructor, before any field
        /// changes.
        /// </summary>
        public override void SetLdapProviderParms(string searchRoot, string userName, string password, string authType, int maxRecords, string objectClass, string primaryKey)
        {
            _ldapParms = new LdapParms(searchRoot, userName, password, authType, maxRecords, objectClass, primaryKey);

            base.ProviderConfig = BuildProviderConfig();
            m_adapter = BuildAdapter();
        }
        #endregion

        /// <summary>
        /// Returns null while SearchRoot is null, e.g. before SetLdapProviderParms has run.
        /// </summary>
        protected override IProviderConfig CreateDataProviderConfig()
        {
            if (_ldapParms.SearchRoot != null)
                return new LdapProviderConfig(_ldapParms);
            
            return null;
        }

        /// <summary>
        /// To Build a specific Query context for this provider.
        /// </summary>
        /// <returns></returns>
        public override QueryContext BuildQueryContext()
        {
            return new LdapQueryContext();
        }

        protected override ProviderConfig BuildProviderConfig()
        {
            if (_ldapParms.SearchRoot != null)
            {
                return new LdapProviderConfig(_ldapParms);
            }

            return null;
        }

        /// <summary>
        /// To build a database connection for this provider.
        /// </summary>
        /// <returns></returns>
        public override DbConnection BuildConnection()
        {
            return new OleDbConnection();
        }

        public override DbConnection BuildConnection(string connectionString)
        {
            return new OleDbConnection(connectionString);
        }

        public override DbDataAdapter BuildDataAdaptor()
        {
            return new OleDbDataAdapter();
        }

        public override DbCommand BuildCommand()
        {
            return new OleDbCommand();
        }

        public override DbCommandBuilder BuildCommandBuilder()
        {
            return new OleDbCommandBuilder();
        }
        #endregion

        #region protected methods

        #region LDAP specific implementation of the pure virtual method used to build a database adapter class 

        protected override BaseAdapter BuildAdapter()
        {
            if (_ldapParms.SearchRoot != null)
            {
                return new LdapAdapter(_ldapParms);
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Neither open nor close touches a connection; each only assigns an empty local string.
        /// </summary>
        protected override void OpenConnection()
        {
            string master = string.Empty;

            master = String.Empty;
        }

        protected override void CloseConnection()
        {
            string master = string.Empty;

            master = string.Empty;
        }
        
        #endregion
    }
}
