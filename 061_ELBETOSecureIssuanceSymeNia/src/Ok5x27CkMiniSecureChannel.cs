using System;
using System.Security.Cryptography;

namespace ELBETO.SecureIssuance.SymeNia
{
    /// <summary>
    /// This calss is not thread safe.
    /// </summary>
    public class Ok5x27CkMiniSecureChannel
    {
        /// <summary>
        /// Secure channel state
        /// </summary>
        public bool secureSessionActive;
        public bool debugDisplayEncryptedData;
        Byte secureChannelKeyReference, secureChannel_ID;
        Byte[] masterKey;
        Byte[] serverUID;
        Byte serverUIDLen;
        Byte[] SCBK;                   // Secure Channel Basekey
        Byte[] smac1, smac2, senc, rmac, cmac;
        Byte[] clientChallengeRandA;
        Byte clientChallengeRandALen;
        Byte[] serverChallengeRandB;
        Byte serverChallengeRandBLen;
        Byte[] serverCryptogram;
        Byte serverCryptogramLen;
        Byte[] clientCryptogram;
        Byte clientCryptogramLen;
        Byte[] serverAuthenticationData;
        Byte[] clientAuthenticationData;

        /// <summary>
        /// The client challenge RandA is drawn here and drawn again for every handshake in InitAuth.
        /// </summary>
        public Ok5x27CkMiniSecureChannel() {
            debugDisplayEncryptedData = false;
            // Key reference sent in InitAuth; it selects which reader key the session is built on.
            secureChannelKeyReference = 0x80; // This is the way we are writing the PACS file, so this should never change.
            secureChannel_ID = 0;
            // Secure channel master key (placeholder)
            masterKey = new Byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
            serverUID = new Byte[8];
            serverUIDLen = 8;
            SCBK = new Byte[16];
            smac1 = new Byte[16];
            smac2 = new Byte[16];
            senc = new Byte[16];
            rmac = new Byte[16];
            cmac = new Byte[16];
            clientChallengeRandA = new Byte[8];
            clientChallengeRandALen = 8;
            serverChallengeRandB = new Byte[8];
            serverChallengeRandBLen = 8;
            serverCryptogram = new Byte[16];
            serverCryptogramLen = 16;
            clientCryptogram = new Byte[16];
            clientCryptogramLen = 16;
            serverAuthenticationData = new Byte[32];
            clientAuthenticationData = new Byte[32];

            RandomNumberGenerator R = RandomNumberGenerator.Create();
            R.GetBytes(clientChallengeRandA);
        }


        /// <summary>
        /// Builds the init-auth escape APDU carrying the key reference and the 8-byte RandA. p2
        /// 0x14 is the 20-byte data length.
        /// </summary>
        public Byte[] InitAuth() {
            string apduHead = "FF";
            string cla = "70";
            string ins = "07";
            string p1 = "6B"; //escape command
            string p2 = "14"; //length of input data
            string data = "";
            string p3 = "00";

            // 2 + 18 tag bytes header plus 8 bytes RandA gives the 20 bytes that p2 declares;
            // changing RandA length breaks this.
            RandomNumberGenerator.Create().GetBytes(clientChallengeRandA);
            data = "A112A0108001008101" + ConversionUtils.ByteToHexString(secureChannelKeyReference) + "82" + ConversionUtils.ByteToHexString(clientChallengeRandALen) + ConversionUtils.BytesToHexString(clientChallengeRandA);

            return ConversionUtils.HexStringToByteArray(apduHead + cla + ins + p1 + p2 + data + p3);
        }

        /// <summary>
        /// Returns null when the reader response is not 0x9D or the server cryptogram does not
        /// match, so callers must check for null before sending.
        /// </summary>
        public Byte[] ContAuth1(byte[] inBuffer) {
            if (ProcessSecureChannelInitAuthResponse(inBuffer))
            {
                if (CheckServerAuthentication())
                {
                    ComputeClientAuthenticationData();

                    String scIDString = ConversionUtils.ByteToHexString(secureChannel_ID);
                    String clientCryptogramString = ConversionUtils.BytesToHexString(clientCryptogram);
                    String cmacString = ConversionUtils.BytesToHexString(cmac);

                    string apduHead = "FF";
                    string cla = "70";
                    string ins = "07";
                    string p1 = "6B"; //escape command
                    // 0x28 = 40 bytes: 8 header bytes plus 16-byte client cryptogram plus 16-byte
                    // CMAC.
                    string p2 = "28"; //length of input data
                    string data = "";
                    string p3 = "00";
                    data = "A126A1248010" + clientCryptogramString + "8110" + cmacString;

                    return ConversionUtils.HexStringToByteArray(apduHead + cla + ins + p1 + p2 + data + p3);
                }
            }

            return null;
        }

