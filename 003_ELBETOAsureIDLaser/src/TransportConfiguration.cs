/*
 * Holds six integer transport settings as plain read-write properties, with no checks and no
 * defaults beyond zero, so the class itself enforces no range.
 */
namespace ELBETO.AsureID.Laser
{
    /// <summary>
    /// The engraver's transport offsets ("getmotoroffset"/"setmotoroffset" MotorOffset1..6).
    /// </summary>
    public class TransportConfiguration
    {
        public int CliHomeAngle { get; set; }

        public int TransverseAxisOffset { get; set; }

        public int MliHomeAngle { get; set; }

        public int RejectAngle { get; set; }

        public int CardFeedMotorTimeout { get; set; }

        public int CardFeedWaitTimeout { get; set; }
    }
}
