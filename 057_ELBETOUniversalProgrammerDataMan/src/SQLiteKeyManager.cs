/*
 * Implements IKeyManager over SQLite. Known-key calls go through the filter-and-parameter helpers
 * of SQLiteKnownKey, and custom keys and key sets go through SQLiteCustomKey and SQLiteKeySetItem.
 * A few reads open their own connection directly. The Retrieve methods turn stored rows into Key
 * and KeySetItem objects and keep the last result in a field. GetConfiguration combines fresh
 * known-key, key-set and custom-key lists in an EncoderKeyReference. Every query opens and closes
 * its own connection, so the three cached lists are the only state shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DataManager
{
  /// <summary>
  /// Keys of the SQLite store: known keys (KnownKey table, per engine), custom keys (CustomKey) and
  /// key sets (KeySet). Custom keys and key sets carry no engine ID in this store, so the engine
  /// arguments do not filter them. Key lists are cached until ClearCachedKeys.
  /// </summary>
  public class SQLiteKeyManager : IKeyManager
  {
    /// <summary>
    /// Each cache holds one list whichever engine ID loaded it, so a cached call for a second
    /// engine returns the first engine's keys until a non-cached call or ClearCachedKeys replaces
    /// the list.
    /// </summary>
    private IList<Key> _cachedKnownKeys;
    private IList<Key> _cachedCustomKeys;
    private IList<KeySetItem> _cachedKeySetItems;

    /// <summary>
    /// Nulling the fields makes the next cached call of each Retrieve method reload from the
    /// database.
    /// </summary>
    public void ClearCachedKeys()
    {
      _cachedKnownKeys = null;
      _cachedCustomKeys = null;
      _cachedKeySetItems = null;
    }

    #region Known keys

    public IKnownKey CreateKnownKey()
    {
      return new SQLiteKnownKey();
    }

    public IList<IKnownKey> ListAllKnownKeys(string engineID)
    {
      // The configuration parameter is bound to null; this filter uses only @engine.
      return SQLiteKnownKey.List("EngineID = @engine", engineID, null);
    }

    public IList<Key> RetrieveAllKnownKeys(string engineID)
    {
      return RetrieveAllKnownKeys(engineID, false);
    }

    public IList<Key> RetrieveAllKnownKeys(string engineID, bool useCachedValues)
    {
      // A non-cached call still refreshes the field, so it also changes what later cached calls
      // return.
      if (!useCachedValues || _cachedKnownKeys == null)
      {
        List<Key> keys = new List<Key>();
        foreach (IKnownKey knownKey in ListAllKnownKeys(engineID))
        {
          keys.Add(new Key(knownKey));
        }
        _cachedKnownKeys = keys;
      }
      return _cachedKnownKeys;
    }

    public IList<IKnownKey> GetUnloadedElbetoKeysForEngineID(string engineID)
    {
      // IsLoadedOnEncoder is stored as a boolean, so 0 selects keys not yet marked as loaded.
      return SQLiteKnownKey.List("EngineID = @engine AND IsLoadedOnEncoder = 0", engineID, null);
    }

    public int GetKnownKeyCount(string engineID)
    {
      // Counting loads every row of the engine into objects; there is no COUNT query.
      return ListAllKnownKeys(engineID).Count;
    }

    public void DeleteAllKnownKeys(string engineID)
    {
      SQLiteKnownKey.Execute("DELETE FROM KnownKey WHERE EngineID = @engine", engineID, null);
    }

    public IKnownKey FindOid(string EngineID, string Configuration, KeyIdentifier KeyID)
    {
      return FindOid(EngineID, Configuration, KeyID.ToString(), true);
    }

    public IKnownKey FindOid(string EngineID, string Configuration, KeyIdentifier KeyID, bool SearchKeySet)
    {
      return FindOid(EngineID, Configuration, KeyID.ToString(), SearchKeySet);
    }

    public IKnownKey FindOid(string EngineID, string Configuration, string KeyID)
    {
      return FindOid(EngineID, Configuration, KeyID, true);
    }

    /// <summary>
    /// A known key of the configuration first; else, when asked, the key set item of that name.
    /// </summary>
    public IKnownKey FindOid(string EngineID, string Configuration, string KeyID, bool SearchKeySet)
    {
      // There is no ORDER BY, so when several rows match, the first row SQLite returns wins.
      IList<IKnownKey> found = SQLiteKnownKey.List("EngineID = @engine AND Configuration = @config AND KeyID = @keyid", EngineID, Configuration, KeyID);
      if (found.Count > 0)
      {
        return found[0];
      }

      if (SearchKeySet)
      {
        // Only the configuration and key ID are passed; the key set lookup takes no engine ID.
        SQLiteKeySetItem item = SQLiteKeySetItem.FindOid(Configuration, KeyID);
        // An item whose IsNew is false counts as found.
        if (!item.IsNew)
        {
          // The returned known key is built in memory and not saved: its IsNew stays true, and it
          // has no value, type or display name.
          return new SQLiteKnownKey { EngineID = EngineID, OID = item.KeyOID, Configuration = Configuration, KeyID = KeyID };
        }
      }
      return null;
    }

    public List<string> FindOidsAcrossAllKeySets(string EngineID, string KeyID)
    {
      List<string> oids = new List<string>();
      // Configuration is passed as null and only @engine and @keyid are used, so every
      // configuration of the engine is searched.
      foreach (IKnownKey knownKey in SQLiteKnownKey.List("EngineID = @engine AND KeyID = @keyid", EngineID, null, KeyID))
      {
        oids.Add(knownKey.OID);
      }
      // Key set OIDs are appended after the known-key OIDs without removing duplicates, so an OID
      // stored in both places appears twice.
      foreach (SQLiteKeySetItem item in SQLiteKeySetItem.GetConfiguration(KeyID))
      {
        oids.Add(item.KeyOID);
      }
      return oids;
    }

    #endregion

    #region Custom keys

    public ICustomKey CreateCustomKey()
    {
      return new SQLiteCustomKey();
    }

    public IList<ICustomKey> GetCustomKeys()
    {
      List<ICustomKey> keys = new List<ICustomKey>();
      // Only labels are read, and each SQLiteCustomKey is built from its label alone.
      using (SQLiteConnection connection = new SQLiteConnection(SQLiteDbConfiguration.ConnString))
      using (SQLiteCommand cmd = new SQLiteCommand("SELECT Label FROM CustomKey", connection))
      {
        connection.Open();
        using (SQLiteDataReader rdr = cmd.ExecuteReader())
        {
          while (rdr.Read())
          {
            keys.Add(new SQLiteCustomKey((string)rdr["Label"]));
          }
        }
      }
      return keys;
    }

    public IList<ICustomKey> GetCustomKeys(string engineID)
    {
      IList<ICustomKey> keys = GetCustomKeys();
      foreach (ICustomKey key in keys)
      {
        // The engine ID is set on the returned objects only; nothing is written back.
        key.EngineID = engineID;
      }
      return keys;
    }

    public int GetCustomKeyCount(string engineID)
    {
      // The engine ID is not used; the count covers every custom key.
      return GetCustomKeys().Count;
    }

    public void DeleteAllCustomKeys(string engineID)
    {
      // Each key is removed through its own Delete call, one key at a time.
      foreach (ICustomKey key in GetCustomKeys())
      {
        key.Delete();
      }
    }

    public IList<Key> RetrieveAllCustomerKeys(string engineID)
    {
      return RetrieveAllCustomerKeys(engineID, false);
    }

    public IList<Key> RetrieveAllCustomerKeys(string engineID, bool useCachedValues)
    {
      if (!useCachedValues || _cachedCustomKeys == null)
      {
        // Unlike the known-key path, this list is built by Key.RetrieveAllCustomerKeys, with this
        // manager passed in.
        _cachedCustomKeys = Key.RetrieveAllCustomerKeys(engineID, this, "", false);
      }
      return _cachedCustomKeys;
    }

    public IList<Key> GetCustomKeys(string engineID, int KeyLength)
    {
      List<Key> keys = new List<Key>();
      // SQLiteCustomKey.List applies the length filter; the engine ID only stamps the returned
      // keys.
      foreach (SQLiteCustomKey customKey in SQLiteCustomKey.List(KeyLength))
      {
        keys.Add(new Key { OID = customKey.OID, KeyLabel = customKey.Label, KeyLength = customKey.KeyLength, EngineID = engineID });
      }
      return keys;
    }

    public ICustomKey GetCustomKeyByLabel(string engineID, string defaultKeyName)
    {
      SQLiteCustomKey key = new SQLiteCustomKey(defaultKeyName);
      // A key that stays new after the constructor is taken as not stored and returned as null;
      // engineID is not used.
      return key.IsNew ? null : key;
    }

    #endregion

    #region Key sets

    public IKeySetItem CreateKeySetItem(string engineID, string keySetName, string keyType)
    {
      // The item is only built here, not stored.
      return new SQLiteKeySetItem { EngineID = engineID, KeySetName = keySetName, KeyTypeValue = keyType };
    }

    public IList<IKeySetItem> ListAllKeySetItems(string engineID)
    {
      List<IKeySetItem> items = new List<IKeySetItem>();
      // Runs one query per key set name, plus the query that lists the names.
      foreach (string name in ListKeySetNames(engineID))
      {
        items.AddRange(ListKeySetItems(engineID, name));
      }
      return items;
    }

    public void DeleteAllKeySetItems(string engineID)
    {
      SQLiteKeySetItem.DeleteAll();
    }

    public IList<IKeySetItem> ListKeySetItems(string engineID, string keySetName)
    {
      List<IKeySetItem> items = SQLiteKeySetItem.List(keySetName);
      foreach (IKeySetItem item in items)
      {
        item.EngineID = engineID;
      }
      return items;
    }

    public IList<KeySetItem> RetrieveAllKeySetItems(string engineID)
    {
      return RetrieveAllKeySetItems(engineID, false);
    }

    public IList<KeySetItem> RetrieveAllKeySetItems(string engineID, bool useCachedValues)
    {
      if (!useCachedValues || _cachedKeySetItems == null)
      {
        List<KeySetItem> items = new List<KeySetItem>();
        foreach (IKeySetItem item in ListAllKeySetItems(engineID))
        {
          // The engine ID is set again on the KeySetItem copy.
          items.Add(new KeySetItem(item) { EngineID = engineID });
        }
        _cachedKeySetItems = items;
      }
      return _cachedKeySetItems;
    }

    public IList<string> ListKeySetNames(string engineID)
    {
      return ListKeySetNamesForAllEngineIDs();
    }

    public IList<string> ListKeySetNamesForAllEngineIDs()
    {
      List<string> names = new List<string>();
      using (SQLiteConnection connection = new SQLiteConnection(SQLiteDbConfiguration.ConnString))
      using (SQLiteCommand cmd = new SQLiteCommand("SELECT DISTINCT KeySetName FROM KeySet ORDER BY KeySetName", connection))
      {
        connection.Open();
        using (SQLiteDataReader rdr = cmd.ExecuteReader())
        {
          while (rdr.Read())
          {
            names.Add((string)rdr["KeySetName"]);
          }
        }
      }
      return names;
    }

    public void DeleteKeySet(string engineID, string keySetName)
    {
      // The SQLiteKnownKey helper is used only to bind parameters: the key set name goes into
      // @config, and the engine parameter is null and unused.
      SQLiteKnownKey.Execute("DELETE FROM KeySet WHERE KeySetName = @config", null, keySetName);
    }

    public List<string> GetConfiguration(string EngineID, string KeyID)
    {
      return GetConfiguration(EngineID, KeyID, true, 0);
    }

    /// <summary>
    /// Configurations of the known keys with this key ID, then (when asked) the key sets that
    /// hold it; with a length, only key sets whose custom key has that length.
    /// </summary>
    public List<string> GetConfiguration(string EngineID, string KeyID, bool SearchKeySet, int KeyLength)
    {
      // All three Retrieve calls are non-cached, so every call reloads all the lists and
      // overwrites the caches.
      return new EncoderKeyReference(null, RetrieveAllKnownKeys(EngineID), RetrieveAllKeySetItems(EngineID), RetrieveAllCustomerKeys(EngineID)).GetConfiguration(KeyID, SearchKeySet, KeyLength);
    }

    #endregion
  }
}
