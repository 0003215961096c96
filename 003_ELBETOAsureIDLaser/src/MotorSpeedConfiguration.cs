/*
 * Plain settable integer speeds for the card feed, flip-over, reset, eject, reject and CLI/MLI
 * rotation motions, with no logic or defaults.
 */
namespace ELBETO.AsureID.Laser
{
    public class MotorSpeedConfiguration
    {
        public int FeedSpeed { get; set; }
        public int FlipoverSpeed { get; set; }
        public int ResetSpeed { get; set; }
        public int EjectSpeed { get; set; }
        public int RejectSpeed { get; set; }
        public int CliRotationSpeed { get; set; }
        public int MliRotationSpeed { get; set; }
    }
}
