/*
 * On/off tamper drive byte enum and the callback signature TamperManager invokes on each drive
 * change.
 */
namespace QuaroFen.Smartcard.Simulators.Readers
{
    public enum TamperDriveState : byte {
        Off = 0x00,
        On = 0x01
    };
}

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public delegate void TamperDriveStateChangedDelegate(TamperDriveState  tamperDriveState);
}
