/*
 * Describes the target layout of an iClass card and its per-page key settings. A static dictionary
 * from label to PicopassConfiguration is built lazily on first use.
 * ICLASS_SUPPORTED_CARD_CONFIGURATIONS exposes its labels, and each instance's TargetConfiguration
 * starts at the first of them. Each new instance also fills iClassConfigPages with sixteen
 * iClassPageConfiguration entries, pages 0 to 7 of books 0 and 1, which callers may edit before
 * use.
 */
namespace ELBETO.AsureID.SDK.iClassSe
{
    using QuaroFen.UniversalEncoder.Stubs.PicopassProgrammer;
    using System.Collections.Generic;
    using System.Linq;

    public class iClassCardConfiguration
    {
        /// <summary>
        /// Reading ICLASS_CONFIG_MAPPING here means every construction runs the lazy build if it
        /// has not run yet. The default label is the first key the dictionary enumerates.
        /// </summary>
        public string TargetConfiguration = ICLASS_CONFIG_MAPPING.Keys.First();
        /// <summary>
        /// The constructor fills this with sixteen default entries. iClassPageConfiguration
        /// equality compares only book and page, so List lookups such as Contains or IndexOf match
        /// on those two fields alone.
        /// </summary>
        public List<iClassPageConfiguration> iClassConfigPages = new List<iClassPageConfiguration>();

        /// <summary>
        /// Stays null until the first read of ICLASS_CONFIG_MAPPING. Once built, every instance
        /// shares it.
        /// </summary>
        private static Dictionary<string, PicopassConfiguration> _ICLASS_CONFIG_MAPPING;

        public static string[] ICLASS_SUPPORTED_CARD_CONFIGURATIONS
        {
            get
            {
                // ToArray builds a new array on each read, so changing the returned array leaves
                // the mapping untouched. Labels come in the dictionary's enumeration order.
                return ICLASS_CONFIG_MAPPING.Keys.ToArray();
            }
        }

        internal static Dictionary<string, PicopassConfiguration> ICLASS_CONFIG_MAPPING
        {
            get
            {
                // The null check means the entries are added only once. Later reads return the
                // same dictionary.
                if (_ICLASS_CONFIG_MAPPING == null)
                {
                    // The field must be assigned before the Add calls below. Those calls go
                    // through the property, which now sees a non-null field and returns this same
                    // dictionary instead of starting another build.
                    _ICLASS_CONFIG_MAPPING = new Dictionary<string, PicopassConfiguration>();
                    // Keys are display labels. Dictionary.Add throws ArgumentException on a
                    // repeated label, so an entry reusing an existing label would make the first
                    // access fail. Each plain label is paired with an "(SO Only)" twin mapped to
                    // the matching _SoOnly member.
                    ICLASS_CONFIG_MAPPING.Add("2K_BY_2", PicopassConfiguration.Book0PlusBook1);
                    ICLASS_CONFIG_MAPPING.Add("2K_BY_2 (SO Only)", PicopassConfiguration.Book0PlusBook1_SoOnly);
                    ICLASS_CONFIG_MAPPING.Add("16K_BY_2", PicopassConfiguration.Book0PlusBook1_16KBits);
                    ICLASS_CONFIG_MAPPING.Add("16K_BY_2 (SO Only)", PicopassConfiguration.Book0PlusBook1_16KBits_SoOnly);
                    ICLASS_CONFIG_MAPPING.Add("16K_BY_16", PicopassConfiguration.Book0PlusBook1_2x16KBits);
                    ICLASS_CONFIG_MAPPING.Add("16K_BY_16 (SO Only)", PicopassConfiguration.Book0PlusBook1_2x16KBits_SoOnly);
                    ICLASS_CONFIG_MAPPING.Add("16K_BY_2_AND_16K_BY_1", PicopassConfiguration.Book0PlusBook1_16KBitsBook2Only);
                    ICLASS_CONFIG_MAPPING.Add("16K_BY_2_AND_16K_BY_1 (SO Only)", PicopassConfiguration.Book0PlusBook1_16KBitsBook2Only_SoOnly);
                    ICLASS_CONFIG_MAPPING.Add("16K_BY_16_AND_16K_BY_1", PicopassConfiguration.Book0PlusBook1_2x16KBitsBook2Only);
                    ICLASS_CONFIG_MAPPING.Add("16K_BY_16_AND_16K_BY_1 (SO Only)", PicopassConfiguration.Book0PlusBook1_2x16KBitsBook2Only_SoOnly);
                    /*Values for 32K cards*/
                    ICLASS_CONFIG_MAPPING.Add("16K_BY_16_AND_16K_BY_2", PicopassConfiguration.Book0PlusBook1_2x16Kbits_2x16KbitsBook2);
                    ICLASS_CONFIG_MAPPING.Add("16K_BY_16_AND_16K_BY_2 (SO Only)", PicopassConfiguration.Book0PlusBook1_2x16Kbits_2x16KbitsBook2_SoOnly);
                    ICLASS_CONFIG_MAPPING.Add("16K_BY_16_AND_16K_BY_16", PicopassConfiguration.Book0PlusBook1_2x16KBits_2x16KBitsBook2);
                    ICLASS_CONFIG_MAPPING.Add("16K_BY_16_AND_16K_BY_16 (SO Only)", PicopassConfiguration.Book0PlusBook1_2x16KBits_2x16KBitsBook2_SoOnly);
                }
                return _ICLASS_CONFIG_MAPPING;
            }
        }

