// Stand-in for the encoder SDK (QuaroFen.Smartcard.Reader): commands over a reader's serial line.
using System;
using System.Text;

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
            byte[] data = new byte[command.Length / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = Convert.ToByte(command.Substring(i * 2, 2), 16);
            m_uart.Write(data);
            byte[] answer = m_uart.Read();
            if (answer.Length == 0)
                return null;
            StringBuilder sb = new StringBuilder(answer.Length * 2);
            foreach (byte b in answer)
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        public void Dispose()
        {
            m_uart.ResetCommunicationState();
        }
    }
}
