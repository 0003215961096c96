using System;

namespace ELBETO.AsureID.License
{
    /// <summary>
    /// Add-on options a licence file carries as bit flags next to its level.
    /// </summary>
    [Flags]
    public enum AddOnLicenses
    {
        None = 0,
        Sasi = 1
    }
}
