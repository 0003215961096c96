/*
 * Tells apart cut, copy and drag-and-drop as the kind of transfer under way.
 */
namespace ELBETO.AsureID.CardDesign.Control
{
    public enum ClipboardOperation
    {
        Cut,
        Copy,
        DragDrop
    }
}
