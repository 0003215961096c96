namespace ELBETO.AsureID.Laser
{
    /// <summary>
    /// Constants that may be used to create a LaserDevice object.
    /// </summary>
    public class LaserConstants
    {
        /// <summary>
        /// Default distance between the center of each laser pulse.
        /// </summary>
        public const double POINT_DISTANCE_DEFAULT = 0.035;

        /// <summary>
        /// Dithered distance between the center of each laser pulse.
        /// </summary>
        public const double POINT_DISTANCE_DITHERED = 0.0280973451327433628318584070796;

        /// <summary>
        /// Micro text distance between the center of each laser pulse.
        /// </summary>
        public const double POINT_DISTANCE_MICROTEXT = 0.017;

        /// <summary>
        /// Default laser power.
        /// </summary>
        public const int LASER_POWER_DEFAULT = 75;

        /// <summary>
        /// Micro text laser power.
        /// </summary>
        public const int LASER_POWER_MICROTEXT = 50;

        /// <summary>
        /// Default laser frequency.
        /// </summary>
        public const int LASER_FREQUENCY_DEFAULT = 80;

        /// <summary>
        /// Micro Text laser frequency.
        /// </summary>
        public const int LASER_FREQUENCY_MICROTEXT = 80;

        /// <summary>
        /// Default laser focus.
        /// </summary>
        public const double LASER_FOCUS_DEFAULT = 0.0;
    }
}
