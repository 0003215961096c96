namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Where a design object sits on its card side: the object, its print panel and its index
    /// (z-order) in that panel's layer.
    /// </summary>
    internal class DesignObjectInfo
    {
        internal DesignObjectInfo(AsDesignObjectDrawn designObject, ELBETO.AsureID.Template.PanelType panel, int index)
        {
            DesignObject = designObject;
            Panel = panel;
            Index = index;
        }

        internal AsDesignObjectDrawn DesignObject { get; private set; }
        internal ELBETO.AsureID.Template.PanelType Panel { get; private set; }
        internal int Index { get; private set; }
    }
}
