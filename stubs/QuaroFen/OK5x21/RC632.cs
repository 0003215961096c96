// Stand-in for the encoder SDK's RC632 RF front end on an OK 5x21 PC/SC reader
// (QuaroFen.Smartcard.Reader.OK5x21): frames go to the card through the reader, a device not
// attached here.
using System;
using QuaroFen.Smartcard.PCSC;

namespace QuaroFen.Smartcard.Reader.OK5x21
{
    public class RC632 : RF_IReader
    {
        private readonly PCSC.PCSC _pcsc;

        public RC632(PCSC.PCSC pcsc)
        {
            _pcsc = pcsc;
        }

        /// <summary>
        /// Opens the reader directly (no card needed), as the front end drives the field itself.
        /// </summary>
        public static PCSC.PCSC AllocateSpecialPCSCInstanceforRC632(string readerName)
        {
            return new PCSC.PCSC(readerName, ShareMode.Direct, ProtocolType.Unset);
        }

        public void SetProtocol(RF_Protocol protocol)
        {
            _pcsc.Transmit("RC632 PROTOCOL " + protocol);
        }

        public void SetSpeed(RF_Speed txSpeed, RF_Speed rxSpeed, bool differentSpeeds)
        {
            _pcsc.Transmit(string.Format("RC632 SPEED {0} {1}", txSpeed, differentSpeeds ? rxSpeed : txSpeed));
        }

        public void Transceive(byte[] txData, ushort txLength, byte txLastBits, RF_Flags flags, byte[] rxData,
            out ushort rxLength, out byte rxLastBits, out RF_RxStatus rxStatus, uint timeout, uint parameter, out uint result)
        {
            byte[] frame = new byte[txLength];
            Array.Copy(txData, frame, txLength);
            byte[] answer = QuaroFen.Util.HexStringToByteArray(_pcsc.Transmit("RC632 FRAME " + QuaroFen.Util.ByteArrayToHexString(frame)));
            Array.Copy(answer, rxData, Math.Min(answer.Length, rxData.Length));
            rxLength = (ushort)Math.Min(answer.Length, rxData.Length);
            rxLastBits = 0;
            rxStatus = RF_RxStatus.OK;
            result = 0;
        }
    }
}
