/*
 * Registers the directory source as a data provider and wires its parts together.
 * SetActiveDirectoryProviderParms stores the settings and then builds the provider config and the
 * adapter from them; while SearchRoot is null, every builder returns null. The connection, data
 * adapter, command and command builder factories return OLE DB objects, and opening or closing a
 * connection does nothing.
 */
using System.Data.Common;
using System.Data.OleDb;

namespace ELBETO.AsureID.Data.Providers
{
    [AsureIDDataProviderAttribute("65F2A8B0-F6EF-442E-B31B-5C23CAF41E49", DisplayName = "ActiveDirectory Provider",
        Description = "ActiveDirectory Provider")]
    public class ActiveDirectoryProvider : BaseProvider
    {
        ActiveDirectoryParms _activeDirectoryParms;

        public ActiveDirectoryParms ActiveDirectoryProviderParms
        {
            get { return _activeDirectoryParms; }
            set { _activeDirectoryParms = value; }
        }

        public ActiveDirectoryProvider()
            : base()
        {
        }

        /// <summary>
        /// The settings are stored first because BuildProviderConfig and BuildAdapter read them;
        /// the results replace any config and adapter built earlier.
        /// </summary>
        public override void SetActiveDirectoryProviderParms(string domain, string site, string searchRoot, 
            string userName, string password, string authType, int maxRecords, string objectClass, string primaryKey)
        {
            _activeDirectoryParms = new ActiveDirectoryParms(domain, site, searchRoot, userName, password, authType, maxRecords, 
                objectClass, primaryKey);

            base.ProviderConfig = BuildProviderConfig();

            m_adapter = BuildAdapter();
        }

        /// <summary>
        /// Follows the same rule as BuildProviderConfig: a config is created only when a search
        /// root has been set.
        /// </summary>
        protected override IProviderConfig CreateDataProviderConfig()
        {
            if (_activeDirectoryParms.SearchRoot != null)
            {
                return new ActiveDirectoryProviderConfig(_activeDirectoryParms);
            }
            else
            {
                return null;
            }
        }


        public override QueryContext BuildQueryContext()
        {
            return new ActiveDirectoryQueryContext();
        }

        protected override ProviderConfig BuildProviderConfig()
        {
            if (_activeDirectoryParms.SearchRoot != null)
            {
                return new ActiveDirectoryProviderConfig(_activeDirectoryParms);
            }
            else
            {
                return null;
            }
        }

        public override DbConnection BuildConnection()
        {
            return new OleDbConnection();
        }


        public override DbConnection BuildConnection( string connectionString )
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

        protected override BaseAdapter BuildAdapter()
        {
            if (_activeDirectoryParms.SearchRoot != null)
            {
                return new ActiveDirectoryAdapter(_activeDirectoryParms);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Does nothing, because directory access needs no open connection;
        /// ActiveDirectoryInterface creates its own DirectoryEntry for each search.
        /// </summary>
        protected override void OpenConnection()
        {
            string status = string.Empty;
        }

        protected override void CloseConnection()
        {
            string status = string.Empty;
        }
   }
}
