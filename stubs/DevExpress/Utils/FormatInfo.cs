// Stand-in for DevExpress (not the real library): value formatting used by editors and columns.
using System;

namespace DevExpress.Utils
{
    /// <summary>How a value is turned into shown text: a format type and a format string.</summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; } = string.Empty;
        public IFormatProvider Format { get; set; }

        public bool IsEmpty => FormatType == FormatType.None && string.IsNullOrEmpty(FormatString);

        /// <summary>
        /// The value formatted with the format string ("{0:N2}" or "N2" forms) and the format provider (a custom
        /// formatter formats it also without a format string), or its plain text.
        /// </summary>
        public string GetDisplayText(object value)
        {
            if (value == null || value is DBNull)
            {
                return string.Empty;
            }
            if (FormatType != FormatType.None && (!string.IsNullOrEmpty(FormatString) || Format != null))
            {
                try
                {
                    string format = string.IsNullOrEmpty(FormatString) ? "{0}" : FormatString.Contains("{") ? FormatString : "{0:" + FormatString + "}";
                    return string.Format(Format, format, value);
                }
                catch (FormatException)
                {
                }
            }
            return Convert.ToString(value);
        }

        public void Assign(FormatInfo source)
        {
            FormatType = source.FormatType;
            FormatString = source.FormatString;
            Format = source.Format;
        }

        public void Reset()
        {
            FormatType = FormatType.None;
            FormatString = string.Empty;
            Format = null;
        }
    }
}
