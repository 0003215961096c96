using System.Runtime.InteropServices;

namespace ELBETO.SecureIssuance.SymeNia
{
    /// <summary>
    /// The protocol control information sent with SCardTransmit (SCARD_IO_REQUEST): the protocol
    /// and the length of this header.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class IORequest
    {
        public uint Protocol;
        public uint PciLength;

        public IORequest(ProtocolType protocol)
        {
            Protocol = (uint)protocol;
            PciLength = (uint)Marshal.SizeOf(typeof(IORequest));
        }
    }
}
