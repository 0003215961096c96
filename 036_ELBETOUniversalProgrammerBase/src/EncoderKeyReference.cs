/*
 * Holds an encoder's known keys, key set items and customer keys, and answers lookups over them.
 * It finds the configurations or key sets that offer a key identifier, the customer key with a
 * given label, OID or length, and the OID a configuration uses for an identifier. Public lookups
 * treat a null list as empty and return matches in list order. GetConfiguration combines the
 * known-key and key-set searches, and OIDFinder checks known keys before key sets.
 */
using System;
using System.Collections.Generic;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;

namespace ELBETO.UniversalProgrammer.Base
{
    [Serializable]
    public class EncoderKeyReference : MarshalByRefObject
    {
        public string EncoderName { get; set; }
        public IList<Key> CustomerKeys { get; set; }
        public IList<KeySetItem> KeySetItems { get; set; }
        public IList<Key> KnownKeys { get; set; }

        // Used for adding newly generated keys to write to card
        public IList<Key> NewCustomerKeys = new List<Key>();
        //Used for adding newly generated keysets to write to card
        public SortedList<string, List<KeyGridItem>> NewKeySets = new SortedList<string, List<KeyGridItem>>();

        public EncoderKeyReference() : base()
        {
        }

        /// <summary>
        /// The lists are stored by reference as passed in.
        /// </summary>
        public EncoderKeyReference(string encoderName, IList<Key> knownKeys, IList<KeySetItem> keySetItems, IList<Key> customerKeys) : this()
        {
            this.EncoderName = encoderName;
            this.KnownKeys = knownKeys;
            this.KeySetItems = keySetItems;
            this.CustomerKeys = customerKeys;
        }

        /// <summary>
        /// Each configuration name appears once, in the order first met.
        /// </summary>
        public IList<string> GetConfigurationsForKnownKeyIdentifiers(string keyIdentifier)
        {
            List<string> configs = new List<string>();

            if (KnownKeys != null)
            {
                foreach (Key key in KnownKeys)
                {
                    if (key.KeyLabel == keyIdentifier && !configs.Contains(key.Configuration))
                    {
                        configs.Add(key.Configuration);
                    }
                }
            }

            return configs;
        }

        public Key LookupCustomerKeyByLabel(string keyLabel)
        {
            if (CustomerKeys != null)
            {
                foreach (Key key in CustomerKeys)
                {
                    if (key.KeyLabel == keyLabel)
                    {
                        return key;
                    }
                }
            }
            return null;
        }

        public IList<KeySetItem> GetKeySetItemsByIdentifier(string keyIdentifier)
        {
            List<KeySetItem> keySetItems = new List<KeySetItem>();

            if (KeySetItems != null)
            {
                foreach (KeySetItem keySetItem in KeySetItems)
                {
                    if (keySetItem.KeyTypeValue == keyIdentifier)
                    {
                        keySetItems.Add(keySetItem);
                    }
                }
            }

            return keySetItems;
        }

        public Key LookupCustomerKeyByOID(string oid)
        {
            if (CustomerKeys != null)
            {
                foreach (Key key in CustomerKeys)
                {
                    if (key.OID == oid)
                    {
                        return key;
                    }
                }
            }
            return null;
        }

        public IList<Key> GetAllCustomerKeysOfLength(int length)
        {
            List<Key> keys = new List<Key>();

            if (CustomerKeys != null)
            {
                foreach (Key key in CustomerKeys)
                {
                    if (key.KeyLength == length)
                    {
                        keys.Add(key);
                    }
                }
            }

            return keys;
        }

        /// <summary>
        /// Also searches key sets, with no length filter.
        /// </summary>
        public List<string> GetConfiguration(string KeyID)
        {
            return GetConfiguration(KeyID, true, 0);
        }

        /// <summary>
        /// Known-key configurations come first without duplicates, then matching key set names are
        /// appended without a duplicate check, so a name can appear twice. With keyLength 16, a key
        /// set item is kept only if its KeyOID resolves to a customer key of length 16. An OID with
        /// no customer key, or a key of length 8, is dropped. A keyLength of 0 or below keeps every
        /// matching key set.
        /// </summary>
        public List<string> GetConfiguration(string keyID, bool searchKeySet, int keyLength)
        {
            List<string> config = new List<string>(GetConfigurationsForKnownKeyIdentifiers(keyID));

            if (searchKeySet)
            {
                foreach (KeySetItem keySetItem in GetKeySetItemsByIdentifier(keyID))
                {
                    if (keyLength > 0)
                    {
                        Key key = LookupCustomerKeyByOID(keySetItem.KeyOID);
                        if (key != null && key.KeyLength == keyLength)
                            config.Add(keySetItem.KeySetName);
                    }
                    else
                    {
                        config.Add(keySetItem.KeySetName);
                    }
                }
            }

            return config;
        }

        /// <summary>
        /// Requires both the configuration name and the label to match. Unlike the public lookups
        /// there is no null check, so a null collection throws.
        /// </summary>
        private static Key GetKey(string configName, string keyIdentifier, ICollection<Key> knownKeys)
        {
            foreach (Key key in knownKeys)
            {
                if (key.Configuration == configName && key.KeyLabel == keyIdentifier)
                {
                    return key;
                }
            }
            return null;
        }

        private static KeySetItem GetKeyFromSet(string configName, string keyIdentifier, ICollection<KeySetItem> keySetItems)
        {
            foreach (KeySetItem keySetItem in keySetItems)
            {
                if (keySetItem.KeySetName == configName && keySetItem.KeyTypeValue == keyIdentifier)
                {
                    return keySetItem;
                }
            }
            return null;
        }

        /// <summary>
        /// The ToString text of keyIdentifier is compared with key labels and key type values. A
        /// known key wins over a key set item, and no match gives an empty string. A null KnownKeys
        /// throws, and so does a null KeySetItems when no known key matched.
        /// </summary>
        public string OIDFinder(string configName, KeyIdentifier keyIdentifier)
        {
            Key possibleKnownKey = GetKey(configName, keyIdentifier.ToString(), KnownKeys);
            if (possibleKnownKey != null)
            {
                return possibleKnownKey.OID;
            }
            else
            {
                KeySetItem possibleKeySetItem = GetKeyFromSet(configName, keyIdentifier.ToString(), KeySetItems);
                return possibleKeySetItem != null ? possibleKeySetItem.KeyOID : string.Empty;
            }
        }
    }
}
