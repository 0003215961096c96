// Stand-in for the encoder SDK's PC/SC reader access (QuaroFen.Smartcard.PCSC). No PC/SC service or
// reader runs here: the reader list is empty and connecting reports that no reader is attached.
using System;
using System.Collections.Generic;

namespace QuaroFen.Smartcard.PCSC
{
    public enum ShareMode
    {
        Exclusive = 1,
        Shared = 2,
        Direct = 3
    }

    public enum ProtocolType
    {
        Unset = 0,
        T0 = 1,
        T1 = 2,
        Raw = 0x10000
    }

    public enum ReaderControlCode : uint
    {
    }

    public class PCSCException : Exception
    {
        public PCSCException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A connection to one PC/SC reader.
    /// </summary>
    public class PCSC : ITransmit, IDisposable
    {
        public string ReaderName { get; private set; }
        /// <summary>
        /// The card's answer to reset, as hex.
        /// </summary>
        public string ATR { get; private set; }
        public int ColdResetDisconnectConnectWaitTime { get; set; }

        public PCSC(string readerName, ShareMode shareMode, ProtocolType protocol)
        {
            ReaderName = readerName;
            if (!GetReaderList().Contains(readerName))
                throw new PCSCException(string.Format("No encoder attached: reader '{0}' not found.", readerName));
        }

        /// <summary>
        /// The readers of the PC/SC service: none here.
        /// </summary>
        public static List<string> GetReaderList()
        {
            return new List<string>();
        }

        public static List<string> GetATRList(out List<string> readerNames)
        {
            readerNames = GetReaderList();
            return new List<string>();
        }

        public string Transmit(string command)
        {
            throw new PCSCException("No encoder attached.");
        }

        public string Transmit(string command, out string answer)
        {
            answer = Transmit(command);
            return answer;
        }

        /// <summary>
        /// Sends an APDU; returns the status word, the answer body goes to response.
        /// </summary>
        public ushort Transmit(byte[] command, out byte[] response)
        {
            byte[] answer = QuaroFen.Util.HexStringToByteArray(Transmit(QuaroFen.Util.ByteArrayToHexString(command)));
            response = new byte[Math.Max(answer.Length - 2, 0)];
            Array.Copy(answer, response, response.Length);
            return answer.Length < 2 ? (ushort)0 : (ushort)((answer[answer.Length - 2] << 8) | answer[answer.Length - 1]);
        }

        public string Control(ReaderControlCode code, string data)
        {
            throw new PCSCException("No encoder attached.");
        }

        public void BeginCommunicationTransaction()
        {
        }

        public void WarmReset()
        {
        }

        public void ColdReset()
        {
        }

        public void Dispose()
        {
        }
    }
}
