/*
 * On/off LED byte enum in which Unlit aliases Off, plus a per-index change callback signature.
 */
namespace QuaroFen.Smartcard.Simulators.Readers
{
    public enum LedState : byte {
        Off = 0x00,
        On = 0x01,
        Unlit = Off
    };
}

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public delegate void LedStateChangedDelegate(byte ledIndex, LedState ledState);
}
