// Stand-in for the encoder SDK (QuaroFen.Smartcard.Reader): commands over a reader's serial line.
using System;

namespace QuaroFen.Smartcard.Reader
{
    /// <summary>
    /// Sends a command written as hex text over the line and returns the reader's answer as hex
    /// text, or null when the reader sent nothing.
    /// </summary>
    public class BasicReaderSerialConnector : IDisposable
    {
        private IUart m_uart;

        public BasicReaderSerialConnector(IUart uart)
        {
            m_uart = uart;
        }

        public string Transmit(string command)
        {
            m_uart.Write(QuaroFen.Util.HexStringToByteArray(command));
            byte[] answer = m_uart.Read();
            return answer.Length == 0 ? null : QuaroFen.Util.ByteArrayToHexString(answer);
        }

        public void Dispose()
        {
            m_uart.ResetCommunicationState();
        }
    }
}
