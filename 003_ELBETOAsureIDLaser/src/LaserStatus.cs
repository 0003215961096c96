namespace ELBETO.AsureID.Laser
{
    /// <summary>
    /// Class that represents laser status parameters.
    /// </summary>
    public class LaserStatus
    {
        /// <summary>
        /// Laser diode power.
        /// </summary>
        public int DiodePower
        {
            // Plain holder of readings; nothing here sets units or checks values.
            get;
            set;
        }
        
        /// <summary>
        /// Diode temperature.
        /// </summary>
        public float DiodeTemperature
        {
            get;
            set;
        }

        /// <summary>
        /// Driver current.
        /// </summary>
        public int DriverCurrent
        {
            get;
            set;
        }

        /// <summary>
        /// Driver power.
        /// </summary>
        public int DriverPower
        {
            get;
            set;
        }

        /// <summary>
        /// Driver temperature.
        /// </summary>
        public float DriverTemperature
        {
            get;
            set;
        }

        /// <summary>
        /// Heat sink temperature.
        /// </summary>
        public float HeatsinkTemperature
        {
            get;
            set;
        }
    }
}
