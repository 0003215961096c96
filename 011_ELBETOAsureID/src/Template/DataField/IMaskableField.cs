namespace ELBETO.AsureID.Template.DataField
{
    /// <summary>
    /// Defines capabilities for DataFields that support masking of characters in the field.
    /// </summary>
    public interface IMaskableField
    {
        /// <summary>
        /// Gets (and possibly Sets) whether the field should be masked on / off.
        /// </summary>
        bool MaskPasswordChars { get; set; }
    }
}
