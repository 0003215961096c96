/*
 * Builds CommandAPDU objects for page selection, key loading, authentication, block reads and
 * writes, and key update. Each method sets the class byte to 0x84 in secure mode and 0x80
 * otherwise. Secure mode also adds an empty Lc of 0 where no data is sent, which changes the
 * serialized layout. The commands are returned unsent, and the caller serializes them through the
 * APDU property.
 */
namespace ELBETO.iDirector.Driver.OkMiFareReader
{
    using MiFareReaderDriver;

    public class OkMiFareApdu
    {
        /// <summary>
        /// Values placed directly into P2 of SelectPage; any value other than None also asks for
        /// eight response bytes.
        /// </summary>
        public enum RequestDataMode : byte
        {
            None = 0x00,
            CardSN = 0x04,
            Config = 0x08,
            Issuer = 0x0C
        }

        public static CommandAPDU SelectPage(bool bSecureMode, bool bMultiPageOr32kCard,
                                             RequestDataMode dm, int iBook, int iPage)
        {
            var cmd = new CommandAPDU
            {
                CLA = (byte) (bSecureMode ? 0x84 : 0x80),
                INS = 0xA6,
                P1 = bMultiPageOr32kCard ? (byte) 0x01 : (byte) 0x00,
                P2 = (byte) dm,
                Lc = bMultiPageOr32kCard ? (byte?) 0x01 : bSecureMode ? (byte?) 0x00 : null,
                DataIn = bMultiPageOr32kCard ? new[] {(byte) ((iBook << 4) | iPage)} : null
            };
            cmd.Le = cmd.P2 != 0 ? (byte?) 0x08 : null;
            return cmd;
        }

        public static CommandAPDU LoadKey(bool bSecureMode, byte[] key)
        {
            // Lc is fixed at 8, so key needs at least eight bytes for the APDU property to
            // serialize it.
            return new CommandAPDU((byte) (bSecureMode ? 0x84 : 0x80), 0x82, 0x00, 0xF0, 8, key, null);
        }

        public static CommandAPDU Authenticate(bool bSecureMode, int iAppArea, byte keyNum)
        {
            var CLA = (byte)(bSecureMode ? 0x84 : 0x80);
            const int INS = 0x88;
            // Application area 1 selects P1 0; any other value selects P1 1.
            var P1 = (byte)(iAppArea == 1 ? 0x00 : 0x01);
            var P2 = keyNum;
            var Lc = bSecureMode ? (byte?)0x00 : null;

            return new CommandAPDU(CLA, (byte)INS, P1, P2, Lc, null, null);
        }

        public static CommandAPDU ReadBlock(bool bSecureMode, int iBlock)
        {
            var CLA = (byte)(bSecureMode ? 0x84 : 0x80);
            const int INS = 0xB0;
            const int P1 = 0x00;
            // Only the low byte of the block number goes in P2, e.g. 0x1A3 becomes 0xA3. Without
            // secure mode the command serializes to 80 B0 00 P2 08; with it, to 84 B0 00 P2 00 08.
            var P2 = (byte)(iBlock & 0x00FF);
            var Lc = bSecureMode ? (byte?)0x00 : null;

            return new CommandAPDU(CLA, (byte)INS, (byte)P1, P2, Lc, null, 0x8);
        }

        public static CommandAPDU WriteBlock(bool bSecureMode, int iBlock, byte[] data)
        {
            var CLA = (byte)(bSecureMode ? 0x84 : 0x80);
            const int INS = 0xD6;
            const byte P1 = 0x00;
            var P2 = (byte)(iBlock & 0x00FF);

            // Lc is fixed at 8, so data must hold at least eight bytes.
            return new CommandAPDU(CLA, (byte)INS, P1, P2, 0x08, data, null);
        }

        public static CommandAPDU UpdateKey(bool bSecureMode, int iAppArea, byte keyNum)
        {
            // Key update is built only in secure mode; otherwise an exception is thrown before any
            // command exists.
            if (bSecureMode == false)
            {
                throw new DirExceptionLowLevelProtocolError("Tortenix SecureMode required to change keys.");
            }
            return new CommandAPDU(0x84, 0x24, (byte)(iAppArea == 1 ? 0x00 : 0x01), keyNum, null, null, null);
        }
    }
}
