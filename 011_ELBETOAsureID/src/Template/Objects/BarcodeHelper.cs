/*
 * Keeps a lazily built registry that maps each supported barcode type to its check-digit rules,
 * and computes a weighted modulo-10 check digit for numeric strings. BarcodeProperties owns one
 * static dictionary, which is filled on the first read of BarcodeList. Its values are
 * BarcodeHelper instances, each pairing a BarcodeType with a CheckDigitMode and the allowed
 * CheckDigitType choices. Callers read entries through the enum, whose alias names share values
 * with the canonical members and so find the same entries. CalculateMod10 is static and does not
 * use the registry: it appends the check digit to an all-digit string and returns anything else
 * untouched.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ELBETO.AsureID.Template.Objects
{
    /// <summary>
    /// Shared registry of per-type check-digit settings; it has only static members and keeps no
    /// per-instance state.
    /// </summary>
    public class BarcodeProperties
    {
        /// <summary>
        /// Starts empty until LoadBarcodeList adds the entries. The same BarcodeHelper objects are
        /// handed to every caller, so changing a field of one changes it for all later lookups.
        /// </summary>
        private static Dictionary<BarcodeHelper.BarcodeType, BarcodeHelper> m_BarcodeList = new Dictionary<BarcodeHelper.BarcodeType, BarcodeHelper>();

        public static Dictionary<BarcodeHelper.BarcodeType, BarcodeHelper> BarcodeList
        {
            get
            {
                // An empty dictionary is the sign that loading has not happened yet. The load runs
                // on the first read and does not run again once entries exist.
                if (m_BarcodeList.Count == 0)
                    LoadBarcodeList();
                return m_BarcodeList;
            }
        }

        #region GlobalData
        /// <summary>
        /// Adds 21 entries, one per type listed below. PDF417, DataStrip and QR_Code get none, so
        /// indexing BarcodeList with them throws KeyNotFoundException. Each Add throws
        /// ArgumentException on a key already present, so this must run only on an empty
        /// dictionary, which the getter's count check ensures.
        /// </summary>
        private static void LoadBarcodeList()
        {
            // A one-element array whose element is the enum default, CheckDigitType.None, which
            // matches the None mode.
            m_BarcodeList.Add(BarcodeHelper.BarcodeType.Standard2of5,
                new BarcodeHelper(BarcodeHelper.BarcodeType.Standard2of5,
                    BarcodeHelper.CheckDigitMode.None,
                    new BarcodeHelper.CheckDigitType[1]));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.Codabar,
                new BarcodeHelper(BarcodeHelper.BarcodeType.Codabar,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.Code11,
                new BarcodeHelper(BarcodeHelper.BarcodeType.Code11,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.Code128,
                new BarcodeHelper(BarcodeHelper.BarcodeType.Code128,
                    BarcodeHelper.CheckDigitMode.Automatic,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            // Code39 is the only type here that offers two check-digit types.
            m_BarcodeList.Add(BarcodeHelper.BarcodeType.Code39,
                new BarcodeHelper(BarcodeHelper.BarcodeType.Code39,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default, BarcodeHelper.CheckDigitType.Mod10 }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.Code93,
                new BarcodeHelper(BarcodeHelper.BarcodeType.Code93,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.EAN128,
                new BarcodeHelper(BarcodeHelper.BarcodeType.EAN128,
                    BarcodeHelper.CheckDigitMode.Automatic,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.EAN13,
                new BarcodeHelper(BarcodeHelper.BarcodeType.EAN13,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.EAN13_Plus_2,
                new BarcodeHelper(BarcodeHelper.BarcodeType.EAN13_Plus_2,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.EAN13_Plus_5,
                new BarcodeHelper(BarcodeHelper.BarcodeType.EAN13_Plus_5,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.EAN8,
                new BarcodeHelper(BarcodeHelper.BarcodeType.EAN8,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.EAN8_Plus_2,
                new BarcodeHelper(BarcodeHelper.BarcodeType.EAN8_Plus_2,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.EAN8_Plus_5,
                new BarcodeHelper(BarcodeHelper.BarcodeType.EAN8_Plus_5,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.Code39Extended,
                new BarcodeHelper(BarcodeHelper.BarcodeType.Code39Extended,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.Code93Extended,
                new BarcodeHelper(BarcodeHelper.BarcodeType.Code93Extended,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.Interleaved2of5,
                new BarcodeHelper(BarcodeHelper.BarcodeType.Interleaved2of5,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.ISBN,
                new BarcodeHelper(BarcodeHelper.BarcodeType.ISBN,
                    BarcodeHelper.CheckDigitMode.Automatic,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.UPCA,
                new BarcodeHelper(BarcodeHelper.BarcodeType.UPCA,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.UPCA_Plus_2,
                new BarcodeHelper(BarcodeHelper.BarcodeType.UPCA_Plus_2,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.UPCA_Plus_5,
                new BarcodeHelper(BarcodeHelper.BarcodeType.UPCA_Plus_5,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));

            m_BarcodeList.Add(BarcodeHelper.BarcodeType.UPCE,
                new BarcodeHelper(BarcodeHelper.BarcodeType.UPCE,
                    BarcodeHelper.CheckDigitMode.Optional,
                    new BarcodeHelper.CheckDigitType[] { BarcodeHelper.CheckDigitType.Default }));
        }
        #endregion
    }
    /// <summary>
    /// One registry entry: the barcode type with its check-digit mode and permitted check-digit
    /// types, plus the static Mod10 helpers.
    /// </summary>
    public class BarcodeHelper
    {
        #region Enums
        /// <summary>
        /// Members without an explicit value count on from the previous one, so Code93Extended is
        /// 7, EAN13_Plus_5 is 14 and UPCA_Plus_5 is 20. Inserting or reordering a member shifts the
        /// values of those after it, up to the next explicit assignment.
        /// </summary>
        public enum BarcodeType
        {
            Code39,
            Code39Extended,
            Codabar,
            Standard2of5,
            Interleaved2of5,
            Code93 = 6,
            Code93Extended,
            Code128,
            EAN128,
            EAN13 = 12,
            EAN13_Plus_2,
            EAN13_Plus_5,
            EAN8,
            EAN8_Plus_2,
            EAN8_Plus_5,
            UPCA,
            UPCA_Plus_2,
            UPCA_Plus_5,
            ISBN = 30,
            Code11 = 37,
            /// <summary>
            /// UPCE is set to 21 out of order, after members numbered 30 and 37; PDF417, DataStrip
            /// and QR_Code follow it as 22, 23 and 24.
            /// </summary>
            UPCE = 21,
            PDF417,
            DataStrip,
            QR_Code,

            // Names callers use for the types above.
            ExtendedCode39 = Code39Extended,
            /// <summary>
            /// Each alias has the same underlying value as its target, so it is the same dictionary
            /// key and compares equal to it. ToString on such a value may print any of the names
            /// that share it.
            /// </summary>
            Code39FullASCII = Code39Extended,
            StandardTwoOfFive = Standard2of5,
            InterleavedTwoOfFive = Interleaved2of5,
            Interleaved2Of5 = Interleaved2of5,
            ExtendedCode93 = Code93Extended,
            UccEan128 = EAN128,
            UpcEanBarcodeEan128 = EAN128,
            Ean13 = EAN13,
            UpcEanBarcodeEan13 = EAN13,
            Ean13_Plus_2 = EAN13_Plus_2,
            UpcEanBarcodeEan13Plus2 = EAN13_Plus_2,
            Ean13_Plus_5 = EAN13_Plus_5,
            UpcEanBarcodeEan13Plus5 = EAN13_Plus_5,
            Ean8 = EAN8,
            UpcEanBarcodeEan8 = EAN8,
            Ean8_Plus_2 = EAN8_Plus_2,
            UpcEanBarcodeEan8Plus2 = EAN8_Plus_2,
            Ean8_Plus_5 = EAN8_Plus_5,
            UpcEanBarcodeEan8Plus5 = EAN8_Plus_5,
            UpcA = UPCA,
            UpcA_Plus_2 = UPCA_Plus_2,
            UpcA_Plus_5 = UPCA_Plus_5,
            UpcE = UPCE,
            Isbn = ISBN,
            BookLand = ISBN,
            Pdf417 = PDF417,
            QRCode = QR_Code
        }
        public enum QrEncodingType
        {
            AlphaNumeric,
            Numeric,
            Byte,
            /// <summary>
            /// No mode chosen: the mode is picked from the data when the code is drawn.
            /// </summary>
            Auto
        }

        public enum QrCorrectionLevel
        {
            L,
            M,
            Q,
            H,
            /// <summary>
            /// Same value as H (3), so both names select one level.
            /// </summary>
            Ultra = H
        }

        public enum CheckDigitType
        {
            None,
            Default,
            Mod10
        }

        public enum CheckDigitMode
        {
            None,
            Optional,
            Automatic,
            /// <summary>
            /// Alias of Automatic with the same value, so a comparison against either name matches
            /// both.
            /// </summary>
            RequiredAndNotVisible = Automatic
        }
        #endregion

        public BarcodeType BCType;
        public CheckDigitMode CheckMode;
        /// <summary>
        /// Check-digit types allowed for this barcode. The array passed in is stored by reference,
        /// not copied, so the registry's arrays are shared with every reader.
        /// </summary>
        public CheckDigitType[] CheckType;
        public BarcodeHelper(BarcodeType BCType, CheckDigitMode CheckMode, CheckDigitType[] CheckType)
        {
            this.BCType = BCType;
            this.CheckMode = CheckMode;
            this.CheckType = CheckType;
        }
        #region Check Digit Functions
        #region Check Sums
        /// <summary>
        /// Returns input followed by its check digit and puts that digit in CheckChar. Input that
        /// is not one or more ASCII digits, including the empty string, comes back unchanged with
        /// CheckChar empty. A null input makes Regex.IsMatch throw ArgumentNullException.
        /// </summary>
        internal static string CalculateMod10(string input, out string CheckChar)
        {
            // Set first so that the early return still leaves the out parameter assigned, as an
            // empty string.
            CheckChar = string.Empty;
            if (!Regex.IsMatch(input, @"^[0-9]+$"))
            {
                return input;
            }

            string strResult = string.Empty;

            char[] chars = input.ToCharArray();

            int nSum = 0;

            // The two loops take alternate digits from the right and together add every digit
            // once, the rightmost and every second one weighted by 3, so the check character is
            // what brings the weighted sum to a multiple of 10. Example:
            // "1234" sums to 22 and gives "12348"; "987" sums to 56 and gives "9874".
            for (int nChar = (chars.Length) - 1; nChar >= 0; nChar -= 2)
            {
                nSum += 3 * Convert.ToInt32(chars[nChar].ToString());
            }

            for (int nChar = (chars.Length) - 2; nChar >= 0; nChar -= 2)
            {
                nSum += Convert.ToInt32(chars[nChar].ToString());
            }
            // The outer % 10 turns a sum already divisible by 10, such as 30, into check digit 0
            // rather than 10. For "19" the sum is 3*9+1 = 28, the digit is 2, and the result is
            // "192".
            int nModulus = (10 - (nSum % 10)) % 10;
            CheckChar = nModulus.ToString();

            // The digit is appended on the right, so the original input stays as a prefix of the
            // result.
            strResult = String.Format("{0}{1}", input, CheckChar);

            return strResult;
        }

        /// <summary>
        /// Convenience overload for callers that only need the extended string; the check digit
        /// itself is discarded.
        /// </summary>
        internal static string CalculateMod10(string input)
        {
            string dummy = string.Empty;
            return CalculateMod10(input, out dummy);
        }
        #endregion
        #endregion
    }
}
