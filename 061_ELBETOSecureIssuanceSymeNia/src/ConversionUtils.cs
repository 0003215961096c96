using System;
using System.Text;

namespace ELBETO.SecureIssuance.SymeNia
{
    /// <summary>
    /// Hex text to bytes and back, for the APDUs and MIB commands written as hex strings.
    /// </summary>
    public static class ConversionUtils
    {
        /// <summary>
        /// Converts hex text such as "FF6800" (either case) to bytes; throws on an odd length or a
        /// character that is not a hex digit.
        /// </summary>
        public static byte[] HexStringToByteArray(string hexString)
        {
            if (hexString.Length % 2 != 0)
                throw new FormatException("Hex string has an odd number of characters: " + hexString);
            byte[] bytes = new byte[hexString.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
            return bytes;
        }

        public static string BytesToHexString(byte[] bytes)
        {
            return BytesToHexString(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Upper-case hex of count bytes from offset, without separators.
        /// </summary>
        public static string BytesToHexString(byte[] bytes, int offset, int count)
        {
            StringBuilder sb = new StringBuilder(count * 2);
            for (int i = offset; i < offset + count; i++)
                sb.Append(bytes[i].ToString("X2"));
            return sb.ToString();
        }

        public static string ByteToHexString(byte value)
        {
            return value.ToString("X2");
        }
    }
}
