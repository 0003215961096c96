/*
 * Provides a static gate over LicenseTracker.Instance. Initialize and Install forward to the
 * tracker. The three read-only flags test SystemDisabled and LicenseLevel to decide which SDK
 * features are allowed. Template checks LicenseValid before it opens the database.
 */
using ELBETO.AsureID.Common;

namespace ELBETO.AsureID.SDK
{
    public static class LicenseManager
    {
        public static void Initialize()
        {
            LicenseTracker.Instance.Initialize();
        }

        public static void Install(string licenseKey, string firstName, string lastName, string companyName, string state, string country)
        {
            // The installed version comes from Application.ProductVersion. Two string slots are
            // passed empty and both trailing flags are false.
            LicenseTracker.Instance.InstallLicense(licenseKey, System.Windows.Forms.Application.ProductVersion, firstName, lastName, string.Empty, companyName, state, country, string.Empty, false, false);
        }

        /// <summary>
        /// A disabled system always fails. Otherwise only the Design, DesignEnc, PIVOnly and OEMEnc
        /// levels count; PIVEncoding and ActiveIdentity are not accepted here.
        /// </summary>
        public static bool LicenseValid
        {
            get
            {
                if (!LicenseTracker.Instance.SystemDisabled &&
                    (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.LevelDesign ||
                    LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.LevelDesignEnc ||
                    LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.LevelPIVOnly ||
                    LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.LevelOEMEnc))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Differs from LicenseValid: LevelDesign is excluded and LevelPIVEncoding is included.
        /// </summary>
        public static bool LicenseSupportsEncoding
        {
            get
            {
                return (!LicenseTracker.Instance.SystemDisabled &&
                    (LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.LevelDesignEnc ||
                    LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.LevelOEMEnc ||
                    LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.LevelPIVEncoding ||
                    LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.LevelPIVOnly));
            }
        }
        public static bool LicenseSupportsActiveIdentity
        {
            get 
            {
                return (!LicenseTracker.Instance.SystemDisabled &&
                    LicenseTracker.Instance.LicenseLevel == AsureIDLicenseLevel.LevelActiveIdentity);
            }
        }
    }
}
