// Stand-in for the encoder SDK (QuaroFen.Smartcard): something that takes a command and answers.
namespace QuaroFen.Smartcard
{
    /// <summary>
    /// Sends a command (hex text) and returns the answer (hex text).
    /// </summary>
    public interface ITransmit
    {
        string Transmit(string input, out string output);

        string Transmit(string input);
    }
}
