/*
 * Outcome of SAM authentication, starting at Unknown as 0.
 */
namespace ELBETO.UniversalProgrammer.Base
{
    public enum SamAuthenticationStatus
    {
        Unknown = 0,
        DefaultAdminKeys = 1,
        OverriddenAdminKeys = 2,
        Failed = 3
    }
}
