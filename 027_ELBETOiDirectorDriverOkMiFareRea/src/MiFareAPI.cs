/*
 * Sends MiFare block commands to a contactless card through a PC/SC card handle. Authent, Read and
 * Write each send reader commands with class byte FF through PcscAPI.SCardTransmit over T=1. They
 * turn the card's two-byte status word into an ErrorType: 90 00 is success, 69 82 is
 * not-authenticated and any other reply is a general failure. Transport errors are returned
 * unchanged. The other entry points are bound directly to functions exported by scardsyn.dll. A
 * block normally has to pass Authent before Read or Write on it succeeds.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using ELBETO.iDirector.Driver.OKiClassReader;

namespace ELBETO.iDirector.Driver.OkMiFareReader
{
    internal class MiFareAPI
    {
        /// <summary>
        /// Binds native light-write and value functions by entry point name. Each takes the card
        /// handle first and returns the native error code as an ErrorType.
        /// </summary>
        [DllImport("scardsyn.dll", EntryPoint = "SCardCLMifareLightWrite")]
        public static extern ErrorType WriteLight(
           nint hCard,
           [In] uint ulMifareBlockNr,
           [In] byte[] pucMifareDataWrite,
           [In] uint ulMifareDataWriteBufLen);

        [DllImport("scardsyn.dll", EntryPoint = "SCardCLMifareStdDecrementVal")]
        public static extern ErrorType DecrementVal(
            nint hCard,
            [In] uint ulMifareBlockNr,
            [In] byte[] pucMifareDecrementValue,
            [In] uint ulMifareDecrementValueBufLen);

        [DllImport("scardsyn.dll", EntryPoint = "SCardCLMifareStdIncrementVal")]
        public static extern ErrorType IncrementVal(
            nint hCard,
          [In] uint ulMifareBlockNr,
          [In] byte[] pucMifareIncrementValue,
          [In] uint ulMifareIncrementValueBufLen);

        [DllImport("scardsyn.dll", EntryPoint = "SCardCLMifareStdRestoreVal")]
        public static extern ErrorType RestoreVal(
            nint hCard,
            [In] uint ulMifareOldBlockNr,
            [In] uint ulMifareNewBlockNr,
            [In] bool fMifareSameSector,
            [In] byte ucMifareAuthModeForNewBlock,
            [In] byte ucMifareAccessTypeForNewBlock,
            [In] byte ucMifareKeyNrForNewBlock,
            [In] byte[] pucMifareKeyForNewBlock,
            [In] uint ulMifareKeyLenForNewBlock
            );


        /// <summary>
        /// Binds the native call that stores a key in the reader under a key number, given the card
        /// and context handles and the reader name.
        /// </summary>
        [DllImport("scardsyn.dll", EntryPoint = "SCardCLWriteMifareKeyToReader")]
        public static extern ErrorType LoadKeyToReader(
           nint hCard,
           nint hContext,
           [In] string pcCardReader,
           [In] uint ulMifareKeyNr,
           [In] uint ulMifareKeyLen,
           [In] byte[] pucMifareKey,
           [In] bool fSecuredTransmission,
           [In] uint ulEncryptionKeyNr);

        /// <summary>
        /// Runs two exchanges. The first sends the key bytes, prefixed by their length, to the
        /// reader under key number ucMifareKeyNr. The second asks to authenticate the block with
        /// ucMifareAuthMode and that key number. After the first exchange only a transport failure
        /// stops the sequence; its status word is not inspected.
        /// </summary>
        public static ErrorType Authent(
            nint hCard,
            uint ulMifareBlockNr,
            byte ucMifareAuthMode,
            byte ucMifareAccessType,
            byte ucMifareKeyNr,
            byte[] pucMifareKey)
        {
            var rreadBuf = new byte[32];
            uint readLen = 32;

            var iorq = new IORequest(ProtocolType.SCARD_PROTOCOL_T1);
            var cmd = new List<byte>
            {
              0xFF,
              0x82,
              0x20,
              ucMifareKeyNr,
              (byte) pucMifareKey.Length
            };
            cmd.AddRange(pucMifareKey);

            var error = PcscAPI.SCardTransmit(hCard, ref iorq, cmd.ToArray(), (uint) cmd.Count, 0, rreadBuf,
                                              ref readLen);
            if (error == ErrorType.SCARD_S_SUCCESS)
            {
                // Only the low byte of the block number is sent, e.g. block 260 goes out as 4. It
                // is followed by the auth mode and the key number loaded above.
                cmd = new List<byte>
          {
            0xFF,
            0x88,
            0x00,
            (byte) ulMifareBlockNr,
            ucMifareAuthMode,
            ucMifareKeyNr
          };
                rreadBuf = new byte[32];
                readLen = 32;
                error = PcscAPI.SCardTransmit(hCard, ref iorq, cmd.ToArray(), (uint) cmd.Count,
                                              0, rreadBuf, ref readLen);
            }
            if (error == ErrorType.SCARD_S_SUCCESS)
            {
                // The status word counts only when the reply is exactly two bytes long. A longer
                // or shorter reply falls through to a general failure.
                if (readLen == 2)
                {
                    if (rreadBuf[0] == 0x90 && rreadBuf[1] == 0x00) return ErrorType.SCARD_S_SUCCESS;
                    if (rreadBuf[0] == 0x69 && rreadBuf[1] == 0x82) return ErrorType.SCARD_W_CARD_NOT_AUTHENTICATED;
                }
                return ErrorType.ERROR_GEN_FAILURE;
            }
            return error;
        }

        /// <summary>
        /// pulMifareNumOfDataRead is both input and output. On entry its value becomes the
        /// requested length byte; on return it holds the number of bytes the reader sent, status
        /// word included.
        /// </summary>
        public static ErrorType Read(nint hCard, uint ulMifareBlockNr, byte[] pucMifareDataRead,
                                     ref uint pulMifareNumOfDataRead)
        {
            var iorq = new IORequest(ProtocolType.SCARD_PROTOCOL_T1);
            var cmd = new List<byte>
            {
              0xFF,
              0xB0,
              0x00,
              (byte) ulMifareBlockNr,
              (byte) pulMifareNumOfDataRead
            };
            var rreadBuf = new byte[32];
            // The requested count is already in the command, so the variable is reset to the
            // receive buffer's capacity. SCardTransmit takes that as the room available and
            // overwrites it with the received length.
            pulMifareNumOfDataRead = (uint) rreadBuf.Length;
            var error = PcscAPI.SCardTransmit(hCard, ref iorq, cmd.ToArray(), (uint) cmd.Count,
                                              0, rreadBuf, ref pulMifareNumOfDataRead);
            if (error == ErrorType.SCARD_S_SUCCESS)
            {
                // The status word sits in the last two received bytes. For example, 16 data bytes
                // plus 90 00 give a received length of 18, and the switch reads index 16.
                switch (rreadBuf[pulMifareNumOfDataRead - 2])
                {
                    case 0x69:
                        if (rreadBuf[pulMifareNumOfDataRead - 1] != 0x82)
                        {
                            return ErrorType.ERROR_GEN_FAILURE;
                        }
                        return ErrorType.SCARD_W_CARD_NOT_AUTHENTICATED;
                    case 0x90:
                        // Copies as many bytes as the caller's buffer holds from the start of the
                        // reply. A 16-byte buffer therefore takes exactly the block data and
                        // leaves the status word behind.
                        Array.Copy(rreadBuf, pucMifareDataRead, pucMifareDataRead.Length);
                        return ErrorType.SCARD_S_SUCCESS;
                    default:
                        return ErrorType.ERROR_GEN_FAILURE;
                }
            }
            return error;
        }


        /// <summary>
        /// Sends the data, prefixed by its length, as an update of the given block. The length is
        /// cast to a byte, so the data has to stay within 255 bytes.
        /// </summary>
        public static ErrorType Write(nint hCard, uint ulMifareBlockNr, byte[] pucMifareDataWrite)
        {
            var rreadBuf = new byte[32];
            uint readLen = 32;
            var iorq = new IORequest(ProtocolType.SCARD_PROTOCOL_T1);
            var cmd = new List<byte>
          {
            0xFF,
            0xD6,
            0x00,
            (byte) ulMifareBlockNr,
            (byte) pucMifareDataWrite.Length
          };
            cmd.AddRange(pucMifareDataWrite);
            var result = PcscAPI.SCardTransmit(hCard, ref iorq, cmd.ToArray(), (uint) cmd.Count,
                                               0, rreadBuf, ref readLen);
            // Once the transport succeeds, the card's status word in the last two bytes of
            // rreadBuf decides the result; 69 82 becomes not-authenticated.
            if (result == ErrorType.SCARD_S_SUCCESS)
            {
                if (readLen >= 2 && rreadBuf[readLen - 2] == 0x90 && rreadBuf[readLen - 1] == 0x00) return ErrorType.SCARD_S_SUCCESS;
                if (readLen >= 2 && rreadBuf[readLen - 2] == 0x69 && rreadBuf[readLen - 1] == 0x82) return ErrorType.SCARD_W_CARD_NOT_AUTHENTICATED;
                return ErrorType.ERROR_GEN_FAILURE;
            }
            return result;
        }

        /// <summary>
        /// Splits on dashes and spaces and parses each token as a hexadecimal byte, e.g. "FF-B0 00"
        /// gives the three bytes FF, B0 and 00.
        /// </summary>
        private static byte[] HexStringToBinary(string hexstr)
        {
            var chs = new[] { '-', ' ' };
            var numstrs = hexstr.Split(chs);
            var newcmd = new byte[numstrs.Length];
            for (var i = 0; i < numstrs.Length; i++)
            {
                newcmd[i] = Convert.ToByte(numstrs[i], 16);
            }
            return newcmd;
        }
    }
}
