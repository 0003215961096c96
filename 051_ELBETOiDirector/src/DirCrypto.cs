/*
 * Encrypts or decrypts a byte range in one call with DES, Triple DES or AES. DoCrypto picks the
 * provider, key and IV for the mode, writes the input through a CryptoStream into a MemoryStream
 * and returns the collected bytes.
 */
using System.IO;
using System.Security.Cryptography;

namespace ELBETO.iDirector
{
    internal enum DirCryptography
    {
        DES,
        DES3,
        AES
    }
    internal class DirCrypto
    {
        /// <summary>
        /// Only the first len bytes of bytIn are processed, and key must have a length the chosen
        /// algorithm accepts.
        /// </summary>
        public static byte[] DoCrypto(byte[] key, byte[] bytIn, int len, DirCryptography cryptMode, bool bEncrypt)
        {
            MemoryStream mstream = new MemoryStream();

            SymmetricAlgorithm algorithm;
            byte[] bytKeyTmp, bytIV;

            if (cryptMode == DirCryptography.DES3)
            {
                algorithm = new TripleDESCryptoServiceProvider();
                bytKeyTmp = key;
                bytIV = new byte[8];
            }
            else if (cryptMode == DirCryptography.DES)
            {
                algorithm = new DESCryptoServiceProvider();
                bytIV = new byte[8];
                // DES takes an 8-byte key, so only the first eight key bytes are used, and a
                // shorter key throws IndexOutOfRangeException.
                bytKeyTmp = new byte[] { key[0], key[1], key[2], key[3], key[4], key[5], key[6], key[7] };
            }
            else
            {
                algorithm = new AesCryptoServiceProvider();
                // AES has a 128-bit block, so this IV is 16 bytes.
                bytIV = new byte[algorithm.BlockSize / 8];
                bytKeyTmp = key;
            }
            
            ICryptoTransform transform;
            if (bEncrypt)
            {
                transform = algorithm.CreateEncryptor(bytKeyTmp, bytIV);
            }
            else
            {
                transform = algorithm.CreateDecryptor(bytKeyTmp, bytIV);
            }

            CryptoStream cstream = new CryptoStream(mstream, transform, CryptoStreamMode.Write);
            cstream.Write(bytIn, 0, len);
            // FlushFinalBlock adds padding when encrypting and strips it when decrypting, and it
            // pushes the last block into mstream.
            cstream.FlushFinalBlock();

            byte[] bytOut = mstream.ToArray();

            mstream.Close();
            algorithm.Clear();

            return bytOut;
        }
    }
}