        /// <summary>
        /// Accepts the reader's final auth reply only if its 16-byte RMAC equals the MAC of a
        /// single padded zero byte chained from the current CMAC.
        /// </summary>
        public bool ContAuth2(byte[] hexByteArray) {
            bool retVal = false;
            
            if (hexByteArray[0] == 0x9D)
            {
                String hexString = ConversionUtils.BytesToHexString(hexByteArray, 2, 0x10);

                // The reply's RMAC is stored before checking; on mismatch it is cleared again so
                // no half-set state remains.
                Array.ConstrainedCopy(hexByteArray, 2, rmac, 0, 0x10);

                byte[] ivsrc = cmac;
                byte[] iv = new Byte[16];
                Array.Clear(iv, 0, 16);
                byte[] icedata = new Byte[1] { 0x00 };

                // A one-byte input is padded to a single block, so only the smac2 step of
                // ComputeMAC runs, with cmac as its chaining value.
                iv = ComputeMAC(ivsrc, icedata, 0, 0);

                //Now verify that the first 16 blocks is on "normalized" data that you
                // can decrypt and the chaining value match RMAC value.

                if (iClassUtils.Compare(rmac, 0, iv, 0, 0x10))
                {
                    retVal = true;
                }
                else
                {
                    //Wipe out the partial RMAC values we stored.
                    Array.Clear(rmac, 0, 16);
                    secureChannel_ID = 0;
                }
            }

            return retVal;
        }

        /// <summary>
        /// Builds the encrypted read-PACS APDU. Requires an established session, since Wrap uses
        /// senc and rmac.
        /// </summary>
        public Byte[] GetPacsCommand() {
            string apduHead = "FF";
            string cla = "70";
            string ins = "07";
            string p1 = "6B"; //escape command
            string p2 = "";
            string data = "15A013A111800104840C2B0601040181E43801010204";
            string p3 = "00";

            // This is the Read Pacs Command that is then Encrypted later
            byte[] intermediateBuffer = ConversionUtils.HexStringToByteArray(apduHead + cla + ins + p1 + p2 + data + p3);

            //Round up to a multiple of 16 bytes and leave room for the mac value
            int secureMessageBufferLen = ((intermediateBuffer.Length >> 4) * 16);
            // Wrap pads with 0x80 then zeros, so an exact multiple of 16 still grows a block; this
            // count then understates the wrapped length by 16.
            if ((intermediateBuffer.Length % 16) != 0) { secureMessageBufferLen += 16; }
            secureMessageBufferLen += 16;

            data = ConversionUtils.BytesToHexString(Wrap(intermediateBuffer));
            // The length must fit in one byte, so the wrapped command is limited to 255 bytes.
            p2 = ConversionUtils.ByteToHexString((Byte)secureMessageBufferLen);

            return ConversionUtils.HexStringToByteArray(apduHead + cla + ins + p1 + p2 + data + p3);
        }

        /// <summary>
        /// Decryypt the input data.
        /// </summary>
        /// <param name="inBuffer">Assumed this is not secure wrapped as the hex code that always proceed the data is not checked.</param>
        public bool GetPacsResponse(byte[] inBuffer, int inBufferLen, byte[] outBuffer, ref int outBufferLen)
        {
            int requestType;
            int responseLen;     //amount of bytes in input buffer backing encode request
            Byte[] secureMessage;    //buffer containing encoded request response

            // The first two bytes of the reply are skipped as header; the rest must be whole
            // 16-byte blocks ending in a MAC.
            responseLen = inBufferLen - 2;
            requestType = 2;

            secureMessage = new Byte[responseLen];
            Array.ConstrainedCopy(inBuffer, requestType, secureMessage, 0, responseLen);

            // Unwrap returns null on a bad length, reported as false; it throws on a bad MAC or
            // padding, which is not caught here.
            byte[] Ubuffer = Unwrap(secureMessage);
            if (Ubuffer == null) { return false; }

            outBufferLen = Ubuffer.Length;

            // outBuffer must already be at least as long as the unwrapped data.
            Array.Copy(Ubuffer, outBuffer, outBufferLen);

            return true;
        }

