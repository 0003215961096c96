/*
 * Describes an encoding device technology: its driver name, display name, two icon sizes, flags,
 * and the reader and port chosen for it. Per-driver settings live in the application config under
 * keys made from DriverName plus a fixed suffix, so DriverName must be set before any of the get
 * or set helpers run. The icon-path constructor loads the saved reader and port as soon as
 * DriverName is assigned.
 */
using System.Drawing;

namespace ELBETO.AsureID.Template.Objects
{
    public class TechnologyDeviceInfo
    {
        public bool UsesIDirectorTechnology { get; private set; }
        public string DriverName { get; private set; }
        public string LocalizedName { get; private set; }
        public string ActiveReader { get; set; }
        public string ActivePort { get; set; }
        public Image TechImage48x48 { get; private set; }
        public Image TechImage16x16 { get; private set; }
        public bool RequiresReaderAndPortSettings { get; private set; }
        public bool AllowPrinterDockCommandConfiguration { get; set; }

        public TechnologyDeviceInfo(bool usesIDirectorTechnology, bool requiresReaderAndPortSettings, bool allowPrinterFeedCommandConfiguration, string driverName, string localizedName, string iconPath)
        {
            this.UsesIDirectorTechnology = usesIDirectorTechnology;
            this.DriverName = driverName;
            this.LocalizedName = localizedName;
            // These lookups depend on DriverName being assigned just above. Called earlier, the
            // null name would concatenate to nothing and read the bare "Reader" and "Port" keys.
            this.ActiveReader = GetDefaultReader();
            this.ActivePort = GetDefaultPort();
            // Both images are cut from the same icon file at 48x48 and 16x16, so a missing or
            // unreadable file throws from this constructor.
            this.TechImage48x48 = new Icon(iconPath, new Size(48, 48)).ToBitmap();
            this.TechImage16x16 = new Icon(iconPath, new Size(16, 16)).ToBitmap();
            this.RequiresReaderAndPortSettings = requiresReaderAndPortSettings;
            this.AllowPrinterDockCommandConfiguration = allowPrinterFeedCommandConfiguration;
        }

        /// <summary>
        /// Takes ready-made images and does not load ActiveReader or ActivePort, which stay null
        /// until a caller assigns them.
        /// </summary>
        public TechnologyDeviceInfo(bool usesIDirectorTechnology, bool requiresReaderAndPortSettings, bool allowPrinterFeedCommandConfiguration, string driverName, string localizedName, Image techImage48x48, Image techImage16x16)
        {
            this.UsesIDirectorTechnology = usesIDirectorTechnology;
            this.DriverName = driverName;
            this.LocalizedName = localizedName;
            this.TechImage48x48 = techImage48x48;
            this.TechImage16x16 = techImage16x16;
            this.RequiresReaderAndPortSettings = requiresReaderAndPortSettings;
            this.AllowPrinterDockCommandConfiguration = allowPrinterFeedCommandConfiguration;
        }

        public string GetDefaultReader()
        {
            // The key is DriverName followed by "Reader", e.g. a driver named "Abc" reads
            // "AbcReader". SetDefaultReader writes to the same key.
            return AppData.DA.Config.GetStringValue(DriverName + "Reader");
        }

        public void SetDefaultReader(string readerName)
        {
            AppData.DA.Config.Update(DriverName + "Reader", readerName);
        }

        public string GetDefaultPort()
        {
            return AppData.DA.Config.GetStringValue(DriverName + "Port");
        }

        public void SetDefaultPort(string readerName)
        {
            // Stored under DriverName plus "Port", the same key GetDefaultPort reads.
            AppData.DA.Config.Update(DriverName + "Port", readerName);
        }

        public bool GetUsesStandAloneEncoder()
        {
            return AppData.DA.Config.GetBoolValue(DriverName + "UsesStandaloneEncoder");
        }

        public void SetUsesStandAloneEncoder(bool printerSettingsUsedFlag)
        {
            // Stored under DriverName plus "UsesStandaloneEncoder", and the matching getter reads
            // the same key back as a bool.
            AppData.DA.Config.Update(DriverName + "UsesStandaloneEncoder", printerSettingsUsedFlag);
        }

        public string GetPrinterSettingsUsed()
        {
            return AppData.DA.Config.GetStringValue(DriverName + "PrinterSettingsUsed");
        }

        public void SetPrinterSettingsUsed(string printerSettings)
        {
            AppData.DA.Config.Update(DriverName + "PrinterSettingsUsed", printerSettings);
        }

    }
}
