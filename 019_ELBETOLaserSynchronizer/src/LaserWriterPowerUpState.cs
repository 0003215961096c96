/*
 * Power-up states are numbered implicitly: Reset is 0, PowerUp 1 and PossibleCard 2.
 */
namespace ELBETO.Laser.Synchronizer
{
    public enum LaserWriterPowerUpState : int
    {
        Reset = 0,
        PowerUp,
        PossibleCard
    }
}
