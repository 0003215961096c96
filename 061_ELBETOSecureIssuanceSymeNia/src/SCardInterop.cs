/*
 * Declares P/Invoke bindings to PC/SC functions in winscard.dll and to two calls in scardsyn.dll,
 * and adds helpers on top of them. A caller connects with the SCardConnect helper, which opens a
 * user-scope context and hands back both the context and card handles. Commands go out through the
 * SCardTransmit or SCardCLICCTransmit helpers using that card handle. SCardOperationSuccess and
 * GetErrorCodeString then judge the result from the last two response bytes. ListAvailableReaders
 * stands alone and needs no prior call.
 */
using System;
using System.Runtime.InteropServices;

namespace ELBETO.SecureIssuance.SymeNia
{
    public class SCardInterop
    {
        [DllImport("winscard.dll", EntryPoint = "SCardEstablishContext")]
        public static extern ErrorType SCardEstablishContext(
            Scope scope, nint reserved1, nint reserved2,
            ref nint hContext
            );

        /// <summary>
        /// Scope of a service context.
        /// </summary>
        public enum Scope : uint
        {
            User = 0,
            Terminal = 1,
            System = 2
        }

        [DllImport("winscard.dll", EntryPoint = "SCardReleaseContext")]
        public static extern ErrorType SCardReleaseContext(nint hContext);

        [DllImport("winscard.dll", EntryPoint = "SCardConnect")]
        public static extern ErrorType SCardConnect(
            nint hContext, string readerName,
            ShareMode shareMode, ProtocolType protocol,
            ref nint hCard, ref ProtocolType activeProtocol);

        [DllImport("winscard.dll", EntryPoint = "SCardDisconnect")]
        public static extern ErrorType SCardDisconnect(
            nint hCard, CardDispositionMode cardDispositionMode);

        /// <summary>
        /// pioRecvPci is declared as a plain uint so the helper below can pass 0 for it;
        /// recBufferLen goes in as the buffer capacity and comes back as the number of bytes
        /// received.
        /// </summary>
        [DllImport("winscard.dll", EntryPoint = "SCardTransmit")]
        public static extern ErrorType SCardTransmit(
            nint hCard,
            [In] IORequest pioSendPci,
            [In] byte[] sendBuffer,
            uint sendBufferLen,
            uint pioRecvPci,
            [Out] byte[] recBuffer,
            ref uint recBufferLen);

        [DllImport("winscard.DLL", EntryPoint = "SCardControl")]
        public static extern ErrorType SCardControl(
            nint hCard,
            uint dwControlCode,

            [In] byte[] lpInBuffer,
            uint nInBufferSize,
            [In, Out] byte[] lpOutBuffer,
            uint nOutBufferSize,
            out uint lpBytesReturned);

        [DllImport("scardsyn.dll", EntryPoint = "SCardCLGetUID")]
        public static extern ErrorType SCardCLGetUID(
            nint ulHandleCard,
            [Out] byte[] pucUID,
            uint ulUIDBufLen,
            ref uint pulnByteUID);

        [DllImport("winscard.dll", EntryPoint = "SCardBeginTransaction")]
        public static extern ErrorType SCardBeginTransaction(nint hCard);

        [DllImport("winscard.dll", EntryPoint = "SCardEndTransaction")]
        public static extern ErrorType SCardEndTransaction(nint hCard, CardDispositionMode cardDispositionMode);

        /// <summary>
        /// Binds the ANSI entry point, which writes a multi-string: names separated by NUL
        /// characters and ended by an extra NUL.
        /// </summary>
        [DllImport("winscard.dll", EntryPoint = "SCardListReadersA", CharSet = CharSet.Ansi)]
        public static extern ErrorType SCardListReaders(
            nint hContext, string groups, 
            [Out] char[] readerNames, ref uint readerNamesLen);

        [DllImport("scardsyn.dll", EntryPoint = "SCardCLICCTransmit")]
        public static extern ErrorType SCardCLICCTransmit(
            nint hCard, [In] byte[] buffer, uint bufferLen,
            [Out] byte[] recBuffer, ref uint recBufferLen);

        [DllImport("winscard.dll", EntryPoint = "SCardGetAttrib")]
        public static extern ErrorType SCardGetAttrib(
            nint hCard,
            uint dwAttrId,
            [Out] byte[] pbAttr,
            out uint attrLen);

        /// <summary>
        /// Packs p1 into the upper 16 bits and p2 into the lower 16, and the ushort cast drops p2's
        /// upper bits: p1 = 2 with p2 = 0x10100 gives 0x20100.
        /// </summary>
        public static UInt32 SCARD_ATTR_VALUE(UInt32 p1, UInt32 p2)
        {
            return (p1 << 16) | (ushort)p2;
        }

        [DllImport("winscard.dll", EntryPoint = "SCardStatus")]
        public static extern ErrorType SCardStatus(
            nint hCard,
            string readerName,
            ref uint pcchReaderLen,
            ref ReaderStatus pdwState,
            ref ProtocolType pdwProtocol,
            [Out] byte[] pbAtr,
            ref uint pcbAtrLen);

