/*
 * Callback signature carrying a debug message with its origin, source location and value.
 */
using System;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public delegate void LowLevelDebugPrintOccurredDelegate(String origin, String fileName, String functionName, uint lineNumber, String message, String value);
}
