using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using ELBETO.UniversalProgrammer.Base;
using QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer;

namespace ELBETO.UniversalProgrammer.iClassUniversalPlugin
{
    /// <summary>
    /// Where an iCLASS work instruction keeps custom data: the card configuration it expects
    /// (or gives a blank card) and the selected application areas. Its XML holds the settings as
    /// attributes and one iClassMemoryMapLocation element per selected area.
    /// </summary>
    [Serializable]
    public class iClassMemoryMapConfig : IMemoryMapConfig
    {
        /// <summary>
        /// The application area of the ELBETO access application (book 0, page 0, area 1); custom
        /// data never goes there.
        /// </summary>
        public static readonly iClassMemoryMapLocation DefaultElbetoAccessAppLocation = new iClassMemoryMapLocation();

        public iClassMemoryMapConfig()
        {
            CardConfiguration = PicopassConfiguration.Type_2k2;
            SelectedMemoryLocations = new iClassMemoryMapLocation[0];
        }

        /// <summary>
        /// The configuration a blank card gets, and a configured card is checked against.
        /// </summary>
        public PicopassConfiguration CardConfiguration { get; set; }

        /// <summary>
        /// True when cards must already be configured; blank cards are then refused.
        /// </summary>
        public bool ExpectsConfiguredCard { get; set; }

        public iClassMemoryMapLocation[] SelectedMemoryLocations { get; set; }

        /// <summary>
        /// The bytes of custom data the selected areas hold (the access application's area
        /// excluded).
        /// </summary>
        public uint GetCustomFileSize()
        {
            uint blocks = 0;
            foreach (iClassMemoryMapLocation location in SelectedMemoryLocations)
            {
                if (!location.IsInSameAppArea(DefaultElbetoAccessAppLocation))
                    blocks += location.EndBlockNumber - location.StartBlockNumber + 1;
            }
            return blocks * GetBlockSize();
        }

        public uint GetBlockSize()
        {
            return iClassMemoryMapLocation.ICLASS_BLOCK_SIZE;
        }

        public XmlSchema GetSchema()
        {
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            XElement element = (XElement)XNode.ReadFrom(reader);
            CardConfiguration = (PicopassConfiguration)Enum.Parse(typeof(PicopassConfiguration), (string)element.Attribute("CardConfiguration"));
            ExpectsConfiguredCard = (bool?)element.Attribute("ExpectsConfiguredCard") ?? false;
            List<iClassMemoryMapLocation> locations = new List<iClassMemoryMapLocation>();
            foreach (XElement child in element.Elements())
            {
                if (child.Name.LocalName != "iClassMemoryMapLocation")
                    continue;
                using (XmlReader childReader = child.CreateReader())
                {
                    childReader.MoveToContent();
                    iClassMemoryMapLocation location = new iClassMemoryMapLocation();
                    location.ReadXml(childReader);
                    locations.Add(location);
                }
            }
            SelectedMemoryLocations = locations.ToArray();
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("CardConfiguration", CardConfiguration.ToString());
            writer.WriteAttributeString("ExpectsConfiguredCard", ExpectsConfiguredCard ? "true" : "false");
            foreach (iClassMemoryMapLocation location in SelectedMemoryLocations)
            {
                writer.WriteStartElement("iClassMemoryMapLocation", "http://encoder.example/schema");
                location.WriteXml(writer);
                writer.WriteEndElement();
            }
        }
    }
}