        public Byte[] GetTerminateCommand() {
            string apduHead = "FF";
            string cla = "70";
            string ins = "07";
            string p1 = "6B"; //escape command
            string p2 = "";
            string data = "04A102A2";
            string p3 = "00";

            // This is the Termination Pacs Command that is then Encrypted later
            String rawString = apduHead + cla + ins + p1 + p2 + data + p3;

            byte[] intermediateBuffer = ConversionUtils.HexStringToByteArray(rawString);
            int intermediateBufferLen = intermediateBuffer.Length;

            //Now do the 16 byte round up for M1 encryption
            int secureMessageBufferLen = ((intermediateBufferLen >> 4) * 16);

            if ((intermediateBufferLen & 0x0f) != 0) { secureMessageBufferLen += 16; }
            secureMessageBufferLen += 16;   //allow a mac value to get appended
            
            data = ConversionUtils.BytesToHexString(Wrap(intermediateBuffer));
            p2 = ConversionUtils.ByteToHexString((Byte)secureMessageBufferLen);

            byte[] hexByteArray = ConversionUtils.HexStringToByteArray(apduHead + cla + ins + p1 + p2 + data + p3);

            return hexByteArray;
        }

        public bool CheckTerminateResponse(byte[] inBuffer) {
            // A successful terminate reply is exactly the header 9D 02 followed by status 90 00.
            if ((inBuffer[0] == 0x9D) && (
                (inBuffer[1] == 0x02) &&
                (inBuffer[2] == (Byte)'\x90') && (inBuffer[3] == 0x00)))
            { return true; }
            else { return false; }
        }



        /// <summary>
        /// Secure channel methods
        /// 
        /// Processes the init auth response which is 0x9D.
        /// returns true if is 0x9D and serverUID  is 8 copied in bytes 2-9  else false
        /// when false clears the UID and the ServerChallengeRandB
        /// </summary>
        public bool ProcessSecureChannelInitAuthResponse(byte[] hexByteArray)
        {
            bool result = false;
            if (hexByteArray[0] == 0x9D)
            {
                //OK5027 Specific, Always 8 bytes
                secureChannel_ID = 0x81;

                // Throws if the reply holds fewer than 34 bytes.
                Array.ConstrainedCopy(hexByteArray, 2, serverAuthenticationData, 0, 32);
                
                serverUIDLen = 8;
                Array.ConstrainedCopy(hexByteArray, 2, serverUID, 0, serverUIDLen);

                serverChallengeRandBLen = 8;
                Array.ConstrainedCopy(hexByteArray, 2 + serverUIDLen, serverChallengeRandB, 0, serverChallengeRandBLen);

                serverCryptogramLen = 16;
                Array.ConstrainedCopy(hexByteArray, 2 + serverUIDLen + serverChallengeRandBLen, serverCryptogram, 0, serverCryptogramLen);

                result = true;
            }
            else
            {
                Array.Clear(serverUID, 0, 8);
                serverUIDLen = 0;
                Array.Clear(serverChallengeRandB, 0, 8);
                serverChallengeRandBLen = 0;
                Array.Clear(serverCryptogram, 0, 16);
                serverCryptogramLen = 0;
            }

            return result;
        }

        /// <summary>
        /// Recomputes the keys from the received UID and RandB, then rebuilds the expected 32 bytes
        /// UID||RandB||Enc(RandA||RandB) and compares them with what the reader sent.
        /// </summary>
        public bool CheckServerAuthentication()
        {
            byte[] toCheck = new byte[16];
            byte[] generated = new byte[32];

            ComputeSecureChannelBaseKey();
            Derive();

            Array.Copy(clientChallengeRandA, toCheck, clientChallengeRandALen);
            Array.ConstrainedCopy(serverChallengeRandB, 0, toCheck, clientChallengeRandALen, serverChallengeRandBLen);

            // This value is overwritten later by ComputeClientAuthenticationData with the reverse
            // order RandB||RandA.
            clientCryptogram = ComputeCryptogram(toCheck);

            Array.Copy(serverUID, generated, serverUIDLen);
            Array.ConstrainedCopy(serverChallengeRandB, 0, generated, 8, serverChallengeRandBLen);
            Array.ConstrainedCopy(clientCryptogram, 0, generated, 16, clientCryptogramLen);

            return iClassUtils.Compare(generated, 0, serverAuthenticationData, 0, 2 * 16);
        }

