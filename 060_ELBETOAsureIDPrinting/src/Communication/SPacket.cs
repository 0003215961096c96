using System;

namespace ELBETO.AsureID.Common.Communication
{
    /// <summary>
    /// One S-packet of the printer's transmission protocol: the sentinel that starts it, the
    /// channel it travels on and its payload (message header first).
    /// </summary>
    public class SPacket
    {
        public ushort Sentinel;
        public ushort Channel;
        public byte[] PayloadData;
    }
}
