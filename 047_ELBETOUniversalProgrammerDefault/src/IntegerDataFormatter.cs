using System;
using System.Collections.Generic;
using System.Linq;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DefaultCustomDataPlugins
{
    /// <summary>
    /// Reads the stored bytes as a signed decimal, most significant byte first. This is the inverse
    /// of IntegerCustomDataPlugin.GetBytesFromDisplayValue.
    /// </summary>
    public class IntegerDataFormatter : ICustomDataFormatter
    {
        private uint _numBytes = 0;
        private uint _blockSize = 0;

        /// <summary>
        /// Sets formatter settings for formatting raw data the same way it was programmed.
        /// </summary>
        /// <param name="numBytes">Number of bytes of raw data.</param>
        /// <param name="blockSize">Number of bytes to consider as a single bitfield of data.</param>
        public IntegerDataFormatter(uint numBytes, uint blockSize)
        {
            _numBytes = numBytes;
            _blockSize = blockSize;
        }

        #region IFormatProvider Members

        public object GetFormat(Type type)
        {
            return this;
        }

        #endregion

        #region ICustomFormatter Members

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg != null && arg is byte[])
            {
                try
                {
                    List<byte> bytes = new List<byte>(arg as byte[]);

                    // Trim the bytes if we got more than 8.
                    if (bytes.Count > 8)
                    {
                        // Only the first eight bytes count. Anything after them is ignored.
                        bytes.RemoveRange(8, bytes.Count - 8);
                    }

                    // Undoes the most-significant-first storage so BitConverter reads the value on
                    // a little-endian machine.
                    bytes.Reverse();
                    // Fewer than eight bytes makes ToInt64 throw. The exception is logged and an
                    // empty string is shown.
                    return BitConverter.ToInt64(bytes.ToArray(), 0).ToString();
                }
                catch (Exception ex)
                {
                    Logging.Instance.LogException(this, System.Diagnostics.TraceEventType.Error, ex);
                }
            }

            return string.Empty;
        }

        #endregion

    }
}