        [DllImport("winscard.dll", EntryPoint = "SCardGetStatusChangeA", CharSet = CharSet.Ansi)]
        public static extern ErrorType SCardGetStatusChange(
            nint hContext,
            uint Timeout,
            [Out] [In] [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 3)] ReaderState[] rgReaderStates,
            uint nReaders);

        public static string[] ListAvailableReaders()
        {
            nint contextHandle = IntPtr.Zero;
            ErrorType retVal = SCardEstablishContext(0 /* user scope */, IntPtr.Zero, IntPtr.Zero, ref contextHandle);
            if (retVal == ErrorType.Success)
            {
                uint initialReaderStringLength = 1024;
                char[] readers = new char[initialReaderStringLength];
                // On success the length variable holds the characters written, but the whole
                // 1024-char buffer is still made into a string; the trim below removes the unused
                // NULs.
                retVal = SCardListReaders(contextHandle, null, readers, ref initialReaderStringLength);
                if (retVal == ErrorType.Success)
                {
                    string readerNames = new string(readers);
                    char[] entireListTrailingCharsToTrim = new char[] { '\0', (char)32 };
                    // Trimming NULs and spaces first removes the terminator and the padding, so
                    // the split leaves no empty last entry; two names A and B followed by padding
                    // give exactly [A, B].
                    return readerNames.TrimEnd(entireListTrailingCharsToTrim).Split('\0');
                }
            }

            return new string[0];
        }

        public static ErrorType SCardTransmit(
            nint hCard,
            ProtocolType activeProtocol,
            byte[] sendBuffer,
            ref byte[] recBuffer)
        {
            // Offers the buffer's full capacity as its length. The count actually received comes
            // back only in this local, so callers get the filled buffer but not its used length.
            uint recBufferLen = (uint)recBuffer.LongLength;
            IORequest ior = new IORequest(activeProtocol);

            return SCardTransmit(hCard, ior, sendBuffer, (uint)sendBuffer.Length, 0, recBuffer, ref recBufferLen);
        }

        /// <summary>
        /// Opens a user-scope context and connects to the card in the named reader, shared, with
        /// the protocols asked for; protocol comes back as the one the card uses.
        /// </summary>
        public static ErrorType SCardConnect(string readerName, ref ProtocolType protocol, out nint hContext, out nint hCard)
        {
            hContext = IntPtr.Zero;
            hCard = IntPtr.Zero;
            // hContext is handed back through out even when the connect below fails, so the caller
            // must release it in both cases.
            ErrorType retVal = SCardEstablishContext(Scope.User, IntPtr.Zero, IntPtr.Zero, ref hContext);
            if (retVal != ErrorType.Success)
            {
                return retVal;
            }
            return SCardConnect(hContext, readerName, ShareMode.SCARD_SHARE_SHARED, protocol, ref hCard, ref protocol);
        }

        public static ErrorType SCardCLICCTransmit(
            nint hCard,
            byte[] sendBuffer,
            ref byte[] recBuffer)
        {
            uint recBufferLen = (uint)recBuffer.LongLength;

            return SCardCLICCTransmit(hCard, sendBuffer, (uint)sendBuffer.Length, recBuffer, ref recBufferLen);
        }

        /// <summary>
        /// errorCodeBytesCount must be at least 2 and no more than the array length, since the
        /// status bytes are read at count − 2 and count − 1. With count 4 and bytes 01 02 90 00,
        /// indexes 2 and 3 are checked and the result is true; a failing retVal or any other pair
        /// gives false.
        /// </summary>
        public static bool SCardOperationSuccess(ErrorType retVal, byte[] errorCodeBytes, uint errorCodeBytesCount)
        {
            if (retVal != ErrorType.Success)
            {
                return false;
            }

            // lookig for the 9000 succeessful return code
            if ((errorCodeBytes[errorCodeBytesCount - 2 ] != 0x90) || (errorCodeBytes[errorCodeBytesCount - 1] != 0x00))
            {
                return false;
            }

            return true;
        }
        public static string GetErrorCodeString(ErrorType retVal, byte[] errorReturnBytes, uint numErrorReturnBytes)
        {
            // return the last two bytes in hex representation
            if (retVal != ErrorType.Success)
            {
                // A failed call is shown as the ErrorType value in hex with no 0x prefix, unlike
                // the form below.
                return ((int)retVal).ToString("X");
            }

            // Follows the same count rule as SCardOperationSuccess; response bytes 12 34 give
            // "0x1234".
            return "0x"
                + errorReturnBytes[numErrorReturnBytes - 2].ToString("X2")
                + errorReturnBytes[numErrorReturnBytes - 1].ToString("X2");
        }

        /// <summary>
        /// Shifts code left by two, leaving the low two bits zero, and ORs it with 0x310000; code 1
        /// gives 0x310004 (3211268).
        /// </summary>
        public static uint SCardCtlCode(uint code)
        {
            return 3211264 /* FILE_DEVICE_SMARTCARD << 16 */ | ((code) << 2);
        }
    }
}
