namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Toolbar state; what object you can add.
    /// </summary>
    public enum ToolState
    {
        /// <summary>
        /// Arrow can be used to modify objects and modes.
        /// </summary>
        Arrow,
        /// <summary>
        /// Barcode is added to the card image.
        /// </summary>
        Barcode,
        /// <summary>
        /// Text is added to the card image.
        /// </summary>
        Text,
        /// <summary>
        /// Data source field is added to the card
        /// </summary>
        DataField,
        /// <summary>
        /// Compound data field is added
        /// </summary>
        CompoundField,
        /// <summary>
        /// A rich text field can be added.
        /// </summary>
        RichText,
        /// <summary>
        /// Line is added to the card image.
        /// </summary>
        Line,
        /// <summary>
        /// Magstripe is added to the card image.
        /// </summary>
        Magstripe,
        /// <summary>
        /// Polyline is added to the card image.
        /// </summary>
        Polyline,
        /// <summary>
        /// Rectangle is added to the card image.
        /// </summary>
        Rectangle,
        /// <summary>
        /// Circle is added to the card image.
        /// </summary>
        Ellipse,
        /// <summary>
        /// An Image can be added.
        /// </summary>
        Image,
        /// <summary>
        /// A Portrait Segment can be added.
        /// </summary>
        Portrait,
        /// <summary>
        /// A signature block can be added.
        /// </summary>
        Signature,
        /// <summary>
        /// A fingerprint can be added.
        /// </summary>
        Fingerprint,

        /// <summary>
        /// Names callers use for the tools above.
        /// </summary>
        Pointer = Arrow,
        TOOL_SELECT = Arrow,
        TOOL_INSERT_BARCODE = Barcode,
        TOOL_INSERT_TEXT = Text,
        TOOL_INSERT_DATA_FIELD = DataField,
        Field = DataField,
        TOOL_INSERT_COMPOUND_DATA = CompoundField,
        TOOL_INSERT_RICH_TEXT = RichText,
        TOOL_INSERT_LINE = Line,
        TOOL_INSERT_POLY = Polyline,
        TOOL_INSERT_RECT = Rectangle,
        TOOL_INSERT_ELLIPSE = Ellipse,
        TOOL_INSERT_IMAGE = Image,
        ImageField = Image,
        TOOL_INSERT_PHOTO_FIELD = Portrait,
        TOOL_INSERT_SIGNATURE = Signature,
        TOOL_INSERT_FINGERPRINT = Fingerprint
    }
}
