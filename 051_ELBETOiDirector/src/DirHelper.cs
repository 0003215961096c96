using System;
using System.Linq;

namespace ELBETO.iDirector
{
    /// <summary>
    /// Small helpers shared by the iDirector core and its drivers.
    /// </summary>
    public static class DirHelper
    {
        /// <summary>
        /// Names (volume types, devices, applications, ports) compare without regard to case.
        /// </summary>
        public static bool EqualString(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Byte-wise comparison; two nulls are equal.
        /// </summary>
        public static bool Equals(byte[] a, byte[] b)
        {
            if (a == null || b == null)
                return a == b;
            return a.SequenceEqual(b);
        }

        /// <summary>
        /// Joins two arrays; a null side counts as empty (null and null gives null).
        /// </summary>
        public static T[] MergeArrays<T>(T[] a, T[] b)
        {
            if (a == null)
                return b;
            if (b == null)
                return a;
            T[] ret = new T[a.Length + b.Length];
            a.CopyTo(ret, 0);
            b.CopyTo(ret, a.Length);
            return ret;
        }

        /// <summary>
        /// Pads data with padByte to a multiple of multi bytes; maxLen (when not -1) caps the result.
        /// </summary>
        public static byte[] EnsureArrayLengthMulti(byte[] data, int multi, int maxLen, int padByte)
        {
            int len = (data.Length + multi - 1) / multi * multi;
            if (maxLen >= 0 && len > maxLen)
                len = maxLen;
            byte[] ret = Enumerable.Repeat((byte)padByte, len).ToArray();
            Array.Copy(data, ret, Math.Min(len, data.Length));
            return ret;
        }

        /// <summary>
        /// Bytes as hex pairs separated by a space ("01 A2 FF"), the form the registry keys are read in.
        /// </summary>
        public static string BinaryToHexString(byte[] data)
        {
            return string.Join(" ", data.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// The iDirector.Net folder that holds the driver DLLs, the registry and the format files.
        /// </summary>
        public static string GetiDirectorNetDir()
        {
            return DirReg.GetDirBaseDir().TrimEnd('\\');
        }
    }
}
