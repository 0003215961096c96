/*
 * Defines two underlying values; DataModified and SelectionAdvisory are aliases equal to 0 and 1.
 */
namespace ELBETO.AsureID.UserConfig.Control
{
    public enum UserEventCategories
    {
        dataModified = 0,
        DisableChangePassword = 1,
        DataModified = dataModified,
        SelectionAdvisory = DisableChangePassword
    }
}
