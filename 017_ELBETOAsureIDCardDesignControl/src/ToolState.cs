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
        Fingerprint
    }
}
