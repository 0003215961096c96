namespace ELBETO.AsureID.DataEntry.Control
{
    /// <summary>
    /// The mode set for a particular DataEntry instance.
    /// </summary>
    public enum DataEntryMode
    {
        /// <summary>
        /// A template is used to display the data for a single dataset at a time.
        /// </summary>
        Template,

        /// <summary>
        /// A data view is used to display data from many datasets simultaneously.
        /// </summary>
        DataView,

        /// <summary>
        /// The applet's name for editing a template's own records.
        /// </summary>
        DataEditor = Template
    }
}
