using ELBETO.AsureID.Template.Objects;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Defines the properties required by a card design technology
    /// control object.
    /// </summary>
    internal interface ITechnologyInfoContainer
    {
        /// <summary>
        /// Gets the internal technology object on which this control operates
        /// </summary>
        IDesignObjectTechnology DesignTechnology { get; }
    }
}
