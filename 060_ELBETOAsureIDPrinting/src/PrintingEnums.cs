namespace ELBETO.AsureID.Printing
{
    /// <summary>
    /// Which sides of a card print.
    /// </summary>
    public enum PrintSides
    {
        Both = 0,
        Forward,
        Reverse
    }

    /// <summary>
    /// Where a card side is placed on the printed page. The options store the index of the
    /// radio group item (Stretch, Center, No adjustment) as "PrintPosition".
    /// </summary>
    public enum PrintPosition
    {
        WholePage = 0,
        Center = 1,
        NoAdjustment = 2
    }

    /// <summary>
    /// How a card side is drawn. The options store the index of the radio group item (Auto detect,
    /// Native commands, Flatten) as "PrintMethod"; zero chooses from the template content.
    /// </summary>
    public enum PrintMethod
    {
        AutoDetect = 0,
        Standard = 1,
        Flatten = 2
    }

    /// <summary>
    /// The route a print job takes to the printer.
    /// </summary>
    public enum PrintPath
    {
        StandardWindowsPrinting = 0,
        Native,
        Synchronizer
    }

    /// <summary>
    /// Whether the printer has a laser engraver module, once asked.
    /// </summary>
    public enum PrintEngraverAttached
    {
        Unknown = 0,
        AttachedTrue,
        AttachedFalse
    }

    /// <summary>
    /// Which records a print job covers, as the print dialog returns it.
    /// </summary>
    public enum PrintRange
    {
        CurrentRecord = 0,
        AllRecords = 1,
        SelectedRecords = 2,
        /// <summary>The dialog was closed without printing.</summary>
        None = 3,
        Current = CurrentRecord,
        All = AllRecords,
        Selected = SelectedRecords
    }

    /// <summary>
    /// The record range the print dialog starts with. The options store the index of the radio
    /// group item (current, all, selected) as "PrintCardRecords".
    /// </summary>
    public enum PrintCardRecords
    {
        CurrentCard = 0,
        AllCards = 1,
        SelectedCards = 2,
        CurrentRecordOnly = CurrentCard,
        AllRecords = AllCards,
        EntireTemplate = AllCards
    }
}
