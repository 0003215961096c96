// Stand-in for the encoder SDK (QuaroFen.Smartcard.Reader): the RF front end a reader core drives.
using System;

namespace QuaroFen.Smartcard.Reader
{
    /// <summary>RF protocols of the front end (one byte on the core's side).</summary>
    public enum RF_Protocol : byte
    {
        None = 0,
        Iso14443A = 1,
        Iso14443B = 2,
        Iso15693 = 3,
        Picopass = 4
    }

    /// <summary>RF bit rates (one byte on the core's side).</summary>
    public enum RF_Speed : byte
    {
        Speed106 = 0,
        Speed212 = 1,
        Speed424 = 2,
        Speed848 = 3
    }

    /// <summary>Options of one exchange (two bytes on the core's side).</summary>
    [Flags]
    public enum RF_Flags : ushort
    {
        None = 0x0000,
        TxCrc = 0x0001,
        RxCrc = 0x0002
    }

    /// <summary>Result of one exchange (two bytes on the core's side).</summary>
    public enum RF_RxStatus : ushort
    {
        OK = 0,
        TIMEOUT = 1,
        CRC_ERROR = 2,
        COLLISION = 4,
        NOT_IMPLEMENTED = 32
    }

    /// <summary>
    /// An RF front end: set the protocol and speeds, then send a frame and take the card's answer.
    /// </summary>
    public interface RF_IReader
    {
        void SetProtocol(RF_Protocol protocol);

        void SetSpeed(RF_Speed txSpeed, RF_Speed rxSpeed, bool differentSpeeds);

        void Transceive(byte[] txData, ushort txLength, byte txLastBits, RF_Flags flags, byte[] rxData,
            out ushort rxLength, out byte rxLastBits, out RF_RxStatus rxStatus, uint timeout, uint parameter, out uint result);
    }
}
