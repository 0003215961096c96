using System;

namespace ELBETO.AsureID.Printing
{
    /// <summary>
    /// An exception thrown when no printer encoding commands are found for a print driver.
    /// </summary>
    public class NoPrinterEncodingCommandsException : Exception
    {
        /// <summary>
        /// Stores the name passed in, unchanged and unchecked, so it may be null or empty; it is
        /// kept apart from the fixed message, which never includes it.
        /// </summary>
        private string _driverName;
        public string DriverName { get { return _driverName; } }

        /// <summary>
        /// Constructor.  Accepts a driver name which is then set to a member.  The exception message states that no encoding commands were found for the current print driver.
        /// </summary>
        /// <param name="driverName">The driver name.</param>
        public NoPrinterEncodingCommandsException(string driverName)
            : base("No printer encoding commands found for the current print driver.")
        {
            // Set only here, so DriverName stays fixed for the exception's lifetime.
            _driverName = driverName;
        }
    }
}
