// Stand-in for the licence server client (LicenseProxy of the licence library). The licence
// server cannot be reached here, so this stand-in refuses everything: no licence file, key,
// offline response or alternate-mode hash is ever accepted, and no level is unlocked. The
// application stays in its trial as LicenseTracker keeps it.
using System.Collections.Generic;

namespace ELBETO.AsureID.License
{
    /// <summary>
    /// Licence server client that always refuses.
    /// </summary>
    public class LicenseProxy
    {
        public static readonly LicenseProxy Instance = new LicenseProxy();

        private LicenseProxy()
        {
        }

        /// <summary>
        /// The installed licence keys: none.
        /// </summary>
        public IEnumerable<string> Lics
        {
            get { return new string[0]; }
        }

        /// <summary>
        /// No licence file is valid. LicenseTracker reads the outputs as (level, trial mode, add-ons,
        /// hardware check failed, hardware id); the iDirector's DirReg as (level, expired, duration,
        /// trial, expiry date). Either way: level 0 (trial), trial mode / expired, no add-ons, no
        /// hardware failure to report, no id or date.
        /// </summary>
        public void ParseLicenseFile(string licenseFile, out int licenseLevel, out bool trialMode, out int addOnLicenses,
            out bool hardwareCheckFailed, out string hardwareId)
        {
            licenseLevel = 0;
            trialMode = true;
            addOnLicenses = 0;
            hardwareCheckFailed = false;
            hardwareId = string.Empty;
        }

        /// <summary>
        /// No alternate-mode hash is recognised.
        /// </summary>
        public string CheckAiModeHash(string hash)
        {
            return null;
        }

        /// <summary>
        /// No alternate-mode hash is recognised.
        /// </summary>
        public string CheckElModeHash(string hash)
        {
            return null;
        }

        /// <summary>
        /// There is no licence server: the installation is refused and no licence file is given.
        /// </summary>
        public InstallLicenseResponse InstallLicense(string licenseKey, out string newLicenseFile, string version, string firstName,
            string lastName, string email, string companyName, string state, string country, string printerModel,
            bool subscribeNewsletter, bool subscribeSurvey)
        {
            newLicenseFile = null;
            return InstallLicenseResponse.LicenseServiceUnavailable;
        }

        /// <summary>
        /// No offline request is made: the empty result tells the caller the key was refused.
        /// </summary>
        public string BeginOfflineRegistration(string licenseKey)
        {
            return string.Empty;
        }

        /// <summary>
        /// No offline response is accepted.
        /// </summary>
        public bool CompleteOfflineRegistration(string offlineResponseKey, out string newLicenseFile)
        {
            newLicenseFile = null;
            return false;
        }

        /// <summary>
        /// Nothing was activated, so nothing is deactivated.
        /// </summary>
        public bool DeactivateLicense(string licenseFile)
        {
            return false;
        }
    }
}
