/*
 * Tells apart a plain save, a save-as and a bind operation.
 */
namespace ELBETO.AsureID.CardDesign.Control
{
    internal enum SaveType
    {
        Save,
        SaveAs,
        Bind
    }
}
