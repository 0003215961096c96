using System.Linq;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Specifies an action performed from the GUI
    /// </summary>
    public enum ObjectAction
    {
        /// <summary>
        /// Add an object
        /// </summary>
        Add,
        /// <summary>
        /// Remove an object
        /// </summary>
        Remove,
        /// <summary>
        /// Modify an object
        /// </summary>
        Modified,
        /// <summary>
        /// Alias of Add
        /// </summary>
        Added = Add,
        /// <summary>
        /// Alias of Add
        /// </summary>
        Created = Add,
        /// <summary>
        /// Alias of Remove
        /// </summary>
        Deleted = Remove,
    }
}
