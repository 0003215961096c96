/*
 * Drives a minimal FTP client over one raw TCP control socket. Connect opens the socket, reads the
 * server greeting and logs in with USER and PASS; the other public methods then send single
 * commands on it until Disconnect sends QUIT and drops it. Every command goes through
 * ExecuteFtpCommand, which writes an ASCII line ending in CRLF and, when asked, judges the reply
 * by its first digit through LogSocketReply. An upload sets the transfer type, buffers the whole
 * stream, opens a passive data connection to the port given in the PASV reply, sends STOR, pushes
 * the bytes and reads the final reply. Without an open control socket the command methods return
 * false or an empty string, and Disconnect does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace ELBETO.AsureID.Laser
{
    public class FtpFileManager
    {
        /// <summary>
        /// Host given to the constructor; it is used for the control connection and also for every
        /// passive data connection.
        /// </summary>
        private string _ipAddress;
        private int _portNum;
        private Socket _ftpSock;
        /// <summary>
        /// Receive buffer size for replies; a read that fills all 256 bytes is taken to mean more
        /// reply data follows.
        /// </summary>
        private int DATA_CHUNK_SIZE = 256;

        /// <summary>
        /// Only stores the endpoint; no connection is made until Connect.
        /// </summary>
        public FtpFileManager(string ipAddress, int portNum)
        {
            _ipAddress = ipAddress;
            _portNum = portNum;
        }

        /// <summary>
        /// Creates a fresh control socket on each call. Connect failures throw out of here, since
        /// CreateSocketConnection catches nothing.
        /// </summary>
        public bool Connect(string userName, string password) 
        {
            if ((this._ftpSock = this.CreateSocketConnection(this._ipAddress, this._portNum)) != null)
            {
                // The greeting is read and logged first so the next read returns the reply to
                // USER; its pass/fail result is not checked.
                LogSocketReply(this._ftpSock);

                // A 331 reply asking for the password starts with 3 and counts as success, so PASS
                // is sent next.
                if (this.ExecuteFtpCommand(this._ftpSock, String.Format("USER {0}", userName), true))
                {
                    // A rejected user name or password (a 4xx or 5xx reply) returns false.
                    return this.ExecuteFtpCommand(this._ftpSock, String.Format("PASS {0}", password), true);
                }
            }
            return false;
        }

        public void Disconnect()
        {
            // Only acts while a socket exists and reports itself connected; otherwise _ftpSock is
            // left as it is.
            if (this._ftpSock != null && this._ftpSock.Connected)
            {
                try
                {
                    // A failure sending QUIT or reading its reply is logged, and the socket is
                    // still shut down below.
                    this.ExecuteFtpCommand(this._ftpSock, "QUIT", true);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Ftp Error:");
                    Console.WriteLine(ex.Message);
                }
                this._ftpSock.Disconnect(false);
                // Clearing the field makes every other method report no connection until Connect
                // is called again.
                this._ftpSock = null;
            }
        }

        public bool SendFile(string sourceFilePath, bool isBinaryData)
        {
            // Getting the filename portion of the source path...
            //
            if (File.Exists(sourceFilePath))
            {
                // Only the platform separator is searched, so a path with no separator is used
                // whole as the server file name.
                int lastPathIndexOf = sourceFilePath.LastIndexOf(Path.DirectorySeparatorChar);
                string destFileName = (lastPathIndexOf >= 0) ? sourceFilePath.Substring(lastPathIndexOf + 1) : sourceFilePath;

                // The stream is closed when the upload returns, whether it succeeded or not.
                using (FileStream fileStream = new FileStream(sourceFilePath, FileMode.Open))
                {
                    return this.SendFile(fileStream, isBinaryData, destFileName);
                }
            }
            return false;
        }

        public bool SendFile(Stream sourceDataStream, bool isBinaryData, string destFileName)
        {
            if (this._ftpSock != null)
            {
                try
                {
                    if (this.ExecuteFtpCommand(this._ftpSock, (isBinaryData) ? "TYPE I" : "TYPE A", true))
                    {
                        // True only when the server took STOR and then reported the file stored.
                        return this.FtpFileTranser(sourceDataStream, destFileName);
                    }
                }
                catch (Exception ex)
                {
                    // Socket and parse errors during the upload are logged and become a false
                    // result instead of propagating.
                    Console.WriteLine("Ftp Error:");
                    Console.WriteLine(ex.Message);
                }
            }
            return false;
        }

        public string GetFtpWorkingDirectory()
        {
            if (this._ftpSock != null)
            {
                // The reply is read separately below so the raw reply text, status code included,
                // can be returned; it is null if the read fails.
                this.ExecuteFtpCommand(this._ftpSock, "PWD", false);

                return this.GetSocketReply(this._ftpSock);
            }
            return string.Empty;
        }

        public bool ChangeWorkingDirectory(string directoryName)
        {
            if (this._ftpSock == null)
            {
                return false;
            }
            // ExecuteFtpCommand appends CRLF itself, so this command goes out ending in one CRLF
            // pair.
            return ExecuteFtpCommand(this._ftpSock, String.Format("CWD {0}", directoryName), true);
        }

        public bool GotoParentWorkingDirectory()
        {
            if (this._ftpSock == null)
            {
                return false;
            }
            // A refused CDUP, such as at the root, gives false through the reply's first digit.
            return ExecuteFtpCommand(this._ftpSock, "CDUP", true);
        }

        internal bool DeleteFile(string fileName)
        {
            if (this._ftpSock == null)
            {
                return false;
            }
            // A 4xx or 5xx reply, such as for a missing file, returns false.
            return ExecuteFtpCommand(this._ftpSock, String.Format("DELE {0}", fileName), true);
        }

        private Socket CreateSocketConnection(string ipAddress, int port)
        {
            // Only IPv4 TCP is used.
            Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            if (sock != null)
            {
                // Each Receive on this socket throws after 5000 ms without data, which
                // GetSocketReply catches and turns into null.
                sock.ReceiveTimeout = 5000;
                sock.Connect(ipAddress, port);
            }
            return sock;
        }

        /// <summary>
        /// Reads one reply, prints it and turns it into a pass/fail result; a failed read (null)
        /// gives false. For example "226 ..." gives true and "550 ..." gives false.
        /// </summary>
        private bool LogSocketReply(Socket ftpSocket)
        {
            string reply = this.GetSocketReply(ftpSocket);
            if (reply != null)
            {
                Console.WriteLine("Reply:");
                Console.WriteLine(reply);
                // Replies 1xx to 3xx are positive; 4xx and 5xx refuse or abort the command, and an
                // empty reply is a closed connection.
                return reply.Length > 0 && reply[0] < '4';
            }
            return false;
        }

        private string GetSocketReply(Socket ftpSocket)
        {
            try
            {
                // Collects bytes in DATA_CHUNK_SIZE pieces and stops at the first read that does
                // not fill the buffer; a 300-byte reply arriving at once is read as 256 then 44.
                byte[] recvBuffer = new byte[DATA_CHUNK_SIZE];
                int dataLen;
                var replyBytesList = new List<byte>(DATA_CHUNK_SIZE);
                do
                {
                    dataLen = ftpSocket.Receive(recvBuffer, DATA_CHUNK_SIZE, SocketFlags.None);
                    for (int i = 0; i < dataLen; i++)
                    {
                        replyBytesList.Add(recvBuffer[i]);
                    }
                } while (dataLen == DATA_CHUNK_SIZE);
                // Bytes are decoded as ASCII, so any byte above 127 becomes '?'.
                return Encoding.ASCII.GetString(replyBytesList.ToArray());
            }
            catch (Exception ex)
            {
                Console.WriteLine("Socket reply failure:");
                Console.WriteLine(ex.Message);
            }
            // Null, not an empty string, marks a failed read; callers tell the two apart.
            return null;
        }

        private bool ExecuteFtpCommand(Socket ftpSocket, string command, bool getReply)
        {
            // FTP commands are text lines ending in CRLF.
            string actualCmd = command + "\r\n";
            byte[] sendBytes = Encoding.ASCII.GetBytes(actualCmd);
            // The password is masked in the console log; every other command is printed with its
            // CRLF.
            Console.WriteLine(command.StartsWith("PASS ") ? "PASS ****" : actualCmd);

            ftpSocket.Send(sendBytes);
            // Without a reply read, true only means the bytes were handed to the socket; the
            // caller must read the reply itself, as PWD and PASV do.
            if (getReply == false)
                return true;

            return this.LogSocketReply(ftpSocket);
        }

        /// <summary>
        /// Reads the whole source stream into memory from its current position, then opens the data
        /// socket, sends STOR, sends everything in one Send and reads the completion reply. A
        /// 2500-byte stream is read as 1024, 1024 and 452 bytes.
        /// </summary>
        private bool FtpFileTranser(Stream dataStream, string destFileName)
        {
            byte[] dataBytes = new byte[1024];
            var compareBytesList = new List<byte>(1024);

            for (int i = 0; i < dataStream.Length; i += 1024)
            {
                int dataLen = dataStream.Read(dataBytes, 0, 1024);
                byte[] address = new byte[dataLen];
                Array.Copy(dataBytes, address, dataLen);
                compareBytesList.AddRange(address);
            }

            // PASV is answered before STOR is sent. The using block closes the data socket after
            // the send, which ends the file for the server so that its final reply can arrive.
            using (Socket ftpDataSocket = this.CreateFtpDataSocketFromFtpSocket(this._ftpSock))
            {
                if (!this.ExecuteFtpCommand(this._ftpSock, String.Format("STOR {0}", destFileName), true))
                {
                    return false;
                }
                ftpDataSocket.Send(compareBytesList.ToArray());
            }

            // Reads the second reply to STOR, e.g. 226, so true means the server reported the
            // transfer complete.
            return this.LogSocketReply(this._ftpSock);
        }

        /// <summary>
        /// Sends PASV and parses the reply itself instead of going through LogSocketReply. Returns
        /// null on any error or on a reply without at least six comma-separated fields in
        /// parentheses.
        /// </summary>
        private Socket CreateFtpDataSocketFromFtpSocket(Socket ftpSocket)
        {
            try
            {
                // Issue the PASV command to obtain the IP address and port number 
                // for the data socket to use...
                //
                this.ExecuteFtpCommand(ftpSocket, "PASV", false);
                //
                // Read the reply from the FTP server...
                //
                byte[] recvBuffer = new byte[DATA_CHUNK_SIZE];
                int dataLen;
                var replyBytesList = new List<byte>(DATA_CHUNK_SIZE);
                do
                {
                    // Same chunked read as GetSocketReply: it stops at the first read shorter than
                    // DATA_CHUNK_SIZE.
                    dataLen = ftpSocket.Receive(recvBuffer, DATA_CHUNK_SIZE, SocketFlags.None);
                    for (int i = 0; i < dataLen; i++)
                    {
                        replyBytesList.Add(recvBuffer[i]);
                    }
                } while (dataLen == DATA_CHUNK_SIZE);

                // We will assume that the socket data portion of the reply is in the first
                // portion of the array.  
                //
                string reply = Encoding.ASCII.GetString(replyBytesList.ToArray());
                Console.WriteLine("FTP Data Address and Port:");
                Console.WriteLine(reply);
                //
                // Check to see if we were returned valid port data,
                // we at least expect to see the parenthesis...
                //
                if (reply.Contains('(') && reply.Contains(')'))
                {
                    // Get the IP address and port substring...
                    //
                    int openP = reply.IndexOf('(');
                    // The text between the first '(' and the last ')' is taken, so
                    // "(h1,h2,h3,h4,19,137)" splits into six fields.
                    int closeP = reply.LastIndexOf(')');
                    string addressPortStr = reply.Substring(openP + 1, closeP - openP - 1);
                    string[] commaSepArr = addressPortStr.Split(new char[] { ',' });
                
                    if (commaSepArr.Length > 5)
                    {
                        // Ignore the first four comma-separated values and parse the 
                        // remaining values to obtain the new port number...
                        // h1,h2,h3,h4,p1,p2.
                        //
                        int portNum = (int.Parse(commaSepArr[4]) << 8) + int.Parse(commaSepArr[5]);
                        // The host fields of the reply are not used; the data connection goes to
                        // the same host as the control connection.
                        return CreateSocketConnection(this._ipAddress, portNum);
                    }
                }
            }
            catch (Exception ex)
            {
                // Parse and socket errors are logged and yield null.
                Console.WriteLine("Error:");
                Console.WriteLine(ex.Message);
            }
            return null;
        }
    }
}