        /// <summary>
        /// Builds the default page table. Pages 0 to 7 of book 0 each get their own debit and
        /// credit key OIDs, while pages 0 to 7 of book 1 get only a debit key. Every entry keeps
        /// AppLimit 18 and Fuse true from the field initializers.
        /// </summary>
        public iClassCardConfiguration()
        {
            iClassPageConfiguration configDefault = new iClassPageConfiguration();
            configDefault.BookNumber = 0;
            configDefault.PageNumber = 0;
            configDefault.DebitKeyOID = "2B0601040181E438010102010701";
            configDefault.CreditKeyOID = "2B0601040181E438010102010704";
            iClassConfigPages.Add(configDefault);

            // A fresh object is needed before each block of assignments. Reusing the previous one
            // would overwrite the entry already added, leaving several list slots pointing at one
            // object.
            configDefault = new iClassPageConfiguration();
            configDefault.BookNumber = 0;
            configDefault.PageNumber = 1;
            configDefault.DebitKeyOID = "2B0601040181E438010102010705";
            configDefault.CreditKeyOID = "2B0601040181E438010102010706";
            iClassConfigPages.Add(configDefault);

            configDefault = new iClassPageConfiguration();
            configDefault.BookNumber = 0;
            configDefault.PageNumber = 2;
            configDefault.DebitKeyOID = "2B0601040181E438010102010707";
            configDefault.CreditKeyOID = "2B0601040181E438010102010708";
            iClassConfigPages.Add(configDefault);

            configDefault = new iClassPageConfiguration();
            configDefault.BookNumber = 0;
            configDefault.PageNumber = 3;
            configDefault.DebitKeyOID = "2B0601040181E438010102010709";
            configDefault.CreditKeyOID = "2B0601040181E43801010201070A";
            iClassConfigPages.Add(configDefault);

            configDefault = new iClassPageConfiguration();
            configDefault.BookNumber = 0;
            configDefault.PageNumber = 4;
            configDefault.DebitKeyOID = "2B0601040181E43801010201070B";
            configDefault.CreditKeyOID = "2B0601040181E43801010201070C";
            iClassConfigPages.Add(configDefault);

            configDefault = new iClassPageConfiguration();
            configDefault.BookNumber = 0;
            configDefault.PageNumber = 5;
            configDefault.DebitKeyOID = "2B0601040181E43801010201070D";
            configDefault.CreditKeyOID = "2B0601040181E43801010201070E";
            iClassConfigPages.Add(configDefault);

            configDefault = new iClassPageConfiguration();
            configDefault.BookNumber = 0;
            configDefault.PageNumber = 6;
            configDefault.DebitKeyOID = "2B0601040181E43801010201070F";
            configDefault.CreditKeyOID = "2B0601040181E438010102010710";
            iClassConfigPages.Add(configDefault);

            configDefault = new iClassPageConfiguration();
            configDefault.BookNumber = 0;
            configDefault.PageNumber = 7;
            configDefault.DebitKeyOID = "2B0601040181E438010102010711";
            configDefault.CreditKeyOID = "2B0601040181E438010102010712";
            iClassConfigPages.Add(configDefault);

            /*START Configuration for Book1 Pages*/
            configDefault = new iClassPageConfiguration();
            // Every book 1 page, including pages 1 to 7, takes ICLASS_BOOK1_PAGE0_DEBIT_KEY, and
            // CreditKeyOID stays null for them.
            configDefault.BookNumber = 1;
            configDefault.PageNumber = 0;
            configDefault.DebitKeyOID = iClassEncodeParameters.ICLASS_BOOK1_PAGE0_DEBIT_KEY;
            iClassConfigPages.Add(configDefault);

            configDefault = new iClassPageConfiguration();
            configDefault.BookNumber = 1;
            configDefault.PageNumber = 1;
            configDefault.DebitKeyOID = iClassEncodeParameters.ICLASS_BOOK1_PAGE0_DEBIT_KEY;
            iClassConfigPages.Add(configDefault);

            configDefault = new iClassPageConfiguration();
            configDefault.BookNumber = 1;
            configDefault.PageNumber = 2;
            configDefault.DebitKeyOID = iClassEncodeParameters.ICLASS_BOOK1_PAGE0_DEBIT_KEY;
            iClassConfigPages.Add(configDefault);

            configDefault = new iClassPageConfiguration();
            configDefault.BookNumber = 1;
            configDefault.PageNumber = 3;
            configDefault.DebitKeyOID = iClassEncodeParameters.ICLASS_BOOK1_PAGE0_DEBIT_KEY;
            iClassConfigPages.Add(configDefault);

            configDefault = new iClassPageConfiguration();
            configDefault.BookNumber = 1;
            configDefault.PageNumber = 4;
            configDefault.DebitKeyOID = iClassEncodeParameters.ICLASS_BOOK1_PAGE0_DEBIT_KEY;
            iClassConfigPages.Add(configDefault);

            configDefault = new iClassPageConfiguration();
            configDefault.BookNumber = 1;
            configDefault.PageNumber = 5;
            configDefault.DebitKeyOID = iClassEncodeParameters.ICLASS_BOOK1_PAGE0_DEBIT_KEY;
            iClassConfigPages.Add(configDefault);

            configDefault = new iClassPageConfiguration();
            configDefault.BookNumber = 1;
            configDefault.PageNumber = 6;
            configDefault.DebitKeyOID = iClassEncodeParameters.ICLASS_BOOK1_PAGE0_DEBIT_KEY;
            iClassConfigPages.Add(configDefault);

            configDefault = new iClassPageConfiguration();
            configDefault.BookNumber = 1;
            configDefault.PageNumber = 7;
            configDefault.DebitKeyOID = iClassEncodeParameters.ICLASS_BOOK1_PAGE0_DEBIT_KEY;
            iClassConfigPages.Add(configDefault);
            /*END Configuration for Book1 Pages*/
        }
    }
}
