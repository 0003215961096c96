using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Template.Objects
{
    [Serializable]
    [XmlRoot(ElementName = "ActiveApplications")]
    public class ActiveApplications :IXmlSerializable
    {
        [XmlElement(ElementName = "MiniEncodingApplication")]
        public List<MiniEncodingApplication> MiniEncodingApplications { get; set; }

        public ActiveApplications()
        {
            MiniEncodingApplications = new List<MiniEncodingApplication>();
        }

        public void ReadXml(System.Xml.XmlReader reader)
        {
            // Each match moves the reader onto a MiniEncodingApplication element anywhere after
            // the current position, so entries are collected in document order; when none is left
            // the loop ends and the list keeps what it already held.
            while (reader.ReadToFollowing("MiniEncodingApplication"))
            {
                    var serializer = new XmlSerializer(typeof(MiniEncodingApplication));
                    var partModule = (MiniEncodingApplication) serializer.Deserialize(reader);
                   MiniEncodingApplications.Add(partModule);
            }
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
           // Returning null is what IXmlSerializable expects when no schema is supplied.
           return null;
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
             XmlSerializer partModuleSerializer = new XmlSerializer(typeof(MiniEncodingApplication));
             foreach (var item in MiniEncodingApplications)
             {
                 // Each item is written as its own MiniEncodingApplication element, which ReadXml
                 // looks for by that name.
                 partModuleSerializer.Serialize(writer, item);
             }
        }
    }
}
