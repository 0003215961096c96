/*
 * Tamper sensor enum with inverted encoding, Inactive 0x01 and Active 0x00, plus its change
 * callback signature.
 */
namespace QuaroFen.Smartcard.Simulators.Readers {
    public enum TamperSensorState : byte {
        Inactive = 0x01,
        Active = 0x00
    };
}

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis {
    public delegate void TamperSensorStateChangedDelegate(TamperSensorState  tamperSensorState);
}
