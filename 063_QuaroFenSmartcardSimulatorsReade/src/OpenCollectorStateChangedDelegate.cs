/*
 * On/off open-collector byte enum and a callback signature reporting a change of that state.
 */
namespace QuaroFen.Smartcard.Simulators.Readers
{
    public enum OpenCollectorState : byte {
        Off = 0x00,
        On = 0x01
    };
}

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public delegate void OpenCollectorStateChangedDelegate(OpenCollectorState openCollectorState);
}
