using System.Xml;

namespace ELBETO.AsureID.Xml
{
    /// <summary>
    /// Helpers for the hand-written parts of the template XML.
    /// </summary>
    public static class XmlUtils
    {
        /// <summary>
        /// Writes &lt;tag&gt; holding text as a CDATA section, in the namespace of the enclosing
        /// element; a null text gives an empty element.
        /// </summary>
        public static void AddTaggedCDATANode(XmlWriter writer, string tag, string text)
        {
            writer.WriteStartElement(tag);
            if (text != null)
                writer.WriteCData(text);
            writer.WriteEndElement();
        }
    }
}
