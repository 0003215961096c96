/*
 * One side of a card: its card size, an optional custom size, background objects, and a list of
 * object layers keyed by printer panel. Both lists are created once and have no setters, so XML
 * deserialization fills them through their getters. AsCard accepts a page only when its CardType
 * matches the card's, and AsCard later keeps the two in step.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing;
using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.Template
{
    [Serializable]
    [XmlRoot(ElementName = "Page", Namespace = "http://asureid.net/schema")]
	public class AsPage
	{
        private CardSize m_cardType = CardSize.CR80;
        private Size _customCardSize = Size.Empty;
        private List<TemplateObjectBackground> m_backgroundObjects = new List<TemplateObjectBackground>();
        private AsObjectLayerIndexer m_objectLayerList = new AsObjectLayerIndexer();

        /// <summary>
        /// Repeats the CR80 default that the field initializer already gives.
        /// </summary>
        public AsPage()
        {
            m_cardType = CardSize.CR80;
        }
        
        public AsPage(CardSize cardType)
		{
            m_cardType = cardType;
		}
		
        /// <summary>
        /// Starts the page with one empty layer for the given panel.
        /// </summary>
        public AsPage(CardSize cardType, PanelType panelType)
		{
            m_cardType = cardType;
            m_objectLayerList.Add(new AsObjectLayer(panelType));
		}


        public CardSize CardType
		{
			get { return m_cardType; }
			set { m_cardType = value; }
		}

        public Size CustomCardSize
        {
            get { return _customCardSize; }
            set { _customCardSize = value; }
        }

        [XmlElement("CardLayer")]
        public AsObjectLayerIndexer Layers
        {
            get { return m_objectLayerList; }
        }

        [XmlElement("Background")]
        public List<TemplateObjectBackground> BackgroundObjects
		{
            get { return m_backgroundObjects; }
		}
	}
}
