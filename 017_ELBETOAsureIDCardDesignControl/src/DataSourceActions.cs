/*
 * Tells listeners whether a data source was added or removed.
 */
namespace ELBETO.AsureID.CardDesign.Control
{
    public enum DataSourceActions
    {
        Added,
        Removed
    }
}
