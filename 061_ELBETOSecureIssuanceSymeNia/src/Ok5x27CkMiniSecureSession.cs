/*
 * Runs APDU exchanges with a reader through an encrypted, MACed channel whose keys and chaining
 * values live in the channel object. SecureTransceive runs the three-step handshake (InitAuth,
 * ContAuth1, ContAuth2) through InitSecureChannel on first use. It then wraps each request, sends
 * it, unwraps the reply and strips its status word. EndSecureChannel sends the wrapped terminate
 * command and clears the session flag only on the expected acknowledgement. Every wrap and unwrap
 * changes the channel's MAC chain, so one channel instance must carry a session from start to end.
 */
using System;

namespace ELBETO.SecureIssuance.SymeNia
{
    /// <summary>
    /// This calss is not thread safe.
    /// </summary>
    class Ok5x27CkMiniSecureSession
    {
        const int BUFFER_SIZE = 300;

        public static bool SecureTransceive(Ok5x27CkMiniSecureChannel hsc, Ok5x27CkMiniBaseReader rdr, Byte[] sendBuffer, out Byte[] receiveBuffer, out String errorMsg)
        {
            receiveBuffer = null;
            errorMsg = string.Empty;

            if (hsc.secureSessionActive == false)
            {
                // If the handshake fails the flag stays false, so the next call retries the whole
                // handshake.
                hsc.secureSessionActive = InitSecureChannel(hsc, rdr, out errorMsg);
                if (hsc.secureSessionActive == false) { return false; }
            }

            if (hsc.debugDisplayEncryptedData == true) { iClassUtils.DebugPrintBuffer(receiveBuffer, "[ECOM]   "); }

            // Could enhance this would have to testing in that the return value can be k only
            // if this is a failure that you wish to handle, otherwise leave this hard coded.

            if (rdr.SendData(hsc.EncodeSecure(sendBuffer), 64, out receiveBuffer, out errorMsg))
            {
                if (hsc.debugDisplayEncryptedData == true) { iClassUtils.DebugPrintBuffer(receiveBuffer, "[ERES]   "); }

                // DecodeSecure skips two header bytes and verifies the trailing 16-byte MAC before
                // decrypting. It returns null for a reply shorter than 18 bytes or not block
                // aligned, and throws on a bad MAC or padding, which reaches this method's caller.
                receiveBuffer = hsc.DecodeSecure(receiveBuffer);

                if (receiveBuffer != null)
                {
                    iClassUtils.DebugPrintBuffer(receiveBuffer, "[PRES]   ");

                    // The decrypted payload ends in a two-byte status word, which is cut on
                    // success; a 10-byte payload becomes 8 bytes.
                    if (SCardInterop.SCardOperationSuccess(ErrorType.SCARD_S_SUCCESS, receiveBuffer, (UInt32)receiveBuffer.Length))
                    {
                        Array.Resize(ref receiveBuffer, receiveBuffer.Length - 2);
                        return true;
                    }

                    errorMsg = SCardInterop.GetErrorCodeString(ErrorType.SCARD_S_SUCCESS, receiveBuffer, (UInt32)receiveBuffer.Length);
                }
            }

            return false;
        }

        public static bool InitSecureChannel(Ok5x27CkMiniSecureChannel hsc, Ok5x27CkMiniBaseReader rdr, out String errorMsg)
        {
            Byte[] rcvBuf = new Byte[BUFFER_SIZE];

            Console.WriteLine("");
            Console.WriteLine("Setting up secure channel");

            Byte[] buff = hsc.InitAuth();
            iClassUtils.DebugPrintBuffer(buff, "[> INIT] ");

            // 34 is two header bytes plus 8 bytes of server UID, 8 of RandB and 16 of server
            // cryptogram, the 32 bytes that ContAuth1 parses.
            if (rdr.SendData( buff, 34, out rcvBuf, out errorMsg))
            {
                iClassUtils.DebugPrintBuffer(rcvBuf, "[< INIT] ");

                buff = hsc.ContAuth1(rcvBuf);
                iClassUtils.DebugPrintBuffer(buff, "[> CONT] ");

                // 18 is two header bytes plus the 16-byte RMAC that ContAuth2 compares against its
                // own computed MAC.
                if (rdr.SendData(buff, 18, out rcvBuf, out errorMsg))
                {
                    iClassUtils.DebugPrintBuffer(rcvBuf, "[< CONT] ");

                    Array.Copy(rcvBuf, buff, rcvBuf.Length);

                    // On success the stored RMAC becomes the inverted IV and MAC seed for the
                    // first Wrap.
                    if (hsc.ContAuth2(buff))
                    {
                        hsc.secureSessionActive = true;

                        Console.WriteLine("Secure channel established");
                        Console.WriteLine("");

                        return true;
                    }
                }
            }

            Console.WriteLine("ERROR: SECURE CHANNEL FAILED ");
            Console.WriteLine("");

            return false;
        }

        public static bool EndSecureChannel(Ok5x27CkMiniSecureChannel hsc, Ok5x27CkMiniBaseReader rdr, out String errorMsg)
        {
            Byte[] rcvBuf = new Byte[18];

            errorMsg = String.Empty;

            Console.WriteLine("");
            Console.WriteLine("Clearing secure channel...");

            Byte[] buff = hsc.GetTerminateCommand();
            iClassUtils.DebugPrintBuffer(buff, "[>ENDSC] ");

            if (rdr.SendData(buff, rcvBuf.Length, out rcvBuf, out errorMsg))
            {
                iClassUtils.DebugPrintBuffer(rcvBuf, "[<ENDSC] ");

                // Only the exact reply 9D 02 90 00 counts as a completed termination.
                if (hsc.CheckTerminateResponse(rcvBuf))
                {
                    Console.WriteLine("Secure session terminated OK...");
                    hsc.secureSessionActive = false;
                    return true;
                }
                else
                {
                    Console.WriteLine("Secure session termination error...");
                    // The session stays marked active, so later SecureTransceive calls reuse it
                    // without a new handshake.
                    hsc.secureSessionActive = true;
                }
            }
            return false;
        }
    }
}
