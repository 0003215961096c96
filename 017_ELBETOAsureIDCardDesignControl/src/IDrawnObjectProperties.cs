using ELBETO.AsureID.CardDesign.Control;
using System.Drawing;
using ELBETO.AsureID.Template;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Interface for Drawn Objects Properties Page
    /// </summary>
    public interface IDrawnObjectProperties
    {
        /// <summary>
        /// Gets/sets the display condition
        /// </summary>
        TemplateBooleanExpression DisplayCondition { get; set; }
        /// <summary>
        /// Gets/sets the visibility of this object
        /// </summary>
        FieldVisibility Visibility { get; set;  }
        /// <summary>
        /// Gets/sets the frame color.  This value will be null if a frame is not active.
        /// </summary>
        Color? FrameColor { get; set; }
        /// <summary>
        /// Gets/sets the frame width
        /// </summary>
        uint FrameWidth { get; set; }
        /// <summary>
        /// Gets/sets the fill color.  This value will be null if the object is not filled.
        /// </summary>
        Color? FillColor { get; set; }
        /// <summary>
        /// Gets/sets the size of the object
        /// </summary>
        Rectangle Coordinates { get; set; }
        /// <summary>
        /// Gets/sets the panel of the object
        /// </summary>
        PanelType Panel { get; set; }
    }
}
