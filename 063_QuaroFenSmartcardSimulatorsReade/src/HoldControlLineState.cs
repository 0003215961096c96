/*
 * Two-value byte enum in which Inactive is 0x00 and Active is 0x01.
 */
namespace QuaroFen.Smartcard.Simulators.Readers
{
    public enum HoldControlLineState : byte {
        Inactive = 0x00,
        Active = 0x01
    };
}
