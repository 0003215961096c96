using System.Drawing;
using System.Windows.Forms;
using ELBETO.AsureID.Template.DataField;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Interface is implemented by controls used to control
    /// text objects.
    /// </summary>
    public interface ITextPropertiesControl : ITextFieldProperties
    {
        /// <summary>
        /// Gets the underying control
        /// </summary>
        ICancelablePropertiesControl Control { get; }
        /// <summary>
        /// Gets/sets the font's unit of measure
        /// </summary>
        GraphicsUnit ViewGraphicsUnit { get; set; }
        /// <summary>
        /// Allows the text control to provide some form post-painting operations
        /// </summary>
        /// <remarks>
        /// The TextProperties control requires a means to react to the "form is shown" event
        /// to resize the parent form.  The Form.Shown event is asynchronous, however, so we
        /// have to call it to do resizing after it has been shown.
        /// </remarks>
        void ParentFormShown(Form form);
    }
}
