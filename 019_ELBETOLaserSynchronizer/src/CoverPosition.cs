/*
 * The cover position fits in one byte: Closed is 0 and Open is 1.
 */
namespace ELBETO.Laser.Synchronizer
{
    public enum CoverPosition : byte
    {
        Closed = 0,
        Open = 1,
    }
}
