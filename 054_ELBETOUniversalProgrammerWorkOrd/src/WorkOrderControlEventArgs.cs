using System;
using System.Collections.Generic;
using System.Drawing;

namespace ELBETO.UniversalProgrammer.WorkOrderControl
{
    /// <summary>
    /// The work order status changed; Status says which operations are allowed now.
    /// </summary>
    public class WorkOrderStatusChangedEventArgs : EventArgs
    {
        public WorkOrderStatus Status { get; private set; }

        public WorkOrderStatusChangedEventArgs(WorkOrderStatus status)
        {
            Status = status;
        }
    }

    /// <summary>
    /// Another encoder was selected: its name, sector security and SAM firmware version.
    /// </summary>
    public class SelectedEncoderChangedArgs : EventArgs
    {
        public string SelectedEncoder { get; private set; }
        public string SectorSecurity { get; private set; }
        public string SamFirmwareVersion { get; private set; }

        public SelectedEncoderChangedArgs(string selectedEncoder, string sectorSecurity, string samFirmwareVersion)
        {
            SelectedEncoder = selectedEncoder;
            SectorSecurity = sectorSecurity;
            SamFirmwareVersion = samFirmwareVersion;
        }
    }

    /// <summary>
    /// The list of attached encoders was read again.
    /// </summary>
    public class AvailableEncodersUpdatedEventArgs : EventArgs
    {
        public List<string> Encoders { get; private set; }

        public AvailableEncodersUpdatedEventArgs(List<string> encoders)
        {
            Encoders = encoders;
        }
    }

    /// <summary>
    /// The dock panel was resized or shown/hidden; the host stores Size and Visibility.
    /// </summary>
    public class DockPanelPropertiesEventArgs : EventArgs
    {
        public Size Size { get; private set; }
        public string Visibility { get; private set; }

        public DockPanelPropertiesEventArgs(Size size, string visibility)
        {
            Size = size;
            Visibility = visibility;
        }
    }
}
