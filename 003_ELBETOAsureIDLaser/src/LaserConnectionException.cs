using System;

namespace ELBETO.AsureID.Laser
{
    /// <summary>
    /// Custom LaserManager connection exception.
    /// </summary>
    public class LaserConnectionException : Exception
    {
        /// <summary>
        /// Default class constructor.
        /// </summary>
        public LaserConnectionException()
        {
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="message">Exception message.</param>
        public LaserConnectionException(string message) : base(message)
        {
        }
    }
}
