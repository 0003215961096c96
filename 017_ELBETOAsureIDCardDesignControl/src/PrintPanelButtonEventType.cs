namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Indicates the type of print panel button event
    /// </summary>
    public enum PrintPanelButtonEventType
    {
        /// <summary>
        /// The button has been activated (enabled)
        /// </summary>
        Activated,
        /// <summary>
        /// The button has been deactivated (disabled)
        /// </summary>
        Deactivated,
        /// <summary>
        /// The button has been toggled on (applicable only to toggle buttons)
        /// </summary>
        Checked,
        /// <summary>
        /// The button has been toggled off (applicable only to toggle buttons)
        /// </summary>
        Unchecked,
        /// <summary>
        /// Alias of Checked
        /// </summary>
        Enabled = Checked,
        /// <summary>
        /// Alias of Unchecked
        /// </summary>
        Disabled = Unchecked
    }
}
