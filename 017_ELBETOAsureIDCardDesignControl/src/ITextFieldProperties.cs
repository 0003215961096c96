using System.Drawing;
using ELBETO.AsureID.Template.DataField;
using DataField = ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Text-specific properties of a text-enabled card design object.
    /// </summary>
    public interface ITextFieldProperties : IDrawnObjectProperties
    {
        /// <summary>
        /// Gets/sets the field type
        /// </summary>
        DataField.DataFieldType FieldType { get; set; }
        /// <summary>
        /// Gets/sets the field name, displayed on the back side
        /// </summary>
        string FieldName { get; set; }
        /// <summary>
        /// Gets/sets the font name
        /// </summary>
        string FontName { get; set; }
        /// <summary>
        /// Gets/sets the font height
        /// </summary>
        float FontHeight { get; set; }
        /// <summary>
        /// Gets/sets the font color
        /// </summary>
        Color FontColor { get; set; }
        /// <summary>
        /// Gets/sets the font style
        /// </summary>
        FontStyle FontStyle { get; set; }
        /// <summary>
        /// Gets/sets the horizontal text alignment
        /// </summary>
        StringAlignment HAlign { get; set; }
        /// <summary>
        /// Gets/sets the vertical text alignment
        /// </summary>
        StringAlignment VAlign { get; set; }
        /// <summary>
        /// Gets/sets whether static text is increased/decreased to match the font height
        /// </summary>
        bool AutoSizeStaticText { get; set; }
        /// <summary>
        /// Gets/sets whether the text is reduced to fit the size of the field
        /// </summary>
        bool ReduceFontSizeToFit { get; set; }
        /// <summary>
        /// Gets/sets whether the text is word-wrapped
        /// </summary>
        bool WordWrap { get; set; }
        /// <summary>
        /// Gets/sets the angle of the rotation
        /// </summary>
        int RotationAngle { get; set; }
        /// <summary>
        /// Gets/sets the pen unique ID used to draw this object, -1 if standard pen is used
        /// </summary>
        long PenId { get; set; }
    }
}
