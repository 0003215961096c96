/*
 * Keeps the card's design layers, one per print panel, and tracks which layer is current. The
 * constructor subscribes to ItemAdded before adding the five default layers, so every added
 * layer's visibility event is forwarded through LayerVisibilityChanged. The PanelType indexer
 * finds a layer by panel and appends a new one when none matches, so reading it can grow the list.
 */
using System;
using System.ComponentModel;
using System.Linq;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class PrintPanelManager : ChangeReportingList<AsDesignObjectLayer>
    {
        /// <summary>
        /// Raises CurrentLayerChanged only when the layer actually changes; setting the same layer
        /// again is silent. It does not check that the layer is in the list.
        /// </summary>
        [Browsable(false)]
        public AsDesignObjectLayer CurrentLayer
        {
            get
            {
                return m_currentLayer;
            }

            set
            {
                if (m_currentLayer != value)
                {
                    m_currentLayer = value;
                    if (null != CurrentLayerChanged)
                    {
                        CurrentLayerChanged(this, new LayerEventArgs(CurrentLayer));
                    }
                }
            }
        }

        public event EventHandler<LayerEventArgs> CurrentLayerChanged;
        public event EventHandler<LayerEventArgs> LayerVisibilityChanged;

        private AsDesignObjectLayer m_currentLayer = null;

        /// <summary>
        /// The ItemAdded handler is attached first so each default layer is wired. CurrentLayer is
        /// set before any outside listener can subscribe, so no one is notified of the first
        /// choice.
        /// </summary>
        internal PrintPanelManager()
            : base()
        {
            ItemAdded += new ListItemModifiedEventHandler(PrintPanelManager_ItemAdded);
            AsDesignObjectLayer frontLayer = new AsDesignObjectLayer(PanelType.Front);
            this.Add(frontLayer);
            CurrentLayer = frontLayer;
            this.Add(new AsDesignObjectLayer(PanelType.BackPvc));
            this.Add(new AsDesignObjectLayer(PanelType.Magstripe));
            this.Add(new AsDesignObjectLayer(PanelType.Signature));
            this.Add(new AsDesignObjectLayer(PanelType.Takeover));
        }

        /// <summary>
        /// The first layer with a matching panel wins; a missing panel gets a new layer, which
        /// ItemAdded wires like the rest.
        /// </summary>
        public AsDesignObjectLayer this[PanelType panelType]
        {
            get
            {
                foreach (AsDesignObjectLayer layer in this)
                {
                    if (layer.PanelType == panelType)
                    {
                        return layer;
                    }
                }

                AsDesignObjectLayer newLayer = new AsDesignObjectLayer(panelType);
                this.Add(newLayer);
                return newLayer;
            }
        }

        public bool ContainsPanel(PanelType panelType)
        {
            foreach (AsDesignObjectLayer layer in this)
            {
                if (layer.PanelType == panelType)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An object found in no layer reports Front, the same as an object on the Front layer.
        /// </summary>
        public PanelType GetPanelForObject(AsDesignObjectDrawn obj)
        {
            foreach (AsDesignObjectLayer layer in this)
            {
                if (layer.Contains(obj))
                {
                    return layer.PanelType;
                }
            }

            return PanelType.Front;
        }

        private void PrintPanelManager_ItemAdded(object sender, ListItemEventArgs listArgs)
        {
            if (listArgs == null || listArgs.Item == null)
                return;
            listArgs.Item.LayerVisibilityChanged += new EventHandler<LayerEventArgs>(newLayer_LayerVisibilityChanged);
        }

        /// <summary>
        /// Passes the original layer as sender, not this manager.
        /// </summary>
        private void newLayer_LayerVisibilityChanged(object sender, LayerEventArgs e)
        {
            if (LayerVisibilityChanged != null)
            {
                LayerVisibilityChanged(sender, e);
            }
        }
    }
}
