/*
 * Collects the settings for writing custom application data to an iClass card: target layout, data
 * bytes, memory areas, encoder identity and per-page key OID tables. The constructor seeds
 * AuthKeyTable and ChangeKeyTable with the same nine page entries. GetAuthKeyIdForiClassPage turns
 * a page into a KeyIdentifier.
 */
using ELBETO.AsureID.SDK;
using QuaroFen.Smartcard.Reader.Artemis.Configuration;
using System.Collections.Generic;

namespace ELBETO.AsureID.SDK.iClassSe
{
    public class iClassCustomApplicationParameters
    {
        /// <summary>
        /// This has no initializer, so it stays null until a caller assigns one.
        /// </summary>
        public iClassCardConfiguration TargetCardConfiguration;
        /// <summary>
        /// Defaults to an empty array rather than null, so enumerating it without setup yields
        /// nothing instead of throwing.
        /// </summary>
        public byte[] ApplicationBytes = new byte[0];
        public iClassCustomMemoryArea[] SelectedMemoryLocations = new iClassCustomMemoryArea[0];
        public bool ApplyChangeKeys;

        public string EncoderName = "ELBETO TORTENIX 5427 CK SC 0";
        public string SecureChannelKey = "<SECURE_CHANNEL_KEY>";

        /// <summary>
        /// SortedList keeps entries ordered by iClassPage value, and Add throws on a page already
        /// present. Use the indexer to replace a key.
        /// </summary>
        public SortedList<iClassPage, string> AuthKeyTable = new SortedList<iClassPage, string>();
        public SortedList<iClassPage, string> ChangeKeyTable = new SortedList<iClassPage, string>();

        public iClassCustomApplicationParameters()
        {
            // For book 0 pages 1 to 7, the OID matches that page's debit key in
            // iClassCardConfiguration's defaults. Page 0 instead takes the value set there as its
            // credit key.
            AuthKeyTable.Add(iClassPage.Book0_Page0, "2B0601040181E438010102010704");
            AuthKeyTable.Add(iClassPage.Book0_Page1, "2B0601040181E438010102010705");
            AuthKeyTable.Add(iClassPage.Book0_Page2, "2B0601040181E438010102010707");
            AuthKeyTable.Add(iClassPage.Book0_Page3, "2B0601040181E438010102010709");
            AuthKeyTable.Add(iClassPage.Book0_Page4, "2B0601040181E43801010201070B");
            AuthKeyTable.Add(iClassPage.Book0_Page5, "2B0601040181E43801010201070D");
            AuthKeyTable.Add(iClassPage.Book0_Page6, "2B0601040181E43801010201070F");
            AuthKeyTable.Add(iClassPage.Book0_Page7, "2B0601040181E438010102010711");
            AuthKeyTable.Add(iClassPage.Book1_Page0, iClassEncodeParameters.ICLASS_BOOK1_PAGE0_DEBIT_KEY);

            ChangeKeyTable.Add(iClassPage.Book0_Page0, "2B0601040181E438010102010704");
            ChangeKeyTable.Add(iClassPage.Book0_Page1, "2B0601040181E438010102010705");
            ChangeKeyTable.Add(iClassPage.Book0_Page2, "2B0601040181E438010102010707");
            ChangeKeyTable.Add(iClassPage.Book0_Page3, "2B0601040181E438010102010709");
            ChangeKeyTable.Add(iClassPage.Book0_Page4, "2B0601040181E43801010201070B");
            ChangeKeyTable.Add(iClassPage.Book0_Page5, "2B0601040181E43801010201070D");
            ChangeKeyTable.Add(iClassPage.Book0_Page6, "2B0601040181E43801010201070F");
            ChangeKeyTable.Add(iClassPage.Book0_Page7, "2B0601040181E438010102010711");
            ChangeKeyTable.Add(iClassPage.Book1_Page0, iClassEncodeParameters.ICLASS_BOOK1_PAGE0_DEBIT_KEY);
        }

        /// <summary>
        /// Page 0 maps to 6, and pages 1 to 7 map to 7, 9, 11 and so on up to 19. Book1_Page0 maps
        /// to 21, and any other page falls through to KeyIdentifier_6. For example, Book0_Page3
        /// gives KeyIdentifier_11.
        /// </summary>
        internal static KeyIdentifier GetAuthKeyIdForiClassPage(iClassPage page)
        {
            switch (page)
            {
                case iClassPage.Book0_Page0: return KeyIdentifier.KeyIdentifier_6;
                case iClassPage.Book0_Page1: return KeyIdentifier.KeyIdentifier_7;
                case iClassPage.Book0_Page2: return KeyIdentifier.KeyIdentifier_9;
                case iClassPage.Book0_Page3: return KeyIdentifier.KeyIdentifier_11;
                case iClassPage.Book0_Page4: return KeyIdentifier.KeyIdentifier_13;
                case iClassPage.Book0_Page5: return KeyIdentifier.KeyIdentifier_15;
                case iClassPage.Book0_Page6: return KeyIdentifier.KeyIdentifier_17;
                case iClassPage.Book0_Page7: return KeyIdentifier.KeyIdentifier_19;
                case iClassPage.Book1_Page0: return KeyIdentifier.KeyIdentifier_21;
            }

            return KeyIdentifier.KeyIdentifier_6;
        }
    }

    /// <summary>
    /// Default area: book 0, page 1, application area 1, blocks 6 to 19.
    /// </summary>
    public class iClassCustomMemoryArea
    {
        public int BookIndex;
        public int PageIndex = 1;
        public int AppArea = 1;

        public uint StartBlockNumber = 6;
        public uint EndBlockNumber = 19;
    }
}
