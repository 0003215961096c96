/*
 * Opens a card record database over a set of data providers described by linking information, runs
 * paged queries through them and writes edits back. Open checks that the key field has a link
 * path, then binds the providers with the key provider at index 0 and records the unfiltered
 * record count. QueryDB has the key provider load the keys for a page, and then each provider
 * fills its columns into one shared data set. Update sends changes to the key provider first and
 * then to the others. The filter of the last counted query is kept between calls, so counts can be
 * recomputed when the filter changes or after an update.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Data;
using ELBETO.AsureID.Data.Providers.Exceptions;

namespace ELBETO.AsureID.Data
{
  public class CardDB : IDisposable
  {
    public const string NEW_TEMPLATE_NAME = "#NEW#TEMPLATE#";

    /// <summary>
    /// Filter text and filter items of the last counted query. QueryDB compares the incoming
    /// context against them to decide whether CurrentRecordCount needs a recount, and Update
    /// rebuilds the filtered count from them.
    /// </summary>
    private string _lastFilterString = null;
    private FilterCollection _lastFilterItems = null;
    /// <summary>
    /// Index last passed to SelectRecordAt, with -1 meaning none. QueryDB and Update reset it so
    /// the next selection always refills its row.
    /// </summary>
    private long _lastRecordIndex = -1;
    private QueryContext _currentContext;
    private CardRecordDefinition m_cardRecordDefinition;
    private CardDBLink m_linkingInfo;
    /// <summary>
    /// Providers bound by InitializeProviders, with the key provider at index 0. QueryDB relies on
    /// that position to give only the first provider the query context; m_keyProvider supplies keys
    /// and counts.
    /// </summary>
    private List<IBaseProvider> m_provContexts = new List<IBaseProvider>();
    private IBaseProvider m_keyProvider;
    /// <summary>
    /// Handed only to providers whose link name is one of the four names listed in
    /// InitializeProviders.
    /// </summary>
    private bool _useOptimisticConcurrency = true;
    private int _maxRecords = 500;
    /// <summary>
    /// Caps the value GetCardRecordCount returns, and is passed as the record limit in
    /// SetLdapProviderParms and SetActiveDirectoryProviderParms.
    /// </summary>
    private int _maxQueryRecords = 500;

    /// <summary>
    /// Record count for the current filter, as last computed; after every QueryDB it equals the
    /// number of records in the returned set. The total is the key provider's count for a fresh,
    /// unfiltered context.
    /// </summary>
    private long _currentRecordCount = 0;
    private long _totalRecordCount = 0;
    private string _nativeDataSourceName = String.Empty;
    private string _nativeDataSourceTableName = String.Empty;

    public int MaxRecords
    {
      get { return _maxRecords; }
      set { _maxRecords = value; }
    }

    public int MaxQueryRecords
    {
      get { return _maxQueryRecords; }
      set { _maxQueryRecords = value; }
    }

    public QueryContext CurrentContext
    {
      get { return _currentContext; }
      set { _currentContext = value; }
    }

    public long CurrentRecordCount
    {
      get { return _currentRecordCount; }
      set { _currentRecordCount = value; }
    }

    public long TotalRecordCount
    {
      get { return _totalRecordCount; }
      set { _totalRecordCount = value; }
    }

    public string NativeDataSourceName
    {
      get
      {
        return _nativeDataSourceName;
      }
      set
      {
        _nativeDataSourceName = value;
      }
    }

    public string NativeDataSourceTableName
    {
      get
      {
        return _nativeDataSourceTableName;
      }
      set
      {
        _nativeDataSourceTableName = value;
      }
    }

    public bool UseOptimisticConcurrency
    {
      get { return _useOptimisticConcurrency; }
      set { _useOptimisticConcurrency = value; }
    }
    #region CardRecordDBState
    /// <summary>
    /// Open is allowed from Closed or Broken, while Close, NewQueryContext and the query methods
    /// require Opened.
    /// </summary>
    public enum CardRecordDBState
    {
      Closed,
      Opening,
      Opened,
      Broken
    }
    #endregion

    #region Variables
    private CardRecordDBState m_state = CardRecordDBState.Closed;
    #endregion

    #region Constructor
    /// <summary>
    /// Builds fresh linking information from the definition alone, which IsLinkable and
    /// InitializeProviders later read.
    /// </summary>
    public CardDB(CardRecordDefinition chDef)
    {
      m_cardRecordDefinition = chDef;
      m_linkingInfo = new CardDBLink(m_cardRecordDefinition);
    }

    public CardDB(CardRecordDefinition chDef, CardDBLink linkingInfo)
    {
      m_cardRecordDefinition = chDef;
      m_linkingInfo = linkingInfo;
      // The linking information must belong to the same definition. The assert flags a mismatch in
      // debug builds, and the check below throws ArgumentException in every build.
      Debug.Assert(m_linkingInfo.CardRecordDefinition == chDef);
      if (m_linkingInfo.CardRecordDefinition != chDef)
        throw new ArgumentException("Invalid linking information", "linkingInfo");
    }
    #endregion

    #region Operations
    public void Open()
    {
      // Opening and Opened are rejected so providers are not bound a second time over the existing
      // list.
      if (m_state != CardRecordDBState.Closed && m_state != CardRecordDBState.Broken)
        throw new InvalidOperationException("Database already opened or opening.");
      if (IsLinkable())
      {
        // Opening satisfies the assert in InitializeProviders. Opened must be set before
        // NewQueryContext, which throws in any other state.
        m_state = CardRecordDBState.Opening;
        try
        {
          InitializeProviders();
          m_state = CardRecordDBState.Opened;
          // A fresh context from the key provider gives the total count, and both counts start
          // equal. Saving its filter lets a first QueryDB with the same filter skip the recount.
          QueryContext context = NewQueryContext();
          TotalRecordCount = m_keyProvider.GetRecordCount(context);
          CurrentRecordCount = TotalRecordCount;
          _lastFilterString = context.FilterBy;
          _lastFilterItems = context.FilterItems;
        }
        catch
        {
          throw;
        }
      }
      else
        throw new InvalidOperationException("There is not enough information to link this CardRecordDefinition.");
    }

    public void Close()
    {
      if (m_state != CardRecordDBState.Opened)
        throw new InvalidOperationException("This CardRecord database is not opened");
      try
      {
        // Every provider is unbound and the list emptied. m_keyProvider keeps its reference, but
        // CheckIfBound and NewQueryContext still reject calls because the state is no longer
        // Opened.
        foreach (IBaseProvider provider in m_provContexts)
          provider.Unbind();
        m_provContexts.Clear();
        m_state = CardRecordDBState.Closed;
      }
      catch
      {
        throw;
      }
    }

    public CardRecordDBState State
    {
      get
      {
        return m_state;
      }
    }

    /// <summary>
    /// Check the linking information and determine whether this CardRecordDefinition
    /// can be linked via the current LinkingInfo.
    /// </summary>
    public bool IsLinkable()
    {
      // A definition without a key field is never linkable.
      IDataFieldDefinition keyFieldDef = CardRecordDefinition.KeyField;
      if (keyFieldDef != null)
      {
        //
        // Make sure that a path exists in fieldlinkings
        // and contains at least 2 elements. like:
        //      card holder.objectid
        //      card holder.userid
        //
        DataLinkInfo[] linkInfoList = LinkingInfo.GetFieldLinkings(keyFieldDef.Caption.Replace(" ", "_"));
        // The lookup name is the key caption with spaces turned into underscores, for example Card
        // Holder ID becomes Card_Holder_ID.
        bool returnVal = false;
        int i = 0;
        // The loop stops at the first qualifying linking; an empty array leaves the result false.
        while (returnVal == false && i < linkInfoList.Length)
        {
          DataLinkInfo curInfo = linkInfoList[i];
          if (curInfo.LinkPath != null && curInfo.LinkPath.Length > 1)
            returnVal = true;
          else
            i++;
        }
        return returnVal;
      }
      else
        return false;
    }

    /// <summary>
    /// Check the linking information and determine whether this CardRecordDefinition
    /// can be Queried via the current LinkingInfo.
    /// </summary>
    public bool SupportsQuerying()
    {
      throw new Exception("The method or operation is not implemented.");
    }

    public bool SupportsBrowsing()
    {
      throw new Exception("The method or operation is not implemented.");
    }

    #endregion

    #region Properties
    public ICardRecordDefinition CardRecordDefinition
    {
      get
      {
        return m_cardRecordDefinition;
      }
    }

    public CardDBLink LinkingInfo
    {
      get
      {
        return m_linkingInfo;
      }
    }
    #endregion

    #region NewQueryContext
    /// <summary>
    /// return the new query context of the key provider
    /// </summary>
    public QueryContext NewQueryContext()
    {
      // Each call asks the key provider for a new context, so filters set on one context do not
      // carry into the next.
      if (m_state != CardRecordDBState.Opened || m_keyProvider == null)
        throw new InvalidOperationException("Cardholder DB is not connected or key provider is not bound");
      return m_keyProvider.BuildQueryContext();
    }
    #endregion

    #region QueryDB
    /// <summary>
    /// Get the number of records satisfying the given context
    /// </summary>
    public long GetCardRecordCount(QueryContext context)
    {
      CheckIfBound();
      try
      {
				// The provider's count is clamped to MaxQueryRecords; with the default 500, a
				// count of 800 is reported as 500.
				long count = m_keyProvider.GetRecordCount(context);
				if(count > this.MaxQueryRecords)
					return this.MaxQueryRecords;
				return count;
      }
      catch
      {
        throw;
      }
    }

    /// <summary>
    /// This function queries the DB for the records satisfying the given context
    /// </summary>
    public CardRecordSet QueryDB(long startIdx, long pageSize, QueryContext context, bool performPhotoExistsQuery)
    {
      CheckIfBound();
      try
      {
        // Each call builds a new record set whose data set layout comes from the linking
        // information.
        CardRecordSet cardRecordSet = new CardRecordSet(m_cardRecordDefinition);
        cardRecordSet.CreateDataSet(m_linkingInfo);
        // The key provider first writes the keys of the requested page, and the loop below then
        // adds each provider's columns for those rows.
        m_keyProvider.GetKeys(cardRecordSet.CardDataSet, startIdx, pageSize, context);
        int index = 0;
        foreach (IBaseProvider provider in m_provContexts)
        {
          provider.SetFolderCardRecordSet(cardRecordSet);
          provider.KeyProviderKeyName = m_keyProvider.KeyProviderKeyName;
          // Index 0 is the key provider placed first by InitializeProviders, so only it receives
          // the context. The others fill the rows already present, with a null context.
          if (index == 0)
          {
            provider.IsKeyProvider = true;
            provider.FillData(cardRecordSet.CardDataSet, startIdx, pageSize, context, true, performPhotoExistsQuery);
          }
          else
          {
            provider.IsKeyProvider = false;
            provider.FillData(cardRecordSet.CardDataSet, startIdx, pageSize, null, false, performPhotoExistsQuery);
          }
          index++;
        }
        // Accepting changes marks the fetched rows unchanged, so Update's GetChanges later picks
        // up only user edits.
        cardRecordSet.CardDataSet.AcceptChanges();
        // A recount happens only when the filter differs from the one last recorded, and it goes
        // through GetCardRecordCount, which caps it at MaxQueryRecords.
        if (context.FilterBy != _lastFilterString || context.FilterItems != _lastFilterItems)
        {
          CurrentRecordCount = GetCardRecordCount(context);
          _lastFilterString = context.FilterBy;
          _lastFilterItems = context.FilterItems;

        }
        // CurrentRecordCount then ends equal to the number of records actually returned, which is
        // what PagingDbBrowser.GetRecordCount reports.
        if (CurrentRecordCount != cardRecordSet.CardRecords.Count)
          CurrentRecordCount = cardRecordSet.CardRecords.Count;
        // Resetting the selection index makes the next SelectRecordAt call refill its row even
        // when the index matches the previous one.
        _lastRecordIndex = -1;
        return cardRecordSet;
      }

      catch (ProviderException ex1)
      {
            // A provider failure caused by running out of memory is rethrown as an
            // OutOfMemoryException with advice to filter, while any other provider failure
            // propagates unchanged.
            if (ex1.InnerException is OutOfMemoryException)
            {
                throw new OutOfMemoryException(
                    "The amount of memory required to load the data records for this template \nexceeds the amount of memory available on this computer.  \n\nTry using a filter to limit the number of retrieved data records."
                    , ex1.InnerException);

            }
            else
                throw;
      }
      catch (OutOfMemoryException outex)
      {
          // A direct out-of-memory failure gets the same message, and the new exception carries
          // the caught exception's InnerException as its inner exception.
          throw new OutOfMemoryException(
              "The amount of memory required to load the data records for this template \nexceeds the amount of memory available on this computer.  \n\nTry using a filter to limit the number of retrieved data records."
              ,outex.InnerException);
      }
    }

    /// <summary>
    /// Same sequence as the overload above, but it calls FillData without the photo-exists flag.
    /// </summary>
    public CardRecordSet QueryDB(long startIdx, long pageSize, QueryContext context)
    {
      CheckIfBound();
      try
      {
        CardRecordSet cardRecordSet = new CardRecordSet(m_cardRecordDefinition);
        cardRecordSet.CreateDataSet(m_linkingInfo);
        m_keyProvider.GetKeys(cardRecordSet.CardDataSet, startIdx, pageSize, context);
        int index = 0;
        foreach (IBaseProvider provider in m_provContexts)
        {
          provider.SetFolderCardRecordSet(cardRecordSet);
          provider.KeyProviderKeyName = m_keyProvider.KeyProviderKeyName;
          if (index == 0)
          {
            provider.IsKeyProvider = true;
            provider.FillData(cardRecordSet.CardDataSet, startIdx, pageSize, context, true);
          }
          else
          {
            provider.IsKeyProvider = false;
            provider.FillData(cardRecordSet.CardDataSet, startIdx, pageSize, null, false);
          }
          index++;
        }
        cardRecordSet.CardDataSet.AcceptChanges();
        if (context.FilterBy != _lastFilterString || context.FilterItems != _lastFilterItems)
        {
          CurrentRecordCount = GetCardRecordCount(context);
          _lastFilterString = context.FilterBy;
          _lastFilterItems = context.FilterItems;
        }
        if (CurrentRecordCount != cardRecordSet.CardRecords.Count)
          CurrentRecordCount = cardRecordSet.CardRecords.Count;
        _lastRecordIndex = -1;
        return cardRecordSet;
      }
      catch (ProviderException ex1)
      {
            if (ex1.InnerException is OutOfMemoryException)
            {
                throw new OutOfMemoryException(
                    "The amount of memory required to load the data records for this template \nexceeds the amount of memory available on this computer.  \n\nTry using a filter to limit the number of retrieved data records."
                    , ex1.InnerException);

            }
            else
                throw;
      }
      catch (OutOfMemoryException outex)
      {
          throw new OutOfMemoryException(
              "The amount of memory required to load the data records for this template \nexceeds the amount of memory available on this computer.  \n\nTry using a filter to limit the number of retrieved data records."
              , outex.InnerException);
      }
    }

    public void SelectRecordAt(CardRecordSet cardRecordSet, long recordIndex)
    {
      // A repeated selection of the same index does nothing. Otherwise every provider, none marked
      // as key provider, refills one row, given the index negated as the start position and a page
      // size of 1.
      if (recordIndex != _lastRecordIndex)
      {
        int index = 0;
        foreach (IBaseProvider provider in m_provContexts)
        {
          provider.KeyProviderKeyName = m_keyProvider.KeyProviderKeyName;
          Console.WriteLine(String.Format("CardDB.SelectRecordAt() for index: {0}", recordIndex));
          provider.IsKeyProvider = false;
          provider.FillData(cardRecordSet.CardDataSet, -recordIndex, 1, null, false);
          index++;
        }
        // Accepting changes here keeps the refilled values from appearing as edits to Update.
        cardRecordSet.CardDataSet.AcceptChanges();
      }
      _lastRecordIndex = recordIndex;
    }
    #endregion

    #region Update
    public void Update(CardRecordSet cardRecordSet)
    {
      try
      {
        DataRow[] keyChanges = new DataRow[2];

        // GetChanges returns a separate copy holding only the changed rows, or null when nothing
        // changed. With null, no provider is called and only the selection index is reset.
        DataSet dataSet = cardRecordSet.CardDataSet.GetChanges();

        if (dataSet != null)
        {
          int rowCount = dataSet.Tables[0].Rows.Count;
          if (rowCount > 0)
            keyChanges[0] = dataSet.Tables[0].Rows[0];

          // The key provider writes first with the key flag. Every other provider then writes with
          // modifies and inserts switched on, and deletes keep the setting from
          // InitializeProviders.
          m_keyProvider.IsKeyProvider = true;
          m_keyProvider.Update(cardRecordSet.CardDataSet, true);

          foreach (IBaseProvider provider in m_provContexts)
            if (provider != m_keyProvider)
            {
              provider.IsKeyProvider = false;
              provider.AllowModifies = provider.AllowInserts = true;
              provider.Update(cardRecordSet.CardDataSet, false);
            }

          DataRow[] changes = new DataRow[cardRecordSet.CardDataSet.Tables[0].Rows.Count];
          cardRecordSet.CardDataSet.Tables[0].Rows.CopyTo(changes, 0);
          // AcceptChanges clears the pending state in the caller's record set, while the copy from
          // GetChanges keeps its row states for the scan below.
          cardRecordSet.CardDataSet.AcceptChanges();

          // Once a filter has been recorded, the filtered count is recomputed from the saved
          // filter and capped by MaxQueryRecords.
          if (_lastFilterItems != null)
          {
            QueryContext context = NewQueryContext();
            context.FilterBy = _lastFilterString;
            context.FilterItems.AddRange(_lastFilterItems);
            CurrentRecordCount = GetCardRecordCount(context);
          }
          // Any added or deleted row in the change copy means the unfiltered total may have
          // changed, so it is recounted once and the scan stops.
          foreach (DataRow row in dataSet.Tables[0].Rows)
          {
            if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Deleted)
            {
              QueryContext context = NewQueryContext();
              TotalRecordCount = m_keyProvider.GetRecordCount(context);
              break;
            }
          }
        }
        _lastRecordIndex = -1;
      }
      catch (Exception ex)
      {
        // The message is written to the console before the exception is rethrown to the caller.
        Console.WriteLine(ex.Message);
        throw ex;
      }
    }
    #endregion

    #region GetDBBrowser
    /// <summary>
    /// Recounts the unfiltered total with a fresh context, and unlike GetCardRecordCount this value
    /// is not capped. NewQueryContext makes it throw unless the database is Opened.
    /// </summary>
    public void UpdateTotalRecordCount()
    {
      QueryContext context = NewQueryContext();
      TotalRecordCount = m_keyProvider.GetRecordCount(context);
    }

    public ICardDBBrowser GetDBBrowser(QueryContext context)
    {
      throw new Exception("The method or operation is not implemented.");
    }
    #endregion

    #region IDisposable Members
    private bool m_disposed = false;
    public void Dispose() {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    protected virtual void Dispose(bool disposing) {
      // m_disposed is set even when disposing is false, so any later call does nothing.
      if (!m_disposed) {
        if (disposing) {

          // Close throws unless the state is Opened, so it is called only in that state.
          if (m_state == CardRecordDBState.Opened) {
            Close();
          }
        }
      }
      m_disposed = true;
    }
    #endregion

    /// <summary>
    /// Sets up the provider links based on the scheme definition.
    /// </summary>
    private void InitializeProviders()
    {
      Debug.Assert(m_state == CardRecordDBState.Opening);

      // Only the first linking for the key name is used, and the first element of its path names
      // the key provider.
      DataLinkInfo[] links = LinkingInfo.GetFieldLinkings(CardRecordDefinition.KeyField.Caption.Replace(" ", "_"));
      DataLinkInfo linkInfo = links[0];

      // Clearing first means a reopen after Close or Broken starts from an empty provider list.
      m_provContexts.Clear();

      ProviderManager provMan = ProviderManager.Instance;

      // Each provider link is created, configured according to its provider name and then bound,
      // with every setting applied before Bind is called.
      foreach (ProviderLinkInfo info in m_linkingInfo.ProviderLinks)
      {
        IBaseProvider provider = provMan.CreateProvider(info.ProviderInfo);

                //Set LDAP specific parameters
                if (info.ProviderName == "Link to LDAP Provider")
                {
                    SetLdapProviderParms(provider, info.ProviderConnString);
                }

                // Set AD specifid parameters
                if (info.ProviderName == "Link to ActiveDirectory Provider")
                {
                    SetActiveDirectoryProviderParms(provider, info.ProviderConnString);
                }

                provider.ProviderConfig.Schema = info.Schema;

        if (info.ProviderName == "Link to Folder Provider")
        {
          provider.SetFolderProviderParms(info.ProviderConnString);
        }

        // Only these four provider names receive the database's optimistic-concurrency setting.
        if (info.ProviderName == "Link to AsureID MS SQL Provider" || info.ProviderName == "Link to Oracle Provider" || info.ProviderName == "Link to AsureID MySQL Data Provider" || info.ProviderName == "Link to AsureID GEPP Provider")
        {
          provider.UseOptimisticConcurrency = _useOptimisticConcurrency;
        }

        provider.Tables = info.Tables;
        provider.Bind(info.ProviderConnString, info.ProviderConfig, info.TableSchema);

        // A provider whose first node link starts with the definition's name may modify, insert
        // and delete. Others keep their defaults until Update enables modifies and inserts.
        if (info.NodeLinks[0].DataItemPath[0].Equals(CardRecordDefinition.Name))
        {
          provider.AllowModifies = true;
          provider.AllowInserts = true;
          provider.AllowDeletes = true;
        }

        // The provider named by the key path goes to the front and the rest keep link order after
        // it. For links A, B and C with B named by the path, the list becomes B, A, C.
        if (linkInfo.LinkPath[0] == info.ProviderName)
        {
          Debug.Assert(provider != null);
          if (provider == null)
            throw new InvalidOperationException("The key provider does not support key binding");
          else
          {
            m_keyProvider = provider;
            m_provContexts.Insert(0, provider);
          }
        }
        else
          m_provContexts.Add(provider);
      }
      // Whatever sits at index 0 becomes the key provider, so if no name matched, the first link's
      // provider is used. An empty ProviderLinks list throws ArgumentOutOfRangeException here.
      m_keyProvider = m_provContexts[0];
    }

    /// <summary>
    /// Guard for the query methods: the database must be Opened and have a key provider assigned.
    /// </summary>
    private void CheckIfBound()
    {
      if (m_state != CardRecordDBState.Opened)
        throw new InvalidOperationException("CardRecord Database not opened");
      if (m_keyProvider == null)
        throw new InvalidOperationException("No key provider available");
    }
    /// <summary>
    /// Sets LDAP provider specific parameters
    /// </summary>
    private void SetLdapProviderParms(IBaseProvider provider, string connectionString)
    {
      string searchRoot = string.Empty;
      string authType = string.Empty;
      string username = string.Empty;
      string password = string.Empty;
      string objCls = string.Empty;
      string primKey = string.Empty;

      // Pairs are split on semicolons with no trimming. A space after a semicolon stops its key
      // from matching, a value cannot contain a semicolon, a repeated key keeps its last value,
      // and an absent key stays empty.
      string[] connStrPairs = connectionString.Split(';');
      foreach (string pair in connStrPairs)
      {
        // A quoted SearchRoot drops the 12-character prefix and the final quote: SearchRoot="x"
        // has length 14, giving Substring(12, 1), which is x.
        if (pair.StartsWith("SearchRoot=\""))
          searchRoot = pair.Substring(12, pair.Length - 13);
        if (pair.StartsWith("AuthenticationType="))
          authType = pair.Substring(19);
        // User ID accepts a quoted value, stripped of both quotes, or a bare one. These first keys
        // match case-sensitively.
        if (pair.StartsWith("User ID="))
        {
          if (pair.StartsWith("User ID=\""))
            username = pair.Substring(9, pair.Length - 10);
          else
            username = pair.Substring(8);
        }
        if (pair.StartsWith("Password="))
          password = pair.Substring(9);

        // process schema parms
        if (pair.ToUpper().StartsWith("OBJECTCLASS="))
        {
          objCls = pair.Remove(0, "OBJECTCLASS=".Length);

        }
        if (pair.ToUpper().StartsWith("PRIMARYKEY="))
        {
          primKey = pair.Remove(0, "PRIMARYKEY=".Length);
        }
      }

      // MaxQueryRecords goes along as the provider's record limit.
      provider.SetLdapProviderParms(searchRoot, username, password, authType, _maxQueryRecords, objCls, primKey);
    }
    /// <summary>
    /// Sets AD provider specific parameters
    /// </summary>
    private void SetActiveDirectoryProviderParms(IBaseProvider provider, string connectionString)
    {
      string domain = string.Empty;
      string site = string.Empty;
      string searchroot = string.Empty;
      string userName = string.Empty;
      string password = string.Empty;
      string authType = string.Empty;
      string objCls = string.Empty;
      string primKey = string.Empty;

      string[] connStrPairs = connectionString.Split(';');
      foreach (string pair in connStrPairs)
      {
        if (pair.StartsWith("SearchRoot=\""))
          searchroot = pair.Substring(12, pair.Length - 13);
        if (pair.StartsWith("AuthenticationType="))
          authType = pair.Substring(19);
        if (pair.StartsWith("User ID="))
        {
          if (pair.StartsWith("User ID=\""))
            userName = pair.Substring(9, pair.Length - 10);
          else
            userName = pair.Substring(8);
        }
        if (pair.StartsWith("Password="))
          password = pair.Substring(9);

        // process schema parms
        if (pair.ToUpper().StartsWith("OBJECTCLASS="))
        {
          objCls = pair.Remove(0, "OBJECTCLASS=".Length);

        }
        if (pair.ToUpper().StartsWith("PRIMARYKEY="))
        {
          primKey = pair.Remove(0, "PRIMARYKEY=".Length);
        }
        if (pair.ToUpper().StartsWith("DOMAIN="))
        {
          domain = pair.Remove(0, "DOMAIN=".Length);
        }
        if (pair.ToUpper().StartsWith("SITE="))
        {
          site = pair.Remove(0, "SITE=".Length);
        }
      }

      provider.SetActiveDirectoryProviderParms(domain, site, searchroot, userName, password, authType, _maxQueryRecords, objCls, primKey);
    }
  }
}
