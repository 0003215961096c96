/*
 * The connection mode: Ethernet is 0, and USB follows as 1.
 */
namespace ELBETO.Laser.Synchronizer
{
    public enum OperationMode : int
    {
        Ethernet  = 0,
        USB
        
    }
}
