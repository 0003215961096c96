namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Selects which tab of the card properties dialog is shown.
    /// </summary>
    public enum CardPropertiesTabType
    {
        DataFieldTab,
        TechnologyTab,
        PanelsTab,
        /// <summary>
        /// No tab page selected
        /// </summary>
        None = -1,
        /// <summary>
        /// Alias of TechnologyTab
        /// </summary>
        Technology = TechnologyTab
    }
}
