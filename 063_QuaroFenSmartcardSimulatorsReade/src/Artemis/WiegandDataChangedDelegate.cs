/*
 * Callback signature reporting one bit value on an indexed line.
 */
using System;

namespace QuaroFen.Smartcard.Simulators.Readers.Artemis
{
    public delegate void WiegandDataChangedDelegate(byte lineIndex, Byte bitValue);
}
