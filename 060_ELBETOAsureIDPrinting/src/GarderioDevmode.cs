using System;
using System.Runtime.InteropServices;

namespace ELBETO.AsureID.Printing
{
    /// <summary>
    /// The private part of a Garderio driver's DEVMODE: read from and written back to the
    /// driver-extra bytes that follow the public DEVMODE.
    /// </summary>
    public class GarderioDevmode
    {
        /// <summary>
        /// Offset of dmSize in a DEVMODEW (after the 32-character device name and two versions).
        /// </summary>
        private const int DM_SIZE_OFFSET = 68;

        public PRIVATEDEVMODE PrivateDevMode;

        /// <summary>
        /// Reads the private part of the DEVMODE at pDevmode.
        /// </summary>
        /// <exception cref="NonGarderioDevmodeDetectedException">The driver-extra part is smaller than the Garderio private DEVMODE.</exception>
        public void ReadGarderioPrivateDevmode(IntPtr pDevmode)
        {
            this.PrivateDevMode = (PRIVATEDEVMODE)Marshal.PtrToStructure(PrivatePart(pDevmode), typeof(PRIVATEDEVMODE));
        }

        /// <summary>
        /// Writes PrivateDevMode back into the DEVMODE at pDevmode.
        /// </summary>
        public void WriteGarderioPrivateDevmode(IntPtr pDevmode)
        {
            Marshal.StructureToPtr(this.PrivateDevMode, PrivatePart(pDevmode), false);
        }

        private static IntPtr PrivatePart(IntPtr pDevmode)
        {
            ushort dmSize = (ushort)Marshal.ReadInt16(pDevmode, DM_SIZE_OFFSET);
            ushort dmDriverExtra = (ushort)Marshal.ReadInt16(pDevmode, DM_SIZE_OFFSET + 2);
            if (dmDriverExtra < Marshal.SizeOf(typeof(PRIVATEDEVMODE)))
            {
                throw new NonGarderioDevmodeDetectedException(string.Format("Driver extra data of {0} bytes holds no Garderio private DEVMODE.", dmDriverExtra));
            }
            return new IntPtr(pDevmode.ToInt64() + dmSize);
        }
    }
}
