/*
 * The side to write: Front is 0, and Back follows as 1.
 */
namespace ELBETO.Laser.Synchronizer
{
    public enum LaserWriterSide : int
    {
        Front = 0,
        Back
    }
}
