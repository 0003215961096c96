/*
 * Holds one snapshot of printer station counters and states in a sequential layout packed on
 * 2-byte boundaries, so it can be marshaled to or from unmanaged memory. Equality is by value:
 * both operators forward to Equals, which compares each named field.
 */
using System.Runtime.InteropServices;
using System;

namespace ELBETO.Laser.Synchronizer
{
    [StructLayout(LayoutKind.Sequential, Pack = 2), Serializable]
    public struct GarderioPrinterStatus
    {
        public UInt32 EncoderCount;
        public UInt32 PrinterCount;
        public UInt32 LamCount;
        public EngraverScState EngraverState;
        public StationStatus EncoderStatus;
        public StationStatus PrinterStatus;
        public StationStatus LamStatus;
        public BarcodeReaderState BarcodeReaderStatus;
        public EngrvLaserWriterScState LaserWriterScState;
        public CoverPosition CoverStatus;
        /// <summary>
        /// A fixed 9-byte array for marshaling. Equals does not compare it, so two statuses that
        /// differ only here compare equal.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)] public byte[] Reserved;

        #region Equals

        public static bool operator ==(GarderioPrinterStatus a, GarderioPrinterStatus b)
        {
            return a.Equals(b);
        }
        public static bool operator !=(GarderioPrinterStatus a, GarderioPrinterStatus b)
        {
            return !a.Equals(b);
        }
        public override bool Equals(object obj)
        {
            // Anything that is not this struct, including null, is unequal.
            if (!(obj is GarderioPrinterStatus)) return false;
            GarderioPrinterStatus i = (GarderioPrinterStatus) obj;
            return
                (EncoderCount == i.EncoderCount) &&
                (EncoderStatus == i.EncoderStatus) &&
                (EngraverState == i.EngraverState) &&
                (LamCount == i.LamCount) &&
                (LamStatus == i.LamStatus) &&
                (LaserWriterScState == i.LaserWriterScState) &&
                (PrinterCount == i.PrinterCount) &&
                (PrinterStatus == i.PrinterStatus) &&
                (BarcodeReaderStatus == i.BarcodeReaderStatus) &&
                (CoverStatus == i.CoverStatus);
        }

        #endregion
    }
}
