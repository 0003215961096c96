/*
 * Two access levels, 40 and 100. PowerUser and Administrator are alias names for them.
 */
namespace ELBETO.UniversalProgrammer.Base
{
    public enum OperatingRole
    {
        Operator = 40,
        Admin = 100,
        PowerUser = Operator,
        Administrator = Admin
    }
}
