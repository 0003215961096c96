/*
 * Defines a two-value beeper state enum and a callback signature reporting changes to it.
 */
namespace QuaroFen.Smartcard.Simulators.Readers
{
    public enum BeeperState : byte {
        Off = 0x00,
        On = 0x01
    };
}

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public delegate void BeeperStateChangedDelegate(BeeperState beeperState);
}
