/*
 * Converts field values between raw card bytes and .NET types through one static routine,
 * ConvertType. The ChangeType method of the interface and UInt32ToBytes both forward to that
 * routine.
 */
using System;
using System.Text;

namespace ELBETO.iDirector
{
    public interface IDirDataConverter
    {
        object ChangeType(object value, Type type);
    }

    /// <summary>
    /// Converts field values between card bytes and .NET types: integers are big-endian, text is
    /// ASCII, anything else goes through <see cref="Convert.ChangeType(object, Type)"/>.
    /// </summary>
    public class DirDataConverter : IDirDataConverter
    {
        public object ChangeType(object value, Type type)
        {
            return ConvertType(value, type);
        }

        public static object ConvertType(object value, Type type)
        {
            // Null, and any value already of the target type, are returned unchanged.
            if (value == null || type.IsInstanceOfType(value))
                return value;
            if (type == typeof(byte[]))
            {
                if (value is string)
                    return Encoding.ASCII.GetBytes((string)value);
                // The byte count is the marshalled size of the value's own type, most significant
                // byte first. For example, a uint 0x01020304 gives bytes 1, 2, 3, 4.
                ulong v = Convert.ToUInt64(value);
                int size = System.Runtime.InteropServices.Marshal.SizeOf(value.GetType());
                byte[] ret = new byte[size];
                for (int i = size - 1; i >= 0; i--, v >>= 8)
                    ret[i] = (byte)v;
                return ret;
            }
            if (value is byte[])
            {
                byte[] data = (byte[])value;
                if (type == typeof(string))
                    return Encoding.ASCII.GetString(data).TrimEnd('\0');
                ulong v = 0;
                // Folds the bytes big-endian, so 01 00 gives 256. With more than eight bytes, only
                // the last eight remain.
                foreach (byte b in data)
                    v = (v << 8) | b;
                return Convert.ChangeType(v, type);
            }
            return Convert.ChangeType(value, type);
        }

        /// <summary>
        /// For example, 1 gives 0, 0, 0, 1.
        /// </summary>
        public static byte[] UInt32ToBytes(uint value)
        {
            return (byte[])ConvertType(value, typeof(byte[]));
        }
    }
}
