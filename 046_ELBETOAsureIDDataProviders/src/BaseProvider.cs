/*
 * Defines an abstract database provider that hands card-table schema changes, transactions, paged
 * fills, updates, list queries, key queries and count queries to a BaseAdapter over one
 * DbConnection. It also defines plain holder classes for field bindings, folder links, list links
 * and master-detail links. Derived providers supply the connection, the adapter and the
 * configuration through the abstract Build methods, which the base constructor calls once. Most
 * public operations take m_dataCommandLock, store or read the connection string in the shared
 * ProviderConfig, open the connection, delegate to the adapter and close the connection in a
 * finally block. While a transaction is active, OpenConnection and CloseConnection do nothing, so
 * the connection stays open across calls until CommitTransaction or RollbackTransaction. FillData,
 * GetList, GetKeys and GetRecordCount require a successful Bind first.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using ELBETO.AsureID.Data.Providers.Exceptions;

namespace ELBETO.AsureID.Data.Providers
{
	/// <summary>
	/// Dispose goes through CloseConnection, so it closes the connection only when no transaction
	/// is active.
	/// </summary>
	public abstract class BaseProvider: IBaseProvider, System.IDisposable
	{
		/// <summary>
		/// Holds the transaction begun by BeginTransaction and is null otherwise. Update passes it
		/// to the adapter, so updates join it when it is present.
		/// </summary>
		DbTransaction	m_transaction;
		/// <summary>
		/// True from BeginTransaction until Commit or Rollback. While it is set, OpenConnection and
		/// CloseConnection skip their work, so the transaction's connection is never closed partway
		/// through.
		/// </summary>
		bool			m_useTransaction;
		protected DbConnection			m_connection;
		/// <summary>
		/// Receives almost every data and schema call. The flag and table properties below read and
		/// write this object's state rather than fields of the provider.
		/// </summary>
		protected BaseAdapter			m_adapter;
		private ProviderConfig		m_providerConfig;

		/// <summary>
		/// Serializes operations that share m_connection and m_providerConfig. Each public data or
		/// schema method holds it from opening the connection until the finally block closes it.
		/// </summary>
		protected object m_dataCommandLock = new object();
		private List<string>			m_disallowedColumnNames;
		private CardRecordSet			m_cardRecordSet;
		/// <summary>
		/// Set only after the adapter's Bind returns normally, and cleared by Unbind. FillData,
		/// GetList, GetKeys and GetRecordCount refuse to run while it is false.
		/// </summary>
		protected bool					m_bounded;


		#region Abstract Procedures Definition

		protected abstract ProviderConfig	BuildProviderConfig( );
		public abstract DbConnection		BuildConnection( );
		public abstract DbConnection		BuildConnection( string connectionString );
		public abstract DbDataAdapter		BuildDataAdaptor( );
		public abstract DbCommand			BuildCommand( );
		public abstract DbCommandBuilder	BuildCommandBuilder( );
		protected abstract BaseAdapter		BuildAdapter( );
		protected abstract IProviderConfig	CreateDataProviderConfig( );
		#endregion
		protected BaseProvider( )
		{
			// These abstract builders run inside the base constructor, before any derived
			// constructor body, so overrides must not rely on state that a derived constructor
			// sets.
			m_connection		= this.BuildConnection	( );
			m_adapter			= this.BuildAdapter		( );
			m_providerConfig	= this.BuildProviderConfig	( );
			m_bounded			= false;
		}

		#region IBaseProvider interface

		/// <summary>
		/// Reads and writes the config value that OpenConnection copies into the connection. The
		/// card-table methods also overwrite it with their connectionString argument, so the last
		/// string passed is the one later calls use.
		/// </summary>
		public string ConnectionString
		{
			get{ return ( m_providerConfig.ConnectionString );}
			set{ m_providerConfig.ConnectionString = value; }
		}

		/// <summary>
		/// This and the following properties forward to the adapter and keep no value of their own
		/// in the provider.
		/// </summary>
		public CardRecordSet CardRecordSet
		{
			get{ return ( m_adapter.CardRecordSet );}
			set{ m_adapter.CardRecordSet = value; }
		}

		public string KeyProviderKeyName
		{
			get{ return ( m_adapter.KeyProviderKeyName ); }
			set{ m_adapter.KeyProviderKeyName = value; }
		}

		public bool IsKeyProvider
		{
			get{ return ( m_adapter.IsKeyProvider ); }
			set{ m_adapter.IsKeyProvider = value; }
		}

		public bool AllowInserts
		{
			get{ return ( m_adapter.AllowInserts ); }
			set{ m_adapter.AllowInserts = value; }
		}

		public bool AllowDeletes
		{
			get{ return ( m_adapter.AllowDeletes ); }
			set{ m_adapter.AllowDeletes = value; }
		}

		public bool AllowModifies
		{
			get{ return ( m_adapter.AllowModifies ); }
			set{ m_adapter.AllowModifies = value; }
		}

		public bool UseOptimisticConcurrency
		{
			get{ return ( m_adapter.UseOptimisticConcurrency ); }
			set{ m_adapter.UseOptimisticConcurrency = value; }
		}


		/// <summary>
		/// Set the tables info used by the adaptor
		/// </summary>
		public Dictionary<string, TableInfo> Tables
		{
			get{ return ( m_adapter.Tables ); }
			set{ m_adapter.Tables = value; }
		}


		/// <summary>
		/// The setter casts to the concrete ProviderConfig, so assigning any other IProviderConfig
		/// implementation throws InvalidCastException.
		/// </summary>
		public IProviderConfig ProviderConfig
		{
			get{ return ( m_providerConfig );}
			set{ m_providerConfig = (ProviderConfig)value; }
		}

		public List<string> DisallowedColumnNames
		{
			set{ m_disallowedColumnNames = value; }
			get{ return ( m_disallowedColumnNames ); }
		}


		/// <summary>
		/// Create a new Card Recordset table
		/// </summary>
		/// <param name="connectionString"></param>
		/// <param name="cardRecordDefinition"></param>
		/// <param name="tableSchema"></param>
		/// <returns></returns>
		public CardDBLink CreateCardRecordDB( string connectionString, ICardRecordDefinition cardRecordDefinition, string tableSchema )
		{
			// Shared by the card-table methods: store the connection string, open the connection,
			// delegate with it open, and always close it. Here any exception, including a
			// ProviderException from OpenConnection, is replaced by
			// ProviderCreateCardTableException carrying only the message.
			lock( m_dataCommandLock )
			{
				try
				{
					m_providerConfig.ConnectionString = connectionString;
					this.OpenConnection( );
					return( m_adapter.BuildLinkingInfo( m_connection, cardRecordDefinition, tableSchema ) );
				}
				catch( System.Exception e )
				{
					throw new ProviderCreateCardTableException( e.Message );
				}
				finally
				{
					CloseConnection( );
				}
			}
		}
	
		/// <summary>
		/// Remove a Card Recordset table
		/// </summary>
		/// <param name="connectionString"></param>
		/// <param name="cardRecordDefinition"></param>
		public void RemoveCardRecordDB( string connectionString, ICardRecordDefinition cardRecordDefinition )
		{
			// Same flow as CreateCardRecordDB. Failures of any type surface as
			// ProviderRemoveCardTableException, keeping only the original message.
			lock( m_dataCommandLock )
			{
				try
				{
					m_providerConfig.ConnectionString = connectionString;
					this.OpenConnection( );
					m_adapter.RemoveCardRecordTable( m_connection, cardRecordDefinition );
				}
				catch( System.Exception e )
				{
					throw new ProviderRemoveCardTableException( e.Message );
				}
				finally
				{
					CloseConnection( );
				}
			}
		}

		/// <summary>
		/// Add a new column to a recordset table
		/// </summary>
		/// <param name="connectionString"></param>
		/// <param name="cardRecordDefinition"></param>
		/// <param name="dataFieldDefinition"></param>
		public void AddCardRecordColumn( string connectionString, ICardRecordDefinition cardRecordDefinition, IDataFieldDefinition dataFieldDefinition )
		{
			// Same flow. Any failure, including an open failure, becomes
			// ProviderCreateCardColumnException with the message only.
			lock( m_dataCommandLock )
			{
				try
				{
					m_providerConfig.ConnectionString = connectionString;
					this.OpenConnection( );
					m_adapter.AddCardRecordColumn( m_connection, cardRecordDefinition, dataFieldDefinition );
				}
				catch( System.Exception e )
				{
					throw new ProviderCreateCardColumnException( e.Message );
				}
				finally
				{
					this.CloseConnection( );
				}
			}
		}
	
		/// <summary>
		/// Remove a column from a recordset table
		/// </summary>
		/// <param name="connectionString"></param>
		/// <param name="cardRecordDefinition"></param>
		/// <param name="columnName"></param>
		public void RemoveCardRecordColumn( string connectionString, ICardRecordDefinition cardRecordDefinition, string columnName )
		{
			// Same flow. Failures of any type become ProviderRemoveCardColumnException.
			lock( m_dataCommandLock )
			{
				try
				{
					m_providerConfig.ConnectionString = connectionString;
					this.OpenConnection( );
					m_adapter.RemoveCardRecordColumn( m_connection, cardRecordDefinition, columnName );
				}
				catch( System.Exception e )
				{
					throw new ProviderRemoveCardColumnException( e.Message );
				}
				finally
				{
					this.CloseConnection( );
				}
			}
		}

		/// <summary>
		/// Modify a column from a recordset table
		/// </summary>
		/// <param name="connectionString"></param>
		/// <param name="cardRecordDefinition"></param>
		/// <param name="oldDataFieldDefinition"></param>
		/// <param name="newDataFieldDefinition"></param>
		public void ModifyCardRecordColumn( string connectionString, ICardRecordDefinition cardRecordDefinition, IDataFieldDefinition oldDataFieldDefinition, IDataFieldDefinition newDataFieldDefinition )
		{
			// Unlike the methods above, this one catches only ProviderException and rethrows it.
			// Any other exception propagates as thrown, and finally still closes the connection.
			lock( m_dataCommandLock )
			{
				try
				{
					m_providerConfig.ConnectionString = connectionString;
					this.OpenConnection( );

					m_adapter.ModifyCardRecordColumn( m_connection, cardRecordDefinition, oldDataFieldDefinition, newDataFieldDefinition );
				}
				catch( ProviderException ex )
				{
					throw ex;
				}
				finally
				{
					this.CloseConnection( );
				}
			}
		}


		public bool CardRecordDBExists( string connectionString, ICardRecordDefinition cardRecordDefinition )
		{
			lock( m_dataCommandLock )
			{
				bool	exists;
		
				try
				{
					m_providerConfig.ConnectionString = connectionString;
					// The connection string is stored before this check, so even the early return
					// changes the config. A definition named "#NEW#TEMPLATE#" is reported as
					// absent without opening a connection, and finally still calls
					// CloseConnection.
					if ( cardRecordDefinition.Name == "#NEW#TEMPLATE#" )
						return( false );
			
					this.OpenConnection( );

					// exists is assigned only on this path. If the adapter throws, control leaves
					// before the return below.
					exists = m_adapter.CardTableExits( m_connection, cardRecordDefinition );
				}
				catch( ProviderException ex )
				{
					throw ex;
				}
				finally
				{
					this.CloseConnection( );
				}

				return ( exists );
			}
		}


		public bool CardRecordColumnExists( string connectionString, ICardRecordDefinition cardRecordDefinition, string columnName )
		{
			lock( m_dataCommandLock )
			{
				try
				{
					m_providerConfig.ConnectionString = connectionString;
					this.OpenConnection( );

					return( m_adapter.CardTableColumnExits( m_connection, cardRecordDefinition, columnName ) );
				}
				catch( ProviderException ex )
				{
					throw ex;
				}
				finally
				{
					this.CloseConnection( );
				}
			}
		}



		/// <summary>
		/// Begin a new transaction
		/// </summary>
		public virtual void BeginTransaction( )
		{
			try
			{
				// A second begin while a transaction is active is rejected with a
				// ProviderException, which the first catch rethrows unchanged instead of wrapping
				// it.
				if( m_useTransaction )
					throw new ProviderException ( "The connection cannot be reopen when a transaction is in process", null );

				// The connection is opened before the flag is set. Once the flag is true,
				// OpenConnection would no longer open it.
				this.OpenConnection( );
				m_useTransaction = true;
				m_transaction = m_connection.BeginTransaction( );	
			}
			catch( ProviderException ex )
			{
				throw ex;
			}
			catch( System.Exception e )
			{
				throw new ProviderException ( "An error ocurred updating trying to beging the transaction", e );
			}
		}


		/// <summary>
		/// Commit a transaction
		/// </summary>
		public virtual void CommitTransaction( )
		{
			try
			{
				// With no active transaction, this only closes the connection. The flag is cleared
				// before CloseConnection so that the close actually happens.
				if( m_transaction != null )
				{
					m_transaction.Commit( );
					m_transaction.Dispose( );
					m_transaction = null;
					m_useTransaction = false;
				}
				CloseConnection( );
			}
			catch( ProviderException ex )
			{
				throw ex;
			}
			catch( System.Exception e )
			{
				throw new ProviderException ( "An error ocurred updating trying to commit the transaction", e );
			}
		}


		/// <summary>
		/// Roll back a transaction
		/// </summary>
		public virtual void RollbackTransaction( )
		{
			try
			{
				// Mirrors CommitTransaction: clearing m_useTransaction first lets the following
				// CloseConnection really close the connection.
				if( m_transaction != null )
				{
					m_transaction.Rollback( );
					m_transaction.Dispose( );
					m_transaction = null;
					m_useTransaction = false;
				}
				CloseConnection( );
			}
			catch( ProviderException ex )
			{
				throw ex;
			}
			catch( System.Exception e )
			{
				throw new ProviderException ( "An error ocurred updating trying to rollback a transaction", e );
			}
		}

		virtual public void LoadConfig( string config )
		{
			m_providerConfig.LoadConfig( config );
		}


		/// <summary>
		/// Returns an empty string whatever the configuration holds.
		/// </summary>
		public string SaveConfig( )
		{
			return( string.Empty );
		}

		/// <summary>
		/// These setters only edit the shared config. Bind later hands that config to the adapter,
		/// so changes made after Bind reach the adapter only if it reads the config again.
		/// </summary>
		public void SetNodeBinding( string[] nodeItemPath, string[] bindingInfo )
		{
			m_providerConfig.SetNodeBinding( nodeItemPath, bindingInfo );
		}

		public void SetDataBinding( string name, string[] dataItemPath )
		{
			m_providerConfig.SetDataBinding( name, dataItemPath );
		}

		public void SetBindingKey( string name, string[] dataItemPath )
		{
			m_providerConfig.SetBindingKey( name, dataItemPath );
		}

		public void SetListDefinition( string[] nodeItemPath, string valueItem, string displayItem )
		{
			m_providerConfig.SetListDefinition( nodeItemPath, valueItem, displayItem );
		}

		public bool DeleteLinkFolder( string[] dataFolderPath )
		{
			return m_providerConfig.DeleteLinkFolder( dataFolderPath );
		}

		public bool DeleteBinding( string[] dataItemPatath )
		{
			return m_providerConfig.DeleteBinding( dataItemPatath );
		}

		/// <summary>
		/// The base implementations ignore their arguments, and overrides can use them.
		/// </summary>
		public virtual void SetLdapProviderParms( string searchRoot, string userName, string password, string authType, int maxRecords, string objectClass, string primaryKey )
		{
		}

		public virtual void SetActiveDirectoryProviderParms( string domain, string site, string searchRoot, string userName, string password, string authType, int maxRecords, string objectClass, string primaryKey )
		{
		}

		public virtual void SetFolderProviderParms( string connectionString )
		{
		}

		/// <summary>
		/// Assigns through the CardRecordSet property, so the set ends up stored on the adapter.
		/// </summary>
		public virtual void SetFolderCardRecordSet( CardRecordSet set )
		{
			CardRecordSet = set;
		}

		/// <summary>
		/// Returns a new default QueryContext on every call. Overrides can return a
		/// provider-specific context.
		/// </summary>
		public virtual QueryContext BuildQueryContext( )
		{
			return( new QueryContext( ) );
		}


		/// <summary>
		/// Bind the provider to the data source
		/// </summary>
		/// <param name="connectionString"></param>
		/// <param name="config"></param>
		/// <param name="tableSchema"></param>
		virtual public void Bind( string connectionString, string config, string tableSchema )
		{
			lock( m_dataCommandLock )
			{
				try
				{
					// Whitespace-only strings count as empty. A null connectionString throws
					// NullReferenceException from Trim, and the catch below, which handles only
					// ProviderException, does not wrap it.
					if( connectionString.Trim( ).Length == 0 )
						throw new ProviderException( "The connection string cannot be empty", null );

					// The schema, the connection string and the loaded settings must all be in the
					// config before OpenConnection and the adapter's Bind read it.
					m_providerConfig.TableSchema = tableSchema;
					m_providerConfig.ConnectionString = connectionString;
					m_providerConfig.LoadConfig( config );

					this.OpenConnection( );
					m_adapter.Bind( m_providerConfig, m_connection );
					// Reached only when the adapter's Bind returns normally. finally then closes
					// the connection, so being bound does not keep a connection open.
					m_bounded = true;
				}
				catch( ProviderException e )
				{
					throw e;
				}
				finally
				{
					this.CloseConnection( );
				}
			}
		}
		
		virtual public void Unbind( )
		{
			lock( m_dataCommandLock )
			{
				// Disposes the adapter but keeps the reference to it. The connection is closed
				// unless a transaction is active.
				m_adapter.Dispose( );
				this.CloseConnection( );
				m_bounded = false;
			}
		}
		

		/// <summary>
		/// 
		/// </summary>
		/// <param name="data"></param>
		virtual public void FillData( DataSet data, long startIdx, long pageSize, QueryContext context, bool isKeyProvider )
		{
			lock( m_dataCommandLock )
			{
				// This check sits outside the try, so the InvalidOperationException is not
				// wrapped, no connection is opened and the rows are left untouched.
				if ( !m_bounded )
					throw new System.InvalidOperationException( "The provider needs to be bound in order to execute this operation" );

				try
				{
					this.OpenConnection( );
					//Method to fetch data for large dataset on base of startIdx and count
					if (data.Tables[0].Rows.Count > 0 || m_adapter.GetType().ToString() == "ELBETO.AsureID.Data.Providers.PelveRoAdapter")
					{
						m_adapter.FillData(data, startIdx, pageSize, context, isKeyProvider);
					}
				}
				catch( ProviderException ex )
				{
					throw ex;
				}
				catch( System.OutOfMemoryException memoryEx )
				{
					// On out-of-memory, the partly filled rows are dropped and a collection is
					// forced, then the same exception is rethrown without wrapping.
					data.Tables[0].Rows.Clear( );
					System.GC.Collect( );
					throw memoryEx;
				}
				catch( System.Exception e )
				{
					// Other failures also clear the rows, then surface as ProviderException
					// keeping the message and the inner exception.
					data.Tables[0].Rows.Clear( );
					System.GC.Collect( );
					throw new ProviderException ( e.Message, e );
				}
				finally
				{
					this.CloseConnection( );
				}
			}
		}

		/// <summary>
		/// Same flow and same guards as the overload above, with performPhotoExistsQuery passed
		/// through to the adapter.
		/// </summary>
		public virtual void FillData( DataSet data, long startIdx, long pageSize, QueryContext context, bool isKeyProvider, bool performPhotoExistsQuery )
		{
			lock( m_dataCommandLock )
			{
				if ( !m_bounded )
					throw new System.InvalidOperationException( "The provider needs to be bound in order to execute this operation" );

				try
				{
					this.OpenConnection( );
					//Method to fetch data for large dataset on base of startIdx and count
					if (data.Tables[0].Rows.Count > 0 || m_adapter.GetType().ToString() == "ELBETO.AsureID.Data.Providers.PelveRoAdapter")
					{
						m_adapter.FillData(data, startIdx, pageSize, context, isKeyProvider, performPhotoExistsQuery);
					}
				}
				catch( ProviderException ex )
				{
					throw ex;
				}
				catch( System.OutOfMemoryException memoryEx )
				{
					data.Tables[0].Rows.Clear( );
					System.GC.Collect( );
					throw memoryEx;
				}
				catch( System.Exception e )
				{
					data.Tables[0].Rows.Clear( );
					System.GC.Collect( );
					throw new ProviderException ( e.Message, e );
				}
				finally
				{
					this.CloseConnection( );
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="data"></param>
		virtual public void Update( DataSet data, bool isKeyProvider )
		{
			lock( m_dataCommandLock )
			{
				try
				{
					this.OpenConnection( );
					// m_transaction is null outside a transaction, so the adapter receives null
					// then. This method does not check m_bounded.
					m_adapter.UpdateData( data, m_transaction, isKeyProvider );
				}
				catch( ProviderException ex )
				{
					throw ex;
				}
				catch( System.Exception e )
				{
					throw new ProviderException ( "An error ocurred updating the dataset", e );
				}
				finally
				{
					this.CloseConnection( );
				}
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="nodeItemPath"></param>
		/// <param name="valueItem"></param>
		/// <param name="displayItem"></param>
		/// <returns></returns>
		virtual public DataSet GetList( string []nodeItemPath, string valueItem, string displayItem )
		{
			lock( m_dataCommandLock )
			{
				DataSet		ds;

				if ( !m_bounded )
					throw new System.InvalidOperationException( "The provider needs to be bound in order to excecute this operation" );
				// Only single-element paths are accepted, and that element is passed to the
				// adapter as the node name. For example, {"People"} queries "People", while
				// {"A","B"} throws before any connection is opened.
				if ( nodeItemPath.Length != 1 )
					throw new ProviderException ( "The nodeItempath is not a valid path", null );

				try
				{
					this.OpenConnection( );
					ds = m_adapter.GetList( m_connection, nodeItemPath[0], valueItem, displayItem );
				}
				catch( ProviderException ex )
				{
					throw ex;
				}
				catch( System.Exception e )
				{
					throw new ProviderException ( "An error occurred attempting to run the query", e );
				}
				finally
				{
					this.CloseConnection( );
				}
				return( ds );
			}
		}

		public void GetKeys( DataSet ds, long startIdx, long pageSize, QueryContext context )
		{
			lock( m_dataCommandLock )
			{
				if ( !m_bounded )
					throw new System.InvalidOperationException( "The provider needs to be bound in order to execute this operation" );

				try
				{
					this.OpenConnection( );
					// The trailing argument is fixed to true, so callers of this method cannot
					// choose that adapter flag.
					m_adapter.GetKeys( ds, m_connection, startIdx, pageSize, context, true );
				}
				catch( ProviderException ex )
				{
					throw ex;
				}
				catch( System.Exception e )
				{
					throw new ProviderException ( "An error occurred attempting to get the keys for the primary table", e );
				}
				finally
				{
					this.CloseConnection( );
				}
			}
		}


		/// <summary>
		/// Only nulls the adapter's PreviousSelect; it takes no lock and opens no connection.
		/// </summary>
		public virtual void ClearPreviousSelect( )
		{
			m_adapter.PreviousSelect = null;
		}

		public virtual void SetSchema( string schema )
		{
			m_adapter.Schema = schema;
		}

		public long GetRecordCount( QueryContext context )
		{
			lock( m_dataCommandLock )
			{
				// count is returned only after the adapter call succeeds. Any failure throws
				// instead, so the initial 0 is never returned.
				long		count = 0;
				if ( !m_bounded )
					throw new System.InvalidOperationException( "The provider needs to be bound in order to excecute this operation" );

				try
				{
					this.OpenConnection				( );
					count = m_adapter.GetRecordCount( m_connection, context );
				}
				catch( ProviderException ex )
				{
					throw ex;
				}
				catch( System.Exception e )
				{
					throw new ProviderException ( "An error ocurred updating trying to retrieve the number of records", e );
				}
				finally
				{
					this.CloseConnection				( );
				}

				return( count );
			}
		}

		#endregion
		#region support provider procedures

		protected virtual void CloseConnection( )
		{
			// Skipped during a transaction so the transaction keeps its connection. The state
			// check avoids closing a connection that is not open.
			if( !m_useTransaction && m_connection.State == ConnectionState.Open )
				m_connection.Close( );
		}

		protected virtual void OpenConnection( )
		{
			// The connection string is copied from the config only when actually opening, so a new
			// ConnectionString takes effect at the next open and not on a connection that is
			// already open. Open failures become ProviderException with the original as the inner
			// exception.
			if( !m_useTransaction && m_connection.State != ConnectionState.Open )
			{
				m_connection.ConnectionString = m_providerConfig.ConnectionString;
				try
				{
					m_connection.Open( );
				}
				catch( System.Exception e )
				{
					throw new ProviderException ( "The connection to the database could not be opened", e );
				}
			}
		}

		#endregion
		public void Dispose( )
		{
			this.CloseConnection( );
			// The adapter is not disposed here; only Unbind disposes it.
			System.GC.SuppressFinalize( this );
		}
	}

	/// <summary>
	/// Maps one linked name to a table and field, with type, scale, precision, key, read-only,
	/// compute and relationship flags.
	/// </summary>
	public class BindingInfo
	{
		private string			m_linkedName;
		private string			m_tableName;
		private string			m_fieldName;
		private bool			m_readOnly;
		private bool			m_key;
		private DbType			m_dbType;
		private int				m_scale;
		private int				m_precision;
		private bool			m_bindingToKey;
		private bool			m_computeField;
		private bool			m_relationship;
		private bool			m_linkedToTemplate;

		/// <summary>
		/// The short constructors default DbType to Int32 and scale and precision to 0. Every flag
		/// starts false except LinkedToTemplate, which starts true.
		/// </summary>
		public BindingInfo( string linkedName, string tableName, string fieldName )
		{
			m_linkedName	= linkedName;
			m_tableName		= tableName;
			m_fieldName		= fieldName;
			m_dbType		= DbType.Int32;
			m_scale			= 0;
			m_readOnly		= false;
			m_key			= false;
			m_bindingToKey	= false;
			m_linkedToTemplate = true;
		}

		/// <summary>
		/// Same defaults as the public constructor, except that BindingToKey comes from the
		/// argument.
		/// </summary>
		internal BindingInfo( string linkedName, string tableName, string fieldName, bool bindingToKey )
		{
			m_linkedName	= linkedName;
			m_tableName		= tableName;
			m_fieldName		= fieldName;
			m_dbType		= DbType.Int32;
			m_scale			= 0;
			m_readOnly		= false;
			m_key			= false;
			m_bindingToKey	= bindingToKey;
			m_linkedToTemplate = true;
		}

		/// <summary>
		/// Fully specified form. Every argument, including computeField, is stored.
		/// </summary>
		internal BindingInfo( string linkedName, string tableName, string fieldName, DbType dbType, int scale, int precision, bool key, bool readOnly, bool bindingToKey, bool computeField, bool relationship, bool linkedToTemplate )
		{
			m_linkedName	= linkedName;
			m_tableName		= tableName;
			m_fieldName		= fieldName;
			m_dbType		= dbType;
			m_scale			= scale;
			m_precision		= precision;
			m_readOnly		= readOnly;
			m_key			= key;
			m_bindingToKey	= bindingToKey;
			m_computeField	= computeField;
			m_relationship	= relationship;
			m_linkedToTemplate = linkedToTemplate;
		}

		public bool		ReadOnly
		{
			get{ return ( m_readOnly ); }
			set{ m_readOnly = value; }
		}

		public bool		KeyField
		{
			get{ return ( m_key ); }
			set{ m_key = value; }
		}

		public bool		BindingToKey
		{
			get{ return ( m_bindingToKey ); }
			set{ m_bindingToKey = value; }
		}

		/// <summary>
		/// Only the full constructor sets this flag; the other constructors leave it false.
		/// </summary>
		public bool		Compute
		{
			get{ return ( m_computeField ); }
			set{ m_computeField = value; }
		}

		public string	FieldName
		{
			get{ return ( m_fieldName ); }
			set{ m_fieldName = value; }
		}

		public string	LinkName
		{
			get{ return ( m_linkedName ); }
			set{ m_linkedName = value; }
		}

		public string	TableName
		{
			get{ return ( m_tableName ); }
			set{ m_tableName = value; }
		}

		public DbType	DbType
		{
			get{ return ( m_dbType ); }
			set{ m_dbType = value; }
		}

		public int		Scale
		{
			get{ return ( m_scale ); }
			set{ m_scale = value; }
		}

		public int		Precision
		{
			get{ return ( m_precision ); }
			set{ m_precision = value; }
		}

		/// <summary>
		/// Exposes the m_relationship flag under the name MasterDetail.
		/// </summary>
		public bool MasterDetail
		{
			get{ return m_relationship; }
			set{ m_relationship = value; }
		}

		public bool LinkedToTemplate
		{
			get{ return m_linkedToTemplate; }
			set{ m_linkedToTemplate = value; }
		}
	}




	/// <summary>
	/// Groups the bindings of one folder under a key name.
	/// </summary>
	public class FolderLinkInfo
	{
		string						m_keyName;
		protected BindingInfoDictionary	m_bindingInfo = new BindingInfoDictionary( );

		public FolderLinkInfo( string keyName )
		{
			m_keyName = keyName;
		}

		public string	KeyName
		{
			get{ return ( m_keyName ); }
			set{ m_keyName = value; }
		}

		public BindingInfoDictionary	BindingInfo
		{
			get{ return( m_bindingInfo ); }
			set{ m_bindingInfo = value; }
		}

		/// <summary>
		/// Returns null instead of throwing when no binding has that name, so callers must check
		/// the result.
		/// </summary>
		public BindingInfo this[ string name ]
		{
			get
			{
				BindingInfo	item = null;

				if ( m_bindingInfo.TryGetValue( name, out item ) )
					return ( item );

				return ( null );
			}
		}
	}


	/// <summary>
	/// Holds a list's folder path together with the item names used for the value and for the
	/// display text.
	/// </summary>
	public class ListLinkInfo
	{
		string		m_valueItem;
		string		m_displayItem;
		string		m_folderPath;

		public ListLinkInfo( string folderPath, string valueItem, string displayItem )
		{
			m_folderPath = folderPath;
			m_valueItem = valueItem;
			m_displayItem = displayItem;
		}

		public string	FolderPath
		{
			get{ return ( m_folderPath ); }
			set{ m_folderPath = value; }
		}

		public string	ValueItem
		{
			get{ return ( m_valueItem ); }
			set{ m_valueItem = value; }
		}

		public string	DisplayItem
		{
			get{ return ( m_displayItem ); }
			set{ m_displayItem = value; }
		}
	}


	/// <summary>
	/// Links a master column to a column in a detail table and carries its own set of bindings for
	/// that detail.
	/// </summary>
	public class MasterDetailInfo
	{
		string						m_detailTableName;
		string						m_detailColumnName;
		string						m_masterColumnName;
		bool						m_templateField;
		BindingInfoDictionary			m_bindingInfo = new BindingInfoDictionary( );


		/// <summary>
		/// The arguments take the master column first, then the detail table and the detail column;
		/// IsTemplateField starts false.
		/// </summary>
		public MasterDetailInfo( string masterColumnName, string detailTableName, string detailColumnName )
		{
			m_detailTableName	= detailTableName;
			m_detailColumnName	= detailColumnName;
			m_masterColumnName	= masterColumnName;
			m_templateField		= false;
		}

		public string	DetailTableName
		{
			get{ return ( m_detailTableName ); }
			set{ m_detailTableName = value; }
		}

		public string	DetailColumnName
		{
			get{ return ( m_detailColumnName ); }
			set{ m_detailColumnName = value; }
		}

		public string	MasterColumnName
		{
			get{ return ( m_masterColumnName ); }
			set{ m_masterColumnName = value; }
		}

		public bool	IsTemplateField
		{
			get{ return ( m_templateField ); }
			set{ m_templateField = value; }
		}

		public BindingInfoDictionary	BindingInfo
		{
			get{ return( m_bindingInfo ); }
			set{ m_bindingInfo = value; }
		}

		/// <summary>
		/// Same null-on-miss lookup as the FolderLinkInfo indexer.
		/// </summary>
		public BindingInfo this[ string name ]
		{
			get
			{
				BindingInfo	item = null;

				if ( m_bindingInfo.TryGetValue( name, out item ) )
					return ( item );

				return ( null );
			}
		}
	}

}
