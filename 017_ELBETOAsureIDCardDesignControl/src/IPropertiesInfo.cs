namespace ELBETO.AsureID.CardDesign.Control
{
    /// <summary>
    /// Per-object options handed to a design object's properties dialog (see PropertiesInfo).
    /// </summary>
    internal interface IPropertiesInfo
    {
    }
}
