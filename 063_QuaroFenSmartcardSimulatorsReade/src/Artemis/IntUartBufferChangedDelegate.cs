using System;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    /// <summary>
    /// Event signature that signal modifications to the intUART Buffer
    /// </summary>
    /// <param name="buffer">the byte buffer being written to the card reader</param>
    public delegate void IntUartReadBufferChangedDelegate(Byte[] buffer);
    
    /// <summary>
    /// Signals a change to the write side of the intUART buffer.
    /// </summary>
    public delegate void IntUartWriteBufferChangedDelegate(Byte[] buffer);
}
