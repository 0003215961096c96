/*
 * Serves iClass SE key data by passing calls through to the DA tables for known keys, custom keys
 * and key sets. Three fields cache converted lists of Key and KeySetItem wrappers for the Retrieve
 * methods. A call with useCachedValues false always reloads and replaces its cache, and
 * ClearCachedKeys drops all three. FindOid and GetConfiguration search known keys first and then
 * key set items, so one key identifier can resolve through either table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;
using ELBETO.UniversalProgrammer.Base;
using ELBETO.AsureID.AppData;


namespace ELBETO.AsureID.Common
{
  public class iClassSeKeyManager : IKeyManager
  {
    #region Fields

    /// <summary>
    /// These caches are not keyed by engine ID: a cached read returns whatever list was loaded
    /// last, whichever engine it came from.
    /// </summary>
    private IList<KeySetItem> _cachedKeySets;
    private IList<Key> _cachedCustomKeys;
    private IList<Key> _cachedKnownKeys;

    #endregion

    /// <summary>
    /// Forces the next Retrieve call of each kind to reload, even when it asks for cached values.
    /// </summary>
    public void ClearCachedKeys()
    {
      _cachedKeySets = null;
      _cachedCustomKeys = null;
      _cachedKnownKeys = null;
    }

    #region IKeyManager implementation

    public IKnownKey CreateKnownKey()
    {
      return new iClassSeKnownKeyData();
    }

    public IList<IKnownKey> ListAllKnownKeys(string engineID)
    {
      return DA.iClassSeKnownKey.GetList(engineID);
    }

    public IList<Key> RetrieveAllKnownKeys(string engineID)
    {
      return RetrieveAllKnownKeys(engineID, false);
    }

    public IList<Key> RetrieveAllKnownKeys(string engineID, bool useCachedValues)
    {
      // Reloads when caching is off or nothing is cached yet. Each known key is wrapped in a new
      // Key, so an empty table gives an empty, non-null cached list.
      if (!useCachedValues || _cachedKnownKeys == null)
      {
        IList<IKnownKey> list = DA.iClassSeKnownKey.GetList(engineID);

        _cachedKnownKeys = new List<Key>(list.Count);

        foreach (IKnownKey knownKey in list)
        {
          _cachedKnownKeys.Add(new Key(knownKey));
        }
      }

      return _cachedKnownKeys;
    }

    public IList<IKnownKey> GetUnloadedElbetoKeysForEngineID(string engineID)
    {
      return DA.iClassSeKnownKey.GetUnloadedKeysForEngineID(engineID);
    }

    public int GetKnownKeyCount(string engineID)
    {
      // Counts by loading the whole list.
      return DA.iClassSeKnownKey.GetList(engineID).Count;
    }

    public void DeleteAllKnownKeys(string engineID)
    {
      // Deletes one row at a time, casting each entry to iClassSeKnownKeyData for DA's Delete.
      foreach (IKnownKey knownKey in ListAllKnownKeys(engineID))
      {
        DA.iClassSeKnownKey.Delete(knownKey as iClassSeKnownKeyData);
      }
    }

    #endregion

    #region KnownKeys
    /// <summary>
    /// The overloads without SearchKeySet search key sets too; a KeyIdentifier is turned into its
    /// string form before lookup.
    /// </summary>
    public IKnownKey FindOid(string engineID, string Configuration, KeyIdentifier KeyID)
    {
      return FindOid(engineID, Configuration, KeyID, true);
    }

    public IKnownKey FindOid(string engineID, string Configuration, string KeyID)
    {
      return FindOid(engineID, Configuration, KeyID, true);
    }

    public IKnownKey FindOid(string engineID, string Configuration, KeyIdentifier KeyID, bool SearchKeySet)
    {
      return FindOid(engineID, Configuration, KeyID.ToString(), SearchKeySet);
    }

    public IKnownKey FindOid(string engineID, string Configuration, string KeyID, bool SearchKeySet)
    {
      // Known keys win: a match on engine, configuration and key ID is returned at once.
      IKnownKey found = DA.iClassSeKnownKey.Get(engineID, Configuration, KeyID);

      if (found != null)
      {
        return found;
      }

      if (SearchKeySet)
      {
        // Fallback: the same three values are looked up among key set items. A match yields a
        // newly built known key carrying the item's KeyOID and IsNew false, not a stored known key
        // row.
        IKeySetItem keySet = DA.iClassSeKeySetItem.Get(engineID, Configuration, KeyID);
        if (keySet != null)
        {
          ICustomKey cKey = DA.iClassSeCustomKey.Get(engineID, keySet.KeyOID);
          return new iClassSeKnownKeyData
          {
            OID = keySet.KeyOID,
            Configuration = Configuration,
            IsNew = false
          };
        }
      }

      // Null when neither table matches, or when key sets are not searched and no known key
      // matched.
      return null;
    }

    /// <summary>
    /// Helper function to find all Known Key Oids
    /// </summary>
    /// <param name="keyID"></param>
    /// <returns></returns>
    public List<string> FindOidsAcrossAllKeySets(string engineID, string keyID)
    {
      // Gathers the OID of every known key with this key ID for the engine, across all
      // configurations; the list is empty when none match.
      List<string> found = new List<string>();
      var knownKeysFound = DA.iClassSeKnownKey.Get(engineID, keyID);
      foreach (var knownKey in knownKeysFound)
      {
        found.Add(knownKey.OID);
      }

      return found;
    }
    #endregion // Known keys Section

    #region Custom Keys

    public ICustomKey CreateCustomKey()
    {
      return new iClassSeCustomKeyData();
    }

    public IList<ICustomKey> GetCustomKeys()
    {
      return DA.iClassSeCustomKey.GetList();
    }

    public IList<ICustomKey> GetCustomKeys(string engineID)
    {
      return DA.iClassSeCustomKey.GetList(engineID);
    }

    public IList<Key> GetCustomKeys(string engineID, int KeyLength)
    {
      IList<Key> ret = new List<Key>();
      // Only OID, label and length are copied into new Key objects.
      foreach (ICustomKey key in DA.iClassSeCustomKey.GetList(engineID, KeyLength))
      {
        Key aKey = new Key();
        aKey.OID = key.OID;
        aKey.KeyLabel = key.Label;
        aKey.KeyLength = key.KeyLength;

        ret.Add(aKey);
      }

      return ret;
    }

    public int GetCustomKeyCount(string engineID)
    {
      return DA.iClassSeCustomKey.GetList(engineID).Count;
    }

    public void DeleteAllCustomKeys(string engineID)
    {
      foreach (ICustomKey key in DA.iClassSeCustomKey.GetList(engineID))
      {
        // Each custom key deletes itself.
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
        // The loaded list replaces the cache whenever caching is off or the cache is empty.
        _cachedCustomKeys = Key.RetrieveAllCustomerKeys(engineID, this, "", false);
      }

      return _cachedCustomKeys;
    }

    public ICustomKey GetCustomKeyByLabel(string engineID, string keyLabel)
    {
      return DA.iClassSeCustomKey.GetByName(engineID, keyLabel);
    }

    #endregion // Custom Keys

    #region KeySets

    public IKeySetItem CreateKeySetItem(string engineID, string keySetName, string keyType)
    {
      return new iClassSeKeySetItemData(engineID, keySetName, keyType);
    }

    public IList<IKeySetItem> ListAllKeySetItems(string engineID)
    {
      return DA.iClassSeKeySetItem.GetList(engineID);
    }

    public IList<IKeySetItem> ListKeySetItems(string engineID, string keySetName)
    {
      return DA.iClassSeKeySetItem.GetListByName(engineID, keySetName);
    }

    public IList<IKeySetItem> ListKeySetItems(string keySetName)
    {
      return DA.iClassSeKeySetItem.GetListByName(keySetName);
    }

    public IList<KeySetItem> RetrieveAllKeySetItems(string engineID)
    {
      return RetrieveAllKeySetItems(engineID, false);
    }

    public IList<KeySetItem> RetrieveAllKeySetItems(string engineID, bool useCachedValues)
    {
      if (!useCachedValues || _cachedKeySets == null)
      {
        // The cache is replaced by a fresh list before loading, so items from two loads are never
        // mixed.
        _cachedKeySets = new List<KeySetItem>();

        IList<IKeySetItem> list = ListAllKeySetItems(engineID);

        foreach (IKeySetItem current in list)
        {
          _cachedKeySets.Add(new KeySetItem(current));
        }
      }

      return _cachedKeySets;
    }

    public IList<string> ListKeySetNames(string engineID)
    {
      return DA.iClassSeKeySetItem.ListKeySetNames(engineID);
    }

    public IList<string> ListKeySetNamesForAllEngineIDs()
    {
      return DA.iClassSeKeySetItem.ListKeySetNamesForAllEngineIDs();
    }

    /// <summary>
    /// deletes a named keyset
    /// </summary>
    public void DeleteKeySet(string engineID, string keySetName)
    {
      // Deletes every item of the engine that carries the given KeySetName.
      foreach (IKeySetItem it in ListAllKeySetItems(engineID))
      {
        if (it.KeySetName == keySetName && it.EngineID == engineID)
        {
          (it as iClassSeKeySetItemData).Delete();
        }
      }
    }

    public void DeleteAllKeySetItems(string engineID)
    {
      foreach (IKeySetItem item in ListAllKeySetItems(engineID))
      {
        (item as iClassSeKeySetItemData).Delete();
      }
    }
    #endregion // KeySets

    #region Helper Functions

    /// <summary>
    /// Gets a list of configurations from Known Keys and KeySets.
    /// </summary>
    /// <param name="keyID"></param>
    /// <returns></returns>
    public List<string> GetConfiguration(string engineID, string keyID)
    {
      // Defaults: search key sets as well and ignore key length.
      return GetConfiguration(engineID, keyID, true, 0);
    }

    /// <param name="searchKeySet">if true, will search key sets as well as known keys</param>
    /// <param name="keyLength">if > 0, will search for key sets by length as well</param>
    public List<string> GetConfiguration(string engineID, string keyID, bool searchKeySet, int keyLength)
    {
      // The result holds known-key configuration names followed by key set names. Nothing is
      // de-duplicated, so a name can appear more than once.
      List<string> found = new List<string>();

      // search known keys
      var knownKeyconfigs = DA.iClassSeKnownKey.Get(engineID, keyID);
      foreach (var knownKeyconfig in knownKeyconfigs)
      {
        found.Add(knownKeyconfig.Configuration);
      }

      // search keysets
      if (searchKeySet)
      {
        // Key set items are fetched by key identifier alone, across engines; engineID is used only
        // for the custom key lookup in the length check.
        foreach (IKeySetItem item in DA.iClassSeKeySetItem.GetListByKeyIdentifier(keyID))
        {
          if (keyLength > 0)
          {
            ICustomKey key = DA.iClassSeCustomKey.Get(engineID, item.KeyOID);
            // Example: keyLength 16 keeps an item whose custom key exists, has IsNew false and has
            // KeyLength 16. A missing key, or one of length 8, drops the item.
            if (key != null && key.IsNew == false && key.KeyLength == keyLength)
            {
              found.Add(item.KeySetName);
            }
          }
          else // ignore key length
          {
            found.Add(item.KeySetName);
          }
        }
      }


      return found;
    }
    #endregion
  }
}
