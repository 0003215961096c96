using System;
using System.IO;
using System.Reflection;
using System.Text;
using ELBETO.AsureID.AppData;
using ELBETO.AsureID.Common;
using ELBETO.AsureID.License;
using ELBETO.AsureID.Template;
using Microsoft.Win32;
using Xunit;

namespace AsureID.Tests
{
    /// <summary>
    /// Keeps the trial's two stores apart from the machine's: the settings file goes to a temp
    /// folder (Global's data path), and the registry install date is put back as it was.
    /// </summary>
    public class LicenseTrialFixture : IDisposable
    {
        private const string Key = "SOFTWARE\\ELBETO Global\\Asure ID";
        private static readonly FieldInfo DataPath = typeof(Global).GetField("AppUserPath", BindingFlags.NonPublic | BindingFlags.Static);
        private static readonly FieldInfo SettingsDocument = typeof(Global).Assembly.GetType("ELBETO.AsureID.Common.Settings")
            .GetField("_settingsXmlDoc", BindingFlags.NonPublic | BindingFlags.Static);
        private readonly string _dataPath;
        private readonly object _registryDate;

        public readonly string Folder = Path.Combine(Path.GetTempPath(), "AsureIDLicense" + Guid.NewGuid().ToString("N")) + "/";

        public LicenseTrialFixture()
        {
            // The licence check reads its settings from the native database's Config table.
            NativeDatabase.EnsureReady();
            DA.Database.PreOpen();
            Directory.CreateDirectory(Folder);
            _dataPath = (string)DataPath.GetValue(null);
            DataPath.SetValue(null, Folder);
            _registryDate = Registry.LocalMachine.OpenSubKey(Key).GetValue(Global.INSTALL_DATE);
        }

        /// <summary>
        /// A new installation: an empty settings file and no install date in the registry.
        /// </summary>
        public void FreshInstall(string settingsInstallDate = null)
        {
            File.WriteAllText(Folder + "Settings.xml", settingsInstallDate == null ? "<Settings />"
                : "<Settings><InstallDate>" + settingsInstallDate + "</InstallDate></Settings>");
            SettingsDocument.SetValue(null, null);
            Registry.LocalMachine.OpenSubKey(Key, true).DeleteValue(Global.INSTALL_DATE, false);
        }

        public void Dispose()
        {
            // A running trial again, for whatever reads the tracker next.
            FreshInstall();
            LicenseTracker.Instance.Initialize();
            DataPath.SetValue(null, _dataPath);
            SettingsDocument.SetValue(null, null);
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(Key, true))
            {
                if (_registryDate == null)
                    key.DeleteValue(Global.INSTALL_DATE, false);
                else
                    key.SetValue(Global.INSTALL_DATE, _registryDate);
            }
            Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// Runs on its own: while it runs, Global's data path and the registry install date are the
    /// fixture's.
    /// </summary>
    [CollectionDefinition("Licence trial", DisableParallelization = true)]
    public class LicenseTrialCollection : ICollectionFixture<LicenseTrialFixture>
    {
    }

    [Collection("Licence trial")]
    public class LicenseTests
    {
        private readonly LicenseTrialFixture _fixture;

