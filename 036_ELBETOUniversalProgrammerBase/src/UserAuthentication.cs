using System;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// The AsureID user the encoder works for: set at log-on, checked for the operating role and
    /// when a SAM login asks for the user's password again.
    /// </summary>
    public static class UserAuthentication
    {
        public static UserCredential CurrentUser { get; private set; }

        /// <summary>
        /// Makes the user the current encoder user; administrators get the Admin role, others the
        /// Operator role.
        /// </summary>
        public static UserCredential AuthenticateAsureIdUser(string userName, string password, bool isAdministrator)
        {
            CurrentUser = new UserCredential(userName, password, (int)(isAdministrator ? OperatingRole.Admin : OperatingRole.Operator));
            return CurrentUser;
        }

        /// <summary>
        /// True when the current user's role is at least the one asked for.
        /// </summary>
        public static bool SecurityLevelCheck(OperatingRole role)
        {
            return CurrentUser != null && CurrentUser.Role >= role;
        }

        /// <summary>
        /// True when name and password are those of the current user (names ignore case).
        /// </summary>
        public static bool AuthenticateUser(string userName, string password)
        {
            return CurrentUser != null && string.Equals(CurrentUser.Username, userName, StringComparison.OrdinalIgnoreCase)
                && CurrentUser.Password == password;
        }
    }
}