        void ComputeSecureChannelBaseKey()
        {
            ComputeSecureChannelBaseKey(serverUID, 0, serverUID.Length);
        }

        /// <summary>
        /// Base key = AES-ECB under the master key of UID followed by its bitwise inverse; for UID
        /// byte 0x12 the second half holds 0xED.
        /// </summary>
        void ComputeSecureChannelBaseKey(Byte[] uid, Int32 offset, Int32 length)
        {
            if (length != 8) { throw new System.ArgumentException("UID must be 8 bytes long"); }

            Byte[] invUid = new Byte[8];

            for (int i = 0; i < 8; ++i)
            {
                invUid[i] = (Byte)~uid[i];
            }

            Byte[] intermedBlock = new Byte[16];

            Array.Copy(uid, 0, intermedBlock, 0, 8);
            Array.Copy(invUid, 0, intermedBlock, 8, 8);
            
            Rijndael aesAlg = Rijndael.Create();
            aesAlg.Padding = PaddingMode.None;
            aesAlg.Mode = CipherMode.ECB;
            
            SCBK = aesAlg.CreateEncryptor(masterKey, new Byte[16]).TransformFinalBlock(intermedBlock, 0, 16);
        }

        /// <summary>
        /// Derives three session keys from the base key using a block of 01, key type, RandB[0],
        /// RandB[1], then zeros; type 1 gives smac1, 2 gives smac2, 130 (0x82) gives senc.
        /// </summary>
        void Derive()
        {
            Rijndael aesAlg = Rijndael.Create();
            aesAlg.Padding = PaddingMode.None;
            aesAlg.Mode = CipherMode.ECB;

            Byte[] constBlock = new Byte[16];
            constBlock[0] = 1;

            constBlock[2] = serverChallengeRandB[0];
            constBlock[3] = serverChallengeRandB[1];

            constBlock[1] = 1;
            smac1 = aesAlg.CreateEncryptor(SCBK, new Byte[16]).TransformFinalBlock(constBlock, 0, 16);

            constBlock[1] = 2;
            smac2 = aesAlg.CreateEncryptor(SCBK, new Byte[16]).TransformFinalBlock(constBlock, 0, 16);

            constBlock[1] = 130;
            senc = aesAlg.CreateEncryptor(SCBK, new Byte[16]).TransformFinalBlock(constBlock, 0, 16);
        }
        
        /// <summary>
        /// Compute the cryptogram of the given data using the "senc" key.
        /// </summary>
        private byte[] ComputeCryptogram(byte[] input)
        {
            Rijndael aesAlg = Rijndael.Create();
            aesAlg.Padding = PaddingMode.None;
            aesAlg.Mode = CipherMode.ECB;
            return aesAlg.CreateEncryptor(senc, new Byte[16]).TransformFinalBlock(input, 0, input.Length);
        }

        /// <summary>
        /// Appends 0x80 then zeros up to the next multiple of 16, always adding at least one byte;
        /// 16 bytes become 32.
        /// </summary>
        private Byte[] Pad(byte[] input, Int32 offset, Int32 length)
        {
            Byte[] Ubuffer = new Byte[iClassUtils.RoundUpN(16, length + 1)];
            Array.Copy(input, offset, Ubuffer, 0, length);
            Ubuffer[length] = 0x80;// The value
            return Ubuffer;
        }

        private Byte[] Pad(byte[] input)
        {
            return Pad(input, 0, input.Length);
        }

