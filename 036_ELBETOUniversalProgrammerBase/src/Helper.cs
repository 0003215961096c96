using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace ELBETO.UniversalProgrammer.Base
{
    /// <summary>
    /// Byte, hex and bit conversions shared by the encoder code.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Upper-case hex, two digits per byte; null gives an empty string.
        /// </summary>
        public static string ByteArrayToHexString(this byte[] bytes)
        {
            if (bytes == null)
                return string.Empty;
            StringBuilder sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
                sb.Append(b.ToString("X2"));
            return sb.ToString();
        }

        /// <summary>
        /// As ByteArrayToHexString, without the trailing zero bytes.
        /// </summary>
        public static string ByteArrayToHexStringLSB(byte[] bytes)
        {
            int length = bytes == null ? 0 : bytes.Length;
            while (length > 0 && bytes[length - 1] == 0)
                length--;
            byte[] trimmed = new byte[length];
            if (length > 0)
                Array.Copy(bytes, trimmed, length);
            return ByteArrayToHexString(trimmed);
        }

        /// <summary>
        /// Spaces are ignored; an odd digit count is padded with a trailing "0".
        /// </summary>
        public static byte[] HexStringToByteArray(string hex)
        {
            if (string.IsNullOrEmpty(hex))
                return new byte[0];
            hex = hex.Replace(" ", string.Empty);
            if (hex.Length % 2 == 1)
                hex += "0";
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }

        /// <summary>
        /// The bytes of a hex string.
        /// </summary>
        public static byte[] GetBytes(this string hex)
        {
            return HexStringToByteArray(hex);
        }

        public static byte[] GetBytes(this StringBuilder hex)
        {
            return HexStringToByteArray(hex.ToString());
        }

        public static byte[] GenerateRandomBytes(int count)
        {
            byte[] bytes = new byte[count];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(bytes);
            return bytes;
        }

        public static bool CompareBytes(byte[] a, byte[] b)
        {
            if (a == null || b == null)
                return a == b;
            if (a.Length != b.Length)
                return false;
            for (int i = 0; i < a.Length; i++)
                if (a[i] != b[i])
                    return false;
            return true;
        }

        /// <summary>
        /// Packs bits most significant first; the last byte is padded with zero bits.
        /// </summary>
        public static byte[] BoolArrayToByteArray(bool[] bits)
        {
            byte[] bytes = new byte[(bits.Length + 7) / 8];
            for (int i = 0; i < bits.Length; i++)
                if (bits[i])
                    bytes[i / 8] |= (byte)(0x80 >> (i % 8));
            return bytes;
        }

        public static bool[] HexStringToBoolArray(this string hex)
        {
            byte[] bytes = HexStringToByteArray(hex);
            List<bool> bits = new List<bool>(bytes.Length * 8);
            foreach (byte b in bytes)
                for (int i = 7; i >= 0; i--)
                    bits.Add((b & (1 << i)) != 0);
            return bits.ToArray();
        }
    }
}
