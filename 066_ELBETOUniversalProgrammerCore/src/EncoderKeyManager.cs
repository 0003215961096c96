using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.Core
{
    /// <summary>
    /// Brings the keys and credits stored for an encoder onto the encoder: the known keys not yet
    /// loaded, and the credit configurations kept for later.
    /// </summary>
    public class EncoderKeyManager
    {
        private readonly IDataManager _dataManager;
        private readonly string _engineID;
        private readonly string _encoderName;

        public event KeyStatusUpdate StatusUpdate;

        public EncoderKeyManager(IDataManager dataManager, string engineID, string encoderName)
        {
            _dataManager = dataManager;
            _engineID = engineID;
            _encoderName = encoderName;
        }

        /// <summary>
        /// The standard (CP1000) known keys of the engine; isError when the encoder cannot be
        /// reached to confirm them.
        /// </summary>
        public IList<Key> SyncStandardCP1000Keysets(string engineID, out bool isError)
        {
            isError = string.IsNullOrEmpty(SamManager.GetSamEngineID(_encoderName));
            return _dataManager.KeyManager.RetrieveAllKnownKeys(engineID);
        }

        /// <summary>
        /// Loads the stored known keys that the encoder lacks. Returns true when keys were added;
        /// addedSamKeys holds them, keySetItems the items of the named key sets.
        /// </summary>
        public bool UploadUnloadedDbKeysToEncoder(IWin32Window owner, IList<string> referencedKeyOids, IList<string> keySetNames,
            out IList<IKeySetItem> keySetItems, out IList<Key> addedDbKeys, out IList<Key> addedSamKeys)
        {
            keySetItems = new List<IKeySetItem>();
            addedDbKeys = new List<Key>();
            addedSamKeys = new List<Key>();

            if (keySetNames != null)
            {
                foreach (string keySetName in keySetNames)
                {
                    foreach (IKeySetItem item in _dataManager.KeyManager.ListKeySetItems(_engineID, keySetName))
                        keySetItems.Add(item);
                }
            }

            IList<IKnownKey> unloaded = _dataManager.KeyManager.GetUnloadedElbetoKeysForEngineID(_engineID);
            KeyLoader loader = new KeyLoader(_dataManager.KeyManager, _encoderName);
            int done = 0;
            foreach (IKnownKey knownKey in unloaded)
            {
                OnStatusUpdate(string.Format("Loading key {0}", knownKey.DisplayName ?? knownKey.OID), done, unloaded.Count);
                KeyLoader.KeyLoadResult result = loader.LoadKeyToEncoder(_encoderName, knownKey);
                if (result == KeyLoader.KeyLoadResult.Success || result == KeyLoader.KeyLoadResult.NonKeyEntry)
                {
                    knownKey.IsLoadedOnEncoder = true;
                    knownKey.Save();
                    addedSamKeys.Add(new Key(knownKey));
                }
                done++;
            }
            OnStatusUpdate(string.Empty, done, unloaded.Count);
            return addedSamKeys.Count > 0;
        }

        /// <summary>
        /// As UploadUnloadedDbKeysToEncoder, on a worker thread.
        /// </summary>
        public void UploadUnloadedDbKeysToEncoderOnThread(Form owner, List<string> referencedKeyOids)
        {
            new Thread(() =>
            {
                IList<IKeySetItem> keySetItems;
                IList<Key> addedDbKeys;
                IList<Key> addedSamKeys;
                try
                {
                    UploadUnloadedDbKeysToEncoder(owner, referencedKeyOids, null, out keySetItems, out addedDbKeys, out addedSamKeys);
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                }
            }) { Name = "Key Upload Thread", IsBackground = true }.Start();
        }

        /// <summary>
        /// Sends the credit configurations stored for the engine to the encoder; each one taken is
        /// removed from the store.
        /// </summary>
        public void UploadUnloadedCredentialCreditsToEncoder()
        {
            IEncoderConfigDataManager configs = _dataManager.EncoderConfigDataMan;
            if (configs == null || configs.DynamicKeyAndCreditLoadingDisabled)
                return;
            foreach (IEncoderConfig config in configs.GetEncoderConfigEntriesForEngineID(_engineID))
            {
                try
                {
                    using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(_encoderName))
                    using (QuaroFen.Smartcard.CardEdge.Artemis.ArtemisSam sam = dispatcher.GetArtemisSam())
                    {
                        sam.ExchangeSnmpMessage(config.SnmpCreate);
                    }
                    config.Delete();
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(this, TraceEventType.Error, ex);
                }
            }
        }

        /// <summary>
        /// After the admin password changed: reads each custom key's SNMP export message again from
        /// the encoder (now under the new keys) and stores it as the key's encrypted message. False,
        /// and logged, when no encoder is attached; the stored messages then stay as they are.
        /// </summary>
        public bool RollCustomKeyEncryptedSnmpMessages(Control invokableControl, UserCredential oldCredential, UserCredential newCredential)
        {
            string engineID = SamManager.GetSamEngineID(_encoderName);
            if (string.IsNullOrEmpty(engineID))
            {
                Logging.Instance.LogEvent(this, TraceEventType.Warning, "No encoder attached on reader '{0}': the custom key messages of user {1} were not rolled.", _encoderName, oldCredential.Username);
                return false;
            }
            IList<ICustomKey> customKeys = _dataManager.KeyManager.GetCustomKeys(engineID);
            IList<Key> keys = Key.RetrieveAllCustomerKeys(engineID, _dataManager.KeyManager, _encoderName, true);
            for (int i = 0; i < customKeys.Count && i < keys.Count; i++)
            {
                OnStatusUpdate(string.Format("Updating key {0}", customKeys[i].Label), i, customKeys.Count);
                if (keys[i].SnmpExportMessage == null)
                    continue;
                customKeys[i].EncryptedKey = keys[i].SnmpExportMessage;
                customKeys[i].Save();
            }
            OnStatusUpdate(string.Empty, customKeys.Count, customKeys.Count);
            return true;
        }

        private void OnStatusUpdate(string message, int keysComplete, int totalKeys)
        {
            if (StatusUpdate != null)
                StatusUpdate(message, keysComplete, totalKeys);
        }
    }
}
