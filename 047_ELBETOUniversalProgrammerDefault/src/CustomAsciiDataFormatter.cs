/*
 * Formats a byte array as display text by cutting it at the first zero byte and mapping each
 * remaining byte to the char with the same code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DefaultCustomDataPlugins
{
    public class CustomAsciiDataFormatter : ICustomDataFormatter
    {
        #region IFormatProvider Members

        /// <summary>
        /// Returns itself for any requested type, so the formatter acts as its own format provider.
        /// </summary>
        public object GetFormat(Type type)
        {
            return this;
        }

        #endregion

        #region ICustomFormatter Members

        /// <summary>
        /// A null or non-byte[] arg gives an empty string. Example: {0x41, 0x42, 0x00, 0x43} stops
        /// at index 2 and yields "AB"; bytes 0x80 to 0xFF become U+0080 to U+00FF.
        /// </summary>
        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            if (arg != null && arg is byte[])
            {
                List<byte> bytes = (arg as byte[]).ToList();

                // Starting at the first 0x00 byte, which will be the terminating NULL in the string. Anything past that will be null padding.
                int index = bytes.IndexOf((byte)0);
                if (index >= 0)
                {
                    bytes.RemoveRange(index, bytes.Count - index);
                }

                StringBuilder sb = new StringBuilder();
                foreach( byte b in bytes)
                {
                    sb.Append(Convert.ToChar(b));
                }

                return sb.ToString();
            }

            return string.Empty;
        }

        #endregion
    }
}
