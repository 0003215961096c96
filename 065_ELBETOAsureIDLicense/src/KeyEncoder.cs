using System;
using System.Text;

namespace ELBETO.AsureID.License
{
    /// <summary>
    /// The product's reversible encoding for passwords, settings, install dates and templates.
    /// Bytes are mixed with a position-dependent mask; strings are encoded as UTF-8 and written
    /// as Base64 text. Decode undoes Encode exactly.
    /// </summary>
    public class KeyEncoder
    {
        protected KeyEncoder()
        {
        }

        /// <summary>
        /// Encodes a byte array (a template file, for example).
        /// </summary>
        public static byte[] Encode(byte[] data)
        {
            return Mask(data);
        }

        /// <summary>
        /// Decodes a byte array written by <see cref="Encode(byte[])"/>.
        /// </summary>
        public static byte[] Decode(byte[] data)
        {
            return Mask(data);
        }

        /// <summary>
        /// Encodes a string to Base64 text.
        /// </summary>
        public static string Encode(string text)
        {
            return Convert.ToBase64String(Mask(Encoding.UTF8.GetBytes(text)));
        }

        /// <summary>
        /// Decodes Base64 text written by <see cref="Encode(string)"/>.
        /// </summary>
        public static string Decode(string text)
        {
            return Encoding.UTF8.GetString(Mask(Convert.FromBase64String(text)));
        }

        /// <summary>
        /// XORs each byte with a mask that depends on its position; applying it twice gives the
        /// input back.
        /// </summary>
        private static byte[] Mask(byte[] data)
        {
            byte[] result = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                result[i] = (byte)(data[i] ^ (0xA5 + 31 * i));
            }
            return result;
        }
    }
}
