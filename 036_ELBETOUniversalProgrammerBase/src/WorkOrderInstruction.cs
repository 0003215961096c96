/*
 * Abstract base for a plug-in's work-order step: it holds the settings every step shares, builds
 * its display text, answers key and format look-ups and reads and writes itself as XML. Subclasses
 * supply PluginID and Execute and may override the key, format and applet version hooks. WriteXml
 * puts the plain settings in attributes and each non-null part (format, custom data, key set,
 * memory map) in a child element holding that part's own XML, and ReadXml reads them back through
 * ReadPart. Reading a memory map needs PluginManager's plug-in list to create the plug-in's
 * configuration object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using ELBETO.PACSFormat;
using QuaroFen.Smartcard.CardEdge.Artemis;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// Base of the technology plug-ins' work instructions: the common settings, their XML form
    /// (an element per part, the part's own XML inside) and the key look-ups the plug-ins share.
    /// A plug-in gives its ID and how the instruction runs.
    /// </summary>
    [Serializable]
    public abstract class WorkOrderInstruction : IWorkOrderInstruction
    {
        protected IFormatStore _formatStore;
        protected string _secureChannelKey;

        public abstract uint PluginID { get; }

        public uint InstructionID { get; set; }
        public WorkInstructionType InstructionType { get; set; }
        public CredentialType CredentialType { get; set; }
        public DataType DataType { get; set; }
        public bool AllowOverwriteExistingData { get; set; }
        public bool SetSentinelBitAfterCustomerCode { get; set; }
        public Format FormatInfo { get; set; }
        /// <summary>
        /// Starts non-null, so Description can reach FieldName and WriteXml always writes a
        /// CustomInfo element.
        /// </summary>
        public CustomDataInfo CustomInfo { get; set; } = new CustomDataInfo();
        public IKeySet KeySet { get; set; }
        public IMemoryMapConfig MemoryMapConfig { get; set; }
        public string DefaultPIN { get; set; }
        public string PIN { get; set; }
        public bool SupportsPINEntry { get; set; }
        public byte[] Data { get; set; }
        public bool[] GeneratedPacsData { get; set; }
        public byte[] CardSerialNumber { get; protected set; }
        public bool ReadCSNOnly { get; set; }

        public string SecureChannelKey
        {
            get { return _secureChannelKey; }
            set { _secureChannelKey = value; }
        }

        /// <summary>
        /// What the instruction does and to which data, e.g. "Encode PACS (H10301)".
        /// </summary>
        public virtual string Description
        {
            get
            {
                // Custom data names its field; any other data names its format when the format has
                // a name. With no target, e.g. custom data whose FieldName is null, the text has
                // no parenthesised part.
                string target = DataType == DataType.Custom && CustomInfo != null ? CustomInfo.FieldName :
                    (FormatInfo != null && !string.IsNullOrEmpty(FormatInfo.FormatName) ? FormatInfo.FormatName : null);
                return target == null ? string.Format("{0} {1}", NameOf(InstructionType), NameOf(DataType)) : string.Format("{0} {1} ({2})", NameOf(InstructionType), NameOf(DataType), target);
            }
        }

        /// <summary>
        /// The first member declared with the value (Read, Write, Custom): the later names are
        /// aliases the callers use, and Enum.ToString may give any of them on Mono.
        /// </summary>
        private static string NameOf(Enum value)
        {
            // Public static fields of an enum are its members, and metadata tokens follow
            // declaration order, so two names for value 1 give the first declared; a value that no
            // member has, such as a cast number, makes First throw.
            return value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static).OrderBy(f => f.MetadataToken).First(f => f.GetValue(null).Equals(value)).Name;
        }

        public virtual Version GetAppletVersion(string readerName)
        {
            // The base has no applet version; plug-ins that have one override this.
            return null;
        }

        public uint GetCustomFileSize()
        {
            // The memory map's size wins; otherwise the length of Data, e.g. 16 bytes give 16, and
            // 0 when Data is null.
            if (MemoryMapConfig != null)
                return MemoryMapConfig.GetCustomFileSize();
            return Data == null ? 0 : (uint)Data.Length;
        }

        /// <summary>
        /// The write unit of the memory map; 0 without one.
        /// </summary>
        public uint GetBlockSize()
        {
            return MemoryMapConfig != null ? MemoryMapConfig.GetBlockSize() : 0;
        }

        public virtual IList<string> GetReferencedKeyInfo(WorkOrderExecuteInfo executeInfo, out IList<string> referencedKeySetNames)
        {
            // The base uses no keys or key sets, so ContainsKeyReference is false unless a
            // subclass overrides this.
            referencedKeySetNames = new List<string>();
            return new List<string>();
        }

        public virtual string GetReferencedFormat()
        {
            return FormatInfo != null ? FormatInfo.FormatName : null;
        }

        /// <summary>
        /// True when one of the keys the instruction uses is among the OIDs to delete.
        /// </summary>
        public virtual bool ContainsKeyReference(WorkOrderExecuteInfo executeInfo, ICollection<string> keyOidsToDelete)
        {
            IList<string> keySetNames;
            // Key set names are ignored; only key OIDs are matched, through the collection's
            // Contains.
            foreach (string oid in GetReferencedKeyInfo(executeInfo, out keySetNames))
            {
                if (keyOidsToDelete.Contains(oid))
                    return true;
            }
            return false;
        }

        public abstract bool Execute(WorkOrderExecuteInfo encoderInfo, out string errorMsg);

        /// <summary>
        /// The OID of the key in the configuration (known keys first, then key sets); "" if none.
        /// </summary>
        protected static string OIDFinder(EncoderKeyReference keyRef, string configName, KeyIdentifier keyIdentifier)
        {
            return keyRef.OIDFinder(configName, keyIdentifier);
        }

        protected static bool KeyExists(string oid, IList<Key> keys)
        {
            // A null list gives false; OIDs compare with ordinal, case-sensitive string equality.
            if (keys != null)
            {
                foreach (Key key in keys)
                {
                    if (key.OID == oid)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Turns an encoder error into the message for the user.
        /// </summary>
        protected void ProcessArtemisMessaginException(ArtemisMessageException ex, out string errorMsg)
        {
            // Only the encoder's error code reaches the user message; the whole exception goes to
            // the log.
            errorMsg = string.Format("Encoder error: {0}", ex.ErrorCode);
            Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        public virtual void ReadXml(XmlReader reader)
        {
            XmlDocument doc = new XmlDocument();
            // ReadNode consumes the whole element, leaving the reader after it. InstructionID and
            // the enum and bool attributes are required: a missing one fails to parse and throws.
            XmlElement element = (XmlElement)doc.ReadNode(reader);
            InstructionID = uint.Parse(element.GetAttribute("InstructionID"));
            // Enum.Parse accepts any member name, including the ToString output that WriteXml
            // writes.
            InstructionType = (WorkInstructionType)Enum.Parse(typeof(WorkInstructionType), element.GetAttribute("InstructionType"));
            CredentialType = (CredentialType)Enum.Parse(typeof(CredentialType), element.GetAttribute("CredentialType"));
            DataType = (DataType)Enum.Parse(typeof(DataType), element.GetAttribute("DataType"));
            AllowOverwriteExistingData = bool.Parse(element.GetAttribute("AllowOverwriteExistingData"));
            SetSentinelBitAfterCustomerCode = bool.Parse(element.GetAttribute("SetSentinelBitAfterCustomerCode"));
            SupportsPINEntry = bool.Parse(element.GetAttribute("SupportsPINEntry"));
            ReadCSNOnly = bool.Parse(element.GetAttribute("ReadCSNOnly"));
            // DefaultPIN and Data are optional and become null when absent; PIN, SecureChannelKey,
            // CardSerialNumber and GeneratedPacsData are neither written nor read here.
            DefaultPIN = element.HasAttribute("DefaultPIN") ? element.GetAttribute("DefaultPIN") : null;
            Data = element.HasAttribute("Data") ? Helper.HexStringToByteArray(element.GetAttribute("Data")) : null;

            XmlElement part = element["FormatInfo"];
            if (part != null)
            {
                // A new, empty Format is filled from the part, replacing any FormatInfo already
                // set.
                FormatInfo = new Format(string.Empty, new List<FormatParameter>());
                ReadPart(part, FormatInfo);
            }
            part = element["CustomInfo"];
            if (part != null)
            {
                CustomInfo = new CustomDataInfo();
                ReadPart(part, CustomInfo);
            }
            part = element["KeySet"];
            // The key set is filled in place only when one is already set, since the base cannot
            // create one; otherwise the element is skipped.
            if (part != null && KeySet != null)
            {
                ReadPart(part, KeySet);
            }
            part = element["MemoryMapConfig"];
            if (part != null)
            {
                // Without a memory map, the plug-in with this PluginID creates one, loading the
                // plug-in list on first use; when that plug-in is not loaded the element is
                // skipped.
                if (MemoryMapConfig == null && PluginManager.Instance.PluginList.ContainsKey(PluginID))
                    MemoryMapConfig = PluginManager.Instance.PluginList[PluginID].CreateMemoryMapConfiguration();
                if (MemoryMapConfig != null)
                    ReadPart(part, MemoryMapConfig);
            }
        }

        public virtual void WriteXml(XmlWriter writer)
        {
            // Attributes come first because XmlWriter cannot add an attribute once a child element
            // has been written.
            writer.WriteAttributeString("PluginID", PluginID.ToString());
            writer.WriteAttributeString("InstructionID", InstructionID.ToString());
            writer.WriteAttributeString("InstructionType", InstructionType.ToString());
            writer.WriteAttributeString("CredentialType", CredentialType.ToString());
            writer.WriteAttributeString("DataType", DataType.ToString());
            writer.WriteAttributeString("AllowOverwriteExistingData", AllowOverwriteExistingData.ToString());
            writer.WriteAttributeString("SetSentinelBitAfterCustomerCode", SetSentinelBitAfterCustomerCode.ToString());
            writer.WriteAttributeString("SupportsPINEntry", SupportsPINEntry.ToString());
            writer.WriteAttributeString("ReadCSNOnly", ReadCSNOnly.ToString());
            if (DefaultPIN != null)
                writer.WriteAttributeString("DefaultPIN", DefaultPIN);
            if (Data != null)
                writer.WriteAttributeString("Data", Helper.ByteArrayToHexString(Data));
            WritePart(writer, "FormatInfo", FormatInfo);
            WritePart(writer, "CustomInfo", CustomInfo);
            WritePart(writer, "KeySet", KeySet);
            WritePart(writer, "MemoryMapConfig", MemoryMapConfig);
        }

        private static void WritePart(XmlWriter writer, string name, IXmlSerializable part)
        {
            // A null part writes no element, which ReadXml treats as absent.
            if (part != null)
            {
                writer.WriteStartElement(name);
                part.WriteXml(writer);
                writer.WriteEndElement();
            }
        }

        private static void ReadPart(XmlElement element, IXmlSerializable part)
        {
            // The part's element is parsed again by its own reader, so the part's ReadXml starts
            // on its own element and cannot read past it into its siblings.
            using (XmlReader partReader = XmlReader.Create(new StringReader(element.OuterXml)))
            {
                partReader.MoveToContent();
                part.ReadXml(partReader);
            }
        }

        #endregion
    }
}
