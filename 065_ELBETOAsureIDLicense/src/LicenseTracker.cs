namespace ELBETO.AsureID.License
{
    /// <summary>
    /// The licence library's name for the licence state of the process: the one
    /// <see cref="ELBETO.AsureID.Common.LicenseTracker"/>.
    /// </summary>
    public static class LicenseTracker
    {
        public static Common.LicenseTracker Instance
        {
            get { return Common.LicenseTracker.Instance; }
        }
    }
}