        public LicenseTests(LicenseTrialFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void FreshInstallRunsTheConfiguredTrial()
        {
            int trialDays = DA.Config.GetIntValue("TrialDays");
            Assert.True(trialDays > 0);
            _fixture.FreshInstall();

            LicenseTracker.Instance.Initialize();
            Assert.True(LicenseTracker.Instance.TrialMode);
            Assert.False(LicenseTracker.Instance.SystemDisabled);
            Assert.Equal(AsureIDLicenseLevel.Trial, LicenseTracker.Instance.LicenseLevel);
            // Whole days are reported: just after installing, a moment short of the full period.
            Assert.Equal(trialDays - 1, LicenseTracker.Instance.TrialDaysRemaining);

            // Both stores now hold the install date, and the next start counts from it.
            DateTime installed = Global.GetInstallDateFromSettings();
            Assert.InRange(installed, DateTime.Now.AddMinutes(-5), DateTime.Now);
            Assert.Equal(installed, Global.GetInstallDateFromRegistry());
            LicenseTracker.Instance.Initialize();
            Assert.Equal(installed, Global.GetInstallDateFromSettings());
            Assert.False(LicenseTracker.Instance.SystemDisabled);
        }

        [Fact]
        public void InstallDatePastTheTrialDisablesTheSystem()
        {
            DateTime expired = DateTime.Now.AddDays(-DA.Config.GetIntValue("TrialDays") - 1);

            // Kept in the registry only: the earlier date wins and goes back to the settings.
            _fixture.FreshInstall();
            Global.PutInstallDateToRegistry(expired);
            LicenseTracker.Instance.Initialize();
            Assert.True(LicenseTracker.Instance.SystemDisabled);
            Assert.Equal(0, LicenseTracker.Instance.TrialDaysRemaining);
            Assert.Equal(expired, Global.GetInstallDateFromSettings());

            // Kept in the settings only.
            _fixture.FreshInstall(Global.GetInstallDateToSave(expired));
            LicenseTracker.Instance.Initialize();
            Assert.True(LicenseTracker.Instance.SystemDisabled);
            Assert.Equal(expired, Global.GetInstallDateFromRegistry());
        }

        [Fact]
        public void OnlineAndOfflineActivationAreRefused()
        {
            _fixture.FreshInstall();
            Assert.Equal(InstallResponse.LicenseServiceUnavailable, LicenseTracker.Instance.InstallLicense("ABCDE-FGHIJKLM", "1.0",
                "Ada", "Lovelace", "ada@example.com", "Example Ltd", "State", "Country", "Printer", false, false));
            // An empty request makes the licence manager show its incorrect-key message.
            Assert.True(string.IsNullOrEmpty(LicenseTracker.Instance.BeginOfflineRegistration("ABCDE-FGHIJKLM")));
            Assert.False(LicenseTracker.Instance.CompleteOfflineRegistration("ABCDE-FGHIJKLM-RESPONSE"));
            Assert.False(LicenseTracker.Instance.DeactivateLicense());

            LicenseTracker.Instance.Initialize();
            Assert.Empty(LicenseTracker.Instance.LicenseKeys);
            Assert.True(LicenseTracker.Instance.TrialMode);
            Assert.Equal(AsureIDLicenseLevel.Trial, LicenseTracker.Instance.LicenseLevel);
            Assert.False(File.Exists(_fixture.Folder + "AsureID.lic"));
        }

        [Fact]
        public void KeyEncoderDecodesWhatItEncodesAndTemplatesOpenAgain()
        {
            string text = "Pässword 1234 <Settings/>";
            string encoded = KeyEncoder.Encode(text);
            Assert.NotEqual(text, encoded);
            Assert.Equal(text, KeyEncoder.Decode(encoded));
            Assert.Equal(text, ELBETO.QuantrakServerUtility.KeyEncoder.Decode(encoded));

            byte[] template = Encoding.UTF8.GetBytes("<CardTemplate Name=\"Visitor\"/>");
            byte[] encodedTemplate = KeyEncoder.Encode(template);
            Assert.NotEqual(template, encodedTemplate);
            Assert.Equal(template, KeyEncoder.Decode(encodedTemplate));

            // A template file is written encoded and opens again.
            CardTemplate card = new CardTemplate();
            card.TemplateName = "KeyEncoder round trip";
            byte[] file;
            using (MemoryStream stream = new MemoryStream())
            {
                card.Export(stream);
                file = stream.ToArray();
            }
            Assert.DoesNotContain("CardTemplate", Encoding.UTF8.GetString(file));
            Assert.Equal("KeyEncoder round trip", CardTemplate.Import(file).TemplateName);
        }
    }
}
