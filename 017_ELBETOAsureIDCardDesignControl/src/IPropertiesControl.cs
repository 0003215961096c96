using System.Windows.Forms;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Interface defines the members that are implemented by an
    /// object properties control
    /// </summary>
    public interface IPropertiesControl
    {
        /// <summary>
        /// Gets the caption of the properties page
        /// </summary>
        string PropertyCaption { get; }
        /// <summary>
        /// Gets the underlying control
        /// </summary>
        System.Windows.Forms.Control PropertyControl { get; }
        /// <summary>
        /// Gets the button that accepts the properties
        /// </summary>
        IButtonControl AcceptButton { get; }
        /// <summary>
        /// Gets the button that cancels the properties
        /// </summary>
        IButtonControl CancelButton { get; }
    }
}
