/*
 * Turns native debug print calls into log4net debug entries and an optional managed event. This
 * class does not register itself with native code. It exposes PrintDelegate for a caller to pass
 * on. The message text is marshalled as ANSI strings. A numeric value is included only when
 * displayValue is true.
 */
using System;
using System.Runtime.InteropServices;
using System.Reflection;


namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public class LowLevelDebugManager
    {
        public LowLevelDebugPrintOccurredDelegate LowLevelDebugPrintOccurred;
        /// <summary>
        /// Kept in a field so the delegate handed out through PrintDelegate stays alive as long as
        /// this manager does.
        /// </summary>
        protected _LowLevelDebugPrintDelegate m_lowLevelDebugPrint;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public LowLevelDebugManager()
        {
            m_lowLevelDebugPrint = new _LowLevelDebugPrintDelegate(this.ManagedLowLevelDebugPrint);
        }

        public _LowLevelDebugPrintDelegate PrintDelegate { get { return m_lowLevelDebugPrint; } }

        private void ManagedLowLevelDebugPrint(string origin, string fileName, string functionName, uint lineNumber, string message, bool displayValue, byte valueSize, uint value)
        {
            string separator = ResourceStrings.GetResourceString(-1695003580);

            // Two resource format strings are used, one with an extra slot for the formatted
            // value.
            if (!displayValue)
            {
                log.DebugFormat(ResourceStrings.GetResourceString(-1695003613), Environment.NewLine, separator, origin, fileName, functionName, lineNumber, message);
            }
            else
            {
                // The value format is a resource prefix followed by twice valueSize, so a
                // valueSize of 2 appends "4", giving one digit count per half-byte.
                log.DebugFormat(ResourceStrings.GetResourceString(-1695003570), Environment.NewLine, separator, origin, fileName, functionName, lineNumber, message,
                                value.ToString(ResourceStrings.GetResourceString(-1695003454) + (valueSize * 2).ToString()));
            }

            // Logging has already happened, so a print is recorded even with no subscribers.
            if (LowLevelDebugPrintOccurred == null)
            {
                return;
            }

            if (!displayValue)
            {
                // Subscribers receive null as the value text when no value was sent.
                LowLevelDebugPrintOccurred(origin, fileName, functionName, lineNumber, message, null);
            }
            else
            {
                LowLevelDebugPrintOccurred(origin, fileName, functionName, lineNumber, message,
                                           value.ToString(ResourceStrings.GetResourceString(-1695003454) + (valueSize * 2).ToString()));
            }
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void _LowLevelDebugPrintDelegate(
            [MarshalAs(UnmanagedType.LPStr)] string origin,
            [MarshalAs(UnmanagedType.LPStr)] string fileName,
            [MarshalAs(UnmanagedType.LPStr)] string functionName,
            uint lineNumber,
            [MarshalAs(UnmanagedType.LPStr)] string message,
            [MarshalAs(UnmanagedType.U1)] bool displayValue,
            byte valueSize,
            uint value);
    }
}
