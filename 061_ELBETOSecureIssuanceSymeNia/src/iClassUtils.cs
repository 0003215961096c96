using System;
using System.Diagnostics;

namespace ELBETO.SecureIssuance.SymeNia
{
    /// <summary>
    /// Byte helpers of the secure channel and the MIB replies.
    /// </summary>
    public static class iClassUtils
    {
        /// <summary>
        /// True when the first length bytes of both arrays are equal; false when either is shorter.
        /// </summary>
        public static bool Compare(byte[] a, byte[] b, int length)
        {
            return Compare(a, 0, b, 0, length);
        }

        public static bool Compare(byte[] a, int offsetA, byte[] b, int offsetB, int length)
        {
            if (a == null || b == null || a.Length < offsetA + length || b.Length < offsetB + length)
                return false;
            for (int i = 0; i < length; i++)
            {
                if (a[offsetA + i] != b[offsetB + i])
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Rounds value up to the next multiple of n, e.g. RoundUpN(16, 17) gives 32.
        /// </summary>
        public static int RoundUpN(int n, int value)
        {
            return (value + n - 1) / n * n;
        }

        /// <summary>
        /// Writes the buffer as hex after the prefix to the debug output.
        /// </summary>
        public static void DebugPrintBuffer(byte[] buffer, string prefix)
        {
            Debug.WriteLine(prefix + (buffer == null ? "(null)" : BitConverter.ToString(buffer)));
        }
    }
}
