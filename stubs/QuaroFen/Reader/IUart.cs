// Stand-in for the encoder SDK (QuaroFen.Smartcard.Reader): the serial line to a reader.
namespace QuaroFen.Smartcard.Reader
{
    /// <summary>
    /// A reader's serial line: bytes out, the bytes the reader sends back, and a break.
    /// </summary>
    public interface IUart
    {
        /// <summary>How long Read waits for the reader's bytes, in milliseconds.</summary>
        int ReadTimeout { get; set; }

        /// <summary>True once the reader's side of the line is running.</summary>
        bool IsReady { get; }

        void Write(byte[] data);

        /// <summary>The bytes the reader sent, waiting up to ReadTimeout; empty when none came.</summary>
        byte[] Read();

        /// <summary>Drops whatever is still queued in either direction.</summary>
        void ResetCommunicationState();

        void TriggerBreak();
    }
}
