/*
 * Describes one custom data field tied to a plugin by ID, and reads and writes it as attributes of
 * a single XML element. The plugin ID also selects the CustomDataType. The XML attributes mirror
 * the properties except CurrentValue, which is never serialized.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace ELBETO.UniversalProgrammer.Base
{
    [Serializable]
    public class CustomDataInfo : IXmlSerializable
    {
        public CustomDataType CustomDataType
        {
            get
            {
                // IDs 2 to 5 map to the named types; any other ID, including 0 and 1, gives
                // Unique.
                return PluginID == 2 ? CustomDataType.ActivID :
                       PluginID == 3 ? CustomDataType.DiscoverFasCard :
                       PluginID == 4 ? CustomDataType.AdvantFasCard :
                       PluginID == 5 ? CustomDataType.Raw :
                       CustomDataType.Unique;
            }
        }

        public uint PluginID { get; set; }
        public string FieldName { get; set; }
        public bool EnforceUniqueness { get; set; }
        public bool UseElbetoAccessFormat { get; set; }
        public object DefaultValue { get; set; }
        public byte[] CurrentValue { get; set; }
        
        public CustomDataInfo()
        {
        }

        public CustomDataInfo(string name, uint id, object defaultValue) : this(name, id, defaultValue, false)
        {
        }

        public CustomDataInfo(string name, uint id, object defaultValue, bool useElbetoAccesFormat)
        {
            FieldName = name;
            PluginID = id;
            DefaultValue = defaultValue;
            UseElbetoAccessFormat = useElbetoAccesFormat;
        }

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// A missing FieldName comes back null, but a missing or malformed PluginID or
        /// EnforceUniqueness makes uint.Parse or bool.Parse throw. DefaultValue always comes back
        /// as a string: an int 5 written out reads back as "5", and a null default reads back as an
        /// empty string.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            FieldName = reader.GetAttribute("FieldName");
            PluginID = uint.Parse(reader.GetAttribute("PluginID"));
            DefaultValue = reader.GetAttribute("DefaultValue");
            EnforceUniqueness = bool.Parse(reader.GetAttribute("EnforceUniqueness"));
            string preferEncodedValue = reader.GetAttribute("UseElbetoAccessFormat");
            // UseElbetoAccessFormat is optional. When it is absent, the current value is kept,
            // which is false after the default constructor.
            if (!string.IsNullOrEmpty(preferEncodedValue))
            {
                UseElbetoAccessFormat = bool.Parse(preferEncodedValue);
            }
            // Skip moves the reader past the whole element, including any children, as
            // IXmlSerializable requires.
            reader.Skip();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("FieldName", FieldName);
            writer.WriteAttributeString("PluginID", PluginID.ToString());
            writer.WriteAttributeString("DefaultValue", DefaultValue != null ? DefaultValue.ToString() : string.Empty);
            writer.WriteAttributeString("EnforceUniqueness", EnforceUniqueness.ToString());
            // bool.ToString writes "True" or "False", which bool.Parse in ReadXml accepts.
            writer.WriteAttributeString("UseElbetoAccessFormat", UseElbetoAccessFormat.ToString());
        }

        #endregion
    }
}
