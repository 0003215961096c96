namespace ELBETO.AsureID.Core.Enums
{
    /// <summary>
    /// How a text pen fills its characters (TextPenConfig.HatchStyle, 1 to 2); the names are the
    /// items of the text pen dialog's hatch style list.
    /// </summary>
    public enum LaserTextPenHatchStyle
    {
        Continous = 1,
        Minimal = 2
    }
}
