using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.DirectoryServices;
using System.Net;

namespace ELBETO.AsureID.Common
{
    /// <summary>
    /// Checks Windows accounts through advapi32 and the WinNT directory provider.
    /// </summary>
    public class UserAuthentication
    {
        #region Constants
        private const int LOGON32_PROVIDER_DEFAULT = 0;
        private const int LOGON32_PROVIDER_WINNT35 = 1;
        private const int LOGON32_PROVIDER_WINNT40 = 2;
        private const int LOGON32_PROVIDER_WINNT50 = 3;
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_LOGON_NETWORK = 3;
        #endregion Constants

        #region Methods
        [DllImport("Advapi32.dll", SetLastError = true)]
        private static extern bool LookupAccountName(string ServerName, string AccountName, IntPtr Sid, ref int SidSize, StringBuilder DomainName, ref int DomainNameSize, ref short SidUse);

        /// <summary>
        /// The LogonUser function attempts to log a user on to the local computer. The local computer is the computer from which LogonUser was called. You cannot use LogonUser to log on to a remote computer. You specify the user with a user name and domain, and authenticate the user with a plaintext password. If the function succeeds, you receive a handle to a token that represents the logged-on user. You can then use this token handle to impersonate the specified user or, in most cases, to create a process that runs in the context of the specified user.
        /// </summary>
        /// <param name="lpszUsername"> [in] Pointer to a null-terminated string that specifies the name of the user. This is the name of the user account to log on to. If you use the user principal name (UPN) format, user@DNSdomainname, the lpszDomain parameter must be NULL.</param>
		/// <param name="lpszDomain"> [in, optional] Pointer to a null-terminated string that specifies the domain or server. If this parameter is NULL, the user name must be specified in UPN format. If this parameter is ".", the function validates the account by using only the local account database. If omitted, the computer name is assumed. This allows for local accounts to log on when the domain controller is down</param>
		/// <param name="lpszPassword"> [in] Pointer to a null-terminated string that specifies the plaintext password for the user account specified by lpszUsername.</param>
		/// <param name="dwLogonType"> [in] Specifies the type of logon operation to perform.</param>
        /// <param name="dwLogonProvider">[in] Specifies the logon provider.</param>
        /// <param name="phToken">[out] Pointer to a handle variable that receives a handle to a token that represents the specified user. You can use the returned handle in calls to the ImpersonateLoggedOnUser and CreateProcessAsUser functions.</param>
        /// <returns>If the function succeeds, it returns a nonzero value.
        ///          If the function fails, it returns zero. 
        ///          To get extended error information, call GetLastError.
        /// </returns>
        [DllImport("advapi32.dll")]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword,
             int dwLogonType, int dwLogonProvider, ref IntPtr phTopken);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        public static string GetCurrentUserID()
        {
            string ID = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
            if (ID.IndexOf("\\") != -1)
            {
                string[] idsplit = ID.Split('\\');
                ID = idsplit[idsplit.Length - 1];

            }
            return ID;
        }

        public static string GetLocalComputerName()
        {
            return Dns.GetHostName();
        }

        /// <summary>
        /// Returns the result of the second LookupAccountName call, not whether a full name was
        /// found. fullName is filled either way.
        /// </summary>
        public static bool IsUserValid(string userID, ref string fullName)
        {
            IntPtr Domain = System.IntPtr.Zero;
            int SidSize = 0;
            StringBuilder Name;
            int cbName = 0;
            short peUse = 0;
            // This first call passes zero sizes. It fails but writes the required SID and domain
            // name buffer sizes into SidSize and cbName for the second call.
            LookupAccountName(null, userID, Domain, ref SidSize, null, ref cbName, ref peUse);
            Domain = Marshal.AllocHGlobal(SidSize);
            Name = new StringBuilder(cbName);
            bool retVal = LookupAccountName(null, userID, Domain, ref SidSize, Name, ref cbName, ref peUse);
            // If the lookup failed, Name is empty and GetUserFullName falls back to the local
            // machine name.
            fullName = GetUserFullName(userID, Name.ToString());
            return retVal;
        }

        public static string GetUserFullName(string userID, string domainName)
        {
            string fullName = "";

            if (domainName == string.Empty)
            {
                domainName = System.Environment.MachineName;
            }
            try
            {
                DirectoryEntry entry = new DirectoryEntry("WinNT://" + domainName + "/" + userID);
                fullName = entry.Properties["FullName"].Value.ToString();
            }
            catch
            {
            }
            return fullName;
        }

        /// <summary>
        /// A "DOMAIN\name" value in user overrides the domain argument, and pwd then holds the
        /// account name part, not a password. With more than one backslash, only the first two
        /// parts are used.
        /// </summary>
        public static bool Authenticate(string user, string domain, string password)
        {
            string[] userDomain;
            string pwd = "";
            IntPtr accessToken = System.IntPtr.Zero;
            bool returnValue = false;
            try
            {
                userDomain = user.Split("\\".ToCharArray());
                if (userDomain.Length > 1)
                {
                    domain = userDomain[0];
                    pwd = userDomain[1];
                }
                else
                {
                    pwd = userDomain[0];
                }

                // Network logon checks the credentials. The result is true only when LogonUser
                // succeeds.
                returnValue = LogonUser(pwd, domain, password, LOGON32_LOGON_NETWORK, 
                    LOGON32_PROVIDER_DEFAULT, ref accessToken);
                if (accessToken != IntPtr.Zero)
                {
                    CloseHandle(accessToken);
                    accessToken = IntPtr.Zero;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnValue;
        }
        #endregion Methods
    }
}