        /// <summary>
        /// Apply the CBC-MAC (Cipher Block Chaining-Message Authentication Code) algorithm to the given input.
        /// </summary>
        /// <param name="iv">initialization vector. If length of this input is divisible by 16, then pad it, and restart CBC-MAC with Initialization Vector as input data and using "smac1" as key.</param>
        private byte[] ComputeMAC(byte[] iv, byte[] input)
        {
            return ComputeMAC(iv, input, 0, input.Length);
        }
        /// <summary>
        /// All blocks but the last are chained under smac1 and the last under smac2; output is the
        /// final 16-byte block, used as the MAC.
        /// </summary>
        private byte[] ComputeMAC(byte[] iv, byte[] input, Int32 offset, Int32 length)
        {
            // Empty or unaligned input is padded, but a whole number of blocks is not, so callers
            // must agree on which lengths get padding.
            if ((length == 0) || (length % 16) != 0)
            {
                /* Make sure that the message length is round up to block size, so pad it! */
                input = Pad(input, offset, length);
                offset = 0;
                length = input.Length;
            }

            byte[] midlayer;

            /* The initialization vector might need to be changed, so use a temporary variable to modify it if necessary.
             * Compute CBC with smac1. */
            Rijndael aesAlg = Rijndael.Create();
            aesAlg.Padding = PaddingMode.None;
            aesAlg.Mode = CipherMode.CBC;

            if (length > 16)
            {
                /* Only CBC the blocks preceding the last one - ie, all but last block.
                 * Note that the length is reduced by 1 block. */
                byte[] result = aesAlg.CreateEncryptor(smac1, iv).TransformFinalBlock(input, offset, length - 16);

                midlayer = new byte[16];
                /* The final IV value is stored in the last block of the output. Extract this to be used as new IV
                 * for remaining block. */
                if (result.Length > 0) {
                    Array.Copy(result, result.Length - 16, midlayer, 0, 16);
                }
            }
            else
            {
                midlayer = iv;
            }
            
            /* Complete the CBC-MAC calculation in the final block with smac2 */
            return  aesAlg.CreateEncryptor(smac2, midlayer).TransformFinalBlock(input, offset + length - 16, 16);
        }

        /// <summary>
        /// Client cryptogram is Enc(RandB||RandA) with senc; its MAC with zero IV becomes the first
        /// CMAC that later chains all messages.
        /// </summary>
        public void ComputeClientAuthenticationData()
        {
            byte[] toCompute = new byte[16];
            byte[] iv = new byte[16];

            //Step 4. Check Response and then Build 2)	CLIENT DEVICE Authentication command
            //1)	CLIENT cryptogram =  Encyrpt
            //Clear CBC Byte Array
            Array.Clear(iv, 0, 16);
            //Clear working Byte Array
            Array.Clear(toCompute, 0, 16);
            Array.Copy(serverChallengeRandB, toCompute, serverChallengeRandBLen);
            Array.ConstrainedCopy(clientChallengeRandA, 0, toCompute, 8, 8);
            clientCryptogram = ComputeCryptogram(toCompute);

            Array.Clear(iv, 0, 16);
            cmac = ComputeMAC(iv, clientCryptogram);

            Array.Copy(clientCryptogram, clientAuthenticationData, 16);
            Array.ConstrainedCopy(cmac, 0, clientAuthenticationData, 16, 16);
        }

        public string Unwrap(string input)
        {
            return ConversionUtils.BytesToHexString(Unwrap(ConversionUtils.HexStringToByteArray(input)));
        }

        /// <summary>
        /// Input must be ciphertext blocks followed by a 16-byte MAC chained from the last CMAC;
        /// null for bad length, exception for bad MAC or padding.
        /// </summary>
        public byte[] Unwrap(byte[] input)
        {
            if (((input.Length % 16) != 0) || (input.Length < 16))
            {
                return null;
            }

            byte[] iv = cmac;
            byte[] mac = ComputeMAC(iv, input, 0, input.Length - 16);

            if (!iClassUtils.Compare(mac, 0, input, input.Length - 16, mac.Length))
            {
                throw new System.Exception("Invalid MAC - received = " + ConversionUtils.BytesToHexString(input, input.Length - 16, 16) + " - expected = "
                        + ConversionUtils.BytesToHexString(mac));
            }

            byte[] output;

            if (input.Length > 16)
            {
                Rijndael aesAlg = Rijndael.Create();
                aesAlg.Padding = PaddingMode.None;
                aesAlg.Mode = CipherMode.CBC;

                // The decryption IV is the bitwise inverse of the CMAC, matching the inverted-RMAC
                // rule used by Wrap on the other side.
                iv = cmac;
                byte[] modIv = new byte[iv.Length];
                Array.Copy(iv, modIv, iv.Length);
                for (int i = 0; i < 16; i++)
                {
                    modIv[i] = (byte)~modIv[i];
                }

                byte[] searchForMarker;
                int i2;

                searchForMarker = aesAlg.CreateDecryptor(senc, modIv).TransformFinalBlock(input, 0, input.Length - 16);

                /* Decrypted value in AES DECRYPT operation has now padded data appended at the end. Check if the padding is valid.
                 * If it is valid return only original data, that is without the appended padding. */
                for (i2 = (searchForMarker.Length - 1); searchForMarker[i2] == 0; i2--) { }

                if (searchForMarker[i2] != (Byte)0x80)
                {
                    throw new System.Exception("Invalid padding!");
                }
                output = new byte[i2];
                Array.Copy(searchForMarker, 0, output, 0, i2);
            }
            else
            {
                output = new byte[0];
            }

            // The verified MAC becomes rmac, which keys the next Wrap; messages must therefore
            // alternate wrap and unwrap in order.
            rmac = mac;

            return output;
        }

