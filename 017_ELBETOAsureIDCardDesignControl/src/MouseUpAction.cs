/*
 * Outcome of a mouse-up: nothing, a selection change, resize progress, or an added object.
 */
namespace ELBETO.AsureID.CardDesign.Control
{
    internal enum MouseUpAction
    {
        None,
        ObjectSelected,
        ObjectDeselected,
        ContinueResize,
        EndResize,
        ObjectAdded
    }
}
