/*
 * Callback signature reporting an error code with its file, line and function.
 */
using System;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public delegate void LowLevelExceptionOccurredDelegate(String errorCode, String fileName, uint lineNumber, String functionName);
}
