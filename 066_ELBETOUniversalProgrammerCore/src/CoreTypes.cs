using System;
using System.Windows.Forms;

namespace ELBETO.UniversalProgrammer.Core
{
    /// <summary>
    /// A control of the encoder applets; TechnologyControl is what the host shows.
    /// </summary>
    public interface IUniversalEncoderControl
    {
        Control TechnologyControl { get; }
    }

    /// <summary>
    /// A status or title text from an encoder control.
    /// </summary>
    public class UpdateEvent : EventArgs
    {
        public string StatusMessage { get; private set; }

        public UpdateEvent(string statusMessage)
        {
            StatusMessage = statusMessage;
        }
    }

    /// <summary>
    /// Called with the warning text when a credential counter runs low.
    /// </summary>
    public delegate void LowCreditWarningDelegate(string lowCreditMessage);

    /// <summary>
    /// Progress of a key upload; totalKeys below zero when the total is not known.
    /// </summary>
    public delegate void KeyStatusUpdate(string message, int keysComplete, int totalKeys);

    /// <summary>
    /// What a package installs.
    /// </summary>
    public enum PackageInstallType
    {
        Technology = 0,
        Plugin = Technology,
        Firmware = 1,
        EncoderConfiguration = 2,
        CreditConfiguration = EncoderConfiguration,
        ConfigurationData = 3
    }

    /// <summary>
    /// A technology plug-in as the technology list shows it.
    /// </summary>
    public class PluginListItem
    {
        public uint PluginID { get; private set; }
        public string Name { get; private set; }

        public PluginListItem(uint pluginID, string name)
        {
            PluginID = pluginID;
            Name = name;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A package to install, as handed to the install thread.
    /// </summary>
    public class PluginPackageInfo
    {
        public PackageInstallType PackageType { get; private set; }
        public string PackagePath { get; private set; }
        public bool OverwriteExisting { get; private set; }
        public string EncoderName { get; private set; }
        public bool RefreshCredentialCounter { get; private set; }

        public PluginPackageInfo(PackageInstallType packageType, string packagePath, bool overwriteExisting, string encoderName, bool refreshCredentialCounter)
        {
            PackageType = packageType;
            PackagePath = packagePath;
            OverwriteExisting = overwriteExisting;
            EncoderName = encoderName;
            RefreshCredentialCounter = refreshCredentialCounter;
        }
    }
}
