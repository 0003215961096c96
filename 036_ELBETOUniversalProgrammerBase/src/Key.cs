using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using QuaroFen.Smartcard.CardEdge.Artemis;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// A key as the work orders and the export packages see it: label, OID, length, configuration
    /// (key set) and engine, with the SNMP message that carries it to an encoder.
    /// </summary>
    [Serializable]
    public class Key
    {
        public string KeyLabel { get; set; }
        public string OID { get; set; }
        public int KeyLength { get; set; }
        public string Configuration { get; set; }
        public string EngineID { get; set; }
        public string SnmpExportMessage { get; set; }

        /// <summary>
        /// Keys derived on the encoder from a seed; they are never exported.
        /// </summary>
        public bool IsSeedToKey { get; set; }

        public Key()
        {
        }

        public Key(IKnownKey knownKey)
        {
            KeyLabel = knownKey.KeyID;
            OID = knownKey.OID;
            Configuration = knownKey.Configuration;
            EngineID = knownKey.EngineID;
            KeyLength = string.IsNullOrEmpty(knownKey.Value) ? 0 : knownKey.Value.Length / 2;
        }

        public override string ToString()
        {
            return KeyLabel;
        }

        /// <summary>
        /// The customer keys stored for the engine. With checkEncoder, the keys are also looked up
        /// on the named encoder; when it cannot be reached the stored list is returned as it is.
        /// </summary>
        public static IList<Key> RetrieveAllCustomerKeys(string engineID, IKeyManager keyManager, string encoderName, bool checkEncoder)
        {
            List<Key> keys = new List<Key>();
            foreach (ICustomKey customKey in keyManager.GetCustomKeys(engineID))
            {
                keys.Add(new Key { KeyLabel = customKey.Label, OID = customKey.OID, KeyLength = customKey.KeyLength, EngineID = string.IsNullOrEmpty(customKey.EngineID) ? engineID : customKey.EngineID, Configuration = customKey.Label });
            }

            if (checkEncoder && !string.IsNullOrEmpty(encoderName) && keys.Count > 0)
            {
                try
                {
                    using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(encoderName))
                    using (ArtemisSam sam = dispatcher.GetArtemisSam())
                    {
                        foreach (Key key in keys)
                            key.SnmpExportMessage = Attached(sam, encoderName).ExchangeSnmpMessage(key.OID);
                    }
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(typeof(Key), TraceEventType.Error, ex);
                }
            }
            return keys;
        }

        /// <summary>
        /// Creates the key (a new random value of KeyLength bytes) on the encoder's SAM, first
        /// giving it an OID when asked; with saveToDatabase it is recorded as a custom key.
        /// </summary>
        public bool SaveKeyToSam(IWin32Window owner, IDataManager dataManager, EncoderInfo encoder, CustomKeyType keyType, bool saveToDatabase, bool generateOid)
        {
            if (generateOid)
            {
                OID = keyType == CustomKeyType.NonReference ? "03010709" + Helper.ByteArrayToHexString(Helper.GenerateRandomBytes(14))
                    : "2B0601040181E43801010201038522" + Helper.ByteArrayToHexString(Helper.GenerateRandomBytes(4));
            }
            try
            {
                using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(encoder.EncoderName))
                using (ArtemisSam sam = dispatcher.GetArtemisSam())
                {
                    ConfigurationManager config = new ConfigurationManager(Attached(sam, encoder.EncoderName), "03010704");
                    config.ConfigurationMode = keyType == CustomKeyType.NonReference ? ConfigurationMode.ReplaceOem : ConfigurationMode.ReplaceCud;
                    config.LoadKey(OID, Helper.ByteArrayToHexString(Helper.GenerateRandomBytes(KeyLength)), KeyLabel);
                }
            }
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, TraceEventType.Error, ex);
                return false;
            }

            if (saveToDatabase)
            {
                ICustomKey customKey = dataManager.KeyManager.CreateCustomKey();
                customKey.Label = KeyLabel;
                customKey.OID = OID;
                customKey.KeyLength = KeyLength;
                customKey.EngineID = encoder.EngineID;
                customKey.KeyLoaded = true;
                customKey.Save();
            }
            return true;
        }

        /// <summary>
        /// Reads each key's SNMP export message from the encoder.
        /// </summary>
        public static void GenerateCustomKeySnmpMessages(ISamAuthManager samAuthManager, string encoderName, IList<Key> keys)
        {
            using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(encoderName))
            using (ArtemisSam sam = dispatcher.GetArtemisSam())
            {
                foreach (Key key in keys)
                    key.SnmpExportMessage = Attached(sam, encoderName).ExchangeSnmpMessage(key.OID);
            }
        }

        /// <summary>
        /// The SAM, or an error saying that no encoder is attached on the reader.
        /// </summary>
        private static SamWithSnmpSupport Attached(ArtemisSam sam, string encoderName)
        {
            if (sam == null)
                throw new InvalidOperationException(string.Format("No encoder attached on reader '{0}'.", encoderName));
            return (SamWithSnmpSupport)sam;
        }

        /// <summary>
        /// A package that carries encrypted admin keys needs the passphrase it was written with.
        /// </summary>
        public static bool ImportRequirePassphrase(string xmlData)
        {
            return SelectAdminKeys(xmlData) != null;
        }

        /// <summary>
        /// The passphrase check hash of the package and the engine ID it was hashed with.
        /// </summary>
        public static void GetPassCheckHash(string xmlData, out string checkHash, out string chipSpecificId)
        {
            XmlNode adminKeys = SelectAdminKeys(xmlData);
            checkHash = adminKeys != null && adminKeys["checkhash"] != null ? adminKeys["checkhash"].InnerText : null;
            chipSpecificId = adminKeys != null && adminKeys["engineid"] != null ? adminKeys["engineid"].InnerText : null;
        }

        private static XmlNode SelectAdminKeys(string xmlData)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmlData);
            return doc.SelectSingleNode("//iseexportpackage/encadminkeys");
        }

        /// <summary>
        /// Sends each key's SNMP export message to the encoder and records the key as a custom key;
        /// a key the encoder did not take is recorded as not loaded.
        /// </summary>
        public static void ImportKeys(IList<Key> keys, IDataManager dataManager, string encoderName, SnmpEncoderAdminKeys adminKeys)
        {
            foreach (Key key in keys)
            {
                bool loaded = false;
                if (!string.IsNullOrEmpty(key.SnmpExportMessage) && !string.IsNullOrEmpty(encoderName))
                {
                    try
                    {
                        using (IUniversalEncoderDispatcher dispatcher = DispatcherFactory.BuildDispatcher(encoderName))
                        using (ArtemisSam sam = dispatcher.GetArtemisSam())
                        {
                            Attached(sam, encoderName).ExchangeSnmpMessage(key.SnmpExportMessage);
                            loaded = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Instance.LogException(typeof(Key), TraceEventType.Error, ex);
                    }
                }

                ICustomKey customKey = dataManager.KeyManager.CreateCustomKey();
                customKey.Label = key.KeyLabel;
                customKey.OID = key.OID;
                customKey.KeyLength = key.KeyLength;
                customKey.EngineID = key.EngineID;
                customKey.KeyLoaded = loaded;
                customKey.Save();
            }
        }
    }
}
