using ELBETO.AsureID.Data;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.AsureID.AppData
{
    /// <summary>
    /// A key known to an iCLASS SE encoder, stored in the KnownKey table.
    /// </summary>
    public class iClassSeKnownKeyData : IKnownKey
    {
        public iClassSeKnownKeyData()
        {
            IsNew = true;
        }

        internal long ID { get; set; }
        public bool IsNew { get; set; }
        public bool IsLoadedOnEncoder { get; set; }
        public string EngineID { get; set; }
        public string OID { get; set; }
        public string Configuration { get; set; }
        public string DisplayName { get; set; }
        public string Value { get; set; }
        public string Type { get; set; }
        public string KeyID { get; set; }
        public string DeleteKeySnmpMessage { get; set; }
        public string CreateKeySnmpMessage { get; set; }

        public void Save()
        {
            DA.iClassSeKnownKey.Save(this);
        }

        /// <summary>
        /// Writes the key over the stored one of its encoder, configuration and key id; when
        /// there is none, adds it only with addIfNotDefined.
        /// </summary>
        public void Update(bool addIfNotDefined)
        {
            iClassSeKnownKeyData stored = (iClassSeKnownKeyData)DA.iClassSeKnownKey.Get(EngineID, Configuration, KeyID);
            if (stored != null)
                ID = stored.ID;
            if (stored != null || addIfNotDefined)
                Save();
        }

        public void DeleteRevokedElbetoKeyFromDatabase()
        {
            DA.iClassSeKnownKey.Delete(this);
        }

        public void DeleteElbetoKeyFromDatabase()
        {
            DA.iClassSeKnownKey.Delete(this);
        }
    }

    /// <summary>
    /// A customer key of an iCLASS SE encoder, stored encrypted in the CustomKey table.
    /// </summary>
    public class iClassSeCustomKeyData : ICustomKey
    {
        internal long ID { get; set; }
        public bool IsNew { get { return ID == 0; } }
        public bool KeyLoaded { get; set; }
        public string EncryptedKey { get; set; }
        public string EngineID { get; set; }
        public string Label { get; set; }
        public string OID { get; set; }
        public int KeyLength { get; set; }

        public void Save()
        {
            DA.iClassSeCustomKey.Save(this);
        }

        public void Delete()
        {
            DA.iClassSeCustomKey.Delete(this);
        }
    }

    /// <summary>
    /// One key of a named key set of an iCLASS SE encoder, stored in the KeySetItem table.
    /// </summary>
    public class iClassSeKeySetItemData : IKeySetItem
    {
        public iClassSeKeySetItemData(string engineID, string keySetName, string keySetTypeName)
        {
            EngineID = engineID;
            KeySetName = keySetName;
            KeySetTypeName = keySetTypeName;
        }

        internal long ID { get; set; }
        public bool IsNew { get { return ID == 0; } }
        public string EngineID { get; set; }
        public string KeySetName { get; set; }
        public string KeySetTypeName { get; set; }
        public string KeyTypeValue { get; set; }
        public string KeyOID { get; set; }

        public void Save()
        {
            DA.iClassSeKeySetItem.Save(this);
        }

        public void Delete()
        {
            DA.iClassSeKeySetItem.Delete(this);
        }
    }

    /// <summary>
    /// The SAM authentication keys of one user on one iCLASS SE encoder (SamAuthentication
    /// table). Built for an encoder and user, it holds the stored entry, if any (ID 0: none).
    /// </summary>
    public class SamAuthData : ISamAuthEntry
    {
        public SamAuthData(string engineID, string username)
        {
            EngineID = engineID;
            Username = username;
            Load();
        }

        internal SamAuthData(CardRecordSet cardRecordSet, int recordIndex)
        {
            Read(cardRecordSet, recordIndex);
        }

        public long ID { get; private set; }
        public string EngineID { get; set; }
        public string Username { get; set; }
        public string AuthKey { get; set; }
        public string PrivacyKey { get; set; }
        public string SecureChannelKey { get; set; }
        public bool IsNew { get { return ID == 0; } }
        public bool Dirty { get; set; }

        private void Read(CardRecordSet cardRecordSet, int recordIndex)
        {
            ID = DA.GetFieldInt64Value(cardRecordSet, recordIndex, "SamAuthID");
            EngineID = DA.GetFieldStringValue(cardRecordSet, recordIndex, "EngineID");
            Username = DA.GetFieldStringValue(cardRecordSet, recordIndex, "Username");
            AuthKey = DA.GetFieldStringValue(cardRecordSet, recordIndex, "AuthKey");
            PrivacyKey = DA.GetFieldStringValue(cardRecordSet, recordIndex, "PrivacyKey");
            SecureChannelKey = DA.GetFieldStringValue(cardRecordSet, recordIndex, "SecureChannelKey");
            Dirty = DA.GetFieldBoolValue(cardRecordSet, recordIndex, "Dirty");
        }

        /// <summary>
        /// Reads the stored entry of this encoder and user, if there is one.
        /// </summary>
        public void Load()
        {
            CardRecordSet cardRecordSet = DA.SamAuthData.Find(EngineID, Username);
            if (cardRecordSet.CardRecords.Count > 0)
                Read(cardRecordSet, 0);
        }

        public void Save()
        {
            DA.SamAuthData.Save(this);
            if (ID == 0)
                Load();
        }

        public void Delete()
        {
            DA.SamAuthData.Delete(this);
            ID = 0;
        }
    }
}

namespace ELBETO.AsureID.AppData
{
    /// <summary>
    /// A reader configuration card (ReaderConfiguration table).
    /// </summary>
    public class iClassSeReaderConfigData : IConfigCard
    {
        internal long ID { get; set; }
        public bool IsNew { get { return ID == 0; } }
        public string ConfigName { get; set; }
        public string FullClassName { get; set; }
        public string ConfigData { get; set; }

        public void Save()
        {
            DA.iClassSeReaderConfig.Save(this);
        }

        public void Delete()
        {
            DA.iClassSeReaderConfig.Delete(this);
        }
    }

    /// <summary>
    /// An encoder configuration record (EncoderConfiguration table).
    /// </summary>
    public class iClassSeEncoderConfigData : IEncoderConfig
    {
        public long EncoderConfigID { get; set; }
        public string EngineID { get; set; }
        public string Description { get; set; }
        public string SnmpCreate { get; set; }

        public bool Save()
        {
            return DA.iClassSeEncoderConfig.Save(this);
        }

        public bool Delete()
        {
            return DA.iClassSeEncoderConfig.Delete(this);
        }
    }

    /// <summary>
    /// An installed iCLASS SE format file (Format table).
    /// </summary>
    public class iClassSeFormatData
    {
        internal long ID { get; set; }
        public string Name { get; set; }
        public byte[] EncryptedBytes { get; set; }

        public void Save()
        {
            DA.iClassSeFormat.Save(this);
        }

        public void Delete()
        {
            DA.iClassSeFormat.Delete(this);
        }
    }
}
