/*
 * Reads and writes a list of MiniEncodingApplication entries as XML by hand. The constructor
 * creates an empty list, so ReadXml can append to it straight away. ReadXml consumes the wrapper
 * element and deserializes each matching child. WriteXml writes only the children, since
 * XmlSerializer writes the wrapper element around it.
 */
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
            // Each MiniEncodingApplication child of this element is read in document order; other
            // children are skipped, and the loop ends at this element's end tag, keeping what the
            // list already held.
            bool isEmpty = reader.IsEmptyElement;
            // IsEmptyElement is read before this call because afterwards the reader sits on the
            // next node. An empty element has no end tag, so ReadEndElement below would fail.
            reader.ReadStartElement();
            if (isEmpty)
            {
                return;
            }
            reader.MoveToContent();
            while (reader.NodeType != System.Xml.XmlNodeType.EndElement && reader.NodeType != System.Xml.XmlNodeType.None)
            {
                if (reader.NodeType == System.Xml.XmlNodeType.Element && reader.LocalName == "MiniEncodingApplication")
                {
                    var serializer = new XmlSerializer(typeof(MiniEncodingApplication));
                    var partModule = (MiniEncodingApplication) serializer.Deserialize(reader);
                   MiniEncodingApplications.Add(partModule);
                }
                else
                {
                    reader.Skip();
                }
                // Steps over whitespace and comments, so the loop test sees the next element or
                // the end tag.
                reader.MoveToContent();
            }
            // Consumes the closing tag, leaving the outer reader just past this element.
            reader.ReadEndElement();
        }

        public System.Xml.Schema.XmlSchema GetSchema()
        {
           return null;
        }

        public void WriteXml(System.Xml.XmlWriter writer)
        {
             XmlSerializer partModuleSerializer = new XmlSerializer(typeof(MiniEncodingApplication));
             foreach (var item in MiniEncodingApplications)
             {
                 // Each item is written as a complete element by the same serializer type that
                 // ReadXml uses to read it back.
                 partModuleSerializer.Serialize(writer, item);
             }
        }
    }
}
