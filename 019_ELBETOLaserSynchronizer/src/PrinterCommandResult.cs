namespace ELBETO.Laser.Synchronizer
{
    /// <summary>
    /// List of command results
    /// </summary>
    public enum PrinterCommandResult : int
    {
        /// <summary>
        /// Successful operation
        /// </summary>
        Success = 0,

        /// <summary>
        /// failed operation
        /// </summary>
        Failure = 1,

        /// <summary>
        /// Device not ready
        /// </summary>
        DeviceNotReady = 2,

        /// <summary>
        /// Data non-compliant per specification
        /// </summary>
        DataInvalid = 3,
    }
}
