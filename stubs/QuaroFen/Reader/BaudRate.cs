// Stand-in for the encoder SDK (QuaroFen.Smartcard.Reader): serial speeds of a reader.
namespace QuaroFen.Smartcard.Reader
{
    /// <summary>
    /// Serial speeds; the value is the rate in bits per second, as the reader core takes it.
    /// </summary>
    public enum BaudRate
    {
        Baud9600 = 9600,
        Baud19200 = 19200,
        Baud38400 = 38400,
        Baud57600 = 57600,
        Baud115200 = 115200
    }
}
