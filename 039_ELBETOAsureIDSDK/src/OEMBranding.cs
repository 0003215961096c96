/*
 * Builds the folder paths for OEM branding images under AsureIDSDK.InstallPath, computing each
 * path on every read. When InstallPath is the empty string, all four properties return empty
 * rather than a relative path.
 */
namespace ELBETO.AsureID.SDK
{
    public static class OEMBranding
    {
        /// <summary>
        /// With InstallPath C:\SDK this yields C:\SDK\Images\CompanyLogo; the separators are fixed
        /// backslashes in the format string.
        /// </summary>
        public static string CompanyLogoImageDirectory
        {
            get
            {
                return (AsureIDSDK.InstallPath != string.Empty)
                    ? string.Format(@"{0}\Images\CompanyLogo", AsureIDSDK.InstallPath)
                    : string.Empty;
            }
        }
        public static string WizardHeaderImageDirectory
        {
            get
            {
                return (AsureIDSDK.InstallPath != string.Empty)
                    ? string.Format(@"{0}\Images\Wizard\Header", AsureIDSDK.InstallPath)
                    : string.Empty;
            }
        }
        public static string WizardSideBarImageDirectory
        {
            get
            {
                return (AsureIDSDK.InstallPath != string.Empty)
                    ? string.Format(@"{0}\Images\Wizard\Sidebar", AsureIDSDK.InstallPath)
                    : string.Empty;
            }
        }
        public static string SplashScreenImageDirectory
        {
            get
            {
                return (AsureIDSDK.InstallPath != string.Empty)
                    ? string.Format(@"{0}\Images\SplashScreen", AsureIDSDK.InstallPath)
                    : string.Empty;
            }
        }
    }
}
