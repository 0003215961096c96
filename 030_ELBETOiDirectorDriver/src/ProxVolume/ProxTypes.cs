namespace ELBETO.iDirector.Driver.ProxVolume
{
    /// <summary>
    /// Which reader a prox Driver talks to; the Loader picks it by registry device id.
    /// </summary>
    public enum ProxDriverType
    {
        Fake,
        ELBETO,
        Tortenix
    }

    /// <summary>
    /// Driver property ids; Dummy (0xFF00) is the sentinel-bit property the access-control
    /// application reads.
    /// </summary>
    public enum PropID : ushort
    {
        Dummy = 0xFF00
    }
}
