/*
 * Models an ISO 7816 command APDU as four header bytes plus an optional Lc, data and Le, and
 * converts between that form and raw bytes through the APDU property. Reading APDU writes the
 * fields in the order header, Lc, data, Le. Assigning it parses a raw array back by its length.
 * Whether Lc and Le are null decides which of the four short layouts is used, so callers set
 * fields and then read APDU to get the bytes to send.
 */
namespace ELBETO.iDirector.Driver.OkMiFareReader
{
    using System;

    public class CommandAPDU
    {
        public bool LcExist
        {
            get { return Lc.HasValue; }
        }

        public bool LeExist
        {
            get { return Le.HasValue; }
        }

        /// <summary>
        /// Lc and Le start at zero rather than null, so a default instance serializes to six bytes:
        /// four zero header bytes, a zero Lc and a zero Le.
        /// </summary>
        public CommandAPDU()
        {
            CLA = 0;
            INS = 0;
            P1 = 0;
            P2 = 0;
            Lc = 0;
            DataIn = null;
            Le = 0;
        }

        public CommandAPDU(byte cla, byte ins, byte p1, byte p2, byte? lc, byte[] data, byte? le)
        {
            CLA = cla;
            INS = ins;
            P1 = p1;
            P2 = p2;
            Lc = lc;
            DataIn = data;
            Le = le;
        }

        public byte[] APDU
        {
            get
            {
                // Example: Lc 3 and Le 8 give 6 + 3 = 9 bytes. Lc 3 alone gives 8 bytes, Le alone
                // gives 5, and neither gives the bare 4-byte header.
                var size = Lc.HasValue
                               ? Le.HasValue
                                     ? 6 + Lc.Value
                                     : 5 + Lc.Value
                               : Le.HasValue
                                     ? 5
                                     : 4;
                var apdu = new byte[size];
                apdu[0] = CLA;
                apdu[1] = INS;
                apdu[2] = P1;
                apdu[3] = P2;
                if (Lc.HasValue || Le.HasValue)
                {
                    // Byte 4 holds Lc when present, otherwise Le. This covers the layout where
                    // only an expected length follows the header.
                    apdu[4] = Lc.HasValue ? (byte) Lc : (byte) Le;
                    if (Lc.HasValue && Lc > 0)
                    {
                        // DataIn must hold at least Lc bytes or the copy throws. With Lc 0 nothing
                        // is copied, so DataIn may be null.
                        Array.Copy(DataIn, 0, apdu, 5, Lc.Value);
                    }
                    if (Le.HasValue && Lc.HasValue)
                    {
                        // Le goes right after the data, e.g. at index 8 when Lc is 3.
                        apdu[5 + Lc.Value] = Le.Value;
                    }
                }
                return apdu;
            }
            set
            {
                if (value.Length < 4)
                {
                    throw new ArgumentException();
                }
                CLA = value[0];
                INS = value[1];
                P1 = value[2];
                P2 = value[3];
                // Layouts are told apart only by total length and byte 4, which mirrors the sizes
                // the getter produces.
                if (value.Length == 4)
                {
                    Lc = null;
                    DataIn = null;
                    Le = null;
                }
                else if (value.Length == 5)
                {
                    // A single trailing zero is read as an empty Lc, and any other value as Le.
                    if (value[4] == 0)
                    {
                        Lc = 0;
                        DataIn = null;
                        Le = null;
                    }
                    else
                    {
                        Lc = null;
                        DataIn = null;
                        Le = value[4];
                    }
                }
                else if (value.Length == 5 + value[4])
                {
                    Lc = value[4];
                    Le = null;
                    DataIn = new byte[Lc.Value];
                    Array.Copy(value, 5, DataIn, 0, Lc.Value);
                }
                else if (value.Length == 6 + value[4])
                {
                    Lc = value[4];
                    Le = value[5 + Lc.Value];
                    DataIn = new byte[Lc.Value];
                    Array.Copy(value, 5, DataIn, 0, Lc.Value);
                }
                else
                {
                    throw new ArgumentException();
                }
            }
        }

        public byte CLA { get; set; }

        public byte INS { get; set; }

        public byte P1 { get; set; }

        public byte P2 { get; set; }

        public byte? Lc { get; set; }

        public byte[] DataIn { get; set; }

        public byte? Le { get; set; }
    }
}
