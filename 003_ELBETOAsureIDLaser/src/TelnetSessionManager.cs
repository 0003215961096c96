using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ELBETO.AsureID.Laser
{
    /// <summary>
    /// One TCP session with the engraver's telnet server: one-line XML commands go out, and each
    /// reply line is read back in turn. Connects on first use; a reply that does not come within
    /// the timeout raises SocketException (TimedOut).
    /// </summary>
    public class TelnetSessionManager : IDisposable
    {
        /// <summary>
        /// Reply timeout in ms when the caller gives none.
        /// </summary>
        public const int DEFAULT_TIMEOUT = 30000;

        /// <summary>
        /// Longest wait in ms for the connection itself.
        /// </summary>
        private const int CONNECT_TIMEOUT = 5000;

        /// <summary>
        /// GetLargeSocketReply stops once no further line comes within this many ms.
        /// </summary>
        private const int LARGE_REPLY_QUIET_TIME = 1000;

        private readonly string _ipAddress;
        private readonly int _port;
        private readonly int _timeout;
        private Socket _socket;
        private readonly StringBuilder _pending = new StringBuilder();
        private readonly byte[] _buffer = new byte[8192];
        private readonly Decoder _decoder = Encoding.UTF8.GetDecoder();
        private readonly char[] _chars = new char[8192];

        public TelnetSessionManager(string ipAddress, int port) : this(ipAddress, port, DEFAULT_TIMEOUT)
        {
        }

        public TelnetSessionManager(string ipAddress, int port, int timeout)
        {
            _ipAddress = ipAddress;
            _port = port;
            _timeout = timeout;
        }

        /// <summary>
        /// Gets whether the session's socket is connected.
        /// </summary>
        public bool IsConnected
        {
            get { return _socket != null && _socket.Connected; }
        }

        /// <summary>
        /// Connects to the telnet server unless already connected.
        /// </summary>
        /// <returns>true when connected.</returns>
        public bool Connect()
        {
            if (this.IsConnected)
            {
                return true;
            }
            this.Disconnect();
            try
            {
                Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IAsyncResult result = socket.BeginConnect(IPAddress.Parse(_ipAddress), _port, null, null);
                if (!result.AsyncWaitHandle.WaitOne(Math.Min(_timeout, CONNECT_TIMEOUT)))
                {
                    socket.Close();
                    return false;
                }
                socket.EndConnect(result);
                socket.ReceiveTimeout = _timeout;
                socket.SendTimeout = _timeout;
                _socket = socket;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public void Disconnect()
        {
            if (_socket != null)
            {
                try
                {
                    _socket.Shutdown(SocketShutdown.Both);
                }
                catch (SocketException)
                {
                }
                _socket.Close();
                _socket = null;
            }
            _pending.Length = 0;
        }

        /// <summary>
        /// Sends a command and returns the first reply line (the acknowledgement, valid="...").
        /// </summary>
        /// <returns>The reply line, or an empty string when the command could not be sent.</returns>
        public string SendTelnetCommand(string command)
        {
            return this.SendTelnetCommandWithoutResponse(command) ? this.GetSocketReply() : string.Empty;
        }

        /// <summary>
        /// Sends a command without reading a reply.
        /// </summary>
        /// <returns>true when the command was sent.</returns>
        public bool SendTelnetCommandWithoutResponse(string command)
        {
            if (!this.Connect())
            {
                return false;
            }
            byte[] data = Encoding.UTF8.GetBytes(command.EndsWith("\n") ? command : command + "\r\n");
            _socket.Send(data);
            return true;
        }

        /// <summary>
        /// Reads the next reply line (without its line end).
        /// </summary>
        /// <returns>The line; null when the server closed the connection.</returns>
        public string GetSocketReply()
        {
            return this.ReadLine(_timeout);
        }

        /// <summary>
        /// Reads every reply line until the server falls quiet.
        /// </summary>
        public List<string> GetLargeSocketReply()
        {
            List<string> lines = new List<string>();
            string line = this.ReadLine(_timeout);
            while (line != null)
            {
                lines.Add(line);
                try
                {
                    line = this.ReadLine(LARGE_REPLY_QUIET_TIME);
                }
                catch (SocketException)
                {
                    line = null;
                }
            }
            return lines;
        }

        private string ReadLine(int timeout)
        {
            if (_socket == null)
            {
                return null;
            }
            _socket.ReceiveTimeout = timeout;
            while (true)
            {
                string text = _pending.ToString();
                int end = text.IndexOf('\n');
                if (end >= 0)
                {
                    _pending.Remove(0, end + 1);
                    return text.Substring(0, end).TrimEnd('\r');
                }
                int read = _socket.Receive(_buffer);
                if (read == 0)
                {
                    // Closed by the server: hand back what is left, if anything.
                    _pending.Length = 0;
                    return text.Length > 0 ? text : null;
                }
                _pending.Append(_chars, 0, _decoder.GetChars(_buffer, 0, read, _chars, 0));
            }
        }

        public void Dispose()
        {
            this.Disconnect();
        }
    }
}
