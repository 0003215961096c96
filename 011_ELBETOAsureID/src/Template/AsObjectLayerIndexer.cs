/*
 * A list of printer-panel layers. GetFirstLayerOfType searches in list order and returns the first
 * layer with the requested PanelType, or null when none matches.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ELBETO.AsureID.Template
{
    /// <summary>
    /// A list of layers
    /// </summary>
    public class AsObjectLayerIndexer : List<AsObjectLayer>
    {
        public AsObjectLayer GetFirstLayerOfType(PanelType panelType)
        {
            foreach (AsObjectLayer layer in this)
            {
                if (layer.PanelType == panelType)
                {
                    return layer;
                }
            }
            return null;
        }
    }
}
