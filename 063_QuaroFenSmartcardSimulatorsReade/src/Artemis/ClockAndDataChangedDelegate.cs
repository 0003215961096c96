/*
 * Callback signature reporting a bit value for one indexed line.
 */
namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public delegate void ClockAndDataChangedDelegate(byte lineIndex, byte bitValue);
}
