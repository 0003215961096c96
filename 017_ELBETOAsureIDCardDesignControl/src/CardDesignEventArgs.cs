using System;
using System.Collections.Generic;
using System.Drawing;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Raised when a design object is added to, removed from or modified on a card side.
    /// </summary>
    public class ObjectModifiedEventArgs : EventArgs
    {
        public ObjectModifiedEventArgs(AsDesignObject modifiedObject, ObjectAction action, ELBETO.AsureID.Template.Side side)
        {
            ModifiedObject = modifiedObject;
            Action = action;
            Side = side;
        }

        public AsDesignObject ModifiedObject { get; private set; }
        public ObjectAction Action { get; private set; }
        public ELBETO.AsureID.Template.Side Side { get; private set; }
    }

    /// <summary>
    /// Raised when the selection on a card side changes.
    /// </summary>
    public class ObjectsSelectedArgs : EventArgs
    {
        public ObjectsSelectedArgs(DesignObjectList selectedObjects, AsCardSideControl cardSide)
        {
            SelectedObjects = selectedObjects;
            CardSide = cardSide;
        }

        public DesignObjectList SelectedObjects { get; private set; }
        public AsCardSideControl CardSide { get; private set; }
    }

    /// <summary>
    /// Raised at the stages of a drag and drop of design objects; DragObjects holds the undo
    /// snapshot of the dragged objects.
    /// </summary>
    public class DragDropEventArgs : EventArgs
    {
        public DragDropEventArgs(AsCardSideControl cardSide, DesignObjectList dragObjects)
        {
            CardSide = cardSide;
            DragObjects = dragObjects;
        }

        public AsCardSideControl CardSide { get; private set; }
        public DesignObjectList DragObjects { get; private set; }
    }

    /// <summary>
    /// Zoom and visible card area of a card side, in the side's graphics unit.
    /// </summary>
    public class CardViewPropertiesEventArgs : EventArgs
    {
        public CardViewPropertiesEventArgs(float zoomFactor, RectangleF viewArea, GraphicsUnit unit)
        {
            ZoomFactor = zoomFactor;
            ViewArea = viewArea;
            Unit = unit;
        }

        public float ZoomFactor { get; private set; }
        public RectangleF ViewArea { get; private set; }
        public GraphicsUnit Unit { get; private set; }
    }

    /// <summary>
    /// Raised when the background list of a card side changes.
    /// </summary>
    public class BackgroundModifiedEventArgs : EventArgs
    {
        public BackgroundModifiedEventArgs(IList<AsCardSideControl.Background> backgrounds)
        {
            Backgrounds = backgrounds;
        }

        public IList<AsCardSideControl.Background> Backgrounds { get; private set; }
    }
}
