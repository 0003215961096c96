using System.Collections.Generic;
using System.Linq;
using System.Text;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// Manages known keys, custom keys and key sets, all scoped by encoder engine ID. Keys are
    /// cached: reads can return cached values until ClearCachedKeys is called, and the
    /// useCachedValues overloads let a caller choose per call.
    /// </summary>
    public interface IKeyManager
    {
        /// <summary>
        /// Clears the local cache of keys. On next request for a key, it will be reloaded from the database.
        /// </summary>
        void ClearCachedKeys();

        /// <summary>
        /// Only creates the key object; storing it is done through IKnownKey.Save.
        /// </summary>
        IKnownKey CreateKnownKey();
        
        /// <summary>
        /// Gets a list of All Known Keys for the specified Engine.
        /// </summary>
        /// <param name="engineID">Engine for which to retrieve the known keys.</param>
        /// <returns>IList containing all the Known Keys for the specified Engine. 
        /// Returns EmptyList if no Known Keys are defined for the specified Engine.</returns>
        IList<IKnownKey> ListAllKnownKeys(string engineID);

		/// <summary>
		/// Returns Key objects rather than the IKnownKey records that ListAllKnownKeys returns.
		/// </summary>
		IList<Key> RetrieveAllKnownKeys(string engineID);
		
        /// <summary>
        /// useCachedValues chooses between the cached list and a reload.
        /// </summary>
        IList<Key> RetrieveAllKnownKeys(string engineID, bool useCachedValues);

        /// <summary>
        /// Gets a list of Keys that have not been loaded to the specified Engine.
        /// </summary>
        /// <param name="engineID">Engine for which to retrieve the unloaded keys.</param>
        /// <returns>IList containing all the Unloaded Keys for the specified Engine. 
        /// Returns EmptyList if no Unloaded Keys are defined for the specified Engine.</returns>
        IList<IKnownKey> GetUnloadedElbetoKeysForEngineID(string engineID);

        /// <summary>
        /// Retrieve the number of known keys loaded into the reader.
        /// </summary>
        /// <param name="EngineID">Encoder Engine ID</param>
        /// <returns>Number of Known keys</returns>
        int GetKnownKeyCount(string EngineID);

        /// <summary>
        /// Deletes all known keys for a specified encoder engine.  
        /// </summary>
        void DeleteAllKnownKeys(string engineID);

        /// <summary>
        /// Attempts to find the OID of an already defined key matching the parameters provided to the function.
        /// </summary>
        /// <param name="EngineID">Will filter the search to only keys understood by the incoming Engine</param>
        /// <param name="Configuration">Will constrain the search to matching configurations (as defined in the database) only.</param>
        /// <param name="KeyID">The Key identifier (or key reference value) defined for the object for the key to be created.</param>
        /// <returns> 'Macro' OID of an existing Key</returns>
        IKnownKey FindOid(string EngineID, string Configuration, KeyIdentifier KeyID);
        /// <summary>
        /// Same search as the overload above; SearchKeySet sets whether keys held in key sets are
        /// searched too.
        /// </summary>
        IKnownKey FindOid(string EngineID, string Configuration, KeyIdentifier KeyID, bool SearchKeySet);

        /// <summary>
        /// Attempts to find the OID of an already defined key matching the parameters provided to the function.
        /// </summary>
        /// <param name="EngineID">Will filter the search to only keys understood by the incoming Engine</param>
        /// <param name="Configuration">Will constrain the search to matching configurations (as defined in the database) only.</param>
        /// <param name="KeyID">The Key identifier (as defined in the SCPam) for the object for the key to be created.</param>
        /// <returns>'Macro' OID of an existing Key</returns>
        IKnownKey FindOid(string EngineID, string Configuration, string KeyID);
        /// <summary>
        /// Here KeyID is the string form defined in the SCPam, not a KeyIdentifier.
        /// </summary>
        IKnownKey FindOid(string EngineID, string Configuration, string KeyID, bool SearchKeySet);

        /// <summary>
        /// Returns every matching OID across all key sets, rather than a single IKnownKey.
        /// </summary>
        List<string> FindOidsAcrossAllKeySets(string EngineID, string KeyID);

		/// <summary>
		/// Custom keys are kept apart from known keys and have their own create, list, count and
		/// delete calls.
		/// </summary>
		ICustomKey CreateCustomKey();
		IList<ICustomKey> GetCustomKeys();
        IList<ICustomKey> GetCustomKeys(string engineID);
        int GetCustomKeyCount(string engineID);

        void DeleteAllCustomKeys(string engineID);

        /// <summary>
        /// Customer keys as Key objects, with the same caching choice as RetrieveAllKnownKeys.
        /// </summary>
        IList<Key> RetrieveAllCustomerKeys(string engineID);
        IList<Key> RetrieveAllCustomerKeys(string engineID, bool useCachedValues);
        /// <summary>
        /// Returns only custom keys of the given KeyLength.
        /// </summary>
        IList<Key> GetCustomKeys(string engineID, int KeyLength);

        /// <summary>
        /// Looks up a single custom key by its label within one engine.
        /// </summary>
        ICustomKey GetCustomKeyByLabel(string engineID, string defaultKeyName);

        /// <summary>
        /// A key set item ties a key OID to a named key set for one engine.
        /// </summary>
        IKeySetItem CreateKeySetItem(string engineID, string keySetName, string keyType);
        IList<IKeySetItem> ListAllKeySetItems(string engineID);
        void DeleteAllKeySetItems(string engineID);
        IList<IKeySetItem> ListKeySetItems(string engineID, string keySetName);
        IList<KeySetItem> RetrieveAllKeySetItems(string engineID);
        /// <summary>
        /// useCachedValues has the same meaning as in RetrieveAllKnownKeys.
        /// </summary>
        IList<KeySetItem> RetrieveAllKeySetItems(string engineID, bool useCachedValues);


        IList<string> ListKeySetNames(string engineID);
        /// <summary>
        /// Unlike ListKeySetNames, this is not limited to one engine.
        /// </summary>
        IList<string> ListKeySetNamesForAllEngineIDs();

        /// <summary>
        /// Removes one named key set; DeleteAllKeySetItems clears every set for the engine.
        /// </summary>
        void DeleteKeySet(string engineID, string keySetName);

        List<string> GetConfiguration(string EngineID, string KeyID);
        /// <summary>
        /// Adds a KeyLength filter and a choice of whether to search key sets to the two-argument
        /// lookup.
        /// </summary>
        List<string> GetConfiguration(string EngineID, string KeyID, bool SearchKeySet, int KeyLength);
    }
}
