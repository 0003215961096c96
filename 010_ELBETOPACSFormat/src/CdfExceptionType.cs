namespace ELBETO.PACSFormat
{
    /// <summary>
    /// Elements allowing to process (handle, etc.) an exception
    /// </summary>
    public enum CdfExceptionType { Fatal = 0x01, Error = 0x02, Warning = 0x04, Information = 0x08 };
}
