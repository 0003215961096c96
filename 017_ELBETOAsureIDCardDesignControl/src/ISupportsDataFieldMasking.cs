using System.Windows.Forms;

namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Indicates whether a class supports the MaskField property
    /// </summary>
    internal interface ISupportsDataFieldMasking
    {
        /// <summary>
        /// Gets/sets whether the "Mask Field to form State" checkbox is enabled
        /// </summary>
        bool EnableMaskFieldCheckbox { get; set; }
    }
}
