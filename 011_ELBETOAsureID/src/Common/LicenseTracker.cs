/*
 * Works out which product edition the application runs as and keeps that answer in one shared
 * instance for the rest of the program. Initialize is the entry point. It first looks for an
 * alternate operation value in the registry. Only when neither proxy check matches does it fall
 * back to InitInternal, which parses the stored license and, in trial mode, reconciles the install
 * date and counts the days left. The stored license is read and written through GetLicenseFile and
 * SaveLicenseFile: these use a file under the user data folder and fall back to the License
 * setting. The properties only read fields that these calls set, so until Initialize runs they
 * report the field defaults.
 */
using System;
using System.Collections.Generic;
using ELBETO.AsureID.License;
using System.Security.Cryptography;
using System.IO;

namespace ELBETO.AsureID.Common
{
    public class LicenseTracker
    {
        /// <summary>
        /// The fields are volatile, so a read on another thread sees the latest write to each one.
        /// They are written one by one, though, not as a single unit.
        /// </summary>
        private volatile AsureIDLicenseLevel _licenseLevel;
        /// <summary>
        /// Starts true, so TrialMode reports trial until a license is parsed or an alternate mode
        /// matches.
        /// </summary>
        private volatile bool _trialMode = true;
        private volatile bool _systemDisabled;
        private volatile int _trialDaysRemaining;
        private volatile AddOnLicenses _addOnLicenses;

        /// <summary>
        /// License content is kept as a single line in this file. The License setting is the second
        /// store, used when the file can't be read or written.
        /// </summary>
        private readonly string LICENSE_FILE_PATH = Path.Combine(Global.AppDataUserPath, "AsureID.lic");

        /// <summary>
        /// Compared in Initialize with the values returned by the proxy checks; a match selects the
        /// edition for that check.
        /// </summary>
        private const string EASY_LOBBY_HASH = "5926bbc1-9669-4e08-a235-e78df71f20b6";
        private const string ACTIV_IDENTITY_HASH = "6535b20b-cafe-485f-b545-8c74fef33c88";

        /// <summary>
        /// Created once by the static constructor. The private constructor keeps other code from
        /// making more instances.
        /// </summary>
        public static readonly LicenseTracker Instance;        

        #region Properties
        public AsureIDLicenseLevel LicenseLevel
        {
            get { return _licenseLevel; }
        }

        public bool TrialMode
        {
            get { return _trialMode; }
        }

        public bool SystemDisabled
        {
            get { return _systemDisabled; }
        }

        public int TrialDaysRemaining
        {
            get { return _trialDaysRemaining; }
        }

        public List<string> LicenseKeys
        {
            // Builds a new list on each call, so callers can change it without touching the
            // proxy's collection.
            get { return new List<string>(LicenseProxy.Instance.Lics); }
        }

        /// <summary>
        /// Check whether PelveRo option is available.
        /// </summary>
        public bool PelveRoLicense
        {
            get
            {
                // True for Enterprise or Exchange, whatever the add-on flags hold.
                return this._licenseLevel == AsureIDLicenseLevel.Enterprise || this._licenseLevel == AsureIDLicenseLevel.Exchange;
            }
        }

        /// <summary>
        /// Check whether SASI option is available.
        /// </summary>
        public bool SasiLicense
        {
            get
            {
                // Needs both a qualifying level and the Sasi bit. For example, Exchange without
                // that bit in _addOnLicenses gives false.
                return ((this._licenseLevel == AsureIDLicenseLevel.Enterprise || this._licenseLevel == AsureIDLicenseLevel.Exchange) && 
                    (this._addOnLicenses & AddOnLicenses.Sasi) == AddOnLicenses.Sasi);
            }
        }
        
        #endregion

        #region Constructors
        private LicenseTracker()
        {
        }

        static LicenseTracker()
        {
            Instance = new LicenseTracker();
        }
        #endregion

        public void Initialize()
        {   
            Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Information, "Checking License.");
            // Reset first so that a repeated Initialize doesn't carry over a disabled state from
            // an earlier run; InitInternal sets it again if the trial has ended.
            _systemDisabled = false;

            // A missing or empty value skips both alternate checks and goes straight to the
            // license file path.
            string hash = AppData.DA.GetRegistryValue("SOFTWARE\\ELBETO Global\\Asure ID", "AlternateOperationContext");
            bool found = false;
            if (!string.IsNullOrEmpty(hash))
            {
                Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Information, "Alternate Operation Mode Detected");
                // The ActivIdentity check runs first; the EasyLobby check runs only when it fails.
                if (LicenseProxy.Instance.CheckAiModeHash(hash) == ACTIV_IDENTITY_HASH)
                {
                    found = true;
                    _trialMode = false;
                    _licenseLevel = AsureIDLicenseLevel.ActivIdentity;
                }
                else if (LicenseProxy.Instance.CheckElModeHash(hash) == EASY_LOBBY_HASH)
                {
                    System.Reflection.Assembly asm = System.Reflection.Assembly.GetEntryAssembly();

                    // This edition is granted only when an entry assembly exists and isn't named
                    // AsureID. Otherwise found stays false and the normal license path runs.
                    if (asm != null && asm.GetName().Name != "AsureID")
                    {
                        found = true;
                        _trialMode = false;
                        _licenseLevel = AsureIDLicenseLevel.EasyLobby_Edition;
                    }
                }
            }

