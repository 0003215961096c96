namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Selects which tab of the card properties dialog is shown.
    /// </summary>
    public enum CardPropertiesTabType
    {
        DataFieldTab,
        TechnologyTab,
        PanelsTab
    }
}
