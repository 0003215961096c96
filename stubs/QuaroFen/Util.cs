// Stand-in for the encoder SDK's helpers (QuaroFen.Util, QuaroFen.Guard): hex, integer and argument checks.
using System;

namespace QuaroFen
{
    public static class Util
    {
        public static string ByteArrayToHexString(byte[] bytes)
        {
            return bytes == null ? string.Empty : BitConverter.ToString(bytes).Replace("-", string.Empty);
        }

        /// <summary>
        /// Hex of count bytes from offset.
        /// </summary>
        public static string ByteArrayToHexString(byte[] bytes, int offset, int count)
        {
            return bytes == null ? string.Empty : BitConverter.ToString(bytes, offset, count).Replace("-", string.Empty);
        }

        public static bool Is64BitProcess
        {
            get { return Environment.Is64BitProcess; }
        }

        public static byte[] HexStringToByteArray(string hex)
        {
            byte[] bytes = new byte[(hex ?? string.Empty).Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return bytes;
        }

        /// <summary>
        /// The Description attribute of an enum value, else its name.
        /// </summary>
        public static string GetEnumDescription(Enum value)
        {
            System.Reflection.FieldInfo field = value.GetType().GetField(value.ToString());
            object[] attributes = field == null ? new object[0] : field.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);
            return attributes.Length > 0 ? ((System.ComponentModel.DescriptionAttribute)attributes[0]).Description : value.ToString();
        }

        /// <summary>
        /// Big-endian 16-bit value of the first two bytes.
        /// </summary>
        public static ushort GetUInt16(byte[] data)
        {
            return (ushort)((data[0] << 8) | data[1]);
        }
    }

    public static class Guard
    {
        public static void NullArgument(object argument, string message)
        {
            if (argument == null)
                throw new ArgumentNullException(message);
        }

        public static void NullOrEmptyString(string argument, string message)
        {
            if (string.IsNullOrEmpty(argument))
                throw new ArgumentException(message);
        }
    }
}
