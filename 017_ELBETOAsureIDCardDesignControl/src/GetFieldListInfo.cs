/*
 * Callback that returns a field name and its picklist through out parameters.
 */
namespace ELBETO.AsureID.CardDesign.Control
{
    public delegate void GetFieldListInfo(out string fieldName, out string[] picklist);
}
