/*
 * Static conversions between byte arrays, hex text and bit arrays, plus a DES or triple DES block
 * decryption used by FormatUtils.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ELBETO.PACSFormat
{
    public class PACSHelper
    {
        public static string ByteArrayToHexString(byte[] ba)
        {
            if (ba != null)
            {
                StringBuilder hex = new StringBuilder(ba.Length * 2);
                foreach (byte b in ba)
                    hex.AppendFormat("{0:X2}", b);
                return hex.ToString();
            }
            else
                return string.Empty;
        }

        public static byte[] HexStringToByteArray(string HexString)
        {
            // An odd-length string gets a leading '0', so "ABC" becomes bytes 0A BC; a non-hex
            // character makes Convert.ToByte throw FormatException.
            if (HexString.Length % 2 != 0)
            {
                HexString = HexString.Insert(0, "0"); 
            }
            byte[] ba = new byte[HexString.Length / 2];
            for (int i = 0; i < ba.Length; i++)
            {
                string bt = HexString.Substring(i * 2, 2);
                ba[i] = Convert.ToByte(bt, 16);
            }
            return ba;
        }

        public static byte[] BoolArrayToByteArray(bool[] boolArray)
        {
            // Works from the last bit backwards so the result is right-aligned and unused high
            // bits of the first byte are zero; e.g. the 10 bits 1,0,0,0,0,0,0,0,0,1 give bytes 02
            // 01.
            List<bool> bits = new List<bool>(Enumerable.Reverse(boolArray));
            List<byte> vals = new List<byte>(bits.Count / 8 + 1);
            for (int i = 0; i < bits.Count; i += 8)
            {
                byte b = 0;
                for (int j = 0; j < 8; j++)
                {
                    if ((i + j) >= bits.Count)
                    {
                        b |= (byte)((0) << j);
                    }
                    else
                    {
                        b |= (byte)((bits[i + j] == true ? 1 : 0) << j);
                    }
                }
                vals.Insert(0, b);
            }
            return vals.ToArray();
        }

        public static string BoolArrayToString(List<bool> formatBits)
        {
            StringBuilder sb = new StringBuilder(formatBits.Count);
            foreach (bool bit in formatBits)
            {
                sb.Append(bit ? "1" : "0");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Single DES uses only the first eight key bytes. The loop calls TransformBlock until the
        /// output counts it returns add up to len, writing into a buffer of exactly len bytes.
        /// </summary>
        public static byte[] DesDecrypt(byte[] key, byte[] bytIn, int len, bool bTripleDes)
        {
            SymmetricAlgorithm alg;
            byte[] rgbKey;
            byte[] rgbIV;

            if (bTripleDes)
            {
                alg = new TripleDESCryptoServiceProvider();
                rgbKey = key;
                rgbIV = new byte[8];
            }
            else // single DES
            {
                alg = new DESCryptoServiceProvider();
                rgbIV = new byte[8];

                rgbKey = new byte[] { key[0], key[1], key[2], key[3], key[4], key[5], key[6], key[7] };
            }

            ICryptoTransform decryptor = alg.CreateDecryptor(rgbKey, rgbIV);
            byte[] bytDecrypted = new byte[len];
            int decryptedBytes = 0;
            while (decryptedBytes < len)
            {
                decryptedBytes += decryptor.TransformBlock(bytIn, decryptedBytes, len - decryptedBytes, bytDecrypted,
                 decryptedBytes);
            }

            alg.Clear();
            return bytDecrypted;
        }
    }
}
