/*
 * Implemented by trees that refresh their chip applications from a given technology object.
 */
namespace ELBETO.AsureID.CardDesign.Control
{
    using System.Runtime.CompilerServices;

    public interface ITechnologyTree
    {
        void UpdateChipApplications(IDesignObjectTechnology technologyObject);
    }
}
