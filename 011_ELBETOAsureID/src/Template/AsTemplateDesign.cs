/*
 * Root of a saved template design: the template_design element holds one Card element per AsCard,
 * in list order. The Cards list has no setter, so deserialization adds cards through the getter.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace ELBETO.AsureID.Template
{
    [Serializable]
    [XmlRoot(ElementName="template_design", Namespace="http://asureid.net/schema")]
	public class AsTemplateDesign
	{
        private List<AsCard> m_cards = new List<AsCard>();
		
        [XmlElement(ElementName="Card", Namespace="http://asureid.net/schema")]
        public List<AsCard> Cards
        {
            get { return m_cards; }
        }

        public AsTemplateDesign()
        {
        }
	}
}
