// Stand-in for the encoder SDK (QuaroFen.Smartcard.Reader.Artemis): errors of an Artemis reader.
using System;

namespace QuaroFen.Smartcard.Reader.Artemis
{
    public enum ArtemisReaderStatus
    {
        NOT_CONNECTED,
        NO_RESPONSE,
        INVALID_RESPONSE
    }

    public class ArtemisReaderException : Exception
    {
        public ArtemisReaderException(ArtemisReaderStatus status)
            : base("Artemis reader: " + status)
        {
            Status = status;
        }

        public ArtemisReaderStatus Status { get; private set; }
    }
}
