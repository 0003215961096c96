/*
 * Groups the template objects printed by one printer panel, with CYM_PANEL as the default. The
 * object list is created once and has no setter, so XmlSerializer fills it through the getter.
 */
using System.Xml;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Template
{
    /// <summary>
    /// A layer of objects on the card that are all printed 
    /// by a certain panel.
    /// </summary>
    public class AsObjectLayer
    {
        private PanelType m_panelType = PanelType.CYM_PANEL;
        private TemplateObjectCollection m_templateObjects = new TemplateObjectCollection();

        public AsObjectLayer()
        {
        }

        public AsObjectLayer(PanelType panelType)
        {
            m_panelType = panelType;
        }

        /// <summary>
        /// Copies each object reference out of the card panel, so both collections share the same
        /// objects.
        /// </summary>
        public AsObjectLayer(PanelType panelType, CardTemplate.CardPanel cardPanel)
        {
            m_panelType = panelType;
            foreach (SerializableObject so in cardPanel)
                m_templateObjects.Add(so);
        }

        public PanelType PanelType
        {
            get { return m_panelType; }
            set { m_panelType = value; }
        }

        [XmlElement("CardObject")]
        public TemplateObjectCollection TemplateObjects
        {
            get { return m_templateObjects; }
        }
	}
}