        public string Wrap(string input)
        {
            return ConversionUtils.BytesToHexString(Wrap(ConversionUtils.HexStringToByteArray(input)));
        }

        /// <summary>
        /// First pad the input so that it is multiple of 16 in length. Then create a "modified initialization vector"
        /// by inverting each bit of the rmac value and then AES ENCRYPT the padded input in CBC mode with it. The cipher text
        /// generated from this operation, followed by its mac, is the Wrap() result.
        /// </summary>
        public byte[] Wrap(byte[] input)
        {
            input = Pad(input);

            Rijndael aesAlg = Rijndael.Create();
            aesAlg.Padding = PaddingMode.None;
            aesAlg.Mode = CipherMode.CBC;

            byte[] iv = rmac;
            byte[] ivInvert = new byte[iv.Length];
            Array.Copy(iv, ivInvert, iv.Length);
            for (int i = 0; i < 16; i++)
            {
                ivInvert[i] = (byte)~ivInvert[i];
            }
            byte[] cipherText;

            cipherText = aesAlg.CreateEncryptor(senc, ivInvert).TransformFinalBlock(input, 0, input.Length);

            // The new CMAC is chained from rmac and kept; the next Unwrap expects the reader's MAC
            // to follow from it.
            cmac = ComputeMAC(rmac, cipherText);

            byte[] cmacShort = cmac;
            byte[] results = new Byte[cipherText.Length + cmacShort.Length];
            Array.Copy(cipherText, results, cipherText.Length);
            Array.Copy(cmacShort, 0, results, cipherText.Length, cmacShort.Length);

            return results;
        }

        #region Encode/Decode

        public byte[] EncodeSecure(string data)
        {
            byte[] intermediateBuffer = ConversionUtils.HexStringToByteArray(data);
            return EncodeSecure(intermediateBuffer);
        }

        /// <summary>
        /// Wraps data and frames it as FF 70 07 6B, length byte, payload, 00.
        /// </summary>
        public byte[] EncodeSecure(byte[] data)
        {
            data = Wrap(data);

            const Byte ctlCode1 = 0xFF;
            const Byte ctlCode2 = 0x70;
            const Byte ctlCode3 = 0x07;
            const Byte ctlCode4 = 0x6B;
            const Byte ctlCode5 = 0x00;
            
            //now set size of request

            Byte[] tempArr = new Byte[] { ctlCode1, ctlCode2, ctlCode3, ctlCode4 };

            // Wrapped data is already block-aligned, so the length byte equals data.Length; it
            // must stay within 255.
            int secureMessageBufferLen = ((data.Length >> 4) * 16);
            if ((data.Length & 0x0F) != 0) { secureMessageBufferLen += 16; }
            
            // fill control block and copy request into output buffer
            System.Collections.Generic.List<byte> outBuffer = new System.Collections.Generic.List<byte>(tempArr) {(byte)secureMessageBufferLen};
            outBuffer.AddRange(data);
            outBuffer.Add(ctlCode5);
    
            return outBuffer.ToArray();
        }

        public byte[] DecodeSecure(byte[] inBuffer)
        {
            // 18 is the 2-byte header plus one 16-byte MAC block, the smallest valid reply.
            if (inBuffer.Length < 18)
            {
                Console.WriteLine("ERROR: decode packet size too small");
                return null;
            }

            byte[] intermediateBuffer = new byte[inBuffer.Length - 2];
            Array.ConstrainedCopy(inBuffer, 2, intermediateBuffer, 0, intermediateBuffer.Length); // Skip the ctlCodes
            return Unwrap(intermediateBuffer);
        }
        #endregion
    }
}
