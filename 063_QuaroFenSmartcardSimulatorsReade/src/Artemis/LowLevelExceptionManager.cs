/*
 * Abstract base that turns native exception reports into managed text, raises
 * LowLevelExceptionOccurred and logs a debug entry. The native side passes file and function names
 * as UTF-8 byte pointers with explicit lengths, plus a line number and a one-byte type code. The
 * delegate is protected and never registered here, so a derived class must hand
 * m_lowLevelException to native code.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;

using QuaroFen.Asn1.Messaging.Artemis;
using QuaroFen.Asn1.Messaging.Artemis.Support;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public abstract class LowLevelExceptionManager
    {
        public LowLevelExceptionOccurredDelegate LowLevelExceptionOccurred;
        protected _LowLevelExceptionDelegate m_lowLevelException;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public unsafe LowLevelExceptionManager()
        {
            m_lowLevelException = new _LowLevelExceptionDelegate(this.ManagedLowLevelException);
        }

        private unsafe void ManagedLowLevelException(byte* fileName, ushort fileNameLength, byte* functionName, ushort functionNameLength, uint lowLevelLineNumber, byte lowLevelExceptionType)
        {
            // Exactly fileNameLength bytes are copied, so the name need not be null-terminated; a
            // length of 0 gives an empty string.
            byte[] fileNameArray = new byte[fileNameLength];

            for (int index = 0; index < fileNameArray.Length; index++)
            {
                fileNameArray[index] = fileName[index];
            }

            string fileNameStr = System.Text.Encoding.UTF8.GetString(fileNameArray);

            byte[] functionNameArray = new byte[functionNameLength];

            for (int index = 0; index < functionNameArray.Length; index++)
            {
                functionNameArray[index] = functionName[index];
            }

            string functionNameStr = System.Text.Encoding.UTF8.GetString(functionNameArray);

            string lowLevelExceptionTypeStr;

            try
            {
                // Maps the code through ErrorCode.EnumType; a code with no matching member throws
                // ArgumentException.
                lowLevelExceptionTypeStr = MessageBuilder.GetEnumFromTag<ErrorCode.EnumType>((byte)lowLevelExceptionType).ToString();
            }
            catch (System.ArgumentException)
            {
                // For example, an unmatched code 0x1F becomes "Unknown Exception Code; 1F".
                lowLevelExceptionTypeStr = "Unknown Exception Code; " + lowLevelExceptionType.ToString("X2");
            }

            // Subscribers are notified before the entry is logged; the arguments go type, file,
            // line, function.
            if (LowLevelExceptionOccurred != null)
            {
                LowLevelExceptionOccurred(lowLevelExceptionTypeStr, fileNameStr, lowLevelLineNumber, functionNameStr);
            }

            log.DebugFormat(Environment.NewLine + "== LOW LEVEL EXCEPTION ==" + Environment.NewLine + "Type = {0}" + Environment.NewLine + "File = {1}" +
                            Environment.NewLine + "Line = {2}" + Environment.NewLine + "Function = {3}", lowLevelExceptionTypeStr, fileNameStr, lowLevelLineNumber, functionNameStr);
        }

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public unsafe delegate void _LowLevelExceptionDelegate(byte* filename, ushort filenameLength, byte* functionName, ushort functionNameLength, uint lineNumber, byte exceptionType);
    }
}
