// Stand-in for Leadtools.Twain (TWAIN scanner/camera capture, not served): a device. No TWAIN
// source manager exists here, so IsAvailable is false and no source is ever listed or acquired.
using System;
using System.Windows.Forms;

namespace Leadtools.Twain
{
    public enum TwainStartupFlags
    {
        None = 0
    }

    public enum TwainUserInterfaceFlags
    {
        None = 0,
        Show = 1
    }

    public enum TwainSetCapabilityMode
    {
        Set = 0
    }

    public enum TwainCapabilityType
    {
        ImageTransferMechanism = 0x0103
    }

    public enum TwainContainerType
    {
        OneValue = 5
    }

    public enum TwainItemType
    {
        Uint16 = 4
    }

    public class TwainSourceInformation
    {
        public string Name { get; set; }
    }

    public class TwainCapabilityInformation
    {
        public TwainCapabilityType Type { get; set; }
        public TwainContainerType ContainerType { get; set; }
    }

    public class TwainOneValueCapability
    {
        public TwainItemType ItemType { get; set; }
        public object Value { get; set; }
    }

    public class TwainCapability : IDisposable
    {
        public TwainCapabilityInformation Information { get; } = new TwainCapabilityInformation();
        public TwainOneValueCapability OneValueCapability { get; } = new TwainOneValueCapability();

        public void Dispose()
        {
        }
    }

    public class TwainAcquirePageEventArgs : EventArgs
    {
        public RasterImage Image { get; set; }
    }

    /// <summary>
    /// A TWAIN session. With no source manager installed every call reports that no source is there.
    /// </summary>
    public class TwainSession
    {
        public event EventHandler<TwainAcquirePageEventArgs> AcquirePage;

        public static bool IsAvailable(IWin32Window owner)
        {
            return false;
        }

        public void Startup(IWin32Window owner, string manufacturer, string productFamily, string version, string application, TwainStartupFlags flags)
        {
            throw new InvalidOperationException("No TWAIN source manager is installed.");
        }

        public void Shutdown()
        {
        }

        public TwainSourceInformation[] QuerySourceInformation()
        {
            return new TwainSourceInformation[0];
        }

        public void SetCapability(TwainCapability capability, TwainSetCapabilityMode mode)
        {
            throw new InvalidOperationException("No TWAIN source is open.");
        }

        /// <summary>
        /// Acquire returns Cancel at once and never raises AcquirePage, unlike the Leadtools
        /// session, which raises AcquirePage once for each page it acquires.
        /// </summary>
        public DialogResult Acquire(TwainUserInterfaceFlags flags)
        {
            return DialogResult.Cancel;
        }

        public DialogResult SelectSource(string sourceName)
        {
            return DialogResult.Cancel;
        }

        public string SelectedSourceName()
        {
            return string.Empty;
        }
    }
}
