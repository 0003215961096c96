using System;
using System.Xml;
using System.Xml.Schema;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.iClassUniversalPlugin
{
    /// <summary>
    /// The keys an iCLASS work instruction uses: the key set (configuration) for reading and
    /// writing, the ones to change, roll and write secure objects with, and the custom keys
    /// for custom data areas. Its XML holds one attribute per setting.
    /// </summary>
    [Serializable]
    public class iClassKeySet : IKeySet
    {
        public iClassKeySet()
        {
            Configuration = iClassWorkOrderInstruction.ICLASS_STANDARD_KEYSET_NAME;
            CustomAuthKey = new Key();
            CustomChangeKey = new Key();
            EncryptionKey = new Key();
        }

        /// <summary>
        /// The key set the card is read and written with.
        /// </summary>
        public string Configuration { get; set; }

        /// <summary>
        /// The key set custom data areas are changed to.
        /// </summary>
        public string ChangeKeyConfiguration { get; set; }

        /// <summary>
        /// The key set the card's keys are rolled to.
        /// </summary>
        public string RollKeyConfiguration { get; set; }

        /// <summary>
        /// The key set of the secure object keys; empty for Configuration.
        /// </summary>
        public string SoKeyConfiguration { get; set; }

        public bool UseCustomAuthKeySet { get; set; }

        public bool UseCustomChangeKeySet { get; set; }

        public Key CustomAuthKey { get; set; }

        public Key CustomChangeKey { get; set; }

        public Key EncryptionKey { get; set; }

        /// <summary>
        /// The encryption of the legacy access data (0 none, 1 triple DES).
        /// </summary>
        public int LegacyEncryptionType { get; set; }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            Configuration = reader.GetAttribute("Configuration") ?? iClassWorkOrderInstruction.ICLASS_STANDARD_KEYSET_NAME;
            ChangeKeyConfiguration = reader.GetAttribute("ChangeKeyConfiguration");
            RollKeyConfiguration = reader.GetAttribute("RollKeyConfiguration");
            SoKeyConfiguration = reader.GetAttribute("SoKeyConfiguration");
            UseCustomAuthKeySet = reader.GetAttribute("UseCustomAuthKeySet") == bool.TrueString;
            UseCustomChangeKeySet = reader.GetAttribute("UseCustomChangeKeySet") == bool.TrueString;
            CustomAuthKey = ReadKey(reader, "CustomAuthKey");
            CustomChangeKey = ReadKey(reader, "CustomChangeKey");
            EncryptionKey = ReadKey(reader, "EncryptionKey");
            int encryptionType;
            LegacyEncryptionType = int.TryParse(reader.GetAttribute("LegacyEncryptionType"), out encryptionType) ? encryptionType : 0;
        }

        public void WriteXml(XmlWriter writer)
        {
            WriteAttribute(writer, "Configuration", Configuration);
            WriteAttribute(writer, "ChangeKeyConfiguration", ChangeKeyConfiguration);
            WriteAttribute(writer, "RollKeyConfiguration", RollKeyConfiguration);
            WriteAttribute(writer, "SoKeyConfiguration", SoKeyConfiguration);
            writer.WriteAttributeString("UseCustomAuthKeySet", UseCustomAuthKeySet.ToString());
            writer.WriteAttributeString("UseCustomChangeKeySet", UseCustomChangeKeySet.ToString());
            WriteKey(writer, "CustomAuthKey", CustomAuthKey);
            WriteKey(writer, "CustomChangeKey", CustomChangeKey);
            WriteKey(writer, "EncryptionKey", EncryptionKey);
            writer.WriteAttributeString("LegacyEncryptionType", LegacyEncryptionType.ToString());
        }

        private static Key ReadKey(XmlReader reader, string name)
        {
            return new Key { OID = reader.GetAttribute(name + "OID"), Configuration = reader.GetAttribute(name + "Configuration") };
        }

        private static void WriteKey(XmlWriter writer, string name, Key key)
        {
            if (key != null)
            {
                WriteAttribute(writer, name + "OID", key.OID);
                WriteAttribute(writer, name + "Configuration", key.Configuration);
            }
        }

        private static void WriteAttribute(XmlWriter writer, string name, string value)
        {
            if (value != null)
                writer.WriteAttributeString(name, value);
        }
    }
}
