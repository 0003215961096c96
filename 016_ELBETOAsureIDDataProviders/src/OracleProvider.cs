/*
 * Plugs Oracle into BaseProvider: each factory override returns a new System.Data.OracleClient
 * object or an Oracle-specific config, query context or adapter. The class attribute registers the
 * provider under a fixed identifier and display name. The constructor sets up the provider's
 * disallowed column names.
 */
#region Using directives

using System.Data.Common;

using ELBETO.AsureID.Data;
using System.Data.OracleClient;
using System.Collections.Generic;


#endregion

namespace ELBETO.AsureID.Data.Providers
{
	[AsureIDDataProvider("6FB6B1C6-56DC-4fd1-92F7-16DCEA671057", DisplayName="Oracle Provider", Description="AsureID Data Provider for Oracle")]
	public class OracleProvider : BaseProvider
	{
        public OracleProvider()
        {
            // Replaces the list with a new one holding only "date".
            DisallowedColumnNames = new List<string>();
            DisallowedColumnNames.Add("date");
        }

        /// <summary>
        /// This and BuildProviderConfig both return a new OracleProviderConfig on every call; they
        /// differ only in the declared return type.
        /// </summary>
        protected override IProviderConfig CreateDataProviderConfig()
        {
            return new OracleProviderConfig();
        }

        public override QueryContext BuildQueryContext()
        {
            return ( new OracleQueryContext() );
        }

        protected override ProviderConfig BuildProviderConfig()
        {
            return ( new OracleProviderConfig() );
        }

        public override DbConnection BuildConnection()
        {
            return ( new OracleConnection() );
        }

        /// <summary>
        /// The connection is only constructed here. Opening it is left to the caller.
        /// </summary>
        public override DbConnection BuildConnection( string connectionString )
        {
            return ( new OracleConnection( connectionString ) );
        }

        public override DbDataAdapter BuildDataAdaptor()
        {
            return ( new OracleDataAdapter() );
        }

        public override DbCommand BuildCommand()
        {
            return ( new OracleCommand() );
        }

        public override DbCommandBuilder BuildCommandBuilder()
        {
            return ( new OracleCommandBuilder() );
        }

        protected override BaseAdapter BuildAdapter()
        {
            return ( new OracleAdapter() );
        }
	}
}