            // Reached when there was no registry value, or when a value was present but neither
            // check matched.
            if (!found)
            {
                InitInternal();
            }

            Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Information, "System running as version {0}.", _licenseLevel.ToString());
        }

        private void InitInternal()
        {
            #region Check We Are Properly Licensed
            string licenseFile = GetLicenseFile();
            int licenseLevel;
            bool hardwareCheckFailed;
            int addOnLicenses;
            string hardwareId;

            // Fills the level, trial flag, add-on bits and hardware result in one call; _trialMode
            // is written directly as an out argument.
            LicenseProxy.Instance.ParseLicenseFile(licenseFile, out licenseLevel, out _trialMode, out addOnLicenses, out hardwareCheckFailed, out hardwareId);
            _licenseLevel = (AsureIDLicenseLevel)licenseLevel;
            _addOnLicenses = (AddOnLicenses)addOnLicenses;

            // A failed hardware check is only logged. It changes neither the level nor the
            // disabled state here.
            if (hardwareCheckFailed)
            {
                Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Error, "Hardware Check Failed with ID: {0}.", hardwareId);
            }
            else
            {
                Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Information, "Hardware Check OK.");
            }
            #endregion

            #region Setup Trial
            if (_trialMode)
            {
                Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Warning, "System running in trial mode.");

                DateTime settingsInstallDate = Global.GetInstallDateFromSettings();
                DateTime registryInstallDate = Global.GetInstallDateFromRegistry();

                DateTime installDate = DateTime.Now;

                // default(DateTime) marks a store with no usable date. When both stores hold a
                // date, the earlier one wins and is copied into the other. For example, if the
                // registry date is five days before the settings date, the registry date is used
                // and written to settings.
                if (!settingsInstallDate.Equals(default(DateTime)) && !registryInstallDate.Equals(default(DateTime)))
                {
                    if (registryInstallDate < settingsInstallDate)
                    {
                        installDate = registryInstallDate;
                        Settings.UpdateSetting("InstallDate", Global.GetInstallDateToSave(installDate));
                    }
                    else
                    {
                        installDate = settingsInstallDate;
                        Global.PutInstallDateToRegistry(installDate);
                    }

                }
                else if (!settingsInstallDate.Equals(default(DateTime)))// registryInstallDate isn't valid
                {
                    installDate = settingsInstallDate;
                    Global.PutInstallDateToRegistry(installDate);
                }
                else if (!registryInstallDate.Equals(default(DateTime))) // settingsInstallDate isn't valid
                {
                    installDate = registryInstallDate;
                    Settings.UpdateSetting("InstallDate", Global.GetInstallDateToSave(installDate));
                }
                else // both dates aren't valid. This should only happen on a fresh install.
                {
                    // With neither store set, the current time becomes the install date and is
                    // written to both, so later runs count from this moment.
                    Global.PutInstallDateToRegistry(installDate);
                    Settings.UpdateSetting("InstallDate", Global.GetInstallDateToSave(installDate));
                }

                int trialDays = AppData.DA.Config.GetIntValue("TrialDays");
                // For example, a TrialDays value of 30 puts the end 30 days after the install
                // date.
                DateTime trialEndDate = installDate.AddDays(trialDays);
                TimeSpan timeLeft = trialEndDate - DateTime.Now;
                // Gives whole days when at least one full day remains (2.5 days gives 2), 1 for
                // any part of a final day (5 hours gives 1), and 0 once past the end.
                _trialDaysRemaining = (timeLeft.TotalSeconds >= 24*3600 ? timeLeft.Days: (timeLeft.TotalSeconds < 0) ? 0: 1);
                
                // Past the end date the system is disabled and the day count is pinned to 0.
                if (trialEndDate < DateTime.Now)
                {
                    Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Warning, "Trial expired, system disabled.");

                    _systemDisabled = true;
                    _trialDaysRemaining = 0;
                }

                // In trial mode the level parsed from the license is replaced by the stored
                // ActivationLevel, which is the value SetTrialLicenseLevel writes.
                _licenseLevel = (AsureIDLicenseLevel)AppData.DA.Config.GetIntValue("ActivationLevel");
            }
            #endregion            
        }

        public void SetTrialLicenseLevel(AsureIDLicenseLevel level)
        {
            // Ignored outside trial mode. The chosen level is saved under ActivationLevel so that
            // the next InitInternal in trial mode restores it.
            if (_trialMode)
            {
                _licenseLevel = level;
                AppData.DA.Config.Update("ActivationLevel", (int)_licenseLevel);
            }
        }

        public InstallResponse InstallLicense(string LicenseKey, string Version, string FirstName, string LastName, string Email, string CompanyName, 
            string State, string Country, string PrinterModel, bool SubscribeNewsletter, bool SubscribeSurvey)
        {
            
            string newLicenseFile;
            InstallLicenseResponse response;
            // Any exception from the proxy is logged and reported as LicenseServiceUnavailble
            // instead of being thrown to the caller.
            try
            {
                response = LicenseProxy.Instance.InstallLicense(LicenseKey, out newLicenseFile, Version, FirstName, LastName, Email, CompanyName,
                            State, Country, PrinterModel, SubscribeNewsletter, SubscribeSurvey);
            } 
            catch (Exception ex)
            {
                Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);                
                return InstallResponse.LicenseServiceUnavailble;
            }

            // Only a successful response is saved; any other response returns without touching the
            // stored license.
            if (response == InstallLicenseResponse.Success)
                SaveLicenseFile(newLicenseFile);

            // InstallLicenseResponse matches InstallResponse member for member.
            return (InstallResponse)response;
        }

        public bool DeactivateLicense()
        {
            string licenseFile = GetLicenseFile();
            // With no stored license content there is nothing to deactivate, so false is returned
            // without calling the proxy.
            if (!string.IsNullOrEmpty(licenseFile))
            {
                return LicenseProxy.Instance.DeactivateLicense(GetLicenseFile());
            }
            else
                return false;
        }

        public bool RemoveLicenseFile()
        {
            try
            {
                // Clears at most one store per call: the file if it exists, otherwise a non-blank
                // License setting. When the file exists, the License setting is left as it is.
                // Returns true only when something was removed; errors are logged and give false.
                if (File.Exists(LICENSE_FILE_PATH))
                {
                    File.Delete(LICENSE_FILE_PATH);
                    return true;
                }
                else if (!string.IsNullOrWhiteSpace(AppData.DA.Config.GetStringValue("License")))
                {
                    AppData.DA.Config.Update("License", "");
                    return true;
                }
            }
            catch (FileNotFoundException)
            {
                Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Warning, "No license file installed at {0}.", LICENSE_FILE_PATH);
            }
            catch (Exception ex)
            {
                Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Error, "Could not remove license file from {0}.", LICENSE_FILE_PATH);
                Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
            }                       

            return false;
        }

        public string BeginOfflineRegistration(string licenseKey)
        {
            return LicenseProxy.Instance.BeginOfflineRegistration(licenseKey);
        }

        public bool CompleteOfflineRegistration(string offlineResponseKey)
        {
            string newLicenseFile;
            // The new license is saved only when the proxy reports success; the result is returned
            // either way.
            bool result = LicenseProxy.Instance.CompleteOfflineRegistration(offlineResponseKey, out newLicenseFile);
            if (result)
                SaveLicenseFile(newLicenseFile);

            return result;
        }

        private string GetLicenseFile()
        {
            try
            {
                // Only the first line is read. An empty first line, a missing file or any read
                // error all fall through to the License setting, which may itself be empty.
                TextReader tr = new StreamReader(LICENSE_FILE_PATH);
                string licenseFile = tr.ReadLine();
                tr.Close();

                if (!string.IsNullOrEmpty(licenseFile))
                    return licenseFile;
            }
            catch (FileNotFoundException)
            {
                Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Warning, "No license file installed at {0}.", LICENSE_FILE_PATH);                
            }
            catch (Exception ex)
            {
                Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Error, "Could not read license file at {0}.", LICENSE_FILE_PATH);
                Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
            }
            
            Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Information, "Falling back to Settings file for license.");
            
            return AppData.DA.Config.GetStringValue("License");
        }

        private void SaveLicenseFile(string LicenseFile)
        {

            try
            {
                // StreamWriter replaces any existing file. If writing fails for any reason, the
                // license goes into the License setting instead, so GetLicenseFile can still find
                // it.
                TextWriter tw = new StreamWriter(LICENSE_FILE_PATH);
                tw.WriteLine(LicenseFile);
                tw.Close();
            }
            catch (Exception ex)
            {
                Logging.Instance.LogEvent(this, System.Diagnostics.TraceEventType.Error, "Could not save license file at {0}.", LICENSE_FILE_PATH);
                Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);

                AppData.DA.Config.Update("License", LicenseFile);
            }
        }
    }
}
