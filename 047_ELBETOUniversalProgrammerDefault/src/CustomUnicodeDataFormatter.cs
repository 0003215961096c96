/*
 * Decodes a byte array as UTF-16 little-endian text for display, dropping trailing NUL characters
 * left by zero padding; any other arg gives an empty string.
 */
using System;
using System.Text;
using ELBETO.UniversalProgrammer.Base;

namespace ELBETO.UniversalProgrammer.DefaultCustomDataPlugins
{
    public class CustomUnicodeDataFormatter : ICustomDataFormatter
    {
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
                // Trim the trailing NULLs, otherwise you will experience a lot of funky padding characters.
                return System.Text.Encoding.Unicode.GetString(arg as byte[]).TrimEnd('\0');
            }

            return string.Empty;
        }

        #endregion
    }
}
