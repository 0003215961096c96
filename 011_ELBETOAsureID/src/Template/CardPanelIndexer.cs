/*
 * Holds card panels in a list and finds the first one whose PanelType equals the requested type,
 * returning null when none matches.
 */
using System.Collections.Generic;

namespace ELBETO.AsureID.Template
{
    public class CardPanelIndexer : List<ICardPanel> 
    {
        public ICardPanel GetPanelOfType(PanelType panelType)
        {
            foreach (ICardPanel panel in this)
            {
                if (panel.PanelType == panelType)
                {
                    return panel;
                }
            }
            return null;
        }
    }
}
