using ELBETO.AsureID.Template;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Defines the required members of a Card Design applet.
    /// </summary>
    public interface ICardDesignApplet : ITemplate
    {
        /// <summary>
        /// Gets/sets the active template
        /// </summary>
        string ActiveTemplate { get; set; }
        /// <summary>
        /// Gets/sets whether the card design has been modified since the last save.
        /// </summary>
        bool AppletModified { get; set; }
        /// <summary>
        /// If the card design has been modified since the last save, prompt
        /// the users whether to cancel and save (yes), not save (no) and cancel
        /// the proceeding action, or not save (no) and continue the proceeding
        /// action (cancel).
        /// </summary>
        /// <returns>Whether the proceeding action should cancel</returns>
        bool PromptToSaveBeforeProceeding();
        /// <summary>
        /// Sets the physical card properties
        /// </summary>
        /// <param name="size">Size of the card</param>
        /// <param name="cardSides">Number of sides of the card</param>
        /// <param name="orientation">Card orientation</param>
        /// <param name="userAction">Whether this action was performed by the user</param>
        void SetCardProperties(CardSize size, CardNumberOfSides cardSides, CardOrientation orientation, bool userAction);
    }
}
