namespace ELBETO.AsureID.Common
{
    /// <summary>
    /// Result of an online licence installation, as shown by the licence manager.
    /// </summary>
    public enum InstallResponse
    {
        Success,
        Invalid,
        Duplicate,
        AlreadyRegistered,
        LicenseServiceUnavailable,
        LicenseServiceUnavailble = LicenseServiceUnavailable
    }
}
