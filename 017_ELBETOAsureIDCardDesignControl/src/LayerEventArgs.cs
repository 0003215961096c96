/*
 * Event data holding the one design layer that an event is about.
 */
using System;
using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    public class LayerEventArgs :EventArgs
    {
        public AsDesignObjectLayer layer;

        public LayerEventArgs(AsDesignObjectLayer inlayer)
        {
            layer = inlayer;
        }
    }
}
