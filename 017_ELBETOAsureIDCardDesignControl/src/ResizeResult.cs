/*
 * Reports whether a resize began, and whether it sizes a newly added object or is a normal resize.
 */
namespace ELBETO.AsureID.CardDesign.Control
{
    internal enum ResizeResult
    {
        None,
        ResizeStarted,
        AddObjectResize,
        NormalResize
    }
}
