namespace ELBETO.AsureID.License
{
    /// <summary>
    /// Answer of the licence server to an installation request. The values match
    /// <see cref="ELBETO.AsureID.Common.InstallResponse"/> member for member.
    /// </summary>
    public enum InstallLicenseResponse
    {
        Success = Common.InstallResponse.Success,
        Invalid = Common.InstallResponse.Invalid,
        Duplicate = Common.InstallResponse.Duplicate,
        AlreadyRegistered = Common.InstallResponse.AlreadyRegistered,
        LicenseServiceUnavailable = Common.InstallResponse.LicenseServiceUnavailable
    }
}
