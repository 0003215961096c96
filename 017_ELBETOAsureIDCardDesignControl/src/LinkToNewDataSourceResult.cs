/*
 * Reports whether linking converted the object, cloned it, or left it unbound.
 */
namespace ELBETO.AsureID.CardDesign.Control
{
    internal enum LinkToNewDataSourceResult
    {
        ObjectConverted,
        ObjectCloned,
        ObjectNotBound
    }
}
