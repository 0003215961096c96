namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Indicates whether the displayed image is the front side or
    /// back side
    /// </summary>
    public enum CardView
    {
        /// <summary>
        /// Displays the front view
        /// </summary>
        FrontSide,
        /// <summary>
        /// Displays the back view
        /// </summary>
        BackSide,
        /// <summary>
        /// Displays both sides of the card
        /// </summary>
        DualSide,
        /// <summary>
        /// Aliases used by the applet
        /// </summary>
        Front = FrontSide,
        Back = BackSide,
        Dual = DualSide,
        DualSideView = DualSide,
        CardViewBothSides = DualSide
    }
}
