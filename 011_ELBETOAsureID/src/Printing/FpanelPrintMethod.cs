namespace ELBETO.AsureID.Printing
{
    /// <summary>
    /// Which colours of an F panel image are printed when it is turned into a monochrome panel.
    /// </summary>
    public enum FpanelPrintMethod
    {
        PrintDarkColors = 0,
        PrintLightColors = 1
    }
}
