/*
 * Decodes the three access-condition bytes of a sector trailer (offsets 6, 7 and 8) into four
 * AccessBits, one per block group, and encodes them again. SetBytes takes C1 from the high nibble
 * of byte 7, C2 from the low nibble of byte 8 and C3 from its high nibble. It then rebuilds all
 * three bytes through Byte6 to Byte8 and compares them with the input, so a trailer whose inverted
 * copies disagree is rejected.
 */
using System;
namespace MiFareReaderDriver
{
    public class AccessBytes
    {
        public AccessBits[] ACBs;

        /// <summary>
        /// Throws ArgumentException when the bytes fail the inverted-copy check in SetBytes.
        /// </summary>
        public AccessBytes(byte byte6, byte byte7, byte byte8)
        {
            if (!SetBytes(byte6, byte7, byte8))
            {
                throw new ArgumentException();
            }
        }
        /// <summary>
        /// ACBs is replaced before the check, so it holds the decoded bits even when false is
        /// returned. Example: FF 07 80 decodes to all zeros except ACBs[3].C3, and encoding gives
        /// FF 07 80 again, so the result is true.
        /// </summary>
        public bool SetBytes(byte byte6, byte byte7, byte byte8)
        {
            ACBs = new AccessBits[4] { new AccessBits(), new AccessBits(), new AccessBits(), new AccessBits() };

            ACBs[0].C1 = ((byte7 & 0x10) != 0);
            ACBs[1].C1 = ((byte7 & 0x20) != 0);
            ACBs[2].C1 = ((byte7 & 0x40) != 0);
            ACBs[3].C1 = ((byte7 & 0x80) != 0);

            ACBs[0].C2 = ((byte8 & 0x01) != 0);
            ACBs[1].C2 = ((byte8 & 0x02) != 0);
            ACBs[2].C2 = ((byte8 & 0x04) != 0);
            ACBs[3].C2 = ((byte8 & 0x08) != 0);

            ACBs[0].C3 = ((byte8 & 0x10) != 0);
            ACBs[1].C3 = ((byte8 & 0x20) != 0);
            ACBs[2].C3 = ((byte8 & 0x40) != 0);
            ACBs[3].C3 = ((byte8 & 0x80) != 0);
            return byte6 == Byte6 && byte7 == Byte7 && byte8 == Byte8;
        }

        /// <summary>
        /// Byte 6 holds only complemented bits: inverted C2 in the high nibble and inverted C1 in
        /// the low nibble, with group 3 in the top bit of each.
        /// </summary>
        public byte Byte6
        {
            get
            {
                return (byte)(
                    ACBs[3].C2Invert << 7 |
                    ACBs[2].C2Invert << 6 |
                    ACBs[1].C2Invert << 5 |
                    ACBs[0].C2Invert << 4 |
                    ACBs[3].C1Invert << 3 |
                    ACBs[2].C1Invert << 2 |
                    ACBs[1].C1Invert << 1 |
                    ACBs[0].C1Invert
                    );
            }
        }

        /// <summary>
        /// Byte 7 mixes plain C1 in the high nibble with inverted C3 in the low nibble.
        /// </summary>
        public byte Byte7
        {
            get
            {
                return (byte)(
                    ACBs[3].C1Normal << 7 |
                    ACBs[2].C1Normal << 6 |
                    ACBs[1].C1Normal << 5 |
                    ACBs[0].C1Normal << 4 |
                    ACBs[3].C3Invert << 3 |
                    ACBs[2].C3Invert << 2 |
                    ACBs[1].C3Invert << 1 |
                    ACBs[0].C3Invert
                    );
            }
        }

        /// <summary>
        /// Byte 8 holds plain C3 in the high nibble and plain C2 in the low nibble, matching where
        /// SetBytes reads them.
        /// </summary>
        public byte Byte8
        {
            get
            {
                return (byte)(
                    ACBs[3].C3Normal << 7 |
                    ACBs[2].C3Normal << 6 |
                    ACBs[1].C3Normal << 5 |
                    ACBs[0].C3Normal << 4 |
                    ACBs[3].C2Normal << 3 |
                    ACBs[2].C2Normal << 2 |
                    ACBs[1].C2Normal << 1 |
                    ACBs[0].C2Normal
                    );
            }
        }
    }
}
