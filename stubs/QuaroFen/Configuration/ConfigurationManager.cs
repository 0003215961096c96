// Stand-in for the encoder SDK's SAM configuration access (QuaroFen.Smartcard.Reader.Artemis.Configuration):
// keys, counters and data objects of the SAM, which sits in the encoder, a device not attached here.
using System.Collections.Generic;
using QuaroFen.Smartcard.CardEdge.Artemis;

namespace QuaroFen.Smartcard.Reader.Artemis.Configuration
{
    public enum ConfigurationMode
    {
        Volatile = 0,
        ReplaceOem = 1,
        ReplaceCud = 2
    }

    public enum CustomKeyType
    {
        NormalMulti = 0,
        NonReference = 1
    }

    public enum CounterType
    {
        ProxGenuineElbetoCredits = 0,
        iClassGenuineLegacyCredits = 1,
        iClassGenuineSoCredits = 2,
        iClassGenuineEliteLegacyCredits = 3,
        iClassGenuineEliteSoCredits = 4,
        iClassGenuineCustomCredits = 5,
        iClassKeyRollingCredits = 6
    }

    public enum StorageType
    {
        OEM = 0,
        CUD = 1
    }

    public enum SecureChannelKeyType
    {
        ArtemisSecureChannel = 0
    }

    /// <summary>
    /// Reads and writes the configuration of the SAM (under a root OID).
    /// </summary>
    public class ConfigurationManager
    {
        private readonly ArtemisSam _sam;
        private readonly string _rootOid;

        public ConfigurationMode ConfigurationMode { get; set; }

        public ConfigurationManager(ArtemisSam sam) : this(sam, string.Empty)
        {
        }

        public ConfigurationManager(ArtemisSam sam, string rootOid)
        {
            _sam = sam;
            _rootOid = rootOid;
        }

        private string Send(string command, params object[] args)
        {
            return _sam.Exchange(string.Format("CONFIG {0} {1} ", ConfigurationMode, _rootOid) + string.Format(command, args));
        }

        public int GetCounter(CounterType counter)
        {
            return int.Parse(Send("COUNTER {0}", counter));
        }

        public void SetSNMPKeys(string authenticationKey, string privacyKey)
        {
            Send("SNMPKEYS {0} {1}", authenticationKey, privacyKey);
        }

        public string GetData(string oid, bool mandatory)
        {
            return Send("GET {0} {1}", oid, mandatory);
        }

        public void LoadKey(string oid, string value)
        {
            Send("LOADKEY {0} {1}", oid, value);
        }

        public void LoadKey(string oid, string value, string description)
        {
            Send("LOADKEY {0} {1} {2}", oid, value, description);
        }

        public void Delete(string oid, StorageType storage)
        {
            Send("DELETE {0} {1}", oid, storage);
        }

        public void DeleteKeyDescription(string oid, StorageType storage)
        {
            Send("DELETEDESCRIPTION {0} {1}", oid, storage);
        }

        public List<string> EnumerateOIDs(string oidPrefix)
        {
            return new List<string>(Send("ENUMERATE {0}", oidPrefix).Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries));
        }

        public void ChangeSecureChannelKey(SecureChannelKeyType keyType, string currentKey, string newKey)
        {
            Send("SCKEY {0} {1} {2}", keyType, currentKey, newKey);
        }

        public void ChangeOEMAdminKeys(string authenticationKey, string privacyKey)
        {
            Send("OEMADMINKEYS {0} {1}", authenticationKey, privacyKey);
        }
    }
}
