/*
 * The engraver hand-off states are stored as a ushort, running from Ready to waiting for the done
 * message.
 */
namespace ELBETO.Laser.Synchronizer
{
    public enum EngraverScState : ushort
    {
        Ready = 0,
        WaitingForCardRequest = 1,
        FeedingCard = 2,
        WaitingForEngraverDoneMsg = 3,
    }
}
