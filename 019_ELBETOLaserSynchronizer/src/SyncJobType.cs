using System;

namespace ELBETO.Laser.Synchronizer
{
    /// <summary>
    /// Bit flags; a job combines them. For example Print with Laser gives 3.
    /// </summary>
    [Flags]
    public enum SyncJobType : int
    {
        Print = 1,
        Laser = 2,
        ProxEncoding = 4,
        iClassEncoding = 8,
        mifareEncoding = 16,
        ContactEncoding = 32,
        LaserWriter = 64,
        Barcode = 128,
        // Names the printing path (060) uses.
        Printer = Print,
        MagStripeDevice = 256,
        MagStripeDeviceSupportingHico = 512,
        MagStripeDeviceManualSupportingHico = 1024,
        MagStripeDeviceSupportingLoco = 2048,
        // Names the SDK (039) uses for the printer dock positions of each encoding.
        DockSmartCard = ContactEncoding,
        DockXcrDsfid = iClassEncoding,
        DockMifare = mifareEncoding,
        DockProx = ProxEncoding,
        // Names the work-order encoder (054) uses.
        PerformSmartCardOperation = iClassEncoding,
        ProximityCardCommand = ProxEncoding,
        PerformMifareOperation = mifareEncoding,
        PrintOnly = Print,
        UndockCard = 4096,
        ReadProxCSN = 8192,
        ReadMifareCSN = 16384
    }
}
